/*
 * Holds a patient's cost-sharing settings as percentages, plus an optional payment cap and visit
 * count, and derives cap and exemption flags from them. Profile owns one of these and recalculates
 * it from age and insurance type.
 */
using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// BurdenData の概要の説明です。
	/// </summary>
	[Serializable]
	public class BurdenData
	{
		public int BurdenRate;	// 一部負担率
		public int BenefitRate; // 給付割合
		public int LimitPayment =  -1;	// -1 なし
		public int LimitTimes;  // 0は 回数制限なし

		

		// LimitPaymentと高額療養には無関係！！
		public bool EnableLimit
		{
			get
			{
				// A cap of 0 or more with a positive visit count is a limit, and a zero count
				// needs a positive cap. So cap 0 with count 0 is not a limit but the exemption
				// case seen by EnableExemption.
				if( LimitPayment >= 0 && LimitTimes > 0 )
					return true;
				if( LimitPayment > 0 && LimitTimes == 0 )
					return true;	// 初回又は再診時にN円を超えると
				return false;
			}
		}

		public bool EnableExemption
		{
			get
			{
				return LimitPayment == 0; // ０円なら免除可。 ー１の場合は高額療養
			}
		}

		public bool IsFirstTimeOnly
		{
			get
			{
				return LimitTimes == 200; // 制限回数が200なら初回のみ
			}
		}
			

		public BurdenData()
		{}

		public bool Equal( BurdenData bd )
		{
			return ((BurdenRate == bd.BurdenRate)
					&& (BenefitRate == bd.BenefitRate)
					&& (LimitPayment == bd.LimitPayment)
					&& (LimitTimes == bd.LimitTimes));
		}
		
		//一部負担derなどの設定
		public BurdenData( int iBurden )
		{
			BurdenRate		= iBurden;
			BenefitRate		= 100 - iBurden;
		}
		public BurdenData( BurdenData source )
		{
			BurdenRate		= source.BurdenRate;
			BenefitRate		= source.BenefitRate;
			LimitPayment	= source.LimitPayment;
			LimitTimes		= source.LimitTimes;
		}
		// BurdenRateとBenefitRateは相補的なので一方を指定して設定
		public void ExclusiveSet( int iBurden )
		{
			// Keeps the two rates summing to 100; for example, 30 gives a benefit rate of 70.
			BurdenRate	= iBurden;
			BenefitRate	= 100-BurdenRate;
		}

		// デフォルト値かどうか
		public bool IsEmpty()
		{
			return ( BurdenRate == 0 && BenefitRate == 0 
				   && LimitPayment == -1 && LimitTimes == 0 );
		}
	}
}
