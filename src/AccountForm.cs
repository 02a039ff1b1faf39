/*
 * A dialog that totals a patient's bill for one treatment day and prints a receipt for it. On load
 * it rebuilds an AccountInfo from the cure unit's stored account row, pulls the previous visit's
 * outstanding fee and unmatched amount, and asks the Karte for the score and insurance fee. The
 * fee text boxes write into that AccountInfo as they change and keep the total label current. The
 * print and preview buttons share one handler, which picks a receipt layout and prints through
 * pd_PrintPage. The detailed layout can span several pages. On close the AccountInfo and its total
 * are written back to the cure unit.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class AccountForm : StandardForm
	{
	#region Private Fields (28) 
		private readonly Regex _reg = new Regex("[0-9]+$");
		/// <summary>
		/// Outstanding fee carried over from the previous account, or 0 when there is none; it is
		/// added into every total shown and printed.
		/// </summary>
		private int _iLastOutstandingFee;
		/// <summary>
		/// Index of the next detail row to print; it carries the position across the pages of one
		/// detailed receipt and is reset to 0 before and after each job.
		/// </summary>
		private int _iPrint;
		private Karte _k;
		/// <summary>
		/// The account being edited; it is shared by the text box handlers, the printing code and
		/// OnClosed.
		/// </summary>
		private AccountInfo _ai;
		private CureUnit _cu;
		private DailyUnit _du;
		private Button _btnCancel;
		private Button _btnOK;
		private Label _laScore;
		private PrinterSettingControl _psc;
		private PrintForm _pf;
		private CheckBox _cbDetail;
		private IContainer components;
		/// <summary>
		/// Period the receipt covers; the print handler sets it to the single cure date before each
		/// job.
		/// </summary>
		private DateRange _dr = new DateRange();
		private DateTime _dtPrintDate = new DateTime();
		private DateTime _dtTarget;
		private EraInput _ei;
		private Label _laDate;
		private Label _laInsuranceFee;
		private Label _laOwnExpenseFee;
		private Label label1;
		private TextBox _tbOwnExpenseFee;
		private TextBox _tbGoodsPrice;
		private Label _laScoreValue;
		private Label _laInsuranceFeeValue;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		private Label label7;
		private Label label8;
		private TextBox _tbOutstandingFee;
		private Label _laTotal;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private Button _btnPreview;
		private Label label2;
		private Label label9;
		private Label _laOutstandingFeeValue;
		private ComboBox _comReceiptPaperSize;
		private Label _laPaperSize;
		private Label label10;
		private TextBox _tbAdjustmentFee;
		private ComboBox _comAdjustmentComment;
		private Label _lPrinted;
		private TextBox _tbOwnExpenseMemo3;
		private TextBox _tbOwnExpenseMemo2;
		private TextBox _tbOwnExpenseMemo1;
		private Label label11;
		private TextBox _tbGoodsMemo3;
		private TextBox _tbGoodsMemo2;
		private TextBox _tbGoodsMemo1;
		private Label _laOwnExpenseMemo;
		private bool _bReprint;
		private bool _bCopy;

		#endregion Private Fields 
		#region Public Constructors (1) 

		/// <summary>
		/// The preview and print buttons stay disabled unless the license is valid for the target
		/// date.
		/// </summary>
		public AccountForm(Karte k, DateTime dtTarget, CureUnit cu)
		{
			InitializeComponent();

			Font = Global.GetUIFont(Global.HasMeirio ? 9 : 11);

			_k = k;
			_dtTarget = dtTarget;
			_cu = cu;
			_du = _k.GetDailyUnit(cu);

			_btnPreview.Enabled = EagleLicense.HasValidLicenseKey(dtTarget);
			_btnOK.Enabled = EagleLicense.HasValidLicenseKey(dtTarget);
		}

		#endregion Public Constructors 
		#region Protected Methods (3) 

		protected override void OnClosed(EventArgs e)
		{
			// The form closes this way after printing too, because the print button has
			// DialogResult.OK, so the edited account is always written back.
			_cu.AccountRow[0].ExtraData = _ai;
			// Income is stored with the previous outstanding fee included in the total.
			_ai.Income = _ai.GetTotal(_iLastOutstandingFee);

			base.OnClosed(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) components.Dispose();

			base.Dispose(disposing);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			_comReceiptPaperSize.SelectedItem = Global.Setting.ReceiptPaperSize;
			_k.Profiles.GetProfile(_du.CureDate);

			AccountInfo preAi = null;
			// A stored account is reused only when there is exactly one account row and its extra
			// data is an AccountInfo; otherwise the account starts from a null source.
			if ((_cu.AccountRow.Count == 1) && (_cu.AccountRow[0].ExtraData.GetType() == typeof(AccountInfo)))
				preAi = (AccountInfo)_cu.AccountRow[0].ExtraData;

			_ai = new AccountInfo(preAi);
			if (_ai.Printed) _lPrinted.Text = "領収書印刷済み";

			AccountInfo prevAi = _k.GetPrevAccountInfo(_cu);
			if (prevAi != null)
			{
				_iLastOutstandingFee = prevAi.OutstandingFee;
				// A nonzero mismatch from the previous account becomes this account's adjustment
				// fee, labelled as a refund when negative and as a shortfall when positive.
				if (prevAi.UnmatchAmount != 0)
				{
					_ai.AdjustmentFeeComment = (prevAi.UnmatchAmount < 0) ? "返金" : "不足金";
					_ai.AdjustmentFee = prevAi.UnmatchAmount;
				}
			}

			_k.GetFee(_du, _cu, CalculateMode.Quick, null, out _ai.Score, out _ai.InsuranceFee);

			_laScoreValue.Text = _ai.Score.ToString("#,##0");
			_laInsuranceFeeValue.Text = _ai.InsuranceFee.ToString("#,##0");
			_laOutstandingFeeValue.Text = _iLastOutstandingFee.ToString("#,##0");
			// The boxes are filled before their TextChanged handlers are attached below, so
			// loading the values does not re-parse them into the account.
			_tbOwnExpenseFee.Text = _ai.OwnExpenseFee.ToString();
			_tbGoodsPrice.Text = _ai.GoodsPrice.ToString();
			_tbOutstandingFee.Text = _ai.OutstandingFee.ToString();
			_tbAdjustmentFee.Text = _ai.AdjustmentFee.ToString();
			_comAdjustmentComment.Text = _ai.AdjustmentFeeComment;
			_tbOwnExpenseMemo1.Text = _ai.OwnExpenseMemo1;
			_tbOwnExpenseMemo2.Text = _ai.OwnExpenseMemo2;
			_tbOwnExpenseMemo3.Text = _ai.OwnExpenseMemo3;
			_tbGoodsMemo1.Text = _ai.GoodsMemo1;
			_tbGoodsMemo2.Text = _ai.GoodsMemo2;
			_tbGoodsMemo3.Text = _ai.GoodsMemo3;

			if (_comAdjustmentComment.Text == "")
				_comAdjustmentComment.Text = "調整金";

			_laTotal.Text = _ai.GetTotal(_iLastOutstandingFee).ToString("#,##0 円");

			_ei.Date = Global.Today;

			_tbOwnExpenseFee.TextChanged += _tbOwnExpenseFee_TextChanged;
			_tbOutstandingFee.TextChanged += _tbOutstandingFee_TextChanged;
			_tbGoodsPrice.TextChanged += _tbGoodsPrice_TextChanged;
			_tbAdjustmentFee.TextChanged += _tbAdjustmentFee_TextChanged;
			_comAdjustmentComment.TextChanged += _comAdjustmentComment_TextChanged;

			// Setting Checked runs _cbDetail_CheckedChanged, which switches the paper list, clears
			// the memo boxes and saves the setting.
			if (Global.Setting.Clinic.AllowDetailedReceipt && Global.Setting.DetailReceipt)
				_cbDetail.Checked = true;
		}
		#endregion Protected Methods 
		#region Private Methods (13) 

		/// <summary>
		/// The sequence picks the receipt layout. It is 12 for the detailed layout, and otherwise
		/// 10 or 9 depending on whether the setting is a postcard receipt. These are the three
		/// sequences parsed in _btn_Click and handled in pd_PrintPage.
		/// </summary>
		private int GetPaperSequence(bool bDetail)
		{
			if (!bDetail)
				return Global.Setting.IsHagakiReceipt() ? 10 : 9; 
			
			return 12;
		}

		/// <summary>
		/// The first printer paper whose name, converted to katakana, contains the layout's paper
		/// name is used. A postcard layout also accepts a name containing ﾊｶﾞｷ, or A6 on one
		/// printer model matched by name. If nothing matches, the printer's default size stays.
		/// Orientation is always set.
		/// </summary>
		private PageSettings SetPageSettings(PrintDocument pd, PageSettings ps, int iSequence)
		{
			string sPaperSize = _pf.GetPaperSize(iSequence);
			if (sPaperSize != "")
			{
				bool bEpson = (pd.PrinterSettings.PrinterName.IndexOf("EPSON") >= 0) && 
					(pd.PrinterSettings.PrinterName.IndexOf("PX-B300") >= 0);

				foreach (PaperSize p in pd.PrinterSettings.PaperSizes)
				{
					string sKatakanaName = Util.ToKatakana(p.PaperName);
					if ((sKatakanaName.IndexOf(sPaperSize) >= 0) || 
						((sPaperSize == "POSTCARD") && ((sKatakanaName.IndexOf("ﾊｶﾞｷ") >= 0) || (bEpson && (sKatakanaName.IndexOf("A6") >= 0)))))
					{
						ps.PaperSize = p;
						break;
					}
				}
			}
			ps.Landscape = _pf.GetLandscape(iSequence);
			return ps;
		}

		private void _tbOwnExpenseFee_TextChanged(object sender, EventArgs e)
		{
			int iOwnExpenseFee = 0;
			// Empty or unparsable text, including an out-of-range number, counts as 0, so the
			// total never fails to update.
			try
			{
				if (_tbOwnExpenseFee.Text.Length > 0)
					iOwnExpenseFee = int.Parse(_tbOwnExpenseFee.Text);
			}
			catch
			{
			}
			_ai.OwnExpenseFee = iOwnExpenseFee;
			_laTotal.Text = _ai.GetTotal(_iLastOutstandingFee).ToString("#,##0 円");
		}

		private void _tbGoodsPrice_TextChanged(object sender, EventArgs e)
		{
			int iGoodsPrice = 0;
			try
			{
				if (_tbGoodsPrice.Text.Length > 0)
					iGoodsPrice = int.Parse(_tbGoodsPrice.Text);
			}
			catch
			{
			}
			_ai.GoodsPrice = iGoodsPrice;
			_laTotal.Text = _ai.GetTotal(_iLastOutstandingFee).ToString("#,##0 円");
		}

		private void _tbOutstandingFee_TextChanged(object sender, EventArgs e)
		{
			int iOutstandingFee = 0;
			try
			{
				if (_tbOutstandingFee.Text.Length > 0)
					iOutstandingFee = int.Parse(_tbOutstandingFee.Text);
			}
			catch
			{
			}
			_ai.OutstandingFee = iOutstandingFee;
			_laTotal.Text = _ai.GetTotal(_iLastOutstandingFee).ToString("#,##0 円");
		}

		private void _tbAdjustmentFee_TextChanged(object sender, EventArgs e)
		{
			int iAdjustmentFee = 0;
			try
			{
				if (_tbAdjustmentFee.Text.Length > 0)
					iAdjustmentFee = int.Parse(_tbAdjustmentFee.Text);
			}
			catch
			{
			}
			_ai.AdjustmentFee = iAdjustmentFee;
			_laTotal.Text = _ai.GetTotal(_iLastOutstandingFee).ToString("#,##0 円");
		}

		private void _comAdjustmentComment_TextChanged(object sender, EventArgs e)
		{
			_ai.AdjustmentFeeComment = _comAdjustmentComment.Text;
		}

		/// <summary>
		/// This handler serves both the preview and the print button. The print form is loaded and
		/// parsed once, on the first click. The page cursor is reset and the layout chosen before
		/// the PrintPage handler is attached. The handler is detached after the job.
		/// </summary>
		private void _btn_Click(object sender, EventArgs e)
		{
			if (!Util.ValidPrinter(true)) return;

			var b = sender as Button;

			Global.FireEvent();

			Cursor = Cursors.WaitCursor;
			if (_pf == null)
			{
				_pf = new PrintForm();
				_pf.LoadForm(PrintDataFolder.ReceiptOverlay);

				_pf.ParseForm(9);
				_pf.ParseForm(10);
				_pf.ParseForm(12);
			}

			_dtPrintDate = _ei.Date;

			_dr = new DateRange(_du.CureDate, _du.CureDate);
			_iPrint = 0;
			_pf.SetCurrent(GetPaperSequence(_cbDetail.Checked));

			PrintDocument pd = _psc.GetPrintDocument();
			pd.PrintPage += pd_PrintPage;

			var ps = new PageSettings(pd.PrinterSettings);

			pd.DefaultPageSettings = SetPageSettings(pd, ps, GetPaperSequence(_cbDetail.Checked));

			Cursor = Cursors.Default;
			try
			{
				// プリント時に保存するのは実装的に難しいので、この時点で保存する
				_ai.OwnExpenseMemo1 = _tbOwnExpenseMemo1.Text;
				_ai.OwnExpenseMemo2 = _tbOwnExpenseMemo2.Text;
				_ai.OwnExpenseMemo3 = _tbOwnExpenseMemo3.Text;
				_ai.GoodsMemo1 = _tbGoodsMemo1.Text;
				_ai.GoodsMemo2 = _tbGoodsMemo2.Text;
				_ai.GoodsMemo3 = _tbGoodsMemo3.Text;
				if (b.Equals(_btnPreview))
				{
					var ppd = new PrintPreviewDialog();
					ppd.Document = pd;
					ppd.WindowState = FormWindowState.Maximized;
					ppd.PrintPreviewControl.Zoom = 1.5;
					Cursor = Cursors.Default;
					ppd.ShowDialog();
				}
				else
				{
					Cursor = Cursors.WaitCursor;
					pd.Print();
				}


			}
			catch
			{
				// Any exception from preview or printing is reported as a missing printer.
				GlobalMethod.ShowNoPrinter(PrinterDocumentType.Receipt);
			}
			Cursor = Cursors.Default;
			pd.PrintPage -= pd_PrintPage;

			// This runs after either branch, including when the catch block ran.
			_ai.Printed = true;
		}

		/// <summary>
		/// Only the first companion marked current is printed. The origin is shifted 3 mm left, and
		/// up by 5 mm for postcard receipts or 3 mm otherwise. Small receipts are always one page.
		/// The detailed receipt asks for another page while rows remain.
		/// </summary>
		private void pd_PrintPage(object sender, PrintPageEventArgs e)
		{
			if (_pf == null) return;

			foreach (PrintFormCompanion pfc in _pf.List)
			{
				if (!pfc.Current) continue;

				e.Graphics.PageUnit = GraphicsUnit.Millimeter;
				if (Global.Setting.IsHagakiReceipt())
					e.Graphics.TranslateTransform(-3, -5);
				else
					e.Graphics.TranslateTransform(-3, -3);

				pfc.Layer.PrintInvalidString(_dr.Start, e.Graphics);

				switch (pfc.Sequence)
				{
				case 9: 
				case 10:
					GlobalMethod.PrintSmallReceipt(pfc, e.Graphics, _k, _dr, _du, _cu, _ai, _iLastOutstandingFee, _dtPrintDate);
					e.HasMorePages = false;
					break;
				case 12:
					e.HasMorePages = PrintB5Receipt(pfc, e.Graphics);
					break;
				}
				e.Graphics.ResetTransform();
				break;
			}
		}

		private void PrintOverlay(PrintFormCompanion pfc, Graphics g, int cRow)
		{
			foreach (PrintDataBase pdb in pfc.Layer.List)
			{
				// Overlay items 53 to 71 are the detail row graphics, and only the first cRow of
				// them are drawn. For example, cRow 3 draws 53, 54 and 55 and skips 56 to 71. All
				// other items are always drawn.
				int iIndex = pdb.Index - 53;
				if (pdb.Index <= 52 || pdb.Index >= 72 || (iIndex >= 0 && iIndex < cRow))
					pfc.Layer.Render(g, pdb, 0);
			}

			pfc.Data.RenderData(g, 11, _k.PatientCodeNumber);
			pfc.Data.RenderData(g, 12, _k.Profiles.GetProfileItemString("Name", _du.CureDate));

			string sTerm;
			// A single day prints as that date followed by 分. A range prints both dates and the
			// number of days between the parentheses.
			if (!_dr.IsRange)
				sTerm = Util.DateStringFromObject(_du.CureDate, "D") + "分";
			else
			{
				sTerm = Util.DateStringFromObject(_dr.Start, "D");
				sTerm += "～";
				sTerm += Util.DateStringFromObject(_dr.End, "D");
				sTerm += string.Format("({0}日分)", _k.GetDays(_dr));
			}

			pfc.Data.RenderData(g, 21, sTerm);
			pfc.Data.RenderData(g, 32, Util.DateStringFromObject(_dtPrintDate, "D"));

			BurdenData burden = _k.Profiles.GetProfile(_du.CureDate).BurdenData;
			// The burden rate is divided by ten to print as 割, so 30 prints as 3割.
			pfc.Data.RenderData(g, 34, (burden.BurdenRate / 10) + "割");
			pfc.Data.RenderData(g, 35, _k.Profiles.GetProfileItemString("FamilyType", _du.CureDate));

			if (_bReprint)
				pfc.Data.RenderData(g, 1, "再発行");
			if (_bCopy)
				pfc.Data.RenderData(g, 2, "控え");
		}

		/// <summary>
		/// This prints one page of the detailed receipt and returns true while rows remain. The fee
		/// is recalculated in complex mode on every page to rebuild the detail rows.
		/// </summary>
		private bool PrintB5Receipt(PrintFormCompanion pfc, Graphics g)
		{
			if (!pfc.Current) return false;

			var ht = new Hashtable();
			int iFee;
			int iInsuranceFee;
			_k.GetFee(_du, _cu, CalculateMode.Complex, ht, out iFee, out iInsuranceFee);

			ArrayList list = SortReceiptDetails(ht);

			PrintOverlay(pfc, g, list.Count);
			// The page number comes from the row cursor at 20 rows a page, so _iPrint 20 prints
			// page 2.
			pfc.Data.RenderData(g, 31, (_iPrint / 20 + 1).ToString());

			var s = new string[] { @"請求額合計", null };
			BurdenData burden = _k.Profiles.GetProfile(_du.CureDate).BurdenData;
			if (Global.Setting.Clinic.PrintScore)
			{
				s[0] += "保険診療合計点数 × 10円 × " + burden.BurdenRate + "%)";
				s[1] = "点数小計";
				pfc.Data.RenderData(g, 242, s[0]);
				pfc.Data.RenderData(g, 261, "保険点数");
				pfc.Data.RenderData(g, 262, s[1]);
				pfc.Data.RenderData(g, 263, "保険診療合計点数");
			}
			else
			{
				s[0] += "保険診療合計金額 × " + burden.BurdenRate + "%)";
				s[1] = @"金額小計";
				pfc.Data.RenderData(g, 242, s[0]);
				pfc.Data.RenderData(g, 261, "保険金額");
				pfc.Data.RenderData(g, 262, s[1]);
				pfc.Data.RenderData(g, 263, "保険診療合計金額");
			}
			pfc.Data.RenderTextData(g, 22, "請求期間", StringAlignment.Center, StringAlignment.Center);

			GlobalMethod.PrintOfficeInformation(pfc, g, _dtPrintDate, 251);

			int iCurrent = _iPrint;
			while (_iPrint < list.Count && _iPrint - iCurrent < 20)
			{
				// Each row uses five fields starting at 41 in steps of 10. The third row on a page
				// uses 61 to 65 for group, text, score, multiple and product.
				int i = (_iPrint - iCurrent) * 10 + 41;
				var r = (ReceiptDetailItem)list[_iPrint];

				pfc.Data.RenderData(g, i, r.Group);
				pfc.Data.RenderData(g, i + 1, r.Text);
				GlobalMethod.RenderAmount(pfc, g, i + 2, r.Score);
				pfc.Data.RenderData(g, i + 3, r.Multiple.ToString("#,##0"));
				GlobalMethod.RenderAmount(pfc, g, i + 4, r.Score * r.Multiple);
				++_iPrint;
			}

			// When rows remain, a diagonal line is drawn across the totals area and the totals are
			// left for the last page.
			if (list.Count > _iPrint)
			{
				var psl = new PrintShapeLine(false);
				PrintShapeData sd1 = pfc.Data.GetPrintShapeData(241);
				PrintShapeData sd2 = pfc.Data.GetPrintShapeData(248);
				psl.Start = new PointF(sd1.Start.X, sd2.End.Y);
				psl.End = new PointF(sd2.End.X, sd1.Start.Y);

				pfc.Data.Render(g, psl, 0);
				return true;
			}

			int iFee1 = _ai.GetTotal(_iLastOutstandingFee);
			int iFee2 = 0;
			int iFee3 = 0;
			int iFee4 = _ai.OutstandingFee;

			// The insurance fee printed here comes from the complex calculation; the later
			// reassignment does not reprint it.
			GlobalMethod.RenderMoney(pfc, g, 243, iInsuranceFee);

			if (_dr.IsRange)
				GlobalMethod.CalcBetween(_k, _dr, out iFee, out iFee1, out iFee2, out iFee3);
			else
			{
				iInsuranceFee = _ai.InsuranceFee;
				iFee2 = _ai.OwnExpenseFee;
				iFee3 = _ai.GoodsPrice;
			}

			GlobalMethod.RenderMoney(pfc, g, 246, iFee2);
			GlobalMethod.RenderMoney(pfc, g, 247, iFee3);
			GlobalMethod.RenderAmount(pfc, g, 241, iFee);
			GlobalMethod.RenderMoney(pfc, g, 244, _iLastOutstandingFee);
			GlobalMethod.RenderMoney(pfc, g, 245, iFee4);

			pfc.Data.RenderShapeData(g, 248, iFee1.ToString("#,##0") + " 円", 150, false, StringAlignment.Far, StringAlignment.Center);

			// Resetting the cursor lets the next job start from the first row.
			_iPrint = 0;
			return false;
		}

		/// <summary>
		/// Only items whose group appears in SimpleReceiptGroups are kept. They are then ordered by
		/// group index and code number.
		/// </summary>
		private ArrayList SortReceiptDetails(Hashtable ht)
		{
			var list = new ArrayList();
			foreach (string s in GlobalMethod.SimpleReceiptGroups)
			{
				foreach (ReceiptDetailItem r in ht.Values)
				{
					if (s == r.Group)
						list.Add(r);
				}
			}

			list.Sort(new ReceiptDetailItemComparision());
			return list;
		}

		private void _tb_KeyPress(object sender, KeyPressEventArgs e)
		{
			var tb = (TextBox)sender;
			// Only the digits 0 to 9 and backspace pass; pasted text is not filtered here, which
			// is why the TextChanged handlers tolerate bad input.
			if ((e.KeyChar < 0x30) || (e.KeyChar > 0x39))
			{
				if (e.KeyChar != 8)
					e.Handled = true;
			}
		}

		private void _tb_KeyPress2(object sender, KeyPressEventArgs e)
		{
			var tb = (TextBox)sender;
			if ((e.KeyChar < 0x30) || (e.KeyChar > 0x39))
			{
				// This also accepts a minus sign, because the adjustment fee can be negative for a
				// refund.
				if ((e.KeyChar != 8) && (e.KeyChar != '-'))
					e.Handled = true;
			}
		}

		/// <summary>
		/// The print button carries DialogResult.OK and closes the dialog, while the preview button
		/// has no result and leaves it open.
		/// </summary>
		private void InitializeComponent()
		{
			_btnCancel = new Button();
			_btnOK = new Button();
			_laScore = new Label();
			_psc = new PrinterSettingControl();
			_cbDetail = new CheckBox();
			_ei = new EraInput();
			_laDate = new Label();
			_laInsuranceFee = new Label();
			_laOwnExpenseFee = new Label();
			label1 = new Label();
			_tbOwnExpenseFee = new TextBox();
			_tbGoodsPrice = new TextBox();
			_laScoreValue = new Label();
			_laInsuranceFeeValue = new Label();
			label3 = new Label();
			label4 = new Label();
			label5 = new Label();
			label6 = new Label();
			label7 = new Label();
			label8 = new Label();
			_tbOutstandingFee = new TextBox();
			_laTotal = new Label();
			groupBox1 = new GroupBox();
			label11 = new Label();
			_tbGoodsMemo3 = new TextBox();
			_tbGoodsMemo2 = new TextBox();
			_tbGoodsMemo1 = new TextBox();
			_laOwnExpenseMemo = new Label();
			_tbOwnExpenseMemo3 = new TextBox();
			_tbOwnExpenseMemo2 = new TextBox();
			_tbOwnExpenseMemo1 = new TextBox();
			_comAdjustmentComment = new ComboBox();
			label10 = new Label();
			_tbAdjustmentFee = new TextBox();
			label2 = new Label();
			label9 = new Label();
			_laOutstandingFeeValue = new Label();
			groupBox2 = new GroupBox();
			_btnPreview = new Button();
			_comReceiptPaperSize = new ComboBox();
			_laPaperSize = new Label();
			_lPrinted = new Label();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			SuspendLayout();
			// 
			// _btnCancel
			// 
			_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btnCancel.AutoSize = true;
			_btnCancel.DialogResult = DialogResult.Cancel;
			_btnCancel.FlatStyle = FlatStyle.System;
			_btnCancel.Location = new Point(658, 423);
			_btnCancel.Name = "_btnCancel";
			_btnCancel.Size = new Size(82, 27);
			_btnCancel.TabIndex = 10;
			_btnCancel.Text = "閉じる";
			// 
			// _btnOK
			// 
			_btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btnOK.AutoSize = true;
			_btnOK.DialogResult = DialogResult.OK;
			_btnOK.FlatStyle = FlatStyle.System;
			_btnOK.Location = new Point(577, 423);
			_btnOK.Name = "_btnOK";
			_btnOK.Size = new Size(75, 27);
			_btnOK.TabIndex = 9;
			_btnOK.Text = "印刷";
			_btnOK.Click += _btn_Click;
			// 
			// _laScore
			// 
			_laScore.AutoSize = true;
			_laScore.Location = new Point(18, 30);
			_laScore.Name = "_laScore";
			_laScore.Size = new Size(56, 18);
			_laScore.TabIndex = 0;
			_laScore.Text = "保険点数";
			// 
			// _psc
			// 
			_psc.Font = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			_psc.Location = new Point(11, 371);
			_psc.Margin = new Padding(3, 4, 3, 4);
			_psc.Name = "_psc";
			_psc.PrinterDocumentType = PrinterDocumentType.Receipt;
			_psc.Size = new Size(253, 60);
			_psc.TabIndex = 5;
			// 
			// _cbDetail
			// 
			_cbDetail.AutoSize = true;
			_cbDetail.FlatStyle = FlatStyle.System;
			_cbDetail.Location = new Point(597, 118);
			_cbDetail.Name = "_cbDetail";
			_cbDetail.Size = new Size(134, 23);
			_cbDetail.TabIndex = 3;
			_cbDetail.Text = "明細を印刷する(&E)";
			_cbDetail.CheckedChanged += _cbDetail_CheckedChanged;
			// 
			// _ei
			// 
			_ei.AllowChangeEra = true;
			_ei.Date = new DateTime((long)(0));
			_ei.DefaultEra = EraInput.Era.Heisei;
			_ei.IsYearMonthDay = true;
			_ei.Location = new Point(99, 116);
			_ei.Name = "_ei";
			_ei.ShowBorder = true;
			_ei.Size = new Size(218, 26);
			_ei.TabIndex = 2;
			// 
			// _laDate
			// 
			_laDate.AutoSize = true;
			_laDate.Location = new Point(12, 119);
			_laDate.Name = "_laDate";
			_laDate.Size = new Size(68, 18);
			_laDate.TabIndex = 1;
			_laDate.Text = "印刷日(&D):";
			_laDate.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _laInsuranceFee
			// 
			_laInsuranceFee.AutoSize = true;
			_laInsuranceFee.Location = new Point(18, 60);
			_laInsuranceFee.Name = "_laInsuranceFee";
			_laInsuranceFee.Size = new Size(56, 18);
			_laInsuranceFee.TabIndex = 3;
			_laInsuranceFee.Text = "保険金額";
			// 
			// _laOwnExpenseFee
			// 
			_laOwnExpenseFee.AutoSize = true;
			_laOwnExpenseFee.Location = new Point(257, 30);
			_laOwnExpenseFee.Name = "_laOwnExpenseFee";
			_laOwnExpenseFee.Size = new Size(61, 18);
			_laOwnExpenseFee.TabIndex = 15;
			_laOwnExpenseFee.Text = "自費金額:";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(496, 30);
			label1.Name = "label1";
			label1.Size = new Size(61, 18);
			label1.TabIndex = 22;
			label1.Text = "雑貨金額:";
			// 
			// _tbOwnExpenseFee
			// 
			_tbOwnExpenseFee.ImeMode = ImeMode.Disable;
			_tbOwnExpenseFee.Location = new Point(341, 27);
			_tbOwnExpenseFee.Name = "_tbOwnExpenseFee";
			_tbOwnExpenseFee.Size = new Size(100, 25);
			_tbOwnExpenseFee.TabIndex = 16;
			_tbOwnExpenseFee.TextAlign = HorizontalAlignment.Right;
			_tbOwnExpenseFee.KeyPress += _tb_KeyPress;
			// 
			// _tbGoodsPrice
			// 
			_tbGoodsPrice.ImeMode = ImeMode.Disable;
			_tbGoodsPrice.Location = new Point(580, 27);
			_tbGoodsPrice.Name = "_tbGoodsPrice";
			_tbGoodsPrice.Size = new Size(100, 25);
			_tbGoodsPrice.TabIndex = 23;
			_tbGoodsPrice.TextAlign = HorizontalAlignment.Right;
			_tbGoodsPrice.KeyPress += _tb_KeyPress;
			// 
			// _laScoreValue
			// 
			_laScoreValue.Location = new Point(102, 23);
			_laScoreValue.Name = "_laScoreValue";
			_laScoreValue.Size = new Size(100, 25);
			_laScoreValue.TabIndex = 1;
			_laScoreValue.TextAlign = ContentAlignment.BottomRight;
			// 
			// _laInsuranceFeeValue
			// 
			_laInsuranceFeeValue.Location = new Point(102, 53);
			_laInsuranceFeeValue.Name = "_laInsuranceFeeValue";
			_laInsuranceFeeValue.Size = new Size(100, 25);
			_laInsuranceFeeValue.TabIndex = 4;
			_laInsuranceFeeValue.TextAlign = ContentAlignment.BottomRight;
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new Point(700, 30);
			label3.Name = "label3";
			label3.Size = new Size(20, 18);
			label3.TabIndex = 24;
			label3.Text = "円";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new Point(461, 30);
			label4.Name = "label4";
			label4.Size = new Size(20, 18);
			label4.TabIndex = 17;
			label4.Text = "円";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new Point(222, 30);
			label5.Name = "label5";
			label5.Size = new Size(20, 18);
			label5.TabIndex = 2;
			label5.Text = "点";
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new Point(222, 60);
			label6.Name = "label6";
			label6.Size = new Size(20, 18);
			label6.TabIndex = 5;
			label6.Text = "円";
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new Point(18, 124);
			label7.Name = "label7";
			label7.Size = new Size(49, 18);
			label7.TabIndex = 9;
			label7.Text = "未収金:";
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new Point(222, 125);
			label8.Name = "label8";
			label8.Size = new Size(20, 18);
			label8.TabIndex = 11;
			label8.Text = "円";
			// 
			// _tbOutstandingFee
			// 
			_tbOutstandingFee.ImeMode = ImeMode.Disable;
			_tbOutstandingFee.Location = new Point(102, 122);
			_tbOutstandingFee.Name = "_tbOutstandingFee";
			_tbOutstandingFee.Size = new Size(100, 25);
			_tbOutstandingFee.TabIndex = 10;
			_tbOutstandingFee.TextAlign = HorizontalAlignment.Right;
			_tbOutstandingFee.KeyPress += _tb_KeyPress;
			// 
			// _laTotal
			// 
			_laTotal.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_laTotal.Font = new Font("メイリオ", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			_laTotal.Location = new Point(6, 32);
			_laTotal.Name = "_laTotal";
			_laTotal.Size = new Size(477, 37);
			_laTotal.TabIndex = 0;
			_laTotal.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(label11);
			groupBox1.Controls.Add(_tbGoodsMemo3);
			groupBox1.Controls.Add(_tbGoodsMemo2);
			groupBox1.Controls.Add(_tbGoodsMemo1);
			groupBox1.Controls.Add(_laOwnExpenseMemo);
			groupBox1.Controls.Add(_tbOwnExpenseMemo3);
			groupBox1.Controls.Add(_tbOwnExpenseMemo2);
			groupBox1.Controls.Add(_tbOwnExpenseMemo1);
			groupBox1.Controls.Add(_comAdjustmentComment);
			groupBox1.Controls.Add(label10);
			groupBox1.Controls.Add(_tbAdjustmentFee);
			groupBox1.Controls.Add(label2);
			groupBox1.Controls.Add(label9);
			groupBox1.Controls.Add(_laOutstandingFeeValue);
			groupBox1.Controls.Add(_laScore);
			groupBox1.Controls.Add(_laInsuranceFee);
			groupBox1.Controls.Add(_laOwnExpenseFee);
			groupBox1.Controls.Add(label8);
			groupBox1.Controls.Add(label1);
			groupBox1.Controls.Add(_tbOutstandingFee);
			groupBox1.Controls.Add(_tbOwnExpenseFee);
			groupBox1.Controls.Add(label7);
			groupBox1.Controls.Add(_tbGoodsPrice);
			groupBox1.Controls.Add(label6);
			groupBox1.Controls.Add(_laScoreValue);
			groupBox1.Controls.Add(label5);
			groupBox1.Controls.Add(_laInsuranceFeeValue);
			groupBox1.Controls.Add(label4);
			groupBox1.Controls.Add(label3);
			groupBox1.Location = new Point(11, 161);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(731, 193);
			groupBox1.TabIndex = 4;
			groupBox1.TabStop = false;
			groupBox1.Text = "内訳";
			// 
			// label11
			// 
			label11.AutoSize = true;
			label11.Location = new Point(496, 61);
			label11.Name = "label11";
			label11.Size = new Size(37, 18);
			label11.TabIndex = 25;
			label11.Text = "内訳:";
			// 
			// _tbGoodsMemo3
			// 
			_tbGoodsMemo3.Location = new Point(580, 125);
			_tbGoodsMemo3.Name = "_tbGoodsMemo3";
			_tbGoodsMemo3.Size = new Size(100, 25);
			_tbGoodsMemo3.TabIndex = 28;
			// 
			// _tbGoodsMemo2
			// 
			_tbGoodsMemo2.Location = new Point(580, 91);
			_tbGoodsMemo2.Name = "_tbGoodsMemo2";
			_tbGoodsMemo2.Size = new Size(100, 25);
			_tbGoodsMemo2.TabIndex = 27;
			// 
			// _tbGoodsMemo1
			// 
			_tbGoodsMemo1.Location = new Point(580, 58);
			_tbGoodsMemo1.Name = "_tbGoodsMemo1";
			_tbGoodsMemo1.Size = new Size(100, 25);
			_tbGoodsMemo1.TabIndex = 26;
			// 
			// _laOwnExpenseMemo
			// 
			_laOwnExpenseMemo.AutoSize = true;
			_laOwnExpenseMemo.Location = new Point(257, 61);
			_laOwnExpenseMemo.Name = "_laOwnExpenseMemo";
			_laOwnExpenseMemo.Size = new Size(37, 18);
			_laOwnExpenseMemo.TabIndex = 18;
			_laOwnExpenseMemo.Text = "内訳:";
			// 
			// _tbOwnExpenseMemo3
			// 
			_tbOwnExpenseMemo3.Location = new Point(341, 125);
			_tbOwnExpenseMemo3.Name = "_tbOwnExpenseMemo3";
			_tbOwnExpenseMemo3.Size = new Size(100, 25);
			_tbOwnExpenseMemo3.TabIndex = 21;
			// 
			// _tbOwnExpenseMemo2
			// 
			_tbOwnExpenseMemo2.Location = new Point(341, 91);
			_tbOwnExpenseMemo2.Name = "_tbOwnExpenseMemo2";
			_tbOwnExpenseMemo2.Size = new Size(100, 25);
			_tbOwnExpenseMemo2.TabIndex = 20;
			// 
			// _tbOwnExpenseMemo1
			// 
			_tbOwnExpenseMemo1.Location = new Point(341, 58);
			_tbOwnExpenseMemo1.Name = "_tbOwnExpenseMemo1";
			_tbOwnExpenseMemo1.Size = new Size(100, 25);
			_tbOwnExpenseMemo1.TabIndex = 19;
			// 
			// _comAdjustmentComment
			// 
			_comAdjustmentComment.FormattingEnabled = true;
			_comAdjustmentComment.Items.AddRange(new object[] { "調整金", "返金", "不足金" });
			_comAdjustmentComment.Location = new Point(13, 153);
			_comAdjustmentComment.Name = "_comAdjustmentComment";
			_comAdjustmentComment.Size = new Size(82, 26);
			_comAdjustmentComment.TabIndex = 12;
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.Location = new Point(222, 156);
			label10.Name = "label10";
			label10.Size = new Size(20, 18);
			label10.TabIndex = 14;
			label10.Text = "円";
			// 
			// _tbAdjustmentFee
			// 
			_tbAdjustmentFee.ImeMode = ImeMode.Disable;
			_tbAdjustmentFee.Location = new Point(102, 153);
			_tbAdjustmentFee.Name = "_tbAdjustmentFee";
			_tbAdjustmentFee.Size = new Size(100, 25);
			_tbAdjustmentFee.TabIndex = 13;
			_tbAdjustmentFee.TextAlign = HorizontalAlignment.Right;
			_tbAdjustmentFee.KeyPress += _tb_KeyPress2;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new Point(18, 91);
			label2.Name = "label2";
			label2.Size = new Size(68, 18);
			label2.TabIndex = 6;
			label2.Text = "前回未集金";
			// 
			// label9
			// 
			label9.AutoSize = true;
			label9.Location = new Point(222, 91);
			label9.Name = "label9";
			label9.Size = new Size(20, 18);
			label9.TabIndex = 8;
			label9.Text = "円";
			// 
			// _laOutstandingFeeValue
			// 
			_laOutstandingFeeValue.Location = new Point(102, 84);
			_laOutstandingFeeValue.Name = "_laOutstandingFeeValue";
			_laOutstandingFeeValue.Size = new Size(100, 25);
			_laOutstandingFeeValue.TabIndex = 7;
			_laOutstandingFeeValue.TextAlign = ContentAlignment.BottomRight;
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(_laTotal);
			groupBox2.Font = new Font("メイリオ", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			groupBox2.Location = new Point(11, 12);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new Size(489, 82);
			groupBox2.TabIndex = 0;
			groupBox2.TabStop = false;
			groupBox2.Text = "請求金額合計";
			// 
			// _btnPreview
			// 
			_btnPreview.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btnPreview.AutoSize = true;
			_btnPreview.FlatStyle = FlatStyle.System;
			_btnPreview.Location = new Point(489, 423);
			_btnPreview.Name = "_btnPreview";
			_btnPreview.Size = new Size(82, 27);
			_btnPreview.TabIndex = 8;
			_btnPreview.Text = "プレビュー";
			_btnPreview.Click += _btn_Click;
			// 
			// _comReceiptPaperSize
			// 
			_comReceiptPaperSize.DropDownStyle = ComboBoxStyle.DropDownList;
			_comReceiptPaperSize.FormattingEnabled = true;
			_comReceiptPaperSize.Items.AddRange(new object[] { "はがき", "A5" });
			_comReceiptPaperSize.Location = new Point(610, 383);
			_comReceiptPaperSize.Name = "_comReceiptPaperSize";
			_comReceiptPaperSize.Size = new Size(121, 26);
			_comReceiptPaperSize.TabIndex = 7;
			_comReceiptPaperSize.SelectedIndexChanged += _comReceiptPaperSize_SelectedIndexChanged;
			// 
			// _laPaperSize
			// 
			_laPaperSize.AutoSize = true;
			_laPaperSize.Location = new Point(502, 386);
			_laPaperSize.Name = "_laPaperSize";
			_laPaperSize.Size = new Size(91, 18);
			_laPaperSize.TabIndex = 6;
			_laPaperSize.Text = "用紙サイズ(&Z):";
			// 
			// _lPrinted
			// 
			_lPrinted.AutoSize = true;
			_lPrinted.ForeColor = Color.Red;
			_lPrinted.Location = new Point(271, 371);
			_lPrinted.Name = "_lPrinted";
			_lPrinted.Size = new Size(0, 18);
			_lPrinted.TabIndex = 11;
			// 
			// AccountForm
			// 
			AcceptButton = _btnOK;
			AutoScaleMode = AutoScaleMode.None;
			CancelButton = _btnCancel;
			// The title comes before ClientSize: Mono sizes a form without a control box as one
			// without a caption while its text is empty, and the caption then takes the buttons' room.
			Text = "領収証印刷";
			ClientSize = new Size(752, 456);
			ControlBox = false;
			Controls.Add(_lPrinted);
			Controls.Add(_comReceiptPaperSize);
			Controls.Add(_laPaperSize);
			Controls.Add(_btnPreview);
			Controls.Add(groupBox2);
			Controls.Add(groupBox1);
			Controls.Add(_psc);
			Controls.Add(_cbDetail);
			Controls.Add(_ei);
			Controls.Add(_laDate);
			Controls.Add(_btnOK);
			Controls.Add(_btnCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "AccountForm";
			StartPosition = FormStartPosition.CenterScreen;
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
		private void _comReceiptPaperSize_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The choice is saved only for the simple receipt; in detail mode the list holds just
			// B5, which must not replace the stored setting.
			if (!_cbDetail.Checked)
			{
				Global.Setting.ReceiptPaperSize = _comReceiptPaperSize.SelectedItem.ToString();
				Global.Save();
			}
		}

		private class ReceiptDetailItemComparision : IComparer
		{
		#region Public Methods (1) 

			/// <summary>
			/// Items are ordered by receipt group index first and then by ascending code number;
			/// equal group and code compare as 0.
			/// </summary>
			public int Compare(object x, object y)
			{
				var itemx = (ReceiptDetailItem)x;
				var itemy = (ReceiptDetailItem)y;

				int ix = GlobalMethod.GetReceiptGroupIndex(itemx.Group);
				int iy = GlobalMethod.GetReceiptGroupIndex(itemy.Group);

				if (ix == iy)
				{
					if (itemx.CodeNumber == itemy.CodeNumber)
						return 0;
					else if(itemx.CodeNumber >= itemy.CodeNumber)
						return  1;
					else
						return -1;
				}
				else if (ix >= iy)
					return 1;
				else
					return -1;

			}

			#endregion Public Methods 

		}
		private void _cbDetail_CheckedChanged(object sender, EventArgs e)
		{
			_comReceiptPaperSize.Items.Clear();
			// Detail mode offers only B5 and clears and disables the memo boxes. Leaving it
			// restores the postcard and A5 choices with the saved one selected.
			if (_cbDetail.Checked)
			{
				_comReceiptPaperSize.Items.Add(@"B5");
				_comReceiptPaperSize.SelectedIndex = 0;

				_tbOwnExpenseMemo1.Text = "";
				_tbOwnExpenseMemo2.Text = "";
				_tbOwnExpenseMemo3.Text = "";

				_tbGoodsMemo1.Text = "";
				_tbGoodsMemo2.Text = "";
				_tbGoodsMemo3.Text = "";
			}
			else
			{
				_comReceiptPaperSize.Items.AddRange(new object[] { "はがき", "A5" });
				_comReceiptPaperSize.SelectedItem = Global.Setting.ReceiptPaperSize;
			}

			_tbOwnExpenseMemo1.Enabled = !_cbDetail.Checked;
			_tbOwnExpenseMemo2.Enabled = !_cbDetail.Checked;
			_tbOwnExpenseMemo3.Enabled = !_cbDetail.Checked;

			_tbGoodsMemo1.Enabled = !_cbDetail.Checked;
			_tbGoodsMemo2.Enabled = !_cbDetail.Checked;
			_tbGoodsMemo3.Enabled = !_cbDetail.Checked;

			// The mode is saved each time, so the next dialog opens in the same mode when the
			// clinic allows detailed receipts.
			Global.Setting.DetailReceipt = _cbDetail.Checked;
			Global.Save();
		}

		#endregion Private Methods 
	}
}
