/*
 * Lets the user pick a printer and paper, and turns that choice into print documents. Settings are
 * created lazily from the name remembered for the document type, so the type must be set before
 * OnLoad or the first GetPrintDocument. Combo box changes and the page setup dialog both replace
 * the held settings and then go through OnPrinterChanged, which stores the name, refreshes the
 * paper label and raises PrinterChanged.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 印刷ダイアログに置く、プリンタと用紙の選択コントロールです。
	/// </summary>
	public class PrinterSettingControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private Label _laPrinter;
		private ComboBox _cbPrinter;
		private Label _laPaper;
		private Button _btnSetting;
		private PrinterDocumentType _pdt = PrinterDocumentType.Default;
		/// <summary>
		/// Null until EnsurePrinterSettings first runs; after that it is only replaced, never set
		/// back to null.
		/// </summary>
		private PrinterSettings _ps = null;
		/// <summary>
		/// Paper chosen in the page setup dialog; null means the printer's default page settings
		/// apply.
		/// </summary>
		private PageSettings _pgs = null;
		/// <summary>
		/// True while SelectPrinter sets the combo box, so the SelectedIndexChanged handler ignores
		/// that change.
		/// </summary>
		private bool _bSelecting = false;
		public event EventHandler PrinterChanged;

		public PrinterSettingControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 文書の種類です。最初に選ぶプリンタ(PreferPrinters)を決めます。
		/// </summary>
		public PrinterDocumentType PrinterDocumentType
		{
			get { return this._pdt; }
			set { this._pdt = value; }
		}

		/// <summary>
		/// Returns a new PrintDocument for the chosen printer and paper on each call, so handlers
		/// that callers attach never pile up.
		/// </summary>
		public PrintDocument GetPrintDocument()
		{
			this.EnsurePrinterSettings();
			PrintDocument pd = new PrintDocument();
			pd.PrintController = new PagePrintController(pd.PrintController);
			// Cloned so later changes in this control do not alter a document already handed out,
			// and changes to the document do not reach the control.
			pd.PrinterSettings = (PrinterSettings)this._ps.Clone();
			if (this._pgs != null)
				pd.DefaultPageSettings = (PageSettings)this._pgs.Clone();
			return pd;
		}

		/// <summary>
		/// Starts from the printer remembered for the document type; "" means the default printer.
		/// </summary>
		private void EnsurePrinterSettings()
		{
			if (this._ps == null)
			{
				this._ps = new PrinterSettings();
				string str = PreferPrinters.GetPrinterName(this._pdt);
				if (!string.IsNullOrEmpty(str))
					this._ps.PrinterName = str;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (this.DesignMode)
				return;
			this.EnsurePrinterSettings();
			foreach (string str in PrinterSettings.InstalledPrinters)
				this._cbPrinter.Items.Add(str);
			this.SelectPrinter();
			this.ShowPaper();
		}

		/// <summary>
		/// Shows the current printer in the list without raising PrinterChanged.
		/// </summary>
		private void SelectPrinter()
		{
			this._bSelecting = true;
			this._cbPrinter.SelectedItem = this._ps.PrinterName;
			this._bSelecting = false;
		}

		private void ShowPaper()
		{
			// Without an installed printer there is no paper to show, and reading it would throw.
			if (!this._ps.IsValid)
			{
				this._laPaper.Text = "";
				return;
			}
			PageSettings pgs = this._pgs != null ? this._pgs : this._ps.DefaultPageSettings;
			this._laPaper.Text = pgs.PaperSize.PaperName + (pgs.Landscape ? " 横" : "");
		}

		/// <summary>
		/// The choice is remembered per document type for the next dialog.
		/// </summary>
		private void OnPrinterChanged()
		{
			// This saves the settings file on every printer change, because SetPrinterName calls
			// Global.Save.
			PreferPrinters.SetPrinterName(this._pdt, this._ps.PrinterName);
			this.ShowPaper();
			if (this.PrinterChanged != null)
				this.PrinterChanged(this, EventArgs.Empty);
		}

		private void _cbPrinter_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this._bSelecting || this._cbPrinter.SelectedItem == null)
				return;
			// Fresh settings drop options that the page setup dialog set on the previous printer.
			this._ps = new PrinterSettings();
			this._ps.PrinterName = (string)this._cbPrinter.SelectedItem;
			// Paper chosen for the previous printer may not exist on the new one.
			this._pgs = null;
			this.OnPrinterChanged();
		}

		private void _btnSetting_Click(object sender, EventArgs e)
		{
			this.EnsurePrinterSettings();
			PageSetupDialog dlg = new PageSetupDialog();
			// The dialog works on clones, so Cancel leaves the held settings untouched.
			dlg.PrinterSettings = (PrinterSettings)this._ps.Clone();
			// With no saved page settings, the dialog starts from the default page of the cloned
			// printer.
			dlg.PageSettings = this._pgs != null ? (PageSettings)this._pgs.Clone() : new PageSettings(dlg.PrinterSettings);
			dlg.AllowPrinter = true;
			if (DialogResult.OK == dlg.ShowDialog(this))
			{
				// The user may switch printers inside the dialog (AllowPrinter), so the combo box
				// is synced before the change is reported.
				this._ps = dlg.PrinterSettings;
				this._pgs = dlg.PageSettings;
				this.SelectPrinter();
				this.OnPrinterChanged();
			}
			dlg.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード
		private void InitializeComponent()
		{
			this._laPrinter = new System.Windows.Forms.Label();
			this._cbPrinter = new System.Windows.Forms.ComboBox();
			this._laPaper = new System.Windows.Forms.Label();
			this._btnSetting = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _laPrinter
			// 
			this._laPrinter.AutoSize = true;
			this._laPrinter.Location = new System.Drawing.Point(0, 7);
			this._laPrinter.Name = "_laPrinter";
			this._laPrinter.TabIndex = 0;
			this._laPrinter.Text = "プリンタ";
			// 
			// _cbPrinter
			// 
			this._cbPrinter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._cbPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbPrinter.Location = new System.Drawing.Point(56, 3);
			this._cbPrinter.Name = "_cbPrinter";
			this._cbPrinter.Size = new System.Drawing.Size(194, 20);
			this._cbPrinter.TabIndex = 1;
			this._cbPrinter.SelectedIndexChanged += new System.EventHandler(this._cbPrinter_SelectedIndexChanged);
			// 
			// _laPaper
			// 
			this._laPaper.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._laPaper.AutoEllipsis = true;
			this._laPaper.Location = new System.Drawing.Point(0, 34);
			this._laPaper.Name = "_laPaper";
			this._laPaper.Size = new System.Drawing.Size(160, 20);
			this._laPaper.TabIndex = 2;
			// 
			// _btnSetting
			// 
			this._btnSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnSetting.Location = new System.Drawing.Point(166, 30);
			this._btnSetting.Name = "_btnSetting";
			this._btnSetting.Size = new System.Drawing.Size(84, 26);
			this._btnSetting.TabIndex = 3;
			this._btnSetting.Text = "用紙設定...";
			this._btnSetting.UseVisualStyleBackColor = true;
			this._btnSetting.Click += new System.EventHandler(this._btnSetting_Click);
			// 
			// PrinterSettingControl
			// 
			this.Controls.Add(this._btnSetting);
			this.Controls.Add(this._laPaper);
			this.Controls.Add(this._cbPrinter);
			this.Controls.Add(this._laPrinter);
			this.Name = "PrinterSettingControl";
			this.Size = new System.Drawing.Size(253, 60);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
