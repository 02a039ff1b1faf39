using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// DiseaseUnit の配列。[0] が主病名、以降は併記病名
	/// </summary>
	[Serializable]
	public class DiseaseUnitCollection : CollectionBase
	{
		public DiseaseUnit this[int index]
		{
			get
			{
				return (DiseaseUnit)List[index];
			}
		}

		public void Add(DiseaseUnit du)
		{
			// No disease chosen: the site is kept without one.
			if (du != null) List.Add(du);
		}

		public void AddRange(DiseaseUnitCollection dus)
		{
			foreach (DiseaseUnit du in dus)
				List.Add(du);
		}

		/// <summary>
		/// コードの一致する病名があるか
		/// </summary>
		public bool Contain(int iCodeNumber)
		{
			foreach (DiseaseUnit du in this)
				if (du.CodeNumber == iCodeNumber)
					return true;
			return false;
		}

		/// <summary>
		/// 併記病名を削除し、主病名だけ残す
		/// </summary>
		public void Compact()
		{
			while (Count > 1)
				RemoveAt(Count - 1);
		}

		/// <summary>
		/// 同じコードが同じ順に並んでいるか
		/// </summary>
		public bool Equal(DiseaseUnitCollection dus)
		{
			if (dus == null || dus.Count != Count)
				return false;
			for (int i = 0; i < Count; i++)
				if (this[i].CodeNumber != dus[i].CodeNumber)
					return false;
			return true;
		}

		/// <summary>
		/// 表示用の病名（修飾語付き、「・」区切り）
		/// </summary>
		public string GetDiseaseText()
		{
			string str = "";
			foreach (DiseaseUnit du in this)
			{
				if (str != "")
					str += "・";
				str += du.Prefix + du.Text + du.Appendix;
			}
			return str;
		}

		/// <summary>
		/// 主病名の疾病グループ名（"C", "Pul", "P", "G" など、なければ ""）
		/// </summary>
		public string GetGroupText()
		{
			if (Count == 0)
				return "";
			return MasterBase.Master.DiseaseGroup.GetGroupName(this[0].CodeNumber);
		}
	}
}
