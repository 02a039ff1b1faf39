/*
 * Lists the patients found by a recall search, one row per QueryProfile. Each row shows the code,
 * reading, name, age, insurance type with family type, and last visit date. Clicking a column
 * header re-sorts the rows through ListViewComparer, and clicking the same header again toggles
 * the direction. The form closes in one of three ways: a double-click returns DialogResult.No,
 * with the code readable through SelectedPatientCodeNumber; the save button returns OK; and the
 * close button returns Cancel.
 */
using System;
using GarreRen;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace GarreRen.AllaRa
{
    /// <summary>
    /// 患者リコールの検索結果の患者一覧を表示します。
    /// </summary>
    public class RecallResultForm : StandardForm
    {
        /// <summary>
        /// These fields fill sub-items 1 to 4 in this order, after the code in column 0. Birthday
        /// is shown as an age.
        /// </summary>
        private static string[] _indexColumn = new string[] { "Phonetic", "Name", "Birthday", "InsuranceType" };

        private System.ComponentModel.IContainer components;
        private ProfileCollection _ps;
        private Button _btnCancel;
        private ListView _lv;
        private ColumnHeader _chCode;
        private ColumnHeader _chPhonetic;
        private ColumnHeader _chName;
        private ColumnHeader _chAge;
        private ColumnHeader _chInsuranceType;
        private ColumnHeader _chLastDate;
        private Button _btnSaveAs;
        /// <summary>
        /// 選択されている患者のコード番号をを取得します。
        /// </summary>
        public string SelectedPatientCodeNumber
        {
            get
            {
                // This needs a selected row. MultiSelect is off, so index 0 is the only selected
                // item.
                return _lv.SelectedItems[0].Text;
            }
        }

        /// <summary>
        /// RecallResultFormのインスタンスを初期化します。
        /// </summary>
        /// <param name="ps">リコール結果の患者一覧</param>
        public RecallResultForm(ProfileCollection ps)
        {
            InitializeComponent();
            _ps = ps;
        }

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

        #region フォーム デザイナ で生成されたコード
        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this._btnCancel = new System.Windows.Forms.Button();
            this._lv = new System.Windows.Forms.ListView();
            this._chCode = new System.Windows.Forms.ColumnHeader();
            this._chPhonetic = new System.Windows.Forms.ColumnHeader();
            this._chName = new System.Windows.Forms.ColumnHeader();
            this._chAge = new System.Windows.Forms.ColumnHeader();
            this._chInsuranceType = new System.Windows.Forms.ColumnHeader();
            this._chLastDate = new System.Windows.Forms.ColumnHeader();
            this._btnSaveAs = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(574, 422);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(82, 27);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "閉じる";
            // 
            // _lv
            // 
            this._lv.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chCode,
            this._chPhonetic,
            this._chName,
            this._chAge,
            this._chInsuranceType,
            this._chLastDate});
            this._lv.FullRowSelect = true;
            this._lv.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._lv.Location = new System.Drawing.Point(8, 12);
            this._lv.MultiSelect = false;
            this._lv.Name = "_lv";
            this._lv.Size = new System.Drawing.Size(648, 404);
            this._lv.TabIndex = 0;
            this._lv.UseCompatibleStateImageBehavior = false;
            this._lv.View = System.Windows.Forms.View.Details;
            this._lv.DoubleClick += new System.EventHandler(this._lv_DoubleClick);
            this._lv.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this._lv_ColumnClick);
            // 
            // _chCode
            // 
            this._chCode.Text = "患者コード";
            this._chCode.Width = 100;
            // 
            // _chPhonetic
            // 
            this._chPhonetic.Text = "ふりがな";
            this._chPhonetic.Width = 100;
            // 
            // _chName
            // 
            this._chName.Text = "氏名";
            this._chName.Width = 100;
            // 
            // _chAge
            // 
            this._chAge.Text = "年齢";
            this._chAge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _chInsuranceType
            // 
            this._chInsuranceType.Text = "保険区分";
            this._chInsuranceType.Width = 80;
            // 
            // _chLastDate
            // 
            this._chLastDate.Text = "最終来院日";
            this._chLastDate.Width = 100;
            // 
            // _btnSaveAs
            // 
            this._btnSaveAs.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._btnSaveAs.AutoSize = true;
            this._btnSaveAs.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnSaveAs.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnSaveAs.Location = new System.Drawing.Point(432, 422);
            this._btnSaveAs.Name = "_btnSaveAs";
            this._btnSaveAs.Size = new System.Drawing.Size(136, 27);
            this._btnSaveAs.TabIndex = 1;
            this._btnSaveAs.Text = "ファイルへ保存(&A)...";
            // 
            // RecallResultForm
            // 
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(664, 454);
            this.Controls.Add(this._btnSaveAs);
            this.Controls.Add(this._lv);
            this.Controls.Add(this._btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RecallResultForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "検索結果";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        protected override void OnLoad(EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            base.OnLoad(e);

            SetListView();
            // Rows start sorted by column 0 with Desc false.
            _lv.ListViewItemSorter = new ListViewComparer(0, false);

            // The count uses thousands separators in the title, so 1234 profiles give " 1,234件".
            this.Text += " " + _ps.Count.ToString("#,##0") + "件";

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// リストビューアイテムを作成します。
        /// </summary>
        private ListViewItem CreateListViewItem(QueryProfile qp)
        {
            ListViewItem lvi = new ListViewItem();
            lvi.Text = qp.PatientCodeNumber;
            ListViewItem.ListViewSubItem lvsi;
            object _o;
            foreach (string field in _indexColumn)
            {
                _o = qp.GetProfileItemValue(field);
                lvsi = new ListViewItem.ListViewSubItem(lvi, _o.ToString());
                if (field == "Birthday" && _o is DateTime)
                {
                    // When the value is a DateTime, the text becomes the age as of Global.Now,
                    // while Tag keeps the birth date.
                    lvsi.Text = Util.Age(Global.Now, (DateTime)_o) + "歳";
                    lvsi.Tag = Util.DateTimeFromObject(_o);
                }
                else if (field == "InsuranceType")
                {
                    // The family type is appended after a "・" to the insurance type, all in the
                    // same cell.
                    lvsi.Text += "・" + qp.GetProfileItemString("FamilyType");
                }
                lvi.SubItems.Add(lvsi);
            }
            // The last visit date is shown in short-date form ("d"), and Tag keeps the raw value.
            lvsi = new ListViewItem.ListViewSubItem(lvi, Util.DateStringFromObject(qp.LastDate, "d"));
            lvsi.Tag = qp.LastDate;
            lvi.SubItems.Add(lvsi);
            return lvi;
        }

        /// <summary>
        /// リストビューを初期化し、患者の一覧を作成します。
        /// </summary>
        private void SetListView()
        {
            _lv.BeginUpdate();
            _lv.Items.Clear();

            if (_ps != null)
            {
                foreach (QueryProfile p in _ps)
                {
                    _lv.Items.Add(CreateListViewItem(p));
                }
            }
            _lv.EndUpdate();
        }

        /// <summary>
        /// リストビューのカラムがクリックされたときの処理
        /// </summary>
        private void _lv_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Sorting is skipped when there are fewer than two rows.
            if (_lv.Items.Count > 1)
            {
                ListViewComparer lvc = (ListViewComparer)_lv.ListViewItemSorter;
                bool bDesc = false;
                // Clicking the same column again toggles Desc. A different column starts with Desc
                // false, so clicking column 2 twice gives false, then true.
                if (lvc.Column == e.Column)
                {
                    bDesc = (!lvc.Desc);
                }
                _lv.ListViewItemSorter = new ListViewComparer(e.Column, bDesc);
            }
        }

        private void _lv_DoubleClick(object sender, EventArgs e)
        {
            if (_lv.SelectedItems.Count == 1)
            {
                // No marks "patient picked," which keeps it apart from OK for save and Cancel for
                // close.
                DialogResult = DialogResult.No;
                Close();
            }
        }
    }
}
