/*
 * Typed CollectionBase list of DiagnosisUnit. Insert lets callers place a unit at a chosen
 * position, and the indexer casts each stored item back.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// DiagnosisUnit の配列
	/// </summary>
	[Serializable]
	public class DiagnosisUnitCollection : CollectionBase
	{
		public DiagnosisUnit this[int index]
		{
			get
			{
				return (DiagnosisUnit)List[index];
			}
		}

		public void Add(DiagnosisUnit di)
		{
			List.Add(di);
		}

		public void Insert(int index, DiagnosisUnit di)
		{
			List.Insert(index, di);
		}

		public void Remove(DiagnosisUnit di)
		{
			List.Remove(di);
		}
	}
}
