using System;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 処置項目（コード×回数）
	/// </summary>
	[Serializable]
	public class TreatmentUnit
	{
		#region メンバ
		/// <summary>
		/// 処置マスタのコード
		/// </summary>
		public int CodeNumber;

		/// <summary>
		/// 回数・本数（点数 = Score × Multiple）
		/// </summary>
		public int Multiple;

		/// <summary>
		/// 一回の点数
		/// </summary>
		public int Score;

		/// <summary>
		/// 表示名称
		/// </summary>
		public string Text = "";

		// 以下はレセプト用のコピーにだけ設定する（保存しない）

		/// <summary>
		/// レセプトの部位
		/// </summary>
		[XmlIgnore]
		public SiteUnitCollection Sites;

		/// <summary>
		/// 診療日
		/// </summary>
		[XmlIgnore]
		public DateTime CureDate = DateTime.MinValue;

		/// <summary>
		/// 加算の種類（夜間加算、初診加算など）
		/// </summary>
		[XmlIgnore]
		public AdditionalType AdditionalType;

		/// <summary>
		/// 行内の順番（加算コードの対応付け用）
		/// </summary>
		[XmlIgnore]
		public int Order;

		/// <summary>
		/// 公費の対象外
		/// </summary>
		[XmlIgnore]
		public bool ExcludePublicInsuranceTarget;
		#endregion

		#region コンストラクタ
		public TreatmentUnit()
		{
		}

		/// <summary>
		/// コピー（部位も複製する）
		/// </summary>
		/// <param name="source">ソース</param>
		public TreatmentUnit(TreatmentUnit source)
		{
			this.CodeNumber = source.CodeNumber;
			this.Multiple = source.Multiple;
			this.Score = source.Score;
			this.Text = source.Text;
			if (source.Sites != null)
				this.Sites = new SiteUnitCollection(source.Sites);
			this.CureDate = source.CureDate;
			this.AdditionalType = source.AdditionalType;
			this.Order = source.Order;
			this.ExcludePublicInsuranceTarget = source.ExcludePublicInsuranceTarget;
		}
		#endregion
	}
}
