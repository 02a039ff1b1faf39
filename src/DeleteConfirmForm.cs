/*
 * Confirms a bulk deletion. A banner at the top warns that the chained items listed below will all
 * be deleted and that this cannot be undone. Callers fill the SmartPane in the middle through its
 * property. The bottom buttons end the dialog with OK or Cancel, and Escape also maps to Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 一括処置削除の際の確認ダイアログ。
	/// </summary>
	public class DeleteConfirmForm : StandardForm
	{
        private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Panel _pa;
        private System.Windows.Forms.Panel _paBottom;
        private GarreRen.AllaRa.SmartPane _sp;
        private ExtendedLabel _la;
		private System.ComponentModel.IContainer components;

		public DeleteConfirmForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The form puts no data into the pane itself, so callers fill it before showing the
		/// dialog.
		/// </summary>
		public GarreRen.AllaRa.SmartPane SmartPane {
			get {
				return _sp;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._pa = new System.Windows.Forms.Panel();
            this._la = new GarreRen.AllaRa.ExtendedLabel();
            this._paBottom = new System.Windows.Forms.Panel();
            this._sp = new GarreRen.AllaRa.SmartPane();
            this._pa.SuspendLayout();
            this._paBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(554, 6);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(82, 27);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "キャンセル";
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(473, 6);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 27);
            this._btnOK.TabIndex = 0;
            this._btnOK.Text = "OK";
            // 
            // _pa
            // 
            this._pa.Controls.Add(this._la);
            this._pa.Dock = System.Windows.Forms.DockStyle.Top;
            this._pa.Location = new System.Drawing.Point(0, 0);
            this._pa.Name = "_pa";
            this._pa.Size = new System.Drawing.Size(648, 56);
            this._pa.TabIndex = 0;
            // 
            // _la
            // 
            this._la.BackColor = System.Drawing.SystemColors.Info;
            this._la.BorderColor = System.Drawing.Color.Empty;
            this._la.Dock = System.Windows.Forms.DockStyle.Fill;
            this._la.ForeColor = System.Drawing.SystemColors.InfoText;
            this._la.Location = new System.Drawing.Point(0, 0);
            this._la.Name = "_la";
            this._la.ShowBorder = false;
            this._la.Size = new System.Drawing.Size(648, 56);
            this._la.TabIndex = 0;
            // 
            // _paBottom
            // 
            this._paBottom.Controls.Add(this._btnCancel);
            this._paBottom.Controls.Add(this._btnOK);
            this._paBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._paBottom.Location = new System.Drawing.Point(0, 414);
            this._paBottom.Name = "_paBottom";
            this._paBottom.Size = new System.Drawing.Size(648, 40);
            this._paBottom.TabIndex = 2;
            // 
            // _sp
            // 
            this._sp.AlphabetFont = null;
            this._sp.BackColor = System.Drawing.SystemColors.Window;
            this._sp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._sp.ExtraFeeType = GarreRen.AllaRa.ExtraFeeType.None;
            this._sp.FeeType = GarreRen.AllaRa.FeeType.None;
            this._sp.ForeColor = System.Drawing.SystemColors.WindowText;
            this._sp.HideErrorLine = false;
            this._sp.InDirectMode = false;
            this._sp.Location = new System.Drawing.Point(0, 56);
            this._sp.Name = "_sp";
            this._sp.ReadOnly = false;
            this._sp.RegionFont = null;
            this._sp.Size = new System.Drawing.Size(648, 358);
            this._sp.TabIndex = 1;
            // 
            // DeleteConfirmForm
            // 
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(648, 454);
            this.Controls.Add(this._sp);
            this.Controls.Add(this._paBottom);
            this.Controls.Add(this._pa);
            this.Name = "DeleteConfirmForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "一括処置削除確認";
            this._pa.ResumeLayout(false);
            this._paBottom.ResumeLayout(false);
            this._paBottom.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		protected override void OnLoad(EventArgs e) {
			base.OnLoad (e);
			// The warning is set at load time, replacing any text the label was given before.
			_la.Text = "削除しようとしている処置項目はアクティビティーが連鎖しているため以下の項目全てが削除されます。この操作は取り消せません。\n\r削除するには OK をクリックして下さい。中止するにはキャンセルをクリックして下さい。";
		}
	}
}
