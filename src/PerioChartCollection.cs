/*
 * A list of PerioChart kept in step with treatment dates. Charts are matched by calendar day only,
 * and the time of day is ignored.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// PerioChart の配列
	/// </summary>
	[Serializable]
	public class PerioChartCollection : CollectionBase
	{
		public PerioChart this[int index]
		{
			get
			{
				return (PerioChart)List[index];
			}
		}

		public void Add(PerioChart pc)
		{
			List.Add(pc);
		}

		/// <summary>
		/// 診療日の変更に合わせて検査日を変える
		/// </summary>
		public void ChangeDate(DateTime dtOld, DateTime dtNew)
		{
			foreach (PerioChart pc in this)
				if (pc.Date.Date == dtOld.Date)
					pc.Date = dtNew;
		}

		/// <summary>
		/// その日の検査表を削除する
		/// </summary>
		public void Remove(DateTime dt)
		{
			// The loop runs backwards, so RemoveAt never shifts charts still to be checked. Every
			// chart on that day is removed.
			for (int i = Count - 1; i >= 0; i--)
				if (this[i].Date.Date == dt.Date)
					RemoveAt(i);
		}
	}
}
