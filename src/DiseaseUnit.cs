using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 病名（傷病名マスタの参照）
	/// </summary>
	[Serializable]
	public class DiseaseUnit
	{
		#region メンバ
		/// <summary>
		/// 傷病名コード
		/// </summary>
		public int CodeNumber;

		/// <summary>
		/// 表示名
		/// </summary>
		public string Text = "";

		/// <summary>
		/// 病名の前の修飾語（上・下など）
		/// </summary>
		public string Prefix = "";

		/// <summary>
		/// 病名の後の修飾語（「の疑い」など）
		/// </summary>
		public string Appendix = "";
		#endregion

		#region コンストラクタ
		public DiseaseUnit()
		{
		}

		public DiseaseUnit(int iCodeNumber, string strText)
		{
			this.CodeNumber = iCodeNumber;
			this.Text = strText;
		}

		/// <summary>
		/// コピー
		/// </summary>
		/// <param name="source">ソース</param>
		public DiseaseUnit(DiseaseUnit source)
		{
			this.CodeNumber = source.CodeNumber;
			this.Text = source.Text;
			this.Prefix = source.Prefix;
			this.Appendix = source.Appendix;
		}
		#endregion

		/// <summary>
		/// 表示名
		/// </summary>
		public override string ToString()
		{
			return this.Text;
		}
	}
}
