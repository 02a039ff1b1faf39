/*
 * Builds the comma-separated record lines of a receipt file, one string per call, plus the header
 * and data lines of a second numbered format ("Csv22"). Treatment records (IY, SS, SI, TO, CO) all
 * begin with the prefix from GenerateCommonTreatmentRecord. All but CO end with the 31 day columns
 * from GenerateDayDate, and each caller writes the comma before that block. Office fields come
 * fresh from Global.OfficeInfoSetting on every call and are width-converted with StrConv.
 * GetUkeFilePath builds the per-month output path, and CheckDelayRezept scans an existing file for
 * one code.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace GarreRen.AllaRa
{
    public static class CsvReceUtil
    {
        /// <summary>
        /// Public and not readonly, so any caller can reassign this default file name for the whole
        /// process.
        /// </summary>
        public static string UkeFile = "RECEIPTS.UKE";

        /// <summary>
        /// Converts half-width characters to full-width through StrConv with VbStrConv.Wide and
        /// locale ID 1041. The TO record uses it for alias extra text.
        /// </summary>
        public static string ToWideChar(string str)
        {
            return Microsoft.VisualBasic.Strings.StrConv(str, Microsoft.VisualBasic.VbStrConv.Wide, 1041);
        }

        /// <summary>
        /// 医院名称を取得し、全角にして返す.
        /// </summary>
        public static string GetOfficeName()
        {
            // Office info is looked up on each call, always for PrintDocumentType.Default, so a
            // changed setting shows up in the next record built.
            return Microsoft.VisualBasic.Strings.StrConv(Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Default).Name, Microsoft.VisualBasic.VbStrConv.Wide, 1041);
        }

        /// <summary>
        /// 医院開設者を取得し、全角にして返す.
        /// </summary>
        public static string GetOfficeOwner()
        {
            return Microsoft.VisualBasic.Strings.StrConv(Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Default).Owner, Microsoft.VisualBasic.VbStrConv.Wide, 1041);
        }

        /// <summary>
        /// 医院住所を取得し、全角にして返す.
        /// </summary>
        public static string GetOfficeAddress()
        {
            return Microsoft.VisualBasic.Strings.StrConv(Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Default).Address, Microsoft.VisualBasic.VbStrConv.Wide, 1041);
        }

        /// <summary>
        /// 医院電話番号を取得し、半角にして返す.
        /// </summary>
        public static string GetOfficePhone()
        {
            // Unlike the name, owner and address getters, the phone is converted with
            // VbStrConv.Narrow, so this field is written in half-width characters.
            return Microsoft.VisualBasic.Strings.StrConv(Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Default).Phone, Microsoft.VisualBasic.VbStrConv.Narrow, 1041);
        }

        /// <summary>
        /// Returns the era code, a two-digit era year and a two-digit month. The day is added only
        /// when strFormat is exactly "GYYMMDD"; any other string, such as "GYYMM", gives five
        /// characters. Example: if Util reports era 令和 and year "3" for the 7th of May, "GYYMMDD"
        /// yields "5030507".
        /// </summary>
        public static string ToDateString(DateTime dt, string strFormat)
        {
            string strGen;
            // The era is mapped to its single-digit code: 明治 1, 大正 2, 昭和 3, 平成 4, 令和 5.
            // Any other era is written as 昭和.
            switch (Util.DateStringFromObject(dt, "gg"))
            {
                case "平成":
                    strGen = "4";
                    break;
                case "明治":
                    strGen = "1";
                    break;
                case "大正":
                    strGen = "2";
                    break;
                case "令和":
                    strGen = "5";
                    break;
                case "昭和":
                default:
                    strGen = "3";
                    break;
            }
            // PadLeft keeps the year at two digits whether Util returns "3" or "03".
            strGen += Util.DateStringFromObject(dt, "yy").PadLeft(2, '0');
            strGen += dt.Month.ToString("00");
            if (strFormat == "GYYMMDD")
                strGen += dt.Day.ToString("00");
            return strGen;
        }

        /// <summary>
        /// Concatenates a two-digit code for each enabled clinic flag, with no separator, in
        /// ascending code order; that is why R4 ("04") is tested before R3 ("05"). Example: only
        /// ProsthesisManagement and Labo set gives "0110". With no flag set the result is empty.
        /// </summary>
        public static string PermissionString(DateTime dtTarget)
        {
            StringBuilder sb = new StringBuilder();

            if (Global.Setting.Clinic.ProsthesisManagement) sb.Append("01");
            if (Global.Setting.Clinic.R1) sb.Append("02");
            if (Global.Setting.Clinic.R2) sb.Append("03");
            if (Global.Setting.Clinic.R4) sb.Append("04");
            if (Global.Setting.Clinic.R3) sb.Append("05");
            if (Global.Setting.Clinic.R5) sb.Append("06");
            if (Global.Setting.Clinic.R6) sb.Append("07");
            if (Global.Setting.Clinic.Labo) sb.Append("10");
            if (Global.Setting.Clinic.AllowDetailedReceipt) sb.Append("11");

            return sb.ToString();
        }

        /// <summary>
        /// Builds the UK header line: the given id, the prefecture ID, a fixed 3, the license ID
        /// for dtTarget, an empty field, the full-width office name, the submission era year-month,
        /// the permission codes and a fixed "00". dtTarget is used only for the license lookup.
        /// </summary>
        public static string GenerateRecordUK(int id, DateTime dtSubmit, DateTime dtTarget)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("UK,");
            sb.Append(id);
            sb.Append(',');
            sb.Append(GlobalMethod.GetSafePrefecturesID());
            sb.Append(',');
            sb.Append("3,");
            sb.Append(EagleLicense.GetID(dtTarget));
            sb.Append(',');
            // The second comma leaves an empty field between the license ID and the office name.
            sb.Append(',');
            sb.Append(GetOfficeName());
            sb.Append(',');
            sb.Append(ToDateString(dtSubmit, "GYYMM"));
            sb.Append(',');
            sb.Append(PermissionString(dtSubmit));
            sb.Append(',');
            sb.Append("00");

            return sb.ToString();
        }

        /// <summary>
        /// Builds the closing GO line. Example: 12 records totalling 3450 points gives
        /// "GO,12,3450,99".
        /// </summary>
        public static string GenerateRecordGO(int iTotalCount, int iTotalScore)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("GO,");
            sb.Append(iTotalCount);
            sb.Append(',');
            sb.Append(iTotalScore);
            sb.Append(',');
            sb.Append("99");
            return sb.ToString();
        }

        /// <summary>
        /// Builds an IY (drug) line: common prefix, drug code, quantity, score, multiple, a
        /// classification code and the day columns.
        /// </summary>
        public static string GenerateIYRecord(int iDistinctionCode, char chDiv, DateTime dt, MedicineRecordBase mrb, MedicineClassify mc, bool bMixDrug, int iMixDrugScore)
        {
            StringBuilder sb = new StringBuilder();

            GenerateCommonTreatmentRecord(sb, "IY", iDistinctionCode, chDiv);

            sb.Append(mrb.CodeNumber.ToString());
            sb.Append(',');
            // "#.#" writes at most one decimal and no leading zero, so 2.5 gives "2.5", 3 gives
            // "3" and 0.5 gives ".5". A zero quantity or the OA classification leaves the field
            // empty.
            if (mrb.Value != 0 && mc != MedicineClassify.OA)
                sb.Append(mrb.Value.ToString("#.#"));
            sb.Append(',');
            // A positive iMixDrugScore replaces the drug's own score. When bMixDrug is true and
            // iMixDrugScore is not positive, the score field stays empty. A score of zero or less
            // is never written. Example: bMixDrug true with 0 gives an empty field; with 42 it
            // gives "42".
            int iScore = mrb.GetScore(dt);
            bool bAppendScore = bMixDrug == false || iMixDrugScore > 0;
            if (iMixDrugScore > 0)
                iScore = iMixDrugScore;
            if (iScore > 0)
            {
                if (bAppendScore)
                    sb.Append(iScore);
            }
            sb.Append(',');
            sb.Append(mrb.Multiple);
            sb.Append(',');

            // OAct and OA share code 6, and Special and Perio share 7, unlike their separate sort
            // positions. A classification not listed here writes nothing, which leaves an empty
            // field.
            switch (mc)
            {
                case MedicineClassify.Internal:
                    sb.Append(1);
                    break;
                case MedicineClassify.Once:
                    sb.Append(2);
                    break;
                case MedicineClassify.External:
                    sb.Append(3);
                    break;
                case MedicineClassify.Injection:
                    sb.Append(4);
                    break;
                case MedicineClassify.DentalOnly:
                    sb.Append(5);
                    break;
                case MedicineClassify.OAct:
                case MedicineClassify.OA:
                    sb.Append(6);
                    break;
                case MedicineClassify.Special:
                case MedicineClassify.Perio:
                    sb.Append(7);
                    break;
            }
            sb.Append(',');
            // The multiple goes into the column of the treatment day.
            sb.Append(GenerateDayDate(dt.Day, mrb.Multiple));

            return sb.ToString();
        }

        /// <summary>
        /// Builds the IY line for the gas record with the fixed distinction code 54. Of the
        /// CalcLaughingGas outputs, only fSevoHalane and iTotalAmount are written here.
        /// </summary>
        public static string GenerateIYRecord(char chDiv, DateTime dt, PrintLaughingGas plg)
        {
            float fGas, fSevoHalane, fEther, fDesflurane, fEsflurane;
            int iTotalAmount, iInducePrice;
            GlobalMethod.CalcLaughingGas(plg, out fGas, out fSevoHalane, out fEther, out fDesflurane, out fEsflurane, out iTotalAmount, out iInducePrice);
            StringBuilder sb = new StringBuilder();

            GenerateCommonTreatmentRecord(sb, "IY", 54, chDiv);

            sb.Append(MasterBase.Master.LaughingGas.GetGasMaker());
            sb.Append(',');
            // The quantity is fSevoHalane times the fixed factor 1.965, written with default float
            // formatting. It is written even when it is zero.
            float fActualGas = fSevoHalane * 1.965f;
            sb.Append(fActualGas);
            sb.Append(',');
            if (iTotalAmount > 0)
                sb.Append(iTotalAmount);
            sb.Append(',');
            // Multiple 1 and classification code 6 are fixed, and the day column for dt gets 1.
            sb.Append(1);
            sb.Append(',');
            sb.Append(6);
            sb.Append(',');
            sb.Append(GenerateDayDate(dt.Day, 1));

            return sb.ToString();
        }

        /// <summary>
        /// Builds the TO line for the gas record with distinction code 54. The fields are the
        /// cylinder code, the fDesflurane amount, an empty field, the oxygen price, a fixed code,
        /// four empty fields, the induction price, multiple 1 and the day columns for dtTarget.
        /// </summary>
        public static string GenerateTORecord(char chDiv, PrintLaughingGas plg, DateTime dtTarget)
        {
            float fGas, fSevoHalane, fEther, fDesflurane, fEsflurane;
            int iTotalAmount, iInducePrice;
            GlobalMethod.CalcLaughingGas(plg, out fGas, out fSevoHalane, out fEther, out fDesflurane, out fEsflurane, out iTotalAmount, out iInducePrice);
            StringBuilder sb = new StringBuilder();

            GenerateCommonTreatmentRecord(sb, "TO", 54, chDiv);

            int iCode = 0;
            // The match is exact and case-sensitive. A cylinder string not listed leaves iCode at
            // 0, so the code field is written empty.
            switch (plg.OxygenCylinder)
            {
                case "CE":
                    iCode = 739200000;
                    break;
                case "LGC":
                    iCode = 739210000;
                    break;
                case "大型ボンベ":
                    iCode = 739220000;
                    break;
                case "小型ボンベ":
                    iCode = 739230000;
                    break;
            }
            if (iCode > 0)
                sb.Append(iCode);
            sb.Append(',');
            if (fDesflurane > 0.0f)
                sb.Append(fDesflurane);
            sb.Append(',');
            sb.Append(',');
		    sb.Append(plg.OxygenPrice);
            sb.Append(',');
            sb.Append(770020070);
            sb.Append(',');
            sb.Append(',');
            sb.Append(',');
            sb.Append(',');
            sb.Append(',');
            // The induction price is written only when positive; otherwise its field stays empty.
            if (iInducePrice > 0)
                sb.Append(iInducePrice);
            sb.Append(',');
            sb.Append(1);
            sb.Append(',');
            sb.Append(GenerateDayDate(dtTarget.Day, 1));
            return sb.ToString();
        }

        /// <summary>
        /// Builds an SS line: the common prefix, the code, the optional numeric value and an empty
        /// tooth field. Then come (additional code, value) pairs padded to 35 pairs, the score, the
        /// multiple and the day columns.
        /// </summary>
        public static string GenerateSSRecord(int iDistinctionCode, char chDiv, int iScore, int iMultiple, UniversalTreatmentRecord utr, DateTime dtTarget)
        {
            StringBuilder sb = new StringBuilder();

            GenerateCommonTreatmentRecord(sb, "SS", iDistinctionCode, chDiv);

            sb.Append(utr.CodeNumber.ToString());
            sb.Append(',');
            if (utr.NumericData != null)
                sb.Append(utr.NumericData.Value);
            sb.Append(',');
            sb.Append(','); // 歯式（本体）
            int kk = 0;
            while (kk < utr.UniversalTreatmentAdditionalCode.Length)
            {
                UniversalTreatmentAdditionalCode sub = utr.UniversalTreatmentAdditionalCode[kk];
                sb.Append(sub.Code);
                sb.Append(',');
                if (sub.NumericData != null)
                {
                    float fValue = sub.NumericData.Value;
                    if (sub.Code == "CC001")	// 周術期口腔機能管理(Ⅰ)
                        fValue *= 30;	// CSVでは「×30（日）」と日数をかける必要がある
                    sb.Append(fValue);
                }
                sb.Append(',');
                ++kk;
            }
            // Padding fills the unused pairs up to 35. Example: 2 additional codes add 33 empty
            // pairs. With more than 35 codes no padding is added and the line grows by the extra
            // pairs.
            for (int ii = kk; ii < 35; ++ii)
            {
                sb.Append(',');
                sb.Append(',');
            }
            // The score and multiple fields are left empty when not positive, but GenerateDayDate
            // still writes iMultiple, including 0.
            if (iScore > 0)
                sb.Append(iScore);
            sb.Append(',');
            if (iMultiple > 0)
                sb.Append(iMultiple);
            sb.Append(',');
            sb.Append(GenerateDayDate(dtTarget.Day, iMultiple));

            return sb.ToString();
        }

        /// <summary>
        /// Builds 31 day fields, with iMultiple in field iDay and the rest empty, with no leading
        /// comma. iDay-1 commas come before the value and 31-iDay after it. Example: day 3 with
        /// multiple 2 gives ",,2" followed by 28 commas. Day 31 has no trailing comma.
        /// </summary>
        public static string GenerateDayDate(int iDay, int iMultiple)
        {
            StringBuilder sb = new StringBuilder();
            for (int kk = 1; kk < iDay; ++kk)
                sb.Append(',');
            sb.Append(iMultiple);
            for (int kk = iDay; kk < 31; ++kk)
                sb.Append(',');
            return sb.ToString();
        }

        /// <summary>
        /// Builds an SI line: the same prefix and code and value fields as SS, with no tooth or
        /// additional-code fields, then the score, multiple and day columns.
        /// </summary>
        public static string GenerateSIRecord(int iDistinctionCode, char chDiv, int iScore, int iMultiple, UniversalTreatmentRecord utr, DateTime dtTarget)
        {
            StringBuilder sb = new StringBuilder();

            GenerateCommonTreatmentRecord(sb, "SI", iDistinctionCode, chDiv);

            sb.Append(utr.CodeNumber.ToString());
            sb.Append(',');
            if (utr.NumericData != null)
                sb.Append(utr.NumericData.Value);
            sb.Append(',');
            if (iScore > 0)
                sb.Append(iScore);
            sb.Append(',');
            if (iMultiple > 0)
                sb.Append(iMultiple);
            sb.Append(',');
            sb.Append(GenerateDayDate(dtTarget.Day, iMultiple));
            return sb.ToString();
        }

        /// <summary>
        /// Builds a general TO line. The code field comes from utr.CodeNumber, while iCodeNumber is
        /// used only to look up the alias text. The multiple is always written here, even when zero
        /// or negative, unlike in SS and SI.
        /// </summary>
        public static string GenerateTORecord(int iDistinctionCode, char chDiv, int iCodeNumber, int iScore, int iMultiple, UniversalTreatmentRecord utr, DateTime dtTarget)
        {
            StringBuilder sb = new StringBuilder();

            GenerateCommonTreatmentRecord(sb, "TO", iDistinctionCode, chDiv);

            sb.Append(utr.CodeNumber.ToString());
            sb.Append(',');
            if (utr.NumericData != null)
                sb.Append(utr.NumericData.Value);
            sb.Append(',');
            sb.Append(',');
            sb.Append(','); // 歯式に関するデータ
            int kk = 0;
            while (kk < utr.UniversalTreatmentAdditionalCode.Length)
            {
                UniversalTreatmentAdditionalCode sub = utr.UniversalTreatmentAdditionalCode[kk];
                sb.Append(sub.Code);
                sb.Append(',');
                if (sub.NumericData != null)
                {
                    sb.Append(sub.NumericData.Value);
                }
                sb.Append(',');
                ++kk;
            }
            // Pads to two (code, value) pairs. More than two additional codes extend the line
            // beyond the fixed layout.
            for (int ii = kk; ii < 2; ++ii)
            {
                sb.Append(',');
                sb.Append(',');
            }
            Alias al = TreatmentAlias.GetAlias(iCodeNumber);
            // The alias extra text is written full-width only when an alias exists and its text is
            // non-empty; otherwise the field stays empty.
            if (al != null && string.IsNullOrEmpty(al.ExtraText) == false)
                sb.Append(CsvReceUtil.ToWideChar(al.ExtraText));
            sb.Append(',');
            if (iScore > 0)
                sb.Append(iScore);
            sb.Append(',');
            sb.Append(iMultiple);
            sb.Append(',');
            sb.Append(GenerateDayDate(dtTarget.Day, iMultiple));
            return sb.ToString();
        }

        /// <summary>
        /// Builds a CO comment line: the code, the full-width comment, the teeth as CSV when given,
        /// then five trailing commas. It has no day columns.
        /// </summary>
        public static string GenerateCORecord(int iDistinctionCode, char chDiv, int iCodeNumber, string strComment, ToothCollection teeth)
        {
            StringBuilder sb = new StringBuilder();

            GenerateCommonTreatmentRecord(sb, "CO", iDistinctionCode, chDiv);

            sb.Append(iCodeNumber.ToString());
            sb.Append(',');
            sb.Append(Util.WideString(strComment));
            sb.Append(',');
            if (teeth != null)
                sb.Append(teeth.ToCsv());
            sb.Append(',');
            sb.Append(',');
            sb.Append(',');
            sb.Append(',');
            sb.Append(',');
            return sb.ToString();
        }

        /// <summary>
        /// Writes the shared prefix: the type, the distinction code padded to two digits (empty
        /// when 0 or less), and the division character. Example: ("SS", 3, '1') gives "SS,03,1,". A
        /// code of 100 or more writes three digits.
        /// </summary>
        private static void GenerateCommonTreatmentRecord(StringBuilder sb, string strType, int iDistinctionCode, char chDiv)
        {
            sb.Append(strType);
            sb.Append(',');
            if (iDistinctionCode > 0)
                sb.Append(iDistinctionCode.ToString("00"));
            sb.Append(',');
            sb.Append(chDiv);
            sb.Append(',');
        }

        /// <summary>
        /// Reads fixed positions 35 and 36 of rpd.Outline. Position 35 equal to "2公費" gives '5' and
        /// wins over the flag. Position 36 equal to "1単独", or bExcludePublicInsuranceTarget, gives
        /// '1'. Everything else gives '2'.
        /// </summary>
        public static char GetInsuranceDivision(RezeptPrintData rpd, bool bExcludePublicInsuranceTarget)
        {
            if (rpd.Outline[35] == "2公費")
                return '5';

            if (rpd.Outline[36] == "1単独" || bExcludePublicInsuranceTarget)
                return '1';

            return '2';
        }

        /// <summary>
        /// 診療区分の並び順を返す
        /// </summary>
        public static int SortOrderFromMedicineClassify(MedicineClassify mc)
        {
            // OA and OAct sort at 6 and 7, and Special and Perio at 8 and 9, each apart. Any
            // unlisted classification returns 0 and so sorts first.
            switch (mc)
            {
                case MedicineClassify.Internal:
                    return 1;
                case MedicineClassify.Once:
                    return 2;
                case MedicineClassify.External:
                    return 3;
                case MedicineClassify.Injection:
                    return 4;
                case MedicineClassify.DentalOnly:
                    return 5;
                case MedicineClassify.OA:
                    return 6;
                case MedicineClassify.OAct:
                    return 7;
                case MedicineClassify.Special:
                    return 8;
                case MedicineClassify.Perio:
                    return 9;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns an empty string when CNT is 0 or less, so callers can add the result without
        /// checking.
        /// </summary>
        public static string Csv22Header(int SEIDO_NO, int CNT, DateTime TEISHUTSU_DATE)
        {
            StringBuilder sb = new StringBuilder();

            if (CNT > 0)
            {
                sb.Append("0,");						// レコード識別 
                sb.Append(SEIDO_NO.ToString("00"));	// 制度No.
                sb.Append(',');
                // The license ID is taken for the month before submission. Example: a submission
                // in April looks up March.
                DateTime dt = TEISHUTSU_DATE.AddMonths(-1);
                sb.Append(EagleLicense.GetID(dt));		// 都道府県番号
                sb.Append(',');
                sb.Append("3,");
                sb.Append(GetOfficeName());	// 届出先名称
                sb.Append(',');
                sb.Append(',');
                sb.Append(GetOfficeOwner());	// 届出先開設者（全角で半角スペースあり）
                sb.Append(',');
                sb.Append(GetOfficeAddress());	// 届出先住所（全角で与えられた文字をそのまま出力）
                sb.Append(',');
                sb.Append(',');
                sb.Append(GetOfficePhone());			// 届出先電話番号
                sb.Append(',');
                sb.Append(CNT.ToString());			// 請求レコード件数(20以下)
                sb.Append(',');
                // Unlike the data lines, the header date includes the day.
                sb.Append(ToDateString(TEISHUTSU_DATE, "GYYMMDD"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds one "1" data line. The payer number and the name are written as given, with no
        /// width conversion, and the line ends with two empty fields.
        /// </summary>
        public static string Csv22Data(DateTime SEIKYU_DATE, int SEQ, string FUTANSHA_NO, DateTime SHINRYO_DATE, string JUKYUSHA_NO, string JUKYUSHA_NAME, DateTime BIRTHDAY, int FUTANWARI, int SHIN_SHO_CNT, int HOKEN_TENSU, int CHOSHUGAKU)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("1,");						// レコード識別
            sb.Append(ToDateString(SEIKYU_DATE, "GYYMM"));
            sb.Append(',');
            sb.Append(SEQ.ToString());				// 請求書種別番号:連番で
            sb.Append(',');
            sb.Append(FUTANSHA_NO);						// 負担者番号
            sb.Append(',');
            sb.Append(ToDateString(SHINRYO_DATE, "GYYMM"));
            sb.Append(',');
            sb.Append("2,");						//	レセプト科目（2:歯科）
            // Pads to ten characters with leading spaces; a longer number is written unchanged.
            sb.Append(JUKYUSHA_NO.PadLeft(10, ' '));	// 受給者番号
            sb.Append(',');
            sb.Append(JUKYUSHA_NAME);						// 氏名（レセプト上での氏名）
            sb.Append(',');
            sb.Append(ToDateString(BIRTHDAY, "GYYMMDD"));
            sb.Append(',');
            sb.Append(FUTANWARI.ToString());			//	保険者との公費・保険の負担割合 1 or 0
            sb.Append(',');
            sb.Append(SHIN_SHO_CNT.ToString());			// この請求書の対象となる診療実日数
            sb.Append(',');
            sb.Append(HOKEN_TENSU.ToString());			// この請求書の負担者の負担対象となる診療点数
            sb.Append(',');
            sb.Append(CHOSHUGAKU.ToString());			// この請求書における一部負担金の合計
            sb.Append(',');
            sb.Append(',');								// 給付の制限
            sb.Append(',');								// 調剤報酬点数区分
            return sb.ToString();
        }

        /// <summary>
        /// Builds the path: the Personal folder, a fixed base folder, a month folder, strFolder,
        /// then the file name. The month folder uses the culture's "y" (year-month) format and the
        /// following month's number. Example: a December target gets "(1月提出)", because AddMonths(1)
        /// rolls into January.
        /// </summary>
        public static string GetUkeFilePath(DateTime dtTarget, string strFolder, string strFileName)
        {
            string base_dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "イーグルレセプトファイル");
            base_dir = Path.Combine(base_dir, dtTarget.ToString("y") + "診療分(" + dtTarget.AddMonths(1).Month.ToString() + "月提出)");
            base_dir = Path.Combine(base_dir, strFolder);
            return Path.Combine(base_dir, strFileName);
        }

        /// <summary>
        /// RECEIPTS.UKEに遅延理由が記載されているかどうかを返す.
        /// </summary>
        public static bool CheckDelayRezept(string strPath)
        {
            // Returns true as soon as any line contains "820000023" anywhere as a substring. A
            // missing file, or any exception while reading, results in false.
            try
            {
                if (File.Exists(strPath))
                {
                    string[] lines = File.ReadAllLines(strPath);
                    foreach (string l in lines)
                    {
                        if (l.IndexOf(820000023.ToString()) >= 0)
                            return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
