/*
 * Shows a print dialog for a prescription or a drug-information sheet. The constructor fills the
 * controls from a MedicineDocumentData. Preview and Print share one click handler, which writes
 * the controls back into the form's own data object and closes the dialog with OK. Cancel closes
 * without touching that object, so callers should read Data, Preview and GetPrintDocument only
 * after OK.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 処方せん・薬剤情報提供文書を印刷する前に交付日、(処方せんは) 使用期間と後発医薬品への変更可、
	/// 担当医、備考とプリンターを確かめるフォームです。プレビューか印刷で OK を返します。
	/// </summary>
	public class MedicineDocumentForm : StandardForm
	{
		private System.ComponentModel.IContainer components = null;
		private Label _laPrintDate;
		private EraInput _eiPrintDate;
		private Label _laValidDate;
		private EraInput _eiValidDate;
		private CheckBox _cbValidDate;
		private Label _laDentist;
		private TextBox _tbDentist;
		private CheckBox _cbAllowGeneric;
		private Label _laComment;
		private TextBox _tbComment;
		private PrinterSettingControl _psc;
		private Button _btnPreview;
		private Button _btnPrint;
		private Button _btnCancel;
		private MedicineDocumentData _mdd;
		private bool _bPreview;

		/// <summary>
		/// mdd の値で始めます。bPrescription でないとき使用期間と後発医薬品の欄は出しません。
		/// </summary>
		public MedicineDocumentForm(MedicineDocumentData mdd, bool bPrescription)
		{
			InitializeComponent();
			// Edits go into this new instance built from mdd, and Data returns it; the fields of
			// the mdd argument itself are never assigned here.
			this._mdd = new MedicineDocumentData(mdd);
			this._eiPrintDate.Date = mdd.PrintDate;
			// A ValidDate of zero ticks (default DateTime) means no expiry date. For example, with
			// PrintDate 1 April and no ValidDate, the box starts unchecked and the disabled editor
			// proposes 4 April.
			this._cbValidDate.Checked = mdd.ValidDate.Ticks > 0;
			this._eiValidDate.Date = mdd.ValidDate.Ticks > 0 ? mdd.ValidDate : mdd.PrintDate.AddDays(3);
			this._eiValidDate.Enabled = this._cbValidDate.Checked;
			this._tbDentist.Text = mdd.Dentist;
			this._cbAllowGeneric.Checked = mdd.AllowGeneric;
			this._tbComment.Text = mdd.Comment;
			// For drug-information sheets these controls are hidden but keep the values loaded
			// above, so the click handler still writes back the incoming ValidDate and
			// AllowGeneric.
			this._laValidDate.Visible = this._eiValidDate.Visible = this._cbValidDate.Visible = this._cbAllowGeneric.Visible = bPrescription;
			this._psc.PrinterDocumentType = bPrescription ? PrinterDocumentType.Prescription : PrinterDocumentType.MedicineInfo;
			this.Text = bPrescription ? "処方せんの印刷" : "薬剤情報の印刷";
		}

		/// <summary>
		/// 入力した値 (OK のあと)
		/// </summary>
		public MedicineDocumentData Data
		{
			get { return this._mdd; }
		}

		/// <summary>
		/// プレビューが押された
		/// </summary>
		public bool Preview
		{
			get { return this._bPreview; }
		}

		/// <summary>
		/// 選んだプリンターと用紙の PrintDocument
		/// </summary>
		public PrintDocument GetPrintDocument()
		{
			return this._psc.GetPrintDocument();
		}

		private void _btn_Click(object sender, EventArgs e)
		{
			this._mdd.PrintDate = this._eiPrintDate.Date;
			// An unchecked box stores default DateTime again, so "no expiry" round-trips through
			// the Ticks > 0 test in the constructor.
			this._mdd.ValidDate = this._cbValidDate.Checked ? this._eiValidDate.Date : new DateTime();
			this._mdd.Dentist = this._tbDentist.Text;
			this._mdd.AllowGeneric = this._cbAllowGeneric.Checked;
			this._mdd.Comment = this._tbComment.Text;
			// Setting DialogResult closes the modal dialog; Preview only tells the caller which
			// button was used.
			this._bPreview = sender == this._btnPreview;
			this.DialogResult = DialogResult.OK;
		}

		private void _cbValidDate_CheckedChanged(object sender, EventArgs e)
		{
			this._eiValidDate.Enabled = this._cbValidDate.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this._laPrintDate = new System.Windows.Forms.Label();
			this._eiPrintDate = new GarreRen.AllaRa.EraInput();
			this._laValidDate = new System.Windows.Forms.Label();
			this._eiValidDate = new GarreRen.AllaRa.EraInput();
			this._cbValidDate = new System.Windows.Forms.CheckBox();
			this._laDentist = new System.Windows.Forms.Label();
			this._tbDentist = new System.Windows.Forms.TextBox();
			this._cbAllowGeneric = new System.Windows.Forms.CheckBox();
			this._laComment = new System.Windows.Forms.Label();
			this._tbComment = new System.Windows.Forms.TextBox();
			this._psc = new GarreRen.AllaRa.PrinterSettingControl();
			this._btnPreview = new System.Windows.Forms.Button();
			this._btnPrint = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _laPrintDate
			// 
			this._laPrintDate.Location = new System.Drawing.Point(8, 12);
			this._laPrintDate.Name = "_laPrintDate";
			this._laPrintDate.Size = new System.Drawing.Size(90, 26);
			this._laPrintDate.TabIndex = 0;
			this._laPrintDate.Text = "交付日(&D)";
			this._laPrintDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _eiPrintDate
			// 
			this._eiPrintDate.AllowChangeEra = false;
			this._eiPrintDate.DefaultEra = EraInput.Era.Heisei;
			this._eiPrintDate.IsYearMonthDay = true;
			this._eiPrintDate.Location = new System.Drawing.Point(104, 12);
			this._eiPrintDate.Name = "_eiPrintDate";
			this._eiPrintDate.ShowBorder = true;
			this._eiPrintDate.Size = new System.Drawing.Size(264, 26);
			this._eiPrintDate.TabIndex = 1;
			// 
			// _laValidDate
			// 
			this._laValidDate.Location = new System.Drawing.Point(8, 46);
			this._laValidDate.Name = "_laValidDate";
			this._laValidDate.Size = new System.Drawing.Size(90, 26);
			this._laValidDate.TabIndex = 2;
			this._laValidDate.Text = "使用期間(&V)";
			this._laValidDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbValidDate
			// 
			this._cbValidDate.Location = new System.Drawing.Point(104, 46);
			this._cbValidDate.Name = "_cbValidDate";
			this._cbValidDate.Size = new System.Drawing.Size(20, 26);
			this._cbValidDate.TabIndex = 3;
			this._cbValidDate.CheckedChanged += new System.EventHandler(this._cbValidDate_CheckedChanged);
			// 
			// _eiValidDate
			// 
			this._eiValidDate.AllowChangeEra = false;
			this._eiValidDate.DefaultEra = EraInput.Era.Heisei;
			this._eiValidDate.IsYearMonthDay = true;
			this._eiValidDate.Location = new System.Drawing.Point(128, 46);
			this._eiValidDate.Name = "_eiValidDate";
			this._eiValidDate.ShowBorder = true;
			this._eiValidDate.Size = new System.Drawing.Size(240, 26);
			this._eiValidDate.TabIndex = 4;
			// 
			// _laDentist
			// 
			this._laDentist.Location = new System.Drawing.Point(8, 80);
			this._laDentist.Name = "_laDentist";
			this._laDentist.Size = new System.Drawing.Size(90, 26);
			this._laDentist.TabIndex = 5;
			this._laDentist.Text = "担当医(&N)";
			this._laDentist.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbDentist
			// 
			this._tbDentist.Location = new System.Drawing.Point(104, 80);
			this._tbDentist.Name = "_tbDentist";
			this._tbDentist.Size = new System.Drawing.Size(264, 25);
			this._tbDentist.TabIndex = 6;
			// 
			// _cbAllowGeneric
			// 
			this._cbAllowGeneric.Location = new System.Drawing.Point(104, 112);
			this._cbAllowGeneric.Name = "_cbAllowGeneric";
			this._cbAllowGeneric.Size = new System.Drawing.Size(264, 24);
			this._cbAllowGeneric.TabIndex = 7;
			this._cbAllowGeneric.Text = "後発医薬品への変更可(&G)";
			// 
			// _laComment
			// 
			this._laComment.Location = new System.Drawing.Point(8, 142);
			this._laComment.Name = "_laComment";
			this._laComment.Size = new System.Drawing.Size(90, 26);
			this._laComment.TabIndex = 8;
			this._laComment.Text = "備考(&C)";
			this._laComment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbComment
			// 
			this._tbComment.Location = new System.Drawing.Point(104, 142);
			this._tbComment.Multiline = true;
			this._tbComment.Name = "_tbComment";
			this._tbComment.Size = new System.Drawing.Size(264, 56);
			this._tbComment.TabIndex = 9;
			// 
			// _psc
			// 
			this._psc.Location = new System.Drawing.Point(8, 208);
			this._psc.Name = "_psc";
			this._psc.Size = new System.Drawing.Size(360, 60);
			this._psc.TabIndex = 10;
			// 
			// _btnPreview
			// 
			this._btnPreview.Location = new System.Drawing.Point(118, 278);
			this._btnPreview.Name = "_btnPreview";
			this._btnPreview.Size = new System.Drawing.Size(80, 28);
			this._btnPreview.TabIndex = 11;
			this._btnPreview.Text = "プレビュー(&P)";
			this._btnPreview.UseVisualStyleBackColor = true;
			this._btnPreview.Click += new System.EventHandler(this._btn_Click);
			// 
			// _btnPrint
			// 
			this._btnPrint.Location = new System.Drawing.Point(204, 278);
			this._btnPrint.Name = "_btnPrint";
			this._btnPrint.Size = new System.Drawing.Size(80, 28);
			this._btnPrint.TabIndex = 12;
			this._btnPrint.Text = "印刷";
			this._btnPrint.UseVisualStyleBackColor = true;
			this._btnPrint.Click += new System.EventHandler(this._btn_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(290, 278);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(78, 28);
			this._btnCancel.TabIndex = 13;
			this._btnCancel.Text = "キャンセル";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// MedicineDocumentForm
			// 
			this.AcceptButton = this._btnPrint;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(378, 316);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnPrint);
			this.Controls.Add(this._btnPreview);
			this.Controls.Add(this._psc);
			this.Controls.Add(this._tbComment);
			this.Controls.Add(this._laComment);
			this.Controls.Add(this._cbAllowGeneric);
			this.Controls.Add(this._tbDentist);
			this.Controls.Add(this._laDentist);
			this.Controls.Add(this._eiValidDate);
			this.Controls.Add(this._cbValidDate);
			this.Controls.Add(this._laValidDate);
			this.Controls.Add(this._eiPrintDate);
			this.Controls.Add(this._laPrintDate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MedicineDocumentForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
