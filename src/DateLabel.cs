using System;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 日付を和暦で表示するラベルです。
	/// </summary>
	public class DateLabel : ExtendedLabel
	{
		private DateTime _dt = new DateTime();

		public DateLabel()
		{
		}

		/// <summary>
		/// Shown as the era date; zero ticks show blank. A label is never validated, so a new value
		/// is written straight into the bound ProfileItem.
		/// </summary>
		public DateTime Date
		{
			get { return this._dt; }
			set
			{
				this._dt = value;
				this.Text = Util.DateStringFromObject(value, "D");
				foreach (Binding b in this.DataBindings)
				{
					ProfileItem pi = b.DataSource as ProfileItem;
					if (pi != null && b.PropertyName == "Date")
						pi.Value = value;
				}
			}
		}
	}
}
