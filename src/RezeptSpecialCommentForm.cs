/*
 * Shows the printable special-comment codes as check boxes, ticked in advance from the codes
 * stored in the profile. It then hands back the chosen codes and the summary text for the caller
 * to store.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// レセプトの特記事項と摘要欄です。特記事項の候補はレセプトに印字できる番号
	/// (Util.GetSpecialCommentToken が名前を返す 01～99、"01 公" など)です。
	/// </summary>
	public class RezeptSpecialCommentForm : StandardForm
	{
		private Label _laSpecial;
		private CheckedListBox _clb;
		private Label _laSummary;
		private TextBox _tbSummary;
		private Button _btnOK;
		private Button _btnCancel;
		/// <summary>設定済みで候補にない番号。そのまま残します。</summary>
		private List<int> _liOther;

		public RezeptSpecialCommentForm(Profile p)
		{
			InitializeComponent();
			this._liOther = new List<int>(Karte.GetSpecialCommentInt(p.GetProfileItemString("RezeptComment")));
			for (int i = 1; i < 100; i++)
			{
				string str = Util.GetSpecialCommentToken(i);
				if (str != "")
				{
					// Remove returns true when the code was stored, so the item is ticked and the
					// code leaves _liOther. Only stored codes that have no candidate stay in
					// _liOther.
					this._clb.Items.Add(str, this._liOther.Remove(i));
				}
			}
			this._tbSummary.Text = p.GetProfileItemString("RezeptSummary");
		}

		/// <summary>
		/// 項目の先頭二桁の番号です("01 公" は 1)。
		/// </summary>
		private static int GetCode(string str)
		{
			return int.Parse(str.Substring(0, 2));
		}

		public int[] GetSpecialComment()
		{
			// Codes without a candidate come first, then the ticked items in list order. The
			// Contains test keeps any code from appearing twice.
			List<int> list = new List<int>(this._liOther);
			foreach (object o in this._clb.CheckedItems)
			{
				int i = GetCode(o.ToString());
				if (!list.Contains(i))
				{
					list.Add(i);
				}
			}
			return list.ToArray();
		}

		/// <summary>摘要欄("RezeptSummary")です。</summary>
		public string GetComment()
		{
			return this._tbSummary.Text;
		}

		private void InitializeComponent()
		{
			this._laSpecial = new Label();
			this._clb = new CheckedListBox();
			this._laSummary = new Label();
			this._tbSummary = new TextBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(424, 376);
			this._laSpecial.AutoSize = true;
			this._laSpecial.Location = new Point(8, 8);
			this._laSpecial.Text = "特記事項";
			this._clb.CheckOnClick = true;
			this._clb.IntegralHeight = false;
			this._clb.Location = new Point(8, 26);
			this._clb.Size = new Size(408, 180);
			this._laSummary.AutoSize = true;
			this._laSummary.Location = new Point(8, 214);
			this._laSummary.Text = "摘要欄";
			this._tbSummary.Location = new Point(8, 232);
			this._tbSummary.Multiline = true;
			this._tbSummary.ScrollBars = ScrollBars.Vertical;
			this._tbSummary.Size = new Size(408, 100);
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(260, 341);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(341, 341);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._laSpecial, this._clb, this._laSummary, this._tbSummary, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RezeptSpecialCommentForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "レセプト特記事項・摘要欄";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
