/*
 * A modal dialog that asks for a date and a copy flag. Callers read Date and CopyAll after the OK
 * or Cancel button closes it through its DialogResult.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class AddInsuranceCertificateForm : StandardForm
	{
		private System.Windows.Forms.GroupBox _gb;
		private EraInput _ei;
		private System.Windows.Forms.CheckBox _cb;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.ComponentModel.IContainer components = null;

		public System.DateTime Date
		{
			get
			{
				return _ei.Date;
			}
		}

		public bool CopyAll
		{
			get
			{
				return _cb.Checked;
			}
		}

		public AddInsuranceCertificateForm()
		{
			InitializeComponent();

			_ei.Date = Global.Today;
		}

		/// <summary>
		/// Chains to the parameterless constructor first so the controls exist, then replaces the
		/// default date. Hiding the check box leaves it unchecked, so CopyAll reads false.
		/// </summary>
		public AddInsuranceCertificateForm(System.DateTime dt)
			: this()
		{
			_ei.Date = dt;
			_cb.Visible = false;
		}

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
			this._gb = new System.Windows.Forms.GroupBox();
			this._ei = new GarreRen.AllaRa.EraInput();
			this._cb = new System.Windows.Forms.CheckBox();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._gb.SuspendLayout();
			this.SuspendLayout();
			// 
			// _gb
			// 
			this._gb.Controls.Add(this._ei);
			this._gb.Location = new System.Drawing.Point(8, 8);
			this._gb.Name = "_gb";
			this._gb.Size = new System.Drawing.Size(282, 56);
			this._gb.TabIndex = 0;
			this._gb.TabStop = false;
			this._gb.Text = "新しい保険証の開始日(&D)";
			// 
			// _ei
			// 
			this._ei.AllowChangeEra = true;
			this._ei.Date = new System.DateTime(0L);
			this._ei.DefaultEra = GarreRen.AllaRa.EraInput.Era.Heisei;
			this._ei.IsYearMonthDay = true;
			this._ei.Location = new System.Drawing.Point(16, 24);
			this._ei.Name = "_ei";
			this._ei.ShowBorder = true;
			this._ei.Size = new System.Drawing.Size(218, 26);
			this._ei.TabIndex = 0;
			// 
			// _cb
			// 
			this._cb.AutoSize = true;
			this._cb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cb.Location = new System.Drawing.Point(8, 72);
			this._cb.Name = "_cb";
			this._cb.Size = new System.Drawing.Size(171, 23);
			this._cb.TabIndex = 1;
			this._cb.Text = "保険情報もコピーする(&C)";
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(208, 101);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 3;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(127, 101);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "OK";
			// 
			// AddInsuranceCertificateForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(297, 131);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._cb);
			this.Controls.Add(this._gb);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddInsuranceCertificateForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "保険証の追加";
			this._gb.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
