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
		public static bool IsFeeItem(int iCodeNumber) { return IsFirstFeeItem(iCodeNumber) || IsRegularFeeItem(iCodeNumber); }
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
			throw new NotImplementedException();
		}

		public static ExtraFeeItem GetExtraFeeItem(ExtraFeeType eft) { throw new NotImplementedException(); }
		public static TreatmentUnit GetExtraFeeRow(CureUnit cu) { throw new NotImplementedException(); }
		public static string BuildExtraFeeString(CureUnit cu, string strPrefix, DateTime dt) { throw new NotImplementedException(); }

		public static bool IsAcuteResponse(int iCodeNumber) { return Array.IndexOf(_AcuteResponses, iCodeNumber) >= 0; }
		public static bool IsConsultancyFee(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsConsultancyFee(TreatmentRow tr) { throw new NotImplementedException(); }
		public static TreatmentUnit ReplaceRealData(FeeType ft, TreatmentUnit tu, bool bInfant, DateTime dt) { throw new NotImplementedException(); }

		#endregion

		#region 処置の種類

		public static bool IsComment(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsComment(TreatmentRow tr) { throw new NotImplementedException(); }
		public static bool IsExtract(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsExtract(TreatmentRow tr) { throw new NotImplementedException(); }
		public static bool IsExtract(TreatmentRowCollection trs) { throw new NotImplementedException(); }
		public static bool IsHemisection(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsRemove(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsRemove(TreatmentRow tr) { throw new NotImplementedException(); }
		public static bool IsCut(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsCut(TreatmentRow tr) { throw new NotImplementedException(); }
		public static bool IsDenture(SiteUnitCollection sus) { throw new NotImplementedException(); }
		public static bool IsDenture(SiteUnit su) { throw new NotImplementedException(); }
		public static bool IsDenture(TreatmentRow tr) { throw new NotImplementedException(); }
		public static bool IsDentureRepair(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsDateCommentTreatment(TreatmentRow tr) { throw new NotImplementedException(); }
		public static bool IsDirectCapping(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsCareInfomation(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsCareInfomation(TreatmentRow tr) { throw new NotImplementedException(); }

		public static bool IsOtherAreaComment(TreatmentRow tr)
		{
			return tr.Contain(GetXRayOtherAreaCommentCodeNumber());
		}

		public static int[] GetXRayOtherAreaCommentCodeNumber() { throw new NotImplementedException(); }
		public static bool IsRezeptPrintException(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsScaling(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsPExamine(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsPExamine(TreatmentRow tr) { throw new NotImplementedException(); }
		public static bool IsPExamineOnly(TreatmentRow tr) { throw new NotImplementedException(); }
		public static bool IsComplexExamine(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsReComplexExamine(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsMixedDentitionPeriod(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsReMixedDentitionPeriod(int iCodeNumber) { throw new NotImplementedException(); }
		public static bool IsSPT(TreatmentRow tr) { throw new NotImplementedException(); }
		public static bool IsPSpecialMedicine(TreatmentRow tr) { throw new NotImplementedException(); }
		public static bool IsPActivityTreatment(TreatmentRow tr, DiagnosisUnit di) { throw new NotImplementedException(); }
		public static ActivityAssumption GetPTreatmentMethod(DiagnosisUnit di) { throw new NotImplementedException(); }
		public static ActivityAssumption GetPTreatmentMethod(TreatmentRow tr, DiagnosisUnit di) { throw new NotImplementedException(); }
		public static int GetSurgicalOperationIndex(TreatmentRow tr) { throw new NotImplementedException(); }
		public static string GetPTreamtmentString(ActivityAssumption aa) { throw new NotImplementedException(); }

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

		public static string PublicTypeStrignFromPublicNumber(string strPublicNumber) { throw new NotImplementedException(); }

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
