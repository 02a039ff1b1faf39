/*
 * Shows a dialog for browsing and editing disease items drawn from a base DiseaseMaster and an
 * optional second master (_dmu), and for printing them as a list or as detailed blocks. Each
 * ListView row carries its DiseaseItem in Tag, and add, copy, edit and delete change only those
 * rows. OK splits the rows at code number 2001 and writes them back to a master. The
 * All/Enabled/Disabled filter rebuilds the list from the _aItem snapshot. Printing moves the
 * _iItem cursor through the list across PrintPage calls, bounded by _iItemStart and _iItemEnd.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

using GarreRen.AllaRa.GovernmentMaster;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 傷病名マスターの一覧・編集フォームです。
	/// </summary>
	public class DiseaseItemForm : StandardForm
	{
		#region フィールド
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.ListView _lv;
		private System.Windows.Forms.Button _btnAdd;
		private System.Windows.Forms.Button _btnEdit;
		private System.Windows.Forms.Button _btnCopy;
		private System.Windows.Forms.Button _btnDelete;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader _chBaseName;
		private System.Windows.Forms.ColumnHeader _chRezeptName;
		private System.Windows.Forms.ColumnHeader _chKarteName;
		private System.Windows.Forms.ColumnHeader _chCodeNumber;
		private System.Windows.Forms.ColumnHeader _chDummy;
		private System.Windows.Forms.Button _btnFind;
		private System.Windows.Forms.Button _btnFindNext;//検索のための変数
		/// <summary>
		/// The Org copies are taken in the constructor so that cancelling can reset _dm and _dmu
		/// from them in OnClosed.
		/// </summary>
		private DiseaseMaster _dm, _dmOrg;
		private DiseaseMaster _dmu, _dmuOrg;
		private GroupBox _gb;
		private RadioButton _rbDisable;
		private RadioButton _rbEnable;
		private RadioButton _rbAll;
		private Button _btnPrint;
		private PrinterSettingControl _psc;
		/// <summary>
		/// Holds every row, not just the filtered ones. SetList rebuilds the view from it, and it
		/// is re-captured from the view when the All filter is left.
		/// </summary>
		private ListViewItem[] _aItem;
		private ColumnHeader _chGovernmentMasterName;
		private Font _font;
		private string _strFind = "";//「次を検索」で使われる検索文字列
		private bool _bUserDefined;	// ユーザー設定マスターを使うときはtrue

		/// <summary>
		/// Print cursor into _lv.Items that persists between PrintPage calls of one job; each
		/// handler resets it to 0 when it reports no more pages.
		/// </summary>
		private int _iItem;
		/// <summary>
		/// Inclusive code-number range for printing, filled by the range dialog in _btnPrint_Click.
		/// </summary>
		private int _iItemStart;
		private int _iItemEnd;
		#endregion

		#region ソート・・ListViewComparision
		/// <summary>
		/// リストビュー比較メソッド
		/// </summary>
		private class ListViewComparision : IComparer
		{
			/// <summary>
			/// Compares rows by their Text parsed as an integer, so "9" sorts before "10" as it
			/// would not under plain string order. Empty Text counts as 0, and non-numeric Text
			/// makes int.Parse throw.
			/// </summary>
			public int Compare(object x, object y)
			{
				ListViewItem lvi1 = (ListViewItem)x;
				ListViewItem lvi2 = (ListViewItem)y;
				int iCN1 = 0, iCN2 = 0;
				if ("" != lvi1.Text) iCN1 = int.Parse(lvi1.Text);
				if ("" != lvi2.Text) iCN2 = int.Parse(lvi2.Text);

				if (iCN1 == iCN2)
					return 0;
				else if (iCN1 >= iCN2)
					return 1;
				else
					return -1;
			}
		}

		#endregion

		#region 初期化・終了化
		/// <summary>
		/// dmu may be null, and then only the base master's items are listed. The sorter is set
		/// before SetList so the rows are ordered by code as they are added.
		/// </summary>
		public DiseaseItemForm(DiseaseMaster dm, DiseaseMaster dmu, bool bUserDefined)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			_dmOrg	= dm.Duplicate();
			_dm		= dm;
			if (dmu != null) {
				_dmuOrg	= dmu.Duplicate();
				_dmu	= dmu;
			}
			_lv.ListViewItemSorter = new ListViewComparision();
			_font = new Font(Global.Setting.PrintFontName, Global.Setting.PrintFontPoint);

			_bUserDefined = bUserDefined;
			Text = "基本傷病名マスター";
			SetListItem();
			SetList();

			// Hides the filter group in user-defined mode, so that mode always shows every row.
			if (bUserDefined) {
				_gb.Visible = false;
			}
		}
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (this.components != null) {
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._lv = new System.Windows.Forms.ListView();
			this._chDummy = new System.Windows.Forms.ColumnHeader();
			this._chCodeNumber = new System.Windows.Forms.ColumnHeader();
			this._chBaseName = new System.Windows.Forms.ColumnHeader();
			this._chRezeptName = new System.Windows.Forms.ColumnHeader();
			this._chKarteName = new System.Windows.Forms.ColumnHeader();
			this._btnAdd = new System.Windows.Forms.Button();
			this._btnEdit = new System.Windows.Forms.Button();
			this._btnCopy = new System.Windows.Forms.Button();
			this._btnDelete = new System.Windows.Forms.Button();
			this._btnFind = new System.Windows.Forms.Button();
			this._btnFindNext = new System.Windows.Forms.Button();
			this._gb = new System.Windows.Forms.GroupBox();
			this._rbDisable = new System.Windows.Forms.RadioButton();
			this._rbEnable = new System.Windows.Forms.RadioButton();
			this._rbAll = new System.Windows.Forms.RadioButton();
			this._btnPrint = new System.Windows.Forms.Button();
			this._psc = new PrinterSettingControl();
			this._chGovernmentMasterName = new System.Windows.Forms.ColumnHeader();
			this._gb.SuspendLayout();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(585, 428);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 10;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(504, 428);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 9;
			this._btnOK.Text = "OK";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _lv
			// 
			this._lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chDummy,
            this._chCodeNumber,
            this._chBaseName,
            this._chRezeptName,
            this._chKarteName,
            this._chGovernmentMasterName});
			this._lv.FullRowSelect = true;
			this._lv.HideSelection = false;
			this._lv.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._lv.Location = new System.Drawing.Point(8, 8);
			this._lv.MultiSelect = false;
			this._lv.Name = "_lv";
			this._lv.Size = new System.Drawing.Size(554, 380);
			this._lv.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this._lv.TabIndex = 0;
			this._lv.UseCompatibleStateImageBehavior = false;
			this._lv.View = System.Windows.Forms.View.Details;
			this._lv.SelectedIndexChanged += new System.EventHandler(this._lv_SelectedIndexChanged);
			this._lv.DoubleClick += new System.EventHandler(this._lv_DoubleClick);
			// 
			// _chDummy
			// 
			this._chDummy.Text = "dummy";
			this._chDummy.Width = 0;
			// 
			// _chCodeNumber
			// 
			this._chCodeNumber.Text = "コード番号";
			this._chCodeNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._chCodeNumber.Width = 79;
			// 
			// _chBaseName
			// 
			this._chBaseName.Text = "基本名称";
			this._chBaseName.Width = 100;
			// 
			// _chRezeptName
			// 
			this._chRezeptName.Text = "レセプト名称";
			this._chRezeptName.Width = 100;
			// 
			// _chKarteName
			// 
			this._chKarteName.Text = "カルテ名称";
			this._chKarteName.Width = 100;
			// 
			// _btnAdd
			// 
			this._btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnAdd.AutoSize = true;
			this._btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnAdd.Location = new System.Drawing.Point(569, 40);
			this._btnAdd.Name = "_btnAdd";
			this._btnAdd.Size = new System.Drawing.Size(95, 27);
			this._btnAdd.TabIndex = 2;
			this._btnAdd.Text = "追加(&A)...";
			this._btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
			// 
			// _btnEdit
			// 
			this._btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnEdit.AutoSize = true;
			this._btnEdit.Enabled = false;
			this._btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnEdit.Location = new System.Drawing.Point(569, 8);
			this._btnEdit.Name = "_btnEdit";
			this._btnEdit.Size = new System.Drawing.Size(95, 27);
			this._btnEdit.TabIndex = 1;
			this._btnEdit.Text = "編集(&E)...";
			this._btnEdit.Click += new System.EventHandler(this._btnEdit_Click);
			// 
			// _btnCopy
			// 
			this._btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCopy.AutoSize = true;
			this._btnCopy.Enabled = false;
			this._btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCopy.Location = new System.Drawing.Point(569, 72);
			this._btnCopy.Name = "_btnCopy";
			this._btnCopy.Size = new System.Drawing.Size(95, 27);
			this._btnCopy.TabIndex = 3;
			this._btnCopy.Text = "コピー(&C)...";
			this._btnCopy.Click += new System.EventHandler(this._btnCopy_Click);
			// 
			// _btnDelete
			// 
			this._btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnDelete.AutoSize = true;
			this._btnDelete.Enabled = false;
			this._btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDelete.Location = new System.Drawing.Point(569, 104);
			this._btnDelete.Name = "_btnDelete";
			this._btnDelete.Size = new System.Drawing.Size(95, 27);
			this._btnDelete.TabIndex = 4;
			this._btnDelete.Text = "削除(&D)...";
			this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
			// 
			// _btnFind
			// 
			this._btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnFind.AutoSize = true;
			this._btnFind.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFind.Location = new System.Drawing.Point(569, 136);
			this._btnFind.Name = "_btnFind";
			this._btnFind.Size = new System.Drawing.Size(95, 27);
			this._btnFind.TabIndex = 5;
			this._btnFind.Text = "検索(&F)...";
			this._btnFind.Click += new System.EventHandler(this._btnFind_Click);
			// 
			// _btnFindNext
			// 
			this._btnFindNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnFindNext.AutoSize = true;
			this._btnFindNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFindNext.Location = new System.Drawing.Point(568, 168);
			this._btnFindNext.Name = "_btnFindNext";
			this._btnFindNext.Size = new System.Drawing.Size(96, 27);
			this._btnFindNext.TabIndex = 6;
			this._btnFindNext.Text = "次を検索(&N)";
			this._btnFindNext.Click += new System.EventHandler(this._btnFindNext_Click);
			// 
			// _gb
			// 
			this._gb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._gb.Controls.Add(this._rbDisable);
			this._gb.Controls.Add(this._rbEnable);
			this._gb.Controls.Add(this._rbAll);
			this._gb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gb.Location = new System.Drawing.Point(569, 211);
			this._gb.Name = "_gb";
			this._gb.Size = new System.Drawing.Size(95, 122);
			this._gb.TabIndex = 7;
			this._gb.TabStop = false;
			this._gb.Text = "表示";
			// 
			// _rbDisable
			// 
			this._rbDisable.AutoSize = true;
			this._rbDisable.Location = new System.Drawing.Point(9, 84);
			this._rbDisable.Name = "_rbDisable";
			this._rbDisable.Size = new System.Drawing.Size(65, 22);
			this._rbDisable.TabIndex = 2;
			this._rbDisable.Text = "無効(&I)";
			this._rbDisable.CheckedChanged += new System.EventHandler(this._rb_Clicked);
			// 
			// _rbEnable
			// 
			this._rbEnable.AutoSize = true;
			this._rbEnable.Location = new System.Drawing.Point(9, 52);
			this._rbEnable.Name = "_rbEnable";
			this._rbEnable.Size = new System.Drawing.Size(68, 22);
			this._rbEnable.TabIndex = 1;
			this._rbEnable.Text = "有効(&B)";
			this._rbEnable.CheckedChanged += new System.EventHandler(this._rb_Clicked);
			// 
			// _rbAll
			// 
			this._rbAll.AutoSize = true;
			this._rbAll.Checked = true;
			this._rbAll.Location = new System.Drawing.Point(9, 24);
			this._rbAll.Name = "_rbAll";
			this._rbAll.Size = new System.Drawing.Size(67, 22);
			this._rbAll.TabIndex = 0;
			this._rbAll.TabStop = true;
			this._rbAll.Text = "全て(&L)";
			this._rbAll.CheckedChanged += new System.EventHandler(this._rb_Clicked);
			// 
			// _btnPrint
			// 
			this._btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnPrint.AutoSize = true;
			this._btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnPrint.Location = new System.Drawing.Point(403, 428);
			this._btnPrint.Name = "_btnPrint";
			this._btnPrint.Size = new System.Drawing.Size(95, 27);
			this._btnPrint.TabIndex = 8;
			this._btnPrint.Text = "印刷(&P)...";
			this._btnPrint.Click += new System.EventHandler(this._btnPrint_Click);
			// 
			// _psc
			// 
			this._psc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._psc.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this._psc.Location = new System.Drawing.Point(8, 395);
			this._psc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._psc.Name = "_psc";
			this._psc.PrinterDocumentType = PrinterDocumentType.Default;
			this._psc.Size = new System.Drawing.Size(253, 60);
			this._psc.TabIndex = 11;
			// 
			// _chGovernmentMasterName
			// 
			this._chGovernmentMasterName.Text = "厚生労働省";
			this._chGovernmentMasterName.Width = 100;
			// 
			// DiseaseItemForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(672, 462);
			this.Controls.Add(this._psc);
			this.Controls.Add(this._btnPrint);
			this.Controls.Add(this._gb);
			this.Controls.Add(this._btnFindNext);
			this.Controls.Add(this._btnFind);
			this.Controls.Add(this._btnDelete);
			this.Controls.Add(this._btnCopy);
			this.Controls.Add(this._btnEdit);
			this.Controls.Add(this._btnAdd);
			this.Controls.Add(this._lv);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DiseaseItemForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "傷病名マスター";
			this._gb.ResumeLayout(false);
			this._gb.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region リスト初期化
		/// <summary>
		/// Concatenates the base items and then any _dmu items into fresh ListViewItems. It only
		/// fills _aItem; SetList must run afterwards to put them on screen.
		/// </summary>
		private void SetListItem()
		{
			ArrayList alist = _dm.GetList();
			if (_dmu != null) {
				alist.AddRange(_dmu.GetList());
			}
			_aItem = new ListViewItem[alist.Count];
			for (int i = 0;i < _aItem.Length;i++) {
				ListViewItem lvi = new ListViewItem();
				FillListViewItem(lvi, (DiseaseItem)alist[i]);
				_aItem[i] = lvi;
			}
		}
		/// <summary>
		/// Clears the view and refills it from _aItem, so rows that exist only in _lv and not in
		/// _aItem are dropped.
		/// </summary>
		private void SetList()
		{
			_lv.Items.Clear();
			_lv.BeginUpdate();
			_lv.Items.AddRange(_aItem);
			// Every item is added first and the ones that don't match the filter are then removed.
			// This rebuilds from _aItem, which holds the full list as it stood when the "All"
			// filter was last left.
			if (!_rbAll.Checked) {
				foreach (ListViewItem lvi in _aItem) {
					DiseaseItem di = (DiseaseItem)lvi.Tag;
					if ( (_rbEnable.Checked && di.Disabled) ||
						(_rbDisable.Checked && !di.Disabled) )
					{
						_lv.Items.Remove(lvi);

					}
				}
			}
			_lv.EndUpdate();
		}
		/// <summary>
		/// Collects the Tag items of the rows now in the view, either those with code below 2001
		/// (false) or those with code 2001 and above (true). For example, 2000 goes to the base
		/// side and 2001 to the user side. A filter is not a concern here, because OK is disabled
		/// unless All is checked.
		/// </summary>
		private ArrayList GetList(bool bUserDefined)
		{
			ArrayList alist = new ArrayList();
			foreach (ListViewItem lvi in _lv.Items) {
				DiseaseItem di = lvi.Tag as DiseaseItem;
				if ((!bUserDefined && di.CodeNumber < 2001) || (bUserDefined && di.CodeNumber >= 2001)) {
					alist.Add(lvi.Tag);
				}
			}
			return alist;
		}
		#endregion

		#region OK終了時の処理
		/// <summary>
		/// With no second master, the base rows replace _dm's list and are saved. Otherwise only
		/// the rows at 2001 and above go to _dmu, and _dm is not saved. An empty user list deletes
		/// the user file instead of saving it.
		/// </summary>
		private void _btnOK_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			if (_dmu == null) {
				_dm.SetList(GetList(false));
				_dm.Save();
			}
			else {
				ArrayList alist = GetList(true);
				_dmu.SetList(alist);
				if (alist.Count == 0) {
					File.Delete(UserDefinedFolder.DiseaseMasterPathName);
				}
				else {
					_dmu.Save();
				}
			}
			this.Cursor = Cursors.Default;
		}
		/// <summary>
		/// Runs after the base close handling. On a cancel it replaces the fields with fresh
		/// duplicates of the copies taken at construction.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			if (_btnCancel.Visible && DialogResult == DialogResult.Cancel) {
				_dm = _dmOrg.Duplicate();
				if (_dmu != null) {
					_dmu = _dmuOrg.Duplicate();
				}
			}
		}
		#endregion

		#region 追加/編集/削除/コピー
		/// <summary>
		/// Starts from 2001 in user-defined mode or from _dm's own suggestion otherwise, then
		/// raises the value past every listed code. For example, codes up to 2005 in user mode give
		/// 2006. Only rows in the view are scanned, and adding is disabled while a filter hides
		/// rows.
		/// </summary>
		private int GetNewCodeNumber()
		{
			int iNCN;
			if (_bUserDefined) {
				iNCN = 2001;
			}
			else {
				iNCN = _dm.GetNewCodeNumber();
			}
			foreach (ListViewItem lvi in _lv.Items) {
				DiseaseItem di = (DiseaseItem)lvi.Tag;
				iNCN = Math.Max(iNCN, di.CodeNumber + 1);
			}
			return iNCN;
		}
		/// <summary>
		/// New items default to Series and Merge on. The row is added only if the edit dialog
		/// returns OK.
		/// </summary>
		private void _btnAdd_Click(object sender, EventArgs e)
		{
			DiseaseItem di = new DiseaseItem();
			di.CodeNumber = GetNewCodeNumber();
			di.Series = true;
			di.Merge = true;
			int index = EditDiseaseItem(di);
			if (index >= 0) _lv.EnsureVisible(index);
			_lv.Focus();
		}
		/// <summary>
		/// Needs exactly one selected row. The dialog receives a new DiseaseItem built from the
		/// row's Tag. In user-defined mode, rows with codes below 2001 are left untouched.
		/// </summary>
		private void _btnEdit_Click(object sender, EventArgs e)
		{
			ListViewItem lvi = null;
			if ( _lv.SelectedItems.Count == 1 ) {
				lvi = _lv.SelectedItems[0];
				DiseaseItem di = new DiseaseItem((DiseaseItem)lvi.Tag);
				int iCN = di.CodeNumber;
				if (!_bUserDefined || iCN >= 2001) {
					bool bOK;
					if (_bUserDefined) {
						EditUserDefinedDiseaseItemForm euddif = new EditUserDefinedDiseaseItemForm(_dm, di, null);
						bOK = (DialogResult.OK == euddif.ShowDialog());
					}
					else {
						EditDiseaseItemForm edif = new EditDiseaseItemForm(_dm, di, null);
						bOK = (DialogResult.OK == edif.ShowDialog());
					}
					// Rechecks the selection after the modal dialog before refilling that row,
					// then reselects the row by its code, because the code may have changed.
					if (bOK && _lv.SelectedIndices.Count == 1) {
						FillListViewItem(_lv.Items[_lv.SelectedIndices[0]], di);
						int index = SetSelection(di.CodeNumber.ToString());
						if (index >= 0) _lv.EnsureVisible(index);
					}
					_lv.Focus();
				}
			}
		}
		/// <summary>
		/// Text (the zero-width dummy column) and the first sub-item both hold the code number.
		/// Text drives sorting and SetSelection; SubItems[1] is read by printing and SubItems[2] by
		/// searching. The government code is padded to seven digits before lookup, so 1234 becomes
		/// "0001234".
		/// </summary>
		private void FillListViewItem(ListViewItem lvi, DiseaseItem di)
		{
			lvi.SubItems.Clear();
			lvi.Text = di.CodeNumber.ToString();
			lvi.SubItems.Add(di.CodeNumber.ToString());
			lvi.SubItems.Add(di.BaseName);
			lvi.SubItems.Add(di.RezeptName);
			lvi.SubItems.Add(di.KarteName);
			var cr = GovernmentMasterBase.GetDiseaseMasterDef().GetContentRecord(di.GovernmentMasterCode.ToString().PadLeft(7, '0'));
			lvi.SubItems.Add(cr.GetContentString(DiseaseField.DentalShortName));
			lvi.Tag = di;
		}

		/// <summary>
		/// Edit, copy and delete need a single selection with the All filter on. In user-defined
		/// mode, edit and delete also need a code above 2000, while copy works on any row.
		/// </summary>
		private void _lv_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool bEB = ( (_lv.SelectedIndices.Count == 1) &&
							(!_rbEnable.Checked) &&
							(!_rbDisable.Checked) );
			bool bED = true;
			if (_bUserDefined) {
				bED = ((_lv.SelectedItems.Count == 1) && ((_lv.SelectedItems[0].Tag as DiseaseItem).CodeNumber > 2000));
			}
			_btnEdit.Enabled = (bEB && bED);
			_btnCopy.Enabled = bEB;
			_btnDelete.Enabled = (bEB && bED);
		}

		/// <summary>
		/// Removes only the row; the master changes when OK runs. The confirmation defaults to No.
		/// </summary>
		private void _btnDelete_Click(object sender, EventArgs e)
		{
			if ( _lv.SelectedIndices.Count == 1 ) {
				DiseaseItem di = (DiseaseItem)_lv.Items[_lv.SelectedIndices[0]].Tag;
				if (DialogResult.Yes == MessageBox.Show(di.CodeNumber.ToString() + " " + di.BaseName + " を削除します。よろしいですか？",
														Global.ProductName,
														MessageBoxButtons.YesNo, 
														MessageBoxIcon.Question,
														MessageBoxDefaultButton.Button2))
				{
					_lv.Items.RemoveAt(_lv.SelectedIndices[0]);
				}
			}
		}
		/// <summary>
		/// Copies the selected item under a new code number and opens it in the add dialog. Nothing
		/// is added if that dialog is cancelled.
		/// </summary>
		private void _btnCopy_Click(object sender, EventArgs e)
		{
			if ( _lv.SelectedIndices.Count == 1 ) {
				DiseaseItem di = new DiseaseItem((DiseaseItem)_lv.SelectedItems[0].Tag);
				di.CodeNumber = GetNewCodeNumber();
				int index = EditDiseaseItem(di);
				if (index >= 0) _lv.EnsureVisible(index);
				_lv.Focus();
			}
		}
		/// <summary>
		/// Picks the dialog by mode. On OK it appends a new row and returns its index from
		/// SetSelection; on cancel it returns -1.
		/// </summary>
		private int EditDiseaseItem(DiseaseItem di)
		{
			bool bOK;
			if (_bUserDefined) {
				EditUserDefinedDiseaseItemForm euddif = new EditUserDefinedDiseaseItemForm(_dm, di, _lv);
				bOK = (DialogResult.OK == euddif.ShowDialog());
			}
			else {
				EditDiseaseItemForm edif = new EditDiseaseItemForm(_dm, di, _lv);
				bOK = (DialogResult.OK == edif.ShowDialog());
			}
			if (bOK) {
				ListViewItem lvi = new ListViewItem();
				FillListViewItem(lvi, di);
				_lv.Items.Add(lvi);
				return SetSelection(di.CodeNumber.ToString());
			}
			return -1;
		}
		#endregion

		#region ダブルクリック
		/// <summary>
		/// Double-clicking opens the edit dialog only while the Cancel button is visible.
		/// </summary>
		private void _lv_DoubleClick(object sender, EventArgs e)
		{
			if (_btnCancel.Visible) {
				_btnEdit_Click(sender, e);
			}
		}
		#endregion

		#region 選択
		/// <summary>
		/// Selects and focuses the row at the given index and scrolls it into view; FindNext uses
		/// this after a match.
		/// </summary>
		private void SetSelection(int ich)
		{
			ListViewItem lvi = _lv.Items[ich];
			lvi.Focused = true;
			lvi.Selected = true;
			_lv.EnsureVisible(ich);
		}
		#endregion

		#region 選択状態で表示
		/// <summary>
		/// CheckedChanged fires for the button being unchecked as well as the one being checked.
		/// When a filter is chosen, every editing button and OK are disabled before the list is
		/// rebuilt. When All loses its check, the current rows, including edits made under All, are
		/// saved into _aItem first.
		/// </summary>
		private void _rb_Clicked(object sender, EventArgs e)
		{
			RadioButton rb = (RadioButton)sender;
			if (rb.Checked) {
				bool bE = (rb == _rbDisable) || (rb == _rbEnable);
				_btnDelete.Enabled = !bE;
				_btnEdit.Enabled = !bE;
				_btnCopy.Enabled = !bE;
				_btnAdd.Enabled = !bE;
				_btnOK.Enabled = !bE;
				SetList();
				_lv.Focus();
			}
			else if (rb == _rbAll) {
				_aItem = new ListViewItem[_lv.Items.Count];
				_lv.Items.CopyTo(_aItem, 0);
			}
		}
		#endregion

		#region 検索(Find)処理
		/// <summary>
		/// Opens the find dialog only when no search text is stored yet; later clicks reuse the
		/// stored text.
		/// </summary>
		private void _btnFindNext_Click(object sender, EventArgs e)
		{
			if (_strFind == "") {
				FindForm dlgFind = new FindForm();
				dlgFind.Text = "傷病名の検索";
				if(DialogResult.OK == dlgFind.ShowDialog()) {
					_strFind = dlgFind.Target;
				}
				else return;
			}

			FindNext();
		}
		private void _btnFind_Click(object sender, EventArgs e)
		{
			FindForm dlgFind = new FindForm();
			dlgFind.Text = "傷病名の検索";
			if(DialogResult.OK == dlgFind.ShowDialog()) {
				_strFind = dlgFind.Target;
				FindNext();
			}
		}
		/// <summary>
		/// Searches the base-name column starting after the selected row and wrapping to the top.
		/// For example, with 10 rows and row 7 selected, it checks rows 8 and 9 and then rows 0 to
		/// 6. The first match is selected, and nothing changes if there is no match.
		/// </summary>
		private void FindNext()
		{
			//検索文字があるならば実行
			if("" != _strFind) {
				int iSeg = 0;
				if(_lv.SelectedIndices.Count == 1)
					iSeg = _lv.SelectedIndices[0];
		
				//現在の位置の次から最後まで検索
				for(int i = iSeg + 1; i < _lv.Items.Count; i++) {
					ListViewItem lvi = _lv.Items[i];
					//基本名称に検索文字列が含まれていれば選択
					if(Util.Contain(lvi.SubItems[2].Text, _strFind))	{
						SetSelection(i);
						return;
					}
				}
				//先頭から現在の位置の手前まで検索
				if(iSeg>0) { 
					for(int i = 0; i < iSeg; i++) {
						ListViewItem lvi = _lv.Items[i];
						//基本名称に検索文字列が含まれていれば選択
						if(Util.Contain(lvi.SubItems[2].Text, _strFind))	{
							SetSelection(i);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears the selection, then selects and focuses every row whose Text equals the code. It
		/// returns the index of the last such row, or -1 if none matches.
		/// </summary>
		private int SetSelection(string strCodeNumber)
		{
			int index = -1;
			_lv.SelectedItems.Clear();
			for (int i = 0;i < _lv.Items.Count;i++) {
				ListViewItem lvi = _lv.Items[i];
				bool bF = (lvi.Text == strCodeNumber);
				if (bF) index = i;
				lvi.Focused = bF;
				lvi.Selected = bF;
			}
			return index;
		}
		#endregion

		#region 印刷
		/// <summary>
		/// Printing starts only if the range is ordered, non-negative, and does not start above the
		/// last row's code. Because rows are sorted ascending, that last code is the highest. The
		/// page handler matching the chosen style is attached for this one job and detached after
		/// Print returns.
		/// </summary>
		private void _btnPrint_Click(object sender, EventArgs e)
		{
			MasterRangeInputForm dlgMRIF = new MasterRangeInputForm(_dm.StartCode, _dm.EndCode, "基本傷病名マスター");
			if (DialogResult.OK == dlgMRIF.ShowDialog()) {
				bool bDetail;
				if (dlgMRIF.GetRange(out _iItemStart, out _iItemEnd, out bDetail)) {
					if (_lv.Items.Count > 0 &&
						_iItemStart <= _iItemEnd && _iItemStart >= 0 &&
						_iItemStart <= int.Parse(_lv.Items[_lv.Items.Count - 1].Text)) {
						try {
							PrintDocument pd = _psc.GetPrintDocument();
							if (!bDetail) {
								pd.PrintPage += new PrintPageEventHandler(pd_Print);
							}
							else {
								pd.PrintPage += new PrintPageEventHandler(pd_PrintDetail);
							}
							this.Cursor = Cursors.WaitCursor;
							pd.Print();
							if (!bDetail) {
								pd.PrintPage -= new PrintPageEventHandler(pd_Print);
							}
							else {
								pd.PrintPage -= new PrintPageEventHandler(pd_PrintDetail);
							}
						}
						catch {
							GlobalMethod.ShowNoPrinter(PrinterDocumentType.Default);
						}
						this.Cursor = Cursors.Default;
					}
				}
				else {
					Util.ShowErrorMessage("印刷範囲が正しくありません。");
				}
			}
		}
		/// <summary>
		/// Fills one page of list rows from _iItem on, stopping at the bottom margin. Rows outside
		/// the code range are skipped without using space, and every second printed row is shaded.
		/// </summary>
		private void pd_Print(object sender, PrintPageEventArgs e)
		{
			int dy = 0;
			int[] aWidth = GetWidth(e);
			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
			sf.FormatFlags = StringFormatFlags.NoWrap;
			sf.LineAlignment = StringAlignment.Center;

			PrintListHeader(e, aWidth, dy);
			dy += _font.Height;

			int iRow = 0;
			bool bPrinted = false;
			while (dy < e.MarginBounds.Height && _iItem < _lv.Items.Count) {
				ListViewItem lvi = _lv.Items[_iItem];
				int iCN = int.Parse(lvi.SubItems[1].Text);
				if (_iItemStart <= iCN && iCN <= _iItemEnd) {
					sf.Alignment = StringAlignment.Near;
					if (iRow % 2 == 0) {
						Rectangle rectBack = e.MarginBounds;
						rectBack.Height = _font.Height;
						rectBack.Y += dy;
						e.Graphics.FillRectangle(Brushes.LightGray, rectBack);
					}
					int dx = 0;
					// The four widths from GetWidth map to view columns 1 to 4, so the
					// government-master column is not printed. The first cell is 10 units narrower
					// so that right-aligned codes keep a gap before the next column.
					for (int i = 0;i < aWidth.Length;i++) {
						if (_lv.Columns[i+1].Width > 0) {
							string str = lvi.SubItems[i+1].Text;
							switch (_lv.Columns[i+1].TextAlign) {
							case HorizontalAlignment.Center:
								sf.Alignment = StringAlignment.Center;
								break;
							case HorizontalAlignment.Left:
								sf.Alignment = StringAlignment.Near;
								break;
							case HorizontalAlignment.Right:
								sf.Alignment = StringAlignment.Far;
								break;
							}
							PrintBody(e, dx, aWidth[i] - (i == 0 ? 10 : 0), dy, str, sf);
							bPrinted = true;
							dx += aWidth[i];
						}
					}
					dy += _font.Height;
					iRow++;
				}
				_iItem++;
			}

			if (bPrinted) PrintListHeader(e, aWidth, 0);

			// If rows remain but none on this page fell in range, the job stops instead of
			// producing blank pages.
			if (_iItem < _lv.Items.Count) {
				if (bPrinted) {
					e.HasMorePages = true;
				}
				else {
					e.HasMorePages = false;
					_iItem = 0;
				}
			}
			else {
				e.HasMorePages = false;
				_iItem = 0;
			}
		}
		// 詳細印刷は一覧印刷とは別の書式で、1項目を複数行の枠に分けて印刷する
		private void pd_PrintDetail(object sender, PrintPageEventArgs e)
		{
			// Lays out each item as a grid of ruled cells, five rows high plus an explanation box,
			// and breaks the page before an item that would not fit.
			int dy = 0;
			bool bRetNextPage = false;
			Graphics g = e.Graphics;

			// Skips forward to the first row whose code is at least the range start.
			while (_iItem < _lv.Items.Count) {
				if (int.Parse(_lv.Items[_iItem].SubItems[1].Text) >= _iItemStart) {
					break;
				}
				_iItem++;
			}
			Pen pen = new Pen(Color.Black, 0.1f);
			while (int.Parse(_lv.Items[_iItem].SubItems[1].Text) <= _iItemEnd) {
				// Row height here follows the form's font, not the print font _font used by the
				// list style.
				Font fFont = this.Font;
				StringFormat sf = new StringFormat();

				// 行の高さは基準フォントの大きさにする
                int iHeight = fFont.Height;
				ListViewItem lvi = null;
				lvi = _lv.Items[_iItem];
				
				if ( lvi != null ) {
					DiseaseItem di = (DiseaseItem)lvi.Tag;
					string str = "";
					RectangleF r;
					int iWidthHalf, a;

					// コード番号
					r = new RectangleF(e.MarginBounds.X, e.MarginBounds.Y + dy, 50, iHeight);
					r.X = e.MarginBounds.X;
					r.Y = e.MarginBounds.Y + dy;
					r.Width = 50;
					r.Height = iHeight;
					e.Graphics.DrawString(di.CodeNumber.ToString(), fFont, Brushes.Black, r, sf);
					e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);

					// Disabled
					str = CheckItem(di.Disabled, "この病名を無効にする");
					// The remainder goes into the last cell so the cells fill the margin width
					// exactly. For example, a width of 651 gives (651 - 50) / 2 = 300 with
					// remainder 1, so the second half is 301.
					iWidthHalf = (e.MarginBounds.Width - 50) / 2;
					a = (e.MarginBounds.Width - 50) % 2;
					e.Graphics.DrawString(str, fFont, Brushes.Black, e.MarginBounds.X + 50, e.MarginBounds.Y + dy, sf);
					e.Graphics.DrawRectangle(pen, e.MarginBounds.X + 50, e.MarginBounds.Y + dy, iWidthHalf, iHeight);

					// OwnExpense
					str = CheckItem(di.OwnExpense, "自費診療病名");
					e.Graphics.DrawString(str, fFont, Brushes.Black, e.MarginBounds.X + 50 +iWidthHalf, e.MarginBounds.Y + dy, sf);
					e.Graphics.DrawRectangle(pen, e.MarginBounds.X + 50 +iWidthHalf, e.MarginBounds.Y + dy, iWidthHalf +a, iHeight);

					// 改行
					dy += iHeight;

					iWidthHalf = e.MarginBounds.Width/3;
					a = e.MarginBounds.Width%3;

					// BaseName
					str = di.BaseName;
					e.Graphics.DrawString(str, fFont, Brushes.Black, e.MarginBounds.X, e.MarginBounds.Y + dy, sf);
					e.Graphics.DrawRectangle(pen, e.MarginBounds.X, e.MarginBounds.Y + dy, iWidthHalf, iHeight);

					// RezeptName
					str = di.RezeptName;
					e.Graphics.DrawString(str, fFont, Brushes.Black, e.MarginBounds.X + iWidthHalf, e.MarginBounds.Y + dy, sf);
					e.Graphics.DrawRectangle(pen, e.MarginBounds.X + iWidthHalf, e.MarginBounds.Y + dy, iWidthHalf, iHeight);

					// KarteName
					str = di.KarteName;
					e.Graphics.DrawString(str, fFont, Brushes.Black, e.MarginBounds.X + (iWidthHalf) *2, e.MarginBounds.Y + dy, sf);
					e.Graphics.DrawRectangle(pen, e.MarginBounds.X + (iWidthHalf) *2, e.MarginBounds.Y + dy, iWidthHalf +a, iHeight);

					// 改行
					dy += iHeight;

					// Series
					str = CheckItem(di.Series, "部位を～で表示");
					e.Graphics.DrawString(str, fFont, Brushes.Black, e.MarginBounds.X, e.MarginBounds.Y + dy, sf);
					e.Graphics.DrawRectangle(pen, e.MarginBounds.X, e.MarginBounds.Y + dy, iWidthHalf, iHeight);

					// Merge
					str = CheckItem(di.Merge, "部位を合成");
					e.Graphics.DrawString(str, fFont, Brushes.Black, e.MarginBounds.X + iWidthHalf, e.MarginBounds.Y + dy, sf);
					e.Graphics.DrawRectangle(pen, e.MarginBounds.X + iWidthHalf, e.MarginBounds.Y + dy, iWidthHalf, iHeight);

					// RejectExtraFee
					str = CheckItem(di.RejectExtraFee, "時間外加算を拒否");
					e.Graphics.DrawString(str, fFont, Brushes.Black, e.MarginBounds.X + iWidthHalf *2, e.MarginBounds.Y + dy, sf);
					e.Graphics.DrawRectangle(pen, e.MarginBounds.X + (iWidthHalf) *2, e.MarginBounds.Y + dy, iWidthHalf +a, iHeight);

					// 改行
					dy += iHeight;

					iWidthHalf = e.MarginBounds.Width/4;
					a = e.MarginBounds.Width%4;

					// IsDenture
					str = CheckItem(di.IsDenture, "義歯関連病名");
					e.Graphics.DrawString(str, fFont, Brushes.Black, e.MarginBounds.X, e.MarginBounds.Y + dy, sf);
					e.Graphics.DrawRectangle(pen, e.MarginBounds.X, e.MarginBounds.Y + dy, iWidthHalf, iHeight);

					// DentureOnTooth
					str = CheckItem(di.DentureOnTooth, "残根上の義歯");
					e.Graphics.DrawString(str, fFont, Brushes.Black, e.MarginBounds.X + iWidthHalf, e.MarginBounds.Y + dy, sf);
					e.Graphics.DrawRectangle(pen, e.MarginBounds.X + iWidthHalf, e.MarginBounds.Y + dy, iWidthHalf, iHeight);

					// InstantDenture
					str = CheckItem(di.InstantDenture, "即時義歯");
					e.Graphics.DrawString(str, fFont, Brushes.Black, e.MarginBounds.X + (iWidthHalf) *2, e.MarginBounds.Y + dy, sf);
					e.Graphics.DrawRectangle(pen, e.MarginBounds.X + (iWidthHalf) *2, e.MarginBounds.Y + dy, iWidthHalf, iHeight);

					// AllowHemisection
					str = CheckItem(di.AllowHemisection, "根分割許可");
					e.Graphics.DrawString(str, fFont, Brushes.Black, e.MarginBounds.X + (iWidthHalf) *3, e.MarginBounds.Y + dy, sf);
					e.Graphics.DrawRectangle(pen, e.MarginBounds.X + (iWidthHalf) *3, e.MarginBounds.Y + dy, iWidthHalf +a, iHeight);

					// 改行
					dy += iHeight;

					// Indexed by the integer value of ToothSelectionMode, so the order of these
					// labels must follow that enum.
					string[] aToothSelectionMode = {"特定なし", "残存歯", "欠損部位", "ブリッジ", "Pチャート病名", "部位不要"};

					// ToothSelectionMode
					str = "部位登録制限：" + aToothSelectionMode[(int)di.ToothSelectionMode];
					e.Graphics.DrawString(str, fFont, Brushes.Black, new RectangleF(e.MarginBounds.X, e.MarginBounds.Y + dy, iWidthHalf*2, iHeight), sf);
					e.Graphics.DrawRectangle(pen, e.MarginBounds.X, e.MarginBounds.Y + dy, iWidthHalf*2, iHeight);
					e.Graphics.DrawRectangle(pen, e.MarginBounds.X + iWidthHalf*2, e.MarginBounds.Y + dy, iWidthHalf*2 + a, iHeight);

					// 改行
					dy += iHeight;

					// Explanation
					SizeF ex = g.MeasureString(di.Explanation, fFont, e.MarginBounds.Width, sf);

					e.Graphics.DrawRectangle(pen, e.MarginBounds.X, e.MarginBounds.Y + dy, e.MarginBounds.Width, ex.Height);
					e.Graphics.DrawString(di.Explanation, fFont, Brushes.Black, new RectangleF(e.MarginBounds.X, e.MarginBounds.Y + dy, ex.Width, ex.Height), new StringFormat());

					// 次のアイテムへの改行
					dy += (int)ex.Height + iHeight;

					_iItem++;
					if (_iItem < _lv.Items.Count) {
						if (int.Parse(_lv.Items[_iItem].SubItems[1].Text) <= _iItemEnd) {
							di = (DiseaseItem)_lv.Items[_iItem].Tag;
							ex = g.MeasureString(di.Explanation, fFont, e.MarginBounds.Width, sf);

							// 次の項目が5行分と説明の高さに収まらなければ改ページ
							if (dy + iHeight*5 + (int)ex.Height > e.MarginBounds.Height) {
								bRetNextPage = true;
								break;
							}
						}
						else {
							bRetNextPage = false;
							break;
						}
					}
					else {
						bRetNextPage = false;
						break;
					}
				}
			}
			pen.Dispose();
			if (bRetNextPage) {
				e.HasMorePages = true;
			}	
			else {
				e.HasMorePages = false;
				_iItem = 0;
			}
		}
		/// <summary>
		/// Prefixes a filled square when the flag is set and an empty square when it is not.
		/// </summary>
		private string CheckItem(bool b, string str)
		{
			return (b ? "■" : "□") + str;
		}
		/// <summary>
		/// Splits the margin width as 1/6, 1/3, 1/3 plus the remainder, and 1/6. For example, a
		/// width of 650 gives 108, 216, 218 and 108, which sum to 650.
		/// </summary>
		private int[] GetWidth(PrintPageEventArgs e)
		{
			int[] aWidth = new int[4];
			int x;

			x = e.MarginBounds.Width%6;
			aWidth[0] = e.MarginBounds.Width/6;
			aWidth[1] = e.MarginBounds.Width/3;
			aWidth[2] = e.MarginBounds.Width/3 + x;
			aWidth[3] = e.MarginBounds.Width/6;
			return aWidth;
		}
		/// <summary>
		/// Draws the titles of view columns 1 to 4 at offset dy, using the same widths and
		/// alignments as the body rows, including the 10-unit trim on the first column.
		/// </summary>
		private void PrintListHeader(PrintPageEventArgs e, int[] width, int dy)
		{
			Rectangle rect = e.MarginBounds;
			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
			sf.Alignment = StringAlignment.Near;
			sf.LineAlignment = StringAlignment.Center;
			sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;

			rect.Height = _font.Height;
			rect.Y += dy;
			for (int i = 0;i < width.Length;i++) {
				if (_lv.Columns[i+1].Width > 0) {
					switch (_lv.Columns[i+1].TextAlign) {
					case HorizontalAlignment.Center:
						sf.Alignment = StringAlignment.Center;
						break;
					case HorizontalAlignment.Left:
						sf.Alignment = StringAlignment.Near;
						break;
					case HorizontalAlignment.Right:
						sf.Alignment = StringAlignment.Far;
						break;
					}
					string str = _lv.Columns[i+1].Text;
					rect.Width = width[i]-(i == 0 ? 10 : 0);
					e.Graphics.DrawString(str, _font, Brushes.Black, rect, sf);
					rect.X += width[i];
				}
			}
		}

		/// <summary>
		/// Here x is the horizontal offset within the margins and dx is the cell width; the cell
		/// height is one line of _font.
		/// </summary>
		private void PrintBody(PrintPageEventArgs e, int x, int dx, int dy, string str, StringFormat sf)
		{
			Rectangle rect;

			rect = new Rectangle(e.MarginBounds.X + x, e.MarginBounds.Y + dy, dx, _font.Height);
			e.Graphics.DrawString(str, _font, Brushes.Black, rect, sf);
		}

		#endregion
	}
}
