/*
 * A list of ToothSurface values for one tooth, where each item is the combined surface of one
 * cavity and no value is stored twice. GetSurface ORs all items together. SetSurface replaces the
 * whole list with one combined item, or with nothing when the value is None.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 一本の歯の窩洞（一項目が一窩洞の歯面の組み合わせ）。同じ値は重ねて持たない
	/// </summary>
	[Serializable]
	public class ToothSurfaceCollection : CollectionBase
	{
		public ToothSurfaceCollection()
		{
		}

		public ToothSurfaceCollection(ToothSurfaceCollection tss)
		{
			// The copy goes through Add, so a null source gives an empty collection and duplicates
			// are dropped.
			Add(tss);
		}

		public ToothSurface this[int index]
		{
			get
			{
				return (ToothSurface)List[index];
			}
		}

		public void Add(ToothSurface ts)
		{
			if (!List.Contains(ts))
				List.Add(ts);
		}

		/// <summary>
		/// まだない項目を追加する
		/// </summary>
		public void Add(ToothSurfaceCollection tss)
		{
			if (tss != null)
				foreach (ToothSurface ts in tss)
					Add(ts);
		}

		/// <summary>
		/// tss の項目を全て含むか
		/// </summary>
		public bool Contain(ToothSurfaceCollection tss)
		{
			// An empty tss returns true. A null tss is not checked here, unlike in Add.
			foreach (ToothSurface ts in tss)
				if (!List.Contains(ts))
					return false;
			return true;
		}

		/// <summary>
		/// 同じ項目の集まりか
		/// </summary>
		public bool Equal(ToothSurfaceCollection tss)
		{
			// Because no value is stored twice, equal counts plus containment mean the same set,
			// in any order.
			return tss != null && tss.Count == Count && Contain(tss);
		}

		/// <summary>
		/// 全項目の歯面
		/// </summary>
		public ToothSurface GetSurface()
		{
			ToothSurface tsAll = ToothSurface.None;
			foreach (ToothSurface ts in this)
				tsAll |= ts;
			return tsAll;
		}

		/// <summary>
		/// 歯面を一つの項目として置き換える
		/// </summary>
		public void SetSurface(ToothSurface ts)
		{
			Clear();
			// None is never stored, so an empty collection means no surface.
			if (ts != ToothSurface.None)
				Add(ts);
		}

		/// <summary>
		/// 初期化（歯面なし）
		/// </summary>
		public void Init()
		{
			Clear();
		}
	}
}
