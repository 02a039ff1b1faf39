/*
 * Builds a per-dentist summary window from a table of sales items and prints it. The constructor
 * copies the hashtable's values into a list and sorts them by each dentist's position in the
 * dentist master. It then fills one ListView row per dentist, adds a final totals row, and creates
 * the print font from the global settings. The print button gets a PrintDocument from the
 * printer-setting control. The page handler draws the window title, a shaded header band and then
 * every ListView row inside the page margins, split into six equal-width columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;


namespace GarreRen.AllaRa
{
    public class DentistSheetForm : StandardForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private List<FrameForm.SalesFrequencyItem> _list = new List<FrameForm.SalesFrequencyItem>();

        private Button _btnOK;
        private ListView _lv;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader11;
        /// <summary>
        /// Print font created in the constructor; its Height is also the printed line height for
        /// the title, the header band and every row.
        /// </summary>
        private Font _font;
        private Button _btnPrint;
        private PrinterSettingControl _pcs;
        private ListView _lvSummary;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader17;
        private ColumnHeader columnHeader18;
        private ColumnHeader columnHeader19;
        private ColumnHeader columnHeader24;
        private ColumnHeader columnHeader26;
        private ColumnHeader columnHeader27;
        private ColumnHeader columnHeader2;

        #region "Windows フォーム デザイナで生成されたコード "

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //Windows フォーム デザイナで必要です。
        //注意 : 以下のプロシージャの変更または再実行に
        //Windows フォーム デザイナが必要です。
        //コード エディタを使用して変更してください。
        private void InitializeComponent()
        {
            this._btnOK = new System.Windows.Forms.Button();
            this._lv = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this._btnPrint = new System.Windows.Forms.Button();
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
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnOK.Location = new System.Drawing.Point(482, 402);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 28);
            this._btnOK.TabIndex = 3;
            this._btnOK.Text = "閉じる";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // _lv
            // 
            this._lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader11,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader7});
            this._lv.FullRowSelect = true;
            this._lv.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lv.HideSelection = false;
            this._lv.Location = new System.Drawing.Point(12, 12);
            this._lv.MultiSelect = false;
            this._lv.Name = "_lv";
            this._lv.Size = new System.Drawing.Size(542, 343);
            this._lv.TabIndex = 0;
            this._lv.UseCompatibleStateImageBehavior = false;
            this._lv.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "担当医";
            this.columnHeader1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader1.Width = 103;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "点数";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader11.Width = 80;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "金額";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader4.Width = 80;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "自費";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader5.Width = 80;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "合計";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader7.Width = 80;
            // 
            // _btnPrint
            // 
            this._btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnPrint.AutoSize = true;
            this._btnPrint.Location = new System.Drawing.Point(401, 402);
            this._btnPrint.Name = "_btnPrint";
            this._btnPrint.Size = new System.Drawing.Size(75, 28);
            this._btnPrint.TabIndex = 2;
            this._btnPrint.Text = "印刷(&P)";
            this._btnPrint.UseVisualStyleBackColor = true;
            this._btnPrint.Click += new System.EventHandler(this._btnPrint_Click);
            // 
            // _pcs
            // 
            this._pcs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._pcs.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this._pcs.Location = new System.Drawing.Point(12, 369);
            this._pcs.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._pcs.Name = "_pcs";
            this._pcs.PrinterDocumentType = GarreRen.AllaRa.PrinterDocumentType.Default;
            this._pcs.Size = new System.Drawing.Size(253, 60);
            this._pcs.TabIndex = 1;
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
            this._lvSummary.TabIndex = 25;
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
            // columnHeader2
            // 
            this.columnHeader2.Text = "診療人数";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader2.Width = 80;
            // 
            // DentistSheetForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnOK;
            this.ClientSize = new System.Drawing.Size(569, 442);
            this.Controls.Add(this._lvSummary);
            this.Controls.Add(this._pcs);
            this.Controls.Add(this._btnPrint);
            this.Controls.Add(this._lv);
            this.Controls.Add(this._btnOK);
            this.MinimizeBox = false;
            this.Name = "DentistSheetForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "集計表";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public DentistSheetForm(DateRange dr, Hashtable ht)
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            // The same title text is printed as the first line of the sheet by PrintListHeader.
            this.Text = "医師別集計 " + Util.EraYearMonthDay(dr.Start) + "～" + Util.EraYearMonthDay(dr.End);
            _font = new Font(Global.Setting.PrintFontName, Global.Setting.PrintFontPoint);

            // Hashtable values come back in no set order, so they are copied into a list and
            // sorted before any row is built.
            List<FrameForm.SalesFrequencyItem> items = new List<FrameForm.SalesFrequencyItem>();
            foreach (FrameForm.SalesFrequencyItem item in ht.Values)
            {
                items.Add(item);
            }
            items.Sort(new SalesFrequencyItemComparer());

            // 歯科医師別集計
            int total = 0, v1 = 0;
            // These accumulate the grand totals across all dentists, while total holds only the
            // current row's sum and is reset at the start of each item.
            int count = 0, k1 = 0, k2 = 0, k3 = 0;
            foreach (FrameForm.SalesFrequencyItem item in items)
            {
                total = 0;
                // Sub-items must follow the column order added to _lv (dentist, patients, points,
                // amount, self-pay, total), because printing reads SubItems[j] by the same index
                // as Columns[j].
                ListViewItem li = new ListViewItem(item.Dentist);
                li.SubItems.Add(item.Count.ToString("#,##0人"));
                li.SubItems.Add(item.Score.ToString("#,##0点"));
                // The amount is points times ten yen; for example, 1,234 points gives 12,340円, and
                // with 5,000円 of self-pay the row total becomes 17,340円.
                li.SubItems.Add((item.Score * 10).ToString("#,##0円"));
                total += item.Score * 10;

                li.SubItems.Add(item.OwnExpense.ToString("#,##0円"));
                total += item.OwnExpense;
                li.SubItems.Add(total.ToString("#,##0円"));

                count += item.Count;
                v1 += item.Score;
                k1 += item.Score*10;
                k2 += item.OwnExpense;
                k3 += total;
                _lv.Items.Add(li);
            }
            // The totals row is added to _lv itself, so it is printed like any other row and takes
            // part in the alternating shading.
            ListViewItem Ligoukei = new ListViewItem("合計");
            Ligoukei.SubItems.Add(count.ToString("#,##0人"));
            Ligoukei.SubItems.Add(v1.ToString("#,##0点"));
            Ligoukei.SubItems.Add(k1.ToString("#,##0円"));
            Ligoukei.SubItems.Add(k2.ToString("#,##0円"));
            Ligoukei.SubItems.Add(k3.ToString("#,##0円"));
            _lv.Items.Add(Ligoukei);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        /// <summary>
        /// 集計表印刷
        /// </summary>
        private void _btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                PrintDocument pd = _pcs.GetPrintDocument();
                // The page handler is attached only for this Print call and detached afterwards,
                // so a later print of the same document does not draw twice.
                pd.PrintPage += new PrintPageEventHandler(pd_Print);
                pd.Print();
                pd.PrintPage -= new PrintPageEventHandler(pd_Print);
            }
            catch
            {
                // Any exception, whether from getting the document or from printing, is reported
                // as a missing printer.
                GlobalMethod.ShowNoPrinter(PrinterDocumentType.Default);
            }
            // The form closes after a print attempt, whether it succeeded or failed.
            Close();
        }

        /// <summary>
        /// 印刷
        /// </summary>
        private void pd_Print(object sender, PrintPageEventArgs e)
        {
            int ypos = 0;
            int[] width = GetWidth(e);
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.LineAlignment = StringAlignment.Center;

            PrintListHeader(e, width);
            // Rows start two lines below the top margin, past the title line and the header band
            // that PrintListHeader drew.
            ypos += _font.Height*2; // ヘッダ + 余白

            // 毎行の描画
            int n = 0;
            for (int i = 0; i < _lv.Items.Count; i++)
            {
                ListViewItem lvi = _lv.Items[i];
                
                // Alignment is reset for each row; a column whose alignment matches no case keeps
                // this value.
                sf.Alignment = StringAlignment.Near;
                // Every second row (n = 1, 3, …) gets a light gray band across the whole margin
                // width, drawn before the text so the text stays on top.
                if (n % 2 != 0)
                {
                    Rectangle fillRectRight = GetRectangle(e);
                    fillRectRight.Height = _font.Height;
                    fillRectRight.Y += ypos;
                    e.Graphics.FillRectangle(Brushes.LightGray, fillRectRight);
                }
                int x = 0;
                // width has six entries, matching the six columns of _lv, so j indexes both the
                // widths and the row's sub-items.
                for (int j = 0; j < width.Length; j++)
                {
                    // Zero-width columns are neither printed nor allowed to advance x, so the
                    // following columns shift left.
                    if (this._lv.Columns[j].Width > 0)
                    {
                        //ヘッダー側に表示されているかどうか
                        string str = lvi.SubItems[j].Text;
                        // Converts the ListView column alignment to the matching StringFormat
                        // alignment, so printed cells line up as they do on screen.
                        switch (this._lv.Columns[j].TextAlign)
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
                            default:
                                break;
                        }
                        PrintBody(e, x, width[j], ypos, str, sf);

                        x += width[j];
                    }
                }
                ypos += _font.Height;
                n++;
            }
        }

        /// <summary>
        /// Splits the margin width into six equal integer widths and gives the remainder to the
        /// first column; for example, a width of 650 gives 108 each, with the first column at 110.
        /// </summary>
        private int[] GetWidth(PrintPageEventArgs e)
        {
            int ROW = 6;
            int w = GetRectangle(e).Width / ROW;
            int surplus = GetRectangle(e).Width % ROW;
            int[] width = new int[ROW];
            for (int i = 0; i < width.Length; i++)
            {
                width[i] = w;
            }
            width[0] += surplus;
            return width;
        }

        /// <summary>
        /// All printed positions are measured from the page margin rectangle.
        /// </summary>
        private Rectangle GetRectangle(PrintPageEventArgs e)
        {
            return e.MarginBounds;
        }
        /// <summary>
        /// ListViewのヘッダ表示
        /// </summary>
        private void PrintListHeader(PrintPageEventArgs e, int[] width)
        {
            Rectangle rect = GetRectangle(e);
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;

            rect.Height = _font.Height;
            // The title fills the first line from the top-left margin; NoClip lets longer text run
            // past the line's height.
            e.Graphics.DrawString(this.Text, _font, Brushes.Black, rect, sf);

            rect.Y += _font.Height;
            // The second line is shaded across the full margin width before the column headings
            // are drawn on it.
            e.Graphics.FillRectangle(Brushes.LightGray, rect);
            for (int i = 0; i < width.Length; i++)
            {
                if (this._lv.Columns[i].Width > 0)
                {
                    //ヘッダー側に表示されているかどうか
                    switch (this._lv.Columns[i].TextAlign)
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
                        default:
                            break;
                    }
                    string str = this._lv.Columns[i].Text;
                    // Each heading is confined to its column's width, and X advances only for
                    // columns that are drawn, mirroring the body loop.
                    rect.Width = width[i];
                    e.Graphics.DrawString(str, _font, Brushes.Black, rect, sf);
                    rect.X += width[i];
                }
            }
        }

        private void PrintBody(PrintPageEventArgs e, int x, int dx, int dy,
            string str, StringFormat sf)
        {
            Rectangle bodyPos = GetRectangle(e);
            // x is the offset from the left margin and dy the offset from the top margin; each
            // cell is one font line tall.
            Rectangle rect = new Rectangle(bodyPos.X+x, GetRectangle(e).Y + dy, dx, _font.Height);
            e.Graphics.DrawString(str, _font, Brushes.Black, rect, sf);
        }

        /// <summary>
        /// Orders items so that dentists found in the master come first, in master order, and any
        /// others follow, ordered by String.Compare on their names.
        /// </summary>
        private class SalesFrequencyItemComparer : IComparer<FrameForm.SalesFrequencyItem>
        {
            private ArrayList _al;

            public SalesFrequencyItemComparer()
            {
                // The dentist master list is read once, when the comparer is created, and reused
                // for every comparison.
                _al = MasterBase.Master.VariousMaster.Select("Dentist");
            }

            public int Compare(FrameForm.SalesFrequencyItem x, FrameForm.SalesFrequencyItem y)
            {
                int i = GetDentistIndex(x.Dentist);
                int j = GetDentistIndex(y.Dentist);
                // When both are listed, the difference of their positions decides the order; for
                // example, positions 2 and 0 give 2, so x sorts after y.
                if (i >= 0 && j >= 0) return i - j;
                if (i < 0 && j < 0) return String.Compare(x.Dentist, y.Dentist);
                if (i >= 0) return -1;
                return 1;
            }

            private int GetDentistIndex(string str)
            {
                for (int i = 0; i < _al.Count; i++)
                {
                    VariousMasterRecord rec = _al[i] as VariousMasterRecord;
                    // Matches on the string form of the record's first item; the first matching
                    // record gives the position, and no match returns -1.
                    if (rec.Items[0].ToString() == str) return i;
                }
                return -1;
            }
        }
    }
}
