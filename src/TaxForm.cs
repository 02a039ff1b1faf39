/*
 * Edits a tax rate, an inclusive-tax flag and a rounding type. The caller sets them before showing
 * the dialog and reads them back after OK. Each property reads or writes its control directly, so
 * the controls are the only place the values are kept.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa.DentalTax
{
	/// <summary>
	/// 消費税の設定(税率、内税か外税か、端数処理)です。
	/// </summary>
	public class TaxForm : StandardForm
	{
		private Label _laRate;
		private NumericUpDown _nudRate;
		private CheckBox _cbIncludeTax;
		private Label _laRound;
		private ComboBox _comRound;
		private Button _btnOK;
		private Button _btnCancel;

		public TaxForm()
		{
			InitializeComponent();
			// RoundType の値の順に並べます
			this._comRound.Items.AddRange(new object[] { "四捨五入", "切り捨て", "最近接偶数丸め" });
			this._comRound.SelectedIndex = 0;
		}

		/// <summary>税率です。0.05 が 5% です。</summary>
		public double TaxRate
		{
			get { return (double)this._nudRate.Value / 100.0; }
			// The value is clamped to the up-down's range because setting Value out of range
			// throws; 0.05 shows as 5.0.
			set { this._nudRate.Value = Math.Max(this._nudRate.Minimum, Math.Min(this._nudRate.Maximum, (decimal)(value * 100.0))); }
		}

		public bool IncludeTax
		{
			get { return this._cbIncludeTax.Checked; }
			set { this._cbIncludeTax.Checked = value; }
		}

		public RoundType RoundType
		{
			get { return (RoundType)this._comRound.SelectedIndex; }
			set { this._comRound.SelectedIndex = (int)value; }
		}

		private void InitializeComponent()
		{
			this._laRate = new Label();
			this._nudRate = new NumericUpDown();
			this._cbIncludeTax = new CheckBox();
			this._laRound = new Label();
			this._comRound = new ComboBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(244, 132);
			this._laRate.AutoSize = true;
			this._laRate.Location = new Point(12, 15);
			this._laRate.Text = "税率(%)";
			this._nudRate.DecimalPlaces = 1;
			this._nudRate.Location = new Point(100, 12);
			this._nudRate.Size = new Size(80, 19);
			this._cbIncludeTax.AutoSize = true;
			this._cbIncludeTax.Location = new Point(100, 40);
			this._cbIncludeTax.Text = "内税";
			this._laRound.AutoSize = true;
			this._laRound.Location = new Point(12, 69);
			this._laRound.Text = "端数処理";
			this._comRound.DropDownStyle = ComboBoxStyle.DropDownList;
			this._comRound.Location = new Point(100, 66);
			this._comRound.Size = new Size(132, 20);
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(76, 97);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(157, 97);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._laRate, this._nudRate, this._cbIncludeTax, this._laRound, this._comRound, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TaxForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "消費税設定";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
