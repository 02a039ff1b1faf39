using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// リコール検索の条件入力です。一度作られて再利用されるので、前回の条件が残ります。
	/// </summary>
	public class RecallForm : StandardForm
	{
		private Label _laWords;
		private TextBox _tbWords;
		private CheckBox _cbComment;
		private CheckBox _cbTreatment;
		private CheckBox _cbDisease;
		private Button _btnOK;
		private Button _btnCancel;

		public RecallForm()
		{
			InitializeComponent();
		}

		/// <summary>キーワードをカルテのコメントから探す</summary>
		public bool KarteComment
		{
			get { return this._cbComment.Checked; }
		}

		/// <summary>キーワードをカルテの処置から探す</summary>
		public bool KarteTreatment
		{
			get { return this._cbTreatment.Checked; }
		}

		/// <summary>キーワードをカルテの病名から探す</summary>
		public bool KarteDisease
		{
			get { return this._cbDisease.Checked; }
		}

		/// <summary>
		/// 患者情報の項目ごとの条件です。
		/// </summary>
		public QuerySentenceItem[] GetQuery()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// キーワード欄を空白(全角空白を含む)で区切った語です。
		/// </summary>
		public string[] GetTargetWords()
		{
			return this._tbWords.Text.Split(new char[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries);
		}

		private void InitializeComponent()
		{
			this._laWords = new Label();
			this._tbWords = new TextBox();
			this._cbComment = new CheckBox();
			this._cbTreatment = new CheckBox();
			this._cbDisease = new CheckBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this._laWords.AutoSize = true;
			this._laWords.Location = new Point(12, 15);
			this._laWords.Text = "キーワード";
			this._tbWords.Location = new Point(90, 12);
			this._tbWords.Size = new Size(300, 19);
			this._cbComment.AutoSize = true;
			this._cbComment.Location = new Point(90, 40);
			this._cbComment.Text = "コメント";
			this._cbTreatment.AutoSize = true;
			this._cbTreatment.Location = new Point(180, 40);
			this._cbTreatment.Text = "処置";
			this._cbDisease.AutoSize = true;
			this._cbDisease.Location = new Point(260, 40);
			this._cbDisease.Text = "病名";
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(234, 72);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "検索";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(315, 72);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new Size(402, 108);
			this.Controls.AddRange(new Control[] { this._laWords, this._tbWords, this._cbComment, this._cbTreatment, this._cbDisease, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RecallForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "リコール検索";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
