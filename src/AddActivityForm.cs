/*
 * A dialog for checking entries in a list given to the constructor. Find narrows the list to
 * entries that match a search text, and each search starts from the full array, not from the list
 * on screen. Reset puts the full list back. CheckedItems returns the ToString text of each checked
 * entry.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 連鎖させる行為を一覧から選びます(処置の選択 AddTreatmentForm と同じ作りで、項目は行為名です)。
	/// CheckedItems はチェックされた行為名(string)です。
	/// </summary>
	public class AddActivityForm : StandardForm
	{
		private CheckedListBox _lb;
		private Label _la;
		private Button _btnOK;
		private Button _btnCancel;
		private Button _btnFind;
		private Button _btnReset;

		/// <summary>
		/// 全部の項目です。リセットで戻し、検索はいつもここから絞ります。
		/// </summary>
		private object[] _objOriginal;

		public AddActivityForm(object[] items)
		{
			InitializeComponent();
			this._lb.Items.AddRange(items);
			// The same array is kept, so Reset and each later search work from every item rather
			// than from the current filtered view.
			this._objOriginal = items;
		}

		public ArrayList CheckedItems
		{
			get
			{
				ArrayList al = new ArrayList();
				foreach (object o in this._lb.CheckedItems)
				{
					// Each checked object is converted to its string, so callers get strings
					// whatever type the items are.
					al.Add(o.ToString());
				}
				return al;
			}
		}

		private void _btnFind_Click(object sender, EventArgs e)
		{
			FindForm fd = new FindForm();
			// 空の検索文字列では一覧を変えません
			if (DialogResult.OK == fd.ShowDialog() && "" != fd.Target)
			{
				// 処置の選択と同じく、全角半角・大文字小文字・ひらがなカタカナの違いを無視して探します。
				// 一覧を作り直すので、検索前のチェックは外れます。
				this._lb.Items.Clear();
				// The search text and each item are folded by the same StrConv flags, so a plain
				// IndexOf can do the match. For example, a lowercase half-width search matches an
				// uppercase full-width item.
				string strT = Microsoft.VisualBasic.Strings.StrConv(fd.Target, Microsoft.VisualBasic.VbStrConv.Uppercase | Microsoft.VisualBasic.VbStrConv.Narrow | Microsoft.VisualBasic.VbStrConv.Katakana, 1041);
				foreach (object o in this._objOriginal)
				{
					string strT2 = Microsoft.VisualBasic.Strings.StrConv(o.ToString(), Microsoft.VisualBasic.VbStrConv.Uppercase | Microsoft.VisualBasic.VbStrConv.Narrow | Microsoft.VisualBasic.VbStrConv.Katakana, 1041);
					// An item is kept when the folded search text appears anywhere in it, not only
					// at the start.
					if (strT2.IndexOf(strT) >= 0)
					{
						this._lb.Items.Add(o);
					}
				}
			}
		}

		private void _btnReset_Click(object sender, EventArgs e)
		{
			this._lb.Items.Clear();
			this._lb.Items.AddRange(this._objOriginal);
		}

		private void InitializeComponent()
		{
			this._lb = new CheckedListBox();
			this._la = new Label();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this._btnFind = new Button();
			this._btnReset = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(384, 346);
			this._la.AutoSize = true;
			this._la.Location = new Point(5, 9);
			this._la.TabIndex = 0;
			this._la.Text = "行為一覧(&A):";
			this._lb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lb.CheckOnClick = true;
			this._lb.IntegralHeight = false;
			this._lb.Location = new Point(8, 39);
			this._lb.Size = new Size(368, 264);
			this._lb.TabIndex = 1;
			this._btnFind.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._btnFind.FlatStyle = FlatStyle.System;
			this._btnFind.Location = new Point(8, 312);
			this._btnFind.Size = new Size(75, 27);
			this._btnFind.TabIndex = 2;
			this._btnFind.Text = "検索(&F)...";
			this._btnFind.Click += this._btnFind_Click;
			this._btnReset.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._btnReset.FlatStyle = FlatStyle.System;
			this._btnReset.Location = new Point(89, 312);
			this._btnReset.Size = new Size(88, 27);
			this._btnReset.TabIndex = 3;
			this._btnReset.Text = "リセット(&R)";
			this._btnReset.Click += this._btnReset_Click;
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.FlatStyle = FlatStyle.System;
			this._btnOK.Location = new Point(213, 312);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.TabIndex = 4;
			this._btnOK.Text = "OK";
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.FlatStyle = FlatStyle.System;
			this._btnCancel.Location = new Point(294, 312);
			this._btnCancel.Size = new Size(82, 27);
			this._btnCancel.TabIndex = 5;
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._btnReset, this._btnFind, this._btnOK, this._btnCancel, this._la, this._lb });
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddActivityForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "行為の選択";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
