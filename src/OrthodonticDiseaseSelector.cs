namespace GarreRen.AllaRa
{
	/// <summary>
	/// 矯正の基本タブの診断傷病名欄です。呼び出し側が使うのは SetSites(SiteUnit) だけなので、
	/// 表示は OrthodonticDiseaseView のものを使います。
	/// </summary>
	public class OrthodonticDiseaseSelector : OrthodonticDiseaseView
	{
	}
}
