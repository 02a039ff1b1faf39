/*
 * Lets the user choose between two treatment items, codes 209 and 208, and decide whether to add a
 * third item tied to infants, for a given treatment date. The constructor labels each control with
 * that item's base name and score for the date, taken from the treatment master. Callers read the
 * choice back through CodeNumber and Infant.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace GarreRen.AllaRa
{
	/// <summary>
	/// Summary description for PrescriptionForm.
	/// </summary>
	public class PrescriptionSelectForm : StandardForm
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.RadioButton _rb7;
		private System.Windows.Forms.RadioButton _rb6;
		private System.Windows.Forms.CheckBox _cb;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		public int CodeNumber
		{
			get
			{
				// An unchecked _rb6 maps to 208, so the getter always returns one of the two
				// codes.
				if (_rb6.Checked)
					return 209;
				else
					return 208;
			}

			set
			{
				// Any value other than 209, including 0, selects _rb7 (code 208).
				if (value == 209)
					_rb6.Checked = true;
				else
					_rb7.Checked = true;
			}
		}

		public bool Infant
		{
			get
			{
				return _cb.Checked;
			}

			set
			{
				_cb.Checked = value;
			}
		}

		public PrescriptionSelectForm(DateTime dtCure, bool bInfant)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(TreatmentLiteral.TL209);
			_rb6.Text = string.Format("{0} {1} 点", ti.GetName(dtCure, MasterName.Base), ti.GetScore(dtCure, AdditionalType.None));

			ti = MasterBase.Master.Treatment.GetTreatmentItem(TreatmentLiteral.TL208);
			_rb7.Text = string.Format("{0} {1} 点", ti.GetName(dtCure, MasterName.Base), ti.GetScore(dtCure, AdditionalType.None));

			ti = MasterBase.Master.Treatment.GetTreatmentItem(TreatmentLiteral.TL213);
			_cb.Text = string.Format("{0} {1} 点", ti.GetName(dtCure, MasterName.Base), ti.GetScore(dtCure, AdditionalType.None));
			// When bInfant is false, the checkbox is hidden and unchecked, so Infant reads false
			// unless a caller sets it.
			_cb.Visible = bInfant;

			_cb.Checked = bInfant;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing )
			{
				if ( components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this._rb7 = new System.Windows.Forms.RadioButton();
			this._rb6 = new System.Windows.Forms.RadioButton();
			this._cb = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.AutoSize = true;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(61, 101);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 27);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.AutoSize = true;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(142, 101);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(82, 27);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "キャンセル";
			// 
			// _rb7
			// 
			this._rb7.AutoSize = true;
			this._rb7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rb7.Location = new System.Drawing.Point(8, 41);
			this._rb7.Name = "_rb7";
			this._rb7.Size = new System.Drawing.Size(39, 23);
			this._rb7.TabIndex = 1;
			this._rb7.Text = "7";
			// 
			// _rb6
			// 
			this._rb6.AutoSize = true;
			this._rb6.Checked = true;
			this._rb6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rb6.Location = new System.Drawing.Point(8, 12);
			this._rb6.Name = "_rb6";
			this._rb6.Size = new System.Drawing.Size(39, 23);
			this._rb6.TabIndex = 0;
			this._rb6.TabStop = true;
			this._rb6.Text = "6";
			// 
			// _cb
			// 
			this._cb.AutoSize = true;
			this._cb.Location = new System.Drawing.Point(8, 71);
			this._cb.Name = "_cb";
			this._cb.Size = new System.Drawing.Size(147, 22);
			this._cb.TabIndex = 2;
			this._cb.Text = "乳幼児加算を算定する";
			this.toolTip1.SetToolTip(this._cb, "院外処方対象者が3歳未満である場合にその都度算定可能な加算項目。");
			this._cb.UseVisualStyleBackColor = true;
			// 
			// PrescriptionSelectForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(234, 135);
			this.Controls.Add(this._cb);
			this.Controls.Add(this._rb6);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this._rb7);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrescriptionSelectForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "処方せん料の選択";
			this.ResumeLayout(false);
			this.PerformLayout();
        }
        #endregion
    }
}
