/*
 * Loads any alias already stored for the item's code into the two boxes. On OK, both trimmed texts
 * are written back through TreatmentAlias.SetAlias before the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 処置の名称拡張を編集し、OK で TreatmentAlias に保存します: 別名 (処置マスターの一覧と
	/// 画面の名称) と、商品名及び規格又はサイズ (電子レセプトの特定器材の名称)。
	/// 両方を空にすると名称拡張を消します。
	/// </summary>
	public class EditAliasForm : StandardForm
	{
		private Label _laName;
		private TextBox _tbText;
		private Label _laExtra;
		private TextBox _tbExtraText;
		private Button _btnOK;
		private Button _btnCancel;
		private TreatmentItem _ti;

		public EditAliasForm(TreatmentItem ti)
		{
			InitializeComponent();
			this._ti = ti;
			this.Text = "名称拡張 - " + ti.GetName(Global.Now, MasterName.Base);
			Alias alias = TreatmentAlias.GetAlias(ti.CodeNumber);
			if (alias != null)
			{
				this._tbText.Text = alias.Text;
				this._tbExtraText.Text = alias.ExtraText;
			}
		}

		/// <summary>
		/// OK has no DialogResult of its own, so the dialog stays open until this handler runs. The
		/// result is set only after SetAlias returns.
		/// </summary>
		private void _btnOK_Click(object sender, EventArgs e)
		{
			TreatmentAlias.SetAlias(this._ti.CodeNumber, this._tbText.Text.Trim(), this._tbExtraText.Text.Trim());
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this._laName = new Label();
			this._tbText = new TextBox();
			this._laExtra = new Label();
			this._tbExtraText = new TextBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(456, 108);
			this._laName.AutoSize = true;
			this._laName.Location = new Point(12, 15);
			this._laName.Text = "別名(&N):";
			this._tbText.Location = new Point(190, 12);
			this._tbText.Size = new Size(254, 19);
			this._laExtra.AutoSize = true;
			this._laExtra.Location = new Point(12, 43);
			this._laExtra.Text = "商品名及び規格又はサイズ(&E):";
			this._tbExtraText.Location = new Point(190, 40);
			this._tbExtraText.Size = new Size(254, 19);
			this._btnOK.Location = new Point(288, 73);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnOK.Click += new EventHandler(this._btnOK_Click);
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(369, 73);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._laName, this._tbText, this._laExtra, this._tbExtraText, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditAliasForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
