/*
 * Dialog for choosing a date no later than a given maximum, with an optional replacement title.
 * Each time the value changes, the displayed format is rebuilt so that the era and year follow the
 * Japanese calendar.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
  public partial class StartDateForm : StandardForm
  {
    public DateTime Date
    {
      get { return dateTimePicker1.Value; }
      set { dateTimePicker1.Value = value; }
    }

    public StartDateForm(DateTime dtNow, DateTime dtMax, string strText)
    {
      InitializeComponent();
      if (strText != null)
        this.Text = strText;
      this.dateTimePicker1.Value = dtNow;
      this.dateTimePicker1.MaxDate = dtMax;
    }

    private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
    {
      Calendar jc = new JapaneseCalendar();
      CultureInfo ci = new CultureInfo("ja-JP");
      ci.DateTimeFormat.Calendar = jc;

      DateTimePicker dtp = sender as DateTimePicker;

      // The era and year are written into the format as fixed text, so they must be rebuilt on
      // every change. Month and day stay as format codes.
      dtp.CustomFormat = dtp.Value.ToString("gg yy", ci) + "年MM月dd日";
      dtp.Format = DateTimePickerFormat.Custom;
    }
  }
}
