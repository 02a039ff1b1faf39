/*
 * Shows a dialog that lists each entry of an AddressInfoCollection as a row with name, address and
 * phone, plus OK and Cancel buttons that set the dialog result. Rows are filled when the form
 * loads, and the caller reads SelectedIndex after the dialog closes to learn which row was chosen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class AddressForm : StandardForm
	{
		/// <summary>
		/// SetList adds rows in the collection's enumeration order, so this index is also the
		/// chosen entry's position in the collection passed to the constructor.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				// -1 when no row is selected. MultiSelect is off, so there is at most one.
				return (_lv.SelectedIndices.Count > 0) ? _lv.SelectedIndices[0] : -1;
			}
		}
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.ListView _lv;
		
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ColumnHeader _chName;
		private System.Windows.Forms.ColumnHeader _chAddress;
		private System.Windows.Forms.ColumnHeader _chPhone;
		private AddressInfoCollection _ais;

		public AddressForm(AddressInfoCollection ais)
		{
            InitializeComponent();
            _ais = ais;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			SetList();
		}

		private void SetList()
		{
			bool bFirst = true;
			foreach (AddressInfo ai in _ais)
			{
				ListViewItem lvi = new ListViewItem(new string[] {ai.Name, ai.Address, ai.Phone});
				// Pre-selecting the first row means pressing OK at once yields index 0; an empty
				// collection leaves SelectedIndex at -1.
				if (bFirst)
				{
					lvi.Selected = true;
					lvi.Focused = true;
					bFirst = false;
				}
				else
				{
					lvi.Selected = false;
					lvi.Focused = false;
				}

				_lv.Items.Add(lvi);
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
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

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
        private void InitializeComponent() {
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._lv = new System.Windows.Forms.ListView();
            this._chName = new System.Windows.Forms.ColumnHeader();
            this._chAddress = new System.Windows.Forms.ColumnHeader();
            this._chPhone = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(454, 334);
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
            this._btnOK.Location = new System.Drawing.Point(373, 334);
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
            this._chName,
            this._chAddress,
            this._chPhone});
            this._lv.FullRowSelect = true;
            this._lv.HideSelection = false;
            this._lv.Location = new System.Drawing.Point(8, 16);
            this._lv.MultiSelect = false;
            this._lv.Name = "_lv";
            this._lv.Size = new System.Drawing.Size(528, 312);
            this._lv.TabIndex = 0;
            this._lv.UseCompatibleStateImageBehavior = false;
            this._lv.View = System.Windows.Forms.View.Details;
            // 
            // _chName
            // 
            this._chName.Text = "名称";
            this._chName.Width = 100;
            // 
            // _chAddress
            // 
            this._chAddress.Text = "住所";
            this._chAddress.Width = 200;
            // 
            // _chPhone
            // 
            this._chPhone.Text = "電話番号";
            this._chPhone.Width = 200;
            // 
            // AddressForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(544, 368);
            this.Controls.Add(this._lv);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddressForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "保険者選択";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
