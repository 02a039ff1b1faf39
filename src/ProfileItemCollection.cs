/*
 * A typed list of ProfileItem that keeps the first item of each name on Add, while its Copy
 * methods append separate item copies.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// ProfileItemCollection の概要の説明です。
	/// </summary>
	[Serializable]
	public class ProfileItemCollection : System.Collections.CollectionBase
	{
		public ProfileItem this[ int index ]
		{
			get
			{
				return (ProfileItem)List[index];
			}
		}

		public void Add( ProfileItem pi )
		{
			foreach( ProfileItem piCur in this )
			{
				if( piCur.Name == pi.Name )
					return;
			}
			List.Add( pi );
		}

		// アイテムとしてコピー
		public void Copy( ProfileItemCollection pis )
		{
			foreach( ProfileItem pi in pis )
			{
				// Unlike Add, no name check is made and existing entries stay, so copying into a
				// non-empty collection can leave duplicate names.
				List.Add( new ProfileItem(pi) );
			}
		}
		public void Copy( ProfileItem[] pis )
		{
			foreach( ProfileItem pi in pis )
			{
				List.Add( new ProfileItem(pi) );
			}
		}
	}
}
