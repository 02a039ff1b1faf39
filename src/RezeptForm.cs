/*
 * Dialog where the user picks the insurance categories to print and can narrow the run to
 * particular patient codes. The constructor stores the PrintRezept and labels the target month.
 * OnLoad fills the caution list and reads all six counts from _pr once; toggling any checkbox
 * rebuilds the list and re-masks those counts. The caller reads SelectedInsurance and
 * GetCodeNumbers after the dialog closes with OK, Yes (preview) or Cancel. Printing the caution
 * list shares _index and _font between the click handler and the PrintPage callback.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;


namespace GarreRen.AllaRa
{
	/// <summary>
	/// RezeptForm の概要の説明です。
	/// </summary>
	public class RezeptForm : StandardForm
	{
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button _btnOK;
		private ExtendedLabel _laTargetDate;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnPrint;
		private System.Windows.Forms.ListView _lv;
		private System.Windows.Forms.ColumnHeader _chCodeNumber;
		private System.Windows.Forms.ColumnHeader _chName;
		private System.Windows.Forms.ColumnHeader _chDummy;
		private System.Windows.Forms.CheckBox _cbSocial;
		private System.Windows.Forms.CheckBox _cbNational;
		private System.Windows.Forms.GroupBox _gbResult;
		private System.Windows.Forms.Label _laSocial;
		private System.Windows.Forms.Label _laNational;
		private System.Windows.Forms.Label _laTotals;
		private System.Windows.Forms.Label _laTotal;
		private System.Windows.Forms.ColumnHeader _chReason;
		private System.Windows.Forms.GroupBox _gbNotice;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox _tbCodeNumbers;
		private PrinterSettingControl _psc;
		private System.Windows.Forms.Label _laOld;
		private System.Windows.Forms.CheckBox _cbOld;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button _btnPreview;

		private PrintRezept _pr;

		/// <summary>
		/// Raw counts from _pr, fetched only in OnLoad; SetCount zeroes unchecked categories on
		/// display, so toggling a checkbox never queries _pr again.
		/// </summary>
		private int _cSocial;
		private int _cNational;
		private int _cOld;
		private int _cSocialPaper;
		private int _cNationalPaper;
		private int _cOldPaper;

		public SelectedInsurance SelectedInsurance
		{
			get 
			{
				return new SelectedInsurance(this._cbSocial.Checked,this._cbNational.Checked,this._cbOld.Checked);
			}
		}

		/// <summary>
		/// Returns null for an empty box, which the tooltip presents as printing everyone.
		/// </summary>
		public string[] GetCodeNumbers()
		{
			if ( "" == this._tbCodeNumbers.Text )
			{
				return null;
			}
			else
			{
				string strCodeNumbers = this._tbCodeNumbers.Text.Trim().Replace('　',' ');
				return strCodeNumbers.Split(new char[]{' '});
			}
		}
		public RezeptForm(DateTime dtTarget,PrintRezept pr)
		{
			//
			// デザイナ サポートに必要なコンストラクタです。
			//
			this.InitializeComponent();
			this._pr = pr;
			this._laTargetDate.Text = Util.EraYearMonth(dtTarget)+"請求分";
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// ダブつき患者一覧
			this.SetDuplex();

			// 件数と枚数を取得
			this._pr.GetCount(out this._cSocial,out this._cNational,out this._cOld,out this._cSocialPaper, out this._cNationalPaper, out this._cOldPaper);
			// GetCount must fill the six fields before SetCount reads them.
			this.SetCount();
		}

		/// <summary>
		/// ダブつき患者一覧
		/// </summary>
		private void SetDuplex()
		{
			this._lv.Items.Clear();
			// The print button starts disabled and is re-enabled only when the list gets rows, so
			// an empty list cannot be printed.
			this._btnPrint.Enabled = false;
			// With no category checked the list stays empty and _pr is not queried.
			if (this._cbNational.Checked==false && this._cbSocial.Checked==false && this._cbOld.Checked == false )
			{
				return;
			}
			SelectedInsurance si = new SelectedInsurance(this._cbSocial.Checked,this._cbNational.Checked,this._cbOld.Checked);
			System.Collections.ArrayList problemList = this._pr.GetRezeptProblemItemList(si);
			if ( problemList.Count > 0 )
			{
				foreach (RezeptProblemItem problemItem in problemList)
				{
					// The first column (_chDummy) has width 0, so the visible columns are subitems
					// 1 to 3; pd_PrintPage reads them by those indexes.
					ListViewItem lvi = new ListViewItem();
					lvi.Text = problemItem.CodeNumber;
					lvi.SubItems.Add(problemItem.CodeNumber);
					lvi.SubItems.Add(problemItem.Name);
					lvi.SubItems.Add(problemItem.Reason);
					this._lv.Items.Add(lvi);
				}
				this._btnPrint.Enabled = true;
			}
		}

		/// <summary>
		/// 件数と枚数を設定する
		/// </summary>
		private void SetCount()
		{
			int cSocial = this._cSocial;
			int cNational = this._cNational;
			int cOld = this._cOld;
			int cSocialPaper = this._cSocialPaper;
			int cNationalPaper = this._cNationalPaper;
			int cOldPaper = this._cOldPaper;
			if ( this._cbSocial.Checked == false )
			{
				cSocial = 0;
				cSocialPaper = 0;
			}
			if ( this._cbNational.Checked == false )
			{
				cNational = 0;
				cNationalPaper = 0;
			}
			if ( this._cbOld.Checked == false )
			{
				cOld = 0;
				cOldPaper = 0;
			}
			
			// Example: social 10 (12 sheets) and national 5 (5) with old-age unchecked gives
			// totals of 15 and 17.
			int cTotals = cSocial + cNational+cOld;
			int cTotalsPaper = cSocialPaper + cNationalPaper +cOldPaper;
			// "#,##0" adds group separators, e.g. 1234 shows as "1,234" under a culture that uses
			// commas.
			this._laSocial.Text = cSocial.ToString("#,##0") + "件(" + cSocialPaper.ToString("#,##0") + "枚)";
			this._laNational.Text = cNational.ToString("#,##0") + "件(" + cNationalPaper.ToString("#,##0") + "枚)";
			this._laOld.Text = cOld.ToString("#,##0") + "件(" + cOldPaper.ToString("#,##0") + "枚)";
			this._laTotals.Text = cTotals.ToString("#,##0") + "件(" + cTotalsPaper.ToString("#,##0") + "枚)";
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナ生成コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._btnOK = new System.Windows.Forms.Button();
			this._gbNotice = new System.Windows.Forms.GroupBox();
			this._lv = new System.Windows.Forms.ListView();
			this._chDummy = new System.Windows.Forms.ColumnHeader();
			this._chCodeNumber = new System.Windows.Forms.ColumnHeader();
			this._chName = new System.Windows.Forms.ColumnHeader();
			this._chReason = new System.Windows.Forms.ColumnHeader();
			this._btnPrint = new System.Windows.Forms.Button();
			this._laTargetDate = new GarreRen.AllaRa.ExtendedLabel();
			this._btnCancel = new System.Windows.Forms.Button();
			this._cbSocial = new System.Windows.Forms.CheckBox();
			this._cbNational = new System.Windows.Forms.CheckBox();
			this._gbResult = new System.Windows.Forms.GroupBox();
			this._laOld = new System.Windows.Forms.Label();
			this._cbOld = new System.Windows.Forms.CheckBox();
			this._laTotal = new System.Windows.Forms.Label();
			this._laTotals = new System.Windows.Forms.Label();
			this._laNational = new System.Windows.Forms.Label();
			this._laSocial = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._tbCodeNumbers = new System.Windows.Forms.TextBox();
			this._psc = new GarreRen.AllaRa.PrinterSettingControl();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._btnPreview = new System.Windows.Forms.Button();
			this._gbNotice.SuspendLayout();
			this._gbResult.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(268, 451);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(118, 27);
			this._btnOK.TabIndex = 5;
			this._btnOK.Text = "レセプト印刷実行";
			// 
			// _gbNotice
			// 
			this._gbNotice.Controls.Add(this._lv);
			this._gbNotice.Controls.Add(this._btnPrint);
			this._gbNotice.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbNotice.Location = new System.Drawing.Point(8, 233);
			this._gbNotice.Name = "_gbNotice";
			this._gbNotice.Size = new System.Drawing.Size(466, 143);
			this._gbNotice.TabIndex = 2;
			this._gbNotice.TabStop = false;
			this._gbNotice.Text = "印刷注意患者一覧";
			// 
			// _lv
			// 
			this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				  this._chDummy,
																				  this._chCodeNumber,
																				  this._chName,
																				  this._chReason});
			this._lv.Dock = System.Windows.Forms.DockStyle.Top;
			this._lv.FullRowSelect = true;
			this._lv.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._lv.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._lv.Location = new System.Drawing.Point(3, 21);
			this._lv.MultiSelect = false;
			this._lv.Name = "_lv";
			this._lv.Size = new System.Drawing.Size(460, 78);
			this._lv.TabIndex = 0;
			this._lv.UseCompatibleStateImageBehavior = false;
			this._lv.View = System.Windows.Forms.View.Details;
			// 
			// _chDummy
			// 
			this._chDummy.Text = "";
			this._chDummy.Width = 0;
			// 
			// _chCodeNumber
			// 
			this._chCodeNumber.Text = "コード番号";
			this._chCodeNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._chCodeNumber.Width = 86;
			// 
			// _chName
			// 
			this._chName.Text = "氏名";
			this._chName.Width = 164;
			// 
			// _chReason
			// 
			this._chReason.Text = "理由";
			this._chReason.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._chReason.Width = 187;
			// 
			// _btnPrint
			// 
			this._btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._btnPrint.AutoSize = true;
			this._btnPrint.Enabled = false;
			this._btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnPrint.Location = new System.Drawing.Point(8, 108);
			this._btnPrint.Name = "_btnPrint";
			this._btnPrint.Size = new System.Drawing.Size(123, 27);
			this._btnPrint.TabIndex = 1;
			this._btnPrint.Text = "患者一覧印刷(&P)...";
			this._btnPrint.Click += new System.EventHandler(this._btnPrint_Click);
			// 
			// _laTargetDate
			// 
			this._laTargetDate.BorderColor = System.Drawing.Color.Empty;
			this._laTargetDate.Location = new System.Drawing.Point(16, 24);
			this._laTargetDate.Name = "_laTargetDate";
			this._laTargetDate.ShowBorder = false;
			this._laTargetDate.Size = new System.Drawing.Size(160, 24);
			this._laTargetDate.TabIndex = 0;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(392, 451);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 6;
			this._btnCancel.Text = "キャンセル";
			// 
			// _cbSocial
			// 
			this._cbSocial.AutoSize = true;
			this._cbSocial.Checked = true;
			this._cbSocial.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbSocial.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbSocial.Location = new System.Drawing.Point(184, 24);
			this._cbSocial.Name = "_cbSocial";
			this._cbSocial.Size = new System.Drawing.Size(75, 23);
			this._cbSocial.TabIndex = 1;
			this._cbSocial.Text = "社保(&S)";
			this._cbSocial.CheckedChanged += new System.EventHandler(this._CheckedChanged);
			// 
			// _cbNational
			// 
			this._cbNational.AutoSize = true;
			this._cbNational.Checked = true;
			this._cbNational.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbNational.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbNational.Location = new System.Drawing.Point(184, 56);
			this._cbNational.Name = "_cbNational";
			this._cbNational.Size = new System.Drawing.Size(75, 23);
			this._cbNational.TabIndex = 3;
			this._cbNational.Text = "国保(&A)";
			this._cbNational.CheckedChanged += new System.EventHandler(this._CheckedChanged);
			// 
			// _gbResult
			// 
			this._gbResult.Controls.Add(this._laOld);
			this._gbResult.Controls.Add(this._cbOld);
			this._gbResult.Controls.Add(this._laTotal);
			this._gbResult.Controls.Add(this._laTotals);
			this._gbResult.Controls.Add(this._laNational);
			this._gbResult.Controls.Add(this._laSocial);
			this._gbResult.Controls.Add(this._cbSocial);
			this._gbResult.Controls.Add(this._cbNational);
			this._gbResult.Controls.Add(this._laTargetDate);
			this._gbResult.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbResult.Location = new System.Drawing.Point(8, 8);
			this._gbResult.Name = "_gbResult";
			this._gbResult.Size = new System.Drawing.Size(466, 153);
			this._gbResult.TabIndex = 0;
			this._gbResult.TabStop = false;
			this._gbResult.Text = "抽出結果";
			// 
			// _laOld
			// 
			this._laOld.Location = new System.Drawing.Point(337, 87);
			this._laOld.Name = "_laOld";
			this._laOld.Size = new System.Drawing.Size(88, 23);
			this._laOld.TabIndex = 6;
			this._laOld.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _cbOld
			// 
			this._cbOld.AutoSize = true;
			this._cbOld.Checked = true;
			this._cbOld.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbOld.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbOld.Location = new System.Drawing.Point(184, 87);
			this._cbOld.Name = "_cbOld";
			this._cbOld.Size = new System.Drawing.Size(111, 23);
			this._cbOld.TabIndex = 5;
			this._cbOld.Text = "後期高齢者(&K)";
			this._cbOld.CheckedChanged += new System.EventHandler(this._CheckedChanged);
			// 
			// _laTotal
			// 
			this._laTotal.AutoSize = true;
			this._laTotal.Location = new System.Drawing.Point(181, 118);
			this._laTotal.Name = "_laTotal";
			this._laTotal.Size = new System.Drawing.Size(32, 18);
			this._laTotal.TabIndex = 7;
			this._laTotal.Text = "合計";
			this._laTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _laTotals
			// 
			this._laTotals.Location = new System.Drawing.Point(337, 116);
			this._laTotals.Name = "_laTotals";
			this._laTotals.Size = new System.Drawing.Size(88, 23);
			this._laTotals.TabIndex = 8;
			this._laTotals.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _laNational
			// 
			this._laNational.Location = new System.Drawing.Point(337, 56);
			this._laNational.Name = "_laNational";
			this._laNational.Size = new System.Drawing.Size(88, 23);
			this._laNational.TabIndex = 4;
			this._laNational.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _laSocial
			// 
			this._laSocial.Location = new System.Drawing.Point(337, 24);
			this._laSocial.Name = "_laSocial";
			this._laSocial.Size = new System.Drawing.Size(88, 23);
			this._laSocial.TabIndex = 2;
			this._laSocial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._tbCodeNumbers);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(9, 167);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(465, 60);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "患者コード";
			this.toolTip1.SetToolTip(this.groupBox1, "スペースで区切って複数入力できます。入力しなければ全て印刷します。");
			// 
			// _tbCodeNumbers
			// 
			this._tbCodeNumbers.Location = new System.Drawing.Point(7, 24);
			this._tbCodeNumbers.Name = "_tbCodeNumbers";
			this._tbCodeNumbers.Size = new System.Drawing.Size(452, 25);
			this._tbCodeNumbers.TabIndex = 0;
			this.toolTip1.SetToolTip(this._tbCodeNumbers, "スペースで区切って複数入力できます。入力がなければ全て印刷します。");
			// 
			// _psc
			// 
			this._psc.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this._psc.Location = new System.Drawing.Point(8, 383);
			this._psc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._psc.Name = "_psc";
			this._psc.PrinterDocumentType = GarreRen.AllaRa.PrinterDocumentType.Rezept;
			this._psc.Size = new System.Drawing.Size(253, 60);
			this._psc.TabIndex = 3;
			// 
			// _btnPreview
			// 
			this._btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnPreview.AutoSize = true;
			this._btnPreview.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this._btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnPreview.Location = new System.Drawing.Point(150, 451);
			this._btnPreview.Name = "_btnPreview";
			this._btnPreview.Size = new System.Drawing.Size(112, 27);
			this._btnPreview.TabIndex = 4;
			this._btnPreview.Text = "プレビュー(&V)...";
			// 
			// RezeptForm
			// 
			this.AcceptButton = this._btnOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(484, 490);
			this.Controls.Add(this._btnPreview);
			this.Controls.Add(this._psc);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._gbResult);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._gbNotice);
			this.Controls.Add(this._btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RezeptForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "レセプト印刷";
			this._gbNotice.ResumeLayout(false);
			this._gbNotice.PerformLayout();
			this._gbResult.ResumeLayout(false);
			this._gbResult.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// 印刷注意患者一覧印刷
		/// </summary>
		private void _btnPrint_Click(object sender, System.EventArgs e)
		{
			// PrintDocument and page setup are built only when there are rows to print.
			if ( this._lv.Items.Count > 0 )
			{
				PageSetupDialog p = new PageSetupDialog();
				System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
				pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);
				p.Document = pd;
				if ( p.ShowDialog() == DialogResult.OK )
				{
					Global.FireEvent();

					// Resetting _index makes each print start at the first row; _font is the font
					// pd_PrintPage draws with.
					this._index = 0;
					this._font = this.Font;
					pd.Print();
				}
			}
		}

		private int _index;
		private Font _font;
		/// <summary>
		/// Called once per page. _index carries the next row across calls, so rows continue where
		/// the previous page stopped.
		/// </summary>
		private void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			int x = e.MarginBounds.Left;
			int y = e.MarginBounds.Top;
			
			StringFormat	fmt = new StringFormat();
			fmt.LineAlignment = StringAlignment.Near;
			fmt.Alignment = StringAlignment.Far;

				
			//ヘッダ印刷
			e.Graphics.DrawString(this._laTargetDate.Text + "分 レセプト複数枚数印刷患者一覧", this._font, Brushes.Black, x, y);
			y += this._font.Height;

			// The rule and column headings are redrawn on every page, just below the title line.
			e.Graphics.DrawLine(Pens.Black, x, y, e.MarginBounds.Right, y);
			e.Graphics.DrawString("患者コード",this._font,Brushes.Black,x,y);
			e.Graphics.DrawString("氏名",this._font,Brushes.Black,x+100,y);
			e.Graphics.DrawString("枚数",this._font,Brushes.Black,x+300,y);
			y+= this._font.Height;

			// Draws rows until the next one would cross the bound or the list runs out.
			while ( e.MarginBounds.Height > y + this._font.Height)
			{
				if ( this._index >= this._lv.Items.Count )
				{
					break;
				}
				ListViewItem lvi = this._lv.Items[this._index];

				// Fmt aligns right (Far), so codes sit flush against the right edge of a 100-wide
				// box.
				Rectangle rect = new Rectangle(x,y,100,this._font.Height);
				e.Graphics.DrawString(lvi.SubItems[1].Text,this._font,Brushes.Black,rect,fmt);
				e.Graphics.DrawString(lvi.SubItems[2].Text,this._font,Brushes.Black,x+100,y);
				e.Graphics.DrawString(lvi.SubItems[3].Text+ "枚",this._font,Brushes.Black,x+300,y);
				y+= this._font.Height;
				this._index ++;
			}
			// HasMorePages asks for another callback while rows remain.
			if ( this._index < this._lv.Items.Count )
			{
				e.HasMorePages = true;
			}
			else
			{
				e.HasMorePages = false;
				// Reset so a later print of the same document starts from the top.
				this._index = 0;
			}
		}

		private void _CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetDuplex();
			this.SetCount();
			// OK requires at least one category; the counts and list have already been refreshed
			// above.
			this._btnOK.Enabled =  (this._cbSocial.Checked || this._cbNational.Checked || this._cbOld.Checked);
		}
	}
	public struct RezeptProblemItem
	{
		public string CodeNumber;
		public string Name;
		public string Reason;
		/// <summary>
		/// True when Reason is null or "", whatever the code and name hold.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return (this.Reason == null || ""== this.Reason);
			}
		}
	}
	public struct SelectedInsurance
	{
		public bool SocialInsurance;
		public bool NationalInsurance;
		public bool OldInsurance;
		public bool SpecialPublic;
		/// <summary>
		/// A struct constructor must assign every field, so this overload sets SpecialPublic to
		/// false.
		/// </summary>
		public SelectedInsurance(bool bSocialInsurance,bool bNationalInsurance,bool bOldInsurance)
		{
			this.SocialInsurance = bSocialInsurance;
			this.NationalInsurance = bNationalInsurance;
			this.SpecialPublic = false;
			this.OldInsurance = bOldInsurance;
		}
		public SelectedInsurance(bool bSocialInsurance,bool bNationalInsurance,bool bOldInsurance ,bool bSpecialPublic)
		{
			this.SocialInsurance = bSocialInsurance;
			this.NationalInsurance = bNationalInsurance;
			this.SpecialPublic = bSpecialPublic;
			this.OldInsurance = bOldInsurance;
		}

	
	}
	/// <summary>
	/// 進捗状況イベント用クラス
	/// </summary>
	public class ProgressEventArgs : System.EventArgs
	{
		private int iProgress;

		/// <summary>
		/// Progress can be set later through the property; the parameterless constructor starts it
		/// at 0.
		/// </summary>
		public ProgressEventArgs(int i)
		{
			this.iProgress = i;
		}
		public ProgressEventArgs()
		{
			this.iProgress = 0;
		}

		public int Progress
		{
			get
			{ 
				return iProgress; 
			}
			set
			{
				iProgress = value;
			}
		}
	}
}
