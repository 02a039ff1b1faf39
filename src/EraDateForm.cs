/*
 * Wraps an EraInput in a date-picking dialog whose Date property reads and writes the control
 * directly. Callers can set Max and ErrorMessage before showing the dialog. On an OK close,
 * OnClosing rejects a date later than Max and keeps the dialog open. A Max left at its default of
 * zero ticks disables the check.
 */
namespace GarreRen.AllaRa
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// EraDateForm の概要の説明です。
	/// </summary>
	public class EraDateForm : StandardForm {
		#region フィールド

		/// <summary>
		/// エラーメッセージ
		/// </summary>
		private string _strError = "";
		/// <summary>
		/// 許容される日付の上限
		/// </summary>
		public DateTime _dtMax = new DateTime();
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private EraInput _ei;

		/// <summary> 必要なデザイナ変数です。</summary>
		private System.ComponentModel.Container components = null;

		#endregion
		#region コンストラクタ

		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public EraDateForm () {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		#endregion
		#region ユーザプロパティ

		/// <summary>
		/// 日付を設定/取得します。
		/// </summary>
		public DateTime Date {
			// Reads the control each time, so it returns whatever the user has entered.
			get {
				return _ei.Date;
			}
			set {
				_ei.Date = value;
			}
		}
		/// <summary>
		/// 日付の表示位置を取得/設定します。
		/// </summary>
		public EraInput.DateFormat DateFormat {
			// Write-only: forwards to the control's DateType.
			set {
				_ei.DateType = value;
			}
		}
		/// <summary>
		/// 日付フォームの範囲
		/// </summary>
		public DateTime Max {
			// If this is never set, Ticks stays 0 and OnClosing skips the upper-bound check.
			set {
				_dtMax = value;
			}
		}
		/// <summary>
		/// エラーメッセージを設定します。
		/// </summary>
		/// <remarks>
		/// 設定しない場合は、なにもメッセージを表示しません。
		/// </remarks>
		public string ErrorMessage {
			// An empty string still blocks the close, just without a message.
			set {
				_strError = value;
			}
		}

		#endregion
		#region メソッド

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._ei = new EraInput();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(149, 54);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 2;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(68, 54);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 1;
			this._btnOK.Text = "OK";
			// 
			// _ei
			// 
			this._ei.AllowChangeEra = false;
			this._ei.Date = new System.DateTime(((long)(0)));
			this._ei.DefaultEra = EraInput.Era.Heisei;
			this._ei.IsYearMonthDay = true;
			this._ei.Location = new System.Drawing.Point(12, 12);
			this._ei.Name = "_ei";
			this._ei.ShowBorder = true;
			this._ei.Size = new System.Drawing.Size(214, 26);
			this._ei.TabIndex = 0;
			// 
			// EraDateForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(243, 93);
			this.Controls.Add(this._ei);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EraDateForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "日付選択";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// フォームを閉じようとするときに発行されます。
		/// </summary>
		/// <param name="e">イベント引数</param>
		protected override void OnClosing(CancelEventArgs e) {
			// Only an OK result is checked, so Cancel or the close box always closes.
			if(DialogResult == DialogResult.OK){
				// With Max 2020-03-31 and Date 2020-04-01, the check is true and the close is
				// refused.
				if(_dtMax.Ticks != 0 && _dtMax < Date){
					if("" != _strError){
						MessageBox.Show(_strError, Global.ProductName);
					}
					// The return skips base.OnClosing, so Closing event subscribers never see the
					// refused attempt.
					e.Cancel = true;
					return;
				}
			}

			base.OnClosing(e);
		}

		#endregion
	}
}
