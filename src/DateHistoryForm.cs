/*
 * Shows the dates of a caller-supplied ArrayList in a list box, one short-date line per entry, and
 * lets the user delete the selected entry after a Yes/No confirmation. Deleting removes the same
 * index from both the list box and the ArrayList, so the caller's list is changed in place.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa {
	/// <summary>
	/// DateHistoryForm の概要の説明です。
	/// </summary>
	public class DateHistoryForm : StandardForm {
		private System.Windows.Forms.Button _btnClose;
		private System.Windows.Forms.ListBox _lb;
		private System.Windows.Forms.Button _btnDelete;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// This is the caller's own list. Its entries must be DateTime for the constructor's
		/// foreach, and they stay index-aligned with _lb.Items.
		/// </summary>
		private ArrayList _al;

		public DateHistoryForm(ArrayList al) {
			InitializeComponent();
			_al = al;
			foreach(DateTime dt in _al) {
				_lb.Items.Add(Util.DateStringFromObject(dt, "d"));
			}
		}
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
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
		private void InitializeComponent() {
			this._btnClose = new System.Windows.Forms.Button();
			this._lb = new System.Windows.Forms.ListBox();
			this._btnDelete = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _btnClose
			// 
			this._btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this._btnClose.AutoSize = true;
			this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnClose.Location = new System.Drawing.Point(200, 164);
			this._btnClose.Name = "_btnClose";
			this._btnClose.Size = new System.Drawing.Size(75, 27);
			this._btnClose.TabIndex = 2;
			this._btnClose.Text = "閉じる";
			// 
			// _lb
			// 
			this._lb.ItemHeight = 18;
			this._lb.Location = new System.Drawing.Point(8, 8);
			this._lb.Name = "_lb";
			this._lb.Size = new System.Drawing.Size(176, 184);
			this._lb.TabIndex = 0;
            this._lb.SelectedIndexChanged += new System.EventHandler(this._lb_SelectedIndexChanged);
			// 
			// _btnDelete
			// 
			this._btnDelete.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this._btnDelete.AutoSize = true;
			this._btnDelete.Enabled = false;
			this._btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDelete.Location = new System.Drawing.Point(198, 8);
			this._btnDelete.Name = "_btnDelete";
			this._btnDelete.Size = new System.Drawing.Size(77, 27);
			this._btnDelete.TabIndex = 1;
			this._btnDelete.Text = "削除(&D)...";
			this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
			// 
			// DateHistoryForm
			// 
			this.AcceptButton = this._btnClose;
			this.CancelButton = this._btnClose;
			this.ClientSize = new System.Drawing.Size(282, 200);
			this.Controls.Add(this._btnDelete);
			this.Controls.Add(this._lb);
			this.Controls.Add(this._btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DateHistoryForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "日付履歴";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void _btnDelete_Click(object sender, System.EventArgs e) {
			if(_lb.SelectedIndex >= 0) {
				string str = _lb.SelectedItem.ToString();
				if(DialogResult.Yes == MessageBox.Show(str + " を永久に削除します。この操作は取り消せません。削除してよろしいですか？",
					Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)) {
					// The ArrayList is trimmed first because removing the list box item changes
					// SelectedIndex before the second call reads it.
					_al.RemoveAt(_lb.SelectedIndex);
					_lb.Items.RemoveAt(_lb.SelectedIndex);
				}
			}
		}

		private void _lb_SelectedIndexChanged(object sender, System.EventArgs e) {
			_btnDelete.Enabled = _lb.SelectedIndex >= 0;
		}
	}
}
