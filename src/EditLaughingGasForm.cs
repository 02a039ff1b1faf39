/*
 * A dialog that edits a LaughingGas record passed to the constructor. OnLoad copies the record's
 * values into the controls. Clicking OK writes them back into the same object, but only when the
 * duration parses. The duration box checks itself on every edit, and the radio buttons switch the
 * density list on or off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class EditLaughingGasForm : StandardForm
	{
		private Button _btnOK;
		private Button _btnCancel;
		private Label _laDensity;
		private ComboBox _cbDensity;
		private GroupBox _laMethod;
		private RadioButton _rdLaughingGas;
		private RadioButton _rdOxygen;
		private ComboBox _cbLiterPerMinute;
		private Label _laLiterPerMinute;
		private Label _laLiter;
		private TextBox _tbDuration;
		private Label _laDuration;
		private Label _laMinutes;

		LaughingGas _lg;

		/// <summary>
		/// The form keeps this reference and changes the object in place when OK is clicked.
		/// </summary>
		public EditLaughingGasForm(LaughingGas lg)
		{
			InitializeComponent();

			_lg = lg;
		}

		public void DisableMethod()
		{
			_laMethod.Enabled = false;
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.Container components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._laDensity = new System.Windows.Forms.Label();
			this._cbDensity = new System.Windows.Forms.ComboBox();
			this._laMethod = new System.Windows.Forms.GroupBox();
			this._rdOxygen = new System.Windows.Forms.RadioButton();
			this._rdLaughingGas = new System.Windows.Forms.RadioButton();
			this._cbLiterPerMinute = new System.Windows.Forms.ComboBox();
			this._laLiterPerMinute = new System.Windows.Forms.Label();
			this._laLiter = new System.Windows.Forms.Label();
			this._tbDuration = new System.Windows.Forms.TextBox();
			this._laDuration = new System.Windows.Forms.Label();
			this._laMinutes = new System.Windows.Forms.Label();
			this._laMethod.SuspendLayout();
			this.SuspendLayout();
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(314, 71);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 9;
			this._btnOK.Text = "OK";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(395, 71);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 10;
			this._btnCancel.Text = "キャンセル";
			// 
			// _laDensity
			// 
			this._laDensity.AutoSize = true;
			this._laDensity.Location = new System.Drawing.Point(12, 11);
			this._laDensity.Name = "_laDensity";
			this._laDensity.Size = new System.Drawing.Size(54, 18);
			this._laDensity.TabIndex = 0;
			this._laDensity.Text = "濃度(%)";
			this._laDensity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbDensity
			// 
			this._cbDensity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbDensity.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._cbDensity.Items.AddRange(new object[] {
            "20",
            "25",
            "30",
            "35",
            "40",
            "45",
            "50"});
			this._cbDensity.Location = new System.Drawing.Point(74, 8);
			this._cbDensity.Name = "_cbDensity";
			this._cbDensity.Size = new System.Drawing.Size(64, 26);
			this._cbDensity.TabIndex = 1;
			// 
			// _laMethod
			// 
			this._laMethod.Controls.Add(this._rdOxygen);
			this._laMethod.Controls.Add(this._rdLaughingGas);
			this._laMethod.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._laMethod.Location = new System.Drawing.Point(8, 40);
			this._laMethod.Name = "_laMethod";
			this._laMethod.Size = new System.Drawing.Size(196, 58);
			this._laMethod.TabIndex = 8;
			this._laMethod.TabStop = false;
			this._laMethod.Text = "種類";
			// 
			// _rdOxygen
			// 
			this._rdOxygen.AutoSize = true;
			this._rdOxygen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rdOxygen.Location = new System.Drawing.Point(86, 24);
			this._rdOxygen.Name = "_rdOxygen";
			this._rdOxygen.Size = new System.Drawing.Size(99, 23);
			this._rdOxygen.TabIndex = 1;
			this._rdOxygen.Text = "酸素吸入(&O)";
			this._rdOxygen.CheckedChanged += new System.EventHandler(this._rd_CheckedChanged);
			// 
			// _rdLaughingGas
			// 
			this._rdLaughingGas.AutoSize = true;
			this._rdLaughingGas.Checked = true;
			this._rdLaughingGas.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rdLaughingGas.Location = new System.Drawing.Point(7, 24);
			this._rdLaughingGas.Name = "_rdLaughingGas";
			this._rdLaughingGas.Size = new System.Drawing.Size(73, 23);
			this._rdLaughingGas.TabIndex = 0;
			this._rdLaughingGas.TabStop = true;
			this._rdLaughingGas.Text = "笑気(&L)";
			this._rdLaughingGas.CheckedChanged += new System.EventHandler(this._rd_CheckedChanged);
			// 
			// _cbLiterPerMinute
			// 
			this._cbLiterPerMinute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbLiterPerMinute.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._cbLiterPerMinute.Items.AddRange(new object[] {
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12"});
			this._cbLiterPerMinute.Location = new System.Drawing.Point(198, 8);
			this._cbLiterPerMinute.Name = "_cbLiterPerMinute";
			this._cbLiterPerMinute.Size = new System.Drawing.Size(64, 26);
			this._cbLiterPerMinute.TabIndex = 3;
			// 
			// _laLiterPerMinute
			// 
			this._laLiterPerMinute.AutoSize = true;
			this._laLiterPerMinute.Location = new System.Drawing.Point(145, 11);
			this._laLiterPerMinute.Name = "_laLiterPerMinute";
			this._laLiterPerMinute.Size = new System.Drawing.Size(47, 18);
			this._laLiterPerMinute.TabIndex = 2;
			this._laLiterPerMinute.Text = "/分(&L):";
			this._laLiterPerMinute.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _laLiter
			// 
			this._laLiter.AutoSize = true;
			this._laLiter.Location = new System.Drawing.Point(268, 11);
			this._laLiter.Name = "_laLiter";
			this._laLiter.Size = new System.Drawing.Size(56, 18);
			this._laLiter.TabIndex = 4;
			this._laLiter.Text = "リットル";
			this._laLiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbDuration
			// 
			this._tbDuration.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbDuration.Location = new System.Drawing.Point(416, 8);
			this._tbDuration.Name = "_tbDuration";
			this._tbDuration.Size = new System.Drawing.Size(42, 25);
			this._tbDuration.TabIndex = 6;
			this._tbDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbDuration.TextChanged += new System.EventHandler(this._tbDuration_TextChanged);
			// 
			// _laDuration
			// 
			this._laDuration.AutoSize = true;
			this._laDuration.Location = new System.Drawing.Point(330, 11);
			this._laDuration.Name = "_laDuration";
			this._laDuration.Size = new System.Drawing.Size(80, 18);
			this._laDuration.TabIndex = 5;
			this._laDuration.Text = "使用時間(&D):";
			this._laDuration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _laMinutes
			// 
			this._laMinutes.AutoSize = true;
			this._laMinutes.Location = new System.Drawing.Point(464, 11);
			this._laMinutes.Name = "_laMinutes";
			this._laMinutes.Size = new System.Drawing.Size(20, 18);
			this._laMinutes.TabIndex = 7;
			this._laMinutes.Text = "分";
			this._laMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EditLaughingGasForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(487, 110);
			this.Controls.Add(this._laMinutes);
			this.Controls.Add(this._tbDuration);
			this.Controls.Add(this._laDuration);
			this.Controls.Add(this._laLiter);
			this.Controls.Add(this._cbLiterPerMinute);
			this.Controls.Add(this._laLiterPerMinute);
			this.Controls.Add(this._laMethod);
			this.Controls.Add(this._cbDensity);
			this.Controls.Add(this._laDensity);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditLaughingGasForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "笑気登録";
			this._laMethod.ResumeLayout(false);
			this._laMethod.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			float duration;
			if(!float.TryParse(_tbDuration.Text, out duration))
			{
				// Overriding the OK button's DialogResult keeps the dialog open, so an empty or
				// unparsable duration sends the user back to the box.
				this.DialogResult = DialogResult.None;
				_tbDuration.Focus();
				return;
			}
			float value;
			// Density and flow rate are written only when their text parses, so with no item
			// selected the old values stay.
			if(float.TryParse(_cbDensity.Text, out value))
				_lg.Density = value;
			if(float.TryParse(_cbLiterPerMinute.Text, out value))
				_lg.LiterPerMinute = value;
			_lg.Duration = duration;
			_lg.OxygenInhalation = _rdOxygen.Checked;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
		
			_cbDensity.SelectedItem = _lg.Density.ToString();
			_cbLiterPerMinute.SelectedItem = _lg.LiterPerMinute.ToString();
			_tbDuration.Text = _lg.Duration.ToString();
			_rdOxygen.Checked = _lg.OxygenInhalation;
			_rdLaughingGas.Checked = !(_lg.OxygenInhalation);
		}

		private void _tbDuration_TextChanged(object sender, EventArgs e)
		{
			// Clearing the text below raises this event again, and the empty-string check ends
			// that second call. Whole numbers from 1 to 180 pass. For example, 200 shows the error
			// and is cleared, while 1.5 or letters are cleared silently because int.Parse throws.
			if("" != _tbDuration.Text)
			{
				try
				{
					int n = int.Parse(_tbDuration.Text);
					if(n<1 || n>180)
					{
						MessageBox.Show("使用時間は1分から180分の範囲で入力して下さい。",
							Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						_tbDuration.Text = "";
					}
				}
				catch
				{
					_tbDuration.Text = "";
				}
			}
		}

		private void _rd_CheckedChanged(object sender, System.EventArgs e)
		{
			_cbDensity.Enabled = !(_rdOxygen.Checked);
		}
	}
}
