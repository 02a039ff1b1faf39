/*
 * Shows a fixed-size dialog for editing one CommentPlaceHolder. Assigning PlaceHolder copies its
 * fields into the controls, and pressing OK writes the control values back into the held object.
 * Cancel or Escape closes the dialog without writing anything back, so PlaceHolder must be set
 * before the dialog is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public class EditPlaceHolerForm : GarreRen.AllaRa.StandardForm
    {
        private System.Windows.Forms.Label _laName;
        private System.Windows.Forms.TextBox _tbName;
        private System.Windows.Forms.TextBox _tbPlaceHolder;
        private System.Windows.Forms.Label _laPlaceHolder;
        private System.Windows.Forms.CheckBox _cbEditable;
        private System.Windows.Forms.Label _laList;
        private System.Windows.Forms.TextBox _tbList;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOK;
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox _tbDefault;
        private System.Windows.Forms.Label _laDefault;

        private CommentPlaceHolder _cph;
        public CommentPlaceHolder PlaceHolder
        {
            get { return _cph; }
            // Setting this fills every edit control from the given object; nothing is read back
            // from the controls until OK is pressed.
            set
            {
                _cph = value;
                _tbName.Text = _cph.Name;
                _tbPlaceHolder.Text = _cph.PlaceHolder;
                _tbDefault.Text = _cph.Default;
                _cbEditable.Checked = _cph.AllowEdit;
                // Each entry from GetLines becomes one line of the multiline box; because it
                // accepts Enter, pressing Enter there adds a line instead of triggering OK.
                _tbList.Lines = _cph.GetLines();

            }
        }

        #region Windows フォーム デザイナで生成されたコード
        public EditPlaceHolerForm()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
        }

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this._laName = new System.Windows.Forms.Label();
            this._tbName = new System.Windows.Forms.TextBox();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._tbPlaceHolder = new System.Windows.Forms.TextBox();
            this._laPlaceHolder = new System.Windows.Forms.Label();
            this._tbList = new System.Windows.Forms.TextBox();
            this._laList = new System.Windows.Forms.Label();
            this._cbEditable = new System.Windows.Forms.CheckBox();
            this._tbDefault = new System.Windows.Forms.TextBox();
            this._laDefault = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _laName
            // 
            this._laName.AutoSize = true;
            this._laName.Location = new System.Drawing.Point(8, 8);
            this._laName.Name = "_laName";
            this._laName.Size = new System.Drawing.Size(56, 18);
            this._laName.TabIndex = 0;
            this._laName.Text = "名前(&N):";
            this._laName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbName
            // 
            this._tbName.ImeMode = System.Windows.Forms.ImeMode.On;
            this._tbName.Location = new System.Drawing.Point(140, 8);
            this._tbName.Name = "_tbName";
            this._tbName.Size = new System.Drawing.Size(168, 25);
            this._tbName.TabIndex = 1;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(226, 274);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(82, 27);
            this._btnCancel.TabIndex = 10;
            this._btnCancel.Text = "キャンセル";
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(140, 274);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 27);
            this._btnOK.TabIndex = 9;
            this._btnOK.Text = "OK";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _tbPlaceHolder
            // 
            this._tbPlaceHolder.ImeMode = System.Windows.Forms.ImeMode.Off;
            this._tbPlaceHolder.Location = new System.Drawing.Point(140, 40);
            this._tbPlaceHolder.Name = "_tbPlaceHolder";
            this._tbPlaceHolder.Size = new System.Drawing.Size(168, 25);
            this._tbPlaceHolder.TabIndex = 3;
            // 
            // _laPlaceHolder
            // 
            this._laPlaceHolder.AutoSize = true;
            this._laPlaceHolder.Location = new System.Drawing.Point(8, 40);
            this._laPlaceHolder.Name = "_laPlaceHolder";
            this._laPlaceHolder.Size = new System.Drawing.Size(126, 18);
            this._laPlaceHolder.TabIndex = 2;
            this._laPlaceHolder.Text = "プレースホルダー(&P):";
            this._laPlaceHolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbList
            // 
            this._tbList.AcceptsReturn = true;
            this._tbList.Location = new System.Drawing.Point(140, 143);
            this._tbList.Multiline = true;
            this._tbList.Name = "_tbList";
            this._tbList.Size = new System.Drawing.Size(168, 125);
            this._tbList.TabIndex = 8;
            // 
            // _laList
            // 
            this._laList.AutoSize = true;
            this._laList.Location = new System.Drawing.Point(8, 143);
            this._laList.Name = "_laList";
            this._laList.Size = new System.Drawing.Size(66, 18);
            this._laList.TabIndex = 7;
            this._laList.Text = "リスト(&L):";
            this._laList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbEditable
            // 
            this._cbEditable.AutoSize = true;
            this._cbEditable.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbEditable.Location = new System.Drawing.Point(11, 110);
            this._cbEditable.Name = "_cbEditable";
            this._cbEditable.Size = new System.Drawing.Size(194, 23);
            this._cbEditable.TabIndex = 6;
            this._cbEditable.Text = "エディタブルコンボを使う(&E)";
            // 
            // _tbDefault
            // 
            this._tbDefault.ImeMode = System.Windows.Forms.ImeMode.Off;
            this._tbDefault.Location = new System.Drawing.Point(140, 72);
            this._tbDefault.Name = "_tbDefault";
            this._tbDefault.Size = new System.Drawing.Size(168, 25);
            this._tbDefault.TabIndex = 5;
            // 
            // _laDefault
            // 
            this._laDefault.AutoSize = true;
            this._laDefault.Location = new System.Drawing.Point(8, 72);
            this._laDefault.Name = "_laDefault";
            this._laDefault.Size = new System.Drawing.Size(92, 18);
            this._laDefault.TabIndex = 4;
            this._laDefault.Text = "デフォルト(&D):";
            this._laDefault.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EditPlaceHolerForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(315, 307);
            this.Controls.Add(this._tbDefault);
            this.Controls.Add(this._laDefault);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._tbList);
            this.Controls.Add(this._laList);
            this.Controls.Add(this._cbEditable);
            this.Controls.Add(this._tbPlaceHolder);
            this.Controls.Add(this._laPlaceHolder);
            this.Controls.Add(this._tbName);
            this.Controls.Add(this._laName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditPlaceHolerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "プレースホルダーの編集";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Runs before the dialog closes with DialogResult.OK and copies each control into the held
        /// placeholder, passing the list box lines to SetLines.
        /// </summary>
        private void _btnOK_Click(object sender, System.EventArgs e)
        {
            _cph.Name = _tbName.Text;
            _cph.PlaceHolder = _tbPlaceHolder.Text;
            _cph.Default = _tbDefault.Text;
            _cph.AllowEdit = _cbEditable.Checked;
            _cph.SetLines(_tbList.Lines);

        }

    }
}
