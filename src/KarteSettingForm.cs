using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// カルテ印刷設定です。OK で Global.Setting に書き戻して保存します。
	/// </summary>
	public class KarteSettingForm : StandardForm
	{
		private CheckBox _cbAllowKartePrint;
		private Button _btnOK;
		private Button _btnCancel;

		public KarteSettingForm()
		{
			InitializeComponent();
			this._cbAllowKartePrint.Checked = Global.Setting.AllowKartePrint;
		}

		private void _btnOK_Click(object sender, EventArgs e)
		{
			Global.Setting.AllowKartePrint = this._cbAllowKartePrint.Checked;
			Global.Save();
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this._cbAllowKartePrint = new CheckBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(276, 80);
			this._cbAllowKartePrint.AutoSize = true;
			this._cbAllowKartePrint.Location = new Point(12, 14);
			this._cbAllowKartePrint.Text = "カルテを印刷する";
			this._btnOK.Location = new Point(109, 45);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnOK.Click += new EventHandler(this._btnOK_Click);
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(190, 45);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._cbAllowKartePrint, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "KarteSettingForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "カルテ印刷設定";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
