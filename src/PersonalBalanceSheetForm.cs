/*
 * A Windows Forms dialog that lists the items of a BalanceSheetItemCollection for one day or one
 * month, sums them into four insurance categories, and can print the list, save it as CSV, or
 * return the patient code of a double-clicked row. Checking a sort radio button in the constructor
 * raises OnCheckChanged, which sorts the collection and runs SetList. SetList fills the detail
 * ListView and the shared _total list, which OnLoad then reads for the labels and the summary
 * ListView. Printing runs through pd_Print one page at a time, with _iPage and _iRow carrying the
 * position between PrintPage calls; the helper methods below draw the header, widths and rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 会計情報を表示するクラスです。
	/// </summary>
	public class PersonalBalanceSheetForm : StandardForm
	{
		/// <summary>
		/// Running totals for one category. _total holds four of these, indexed 0 社保, 1 国保, 2 後期, 3
		/// その他, and SetList builds one per listed item and folds it into its category with Add.
		/// </summary>
		private class TotalRow
		{
			public string Text = "";
			public int Count;
			public int Days;
			public int Score;
			public int Amoumt;
			public int OwnExpense;
			public int Goods;
			public int FirstTime;
			public int OutstandingFee;
			public int AdjustmentFee;
			public int Total;

			/// <summary>
			/// Sums every numeric field of tr into this row; Text is not copied, so the category
			/// label set in SetList stays.
			/// </summary>
			public void Add(PersonalBalanceSheetForm.TotalRow tr)
			{
				this.Count += tr.Count;
				this.Days += tr.Days;
				this.Score += tr.Score;
				this.Amoumt += tr.Amoumt;
				this.OwnExpense += tr.OwnExpense;
				this.Goods += tr.Goods;
				this.FirstTime += tr.FirstTime;
				this.AdjustmentFee += tr.AdjustmentFee;
				this.OutstandingFee += tr.OutstandingFee;
				this.Total += tr.Total;
			}
		}
		/// <summary>
		/// 患者コードを取得します。
		/// </summary>
		public string CodeNumber
		{
			// Empty until a non-divider row is double-clicked, which also closes the dialog with
			// DialogResult.OK.
			get { return _strCodeNumber; }
		}
		#region メンバ変数
		/// <summary>
		/// Per-category counts followed by the grand total, shown in _la while the patient list is
		/// visible; _strPart holds only the grand-total part, shown with the summary list.
		/// </summary>
		private string _strAll;
		private string _strPart;
		/// <summary>
		/// Default CSV file name: year plus zero-padded month, with the day added in daily mode,
		/// e.g. month 3, day 2 gives yyyy0302.csv.
		/// </summary>
		private string _strDate = "";
		private BalanceSheetItemCollection _al;
		private string _strCodeNumber;
		private Font _font;
		/// <summary>
		/// Four category totals rebuilt by each SetList call; null until the first call, which the
		/// constructor triggers before OnLoad reads it.
		/// </summary>
		private List<TotalRow> _total;
		private bool _bMonthly;
		/// <summary>
		/// Number of patient rows added by the last SetList, not counting divider rows; printed in
		/// the header when only unpaid patients are listed.
		/// </summary>
		private int _cCount;
		/// <summary>
		/// Page and row position carried across PrintPage callbacks; reset before printing and
		/// again after the last page.
		/// </summary>
		private int _iPage;
		private int _iRow;
		/// <summary>
		/// Measured width of the 保険合計金額 title, used by PrintHeader as the width of both the title
		/// box and the amount box.
		/// </summary>
		private int _dx;
		#endregion
		#region コントロール
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.ListView _lv;
		private System.Windows.Forms.GroupBox _gbTargetDate;
		private DateLabel _laTargetDate;
		private System.Windows.Forms.ColumnHeader _chDummy;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private ExtendedLabel _la;
		private ExtendedLabel _la2;
		private ExtendedLabel _laOwnExpenseAmount;
		private ExtendedLabel _la4;
		private ExtendedLabel _laGoodsAmount;
		private ExtendedLabel _la5;
		private ExtendedLabel _laAmount;
		private ExtendedLabel _la6;
		private System.Windows.Forms.Button _btnPrint;
		private System.Windows.Forms.CheckBox _cb;
		private System.Windows.Forms.GroupBox _gbSort;
		private System.Windows.Forms.RadioButton _rbDate;
		private System.Windows.Forms.RadioButton _rbName;
		private System.Windows.Forms.RadioButton _rbRezept;
		private ExtendedLabel _laPayment;
		private PrinterSettingControl _pcs;
		private System.Windows.Forms.ListView _lvSummary;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.ColumnHeader columnHeader17;
		private System.Windows.Forms.ColumnHeader columnHeader18;
		private System.Windows.Forms.ColumnHeader columnHeader19;
		private System.Windows.Forms.ColumnHeader columnHeader20;
		private System.Windows.Forms.ColumnHeader columnHeader21;
		private System.Windows.Forms.ColumnHeader columnHeader23;
		private System.Windows.Forms.Button _btnSaveAsCsv;
		private System.Windows.Forms.ToolTip toolTip1;
		private ExtendedLabel _lAverage;
		private ExtendedLabel _laAverageValue;
		private System.Windows.Forms.ColumnHeader columnHeader22;
		private ExtendedLabel _laAdjustmentFee;
		private ExtendedLabel _la7;
		private System.Windows.Forms.ColumnHeader columnHeader24;
		private System.Windows.Forms.ColumnHeader columnHeader25;
		private System.Windows.Forms.ColumnHeader columnHeader26;
		private ExtendedLabel _laOutstandingFee;
		private ExtendedLabel extendedLabel2;
		private ExtendedLabel _laTotalScore;
		private ExtendedLabel extendedLabel5;
		private ExtendedLabel _laIncomeTotal;
		private ExtendedLabel extendedLabel6;
		private System.Windows.Forms.ColumnHeader columnHeader27;
		private System.Windows.Forms.CheckBox _cbUncollect;
		private System.Windows.Forms.ColumnHeader columnHeader28;
		private System.Windows.Forms.CheckBox _cbPrintAll;
		private System.Windows.Forms.GroupBox _gb;
		private ExtendedLabel _laAverageValueO;
		private ExtendedLabel _laAverageValueN;
		private ExtendedLabel _laAverageValueS;
		private ExtendedLabel extendedLabel4;
		private ExtendedLabel extendedLabel3;
		private ExtendedLabel extendedLabel1;
		#endregion
		#region 初期化および開放
		/// <summary>
		/// クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="dt">対象日付。</param>
		/// <param name="al">集計対象の項目。</param>
		/// <param name="bMonthly">月次計算なら true。</param>
		public PersonalBalanceSheetForm(DateTime dt, BalanceSheetItemCollection al, bool bMonthly)
		{
			InitializeComponent();

			_bMonthly		= bMonthly;

			// Builds the CSV file name from the year and zero-padded month, adding the day only in
			// daily mode.
			_strDate		= dt.Year.ToString() + dt.Month.ToString("00");
			if (!bMonthly)
				_strDate	+= dt.Day.ToString("00");
			_strDate		+= ".csv";

			_laTargetDate.Text = Util.DateStringFromObject(dt, bMonthly ? "y" : "D") + "診療分";
			_al				= al;
			// Column 3 is 日数; in daily mode it gets width 0, and pd_Print and PrintListHeader skip
			// zero-width columns.
			_lv.Columns[3].Width = bMonthly ? 40 : 0;

			_font			= new Font(Global.Setting.PrintFontName, Global.Setting.PrintFontPoint);

			// Checking a radio button here raises OnCheckChanged, which sorts _al and runs
			// SetList. _al and _bMonthly must therefore be assigned first, and _total exists by
			// the time OnLoad runs. Monthly data starts in receipt order; daily data starts in
			// date order with the summary's 日数 column hidden.
			if (bMonthly)
				_rbRezept.Checked	= true;
			else
			{
				_rbDate.Checked	= true;
				columnHeader14.Width = 0;
			}
		}
		#endregion
		#region イベント処理
		/// <summary>
		/// 画面のロードが完了したときに発生するイベントを実行します。
		/// </summary>
		/// <param name="e">イベントデータ。</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			int cSS, cN, cO, cOther, cScore, cPayment, cFee, cAdjustmentFee;
			// Everything below runs only when GetCount returns true; otherwise the labels keep
			// their designer text and the summary list stays empty.
			if (_al.GetCount(out cSS, out cN, out cO, out cOther, out cScore, out cPayment, out cFee, out cAdjustmentFee))
			{
				// E.g. cSS 10, cN 5, cO 2, cOther 1 gives c 18, so _strPart reads 合計 18 件.
				int c		= cSS + cN + cO + cOther;
				_strPart	= "合計 " + c.ToString("#,##0") + " 件";
				_strAll		= "社保 " + cSS.ToString("#,##0") + " 件 " + "国保 " + cN.ToString("#,##0") + " 件 " + "後期 " + cO.ToString("#,##0") + " 件 " + "その他 " + cOther.ToString("#,##0") + " 件 " + _strPart;

				_la.Text	= _strAll;

				_laTotalScore.Text = _al.Account.Score.ToString("#,##0") + " 点";

				// Cash from insurance items is the burden fee plus the adjustment minus what is
				// still unpaid; e.g. 10,000 + 500 - 2,000 = 8,500.
				int iTotalPayment = _al.Account.InsuranceFee + _al.Account.AdjustmentFee - _al.Account.OutstandingFee;

				_laOutstandingFee.Text = _al.Account.OutstandingFee.ToString("#,##0") + " 円";
				_laAdjustmentFee.Text = _al.Account.AdjustmentFee.ToString("#,##0") + " 円";
				_laPayment.Text = _al.Account.InsuranceFee.ToString("#,##0") + " 円";

				// 平均点数
				string str = "";
				// The overall average divides the total score by the count of 社保, 国保 and 後期 items
				// only, leaving out その他, with integer division; e.g. 12,345 points over 18 items
				// shows 685. Per-category averages use the _total scores, and a category with no
				// items leaves its label blank.
				if (cSS + cN + cO > 0)
				{
					int v = (_al.Account.Score / (cSS + cN + cO));
					str = v.ToString("#,##0") + " 点";
				}
				_laAverageValue.Text		= str;
				if (cSS > 0)
					_laAverageValueS.Text	= (_total[0].Score / cSS).ToString("#,##0") + " 点";
				if (cN > 0)
					_laAverageValueN.Text	= (_total[1].Score / cN).ToString("#,##0") + " 点";
				if (cO > 0)
					_laAverageValueO.Text	= (_total[2].Score / cO).ToString("#,##0") + " 点";

				// 自費
				_laOwnExpenseAmount.Text = _al.Account.OwnExpenseFee.ToString("#,##0") + " 円";
				// 雑貨
				_laGoodsAmount.Text = _al.Account.GoodsPrice.ToString("#,##0") + " 円";

				// 計
				int n = iTotalPayment + _al.Account.OwnExpenseFee + _al.Account.GoodsPrice;
				_laAmount.Text = n.ToString("#,##0") + " 円";

				// 収入
				_laIncomeTotal.Text = (_al.Account.Score * 10 + _al.Account.OwnExpenseFee + _al.Account.GoodsPrice).ToString("#,##0") + " 円";

				// Builds one summary row per category, in _total order. Each row's last column
				// repeats the cash formula above from that category's own sums, reusing
				// iTotalPayment.
				foreach (TotalRow tr in _total)
				{
					ListViewItem li = new ListViewItem(tr.Text);

					li.SubItems.Add(tr.Count.ToString("#,##0") + "件");
					string strDays = "";
					if (_bMonthly)
						strDays = tr.Days.ToString("#,##0") + "日";
					li.SubItems.Add(strDays);
					li.SubItems.Add(tr.Score.ToString("#,##0") + "点");
					li.SubItems.Add(tr.Amoumt.ToString("#,##0") + "円");
					iTotalPayment = tr.Amoumt + tr.AdjustmentFee - tr.OutstandingFee;
					li.SubItems.Add(tr.OutstandingFee.ToString("#,##0") + "円");
					li.SubItems.Add(tr.AdjustmentFee.ToString("#,##0") + "円");
					li.SubItems.Add(tr.OwnExpense.ToString("#,##0") + "円");
					li.SubItems.Add(tr.Goods.ToString("#,##0") + "円");
					li.SubItems.Add(tr.FirstTime.ToString("#,##0") + "件");
					iTotalPayment += tr.OwnExpense + tr.Goods;
					li.SubItems.Add(iTotalPayment.ToString("#,##0") + "円");

					_lvSummary.Items.Add(li);
				}

				// The summary list has size 0 in the designer. Placing it over the detail list
				// lets the two swap places in _cb_CheckedChanged.
				_lvSummary.Size = _lv.Size;
				_lvSummary.Location = _lv.Location;
			}

			// Util.ValidPrinter decides whether printing is offered; this is checked only once, at
			// load.
			_btnPrint.Enabled = Util.ValidPrinter(false);
		}
		#endregion
		#region その他
		/// <summary>
		/// リストを初期化します。
		/// </summary>
		protected void SetList()
		{
			int count;

			// フラグ：社会保険
			bool bSS = true;
			// フラグ：国保
			bool bN = true;
			// フラグ：後期高齢者
			bool bO = true;

			TotalRow trAll = new TotalRow();

			// BeginUpdate and EndUpdate bracket the refill so the list redraws only once.
			_lv.BeginUpdate();
			_lv.Items.Clear();

			// New category totals are made on every call, so changing the unpaid filter or the
			// sort order does not count items twice.
			_total = new List<TotalRow>();
			_total.Add(new TotalRow());
			_total.Add(new TotalRow());
			_total.Add(new TotalRow());
			_total.Add(new TotalRow());
			_total[0].Text = "社保";
			_total[1].Text = "国保";
			_total[2].Text = "後期";
			_total[3].Text = "その他";
			_cCount = 0;

			foreach (BalanceSheetItem item in _al)
			{
				// The three flags mark which category boundaries have been passed. The first item
				// outside 社保, the first 後期 item and the first non-insurance item each open a new
				// group, and each one clears its flag so that boundary is crossed only once. This
				// gives at most three dividers and never one before the first row.
				if ((!item.IsSocialInsurance && bSS) ||
					(item.IsOld && bN) ||
					(!item.IsInsurance && bO))
				{
					if (!item.IsSocialInsurance)
						bSS = false;
					if (item.IsOld)
					{
						bSS = bN = false;
					}
					if (!item.IsInsurance)
					{
						bSS = bN = bO = false;
					}
					// Dividers are added only in receipt order. Their Tag makes double-click
					// ignore them and makes pd_Print draw a thick line instead of text. The CSV
					// export skips them by their ----- text.
					if (_lv.Items.Count > 0 && _rbRezept.Checked)
					{
						ListViewItem divider = new ListViewItem();
						string strErasen = "-----";
						divider.SubItems.Add(strErasen);
						divider.SubItems.Add(strErasen);
						divider.SubItems.Add(strErasen);
						divider.SubItems.Add(strErasen);
						divider.SubItems.Add(strErasen);
						divider.SubItems.Add(strErasen);
						divider.SubItems.Add(strErasen);
						divider.SubItems.Add(strErasen);
						divider.SubItems.Add(strErasen);
						divider.SubItems.Add(strErasen);
						divider.SubItems.Add(strErasen);
						divider.SubItems.Add(strErasen);
						divider.SubItems.Add(strErasen);
						divider.SubItems.Add(strErasen);
						divider.SubItems.Add(strErasen);
						divider.Tag = "divider";
						_lv.Items.Add(divider);
					}
				}

				// Sub-item 0 stays empty under the zero-width dummy column, so values start at
				// index 1 and line up with _lv.Columns[1] onward; the print and CSV code rely on
				// this.
				ListViewItem li = new ListViewItem();
				li.SubItems.Add(item.PatientCodeNumber);
				li.SubItems.Add(item.PatientName);
				string strDays = "";
				if (_bMonthly)
				{
					// Days are shown only for monthly data, but they are summed into the totals
					// below in both modes.
					int iDays = item.GetRealDaysOfCure();
					strDays = iDays.ToString();
				}
				li.SubItems.Add(strDays);
				li.SubItems.Add(item.Account.Score.ToString("#,##0") + "点");
				li.SubItems.Add(item.Account.InsuranceFee.ToString("#,##0") + "円");
				li.SubItems.Add(item.Account.OutstandingFee.ToString("#,##0") + "円");
				li.SubItems.Add(item.Account.AdjustmentFee.ToString("#,##0") + "円");
				li.SubItems.Add(item.Account.OwnExpenseFee.ToString("#,##0") + "円");
				li.SubItems.Add(item.Account.GoodsPrice.ToString("#,##0") + "円");
				// Row total uses the same formula as OnLoad: burden + adjustment - unpaid + own
				// expense + goods.
				int iTotalPayment = item.Account.InsuranceFee + item.Account.AdjustmentFee - item.Account.OutstandingFee;

				int n = iTotalPayment + item.Account.OwnExpenseFee + item.Account.GoodsPrice;
				li.SubItems.Add(n.ToString("#,##0") + "円");
				li.SubItems.Add(item.BurdenRate.ToString() + "%");
				li.SubItems.Add(item.BenefitRate.ToString() + "%");
				li.SubItems.Add(item.IsFirstTime ? "○" : "");
				li.SubItems.Add(item.InsuranceType);
				li.SubItems.Add(item.GetOutlineItem(RezeptOutlineType.InsuranceNumber));
				li.SubItems.Add(item.RealPublicNumber);
				li.SubItems.Add(item.RecipientNumber);

				// 集計
				TotalRow tr = trAll = new TotalRow();
				tr.Count++;
				tr.Days += item.GetRealDaysOfCure();
				tr.Score += item.Account.Score;
				tr.Amoumt += item.Account.InsuranceFee;
				tr.OwnExpense += item.Account.OwnExpenseFee;
				tr.Goods += item.Account.GoodsPrice;
				tr.OutstandingFee += item.Account.OutstandingFee;
				tr.AdjustmentFee += item.Account.AdjustmentFee;
				tr.Total += n;
				if (item.IsFirstTime)
					tr.FirstTime++;

				// The category index follows _total. その他 is checked first, so a non-insurance item
				// counts there even if it is also 後期. 後期 is checked before 社保, and anything left
				// is 国保.
				count = 0;
				if (!item.IsInsurance)
				{
					tr.Text = "その他";
					count = 3;
				}
				else if (item.IsOld)
				{
					tr.Text = "後期";
					count = 2;
				}
				else if (item.IsSocialInsurance)
				{
					tr.Text = "社保";
				}
				else
				{
					tr.Text = "国保";
					count = 1;
				}

				// With the unpaid filter on, only items with OutstandingFee above zero reach the
				// list, the totals and _cCount.
				if (!_cbUncollect.Checked || item.Account.OutstandingFee > 0)
				{
					_total[count].Add(tr);
					_lv.Items.Add(li);
					_cCount++;
				}
			}
			_lv.EndUpdate();
		}
		#endregion
		#region イベント処理
		private void _lv_DoubleClick(object sender, EventArgs e)
		{
			// Only a single selected patient row counts; divider rows carry a Tag and are ignored.
			// Sub-item 1 is the patient code column.
			if (_lv.SelectedIndices.Count == 1 && _lv.SelectedItems[0] != null && _lv.SelectedItems[0].Tag == null)
			{
				_strCodeNumber = _lv.SelectedItems[0].SubItems[1].Text;

				DialogResult = DialogResult.OK;
				Close();
			}
		}
		private void _btnPrint_Click(object sender, EventArgs e)
		{
			// The counters are reset so printing always starts with the header page.
			_iPage	= 0;
			_iRow	= 0;

			try
			{
				PrintDocument pd	= _pcs.GetPrintDocument();
				pd.PrintPage		+= new PrintPageEventHandler(pd_Print);
				// Landscape follows the patient-list checkbox, because the wide detail list is
				// printed only when that box is checked.
				pd.DefaultPageSettings.Landscape = _cb.Checked;
				pd.Print();
				// The handler is removed after Print returns, so a later print does not attach a
				// second one.
				pd.PrintPage		-= new PrintPageEventHandler(pd_Print);
			}
			catch
			{
				// Any exception from getting the document or printing is reported as a missing
				// printer.
				GlobalMethod.ShowNoPrinter(PrinterDocumentType.Default);
			}

			// The dialog closes after printing, whether printing succeeded or not.
			Close();
		}
		private void pd_Print(object sender, PrintPageEventArgs e)
		{
			int row	= 0;

			// The first page always starts with the summary header. If the patient list is shown
			// and the header plus every row fits, the list follows on the same page. If they do
			// not fit, this page holds only the header and the list starts on the next page. With
			// the list hidden, the header is the whole printout.
			if (_iPage == 0)
			{
				int height = this.PrintHeader(e);

				if (_cb.Checked && height + _lv.Items.Count * _font.Height < this.GetRectangle(e).Height)
					row = height;
				else if (_cb.Checked)
				{
					e.HasMorePages = true;
					_iPage++;
					return;
				}
				else
				{
					e.HasMorePages = false;
					return;
				}
			}

			// The widths array has 10 or 17 entries; entry j belongs to list column j + 1.
			int[] width			= this.GetWidth(e);
			StringFormat sf		= new StringFormat(StringFormat.GenericTypographic);
			sf.FormatFlags		= StringFormatFlags.NoWrap;
			sf.LineAlignment	= StringAlignment.Center;

			// Shades the list-header band and prints the column titles; data rows then start one
			// font height lower.
			FillBorder(e.Graphics, GetRectangle(e), row, _font.Height);
			PrintListHeader(e, width, row);
			row += _font.Height;

			int i = 0;
			// Rows are drawn while the next row's top is still within the printable height; _iRow
			// keeps the position for the next page.
			while (row < GetRectangle(e).Height && _iRow < _lv.Items.Count)
			{
				ListViewItem lvi = _lv.Items[_iRow];
				// A divider row is printed as a 3-unit-wide line across the middle of its row.
				if (lvi.Tag != null)
				{
					Pen newPen = new Pen(Color.Black, 3);
					e.Graphics.DrawLine(newPen, GetRectangle(e).Left, GetRectangle(e).Top + row + _font.Height / 2, GetRectangle(e).Right, GetRectangle(e).Top + row + _font.Height / 2);
					newPen.Dispose();
				}
				else
				{
					sf.Alignment = StringAlignment.Near;
					// i counts rows on this page, so shading alternates starting from each page's
					// first row.
					if (i % 2 != 0)
					{
						Rectangle rect = this.GetRectangle(e);
						rect.Height = _font.Height;
						rect.Y += row;
						e.Graphics.FillRectangle(Brushes.LightGray, rect);
					}

					int x = 0;
					for (int j = 0; j < width.Length; j++)
					{
						// Zero-width columns, such as 日数 in daily mode, are skipped and do not
						// advance x, so the remaining columns close up.
						if (_lv.Columns[j + 1].Width > 0)
						{
							string str = lvi.SubItems[j + 1].Text;

							switch (_lv.Columns[j + 1].TextAlign)
							{
								case HorizontalAlignment.Center:
									sf.Alignment = StringAlignment.Center;
									break;
								case HorizontalAlignment.Left:
									sf.Alignment = StringAlignment.Near;
									break;
								case HorizontalAlignment.Right:
									sf.Alignment = StringAlignment.Far;
									break;
							}

							// The first column is drawn 10 units narrower, matching the list
							// header.
							this.PrintBody(e, x, width[j] - (j == 0 ? 10 : 0), row, str, sf);
							x += width[j];
						}
					}
				}

				row += _font.Height;

				i++;
				_iRow++;
			}

			_iPage++;
			// After the last row both counters go back to zero, so the next print starts fresh.
			if (_iRow < _lv.Items.Count)
				e.HasMorePages	= true;
			else
			{
				e.HasMorePages	= false;
				_iPage			= 0;
				_iRow			= 0;
			}
		}
		#endregion

		#region ヘルパ メソッド（印刷）
		private int[] GetWidth(PrintPageEventArgs e)
		{
			// Prints 10 columns (patient code through 合計) or, with the print-all box, all 17. The
			// width is split evenly and the remainder goes to the last column. E.g. width 700 over
			// 10 columns gives 70 each; the name column then gains a third of the days column (70
			// + 23 = 93), and the days column keeps 23.
			int count = _cbPrintAll.Checked ? 17 : 10;
			int unit = this.GetRectangle(e).Width / count;
			int mod = this.GetRectangle(e).Width % count;

			int[] aryWidth = new int[count];
			for (int i = 0; i < aryWidth.Length; i++)
				aryWidth[i] = unit;

			aryWidth[aryWidth.Length - 1] += mod;
			aryWidth[1] += aryWidth[2] / 3;
			aryWidth[2] /= 3;
			// Entry j sizes list column j + 1, so these shifts narrow columns 11 to 14 by 20 each
			// and widen columns 16 and 17 by 40 each. The net change is zero, so the total width
			// stays the same.
			if (_cbPrintAll.Checked)
			{
				aryWidth[10] -= 20;	// 負担金
				aryWidth[11] -= 20;	// 未収金
				aryWidth[12] -= 20;	// 調整金
				aryWidth[13] -= 20;	// 自費
				aryWidth[15] += 40;	// 合計
				aryWidth[16] += 40;	// 初診
			}
			return aryWidth;
		}
		private Rectangle GetRectangle(PrintPageEventArgs e)
		{
			// 印刷可能領域を無視する場合
			if (_cbPrintAll.Checked)
			{
				// With the print-all box checked, the full page width is used, while the top and
				// height still follow the margins.
				Rectangle rect = e.PageBounds;
				Rectangle rect2 = e.MarginBounds;
				rect.Y = rect2.Y;
				rect.Height = e.MarginBounds.Height;
				return rect;
			}

			return e.MarginBounds;
		}
		private void PrintListHeader(PrintPageEventArgs e, int[] width, int dy)
		{
			// Draws the column titles in one font-height band at offset dy, using each column's
			// alignment and the same skip-and-advance rule for zero-width columns as the body
			// rows.
			Rectangle rect			= GetRectangle(e);
			StringFormat sf			= new StringFormat(StringFormat.GenericTypographic);
			sf.Alignment			= StringAlignment.Near;
			sf.LineAlignment		= StringAlignment.Center;
			sf.FormatFlags			= StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
			rect.Height				= _font.Height;
			rect.Y					+= dy;

			for (int i = 0; i < width.Length; i++)
			{
				if (_lv.Columns[i + 1].Width > 0)
				{
					switch (_lv.Columns[i + 1].TextAlign)
					{
						case HorizontalAlignment.Center:
							sf.Alignment = StringAlignment.Center;
							break;
						case HorizontalAlignment.Left:
							sf.Alignment = StringAlignment.Near;
							break;
						case HorizontalAlignment.Right:
							sf.Alignment = StringAlignment.Far;
							break;
					}

					string str = _lv.Columns[i + 1].Text;
					rect.Width = width[i] - (i == 0 ? 10 : 0);
					e.Graphics.DrawString(str, _font, Brushes.Black, rect, sf);
					rect.X += width[i];
				}
			}
		}
		private int PrintHeader(PrintPageEventArgs e)
		{
			// Each header line is the font height plus 5 tall, and the band after the date line is
			// shaded. Returns the height used: 2 lines in unpaid-only mode and 7 otherwise.
			// pd_Print uses this as the offset where the list starts.
			Rectangle rect			= GetRectangle(e);
			StringFormat sf			= new StringFormat(StringFormat.GenericTypographic);
			sf.Alignment			= StringAlignment.Near;
			sf.LineAlignment		= StringAlignment.Center;
			int height				= _font.Height + 5;
			rect.Height				= height;

			e.Graphics.DrawString(_laTargetDate.Text, _font, Brushes.Black, rect, sf);
			rect.Y					+= height;
			this.FillBorder(e.Graphics, rect, 0, height);

			// _cCount follows the current filter, so this line shows how many unpaid patients are
			// listed.
			if (_cbUncollect.Checked)
			{
				e.Graphics.DrawString(string.Format("未収金患者 {0:##0 人}", _cCount), _font, Brushes.Black, rect, sf);
				rect.Y += height;
			}
			else
			{
				e.Graphics.DrawString(_la.Text, _font, Brushes.Black, rect, sf);
				rect.Y				+= height;
				string str			= "保険合計金額";
				SizeF sizef			= e.Graphics.MeasureString(str, _font);
				// Each line puts the title in one _dx box and the right-aligned amount in the
				// next; the per-category breakdown starts at 2 × _dx.
				_dx					= (int)Math.Ceiling(sizef.Width);
				this.RenderAmount(e.Graphics, str, _laPayment.Text, rect, _dx, height, false);
				int x				= rect.X;
				rect.X				+= _dx * 2;
				// Breakdown figures come from _total, which follows the current filter, while the
				// amounts on the left are the label texts set in OnLoad.
				str					= string.Format(" 社保 {0:#,##0円} 国保 {1:#,##0円} 後期 {2:#,##0円} その他 {3:#,##0円}", _total[0].Amoumt, _total[1].Amoumt, _total[2].Amoumt, _total[3].Amoumt);
				this.RenderAmount(e.Graphics, str, "", rect, rect.Width - _dx * 2, height, false);
				rect.X				= x;
				rect.Y				+= height;
				this.RenderAmount(e.Graphics, "自費合計金額", _laOwnExpenseAmount.Text, rect, _dx, height, true);
				// The 自費 and 雑貨 breakdowns are printed only when their category sum is above zero;
				// the 自費 and 合計 lines are shaded.
				if (_total[0].OwnExpense + _total[1].OwnExpense + _total[2].OwnExpense + _total[3].OwnExpense > 0)
				{
					rect.X			+= _dx * 2;
					str				= string.Format(" 社保 {0:#,##0円} 国保 {1:#,##0円} 後期 {2:#,##0円} その他 {3:#,##0円}", _total[0].OwnExpense, _total[1].OwnExpense, _total[2].OwnExpense, _total[3].OwnExpense);
					this.RenderAmount(e.Graphics, str, "", rect, rect.Width - _dx * 2, height, false);
				}
				rect.X				= x;
				rect.Y				+= height;
				this.RenderAmount(e.Graphics, "雑貨合計金額", _laGoodsAmount.Text, rect, _dx, height, false);
				if (_total[0].Goods + _total[1].Goods + _total[2].Goods + _total[3].Goods > 0)
				{
					rect.X			+= _dx * 2;
					str				= string.Format(" 社保 {0:#,##0円} 国保 {1:#,##0円} 後期 {2:#,##0円} その他 {3:#,##0円}", _total[0].Goods, _total[1].Goods, _total[2].Goods, _total[3].Goods);
					this.RenderAmount(e.Graphics, str, "", rect, rect.Width - _dx * 2, height, false);
				}
				rect.X				= x;
				rect.Y				+= height;
				this.RenderAmount(e.Graphics, "合計金額", _laAmount.Text, rect, _dx, height, true);
				rect.X				+= _dx * 2;
				str					= string.Format(" 社保 {0:#,##0円} 国保 {1:#,##0円} 後期 {2:#,##0円} その他 {3:#,##0円}", _total[0].Total, _total[1].Total, _total[2].Total, _total[3].Total);
				this.RenderAmount(e.Graphics, str, "", rect, rect.Width - _dx * 2, height, false);
				rect.X				= x;
				rect.Y				+= height;
				this.RenderAmount(e.Graphics, "合計点数", _laTotalScore.Text, rect, _dx, height, false);
				rect.X				+= _dx * 2;
				str					= string.Format(" 社保 {0:#,##0点} 国保 {1:#,##0点} 後期 {2:#,##0点} その他 {3:#,##0点}", _total[0].Score, _total[1].Score, _total[2].Score, _total[3].Score);
				this.RenderAmount(e.Graphics, str, "", rect, rect.Width - _dx * 2, height, false);
				rect.Y				+= height;
			}
			return rect.Y - GetRectangle(e).Y;
		}
		private void RenderAmount(Graphics g, string strTitle, string strAmount, Rectangle rectParam, int width, int height, bool bFill)
		{
			StringFormat sf			= new StringFormat(StringFormat.GenericTypographic);
			sf.Alignment			= StringAlignment.Near;
			sf.LineAlignment		= StringAlignment.Center;

			// With bFill, the whole line across rectParam's width is shaded first, so the text is
			// drawn on top of the shading.
			if (bFill)
				this.FillBorder(g, rectParam, 0, height);

			// The amount is right-aligned in a second box of the same width, directly after the
			// title box.
			Rectangle rect			= new Rectangle(rectParam.X, rectParam.Y, width, height);
			g.DrawString(strTitle, _font, Brushes.Black, rect, sf);
			rect.X					+= width;
			sf.Alignment			= StringAlignment.Far;
			g.DrawString(strAmount, _font, Brushes.Black, rect, sf);
		}
		private void FillBorder(Graphics g, Rectangle rect, int y, int height)
		{
			// rect is a struct passed by value, so the caller's rectangle is not changed; y is an
			// offset from its top.
			rect.Height	= height;
			rect.Y += y;
			g.FillRectangle(Brushes.LightGray, rect);
		}
		private void PrintBody(PrintPageEventArgs e, int x, int dx, int dy, string str, StringFormat sf)
		{
			Rectangle rect;
			Rectangle rectRes = GetRectangle(e);

			// x and dy are offsets from the top-left of the printable area; each cell is one font
			// height tall.
			rect = new Rectangle(rectRes.X + x, GetRectangle(e).Y + dy, dx, _font.Height);
			e.Graphics.DrawString(str, _font, Brushes.Black, rect, sf);
		}
		#endregion

		private void _cb_CheckedChanged(object sender, EventArgs e)
		{
			// Swaps between the detail list and the category summary; the sort options and the
			// longer count text apply only to the detail list. The visibility checks make a
			// repeated call with the same state do nothing.
			if (_cb.Checked)
			{
				if (!_lv.Visible)
				{
					_lvSummary.Visible = false;
					_lv.Visible = true;
					_gbSort.Visible = true;
					_la.Text = _strAll;
				}
			}
			else
			{
				if (_lv.Visible)
				{
					_lv.Visible = false;
					_lvSummary.Visible = true;
					_gbSort.Visible = false;
					_la.Text = _strPart;
				}
			}
			// CSV export writes the detail list, so it is offered only while that list is visible.
			_btnSaveAsCsv.Enabled = _lv.Visible;
		}

		private void OnCheckChanged(object sender, EventArgs e)
		{
			// Wired to all three sort buttons. It reads which one is checked, using None if none
			// is, then re-sorts the shared collection and rebuilds the list and totals.
			BalanceSheetItemCollection.SortType type = BalanceSheetItemCollection.SortType.None;

			if (_rbRezept.Checked)
				type	= BalanceSheetItemCollection.SortType.Rezept;
			if (_rbName.Checked)
				type	= BalanceSheetItemCollection.SortType.Name;
			if (_rbDate.Checked)
				type	= BalanceSheetItemCollection.SortType.LastDate;

			_al.Sort(type);
			SetList();
		}

		private void _btnSaveAsCsv_Click(object sender, EventArgs e)
		{
			// CSV 形式で保存
			SaveFileDialog sd = Util.NewSaveAaCsvFileDialog(_strDate);
			if (DialogResult.OK == sd.ShowDialog())
			{
				// 規定の保存場所を覚えておく
				Util.StoreDefaultPath(sd);
				try
				{
					// The file is written in code page 932 (Shift_JIS), overwriting any existing
					// file.
					using (StreamWriter sw = new StreamWriter(sd.FileName, false, Encoding.GetEncoding(932)))
					{
						string strLine = "";
						// The header line skips the dummy column, matching the rows, which start
						// at sub-item 1.
						foreach (ColumnHeader header in _lv.Columns)
						{
							if (header != _chDummy)
							{
								if (strLine.Length > 0)
									strLine += ",";
								strLine += header.Text;
							}
						}
						sw.WriteLine(strLine);
						foreach (ListViewItem item in _lv.Items)
						{
							strLine = "";
							// Divider rows are recognised by the ----- text in sub-item 1 and left
							// out.
							if (item.SubItems[1].Text.IndexOf("-----") < 0)
							{
								for (int i = 1; i < item.SubItems.Count; i++)
								{
									ListViewItem.ListViewSubItem subItem = item.SubItems[i];
									if (strLine.Length > 0)
										strLine += ",";
									string str = subItem.Text;
									// Sub-items 4 to 10 are the score through 合計 columns, which
									// carry thousands separators and a unit suffix; they go
									// through Util.StripString first. Other values, such as names,
									// are written unchanged and unquoted.
									if (i >= 4 && i <= 10)
										str = Util.StripString(str);
									strLine += str;
								}
								sw.WriteLine(strLine);
							}
						}
						MessageBox.Show(sd.FileName + " に保存しました。");
					}
				}
				catch
				{
					// Any failure while writing is reported as the file being used by another
					// process.
					Util.ShowErrorMessage(sd.FileName + " は他のプロセスが利用しています。");
				}
			}
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true。</param>
		protected override void Dispose( bool disposing )
		{
			// components holds the tooltip created in InitializeComponent.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void _cbUncollect_CheckedChanged(object sender, EventArgs e)
		{
			// Rebuilds the list and _total with the unpaid filter applied; the labels and summary
			// rows filled in OnLoad are not recomputed.
			SetList();
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタを使用してこのメソッドの内容を
		/// 変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._btnOK = new System.Windows.Forms.Button();
			this._lv = new System.Windows.Forms.ListView();
			this._chDummy = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
			this._gbTargetDate = new System.Windows.Forms.GroupBox();
			this._laTargetDate = new GarreRen.AllaRa.DateLabel();
			this._la = new GarreRen.AllaRa.ExtendedLabel();
			this._la2 = new GarreRen.AllaRa.ExtendedLabel();
			this._laOwnExpenseAmount = new GarreRen.AllaRa.ExtendedLabel();
			this._la4 = new GarreRen.AllaRa.ExtendedLabel();
			this._laGoodsAmount = new GarreRen.AllaRa.ExtendedLabel();
			this._la5 = new GarreRen.AllaRa.ExtendedLabel();
			this._laAmount = new GarreRen.AllaRa.ExtendedLabel();
			this._la6 = new GarreRen.AllaRa.ExtendedLabel();
			this._btnPrint = new System.Windows.Forms.Button();
			this._cb = new System.Windows.Forms.CheckBox();
			this._gbSort = new System.Windows.Forms.GroupBox();
			this._rbDate = new System.Windows.Forms.RadioButton();
			this._rbName = new System.Windows.Forms.RadioButton();
			this._rbRezept = new System.Windows.Forms.RadioButton();
			this._laPayment = new GarreRen.AllaRa.ExtendedLabel();
			this._pcs = new GarreRen.AllaRa.PrinterSettingControl();
			this._lvSummary = new System.Windows.Forms.ListView();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
			this._btnSaveAsCsv = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._lAverage = new GarreRen.AllaRa.ExtendedLabel();
			this._laAverageValue = new GarreRen.AllaRa.ExtendedLabel();
			this._laAdjustmentFee = new GarreRen.AllaRa.ExtendedLabel();
			this._la7 = new GarreRen.AllaRa.ExtendedLabel();
			this._laOutstandingFee = new GarreRen.AllaRa.ExtendedLabel();
			this.extendedLabel2 = new GarreRen.AllaRa.ExtendedLabel();
			this._laTotalScore = new GarreRen.AllaRa.ExtendedLabel();
			this.extendedLabel5 = new GarreRen.AllaRa.ExtendedLabel();
			this._laIncomeTotal = new GarreRen.AllaRa.ExtendedLabel();
			this.extendedLabel6 = new GarreRen.AllaRa.ExtendedLabel();
			this._cbUncollect = new System.Windows.Forms.CheckBox();
			this._cbPrintAll = new System.Windows.Forms.CheckBox();
			this._gb = new System.Windows.Forms.GroupBox();
			this._laAverageValueO = new GarreRen.AllaRa.ExtendedLabel();
			this._laAverageValueN = new GarreRen.AllaRa.ExtendedLabel();
			this._laAverageValueS = new GarreRen.AllaRa.ExtendedLabel();
			this.extendedLabel4 = new GarreRen.AllaRa.ExtendedLabel();
			this.extendedLabel3 = new GarreRen.AllaRa.ExtendedLabel();
			this.extendedLabel1 = new GarreRen.AllaRa.ExtendedLabel();
			this._gbTargetDate.SuspendLayout();
			this._gbSort.SuspendLayout();
			this._gb.SuspendLayout();
			this.SuspendLayout();
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnOK.Location = new System.Drawing.Point(753, 579);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 28);
			this._btnOK.TabIndex = 30;
			this._btnOK.Text = "閉じる";
			this._btnOK.UseVisualStyleBackColor = true;
			// 
			// _lv
			// 
			this._lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chDummy,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader11,
            this.columnHeader4,
            this.columnHeader22,
            this.columnHeader25,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader20,
            this.columnHeader9,
            this.columnHeader28,
            this.columnHeader10,
            this.columnHeader21,
            this.columnHeader23});
			this._lv.FullRowSelect = true;
			this._lv.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._lv.HideSelection = false;
			this._lv.Location = new System.Drawing.Point(12, 197);
			this._lv.MultiSelect = false;
			this._lv.Name = "_lv";
			this._lv.Size = new System.Drawing.Size(816, 343);
			this._lv.TabIndex = 25;
			this._lv.UseCompatibleStateImageBehavior = false;
			this._lv.View = System.Windows.Forms.View.Details;
			this._lv.DoubleClick += new System.EventHandler(this._lv_DoubleClick);
			// 
			// _chDummy
			// 
			this._chDummy.Text = "";
			this._chDummy.Width = 0;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "患者コード";
			this.columnHeader1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader1.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "氏名";
			this.columnHeader2.Width = 80;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "日数";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader3.Width = 50;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "点数";
			this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader11.Width = 50;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "負担金";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader22
			// 
			this.columnHeader22.Text = "未収金";
			this.columnHeader22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader25
			// 
			this.columnHeader25.Text = "調整金";
			this.columnHeader25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "自費";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "雑貨";
			this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "合計";
			this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "負担率";
			this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader8.Width = 50;
			// 
			// columnHeader20
			// 
			this.columnHeader20.Text = "給付率";
			this.columnHeader20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader20.Width = 50;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "初診";
			this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader9.Width = 50;
			// 
			// columnHeader28
			// 
			this.columnHeader28.Text = "保種";
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "保険者番号";
			this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader10.Width = 80;
			// 
			// columnHeader21
			// 
			this.columnHeader21.Text = "公費負担者番号";
			this.columnHeader21.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader21.Width = 100;
			// 
			// columnHeader23
			// 
			this.columnHeader23.Text = "公費受給者番号";
			this.columnHeader23.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader23.Width = 100;
			// 
			// _gbTargetDate
			// 
			this._gbTargetDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._gbTargetDate.Controls.Add(this._laTargetDate);
			this._gbTargetDate.Location = new System.Drawing.Point(630, 15);
			this._gbTargetDate.Name = "_gbTargetDate";
			this._gbTargetDate.Size = new System.Drawing.Size(198, 44);
			this._gbTargetDate.TabIndex = 6;
			this._gbTargetDate.TabStop = false;
			this._gbTargetDate.Text = "対象日付";
			// 
			// _laTargetDate
			// 
			this._laTargetDate.BorderColor = System.Drawing.Color.Empty;
			this._laTargetDate.Date = new System.DateTime(((long)(0)));
			this._laTargetDate.Dock = System.Windows.Forms.DockStyle.Fill;
			this._laTargetDate.Location = new System.Drawing.Point(3, 21);
			this._laTargetDate.Name = "_laTargetDate";
			this._laTargetDate.ShowBorder = false;
			this._laTargetDate.Size = new System.Drawing.Size(192, 20);
			this._laTargetDate.TabIndex = 0;
			this._laTargetDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _la
			// 
			this._la.AutoSize = true;
			this._la.BorderColor = System.Drawing.Color.Empty;
			this._la.Location = new System.Drawing.Point(15, 6);
			this._la.Name = "_la";
			this._la.ShowBorder = false;
			this._la.Size = new System.Drawing.Size(42, 18);
			this._la.TabIndex = 0;
			this._la.Text = "label1";
			// 
			// _la2
			// 
			this._la2.AutoSize = true;
			this._la2.BorderColor = System.Drawing.Color.Empty;
			this._la2.Location = new System.Drawing.Point(15, 36);
			this._la2.Name = "_la2";
			this._la2.ShowBorder = false;
			this._la2.Size = new System.Drawing.Size(80, 18);
			this._la2.TabIndex = 1;
			this._la2.Text = "負担金額合計";
			// 
			// _laOwnExpenseAmount
			// 
			this._laOwnExpenseAmount.BorderColor = System.Drawing.Color.Empty;
			this._laOwnExpenseAmount.Location = new System.Drawing.Point(118, 102);
			this._laOwnExpenseAmount.Name = "_laOwnExpenseAmount";
			this._laOwnExpenseAmount.ShowBorder = false;
			this._laOwnExpenseAmount.Size = new System.Drawing.Size(99, 18);
			this._laOwnExpenseAmount.TabIndex = 14;
			this._laOwnExpenseAmount.Text = "a";
			this._laOwnExpenseAmount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _la4
			// 
			this._la4.AutoSize = true;
			this._la4.BorderColor = System.Drawing.Color.Empty;
			this._la4.Location = new System.Drawing.Point(15, 102);
			this._la4.Name = "_la4";
			this._la4.ShowBorder = false;
			this._la4.Size = new System.Drawing.Size(80, 18);
			this._la4.TabIndex = 13;
			this._la4.Text = "自費金額合計";
			// 
			// _laGoodsAmount
			// 
			this._laGoodsAmount.BorderColor = System.Drawing.Color.Empty;
			this._laGoodsAmount.Location = new System.Drawing.Point(118, 124);
			this._laGoodsAmount.Name = "_laGoodsAmount";
			this._laGoodsAmount.ShowBorder = false;
			this._laGoodsAmount.Size = new System.Drawing.Size(99, 18);
			this._laGoodsAmount.TabIndex = 18;
			this._laGoodsAmount.Text = "a";
			this._laGoodsAmount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _la5
			// 
			this._la5.AutoSize = true;
			this._la5.BorderColor = System.Drawing.Color.Empty;
			this._la5.Location = new System.Drawing.Point(15, 124);
			this._la5.Name = "_la5";
			this._la5.ShowBorder = false;
			this._la5.Size = new System.Drawing.Size(80, 18);
			this._la5.TabIndex = 17;
			this._la5.Text = "雑貨金額合計";
			// 
			// _laAmount
			// 
			this._laAmount.BorderColor = System.Drawing.Color.Empty;
			this._laAmount.Location = new System.Drawing.Point(118, 146);
			this._laAmount.Name = "_laAmount";
			this._laAmount.ShowBorder = false;
			this._laAmount.Size = new System.Drawing.Size(99, 18);
			this._laAmount.TabIndex = 21;
			this._laAmount.Text = "a";
			this._laAmount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _la6
			// 
			this._la6.AutoSize = true;
			this._la6.BorderColor = System.Drawing.Color.Empty;
			this._la6.Location = new System.Drawing.Point(15, 146);
			this._la6.Name = "_la6";
			this._la6.ShowBorder = false;
			this._la6.Size = new System.Drawing.Size(56, 18);
			this._la6.TabIndex = 20;
			this._la6.Text = "現金合計";
			// 
			// _btnPrint
			// 
			this._btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnPrint.AutoSize = true;
			this._btnPrint.Location = new System.Drawing.Point(672, 579);
			this._btnPrint.Name = "_btnPrint";
			this._btnPrint.Size = new System.Drawing.Size(75, 28);
			this._btnPrint.TabIndex = 29;
			this._btnPrint.Text = "印刷(&P)";
			this._btnPrint.UseVisualStyleBackColor = true;
			this._btnPrint.Click += new System.EventHandler(this._btnPrint_Click);
			// 
			// _cb
			// 
			this._cb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cb.AutoSize = true;
			this._cb.Checked = true;
			this._cb.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cb.Location = new System.Drawing.Point(695, 108);
			this._cb.Name = "_cb";
			this._cb.Size = new System.Drawing.Size(130, 22);
			this._cb.TabIndex = 16;
			this._cb.Text = "患者一覧を表示(&D)";
			this._cb.UseVisualStyleBackColor = true;
			this._cb.CheckedChanged += new System.EventHandler(this._cb_CheckedChanged);
			// 
			// _gbSort
			// 
			this._gbSort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._gbSort.Controls.Add(this._rbDate);
			this._gbSort.Controls.Add(this._rbName);
			this._gbSort.Controls.Add(this._rbRezept);
			this._gbSort.Location = new System.Drawing.Point(474, 15);
			this._gbSort.Name = "_gbSort";
			this._gbSort.Size = new System.Drawing.Size(150, 111);
			this._gbSort.TabIndex = 5;
			this._gbSort.TabStop = false;
			this._gbSort.Text = "ソートオーダー";
			// 
			// _rbDate
			// 
			this._rbDate.AutoSize = true;
			this._rbDate.Location = new System.Drawing.Point(16, 78);
			this._rbDate.Name = "_rbDate";
			this._rbDate.Size = new System.Drawing.Size(105, 22);
			this._rbDate.TabIndex = 2;
			this._rbDate.TabStop = true;
			this._rbDate.Text = "登録日付順(&D)";
			this._rbDate.UseVisualStyleBackColor = true;
			this._rbDate.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
			// 
			// _rbName
			// 
			this._rbName.AutoSize = true;
			this._rbName.Location = new System.Drawing.Point(16, 50);
			this._rbName.Name = "_rbName";
			this._rbName.Size = new System.Drawing.Size(104, 22);
			this._rbName.TabIndex = 1;
			this._rbName.TabStop = true;
			this._rbName.Text = "患者氏名順(&A)";
			this._rbName.UseVisualStyleBackColor = true;
			this._rbName.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
			// 
			// _rbRezept
			// 
			this._rbRezept.AutoSize = true;
			this._rbRezept.Location = new System.Drawing.Point(16, 22);
			this._rbRezept.Name = "_rbRezept";
			this._rbRezept.Size = new System.Drawing.Size(128, 22);
			this._rbRezept.TabIndex = 0;
			this._rbRezept.TabStop = true;
			this._rbRezept.Text = "レセプト編綴順(&Z)";
			this._rbRezept.UseVisualStyleBackColor = true;
			this._rbRezept.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
			// 
			// _laPayment
			// 
			this._laPayment.BorderColor = System.Drawing.Color.Empty;
			this._laPayment.Location = new System.Drawing.Point(101, 36);
			this._laPayment.Name = "_laPayment";
			this._laPayment.ShowBorder = false;
			this._laPayment.Size = new System.Drawing.Size(116, 18);
			this._laPayment.TabIndex = 2;
			this._laPayment.Text = "a";
			this._laPayment.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _pcs
			// 
			this._pcs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._pcs.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this._pcs.Location = new System.Drawing.Point(12, 546);
			this._pcs.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._pcs.Name = "_pcs";
			this._pcs.PrinterDocumentType = GarreRen.AllaRa.PrinterDocumentType.Default;
			this._pcs.Size = new System.Drawing.Size(253, 60);
			this._pcs.TabIndex = 27;
			// 
			// _lvSummary
			// 
			this._lvSummary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader24,
            this.columnHeader26,
            this.columnHeader17,
            this.columnHeader18,
            this.columnHeader19,
            this.columnHeader27});
			this._lvSummary.Location = new System.Drawing.Point(397, 501);
			this._lvSummary.Name = "_lvSummary";
			this._lvSummary.Size = new System.Drawing.Size(0, 0);
			this._lvSummary.TabIndex = 26;
			this._lvSummary.UseCompatibleStateImageBehavior = false;
			this._lvSummary.View = System.Windows.Forms.View.Details;
			this._lvSummary.Visible = false;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "種類";
			this.columnHeader12.Width = 100;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "件数";
			this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "日数";
			this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "点数";
			this.columnHeader15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader15.Width = 100;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Text = "負担金";
			this.columnHeader16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader16.Width = 100;
			// 
			// columnHeader24
			// 
			this.columnHeader24.Text = "未収金";
			this.columnHeader24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader24.Width = 100;
			// 
			// columnHeader26
			// 
			this.columnHeader26.Text = "調整金";
			this.columnHeader26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader26.Width = 100;
			// 
			// columnHeader17
			// 
			this.columnHeader17.Text = "自費";
			this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader17.Width = 100;
			// 
			// columnHeader18
			// 
			this.columnHeader18.Text = "雑貨";
			this.columnHeader18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader18.Width = 100;
			// 
			// columnHeader19
			// 
			this.columnHeader19.Text = "初診";
			this.columnHeader19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader27
			// 
			this.columnHeader27.Text = "合計";
			this.columnHeader27.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader27.Width = 100;
			// 
			// _btnSaveAsCsv
			// 
			this._btnSaveAsCsv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnSaveAsCsv.AutoSize = true;
			this._btnSaveAsCsv.Location = new System.Drawing.Point(534, 579);
			this._btnSaveAsCsv.Name = "_btnSaveAsCsv";
			this._btnSaveAsCsv.Size = new System.Drawing.Size(132, 28);
			this._btnSaveAsCsv.TabIndex = 28;
			this._btnSaveAsCsv.Text = "CSV形式で保存(&V)...";
			this.toolTip1.SetToolTip(this._btnSaveAsCsv, "リストを CSV ファイルに書き出します");
			this._btnSaveAsCsv.UseVisualStyleBackColor = true;
			this._btnSaveAsCsv.Click += new System.EventHandler(this._btnSaveAsCsv_Click);
			// 
			// _lAverage
			// 
			this._lAverage.AutoSize = true;
			this._lAverage.BorderColor = System.Drawing.Color.Empty;
			this._lAverage.Location = new System.Drawing.Point(15, 58);
			this._lAverage.Name = "_lAverage";
			this._lAverage.ShowBorder = false;
			this._lAverage.Size = new System.Drawing.Size(80, 18);
			this._lAverage.TabIndex = 7;
			this._lAverage.Text = "未収金額合計";
			// 
			// _laAverageValue
			// 
			this._laAverageValue.BorderColor = System.Drawing.Color.Empty;
			this._laAverageValue.Location = new System.Drawing.Point(326, 58);
			this._laAverageValue.Name = "_laAverageValue";
			this._laAverageValue.ShowBorder = false;
			this._laAverageValue.Size = new System.Drawing.Size(116, 18);
			this._laAverageValue.TabIndex = 10;
			this._laAverageValue.Text = "a";
			this._laAverageValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _laAdjustmentFee
			// 
			this._laAdjustmentFee.BorderColor = System.Drawing.Color.Empty;
			this._laAdjustmentFee.Location = new System.Drawing.Point(118, 80);
			this._laAdjustmentFee.Name = "_laAdjustmentFee";
			this._laAdjustmentFee.ShowBorder = false;
			this._laAdjustmentFee.Size = new System.Drawing.Size(99, 18);
			this._laAdjustmentFee.TabIndex = 12;
			this._laAdjustmentFee.Text = "a";
			this._laAdjustmentFee.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _la7
			// 
			this._la7.AutoSize = true;
			this._la7.BorderColor = System.Drawing.Color.Empty;
			this._la7.Location = new System.Drawing.Point(15, 80);
			this._la7.Name = "_la7";
			this._la7.ShowBorder = false;
			this._la7.Size = new System.Drawing.Size(80, 18);
			this._la7.TabIndex = 11;
			this._la7.Text = "調整金額合計";
			// 
			// _laOutstandingFee
			// 
			this._laOutstandingFee.BorderColor = System.Drawing.Color.Empty;
			this._laOutstandingFee.Location = new System.Drawing.Point(101, 58);
			this._laOutstandingFee.Name = "_laOutstandingFee";
			this._laOutstandingFee.ShowBorder = false;
			this._laOutstandingFee.Size = new System.Drawing.Size(116, 18);
			this._laOutstandingFee.TabIndex = 8;
			this._laOutstandingFee.Text = "a";
			this._laOutstandingFee.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// extendedLabel2
			// 
			this.extendedLabel2.AutoSize = true;
			this.extendedLabel2.BorderColor = System.Drawing.Color.Empty;
			this.extendedLabel2.Location = new System.Drawing.Point(240, 58);
			this.extendedLabel2.Name = "extendedLabel2";
			this.extendedLabel2.ShowBorder = false;
			this.extendedLabel2.Size = new System.Drawing.Size(80, 18);
			this.extendedLabel2.TabIndex = 9;
			this.extendedLabel2.Text = "保険平均点数";
			// 
			// _laTotalScore
			// 
			this._laTotalScore.BorderColor = System.Drawing.Color.Empty;
			this._laTotalScore.Location = new System.Drawing.Point(326, 36);
			this._laTotalScore.Name = "_laTotalScore";
			this._laTotalScore.ShowBorder = false;
			this._laTotalScore.Size = new System.Drawing.Size(116, 18);
			this._laTotalScore.TabIndex = 4;
			this._laTotalScore.Text = "a";
			this._laTotalScore.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// extendedLabel5
			// 
			this.extendedLabel5.AutoSize = true;
			this.extendedLabel5.BorderColor = System.Drawing.Color.Empty;
			this.extendedLabel5.Location = new System.Drawing.Point(240, 36);
			this.extendedLabel5.Name = "extendedLabel5";
			this.extendedLabel5.ShowBorder = false;
			this.extendedLabel5.Size = new System.Drawing.Size(80, 18);
			this.extendedLabel5.TabIndex = 3;
			this.extendedLabel5.Text = "保険合計点数";
			// 
			// _laIncomeTotal
			// 
			this._laIncomeTotal.BorderColor = System.Drawing.Color.Empty;
			this._laIncomeTotal.Location = new System.Drawing.Point(118, 168);
			this._laIncomeTotal.Name = "_laIncomeTotal";
			this._laIncomeTotal.ShowBorder = false;
			this._laIncomeTotal.Size = new System.Drawing.Size(99, 18);
			this._laIncomeTotal.TabIndex = 24;
			this._laIncomeTotal.Text = "a";
			this._laIncomeTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// extendedLabel6
			// 
			this.extendedLabel6.AutoSize = true;
			this.extendedLabel6.BorderColor = System.Drawing.Color.Empty;
			this.extendedLabel6.Location = new System.Drawing.Point(15, 168);
			this.extendedLabel6.Name = "extendedLabel6";
			this.extendedLabel6.ShowBorder = false;
			this.extendedLabel6.Size = new System.Drawing.Size(56, 18);
			this.extendedLabel6.TabIndex = 23;
			this.extendedLabel6.Text = "収入合計";
			// 
			// _cbUncollect
			// 
			this._cbUncollect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cbUncollect.AutoSize = true;
			this._cbUncollect.Location = new System.Drawing.Point(671, 136);
			this._cbUncollect.Name = "_cbUncollect";
			this._cbUncollect.Size = new System.Drawing.Size(154, 22);
			this._cbUncollect.TabIndex = 19;
			this._cbUncollect.Text = "未収金患者のみ表示(&U)";
			this._cbUncollect.UseVisualStyleBackColor = true;
			this._cbUncollect.CheckedChanged += new System.EventHandler(this._cbUncollect_CheckedChanged);
			// 
			// _cbPrintAll
			// 
			this._cbPrintAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cbPrintAll.AutoSize = true;
			this._cbPrintAll.Location = new System.Drawing.Point(528, 164);
			this._cbPrintAll.Name = "_cbPrintAll";
			this._cbPrintAll.Size = new System.Drawing.Size(297, 22);
			this._cbPrintAll.TabIndex = 22;
			this._cbPrintAll.Text = "印刷可能領域を無視して全ての項目を印刷する(&R)";
			this._cbPrintAll.UseVisualStyleBackColor = true;
			// 
			// _gb
			// 
			this._gb.Controls.Add(this._laAverageValueO);
			this._gb.Controls.Add(this._laAverageValueN);
			this._gb.Controls.Add(this._laAverageValueS);
			this._gb.Controls.Add(this.extendedLabel4);
			this._gb.Controls.Add(this.extendedLabel3);
			this._gb.Controls.Add(this.extendedLabel1);
			this._gb.Location = new System.Drawing.Point(234, 81);
			this._gb.Name = "_gb";
			this._gb.Size = new System.Drawing.Size(218, 103);
			this._gb.TabIndex = 15;
			this._gb.TabStop = false;
			this._gb.Text = "平均点数内訳";
			// 
			// _laAverageValueO
			// 
			this._laAverageValueO.BorderColor = System.Drawing.Color.Empty;
			this._laAverageValueO.Location = new System.Drawing.Point(92, 76);
			this._laAverageValueO.Name = "_laAverageValueO";
			this._laAverageValueO.ShowBorder = false;
			this._laAverageValueO.Size = new System.Drawing.Size(116, 18);
			this._laAverageValueO.TabIndex = 5;
			this._laAverageValueO.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _laAverageValueN
			// 
			this._laAverageValueN.BorderColor = System.Drawing.Color.Empty;
			this._laAverageValueN.Location = new System.Drawing.Point(92, 49);
			this._laAverageValueN.Name = "_laAverageValueN";
			this._laAverageValueN.ShowBorder = false;
			this._laAverageValueN.Size = new System.Drawing.Size(116, 18);
			this._laAverageValueN.TabIndex = 3;
			this._laAverageValueN.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _laAverageValueS
			// 
			this._laAverageValueS.BorderColor = System.Drawing.Color.Empty;
			this._laAverageValueS.Location = new System.Drawing.Point(92, 24);
			this._laAverageValueS.Name = "_laAverageValueS";
			this._laAverageValueS.ShowBorder = false;
			this._laAverageValueS.Size = new System.Drawing.Size(116, 18);
			this._laAverageValueS.TabIndex = 1;
			this._laAverageValueS.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// extendedLabel4
			// 
			this.extendedLabel4.AutoSize = true;
			this.extendedLabel4.BorderColor = System.Drawing.Color.Empty;
			this.extendedLabel4.Location = new System.Drawing.Point(6, 76);
			this.extendedLabel4.Name = "extendedLabel4";
			this.extendedLabel4.ShowBorder = false;
			this.extendedLabel4.Size = new System.Drawing.Size(68, 18);
			this.extendedLabel4.TabIndex = 4;
			this.extendedLabel4.Text = "後期高齢者";
			// 
			// extendedLabel3
			// 
			this.extendedLabel3.AutoSize = true;
			this.extendedLabel3.BorderColor = System.Drawing.Color.Empty;
			this.extendedLabel3.Location = new System.Drawing.Point(6, 49);
			this.extendedLabel3.Name = "extendedLabel3";
			this.extendedLabel3.ShowBorder = false;
			this.extendedLabel3.Size = new System.Drawing.Size(32, 18);
			this.extendedLabel3.TabIndex = 2;
			this.extendedLabel3.Text = "国保";
			// 
			// extendedLabel1
			// 
			this.extendedLabel1.AutoSize = true;
			this.extendedLabel1.BorderColor = System.Drawing.Color.Empty;
			this.extendedLabel1.Location = new System.Drawing.Point(6, 24);
			this.extendedLabel1.Name = "extendedLabel1";
			this.extendedLabel1.ShowBorder = false;
			this.extendedLabel1.Size = new System.Drawing.Size(32, 18);
			this.extendedLabel1.TabIndex = 0;
			this.extendedLabel1.Text = "社保";
			// 
			// PersonalBalanceSheetForm
			// 
			this.CancelButton = this._btnOK;
			this.ClientSize = new System.Drawing.Size(840, 619);
			this.Controls.Add(this._gb);
			this.Controls.Add(this._cbPrintAll);
			this.Controls.Add(this._cbUncollect);
			this.Controls.Add(this._laIncomeTotal);
			this.Controls.Add(this.extendedLabel6);
			this.Controls.Add(this._laOutstandingFee);
			this.Controls.Add(this.extendedLabel2);
			this.Controls.Add(this._laTotalScore);
			this.Controls.Add(this.extendedLabel5);
			this.Controls.Add(this._laAdjustmentFee);
			this.Controls.Add(this._la7);
			this.Controls.Add(this._laAverageValue);
			this.Controls.Add(this._lAverage);
			this.Controls.Add(this._btnSaveAsCsv);
			this.Controls.Add(this._lvSummary);
			this.Controls.Add(this._pcs);
			this.Controls.Add(this._laPayment);
			this.Controls.Add(this._gbSort);
			this.Controls.Add(this._cb);
			this.Controls.Add(this._btnPrint);
			this.Controls.Add(this._laAmount);
			this.Controls.Add(this._la6);
			this.Controls.Add(this._laGoodsAmount);
			this.Controls.Add(this._la5);
			this.Controls.Add(this._laOwnExpenseAmount);
			this.Controls.Add(this._la4);
			this.Controls.Add(this._la2);
			this.Controls.Add(this._la);
			this.Controls.Add(this._lv);
			this.Controls.Add(this._gbTargetDate);
			this.Controls.Add(this._btnOK);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(780, 560);
			this.Name = "PersonalBalanceSheetForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "集計表";
			this._gbTargetDate.ResumeLayout(false);
			this._gbSort.ResumeLayout(false);
			this._gbSort.PerformLayout();
			this._gb.ResumeLayout(false);
			this._gb.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
