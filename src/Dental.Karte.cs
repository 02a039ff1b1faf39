/*
 * Builds chart and receipt print data and fee totals for one patient from its daily rows (each
 * DailyUnit holds CureUnits, which hold DiagnosisUnits) and from the insurance Profiles in force
 * on given dates. The print builders fill fixed-slot string arrays and compose digit strings in
 * which each field is followed by a Util.CalcCheckDigit result. The fee methods walk the rows that
 * fall in a date range and call CureUnit.GetFee with the profile's BurdenData. The receipt builder
 * uses the unset-month lookups, adjusts the first date using neighbouring profiles and takes its
 * totals from the fee methods. Several lookups return the first or last match in stored row order,
 * so their results depend on that order.
 */
namespace GarreRen.AllaRa
{
	using System;
	using System.Xml.Serialization;
    using System.Linq;
    using System.Diagnostics;

    /// <summary>
    /// Karte の概要の説明です。
    /// </summary>
    public partial class Karte
    {
        /// <summary>
        /// Returns an item for the first pending diagnosis found in rows before dt, or null. Three
        /// conditions return null: dt falls inside the exclusion window, dt's month already has a
        /// row, or nothing qualifies.
        /// </summary>
        public ArtificialSetListItem GenerateUnsetData(DateTime dt)
        {
            // ExcludeUnset counts as set only when its ticks are non-zero. When set, any dt on or
            // before it is rejected.
            if (ExcludeUnset.Ticks > 0
                && dt <= ExcludeUnset)
            {
                return null;
            }

            // 指定月に非算定データがあれば何も返さない
            foreach (DailyUnit du in Rows)
            {
                // Any row dated in dt's year and month suppresses the result, whatever that row's
                // flags are.
                if (du.CureDate.Year == dt.Year
                    && du.CureDate.Month == dt.Month)
                {
                    return null;
                }
            }

            // 作るべき項目の列挙
            string[] arySetNames = { "義歯Imp-BT",
                                     "義歯BT",
										"義歯TF",
										"義歯修理-Imp-BT",
										"義歯修理-Imp",
										"義歯修理BT",
										"裏装Imp-BT",
										"裏装BT",
										"増歯-Imp-BT"};

            // The master is chosen for dt, so the MakeArtificialSet flag follows the rules in
            // force on that date.
            Activity activityMaster = MasterBase.GetActivityMaster(dt);

            DateTime dtExcludeMonth = ExcludeUnset;
            // First day of the month after ExcludeUnset. For example, an exclusion on the 15th of
            // a month gives the 1st of the next month.
            DateTime dtNextMonth
                = new DateTime(dtExcludeMonth.Year, ExcludeUnset.Month, 1).AddMonths(1);

            foreach (DailyUnit du in Rows)
            {
                // Only rows dated before dt are examined.
                if (dt <= du.CureDate.Date)
                {
                    continue;
                }
                // With an exclusion set, rows before the month after it are skipped, so that whole
                // month is also excluded.
                if (ExcludeUnset.Ticks > 0
                    && dtNextMonth > du.CureDate.Date)
                {
                    continue;
                }

                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (DiagnosisUnit diIter in cu.DiagnosisUnitList)
                    {
                        bool bOldRule = arySetNames.Contains(diIter.ActivityName);
                        ActivityPack ap = activityMaster.GetActivityPack(diIter.ActivityName);
                        bool bNewRule = (ap != null && ap.MakeArtificialSet);
                        if (!bOldRule && !bNewRule)
                            continue;
                        // Completed items are skipped. So are items whose CureID appears again in
                        // a later diagnosis unit, because FindNextCureID returns false for them.
                        if (diIter.Completed || !FindNextCureID(diIter))
                            continue;

                        // The first qualifying item wins. The name comes from the profile at dt,
                        // while SetDate comes from the row where the item was found.
                        ArtificialSetListItem rt = new ArtificialSetListItem();
                        rt.ActivityName = diIter.ActivityName;
                        rt.SetDate = du.CureDate;
                        rt.CodeNumber = PatientCodeNumber;
                        rt.Name = Profiles.GetProfileItemString("Name", dt);
                        return rt;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Walks every diagnosis unit in row order. After meeting diParam (by Equals), it returns
        /// false as soon as a later unit shares diParam's CureID. Otherwise it returns true,
        /// including when diParam is never found. Example: CureID 5 on rows 2 and 4 gives false for
        /// the row-2 unit and true for the row-4 unit.
        /// </summary>
        private bool FindNextCureID(DiagnosisUnit diParam)
        {
            bool bFind = false;
            foreach (DailyUnit du in Rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (DiagnosisUnit diTmp in cu.DiagnosisUnitList)
                    {
                        if (diTmp.Equals(diParam))
                        {
                            bFind = true;
                        }
                        else if (bFind && diParam.CureID == diTmp.CureID)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns a two-character code. The first character is "0" when the B5 setting is on,
        /// otherwise "1". The second is 1 for 社保 本人, 2 for other 社保 and 3 for every other insurance
        /// type. Example: B5 with 国保 gives "03".
        /// </summary>
        public String GetPrintKarteID(DateTime dt)
        {
            Profile pf = Profiles.GetProfile(dt);
            string strPaperType;
            if (Global.Setting.IsB5Karte)
            {
                strPaperType = "0";
            }
            else
            {
                strPaperType = "1";
            }
            string strInsuranceType = pf.GetProfileItemString("InsuranceType");
            if (strInsuranceType == "社保")
            {
                string strFamilyType = pf.GetProfileItemString("FamilyType");
                if (strFamilyType == "本人")
                {
                    return strPaperType + "1";
                }
                else
                {
                    return strPaperType + "2";
                }
            }
            else
            {
                return strPaperType + "3";
            }
        }
        /// <summary>
        /// Unlike GetPrintKarteID, 国保 has its own codes here. 社保 本人 gives 1 and other 社保 gives 2.
        /// 国保 本人 gives 3 and other 国保 gives 4. Any other insurance type gives 5.
        /// </summary>
        public int GetKartePaperType(DateTime dt)
        {
            Profile pf = Profiles.GetProfile(dt);

            string strInsuranceType = pf.GetProfileItemString("InsuranceType");
            string strFamilyType = pf.GetProfileItemString("FamilyType");
            if (strInsuranceType == "社保")
            {
                if (strFamilyType == "本人")
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else if (strInsuranceType == "国保")
            {
                if (strFamilyType == "本人")
                {
                    return 3;
                }
                else
                {
                    return 4;
                }
            }
            else
            {
                return 5;
            }
        }
        /// <summary>
        /// Slots are fixed positions in the chart layout. Slots 18, 22, 38–40, 43–54 and 57–66 are
        /// never written and stay empty.
        /// </summary>
        public string[] GenerateKarteOutlineData(DateTime dt)
        {
            string[] aryText = new string[73];
            ProfileItem pi;
            Profile pf = Profiles.GetProfile(dt);

            // Pre-filling every slot means unwritten slots print as "" instead of null.
            for (int i = 0; i < aryText.Length; i++)
            {
                aryText[i] = "";
            }

            BurdenData bd = pf.BurdenData;

            // The rates are integers, so division truncates. For example, 30 gives "3割" and 25
            // gives "2割".
            aryText[41] = (bd.BurdenRate / 10).ToString() + "割";
            aryText[42] = (bd.BenefitRate / 10).ToString() + "割";
            aryText[0] = PatientCodeNumber;
            aryText[1] = pf.GetProfileItemString("PublicNumber");
            aryText[2] = pf.GetProfileItemString("RecipientNumber");
            aryText[3] = pf.GetProfileItemString("PublicNumber2");
            aryText[4] = pf.GetProfileItemString("RecipientNumber2");
            aryText[5] = pf.GetProfileItemString("PublicNumber3");
            aryText[6] = pf.GetProfileItemString("RecipientNumber3");
            // Right-aligns the insurer number in eight characters, padding with spaces.
            aryText[7] = pf.GetProfileItemString("InsuranceNumber").PadLeft(8, ' ');
            aryText[8] = pf.GetProfileItemString("Phonetic");
            aryText[9] = pf.GetProfileItemString("Name");
            pi = pf.GetProfileItem("Birthday");
            // The birthday fills slot 72 as a whole formatted date and slots 10–13 as separate
            // parts, using the format strings passed to Util.DateStringFromObject.
            aryText[72] = Util.DateStringFromObject(pi.Value, "D");
            aryText[10] = Util.DateStringFromObject(pi.Value, "gg");
            aryText[11] = Util.DateStringFromObject(pi.Value, "yyy");
            aryText[12] = Util.DateStringFromObject(pi.Value, "MM");
            aryText[13] = Util.DateStringFromObject(pi.Value, "dd");
            aryText[14] = pf.GetProfileItemString("Gender");
            aryText[15] = pf.GetProfileItemString("ZipCode");
            aryText[16] = pf.GetProfileItemString("Address");
            aryText[17] = pf.GetProfileItemString("HomePhone");
            aryText[19] = pf.GetProfileItemString("Occupation");
            aryText[20] = pf.GetProfileItemString("Relation");

            pi = pf.GetProfileItem("IgnoreSymbol");
            if (!Util.BooleanFromObject(pi.Value))
            {
                aryText[21] = pf.GetProfileItemString("Symbol");
            }

            // The separator and SymbolNumber are appended even when Symbol was ignored, so slot 21
            // can begin with "・".
            pi = pf.GetProfileItem("IgnoreSymbolNumber");
            if (!Util.BooleanFromObject(pi.Value))
            {
                aryText[21] += "・" + pf.GetProfileItemString("SymbolNumber");
            }

            pi = pf.GetProfileItem("InsuranceValidDate");
            aryText[23] = Util.DateStringFromObject(pi.Value, "gg");
            aryText[24] = Util.DateStringFromObject(pi.Value, "yyy");
            aryText[25] = Util.DateStringFromObject(pi.Value, "MM");
            aryText[26] = Util.DateStringFromObject(pi.Value, "dd");
            aryText[27] = pf.GetProfileItemString("HolderName");
            pi = pf.GetProfileItem("AcquiredDate");
            aryText[28] = Util.DateStringFromObject(pi.Value, "gg");
            aryText[29] = Util.DateStringFromObject(pi.Value, "yyy");
            aryText[30] = Util.DateStringFromObject(pi.Value, "MM");
            aryText[31] = Util.DateStringFromObject(pi.Value, "dd");
            aryText[32] = pf.GetProfileItemString("OfficeAddress");
            aryText[33] = pf.GetProfileItemString("OfficePhone");
            aryText[34] = pf.GetProfileItemString("OfficeName");
            aryText[35] = pf.GetProfileItemString("InsurerAddress");
            aryText[36] = pf.GetProfileItemString("InsurerPhone");
            aryText[37] = pf.GetProfileItemString("InsurerName");
            aryText[55] = pf.GetProfileItemString("Complaint");
            aryText[56] = pf.GetProfileItemString("GetDiseaseList");
            // Slots 67–71 repeat identifying fields for a second position on the sheet.
            aryText[67] = PatientCodeNumber;
            aryText[68] = pf.GetProfileItemString("Name");
            aryText[69] = pf.GetProfileItemString("InsuranceType");
            aryText[70] = pf.GetProfileItemString("FamilyType");
            aryText[71] = pf.GetProfileItemString("AgeType");

            return aryText;
        }
        /// <summary>
        /// If dtStart is before the day after the profile's ValidDate, returns the date of the
        /// first row on or after that day. Otherwise, or when no row qualifies, returns dtStart.
        /// Example: ValidDate on the 10th, dtStart on the 3rd and rows on the 5th and 12th give the
        /// 12th.
        /// </summary>
        private DateTime GetPreviousFirstDate(Profile profile, DateTime dtStart, DateTime dt)
        {
            DateTime ptValidDate = profile.ValidDate.AddDays(1);
            if (dtStart.Date < ptValidDate.Date)
            {
                foreach (DailyUnit du in Rows)
                {
                    if (du.CureDate.Date >= ptValidDate.Date)
                    {
                        return du.CureDate;
                    }
                }
            }
            return dtStart;
        }

        /// <summary>
        /// Fills a 57-slot receipt array for the iProfile-th profile of dt's month. Slots 50 and 51
        /// hold the composed digit strings. strPublicNumber, strAgeType and strInsuranceNumber are
        /// reused as scratch buffers, so each holds different data at different points.
        /// </summary>
        private string[] GenerateRezeptOutlineData(DateTime dt, int iProfile)
        {
            string[] aryText = new string[57];
            string strPublicNumber;
            string strPublicNumber2;
            string strInsuranceNumber;
            int iIE = 0;
            int iIE2 = 0;
            ProfileItem pi;
            string strAgeType;
            bool bIgnorePrintPublicNumber;
            bool bBirthday = true;

            // In a month that holds an unset-charge row, the receipt year and month come from the
            // last earlier non-unset row, and day counts print as "0".
            bool bUnsetData = IsUnsetData(dt);
            DateTime dtTargetMonth = dt;
            if (bUnsetData)
            {
                dtTargetMonth = GetUnsetDate(dt);
            }
            // 2006/2/5 profile via issue#511
            int iProfileCount = Profiles.GetProfileCount(dt.Year, dt.Month);
            // The profile and its date range are picked by index within dt's month. iProfileCount
            // decides below whether a following profile exists.
            Profile profile = Profiles.GetProfile(dt.Year, dt.Month, iProfile);
            DateRange dateRange = Profiles.GetProfileDateRange(dt.Year, dt.Month, iProfile);
            OfficeInfoSetting ois = Global.OfficeInfoSetting;
            for (int i = 0; i < aryText.Length; i++)
            {
                aryText[i] = "";
            }

            aryText[0] = PatientCodeNumber;

            // Example: a year of 2005 prints as "17".
            aryText[1] = (dtTargetMonth.Year - 1988).ToString();
            aryText[2] = dtTargetMonth.Month.ToString();
            // Formats the prefecture ID with at least two digits, so 7 becomes "07".
            aryText[3] = Global.PrefecturesID.ToString("0#");

            BurdenData bd = profile.BurdenData;

            // iIE counts the public numbers present. The first counts when non-empty, the second
            // only when non-empty and not special. When printing is ignored the count is reset to
            // 0. iIE2 is 1 when an insurer number exists. Together they choose slot 36.
            bIgnorePrintPublicNumber = profile.IgnorePrintPublicNumber();

            // 公費番号
            strPublicNumber = profile.GetProfileItemString("PublicNumber");
            if (strPublicNumber != "")
            {
                iIE++;
            }
            // Keeps the first public number, because strPublicNumber is overwritten by each
            // following field read.
            strPublicNumber2 = strPublicNumber;

            // 公費番号２
            strPublicNumber = profile.GetProfileItemString("PublicNumber2");
            if ("" != strPublicNumber && false == Global.IsSpecialPublic(strPublicNumber))
            {
                iIE++;
            }


            if (true == bIgnorePrintPublicNumber)
            {
                iIE = 0;
            }


            // 保険者番号
            strPublicNumber = profile.GetProfileItemString("InsuranceNumber");
            if ("" != strPublicNumber)
            {
                iIE2++;
            }
            // A missing insurer number becomes eight spaces, which is the exact value the 公費 test
            // below compares against.
            strInsuranceNumber = strPublicNumber.PadLeft(8, ' ');

            strAgeType = profile.GetProfileItemString("AgeType");

            if (false == bIgnorePrintPublicNumber)
            {
                // 公費番号	
                aryText[7] = strPublicNumber2;

                // 受給番号
                aryText[8] = profile.GetProfileItemString("RecipientNumber").PadLeft(7, ' ');
            }

            // 保険組合せ
            strPublicNumber = profile.GetProfileItemString("InsuranceType");
            // 後期高齢者 leaves slot 33 empty but still uses the national office info. Only 社保 and 公費
            // switch to the social office info.
            PrintDocumentType type = PrintDocumentType.NationalInsurance;
            if (strPublicNumber == "後期高齢者")
            {
                aryText[33] = "";
            }
            else if (strPublicNumber == "社保" || strPublicNumber == "公費")
            {
                type = PrintDocumentType.SocialInsurance;
                aryText[33] = "1社";
            }
            else
            {
                aryText[33] = "2国";
            }
            OfficeInfo oi = ois.GetOfficeInfo(type);

            // 医療機関コード
            aryText[4] = EagleLicense.GetID(dt);

            // 保険者番号
            aryText[9] = strInsuranceNumber;

            ProfileItem piIgnoreSymbol = profile.GetProfileItem("IgnoreSymbol");
            // The item value must be a boxed bool here; a null or any other type makes the cast
            // throw.
            if (!(bool)piIgnoreSymbol.Value)
            {
                aryText[11] = profile.GetProfileItemString("Symbol");
            }

            ProfileItem piIgnoreSymbolNumber = profile.GetProfileItem("IgnoreSymbolNumber");
            if (!(bool)piIgnoreSymbolNumber.Value)
            {
                aryText[12] = profile.GetProfileItemString("SymbolNumber");
            }



            // 氏名
            aryText[13] = profile.GetProfileItemString("Name");
            aryText[54] = profile.GetProfileItemString("Phonetic");

            // 性別
            string strGender = profile.GetProfileItemString("Gender");
            // Prefixes "1" when the text contains 男 and "2" otherwise, so "男" becomes "1男". The
            // barcode code below reads this slot again.
            aryText[14] = (strGender.IndexOf('男') >= 0 ? "1" : "2") + strGender;

            // 生年月日
            pi = profile.GetProfileItem("Birthday");
            // The Birthday value must be a DateTime, or the cast throws.
            DateTime dtBirthday = (DateTime)pi.Value;
            string strBirthday = Util.DateStringFromObject(dtBirthday, "D");

            // ゴミコードに対応するために元号変換
            if (strBirthday.IndexOf("平成") >= 0)
            {
                // The era name inside the long date gets a digit prefix, for example "昭和…" becomes
                // "3昭…". Any text without the first three era names goes through the 昭和
                // replacement, which changes nothing when 昭和 is absent.
                strBirthday = strBirthday.Replace("平成", "4平");
            }
            else if (strBirthday.IndexOf("明治") >= 0)
            {
                strBirthday = strBirthday.Replace("明治", "1明");
            }
            else if (strBirthday.IndexOf("大正") >= 0)
            {
                strBirthday = strBirthday.Replace("大正", "2大");
            }
            else
            {
                strBirthday = strBirthday.Replace("昭和", "3昭");
            }

            aryText[56] = dtBirthday.ToShortDateString();
            aryText[15] = strBirthday;

            // 医療機関所在地
            aryText[17] = oi.Address;
            aryText[18] = oi.Name;
            aryText[19] = oi.Phone;
            aryText[20] = oi.Owner;

            DateTime dtFirst = GetFirstDate();

            // Unless the real first date is forced, the first date can move when the following
            // profile has different insurance data. That profile is the next one in the same
            // month, or the next profile overall when the month has only one. The new date is the
            // first row after that profile's ValidDate.
            if (!Global.Setting.ApplyRealFirstDate)
            {
                if (iProfileCount > 1)
                {
                    if (iProfile < iProfileCount - 1)
                    {
                        Profile ptNext = Profiles.GetProfile(dt.Year, dt.Month, iProfile + 1);
                        if (!IsSameInsuranceInfo(profile, ptNext))
                        {
                            dtFirst = GetPreviousFirstDate(ptNext, dtFirst, dt);
                        }
                    }
                }
                else if (Profiles.Count > 1)
                {
                    Profile ptNext = Profiles.GetProfile(profile);
                    if (ptNext != null && !IsSameInsuranceInfo(profile, ptNext))
                    {
                        dtFirst = GetPreviousFirstDate(ptNext, dtFirst, dt);
                    }
                }
            }


            // When dtTargetMonth is the 1st, this is the month's last day. A first date later than
            // that is recomputed from it.
            DateTime dtLast = dtTargetMonth.AddMonths(1).AddDays(-1);
            if (dtLast.Date < dtFirst.Date)
            {
                dtFirst = GetFirstDate(dtLast);
            }

            // 初診（診察）
            if (dtFirst.Ticks > 0)
            {
                // A default DateTime (zero ticks) leaves the first-visit slots blank.
                aryText[25] = (dtFirst.Year - 1988).ToString();
                aryText[26] = dtFirst.Month.ToString();
                aryText[27] = dtFirst.Day.ToString();
            }

            // 実日数
            aryText[28] = bUnsetData ? "0" : GetDays(dateRange).ToString();

            // strPublicNumber still holds InsuranceType here. For 国保 and 退職者, birthday printing
            // follows the setting. A benefit rate of 70 prints as "給割 7".
            if (strPublicNumber == "国保" || strPublicNumber == "退職者")
            {
                bBirthday = Global.Setting.PrintBirthday;

                // 療養の給付
                aryText[10] = "給割 " + (bd.BenefitRate / 10).ToString();
            }

            // 退職者
            if (strPublicNumber == "退職者" && strInsuranceNumber != "" && strInsuranceNumber.Substring(0, 2) == "67")
            {
                // The test reads the space-padded insurer number, so only numbers whose first two
                // characters are "67" qualify. The first character of slot 35 goes into the
                // barcode later.
                aryText[35] = "4退職";

            }
            // 公費
            else if (strPublicNumber == "公費" && strInsuranceNumber == "        ")
            {
                // Matches 公費 only when no insurer number was entered, since blank becomes eight
                // spaces.
                aryText[35] = "2公費";
            }
            // 後期高齢者
            else if (strPublicNumber == "後期高齢者")
            {
                aryText[35] = "3後期";
            }
            // 社保、国保
            else if (strPublicNumber == "社保" || strPublicNumber == "国保")
            {
                // Example: 社保 gives "1社".
                aryText[35] = "1" + strPublicNumber.Substring(0, 1);
            }

            // 優先
            if (((iIE2 == 1) && (iIE == 0)) || ((iIE2 == 0) && (iIE == 1)))
            {
                // Effectively sorts by the total number of insurers: a total of 1 is single, 2 is
                // "22併", and 3 or more is "33併". A total of 0 leaves the slot empty.
                aryText[36] = "1単独";
            }
            else if (((iIE2 == 1) && (iIE == 1)) || ((iIE2 == 0) && (iIE == 2)))
            {
                aryText[36] = "22併";
            }
            else if (((iIE2 == 1) && (iIE > 1)) || ((iIE2 == 0) && (iIE > 2)))
            {
                aryText[36] = "33併";
            }

            // 優先
            if (profile.IsPreschooler(dtTargetMonth))
            {
                // Preschool age takes precedence. Next, 一般 outside 後期高齢者 is split by family type.
                // Everything else is split by whether the benefit rate is exactly 70.
                aryText[37] = "4六外";
            }
            else if (strAgeType == "一般"
                && strPublicNumber != "後期高齢者")
            {
                if (profile.GetProfileItemString("FamilyType") == "本人")
                {
                    aryText[37] = "2本外";
                }
                else
                {
                    aryText[37] = "6家外";
                }
            }
            else
            {
                if ((bd.BenefitRate) != 70)
                {
                    aryText[37] = "8高外一";
                }
                else
                {
                    aryText[37] = "0高外7";
                }
            }

            // 公費優先
            if (aryText[35] == "2公費")
            {
                // For public-only single billing, the day count moves from slot 28 to slot 29.
                // Every 公費 category forces slot 37 to "2本外".
                if (aryText[36] == "1単独")
                {
                    aryText[28] = "";
                    aryText[29] = bUnsetData ? "0" : GetDays(dateRange).ToString();
                }

                aryText[37] = "2本外";
            }
            // Each clinic flag prints "○" when set and stays empty otherwise.
            aryText[39] = Global.Setting.Clinic.ProsthesisManagement ? "○" : "";
            aryText[47] = Global.Setting.Clinic.R1 ? "○" : "";
            aryText[45] = Global.Setting.Clinic.R2 ? "○" : "";
            aryText[48] = Global.Setting.Clinic.R3 ? "○" : "";
            aryText[46] = Global.Setting.Clinic.R4 ? "○" : "";
            aryText[40] = Global.Setting.Clinic.Labo ? "○" : "";
            aryText[41] = Global.Setting.Clinic.AllowDetailedReceipt ? "○" : "";
            aryText[42] = Global.Setting.Clinic.R5 ? "○" : "";
            aryText[49] = Global.Setting.Clinic.R6 ? "○" : "";


            // レセコン
            strPublicNumber = profile.GetProfileItemString("InsuranceNumber").PadLeft(8, '0');
            // The first barcode line starts with the insurer number zero-padded to eight digits,
            // then the institution ID normalized to seven digits.
            strPublicNumber += Util.NormalizeDigitString(EagleLicense.GetID(dt), 7);

            int iScore;
            // iIE is reused to hold the patient amount. With PrintShareDetail the computed amount
            // is replaced by GetRealAmount. The amount is used only in the public-number segment
            // below.
            GetTotalFee(dateRange, out iScore, out iIE);
            if (Global.Setting.PrintShareDetail)
            {
                iIE = GetRealAmount(GetSafeValidDate(dt, profile), iScore);
            }

            // Score as seven digits followed by its check digit. For example, 1234 gives "0001234"
            // plus a digit.
            strAgeType = iScore.ToString().PadLeft(7, '0');
            strPublicNumber += strAgeType;
            strPublicNumber += Util.CalcCheckDigit(strAgeType).ToString();

            pi = profile.GetProfileItem("Birthday");
            // Birthday segment: "0" + MMdd + check digit, so the 5th of March gives "00305" plus a
            // digit. When the birthday is not printed, six zeros are used instead; that happens
            // only for 国保 or 退職者 with the setting off.
            if (bBirthday)
            {
                strAgeType = "0" + ((DateTime)pi.Value).ToString("MMdd");
                strAgeType += Util.CalcCheckDigit(strAgeType).ToString();
                strPublicNumber += strAgeType;
            }
            else
            {
                strPublicNumber += "000000";
            }

            // Six zeros, then a check digit over the whole string built so far.
            strPublicNumber += "000000";
            strPublicNumber += Util.CalcCheckDigit(strPublicNumber).ToString();

            // Days as two digits ("00" in an unset month), the year minus 1988 as two digits and
            // the month as two digits, followed by a check digit.
            if (false == bUnsetData)
            {
                strAgeType = GetDays(dateRange).ToString().PadLeft(2, '0');
            }
            else
            {
                strAgeType = "00";
            }
            strAgeType += (dt.Year - 1988).ToString().PadLeft(2, '0');
            strAgeType += dt.Month.ToString().PadLeft(2, '0');
            strAgeType += Util.CalcCheckDigit(strAgeType).ToString();
            strPublicNumber += strAgeType;

            // Slots 5 and 6 are normalized to eight and seven digits and then checked.
            strAgeType = Util.NormalizeDigitString(aryText[5], 8);
            strAgeType += Util.NormalizeDigitString(aryText[6], 7);
            strAgeType += Util.CalcCheckDigit(strAgeType).ToString();
            strPublicNumber += strAgeType;

            // Prefecture (two digits), "3", then the first characters of slots 35, 36 and 37, each
            // "0" when its slot is empty, then "1" and a check digit. Example: 社保 single 本人 gives
            // the prefecture + "31121" + check.
            strAgeType = Global.PrefecturesID.ToString().PadLeft(2, '0');
            strAgeType += "3";
            if (aryText[35].Length > 0)
            {
                strAgeType += aryText[35][0];
            }
            else
            {
                strAgeType += "0";
            }

            if (aryText[36].Length > 0)
            {
                strAgeType += aryText[36][0];
            }
            else
            {
                strAgeType += "0";
            }

            if (aryText[37].Length > 0)
            {
                strAgeType += aryText[37][0];
            }
            else
            {
                strAgeType += "0";
            }

            strAgeType += "1";
            strAgeType += Util.CalcCheckDigit(strAgeType).ToString();
            strPublicNumber += strAgeType;

            aryText[50] = strPublicNumber;

            // The second barcode line starts with the gender digit taken from slot 14, then an era
            // digit: 明治 1, 大正 2, 昭和 3, any other era 4.
            strPublicNumber = aryText[14].IndexOf('男') >= 0 ? "1" : "2";

            pi = profile.GetProfileItem("Birthday");
            strInsuranceNumber = Util.DateStringFromObject(pi.Value, "gg");

            if ("明治" == strInsuranceNumber)
            {
                strPublicNumber += "1";
            }
            else if ("大正" == strInsuranceNumber)
            {
                strPublicNumber += "2";
            }
            else if ("昭和" == strInsuranceNumber)
            {
                strPublicNumber += "3";
            }
            else
            {
                strPublicNumber += "4";
            }

            strPublicNumber += Util.DateStringFromObject(pi.Value, "yy");
            strPublicNumber += Util.CalcCheckDigit(strPublicNumber).ToString();

            // Symbol and symbol number, ten digits each through SymbolDigit, followed by one check
            // digit for both.
            strAgeType = SymbolDigit(aryText[11], 10);
            strAgeType += SymbolDigit(aryText[12], 10);
            strAgeType += Util.CalcCheckDigit(strAgeType).ToString();
            strPublicNumber += strAgeType;

            // issue#147 D126の優先順位による入力パターンについて
            if (("1" + "単独") != aryText[36] || "2" + "公費" == aryText[35])
            {
                // The public segment is added only when a first public number exists and either
                // the billing is not single or the category is 公費. It is built from slots 7 and 8.
                if (strPublicNumber2.Length > 0)
                {
                    strAgeType = Util.NormalizeDigitString(aryText[7], 8);
                    strAgeType += Util.NormalizeDigitString(aryText[8], 7);
                    strAgeType += Util.CalcCheckDigit(strAgeType).ToString();
                    strPublicNumber += strAgeType;

                    string strCheck = "";
                    // Public-only single billing writes two-digit days and a seven-digit score.
                    // Other cases write nine zeros, so both branches yield nine digits.
                    if (("1" + "単独") == aryText[36]
                        && "2" + "公費" == aryText[35])
                    {
                        if (false == bUnsetData)
                        {
                            strAgeType = GetDays(dateRange).ToString().PadLeft(2, '0');
                        }
                        else
                        {
                            strAgeType = "00";
                        }
                        strPublicNumber += strAgeType;
                        strCheck = strAgeType;
                        strAgeType = iScore.ToString().PadLeft(7, '0');
                    }
                    else
                    {
                        strAgeType = "000000000";
                    }
                    strPublicNumber += strAgeType;

                    strCheck += strAgeType;
                    // This check digit covers only the score or zero part. strCheck collects every
                    // part for the final check digit.
                    int iHash = Util.CalcCheckDigit(strAgeType);
                    strPublicNumber += iHash.ToString();
                    strCheck += iHash.ToString();

                    // 点数単価
                    strAgeType = "000000";    // issue#1048
                    // A six-zero unit-price field, also fed into strCheck.
                    strPublicNumber += strAgeType;

                    strCheck += strAgeType;

                    // 合計金額
                    strAgeType = iIE.ToString().PadLeft(5, '0');
                    // PadLeft only pads, so an amount above five digits makes this field longer.
                    strPublicNumber += strAgeType;
                    strCheck += strAgeType;
                    iHash = Util.CalcCheckDigit(strAgeType);
                    strPublicNumber += iHash.ToString();
                    strCheck += iHash.ToString();
                    // A final check digit over all collected parts, then zero padding on the right
                    // to 65 characters. PadRight never shortens a longer string.
                    strPublicNumber += Util.CalcCheckDigit(strCheck).ToString();
                    strPublicNumber = strPublicNumber.PadRight(65, '0');
                }
            }


            aryText[51] = strPublicNumber;

            // In an unset month only slot 31 (Death) or slot 32 (everything else) is marked.
            // Otherwise the status picks slot 30, 31 or 32, and any other status marks nothing.
            if (bUnsetData)
            {
                if (DiseaseStatus.Death == this.DiseaseStatus)
                {
                    aryText[31] = "○";
                }
                else
                {
                    aryText[32] = "○";
                }
            }
            else
            {
                switch (DiseaseStatus)
                {
                    case DiseaseStatus.Cured:
                        aryText[30] = "○";
                        break;
                    case DiseaseStatus.Death:
                        aryText[31] = "○";
                        break;
                    case DiseaseStatus.Abort:
                        aryText[32] = "○";
                        break;
                }
            }

            // The reason fills slot 16 only when non-null and non-empty.
            if (null != _strReason && "" != _strReason)
            {
                aryText[16] = _strReason;
            }
            return aryText;
        }

        /// <summary>
        /// issue#226 公費優先/公費併用の場合の算定日数表記対応
        /// </summary>
        private bool IsSameInsuranceInfo(Profile prSrc, Profile prDst)
        {
            // Compares in order: insurer number, symbol, symbol number, public number, recipient
            // number. The first difference returns false. An ignored symbol or symbol number
            // counts as "", so ignored on one side equals empty on the other.
            string strSrc;
            string strDst;

            strSrc = prSrc.GetProfileItemString("InsuranceNumber");
            strDst = prDst.GetProfileItemString("InsuranceNumber");
            if (strSrc == strDst)
            {
                strSrc = "";
                strDst = "";

                ProfileItem pi = prSrc.GetProfileItem("IgnoreSymbol");
                if (!Util.BooleanFromObject(pi.Value))
                {
                    strSrc = prSrc.GetProfileItemString("Symbol");
                }
                pi = prDst.GetProfileItem("IgnoreSymbol");
                if (!Util.BooleanFromObject(pi.Value))
                {
                    strDst = prDst.GetProfileItemString("Symbol");
                }
                if (strSrc == strDst)
                {
                    strSrc = "";
                    strDst = "";

                    pi = prSrc.GetProfileItem("IgnoreSymbolNumber");
                    if (!Util.BooleanFromObject(pi.Value))
                    {
                        strSrc = prSrc.GetProfileItemString("SymbolNumber");
                    }
                    pi = prDst.GetProfileItem("IgnoreSymbolNumber");
                    if (!Util.BooleanFromObject(pi.Value))
                    {
                        strDst = prDst.GetProfileItemString("SymbolNumber");
                    }
                    if (strSrc == strDst)
                    {
                        strSrc = prSrc.GetProfileItemString("PublicNumber");
                        strDst = prDst.GetProfileItemString("PublicNumber");
                        if (strSrc == strDst)
                        {
                            strSrc = prSrc.GetProfileItemString("RecipientNumber");
                            strDst = prDst.GetProfileItemString("RecipientNumber");
                            return (strSrc == strDst);
                        }
                    }
                }
            }
            return false;
        }

        private string SymbolDigit(string strText, int cDigit)
        {
            string strPublicNumber = "";
            // Narrows full-width characters so that digits such as "１２３" can be tested.
            strText =Microsoft.VisualBasic.Strings.StrConv(strText, Microsoft.VisualBasic.VbStrConv.Narrow, 0x411);    // Jpn
            // Any non-digit makes the result all zeros. Otherwise the digits are cut to the
            // leftmost cDigit or left-padded with zeros. Examples: "１２３" becomes "0000000123",
            // "12-3" becomes "0000000000", and twelve digits keep the first ten.
            for (int i = 0; i < strText.Length; i++)
            {
                if (char.IsDigit(strText, i))
                {
                    strPublicNumber += strText[i];
                }
                else
                {
                    strPublicNumber = "";
                    return strPublicNumber.PadLeft(cDigit, '0');
                }
            }

            if (strPublicNumber.Length > cDigit)
            {
                return strPublicNumber.Substring(0, cDigit);
            }
            else
            {
                return strPublicNumber.PadLeft(cDigit, '0');
            }
        }

        /// <summary>
        /// Returns the first unset-charge row in dt's year and month, or null.
        /// </summary>
        public DailyUnit GetUnsetData(DateTime dt)
        {
            foreach (DailyUnit du in _rows)
            {
                if (du.IsUnsetCharge && du.CureDate.Year == dt.Year && du.CureDate.Month == dt.Month)
                {
                    return du;
                }
            }

            return null;
        }

        /// <summary>
        /// Takes the last non-unset row dated before dt in iteration order. That is the latest date
        /// only if the rows are sorted. Returns a zero-tick DateTime when no row qualifies.
        /// </summary>
        public DateTime GetUnsetDate(DateTime dt)
        {
            DateTime dtResult = new DateTime();
            foreach (DailyUnit du in _rows)
            {
                if (!du.IsUnsetCharge && du.CureDate.Date < dt.Date)
                {
                    dtResult = du.CureDate;
                }
            }

            return dtResult;
        }
        public bool IsUnsetData(DateTime dt)
        {
            return (null != GetUnsetData(dt));
        }

        /// <summary>
        /// FirstDate wins when set. Otherwise the first row's date is used, and with no rows a
        /// zero-tick DateTime.
        /// </summary>
        public DateTime GetStartDate()
        {
            if (this.FirstDate.Ticks > 0)
            {
                return this.FirstDate;
            }
            else if (this.Rows.Count > 0)
            {
                DailyUnit du = (DailyUnit)this.Rows[0];

                return du.CureDate;
            }
            else
            {
                return new DateTime();
            }
        }

        /// <summary>
        /// Takes the maximum of every diagnosis CureID and every removed artificial-set ID, plus
        /// one. Removed IDs are therefore never reused, and an empty chart gives 1.
        /// </summary>
        public int GenerateCureID()
        {
            int iResult = 0;
            foreach (DailyUnit du in this.Rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        iResult = Math.Max(di.CureID, iResult);
                    }
                }
            }

            foreach (int i in _alRemovelArtificialSet)
            {
                iResult = Math.Max(i, iResult);
            }

            return iResult + 1;
        }

        /// <summary>
        /// True only for the first CureUnit of a row whose date equals GetFirstDate for that date.
        /// </summary>
        private bool IsFirstTime(DailyUnit du, CureUnit cu)
        {
            return (GetFirstDate(du.CureDate).Date == du.CureDate.Date
                && du.CureUnitList.Count > 0
                && du.CureUnitList[0].Equals(cu));
        }

        /// <summary>
        /// The range includes both ends. Unset rows add score but no amount. The counter advances
        /// for every unit, so with a limit of n visits only the first n units' amounts count.
        /// Example: LimitTimes 2 and amounts 100, 200, 300 give 300. With LimitTimes 0 the total is
        /// capped at LimitPayment. Returns the score.
        /// </summary>
        private int GetTotalFee(DateRange dr, BurdenData bd, out int iScore, out int iAmount)
        {
            int iS;
            int iA;
            int count = 0;
            iScore = 0;
            iAmount = 0;
            foreach (DailyUnit du in this.Rows)
            {
                if (du.CureDate.Date >= dr.Start.Date
                    && du.CureDate.Date <= dr.End.Date)
                {
                    foreach (CureUnit cu in du.CureUnitList)
                    {
                        cu.GetFee(IsFirstTime(du, cu), du.CureDate, bd,
                                       CalculateMode.Quick, null, Profiles.IsInfant(du.CureDate), out iS, out iA);
                        if (du.IsUnsetCharge)
                        {
                            iA = 0;
                        }
                        iScore += iS;
                        ++count;
                        if (bd.EnableLimit
                            && bd.LimitTimes != 0
                            && bd.LimitTimes < count)
                        {
                            continue;
                        }
                        iAmount += iA;
                    }
                }
            }

            if (bd.EnableLimit
                && bd.LimitTimes == 0)
            {
                // 減額
                iAmount = Math.Min(iAmount, bd.LimitPayment);
            }

            return iScore;
        }

        /// <summary>
        /// Stored AccountInfo totals are used only when every unit in the range has non-empty info.
        /// If any unit lacks it, or the range holds nothing, the fee is recomputed.
        /// </summary>
        private int GetRealTotalFee(DateRange dr, BurdenData bd, out int iScore, out int iAmount)
        {
            int iCountAdd = 0;
            int iCountAll = 0;
            iScore = 0;
            iAmount = 0;
            AccountInfo sumInfo = new AccountInfo();
            foreach (DailyUnit du in this.Rows)
            {
                if (du.CureDate.Date >= dr.Start.Date
                    && du.CureDate.Date <= dr.End.Date)
                {
                    foreach (CureUnit cu in du.CureUnitList)
                    {
                        iCountAll++;
                        AccountInfo info = cu.GetAccountInfo();
                        if (info != null && false == info.IsEmpty())
                        {
                            sumInfo.Add(info);
                            iCountAdd++;
                        }
                    }
                }
            }
            if (false == sumInfo.IsEmpty()
                && iCountAll == iCountAdd)
            {
                iScore = sumInfo.Score;
                iAmount = sumInfo.Income;
                return iScore;
            }

            return GetTotalFee(dr, bd, out iScore, out iAmount);
        }

        /// <summary>
        /// issue#304,564 上限額バージョン
        /// </summary>
        private int GetRealAmountLimitVersion(DateTime dt)
        {
            // End is the 1st of the next month; the overload below compares with <, so exactly one
            // month is covered.
            DateTime dtStart = new DateTime(dt.Year, dt.Month, 1);
            DateTime dtEnd = dtStart.AddMonths(1);
            DateRange dr = new DateRange(dtStart, dtEnd);
            return GetRealAmountLimitVersion(dr);
        }

        /// <summary>
        /// Each unit contributes min(score × (BurdenRate/10), LimitPayment). Unset units are
        /// skipped and not counted. With LimitTimes 0 the total is capped. Example: rate 30, scores
        /// 100 and 50, limit 200: 200 + 150 = 350, then capped to 200. Returns 0 when no limit is
        /// enabled.
        /// </summary>
        private int GetRealAmountLimitVersion(DateRange dr)
        {
            BurdenData bd = Profiles.GetProfile(dr.Start).BurdenData;
            int iResult = 0;
            if (bd.EnableLimit)
            {
                int iS;
                int iA;
                int count = 0;
                DateTime dtMonthFrom = dr.Start;
                DateTime dtMonthEnd = dr.End;
                foreach (DailyUnit du in this.Rows)
                {
                    if (du.CureDate.Date >= dtMonthFrom
                        && du.CureDate.Date < dtMonthEnd)
                    {
                        foreach (CureUnit cu in du.CureUnitList)
                        {
                            cu.GetFee(IsFirstTime(du, cu), du.CureDate, bd,
                                           CalculateMode.Quick, null, Profiles.IsInfant(du.CureDate), out iS, out iA);
                            if (du.IsUnsetCharge)
                            {
                                iA = 0;
                                continue;
                            }
                            if (bd.LimitTimes != 0)
                            {
                                // Post-increment means units at positions 0 to n−1 are the ones
                                // counted.
                                if (count++ >= bd.LimitTimes)
                                {
                                    continue;
                                }
                            }
                            iResult += Math.Min(iS * (bd.BurdenRate / 10), bd.LimitPayment);
                        }
                    }

                }
                if (bd.LimitTimes == 0)
                {
                    // 減額
                    iResult = Math.Min(bd.LimitPayment, iResult);
                }
            }
            return iResult;
        }

        /// <summary>
        /// Limit takes priority over exemption, and exemption gives 0. Otherwise multiplication
        /// comes before division. Example: 1234 × 30 / 10 = 3702.
        /// </summary>
        public int GetRealAmount(DateTime dt, int iScore)
        {
            BurdenData bd = Profiles.GetProfile(dt).BurdenData;

            if (bd.EnableLimit)
            {
                // issue#304,564 上限額バージョン
                return GetRealAmountLimitVersion(dt);
            }
            else if (bd.EnableExemption)
            {
                return 0;
            }
            else
            {
                return (iScore * bd.BurdenRate / 10);
            }
        }

        /// <summary>
        /// Runs only for a limit with LimitTimes 0 and returns -1 otherwise. Because LimitTimes is
        /// 0, every unit is added. It walks the whole calendar month of dr.Start. Once the running
        /// total reaches LimitPayment, it returns LimitPayment if that unit's date lies in dr, or 0
        /// if it does not.
        /// </summary>
        private int GetRealAmount(DateRange dr)
        {
            BurdenData bd = Profiles.GetProfile(dr.Start).BurdenData;

            if (bd.EnableLimit
                && bd.LimitTimes == 0)
            {
                int iResult = 0;
                int iS;
                int iA;
                int count = 0;
                DateTime dtMonthFrom = dr.Start;
                DateTime dtMonthStart = new DateTime(dtMonthFrom.Year, dr.Start.Month, 1);
                DateTime dtMonthEnd = dtMonthStart.AddMonths(1);
                foreach (DailyUnit du in this.Rows)
                {
                    if (du.CureDate.Date >= dtMonthStart
                        && du.CureDate.Date < dtMonthEnd)
                    {
                        foreach (CureUnit cu in du.CureUnitList)
                        {
                            cu.GetFee(IsFirstTime(du, cu), du.CureDate, bd,
                                        CalculateMode.Quick, null, Profiles.IsInfant(du.CureDate), out iS, out iA);

                            if (bd.LimitTimes == 0
                                || count++ < bd.LimitTimes)
                            {
                                iResult += Math.Min(iS * (bd.BurdenRate / 10), bd.LimitPayment);
                            }

                            if (iResult >= bd.LimitPayment)
                            {
                                if (dr.InRange(du.CureDate.Date))
                                {
                                    return bd.LimitPayment;
                                }
                                else
                                {
                                    return 0;
                                }
                            }
                        }
                    }
                }

                // 減額
                return Math.Min(bd.LimitPayment, iResult);
            }

            // N/A
            return -1;
        }

        /// <summary>
        /// 収入算定
        /// </summary>
        /// <param name="dt">当月:算定対象月の1日</param>
        /// <param name="iScore">点数合計</param>
        /// <param name="iAmount">金額合計</param>
        /// <returns>点数合計</returns>
        public int GetTotalFee(DateTime dt, out int iScore, out int iAmount)
        {
            // The end is the month's last day, which GetTotalFee includes. The burden data comes
            // from the profile at dt.
            DateTime dtMonthFrom = new DateTime(dt.Year, dt.Month, 1);
            DateTime dtMonthEnd = dtMonthFrom.AddMonths(1).AddDays(-1);
            return GetTotalFee(new DateRange(dtMonthFrom, dtMonthEnd), Profiles.GetProfile(dt).BurdenData, out iScore, out iAmount);
        }

        /// <summary>
        /// 収入算定 非表示用
        /// </summary>
        /// <param name="iScore">点数合計</param>
        /// <param name="iAmount">金額合計</param>
        /// <returns>点数合計</returns>
        private int GetTotalFee(DateRange dr, out int iScore, out int iAmount)
        {
            // The burden data comes from the profile at the range start.
            return GetTotalFee(dr, Profiles.GetProfile(dr.Start).BurdenData, out iScore, out iAmount);
        }


        /// <summary>
        /// 収入算定 CureUnitに設定された値を利用する
        /// </summary>
        /// <param name="dt">当月:算定対象月の1日</param>
        /// <param name="iScore">点数合計</param>
        /// <param name="iAmount">金額合計</param>
        /// <returns>点数合計</returns>
        public int GetRealTotalFee(DateTime dt, out int iScore, out int iAmount)
        {
            // Uses the same inclusive month range as GetTotalFee, with the burden data at dt for
            // the fallback path.
            DateTime dtMonthFrom = new DateTime(dt.Year, dt.Month, 1);
            DateTime dtMonthEnd = dtMonthFrom.AddMonths(1).AddDays(-1);
            return GetRealTotalFee(new DateRange(dtMonthFrom, dtMonthEnd), Profiles.GetProfile(dt).BurdenData, out iScore, out iAmount);
        }
    }
}
