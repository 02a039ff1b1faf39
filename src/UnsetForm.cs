/*
 * Shows a read-only list built from a list of ArtificialSetListItem entries, one row per entry
 * with code, name, activity and date, under a title that carries the target date and the entry
 * count. A double-click on a single row stores that row's first-column text as the chosen code and
 * closes with OK. The close button and Escape close with Cancel.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 未来院請求可能患者の一覧です。補綴物などの製作中に来院が途絶えた患者を、途中の行為と
	/// その診療日で示します。行をダブルクリックすると OK で閉じ、PatientCodeNumber を返します。
	/// フォームは保持され、患者の編集後に再表示されます。
	/// </summary>
	public class UnsetForm : StandardForm
	{
		private ListView _lv;
		private ColumnHeader _chCodeNumber;
		private ColumnHeader _chName;
		private ColumnHeader _chActivity;
		private ColumnHeader _chDate;
		private Button _btnClose;
		private ArrayList _al;
		private string _strCodeNumber;

		public UnsetForm(DateTime dtTarget, ArrayList al)
		{
			InitializeComponent();
			this._al = al;
			// The count is formatted with "#,##0", so 1234 entries show as "1,234件".
			this.Text = "未来院請求可能患者一覧 " + dtTarget.ToString("yyyy年M月d日") + "現在 " + al.Count.ToString("#,##0") + "件";
			this._lv.BeginUpdate();
			// Every element must be an ArtificialSetListItem; any other type throws
			// InvalidCastException here.
			foreach (ArtificialSetListItem item in al)
			{
				// SetDate は製作途中の行為を行った日です
				this._lv.Items.Add(new ListViewItem(new string[] {
					item.CodeNumber, item.Name, item.ActivityName, item.SetDate.ToShortDateString() }));
			}
			this._lv.EndUpdate();
		}

		public int GetUnsetCount()
		{
			return this._al.Count;
		}

		/// <summary>
		/// ダブルクリックで選ばれた患者のコードです。選ばれていなければ null です。
		/// </summary>
		public string PatientCodeNumber
		{
			get { return this._strCodeNumber; }
		}

		private void _lv_DoubleClick(object sender, EventArgs e)
		{
			if (this._lv.SelectedItems.Count == 1)
			{
				// The item's Text is its first column, the patient code added in the constructor.
				this._strCodeNumber = this._lv.SelectedItems[0].Text;
				this.DialogResult = DialogResult.OK;
			}
		}

		private void InitializeComponent()
		{
			this._lv = new ListView();
			this._chCodeNumber = new ColumnHeader();
			this._chName = new ColumnHeader();
			this._chActivity = new ColumnHeader();
			this._chDate = new ColumnHeader();
			this._btnClose = new Button();
			this.SuspendLayout();
			// 
			// _lv
			// 
			this._lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lv.Columns.AddRange(new ColumnHeader[] {
			this._chCodeNumber,
			this._chName,
			this._chActivity,
			this._chDate});
			this._lv.FullRowSelect = true;
			this._lv.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this._lv.HideSelection = false;
			this._lv.Location = new Point(12, 12);
			this._lv.MultiSelect = false;
			this._lv.Name = "_lv";
			this._lv.Size = new Size(532, 337);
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
			this._chName.Width = 130;
			// 
			// _chActivity
			// 
			this._chActivity.Text = "行為";
			this._chActivity.Width = 180;
			// 
			// _chDate
			// 
			this._chDate.Text = "診療日";
			this._chDate.Width = 100;
			// 
			// _btnClose
			// 
			this._btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnClose.AutoSize = true;
			this._btnClose.DialogResult = DialogResult.Cancel;
			this._btnClose.Location = new Point(469, 357);
			this._btnClose.Name = "_btnClose";
			this._btnClose.Size = new Size(75, 28);
			this._btnClose.TabIndex = 1;
			this._btnClose.Text = "閉じる";
			this._btnClose.UseVisualStyleBackColor = true;
			// 
			// UnsetForm
			// 
			this.CancelButton = this._btnClose;
			this.ClientSize = new Size(556, 397);
			this.Controls.Add(this._lv);
			this.Controls.Add(this._btnClose);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(400, 300);
			this.Name = "UnsetForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
