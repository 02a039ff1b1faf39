/*
 * Typed CollectionBase list of CureUnit. HasFeeItem scans each unit's basic-fee rows and stops at
 * the first uncancelled row holding a code that GlobalMethod.IsFeeItem accepts.
 */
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
		/// 取消されていない診察料（初診・再診の項目、GlobalMethod.IsFeeItem）を持つ診療があるか。
		/// 来院日数に数える日。メモや会計だけの日、診察料のない日は数えない
		/// </summary>
		public bool HasFeeItem()
		{
			foreach (CureUnit cu in this)
			{
				foreach (TreatmentRow tr in cu.BasicFeeRow)
				{
					// Cancelled rows are skipped. A day whose only fee row was cancelled yields
					// false, and so does an empty collection.
					if (tr.IsCancellation)
						continue;
					foreach (TreatmentUnit tu in tr.TreatmentUnitList)
						if (GlobalMethod.IsFeeItem(tu.CodeNumber))
							return true;
				}
			}
			return false;
		}
	}
}
