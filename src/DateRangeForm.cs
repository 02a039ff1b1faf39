/*
 * Dialog for entering a from/to date range with era-year, month and day spinners, where From and
 * To turn the spinner values into DateTime values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public class DateRangeForm : StandardForm
    {
        private Label _lDay1;
        private NumericUpDown _nudDay1;
        private Label _lMonth1;
        private NumericUpDown _nudMonth1;
        private Label _lYear1;
        private NumericUpDown _nudYear1;
        private Label _lEra1;
        private Label _lDay2;
        private Label _lMonth2;
        private NumericUpDown _nudMonth2;
        private Label _lYear2;
        private NumericUpDown _nudYear2;
        private Label _lEra2;
        private NumericUpDown _nudDay2;
        private IContainer components;
        private Button _btnCancel;
        private Button _btnOK;

        public DateTime From {
            get {
                try {
                    // Adding 1988 to the spinner year gives the Gregorian year, so 22 becomes
                    // 2010. The day is clamped to the month's length, so day 31 in a 28-day month
                    // yields 28. If construction still throws, the default DateTime is returned.
                    int y = (int)_nudYear1.Value + 1988, m = (int)_nudMonth1.Value;
                    DateTime dt = new DateTime(y, m, Math.Min((int)_nudDay1.Value, DateTime.DaysInMonth(y, m)));
                    return dt;
                }
                catch { }
                return new DateTime();
            }
        }
        public DateTime To {
            get {
                try {
                    int y = (int)_nudYear2.Value + 1988, m = (int)_nudMonth2.Value;
                    DateTime dt = new DateTime(y, m, Math.Min((int)_nudDay2.Value, DateTime.DaysInMonth(y, m)));
                    return dt;
                }
                catch { }
                return new DateTime();
            }
        }
        public DateRangeForm()
        {
            InitializeComponent();

            DateTime dt;
			// Defaults to the whole current month, starting with its first day.
			// AddMonths(1).AddDays(-1) then gives the last day, for example 30 for a 30-day month.
			dt = new DateTime(Global.Today.Year, Global.Today.Month, 1);
            _nudYear1.Value = dt.Year - 1988;
            _nudMonth1.Value = dt.Month;
            _nudDay1.Value = dt.Day;
            dt = dt.AddMonths(1).AddDays(-1);
            _nudYear2.Value = dt.Year - 1988;
            _nudMonth2.Value = dt.Month;
            _nudDay2.Value = dt.Day;
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._lDay1 = new System.Windows.Forms.Label();
            this._nudDay1 = new System.Windows.Forms.NumericUpDown();
            this._lMonth1 = new System.Windows.Forms.Label();
            this._nudMonth1 = new System.Windows.Forms.NumericUpDown();
            this._lYear1 = new System.Windows.Forms.Label();
            this._nudYear1 = new System.Windows.Forms.NumericUpDown();
            this._lEra1 = new System.Windows.Forms.Label();
            this._lDay2 = new System.Windows.Forms.Label();
            this._lMonth2 = new System.Windows.Forms.Label();
            this._nudMonth2 = new System.Windows.Forms.NumericUpDown();
            this._lYear2 = new System.Windows.Forms.Label();
            this._nudYear2 = new System.Windows.Forms.NumericUpDown();
            this._lEra2 = new System.Windows.Forms.Label();
            this._nudDay2 = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this._nudDay1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudMonth1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudYear1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudMonth2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudYear2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudDay2)).BeginInit();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(227, 74);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(82, 27);
            this._btnCancel.TabIndex = 15;
            this._btnCancel.Text = "キャンセル";
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(146, 74);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 27);
            this._btnOK.TabIndex = 14;
            this._btnOK.Text = "OK";
            // 
            // _lDay1
            // 
            this._lDay1.AutoSize = true;
            this._lDay1.Location = new System.Drawing.Point(260, 13);
            this._lDay1.Name = "_lDay1";
            this._lDay1.Size = new System.Drawing.Size(44, 18);
            this._lDay1.TabIndex = 6;
            this._lDay1.Text = "日から";
            this._lDay1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _nudDay1
            // 
            this._nudDay1.AutoSize = true;
            this._nudDay1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._nudDay1.Location = new System.Drawing.Point(206, 9);
            this._nudDay1.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this._nudDay1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudDay1.Name = "_nudDay1";
            this._nudDay1.Size = new System.Drawing.Size(48, 25);
            this._nudDay1.TabIndex = 5;
            this._nudDay1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._nudDay1.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._nudDay1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._nud_KeyPress);
            // 
            // _lMonth1
            // 
            this._lMonth1.AutoSize = true;
            this._lMonth1.Location = new System.Drawing.Point(180, 13);
            this._lMonth1.Name = "_lMonth1";
            this._lMonth1.Size = new System.Drawing.Size(20, 18);
            this._lMonth1.TabIndex = 4;
            this._lMonth1.Text = "月";
            this._lMonth1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _nudMonth1
            // 
            this._nudMonth1.AutoSize = true;
            this._nudMonth1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._nudMonth1.Location = new System.Drawing.Point(126, 9);
            this._nudMonth1.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this._nudMonth1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudMonth1.Name = "_nudMonth1";
            this._nudMonth1.Size = new System.Drawing.Size(48, 25);
            this._nudMonth1.TabIndex = 3;
            this._nudMonth1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._nudMonth1.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this._nudMonth1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._nud_KeyPress);
            // 
            // _lYear1
            // 
            this._lYear1.AutoSize = true;
            this._lYear1.Location = new System.Drawing.Point(100, 13);
            this._lYear1.Name = "_lYear1";
            this._lYear1.Size = new System.Drawing.Size(20, 18);
            this._lYear1.TabIndex = 2;
            this._lYear1.Text = "年";
            this._lYear1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _nudYear1
            // 
            this._nudYear1.AutoSize = true;
            this._nudYear1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._nudYear1.Location = new System.Drawing.Point(46, 9);
            this._nudYear1.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this._nudYear1.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this._nudYear1.Name = "_nudYear1";
            this._nudYear1.Size = new System.Drawing.Size(48, 25);
            this._nudYear1.TabIndex = 1;
            this._nudYear1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._nudYear1.Value = new decimal(new int[] {
            22,
            0,
            0,
            0});
            this._nudYear1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._nud_KeyPress);
            // 
            // _lEra1
            // 
            this._lEra1.AutoSize = true;
            this._lEra1.Location = new System.Drawing.Point(8, 13);
            this._lEra1.Name = "_lEra1";
            this._lEra1.Size = new System.Drawing.Size(32, 18);
            this._lEra1.TabIndex = 0;
            this._lEra1.Text = "平成";
            this._lEra1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lDay2
            // 
            this._lDay2.AutoSize = true;
            this._lDay2.Location = new System.Drawing.Point(260, 44);
            this._lDay2.Name = "_lDay2";
            this._lDay2.Size = new System.Drawing.Size(44, 18);
            this._lDay2.TabIndex = 13;
            this._lDay2.Text = "日まで";
            this._lDay2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _lMonth2
            // 
            this._lMonth2.AutoSize = true;
            this._lMonth2.Location = new System.Drawing.Point(180, 44);
            this._lMonth2.Name = "_lMonth2";
            this._lMonth2.Size = new System.Drawing.Size(20, 18);
            this._lMonth2.TabIndex = 11;
            this._lMonth2.Text = "月";
            this._lMonth2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _nudMonth2
            // 
            this._nudMonth2.AutoSize = true;
            this._nudMonth2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._nudMonth2.Location = new System.Drawing.Point(126, 40);
            this._nudMonth2.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this._nudMonth2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudMonth2.Name = "_nudMonth2";
            this._nudMonth2.Size = new System.Drawing.Size(48, 25);
            this._nudMonth2.TabIndex = 10;
            this._nudMonth2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._nudMonth2.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this._nudMonth2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._nud_KeyPress);
            // 
            // _lYear2
            // 
            this._lYear2.AutoSize = true;
            this._lYear2.Location = new System.Drawing.Point(100, 44);
            this._lYear2.Name = "_lYear2";
            this._lYear2.Size = new System.Drawing.Size(20, 18);
            this._lYear2.TabIndex = 9;
            this._lYear2.Text = "年";
            this._lYear2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _nudYear2
            // 
            this._nudYear2.AutoSize = true;
            this._nudYear2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._nudYear2.Location = new System.Drawing.Point(46, 40);
            this._nudYear2.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this._nudYear2.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this._nudYear2.Name = "_nudYear2";
            this._nudYear2.Size = new System.Drawing.Size(48, 25);
            this._nudYear2.TabIndex = 8;
            this._nudYear2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._nudYear2.Value = new decimal(new int[] {
            22,
            0,
            0,
            0});
            this._nudYear2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._nud_KeyPress);
            // 
            // _lEra2
            // 
            this._lEra2.AutoSize = true;
            this._lEra2.Location = new System.Drawing.Point(8, 44);
            this._lEra2.Name = "_lEra2";
            this._lEra2.Size = new System.Drawing.Size(32, 18);
            this._lEra2.TabIndex = 7;
            this._lEra2.Text = "平成";
            this._lEra2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nudDay2
            // 
            this._nudDay2.AutoSize = true;
            this._nudDay2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._nudDay2.Location = new System.Drawing.Point(206, 40);
            this._nudDay2.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this._nudDay2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudDay2.Name = "_nudDay2";
            this._nudDay2.Size = new System.Drawing.Size(48, 25);
            this._nudDay2.TabIndex = 12;
            this._nudDay2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._nudDay2.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._nudDay2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._nud_KeyPress);
            // 
            // DateRangeForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(316, 104);
            this.Controls.Add(this._lDay2);
            this.Controls.Add(this._nudDay2);
            this.Controls.Add(this._lMonth2);
            this.Controls.Add(this._nudMonth2);
            this.Controls.Add(this._lYear2);
            this.Controls.Add(this._nudYear2);
            this.Controls.Add(this._lEra2);
            this.Controls.Add(this._lDay1);
            this.Controls.Add(this._nudDay1);
            this.Controls.Add(this._lMonth1);
            this.Controls.Add(this._nudMonth1);
            this.Controls.Add(this._lYear1);
            this.Controls.Add(this._nudYear1);
            this.Controls.Add(this._lEra1);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DateRangeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "日付範囲の指定";
            ((System.ComponentModel.ISupportInitialize)(this._nudDay1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudMonth1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudYear1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudMonth2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudYear2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudDay2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Lets through only digits and backspace (char 8). Setting Handled on any other key keeps
        /// it out of the spinner's text.
        /// </summary>
        private void _nud_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            if (('0' <= e.KeyChar && e.KeyChar <= '9') || (e.KeyChar == 8)) {
            } else {
                e.Handled = true;
            }
        }
    }
}
