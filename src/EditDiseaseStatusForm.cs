/*
 * A small fixed dialog for picking one of four outcome values with radio buttons. The caller
 * passes the current value to the constructor and reads the DiseaseStatus property after OK, which
 * maps the checked button back to the enum.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// EditDiseaseStatusForm の概要の説明です。
	/// </summary>
	public class EditDiseaseStatusForm : StandardForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.RadioButton _rbNone;
		private System.Windows.Forms.RadioButton _rbCured;
		private System.Windows.Forms.RadioButton _rbDeath;
		private System.Windows.Forms.RadioButton _rbAbort;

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

		private void InitializeComponent()
		{
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._rbNone = new System.Windows.Forms.RadioButton();
			this._rbCured = new System.Windows.Forms.RadioButton();
			this._rbDeath = new System.Windows.Forms.RadioButton();
			this._rbAbort = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(97, 134);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(78, 28);
			this._btnCancel.TabIndex = 5;
			this._btnCancel.Text = "キャンセル";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(13, 134);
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
			// _rbCured
			// 
			this._rbCured.AutoSize = true;
			this._rbCured.Location = new System.Drawing.Point(13, 41);
			this._rbCured.Name = "_rbCured";
			this._rbCured.Size = new System.Drawing.Size(68, 22);
			this._rbCured.TabIndex = 1;
			this._rbCured.TabStop = true;
			this._rbCured.Text = "治癒(&C)";
			this._rbCured.UseVisualStyleBackColor = true;
			// 
			// _rbDeath
			// 
			this._rbDeath.AutoSize = true;
			this._rbDeath.Location = new System.Drawing.Point(13, 69);
			this._rbDeath.Name = "_rbDeath";
			this._rbDeath.Size = new System.Drawing.Size(69, 22);
			this._rbDeath.TabIndex = 2;
			this._rbDeath.TabStop = true;
			this._rbDeath.Text = "死亡(&D)";
			this._rbDeath.UseVisualStyleBackColor = true;
			// 
			// _rbAbort
			// 
			this._rbAbort.AutoSize = true;
			this._rbAbort.Location = new System.Drawing.Point(12, 97);
			this._rbAbort.Name = "_rbAbort";
			this._rbAbort.Size = new System.Drawing.Size(68, 22);
			this._rbAbort.TabIndex = 3;
			this._rbAbort.TabStop = true;
			this._rbAbort.Text = "中止(&A)";
			this._rbAbort.UseVisualStyleBackColor = true;
			// 
			// EditDiseaseStatusForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(187, 169);
			this.Controls.Add(this._rbAbort);
			this.Controls.Add(this._rbDeath);
			this.Controls.Add(this._rbCured);
			this.Controls.Add(this._rbNone);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditDiseaseStatusForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "転帰設定";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public GarreRen.AllaRa.DiseaseStatus DiseaseStatus
		{
			get
			{
				// Abort, Cured and Death are tested in turn, and anything else falls through to
				// None.
				if (_rbAbort.Checked)
				{
					return GarreRen.AllaRa.DiseaseStatus.Abort;
				}
				else if (_rbCured.Checked)
				{
					return GarreRen.AllaRa.DiseaseStatus.Cured;
				}
				else if (_rbDeath.Checked)
				{
					return GarreRen.AllaRa.DiseaseStatus.Death;
				}
				return GarreRen.AllaRa.DiseaseStatus.None;
			}
			set
			{
				switch (value)
				{
					case GarreRen.AllaRa.DiseaseStatus.Abort:
						_rbAbort.Checked = true;
						break;
					case GarreRen.AllaRa.DiseaseStatus.Cured:
						_rbCured.Checked = true;
						break;
					case GarreRen.AllaRa.DiseaseStatus.Death:
						_rbDeath.Checked = true;
						break;
					// None, and any enum value without its own button, both select the None
					// button.
					default:
						_rbNone.Checked = true;
						break;
				}
			}
		}

		public EditDiseaseStatusForm(GarreRen.AllaRa.DiseaseStatus ds)
		{
			InitializeComponent();
			// This must run after InitializeComponent because the setter needs the buttons to
			// exist. It replaces the designer's default check on None.
			this.DiseaseStatus = ds;
		}
	}
}
