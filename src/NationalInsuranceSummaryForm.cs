using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 国保の総括表の印刷データ (not a window). It collects every claim of the month; the
	/// printout (FrameForm.NationalInsuranceSummary_PrintPage) takes per-insurer matrices for our
	/// city, other cities and 後期高齢者, then the special public lists, one page section at a time,
	/// and records its progress in the Print* flags. Stored with RezeptPrintItemCollection by
	/// BinaryFormatter.
	/// </summary>
	[Serializable]
	public class NationalInsuranceSummaryForm
	{
		private ArrayList _alItems = new ArrayList();

		private bool _bPrintOurCityHeader;
		private bool _bPrintOurCity;
		private bool _bPrintOtherCityHeader;
		private bool _bPrintOtherCity;
		private bool _bPrintOldHeader;
		private bool _bPrintOld;
		private bool _bPrintSpecialPublic;

		public bool PrintOurCityHeader { get { return this._bPrintOurCityHeader; } set { this._bPrintOurCityHeader = value; } }
		public bool PrintOurCity { get { return this._bPrintOurCity; } set { this._bPrintOurCity = value; } }
		public bool PrintOtherCityHeader { get { return this._bPrintOtherCityHeader; } set { this._bPrintOtherCityHeader = value; } }
		public bool PrintOtherCity { get { return this._bPrintOtherCity; } set { this._bPrintOtherCity = value; } }
		public bool PrintOldHeader { get { return this._bPrintOldHeader; } set { this._bPrintOldHeader = value; } }
		public bool PrintOld { get { return this._bPrintOld; } set { this._bPrintOld = value; } }
		public bool PrintSpecialPublic { get { return this._bPrintSpecialPublic; } set { this._bPrintSpecialPublic = value; } }

		/// <summary>
		/// The RezeptPrintItems added (social claims too), in print order after Sort.
		/// </summary>
		public ArrayList Items { get { return this._alItems; } }

		public void Add(RezeptPrintItem rpi)
		{
			this._alItems.Add(rpi);
		}

		public void Sort()
		{
			this._alItems.Sort(new PrefecturesRezeptPrintItemComparer());
		}

		/// <summary>
		/// NationalInsuranceMatrix per insurer of our city: the 国保 and 退職者 insurers of the
		/// clinic's own prefecture (Global.PrefecturesID), in insurer number order.
		/// </summary>
		public ArrayList OurList { get { return GetNationalList(true); } }

		/// <summary>
		/// NationalInsuranceMatrix per insurer of the other cities (the other prefectures).
		/// </summary>
		public ArrayList OtherList { get { return GetNationalList(false); } }

		/// <summary>
		/// NationalInsuranceMatrix per 後期高齢者 insurer (8-digit number; Target starts with the
		/// 4-digit 法別・都道府県 part).
		/// </summary>
		public ArrayList OldList
		{
			get
			{
				SortedList sl = new SortedList();
				foreach (RezeptPrintItem rpi in this._alItems)
				{
					if (!rpi.IsSocialInsurance && rpi.IsOld)
					{
						AddItem(sl, rpi.GetOutlineItem(RezeptOutlineType.InsuranceNumber), rpi);
					}
				}
				return new ArrayList(sl.Values);
			}
		}

		/// <summary>
		/// The sums are headed by a caption where the lists have an insurer number; the heading of
		/// the printout looks a 6- or 8-character target up as an insurer number, so the captions
		/// have neither length.
		/// </summary>
		public NationalInsuranceMatrix OurSum()
		{
			return Sum("県内 合計", OurList);
		}

		public NationalInsuranceMatrix OtherSum()
		{
			return Sum("県外 合計", OtherList);
		}

		public NationalInsuranceMatrix OldSum()
		{
			return Sum("後期高齢者合計", OldList);
		}

		/// <summary>
		/// The 国保 and 退職者 claims by insurer. A 退職者 number (67 + the 6-digit insurer number)
		/// is counted with its insurer; the first two digits of the insurer number are its
		/// prefecture.
		/// </summary>
		private ArrayList GetNationalList(bool bOurCity)
		{
			string strOurPrefecture = Global.PrefecturesID.ToString("00");
			SortedList sl = new SortedList();
			foreach (RezeptPrintItem rpi in this._alItems)
			{
				if (rpi.IsSocialInsurance || rpi.IsOld || !rpi.IsInsurance)
				{
					continue;
				}
				string strNumber = rpi.GetOutlineItem(RezeptOutlineType.InsuranceNumber);
				if (strNumber.Length == 8)
				{
					strNumber = strNumber.Substring(2);
				}
				if (strNumber.Length == 6 && (strNumber.Substring(0, 2) == strOurPrefecture) == bOurCity)
				{
					AddItem(sl, strNumber, rpi);
				}
			}
			return new ArrayList(sl.Values);
		}

		private static void AddItem(SortedList sl, string strTarget, RezeptPrintItem rpi)
		{
			NationalInsuranceMatrix nim = (NationalInsuranceMatrix)sl[strTarget];
			if (nim == null)
			{
				nim = new NationalInsuranceMatrix(strTarget);
				sl.Add(strTarget, nim);
			}
			nim.AddItem(rpi);
		}

		private static NationalInsuranceMatrix Sum(string strTarget, ArrayList al)
		{
			NationalInsuranceMatrix nimSum = new NationalInsuranceMatrix(strTarget);
			foreach (NationalInsuranceMatrix nim in al)
			{
				for (int i = 0; i < nim.Rows.Count; i++)
				{
					nimSum.Rows[i].Add(nim.Rows[i]);
				}
			}
			return nimSum;
		}

		/// <summary>
		/// Some selected section is not printed yet: the six national sections (国保 selected), or
		/// the special public lists.
		/// </summary>
		public bool HasMorePages(SelectedInsurance si)
		{
			bool bNationalDone = this._bPrintOurCityHeader && this._bPrintOurCity && this._bPrintOtherCityHeader
				&& this._bPrintOtherCity && this._bPrintOldHeader && this._bPrintOld;
			return (si.NationalInsurance && !bNationalDone) || (si.SpecialPublic && !this._bPrintSpecialPublic);
		}

		/// <summary>
		/// Number of special public-expense types among the claims: the local programs
		/// (Global.IsSpecialPublic) of the first public number, told apart by PublicType.
		/// </summary>
		public int GetSpecialPublicTypeCount()
		{
			return GetSpecialPublicTypes().Count;
		}

		/// <summary>
		/// The RezeptPrintItems of the i-th special public-expense type (all share PublicType).
		/// </summary>
		public ArrayList GetSpecialPublicList(int i)
		{
			string strType = (string)GetSpecialPublicTypes()[i];
			ArrayList al = new ArrayList();
			foreach (RezeptPrintItem rpi in this._alItems)
			{
				if (Global.IsSpecialPublic(rpi.RealPublicNumber) && rpi.PublicType == strType)
				{
					al.Add(rpi);
				}
			}
			return al;
		}

		/// <summary>
		/// The special public types in the order their first claim comes.
		/// </summary>
		private ArrayList GetSpecialPublicTypes()
		{
			ArrayList al = new ArrayList();
			foreach (RezeptPrintItem rpi in this._alItems)
			{
				if (Global.IsSpecialPublic(rpi.RealPublicNumber) && !al.Contains(rpi.PublicType))
				{
					al.Add(rpi.PublicType);
				}
			}
			return al;
		}
	}
}
