/*
 * A typed list of AddressInfo built on CollectionBase: Add stores items and the indexer casts them
 * back by position.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 一つの保険者番号の住所一覧 (InsuranceInfo.Address)
	/// </summary>
	public class AddressInfoCollection : CollectionBase
	{
		public AddressInfo this[int index]
		{
			get
			{
				return (AddressInfo)List[index];
			}
		}

		public void Add(AddressInfo ai)
		{
			List.Add(ai);
		}
	}
}
