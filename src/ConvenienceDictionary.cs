/*
 * Holds lookup dictionaries for postal codes, addresses, insurer names and prefectures in static
 * fields shared by the whole process. LoadDictionary fills the postal-code table and the insurer
 * collection on two background threads, so FromZipCode, FromAddress and FromNumber return null
 * until their load has finished. LoadNation instead reads the insurer-name lines synchronously,
 * and it must run before ToNation or GetInsurerName can find any name. Each background loader
 * builds its data in a local object and assigns the static field only at the end. Prefecture
 * lookups need no loading and use the fixed 47-entry table, in which entry i holds number i+1.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;


namespace GarreRen.AllaRa
{
    /// <summary>
    /// 住所検索、保険者番号検索の辞書を提供するクラス
    /// </summary>
    public static class ConvenienceDictionary
    {
        /// <summary>
        /// Postal-code table with ZipCode and Address columns, where Address holds three '|'-joined
        /// parts; null until LoadZipDictionaryCore has read the file.
        /// </summary>
        static DataTable _dtZip = null;
        /// <summary>
        /// Insurer collection sorted by number; null until LoadSymbolDictionaryCore completes, and
        /// it stays null if that load fails.
        /// </summary>
        static InsuranceInfoCollection _iis = null;
        /// <summary>
        /// Raw lines of the insurer-name file in file order, filled by LoadNation.
        /// </summary>
        static ArrayList _alNation = null;


        /// <summary>
        /// 非同期で辞書を読み込む
        /// </summary>
        public static void LoadDictionary()
        {
            // Both loads run on background threads, so the caller returns at once and the threads
            // do not keep the process alive on exit; the loads set different fields and may finish
            // in either order.
            Thread th = new Thread(new ThreadStart(LoadZipDictionaryCore));
            th.IsBackground = true;
            th.Start();

            th = new Thread(new ThreadStart(LoadSymbolDictionaryCore));
            th.IsBackground = true;
            th.Start();
        }

        /// <summary>
        /// Ordered by number so that index id-1 holds number id, which ToPrefecture(int) relies on
        /// for direct indexing.
        /// </summary>
        static PrefecturesNumber[] _prefList
            = new PrefecturesNumber[]
        {
            new PrefecturesNumber(1, "北海道")
            , new PrefecturesNumber(2, "青森県")
            , new PrefecturesNumber(3, "岩手県")
            , new PrefecturesNumber(4, "宮城県")
            , new PrefecturesNumber(5, "秋田県")
            , new PrefecturesNumber(6, "山形県")
            , new PrefecturesNumber(7, "福島県")
            , new PrefecturesNumber(8, "茨城県")
            , new PrefecturesNumber(9, "栃木県")
            , new PrefecturesNumber(10, "群馬県")
            , new PrefecturesNumber(11, "埼玉県")
            , new PrefecturesNumber(12, "千葉県")
            , new PrefecturesNumber(13, "東京都")
            , new PrefecturesNumber(14, "神奈川県")
            , new PrefecturesNumber(15, "新潟県")
            , new PrefecturesNumber(16, "富山県")
            , new PrefecturesNumber(17, "石川県")
            , new PrefecturesNumber(18, "福井県")
            , new PrefecturesNumber(19, "山梨県")
            , new PrefecturesNumber(20, "長野県")
            , new PrefecturesNumber(21, "岐阜県")
            , new PrefecturesNumber(22, "静岡県")
            , new PrefecturesNumber(23, "愛知県")
            , new PrefecturesNumber(24, "三重県")
            , new PrefecturesNumber(25, "滋賀県")
            , new PrefecturesNumber(26, "京都府")
            , new PrefecturesNumber(27, "大阪府")
            , new PrefecturesNumber(28, "兵庫県")
            , new PrefecturesNumber(29, "奈良県")
            , new PrefecturesNumber(30, "和歌山県")
            , new PrefecturesNumber(31, "鳥取県")
            , new PrefecturesNumber(32, "島根県")
            , new PrefecturesNumber(33, "岡山県")
            , new PrefecturesNumber(34, "広島県")
            , new PrefecturesNumber(35, "山口県")
            , new PrefecturesNumber(36, "徳島県")
            , new PrefecturesNumber(37, "香川県")
            , new PrefecturesNumber(38, "愛媛県")
            , new PrefecturesNumber(39, "高知県")
            , new PrefecturesNumber(40, "福岡県")
            , new PrefecturesNumber(41, "佐賀県")
            , new PrefecturesNumber(42, "長崎県")
            , new PrefecturesNumber(43, "熊本県")
            , new PrefecturesNumber(44, "大分県")
            , new PrefecturesNumber(45, "宮崎県")
            , new PrefecturesNumber(46, "鹿児島県")
            , new PrefecturesNumber(47, "沖縄県")
        };

        public static bool LoadNation()
        {
            // Skips re-reading once lines are loaded; an earlier empty result does not count, so
            // the file is read again.
            if (_alNation != null && _alNation.Count > 0)
                return true;

            string strFileName = MasterFolder.Nation;

            if (File.Exists(strFileName))
            {
                // Code page 932 is the Japanese Shift_JIS encoding.
                using (StreamReader sReader = new StreamReader(strFileName, Encoding.GetEncoding(932)))
                {
                    try
                    {
                        // Replaces any previous list before reading; every line is stored
                        // unchanged, blank lines included.
                        _alNation = new ArrayList();
                        while (sReader.Peek() != -1)
                        {
                            _alNation.Add(sReader.ReadLine());
                        }
                    }
                    finally
                    {
                        sReader.Close();
                    }
                }
                // False when the file had no lines.
                return _alNation != null && _alNation.Count > 0;
            }

            return false;
        }

        public static string ToNation(string strInsuranceNumber)
        {
            if (_alNation != null && _alNation.Count > 0 && strInsuranceNumber.Length > 0)
            {
                // The last character is dropped, and a line matches only if exactly one character
                // follows this prefix and then '='. For "1234567" the prefix is "123456", so the
                // line "1234560=Name" matches with '=' at index 7 and returns "Name".
                // strInsuranceNumber must not be null.
                string strSub = strInsuranceNumber.Substring(0, strInsuranceNumber.Length - 1);
                foreach (string st in _alNation)
                {
                    if (st.StartsWith(strSub))
                    {
                        if (st.Length > strSub.Length + 1)
                        {
                            if (st[strSub.Length + 1] == '=')
                            {
                                // A name containing a further '=' gives more than two parts; that
                                // line is skipped and the search continues.
                                string[] strs = st.Split('=');
                                if (strs.Length == 2)
                                {
                                    string strName = strs[1];
                                    return strName;
                                }
                            }
                        }
                    }
                }
            }

            // Null when nothing is loaded, the input is empty, or no line matches.
            return null;
        }

        /// <summary>
        /// 文字列から都道府県名に変換する
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ToPrefecture(string str)
        {
            // A six-character number starts with the prefecture digits, and an eight-character one
            // carries them at positions 3 and 4: "130012" and "06130012" both give 13, which is
            // 東京都. int.Parse throws if those two characters are not a number.
            if (str.Length == 6)
            {
                return ToPrefecture(int.Parse(str.Substring(0, 2)));
            }
            else if (str.Length == 8)
            {
                return ToPrefecture(int.Parse(str.Substring(2, 2)));
            }
            // Other lengths have no prefecture.
            return null;
        }

        /// <summary>
        /// 保険者の名称を取得する
        /// </summary>
        /// <param name="strTargetNumber"></param>
        /// <returns></returns>
        public static string GetInsurerName(string strTargetNumber)
        {
            // Both lookups require a non-null strTargetNumber; ToNation finds nothing unless
            // LoadNation has run.
            string strPre = ToPrefecture(strTargetNumber);
            string strNation = ToNation(strTargetNumber);

            string strResult = "";
            //国保に都道府県名が付与してある場合付属しない
            if (strPre != null && strNation != null && !strNation.Contains(strPre) && !strNation.Contains("K-"))
            {
                // With 東京都 found and a name that lacks it, the result is 東京都 followed by the name;
                // a prefecture alone is never returned.
                strResult += strPre;
            }
            if (strNation != null)
            {
                strResult += strNation;
            }

            // Empty string, not null, when no name was found.
            return strResult;
        }

        #region "Private files"

        /// <summary>
        /// 郵便番号辞書
        /// </summary>
        private static void LoadZipDictionaryCore()
        {
            // The file is read only while _dtZip is still null; a missing file leaves it null.
            if (_dtZip == null && File.Exists(FileName.ZipDictionary))
            {
                DictionaryDataSet dds = new DictionaryDataSet();
                DataTable dt = dds.Tables["ZipAddress"];

                StreamReader sr = new StreamReader(FileName.ZipDictionary, Encoding.GetEncoding(932));
                while (sr.Peek() > -1)
                {
                    // Quotes are stripped before splitting, and rows with fewer than nine fields
                    // are ignored.
                    string strRow = sr.ReadLine().Replace("\"", "");
                    string[] strAddress = strRow.Split(',');
                    if (strAddress.Length > 8)
                    {
                        // Field 2 is stored as the postal code, and fields 6, 7 and 8 are kept
                        // '|'-joined so that FromAddress can split them again and FromZipCode can
                        // strip the separators.
                        string strShort = strAddress[6] + "|" + strAddress[7] + "|" + strAddress[8];
                        DataRow row = dt.NewRow();
                        row["ZipCode"] = strAddress[2];
                        row["Address"] = strShort;
                        dt.Rows.Add(row);
                    }
                }
                // Marks the rows unchanged before the table is published.
                dt.AcceptChanges();
                sr.Close();

                // Assigned last, so readers see either null or the complete table.
                _dtZip = dt;
            }
        }
        private static void LoadSymbolDictionaryCore()
        {
            // Any failure while reading is swallowed, leaving _iis null so that FromNumber keeps
            // returning null.
            try
            {
                if (_iis == null && File.Exists(FileName.SymbolDictionary))
                {
                    InsuranceInfoCollection iis = new InsuranceInfoCollection();

                    StreamReader sr = new StreamReader(FileName.SymbolDictionary, Encoding.GetEncoding(932));
                    // The first line is skipped as a header.
                    sr.ReadLine();
                    while (sr.Peek() > -1)
                    {
                        string strRow = sr.ReadLine();

                        // All spaces and quotes are removed from the row, including spaces inside
                        // names.
                        strRow = strRow.Replace(" ", "");
                        strRow = strRow.Replace("\"", "");
                        string[] strReading = strRow.Split(',');
                        string strInsuranceNumber = strReading[0];
                        // Field 0 is the number, fields 1 to 3 are address parts and optional
                        // field 4 is the symbol; rows with fewer than four fields are dropped.
                        if (strReading.Length >= 4)
                        {
                            string strSymbol = "";
                            if (strReading.Length >= 5)
                            {
                                strSymbol = strReading[4];
                            }
                            if ("" != strInsuranceNumber && Util.IsNumber(strInsuranceNumber))
                            {
                                // Odd lengths 3, 5 and 7 get a leading zero, so "1234567" is
                                // stored as "01234567".
                                if (strInsuranceNumber.Length == 3 || strInsuranceNumber.Length == 5 || strInsuranceNumber.Length == 7)
                                {
                                    strInsuranceNumber = '0' + strInsuranceNumber;
                                }
                                // Repeated numbers in the file merge into one entry, which
                                // collects their symbols and addresses.
                                InsuranceInfo ii = iis.Find(strInsuranceNumber);
                                if (ii == null)
                                {
                                    ii = new InsuranceInfo(strInsuranceNumber);
                                    iis.Add(ii);
                                }
                                if ("" != strSymbol)
                                {
                                    SymbolInfo si;
                                    // A symbol containing 無し is recorded as SymbolInfo(false)
                                    // rather than as text.
                                    if (strSymbol.IndexOf("無し") >= 0)
                                        si = new SymbolInfo(false);
                                    else
                                        si = new SymbolInfo(strSymbol);
                                    ii.Symbols.Add(si);
                                }
                                // An address is added when any of its three parts is non-empty.
                                if ("" != strReading[1] || "" != strReading[2] || "" != strReading[3])
                                {
                                    AddressInfo ai = new AddressInfo(strReading[1], strReading[2], strReading[3]);
                                    ii.Address.Add(ai);
                                }
                            }
                        }
                    }
                    sr.Close();

                    // Sorting must happen before publishing, because FromNumber searches with
                    // BinarySearch.
                    iis.Sort();

                    _iis = iis;
                }
            }
            catch { }
        }


        #endregion

        #region "Public Utilities"

        /// <summary>
        /// 保険者番号から保険分類を取得する
        /// </summary>
        /// <param name="strNumber"></param>
        /// <returns></returns>
        public static InsuranceInfo FromNumber(string strNumber)
        {
            if (_iis != null)
            {
                // Relies on the collection having been sorted at the end of loading.
                return _iis.BinarySearch(strNumber);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 郵便番号から住所を取得する
        /// </summary>
        /// <param name="strZipCode"></param>
        /// <returns></returns>
        public static string FromZipCode(string strZipCode)
        {
            if (_dtZip != null)
            {
                try
                {
                    // Prefix match: single quotes are doubled for the filter syntax and null
                    // becomes the empty string. For example, "100" matching several codes yields
                    // null.
                    string strFilter = "ZipCode LIKE '" + (strZipCode ?? "").Replace("'", "''") + "*'";
                    DataRow[] drs = _dtZip.Select(strFilter);
                    // Only a unique match returns an address, with its '|' separators removed;
                    // filter errors are swallowed and give null.
                    if (drs.Length == 1)
                    {
                        return drs[0]["Address"].ToString().Replace("|", "");
                    }
                }
                catch { }
            }
            return null;
        }

        public static int GetPrefectureID(string str)
        {
            // Checks prefectures in number order and returns the first whose name occurs anywhere
            // in str, or 0 when none does; str must not be null.
            foreach (PrefecturesNumber pn in _prefList)
            {
                if (str.IndexOf(pn.Prefectures) >= 0)
                    return pn.Number;
            }
            return 0;
        }

        /// <summary>
        /// 都道府県IDを都道府県名に変換
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string ToPrefecture(int id)
        {
            // Only 1 to 47 are valid; id 13 reads index 12, which is 東京都.
            if (id > 0 && id <= _prefList.Length)
            {
                return _prefList[id - 1].Prefectures;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the table array itself, so changes to its entries affect every lookup.
        /// </summary>
        public static PrefecturesNumber[] PrefecturesNumber { get { return _prefList; } }

        /// <summary>
        /// 住所から郵便番号を取得する
        /// </summary>
        /// <param name="strAddress"></param>
        /// <returns></returns>
        public static string FromAddress(string strAddress)
        {
            // Linear scan of all rows in file order.
            if (_dtZip != null)
            {
                ArrayList al = new ArrayList();
                foreach (DataRow dr in _dtZip.Rows)
                {
                    string strNewString = dr["Address"].ToString();
                    string[] strAddr = strNewString.Split('|');
                    if (strAddr.Length == 3)
                    {
                        // A row matches when its second part occurs in strAddress and the last
                        // occurrence of its third part starts after the first occurrence of the
                        // second; the first part is not checked.
                        int intIndex = strAddress.IndexOf(strAddr[1]);
                        int intIndex2 = strAddress.LastIndexOf(strAddr[2]);
                        if (intIndex2 > intIndex && intIndex >= 0)
                        {
                            if (al.Count > 0)
                                return null;
                            al.Add(dr["ZipCode"].ToString());
                            // The first matching row wins, and its ZipCode is returned.
                            break;
                        }
                    }
                }
                if (al.Count == 1)
                {
                    return (string)al[0];
                }
            }
            // Null when the table is not loaded or no row matches.
            return null;
        }

        #endregion
    }
}
