/*
 * Offers three injection procedure codes as radio buttons labelled from the treatment master, and
 * returns the chosen one through CodeNumber. The first button is checked at construction and is
 * also the fallback when none is checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 注射の手技料を選びます。呼び出し側は結果を確かめずに CodeNumber を使うので、最初の項目を既定にします。
	/// </summary>
	public class InjectionChoiceForm : StandardForm
	{
		/// <summary>注射の手技料(6歳未満では呼び出し側が乳幼児加算を加えるもの)</summary>
		private static readonly int[] _rgiCodeNumber = new int[] { 241, 242, 236 };

		private RadioButton[] _rgrb = new RadioButton[_rgiCodeNumber.Length];
		private Button _btnOK;
		private Button _btnCancel;

		public InjectionChoiceForm()
		{
			InitializeComponent();
			this._rgrb[0].Checked = true;
		}

		public int CodeNumber
		{
			get
			{
				for (int i = 0; i < this._rgrb.Length; i++)
				{
					if (this._rgrb[i].Checked)
					{
						return _rgiCodeNumber[i];
					}
				}
				return _rgiCodeNumber[0];
			}
		}

		private void InitializeComponent()
		{
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			int y = 12;
			for (int i = 0; i < _rgiCodeNumber.Length; i++, y += 26)
			{
				TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(_rgiCodeNumber[i]);
				this._rgrb[i] = new RadioButton();
				this._rgrb[i].AutoSize = true;
				this._rgrb[i].Location = new Point(12, y);
				// 処方料の選択と同じく、名前と今日の点数を出します。マスターにない項目はコード番号だけです
				this._rgrb[i].Text = ti != null ? string.Format("{0} {1} 点", ti.GetName(Global.Now, MasterName.Base), ti.GetScore(Global.Now, AdditionalType.None)) : _rgiCodeNumber[i].ToString();
				this.Controls.Add(this._rgrb[i]);
			}
			this.ClientSize = new Size(300, y + 40);
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(133, y + 6);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(214, y + 6);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InjectionChoiceForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "注射";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
