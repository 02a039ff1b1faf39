using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 顎運動関連の検査の所見を入力し、その行のコメントにします。
	/// </summary>
	public class JawExamineForm : StandardForm
	{
		private TextBox _tb;
		private Button _btnOK;
		private Button _btnCancel;

		public JawExamineForm(string strCommentText)
		{
			InitializeComponent();
			this._tb.Text = strCommentText;
		}

		/// <summary>
		/// 入力内容から検査日 dt のコメントを作ります。
		/// </summary>
		public KarteComment GetKarteComment(DateTime dt)
		{
			throw new NotImplementedException();
		}

		private void InitializeComponent()
		{
			this._tb = new TextBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(360, 160);
			this._tb.Location = new Point(8, 8);
			this._tb.Multiline = true;
			this._tb.Size = new Size(344, 110);
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(196, 126);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(277, 126);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._tb, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "JawExamineForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "顎運動関連検査";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
