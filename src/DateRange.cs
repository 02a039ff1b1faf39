/*
 * Pairs two dates where zero ticks mean unset, compares them by calendar day only, and treats an
 * unset end as open up to a fixed far-future date.
 */
using System;

namespace GarreRen.AllaRa
{
	//指定したDateTime間の幅
	public struct DateRange
	{
		private System.DateTime _dtStart;
		public System.DateTime Start
		{
			get { return _dtStart; }
			set { _dtStart = value; }
		}
		private System.DateTime _dtEnd;
		public System.DateTime End
		{
			get { return _dtEnd; }
			set { _dtEnd = value; }
		}

		public DateRange( System.DateTime dtStart, System.DateTime dtEnd )
		{
			_dtStart = dtStart;
			_dtEnd = dtEnd;
		}
		//空かどうか
		public bool IsEmpty
		{
			get
			{
				return _dtStart.Ticks == 0 && _dtEnd.Ticks == 0;
			}
		}
		public bool IsRange
		{
			get
			{
				// True only when start and end fall on different days; the time of day is ignored.
				return _dtStart.Date != _dtEnd.Date;
			}
		}

		//Endに期間がない場合は2050年を設定
		public bool InRange( DateTime dt )
		{
			return dt.Date >= _dtStart.Date
				&& dt.Date <= ((_dtEnd.Ticks==0)?new DateTime(2050,12,31):_dtEnd.Date);
		}
		public bool LessThanEq( DateTime dt )
		{
			// Checks only the upper bound, unlike InRange, so dates before Start also pass.
			return dt.Date <= ((_dtEnd.Ticks==0)?new DateTime(2050,12,31):_dtEnd.Date);
		}
		public override string ToString()
		{
			return
				Util.DateStringFromObject(_dtStart,"d") + " ～ " +  
					Util.DateStringFromObject(_dtEnd,"d");
		}


	}
}
