/*
 * A fixed-size dialog that lets the caller set and read four boolean options: whether a pane is
 * shown, and three item flags. The caller sets the properties before showing the dialog and reads
 * them back after it closes with OK. OK and Cancel close it through their DialogResult values and
 * are also bound to Enter and Escape. The group box holding the three item checkboxes is enabled
 * only while the top checkbox is checked, which both the ShowPane setter and the CheckedChanged
 * handler enforce.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace GarreRen.AllaRa {
    public class PaneSettingsForm : StandardForm {
        #region Class-Specific Code
        #region Class-Specific Code: Instance Variables
        private CheckBox _cbVisible;
        private CheckBox _cbDisease;
        private CheckBox _cbHouseCall;
        private CheckBox _cbNotes;
        private Button _btnCancel;
        private Button _btnOK;
        private GroupBox _gb;
        #endregion

        #region Class-Specific Code: Methods
        #endregion

        #region Class-Specific Code: Have lookup methods
        #endregion

        #region Class-Specific Code: Get-Set routines
        #endregion
        #endregion // Class-Specific Code

        #region Basic Class Code
        #region Windows Form Designer generated code
        #region Class-Specific Code: Instance Variables
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        #region Class-Specific Code: Declares
        #endregion

        #region Constructors/Destructors
        public PaneSettingsForm() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Child components are released only on an explicit Dispose call, not on the finalizer
            // path.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Class-Specific Code: Windows Form Designer support method - do not modify
        /// <summary>
        /// Tab order runs from the top checkbox to the group box, then OK, then Cancel.
        /// </summary>
        private void InitializeComponent() {
            this._cbVisible = new System.Windows.Forms.CheckBox();
            this._gb = new System.Windows.Forms.GroupBox();
            this._cbNotes = new System.Windows.Forms.CheckBox();
            this._cbHouseCall = new System.Windows.Forms.CheckBox();
            this._cbDisease = new System.Windows.Forms.CheckBox();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._gb.SuspendLayout();
            this.SuspendLayout();
            //
            // _cbVisible
            //
            this._cbVisible.AutoSize = true;
            this._cbVisible.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbVisible.Location = new System.Drawing.Point(8, 8);
            this._cbVisible.Name = "_cbVisible";
            this._cbVisible.Size = new System.Drawing.Size(202, 23);
            this._cbVisible.TabIndex = 0;
            this._cbVisible.Text = "2号カルテペインを表示する(&V)";
            this._cbVisible.CheckedChanged += new System.EventHandler(this._cbVisible_CheckedChanged);
            //
            // _gb
            //
            this._gb.Controls.Add(this._cbNotes);
            this._gb.Controls.Add(this._cbHouseCall);
            this._gb.Controls.Add(this._cbDisease);
            this._gb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gb.Location = new System.Drawing.Point(8, 40);
            this._gb.Name = "_gb";
            this._gb.Size = new System.Drawing.Size(114, 113);
            this._gb.TabIndex = 1;
            this._gb.TabStop = false;
            this._gb.Text = "項目";
            //
            // _cbNotes
            //
            this._cbNotes.AutoSize = true;
            this._cbNotes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbNotes.Location = new System.Drawing.Point(16, 82);
            this._cbNotes.Name = "_cbNotes";
            this._cbNotes.Size = new System.Drawing.Size(76, 23);
            this._cbNotes.TabIndex = 2;
            this._cbNotes.Text = "備考(&N)";
            //
            // _cbHouseCall
            //
            this._cbHouseCall.AutoSize = true;
            this._cbHouseCall.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbHouseCall.Location = new System.Drawing.Point(16, 53);
            this._cbHouseCall.Name = "_cbHouseCall";
            this._cbHouseCall.Size = new System.Drawing.Size(76, 23);
            this._cbHouseCall.TabIndex = 1;
            this._cbHouseCall.Text = "往診(&H)";
            //
            // _cbDisease
            //
            this._cbDisease.AutoSize = true;
            this._cbDisease.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbDisease.Location = new System.Drawing.Point(16, 24);
            this._cbDisease.Name = "_cbDisease";
            this._cbDisease.Size = new System.Drawing.Size(76, 23);
            this._cbDisease.TabIndex = 0;
            this._cbDisease.Text = "病歴(&D)";
            //
            // _btnCancel
            //
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(134, 168);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(82, 27);
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = "キャンセル";
            //
            // _btnOK
            //
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(53, 168);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 27);
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "OK";
            //
            // PaneSettingsForm
            //
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(221, 198);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._gb);
            this.Controls.Add(this._cbVisible);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PaneSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "2号カルテの表示設定";
            this._gb.ResumeLayout(false);
            this._gb.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #endregion // Windows Form Designer generated code

        #region FileMenu Related
        #endregion // FileMenu Related

        #region Normal Class Methods
        #endregion

        #region From Specification -Public Access
        public bool ShowPane {
            get { return _cbVisible.Checked; }
            set {
                _cbVisible.Checked = value;
                // Assigning the value Checked already has raises no CheckedChanged, so the group
                // box is synced here too. For example, on a new form ShowPane = false fires no
                // event, yet this line still disables the group.
                _gb.Enabled = _cbVisible.Checked;
            }
        }
        /// <summary>
        /// Item flags keep their values while the group is disabled, so they are returned even when
        /// ShowPane is false.
        /// </summary>
        public bool Disease {
            get { return _cbDisease.Checked; }
            set { _cbDisease.Checked = value; }
        }
        public bool HouseCall {
            get { return _cbHouseCall.Checked; }
            set { _cbHouseCall.Checked = value; }
        }
        public bool Notes {
            get { return _cbNotes.Checked; }
            set { _cbNotes.Checked = value; }
        }
        #endregion

        #region Class-Specific Private Methods
        #endregion

        #region 線付きメソッド
        #endregion
        #endregion
        #region Fields
        #endregion

        #region Base Class Overloads
        #endregion


        /// <summary>
        /// Keeps the group box enabled state in step with the user's clicks on the top checkbox.
        /// </summary>
        private void _cbVisible_CheckedChanged(object sender, System.EventArgs e) {
            _gb.Enabled = _cbVisible.Checked;
        }
    }
}
