using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// １号用紙の傷病名欄の一つ（部位・病名・開始日・終了日・転帰）
	/// </summary>
	[Serializable]
	public class PrintKarteSiteUnitCollection
	{
		#region メンバ
		private SiteUnitCollection _sus = new SiteUnitCollection();

		/// <summary>
		/// 開始日（Ticks が 0 ならなし）
		/// </summary>
		public DateTime StartDate;

		/// <summary>
		/// 終了日（Ticks が 0 ならなし）
		/// </summary>
		public DateTime EndDate;

		/// <summary>
		/// 転帰
		/// </summary>
		public DiseaseStatus DiseaseStatus = DiseaseStatus.None;

		/// <summary>
		/// 位置の文字（"上" など）
		/// </summary>
		public string Reason = "";
		#endregion

		#region コンストラクタ
		public PrintKarteSiteUnitCollection()
		{
		}

		/// <summary>
		/// 深いコピー
		/// </summary>
		public PrintKarteSiteUnitCollection(PrintKarteSiteUnitCollection source)
		{
			this._sus = new SiteUnitCollection(source.Sites);
			this.StartDate = source.StartDate;
			this.EndDate = source.EndDate;
			this.DiseaseStatus = source.DiseaseStatus;
			this.Reason = source.Reason;
		}

		/// <summary>
		/// 部位をコピーして作る
		/// </summary>
		public PrintKarteSiteUnitCollection(SiteUnitCollection sus)
		{
			this._sus = new SiteUnitCollection(sus);
		}
		#endregion

		/// <summary>
		/// 部位と病名
		/// </summary>
		public SiteUnitCollection Sites
		{
			get { return this._sus; }
		}
	}
}
