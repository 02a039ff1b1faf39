/*
 * A dialog edits the line range, start page, start row and overlay options for one karte print,
 * held in the KartePrintStatus and KartePrintData the caller passes in. The constructor copies the
 * status into the text boxes and the saved overlay choices into the check boxes. The print and
 * preview buttons parse the boxes back through SetKartePrintStatus and close the dialog with OK or
 * Yes. The caller then reads that result, PrintMonthTotal and the PrintDocument from the printer
 * setting control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// PrintNo2KarteForm の概要の説明です。
	/// </summary>
	public class PrintNo2KarteForm : StandardForm
	{
		#region フィールド

		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnPreview;
		private System.Windows.Forms.Label _laPage;
		private System.Windows.Forms.TextBox _tbPage;
		private System.Windows.Forms.TextBox _tbFrom;
		private System.Windows.Forms.Label _laFrom;
		private System.Windows.Forms.Label _laTo;
		private System.Windows.Forms.TextBox _tbTo;

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.CheckBox _cbPrintMonthTotal;
		private GarreRen.AllaRa.KartePrintStatus _kps;
		private OffsetItem _oi;

		private System.Windows.Forms.TextBox _tbRow;
		private System.Windows.Forms.Label _laRow;
		private PrinterSettingControl _psc;
		private System.Windows.Forms.CheckBox _cbPrintFrame;
		private System.Windows.Forms.CheckBox _cbPrintKarte;
		private System.Windows.Forms.CheckBox _cbPrintFrameEx;
		private KartePrintData _kpd;

		#endregion

		#region プロパティ

		public bool PrintMonthTotal
		{
			get
			{
				return this._cbPrintMonthTotal.Checked;
			}
		}

		#endregion

		#region メソッド

		public PrintDocument GetPrintDocument()
		{
			return this._psc.GetPrintDocument();
		}

		#endregion

		#region 初期化/破棄

		public PrintNo2KarteForm(KartePrintData kpd, KartePrintStatus kps)
		{
			InitializeComponent();

			this._kpd = kpd;
			this._kps = kps;

//1ページ目が20行(後は25行)のAパターンから続けて、2ページ目を印刷すると
//30行目以降の値で印刷されてレセプトのページに載らないため
//一旦、2ページ目以降は必ず1行目から印刷する処理を追加（全部会同様の処理）
			if (this._kps.PrintRow > (Global.Setting.IsB5Karte ? 25 : 29))
			{
				// With a B5 karte and PrintRow 26, printing restarts at row 1 of the following
				// page; on other forms the limit is 29.
				this._kps.PrintRow = 1;
				this._kps.Page++;
			}

			this._tbFrom.Text = this._kps.StartLine.ToString();
			this._tbTo.Text = this._kps.EndLine.ToString();
			this._tbPage.Text = this._kps.Page.ToString();
			this._tbRow.Text = this._kps.PrintRow.ToString();

			// These assignments fire the CheckedChanged handlers below: a saved Overlay of true
			// unchecks and disables the next-page frame box, and a saved PrintContents of false
			// turns the frame on.
			this._cbPrintFrame.Checked = Global.Setting.Overlay;
			this._cbPrintFrameEx.Checked = Global.Setting.Overlay2;
			this._cbPrintKarte.Checked = Global.Setting.PrintContents;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The offset entry is looked up by the insurance ID of the data given to the
			// constructor.
			this._oi = Global.Setting.OffsetList.GetOffsetItem(this._kpd.GetInsuranceID());
		}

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

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタ
		/// でこのメソッドの内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnPreview = new System.Windows.Forms.Button();
			this._laPage = new System.Windows.Forms.Label();
			this._tbPage = new System.Windows.Forms.TextBox();
			this._tbFrom = new System.Windows.Forms.TextBox();
			this._laFrom = new System.Windows.Forms.Label();
			this._laTo = new System.Windows.Forms.Label();
			this._tbTo = new System.Windows.Forms.TextBox();
			this._tbRow = new System.Windows.Forms.TextBox();
			this._laRow = new System.Windows.Forms.Label();
			this._cbPrintMonthTotal = new System.Windows.Forms.CheckBox();
			this._psc = new GarreRen.AllaRa.PrinterSettingControl();
			this._cbPrintFrame = new System.Windows.Forms.CheckBox();
			this._cbPrintKarte = new System.Windows.Forms.CheckBox();
			this._cbPrintFrameEx = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(203, 291);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 15;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(122, 291);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 14;
			this._btnOK.Text = "印刷";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnPreview
			// 
			this._btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnPreview.AutoSize = true;
			this._btnPreview.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this._btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnPreview.Location = new System.Drawing.Point(4, 291);
			this._btnPreview.Name = "_btnPreview";
			this._btnPreview.Size = new System.Drawing.Size(112, 27);
			this._btnPreview.TabIndex = 13;
			this._btnPreview.Text = "プレビュー(&V)...";
			this._btnPreview.Click += new System.EventHandler(this._btnPreview_Click);
			// 
			// _laPage
			// 
			this._laPage.AutoSize = true;
			this._laPage.Location = new System.Drawing.Point(8, 40);
			this._laPage.Name = "_laPage";
			this._laPage.Size = new System.Drawing.Size(114, 18);
			this._laPage.TabIndex = 4;
			this._laPage.Text = "印刷開始ページ(&P):";
			// 
			// _tbPage
			// 
			this._tbPage.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbPage.Location = new System.Drawing.Point(128, 37);
			this._tbPage.Name = "_tbPage";
			this._tbPage.Size = new System.Drawing.Size(56, 25);
			this._tbPage.TabIndex = 5;
			this._tbPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
			// 
			// _tbFrom
			// 
			this._tbFrom.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbFrom.Location = new System.Drawing.Point(128, 5);
			this._tbFrom.Name = "_tbFrom";
			this._tbFrom.Size = new System.Drawing.Size(56, 25);
			this._tbFrom.TabIndex = 1;
			this._tbFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbFrom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
			// 
			// _laFrom
			// 
			this._laFrom.AutoSize = true;
			this._laFrom.Location = new System.Drawing.Point(8, 8);
			this._laFrom.Name = "_laFrom";
			this._laFrom.Size = new System.Drawing.Size(79, 18);
			this._laFrom.TabIndex = 0;
			this._laFrom.Text = "印刷範囲(&R):";
			// 
			// _laTo
			// 
			this._laTo.AutoSize = true;
			this._laTo.Location = new System.Drawing.Point(190, 9);
			this._laTo.Name = "_laTo";
			this._laTo.Size = new System.Drawing.Size(20, 18);
			this._laTo.TabIndex = 2;
			this._laTo.Text = "～";
			// 
			// _tbTo
			// 
			this._tbTo.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbTo.Location = new System.Drawing.Point(216, 6);
			this._tbTo.Name = "_tbTo";
			this._tbTo.Size = new System.Drawing.Size(56, 25);
			this._tbTo.TabIndex = 3;
			this._tbTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbTo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
			// 
			// _tbRow
			// 
			this._tbRow.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbRow.Location = new System.Drawing.Point(128, 72);
			this._tbRow.Name = "_tbRow";
			this._tbRow.Size = new System.Drawing.Size(56, 25);
			this._tbRow.TabIndex = 7;
			this._tbRow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbRow.Leave += new System.EventHandler(this._tbRow_Leave);
			this._tbRow.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
			// 
			// _laRow
			// 
			this._laRow.AutoSize = true;
			this._laRow.Location = new System.Drawing.Point(8, 72);
			this._laRow.Name = "_laRow";
			this._laRow.Size = new System.Drawing.Size(92, 18);
			this._laRow.TabIndex = 6;
			this._laRow.Text = "印刷開始行(&O):";
			// 
			// _cbPrintMonthTotal
			// 
			this._cbPrintMonthTotal.AutoSize = true;
			this._cbPrintMonthTotal.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbPrintMonthTotal.Location = new System.Drawing.Point(11, 190);
			this._cbPrintMonthTotal.Name = "_cbPrintMonthTotal";
			this._cbPrintMonthTotal.Size = new System.Drawing.Size(221, 23);
			this._cbPrintMonthTotal.TabIndex = 11;
			this._cbPrintMonthTotal.Text = "最終月の月締め合計を印刷する(&M)";
			// 
			// _psc
			// 
			this._psc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._psc.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this._psc.Location = new System.Drawing.Point(4, 224);
			this._psc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._psc.Name = "_psc";
			this._psc.PrinterDocumentType = GarreRen.AllaRa.PrinterDocumentType.Karte;
			this._psc.Size = new System.Drawing.Size(253, 60);
			this._psc.TabIndex = 12;
			// 
			// _cbPrintFrame
			// 
			this._cbPrintFrame.AutoSize = true;
			this._cbPrintFrame.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbPrintFrame.Location = new System.Drawing.Point(11, 103);
			this._cbPrintFrame.Name = "_cbPrintFrame";
			this._cbPrintFrame.Size = new System.Drawing.Size(134, 23);
			this._cbPrintFrame.TabIndex = 8;
			this._cbPrintFrame.Text = "枠線を印刷する(&F)";
			this._cbPrintFrame.CheckedChanged += new System.EventHandler(this._cbPrintFrame_CheckedChanged);
			// 
			// _cbPrintKarte
			// 
			this._cbPrintKarte.AutoSize = true;
			this._cbPrintKarte.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbPrintKarte.Location = new System.Drawing.Point(11, 161);
			this._cbPrintKarte.Name = "_cbPrintKarte";
			this._cbPrintKarte.Size = new System.Drawing.Size(159, 23);
			this._cbPrintKarte.TabIndex = 10;
			this._cbPrintKarte.Text = "診療内容を印刷する(&K)";
			this._cbPrintKarte.CheckedChanged += new System.EventHandler(this._cbPrintKarte_CheckedChanged);
			// 
			// _cbPrintFrameEx
			// 
			this._cbPrintFrameEx.AutoSize = true;
			this._cbPrintFrameEx.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbPrintFrameEx.Location = new System.Drawing.Point(11, 132);
			this._cbPrintFrameEx.Name = "_cbPrintFrameEx";
			this._cbPrintFrameEx.Size = new System.Drawing.Size(194, 23);
			this._cbPrintFrameEx.TabIndex = 9;
			this._cbPrintFrameEx.Text = "次頁以降は枠線を印刷する(&F)";
			// 
			// PrintNo2KarteForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(292, 327);
			this.Controls.Add(this._cbPrintFrameEx);
			this.Controls.Add(this._cbPrintKarte);
			this.Controls.Add(this._cbPrintFrame);
			this.Controls.Add(this._psc);
			this.Controls.Add(this._cbPrintMonthTotal);
			this.Controls.Add(this._tbRow);
			this.Controls.Add(this._tbTo);
			this.Controls.Add(this._tbFrom);
			this.Controls.Add(this._tbPage);
			this.Controls.Add(this._laRow);
			this.Controls.Add(this._laTo);
			this.Controls.Add(this._laFrom);
			this.Controls.Add(this._laPage);
			this.Controls.Add(this._btnPreview);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintNo2KarteForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "2号カルテ印刷";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#endregion

		#region イベントハンドラ

		private void _btnOK_Click(object sender, EventArgs e)
		{
			SetKartePrintStatus();
			// Unlike preview, printing also writes the check box choices to the shared settings
			// and saves them, even when the numbers were rejected.
			Global.Setting.Overlay = this._cbPrintFrame.Checked;
			Global.Setting.Overlay2 = this._cbPrintFrameEx.Checked;
			Global.Setting.PrintContents = this._cbPrintKarte.Checked;

			Global.Save();
		}

		private void SetKartePrintStatus()
		{
			// If a box does not hold an integer, nothing is changed and the dialog stays open.
			try
			{
				int startLine = int.Parse(this._tbFrom.Text);
				int endLine = int.Parse(this._tbTo.Text);
				int page = int.Parse(this._tbPage.Text);
				int printRow = int.Parse(this._tbRow.Text);

				this._kps.StartLine = startLine;
				this._kps.EndLine = endLine;
				this._kps.Page = page;
				this._kps.PrintRow = printRow;

				this._kpd.Overlay = this._cbPrintFrame.Checked;
				this._kpd.Overlay2 = this._cbPrintFrameEx.Checked;
				this._kpd.PrintKarte = this._cbPrintKarte.Checked;
			}
			catch
			{
				// None cancels the close that the button's own DialogResult (OK for print, Yes for
				// preview) would otherwise cause.
				this.DialogResult = DialogResult.None;
			}
		}

		private void _btnPreview_Click(object sender, EventArgs e)
		{
			SetKartePrintStatus();
		}

		private void _cbPrintFrame_CheckedChanged(object sender, EventArgs e)
		{
			// Clearing either the frame box or the contents box checks the other one; checking the
			// frame also clears and locks the next-page frame option, and clearing it unlocks that
			// option.
			if (this._cbPrintFrame.Checked)
			{
				this._cbPrintFrameEx.Checked = false;
				this._cbPrintFrameEx.Enabled = false;
			}
			else
			{
				this._cbPrintFrameEx.Enabled = true;
				this._cbPrintKarte.Checked = true;
			}
		}

		private void _cbPrintKarte_CheckedChanged(object sender, EventArgs e)
		{
			if (this._cbPrintKarte.Checked == false)
			{
				this._cbPrintFrame.Checked = true;
			}
		}

		private void _tbRow_Leave(object sender, EventArgs e)
		{
			try
			{
				// Leaving the row box with 1 checks the frame box; text that is not an integer is
				// ignored.
				if (int.Parse(this._tbRow.Text) == 1)
				{
					this._cbPrintFrame.Checked = true;
				}
			}
			catch
			{
			}
		}

		private void _tb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			TextBox tx = (System.Windows.Forms.TextBox)sender;

			// Same filter as the year and month boxes: digits and backspace pass, other keys are
			// dropped.
			if ('0' <= e.KeyChar && e.KeyChar <= '9' || e.KeyChar == '\b')
			{ }
			else
			{ e.Handled = true; }

			return;
		}

		#endregion

	}
}
