/*
 * A dialog that picks the treatment month and the receipt printer; after it closes, the caller
 * reads the button result, the month and a new PrintDocument.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 開いている患者のレセプト印刷です。プレビューは OK、印刷は Yes で閉じます。
	/// </summary>
	public class PrintRezeptForm : StandardForm
	{
		private Label _laDate;
		private DateTimePicker _dtp;
		private PrinterSettingControl _psc;
		private Button _btnPreview;
		private Button _btnPrint;
		private Button _btnCancel;

		public PrintRezeptForm()
		{
			InitializeComponent();
			// The type must be set before the control's OnLoad, because the control's settings are
			// created once from the printer remembered for this type.
			this._psc.PrinterDocumentType = PrinterDocumentType.Rezept;
		}

		/// <summary>
		/// 診療年月です。呼び出し側は最終診療日を渡し、読み出すとその月の1日になります
		/// (レセプト発行の診療年月と同じく、月の途中の日で未来院請求の月を決めないため)。
		/// </summary>
		public DateTime TargetDate
		{
			get { return new DateTime(this._dtp.Value.Year, this._dtp.Value.Month, 1); }
			set { this._dtp.Value = value; }
		}

		public PrintDocument GetPrintDocument()
		{
			return this._psc.GetPrintDocument();
		}

		private void InitializeComponent()
		{
			this._laDate = new Label();
			this._dtp = new DateTimePicker();
			this._psc = new PrinterSettingControl();
			this._btnPreview = new Button();
			this._btnPrint = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(276, 144);
			this._laDate.AutoSize = true;
			this._laDate.Location = new Point(12, 15);
			this._laDate.Text = "診療年月";
			this._dtp.CustomFormat = "yyyy年M月";
			this._dtp.Format = DateTimePickerFormat.Custom;
			this._dtp.Location = new Point(90, 12);
			this._dtp.Size = new Size(120, 19);
			this._psc.Location = new Point(12, 40);
			this._psc.Size = new Size(253, 60);
			this._btnPreview.DialogResult = DialogResult.OK;
			this._btnPreview.Location = new Point(28, 109);
			this._btnPreview.Size = new Size(75, 27);
			this._btnPreview.Text = "プレビュー";
			this._btnPrint.DialogResult = DialogResult.Yes;
			this._btnPrint.Location = new Point(109, 109);
			this._btnPrint.Size = new Size(75, 27);
			this._btnPrint.Text = "印刷";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(190, 109);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnPreview;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._laDate, this._dtp, this._psc, this._btnPreview, this._btnPrint, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintRezeptForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "レセプト印刷";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
