/*
 * Static helpers for a Windows Forms application: Japanese text conversion through VB StrConv with
 * locale 1041, era date formatting and parsing, unboxing of database values where DBNull and null
 * become defaults, tax and check-digit arithmetic, key and alignment mapping, and small dialog and
 * message helpers. Most methods stand alone. A few chain together: GetShortEraYearString and
 * GetCompactEraString format through DateStringFromObject with the Japanese calendar, and
 * GetCompactEraString then passes the result to NormalizeString. The only state held in the class
 * is a CompareInfo taken from the current culture when the class is first used. Other shared state
 * lives in Global: tax settings, today's date and the export path, which StoreDefaultPath writes
 * back through Global.Save.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace GarreRen.AllaRa
{
    public static class Util
    {
		/// <summary>
		/// Captured once, when the class is first initialized, so a later change to CurrentCulture
		/// does not affect Contain.
		/// </summary>
		private static CompareInfo _ci = CultureInfo.CurrentCulture.CompareInfo;
 
	   /* 
		 * ２つの文字列を比較します。
		 */
		public static bool Contain(string strSource, string strValue)
		{
			// True when strValue occurs anywhere in strSource, ignoring case, hiragana versus
			// katakana, and half versus full width; for example "ｱｲｳ" contains "あい". An empty
			// strValue gives index 0 and so returns true.
			return _ci.IndexOf(strSource, strValue,
				CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) >= 0;
		}

        /// <summary>
        /// Drops every character below U+0020, such as tab, CR and LF, and keeps all others. A null
        /// str throws when the loop starts.
        /// </summary>
        public static string ToPlainString(string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                if (c >= ' ')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
   
		/// <summary>
		/// 日付は基本的には、year/month/day形式だがある選択肢中は
		/// ｙ/月/日な文字列になっており、課題確認などに使用するため
		/// 単純な文字列比較が絶対にできないため、この様な比較メソッドを
		/// 用意した。
		/// </summary>
		/// <param name="strX"></param>
		/// <param name="strY"></param>
		/// <returns></returns>
		public static int DateStringCompare(string strX, string strY)
		{
			// A string counts as a day-only value only when '日' sits at index 1 or 2, that is,
			// after one or two leading characters.
			int posX = strX.IndexOf('日');
			int posY = strY.IndexOf('日');
			if (posX == 1 || posX == 2)
			{
				if (posY == 1 || posY == 2)
				{
					string sDayX = strX.Substring(0, posX);
					string sDayY = strY.Substring(0, posY);
					// posX and posY are reused to hold the parsed day numbers. For example, "5日"
					// versus "12日" gives 5 − 12 = −7, so "5日" sorts first, whereas a plain string
					// comparison would put "12日" first.
					if (int.TryParse(sDayX, out posX) && int.TryParse(sDayY, out posY))
					{
						return posX - posY;
					}
				}
			}
			// Used when either string is not in the day form or a day fails to parse.
			// String.CompareTo is culture-sensitive under the current culture.
			return strX.CompareTo(strY);
		}

        /// <summary>
        /// Maps the numeric code to a fixed label that starts with its two-digit number. Codes not
        /// listed, such as 5, 6 or 26, return an empty string.
        /// </summary>
        public static string GetSpecialCommentToken(int i)
        {
            switch (i)
            {
                case 1:
                    return "01 公";
                case 2:
                    return "02 長";
                case 3:
                    return "03 長処";
                case 4:
                    return "04 後保";
                case 7:
                    return "07 老併";
                case 8:
                    return "08 老健";
                case 9:
                    return "09 施";
                case 10:
                    return "10 第三";
                case 11:
                    return "11 薬治";
                case 12:
                    return "12 器治";
                case 13:
                    return "13 先進";
                case 14:
                    return "14 制超";
                case 15:
                    return "15 経過";
                case 16:
                    return "16 長2";
                case 17:
                    return "17 上位";
                case 18:
                    return "18 一般";
                case 19:
                    return "19 低所";
                case 20:
                    return "20 二割";
                case 21:
                    return "21 高半";
                case 22:
                    return "22 多上";
                case 23:
                    return "23 多一";
                case 24:
                    return "24 多低";
                case 25:
                    return "25 出産";
                case 40:
                    return "40 50/100";
                case 96:
                    return "96 災1";
                case 97:
                    return "97 災2";
                default:
                    return "";
            }
        }

        public static string StripString(string str)
        {
            string strResult = "";
            foreach (char c in str)
            {
                // char.IsDigit also accepts full-width and other Unicode decimal digits. For
                // example, "03-1234 (5678)" becomes "03-12345678".
                if (char.IsDigit(c) || c.Equals('-'))
                {
                    strResult += c;
                }
            }

            return strResult;
        }

        public static string EraYearMonth(DateTime dt)
        {
            // Dates before May 2019 use 平成, with year = Western year − 1988. For example, 2005
            // gives 平成17年. Later dates use 令和, with year = Western year − 2018.
            if (dt >= new DateTime(2019, 5, 1))
            {
                // Month and year are not zero-padded: 2019-05 gives "令和1年5月" and 2005-04 gives
                // "平成17年4月".
                return "令和" + (dt.Year - 2018).ToString() + "年" + dt.Month.ToString() + "月";
            }
            return "平成" + (dt.Year - 1988).ToString() + "年" + dt.Month.ToString() + "月";
        }

        public static string EraYearMonthDay(DateTime dt)
        {
            // Zero ticks is the default DateTime, which methods in this class treat as "no date",
            // so it is shown as an empty string.
            if (dt.Ticks == 0)
            {
                return "";
            }
            if (dt >= new DateTime(2019, 5, 1))
            {
                return "令和" + (dt.Year - 2018).ToString() + "年" + dt.Month.ToString() + "月" + dt.Day.ToString() + "日";
            }

            return "平成" + (dt.Year - 1988).ToString() + "年" + dt.Month.ToString() + "月" + dt.Day.ToString() + "日";
        }

        public static string ToYYMMDD(DateTime dt)
        {
            // D2 only pads to at least two digits and never truncates, so 2024-01-05 gives
            // "20240105", the same output as ToYYYYMMDD for four-digit years.
            return String.Format("{0:D2}{1:D2}{2:D2}", dt.Year, dt.Month, dt.Day);
        }

        public static string ToYYYYMMDD(DateTime dt)
        {
            return String.Format("{0:D4}{1:D2}{2:D2}", dt.Year, dt.Month, dt.Day);
        }

        public static bool IsSpaceString(string str)
        {
            // The full-width space U+3000 is mapped to an ASCII space first, so both count as
            // blank. An empty string returns true, and a tab or other whitespace returns false.
            string strWork = str.Replace("　", " ");
            foreach (char c in strWork)
            {
                if (!c.Equals(' '))
                {
                    return false;
                }
            }
            return true;
        }

        // 使用可能な文字コード
        // [参考]http://app.privacy.or.jp/files/erezept/YobouS-Youkou1.pdf
        // (4)　送信テキストで使用される文字は、以下を使用可能とする。
        // （在宅調剤最適化事業における電子レセプトシステムの業務運用ルール）
        public static bool IsERezeptValidString(string str)
        {
            // Code page 932 is Shift_JIS. Characters it cannot represent are encoded with the
            // replacement '?'.
            Encoding enc = Encoding.GetEncoding(932);   //895,932
            byte[] bytes = enc.GetBytes(str);
            char[] chars = enc.GetChars(bytes);

            // Decoding the bytes back and finding '?' or '？' rejects any character that did not
            // survive encoding. A literal question mark in the input is rejected in the same way.
            foreach (char ch in chars)
            {
                if (ch == '?' || ch == '？')
                {
                    return false;
                }
            }

            // Each byte with the high bit set, other than one-byte katakana (0xA1–0xDF), is read as
            // the lead byte of a two-byte code page 932 character and joined with the next byte into
            // one 16-bit value, which is then checked against fixed ranges. The loop index then
            // skips the trail byte.
            for (int i = 0; i < bytes.Length; i++)
            {
                if ((bytes[i] & 0x80) == 0x80 && !(bytes[i] >= 0xA1 && bytes[i] <= 0xDF))
                {
                    // 全角文字のチェック

                    {
                        // Joins the lead byte and the trail byte into one value, for example 0x82
                        // and 0xA0 into 0x82A0. The i++ below then skips the trail byte.
                        char chCode = (char)(((bytes[i] << 8) | bytes[i + 1]));
                        i++;
                        bool bValid = false;
                        // Row iRow covers lead byte 0x81 + iRow, so 31 rows cover lead bytes 0x81
                        // through 0x9F. Each row accepts trail bytes 0x40–0xFC except 0x7F. For
                        // example, 0x82A0 falls in row 1 (0x8240–0x82FC) and passes.
                        for (int iRow = 0; iRow < 31; iRow++)
                        {
                            int iRowOffset = 0x100 * iRow;
                            if (chCode >= (0x8140 + iRowOffset) && chCode <= (0x81FC + iRowOffset) && chCode != ((0x817F) + iRowOffset))
                            {
                                bValid = true;
                                break;
                            }
                        }

                        // Same scheme for 16 rows, lead bytes 0xE0 through 0xEF. A value that
                        // matches neither table makes the whole string invalid.
                        for (int iRow = 0; iRow < 16; iRow++)
                        {
                            int iRowOffset = 0x100 * iRow;
                            if (chCode >= (0xe040 + iRowOffset) && chCode <= (0xe0fc + iRowOffset) && chCode != ((0xe07f) + iRowOffset))
                            {
                                bValid = true;
                                break;
                            }
                        }
                        if (!bValid)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // This branch sees only bytes 0x00–0x7F and 0xA1–0xDF. Together with the next
                    // check, only 0x20–0x7E and the one-byte katakana 0xA1–0xDF are accepted.
                    char ch = (char)bytes[i];
                    if (ch < ' ' || ch > '\u00df')
                    {
                        return false;
                    }

                    if (ch > '~' && ch < '\u00a1')
                    {// 半角カナ以外で、全角変換された文字
                        return false;
                    }
                }
            }

            return true;
        }

        public static string DateDiff(DateTime dtBig, DateTime dtSmall)
        {
            // Both dates must be non-default and dtBig must not be earlier by date, since times of
            // day are ignored. Otherwise the result is an empty string.
            if (dtBig.Ticks > 0 && dtSmall.Ticks > 0)
            {
                if (dtBig.Date >= dtSmall.Date)
                {
                    int yy = 0;
                    int mm = 0;
                    int dd = 0;

                    dd = dtBig.Day - dtSmall.Day;
                    if (dd < 0)
                    {
                        // Borrows one month. maxday is the length of dtSmall's month: for dtSmall
                        // 2024-01-20, newdt is 2024-02-20, tmpDt is 2024-02-01, and the day before
                        // is Jan 31, so maxday is 31.
                        DateTime newdt = dtSmall.AddMonths(1);
                        DateTime tmpDt = new DateTime(newdt.Year, newdt.Month, 1);
                        int maxday = tmpDt.AddDays(-1).Day;
                        dd = dd + maxday;
                        mm--;
                    }
                    mm = mm + dtBig.Month - dtSmall.Month;
                    if (mm < 0)
                    {
                        yy--;
                        mm = mm + 12;
                    }
                    // Example: from 2024-01-20 to 2024-03-05, dd = 5 − 20 + 31 = 16 and mm = −1 +
                    // 3 − 1 = 1, giving "1ヶ月と16日".
                    yy = yy + dtBig.Year - dtSmall.Year;

                    string strReturn = "";
                    if (yy > 0)
                    {
                        strReturn = strReturn + yy.ToString() + '年';
                    }
                    // Months appear whenever a year part exists, even when zero, as in "1年0ヶ月と3日".
                    // When both years and months are zero, only days are shown, as in "0日".
                    if ("" != strReturn || mm > 0)
                    {
                        strReturn = strReturn + mm.ToString() + "ヶ月" + "と";
                    }
                    strReturn = strReturn + dd.ToString() + "日";

                    return strReturn;
                }
            }
            return "";
        }

        public static bool ValidPrinter(bool bShowMessage)
        {
            // A new PrintDocument's settings refer to the system default printer. IsValid is false
            // when no usable default printer exists.
            PrintDocument doc = new PrintDocument();
            if (false == doc.PrinterSettings.IsValid)
            {
                if (bShowMessage)
                {
                    ShowErrorMessage("既定のプリンターが設定されてません");
                }
                return false;
            }
            return true;
        }

        public static bool IsMatchString(string strPattern, string strTarget)
        {
            // The target is cut or left-padded with spaces to the pattern length, and '*' in the
            // pattern matches any character at that position. For example, pattern "12**" matches
            // "1234" and "12999". Target "12" becomes "  12" and fails, because '1' differs from a
            // space. An empty pattern matches anything.
            if (strTarget.Length > strPattern.Length)
            {
                strTarget = strTarget.Substring(0, strPattern.Length);
            }
            else
            {
                strTarget = strTarget.PadLeft(strPattern.Length, ' ');
            }

            for (int i = 0; i < strPattern.Length; i++)
            {
                if (strPattern[i] != '*')
                {
                    if (strPattern[i] != strTarget[i])
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 西暦で入ってきた場合のデフォルト値は当年になる。
        /// </summary>
        /// <param name="strYear"></param>
        /// <param name="strMonth"></param>
        /// <returns></returns>
        public static DateTime ParseEraYearMonth(string strYear, string strMonth)
        {
            // Defaults are the current year on the 平成 scale (Western year − 1988) and the current
            // month.
            int iYear = Global.Today.Year - 1988;    // 当年
            int iMonth = Global.Today.Month;         // 当月
            try
            {
                if (strYear != "")
                {
                    iYear = int.Parse(strYear);
                    // A year outside 17–30, an unparseable year, or an empty string keeps the
                    // default. For example, "25" and "4" give 2013-04-01. A parse exception leaves
                    // iYear unchanged, because the catch block does nothing.
                    if (iYear < 17 || iYear > 30)
                    {
                        iYear = Global.Today.Year - 1988;    // 当年
                    }
                }
            }
            catch
            {
            }
            try
            {
                if (strMonth != "")
                {
                    iMonth = int.Parse(strMonth);
                    // The same rule applies to the month: anything outside 1–12 or unparseable
                    // falls back to the current month. The day is always 1.
                    if (iMonth < 1 || iMonth > 12)
                    {
                        iMonth = Global.Today.Month;                    // 当月
                    }
                }
            }
            catch
            {
            }
            return new DateTime(iYear + 1988, iMonth, 1);
        }

        public static string GetShortEraYearString(DateTime dt)
        {
            // "gg" formats the era name under the Japanese calendar. An era name other than the
            // four checked, or an empty result for a DBNull or default date, returns an empty
            // string.
            string strResult = DateStringFromObject(dt, "gg");
            if (strResult.IndexOf("平成") >= 0)
            {
                return "H";
            }
            else if (strResult.IndexOf("昭和") >= 0)
            {
                return "S";
            }
            else if (strResult.IndexOf("大正") >= 0)
            {
                return "T";
            }
            else if (strResult.IndexOf("明治") >= 0)
            {
                return "M";
            }

            return "";
        }

        public static string GetCompactEraString(DateTime dt)
        {
            // Takes the short date string in the Japanese calendar, replaces the era name with a
            // digit prefix (明治 1 through 平成 4, or 0 when none is found), and then pads year, month
            // and day to two digits each.
            string strWork = DateStringFromObject(dt, "d");
            string strResult = "";
            if (strWork.IndexOf("平成") >= 0)
            {
                strResult = "4";
                strWork = strWork.Replace("平成", "");
            }
            else if (strWork.IndexOf("昭和") >= 0)
            {
                strResult = "3";
                strWork = strWork.Replace("昭和", "");
            }
            else if (strWork.IndexOf("大正") >= 0)
            {
                strResult = "2";
                strWork = strWork.Replace("大正", "");
            }
            else if (strWork.IndexOf("明治") >= 0)
            {
                strResult = "1";
                strWork = strWork.Replace("明治", "");
            }
            else
            {
                strResult = "0";
            }
            // NormalizeString narrows full-width digits and removes spaces before the split. For
            // example, a short date of 平成17/4/1 becomes "4" + "17" + "04" + "01" = "4170401".
            strWork = NormalizeString(strWork);
            string[] strWorks = strWork.Split(new Char[] { '/' });
            if (strWorks.Length == 3)
            {
                foreach (string s in strWorks)
                {
                    strResult += s.PadLeft(2, '0');
                }
            }
            else
            {
                // Any shape other than three slash-separated parts, including the empty string
                // returned for DBNull or default dates, gives the fixed placeholder.
                strResult = "0000000";
            }

            return strResult;
        }

        public static int CalcTax(int iPrice, bool bInclude, double dRate)
        {
            double iTax = 0;
            if (bInclude)
            {
                // 内税
                iTax = iPrice - iPrice / (1 + dRate);
            }
            else
            {
                // 外税
                iTax = iPrice * dRate;
            }

            // RoundOff is Floor(x + 0.5), so 2.5 becomes 3. Round uses Math.Round's default
            // round-half-to-even, so 2.5 becomes 2. A round type not listed here returns 0.
            switch (Global.Setting.TaxRoundType)
            {
                case RoundType.RoundOff:
                    return (int)Math.Floor(iTax + 0.5);
                case RoundType.Floor:
                    return (int)Math.Floor(iTax);
                case RoundType.Round:
                    return (int)Math.Round(iTax, 0);
            }

            return 0;
        }

        /// <summary>
        /// Same calculation as the overload above, but the tax-inclusive flag and rate come from
        /// Global.Setting instead of parameters.
        /// </summary>
        public static int CalcTax(int iPrice)
        {
            double iTax = 0;
            if (Global.Setting.IncludeTax)
            {
                // 内税
                iTax = iPrice - iPrice / (1 + Global.Setting.TaxRate);
            }
            else
            {
                // 外税
                iTax = iPrice * Global.Setting.TaxRate;
            }

            switch (Global.Setting.TaxRoundType)
            {
                case RoundType.RoundOff:
                    return (int)Math.Floor(iTax + 0.5);
                case RoundType.Floor:
                    return (int)Math.Floor(iTax);
                case RoundType.Round:
                    return (int)Math.Round(iTax, 0);
            }

            return 0;
        }

        public static Color ColorFromObject(Object obj)
        {
            if (DBNull.Value != obj && null != obj)
            {
                // Unboxing requires a boxed int, so a boxed long or short throws
                // InvalidCastException. DBNull and null give the default Color value.
                return Color.FromArgb((int)obj);
            }
            return new Color();
        }

        public static StringAlignment StringAlignmentFromObject(Object obj)
        {
            if (DBNull.Value != obj && null != obj)
            {
                // Unboxing succeeds for a boxed StringAlignment or a boxed int. DBNull and null
                // give Near.
                return (StringAlignment)obj;
            }
            return StringAlignment.Near;
        }

        public static int IntegerFromObject(Object obj)
        {
            // −1 marks a missing value, so callers cannot tell it apart from a stored −1.
            return IntegerFromObject(obj, -1);
        }

        public static int IntegerFromObject(Object obj, int iDef)
        {
            if (DBNull.Value != obj && null != obj)
            {
                // Same unboxing rule as ColorFromObject: the boxed value must be an int.
                return (int)obj;
            }
            return iDef;
        }

        public static bool BooleanFromObject(Object obj)
        {
            if (DBNull.Value != obj && null != obj)
            {
                return (bool)obj;
            }
            return false;
        }

        public static bool IsHouseCall(object obj)
        {
            // False for null, DBNull, any other type, or HouseCallType.None.
            return (obj is HouseCallType && HouseCallType.None != (HouseCallType)obj);
        }

        public static int IntFromString(string str)
        {
            try
            {
                // A null str passes this check, and int.Parse then throws. The catch swallows
                // that, so null, empty, non-numeric and overflowing input all return 0.
                if ("" != str)
                {
                    return int.Parse(str);
                }
            }
            catch
            {
            }
            return 0;
        }

        // 四捨五入
        public static float Round(float f)
        {
            // Rounds halves upward: 2.5 gives 3 and −2.5 gives −2.
            return (float)Math.Floor(f + 0.5);
        }

        public static string DateStringFromObject(Object obj, string FormatString)
        {
            if (DBNull.Value != obj && null != obj)
            {
                // The Japanese calendar makes era specifiers such as "g" and the year field use
                // era names and era years. A new culture object is built on each call.
                Calendar calendar = new JapaneseCalendar();
                CultureInfo cultureinfo = new CultureInfo("ja-JP", true);
                cultureinfo.DateTimeFormat.Calendar = calendar;

                try
                {
                    DateTime dt = (DateTime)obj;
                    // The default DateTime gives an empty string. A non-DateTime obj throws on the
                    // cast, and the catch turns that, like any formatting exception, into an empty
                    // string.
                    if (dt.Ticks > 0)
                    {
                        return dt.ToString(FormatString, cultureinfo.DateTimeFormat);
                    }
                }
                catch (Exception)
                {
                }
            }
            return "";
        }

        public static DateTime DateTimeFromObject(Object obj)
        {
            if (DBNull.Value != obj && null != obj)
            {
                // DBNull and null give the default DateTime, which methods in this class treat as
                // "no date". Any other non-DateTime value throws.
                return (DateTime)obj;
            }
            return new DateTime();
        }

        public static DateTime DateTimeFromString(string str)
        {
            try
            {
                // Parses using the current culture. Null or unparseable text returns the default
                // DateTime and does not throw.
                return DateTime.Parse(str);
            }
            catch
            {
            }
            return new DateTime();
        }

        public static bool IsNumberKey(Keys keyData)
        {
            // 縦横がある両方のテンキーをケアする。
            if ((keyData >= Keys.D0 && keyData <= Keys.D9) || (keyData >= Keys.NumPad0 && keyData <= Keys.NumPad9))
            {
                return true;
            }
            return false;
        }

        public static bool IsNumber(string str)
        {
            // An empty string returns true. char.IsDigit accepts any Unicode decimal digit,
            // including full-width ones such as "１２".
            for (int i = 0; i < str.Length; i++)
            {
                if (!char.IsDigit(str, i))
                {
                    return false;
                }
            }
            return true;
        }

        public static int SafeParseInt(string str)
        {
            try
            {
                // Null, empty, non-numeric or overflowing input all return 0.
                if (null != str && "" != str)
                {
                    return int.Parse(str);
                }
            }
            catch
            {
            }
            return 0;
        }

        public static int NumberFromKey(Keys keyData)
        {
            if (keyData >= Keys.D0 && keyData <= Keys.D9)
            {// 横のキー
                // Relies on D0–D9 and NumPad0–NumPad9 each being consecutive in the Keys enum. Any
                // other key returns 0, the same as the 0 key, so check with IsNumberKey first.
                return (int)keyData - (int)Keys.D0;
            }
            else if (keyData >= Keys.NumPad0 && keyData <= Keys.NumPad9)
            {// テンキー
                return (int)keyData - (int)Keys.NumPad0;
            }
            return 0;
        }

        public static StringFormat Alignment(ContentAlignment ca)
        {
            // Horizontal Left/Center/Right maps to Alignment Near/Center/Far, and vertical
            // Top/Middle/Bottom maps to LineAlignment Near/Center/Far. The returned StringFormat
            // is disposable and belongs to the caller. An unmatched value keeps its defaults.
            StringFormat sf = new StringFormat();

            switch (ca)
            {
                case ContentAlignment.BottomCenter:
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomLeft:
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomRight:
                    sf.Alignment = StringAlignment.Far;
                    sf.LineAlignment = StringAlignment.Far;
                    break;

                case ContentAlignment.MiddleCenter:
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleLeft:
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleRight:
                    sf.Alignment = StringAlignment.Far;
                    sf.LineAlignment = StringAlignment.Center;
                    break;

                case ContentAlignment.TopCenter:
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopLeft:
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopRight:
                    sf.Alignment = StringAlignment.Far;
                    sf.LineAlignment = StringAlignment.Near;
                    break;
            }

            return sf;
        }

        public static JawParts JawPartsFromIndex(int index)
        {
            // Indexes 0 through 3 map in the order TopRight, TopLeft, BottomLeft, BottomRight. Any
            // other index gives None.
            switch (index)
            {
                case 0:
                    return JawParts.TopRight;
                case 1:
                    return JawParts.TopLeft;
                case 2:
                    return JawParts.BottomLeft;
                case 3:
                    return JawParts.BottomRight;
            }
            return JawParts.None;
        }

        public static ToothTypes ToothTypesFromIndex(int index)
        {
            // Indexes 0–7 map to T1–T8 and 8–12 map to TA–TE. Any other index gives None.
            switch (index)
            {
                case 0:
                    return ToothTypes.T1;
                case 1:
                    return ToothTypes.T2;
                case 2:
                    return ToothTypes.T3;
                case 3:
                    return ToothTypes.T4;
                case 4:
                    return ToothTypes.T5;
                case 5:
                    return ToothTypes.T6;
                case 6:
                    return ToothTypes.T7;
                case 7:
                    return ToothTypes.T8;
                case 8:
                    return ToothTypes.TA;
                case 9:
                    return ToothTypes.TB;
                case 10:
                    return ToothTypes.TC;
                case 11:
                    return ToothTypes.TD;
                case 12:
                    return ToothTypes.TE;
            }
            return ToothTypes.None;
        }

        public static int Age(DateTime dtBase, DateTime dtBirthday)
        {
            int iMonth;
            // Discards the month count from the three-argument overload.
            return Age(dtBase, dtBirthday, out iMonth);
        }

        public static int Age(DateTime dtBase, DateTime dtBirthday, out int iMonth)
        {
            iMonth = 0;
            if (dtBase.Ticks > 0 && dtBirthday.Ticks > 0)
            {
                if (dtBase.Date >= dtBirthday.Date)
                {
                    // The span in days is laid onto the calendar starting at 0001-01-01, so Year −
                    // 1 and Month − 1 count whole elapsed years and months. Example: born
                    // 2000-03-01, base 2010-03-01 gives 3652 days, which is 0011-01-01, so the age
                    // is 10 and the months are 0.
                    TimeSpan ts = dtBase.Date - dtBirthday.Date;
                    DateTime dt = new DateTime(ts.Ticks);

                    iMonth = dt.Month - 1;
                    return dt.Year - 1;
                }
            }

            // Default dates, or a base earlier than the birthday, give age 0 with month 0.
            return 0;
        }

        public static string[] StripText(string strText)
        {
            string strResult = "";
            // Converts full-width characters to half-width, then turns every non-digit into a
            // space.
            strText = Strings.StrConv(strText, VbStrConv.Narrow, 1041);
            for (int i = 0; i < strText.Length; i++)
            {
                if (char.IsDigit(strText[i]))
                {
                    strResult += strText[i];
                }
                else
                {
                    strResult += ' ';
                }
            }
            strResult = strResult.Trim();
            // Replace works on non-overlapping pairs in one pass, so three or more consecutive
            // non-digits leave an empty entry. For example, "1---2" becomes "1  2" and splits into
            // "1", "", "2". Empty input gives a single empty string.
            strResult = strResult.Replace("  ", " ");
            return strResult.Split(' ');
        }

        public static int CalcCheckDigit(string strDigit)
        {
            int iSum = 0;
            int cnt = 2;

            // Weights cycle 2, 3, 4, 5, 6, 7 starting from the rightmost digit. For example, "123"
            // gives 3×2 + 2×3 + 1×4 = 16, and 16 % 11 = 5, so the check digit is 11 − 5 = 6.
            for (int i = strDigit.Length - 1; i >= 0; i--)
            {
                int iDigit = strDigit[i] - '0';
                iSum += (cnt++ * iDigit);
                if (cnt > 7)
                {
                    cnt = 2;
                }
            }
            int iCDigit = iSum % 11;
            // A remainder of 0 or 1 gives a check digit of 0.
            if (iCDigit < 2)
            {
                return 0;
            }
            else
            {
                return 11 - iCDigit;
            }
        }

        public static string NormalizeDigitString(string strText, int cDigit)
        {
            string strResult = "";
            strText = Strings.StrConv(strText, VbStrConv.Narrow, 1041);
            for (int i = 0; i < strText.Length; i++)
            {
                if (char.IsDigit(strText[i]))
                {
                    strResult += strText[i];
                }
            }
            // Keeps the leftmost cDigit digits or left-pads with zeros. For example, "１２３" with 5
            // gives "00123", and "123456" with 4 gives "1234".
            if (strResult.Length > cDigit)
            {
                return strResult.Substring(0, cDigit);
            }
            else
            {
                return strResult.PadLeft(cDigit, '0');
            }
        }

        public static string NormalizeDigitString(string strText)
        {
            string strResult = "";
            // Unlike the overload above, there is no narrowing, so full-width digits pass
            // char.IsDigit and stay full-width.
            for (int i = 0; i < strText.Length; i++)
            {
                if (char.IsDigit(strText[i]))
                {
                    strResult += strText[i];
                }
            }
            strResult = strResult.Trim();
            strResult = strResult.Replace(" ", "");

            return strResult;
        }

        public static string StringConv(string strOrg)
        {
            // まず、全角に変換して
            string strResult = Strings.StrConv(strOrg, VbStrConv.Wide, 1041);
            string strFinal = "";
            // さらに、全角記号を半角にする。
            foreach (char c in strResult)
            {
                // 65280–65370 is U+FF00–U+FF5A, the full-width forms up to 'ｚ'. Those characters
                // and the ideographic space are narrowed back. Kana and other characters,
                // including full-width '｛', '｜', '｝' and '～', stay wide.
                if (c.Equals('　') || c >= 65280 && c <= 65370)
                {
                    strFinal += Strings.StrConv(c.ToString(), VbStrConv.Narrow, 1041);
                }
                else
                {
                    strFinal += c;
                }
            }
            return strFinal;
        }

        public static string NarrowString(string strText)
        {
            string str = Strings.StrConv(strText, VbStrConv.Narrow, 1041);
            // Converts full-width characters to half-width, then maps any remaining U+3000 space
            // to ASCII before trimming.
            str = str.Replace("　", " ");
            return str.Trim();
        }

        public static string ConvertVerticalString(string strText)
        {
            string str = Strings.StrConv(strText, VbStrConv.Wide, 1041);
            // After widening, the full-width hyphen-minus '－' is replaced by the long vowel mark
            // 'ー'.
            str = str.Replace("－", "ー");
            return str.Trim();
        }

        public static string NormalizeString(string strText)
        {
            // Lowercases, narrows and converts hiragana to katakana in one call. All ASCII and
            // full-width spaces are then removed, so strings that differ only in these ways become
            // equal.
            string str = Strings.StrConv(strText, VbStrConv.Lowercase | VbStrConv.Narrow | VbStrConv.Katakana, 1041);
            str = str.Replace("　", "");
            str = str.Replace(" ", "");
            return str;
        }

        public static string ToKatakana(string strText)
        {
            // Hiragana and full-width katakana both come out as half-width katakana.
            return Strings.StrConv(strText, VbStrConv.Narrow | VbStrConv.Katakana, 1041);
        }

        public static string WideString(string strText)
        {
            return Strings.StrConv(strText, VbStrConv.Wide, 1041);
        }

        /// <summary>
        /// Splits on commas. A field that begins with '"' right after a comma is read in quoted
        /// mode, where commas are ignored until the next quote. Every double quote is then removed.
        /// For example, a,"b,c",d gives "a", "b,c" and "d". A quote at the very start of the line
        /// is not treated as opening a quoted field.
        /// </summary>
        public static string[] SplitString(string str)
        {
            ArrayList list = new ArrayList();
            int iStart = 0;
            bool bFind = false;
            for (int i = 0; i < str.Length; i++)
            {
                if (bFind)
                {
                    if (str[i] == '\"')
                    {
                        bFind = false;
                    }
                    continue;
                }
                if (str[i] == ',')
                {
                    list.Add(str.Substring(iStart, i - iStart));
                    iStart = i + 1;
                    if (iStart < str.Length && str[iStart] == '\"' && (!bFind))
                    {
                        bFind = true;
                        // Skips the opening quote so the quoted-mode check starts with the first
                        // character inside it.
                        i++;
                    }
                }
            }

            // A trailing comma adds no empty last field, so "a," gives only "a". An empty string
            // gives an empty array.
            if (iStart < str.Length)
            {
                list.Add(str.Substring(iStart, str.Length - iStart));
            }

            string[] strList = new string[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                strList[i] = list[i].ToString().Replace("\"", "");
            }
            return strList;
        }

        public static void ShowErrorMessage(string str)
        {
            // Modal dialog with an OK button and an error icon, titled with Global.ProductName.
            MessageBox.Show(str, Global.ProductName + ":エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public static string GetInsuranceString(Profile pr)
        {
            string strResult = "";
            // Builds a short label from the profile's insurance, family and age types. For 社保 and
            // 退職者 with a non-empty family type, the first character of the family type is
            // appended: family type "家族" gives "社家". Unrecognized insurance types give "その他".
            string strInsuranceType = pr.GetProfileItemString("InsuranceType");
            string strFamilyType = pr.GetProfileItemString("FamilyType");
            string strAgeType = pr.GetProfileItemString("AgeType");

            string strTemp = "その他";
            switch (strInsuranceType)
            {
                case "社保":
                    if (strFamilyType.Length >= 1)
                    {
                        strTemp = "社" + strFamilyType.Substring(0, 1);
                    }
                    else
                    {
                        strTemp = "社保";
                    }
                    break;
                case "国保":
                    strTemp = "国保";
                    break;
                case "公費":
                    strTemp = "公費";
                    break;
                case "後期高齢者":
                    strTemp = "後期";
                    break;
                case "退職者":
                    if (strFamilyType.Length >= 1)
                    {
                        strTemp = "退" + strFamilyType.Substring(0, 1);
                    }
                    else
                    {
                        strTemp = "退職者";
                    }
                    break;
            }

            // The "(前)" suffix is added after any insurance label, including "その他".
            if ("前期高齢者" == strAgeType)
            {
                strTemp = strTemp + "(前)";
            }

            strResult = strTemp;

            return strResult;
        }

        public static SaveFileDialog NewSaveAaCsvFileDialog(string strFileName)
        {
            SaveFileDialog dlg = new SaveFileDialog();

            // An empty setting means "use My Documents", resolved on each call. The caller owns
            // and disposes the dialog and should pass it to StoreDefaultPath after the user
            // confirms.
            string strInitialDir = Global.Setting.ExportDefaultPath;
            if (string.IsNullOrEmpty(strInitialDir))
            {
                strInitialDir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }

            dlg.DefaultExt = "csv";
            dlg.Filter = "CSV ファイル(*.csv)|*.csv|全てのファイル(*.*)|*.*";
            dlg.InitialDirectory = strInitialDir;
            dlg.Title = "CSV ファイルに保存";
            dlg.FileName = strFileName;
            return dlg;
        }

        public static void StoreDefaultPath(SaveFileDialog sfd)
        {
            // Reads the chosen path, so call this only after the dialog returns with a file name.
            string strDir = Path.GetDirectoryName(sfd.FileName);
            // Choosing My Documents is saved as an empty string, so NewSaveAaCsvFileDialog
            // resolves the folder again later. Global.Save persists the setting at once.
            if (strDir == Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments))
            {
                strDir = "";
            }

            Global.Setting.ExportDefaultPath = strDir;
            Global.Save();
        }

        public static string GetAdditionalTypeString(AdditionalType at, DateTime dtTarget)
        {
            string strResult = "";
            switch (at)
            {
                case AdditionalType.Infant:
                    strResult = "乳幼児加算";
                    break;
                case AdditionalType.Handicapped:
                    // Only the Handicapped label depends on the target date, through
                    // Global.IsAfterChange. None or any unlisted value gives an empty string.
                    if (Global.IsAfterChange(dtTarget))
                    {
                        strResult = "歯科診療特別対応加算";
                    }
                    else
                    {
                        strResult = "障害者加算";
                    }
                    break;
                case AdditionalType.HouseCall:
                    strResult = "訪問診療加算";
                    break;
                case AdditionalType.AfterHour:
                    strResult = "時間外加算";
                    break;
                case AdditionalType.Holiday:
                    strResult = "休日加算";
                    break;
                case AdditionalType.Midnight:
                    strResult = "深夜加算";
                    break;
            }

            return strResult;
        }

        public static AdditionalType GetAdditionalType(ExtraFeeType eft)
        {
            // Only AfterHour, Holiday and Midnight have counterparts. Every other value maps to
            // None.
            switch (eft)
            {
                case ExtraFeeType.AfterHour:
                    return AdditionalType.AfterHour;
                case ExtraFeeType.Holiday:
                    return AdditionalType.Holiday;
                case ExtraFeeType.Midnight:
                    return AdditionalType.Midnight;
            }
            return AdditionalType.None;
        }

        public static string MakeDiseaseDisplayString(string str)
        {
            int code;
            if (int.TryParse(str, out code))
            {
                // Keeps the original text, including any leading zeros, and appends a space and
                // the base name looked up by the parsed code. Text that does not parse as an int
                // is returned unchanged.
                str = str + " " + MasterBase.Master.Disease.GetBaseName(code);
            }
            return str;
        }

        public static string CreateDiseaseDisplayString(string str)
        {
            int code;
            if (int.TryParse(str, out code))
            {
                // Returns only the looked-up base name, without the code. Text that does not parse
                // as an int is returned unchanged.
                return MasterBase.Master.Disease.GetBaseName(code);
            }
            return str;
        }
     }
}
