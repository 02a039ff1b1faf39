/*
 * Groups medicine records into three serializable typed lists built on CollectionBase: unified
 * records that can be ordered by code number, medicine records, and base records that can be
 * compared, merged and inserted as blocks. Matching mostly compares CodeNumber, sometimes with
 * Value, Classify, Comment or the price on a date. Each Add skips an object the list already holds
 * by equality, while MedicineRecordCollection.AddRange and the block Insert skip records whose
 * CodeNumber is already present.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace GarreRen.AllaRa
{
    [System.Serializable()]
    public class UnifiedMedicineRecordCollection : System.Collections.CollectionBase
    {
        public UnifiedMedicineRecord this[int index]
        {
            get { return ((UnifiedMedicineRecord)(List[index])); }
        }

        public void Add(UnifiedMedicineRecord umr)
        {
            // List.Contains relies on the record's Equals, so the same object is never added
            // twice.
            if (!List.Contains(umr))
            {
                List.Add(umr);
            }
        }

        public void Remove(UnifiedMedicineRecord umr)
        {
            List.Remove(umr);
        }

        private class UnifiedMedicineRecordComparer : System.Collections.IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                // Orders by ascending CodeNumber: codes 5 and 12 give -7, so 5 sorts first; equal
                // codes give 0.
                return (x as UnifiedMedicineRecord).CodeNumber - (y as UnifiedMedicineRecord).CodeNumber;
            }

            #endregion
        }

        /// <summary>
        /// ArrayList sorting is not stable, so records sharing a CodeNumber may swap order.
        /// </summary>
        public void Sort()
        {
            this.InnerList.Sort(new UnifiedMedicineRecordComparer());
        }
    }


    [System.Serializable()]
    public class MedicineRecordCollection : System.Collections.CollectionBase
    {
        public MedicineRecord this[int index]
        {
            get { return ((MedicineRecord)(List[index])); }
        }

        public void Add(MedicineRecord mur)
        {
            if (!List.Contains(mur))
            {
                List.Add(mur);
            }
        }

        public void AddRange(MedicineRecordCollection mrs)
        {
            foreach (MedicineRecord mr in mrs)
            {
                // Duplicates are judged by CodeNumber here, so a distinct record with an already
                // present code is skipped.
                if (!this.Contain(mr))
                {
                    this.Add(mr);
                }
            }
        }

        /// <summary>
        /// Returns true on the first record with the same CodeNumber; an empty collection gives
        /// false.
        /// </summary>
        public bool Contain(MedicineRecord mr)
        {
            foreach (MedicineRecord mrTemp in this)
            {
                if (mrTemp.CodeNumber == mr.CodeNumber)
                {
                    return true;
                }
            }

            return false;
        }

        public void Remove(MedicineRecord mur)
        {
            List.Remove(mur);
        }
    }

    [System.Serializable()]
    public class MedicineRecordBaseCollection : System.Collections.CollectionBase
    {
        public MedicineRecordBase this[int index]
        {
            get { return ((MedicineRecordBase)(List[index])); }
        }

        public void Add(MedicineRecordBase mur)
        {
            if (!List.Contains(mur))
            {
                List.Add(mur);
            }
        }

        public void Insert(int idx, MedicineRecordBase mur)
        {
            List.Insert(idx, mur);
        }

        public void Insert(int idx, MedicineRecordBaseCollection mrs)
        {
            // Walking mrs backwards and inserting each at the same idx keeps the block's order:
            // for [A, B] at 0, B goes in first, then A before it, giving A, B.
            for (int i = mrs.Count - 1; i >= 0; i--)
            {
                MedicineRecordBase mr = mrs[i];
                bool bAddable = true;
                // Records inserted earlier in this loop count too, so among duplicates inside mrs
                // only the last one is kept.
                foreach (MedicineRecordBase mrSelf in this)
                {
                    if (mrSelf.CodeNumber == mr.CodeNumber)
                    {
                        bAddable = false;
                        break;
                    }
                }

                if (bAddable)
                    this.List.Insert(idx, mr);
            }
        }

        private DateTime _dtCure;

        /// <summary>
        /// Excluded from XML serialization; the comparison methods take their date as a parameter
        /// instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime CureDate
        {
            get
            {
                return _dtCure;
            }
            set
            {
                _dtCure = value;
            }
        }

        /// <summary>
        /// True when sizes match and each record here has a record in mrs with equal CodeNumber,
        /// Value, Classify and price on dt; a record in mrs may pair with several records here.
        /// </summary>
        public bool Equal(MedicineRecordBaseCollection mrs, DateTime dt)
        {
            if (this.Count == mrs.Count)
            {
                //do loop over self collection, check every all record in collection
                foreach (MedicineRecordBase mrSelf in this)
                {
                    bool bFound = false;

                    foreach (MedicineRecordBase mr in mrs)
                    {
                        if (
                            (mrSelf.CodeNumber == mr.CodeNumber) &&
                            (mrSelf.Value == mr.Value) &&
                            (mrSelf.GetPrice(dt) == mr.GetPrice(dt)) &&
                            (mrSelf.Classify == mr.Classify) 
                            )
                        {
                            bFound = true;
                            break;
                        }
                    }

                    if (!bFound)
                        return false;
                }

                return true;
            }
            else
                return false;
        }

        public bool Contain(MedicineRecordBaseCollection mrs)
        {
            // Indexes of records in mrs already paired, so each record here needs its own match;
            // extra records in mrs still allow true, and an empty collection here gives true.
            List<int> RecordsHasFound = new List<int>();

            //do loop over self collection, check every all record in collection
            foreach (MedicineRecordBase mrSelf in this)
            {
                bool bFound = false;

                for (int i = 0; i < mrs.Count; i++)
                {
                    if (!RecordsHasFound.Contains(i))
                    {
                        MedicineRecordBase mr = mrs[i];

                        // Unlike Equal, Comment is compared and price is not.
                        if ((mrSelf.CodeNumber == mr.CodeNumber) &&
                            (mrSelf.Value == mr.Value) &&
                            (mrSelf.Classify == mr.Classify) &&
                            (mrSelf.Comment == mr.Comment))
                        {
                            bFound = true;
                            RecordsHasFound.Add(i);
                            break;
                        }
                    }
                }

                if (!bFound)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Each record here adds the Multiple of the first record in mrs with the same CodeNumber;
        /// unmatched records in mrs are ignored and nothing is appended.
        /// </summary>
        public void MergeMultiple(MedicineRecordBaseCollection mrs)
        {
            foreach (MedicineRecordBase mrSelf in this)
            {
                foreach (MedicineRecordBase mr in mrs)
                {
                    if (mrSelf.CodeNumber == mr.CodeNumber)
                    {
                        mrSelf.Multiple += mr.Multiple;
                        break;
                    }
                }
            }
        }

        public void AddRange(MedicineRecordBaseCollection mrs)
        {
            foreach (MedicineRecordBase mr in mrs)
            {
                // A new object is built from each source record, so stored entries are not the
                // objects held by mrs.
                this.Add(new MedicineRecordBase(mr));
            }
        }

        public void Remove(MedicineRecordBase mur)
        {
            List.Remove(mur);
        }

        public MedicineRecordBaseCollection()
            : base() { }

        public MedicineRecordBaseCollection(MedicineRecordBaseCollection source)
            : this()
        {
            this.AddRange(source);
        }

        /// <summary>
        /// The comparer must handle MedicineRecordBase items.
        /// </summary>
        public void Sort(IComparer comp)
        {
            this.InnerList.Sort(comp);
        }
    }
}
