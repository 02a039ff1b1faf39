using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa {
	public partial class EditReasonForm {
		#region Dispose()
		
		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		

		#region InitializeComponent()
		
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._rbNone = new System.Windows.Forms.RadioButton();
			this._rbInWork = new System.Windows.Forms.RadioButton();
			this._rbShip = new System.Windows.Forms.RadioButton();
			this._rbCommute = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(92, 128);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(78, 28);
			this._btnCancel.TabIndex = 5;
			this._btnCancel.Text = "キャンセル";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(8, 128);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(78, 28);
			this._btnOK.TabIndex = 4;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			// 
			// _rbNone
			// 
			this._rbNone.AutoSize = true;
			this._rbNone.Checked = true;
			this._rbNone.Location = new System.Drawing.Point(13, 13);
			this._rbNone.Name = "_rbNone";
			this._rbNone.Size = new System.Drawing.Size(69, 22);
			this._rbNone.TabIndex = 0;
			this._rbNone.TabStop = true;
			this._rbNone.Text = "なし(&N)";
			this._rbNone.UseVisualStyleBackColor = true;
			// 
			// _rbInWork
			// 
			this._rbInWork.AutoSize = true;
			this._rbInWork.Location = new System.Drawing.Point(12, 41);
			this._rbInWork.Name = "_rbInWork";
			this._rbInWork.Size = new System.Drawing.Size(84, 22);
			this._rbInWork.TabIndex = 1;
			this._rbInWork.Text = "職務上(&W)";
			this._rbInWork.UseVisualStyleBackColor = true;
			// 
			// _rbShip
			// 
			this._rbShip.AutoSize = true;
			this._rbShip.Location = new System.Drawing.Point(12, 69);
			this._rbShip.Name = "_rbShip";
			this._rbShip.Size = new System.Drawing.Size(128, 22);
			this._rbShip.TabIndex = 2;
			this._rbShip.Text = "下船後３月以内(&S)";
			this._rbShip.UseVisualStyleBackColor = true;
			// 
			// _rbCommute
			// 
			this._rbCommute.AutoSize = true;
			this._rbCommute.Location = new System.Drawing.Point(12, 97);
			this._rbCommute.Name = "_rbCommute";
			this._rbCommute.Size = new System.Drawing.Size(92, 22);
			this._rbCommute.TabIndex = 3;
			this._rbCommute.Text = "通勤災害(&C)";
			this._rbCommute.UseVisualStyleBackColor = true;
			// 
			// EditReasonForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(179, 163);
			this.Controls.Add(this._rbCommute);
			this.Controls.Add(this._rbShip);
			this.Controls.Add(this._rbInWork);
			this.Controls.Add(this._rbNone);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditReasonForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "職務上の事由設定";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.RadioButton _rbNone;
		private System.Windows.Forms.RadioButton _rbInWork;
		private System.Windows.Forms.RadioButton _rbShip;
		private System.Windows.Forms.RadioButton _rbCommute;
	}
}
