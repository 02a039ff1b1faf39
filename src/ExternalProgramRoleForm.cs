/*
 * Edits one ExternalProgramRole through text boxes, check boxes and two lists of CsvColumnDef
 * entries: the right list holds the columns to write in output order, the left holds every other
 * known column. The constructor fills the controls from the given setting and keeps a separate
 * ExternalProgramRole built from it in _epr. On OK the controls are written back into _epr and
 * checked before the dialog closes, and Role returns it. Moving columns between lists or
 * reordering them only changes the lists until OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 外部プログラム一件の設定です: 会社名、プログラム名、出力先、ファイル名、出力する列とその順序。
	/// 写しを編集し、OK のとき Role が編集後の設定です。
	/// </summary>
	public class ExternalProgramRoleForm : StandardForm
	{
		private Label _laCompanyName;
		private TextBox _tbCompanyName;
		private Label _laProgramName;
		private TextBox _tbProgramName;
		private Label _laComment;
		private TextBox _tbComment;
		private Label _laFolderPath;
		private TextBox _tbFolderPath;
		private Button _btnFolder;
		private CheckBox _cbFixedFileName;
		private TextBox _tbFileName;
		private CheckBox _cbAddColumnName;
		private CheckBox _cbUpdateOnlyChanged;
		private Label _laColumn;
		private ListBox _lbColumn;
		private Label _laCsvColumn;
		private ListBox _lbCsvColumn;
		private Button _btnAddColumn;
		private Button _btnRemoveColumn;
		private Button _btnUp;
		private Button _btnDown;
		private Button _btnOK;
		private Button _btnCancel;
		private ExternalProgramRole _epr;

		public ExternalProgramRoleForm(ExternalProgramRole epr)
		{
			InitializeComponent();
			// The controls below read from epr itself; _btnOK_Click later overwrites each of these
			// fields in _epr from the controls.
			this._epr = new ExternalProgramRole(epr);
			this._tbCompanyName.Text = epr.CompanyName;
			this._tbProgramName.Text = epr.ProgramName;
			this._tbComment.Text = epr.Comment;
			this._tbFolderPath.Text = epr.FolderPath;
			this._cbFixedFileName.Checked = epr.FixedFileName;
			this._tbFileName.Text = epr.FileName;
			// Set here as well as in _cbFixedFileName_CheckedChanged, which keeps it in step after
			// loading.
			this._tbFileName.Enabled = epr.FixedFileName;
			this._cbAddColumnName.Checked = epr.AddColumnName;
			this._cbUpdateOnlyChanged.Checked = epr.UpdateOnlyChanged;
			// Names no longer in the column table are dropped from the list.
			foreach (string str in epr.CsvColumn)
			{
				CsvColumnDef ccd = ExternalProgramSettingUtil.GetCsvColumn(str);
				if (ccd != null)
				{
					this._lbCsvColumn.Items.Add(ccd);
				}
			}
			foreach (CsvColumnDef ccd in ExternalProgramSettingUtil.GetCsvColumnList())
			{
				// A known column is left out here when the chosen list already contains it, as
				// judged by the items' Equals, so each column shows in one list only.
				if (!this._lbCsvColumn.Items.Contains(ccd))
				{
					this._lbColumn.Items.Add(ccd);
				}
			}
		}

		public ExternalProgramRole Role
		{
			get { return this._epr; }
		}

		private void _btnFolder_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fd = new FolderBrowserDialog();
			fd.ShowNewFolderButton = true;
			// The browser starts at the path typed so far, and the box changes only when the user
			// confirms.
			fd.SelectedPath = this._tbFolderPath.Text;
			if (DialogResult.OK == fd.ShowDialog())
			{
				this._tbFolderPath.Text = fd.SelectedPath;
			}
		}

		private void _cbFixedFileName_CheckedChanged(object sender, EventArgs e)
		{
			this._tbFileName.Enabled = this._cbFixedFileName.Checked;
		}

		private static void MoveSelected(ListBox lbFrom, ListBox lbTo)
		{
			// Moves the selected item to the end of the other list and selects it there, then
			// keeps a selection in the source at the same index or the new last one; removing
			// index 4 of 5 items selects index 3. With no selection nothing happens.
			object obj = lbFrom.SelectedItem;
			if (obj != null)
			{
				int i = lbFrom.SelectedIndex;
				lbFrom.Items.RemoveAt(i);
				lbTo.SelectedIndex = lbTo.Items.Add(obj);
				if (lbFrom.Items.Count > 0)
				{
					lbFrom.SelectedIndex = Math.Min(i, lbFrom.Items.Count - 1);
				}
			}
		}

		private void _btnAddColumn_Click(object sender, EventArgs e)
		{
			MoveSelected(this._lbColumn, this._lbCsvColumn);
		}

		private void _btnRemoveColumn_Click(object sender, EventArgs e)
		{
			MoveSelected(this._lbCsvColumn, this._lbColumn);
		}

		/// <summary>
		/// Moves the selected output column one place up (-1) or down (+1).
		/// </summary>
		private void MoveColumn(int iStep)
		{
			int i = this._lbCsvColumn.SelectedIndex;
			int iTo = i + iStep;
			// Nothing happens with no selection or at either end; Up on index 0 gives iTo -1 and
			// returns.
			if (i < 0 || iTo < 0 || iTo >= this._lbCsvColumn.Items.Count)
			{
				return;
			}
			object obj = this._lbCsvColumn.Items[i];
			this._lbCsvColumn.Items.RemoveAt(i);
			this._lbCsvColumn.Items.Insert(iTo, obj);
			// Reselecting keeps the item selected so repeated clicks keep moving it.
			this._lbCsvColumn.SelectedIndex = iTo;
		}

		private void _btnUp_Click(object sender, EventArgs e)
		{
			this.MoveColumn(-1);
		}

		private void _btnDown_Click(object sender, EventArgs e)
		{
			this.MoveColumn(1);
		}

		/// <summary>
		/// A setting that ExternalProgramRole.IsEmpty calls empty is refused, and so is a fixed
		/// file name left blank, since the patient save writes to the file it names.
		/// </summary>
		private void _btnOK_Click(object sender, EventArgs e)
		{
			// Every field is trimmed and written before the checks, so a refused OK still leaves
			// _epr holding the entered values.
			this._epr.CompanyName = this._tbCompanyName.Text.Trim();
			this._epr.ProgramName = this._tbProgramName.Text.Trim();
			this._epr.Comment = this._tbComment.Text.Trim();
			this._epr.FolderPath = this._tbFolderPath.Text.Trim();
			this._epr.FixedFileName = this._cbFixedFileName.Checked;
			this._epr.FileName = this._tbFileName.Text.Trim();
			this._epr.AddColumnName = this._cbAddColumnName.Checked;
			this._epr.UpdateOnlyChanged = this._cbUpdateOnlyChanged.Checked;
			// The right list's order becomes the saved order, stored as each column's
			// EagleFieldName.
			this._epr.CsvColumn.Clear();
			foreach (CsvColumnDef ccd in this._lbCsvColumn.Items)
			{
				this._epr.CsvColumn.Add(ccd.EagleFieldName);
			}
			if (this._epr.IsEmpty())
			{
				Util.ShowErrorMessage("会社名、プログラム名、出力先フォルダーと、出力する列を一つ以上指定してください。");
				// Returning without setting DialogResult keeps the dialog open for correction.
				return;
			}
			if (this._epr.FixedFileName && this._epr.FileName == "")
			{
				Util.ShowErrorMessage("出力するファイル名を指定してください。");
				return;
			}
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Each New helper creates a control, adds it to the form's Controls and returns it, so
		/// InitializeComponent only supplies texts, positions and handlers.
		/// </summary>
		private Label NewLabel(string strText, int x, int y)
		{
			Label la = new Label();
			la.AutoSize = true;
			la.Location = new Point(x, y);
			la.Text = strText;
			this.Controls.Add(la);
			return la;
		}

		private TextBox NewTextBox(int x, int y, int cx)
		{
			TextBox tb = new TextBox();
			tb.Location = new Point(x, y);
			tb.Size = new Size(cx, 19);
			this.Controls.Add(tb);
			return tb;
		}

		private CheckBox NewCheckBox(string strText, int x, int y)
		{
			CheckBox cb = new CheckBox();
			cb.AutoSize = true;
			cb.Location = new Point(x, y);
			cb.Text = strText;
			this.Controls.Add(cb);
			return cb;
		}

		private Button NewButton(string strText, int x, int y, int cx, EventHandler eh)
		{
			Button btn = new Button();
			btn.Location = new Point(x, y);
			btn.Size = new Size(cx, 27);
			btn.Text = strText;
			if (eh != null)
			{
				btn.Click += eh;
			}
			this.Controls.Add(btn);
			return btn;
		}

		private ListBox NewListBox(int x, int y)
		{
			ListBox lb = new ListBox();
			// With IntegralHeight off the box keeps its full 180 pixel height instead of snapping
			// to whole rows.
			lb.IntegralHeight = false;
			lb.Location = new Point(x, y);
			lb.Size = new Size(180, 180);
			this.Controls.Add(lb);
			return lb;
		}

		/// <summary>
		/// Double-clicking a list item moves it just as the arrow buttons do; Cancel has no handler
		/// and only closes with DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.ClientSize = new Size(520, 448);
			this._laCompanyName = this.NewLabel("会社名(&C):", 12, 15);
			this._tbCompanyName = this.NewTextBox(140, 12, 368);
			this._laProgramName = this.NewLabel("プログラム名(&P):", 12, 43);
			this._tbProgramName = this.NewTextBox(140, 40, 368);
			this._laComment = this.NewLabel("コメント(&M):", 12, 71);
			this._tbComment = this.NewTextBox(140, 68, 368);
			this._laFolderPath = this.NewLabel("出力先フォルダー(&F):", 12, 99);
			this._tbFolderPath = this.NewTextBox(140, 96, 282);
			this._tbFolderPath.ImeMode = ImeMode.Disable;
			this._btnFolder = this.NewButton("参照(&R)...", 428, 94, 80, new EventHandler(this._btnFolder_Click));
			this._cbFixedFileName = this.NewCheckBox("ファイル名を固定する(&X):", 12, 126);
			this._cbFixedFileName.CheckedChanged += new EventHandler(this._cbFixedFileName_CheckedChanged);
			this._tbFileName = this.NewTextBox(190, 124, 318);
			this._tbFileName.ImeMode = ImeMode.Disable;
			this._cbAddColumnName = this.NewCheckBox("1行目に列名を出力する(&H)", 12, 152);
			this._cbUpdateOnlyChanged = this.NewCheckBox("内容が変わった患者だけ出力する(&U)", 12, 176);
			this._laColumn = this.NewLabel("出力しない列:", 12, 206);
			this._lbColumn = this.NewListBox(12, 224);
			this._laCsvColumn = this.NewLabel("出力する列 (この順に出力):", 240, 206);
			this._lbCsvColumn = this.NewListBox(240, 224);
			this._btnAddColumn = this.NewButton("→", 198, 260, 36, new EventHandler(this._btnAddColumn_Click));
			this._btnRemoveColumn = this.NewButton("←", 198, 296, 36, new EventHandler(this._btnRemoveColumn_Click));
			this._btnUp = this.NewButton("上へ(&K)", 428, 260, 80, new EventHandler(this._btnUp_Click));
			this._btnDown = this.NewButton("下へ(&J)", 428, 296, 80, new EventHandler(this._btnDown_Click));
			this._lbColumn.DoubleClick += new EventHandler(this._btnAddColumn_Click);
			this._lbCsvColumn.DoubleClick += new EventHandler(this._btnRemoveColumn_Click);
			this._btnOK = this.NewButton("OK", 352, 414, 75, new EventHandler(this._btnOK_Click));
			this._btnCancel = this.NewButton("キャンセル", 433, 414, 75, null);
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExternalProgramRoleForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "外部プログラムの設定";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
