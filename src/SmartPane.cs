/*
 * A custom-painted, double-buffered user control that shows one Karte as rows split into columns
 * whose widths live in _fCols, with a vertical scroll bar, a hidden date text box and three
 * context menus wired to click handlers. Data comes in through SetPatientData or SetKarteData,
 * which replace _karte, reset _iRowStart and the scroll bar and force a repaint, while OnLoad
 * builds the region renderer and cells once the fonts are set. The current row and column move
 * through SetCurrentRow and SetCurrentColumn, which raise CurrentCellChanged only when the value
 * actually changes. Date lookups clamp the row into the karte's range and return a default
 * DateTime when there is no row.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Globalization;

namespace GarreRen.AllaRa
{
    public partial class SmartPane : System.Windows.Forms.UserControl
    {
        const float _fPrintPenWidth = 0.2f;
        const int dxMax = 10000;
        const int DefaultLineColumnWidth = 40;
        const int DefaultDateColumnWidth = 120;
		const int DefaultRegionColumnWidth = 150;
		const int DefaultTreatmentColumnWidth = 0;
		const int DefaultScoreColumnWidth = 120;
        /// <summary>
        /// Screen rows are 30 high while printed rows are 9, so dyRow and dyPrintRow keep separate
        /// heights for the two render targets.
        /// </summary>
        const int DefaultRowHeight = 30;
        const int DefaultPrintRowHeight = 9;

        #region Member Variables

        System.ComponentModel.IContainer components;
        RectangleF[] _rectArea;

        bool _bDirty = false;
        Karte _karte = null;
        bool _bInDirectMode = false;
        bool _bReadOnly = false;
        FeeType _ft;
        ExtraFeeType _eft;

        /// <summary>
        /// Dates formatted through _ci show Japanese-era years once the constructor swaps its
        /// calendar to JapaneseCalendar; the second argument lets the user's ja-JP overrides apply.
        /// </summary>
        System.Globalization.CultureInfo _ci = new System.Globalization.CultureInfo("ja-JP", true);
        System.Windows.Forms.ToolTip _tp = new System.Windows.Forms.ToolTip();
        List<Cell> cells = new List<Cell>();

        float dyRow = DefaultRowHeight;
        float dyPrintRow = DefaultPrintRowHeight;
        /// <summary>
        /// One width per column: the constructor fills slot 0 with the line-number width and the
        /// other slots by casting SmartPaneColumnTypes values to indexes.
        /// </summary>
        float[] _fCols = new float[5];

        RenderRegion renderRegion = null;
        string strScoreInput = "";
        ArrayList _alScore = new ArrayList();
        /// <summary>
        /// Matches one or more digits at the very end of a string, e.g. "12" in "ab12"; a string
        /// ending in a letter does not match.
        /// </summary>
        Regex reg = new Regex("[0-9]+$");

        List<int> _rgBreaks = new List<int>();
        bool _bPrintMonthTotal = true;
        Hashtable _htBreak = new Hashtable();
        KartePrintStatus _kps;
        KartePrintStatus _kpsCur;
        int _iInner;
        EditCommentForm _ecf;
        #endregion

        #region Event Handler

        // イベントハンドラ
        public DataChangedEventHandler DataChangedEvent = null;
        public EventHandler CurrentCellChanged = null;           // Current行変更のイベント
        /// <summary>
        /// Like the other handlers here these are plain public delegate fields, not events, so
        /// assigning one replaces any earlier subscriber; each starts null and is checked before
        /// use.
        /// </summary>
        public ShowCommentPaneEventHandler ShowCommentPane = null;
        public QueryDateEventHandler QueryDate = null;
        #endregion

        #region Attributes

        Font fontAlphabet;
        public Font AlphabetFont
        {
            get
            {
                return fontAlphabet;
            }
            set
            {
                fontAlphabet = value;
            }
        }
        
        bool _bHideErrorLine = false;               //エラー行をレセプトに印刷しない
        public bool HideErrorLine
        {
            get
            {
                return _bHideErrorLine;
            }
            set
            {
                _bHideErrorLine = value;
            }
        }
        Font fontRegion;
        public Font RegionFont
        {
            get
            {
                return fontRegion;
            }
            set
            {
                fontRegion = value;
            }
        }
        /// <summary>
        /// Read-only from outside; SetPatientData clears it through ResetDirty before switching
        /// karte.
        /// </summary>
        public bool IsDirty
		{
			get
			{
                return _bDirty;
			}
        }

        public bool InDirectMode
        {
            get
            {
                return _bInDirectMode;
            }
            set
            {
                _bInDirectMode = value;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return _bReadOnly;
            }
            set
            {
                _bReadOnly = value;
            }
        }

        public FeeType FeeType
        {
            get
            {
                return _ft;
            }
            set
            {
                _ft = value;
            }
        }

        public ExtraFeeType ExtraFeeType
        {
            get
            {
                return _eft;
            }
            set
            {
                _eft = value;
            }
        }
		
		/// <summary>
		/// Change the current row through SetCurrentRow so that listeners are told about the move.
		/// </summary>
		private int _iRowCur = 0;
		private int _cRow = 0;
		/// <summary>
		/// Set back to 0 each time a new karte arrives through SetPatientData or SetKarteData.
		/// </summary>
		private int _iRowStart = 0;

		private SmartPaneColumnTypes _ColumnCur = SmartPaneColumnTypes.Date;
		/// <summary>
		/// The setter writes _ColumnCur directly, so unlike SetCurrentColumn it raises no
		/// CurrentCellChanged event.
		/// </summary>
		public SmartPaneColumnTypes CurrentColumn
        {
            get
            {
                return _ColumnCur;
            }
            set
            {
                _ColumnCur = value;
            }
		}
        #endregion

        private VScrollBar vsb;
        private FrameTextBox tbDate;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ContextMenuStrip _cmsDate;
        private System.Windows.Forms.ToolStripMenuItem _tsmiEditLocum;
        private System.Windows.Forms.ToolStripMenuItem _tsmiDeleteDoubleLine;
        private System.Windows.Forms.ContextMenuStrip _cmsRegion;
        private System.Windows.Forms.ToolStripMenuItem _tsmiAddFollowDisease;
        private System.Windows.Forms.ToolStripMenuItem _tsmiDeleteSecondlyDisease;
        private System.Windows.Forms.ToolStripMenuItem _tsmiChangeDisease;
        private System.Windows.Forms.ToolStripMenuItem _tsmiDeleteTreatment;
        private System.Windows.Forms.ContextMenuStrip _cmsTreatment;
        private System.Windows.Forms.ToolStripMenuItem _tsmiEditComment;
        private System.Windows.Forms.ToolStripMenuItem _tsmiEditIS;
        private System.Windows.Forms.ToolStripMenuItem _tsmiExtraFeeMenu;
        private System.Windows.Forms.ToolStripMenuItem _tsmiHandicap;
        private System.Windows.Forms.ToolStripMenuItem _tsmiHouseCall;
        private System.Windows.Forms.ToolStripMenuItem _tsmiExtra;
        private System.Windows.Forms.ToolStripMenuItem _tsmiAddTwice;
        private System.Windows.Forms.ToolStripMenuItem _tsmiFirstFee;
        private System.Windows.Forms.ToolStripMenuItem _tsmiFindTreatment;
        private System.Windows.Forms.ToolStripMenuItem _tsmiDeleteDoubleLineTreatment;
        private System.Windows.Forms.ToolStripMenuItem _tsmiDelete;
        private System.Windows.Forms.ToolStripMenuItem _tsmiDocs;
        private System.Windows.Forms.ToolStripMenuItem _tsmiAddFirstFee;
        private System.Windows.Forms.ToolStripMenuItem _tsmiInsertComment;
        private System.Windows.Forms.ToolStripMenuItem _tsmiMedicineMenu;
        private System.Windows.Forms.ToolStripMenuItem _tsmiEditMedicine;
        private System.Windows.Forms.ToolStripMenuItem _tsmiEditPrescription;
        private System.Windows.Forms.ToolStripMenuItem _tsmiEditSpecialMedicine;
        private System.Windows.Forms.ToolStripMenuItem _tsmiChangeMultiple;
        private System.Windows.Forms.ToolStripMenuItem _tsmiPrintCommand;
        private System.Windows.Forms.ToolStripMenuItem _tsmiSpecialHandicap;
        private System.Windows.Forms.ToolStripMenuItem _tsmiAnesthesia;
        private System.Windows.Forms.ToolStripMenuItem _tsmiIgnoreError;
        private System.Windows.Forms.ToolStripMenuItem _tsmiEditBasicFee;
        private System.Windows.Forms.ToolStripMenuItem _tsmiEditObjective;
        private System.Windows.Forms.ToolStripMenuItem _tsmiDiseaseNotPrintRezept;
        private System.Windows.Forms.ToolStripMenuItem _tsmiExcludePublicInsuranceTarget;
        private System.Windows.Forms.ToolStripMenuItem _tsmiEditTeeth;
        private System.Windows.Forms.ToolStripMenuItem _tsmiEditTreatment;

		public SmartPane()
        {
            InitializeComponent();

            // 描画スタイル指定
            this.SetStyle(ControlStyles.UserPaint 
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // ResizeRedraw makes any resize repaint the whole control instead of only the newly
            // exposed strip.
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            // 初期の列幅を指定
            _fCols[0] = Global.Setting.ShowLineNumber ? SmartPane.DefaultLineColumnWidth : 0;
            _fCols[(int)SmartPaneColumnTypes.Date] = SmartPane.DefaultDateColumnWidth;
            _fCols[(int)SmartPaneColumnTypes.Region] = SmartPane.DefaultRegionColumnWidth;
            _fCols[(int)SmartPaneColumnTypes.Treatment] = SmartPane.DefaultTreatmentColumnWidth;
            _fCols[(int)SmartPaneColumnTypes.Score] = SmartPane.DefaultScoreColumnWidth;

			cells = new List<Cell>();
			dyRow = DefaultRowHeight;
			dyPrintRow = DefaultPrintRowHeight;

			// From here on dates formatted with _ci use the Japanese era calendar instead of the
			// Gregorian one.
			_ci.DateTimeFormat.Calendar = new JapaneseCalendar();
        }

		// 自分と同じフォントを使用したWin-Rec型のスマートペインを生成するために使用する
		public SmartPane Clone()
		{
			// The font fields and Font must already be set on this pane, since their FontFamily is
			// read; sizes are fixed at 10 points, and everything else in the clone starts at
			// constructor defaults.
			return new SmartPane
			{
				 fontAlphabet = new Font(this.fontAlphabet.FontFamily, 10.0f),
				 fontRegion = new Font(this.fontRegion.FontFamily, 10.0f),
				 Font = new Font(this.Font.FontFamily, 10.0f)
			};
		}

		// 診療行表示設定のロード
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// RegionFont must be assigned before the control loads because the region renderer is
			// built from it here; cells are then laid out against this control's Graphics.
			renderRegion = new RenderRegion(fontRegion);
			CreateCells(this.CreateGraphics(), KarteRenderType.Render);
            SetScrollBar();

            tbDate.EnterCompleteEvent += new EnterCompleteEventHandler(DateEnterComplete);
		}

		// FrameTextBoxでのEnter時
		private void DateEnterComplete(object sender, FrameTextBoxEventArgs e)
		{
			// Return commits the typed date, Escape hides the box and repaints without committing,
			// and any other key is ignored.
			switch(e.KeyData)
			{
			case Keys.Return:               
				CommitDate(true);
				break;
			case Keys.Escape:
                tbDate.Visible = false;
                this.Invalidate();
				break;
			}
        }

        private void SetCurrentRow(int iRowCur)
        {
            // Comparing first keeps repeated calls with the same row silent, so CurrentCellChanged
            // fires once per real move.
            if (this._iRowCur != iRowCur)
            {
                this._iRowCur = iRowCur;
                InvokeCurrnetCellChangedEvent();
            }
        }

        private void SetCurrentColumn(SmartPaneColumnTypes ColumnCur)
        {
            if (this._ColumnCur != ColumnCur)
            {
                this._ColumnCur = ColumnCur;
                InvokeCurrnetCellChangedEvent();
            }
        }

        // DiagnosisUnitのイベント発生
        private void InvokeCurrnetCellChangedEvent()
        {
            // Nothing is raised when the comment pane setting is off, nobody is subscribed or no
            // karte is loaded.
            if (Global.Setting.CommentPane && this.CurrentCellChanged != null && this._karte != null)
            {
                // Listeners must accept null args: e is only built for a non-account treatment row
                // whose MedicineType is not OAct while the Treatment column is current, and every
                // other cell sends null.
                CurrentRowChangedArgs e = null;
                TreatmentRow tr = _karte.GetTreatmentRow(this._iRowCur);
                if (!_karte.IsAccountRow(this._iRowCur) && tr != null && tr.MedicineType != MedicineType.OAct)
                {
                    DiagnosisUnit tu = _karte.GetDiagnosisUnit(_iRowCur);
                    if (_ColumnCur == SmartPaneColumnTypes.Treatment && tr != null)
                    {
                        e = new CurrentRowChangedArgs(tu, tr);
                    }
                }
                this.CurrentCellChanged(this, e);
            }
        }

		public void SetPatientData(PatientData pd)
		{
			ResetDirty();

			if(pd != null)
				_karte = pd.Karte;
			else
				_karte = null;

            // Every new patient starts in the Date column with read-only turned off.
            _iRowStart = 0;
            SetCurrentColumn(SmartPaneColumnTypes.Date);
            _bReadOnly = false;
			if(_karte != null)
			{
				// With rows present, cells are rebuilt and the row set to GetRowCount() before
				// DownArrow moves from there; a karte with no rows leaves _iRowCur at its previous
				// value.
				if(_karte.Rows.Count>0)
				{
					CreateCells(this.CreateGraphics(), KarteRenderType.Render);		
					SetCurrentRow(_karte.GetRowCount());	
					DownArrow();
				}
            }
            else
            {
                // A null patient puts the current row back at 0.
                SetCurrentRow(0);
            }
            SetScrollBar();
			this.Invalidate();

			// Focus is taken only when a patient was given.
			if(pd!=null)
				this.Focus();
		}

		public Karte GetKarteData()
		{
			return _karte;
        }

        public void SetKarteData(Karte karte, SmartPaneColumnTypes col)
        {
            // Unlike SetPatientData this keeps the dirty and read-only flags, does not rebuild
            // cells, and starts at row 0 in the caller's column.
            _karte = karte;

            _iRowStart = 0;
            SetCurrentColumn(col);
            SetCurrentRow(0);
            SetScrollBar();
            this.Invalidate();
        }

		protected override void Dispose( bool disposing )
		{
			// components owns toolTip and the three context menus created with it, so disposing it
			// releases them; _tp is not part of it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vsb = new System.Windows.Forms.VScrollBar();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._cmsDate = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._tsmiEditLocum = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDeleteDoubleLine = new System.Windows.Forms.ToolStripMenuItem();
            this._cmsRegion = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._tsmiAddFollowDisease = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDeleteSecondlyDisease = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiChangeDisease = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDeleteTreatment = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDiseaseNotPrintRezept = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiExcludePublicInsuranceTarget = new System.Windows.Forms.ToolStripMenuItem();
            this._cmsTreatment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._tsmiEditTreatment = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditComment = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiInsertComment = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditObjective = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditIS = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiExtraFeeMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiHandicap = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiSpecialHandicap = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiHouseCall = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiExtra = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiAddTwice = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiFirstFee = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditBasicFee = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiFindTreatment = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDeleteDoubleLineTreatment = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiIgnoreError = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDocs = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiAddFirstFee = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiChangeMultiple = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiAnesthesia = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiMedicineMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditMedicine = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditPrescription = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditSpecialMedicine = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiPrintCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.tbDate = new GarreRen.AllaRa.FrameTextBox();
            this._tsmiEditTeeth = new System.Windows.Forms.ToolStripMenuItem();
            this._cmsDate.SuspendLayout();
            this._cmsRegion.SuspendLayout();
            this._cmsTreatment.SuspendLayout();
            this.SuspendLayout();
            vsb.Dock = System.Windows.Forms.DockStyle.Right;
            vsb.LargeChange = 1;
            vsb.Location = new System.Drawing.Point(133, 0);
            vsb.Name = "vsb";
            vsb.Size = new System.Drawing.Size(17, 46);
            vsb.TabIndex = 0;
            vsb.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vsb_Scroll);
            this._cmsDate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsmiEditLocum,
            this._tsmiDeleteDoubleLine});
            this._cmsDate.Name = "_cmsDate";
            this._cmsDate.Size = new System.Drawing.Size(250, 48);
            this._tsmiEditLocum.Name = "_tsmiEditLocum";
            this._tsmiEditLocum.Size = new System.Drawing.Size(249, 22);
            this._tsmiEditLocum.Text = "代診の編集(&C)...";
            this._tsmiEditLocum.Click += new System.EventHandler(this._tsmiEditLocum_Click);
            this._tsmiDeleteDoubleLine.Name = "_tsmiDeleteDoubleLine";
            this._tsmiDeleteDoubleLine.Size = new System.Drawing.Size(249, 22);
            this._tsmiDeleteDoubleLine.Text = "処置内容を二重線で取り消す(&L)";
            this._tsmiDeleteDoubleLine.Click += new System.EventHandler(this._tsmiDeleteDoubleLine_Click);
            this._cmsRegion.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsmiAddFollowDisease,
            this._tsmiDeleteSecondlyDisease,
            this._tsmiChangeDisease,
            this._tsmiEditTeeth,
            this._tsmiDeleteTreatment,
            this._tsmiDiseaseNotPrintRezept,
            this._tsmiExcludePublicInsuranceTarget});
            this._cmsRegion.Name = "_cmsRegion";
            this._cmsRegion.Size = new System.Drawing.Size(276, 180);
            this._cmsRegion.Opening += new System.ComponentModel.CancelEventHandler(this._cmsRegion_Opening);
            this._tsmiAddFollowDisease.Name = "_tsmiAddFollowDisease";
            this._tsmiAddFollowDisease.Size = new System.Drawing.Size(275, 22);
            this._tsmiAddFollowDisease.Text = "併記病名(&F)...";
            this._tsmiAddFollowDisease.Click += new System.EventHandler(this._tsmiAddFollowDisease_Click);
            this._tsmiDeleteSecondlyDisease.Name = "_tsmiDeleteSecondlyDisease";
            this._tsmiDeleteSecondlyDisease.Size = new System.Drawing.Size(275, 22);
            this._tsmiDeleteSecondlyDisease.Text = "副因病名削除(&D)";
            this._tsmiDeleteSecondlyDisease.Click += new System.EventHandler(this._tsmiDeleteSecondlyDisease_Click);
            this._tsmiChangeDisease.Name = "_tsmiChangeDisease";
            this._tsmiChangeDisease.Size = new System.Drawing.Size(275, 22);
            this._tsmiChangeDisease.Text = "病名変更(&C)...";
            this._tsmiChangeDisease.Click += new System.EventHandler(this._tsmiChangeDisease_Click);
            this._tsmiDeleteTreatment.Name = "_tsmiDeleteTreatment";
            this._tsmiDeleteTreatment.Size = new System.Drawing.Size(275, 22);
            this._tsmiDeleteTreatment.Text = "内容を二重線で取り消す(&L)";
            this._tsmiDeleteTreatment.Visible = false;
            this._tsmiDeleteTreatment.Click += new System.EventHandler(this._tsmiDeleteTreatment_Click);
            this._tsmiDiseaseNotPrintRezept.Name = "_tsmiDiseaseNotPrintRezept";
            this._tsmiDiseaseNotPrintRezept.Size = new System.Drawing.Size(275, 22);
            this._tsmiDiseaseNotPrintRezept.Text = "この病名はレセプトに印刷しない(&N)";
            this._tsmiDiseaseNotPrintRezept.Click += new System.EventHandler(this._tsmiDiseaseNotPrintRezept_Click);
            this._tsmiExcludePublicInsuranceTarget.Name = "_tsmiExcludePublicInsuranceTarget";
            this._tsmiExcludePublicInsuranceTarget.Size = new System.Drawing.Size(275, 22);
            this._tsmiExcludePublicInsuranceTarget.Text = "このブロックは公費対象から除外(&X)";
            this._tsmiExcludePublicInsuranceTarget.Click += new System.EventHandler(this._tsmiExcludePublicInsuranceTarget_Click);
            this._cmsTreatment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsmiEditTreatment,
            this._tsmiEditComment,
            this._tsmiInsertComment,
            this._tsmiEditObjective,
            this._tsmiEditIS,
            this._tsmiExtraFeeMenu,
            this._tsmiAddTwice,
            this._tsmiFirstFee,
            this._tsmiEditBasicFee,
            this._tsmiFindTreatment,
            this._tsmiDeleteDoubleLineTreatment,
            this._tsmiDelete,
            this._tsmiIgnoreError,
            this._tsmiDocs,
            this._tsmiAddFirstFee,
            this._tsmiChangeMultiple,
            this._tsmiAnesthesia,
            this._tsmiMedicineMenu,
            this._tsmiPrintCommand});
            this._cmsTreatment.Name = "_cmsTreatment";
            this._cmsTreatment.Size = new System.Drawing.Size(263, 422);
            this._tsmiEditTreatment.Name = "_tsmiEditTreatment";
            this._tsmiEditTreatment.Size = new System.Drawing.Size(262, 22);
            this._tsmiEditTreatment.Text = "算定処置の修正(&Y)...";
            this._tsmiEditTreatment.Click += new System.EventHandler(this._tsmiEdit_Click);
            this._tsmiEditComment.Name = "_tsmiEditComment";
            this._tsmiEditComment.Size = new System.Drawing.Size(262, 22);
            this._tsmiEditComment.Text = "コメントの編集(&E)...";
            this._tsmiEditComment.Click += new System.EventHandler(this._tsmiEditComment_Click);
            this._tsmiInsertComment.Name = "_tsmiInsertComment";
            this._tsmiInsertComment.Size = new System.Drawing.Size(262, 22);
            this._tsmiInsertComment.Text = "コメントの挿入(&N)...";
            this._tsmiInsertComment.Click += new System.EventHandler(this._tsmiInsertComment_Click);
            this._tsmiEditObjective.Name = "_tsmiEditObjective";
            this._tsmiEditObjective.Size = new System.Drawing.Size(262, 22);
            this._tsmiEditObjective.Text = "所見の入力(&V)...";
            this._tsmiEditObjective.Click += new System.EventHandler(this._tsmiEditObjective_Click);
            this._tsmiEditIS.Name = "_tsmiEditIS";
            this._tsmiEditIS.Size = new System.Drawing.Size(262, 22);
            this._tsmiEditIS.Text = "笑気・酸素吸入の編集(I)...";
            this._tsmiEditIS.Click += new System.EventHandler(this._tsmiEditIS_Click);
            this._tsmiExtraFeeMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsmiHandicap,
            this._tsmiSpecialHandicap,
            this._tsmiHouseCall,
            this._tsmiExtra});
            this._tsmiExtraFeeMenu.Name = "_tsmiExtraFeeMenu";
            this._tsmiExtraFeeMenu.Size = new System.Drawing.Size(262, 22);
            this._tsmiExtraFeeMenu.Text = "加算の指定(&A)";
            this._tsmiHandicap.Name = "_tsmiHandicap";
            this._tsmiHandicap.Size = new System.Drawing.Size(238, 22);
            this._tsmiHandicap.Text = "身障者加算(&H)...";
            this._tsmiHandicap.Click += new System.EventHandler(this._tsmiHandicap_Click);
            this._tsmiSpecialHandicap.Name = "_tsmiSpecialHandicap";
            this._tsmiSpecialHandicap.Size = new System.Drawing.Size(238, 22);
            this._tsmiSpecialHandicap.Text = "初診時歯科診療導入加算(&S)...";
            this._tsmiSpecialHandicap.Click += new System.EventHandler(this._tsmiSpecialHandicap_Click);
            this._tsmiHouseCall.Name = "_tsmiHouseCall";
            this._tsmiHouseCall.Size = new System.Drawing.Size(238, 22);
            this._tsmiHouseCall.Text = "訪問診療加算(&C)...";
            this._tsmiHouseCall.Visible = false;
            this._tsmiHouseCall.Click += new System.EventHandler(this._tsmiHouseCall_Click);
            this._tsmiExtra.Name = "_tsmiExtra";
            this._tsmiExtra.Size = new System.Drawing.Size(238, 22);
            this._tsmiExtra.Text = "その他の加算(&E)...";
            this._tsmiExtra.Click += new System.EventHandler(this._tsmiExtra_Click);
            this._tsmiAddTwice.Name = "_tsmiAddTwice";
            this._tsmiAddTwice.Size = new System.Drawing.Size(262, 22);
            this._tsmiAddTwice.Text = "1日二度来院の登録(&T)...";
            this._tsmiAddTwice.Click += new System.EventHandler(this._tsmiAddTwice_Click);
            this._tsmiFirstFee.Name = "_tsmiFirstFee";
            this._tsmiFirstFee.Size = new System.Drawing.Size(262, 22);
            this._tsmiFirstFee.Text = "初診項目の登録(&F)...";
            this._tsmiFirstFee.Click += new System.EventHandler(this._tsmiFirstFee_Click);
            this._tsmiEditBasicFee.Name = "_tsmiEditBasicFee";
            this._tsmiEditBasicFee.Size = new System.Drawing.Size(262, 22);
            this._tsmiEditBasicFee.Text = "基本診療料の編集(&Z)...";
            this._tsmiEditBasicFee.Click += new System.EventHandler(this._tsmiEditBasicFee_Click);
            this._tsmiFindTreatment.Name = "_tsmiFindTreatment";
            this._tsmiFindTreatment.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this._tsmiFindTreatment.Size = new System.Drawing.Size(262, 22);
            this._tsmiFindTreatment.Text = "処置をリストから登録(&S)...";
            this._tsmiFindTreatment.Click += new System.EventHandler(this._tsmiFindTreatment_Click);
            this._tsmiDeleteDoubleLineTreatment.Name = "_tsmiDeleteDoubleLineTreatment";
            this._tsmiDeleteDoubleLineTreatment.Size = new System.Drawing.Size(262, 22);
            this._tsmiDeleteDoubleLineTreatment.Text = "処置内容を二重線で取り消す(&L)";
            this._tsmiDeleteDoubleLineTreatment.Click += new System.EventHandler(this._tsmiDeleteDoubleLine_Click);
            this._tsmiDelete.Name = "_tsmiDelete";
            this._tsmiDelete.Size = new System.Drawing.Size(262, 22);
            this._tsmiDelete.Text = "削除(&D)";
            this._tsmiDelete.Click += new System.EventHandler(this._tsmiDelete_Click);
            this._tsmiIgnoreError.Name = "_tsmiIgnoreError";
            this._tsmiIgnoreError.Size = new System.Drawing.Size(262, 22);
            this._tsmiIgnoreError.Text = "このエラーを無視する(&G)...";
            this._tsmiIgnoreError.Click += new System.EventHandler(this._tsmiIgnoreError_Click);
            this._tsmiDocs.Name = "_tsmiDocs";
            this._tsmiDocs.Size = new System.Drawing.Size(262, 22);
            this._tsmiDocs.Text = "文章(&O)...";
            this._tsmiDocs.Visible = false;
            this._tsmiAddFirstFee.Name = "_tsmiAddFirstFee";
            this._tsmiAddFirstFee.Size = new System.Drawing.Size(262, 22);
            this._tsmiAddFirstFee.Text = "今日の日付で初診料を強制登録(&B)";
            this._tsmiAddFirstFee.Click += new System.EventHandler(this._tsmiAddFirstFee_Click);
            this._tsmiChangeMultiple.Name = "_tsmiChangeMultiple";
            this._tsmiChangeMultiple.Size = new System.Drawing.Size(262, 22);
            this._tsmiChangeMultiple.Text = "倍数入力(&M)...";
            this._tsmiChangeMultiple.Click += new System.EventHandler(this._tsmiChangeMultiple_Click);
            this._tsmiAnesthesia.Name = "_tsmiAnesthesia";
            this._tsmiAnesthesia.Size = new System.Drawing.Size(262, 22);
            this._tsmiAnesthesia.Text = "浸麻を算定(&H)...";
            this._tsmiAnesthesia.Click += new System.EventHandler(this._tsmiAnesthesia_Click);
            this._tsmiMedicineMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsmiEditMedicine,
            this._tsmiEditPrescription,
            this._tsmiEditSpecialMedicine});
            this._tsmiMedicineMenu.Name = "_tsmiMedicineMenu";
            this._tsmiMedicineMenu.Size = new System.Drawing.Size(262, 22);
            this._tsmiMedicineMenu.Text = "薬剤(&C)";
            this._tsmiEditMedicine.Name = "_tsmiEditMedicine";
            this._tsmiEditMedicine.Size = new System.Drawing.Size(165, 22);
            this._tsmiEditMedicine.Text = "投薬(&I)...";
            this._tsmiEditMedicine.Click += new System.EventHandler(this._tsmiEditMedicine_Click);
            this._tsmiEditPrescription.Name = "_tsmiEditPrescription";
            this._tsmiEditPrescription.Size = new System.Drawing.Size(165, 22);
            this._tsmiEditPrescription.Text = "院外処方せん(&P)...";
            this._tsmiEditPrescription.Click += new System.EventHandler(this._tsmiEditPrescription_Click);
            this._tsmiEditSpecialMedicine.Name = "_tsmiEditSpecialMedicine";
            this._tsmiEditSpecialMedicine.Size = new System.Drawing.Size(165, 22);
            this._tsmiEditSpecialMedicine.Text = "特定薬剤(&S)...";
            this._tsmiEditSpecialMedicine.Click += new System.EventHandler(this._tsmiEditSpecialMedicine_Click);
            this._tsmiPrintCommand.Name = "_tsmiPrintCommand";
            this._tsmiPrintCommand.Size = new System.Drawing.Size(262, 22);
            this._tsmiPrintCommand.Text = "印刷(&P)";
            this._tsmiPrintCommand.Click += new System.EventHandler(this._tsmiPrintCommand_Click);
            this.tbDate.Location = new System.Drawing.Point(0, 0);
            this.tbDate.Name = "tbDate";
            this.tbDate.Size = new System.Drawing.Size(0, 19);
            this.tbDate.TabIndex = 1;
            this.tbDate.TabStop = false;
            this.tbDate.Visible = false;
            this._tsmiEditTeeth.Name = "_tsmiEditTeeth";
            this._tsmiEditTeeth.Size = new System.Drawing.Size(275, 22);
            this._tsmiEditTeeth.Text = "部位編集(&R)...";
            this._tsmiEditTeeth.Click += new System.EventHandler(this._tsmiEditTeeth_Click);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tbDate);
            this.Controls.Add(vsb);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Name = "SmartPane";
            this.Size = new System.Drawing.Size(150, 46);
            this._cmsDate.ResumeLayout(false);
            this._cmsRegion.ResumeLayout(false);
            this._cmsTreatment.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

        #region Funcs

        public DateTime GetCurrentDate()
        {
            // Uses the current row; the overload handles rows outside the karte.
            return GetCurrentDate(this._iRowCur);
        }

		public DiagnosisUnit GetCurrentDiagnosisUnit(DateTime dt)
		{
			// Tries the unit for the given date first and only falls back to the unit at the
			// current row when that lookup finds none.
			DiagnosisUnit tu = _karte.GetDiagnosisUnit(dt);
			if(tu == null)
			{
				tu = _karte.GetDiagnosisUnit(this._iRowCur);
			}
			return tu;
		}

		private DateTime GetCurrentDate(int iRow)
		{
			// **** 2003/4/8   SmartPane_Paint内では、Dateの影響により、
			// _dataset.Tables[KarteDataSet.ProcctionTableName].Rows.Countの値 が
			// _karte.RowCount にひっぱられるため比較対象を同じにする
			iRow = Math.Min(iRow, _karte.GetRowCount()-1);
			// The Min above turns an index past the end into the last row, e.g. with 5 rows iRow 9
			// becomes 4; with no rows it becomes -1, fails this check and the default DateTime is
			// returned.
			if(iRow>=0 && iRow<_karte.GetRowCount())
			{
				return _karte.GetDate(iRow);
			}
			else
			{
				return new DateTime();
			}
		}

		#region 算定治療処置の修正ハンドラ

		// StatusRowが揃っている参照するコメントをつける
		bool AllowComment(ArrayList al, int idx, TreatmentPiece tp)
		{
			// Only pieces after idx are scanned, and the first one sharing tp's SetName with
			// Multiple above 0 gives false; for [A in set X, B in set X with Multiple 2], idx 0
			// gives false, and the last index always gives true because the loop never runs.
			for(int i = idx + 1; i < al.Count; i++)
			{
				TreatmentPiece tp1 = (TreatmentPiece)al[i];
				if(tp1.SetName == tp.SetName && tp1.Multiple > 0)
				{
					return false;
				}
			}
			return true;
		}		
		#endregion
				
		#endregion
    }
}
