/*
 * Asks the user to pick one entry from a list of strings, shown as radio buttons in a top-down
 * scrolling panel, and reports the chosen position.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// Summary description for InsuranceNumberChoiceForm.
	/// </summary>
	public class InsuranceNumberChoiceForm : StandardForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.FlowLayoutPanel _f;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Label _l;

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._f = new System.Windows.Forms.FlowLayoutPanel();
			this._btnOK = new System.Windows.Forms.Button();
			this._l = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _f
			// 
			this._f.AutoScroll = true;
			this._f.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this._f.Location = new System.Drawing.Point(12, 12);
			this._f.Name = "_f";
			this._f.Size = new System.Drawing.Size(268, 146);
			this._f.TabIndex = 0;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(205, 218);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 28);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			// 
			// _l
			// 
			this._l.BackColor = System.Drawing.SystemColors.Info;
			this._l.ForeColor = System.Drawing.SystemColors.InfoText;
			this._l.Location = new System.Drawing.Point(12, 173);
			this._l.Name = "_l";
			this._l.Size = new System.Drawing.Size(268, 39);
			this._l.TabIndex = 1;
			this._l.Text = "返戻対象の保険者番号を選択してください。";
			// 
			// InsuranceNumberChoiceForm
			// 
			this.AcceptButton = this._btnOK;
			this.ClientSize = new System.Drawing.Size(292, 258);
			this.Controls.Add(this._l);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._f);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InsuranceNumberChoiceForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "保険者番号選択";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        public InsuranceNumberChoiceForm(string[] strs)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Only the first button starts checked; buttons sharing the panel are mutually
			// exclusive, so a single choice stays selected.
			bool b = true;

			foreach (string str in strs)
			{
				System.Windows.Forms.RadioButton rd = new RadioButton();
				rd.Text = str;
				rd.Checked = b;
				b = false;
				_f.Controls.Add(rd);
			}
		}

        public int GetIndex()
		{
			int ii;

			// The index follows the order in which buttons were added, which matches the
			// constructor's array. With no buttons, or none checked, it returns 0.
			for (ii = 0; ii < _f.Controls.Count; ii++)
			{
				System.Windows.Forms.RadioButton rd = _f.Controls[ii] as System.Windows.Forms.RadioButton;
				if (rd.Checked)
					return ii;
			}

			return 0;
		}

	}
}
