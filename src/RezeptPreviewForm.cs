/*
 * Previews the printed claims held in a PrintRezept: one list row per claim, with the matching
 * pages shown beside it. On load the list is filled from GetRezeptPrintItems, and a single
 * PrintDocument is taken from PrePreviewRezept and reused. Selecting a row passes its patient
 * code, insurance type and target month to PreviewRezeptData and then refreshes the preview. The
 * OK button marks the row as done and sets the dirty flag. Its DialogResult closes the dialog,
 * after which the caller reads GetPatientCodeNumber and GetDirty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace GarreRen.AllaRa
{
    /// <summary>
    /// レセプトプレビュー用ウインドウ
    /// </summary>
    public class RezeptPreviewForm : StandardForm
    {
        #region デザイナ関連
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RezeptPreviewForm));
            this._sc = new System.Windows.Forms.SplitContainer();
            this._lv = new System.Windows.Forms.ListView();
            this._chEdit = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._chCodeNumber = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._chName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._chInsuranceType = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._chDays = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._chScore = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._chTargetDate = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._ppc = new System.Windows.Forms.PrintPreviewControl();
            this._ts = new System.Windows.Forms.ToolStrip();
            this._tsddbZoom = new System.Windows.Forms.ToolStripDropDownButton();
            this._tsmi50 = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmi60 = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmi70 = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmi80 = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmi90 = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmi100 = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmi125 = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmi150 = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmi200 = new System.Windows.Forms.ToolStripMenuItem();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._sc.Panel1.SuspendLayout();
            this._sc.Panel2.SuspendLayout();
            this._sc.SuspendLayout();
            this._ts.SuspendLayout();
            this.SuspendLayout();
            // 
            // _sc
            // 
            this._sc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._sc.Location = new System.Drawing.Point(0, 0);
            this._sc.Name = "_sc";
            // 
            // _sc.Panel1
            // 
            this._sc.Panel1.Controls.Add(this._lv);
            // 
            // _sc.Panel2
            // 
            this._sc.Panel2.Controls.Add(this._ppc);
            this._sc.Panel2.Controls.Add(this._ts);
            this._sc.Size = new System.Drawing.Size(924, 566);
            this._sc.SplitterDistance = 315;
            this._sc.TabIndex = 0;
            // 
            // _lv
            // 
            this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chEdit,
            this._chCodeNumber,
            this._chName,
            this._chInsuranceType,
            this._chDays,
            this._chScore,
            this._chTargetDate});
            this._lv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lv.FullRowSelect = true;
            this._lv.GridLines = true;
            this._lv.Location = new System.Drawing.Point(0, 0);
            this._lv.MultiSelect = false;
            this._lv.Name = "_lv";
            this._lv.Size = new System.Drawing.Size(315, 566);
            this._lv.TabIndex = 0;
            this._lv.UseCompatibleStateImageBehavior = false;
            this._lv.View = System.Windows.Forms.View.Details;
            this._lv.SelectedIndexChanged += new System.EventHandler(this._lv_SelectedIndexChanged);
            this._lv.DoubleClick += new System.EventHandler(this._lv_DoubleClick);
            // 
            // _chEdit
            // 
            this._chEdit.Text = "編集";
            this._chEdit.Width = 38;
            // 
            // _chCodeNumber
            // 
            this._chCodeNumber.Text = "患者コード";
            this._chCodeNumber.Width = 83;
            // 
            // _chName
            // 
            this._chName.Text = "氏名";
            this._chName.Width = 126;
            // 
            // _chInsuranceType
            // 
            this._chInsuranceType.Text = "保種";
            this._chInsuranceType.Width = 50;
            // 
            // _chDays
            // 
            this._chDays.Text = "実日数";
            this._chDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _chScore
            // 
            this._chScore.Text = "点数";
            this._chScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _chTargetDate
            // 
            this._chTargetDate.Text = "診療年月";
            this._chTargetDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._chTargetDate.Width = 90;
            // 
            // _ppc
            // 
            this._ppc.AutoZoom = false;
            this._ppc.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ppc.Location = new System.Drawing.Point(0, 25);
            this._ppc.Name = "_ppc";
            this._ppc.Size = new System.Drawing.Size(605, 541);
            this._ppc.TabIndex = 1;
            this._ppc.Zoom = 1;
            // 
            // _ts
            // 
            this._ts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsddbZoom});
            this._ts.Location = new System.Drawing.Point(0, 0);
            this._ts.Name = "_ts";
            this._ts.Size = new System.Drawing.Size(605, 25);
            this._ts.TabIndex = 0;
            this._ts.Text = "toolStrip1";
            // 
            // _tsddbZoom
            // 
            this._tsddbZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tsddbZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsmi50,
            this._tsmi60,
            this._tsmi70,
            this._tsmi80,
            this._tsmi90,
            this._tsmi100,
            this._tsmi125,
            this._tsmi150,
            this._tsmi200});
            this._tsddbZoom.Enabled = false;
            this._tsddbZoom.Image = ((System.Drawing.Image)(resources.GetObject("_tsddbZoom.Image")));
            this._tsddbZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsddbZoom.Name = "_tsddbZoom";
            this._tsddbZoom.Size = new System.Drawing.Size(75, 22);
            this._tsddbZoom.Text = "ズーム(&Z)";
            this._tsddbZoom.ToolTipText = "ズーム";
            // 
            // _tsmi50
            // 
            this._tsmi50.Name = "_tsmi50";
            this._tsmi50.Size = new System.Drawing.Size(109, 22);
            this._tsmi50.Text = "&50%";
            this._tsmi50.Click += new System.EventHandler(this._tsmiZoom_Click);
            // 
            // _tsmi60
            // 
            this._tsmi60.Name = "_tsmi60";
            this._tsmi60.Size = new System.Drawing.Size(109, 22);
            this._tsmi60.Text = "&60%";
            this._tsmi60.Click += new System.EventHandler(this._tsmiZoom_Click);
            // 
            // _tsmi70
            // 
            this._tsmi70.Name = "_tsmi70";
            this._tsmi70.Size = new System.Drawing.Size(109, 22);
            this._tsmi70.Text = "&70%";
            this._tsmi70.Click += new System.EventHandler(this._tsmiZoom_Click);
            // 
            // _tsmi80
            // 
            this._tsmi80.Name = "_tsmi80";
            this._tsmi80.Size = new System.Drawing.Size(109, 22);
            this._tsmi80.Text = "&80%";
            this._tsmi80.Click += new System.EventHandler(this._tsmiZoom_Click);
            // 
            // _tsmi90
            // 
            this._tsmi90.Name = "_tsmi90";
            this._tsmi90.Size = new System.Drawing.Size(109, 22);
            this._tsmi90.Text = "&90%";
            this._tsmi90.Click += new System.EventHandler(this._tsmiZoom_Click);
            // 
            // _tsmi100
            // 
            this._tsmi100.Checked = true;
            this._tsmi100.CheckState = System.Windows.Forms.CheckState.Checked;
            this._tsmi100.Name = "_tsmi100";
            this._tsmi100.Size = new System.Drawing.Size(109, 22);
            this._tsmi100.Text = "1&00%";
            this._tsmi100.Click += new System.EventHandler(this._tsmiZoom_Click);
            // 
            // _tsmi125
            // 
            this._tsmi125.Name = "_tsmi125";
            this._tsmi125.Size = new System.Drawing.Size(109, 22);
            this._tsmi125.Text = "&125%";
            this._tsmi125.Click += new System.EventHandler(this._tsmiZoom_Click);
            // 
            // _tsmi150
            // 
            this._tsmi150.Name = "_tsmi150";
            this._tsmi150.Size = new System.Drawing.Size(109, 22);
            this._tsmi150.Text = "1&50%";
            this._tsmi150.Click += new System.EventHandler(this._tsmiZoom_Click);
            // 
            // _tsmi200
            // 
            this._tsmi200.Name = "_tsmi200";
            this._tsmi200.Size = new System.Drawing.Size(109, 22);
            this._tsmi200.Text = "&200%";
            this._tsmi200.Click += new System.EventHandler(this._tsmiZoom_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Enabled = false;
            this._btnOK.Location = new System.Drawing.Point(739, 574);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(95, 28);
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "カルテ編集(&E)";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(840, 574);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 28);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "閉じる";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // RezeptPreviewForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(927, 609);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._sc);
            this.MinimizeBox = false;
            this.Name = "RezeptPreviewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "レセプトプレビュー";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this._sc.Panel1.ResumeLayout(false);
            this._sc.Panel2.ResumeLayout(false);
            this._sc.Panel2.PerformLayout();
            this._sc.ResumeLayout(false);
            this._ts.ResumeLayout(false);
            this._ts.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private SplitContainer _sc;
        private ListView _lv;
        private ColumnHeader _chCodeNumber;
        private Button _btnOK;
        private Button _btnCancel;
        private ColumnHeader _chName;
        private PrintPreviewControl _ppc;
        private ToolStrip _ts;
        private ToolStripDropDownButton _tsddbZoom;
        private ToolStripMenuItem _tsmi50;
        private ToolStripMenuItem _tsmi60;
        private ToolStripMenuItem _tsmi70;
        private ToolStripMenuItem _tsmi80;
        private ToolStripMenuItem _tsmi90;
        private ToolStripMenuItem _tsmi100;
        private ToolStripMenuItem _tsmi125;
        private ToolStripMenuItem _tsmi150;
        private ToolStripMenuItem _tsmi200;
        private ColumnHeader _chInsuranceType;
        private ColumnHeader _chDays;
        private ColumnHeader _chScore;
        private ColumnHeader _chEdit;
        private ColumnHeader _chTargetDate;
        #endregion

        /// <summary>
        /// 変換済みデータ
        /// </summary>
        private PrintRezept _pr;
        /// <summary>
        /// 再利用できるようにローカルに保存しておく。
        /// </summary>
        private PrintDocument _pd;
        /// <summary>
        /// カルテが変更されているかどうか
        /// </summary>
        private bool _bDirty;

        /// <summary>
        /// コンストラクタ
        /// <param name="dtTarget">診療年月</param>
        /// <param name="pr">変換済みデータ</param>
        /// </summary>
        public RezeptPreviewForm(DateTime dtTarget, PrintRezept pr)
        {
            // Appends the target month in era form to the window title.
            this.InitializeComponent();
            this.Text += (" " + Util.EraYearMonth(dtTarget) + "診療分");
            _pr = pr;
        }
	
        /// <summary>
        /// フォームのLoadイベント。リストビュー用のデータを入れる。
        /// 続いて印刷データを変換する。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Fills the list only while it is empty, so the rows and _pd are not built twice.
            if (_lv.Items.Count == 0)
            {
                // GetList may give null; the list is then left empty but _pd is still prepared.
                List<string[]> items = this._pr.GetRezeptPrintItems().GetList();

                _lv.BeginUpdate();

                if (items != null)
                {
                    foreach (string[] item in items)
                    {
                        // The new item's own Text stays empty and is column 0 (編集), so item[0]
                        // lands in column 1 (patient code), item[2] in column 3 and item[5] in
                        // column 6.
                        ListViewItem lvi = new ListViewItem();
                        for (int i = 0; i < item.Length; i++)
                        {
                            lvi.SubItems.Add(item[i]);
                        }

                        _lv.Items.Add(lvi);
                    }
                }

                _lv.EndUpdate();

                // This one document is kept in _pd and given to the preview control on the first
                // selection.
                _pd = _pr.PrePreviewRezept();
            }
        }

        /// <summary>
        /// リストビューの選択が変更されたら、印刷データのプレビューを変更し画面に表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _lv_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_lv.SelectedItems.Count == 1)
            {
                string strPatientCodeNumber = (_lv.SelectedItems[0].SubItems[1]).Text;
                // PreviewRezeptData loads the selected claim into _pr, and its return value
                // becomes the number of page rows the preview lays out.
                _ppc.Rows = _pr.PreviewRezeptData(strPatientCodeNumber, (_lv.SelectedItems[0].SubItems[3]).Text, (_lv.SelectedItems[0].SubItems[6]).Text);

                // The document is assigned only once; later selections rely on InvalidatePreview
                // below to redraw it with the new data.
                if (null == _ppc.Document) _ppc.Document = _pd;

                _tsddbZoom.Enabled = true;
                _btnOK.Enabled = true;
            }
            else
            {
                // With no single selection, the preview is emptied, and zoom and OK are disabled
                // until a row is chosen.
                _ppc.Rows = 1;
                _ppc.Document = null;

                _tsddbZoom.Enabled = false;
                _btnOK.Enabled = false;
            }

            // Forces the preview pages to be regenerated in both branches.
            _ppc.InvalidatePreview();
        }

        /// <summary>
        /// ズームの数値になる。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _tsmiZoom_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;

            // For example, "1&00%" becomes "100", which gives Zoom 1.0, and "&125%" gives 1.25.
            string strPercent = tsmi.Text.Replace("%", "").Replace("&", "");
            int nPercent;
            if (Int32.TryParse(strPercent, out nPercent))
            {
                _ppc.Zoom = ((double)nPercent) / 100;
                // Clears every zoom item before checking the clicked one, so only one stays
                // checked.
                _tsmi50.Checked = false;
                _tsmi60.Checked = false;
                _tsmi70.Checked = false;
                _tsmi80.Checked = false;
                _tsmi90.Checked = false;
                _tsmi100.Checked = false;
                _tsmi125.Checked = false;
                _tsmi150.Checked = false;
                _tsmi200.Checked = false;

                tsmi.Checked = true;
            }
        }

        /// <summary>
        /// OKボタンが押されたら、状態を「済み」にする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _btnOK_Click(object sender, EventArgs e)
        {
            if (_lv.SelectedItems.Count == 1)
            {
                // Marks column 0 (編集) of the row; the button's DialogResult then closes the dialog
                // with OK.
                _lv.SelectedItems[0].Text = "済み";
                _bDirty = true;
            }
        }

        /// <summary>
        /// リストビューで選択された患者の患者コードを知らせる
        /// </summary>
        /// <returns></returns>
        public string GetPatientCodeNumber()
        {
            // Reads column 1, where OnLoad placed item[0]; returns null when no single row is
            // selected.
            if (_lv.SelectedItems.Count == 1)
            {
                string strPatientCodeNumber = (_lv.SelectedItems[0].SubItems[1]).Text;
                return strPatientCodeNumber;
            }

            return null;
        }

        /// <summary>
        /// ダブルクリックされたら、OKボタンが押されたのと同じことをする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _lv_DoubleClick(object sender, EventArgs e)
        {
            if (_lv.SelectedItems.Count == 1)
            {
                // PerformClick runs _btnOK_Click and closes the dialog, the same as pressing the
                // button.
                _btnOK.PerformClick();
            }
        }

        /// <summary>
        /// カルテが変更されたどうか
        /// </summary>
        /// <returns></returns>
        public bool GetDirty()
        {
            // Becomes true once OK has marked a row, and is never reset in this form.
            return _bDirty;
        }
    }
}
