/*
 * A modal dialog picks a year and month, with the year entered as an era year in the 平成 box, and
 * TargetDate turns them into the first day of that month. The constructor fills both boxes from
 * Global.Today and only afterwards attaches the TextChanged handlers, so its own assignments are
 * never clamped by them. The handlers and the shared KeyPress filter then keep typed text to
 * digits and to values the boxes accept.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// ExcludeUnsetDateForm の概要の説明です。
	/// </summary>
	public class ExcludeUnsetDateForm : StandardForm
	{
		#region フィールド

		private System.Windows.Forms.Label _laMonth;
		private System.Windows.Forms.NumericUpDown _nudMonth;
		private System.Windows.Forms.Label _laYear;
		private System.Windows.Forms.NumericUpDown _nudYear;
		private System.Windows.Forms.Label _laEra;
		private System.Windows.Forms.Button _btnCancel;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label _l;
		private System.Windows.Forms.Button _btnOK;

		#endregion

		#region プロパティ

		/// <summary>
		/// Adds 1988 to the year box and uses day 1, so year 30 and month 4 give 2018-04-01; if
		/// DateTime rejects the values, MinValue is returned instead of an exception.
		/// </summary>
		public DateTime TargetDate
		{
			get
			{
				try
				{
					DateTime dt = new DateTime((int)this._nudYear.Value + 1988,
						(int)this._nudMonth.Value, 1);
					return dt;
				}
				catch
				{
				}

				return DateTime.MinValue;
			}
		}

		#endregion

		#region 初期化/破棄

		public ExcludeUnsetDateForm()
		{
			InitializeComponent();

			DateTime dt = Global.Today;
			// Before the 11th the previous month is proposed: on 2018-05-07 the boxes start at 30
			// and 4, and on 2018-05-15 at 30 and 5.
			if (dt.Day < 11)
				dt = dt.AddMonths(-1);
			// The box counts 平成 years on past 30 up to this year; a value above its maximum
			// makes the NumericUpDown setter throw.
			this._nudYear.Maximum = Global.Today.Year - 1988;
			this._nudYear.Value = dt.Year - 1988;
			this._nudMonth.Value = dt.Month;

			this._nudMonth.TextChanged += new System.EventHandler(this._nudMonth_TextChanged);
			this._nudYear.TextChanged += new System.EventHandler(this._nudYear_TextChanged);
		}

		private void _nudYear_TextChanged(object sender, System.EventArgs e)
		{
			// The handler detaches itself while it rewrites Text, because that assignment raises
			// TextChanged again; "301" is cut to "30".
			this._nudYear.TextChanged -= new System.EventHandler(this._nudYear_TextChanged);
			string data = this._nudYear.Text;

			if (data.Length > 2)
			{
				this._nudYear.Text = data.Substring(0, 2);
			}
			this._nudYear.TextChanged += new System.EventHandler(this._nudYear_TextChanged);
		}

		private void _nudMonth_TextChanged(object sender, System.EventArgs e)
		{
			this._nudMonth.TextChanged -= new System.EventHandler(this._nudMonth_TextChanged);
			string data = this._nudMonth.Text;
			// An empty box counts as 0 and is reset to "1"; anything above 12 becomes "12".
			if (data == "")
				data = "0";
			int month = int.Parse(data);
			if (month < 1)
				this._nudMonth.Text = "1";
			if (month > 12)
				this._nudMonth.Text = "12";
			this._nudMonth.TextChanged += new System.EventHandler(this._nudMonth_TextChanged);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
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

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタ
		/// でこのメソッドの内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExcludeUnsetDateForm));
			this._laMonth = new System.Windows.Forms.Label();
			this._nudMonth = new System.Windows.Forms.NumericUpDown();
			this._laYear = new System.Windows.Forms.Label();
			this._nudYear = new System.Windows.Forms.NumericUpDown();
			this._laEra = new System.Windows.Forms.Label();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._l = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._nudMonth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nudYear)).BeginInit();
			this.SuspendLayout();
			// 
			// _laMonth
			// 
			this._laMonth.Location = new System.Drawing.Point(222, 14);
			this._laMonth.Name = "_laMonth";
			this._laMonth.Size = new System.Drawing.Size(24, 24);
			this._laMonth.TabIndex = 4;
			this._laMonth.Text = "月";
			this._laMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _nudMonth
			// 
			this._nudMonth.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this._nudMonth.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._nudMonth.Location = new System.Drawing.Point(168, 12);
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
			this._nudMonth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._nud_KeyPress);
			// 
			// _laYear
			// 
			this._laYear.Location = new System.Drawing.Point(136, 14);
			this._laYear.Name = "_laYear";
			this._laYear.Size = new System.Drawing.Size(24, 24);
			this._laYear.TabIndex = 2;
			this._laYear.Text = "年";
			this._laYear.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _nudYear
			// 
			this._nudYear.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this._nudYear.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._nudYear.Location = new System.Drawing.Point(82, 13);
			this._nudYear.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
			this._nudYear.Minimum = new decimal(new int[] {
            18,
            0,
            0,
            0});
			this._nudYear.Name = "_nudYear";
			this._nudYear.Size = new System.Drawing.Size(48, 25);
			this._nudYear.TabIndex = 1;
			this._nudYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._nudYear.Value = new decimal(new int[] {
            18,
            0,
            0,
            0});
			this._nudYear.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._nud_KeyPress);
			// 
			// _laEra
			// 
			this._laEra.Location = new System.Drawing.Point(39, 14);
			this._laEra.Name = "_laEra";
			this._laEra.Size = new System.Drawing.Size(38, 24);
			this._laEra.TabIndex = 0;
			this._laEra.Text = "平成";
			this._laEra.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(148, 287);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 28);
			this._btnOK.TabIndex = 6;
			this._btnOK.Text = "OK";
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(226, 287);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(78, 28);
			this._btnCancel.TabIndex = 7;
			this._btnCancel.Text = "キャンセル";
			// 
			// _l
			// 
			this._l.BackColor = System.Drawing.SystemColors.Info;
			this._l.Location = new System.Drawing.Point(8, 52);
			this._l.Name = "_l";
			this._l.Size = new System.Drawing.Size(296, 222);
			this._l.TabIndex = 5;
			this._l.Text = resources.GetString("_l.Text");
			// 
			// ExcludeUnsetDateForm
			// 
			this.AcceptButton = this._btnOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this._btnCancel;
			// The title comes before ClientSize: Mono sizes a form without a control box as one
			// without a caption while its text is empty, and the caption then takes the buttons' room.
			this.Text = "未来院請求除外年月設定";
			this.ClientSize = new System.Drawing.Size(316, 327);
			this.ControlBox = false;
			this.Controls.Add(this._l);
			this.Controls.Add(this._laMonth);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._nudMonth);
			this.Controls.Add(this._laYear);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._nudYear);
			this.Controls.Add(this._laEra);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExcludeUnsetDateForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this._nudMonth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nudYear)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#endregion

		#region メソッド

		#endregion

		#region イベントハンドラ

		private void _nud_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only digits and backspace reach the box; every other key is marked handled and
			// dropped.
			if ('0' <= e.KeyChar && e.KeyChar <= '9' || e.KeyChar == '\b')
			{ }
			else
			{ e.Handled = true; }

			return;
		}

		#endregion
	}
}
