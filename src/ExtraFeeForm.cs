/*
 * Builds one radio button per entry of _rgeft, labelled from _rgstr at the same index with the
 * first checked, and maps the checked button back to its fee type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 時間外・休日・深夜加算の種類を選びます。
	/// </summary>
	public class ExtraFeeForm : StandardForm
	{
		/// <summary>
		/// The two arrays pair by index and must stay the same length, since InitializeComponent
		/// reads _rgstr[i] for each fee type.
		/// </summary>
		private static readonly ExtraFeeType[] _rgeft = new ExtraFeeType[] { ExtraFeeType.AfterHour, ExtraFeeType.Holiday, ExtraFeeType.Midnight };
		private static readonly string[] _rgstr = new string[] { "時間外加算", "休日加算", "深夜加算" };

		private RadioButton[] _rgrb = new RadioButton[_rgeft.Length];
		private Button _btnOK;
		private Button _btnCancel;

		public ExtraFeeForm()
		{
			InitializeComponent();
		}

		public ExtraFeeType ExtraFeeType
		{
			get
			{
				for (int i = 0; i < this._rgrb.Length; i++)
				{
					if (this._rgrb[i].Checked)
					{
						return _rgeft[i];
					}
				}
				// Reached only when no button is checked.
				return ExtraFeeType.None;
			}
		}

		private void InitializeComponent()
		{
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(216, 124);
			for (int i = 0; i < _rgeft.Length; i++)
			{
				this._rgrb[i] = new RadioButton();
				this._rgrb[i].AutoSize = true;
				this._rgrb[i].Checked = i == 0;
				this._rgrb[i].Location = new Point(12, 12 + i * 24);
				this._rgrb[i].Text = _rgstr[i];
				this.Controls.Add(this._rgrb[i]);
			}
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(49, 89);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(130, 89);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExtraFeeForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "その他の加算";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
