/*
 * CodeNumber returns the trimmed text of the box. The OK handler checks that value and leaves
 * DialogResult unset on failure, which keeps the form open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// コピー先の患者コードを確かめます。提案されたコードを初期値にします。新規登録と同じく、
	/// 患者コードに使えない文字があると閉じません (登録済みのコードは呼び出し側が断ります)。
	/// </summary>
	public class CopyPatientForm : StandardForm
	{
		private Label _la;
		private TextBox _tb;
		private Button _btnOK;
		private Button _btnCancel;

		public CopyPatientForm(string strCodeNumber)
		{
			InitializeComponent();
			this._tb.Text = strCodeNumber;
		}

		public string CodeNumber
		{
			// Both the check and the caller see the code without surrounding spaces.
			get { return this._tb.Text.Trim(); }
		}

		private void _btnOK_Click(object sender, EventArgs e)
		{
			if (!FrameForm.IsValidCodeNumber(this.CodeNumber))
			{
				Util.ShowErrorMessage("無効な文字が患者コードに使われています。患者コードには半角アルファベットと半角数字、半角ハイフンが使えます。");
				return;
			}
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this._la = new Label();
			this._tb = new TextBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(276, 80);
			this._la.AutoSize = true;
			this._la.Location = new Point(12, 15);
			this._la.Text = "患者コード";
			this._tb.ImeMode = ImeMode.Disable;
			this._tb.Location = new Point(90, 12);
			this._tb.MaxLength = 10;
			this._tb.Size = new Size(174, 19);
			this._btnOK.Click += new EventHandler(this._btnOK_Click);
			this._btnOK.Location = new Point(109, 45);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(190, 45);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._la, this._tb, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CopyPatientForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "プロファイルのコピー";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
