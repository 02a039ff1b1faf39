/*
 * Dialog that shows the passed objects as a checked list; after OK, the caller reads the checked
 * ones back through CheckedItems.
 */
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	///     AddDiseaseForm の概要の説明です。
	/// </summary>
	public class AddDiseaseForm : StandardForm
	{
		private System.Windows.Forms.CheckedListBox _lb;
		private System.Windows.Forms.Label _la;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;

		/// <summary>
		///     必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AddDiseaseForm(object[] objs)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Items are added unchanged, so each list row shows its object's ToString text.
			this._lb.Items.AddRange(objs);
		}

		public ArrayList CheckedItems
		{
			get
			{
				// Each call builds a new ArrayList, so changing the result does not touch the list
				// box.
				var al = new ArrayList();

				al.AddRange(this._lb.CheckedItems);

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
			this.SuspendLayout();
			// 
			// _lb
			// 
			this._lb.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
																	   | System.Windows.Forms.AnchorStyles.Left)
																	  | System.Windows.Forms.AnchorStyles.Right)));
			this._lb.Location = new System.Drawing.Point(8, 40);
			this._lb.Name = "_lb";
			this._lb.Size = new System.Drawing.Size(384, 204);
			this._lb.TabIndex = 1;
			// 
			// _la
			// 
			this._la.AutoSize = true;
			this._la.Location = new System.Drawing.Point(8, 8);
			this._la.Name = "_la";
			this._la.Size = new System.Drawing.Size(92, 18);
			this._la.TabIndex = 0;
			this._la.Text = "傷病名一覧(&D):";
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(310, 252);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 3;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(229, 252);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "OK";
			// 
			// AddDiseaseForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 286);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._la);
			this.Controls.Add(this._lb);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddDiseaseForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "傷病名の選択";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
