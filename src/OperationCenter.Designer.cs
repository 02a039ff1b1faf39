using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic ;
using System.Windows.Forms;
using System.Xml.Serialization ;
using System.Security.Cryptography;
using GarreRen.AllaRa.Properties;
using GarreRen.AllaRa;
using Microsoft.Win32 ;
namespace GarreRen.AllaRa
{
	public partial class OperationCenter : UserControl
	{
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            this._dtp = new System.Windows.Forms.DateTimePicker();
            this._paDate = new System.Windows.Forms.Panel();
            this._laDate = new ExtendedLabel();
            this._tc = new System.Windows.Forms.TabControl();
            this._tpBasic = new System.Windows.Forms.TabPage();
            this._tp = new ToothPicture();
            this._tsBasic = new System.Windows.Forms.ToolStrip();
            this._tscbHandicap = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._tscbExtra = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this._tsbEditOralInfo = new System.Windows.Forms.ToolStripButton();
            this._tlpHouseCall = new System.Windows.Forms.TableLayoutPanel();
            this._laEnableHoueCall = new System.Windows.Forms.Label();
            this._laHouseCallDistination = new System.Windows.Forms.Label();
            this._laHouseCallReason = new System.Windows.Forms.Label();
            this._flp = new System.Windows.Forms.FlowLayoutPanel();
            this._comHouseCall = new System.Windows.Forms.ComboBox();
            this._cbNurse = new System.Windows.Forms.CheckBox();
            this._comHouseCallReason = new System.Windows.Forms.ComboBox();
            this._flp1 = new System.Windows.Forms.FlowLayoutPanel();
            this._comHouseCallDistination = new System.Windows.Forms.ComboBox();
            this._comAcuteResponse = new System.Windows.Forms.ComboBox();
            this._tlpCureDate = new System.Windows.Forms.TableLayoutPanel();
            this._btnFirstFee = new System.Windows.Forms.Button();
            this._laFirstDate = new System.Windows.Forms.Label();
            this._laStartDate = new System.Windows.Forms.Label();
            this._laLastDate = new System.Windows.Forms.Label();
            this._laStartDateValue = new System.Windows.Forms.Label();
            this._laLastDateValue = new System.Windows.Forms.Label();
            this._dtpFirst = new System.Windows.Forms.DateTimePicker();
            this._comNormalFee = new System.Windows.Forms.ComboBox();
            this._tpNormal = new System.Windows.Forms.TabPage();
            this._ts = new ToothSelector();
            this._gbTreatment = new System.Windows.Forms.GroupBox();
            this._btnReocrdN = new System.Windows.Forms.Button();
            this._AddBtnN = new System.Windows.Forms.Button();
            this._btnReject = new System.Windows.Forms.Button();
            this._btnCommit = new System.Windows.Forms.Button();
            this._dsn = new DiagnosisSelector();
            this._tsNormal = new System.Windows.Forms.ToolStrip();
            this._tsbNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._tsddbFollow = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._tsbAuxiliaryDisease = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._tsbChangeDisease = new System.Windows.Forms.ToolStripButton();
            this._gbHistory = new System.Windows.Forms.GroupBox();
            this._paRight = new System.Windows.Forms.Panel();
            this._as = new ActivitySelector();
            this._btnOnlyDisease = new EffectiveButton();
            this._cbShowAll = new System.Windows.Forms.CheckBox();
            this._btnDiseaseHistory = new EffectiveButton();
            this._lbHistory = new System.Windows.Forms.ListBox();
            this._cm = new System.Windows.Forms.ContextMenu();
            this._miDelete = new System.Windows.Forms.MenuItem();
            this._miHemisection = new System.Windows.Forms.MenuItem();
            this._tpP = new System.Windows.Forms.TabPage();
            this._gbPTreatment = new System.Windows.Forms.GroupBox();
            this._btnRecordP = new System.Windows.Forms.Button();
            this._btnAddListP = new System.Windows.Forms.Button();
            this._btnRejectP = new System.Windows.Forms.Button();
            this._btnCommitP = new System.Windows.Forms.Button();
            this._dsp = new DiagnosisSelector();
            this._ptp = new System.Windows.Forms.Panel();
            this._pts = new ToothSelector();
            this._tpOrthodontic = new System.Windows.Forms.TabPage();
            this._gbo = new System.Windows.Forms.GroupBox();
            this._btnAddListO = new System.Windows.Forms.Button();
            this._dso = new OrthodonticDiagnosisSelector();
            this._btnOrthodonticTreatmentReject = new System.Windows.Forms.Button();
            this._btnOrthodonticTreatmentCommit = new System.Windows.Forms.Button();
            this._gbOrthodnticsAppliance = new System.Windows.Forms.GroupBox();
            this._flpOrthodonticsApplianceAttach = new System.Windows.Forms.FlowLayoutPanel();
            this._comOrthodonticsAppliance = new System.Windows.Forms.ComboBox();
            this._gbProgress = new System.Windows.Forms.GroupBox();
            this._btnO21 = new System.Windows.Forms.Button();
            this._btnO20 = new System.Windows.Forms.Button();
            this._btnO19 = new System.Windows.Forms.Button();
            this._btnO16 = new System.Windows.Forms.Button();
            this._btnO17 = new System.Windows.Forms.Button();
            this._btnO15 = new System.Windows.Forms.Button();
            this._btnO14 = new System.Windows.Forms.Button();
            this._gbOrthodonticsDiagnosis = new System.Windows.Forms.GroupBox();
            this._btnO18 = new System.Windows.Forms.Button();
            this._btnO7 = new System.Windows.Forms.Button();
            this._btnO5 = new System.Windows.Forms.Button();
            this._btnO4 = new System.Windows.Forms.Button();
            this._btnO6 = new System.Windows.Forms.Button();
            this._btnO3 = new System.Windows.Forms.Button();
            this._btnO2 = new System.Windows.Forms.Button();
            this._btnO1 = new System.Windows.Forms.Button();
            this._gbToothNumber = new System.Windows.Forms.GroupBox();
            this._rs = new RegionSelector();
            this._flpOrthodonticsTeeth = new System.Windows.Forms.FlowLayoutPanel();
            this._btnOrthodonticsDiagnosis = new System.Windows.Forms.Button();
            this._btnOrthodonticsAppliance = new System.Windows.Forms.Button();
            this._btnClearOUpper = new System.Windows.Forms.Button();
            this._btnClearOLower = new System.Windows.Forms.Button();
            this._odv = new OrthodonticDiseaseView();
            this._tpOrthodonticBase = new System.Windows.Forms.TabPage();
            this._tplOrthodontic = new System.Windows.Forms.TableLayoutPanel();
            this._btnOrthodonticStartDate = new System.Windows.Forms.Button();
            this._lOrthodonticFirstDate = new System.Windows.Forms.Label();
            this._lOrthodonticFirstDateValue = new System.Windows.Forms.Label();
            this._btnOrthodonticFirstDate = new System.Windows.Forms.Button();
            this._lOrthodonticStartDate = new System.Windows.Forms.Label();
            this._lOrthodonticStartDateValue = new System.Windows.Forms.Label();
            this._lDynamicTreatmentStartDate = new System.Windows.Forms.Label();
            this._lOrthodonticPrevDate = new System.Windows.Forms.Label();
            this._btnDynamicTreatmentStartDate = new System.Windows.Forms.Button();
            this._btnOrthodonticPrevDate = new System.Windows.Forms.Button();
            this._lDynamicTreatmentStartDateValue = new System.Windows.Forms.Label();
            this._lOrthodonticPrevDateValue = new System.Windows.Forms.Label();
            this._gbDiagnosis = new System.Windows.Forms.GroupBox();
            this._rbDiagnosis2 = new System.Windows.Forms.RadioButton();
            this._rbDiagnosis1 = new System.Windows.Forms.RadioButton();
            this._otsOrthodonticsAppliance = new OrthodonticToothSelector();
            this._otsOrthodonticsDiagnosis = new OrthodonticToothSelector();
            this._ods = new OrthodonticDiseaseSelector();
            this._tpComment = new System.Windows.Forms.TabPage();
            this._btnDeassginComment = new System.Windows.Forms.Button();
            this._btnCommentUndo = new System.Windows.Forms.Button();
            this._btnOverrideComment = new System.Windows.Forms.Button();
            this._cbPrintSummary = new System.Windows.Forms.CheckBox();
            this._tbComment = new System.Windows.Forms.TextBox();
            this._btnCommentTeeth = new System.Windows.Forms.Button();
            this._cbComment = new CommentBuilder();
            this._lvComment = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this._tvComment = new System.Windows.Forms.TreeView();
            this._tip = new System.Windows.Forms.ToolTip(this.components);
            this._paDate.SuspendLayout();
            this._tc.SuspendLayout();
            this._tpBasic.SuspendLayout();
            this._tsBasic.SuspendLayout();
            this._tlpHouseCall.SuspendLayout();
            this._flp.SuspendLayout();
            this._flp1.SuspendLayout();
            this._tlpCureDate.SuspendLayout();
            this._tpNormal.SuspendLayout();
            this._gbTreatment.SuspendLayout();
            this._tsNormal.SuspendLayout();
            this._gbHistory.SuspendLayout();
            this._paRight.SuspendLayout();
            this._tpP.SuspendLayout();
            this._gbPTreatment.SuspendLayout();
            this._tpOrthodontic.SuspendLayout();
            this._gbo.SuspendLayout();
            this._gbOrthodnticsAppliance.SuspendLayout();
            this._gbProgress.SuspendLayout();
            this._gbOrthodonticsDiagnosis.SuspendLayout();
            this._gbToothNumber.SuspendLayout();
            this._flpOrthodonticsTeeth.SuspendLayout();
            this._tpOrthodonticBase.SuspendLayout();
            this._tplOrthodontic.SuspendLayout();
            this._gbDiagnosis.SuspendLayout();
            this._tpComment.SuspendLayout();
            this.SuspendLayout();
            // _dtp
            this._dtp.CustomFormat = "M月d日";
            this._dtp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dtp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._dtp.Location = new System.Drawing.Point(232, 0);
            this._dtp.MinDate = new System.DateTime(2008, 4, 1, 0, 0, 0, 0);
            this._dtp.Name = "_dtp";
            this._dtp.Size = new System.Drawing.Size(187, 19);
            this._dtp.TabIndex = 1;
            this._tip.SetToolTip(this._dtp, "ここの日付を変更する事でカルテの入力日付を変更できます。2008年4月点数改正以前の入力はで" +
        "きません。");
            this._dtp.ValueChanged += new System.EventHandler(this._dtp_ValueChanged);
            // _paDate
            this._paDate.Controls.Add(this._dtp);
            this._paDate.Controls.Add(this._laDate);
            this._paDate.Dock = System.Windows.Forms.DockStyle.Top;
            this._paDate.Location = new System.Drawing.Point(0, 0);
            this._paDate.Name = "_paDate";
            this._paDate.Size = new System.Drawing.Size(419, 24);
            this._paDate.TabIndex = 0;
            // _laDate
            this._laDate.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this._laDate.Dock = System.Windows.Forms.DockStyle.Left;
            this._laDate.Location = new System.Drawing.Point(0, 0);
            this._laDate.Name = "_laDate";
            this._laDate.ShowBorder = true;
            this._laDate.Size = new System.Drawing.Size(232, 24);
            this._laDate.TabIndex = 0;
            this._laDate.Text = "診療日(この日付で入力されます)";
            this._laDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // _tc
            this._tc.Controls.Add(this._tpBasic);
            this._tc.Controls.Add(this._tpNormal);
            this._tc.Controls.Add(this._tpP);
            this._tc.Controls.Add(this._tpOrthodontic);
            this._tc.Controls.Add(this._tpOrthodonticBase);
            this._tc.Controls.Add(this._tpComment);
            this._tc.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tc.Location = new System.Drawing.Point(0, 24);
            this._tc.Name = "_tc";
            this._tc.SelectedIndex = 0;
            this._tc.Size = new System.Drawing.Size(419, 1476);
            this._tc.TabIndex = 1;
            this._tip.SetToolTip(this._tc, "リストから選択した処置を記憶して次回も表示します");
            this._tc.SelectedIndexChanged += new System.EventHandler(this._tc_SelectedIndexChanged);
            // _tpBasic
            this._tpBasic.AutoScroll = true;
            this._tpBasic.BackColor = System.Drawing.SystemColors.Control;
            this._tpBasic.Controls.Add(this._tp);
            this._tpBasic.Controls.Add(this._tsBasic);
            this._tpBasic.Controls.Add(this._tlpHouseCall);
            this._tpBasic.Controls.Add(this._tlpCureDate);
            this._tpBasic.Location = new System.Drawing.Point(4, 22);
            this._tpBasic.Name = "_tpBasic";
            this._tpBasic.Padding = new System.Windows.Forms.Padding(3);
            this._tpBasic.Size = new System.Drawing.Size(411, 1450);
            this._tpBasic.TabIndex = 2;
            this._tpBasic.Text = "基本設定";
            this._tip.SetToolTip(this._tpBasic, "初診、再診や訪問診療、特別対応加算などの登録を行います。");
            // _tp
            this._tp.AllowSurface = false;
            this._tp.AutoFontSize = false;
            this._tp.BackColor = System.Drawing.Color.Transparent;
            this._tp.Dock = System.Windows.Forms.DockStyle.Top;
            this._tp.EditType = GarreRen.AllaRa.ToothPictureEditType.Single;
            this._tp.ExceptionTeeth = null;
            this._tp.Font = new System.Drawing.Font("メイリオ", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this._tp.ForeColor = System.Drawing.SystemColors.WindowText;
            this._tp.Location = new System.Drawing.Point(3, 227);
            this._tp.Name = "_tp";
            this._tp.Rows = 0;
            this._tp.ShowPrimaryTooth = false;
            this._tp.Size = new System.Drawing.Size(405, 360);
            this._tp.TabIndex = 5;
            this._tp.ViewType = GarreRen.AllaRa.ViewTypes.Status;
            // _tsBasic
            this._tsBasic.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._tsBasic.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tscbHandicap,
            this.toolStripSeparator4,
            this._tscbExtra,
            this.toolStripSeparator5,
            this._tsbEditOralInfo});
            this._tsBasic.Location = new System.Drawing.Point(3, 201);
            this._tsBasic.Name = "_tsBasic";
            this._tsBasic.Size = new System.Drawing.Size(405, 26);
            this._tsBasic.TabIndex = 4;
            // _tscbHandicap
            this._tscbHandicap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._tscbHandicap.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this._tscbHandicap.Items.AddRange(new object[] {
            "特別対応加算なし",
            "基本料のみ加算",
            "50/100加算"});
            this._tscbHandicap.Name = "_tscbHandicap";
            this._tscbHandicap.Size = new System.Drawing.Size(120, 26);
            this._tscbHandicap.ToolTipText = "特別対応加算を選びます。基本料のみは初診、再診の特別対応加算のみ算定します。50/1" +
    "00加算では処置も50/100加算して算定します。";
            this._tscbHandicap.SelectedIndexChanged += new System.EventHandler(this._tssbHandicap_SelectedIndexChanged);
            // toolStripSeparator4
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 26);
            // _tscbExtra
            this._tscbExtra.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._tscbExtra.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._tscbExtra.Items.AddRange(new object[] {
            "時間外加算なし",
            "時間外加算あり",
            "休日加算あり",
            "深夜加算あり"});
            this._tscbExtra.Name = "_tscbExtra";
            this._tscbExtra.Size = new System.Drawing.Size(120, 26);
            this._tscbExtra.ToolTipText = "時間外、休日、深夜加算を選びます。150点以上の処置では時間外では40/100、それ以" +
    "外では80/100加算します。";
            this._tscbExtra.SelectedIndexChanged += new System.EventHandler(this._tscbExtra_SelectedIndexChanged);
            // toolStripSeparator5
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 26);
            // _tsbEditOralInfo
            this._tsbEditOralInfo.Image = global::GarreRen.AllaRa.Properties.Resources.pencil_481;
            this._tsbEditOralInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbEditOralInfo.Name = "_tsbEditOralInfo";
            this._tsbEditOralInfo.Size = new System.Drawing.Size(88, 23);
            this._tsbEditOralInfo.Text = "口腔内設定";
            this._tsbEditOralInfo.ToolTipText = "欠損歯および根管数の変更を行います。";
            this._tsbEditOralInfo.Click += new System.EventHandler(this._tsbEditOralInfo_Click);
            // _tlpHouseCall
            this._tlpHouseCall.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this._tlpHouseCall.ColumnCount = 2;
            this._tlpHouseCall.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this._tlpHouseCall.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpHouseCall.Controls.Add(this._laEnableHoueCall, 0, 0);
            this._tlpHouseCall.Controls.Add(this._laHouseCallDistination, 0, 1);
            this._tlpHouseCall.Controls.Add(this._laHouseCallReason, 0, 2);
            this._tlpHouseCall.Controls.Add(this._flp, 1, 0);
            this._tlpHouseCall.Controls.Add(this._comHouseCallReason, 1, 2);
            this._tlpHouseCall.Controls.Add(this._flp1, 1, 1);
            this._tlpHouseCall.Dock = System.Windows.Forms.DockStyle.Top;
            this._tlpHouseCall.Location = new System.Drawing.Point(3, 102);
            this._tlpHouseCall.Name = "_tlpHouseCall";
            this._tlpHouseCall.Padding = new System.Windows.Forms.Padding(3);
            this._tlpHouseCall.RowCount = 3;
            this._tlpHouseCall.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            this._tlpHouseCall.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            this._tlpHouseCall.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.34F));
            this._tlpHouseCall.Size = new System.Drawing.Size(405, 99);
            this._tlpHouseCall.TabIndex = 1;
            // _laEnableHoueCall
            this._laEnableHoueCall.AutoSize = true;
            this._laEnableHoueCall.Dock = System.Windows.Forms.DockStyle.Fill;
            this._laEnableHoueCall.Location = new System.Drawing.Point(7, 4);
            this._laEnableHoueCall.Name = "_laEnableHoueCall";
            this._laEnableHoueCall.Size = new System.Drawing.Size(74, 29);
            this._laEnableHoueCall.TabIndex = 0;
            this._laEnableHoueCall.Text = "訪問診療";
            this._laEnableHoueCall.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._tip.SetToolTip(this._laEnableHoueCall, "訪問診療を算定する場合リストから施設か居宅を選んでください。");
            // _laHouseCallDistination
            this._laHouseCallDistination.AutoSize = true;
            this._laHouseCallDistination.Dock = System.Windows.Forms.DockStyle.Fill;
            this._laHouseCallDistination.Location = new System.Drawing.Point(7, 34);
            this._laHouseCallDistination.Name = "_laHouseCallDistination";
            this._laHouseCallDistination.Size = new System.Drawing.Size(74, 29);
            this._laHouseCallDistination.TabIndex = 2;
            this._laHouseCallDistination.Text = "訪問先";
            this._laHouseCallDistination.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._tip.SetToolTip(this._laHouseCallDistination, "訪問先が居宅の場合は自動的に居宅となります。施設の場合は施設名などを入力してくだ" +
        "さい。この内容はレセプトの摘要欄に印刷されます。");
            // _laHouseCallReason
            this._laHouseCallReason.AutoSize = true;
            this._laHouseCallReason.Dock = System.Windows.Forms.DockStyle.Fill;
            this._laHouseCallReason.Location = new System.Drawing.Point(7, 64);
            this._laHouseCallReason.Name = "_laHouseCallReason";
            this._laHouseCallReason.Size = new System.Drawing.Size(74, 31);
            this._laHouseCallReason.TabIndex = 4;
            this._laHouseCallReason.Text = "訪問理由";
            this._laHouseCallReason.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._tip.SetToolTip(this._laHouseCallReason, "訪問理由を入力してくださ。この内容はレセプトの摘要欄に印刷されます。");
            // _flp
            this._flp.Controls.Add(this._comHouseCall);
            this._flp.Controls.Add(this._cbNurse);
            this._flp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._flp.Location = new System.Drawing.Point(85, 4);
            this._flp.Margin = new System.Windows.Forms.Padding(0);
            this._flp.Name = "_flp";
            this._flp.Size = new System.Drawing.Size(316, 29);
            this._flp.TabIndex = 6;
            // _comHouseCall
            this._comHouseCall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comHouseCall.FormattingEnabled = true;
            this._comHouseCall.ItemHeight = 12;
            this._comHouseCall.Items.AddRange(new object[] {
            "訪問診療は行わない",
            "居宅に訪問する",
            "施設(09)に訪問する",
            "老健施設(08)に訪問する"});
            this._comHouseCall.Location = new System.Drawing.Point(3, 3);
            this._comHouseCall.Name = "_comHouseCall";
            this._comHouseCall.Size = new System.Drawing.Size(139, 20);
            this._comHouseCall.TabIndex = 1;
            this._comHouseCall.SelectedIndexChanged += new System.EventHandler(this._comHouseCall_SelectedIndexChanged);
            // _cbNurse
            this._cbNurse.AutoSize = true;
            this._cbNurse.Location = new System.Drawing.Point(148, 3);
            this._cbNurse.Name = "_cbNurse";
            this._cbNurse.Size = new System.Drawing.Size(72, 16);
            this._cbNurse.TabIndex = 2;
            this._cbNurse.Text = "介護認定";
            this._tip.SetToolTip(this._cbNurse, "介護認定されている場合にチェックします。レセプトの摘要欄に(介)と印刷されます。");
            this._cbNurse.UseVisualStyleBackColor = true;
            this._cbNurse.CheckedChanged += new System.EventHandler(this._cbNurse_CheckedChanged);
            // _comHouseCallReason
            this._comHouseCallReason.Dock = System.Windows.Forms.DockStyle.Fill;
            this._comHouseCallReason.FormattingEnabled = true;
            this._comHouseCallReason.Location = new System.Drawing.Point(88, 67);
            this._comHouseCallReason.Name = "_comHouseCallReason";
            this._comHouseCallReason.Size = new System.Drawing.Size(310, 20);
            this._comHouseCallReason.TabIndex = 8;
            this._comHouseCallReason.TextChanged += new System.EventHandler(this._comHouseCallReason_TextChanged);
            // _flp1
            this._flp1.Controls.Add(this._comHouseCallDistination);
            this._flp1.Controls.Add(this._comAcuteResponse);
            this._flp1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._flp1.Location = new System.Drawing.Point(85, 34);
            this._flp1.Margin = new System.Windows.Forms.Padding(0);
            this._flp1.Name = "_flp1";
            this._flp1.Size = new System.Drawing.Size(316, 29);
            this._flp1.TabIndex = 9;
            // _comHouseCallDistination
            this._comHouseCallDistination.FormattingEnabled = true;
            this._comHouseCallDistination.Location = new System.Drawing.Point(3, 3);
            this._comHouseCallDistination.Name = "_comHouseCallDistination";
            this._comHouseCallDistination.Size = new System.Drawing.Size(154, 20);
            this._comHouseCallDistination.TabIndex = 7;
            this._comHouseCallDistination.TextChanged += new System.EventHandler(this._comHouseCallDistination_TextChanged);
            // _comAcuteResponse
            this._comAcuteResponse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comAcuteResponse.FormattingEnabled = true;
            this._comAcuteResponse.ItemHeight = 12;
            this._comAcuteResponse.Items.AddRange(new object[] {
            "急性対応加算",
            "同一建物居住者以外",
            "同一建物居住者(5人以下)",
            "同一建物居住者(6人以上)"});
            this._comAcuteResponse.Location = new System.Drawing.Point(163, 3);
            this._comAcuteResponse.Name = "_comAcuteResponse";
            this._comAcuteResponse.Size = new System.Drawing.Size(150, 20);
            this._comAcuteResponse.TabIndex = 8;
            this._comAcuteResponse.SelectedIndexChanged += new System.EventHandler(this._comAcuteResponse_SelectedIndexChanged);
            // _tlpCureDate
            this._tlpCureDate.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this._tlpCureDate.ColumnCount = 3;
            this._tlpCureDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this._tlpCureDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this._tlpCureDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpCureDate.Controls.Add(this._btnFirstFee, 2, 1);
            this._tlpCureDate.Controls.Add(this._laFirstDate, 0, 0);
            this._tlpCureDate.Controls.Add(this._laStartDate, 0, 1);
            this._tlpCureDate.Controls.Add(this._laLastDate, 0, 2);
            this._tlpCureDate.Controls.Add(this._laStartDateValue, 1, 1);
            this._tlpCureDate.Controls.Add(this._laLastDateValue, 1, 2);
            this._tlpCureDate.Controls.Add(this._dtpFirst, 1, 0);
            this._tlpCureDate.Controls.Add(this._comNormalFee, 2, 2);
            this._tlpCureDate.Dock = System.Windows.Forms.DockStyle.Top;
            this._tlpCureDate.Location = new System.Drawing.Point(3, 3);
            this._tlpCureDate.Name = "_tlpCureDate";
            this._tlpCureDate.Padding = new System.Windows.Forms.Padding(3);
            this._tlpCureDate.RowCount = 3;
            this._tlpCureDate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34.18887F));
            this._tlpCureDate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31.98313F));
            this._tlpCureDate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.82801F));
            this._tlpCureDate.Size = new System.Drawing.Size(405, 99);
            this._tlpCureDate.TabIndex = 0;
            // _btnFirstFee
            this._btnFirstFee.Location = new System.Drawing.Point(249, 38);
            this._btnFirstFee.Name = "_btnFirstFee";
            this._btnFirstFee.Size = new System.Drawing.Size(139, 22);
            this._btnFirstFee.TabIndex = 4;
            this._btnFirstFee.Text = "初診料算定";
            this._tip.SetToolTip(this._btnFirstFee, "通常は一般処置や歯周処置の算定時に初診料と再診料は自動算定されますが\r\n最終来院日" +
        "から1ヶ月以上間が開いた場合に初診料を算定する場合にクリックします。");
            this._btnFirstFee.UseVisualStyleBackColor = true;
            this._btnFirstFee.Click += new System.EventHandler(this._btnFirstFee_Click);
            // _laFirstDate
            this._laFirstDate.AutoSize = true;
            this._laFirstDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this._laFirstDate.Location = new System.Drawing.Point(7, 4);
            this._laFirstDate.Name = "_laFirstDate";
            this._laFirstDate.Size = new System.Drawing.Size(74, 30);
            this._laFirstDate.TabIndex = 0;
            this._laFirstDate.Text = "初来院日";
            this._laFirstDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._tip.SetToolTip(this._laFirstDate, "最初に来院した日付です。このソフトの使い始め等カルテを途中から入力した場合に初診" +
        "料を算定しないケースではこの日付がレセプトに初診日として印刷されます。初診料の" +
        "算定があればそちらの日付が優先されます。");
            // _laStartDate
            this._laStartDate.AutoSize = true;
            this._laStartDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this._laStartDate.Location = new System.Drawing.Point(7, 35);
            this._laStartDate.Name = "_laStartDate";
            this._laStartDate.Size = new System.Drawing.Size(74, 28);
            this._laStartDate.TabIndex = 2;
            this._laStartDate.Text = "診療開始日";
            this._laStartDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._tip.SetToolTip(this._laStartDate, "レセプトに印刷される開始日です。最後に初診料を算定した日付になります。コンピュー" +
        "タが自動的に登録します。");
            // _laLastDate
            this._laLastDate.AutoSize = true;
            this._laLastDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this._laLastDate.Location = new System.Drawing.Point(7, 64);
            this._laLastDate.Name = "_laLastDate";
            this._laLastDate.Size = new System.Drawing.Size(74, 31);
            this._laLastDate.TabIndex = 5;
            this._laLastDate.Text = "最終来院日";
            this._laLastDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._tip.SetToolTip(this._laLastDate, "最後に処置を算定した日付です。コンピュータが自動的に登録します。");
            // _laStartDateValue
            this._laStartDateValue.AutoSize = true;
            this._laStartDateValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this._laStartDateValue.Location = new System.Drawing.Point(88, 35);
            this._laStartDateValue.Name = "_laStartDateValue";
            this._laStartDateValue.Size = new System.Drawing.Size(154, 28);
            this._laStartDateValue.TabIndex = 3;
            this._laStartDateValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // _laLastDateValue
            this._laLastDateValue.AutoSize = true;
            this._laLastDateValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this._laLastDateValue.Location = new System.Drawing.Point(88, 64);
            this._laLastDateValue.Name = "_laLastDateValue";
            this._laLastDateValue.Size = new System.Drawing.Size(154, 31);
            this._laLastDateValue.TabIndex = 6;
            this._laLastDateValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // _dtpFirst
            this._dtpFirst.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dtpFirst.CustomFormat = "g M月d日";
            this._dtpFirst.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._dtpFirst.Location = new System.Drawing.Point(88, 7);
            this._dtpFirst.MinDate = new System.DateTime(1990, 1, 1, 0, 0, 0, 0);
            this._dtpFirst.Name = "_dtpFirst";
            this._dtpFirst.ShowCheckBox = true;
            this._dtpFirst.Size = new System.Drawing.Size(154, 19);
            this._dtpFirst.TabIndex = 1;
            this._dtpFirst.ValueChanged += new System.EventHandler(this._dtpFirst_ValueChanged);
            // _comNormalFee
            this._comNormalFee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comNormalFee.FormattingEnabled = true;
            this._comNormalFee.Items.AddRange(new object[] {
            "再診料の算定",
            "再診料",
            "1日二度来院",
            "電話再診"});
            this._comNormalFee.Location = new System.Drawing.Point(249, 67);
            this._comNormalFee.Name = "_comNormalFee";
            this._comNormalFee.Size = new System.Drawing.Size(139, 20);
            this._comNormalFee.TabIndex = 7;
            this._comNormalFee.SelectedIndexChanged += new System.EventHandler(this._comNormalFee_SelectedIndexChanged);
            // _tpNormal
            this._tpNormal.AutoScroll = true;
            this._tpNormal.BackColor = System.Drawing.SystemColors.Control;
            this._tpNormal.Controls.Add(this._ts);
            this._tpNormal.Controls.Add(this._gbTreatment);
            this._tpNormal.Controls.Add(this._tsNormal);
            this._tpNormal.Controls.Add(this._gbHistory);
            this._tpNormal.Location = new System.Drawing.Point(4, 22);
            this._tpNormal.Name = "_tpNormal";
            this._tpNormal.Padding = new System.Windows.Forms.Padding(3);
            this._tpNormal.Size = new System.Drawing.Size(411, 1450);
            this._tpNormal.TabIndex = 0;
            this._tpNormal.Text = "一般処置";
            this._tip.SetToolTip(this._tpNormal, "歯周病以外の処置はこのペインで操作します。");
            // _ts
            this._ts.ActivateToolTip = true;
            this._ts.AutoScroll = true;
            this._ts.BackColor = System.Drawing.SystemColors.Control;
            this._ts.CompanionItem = null;
            this._ts.DiseaseCodeNumber = 0;
            this._ts.Dock = System.Windows.Forms.DockStyle.Top;
            this._ts.Location = new System.Drawing.Point(3, 331);
            this._ts.Name = "_ts";
            this._ts.Size = new System.Drawing.Size(405, 400);
            this._ts.TabIndex = 3;
            this._ts.Teeth = null;
            this._ts.Visible = false;
            // _gbTreatment
            this._gbTreatment.Controls.Add(this._btnReocrdN);
            this._gbTreatment.Controls.Add(this._AddBtnN);
            this._gbTreatment.Controls.Add(this._btnReject);
            this._gbTreatment.Controls.Add(this._btnCommit);
            this._gbTreatment.Controls.Add(this._dsn);
            this._gbTreatment.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gbTreatment.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbTreatment.Location = new System.Drawing.Point(3, 331);
            this._gbTreatment.Name = "_gbTreatment";
            this._gbTreatment.Size = new System.Drawing.Size(405, 1116);
            this._gbTreatment.TabIndex = 2;
            this._gbTreatment.TabStop = false;
            this._gbTreatment.Text = "処置項目の選択";
            this._gbTreatment.Visible = false;
            // _btnReocrdN
            this._btnReocrdN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnReocrdN.AutoSize = true;
            this._btnReocrdN.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnReocrdN.Location = new System.Drawing.Point(148, 1087);
            this._btnReocrdN.Name = "_btnReocrdN";
            this._btnReocrdN.Size = new System.Drawing.Size(95, 26);
            this._btnReocrdN.TabIndex = 5;
            this._btnReocrdN.Text = "処置を記憶する";
            this._btnReocrdN.Click += new System.EventHandler(this._btnRecord_Click);
            // _AddBtnN
            this._AddBtnN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._AddBtnN.AutoSize = true;
            this._AddBtnN.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._AddBtnN.Location = new System.Drawing.Point(3, 1087);
            this._AddBtnN.Name = "_AddBtnN";
            this._AddBtnN.Size = new System.Drawing.Size(118, 26);
            this._AddBtnN.TabIndex = 2;
            this._AddBtnN.Text = "処置をリストから選択";
            this._AddBtnN.Click += new System.EventHandler(this.btn_Click);
            // _btnReject
            this._btnReject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnReject.AutoSize = true;
            this._btnReject.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnReject.Location = new System.Drawing.Point(319, 1086);
            this._btnReject.Name = "_btnReject";
            this._btnReject.Size = new System.Drawing.Size(80, 26);
            this._btnReject.TabIndex = 4;
            this._btnReject.Text = "キャンセル";
            this._btnReject.Click += new System.EventHandler(this._btnReject_Click);
            // _btnCommit
            this._btnCommit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCommit.AutoSize = true;
            this._btnCommit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCommit.Location = new System.Drawing.Point(249, 1087);
            this._btnCommit.Name = "_btnCommit";
            this._btnCommit.Size = new System.Drawing.Size(64, 26);
            this._btnCommit.TabIndex = 3;
            this._btnCommit.Text = "OK";
            this._btnCommit.Click += new System.EventHandler(this._btnCommit_Click);
            // _dsn
            this._dsn.AdditionalType = GarreRen.AllaRa.AdditionalType.None;
            this._dsn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dsn.CureDate = new System.DateTime(2005, 12, 2, 15, 1, 55, 405);
            this._dsn.Karte = null;
            this._dsn.Location = new System.Drawing.Point(3, 15);
            this._dsn.Name = "_dsn";
            this._dsn.ShowArtificialSet = false;
            this._dsn.Size = new System.Drawing.Size(399, 1065);
            this._dsn.TabIndex = 0;
            // _tsNormal
            this._tsNormal.AutoSize = false;
            this._tsNormal.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._tsNormal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsbNew,
            this.toolStripSeparator1,
            this._tsddbFollow,
            this.toolStripSeparator2,
            this._tsbAuxiliaryDisease,
            this.toolStripSeparator3,
            this._tsbChangeDisease});
            this._tsNormal.Location = new System.Drawing.Point(3, 251);
            this._tsNormal.Name = "_tsNormal";
            this._tsNormal.Size = new System.Drawing.Size(405, 80);
            this._tsNormal.TabIndex = 4;
            this._tsNormal.Text = "toolStrip1";
            // _tsbNew
            this._tsbNew.Image = global::GarreRen.AllaRa.Properties.Resources.Temporary_tooth_48x482;
            this._tsbNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._tsbNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbNew.Name = "_tsbNew";
            this._tsbNew.Size = new System.Drawing.Size(84, 77);
            this._tsbNew.Text = "新規部位病名";
            this._tsbNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._tsbNew.ToolTipText = "新たに部位、病名を登録して治療を開始します。ここで登録された部位病名は上の \"治療中の" +
    "部位病名\" リストに表示されてアクティビティーが選べるようになります。";
            this._tsbNew.Click += new System.EventHandler(this._tsbNew_Click);
            // toolStripSeparator1
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 80);
            // _tsddbFollow
            this._tsddbFollow.Image = global::GarreRen.AllaRa.Properties.Resources.add_48;
            this._tsddbFollow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._tsddbFollow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsddbFollow.Name = "_tsddbFollow";
            this._tsddbFollow.Size = new System.Drawing.Size(69, 77);
            this._tsddbFollow.Text = "併記病名";
            this._tsddbFollow.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._tsddbFollow.ToolTipText = "第2病名を登録します。";
            // toolStripSeparator2
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 80);
            // _tsbAuxiliaryDisease
            this._tsbAuxiliaryDisease.Image = global::GarreRen.AllaRa.Properties.Resources.comment_48;
            this._tsbAuxiliaryDisease.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._tsbAuxiliaryDisease.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbAuxiliaryDisease.Name = "_tsbAuxiliaryDisease";
            this._tsbAuxiliaryDisease.Size = new System.Drawing.Size(60, 77);
            this._tsbAuxiliaryDisease.Text = "補助病名";
            this._tsbAuxiliaryDisease.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._tsbAuxiliaryDisease.ToolTipText = "増歯病名を部位の後にカッコで括って表示します";
            this._tsbAuxiliaryDisease.Click += new System.EventHandler(this._tsbAuxiliaryDisease_Click);
            // toolStripSeparator3
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 80);
            // _tsbChangeDisease
            this._tsbChangeDisease.Image = global::GarreRen.AllaRa.Properties.Resources.arrow_right_green_48;
            this._tsbChangeDisease.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._tsbChangeDisease.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbChangeDisease.Name = "_tsbChangeDisease";
            this._tsbChangeDisease.Size = new System.Drawing.Size(60, 77);
            this._tsbChangeDisease.Text = "病名移行";
            this._tsbChangeDisease.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._tsbChangeDisease.ToolTipText = "病名の移行を登録します。";
            this._tsbChangeDisease.Click += new System.EventHandler(this._tsbChangeDisease_Click);
            // _gbHistory
            this._gbHistory.Controls.Add(this._paRight);
            this._gbHistory.Controls.Add(this._lbHistory);
            this._gbHistory.Dock = System.Windows.Forms.DockStyle.Top;
            this._gbHistory.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbHistory.Location = new System.Drawing.Point(3, 3);
            this._gbHistory.Name = "_gbHistory";
            this._gbHistory.Size = new System.Drawing.Size(405, 248);
            this._gbHistory.TabIndex = 0;
            this._gbHistory.TabStop = false;
            this._gbHistory.Text = "治療中の部位病名";
            // _paRight
            this._paRight.Controls.Add(this._as);
            this._paRight.Controls.Add(this._btnOnlyDisease);
            this._paRight.Controls.Add(this._cbShowAll);
            this._paRight.Controls.Add(this._btnDiseaseHistory);
            this._paRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this._paRight.Location = new System.Drawing.Point(203, 15);
            this._paRight.Name = "_paRight";
            this._paRight.Padding = new System.Windows.Forms.Padding(2);
            this._paRight.Size = new System.Drawing.Size(199, 230);
            this._paRight.TabIndex = 1;
            // _as
            this._as.ArtificialSetData = null;
            this._as.AutoScroll = true;
            this._as.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._as.Dock = System.Windows.Forms.DockStyle.Fill;
            this._as.Location = new System.Drawing.Point(2, 54);
            this._as.Name = "_as";
            this._as.Padding = new System.Windows.Forms.Padding(2);
            this._as.ShowArtificialSet = false;
            this._as.Size = new System.Drawing.Size(195, 146);
            this._as.TabIndex = 2;
            // _btnOnlyDisease
            this._btnOnlyDisease.AutoSize = true;
            this._btnOnlyDisease.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._btnOnlyDisease.Font = new System.Drawing.Font("メイリオ", 9F);
            this._btnOnlyDisease.FrameColor = System.Drawing.Color.Empty;
            this._btnOnlyDisease.Location = new System.Drawing.Point(2, 200);
            this._btnOnlyDisease.Name = "_btnOnlyDisease";
            this._btnOnlyDisease.Size = new System.Drawing.Size(195, 28);
            this._btnOnlyDisease.TabIndex = 3;
            this._btnOnlyDisease.Text = "病名のみ登録";
            this._btnOnlyDisease.Click += new System.EventHandler(this._btnOnlyDisease_Click);
            // _cbShowAll
            this._cbShowAll.Dock = System.Windows.Forms.DockStyle.Top;
            this._cbShowAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbShowAll.Location = new System.Drawing.Point(2, 30);
            this._cbShowAll.Name = "_cbShowAll";
            this._cbShowAll.Size = new System.Drawing.Size(195, 24);
            this._cbShowAll.TabIndex = 1;
            this._cbShowAll.Text = "全ての候補を表示";
            this._tip.SetToolTip(this._cbShowAll, "治療の流れの途中からでも選択できるアクティビティーを全て表示します。");
            this._cbShowAll.CheckedChanged += new System.EventHandler(this._cbShowAll_CheckedChanged);
            // _btnDiseaseHistory
            this._btnDiseaseHistory.AutoSize = true;
            this._btnDiseaseHistory.Dock = System.Windows.Forms.DockStyle.Top;
            this._btnDiseaseHistory.Font = new System.Drawing.Font("メイリオ", 9F);
            this._btnDiseaseHistory.FrameColor = System.Drawing.Color.Empty;
            this._btnDiseaseHistory.Location = new System.Drawing.Point(2, 2);
            this._btnDiseaseHistory.Name = "_btnDiseaseHistory";
            this._btnDiseaseHistory.Size = new System.Drawing.Size(195, 28);
            this._btnDiseaseHistory.TabIndex = 0;
            this._btnDiseaseHistory.Text = "終了部位の表示";
            this._btnDiseaseHistory.Click += new System.EventHandler(this._btnDiseaseHistory_Click);
            // _lbHistory
            this._lbHistory.ContextMenu = this._cm;
            this._lbHistory.Dock = System.Windows.Forms.DockStyle.Left;
            this._lbHistory.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._lbHistory.HorizontalScrollbar = true;
            this._lbHistory.ItemHeight = 12;
            this._lbHistory.Location = new System.Drawing.Point(3, 15);
            this._lbHistory.Name = "_lbHistory";
            this._lbHistory.Size = new System.Drawing.Size(200, 220);
            this._lbHistory.TabIndex = 0;
            this._tip.SetToolTip(this._lbHistory, "治療中の病名部位がリストされます。このリストの病名部位をクリックすると算定可能な" +
        "アクティビティが表示されます。P, G病名は \"歯周処置\" タグで管理されている為このリ" +
        "ストには表示されません。");
            this._lbHistory.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbHistory_DrawItem);
            this._lbHistory.SelectedIndexChanged += new System.EventHandler(this._lbHistory_SelectedIndexChanged);
            // _cm
            this._cm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._miDelete,
            this._miHemisection});
            this._cm.Popup += new System.EventHandler(this._cm_Popup);
            // _miDelete
            this._miDelete.Index = 0;
            this._miDelete.Text = "治療中の部位から削除(&D)";
            this._miDelete.Click += new System.EventHandler(this._miDelete_Click);
            // _miHemisection
            this._miHemisection.Index = 1;
            this._miHemisection.Text = "部位分割(&S)";
            this._miHemisection.Click += new System.EventHandler(this._miHemisection_Click);
            // _tpP
            this._tpP.AutoScroll = true;
            this._tpP.BackColor = System.Drawing.SystemColors.Control;
            this._tpP.Controls.Add(this._gbPTreatment);
            this._tpP.Controls.Add(this._ptp);
            this._tpP.Controls.Add(this._pts);
            this._tpP.Location = new System.Drawing.Point(4, 22);
            this._tpP.Name = "_tpP";
            this._tpP.Padding = new System.Windows.Forms.Padding(3);
            this._tpP.Size = new System.Drawing.Size(411, 1450);
            this._tpP.TabIndex = 1;
            this._tpP.Text = "歯周処置";
            this._tip.SetToolTip(this._tpP, "歯周チャートから歯周病の操作を行います。");
            // _gbPTreatment
            this._gbPTreatment.Controls.Add(this._btnRecordP);
            this._gbPTreatment.Controls.Add(this._btnAddListP);
            this._gbPTreatment.Controls.Add(this._btnRejectP);
            this._gbPTreatment.Controls.Add(this._btnCommitP);
            this._gbPTreatment.Controls.Add(this._dsp);
            this._gbPTreatment.Dock = System.Windows.Forms.DockStyle.Top;
            this._gbPTreatment.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbPTreatment.Location = new System.Drawing.Point(3, 915);
            this._gbPTreatment.Name = "_gbPTreatment";
            this._gbPTreatment.Size = new System.Drawing.Size(405, 460);
            this._gbPTreatment.TabIndex = 2;
            this._gbPTreatment.TabStop = false;
            this._gbPTreatment.Text = "処置項目の選択";
            this._gbPTreatment.Visible = false;
            // _btnRecordP
            this._btnRecordP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnRecordP.AutoSize = true;
            this._btnRecordP.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnRecordP.Location = new System.Drawing.Point(148, 428);
            this._btnRecordP.Name = "_btnRecordP";
            this._btnRecordP.Size = new System.Drawing.Size(95, 26);
            this._btnRecordP.TabIndex = 6;
            this._btnRecordP.Text = "処置を記憶する";
            this._tip.SetToolTip(this._btnRecordP, "リストから選択した処置を記憶して次回も表示します");
            this._btnRecordP.Click += new System.EventHandler(this._btnRecord_Click);
            // _btnAddListP
            this._btnAddListP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnAddListP.AutoSize = true;
            this._btnAddListP.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnAddListP.Location = new System.Drawing.Point(6, 428);
            this._btnAddListP.Name = "_btnAddListP";
            this._btnAddListP.Size = new System.Drawing.Size(118, 26);
            this._btnAddListP.TabIndex = 1;
            this._btnAddListP.Text = "処置をリストから選択";
            this._btnAddListP.Click += new System.EventHandler(this.btn_Click);
            // _btnRejectP
            this._btnRejectP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnRejectP.AutoSize = true;
            this._btnRejectP.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnRejectP.Location = new System.Drawing.Point(319, 428);
            this._btnRejectP.Name = "_btnRejectP";
            this._btnRejectP.Size = new System.Drawing.Size(80, 26);
            this._btnRejectP.TabIndex = 3;
            this._btnRejectP.Text = "キャンセル";
            this._btnRejectP.Click += new System.EventHandler(this._btnReject_Click);
            // _btnCommitP
            this._btnCommitP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCommitP.AutoSize = true;
            this._btnCommitP.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCommitP.Location = new System.Drawing.Point(249, 428);
            this._btnCommitP.Name = "_btnCommitP";
            this._btnCommitP.Size = new System.Drawing.Size(64, 26);
            this._btnCommitP.TabIndex = 2;
            this._btnCommitP.Text = "OK";
            this._btnCommitP.Click += new System.EventHandler(this._btnCommit_Click);
            // _dsp
            this._dsp.AdditionalType = GarreRen.AllaRa.AdditionalType.None;
            this._dsp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dsp.CureDate = new System.DateTime(((long)(0)));
            this._dsp.Karte = null;
            this._dsp.Location = new System.Drawing.Point(3, 15);
            this._dsp.Name = "_dsp";
            this._dsp.ShowArtificialSet = false;
            this._dsp.Size = new System.Drawing.Size(399, 407);
            this._dsp.TabIndex = 0;
            // _ptp
            this._ptp.Dock = System.Windows.Forms.DockStyle.Top;
            this._ptp.Location = new System.Drawing.Point(3, 403);
            this._ptp.Name = "_ptp";
            this._ptp.Size = new System.Drawing.Size(405, 512);
            this._ptp.TabIndex = 1;
            // _pts
            this._pts.ActivateToolTip = true;
            this._pts.CompanionItem = null;
            this._pts.DiseaseCodeNumber = 0;
            this._pts.Dock = System.Windows.Forms.DockStyle.Top;
            this._pts.Location = new System.Drawing.Point(3, 3);
            this._pts.Name = "_pts";
            this._pts.Size = new System.Drawing.Size(405, 400);
            this._pts.TabIndex = 0;
            this._pts.Teeth = null;
            this._pts.Visible = false;
            // _tpOrthodontic
            this._tpOrthodontic.AutoScroll = true;
            this._tpOrthodontic.BackColor = System.Drawing.SystemColors.Control;
            this._tpOrthodontic.Controls.Add(this._gbo);
            this._tpOrthodontic.Controls.Add(this._gbOrthodnticsAppliance);
            this._tpOrthodontic.Controls.Add(this._comOrthodonticsAppliance);
            this._tpOrthodontic.Controls.Add(this._gbProgress);
            this._tpOrthodontic.Controls.Add(this._gbOrthodonticsDiagnosis);
            this._tpOrthodontic.Controls.Add(this._gbToothNumber);
            this._tpOrthodontic.Controls.Add(this._odv);
            this._tpOrthodontic.Location = new System.Drawing.Point(4, 22);
            this._tpOrthodontic.Margin = new System.Windows.Forms.Padding(0);
            this._tpOrthodontic.Name = "_tpOrthodontic";
            this._tpOrthodontic.Padding = new System.Windows.Forms.Padding(3);
            this._tpOrthodontic.Size = new System.Drawing.Size(411, 1450);
            this._tpOrthodontic.TabIndex = 3;
            this._tpOrthodontic.Text = "保険矯正";
            // _gbo
            this._gbo.Controls.Add(this._btnAddListO);
            this._gbo.Controls.Add(this._dso);
            this._gbo.Controls.Add(this._btnOrthodonticTreatmentReject);
            this._gbo.Controls.Add(this._btnOrthodonticTreatmentCommit);
            this._gbo.Dock = System.Windows.Forms.DockStyle.Top;
            this._gbo.Location = new System.Drawing.Point(3, 549);
            this._gbo.Name = "_gbo";
            this._gbo.Size = new System.Drawing.Size(405, 426);
            this._gbo.TabIndex = 7;
            this._gbo.TabStop = false;
            this._gbo.Text = "算定処置";
            this._gbo.Visible = false;
            // _btnAddListO
            this._btnAddListO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnAddListO.AutoSize = true;
            this._btnAddListO.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnAddListO.Location = new System.Drawing.Point(6, 397);
            this._btnAddListO.Name = "_btnAddListO";
            this._btnAddListO.Size = new System.Drawing.Size(118, 26);
            this._btnAddListO.TabIndex = 4;
            this._btnAddListO.Text = "処置をリストから選択";
            this._btnAddListO.Visible = false;
            this._btnAddListO.Click += new System.EventHandler(this.btn_Click);
            // _dso
            this._dso.CureDate = new System.DateTime(((long)(0)));
            this._dso.Dock = System.Windows.Forms.DockStyle.Top;
            this._dso.Karte = null;
            this._dso.Location = new System.Drawing.Point(3, 15);
            this._dso.Name = "_dso";
            this._dso.Size = new System.Drawing.Size(399, 366);
            this._dso.TabIndex = 0;
            // _btnOrthodonticTreatmentReject
            this._btnOrthodonticTreatmentReject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOrthodonticTreatmentReject.AutoSize = true;
            this._btnOrthodonticTreatmentReject.Location = new System.Drawing.Point(323, 397);
            this._btnOrthodonticTreatmentReject.Name = "_btnOrthodonticTreatmentReject";
            this._btnOrthodonticTreatmentReject.Size = new System.Drawing.Size(75, 23);
            this._btnOrthodonticTreatmentReject.TabIndex = 2;
            this._btnOrthodonticTreatmentReject.Text = "キャンセル";
            this._btnOrthodonticTreatmentReject.UseVisualStyleBackColor = true;
            this._btnOrthodonticTreatmentReject.Click += new System.EventHandler(this._btnOrthodonticTreatmentReject_Click);
            // _btnOrthodonticTreatmentCommit
            this._btnOrthodonticTreatmentCommit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOrthodonticTreatmentCommit.AutoSize = true;
            this._btnOrthodonticTreatmentCommit.Location = new System.Drawing.Point(242, 397);
            this._btnOrthodonticTreatmentCommit.Name = "_btnOrthodonticTreatmentCommit";
            this._btnOrthodonticTreatmentCommit.Size = new System.Drawing.Size(75, 23);
            this._btnOrthodonticTreatmentCommit.TabIndex = 1;
            this._btnOrthodonticTreatmentCommit.Text = "OK";
            this._btnOrthodonticTreatmentCommit.UseVisualStyleBackColor = true;
            this._btnOrthodonticTreatmentCommit.Click += new System.EventHandler(this._btnOrthodonticTreatmentCommit_Click);
            // _gbOrthodnticsAppliance
            this._gbOrthodnticsAppliance.BackColor = System.Drawing.SystemColors.Control;
            this._gbOrthodnticsAppliance.Controls.Add(this._flpOrthodonticsApplianceAttach);
            this._gbOrthodnticsAppliance.Dock = System.Windows.Forms.DockStyle.Top;
            this._gbOrthodnticsAppliance.Location = new System.Drawing.Point(3, 409);
            this._gbOrthodnticsAppliance.Name = "_gbOrthodnticsAppliance";
            this._gbOrthodnticsAppliance.Size = new System.Drawing.Size(405, 140);
            this._gbOrthodnticsAppliance.TabIndex = 6;
            this._gbOrthodnticsAppliance.TabStop = false;
            this._gbOrthodnticsAppliance.Text = "装置";
            // _flpOrthodonticsApplianceAttach
            this._flpOrthodonticsApplianceAttach.Dock = System.Windows.Forms.DockStyle.Fill;
            this._flpOrthodonticsApplianceAttach.Location = new System.Drawing.Point(3, 15);
            this._flpOrthodonticsApplianceAttach.Name = "_flpOrthodonticsApplianceAttach";
            this._flpOrthodonticsApplianceAttach.Size = new System.Drawing.Size(399, 122);
            this._flpOrthodonticsApplianceAttach.TabIndex = 0;
            // _comOrthodonticsAppliance
            this._comOrthodonticsAppliance.Dock = System.Windows.Forms.DockStyle.Top;
            this._comOrthodonticsAppliance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comOrthodonticsAppliance.FormattingEnabled = true;
            this._comOrthodonticsAppliance.Items.AddRange(new object[] {
            "",
            "マルチブラケット",
            "床装置",
            "リトラクター",
            "プロトラクター",
            "拡大装置(プレートタイプ)",
            "拡大装置(ポータータイプ)",
            "拡大装置(スケルトンタイプ)",
            "アクチバトール",
            "ダイナミックポジショナー",
            "リンガルアーチ",
            "プレートタイプリテーナー",
            "メタルリテーナー",
            "スプリングリテーナー",
            "リンガルアーチリテーナー",
            "リンガルバー",
            "ツースポジショナー"});
            this._comOrthodonticsAppliance.Location = new System.Drawing.Point(3, 389);
            this._comOrthodonticsAppliance.Name = "_comOrthodonticsAppliance";
            this._comOrthodonticsAppliance.Size = new System.Drawing.Size(405, 20);
            this._comOrthodonticsAppliance.TabIndex = 5;
            this._comOrthodonticsAppliance.SelectedIndexChanged += new System.EventHandler(this._comOrthodonticsAppliance_SelectedIndexChanged);
            // _gbProgress
            this._gbProgress.BackColor = System.Drawing.SystemColors.Control;
            this._gbProgress.Controls.Add(this._btnO21);
            this._gbProgress.Controls.Add(this._btnO20);
            this._gbProgress.Controls.Add(this._btnO19);
            this._gbProgress.Controls.Add(this._btnO16);
            this._gbProgress.Controls.Add(this._btnO17);
            this._gbProgress.Controls.Add(this._btnO15);
            this._gbProgress.Controls.Add(this._btnO14);
            this._gbProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this._gbProgress.Location = new System.Drawing.Point(3, 314);
            this._gbProgress.Name = "_gbProgress";
            this._gbProgress.Size = new System.Drawing.Size(405, 75);
            this._gbProgress.TabIndex = 4;
            this._gbProgress.TabStop = false;
            this._gbProgress.Text = "調整・経過観察・撤去";
            // _btnO21
            this._btnO21.BackColor = System.Drawing.Color.PaleTurquoise;
            this._btnO21.Location = new System.Drawing.Point(312, 18);
            this._btnO21.Name = "_btnO21";
            this._btnO21.Size = new System.Drawing.Size(88, 24);
            this._btnO21.TabIndex = 3;
            this._btnO21.Text = "削合";
            this._btnO21.UseVisualStyleBackColor = false;
            this._btnO21.Click += new System.EventHandler(this._btnO_Click);
            // _btnO20
            this._btnO20.BackColor = System.Drawing.Color.PaleTurquoise;
            this._btnO20.Location = new System.Drawing.Point(111, 48);
            this._btnO20.Name = "_btnO20";
            this._btnO20.Size = new System.Drawing.Size(100, 24);
            this._btnO20.TabIndex = 5;
            this._btnO20.Text = "ブラケット撤去";
            this._btnO20.UseVisualStyleBackColor = false;
            this._btnO20.Click += new System.EventHandler(this._btnO_Click);
            // _btnO19
            this._btnO19.BackColor = System.Drawing.Color.PaleTurquoise;
            this._btnO19.Location = new System.Drawing.Point(206, 18);
            this._btnO19.Name = "_btnO19";
            this._btnO19.Size = new System.Drawing.Size(100, 24);
            this._btnO19.TabIndex = 2;
            this._btnO19.Text = "特定疾患管理";
            this._btnO19.UseVisualStyleBackColor = false;
            this._btnO19.Click += new System.EventHandler(this._btnO_Click);
            // _btnO16
            this._btnO16.BackColor = System.Drawing.Color.PaleTurquoise;
            this._btnO16.Location = new System.Drawing.Point(221, 48);
            this._btnO16.Name = "_btnO16";
            this._btnO16.Size = new System.Drawing.Size(85, 24);
            this._btnO16.TabIndex = 6;
            this._btnO16.Text = "帯環撤去";
            this._btnO16.UseVisualStyleBackColor = false;
            this._btnO16.Click += new System.EventHandler(this._btnO_Click);
            // _btnO17
            this._btnO17.BackColor = System.Drawing.Color.PaleTurquoise;
            this._btnO17.Location = new System.Drawing.Point(6, 48);
            this._btnO17.Name = "_btnO17";
            this._btnO17.Size = new System.Drawing.Size(100, 24);
            this._btnO17.TabIndex = 4;
            this._btnO17.Text = "床装置修理";
            this._btnO17.UseVisualStyleBackColor = false;
            this._btnO17.Click += new System.EventHandler(this._btnO_Click);
            // _btnO15
            this._btnO15.BackColor = System.Drawing.Color.PaleTurquoise;
            this._btnO15.Location = new System.Drawing.Point(112, 18);
            this._btnO15.Name = "_btnO15";
            this._btnO15.Size = new System.Drawing.Size(88, 24);
            this._btnO15.TabIndex = 1;
            this._btnO15.Text = "動的処置";
            this._btnO15.UseVisualStyleBackColor = false;
            this._btnO15.Click += new System.EventHandler(this._btnO_Click);
            // _btnO14
            this._btnO14.BackColor = System.Drawing.Color.PaleTurquoise;
            this._btnO14.Location = new System.Drawing.Point(6, 18);
            this._btnO14.Name = "_btnO14";
            this._btnO14.Size = new System.Drawing.Size(100, 24);
            this._btnO14.TabIndex = 0;
            this._btnO14.Text = "矯正管理料";
            this._btnO14.UseVisualStyleBackColor = false;
            this._btnO14.Click += new System.EventHandler(this._btnO_Click);
            // _gbOrthodonticsDiagnosis
            this._gbOrthodonticsDiagnosis.BackColor = System.Drawing.SystemColors.Control;
            this._gbOrthodonticsDiagnosis.Controls.Add(this._btnO18);
            this._gbOrthodonticsDiagnosis.Controls.Add(this._btnO7);
            this._gbOrthodonticsDiagnosis.Controls.Add(this._btnO5);
            this._gbOrthodonticsDiagnosis.Controls.Add(this._btnO4);
            this._gbOrthodonticsDiagnosis.Controls.Add(this._btnO6);
            this._gbOrthodonticsDiagnosis.Controls.Add(this._btnO3);
            this._gbOrthodonticsDiagnosis.Controls.Add(this._btnO2);
            this._gbOrthodonticsDiagnosis.Controls.Add(this._btnO1);
            this._gbOrthodonticsDiagnosis.Dock = System.Windows.Forms.DockStyle.Top;
            this._gbOrthodonticsDiagnosis.Location = new System.Drawing.Point(3, 234);
            this._gbOrthodonticsDiagnosis.Name = "_gbOrthodonticsDiagnosis";
            this._gbOrthodonticsDiagnosis.Size = new System.Drawing.Size(405, 80);
            this._gbOrthodonticsDiagnosis.TabIndex = 3;
            this._gbOrthodonticsDiagnosis.TabStop = false;
            this._gbOrthodonticsDiagnosis.Text = "診断・検査・準備";
            // _btnO18
            this._btnO18.BackColor = System.Drawing.SystemColors.Info;
            this._btnO18.Location = new System.Drawing.Point(101, 50);
            this._btnO18.Name = "_btnO18";
            this._btnO18.Size = new System.Drawing.Size(130, 24);
            this._btnO18.TabIndex = 6;
            this._btnO18.Text = "セパレイティング";
            this._btnO18.UseVisualStyleBackColor = false;
            this._btnO18.Click += new System.EventHandler(this._btnO_Click);
            // _btnO7
            this._btnO7.BackColor = System.Drawing.SystemColors.Info;
            this._btnO7.Location = new System.Drawing.Point(6, 48);
            this._btnO7.Name = "_btnO7";
            this._btnO7.Size = new System.Drawing.Size(89, 24);
            this._btnO7.TabIndex = 5;
            this._btnO7.Text = "病院紹介";
            this._btnO7.UseVisualStyleBackColor = false;
            this._btnO7.Click += new System.EventHandler(this._btnO_Click);
            // _btnO5
            this._btnO5.BackColor = System.Drawing.SystemColors.Info;
            this._btnO5.Location = new System.Drawing.Point(297, 50);
            this._btnO5.Name = "_btnO5";
            this._btnO5.Size = new System.Drawing.Size(100, 24);
            this._btnO5.TabIndex = 0;
            this._btnO5.Text = "保険給付抜歯";
            this._btnO5.UseVisualStyleBackColor = false;
            this._btnO5.Click += new System.EventHandler(this._btnO_Click);
            // _btnO4
            this._btnO4.BackColor = System.Drawing.SystemColors.Info;
            this._btnO4.Location = new System.Drawing.Point(237, 50);
            this._btnO4.Name = "_btnO4";
            this._btnO4.Size = new System.Drawing.Size(54, 24);
            this._btnO4.TabIndex = 7;
            this._btnO4.Text = "模型";
            this._btnO4.UseVisualStyleBackColor = false;
            this._btnO4.Click += new System.EventHandler(this._btnO_Click);
            // _btnO6
            this._btnO6.BackColor = System.Drawing.SystemColors.Info;
            this._btnO6.Location = new System.Drawing.Point(237, 18);
            this._btnO6.Name = "_btnO6";
            this._btnO6.Size = new System.Drawing.Size(54, 24);
            this._btnO6.TabIndex = 2;
            this._btnO6.Text = "診断";
            this._btnO6.UseVisualStyleBackColor = false;
            this._btnO6.Click += new System.EventHandler(this._btnO_Click);
            // _btnO3
            this._btnO3.BackColor = System.Drawing.SystemColors.Info;
            this._btnO3.Location = new System.Drawing.Point(297, 18);
            this._btnO3.Name = "_btnO3";
            this._btnO3.Size = new System.Drawing.Size(100, 24);
            this._btnO3.TabIndex = 3;
            this._btnO3.Text = "レントゲン";
            this._btnO3.UseVisualStyleBackColor = false;
            this._btnO3.Click += new System.EventHandler(this._btnO_Click);
            // _btnO2
            this._btnO2.BackColor = System.Drawing.SystemColors.Info;
            this._btnO2.Location = new System.Drawing.Point(101, 18);
            this._btnO2.Name = "_btnO2";
            this._btnO2.Size = new System.Drawing.Size(130, 24);
            this._btnO2.TabIndex = 1;
            this._btnO2.Text = "セファロ・パントモ";
            this._btnO2.UseVisualStyleBackColor = false;
            this._btnO2.Click += new System.EventHandler(this._btnO_Click);
            // _btnO1
            this._btnO1.BackColor = System.Drawing.SystemColors.Info;
            this._btnO1.Location = new System.Drawing.Point(6, 18);
            this._btnO1.Name = "_btnO1";
            this._btnO1.Size = new System.Drawing.Size(89, 24);
            this._btnO1.TabIndex = 0;
            this._btnO1.Text = "初診・相談";
            this._btnO1.UseVisualStyleBackColor = false;
            this._btnO1.Click += new System.EventHandler(this._btnO_Click);
            // _gbToothNumber
            this._gbToothNumber.Controls.Add(this._rs);
            this._gbToothNumber.Controls.Add(this._flpOrthodonticsTeeth);
            this._gbToothNumber.Dock = System.Windows.Forms.DockStyle.Top;
            this._gbToothNumber.Location = new System.Drawing.Point(3, 65);
            this._gbToothNumber.Name = "_gbToothNumber";
            this._gbToothNumber.Size = new System.Drawing.Size(405, 169);
            this._gbToothNumber.TabIndex = 2;
            this._gbToothNumber.TabStop = false;
            this._gbToothNumber.Text = "部位";
            // _rs
            this._rs.AllowHemisection = false;
            this._rs.BackColor = System.Drawing.SystemColors.Control;
            this._rs.Dock = System.Windows.Forms.DockStyle.Fill;
            this._rs.Location = new System.Drawing.Point(3, 51);
            this._rs.Mode = GarreRen.AllaRa.ToothView.InputMode.Normal;
            this._rs.Name = "_rs";
            this._rs.Orthodontic = true;
            this._rs.Size = new System.Drawing.Size(399, 115);
            this._rs.TabIndex = 1;
            this._rs.Teeth = null;
            this._rs.ToothSelectionMode = GarreRen.AllaRa.ToothSelectionMode.None;
            // _flpOrthodonticsTeeth
            this._flpOrthodonticsTeeth.Controls.Add(this._btnOrthodonticsDiagnosis);
            this._flpOrthodonticsTeeth.Controls.Add(this._btnOrthodonticsAppliance);
            this._flpOrthodonticsTeeth.Controls.Add(this._btnClearOUpper);
            this._flpOrthodonticsTeeth.Controls.Add(this._btnClearOLower);
            this._flpOrthodonticsTeeth.Dock = System.Windows.Forms.DockStyle.Top;
            this._flpOrthodonticsTeeth.Location = new System.Drawing.Point(3, 15);
            this._flpOrthodonticsTeeth.Name = "_flpOrthodonticsTeeth";
            this._flpOrthodonticsTeeth.Size = new System.Drawing.Size(399, 36);
            this._flpOrthodonticsTeeth.TabIndex = 0;
            // _btnOrthodonticsDiagnosis
            this._btnOrthodonticsDiagnosis.AutoSize = true;
            this._btnOrthodonticsDiagnosis.Location = new System.Drawing.Point(3, 3);
            this._btnOrthodonticsDiagnosis.Name = "_btnOrthodonticsDiagnosis";
            this._btnOrthodonticsDiagnosis.Size = new System.Drawing.Size(99, 23);
            this._btnOrthodonticsDiagnosis.TabIndex = 0;
            this._btnOrthodonticsDiagnosis.Text = "診断部位をコピー";
            this._btnOrthodonticsDiagnosis.UseVisualStyleBackColor = true;
            this._btnOrthodonticsDiagnosis.Click += new System.EventHandler(this._btnOrthodonticsDiagnosis_Click);
            // _btnOrthodonticsAppliance
            this._btnOrthodonticsAppliance.AutoSize = true;
            this._btnOrthodonticsAppliance.Location = new System.Drawing.Point(108, 3);
            this._btnOrthodonticsAppliance.Name = "_btnOrthodonticsAppliance";
            this._btnOrthodonticsAppliance.Size = new System.Drawing.Size(99, 23);
            this._btnOrthodonticsAppliance.TabIndex = 1;
            this._btnOrthodonticsAppliance.Text = "装置部位をコピー";
            this._btnOrthodonticsAppliance.UseVisualStyleBackColor = true;
            this._btnOrthodonticsAppliance.Click += new System.EventHandler(this._btnOrthodonticsAppliance_Click);
            // _btnClearOUpper
            this._btnClearOUpper.AutoSize = true;
            this._btnClearOUpper.Location = new System.Drawing.Point(213, 3);
            this._btnClearOUpper.Name = "_btnClearOUpper";
            this._btnClearOUpper.Size = new System.Drawing.Size(75, 23);
            this._btnClearOUpper.TabIndex = 0;
            this._btnClearOUpper.Text = "上顎クリア";
            this._btnClearOUpper.UseVisualStyleBackColor = true;
            this._btnClearOUpper.Click += new System.EventHandler(this._btnClearO_Click);
            // _btnClearOLower
            this._btnClearOLower.AutoSize = true;
            this._btnClearOLower.Location = new System.Drawing.Point(294, 3);
            this._btnClearOLower.Name = "_btnClearOLower";
            this._btnClearOLower.Size = new System.Drawing.Size(75, 23);
            this._btnClearOLower.TabIndex = 2;
            this._btnClearOLower.Text = "下顎クリア";
            this._btnClearOLower.UseVisualStyleBackColor = true;
            this._btnClearOLower.Click += new System.EventHandler(this._btnClearOLower_Click);
            // _odv
            this._odv.Dock = System.Windows.Forms.DockStyle.Top;
            this._odv.Location = new System.Drawing.Point(3, 3);
            this._odv.Name = "_odv";
            this._odv.Size = new System.Drawing.Size(405, 62);
            this._odv.TabIndex = 0;
            this._odv.Title = "診断傷病名";
            // _tpOrthodonticBase
            this._tpOrthodonticBase.AutoScroll = true;
            this._tpOrthodonticBase.BackColor = System.Drawing.SystemColors.Control;
            this._tpOrthodonticBase.Controls.Add(this._tplOrthodontic);
            this._tpOrthodonticBase.Controls.Add(this._gbDiagnosis);
            this._tpOrthodonticBase.Controls.Add(this._otsOrthodonticsAppliance);
            this._tpOrthodonticBase.Controls.Add(this._otsOrthodonticsDiagnosis);
            this._tpOrthodonticBase.Controls.Add(this._ods);
            this._tpOrthodonticBase.Location = new System.Drawing.Point(4, 22);
            this._tpOrthodonticBase.Name = "_tpOrthodonticBase";
            this._tpOrthodonticBase.Padding = new System.Windows.Forms.Padding(3);
            this._tpOrthodonticBase.Size = new System.Drawing.Size(411, 1450);
            this._tpOrthodonticBase.TabIndex = 4;
            this._tpOrthodonticBase.Text = "矯正設定";
            // _tplOrthodontic
            this._tplOrthodontic.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this._tplOrthodontic.ColumnCount = 3;
            this._tplOrthodontic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this._tplOrthodontic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this._tplOrthodontic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 205F));
            this._tplOrthodontic.Controls.Add(this._btnOrthodonticStartDate, 1, 1);
            this._tplOrthodontic.Controls.Add(this._lOrthodonticFirstDate, 0, 0);
            this._tplOrthodontic.Controls.Add(this._lOrthodonticFirstDateValue, 2, 0);
            this._tplOrthodontic.Controls.Add(this._btnOrthodonticFirstDate, 1, 0);
            this._tplOrthodontic.Controls.Add(this._lOrthodonticStartDate, 0, 1);
            this._tplOrthodontic.Controls.Add(this._lOrthodonticStartDateValue, 2, 1);
            this._tplOrthodontic.Controls.Add(this._lDynamicTreatmentStartDate, 0, 3);
            this._tplOrthodontic.Controls.Add(this._lOrthodonticPrevDate, 0, 2);
            this._tplOrthodontic.Controls.Add(this._btnDynamicTreatmentStartDate, 1, 3);
            this._tplOrthodontic.Controls.Add(this._btnOrthodonticPrevDate, 1, 2);
            this._tplOrthodontic.Controls.Add(this._lDynamicTreatmentStartDateValue, 2, 3);
            this._tplOrthodontic.Controls.Add(this._lOrthodonticPrevDateValue, 2, 2);
            this._tplOrthodontic.Dock = System.Windows.Forms.DockStyle.Top;
            this._tplOrthodontic.Location = new System.Drawing.Point(3, 574);
            this._tplOrthodontic.Name = "_tplOrthodontic";
            this._tplOrthodontic.Padding = new System.Windows.Forms.Padding(3);
            this._tplOrthodontic.RowCount = 4;
            this._tplOrthodontic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tplOrthodontic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tplOrthodontic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tplOrthodontic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tplOrthodontic.Size = new System.Drawing.Size(405, 115);
            this._tplOrthodontic.TabIndex = 4;
            // _btnOrthodonticStartDate
            this._btnOrthodonticStartDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this._btnOrthodonticStartDate.Location = new System.Drawing.Point(118, 34);
            this._btnOrthodonticStartDate.Name = "_btnOrthodonticStartDate";
            this._btnOrthodonticStartDate.Size = new System.Drawing.Size(37, 20);
            this._btnOrthodonticStartDate.TabIndex = 4;
            this._btnOrthodonticStartDate.Text = "変更";
            this._btnOrthodonticStartDate.UseVisualStyleBackColor = true;
            this._btnOrthodonticStartDate.Click += new System.EventHandler(this._btnOrthodonticStartDate_Click);
            // _lOrthodonticFirstDate
            this._lOrthodonticFirstDate.AutoSize = true;
            this._lOrthodonticFirstDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lOrthodonticFirstDate.Location = new System.Drawing.Point(7, 4);
            this._lOrthodonticFirstDate.Name = "_lOrthodonticFirstDate";
            this._lOrthodonticFirstDate.Size = new System.Drawing.Size(104, 26);
            this._lOrthodonticFirstDate.TabIndex = 0;
            this._lOrthodonticFirstDate.Text = "診療開始日";
            this._lOrthodonticFirstDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._tip.SetToolTip(this._lOrthodonticFirstDate, "レセプトに印刷される開始日です。最後に初診料を算定した日付になります。\r\n初診料の登録" +
        "が無い場合は変更ボタンで変更できます。");
            // _lOrthodonticFirstDateValue
            this._lOrthodonticFirstDateValue.AutoSize = true;
            this._lOrthodonticFirstDateValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lOrthodonticFirstDateValue.Location = new System.Drawing.Point(162, 4);
            this._lOrthodonticFirstDateValue.Name = "_lOrthodonticFirstDateValue";
            this._lOrthodonticFirstDateValue.Size = new System.Drawing.Size(236, 26);
            this._lOrthodonticFirstDateValue.TabIndex = 2;
            this._lOrthodonticFirstDateValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // _btnOrthodonticFirstDate
            this._btnOrthodonticFirstDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this._btnOrthodonticFirstDate.Location = new System.Drawing.Point(118, 7);
            this._btnOrthodonticFirstDate.Name = "_btnOrthodonticFirstDate";
            this._btnOrthodonticFirstDate.Size = new System.Drawing.Size(37, 20);
            this._btnOrthodonticFirstDate.TabIndex = 1;
            this._btnOrthodonticFirstDate.Text = "変更";
            this._btnOrthodonticFirstDate.UseVisualStyleBackColor = true;
            this._btnOrthodonticFirstDate.Click += new System.EventHandler(this._btnOrthodonticFirstDate_Click);
            // _lOrthodonticStartDate
            this._lOrthodonticStartDate.AutoSize = true;
            this._lOrthodonticStartDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lOrthodonticStartDate.Location = new System.Drawing.Point(7, 31);
            this._lOrthodonticStartDate.Name = "_lOrthodonticStartDate";
            this._lOrthodonticStartDate.Size = new System.Drawing.Size(104, 26);
            this._lOrthodonticStartDate.TabIndex = 3;
            this._lOrthodonticStartDate.Text = "診断料初回算定日";
            this._lOrthodonticStartDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._tip.SetToolTip(this._lOrthodonticStartDate, "レセプトに印刷する歯科矯正診断料または顎口腔機能診断料の初回算定日です。");
            // _lOrthodonticStartDateValue
            this._lOrthodonticStartDateValue.AutoSize = true;
            this._lOrthodonticStartDateValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lOrthodonticStartDateValue.Location = new System.Drawing.Point(162, 31);
            this._lOrthodonticStartDateValue.Name = "_lOrthodonticStartDateValue";
            this._lOrthodonticStartDateValue.Size = new System.Drawing.Size(236, 26);
            this._lOrthodonticStartDateValue.TabIndex = 5;
            this._lOrthodonticStartDateValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // _lDynamicTreatmentStartDate
            this._lDynamicTreatmentStartDate.AutoSize = true;
            this._lDynamicTreatmentStartDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lDynamicTreatmentStartDate.Location = new System.Drawing.Point(7, 85);
            this._lDynamicTreatmentStartDate.Name = "_lDynamicTreatmentStartDate";
            this._lDynamicTreatmentStartDate.Size = new System.Drawing.Size(104, 26);
            this._lDynamicTreatmentStartDate.TabIndex = 9;
            this._lDynamicTreatmentStartDate.Text = "動的処置開始日";
            this._lDynamicTreatmentStartDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._tip.SetToolTip(this._lDynamicTreatmentStartDate, "レセプトに印刷する動的処置開始日またはマルチブラケット開始日です。");
            // _lOrthodonticPrevDate
            this._lOrthodonticPrevDate.AutoSize = true;
            this._lOrthodonticPrevDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lOrthodonticPrevDate.Location = new System.Drawing.Point(7, 58);
            this._lOrthodonticPrevDate.Name = "_lOrthodonticPrevDate";
            this._lOrthodonticPrevDate.Size = new System.Drawing.Size(104, 26);
            this._lOrthodonticPrevDate.TabIndex = 6;
            this._lOrthodonticPrevDate.Text = "診断料前回算定日";
            this._lOrthodonticPrevDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._tip.SetToolTip(this._lOrthodonticPrevDate, "レセプトに印刷する前回の歯科矯正診断料または顎口腔機能診断料算定日です。");
            // _btnDynamicTreatmentStartDate
            this._btnDynamicTreatmentStartDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this._btnDynamicTreatmentStartDate.Location = new System.Drawing.Point(118, 88);
            this._btnDynamicTreatmentStartDate.Name = "_btnDynamicTreatmentStartDate";
            this._btnDynamicTreatmentStartDate.Size = new System.Drawing.Size(37, 20);
            this._btnDynamicTreatmentStartDate.TabIndex = 10;
            this._btnDynamicTreatmentStartDate.Text = "変更";
            this._btnDynamicTreatmentStartDate.UseVisualStyleBackColor = true;
            this._btnDynamicTreatmentStartDate.Click += new System.EventHandler(this._btnDynamicTreatmentStartDate_Click);
            // _btnOrthodonticPrevDate
            this._btnOrthodonticPrevDate.Location = new System.Drawing.Point(118, 61);
            this._btnOrthodonticPrevDate.Name = "_btnOrthodonticPrevDate";
            this._btnOrthodonticPrevDate.Size = new System.Drawing.Size(37, 20);
            this._btnOrthodonticPrevDate.TabIndex = 7;
            this._btnOrthodonticPrevDate.Text = "変更";
            this._btnOrthodonticPrevDate.UseVisualStyleBackColor = true;
            this._btnOrthodonticPrevDate.Click += new System.EventHandler(this._btnOrthodonticPrevDate_Click);
            // _lDynamicTreatmentStartDateValue
            this._lDynamicTreatmentStartDateValue.AutoSize = true;
            this._lDynamicTreatmentStartDateValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lDynamicTreatmentStartDateValue.Location = new System.Drawing.Point(162, 85);
            this._lDynamicTreatmentStartDateValue.Name = "_lDynamicTreatmentStartDateValue";
            this._lDynamicTreatmentStartDateValue.Size = new System.Drawing.Size(236, 26);
            this._lDynamicTreatmentStartDateValue.TabIndex = 11;
            this._lDynamicTreatmentStartDateValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // _lOrthodonticPrevDateValue
            this._lOrthodonticPrevDateValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lOrthodonticPrevDateValue.Location = new System.Drawing.Point(162, 58);
            this._lOrthodonticPrevDateValue.Name = "_lOrthodonticPrevDateValue";
            this._lOrthodonticPrevDateValue.Size = new System.Drawing.Size(236, 26);
            this._lOrthodonticPrevDateValue.TabIndex = 8;
            this._lOrthodonticPrevDateValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // _gbDiagnosis
            this._gbDiagnosis.Controls.Add(this._rbDiagnosis2);
            this._gbDiagnosis.Controls.Add(this._rbDiagnosis1);
            this._gbDiagnosis.Dock = System.Windows.Forms.DockStyle.Top;
            this._gbDiagnosis.Location = new System.Drawing.Point(3, 529);
            this._gbDiagnosis.Name = "_gbDiagnosis";
            this._gbDiagnosis.Size = new System.Drawing.Size(405, 45);
            this._gbDiagnosis.TabIndex = 0;
            this._gbDiagnosis.TabStop = false;
            this._gbDiagnosis.Text = "診断料";
            // _rbDiagnosis2
            this._rbDiagnosis2.AutoSize = true;
            this._rbDiagnosis2.Location = new System.Drawing.Point(122, 18);
            this._rbDiagnosis2.Name = "_rbDiagnosis2";
            this._rbDiagnosis2.Size = new System.Drawing.Size(119, 16);
            this._rbDiagnosis2.TabIndex = 1;
            this._rbDiagnosis2.Text = "顎口腔機能診断料";
            this._rbDiagnosis2.UseVisualStyleBackColor = true;
            this._rbDiagnosis2.CheckedChanged += new System.EventHandler(this._rbDiagnosis_CheckedChanged);
            // _rbDiagnosis1
            this._rbDiagnosis1.AutoSize = true;
            this._rbDiagnosis1.Checked = true;
            this._rbDiagnosis1.Location = new System.Drawing.Point(9, 18);
            this._rbDiagnosis1.Name = "_rbDiagnosis1";
            this._rbDiagnosis1.Size = new System.Drawing.Size(107, 16);
            this._rbDiagnosis1.TabIndex = 0;
            this._rbDiagnosis1.TabStop = true;
            this._rbDiagnosis1.Text = "歯科矯正診断料";
            this._rbDiagnosis1.UseVisualStyleBackColor = true;
            this._rbDiagnosis1.CheckedChanged += new System.EventHandler(this._rbDiagnosis_CheckedChanged);
            // _otsOrthodonticsAppliance
            this._otsOrthodonticsAppliance.Dock = System.Windows.Forms.DockStyle.Top;
            this._otsOrthodonticsAppliance.Location = new System.Drawing.Point(3, 341);
            this._otsOrthodonticsAppliance.Name = "_otsOrthodonticsAppliance";
            this._otsOrthodonticsAppliance.Series = true;
            this._otsOrthodonticsAppliance.Size = new System.Drawing.Size(405, 188);
            this._otsOrthodonticsAppliance.TabIndex = 3;
            this._otsOrthodonticsAppliance.Title = "装置装着部位";
            // _otsOrthodonticsDiagnosis
            this._otsOrthodonticsDiagnosis.Dock = System.Windows.Forms.DockStyle.Top;
            this._otsOrthodonticsDiagnosis.Location = new System.Drawing.Point(3, 153);
            this._otsOrthodonticsDiagnosis.Name = "_otsOrthodonticsDiagnosis";
            this._otsOrthodonticsDiagnosis.Series = true;
            this._otsOrthodonticsDiagnosis.Size = new System.Drawing.Size(405, 188);
            this._otsOrthodonticsDiagnosis.TabIndex = 2;
            this._otsOrthodonticsDiagnosis.Title = "診断部位";
            // _ods
            this._ods.Dock = System.Windows.Forms.DockStyle.Top;
            this._ods.Location = new System.Drawing.Point(3, 3);
            this._ods.Name = "_ods";
            this._ods.Size = new System.Drawing.Size(405, 150);
            this._ods.TabIndex = 1;
            // _tpComment
            this._tpComment.BackColor = System.Drawing.SystemColors.Control;
            this._tpComment.Controls.Add(this._btnDeassginComment);
            this._tpComment.Controls.Add(this._btnCommentUndo);
            this._tpComment.Controls.Add(this._btnOverrideComment);
            this._tpComment.Controls.Add(this._cbPrintSummary);
            this._tpComment.Controls.Add(this._tbComment);
            this._tpComment.Controls.Add(this._btnCommentTeeth);
            this._tpComment.Controls.Add(this._cbComment);
            this._tpComment.Controls.Add(this._lvComment);
            this._tpComment.Controls.Add(this._tvComment);
            this._tpComment.Location = new System.Drawing.Point(4, 22);
            this._tpComment.Name = "_tpComment";
            this._tpComment.Size = new System.Drawing.Size(411, 1450);
            this._tpComment.TabIndex = 5;
            this._tpComment.Text = "コメント";
            // _btnDeassginComment
            this._btnDeassginComment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnDeassginComment.AutoSize = true;
            this._btnDeassginComment.Location = new System.Drawing.Point(282, 537);
            this._btnDeassginComment.Name = "_btnDeassginComment";
            this._btnDeassginComment.Size = new System.Drawing.Size(126, 22);
            this._btnDeassginComment.TabIndex = 9;
            this._btnDeassginComment.Text = "デフォルトコメントの解除";
            this._btnDeassginComment.UseVisualStyleBackColor = true;
            this._btnDeassginComment.Click += new System.EventHandler(this._btnDeassginComment_Click);
            // _btnCommentUndo
            this._btnCommentUndo.AutoSize = true;
            this._btnCommentUndo.Location = new System.Drawing.Point(3, 537);
            this._btnCommentUndo.Name = "_btnCommentUndo";
            this._btnCommentUndo.Size = new System.Drawing.Size(117, 22);
            this._btnCommentUndo.TabIndex = 8;
            this._btnCommentUndo.Text = "元のコメントに戻す";
            this._btnCommentUndo.UseVisualStyleBackColor = true;
            this._btnCommentUndo.Click += new System.EventHandler(this._btnCommentUndo_Click);
            // _btnOverrideComment
            this._btnOverrideComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOverrideComment.Location = new System.Drawing.Point(3, 472);
            this._btnOverrideComment.Name = "_btnOverrideComment";
            this._btnOverrideComment.Size = new System.Drawing.Size(405, 59);
            this._btnOverrideComment.TabIndex = 7;
            this._btnOverrideComment.UseVisualStyleBackColor = true;
            this._btnOverrideComment.Click += new System.EventHandler(this._btnOverrideComment_Click);
            // _cbPrintSummary
            this._cbPrintSummary.AutoSize = true;
            this._cbPrintSummary.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbPrintSummary.Location = new System.Drawing.Point(124, 349);
            this._cbPrintSummary.Name = "_cbPrintSummary";
            this._cbPrintSummary.Size = new System.Drawing.Size(164, 17);
            this._cbPrintSummary.TabIndex = 4;
            this._cbPrintSummary.Text = "レセプトの摘要欄に印刷する";
            this._cbPrintSummary.CheckedChanged += new System.EventHandler(this._cbPrintSummary_CheckedChanged);
            // _tbComment
            this._tbComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbComment.HideSelection = false;
            this._tbComment.ImeMode = System.Windows.Forms.ImeMode.On;
            this._tbComment.Location = new System.Drawing.Point(3, 376);
            this._tbComment.Multiline = true;
            this._tbComment.Name = "_tbComment";
            this._tbComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._tbComment.Size = new System.Drawing.Size(405, 92);
            this._tbComment.TabIndex = 5;
            this._tbComment.TextChanged += new System.EventHandler(this._tbComment_TextChanged);
            this._tbComment.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tbComment_KeyDown);
            // _btnCommentTeeth
            this._btnCommentTeeth.AutoSize = true;
            this._btnCommentTeeth.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCommentTeeth.Location = new System.Drawing.Point(6, 343);
            this._btnCommentTeeth.Name = "_btnCommentTeeth";
            this._btnCommentTeeth.Size = new System.Drawing.Size(88, 27);
            this._btnCommentTeeth.TabIndex = 3;
            this._btnCommentTeeth.Text = "部位入力...";
            this._btnCommentTeeth.Click += new System.EventHandler(this._btnCommentTeeth_Click);
            // _cbComment
            this._cbComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._cbComment.Location = new System.Drawing.Point(3, 270);
            this._cbComment.Name = "_cbComment";
            this._cbComment.Size = new System.Drawing.Size(405, 70);
            this._cbComment.TabIndex = 2;
            // _lvComment
            this._lvComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lvComment.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this._lvComment.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvComment.HideSelection = false;
            this._lvComment.Location = new System.Drawing.Point(3, 131);
            this._lvComment.MultiSelect = false;
            this._lvComment.Name = "_lvComment";
            this._lvComment.Size = new System.Drawing.Size(405, 133);
            this._lvComment.TabIndex = 1;
            this._lvComment.UseCompatibleStateImageBehavior = false;
            this._lvComment.View = System.Windows.Forms.View.Details;
            this._lvComment.SelectedIndexChanged += new System.EventHandler(this._lvComment_SelectedIndexChanged);
            // columnHeader1
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 450;
            // _tvComment
            this._tvComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tvComment.HideSelection = false;
            this._tvComment.Location = new System.Drawing.Point(3, 3);
            this._tvComment.Name = "_tvComment";
            this._tvComment.Size = new System.Drawing.Size(405, 122);
            this._tvComment.TabIndex = 0;
            this._tvComment.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._tvComment_AfterSelect);
            // _tip
            this._tip.IsBalloon = true;
            // OperationCenter
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.Controls.Add(this._tc);
            this.Controls.Add(this._paDate);
            this.Name = "OperationCenter";
            this.Size = new System.Drawing.Size(419, 1500);
            this._paDate.ResumeLayout(false);
            this._tc.ResumeLayout(false);
            this._tpBasic.ResumeLayout(false);
            this._tpBasic.PerformLayout();
            this._tsBasic.ResumeLayout(false);
            this._tsBasic.PerformLayout();
            this._tlpHouseCall.ResumeLayout(false);
            this._tlpHouseCall.PerformLayout();
            this._flp.ResumeLayout(false);
            this._flp.PerformLayout();
            this._flp1.ResumeLayout(false);
            this._tlpCureDate.ResumeLayout(false);
            this._tlpCureDate.PerformLayout();
            this._tpNormal.ResumeLayout(false);
            this._gbTreatment.ResumeLayout(false);
            this._gbTreatment.PerformLayout();
            this._tsNormal.ResumeLayout(false);
            this._tsNormal.PerformLayout();
            this._gbHistory.ResumeLayout(false);
            this._paRight.ResumeLayout(false);
            this._paRight.PerformLayout();
            this._tpP.ResumeLayout(false);
            this._gbPTreatment.ResumeLayout(false);
            this._gbPTreatment.PerformLayout();
            this._tpOrthodontic.ResumeLayout(false);
            this._gbo.ResumeLayout(false);
            this._gbo.PerformLayout();
            this._gbOrthodnticsAppliance.ResumeLayout(false);
            this._gbProgress.ResumeLayout(false);
            this._gbOrthodonticsDiagnosis.ResumeLayout(false);
            this._gbToothNumber.ResumeLayout(false);
            this._flpOrthodonticsTeeth.ResumeLayout(false);
            this._flpOrthodonticsTeeth.PerformLayout();
            this._tpOrthodonticBase.ResumeLayout(false);
            this._tplOrthodontic.ResumeLayout(false);
            this._tplOrthodontic.PerformLayout();
            this._gbDiagnosis.ResumeLayout(false);
            this._gbDiagnosis.PerformLayout();
            this._tpComment.ResumeLayout(false);
            this._tpComment.PerformLayout();
            this.ResumeLayout(false);

        }
    }

}
