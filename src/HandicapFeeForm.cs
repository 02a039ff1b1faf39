/*
 * Modal dialog with two radio choices. The first starts checked, so AllowAll is false unless the
 * user picks the second, and Enter and Escape close it as OK and Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 特別対応加算(障害者加算)の算定方法を選びます。基本診療料の 特別対応加算 は呼び出し側が加えます。
	/// AllowAll は「50/100加算」、つまりその日の処置にも 50/100 を加算するかどうかです
	/// (処置ペインの「基本料のみ加算」「50/100加算」と同じ二択)。
	/// </summary>
	public class HandicapFeeForm : StandardForm
	{
		private Label _la;
		private RadioButton _rbBasic;
		private RadioButton _rbAll;
		private Button _btnOK;
		private Button _btnCancel;

		public HandicapFeeForm()
		{
			InitializeComponent();
		}

		public bool AllowAll
		{
			// Reads the radio button directly, so it gives an answer even after Cancel.
			get { return this._rbAll.Checked; }
		}

		private void InitializeComponent()
		{
			this._la = new Label();
			this._rbBasic = new RadioButton();
			this._rbAll = new RadioButton();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(320, 132);
			this._la.Location = new Point(12, 8);
			this._la.Size = new Size(296, 36);
			this._la.Text = "初診・再診の特別対応加算を算定します。50/100加算では処置も 50/100 加算します。";
			this._rbBasic.AutoSize = true;
			this._rbBasic.Checked = true;
			this._rbBasic.Location = new Point(16, 48);
			this._rbBasic.Text = "基本料のみ加算(&B)";
			this._rbAll.AutoSize = true;
			this._rbAll.Location = new Point(16, 72);
			this._rbAll.Text = "50/100加算(&A)";
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(152, 98);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(233, 98);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._la, this._rbBasic, this._rbAll, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HandicapFeeForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "特別対応加算";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
