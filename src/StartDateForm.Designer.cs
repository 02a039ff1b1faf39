namespace GarreRen.AllaRa
{
  partial class StartDateForm
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button _btnCancel;
    private System.Windows.Forms.Button _btnOK;
    private System.Windows.Forms.DateTimePicker dateTimePicker1;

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
      this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
      this.SuspendLayout();
      // 
      // _btnCancel
      // 
      this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this._btnCancel.AutoSize = true;
      this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnCancel.Location = new System.Drawing.Point(140, 47);
      this._btnCancel.Name = "_btnCancel";
      this._btnCancel.Size = new System.Drawing.Size(82, 27);
      this._btnCancel.TabIndex = 2;
      this._btnCancel.Text = "キャンセル";
      // 
      // _btnOK
      // 
      this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this._btnOK.AutoSize = true;
      this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnOK.Location = new System.Drawing.Point(59, 47);
      this._btnOK.Name = "_btnOK";
      this._btnOK.Size = new System.Drawing.Size(75, 27);
      this._btnOK.TabIndex = 1;
      this._btnOK.Text = "OK";
      // 
      // dateTimePicker1
      // 
      this.dateTimePicker1.Location = new System.Drawing.Point(12, 12);
      this.dateTimePicker1.Name = "dateTimePicker1";
      this.dateTimePicker1.Size = new System.Drawing.Size(210, 25);
      this.dateTimePicker1.TabIndex = 0;
      this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
      // 
      // StartDateForm
      // 
      this.AcceptButton = this._btnOK;
      this.CancelButton = this._btnCancel;
      this.ClientSize = new System.Drawing.Size(234, 86);
      this.Controls.Add(this.dateTimePicker1);
      this.Controls.Add(this._btnOK);
      this.Controls.Add(this._btnCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "StartDateForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "診療開始日入力";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
