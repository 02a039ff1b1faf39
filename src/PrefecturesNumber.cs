/*
 * Holds a fixed pairing of a number and a name, set once by the constructor and exposed only
 * through read-only properties.
 */
using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 都道府県番号 (1-47) とその名称
	/// </summary>
	public class PrefecturesNumber
	{
		private int _iNumber;
		private string _strPrefectures = "";

		public PrefecturesNumber(int iNumber, string strPrefectures)
		{
			this._iNumber = iNumber;
			this._strPrefectures = strPrefectures;
		}

		public int Number { get { return this._iNumber; } }

		public string Prefectures { get { return this._strPrefectures; } }
	}
}
