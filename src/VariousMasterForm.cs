/*
 * Lets the user pick one record of a VariousMaster group, and add, edit or delete the group's
 * records. The caller's column headers both head the list and set how many items a new record
 * gets. SetList reloads the group from MasterBase.Master.VariousMaster into _alList and rebuilds
 * the rows in the same order, so a row index is also an index into _alList. Each confirmed add,
 * edit or delete saves the whole master, sets MasterChanged and reloads the list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 各種マスター(VariousMaster)の一つのグループから一件を選びます。追加・編集・削除もでき、
	/// その場合はマスターを保存して MasterChanged が true になります。
	/// </summary>
	public class VariousMasterForm : StandardForm
	{
		private ListView _lv;
		private Button _btnAdd;
		private Button _btnEdit;
		private Button _btnDelete;
		private Button _btnOK;
		private Button _btnCancel;
		private string _strGroup;
		private ArrayList _alList;
		private bool _bMasterChanged = false;

		public VariousMasterForm(string strGroup, ColumnHeader[] cols)
		{
			InitializeComponent();
			this._strGroup = strGroup;
			this._lv.Columns.AddRange(cols);
			this.SetList();
		}

		/// <summary>
		/// 選択された行のレコードです。選択がなければ null です。
		/// </summary>
		public VariousMasterRecord SelectedItem
		{
			get
			{
				if (this._lv.SelectedIndices.Count != 1)
				{
					return null;
				}
				// This index lookup holds only because SetList adds one row per record in list
				// order; MultiSelect is off, so at most one index is selected.
				return (VariousMasterRecord)this._alList[this._lv.SelectedIndices[0]];
			}
		}

		public bool MasterChanged
		{
			get { return this._bMasterChanged; }
		}

		private void SetList()
		{
			this._lv.Items.Clear();
			this._alList = MasterBase.Master.VariousMaster.Select(this._strGroup);
			foreach (VariousMasterRecord vmr in this._alList)
			{
				// Items must hold only strings, or ToArray throws InvalidCastException.
				this._lv.Items.Add(new ListViewItem((string[])vmr.Items.ToArray(typeof(string))));
			}
		}

		private void Edit(VariousMasterRecord vmr, bool bNew)
		{
			// Only an OK from the dialog adds or updates the record and saves the master; a new
			// record that is cancelled is never added.
			EditVariousMasterRecordForm dlg = new EditVariousMasterRecordForm(vmr, this._lv.Columns);
			if (DialogResult.OK == dlg.ShowDialog())
			{
				if (bNew)
				{
					MasterBase.Master.VariousMaster.Add(vmr);
				}
				else
				{
					MasterBase.Master.VariousMaster.Update(vmr);
				}
				this.SaveMaster();
			}
		}

		private void SaveMaster()
		{
			MasterBase.Master.VariousMaster.Save();
			this._bMasterChanged = true;
			this.SetList();
		}

		private void _btnAdd_Click(object sender, EventArgs e)
		{
			// A new record gets one empty string per column, so three columns give three "" items.
			this.Edit(new VariousMasterRecord(this._strGroup, this._lv.Columns.Count), true);
		}

		private void _btnEdit_Click(object sender, EventArgs e)
		{
			if (this.SelectedItem != null)
			{
				this.Edit(this.SelectedItem, false);
			}
		}

		private void _btnDelete_Click(object sender, EventArgs e)
		{
			VariousMasterRecord vmr = this.SelectedItem;
			// The prompt quotes the record's first item, and its default button is No (Button2).
			if (vmr != null && DialogResult.Yes == MessageBox.Show("選択された項目 '" + vmr.Items[0].ToString() + "' を削除します。よろしいですか？",
				Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
			{
				MasterBase.Master.VariousMaster.Remove(vmr);
				this.SaveMaster();
			}
		}

		/// <summary>
		/// Every button sits at y 336 with a 75×27 size and is added to Controls before it is
		/// returned; only x and the anchor vary.
		/// </summary>
		private Button NewButton(string strText, int x, AnchorStyles anchor)
		{
			Button btn = new Button();
			btn.Anchor = anchor;
			btn.Location = new Point(x, 336);
			btn.Size = new Size(75, 27);
			btn.Text = strText;
			this.Controls.Add(btn);
			return btn;
		}

		private void InitializeComponent()
		{
			this._lv = new ListView();
			this.SuspendLayout();
			this.ClientSize = new Size(544, 371);
			this._lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lv.FullRowSelect = true;
			this._lv.HideSelection = false;
			this._lv.Location = new Point(8, 8);
			this._lv.MultiSelect = false;
			this._lv.Size = new Size(528, 320);
			this._lv.View = View.Details;
			this._lv.DoubleClick += delegate { if (this.SelectedItem != null) this.DialogResult = DialogResult.OK; };
			this.Controls.Add(this._lv);
			AnchorStyles bl = AnchorStyles.Bottom | AnchorStyles.Left;
			AnchorStyles br = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnAdd = this.NewButton("追加", 8, bl);
			this._btnEdit = this.NewButton("編集", 89, bl);
			this._btnDelete = this.NewButton("削除", 170, bl);
			this._btnOK = this.NewButton("OK", 380, br);
			this._btnCancel = this.NewButton("キャンセル", 461, br);
			this._btnAdd.Click += new EventHandler(this._btnAdd_Click);
			this._btnEdit.Click += new EventHandler(this._btnEdit_Click);
			this._btnDelete.Click += new EventHandler(this._btnDelete_Click);
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.MinimizeBox = false;
			this.Name = "VariousMasterForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
	}
}
