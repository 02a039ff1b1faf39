/*
 * Keeps a patient's sites, each with its teeth and diseases, in order, and copies, compares and
 * summarises them. The comparisons go index by index, so two collections holding the same sites in
 * a different order count as different. The tooth-count and jaw queries all work on GetAllTeeth, a
 * merged tooth set built fresh on each call.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// SiteUnit の配列。SiteUnitCollection は常にコピーで使用する
	/// </summary>
	[Serializable]
	public class SiteUnitCollection : CollectionBase
	{
		public SiteUnitCollection()
		{
		}

		/// <summary>
		/// 深いコピー（SiteUnit ごとに複製する）
		/// </summary>
		/// <param name="sus">ソース</param>
		public SiteUnitCollection(SiteUnitCollection sus)
		{
			// A null source gives an empty collection rather than an exception.
			if (sus != null)
				foreach (SiteUnit su in sus)
					List.Add(new SiteUnit(su));
		}

		public SiteUnit this[int index]
		{
			get
			{
				return (SiteUnit)List[index];
			}
		}

		public void Add(SiteUnit su)
		{
			List.Add(su);
		}

		public void Insert(int index, SiteUnit su)
		{
			List.Insert(index, su);
		}

		/// <summary>
		/// 併記された部位を外す。bAll が真なら最初の部位だけ残し、偽なら最後の部位を外す
		/// </summary>
		public void Compact(bool bAll)
		{
			// Counts of 0 or 1 are left alone; with 3 sites, true leaves 1 and false leaves 2.
			if (bAll)
			{
				while (Count > 1)
					RemoveAt(Count - 1);
			}
			else if (Count > 1)
				RemoveAt(Count - 1);
		}

		/// <summary>
		/// 同じ病名が同じ順に並び、修飾語（「の疑い」など）も同じか
		/// </summary>
		private static bool SameDiseases(DiseaseUnitCollection dus1, DiseaseUnitCollection dus2)
		{
			if (!dus1.Equal(dus2))
				return false;
			// The loop indexes dus2 by dus1's count, so it relies on Equal having already rejected
			// lists of different lengths.
			for (int i = 0; i < dus1.Count; i++)
				if (dus1[i].Prefix != dus2[i].Prefix || dus1[i].Appendix != dus2[i].Appendix)
					return false;
			return true;
		}

		/// <summary>
		/// 部位・歯（状態も）・病名（修飾語も）・フラグが全て同じか
		/// </summary>
		public bool ExactlySame(SiteUnitCollection sus)
		{
			if (sus == null || sus.Count != Count)
				return false;
			for (int i = 0; i < Count; i++)
			{
				SiteUnit su1 = this[i];
				SiteUnit su2 = sus[i];
				// Series is compared here but not in Equal; NotPrintRezept is compared by neither
				// method.
				if (!su1.Teeth.ExactlySame(su2.Teeth)
					|| !SameDiseases(su1.DiseaseUnitList, su2.DiseaseUnitList)
					|| su1.Series != su2.Series
					|| su1.Auxiliary != su2.Auxiliary
					|| su1.Appendix != su2.Appendix)
					return false;
			}
			return true;
		}

		/// <summary>
		/// 病名（修飾語も）と部位の構成が同じか。bIgnoreTeeth が真なら歯は比べない
		/// </summary>
		public bool Equal(SiteUnitCollection sus, bool bIgnoreTeeth)
		{
			if (sus == null || sus.Count != Count)
				return false;
			for (int i = 0; i < Count; i++)
			{
				SiteUnit su1 = this[i];
				SiteUnit su2 = sus[i];
				if ((!bIgnoreTeeth && !su1.Teeth.Equal(su2.Teeth))
					|| !SameDiseases(su1.DiseaseUnitList, su2.DiseaseUnitList)
					|| su1.Auxiliary != su2.Auxiliary
					|| su1.Appendix != su2.Appendix)
					return false;
			}
			return true;
		}

		/// <summary>
		/// 同じ位置の部位から分割抜歯の状態を取り込む
		/// </summary>
		public void MergeHemisection(SiteUnitCollection sus)
		{
			// Pairs sites by position and stops at the shorter count, so extra sites on either
			// side are left untouched.
			for (int i = 0; i < Count && i < sus.Count; i++)
				this[i].Teeth.MergeHemisection(sus[i].Teeth);
		}

		/// <summary>
		/// この単独歯の部位と同じ病名で、その歯を含む部位が sus にあるか
		/// </summary>
		public bool ContainDiseaseSameTeeth(SiteUnitCollection sus)
		{
			foreach (SiteUnit suSingle in this)
			{
				bool bFound = false;
				foreach (SiteUnit su in sus)
				{
					if (!su.DiseaseUnitList.Equal(suSingle.DiseaseUnitList))
						continue;
					// A candidate must have equal diseases. A site with no teeth never matches,
					// and a single tooth missing from the candidate rejects it.
					bFound = suSingle.Teeth.Count > 0;
					foreach (ToothSite ts in suSingle.Teeth)
						if (!su.Teeth.Contain(ts))
							bFound = false;
					if (bFound)
						break;
				}
				if (!bFound)
					return false;
			}
			// Reached only when every site found a match; an empty collection still answers false.
			return Count > 0;
		}

		/// <summary>
		/// 指定コードのいずれかに一致する最初の病名コード（なければ 0）
		/// </summary>
		public int GetDiseaseCodeNumber(int[] rgCodeNumber)
		{
			// Sites and their diseases are searched in order. With codes {5, 9} and diseases 9
			// then 5, the result is 9.
			foreach (SiteUnit su in this)
				foreach (DiseaseUnit du in su.DiseaseUnitList)
					if (Array.IndexOf(rgCodeNumber, du.CodeNumber) >= 0)
						return du.CodeNumber;
			return 0;
		}

		/// <summary>
		/// 部位と病名の文字列
		/// </summary>
		public string GetText()
		{
			string str = "";
			foreach (SiteUnit su in this)
				str += su.Appendix + su.Teeth.ToString() + su.DiseaseUnitList.GetDiseaseText();
			return str;
		}

		/// <summary>
		/// 全部位の歯（重複なし）
		/// </summary>
		private ToothCollection GetAllTeeth()
		{
			ToothCollection teeth = new ToothCollection();
			foreach (SiteUnit su in this)
				teeth.Add(su.Teeth);
			return teeth;
		}

		/// <summary>
		/// 歯の数
		/// </summary>
		public int GetToothCount()
		{
			return GetAllTeeth().Count;
		}

		/// <summary>
		/// 上下顎にわたるか
		/// </summary>
		public bool HasAllJaw()
		{
			return GetAllTeeth().GetJawUnit() == JawUnit.All;
		}

		/// <summary>
		/// 上顎だけか
		/// </summary>
		public bool IsUpperJaw()
		{
			return GetAllTeeth().GetJawUnit() == JawUnit.Upper;
		}
	}
}
