/*
 * Lets the user choose which candidate groups of medicine records to register as combined entries.
 * OnLoad turns each group passed to the constructor into a checkable MixedDrugItem in the
 * scrolling panel. After OK, the caller reads CheckedItems. Per the form's texts, Cancel means
 * single-item registration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace GarreRen.AllaRa {
	public class MixDrugForm : StandardForm {
		private System.Windows.Forms.Panel _pa;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _la;
		private System.Windows.Forms.ToolTip toolTip1;

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null))	{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._pa = new System.Windows.Forms.Panel();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._la = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// _pa
			// 
			this._pa.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this._pa.AutoScroll = true;
			this._pa.BackColor = System.Drawing.SystemColors.Window;
			this._pa.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pa.Location = new System.Drawing.Point(8, 40);
			this._pa.Name = "_pa";
			this._pa.Size = new System.Drawing.Size(592, 313);
			this._pa.TabIndex = 1;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(518, 365);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 3;
			this._btnCancel.Text = "キャンセル";
			this.toolTip1.SetToolTip(this._btnCancel, "キャンセルボタンをクリックすると単剤算定になります。");
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(437, 365);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "OK";
			this.toolTip1.SetToolTip(this._btnOK, "合剤として登録するには OK ボタンをクリックしてください。");
			// 
			// _la
			// 
			this._la.AutoSize = true;
			this._la.Location = new System.Drawing.Point(5, 9);
			this._la.Name = "_la";
			this._la.Size = new System.Drawing.Size(512, 18);
			this._la.TabIndex = 0;
			this._la.Text = "合剤を選択して下さい。単剤として登録するにはキャンセルボタンをクリックしてください。";
			this._la.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MixDrugForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(608, 404);
			this.Controls.Add(this._la);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._pa);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MixDrugForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "合剤の設定";
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		public MixDrugForm(List<MedicineRecordBaseCollection> al, DateTime dt) {
			this.InitializeComponent();
			this._al = al;
			this._dt = dt;
		}

		List<MedicineRecordBaseCollection> _al;
		DateTime _dt;
		public List<MedicineRecordBaseCollection> CheckedItems {
			get {
				List<MedicineRecordBaseCollection> a = new List<MedicineRecordBaseCollection>();
				// OnLoad adds in reverse, so panel index i holds al[Count-1-i]. Walking from the
				// end therefore returns checked groups in the constructor list's order, each
				// wrapped in a new collection.
				for (int i = this._pa.Controls.Count - 1; i >= 0; i--) {
					MixedDrugItem mdi = (MixedDrugItem)this._pa.Controls[i];
					if (mdi.Checked) {
						a.Add(new MedicineRecordBaseCollection(mdi.MedicineRecordBaseList));
					}
				}
				return a;
			}
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			for (int i = this._al.Count - 1; i >= 0; i--) {
				MedicineRecordBaseCollection mrbs = this._al[i];
				MixedDrugItem mdi = new MixedDrugItem(mrbs, this._dt);
				mdi.Dock = System.Windows.Forms.DockStyle.Top;
				this._pa.Controls.Add(mdi);
			}
		}
	}
}
