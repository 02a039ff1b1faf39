/*
 * Lets the user choose a date that is stored in Global.Today, which the program uses as its
 * current date. OK writes the calendar selection back. Cancel leaves Global.Today unchanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace GarreRen.AllaRa {
	public class SetTimeForm : StandardForm {
		private System.ComponentModel.IContainer components;
		private MonthCalendar _mc;
		private Label _l;
		private Button _btnCancel;
		private Button _btnOK;

		public SetTimeForm() {
			InitializeComponent();
			// A value of zero ticks means no date has been set, so the calendar keeps its own
			// default.
			if (Global.Today.Ticks > 0)
				_mc.SelectionStart = Global.Today;
		}

		private void _btnOK_Click(object sender, EventArgs e) {
			Global.Today = _mc.SelectionStart;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			_mc = new MonthCalendar();
			_l = new Label();
			_btnCancel = new Button();
			_btnOK = new Button();
			SuspendLayout();
			_mc.Location = new Point(18, 18);
			_mc.Name = "_mc";
			_mc.TabIndex = 0;
			_l.BackColor = SystemColors.Info;
			_l.Location = new System.Drawing.Point(15, 216);
			_l.Name = "_l";
			_l.Size = new System.Drawing.Size(223, 144);
			_l.TabIndex = 1;
			_l.Text = "ここでコンピュータのタイマを疑似的に変えることができます。ここで設定された日付が現在の日付としてこのプログラムは動作します。ここで設定してもコンピュータ自身のタイマには一切影響しません。";
			_btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			_btnCancel.AutoSize = true;
			_btnCancel.DialogResult = DialogResult.Cancel;
			_btnCancel.Location = new System.Drawing.Point(156, 375);
			_btnCancel.Name = "_btnCancel";
			_btnCancel.Size = new System.Drawing.Size(78, 28);
			_btnCancel.TabIndex = 3;
			_btnCancel.Text = "キャンセル";
			_btnCancel.UseVisualStyleBackColor = true;
			_btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			_btnOK.AutoSize = true;
			_btnOK.DialogResult = DialogResult.OK;
			_btnOK.Location = new System.Drawing.Point(72, 375);
			_btnOK.Name = "_btnOK";
			_btnOK.Size = new System.Drawing.Size(78, 28);
			_btnOK.TabIndex = 2;
			_btnOK.Text = "OK";
			_btnOK.UseVisualStyleBackColor = true;
			_btnOK.Click += new EventHandler(_btnOK_Click);
			this.AcceptButton = _btnOK;
			this.CancelButton = _btnCancel;
			this.ClientSize = new Size(256, 410);
			this.Controls.Add(_btnOK);
			this.Controls.Add(_btnCancel);
			this.Controls.Add(_l);
			this.Controls.Add(_mc);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetTimeForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "システム時間の設定";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
