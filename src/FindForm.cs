/*
 * Single-line prompt dialog: the caller sets the caption and a starting Target, shows the form,
 * and reads Target back after OK; Enter and Escape act as OK and Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 検索文字列の入力です。呼び出し側が Text(題名)と Target(初期値)を設定します。
	/// </summary>
	public class FindForm : StandardForm
	{
		private Label _la;
		private TextBox _tb;
		private Button _btnOK;
		private Button _btnCancel;

		public FindForm()
		{
			InitializeComponent();
		}

		public string Target
		{
			get { return this._tb.Text; }
			set { this._tb.Text = value; }
		}

		private void InitializeComponent()
		{
			this._la = new Label();
			this._tb = new TextBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this._la.AutoSize = true;
			this._la.Location = new Point(12, 15);
			this._la.Text = "検索する文字列";
			this._tb.Location = new Point(12, 34);
			this._tb.Size = new Size(300, 19);
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(156, 64);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(237, 64);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new Size(324, 100);
			this.Controls.AddRange(new Control[] { this._la, this._tb, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "検索";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
