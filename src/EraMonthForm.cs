/*
 * Dialog that edits a year and a month as two digit text boxes beside a one-item combo box. Date
 * adds 1988 to the entered year and builds the first day of the entered month. The constructor
 * assigns Date so the boxes start filled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace GarreRen.AllaRa {
	/// <summary>
	/// EraMonthForm の概要の説明です。
	/// </summary>
	public class EraMonthForm : StandardForm {
		private System.Windows.Forms.ComboBox _cb;
		private System.Windows.Forms.TextBox _tbYear;
		private System.Windows.Forms.Label _laYear;
		private System.Windows.Forms.Label _laMonth;
		private System.Windows.Forms.TextBox _tbMonth;
		private System.Windows.Forms.Label _laInfo;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Rejects empty text, signs and spaces before int.TryParse sees them.
		/// </summary>
		private Regex _reg = new Regex("^[0-9]+$");
		public 		EraMonthForm(DateTime dt) {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			Date = dt;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this._cb = new System.Windows.Forms.ComboBox();
			this._tbYear = new System.Windows.Forms.TextBox();
			this._laYear = new System.Windows.Forms.Label();
			this._laMonth = new System.Windows.Forms.Label();
			this._tbMonth = new System.Windows.Forms.TextBox();
			this._laInfo = new System.Windows.Forms.Label();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _cb
			// 
			this._cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cb.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._cb.Items.AddRange(new object[] {
            "平成"});
			this._cb.Location = new System.Drawing.Point(8, 16);
			this._cb.Name = "_cb";
			this._cb.Size = new System.Drawing.Size(72, 26);
			this._cb.TabIndex = 7;
			// 
			// _tbYear
			// 
			this._tbYear.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbYear.Location = new System.Drawing.Point(96, 16);
			this._tbYear.Name = "_tbYear";
			this._tbYear.Size = new System.Drawing.Size(32, 25);
			this._tbYear.TabIndex = 0;
			this._tbYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _laYear
			// 
			this._laYear.AutoSize = true;
			this._laYear.Location = new System.Drawing.Point(134, 19);
			this._laYear.Name = "_laYear";
			this._laYear.Size = new System.Drawing.Size(20, 18);
			this._laYear.TabIndex = 1;
			this._laYear.Text = "年";
			this._laYear.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _laMonth
			// 
			this._laMonth.AutoSize = true;
			this._laMonth.Location = new System.Drawing.Point(198, 19);
			this._laMonth.Name = "_laMonth";
			this._laMonth.Size = new System.Drawing.Size(20, 18);
			this._laMonth.TabIndex = 3;
			this._laMonth.Text = "月";
			this._laMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _tbMonth
			// 
			this._tbMonth.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbMonth.Location = new System.Drawing.Point(160, 16);
			this._tbMonth.Name = "_tbMonth";
			this._tbMonth.Size = new System.Drawing.Size(32, 25);
			this._tbMonth.TabIndex = 2;
			this._tbMonth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _laInfo
			// 
			this._laInfo.BackColor = System.Drawing.SystemColors.Info;
			this._laInfo.ForeColor = System.Drawing.SystemColors.InfoText;
			this._laInfo.Location = new System.Drawing.Point(8, 48);
			this._laInfo.Name = "_laInfo";
			this._laInfo.Size = new System.Drawing.Size(224, 40);
			this._laInfo.TabIndex = 4;
			this._laInfo.Text = "負担率が変わる年月を入力して下さい。";
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(150, 100);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 6;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(69, 100);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 5;
			this._btnOK.Text = "OK";
			// 
			// EraMonthForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(240, 134);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._laInfo);
			this.Controls.Add(this._laMonth);
			this.Controls.Add(this._tbMonth);
			this.Controls.Add(this._laYear);
			this.Controls.Add(this._tbYear);
			this.Controls.Add(this._cb);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EraMonthForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "負担率変更月の入力";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		public DateTime Date {
			get {
				// If either box is empty, holds anything but ASCII digits, or gives a month
				// outside 1 to 12 or a year past 9999, Global.Now is returned.
				int y, m;
				if(_reg.IsMatch(_tbYear.Text) && _reg.IsMatch(_tbMonth.Text)
					&& int.TryParse(_tbYear.Text, out y) && int.TryParse(_tbMonth.Text, out m)
					&& y <= 9999 - 1988 && m >= 1 && m <= 12) {
					return new DateTime(y + 1988, m, 1);
				}
				else {
					return Global.Now;
				}
			}
			set {
				// Dates in or before 1988 leave the boxes and the combo box unchanged. Later years
				// show year - 1988, so 1993 shows 5.
				if(value.Year > 1988) {
					_cb.SelectedIndex = 0;
					_tbYear.Text = (value.Year - 1988).ToString();
					_tbMonth.Text = (value.Month).ToString();
				}
			}
		}
	}
}
