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

		private static readonly int[] _FirstFees = new int[] { 1, 34, 39, 40, 4356 };			// 初診, 電話初診, 初診訪問1/2, 検診より
		private static readonly int[] _RegularFees = new int[] { 51, 73, 74, 75, 76, 77 };	// 再診, 再診訪問1/2, 電話再診, 同日電話再診, 同日再診
		private static readonly int[] _HouseCallFees = new int[] { 39, 40, 73, 74 };
		private static readonly int[] _HygienistHouseCallFees = new int[] { 3419, 3420 };		// 訪問歯科衛生指導
		private static readonly int[] _HandicapFees = new int[] { 6, 56, 81 };
		private static readonly int[] _ExtraFees = new int[] { 2, 3, 4, 52, 53, 54, 29, 30, 31, 68, 69, 70 };
		private static readonly int[] _InfantExtraFees = new int[] { 29, 30, 31, 68, 69, 70 };
		private static readonly int[] _FirstInfantExtraFees = new int[] { 29, 30, 31 };
		private static readonly int[] _AcuteResponses = new int[] { 3496, 3497, 3498, 3499, 3500, 3510, 3511, 3512, 3513, 3514, 3515, 3516, 3517, 3518 };

		private static bool AnyUnit(TreatmentRow tr, Predicate<int> p)
		{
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
				case ExtraFeeType.AfterHour: return bInfant ? (bFirst ? 29 : 68) : (bFirst ? 2 : 52);
				case ExtraFeeType.Holiday: return bInfant ? (bFirst ? 30 : 69) : (bFirst ? 3 : 53);
				case ExtraFeeType.Midnight: return bInfant ? (bFirst ? 31 : 70) : (bFirst ? 4 : 54);
			}
			throw new ArgumentOutOfRangeException("eft", eft, "基本診療料の加算コードがない種類です");
		}

		/// <summary>
		/// 処置・手術の時間外・休日・深夜加算の名称と割合 (所定点数の Numerator/100)。ほかの種類は ExtraFeeType.None
		/// </summary>
		public static ExtraFeeItem GetExtraFeeItem(ExtraFeeType eft)
		{
			switch (eft)
			{
				case ExtraFeeType.AfterHour: return new ExtraFeeItem(eft, "時間外加算", 40);
				case ExtraFeeType.Holiday: return new ExtraFeeItem(eft, "休日加算", 80);
				case ExtraFeeType.Midnight: return new ExtraFeeItem(eft, "深夜加算", 80);
			}
			return new ExtraFeeItem(ExtraFeeType.None, "", 0);
		}

		/// <summary>
		/// 時間外加算などの対象になる処置項目 (TreatmentItem.PermitExtraFee)。取消行と公費対象外の診療ブロックは除く
		/// (CureUnit.GetExtraScore と同じ)
		/// </summary>
		private static TreatmentUnitCollection GetExtraFeeTargets(CureUnit cu)
		{
			TreatmentUnitCollection tus = new TreatmentUnitCollection();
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
			string str = strPrefix;
			foreach (TreatmentUnit tu in GetExtraFeeTargets(cu))
			{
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
			if ((ft & FeeType.Handicapped) == FeeType.Handicapped)
				at = AdditionalType.Handicapped;
			else if (bInfant)
				at = AdditionalType.Infant;
			else if ((ft & FeeType.HouseCall) == FeeType.HouseCall)
				at = AdditionalType.HouseCall;
			if (at == AdditionalType.None || tu.Score == 0)
				return ntu;

			TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tu.CodeNumber);
			if (ti != null && ti.Score == 0 && ti.UniversalTreatmentRecords != null && ti.UniversalTreatmentRecords.Length > 0)
				ntu.Score = ti.GetScore(dt, at);
			return ntu;
		}

		#endregion

		#region 処置の種類 (処置マスタの GroupName、またはコードが名指しする処置)

		private static bool IsTreatmentGroup(int iCodeNumber, string strGroupName)
		{
			TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(iCodeNumber);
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
			return tr.Contain(GetXRayOtherAreaCommentCodeNumber());
		}

		/// <summary>
		/// 他医で撮影したエックス線写真の診断 (グループ「他医撮影」)。行のコメントに撮影日を持ち、電算レセプトでは
		/// 706 の後ろに撮影日のコメントを書く
		/// </summary>
		public static int[] GetXRayOtherAreaCommentCodeNumber()
		{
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
			return ti != null && ti.IgnoreCheck;
		}

		public static bool IsScaling(int iCodeNumber) { return IsTreatmentGroup(iCodeNumber, "スケーリング"); }

		/// <summary>
		/// 歯周病の検査 (基本検査・精密検査・混合歯列期検査と各 2 回目以降。Activity が歯数から作るコード)
		/// </summary>
		public static bool IsPExamine(int iCodeNumber)
		{
			return IsTreatmentGroup(iCodeNumber, "歯周基本検査") || IsComplexExamine(iCodeNumber) || IsReComplexExamine(iCodeNumber)
				|| IsMixedDentitionPeriod(iCodeNumber) || IsReMixedDentitionPeriod(iCodeNumber);
		}

		public static bool IsPExamine(TreatmentRow tr) { return AnyUnit(tr, IsPExamine); }

		/// <summary>
		/// 混合歯列期検査でない歯周病の検査の行
		/// </summary>
		public static bool IsPExamineOnly(TreatmentRow tr)
		{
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
			return !tr.IsCancellation && MasterBase.GetActivityMaster(di.CureDate).IsPActivity(di.ActivityName);
		}

		/// <summary>
		/// 診療ブロックの行為の前提条件 (歯周病検査、スケーリング、SRP、…)。P の行為でなければ None
		/// </summary>
		public static ActivityAssumption GetPTreatmentMethod(DiagnosisUnit di)
		{
			Activity am = MasterBase.GetActivityMaster(di.CureDate);
			ActivityPack ap = am.GetActivityPack(di.ActivityName);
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

		public static bool IsPeriodontalDisease(int iCodeNumber) { return IsP(iCodeNumber) || IsG(iCodeNumber); }

		/// <summary>
		/// 後期高齢者医療の保険者番号 (法別番号 39 の 8 桁)
		/// </summary>
		public static bool IsOldManInsurance(string strInsuranceNumber)
		{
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
			return _ClassifyStrings[(int)mc];
		}

		public static MedicineClassify ClassifyFromString(string str)
		{
			int i = Array.IndexOf(_ClassifyStrings, str);
			return i > 0 ? (MedicineClassify)i : MedicineClassify.None;
		}

		public static string BuildMedicineString(DateTime dt, MedicineRecordBase mrb) { throw new NotImplementedException(); }
		public static string BuildMedicineString(DateTime dt, MedicineRecordBase mrb, bool bTreatmentSpace, bool b, out int iScore, out string strScore) { throw new NotImplementedException(); }
		public static int CalcMixedDrug(DateTime dt, MedicineRecordBaseCollection mrbs, out string str) { throw new NotImplementedException(); }
		public static int CalcMixedDrug(DateTime dt, MedicineRecordBaseCollection mrbs) { throw new NotImplementedException(); }

		public static SizeF RenderMixedDrug(Graphics g, RectangleF rect, MedicineRecordBaseCollection mrbs, float dyRow, Font font, Pen pen, Brush brush,
			KarteRenderType krt, DateTime dt, out string strScore, out int iLines)
		{
			throw new NotImplementedException();
		}

		public static void BuildMedicineControl(MedicineRecordBase mrb, Panel pa, bool b, EventHandler eh) { throw new NotImplementedException(); }

		public static MedicineDocumentData PrintMedicineDocument(Karte karte, DateTime dt, MedicineDocumentData mdd, MedicineRecordBaseCollection mrbs, bool bPrescription)
		{
			throw new NotImplementedException();
		}

		public static string BuildGasString(LaughingGas lg, KarteRenderType krt, out int iScore) { throw new NotImplementedException(); }

		public static void CalcLaughingGas(PrintLaughingGas plg, out float fGas, out float fSevoHalane, out float fEther, out float fDesflurane, out float fEsflurane,
			out int iTotalAmount, out int iInducePrice)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region 領収書・明細書

		/// <summary>
		/// 明細書の区分 (inferred: the sections of the dental receipt form; "麻酔" and "投薬" are used by name)
		/// </summary>
		public static readonly string[] ReceiptGroups = new string[] { "初・再診料", "医学管理等", "在宅医療", "検査", "画像診断", "投薬", "注射",
			"リハビリテーション", "処置", "手術", "麻酔", "放射線治療", "歯冠修復及び欠損補綴", "歯科矯正", "病理診断", "その他" };

		/// <summary>
		/// B5 明細書での区分の表示順
		/// </summary>
		public static readonly string[] SimpleReceiptGroups = ReceiptGroups;

		public static string GetReceiptName(string strReceiptGroup) { throw new NotImplementedException(); }

		public static int GetReceiptGroupIndex(string strGroup)
		{
			return Array.IndexOf(ReceiptGroups, strGroup);
		}

		public static void CollectReceiptDetails(CalculateMode cm, Hashtable ht, string strKey, int iScore) { throw new NotImplementedException(); }
		public static void CollectReceiptDetails(CalculateMode cm, Hashtable ht, string strKey, ReceiptDetailItem rdi) { throw new NotImplementedException(); }

		public static void PrintSmallReceipt(PrintFormCompanion pfc, Graphics g, Karte karte, DateRange dr, DailyUnit du, CureUnit cu, AccountInfo ai,
			int iLastOutstandingFee, DateTime dtPrint)
		{
			throw new NotImplementedException();
		}

		public static void PrintOfficeInformation(PrintFormCompanion pfc, Graphics g, DateTime dt, int iShapeID) { throw new NotImplementedException(); }
		public static void RenderAmount(PrintFormCompanion pfc, Graphics g, int iShapeID, int iPoints) { throw new NotImplementedException(); }
		public static void RenderMoney(PrintFormCompanion pfc, Graphics g, int iShapeID, int iYen) { throw new NotImplementedException(); }
		public static void CalcBetween(Karte karte, DateRange dr, out int iFee, out int iTotal, out int iOwnExpense, out int iGoods) { throw new NotImplementedException(); }

		#endregion

		#region カルテ描画

		public static bool IsPrintKarte(KarteRenderType krt) { return krt != KarteRenderType.Render; }
		public static bool IsPaginate(KarteRenderType krt) { return krt == KarteRenderType.Paginate; }

		public static SizeF FormatComment(Graphics g, KarteComment kc, Font font, Brush brush, Pen pen, StringFormat sf, RenderRegion rr,
			float dxFirstLine, float dxWidth, ArrayList alOutLines, float fLineGap, KarteRenderType krt)
		{
			throw new NotImplementedException();
		}

		public static void DrawComment(Graphics g, KarteComment kc, Rectangle rect, RenderRegion rr) { throw new NotImplementedException(); }

		public static void DrawComment(Graphics g, Font font, Brush brush, Pen pen, StringFormat sf, RenderRegion rr, RectangleF rect, ArrayList alLines,
			KarteRenderType krt, bool b, float fMaxLen)
		{
			throw new NotImplementedException();
		}

		public static void DrawString(Graphics g, string str, Font font, Brush brush, RectangleF rect, StringFormat sf, KarteRenderType krt) { throw new NotImplementedException(); }

		public static float ShowToothFace(Graphics g, string str, Font font, Brush brush, Pen pen, RectangleF rect, StringFormat sf, ToothCollection tsExtra,
			RenderRegion rr, KarteRenderType krt)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// ScaleTransform(fZoom) 後の座標系に矩形を合わせる
		/// </summary>
		public static RectangleF ScaleRectangle(RectangleF rect, float fZoom)
		{
			return new RectangleF(rect.X / fZoom, rect.Y / fZoom, rect.Width / fZoom, rect.Height / fZoom);
		}

		public static string TreatmentStringFromMaster(string strText, int iMultiple) { throw new NotImplementedException(); }
		public static string MergeScoreStringFromMaster(int iScore, int iMultiple, string strCurrent) { throw new NotImplementedException(); }

		#endregion

		#region コメントの部位 (n 番目の☆が sus[n])

		private static int CountSiteMarks(string strText, int ich)
		{
			int n = 0;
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
			if (ich < 0 || ich >= strText.Length || strText.IndexOf('☆', ich) < 0) return -1;
			return CountSiteMarks(strText, ich);
		}

		/// <summary>
		/// キャレット位置 (直後または直前) の☆の部位
		/// </summary>
		public static SiteUnit GetSite(string strText, int ich, SiteUnitCollection sus)
		{
			int i = -1;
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
			int iEnd = Math.Min(iSelStart + iSelLength, strText.Length);
			for (int i = iEnd - 1; i >= iSelStart && i >= 0; i--)
			{
				if (strText[i] != '☆') continue;
				int n = CountSiteMarks(strText, i);
				if (n < sus.Count) sus.RemoveAt(n);
			}
		}

		public static int[] ParseDiseaseCompanionItem(string str) { throw new NotImplementedException(); }
		public static string GetDateCommentString(Karte karte, int iCodeNumber, DateTime dt, bool b, ToothCollection ts) { throw new NotImplementedException(); }
		public static string ShowDateCommentForm(Karte karte, int iCodeNumber, string strComment, DateTime dt, bool b) { throw new NotImplementedException(); }
		public static string ShowDateCommentForm(Karte karte, string strLabel, string strComment, DateTime dt, bool b1, bool b2) { throw new NotImplementedException(); }

		#endregion

		#region 画面・その他

		public static void ShowNoPrinter(PrinterDocumentType pdt) { throw new NotImplementedException(); }
		public static void ShowAddTreatmentForm(ListBox lb) { throw new NotImplementedException(); }
		public static TreatmentRowCollection ShowDentureForm(DateTime dt, DiagnosisUnit di, Karte karte, Font font) { throw new NotImplementedException(); }
		public static bool ShowEditToothForm(EditToothForm.EditType et, PatientData pd) { throw new NotImplementedException(); }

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
			return "";
		}

		/// <summary>
		/// 都道府県番号 2 桁 (UK/IR レコード)
		/// </summary>
		public static string GetSafePrefecturesID()
		{
			return Global.PrefecturesID.ToString("00");
		}

		public static string ToothTypeString(ToothSite ts) { throw new NotImplementedException(); }
		public static string HookToothString(ToothSite ts) { throw new NotImplementedException(); }

		public static bool CalcJawCount(ToothCollection ts, bool bTeethMap, out int iOneThirdJaw, out int iOneThirdJawPlus) { throw new NotImplementedException(); }

		#endregion
	}
}
