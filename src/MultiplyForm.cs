/*
 * Asks for a treatment multiple between 1 and 999; the caller reads GetMultiply after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 処置の倍数(回数)を入力します。
	/// </summary>
	public class MultiplyForm : StandardForm
	{
		private Label _la;
		private NumericUpDown _nud;
		private Button _btnOK;
		private Button _btnCancel;

		public MultiplyForm(int multiple)
		{
			InitializeComponent();
			// NumericUpDown rejects values outside its range, so the start value is clamped first:
			// 0 becomes 1, 1500 becomes 999.
			this._nud.Value = Math.Max(this._nud.Minimum, Math.Min(this._nud.Maximum, multiple));
		}

		public int GetMultiply()
		{
			return (int)this._nud.Value;
		}

		private void InitializeComponent()
		{
			this._la = new Label();
			this._nud = new NumericUpDown();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(216, 80);
			this._la.AutoSize = true;
			this._la.Location = new Point(12, 15);
			this._la.Text = "倍数";
			this._nud.Location = new Point(70, 12);
			this._nud.Maximum = 999;
			this._nud.Minimum = 1;
			this._nud.Size = new Size(80, 19);
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(49, 45);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(130, 45);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._la, this._nud, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MultiplyForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "倍数入力";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
