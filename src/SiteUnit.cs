using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 部位（歯）とその病名
	/// </summary>
	[Serializable]
	public class SiteUnit
	{
		#region メンバ
		private ToothCollection _teeth = new ToothCollection();
		private DiseaseUnitCollection _dus = new DiseaseUnitCollection();

		/// <summary>
		/// 歯が連続している（～で表示する）
		/// </summary>
		public bool Series;

		/// <summary>
		/// 補助部位（増歯など、括弧で表示する）
		/// </summary>
		public bool Auxiliary;

		/// <summary>
		/// 部位の前置き（上・下・右・左など）
		/// </summary>
		public string Appendix = "";

		/// <summary>
		/// レセプトに記載しない
		/// </summary>
		public bool NotPrintRezept;
		#endregion

		#region コンストラクタ
		public SiteUnit()
		{
		}

		/// <summary>
		/// 深いコピー
		/// </summary>
		/// <param name="source">ソース</param>
		public SiteUnit(SiteUnit source)
		{
			foreach (ToothSite ts in source.Teeth)
				this._teeth.Add(CopyTooth(ts));
			foreach (DiseaseUnit du in source.DiseaseUnitList)
				this._dus.Add(new DiseaseUnit(du));
			this.Series = source.Series;
			this.Auxiliary = source.Auxiliary;
			this.Appendix = source.Appendix;
			this.NotPrintRezept = source.NotPrintRezept;
		}

		/// <summary>
		/// 歯のコピー（派生クラスの型を保つ）
		/// </summary>
		private static ToothSite CopyTooth(ToothSite ts)
		{
			if (ts is ToothSet)
				return new ToothSet((ToothSet)ts);
			if (ts is DentureTooth)
				return new DentureTooth((DentureTooth)ts);
			return new ToothSite(ts);
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 部位の歯
		/// </summary>
		public ToothCollection Teeth
		{
			get { return this._teeth; }
		}

		/// <summary>
		/// 病名（[0] が主病名、以降は併記病名）
		/// </summary>
		public DiseaseUnitCollection DiseaseUnitList
		{
			get { return this._dus; }
		}
		#endregion

		#region メソッド
		/// <summary>
		/// レセ電 CSV の歯式コード
		/// </summary>
		public string GetCsvTeeth()
		{
			return this._teeth.ToCsv();
		}
		#endregion
	}
}
