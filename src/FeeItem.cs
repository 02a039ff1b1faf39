using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 基本診療料の処置コード (the codes of the BasicFeeForm radio buttons)
	/// </summary>
	public static class FeeItem
	{
		/// <summary>歯科初診料</summary>
		public const int Fee = 1;
		/// <summary>歯科再診料. Codes below it are first-visit codes (infant surcharge 5, not 55).</summary>
		public const int Revisit = 51;
		/// <summary>電話再診料</summary>
		public const int Tel = 75;
		/// <summary>検診より</summary>
		public const int Investigation = 4356;
		/// <summary>診療料なし (Setting.IgnoreBasicFee)</summary>
		public const int General = 4702;
	}
}
