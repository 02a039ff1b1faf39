/*
 * Typed list over CollectionBase whose indexer casts the stored item back; SymbolForm shows the
 * entries in Add order.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 一つの保険者番号の記号一覧 (InsuranceInfo.Symbols)
	/// </summary>
	public class SymbolInfoCollection : CollectionBase
	{
		public SymbolInfo this[int index]
		{
			get
			{
				return (SymbolInfo)List[index];
			}
		}

		public void Add(SymbolInfo si)
		{
			List.Add(si);
		}
	}
}
