/*
 * Lists the candidate names in the given order and exposes both appendix boxes so the caller can
 * preset them and read them back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 病名変更です。候補の病名から一つを選び、病名と部位の付記を編集します。
	/// </summary>
	public class DiseaseSelectorForm : StandardForm
	{
		private ListBox _lb;
		private Label _laDisease;
		private TextBox _tbDisease;
		private Label _laRegion;
		private TextBox _tbRegion;
		private Button _btnOK;
		private Button _btnCancel;

		public DiseaseSelectorForm(string[] names)
		{
			InitializeComponent();
			// AddRange keeps the array order, so list index i is names[i], and SelectedIndex maps
			// straight back to the caller's array.
			this._lb.Items.AddRange(names);
		}

		public string DiseaseAppendix
		{
			get { return this._tbDisease.Text; }
			set { this._tbDisease.Text = value; }
		}

		public string RegionAppendix
		{
			get { return this._tbRegion.Text; }
			set { this._tbRegion.Text = value; }
		}

		/// <summary>選ばれた病名の番号です。選択がなければ -1 です。</summary>
		public int SelectedIndex
		{
			get { return this._lb.SelectedIndex; }
		}

		private void InitializeComponent()
		{
			this._lb = new ListBox();
			this._laDisease = new Label();
			this._tbDisease = new TextBox();
			this._laRegion = new Label();
			this._tbRegion = new TextBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(320, 320);
			this._lb.IntegralHeight = false;
			this._lb.Location = new Point(8, 8);
			this._lb.Size = new Size(304, 216);
			this._lb.DoubleClick += delegate { if (this._lb.SelectedIndex >= 0) this.DialogResult = DialogResult.OK; };
			// 呼び出し側は病名が選ばれたときだけ付記も書き戻すので、病名を選ぶまで OK は押せません
			this._lb.SelectedIndexChanged += delegate { this._btnOK.Enabled = this._lb.SelectedIndex >= 0; };
			this._laDisease.AutoSize = true;
			this._laDisease.Location = new Point(8, 235);
			this._laDisease.Text = "病名の付記";
			this._tbDisease.Location = new Point(90, 232);
			this._tbDisease.Size = new Size(222, 19);
			this._laRegion.AutoSize = true;
			this._laRegion.Location = new Point(8, 261);
			this._laRegion.Text = "部位の付記";
			this._tbRegion.Location = new Point(90, 258);
			this._tbRegion.Size = new Size(222, 19);
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Enabled = false;
			this._btnOK.Location = new Point(156, 286);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(237, 286);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._lb, this._laDisease, this._tbDisease, this._laRegion, this._tbRegion, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DiseaseSelectorForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "病名変更";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
