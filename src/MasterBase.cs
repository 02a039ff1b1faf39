/*
 * Static entry point that holds one Activity per revision history entry and the single Master,
 * both filled by Load. It also picks the Activity to use for a given date.
 */
using System.Collections.Generic;

namespace GarreRen.AllaRa
{
    public static class MasterBase
    {
        public static List<Activity> Activities
        {
            get { return _abs; }
        }

        public static Master Master
        {
            get { return _master; }
        }

        public static Activity CurrentActivityMaster
        {
            get { return GetActivityMaster(Global.Now); }
        }

        /// <summary>
        /// A date with positive Ticks that Global.IsAfterChange rejects gets the first Activity.
        /// default(DateTime), whose Ticks is zero, and any date after the change get the last one.
        /// Load must have added at least one Activity first, otherwise the indexing throws.
        /// </summary>
        public static Activity GetActivityMaster(System.DateTime dt)
        {
            if (dt.Ticks > 0 && !(Global.IsAfterChange(dt)))
            {
                return _abs[0];
            }
            else
            {
                return _abs[_abs.Count - 1];
            }
        }

        static List<Activity> _abs = new List<Activity>();
        static Master _master = null;

        /// <summary>
        /// Builds and loads one Activity per revision from its generation's folder, then creates
        /// the Master. The return value reflects only the Master load.
        /// </summary>
        public static bool Load()
        {
            foreach (RevisionHistory rh in Global.RevisionHistory)
            {
                Activity master = new Activity(rh);
                master.Load(MasterFolder.GetActivityPathName(rh.Generation), null);
                _abs.Add(master);
            }
            _master = new Master();
            return _master.Load();

        }

    }
}
