/*
 * Lets the user pick one entry of a SymbolInfoCollection. OnLoad adds one row per entry in
 * collection order, so SelectedIndex, read after the dialog closes, is an index into that same
 * collection. OK, Enter or a double-click on a row closes it with DialogResult.OK, and Cancel or
 * Escape closes it with Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 保険者番号に複数の記号があるときに一つを選びます。AddressForm が保険者の住所を選ぶのと
	/// 同じ形です。記号を使わない保険者の行は「(記号なし)」です。
	/// </summary>
	public class SymbolForm : StandardForm
	{
		public int SelectedIndex
		{
			get
			{
				// -1 when no row is selected, which the caller takes as no choice. MultiSelect is
				// off, so there is at most one.
				return (_lv.SelectedIndices.Count > 0) ? _lv.SelectedIndices[0] : -1;
			}
		}
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.ListView _lv;
		private System.Windows.Forms.ColumnHeader _chSymbol;
		private SymbolInfoCollection _sis;

		public SymbolForm(SymbolInfoCollection sis)
		{
			InitializeComponent();
			// Rows are built from this collection only in OnLoad, when the form is first shown.
			_sis = sis;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SetList();
		}

		private void SetList()
		{
			bool bFirst = true;
			foreach (SymbolInfo si in _sis)
			{
				ListViewItem lvi = new ListViewItem(si.Exist ? si.Text : "(記号なし)");
				// The first row starts selected so OK or Enter works right away.
				lvi.Selected = bFirst;
				lvi.Focused = bFirst;
				bFirst = false;
				_lv.Items.Add(lvi);
			}
		}

		private void InitializeComponent()
		{
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._lv = new System.Windows.Forms.ListView();
			this._chSymbol = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(174, 270);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 2;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(93, 270);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 1;
			this._btnOK.Text = "OK";
			// 
			// _lv
			// 
			this._lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this._chSymbol});
			this._lv.FullRowSelect = true;
			this._lv.HideSelection = false;
			this._lv.Location = new System.Drawing.Point(8, 16);
			this._lv.MultiSelect = false;
			this._lv.Name = "_lv";
			this._lv.Size = new System.Drawing.Size(248, 248);
			this._lv.TabIndex = 0;
			this._lv.UseCompatibleStateImageBehavior = false;
			this._lv.View = System.Windows.Forms.View.Details;
			this._lv.DoubleClick += delegate { if (this._lv.SelectedIndices.Count == 1) this.DialogResult = DialogResult.OK; };
			// 
			// _chSymbol
			// 
			this._chSymbol.Text = "記号";
			this._chSymbol.Width = 220;
			// 
			// SymbolForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(264, 304);
			this.Controls.Add(this._lv);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SymbolForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "記号選択";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
