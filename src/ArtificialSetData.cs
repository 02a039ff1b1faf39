/*
 * Defines serializable record types for artificial set data. ArtificialSetDataBase holds a set
 * date, a charge date and an activity name. One subclass adds list-display fields, and the other
 * adds a treatment list copied from an ActivityResult. The base copy constructor lets either
 * subclass start from another record's three base values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
    [Serializable()]
    public struct ArtificialObject
    {
        int _idCure;
        object _obj;

        public int CureID
        {
            get { return _idCure; }
            set { _idCure = value; }
        }

        public object Data
        {
            get { return _obj; }
            set { _obj = value; }
        }

        public ArtificialObject(int idCure, object o)
        {
            _idCure = idCure;
            _obj = o;
        }
    }

    [Serializable()]
    public class HookBarData
    {
        public ToothCollection Teeth = null;
        public bool AllowBar = false;
        public string Material = "";

        public HookBarData() { }

    }


    [Serializable()]
    public class ArtificialSetDataBase
    {
        DateTime _dtCharge = new DateTime();
        DateTime _dtSet = new DateTime();
        string _strActivityName = "";

        public DateTime ChargeDate
        {
            get { return _dtCharge; }
            set { _dtCharge = value; }
        }

        public DateTime SetDate
        {
            get { return _dtSet; }
            set { _dtSet = value; }
        }

        public string ActivityName
        {
            get { return _strActivityName; }
            set
            {
                _strActivityName = value;
            }
        }

        /// <summary>
        /// Copies only the three base values, so subclass fields such as CodeNumber, Name or the
        /// treatment list start empty. A null asd throws on the first property read.
        /// </summary>
        public ArtificialSetDataBase(ArtificialSetDataBase asd)
        {
            _dtSet = asd.SetDate;
            _dtCharge = asd.ChargeDate;
            ActivityName = asd.ActivityName;
        }

        public ArtificialSetDataBase()
        { }
    }

    [Serializable]
    public class ArtificialSetListItem : ArtificialSetDataBase
    {
        public string CodeNumber = "";
        public string Name = "";
        public ArtificialSetListItem(ArtificialSetDataBase asd) : base(asd) { }
        public ArtificialSetListItem() { }
    }

    [Serializable()]
    public class ArtificialSetData : ArtificialSetDataBase
    {
        ArrayList _alTreatment = new ArrayList();

        public ArrayList TreatmentList
        {
            get { return _alTreatment; }
        }

        public ArtificialSetData() { }

        public ArtificialSetData(
            DateTime dtSet,
            DateTime dtCharge,
            ActivityResult ar)
        {
            this.SetDate = dtSet;
            // The charge date is cut back to the first day of its month, and its time of day is
            // dropped. For example, a charge on day 17 at 14:30 becomes day 1 of the same month
            // and year at midnight.
            this.ChargeDate = new DateTime(dtCharge.Year, dtCharge.Month, 1);
            // The elements of ar's list are added to this record's own list. Later adds or removes
            // on either list don't affect the other, but the elements themselves are shared.
            _alTreatment.AddRange(ar.TreatmentList);
            this.ActivityName = ar.ActivityName;
        }
    }
}
