/*
 * Builds a fixed menu of full-width buttons, each closing the dialog with its own DialogResult for
 * the caller to act on. The Cancel button also becomes the form's CancelButton, so Esc gives
 * Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 導入設定のメニューです。押したボタンの DialogResult を返し、呼び出し側がその設定画面を開いて
	/// また表示します: Yes 医療機関設定、Abort 環境の設定、Retry 笑気吸入、Ignore 薬剤マスター、OK 完了。
	/// </summary>
	public class LauncherForm : StandardForm
	{
		private Label _la;

		public LauncherForm()
		{
			InitializeComponent();
		}

		private void AddButton(string strText, DialogResult dr, int y)
		{
			Button btn = new Button();
			btn.DialogResult = dr;
			btn.Location = new Point(12, y);
			btn.Size = new Size(252, 30);
			btn.Text = strText;
			this.Controls.Add(btn);
			if (dr == DialogResult.Cancel)
			{
				this.CancelButton = btn;
			}
		}

		private void InitializeComponent()
		{
			this._la = new Label();
			this.SuspendLayout();
			this.ClientSize = new Size(276, 268);
			this._la.Location = new Point(12, 12);
			this._la.Size = new Size(252, 24);
			this._la.Text = "設定する項目を選んでください。";
			this.Controls.Add(this._la);
			this.AddButton("医療機関設定", DialogResult.Yes, 40);
			this.AddButton("環境の設定", DialogResult.Abort, 76);
			this.AddButton("笑気吸入の設定", DialogResult.Retry, 112);
			this.AddButton("薬剤マスター", DialogResult.Ignore, 148);
			this.AddButton("完了", DialogResult.OK, 192);
			this.AddButton("キャンセル", DialogResult.Cancel, 228);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LauncherForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "導入設定";
			this.ResumeLayout(false);
		}
	}
}
