/*
 * Modal dialog that shows a caption above an era date input. OK and Cancel close it through their
 * DialogResult values, which are also bound to Enter and Escape, and Date reads the input
 * afterwards.
 */
using System;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    /// <summary>
    /// 日付をユーザから受け取るためのフォーム
    /// </summary>
    public class DateCommentForm : StandardForm
    {
        private System.ComponentModel.IContainer? components;
        private Button _btnCancel;
        private Button _btnOK;
        private Label _l;
        private EraInput _ei;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._l = new System.Windows.Forms.Label();
            this._ei = new EraInput();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.AutoSize = true;
            this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(139, 107);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(78, 28);
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = "キャンセル";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOK
            // 
            this._btnOK.AutoSize = true;
            this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(55, 107);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(78, 28);
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // _l
            // 
            this._l.Dock = System.Windows.Forms.DockStyle.Top;
            this._l.Location = new System.Drawing.Point(0, 0);
            this._l.Name = "_l";
            this._l.Padding = new Padding(5,5,5,5);
            this._l.Size = new System.Drawing.Size(229, 59);
            this._l.TabIndex = 0;
            this._l.Text = "label1";
            // 
            // _ei
            // 
            this._ei.AllowChangeEra = false;
            this._ei.Date=DateTime.MinValue;
            this._ei.DefaultEra = EraInput.Era.Heisei;
            this._ei.IsYearMonthDay = true;
            this._ei.Location = new System.Drawing.Point(3, 62);
            this._ei.Name = "_ei";
            this._ei.ShowBorder = true;
            this._ei.Size = new System.Drawing.Size(218, 26);
            this._ei.TabIndex = 1;
            // 
            // DateCommentForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(229, 147);
            this.Controls.Add(this._ei);
            this.Controls.Add(this._l);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DateCommentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "日付選択";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// InitializeComponent must run first because it creates _l and _ei, whose designer values
        /// the arguments then replace.
        /// </summary>
        public DateCommentForm(string strLabel, DateTime dt, bool bDay)
        {
            this.InitializeComponent();
            _l.Text = strLabel;
            _ei.Date = dt;
            _ei.IsYearMonthDay = bDay;
        }
        public DateTime Date
        {
            get
            {
                return _ei.Date;
            }
        }
    }
}
