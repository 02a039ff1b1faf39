/*
 * Shows the options dialog, which copies clinic and display settings from Global.Setting into the
 * controls when it is built and lets the user edit them. On OK, _btnOK_Click writes them back,
 * saves through Global.Save, and then sets or deletes the pointer folder through PointerFolder.
 * The patient code seed and step are checked twice. The Click handler runs first and skips saving
 * if either value fails the regex. OnClosing then runs the same check and keeps the dialog open
 * with a message. The folder buttons and hint reset only change the controls or the hint settings.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// -----------------------------------------------
	/// <summary>
	/// ユーザオプションフォームクラス
	/// </summary>
	/// -----------------------------------------------
	public class OptionForm : StandardForm
	{
		#region 画面オブジェクト
		private Button _btnCancel;
		private Button _btnOK;
		private CheckBox _cbProsthesisManagement;
		private CheckBox _cbAllowMedicine;
		private CheckBox _cbAllowPrescription;
		private System.ComponentModel.IContainer components;
        private GroupBox _gbPatientCodeNumber;
        private TextBox _tbStep;
        private Label _laStep;
        private TextBox _tbSeed;
        private Label _laSeed;
        private CheckBox _cbR1;
        private CheckBox _cbR2;
        private CheckBox _cbR3;
        private CheckBox _cbR4;
        private ToolTip toolTip1;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox _gbMaster;
        private Button _btnShowFolderBowserMaster;
        private TextBox _tbUserFolderPath;
        private Button _btnResetHint;
        private Button _btnReset;
        private GroupBox groupBox5;
        private CheckBox _cbGeneralClinic;
        private CheckBox _cbOrthodontic;
        private CheckBox _cbHeatingFee;
        private CheckBox _cbCommentPane;
        private CheckBox _cbPrintShareDetail;
        private CheckBox _cbAllowDetailedReceipt;
        private CheckBox _cbLabo;
        private CheckBox _cbApplyRealFirstDate;
        private CheckBox _cbR5;
        private Label _lTab;
        private ComboBox _comTab;
        private CheckBox _cbActivateToolTip;
        private CheckBox _cbUnmatchProcess;
        private CheckBox _cbIgnoreBasicFee;
        private CheckBox _cbR6;
        private ComboBox _comHouseCallTreatmentPeriod;
        private Label _lHoueCallTime;
        private Label _lMinute;
		#endregion

		// 文字列認識用ロジック
		System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("[0-9]+$");

		#region OptionForm（オプションフォームオブジェクト構築子）
		/// -----------------------------------------------
		/// <summary>
		/// オプションフォームオブジェクト構築子
		/// </summary>
		/// -----------------------------------------------
		public OptionForm(bool bEnablePath)
		{
			#region 画面オブジェクトの初期化
			//
			// Required for Windows Form Designer support
			// この呼び出しは、Windows フォーム デザイナで必要です。
			//
			InitializeComponent();
			#endregion

			// ダイアログ入力欄をシステムの状態に合わせて更新する
			_cbProsthesisManagement.Checked = Global.Setting.Clinic.ProsthesisManagement; // 補綴物管理
			// R1 to R6 map one-to-one onto Global.Setting.Clinic flags of the same name.
			// _btnOK_Click writes the same set back, so add or remove a flag in both places.
			_cbR1.Checked = Global.Setting.Clinic.R1;                               // 後期高齢者在宅診療口腔機能管理料
			_cbR2.Checked = Global.Setting.Clinic.R2;			                    // 歯科外来診療環境加算
			_cbR3.Checked = Global.Setting.Clinic.R3;							    // GTR誘導再生手術
			_cbR4.Checked = Global.Setting.Clinic.R4;								// う蝕歯無痛加算
			_cbR5.Checked = Global.Setting.Clinic.R5;								// 歯科治療総合医療管理料
            _cbR6.Checked = Global.Setting.Clinic.R6;                               // 在宅患者総合医療
			_cbAllowMedicine.Checked = Global.Setting.Clinic.AllowMedicine;         // 院内投薬
			_cbAllowPrescription.Checked = Global.Setting.Clinic.AllowPrescription; // 処方せん発行
			_cbAllowDetailedReceipt.Checked = Global.Setting.Clinic.AllowDetailedReceipt;	// 明細書発行加算
			_cbLabo.Checked = Global.Setting.Clinic.Labo;                           // 歯科技工加算
			// The cast depends on the combo items being in TabAlignment order (Top, Bottom, Left,
			// Right = 0..3). Reordering the items would shift every saved value.
			_comTab.SelectedIndex = (int)Global.Setting.TabAlignment;               // タブ位置
            // Text is used rather than SelectedIndex because the combo is editable, so a stored
            // value missing from the list, such as 15, still shows.
            _comHouseCallTreatmentPeriod.Text = Global.Setting.HouseCallTreatmentPeriod.ToString(); // 訪問診療時間
			_cbHeatingFee.Checked = Global.Setting.Clinic.AllowHeatingFee;          // 療養担当手当
			_tbSeed.Text = Global.Setting.Clinic.Seed.ToString();					// 患者コードSeed 
			_tbStep.Text = Global.Setting.Clinic.Step.ToString();					// 患者コードStep
			// An empty string here causes the OK handler to delete the pointer file, unless the
			// user browses to a folder.
			_tbUserFolderPath.Text = PointerFolder.GetFolder();						// ポインタファイルフォルダー
			// Disabling the group blocks browsing and reset. OK still re-applies the loaded path
			// through SetFolder or Delete.
			_gbMaster.Enabled = bEnablePath;										// フォルダの変更可否
			_cbOrthodontic.Checked = Global.Setting.Orthodontic;                    // 保険矯正
			_cbGeneralClinic.Checked = Global.Setting.GeneralClinic;                // 一般歯科医院
			_cbCommentPane.Checked = Global.Setting.CommentPane;                    // イーグルのコメントペイン表示
			_cbPrintShareDetail.Checked = Global.Setting.PrintShareDetail;          // レセプトに1円単位で印刷する
            _cbApplyRealFirstDate.Checked = Global.Setting.ApplyRealFirstDate;      // 保険切り替え時の診療開始日を移行後の保険の実際の切り替え開始日にする
            _cbActivateToolTip.Checked = Global.Setting.ActivateToolTip;            // 2号カルテペインのツールチップ
            _cbUnmatchProcess.Checked = Global.Setting.UnmatchProcess;              // 過不足金処理
            _cbIgnoreBasicFee.Checked = Global.Setting.IgnoreBasicFee;              // 基本診療料を算定しない
		}
		#endregion			

		#region Dispose（オブジェクト解体）
		/// -----------------------------------------------
		/// <summary>
		/// オブジェクト破壊ルーチン
		/// </summary>
		/// <param name="disposing"></param>
		/// -----------------------------------------------
		protected override void Dispose( bool disposing )
		{
			// disposing is true only on an explicit Dispose. The components container owns
			// toolTip1, so disposing it releases the tooltips.
			if( disposing )
			{
				if ( components != null )
				{ 
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region InitializeComponent - オブジェクトの初期化
		/// -----------------------------------------------------------------
		/// <summary>
		///  このメソッドが呼び出されたときのオブジェクト状態を保持します。
		///  オブジェクト状態の内容を、コード エディタで変更しないでください。
		/// </summary>
		/// -----------------------------------------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._cbAllowPrescription = new System.Windows.Forms.CheckBox();
            this._cbAllowMedicine = new System.Windows.Forms.CheckBox();
            this._cbProsthesisManagement = new System.Windows.Forms.CheckBox();
            this._gbPatientCodeNumber = new System.Windows.Forms.GroupBox();
            this._tbStep = new System.Windows.Forms.TextBox();
            this._laStep = new System.Windows.Forms.Label();
            this._tbSeed = new System.Windows.Forms.TextBox();
            this._laSeed = new System.Windows.Forms.Label();
            this._cbR1 = new System.Windows.Forms.CheckBox();
            this._cbR2 = new System.Windows.Forms.CheckBox();
            this._cbR3 = new System.Windows.Forms.CheckBox();
            this._cbR4 = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._cbR6 = new System.Windows.Forms.CheckBox();
            this._cbR5 = new System.Windows.Forms.CheckBox();
            this._cbLabo = new System.Windows.Forms.CheckBox();
            this._cbAllowDetailedReceipt = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._tbUserFolderPath = new System.Windows.Forms.TextBox();
            this._cbGeneralClinic = new System.Windows.Forms.CheckBox();
            this._cbOrthodontic = new System.Windows.Forms.CheckBox();
            this._cbHeatingFee = new System.Windows.Forms.CheckBox();
            this._cbCommentPane = new System.Windows.Forms.CheckBox();
            this._cbPrintShareDetail = new System.Windows.Forms.CheckBox();
            this._cbApplyRealFirstDate = new System.Windows.Forms.CheckBox();
            this._cbActivateToolTip = new System.Windows.Forms.CheckBox();
            this._cbUnmatchProcess = new System.Windows.Forms.CheckBox();
            this._cbIgnoreBasicFee = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._gbMaster = new System.Windows.Forms.GroupBox();
            this._btnReset = new System.Windows.Forms.Button();
            this._btnShowFolderBowserMaster = new System.Windows.Forms.Button();
            this._btnResetHint = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this._lTab = new System.Windows.Forms.Label();
            this._comTab = new System.Windows.Forms.ComboBox();
            this._comHouseCallTreatmentPeriod = new System.Windows.Forms.ComboBox();
            this._lHoueCallTime = new System.Windows.Forms.Label();
            this._lMinute = new System.Windows.Forms.Label();
            this._gbPatientCodeNumber.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this._gbMaster.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(364, 600);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(82, 27);
            this._btnCancel.TabIndex = 19;
            this._btnCancel.Text = "キャンセル";
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(283, 600);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 27);
            this._btnOK.TabIndex = 18;
            this._btnOK.Text = "OK";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _cbAllowPrescription
            // 
            this._cbAllowPrescription.AutoSize = true;
            this._cbAllowPrescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbAllowPrescription.Location = new System.Drawing.Point(9, 53);
            this._cbAllowPrescription.Name = "_cbAllowPrescription";
            this._cbAllowPrescription.Size = new System.Drawing.Size(156, 23);
            this._cbAllowPrescription.TabIndex = 1;
            this._cbAllowPrescription.Text = "処方せんを使用する(&I)";
            this.toolTip1.SetToolTip(this._cbAllowPrescription, "院外処方せんを利用されている場合にチェックします。");
            // 
            // _cbAllowMedicine
            // 
            this._cbAllowMedicine.AutoSize = true;
            this._cbAllowMedicine.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbAllowMedicine.Location = new System.Drawing.Point(9, 24);
            this._cbAllowMedicine.Name = "_cbAllowMedicine";
            this._cbAllowMedicine.Size = new System.Drawing.Size(137, 23);
            this._cbAllowMedicine.TabIndex = 0;
            this._cbAllowMedicine.Text = "院内投薬を行う(&M)";
            this.toolTip1.SetToolTip(this._cbAllowMedicine, "院内投薬を行う場合にチェックします。");
            // 
            // _cbProsthesisManagement
            // 
            this._cbProsthesisManagement.AutoSize = true;
            this._cbProsthesisManagement.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbProsthesisManagement.Location = new System.Drawing.Point(12, 19);
            this._cbProsthesisManagement.Name = "_cbProsthesisManagement";
            this._cbProsthesisManagement.Size = new System.Drawing.Size(74, 23);
            this._cbProsthesisManagement.TabIndex = 0;
            this._cbProsthesisManagement.Text = "補管(&1)";
            this.toolTip1.SetToolTip(this._cbProsthesisManagement, "補綴物維持管理算定");
            // 
            // _gbPatientCodeNumber
            // 
            this._gbPatientCodeNumber.Controls.Add(this._tbStep);
            this._gbPatientCodeNumber.Controls.Add(this._laStep);
            this._gbPatientCodeNumber.Controls.Add(this._tbSeed);
            this._gbPatientCodeNumber.Controls.Add(this._laSeed);
            this._gbPatientCodeNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbPatientCodeNumber.Location = new System.Drawing.Point(244, 119);
            this._gbPatientCodeNumber.Name = "_gbPatientCodeNumber";
            this._gbPatientCodeNumber.Size = new System.Drawing.Size(201, 96);
            this._gbPatientCodeNumber.TabIndex = 2;
            this._gbPatientCodeNumber.TabStop = false;
            this._gbPatientCodeNumber.Text = "患者コード";
            // 
            // _tbStep
            // 
            this._tbStep.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbStep.Location = new System.Drawing.Point(106, 56);
            this._tbStep.Name = "_tbStep";
            this._tbStep.Size = new System.Drawing.Size(72, 25);
            this._tbStep.TabIndex = 3;
            this._tbStep.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this._tbStep, "患者コードの増加分です。");
            this._tbStep.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _laStep
            // 
            this._laStep.AutoSize = true;
            this._laStep.Location = new System.Drawing.Point(8, 59);
            this._laStep.Name = "_laStep";
            this._laStep.Size = new System.Drawing.Size(79, 18);
            this._laStep.TabIndex = 2;
            this._laStep.Text = "ステップ(&Y):";
            this._laStep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbSeed
            // 
            this._tbSeed.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbSeed.Location = new System.Drawing.Point(106, 24);
            this._tbSeed.Name = "_tbSeed";
            this._tbSeed.Size = new System.Drawing.Size(71, 25);
            this._tbSeed.TabIndex = 1;
            this._tbSeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this._tbSeed, "ここに指定されている番号から患者コードが始まります。");
            this._tbSeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _laSeed
            // 
            this._laSeed.AutoSize = true;
            this._laSeed.Location = new System.Drawing.Point(8, 27);
            this._laSeed.Name = "_laSeed";
            this._laSeed.Size = new System.Drawing.Size(67, 18);
            this._laSeed.TabIndex = 0;
            this._laSeed.Text = "シード(&T):";
            this._laSeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbR1
            // 
            this._cbR1.AutoSize = true;
            this._cbR1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbR1.Location = new System.Drawing.Point(107, 19);
            this._cbR1.Name = "_cbR1";
            this._cbR1.Size = new System.Drawing.Size(86, 23);
            this._cbR1.TabIndex = 1;
            this._cbR1.Text = "歯援診(&2)";
            this.toolTip1.SetToolTip(this._cbR1, "後期高齢者在宅診療口腔機能管理料");
            // 
            // _cbR2
            // 
            this._cbR2.AutoSize = true;
            this._cbR2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbR2.Location = new System.Drawing.Point(12, 48);
            this._cbR2.Name = "_cbR2";
            this._cbR2.Size = new System.Drawing.Size(86, 23);
            this._cbR2.TabIndex = 2;
            this._cbR2.Text = "外来環(&3)";
            this.toolTip1.SetToolTip(this._cbR2, "歯科外来診療環境加算");
            // 
            // _cbR3
            // 
            this._cbR3.AutoSize = true;
            this._cbR3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbR3.Location = new System.Drawing.Point(107, 48);
            this._cbR3.Name = "_cbR3";
            this._cbR3.Size = new System.Drawing.Size(75, 23);
            this._cbR3.TabIndex = 3;
            this._cbR3.Text = "GTR(&4)";
            this.toolTip1.SetToolTip(this._cbR3, "歯周組織再生誘導手術");
            // 
            // _cbR4
            // 
            this._cbR4.AutoSize = true;
            this._cbR4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbR4.Location = new System.Drawing.Point(12, 77);
            this._cbR4.Name = "_cbR4";
            this._cbR4.Size = new System.Drawing.Size(98, 23);
            this._cbR4.TabIndex = 4;
            this._cbR4.Text = "う蝕無痛(&5)";
            this.toolTip1.SetToolTip(this._cbR4, "う蝕歯無痛的窩洞形成加算");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._cbR6);
            this.groupBox1.Controls.Add(this._cbR5);
            this.groupBox1.Controls.Add(this._cbLabo);
            this.groupBox1.Controls.Add(this._cbAllowDetailedReceipt);
            this.groupBox1.Controls.Add(this._cbProsthesisManagement);
            this.groupBox1.Controls.Add(this._cbR4);
            this.groupBox1.Controls.Add(this._cbR1);
            this.groupBox1.Controls.Add(this._cbR3);
            this.groupBox1.Controls.Add(this._cbR2);
            this.groupBox1.Location = new System.Drawing.Point(7, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(231, 216);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "届出";
            // 
            // _cbR6
            // 
            this._cbR6.AutoSize = true;
            this._cbR6.Location = new System.Drawing.Point(12, 107);
            this._cbR6.Name = "_cbR6";
            this._cbR6.Size = new System.Drawing.Size(80, 22);
            this._cbR6.TabIndex = 6;
            this._cbR6.Text = "在歯管(&7)";
            this.toolTip1.SetToolTip(this._cbR6, "在宅患者歯科治療総合医療管理料");
            this._cbR6.UseVisualStyleBackColor = true;
            // 
            // _cbR5
            // 
            this._cbR5.AutoSize = true;
            this._cbR5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbR5.Location = new System.Drawing.Point(107, 77);
            this._cbR5.Name = "_cbR5";
            this._cbR5.Size = new System.Drawing.Size(74, 23);
            this._cbR5.TabIndex = 5;
            this._cbR5.Text = "医管(&6)";
            this.toolTip1.SetToolTip(this._cbR5, "歯科治療総合医療管理料");
            // 
            // _cbLabo
            // 
            this._cbLabo.AutoSize = true;
            this._cbLabo.Location = new System.Drawing.Point(11, 162);
            this._cbLabo.Name = "_cbLabo";
            this._cbLabo.Size = new System.Drawing.Size(159, 22);
            this._cbLabo.TabIndex = 8;
            this._cbLabo.Text = "歯科技工加算を算定する";
            this.toolTip1.SetToolTip(this._cbLabo, "歯科技工加算を算定する場合チェックします。");
            this._cbLabo.UseVisualStyleBackColor = true;
            // 
            // _cbAllowDetailedReceipt
            // 
            this._cbAllowDetailedReceipt.AutoSize = true;
            this._cbAllowDetailedReceipt.Location = new System.Drawing.Point(11, 135);
            this._cbAllowDetailedReceipt.Name = "_cbAllowDetailedReceipt";
            this._cbAllowDetailedReceipt.Size = new System.Drawing.Size(171, 22);
            this._cbAllowDetailedReceipt.TabIndex = 7;
            this._cbAllowDetailedReceipt.Text = "明細書発行加算を算定する";
            this._cbAllowDetailedReceipt.UseVisualStyleBackColor = true;
            // 
            // _tbUserFolderPath
            // 
            this._tbUserFolderPath.Location = new System.Drawing.Point(11, 25);
            this._tbUserFolderPath.Name = "_tbUserFolderPath";
            this._tbUserFolderPath.ReadOnly = true;
            this._tbUserFolderPath.Size = new System.Drawing.Size(321, 25);
            this._tbUserFolderPath.TabIndex = 0;
            this.toolTip1.SetToolTip(this._tbUserFolderPath, "LAN の時に使用します。1台で使うときは入力しないでください。");
            // 
            // _cbGeneralClinic
            // 
            this._cbGeneralClinic.AutoSize = true;
            this._cbGeneralClinic.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbGeneralClinic.Location = new System.Drawing.Point(6, 24);
            this._cbGeneralClinic.Name = "_cbGeneralClinic";
            this._cbGeneralClinic.Size = new System.Drawing.Size(100, 23);
            this._cbGeneralClinic.TabIndex = 0;
            this._cbGeneralClinic.Text = "一般歯科(&G)";
            this.toolTip1.SetToolTip(this._cbGeneralClinic, "一般歯科でチェックします");
            // 
            // _cbOrthodontic
            // 
            this._cbOrthodontic.AutoSize = true;
            this._cbOrthodontic.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbOrthodontic.Location = new System.Drawing.Point(118, 24);
            this._cbOrthodontic.Name = "_cbOrthodontic";
            this._cbOrthodontic.Size = new System.Drawing.Size(100, 23);
            this._cbOrthodontic.TabIndex = 1;
            this._cbOrthodontic.Text = "矯正歯科(&O)";
            this.toolTip1.SetToolTip(this._cbOrthodontic, "保険矯正を行う医院でチェックします");
            // 
            // _cbHeatingFee
            // 
            this._cbHeatingFee.AutoSize = true;
            this._cbHeatingFee.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbHeatingFee.Location = new System.Drawing.Point(18, 383);
            this._cbHeatingFee.Name = "_cbHeatingFee";
            this._cbHeatingFee.Size = new System.Drawing.Size(183, 23);
            this._cbHeatingFee.TabIndex = 12;
            this._cbHeatingFee.Text = "療養担当手当を算定する(&A)";
            this.toolTip1.SetToolTip(this._cbHeatingFee, "療養担当手当を算定する場合にチェックします");
            // 
            // _cbCommentPane
            // 
            this._cbCommentPane.AutoSize = true;
            this._cbCommentPane.Location = new System.Drawing.Point(18, 299);
            this._cbCommentPane.Name = "_cbCommentPane";
            this._cbCommentPane.Size = new System.Drawing.Size(190, 22);
            this._cbCommentPane.TabIndex = 9;
            this._cbCommentPane.Text = "コメントペインを表示する(&N)";
            this.toolTip1.SetToolTip(this._cbCommentPane, "イーグルのレセプト病名印刷判定ロジックを使わないでカルテ登録された全ての傷病名を印刷する");
            this._cbCommentPane.UseVisualStyleBackColor = true;
            // 
            // _cbPrintShareDetail
            // 
            this._cbPrintShareDetail.AutoSize = true;
            this._cbPrintShareDetail.Location = new System.Drawing.Point(18, 327);
            this._cbPrintShareDetail.Name = "_cbPrintShareDetail";
            this._cbPrintShareDetail.Size = new System.Drawing.Size(280, 22);
            this._cbPrintShareDetail.TabIndex = 10;
            this._cbPrintShareDetail.Text = "レセプトの患者負担額を1円単位で印刷する(&Z)";
            this.toolTip1.SetToolTip(this._cbPrintShareDetail, "レセプトの患者負担学を四捨五入しないで1円単位で印刷します。社保総括表の一部負担金も1円単位で計算します。");
            this._cbPrintShareDetail.UseVisualStyleBackColor = true;
            // 
            // _cbApplyRealFirstDate
            // 
            this._cbApplyRealFirstDate.AutoSize = true;
            this._cbApplyRealFirstDate.Location = new System.Drawing.Point(18, 355);
            this._cbApplyRealFirstDate.Name = "_cbApplyRealFirstDate";
            this._cbApplyRealFirstDate.Size = new System.Drawing.Size(393, 22);
            this._cbApplyRealFirstDate.TabIndex = 11;
            this._cbApplyRealFirstDate.Text = "保険証変更後のレセプトの診療開始日に実際の開始日を印刷する(&C)";
            this.toolTip1.SetToolTip(this._cbApplyRealFirstDate, "保険証が変わった場合に移行後の診療開始日を実際の\r\n診療開始日を印刷する地域ではオンにします。オフでは\r\n移行後の最初の診療日が診療開始日になります。");
            this._cbApplyRealFirstDate.UseVisualStyleBackColor = true;
            // 
            // _cbActivateToolTip
            // 
            this._cbActivateToolTip.AutoSize = true;
            this._cbActivateToolTip.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbActivateToolTip.Location = new System.Drawing.Point(18, 412);
            this._cbActivateToolTip.Name = "_cbActivateToolTip";
            this._cbActivateToolTip.Size = new System.Drawing.Size(311, 23);
            this._cbActivateToolTip.TabIndex = 13;
            this._cbActivateToolTip.Text = "2号カルテのペイン上でツールチップを表示する(&Q)";
            this.toolTip1.SetToolTip(this._cbActivateToolTip, "2号カルテペインのツールチップを表示する時はオンにして下さい。");
            // 
            // _cbUnmatchProcess
            // 
            this._cbUnmatchProcess.AutoSize = true;
            this._cbUnmatchProcess.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbUnmatchProcess.Location = new System.Drawing.Point(18, 441);
            this._cbUnmatchProcess.Name = "_cbUnmatchProcess";
            this._cbUnmatchProcess.Size = new System.Drawing.Size(243, 23);
            this._cbUnmatchProcess.TabIndex = 14;
            this._cbUnmatchProcess.Text = "領収書発行後の過不足金処理を行う(&S)";
            this.toolTip1.SetToolTip(this._cbUnmatchProcess, "領収書発行後にカルテを修正して過不足金が発生した場合に過不足金処理を行う場合はオンにします");
            // 
            // _cbIgnoreBasicFee
            // 
            this._cbIgnoreBasicFee.AutoSize = true;
            this._cbIgnoreBasicFee.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbIgnoreBasicFee.Location = new System.Drawing.Point(18, 470);
            this._cbIgnoreBasicFee.Name = "_cbIgnoreBasicFee";
            this._cbIgnoreBasicFee.Size = new System.Drawing.Size(183, 23);
            this._cbIgnoreBasicFee.TabIndex = 15;
            this._cbIgnoreBasicFee.Text = "基本診療料を算定しない(&V)";
            this.toolTip1.SetToolTip(this._cbIgnoreBasicFee, "医科病院等で他科で初診料、再診料を算定する場合にオンにします");
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._cbAllowMedicine);
            this.groupBox2.Controls.Add(this._cbAllowPrescription);
            this.groupBox2.Location = new System.Drawing.Point(244, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(201, 101);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "投薬";
            // 
            // _gbMaster
            // 
            this._gbMaster.Controls.Add(this._btnReset);
            this._gbMaster.Controls.Add(this._btnShowFolderBowserMaster);
            this._gbMaster.Controls.Add(this._tbUserFolderPath);
            this._gbMaster.Location = new System.Drawing.Point(12, 499);
            this._gbMaster.Name = "_gbMaster";
            this._gbMaster.Size = new System.Drawing.Size(441, 89);
            this._gbMaster.TabIndex = 16;
            this._gbMaster.TabStop = false;
            this._gbMaster.Text = "ユーザファイルの参照先";
            // 
            // _btnReset
            // 
            this._btnReset.AutoSize = true;
            this._btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnReset.Location = new System.Drawing.Point(338, 56);
            this._btnReset.Name = "_btnReset";
            this._btnReset.Size = new System.Drawing.Size(88, 27);
            this._btnReset.TabIndex = 2;
            this._btnReset.Text = "リセット(&R)";
            this._btnReset.Click += new System.EventHandler(this._btnReset_Click);
            // 
            // _btnShowFolderBowserMaster
            // 
            this._btnShowFolderBowserMaster.AutoSize = true;
            this._btnShowFolderBowserMaster.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnShowFolderBowserMaster.Location = new System.Drawing.Point(338, 23);
            this._btnShowFolderBowserMaster.Name = "_btnShowFolderBowserMaster";
            this._btnShowFolderBowserMaster.Size = new System.Drawing.Size(89, 27);
            this._btnShowFolderBowserMaster.TabIndex = 1;
            this._btnShowFolderBowserMaster.Text = "参照(&B)...";
            this._btnShowFolderBowserMaster.Click += new System.EventHandler(this._btnShowFolderBowserMaster_Click);
            // 
            // _btnResetHint
            // 
            this._btnResetHint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnResetHint.AutoSize = true;
            this._btnResetHint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnResetHint.Location = new System.Drawing.Point(129, 600);
            this._btnResetHint.Name = "_btnResetHint";
            this._btnResetHint.Size = new System.Drawing.Size(148, 27);
            this._btnResetHint.TabIndex = 17;
            this._btnResetHint.Text = "ヒントのリセット(&B)...";
            this._btnResetHint.Visible = false;
            this._btnResetHint.Click += new System.EventHandler(this._btnResetHint_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this._cbGeneralClinic);
            this.groupBox5.Controls.Add(this._cbOrthodontic);
            this.groupBox5.Location = new System.Drawing.Point(12, 234);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(231, 59);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "診療科目";
            // 
            // _lTab
            // 
            this._lTab.AutoSize = true;
            this._lTab.Location = new System.Drawing.Point(258, 226);
            this._lTab.Name = "_lTab";
            this._lTab.Size = new System.Drawing.Size(78, 18);
            this._lTab.TabIndex = 4;
            this._lTab.Text = "タブ位置(&E):";
            // 
            // _comTab
            // 
            this._comTab.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comTab.FormattingEnabled = true;
            this._comTab.Items.AddRange(new object[] {
            "上",
            "下",
            "左",
            "右"});
            this._comTab.Location = new System.Drawing.Point(349, 223);
            this._comTab.Name = "_comTab";
            this._comTab.Size = new System.Drawing.Size(53, 26);
            this._comTab.TabIndex = 5;
            // 
            // _comHouseCallTreatmentPeriod
            // 
            this._comHouseCallTreatmentPeriod.FormattingEnabled = true;
            this._comHouseCallTreatmentPeriod.Items.AddRange(new object[] {
            "",
            "10",
            "20",
            "30",
            "40",
            "50",
            "60"});
            this._comHouseCallTreatmentPeriod.Location = new System.Drawing.Point(349, 260);
            this._comHouseCallTreatmentPeriod.Name = "_comHouseCallTreatmentPeriod";
            this._comHouseCallTreatmentPeriod.Size = new System.Drawing.Size(53, 26);
            this._comHouseCallTreatmentPeriod.TabIndex = 7;
            this._comHouseCallTreatmentPeriod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _lHoueCallTime
            // 
            this._lHoueCallTime.AutoSize = true;
            this._lHoueCallTime.Location = new System.Drawing.Point(258, 263);
            this._lHoueCallTime.Name = "_lHoueCallTime";
            this._lHoueCallTime.Size = new System.Drawing.Size(85, 18);
            this._lHoueCallTime.TabIndex = 6;
            this._lHoueCallTime.Text = "訪問診療時間:";
            // 
            // _lMinute
            // 
            this._lMinute.AutoSize = true;
            this._lMinute.Location = new System.Drawing.Point(409, 263);
            this._lMinute.Name = "_lMinute";
            this._lMinute.Size = new System.Drawing.Size(20, 18);
            this._lMinute.TabIndex = 8;
            this._lMinute.Text = "分";
            // 
            // OptionForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(455, 630);
            this.Controls.Add(this._lMinute);
            this.Controls.Add(this._comHouseCallTreatmentPeriod);
            this.Controls.Add(this._lHoueCallTime);
            this.Controls.Add(this._cbIgnoreBasicFee);
            this.Controls.Add(this._cbUnmatchProcess);
            this.Controls.Add(this._cbActivateToolTip);
            this.Controls.Add(this._comTab);
            this.Controls.Add(this._lTab);
            this.Controls.Add(this._cbApplyRealFirstDate);
            this.Controls.Add(this._cbPrintShareDetail);
            this.Controls.Add(this._cbCommentPane);
            this.Controls.Add(this._cbHeatingFee);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this._btnResetHint);
            this.Controls.Add(this._gbPatientCodeNumber);
            this.Controls.Add(this._gbMaster);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "オプション";
            this._gbPatientCodeNumber.ResumeLayout(false);
            this._gbPatientCodeNumber.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this._gbMaster.ResumeLayout(false);
            this._gbMaster.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion	

		#region OnClosing - クローズイベントハンドラ
		/// -----------------------------------------------
		/// <summary>
		/// クローズイベントハンドラ
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>2 : OK 入力時チェック</remarks>
		/// -----------------------------------------------
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Only OK is validated, so Cancel and the title-bar close always go through. The OK
			// button's DialogResult property has already set DialogResult by the time its Click
			// handler runs, and that handler runs before this method.
			if ( DialogResult == DialogResult.OK)
			{
				// 2 : OK 入力時チェック
				if ( !(reg.IsMatch(_tbSeed.Text)) ||  !(reg.IsMatch(_tbStep.Text)))
				{
					// 数値以外が指定してある場合の処理
					MessageBox.Show("患者コードの初期値、ステップは数値のみ登録可能です。");
					// Cancelling the close keeps the dialog open. Settings were not written,
					// because _btnOK_Click returned early on the same test.
					e.Cancel = true;
					return;
				}
			}

			// The base call raises the Closing event for subscribers. It is skipped when
			// validation cancels above.
			base.OnClosing(e); // 一応基底クラスの処理も呼び出しておく
		}
		#endregion

		#region _btnOK_Click - OKボタンハンドラ
		/// -----------------------------------------------
		/// <summary>
		/// OKボタンハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// -----------------------------------------------
		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			// 患者コードが数値でない場合は保存しない（OnClosing で通知して閉じない）
			if ( !(reg.IsMatch(_tbSeed.Text)) ||  !(reg.IsMatch(_tbStep.Text)))
			{
				// Nothing is saved here. The message and the refusal to close come from OnClosing,
				// which repeats this check.
				return;
			}
			Global.Setting.Clinic.ProsthesisManagement = _cbProsthesisManagement.Checked;   // 補綴物管理
			Global.Setting.Clinic.R1 = _cbR1.Checked;					   	// 後期高齢者在宅診療口腔機能管理料（補管の届出で取れる）
			Global.Setting.Clinic.R2 = _cbR2.Checked;						// 歯科外来診療環境加算
			Global.Setting.Clinic.R3 = _cbR3.Checked;						// GTR誘導再生手術
			Global.Setting.Clinic.R4 = _cbR4.Checked;						// う蝕歯無痛加算
			Global.Setting.Clinic.R5 = _cbR5.Checked;						// 歯科治療総合医療管理料
            Global.Setting.Clinic.R6 = _cbR6.Checked;                       // 在宅患者歯科治療総合医療
			Global.Setting.Clinic.AllowMedicine = _cbAllowMedicine.Checked; // 院内投薬
			// AllowSpecifiedMedicine has no checkbox of its own and always follows the in-house
			// medication box.
			Global.Setting.Clinic.AllowSpecifiedMedicine = _cbAllowMedicine.Checked; // 院内投薬
			Global.Setting.Clinic.AllowPrescription = _cbAllowPrescription.Checked; // 処方せん発行
			Global.Setting.Clinic.AllowHeatingFee = _cbHeatingFee.Checked;         // 療養担当手当
			Global.Setting.Clinic.AllowDetailedReceipt = _cbAllowDetailedReceipt.Checked; // 明細書発行加算
			Global.Setting.Clinic.Labo = _cbLabo.Checked;                          // 歯科技工加算
			Global.Setting.Orthodontic = _cbOrthodontic.Checked;	               // 保険矯正
			Global.Setting.GeneralClinic = _cbGeneralClinic.Checked;               // 一般歯科医院
			Global.Setting.CommentPane = _cbCommentPane.Checked;                   // イーグルのコメントペイン表示
			Global.Setting.PrintShareDetail = _cbPrintShareDetail.Checked;         // レセプトに患者負担額を1円単位で印刷する
			Global.Setting.ApplyRealFirstDate = _cbApplyRealFirstDate.Checked;     // 保険切り替え時の診療開始日を移行後の保険の実際の切り替え開始日にする
			Global.Setting.ActivateToolTip = _cbActivateToolTip.Checked;			// 2号カルテペインのツールチップ
			Global.Setting.UnmatchProcess = _cbUnmatchProcess.Checked;				// 過不足金処理
			Global.Setting.IgnoreBasicFee = _cbIgnoreBasicFee.Checked;				// 基本診療料を算定しない。
 
			// This is the inverse of the constructor's cast, so it depends on the same item order.
			Global.Setting.TabAlignment = (TabAlignment)_comTab.SelectedIndex;


            // 訪問診療時間（10分単位）
            int tv;
            // The blank list item fails TryParse, so the stored period stays unchanged. Choosing
            // "30" stores 30.
            if (int.TryParse(_comHouseCallTreatmentPeriod.Text, out tv))
            {
                Global.Setting.HouseCallTreatmentPeriod = tv;
            }

			// ここから患者コード部分の処理
			if ((reg.IsMatch(_tbSeed.Text)) && int.TryParse(_tbSeed.Text, out tv))
			{
				// A digit string too large for int, such as "99999999999", fails TryParse. The old
				// seed is then kept without any message.
				Global.Setting.Clinic.Seed = tv;
			}
			if (( reg.IsMatch(_tbStep.Text)) && int.TryParse(_tbStep.Text, out tv))
			{
                // The step follows the same rule as the seed, including keeping the old value on
                // overflow.
                Global.Setting.Clinic.Step = tv;
			}

			// The settings are saved before the pointer folder is touched. A failure in
			// PointerFolder therefore leaves the other settings already saved.
			Global.Save();
			// ここから_gbMasterの処理

			if (_tbUserFolderPath.Text.Length > 0)
			{
				// ポインタファイルにフォルダを設定する
				PointerFolder.SetFolder(_tbUserFolderPath.Text);
			}
			else
			{
				// ポインタファイルを削除する
				PointerFolder.Delete();
			}
		}
		#endregion

		#region _btnShowFolderBowserMaster_Click - マスターフォルダブラウザCloseイベントハンドラー
		/// -----------------------------------------------
		/// <summary>
		/// マスターフォルダブラウザCloseイベントハンドラー
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// -----------------------------------------------
		private void _btnShowFolderBowserMaster_Click(object sender, System.EventArgs e)
		{
			// 変数宣言
			FolderBrowserDialog fd = new FolderBrowserDialog();
			// This lets the user create the target folder from inside the browser.
			fd.ShowNewFolderButton = true;

			if (DialogResult.OK == fd.ShowDialog())
			{
				Button btn = (Button)sender;
				// The handler is wired only to this button. The check keeps the text box from
				// being overwritten if the handler is ever shared.
				if (btn.Equals(_btnShowFolderBowserMaster))
				{
					// Only the text box changes here. Nothing is persisted until OK runs
					// _btnOK_Click.
					_tbUserFolderPath.Text = fd.SelectedPath;
				}
			}
		}
		#endregion

		#region _btnResetHint_Click - ヒント表示設定のリセットボタン
		/// -----------------------------------------------
		/// <summary>
		/// ヒント表示設定のリセットボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// -----------------------------------------------
		private void _btnResetHint_Click(object sender, System.EventArgs e)
		{
			// 変数宣言
			DialogResult dr = MessageBox.Show("ヒント表示設定をリセットします。よろしいですか？", Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

			// The question defaults to No (Button2), so pressing Enter does not reset the hints.
			if (DialogResult.Yes == dr)
			{
				// The reset and save happen immediately and stay in effect even if the dialog is
				// later cancelled.
				Global.Setting.Hint.Reset();
				Global.Save();
				// The button is disabled so the reset cannot be repeated in this session. The
				// designer also creates it hidden.
				_btnResetHint.Enabled = false;
			}
		}
		#endregion

		#region _tb_KeyPress - キー入力チェック
		/// -----------------------------------------------
		/// <summary>
		/// キー入力チェック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// -----------------------------------------------
		private void _tb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// 数値入力のみを対象としたチェック
			if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != '\b')
			{
				// Handled suppresses any character other than a digit or backspace ('\b'). The
				// seed, step and house-call period boxes share this handler.
				e.Handled = true;
			}
		}
		#endregion

        #region _btnReset_Click - リセットボタン処理
        /// <summary>
        /// リセットボタンが押された際に実行する処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _btnReset_Click(object sender, EventArgs e)
        {
            // Clearing the path makes the next OK call PointerFolder.Delete instead of SetFolder.
            _tbUserFolderPath.Text = "";
        }
        #endregion
    }
}
