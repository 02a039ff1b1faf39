/*
 * Pairs a prefecture with a number and treats the pair as empty unless the number has exactly 8
 * characters, so a null number or a 7-character number counts as empty.
 */
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public struct OldInsuranceMainNumber
	{
		public string Prefecture;
		public string Number;

		public OldInsuranceMainNumber( string strPrefecture, string strNumber )
		{
			Prefecture = strPrefecture;
			Number = strNumber;
		}

		public bool IsEmpty
		{
			get
			{
				if (Number == null)
					return true;
				else
					return (Number.Length != 8);
			}
		}
	}
}
