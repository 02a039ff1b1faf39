/*
 * Loads comma-separated, Shift_JIS master and rule files into in-memory hash tables keyed by a
 * chosen column, and reads typed values (text, ints, floats, dates, scaled amounts) from their
 * rows. MasterDef reads a file into ContentRecord rows with double quotes stripped from each
 * field. GovernmentMasterBase keeps static, lazily filled caches of the masters and check tables;
 * the per-date caches have one slot per index returned by Global.GetGenerationIndex. GetValue
 * routes a code to a master by its length and first digit, then picks the current or old value
 * columns from the record's abolish and change dates. Each check table reads its file on its first
 * check, maps a local treatment code to its first universal code, and returns a warning message or
 * an empty string.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using GarreRen.AllaRa;

namespace GarreRen.AllaRa.GovernmentMaster
{
    /// <summary>
    /// Wraps an array of record definitions indexed by MedicineField. GetRecordDef casts the enum
    /// to int and uses it directly as the array position, so the array order must match the enum's
    /// numeric values.
    /// </summary>
    public class MasterBase
    {
        private RecordDef[] _rdms;

        public MasterBase(RecordDef[] rdms)
        {
            _rdms = rdms;
        }

        public RecordDef[] RecordDefs
        {
            get { return _rdms; }
        }

        public RecordDef GetRecordDef(MedicineField mf)
        {
            return _rdms[(int)mf];
        }
    }

    /// <summary>
    /// One parsed line of a master file, holding its comma-separated fields. A default-constructed
    /// value has a null field array, which IsEmpty reports and which the getters turn into "", 0 or
    /// a default date. Callers therefore use new ContentRecord() as the "not found" result.
    /// </summary>
    public struct ContentRecord
    {
        private string[] _strs;

        public string[] Contents
        {
            get { return _strs; }
        }

        /// <summary>
        /// Copies each field with leading and trailing double quotes removed, so "\"ABC\"" becomes
        /// ABC; quotes inside a field are kept. A comma inside a quoted field is not handled here,
        /// because callers split the line on ',' first.
        /// </summary>
        public ContentRecord(string[] strs)
        {
            _strs = new string[strs.Length];

            char[] dil = new char[] { '\"' };

            for (int i = 0; i < strs.Length; i++)
            {
                _strs[i] = strs[i].Trim(dil);
            }
        }

        /// <summary>
        /// The index is a boxed int or enum value naming a column. An empty record, or a column
        /// past the end of the row, yields "" instead of throwing, so short rows read as blank.
        /// </summary>
        public string GetContentString(object oIndex)
        {
            if ( _strs != null && (int)oIndex < _strs.Length)
            {
                return _strs[(int)oIndex];
            }

            return "";
        }

        /// <summary>
        /// Parser handed to GetContentNumber, so one try-and-fallback path serves both int and
        /// float reads.
        /// </summary>
        delegate object ParseNumber(string str);

        /// <summary>
        /// Blank or non-integer text such as "12.5" gives 0, because GetContentNumber swallows the
        /// parse exception and returns a boxed int 0.
        /// </summary>
        public int GetContentInt(object oIndex)
        {
            return (int)GetContentNumber(oIndex, delegate(string str) { return int.Parse(str); });
        }

        /// <summary>
        /// Convert.ToSingle is used rather than a cast because the fallback result is a boxed int,
        /// which a direct (float) unbox would reject.
        /// </summary>
        public float GetContentFloat(object oIndex)
        {
            return Convert.ToSingle(GetContentNumber(oIndex, delegate(string str) { return float.Parse(str); }));
        }

        /// <summary>
        /// Expects eight digits in year, month, day order; they are rewritten with slashes and
        /// parsed with DateTime.Parse. "99999999" means no end and maps to DateTime.MaxValue. Any
        /// other length, or an unparsable value, returns default(DateTime), which is
        /// DateTime.MinValue, so a test such as target &gt; abolish date is true for a blank field.
        /// </summary>
        public DateTime GetContentDate(object oIndex)
        {
            string strDate = GetContentString(oIndex);

            if ((strDate.Length == 8))
            {
                if (strDate == "99999999") return DateTime.MaxValue;

                strDate = strDate.Substring(0, 4) + '/' + strDate.Substring(4, 2) + '/' + strDate.Substring(6);

                try
                {
                    return DateTime.Parse(strDate);
                }
                catch
                { }
            }
            return new DateTime();
        }

        /// <summary>
        /// Reads a numeric column and scales it by the integer in the type column. With a raw value
        /// of 150 and fTarget 200: types 1, 2 and 4 give 15; types 0 and 3 give 150; type 5 gives
        /// 150*200/100 = 300; type 6 gives -300; types 7 and 8 give -150. Any other type, or an
        /// empty record, gives 0.
        /// </summary>
        public float GetContentValue(object oIndex, object oIndexType, float fTarget)
        {
            if (!IsEmpty)
            {
                float fValue = Convert.ToSingle(GetContentNumber(oIndex, delegate(string str) { return float.Parse(str); }));
                switch (GetContentInt(oIndexType))
                {
                    case 1:
                    case 2:
                    case 4:
                        return fValue / 10;
                    case 0:
                    case 3:
                        return fValue;
                    case 5:
                        return fValue * fTarget / 100;
                    case 6:
                        return -(fValue * fTarget / 100);
                    case 7:
                    case 8:
                        return -fValue;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same as the three-argument form with fTarget 0, so types 5 and 6 come out as zero.
        /// </summary>
        public float GetContentValue(object oIndex, object oIndexType)
        {
            return GetContentValue(oIndex, oIndexType, 0f);
        }

        /// <summary>
        /// Returns a boxed value of whatever type fnParse produces, or a boxed int 0 for blank text
        /// or a parse failure. Callers must unbox or convert with that mixed type in mind.
        /// </summary>
        private object GetContentNumber(object oIndex, ParseNumber fnParse)
        {
            string strNumber = GetContentString(oIndex);
            try
            {
                if ("" != strNumber)
                {
                    return fnParse(strNumber);
                }
            }
            catch
            { }
            return 0;
        }

        /// <summary>
        /// True only for the default value; a record built from a line, even one holding a single
        /// blank field, is not empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return (null == _strs); }
        }
    }

    /// <summary>
    /// In-memory table of a master file keyed by one column (_oKey), with an optional second index
    /// on another column (_oKey2). When the key column is null, rows are keyed by their zero-based
    /// line number as a string.
    /// </summary>
    public class MasterDef
    {
        private Hashtable _ht;
        /// <summary>
        /// Secondary index by the AdditionalKey column. It is only created when AdditionalKey is
        /// assigned, so GetAdditionalContentRecord needs that assignment first.
        /// </summary>
        private Hashtable _htAdditional;
        private object _oKey;
        private object _oKey2;
        private RecordDef[] _rds;

        /// <summary>
        /// Assigning replaces the secondary index with a new empty table. It must therefore be set
        /// before Load; setting it afterwards discards the rows Load put there.
        /// </summary>
        public object AdditionalKey
        {
            get { return _oKey2; }
            set { _oKey2 = value; _htAdditional = new Hashtable(); }
        }

        public MasterDef(RecordDef[] rds, object oKey)
        {
            _oKey = oKey;
            _oKey2 = null;
            _rds = rds;
            _ht = new Hashtable();
        }

        public Hashtable Hash
        {
            get { return _ht; }
        }

        /// <summary>
        /// Exact, case-sensitive string lookup. A missing key returns an empty ContentRecord rather
        /// than null, so check IsEmpty.
        /// </summary>
        public ContentRecord GetContentRecord(string strKey)
        {
            if (_ht.ContainsKey(strKey))
            {
                return (ContentRecord)_ht[strKey];
            }

            return new ContentRecord();
        }

        /// <summary>
        /// Returns the live value collection of the primary table, in Hashtable order, which is not
        /// the file's line order.
        /// </summary>
        public ICollection GetContentRecord()
        {
            return _ht.Values;
        }

        public ContentRecord GetAdditionalContentRecord(string strAdditionalCode)
        {
            if (_htAdditional.ContainsKey(strAdditionalCode))
            {
                return (ContentRecord)_htAdditional[strAdditionalCode];
            }

            return new ContentRecord();
        }

        public RecordDef GetRecordDef(object oIndex)
        {
            return _rds[(int)oIndex];
        }

        /// <summary>
        /// Reads the file line by line as Shift_JIS, splits each line on commas and adds it under
        /// its key column. Rows too short to hold the key column are skipped, though the line
        /// counter still advances. A duplicate key makes Hashtable.Add throw; the catch then
        /// returns false, with the rows read so far kept. A missing file leaves the table empty and
        /// still returns true.
        /// </summary>
        public bool Load(string strFullPathName)
        {
            if (File.Exists(strFullPathName))
            {
                try
                {
                    using (FileStream fs = new FileStream(strFullPathName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("Shift_JIS")))
                        {
                            int i = 0;

                            while (sr.Peek() != -1)
                            {
                                string strRecord = sr.ReadLine();
                                string[] strs = strRecord.Split(',');

                                ContentRecord cr = new ContentRecord(strs);

                                // The (int) unbox of _oKey is only reached when it is not null,
                                // thanks to the short-circuit ||.
                                if ((null == _oKey) || ((int)_oKey < strs.Length))
                                {
                                    string key;

                                    if (null == _oKey)
                                    {
                                        key = i.ToString();
                                    }
                                    else
                                    {
                                        key = cr.GetContentString(_oKey);
                                    }

                                    _ht.Add(key, cr);

                                    if (null != _oKey2)
                                    {
                                        key = cr.GetContentString(_oKey2);

                                        // Rows whose additional code is "00000" are left out of
                                        // the secondary index. Any other duplicate additional code
                                        // throws and ends the load.
                                        if ("00000" != key)
                                        {
                                            _htAdditional.Add(key, cr);
                                        }
                                    }
                                }
                                i++;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the rows whose columns equal every condition's text exactly, as a logical AND.
        /// An empty condition array matches all rows. Result order follows the Hashtable, not the
        /// file.
        /// </summary>
        public ContentRecord[] Select(SelectCondition[] scs)
        {
            ArrayList al = new ArrayList();

            foreach (ContentRecord cr in _ht.Values)
            {
                bool bMatch = true;

                foreach (SelectCondition sc in scs)
                {
                    if (cr.GetContentString(sc.Index) != sc.Context)
                    {
                        bMatch = false;
                        break;
                    }
                }

                if (bMatch) al.Add(cr);
            }

            return (ContentRecord[])al.ToArray(typeof(ContentRecord));
        }
    }

    /// <summary>
    /// One equality test for Select: the column index to read and the text it must equal.
    /// </summary>
    public struct SelectCondition
    {
        public object Index;
        public string Context;

        public SelectCondition(object index, string context)
        {
            Index = index;
            Context = context;
        }
    }

    public static class MasterUtil
    {
        /// <summary>
        /// Order matters. The four fixed medicine codes are checked first. Then unit code "22" with
        /// dosage form 8 yields OAct, before the switch would give DentalOnly for form 8. Form 3
        /// splits on the SpecialMedicine column being 1. Unlisted forms, and rows whose numeric
        /// columns are blank (read as 0), give None.
        /// </summary>
        public static MedicineClassify GetMedicineClassify(ContentRecord cr)
        {
            int iMedicineCode = cr.GetContentInt(MedicineField.MedicineCode);

            if ((620006554 == iMedicineCode) || (689530014 == iMedicineCode)) return MedicineClassify.Perio;
            if ((630010070 == iMedicineCode) || (630010071 == iMedicineCode)) return MedicineClassify.OA;

            int iDosageForms = cr.GetContentInt(MedicineField.DosageForms);

            if ((cr.GetContentString(MedicineField.UnitCode) == "22") && iDosageForms == 8) return MedicineClassify.OAct;

            switch(iDosageForms)
            {
                case 1: return MedicineClassify.Internal; // 内用薬
                case 3: return (cr.GetContentInt(MedicineField.SpecialMedicine) == 1) ? MedicineClassify.Special : MedicineClassify.OA; // 注射薬
                case 6: return MedicineClassify.External; // 外用薬
                case 8: return MedicineClassify.DentalOnly; // 歯科単独用特定器材;
                default: return MedicineClassify.None;
            }
        }
    }

    /// <summary>
    /// Static caches of the masters and check tables. Each per-date cache is a two-slot array
    /// indexed by Global.GetGenerationIndex, so that index must be 0 or 1. A slot is filled on the
    /// first request for a date in that generation and reused afterwards.
    /// </summary>
    public static class GovernmentMasterBase
    {
        private static GovernmentDiseaseMasterPicker _gdmp = null;

        private static MasterDef _dm = null;
        private static MasterDef[] _tm = new MasterDef[2];
        private static MasterDef[] _mtm = new MasterDef[2];
        private static MasterDef[] _em = new MasterDef[2];

        /// <summary>
        /// One rule map per generation, filled from the additional rule, note and material files.
        /// </summary>
        private static RuleMap[] _map = new RuleMap[2];

        /// <summary>
        /// Check tables per generation; each reads its own file on its first check.
        /// </summary>
        private static CountCheckTable[] _cct = new CountCheckTable[2];
        private static DaysCheckTable[] _dct = new DaysCheckTable[2];
        private static AgeCheckTable[] _act = new AgeCheckTable[2];
        private static CombinationCheckTable[] _oct = new CombinationCheckTable[2];

        /// <summary>
        /// One group of rule rows from the additional tables, holding every row that shares a group
        /// number.
        /// </summary>
        public class RuleMapItem
        {
            public string GroupNumber;
            /// <summary>
            /// Taken from the first row added for the group. Later rows with the same group keep
            /// this value even if their own code differs.
            /// </summary>
            public int TreatmentCodeNumber;
            private List<string[]> _list;

            public List<string[]> List
            {
                get { return _list; }
            }

            public RuleMapItem(string strGroupName, int iTreatmentCodeNumber)
            {
                GroupNumber = strGroupName;
                TreatmentCodeNumber = iTreatmentCodeNumber;
                _list = new List<string[]>();
            }
        }

        /// <summary>
        /// Maps group number to RuleMapItem. Add creates the item the first time a group appears,
        /// appends the row, and re-sorts the group's list after every insert so it stays ordered by
        /// column 5.
        /// </summary>
        private class RuleMap
        {
            Hashtable _ht = new Hashtable();

            public Hashtable Table
            {
                get { return _ht; }
            }

            public void Add(string strGroupName, int iCodeNumber, string[] strs)
            {
                RuleMapItem rmi;

                if (_ht.ContainsKey(strGroupName))
                {
                    rmi = _ht[strGroupName] as RuleMapItem;
                }
                else
                {
                    rmi = new RuleMapItem(strGroupName, iCodeNumber);
                    _ht.Add(strGroupName, rmi);
                }
                rmi.List.Add(strs);

                rmi.List.Sort(new RuleCompare());
            }
        }

        /// <summary>
        /// Orders rule rows by the text in column 5 using string.Compare, which compares digits as
        /// text, so "10" sorts before "9". Every row must have at least six fields, or indexing
        /// throws.
        /// </summary>
        private class RuleCompare : IComparer<string[]>
        {
            public int Compare(string[] x, string[] y)
            {
                return string.Compare(x[5], y[5]);
            }
        }

        /// <summary>
        /// Lazily creates one shared picker on the first call and returns that same instance on
        /// every later call.
        /// </summary>
        public static GovernmentDiseaseMasterPicker GetGovernmentDiseaseMasterPickerInstance()
        {
            if (null == _gdmp) _gdmp = new GovernmentDiseaseMasterPicker();

            return _gdmp;
        }

        /// <summary>
        /// Loads the disease master, keyed by disease code, on the first call. If the file does not
        /// exist, null is returned and nothing is cached, so a later call tries again.
        /// </summary>
        public static MasterDef GetDiseaseMasterDef()
        {
            if ((null == _dm) && (System.IO.File.Exists(MasterFolder.GovernmentDiseasePathName)))
            {
                _dm = new MasterDef(MasterSchema.DiseaseMaster.RecordDefs, DiseaseField.DiseaseCode);
                _dm.Load(MasterFolder.GovernmentDiseasePathName);
            }
            return _dm;
        }

        /// <summary>
        /// Treatment master for the date's generation, keyed by treatment code, with a secondary
        /// index on the additional code. AdditionalKey is set before Load so the secondary table
        /// gets filled. Returns null, and caches nothing, while the file is missing.
        /// </summary>
        public static MasterDef GetTreatmentMasterDef(DateTime dt)
        {
            int idx = Global.GetGenerationIndex(dt);

            if ((null == _tm[idx]) && (System.IO.File.Exists(GenerationFolder.GovernmentTreatmentMasterPathName(dt))))
            {
                _tm[idx] = new MasterDef(MasterSchema.TreatmentMaster.RecordDefs, MedicalTreatmentField.TreatmentCode);
                _tm[idx].AdditionalKey = TreatmentField.AdditionalCode;
                _tm[idx].Load(GenerationFolder.GovernmentTreatmentMasterPathName(dt));
            }
            return _tm[idx];
        }

        /// <summary>
        /// Same lazy per-generation pattern as the treatment master, without a secondary index.
        /// </summary>
        public static MasterDef GetMedicalTreatmentMasterDef(DateTime dt)
        {
            int idx = Global.GetGenerationIndex(dt);

            if ((null == _mtm[idx]) && (System.IO.File.Exists(GenerationFolder.GovernmentMedicalTreatmentMasterPathName(dt))))
            {
                _mtm[idx] = new MasterDef(MasterSchema.MedicalTreatmentMaster.RecordDefs, MedicalTreatmentField.TreatmentCode);
                _mtm[idx].Load(GenerationFolder.GovernmentMedicalTreatmentMasterPathName(dt));
            }
            return _mtm[idx];
        }

        /// <summary>
        /// Same lazy per-generation pattern, keyed by the equipment code column.
        /// </summary>
        public static MasterDef GetEquipmentMasterDef(DateTime dt)
        {
            int idx = Global.GetGenerationIndex(dt);

            if ((null == _em[idx]) && (System.IO.File.Exists(GenerationFolder.GovernmentEquipmentMasterPathName(dt))))
            {
                _em[idx] = new MasterDef(MasterSchema.EquipmentMaster.RecordDefs, EquipmentField.EquipmentCode);
                _em[idx].Load(GenerationFolder.GovernmentEquipmentMasterPathName(dt));
            }
            return _em[idx];
        }

        /// <summary>
        /// Builds the rule map once per generation from three files in a fixed order: rule, note,
        /// then material. Missing files are skipped, but the map is cached even when empty, so
        /// files that appear later are not read by this cache.
        /// </summary>
        private static RuleMap GetRuleMap(DateTime dt)
        {
            int idx = Global.GetGenerationIndex(dt);

            if (null == _map[idx])
            {
                _map[idx] = new RuleMap();

                LoadAdditionalTables(GenerationFolder.GovernmentAdditionalRuleTablePathName(dt), idx);
                LoadAdditionalTables(GenerationFolder.GovernmentAdditionalNoteTablePathName(dt), idx);
                LoadAdditionalTables(GenerationFolder.GovernmentAdditionalMaterialTablePathName(dt), idx);
            }
            return _map[idx];
        }

        /// <summary>
        /// The check tables are created here but read their file lazily on their first DoCheck.
        /// Each keeps the date it was created with, so later dates in the same generation reuse
        /// that first date for abolish-date comparisons.
        /// </summary>
        public static CountCheckTable GetCountCheckTable(DateTime dtTarget)
        {
            int idx = Global.GetGenerationIndex(dtTarget);

            if (null == _cct[idx])
            {
                _cct[idx] = new CountCheckTable(dtTarget);
            }

            return _cct[idx];
        }

        public static AgeCheckTable GetAgeCheckTable(DateTime dtTarget)
        {
            int idx = Global.GetGenerationIndex(dtTarget);

            if (null == _act[idx])
            {
                _act[idx] = new AgeCheckTable(dtTarget);
            }

            return _act[idx];
        }

        public static DaysCheckTable GetDaysCheckTable(DateTime dtTarget)
        {
            int idx = Global.GetGenerationIndex(dtTarget);

            if (null == _dct[idx])
            {
                _dct[idx] = new DaysCheckTable(dtTarget);
            }

            return _dct[idx];
        }

        public static CombinationCheckTable GetCombinationCheckTable(DateTime dtTarget)
        {
            int idx = Global.GetGenerationIndex(dtTarget);

            if (null == _oct[idx])
            {
                _oct[idx] = new CombinationCheckTable(dtTarget);
            }

            return _oct[idx];
        }

        /// <summary>
        /// Each line becomes a rule row stored under its group number with its treatment code. An
        /// exception, such as a row too short for the sort's column 5, silently ends reading of
        /// that file, with the rows added so far kept.
        /// </summary>
        private static void LoadAdditionalTables(string strFileName, int idx)
        {
            if (System.IO.File.Exists(strFileName))
            {
                try
                {
                    using (FileStream fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("Shift_JIS")))
                        {
                            while (sr.Peek() != -1)
                            {
                                string strRecord = sr.ReadLine();
                                string[] strs = strRecord.Split(',');
                                ContentRecord cr = new ContentRecord(strs);

                                // Group number and treatment code come from fixed RuleField
                                // columns. The whole trimmed row is kept for later column reads
                                // such as columns 1, 2 and 5.
                                _map[idx].Add(cr.GetContentString(RuleField.GroupNumber), cr.GetContentInt(RuleField.TreatmentCode), cr.Contents);
                            }
                        }
                    }
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Scans the groups for a matching group number rather than using a key lookup. Returns the
        /// cached list itself, so changes by the caller alter the shared map. A missing group
        /// yields a new empty list.
        /// </summary>
        public static List<string[]> GetContents(string strGroupCode, DateTime dt)
        {
            RuleMap rm = GetRuleMap(dt);

            foreach (RuleMapItem rmi in rm.Table.Values)
            {
                if (rmi.GroupNumber == strGroupCode)
                {
                    return rmi.List;
                }
            }

            return new List<string[]>();            

        }

        /// <summary>
        /// Searches every row of every group for an additional code in column 2 and returns column
        /// 1 of the first hit. Search order follows the Hashtable, so when several rows share the
        /// code, which one wins is not fixed. No match gives "".
        /// </summary>
        public static string GetGroupNumber(string strAdditionalCode, DateTime dt)
        {
            RuleMap rm = GetRuleMap(dt);

            foreach (RuleMapItem rmi in rm.Table.Values)
            {
                foreach (string[] strs in rmi.List)
                {
                    if (strAdditionalCode == strs[2])
                    {
                        return strs[1];
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Looks up the amount for a code as of dtTarget and scales it through GetContentValue. The
        /// code's form chooses the master: nine characters starting with '7' is equipment; five
        /// characters is an additional code; nine starting with '3' is treatment; nine starting
        /// with '1' is medical treatment. Anything else, or a code absent from its master, returns
        /// 0.
        /// </summary>
        public static float GetValue(DateTime dtTarget, string strCodeNumber, float fTarget)
        {
            ContentRecord cr = new ContentRecord();
            // The default column pair is the treatment master's. It serves both treatment codes
            // and five-character additional codes, since both are read from the treatment master.
            object oValueIndex = TreatmentField.Value, oValueTypeIndex = TreatmentField.ValueType;

            if (IsEquipmentMaster(strCodeNumber))
            {
                MasterDef emd = GetEquipmentMasterDef(dtTarget);
                if (null != emd) cr = emd.GetContentRecord(strCodeNumber);
                oValueIndex = EquipmentField.Value;
                oValueTypeIndex = EquipmentField.ValueType;
            }
            else if (5 == strCodeNumber.Length)
            {
                // Five-character codes are looked up in the treatment master's secondary index.
                // When that generation's treatment master file is missing, cr stays empty and 0 is
                // returned.
                cr = GetAdditionalContentRecord(strCodeNumber, dtTarget);
            }
            else if (IsTreatmentMaster(strCodeNumber))
            {
                MasterDef md = GetTreatmentMasterDef(dtTarget);
                if (null != md) cr = md.GetContentRecord(strCodeNumber);
            }
            else if (IsMedicalTreatmentMaster(strCodeNumber))
            {
                MasterDef mmd = GetMedicalTreatmentMasterDef(dtTarget);
                if (null != mmd) cr = mmd.GetContentRecord(strCodeNumber);
                oValueIndex = MedicalTreatmentField.Value;
                oValueTypeIndex = MedicalTreatmentField.ValueType;
            }

            if (cr.IsEmpty) return 0;

            // Only one of the three date blocks below runs, because boxed values of different enum
            // types never compare equal. Each block returns 0 once dtTarget is past the abolish
            // date. It switches to the old value and old type columns when dtTarget is before the
            // change date.
            DateTime dtRecord;

            if (oValueIndex.Equals(TreatmentField.Value))
            {
                dtRecord = cr.GetContentDate(TreatmentField.AbolishDate);

                // A blank or malformed abolish date parses to DateTime.MinValue, so any target
                // date counts as past it and the result is 0. "99999999" gives MaxValue and never
                // expires.
                if (dtTarget.Date > dtRecord.Date) return 0;

                dtRecord = cr.GetContentDate(TreatmentField.ChangeDate);

                if (dtTarget.Date < dtRecord.Date)
                {
                    oValueIndex = TreatmentField.OldValue;
                    oValueTypeIndex = TreatmentField.OldValueType;
                }
            }

            if (oValueIndex.Equals(MedicalTreatmentField.Value))
            {
                dtRecord = cr.GetContentDate(MedicalTreatmentField.AbolishDate);

                if (dtTarget.Date > dtRecord.Date) return 0;

                dtRecord = cr.GetContentDate(MedicalTreatmentField.ChangeDate);

                if (dtTarget.Date < dtRecord.Date)
                {
                    oValueIndex = MedicalTreatmentField.OldValue;
                    oValueTypeIndex = MedicalTreatmentField.OldValueType;
                }
            }

            if (oValueIndex.Equals(EquipmentField.Value))
            {
                dtRecord = cr.GetContentDate(EquipmentField.AbolishDate);

                if (dtTarget.Date > dtRecord.Date) return 0;

                dtRecord = cr.GetContentDate(EquipmentField.ChangeDate);

                if (dtTarget.Date < dtRecord.Date)
                {
                    oValueIndex = EquipmentField.OldValue;
                    oValueTypeIndex = EquipmentField.OldValueType;
                }
            }
            return cr.GetContentValue(oValueIndex, oValueTypeIndex, fTarget);
        }

        /// <summary>
        /// Checks the masters in a fixed order by the first digit of the decimal form. Because the
        /// int is formatted without leading zeros, only values of 100000000 and above can be nine
        /// characters long; smaller numbers give None.
        /// </summary>
        public static TreatmentRecordDivision GetTreatmentRecordDivision(int iCodeNumber)
        {
            if (IsTreatmentMaster(iCodeNumber)) return TreatmentRecordDivision.SS;
            if (IsMedicalTreatmentMaster(iCodeNumber)) return TreatmentRecordDivision.SI;
            if (IsEquipmentMaster(iCodeNumber)) return TreatmentRecordDivision.TO;
            if (IsMedicineMaster(iCodeNumber)) return TreatmentRecordDivision.IY;
            if (IsCommentMaster(iCodeNumber)) return TreatmentRecordDivision.CO;

            return TreatmentRecordDivision.None;
        }

        public static bool IsEquipmentMaster(int iCodeNumber) { return IsEquipmentMaster(iCodeNumber.ToString()); }
        public static bool IsTreatmentMaster(int iCodeNumber) { return IsTreatmentMaster(iCodeNumber.ToString()); }
        public static bool IsMedicalTreatmentMaster(int iCodeNumber) { return IsMedicalTreatmentMaster(iCodeNumber.ToString()); }
        public static bool IsMedicineMaster(int iCodeNumber) { return IsMedicineMaster(iCodeNumber.ToString()); }
        public static bool IsCommentMaster(int iCodeNumber) { return IsCommentMaster(iCodeNumber.ToString()); }



        /// <summary>
        /// A master code is recognised only by being exactly nine characters with a fixed leading
        /// digit; no other character is examined.
        /// </summary>
        public static bool IsEquipmentMaster(string str) { return ((9 == str.Length) && '7' == str[0]); }
        public static bool IsTreatmentMaster(string str) { return ((9 == str.Length) && '3' == str[0]); }
        public static bool IsMedicalTreatmentMaster(string str) { return ((9 == str.Length) && '1' == str[0]); }
        public static bool IsMedicineMaster(string str) { return ((9 == str.Length) && '6' == str[0]); }
        public static bool IsCommentMaster(string str) { return ((9 == str.Length) && '8' == str[0]); }

        /// <summary>
        /// Returns an empty record when the treatment master file is missing for the date's
        /// generation.
        /// </summary>
        public static ContentRecord GetAdditionalContentRecord(string strAdditionalCode, DateTime dtTarget)
        {
            MasterDef md = GetTreatmentMasterDef(dtTarget);
            return (null != md) ? md.GetAdditionalContentRecord(strAdditionalCode) : new ContentRecord();
        }

        /// <summary>
        /// Shared base for the rule check tables. Rows are keyed by the int treatment code column,
        /// read from a file on the first Load and kept for the life of the instance.
        /// </summary>
        public class CheckTableBase
        {
            /// <summary>
            /// Null until Load runs; Add and the subclass lookups assume Load has already been
            /// called.
            /// </summary>
            protected Hashtable _ht;
            protected DateTime _dtTarget = new DateTime();

            public CheckTableBase(DateTime dtTarget)
            {
                _dtTarget = dtTarget;
            }

            /// <summary>
            /// The first row for a code wins. Later duplicates are ignored rather than thrown on,
            /// unlike in MasterDef.Load.
            /// </summary>
            public void Add(int iCodeNumber, ContentRecord rec)
            {
                if (_ht.ContainsKey(iCodeNumber)) return;

                _ht.Add(iCodeNumber, rec);
            }

            /// <summary>
            /// Translates a local treatment code to the code of its first universal treatment
            /// record, which is the key the rule tables use. Returns 0 when the item is unknown or
            /// has no universal records.
            /// </summary>
            protected int GetGovernmentMasterCode(int iCodeNumber)
            {
                TreatmentItem ti = GarreRen.AllaRa.MasterBase.Master.Treatment.GetTreatmentItem(iCodeNumber);

                if ((null != ti) && (null != ti.UniversalTreatmentRecords) && (ti.UniversalTreatmentRecords.Length > 0))
                {
                    return ti.UniversalTreatmentRecords[0].CodeNumber;
                }


                return 0;
            }

            /// <summary>
            /// The base returns null; the subclasses return "" when there is nothing to report and
            /// a message otherwise.
            /// </summary>
            public virtual string DoCheck(int iCodeNumber, int iMul, object oTag)
            {
                return null;
            }

            /// <summary>
            /// Runs only once per instance. _ht is created before the file check, so a missing or
            /// unreadable file leaves an empty table that later calls do not refill, even when
            /// given a different file name. A read error stops loading, with the rows added so far
            /// kept.
            /// </summary>
            public void Load(string strFileName)
            {
                if (null == _ht)
                {
                    _ht = new Hashtable();

                    if (System.IO.File.Exists(strFileName))
                    {
                        try
                        {
                            using (FileStream fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                            {
                                using (StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("Shift_JIS")))
                                {
                                    while (sr.Peek() != -1)
                                    {
                                        string strRecord = sr.ReadLine();
                                        string[] strs = strRecord.Split(',');
                                        ContentRecord cr = new ContentRecord(strs);

                                        Add(cr.GetContentInt(CountRuleField.TreatmentCode), cr);
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
        }

        /// <summary>
        /// Limits how many times a treatment may be counted. GetCountCheckRange reports the period
        /// the limit applies to, and DoCheck compares a count against that limit.
        /// </summary>
        public class CountCheckTable : GovernmentMasterBase.CheckTableBase
        {
            public enum CountCheckRange { None, Month, All };

            public CountCheckTable(DateTime dtTarget) : base(dtTarget) { }

            /// <summary>
            /// Codes at or above SystemLiteral.MEDICINENUMBER are not looked up and give None.
            /// Otherwise the row for the mapped code gives None once its abolish date is past. Its
            /// unit code then selects All for 2 or 53, Month for 121, 131 or 136, and None for any
            /// other value.
            /// </summary>
            public CountCheckRange GetCountCheckRange(int iCodeNumber)
            {
                if (iCodeNumber < SystemLiteral.MEDICINENUMBER)
                {
                    Load(GenerationFolder.GovernmentCountCheckTablePathName(_dtTarget));
                    iCodeNumber = GetGovernmentMasterCode(iCodeNumber);
                    if (_ht.ContainsKey(iCodeNumber))
                    {
                        ContentRecord cr = (ContentRecord)_ht[iCodeNumber];

                        if (_dtTarget.Date > cr.GetContentDate(CountRuleField.AbolishDate)) return CountCheckRange.None;

                        switch (cr.GetContentInt(CountRuleField.UnitCode))
                        {
                            case 2: return CountCheckRange.All;
                            case 53: return CountCheckRange.All;
                            case 121: return CountCheckRange.Month;
                            case 131: return CountCheckRange.Month;
                            case 136: return CountCheckRange.Month;
                        }
                    }
                }
                return CountCheckRange.None;
            }

            /// <summary>
            /// This check has no MEDICINENUMBER guard, so any code is mapped and looked up. A
            /// message is returned only when iMul exceeds the limit and the unit code is one of the
            /// five listed. For example, limit 2, iMul 3 and unit 131 put "月2回" into the message;
            /// with unit 2 it reads "2回".
            /// </summary>
            public override string DoCheck(int iCodeNumber, int iMul, object oTag)
            {
                Load(GenerationFolder.GovernmentCountCheckTablePathName(_dtTarget));
                iCodeNumber = GetGovernmentMasterCode(iCodeNumber);
                if (_ht.ContainsKey(iCodeNumber))
                {
                    ContentRecord cr = (ContentRecord)_ht[iCodeNumber];
                    // A blank limit reads as 0, so any positive iMul exceeds it.
                    int iLimit = cr.GetContentInt(CountRuleField.Limit);
                    if (iMul > iLimit)
                    {
                        string str = iLimit.ToString() + "回";

                        int iUnitCode = cr.GetContentInt(CountRuleField.UnitCode);

                        // Only unit code 131 gets the month prefix on the count text; the other
                        // units show the bare count.
                        if (131 == iUnitCode) str = "月" + str;

                        switch (iUnitCode)
                        {
                            case 2:
                            case 53:
                            case 121:
                            case 131:
                            case 136:
                                return "「" + cr.GetContentString(CountRuleField.ShortName) + "」の算定回数が" + str + "を超えています。";
                        }
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// oTag must be the actual day count as a boxed int; any other tag type returns "" without
        /// a check. A message is returned only for rows whose Days column is 1 or 2, and only when
        /// iMul exceeds the day count in oTag.
        /// </summary>
        public class DaysCheckTable : GovernmentMasterBase.CheckTableBase
        {
            public DaysCheckTable(DateTime dtTarget) : base(dtTarget) { }

            public override string DoCheck(int iCodeNumber, int iMul, object oTag)
            {
                if (iCodeNumber < SystemLiteral.MEDICINENUMBER)
                {
                    Load(GenerationFolder.GovernmentDaysCheckTablePathName(_dtTarget));
                    if (oTag is Int32)
                    {
                        iCodeNumber = GetGovernmentMasterCode(iCodeNumber);
                        if (_ht.ContainsKey(iCodeNumber))
                        {
                            ContentRecord cr = (ContentRecord)_ht[iCodeNumber];

                            if (_dtTarget.Date > cr.GetContentDate(DaysRuleField.AbolishDate)) return "";

                            int iDays = cr.GetContentInt(DaysRuleField.Days);

                            if ((iDays >= 1) && (iDays <= 2) && (iMul > (int)oTag)) return "「" + cr.GetContentString(DaysRuleField.ShortName) + "」の算定回数が実日数を超えています。";
                        }
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// oTag must be the age as a boxed int. "AA" in either bound skips the check. The allowed
        /// range runs from From, inclusive, to To, exclusive. With From 6 and To 0, age 3 fails
        /// with "6以上"; with From 0 and To 3, age 3 fails with "0以上3未満".
        /// </summary>
        public class AgeCheckTable : GovernmentMasterBase.CheckTableBase
        {
            public AgeCheckTable(DateTime dtTarget) : base(dtTarget) { }

            public override string DoCheck(int iCodeNumber, int iMul, object oTag)
            {
                if (iCodeNumber < SystemLiteral.MEDICINENUMBER)
                {
                    Load(GenerationFolder.GovernmentAgeCheckTablePathName(_dtTarget));
                    if (oTag is Int32)
                    {
                        iCodeNumber = GetGovernmentMasterCode(iCodeNumber);
                        if (_ht.ContainsKey(iCodeNumber))
                        {
                            ContentRecord cr = (ContentRecord)_ht[iCodeNumber];

                            if (_dtTarget.Date > cr.GetContentDate(AgeRuleField.AbolishDate)) return "";
                            if ((cr.GetContentString(AgeRuleField.From) == "AA") || (cr.GetContentString(AgeRuleField.To) == "AA")) return "";

                            int iFrom = cr.GetContentInt(AgeRuleField.From);
                            int iTo = cr.GetContentInt(AgeRuleField.To);

                            // 200 stands for no upper limit here. It is also used below to leave
                            // the upper bound out of the message.
                            if (iTo == 0) iTo = 200;
  
                            if (((int)oTag < iFrom) || ((int)oTag >= iTo))
                            {
                                string str = string.Format("{0}以上", iFrom);
                                if (iTo != 200) str += string.Format("{0}未満", iTo);
                                return "「" + cr.GetContentString(AgeRuleField.ShortName) + string.Format("」の算定がありますが年齢制限({0})を満たしていません。", str);
                            }
                        }
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// oTag must be an ArrayList of Karte.CheckData. The row for the code lists up to ten
        /// partner codes, and slots whose Method column is 0 are tested. The first list entry whose
        /// own mapped code equals a tested slot's code produces a message naming both treatments.
        /// </summary>
        public class CombinationCheckTable : GovernmentMasterBase.CheckTableBase
        {
            public CombinationCheckTable(DateTime dtTarget) : base(dtTarget) { }

            public override string DoCheck(int iCodeNumber, int iMul, object oTag)
            {
                if (iCodeNumber < SystemLiteral.MEDICINENUMBER)
                {
                    Load(GenerationFolder.GovernmentCombinationCheckTablePathName(_dtTarget));
                    if (oTag is ArrayList)
                    {
                        iCodeNumber = GetGovernmentMasterCode(iCodeNumber);
                        if (_ht.ContainsKey(iCodeNumber))
                        {
                            ContentRecord cr = (ContentRecord)_ht[iCodeNumber];

                            if (_dtTarget.Date > cr.GetContentDate(CombinationRuleField.AbolishDate)) return "";

                            object[] fields = new object[] {
                                CombinationRuleField.TreatmentCode1,
                                CombinationRuleField.TreatmentCode2,
                                CombinationRuleField.TreatmentCode3,
                                CombinationRuleField.TreatmentCode4,
                                CombinationRuleField.TreatmentCode5,
                                CombinationRuleField.TreatmentCode6,
                                CombinationRuleField.TreatmentCode7,
                                CombinationRuleField.TreatmentCode8,
                                CombinationRuleField.TreatmentCode9,
                                CombinationRuleField.TreatmentCode10 };

                            object[] methods = new object[] {
                                CombinationRuleField.Method1,
                                CombinationRuleField.Method2,
                                CombinationRuleField.Method3,
                                CombinationRuleField.Method4,
                                CombinationRuleField.Method5,
                                CombinationRuleField.Method6,
                                CombinationRuleField.Method7,
                                CombinationRuleField.Method8,
                                CombinationRuleField.Method9,
                                CombinationRuleField.Method10,
                                };

                            object[] names = new object[] {
                                CombinationRuleField.ShortName1,
                                CombinationRuleField.ShortName2,
                                CombinationRuleField.ShortName3,
                                CombinationRuleField.ShortName4,
                                CombinationRuleField.ShortName5,
                                CombinationRuleField.ShortName6,
                                CombinationRuleField.ShortName7,
                                CombinationRuleField.ShortName8,
                                CombinationRuleField.ShortName9,
                                CombinationRuleField.ShortName10,
                                };

                            // The three arrays are parallel, so slot i uses fields[i], methods[i]
                            // and names[i]. A blank method reads as 0, so that slot is tested. A
                            // slot code of 0 never matches, and list entries in the medicine range
                            // are skipped before mapping.
                            for (int i = 0; i < fields.Length; i++)
                            {
                                if (cr.GetContentInt(methods[i]) == 0)
                                {
                                    int iCode = cr.GetContentInt(fields[i]);

                                    foreach (Karte.CheckData tci in (ArrayList)oTag)
                                    {
                                        if ((0 != iCode) && (tci.CodeNumber < SystemLiteral.MEDICINENUMBER) && (iCode == GetGovernmentMasterCode(tci.CodeNumber)))
                                        {
                                            return "「" + cr.GetContentString(CombinationRuleField.ShortName) + "」と「" + cr.GetContentString(names[i]) + "」の同時算定があります。";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return "";
            }
        }
    }
}
