/*
 * One tooth's periodontal record. It holds per-point pocket depth, bleeding and pus arrays, which
 * PerioChart resizes to its precision. It also holds single values for mobility, plaque, fixing,
 * exclusion and a comment, plus four treatment marks. The copy constructor duplicates the arrays
 * and marks, so a copy can be edited without changing its source.
 */
using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 歯周検査の一歯
	/// </summary>
	[Serializable]
	public class PerioSite : ToothSite
	{
		#region メンバ
		/// <summary>
		/// ポケット深さ（測定点ごと）
		/// </summary>
		public EPPScores[] EPPs = NewEPPs(1);

		/// <summary>
		/// 出血（測定点ごと）
		/// </summary>
		public BOPScores[] BOPs = new BOPScores[1];

		/// <summary>
		/// 排膿（測定点ごと）
		/// </summary>
		public bool[] Pus = new bool[1];

		/// <summary>
		/// 動揺度
		/// </summary>
		public ShakingScores Shaking = ShakingScores.None;

		/// <summary>
		/// プラーク付着部位
		/// </summary>
		public PlaqueParts PlaquePart = PlaqueParts.None;

		/// <summary>
		/// 固定
		/// </summary>
		public bool IsTFix;

		/// <summary>
		/// 検査対象外
		/// </summary>
		public bool IsException;

		/// <summary>
		/// コメント（"特薬" など）
		/// </summary>
		public string Comment = "";

		public PerioTreatmentMark Scaling = new PerioTreatmentMark();
		public PerioTreatmentMark SRP = new PerioTreatmentMark();
		public PerioTreatmentMark PCur = new PerioTreatmentMark();
		public PerioTreatmentMark Surgery = new PerioTreatmentMark();
		#endregion

		#region コンストラクタ
		public PerioSite()
		{
		}

		public PerioSite(JawParts jp, ToothTypes tt)
			: base(jp, tt)
		{
		}

		/// <summary>
		/// コピー（配列も複製する）
		/// </summary>
		public PerioSite(PerioSite source)
			: base(source)
		{
			// Clone gives new arrays whose elements are enums or bools, so editing the copy's
			// scores leaves the source untouched.
			this.EPPs = (EPPScores[])source.EPPs.Clone();
			this.BOPs = (BOPScores[])source.BOPs.Clone();
			this.Pus = (bool[])source.Pus.Clone();
			this.Shaking = source.Shaking;
			this.PlaquePart = source.PlaquePart;
			this.IsTFix = source.IsTFix;
			this.IsException = source.IsException;
			this.Comment = source.Comment;
			// Each mark is copied through its own copy constructor, not shared by reference.
			this.Scaling = new PerioTreatmentMark(source.Scaling);
			this.SRP = new PerioTreatmentMark(source.SRP);
			this.PCur = new PerioTreatmentMark(source.PCur);
			this.Surgery = new PerioTreatmentMark(source.Surgery);
		}
		#endregion

		/// <summary>
		/// None で埋めたポケット深さの配列
		/// </summary>
		internal static EPPScores[] NewEPPs(int n)
		{
			// Each element is set to None explicitly rather than left at the enum's default value.
			EPPScores[] rg = new EPPScores[n];
			for (int i = 0; i < n; i++)
				rg[i] = EPPScores.None;
			return rg;
		}
	}
}
