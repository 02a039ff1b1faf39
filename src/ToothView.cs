using System;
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
		private ToothCollection _tcTeeth = new ToothCollection();
		private ToothCollection _tcOutline;
		private ToothCollection _tcException;
		private ToothCollection _tcDone;
		private ToothCollection _tcMT;
		private PatientData _pd;
		#endregion

		#region Properties
		public bool Allow8
		{
			get { return this._bAllow8; }
			set { this._bAllow8 = value; this.Invalidate(); }
		}
		public bool AllowException
		{
			get { return this._bAllowException; }
			set { this._bAllowException = value; }
		}
		public bool AllowSection
		{
			get { return this._bAllowSection; }
			set { this._bAllowSection = value; }
		}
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
		public InputMode Mode
		{
			get { return this._im; }
			set { this._im = value; this.Invalidate(); }
		}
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
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>
		/// 歯の配置: 永久歯32本 (上下とも 8..1|1..8) または乳歯20本 (E..A|A..E) を左から右の表示順で返します。
		/// 列は ToothSite.Index % 16 (乳歯は永久歯の1～5番と同じ列)、行は上顎0・下顎1です。
		/// </summary>
		public static ToothCollection GetLayout(bool bPrimary)
		{
			ToothCollection tc = new ToothCollection();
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
		/// 除外歯、済みの歯、欠損歯を設定します。
		/// </summary>
		public void SetSpecialTeeth(ToothCollection exception, ToothCollection done, ToothCollection mt)
		{
			this._tcException = exception;
			this._tcDone = done;
			this._tcMT = mt;
			this.Invalidate();
		}

		public void SetPatientData(PatientData pd)
		{
			this._pd = pd;
			this.Invalidate();
		}

		public void SetData(InputMode im, ToothCollection tsTarget, ToothCollection tsException, ToothCollection tsDone, ToothCollection tsMT)
		{
			this._im = im;
			this.Teeth = tsTarget;
			this.SetSpecialTeeth(tsException, tsDone, tsMT);
		}

		/// <summary>
		/// 選択を空にします。bAll のときは外形と除外・済み・欠損の歯も消します。
		/// </summary>
		public void Clear(bool bAll)
		{
			this._tcTeeth = new ToothCollection();
			if (bAll)
			{
				this._tcOutline = null;
				this.SetSpecialTeeth(null, null, null);
			}
			this.Invalidate();
		}

		/// <summary>
		/// 上顎 (bUpper) または下顎の歯を選択から外します。
		/// </summary>
		public void ClearJaw(bool bUpper)
		{
			foreach (ToothSite ts in new ToothCollection(this._tcTeeth))
			{
				if (ts.IsUpper == bUpper)
					this._tcTeeth.Remove(ts);
			}
			this.Invalidate();
		}

		public ToothCollection GetMarkTeeth(bool bMark)
		{
			throw new NotImplementedException();
		}

		public void SetHookTooth(DentureToothType dtt)
		{
			throw new NotImplementedException();
		}

		public void SetUpperMT()
		{
			throw new NotImplementedException();
		}

		public void SetLowerMT()
		{
			throw new NotImplementedException();
		}
	}
}
