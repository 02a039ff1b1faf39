/*
 * A modal dialog for editing one PrintKarteSiteUnitCollection's start date, end date, reason and
 * disease status. The constructor loads the collection's values into the controls, and clicking OK
 * writes them back into the same object. Cancel has no handler, so the object is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa {
	/// <summary>
	/// EditPrintKarteDisease の概要の説明です。
	/// </summary>
	public class EditPrintKarteDisease : StandardForm {
		private Button _btnCancel;
		private Button _btnOK;
		private ComboBox _comReason;
		private GroupBox _gbReason;
		private GroupBox _gbStart;
		private EraInput _eiStart;
		private GroupBox _gbEnd;
		private EraInput _eiEnd;
		private GroupBox _gbStatus;
		private ComboBox _comStatus;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The caller's object, changed in place only when OK is clicked.
		/// </summary>
		private PrintKarteSiteUnitCollection _sus;

		public EditPrintKarteDisease(PrintKarteSiteUnitCollection sus, bool bShowReason) {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			_sus = sus;
			_eiStart.Date = sus.StartDate;
			_eiEnd.Date = sus.EndDate;

			_gbReason.Visible = bShowReason;
			_comReason.SelectedItem = sus.Reason;
			// The list position stands for the enum value, so the status must be 0 to 3; WinForms
			// throws on an out-of-range SelectedIndex.
			_comStatus.SelectedIndex = (int)sus.DiseaseStatus ;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._comReason = new System.Windows.Forms.ComboBox();
			this._gbReason = new System.Windows.Forms.GroupBox();
			this._gbStart = new System.Windows.Forms.GroupBox();
			this._eiStart = new EraInput();
			this._gbEnd = new System.Windows.Forms.GroupBox();
			this._eiEnd = new EraInput();
			this._gbStatus = new System.Windows.Forms.GroupBox();
			this._comStatus = new System.Windows.Forms.ComboBox();
			this._gbReason.SuspendLayout();
			this._gbStart.SuspendLayout();
			this._gbEnd.SuspendLayout();
			this._gbStatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(174, 205);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 5;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(93, 205);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 4;
			this._btnOK.Text = "OK";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _comReason
			// 
			this._comReason.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comReason.Items.AddRange(new object[] {
            "",
            "上",
            "下"});
			this._comReason.Location = new System.Drawing.Point(16, 24);
			this._comReason.Name = "_comReason";
			this._comReason.Size = new System.Drawing.Size(64, 26);
			this._comReason.TabIndex = 0;
			// 
			// _gbReason
			// 
			this._gbReason.Controls.Add(this._comReason);
			this._gbReason.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbReason.Location = new System.Drawing.Point(8, 8);
			this._gbReason.Name = "_gbReason";
			this._gbReason.Size = new System.Drawing.Size(88, 56);
			this._gbReason.TabIndex = 0;
			this._gbReason.TabStop = false;
			this._gbReason.Text = "職務(&R)";
			// 
			// _gbStart
			// 
			this._gbStart.Controls.Add(this._eiStart);
			this._gbStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbStart.Location = new System.Drawing.Point(8, 72);
			this._gbStart.Name = "_gbStart";
			this._gbStart.Size = new System.Drawing.Size(248, 56);
			this._gbStart.TabIndex = 2;
			this._gbStart.TabStop = false;
			this._gbStart.Text = "開始日(&S)";
			// 
			// _eiStart
			// 
			this._eiStart.AllowChangeEra = true;
			this._eiStart.Date = new System.DateTime(0);
			this._eiStart.DefaultEra = EraInput.Era.Heisei;
			this._eiStart.IsYearMonthDay = true;
			this._eiStart.Location = new System.Drawing.Point(8, 24);
			this._eiStart.Name = "_eiStart";
			this._eiStart.ShowBorder = true;
			this._eiStart.Size = new System.Drawing.Size(218, 26);
			this._eiStart.TabIndex = 0;
			// 
			// _gbEnd
			// 
			this._gbEnd.Controls.Add(this._eiEnd);
			this._gbEnd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbEnd.Location = new System.Drawing.Point(8, 136);
			this._gbEnd.Name = "_gbEnd";
			this._gbEnd.Size = new System.Drawing.Size(248, 56);
			this._gbEnd.TabIndex = 3;
			this._gbEnd.TabStop = false;
			this._gbEnd.Text = "終了日(&E)";
			// 
			// _eiEnd
			// 
			this._eiEnd.AllowChangeEra = true;
			this._eiEnd.Date = new System.DateTime(0);
			this._eiEnd.DefaultEra = EraInput.Era.Heisei;
			this._eiEnd.IsYearMonthDay = true;
			this._eiEnd.Location = new System.Drawing.Point(8, 24);
			this._eiEnd.Name = "_eiEnd";
			this._eiEnd.ShowBorder = true;
			this._eiEnd.Size = new System.Drawing.Size(218, 26);
			this._eiEnd.TabIndex = 0;
			// 
			// _gbStatus
			// 
			this._gbStatus.Controls.Add(this._comStatus);
			this._gbStatus.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbStatus.Location = new System.Drawing.Point(104, 8);
			this._gbStatus.Name = "_gbStatus";
			this._gbStatus.Size = new System.Drawing.Size(152, 56);
			this._gbStatus.TabIndex = 1;
			this._gbStatus.TabStop = false;
			this._gbStatus.Text = "転帰(&T)";
			// 
			// _comStatus
			// 
			this._comStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comStatus.Items.AddRange(new object[] {
            "",
            "治癒",
            "死亡",
            "中止"});
			this._comStatus.Location = new System.Drawing.Point(16, 24);
			this._comStatus.Name = "_comStatus";
			this._comStatus.Size = new System.Drawing.Size(128, 26);
			this._comStatus.TabIndex = 0;
			// 
			// EditPrintKarteDisease
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(266, 239);
			this.Controls.Add(this._gbStatus);
			this.Controls.Add(this._gbEnd);
			this.Controls.Add(this._gbStart);
			this.Controls.Add(this._gbReason);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditPrintKarteDisease";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "傷病名・部位付加情報";
			this._gbReason.ResumeLayout(false);
			this._gbStart.ResumeLayout(false);
			this._gbEnd.ResumeLayout(false);
			this._gbStatus.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void _btnOK_Click(object sender, EventArgs e) {
			_sus.StartDate = _eiStart.Date;
			_sus.EndDate = _eiEnd.Date;
			// If no entry is selected, the previous reason is kept rather than cleared.
			_sus.Reason = _comReason.SelectedItem != null ? _comReason.SelectedItem.ToString() : _sus.Reason;
			// This mirrors the constructor, so picking the third entry stores status value 2.
			_sus.DiseaseStatus = (DiseaseStatus)_comStatus.SelectedIndex ;
			
		}
	}
}
