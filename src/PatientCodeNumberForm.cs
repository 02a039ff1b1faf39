/*
 * Shows the suggested patient code for editing, limited to 10 characters, and returns it trimmed
 * through CodeNumber. OK and Cancel close without any check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 新しい患者の患者コードを確かめます。提案されたコードを初期値にします。
	/// </summary>
	public class PatientCodeNumberForm : StandardForm
	{
		private Label _la;
		private TextBox _tb;
		private Button _btnOK;
		private Button _btnCancel;

		public PatientCodeNumberForm(string strCodeNumber)
		{
			InitializeComponent();
			this._tb.Text = strCodeNumber;
		}

		public string CodeNumber
		{
			get { return this._tb.Text.Trim(); }
		}

		private void InitializeComponent()
		{
			this._la = new Label();
			this._tb = new TextBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(276, 80);
			this._la.AutoSize = true;
			this._la.Location = new Point(12, 15);
			this._la.Text = "患者コード";
			this._tb.ImeMode = ImeMode.Disable;
			this._tb.Location = new Point(90, 12);
			this._tb.MaxLength = 10;
			this._tb.Size = new Size(174, 19);
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(109, 45);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(190, 45);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._la, this._tb, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PatientCodeNumberForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "新規登録";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
