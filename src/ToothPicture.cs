using System;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 口腔内情報 (歯の状態図) の表示と編集欄です。選択中の歯は ToothPictureSelection で持ちます。
	/// </summary>
	public class ToothPicture : UserControl
	{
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
		#endregion

		#region Properties
		public bool AllowSurface
		{
			get { return this._bAllowSurface; }
			set { this._bAllowSurface = value; }
		}
		public bool AutoFontSize
		{
			get { return this._bAutoFontSize; }
			set { this._bAutoFontSize = value; this.Invalidate(); }
		}
		public int Rows
		{
			get { return this._iRows; }
			set { this._iRows = value; this.Invalidate(); }
		}
		public bool ShowPrimaryTooth
		{
			get { return this._bShowPrimaryTooth; }
			set { this._bShowPrimaryTooth = value; this.Invalidate(); }
		}
		public ToothPictureEditType EditType
		{
			get { return this._tpet; }
			set { this._tpet = value; this.Invalidate(); }
		}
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
			set { this._tcException = value; this.Invalidate(); }
		}
		#endregion

		public ToothPicture()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public void SetPatientData(PatientData pd)
		{
			this._pd = pd;
			this.Invalidate();
		}

		/// <summary>
		/// 表示する治療期間を設定します。new DateRange() は期間なしです。
		/// </summary>
		public void RefreshData(DateRange dr)
		{
			this._dr = dr;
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
		/// クリックされた歯の治療日の表示文字列
		/// </summary>
		public string GetCureDate()
		{
			throw new NotImplementedException();
		}
	}
}
