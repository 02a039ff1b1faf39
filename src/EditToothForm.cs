/*
 * Shows a tooth chart in a dialog and lets the user edit it in one of three modes, picked by radio
 * buttons: missing-tooth status, P-exception teeth, or root count. The caller builds the form with
 * an EditType and loads data through SetTeethStatus and ExceptionTeeth. After the dialog closes,
 * the caller reads the result back with GetTeeth. Each mode handler sets the chart's EditType and
 * ViewType, enables or disables the root-count combo, and enables or disables the bulk
 * missing-tooth button. In root mode, a click on a tooth copies its root count into the combo, and
 * a change in the combo writes the count back to that tooth.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GarreRen;
using System.ComponentModel;
using System.Drawing;

namespace GarreRen.AllaRa
{
    /// <summary>
    /// 口腔内情報を設定するフォームです。
    /// </summary>
    public class EditToothForm : StandardForm
    {
        private System.ComponentModel.IContainer components;
        private ToothPicture _tp;
        private Button _btnCancel;
        private Button _btnOK;
        private GroupBox _gbEditMode;
        private RadioButton _cbMT;
        private RadioButton _cbException;
        private CheckBox _cbShowPrimaryTooth;
        private RadioButton _cbRoot;
        private ComboBox _comRoot;

        public enum EditType
        {
            None,
            /// <summary>
            /// 欠損歯編集
            /// </summary>
            MT,
            /// <summary>
            /// P除外歯編集
            /// </summary>
            Exception,
            /// <summary>
            /// 根管数編集
            /// </summary>
            Root,
        }

        private Button _btnMT;
        /// <summary>
        /// Holds the value the bulk button writes to IsMT on its next click. It starts true and
        /// flips after every click.
        /// </summary>
        private bool _bMT = true;
        /// <summary>
        /// 乳歯を表示するか設定、取得します。
        /// </summary>
        public bool ShowPrimaryTooth
        {
            get
            {
                return _cbShowPrimaryTooth.Checked;
            }
            set
            {
                _cbShowPrimaryTooth.Checked = value;
            }
        }

        /// <summary>
        /// EditToothFormのインスタンスを初期化します。
        /// </summary>
        /// <param name="et">編集タイプ</param>
        public EditToothForm(EditType et)
        {
            InitializeComponent();
            // EditType.None and EditType.MT leave the designer's checked MT button as it is.
            // Checking another radio button raises its CheckedChanged handler, and that handler
            // sets the chart mode.
            switch (et)
            {
                case EditType.MT:
                    _cbMT.Checked = true;
                    break;
                case EditType.Exception:
                    _cbException.Checked = true;
                    break;
                case EditType.Root:
                    _cbRoot.Checked = true;
                    break;
            }
        }

        #region フォーム デザイナ で生成されたコード
        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this._tp = new GarreRen.AllaRa.ToothPicture();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._gbEditMode = new System.Windows.Forms.GroupBox();
            this._comRoot = new System.Windows.Forms.ComboBox();
            this._cbRoot = new System.Windows.Forms.RadioButton();
            this._cbException = new System.Windows.Forms.RadioButton();
            this._cbMT = new System.Windows.Forms.RadioButton();
            this._cbShowPrimaryTooth = new System.Windows.Forms.CheckBox();
            this._btnMT = new System.Windows.Forms.Button();
            this._gbEditMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tp
            // 
            this._tp.AllowSurface = false;
            this._tp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._tp.AutoFontSize = false;
            this._tp.BackColor = System.Drawing.SystemColors.Window;
            this._tp.EditType = GarreRen.AllaRa.ToothPictureEditType.Single;
            this._tp.ExceptionTeeth = null;
            this._tp.ForeColor = System.Drawing.SystemColors.WindowText;
            this._tp.Location = new System.Drawing.Point(0, 0);
            this._tp.Name = "_tp";
            this._tp.Rows = 0;
            this._tp.ShowPrimaryTooth = false;
            this._tp.Size = new System.Drawing.Size(603, 457);
            this._tp.TabIndex = 0;
            this._tp.ViewType = GarreRen.AllaRa.ViewTypes.Status;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(509, 525);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(82, 27);
            this._btnCancel.TabIndex = 5;
            this._btnCancel.Text = "キャンセル";
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(421, 525);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(82, 27);
            this._btnOK.TabIndex = 4;
            this._btnOK.Text = "OK";
            // 
            // _gbEditMode
            // 
            this._gbEditMode.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this._gbEditMode.Controls.Add(this._comRoot);
            this._gbEditMode.Controls.Add(this._cbRoot);
            this._gbEditMode.Controls.Add(this._cbException);
            this._gbEditMode.Controls.Add(this._cbMT);
            this._gbEditMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbEditMode.Location = new System.Drawing.Point(12, 463);
            this._gbEditMode.Name = "_gbEditMode";
            this._gbEditMode.Size = new System.Drawing.Size(426, 56);
            this._gbEditMode.TabIndex = 1;
            this._gbEditMode.TabStop = false;
            this._gbEditMode.Text = "操作";
            // 
            // _comRoot
            // 
            this._comRoot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comRoot.Enabled = false;
            this._comRoot.Items.AddRange(new object[] {
            "1根管",
            "2根管",
            "3根管",
            "4根管"});
            this._comRoot.Location = new System.Drawing.Point(308, 21);
            this._comRoot.Name = "_comRoot";
            this._comRoot.Size = new System.Drawing.Size(112, 26);
            this._comRoot.TabIndex = 3;
            this._comRoot.SelectedIndexChanged += new System.EventHandler(this._comRoot_SelectedIndexChanged);
            // 
            // _cbRoot
            // 
            this._cbRoot.AutoSize = true;
            this._cbRoot.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbRoot.Location = new System.Drawing.Point(215, 24);
            this._cbRoot.Name = "_cbRoot";
            this._cbRoot.Size = new System.Drawing.Size(86, 23);
            this._cbRoot.TabIndex = 2;
            this._cbRoot.Text = "根管数(&R)";
            this._cbRoot.CheckedChanged += new System.EventHandler(this._cbRoot_CheckedChanged);
            // 
            // _cbException
            // 
            this._cbException.AutoSize = true;
            this._cbException.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbException.Location = new System.Drawing.Point(117, 24);
            this._cbException.Name = "_cbException";
            this._cbException.Size = new System.Drawing.Size(92, 23);
            this._cbException.TabIndex = 1;
            this._cbException.Text = "P除外歯(&P)";
            this._cbException.CheckedChanged += new System.EventHandler(this._cbException_CheckedChanged);
            // 
            // _cbMT
            // 
            this._cbMT.AutoSize = true;
            this._cbMT.Checked = true;
            this._cbMT.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbMT.Location = new System.Drawing.Point(11, 24);
            this._cbMT.Name = "_cbMT";
            this._cbMT.Size = new System.Drawing.Size(88, 23);
            this._cbMT.TabIndex = 0;
            this._cbMT.TabStop = true;
            this._cbMT.Text = "欠損歯(&M)";
            this._cbMT.CheckedChanged += new System.EventHandler(this._cbMT_CheckedChanged);
            // 
            // _cbShowPrimaryTooth
            // 
            this._cbShowPrimaryTooth.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this._cbShowPrimaryTooth.AutoSize = true;
            this._cbShowPrimaryTooth.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbShowPrimaryTooth.Location = new System.Drawing.Point(444, 487);
            this._cbShowPrimaryTooth.Name = "_cbShowPrimaryTooth";
            this._cbShowPrimaryTooth.Size = new System.Drawing.Size(135, 23);
            this._cbShowPrimaryTooth.TabIndex = 2;
            this._cbShowPrimaryTooth.Text = "乳歯を表示する(&B)";
            this._cbShowPrimaryTooth.CheckedChanged += new System.EventHandler(this._cbPrimaryTooth_CheckedChanged);
            // 
            // _btnMT
            // 
            this._btnMT.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this._btnMT.AutoSize = true;
            this._btnMT.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnMT.Location = new System.Drawing.Point(12, 525);
            this._btnMT.Name = "_btnMT";
            this._btnMT.Size = new System.Drawing.Size(118, 27);
            this._btnMT.TabIndex = 3;
            this._btnMT.Text = "永久歯欠損";
            this._btnMT.Click += new System.EventHandler(this.button1_Click);
            // 
            // EditToothForm
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(603, 563);
            this.Controls.Add(this._btnMT);
            this.Controls.Add(this._cbShowPrimaryTooth);
            this.Controls.Add(this._gbEditMode);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._tp);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 600);
            this.Name = "EditToothForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "口腔内情報設定";
            this._gbEditMode.ResumeLayout(false);
            this._gbEditMode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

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

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Sets status editing on load when MT is checked, since the designer's checked MT
            // raises no handler; Exception and Root keep the type their handlers set.
            if (_cbMT.Checked)
                _tp.EditType = ToothPictureEditType.Status;
            // The chart's click is hooked only once the form has loaded, so root-count syncing
            // starts from then on.
            _tp.ClickEvent += new ClickEventHandler(_tp_Click);
        }

        private void _tp_Click(object sender, EventArgs e)
        {
            // Only root mode sets the Selection edit type, so a click updates the combo only in
            // that mode.
            if (_tp.EditType == ToothPictureEditType.Selection)
            {
                // 根管数編集時
                ApplyRoot();
            }
        }

        /// <summary>
        /// 口腔内情報を設定します。
        /// </summary>
        /// <param name="teeth">口腔内情報</param>
        public void SetTeethStatus(ToothCollection teeth)
        {
            _tp.SetTeethStatus(teeth);
        }

        /// <summary>
        /// P除外歯のリストを設定します。
        /// </summary>
        public ToothCollection ExceptionTeeth
        {
            get
            {
                return _tp.ExceptionTeeth;
            }
            set
            {
                _tp.ExceptionTeeth = value;
            }
        }

        /// <summary>
        /// 口腔内情報を取得します。
        /// </summary>
        /// <returns>口腔内情報</returns>
        public ToothCollection GetTeeth()
        {
            return _tp.GetTeeth();
        }

        /// <summary>
        /// 欠損歯編集になったときの処理です。
        /// </summary>
        private void _cbMT_CheckedChanged(object sender, EventArgs e)
        {
            if (_cbMT.Checked)
            {
                _tp.EditType = ToothPictureEditType.Status;
                _comRoot.Enabled = false;
            }

            // This handler runs both when the button is checked and when it is unchecked, so these
            // two lines apply in both cases.
            _btnMT.Enabled = _cbMT.Checked;
            _tp.ViewType = ViewTypes.Status;
        }

        /// <summary>
        /// P除外歯編集になったときの処理です。
        /// </summary>
        private void _cbException_CheckedChanged(object sender, EventArgs e)
        {
            if (_cbException.Checked)
            {
                _tp.EditType = ToothPictureEditType.Exception;
                _comRoot.Enabled = false;
            }

            _btnMT.Enabled = !_cbException.Checked;
            _tp.ViewType = ViewTypes.Status;
        }

        /// <summary>
        /// 乳歯表示が切り替わったときの処理です。
        /// </summary>
        private void _cbPrimaryTooth_CheckedChanged(object sender, EventArgs e)
        {
            // The collection makes a round trip through SetTeethStatus so that the attached
            // primary teeth show up in the chart. When the box is unchecked, the collection is set
            // back without attaching them.
            ToothCollection tc = _tp.GetTeeth();
            if (_cbShowPrimaryTooth.Checked)
            {
                tc.AttachPrimaryTooth();
            }
            _tp.SetTeethStatus(tc);
            _tp.ViewType = ViewTypes.Status;
            _tp.ShowPrimaryTooth = _cbShowPrimaryTooth.Checked;
        }

        /// <summary>
        /// 根管数編集になったときの処理です。
        /// </summary>
        private void _cbRoot_CheckedChanged(object sender, EventArgs e)
        {
            if (_cbRoot.Checked)
            {
                // Selection mode together with the Roots view lets the user pick a single tooth
                // whose root count the combo edits. ApplyRoot then syncs the combo to whichever
                // tooth is already selected.
                _tp.EditType = ToothPictureEditType.Selection;
                _tp.ViewType = ViewTypes.Roots;
                _comRoot.Enabled = true;
                ApplyRoot();
            }

            _btnMT.Enabled = !_cbRoot.Checked;
        }

        /// <summary>
        /// 選択されている歯の根管数を、ダイアログに反映します。
        /// </summary>
        private void ApplyRoot()
        {
            ToothSite ts = _tp.GetSelectedTooth();
            if (ts != null)
            {
                // The combo items 0 to 3 stand for 1 to 4 roots, so a tooth with Roots 3 selects
                // index 2. Setting SelectedIndex raises _comRoot_SelectedIndexChanged, which
                // writes the same count back to the tooth and redraws the chart.
                _comRoot.SelectedIndex = ts.Roots - 1;
            }
        }

        /// <summary>
        /// 選択されている歯の根管数を変更する処理です。
        /// </summary>
        private void _comRoot_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no item is selected, so nothing is written in that case.
            if (0 <= _comRoot.SelectedIndex)
            {
                // Selection時
                ToothSite ts = _tp.GetSelectedTooth();
                if (ts != null)
                {
                    // Index 1 becomes 2 roots. Invalidate repaints the Roots view so the new count
                    // shows.
                    ts.Roots = _comRoot.SelectedIndex + 1;
                    _tp.Invalidate();
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            ToothCollection tc = _tp.GetTeeth();
            // Primary teeth are skipped, so only permanent teeth are marked or cleared. The
            // changed sites are then pushed back into the chart.
            foreach (ToothSite ts in tc)
            {
                if(!ts.IsPrimaryTooth)
                    ts.IsMT = _bMT;
            }
            _tp.SetTeethStatus(tc);
            _bMT = (_bMT == false);

            // After the first click, every permanent tooth is missing, _bMT is false, and the
            // label reads 解除. The second click clears IsMT again.
            _btnMT.Text = _bMT ? "永久歯欠損" : "永久歯欠損解除";
        }
    }
}
