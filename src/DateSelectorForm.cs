/*
 * Shows a CalendarView filling the whole form as a date-picking popup; callers set and read
 * CurrentDate, which passes straight through to the view. When the view raises ChangedEvent, the
 * form closes, with DialogResult Cancel if the view's Cancel flag is set and OK otherwise.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public class DateSelectorForm : System.Windows.Forms.Form
	{
		private CalendarView calendarView;
		private System.ComponentModel.IContainer components;

		public DateTime CurrentDate {
			get {
				return calendarView.CurrentDate;
			}
			set {
				calendarView.CurrentDate = value;
			}
		}

		public DateSelectorForm()
		{
			InitializeComponent();
		}

		// ウィンドウロードイベント
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
            // The close handler is attached only once the form loads, so events raised before then
            // do not close it.
            calendarView.ChangedEvent += new ChangedEventHandler(HideForm);
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.calendarView = new GarreRen.AllaRa.CalendarView();
            this.SuspendLayout();
            // 
            // calendarView
            // 
            this.calendarView.BackColor = System.Drawing.SystemColors.Window;
            this.calendarView.BeginDate = new System.DateTime(2005, 2, 1, 14, 40, 11, 0);
            this.calendarView.CurrentDate = new System.DateTime(2005, 2, 12, 0, 0, 0, 0);
            this.calendarView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calendarView.Header2Line = true;
            this.calendarView.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.calendarView.Location = new System.Drawing.Point(0, 0);
            this.calendarView.Name = "calendarView";
            this.calendarView.Size = new System.Drawing.Size(224, 206);
            this.calendarView.TabIndex = 0;
            // 
            // DateSelectorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(224, 206);
            this.Controls.Add(this.calendarView);
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.Name = "DateSelectorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "日付選択";
            this.ResumeLayout(false);

		}
		#endregion

		private void HideForm(Object sender, EventArgs e) {
			CalendarView v = (CalendarView)sender;
			// The result is set before Close so a caller of ShowDialog can tell a picked date from
			// an aborted one.
			DialogResult = (v.Cancel) ? DialogResult.Cancel : DialogResult.OK;

			Close();
		}
	}
}
