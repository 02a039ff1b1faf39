/*
 * Builds one row of uncollected amounts for a patient, taking the code number from the Karte and
 * the name and insurance text from the profile in effect at Global.Now, not at the given date.
 */
using System;

namespace GarreRen.AllaRa
{
    #region UncollectForm
    public struct UncollectItem
    {
        public string CodeNumber;
        public string Name;
        public DateTime Date;
        public int Uncollect;
        public int Unmatch;
        public string Insurace;

        public UncollectItem(Karte karte, int iUncollect, int iUnmatch, DateTime dt)
        {
            CodeNumber = karte.PatientCodeNumber;
            Profile profile = karte.Profiles.GetProfile(Global.Now);
            Name = profile.GetProfileItemString("Name");
            Date = dt;
            Uncollect = iUncollect;
            Unmatch = iUnmatch;
            Insurace = Util.GetInsuranceString(profile);
        }
    }
    #endregion
}
