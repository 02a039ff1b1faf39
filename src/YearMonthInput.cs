/*
 * A year-and-month entry control that reads its two text boxes as a date in the Heisei era of the
 * Japanese calendar. Date's getter rebuilds the value from the boxes on every read through
 * ParseDateCore, and its setter goes through SetDate, which formats a date back into the boxes.
 * The TextChanged handlers move focus to the month box after two year characters and clear month
 * text above 12. SetDate detaches these handlers while it writes, so its own text triggers neither
 * of them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

namespace GarreRen.AllaRa
{
	public class YearMonthInput : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox txtYear;
		private System.Windows.Forms.Label lblYear;
		private System.Windows.Forms.TextBox txtMonth;
		private System.Windows.Forms.Label lblMonth;
		/// <summary>
		/// Used for both parsing and formatting; the constructor swaps its calendar for _jpCal so
		/// that era years are read and written.
		/// </summary>
		private System.Globalization.CultureInfo _culture;
		private System.Globalization.Calendar _jpCal;
		private System.Windows.Forms.Label _laEra;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.lblMonth = new System.Windows.Forms.Label();
			this._laEra = new System.Windows.Forms.Label();
			this.txtYear = new System.Windows.Forms.TextBox();
			this.lblYear = new System.Windows.Forms.Label();
			this.txtMonth = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblMonth
			// 
			this.lblMonth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.lblMonth.Location = new System.Drawing.Point(107, 5);
			this.lblMonth.Name = "lblMonth";
			this.lblMonth.Size = new System.Drawing.Size(18, 19);
			this.lblMonth.TabIndex = 4;
			this.lblMonth.Text = "月";
			this.lblMonth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _laEra
			// 
			this._laEra.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this._laEra.Location = new System.Drawing.Point(0, 5);
			this._laEra.Name = "_laEra";
			this._laEra.Size = new System.Drawing.Size(32, 19);
			this._laEra.TabIndex = 7;
			this._laEra.Text = "平成";
			this._laEra.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtYear
			// 
			this.txtYear.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtYear.Location = new System.Drawing.Point(33, 5);
			this.txtYear.MaxLength = 2;
			this.txtYear.Name = "txtYear";
			this.txtYear.Size = new System.Drawing.Size(24, 19);
			this.txtYear.TabIndex = 8;
			this.txtYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtYear.TextChanged += new System.EventHandler(this.txtYear_TextChanged);
			// 
			// lblYear
			// 
			this.lblYear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.lblYear.Location = new System.Drawing.Point(58, 5);
			this.lblYear.Name = "lblYear";
			this.lblYear.Size = new System.Drawing.Size(18, 19);
			this.lblYear.TabIndex = 9;
			this.lblYear.Text = "年";
			this.lblYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtMonth
			// 
			this.txtMonth.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtMonth.Location = new System.Drawing.Point(82, 5);
			this.txtMonth.MaxLength = 2;
			this.txtMonth.Name = "txtMonth";
			this.txtMonth.Size = new System.Drawing.Size(24, 19);
			this.txtMonth.TabIndex = 10;
			this.txtMonth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtMonth.TextChanged += new System.EventHandler(this.txtMonth_TextChanged);
			// 
			// YearMonthInput
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.txtMonth);
			this.Controls.Add(this.lblYear);
			this.Controls.Add(this.txtYear);
			this.Controls.Add(this._laEra);
			this.Controls.Add(this.lblMonth);
			this.Name = "YearMonthInput";
			this.Size = new System.Drawing.Size(132, 28);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Properties
		public DateTime Date
		{
			get
			{
				return this.ParseDateCore();
			}
			set
			{
				this.SetDate(value);
			}
		}
		#endregion

		public YearMonthInput()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// A separate Japanese culture keeps the calendar change out of the thread culture and
			// accepts the Japanese calendar whatever the thread culture is.
			_culture = new CultureInfo("ja-JP");
			_jpCal = new JapaneseCalendar();
			_culture.DateTimeFormat.Calendar = _jpCal;
		}

		private void txtYear_TextChanged(object sender, EventArgs e)
		{
			TextBox t = (TextBox)sender;
			if("" != t.Text)
			{
				try
				{
					int i = int.Parse(t.Text);
				}
				catch
				{
				}
			}
			// Two characters is txtYear's MaxLength, so a full year entry moves the caret on to
			// the month box.
			if(2 <= t.Text.Length)
			{
				txtMonth.Focus();
			}
		}

		private void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			TextBox t = (TextBox)sender;
			if(1 > t.Text.Length && '\b' == e.KeyChar)
			{
				switch(t.Name)
				{
					case "txtMonth":
						txtYear.Focus();
						break;
				}

				return;
			}
			if('0' > e.KeyChar || '9' < e.KeyChar)
			{
				if('\b' != e.KeyChar)
				{
					e.Handled = true;
				}
			}
		}

		private void txtMonth_TextChanged(object sender, EventArgs e)
		{
			TextBox t = (TextBox)sender;
			int i = 0;
			if("" != t.Text)
			{
				try
				{
					i = int.Parse(t.Text);
				}
				catch
				{
				}
			}
			// Empty text leaves i at 0, which is not cleared; typing 1 then 3 gives 13, so the box
			// empties.
			if(0 > i || 12 < i)
			{
				t.Text = "";
			}
		}

		private DateTime ParseDateCore()
		{
			DateTime dtRet = new DateTime();
			// If either box is empty, or the built text fails to parse (a month of 0, for
			// example), the default DateTime with zero Ticks is returned. Year 5 and month 3
			// become the first day of March, Heisei 5.
			if("" != txtYear.Text && "" != txtMonth.Text)
			{
				String s;
				s = "平成" + txtYear.Text + "年" + txtMonth.Text + "月1日";
				try
				{
					dtRet = DateTime.Parse(s, _culture);
				}
				catch
				{
				}
			}
			return dtRet;
		}

		public void SetDate(DateTime dt)
		{
			txtYear.TextChanged -= new EventHandler(txtYear_TextChanged);
			txtMonth.TextChanged -= new EventHandler(txtMonth_TextChanged);

			// Zero Ticks, the value ParseDateCore returns on failure, clears both boxes instead of
			// formatting.
			if(0 < dt.Ticks)
			{
				try
				{
					txtYear.Text = dt.ToString("yyy", _culture);
					txtMonth.Text = dt.ToString("MM", _culture);
				}
				catch
				{
				}
			}
			else
			{
				txtYear.Text = "";
				txtMonth.Text = "";
			}

			txtYear.TextChanged += new EventHandler(txtYear_TextChanged);
			txtMonth.TextChanged += new EventHandler(txtMonth_TextChanged);
		}
	}
}
