/*
 * Edits, on a copy of the karte's list, the months in which receipts are not printed. Months reach
 * the list box as era display text, from OnLoad or the Add button. The OK handler parses that text
 * back into _list, which GetList returns; Cancel leaves the copy as it was.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections.Generic;


namespace GarreRen.AllaRa
{
	public class RezeptPrintSettingForm : StandardForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.ListBox _lb;
		private Label _l;
		private Button _btnAdd;
		private Button _btnDelete;
		private ComboBox _comYear;
		private ComboBox _comMonth;
		private Label _le;
		private Label _ly;
		private Label _lm;
		private List<DateTime> _list;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Add and Delete start disabled; the combo box and list box handlers enable them once a
		/// choice is made.
		/// </summary>
		private void InitializeComponent()
		{
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._lb = new System.Windows.Forms.ListBox();
			this._l = new System.Windows.Forms.Label();
			this._btnAdd = new System.Windows.Forms.Button();
			this._btnDelete = new System.Windows.Forms.Button();
			this._comYear = new System.Windows.Forms.ComboBox();
			this._comMonth = new System.Windows.Forms.ComboBox();
			this._le = new System.Windows.Forms.Label();
			this._ly = new System.Windows.Forms.Label();
			this._lm = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(203, 287);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(78, 28);
			this._btnCancel.TabIndex = 10;
			this._btnCancel.Text = "キャンセル";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(119, 287);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(78, 28);
			this._btnOK.TabIndex = 9;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _lb
			// 
			this._lb.FormattingEnabled = true;
			this._lb.ItemHeight = 18;
			this._lb.Location = new System.Drawing.Point(12, 83);
			this._lb.Name = "_lb";
			this._lb.Size = new System.Drawing.Size(190, 184);
			this._lb.TabIndex = 6;
			this._lb.SelectedIndexChanged += new System.EventHandler(this._lb_SelectedIndexChanged);
			// 
			// _l
			// 
			this._l.AutoSize = true;
			this._l.Location = new System.Drawing.Point(13, 13);
			this._l.Name = "_l";
			this._l.Size = new System.Drawing.Size(260, 18);
			this._l.TabIndex = 0;
			this._l.Text = "レセプト印刷を行わない年月を登録して下さい";
			// 
			// _btnAdd
			// 
			this._btnAdd.AutoSize = true;
			this._btnAdd.Enabled = false;
			this._btnAdd.Location = new System.Drawing.Point(208, 83);
			this._btnAdd.Name = "_btnAdd";
			this._btnAdd.Size = new System.Drawing.Size(75, 28);
			this._btnAdd.TabIndex = 7;
			this._btnAdd.Text = "追加(&A)";
			this._btnAdd.UseVisualStyleBackColor = true;
			this._btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
			// 
			// _btnDelete
			// 
			this._btnDelete.AutoSize = true;
			this._btnDelete.Enabled = false;
			this._btnDelete.Location = new System.Drawing.Point(208, 128);
			this._btnDelete.Name = "_btnDelete";
			this._btnDelete.Size = new System.Drawing.Size(75, 28);
			this._btnDelete.TabIndex = 8;
			this._btnDelete.Text = "削除(&D)";
			this._btnDelete.UseVisualStyleBackColor = true;
			this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
			// 
			// _comYear
			// 
			this._comYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comYear.FormattingEnabled = true;
			this._comYear.Items.AddRange(new object[] {
            "",
            "22",
            "23",
            "24",
            "25",
            "26"});
			this._comYear.Location = new System.Drawing.Point(51, 45);
			this._comYear.Name = "_comYear";
			this._comYear.Size = new System.Drawing.Size(47, 26);
			this._comYear.TabIndex = 2;
			this._comYear.SelectedIndexChanged += new System.EventHandler(this._com_SelectedIndexChanged);
			// 
			// _comMonth
			// 
			this._comMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comMonth.FormattingEnabled = true;
			this._comMonth.Items.AddRange(new object[] {
            "",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12"});
			this._comMonth.Location = new System.Drawing.Point(155, 45);
			this._comMonth.Name = "_comMonth";
			this._comMonth.Size = new System.Drawing.Size(47, 26);
			this._comMonth.TabIndex = 4;
			this._comMonth.SelectedIndexChanged += new System.EventHandler(this._com_SelectedIndexChanged);
			// 
			// _le
			// 
			this._le.AutoSize = true;
			this._le.Location = new System.Drawing.Point(13, 48);
			this._le.Name = "_le";
			this._le.Size = new System.Drawing.Size(32, 18);
			this._le.TabIndex = 1;
			this._le.Text = "平成";
			// 
			// _ly
			// 
			this._ly.AutoSize = true;
			this._ly.Location = new System.Drawing.Point(116, 48);
			this._ly.Name = "_ly";
			this._ly.Size = new System.Drawing.Size(20, 18);
			this._ly.TabIndex = 3;
			this._ly.Text = "年";
			// 
			// _lm
			// 
			this._lm.AutoSize = true;
			this._lm.Location = new System.Drawing.Point(219, 48);
			this._lm.Name = "_lm";
			this._lm.Size = new System.Drawing.Size(20, 18);
			this._lm.TabIndex = 5;
			this._lm.Text = "月";
			// 
			// RezeptPrintSettingForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(293, 327);
			this.Controls.Add(this._lm);
			this.Controls.Add(this._ly);
			this.Controls.Add(this._le);
			this.Controls.Add(this._comMonth);
			this.Controls.Add(this._comYear);
			this.Controls.Add(this._btnDelete);
			this.Controls.Add(this._btnAdd);
			this.Controls.Add(this._l);
			this.Controls.Add(this._lb);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RezeptPrintSettingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "レセプト印刷設定";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Holds the karte's months until OK is pressed; after OK it holds the parsed list entries.
		/// </summary>
		public List<DateTime> GetList()
		{
			return _list;
		}

		public RezeptPrintSettingForm(Karte karte)
		{
			InitializeComponent();
			// 平成 years go on from 27 up to this year, so every month up to now can be chosen.
			for (int iYear = 27; iYear <= Global.Today.Year - 1988; iYear++)
				_comYear.Items.Add(iYear.ToString());
			// A copy is kept, so the karte's list is not changed here.
			_list = new List<DateTime>( karte.IgnorePrintRezeptList );
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			foreach( DateTime dt in _list )
			{
				_lb.Items.Add(Util.EraYearMonth(dt));
			}
		}

		private void _btnAdd_Click(object sender, System.EventArgs e)
		{
			// Year index 1 gives 2010. Month index 0 is blank, so the index is the month number.
			// Add is enabled only when both indexes are above 0.
			DateTime dt = new DateTime(_comYear.SelectedIndex+2009, _comMonth.SelectedIndex, 1);
			string ymd = Util.EraYearMonth(dt);
			// Duplicates are detected by their display text.
			if( !_lb.Items.Contains(ymd) )
			{
				_lb.Items.Add(ymd);
			}
		}

		private void _com_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 is the blank item in both boxes.
			_btnAdd.Enabled = _comYear.SelectedIndex > 0 && _comMonth.SelectedIndex > 0;
		}

		private void _lb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			_btnDelete.Enabled = _lb.SelectedIndex >= 0;
		}

		/// <summary>
		/// The OK button also carries DialogResult OK, so the rebuilt list is what the accepted
		/// dialog returns, in list box order.
		/// </summary>
		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			// The list is rebuilt by parsing each display string with "1日" appended. Entries that
			// fail to parse are dropped.
			_list.Clear();
			foreach( string ymd in _lb.Items )
			{
				// Parsing uses the current culture, so it relies on that culture reading the text
				// that Util.EraYearMonth wrote.
				string s = ymd + "1日";
				DateTime dt;
				if( DateTime.TryParse(s, out dt) )
				{
					_list.Add(dt);
				}
			}
		}

		private void _btnDelete_Click(object sender, System.EventArgs e)
		{
			// Delete is enabled only while an item is selected, so SelectedIndex is at least 0
			// here.
			_lb.Items.RemoveAt(_lb.SelectedIndex);
		}

	}
}
