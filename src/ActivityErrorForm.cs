/*
 * Lists error rows for activities and prints them page by page. SetError appends ListViewItems
 * taken from a Hashtable of ArrayLists. The print button builds a PrintDocument and resets _index.
 * pd_PrintPage then draws rows until the page is full, carrying _index and _strActivityPrev across
 * calls so the next page continues where the last one stopped.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using System.Drawing.Printing;

namespace GarreRen.AllaRa
{
	public class ActivityErrorForm : StandardForm
	{
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.ListView _lv;
		private System.Windows.Forms.ColumnHeader _chName;
		private System.Windows.Forms.ColumnHeader _chCategoly;
		private System.Windows.Forms.ColumnHeader _chCodeNumber;
		private System.Windows.Forms.PrintDialog _pd;
		private System.Windows.Forms.Button _btnPrint;
		private System.ComponentModel.IContainer components;

		private int _index;
		private string _strActivityPrev = "";
		public ActivityErrorForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Appends and never clears, so repeated calls add up. Every Hashtable value must be an
		/// ArrayList of ListViewItems, or the cast throws.
		/// </summary>
		public void SetError(Hashtable ht)
		{
			ArrayList arrayListItem;

			foreach (Object objectItem in ht.Values)
			{
				arrayListItem = (ArrayList)objectItem;

				foreach (ListViewItem lviError in arrayListItem)
				{
					_lv.Items.Add(lviError);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this._btnOK = new System.Windows.Forms.Button();
			this._lv = new System.Windows.Forms.ListView();
			this._chName = new System.Windows.Forms.ColumnHeader();
			this._chCategoly = new System.Windows.Forms.ColumnHeader();
			this._chCodeNumber = new System.Windows.Forms.ColumnHeader();
			this._pd = new System.Windows.Forms.PrintDialog();
			this._btnPrint = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ( (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right) );
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(316, 420);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "閉じる";
			// 
			// _lv
			// 
			this._lv.Anchor = ( (AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right) );
			this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				  this._chName,
																				  this._chCategoly,
																				  this._chCodeNumber});
			this._lv.HideSelection = false;
			this._lv.Location = new System.Drawing.Point(0, 0);
			this._lv.Name = "_lv";
			this._lv.Size = new System.Drawing.Size(400, 416);
			this._lv.TabIndex = 0;
			this._lv.UseCompatibleStateImageBehavior = false;
			this._lv.View = System.Windows.Forms.View.Details;
			// 
			// _chName
			// 
			this._chName.Text = "アクティビティー名";
			this._chName.Width = 200;
			// 
			// _chCategoly
			// 
			this._chCategoly.Text = "カテゴリー";
			this._chCategoly.Width = 100;
			// 
			// _chCodeNumber
			// 
			this._chCodeNumber.Text = "コード番号";
			this._chCodeNumber.TextAlign = HorizontalAlignment.Right;
			this._chCodeNumber.Width = 70;
			// 
			// _btnPrint
			// 
			this._btnPrint.Anchor = ( (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left) );
			this._btnPrint.AutoSize = true;
			this._btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnPrint.Location = new System.Drawing.Point(8, 420);
			this._btnPrint.Name = "_btnPrint";
			this._btnPrint.Size = new System.Drawing.Size(75, 27);
			this._btnPrint.TabIndex = 1;
			this._btnPrint.Text = "印刷(&P)...";
			this._btnPrint.Click += new System.EventHandler(this._btnPrint_Click);
			// 
			// ActivityErrorForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnOK;
			this.ClientSize = new System.Drawing.Size(400, 454);
			this.Controls.Add(this._btnPrint);
			this.Controls.Add(this._lv);
			this.Controls.Add(this._btnOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ActivityErrorForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "未登録コード一覧";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void _btnPrint_Click(object sender, System.EventArgs e)
		{
			PrintDocument pd = new PrintDocument();
			pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);

			// Restarts printing from the first row for each print job.
			_index = 0;
			_pd.Document = pd; 
			if (DialogResult.OK == _pd.ShowDialog())
			{
				pd.Print();
			}
		}

		private void pd_PrintPage(object sender, PrintPageEventArgs e)
		{
			int x, y;
			x = e.MarginBounds.Left;
			y = e.MarginBounds.Top;

			ListViewItem lviError;
			string strError;
			// Each row takes one or two lines. The loop stops when y plus a line height reaches
			// MarginBounds.Height, or when no rows remain.
			while (e.MarginBounds.Height > y + this.Font.Height 
				&& _index < _lv.Items.Count)
			{
				lviError = _lv.Items[_index++];

				// Rows with the same text as the previous row share one heading. The reset at the
				// end of the page makes each new page repeat the heading.
				if (_strActivityPrev != lviError.Text)
				{
					e.Graphics.DrawString(lviError.Text, this.Font, Brushes.Black, x, y);
					y += (int)this.Font.GetHeight(e.Graphics);
					_strActivityPrev = lviError.Text;
				}

				// SubItems[1] must exist. A third column, when present, is joined with a colon,
				// for example "category:123", and drawn indented 50 pixels.
				strError = lviError.SubItems[1].Text;
				if (lviError.SubItems.Count > 2)
				{
					strError += ":" + lviError.SubItems[2].Text;
				}
				e.Graphics.DrawString(strError, this.Font, Brushes.Black, x + 50, y);
				y += (int)this.Font.GetHeight(e.Graphics);
			}

			// Once every row is printed, _index goes back to 0 so a later print starts at the top.
			if (_index >= _lv.Items.Count)
			{
				e.HasMorePages = false;
				_index = 0;
			}
			else
			{
				e.HasMorePages = true;
			}
			_strActivityPrev = "";
		}
	}

}
