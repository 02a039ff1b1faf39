/*
 * Shows a dialog listing every disease item from the standard master, followed by the user-defined
 * master, and lets the user search it by text and confirm one row. The constructor builds all
 * ListViewItems once into _aItem and loads them into the list view, whose sorter orders them
 * numerically by code. Find Next searches forward from the current selection and then wraps to the
 * top. Selecting a row shows its explanation below the list. GetSelectedDiseaseItem returns the
 * DiseaseItem held in the selected row's Tag.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// Summary description for FindDiseaseForm.
	/// </summary>
	public class FindDiseaseForm : StandardForm
	{
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.ListView _lv;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader _chBaseName;
		private System.Windows.Forms.ColumnHeader _chRezeptName;
		private System.Windows.Forms.ColumnHeader _chCodeNumber;
		/// <summary>
		/// Zero-width first column: it holds each item's Text, which is the code number the sorter
		/// parses, while the visible code column is subitem 1.
		/// </summary>
		private System.Windows.Forms.ColumnHeader _chDummy;
		private System.Windows.Forms.Button _btnFindNext;
		private ListViewItem[] _aItem;
		private System.Windows.Forms.TextBox _tb;
		private System.Windows.Forms.Label _l;
		private System.Windows.Forms.Label _la;

		public FindDiseaseForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The sorter must be set before SetList adds the items, so that rows arrive ordered by
			// code number rather than by text.
			_lv.ListViewItemSorter = new ListViewComparision();
			SetListItem();
			SetList();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
			this._btnFindNext = new System.Windows.Forms.Button();
			this._tb = new System.Windows.Forms.TextBox();
			this._l = new System.Windows.Forms.Label();
			this._la = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(460, 473);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 6;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(379, 473);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 5;
			this._btnOK.Text = "OK";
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
            this._chRezeptName});
			this._lv.FullRowSelect = true;
			this._lv.HideSelection = false;
			this._lv.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._lv.Location = new System.Drawing.Point(12, 45);
			this._lv.MultiSelect = false;
			this._lv.Name = "_lv";
			this._lv.Size = new System.Drawing.Size(530, 295);
			this._lv.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this._lv.TabIndex = 2;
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
			this._chBaseName.Width = 191;
			// 
			// _chRezeptName
			// 
			this._chRezeptName.Text = "レセプト名称";
			this._chRezeptName.Width = 208;
			// 
			// _btnFindNext
			// 
			this._btnFindNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnFindNext.AutoSize = true;
			this._btnFindNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFindNext.Location = new System.Drawing.Point(455, 12);
			this._btnFindNext.Name = "_btnFindNext";
			this._btnFindNext.Size = new System.Drawing.Size(89, 27);
			this._btnFindNext.TabIndex = 1;
			this._btnFindNext.Text = "検索(&F)";
			this._btnFindNext.Click += new System.EventHandler(this._btnFindNext_Click);
			// 
			// _tb
			// 
			this._tb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._tb.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tb.Location = new System.Drawing.Point(12, 12);
			this._tb.Name = "_tb";
			this._tb.Size = new System.Drawing.Size(432, 25);
			this._tb.TabIndex = 0;
			// 
			// _l
			// 
			this._l.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._l.AutoSize = true;
			this._l.Location = new System.Drawing.Point(13, 347);
			this._l.Name = "_l";
			this._l.Size = new System.Drawing.Size(32, 18);
			this._l.TabIndex = 3;
			this._l.Text = "解説";
			// 
			// _la
			// 
			this._la.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._la.BackColor = System.Drawing.SystemColors.Info;
			this._la.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._la.Location = new System.Drawing.Point(13, 373);
			this._la.Name = "_la";
			this._la.Size = new System.Drawing.Size(529, 85);
			this._la.TabIndex = 4;
			// 
			// FindDiseaseForm
			// 
			this.AcceptButton = this._btnFindNext;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(554, 512);
			this.Controls.Add(this._l);
			this.Controls.Add(this._la);
			this.Controls.Add(this._tb);
			this.Controls.Add(this._btnFindNext);
			this.Controls.Add(this._lv);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindDiseaseForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "傷病名検索";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		private void SetListItem()
		{
			// Standard entries come first and user-defined ones are appended; the sorter replaces
			// this order once the items are added.
			ArrayList al = MasterBase.Master.Disease.GetList();
			al.AddRange(MasterBase.Master.UserDefinedDisease.GetList());

			int ii;

			_aItem = new ListViewItem[al.Count];

			for (ii = 0; ii < _aItem.Length; ii++)
			{
				ListViewItem lvi = new ListViewItem();
				FillListViewItem(lvi, (DiseaseItem)al[ii]);
				_aItem[ii] = lvi;
			}
		}

		private void SetList()
		{
			_lv.Items.Clear();
			_lv.BeginUpdate();

			_lv.Items.AddRange(_aItem);

			_lv.EndUpdate();
		}

		private void FillListViewItem(ListViewItem lvi, DiseaseItem di)
		{
			// Row layout: Text and subitem 1 both hold the code number, subitem 2 is BaseName and
			// subitem 3 is RezeptName; Contain relies on indices 2 and 3.
			lvi.SubItems.Clear();
			lvi.Text = di.CodeNumber.ToString();
			lvi.SubItems.Add(di.CodeNumber.ToString());
			lvi.SubItems.Add(di.BaseName);
			lvi.SubItems.Add(di.RezeptName);
			lvi.Tag = di;
		}

		private void SetSelection(int ich)
		{
			ListViewItem lvi = _lv.Items[ich];
			lvi.Focused = true;
			lvi.Selected = true;

			_lv.EnsureVisible(ich);
		}

		private void _btnFindNext_Click(object sender, EventArgs e)
		{
			FindNext();
		}

		private void FindNext()
		{
			if (_tb.Text != "")
			{
				// The search starts just after the single selected row, or at row 0 when nothing
				// is selected (ii = -1).
				int ii = -1;
				if (_lv.SelectedIndices.Count == 1)
					ii = _lv.SelectedIndices[0];

				for (int jj = ii + 1; jj < _lv.Items.Count; jj++)
				{
					ListViewItem lvi = _lv.Items[jj];
					if (Contain(lvi, _tb.Text))
					{
						SetSelection(jj);
						return;
					}
				}

				// Wrap around: with row 5 selected and no match in rows 6 to the end, rows 0..4
				// are checked next. When row 0 or nothing was selected, the forward pass has
				// already covered every other row.
				if (ii > 0)
				{
					for (int jj = 0; jj < ii; jj++)
					{
						ListViewItem lvi = _lv.Items[jj];
						if (Contain(lvi, _tb.Text))
						{
							SetSelection(jj);
							return;
						}
					}
				}
			}
		}

		private bool Contain(ListViewItem lvi, string strTarget)
		{
			for (int ii = 2; ii <= 3; ii++)
			{
				if (Util.Contain(lvi.SubItems[ii].Text, strTarget))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Selects and focuses each row whose Text equals the given code number and deselects all
		/// others. It returns the index of the last match, or -1 if there is none.
		/// </summary>
		private int SetSelection(string strCodeNumber)
		{
			int ich = -1;

			_lv.SelectedItems.Clear();
			for (int ii = 0; ii < _lv.Items.Count; ii++)
			{
				ListViewItem lvi = _lv.Items[ii];
				bool bel = (lvi.Text == strCodeNumber);
				if (bel)
					ich = ii;
				lvi.Focused = bel;
				lvi.Selected = bel;
			}

			return ich;
		}

		public DiseaseItem GetSelectedDiseaseItem()
		{
			if (_lv.SelectedItems.Count == 1)
			{
				ListViewItem lvi = _lv.SelectedItems[0];
				return lvi.Tag as DiseaseItem;
			}

			return null;
		}

		/// <summary>
		/// When the selection becomes empty, the label keeps the previous explanation.
		/// </summary>
		private void _lv_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_lv.SelectedItems.Count == 1)
			{
				ListViewItem lvi = _lv.SelectedItems[0];
				_la.Text = (lvi.Tag as DiseaseItem).Explanation;
			}
		}

		private void _lv_DoubleClick(object sender, EventArgs e)
		{
			this._btnOK.PerformClick();
		}

		private class ListViewComparision : IComparer
		{
			public int Compare(object x, object y)
			{
				ListViewItem i1 = (ListViewItem)x;
				ListViewItem i2 = (ListViewItem)y;

				int d1 = 0;
				// An empty Text compares as 0, while non-numeric text makes int.Parse throw.
				if (i1.Text != "")
					d1 = int.Parse(i1.Text);

				int d2 = 0;
				if (i2.Text != "")
					d2 = int.Parse(i2.Text);

				if (d1 == d2)
					return 0;
				else if (d1 < d2)
					return -1;
				else
					return 1;
			}
		}
	}	
}
