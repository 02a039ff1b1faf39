/*
 * Edits the records of a VariousMaster one group at a time, with one tab per group. The
 * constructor builds each tab's column layout and group name once into _md. SetView looks _md up
 * by the selected tab index, so _md must follow the order in which the tab pages are added to _tc.
 * SetList loads the current group's records into _alList and mirrors them row for row into the
 * list view, so a row index is also an index into _alList for edit, delete and reorder. Every add,
 * edit, delete or move calls VariousMaster.Save at once, and the close button only ends the
 * dialog.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;

namespace GarreRen.AllaRa
{
	public class GlobalVariousMasterForm : StandardForm
	{
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.ListView _lv;
		private System.Windows.Forms.Button _btnAdd;
		private System.Windows.Forms.Button _btnEdit;
		private System.Windows.Forms.Button _btnDelete;
		private System.Windows.Forms.Button _btnUp;
		private System.Windows.Forms.Button _btnDown;
		private System.ComponentModel.IContainer components;

		private VariousMaster _vm;
		private System.Windows.Forms.TabControl _tc;
		private System.Windows.Forms.TabPage _tpDentist;
		private System.Windows.Forms.TabPage _tpHygienist;
		private System.Windows.Forms.TabPage _tpRelation;
		private System.Windows.Forms.TabPage _tpOccupation;
		private System.Windows.Forms.TabPage _tpPublicType;
		private System.Windows.Forms.TabPage _tpSymbole;
		private System.Windows.Forms.TabPage _tpComplaint;
		private System.Windows.Forms.TabPage _tpHospital;
		private System.Windows.Forms.TabPage _tpDisease;
		private System.Windows.Forms.TabPage _tpNotes;
		private System.Windows.Forms.TabPage _tpOffice;
		private System.Windows.Forms.TabPage _tpAddress;
		/// <summary>
		/// Records of the current group in the order Select returns them; row i of _lv shows
		/// element i.
		/// </summary>
		private System.Collections.ArrayList _alList;
		private System.Windows.Forms.TabPage _tpHouseCallReason;
		private System.Windows.Forms.TabPage _tpHouseCallDistination;
		private System.Windows.Forms.TabPage _tpPaymentGroup;
		private System.Windows.Forms.TabPage _tpPaymentRemark;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.TabPage _tpRezeptComment;
		/// <summary>
		/// Group passed to VariousMaster.Select and given to new records; set by SetView.
		/// </summary>
		private string _strGroupName = "";

		/// <summary>
		/// One entry per tab, indexed by tab position.
		/// </summary>
		MasterData[] _md = new MasterData[17];


		public GlobalVariousMasterForm(VariousMaster vm)
		{
			InitializeComponent();

			_vm = vm;

			CreateMasterData(0, "Dentist",				"担当医", 300);
			CreateMasterData(1, "Hygienist",			"衛生士", 300);
			CreateMasterData(2, "Relation",				"続柄", 300);
			CreateMasterData(3, "Occupation",			"職業", 300);
			CreateMasterData(4, "PublicType",			"公費区分", 300);
			CreateMasterData(5, "Symbol",				"記号", 300);
			CreateMasterData(6, "Complaint",			"主訴", 400);
			CreateMasterData(7, "Hospital",				"病院歴", 400);
			CreateMasterData(8, "GetDiseaseList",		"既往歴", 400);
			CreateMasterData(9, "Notes",				"備考", 400);
			CreateMasterData(10, "HouseCallDistination", "訪問先", 400);
			CreateMasterData(11, "HouseCallReason",		"訪問理由", 400);
			
			// Multi-column groups use the two-argument overload and set header text and width
			// themselves. The column count also fixes how many fields a new record gets in
			// _btnAdd_Click.
			CreateMasterData(12, 3);
			_md[12].Columns[0].Text = "名称";
			_md[12].Columns[0].Width = 200;
			_md[12].Columns[1].Text = "住所";
			_md[12].Columns[1].Width = 200;
			_md[12].Columns[2].Text = "電話";
			_md[12].Columns[2].Width = 200;
			_md[12].Group = "Office";

			CreateMasterData(13, 2);
			_md[13].Columns[0].Text = "〒";
			_md[13].Columns[0].Width = 80;
			_md[13].Columns[1].Text = "住所";
			_md[13].Columns[1].Width = 400;
			_md[13].Group = "Address";

			CreateMasterData(14, "PaymentGroup", "出金区分", 200);
			CreateMasterData(15, 2);
			_md[15].Columns[0].Text = "摘要";
			_md[15].Columns[0].Width = 200;
			_md[15].Columns[1].Text = "出金区分";
			_md[15].Columns[1].Width = 200;
			_md[15].Group = "PaymentRemark";

			CreateMasterData(16, "RezeptComment", "レセプト特記事項", 400);


			// Loads the first tab's group before the form is shown; OnLoad then reloads the same
			// list.
			SetView(0);
		}

		
		/// <summary>
		/// Column headers and group name for one tab. The header objects are kept and re-added to
		/// _lv each time the tab is shown, not recreated.
		/// </summary>
		private class MasterData
		{
			public ColumnHeader[] Columns;
			public string Group = "";
		}

		public void CreateMasterData(int index, int cColumn)
		{
			_md[index] = new MasterData();
			_md[index].Columns = new ColumnHeader[cColumn];
			for(int i = 0; i < cColumn; i++){
				_md[index].Columns[i] = new ColumnHeader();
			}
		}

		public void CreateMasterData(int index, string strGroupName, string strColumn, int iWidth)
		{
			CreateMasterData(index, 1);
			_md[index].Columns[0].Text = strColumn;
			_md[index].Columns[0].Width = iWidth;
			_md[index].Group = strGroupName;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
				
			SetList();
		}

		private void SetView(int index)
		{
			MasterData md = _md[index];
			_strGroupName = md.Group;

			_lv.Columns.Clear();
			_lv.Columns.AddRange(md.Columns);
			SetList();
		}

		private void SetList()
		{
			_lv.Items.Clear();

			_alList = _vm.Select(_strGroupName);

			ListViewItem lvi;
			foreach(VariousMasterRecord vmr in _alList){
				// The record's Items become a string array: the first string is the row text and
				// the rest become subitems, in column order.
				lvi = new ListViewItem((string[])vmr.Items.ToArray(typeof(string)));
				_lv.Items.Add(lvi);
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{				
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this._btnOK = new System.Windows.Forms.Button();
			this._lv = new System.Windows.Forms.ListView();
			this._btnAdd = new System.Windows.Forms.Button();
			this._btnEdit = new System.Windows.Forms.Button();
			this._btnDelete = new System.Windows.Forms.Button();
			this._btnUp = new System.Windows.Forms.Button();
			this._btnDown = new System.Windows.Forms.Button();
			this._tc = new System.Windows.Forms.TabControl();
			this._tpDentist = new System.Windows.Forms.TabPage();
			this._tpHygienist = new System.Windows.Forms.TabPage();
			this._tpRelation = new System.Windows.Forms.TabPage();
			this._tpOccupation = new System.Windows.Forms.TabPage();
			this._tpPublicType = new System.Windows.Forms.TabPage();
			this._tpSymbole = new System.Windows.Forms.TabPage();
			this._tpComplaint = new System.Windows.Forms.TabPage();
			this._tpHospital = new System.Windows.Forms.TabPage();
			this._tpDisease = new System.Windows.Forms.TabPage();
			this._tpNotes = new System.Windows.Forms.TabPage();
			this._tpHouseCallDistination = new System.Windows.Forms.TabPage();
			this._tpHouseCallReason = new System.Windows.Forms.TabPage();
			this._tpOffice = new System.Windows.Forms.TabPage();
			this._tpAddress = new System.Windows.Forms.TabPage();
			this._tpPaymentGroup = new System.Windows.Forms.TabPage();
			this._tpPaymentRemark = new System.Windows.Forms.TabPage();
			this._tpRezeptComment = new System.Windows.Forms.TabPage();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this._tc.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(27, 394);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 7;
			this._btnOK.Text = "閉じる";
			// 
			// _lv
			// 
			this._lv.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lv.HideSelection = false;
			this._lv.Location = new System.Drawing.Point(0, 56);
			this._lv.MultiSelect = false;
			this._lv.Name = "_lv";
			this._lv.Size = new System.Drawing.Size(770, 377);
			this._lv.TabIndex = 1;
			this._lv.UseCompatibleStateImageBehavior = false;
			this._lv.View = System.Windows.Forms.View.Details;
			// 
			// _btnAdd
			// 
			this._btnAdd.AutoSize = true;
			this._btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnAdd.Location = new System.Drawing.Point(14, 83);
			this._btnAdd.Name = "_btnAdd";
			this._btnAdd.Size = new System.Drawing.Size(76, 27);
			this._btnAdd.TabIndex = 3;
			this._btnAdd.Text = "追加(&A)...";
			this._btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
			// 
			// _btnEdit
			// 
			this._btnEdit.AutoSize = true;
			this._btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnEdit.Location = new System.Drawing.Point(15, 50);
			this._btnEdit.Name = "_btnEdit";
			this._btnEdit.Size = new System.Drawing.Size(75, 27);
			this._btnEdit.TabIndex = 2;
			this._btnEdit.Text = "編集(&E)...";
			this._btnEdit.Click += new System.EventHandler(this._btnEdit_Click);
			// 
			// _btnDelete
			// 
			this._btnDelete.AutoSize = true;
			this._btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDelete.Location = new System.Drawing.Point(13, 115);
			this._btnDelete.Name = "_btnDelete";
			this._btnDelete.Size = new System.Drawing.Size(77, 27);
			this._btnDelete.TabIndex = 4;
			this._btnDelete.Text = "削除(&D)...";
			this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
			// 
			// _btnUp
			// 
			this._btnUp.AutoSize = true;
			this._btnUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnUp.Location = new System.Drawing.Point(15, 147);
			this._btnUp.Name = "_btnUp";
			this._btnUp.Size = new System.Drawing.Size(75, 27);
			this._btnUp.TabIndex = 5;
			this._btnUp.Text = "↑(&U)...";
			this._btnUp.Click += new System.EventHandler(this._btnUp_Click);
			// 
			// _btnDown
			// 
			this._btnDown.AutoSize = true;
			this._btnDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDown.Location = new System.Drawing.Point(15, 179);
			this._btnDown.Name = "_btnDown";
			this._btnDown.Size = new System.Drawing.Size(75, 27);
			this._btnDown.TabIndex = 6;
			this._btnDown.Text = "↓(&W)...";
			this._btnDown.Click += new System.EventHandler(this._btnDown_Click);
			// 
			// _tc
			// 
			this._tc.Controls.Add(this._tpDentist);
			this._tc.Controls.Add(this._tpHygienist);
			this._tc.Controls.Add(this._tpRelation);
			this._tc.Controls.Add(this._tpOccupation);
			this._tc.Controls.Add(this._tpPublicType);
			this._tc.Controls.Add(this._tpSymbole);
			this._tc.Controls.Add(this._tpComplaint);
			this._tc.Controls.Add(this._tpHospital);
			this._tc.Controls.Add(this._tpDisease);
			this._tc.Controls.Add(this._tpNotes);
			this._tc.Controls.Add(this._tpHouseCallDistination);
			this._tc.Controls.Add(this._tpHouseCallReason);
			this._tc.Controls.Add(this._tpOffice);
			this._tc.Controls.Add(this._tpAddress);
			this._tc.Controls.Add(this._tpPaymentGroup);
			this._tc.Controls.Add(this._tpPaymentRemark);
			this._tc.Controls.Add(this._tpRezeptComment);
			this._tc.Dock = System.Windows.Forms.DockStyle.Top;
			this._tc.Location = new System.Drawing.Point(0, 0);
			this._tc.Multiline = true;
			this._tc.Name = "_tc";
			this._tc.SelectedIndex = 0;
			this._tc.Size = new System.Drawing.Size(770, 56);
			this._tc.TabIndex = 0;
			this._tc.SelectedIndexChanged += new System.EventHandler(this._tc_SelectedIndexChanged);
			// 
			// _tpDentist
			// 
			this._tpDentist.Location = new System.Drawing.Point(4, 50);
			this._tpDentist.Name = "_tpDentist";
			this._tpDentist.Size = new System.Drawing.Size(762, 2);
			this._tpDentist.TabIndex = 0;
			this._tpDentist.Text = "担当医";
			this._tpDentist.UseVisualStyleBackColor = true;
			// 
			// _tpHygienist
			// 
			this._tpHygienist.Location = new System.Drawing.Point(4, 40);
			this._tpHygienist.Name = "_tpHygienist";
			this._tpHygienist.Size = new System.Drawing.Size(762, 12);
			this._tpHygienist.TabIndex = 1;
			this._tpHygienist.Text = "衛生士";
			this._tpHygienist.UseVisualStyleBackColor = true;
			// 
			// _tpRelation
			// 
			this._tpRelation.Location = new System.Drawing.Point(4, 40);
			this._tpRelation.Name = "_tpRelation";
			this._tpRelation.Size = new System.Drawing.Size(762, 12);
			this._tpRelation.TabIndex = 2;
			this._tpRelation.Text = "続柄";
			this._tpRelation.UseVisualStyleBackColor = true;
			// 
			// _tpOccupation
			// 
			this._tpOccupation.Location = new System.Drawing.Point(4, 40);
			this._tpOccupation.Name = "_tpOccupation";
			this._tpOccupation.Size = new System.Drawing.Size(762, 12);
			this._tpOccupation.TabIndex = 3;
			this._tpOccupation.Text = "職業";
			this._tpOccupation.UseVisualStyleBackColor = true;
			// 
			// _tpPublicType
			// 
			this._tpPublicType.Location = new System.Drawing.Point(4, 40);
			this._tpPublicType.Name = "_tpPublicType";
			this._tpPublicType.Size = new System.Drawing.Size(762, 12);
			this._tpPublicType.TabIndex = 4;
			this._tpPublicType.Text = "公費区分";
			this._tpPublicType.UseVisualStyleBackColor = true;
			// 
			// _tpSymbole
			// 
			this._tpSymbole.Location = new System.Drawing.Point(4, 40);
			this._tpSymbole.Name = "_tpSymbole";
			this._tpSymbole.Size = new System.Drawing.Size(762, 12);
			this._tpSymbole.TabIndex = 5;
			this._tpSymbole.Text = "記号";
			this._tpSymbole.UseVisualStyleBackColor = true;
			// 
			// _tpComplaint
			// 
			this._tpComplaint.Location = new System.Drawing.Point(4, 40);
			this._tpComplaint.Name = "_tpComplaint";
			this._tpComplaint.Size = new System.Drawing.Size(762, 12);
			this._tpComplaint.TabIndex = 6;
			this._tpComplaint.Text = "主訴";
			this._tpComplaint.UseVisualStyleBackColor = true;
			// 
			// _tpHospital
			// 
			this._tpHospital.Location = new System.Drawing.Point(4, 40);
			this._tpHospital.Name = "_tpHospital";
			this._tpHospital.Size = new System.Drawing.Size(762, 12);
			this._tpHospital.TabIndex = 7;
			this._tpHospital.Text = "病院歴";
			this._tpHospital.UseVisualStyleBackColor = true;
			// 
			// _tpDisease
			// 
			this._tpDisease.Location = new System.Drawing.Point(4, 40);
			this._tpDisease.Name = "_tpDisease";
			this._tpDisease.Size = new System.Drawing.Size(762, 12);
			this._tpDisease.TabIndex = 8;
			this._tpDisease.Text = "既往歴";
			this._tpDisease.UseVisualStyleBackColor = true;
			// 
			// _tpNotes
			// 
			this._tpNotes.Location = new System.Drawing.Point(4, 40);
			this._tpNotes.Name = "_tpNotes";
			this._tpNotes.Size = new System.Drawing.Size(762, 12);
			this._tpNotes.TabIndex = 9;
			this._tpNotes.Text = "備考";
			this._tpNotes.UseVisualStyleBackColor = true;
			// 
			// _tpHouseCallDistination
			// 
			this._tpHouseCallDistination.Location = new System.Drawing.Point(4, 40);
			this._tpHouseCallDistination.Name = "_tpHouseCallDistination";
			this._tpHouseCallDistination.Size = new System.Drawing.Size(762, 12);
			this._tpHouseCallDistination.TabIndex = 13;
			this._tpHouseCallDistination.Text = "訪問先";
			this._tpHouseCallDistination.UseVisualStyleBackColor = true;
			// 
			// _tpHouseCallReason
			// 
			this._tpHouseCallReason.Location = new System.Drawing.Point(4, 40);
			this._tpHouseCallReason.Name = "_tpHouseCallReason";
			this._tpHouseCallReason.Size = new System.Drawing.Size(762, 12);
			this._tpHouseCallReason.TabIndex = 12;
			this._tpHouseCallReason.Text = "訪問理由";
			this._tpHouseCallReason.UseVisualStyleBackColor = true;
			// 
			// _tpOffice
			// 
			this._tpOffice.Location = new System.Drawing.Point(4, 40);
			this._tpOffice.Name = "_tpOffice";
			this._tpOffice.Size = new System.Drawing.Size(762, 12);
			this._tpOffice.TabIndex = 10;
			this._tpOffice.Text = "事業所";
			this._tpOffice.UseVisualStyleBackColor = true;
			// 
			// _tpAddress
			// 
			this._tpAddress.Location = new System.Drawing.Point(4, 40);
			this._tpAddress.Name = "_tpAddress";
			this._tpAddress.Size = new System.Drawing.Size(762, 12);
			this._tpAddress.TabIndex = 11;
			this._tpAddress.Text = "住所";
			this._tpAddress.UseVisualStyleBackColor = true;
			// 
			// _tpPaymentGroup
			// 
			this._tpPaymentGroup.Location = new System.Drawing.Point(4, 40);
			this._tpPaymentGroup.Name = "_tpPaymentGroup";
			this._tpPaymentGroup.Size = new System.Drawing.Size(762, 12);
			this._tpPaymentGroup.TabIndex = 14;
			this._tpPaymentGroup.Text = "出金区分";
			this._tpPaymentGroup.UseVisualStyleBackColor = true;
			// 
			// _tpPaymentRemark
			// 
			this._tpPaymentRemark.Location = new System.Drawing.Point(4, 40);
			this._tpPaymentRemark.Name = "_tpPaymentRemark";
			this._tpPaymentRemark.Size = new System.Drawing.Size(762, 12);
			this._tpPaymentRemark.TabIndex = 15;
			this._tpPaymentRemark.Text = "出金摘要";
			this._tpPaymentRemark.UseVisualStyleBackColor = true;
			// 
			// _tpRezeptComment
			// 
			this._tpRezeptComment.Location = new System.Drawing.Point(4, 40);
			this._tpRezeptComment.Name = "_tpRezeptComment";
			this._tpRezeptComment.Padding = new System.Windows.Forms.Padding(3);
			this._tpRezeptComment.Size = new System.Drawing.Size(762, 12);
			this._tpRezeptComment.TabIndex = 16;
			this._tpRezeptComment.Text = "レセプト特記事項";
			this._tpRezeptComment.UseVisualStyleBackColor = true;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this._lv);
			this.splitContainer1.Panel1.Controls.Add(this._tc);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this._btnEdit);
			this.splitContainer1.Panel2.Controls.Add(this._btnDown);
			this.splitContainer1.Panel2.Controls.Add(this._btnOK);
			this.splitContainer1.Panel2.Controls.Add(this._btnUp);
			this.splitContainer1.Panel2.Controls.Add(this._btnAdd);
			this.splitContainer1.Panel2.Controls.Add(this._btnDelete);
			this.splitContainer1.Size = new System.Drawing.Size(888, 433);
			this.splitContainer1.SplitterDistance = 770;
			this.splitContainer1.TabIndex = 8;
			// 
			// GlobalVariousMasterForm
			// 
			this.ClientSize = new System.Drawing.Size(888, 433);
			this.Controls.Add(this.splitContainer1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(820, 470);
			this.Name = "GlobalVariousMasterForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "各種マスター編集";
			this._tc.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		private void _btnEdit_Click(object sender, System.EventArgs e)
		{
			// Acts only on exactly one selected row; MultiSelect is off.
			if(_lv.SelectedIndices.Count == 1){
				VariousMasterRecord vmr = (VariousMasterRecord)_alList[_lv.SelectedIndices[0]];
				if(ShowEditVariousMasterRecordForm(vmr)){
					_vm.Update(vmr);
					_vm.Save();
					SetList();
				}
			}
		}

		private void _btnAdd_Click(object sender, System.EventArgs e)
		{
			// The new record gets as many fields as the current tab has columns, e.g. three for
			// the office tab.
			VariousMasterRecord vmr = new VariousMasterRecord(_strGroupName, _lv.Columns.Count);
			if(ShowEditVariousMasterRecordForm(vmr)){
				_vm.Add(vmr);
				_vm.Save();
				SetList();
			}
		}

		bool ShowEditVariousMasterRecordForm(VariousMasterRecord vmr)
		{
			// The dialog edits vmr in place and receives the current headers to label its fields;
			// only an OK result leads to saving.
			EditVariousMasterRecordForm dlg = new EditVariousMasterRecordForm(vmr, _lv.Columns);
			return DialogResult.OK == dlg.ShowDialog();
		}

		private void _btnDelete_Click(object sender, System.EventArgs e)
		{
			if(_lv.SelectedIndices.Count == 1){
				VariousMasterRecord vmr = (VariousMasterRecord)_alList[_lv.SelectedIndices[0]];
				string str = "選択された項目 '" + vmr.Items[0].ToString() + "' を削除します。よろしいですか？";
				// Button2 makes No the default, so pressing Enter does not delete.
				if(DialogResult.Yes == MessageBox.Show(str, Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)){
					_vm.Remove(vmr);
					_vm.Save();
					SetList();
				}
			}
		}

		private void _btnUp_Click(object sender, System.EventArgs e)
		{
			if(_lv.SelectedIndices.Count == 1){
				// The first row cannot move up. Example: with row 3 selected, records 3 and 2 are
				// swapped in the master and saved, and row 2 is selected after reloading.
				if(_lv.SelectedIndices[0] > 0){
					int iOldSel = _lv.SelectedIndices[0];
					VariousMasterRecord vmr1 = (VariousMasterRecord)_alList[iOldSel];
					VariousMasterRecord vmr2 = (VariousMasterRecord)_alList[iOldSel - 1];
					_vm.SwapOrder(vmr1, vmr2);
					_vm.Save();

					SetList();
					ItemMove(iOldSel - 1);
				}
				_lv.Focus();
			}
		}

		private void _btnDown_Click(object sender, System.EventArgs e)
		{
			if(_lv.SelectedIndices.Count == 1){
				// The last row cannot move down; unlike _btnUp_Click, this relies on ItemMove
				// alone to reload the list.
				if(_lv.SelectedIndices[0] < _lv.Items.Count - 1){
					int iOldSel = _lv.SelectedIndices[0];
					VariousMasterRecord vmr1 = (VariousMasterRecord)_alList[iOldSel];
					VariousMasterRecord vmr2 = (VariousMasterRecord)_alList[iOldSel + 1];
					_vm.SwapOrder(vmr1, vmr2);
					_vm.Save();

					ItemMove(iOldSel + 1);
				}
				_lv.Focus();
			}
		}
		/// <summary>
		/// Reloads the list, then selects and focuses the row at iNewSel so the moved record stays
		/// highlighted; an index past the end selects nothing.
		/// </summary>
		private void ItemMove(int iNewSel)
		{
			SetList();
			foreach(ListViewItem lvi in _lv.Items){
				if(lvi.Index == iNewSel){
					lvi.Focused = true;
					lvi.Selected = true;
				}
			}
		}

		private void _tc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The selected tab index picks the _md entry, which is why _md order must match the
			// order of _tc.Controls.Add.
			SetView(_tc.SelectedIndex);
		}


	}
}
