/*
 * Edits companion items on copies taken from the master, where each item is a source code plus a
 * list of destination code lines. The left list box shows each item's source and stays
 * index-aligned with _al. Selecting a row fills the two text boxes through ShowItem, and typing in
 * either box writes straight back into the selected copy. The _bSet flag tells changes made by
 * code apart from user edits, so filling the boxes does not write back into the item. OK filters
 * and checks the copies and passes them to the master with SetList.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 併記病名・移行病名コンパニオン (CompanionItemMaster) の編集です。一件は元の傷病名コードと、
	/// 一行に一つのコンパニオンの傷病名コードです。写しを編集し、OK でマスターに戻します
	/// (保存は呼び出し側)。コードの読み方は GlobalMethod.ParseDiseaseCompanionItem です。
	/// </summary>
	public class CompanionItemMasterForm : StandardForm
	{
		private ListBox _lb;
		private Label _laSource;
		private TextBox _tbSource;
		private Label _laSourceName;
		private Label _laDestination;
		private TextBox _tbDestination;
		private ListBox _lbDestinationName;
		private Button _btnFind;
		private Button _btnAdd;
		private Button _btnDelete;
		private Button _btnOK;
		private Button _btnCancel;
		private CompanionItemMaster _cim;
		/// <summary>
		/// The working copies, kept in the same order as the entries of _lb.
		/// </summary>
		private ArrayList _al = new ArrayList();
		/// <summary>
		/// Set while code fills the boxes, so that their TextChanged handlers leave the item alone.
		/// </summary>
		private bool _bSet = false;

		public CompanionItemMasterForm(CompanionItemMaster cim, string strCaption)
		{
			InitializeComponent();
			this._cim = cim;
			this.Text = strCaption;
			foreach (CompanionItem ci in cim.GetList())
			{
				this._al.Add(new CompanionItem(ci));
				this._lb.Items.Add(ci.Source);
			}
			if (this._lb.Items.Count > 0)
			{
				// Setting SelectedIndex raises SelectedIndexChanged, which already calls ShowItem.
				// The explicit call below still matters for an empty list, where nothing is
				// selected and ShowItem disables the editors.
				this._lb.SelectedIndex = 0;
			}
			this.ShowItem();
		}

		private CompanionItem SelectedItem
		{
			get { return (this._lb.SelectedIndex >= 0) ? (CompanionItem)this._al[this._lb.SelectedIndex] : null; }
		}

		/// <summary>
		/// The chart names of the codes in str, one a line.
		/// </summary>
		private static string[] GetNames(string str)
		{
			// A single line can yield several codes, so the result may hold more names than there
			// were lines.
			int[] rgi = GlobalMethod.ParseDiseaseCompanionItem(str);
			string[] rgstr = new string[rgi.Length];
			for (int i = 0; i < rgi.Length; i++)
			{
				rgstr[i] = rgi[i].ToString() + " " + MasterBase.Master.Disease.GetName(rgi[i], MasterName.Karte);
			}
			return rgstr;
		}

		private void ShowItem()
		{
			CompanionItem ci = this.SelectedItem;
			// While the flag is set, assigning Text and Lines still raises TextChanged, but both
			// handlers return early. Without the flag, filling the source box would rebuild
			// DestinationList from the not-yet-updated destination box.
			this._bSet = true;
			this._tbSource.Enabled = this._tbDestination.Enabled = this._btnFind.Enabled = this._btnDelete.Enabled = (ci != null);
			this._tbSource.Text = (ci != null) ? ci.Source : "";
			// DestinationList holds strings, so each stored code becomes one line of the box.
			this._tbDestination.Lines = (ci != null) ? (string[])ci.DestinationList.ToArray(typeof(string)) : new string[0];
			this._bSet = false;
			// The names are refreshed once here, because the handlers skipped ShowNames while the
			// flag was set.
			this.ShowNames();
		}

		private void ShowNames()
		{
			// The source box may contain more than one code, and their names are joined with " /
			// ".
			this._laSourceName.Text = string.Join(" / ", GetNames(this._tbSource.Text));
			this._lbDestinationName.Items.Clear();
			foreach (string str in this._tbDestination.Lines)
			{
				this._lbDestinationName.Items.AddRange(GetNames(str));
			}
		}

		private void _lb_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this._bSet)
			{
				this.ShowItem();
			}
		}

		private void _tbSource_TextChanged(object sender, EventArgs e)
		{
			CompanionItem ci = this.SelectedItem;
			if (this._bSet || ci == null)
			{
				return;
			}
			// The source is stored trimmed, and the list entry below shows the trimmed value.
			ci.Source = this._tbSource.Text.Trim();
			// Assigning the entry again repaints it; the flag keeps the selection handler away.
			this._bSet = true;
			this._lb.Items[this._lb.SelectedIndex] = ci.Source;
			this._bSet = false;
			this.ShowNames();
		}

		private void _tbDestination_TextChanged(object sender, EventArgs e)
		{
			CompanionItem ci = this.SelectedItem;
			if (this._bSet || ci == null)
			{
				return;
			}
			// The whole destination list is rebuilt from the box on every change. Blank lines are
			// skipped and each line is trimmed, so "  1234 " is stored as "1234".
			ci.DestinationList.Clear();
			foreach (string str in this._tbDestination.Lines)
			{
				if (str.Trim() != "")
				{
					ci.DestinationList.Add(str.Trim());
				}
			}
			this.ShowNames();
		}

		private void _btnAdd_Click(object sender, EventArgs e)
		{
			// The empty item is appended to both _al and _lb to keep the indices aligned.
			// Selecting it runs ShowItem, which enables the editors for it.
			this._al.Add(new CompanionItem());
			this._lb.Items.Add("");
			this._lb.SelectedIndex = this._lb.Items.Count - 1;
			this._tbSource.Focus();
		}

		private void _btnDelete_Click(object sender, EventArgs e)
		{
			int i = this._lb.SelectedIndex;
			// Button2 is the default button, so pressing Enter answers No.
			if (i >= 0 && DialogResult.Yes == MessageBox.Show("選択されたコンパニオン '" + this._lb.Items[i].ToString() + "' を削除します。よろしいですか？",
				Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
			{
				this._al.RemoveAt(i);
				this._lb.Items.RemoveAt(i);
				// The selection moves to the item that now sits at the same index, or to the new
				// last item. For example, deleting index 2 of 3 selects index 1. On an empty list
				// this is -1, and ShowItem then disables the editors.
				this._lb.SelectedIndex = Math.Min(i, this._lb.Items.Count - 1);
				this.ShowItem();
			}
		}

		/// <summary>
		/// Adds the code of a disease picked from the master as a new line of the companions.
		/// </summary>
		private void _btnFind_Click(object sender, EventArgs e)
		{
			FindDiseaseForm f = new FindDiseaseForm();
			if (DialogResult.OK == f.ShowDialog())
			{
				DiseaseItem di = f.GetSelectedDiseaseItem();
				if (di != null)
				{
					// Trailing blank lines are dropped so that the new code follows the last real
					// line. The assignment raises TextChanged, which stores the new line in the
					// selected item.
					string str = this._tbDestination.Text.TrimEnd();
					this._tbDestination.Text = ((str == "") ? "" : str + Environment.NewLine) + di.CodeNumber.ToString();
				}
			}
		}

		/// <summary>
		/// Items with no source are dropped; a source given twice is refused, because the master
		/// finds an item by its source.
		/// </summary>
		private void _btnOK_Click(object sender, EventArgs e)
		{
			ArrayList al = new ArrayList();
			Hashtable ht = new Hashtable();
			foreach (CompanionItem ci in this._al)
			{
				if (ci.Source == "")
				{
					continue;
				}
				// Sources were trimmed when typed, so two entries that differ only in surrounding
				// spaces count as the same source. On the first repeat the form stays open and the
				// master is left unchanged.
				if (ht.ContainsKey(ci.Source))
				{
					Util.ShowErrorMessage("傷病名コード '" + ci.Source + "' のコンパニオンが二つあります。一つにまとめてください。");
					return;
				}
				ht[ci.Source] = ci;
				al.Add(ci);
			}
			// Reached only when every remaining source is unique.
			this._cim.SetList(al);
			this.DialogResult = DialogResult.OK;
		}

		private Button NewButton(string strText, int x, int y, AnchorStyles anchor, EventHandler eh)
		{
			Button btn = new Button();
			btn.Anchor = anchor;
			btn.Location = new Point(x, y);
			btn.Size = new Size(75, 27);
			btn.Text = strText;
			if (eh != null)
			{
				btn.Click += eh;
			}
			this.Controls.Add(btn);
			return btn;
		}

		private void InitializeComponent()
		{
			this._lb = new ListBox();
			this._laSource = new Label();
			this._tbSource = new TextBox();
			this._laSourceName = new Label();
			this._laDestination = new Label();
			this._tbDestination = new TextBox();
			this._lbDestinationName = new ListBox();
			this.SuspendLayout();
			this.ClientSize = new Size(600, 420);
			this._lb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this._lb.IntegralHeight = false;
			this._lb.Location = new Point(8, 8);
			this._lb.Size = new Size(180, 370);
			this._lb.SelectedIndexChanged += new EventHandler(this._lb_SelectedIndexChanged);
			this._laSource.AutoSize = true;
			this._laSource.Location = new Point(200, 11);
			this._laSource.Text = "傷病名コード(&S):";
			this._tbSource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._tbSource.ImeMode = ImeMode.Disable;
			this._tbSource.Location = new Point(310, 8);
			this._tbSource.Size = new Size(282, 19);
			this._tbSource.TextChanged += new EventHandler(this._tbSource_TextChanged);
			this._laSourceName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._laSourceName.Location = new Point(310, 32);
			this._laSourceName.Size = new Size(282, 30);
			this._laDestination.AutoSize = true;
			this._laDestination.Location = new Point(200, 68);
			this._laDestination.Text = "コンパニオン(&C): 一行に一つ";
			this._tbDestination.AcceptsReturn = true;
			this._tbDestination.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this._tbDestination.ImeMode = ImeMode.Disable;
			this._tbDestination.Location = new Point(200, 88);
			this._tbDestination.Multiline = true;
			this._tbDestination.ScrollBars = ScrollBars.Vertical;
			this._tbDestination.Size = new Size(120, 256);
			this._tbDestination.TextChanged += new EventHandler(this._tbDestination_TextChanged);
			this._lbDestinationName.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lbDestinationName.IntegralHeight = false;
			this._lbDestinationName.Location = new Point(328, 88);
			this._lbDestinationName.Size = new Size(264, 256);
			this._lbDestinationName.TabStop = false;
			this.Controls.AddRange(new Control[] { this._lb, this._laSource, this._tbSource, this._laSourceName, this._laDestination, this._tbDestination, this._lbDestinationName });
			AnchorStyles bl = AnchorStyles.Bottom | AnchorStyles.Left;
			AnchorStyles br = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnFind = this.NewButton("傷病名検索(&F)...", 200, 350, bl, new EventHandler(this._btnFind_Click));
			this._btnFind.Size = new Size(120, 27);
			this._btnAdd = this.NewButton("追加(&A)", 8, 386, bl, new EventHandler(this._btnAdd_Click));
			this._btnDelete = this.NewButton("削除(&D)", 89, 386, bl, new EventHandler(this._btnDelete_Click));
			this._btnOK = this.NewButton("OK", 436, 386, br, new EventHandler(this._btnOK_Click));
			this._btnCancel = this.NewButton("キャンセル", 517, 386, br, null);
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this.CancelButton = this._btnCancel;
			this.MinimizeBox = false;
			this.Name = "CompanionItemMasterForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
