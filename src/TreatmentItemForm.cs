/*
 * Shows a treatment master as a list sorted by code, lets the user add, copy, edit, delete, search
 * and filter its items, and on OK writes the rows back to the master and saves it. The constructor
 * keeps a duplicate of the master, turns its items into ListViewItems cached in _aItem, and fills
 * the view. Each row's Tag holds its TreatmentItem and its Text holds the code number; sorting,
 * selection and code allocation all key on these. The rows can also be printed as a table or as
 * one detail page per item within a code range, or written to a CSV file.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace GarreRen.AllaRa {

	/// <summary>
	/// Editing changes only the rows of the list view; the master is updated from those rows in
	/// _btnOK_Click.
	/// </summary>
	public class TreatmentItemForm : StandardForm  {
		// 使用フィールド
		Button		_btnCancel;
		Button		_btnOK;
		ListView	_lv;
		Button		_btnAdd;
		Button		_btnEdit;
		Button		_btnCopy;
		Button		_btnDelete;
		System.ComponentModel.Container components = null;
		ColumnHeader _chBaseName;			// header 処置項目の基本名称
		ColumnHeader _chScore;				// header 処置項目の基本点数
		ColumnHeader _chExtraScore;			// header 処置項目の50/100加算点数
		ColumnHeader _chCodeNumber;			// header 処置項目のコード番号
		ColumnHeader _chDummy;				// header ダミー
		Button		_btnFind;				// button 検索
		Button		_btnFindNext;			// button 次を検索
		TreatmentMaster _tm;				// 送り側より受けとった処置マスター
		/// <summary>
		/// Taken in the constructor before any editing; OnClosed duplicates it again when the
		/// dialog is cancelled.
		/// </summary>
		TreatmentMaster _tmOrg;				// 編集前のバックアップ
		GroupBox	_gb;				// 表示切替グループ
		RadioButton	_rbAll;				// button すべて表示
		RadioButton	_rbEnable;			// button 有効項目のみ表示
		RadioButton	_rbDisable;			// button 無効項目のみ表示
		/// <summary>
		/// Holds every row, filtered or not. SetList rebuilds the view from it, and
		/// _rb_CheckedChanged refreshes it from the view before a filter is applied.
		/// </summary>
		ListViewItem[] _aItem;
		Button		_btnPrint;
		PrinterSettingControl _psc;
		/// <summary>
		/// An empty string means no search term has been entered yet, and FindNext then does
		/// nothing.
		/// </summary>
		string		_strFind = "";
		ColumnHeader _chReference;
        Button _btnCsv;

		public TreatmentItemForm(TreatmentMaster tm) {
			InitializeComponent();

			_tmOrg = tm.Duplicate();
			_tm = tm;
			// The sorter is set before SetList adds rows, so the view, which sorts ascending,
			// orders them by numeric code as they are added.
			_lv.ListViewItemSorter = new ListViewComparision();
			// This font sets the text and row height of the printed list.
			_font = new Font(Global.Setting.PrintFontName,Global.Setting.PrintFontPoint);
			SetListItem();
			SetList();
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード 

		private void InitializeComponent() {
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._lv = new System.Windows.Forms.ListView();
			this._chDummy = new System.Windows.Forms.ColumnHeader();
			this._chCodeNumber = new System.Windows.Forms.ColumnHeader();
			this._chBaseName = new System.Windows.Forms.ColumnHeader();
			this._chScore = new System.Windows.Forms.ColumnHeader();
			this._chExtraScore = new System.Windows.Forms.ColumnHeader();
			this._chReference = new System.Windows.Forms.ColumnHeader();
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
			this._btnCsv = new System.Windows.Forms.Button();
			this._gb.SuspendLayout();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(611, 428);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 12;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(530, 428);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 11;
			this._btnOK.Text = "OK";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _lv
			// 
			this._lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chDummy,
            this._chCodeNumber,
            this._chBaseName,
            this._chScore,
            this._chExtraScore,
            this._chReference});
			this._lv.FullRowSelect = true;
			this._lv.HideSelection = false;
			this._lv.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._lv.Location = new System.Drawing.Point(12, 8);
			this._lv.MultiSelect = false;
			this._lv.Name = "_lv";
			this._lv.Size = new System.Drawing.Size(562, 384);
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
			this._chCodeNumber.Width = 92;
			// 
			// _chBaseName
			// 
			this._chBaseName.Text = "基本名称";
			this._chBaseName.Width = 261;
			// 
			// _chScore
			// 
			this._chScore.Text = "点数";
			this._chScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _chExtraScore
			// 
			this._chExtraScore.Text = "加算点数";
			this._chExtraScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _chReference
			// 
			this._chReference.Text = "参照";
			this._chReference.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// _btnAdd
			// 
			this._btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnAdd.AutoSize = true;
			this._btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnAdd.Location = new System.Drawing.Point(602, 41);
			this._btnAdd.Name = "_btnAdd";
			this._btnAdd.Size = new System.Drawing.Size(88, 27);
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
			this._btnEdit.Location = new System.Drawing.Point(602, 8);
			this._btnEdit.Name = "_btnEdit";
			this._btnEdit.Size = new System.Drawing.Size(88, 27);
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
			this._btnCopy.Location = new System.Drawing.Point(602, 74);
			this._btnCopy.Name = "_btnCopy";
			this._btnCopy.Size = new System.Drawing.Size(88, 27);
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
			this._btnDelete.Location = new System.Drawing.Point(602, 107);
			this._btnDelete.Name = "_btnDelete";
			this._btnDelete.Size = new System.Drawing.Size(88, 27);
			this._btnDelete.TabIndex = 4;
			this._btnDelete.Text = "削除(&D)...";
			this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
			// 
			// _btnFind
			// 
			this._btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnFind.AutoSize = true;
			this._btnFind.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFind.Location = new System.Drawing.Point(602, 140);
			this._btnFind.Name = "_btnFind";
			this._btnFind.Size = new System.Drawing.Size(88, 27);
			this._btnFind.TabIndex = 5;
			this._btnFind.Text = "検索(&F)...";
			this._btnFind.Click += new System.EventHandler(this._btnFind_Click);
			// 
			// _btnFindNext
			// 
			this._btnFindNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnFindNext.AutoSize = true;
			this._btnFindNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFindNext.Location = new System.Drawing.Point(601, 173);
			this._btnFindNext.Name = "_btnFindNext";
			this._btnFindNext.Size = new System.Drawing.Size(89, 27);
			this._btnFindNext.TabIndex = 6;
			this._btnFindNext.Text = "次を検索(&X)";
			this._btnFindNext.Click += new System.EventHandler(this._btnFindNext_Click);
			// 
			// _gb
			// 
			this._gb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._gb.Controls.Add(this._rbDisable);
			this._gb.Controls.Add(this._rbEnable);
			this._gb.Controls.Add(this._rbAll);
			this._gb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gb.Location = new System.Drawing.Point(602, 206);
			this._gb.Name = "_gb";
			this._gb.Size = new System.Drawing.Size(88, 108);
			this._gb.TabIndex = 7;
			this._gb.TabStop = false;
			this._gb.Text = "表示";
			// 
			// _rbDisable
			// 
			this._rbDisable.AutoSize = true;
			this._rbDisable.Location = new System.Drawing.Point(8, 80);
			this._rbDisable.Name = "_rbDisable";
			this._rbDisable.Size = new System.Drawing.Size(65, 22);
			this._rbDisable.TabIndex = 2;
			this._rbDisable.Text = "無効(&I)";
			this._rbDisable.CheckedChanged += new System.EventHandler(this._rb_CheckedChanged);
			// 
			// _rbEnable
			// 
			this._rbEnable.AutoSize = true;
			this._rbEnable.Location = new System.Drawing.Point(8, 52);
			this._rbEnable.Name = "_rbEnable";
			this._rbEnable.Size = new System.Drawing.Size(68, 22);
			this._rbEnable.TabIndex = 1;
			this._rbEnable.Text = "有効(&B)";
			this._rbEnable.CheckedChanged += new System.EventHandler(this._rb_CheckedChanged);
			// 
			// _rbAll
			// 
			this._rbAll.AutoSize = true;
			this._rbAll.Checked = true;
			this._rbAll.Location = new System.Drawing.Point(8, 24);
			this._rbAll.Name = "_rbAll";
			this._rbAll.Size = new System.Drawing.Size(67, 22);
			this._rbAll.TabIndex = 0;
			this._rbAll.TabStop = true;
			this._rbAll.Text = "全て(&L)";
			this._rbAll.CheckedChanged += new System.EventHandler(this._rb_CheckedChanged);
			// 
			// _btnPrint
			// 
			this._btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnPrint.AutoSize = true;
			this._btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnPrint.Location = new System.Drawing.Point(436, 428);
			this._btnPrint.Name = "_btnPrint";
			this._btnPrint.Size = new System.Drawing.Size(88, 27);
			this._btnPrint.TabIndex = 10;
			this._btnPrint.Text = "印刷(&P)...";
			this._btnPrint.Click += new System.EventHandler(this._btnPrint_Click);
			// 
			// _psc
			// 
			this._psc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._psc.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this._psc.Location = new System.Drawing.Point(12, 399);
			this._psc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._psc.Name = "_psc";
			this._psc.PrinterDocumentType = PrinterDocumentType.Default;
			this._psc.Size = new System.Drawing.Size(253, 60);
			this._psc.TabIndex = 8;
			// 
			// _btnCsv
			// 
			this._btnCsv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCsv.AutoSize = true;
			this._btnCsv.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCsv.Location = new System.Drawing.Point(294, 428);
			this._btnCsv.Name = "_btnCsv";
			this._btnCsv.Size = new System.Drawing.Size(136, 27);
			this._btnCsv.TabIndex = 9;
			this._btnCsv.Text = "CSVへ書き込み(&V)...";
			this._btnCsv.Click += new System.EventHandler(this._btnCsv_Click);
			// 
			// TreatmentItemForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(698, 462);
			this.Controls.Add(this._btnCsv);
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
			this.Name = "TreatmentItemForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "処置マスター";
			this._gb.ResumeLayout(false);
			this._gb.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Builds one row per master item in the master's own order; the view's sorter reorders
		/// them when SetList adds them.
		/// </summary>
		void SetListItem() {
			ArrayList al = _tm.GetList();
			_aItem = new ListViewItem[al.Count];

			for (int i = 0; i < _aItem.Length; i++) {
				ListViewItem lvi = new ListViewItem();
				FillListViewItem(lvi,(TreatmentItem)al[i]);
				_aItem[i] = lvi;
			}
		}

		/// <summary>
		/// Rebuilds the view from _aItem, which is refreshed from the list view whenever the
		/// unfiltered view is left. Editing is disabled under the filters, so switching back to
		/// All shows the rows as they were when the filter was chosen.
		/// </summary>
		void SetList() {
			_lv.Items.Clear();
			_lv.BeginUpdate();
			_lv.Items.AddRange(_aItem);
			if (_rbAll.Checked==false) {
				TreatmentItem ti;
				foreach (ListViewItem lvi in _aItem) {
					ti = (TreatmentItem)lvi.Tag;
					// Under the Enable filter, disabled items are removed, and under the Disable
					// filter, enabled items are removed. For example, with Enable checked, an item
					// with Disabled == true is dropped.
					if ((_rbEnable.Checked==true && ti.Disabled==true) || (_rbDisable.Checked==true && ti.Disabled==false)) {
						_lv.Items.Remove(lvi);
					}
				}
			}
			_lv.EndUpdate();
		}

		/// <summary>
		/// Collects the Tag of each row now in the view, in display order. Deleted rows are
		/// therefore left out, and under a filter only the visible rows are returned.
		/// </summary>
		ArrayList GetList() {
			ArrayList al = new ArrayList();
			foreach (ListViewItem lvi in _lv.Items) {
				al.Add(lvi.Tag);
			}
			return al;
		}

		/// <summary>
		/// The save runs only while the Cancel button is visible. The designer gives this button
		/// DialogResult.OK, so the form closes after this handler returns.
		/// </summary>
		void _btnOK_Click(object sender, EventArgs e) {
			if (_btnCancel.Visible==true) {
				Cursor= Cursors.WaitCursor;
				_tm.SetList(GetList());
				_tm.Save();
				Cursor= Cursors.Default;
			}
		}

		protected override void OnClosed(EventArgs e) {
			base.OnClosed (e);
			// Only a cancelled close in the mode with a visible Cancel button points _tm at a
			// fresh copy of the constructor's backup.
			if (_btnCancel.Visible==true && DialogResult==DialogResult.Cancel) _tm = _tmOrg.Duplicate();
		}

		/// <summary>
		/// Returns the larger of the master's suggested number and one past the highest code in the
		/// view. Rows added in this session are in the view but not yet in the master. For example,
		/// if the master suggests 120 and the view holds 130, the result is 131.
		/// </summary>
		int GetNewCodeNumber() {
			int ich = _tm.GetNewCodeNumber();
			foreach (ListViewItem lvi in _lv.Items) {
				TreatmentItem ti = (TreatmentItem)lvi.Tag;
				ich = Math.Max(ich,ti.CodeNumber+1);
			}
			return ich;
		}

		void _btnAdd_Click(object sender, EventArgs e) {
			TreatmentItem ti = new TreatmentItem();
			ti.CodeNumber = GetNewCodeNumber();

			// EditTreatmentItem returns the index of the new row, or -1 when the dialog is
			// cancelled.
			int ich = EditTreatmentItem(ti);
			if (ich>=0) _lv.EnsureVisible(ich);
			_lv.Focus();
		}

		void _btnEdit_Click(object sender, EventArgs e) {
			ListViewItem lvi = null;
			if (_lv.SelectedItems.Count==1) {
				lvi = _lv.SelectedItems[0];
				// The dialog works on a copy, so cancelling it leaves the row's item unchanged.
				TreatmentItem data = new TreatmentItem((TreatmentItem)lvi.Tag);
				EditTreatmentItemForm f = new EditTreatmentItemForm(
					_tm,
					data,
					null,
					RezeptPrintngDataUtil.GetData(data.CodeNumber));
                if (DialogResult.OK == f.ShowDialog()) {
					// Receipt-printing data is stored under the item's code number, separately
					// from the master.
					RezeptPrintngDataUtil.SetData(data.CodeNumber, f.GetRezeptTreatmentPrintngData());

                    if (_lv.SelectedIndices.Count==1) {
                        // The edited copy replaces the row's text and Tag. The row is then looked
                        // up again by its code text to get the index to scroll to.
                        FillListViewItem(_lv.Items[_lv.SelectedIndices[0]],data);
                        int ich =SetSelection(data.CodeNumber.ToString());
                        if (ich>=0) _lv.EnsureVisible(ich);
                    }
				}

				_lv.Focus();
			}
		}

		/// <summary>
		/// Text holds the code, which is shown in the zero-width dummy column. Subitems 1 to 5
		/// follow the column order: code, base name, score, infant-addition score and reference
		/// marks. FindNext reads index 2, and printing reads indices 1 and up.
		/// </summary>
		void FillListViewItem(ListViewItem lvi,TreatmentItem ti) {
			lvi.SubItems.Clear();

			lvi.Text = ti.CodeNumber.ToString();

			lvi.SubItems.Add(ti.CodeNumber.ToString());
			lvi.SubItems.Add(ti.GetName(Global.Now,MasterName.Base));
			lvi.SubItems.Add(ti.GetScore(Global.Now,AdditionalType.None).ToString());
			lvi.SubItems.Add(ti.GetScore(Global.Now,AdditionalType.Infant).ToString());
			// The reference cell is "", "A", "P" or "AP". "A" means the current activity master
			// references the code, and "P" means the code is a system treatment literal.
			StringBuilder sb = new StringBuilder(MasterBase.CurrentActivityMaster.HasReference(ti.CodeNumber) ? "A" : "");
			if (SystemLiteral.IsTreatmentLiteral(ti.CodeNumber)) {
				sb.Append('P');
			}
			lvi.SubItems.Add(sb.ToString());

			lvi.Tag = ti;
		}

		void _lv_SelectedIndexChanged(object sender, EventArgs e) {
			// Edit, copy and delete need exactly one selected row and no active filter.
			_btnEdit.Enabled = (_lv.SelectedIndices.Count==1) && _rbEnable.Checked==false && _rbDisable.Checked==false;
			_btnCopy.Enabled = (_lv.SelectedIndices.Count==1) && _rbEnable.Checked==false && _rbDisable.Checked==false;
			_btnDelete.Enabled = (_lv.SelectedIndices.Count==1) && _rbEnable.Checked==false && _rbDisable.Checked==false;
		}

		void _btnDelete_Click(object sender, EventArgs e) {
			if (_lv.SelectedIndices.Count==1) {
				// Removes the row from the view only; the master loses the item when OK saves the
				// remaining rows.
				_lv.Items.RemoveAt(_lv.SelectedIndices[0]);
			}
		}

		void _btnCopy_Click(object sender, EventArgs e) {
			if (_lv.SelectedIndices.Count==1) {
				// The copy keeps every field of the selected item except the code, which gets a
				// fresh number, and then takes the same path as Add.
				TreatmentItem ti = new TreatmentItem((TreatmentItem)_lv.SelectedItems[0].Tag);
				ti.CodeNumber = GetNewCodeNumber();
				int ich = EditTreatmentItem(ti);
				if (ich>=0) _lv.EnsureVisible(ich);
				_lv.Focus();
			}
		}

		/// <summary>
		/// On OK, stores the print data, adds a new row built from ti and selects it by code,
		/// returning that row's index; on cancel, returns -1.
		/// </summary>
		int EditTreatmentItem(TreatmentItem ti) {
			EditTreatmentItemForm f = new EditTreatmentItemForm(_tm,ti, _lv, RezeptPrintngDataUtil.GetData(ti.CodeNumber));

			if (DialogResult.OK == f.ShowDialog()) {
				RezeptPrintngDataUtil.SetData(ti.CodeNumber, f.GetRezeptTreatmentPrintngData());

				ListViewItem lvi = new ListViewItem();
				FillListViewItem(lvi,ti);
				_lv.Items.Add(lvi);
                return SetSelection(ti.CodeNumber.ToString());
            }

            return -1;
		}

		void _lv_DoubleClick(object sender, EventArgs e) {
			// Double-click editing works only in the mode where the Cancel button is visible.
			if (_btnCancel.Visible) _btnEdit_Click(sender, e);
		}

		void SetSelection(int ich) {
			ListViewItem lvi = _lv.Items[ich];
			lvi.Focused = true;
			lvi.Selected = true;
			_lv.EnsureVisible(ich);
		}

		/// <summary>
		/// This handler runs for both the button being unchecked and the one being checked, and
		/// only the checked one acts.
		/// </summary>
		void _rb_CheckedChanged(object sender, EventArgs e) {
			RadioButton rb = (RadioButton)sender;
			if (rb.Checked) {
				bool disableFlag = (rb==_rbDisable || rb==_rbEnable);
				// _btnOK is enabled only while the unfiltered view is shown, so the snapshot is
				// taken only when leaving All. Switching straight from Enable to Disable keeps the
				// full snapshot, because the view then holds only the filtered rows.
				if (_btnOK.Enabled) {
					_aItem = new ListViewItem[_lv.Items.Count];
					_lv.Items.CopyTo(_aItem, 0);
				}
				_btnDelete.Enabled = !disableFlag;
				_btnEdit.Enabled = !disableFlag;
				_btnCopy.Enabled = !disableFlag;
				_btnAdd.Enabled = !disableFlag;
				_btnOK.Enabled = !disableFlag;
				SetList();
				_lv.Focus();
			}

			// Printing is allowed only while the view has rows. This check runs on every call,
			// including the one for the button being unchecked.
			if (_lv.Items.Count <= 0) {
				_btnPrint.Enabled = false;
			}
			else {
				_btnPrint.Enabled = true;
			}
		}

		void _btnFindNext_Click(object sender, EventArgs e) {
			// A dialog asks for a term only when none has been entered; cancelling it leaves the
			// term empty and skips the search.
			if (_strFind == "") {
				FindForm f = new FindForm();
				f.Text = "処置項目の検索";
				if (DialogResult.OK == f.ShowDialog()) {
					_strFind = f.Target;
				}
				else {
					return;
				}
			}
			FindNext();
		}

		/// <summary>
		/// Always asks for a new term, which replaces the previous one before searching.
		/// </summary>
		void _btnFind_Click(object sender, EventArgs e) {
			FindForm f = new FindForm();
			f.Text = "処置項目の検索";
			if (DialogResult.OK == f.ShowDialog()) {
				_strFind = f.Target;
				FindNext();
			}
		}

		/// <summary>
		/// Looks for the term in the base-name column, starting after the selected row and wrapping
		/// round to the top. For example, with 10 rows and row 4 selected, it checks rows 5 to 9
		/// and then 0 to 3. It selects the first match and does nothing if there is none.
		/// </summary>
		void FindNext() {
			if ("" != _strFind) {
				int ichStart = 0;
				if (_lv.SelectedIndices.Count==1) ichStart = _lv.SelectedIndices[0];
				for (int ich = ichStart+1;ich<_lv.Items.Count;ich++) {
					ListViewItem lvi = _lv.Items[ich];
					if (Util.Contain(lvi.SubItems[2].Text, _strFind)) {
                        SetSelection(ich);
                        return;
					}
				}
				if (ichStart>0) {
					for (int ich=0;ich<ichStart;ich++) {
						ListViewItem lvi = _lv.Items[ich];
						if (Util.Contain(lvi.SubItems[2].Text, _strFind)) {
                            SetSelection(ich);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears the selection and selects every row whose code text equals strCodeNumber exactly.
		/// It returns the index of the last match, or -1 when no row matches.
		/// </summary>
		int SetSelection(string strCodeNumber) {
			int iResult =-1;
			_lv.SelectedItems.Clear();
			for (int ich = 0;ich<_lv.Items.Count;ich++) {
				ListViewItem lvi = _lv.Items[ich];
				bool	selected = lvi.Text == strCodeNumber;
				if (selected) {
					iResult = ich;
				}
				lvi.Focused = selected;
				lvi.Selected = selected;
			}
			return iResult;
		}

		void _btnPrint_Click(object sender, EventArgs e) {
			MasterRangeInputForm f = new MasterRangeInputForm(_tm.StartCode,_tm.EndCode,"基本処置マスター");
			if (DialogResult.OK == f.ShowDialog()) {
				bool isPrintDetail = false;
				// GetRange returns false for a range that is not valid, and that case shows an
				// error instead of printing.
				if (f.GetRange(out _iItemStart,out _iItemEnd,out isPrintDetail)) {
					try {
						PrintDocument pd = _psc.GetPrintDocument();
                        if (!isPrintDetail) {
                            // Only one page handler is attached for each print, chosen by the
                            // detail flag, and it is detached after Print returns. Any exception
                            // during printing is reported as a missing printer.
                            pd.PrintPage += pd_Print;
                        }
                        else {
                            pd.PrintPage += pd_PirntDetail;
                        }
						Cursor = Cursors.WaitCursor;
						pd.Print();
                        if (!isPrintDetail) {
                            pd.PrintPage -= pd_Print;
                        }
                        else {
                            pd.PrintPage -= pd_PirntDetail;
                        }
                    }
					catch {
						GlobalMethod.ShowNoPrinter(PrinterDocumentType.Default);
					}
					Cursor = Cursors.Default;
				}
				else {
					Util.ShowErrorMessage("印刷範囲が正しくありません。");
				}
			}
		}

		/// <summary>
		/// Runs once per page. _iItem carries the next row to examine across pages, and only rows
		/// whose code lies in the inclusive range are printed. Each page starts with the header at
		/// the top margin. Rows go below it until the next row would start at or past the margin
		/// height.
		/// </summary>
		void pd_Print(object sender, PrintPageEventArgs e) {
			int y = 0;
			int[] aWidth = GetWidth(e);
			StringFormat sf = new StringFormat(StringFormat.GenericTypographic) {
				FormatFlags = StringFormatFlags.NoWrap,
				LineAlignment = StringAlignment.Center
			};
			PrintListHeader(e, aWidth, y);
			y += _font.Height;
			int ich2 = 0;
			while (y < e.MarginBounds.Height && _iItem < _lv.Items.Count) {
				ListViewItem li = _lv.Items[_iItem];
				int n = int.Parse(li.SubItems[1].Text);
				if (n >= _iItemStart && n <= _iItemEnd) {
					sf.Alignment = StringAlignment.Near;
					// Every other printed row, counting from the first on each page, gets a
					// light-grey band.
					if (ich2 % 2 == 0) {
						Rectangle rc = e.MarginBounds;
						rc.Height = _font.Height;
						rc.Y += y;
						e.Graphics.FillRectangle(Brushes.LightGray, rc);
					}
					int dx = 0;
					for (int ich = 0; ich < aWidth.Length; ich++) {
						// aWidth[ich] matches column ich + 1, which skips the dummy column;
						// zero-width columns are neither printed nor allowed to advance dx.
						if (_lv.Columns[ich + 1].Width > 0) {
							string text = li.SubItems[ich + 1].Text;
							switch (_lv.Columns[ich + 1].TextAlign) {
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
							PrintBody(e, dx, aWidth[ich] - (ich == 0 ? 10 : 0), y, text, sf);
							dx += aWidth[ich];
						}
					}

					y += _font.Height;
					ich2++;
				}
				_iItem++;
			}
			if (_iItem < _lv.Items.Count) {
				e.HasMorePages = true;
			}
			else {
				e.HasMorePages = false;
				// Resetting to 0 lets the next print job start from the first row.
				_iItem = 0;
			}
		}

		/// <summary>
		/// Prints one item per page by filling a new EditTreatmentItemForm with the item and
		/// drawing its text boxes, check boxes, labels, group boxes and combo boxes at their form
		/// positions. The drawing is offset by the top-left of the margin.
		/// </summary>
		void pd_PirntDetail(object sender, PrintPageEventArgs e) {
			Graphics g = e.Graphics;
			int dx = e.MarginBounds.X;
			int dy = e.MarginBounds.Y;
			// Skips rows below the range start. This relies on the list being sorted ascending by
			// code; with no row at or above _iItemStart nothing is printed.
			if (_iItem >= _lv.Items.Count) { _iItem = 0; return; }
			int ii = int.Parse(_lv.Items[_iItem].SubItems[1].Text);
			while (ii < _iItemStart) {
				_iItem++;
				if (_iItem >= _lv.Items.Count) { _iItem = 0; return; }
				ii = int.Parse(_lv.Items[_iItem].SubItems[1].Text);
			}
			if (ii >= _iItemStart && ii <= _iItemEnd) {
				ListViewItem lvi = null;
				lvi = _lv.Items[_iItem];
				TreatmentItem treatmentItem = (TreatmentItem)lvi.Tag;
				EditTreatmentItemForm f = new EditTreatmentItemForm();
				f.SetTreatmentItem(treatmentItem);
				g.DrawRectangle(new Pen(System.Drawing.Color.Black), dx, dy, f.Width + 10, f.Height);
				Control[] controls = GetAllControls(f);
				foreach (Control control in controls) {
					int dx2 = 0, dy2 = 0;
					Control dummyControl = control;
					// Controls inside a GroupBox have positions relative to it, so the group's
					// position is added. Only one level of nesting is handled this way.
					if (dummyControl.Parent is GroupBox) {
						dx2 = dummyControl.Parent.Left;
						dy2 = dummyControl.Parent.Top;
					}
					// The exact-type checks mean that subclasses of these controls are not drawn.
					if (dummyControl.GetType() == typeof(TextBox)) {
						TextBox textBox = (TextBox)dummyControl;
						g.DrawRectangle(new Pen(System.Drawing.Color.Black), textBox.Left + dx + dx2, textBox.Top + dy + dy2, textBox.Width, textBox.Height);
						if (textBox.Multiline) {
							g.DrawString(textBox.Text, textBox.Font, new SolidBrush(textBox.ForeColor), new RectangleF(textBox.Left + dx + 2 + dx2, textBox.Top + dy + 1 + dy2, textBox.Width + 2, textBox.Height - 2), new StringFormat());
						}
						else {
							g.DrawString(textBox.Text, textBox.Font, new SolidBrush(textBox.ForeColor), textBox.Left + dx + 2 + dx2, textBox.Top + dy + 2 + dy2, new StringFormat());
						}
					}
					else if (dummyControl.GetType() == typeof(CheckBox)) {
						CheckBox checkBox = (CheckBox)dummyControl;
						ControlPaint.DrawCheckBox(g, checkBox.Left + dx + dx2, checkBox.Top + dy + 2 + dy2, checkBox.Height / 2, checkBox.Height / 2, checkBox.Checked ? ButtonState.Checked : ButtonState.Normal);
						// The "&" mnemonic markers are removed from the text before drawing.
						g.DrawString(checkBox.Text.Replace("&", ""), checkBox.Font, new SolidBrush(checkBox.ForeColor), checkBox.Left + dx + 10 + dx2, checkBox.Top + dy + dy2, new StringFormat());
					}
					else if (dummyControl.GetType() == typeof(Label)) {
						Label label = (Label)dummyControl;
						g.DrawString(label.Text.Replace("&", ""), label.Font, new SolidBrush(label.ForeColor), label.Left + dx + dx2, label.Top + dy + dy2, new StringFormat());
					}
                    else if (dummyControl.GetType() == typeof(GroupBox)) {
                        GroupBox groupBox = (GroupBox)dummyControl;
                        g.DrawRectangle(new Pen(System.Drawing.Color.Black), groupBox.Left + dx + dx2, groupBox.Top + dy + dy2, groupBox.Width, groupBox.Height);
                        g.DrawString(groupBox.Text.Replace("&",""), groupBox.Font, new SolidBrush(groupBox.ForeColor), groupBox.Left + dx + dx2, groupBox.Top + dy + dy2, new StringFormat());
                    }
                    else if (dummyControl.GetType()==typeof(ComboBox)) {
						ComboBox comboBox = (ComboBox)dummyControl;
						g.DrawString(comboBox.Text, comboBox.Font, new SolidBrush(comboBox.ForeColor), comboBox.Left + dx + dx2, comboBox.Top + dy + dy2, new StringFormat());
					}
				}
				f.Close();
			}
			// Moves on to the next row in range and requests another page if there is one. Finding
			// a code above the end of the range stops the job, because the rows are sorted
			// ascending.
			_iItem++;
			while (_iItem < _lv.Items.Count) {
				ii = int.Parse(_lv.Items[_iItem].SubItems[1].Text);
				if (ii >= _iItemStart && ii <= _iItemEnd) {
					e.HasMorePages = true;
					return;
				}
				else if (ii > _iItemEnd) {
					_iItem = 0;
					return;
				}
				_iItem++;
			}
			_iItem = 0;
		}

		/// <summary>
		/// Returns all descendants depth-first, with each parent listed before its children.
		/// </summary>
		Control[] GetAllControls(Control top) {
			ArrayList al = new ArrayList();
			foreach (Control control in top.Controls) {
				al.Add(control);
				al.AddRange(GetAllControls(control));
			}
			return (Control[])al.ToArray(typeof(Control));
		}

		/// <summary>
		/// Columns get fixed widths, with the base name taking the rest. With a 650-unit margin
		/// width and the Cancel button visible, the widths are 80, 410, 65, 65 and 30. Otherwise
		/// the reference column is dropped and the name gets 440.
		/// </summary>
		int[] GetWidth(PrintPageEventArgs e) {
			int[] aWidth;
			int width;
			if (_btnCancel.Visible) {
				aWidth = new int[5];
				aWidth[0] = 80;
				aWidth[2] = 65;
				aWidth[3] = 65;
				aWidth[4] = 30;
				width = e.MarginBounds.Width - (aWidth[0] + aWidth[2] + aWidth[3] + aWidth[4]);
			}
			else {
				aWidth = new int[4];
				aWidth[0] = 80;
				aWidth[2] = 65;
				aWidth[3] = 65;
				width = e.MarginBounds.Width - (aWidth[0] + aWidth[2] + aWidth[3]);
			}
			aWidth[1] = width;
			return aWidth;
		}

		/// <summary>
		/// Draws the column titles on one line at dy, using the same widths and alignment that
		/// pd_Print uses for the body.
		/// </summary>
		void PrintListHeader(PrintPageEventArgs e, int[] width, int dy) {
			Rectangle rc = e.MarginBounds;
			StringFormat sf = new StringFormat(StringFormat.GenericTypographic) {
				Alignment = StringAlignment.Near,
				LineAlignment = StringAlignment.Center,
				FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip
			};
			rc.Height = _font.Height;
			rc.Y += dy;
			for (int ich = 0; ich < width.Length; ich++) {
				if (_lv.Columns[ich + 1].Width > 0) {
					switch (_lv.Columns[ich + 1].TextAlign) {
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
					string str = _lv.Columns[ich + 1].Text;
					rc.Width = width[ich] - (ich == 0 ? 10 : 0);
					e.Graphics.DrawString(str, _font, Brushes.Black, rc, sf);
					rc.X += width[ich];
				}
			}
		}

		/// <summary>
		/// x and dy are offsets from the margin's top-left, and dx is the cell width. Each cell is
		/// one font height tall.
		/// </summary>
		void PrintBody(PrintPageEventArgs e, int x, int dx, int dy, string str, StringFormat sf) {
			Rectangle rc;
			Rectangle rcMargin = e.MarginBounds;
			rc = new Rectangle(rcMargin.X + x, e.MarginBounds.Y + dy, dx, _font.Height);
			e.Graphics.DrawString(str, _font, Brushes.Black, rc, sf);
		}

        void _btnCheck_Click(object sender, EventArgs e) {
        }

        void _btnCsv_Click(object sender, EventArgs e) {
            SaveFileDialog dlg = new SaveFileDialog(){
                DefaultExt = "csv", 
                Filter = "CSV ファイル(*.csv)|*.csv|全てのファイル(*.*)|*.*", 
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal), 
                Title = "CSV ファイルに保存", 
                FileName = "処置マスター.csv", 
            };

            if(DialogResult.OK == dlg.ShowDialog()) {
                // Exports the rows in view order, so only the visible rows are written while a
                // filter is active.
                ArrayList alTreatmentItems = GetList();

                // Overwrites any existing file and writes with code page 932.
                using(StreamWriter sw = new StreamWriter(dlg.FileName, false, Encoding.GetEncoding(932))) {
                    sw.WriteLine("処置コード,基本名称,カルテ名称,レセプト名称,基本点数,50/100加算点数");
                    foreach(TreatmentItem ti in alTreatmentItems) {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(ti.CodeNumber);
                        sb.Append(',');
                        sb.Append(ti.GetName(Global.Now, MasterName.Base));
                        sb.Append(',');
                        sb.Append(ti.GetName(Global.Now, MasterName.Karte));
                        sb.Append(',');
                        sb.Append(ti.GetName(Global.Now, MasterName.Rezept));
                        sb.Append(',');
                        sb.Append(ti.GetScore(Global.Now, AdditionalType.None));
                        sb.Append(',');
                        sb.Append(ti.GetScore(Global.Now, AdditionalType.Infant));
                        sw.WriteLine(sb.ToString());
                    }
                }

                // The count reported is the number of rows written.
                MessageBox.Show(string.Format("{0}件の処置を書き込みました", alTreatmentItems.Count), Global.ProductName);
            }
        }

		Font _font;
		/// <summary>
		/// The index of the next row for the PrintPage handlers; it persists between pages and is
		/// reset to 0 when a job ends.
		/// </summary>
		int _iItem;
		/// <summary>
		/// The start and end are inclusive code bounds, filled in by MasterRangeInputForm.GetRange.
		/// </summary>
		int _iItemStart;
		int _iItemEnd;

		/// <summary>
		/// Orders rows by the integer value of their Text, with empty text counted as 0. This puts
		/// "9" before "10", which a plain string comparison would reverse.
		/// </summary>
		class ListViewComparision : System.Collections.IComparer {
			public int Compare(object x, object y) {
				ListViewItem lvi1 = (ListViewItem)x;
				ListViewItem lvi2 = (ListViewItem)y;
				int n1 = 0;
				int n2 = 0;
				if (lvi1.Text != "") n1 = int.Parse(lvi1.Text);
				if (lvi2.Text != "") n2 = int.Parse(lvi2.Text);
				if (n1 == n2) return 0;
				if (n1 >= n2) return 1;
				return -1;
			}
		}
	}
}
