/*
 * Offers two radio buttons with the engine one checked at start, and returns the checked button's
 * label as the comment string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 使用した切削器具(エンジンかタービンか)を選び、コメントの文字列で返します。
	/// </summary>
	public class EngineSelectForm : StandardForm
	{
		private RadioButton _rbEngine;
		private RadioButton _rbTurbine;
		private Button _btnOK;
		private Button _btnCancel;

		public EngineSelectForm()
		{
			InitializeComponent();
		}

		public string GetEngineString()
		{
			// With only two buttons, anything not engine is turbine.
			return this._rbEngine.Checked ? this._rbEngine.Text : this._rbTurbine.Text;
		}

		private void InitializeComponent()
		{
			this._rbEngine = new RadioButton();
			this._rbTurbine = new RadioButton();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(216, 96);
			this._rbEngine.AutoSize = true;
			this._rbEngine.Checked = true;
			this._rbEngine.Location = new Point(12, 12);
			this._rbEngine.Text = "エンジン";
			this._rbTurbine.AutoSize = true;
			this._rbTurbine.Location = new Point(12, 36);
			this._rbTurbine.Text = "タービン";
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(49, 62);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(130, 62);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._rbEngine, this._rbTurbine, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EngineSelectForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "切削器具";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
