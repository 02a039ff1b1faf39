/*
 * Lets the user pick a date with era-year, month and day spinners, either for the daily sheet or,
 * with the day spinner hidden and pinned to 1, for the monthly sheet. The constructor fills the
 * spinners from Global.Today through the Date setter. The caller reads Date after the OK or Cancel
 * button closes the dialog with its DialogResult.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 日計表印刷・プレビューダイアログフォーム
	/// </summary>
	public class BalanceSheetForm : StandardForm
	{
		#region 本クラスが使用するコントロール列挙
		/// <summary>
		/// 本クラスが使用するコントロール列挙
		/// </summary>
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Label _lDay;
		private System.Windows.Forms.NumericUpDown _nudDay;
		private System.Windows.Forms.Label _lMonth;
		private System.Windows.Forms.NumericUpDown _nudMonth;
		private System.Windows.Forms.Label _lYear;
		private System.Windows.Forms.NumericUpDown _nudYear;
		private System.Windows.Forms.Label label3;

		#endregion

		#region プライベートメンバ
		/// <summary>
		/// 必ずクリーンアップする必要のあるリソースの一覧。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="bDay">日計表の時は true 月計は false</param>
		public BalanceSheetForm(bool bDay)
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			Date = Global.Today;

			// Runs after the Date setter, so the day taken from today is overwritten with 1 and
			// Date then yields the first of the chosen month.
			if(!bDay)
			{
				_nudDay.Value = 1;
				_nudDay.Visible = false;
				_lDay.Visible = false;
				_lMonth.Text += "診療分";
				Text = "月計表";
			}
		}
		#endregion

		#region Windows Forms の派生元
		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コードエディタで変更しないで下さい。
		/// </summary>
		private void InitializeComponent()
		{
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._lDay = new System.Windows.Forms.Label();
			this._nudDay = new System.Windows.Forms.NumericUpDown();
			this._lMonth = new System.Windows.Forms.Label();
			this._nudMonth = new System.Windows.Forms.NumericUpDown();
			this._lYear = new System.Windows.Forms.Label();
			this._nudYear = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._nudDay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nudMonth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nudYear)).BeginInit();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(233, 50);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(78, 28);
			this._btnCancel.TabIndex = 8;
			this._btnCancel.Text = "キャンセル";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(152, 50);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 28);
			this._btnOK.TabIndex = 7;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			// 
			// _lDay
			// 
			this._lDay.AutoSize = true;
			this._lDay.Location = new System.Drawing.Point(260, 16);
			this._lDay.Name = "_lDay";
			this._lDay.Size = new System.Drawing.Size(56, 18);
			this._lDay.TabIndex = 6;
			this._lDay.Text = "日診療分";
			this._lDay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _nudDay
			// 
			this._nudDay.AutoSize = true;
			this._nudDay.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._nudDay.Location = new System.Drawing.Point(206, 12);
			this._nudDay.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
			this._nudDay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._nudDay.Name = "_nudDay";
			this._nudDay.Size = new System.Drawing.Size(48, 25);
			this._nudDay.TabIndex = 5;
			this._nudDay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._nudDay.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// _lMonth
			// 
			this._lMonth.AutoSize = true;
			this._lMonth.Location = new System.Drawing.Point(180, 16);
			this._lMonth.Name = "_lMonth";
			this._lMonth.Size = new System.Drawing.Size(20, 18);
			this._lMonth.TabIndex = 4;
			this._lMonth.Text = "月";
			this._lMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _nudMonth
			// 
			this._nudMonth.AutoSize = true;
			this._nudMonth.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._nudMonth.Location = new System.Drawing.Point(126, 12);
			this._nudMonth.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
			this._nudMonth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._nudMonth.Name = "_nudMonth";
			this._nudMonth.Size = new System.Drawing.Size(48, 25);
			this._nudMonth.TabIndex = 3;
			this._nudMonth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._nudMonth.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
			// 
			// _lYear
			// 
			this._lYear.AutoSize = true;
			this._lYear.Location = new System.Drawing.Point(100, 16);
			this._lYear.Name = "_lYear";
			this._lYear.Size = new System.Drawing.Size(20, 18);
			this._lYear.TabIndex = 2;
			this._lYear.Text = "年";
			this._lYear.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _nudYear
			// 
			this._nudYear.AutoSize = true;
			this._nudYear.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._nudYear.Location = new System.Drawing.Point(46, 12);
			this._nudYear.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
			this._nudYear.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this._nudYear.Name = "_nudYear";
			this._nudYear.Size = new System.Drawing.Size(48, 25);
			this._nudYear.TabIndex = 1;
			this._nudYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._nudYear.Value = new decimal(new int[] {
            22,
            0,
            0,
            0});
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 18);
			this.label3.TabIndex = 0;
			this.label3.Text = "平成";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BalanceSheetForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(321, 86);
			this.Controls.Add(this._lDay);
			this.Controls.Add(this._nudDay);
			this.Controls.Add(this._lMonth);
			this.Controls.Add(this._nudMonth);
			this.Controls.Add(this._lYear);
			this.Controls.Add(this._nudYear);
			this.Controls.Add(this.label3);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BalanceSheetForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "日計表";
			((System.ComponentModel.ISupportInitialize)(this._nudDay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nudMonth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nudYear)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion

		#region イベント
		/// <summary>
		/// フォーム ロード時のイベント
		/// </summary>
		/// <param name="e">イベントの引数</param>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 選択した日付を返す・セットする
		/// </summary>
		public DateTime Date
		{
			get
			{
				try
				{
					// The spinner year plus 1988 gives the calendar year. An impossible day, such
					// as month 2 with day 30, makes the DateTime constructor throw, and the getter
					// then returns DateTime.MinValue instead.
					DateTime _dt = new DateTime((int)_nudYear.Value + 1988, (int)_nudMonth.Value, (int)_nudDay.Value);

					return _dt;
				}
				catch{}

				return DateTime.MinValue;
			}
			set
			{
				// NumericUpDown throws when a value falls outside its range, so the year less 1988
				// must lie between 20 and 40.
				_nudYear.Value = value.Year - 1988;
				_nudMonth.Value = value.Month;
				_nudDay.Value = value.Day;
			}
		}
		#endregion

		/// <summary>
		/// Discards every key except the digits and backspace (character 8) by marking it handled.
		/// </summary>
		private void _nud_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// 0～9 と Delete ' Back
			if((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 8)
				e.Handled = true;
		}
	}
}
