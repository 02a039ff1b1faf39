/*
 * Dialog that asks for a range of code numbers, and optionally whether to print detail, for a
 * master printout. The constructor fills the boxes and title; after the dialog closes, the caller
 * reads the values through GetRange.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// マスター印刷画面
	/// </summary>
	public class MasterRangeInputForm : StandardForm
	{
		#region	デザイナ変数
		private System.Windows.Forms.Button	_btnOK;
		private System.Windows.Forms.Button	_btnCancel;
		private System.Windows.Forms.GroupBox _gbTreatmentRange;
		private System.Windows.Forms.Label	_laFrom;
		private System.Windows.Forms.TextBox _tbRgEnd;
		private System.Windows.Forms.TextBox _tbRgStart;
		private System.Windows.Forms.CheckBox _cbDetail;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Windows フォーム デザイナで生成されたコード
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
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._gbTreatmentRange = new System.Windows.Forms.GroupBox();
			this._tbRgEnd = new System.Windows.Forms.TextBox();
			this._tbRgStart = new System.Windows.Forms.TextBox();
			this._laFrom = new System.Windows.Forms.Label();
			this._cbDetail = new System.Windows.Forms.CheckBox();
			this._gbTreatmentRange.SuspendLayout();
			this.SuspendLayout();
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(57, 124);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "OK";
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(138, 124);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 3;
			this._btnCancel.Text = "キャンセル";
			// 
			// _gbTreatmentRange
			// 
			this._gbTreatmentRange.Controls.Add(this._tbRgEnd);
			this._gbTreatmentRange.Controls.Add(this._tbRgStart);
			this._gbTreatmentRange.Controls.Add(this._laFrom);
			this._gbTreatmentRange.FlatStyle = FlatStyle.System;
			this._gbTreatmentRange.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._gbTreatmentRange.Location = new System.Drawing.Point(17, 12);
			this._gbTreatmentRange.Name = "_gbTreatmentRange";
			this._gbTreatmentRange.Size = new System.Drawing.Size(196, 68);
			this._gbTreatmentRange.TabIndex = 0;
			this._gbTreatmentRange.TabStop = false;
			this._gbTreatmentRange.Text = "印刷範囲(コード番号)";
			// 
			// _tbRgEnd
			// 
			this._tbRgEnd.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbRgEnd.Location = new System.Drawing.Point(130, 24);
			this._tbRgEnd.MaxLength = 4;
			this._tbRgEnd.Name = "_tbRgEnd";
			this._tbRgEnd.Size = new System.Drawing.Size(40, 25);
			this._tbRgEnd.TabIndex = 2;
			this._tbRgEnd.Text = "5000";
			this._tbRgEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _tbRgStart
			// 
			this._tbRgStart.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbRgStart.Location = new System.Drawing.Point(23, 24);
			this._tbRgStart.MaxLength = 4;
			this._tbRgStart.Name = "_tbRgStart";
			this._tbRgStart.Size = new System.Drawing.Size(40, 25);
			this._tbRgStart.TabIndex = 0;
			this._tbRgStart.Text = "1";
			this._tbRgStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _laFrom
			// 
			this._laFrom.AutoSize = true;
			this._laFrom.Location = new System.Drawing.Point(88, 27);
			this._laFrom.Name = "_laFrom";
			this._laFrom.Size = new System.Drawing.Size(20, 18);
			this._laFrom.TabIndex = 1;
			this._laFrom.Text = "～";
			this._laFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbDetail
			// 
			this._cbDetail.AutoSize = true;
			this._cbDetail.Location = new System.Drawing.Point(12, 86);
			this._cbDetail.Name = "_cbDetail";
			this._cbDetail.Size = new System.Drawing.Size(130, 22);
			this._cbDetail.TabIndex = 1;
			this._cbDetail.Text = "詳細を印刷する(&D)";
			this._cbDetail.UseVisualStyleBackColor = true;
			// 
			// MasterRangeInputForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(232, 163);
			this.Controls.Add(this._cbDetail);
			this.Controls.Add(this._gbTreatmentRange);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MasterRangeInputForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this._gbTreatmentRange.ResumeLayout(false);
			this._gbTreatmentRange.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region コンストラクタ
		public MasterRangeInputForm( int start, int end, string title )
		{
			InitializeComponent();

			_tbRgStart.Text	= start.ToString();
			_tbRgEnd.Text	= end.ToString();
			this.Text		= title;
			// Hidden here, but GetRange still reads its Checked state, which the designer leaves
			// false.
			_cbDetail.Visible = false;
		}
		#endregion

		#region GetRange
		public bool GetRange(out int iStart, out int iEnd, out bool bPrintDetail)
		{
			try
			{
				// Any parse failure, such as empty or non-numeric text, lands in the catch and
				// returns false with every output zeroed; start is never checked against end.
				iStart = int.Parse(_tbRgStart.Text);
				iEnd   = int.Parse(_tbRgEnd.Text);
				bPrintDetail = _cbDetail.Checked;
				return true;
			}
			catch{}
			iStart = 0;
			iEnd = 0;
			bPrintDetail = false;

			return false;
		}

		#endregion
	}
}
