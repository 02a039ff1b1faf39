/*
 * Lets the user pick one examination method and add findings, and builds a printable comment that
 * carries that method's comment code. The constructor parses an existing comment to preselect the
 * method and fill in the findings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 顎運動関連検査(706)で行った検査の方法を選び、その行の摘要欄コメントにします。方法ごとに
	/// レセ電のコメントコード(SystemLiteral.COMMG など)があります。所見を書き足すこともできます。
	/// </summary>
	public class JawExamineForm : StandardForm
	{
		/// <summary>検査の方法(コメントの先頭の文字列)</summary>
		private static readonly string[] _rgstrMethod = new string[] { "下顎運動路描記法(MMG)", "ゴシックアーチ描記法", "パントグラフ描記法", "チェックバイト検査" };
		/// <summary>
		/// Must keep the same order and length as _rgstrMethod, since both are indexed by the radio
		/// button number.
		/// </summary>
		private static readonly int[] _rgiCommentCode = new int[] { SystemLiteral.COMMG, SystemLiteral.COGoA, SystemLiteral.COPtg, SystemLiteral.COChB };

		private RadioButton[] _rgrb = new RadioButton[_rgstrMethod.Length];
		private Label _la;
		private TextBox _tb;
		private Button _btnOK;
		private Button _btnCancel;

		/// <param name="strCommentText">その行の今のコメント。方法で始まっていればその方法を選び、残りを所見にします。</param>
		public JawExamineForm(string strCommentText)
		{
			InitializeComponent();
			string str = strCommentText == null ? "" : strCommentText.Trim();
			int iMethod = 0;
			for (int i = 0; i < _rgstrMethod.Length; i++)
			{
				// The first method that prefixes the comment wins; if none matches, method 0 is
				// chosen and the whole text becomes the findings.
				if (str.StartsWith(_rgstrMethod[i]))
				{
					iMethod = i;
					str = str.Substring(_rgstrMethod[i].Length).Trim();
					break;
				}
			}
			this._rgrb[iMethod].Checked = true;
			this._tb.Text = str;
		}

		/// <summary>
		/// 選んだ方法の、検査日 dt のコメントを作ります。摘要欄に印刷します。検査日は Tag に
		/// 持たせます(Tag は保存されない一時的なデータです)。
		/// </summary>
		public KarteComment GetKarteComment(DateTime dt)
		{
			int iMethod = 0;
			for (int i = 0; i < this._rgrb.Length; i++)
			{
				if (this._rgrb[i].Checked)
				{
					iMethod = i;
					break;
				}
			}
			string str = _rgstrMethod[iMethod];
			if (this._tb.Text.Trim() != "")
			{
				// Findings are joined to the method with one space, which is the shape the
				// constructor splits apart again.
				str += " " + this._tb.Text.Trim();
			}
			KarteComment kc = new KarteComment(str);
			kc.GovernmentMasterCodenumber = _rgiCommentCode[iMethod];
			kc.PrintSummary = true;
			kc.Tag = dt.Date;
			return kc;
		}

		private void InitializeComponent()
		{
			this._la = new Label();
			this._tb = new TextBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			int y = 8;
			for (int i = 0; i < _rgstrMethod.Length; i++, y += 26)
			{
				this._rgrb[i] = new RadioButton();
				this._rgrb[i].AutoSize = true;
				this._rgrb[i].Location = new Point(12, y);
				this._rgrb[i].TabIndex = i;
				this._rgrb[i].Text = _rgstrMethod[i];
				this.Controls.Add(this._rgrb[i]);
			}
			this._la.AutoSize = true;
			this._la.Location = new Point(8, y + 4);
			this._la.Text = "所見(&F):";
			this._tb.Location = new Point(8, y + 24);
			this._tb.Multiline = true;
			this._tb.Size = new Size(344, 60);
			this._tb.TabIndex = _rgstrMethod.Length;
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(196, y + 92);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.TabIndex = _rgstrMethod.Length + 1;
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(277, y + 92);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.TabIndex = _rgstrMethod.Length + 2;
			this._btnCancel.Text = "キャンセル";
			this.CancelButton = this._btnCancel;
			this.ClientSize = new Size(360, y + 127);
			this.Controls.AddRange(new Control[] { this._la, this._tb, this._btnOK, this._btnCancel });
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
