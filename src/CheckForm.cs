/*
 * Builds one list of check results. Each CheckDetail gets a grey row with its code, name and age,
 * followed by one row for each profile error and each karte error. Every row's Tag holds that
 * patient's code. So double-clicking either the patient's own row or one of its error rows selects
 * that code and closes the dialog with OK.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// チェック結果の一覧です。行をダブルクリックすると OK で閉じ、その患者コードを
	/// GetPatientCodeNumber で返します。フォームは保持され、患者の編集後に再表示されます。
	/// </summary>
	public class CheckForm : StandardForm
	{
		private ListView _lv;
		private ColumnHeader _chCodeNumber;
		private ColumnHeader _chName;
		private ColumnHeader _chAge;
		private ColumnHeader _chMessage;
		private Button _btnClose;
		private ArrayList _al;
		private string _strCodeNumber;

		public CheckForm(DateTime dtTarget, ArrayList al)
		{
			InitializeComponent();
			this._al = al;
			this.Text = "チェック結果 " + dtTarget.ToString("yyyy年M月") + "診療分 " + al.Count.ToString("#,##0") + "件";
			this._lv.BeginUpdate();
			foreach (CheckDetail cd in al)
			{
				// 患者コードのない行(都道府県番号のエラー)には年齢を出しません
				ListViewItem lvi = new ListViewItem(new string[] { cd.CodeNumber, cd.Name, "" != cd.CodeNumber ? cd.Age.ToString() + "歳" : "", "" });
				// The error rows added by AddError carry the same code, so a double-click on any
				// of them opens this patient.
				lvi.Tag = cd.CodeNumber;
				lvi.BackColor = SystemColors.Control;
				this._lv.Items.Add(lvi);
				foreach (object o in cd.ProfileErrorList)
				{
					this.AddError(cd.CodeNumber, "患者情報:" + o.ToString());
				}
				foreach (KarteCheckItem kci in cd.KarteErrorList)
				{
					// A date with zero ticks counts as no date, and then the message is shown
					// without a date prefix.
					this.AddError(cd.CodeNumber, (kci.Date.Ticks > 0 ? kci.Date.ToShortDateString() + " " : "") + kci.Message);
				}
			}
			this._lv.EndUpdate();
		}

		private void AddError(string strCodeNumber, string strMessage)
		{
			ListViewItem lvi = new ListViewItem(new string[] { "", "", "", strMessage });
			lvi.Tag = strCodeNumber;
			this._lv.Items.Add(lvi);
		}

		/// <summary>
		/// エラーのあった患者の数です。
		/// </summary>
		public int GetErrorCount()
		{
			// Counts the CheckDetail entries passed in, not the error rows shown in the list.
			return this._al.Count;
		}

		public string GetPatientCodeNumber()
		{
			// Stays null until a row that has a code is double-clicked.
			return this._strCodeNumber;
		}

		private void _lv_DoubleClick(object sender, EventArgs e)
		{
			// 患者コードのない行(都道府県番号のエラーなど)では開きません
			if (this._lv.SelectedItems.Count == 1 && "" != (string)this._lv.SelectedItems[0].Tag)
			{
				// Storing the code before setting DialogResult means the caller can read it as
				// soon as the dialog returns OK.
				this._strCodeNumber = (string)this._lv.SelectedItems[0].Tag;
				this.DialogResult = DialogResult.OK;
			}
		}

		private void InitializeComponent()
		{
			this._lv = new ListView();
			this._chCodeNumber = new ColumnHeader();
			this._chName = new ColumnHeader();
			this._chAge = new ColumnHeader();
			this._chMessage = new ColumnHeader();
			this._btnClose = new Button();
			this.SuspendLayout();
			// 
			// _lv
			// 
			this._lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lv.Columns.AddRange(new ColumnHeader[] {
			this._chCodeNumber,
			this._chName,
			this._chAge,
			this._chMessage});
			this._lv.FullRowSelect = true;
			this._lv.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this._lv.HideSelection = false;
			this._lv.Location = new Point(12, 12);
			this._lv.MultiSelect = false;
			this._lv.Name = "_lv";
			this._lv.Size = new Size(752, 393);
			this._lv.TabIndex = 0;
			this._lv.UseCompatibleStateImageBehavior = false;
			this._lv.View = View.Details;
			this._lv.DoubleClick += new EventHandler(this._lv_DoubleClick);
			// 
			// _chCodeNumber
			// 
			this._chCodeNumber.Text = "患者コード";
			this._chCodeNumber.Width = 90;
			// 
			// _chName
			// 
			this._chName.Text = "氏名";
			this._chName.Width = 120;
			// 
			// _chAge
			// 
			this._chAge.Text = "年齢";
			this._chAge.TextAlign = HorizontalAlignment.Right;
			this._chAge.Width = 50;
			// 
			// _chMessage
			// 
			this._chMessage.Text = "内容";
			this._chMessage.Width = 470;
			// 
			// _btnClose
			// 
			this._btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnClose.AutoSize = true;
			this._btnClose.DialogResult = DialogResult.Cancel;
			this._btnClose.Location = new Point(689, 413);
			this._btnClose.Name = "_btnClose";
			this._btnClose.Size = new Size(75, 28);
			this._btnClose.TabIndex = 1;
			this._btnClose.Text = "閉じる";
			this._btnClose.UseVisualStyleBackColor = true;
			// 
			// CheckForm
			// 
			this.CancelButton = this._btnClose;
			this.ClientSize = new Size(776, 453);
			this.Controls.Add(this._lv);
			this.Controls.Add(this._btnClose);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(400, 300);
			this.Name = "CheckForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
