using System.Diagnostics;
using System.Windows.Forms;

namespace GarreRen.AllaRa {
    partial class FrameForm {
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(FrameForm));
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this._tsc = new System.Windows.Forms.ToolStripContainer();
            this._tc = new System.Windows.Forms.TabControl();
            this._tp1 = new System.Windows.Forms.TabPage();
            this._pp = new ProfilePane();
            this._tp2 = new System.Windows.Forms.TabPage();
            this._kv = new KarteView();
            this._ms = new System.Windows.Forms.MenuStrip();
            this._tsmiFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiNew = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiLoad = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiSaveOnly = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiQuitEdit = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDeleteProfile = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiSaveAsDebugData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiImportFromCsv = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiExportToCsv = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiPrintRezept = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiPrintNo1Karte = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiPrintNo2Karte = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiAddInsuranceCertificate = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDeleteInsuranceCertificate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiEditOralInformation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiEditDiseaseStatus = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditReason = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiPrintRezeptSetting = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditRezeptSpecialComment = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiExcludeUnset = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiFindPatient = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiRecall = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiReceiptOnly = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiViewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiActivateKarte1 = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiActivateKarte2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiPaneSettings = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiShowLineNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiShowProsthesisManageTeeth = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiBookMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiBalanceSheetMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDailyBalanceSheet = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiMonthlyBalanceSheet = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDentistSheet = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiStaticsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiAreaStatics = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiAgeStatics = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiUncollectList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiCheck = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiUnset = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiPrintSummaryMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiPrepareRezept = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiBatchPrintRezept = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiPreviewRezept = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiPrintInsuranceSummary = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiToolMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiMedicineMaster = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiPrintTreatmentMaster = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDiseaseMaster = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiUserDefineDiseaseGroupMaster = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiCommentMasterMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiCommentMaster = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiCommentPlaceHolder = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditActivityDisplayOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiEditIS = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditOfficeInfo = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditScreenColor = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiPrintKarteSetting = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiSettingsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiTaxSettings = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiChangeAdminPassword = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiOption = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiActivitiySetting = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiExclusiveSetting = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditCheckTable = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiWelcomeWizard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiLicense = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiUpdateEagle = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiExternalProgramSettings = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDevelopmentMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditTreatmentMaster = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditDiseaseMaster = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditActivityMaster = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiCureDescriptionMaster = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDiseaseGroupMaster = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditFollowCompanion = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditChangeCompanion = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiEditVariousMaster = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiSystemTimerSetting = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiGenerateActivityList = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDebug = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiDecryptDebugFile = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiHelpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiHomePage = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiSep = new System.Windows.Forms.ToolStripSeparator();
            this._tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this._tsMain = new System.Windows.Forms.ToolStrip();
            this._tsbCreatePatient = new System.Windows.Forms.ToolStripButton();
            this._tsbSearch = new System.Windows.Forms.ToolStripButton();
            this._tss3 = new System.Windows.Forms.ToolStripSeparator();
            this._tsbSave = new System.Windows.Forms.ToolStripButton();
            this._tsbCancel = new System.Windows.Forms.ToolStripButton();
            this._tss1 = new System.Windows.Forms.ToolStripSeparator();
            this._tsbAddCertificate = new System.Windows.Forms.ToolStripButton();
            this._tss9 = new System.Windows.Forms.ToolStripSeparator();
            this._tsbMedicine = new System.Windows.Forms.ToolStripButton();
            this._tsbPrescription = new System.Windows.Forms.ToolStripButton();
            this._tssMedicine = new System.Windows.Forms.ToolStripSeparator();
            this._tsddbPrintMenu = new System.Windows.Forms.ToolStripDropDownButton();
            this._tsmiPrintReceipt = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiPrintKarte = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiPrintMedicineDocument = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiPrintRezeptCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._tsPatientManager = new System.Windows.Forms.ToolStrip();
            this._tsbNewPatient = new System.Windows.Forms.ToolStripLabel();
            this._tscbPatientCodeNumber = new System.Windows.Forms.ToolStripComboBox();
            this._tslPatientName = new System.Windows.Forms.ToolStripLabel();
            this._tslAge = new System.Windows.Forms.ToolStripLabel();
            this._tsl1 = new System.Windows.Forms.ToolStripLabel();
            this._tslInsuraceType = new System.Windows.Forms.ToolStripLabel();
            this._tslDiseaseStatus = new System.Windows.Forms.ToolStripLabel();
            this._tslExludeUnset = new System.Windows.Forms.ToolStripLabel();
            this._tss2 = new System.Windows.Forms.ToolStripSeparator();
            this._tslLicense = new System.Windows.Forms.ToolStripLabel();
            this._tsc.ContentPanel.SuspendLayout();
            this._tsc.TopToolStripPanel.SuspendLayout();
            this._tsc.SuspendLayout();
            this._tc.SuspendLayout();
            this._tp1.SuspendLayout();
            this._tp2.SuspendLayout();
            this._ms.SuspendLayout();
            this._tsMain.SuspendLayout();
            this._tsPatientManager.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(247, 6);
            // 
            // _tsc
            // 
            // 
            // _tsc.ContentPanel
            // 
            this._tsc.ContentPanel.Controls.Add(this._tc);
            this._tsc.ContentPanel.Size = new System.Drawing.Size(1008, 682);
            this._tsc.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tsc.Location = new System.Drawing.Point(0, 0);
            this._tsc.Name = "_tsc";
            this._tsc.Size = new System.Drawing.Size(1008, 763);
            this._tsc.TabIndex = 16;
            this._tsc.Text = "toolStripContainer1";
            // 
            // _tsc.TopToolStripPanel
            // 
            this._tsc.TopToolStripPanel.Controls.Add(this._ms);
            this._tsc.TopToolStripPanel.Controls.Add(this._tsMain);
            this._tsc.TopToolStripPanel.Controls.Add(this._tsPatientManager);
            // 
            // _tc
            // 
            this._tc.Controls.Add(this._tp1);
            this._tc.Controls.Add(this._tp2);
            this._tc.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tc.Location = new System.Drawing.Point(0, 0);
            this._tc.Multiline = true;
            this._tc.Name = "_tc";
            this._tc.SelectedIndex = 0;
            this._tc.Size = new System.Drawing.Size(1008, 682);
            this._tc.TabIndex = 0;
            this._tc.SelectedIndexChanged += new System.EventHandler(this._tc_SelectedIndexChanged);
            // 
            // _tp1
            // 
            this._tp1.BackColor = System.Drawing.SystemColors.Control;
            this._tp1.Controls.Add(this._pp);
            this._tp1.Location = new System.Drawing.Point(4, 22);
            this._tp1.Name = "_tp1";
            this._tp1.Padding = new System.Windows.Forms.Padding(3);
            this._tp1.Size = new System.Drawing.Size(1000, 656);
            this._tp1.TabIndex = 0;
            this._tp1.Text = "1号カルテ";
            // 
            // _pp
            // 
            this._pp.AutoScroll = true;
            this._pp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pp.Location = new System.Drawing.Point(3, 3);
            this._pp.Name = "_pp";
            this._pp.Size = new System.Drawing.Size(994, 650);
            this._pp.TabIndex = 15;
            // 
            // _tp2
            // 
            this._tp2.Controls.Add(this._kv);
            this._tp2.Location = new System.Drawing.Point(4, 22);
            this._tp2.Name = "_tp2";
            this._tp2.Padding = new System.Windows.Forms.Padding(3);
            this._tp2.Size = new System.Drawing.Size(192, 74);
            this._tp2.TabIndex = 1;
            this._tp2.Text = "2号カルテ";
            this._tp2.UseVisualStyleBackColor = true;
            // 
            // _kv
            // 
            this._kv.AlphabetFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular,
                                                            System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._kv.BackColor = System.Drawing.SystemColors.Window;
            this._kv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._kv.ForeColor = System.Drawing.SystemColors.WindowText;
            this._kv.Location = new System.Drawing.Point(3, 3);
            this._kv.Name = "_kv";
            this._kv.PatientCount = 0;
            this._kv.RegionFont = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular,
                                                          System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this._kv.Size = new System.Drawing.Size(186, 68);
            this._kv.TabIndex = 14;
            // 
            // _ms
            // 
            this._ms.Dock = System.Windows.Forms.DockStyle.None;
            this._ms.GripMargin = new System.Windows.Forms.Padding(2);
            this._ms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                  this._tsmiFileMenu,
                                                                                  this._tsmiEditMenu,
                                                                                  this._tsmiViewMenu,
                                                                                  this._tsmiBookMenu,
                                                                                  this._tsmiToolMenu,
                                                                                  this._tsmiDevelopmentMenu,
                                                                                  this._tsmiHelpMenu
                                                                              });
            this._ms.Location = new System.Drawing.Point(0, 0);
            this._ms.Name = "_ms";
            this._ms.Padding = new System.Windows.Forms.Padding(0, 0, 1, 2);
            this._ms.Size = new System.Drawing.Size(1008, 24);
            this._ms.TabIndex = 11;
            this._ms.Text = "menuStrip1";
            // 
            // _tsmiFileMenu
            // 
            this._tsmiFileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                   this._tsmiNew,
                                                                                                   this._tsmiLoad,
                                                                                                   this._tsmiSave,
                                                                                                   this._tsmiSaveOnly,
                                                                                                   this._tsmiQuitEdit,
                                                                                                   this._tsmiDeleteProfile,
                                                                                                   this._tsmiCopy,
                                                                                                   this._tsmiSaveAsDebugData,
                                                                                                   this.toolStripMenuItem7,
                                                                                                   this._tsmiImportFromCsv,
                                                                                                   this._tsmiExportToCsv,
                                                                                                   this.toolStripSeparator1,
                                                                                                   this._tsmiPrintRezept,
                                                                                                   this._tsmiPrintNo1Karte,
                                                                                                   this._tsmiPrintNo2Karte,
                                                                                                   this.toolStripSeparator3,
                                                                                                   this._tsmiExit
                                                                                               });
            this._tsmiFileMenu.Name = "_tsmiFileMenu";
            this._tsmiFileMenu.Size = new System.Drawing.Size(85, 22);
            this._tsmiFileMenu.Text = "ファイル(&F)";
            this._tsmiFileMenu.DropDownOpening += new System.EventHandler(this._tsmiFileMenu_DropDownOpening);
            // 
            // _tsmiNew
            // 
            this._tsmiNew.Image = global::GarreRen.AllaRa.Properties.Resources.Users_21;
            this._tsmiNew.Name = "_tsmiNew";
            this._tsmiNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N |
                                                                       System.Windows.Forms.Keys.Control)));
            this._tsmiNew.Size = new System.Drawing.Size(263, 22);
            this._tsmiNew.Text = "新規登録(&N)";
            this._tsmiNew.Click += new System.EventHandler(this._tsmiNew_Click);
            // 
            // _tsmiLoad
            // 
            this._tsmiLoad.Name = "_tsmiLoad";
            this._tsmiLoad.Size = new System.Drawing.Size(263, 22);
            this._tsmiLoad.Text = "患者呼出(&L)";
            this._tsmiLoad.Click += new System.EventHandler(this._tsmiLoad_Click);
            // 
            // _tsmiSave
            // 
            this._tsmiSave.Image = global::GarreRen.AllaRa.Properties.Resources.save_48x481;
            this._tsmiSave.Name = "_tsmiSave";
            this._tsmiSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A |
                                                                        System.Windows.Forms.Keys.Control)));
            this._tsmiSave.Size = new System.Drawing.Size(263, 22);
            this._tsmiSave.Text = "患者更新(&A)";
            this._tsmiSave.Click += new System.EventHandler(this._tsmiSave_Click);
            // 
            // _tsmiSaveOnly
            // 
            this._tsmiSaveOnly.Name = "_tsmiSaveOnly";
            this._tsmiSaveOnly.ShortcutKeyDisplayString = "";
            this._tsmiSaveOnly.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S |
                                                                            System.Windows.Forms.Keys.Control)));
            this._tsmiSaveOnly.Size = new System.Drawing.Size(263, 22);
            this._tsmiSaveOnly.Text = "患者上書き保存(&S)";
            this._tsmiSaveOnly.Click += new System.EventHandler(this._tsmiSaveOnly_Click);
            // 
            // _tsmiQuitEdit
            // 
            this._tsmiQuitEdit.Image = global::GarreRen.AllaRa.Properties.Resources.cancel1;
            this._tsmiQuitEdit.Name = "_tsmiQuitEdit";
            this._tsmiQuitEdit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.U |
                                                                            System.Windows.Forms.Keys.Control)));
            this._tsmiQuitEdit.Size = new System.Drawing.Size(263, 22);
            this._tsmiQuitEdit.Text = "患者編集の取り消し(&U)...";
            this._tsmiQuitEdit.Click += new System.EventHandler(this._tsmiQuitEdit_Click);
            // 
            // _tsmiDeleteProfile
            // 
            this._tsmiDeleteProfile.Name = "_tsmiDeleteProfile";
            this._tsmiDeleteProfile.Size = new System.Drawing.Size(263, 22);
            this._tsmiDeleteProfile.Text = "患者削除(&D)...";
            this._tsmiDeleteProfile.Click += new System.EventHandler(this._tsmiDeleteProfile_Click);
            // 
            // _tsmiCopy
            // 
            this._tsmiCopy.Name = "_tsmiCopy";
            this._tsmiCopy.Size = new System.Drawing.Size(263, 22);
            this._tsmiCopy.Text = "プロファイルのコピー(&C)...";
            this._tsmiCopy.Click += new System.EventHandler(this._tsmiCopy_Click);
            // 
            // _tsmiSaveAsDebugData
            // 
            this._tsmiSaveAsDebugData.Name = "_tsmiSaveAsDebugData";
            this._tsmiSaveAsDebugData.Size = new System.Drawing.Size(263, 22);
            this._tsmiSaveAsDebugData.Text = "送信用患者データの作成(&B)...";
            this._tsmiSaveAsDebugData.Click += new System.EventHandler(this._tsmiSaveAsDebugData_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(260, 6);
            // 
            // _tsmiImportFromCsv
            // 
            this._tsmiImportFromCsv.Name = "_tsmiImportFromCsv";
            this._tsmiImportFromCsv.Size = new System.Drawing.Size(263, 22);
            this._tsmiImportFromCsv.Text = "CSV からインポート(&I)...";
            this._tsmiImportFromCsv.Click += new System.EventHandler(this._tsmiImportFromCsv_Click);
            // 
            // _tsmiExportToCsv
            // 
            this._tsmiExportToCsv.Name = "_tsmiExportToCsv";
            this._tsmiExportToCsv.Size = new System.Drawing.Size(263, 22);
            this._tsmiExportToCsv.Text = "CSV にエクスポート(&E)...";
            this._tsmiExportToCsv.Click += new System.EventHandler(this._tsmiSaveAsCsv_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(260, 6);
            // 
            // _tsmiPrintRezept
            // 
            this._tsmiPrintRezept.Name = "_tsmiPrintRezept";
            this._tsmiPrintRezept.Size = new System.Drawing.Size(263, 22);
            this._tsmiPrintRezept.Text = "レセプト印刷(&P)...";
            this._tsmiPrintRezept.Click += new System.EventHandler(this._tsmiPrintRezept_Click);
            // 
            // _tsmiPrintNo1Karte
            // 
            this._tsmiPrintNo1Karte.Name = "_tsmiPrintNo1Karte";
            this._tsmiPrintNo1Karte.Size = new System.Drawing.Size(263, 22);
            this._tsmiPrintNo1Karte.Text = "&1号カルテ印刷...";
            this._tsmiPrintNo1Karte.Click += new System.EventHandler(this._tsmiPrintNo1Karte_Click);
            // 
            // _tsmiPrintNo2Karte
            // 
            this._tsmiPrintNo2Karte.Name = "_tsmiPrintNo2Karte";
            this._tsmiPrintNo2Karte.Size = new System.Drawing.Size(263, 22);
            this._tsmiPrintNo2Karte.Text = "&2号カルテ印刷...";
            this._tsmiPrintNo2Karte.Click += new System.EventHandler(this._tsmiPrintNo2Karte_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(260, 6);
            // 
            // _tsmiExit
            // 
            this._tsmiExit.Name = "_tsmiExit";
            this._tsmiExit.Size = new System.Drawing.Size(263, 22);
            this._tsmiExit.Text = "終了(&X)";
            this._tsmiExit.Click += new System.EventHandler(this._tsmiExit_Click);
            // 
            // _tsmiEditMenu
            // 
            this._tsmiEditMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                   this.
                                                                                                       _tsmiAddInsuranceCertificate,
                                                                                                   this.
                                                                                                       _tsmiDeleteInsuranceCertificate,
                                                                                                   this.
                                                                                                       toolStripSeparator4,
                                                                                                   this.
                                                                                                       _tsmiEditOralInformation,
                                                                                                   this.toolStripSeparator5,
                                                                                                   this._tsmiEditDiseaseStatus
                                                                                                   ,
                                                                                                   this._tsmiEditReason,
                                                                                                   this.
                                                                                                       _tsmiPrintRezeptSetting,
                                                                                                   this.
                                                                                                       _tsmiEditRezeptSpecialComment,
                                                                                                   this._tsmiExcludeUnset,
                                                                                                   this.toolStripMenuItem2,
                                                                                                   this._tsmiFindPatient,
                                                                                                   this._tsmiRecall,
                                                                                                   this.toolStripMenuItem9,
                                                                                                   this._tsmiReceiptOnly
                                                                                               });
            this._tsmiEditMenu.Name = "_tsmiEditMenu";
            this._tsmiEditMenu.Size = new System.Drawing.Size(61, 22);
            this._tsmiEditMenu.Text = "編集(&E)";
            this._tsmiEditMenu.DropDownOpening += new System.EventHandler(this._tsmiEditMenu_DropDownOpening);
            // 
            // _tsmiAddInsuranceCertificate
            // 
            this._tsmiAddInsuranceCertificate.Image = global::GarreRen.AllaRa.Properties.Resources.add_file_48x48;
            this._tsmiAddInsuranceCertificate.Name = "_tsmiAddInsuranceCertificate";
            this._tsmiAddInsuranceCertificate.Size = new System.Drawing.Size(250, 22);
            this._tsmiAddInsuranceCertificate.Text = "保険証の追加(&C)...";
            this._tsmiAddInsuranceCertificate.Click += new System.EventHandler(this._tsmiAddInsuranceCertificate_Click);
            // 
            // _tsmiDeleteInsuranceCertificate
            // 
            this._tsmiDeleteInsuranceCertificate.Name = "_tsmiDeleteInsuranceCertificate";
            this._tsmiDeleteInsuranceCertificate.Size = new System.Drawing.Size(250, 22);
            this._tsmiDeleteInsuranceCertificate.Text = "保険証の削除(&D)...";
            this._tsmiDeleteInsuranceCertificate.Click += new System.EventHandler(this._tsmiDeleteInsuranceCertificate_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(247, 6);
            // 
            // _tsmiEditOralInformation
            // 
            this._tsmiEditOralInformation.Name = "_tsmiEditOralInformation";
            this._tsmiEditOralInformation.Size = new System.Drawing.Size(250, 22);
            this._tsmiEditOralInformation.Text = "口腔内情報設定(&O)...";
            this._tsmiEditOralInformation.Click += new System.EventHandler(this._tsmiEditOralInformation_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(247, 6);
            // 
            // _tsmiEditDiseaseStatus
            // 
            this._tsmiEditDiseaseStatus.Name = "_tsmiEditDiseaseStatus";
            this._tsmiEditDiseaseStatus.Size = new System.Drawing.Size(250, 22);
            this._tsmiEditDiseaseStatus.Text = "転帰設定(&I)...";
            this._tsmiEditDiseaseStatus.Click += new System.EventHandler(this._tsmiEditDiseaseStatus_Click);
            // 
            // _tsmiEditReason
            // 
            this._tsmiEditReason.Name = "_tsmiEditReason";
            this._tsmiEditReason.Size = new System.Drawing.Size(250, 22);
            this._tsmiEditReason.Text = "職務上の事由設定(&A)...";
            this._tsmiEditReason.Click += new System.EventHandler(this._tsmiEditReason_Click);
            // 
            // _tsmiPrintRezeptSetting
            // 
            this._tsmiPrintRezeptSetting.Name = "_tsmiPrintRezeptSetting";
            this._tsmiPrintRezeptSetting.Size = new System.Drawing.Size(250, 22);
            this._tsmiPrintRezeptSetting.Text = "レセプト印刷設定(&T)...";
            this._tsmiPrintRezeptSetting.Click += new System.EventHandler(this._tsmiPrintRezeptSetting_Click);
            // 
            // _tsmiEditRezeptSpecialComment
            // 
            this._tsmiEditRezeptSpecialComment.Name = "_tsmiEditRezeptSpecialComment";
            this._tsmiEditRezeptSpecialComment.Size = new System.Drawing.Size(250, 22);
            this._tsmiEditRezeptSpecialComment.Text = "レセプト特記事項・摘要欄(&S)...";
            this._tsmiEditRezeptSpecialComment.Click += new System.EventHandler(this._tsmiEditRezeptSpecialComment_Click);
            // 
            // _tsmiExcludeUnset
            // 
            this._tsmiExcludeUnset.Name = "_tsmiExcludeUnset";
            this._tsmiExcludeUnset.Size = new System.Drawing.Size(250, 22);
            this._tsmiExcludeUnset.Text = "未来院請求除外年月設定(&U)...";
            this._tsmiExcludeUnset.Click += new System.EventHandler(this._tsmiExcludeUnset_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(247, 6);
            // 
            // _tsmiFindPatient
            // 
            this._tsmiFindPatient.Image = global::GarreRen.AllaRa.Properties.Resources.Find_23;
            this._tsmiFindPatient.Name = "_tsmiFindPatient";
            this._tsmiFindPatient.Size = new System.Drawing.Size(250, 22);
            this._tsmiFindPatient.Text = "患者検索(&Q)...";
            this._tsmiFindPatient.Click += new System.EventHandler(this._tsmiFindPatient_Click);
            // 
            // _tsmiRecall
            // 
            this._tsmiRecall.Name = "_tsmiRecall";
            this._tsmiRecall.Size = new System.Drawing.Size(250, 22);
            this._tsmiRecall.Text = "リコール検索(&R)...";
            this._tsmiRecall.Click += new System.EventHandler(this._tsmiRecall_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(247, 6);
            // 
            // _tsmiReceiptOnly
            // 
            this._tsmiReceiptOnly.Name = "_tsmiReceiptOnly";
            this._tsmiReceiptOnly.Size = new System.Drawing.Size(250, 22);
            this._tsmiReceiptOnly.Text = "会計のみ追加(&E)...";
            this._tsmiReceiptOnly.Click += new System.EventHandler(this._tsmiReceiptOnly_Click);
            // 
            // _tsmiViewMenu
            // 
            this._tsmiViewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                   this._tsmiActivateKarte1,
                                                                                                   this._tsmiActivateKarte2,
                                                                                                   this.toolStripMenuItem10,
                                                                                                   this._tsmiPaneSettings,
                                                                                                   this._tsmiShowLineNumber,
                                                                                                   this.toolStripMenuItem8,
                                                                                                   this.
                                                                                                       _tsmiShowProsthesisManageTeeth
                                                                                               });
            this._tsmiViewMenu.Name = "_tsmiViewMenu";
            this._tsmiViewMenu.Size = new System.Drawing.Size(62, 22);
            this._tsmiViewMenu.Text = "表示(&V)";
            this._tsmiViewMenu.DropDownOpening += new System.EventHandler(this._tsmiViewMenu_DropDownOpening);
            // 
            // _tsmiActivateKarte1
            // 
            this._tsmiActivateKarte1.Name = "_tsmiActivateKarte1";
            this._tsmiActivateKarte1.Size = new System.Drawing.Size(321, 22);
            this._tsmiActivateKarte1.Text = "&1号カルテ";
            this._tsmiActivateKarte1.Click += new System.EventHandler(this._tsmiActivateKarte1_Click);
            // 
            // _tsmiActivateKarte2
            // 
            this._tsmiActivateKarte2.Name = "_tsmiActivateKarte2";
            this._tsmiActivateKarte2.Size = new System.Drawing.Size(321, 22);
            this._tsmiActivateKarte2.Text = "&2号カルテ";
            this._tsmiActivateKarte2.Click += new System.EventHandler(this._tsmiActivateKarte2_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(318, 6);
            // 
            // _tsmiPaneSettings
            // 
            this._tsmiPaneSettings.Name = "_tsmiPaneSettings";
            this._tsmiPaneSettings.Size = new System.Drawing.Size(321, 22);
            this._tsmiPaneSettings.Text = "2号カルテペインの設定(&S)...";
            this._tsmiPaneSettings.Visible = false;
            this._tsmiPaneSettings.Click += new System.EventHandler(this._tsmiPaneSettings_Click);
            // 
            // _tsmiShowLineNumber
            // 
            this._tsmiShowLineNumber.Name = "_tsmiShowLineNumber";
            this._tsmiShowLineNumber.Size = new System.Drawing.Size(321, 22);
            this._tsmiShowLineNumber.Text = "2号カルテで行番号を表示する(&L)";
            this._tsmiShowLineNumber.Click += new System.EventHandler(this._tsmiShowLineNumber_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(318, 6);
            // 
            // _tsmiShowProsthesisManageTeeth
            // 
            this._tsmiShowProsthesisManageTeeth.Name = "_tsmiShowProsthesisManageTeeth";
            this._tsmiShowProsthesisManageTeeth.Size = new System.Drawing.Size(321, 22);
            this._tsmiShowProsthesisManageTeeth.Text = "クラウン・ブリッジ維持管理部位の表示(&P)...";
            this._tsmiShowProsthesisManageTeeth.Click += new System.EventHandler(this._tsmiShowProsthesisManageTeeth_Click);
            // 
            // _tsmiBookMenu
            // 
            this._tsmiBookMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                   this.
                                                                                                       _tsmiBalanceSheetMenu,
                                                                                                   this.
                                                                                                       _tsmiStaticsMenu,
                                                                                                   this.
                                                                                                       _tsmiUncollectList,
                                                                                                   this.toolStripMenuItem3,
                                                                                                   this._tsmiCheck,
                                                                                                   this._tsmiUnset,
                                                                                                   this.
                                                                                                       _tsmiPrintSummaryMenu
                                                                                               });
            this._tsmiBookMenu.Name = "_tsmiBookMenu";
            this._tsmiBookMenu.Size = new System.Drawing.Size(62, 22);
            this._tsmiBookMenu.Text = "集計(&B)";
            this._tsmiBookMenu.DropDownOpening += new System.EventHandler(this._tsmiBookMenu_DropDownOpening);
            // 
            // _tsmiBalanceSheetMenu
            // 
            this._tsmiBalanceSheetMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                           this.
                                                                                                               _tsmiDailyBalanceSheet,
                                                                                                           this.
                                                                                                               _tsmiMonthlyBalanceSheet,
                                                                                                           this.
                                                                                                               _tsmiDentistSheet
                                                                                                       });
            this._tsmiBalanceSheetMenu.Name = "_tsmiBalanceSheetMenu";
            this._tsmiBalanceSheetMenu.Size = new System.Drawing.Size(251, 22);
            this._tsmiBalanceSheetMenu.Text = "集計表(&B)";
            this._tsmiBalanceSheetMenu.DropDownOpening += new System.EventHandler(this._tsmiBalanceSheetMenu_DropDownOpening);
            // 
            // _tsmiDailyBalanceSheet
            // 
            this._tsmiDailyBalanceSheet.Name = "_tsmiDailyBalanceSheet";
            this._tsmiDailyBalanceSheet.Size = new System.Drawing.Size(177, 22);
            this._tsmiDailyBalanceSheet.Text = "日次集計表(&D)...";
            this._tsmiDailyBalanceSheet.Click += new System.EventHandler(this._tsmiDailyBalanceSheet_Click);
            // 
            // _tsmiMonthlyBalanceSheet
            // 
            this._tsmiMonthlyBalanceSheet.Name = "_tsmiMonthlyBalanceSheet";
            this._tsmiMonthlyBalanceSheet.Size = new System.Drawing.Size(177, 22);
            this._tsmiMonthlyBalanceSheet.Text = "月次集計表(&M)...";
            this._tsmiMonthlyBalanceSheet.Click += new System.EventHandler(this._tsmiMonthlyBalanceSheet_Click);
            // 
            // _tsmiDentistSheet
            // 
            this._tsmiDentistSheet.Name = "_tsmiDentistSheet";
            this._tsmiDentistSheet.Size = new System.Drawing.Size(177, 22);
            this._tsmiDentistSheet.Text = "医師別集計表(&E)...";
            this._tsmiDentistSheet.Click += new System.EventHandler(this._tsmiDentistSheet_Click);
            // 
            // _tsmiStaticsMenu
            // 
            this._tsmiStaticsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                      this._tsmiAreaStatics,
                                                                                                      this._tsmiAgeStatics
                                                                                                  });
            this._tsmiStaticsMenu.Name = "_tsmiStaticsMenu";
            this._tsmiStaticsMenu.Size = new System.Drawing.Size(251, 22);
            this._tsmiStaticsMenu.Text = "統計表(&S)";
            // 
            // _tsmiAreaStatics
            // 
            this._tsmiAreaStatics.Name = "_tsmiAreaStatics";
            this._tsmiAreaStatics.Size = new System.Drawing.Size(143, 22);
            this._tsmiAreaStatics.Text = "地域別(&A)...";
            this._tsmiAreaStatics.Click += new System.EventHandler(this._tsmiAreaStatics_Click);
            // 
            // _tsmiAgeStatics
            // 
            this._tsmiAgeStatics.Name = "_tsmiAgeStatics";
            this._tsmiAgeStatics.Size = new System.Drawing.Size(143, 22);
            this._tsmiAgeStatics.Text = "年齢別(&G)...";
            this._tsmiAgeStatics.Click += new System.EventHandler(this._tsmiAgeStatics_Click);
            // 
            // _tsmiUncollectList
            // 
            this._tsmiUncollectList.Name = "_tsmiUncollectList";
            this._tsmiUncollectList.Size = new System.Drawing.Size(251, 22);
            this._tsmiUncollectList.Text = "未収金・過不足金患者一覧(&N)...";
            this._tsmiUncollectList.Click += new System.EventHandler(this._tsmiUncollectList_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(248, 6);
            // 
            // _tsmiCheck
            // 
            this._tsmiCheck.Name = "_tsmiCheck";
            this._tsmiCheck.Size = new System.Drawing.Size(251, 22);
            this._tsmiCheck.Text = "チェック(&C)...";
            this._tsmiCheck.Click += new System.EventHandler(this._tsmiCheck_Click);
            // 
            // _tsmiUnset
            // 
            this._tsmiUnset.Name = "_tsmiUnset";
            this._tsmiUnset.Size = new System.Drawing.Size(251, 22);
            this._tsmiUnset.Text = "未来院請求可能患者一覧(&U)...";
            this._tsmiUnset.Click += new System.EventHandler(this._tsmiUnset_Click);
            // 
            // _tsmiPrintSummaryMenu
            // 
            this._tsmiPrintSummaryMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                            this.
                                                                                                                _tsmiPrepareRezept,
                                                                                                            this.
                                                                                                                toolStripSeparator6,
                                                                                                            this.
                                                                                                                _tsmiBatchPrintRezept,
                                                                                                            this.
                                                                                                                _tsmiPreviewRezept,
                                                                                                            this.
                                                                                                                _tsmiPrintInsuranceSummary
                                                                                                        });
            this._tsmiPrintSummaryMenu.Name = "_tsmiPrintSummaryMenu";
            this._tsmiPrintSummaryMenu.Size = new System.Drawing.Size(251, 22);
            this._tsmiPrintSummaryMenu.Text = "レセプト(&R)";
            this._tsmiPrintSummaryMenu.DropDownOpening += new System.EventHandler(this._tsmiPrintSummaryMenu_DropDownOpening);
            // 
            // _tsmiPrepareRezept
            // 
            this._tsmiPrepareRezept.Name = "_tsmiPrepareRezept";
            this._tsmiPrepareRezept.Size = new System.Drawing.Size(262, 22);
            this._tsmiPrepareRezept.Text = "レセプト発行(&B)...";
            this._tsmiPrepareRezept.Click += new System.EventHandler(this._tsmiPrepareRezept_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(259, 6);
            // 
            // _tsmiBatchPrintRezept
            // 
            this._tsmiBatchPrintRezept.Name = "_tsmiBatchPrintRezept";
            this._tsmiBatchPrintRezept.Size = new System.Drawing.Size(262, 22);
            this._tsmiBatchPrintRezept.Text = "レセプト印刷(&R)...";
            this._tsmiBatchPrintRezept.Click += new System.EventHandler(this._tsmiBatchPrintRezept_Click);
            // 
            // _tsmiPreviewRezept
            // 
            this._tsmiPreviewRezept.Name = "_tsmiPreviewRezept";
            this._tsmiPreviewRezept.Size = new System.Drawing.Size(262, 22);
            this._tsmiPreviewRezept.Text = "レセプトプレビュー(&V)...";
            this._tsmiPreviewRezept.Click += new System.EventHandler(this._tsmiPreviewRezept_Click);
            // 
            // _tsmiPrintInsuranceSummary
            // 
            this._tsmiPrintInsuranceSummary.Name = "_tsmiPrintInsuranceSummary";
            this._tsmiPrintInsuranceSummary.Size = new System.Drawing.Size(262, 22);
            this._tsmiPrintInsuranceSummary.Text = "総括表・公費併用患者リスト(&S)...";
            this._tsmiPrintInsuranceSummary.Click += new System.EventHandler(this._tsmiPrintInsuranceSummary_Click);
            // 
            // _tsmiToolMenu
            // 
            this._tsmiToolMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                   this.
                                                                                                       _tsmiMedicineMaster,
                                                                                                   this.
                                                                                                       _tsmiPrintTreatmentMaster,
                                                                                                   this.
                                                                                                       _tsmiDiseaseMaster,
                                                                                                   this.
                                                                                                       _tsmiUserDefineDiseaseGroupMaster,
                                                                                                   this.
                                                                                                       _tsmiCommentMasterMenu,
                                                                                                   this.
                                                                                                       _tsmiEditActivityDisplayOrder,
                                                                                                   this.toolStripMenuItem1,
                                                                                                   this._tsmiEditIS,
                                                                                                   this._tsmiEditOfficeInfo,
                                                                                                   this._tsmiEditScreenColor,
                                                                                                   this._tsmiPrintKarteSetting,
                                                                                                   this._tsmiSettingsMenu,
                                                                                                   this._tsmiOption,
                                                                                                   this._tsmiActivitiySetting,
                                                                                                   this._tsmiExclusiveSetting,
                                                                                                   this._tsmiEditCheckTable,
                                                                                                   this._tsmiSeparator3,
                                                                                                   this._tsmiWelcomeWizard,
                                                                                                   this.toolStripMenuItem6,
                                                                                                   this._tsmiLicense,
                                                                                                   this._tsmiUpdateEagle,
                                                                                                   this._tsmiExternalProgramSettings
                                                                                               });
            this._tsmiToolMenu.Name = "_tsmiToolMenu";
            this._tsmiToolMenu.Size = new System.Drawing.Size(74, 22);
            this._tsmiToolMenu.Text = "ツール(&T)";
            this._tsmiToolMenu.DropDownOpening += new System.EventHandler(this._tsmiToolMenu_DropDownOpening);
            // 
            // _tsmiMedicineMaster
            // 
            this._tsmiMedicineMaster.Name = "_tsmiMedicineMaster";
            this._tsmiMedicineMaster.Size = new System.Drawing.Size(251, 22);
            this._tsmiMedicineMaster.Text = "薬剤マスター(&M)...";
            this._tsmiMedicineMaster.Click += new System.EventHandler(this._tsmiMedicineMaster_Click);
            // 
            // _tsmiPrintTreatmentMaster
            // 
            this._tsmiPrintTreatmentMaster.Name = "_tsmiPrintTreatmentMaster";
            this._tsmiPrintTreatmentMaster.Size = new System.Drawing.Size(251, 22);
            this._tsmiPrintTreatmentMaster.Text = "処置マスター(&T)...";
            this._tsmiPrintTreatmentMaster.Click += new System.EventHandler(this._tsmiPrintTreatmentMaster_Click);
            // 
            // _tsmiDiseaseMaster
            // 
            this._tsmiDiseaseMaster.Name = "_tsmiDiseaseMaster";
            this._tsmiDiseaseMaster.Size = new System.Drawing.Size(251, 22);
            this._tsmiDiseaseMaster.Text = "傷病名マスター(&D)...";
            this._tsmiDiseaseMaster.Click += new System.EventHandler(this._tsmiPrintDiseaseMaster_Click);
            // 
            // _tsmiUserDefineDiseaseGroupMaster
            // 
            this._tsmiUserDefineDiseaseGroupMaster.Name = "_tsmiUserDefineDiseaseGroupMaster";
            this._tsmiUserDefineDiseaseGroupMaster.Size = new System.Drawing.Size(251, 22);
            this._tsmiUserDefineDiseaseGroupMaster.Text = "傷病名グループマスター(&U)...";
            this._tsmiUserDefineDiseaseGroupMaster.Click += new System.EventHandler(this._tsmiUserDefineDiseaseGroupMaster_Click);
            // 
            // _tsmiCommentMasterMenu
            // 
            this._tsmiCommentMasterMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                       	this.
                                                                            		_tsmiCommentMaster,
                                                                            		this.
                                                                            		_tsmiCommentPlaceHolder
                                                                            	});
            this._tsmiCommentMasterMenu.Name = "_tsmiCommentMasterMenu";
            this._tsmiCommentMasterMenu.Size = new System.Drawing.Size(251, 22);
            this._tsmiCommentMasterMenu.Text = "コメントマスター(&N)";
            // 
            // _tsmiCommentMaster
            // 
            this._tsmiCommentMaster.Name = "_tsmiCommentMaster";
            this._tsmiCommentMaster.Size = new System.Drawing.Size(201, 22);
            this._tsmiCommentMaster.Text = "マスター(&M)...";
            this._tsmiCommentMaster.Click += new System.EventHandler(this._tsmiCommentMaster_Click);
            // 
            // _tsmiCommentPlaceHolder
            // 
            this._tsmiCommentPlaceHolder.Name = "_tsmiCommentPlaceHolder";
            this._tsmiCommentPlaceHolder.Size = new System.Drawing.Size(201, 22);
            this._tsmiCommentPlaceHolder.Text = "プレースホルダー(&P)...";
            this._tsmiCommentPlaceHolder.Click += new System.EventHandler(this._tsmiCommentPlaceHolder_Click);
            // 
            // _tsmiEditActivityDisplayOrder
            // 
            this._tsmiEditActivityDisplayOrder.Name = "_tsmiEditActivityDisplayOrder";
            this._tsmiEditActivityDisplayOrder.Size = new System.Drawing.Size(251, 22);
            this._tsmiEditActivityDisplayOrder.Text = "アクティビティー表示設定(&Y)...";
            this._tsmiEditActivityDisplayOrder.Click += new System.EventHandler(this._tsmiEditActivityDisplayOrder_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(248, 6);
            // 
            // _tsmiEditIS
            // 
            this._tsmiEditIS.Name = "_tsmiEditIS";
            this._tsmiEditIS.Size = new System.Drawing.Size(251, 22);
            this._tsmiEditIS.Text = "笑気設定(&I)...";
            this._tsmiEditIS.Click += new System.EventHandler(this._tsmiEditIS_Click);
            // 
            // _tsmiEditOfficeInfo
            // 
            this._tsmiEditOfficeInfo.Name = "_tsmiEditOfficeInfo";
            this._tsmiEditOfficeInfo.Size = new System.Drawing.Size(251, 22);
            this._tsmiEditOfficeInfo.Text = "医療機関設定(&C)...";
            this._tsmiEditOfficeInfo.Click += new System.EventHandler(this._tsmiEditOfficeInfo_Click);
            // 
            // _tsmiEditScreenColor
            // 
            this._tsmiEditScreenColor.Name = "_tsmiEditScreenColor";
            this._tsmiEditScreenColor.Size = new System.Drawing.Size(251, 22);
            this._tsmiEditScreenColor.Text = "色設定(&R)...";
            this._tsmiEditScreenColor.Click += new System.EventHandler(this._tsmiEditScreenColor_Click);
            // 
            // _tsmiPrintKarteSetting
            // 
            this._tsmiPrintKarteSetting.Name = "_tsmiPrintKarteSetting";
            this._tsmiPrintKarteSetting.Size = new System.Drawing.Size(251, 22);
            this._tsmiPrintKarteSetting.Text = "カルテ印刷設定(&K)...";
            this._tsmiPrintKarteSetting.Click += new System.EventHandler(this._tsmiPrintKarteSetting_Click);
            // 
            // _tsmiSettingsMenu
            // 
            this._tsmiSettingsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                       this.
                                                                                                           _tsmiTaxSettings,
                                                                                                       this.
                                                                                                           _tsmiChangeAdminPassword
                                                                                                   });
            this._tsmiSettingsMenu.Name = "_tsmiSettingsMenu";
            this._tsmiSettingsMenu.Size = new System.Drawing.Size(251, 22);
            this._tsmiSettingsMenu.Text = "設定(&S)";
            this._tsmiSettingsMenu.Visible = false;
            // 
            // _tsmiTaxSettings
            // 
            this._tsmiTaxSettings.Name = "_tsmiTaxSettings";
            this._tsmiTaxSettings.Size = new System.Drawing.Size(237, 22);
            this._tsmiTaxSettings.Text = "消費税設定(&T)...";
            this._tsmiTaxSettings.Visible = false;
            this._tsmiTaxSettings.Click += new System.EventHandler(this._tsmiTaxSettings_Click);
            // 
            // _tsmiChangeAdminPassword
            // 
            this._tsmiChangeAdminPassword.Name = "_tsmiChangeAdminPassword";
            this._tsmiChangeAdminPassword.Size = new System.Drawing.Size(237, 22);
            this._tsmiChangeAdminPassword.Text = "管理者パスワードの設定(&P)...";
            this._tsmiChangeAdminPassword.Visible = false;
            this._tsmiChangeAdminPassword.Click += new System.EventHandler(this._tsmiChangeAdminPassword_Click);
            // 
            // _tsmiOption
            // 
            this._tsmiOption.Name = "_tsmiOption";
            this._tsmiOption.Size = new System.Drawing.Size(251, 22);
            this._tsmiOption.Text = "オプション(&O)...";
            this._tsmiOption.Click += new System.EventHandler(this._tsmiOption_Click);
            // 
            // _tsmiActivitiySetting
            // 
            this._tsmiActivitiySetting.Name = "_tsmiActivitiySetting";
            this._tsmiActivitiySetting.Size = new System.Drawing.Size(251, 22);
            this._tsmiActivitiySetting.Text = "アクティビティー設定(&A)...";
            this._tsmiActivitiySetting.Click += new System.EventHandler(this._tsmiActivitiySetting_Click);
            // 
            // _tsmiExclusiveSetting
            // 
            this._tsmiExclusiveSetting.Name = "_tsmiExclusiveSetting";
            this._tsmiExclusiveSetting.Size = new System.Drawing.Size(251, 22);
            this._tsmiExclusiveSetting.Text = "公費デフォルト設定(&P)...";
            this._tsmiExclusiveSetting.Click += new System.EventHandler(this._tsmiExclusiveSetting_Click);
            // 
            // _tsmiEditCheckTable
            // 
            this._tsmiEditCheckTable.Name = "_tsmiEditCheckTable";
            this._tsmiEditCheckTable.Size = new System.Drawing.Size(251, 22);
            this._tsmiEditCheckTable.Text = "チェックテーブル設定(&E)...";
            this._tsmiEditCheckTable.Click += new System.EventHandler(this._tsmiEditCheckTable_Click);
            // 
            // _tsmiSeparator3
            // 
            this._tsmiSeparator3.Name = "_tsmiSeparator3";
            this._tsmiSeparator3.Size = new System.Drawing.Size(248, 6);
            // 
            // _tsmiWelcomeWizard
            // 
            this._tsmiWelcomeWizard.Name = "_tsmiWelcomeWizard";
            this._tsmiWelcomeWizard.Size = new System.Drawing.Size(251, 22);
            this._tsmiWelcomeWizard.Text = "導入設定(&W)...";
            this._tsmiWelcomeWizard.Click += new System.EventHandler(this._tsmiWelcomeWizard_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(248, 6);
            // 
            // _tsmiLicense
            // 
            this._tsmiLicense.Name = "_tsmiLicense";
            this._tsmiLicense.Size = new System.Drawing.Size(251, 22);
            this._tsmiLicense.Text = "ライセンス管理(&L)...";
            this._tsmiLicense.Click += new System.EventHandler(this._tsmiLicense_Click);
            // 
            // _tsmiUpdateEagle
            // 
            this._tsmiUpdateEagle.Name = "_tsmiUpdateEagle";
            this._tsmiUpdateEagle.Size = new System.Drawing.Size(251, 22);
            this._tsmiUpdateEagle.Text = "更新プログラムを確認する(&G)...";
            this._tsmiUpdateEagle.Click += new System.EventHandler(this._tsmiUpdateEagle_Click);
            // 
            // _tsmiExternalProgramSettings
            // 
            this._tsmiExternalProgramSettings.Name = "_tsmiExternalProgramSettings";
            this._tsmiExternalProgramSettings.Size = new System.Drawing.Size(251, 22);
            this._tsmiExternalProgramSettings.Text = "外部プログラム設定(&X)...";
            this._tsmiExternalProgramSettings.Click += new System.EventHandler(this._tsmiExternalProgramSettings_Click);
            // 
            // _tsmiDevelopmentMenu
            // 
            this._tsmiDevelopmentMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                           this.
                                                                                                               _tsmiEditTreatmentMaster,
                                                                                                           this.
                                                                                                               _tsmiEditDiseaseMaster,
                                                                                                           this.
                                                                                                               _tsmiEditActivityMaster,
                                                                                                           this.
                                                                                                               _tsmiCureDescriptionMaster,
                                                                                                           this.
                                                                                                               _tsmiDiseaseGroupMaster,
                                                                                                           this.
                                                                                                               _tsmiEditFollowCompanion,
                                                                                                           this.
                                                                                                               _tsmiEditChangeCompanion,
                                                                                                           this.
                                                                                                               _tsmiEditVariousMaster,
                                                                                                           this.
                                                                                                               toolStripMenuItem5,
                                                                                                           this.
                                                                                                               _tsmiSystemTimerSetting,
                                                                                                           this.
                                                                                                               _tsmiGenerateActivityList,
                                                                                                           this._tsmiDebug,
                                                                                                           this.
                                                                                                               _tsmiDecryptDebugFile
                                                                                                       });
            this._tsmiDevelopmentMenu.Name = "_tsmiDevelopmentMenu";
            this._tsmiDevelopmentMenu.Size = new System.Drawing.Size(63, 22);
            this._tsmiDevelopmentMenu.Text = "開発(&D)";
            this._tsmiDevelopmentMenu.Visible = false;
            // 
            // _tsmiEditTreatmentMaster
            // 
            this._tsmiEditTreatmentMaster.Name = "_tsmiEditTreatmentMaster";
            this._tsmiEditTreatmentMaster.Size = new System.Drawing.Size(263, 22);
            this._tsmiEditTreatmentMaster.Text = "処置マスター(&T)...";
            this._tsmiEditTreatmentMaster.Click += new System.EventHandler(this._tsmiEditTreatmentMaster_Click);
            // 
            // _tsmiEditDiseaseMaster
            // 
            this._tsmiEditDiseaseMaster.Name = "_tsmiEditDiseaseMaster";
            this._tsmiEditDiseaseMaster.Size = new System.Drawing.Size(263, 22);
            this._tsmiEditDiseaseMaster.Text = "傷病名マスター(&I)...";
            this._tsmiEditDiseaseMaster.Click += new System.EventHandler(this._tsmiEditDiseaseMaster_Click);
            // 
            // _tsmiEditActivityMaster
            // 
            this._tsmiEditActivityMaster.Name = "_tsmiEditActivityMaster";
            this._tsmiEditActivityMaster.Size = new System.Drawing.Size(263, 22);
            this._tsmiEditActivityMaster.Text = "アクティビティーマスター(&A)...";
            this._tsmiEditActivityMaster.Click += new System.EventHandler(this._tsmiEditActivityMaster_Click);
            // 
            // _tsmiCureDescriptionMaster
            // 
            this._tsmiCureDescriptionMaster.Name = "_tsmiCureDescriptionMaster";
            this._tsmiCureDescriptionMaster.Size = new System.Drawing.Size(263, 22);
            this._tsmiCureDescriptionMaster.Text = "アクティビティー処置セット(&U)...";
            this._tsmiCureDescriptionMaster.Click += new System.EventHandler(this._tsmiCureDescriptionMaster_Click);
            // 
            // _tsmiDiseaseGroupMaster
            // 
            this._tsmiDiseaseGroupMaster.Name = "_tsmiDiseaseGroupMaster";
            this._tsmiDiseaseGroupMaster.Size = new System.Drawing.Size(263, 22);
            this._tsmiDiseaseGroupMaster.Text = "傷病名グループ(&R)...";
            this._tsmiDiseaseGroupMaster.Click += new System.EventHandler(this._tsmiDiseaseGroupMaster_Click);
            // 
            // _tsmiEditFollowCompanion
            // 
            this._tsmiEditFollowCompanion.Name = "_tsmiEditFollowCompanion";
            this._tsmiEditFollowCompanion.Size = new System.Drawing.Size(263, 22);
            this._tsmiEditFollowCompanion.Text = "併記病名コンパニオン(&F)...";
            this._tsmiEditFollowCompanion.Click += new System.EventHandler(this._tsmiEditFollowCompanion_Click);
            // 
            // _tsmiEditChangeCompanion
            // 
            this._tsmiEditChangeCompanion.Name = "_tsmiEditChangeCompanion";
            this._tsmiEditChangeCompanion.Size = new System.Drawing.Size(263, 22);
            this._tsmiEditChangeCompanion.Text = "移行病名コンパニオン(&N)...";
            this._tsmiEditChangeCompanion.Click += new System.EventHandler(this._tsmiEditChangeCompanion_Click);
            // 
            // _tsmiEditVariousMaster
            // 
            this._tsmiEditVariousMaster.Name = "_tsmiEditVariousMaster";
            this._tsmiEditVariousMaster.Size = new System.Drawing.Size(263, 22);
            this._tsmiEditVariousMaster.Text = "その他のマスター(&V)...";
            this._tsmiEditVariousMaster.Click += new System.EventHandler(this._tsmiEditVariousMaster_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(260, 6);
            // 
            // _tsmiSystemTimerSetting
            // 
            this._tsmiSystemTimerSetting.Name = "_tsmiSystemTimerSetting";
            this._tsmiSystemTimerSetting.Size = new System.Drawing.Size(263, 22);
            this._tsmiSystemTimerSetting.Text = "システムタイマ設定(&S)...";
            this._tsmiSystemTimerSetting.Click += new System.EventHandler(this._tsmiSystemTimerSetting_Click);
            // 
            // _tsmiGenerateActivityList
            // 
            this._tsmiGenerateActivityList.Name = "_tsmiGenerateActivityList";
            this._tsmiGenerateActivityList.Size = new System.Drawing.Size(263, 22);
            this._tsmiGenerateActivityList.Text = "アクティビティーリストの作成(&Y)";
            this._tsmiGenerateActivityList.Click += new System.EventHandler(this._tsmiGenerateActivityList_Click);
            // 
            // _tsmiDebug
            // 
            this._tsmiDebug.Name = "_tsmiDebug";
            this._tsmiDebug.Size = new System.Drawing.Size(263, 22);
            this._tsmiDebug.Text = "&Debug";
            // 
            // _tsmiDecryptDebugFile
            // 
            this._tsmiDecryptDebugFile.Name = "_tsmiDecryptDebugFile";
            this._tsmiDecryptDebugFile.Size = new System.Drawing.Size(263, 22);
            this._tsmiDecryptDebugFile.Text = "ebkファイルのデスクリプト(&P)...";
            this._tsmiDecryptDebugFile.Click += new System.EventHandler(this._tsmiDecryptDebugFile_Click);
            // 
            // _tsmiHelpMenu
            // 
            this._tsmiHelpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                   this._tsmiHomePage,
                                                                                                   this._tsmiSep,
                                                                                                   this._tsmiAbout
                                                                                               });
            this._tsmiHelpMenu.Name = "_tsmiHelpMenu";
            this._tsmiHelpMenu.Size = new System.Drawing.Size(75, 22);
            this._tsmiHelpMenu.Text = "ヘルプ(&H)";
            this._tsmiHelpMenu.DropDownOpening += new System.EventHandler(this._tsmiHelpMenu_DropDownOpening);
            // 
            // _tsmiHomePage
            // 
            this._tsmiHomePage.Name = "_tsmiHomePage";
            this._tsmiHomePage.Size = new System.Drawing.Size(335, 22);
            this._tsmiHomePage.Text = "サンプル社のホームページへ(&H)...";
            this._tsmiHomePage.Click += new System.EventHandler(this._tsmiHomePage_Click);
            // 
            // _tsmiSep
            // 
            this._tsmiSep.Name = "_tsmiSep";
            this._tsmiSep.Size = new System.Drawing.Size(332, 6);
            // 
            // _tsmiAbout
            // 
            this._tsmiAbout.Name = "_tsmiAbout";
            this._tsmiAbout.Size = new System.Drawing.Size(335, 22);
            this._tsmiAbout.Text = "バージョン情報(&A)...";
            this._tsmiAbout.Click += new System.EventHandler(this._tsmiAbout_Click);
            // 
            // _tsMain
            // 
            this._tsMain.Dock = System.Windows.Forms.DockStyle.None;
            this._tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._tsMain.ImageScalingSize = new System.Drawing.Size(24, 24);
            this._tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                     this._tsbCreatePatient,
                                                                                     this._tsbSearch,
                                                                                     this._tss3,
                                                                                     this._tsbSave,
                                                                                     this._tsbCancel,
                                                                                     this._tss1,
                                                                                     this._tsbAddCertificate,
                                                                                     this._tss9,
                                                                                     this._tsbMedicine,
                                                                                     this._tsbPrescription,
                                                                                     this._tssMedicine,
                                                                                     this._tsddbPrintMenu
                                                                                 });
            this._tsMain.Location = new System.Drawing.Point(3, 24);
            this._tsMain.Name = "_tsMain";
            this._tsMain.Size = new System.Drawing.Size(636, 31);
            this._tsMain.TabIndex = 12;
            // 
            // _tsbCreatePatient
            // 
            this._tsbCreatePatient.Image = global::GarreRen.AllaRa.Properties.Resources.Users_2;
            this._tsbCreatePatient.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbCreatePatient.Name = "_tsbCreatePatient";
            this._tsbCreatePatient.Size = new System.Drawing.Size(84, 28);
            this._tsbCreatePatient.Text = "新患登録";
            this._tsbCreatePatient.ToolTipText = "新しい患者さんの登録を行います";
            this._tsbCreatePatient.Click += new System.EventHandler(this._tsmiNew_Click);
            // 
            // _tsbSearch
            // 
            this._tsbSearch.Image = global::GarreRen.AllaRa.Properties.Resources.Find_22;
            this._tsbSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbSearch.Name = "_tsbSearch";
            this._tsbSearch.Size = new System.Drawing.Size(84, 28);
            this._tsbSearch.Text = "患者検索";
            this._tsbSearch.ToolTipText = "患者コードがわからない時に氏名や生年月日から患者さんを探します";
            this._tsbSearch.Click += new System.EventHandler(this._tsmiFindPatient_Click);
            // 
            // _tss3
            // 
            this._tss3.Name = "_tss3";
            this._tss3.Size = new System.Drawing.Size(6, 31);
            // 
            // _tsbSave
            // 
            this._tsbSave.Image = global::GarreRen.AllaRa.Properties.Resources.save_48x48;
            this._tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbSave.Name = "_tsbSave";
            this._tsbSave.Size = new System.Drawing.Size(60, 28);
            this._tsbSave.Text = "保存";
            this._tsbSave.ToolTipText = "患者データをセーブして閉じます";
            this._tsbSave.Click += new System.EventHandler(this._tsmiSave_Click);
            // 
            // _tsbCancel
            // 
            this._tsbCancel.Image = global::GarreRen.AllaRa.Properties.Resources.cancel;
            this._tsbCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbCancel.Name = "_tsbCancel";
            this._tsbCancel.Size = new System.Drawing.Size(60, 28);
            this._tsbCancel.Text = "取消";
            this._tsbCancel.ToolTipText = "患者データの編集を取り消して閉じます。データは保存されません。";
            this._tsbCancel.Click += new System.EventHandler(this._tsmiQuitEdit_Click);
            // 
            // _tss1
            // 
            this._tss1.Name = "_tss1";
            this._tss1.Size = new System.Drawing.Size(6, 31);
            // 
            // _tsbAddCertificate
            // 
            this._tsbAddCertificate.Image = ((System.Drawing.Image)(resources.GetObject("_tsbAddCertificate.Image")));
            this._tsbAddCertificate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbAddCertificate.Name = "_tsbAddCertificate";
            this._tsbAddCertificate.Size = new System.Drawing.Size(96, 28);
            this._tsbAddCertificate.Text = "保険証追加";
            this._tsbAddCertificate.ToolTipText = "保険証が切り替わった時に新しい保険証を追加します";
            this._tsbAddCertificate.Click += new System.EventHandler(this._tsmiAddInsuranceCertificate_Click);
            // 
            // _tss9
            // 
            this._tss9.Name = "_tss9";
            this._tss9.Size = new System.Drawing.Size(6, 31);
            // 
            // _tsbMedicine
            // 
            this._tsbMedicine.Image = global::GarreRen.AllaRa.Properties.Resources.Pills;
            this._tsbMedicine.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbMedicine.Name = "_tsbMedicine";
            this._tsbMedicine.Size = new System.Drawing.Size(84, 28);
            this._tsbMedicine.Text = "院内投薬";
            this._tsbMedicine.ToolTipText = "院内投薬を算定します。";
            this._tsbMedicine.Click += new System.EventHandler(this._tsbMedicine_Click);
            // 
            // _tsbPrescription
            // 
            this._tsbPrescription.Image = global::GarreRen.AllaRa.Properties.Resources.Document;
            this._tsbPrescription.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbPrescription.Name = "_tsbPrescription";
            this._tsbPrescription.Size = new System.Drawing.Size(72, 28);
            this._tsbPrescription.Text = "処方せん";
            this._tsbPrescription.ToolTipText = "院外処方せんを算定します。";
            this._tsbPrescription.Click += new System.EventHandler(this._tsbPrescription_Click);
            // 
            // _tssMedicine
            // 
            this._tssMedicine.Name = "_tssMedicine";
            this._tssMedicine.Size = new System.Drawing.Size(6, 31);
            // 
            // _tsddbPrintMenu
            // 
            this._tsddbPrintMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                     this.
                                                                                                         _tsmiPrintReceipt,
                                                                                                     this._tsmiPrintKarte,
                                                                                                     this.
                                                                                                         _tsmiPrintMedicineDocument,
                                                                                                     this.
                                                                                                         _tsmiPrintRezeptCommand
                                                                                                 });
            this._tsddbPrintMenu.Image = global::GarreRen.AllaRa.Properties.Resources.Printer_2;
            this._tsddbPrintMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsddbPrintMenu.Name = "_tsddbPrintMenu";
            this._tsddbPrintMenu.Size = new System.Drawing.Size(69, 28);
            this._tsddbPrintMenu.Text = "印刷";
            this._tsddbPrintMenu.DropDownOpening += new System.EventHandler(this._tssbPrintMenu_DropDownOpening);
            // 
            // _tsmiPrintReceipt
            // 
            this._tsmiPrintReceipt.Image = ((System.Drawing.Image)(resources.GetObject("_tsmiPrintReceipt.Image")));
            this._tsmiPrintReceipt.Name = "_tsmiPrintReceipt";
            this._tsmiPrintReceipt.Size = new System.Drawing.Size(124, 22);
            this._tsmiPrintReceipt.Text = "領収証";
            this._tsmiPrintReceipt.Click += new System.EventHandler(this._tsmiPrintReceipt_Click);
            // 
            // _tsmiPrintKarte
            // 
            this._tsmiPrintKarte.Image = global::GarreRen.AllaRa.Properties.Resources.Printer_4;
            this._tsmiPrintKarte.Name = "_tsmiPrintKarte";
            this._tsmiPrintKarte.Size = new System.Drawing.Size(124, 22);
            this._tsmiPrintKarte.Text = "カルテ";
            this._tsmiPrintKarte.Click += new System.EventHandler(this._tsmiPrintKarte_Click);
            // 
            // _tsmiPrintMedicineDocument
            // 
            this._tsmiPrintMedicineDocument.Image = global::GarreRen.AllaRa.Properties.Resources.Document;
            this._tsmiPrintMedicineDocument.Name = "_tsmiPrintMedicineDocument";
            this._tsmiPrintMedicineDocument.Size = new System.Drawing.Size(124, 22);
            this._tsmiPrintMedicineDocument.Text = "薬剤文章";
            this._tsmiPrintMedicineDocument.Click += new System.EventHandler(this._tsmiPrintMedicineDocument_Click);
            // 
            // _tsmiPrintRezeptCommand
            // 
            this._tsmiPrintRezeptCommand.Image = ((System.Drawing.Image)(resources.GetObject("_tsmiPrintRezeptCommand.Image")));
            this._tsmiPrintRezeptCommand.Name = "_tsmiPrintRezeptCommand";
            this._tsmiPrintRezeptCommand.Size = new System.Drawing.Size(124, 22);
            this._tsmiPrintRezeptCommand.Text = "レセプト";
            this._tsmiPrintRezeptCommand.Click += new System.EventHandler(this._tsmiPrintRezept_Click);
            // 
            // _tsPatientManager
            // 
            this._tsPatientManager.Dock = System.Windows.Forms.DockStyle.None;
            this._tsPatientManager.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._tsPatientManager.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tsPatientManager.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                               this._tsbNewPatient,
                                                                                               this._tscbPatientCodeNumber
                                                                                                   ,
                                                                                               this._tslPatientName,
                                                                                               this._tslAge,
                                                                                               this._tsl1,
                                                                                               this._tslInsuraceType,
                                                                                               this._tslDiseaseStatus,
                                                                                               this._tslExludeUnset,
                                                                                               this._tss2,
                                                                                               this._tslLicense
                                                                                           });
            this._tsPatientManager.Location = new System.Drawing.Point(3, 55);
            this._tsPatientManager.Name = "_tsPatientManager";
            this._tsPatientManager.Size = new System.Drawing.Size(406, 26);
            this._tsPatientManager.TabIndex = 13;
            // 
            // _tsbNewPatient
            // 
            this._tsbNewPatient.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tsbNewPatient.Image = ((System.Drawing.Image)(resources.GetObject("_tsbNewPatient.Image")));
            this._tsbNewPatient.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbNewPatient.Name = "_tsbNewPatient";
            this._tsbNewPatient.Size = new System.Drawing.Size(68, 23);
            this._tsbNewPatient.Text = "患者コード";
            // 
            // _tscbPatientCodeNumber
            // 
            this._tscbPatientCodeNumber.DropDownWidth = 200;
            this._tscbPatientCodeNumber.Name = "_tscbPatientCodeNumber";
            this._tscbPatientCodeNumber.Size = new System.Drawing.Size(121, 26);
            this._tscbPatientCodeNumber.SelectedIndexChanged += new System.EventHandler(this._tscbPatientCodeNumber_SelectedIndexChanged);
            this._tscbPatientCodeNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tscbPatientCodeNumber_KeyPress);
            // 
            // _tslPatientName
            // 
            this._tslPatientName.Name = "_tslPatientName";
            this._tslPatientName.Size = new System.Drawing.Size(0, 23);
            // 
            // _tslAge
            // 
            this._tslAge.Name = "_tslAge";
            this._tslAge.Size = new System.Drawing.Size(0, 23);
            // 
            // _tsl1
            // 
            this._tsl1.Name = "_tsl1";
            this._tsl1.Size = new System.Drawing.Size(56, 23);
            this._tsl1.Text = "保険種別";
            // 
            // _tslInsuraceType
            // 
            this._tslInsuraceType.AutoSize = false;
            this._tslInsuraceType.Name = "_tslInsuraceType";
            this._tslInsuraceType.Size = new System.Drawing.Size(150, 22);
            // 
            // _tslDiseaseStatus
            // 
            this._tslDiseaseStatus.ForeColor = System.Drawing.Color.Red;
            this._tslDiseaseStatus.Name = "_tslDiseaseStatus";
            this._tslDiseaseStatus.Size = new System.Drawing.Size(0, 23);
            // 
            // _tslExludeUnset
            // 
            this._tslExludeUnset.Name = "_tslExludeUnset";
            this._tslExludeUnset.Size = new System.Drawing.Size(0, 23);
            // 
            // _tss2
            // 
            this._tss2.Name = "_tss2";
            this._tss2.Size = new System.Drawing.Size(6, 26);
            // 
            // _tslLicense
            // 
            this._tslLicense.Name = "_tslLicense";
            this._tslLicense.Size = new System.Drawing.Size(0, 23);
            // 
            // FrameForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(1008, 763);
            this.Controls.Add(this._tsc);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this._ms;
            this.MinimumSize = new System.Drawing.Size(1000, 500);
            this.Name = "FrameForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Deactivate += new System.EventHandler(this.FrameForm_Deactivate);
            this.Activated += new System.EventHandler(this.FrameForm_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrameForm_FormClosed);
            this._tsc.ContentPanel.ResumeLayout(false);
            this._tsc.TopToolStripPanel.ResumeLayout(false);
            this._tsc.TopToolStripPanel.PerformLayout();
            this._tsc.ResumeLayout(false);
            this._tsc.PerformLayout();
            this._tc.ResumeLayout(false);
            this._tp1.ResumeLayout(false);
            this._tp2.ResumeLayout(false);
            this._ms.ResumeLayout(false);
            this._ms.PerformLayout();
            this._tsMain.ResumeLayout(false);
            this._tsMain.PerformLayout();
            this._tsPatientManager.ResumeLayout(false);
            this._tsPatientManager.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
