using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 保険者辞書の一件: 保険者番号と、その記号・住所の一覧。番号順に並ぶ (InsuranceInfoCollection.Sort)。
	/// </summary>
	public class InsuranceInfo : IComparable
	{
		private string _strNumber = "";
		private SymbolInfoCollection _sis = new SymbolInfoCollection();
		private AddressInfoCollection _ais = new AddressInfoCollection();

		public InsuranceInfo(string strNumber)
		{
			this._strNumber = strNumber;
		}

		public string Number { get { return this._strNumber; } }

		public SymbolInfoCollection Symbols { get { return this._sis; } }

		public AddressInfoCollection Address { get { return this._ais; } }

		/// <summary>
		/// Ordinal order of the numbers, the same order BinarySearch assumes.
		/// </summary>
		public int CompareTo(object obj)
		{
			return string.CompareOrdinal(this._strNumber, ((InsuranceInfo)obj).Number);
		}
	}
}
