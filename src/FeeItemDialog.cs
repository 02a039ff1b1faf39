using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 基本診療料(初診か再診か)を選びます。GetCodeNumber は選んだ処置のコード番号
	/// (FeeItem.Fee または FeeItem.Revisit)を返します。
	/// </summary>
	public class FeeItemDialog : StandardForm
	{
		private RadioButton _rbFirst;
		private RadioButton _rbRevisit;
		private Button _btnOK;
		private Button _btnCancel;

		public FeeItemDialog()
		{
			InitializeComponent();
		}

		public int GetCodeNumber()
		{
			return this._rbFirst.Checked ? FeeItem.Fee : FeeItem.Revisit;
		}

		private void InitializeComponent()
		{
			this._rbFirst = new RadioButton();
			this._rbRevisit = new RadioButton();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(216, 96);
			this._rbFirst.AutoSize = true;
			this._rbFirst.Checked = true;
			this._rbFirst.Location = new Point(12, 12);
			this._rbFirst.Text = "初診";
			this._rbRevisit.AutoSize = true;
			this._rbRevisit.Location = new Point(12, 36);
			this._rbRevisit.Text = "再診";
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
			this.Controls.AddRange(new Control[] { this._rbFirst, this._rbRevisit, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FeeItemDialog";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "基本診療料";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
