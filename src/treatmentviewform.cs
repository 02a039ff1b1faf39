/*
 * A picker dialog for treatment items from the master list. OnLoad sorts enabled items into one
 * ViewData bucket per receipt group, ordered by code number, and lists the groups on the left with
 * a final search-results entry. Choosing an entry refills the list view from its bucket. The find
 * button rebuilds the search bucket and then selects that last entry, so results are shown through
 * the same refill path. Callers read the choice through the single-selection or checked-item
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class TreatmentViewForm : StandardForm
	{
		#region 使用する変数
		private System.ComponentModel.IContainer components;

		private Button _btnCancel;
		private Button _btnOK;

		private ListBox _lbDistinctionCode;
		private ListView _lv;

		private ColumnHeader _chCodeNumber;
		private ColumnHeader _chBaseName;
		private ColumnHeader _chScore;
		private ColumnHeader _chExtraScore;

		private TextBox _tb;
		private DateTime _dt;

		/// <summary>
		/// Raised from _lv_ItemChecked after the OK button state has been updated, so subscribers
		/// see the current state.
		/// </summary>
		public ItemCheckedEventHandler ItemChecked;

		#region 処置基本情報検索用
		private class ViewData
		{
			public string ReceiptGroup = "";

			private List<TreatmentItem> _rgti = new List<TreatmentItem>();
			public List<TreatmentItem> Lists
			{
				get
				{
					return _rgti;
				}
			}

			public ViewData(string strReceiptGroup)
			{
				ReceiptGroup = strReceiptGroup;
			}
		};

		private class TreatmentItemComp : IComparer<TreatmentItem>
		{
			#region IComparer<TreatmentItem> メンバ

			public int Compare(TreatmentItem x, TreatmentItem y)
			{
				// Sorts ascending by code number: comparing 120 with 45 gives 75, a positive
				// result, so 45 comes first.
				return x.CodeNumber - y.CodeNumber;
			}

			#endregion
		};
		List<ViewData> _views = new List<ViewData>();
		/// <summary>
		/// Always shown as the last list box entry, so its index is Items.Count - 1.
		/// </summary>
		ViewData _vdFind = new ViewData("[検索結果]");
		#endregion

		private Button _btnFindNext;
		private Label _la;
		private Label _l;
		private ToolTip toolTip1;
		#endregion

		#region コンストラクタ
		public TreatmentViewForm(DateTime dt, bool bMultiSelect, bool Pickup)
		{
			InitializeComponent();
			_lv.CheckBoxes = bMultiSelect;

			_dt = dt;

			if (bMultiSelect)
			{
				//２００８年４月の診療報酬改正時中止薬剤の検索の場合は、
				//選択のクリックだけで選択できるようにしなくてはならないので
				//３つの変更をする。（クリックでOKが押されたことにする）
				if (Pickup)
				{
					// Pickup only applies with check boxes. With the handler unhooked, selection
					// no longer clears the explanation label or touches OK, and the dialog is
					// closed through the relabeled cancel button.
					_lv.SelectedIndexChanged -= new System.EventHandler(this._lv_SelectedIndexChanged);
					this.Controls.Remove(this._btnOK);
					_btnCancel.Text = "閉じる";
				}
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._lbDistinctionCode = new System.Windows.Forms.ListBox();
			this._lv = new System.Windows.Forms.ListView();
			this._chCodeNumber = new System.Windows.Forms.ColumnHeader();
			this._chBaseName = new System.Windows.Forms.ColumnHeader();
			this._chScore = new System.Windows.Forms.ColumnHeader();
			this._chExtraScore = new System.Windows.Forms.ColumnHeader();
			this._tb = new System.Windows.Forms.TextBox();
			this._btnFindNext = new System.Windows.Forms.Button();
			this._la = new System.Windows.Forms.Label();
			this._l = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(607, 485);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(78, 28);
			this._btnCancel.TabIndex = 7;
			this._btnCancel.Text = "キャンセル";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Enabled = false;
			this._btnOK.Location = new System.Drawing.Point(523, 485);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(78, 28);
			this._btnOK.TabIndex = 6;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			// 
			// _lbDistinctionCode
			// 
			this._lbDistinctionCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this._lbDistinctionCode.FormattingEnabled = true;
			this._lbDistinctionCode.ItemHeight = 18;
			this._lbDistinctionCode.Location = new System.Drawing.Point(12, 44);
			this._lbDistinctionCode.Name = "_lbDistinctionCode";
			this._lbDistinctionCode.Size = new System.Drawing.Size(149, 418);
			this._lbDistinctionCode.TabIndex = 3;
			this._lbDistinctionCode.SelectedIndexChanged += new System.EventHandler(this._lbDistinctionCode_SelectedIndexChanged);
			// 
			// _lv
			// 
			this._lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this._chCodeNumber,
			this._chBaseName,
			this._chScore,
			this._chExtraScore});
			this._lv.FullRowSelect = true;
			this._lv.HideSelection = false;
			this._lv.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._lv.Location = new System.Drawing.Point(172, 44);
			this._lv.MultiSelect = false;
			this._lv.Name = "_lv";
			this._lv.Size = new System.Drawing.Size(517, 311);
			this._lv.TabIndex = 4;
			this._lv.UseCompatibleStateImageBehavior = false;
			this._lv.View = System.Windows.Forms.View.Details;
			this._lv.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._lv_ItemChecked);
			this._lv.SelectedIndexChanged += new System.EventHandler(this._lv_SelectedIndexChanged);
			// 
			// _chCodeNumber
			// 
			this._chCodeNumber.Text = "コード番号";
			this._chCodeNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._chCodeNumber.Width = 76;
			// 
			// _chBaseName
			// 
			this._chBaseName.Text = "名称";
			this._chBaseName.Width = 205;
			// 
			// _chScore
			// 
			this._chScore.Text = "点数";
			this._chScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _chExtraScore
			// 
			this._chExtraScore.Text = "50/100加算";
			this._chExtraScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._chExtraScore.Width = 80;
			// 
			// _tb
			// 
			this._tb.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tb.Location = new System.Drawing.Point(172, 12);
			this._tb.Name = "_tb";
			this._tb.Size = new System.Drawing.Size(422, 25);
			this._tb.TabIndex = 1;
			this.toolTip1.SetToolTip(this._tb, "処置名に含まれる文字の一部や点数から検索する事ができます");
			// 
			// _btnFindNext
			// 
			this._btnFindNext.AutoSize = true;
			this._btnFindNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFindNext.Location = new System.Drawing.Point(600, 12);
			this._btnFindNext.Name = "_btnFindNext";
			this._btnFindNext.Size = new System.Drawing.Size(89, 27);
			this._btnFindNext.TabIndex = 2;
			this._btnFindNext.Text = "検索(&F)";
			this.toolTip1.SetToolTip(this._btnFindNext, "処置名に含まれる文字の一部や点数から検索する事ができます");
			this._btnFindNext.Click += new System.EventHandler(this._btnFindNext_Click);
			// 
			// _la
			// 
			this._la.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._la.BackColor = System.Drawing.SystemColors.Info;
			this._la.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._la.Location = new System.Drawing.Point(172, 366);
			this._la.Name = "_la";
			this._la.Size = new System.Drawing.Size(517, 96);
			this._la.TabIndex = 5;
			// 
			// _l
			// 
			this._l.AutoSize = true;
			this._l.Location = new System.Drawing.Point(21, 16);
			this._l.Name = "_l";
			this._l.Size = new System.Drawing.Size(145, 18);
			this._l.TabIndex = 0;
			this._l.Text = "検索する文字または点数:";
			this.toolTip1.SetToolTip(this._l, "処置名に含まれる文字の一部や点数から検索する事ができます");
			// 
			// TreatmentViewForm
			// 
			this.AcceptButton = this._btnFindNext;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(697, 525);
			this.Controls.Add(this._l);
			this.Controls.Add(this._la);
			this.Controls.Add(this._tb);
			this.Controls.Add(this._btnFindNext);
			this.Controls.Add(this._lv);
			this.Controls.Add(this._lbDistinctionCode);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TreatmentViewForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "処置選択";
			this.ResumeLayout(false);
			this.PerformLayout();
		}


		#region インスタンスプロパティ

        public TreatmentItem SelectedTreatmentItem
        {
            get
            {
                // Returns the row's item only when exactly one row is selected; otherwise it
                // returns null.
                if (_lv.SelectedIndices.Count == 1 && _lv.SelectedIndices[0] >= 0)
                {
                    return (_lv.SelectedItems[0].Tag as TreatmentItem);
                }
                return null;
            }
        }

		public List<TreatmentItem> SelectedTreatmentItemList
		{
			get
			{
				List<TreatmentItem> lit = new List<TreatmentItem>();
				foreach (ListViewItem lvi in _lv.CheckedItems)
				{
					lit.Add(lvi.Tag as TreatmentItem);
				}
				return lit;
			}
		}

		public int[] SelectedTreatmentItems
		{
			get
			{
				// Codes follow the order of CheckedItems, which is the order of the rows in the
				// list.
				int[] codes = new int[_lv.CheckedItems.Count];
				for (int i = 0; i < codes.Length; i++)
				{
					codes[i] = (_lv.CheckedItems[i].Tag as TreatmentItem).CodeNumber;
				}
				return codes;
			}
		}


		#endregion

		#region Overrideメソッド

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ArrayList al = MasterBase.Master.Treatment.GetList();
			foreach (TreatmentItem ti in al)
			{
				// Items without a receipt group, or disabled items, get no group, so they can only
				// appear through a search.
				if ("" == ti.ReceiptGroup || ti.Disabled){ continue;}

				ViewData vd = null;
				foreach (ViewData lvd in _views)
				{
					if (lvd.ReceiptGroup == ti.ReceiptGroup)
					{
						vd = lvd;
						break;
					}
				}
				if (null == vd)
				{
					vd = new ViewData(ti.ReceiptGroup);
					_views.Add(vd);
				}
				vd.Lists.Add(ti);
			}
			foreach (ViewData vd in _views)
			{
				vd.Lists.Sort(new TreatmentItemComp());
				_lbDistinctionCode.Items.Add(vd.ReceiptGroup);
			}
			_lbDistinctionCode.Items.Add("[検索結果]");
		}
		#endregion

		#region privateメソッド

		private ListViewItem FillListViewItem(TreatmentItem ti)
		{
			// The columns are the code, the base name at the form's date, the plain score and the
			// infant-added score. Tag keeps the item for the selection properties.
			ListViewItem lvi = new ListViewItem()
			{

				Text = ti.CodeNumber.ToString(),
				SubItems =
				{
					MasterBase.Master.Treatment.GetBaseName(_dt, ti.CodeNumber),
					ti.GetScore(_dt, AdditionalType.None).ToString(),
					ti.GetScore(_dt, AdditionalType.Infant).ToString()
				},
				Tag = ti
			}; 
			return lvi;
		}

		private void _lbDistinctionCode_SelectedIndexChanged(object sender, EventArgs e)
		{
			_lv.Items.Clear();
			_la.Text = "";
			_btnOK.Enabled = false;
			// Detached during the refill, so rows cleared or added here do not reach the handler
			// or the public ItemChecked event.
			_lv.ItemChecked -= new ItemCheckedEventHandler(this._lv_ItemChecked);
			if (_lbDistinctionCode.SelectedIndex >= 0)
			{
				_lv.BeginUpdate();
				ViewData vd;
				if (_lbDistinctionCode.SelectedIndex == _lbDistinctionCode.Items.Count - 1)
				{
					vd = _vdFind;
				}
				else
				{
					vd = _views[_lbDistinctionCode.SelectedIndex];
				}
				foreach (TreatmentItem ti in vd.Lists)
				{
					_lv.Items.Add(FillListViewItem(ti));
				}
				_lv.EndUpdate();
			}
			_lv.ItemChecked += new ItemCheckedEventHandler(this._lv_ItemChecked);
		}

		private void _lv_SelectedIndexChanged(object sender, EventArgs e)
		{
			_la.Text = "";
			if (_lv.CheckBoxes)
			{
				if (_btnOK.Visible)
				{
					_btnOK.Enabled = _lv.CheckedItems.Count > 0;
				}
			}
			else
			{
				// In single-select mode, OK needs exactly one selected row; that row's explanation
				// is then shown below.
				_btnOK.Enabled = _lv.SelectedIndices.Count == 1 && _lv.SelectedIndices[0] >= 0;
			}
			if (_btnOK.Enabled && !_lv.CheckBoxes)
			{
				_la.Text = (_lv.SelectedItems[0].Tag as TreatmentItem).Explanation;
			}
		}

		private void _btnFindNext_Click(object sender, EventArgs e)
		{
			_vdFind.Lists.Clear();
			// Resetting to -1 clears the view. It also makes the later assignment of the last
			// index a real change, so the refill runs even when search results were already
			// selected.
			_lbDistinctionCode.SelectedIndex = -1;
			_btnOK.Enabled = false;
			ArrayList al = MasterBase.Master.Treatment.GetList();
			// Text that is not a number, such as "abc", leaves score at -1. "30" also matches
			// items scoring 30 with or without the infant addition.
			int score = -1;
			try
			{
				score = int.Parse(_tb.Text);
			}
			catch
			{
			}
			foreach (TreatmentItem ti in al)
			{
				// Unlike OnLoad, this search also includes items with an empty ReceiptGroup.
				if (!ti.Disabled &&
					(Util.Contain(MasterBase.Master.Treatment.GetBaseName(_dt, ti.CodeNumber), _tb.Text)
					|| ti.GetScore(_dt, AdditionalType.None) == score
					|| ti.GetScore(_dt, AdditionalType.Infant) == score))
				{
					_vdFind.Lists.Add(ti);
				}
			}
			_lbDistinctionCode.SelectedIndex = _lbDistinctionCode.Items.Count - 1;
		}

		private void _lv_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// With check boxes, OK follows whether any row is checked.
			if (_lv.CheckBoxes && _btnOK.Visible)
			{
				_btnOK.Enabled = _lv.CheckedItems.Count > 0;
			}
			if (ItemChecked != null)
			{
				ItemChecked(sender, e);
			}
		}
		#endregion
	}
}
