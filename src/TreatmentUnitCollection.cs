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
		/// レセプト用に並べ替える
		/// </summary>
		public void Sort(bool b)
		{
			throw new NotImplementedException();
		}
	}
}
