/*
 * Asks twice for a new administrator password. OK closes with DialogResult.OK only when both boxes
 * hold the same text, and the caller then reads Password.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 新しい管理者パスワードを二度入力します。二つが一致したときだけ OK で閉じます。
	/// </summary>
	public class PasswordForm : StandardForm
	{
		private Label _laNew;
		private TextBox _tbNew;
		private Label _laConfirm;
		private TextBox _tbConfirm;
		private Button _btnOK;
		private Button _btnCancel;

		public PasswordForm()
		{
			InitializeComponent();
		}

		public string Password
		{
			get { return this._tbNew.Text; }
		}

		private void _btnOK_Click(object sender, EventArgs e)
		{
			// The string comparison is exact and ordinal, so two empty boxes also match.
			if (this._tbNew.Text != this._tbConfirm.Text)
			{
				Util.ShowErrorMessage("確認のパスワードが一致しません。");
				return;
			}
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this._laNew = new Label();
			this._tbNew = new TextBox();
			this._laConfirm = new Label();
			this._tbConfirm = new TextBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(276, 108);
			this._laNew.AutoSize = true;
			this._laNew.Location = new Point(12, 15);
			this._laNew.Text = "新しいパスワード";
			this._tbNew.Location = new Point(110, 12);
			this._tbNew.Size = new Size(154, 19);
			this._tbNew.UseSystemPasswordChar = true;
			this._laConfirm.AutoSize = true;
			this._laConfirm.Location = new Point(12, 43);
			this._laConfirm.Text = "確認";
			this._tbConfirm.Location = new Point(110, 40);
			this._tbConfirm.Size = new Size(154, 19);
			this._tbConfirm.UseSystemPasswordChar = true;
			this._btnOK.Location = new Point(109, 73);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnOK.Click += new EventHandler(this._btnOK_Click);
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(190, 73);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._laNew, this._tbNew, this._laConfirm, this._tbConfirm, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PasswordForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "管理者パスワードの設定";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
