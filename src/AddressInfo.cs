/*
 * Holds a name, an address and a phone number as read-only strings set once by the constructor;
 * the arguments are stored as given, so a null replaces the empty default.
 */
using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 保険者辞書の名称・住所・電話
	/// </summary>
	public class AddressInfo
	{
		private string _strName = "";
		private string _strAddress = "";
		private string _strPhone = "";

		public AddressInfo(string strName, string strAddress, string strPhone)
		{
			this._strName = strName;
			this._strAddress = strAddress;
			this._strPhone = strPhone;
		}

		public string Name { get { return this._strName; } }

		public string Address { get { return this._strAddress; } }

		public string Phone { get { return this._strPhone; } }
	}
}
