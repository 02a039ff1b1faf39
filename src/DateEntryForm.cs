/*
 * A fixed dialog with one date picker that starts at Global.Today. After OK the caller reads
 * TargetDate, which drops the time part of the picked value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 日付を一つ入力します。題名は呼び出し側が Text で設定します。
	/// </summary>
	public class DateEntryForm : StandardForm
	{
		private Label _la;
		private DateTimePicker _dtp;
		private Button _btnOK;
		private Button _btnCancel;

		public DateEntryForm()
		{
			InitializeComponent();
			this._dtp.Value = Global.Today;
		}

		public DateTime TargetDate
		{
			get { return this._dtp.Value.Date; }
		}

		private void InitializeComponent()
		{
			this._la = new Label();
			this._dtp = new DateTimePicker();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(276, 80);
			this._la.AutoSize = true;
			this._la.Location = new Point(12, 15);
			this._la.Text = "日付";
			this._dtp.Location = new Point(90, 12);
			this._dtp.Size = new Size(174, 19);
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
			this.Controls.AddRange(new Control[] { this._la, this._dtp, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DateEntryForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
