/*
 * Shows a dialog that lists every treatment from the master, with its code number, base name and
 * two scores evaluated at a given application date. The user can search the names and check or
 * select rows. The constructor builds one ListViewItem per treatment once, keeps them in an array,
 * and loads them into the list under a comparer that orders rows numerically by code number. On
 * load, the row matching the starting code number is scrolled into view. After the dialog closes,
 * callers read the result through GetSelectedTreatmentItems, where checked rows take precedence
 * over the single selected row.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel.Design;

namespace GarreRen.AllaRa
{
	/// 処置検索フォームクラスです
	public class FindTreatmentForm : StandardForm
	{
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.ListView _lv;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader _chBaseName;
		private System.Windows.Forms.ColumnHeader _chScore;
		private System.Windows.Forms.ColumnHeader _chExtraScore;
		private System.Windows.Forms.ColumnHeader _chCodeNumber;
		private System.Windows.Forms.ColumnHeader _chDummy;
		private System.Windows.Forms.Button _btnFindNext;
		private System.Windows.Forms.TextBox _tb;
		/// <summary>
		/// Built once by SetListItem; SetList reloads the list from this array, so the same item
		/// instances are reused.
		/// </summary>
		private System.Windows.Forms.ListViewItem[] _aItem;
		private System.Windows.Forms.Label _la;
		private System.Windows.Forms.Label _l;

		/// <summary>
		/// 適用日
		/// </summary>
		private DateTime _dt;

		/// <summary>
		/// 初期フォーカスコード番号
		/// </summary>
		private int _iStartCodeNumber;

		/// <summary>
		/// FindTreatmentForm クラスの初期化子
		/// </summary>
		public FindTreatmentForm( DateTime dt, int iStartCodeNumber )
		{
			this.InitializeComponent();

			this._dt = dt;

			// Set before SetList so the rows added there are placed in code-number order rather
			// than by display text.
			this._lv.ListViewItemSorter = new ListViewComparision();

			this.SetListItem();
			this.SetList();

			// Only read in OnLoad, so assigning it after the list is filled is enough.
			this._iStartCodeNumber = iStartCodeNumber;
		}

		/// <summary>
		/// オーバーライド。初期項目を表示します
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			/// 初期項目を探します
			for ( int i = 0 ; i < _lv.Items.Count ; ++i )
			{
				TreatmentItem ti = _lv.Items[i].Tag as TreatmentItem;
				// The matching row is only scrolled into view, not selected or focused, so a first
				// FindNext still starts from the top.
				if ( ti.CodeNumber == this._iStartCodeNumber )
				{
					this._lv.EnsureVisible( i );
					break;
				}
			}
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// AcceptButton is the search button, so Enter runs a search; OK is reached by its button
        /// or by a double-click on a row.
        /// </summary>
        private void InitializeComponent()
        {
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._lv = new System.Windows.Forms.ListView();
            this._chDummy = new System.Windows.Forms.ColumnHeader();
            this._chCodeNumber = new System.Windows.Forms.ColumnHeader();
            this._chBaseName = new System.Windows.Forms.ColumnHeader();
            this._chScore = new System.Windows.Forms.ColumnHeader();
            this._chExtraScore = new System.Windows.Forms.ColumnHeader();
            this._btnFindNext = new System.Windows.Forms.Button();
            this._tb = new System.Windows.Forms.TextBox();
            this._la = new System.Windows.Forms.Label();
            this._l = new System.Windows.Forms.Label();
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
            this._lv.CheckBoxes = true;
            this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chDummy,
            this._chCodeNumber,
            this._chBaseName,
            this._chScore,
            this._chExtraScore});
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
            this._chDummy.Text = "選択";
            this._chDummy.Width = 43;
            // 
            // _chCodeNumber
            // 
            this._chCodeNumber.Text = "コード番号";
            this._chCodeNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._chCodeNumber.Width = 76;
            // 
            // _chBaseName
            // 
            this._chBaseName.Text = "基本名称";
            this._chBaseName.Width = 252;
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
            // _btnFindNext
            // 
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
            this._tb.ImeMode = System.Windows.Forms.ImeMode.On;
            this._tb.Location = new System.Drawing.Point(12, 12);
            this._tb.Name = "_tb";
            this._tb.Size = new System.Drawing.Size(432, 25);
            this._tb.TabIndex = 0;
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
            // FindTreatmentForm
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
            this.Name = "FindTreatmentForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "処置検索";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		/// <summary>
		/// Orders rows by the integer in column 1 (the code number), treating blank text as 0.
		/// Compared as strings, "5" would sort after "12"; here 5 &lt; 12 gives -1, so it sorts
		/// first.
		/// </summary>
		private class ListViewComparision : IComparer
		{
			public int Compare( object x, object y )
			{
				ListViewItem lvx = (ListViewItem)x;
				ListViewItem lvy = (ListViewItem)y;

				int i1 = 0;
				int i2 = 0;
				if ( "" != lvx.SubItems[1].Text )
				{
					i1 = int.Parse( lvx.SubItems[1].Text );
				}
				if ( "" != lvy.SubItems[1].Text )
				{
					i2 = int.Parse( lvy.SubItems[1].Text );
				}

				if ( i1 == i2 )
				{
					return 0;
				}
				else if ( i1 >= i2 )
				{
					return 1;
				}
				return -1;
			}
		}

		/// <summary>
		/// Reads the treatment list from the master and turns each entry into a row through
		/// FillListViewItem.
		/// </summary>
		private void SetListItem()
		{
			/// 処置
			ArrayList al = MasterBase.Master.Treatment.GetList();
			this._aItem = new ListViewItem[ al.Count ];
			for ( int i = 0 ; i < this._aItem.Length ; ++i )
			{
				ListViewItem lvi = new ListViewItem();
				FillListViewItem( lvi, (TreatmentItem)al[i] );
				this._aItem[i] = lvi;
			}
		}

		private void SetList()
		{
			this._lv.Items.Clear();
			// AddRange inserts the whole array in one update, and the sorter set in the
			// constructor orders the rows.
			this._lv.BeginUpdate();
			this._lv.Items.AddRange( _aItem );
			this._lv.EndUpdate();
		}

		/// <summary>
		/// Returns each row's Tag, the TreatmentItem, in the list's current display order.
		/// </summary>
		private ArrayList GetList()
		{
			ArrayList al = new ArrayList();
			foreach ( ListViewItem lvi in _lv.Items )
			{
				al.Add( lvi.Tag );
			}
			return al;
		}

		/// <summary>
		/// Other code depends on this column order: index 1 is the code number read by the
		/// comparer, and index 2 is the base name searched by FindNext. The item text stays empty
		/// because the first column only carries the check box. Both scores use _dt, and the last
		/// one asks for the Infant addition.
		/// </summary>
		private void FillListViewItem( ListViewItem lvi, TreatmentItem ti )
		{
			lvi.SubItems.Clear();
			lvi.Text = "";
			lvi.SubItems.Add( ti.CodeNumber.ToString() );
			lvi.SubItems.Add( MasterBase.Master.Treatment.GetBaseName( this._dt, ti.CodeNumber ) );
			lvi.SubItems.Add( ti.GetScore( _dt, AdditionalType.None ).ToString() );
			lvi.SubItems.Add( ti.GetScore( _dt, AdditionalType.Infant ).ToString() );
			lvi.Tag = ti;
		}

		/// <summary>
		/// With MultiSelect off, this replaces the previous selection, and that row becomes
		/// FindNext's next starting point.
		/// </summary>
		private void SetSelection( int ich )
		{
			ListViewItem lvi = _lv.Items[ ich ];
			lvi.Focused = true;
			lvi.Selected = true;
			_lv.EnsureVisible( ich );
		}

		private void _btnFindNext_Click(object sender, EventArgs e)
		{
			FindNext();
		}

		/// <summary>
		/// Searches the base-name column with Util.Contain, starting after the selected row and
		/// wrapping to the top. With 10 rows and row 7 selected, it tries rows 8 and 9, then rows 0
		/// to 6; the selected row itself is not retested. With nothing selected, ich is -1 and the
		/// scan starts at row 0. Empty search text does nothing, and no match leaves the selection
		/// unchanged.
		/// </summary>
		private void FindNext()
		{
			if ( "" != _tb.Text )
			{
				int ich = -1;
				if ( 1 == _lv.SelectedIndices.Count )
				{
					ich = _lv.SelectedIndices[0];
				}
				for ( int i = ich + 1 ; i < _lv.Items.Count ; ++i )
				{
					ListViewItem lvi = _lv.Items[i] as ListViewItem;
					if ( Util.Contain( lvi.SubItems[2].Text, _tb.Text ) )
					{
						SetSelection( i );
						return;
					}
				}

				/// 先頭から
				if ( ich > 0 )
				{
					for ( int i = 0 ; i < ich ; ++i )
					{
						ListViewItem lvi = _lv.Items[i] as ListViewItem;
						if ( Util.Contain( lvi.SubItems[2].Text, _tb.Text ) )
						{
							SetSelection( i );
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// 選択された TreatmentItem 配列を取得します。未選択ならば null を返します
		/// </summary>
		public TreatmentItem[] GetSelectedTreatmentItems()
		{
			// Checked rows win over the selection. If none is checked, exactly one selected row
			// yields a one-element array.
			TreatmentItem[] tis = null;
			if ( this._lv.CheckedItems.Count > 0 )
			{
				tis = new TreatmentItem[ this._lv.CheckedItems.Count ];
				for ( int i = 0 ; i < this._lv.CheckedItems.Count ; ++i )
				{
					ListViewItem lvi = this._lv.CheckedItems[ i ];
					tis[i] = lvi.Tag as TreatmentItem;
				}
			}
			else if ( 1 == _lv.SelectedItems.Count )
			{
				tis = new TreatmentItem[ 1 ];

				ListViewItem lvi = _lv.SelectedItems[ 0 ];
				tis[0] = lvi.Tag as TreatmentItem;
			}

			return tis;
		}

		/// <summary>
		/// When no row is selected, the label keeps the previous explanation.
		/// </summary>
		private void _lv_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ( 1 == _lv.SelectedItems.Count )
			{
				ListViewItem lvi = _lv.SelectedItems[ 0 ];
				_la.Text = ( lvi.Tag as TreatmentItem ).Explanation;
			}
		}

		private void _lv_DoubleClick(object sender, EventArgs e)
		{
			// OK carries DialogResult.OK, so pressing it closes a modal dialog with that result.
			this._btnOK.PerformClick();
 		}
	}

	/// CSV 列の定義です
	[Serializable]
	public class CsvColumnDef
	{
		public string DisplayName;
		public string EagleFieldName;
		public Type DataType;

		public CsvColumnDef() : base()
		{
		}
		
		/// <summary>
		/// The arguments are assigned in order to DisplayName, EagleFieldName and DataType.
		/// </summary>
		public CsvColumnDef( string str1, string str2, Type type ) : base()
		{
			DisplayName = str1;
			EagleFieldName = str2;
			DataType = type;
		}

		/// <summary>
		/// List and combo boxes that hold these objects display this name.
		/// </summary>
		public override string ToString()
		{
			return this.DisplayName;
		}
	}
}
