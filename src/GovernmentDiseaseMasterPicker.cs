/*
 * Shows every non-empty record of the disease master from GovernmentMasterBase as a row of code,
 * basic name and dental short name, and hands the chosen code back through GetSelectedCode after
 * the dialog closes. The find button searches the normalized names for a substring. The search
 * starts at the row after the current selection and wraps round, so pressing it again steps to the
 * next match. Once the search box has taken focus, the Enter key runs a search instead of pressing
 * OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using GarreRen.AllaRa.GovernmentMaster;

namespace GarreRen.AllaRa
{
    /// <summary>
    /// 厚生省の傷病名マスターを表示して、コードだけを選択させるためのフォーム
    /// </summary>
    public class GovernmentDiseaseMasterPicker : StandardForm
    {
        private Button _btnOK;
        private System.ComponentModel.IContainer components;
        private ListView _lvUnifiedMaster;
        private ColumnHeader _chID;
        private ColumnHeader _chName;
        private ToolTip toolTip1;
        private TextBox _tbFind;
        private Button _btnFind;
        private ColumnHeader _chShortName;
        private Button _btnCancel;
        private Label label3;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GovernmentDiseaseMasterPicker()
        {
            // Must run first, because it creates _lvUnifiedMaster and the other controls used
            // below.
            InitializeComponent();

            // BeginUpdate and EndUpdate stop the list from repainting while the whole master is
            // added row by row.
            _lvUnifiedMaster.BeginUpdate();
            foreach (ContentRecord cr in GovernmentMasterBase.GetDiseaseMasterDef().GetContentRecord())
            {
                if (!cr.IsEmpty)
                {
                    ListViewItem lvi = new System.Windows.Forms.ListViewItem();

                    // The code becomes the item Text (column 0), and the two names become
                    // SubItems[1] and SubItems[2], which FindMaster reads by those indices.
                    lvi.Text = cr.GetContentString(DiseaseField.DiseaseCode);
                    lvi.SubItems.Add(cr.GetContentString(DiseaseField.Name));
                    lvi.SubItems.Add(cr.GetContentString(DiseaseField.DentalShortName));

                    _lvUnifiedMaster.Items.Add(lvi);
                }
            }
            // Setting Sorting after the rows are added sorts them by item Text, the code, as
            // strings, so search indices follow this sorted order.
            _lvUnifiedMaster.Sorting = SortOrder.Ascending;
            _lvUnifiedMaster.EndUpdate();
        }

        /// <summary>
        /// 選択された厚生省傷病名コードを知らせる
        /// </summary>
        /// <returns></returns>
        public string GetSelectedCode()
        {
            // MultiSelect is false, so at most one index is selected; when nothing is chosen the
            // caller gets an empty string.
            if (_lvUnifiedMaster.SelectedIndices.Count == 1)
            {
                return _lvUnifiedMaster.Items[_lvUnifiedMaster.SelectedIndices[0]].Text;
            }

            return "";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._btnOK = new System.Windows.Forms.Button();
            this._lvUnifiedMaster = new System.Windows.Forms.ListView();
            this._chID = new System.Windows.Forms.ColumnHeader();
            this._chName = new System.Windows.Forms.ColumnHeader();
            this._chShortName = new System.Windows.Forms.ColumnHeader();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._btnFind = new System.Windows.Forms.Button();
            this._tbFind = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this._btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(410, 400);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(88, 28);
            this._btnOK.TabIndex = 4;
            this._btnOK.Text = "OK";
            // 
            // _lvUnifiedMaster
            // 
            this._lvUnifiedMaster.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lvUnifiedMaster.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chID,
            this._chName,
            this._chShortName});
            this._lvUnifiedMaster.FullRowSelect = true;
            this._lvUnifiedMaster.HideSelection = false;
            this._lvUnifiedMaster.Location = new System.Drawing.Point(3, 12);
            this._lvUnifiedMaster.MultiSelect = false;
            this._lvUnifiedMaster.Name = "_lvUnifiedMaster";
            this._lvUnifiedMaster.Size = new System.Drawing.Size(589, 377);
            this._lvUnifiedMaster.TabIndex = 0;
            this.toolTip1.SetToolTip(this._lvUnifiedMaster, "厚生労働省マスターです。名前から検索できます。");
            this._lvUnifiedMaster.UseCompatibleStateImageBehavior = false;
            this._lvUnifiedMaster.View = System.Windows.Forms.View.Details;
            // 
            // _chID
            // 
            this._chID.Text = "コード番号";
            this._chID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._chID.Width = 76;
            // 
            // _chName
            // 
            this._chName.Text = "傷病名基本名称";
            this._chName.Width = 215;
            // 
            // _chShortName
            // 
            this._chShortName.Text = "歯科傷病名省略名称";
            this._chShortName.Width = 215;
            // 
            // _btnFind
            // 
            this._btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnFind.AutoSize = true;
            this._btnFind.Location = new System.Drawing.Point(304, 400);
            this._btnFind.Name = "_btnFind";
            this._btnFind.Size = new System.Drawing.Size(75, 28);
            this._btnFind.TabIndex = 3;
            this._btnFind.Text = "実行(&G)";
            this.toolTip1.SetToolTip(this._btnFind, "厚生労働省マスターの検索を実行します。");
            this._btnFind.UseVisualStyleBackColor = true;
            this._btnFind.Click += new System.EventHandler(this._btnFind_Click);
            // 
            // _tbFind
            // 
            this._tbFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._tbFind.ImeMode = System.Windows.Forms.ImeMode.On;
            this._tbFind.Location = new System.Drawing.Point(55, 402);
            this._tbFind.Name = "_tbFind";
            this._tbFind.Size = new System.Drawing.Size(230, 25);
            this._tbFind.TabIndex = 2;
            this.toolTip1.SetToolTip(this._tbFind, "ここに検索したい文字列を入力してください。全角半角大文字小文字\r\nひらがなカタカナの区別はしません。");
            this._tbFind.Enter += new System.EventHandler(this._tbFind_Enter);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 405);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 18);
            this.label3.TabIndex = 1;
            this.label3.Text = "検索:";
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(504, 400);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(88, 28);
            this._btnCancel.TabIndex = 5;
            this._btnCancel.Text = "キャンセル";
            // 
            // GovernmentDiseaseMasterPicker
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(604, 434);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._btnFind);
            this.Controls.Add(this._tbFind);
            this.Controls.Add(this._lvUnifiedMaster);
            this.Controls.Add(this._btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 470);
            this.Name = "GovernmentDiseaseMasterPicker";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "厚生労働省傷病名マスター";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Builds a row that keeps the record in Tag, shows its text, and adds the price at
        /// Global.Now and the classification string as subitems.
        /// </summary>
        private ListViewItem ItemFromMedicineRecord(MedicineRecord mr)
        {
            return new ListViewItem()
            {
                Tag = mr,
                Text = mr.Text,
                SubItems = { mr.GetPrice(Global.Now).ToString(), GlobalMethod.ClassifyStringFromClassify(mr.Classify) }
            };
        }
        /// <summary>
        /// 検索ボタンが押されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _btnFind_Click(object sender, EventArgs e)
        {
            // An empty search box does nothing.
            if (_tbFind.Text != "")
            {
                // The same normalization is applied to each row in FindMaster, so both sides are
                // compared in the same form.
                string findString = Util.NormalizeString(_tbFind.Text);

                int i;
                int n = _lvUnifiedMaster.Items.Count;

                // 最初に選択されていた(さっきまでFindに当たっていた)アイテムを得る。
                int begin = 0;
                if (_lvUnifiedMaster.SelectedIndices.Count == 1)
                {
                    // Starting one past the selection skips the row that matched last time; for
                    // example, with 100 rows and row 99 selected, begin becomes 100 and is reset
                    // to 0 below.
                    begin = _lvUnifiedMaster.SelectedIndices[0] + 1;
                }

                //前回選択されていたところから最後まで検索する
                if (begin >= n) begin = 0;
                // This loop and the next cover begin..n-1 and then 0..begin-1, so each row is
                // checked once; if nothing matches, the selection is left as it was.
                for (i = begin; i < n; i++)
                {
                    if (FindMaster(findString, i))
                    {
                        return;
                    }
                }

                // 開始から前回の選択までを検索する
                for (i = 0; i < begin; i++)
                {
                    if (FindMaster(findString, i))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 内部メソッド。文字列が見つかったときはtrueを返す。
        /// </summary>
        /// <param name="strFind"></param>
        /// <param name="idx"></param>
        /// <returns></returns>
        private bool FindMaster(string strFind, int idx)
        {
            string compa = Util.NormalizeString(_lvUnifiedMaster.Items[idx].SubItems[1].Text) +
                Util.NormalizeString(_lvUnifiedMaster.Items[idx].SubItems[2].Text);

            if (compa.IndexOf(strFind) >= 0)
            {
                // Selecting the match clears the previous selection, because MultiSelect is false,
                // and that selection is the starting point of the next search.
                MakeVis(idx);
                _lvUnifiedMaster.Focus();
                return true;
            }

            return false;
        }

        /// <summary>
        /// 指定された項目を画面のなかに表示する。
        /// </summary>
        /// <param name="i"></param>
        private void MakeVis(int i)
        {
            _lvUnifiedMaster.Items[i].Selected = true;
            _lvUnifiedMaster.Items[i].Focused = true;
            // Scrolls the list so the selected row is on screen.
            _lvUnifiedMaster.EnsureVisible(i);
        }

        /// <summary>
        /// Enterキーが仕事をする対象が_btnFindになる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _tbFind_Enter(object sender, EventArgs e)
        {
            // This handles the focus Enter event, not the Enter key; AcceptButton stays on
            // _btnFind afterwards.
            this.AcceptButton = this._btnFind;
        }
    }
}
