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
		/// NationalInsuranceMatrix per insurer of our city.
		/// </summary>
		public ArrayList OurList { get { throw new NotImplementedException(); } }

		/// <summary>
		/// NationalInsuranceMatrix per insurer of the other cities.
		/// </summary>
		public ArrayList OtherList { get { throw new NotImplementedException(); } }

		/// <summary>
		/// NationalInsuranceMatrix per 後期高齢者 insurer (8-digit number; Target starts with the
		/// 4-digit 法別・都道府県 part).
		/// </summary>
		public ArrayList OldList { get { throw new NotImplementedException(); } }

		public NationalInsuranceMatrix OurSum()
		{
			throw new NotImplementedException();
		}

		public NationalInsuranceMatrix OtherSum()
		{
			throw new NotImplementedException();
		}

		public NationalInsuranceMatrix OldSum()
		{
			throw new NotImplementedException();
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
		/// Number of special public-expense types among the claims.
		/// </summary>
		public int GetSpecialPublicTypeCount()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The RezeptPrintItems of the i-th special public-expense type (all share PublicType).
		/// </summary>
		public ArrayList GetSpecialPublicList(int i)
		{
			throw new NotImplementedException();
		}
	}
}
