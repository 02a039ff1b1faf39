using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 部位だけを登録するときに算定する処置を一つ選びます(訪問歯科衛生指導は許されるときだけ)。
	/// </summary>
	public class FreeTreatmentChoiceForm : StandardForm
	{
		private ListBox _lb;
		private Button _btnOK;
		private Button _btnCancel;
		private bool _bAllowHygienistHouseCallFee;
		private DateTime _dt;

		public FreeTreatmentChoiceForm(bool bAllowHygienistHouseCallFee, DateTime dt)
		{
			InitializeComponent();
			this._bAllowHygienistHouseCallFee = bAllowHygienistHouseCallFee;
			this._dt = dt;
		}

		/// <summary>選ばれた処置のコード番号です。選択がなければ 0 です。</summary>
		public int CodeNumber
		{
			get
			{
				TreatmentItem ti = this._lb.SelectedItem as TreatmentItem;
				return ti != null ? ti.CodeNumber : 0;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.SetList();
		}

		/// <summary>
		/// 候補の処置(TreatmentItem)を _lb に並べます。
		/// </summary>
		private void SetList()
		{
			throw new NotImplementedException();
		}

		private void InitializeComponent()
		{
			this._lb = new ListBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(320, 280);
			this._lb.IntegralHeight = false;
			this._lb.Location = new Point(8, 8);
			this._lb.Size = new Size(304, 232);
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(156, 246);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(237, 246);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._lb, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FreeTreatmentChoiceForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "処置の選択";
			this.ResumeLayout(false);
		}
	}
}
