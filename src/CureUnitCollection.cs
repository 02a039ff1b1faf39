using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// CureUnit の配列
	/// </summary>
	[Serializable]
	public class CureUnitCollection : CollectionBase
	{
		public CureUnit this[int index]
		{
			get
			{
				return (CureUnit)List[index];
			}
		}

		public void Add(CureUnit cu)
		{
			List.Add(cu);
		}

		public void Remove(CureUnit cu)
		{
			List.Remove(cu);
		}

		/// <summary>
		/// 取消されていない処置項目（診察料など）を持つ診療があるか。
		/// メモや会計だけの日は数えない
		/// </summary>
		public bool HasFeeItem()
		{
			foreach (CureUnit cu in this)
				if (cu.HasTreatmentItem())
					return true;
			return false;
		}
	}
}
