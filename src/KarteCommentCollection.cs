/*
 * Typed list of KarteComment: Add stores comments and the indexer casts each element back.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// KarteComment の配列
	/// </summary>
	[Serializable]
	public class KarteCommentCollection : CollectionBase
	{
		public KarteComment this[int index]
		{
			get
			{
				return (KarteComment)List[index];
			}
		}

		public void Add(KarteComment kc)
		{
			List.Add(kc);
		}
	}
}
