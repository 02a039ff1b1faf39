/*
 * Shows each data row of a parsed CSV with a status column, checks the rows when the dialog opens
 * and again on import, and saves the rows that pass as patients. The constructor finds the code
 * and name columns in the header row once, and every later field read goes through those two
 * indexes. Import loads a chart for each accepted code, fills it from the header and the row, and
 * saves it. It counts the row as imported only if the code is registered afterwards, and writes
 * each outcome into the row's status cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// CSV から読んだ患者を確かめて取り込みます。先頭の行は見出しで、列は見出しで選びます
	/// (PatientData.CsvHeaderString の書式)。氏名のない行、正しくない患者コードや登録済みの
	/// 患者コードの行は取り込みません。患者コードが空の行には新しいコードを付けます。
	/// 取り込んだカルテは PatientData.SaveAsImport で保存されます。
	/// </summary>
	public class ImportForm : StandardForm
	{
		private Label _la;
		private ListView _lv;
		private Button _btnOK;
		private Button _btnCancel;
		private List<string[]> _rows;
		private int _iCodeColumn = -1;
		private int _iNameColumn = -1;
		private PatientSubItem _subitem = new PatientSubItem();

		public ImportForm(List<string[]> csvRows)
		{
			InitializeComponent();
			this._rows = csvRows;
			this._lv.Columns.Add("状態", 140);
			if (csvRows.Count > 0)
			{
				for (int i = 0; i < csvRows[0].Length; i++)
				{
					string str = csvRows[0][i].Trim();
					// Only the first header with each name is taken; a later duplicate stays an
					// ordinary column.
					if (str == "患者コード" && this._iCodeColumn < 0)
					{
						this._iCodeColumn = i;
					}
					else if (str == "氏名" && this._iNameColumn < 0)
					{
						this._iNameColumn = i;
					}
					this._lv.Columns.Add(str, 100);
				}
			}
			// Row 0 is the header, so list item k holds CSV row k+1; Import relies on this when it
			// uses i - 1.
			for (int i = 1; i < csvRows.Count; i++)
			{
				ListViewItem lvi = new ListViewItem(this.GetRefusal(csvRows[i]) ?? "取り込みます");
				lvi.SubItems.AddRange(csvRows[i]);
				this._lv.Items.Add(lvi);
			}
			this._btnOK.Enabled = (csvRows.Count > 1);
		}

		private string GetField(string[] row, int iColumn)
		{
			// A missing column (-1) and a row shorter than the header both read as empty, so
			// neither is an error.
			return (iColumn >= 0 && iColumn < row.Length) ? row[iColumn].Trim() : "";
		}

		/// <summary>
		/// Why the line is not imported, or null when it is.
		/// </summary>
		private string GetRefusal(string[] row)
		{
			if (this.GetField(row, this._iNameColumn) == "")
			{
				return "氏名がありません";
			}
			string strCode = this.GetField(row, this._iCodeColumn);
			if (strCode != "")
			{
				if (!FrameForm.IsValidCodeNumber(strCode))
				{
					return "患者コードが正しくありません";
				}
				if (this._subitem.HasCodeNumber(strCode))
				{
					return "登録済みの患者コードです";
				}
			}
			return null;
		}

		/// <summary>
		/// 一覧の患者を PatientData.SaveAsImport で保存し、取り込めなかった行を知らせます。
		/// A code that appears twice in the file is imported once, since the second line then
		/// finds the first one's file.
		/// </summary>
		private void Import()
		{
			int cImported = 0;
			System.Text.StringBuilder sbRefused = new System.Text.StringBuilder();
			int cRefused = 0;
			for (int i = 1; i < this._rows.Count; i++)
			{
				string[] row = this._rows[i];
				string strRefusal = this.GetRefusal(row);
				// An empty code is allowed for an accepted row; it gets a newly issued code below.
				string strCode = this.GetField(row, this._iCodeColumn);
				if (strRefusal == null)
				{
					if (strCode == "")
					{
						// null when the patient folder cannot be read
						strCode = this._subitem.GetNewCodeNumber() ?? "";
					}
					if (strCode != "")
					{
						PatientData pd = new PatientData();
						pd.Load(strCode, false);
						pd.SetCsvFields(this._rows[0], row);
						pd.SaveAsImport();
					}
					// Success is judged by the code being registered after the save, not by
					// SaveAsImport; an empty code left by a failed GetNewCodeNumber also ends here
					// as a failure.
					if (strCode != "" && this._subitem.HasCodeNumber(strCode))
					{
						++cImported;
						this._lv.Items[i - 1].Text = "取り込みました (" + strCode + ")";
						continue;
					}
					strRefusal = "保存できませんでした";
				}
				this._lv.Items[i - 1].Text = strRefusal;
				if (++cRefused <= 10)
				{
					sbRefused.AppendLine((i + 1).ToString() + " 行目: " + strRefusal);
				}
			}
			string strMessage = cImported.ToString() + " 人の患者を取り込みました。";
			if (cRefused > 0)
			{
				strMessage += Environment.NewLine + cRefused.ToString() + " 行は取り込みませんでした。" + Environment.NewLine + sbRefused.ToString();
			}
			MessageBox.Show(strMessage, Global.ProductName, MessageBoxButtons.OK, (cRefused > 0) ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
		}

		private void _btnOK_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			this.Import();
			this.Cursor = Cursors.Default;
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this._la = new Label();
			this._lv = new ListView();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(720, 420);
			this._lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lv.FullRowSelect = true;
			this._la.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._la.Location = new Point(8, 8);
			this._la.Size = new Size(704, 30);
			this._la.Text = "先頭の行は見出しです。氏名のない行と登録済みの患者コードの行は取り込みません。取り込んだ患者は保険内容を必ず確認してください。";
			this._lv.Location = new Point(8, 40);
			this._lv.Size = new Size(704, 338);
			this._lv.View = View.Details;
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.Location = new Point(556, 386);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "取り込み";
			this._btnOK.Click += new EventHandler(this._btnOK_Click);
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(637, 386);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._la, this._lv, this._btnOK, this._btnCancel });
			this.Name = "ImportForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "CSV からインポート";
			this.ResumeLayout(false);
		}
	}
}
