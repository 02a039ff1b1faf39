/*
 * Shows a fixed-size dialog that loads clinic and activity options from Global.Setting into check
 * boxes and a film combo box, and writes them back only when OK is clicked. The constructor has to
 * call InitializeComponent before it reads any setting, because that call is where every control
 * gets created. The Cancel button carries DialogResult.Cancel and has no handler, so closing that
 * way leaves Global.Setting untouched. The OK button's Click handler copies each control back and
 * then calls Global.Save. Because that button also carries DialogResult.OK, a modal dialog closes
 * after the handler returns.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// アクティビティー設定ダイアログ
	/// </summary>
	public class ActivitySettingForm : StandardForm
	{
		private Button _btnCancel;
		private Button _btnOK;
		private System.ComponentModel.IContainer components;
		private CheckBox _cbUseDigitalXRay;
		private ToolTip toolTip1;
		private GroupBox groupBox3;
		private CheckBox _cbIgnoreActivity;
		private Label _laPantomo;
		/// <summary>
		/// The item order must match PantomoType, because the selected index is cast straight to
		/// and from that enum; reordering or inserting items shifts the stored value. With four
		/// items, indexes 0 to 3 are valid, and a stored value outside that range makes the
		/// SelectedIndex assignment in the constructor throw.
		/// </summary>
		private ComboBox _comPantomo;
		private GroupBox groupBox4;
		private CheckBox _cbDental1x;
		private CheckBox _cbUseChildLargeFilm;
		private CheckBox _cbUseWingFilm;
		private CheckBox _cbUseBTFilm;
		private CheckBox _cbUseChildSmallFilm;
		private CheckBox _cbUseDentalFilm;
		private GroupBox groupBox6;
		private CheckBox _cbAcuteResponse;
		private CheckBox _cbEngine;
		private CheckBox _cbTurbine;
		private GroupBox groupBox1;
		private CheckBox _cbConsultancyFee;
		private CheckBox _cbXRayDefaultOff;
		/// <summary>
		/// This box is enabled only when Global.Setting.OActDefault has exactly two entries. When
		/// disabled, it still shows its stored value and saves it back unchanged.
		/// </summary>
		private CheckBox _cbHideOActDialog;
		private CheckBox _cbHygienist;
		private CheckBox _cbHouseCallHygienist;
		private CheckBox _cbHygienist2;
		private CheckBox _cbHouseCallMaintenance;
		private CheckBox _cbResetPMTCDate;
		private CheckBox _cbEnsureDental;
		private CheckBox _cbDefaultCombinationImp;
		private CheckBox _cbDefaultProsthesisDiagnosis;
		private CheckBox _cbDefaultHardResinTooth;
		private CheckBox _cbHouseCallHygienistComment;
		private CheckBox _cbHouseCallHygienistAssist;

		/// <summary>コンストラクタ</summary>
		public ActivitySettingForm()
		{
			// This call must come first, since every control field stays null until it runs and
			// the loads below would throw.
			InitializeComponent();

			//OA辞書が完全一致した場合以外はダイアログは非表示のままで良い
			_cbHideOActDialog.Enabled = Global.Setting.OActDefault.Count == 2;

			//設定オプション
			_comPantomo.SelectedIndex = (int)Global.Setting.Clinic.PantomoType;
			// Each check box mirrors one Boolean setting, and the same pairs are written back in
			// _btnOK_Click, so a new option needs a line in both places.
			_cbUseDentalFilm.Checked = Global.Setting.Clinic.UseDentalTFilm;
			_cbUseBTFilm.			Checked = Global.Setting.Clinic.UseBTFilm;
			_cbUseWingFilm.			Checked = Global.Setting.Clinic.UseWingFilm;
			_cbUseChildLargeFilm.	Checked = Global.Setting.Clinic.UseChildLarge;
			_cbUseChildSmallFilm.	Checked = Global.Setting.Clinic.UseChildSmall;
			_cbUseDigitalXRay.Checked = Global.Setting.Clinic.UseDigitalXRay;
			_cbXRayDefaultOff.Checked = Global.Setting.Clinic.XRayDefaultOff;
			_cbDefaultCombinationImp.Checked = Global.Setting.Clinic.DefaultCombinationImp;
			_cbDefaultProsthesisDiagnosis.Checked = Global.Setting.Clinic.DefaultProsthesisDiagnosis;
			_cbDefaultHardResinTooth.Checked = Global.Setting.Clinic.DefaultHardResinTooth;
			_cbEnsureDental.Checked = Global.Setting.Clinic.EnsureDental;
			_cbDental1x.Checked = Global.Setting.Clinic.AllowDental1x;
			// These two options live on Global.Setting itself rather than on its Clinic object.
			_cbIgnoreActivity.Checked = Global.Setting.IgnoreActivity;
			_cbHideOActDialog.Checked = Global.Setting.HideOActDialog;
			_cbAcuteResponse.Checked = Global.Setting.Clinic.AcuteResponse;
			_cbHouseCallHygienistAssist.Checked = Global.Setting.Clinic.HouseCallHygienistAssist;
			_cbHouseCallHygienist.Checked = Global.Setting.Clinic.HouseCallHygienist;
			_cbHouseCallHygienistComment.Checked = Global.Setting.Clinic.HouseCallHygienistComment;
			_cbHouseCallMaintenance.Checked = Global.Setting.Clinic.HouseCallMaintenance;
			_cbEngine.Checked = Global.Setting.Clinic.Engine;
			_cbTurbine.Checked = Global.Setting.Clinic.Turbine;
			_cbConsultancyFee.Checked = Global.Setting.Clinic.ConsultancyFee;
			_cbHygienist.Checked = Global.Setting.Clinic.Hygienist;
			_cbHygienist2.Checked = Global.Setting.Clinic.Hygienist2;
			_cbResetPMTCDate.Checked = Global.Setting.Clinic.ResetPMTCDate;
		}

		//正規表現クラス
		private Regex reg = new Regex("[0-9]+$");

		/// <summary> 使用中のリソースをすべてクリーンアップします。 </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is disposed only on explicit disposal. That also releases toolTip1,
			// which was created with this container.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._cbUseDigitalXRay = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._cbIgnoreActivity = new System.Windows.Forms.CheckBox();
			this._cbUseBTFilm = new System.Windows.Forms.CheckBox();
			this._cbUseWingFilm = new System.Windows.Forms.CheckBox();
			this._cbUseChildLargeFilm = new System.Windows.Forms.CheckBox();
			this._cbUseChildSmallFilm = new System.Windows.Forms.CheckBox();
			this._cbUseDentalFilm = new System.Windows.Forms.CheckBox();
			this._cbConsultancyFee = new System.Windows.Forms.CheckBox();
			this._cbHideOActDialog = new System.Windows.Forms.CheckBox();
			this._cbXRayDefaultOff = new System.Windows.Forms.CheckBox();
			this._cbHygienist = new System.Windows.Forms.CheckBox();
			this._cbHygienist2 = new System.Windows.Forms.CheckBox();
			this._cbResetPMTCDate = new System.Windows.Forms.CheckBox();
			this._cbEnsureDental = new System.Windows.Forms.CheckBox();
			this._cbDefaultCombinationImp = new System.Windows.Forms.CheckBox();
			this._cbDefaultProsthesisDiagnosis = new System.Windows.Forms.CheckBox();
			this._cbDefaultHardResinTooth = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this._laPantomo = new System.Windows.Forms.Label();
			this._comPantomo = new System.Windows.Forms.ComboBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this._cbDental1x = new System.Windows.Forms.CheckBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this._cbHouseCallHygienistComment = new System.Windows.Forms.CheckBox();
			this._cbHouseCallMaintenance = new System.Windows.Forms.CheckBox();
			this._cbHouseCallHygienist = new System.Windows.Forms.CheckBox();
			this._cbTurbine = new System.Windows.Forms.CheckBox();
			this._cbEngine = new System.Windows.Forms.CheckBox();
			this._cbAcuteResponse = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._cbHouseCallHygienistAssist = new System.Windows.Forms.CheckBox();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(534, 564);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 10;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(453, 564);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 9;
			this._btnOK.Text = "OK";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _cbUseDigitalXRay
			// 
			this._cbUseDigitalXRay.AutoSize = true;
			this._cbUseDigitalXRay.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbUseDigitalXRay.Location = new System.Drawing.Point(18, 167);
			this._cbUseDigitalXRay.Name = "_cbUseDigitalXRay";
			this._cbUseDigitalXRay.Size = new System.Drawing.Size(177, 23);
			this._cbUseDigitalXRay.TabIndex = 5;
			this._cbUseDigitalXRay.Text = "デジタルレントゲンを使う";
			this.toolTip1.SetToolTip(this._cbUseDigitalXRay, "デジタルレントゲンを使う場合にチェックします。");
			// 
			// _cbIgnoreActivity
			// 
			this._cbIgnoreActivity.AutoSize = true;
			this._cbIgnoreActivity.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbIgnoreActivity.Location = new System.Drawing.Point(36, 429);
			this._cbIgnoreActivity.Name = "_cbIgnoreActivity";
			this._cbIgnoreActivity.Size = new System.Drawing.Size(423, 23);
			this._cbIgnoreActivity.TabIndex = 2;
			this._cbIgnoreActivity.Text = "処置の直接入力時にアクティビティー制約による絞り込みを行わない(&A)";
			this.toolTip1.SetToolTip(this._cbIgnoreActivity, "チェックすると処置登録時にアクティビティー制約を無効にしてアクティビティー辞書にない\r\n処置項目もカルテに登録できるようになります。");
			// 
			// _cbUseBTFilm
			// 
			this._cbUseBTFilm.AutoSize = true;
			this._cbUseBTFilm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbUseBTFilm.Location = new System.Drawing.Point(18, 53);
			this._cbUseBTFilm.Name = "_cbUseBTFilm";
			this._cbUseBTFilm.Size = new System.Drawing.Size(153, 23);
			this._cbUseBTFilm.TabIndex = 1;
			this._cbUseBTFilm.Text = "咬合型フィルムを使う";
			this.toolTip1.SetToolTip(this._cbUseBTFilm, "咬合型フィルムを使う医院ではチェックします");
			// 
			// _cbUseWingFilm
			// 
			this._cbUseWingFilm.AutoSize = true;
			this._cbUseWingFilm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbUseWingFilm.Location = new System.Drawing.Point(18, 81);
			this._cbUseWingFilm.Name = "_cbUseWingFilm";
			this._cbUseWingFilm.Size = new System.Drawing.Size(153, 23);
			this._cbUseWingFilm.TabIndex = 2;
			this._cbUseWingFilm.Text = "咬翼型フィルムを使う";
			this.toolTip1.SetToolTip(this._cbUseWingFilm, "咬翼型フィルムを使う医院ではチェックします");
			// 
			// _cbUseChildLargeFilm
			// 
			this._cbUseChildLargeFilm.AutoSize = true;
			this._cbUseChildLargeFilm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbUseChildLargeFilm.Location = new System.Drawing.Point(18, 109);
			this._cbUseChildLargeFilm.Name = "_cbUseChildLargeFilm";
			this._cbUseChildLargeFilm.Size = new System.Drawing.Size(230, 23);
			this._cbUseChildLargeFilm.TabIndex = 3;
			this._cbUseChildLargeFilm.Text = "小児型(大・2.2x3.5)フィルムを使う";
			this.toolTip1.SetToolTip(this._cbUseChildLargeFilm, "小児型(2.2x3.5)フィルムを使う医院ではチェックします");
			// 
			// _cbUseChildSmallFilm
			// 
			this._cbUseChildSmallFilm.AutoSize = true;
			this._cbUseChildSmallFilm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbUseChildSmallFilm.Location = new System.Drawing.Point(18, 138);
			this._cbUseChildSmallFilm.Name = "_cbUseChildSmallFilm";
			this._cbUseChildSmallFilm.Size = new System.Drawing.Size(219, 23);
			this._cbUseChildSmallFilm.TabIndex = 4;
			this._cbUseChildSmallFilm.Text = "小児型(小・2.4x3)フィルムを使う";
			this.toolTip1.SetToolTip(this._cbUseChildSmallFilm, "小児型(2.4x3)フィルムを使う医院ではチェックします");
			// 
			// _cbUseDentalFilm
			// 
			this._cbUseDentalFilm.AutoSize = true;
			this._cbUseDentalFilm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbUseDentalFilm.Location = new System.Drawing.Point(18, 25);
			this._cbUseDentalFilm.Name = "_cbUseDentalFilm";
			this._cbUseDentalFilm.Size = new System.Drawing.Size(153, 23);
			this._cbUseDentalFilm.TabIndex = 0;
			this._cbUseDentalFilm.Text = "標準型フィルムを使う";
			this.toolTip1.SetToolTip(this._cbUseDentalFilm, "標準型フィルムを使う医院ではチェックします");
			// 
			// _cbConsultancyFee
			// 
			this._cbConsultancyFee.AutoSize = true;
			this._cbConsultancyFee.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbConsultancyFee.Location = new System.Drawing.Point(18, 24);
			this._cbConsultancyFee.Name = "_cbConsultancyFee";
			this._cbConsultancyFee.Size = new System.Drawing.Size(237, 23);
			this._cbConsultancyFee.TabIndex = 0;
			this._cbConsultancyFee.Text = "歯科疾患管理料をデフォルト算定する";
			this.toolTip1.SetToolTip(this._cbConsultancyFee, "歯管算定チェックボックスのチェックをデフォルトでオンにします");
			// 
			// _cbHideOActDialog
			// 
			this._cbHideOActDialog.AutoSize = true;
			this._cbHideOActDialog.Location = new System.Drawing.Point(36, 458);
			this._cbHideOActDialog.Name = "_cbHideOActDialog";
			this._cbHideOActDialog.Size = new System.Drawing.Size(266, 22);
			this._cbHideOActDialog.TabIndex = 3;
			this._cbHideOActDialog.Text = "OAカートリッジダイアログを表示しない(&Y)";
			this.toolTip1.SetToolTip(this._cbHideOActDialog, "アクティビティーから浸麻、伝麻を算定する場合はOAカートリッジダイアログを表示しません。");
			this._cbHideOActDialog.UseVisualStyleBackColor = true;
			// 
			// _cbXRayDefaultOff
			// 
			this._cbXRayDefaultOff.AutoSize = true;
			this._cbXRayDefaultOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbXRayDefaultOff.Location = new System.Drawing.Point(18, 196);
			this._cbXRayDefaultOff.Name = "_cbXRayDefaultOff";
			this._cbXRayDefaultOff.Size = new System.Drawing.Size(225, 23);
			this._cbXRayDefaultOff.TabIndex = 6;
			this._cbXRayDefaultOff.Text = "デンタルのデフォルトをオフにする";
			this.toolTip1.SetToolTip(this._cbXRayDefaultOff, "デジタルレントゲンを使う場合にチェックします。");
			// 
			// _cbHygienist
			// 
			this._cbHygienist.AutoSize = true;
			this._cbHygienist.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbHygienist.Location = new System.Drawing.Point(18, 53);
			this._cbHygienist.Name = "_cbHygienist";
			this._cbHygienist.Size = new System.Drawing.Size(261, 23);
			this._cbHygienist.TabIndex = 1;
			this._cbHygienist.Text = "歯科衛生実地指導料をデフォルト算定する";
			this.toolTip1.SetToolTip(this._cbHygienist, "歯科衛生実地指導料チェックボックスのチェックをデフォルトでオンにします。\r\n常勤歯科衛生士がいる医院ではオンにして下さい。");
			// 
			// _cbHygienist2
			// 
			this._cbHygienist2.AutoSize = true;
			this._cbHygienist2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbHygienist2.Location = new System.Drawing.Point(18, 83);
			this._cbHygienist2.Name = "_cbHygienist2";
			this._cbHygienist2.Size = new System.Drawing.Size(244, 23);
			this._cbHygienist2.TabIndex = 2;
			this._cbHygienist2.Text = "歯科衛生実地指導料2を算定候補にする";
			this.toolTip1.SetToolTip(this._cbHygienist2, "歯科衛生実地指導料2を算定候補にします。");
			// 
			// _cbResetPMTCDate
			// 
			this._cbResetPMTCDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbResetPMTCDate.Location = new System.Drawing.Point(18, 112);
			this._cbResetPMTCDate.Name = "_cbResetPMTCDate";
			this._cbResetPMTCDate.Size = new System.Drawing.Size(261, 48);
			this._cbResetPMTCDate.TabIndex = 3;
			this._cbResetPMTCDate.Text = "初診料算定で機械的歯面清掃加算の前回算定日をリセットする";
			this.toolTip1.SetToolTip(this._cbResetPMTCDate, "初診料算定で機械的歯面清掃加算の前回算定日をリセットする時にオンにします。\r\nオフにすると初診日より以前に機械的歯面清掃加算の前回があれば前回算定日にします。\r\nこれは地域により解釈が異なります。デフォルトはオンです。");
			// 
			// _cbEnsureDental
			// 
			this._cbEnsureDental.AutoSize = true;
			this._cbEnsureDental.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbEnsureDental.Location = new System.Drawing.Point(18, 225);
			this._cbEnsureDental.Name = "_cbEnsureDental";
			this._cbEnsureDental.Size = new System.Drawing.Size(249, 23);
			this._cbEnsureDental.TabIndex = 7;
			this._cbEnsureDental.Text = "加圧根充後は症状確認の点数を算定する";
			this.toolTip1.SetToolTip(this._cbEnsureDental, "加圧根充後の確認のデンタルは常に症状確認の点数を使う時にオンです。\r\nオフにすると加圧根充部位にデンタルの算定がないと1枚目のデンタルの点数を算定します。");
			// 
			// _cbDefaultCombinationImp
			// 
			this._cbDefaultCombinationImp.AutoSize = true;
			this._cbDefaultCombinationImp.Location = new System.Drawing.Point(36, 486);
			this._cbDefaultCombinationImp.Name = "_cbDefaultCombinationImp";
			this._cbDefaultCombinationImp.Size = new System.Drawing.Size(201, 22);
			this._cbDefaultCombinationImp.TabIndex = 4;
			this._cbDefaultCombinationImp.Text = "連合印象をデフォルトにする(&C)";
			this.toolTip1.SetToolTip(this._cbDefaultCombinationImp, "義歯の印象で連合印象をデフォルトにします");
			this._cbDefaultCombinationImp.UseVisualStyleBackColor = true;
			// 
			// _cbDefaultProsthesisDiagnosis
			// 
			this._cbDefaultProsthesisDiagnosis.AutoSize = true;
			this._cbDefaultProsthesisDiagnosis.Location = new System.Drawing.Point(36, 514);
			this._cbDefaultProsthesisDiagnosis.Name = "_cbDefaultProsthesisDiagnosis";
			this._cbDefaultProsthesisDiagnosis.Size = new System.Drawing.Size(213, 22);
			this._cbDefaultProsthesisDiagnosis.TabIndex = 5;
			this._cbDefaultProsthesisDiagnosis.Text = "補診のデフォルトをオンにする(&R)";
			this.toolTip1.SetToolTip(this._cbDefaultProsthesisDiagnosis, "補診のデフォルトをオンにします");
			this._cbDefaultProsthesisDiagnosis.UseVisualStyleBackColor = true;
			// 
			// _cbDefaultHardResinTooth
			// 
			this._cbDefaultHardResinTooth.AutoSize = true;
			this._cbDefaultHardResinTooth.Location = new System.Drawing.Point(36, 542);
			this._cbDefaultHardResinTooth.Name = "_cbDefaultHardResinTooth";
			this._cbDefaultHardResinTooth.Size = new System.Drawing.Size(274, 22);
			this._cbDefaultHardResinTooth.TabIndex = 6;
			this._cbDefaultHardResinTooth.Text = "人工歯のデフォルトを硬質レジン歯にする(&H)";
			this.toolTip1.SetToolTip(this._cbDefaultHardResinTooth, "人工歯のデフォルトを硬質レジン歯にします");
			this._cbDefaultHardResinTooth.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this._cbEnsureDental);
			this.groupBox3.Controls.Add(this._cbXRayDefaultOff);
			this.groupBox3.Controls.Add(this._cbUseDentalFilm);
			this.groupBox3.Controls.Add(this._cbUseChildSmallFilm);
			this.groupBox3.Controls.Add(this._cbUseChildLargeFilm);
			this.groupBox3.Controls.Add(this._cbUseWingFilm);
			this.groupBox3.Controls.Add(this._cbUseBTFilm);
			this.groupBox3.Controls.Add(this._cbUseDigitalXRay);
			this.groupBox3.Location = new System.Drawing.Point(12, 100);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(276, 309);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "デンタル";
			// 
			// _laPantomo
			// 
			this._laPantomo.AutoSize = true;
			this._laPantomo.Location = new System.Drawing.Point(15, 23);
			this._laPantomo.Name = "_laPantomo";
			this._laPantomo.Size = new System.Drawing.Size(126, 18);
			this._laPantomo.TabIndex = 0;
			this._laPantomo.Text = "パントモフィルム(&P):";
			// 
			// _comPantomo
			// 
			this._comPantomo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comPantomo.FormattingEnabled = true;
			this._comPantomo.Items.AddRange(new object[] {
            "指定無し",
            "大(20.3x30.5)",
            "小(15x30)",
            "デジタル"});
			this._comPantomo.Location = new System.Drawing.Point(147, 19);
			this._comPantomo.Name = "_comPantomo";
			this._comPantomo.Size = new System.Drawing.Size(121, 26);
			this._comPantomo.TabIndex = 1;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this._cbDental1x);
			this.groupBox4.Controls.Add(this._laPantomo);
			this.groupBox4.Controls.Add(this._comPantomo);
			this.groupBox4.Location = new System.Drawing.Point(12, 12);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(276, 82);
			this.groupBox4.TabIndex = 0;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "全顎撮影";
			// 
			// _cbDental1x
			// 
			this._cbDental1x.AutoSize = true;
			this._cbDental1x.Location = new System.Drawing.Point(18, 53);
			this._cbDental1x.Name = "_cbDental1x";
			this._cbDental1x.Size = new System.Drawing.Size(125, 22);
			this._cbDental1x.TabIndex = 2;
			this._cbDental1x.Text = "全顎1&x枚法を使う";
			this._cbDental1x.UseVisualStyleBackColor = true;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this._cbHouseCallHygienistAssist);
			this.groupBox6.Controls.Add(this._cbHouseCallHygienistComment);
			this.groupBox6.Controls.Add(this._cbHouseCallMaintenance);
			this.groupBox6.Controls.Add(this._cbHouseCallHygienist);
			this.groupBox6.Controls.Add(this._cbTurbine);
			this.groupBox6.Controls.Add(this._cbEngine);
			this.groupBox6.Controls.Add(this._cbAcuteResponse);
			this.groupBox6.Location = new System.Drawing.Point(295, 184);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(319, 225);
			this.groupBox6.TabIndex = 8;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "訪問診療";
			// 
			// _cbHouseCallHygienistComment
			// 
			this._cbHouseCallHygienistComment.AutoSize = true;
			this._cbHouseCallHygienistComment.Location = new System.Drawing.Point(18, 167);
			this._cbHouseCallHygienistComment.Name = "_cbHouseCallHygienistComment";
			this._cbHouseCallHygienistComment.Size = new System.Drawing.Size(291, 22);
			this._cbHouseCallHygienistComment.TabIndex = 5;
			this._cbHouseCallHygienistComment.Text = "訪問歯科衛生士指導料の摘要欄に人数を記載する";
			this._cbHouseCallHygienistComment.UseVisualStyleBackColor = true;
			// 
			// _cbHouseCallMaintenance
			// 
			this._cbHouseCallMaintenance.AutoSize = true;
			this._cbHouseCallMaintenance.Location = new System.Drawing.Point(18, 82);
			this._cbHouseCallMaintenance.Name = "_cbHouseCallMaintenance";
			this._cbHouseCallMaintenance.Size = new System.Drawing.Size(219, 22);
			this._cbHouseCallMaintenance.TabIndex = 2;
			this._cbHouseCallMaintenance.Text = "歯科疾患在宅療養管理料を算定する";
			this._cbHouseCallMaintenance.UseVisualStyleBackColor = true;
			// 
			// _cbHouseCallHygienist
			// 
			this._cbHouseCallHygienist.AutoSize = true;
			this._cbHouseCallHygienist.Location = new System.Drawing.Point(18, 54);
			this._cbHouseCallHygienist.Name = "_cbHouseCallHygienist";
			this._cbHouseCallHygienist.Size = new System.Drawing.Size(207, 22);
			this._cbHouseCallHygienist.TabIndex = 1;
			this._cbHouseCallHygienist.Text = "訪問歯科衛生士指導料を算定する";
			this._cbHouseCallHygienist.UseVisualStyleBackColor = true;
			// 
			// _cbTurbine
			// 
			this._cbTurbine.AutoSize = true;
			this._cbTurbine.Location = new System.Drawing.Point(18, 139);
			this._cbTurbine.Name = "_cbTurbine";
			this._cbTurbine.Size = new System.Drawing.Size(135, 22);
			this._cbTurbine.TabIndex = 4;
			this._cbTurbine.Text = "タービンを使用する";
			this._cbTurbine.UseVisualStyleBackColor = true;
			// 
			// _cbEngine
			// 
			this._cbEngine.AutoSize = true;
			this._cbEngine.Location = new System.Drawing.Point(18, 111);
			this._cbEngine.Name = "_cbEngine";
			this._cbEngine.Size = new System.Drawing.Size(135, 22);
			this._cbEngine.TabIndex = 3;
			this._cbEngine.Text = "エンジンを使用する";
			this._cbEngine.UseVisualStyleBackColor = true;
			// 
			// _cbAcuteResponse
			// 
			this._cbAcuteResponse.AutoSize = true;
			this._cbAcuteResponse.Location = new System.Drawing.Point(18, 25);
			this._cbAcuteResponse.Name = "_cbAcuteResponse";
			this._cbAcuteResponse.Size = new System.Drawing.Size(159, 22);
			this._cbAcuteResponse.TabIndex = 0;
			this._cbAcuteResponse.Text = "急性対応加算を算定する";
			this._cbAcuteResponse.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._cbResetPMTCDate);
			this.groupBox1.Controls.Add(this._cbHygienist2);
			this.groupBox1.Controls.Add(this._cbHygienist);
			this.groupBox1.Controls.Add(this._cbConsultancyFee);
			this.groupBox1.Location = new System.Drawing.Point(295, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(319, 166);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "管理料・指導料";
			// 
			// _cbHouseCallHygienistAssist
			// 
			this._cbHouseCallHygienistAssist.AutoSize = true;
			this._cbHouseCallHygienistAssist.Location = new System.Drawing.Point(18, 195);
			this._cbHouseCallHygienistAssist.Name = "_cbHouseCallHygienistAssist";
			this._cbHouseCallHygienistAssist.Size = new System.Drawing.Size(207, 22);
			this._cbHouseCallHygienistAssist.TabIndex = 6;
			this._cbHouseCallHygienistAssist.Text = "歯科訪問診療補助加算を算定する";
			this._cbHouseCallHygienistAssist.UseVisualStyleBackColor = true;
			// 
			// ActivitySettingForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(625, 594);
			this.Controls.Add(this._cbDefaultHardResinTooth);
			this.Controls.Add(this._cbDefaultProsthesisDiagnosis);
			this.Controls.Add(this._cbDefaultCombinationImp);
			this.Controls.Add(this._cbHideOActDialog);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this._cbIgnoreActivity);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ActivitySettingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "アクティビティー設定";
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Writes every control back without checking it, in the same pairs the constructor loaded,
		/// so an option left untouched is saved with its original value.
		/// </summary>
		private void _btnOK_Click(object sender, EventArgs e)
		{
			//設定オプション
			Global.Setting.Clinic.PantomoType = (PantomoType)_comPantomo.SelectedIndex;
			// The check box states map one-to-one onto the Clinic Boolean properties, with no
			// option depending on another.
			Global.Setting.Clinic.UseDentalTFilm = _cbUseDentalFilm.Checked;
			Global.Setting.Clinic.UseBTFilm = _cbUseBTFilm.Checked;
			Global.Setting.Clinic.UseWingFilm = _cbUseWingFilm.Checked;
			Global.Setting.Clinic.UseChildLarge = _cbUseChildLargeFilm.Checked;
			Global.Setting.Clinic.UseChildSmall = _cbUseChildSmallFilm.Checked;
			Global.Setting.Clinic.UseDigitalXRay = _cbUseDigitalXRay.Checked;
			Global.Setting.Clinic.XRayDefaultOff = _cbXRayDefaultOff.Checked;
			Global.Setting.Clinic.EnsureDental = _cbEnsureDental.Checked;
			Global.Setting.Clinic.DefaultCombinationImp = _cbDefaultCombinationImp.Checked;
			Global.Setting.Clinic.DefaultProsthesisDiagnosis = _cbDefaultProsthesisDiagnosis.Checked;
			Global.Setting.Clinic.DefaultHardResinTooth = _cbDefaultHardResinTooth.Checked;
			Global.Setting.Clinic.AllowDental1x = _cbDental1x.Checked;
			Global.Setting.Clinic.AcuteResponse = _cbAcuteResponse.Checked;
			Global.Setting.Clinic.HouseCallHygienistAssist = _cbHouseCallHygienistAssist.Checked;
			Global.Setting.Clinic.HouseCallHygienist = _cbHouseCallHygienist.Checked;
			Global.Setting.Clinic.HouseCallHygienistComment = _cbHouseCallHygienistComment.Checked;
			Global.Setting.Clinic.Engine = _cbEngine.Checked;
			Global.Setting.Clinic.Turbine = _cbTurbine.Checked;
			Global.Setting.Clinic.ConsultancyFee = _cbConsultancyFee.Checked;
			Global.Setting.Clinic.Hygienist = _cbHygienist.Checked;
			Global.Setting.Clinic.HouseCallMaintenance = _cbHouseCallMaintenance.Checked;
			Global.Setting.Clinic.Hygienist2 = _cbHygienist2.Checked;
			Global.Setting.Clinic.ResetPMTCDate = _cbResetPMTCDate.Checked;
			// The two non-clinic options go to Global.Setting directly, mirroring the constructor.
			Global.Setting.IgnoreActivity = _cbIgnoreActivity.Checked;
			Global.Setting.HideOActDialog = _cbHideOActDialog.Checked;
			// Saving runs after all assignments, so the persisted copy holds the complete set from
			// this dialog. The settings in memory are already changed by this point, even if the
			// save fails.
			Global.Save();
		}
	}
}
