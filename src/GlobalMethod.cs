/*
 * Shared static helpers, grouped by region. Code tests classify treatment codes either by fixed
 * arrays or by group names in the treatment master, which they read through MasterBase.Master.
 * Further regions cover medicine and nitrous oxide scores, receipt totals printed into
 * PrintFormCompanion shape IDs, karte drawing that lays out comments carrying tooth-site marks,
 * and assorted dialogs. Row-level tests go through AnyUnit, which is true when any unit of the row
 * matches. Drawing methods take a KarteRenderType, and Paginate means measure without drawing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// アプリケーション全体で使う判定・描画・印刷の補助メソッド
	/// Treatment codes are the program's own numbers (TreatmentItem.CodeNumber), see src/BasicFeeForm.cs.
	/// </summary>
	public static class GlobalMethod
	{
		#region 基本診療料・加算 (codes from the BasicFeeForm tags)

		/// <summary>
		/// These code tables are searched with Array.IndexOf, so order inside an array does not
		/// matter. A code may sit in several tables: 39, 40, 73 and 74 are both basic fees and
		/// house-call fees, and that overlap is how IsFeeItem removes them.
		/// </summary>
		private static readonly int[] _FirstFees = new int[] { 1, 34, 39, 40, 4356 };			// 初診, 電話初診, 初診訪問1/2, 検診より
		private static readonly int[] _RegularFees = new int[] { 51, 73, 74, 75, 76, 77 };	// 再診, 再診訪問1/2, 電話再診, 同日電話再診, 同日再診
		private static readonly int[] _HouseCallFees = new int[] { 39, 40, 73, 74 };
		private static readonly int[] _HygienistHouseCallFees = new int[] { 3419, 3420 };		// 訪問歯科衛生指導
		private static readonly int[] _HandicapFees = new int[] { 6, 56, 81 };
		private static readonly int[] _ExtraFees = new int[] { 2, 3, 4, 52, 53, 54, 29, 30, 31, 68, 69, 70 };
		private static readonly int[] _InfantExtraFees = new int[] { 29, 30, 31, 68, 69, 70 };
		/// <summary>
		/// _FirstInfantExtraFees is the first-visit half of _InfantExtraFees, and both are subsets
		/// of _ExtraFees; every code GetExtraCodeNumber returns lies in _ExtraFees.
		/// </summary>
		private static readonly int[] _FirstInfantExtraFees = new int[] { 29, 30, 31 };
		private static readonly int[] _AcuteResponses = new int[] { 3496, 3497, 3498, 3499, 3500, 3510, 3511, 3512, 3513, 3514, 3515, 3516, 3517, 3518 };

		private static bool AnyUnit(TreatmentRow tr, Predicate<int> p)
		{
			// A null row gives false, and so does a row with no units; the predicate sees only
			// each unit's CodeNumber.
			if (tr == null) return false;
			foreach (TreatmentUnit tu in tr.TreatmentUnitList)
			{
				if (p(tu.CodeNumber)) return true;
			}
			return false;
		}

		public static bool IsFirstFeeItem(int iCodeNumber) { return Array.IndexOf(_FirstFees, iCodeNumber) >= 0; }
		public static bool IsFirstFeeItem(TreatmentRow tr) { return AnyUnit(tr, IsFirstFeeItem); }
		public static bool IsRegularFeeItem(int iCodeNumber) { return Array.IndexOf(_RegularFees, iCodeNumber) >= 0; }
		public static bool IsRegularFeeItem(TreatmentRow tr) { return AnyUnit(tr, IsRegularFeeItem); }

		/// <summary>
		/// 初診料・再診料 (訪問診療料を除く)。訪問診療料は、点数を 0 にした初診料か再診料と並べて基本診療料の行に入る
		/// (SmartPane.AddDailyUnit, BasicFeeForm)
		/// </summary>
		public static bool IsFeeItem(int iCodeNumber)
		{
			// Example: code 1 is a first fee and not a house-call fee, so true; 39 is in both
			// _FirstFees and _HouseCallFees, so false; 51 gives true.
			return (IsFirstFeeItem(iCodeNumber) || IsRegularFeeItem(iCodeNumber)) && !IsHouseCallBaseFee(iCodeNumber);
		}

		public static bool IsHouseCallBaseFee(int iCodeNumber) { return Array.IndexOf(_HouseCallFees, iCodeNumber) >= 0; }
		public static bool IsHouseCallFee(TreatmentRow tr) { return AnyUnit(tr, IsHouseCallBaseFee); }
		public static bool IsHygienistHouseCallFee(int iCodeNumber) { return Array.IndexOf(_HygienistHouseCallFees, iCodeNumber) >= 0; }
		public static bool IsHygienistHouseCallFee(TreatmentRow tr) { return AnyUnit(tr, IsHygienistHouseCallFee); }
		public static bool IsHandicapFee(int iCodeNumber) { return Array.IndexOf(_HandicapFees, iCodeNumber) >= 0; }
		public static bool IsSpecialHandicapFee(int iCodeNumber) { return iCodeNumber == 23; }

		public static int GetHandicapCodeNumber(bool bFirst, bool bHouseCall)
		{
			// A house call wins over the first/regular choice: (true, true) gives 81, (true,
			// false) gives 6, (false, false) gives 56; all three are the _HandicapFees codes.
			return bHouseCall ? 81 : (bFirst ? 6 : 56);
		}

		public static bool IsExtraFee(int iCodeNumber) { return Array.IndexOf(_ExtraFees, iCodeNumber) >= 0; }
		public static bool IsInfantExtraFee(int iCodeNumber) { return Array.IndexOf(_InfantExtraFees, iCodeNumber) >= 0; }
		public static bool IsFirstInfantExtraFee(int iCodeNumber) { return Array.IndexOf(_FirstInfantExtraFees, iCodeNumber) >= 0; }

		/// <summary>
		/// 時間外・休日・深夜加算のコード (初診/再診, 乳幼児)
		/// </summary>
		public static int GetExtraCodeNumber(ExtraFeeType eft, bool bFirst, bool bInfant)
		{
			switch (eft)
			{
				// Infants take the 29-31 and 68-70 codes, everyone else 2-4 and 52-54. For
				// example, a regular visit by an infant on a holiday gives 69.
				case ExtraFeeType.AfterHour: return bInfant ? (bFirst ? 29 : 68) : (bFirst ? 2 : 52);
				case ExtraFeeType.Holiday: return bInfant ? (bFirst ? 30 : 69) : (bFirst ? 3 : 53);
				case ExtraFeeType.Midnight: return bInfant ? (bFirst ? 31 : 70) : (bFirst ? 4 : 54);
			}
			// Any other kind, None included, throws instead of returning a code, so callers must
			// pass only the three time kinds.
			throw new ArgumentOutOfRangeException("eft", eft, "基本診療料の加算コードがない種類です");
		}

		/// <summary>
		/// 処置・手術の時間外・休日・深夜加算の名称と割合 (所定点数の Numerator/100)。ほかの種類は ExtraFeeType.None
		/// </summary>
		public static ExtraFeeItem GetExtraFeeItem(ExtraFeeType eft)
		{
			switch (eft)
			{
				// The third argument is the percentage of the base score: 40 after hours, 80 on
				// holidays and at midnight.
				case ExtraFeeType.AfterHour: return new ExtraFeeItem(eft, "時間外加算", 40);
				case ExtraFeeType.Holiday: return new ExtraFeeItem(eft, "休日加算", 80);
				case ExtraFeeType.Midnight: return new ExtraFeeItem(eft, "深夜加算", 80);
			}
			// Unknown kinds return a None item with a zero rate instead of throwing, unlike
			// GetExtraCodeNumber.
			return new ExtraFeeItem(ExtraFeeType.None, "", 0);
		}

		/// <summary>
		/// 時間外加算などの対象になる処置項目 (TreatmentItem.PermitExtraFee)。取消行と公費対象外の診療ブロックは除く
		/// (CureUnit.GetExtraScore と同じ)
		/// </summary>
		private static TreatmentUnitCollection GetExtraFeeTargets(CureUnit cu)
		{
			TreatmentUnitCollection tus = new TreatmentUnitCollection();
			// Targets are collected in block, row, unit order, and codes missing from the master
			// are skipped; that order decides which unit GetExtraFeeRow treats as first.
			foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
			{
				if (di.ExcludePublicInsuranceTarget)
					continue;
				foreach (TreatmentRow tr in di.TreatmentRow)
				{
					if (tr.IsCancellation)
						continue;
					foreach (TreatmentUnit tu in tr.TreatmentUnitList)
					{
						TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tu.CodeNumber);
						if (ti != null && ti.PermitExtraFee)
							tus.Add(tu);
					}
				}
			}
			return tus;
		}

		/// <summary>
		/// 電算レセプトの加算行に書く処置項目: その日の加算の対象になる最初の処置項目の複製。対象がなければ空の項目
		/// (コード 0 はマスタにないので書き出されない)
		/// </summary>
		public static TreatmentUnit GetExtraFeeRow(CureUnit cu)
		{
			TreatmentUnitCollection tus = GetExtraFeeTargets(cu);
			return tus.Count > 0 ? new TreatmentUnit(tus[0]) : new TreatmentUnit();
		}

		/// <summary>
		/// 加算の対象になる処置を「名称 点数,」の形で strPrefix の後ろに並べる (回数が 2 以上なら「名称 点数×回数,」)。
		/// 呼び出し側が最後の一文字を取る
		/// </summary>
		public static string BuildExtraFeeString(CureUnit cu, string strPrefix, DateTime dt)
		{
			// Example: with prefix "P:" and targets A at 50 points once and B at 30 points twice,
			// the result is "P:A 50,B 30×2,". With no targets the prefix comes back unchanged.
			string str = strPrefix;
			foreach (TreatmentUnit tu in GetExtraFeeTargets(cu))
			{
				// The name is the master's Rezept name as of dt, and the score is the unit's own,
				// written with thousands separators.
				str += MasterBase.Master.Treatment.GetName(dt, tu.CodeNumber, MasterName.Rezept) + " " + tu.Score.ToString("#,##0");
				if (tu.Multiple > 1)
					str += "×" + tu.Multiple.ToString();
				str += ",";
			}
			return str;
		}

		public static bool IsAcuteResponse(int iCodeNumber) { return Array.IndexOf(_AcuteResponses, iCodeNumber) >= 0; }

		/// <summary>
		/// 歯科疾患管理料 (処置マスタのグループ「歯科疾患管理料」)
		/// </summary>
		public static bool IsConsultancyFee(int iCodeNumber) { return IsTreatmentGroup(iCodeNumber, "歯科疾患管理料"); }
		public static bool IsConsultancyFee(TreatmentRow tr) { return AnyUnit(tr, IsConsultancyFee); }

		/// <summary>
		/// 請求する点数に置き換えた処置項目の複製。特別対応加算を全処置に付ける診療 (FeeType.Handicapped)、乳幼児、
		/// 訪問診療の順に加算の種類を決め、加算で点数の変わる項目 (固定点数がなく電算コードから点数を出す項目) だけ
		/// その種類で点数を出し直す。点数 0 の項目 (コメント、訪問診療料と並ぶ初診料・再診料) はそのまま
		/// </summary>
		public static TreatmentUnit ReplaceRealData(FeeType ft, TreatmentUnit tu, bool bInfant, DateTime dt)
		{
			TreatmentUnit ntu = new TreatmentUnit(tu);
			AdditionalType at = AdditionalType.None;
			// Priority runs Handicapped, then infant, then house call. For example, an infant on a
			// house call without the Handicapped flag gets Infant.
			if ((ft & FeeType.Handicapped) == FeeType.Handicapped)
				at = AdditionalType.Handicapped;
			else if (bInfant)
				at = AdditionalType.Infant;
			else if ((ft & FeeType.HouseCall) == FeeType.HouseCall)
				at = AdditionalType.HouseCall;
			// This test comes before the master lookup, so ordinary visits and zero-score units
			// never touch the master.
			if (at == AdditionalType.None || tu.Score == 0)
				return ntu;

			TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tu.CodeNumber);
			// A code missing from the master keeps the score stored on the unit.
			if (ti != null && ti.Score == 0 && ti.UniversalTreatmentRecords != null && ti.UniversalTreatmentRecords.Length > 0)
				ntu.Score = ti.GetScore(dt, at);
			return ntu;
		}

		#endregion

		#region 処置の種類 (処置マスタの GroupName、またはコードが名指しする処置)

		private static bool IsTreatmentGroup(int iCodeNumber, string strGroupName)
		{
			TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(iCodeNumber);
			// Exact string comparison with GroupName; a code missing from the master belongs to no
			// group.
			return ti != null && ti.GroupName == strGroupName;
		}

		/// <summary>
		/// 点数のないコメント項目 (グループ「コメント」)
		/// </summary>
		public static bool IsComment(int iCodeNumber) { return IsTreatmentGroup(iCodeNumber, "コメント"); }

		/// <summary>
		/// コメント項目だけの行
		/// </summary>
		public static bool IsComment(TreatmentRow tr)
		{
			foreach (TreatmentUnit tu in tr.TreatmentUnitList)
			{
				if (!IsComment(tu.CodeNumber)) return false;
			}
			// The loop returns false at the first non-comment unit. An empty row passes the loop
			// and is then rejected here, so a row needs at least one unit, all of them comments.
			return tr.TreatmentUnitList.Count > 0;
		}

		public static bool IsExtract(int iCodeNumber) { return IsTreatmentGroup(iCodeNumber, "抜歯"); }
		public static bool IsExtract(TreatmentRow tr) { return AnyUnit(tr, IsExtract); }

		/// <summary>
		/// 取消されていない抜歯の行があるか
		/// </summary>
		public static bool IsExtract(TreatmentRowCollection trs)
		{
			foreach (TreatmentRow tr in trs)
			{
				// Cancelled rows are skipped, so a cancelled extraction alone gives false.
				if (!tr.IsCancellation && IsExtract(tr)) return true;
			}
			return false;
		}

		public static bool IsHemisection(int iCodeNumber) { return IsTreatmentGroup(iCodeNumber, "ヘミセクション"); }
		public static bool IsRemove(int iCodeNumber) { return IsTreatmentGroup(iCodeNumber, "除去"); }
		public static bool IsRemove(TreatmentRow tr) { return AnyUnit(tr, IsRemove); }
		public static bool IsCut(int iCodeNumber) { return IsTreatmentGroup(iCodeNumber, "切断"); }
		public static bool IsCut(TreatmentRow tr) { return AnyUnit(tr, IsCut); }

		/// <summary>
		/// 義歯の部位: 傷病名マスタで義歯関連病名 (DiseaseItem.IsDenture) の傷病名がある部位
		/// </summary>
		public static bool IsDenture(SiteUnit su)
		{
			foreach (DiseaseUnit du in su.DiseaseUnitList)
			{
				DiseaseItem di = MasterBase.Master.GetDiseaseItem(du.CodeNumber);
				// One denture disease on the site is enough; disease codes missing from the master
				// are ignored.
				if (di != null && di.IsDenture) return true;
			}
			return false;
		}

		public static bool IsDenture(SiteUnitCollection sus)
		{
			foreach (SiteUnit su in sus)
			{
				if (IsDenture(su)) return true;
			}
			return false;
		}

		/// <summary>
		/// 義歯を新製する行 (処置マスタの TreatmentItem.Denture)
		/// </summary>
		public static bool IsDenture(TreatmentRow tr)
		{
			// Cancellation is not checked here; ShowDentureForm tests IsCancellation itself before
			// calling this.
			foreach (TreatmentUnit tu in tr.TreatmentUnitList)
			{
				TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tu.CodeNumber);
				if (ti != null && ti.Denture) return true;
			}
			return false;
		}

		/// <summary>
		/// 義歯の修理 (PrintRezeptBase が 4321 を義歯の修理として摘要に書く)
		/// </summary>
		public static bool IsDentureRepair(int iCodeNumber) { return iCodeNumber == 4321; }

		/// <summary>
		/// 義歯の装着日のコメントを付ける行 (SmartPane が 157, 158 に日付のコメントを付ける)
		/// </summary>
		public static bool IsDateCommentTreatment(TreatmentRow tr) { return tr.Contain(157, 158); }

		/// <summary>
		/// 直接歯髄保護処置 (1136: 1 月以内の抜髄の差し替えと摘要の記載に使うコード)
		/// </summary>
		public static bool IsDirectCapping(int iCodeNumber) { return iCodeNumber == 1136; }

		/// <summary>
		/// 行のコメントを摘要の処置名の後ろに書く情報提供の項目 (グループ「診療情報提供」)
		/// </summary>
		public static bool IsCareInfomation(int iCodeNumber) { return IsTreatmentGroup(iCodeNumber, "診療情報提供"); }
		public static bool IsCareInfomation(TreatmentRow tr) { return AnyUnit(tr, IsCareInfomation); }

		public static bool IsOtherAreaComment(TreatmentRow tr)
		{
			// Passes the whole array of 他医撮影 codes, which is rebuilt from the master on every
			// call.
			return tr.Contain(GetXRayOtherAreaCommentCodeNumber());
		}

		/// <summary>
		/// 他医で撮影したエックス線写真の診断 (グループ「他医撮影」)。行のコメントに撮影日を持ち、電算レセプトでは
		/// 706 の後ろに撮影日のコメントを書く
		/// </summary>
		public static int[] GetXRayOtherAreaCommentCodeNumber()
		{
			// Scans the whole treatment list on each call. The result follows master list order
			// and is empty when no item has that group.
			System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
			foreach (TreatmentItem ti in MasterBase.Master.Treatment.GetList())
			{
				if (ti.GroupName == "他医撮影") list.Add(ti.CodeNumber);
			}
			return list.ToArray();
		}

		/// <summary>
		/// 摘要に書かない項目: 処置マスタで「請求明細書に記載しない」(TreatmentItem.IgnoreCheck) 項目
		/// </summary>
		public static bool IsRezeptPrintException(int iCodeNumber)
		{
			TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(iCodeNumber);
			// A code missing from the master gives false, so it is still written.
			return ti != null && ti.IgnoreCheck;
		}

		public static bool IsScaling(int iCodeNumber) { return IsTreatmentGroup(iCodeNumber, "スケーリング"); }

		/// <summary>
		/// 歯周病の検査 (基本検査・精密検査・混合歯列期検査と各 2 回目以降。Activity が歯数から作るコード)
		/// </summary>
		public static bool IsPExamine(int iCodeNumber)
		{
			// The basic exam is tested by group inline, while the other four have their own
			// helpers, because IsPExamineOnly needs to exclude the mixed-dentition pair by itself.
			return IsTreatmentGroup(iCodeNumber, "歯周基本検査") || IsComplexExamine(iCodeNumber) || IsReComplexExamine(iCodeNumber)
				|| IsMixedDentitionPeriod(iCodeNumber) || IsReMixedDentitionPeriod(iCodeNumber);
		}

		public static bool IsPExamine(TreatmentRow tr) { return AnyUnit(tr, IsPExamine); }

		/// <summary>
		/// 混合歯列期検査でない歯周病の検査の行
		/// </summary>
		public static bool IsPExamineOnly(TreatmentRow tr)
		{
			// Example: a row whose only unit is a 混合歯列期検査 code gives false, while a row holding
			// that code and a 歯周基本検査 unit gives true, since AnyUnit needs just one match.
			return AnyUnit(tr, delegate(int i) { return IsPExamine(i) && !IsMixedDentitionPeriod(i) && !IsReMixedDentitionPeriod(i); });
		}

		public static bool IsComplexExamine(int iCodeNumber) { return IsTreatmentGroup(iCodeNumber, "歯周精密検査"); }
		public static bool IsReComplexExamine(int iCodeNumber) { return IsTreatmentGroup(iCodeNumber, "歯周精密検査(2回目以降)"); }
		public static bool IsMixedDentitionPeriod(int iCodeNumber) { return IsTreatmentGroup(iCodeNumber, "混合歯列期検査"); }
		public static bool IsReMixedDentitionPeriod(int iCodeNumber) { return IsTreatmentGroup(iCodeNumber, "混合歯列期検査(2回目以降)"); }
		public static bool IsSPT(TreatmentRow tr) { return AnyUnit(tr, delegate(int i) { return IsTreatmentGroup(i, "SPT"); }); }
		public static bool IsPSpecialMedicine(TreatmentRow tr) { return AnyUnit(tr, delegate(int i) { return IsTreatmentGroup(i, "P特定薬剤"); }); }

		/// <summary>
		/// 診療日の行為マスタで P の行為 (前提条件または治療記述が歯周病のもの) の、取消されていない行
		/// </summary>
		public static bool IsPActivityTreatment(TreatmentRow tr, DiagnosisUnit di)
		{
			// Cancellation is tested first, so a cancelled row never looks up an activity master.
			// The master used is the one for the block's cure date.
			return !tr.IsCancellation && MasterBase.GetActivityMaster(di.CureDate).IsPActivity(di.ActivityName);
		}

		/// <summary>
		/// 診療ブロックの行為の前提条件 (歯周病検査、スケーリング、SRP、…)。P の行為でなければ None
		/// </summary>
		public static ActivityAssumption GetPTreatmentMethod(DiagnosisUnit di)
		{
			Activity am = MasterBase.GetActivityMaster(di.CureDate);
			ActivityPack ap = am.GetActivityPack(di.ActivityName);
			// Here IsPActivity is asked about the pack's Assumption, not the activity name; an
			// unknown activity name gives a null pack and then None.
			if (ap != null && am.IsPActivity(ap.Assumption))
			{
				return ap.Assumption;
			}
			return ActivityAssumption.None;
		}

		/// <summary>
		/// 行の P の処置の種類: 処置項目を持つ行 (コメントだけの行を除く) なら診療ブロックの行為の前提条件
		/// </summary>
		public static ActivityAssumption GetPTreatmentMethod(TreatmentRow tr, DiagnosisUnit di)
		{
			// Rows with no units, or with only comment units, return None before the block is
			// consulted, so comment lines never count as P treatments.
			if (tr.TreatmentUnitList.Count == 0 || IsComment(tr))
			{
				return ActivityAssumption.None;
			}
			return GetPTreatmentMethod(di);
		}

		/// <summary>
		/// 歯周外科手術の種類 (SurgicalOperations): 行為マスタの歯周外科手術の行為で、歯周外科手術の治療記述のうち
		/// 行の処置を持つものの順番 (1 から。P ペインのコンボの並びと同じ)。なければ 0
		/// </summary>
		public static int GetSurgicalOperationIndex(TreatmentRow tr)
		{
			// Walks the activity masters from last to first and returns the first hit. A master
			// without a surgical pack is skipped, and one whose descriptions hold no code of the
			// row falls through to the next earlier master.
			for (int iActivity = MasterBase.Activities.Count - 1; iActivity >= 0; iActivity--)
			{
				Activity am = MasterBase.Activities[iActivity];
				ActivityPack ap = am.GetPActivity(ActivityAssumption.PSurgicalOperation);
				if (ap == null) continue;
				int iIndex = 0;
				foreach (ActivityCureDescriptionItem aci in ap.CureDescription)
				{
					ActivityCureDescription acd = am.GetCureDescription(aci);
					if (acd == null || acd.Dependence != ActivityDependence.PSurgicalOperation) continue;
					// Only descriptions whose Dependence is PSurgicalOperation advance the index.
					// Example: descriptions X (another dependence), Y, Z, with Z holding the row's
					// code, give 2.
					iIndex++;
					foreach (int iCodeNumber in acd.Treatment)
					{
						if (tr.Contain(iCodeNumber)) return iIndex;
					}
				}
			}
			return (int)SurgicalOperations.None;
		}

		/// <summary>
		/// P の行為の見出し (行為マスタの表示名、例: 歯周外科手術)。行為がなければ ""
		/// </summary>
		public static string GetPTreamtmentString(ActivityAssumption aa)
		{
			// Reads the current activity master, not one chosen by a date.
			ActivityPack ap = MasterBase.CurrentActivityMaster.GetPActivity(aa);
			return ap != null ? ap.DisplayName : "";
		}

		/// <summary>
		/// 傷病名グループ "P" (歯周病)
		/// </summary>
		public static bool IsP(int iCodeNumber)
		{
			return MasterBase.Master.DiseaseGroup.GetDiseaseGroup("P").Contain(iCodeNumber);
		}

		/// <summary>
		/// 傷病名グループ "G" (歯肉炎)
		/// </summary>
		public static bool IsG(int iCodeNumber)
		{
			return MasterBase.Master.DiseaseGroup.GetDiseaseGroup("G").Contain(iCodeNumber);
		}

		/// <summary>
		/// True when the code is in either disease group, P or G.
		/// </summary>
		public static bool IsPeriodontalDisease(int iCodeNumber) { return IsP(iCodeNumber) || IsG(iCodeNumber); }

		/// <summary>
		/// 後期高齢者医療の保険者番号 (法別番号 39 の 8 桁)
		/// </summary>
		public static bool IsOldManInsurance(string strInsuranceNumber)
		{
			// Example: "39123456" is true, while "3912345" (seven characters), "06123456" and null
			// are false.
			return strInsuranceNumber != null && strInsuranceNumber.Length == 8 && strInsuranceNumber.StartsWith("39");
		}

		/// <summary>
		/// 国の公費負担医療の法別番号 (公費負担者番号の上 2 桁) と公費区分の名称
		/// </summary>
		private static readonly string[,] _PublicTypes = new string[,] {
			{ "10", "結核" }, { "11", "結核入院" }, { "12", "生保" }, { "13", "戦傷療養" }, { "14", "戦傷更生" },
			{ "15", "更生医療" }, { "16", "育成医療" }, { "17", "療育" }, { "18", "原爆認定" }, { "19", "原爆一般" },
			{ "20", "精神措置" }, { "21", "精神通院" }, { "22", "麻薬" }, { "23", "養育医療" }, { "24", "療養介護" },
			{ "25", "中国残留" }, { "27", "老人保健" }, { "28", "感染症" }, { "29", "新感染症" }, { "30", "医療観察" },
			{ "38", "肝炎" }, { "51", "特定疾患" }, { "52", "小児慢性" }, { "53", "児童福祉" }, { "54", "難病" },
			{ "66", "石綿" }, { "79", "障害児施設" } };

		/// <summary>
		/// 8 桁の公費負担者番号の法別番号から国の公費の公費区分。地方単独の公費などは ""
		/// </summary>
		public static string PublicTypeStrignFromPublicNumber(string strPublicNumber)
		{
			// Anything but exactly eight ASCII digits gives "" before the law number is read. For
			// example, "12123456" gives 生保, while "1212345A" and a law number missing from the
			// table give "".
			if (strPublicNumber == null || strPublicNumber.Length != 8)
				return "";
			foreach (char c in strPublicNumber)
			{
				if (c < '0' || c > '9')
					return "";
			}
			string strLaw = strPublicNumber.Substring(0, 2);
			for (int i = 0; i < _PublicTypes.GetLength(0); i++)
			{
				if (_PublicTypes[i, 0] == strLaw)
					return _PublicTypes[i, 1];
			}
			return "";
		}

		#endregion

		#region 薬剤・笑気

		// MedicineClassify.Internal .. OA の表示名 (MedicineItem のコンボと同じ順)
		private static readonly string[] _ClassifyStrings = new string[] { "", "内服", "頓服", "外用", "特定", "注射", "OAct", "歯科用薬剤", "歯周特定薬剤", "OA" };

		public static string ClassifyStringFromClassify(MedicineClassify mc)
		{
			// The enum's integer value is used as the index, so MedicineClassify must stay 0 to 9
			// in this order; a value outside that range throws.
			return _ClassifyStrings[(int)mc];
		}

		public static MedicineClassify ClassifyFromString(string str)
		{
			int i = Array.IndexOf(_ClassifyStrings, str);
			// An unknown string (-1) and the empty name at index 0 both return None.
			return i > 0 ? (MedicineClassify)i : MedicineClassify.None;
		}

		/// <summary>
		/// 空でない部分を空白一つで繋ぐ
		/// </summary>
		private static string JoinParts(params string[] parts)
		{
			// Example: ("A", "", null, "B") gives "A B"; when every part is empty the result is
			// "".
			string str = "";
			foreach (string s in parts)
			{
				if (string.IsNullOrEmpty(s))
					continue;
				str += (str == "" ? "" : " ") + s;
			}
			return str;
		}

		/// <summary>
		/// 数量と単位 ("3錠")。OA は数量を持たない (レセ電の IY レコードも数量を書かない)
		/// </summary>
		private static string BuildQuantityString(MedicineRecordBase mrb)
		{
			if (mrb.Classify == MedicineClassify.OA || mrb.Value == 0)
				return "";
			// "0.###" drops trailing zeros: value 2.5 with unit g gives "2.5g", and 3 with 錠 gives
			// "3錠".
			return mrb.Value.ToString("0.###") + mrb.Unit;
		}

		/// <summary>
		/// 日数・回数: 内服は "5日分"、頓服は "3回分"、ほかは 2 以上のとき "×2"
		/// </summary>
		private static string BuildMultipleString(MedicineRecordBase mrb)
		{
			// Internal and once-only medicines always show their count, so one day is "1日分". Other
			// kinds show nothing for 1 and "×3" for 3.
			switch (mrb.Classify)
			{
				case MedicineClassify.Internal:
					return mrb.Multiple.ToString() + "日分";
				case MedicineClassify.Once:
					return mrb.Multiple.ToString() + "回分";
			}
			return mrb.Multiple > 1 ? "×" + mrb.Multiple.ToString() : "";
		}

		/// <summary>
		/// 点数欄の表示: 1 回 (1 日) 分の点数と回数 ("7×5")。0 点は空
		/// </summary>
		private static string BuildScoreString(int iScore, int iMultiple)
		{
			if (iScore == 0)
				return "";
			// Example: (7, 5) gives "7×5", (7, 1) gives "7", and (0, 5) gives "".
			return iMultiple > 1 ? iScore.ToString() + "×" + iMultiple.ToString() : iScore.ToString();
		}

		/// <summary>
		/// 薬価の合計 (円) からの点数。MedicineRecordBase.GetScore と同じ区分ごとの規則:
		/// 特定薬剤・歯周特定薬剤・OAct は 40 円を超えた分を 10 円ごとに 1 点、OA は 0 点、
		/// ほかは 15 円以下 1 点、超えた分は 10 円ごとに 1 点を加える。
		/// </summary>
		private static int ScoreFromPrice(MedicineClassify mc, float fYen)
		{
			switch (mc)
			{
				case MedicineClassify.Special:
				case MedicineClassify.Perio:
				case MedicineClassify.OAct:
					// Example: 55 yen gives ceil((55 - 40) / 10) = 2 points, and 40 yen or less
					// gives 0.
					return (int)Math.Ceiling((Math.Max(0, fYen - 40) / 10));
				case MedicineClassify.OA:
				case MedicineClassify.None:
					return 0;
			}
			// Example: 15 yen gives ceil(0 + 1) = 1, 25 yen gives 2, and 26 yen gives ceil(1.1 +
			// 1) = 3.
			return (int)Math.Ceiling((Math.Max(0, fYen - 15) / 10) + 1);
		}

		/// <summary>
		/// 処方せん・薬剤情報の一行: 薬剤名、数量、日数 ("ロキソニン錠60mg 3錠 5日分")。用法は別の行に印刷される。
		/// </summary>
		public static string BuildMedicineString(DateTime dt, MedicineRecordBase mrb)
		{
			return JoinParts(mrb.Text, BuildQuantityString(mrb), BuildMultipleString(mrb));
		}

		/// <summary>
		/// カルテ・明細書の一行と点数。bTreatmentSpace が false (院外処方、処置の点数がない OAct) なら点数は付けない。
		/// bComment で用法 (Comment) も入れる。iScore は回数を掛けた点数、strScore は点数欄の表示 ("7×5")。
		/// </summary>
		public static string BuildMedicineString(DateTime dt, MedicineRecordBase mrb, bool bTreatmentSpace, bool bComment, out int iScore, out string strScore)
		{
			// When bTreatmentSpace is false the outputs stay 0 and "". Otherwise a 7-point unit
			// over 5 days gives iScore 35 and strScore "7×5".
			iScore = 0;
			strScore = "";
			if (bTreatmentSpace)
			{
				int iUnit = mrb.GetScore(dt);
				iScore = iUnit * mrb.Multiple;
				strScore = BuildScoreString(iUnit, mrb.Multiple);
			}
			// The usage comment goes between the quantity and the days or count, and JoinParts
			// drops it when it is empty.
			return JoinParts(mrb.Text, BuildQuantityString(mrb), bComment ? mrb.Comment : "", BuildMultipleString(mrb));
		}

		/// <summary>
		/// 複数の薬剤を一つの調剤として: 薬価の合計から先頭の薬剤の区分の規則で 1 日 (1 回) 分の点数を出す。
		/// 日数は最後の薬剤の回数 (レセ電では最後の IY レコードが合算の点数と回数を持つ)。
		/// </summary>
		private static int CalcMixedDrugUnit(DateTime dt, MedicineRecordBaseCollection mrbs, out int iMultiple)
		{
			iMultiple = 0;
			if (mrbs.Count == 0)
				return 0;
			float fYen = 0;
			// Example: two internal drugs at 10 yen × 1 and 4 yen × 2 make 18 yen, so ceil((18 -
			// 15) / 10 + 1) = 2 points a day. For OAct, BaseScore is added to the yen sum before
			// scoring.
			foreach (MedicineRecordBase mrb in mrbs)
			{
				fYen += mrb.GetPrice(dt) * mrb.Value;
				if (mrb.Classify == MedicineClassify.OAct)
					fYen += mrb.BaseScore;
			}
			// The rule comes from the first drug's kind and the day count from the last drug, so
			// mixing kinds scores everything by the first. An empty collection returned 0 with a
			// count of 0 above.
			iMultiple = mrbs[mrbs.Count - 1].Multiple;
			return ScoreFromPrice(mrbs[0].Classify, fYen);
		}

		/// <summary>
		/// 調剤した薬剤の点数 (日数を掛けたもの)。str は点数欄の表示 ("7×5")。
		/// </summary>
		public static int CalcMixedDrug(DateTime dt, MedicineRecordBaseCollection mrbs, out string str)
		{
			int iMultiple;
			int iUnit = CalcMixedDrugUnit(dt, mrbs, out iMultiple);
			// Example: 2 points a day over 5 days gives 10 and "2×5".
			str = BuildScoreString(iUnit, iMultiple);
			return iUnit * iMultiple;
		}

		/// <summary>
		/// 調剤した薬剤の 1 日 (1 回) 分の点数。レセ電の IY レコードが回数と並べて書く。
		/// </summary>
		public static int CalcMixedDrug(DateTime dt, MedicineRecordBaseCollection mrbs)
		{
			int iMultiple;
			return CalcMixedDrugUnit(dt, mrbs, out iMultiple);
		}

		/// <summary>
		/// 調剤した薬剤を一行に一剤ずつ (dyRow の高さで) 書き、右の括弧の後に点数 ("7×5") を書く。
		/// 印刷で文字が行より高いときは行に合わせて縮める。Paginate では書かずに大きさだけを返す。
		/// strScore は点数欄の表示、iLines は使った行数。
		/// </summary>
		public static SizeF RenderMixedDrug(Graphics g, RectangleF rect, MedicineRecordBaseCollection mrbs, float dyRow, Font font, Pen pen, Brush brush,
			KarteRenderType krt, DateTime dt, out string strScore, out int iLines)
		{
			CalcMixedDrug(dt, mrbs, out strScore);
			iLines = mrbs.Count;

			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
			sf.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.MeasureTrailingSpaces;
			sf.Alignment = StringAlignment.Near;
			sf.LineAlignment = StringAlignment.Center;

			Font fontRow = font;
			if (IsPrintKarte(krt))
			{
				// Only printing shrinks the font, and only when a row has a positive height.
				// Example: rows 4 high and a "W" 5 high give a font at 80% of the size. The screen
				// keeps the font as given.
				float dyFont = g.MeasureString("W", font, PointF.Empty, sf).Height;
				if (dyFont > dyRow && dyRow > 0)
					fontRow = new Font(font.FontFamily, font.Size * dyRow / dyFont, font.Style, font.Unit);
			}

			string[] rgstr = new string[mrbs.Count];
			float dxText = 0;
			for (int i = 0; i < mrbs.Count; i++)
			{
				rgstr[i] = JoinParts(mrbs[i].Text, BuildQuantityString(mrbs[i]));
				// dxText is the widest drug line, so the bracket clears every line.
				dxText = Math.Max(dxText, g.MeasureString(rgstr[i], fontRow, PointF.Empty, sf).Width);
			}
			// The brace is as wide as a letter, with the same gap before it.
			float dxBrace = g.MeasureString("W", fontRow, PointF.Empty, sf).Width;
			SizeF szScore = g.MeasureString(strScore, fontRow, PointF.Empty, sf);
			float dyAll = dyRow * mrbs.Count;
			// Width: the text, two letter widths for the gap and bracket, then the score. Height:
			// one row per drug.
			SizeF szAll = new SizeF(dxText + dxBrace * 2 + szScore.Width, dyAll);

			// Paginate and an empty list draw nothing but still return the measured size.
			if (!IsPaginate(krt) && mrbs.Count > 0)
			{
				for (int i = 0; i < rgstr.Length; i++)
				{
					g.DrawString(rgstr[i], fontRow, brush, new RectangleF(rect.X, rect.Y + i * dyRow, dxText, dyRow), sf);
				}
				// The bracket's open ends sit half a letter past the text and its spine half a
				// letter further on. The middle tick reaches 1.5 letters and the score starts at
				// 2, as in szAll. The top and bottom are inset by 15% of a row.
				float x0 = rect.X + dxText + dxBrace / 2;
				float x1 = x0 + dxBrace / 2;
				float yTop = rect.Y + dyRow * 0.15f;
				float yBottom = rect.Y + dyAll - dyRow * 0.15f;
				float yMiddle = rect.Y + dyAll / 2;
				g.DrawLine(pen, x0, yTop, x1, yTop);
				g.DrawLine(pen, x1, yTop, x1, yBottom);
				g.DrawLine(pen, x0, yBottom, x1, yBottom);
				g.DrawLine(pen, x1, yMiddle, x1 + dxBrace / 2, yMiddle);
				g.DrawString(strScore, fontRow, brush, new RectangleF(rect.X + dxText + dxBrace * 2, rect.Y, szScore.Width, dyAll), sf);
			}

			// Only a font made here is disposed; the caller's font is left alone.
			if (fontRow != font)
				fontRow.Dispose();
			sf.Dispose();
			return szAll;
		}

		/// <summary>
		/// MedicineItem の入力欄: 薬剤名、数量と単位、日数 (回数)。数量の欄、日数の欄の順に置く
		/// (MedicineItem.SetMedicineRecordBase がこの順で値を入れる)。入力で mrb を書き換えて eh を呼ぶ (sender は入力した TextBox)。
		/// bReadOnly なら入力できない。
		/// </summary>
		public static void BuildMedicineControl(MedicineRecordBase mrb, Panel pa, bool bReadOnly, EventHandler eh)
		{
			pa.SuspendLayout();
			pa.Controls.Clear();
			// The controls take the panel's current client size, so the panel must be sized before
			// this call.
			int dy = pa.ClientSize.Height;
			int x = pa.ClientSize.Width;

			string strMultipleUnit;
			switch (mrb.Classify)
			{
				case MedicineClassify.Internal:
					strMultipleUnit = "日分";
					break;
				case MedicineClassify.Once:
					strMultipleUnit = "回分";
					break;
				default:
					strMultipleUnit = "回";
					break;
			}

			Label laMultiple = NewMedicineLabel(strMultipleUnit, dy);
			TextBox tbMultiple = NewMedicineTextBox(mrb.Multiple.ToString(), dy, bReadOnly);
			Label laUnit = NewMedicineLabel(mrb.Unit, dy);
			TextBox tbValue = NewMedicineTextBox(mrb.Value.ToString("0.###"), dy, bReadOnly);

			// Right to left: "日分", its box, the unit, the quantity box; the name takes the rest.
			Control[] rgc = new Control[] { laMultiple, tbMultiple, laUnit, tbValue };
			// Example: on a 300-wide panel with widths 20, 44, 16 and 44, the lefts come out as
			// 280, 236, 220 and 176, and the name label gets the first 176.
			foreach (Control c in rgc)
			{
				x -= c.Width;
				c.Left = x;
			}
			Label laName = NewMedicineLabel(mrb.Text, dy);
			laName.AutoSize = false;
			laName.AutoEllipsis = true;
			laName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			laName.SetBounds(0, 0, Math.Max(0, x), dy);

			// Text that does not parse, such as an empty box, leaves mrb unchanged and does not
			// call eh, so mrb keeps the last value that parsed.
			tbValue.TextChanged += delegate(object sender, EventArgs e)
			{
				float f;
				if (float.TryParse(tbValue.Text, out f))
				{
					mrb.Value = f;
					if (eh != null)
						eh(sender, e);
				}
			};
			tbMultiple.TextChanged += delegate(object sender, EventArgs e)
			{
				int i;
				if (int.TryParse(tbMultiple.Text, out i))
				{
					mrb.Multiple = i;
					if (eh != null)
						eh(sender, e);
				}
			};

			pa.Controls.Add(laName);
			pa.Controls.Add(tbValue);
			pa.Controls.Add(laUnit);
			pa.Controls.Add(tbMultiple);
			pa.Controls.Add(laMultiple);
			pa.ResumeLayout(false);
		}

		private static Label NewMedicineLabel(string str, int dy)
		{
			Label la = new Label();
			la.Text = str;
			la.TextAlign = ContentAlignment.MiddleLeft;
			la.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			// Each label is as wide as its measured text plus 2 pixels and as tall as the row.
			la.SetBounds(0, 0, TextRenderer.MeasureText(str, la.Font).Width + 2, dy);
			return la;
		}

		private static TextBox NewMedicineTextBox(string str, int dy, bool bReadOnly)
		{
			TextBox tb = new TextBox();
			tb.Text = str;
			tb.Width = 44;
			// The box is centred vertically in the row; a row shorter than the box puts it at the
			// top.
			tb.Top = Math.Max(0, (dy - tb.Height) / 2);
			tb.TextAlign = HorizontalAlignment.Right;
			tb.ReadOnly = bReadOnly;
			tb.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			return tb;
		}

		/// <summary>
		/// 処方せん (bPrescription) または薬剤情報提供文書を、交付日などを MedicineDocumentForm で確かめてから
		/// プレビューまたは印刷する。前回の mdd があればその値から始める。使った値を返し、取り消しなら null。
		/// </summary>
		public static MedicineDocumentData PrintMedicineDocument(Karte karte, DateTime dt, MedicineDocumentData mdd, MedicineRecordBaseCollection mrbs, bool bPrescription)
		{
			MedicineDocumentData mddNew;
			if (mdd != null)
			{
				mddNew = new MedicineDocumentData(mdd);
			}
			else
			{
				// With no earlier data, the print date is dt's day and the dentist comes from the
				// patient's profile for dt, falling back to the receipt office info's dentist when
				// the profile has none.
				mddNew = new MedicineDocumentData();
				mddNew.PrintDate = dt.Date;
				mddNew.Dentist = karte.Profiles.GetProfile(dt).GetProfileItemString("Dentist");
				if (mddNew.Dentist == "")
					mddNew.Dentist = Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Receipt).Dentist;
			}

			MedicineDocumentForm mdf = new MedicineDocumentForm(mddNew, bPrescription);
			if (DialogResult.OK != mdf.ShowDialog())
				return null;
			mddNew = mdf.Data;

			Global.FireEvent();
			System.Drawing.Printing.PrintDocument pd = mdf.GetPrintDocument();
			// The preview flag and the print document both come from the dialog. The prescription
			// also gets the validity date and the generic setting; the information sheet gets the
			// patient's name as of dt.
			if (bPrescription)
			{
				PrintPrescription pp = new PrintPrescription();
				pp.PrintDate = mddNew.PrintDate;
				pp.ValidDate = mddNew.ValidDate;
				pp.Dentist = mddNew.Dentist;
				pp.Comment = mddNew.Comment;
				pp.AllowGeneric = mddNew.AllowGeneric;
				pp.Execute(mdf.Preview, dt, mrbs, karte, pd);
			}
			else
			{
				PrintMedicineInfomation pmi = new PrintMedicineInfomation();
				pmi.PrintDate = mddNew.PrintDate;
				pmi.Dentist = mddNew.Dentist;
				pmi.Comment = mddNew.Comment;
				pmi.Execute(dt, mdf.Preview, karte.Profiles.GetProfileItemString("Name", dt), mrbs, pd);
			}
			return mddNew;
		}

		private const float NitrousOxideGramPerLiter = 1.965f;	// 亜酸化窒素 1 L の重さ (g)
		private const float OxygenCorrection = 1.3f;			// 酸素の補正率

		/// <summary>
		/// 笑気吸入鎮静の一行と点数 (亜酸化窒素の薬剤料と酸素の点数の和)
		/// </summary>
		public static string BuildGasString(LaughingGas lg, KarteRenderType krt, out int iScore)
		{
			float fGas, fSevoHalane, fEther, fDesflurane, fEsflurane;
			int iTotalAmount, iInducePrice;
			// Only the score is used here; the line shows the settings, not the computed amounts.
			CalcLaughingGas(new PrintLaughingGas(lg), out fGas, out fSevoHalane, out fEther, out fDesflurane, out fEsflurane, out iTotalAmount, out iInducePrice);
			iScore = iTotalAmount + iInducePrice;
			// "0.#" keeps at most one decimal: density 30 gives "30%", and a flow of 6.5 gives
			// "6.5L/分".
			string str = "笑気吸入鎮静 " + lg.Density.ToString("0.#") + "% " + lg.LiterPerMinute.ToString("0.#") + "L/分 " + lg.Duration.ToString("0.#") + "分";
			if (lg.OxygenInhalation)
				str += " 酸素吸入";
			return str;
		}

		/// <summary>
		/// 笑気の使用量と点数 (plg.Multiple 回分)。流量 × 時間が全体の量 fGas (L)、その濃度分が亜酸化窒素 fSevoHalane (L;
		/// IY レコードは 1.965 を掛けて g にする)、残りが酸素 fDesflurane (L)。表にはエーテル類がないので fEther と fEsflurane は 0。
		/// iTotalAmount は亜酸化窒素の薬剤料 (NitrogenPrice 円/g、15 円以下 1 点、超えた分は 10 円ごとに 1 点)、
		/// iInducePrice は酸素の点数 (OxygenPrice 円/L × 補正率 1.3 ÷ 10、四捨五入)。
		/// </summary>
		public static void CalcLaughingGas(PrintLaughingGas plg, out float fGas, out float fSevoHalane, out float fEther, out float fDesflurane, out float fEsflurane,
			out int iTotalAmount, out int iInducePrice)
		{
			// Example: 6 L/min for 10 minutes, once, gives 60 L. At density 30 that is 18 L of
			// nitrous oxide and 42 L of oxygen.
			fGas = plg.LiterPerMinute * plg.Duration * plg.Multiple;
			fSevoHalane = fGas * plg.Density / 100f;
			fDesflurane = fGas - fSevoHalane;
			fEther = 0;
			fEsflurane = 0;
			// With no gas the drug score is 0, not the 1-point minimum ScoreFromPrice would give.
			// Example: 18 L × 1.965 × 3 yen makes 106.11 yen, so ceil(9.111 + 1) = 11 points.
			iTotalAmount = fGas > 0 ? ScoreFromPrice(MedicineClassify.Internal, fSevoHalane * NitrousOxideGramPerLiter * plg.NitrogenPrice) : 0;
			// AwayFromZero rounds 2.5 up to 3. Example: 42 L × 0.5 yen × 1.3 / 10 = 2.73, which
			// gives 3.
			iInducePrice = (int)Math.Round(fDesflurane * plg.OxygenPrice * OxygenCorrection / 10, MidpointRounding.AwayFromZero);
		}

		#endregion

		#region 領収書・明細書

		/// <summary>
		/// 領収証・明細書の区分 (TreatmentItem.ReceiptGroup の選択肢、厚生労働省の歯科の領収証の項目順)。
		/// CollectReceiptDetails は投薬を "投薬"、注射を "注射"、笑気と OAct を "麻酔" に集める。
		/// </summary>
		public static readonly string[] ReceiptGroups = new string[] { "初・再診料", "医学管理等", "在宅医療", "検査", "画像診断", "投薬", "注射",
			"リハビリテーション", "処置", "手術", "麻酔", "放射線治療", "歯冠修復及び欠損補綴", "歯科矯正", "病理診断", "その他" };

		/// <summary>
		/// B5 明細書に載せる区分とその順。どの処置も GetReceiptName でこのどれかになる。
		/// </summary>
		public static readonly string[] SimpleReceiptGroups = ReceiptGroups;

		/// <summary>
		/// 処置の区分。区分が空か知らない名前なら "その他" (領収証の合計が処置の合計と合うように)。
		/// </summary>
		public static string GetReceiptName(string strReceiptGroup)
		{
			// Example: "処置" stays "処置", while "" or an unlisted name becomes "その他", the last
			// entry.
			return GetReceiptGroupIndex(strReceiptGroup) >= 0 ? strReceiptGroup : ReceiptGroups[ReceiptGroups.Length - 1];
		}

		public static int GetReceiptGroupIndex(string strGroup)
		{
			return Array.IndexOf(ReceiptGroups, strGroup);
		}

		/// <summary>
		/// 点数を集める。Simple: 区分 strKey ごとの点数の和 (int)。Complex: 名称 strKey の明細行。Quick と Rezept は集めない。
		/// </summary>
		public static void CollectReceiptDetails(CalculateMode cm, Hashtable ht, string strKey, int iScore)
		{
			if (ht == null)
				return;
			switch (cm)
			{
				case CalculateMode.Simple:
					// The table holds boxed ints per group, and a missing key counts as 0. Adding
					// 30 and then 12 under "処置" leaves 42.
					object o = ht[strKey];
					ht[strKey] = (o == null ? 0 : (int)o) + iScore;
					break;
				case CalculateMode.Complex:
					// The key is both the detail's name and, through GetReceiptName, its group, so
					// a key that is not itself a group name lands in "その他".
					ReceiptDetailItem rdi = new ReceiptDetailItem();
					rdi.Text = strKey;
					rdi.Score = iScore;
					rdi.Multiple = 1;
					rdi.Group = GetReceiptName(strKey);
					CollectReceiptDetails(cm, ht, strKey, rdi);
					break;
			}
		}

		/// <summary>
		/// 明細行を集める。Complex: 同じ名称・点数・区分の行は回数を足して一行にする (同じ名称で点数の違う行は別の行)。
		/// Simple: 行の点数 × 回数を区分ごとに足す。
		/// </summary>
		public static void CollectReceiptDetails(CalculateMode cm, Hashtable ht, string strKey, ReceiptDetailItem rdi)
		{
			if (ht == null)
				return;
			switch (cm)
			{
				case CalculateMode.Simple:
					// Goes through the int overload with the line's score times its count, keyed
					// by the line's group, so Simple totals are per group whatever strKey is.
					CollectReceiptDetails(cm, ht, rdi.Group, rdi.Score * rdi.Multiple);
					break;
				case CalculateMode.Complex:
					// Example: "A" at 10 points twice ends with Multiple 2 in slot "A". Then "A"
					// at 12 goes to slot "A\t<group>\t12", so both lines survive. The first item
					// stored in a slot is the caller's object, and later merges raise its
					// Multiple.
					string strSlot = strKey;
					ReceiptDetailItem rdiOld = ht[strSlot] as ReceiptDetailItem;
					if (rdiOld != null && (rdiOld.Score != rdi.Score || rdiOld.Group != rdi.Group))
					{
						strSlot = strKey + "\t" + rdi.Group + "\t" + rdi.Score.ToString();
						rdiOld = ht[strSlot] as ReceiptDetailItem;
					}
					if (rdiOld != null)
						rdiOld.Multiple += rdi.Multiple;
					else
						ht[strSlot] = rdi;
					break;
			}
		}

		/// <summary>
		/// はがき (sequence 10) または A5 (sequence 9) の領収証。領収証のオフセット (OffsetType.Receipt) で
		/// オーバーレイを印刷するか、印字位置をずらす (mm)。データの番号は B5 明細書 (AccountForm) と同じものに加えて、
		/// 101 から ReceiptGroups の順に区分ごとの点数 (RenderAmount)、121-123 自費のメモ、124-126 物販のメモ、
		/// 131 調整金の名目、132 調整金、251 から医療機関 (PrintOfficeInformation)。
		/// </summary>
		public static void PrintSmallReceipt(PrintFormCompanion pfc, Graphics g, Karte karte, DateRange dr, DailyUnit du, CureUnit cu, AccountInfo ai,
			int iLastOutstandingFee, DateTime dtPrint)
		{
			// Overlay mode draws the form image. Otherwise the page is shifted by the offset, and
			// every later RenderData call on g on this page is shifted with it.
			OffsetItem oi = Global.Setting.OffsetList.GetOffsetItem(OffsetType.Receipt);
			if (oi.Overlay)
				pfc.RenderOverlay(g);
			else
				g.TranslateTransform(oi.X, oi.Y);

			Hashtable ht = new Hashtable();
			int iScore;
			int iInsuranceFee;
			// A range totals every visit in it; a single day uses just this visit. Simple mode
			// fills ht with points per receipt group.
			if (dr.IsRange)
				karte.GetFee(dr, CalculateMode.Simple, ht, out iScore, out iInsuranceFee);
			else
				karte.GetFee(du, cu, CalculateMode.Simple, ht, out iScore, out iInsuranceFee);

			pfc.Data.RenderData(g, 11, karte.PatientCodeNumber);
			pfc.Data.RenderData(g, 12, karte.Profiles.GetProfileItemString("Name", du.CureDate));
			string strTerm;
			if (!dr.IsRange)
				strTerm = Util.DateStringFromObject(du.CureDate, "D") + "分";
			else
				strTerm = Util.DateStringFromObject(dr.Start, "D") + "～" + Util.DateStringFromObject(dr.End, "D") + string.Format("({0}日分)", karte.GetDays(dr));
			pfc.Data.RenderData(g, 21, strTerm);
			pfc.Data.RenderData(g, 32, Util.DateStringFromObject(dtPrint, "D"));
			// Name, burden and family type are read from the profile on du's date, even when a
			// range is printed. BurdenRate / 10 is integer division: 30 gives "3割".
			BurdenData burden = karte.Profiles.GetProfile(du.CureDate).BurdenData;
			pfc.Data.RenderData(g, 34, (burden.BurdenRate / 10) + "割");
			pfc.Data.RenderData(g, 35, karte.Profiles.GetProfileItemString("FamilyType", du.CureDate));

			// Groups with no points stay blank rather than showing 0. Group i goes to shape 101 +
			// i, so 処置 (index 8) lands on 109.
			for (int i = 0; i < ReceiptGroups.Length; i++)
			{
				object o = ht[ReceiptGroups[i]];
				if (o != null)
					RenderAmount(pfc, g, 101 + i, (int)o);
			}
			// The total goes through RenderAmount, so like the group lines it follows the
			// PrintScore setting.
			RenderAmount(pfc, g, 241, iScore);

			int iOwnExpense;
			int iGoods;
			int iTotal;
			// For a range, CalcBetween recomputes the total, own expense and goods over every
			// visit. For a single day the account is taken as entered, with the previous
			// outstanding fee passed to GetTotal.
			if (dr.IsRange)
			{
				int iFee;
				CalcBetween(karte, dr, out iFee, out iTotal, out iOwnExpense, out iGoods);
			}
			else
			{
				iOwnExpense = ai.OwnExpenseFee;
				iGoods = ai.GoodsPrice;
				iTotal = ai.GetTotal(iLastOutstandingFee);
			}
			// Money fields are yen as given, while the grand total is drawn right-aligned with a 円
			// suffix.
			RenderMoney(pfc, g, 243, iInsuranceFee);
			RenderMoney(pfc, g, 246, iOwnExpense);
			RenderMoney(pfc, g, 247, iGoods);
			RenderMoney(pfc, g, 244, iLastOutstandingFee);
			RenderMoney(pfc, g, 245, ai.OutstandingFee);
			pfc.Data.RenderShapeData(g, 248, iTotal.ToString("#,##0") + " 円", 150, false, StringAlignment.Far, StringAlignment.Center);

			string[] rgstrMemo = new string[] { ai.OwnExpenseMemo1, ai.OwnExpenseMemo2, ai.OwnExpenseMemo3, ai.GoodsMemo1, ai.GoodsMemo2, ai.GoodsMemo3 };
			for (int i = 0; i < rgstrMemo.Length; i++)
			{
				pfc.Data.RenderData(g, 121 + i, rgstrMemo[i], 0, StringAlignment.Near);
			}
			// The adjustment name and amount print only when the amount is nonzero.
			if (ai.AdjustmentFee != 0)
			{
				pfc.Data.RenderData(g, 131, ai.AdjustmentFeeComment, 0, StringAlignment.Near);
				RenderMoney(pfc, g, 132, ai.AdjustmentFee);
			}

			// The office block takes shape IDs 251 to 255.
			PrintOfficeInformation(pfc, g, dtPrint, 251);
		}

		/// <summary>
		/// 医療機関の欄: iShapeID から住所、名称、電話、担当医 (なければ開設者)、医療機関コード (dt のライセンス)。
		/// 領収証用の医療機関情報に名称がなければ医療機関 (Default) のものを使う。
		/// </summary>
		public static void PrintOfficeInformation(PrintFormCompanion pfc, Graphics g, DateTime dt, int iShapeID)
		{
			OfficeInfo oi = Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Receipt);
			// A receipt office entry without a name is replaced as a whole by the default entry,
			// not field by field.
			if (oi.Name == "")
				oi = Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Default);
			string strAddress = oi.Address;
			if (oi.ZipCode != "")
				strAddress = "〒" + oi.ZipCode + " " + strAddress;
			// Example with iShapeID 251: address at 251, name 252, phone 253, dentist or owner
			// 254, code 255. The 〒 prefix appears only when a zip code is set.
			pfc.Data.RenderData(g, iShapeID, strAddress, 0, StringAlignment.Near);
			pfc.Data.RenderData(g, iShapeID + 1, oi.Name, 0, StringAlignment.Near);
			pfc.Data.RenderData(g, iShapeID + 2, oi.Phone, 0, StringAlignment.Near);
			pfc.Data.RenderData(g, iShapeID + 3, oi.Dentist != "" ? oi.Dentist : oi.Owner, 0, StringAlignment.Near);
			pfc.Data.RenderData(g, iShapeID + 4, EagleLicense.GetID(dt).Trim(), 0, StringAlignment.Near);
		}

		/// <summary>
		/// 点数の欄。Clinic.PrintScore なら点数のまま、でなければ金額 (1 点 10 円) で書く
		/// (見出しの "保険点数" / "保険金額" は AccountForm が同じ設定で選ぶ)。
		/// </summary>
		public static void RenderAmount(PrintFormCompanion pfc, Graphics g, int iShapeID, int iPoints)
		{
			// Example: 123 points print as "123" with PrintScore set, and as "1,230" otherwise.
			RenderNumber(pfc, g, iShapeID, Global.Setting.Clinic.PrintScore ? iPoints : iPoints * 10);
		}

		/// <summary>
		/// 金額の欄 (円)
		/// </summary>
		public static void RenderMoney(PrintFormCompanion pfc, Graphics g, int iShapeID, int iYen)
		{
			RenderNumber(pfc, g, iShapeID, iYen);
		}

		/// <summary>
		/// 桁区切りの数字を欄の右に寄せて書く
		/// </summary>
		private static void RenderNumber(PrintFormCompanion pfc, Graphics g, int iShapeID, int i)
		{
			// "#,##0" keeps a lone zero as "0".
			pfc.Data.RenderData(g, iShapeID, i.ToString("#,##0"), 0, StringAlignment.Far);
		}

		/// <summary>
		/// 期間の合計: iFee 点数、iTotal 請求額 (窓口負担 + 自費 + 物販 + 調整金 + 前回の未収金 - 今回の未収金)、
		/// iOwnExpense 自費、iGoods 物販。窓口負担は保険の計算をし直し、ほかは会計 (AccountInfo) の値。
		/// </summary>
		public static void CalcBetween(Karte karte, DateRange dr, out int iFee, out int iTotal, out int iOwnExpense, out int iGoods)
		{
			iFee = 0;
			iTotal = 0;
			iOwnExpense = 0;
			iGoods = 0;
			// Visits outside dr are skipped; each cure unit inside is priced again in Quick mode,
			// which collects no details.
			foreach (DailyUnit du in karte.Rows)
			{
				if (!dr.InRange(du.CureDate))
					continue;
				foreach (CureUnit cu in du.CureUnitList)
				{
					int iScore;
					int iAmount;
					karte.GetFee(du, cu, CalculateMode.Quick, null, out iScore, out iAmount);
					iFee += iScore;
					AccountInfo ai = cu.GetAccountInfo();
					// A visit without an account adds only its recomputed insurance fee to the
					// total.
					if (ai == null)
					{
						iTotal += iAmount;
						continue;
					}
					AccountInfo aiPrev = karte.GetPrevAccountInfo(cu);
					// A new AccountInfo built from the stored one takes the recomputed fee, and
					// GetTotal adds the previous account's outstanding fee (0 when there is none).
					// That way each visit's carry-over is counted once.
					AccountInfo aiNow = new AccountInfo(ai);
					aiNow.InsuranceFee = iAmount;
					iTotal += aiNow.GetTotal(aiPrev == null ? 0 : aiPrev.OutstandingFee);
					iOwnExpense += ai.OwnExpenseFee;
					iGoods += ai.GoodsPrice;
				}
			}
		}

		#endregion

		#region カルテ描画

		/// <summary>
		/// Every mode except Render counts as printing, so Paginate is a print mode that only
		/// measures.
		/// </summary>
		public static bool IsPrintKarte(KarteRenderType krt) { return krt != KarteRenderType.Render; }
		public static bool IsPaginate(KarteRenderType krt) { return krt == KarteRenderType.Paginate; }

		/// <summary>
		/// 文字を測る書式: 折り返さず、末尾の空白も幅に入れる
		/// </summary>
		private static StringFormat GetMeasureFormat(StringFormat sf)
		{
			// Works on a new StringFormat built from sf, so the caller's format keeps its own
			// settings; the caller disposes the result.
			StringFormat sfMeasure = new StringFormat(sf);
			sfMeasure.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.MeasureTrailingSpaces;
			sfMeasure.Alignment = StringAlignment.Near;
			return sfMeasure;
		}

		/// <summary>
		/// 歯式の大きさ。印刷は Paginate で測る (書かない)。画面の Render は測るだけの呼び方がないので、
		/// 同じ単位の使い捨ての描画面に書いて測る。
		/// </summary>
		private static SizeF MeasureTeeth(Graphics g, RenderRegion rr, ToothCollection ts, Brush brush, Pen pen, float dy, KarteRenderType krt)
		{
			// Printing measures by rendering in Paginate mode into a box 10000 wide and dy high.
			if (IsPrintKarte(krt))
				return rr.Render(g, ts, brush, pen, new RectangleF(0, 0, 10000, dy), KarteRenderType.Paginate);
			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics gMeasure = Graphics.FromImage(bmp))
			{
				// The screen has no measure-only call, so a 1×1 bitmap given g's unit and scale is
				// drawn into and then thrown away, which keeps the size in g's units.
				gMeasure.PageUnit = g.PageUnit;
				gMeasure.PageScale = g.PageScale;
				return rr.Render(gMeasure, ts, brush, pen, new RectangleF(0, 0, 10000, dy), krt);
			}
		}

		/// <summary>
		/// str の先頭から幅 dxFree に収まる文字数
		/// </summary>
		private static int FitLength(Graphics g, string str, Font font, StringFormat sfMeasure, float dxFree)
		{
			int iLow = 0;
			int iHigh = str.Length;
			while (iLow < iHigh)
			{
				// Rounding the midpoint up keeps the loop moving when iLow + 1 equals iHigh.
				// Example: "ABCDE" with three letters fitting tries 3 (fits, low 3), then 4
				// (fails, high 3), and returns 3. It returns 0 when not even one letter fits.
				int iMid = (iLow + iHigh + 1) / 2;
				if (g.MeasureString(str.Substring(0, iMid), font, PointF.Empty, sfMeasure).Width <= dxFree)
					iLow = iMid;
				else
					iHigh = iMid - 1;
			}
			return iLow;
		}

		/// <summary>
		/// コメントを行 (CommentLine) に割り付けて alOutLines に加える。n 番目の☆は kc.Sites[n] の歯式 (CommentRun.Site) になり、
		/// 部位のない☆と文字は CommentRun.Text になる。1 行目の幅は dxFirstLine、2 行目からは dxWidth。改行でも行を変える。
		/// 返す大きさは一番長い行の幅と、行の高さに行間 fLineGap を挟んだ和。
		/// </summary>
		public static SizeF FormatComment(Graphics g, KarteComment kc, Font font, Brush brush, Pen pen, StringFormat sf, RenderRegion rr,
			float dxFirstLine, float dxWidth, ArrayList alOutLines, float fLineGap, KarteRenderType krt)
		{
			// Removing \r makes \r\n a single break. Null or empty text returns a zero size and
			// adds no lines.
			string strText = kc.Text == null ? "" : kc.Text.Replace("\r", "");
			if (strText == "")
				return new SizeF();

			StringFormat sfMeasure = GetMeasureFormat(sf);
			// Every line starts at the height of one ☆ in the font and grows to fit taller runs.
			float dyText = g.MeasureString("☆", font, PointF.Empty, sfMeasure).Height;
			SiteUnitCollection sus = kc.Sites;
			int iSite = 0;
			ArrayList alLines = new ArrayList();
			CommentLine cl = new CommentLine();
			cl.Height = dyText;
			alLines.Add(cl);
			// Only the first line uses dxFirstLine; every line after a break uses dxWidth.
			float dxLine = dxFirstLine;

			int ich = 0;
			while (ich < strText.Length)
			{
				bool bNewLine = false;
				char c = strText[ich];
				if (c == '\n')
				{
					ich++;
					bNewLine = true;
				}
				else if (c == '☆' && sus != null && iSite < sus.Count)
				{
					// A ☆ becomes a site only while sites remain, and the n-th such mark takes
					// sus[n]. Marks beyond the site count are handled below as plain text.
					SiteUnit su = sus[iSite++];
					SizeF sz = MeasureTeeth(g, rr, su.Teeth, brush, pen, dyText, krt);
					// A site that would overflow starts a new line, unless the line is still
					// empty, so an oversized site is placed anyway rather than pushed on forever.
					if (cl.Runs.Count > 0 && cl.GetWidth() + sz.Width > dxLine)
					{
						cl = new CommentLine();
						cl.Height = dyText;
						alLines.Add(cl);
						dxLine = dxWidth;
					}
					cl.Runs.Add(new CommentRun("☆", sz, su));
					cl.Height = Math.Max(cl.Height, sz.Height);
					ich++;
				}
				else
				{
					// Text up to the next line break or the next ☆ that has a site.
					int ichEnd = ich;
					// A text run stops before a ☆ only when a site is left for it, matching the
					// site branch above; a surplus ☆ stays inside the text.
					int iSiteLeft = sus == null ? 0 : sus.Count - iSite;
					while (ichEnd < strText.Length && strText[ichEnd] != '\n')
					{
						if (strText[ichEnd] == '☆')
						{
							if (iSiteLeft > 0)
								break;
						}
						ichEnd++;
					}
					// FitLength gets only the room left on the current line.
					int n = FitLength(g, strText.Substring(ich, ichEnd - ich), font, sfMeasure, dxLine - cl.GetWidth());
					// A zero fit is forced to one letter only on an empty line of full width. On a
					// partly used line, or an empty first line narrower than dxWidth, it breaks
					// instead and retries on a full-width line.
					if (n == 0 && cl.Runs.Count == 0 && dxLine >= dxWidth)
					{
						// Not even one letter fits a whole line: put one there anyway.
						n = 1;
					}
					if (n > 0)
					{
						string str = strText.Substring(ich, n);
						SizeF sz = g.MeasureString(str, font, PointF.Empty, sfMeasure);
						cl.Runs.Add(new CommentRun(str, sz, null));
						cl.Height = Math.Max(cl.Height, sz.Height);
						ich += n;
					}
					// A partial fit leaves ich short of ichEnd and forces a break. A complete fit
					// leaves the line open, so a following ☆ site can join it.
					bNewLine = ich < ichEnd;
				}
				if (bNewLine)
				{
					cl = new CommentLine();
					cl.Height = dyText;
					alLines.Add(cl);
					dxLine = dxWidth;
				}
			}
			sfMeasure.Dispose();

			SizeF szAll = new SizeF();
			foreach (CommentLine line in alLines)
			{
				szAll.Width = Math.Max(szAll.Width, line.GetWidth());
				szAll.Height += line.Height;
			}
			// Gaps go only between lines: three lines of 10 with a gap of 2 give 34. A trailing \n
			// leaves an empty last line that still counts its ☆ height.
			szAll.Height += fLineGap * (alLines.Count - 1);
			// Lines are appended, so one list can collect several comments.
			alOutLines.AddRange(alLines);
			return szAll;
		}

		/// <summary>
		/// コメント削除の見本: kc を rect の幅で割り付けて rr のフォントで上から書く
		/// </summary>
		public static void DrawComment(Graphics g, KarteComment kc, Rectangle rect, RenderRegion rr)
		{
			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
			sf.LineAlignment = StringAlignment.Center;
			Pen pen = ColorScheme.GetPen(EffectiveShapes.RegionFore);
			Brush brush = ColorScheme.GetBrush(EffectiveShapes.RegionFore);
			ArrayList al = new ArrayList();
			// Both widths are the rectangle's width, there is no line gap, and the layout is for
			// the screen. The pen, brush and format made here are disposed after drawing.
			FormatComment(g, kc, rr.RegionFont, brush, pen, sf, rr, rect.Width, rect.Width, al, 0, KarteRenderType.Render);
			DrawComment(g, rr.RegionFont, brush, pen, sf, rr, rect, al, KarteRenderType.Render, false, 0);
			pen.Dispose();
			brush.Dispose();
			sf.Dispose();
		}

		/// <summary>
		/// FormatComment で割り付けた行を書く。bFitRect なら rect の高さを行数で等分して各行をその中に
		/// (カルテの行に合わせる)、でなければ上から行の高さと行間 fLineGap で詰めて書く (PrintRezeptBase が
		/// FormatComment に渡したのと同じ行間を渡す)。歯式は pen、文字は brush。Paginate では何も書かない。
		/// </summary>
		public static void DrawComment(Graphics g, Font font, Brush brush, Pen pen, StringFormat sf, RenderRegion rr, RectangleF rect, ArrayList alLines,
			KarteRenderType krt, bool bFitRect, float fLineGap)
		{
			// In Paginate mode, or with an empty list, the method returns before it makes a
			// format.
			if (IsPaginate(krt) || alLines.Count == 0)
				return;
			StringFormat sfDraw = GetMeasureFormat(sf);
			// NoClip lets glyphs that overhang their measured run still show.
			sfDraw.FormatFlags |= StringFormatFlags.NoClip;
			float y = rect.Y;
			foreach (CommentLine cl in alLines)
			{
				float dyLine = bFitRect ? rect.Height / alLines.Count : cl.Height;
				float x = rect.X;
				foreach (CommentRun run in cl.Runs)
				{
					if (run.Site != null)
					{
						// Sites are centred vertically in the line. Text fills the line height and
						// follows sf's vertical alignment, while horizontal alignment is always
						// Near.
						float yRun = y + (dyLine - run.Size.Height) / 2;
						rr.Render(g, run.Site.Teeth, brush, pen, new RectangleF(x, yRun, run.Size.Width, run.Size.Height), krt);
					}
					else
					{
						g.DrawString(run.Text, font, brush, new RectangleF(x, y, run.Size.Width, dyLine), sfDraw);
					}
					x += run.Size.Width;
				}
				y += dyLine + (bFitRect ? 0 : fLineGap);
			}
			sfDraw.Dispose();
		}

		/// <summary>
		/// 画面ではそのまま、印刷では rect の幅に収まらなければ横に縮めて書く。Paginate では書かない。
		/// </summary>
		public static void DrawString(Graphics g, string str, Font font, Brush brush, RectangleF rect, StringFormat sf, KarteRenderType krt)
		{
			if (IsPaginate(krt))
				return;
			// Only printing compresses, and only when the rect has a positive width; screen text
			// is drawn as given even if it overflows.
			if (IsPrintKarte(krt) && rect.Width > 0)
			{
				float dx = g.MeasureString(str, font, PointF.Empty, sf).Width;
				if (dx > rect.Width)
				{
					// Example: a 120-wide string in a 100-wide box scales x by 0.833. The box's X
					// and width are divided by the same factor so that, after the transform, the
					// text lands on the original rectangle. The earlier transform is then put
					// back.
					float f = rect.Width / dx;
					System.Drawing.Drawing2D.Matrix m = g.Transform;
					g.ScaleTransform(f, 1);
					g.DrawString(str, font, brush, new RectangleF(rect.X / f, rect.Y, rect.Width / f, rect.Height), sf);
					g.Transform = m;
					return;
				}
			}
			g.DrawString(str, font, brush, rect, sf);
		}

		// ToothSurface の書く順と文字
		private static readonly ToothSurface[] _Surfaces = new ToothSurface[] { ToothSurface.M, ToothSurface.O, ToothSurface.I, ToothSurface.D,
			ToothSurface.B, ToothSurface.L, ToothSurface.P, ToothSurface.CK, ToothSurface.FCK };

		private static string GetSurfaceString(ToothSurfaceCollection tss)
		{
			string str = "";
			if (tss == null)
				return str;
			// Letters come out in _Surfaces order whatever order the collection holds, read from
			// the combined flags: a tooth with D and M set gives "MD".
			ToothSurface tsAll = tss.GetSurface();
			foreach (ToothSurface ts in _Surfaces)
			{
				if ((tsAll & ts) != 0)
					str += ts.ToString();
			}
			return str;
		}

		/// <summary>
		/// 窩洞面の表示 (TreatmentItem.ShowToothCavity): 処置名 str の後に tsExtra の歯ごとに歯式と窩洞面 ("MOD") を書き、
		/// 処置名の後ろに使った幅を返す。Paginate では書かずに幅だけを返す。
		/// </summary>
		public static float ShowToothFace(Graphics g, string str, Font font, Brush brush, Pen pen, RectangleF rect, StringFormat sf, ToothCollection tsExtra,
			RenderRegion rr, KarteRenderType krt)
		{
			if (tsExtra == null || tsExtra.Count == 0)
				return 0;
			StringFormat sfMeasure = GetMeasureFormat(sf);
			sfMeasure.LineAlignment = StringAlignment.Center;
			// Drawing starts one space after the treatment name. Each tooth adds its site width,
			// its surface letters and one more space.
			float dxGap = g.MeasureString(" ", font, PointF.Empty, sfMeasure).Width;
			float x = rect.X + g.MeasureString(str, font, PointF.Empty, sfMeasure).Width + dxGap;
			float dx = 0;
			foreach (ToothSite ts in tsExtra)
			{
				ToothCollection tc = new ToothCollection();
				tc.Add(ts);
				SizeF szTeeth = MeasureTeeth(g, rr, tc, brush, pen, rect.Height, krt);
				if (!IsPaginate(krt))
					rr.Render(g, tc, brush, pen, new RectangleF(x + dx, rect.Y + (rect.Height - szTeeth.Height) / 2, szTeeth.Width, szTeeth.Height), krt);
				dx += szTeeth.Width;
				string strSurface = GetSurfaceString(ts.SurfaceList);
				if (strSurface != "")
				{
					float dxSurface = g.MeasureString(strSurface, font, PointF.Empty, sfMeasure).Width;
					if (!IsPaginate(krt))
						g.DrawString(strSurface, font, brush, new RectangleF(x + dx, rect.Y, dxSurface, rect.Height), sfMeasure);
					dx += dxSurface;
				}
				dx += dxGap;
			}
			sfMeasure.Dispose();
			// The leading gap is included: with a 4-wide space, a 20-wide site and 15 of surface
			// letters on one tooth, the result is 4 + 20 + 15 + 4 = 43.
			return dxGap + dx;
		}

		/// <summary>
		/// ScaleTransform(fZoom) 後の座標系に矩形を合わせる
		/// </summary>
		public static RectangleF ScaleRectangle(RectangleF rect, float fZoom)
		{
			// Dividing by the zoom undoes ScaleTransform(fZoom): a 200-wide rect at zoom 2 becomes
			// 100 wide in the scaled space and so draws 200 wide again.
			return new RectangleF(rect.X / fZoom, rect.Y / fZoom, rect.Width / fZoom, rect.Height / fZoom);
		}

		/// <summary>
		/// 処置名。2 回以上なら回数を付ける ("う蝕処置×2")
		/// </summary>
		public static string TreatmentStringFromMaster(string strText, int iMultiple)
		{
			// A count of 1 or less returns the name unchanged.
			return iMultiple > 1 ? strText + "×" + iMultiple.ToString() : strText;
		}

		/// <summary>
		/// 点数欄に処置の点数を足す ("18×2+30")。0 点の処置は載せない。
		/// </summary>
		public static string MergeScoreStringFromMaster(int iScore, int iMultiple, string strCurrent)
		{
			string str = BuildScoreString(iScore, iMultiple);
			if (str == "")
				return strCurrent;
			// An empty current string takes the new part with no leading plus: 30 once gives "30".
			return strCurrent == "" ? str : strCurrent + "+" + str;
		}

		#endregion

		#region コメントの部位 (n 番目の☆が sus[n])

		private static int CountSiteMarks(string strText, int ich)
		{
			int n = 0;
			// Counts ☆ strictly before ich, within the text length, so the count is also the
			// zero-based number of a ☆ standing at ich.
			for (int i = 0; i < ich && i < strText.Length; i++)
			{
				if (strText[i] == '☆') n++;
			}
			return n;
		}

		/// <summary>
		/// ich の位置の☆が何番目か
		/// </summary>
		public static int GetSitePosition(string strText, int ich)
		{
			return CountSiteMarks(strText, ich);
		}

		/// <summary>
		/// ich 以降で最初の☆の番号、なければ -1 (末尾に追加)
		/// </summary>
		public static int GetSitePosition(string strText, int ich, SiteUnitCollection sus)
		{
			// Returns -1 when ich is outside the text or no ☆ follows it. Otherwise the marks
			// before ich are counted, and that count is the number of the first ☆ at or after ich.
			if (ich < 0 || ich >= strText.Length || strText.IndexOf('☆', ich) < 0) return -1;
			return CountSiteMarks(strText, ich);
		}

		/// <summary>
		/// キャレット位置 (直後または直前) の☆の部位
		/// </summary>
		public static SiteUnit GetSite(string strText, int ich, SiteUnitCollection sus)
		{
			int i = -1;
			// A ☆ just after the caret wins over one just before it. Example: in "a☆b☆" with the
			// caret at 4, the mark at 3 is the second, so the result is sus[1]; a mark with no
			// site at its number gives null.
			if (ich >= 0 && ich < strText.Length && strText[ich] == '☆') i = ich;
			else if (ich > 0 && ich <= strText.Length && strText[ich - 1] == '☆') i = ich - 1;
			if (i < 0) return null;
			int n = CountSiteMarks(strText, i);
			return n < sus.Count ? sus[n] : null;
		}

		/// <summary>
		/// 選択範囲内の☆に対応する部位を削除する
		/// </summary>
		public static void DeleteSite(string strText, int iSelStart, int iSelLength, SiteUnitCollection sus)
		{
			// The end is clamped to the text length. The text itself is not changed here, so this
			// must run before the selected characters are deleted.
			int iEnd = Math.Min(iSelStart + iSelLength, strText.Length);
			// Walking backwards means removing sus[n] never shifts the number of a mark still to
			// be visited. Example: selecting all of "☆x☆" removes sus[1] and then sus[0].
			for (int i = iEnd - 1; i >= iSelStart && i >= 0; i--)
			{
				if (strText[i] != '☆') continue;
				int n = CountSiteMarks(strText, i);
				if (n < sus.Count) sus.RemoveAt(n);
			}
		}


		/// <summary>
		/// CompanionItem の Source・Destination の傷病名コード。"," "、" ";" 改行で区切った各項目の数字 (名称付きの
		/// "う蝕 1001" も可) を読み、数字のない項目は傷病名グループ名 ("P" など) としてその傷病名のコードにする。
		/// </summary>
		public static int[] ParseDiseaseCompanionItem(string str)
		{
			ArrayList al = new ArrayList();
			if (str == null)
				return new int[0];
			// Example: "12 34, P" gives 12 and 34, because every number in an item is read,
			// followed by every code in group P. Duplicates are kept.
			foreach (string strItem in str.Split(new char[] { ',', '、', ';', '\n' }))
			{
				string strName = strItem.Trim();
				if (strName == "")
					continue;
				System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(strName, "[0-9]+");
				if (mc.Count > 0)
				{
					foreach (System.Text.RegularExpressions.Match m in mc)
					{
						int i;
						// Digit runs too large for an int are skipped by TryParse.
						if (int.TryParse(m.Value, out i))
							al.Add(i);
					}
				}
				else if (MasterBase.Master != null)
				{
					// A name is looked up as a group only when the item has no digits and a master
					// is loaded; an unknown group name adds nothing.
					DiseaseGroup dg = MasterBase.Master.DiseaseGroup.GetDiseaseGroup(strName);
					if (dg != null)
						al.AddRange(dg.List);
				}
			}
			return (int[])al.ToArray(typeof(int));
		}

		/// <summary>
		/// 日付のコメントの見出し: 機械的歯面清掃 (122, 123) は前回の算定日、義歯 (157, 158 ほか) は装着日
		/// </summary>
		private static string GetDateCommentLabel(int iCodeNumber)
		{
			// Only 122 and 123 get the previous-date label; every other code gets the fitting-date
			// label.
			return (iCodeNumber == 122 || iCodeNumber == 123) ? "前回実施日 " : "装着日 ";
		}

		/// <summary>
		/// 日付を求める処置のコメント。122, 123 は前回の機械的歯面清掃の日 (Karte.GetLastMachineCleaningDate)、
		/// ほかは ts の義歯の装着日 (Karte.GetDentureSetDate; bStopAtFirstFee なら初診で打ち切る)。日がなければ ""。
		/// </summary>
		public static string GetDateCommentString(Karte karte, int iCodeNumber, DateTime dt, bool bStopAtFirstFee, ToothCollection ts)
		{
			DateTime dtFound;
			if (iCodeNumber == 122 || iCodeNumber == 123)
				dtFound = karte.GetLastMachineCleaningDate(dt);
			else
				dtFound = karte.GetDentureSetDate(dt, ts != null ? ts : new ToothCollection(), bStopAtFirstFee);
			// A zero-tick date means nothing was found. A null ts was replaced above by an empty
			// collection before the denture lookup.
			if (dtFound.Ticks == 0)
				return "";
			return GetDateCommentLabel(iCodeNumber) + Util.DateStringFromObject(dtFound, "D");
		}

		/// <summary>
		/// 処置 iCodeNumber の日付のコメントを DateCommentForm で入力しなおす。dt から始め、取り消しなら strComment のまま。
		/// </summary>
		public static string ShowDateCommentForm(Karte karte, int iCodeNumber, string strComment, DateTime dt, bool bDay)
		{
			// Always starts the dialog from dt, since bLastTreatment is passed as false.
			return ShowDateCommentForm(karte, GetDateCommentLabel(iCodeNumber), strComment, dt, bDay, false);
		}

		/// <summary>
		/// 日付を DateCommentForm で聞き、strLabel と日付 (bDay なら年月日、でなければ年月) のコメントを返す。
		/// bLastTreatment なら dt より前の最後の治療日から始める。取り消しなら strComment のまま。
		/// </summary>
		public static string ShowDateCommentForm(Karte karte, string strLabel, string strComment, DateTime dt, bool bDay, bool bLastTreatment)
		{
			DateTime dtStart = dt;
			if (bLastTreatment)
			{
				DateTime dtLast = karte.GetTreatLastDate();
				// The start moves back only to a last treatment strictly before dt's day; a later
				// or same-day date, or none, keeps dt.
				if (dtLast.Ticks > 0 && dtLast.Date < dt.Date)
					dtStart = dtLast;
			}
			// The label is trimmed for the dialog but kept as given in the result. "D" writes the
			// full date and "Y" the year and month.
			DateCommentForm dcf = new DateCommentForm(strLabel.Trim(), dtStart, bDay);
			if (DialogResult.OK != dcf.ShowDialog())
				return strComment;
			return strLabel + Util.DateStringFromObject(dcf.Date, bDay ? "D" : "Y");
		}

		#endregion

		#region 画面・その他

		// PrinterDocumentType の順の帳票名
		private static readonly string[] _PrinterDocumentNames = new string[] { "帳票", "レセプト", "カルテ", "領収証", "処方せん", "薬剤情報", "検査表" };

		/// <summary>
		/// 印刷できなかったことを知らせる
		/// </summary>
		public static void ShowNoPrinter(PrinterDocumentType pdt)
		{
			int i = (int)pdt;
			// Values outside the name table fall back to the generic name at index 0.
			string strName = (i >= 0 && i < _PrinterDocumentNames.Length) ? _PrinterDocumentNames[i] : _PrinterDocumentNames[0];
			Util.ShowErrorMessage(strName + "を印刷できませんでした。プリンター「" + PreferPrinters.GetPrinterName(pdt) + "」を確かめてください。");
		}

		/// <summary>
		/// AddTreatmentForm で処置マスターから選んだ処置を lb に MasterInfo として加える。lb にある処置と使わない処置は出さない。
		/// </summary>
		public static void ShowAddTreatmentForm(ListBox lb)
		{
			ArrayList al = new ArrayList();
			foreach (TreatmentItem ti in MasterBase.Master.Treatment.GetList())
			{
				if (ti.Disabled)
					continue;
				// A code counts as used when any MasterInfo entry in lb has it, and other kinds of
				// entry are ignored. Names and scores are read as of Global.Now.
				bool bUsed = false;
				foreach (object o in lb.Items)
				{
					MasterInfo miUsed = o as MasterInfo;
					if (miUsed != null && miUsed.CodeNumber == ti.CodeNumber)
					{
						bUsed = true;
						break;
					}
				}
				if (bUsed)
					continue;
				MasterInfo mi = new MasterInfo();
				mi.CodeNumber = ti.CodeNumber;
				mi.Text = ti.GetName(Global.Now, MasterName.Base);
				mi.Score = ti.GetScore(Global.Now, AdditionalType.None);
				al.Add(mi);
			}

			// Only checked items come back, and they are appended after the existing entries.
			AddTreatmentForm atf = new AddTreatmentForm(al.ToArray());
			if (DialogResult.OK == atf.ShowDialog())
			{
				foreach (MasterInfo mi in atf.CheckedItems)
				{
					lb.Items.Add(mi);
				}
			}
		}

		/// <summary>
		/// 義歯の部位の新しい行為で、カルテに同じ顎の前の義歯がないとき、前回の義歯の新製年月を DateCommentForm で聞き、
		/// 摘要に載せるコメントの行 ("☆新製 平成20年4月") を返す (レセプトはカルテにある前の義歯から同じコメントを作る)。
		/// 聞かなかったか取り消したら null。
		/// </summary>
		public static TreatmentRowCollection ShowDentureForm(DateTime dt, DiagnosisUnit di, Karte karte, Font font)
		{
			if (di == null || di.Sites.Count == 0 || !IsDenture(di.Sites))
				return null;
			// Jaw matching uses IsUpperJaw on both sides, so a block counts when it lies on the
			// same jaw as the new one.
			bool bUpper = di.Sites.IsUpperJaw();
			foreach (DailyUnit du in karte.Rows)
			{
				if (du.CureDate.Date > dt.Date)
					continue;
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (DiagnosisUnit diOld in cu.DiagnosisUnitList)
					{
						// Searches every day up to and including dt's date. Blocks without sites
						// are skipped, and any uncancelled denture row on a block of the same jaw
						// means the karte already holds a previous denture, so no dialog is shown.
						if (diOld.Sites.Count == 0 || diOld.Sites.IsUpperJaw() != bUpper)
							continue;
						foreach (TreatmentRow tr in diOld.TreatmentRow)
						{
							if (!tr.IsCancellation && IsDenture(tr))
								return null;
						}
					}
				}
			}

			DateCommentForm dcf = new DateCommentForm("前回の義歯の新製年月 (初めての義歯なら取消)", dt, false);
			if (font != null)
				dcf.Font = font;
			if (DialogResult.OK != dcf.ShowDialog())
				return null;
			// The single ☆ in the text takes the first of the block's sites when drawn, following
			// the rule in FormatComment. PrintSummary is set on the comment of this row.
			TreatmentRow trComment = new TreatmentRow();
			trComment.Comment.Text = "☆新製 " + Util.DateStringFromObject(dcf.Date, "Y");
			trComment.Comment.Sites = new SiteUnitCollection(di.Sites);
			trComment.Comment.PrintSummary = true;
			TreatmentRowCollection trs = new TreatmentRowCollection();
			trs.Add(trComment);
			return trs;
		}

		/// <summary>
		/// 口腔内情報 (欠損歯、P除外歯、根管数、乳歯の表示) を EditToothForm で編集する。読み取り専用の患者は書き戻さない。変えたら true。
		/// </summary>
		public static bool ShowEditToothForm(EditToothForm.EditType et, PatientData pd)
		{
			if (pd == null || pd.Karte == null)
				return false;
			EditToothForm etf = new EditToothForm(et);
			etf.SetTeethStatus(pd.Karte.TeethStatus);
			etf.ExceptionTeeth = new ToothCollection(pd.Karte.ExceptionTeeth);
			etf.ShowPrimaryTooth = pd.Karte.ShowPrimaryTooth;
			// The dialog is shown even for a read-only patient, but its result is dropped; values
			// are written back only after OK on an editable patient.
			if (DialogResult.OK != etf.ShowDialog() || pd.IsReadOnly)
				return false;
			pd.Karte.TeethStatus = etf.GetTeeth();
			pd.Karte.ExceptionTeeth = etf.ExceptionTeeth;
			pd.Karte.ShowPrimaryTooth = etf.ShowPrimaryTooth;
			return true;
		}

		/// <summary>
		/// 転帰の表示名
		/// </summary>
		public static string GetDiseaseStatus(DiseaseStatus ds)
		{
			switch (ds)
			{
				case DiseaseStatus.Cured: return "治癒";
				case DiseaseStatus.Death: return "死亡";
				case DiseaseStatus.Abort: return "中止";
			}
			// Any other status, including an ongoing one, gives "".
			return "";
		}

		/// <summary>
		/// 都道府県番号 2 桁 (UK/IR レコード)
		/// </summary>
		public static string GetSafePrefecturesID()
		{
			// Two digits with a leading zero: 1 gives "01".
			return Global.PrefecturesID.ToString("00");
		}

		/// <summary>
		/// 歯種の制限 (TreatmentItem の bool のプロパティ名): 1-3 前歯、4-5 小臼歯、6-8 大臼歯、A-C 乳前歯、D-E 乳臼歯。
		/// TreatmentItem.IsMatchTooth は 4 を小臼歯でも受ける。該当なしは ""。
		/// </summary>
		public static string ToothTypeString(ToothSite ts)
		{
			switch (ts.ToothType)
			{
				case ToothTypes.T1:
				case ToothTypes.T2:
				case ToothTypes.T3:
					return "ForeTooth";
				case ToothTypes.T4:
				case ToothTypes.T5:
					return "Premolar";
				case ToothTypes.T6:
				case ToothTypes.T7:
				case ToothTypes.T8:
					return "Molar";
				case ToothTypes.TA:
				case ToothTypes.TB:
				case ToothTypes.TC:
					return "BabyForeTooth";
				case ToothTypes.TD:
				case ToothTypes.TE:
					return "BabyPremolar";
			}
			// ToothTypes.None and any value not listed give "".
			return "";
		}

		/// <summary>
		/// 鉤の歯種: 鉤では 3 が犬歯 (Activity は 3 と 4 に掛かる鉤を "犬歯・小臼歯" とする)。ほかは ToothTypeString と同じ。
		/// </summary>
		public static string HookToothString(ToothSite ts)
		{
			// Only T3 differs: it gives DogTooth here, while ToothTypeString gives ForeTooth.
			if (ts.ToothType == ToothTypes.T3)
				return "DogTooth";
			return ToothTypeString(ts);
		}

		/// <summary>
		/// 3 分の 1 顎の数: 上下それぞれ右臼歯部、前歯部 (3 から 3、乳歯は C から C)、左臼歯部の 6 つのうち ts が掛かる数。
		/// 最初の 1 つが iOneThirdJaw (3 分の 1 顎につき)、残りが iOneThirdJawPlus (3 分の 1 顎を増すごとに)。
		/// bTeethMap (同じ日にもう最初の 1 つを算定した) ならすべて iOneThirdJawPlus。掛かる顎がなければ false。
		/// </summary>
		public static bool CalcJawCount(ToothCollection ts, bool bTeethMap, out int iOneThirdJaw, out int iOneThirdJawPlus)
		{
			// Six flags: 0 to 2 are upper right, front and left; 3 to 5 are the lower jaw in the
			// same order. A tooth of type None is skipped.
			bool[] rgbBlock = new bool[6];
			foreach (ToothSite site in ts)
			{
				int iBlock;
				switch (site.ToothType)
				{
					case ToothTypes.T1:
					case ToothTypes.T2:
					case ToothTypes.T3:
					case ToothTypes.TA:
					case ToothTypes.TB:
					case ToothTypes.TC:
						iBlock = 1;
						break;
					case ToothTypes.None:
						continue;
					default:
						// Front teeth (1 to 3, A to C) go to the middle block. Every other type
						// goes to the left or right block by IsLeft.
						iBlock = site.IsLeft ? 2 : 0;
						break;
				}
				rgbBlock[(site.IsUpper ? 0 : 3) + iBlock] = true;
			}
			int c = 0;
			foreach (bool b in rgbBlock)
			{
				if (b)
					c++;
			}
			// Example: upper right 6, upper right 1 and lower left 7 set three blocks, giving 1
			// and 2, or 0 and 3 when bTeethMap is set. An empty collection gives 0, 0 and false.
			iOneThirdJaw = (c > 0 && !bTeethMap) ? 1 : 0;
			iOneThirdJawPlus = c - iOneThirdJaw;
			return c > 0;
		}

		#endregion
	}
}
