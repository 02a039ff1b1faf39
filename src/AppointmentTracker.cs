/*
 * Keeps one shared in-memory list of appointment strips, each holding a patient's profile values
 * plus a start and end time. Every access locks on the list itself. Each add re-sorts the whole
 * list by start time, and a removal keeps the remaining order, so a query returns one dentist's
 * strips for one day in start order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarreRen.AllaRa
{
	public class AppointmentStrip
	{
		public string CodeNumber { get; set; }
		public string Name { get; set;}
		public string Gender { get; set;}
		public string Dentist { get; set;}
		public DateTime Birthday { get; set;}
		public DateTime StartTime { get; set;}
		public DateTime EndTime { get; set;}

		/// <summary>
		/// Copies the profile's values when the strip is built; later changes to the profile do not
		/// reach the strip.
		/// </summary>
		public AppointmentStrip(Profile pr, DateTime dtStart, DateTime dtEnd)
		{
			this.CodeNumber = pr.PatientCodeNumber;
			this.Name = pr.GetProfileItemString("Name");
			this.Gender = pr.GetProfileItemString("Gender");
			this.Dentist = pr.GetProfileItemString("Dentist");
			this.Birthday = pr.GetProfileItemDate("Birthday");

			this.StartTime = dtStart;
			this.EndTime = dtEnd;
		}
	}

	public static class AppointmentTracker
	{
		/// <summary>
		/// Reads under the same lock that Add takes.
		/// </summary>
		public static List<AppointmentStrip> GetAppointmentStrip(string strDentist, DateTime dtCur)
		{
			lock (_list)
			{
				// Dentist must match exactly, and the day is compared by Date, so any start time
				// on the same calendar day as dtCur matches.
				var list = from n in _list
						   where n.Dentist == strDentist && n.StartTime.Date == dtCur.Date
						   select n;
				// ToList copies the matches while the lock is held, so callers can iterate the
				// result after the lock is released.
				return list.ToList();
			}
		}

		public static void AddAppointmentStrip( AppointmentStrip aps )
		{
			lock (_list)
			{
				_list.Add(aps);
				SortList();
			}
		}

		public static void AddAppointmentStrip(Profile pr, DateTime dtStart, int m)
		{
			// m is added as minutes: a 9:00 start with m = 30 gives a 9:30 end.
			AddAppointmentStrip(new AppointmentStrip(pr, dtStart, dtStart.AddMinutes(m)));
		}

		public static void RemoveAppointmentStrip(AppointmentStrip aps)
		{
			lock (_list)
			{
				_list.Remove(aps);
			}
		}

		private static void SortList()
		{
			// List.Sort is not stable, so strips with equal start times may change places on a
			// later add.
			_list.Sort((x, y) =>
			{
				if (x.StartTime < y.StartTime)
					return -1;
				else if (x.StartTime > y.StartTime)
					return 1;
				return 0;});
		}

		/// <summary>
		/// It is also the lock object for every method here, so it must not be reassigned.
		/// </summary>
		private static List<AppointmentStrip> _list = new List<AppointmentStrip>();
	}
}
