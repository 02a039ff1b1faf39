/*
 * Keeps a chart's DailyUnit entries in ascending CureDate order. Add ignores a unit that
 * List.Contains already finds, and re-sorts the whole list with the nested comparer after each
 * insert. Index order is therefore date order, and GetLastDate only needs the final element. The
 * lookup methods walk each day's CureUnitList down to its treatment rows to test for first-visit
 * fee items or for an item code.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// DailyUnitCollection の概要の説明です。
	/// </summary>
	[Serializable]
    public class DailyUnitCollection : CollectionBase 
	{
        /// <summary>
        /// インデックスにより、DailyUnit を取得します。
        /// </summary>
        public DailyUnit this[int index]
        {
            get
            {
                return (DailyUnit)List[index];
            }
        }
        /// <summary>
        /// DailyUnit を追加します。
        /// </summary>
        /// <param name="du"></param>
        public void Add(DailyUnit du)
        {
            // Sorting after every accepted insert keeps the date order that positional readers
            // such as GetLastDate rely on. ArrayList.Sort is not stable, so units with equal
            // CureDate may change places.
            if (!List.Contains(du))
            {
                List.Add(du);
                Sort();
            }
        }
        public void Remove(DailyUnit du)
        {
            // CollectionBase throws ArgumentException when du is not in the collection.
            List.Remove(du);
        }
        public void Remove(DateTime dt)
        {
            // Matches the full DateTime, time of day included, and removes only the first match.
            // The break is required because removing during the foreach would make the enumerator
            // throw on its next step.
            foreach (DailyUnit du in this)
            {
                if (du.CureDate == dt)
                {
                    Remove(du);
                    break;
                }
            }
        }

        DailyUnitComparer _comp = new DailyUnitComparer();

        /// <summary>
        /// インスタンスを作成します。
        /// </summary>
        /// <param name="dus"></param>
		public DailyUnitCollection(DailyUnitCollection dus)
		{
			// Each unit goes through Add, so the new collection is sorted and leaves out entries
			// that Contains treats as repeats.
			foreach(DailyUnit du in dus)
			{
				Add(du);
			}
		}
        /// <summary>
        /// インスタンスを作成します。
        /// </summary>
        public DailyUnitCollection()
        {
        }

        /// <summary>
        /// ソートします。
        /// </summary>
        public void Sort()
        {
            InnerList.Sort(_comp);
        }

        /// <summary>
        /// DailyUnitComparer に関する概要の説明です。
        /// </summary>
        class DailyUnitComparer : IComparer
        {
        	/// <summary>
        	/// Orders by the complete CureDate value, ascending; equal dates compare as 0.
        	/// </summary>
        	public int Compare(Object x, Object y)
            {
                DailyUnit dux = (DailyUnit)x;
                DailyUnit duy = (DailyUnit)y;

                if (dux.CureDate == duy.CureDate)
                    return 0;
                else if (dux.CureDate < duy.CureDate)
                    return -1;
                return 1;
            }
        }


		#region First fee item lookup
		/// <summary>
		/// First feeItemが記録されているかどうか？ "初診" "再診"
		/// </summary>
		/// <returns></returns>
		public bool HasFirstFee(DateTime dt)
		{
			foreach (DailyUnit du in this)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					//診察料
					foreach (TreatmentRow tr in cu.BasicFeeRow)
					{
						if (GlobalMethod.IsFirstFeeItem(tr))
						{
							// A zero-tick date (DateTime.MinValue) means any day counts; otherwise
							// only a day whose calendar date equals dt's date matches.
							if (dt.Ticks == 0)
								return true;
							else if (dt.Date == du.CureDate.Date)
								return true;
						}
					}
				}
			}
			return false;
		}
		#endregion
        /// <summary>
        /// 最後の診療日を取得する
        /// </summary>
        /// <returns></returns>
		public DateTime GetLastDate()
		{
			// Relies on the ascending sort, so the last element holds the latest CureDate;
			// MinValue signals an empty collection.
			if (this.Count>0)
			{
				return this[Count-1].CureDate;
			}
			return DateTime.MinValue;
		}

        /// <summary>
        /// コードに合致する診療日の文字列を取得する
        /// </summary>
        /// <param name="iCodeNumber"></param>
        /// <returns></returns>
        public string GetDateString(int iCodeNumber)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            foreach (DailyUnit du in this)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (TreatmentRow tr in cu.BasicFeeRow)
                    {
                        if (tr.Contain(iCodeNumber))
                        {
                            // Dates are stored without time and only once, in the collection's
                            // ascending order. A day counts whether the code appears in the basic
                            // fee rows or in a diagnosis unit's treatment rows.
                            if (list.Contains(du.CureDate.Date) == false)
                                list.Add(du.CureDate.Date);
                        }
                    }

                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        foreach (TreatmentRow tr in di.TreatmentRow)
                        {
                            if (tr.Contain(iCodeNumber))
                            {
                                if (list.Contains(du.CureDate.Date) == false)
                                    list.Add(du.CureDate.Date);
                            }
                        }
                    }
                }
            }
            if (list.Count > 0)
            {
                string str = "(";
                bool bFirst = true;
                // Only the first date is formatted in full, through Util.DateStringFromObject with
                // "m"; later dates add just their day number. For example, days 3 and 17 give the
                // formatted first date followed by ",17日", all inside parentheses.
                foreach (DateTime dt in list)
                {
                    if (bFirst)
                    {
                        str += Util.DateStringFromObject(dt, "m");
                        bFirst = false;
                    }
                    else
                        str += "," + dt.Day.ToString() + "日";
                }
                return str + ")";
            }
            // An empty string, not "()", is returned when no day carries the code.
            return "";
        }
	}
}
