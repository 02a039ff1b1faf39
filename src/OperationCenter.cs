/*
 * Declares the fields and construction logic of a user control that gathers many child controls
 * over several tab pages and reports outward through public delegate fields. The constructor runs
 * InitializeComponent first, then builds the render helper from the control's font, sets the
 * history list's row height, creates two activity panes and stacks them in one panel, and points
 * the current diagnosis selector at its starting selector. Field initializers create the
 * per-instance data before the constructor body runs: the appliance-to-label table, the comparison
 * and progress objects and the comment site collection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa {
    public partial class OperationCenter : UserControl {
        /// <summary>
        /// Both references start null, so any code that reads them before they are assigned must
        /// check for null.
        /// </summary>
        PatientData _pd = null;
        SmartPane _sp = null;

        /// <summary>
        /// Assigned in the constructor from this.Font after InitializeComponent, so it measures
        /// with the font the control has once its designer settings are applied.
        /// </summary>
        RenderRegion renderRegion;

        /// <summary>
        /// A plain public delegate field rather than an event: outside code can invoke it or
        /// replace it, and it stays null until a handler is attached, so callers must check for
        /// null before invoking.
        /// </summary>
        public DiagnosisCommitEventHandler DiagnosisCommit;

        /// <summary>
        /// Like DiagnosisCommit, these are public EventHandler fields: assigning with = drops any
        /// handlers already attached, while += combines them.
        /// </summary>
        public EventHandler HandicapFeeClick;
        public EventHandler ExtraFeeClick;

        /// <summary>
        /// Has no initializer, so it is null until code assigns it.
        /// </summary>
        DiagnosisUnit _di;

        #region 施術に関する変数
        int _iPSurgicalOperation = 0;   // 0: 施術は行わない  0 < : 施術の方法を表す
        #endregion

        /// <summary>
        /// The order matters: InitializeComponent must run first because the later steps read
        /// _lbHistory, _ptp, _dsn and Font, and the child-control fields start null.
        /// </summary>
        public OperationCenter() {
            InitializeComponent();
            renderRegion = new RenderRegion(this.Font);
            
            // Each history row gets room for three lines of the control's font; with a 15-pixel
            // Font.Height the rows are 45 pixels. ListBox.ItemHeight rejects values above 255, so
            // a font taller than 85 pixels would make this throw.
            _lbHistory.ItemHeight = Font.Height * 3;
            // Both panes are docked Fill in the same _ptp panel, so they occupy the same area and
            // the one in front covers the other.
            _ptpG1 = new PActivityPaneG1();
            _ptpG1.Dock = DockStyle.Fill;
            _ptpG2 = new PActivityPaneG2();
            _ptpG2.Dock = DockStyle.Fill;
            _ptp.Controls.Add(_ptpG1);
            _ptp.Controls.Add(_ptpG2);

            // _dsCur starts out referring to _dsn; the other DiagnosisSelector fields, such as
            // _dsp, are separate instances that _dsCur does not point to at this stage.
            _dsCur = _dsn;
        }

        /// <summary>
        /// These two panes are created in the constructor rather than through the designer fields
        /// below, so they exist only after the constructor body has run.
        /// </summary>
        PActivityPaneG1 _ptpG1;
        PActivityPaneG2 _ptpG2;

        /// <summary>
        /// Starts false for every new control.
        /// </summary>
        bool _bNew = false;

        /// <summary>
        /// None of the child-control fields from here on has an initializer in this declaration, so
        /// each is null until InitializeComponent assigns it.
        /// </summary>
        private ExtendedLabel _laDate;
        private System.Windows.Forms.DateTimePicker _dtp;
        private System.Windows.Forms.Panel _paDate;
        private System.Windows.Forms.TabControl _tc;
        private System.Windows.Forms.TabPage _tpNormal;
        private ToothSelector _ts;
        private System.Windows.Forms.GroupBox _gbTreatment;
        private System.Windows.Forms.Button _btnReject;
        private System.Windows.Forms.Button _btnCommit;
        private DiagnosisSelector _dsn;
        private System.Windows.Forms.GroupBox _gbHistory;
        private System.Windows.Forms.Panel _paRight;
        private ActivitySelector _as;
        private EffectiveButton _btnOnlyDisease;
        private System.Windows.Forms.CheckBox _cbShowAll;
        private EffectiveButton _btnDiseaseHistory;
        private System.Windows.Forms.ListBox _lbHistory;
        private System.Windows.Forms.ContextMenu _cm;
        private System.Windows.Forms.TabPage _tpP;
        private System.Windows.Forms.TabPage _tpBasic;
        private System.Windows.Forms.MenuItem _miHemisection;
        private System.Windows.Forms.MenuItem _miDelete;
        private System.Windows.Forms.Panel _ptp;
        private ToothSelector _pts;
        private System.Windows.Forms.GroupBox _gbPTreatment;
        private System.Windows.Forms.Button _btnRejectP;
        private System.Windows.Forms.Button _btnCommitP;
        private DiagnosisSelector _dsp;
        private TreatmentRowCollection _trsOption;
        private System.Windows.Forms.ToolStrip _tsNormal;
        private System.Windows.Forms.ToolStripButton _tsbNew;
        private System.Windows.Forms.ToolStripDropDownButton _tsddbFollow;
        private System.Windows.Forms.ToolStripButton _tsbAuxiliaryDisease;
        private System.Windows.Forms.ToolStripButton _tsbChangeDisease;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolTip _tip;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _btnFirstFee;
        private System.Windows.Forms.TableLayoutPanel _tlpCureDate;
        private System.Windows.Forms.Label _laFirstDate;
        private System.Windows.Forms.Label _laStartDate;
        private System.Windows.Forms.Label _laLastDate;
        private System.Windows.Forms.Label _laStartDateValue;
        private System.Windows.Forms.Label _laLastDateValue;
        private System.Windows.Forms.DateTimePicker _dtpFirst;
        private System.Windows.Forms.TableLayoutPanel _tlpHouseCall;
        private System.Windows.Forms.Label _laEnableHoueCall;
        private System.Windows.Forms.Label _laHouseCallDistination;
        private System.Windows.Forms.Label _laHouseCallReason;
        private System.Windows.Forms.ComboBox _comHouseCall;
        private System.Windows.Forms.ToolStrip _tsBasic;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripComboBox _tscbHandicap;
        private System.Windows.Forms.ToolStripComboBox _tscbExtra;
        private System.Windows.Forms.ToolStripButton _tsbEditOralInfo;
        private ToothPicture _tp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.TabPage _tpOrthodontic;
        private System.Windows.Forms.GroupBox _gbOrthodonticsDiagnosis;
        private System.Windows.Forms.Button _btnO4;
        private System.Windows.Forms.Button _btnO2;
        private System.Windows.Forms.Button _btnO1;
        private System.Windows.Forms.GroupBox _gbToothNumber;
        private RegionSelector _rs;
        private System.Windows.Forms.Button _btnO6;
        private System.Windows.Forms.TabPage _tpOrthodonticBase;
        private OrthodonticDiseaseSelector _ods;
        private OrthodonticDiseaseView _odv;
        private OrthodonticToothSelector _otsOrthodonticsAppliance;
        private OrthodonticToothSelector _otsOrthodonticsDiagnosis;
        private System.Windows.Forms.FlowLayoutPanel _flpOrthodonticsTeeth;
        private System.Windows.Forms.GroupBox _gbo;
        private System.Windows.Forms.Button _btnOrthodonticTreatmentCommit;
        private System.Windows.Forms.Button _btnOrthodonticTreatmentReject;
        private System.Windows.Forms.Button _btnO3;
        private System.Windows.Forms.Button _btnO5;
        private System.Windows.Forms.Button _btnClearOUpper;
        private System.Windows.Forms.Button _btnOrthodonticsDiagnosis;
        private System.Windows.Forms.Button _btnOrthodonticsAppliance;
        private OrthodonticDiagnosisSelector _dso;
        private System.Windows.Forms.Button _btnO7;
        private System.Windows.Forms.GroupBox _gbOrthodnticsAppliance;
        private System.Windows.Forms.FlowLayoutPanel _flpOrthodonticsApplianceAttach;
        private System.Windows.Forms.ComboBox _comOrthodonticsAppliance;
        private System.Windows.Forms.GroupBox _gbProgress;
        private System.Windows.Forms.Button _btnO16;
        private System.Windows.Forms.Button _btnO17;
        private System.Windows.Forms.Button _btnO15;
        private System.Windows.Forms.Button _btnO14;
        private System.Windows.Forms.Button _btnO18;
        private System.Windows.Forms.Button _btnO19;
        private System.Windows.Forms.Button _btnO20;
        private System.Windows.Forms.Button _btnO21;
        private System.Windows.Forms.TableLayoutPanel _tplOrthodontic;
        private System.Windows.Forms.Button _btnOrthodonticStartDate;
        private System.Windows.Forms.Label _lOrthodonticFirstDate;
        private System.Windows.Forms.Label _lOrthodonticFirstDateValue;
        private System.Windows.Forms.Button _btnOrthodonticFirstDate;
        private System.Windows.Forms.Label _lOrthodonticStartDate;
        private System.Windows.Forms.Label _lOrthodonticStartDateValue;
        private System.Windows.Forms.Label _lDynamicTreatmentStartDate;
        private System.Windows.Forms.Label _lDynamicTreatmentStartDateValue;
        private System.Windows.Forms.Button _btnDynamicTreatmentStartDate;
        private System.Windows.Forms.GroupBox _gbDiagnosis;
        private System.Windows.Forms.RadioButton _rbDiagnosis2;
        private System.Windows.Forms.RadioButton _rbDiagnosis1;
        private System.Windows.Forms.Label _lOrthodonticPrevDate;
        private System.Windows.Forms.Button _btnOrthodonticPrevDate;
        private System.Windows.Forms.Label _lOrthodonticPrevDateValue;
        private System.Windows.Forms.Button _btnClearOLower;
        private System.Windows.Forms.TabPage _tpComment;
        private System.Windows.Forms.TreeView _tvComment;
        private System.Windows.Forms.ListView _lvComment;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Button _btnCommentTeeth;
        private System.Windows.Forms.TextBox _tbComment;
        private System.Windows.Forms.CheckBox _cbPrintSummary;
        private CommentBuilder _cbComment;
        /// <summary>
        /// Not a separate control; the constructor sets it to the same reference as _dsn.
        /// </summary>
        private DiagnosisSelector _dsCur;
        private System.Windows.Forms.Button _btnOverrideComment;
        private System.Windows.Forms.Button _btnCommentUndo;
        private System.Windows.Forms.Button _btnDeassginComment;
        private System.Windows.Forms.Button _btnAddListP;
        private System.Windows.Forms.Button _btnAddListO;
        private System.Windows.Forms.Button _AddBtnN;
        private System.Windows.Forms.Button _btnReocrdN;
        private System.Windows.Forms.Button _btnRecordP;
        private System.Windows.Forms.ComboBox _comNormalFee;
        private System.Windows.Forms.FlowLayoutPanel _flp;
        private System.Windows.Forms.CheckBox _cbNurse;
        private System.Windows.Forms.ComboBox _comHouseCallDistination;
        private System.Windows.Forms.ComboBox _comHouseCallReason;
        private System.Windows.Forms.FlowLayoutPanel _flp1;
        private System.Windows.Forms.ComboBox _comAcuteResponse;
        private KarteComment _kc;
        private KarteComment _kcOrg;
        private ActivityAssumption _aa;

        /// <summary>
        /// Created once per control instance by its field initializer, before the constructor body
        /// runs, so it is never null when constructor code or later handlers use it.
        /// </summary>
        TreatmentPieceComparision _comp = new TreatmentPieceComparision();
        /// <summary>
        /// Also created per instance by a field initializer, before the constructor body.
        /// </summary>
        PTreatmentProgress _ps = new PTreatmentProgress();

        /// <summary>
        /// Both names start as empty strings rather than null, so string operations on them need no
        /// null check.
        /// </summary>
        string _strActivityName = "";
        string _strCureDescriptionName = "";

        #region 矯正に関するデータ
        /// <summary>
        /// A per-instance lookup table with 16 entries, one per appliance kind. Each entry pairs
        /// the kind with an ordered list of item labels that begins with an impression item. The
        /// list lengths vary: MultiBracket has 10 labels, Protractor only 2. Because this is an
        /// array field built by an initializer, every control gets its own copy of the table when
        /// it is created.
        /// </summary>
        OrthodonticsApplianceAttach[] _oaa = new OrthodonticsApplianceAttach[] {
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.MultiBracket, new string[] { "印象(MB)", "結紮", "帯環", "ダイレクトボンド",
                "ステップ1", "ステップ2", "ステップ3", "ステップ4", "ワイヤー", "トルキングアーチ" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.Floor, new string[] { "印象・咬合", "床装置", "鉤", "人工歯", "弾線" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.Retractor, new string[] { "印象", "リトラクター", "スライディングプレート加算" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.Protractor, new string[] { "印象", "プロトラクター" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.ExtenderPlate, new string[] { "印象・咬合", "拡大装置(プレート)", "鉤", "人工歯", "弾線" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.ExtenderProter, new string[] { "印象・咬合", "拡大装置(ポーター)", "帯環" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.ExtenderSkeleton, new string[] { "印象・咬合", "拡大装置(スケルトン)", "帯環" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.FKO, new string[] { "印象・構成咬合", "アクチバトール" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.DynamicPositioner, new string[] { "印象・構成咬合", "ダイナミックポジショナー" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.LingualArch, new string[] { "印象・咬合", "リンガルアーチ", "帯環", "弾線" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.PlateRetainer, new string[] { "印象・咬合", "プレートタイプリテーナー", "鉤", "人工歯" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.MetalRetainer, new string[] { "印象・咬合", "メタルリテーナー", "人工歯" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.SpringRetainer, new string[] { "印象・咬合", "スプリングリテーナー", "鉤" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.LingualArchRetainer, new string[] { "印象・咬合", "リンガルアーチリテーナー", "帯環" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.LingualBar, new string[] { "印象・咬合", "リンガルバー", "ボンディング材料" }),
            new OrthodonticsApplianceAttach(OrthodonticsAppliance.ToothPositioner, new string[] { "印象・咬合", "ツースポジショナー" }) };

        #endregion

        #region コメントに関する変数
        /// <summary>
        /// Starts as an empty collection rather than null, so code can add to or enumerate it right
        /// after construction.
        /// </summary>
        SiteUnitCollection _susComment = new SiteUnitCollection();
        #endregion
    }
}
