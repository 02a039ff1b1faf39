/*
 * A self-drawn dental chart. GetCells recomputes the grid of cells from the client size on every
 * paint, mouse move and click, so drawing and hit-testing always agree. Normal mode edits the
 * selection in _tcTeeth. Hook mode edits the marks in _tcMark and the clasp types in _tcHook, and
 * leaves the selection alone. The exception, done and missing collections and the patient's chart
 * feed CanPick, the colours and the slash. Mouse changes invalidate the control and raise
 * DataChangedEvent; the public setters only invalidate.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 歯式の入力欄です。RegionSelector が包んで使います。
	/// </summary>
	public class ToothView : UserControl
	{
		/// <summary>
		/// 入力モード: Normal 通常, View 参照のみ, Hook 鉤歯の印付け
		/// </summary>
		public enum InputMode
		{
			Normal,
			View,
			Hook,
		}

		/// <summary>
		/// 入力単位
		/// </summary>
		public enum InputBlock
		{
			Tooth,
		}

		/// <summary>
		/// 歯式の升目一つ: 表示している歯とその位置
		/// </summary>
		private class ToothCell
		{
			/// <summary>
			/// For a selected tooth this is the selection's own instance, so its Condition shows in
			/// the cell.
			/// </summary>
			public ToothSite Tooth;
			public Rectangle Rect;
			public ToothCell(ToothSite ts, Rectangle rect)
			{
				this.Tooth = ts;
				this.Rect = rect;
			}
		}

		/// <summary>
		/// _margin is the inset inside the client area, and _gap is the space on each side of the
		/// cross.
		/// </summary>
		private const int _margin = 4;
		private const int _gap = 2;

		#region Fields
		public DataChangedEventHandler DataChangedEvent;
		private bool _bAllow8;
		private bool _bAllowException;
		private bool _bAllowSection;
		private bool _bAllowHemisection;
		private bool _bOrthodontic;
		private bool _bShowPrimaryTooth;
		private InputBlock _ib = InputBlock.Tooth;
		private InputMode _im = InputMode.Normal;
		private ToothSelectionMode _tsm = ToothSelectionMode.None;
		/// <summary>
		/// This may be the caller's collection, which is edited in place.
		/// </summary>
		private ToothCollection _tcTeeth = new ToothCollection();
		/// <summary>
		/// Null means every tooth may be picked.
		/// </summary>
		private ToothCollection _tcOutline;
		private ToothCollection _tcException;
		private ToothCollection _tcDone;
		private ToothCollection _tcMT;
		private PatientData _pd;
		// Hook mode: teeth marked for the next clasp type, and teeth that already have one
		// (DentureTooth).
		private ToothCollection _tcMark = new ToothCollection();
		private ToothCollection _tcHook = new ToothCollection();
		// The centre of the cross, kept by GetCells.
		private Point _ptMid;
		#endregion

		#region Properties
		public bool Allow8
		{
			get { return this._bAllow8; }
			set { this._bAllow8 = value; this.Invalidate(); }
		}
		/// <summary>
		/// 除外歯 (SetSpecialTeeth の exception) はいつも選べません。true のときは描かず、入力に使う歯だけの歯式にします。
		/// false のときは灰色で描きます。
		/// </summary>
		public bool AllowException
		{
			get { return this._bAllowException; }
			set { this._bAllowException = value; this.Invalidate(); }
		}
		public bool AllowSection
		{
			get { return this._bAllowSection; }
			set { this._bAllowSection = value; }
		}
		/// <summary>
		/// 6番と7番を右クリックで分割歯にできるか
		/// </summary>
		public bool AllowHemisection
		{
			get { return this._bAllowHemisection; }
			set { this._bAllowHemisection = value; }
		}
		public bool Orthodontic
		{
			get { return this._bOrthodontic; }
			set { this._bOrthodontic = value; }
		}
		/// <summary>
		/// 1～5番の位置に乳歯 (A～E) を出します。選択中の歯と外形にある歯はこの設定によらずその歯を出します。
		/// </summary>
		public bool ShowPrimaryTooth
		{
			get { return this._bShowPrimaryTooth; }
			set { this._bShowPrimaryTooth = value; this.Invalidate(); }
		}
		public InputBlock Block
		{
			get { return this._ib; }
			set { this._ib = value; }
		}
		/// <summary>
		/// Normal は選択、View は表示だけ、Hook は鉤歯の印付け (Teeth は使わず、除外歯でない歯に印を付けます)
		/// </summary>
		public InputMode Mode
		{
			get { return this._im; }
			set { this._im = value; this.Invalidate(); }
		}
		/// <summary>
		/// Alive は欠損歯を選べません。Bridge は右クリックで支台歯 (ポスト) にします。
		/// </summary>
		public ToothSelectionMode ToothSelectionMode
		{
			get { return this._tsm; }
			set { this._tsm = value; this.Invalidate(); }
		}
		/// <summary>
		/// 選択された歯です。渡されたコレクションをそのまま編集します。null は空として扱います。
		/// </summary>
		public ToothCollection Teeth
		{
			get { return this._tcTeeth; }
			set
			{
				this._tcTeeth = value != null ? value : new ToothCollection();
				this.Invalidate();
			}
		}
		/// <summary>
		/// 選択できる歯の外形 (null で全歯)
		/// </summary>
		public ToothCollection Outline
		{
			get { return this._tcOutline; }
			set { this._tcOutline = value; this.Invalidate(); }
		}
		/// <summary>
		/// 欠損歯 (矯正では MT に反映します)
		/// </summary>
		public ToothCollection MT
		{
			get { return this._tcMT; }
			set { this._tcMT = value; this.Invalidate(); }
		}
		#endregion

		public ToothView()
		{
			// ResizeRedraw matters because the cell sizes depend on the client size.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>
		/// 歯の配置: 永久歯32本 (上下とも 8..1|1..8) または乳歯20本 (E..A|A..E) を左から右の表示順で返します。
		/// 列は ToothSite.Index % 16 (乳歯は永久歯の1～5番と同じ列)、行は上顎0・下顎1です。
		/// </summary>
		public static ToothCollection GetLayout(bool bPrimary)
		{
			ToothCollection tc = new ToothCollection();
			// Example: for permanent teeth, T1 with a count of 8 gives 4 jaw parts × 8 = 32 teeth;
			// for primary teeth, TA with a count of 5 gives 20.
			int iFirst = (int)(bPrimary ? ToothTypes.TA : ToothTypes.T1);
			int iCount = bPrimary ? 5 : 8;
			for (int jp = 0; jp <= 3; jp++)
			{
				for (int i = 0; i < iCount; i++)
				{
					// Add keeps the collection sorted by Index, which is the display order.
					tc.Add(new ToothSite((JawParts)jp, (ToothTypes)(iFirst + i)));
				}
			}
			return tc;
		}


		/// <summary>
		/// 除外歯 (選べない歯)、済みの歯 (前回の処置歯、色を付けます)、欠損歯を設定します。
		/// </summary>
		public void SetSpecialTeeth(ToothCollection exception, ToothCollection done, ToothCollection mt)
		{
			this._tcException = exception;
			this._tcDone = done;
			this._tcMT = mt;
			this.Invalidate();
		}

		/// <summary>
		/// 患者の口腔内情報 (Karte.TeethStatus の欠損歯、義歯下の残根) を歯式に反映します。
		/// </summary>
		public void SetPatientData(PatientData pd)
		{
			this._pd = pd;
			this.Invalidate();
		}

		public void SetData(InputMode im, ToothCollection tsTarget, ToothCollection tsException, ToothCollection tsDone, ToothCollection tsMT)
		{
			this._im = im;
			// _im is set without invalidating, but the Teeth setter and SetSpecialTeeth both
			// invalidate.
			this._tcMark.Clear();
			this._tcHook.Clear();
			this.Teeth = tsTarget;
			this.SetSpecialTeeth(tsException, tsDone, tsMT);
		}

		/// <summary>
		/// 選択を空にします。bAll のときは新しい空の選択にして、外形と除外・済み・欠損の歯も消します。
		/// そうでないとき (クリアボタン) は渡された選択のコレクションをその場で空にします。Hook では印と鉤の種類を消します。
		/// </summary>
		public void Clear(bool bAll)
		{
			this._tcMark.Clear();
			this._tcHook.Clear();
			if (bAll)
			{
				// A new collection is created so the caller's collection is not emptied.
				this._tcTeeth = new ToothCollection();
				this._tcOutline = null;
				this.SetSpecialTeeth(null, null, null);
			}
			else if (this._im != InputMode.Hook)
				this._tcTeeth.Clear();
			this.Invalidate();
		}

		/// <summary>
		/// 上顎 (bUpper) または下顎の歯を選択から外します。
		/// </summary>
		public void ClearJaw(bool bUpper)
		{
			// The loop runs over a copy because Remove changes _tcTeeth.
			foreach (ToothSite ts in new ToothCollection(this._tcTeeth))
			{
				if (ts.IsUpper == bUpper)
					this._tcTeeth.Remove(ts);
			}
			this.Invalidate();
		}

		/// <summary>
		/// Hook で印を付けた歯 (bMark) か、鉤の種類を決めた歯 (DentureTooth) の複製を返します。
		/// </summary>
		public ToothCollection GetMarkTeeth(bool bMark)
		{
			ToothCollection tc = new ToothCollection();
			foreach (ToothSite ts in bMark ? this._tcMark : this._tcHook)
			{
				if (bMark)
					tc.Add(new ToothSite(ts));
				else
					tc.Add(new DentureTooth((DentureTooth)ts));
			}
			return tc;
		}

		/// <summary>
		/// 印を付けた歯を鉤の種類 dtt の歯にして (None なら種類を消して)、印を消します。
		/// </summary>
		public void SetHookTooth(DentureToothType dtt)
		{
			foreach (ToothSite ts in this._tcMark)
			{
				// The old entry is removed first so re-marking a tooth replaces its clasp type;
				// None only deletes it.
				this._tcHook.Remove(ts);
				if (dtt != DentureToothType.None)
					this._tcHook.Add(new DentureTooth(ts.JawPart, ts.ToothType, dtt));
			}
			this._tcMark.Clear();
			this.Invalidate();
			this.OnDataChanged();
		}

		/// <summary>
		/// 上顎の無歯顎: 上顎の選択を左右の1～7番 (総義歯の14歯) に置き換えます。
		/// </summary>
		public void SetUpperMT()
		{
			this.SetJawMT(true);
		}

		/// <summary>
		/// 下顎の無歯顎: 下顎の選択を左右の1～7番 (総義歯の14歯) に置き換えます。
		/// </summary>
		public void SetLowerMT()
		{
			this.SetJawMT(false);
		}

		private void SetJawMT(bool bUpper)
		{
			foreach (ToothSite ts in new ToothCollection(this._tcTeeth))
			{
				if (ts.IsUpper == bUpper)
					this._tcTeeth.Remove(ts);
			}
			foreach (JawParts jp in bUpper ? new JawParts[] { JawParts.TopLeft, JawParts.TopRight } : new JawParts[] { JawParts.BottomLeft, JawParts.BottomRight })
			{
				// Example for the upper jaw: TopLeft and TopRight × T1..T7 gives 14 teeth, and 8s
				// are not included.
				for (ToothTypes tt = ToothTypes.T1; tt <= ToothTypes.T7; tt++)
					this._tcTeeth.Add(new ToothSite(jp, tt));
			}
			this.Invalidate();
		}

		#region Layout and state
		/// <summary>
		/// 歯式の升目を左上から並べます。上顎の行に右上 (TopLeft) と左上 (TopRight)、下顎の行に右下 (BottomLeft) と
		/// 左下 (BottomRight) を正中から外へ 1, 2, ... と置きます。Allow8 でないときは8番を置きません。
		/// AllowException のときの除外歯は置きません。
		/// </summary>
		private ArrayList GetCells()
		{
			ArrayList al = new ArrayList();
			// Without Allow8 each quadrant has 7 columns, so the 8s get no cells.
			int nCols = this._bAllow8 ? 8 : 7;
			Rectangle rc = this.ClientRectangle;
			rc.Inflate(-_margin, -_margin);
			// Example: a 300×100 client area becomes 292×92 after the margin. With 7 columns, cx =
			// (292−4)/14 = 20 and cy = (92−4)/2 = 44.
			int cx = (rc.Width - _gap * 2) / (nCols * 2);
			int cy = (rc.Height - _gap * 2) / 2;
			// If the area is too small, the list is empty: OnPaint draws only the border and
			// clicks find no cell.
			if (cx <= 0 || cy <= 0)
				return al;
			int xMid = rc.X + rc.Width / 2;
			int yMid = rc.Y + rc.Height / 2;
			this._ptMid = new Point(xMid, yMid);
			for (int jp = 0; jp <= 3; jp++)
			{
				JawParts part = (JawParts)jp;
				ToothSite tsSide = new ToothSite(part, ToothTypes.T1);
				int y = tsSide.IsUpper ? yMid - _gap - cy : yMid + _gap;
				for (int k = 1; k <= nCols; k++)
				{
					// Left-hand quadrants grow leftward from the middle. Example: with xMid 150,
					// gap 2 and cx 20, k=1 is at x 128 and k=2 at 108; on the right side, k=1 is
					// at 152.
					int x = tsSide.IsLeft ? xMid - _gap - k * cx : xMid + _gap + (k - 1) * cx;
					ToothSite ts = this.GetDisplayTooth(part, k);
					// A skipped cell leaves its space empty, so the other teeth keep their
					// positions.
					if (this._bAllowException && Contain(this._tcException, ts))
						continue;
					al.Add(new ToothCell(ts, new Rectangle(x, y, cx, cy)));
				}
			}
			return al;
		}

		/// <summary>
		/// 位置 k (正中から 1～8) に出す歯: 選択中の歯、外形の歯、ShowPrimaryTooth の順で永久歯か乳歯かを決めます。
		/// 選択中の歯はその物 (状態付き) を返します。
		/// </summary>
		private ToothSite GetDisplayTooth(JawParts jp, int k)
		{
			ToothTypes ttPermanent = (ToothTypes)((int)ToothTypes.T1 + k - 1);
			// Example: k=3 gives T3 or TC; k=6 has no primary tooth, so it is always permanent.
			ToothTypes ttPrimary = k <= 5 ? (ToothTypes)((int)ToothTypes.TA + k - 1) : ToothTypes.None;
			ToothTypes ttPrefer = (this._bShowPrimaryTooth && ttPrimary != ToothTypes.None) ? ttPrimary : ttPermanent;
			ToothTypes ttOther = ttPrefer == ttPermanent ? ttPrimary : ttPermanent;
			// In Hook mode the selection does not decide which tooth is shown.
			ToothCollection tcSelected = this._im == InputMode.Hook ? null : this._tcTeeth;
			foreach (ToothCollection tc in new ToothCollection[] { tcSelected, this._tcOutline })
			{
				if (tc == null)
					continue;
				foreach (ToothTypes tt in new ToothTypes[] { ttPrefer, ttOther })
				{
					ToothSite ts = tt == ToothTypes.None ? null : tc.Find(jp, tt);
					if (ts != null)
						return tc == tcSelected ? ts : new ToothSite(jp, tt);
				}
			}
			return new ToothSite(jp, ttPrefer);
		}

		private static bool Contain(ToothCollection tc, ToothSite ts)
		{
			return tc != null && tc.Contain(ts);
		}

		/// <summary>
		/// 欠損歯: MT に含まれるか、患者の口腔内情報で欠損 (IsMT) の歯
		/// </summary>
		private bool IsMissing(ToothSite ts)
		{
			if (Contain(this._tcMT, ts))
				return true;
			ToothCollection tcStatus = this.GetStatusTeeth();
			ToothSite tsStatus = tcStatus == null ? null : tcStatus.Find(ts);
			return tsStatus != null && tsStatus.IsMT;
		}

		private ToothCollection GetStatusTeeth()
		{
			return (this._pd != null && this._pd.Karte != null) ? this._pd.Karte.TeethStatus : null;
		}

		/// <summary>
		/// まだ選ばれていない歯を選べるか (選ばれている歯はいつでも外せます)
		/// </summary>
		private bool CanPick(ToothSite ts)
		{
			if (this._im == InputMode.View)
				return false;
			if (Contain(this._tcException, ts))
				return false;
			if (this._tcOutline != null && !this._tcOutline.Contain(ts))
				return false;
			if (this._im == InputMode.Normal)
			{
				// The Alive restriction applies only in Normal mode; Hook mode can still mark
				// missing teeth.
				if (this._tsm == ToothSelectionMode.Alive && this.IsMissing(ts))
					return false;
			}
			return true;
		}

		private ToothCell GetCellAt(Point pt)
		{
			// The cells are recomputed on every hit test.
			foreach (ToothCell cell in this.GetCells())
			{
				if (cell.Rect.Contains(pt))
					return cell;
			}
			return null;
		}

		/// <summary>
		/// 右クリックで歯の状態を次へ進めます。Bridge では支台歯 (ポスト)、AllowHemisection の6番7番では分割歯、
		/// 両方のときは分割歯の半分ずつの支台と欠けも順に選べます。選ばれていない歯は選んでから進めます。
		/// </summary>
		private bool CycleCondition(ToothSite ts)
		{
			bool bBridge = this._tsm == ToothSelectionMode.Bridge;
			bool bHemisection = this._bAllowHemisection && ts.IsHemisectionTarget;
			if (!bBridge && !bHemisection)
				return false;
			ToothSite tsSelected = this._tcTeeth.Find(ts);
			if (tsSelected == null)
			{
				// An unpickable tooth is not added. A new site is added and then advanced one step
				// from its own condition.
				if (!this.CanPick(ts))
					return false;
				tsSelected = new ToothSite(ts.JawPart, ts.ToothType);
				this._tcTeeth.Add(tsSelected);
			}
			ToothCondition[] atc;
			if (bBridge && bHemisection)
				atc = new ToothCondition[] { ToothCondition.Normal, ToothCondition.Post, ToothCondition.Hemisection, ToothCondition.LeftPost, ToothCondition.RightPost, ToothCondition.BothPost, ToothCondition.LeftGap, ToothCondition.RightGap };
			else if (bBridge)
				atc = new ToothCondition[] { ToothCondition.Normal, ToothCondition.Post };
			else
				atc = new ToothCondition[] { ToothCondition.Normal, ToothCondition.Hemisection };
			// A condition not in the list gives an index of −1, which wraps to Normal. Example: in
			// Bridge-only mode, Post is index 1, and (1+1)%2 = 0 gives Normal.
			int i = Array.IndexOf(atc, tsSelected.Condition);
			tsSelected.Condition = atc[(i + 1) % atc.Length];
			return true;
		}

		private void OnDataChanged()
		{
			if (this.DataChangedEvent != null)
				this.DataChangedEvent(this, EventArgs.Empty);
		}
		#endregion

		#region Implement Base's Events
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle rect = this.ClientRectangle;
			Brush bkbrush = new SolidBrush(this.BackColor);
			g.FillRectangle(bkbrush, rect);
			bkbrush.Dispose();
			Pen boarderPen = ColorScheme.GetPen(GlobalColorElement.Grid);
			rect.Width -= 1;
			rect.Height -= 1;
			g.DrawRectangle(boarderPen, rect);
			boarderPen.Dispose();

			ArrayList al = this.GetCells();
			if (al.Count == 0)
				return;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			Pen pen = ColorScheme.GetPen(EffectiveShapes.RegionFore);
			// The cross between the quadrants spans every cell laid out.
			Rectangle rcAll = ((ToothCell)al[0]).Rect;
			foreach (ToothCell cell in al)
				rcAll = Rectangle.Union(rcAll, cell.Rect);
			g.DrawLine(pen, this._ptMid.X, rcAll.Top, this._ptMid.X, rcAll.Bottom);
			g.DrawLine(pen, rcAll.Left, this._ptMid.Y, rcAll.Right, this._ptMid.Y);
			pen.Dispose();

			// Example: a 9 pt font gives 5.4 pt, which is raised to the 6 pt minimum.
			Font fontHalf = new Font(this.Font.FontFamily, Math.Max(this.Font.Size * 0.6f, 6f), this.Font.Style);
			foreach (ToothCell cell in al)
				this.DrawCell(g, cell, fontHalf);
			fontHalf.Dispose();
		}

		/// <summary>
		/// 升目一つを描きます: 選択・印は強調色、鉤の種類は HookBarForm のボタンと同じ色、済みの歯は薄い色、
		/// 除外歯は灰色の地、選べない歯は灰色の字、義歯下の残根は赤字、欠損歯は斜線、支台歯は丸囲み、分割歯は二つに分けます。
		/// </summary>
		private void DrawCell(Graphics g, ToothCell cell, Font fontHalf)
		{
			ToothSite ts = cell.Tooth;
			Rectangle rc = cell.Rect;
			rc.Inflate(-1, -1);
			bool bSelected;
			Color clrBack = Color.Empty;
			if (this._im == InputMode.Hook)
			{
				bSelected = this._tcMark.Contain(ts);
				DentureTooth dt = (DentureTooth)this._tcHook.Find(ts);
				if (dt != null)
					clrBack = GetHookColor(dt.DentureToothType);
			}
			else
				bSelected = this._tcTeeth.Contain(ts);
			// Background priority: selected or marked, then the clasp colour, then exception grey,
			// then the done colour.
			if (bSelected)
				clrBack = SystemColors.Highlight;
			else if (clrBack.IsEmpty && Contain(this._tcException, ts))
				clrBack = SystemColors.Control;
			else if (clrBack.IsEmpty && Contain(this._tcDone, ts))
				clrBack = ColorScheme.GetColor(GlobalColorElement.Highlight);
			if (!clrBack.IsEmpty)
			{
				Brush brBack = new SolidBrush(clrBack);
				g.FillRectangle(brBack, rc);
				brBack.Dispose();
			}

			Color clrText;
			if (bSelected)
				clrText = SystemColors.HighlightText;
			else if (this._im != InputMode.View && !this.CanPick(ts))
				clrText = SystemColors.GrayText;
			else if (this._pd != null && this._pd.Karte != null && Contain(this._pd.Karte.RemainingRootOnDenture, ts))
				clrText = Color.Red;
			else
				clrText = ColorScheme.GetColor(GlobalColorElement.Text);
			Brush brText = new SolidBrush(clrText);
			Pen penText = new Pen(clrText);
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			// The label is the ToothType value cast to a character.
			string str = ((char)ts.ToothType).ToString();
			int[] halves = RenderRegion.GetHalves(ts.Condition);
			// A single entry means a whole tooth; two entries mean hemisected halves. A value of 1
			// adds a circle, and a negative half gets no label.
			if (halves.Length == 1)
			{
				g.DrawString(str, this.Font, brText, rc, sf);
				if (halves[0] == 1)
					g.DrawEllipse(penText, GetCircle(rc));
			}
			else
			{
				// A hemisected tooth is drawn as two halves, each with its own post or gap mark.
				Rectangle rcHalf = new Rectangle(rc.X, rc.Y, rc.Width / 2, rc.Height);
				for (int h = 0; h < 2; h++)
				{
					if (halves[h] >= 0)
						g.DrawString(str, fontHalf, brText, rcHalf, sf);
					if (halves[h] == 1)
						g.DrawEllipse(penText, GetCircle(rcHalf));
					rcHalf.X += rcHalf.Width;
				}
				g.DrawLine(penText, rc.X + rc.Width / 2, rc.Top + 2, rc.X + rc.Width / 2, rc.Bottom - 2);
			}
			if (this.IsMissing(ts))
			{
				// The slash follows the highlight text colour when the tooth is selected, and is
				// grey otherwise.
				Pen penMT = new Pen(bSelected ? clrText : SystemColors.GrayText);
				g.DrawLine(penMT, rc.Left + 2, rc.Bottom - 2, rc.Right - 2, rc.Top + 2);
				penMT.Dispose();
			}
			sf.Dispose();
			penText.Dispose();
			brText.Dispose();
		}

		private static Rectangle GetCircle(Rectangle rc)
		{
			// Example: a 20×44 cell gives d = 18, placed at an offset of (1, 13).
			int d = Math.Min(rc.Width, rc.Height) - 2;
			return new Rectangle(rc.X + (rc.Width - d) / 2, rc.Y + (rc.Height - d) / 2, d, d);
		}

		/// <summary>
		/// HookBarForm のボタンと同じ色
		/// </summary>
		private static Color GetHookColor(DentureToothType dtt)
		{
			switch (dtt)
			{
				case DentureToothType.Wing:
					return Color.Aqua;
				case DentureToothType.TwinWing:
					return Color.Violet;
				case DentureToothType.WireWing:
					return Color.SkyBlue;
				case DentureToothType.WireTwinWing:
					return Color.Thistle;
				case DentureToothType.Hook:
					return Color.LightGreen;
				case DentureToothType.NoRest:
					return Color.Aquamarine;
			}
			// Other types, including None, return Empty, so no background is drawn.
			return Color.Empty;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			ToothCell cell = this._im == InputMode.View ? null : this.GetCellAt(e.Location);
			// The hand cursor shows over a pickable tooth or, in Normal mode, over a selected
			// tooth that can be removed.
			bool bHand = cell != null && (this.CanPick(cell.Tooth) || (this._im == InputMode.Normal && this._tcTeeth.Contain(cell.Tooth)));
			this.Cursor = bHand ? Cursors.Hand : Cursors.Default;
		}

		/// <summary>
		/// Normal: 左クリックで歯を選ぶ・外す、右クリックで状態を進めます (CycleCondition)。
		/// Hook: 鉤の種類を決めた歯はその種類を消し、ほかの歯は印を付ける・外します。変えたら DataChangedEvent を起こします。
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			this.Focus();
			ToothCell cell = this.GetCellAt(e.Location);
			if (cell == null)
				return;
			ToothSite ts = cell.Tooth;
			switch (this._im)
			{
				case InputMode.Hook:
					// Only the exception and outline limits apply here, since the Alive check is
					// for Normal mode only.
					if (!this.CanPick(ts))
						return;
					// Each click cycles the tooth: a tooth with a clasp type loses it, a marked
					// tooth is unmarked, and any other tooth is marked.
					if (this._tcHook.Contain(ts))
						this._tcHook.Remove(ts);
					else if (this._tcMark.Contain(ts))
						this._tcMark.Remove(ts);
					else
						this._tcMark.Add(new ToothSite(ts.JawPart, ts.ToothType));
					break;
				case InputMode.Normal:
					// A right click advances the condition. A left click toggles the tooth, and
					// other buttons do nothing.
					if (e.Button == MouseButtons.Right)
					{
						if (!this.CycleCondition(ts))
							return;
					}
					else if (e.Button != MouseButtons.Left)
						return;
					else if (this._tcTeeth.Contain(ts))
						this._tcTeeth.Remove(ts);
					else if (this.CanPick(ts))
						this._tcTeeth.Add(new ToothSite(ts.JawPart, ts.ToothType));
					else
						return;
					break;
				default:
					return;
			}
			// View mode returns in the default case, so it never reaches this point and raises no
			// event.
			this.Invalidate();
			this.OnDataChanged();
		}
		#endregion
	}
}
