/*
 * Edits a date in the Japanese era calendar through an era combo box and year, month and day text
 * boxes, optionally hiding the day for year-month entry. Each text box checks its range as it
 * changes, moves focus forward when full and back on backspace in an empty box. ParseDateCore
 * builds an era-year-month-day string, parses it with a ja-JP culture using JapaneseCalendar,
 * clamps the day to the month length and writes the result back through SetDate. SetDate detaches
 * the TextChanged handlers while it writes. The _bUpdate flag turns away nested parses, and _dt
 * keeps the value seen on entry so Modified can compare against it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

namespace GarreRen.AllaRa
{
	public class EraInput : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ComboBox cbEra;
		private System.Windows.Forms.TextBox txtYear;
		private System.Windows.Forms.Label lblYear;
		private System.Windows.Forms.TextBox txtMonth;
		private System.Windows.Forms.Label lblMonth;
		private System.Windows.Forms.TextBox txtDay;
		private System.Windows.Forms.Label lblDay;
		private System.DateTime _dt;
		private System.Globalization.CultureInfo _culture;
		private System.Globalization.Calendar _jpCal;

		/// <summary>
		/// Cleared while a parse runs; a ParseDateCore call that arrives during that time returns a
		/// default DateTime at once.
		/// </summary>
		private bool _bUpdate = true;
		/// <summary>
		/// Combo index restored when SetDate clears the fields, set through DefaultEra.
		/// </summary>
		private int iDefaultSelectIndex = 2;

		public enum Era : int
		{
			None = -1,
			Meiji = 0,
			Taisyou,
			Shouwa,
			Heisei
		}

		public enum DateFormat : int
		{
			None,
			Year,
			Month,
			Day
		}

		private DateFormat _df;

		public DateFormat DateType
		{
			set{ _df = value;}
		}

		/// <summary>Required designer variable</summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.Label _laEra;

        /// <summary>Initialize Component</summary>
		public EraInput()
		{
			// Required designer support
			this.InitializeComponent();

			// A separate Japanese culture is modified so that the thread's own calendar is left
			// unchanged.
			_culture=new CultureInfo("ja-JP");
			_jpCal = new System.Globalization.JapaneseCalendar();
			_culture.DateTimeFormat.Calendar=_jpCal;

			this.cbEra.SelectedIndex=3;
		}


		/// <summary>Set Current Focus</summary>
		private void SetCurrentFocus()
		{
			// Rotates the tab order so the field chosen by DateType gets index 0 and the rest
			// follow in cycle; None keeps the designer order.
			switch(_df)
			{
				case DateFormat.None:
					break;

				case DateFormat.Year:
					this.cbEra.TabIndex=6;
					this.txtYear.TabIndex=0;
					this.lblYear.TabIndex=1;
					this.txtMonth.TabIndex=2;
					this.lblMonth.TabIndex=3;
					this.txtDay.TabIndex=4;
					this.lblDay.TabIndex=5;
					break;

				case DateFormat.Month:
					this.cbEra.TabIndex=4;
					this.txtYear.TabIndex=5;
					this.lblYear.TabIndex=6;
					this.txtMonth.TabIndex=0;
					this.lblMonth.TabIndex=1;
					this.txtDay.TabIndex=2;
					this.lblDay.TabIndex=3;
					break;

				case DateFormat.Day:
					this.cbEra.TabIndex=2;
					this.txtYear.TabIndex=3;
					this.lblYear.TabIndex=4;
					this.txtMonth.TabIndex=5;
					this.lblMonth.TabIndex=6;
					this.txtDay.TabIndex=0;
					this.lblDay.TabIndex=1;
					break;
			}
		}

		/// <summary>Release property </summary>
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

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter (e);
			// Reading the date here also normalizes or clears the fields, and the result becomes
			// the baseline that IsModified compares against.
			this._dt=this.ParseDateCore(false);
			this.SetCurrentFocus();
		}



		#region  Component Designer Generattion
		/// <summary>
		/// Component Designer Generation
		/// Do not change the contents of this method using a code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbEra = new System.Windows.Forms.ComboBox();
			this.txtYear = new System.Windows.Forms.TextBox();
			this.lblYear = new System.Windows.Forms.Label();
			this.txtMonth = new System.Windows.Forms.TextBox();
			this.lblMonth = new System.Windows.Forms.Label();
			this.txtDay = new System.Windows.Forms.TextBox();
			this.lblDay = new System.Windows.Forms.Label();
			this._laEra = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cbEra
			// 
			this.cbEra.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEra.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.cbEra.Items.AddRange(new object[] {
														 "明治",
														 "大正",
														 "昭和",
														 "平成",
														 "令和"});
			this.cbEra.Location = new System.Drawing.Point(0, 0);
			this.cbEra.Name = "cbEra";
			this.cbEra.Size = new System.Drawing.Size(72, 20);
			this.cbEra.TabIndex = 0;
			this.cbEra.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbEra_KeyDown);
			// 
			// txtYear
			// 
			this.txtYear.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtYear.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtYear.Location = new System.Drawing.Point(80, 4);
			this.txtYear.MaxLength = 4;
			this.txtYear.Name = "txtYear";
			this.txtYear.Size = new System.Drawing.Size(24, 12);
			this.txtYear.TabIndex = 1;
			this.txtYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtYear.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.txtYear.TextChanged += new System.EventHandler(this.txtYear_TextChanged);
			this.txtYear.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// lblYear
			// 
			this.lblYear.Location = new System.Drawing.Point(104, 2);
			this.lblYear.Name = "lblYear";
			this.lblYear.Size = new System.Drawing.Size(18, 20);
			this.lblYear.TabIndex = 2;
			this.lblYear.Text = "年";
			this.lblYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtMonth
			// 
			this.txtMonth.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMonth.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtMonth.Location = new System.Drawing.Point(128, 4);
			this.txtMonth.MaxLength = 2;
			this.txtMonth.Name = "txtMonth";
			this.txtMonth.Size = new System.Drawing.Size(24, 12);
			this.txtMonth.TabIndex = 3;
			this.txtMonth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtMonth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.txtMonth.TextChanged += new System.EventHandler(this.txtMonth_TextChanged);
			this.txtMonth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// lblMonth
			// 
			this.lblMonth.Location = new System.Drawing.Point(152, 2);
			this.lblMonth.Name = "lblMonth";
			this.lblMonth.Size = new System.Drawing.Size(18, 20);
			this.lblMonth.TabIndex = 4;
			this.lblMonth.Text = "月";
			this.lblMonth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtDay
			// 
			this.txtDay.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtDay.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtDay.Location = new System.Drawing.Point(176, 4);
			this.txtDay.MaxLength = 2;
			this.txtDay.Name = "txtDay";
			this.txtDay.Size = new System.Drawing.Size(24, 12);
			this.txtDay.TabIndex = 5;
			this.txtDay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtDay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.txtDay.TextChanged += new System.EventHandler(this.txtDay_TextChanged);
			this.txtDay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// lblDay
			// 
			this.lblDay.Location = new System.Drawing.Point(200, 2);
			this.lblDay.Name = "lblDay";
			this.lblDay.Size = new System.Drawing.Size(18, 20);
			this.lblDay.TabIndex = 6;
			this.lblDay.Text = "日";
			this.lblDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _laEra
			// 
			this._laEra.Location = new System.Drawing.Point(192, 11);
			this._laEra.Name = "_laEra";
			this._laEra.Size = new System.Drawing.Size(0, 0);
			this._laEra.TabIndex = 7;
			this._laEra.Text = "平成";
			this._laEra.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._laEra.Visible = false;
			// 
			// EraInput
			// 
			this.Controls.Add(this._laEra);
			this.Controls.Add(this.lblDay);
			this.Controls.Add(this.txtDay);
			this.Controls.Add(this.lblMonth);
			this.Controls.Add(this.txtMonth);
			this.Controls.Add(this.lblYear);
			this.Controls.Add(this.txtYear);
			this.Controls.Add(this.cbEra);
			this.Name = "EraInput";
			this.Size = new System.Drawing.Size(228, 24);
			this.Leave += new System.EventHandler(this.EraDateInput_Leave);
			this.EnabledChanged += new System.EventHandler(this.EraInput_EnabledChanged);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Input Key Chach
		/// <summary>
		/// Input Keykeydown
		/// </summary>
		private void cbEra_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			ComboBox src=(ComboBox)sender;
			switch(e.KeyData)
			{
				case Keys.D1: case Keys.D2: case Keys.D3: case Keys.D4:
					// Keys.D1 has the value of the character '1', so keys 1 to 4 give indexes 0 to
					// 3; key 5 is not mapped.
					src.SelectedIndex=(int)(e.KeyData) - '1';
					this.txtYear.Focus();
					break;
				
				case Keys.NumPad1: case Keys.NumPad2: case Keys.NumPad3: case Keys.NumPad4:
					src.SelectedIndex=(int)(e.KeyData) - (int)Keys.NumPad1;
					this.txtYear.Focus();
					break;

				case Keys.Enter:
					SendKeys.Send("{TAB}");
					break;
			}
		}

		/// <summary>Scope checklist</summary>
		private void txtYear_TextChanged(object sender, System.EventArgs e)
		{
			TextBox src=(TextBox)sender;
			int iCheck=0;
			if(""!=src.Text)
			{
				try
				{
					// Text that fails to parse leaves iCheck at 0, which passes every range check
					// below.
					iCheck=int.Parse(src.Text);			//Number conversion unsuccessful, oversight processing in order to do nothing
				}
				catch{}
			}

			int iMaxLength;
			switch(this.cbEra.SelectedIndex)
			{
				case (int)Era.Heisei:
					if(0>iCheck || 100<iCheck)
					{
						// Clearing the text fires this handler again with an empty string, which
						// passes. For example, with Shouwa selected, typing 6 then 5 gives 65,
						// which is above 64 and empties the box.
						src.Text="";
					}

					iMaxLength=2;
					break;

				case (int)Era.Shouwa:
					if(0>iCheck || 64<iCheck)
					{
						src.Text="";
					}

					iMaxLength=2;
					break;

				case (int)Era.Taisyou:
					if(0>iCheck || 15<iCheck)
					{
						src.Text="";
					}

					iMaxLength=2;
					break;

				case (int)Era.Meiji:
					if(0>iCheck || 45<iCheck)
					{
						src.Text="";
					}

					iMaxLength=2;
					break;

				// Any other index, including the fifth combo item, gets no range check.
				default:
					iMaxLength=2;
					break;
			}

			if(iMaxLength <= src.Text.Length)
			{
				this.txtMonth.Focus();
			}
		}

		private void OnKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			TextBox txt=(TextBox)sender;
			// A backspace (character 8) in an empty box moves focus to the previous field instead
			// of editing.
			if(1>txt.Text.Length && 8==(int)e.KeyChar)
			{
				switch(txt.Name)
				{
					case "txtYear":
						this.cbEra.Focus();
						break;

					case "txtMonth":
						this.txtYear.Focus();
						break;

					case "txtDay":
						this.txtMonth.Focus();
						break;
				}

				return;
			}

			// Only digits and backspace reach the text box; any other character is swallowed.
			if(('0'>e.KeyChar || '9'<e.KeyChar) && 8!=e.KeyChar)
			{
				e.Handled=true;
			}
		}

		/// <summary>Month Scope checklist</summary>
		private void txtMonth_TextChanged(object sender, System.EventArgs e)
		{
			TextBox src=(TextBox)sender;
			int iCheck=0;
			if(""!=src.Text)
			{
				try
				{
					iCheck=int.Parse(src.Text);			//Number conversion unsuccessful, oversight processing in order to do nothing
				}
				catch{}
			}

			if(0>iCheck || 12<iCheck)
			{
 				src.Text="";
			}

			if(1<src.Text.Length)
			{
				this.txtDay.Focus();
			}
		}

		/// <summary>Day Scope checklist</summary>
		private void txtDay_TextChanged(object sender, System.EventArgs e)
		{
			TextBox src=(TextBox)sender;
			int iCheck=0;
			if(""!=src.Text)
			{
				try
				{
					iCheck=int.Parse(src.Text);		//Number conversion unsuccessful, oversight processing in order to do nothing
				}
				catch{}
			}

			if(0>iCheck || 31<iCheck)
			{
				src.Text="";
			}

			if( ""== this.txtYear.Text && ""==this.txtMonth.Text && ""==this.txtDay.Text )
				return;
			// A one-digit day does not commit here; it is committed when the control loses focus.
			if( 2 > this.txtDay.Text.Length)
				return;

			// A complete two-digit day commits the date and tabs out of the control.
			this.ParseDateCore(true);
		}

		/// <summary>Operations processing</summary>
		private void EraDateInput_Leave(object sender, System.EventArgs e)
		{
			this.ParseDateCore(false);
		}

		/// <summary>Analysis processing of input date</summary>
		/// <param name="bSendKey">Key emulation A TAB</param>
		/// <returns>DateTime</returns>
		private DateTime ParseDateCore(bool bSendKey)
		{
			DateTime dt=new DateTime();

			try
			{
				if(!this._bUpdate)
				{
					return dt;
				}
				this._bUpdate=false;

				// In year-month mode the hidden day is filled with 1, with its handler detached so
				// this does not start a nested commit.
				if( !this.IsYearMonthDay && "" != this.txtYear.Text && "" != this.txtMonth.Text && "" == this.txtDay.Text )
				{
					this.txtDay.TextChanged-= new EventHandler(this.txtDay_TextChanged);
					this.txtDay.Text="1";
					this.txtDay.TextChanged+=new EventHandler(this.txtDay_TextChanged);
				}
						
				//Acquisitionday
				if( "" != this.txtYear.Text && "" != this.txtMonth.Text && "" != this.txtDay.Text )
				{
					// The first of the month is parsed first to learn the Gregorian year and month
					// for DaysInMonth. For example, day 30 in February of a non-leap year is cut
					// to 28.
					string txt=this.cbEra.Text + this.txtYear.Text + "年" + this.txtMonth.Text + "月1日";

					int iMaxDay;
					try
					{
						dt=DateTime.Parse(txt,_culture);
						iMaxDay=DateTime.DaysInMonth(dt.Year,dt.Month);
						if(int.Parse(this.txtDay.Text) > iMaxDay)
						{
							// This write fires txtDay_TextChanged, whose nested ParseDateCore
							// returns at once because _bUpdate is false.
							this.txtDay.Text=iMaxDay.ToString();
						}
					}
					catch{}		//Because even previous control, abnormal is not thrown in principle.

					txt=this.cbEra.Text + this.txtYear.Text + "年" + this.txtMonth.Text + "月" + this.txtDay.Text + "日";
					// A failure here falls to the outer catch, which returns a default DateTime
					// and leaves the fields as typed.
					dt=System.DateTime.Parse(txt,_culture);

					this.SetDate(dt);
					if(bSendKey)
					{
						SendKeys.Send("{TAB}");
					}
					// Reset before returning, since the early return skips the reset at the end.
					this._bUpdate=true;

					return dt;
				}

				// Any empty field makes dt the default value, so SetDate clears all three boxes
				// and restores the default era.
				this.SetDate(dt);
			}
			catch{ dt=new DateTime(); }
			this._bUpdate=true;
			return dt;
		}
		#endregion

		#region Draw Control
		protected override  void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout (levent);

			//Coordinate-size correction of TextBox
			Graphics g = CreateGraphics();
			SizeF w=g.MeasureString(this.cbEra.Text, this.Font);

			// Labels are centered vertically and then dropped one pixel; text boxes and combo are
			// centered without the offset.
			int t=(this.Height-this.lblYear.Height)/2;
			t++;
			this.lblYear.Top=t;
			this.lblMonth.Top=t;
			this.lblDay.Top=t;

			t=(this.Height-this.txtYear.Height)/2;
			this.txtYear.Top=t;
			this.txtMonth.Top=t;
			this.txtDay.Top=t;

			t=(this.Height-this.cbEra.Height)/2;
			this.cbEra.Top=t;

			int length=lblDay.Right - cbEra.Left;
			Size s=this.Size;
			// A control wider than the span from the combo to the day label shrinks to that span.
			// The height is always set to the combo height.
			if(s.Width > length)
			{
				this.Size = new System.Drawing.Size(length,cbEra.Height);
			}
			else
			{
				this.Size = new System.Drawing.Size(this.Size.Width,cbEra.Height);
			}
		}
		#endregion

		public bool Modified
		{
			get
			{
				return IsModified();
			}
		}

		public bool IsYearMonthDay
		{
			get
			{
				// ParseDateCore reads this to choose between full-date and year-month entry.
				return this.txtDay.Visible;
			}
			set
			{
				this.txtDay.Visible = value;
				this.lblDay.Visible = value;
			}
		}

		public bool AllowChangeEra
		{
			get
			{
				return this.cbEra.Visible;
			}
			set
			{
				this.cbEra.Visible = value;
				this._laEra.Visible = !value;
				if (true != value)
				{
					// The label takes the combo's place, but its text comes only from the
					// designer; parsing still reads the hidden combo.
					this._laEra.Location = this.cbEra.Location;
					this._laEra.Size = this.cbEra.Size;
				}
			}
		}

		/// <summary>Whether frame line is displayed </summary>
		public bool ShowBorder {
			get{
				// Only the year box is checked, since the setter changes all three together.
				return (BorderStyle.None == txtYear.BorderStyle)? false : true;
			}
			set{
				if(value)
				{
					this.txtYear.BorderStyle=BorderStyle.Fixed3D;
					this.txtMonth.BorderStyle=BorderStyle.Fixed3D;
					this.txtDay.BorderStyle=BorderStyle.Fixed3D;
				}
				else
				{
					this.txtYear.BorderStyle=BorderStyle.None;
					this.txtMonth.BorderStyle=BorderStyle.None;
					this.txtDay.BorderStyle=BorderStyle.None;
				}
			}
		}
		/// <summary>Defaulttime</summary>
		public Era DefaultEra
		{
			get
			{
				return (Era)(this.iDefaultSelectIndex);
			}
			set
			{
				this.iDefaultSelectIndex = (int)(value);
				this.cbEra.SelectedIndex = this.iDefaultSelectIndex;
			}
		}
		/// <summary>timeprofile</summary>
		public DateTime Date
		{
			get
			{
				// Reading the date can fill, clamp or clear the fields as a side effect.
				return ParseDateCore(false);
			}
			set
			{
				SetDate(value);
			}
		}

		/// <summary>Date display</summary>
		/// <param name="dt">Date to display</param>
		public void SetDate(DateTime dt)
		{
			// Detaching keeps the range checks, focus moves and commit from running while the
			// fields are rewritten.
			this.txtYear.TextChanged-=new EventHandler(this.txtYear_TextChanged);
			this.txtMonth.TextChanged-=new EventHandler(this.txtMonth_TextChanged);
			this.txtDay.TextChanged-=new EventHandler(this.txtDay_TextChanged);

			// A default DateTime (zero ticks) means no date and clears the fields.
			if( 0 < dt.Ticks )
			{
				try
				{
					// Setting Text on a drop-down-list combo selects the item whose text matches
					// the era name.
					this.cbEra.Text=dt.ToString("gg",_culture);
					this.txtYear.Text=dt.ToString("yyy",_culture);
					this.txtMonth.Text=dt.ToString("MM",_culture);
					this.txtDay.Text=dt.ToString("dd",_culture);
				}
				catch
				{
				}
			}
			else
			{
				this.cbEra.SelectedIndex=this.iDefaultSelectIndex;
				this.txtYear.Text="";
				this.txtMonth.Text="";
				this.txtDay.Text="";
			}

			this.txtYear.TextChanged+=new EventHandler(this.txtYear_TextChanged);
			this.txtMonth.TextChanged+=new EventHandler(this.txtMonth_TextChanged);
			this.txtDay.TextChanged+=new EventHandler(this.txtDay_TextChanged);
		}

		private bool IsModified()
		{
			// Only the date parts are compared, against the value read when focus entered.
			return (this.ParseDateCore(false).Date != this._dt.Date);
		}

		private void EraInput_EnabledChanged(object sender, System.EventArgs e)
		{
			// Runs on every change of Enabled, so a disabled control keeps white backgrounds.
			this.cbEra.BackColor=System.Drawing.Color.White;
			this.txtYear.BackColor=System.Drawing.Color.White;
			this.txtMonth.BackColor=System.Drawing.Color.White;
			this.txtDay.BackColor=System.Drawing.Color.White;
		}

		private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				// Enter moves focus on like Tab.
				SendKeys.Send("{TAB}");
			}	
		}
	}
}
