using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// カルテの概要（列 = 部位、行 = 診療日）
	/// </summary>
	public class KarteOutline
	{
		/// <summary>
		/// 列の部位（SiteUnitCollection）
		/// </summary>
		private ArrayList _alSites = new ArrayList();

		/// <summary>
		/// 行（OutlineRow）
		/// </summary>
		private ArrayList _alRows = new ArrayList();

		/// <summary>
		/// 列の部位の配列
		/// </summary>
		public ICollection SitesList
		{
			get { return this._alSites; }
		}

		/// <summary>
		/// 部位を列に加え（同じ部位があればそれを使い）、列番号を返す
		/// </summary>
		public int AddSites(SiteUnitCollection sus)
		{
			for (int i = 0; i < this._alSites.Count; i++)
				if (((SiteUnitCollection)this._alSites[i]).ExactlySame(sus))
					return i;
			return this._alSites.Add(sus);
		}

		/// <summary>
		/// 行を加える
		/// </summary>
		public void AddRow(OutlineRow or)
		{
			this._alRows.Add(or);
		}
	}
}
