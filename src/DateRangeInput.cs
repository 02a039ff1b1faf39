/*
 * Presents two era date inputs as one DateRange. A zero tick count means a side is empty. The
 * getter builds a range only when at least one side is set, and otherwise returns an empty range.
 * The setter writes both ends and repaints.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public partial class DateRangeInput : UserControl
    {
        public DateRangeInput()
        {
            InitializeComponent();

        }
        public GarreRen.AllaRa.DateRange DateRange
        {
            get
            {
                try
                {

              
                DateTime from = _eiFrom.Date;
                DateTime to = _eiTo.Date;
                // Both empty falls through to the default range.
                if (from.Ticks != 0 || to.Ticks != 0)
                {
                    // An open end becomes 2050-12-31, so a From of 2020-04-01 alone gives
                    // 2020-04-01 to 2050-12-31.
                    if (to.Ticks == 0) to = new DateTime(2050, 12, 31);
                    return new GarreRen.AllaRa.DateRange(from, to);
                }
                }
                catch
                {

                }
                // Any exception while reading or constructing also ends here.
                return new GarreRen.AllaRa.DateRange();
            }
            set
            {
                _eiFrom.Date = value.Start;
                _eiTo.Date = value.End;
                Invalidate(true);
            }
        }



    }
}
