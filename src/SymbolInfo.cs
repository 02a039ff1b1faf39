/*
 * Holds one insurer symbol, or marks an insurer that uses none when built with SymbolInfo(false).
 * In that case Text stays empty, and the string constructor always sets Exist to true.
 */
using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 保険者辞書の記号。記号を使わない保険者は SymbolInfo(false) で表す。
	/// </summary>
	public class SymbolInfo
	{
		private bool _bExist;
		private string _strText = "";

		public SymbolInfo(string strText)
		{
			this._bExist = true;
			this._strText = strText;
		}

		public SymbolInfo(bool bExist)
		{
			this._bExist = bExist;
		}

		/// <summary>
		/// false: この保険者は記号を使わない
		/// </summary>
		public bool Exist { get { return this._bExist; } }

		public string Text { get { return this._strText; } }
	}
}
