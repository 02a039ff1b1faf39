/*
 * Holds layout records for printed comments and fees, plus two dialogs. QuickPrintNo2KarteForm
 * asks the paginator for page-boundary rows and turns the karte's current StartLine into a default
 * page range. From and To are kept numeric and clamped to 1..page count. On print or preview, the
 * chosen pages are mapped back to row numbers in the karte's PrintStatus. SetPages must run first,
 * because every range step reads _list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    /// <summary>
    /// One measured piece of comment text, with its rendered size and the site it belongs to.
    /// </summary>
    [Serializable]
    public struct CommentRun
    {
        public SiteUnit Site;
        public String Text;
        public System.Drawing.SizeF Size;

        public CommentRun(String str, float dx, float dy, SiteUnit su)
        {
            Text = str;
            Size = new System.Drawing.SizeF(dx, dy);
            Site = su;
        }
        public CommentRun(String str, System.Drawing.SizeF sz, SiteUnit su)
        {
            Text = str;
            Size = sz;
            Site = su;
        }
    }

    /// <summary>
    /// A line of CommentRun values; Height is set by callers, not computed here.
    /// </summary>
    [Serializable]
    public class CommentLine
    {
        private System.Collections.ArrayList _alRun = new System.Collections.ArrayList();

        public float Height;

        public System.Collections.ArrayList Runs
        {
            get { return _alRun; }
        }

        /// <summary>
        /// Sums the widths of all runs, so an empty line gives 0. Each element is cast to
        /// CommentRun, so anything else stored in Runs throws during the loop.
        /// </summary>
        public float GetWidth()
        {
            float f = 0f;
            foreach (CommentRun a in _alRun)
            {
                f += a.Size.Width;
            }
            return f;
        }

    }

    public struct ExtraFeeItem
    {
        private ExtraFeeType _eft;
        private String _str;
        private int _numerator;

        public ExtraFeeType ExtraFeeType
        {
            get { return _eft; }
        }
        public String Text
        {
            get { return _str; }
        }
        public int Numerator
        {
            get { return _numerator; }
        }

        public ExtraFeeItem(ExtraFeeType eft, String str, int i)
        {
            _eft = eft;
            _str = str;
            _numerator = i;
        }
    }

    /// <summary>
    /// Modal list picker; OK stays disabled until an item is selected.
    /// </summary>
    public class SelectItemForm : StandardForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.ListBox _lb;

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
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._lb = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(363, 326);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(78, 28);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "キャンセル";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Enabled = false;
            this._btnOK.Location = new System.Drawing.Point(279, 326);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(78, 28);
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // _lb
            // 
            this._lb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._lb.FormattingEnabled = true;
            this._lb.ItemHeight = 18;
            this._lb.Location = new System.Drawing.Point(12, 12);
            this._lb.Name = "_lb";
            this._lb.Size = new System.Drawing.Size(429, 292);
            this._lb.TabIndex = 0;
            this._lb.SelectedIndexChanged += new System.EventHandler(this._lb_SelectedIndexChanged);
            // 
            // SelectItemForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(453, 366);
            this.Controls.Add(this._lb);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectItemForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "項目選択";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public SelectItemForm(object[] items)
        {
            InitializeComponent();
            _lb.Items.AddRange(items);
        }

        /// <summary>
        /// Returns the selected item's ToString text, or null when nothing is selected.
        /// </summary>
        public String GetSelectedItem()
        {
            if (_lb.SelectedIndex >= 0)
            {
                return _lb.Items[_lb.SelectedIndex].ToString();
            }
            else
            {
                return null;
            }
        }

        private void _lb_SelectedIndexChanged(object sender, EventArgs e)
        {
            _btnOK.Enabled = (_lb.SelectedIndex >= 0);
        }
    }

    public class QuickPrintNo2KarteForm : StandardForm
    {
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnPreview;
        private System.Windows.Forms.TextBox _tbFrom;
        private System.Windows.Forms.Label _laFrom;
        private System.Windows.Forms.Label _laTo;
        private System.Windows.Forms.TextBox _tbTo;
        private System.ComponentModel.IContainer components;

        private PrinterSettingControl _psc;
        private KartePrintData _kpd;
        private PrintKarte _pk;
        private PatientData _pd;

        public System.Drawing.Printing.PrintDocument GetPrintDocument()
        {
            return _psc.GetPrintDocument();
        }

        private List<int> _list = new List<int>();

        /// <summary>
        /// The PrinterChanged subscription recomputes pages whenever the printer changes.
        /// </summary>
        public QuickPrintNo2KarteForm(PrintKarte pk, KartePrintData kpd, PatientData pd)
        {
            InitializeComponent();
            _pk = pk;
            _kpd = kpd;
            _pd = pd;

            _psc.PrinterChanged += _psc_PrinterChanged;
        }

        /// <summary>
        /// When pagination fails, the no-printer message is shown and the dialog closes as
        /// cancelled.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!SetPages())
            {
                GlobalMethod.ShowNoPrinter(PrinterDocumentType.Karte);
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// Rebuilds _list from the paginator and appends the karte's row count. After that,
        /// _list.Count equals the page count and _list[i] is the last row of page i+1. Returns
        /// false when the paginator returns null.
        /// </summary>
        private bool SetPages()
        {
            _list = _pk.Paginate(_pd, _kpd);
            if (_list == null)
            {
                return false;
            }
            _list.Add(_pd.Karte.GetRowCount());
            int from = 0;
            int to = _list.Count;


            // Scans back for the last boundary below StartLine; the page after it becomes the
            // default start. Example: with _list [40, 80, 100] and StartLine 85, i=1 matches (85 >
            // 80), so from = 2, then 3 after the increment, and To = 3. With no match, from stays
            // 0 and becomes 1.
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                int p = _list[i];
                if (_pd.Karte.PrintStatus.StartLine > p)
                {
                    from = i + 1;
                    break;
                }
            }
            _pd.Karte.PrintStatus.PrintRow = 1;

            from++;

            _tbTo.Text = to.ToString();
            _tbFrom.Text = from.ToString();

            return true;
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

        /// <summary>
        /// Preview closes with DialogResult.Yes and print closes with OK, so the two outcomes
        /// differ; both click handlers first store the chosen range.
        /// </summary>
        private void InitializeComponent()
        {
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnPreview = new System.Windows.Forms.Button();
            this._tbFrom = new System.Windows.Forms.TextBox();
            this._laFrom = new System.Windows.Forms.Label();
            this._laTo = new System.Windows.Forms.Label();
            this._tbTo = new System.Windows.Forms.TextBox();
            this._psc = new PrinterSettingControl();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(201, 109);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(82, 27);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "キャンセル";
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(120, 109);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 27);
            this._btnOK.TabIndex = 6;
            this._btnOK.Text = "印刷";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnPreview
            // 
            this._btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnPreview.AutoSize = true;
            this._btnPreview.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this._btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnPreview.Location = new System.Drawing.Point(2, 109);
            this._btnPreview.Name = "_btnPreview";
            this._btnPreview.Size = new System.Drawing.Size(112, 27);
            this._btnPreview.TabIndex = 5;
            this._btnPreview.Text = "プレビュー(&V)...";
            this._btnPreview.Click += new System.EventHandler(this._btnPreview_Click);
            // 
            // _tbFrom
            // 
            this._tbFrom.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbFrom.Location = new System.Drawing.Point(128, 5);
            this._tbFrom.Name = "_tbFrom";
            this._tbFrom.Size = new System.Drawing.Size(56, 25);
            this._tbFrom.TabIndex = 1;
            this._tbFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._tbFrom.TextChanged += new System.EventHandler(this._tbFrom_TextChanged);
            this._tbFrom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _laFrom
            // 
            this._laFrom.AutoSize = true;
            this._laFrom.Location = new System.Drawing.Point(8, 8);
            this._laFrom.Name = "_laFrom";
            this._laFrom.Size = new System.Drawing.Size(90, 18);
            this._laFrom.TabIndex = 0;
            this._laFrom.Text = "印刷ページ(&P):";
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
            this._tbTo.TextChanged += new System.EventHandler(this._tbTo_TextChanged);
            this._tbTo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _psc
            // 
            this._psc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._psc.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this._psc.Location = new System.Drawing.Point(4, 42);
            this._psc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._psc.Name = "_psc";
            this._psc.PrinterDocumentType = PrinterDocumentType.Karte;
            this._psc.Size = new System.Drawing.Size(253, 60);
            this._psc.TabIndex = 4;

            // 
            // QuickPrintNo2KarteForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(290, 145);
            this.Controls.Add(this._psc);
            this.Controls.Add(this._tbTo);
            this.Controls.Add(this._tbFrom);
            this.Controls.Add(this._laTo);
            this.Controls.Add(this._laFrom);
            this.Controls.Add(this._btnPreview);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuickPrintNo2KarteForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "2号カルテ印刷";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        void _psc_PrinterChanged(object sender, EventArgs e)
        {
            // プリンタの変更で２号カルテの数が変わってくることもありえるので、SetPages()は再度必要です。
            SetPages();

        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            SetKartePrintStatus();
        }

        /// <summary>
        /// Converts the 1-based page range into row numbers through _list. Example with _list [40,
        /// 80, 100], From 3 and To 3: startLine = 80 + 2 = 82 and endLine = 100. From 1 keeps
        /// startLine at 1.
        /// </summary>
        private void SetKartePrintStatus()
        {
            int from = int.Parse(_tbFrom.Text);
            int to = int.Parse(_tbTo.Text);

            int startLine = 1;
            int endLine = 1;
            if (from > 1)
            {
                int lastLine = _list[from - 2] + 1;
                startLine = lastLine + 1;
            }
            if (to > 0)
            {
                endLine = _list[to - 1];
            }
            _pd.Karte.PrintStatus.Page = from;
            _pd.Karte.PrintStatus.StartLine = startLine;
            _pd.Karte.PrintStatus.EndLine = endLine;

        }

        private void _btnPreview_Click(object sender, EventArgs e)
        {
            SetKartePrintStatus();
        }

        /// <summary>
        /// Only digits and backspace reach the text boxes; all other keys are swallowed.
        /// </summary>
        private void _tb_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || '9' < e.KeyChar)
            {
                if (e.KeyChar != '\b')
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Detaching the handler stops the Text assignment below from re-entering it. From is
        /// clamped to at least 1 and at most To, with To capped at the page count.
        /// </summary>
        private void _tbFrom_TextChanged(object sender, EventArgs e)
        {
            _tbFrom.TextChanged -= this._tbFrom_TextChanged;

            // 印刷範囲の妥当性チェック
            // 未入力時は、初期値が入る。
            int start = Math.Max(1, Util.IntFromString(_tbFrom.Text));
            int end = Math.Min(_list.Count, Util.IntFromString(_tbTo.Text));
            start = Math.Min(start, end);

            _tbFrom.Text = start.ToString();

            _tbFrom.TextChanged += this._tbFrom_TextChanged;
        }

        /// <summary>
        /// Uses the same guard as _tbFrom_TextChanged; To is capped at the page count but raised to
        /// From when lower.
        /// </summary>
        private void _tbTo_TextChanged(object sender, EventArgs e)
        {
            _tbTo.TextChanged -= this._tbTo_TextChanged;

            // 印刷範囲の妥当性チェック
            // 未入力時は、初期値が入る。
            int start = Math.Max(1, Util.IntFromString(_tbFrom.Text));
            int end = Math.Min(_list.Count, Util.IntFromString(_tbTo.Text));
            end = Math.Max(start, end);

            _tbTo.Text = end.ToString();

            _tbTo.TextChanged += this._tbTo_TextChanged;
        }

    }

}
