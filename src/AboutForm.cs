/*
 * Shows a fixed-size dialog with the product name and the assembly version; its one OK button is
 * both accept and cancel, so Enter and Escape close it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// バージョン情報です。
	/// </summary>
	public class AboutForm : StandardForm
	{
		private Label _la;
		private Button _btnOK;

		public AboutForm()
		{
			InitializeComponent();
			this._la.Text = Global.ProductName + Environment.NewLine + "Version " + typeof(AboutForm).Assembly.GetName().Version.ToString();
		}

		private void InitializeComponent()
		{
			this._la = new Label();
			this._btnOK = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(276, 100);
			this._la.Location = new Point(12, 12);
			this._la.Size = new Size(252, 48);
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(189, 65);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnOK;
			this.Controls.AddRange(new Control[] { this._la, this._btnOK });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "バージョン情報";
			this.ResumeLayout(false);
		}
	}
}
