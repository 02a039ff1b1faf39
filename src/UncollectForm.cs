/*
 * Lists patients with uncollected or mismatched payments and lets the user open one, print the
 * list or save it as CSV. The constructor fills _lv with one row per UncollectItem, under a
 * zero-width first column, so sub-item 1 is the patient code. Printing pages through the rows
 * using _iRow and _iPage, kept between PrintPage calls. CSV export re-reads the displayed texts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace GarreRen.AllaRa {
	public class UncollectForm : StandardForm {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.ListView _lv;
		private System.Windows.Forms.ColumnHeader _chDummy;
		private System.Windows.Forms.ColumnHeader _chCodeNumber;
		private System.Windows.Forms.ColumnHeader _chName;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.Button _btnPrint;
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
		private ColumnHeader _chUncollect;
		private ColumnHeader columnHeader24;
		private ColumnHeader columnHeader25;
		private ColumnHeader columnHeader26;
		private ColumnHeader columnHeader27;
		private ColumnHeader _chInsurance;
		private ColumnHeader _chDate;
		private ColumnHeader _chUnmatch;
		/// <summary>
		/// Print font built in the constructor from the global settings; its Height is the printed
		/// row height for the header and the body.
		/// </summary>
		private System.Drawing.Font _font;
		private string _strCodeNumber;
		/// <summary>
		/// Page counter and next row to print. They persist between PrintPage events so a following
		/// page resumes where the last stopped, and are zeroed at the start and end of a job.
		/// </summary>
		private int _iPage;
		private int _iRow;

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null))	{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this._btnOK = new System.Windows.Forms.Button();
			this._lv = new System.Windows.Forms.ListView();
			this._chDummy = new System.Windows.Forms.ColumnHeader();
			this._chCodeNumber = new System.Windows.Forms.ColumnHeader();
			this._chName = new System.Windows.Forms.ColumnHeader();
			this._chDate = new System.Windows.Forms.ColumnHeader();
			this._chUncollect = new System.Windows.Forms.ColumnHeader();
			this._chUnmatch = new System.Windows.Forms.ColumnHeader();
			this._chInsurance = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
			this._btnPrint = new System.Windows.Forms.Button();
			this._pcs = new PrinterSettingControl();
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
			this.SuspendLayout();
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnOK.Location = new System.Drawing.Point(556, 389);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 28);
			this._btnOK.TabIndex = 4;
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
            this._chCodeNumber,
            this._chName,
            this._chDate,
            this._chUncollect,
            this._chUnmatch,
            this._chInsurance});
			this._lv.FullRowSelect = true;
			this._lv.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._lv.HideSelection = false;
			this._lv.Location = new System.Drawing.Point(12, 12);
			this._lv.MultiSelect = false;
			this._lv.Name = "_lv";
			this._lv.Size = new System.Drawing.Size(619, 337);
			this._lv.TabIndex = 0;
			this._lv.UseCompatibleStateImageBehavior = false;
			this._lv.View = System.Windows.Forms.View.Details;
			this._lv.DoubleClick += new System.EventHandler(this._lv_DoubleClick);
			// 
			// _chDummy
			// 
			this._chDummy.Text = "";
			this._chDummy.Width = 0;
			// 
			// _chCodeNumber
			// 
			this._chCodeNumber.Text = "患者コード";
			this._chCodeNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._chCodeNumber.Width = 103;
			// 
			// _chName
			// 
			this._chName.Text = "氏名";
			this._chName.Width = 123;
			// 
			// _chDate
			// 
			this._chDate.Text = "最終来院日";
			this._chDate.Width = 109;
			// 
			// _chUncollect
			// 
			this._chUncollect.Text = "未収金額";
			this._chUncollect.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._chUncollect.Width = 95;
			// 
			// _chUnmatch
			// 
			this._chUnmatch.Text = "過不足金";
			this._chUnmatch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._chUnmatch.Width = 95;
			// 
			// _chInsurance
			// 
			this._chInsurance.Text = "保種";
			this._chInsurance.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this._chInsurance.Width = 47;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "日数";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "点数";
			this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "負担金";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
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
			this.columnHeader5.Width = 50;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "雑貨";
			this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader6.Width = 50;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "合計";
			this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader7.Width = 50;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "負担率";
			this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader20
			// 
			this.columnHeader20.Text = "給付率";
			this.columnHeader20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader20.Width = 80;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "初診";
			this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader9.Width = 80;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "保険者番号";
			this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader10.Width = 100;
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
			// _btnPrint
			// 
			this._btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnPrint.AutoSize = true;
			this._btnPrint.Location = new System.Drawing.Point(475, 389);
			this._btnPrint.Name = "_btnPrint";
			this._btnPrint.Size = new System.Drawing.Size(75, 28);
			this._btnPrint.TabIndex = 3;
			this._btnPrint.Text = "印刷(&P)";
			this._btnPrint.UseVisualStyleBackColor = true;
			this._btnPrint.Click += new System.EventHandler(this._btnPrint_Click);
			// 
			// _pcs
			// 
			this._pcs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._pcs.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this._pcs.Location = new System.Drawing.Point(12, 356);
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
			// _btnSaveAsCsv
			// 
			this._btnSaveAsCsv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnSaveAsCsv.AutoSize = true;
			this._btnSaveAsCsv.Location = new System.Drawing.Point(337, 389);
			this._btnSaveAsCsv.Name = "_btnSaveAsCsv";
			this._btnSaveAsCsv.Size = new System.Drawing.Size(132, 28);
			this._btnSaveAsCsv.TabIndex = 2;
			this._btnSaveAsCsv.Text = "CSV形式で保存(&V)...";
			this._btnSaveAsCsv.UseVisualStyleBackColor = true;
			this._btnSaveAsCsv.Click += new System.EventHandler(this._btnSaveAsCsv_Click);
			// 
			// UncollectForm
			// 
			this.CancelButton = this._btnOK;
			this.ClientSize = new System.Drawing.Size(643, 429);
			this.Controls.Add(this._btnSaveAsCsv);
			this.Controls.Add(this._lvSummary);
			this.Controls.Add(this._pcs);
			this.Controls.Add(this._btnPrint);
			this.Controls.Add(this._lv);
			this.Controls.Add(this._btnOK);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "UncollectForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "未収金・過不足金患者一覧";
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		public string PatientCodeNumber {
			get { return this._strCodeNumber; }
		}


		/// <summary>
		/// Sub-items follow the column order: the empty dummy cell, then code, name, short date,
		/// uncollected amount, surplus or shortage, and insurance type.
		/// </summary>
		public UncollectForm(ArrayList al) {
			this.InitializeComponent();
			this._font = new System.Drawing.Font(Global.Setting.PrintFontName, Global.Setting.PrintFontPoint);
			foreach (UncollectItem a in al) {
				ListViewItem i = new ListViewItem();
				i.SubItems.Add(a.CodeNumber);
				i.SubItems.Add(a.Name);
				i.SubItems.Add(a.Date.ToShortDateString());
				i.SubItems.Add(a.Uncollect.ToString("#,##0") + '円');
				string s = "";
				// A negative mismatch shows as ▲ plus its absolute value, so -1500 becomes
				// ▲1,500円; CSV export uses that marker to restore the sign.
				if (a.Unmatch < 0) {
					s += "▲";
				}
				i.SubItems.Add(s + Math.Abs(a.Unmatch).ToString("#,##0") + '円');
				i.SubItems.Add(a.Insurace);
				this._lv.Items.Add(i);
			}
		}


		/// <summary>
		/// Acts only on a single selected row without a Tag; sub-item 1 is the code because
		/// sub-item 0 sits under the zero-width dummy column.
		/// </summary>
		private void _lv_DoubleClick(object sender, System.EventArgs e) {
			if (this._lv.SelectedIndices.Count == 1) {
				if (this._lv.SelectedItems[0] != null && this._lv.SelectedItems[0].Tag == null) {
					this._strCodeNumber = this._lv.SelectedItems[0].SubItems[1].Text;
					this.DialogResult = System.Windows.Forms.DialogResult.OK;
					this.Close();
				}
			}
		}

		/// <summary>
		/// Counters are reset so a new job starts at row 0. Any exception is reported as a missing
		/// printer, and the form closes either way.
		/// </summary>
		private void _btnPrint_Click(object sender, System.EventArgs e) {
			this._iPage = 0;
			this._iRow = 0;
			try {
				System.Drawing.Printing.PrintDocument pd;
				pd = this._pcs.GetPrintDocument();
				pd.PrintPage += new PrintPageEventHandler(this.pd_Print);
				pd.Print();
				pd.PrintPage -= new System.Drawing.Printing.PrintPageEventHandler(this.pd_Print);
			} catch {
				GlobalMethod.ShowNoPrinter(PrinterDocumentType.Default);
			}
			this.Close();
		}
		/// <summary>
		/// Draws one page: a gray header band with column titles, then rows until the margin height
		/// is reached or the rows run out; dy is measured from the margin top.
		/// </summary>
		private void pd_Print(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
			int dy = 0;
			int[] width = this.GetWidth(e);
			System.Drawing.StringFormat sf = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
			sf.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
			sf.LineAlignment = System.Drawing.StringAlignment.Center;
			this.FillBorder(e.Graphics, this.GetRectangle(e), dy, this._font.Height);
			this.PrintListHeader(e, width, dy);
			dy += this._font.Height;
			int count = 0;
			while (dy < this.GetRectangle(e).Height && this._iRow < this._lv.Items.Count) {
				ListViewItem item = this._lv.Items[this._iRow];
				sf.Alignment = System.Drawing.StringAlignment.Near;
				// count restarts at zero on each page, so every second body row on a page gets a
				// light gray band.
				if (count % 2 != 0) {
					Rectangle rect = this.GetRectangle(e);
					rect.Height = this._font.Height;
					rect.Y += dy;
					e.Graphics.FillRectangle(System.Drawing.Brushes.LightGray, rect);
				}
				int x = 0;
				for (int i = 0; i < width.Length; i++) {
					// width has six entries, matching columns 1 to 6 with the dummy column
					// skipped; a zero-width column is skipped and x does not advance.
					if (this._lv.Columns[i + 1].Width > 0) {
						string str = item.SubItems[i + 1].Text;
						switch (this._lv.Columns[i + 1].TextAlign) {
						case System.Windows.Forms.HorizontalAlignment.Center:
							sf.Alignment = System.Drawing.StringAlignment.Center;
							break;
						case System.Windows.Forms.HorizontalAlignment.Left:
							sf.Alignment = System.Drawing.StringAlignment.Near;
							break;
						case System.Windows.Forms.HorizontalAlignment.Right:
							sf.Alignment = System.Drawing.StringAlignment.Far;
							break;
						}
						// The first printed column is narrowed by 10 units, leaving a gap after
						// the right-aligned patient code.
						this.PrintBody(e, x, width[i] - (i == 0 ? 10 : 0), dy, str, sf);
						x += width[i];
					}
				}
				dy += this._font.Height;
				count++;
				this._iRow++;
			}
			this._iPage++;
			// HasMorePages makes PrintDocument raise PrintPage again with _iRow where this page
			// ended; on the last page the counters return to zero.
			if (this._iRow < this._lv.Items.Count) {
				e.HasMorePages = true;
			} else {
				e.HasMorePages = false;
				this._iPage = 0;
				this._iRow = 0;
			}
		}
		/// <summary>
		/// Splits the margin width into six equal columns and gives the remainder to the last, e.g.
		/// a width of 650 gives five columns of 108 and a last of 110.
		/// </summary>
		private int[] GetWidth(System.Drawing.Printing.PrintPageEventArgs e) {
			int fw = this.GetRectangle(e).Width / 6;
			int dt = this.GetRectangle(e).Width % 6;
			int[] width = new int[6];
			for (int i = 0; i < width.Length; i++) {
				width[i] = fw;
			}
			width[width.Length - 1] += dt;
			return width;
		}
		private Rectangle GetRectangle(System.Drawing.Printing.PrintPageEventArgs e) {
			return e.MarginBounds;
		}

		/// <summary>
		/// Uses the same widths, alignment mapping and 10-unit first-column narrowing as the body;
		/// NoClip lets titles run past their cell.
		/// </summary>
		private void PrintListHeader(System.Drawing.Printing.PrintPageEventArgs e, int[] width, int dy) {
			Rectangle rect = this.GetRectangle(e);
			System.Drawing.StringFormat sf = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
			sf.Alignment = System.Drawing.StringAlignment.Near;
			sf.LineAlignment = System.Drawing.StringAlignment.Center;
			sf.FormatFlags = System.Drawing.StringFormatFlags.NoWrap | System.Drawing.StringFormatFlags.NoClip;
			rect.Height = this._font.Height;
			rect.Y += dy;
			for (int i = 0; i < width.Length; i++) {
				if (this._lv.Columns[i + 1].Width > 0) {
					switch (this._lv.Columns[i + 1].TextAlign) {
					case System.Windows.Forms.HorizontalAlignment.Center:
						sf.Alignment = System.Drawing.StringAlignment.Center;
						break;
					case System.Windows.Forms.HorizontalAlignment.Left:
						sf.Alignment = System.Drawing.StringAlignment.Near;
						break;
					case System.Windows.Forms.HorizontalAlignment.Right:
						sf.Alignment = System.Drawing.StringAlignment.Far;
						break;
					}
					string str = this._lv.Columns[i + 1].Text;
					rect.Width = width[i] - (i == 0 ? 10 : 0);
					e.Graphics.DrawString(str, this._font, System.Drawing.Brushes.Black, rect, sf);
					rect.X += width[i];
				}
			}
		}
		private void FillBorder(System.Drawing.Graphics g, Rectangle rect, int y, int height) {
			rect.Height = height;
			rect.Y += y;
			g.FillRectangle(System.Drawing.Brushes.LightGray, rect);
		}
		private void PrintBody(System.Drawing.Printing.PrintPageEventArgs e, int x, int dx, int dy, string str, System.Drawing.StringFormat sf) {
			Rectangle rect;
			Rectangle margin = this.GetRectangle(e);
			rect = new Rectangle(margin.X + x, this.GetRectangle(e).Y + dy, dx, this._font.Height);
			e.Graphics.DrawString(str, this._font, Brushes.Black, rect, sf);
		}

		/// <summary>
		/// Overwrites the chosen file in code page 932; a message names the file after a successful
		/// write.
		/// </summary>
		private void _btnSaveAsCsv_Click(object sender, EventArgs e) {
			SaveFileDialog dlg = Util.NewSaveAaCsvFileDialog("未収金・過不足金患者一覧.CSV");
			if (DialogResult.OK == dlg.ShowDialog()) {
				Util.StoreDefaultPath(dlg);
				try {
					using (StreamWriter sw = new StreamWriter(dlg.FileName, false, System.Text.Encoding.GetEncoding(932))) {
						string t = "";
						foreach (ColumnHeader ch in this._lv.Columns) {
							if (ch != this._chDummy) {
								if (t.Length > 0) { t += ","; }
								t += ch.Text;
							}
						}
						sw.WriteLine(t);
						foreach (ListViewItem i in this._lv.Items) {
							t = "";
							// Rows whose code text contains "-----" are left out of the file.
							if (i.SubItems[1].Text.IndexOf("-----") < 0) {
								for (int k = 1; k < i.SubItems.Count; k++) {
									ListViewItem.ListViewSubItem sub = i.SubItems[k];
									if (t.Length > 0) {
										t += ",";
									}
									string s = sub.Text;
									// Amount columns go through Util.StripString; when the shown
									// surplus or shortage starts with ▲, a '-' is prefixed.
									if (k == 4) {
										s = Util.StripString(s);
									}
									if (k == 5) {
										s = Util.StripString(s);
										if (sub.Text.Length > 0 && sub.Text[0] == '▲') {
											s = '-' + s;
										}
									}
									t += s;
								}
								sw.WriteLine(t);
							}
						}
						MessageBox.Show(dlg.FileName + " に保存しました。");
					}
				} catch {
					Util.ShowErrorMessage(dlg.FileName + " は他のプロセスが利用しています。");
				}
			}
		}
	}
}
