/*
 * A fixed-size dialog for entering a start and end time, a people option and a free-text comment.
 * The constructor seeds the times and the initial radio choice from its arguments and settings.
 * After the OK or Cancel button sets DialogResult, callers read DateRange, Comment and GetPlural.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public class TimeRangeForm : StandardForm
    {
        DateTimePicker _dtpFrom;
        DateTimePicker _dtpTo;
        Label _l;
        Button _btnOK;
        GroupBox _gb;
        TextBox _tb;
        Button _btnCancel;
        GroupBox _gbPeople;
        Label _laPlural;
        NumericUpDown _nudPlural;
        RadioButton _rbPlural;
        RadioButton _rbOnlyOne;
        RadioButton _rbNone;
        private IContainer components;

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
            this._dtpFrom = new System.Windows.Forms.DateTimePicker();
            this._dtpTo = new System.Windows.Forms.DateTimePicker();
            this._l = new System.Windows.Forms.Label();
            this._btnOK = new System.Windows.Forms.Button();
            this._gb = new System.Windows.Forms.GroupBox();
            this._tb = new System.Windows.Forms.TextBox();
            this._btnCancel = new System.Windows.Forms.Button();
            this._gbPeople = new System.Windows.Forms.GroupBox();
            this._rbNone = new System.Windows.Forms.RadioButton();
            this._laPlural = new System.Windows.Forms.Label();
            this._nudPlural = new System.Windows.Forms.NumericUpDown();
            this._rbPlural = new System.Windows.Forms.RadioButton();
            this._rbOnlyOne = new System.Windows.Forms.RadioButton();
            this._gb.SuspendLayout();
            this._gbPeople.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudPlural)).BeginInit();
            this.SuspendLayout();
            // 
            // _dtpFrom
            // 
            this._dtpFrom.CustomFormat = "HH時mm分";
            this._dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._dtpFrom.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._dtpFrom.Location = new System.Drawing.Point(8, 11);
            this._dtpFrom.Name = "_dtpFrom";
            this._dtpFrom.ShowUpDown = true;
            this._dtpFrom.Size = new System.Drawing.Size(79, 25);
            this._dtpFrom.TabIndex = 0;
            this._dtpFrom.ValueChanged += new System.EventHandler(this._dtpFrom_ValueChanged);
            // 
            // _dtpTo
            // 
            this._dtpTo.CustomFormat = "HH時mm分";
            this._dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._dtpTo.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._dtpTo.Location = new System.Drawing.Point(131, 11);
            this._dtpTo.Name = "_dtpTo";
            this._dtpTo.ShowUpDown = true;
            this._dtpTo.Size = new System.Drawing.Size(79, 25);
            this._dtpTo.TabIndex = 2;
            // 
            // _l
            // 
            this._l.AutoSize = true;
            this._l.Location = new System.Drawing.Point(93, 14);
            this._l.Name = "_l";
            this._l.Size = new System.Drawing.Size(32, 18);
            this._l.TabIndex = 1;
            this._l.Text = "から";
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(49, 287);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 28);
            this._btnOK.TabIndex = 5;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // _gb
            // 
            this._gb.Controls.Add(this._tb);
            this._gb.Location = new System.Drawing.Point(4, 166);
            this._gb.Name = "_gb";
            this._gb.Size = new System.Drawing.Size(206, 108);
            this._gb.TabIndex = 4;
            this._gb.TabStop = false;
            this._gb.Text = "コメント";
            // 
            // _tb
            // 
            this._tb.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tb.ImeMode = System.Windows.Forms.ImeMode.On;
            this._tb.Location = new System.Drawing.Point(3, 21);
            this._tb.Multiline = true;
            this._tb.Name = "_tb";
            this._tb.Size = new System.Drawing.Size(200, 84);
            this._tb.TabIndex = 0;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(130, 287);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(78, 28);
            this._btnCancel.TabIndex = 6;
            this._btnCancel.Text = "キャンセル";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _gbPeople
            // 
            this._gbPeople.Controls.Add(this._rbNone);
            this._gbPeople.Controls.Add(this._laPlural);
            this._gbPeople.Controls.Add(this._nudPlural);
            this._gbPeople.Controls.Add(this._rbPlural);
            this._gbPeople.Controls.Add(this._rbOnlyOne);
            this._gbPeople.Location = new System.Drawing.Point(7, 44);
            this._gbPeople.Name = "_gbPeople";
            this._gbPeople.Size = new System.Drawing.Size(203, 116);
            this._gbPeople.TabIndex = 3;
            this._gbPeople.TabStop = false;
            this._gbPeople.Text = "人数";
            // 
            // _rbNone
            // 
            this._rbNone.AutoSize = true;
            this._rbNone.Location = new System.Drawing.Point(17, 24);
            this._rbNone.Name = "_rbNone";
            this._rbNone.Size = new System.Drawing.Size(141, 22);
            this._rbNone.TabIndex = 0;
            this._rbNone.TabStop = true;
            this._rbNone.Text = "レセプト記載なし(&N)";
            this._rbNone.UseVisualStyleBackColor = true;
            // 
            // _laPlural
            // 
            this._laPlural.AutoSize = true;
            this._laPlural.Location = new System.Drawing.Point(85, 88);
            this._laPlural.Name = "_laPlural";
            this._laPlural.Size = new System.Drawing.Size(32, 18);
            this._laPlural.TabIndex = 4;
            this._laPlural.Text = "人目";
            // 
            // _nudPlural
            // 
            this._nudPlural.Location = new System.Drawing.Point(38, 83);
            this._nudPlural.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._nudPlural.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudPlural.Name = "_nudPlural";
            this._nudPlural.Size = new System.Drawing.Size(42, 25);
            this._nudPlural.TabIndex = 3;
            this._nudPlural.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _rbPlural
            // 
            this._rbPlural.AutoSize = true;
            this._rbPlural.Location = new System.Drawing.Point(17, 88);
            this._rbPlural.Name = "_rbPlural";
            this._rbPlural.Size = new System.Drawing.Size(14, 13);
            this._rbPlural.TabIndex = 2;
            this._rbPlural.TabStop = true;
            this._rbPlural.UseVisualStyleBackColor = true;
            this._rbPlural.CheckedChanged += new System.EventHandler(this._cb_CheckedChanged);
            // 
            // _rbOnlyOne
            // 
            this._rbOnlyOne.AutoSize = true;
            this._rbOnlyOne.Location = new System.Drawing.Point(17, 54);
            this._rbOnlyOne.Name = "_rbOnlyOne";
            this._rbOnlyOne.Size = new System.Drawing.Size(93, 22);
            this._rbOnlyOne.TabIndex = 1;
            this._rbOnlyOne.TabStop = true;
            this._rbOnlyOne.Text = "一人のみ(&O)";
            this._rbOnlyOne.UseVisualStyleBackColor = true;
            this._rbOnlyOne.CheckedChanged += new System.EventHandler(this._cb_CheckedChanged);
            // 
            // TimeRangeForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(217, 322);
            this.Controls.Add(this._gbPeople);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._gb);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._l);
            this.Controls.Add(this._dtpFrom);
            this.Controls.Add(this._dtpTo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimeRangeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "時間範囲指定";
            this._gb.ResumeLayout(false);
            this._gb.PerformLayout();
            this._gbPeople.ResumeLayout(false);
            this._gbPeople.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudPlural)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        public TimeRangeForm(DateTime dt, bool bOnlyOne, bool bVisiblePlural)
        {
            InitializeComponent();
            // Takes the date from dt, the hour and minute from Global.Now, and zeroes the seconds,
            // so a current time of 14:37:52 gives 14:37:00.
            _dtpFrom.Value = new DateTime(dt.Year, dt.Month, dt.Day, Global.Now.Hour, Global.Now.Minute, 0);
            // Runs after setting _dtpFrom, so the initial end time is 20 minutes later (14:37 →
            // 14:57) whatever the ValueChanged handler did.
            _dtpTo.Value = _dtpFrom.Value.AddMinutes(20);
            // In one-person mode the numbered option is disabled, and the clinic setting chooses
            // between "one only" and "none".
            if (bOnlyOne)
            {
                if (Global.Setting.Clinic.HouseCallHygienistComment)
                {
                    //一人だけ強制的にチェックする
                    _rbOnlyOne.Checked = true;
                    _rbNone.Checked = false;
                }
                else
                {
                    _rbNone.Checked = true;
                    _rbOnlyOne.Checked = false;
                }
                _rbPlural.Enabled = false;
                _nudPlural.Enabled = false;
                _laPlural.Enabled = false;
            }
            else if (Global.Setting.Clinic.HouseCallHygienistComment)
            {
                _rbPlural.Checked = true;   //ビジターは複フラグ
            }
            else
            {
                _rbNone.Checked = true;
            }
            // Hiding the group does not change the selection, so GetPlural still reports the radio
            // chosen above.
            _gbPeople.Visible = bVisiblePlural;
        }
        public string GetPlural()
        {
            if (_rbOnlyOne.Checked)
                return "一人のみ";
            else if (_rbNone.Checked)
                return "";
            else
                return _nudPlural.Value.ToString() + "人目";
        }
        public string Comment
        {
            get { return _tb.Text; }
            set { _tb.Text = value; }
        }
        public DateRange DateRange
        {
            get
            {
                // Order is not checked. An end time past midnight lands on the next day: 23:50
                // plus 20 minutes gives 00:10.
                return new DateRange(_dtpFrom.Value, _dtpTo.Value);
            }
        }

        /// <summary>
        /// Shared by both wired radios. Choosing _rbNone unchecks whichever of them was checked,
        /// which fires this handler too.
        /// </summary>
        private void _cb_CheckedChanged(object sender, EventArgs e)
        {
            _laPlural.Enabled = _rbPlural.Checked;
            _nudPlural.Enabled = _rbPlural.Checked;
        }

        private void _dtpFrom_ValueChanged(object sender, EventArgs e)
        {
            // Applies only while the people group is visible and the period is positive; for
            // example, 30 turns 10:00 into 10:30. Otherwise the end time is left alone.
            if (_gbPeople.Visible && Global.Setting.HouseCallTreatmentPeriod > 0)
            {
                _dtpTo.Value = _dtpFrom.Value.AddMinutes(Global.Setting.HouseCallTreatmentPeriod);
            }
        }
    }
}
