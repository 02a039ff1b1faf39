/*
 * Keeps the claims to print in a list and, as each one is added, feeds it to the social and
 * national summary forms. Printing walks the list with one shared cursor, _iPos. BeginEnum resets
 * the cursor. Enum moves it past every item it looks at and returns the next one that passes the
 * code, type, date and AllowPrint filters. HasMoreData and GetCurrnetRezeptPrintItem read from the
 * cursor without moving it. The cursor is not serialized, so a deserialized collection starts it
 * at zero. Sort reorders the list without touching the cursor, so it belongs before BeginEnum.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace GarreRen.AllaRa
{
	[Serializable()]
	public class RezeptPrintItemCollection : CollectionBase
	{
		private SocialInsuranceSummaryForm _sisf = new SocialInsuranceSummaryForm();
		private NationalInsuranceSummaryForm _nisf = new NationalInsuranceSummaryForm();
		private DateTime _dtTarget = new DateTime();
		[NonSerialized()]
		private int _iPos;

		public SocialInsuranceSummaryForm NormalSocialInsuranceSummaryForm { get { return this._sisf; } }

		public NationalInsuranceSummaryForm NationalInsuranceSummaryForm { get { return this._nisf; } }

		public int GetCount() { return this.Count; }

		/// <summary>
		/// Puts each claim and its pages into the first group that fits, tested in this order:
		/// IsOld, IsSocialInsurance, not insured, then all the rest as national. An old claim that
		/// is also social is counted only as old. An empty collection leaves every count at zero
		/// and returns false.
		/// </summary>
		public bool GetCount(
				out int cSocial,//社会保険
				out int cNational,//国保
				out int cOld,//後期高齢
                out int cOther,//組合
				out int cSocialPaper,//社会保険
				out int cNationalPaper,//国保
				out int cOldPaper,//後期高齢
				out int cOtherPaper//組合
		)
		{
			cSocial = 0;
			cNational = 0;
			cOld = 0;
			cOther = 0;
			cSocialPaper = 0;
			cNationalPaper = 0;
			cOldPaper = 0;
			cOtherPaper = 0;
			foreach (RezeptPrintItem rpi in this)
			{
				if (rpi.IsOld)
				{
					cOld++;
					cOldPaper += rpi.Pages;
				}
				else if (rpi.IsSocialInsurance)
				{
					cSocial++;
					cSocialPaper += rpi.Pages;
				}
                else if (!rpi.IsInsurance)
                {
                    cOther++;
                    cOtherPaper += rpi.Pages;
                }
				else
				{
					cNational++;
					cNationalPaper += rpi.Pages;
				}
			}
			return (this.Count > 0);

		}

		public int Position { get { return _iPos; } }

		public DateTime TargetDate  { get { return this._dtTarget; } set{this._dtTarget=value;} }

		public RezeptPrintItemCollection(DateTime dt)
		{
			this._dtTarget = dt;
		}



		public bool BeginEnum(SelectedInsurance si, string[] strCodeNumbers)
		{
			this._iPos = 0;
			bool bFind = false;
			// The loop runs at most once and only asks whether any item passes. When none does,
			// Enum has run the cursor to Count and false is returned.
			while (Enum(si, strCodeNumbers, null, null) != null)
			{
				bFind =true;
				break;
			}
			if (bFind)
			{
				// Enum moved the cursor past the found item, so it goes back to the start for the
				// real walk; Count is above zero here, so true is returned.
				this._iPos = 0;
				return this.Count > 0;
			}
			return false;
		}

		public bool BeginEnum(SelectedInsurance si, string[] strCodeNumbers, string strInsuranceType, string strTargetDate)
		{
			this._iPos = 0;
            bool bFind = false;
            // Same probe as the two-argument form, with the insurance type and target month
            // filters added.
            while (Enum(si, strCodeNumbers, strInsuranceType, strTargetDate) != null)
            {
                bFind = true;
                break;
            }
            if (bFind)
            {
                this._iPos = 0;
                return this.Count > 0;
            }
            return false;
        }

		public RezeptPrintItem Enum(SelectedInsurance si, string[] strCodeNumbers, string strInsuranceType, string strTargetDate)
		{
			// A null or unparseable target date leaves zero ticks, which turns the date filter
			// off.
			DateTime dtTarget = new DateTime();
			if (strTargetDate != null)
			{
				if (!DateTime.TryParse(strTargetDate, out dtTarget))
				{
					dtTarget = new DateTime();
				}
			}

			// A null or empty code list and a null insurance type each turn their filter off. The
			// type filter compares the InsuranceType property, not the outline item that IsOld
			// reads.
			while (this._iPos < this.Count)
			{
				// Post-increment: after a match the cursor already points at the following item,
				// which is what GetCurrnetRezeptPrintItem then returns.
				RezeptPrintItem rpi = this[this._iPos++];
				DateTime dtItem = new DateTime();

                if (dtTarget.Ticks > 0)
				{
					// The claim month is built from outline fields 1 and 2 as a 平成 year and month.
					// If it does not parse, dtItem keeps its zero value for the comparison below.
					if (!DateTime.TryParse("平成" + rpi.Outline[1] + "年" + rpi.Outline[2] + "月", out dtItem))
					{
						dtItem = new DateTime();
					}
				}
                
				//対象となる保険種別にあっていれば通知する。
				if (
                        (
                            (strCodeNumbers == null)||
                            (strCodeNumbers.Length==0)||
                            (Array.IndexOf(strCodeNumbers, rpi.PatientCodeNumber) >= 0)
                            ) && 
                            (
                                    (strInsuranceType == null) ||
                                        (rpi.InsuranceType == strInsuranceType)
                            )&&
                            (
                                (dtTarget.Ticks == 0) ||
                                (dtTarget.Date == dtItem.Date)
                            )
                        )
				{
                    if (rpi.AllowPrint(si))
					{
						return rpi;
					}
				}                
			}
			return null;
		}

		public RezeptPrintItem GetRezeptPrintItem(string strCodeNumber)
		{
			foreach (RezeptPrintItem rpi in this)
			{
				if (strCodeNumber == rpi.PatientCodeNumber)
				{
					return rpi;
				}
			}
			return null;
		}

		public System.Collections.Generic.List<string[]> GetList()
		{
			System.Collections.Generic.List<string[]> lst = new System.Collections.Generic.List<string[]>();
			foreach (RezeptPrintItem rpi in this)
			{
				try
				{
					// An item whose outline is null, or whose day count fails to parse, throws
					// here and is dropped from the list without notice. A score of 12345 shows as
					// 12,345点.
					string[] strs = new string[6] {
						rpi.PatientCodeNumber,
						rpi.PatientName,
						rpi.InsuranceType,
						rpi.DaysOfCure+"日",
						rpi.Score.ToString("#,##0")+"点",
						"平成"+ rpi.Outline[1]+"年"+rpi.Outline[2]+"月"
					};
					lst.Add(strs);
				}
				catch
				{
					;
				}
			}
			return lst;
		}


		/// <summary>
		/// コレクションの読み出しでこのメソッドが「真」を返すとそのデータにつづいてBurdenOrCertificators～で他のリソースを用意する必要がある
		/// </summary>
		/// <returns></returns>
		public bool HasMoreData(SelectedInsurance si, string[] strCodeNumbers)
		{
            // Peeks on a copy of the cursor, so the position Enum uses is unchanged. Only the code
            // and AllowPrint filters apply, not the type or date ones.
            int i = this._iPos;
			while (i < this.Count)
			{
				RezeptPrintItem rpi = this[i++];

                if (
						(strCodeNumbers == null) ||
						(strCodeNumbers.Length == 0) ||
						(Array.IndexOf(strCodeNumbers, rpi.PatientCodeNumber) >= 0)
					)
				{
					if (rpi.AllowPrint(si))
					{
						return true;
					}
				}
			}
			
			return false;
		}

		public RezeptPrintItem GetCurrnetRezeptPrintItem()
		{
			// After Enum returns an item, this is the item after it, or null at the end.
			if (this._iPos < this.Count)
			{
				return this[_iPos];
			}
			return null;
		}

		public void EndEnum()
		{
		}


		public RezeptPrintItem this[int index]
		{
			get
			{
				return (RezeptPrintItem)this.List[index];
			}
		}



		public void Add(RezeptPrintItem rpi)
		{
			this.List.Add(rpi);

			//集計表に使い易いように整理しておく
			if (rpi.IsSocialInsurance)
			{
				this._sisf.Add(rpi);
			}
			// Every claim reaches the national summary form; only social claims also reach the
			// social form above.
			this._nisf.Add(rpi);
		}

		public virtual void Sort()
		{
			PrefecturesRezeptPrintItemComparer prc = new PrefecturesRezeptPrintItemComparer();
			// Only the main list is sorted by the comparer; the summary forms are ordered by their
			// own Sort calls.
			this.InnerList.Sort(prc);
			//集計表に使い易いように整理しておく
			this._sisf.Sort();
			this._nisf.Sort();
		}

	}

}
