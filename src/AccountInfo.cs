using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 一回の診療の会計（会計行の ExtraData）
	/// </summary>
	[Serializable]
	public class AccountInfo
	{
		#region メンバ
		/// <summary>
		/// 点数
		/// </summary>
		public int Score;

		/// <summary>
		/// 保険の窓口負担額
		/// </summary>
		public int InsuranceFee;

		/// <summary>
		/// 自費
		/// </summary>
		public int OwnExpenseFee;

		/// <summary>
		/// 物販
		/// </summary>
		public int GoodsPrice;

		/// <summary>
		/// 今回の未収金
		/// </summary>
		public int OutstandingFee;

		/// <summary>
		/// 調整金
		/// </summary>
		public int AdjustmentFee;

		/// <summary>
		/// 調整金の説明（"返金", "不足金" など）
		/// </summary>
		public string AdjustmentFeeComment = "";

		/// <summary>
		/// 入金額
		/// </summary>
		public int Income;

		/// <summary>
		/// 過不足金（次回の調整金になる）
		/// </summary>
		public int UnmatchAmount;

		/// <summary>
		/// 担当医
		/// </summary>
		public string Dentist = "";

		/// <summary>
		/// 領収書印刷済み
		/// </summary>
		public bool Printed;

		public string OwnExpenseMemo1 = "";
		public string OwnExpenseMemo2 = "";
		public string OwnExpenseMemo3 = "";
		public string GoodsMemo1 = "";
		public string GoodsMemo2 = "";
		public string GoodsMemo3 = "";
		#endregion

		#region コンストラクタ
		public AccountInfo()
		{
		}

		/// <summary>
		/// コピー（source が null なら空）
		/// </summary>
		public AccountInfo(AccountInfo source)
		{
			if (source == null)
				return;
			this.Score = source.Score;
			this.InsuranceFee = source.InsuranceFee;
			this.OwnExpenseFee = source.OwnExpenseFee;
			this.GoodsPrice = source.GoodsPrice;
			this.OutstandingFee = source.OutstandingFee;
			this.AdjustmentFee = source.AdjustmentFee;
			this.AdjustmentFeeComment = source.AdjustmentFeeComment;
			this.Income = source.Income;
			this.UnmatchAmount = source.UnmatchAmount;
			this.Dentist = source.Dentist;
			this.Printed = source.Printed;
			this.OwnExpenseMemo1 = source.OwnExpenseMemo1;
			this.OwnExpenseMemo2 = source.OwnExpenseMemo2;
			this.OwnExpenseMemo3 = source.OwnExpenseMemo3;
			this.GoodsMemo1 = source.GoodsMemo1;
			this.GoodsMemo2 = source.GoodsMemo2;
			this.GoodsMemo3 = source.GoodsMemo3;
		}
		#endregion

		#region メソッド
		/// <summary>
		/// 今回の請求額 = 窓口負担 + 自費 + 物販 + 調整金 + 前回の未収金 - 今回の未収金
		/// </summary>
		public int GetTotal(int iLastOutstanding)
		{
			return this.InsuranceFee + this.OwnExpenseFee + this.GoodsPrice + this.AdjustmentFee
				+ iLastOutstanding - this.OutstandingFee;
		}

		/// <summary>
		/// 金額を加算する（月計・担当医別の集計）
		/// </summary>
		public void Add(AccountInfo ai)
		{
			this.Score += ai.Score;
			this.InsuranceFee += ai.InsuranceFee;
			this.OwnExpenseFee += ai.OwnExpenseFee;
			this.GoodsPrice += ai.GoodsPrice;
			this.OutstandingFee += ai.OutstandingFee;
			this.AdjustmentFee += ai.AdjustmentFee;
			this.Income += ai.Income;
			this.UnmatchAmount += ai.UnmatchAmount;
		}

		/// <summary>
		/// 金額が全て 0 か（入金額は含めない）
		/// </summary>
		public bool IsEmpty()
		{
			return this.Score == 0 && this.InsuranceFee == 0 && this.OwnExpenseFee == 0 && this.GoodsPrice == 0
				&& this.OutstandingFee == 0 && this.AdjustmentFee == 0;
		}
		#endregion
	}
}
