/*
 * A modal dialog that edits one disease-master item in place. OnLoad copies the item into the
 * controls, OnClosing checks the input when the dialog is closing with OK, and OnClosed writes the
 * controls back into that same item only after OK. The constructor's list view supplies the codes
 * already in use, and the master object supplies the allowed code range. The ministry code box
 * looks up the official name and short name whenever it passes validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using GarreRen.AllaRa.GovernmentMaster;
using System.Text.RegularExpressions;

namespace GarreRen.AllaRa {
    public class EditDiseaseItemForm : StandardForm {
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOK;
        private System.ComponentModel.IContainer components;

        DiseaseItem _di;
		private System.Windows.Forms.TextBox _tbCodeNumber;
		private System.Windows.Forms.TextBox _tbBaseName;
		private System.Windows.Forms.Label _laBaseName;
		private System.Windows.Forms.TextBox _tbRezeptName;
		private System.Windows.Forms.Label _laRezeptName;
		private System.Windows.Forms.TextBox _tbKarteName;
		private System.Windows.Forms.Label _laKarteName;
		private System.Windows.Forms.CheckBox _cbDisabled;
		private System.Windows.Forms.Label _laExplanation;
		private System.Windows.Forms.TextBox _tbExplanation;
		private System.Windows.Forms.Label _laCodeNumber;
		private System.Windows.Forms.CheckBox _cbSeries;
		private System.Windows.Forms.CheckBox _cbMerge;
		private System.Windows.Forms.CheckBox _cbRejectExtraFee;
		private System.Windows.Forms.Label _laEqual;
		private System.Windows.Forms.TextBox _tbEqual;
		private System.Windows.Forms.ListView _lv;
		private System.Windows.Forms.CheckBox _cbDentureOnTooth;
		private System.Windows.Forms.CheckBox _cbInstantDenture;
		private System.Windows.Forms.CheckBox _cbDenture;
		private System.Windows.Forms.CheckBox _cbAllowSection;
		private System.Windows.Forms.ComboBox _comToothSelectionMode;
		private System.Windows.Forms.Label _laToothSelectionMode;
		private System.Windows.Forms.CheckBox _cbOwnExpense;
		private System.Windows.Forms.TextBox _tbGovernmentCode;
		private System.Windows.Forms.Label _laGovernmentCode;
		private System.Windows.Forms.TextBox _tbGovernmentName;
		private System.Windows.Forms.Label _laGovernmentName;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox _tbGovernmentShortName;
		private System.Windows.Forms.Label _laGovernmentShortName;
		private System.Windows.Forms.CheckBox _cbNotPrintRezept;
        private System.Windows.Forms.CheckBox _cbNotPrintTeethNumber;
        /// <summary>
        /// Supplies the InRange check for code numbers in OnClosing.
        /// </summary>
        private DiseaseMaster _dm;

        /// <summary>
        /// Matches one or more ASCII digits with nothing else, so an empty string does not match.
        /// </summary>
        Regex _reg = new Regex("^[0-9]+$");

        /// <summary>
        /// The lv argument may be null; OnClosing then skips the duplicate-code check.
        /// </summary>
        public EditDiseaseItemForm(DiseaseMaster dm, DiseaseItem di, ListView lv) {
            InitializeComponent();
            _di = di;
            _lv = lv;
            _dm = dm;

            this.Text = "傷病名項目編集";
            // The equivalent-code field stays hidden, but it is still filled on load and read back
            // on OK, so its stored value is kept unchanged.
            _laEqual.Visible = false;
            _tbEqual.Visible = false;
        }
        override protected void OnLoad(EventArgs e) {
            base.OnLoad(e);
            FromDiseaseItem(_di);
        }
        void FromDiseaseItem(DiseaseItem di) {
			_tbCodeNumber.Text = di.CodeNumber.ToString();
			_cbDisabled.Checked = di.Disabled;
			_tbBaseName.Text = di.BaseName;
			_tbRezeptName.Text = di.RezeptName;
			_tbKarteName.Text = di.KarteName;
            _tbExplanation.Text = di.Explanation;
			_cbSeries.Checked = di.Series;
			_cbMerge.Checked = di.Merge;
			_cbRejectExtraFee.Checked = di.RejectExtraFee;
			_tbEqual.Text = di.EqualCodeNumber.ToString();
			_cbDenture.Checked = di.IsDenture;
			_cbDentureOnTooth.Checked = di.DentureOnTooth;
			_cbInstantDenture.Checked = di.InstantDenture;
			_cbAllowSection.Checked = di.AllowHemisection;
			_cbOwnExpense.Checked = di.OwnExpense;
            _cbNotPrintRezept.Checked = di.NotPrintRezept;
            _cbNotPrintTeethNumber.Checked = di.NotPrintTeethNumber;
			_tbGovernmentCode.Text = di.GovernmentMasterCode.ToString();
            SetGovernmentMasterName();
			// The enum value is used directly as the combo index. Its values must line up with the
			// six items in InitializeComponent, or setting the index throws. ToDiseaseItem casts
			// the index back the same way.
			_comToothSelectionMode.SelectedIndex = (int)di.ToothSelectionMode;
		}
		/// <summary>
		/// Returns the box's integer only when the text is all digits, and 0 otherwise. For
		/// example, "0123" gives 123, while "" or "12a" gives 0.
		/// </summary>
		int GetValue(TextBox tb){
			if(_reg.IsMatch(tb.Text)){
				return int.Parse(tb.Text);
			}else{
				return 0;
			}
        }
        void ToDiseaseItem(DiseaseItem di) {
			di.CodeNumber = GetValue(_tbCodeNumber);
			di.Disabled = _cbDisabled.Checked;
			di.BaseName = _tbBaseName.Text;
			di.RezeptName = _tbRezeptName.Text;
			di.KarteName = _tbKarteName.Text;
            di.Explanation = _tbExplanation.Text;
			di.Series = _cbSeries.Checked;
			di.Merge = _cbMerge.Checked;
			di.RejectExtraFee = _cbRejectExtraFee.Checked;
			di.EqualCodeNumber = GetValue(_tbEqual);
			di.IsDenture = _cbDenture.Checked;
			di.DentureOnTooth = _cbDentureOnTooth.Checked;
			di.InstantDenture = _cbInstantDenture.Checked;
			di.AllowHemisection = _cbAllowSection.Checked;
			di.OwnExpense = _cbOwnExpense.Checked;
            di.NotPrintRezept = _cbNotPrintRezept.Checked;
            di.NotPrintTeethNumber = _cbNotPrintTeethNumber.Checked;
            di.GovernmentMasterCode = GetValue(_tbGovernmentCode);
			di.ToothSelectionMode = (ToothSelectionMode)_comToothSelectionMode.SelectedIndex;
        }

        protected override void Dispose( bool disposing ) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
			this._laToothSelectionMode = new System.Windows.Forms.Label();
			this._comToothSelectionMode = new System.Windows.Forms.ComboBox();
			this._cbOwnExpense = new System.Windows.Forms.CheckBox();
			this._cbAllowSection = new System.Windows.Forms.CheckBox();
			this._cbInstantDenture = new System.Windows.Forms.CheckBox();
			this._cbDentureOnTooth = new System.Windows.Forms.CheckBox();
			this._cbDenture = new System.Windows.Forms.CheckBox();
			this._tbEqual = new System.Windows.Forms.TextBox();
			this._tbExplanation = new System.Windows.Forms.TextBox();
			this._cbRejectExtraFee = new System.Windows.Forms.CheckBox();
			this._laEqual = new System.Windows.Forms.Label();
			this._cbMerge = new System.Windows.Forms.CheckBox();
			this._cbSeries = new System.Windows.Forms.CheckBox();
			this._cbDisabled = new System.Windows.Forms.CheckBox();
			this._laKarteName = new System.Windows.Forms.Label();
			this._tbKarteName = new System.Windows.Forms.TextBox();
			this._laRezeptName = new System.Windows.Forms.Label();
			this._tbRezeptName = new System.Windows.Forms.TextBox();
			this._laBaseName = new System.Windows.Forms.Label();
			this._tbBaseName = new System.Windows.Forms.TextBox();
			this._laCodeNumber = new System.Windows.Forms.Label();
			this._tbCodeNumber = new System.Windows.Forms.TextBox();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._laExplanation = new System.Windows.Forms.Label();
			this._laGovernmentCode = new System.Windows.Forms.Label();
			this._tbGovernmentCode = new System.Windows.Forms.TextBox();
			this._tbGovernmentName = new System.Windows.Forms.TextBox();
			this._laGovernmentName = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._laGovernmentShortName = new System.Windows.Forms.Label();
			this._tbGovernmentShortName = new System.Windows.Forms.TextBox();
			this._cbNotPrintRezept = new System.Windows.Forms.CheckBox();
			this._cbNotPrintTeethNumber = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _laToothSelectionMode
			// 
			this._laToothSelectionMode.AutoSize = true;
			this._laToothSelectionMode.Location = new System.Drawing.Point(8, 355);
			this._laToothSelectionMode.Name = "_laToothSelectionMode";
			this._laToothSelectionMode.Size = new System.Drawing.Size(104, 18);
			this._laToothSelectionMode.TabIndex = 21;
			this._laToothSelectionMode.Text = "部位登録制限(&O):";
			this._laToothSelectionMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _comToothSelectionMode
			// 
			this._comToothSelectionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comToothSelectionMode.Items.AddRange(new object[] {
            "特定なし",
            "残存歯",
            "欠損部位",
            "ブリッジ",
            "Pチャート病名",
            "部位不要"});
			this._comToothSelectionMode.Location = new System.Drawing.Point(144, 355);
			this._comToothSelectionMode.Name = "_comToothSelectionMode";
			this._comToothSelectionMode.Size = new System.Drawing.Size(142, 26);
			this._comToothSelectionMode.TabIndex = 22;
			// 
			// _cbOwnExpense
			// 
			this._cbOwnExpense.AutoSize = true;
			this._cbOwnExpense.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbOwnExpense.Location = new System.Drawing.Point(408, 39);
			this._cbOwnExpense.Name = "_cbOwnExpense";
			this._cbOwnExpense.Size = new System.Drawing.Size(127, 23);
			this._cbOwnExpense.TabIndex = 5;
			this._cbOwnExpense.Text = "自費診療病名(&W)";
			// 
			// _cbAllowSection
			// 
			this._cbAllowSection.AutoSize = true;
			this._cbAllowSection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbAllowSection.Location = new System.Drawing.Point(408, 323);
			this._cbAllowSection.Name = "_cbAllowSection";
			this._cbAllowSection.Size = new System.Drawing.Size(112, 23);
			this._cbAllowSection.TabIndex = 20;
			this._cbAllowSection.Text = "根分割許可(&N)";
			// 
			// _cbInstantDenture
			// 
			this._cbInstantDenture.AutoSize = true;
			this._cbInstantDenture.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbInstantDenture.Location = new System.Drawing.Point(288, 323);
			this._cbInstantDenture.Name = "_cbInstantDenture";
			this._cbInstantDenture.Size = new System.Drawing.Size(96, 23);
			this._cbInstantDenture.TabIndex = 19;
			this._cbInstantDenture.Text = "即時義歯(&I)";
			// 
			// _cbDentureOnTooth
			// 
			this._cbDentureOnTooth.AutoSize = true;
			this._cbDentureOnTooth.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbDentureOnTooth.Location = new System.Drawing.Point(154, 323);
			this._cbDentureOnTooth.Name = "_cbDentureOnTooth";
			this._cbDentureOnTooth.Size = new System.Drawing.Size(123, 23);
			this._cbDentureOnTooth.TabIndex = 18;
			this._cbDentureOnTooth.Text = "残根上の義歯(&T)";
			// 
			// _cbDenture
			// 
			this._cbDenture.AutoSize = true;
			this._cbDenture.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbDenture.Location = new System.Drawing.Point(11, 323);
			this._cbDenture.Name = "_cbDenture";
			this._cbDenture.Size = new System.Drawing.Size(122, 23);
			this._cbDenture.TabIndex = 17;
			this._cbDenture.Text = "義歯関連病名(&8)";
			// 
			// _tbEqual
			// 
			this._tbEqual.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbEqual.Location = new System.Drawing.Point(144, 391);
			this._tbEqual.Name = "_tbEqual";
			this._tbEqual.Size = new System.Drawing.Size(100, 25);
			this._tbEqual.TabIndex = 24;
			this._tbEqual.Visible = false;
			this._tbEqual.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
			// 
			// _tbExplanation
			// 
			this._tbExplanation.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbExplanation.Location = new System.Drawing.Point(144, 425);
			this._tbExplanation.Multiline = true;
			this._tbExplanation.Name = "_tbExplanation";
			this._tbExplanation.Size = new System.Drawing.Size(376, 88);
			this._tbExplanation.TabIndex = 26;
			// 
			// _cbRejectExtraFee
			// 
			this._cbRejectExtraFee.AutoSize = true;
			this._cbRejectExtraFee.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbRejectExtraFee.Location = new System.Drawing.Point(288, 291);
			this._cbRejectExtraFee.Name = "_cbRejectExtraFee";
			this._cbRejectExtraFee.Size = new System.Drawing.Size(146, 23);
			this._cbRejectExtraFee.TabIndex = 16;
			this._cbRejectExtraFee.Text = "時間外加算を拒否(&E)";
			// 
			// _laEqual
			// 
			this._laEqual.AutoSize = true;
			this._laEqual.Location = new System.Drawing.Point(8, 394);
			this._laEqual.Name = "_laEqual";
			this._laEqual.Size = new System.Drawing.Size(110, 18);
			this._laEqual.TabIndex = 23;
			this._laEqual.Text = "等価病名コード(&A)";
			this._laEqual.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._laEqual.Visible = false;
			// 
			// _cbMerge
			// 
			this._cbMerge.AutoSize = true;
			this._cbMerge.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbMerge.Location = new System.Drawing.Point(154, 291);
			this._cbMerge.Name = "_cbMerge";
			this._cbMerge.Size = new System.Drawing.Size(113, 23);
			this._cbMerge.TabIndex = 15;
			this._cbMerge.Text = "部位を合成(&M)";
			// 
			// _cbSeries
			// 
			this._cbSeries.AutoSize = true;
			this._cbSeries.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbSeries.Location = new System.Drawing.Point(11, 291);
			this._cbSeries.Name = "_cbSeries";
			this._cbSeries.Size = new System.Drawing.Size(135, 23);
			this._cbSeries.TabIndex = 14;
			this._cbSeries.Text = "部位を～で表示(&S)";
			// 
			// _cbDisabled
			// 
			this._cbDisabled.AutoSize = true;
			this._cbDisabled.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbDisabled.Location = new System.Drawing.Point(249, 8);
			this._cbDisabled.Name = "_cbDisabled";
			this._cbDisabled.Size = new System.Drawing.Size(172, 23);
			this._cbDisabled.TabIndex = 2;
			this._cbDisabled.Text = "この病名を無効にする(&D)";
			// 
			// _laKarteName
			// 
			this._laKarteName.AutoSize = true;
			this._laKarteName.Location = new System.Drawing.Point(8, 262);
			this._laKarteName.Name = "_laKarteName";
			this._laKarteName.Size = new System.Drawing.Size(91, 18);
			this._laKarteName.TabIndex = 12;
			this._laKarteName.Text = "カルテ名称(&K):";
			this._laKarteName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbKarteName
			// 
			this._tbKarteName.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbKarteName.Location = new System.Drawing.Point(137, 259);
			this._tbKarteName.Name = "_tbKarteName";
			this._tbKarteName.Size = new System.Drawing.Size(383, 25);
			this._tbKarteName.TabIndex = 13;
			// 
			// _laRezeptName
			// 
			this._laRezeptName.AutoSize = true;
			this._laRezeptName.Location = new System.Drawing.Point(8, 230);
			this._laRezeptName.Name = "_laRezeptName";
			this._laRezeptName.Size = new System.Drawing.Size(103, 18);
			this._laRezeptName.TabIndex = 9;
			this._laRezeptName.Text = "レセプト名称(&Z):";
			this._laRezeptName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbRezeptName
			// 
			this._tbRezeptName.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbRezeptName.Location = new System.Drawing.Point(137, 227);
			this._tbRezeptName.Name = "_tbRezeptName";
			this._tbRezeptName.Size = new System.Drawing.Size(383, 25);
			this._tbRezeptName.TabIndex = 10;
			// 
			// _laBaseName
			// 
			this._laBaseName.AutoSize = true;
			this._laBaseName.Location = new System.Drawing.Point(8, 198);
			this._laBaseName.Name = "_laBaseName";
			this._laBaseName.Size = new System.Drawing.Size(79, 18);
			this._laBaseName.TabIndex = 7;
			this._laBaseName.Text = "基本名称(&B):";
			this._laBaseName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbBaseName
			// 
			this._tbBaseName.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbBaseName.Location = new System.Drawing.Point(137, 195);
			this._tbBaseName.Name = "_tbBaseName";
			this._tbBaseName.Size = new System.Drawing.Size(383, 25);
			this._tbBaseName.TabIndex = 8;
			// 
			// _laCodeNumber
			// 
			this._laCodeNumber.AutoSize = true;
			this._laCodeNumber.Location = new System.Drawing.Point(8, 11);
			this._laCodeNumber.Name = "_laCodeNumber";
			this._laCodeNumber.Size = new System.Drawing.Size(91, 18);
			this._laCodeNumber.TabIndex = 0;
			this._laCodeNumber.Text = "コード番号(&C):";
			this._laCodeNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbCodeNumber
			// 
			this._tbCodeNumber.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbCodeNumber.Location = new System.Drawing.Point(137, 8);
			this._tbCodeNumber.Name = "_tbCodeNumber";
			this._tbCodeNumber.Size = new System.Drawing.Size(104, 25);
			this._tbCodeNumber.TabIndex = 1;
			this._tbCodeNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbCodeNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
			// 
			// _btnOK
			// 
			this._btnOK.AutoSize = true;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(393, 526);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 27;
			this._btnOK.Text = "OK";
			// 
			// _btnCancel
			// 
			this._btnCancel.AutoSize = true;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(474, 526);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 0;
			this._btnCancel.Text = "キャンセル";
			// 
			// _laExplanation
			// 
			this._laExplanation.AutoSize = true;
			this._laExplanation.Location = new System.Drawing.Point(12, 428);
			this._laExplanation.Name = "_laExplanation";
			this._laExplanation.Size = new System.Drawing.Size(51, 18);
			this._laExplanation.TabIndex = 25;
			this._laExplanation.Text = "説明(&Q)";
			// 
			// _laGovernmentCode
			// 
			this._laGovernmentCode.AutoSize = true;
			this._laGovernmentCode.Location = new System.Drawing.Point(11, 21);
			this._laGovernmentCode.Name = "_laGovernmentCode";
			this._laGovernmentCode.Size = new System.Drawing.Size(103, 18);
			this._laGovernmentCode.TabIndex = 0;
			this._laGovernmentCode.Text = "傷病名コード(&X):";
			this._laGovernmentCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbGovernmentCode
			// 
			this._tbGovernmentCode.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbGovernmentCode.Location = new System.Drawing.Point(132, 18);
			this._tbGovernmentCode.Name = "_tbGovernmentCode";
			this._tbGovernmentCode.Size = new System.Drawing.Size(104, 25);
			this._tbGovernmentCode.TabIndex = 1;
			this._tbGovernmentCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbGovernmentCode.Validated += new System.EventHandler(this._tbGovernmentCode_Validated);
			this._tbGovernmentCode.Validating += new CancelEventHandler(this._tbUniversalCode_Validating);
			// 
			// _tbGovernmentName
			// 
			this._tbGovernmentName.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbGovernmentName.Location = new System.Drawing.Point(132, 49);
			this._tbGovernmentName.Name = "_tbGovernmentName";
			this._tbGovernmentName.ReadOnly = true;
			this._tbGovernmentName.Size = new System.Drawing.Size(374, 25);
			this._tbGovernmentName.TabIndex = 3;
			this._tbGovernmentName.TabStop = false;
			// 
			// _laGovernmentName
			// 
			this._laGovernmentName.AutoSize = true;
			this._laGovernmentName.Location = new System.Drawing.Point(12, 48);
			this._laGovernmentName.Name = "_laGovernmentName";
			this._laGovernmentName.Size = new System.Drawing.Size(37, 18);
			this._laGovernmentName.TabIndex = 2;
			this._laGovernmentName.Text = "名称:";
			this._laGovernmentName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._tbGovernmentShortName);
			this.groupBox1.Controls.Add(this._laGovernmentShortName);
			this.groupBox1.Controls.Add(this._laGovernmentCode);
			this.groupBox1.Controls.Add(this._tbGovernmentName);
			this.groupBox1.Controls.Add(this._tbGovernmentCode);
			this.groupBox1.Controls.Add(this._laGovernmentName);
			this.groupBox1.Location = new System.Drawing.Point(5, 68);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(512, 118);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "厚生労働省";
			// 
			// _laGovernmentShortName
			// 
			this._laGovernmentShortName.AutoSize = true;
			this._laGovernmentShortName.Location = new System.Drawing.Point(12, 79);
			this._laGovernmentShortName.Name = "_laGovernmentShortName";
			this._laGovernmentShortName.Size = new System.Drawing.Size(37, 18);
			this._laGovernmentShortName.TabIndex = 4;
			this._laGovernmentShortName.Text = "略称:";
			this._laGovernmentShortName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbGovernmentShortName
			// 
			this._tbGovernmentShortName.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbGovernmentShortName.Location = new System.Drawing.Point(132, 80);
			this._tbGovernmentShortName.Name = "_tbGovernmentShortName";
			this._tbGovernmentShortName.ReadOnly = true;
			this._tbGovernmentShortName.Size = new System.Drawing.Size(374, 25);
			this._tbGovernmentShortName.TabIndex = 5;
			this._tbGovernmentShortName.TabStop = false;
			// 
			// _cbNotPrintRezept
			// 
			this._cbNotPrintRezept.AutoSize = true;
			this._cbNotPrintRezept.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbNotPrintRezept.Location = new System.Drawing.Point(11, 39);
			this._cbNotPrintRezept.Name = "_cbNotPrintRezept";
			this._cbNotPrintRezept.Size = new System.Drawing.Size(171, 23);
			this._cbNotPrintRezept.TabIndex = 3;
			this._cbNotPrintRezept.Text = "レセプトに印刷しない(&A)";
			// 
			// _cbNotPrintTeethNumber
			// 
			this._cbNotPrintTeethNumber.AutoSize = true;
			this._cbNotPrintTeethNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbNotPrintTeethNumber.Location = new System.Drawing.Point(188, 39);
			this._cbNotPrintTeethNumber.Name = "_cbNotPrintTeethNumber";
			this._cbNotPrintTeethNumber.Size = new System.Drawing.Size(206, 23);
			this._cbNotPrintTeethNumber.TabIndex = 4;
			this._cbNotPrintTeethNumber.Text = "レセプトに部位を印刷しない(&L)";
			// 
			// EditDiseaseItemForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(565, 562);
			this.Controls.Add(this._cbNotPrintTeethNumber);
			this.Controls.Add(this._cbNotPrintRezept);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._cbOwnExpense);
			this.Controls.Add(this._laToothSelectionMode);
			this.Controls.Add(this._comToothSelectionMode);
			this.Controls.Add(this._cbAllowSection);
			this.Controls.Add(this._cbDenture);
			this.Controls.Add(this._cbInstantDenture);
			this.Controls.Add(this._cbDentureOnTooth);
			this.Controls.Add(this._tbEqual);
			this.Controls.Add(this._tbExplanation);
			this.Controls.Add(this._tbKarteName);
			this.Controls.Add(this._tbRezeptName);
			this.Controls.Add(this._tbBaseName);
			this.Controls.Add(this._tbCodeNumber);
			this.Controls.Add(this._laEqual);
			this.Controls.Add(this._cbRejectExtraFee);
			this.Controls.Add(this._laExplanation);
			this.Controls.Add(this._cbMerge);
			this.Controls.Add(this._cbSeries);
			this.Controls.Add(this._cbDisabled);
			this.Controls.Add(this._laKarteName);
			this.Controls.Add(this._laRezeptName);
			this.Controls.Add(this._laBaseName);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._laCodeNumber);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditDiseaseItemForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "傷病名項目編集";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
        }
        /// <summary>
        /// Runs after OnClosing has accepted the close, so the item is changed only once validation
        /// has passed.
        /// </summary>
        override protected void OnClosed( EventArgs e ) {
            base.OnClosed( e );

			if(this.DialogResult == DialogResult.OK){
				ToDiseaseItem(_di);
			}
        }
        /// <summary>
        /// Checks are applied in order, and the focus goes to the box of the error reported last.
        /// The duplicate check comes first and compares the text of column 1 of every list row with
        /// the code box. When there is no duplicate, the empty-code and empty-name checks run. The
        /// range check then runs whenever the code is all digits, and its message replaces an
        /// earlier one. Cancelling keeps the dialog open.
        /// </summary>
        override protected void OnClosing( CancelEventArgs e ) {
            if(DialogResult == DialogResult.OK) {
                string msg = "";
                bool hasError = false;
                TextBox f = null;

                if(_lv != null) {
                    foreach(ListViewItem lvi in _lv.Items) {
                        if(lvi.SubItems[1].Text == _tbCodeNumber.Text) {
                            hasError = true;
                            msg = "コード番号 \"" + _tbCodeNumber.Text + "\" は既に登録されています。違う番号を割り当てて下さい。";
                            f = _tbCodeNumber;
                            break;
                        }
                    }
                }

                if(!hasError) {
                    if("" == _tbCodeNumber.Text) {
                        msg = "コード番号を入力して下さい。";
                        hasError = true;
                        f = _tbCodeNumber;
                    }
                    else if("" == _tbBaseName.Text) {
                        msg = "名称を入力して下さい。";
                        hasError = true;
                        f = _tbBaseName;
                    }

                    if(_reg.IsMatch(_tbCodeNumber.Text)){
                        int code;
                        // TryParse also rejects digit strings too large for an int, so those are
                        // reported as out of range.
                        if(!int.TryParse(_tbCodeNumber.Text, out code) || !_dm.InRange(code)){
                            msg = "傷病名のコード番号が範囲以外です。";
                            hasError = true;
                            f = _tbCodeNumber;
                        }
                    }
                }

                if(hasError) {
                    MessageBox.Show( msg, Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    e.Cancel = true;
                    f.Focus();
                    return;
                }
            }

            base.OnClosing( e );
        }

        /// <summary>
        /// Lets only the digits 0 to 9 and Backspace through from the keyboard; any other key press
        /// is marked handled and dropped.
        /// </summary>
        private void _tb_KeyPress(object sender, KeyPressEventArgs e) {
            if(e.KeyChar < '0' || e.KeyChar > '9'){
                if(e.KeyChar != (char)Keys.Back)
                    e.Handled = true;
            }
        }
        /// <summary>
        /// An empty box or "0" means no ministry code and is accepted. Any other text must be
        /// exactly 7 characters long, or focus stays in the box.
        /// </summary>
        private void _tbUniversalCode_Validating(object sender, CancelEventArgs e) {
            if(this._tbGovernmentCode.Text == "0" || this._tbGovernmentCode.Text == "") {
                return;
            }

            if(this._tbGovernmentCode.Text.Length != 7) {
                MessageBox.Show("傷病名コードは必ず半角数字7桁で入力してください。", "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }
        private void _tbGovernmentCode_Validated(object sender, EventArgs e) {
			SetGovernmentMasterName();
        }
		/// <summary>
		/// Pads the code to 7 characters with leading zeros, so "0" becomes "0000000", and shows
		/// the name and dental short name of the matching record. It runs on load and after each
		/// validated edit of the code box.
		/// </summary>
		private void SetGovernmentMasterName(){
			GarreRen.AllaRa.GovernmentMaster.ContentRecord cr = GovernmentMasterBase.GetDiseaseMasterDef().GetContentRecord(_tbGovernmentCode.Text.PadLeft(7,'0'));
			this._tbGovernmentName.Text = cr.GetContentString(DiseaseField.Name);
			this._tbGovernmentShortName.Text = cr.GetContentString(DiseaseField.DentalShortName);
        }
    }
}
