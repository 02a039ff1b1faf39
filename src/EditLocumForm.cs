/*
 * Fills an editable combo box with the first item of each Dentist record from the VariousMaster
 * passed in; after ShowDialog the caller reads Locum and tells OK, No and Cancel apart by the
 * returned DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// その日の代診の歯科医師を入力します。候補は各種マスターの担当医 ("Dentist") です。
	/// OK で Locum を使い、「代診なし」(No) で消し、キャンセルで変えません。
	/// </summary>
	public class EditLocumForm : StandardForm
	{
		private Label _la;
		private ComboBox _com;
		private Button _btnOK;
		private Button _btnNone;
		private Button _btnCancel;

		public EditLocumForm(VariousMaster vm)
		{
			InitializeComponent();
			foreach (VariousMasterRecord vmr in vm.Select("Dentist"))
			{
				// The box accepts typing, so Locum may hold a name that is not in this list.
				this._com.Items.Add(vmr.Items[0].ToString());
			}
		}

		public string Locum
		{
			get { return this._com.Text; }
			set { this._com.Text = value; }
		}

		private void InitializeComponent()
		{
			this._la = new Label();
			this._com = new ComboBox();
			this._btnOK = new Button();
			this._btnNone = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(276, 80);
			this._la.AutoSize = true;
			this._la.Location = new Point(12, 15);
			this._la.Text = "代診";
			this._com.Location = new Point(70, 12);
			this._com.Size = new Size(194, 20);
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(28, 45);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnNone.DialogResult = DialogResult.No;
			this._btnNone.Location = new Point(109, 45);
			this._btnNone.Size = new Size(75, 27);
			this._btnNone.Text = "代診なし";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(190, 45);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._la, this._com, this._btnOK, this._btnNone, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditLocumForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "代診の編集";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
