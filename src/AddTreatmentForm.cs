/*
 * Dialog for picking MasterInfo items from a checked list. A search narrows the list to matching
 * items and Reset restores the full set. Both rebuild the list box from the array given to the
 * constructor. The caller reads the checked items after OK.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;



namespace GarreRen.AllaRa
{
	/// <summary>
	///     AddTreatmentForm の概要の説明です。
	/// </summary>
	public class AddTreatmentForm : StandardForm
	{
		private System.Windows.Forms.CheckedListBox _lb;
		private System.Windows.Forms.Label _la;
		private System.Windows.Forms.Button _btnCancel;
		private Button _btnOK;
		private Button _btnFind;
		private Button _btnReset;

		/// <summary>
		///     必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The full item array; Find searches it and Reset reloads it, so filtering never loses
		/// items.
		/// </summary>
		private object[] _objOriginal;

		public AddTreatmentForm(object[] objs)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			_lb.Items.AddRange(objs);
			_objOriginal = objs;
		}

		public ArrayList CheckedItems
		{
			get
			{
				var al = new ArrayList();

				// Every checked item is cast to MasterInfo, so the passed array must hold only
				// MasterInfo objects.
				foreach (MasterInfo mi in _lb.CheckedItems)
				{
					al.Add(mi);
				}

				return al;
			}
		}

		/// <summary>
		///     使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		/// <summary>
		///		デザイナ サポートに必要なメソッドです。このメソッド内容を
		///		コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this._lb = new System.Windows.Forms.CheckedListBox();
			this._la = new System.Windows.Forms.Label();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnFind = new System.Windows.Forms.Button();
			this._btnReset = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _lb
			// 
			this._lb.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
																	   | System.Windows.Forms.AnchorStyles.Left)
																	  | System.Windows.Forms.AnchorStyles.Right)));
			this._lb.Location = new System.Drawing.Point(8, 39);
			this._lb.Name = "_lb";
			this._lb.Size = new System.Drawing.Size(368, 264);
			this._lb.TabIndex = 1;
			// 
			// _la
			// 
			this._la.AutoSize = true;
			this._la.Location = new System.Drawing.Point(5, 9);
			this._la.Name = "_la";
			this._la.Size = new System.Drawing.Size(79, 18);
			this._la.TabIndex = 0;
			this._la.Text = "処置一覧(&T):";
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(294, 312);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 5;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(213, 312);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 4;
			this._btnOK.Text = "OK";
			// 
			// _btnFind
			// 
			this._btnFind.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._btnFind.AutoSize = true;
			this._btnFind.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFind.Location = new System.Drawing.Point(8, 312);
			this._btnFind.Name = "_btnFind";
			this._btnFind.Size = new System.Drawing.Size(75, 27);
			this._btnFind.TabIndex = 2;
			this._btnFind.Text = "検索(&F)...";
			this._btnFind.Click += this._btnFind_Click;
			// 
			// _btnReset
			// 
			this._btnReset.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._btnReset.AutoSize = true;
			this._btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnReset.Location = new System.Drawing.Point(89, 312);
			this._btnReset.Name = "_btnReset";
			this._btnReset.Size = new System.Drawing.Size(88, 27);
			this._btnReset.TabIndex = 3;
			this._btnReset.Text = "リセット(&R)";
			this._btnReset.Click += this._btnReset_Click;
			// 
			// AddTreatmentForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 346);
			this.Controls.Add(this._btnReset);
			this.Controls.Add(this._btnFind);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._la);
			this.Controls.Add(this._lb);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddTreatmentForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "処置の選択";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#region イベントハンドラ

		private void _btnFind_Click(object sender, EventArgs e)
		{
			var fd = new FindForm();
			// A cancelled dialog or an empty search text leaves the list unchanged.
			if (DialogResult.OK == fd.ShowDialog()
				&& "" != fd.Target)
			{
				// Clearing the list drops any check marks, so items checked before a search are
				// not returned unless re-checked.
				this._lb.Items.Clear();
				// The search text and each item text get the same StrConv conversion to upper
				// case, narrow width and katakana, so full-width "ＡＢ" matches half-width "ab" and
				// hiragana matches katakana.
				string strT = Microsoft.VisualBasic.Strings.StrConv(fd.Target, Microsoft.VisualBasic.VbStrConv.Uppercase | Microsoft.VisualBasic.VbStrConv.Narrow | Microsoft.VisualBasic.VbStrConv.Katakana, 1041);
				foreach (MasterInfo mi in this._objOriginal)
				{
					string strT2 = Microsoft.VisualBasic.Strings.StrConv(mi.Text, Microsoft.VisualBasic.VbStrConv.Uppercase | Microsoft.VisualBasic.VbStrConv.Narrow | Microsoft.VisualBasic.VbStrConv.Katakana, 1041);
					if (strT2.IndexOf(strT) >= 0)
					{
						this._lb.Items.Add(mi);
					}
				}
			}
		}

		private void _btnReset_Click(object sender, EventArgs e)
		{
			this._lb.Items.Clear();
			// Restores every original item, each one unchecked.
			this._lb.Items.AddRange(this._objOriginal);
		}

		#endregion
	}
}
