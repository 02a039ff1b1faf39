/*
 * Answers patient lookups from the patient folder, where each patient is one XML file named by its
 * code number. A static index table is built the first time a full listing is asked for. After
 * that it is kept current by DeleteIndexRow and UpdateIndexRow, which do nothing until it exists.
 * Per-date "compact" tables are saved as files in the same folder. They are reused only while
 * newer than the folder's mark file; otherwise they are all deleted and rebuilt. New code numbers
 * come from the largest numeric file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
    #region PatientSubItem
    // XML ファイル郡を操作するのみなので, XML API だけで処理をすればいいはず
    public class PatientSubItem  
    {
        /// <summary>
        /// Shared by every instance for the life of the process; once built it is returned as it
        /// is, so changes that do not go through the two static updaters stay out of it.
        /// </summary>
        static private PatientDataSet.KarteDataTable _dtIndex = null;

        #region IPatientData メンバ

        /// <summary>
        /// Matches any name holding at least one digit, so it only screens names before int.Parse.
        /// </summary>
        private System.Text.RegularExpressions.Regex _reg = new System.Text.RegularExpressions.Regex("[0-9]");

        public int GetRowCount()
        {
            // Counts every .xml file, including index.xml if one exists, which the full listing
            // skips.
            string[] files = System.IO.Directory.GetFiles(DataFolder.PatientFolder, "*.xml");
            return files.Length;

        }

        /// <summary>
        /// Folder creation errors are swallowed; later directory reads will then throw if the
        /// folder is still missing.
        /// </summary>
        public void Init()
        {
            try
            {
                DataFolder.CreateFolder();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The new row has the table's columns but is not added to it; callers add it themselves.
        /// </summary>
        private DataRow ToDataRow(PatientData pd, PatientDataSet.KarteDataTable dt)
        {
            DataRow row = dt.NewRow();
            FillDataRow(pd, row);
            return row;
        }

        /// <summary>
        /// Only CodeNumber is filled, and the other columns keep their defaults; this is the cheap
        /// row used when file names are enough.
        /// </summary>
        private DataRow ToDataRow(string strCodeNumber, PatientDataSet.KarteDataTable dt)
        {
            DataRow row = dt.NewRow();
            row["CodeNumber"] = strCodeNumber;
            return row;
        }

        /// <summary>
        /// Reads the profile in effect at Global.Now, not at the visit dates. Any gender text that
        /// contains 女 becomes 女, and every other value, empty included, becomes 男.
        /// </summary>
        private static void FillDataRow(PatientData pd, DataRow row)
        {
            Profile profile = pd.Karte.Profiles.GetProfile(Global.Now);
            row["CodeNumber"] = pd.Karte.PatientCodeNumber;
            row["Name"] = profile.GetProfileItemString("Name");
            row["Phonetic"] = profile.GetProfileItemString("Phonetic");
            row["Gender"] = profile.GetProfileItemString("Gender").IndexOf('女') >= 0 ? "女" : "男";
            ProfileItem pi = profile.GetProfileItem("Birthday");
            row["Birthday"] = pi.Value;
            row["InsuranceNumber"] = profile.GetProfileItemString("InsuranceNumber");
            row["InsuranceType"] = profile.GetProfileItemString("InsuranceType");
            row["FamilyType"] = profile.GetProfileItemString("FamilyType");
            row["Dentist"] = profile.GetProfileItemString("Dentist");
            // Karte の累進系, このトランザクション実行前の思想に基づく
            row["FirstDate"] = pd.Karte.FirstDate;
            row["StartDate"] = pd.Karte.GetFirstDate();
            row["LastDate"] = pd.Karte.LastDate;
        }

        /// <summary>
        /// Makes a value safe to put inside a quoted DataTable.Select literal by doubling single
        /// quotes; for example, a'b becomes a''b, and null becomes an empty string.
        /// </summary>
        private static string EscapeFilterValue(string str)
        {
            return (str ?? "").Replace("'", "''");
        }

        // インデックスから該当する患者の行を削除する
        public static void DeleteIndexRow(string strPatientCodeNumber)
        {
            // Removes every row with that code, not only the first, then commits with
            // AcceptChanges so the removed rows do not linger as pending changes; any error is
            // swallowed.
            try
            {
                if (_dtIndex != null)
                {
                    DataRow[] rows = _dtIndex.Select("CodeNumber = '" + EscapeFilterValue(strPatientCodeNumber) + "'");
                    foreach (DataRow row in rows)
                    {
                        _dtIndex.Rows.Remove(row);
                    }
                    _dtIndex.AcceptChanges();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Refills every row with the patient's code, or appends a new row when none exists, so a
        /// newly saved patient appears in the cached index.
        /// </summary>
        public static void UpdateIndexRow(PatientData pd)
        {
            try
            {
                if (_dtIndex != null)
                {
                    DataRow[] rows = _dtIndex.Select("CodeNumber = '" + EscapeFilterValue(pd.Karte.PatientCodeNumber) + "'");
                    if (rows.Length > 0)
                    {
                        foreach (DataRow row in rows)
                        {
                            FillDataRow(pd, row);
                        }
                    }
                    else
                    {
                        DataRow row = _dtIndex.NewRow();
                        FillDataRow(pd, row);
                        _dtIndex.Rows.Add(row);
                    }
                    _dtIndex.AcceptChanges();
                }
            }
            catch (Exception)
            {
            }
        }

        public DataRowCollection GetWholeRows(bool bFillRecord)
        {
            PatientDataSet.KarteDataTable dt = GetWholeDataTable(bFillRecord);
            if (dt != null)
                return dt.Rows;
            return null;
        }

        public DataRowCollection GetCompactRows(DateTime dtTarget)
        {
            PatientDataSet.KarteDataTable dt = GetCompactDataTable(dtTarget);
            if (dt != null)
                return dt.Rows;
            return null;
        }

        /// <summary>
        /// One PatientData instance is reused for each file load.
        /// </summary>
        private PatientDataSet.KarteDataTable GetWholeDataTable(bool bFillRecord)
        {
            PatientData pd = new PatientData();
            string[] files = System.IO.Directory.GetFiles(DataFolder.PatientFolder, "*.xml");

            // バックアップのみなどの時は, 中身は見る必要ないから
            if (!bFillRecord)
            {
                PatientDataSet.KarteDataTable tempDt = new PatientDataSet.KarteDataTable();
                foreach (string strFileName in files)
                {
                    tempDt.Rows.Add(ToDataRow(System.IO.Path.GetFileNameWithoutExtension(strFileName), tempDt));
                }
                return tempDt;
            }

            if (_dtIndex != null)
                return _dtIndex;

            // Builds and caches the index, skipping index.xml, files whose Load returns non-zero,
            // and patients whose state is not Edit.
            _dtIndex = new PatientDataSet.KarteDataTable();
            foreach (string strFileName in files)
            {
                if (System.IO.Path.GetFileName(strFileName).Equals("index.xml", StringComparison.CurrentCultureIgnoreCase))
                    continue;
                if (pd.Load(System.IO.Path.GetFileNameWithoutExtension(strFileName), false) != 0)
                    continue;
                if (pd.EditState != PatientEditState.Edit)
                    continue;
                _dtIndex.Rows.Add(ToDataRow(pd, _dtIndex));
            }
            return _dtIndex;
        }

        private PatientDataSet.KarteDataTable GetCompactDataTable(DateTime dtTarget)
        {
            string[] files = System.IO.Directory.GetFiles(DataFolder.PatientFolder, "compact*.txt");
            string strTargetFile = null;

            // Names with an eight-character stamp are split into 4/2/2 digits with slashes before
            // parsing; other stamps are parsed as they are, and names that fail to parse are
            // ignored. Of those on or before the target, the last one in the order GetFiles
            // returns is kept.
            foreach (string str in files)
            {
                string strDate = System.IO.Path.GetFileNameWithoutExtension(str).Replace("compact", "");
                if (strDate.Length == 8)
                {
                    strDate = strDate.Substring(0, 4) + '/' + strDate.Substring(4, 2) + '/' + strDate.Substring(6, 2);
                }

                DateTime dt;
                if (DateTime.TryParse(strDate, out dt))
                {
                    if (dt <= dtTarget)
                        strTargetFile = str;
                }
            }

            PatientDataSet.KarteDataTable resultDt = new PatientDataSet.KarteDataTable();

            // compactXXXX.txt が更新頻度以上のものでない場合は, 再作成が必要
            try
            {
                // The saved table is used only if it exists and was written after the mark file;
                // without a mark file it is always rebuilt. A read error also falls through to the
                // rebuild.
                if (strTargetFile != null && System.IO.File.Exists(strTargetFile) &&
                    System.IO.File.Exists(DataFolder.MarkFile) && System.IO.File.GetLastWriteTime(strTargetFile) > System.IO.File.GetLastWriteTime(DataFolder.MarkFile))
                {
                    resultDt.ReadXml(strTargetFile);
                    return resultDt;
                }
            }
            catch
            {
            }

            // compact のうち, 最も近いが, 更新するもの
            // 突合等で更新が発生しているので, 既存の compactXXXX.txt はすべて削除する
            foreach (string str in files)
            {
                // Every compact file is deleted, not only the chosen one, before the table is
                // built again.
                System.IO.File.Delete(str);
            }

            PatientData pd = new PatientData();
            files = System.IO.Directory.GetFiles(DataFolder.PatientFolder, "*.xml");
            foreach (string strFileName in files)
            {
                if (pd.Load(System.IO.Path.GetFileNameWithoutExtension(strFileName), false) != 0)
                    continue;
                if (pd.EditState != PatientEditState.Edit)
                    continue;
                // Keeps only patients whose last date is on or after the target day, comparing
                // dates without the time of day.
                if (pd.Karte.LastDate.Date < dtTarget.Date)
                    continue;
                resultDt.Rows.Add(ToDataRow(pd, resultDt));
            }
            strTargetFile = null;
            try
            {
                // The new file is named from Util.ToYYMMDD of the target. If writing fails the
                // partial file is deleted, but the rebuilt table is still returned.
                strTargetFile = "compact" + Util.ToYYMMDD(dtTarget) + ".txt";
                strTargetFile = System.IO.Path.Combine(DataFolder.PatientFolder, strTargetFile);
                resultDt.WriteXml(strTargetFile);
            }
            catch
            {
                if (strTargetFile != null)
                    System.IO.File.Delete(strTargetFile);
            }
            return resultDt;

        }

        /// <summary>
        /// Example: files 100.xml and 105.xml with Step 1 give "106". With no numeric name the Seed
        /// is used. Names that have digits but do not parse as an int are ignored, and any other
        /// error gives null.
        /// </summary>
        public string GetNewCodeNumber()
        {
            try
            {
                int max = 0;
                string[] files = System.IO.Directory.GetFiles(DataFolder.PatientFolder, "*.xml");
                foreach (string str in files)
                {
                    string strTemp = System.IO.Path.GetFileNameWithoutExtension(str);
                    if (_reg.IsMatch(strTemp))
                    {
                        try
                        {
                            max = Math.Max(max, int.Parse(strTemp));
                        }
                        catch
                        {
                        }
                    }
                }

                if (max > 0)
                    max += Global.Setting.Clinic.Step;
                else
                    max = Global.Setting.Clinic.Seed;

                return max.ToString();
            }
            catch (Exception) // エラー時
            {
            }
            return null;
        }

        public bool HasCodeNumber(string strCodeNumber)
        {
            // Only checks that a file with that name exists; the patient's contents are not
            // loaded.
            return System.IO.File.Exists(System.IO.Path.Combine(DataFolder.PatientFolder, strCodeNumber) + ".xml");
        }

        /// <summary>
        /// strSQL is a DataTable.Select filter expression run against the cached index, which is
        /// built first if needed; any error, including bad filter syntax, gives an empty array.
        /// </summary>
        public DataRow[] Query(string strSQL)
        {
            try
            {
                PatientDataSet.KarteDataTable dt = this.GetWholeDataTable(true);
                if (dt != null)
                    return dt.Select(strSQL);
            }
            catch (Exception)
            {
            }
            return new DataRow[0];
        }
        #endregion
    }
    #endregion
}
