/*
 * A typed CollectionBase list of TreatmentUnit. The indexer is read-only, and Find returns the
 * first unit with a matching code. Sort reorders the list in place by Order or by CodeNumber.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// TreatmentUnit の配列
	/// </summary>
	[Serializable]
	public class TreatmentUnitCollection : CollectionBase
	{
		public TreatmentUnit this[int index]
		{
			get
			{
				return (TreatmentUnit)List[index];
			}
		}

		public void Add(TreatmentUnit tu)
		{
			List.Add(tu);
		}

		/// <summary>
		/// 全て追加する（同じ TreatmentUnit を共有する）
		/// </summary>
		public void Add(TreatmentUnitCollection tus)
		{
			foreach (TreatmentUnit tu in tus)
				List.Add(tu);
		}

		public void Insert(int index, TreatmentUnit tu)
		{
			List.Insert(index, tu);
		}

		public void Remove(TreatmentUnit tu)
		{
			List.Remove(tu);
		}

		/// <summary>
		/// コードの一致する最初の項目（なければ null）
		/// </summary>
		public TreatmentUnit Find(int iCodeNumber)
		{
			foreach (TreatmentUnit tu in this)
				if (tu.CodeNumber == iCodeNumber)
					return tu;
			return null;
		}

		/// <summary>
		/// レセプト用に並べ替える。bOrder が真なら順序（TreatmentUnit.Order: 診療単位・診療ブロックの順、
		/// 対にする項目は同じ順序）、偽なら処置コードの順。同じ値の項目は元の並びを保つ
		/// </summary>
		public void Sort(bool bOrder)
		{
			// 挿入ソート（安定）
			for (int i = 1; i < Count; i++)
			{
				TreatmentUnit tu = this[i];
				int j = i - 1;
				// Shifting stops at an equal key, where Compare returns 0, so equal items keep
				// their order; e.g. Orders [2,1a,1b] become [1a,1b,2].
				while (j >= 0 && Compare(this[j], tu, bOrder) > 0)
				{
					// Writing InnerList directly moves items without the validation and change
					// hooks that List would run.
					InnerList[j + 1] = InnerList[j];
					j--;
				}
				InnerList[j + 1] = tu;
			}
		}

		private static int Compare(TreatmentUnit tu1, TreatmentUnit tu2, bool bOrder)
		{
			if (bOrder)
				return tu1.Order.CompareTo(tu2.Order);
			return tu1.CodeNumber.CompareTo(tu2.CodeNumber);
		}
	}
}
