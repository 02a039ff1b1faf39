/*
 * Draws the dental chart as one cell per tooth, in two or four rows around crossed midlines, and
 * turns left clicks into selection or status edits according to EditType. GetAreas recomputes
 * every cell, crown and label rectangle from the client size on each paint, mouse move and click,
 * so no layout is cached. SetPatientData and RefreshData both rebuild _htCure, which holds the
 * in-range treatments per tooth and which DrawTooth uses to colour surfaces. Clicks change _sel,
 * _tcException or the ToothSite objects in _tcTeeth themselves, then request a repaint and raise
 * ClickEvent.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 口腔内情報 (歯の状態図) の表示と編集欄です。選択中の歯は ToothPictureSelection で持ちます。
	/// </summary>
	public class ToothPicture : UserControl
	{
		/// <summary>
		/// 歯一本の絵の位置: 升目、歯冠、根の向き (上顎は上へ)
		/// </summary>
		private class ToothArea
		{
			public ToothSite Tooth;
			public Rectangle Cell;
			public Rectangle Crown;
			public Rectangle Label;
			/// <summary>
			/// False when _tcTeeth has no tooth at this position; Tooth is then a new ToothSite
			/// used only for drawing, and clicking and hovering skip the cell.
			/// </summary>
			public bool Present;
			public ToothArea(ToothSite ts, bool bPresent)
			{
				this.Tooth = ts;
				this.Present = bPresent;
			}
		}

		/// <summary>
		/// 期間内の処置一件 (日付、診療行為名、歯面)
		/// </summary>
		private class CureRecord
		{
			public DateTime CureDate;
			public string Name;
			public ToothSurface Surface;
		}

		/// <summary>
		/// Pixels kept clear around the client area and on either side of both midlines.
		/// </summary>
		private const int _margin = 4;

		#region Fields
		public ClickEventHandler ClickEvent;
		private bool _bAllowSurface;
		private bool _bAutoFontSize;
		private int _iRows;
		private bool _bShowPrimaryTooth;
		private ToothPictureEditType _tpet = ToothPictureEditType.Single;
		private ViewTypes _vt = ViewTypes.None;
		private ToothCollection _tcException;
		private ToothCollection _tcTeeth = ToothView.GetLayout(false);
		private ToothPictureSelection _sel = new ToothPictureSelection();
		private PatientData _pd;
		private DateRange _dr;
		// Treatments inside _dr per tooth, keyed by GetKey.
		private Hashtable _htCure = new Hashtable();
		#endregion

		#region Properties
		/// <summary>
		/// Single で歯冠の面を押すと、その面を選択に加える・外します。
		/// </summary>
		public bool AllowSurface
		{
			get { return this._bAllowSurface; }
			set { this._bAllowSurface = value; }
		}
		/// <summary>
		/// 歯の番号の文字を升目の大きさに合わせます。
		/// </summary>
		public bool AutoFontSize
		{
			get { return this._bAutoFontSize; }
			set { this._bAutoFontSize = value; this.Invalidate(); }
		}
		/// <summary>
		/// 歯の行の数: 0 は自動 (乳歯を出すとき4行、ほかは2行)、4以上で乳歯の行を出します。
		/// </summary>
		public int Rows
		{
			get { return this._iRows; }
			// GetAreas treats 1 to 3 as two rows, 4 and above as four, and 0 or below as
			// automatic.
			set { this._iRows = value; this.Invalidate(); }
		}
		public bool ShowPrimaryTooth
		{
			get { return this._bShowPrimaryTooth; }
			set { this._bShowPrimaryTooth = value; this.Invalidate(); }
		}
		/// <summary>
		/// クリックの意味: Single 一本を選ぶ、Multi 何本も選ぶ、Status 欠損を切り替える、Exception P除外歯を切り替える、
		/// Selection 欠損でない歯を一本選ぶ (根管数の編集)
		/// </summary>
		public ToothPictureEditType EditType
		{
			get { return this._tpet; }
			set { this._tpet = value; this.Invalidate(); }
		}
		/// <summary>
		/// Roots は根を太く描き、歯冠に根管数を書きます。ほかは歯面と口腔内の状態を描きます。
		/// </summary>
		public ViewTypes ViewType
		{
			get { return this._vt; }
			set { this._vt = value; this.Invalidate(); }
		}
		/// <summary>
		/// P除外歯
		/// </summary>
		public ToothCollection ExceptionTeeth
		{
			get { return this._tcException; }
			// Kept by reference: Exception clicks add to and remove from this collection, and when
			// it is null the first such click creates one that the getter then returns.
			set { this._tcException = value; this.Invalidate(); }
		}
		#endregion

		public ToothPicture()
		{
			// Double buffering with all painting in OnPaint avoids flicker, and ResizeRedraw
			// repaints on every resize because all rectangles depend on the client size.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public void SetPatientData(PatientData pd)
		{
			this._pd = pd;
			// Both this and RefreshData rebuild the table from the current patient and range, so
			// they may be called in either order.
			this.CollectCures();
			this.Invalidate();
		}

		/// <summary>
		/// 表示する治療期間を設定します。new DateRange() は期間なしです。
		/// </summary>
		public void RefreshData(DateRange dr)
		{
			this._dr = dr;
			this.CollectCures();
			this.Invalidate();
		}

		/// <summary>
		/// 口腔内情報を設定します。渡された歯を複製し、永久歯32本のうち無い位置は状態なしの歯で補います。
		/// 乳歯は渡されたものだけを持ちます。
		/// </summary>
		public void SetTeethStatus(ToothCollection teeth)
		{
			ToothCollection tc = new ToothCollection(teeth);
			tc.Merge(ToothView.GetLayout(false));
			this._tcTeeth = tc;
			this.Invalidate();
		}

		/// <summary>
		/// 口腔内情報を返します (編集はこの図の歯に直接反映されます)。
		/// </summary>
		public ToothCollection GetTeeth()
		{
			// Not a copy: Status clicks change IsMT and IsExt on these objects, so a caller
			// holding the result sees later edits.
			return this._tcTeeth;
		}

		/// <summary>
		/// 選択中の歯、なければ null を返します。
		/// </summary>
		public ToothSite GetSelectedTooth()
		{
			return this._tcTeeth.Find(this._sel.JawPart, this._sel.ToothType);
		}


		/// <summary>
		/// クリックされた歯の、期間内の治療日 (と診療行為名) を一行ずつ返します。歯を選んでいないか治療がなければ空です。
		/// </summary>
		public string GetCureDate()
		{
			// Same key as CollectCures; when no list is stored under the key, the result is an
			// empty string.
			ArrayList al = (ArrayList)this._htCure[GetKey(this._sel.JawPart, this._sel.ToothType)];
			if (al == null)
				return "";
			string str = "";
			foreach (CureRecord cr in al)
			{
				if (str != "")
					str += "\n";
				str += Util.DateStringFromObject(cr.CureDate, "d");
				// CollectCures stores null names as empty strings, so this one test covers both.
				if (cr.Name != "")
					str += " " + cr.Name;
			}
			return str;
		}

		#region Core Functions
		/// <summary>
		/// Jaw part 2 with a tooth type of value 7 gives 207; keys stay distinct only while every
		/// tooth type value is below 100.
		/// </summary>
		private static int GetKey(JawParts jp, ToothTypes tt)
		{
			return (int)jp * 100 + (int)tt;
		}

		/// <summary>
		/// 期間内の日の、取り消されていない処置がある部位の歯を歯ごとに日付順で集めます。
		/// </summary>
		private void CollectCures()
		{
			this._htCure = new Hashtable();
			// With no patient, no karte or an empty range, the table stays empty and no crown is
			// coloured.
			if (this._pd == null || this._pd.Karte == null || this._dr.IsEmpty)
				return;
			foreach (DailyUnit du in this._pd.Karte.Rows)
			{
				if (!this._dr.InRange(du.CureDate))
					continue;
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						// A diagnosis counts when at least one of its treatment rows is not a
						// cancellation; one with no rows or only cancellations is skipped.
						bool bCure = false;
						foreach (TreatmentRow tr in di.TreatmentRow)
							bCure |= !tr.IsCancellation;
						if (!bCure)
							continue;
						foreach (SiteUnit su in di.Sites)
						{
							foreach (ToothSite ts in su.Teeth)
							{
								// A tooth named in several sites or diagnoses gets one record for
								// each.
								int key = GetKey(ts.JawPart, ts.ToothType);
								ArrayList al = (ArrayList)this._htCure[key];
								if (al == null)
									this._htCure[key] = al = new ArrayList();
								CureRecord cr = new CureRecord();
								cr.CureDate = du.CureDate;
								cr.Name = di.ActivityName == null ? "" : di.ActivityName;
								cr.Surface = ts.SurfaceList.GetSurface();
								al.Add(cr);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// 歯の絵を並べます。上顎は上の行、下顎は下の行で、右上 (TopLeft)・右下 (BottomLeft) を左に、正中から外へ 1～8 番。
		/// 乳歯の行は永久歯の行の内側 (咬合線の側) に、1～5番の列に並べます。根は上顎は上へ、下顎は下へ伸ばします。
		/// </summary>
		private ArrayList GetAreas()
		{
			ArrayList al = new ArrayList();
			Rectangle rc = this.ClientRectangle;
			rc.Inflate(-_margin, -_margin);
			int nRows = this._iRows > 0 ? this._iRows : (this._bShowPrimaryTooth ? 4 : 2);
			bool bPrimaryRows = nRows >= 4;
			nRows = bPrimaryRows ? 4 : 2;
			// Sixteen columns cover eight teeth on each side. A 400 by 200 control leaves 392 by
			// 192, so cw = (392 - 8) / 16 = 24 and, with two rows, rh = (192 - 8) / 2 = 92.
			int cw = (rc.Width - _margin * 2) / 16;
			int rh = (rc.Height - _margin * 2) / nRows;
			// Too small to draw: the empty list makes OnPaint only clear the background, and
			// clicks find no tooth.
			if (cw <= 4 || rh <= 8)
				return al;
			int xMid = rc.X + rc.Width / 2;
			int yMid = rc.Y + rc.Height / 2;
			Font font = this.GetLabelFont();
			// The label is the font height plus 2, but at most a third of a row.
			int lh = Math.Min(font.Height + 2, rh / 3);
			// GetLabelFont makes a new font only when AutoFontSize is on; the control's own Font
			// must not be disposed.
			if (font != this.Font)
				font.Dispose();
			// A row needs no more than a label, a crown and roots one and a half crowns long, so a
			// tall picture stays gathered around the occlusal line.
			rh = Math.Min(rh, lh + 8 + (cw - 6) * 5 / 2);
			// With cw 24 and lh 15, the cap above gives rh = min(92, 15 + 8 + 18 * 5 / 2) = 68.
			for (int jp = 0; jp <= 3; jp++)
			{
				JawParts part = (JawParts)jp;
				for (int iRow = 0; iRow < (bPrimaryRows ? 2 : 1); iRow++)
				{
					bool bPrimary = iRow == 1;
					ToothSite tsSide = new ToothSite(part, ToothTypes.T1);
					// Rows are counted outward from the occlusal line: primary teeth sit next to it.
					int nOut = bPrimaryRows && !bPrimary ? 2 : 1;
					// Upper cells end above the midline gap and lower cells start below it; with
					// primary rows shown, the upper permanent row starts at yMid - 4 - 2 * rh,
					// right above the primary row.
					int y = tsSide.IsUpper ? yMid - _margin - nOut * rh : yMid + _margin + (nOut - 1) * rh;
					for (int k = 1; k <= (bPrimary ? 5 : 8); k++)
					{
						ToothTypes tt = (ToothTypes)((int)(bPrimary ? ToothTypes.TA : ToothTypes.T1) + k - 1);
						// Tooth k lies k - 1 cells out from the vertical midline gap, on the left
						// for IsLeft parts.
						int x = tsSide.IsLeft ? xMid - _margin - k * cw : xMid + _margin + (k - 1) * cw;
						ToothSite ts = this._tcTeeth.Find(part, tt);
						ToothArea ta = new ToothArea(ts != null ? ts : new ToothSite(part, tt), ts != null);
						ta.Cell = new Rectangle(x, y, cw, rh);
						// Square crown side: at most cw - 6 and at most half the height under the
						// label, but never below 4; with cw 24, rh 68 and lh 15 it is min(18, 26)
						// = 18.
						int s = Math.Max(Math.Min(cw - 6, (rh - lh) / 2), 4);
						int xCrown = x + (cw - s) / 2;
						// Upper teeth put the label at the bottom of the cell and the crown 2
						// pixels above it, leaving the top for roots; lower teeth mirror this.
						if (tsSide.IsUpper)
						{
							ta.Label = new Rectangle(x, y + rh - lh, cw, lh);
							ta.Crown = new Rectangle(xCrown, ta.Label.Y - 2 - s, s, s);
						}
						else
						{
							ta.Label = new Rectangle(x, y, cw, lh);
							ta.Crown = new Rectangle(xCrown, y + lh + 2, s, s);
						}
						al.Add(ta);
					}
				}
			}
			return al;
		}

		private Font GetLabelFont()
		{
			if (!this._bAutoFontSize)
				return this.Font;
			Rectangle rc = this.ClientRectangle;
			// Sized from the whole control, not one cell: a 400 by 200 control gives min(25, 25) *
			// 0.45 = 11.25 pixels, and the size never drops below 6.
			float size = Math.Max(6f, Math.Min(rc.Width / 16f, rc.Height / 8f) * 0.45f);
			return new Font(this.Font.FontFamily, size, this.Font.Style, GraphicsUnit.Pixel);
		}

		/// <summary>
		/// 歯面の形: 臼歯 (FiveParts) は中の四角が咬合面 O、前歯 (FourParts) は中の横線が切縁 I です。
		/// 外側 (上顎は上、下顎は下) が頬側 B、内側が口蓋側 P・舌側 L、正中の側が近心 M、反対が遠心 D。
		/// </summary>
		private static ArrayList GetSurfaces(ToothSite ts, Rectangle rc)
		{
			ArrayList al = new ArrayList();
			bool bFive = ts.ToothShape == ToothShapes.FiveParts;
			// Five-part crowns get an inner square inset 30% each way, for example 5 pixels on an
			// 18-pixel crown. Four-part crowns use half the height for dy, so the inner shape
			// collapses to a horizontal line.
			int dx = bFive ? rc.Width * 3 / 10 : rc.Width / 4;
			int dy = bFive ? rc.Height * 3 / 10 : rc.Height / 2;
			Point[] outer = { new Point(rc.Left, rc.Top), new Point(rc.Right, rc.Top), new Point(rc.Right, rc.Bottom), new Point(rc.Left, rc.Bottom) };
			Point[] inner = { new Point(rc.Left + dx, rc.Top + dy), new Point(rc.Right - dx, rc.Top + dy), new Point(rc.Right - dx, rc.Bottom - dy), new Point(rc.Left + dx, rc.Bottom - dy) };
			// Top and bottom are the outer and inner sides of the jaw; left and right follow which
			// side the midline is on, matching the x layout in GetAreas.
			ToothSurface tsfTop = ts.IsUpper ? ToothSurface.B : ToothSurface.L;
			ToothSurface tsfBottom = ts.IsUpper ? ToothSurface.P : ToothSurface.B;
			ToothSurface tsfLeft = ts.IsLeft ? ToothSurface.D : ToothSurface.M;
			ToothSurface tsfRight = ts.IsLeft ? ToothSurface.M : ToothSurface.D;
			al.Add(new object[] { tsfTop, new Point[] { outer[0], outer[1], inner[1], inner[0] } });
			al.Add(new object[] { tsfRight, new Point[] { outer[1], outer[2], inner[2], inner[1] } });
			al.Add(new object[] { tsfBottom, new Point[] { outer[2], outer[3], inner[3], inner[2] } });
			al.Add(new object[] { tsfLeft, new Point[] { outer[3], outer[0], inner[0], inner[3] } });
			// The occlusal or incisal entry is always fifth and last; the incisal one is a band 4
			// pixels high around the collapsed inner line.
			if (bFive)
				al.Add(new object[] { ToothSurface.O, inner });
			else
				al.Add(new object[] { ToothSurface.I, new Point[] { new Point(inner[0].X, inner[0].Y - 2), new Point(inner[1].X, inner[1].Y - 2), new Point(inner[1].X, inner[1].Y + 2), new Point(inner[0].X, inner[0].Y + 2) } });
			return al;
		}

		private ToothArea GetAreaAt(Point pt)
		{
			foreach (ToothArea ta in this.GetAreas())
			{
				// IsMT teeth are still Present, so they stay clickable and a second Status click
				// can clear them.
				if (ta.Present && ta.Cell.Contains(pt))
					return ta;
			}
			return null;
		}

		private static ToothSurface GetSurfaceAt(ToothArea ta, Point pt)
		{
			// A point outside the crown gives None, so the click is handled as a tooth click
			// rather than a surface click.
			if (!ta.Crown.Contains(pt))
				return ToothSurface.None;
			foreach (object[] ao in GetSurfaces(ta.Tooth, ta.Crown))
			{
				GraphicsPath gp = new GraphicsPath();
				gp.AddPolygon((Point[])ao[1]);
				bool bHit = gp.IsVisible(pt);
				gp.Dispose();
				// The incisal edge is drawn last, over the labial and lingual parts, so it wins.
				if (bHit && (ToothSurface)ao[0] == ToothSurface.I)
					return ToothSurface.I;
			}
			// Otherwise the first polygon in GetSurfaces order that contains the point wins; a
			// crown point that no polygon contains gives None.
			foreach (object[] ao in GetSurfaces(ta.Tooth, ta.Crown))
			{
				GraphicsPath gp = new GraphicsPath();
				gp.AddPolygon((Point[])ao[1]);
				bool bHit = gp.IsVisible(pt);
				gp.Dispose();
				if (bHit)
					return (ToothSurface)ao[0];
			}
			return ToothSurface.None;
		}

		private bool IsSelected(ToothSite ts)
		{
			if (this._tpet == ToothPictureEditType.Multi)
				return this._sel.Teeth.Contain(ts);
			return this._sel.JawPart == ts.JawPart && this._sel.ToothType == ts.ToothType;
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
			ArrayList al = this.GetAreas();
			if (al.Count == 0)
				return;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			Pen pen = ColorScheme.GetPen(EffectiveShapes.RegionFore);
			Rectangle rcAll = ((ToothArea)al[0]).Cell;
			foreach (ToothArea ta in al)
				rcAll = Rectangle.Union(rcAll, ta.Cell);
			int xMid = rcAll.X + rcAll.Width / 2;
			int yMid = rcAll.Y + rcAll.Height / 2;
			g.DrawLine(pen, xMid, rcAll.Top, xMid, rcAll.Bottom);
			g.DrawLine(pen, rcAll.Left, yMid, rcAll.Right, yMid);
			pen.Dispose();
			Font font = this.GetLabelFont();
			foreach (ToothArea ta in al)
				this.DrawTooth(g, ta, font);
			if (font != this.Font)
				font.Dispose();
		}

		/// <summary>
		/// 歯一本: 欠損歯は点線の歯冠に×、P除外歯は斜線、期間内に処置した歯面は色付け、選んだ歯は番号を強調、
		/// 義歯下の残根は赤い根、分割歯は歯冠を縦に分けます。
		/// </summary>
		private void DrawTooth(Graphics g, ToothArea ta, Font font)
		{
			ToothSite ts = ta.Tooth;
			// Missing means either no tooth at this position or one marked IsMT; both get a grey
			// dotted crown and no roots.
			bool bMissing = !ta.Present || ts.IsMT;
			bool bSelected = ta.Present && this.IsSelected(ts);
			bool bRoots = this._vt == ViewTypes.Roots;
			Color clrFore = ColorScheme.GetColor(GlobalColorElement.Text);
			Color clrLine = bMissing ? SystemColors.GrayText : clrFore;

			// Label
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			if (bSelected)
				g.FillRectangle(SystemBrushes.Highlight, ta.Label);
			Brush brLabel = new SolidBrush(bSelected ? SystemColors.HighlightText : clrLine);
			g.DrawString(((char)ts.ToothType).ToString(), font, brLabel, ta.Label, sf);
			brLabel.Dispose();

			Rectangle rc = ta.Crown;
			// Crown fill: treated surfaces, exception hatch
			ArrayList alCure = (ArrayList)this._htCure[GetKey(ts.JawPart, ts.ToothType)];
			ToothSurface tsfFill = ToothSurface.None;
			if (alCure != null)
			{
				foreach (CureRecord cr in alCure)
					tsfFill |= cr.Surface == ToothSurface.None ? ToothSurface.All : cr.Surface;
			}
			if (bSelected)
				tsfFill |= this._sel.SurfaceList.GetSurface();
			if (!bMissing && tsfFill != ToothSurface.None)
			{
				Brush brCure = new SolidBrush(ColorScheme.GetColor(GlobalColorElement.Highlight));
				// All, CK or FCK fills the whole crown; otherwise only the polygons of the set
				// surfaces are filled.
				if ((tsfFill & (ToothSurface.All | ToothSurface.CK | ToothSurface.FCK)) != 0)
					g.FillRectangle(brCure, rc);
				else
				{
					foreach (object[] ao in GetSurfaces(ts, rc))
					{
						if ((tsfFill & (ToothSurface)ao[0]) != 0)
							g.FillPolygon(brCure, (Point[])ao[1]);
					}
				}
				brCure.Dispose();
			}
			// The hatch is drawn over the fill, and positions with no tooth are never hatched.
			if (ta.Present && Contain(this._tcException, ts))
			{
				HatchBrush hb = new HatchBrush(HatchStyle.BackwardDiagonal, SystemColors.GrayText, Color.Transparent);
				g.FillRectangle(hb, rc);
				hb.Dispose();
			}

			// Crown outline and surfaces
			Pen pen = new Pen(clrLine, bSelected ? 2f : 1f);
			if (bMissing)
				pen.DashStyle = DashStyle.Dot;
			g.DrawRectangle(pen, rc);
			if (!bMissing && !bRoots)
			{
				foreach (object[] ao in GetSurfaces(ts, rc))
				{
					Point[] apt = (Point[])ao[1];
					if ((ToothSurface)ao[0] == ToothSurface.I)
						g.DrawLine(pen, apt[0].X, (apt[0].Y + apt[3].Y) / 2, apt[1].X, (apt[1].Y + apt[2].Y) / 2);
					else
						g.DrawLine(pen, apt[0], apt[3]);
				}
			}
			// Only present IsMT teeth get the cross; positions with no tooth show just the dotted
			// outline.
			if (bMissing && ta.Present)
			{
				g.DrawLine(pen, rc.Left, rc.Top, rc.Right, rc.Bottom);
				g.DrawLine(pen, rc.Right, rc.Top, rc.Left, rc.Bottom);
			}
			// Any condition other than Normal or Post splits the crown with a vertical line.
			if (!bMissing && ts.Condition != ToothCondition.Normal && ts.Condition != ToothCondition.Post)
				g.DrawLine(pen, rc.X + rc.Width / 2, rc.Top, rc.X + rc.Width / 2, rc.Bottom);
			pen.Dispose();

			// Roots
			if (!bMissing)
			{
				// Roots listed in the karte's RemainingRootOnDenture are drawn red in either view.
				bool bRemaining = this._pd != null && this._pd.Karte != null && Contain(this._pd.Karte.RemainingRootOnDenture, ts);
				Pen penRoot = new Pen(bRemaining ? Color.Red : (bRoots ? clrFore : SystemColors.GrayText), bRoots ? 2f : 1f);
				// Clamped to 1..4, so a tooth with 0 roots draws one root and, in Roots view,
				// shows 1, while one with 6 roots draws and shows 4.
				int n = Math.Max(1, Math.Min(ts.Roots, 4));
				int yFrom = ts.IsUpper ? rc.Top : rc.Bottom;
				// Roots are at most one and a half crowns long.
				int nLength = Math.Min(rc.Height * 3 / 2, ts.IsUpper ? rc.Top - ta.Cell.Top - 2 : ta.Cell.Bottom - 2 - rc.Bottom);
				int yTo = ts.IsUpper ? yFrom - nLength : yFrom + nLength;
				for (int i = 0; i < n; i++)
				{
					int x = rc.X + rc.Width * (i + 1) / (n + 1);
					// Roots are spaced evenly and their tips lean a third of the way toward the
					// crown centre: width 18 at x 0 with n 2 gives roots at 6 and 12, with tips at
					// 7 and 11.
					int xTip = x + (rc.X + rc.Width / 2 - x) / 3;
					g.DrawLine(penRoot, x, yFrom, xTip, yTo);
				}
				penRoot.Dispose();
				if (bRoots)
				{
					Brush brRoot = new SolidBrush(clrFore);
					g.DrawString(n.ToString(), font, brRoot, rc, sf);
					brRoot.Dispose();
				}
			}
			sf.Dispose();
		}

		private static bool Contain(ToothCollection tc, ToothSite ts)
		{
			return tc != null && tc.Contain(ts);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			this.Cursor = this.GetAreaAt(e.Location) != null ? Cursors.Hand : Cursors.Default;
		}

		/// <summary>
		/// EditType に従って歯を選ぶか状態を変え、ClickEvent を起こします (ToothPictureClickEventArgs で選択を渡します)。
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			ToothArea ta = this.GetAreaAt(e.Location);
			if (ta == null)
				return;
			ToothSite ts = ta.Tooth;
			switch (this._tpet)
			{
				case ToothPictureEditType.Single:
					// Surface hits count only with AllowSurface on and the tooth already selected:
					// the first click selects the tooth, and later clicks on its crown toggle the
					// surface under the pointer.
					ToothSurface tsf = this._bAllowSurface ? GetSurfaceAt(ta, e.Location) : ToothSurface.None;
					if (tsf != ToothSurface.None && this.IsSelected(ts))
					{
						ToothSite tsFace = new ToothSite(ts.JawPart, ts.ToothType);
						tsFace.SurfaceList.SetSurface(tsf);
						this._sel.SetFace(tsFace, (this._sel.SurfaceList.GetSurface() & tsf) == 0);
					}
					else if (!this.IsSelected(ts))
						this._sel.Reset(ts);
					break;
				case ToothPictureEditType.Multi:
					this._sel.SetTeeth(new ToothSite(ts.JawPart, ts.ToothType), !this._sel.Teeth.Contain(ts));
					break;
				case ToothPictureEditType.Status:
					// Edits the tooth in _tcTeeth itself; clearing IsMT also clears IsExt.
					ts.IsMT = !ts.IsMT;
					if (!ts.IsMT)
						ts.IsExt = false;
					this._sel.Reset(ts);
					break;
				case ToothPictureEditType.Exception:
					// IsMT teeth are refused with no repaint and no event; Selection mode does the
					// same.
					if (ts.IsMT)
						return;
					if (this._tcException == null)
						this._tcException = new ToothCollection();
					if (this._tcException.Contain(ts))
						this._tcException.Remove(ts);
					else
						this._tcException.Add(new ToothSite(ts.JawPart, ts.ToothType));
					this._sel.Reset(ts);
					break;
				case ToothPictureEditType.Selection:
					if (ts.IsMT)
						return;
					this._sel.Reset(ts);
					break;
			}
			this.Invalidate();
			if (this.ClickEvent != null)
				this.ClickEvent(this, new ToothPictureClickEventArgs(this._sel));
		}
		#endregion
	}
}
