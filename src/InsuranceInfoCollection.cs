using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 保険者辞書。Sort の後は BinarySearch で番号から引ける。
	/// </summary>
	public class InsuranceInfoCollection : CollectionBase
	{
		public InsuranceInfo this[int index]
		{
			get
			{
				return (InsuranceInfo)List[index];
			}
		}

		public void Add(InsuranceInfo ii)
		{
			List.Add(ii);
		}

		/// <summary>
		/// Linear search, valid before Sort. Returns null when the number is absent.
		/// </summary>
		public InsuranceInfo Find(string strNumber)
		{
			foreach (InsuranceInfo ii in this)
			{
				if (ii.Number == strNumber)
					return ii;
			}
			return null;
		}

		public void Sort()
		{
			InnerList.Sort();
		}

		/// <summary>
		/// Needs Sort first. Returns the item with the number, or null.
		/// </summary>
		public InsuranceInfo BinarySearch(string strNumber)
		{
			int iLow = 0;
			int iHigh = Count - 1;
			while (iLow <= iHigh)
			{
				int iMid = (iLow + iHigh) / 2;
				int c = string.CompareOrdinal(this[iMid].Number, strNumber);
				if (c == 0)
					return this[iMid];
				if (c < 0)
					iLow = iMid + 1;
				else
					iHigh = iMid - 1;
			}
			return null;
		}
	}
}
