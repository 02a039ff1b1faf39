using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 身障者加算の確認です。AllowAll はその日のすべての処置を加算の対象にするかどうかです。
	/// </summary>
	public class HandicapFeeForm : StandardForm
	{
		private CheckBox _cbAll;
		private Button _btnOK;
		private Button _btnCancel;

		public HandicapFeeForm()
		{
			InitializeComponent();
		}

		public bool AllowAll
		{
			get { return this._cbAll.Checked; }
		}

		private void InitializeComponent()
		{
			this._cbAll = new CheckBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(276, 80);
			this._cbAll.AutoSize = true;
			this._cbAll.Location = new Point(12, 14);
			this._cbAll.Text = "すべての処置に加算する";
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
			this.Controls.AddRange(new Control[] { this._cbAll, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HandicapFeeForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "身障者加算";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
