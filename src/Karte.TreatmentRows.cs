/*
 * Maps one flat row index onto the nested days, cure units and diagnosis units held in _rows, and
 * reads, deletes or fixes up treatment rows through that mapping. Inside each cure unit the rows
 * run as basic fee, objective, each diagnosis unit's treatment rows, then the extra fee, plan,
 * medicine and account rows. Most index lookups rebuild the running offset j by walking from the
 * first day, so an index is only valid until the collections change. Other methods search one day,
 * found by date, for medicine rows or code numbers. EnsureStuff and Compact tidy loaded data: they
 * drop empty profiles, rewrite comment line breaks and code numbers, and discard undated days.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public partial class Karte
    {
        /// <summary>
        /// Walks every cure unit in order and tests each section's range [j, j+Count) before adding
        /// its Count to j. Example: a first cure unit with 2 basic fee rows, 1 objective row and a
        /// diagnosis unit of 3 rows gives basic 0–1, objective 2 and diagnosis 3–5. Index 4
        /// therefore returns that diagnosis unit's row 1 (4 − 3). A negative index, or one past the
        /// last row, returns null.
        /// </summary>
        public TreatmentRow GetTreatmentRow(int iRowCur)
        {
            int j = 0;

            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    // An empty section has an empty range, so it is skipped and adds nothing to j.
                    if (j <= iRowCur && iRowCur < j + cu.BasicFeeRow.Count)
                    {
                        return cu.BasicFeeRow[iRowCur - j];
                    }
                    j += cu.BasicFeeRow.Count;
                    if (j <= iRowCur && iRowCur < j + cu.ObjectiveRow.Count)
                    {
                        return cu.ObjectiveRow[iRowCur - j];
                    }
                    j += cu.ObjectiveRow.Count;

                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        if (j <= iRowCur && iRowCur < j + di.TreatmentRow.Count)
                        {
                            return di.TreatmentRow[iRowCur - j];
                        }
                        j += di.TreatmentRow.Count;
                    }

                    if (j <= iRowCur && iRowCur < j + cu.ExtraFeeRow.Count)
                    {
                        return cu.ExtraFeeRow[iRowCur - j];
                    }
                    j += cu.ExtraFeeRow.Count;
                    if (j <= iRowCur && iRowCur < j + cu.PlanRow.Count)
                    {
                        return cu.PlanRow[iRowCur - j];
                    }
                    j += cu.PlanRow.Count;

                    if (j <= iRowCur && iRowCur < j + cu.MedicineRow.Count)
                    {
                        return cu.MedicineRow[iRowCur - j];
                    }
                    j += cu.MedicineRow.Count;
                    if (j <= iRowCur && iRowCur < j + cu.AccountRow.Count)
                    {
                        return cu.AccountRow[iRowCur - j];
                    }
                    j += cu.AccountRow.Count;
                }
            }

            return null;
        }
        /// <summary>
        /// Returns true only when the index falls inside some cure unit's BasicFeeRow. The other
        /// sections are only added to j, so their order here does not matter, only their totals.
        /// </summary>
        public bool IsFeeRow(int iRowCur)
        {
            int j = 0;
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    if (j <= iRowCur && iRowCur < j + cu.BasicFeeRow.Count)
                        return true;
                    j += cu.BasicFeeRow.Count;
                    j += cu.ObjectiveRow.Count;

                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        j += di.TreatmentRow.Count;
                    }

                    j += cu.ExtraFeeRow.Count;
                    j += cu.MedicineRow.Count;
                    j += cu.PlanRow.Count;
                    j += cu.AccountRow.Count;
                }
            }

            return false;
        }
        public int GetStartRow(int iRowCur)
        {
            return GetStartRow(iRowCur, null);
        }
        /// <summary>
        /// With di null, this returns the first row of the day that holds iRowCur. With di given,
        /// it also adds GetRowCount(true) for each cure unit before di's cure unit and the
        /// treatment rows of each diagnosis unit before di. It does not add the own cure unit's
        /// basic fee and objective rows, so DeleteMedicineBlock adds those itself. Returns -1 when
        /// GetCureUnit gives null or no day holds the index.
        /// </summary>
        private int GetStartRow(int iRowCur, DiagnosisUnit di)
        {
            int j = 0;
            CureUnit cu = GetCureUnit(di);
            if (cu != null)
            {
                foreach (DailyUnit du in _rows)
                {
                    // Whole days that do not hold the index are skipped in one step by their total
                    // row count.
                    int numOfRows = du.GetRowCount();

                    if (j <= iRowCur && iRowCur < j + numOfRows)
                    {
                        if (di != null)
                        {
                            foreach (CureUnit tmp_cu in du.CureUnitList)
                            {
                                if (tmp_cu == cu)
                                {
                                    foreach (DiagnosisUnit tmp_di in tmp_cu.DiagnosisUnitList)
                                    {
                                        if (tmp_di != di)
                                        {
                                            j += tmp_di.TreatmentRow.Count;
                                        }
                                        else
                                        {
                                            return j;
                                        }
                                    }
                                    // If di is not in its cure unit's list, the walk goes on
                                    // through the later cure units and adds their counts as well.
                                    continue;
                                }

                                j += tmp_cu.GetRowCount(true);
                            }

                        }
                        // Reached when di is null, which gives the day's first row, or when di was
                        // not found in this day.
                        return j;
                    }
                    j += numOfRows;
                }
            }
            return -1;
        }
        /// <summary>
        /// Finds the cure unit that owns iRowCur's diagnosis unit and locates that cure unit's
        /// start j. It then returns j + GetRowCount(false). Returns -1 if the index lies outside
        /// that cure unit or GetCureUnit gives null.
        /// </summary>
        public int GetLastTreatmentRow(int iRowCur)
        {
            int j = 0;
            DiagnosisUnit di = GetDiagnosisUnit(iRowCur);
            CureUnit cu = GetCureUnit(di);

            if (cu != null)
            {
                foreach (DailyUnit du in _rows)
                {
                    foreach (CureUnit tmp_cu in du.CureUnitList)
                    {
                        int numOfRows = tmp_cu.GetRowCount(true);
                        // Both tests are needed: the cure unit must be the one found, and it must
                        // also span the index.
                        if (tmp_cu == cu && j <= iRowCur && iRowCur < j + numOfRows)
                            return j + tmp_cu.GetRowCount(false);
                        j += numOfRows;
                    }
                }
            }

            return -1;
        }
        /// <summary>
        /// Only diagnosis rows are searched. The leading basic fee and objective rows are skipped
        /// by count, and the trailing sections are added to j after each cure unit's diagnosis
        /// units.
        /// </summary>
        public TreatmentRowCollection GetTreatmentRows(int iRowCur, System.Type type)
        {
            int j = 0;
            TreatmentRowCollection trc = new TreatmentRowCollection();
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    j += cu.BasicFeeRow.Count;
                    j += cu.ObjectiveRow.Count;

                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        if (j <= iRowCur && iRowCur < j + di.TreatmentRow.Count)
                        {
                            TreatmentRow tr = di.TreatmentRow[iRowCur - j];
                            // GetType() == type is an exact match, so a subclass of type does not
                            // qualify. The rows collected are those in the same diagnosis unit
                            // whose ExtraData is == to the hit row's, and that includes the hit
                            // row itself.
                            if (tr.ExtraData != null && tr.ExtraData.GetType() == type)
                            {
                                foreach (TreatmentRow tmp in di.TreatmentRow)
                                {
                                    if (tr.ExtraData == tmp.ExtraData)
                                        trc.Add(tmp);
                                }
                            }

                            // The collection is returned, possibly empty, as soon as the index
                            // lies in a diagnosis unit. Null means the index fell in no diagnosis
                            // unit's rows.
                            return trc;
                        }
                        j += di.TreatmentRow.Count;
                    }

                    j += cu.ExtraFeeRow.Count;
                    j += cu.MedicineRow.Count;
                    j += cu.PlanRow.Count;
                    j += cu.AccountRow.Count;
                }
            }
            return null;
        }
        /// <summary>
        /// Collects rows from the diagnosis unit of iRowCur. It returns an empty collection, not
        /// null, when no row exists at that index.
        /// </summary>
        public TreatmentRowCollection GetMedicineBlock(int iRowCur)
        {
            TreatmentRowCollection trc = new TreatmentRowCollection();

            TreatmentRow tr = GetTreatmentRow(iRowCur);
            if (tr != null)
            {
                DiagnosisUnit di = GetDiagnosisUnit(iRowCur);
                foreach (TreatmentRow tmp in di.TreatmentRow)
                {
                    if (tmp.MedicineType != MedicineType.None
                        && tmp.ExtraData != null)
                    {
                        // If the current row is not a medicine row, every medicine row in the unit
                        // that has ExtraData is taken. Otherwise only rows of the same
                        // MedicineType are taken. The current row itself needs no ExtraData.
                        if (tr.MedicineType == MedicineType.None
                            || tr.MedicineType == tmp.MedicineType)
                            trc.Add(tmp);
                    }
                }
            }

            return trc;
        }
        /// <summary>
        /// Counts medicine records, not rows. Example: two matching rows holding 3 and 2 records
        /// give 5. An mt of MedicineType.None matches every medicine type. ExtraData of a matching
        /// row must be a MedicineRecordBaseCollection, or the cast throws.
        /// </summary>
        public int GetMedicineRowCount(DateTime dt, MedicineType mt)
        {
            DailyUnit du = GetDailyUnit(dt);
            int i = 0;
            foreach (CureUnit cu in du.CureUnitList)
            {
                foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                {
                    foreach (TreatmentRow tr in di.TreatmentRow)
                    {
                        if (tr.MedicineType != MedicineType.None
                            && (mt == MedicineType.None || tr.MedicineType == mt)
                            && tr.ExtraData != null)
                            i += ((MedicineRecordBaseCollection)tr.ExtraData).Count;
                    }
                }
            }

            return i;
        }
        /// <summary>
        /// Uses the same filter as GetMedicineRowCount but returns the rows themselves, in walk
        /// order.
        /// </summary>
        public TreatmentRowCollection GetMedicineRows(DateTime dt, MedicineType mt)
        {
            TreatmentRowCollection trc = new TreatmentRowCollection();

            DailyUnit du = GetDailyUnit(dt);
            foreach (CureUnit cu in du.CureUnitList)
            {
                foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                {
                    foreach (TreatmentRow tr in di.TreatmentRow)
                    {
                        if (tr.MedicineType != MedicineType.None
                            && (mt == MedicineType.None || tr.MedicineType == mt)
                            && tr.ExtraData != null)
                            trc.Add(tr);
                    }
                }
            }

            return trc;
        }
        /// <summary>
        /// Returns false when no day exists for dt. Only diagnosis rows are searched, not the basic
        /// fee or medicine rows.
        /// </summary>
        public bool ContainCodeNumber(DateTime dt, int iCodeNumber)
        {
            DailyUnit du = GetDailyUnit(dt);
            if (du != null)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        foreach (TreatmentRow tr in di.TreatmentRow)
                        {
                            if (tr.Contain(iCodeNumber))
                                return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// y and m both 0 match every day. Otherwise only days in that year and month are checked.
        /// Only basic fee rows, diagnosis rows and MedicineRow are searched, and the first matching
        /// day in Rows order wins.
        /// </summary>
        public DateTime GetCureDate(int y, int m, int[] iCodeNumbers)
        {
            foreach (DailyUnit tmpDu in Rows)
            {
                if ((y == 0 && m == 0) ||
                    (tmpDu.CureDate.Year == y && tmpDu.CureDate.Month == m))
                {
                    foreach (CureUnit tmpCu in tmpDu.CureUnitList)
                    {
                        foreach (TreatmentRow tmpTr in tmpCu.BasicFeeRow)
                        {
                            if (tmpTr.Contain(iCodeNumbers))
                                return tmpDu.CureDate;
                        }

                        foreach (DiagnosisUnit tmpDi in tmpCu.DiagnosisUnitList)
                        {
                            foreach (TreatmentRow tmpTr in tmpDi.TreatmentRow)
                            {
                                if (tmpTr.Contain(iCodeNumbers))
                                    return tmpDu.CureDate;
                            }
                        }

                        foreach (TreatmentRow tmpTr in tmpCu.MedicineRow)
                        {
                            if (tmpTr.Contain(iCodeNumbers))
                                return tmpDu.CureDate;
                        }
                    }
                }
            }
            // new DateTime() has Ticks 0, the same value that Compact treats as an undated day.
            return new DateTime();
        }
        /// <summary>
        /// Returns the first unit, in walk order, whose CodeNumber is in the array. Within one unit
        /// the array order decides nothing beyond finding that unit.
        /// </summary>
        public TreatmentUnit GetTreatmentUnit(DateTime dt, int[] iCodeNumbers)
        {
            DailyUnit du = GetDailyUnit(dt);
            foreach (CureUnit cu in du.CureUnitList)
            {
                foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                {
                    foreach (TreatmentRow tr in di.TreatmentRow)
                    {
                        foreach (TreatmentUnit tu in tr.TreatmentUnitList)
                        {
                            foreach (int i in iCodeNumbers)
                            {
                                if (tu.CodeNumber == i)
                                    return tu;
                            }
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// A unit is added once for each array entry it matches, so a code listed twice in
        /// iCodeNumbers adds its units twice.
        /// </summary>
        public TreatmentUnitCollection GetTreatmentUnitCollection(DateTime dt, int[] iCodeNumbers)
        {
            DailyUnit du = GetDailyUnit(dt);

            TreatmentUnitCollection result = new TreatmentUnitCollection();

            foreach (CureUnit cu in du.CureUnitList)
            {
                foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                {
                    foreach (TreatmentRow tr in di.TreatmentRow)
                    {
                        foreach (TreatmentUnit ti in tr.TreatmentUnitList)
                        {
                            foreach (int i in iCodeNumbers)
                            {
                                if (ti.CodeNumber == i)
                                    result.Add(ti);
                            }
                        }
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Deletes every row in the hit row's diagnosis unit that shares its ExtraData, and returns
        /// the flat index of the first deleted row. Example: the diagnosis unit starts at 10 and
        /// its rows 2 and 3 match, so j reaches 12. Returns -1 when the index is in no diagnosis
        /// unit.
        /// </summary>
        public int DeleteTreatmentRows(int iRowCur, System.Type type)
        {
            int j = 0;
            TreatmentRowCollection trc = new TreatmentRowCollection();
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    j += cu.BasicFeeRow.Count;
                    j += cu.ObjectiveRow.Count;

                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        if (j <= iRowCur && iRowCur < j + di.TreatmentRow.Count)
                        {
                            TreatmentRow tr = di.TreatmentRow[iRowCur - j];
                            if (tr.ExtraData != null && tr.ExtraData.GetType() == type)
                            {
                                bool flag = true;
                                foreach (TreatmentRow tmp in di.TreatmentRow)
                                {
                                    if (tr.ExtraData == tmp.ExtraData)
                                    {
                                        trc.Add(tmp);
                                        flag = false;
                                    }
                                    // flag turns false at the first matching row, so j counts only
                                    // the rows before it. Rows after it add nothing, whether they
                                    // match or not.
                                    if (flag)
                                        j++;
                                }
                                // Removal runs after the scan, so the list being enumerated is not
                                // changed inside its own loop.
                                foreach (TreatmentRow tmp in trc)
                                    di.TreatmentRow.Remove(tmp);
                            }

                            // When ExtraData has the wrong type, nothing is deleted and j is the
                            // diagnosis unit's first row.
                            return j;
                        }
                        j += di.TreatmentRow.Count;
                    }

                    j += cu.ExtraFeeRow.Count;
                    j += cu.MedicineRow.Count;
                    j += cu.PlanRow.Count;
                    j += cu.AccountRow.Count;
                }
            }
            return -1;
        }
        /// <summary>
        /// Uses the same medicine type rule as GetMedicineBlock. The returned j starts after the
        /// cure unit's basic fee and objective rows plus the offset of di, then advances for each
        /// row that stays.
        /// </summary>
        public int DeleteMedicineBlock(int iRowCur)
        {
            TreatmentRow trCur = GetTreatmentRow(iRowCur);
            TreatmentRowCollection trc = new TreatmentRowCollection();

            DiagnosisUnit di = GetDiagnosisUnit(iRowCur);
            CureUnit cu = GetCureUnit(di);
            // Example: GetStartRow gives 10, and the cure unit has 2 basic fee rows and 1
            // objective row, so j = 13, di's first row. If di has 4 rows and 2 are deleted, the
            // method returns 15.
            int j = GetStartRow(iRowCur, di) + cu.BasicFeeRow.Count + cu.ObjectiveRow.Count;

            // Delete 
            foreach (TreatmentRow tr in di.TreatmentRow)
            {
                // Unlike GetMedicineBlock, ExtraData is not tested here, so matching medicine rows
                // without ExtraData are also selected.
                if (tr.MedicineType != MedicineType.None)
                {
                    if (trCur.MedicineType == MedicineType.None
                        || tr.MedicineType == trCur.MedicineType)
                    {
                        trc.Add(tr);
                        continue;
                    }
                }

                j++;
            }
            // Rows are deleted only after the scan of di.TreatmentRow has finished.
            foreach (TreatmentRow tr in trc)
                DeleteTreatmentRow(tr);

            return j;
        }
        /// <summary>
        /// Runs three fix-ups in order: profile pruning, the revision conversion step, and per-row
        /// text and code rewriting keyed on each day's CureDate.
        /// </summary>
        public void EnsureStuff()
        {
            #region Clean up Profile storage

            ArrayList al = new ArrayList();
            // Pruning happens only when there is more than one profile. If every profile is empty,
            // all of them are removed.
            if (Profiles.Count > 1)
            {
                foreach (Profile p in Profiles)
                {
                    if (p.IsEmpty())
                        al.Add(p);
                }
                foreach (Profile p in al)
                {
                    Profiles.Remove(p);
                }
            }

            // SetupCache runs after the removals, and it also runs when nothing was removed.
            Profiles.SetupCache();
            #endregion

            #region Convert revision storage start
            this.ConvertRevisionStuff();
            #endregion

            #region Character Replacement

            // Comment line breaks are rewritten in basic fee, objective, diagnosis and plan rows.
            // Medicine code changes apply to diagnosis rows and MedicineRow, and code remapping
            // applies to diagnosis rows only. Extra fee and account rows are left untouched.
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (TreatmentRow tr in cu.BasicFeeRow)
                        ReplaceXmlStuff(tr);
                    foreach (TreatmentRow tr in cu.ObjectiveRow)
                        ReplaceXmlStuff(tr);
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        foreach (TreatmentRow tr in di.TreatmentRow)
                        {
                            ReplaceXmlStuff(tr);
                            ReplaceMedicineDiffStuff(tr, du.CureDate);
                            Replace20124Stuff(tr, du.CureDate);
                        }
                    }
                    foreach (TreatmentRow tr in cu.PlanRow)
                        ReplaceXmlStuff(tr);
                    foreach (TreatmentRow tr in cu.MedicineRow)
                        ReplaceMedicineDiffStuff(tr, du.CureDate);
                }
            }
            #endregion
        }

        /// <summary>
        /// Each call puts \r before every \n, even one already preceded by \r. For example, "a\nb"
        /// becomes "a\r\nb". Null and empty text are left as they are.
        /// </summary>
        private void ReplaceXmlStuff(TreatmentRow tr)
        {
            if (tr.Comment.Text != null && "" != tr.Comment.Text)
                tr.Comment.Text = tr.Comment.Text.Replace("\n", "\r\n");
        }
        /// <summary>
        /// Only rows whose ExtraData is a MedicineRecordBaseCollection are changed. Each record's
        /// code is looked up in MedicineMaster's diff data.
        /// </summary>
        private void ReplaceMedicineDiffStuff(TreatmentRow tr, DateTime dtTarget)
        {
            if (tr.ExtraData is MedicineRecordBaseCollection)
            {
                MedicineRecordBaseCollection mrbc = (MedicineRecordBaseCollection)tr.ExtraData;
                bool change = false;
                foreach (MedicineRecordBase mrb in mrbc)
                {
                    MedicineDiffData mdd = MedicineMaster.GetMedicineDiffData(mrb.CodeNumber);
                    // A record moves only when a target code exists (> 0) and the day is strictly
                    // later than MoveDate.
                    if (mdd.ToCodeNumber > 0
                        && dtTarget > mdd.MoveDate)
                    {
                        // CodeNumber stays changed even when no master record is found. change is
                        // set only when a record was copied over.
                        mrb.CodeNumber = mdd.ToCodeNumber;
                        MedicineRecord mr = MasterBase.Master.MedicineMaster.GetMedicine(mrb);

                        if (mr != null)
                        {
                            mrb.Copy(mr);
                            change = true;
                        }
                    }
                }

                // For OAct rows that changed and hold several records, the first record's text is
                // rebuilt from every record's text in reverse order. Example: texts A, B and C
                // give "C + B + A".
                if (tr.MedicineType == MedicineType.OAct
                    && change
                    && mrbc.Count > 1)
                {
                    string s = "";
                    for (int i = mrbc.Count - 1; i >= 0; i--)
                    {
                        MedicineRecordBase mrb1 = mrbc[i];
                        s += mrb1.Text + " + ";
                    }

                    // Substring drops the final three characters, the trailing " + ".
                    mrbc[0].Text = s.Substring(0, s.Length - 3);
                }
            }
        }
        /// <summary>
        /// When Global.IsAfterChange(dtTarget) holds, this rewrites each listed code number of the
        /// row's units to its paired number. Listed no-change codes and unlisted codes stay as they
        /// are. No target number is itself a source case, so a second run changes nothing.
        /// </summary>
        private void Replace20124Stuff(TreatmentRow tr, DateTime dtTarget)
        {
            if (Global.IsAfterChange(dtTarget))
            {
                foreach (TreatmentUnit tu in tr.TreatmentUnitList)
                {
                    switch (tu.CodeNumber)
                    {
                        case 1127:
                            tu.CodeNumber = 1240;
                            break;
                        case 1128:
                            tu.CodeNumber = 1241;
                            break;
                        case 1129:
                            tu.CodeNumber = 1242;
                            break;
                        case 1131:
                            tu.CodeNumber = 1243;
                            break;
                        case 1132:
                            tu.CodeNumber = 1244;
                            break;
                        case 1133:
                            tu.CodeNumber = 1245;
                            break;
                        case 1147:
                            tu.CodeNumber = 1246;
                            break;
                        case 1148:
                            tu.CodeNumber = 1247;
                            break;
                        case 1149:
                            tu.CodeNumber = 1248;
                            break;
                        case 1153:
                            tu.CodeNumber = 1249;
                            break;
                        case 1154:
                            tu.CodeNumber = 1250;
                            break;
                        case 1155:
                            tu.CodeNumber = 1251;
                            break;
                        case 1204:
                            tu.CodeNumber = 1252;
                            break;
                        case 1205:
                            tu.CodeNumber = 1253;
                            break;
                        case 1206:
                            tu.CodeNumber = 1254;
                            break;
                        case 1208:
                            tu.CodeNumber = 1255;
                            break;
                        case 1209:
                            tu.CodeNumber = 1256;
                            break;
                        case 1210:
                            tu.CodeNumber = 1257;
                            break;
                        case 1159:
                            tu.CodeNumber = 1258;
                            break;
                        case 1160:
                            tu.CodeNumber = 1259;
                            break;
                        case 1161:
                            tu.CodeNumber = 1260;
                            break;
                        case 1165:
                            tu.CodeNumber = 1261;
                            break;
                        case 1166:
                            tu.CodeNumber = 1262;
                            break;
                        case 1167:
                            tu.CodeNumber = 1263;
                            break;

                        // no changes
                        case 1130:
                            break;
                        case 1150:
                            break;
                        case 1151:
                            break;
                        case 1152:
                            break;
                        case 1156:
                            break;
                        case 1157:
                            break;
                        case 1158:
                            break;
                        case 1162:
                            break;
                        case 1163:
                            break;
                        case 1164:
                            break;
                        case 1207:
                            break;
                    }
                }
            }
        }
        #region ConvertRevisionStuff
        private void ConvertRevisionStuff()
        {
        }
        #endregion
        /// <summary>
        /// Rebuilds _rows from dated days only and replaces each diagnosis unit with a copy made by
        /// its copy constructor. ArtificialSetList entries whose CureID belongs to no open
        /// diagnosis are then removed.
        /// </summary>
        public void Compact()
        {
            DailyUnitCollection duc = new DailyUnitCollection();

            ArrayList al = new ArrayList();

            foreach (DailyUnit du in _rows)
            {
                // Days whose CureDate still has the default value (Ticks 0) are dropped, and their
                // diagnosis units add no CureIDs.
                if (du.CureDate.Ticks > 0)
                {
                    foreach (CureUnit cu in du.CureUnitList)
                    {
                        DiagnosisUnitCollection diuc = new DiagnosisUnitCollection();
                        foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                        {
                            // A CureID is collected only when it is positive and its diagnosis
                            // unit is not Completed. Each ID is stored once.
                            if (di.CureID > 0 && false == di.Completed && false == al.Contains(di.CureID))
                                al.Add(di.CureID);
                            diuc.Add(new DiagnosisUnit(di));
                        }
                        // The list is cleared and refilled, so each cure unit keeps the same list
                        // object but now holds the copies.
                        cu.DiagnosisUnitList.Clear();
                        foreach (DiagnosisUnit di in diuc)
                        {
                            cu.DiagnosisUnitList.Add(di);
                        }
                    }
                    duc.Add(du);
                }
            }

            if (this.ArtificialSetList != null)
            {
                ArrayList tmp = new ArrayList();
                foreach (object o in this.ArtificialSetList)
                {
                    if (o is ArtificialObject)
                    {
                        ArtificialObject ao = (ArtificialObject)o;
                        // Entries that are not ArtificialObject are always kept.
                        if (false == al.Contains(ao.CureID))
                            tmp.Add(o);
                    }
                }

                foreach (object o in tmp)
                {
                    this.ArtificialSetList.Remove(o);
                }
            }

            // _rows is swapped in last, so the dropped days disappear only here.
            _rows = duc;
        }

        /// <summary>
        /// Returns the cure unit's BasicFeeRow when the index lies in its basic fee rows or in any
        /// of its diagnosis rows. Returns null for objective and trailing rows and for indices out
        /// of range.
        /// </summary>
        public TreatmentRowCollection GetBasicFeeRows(int iRowCur)
        {
            int j = 0;
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    if (j <= iRowCur && iRowCur < j + cu.BasicFeeRow.Count)
                        return cu.BasicFeeRow;
                    j += cu.BasicFeeRow.Count;
                    j += cu.ObjectiveRow.Count;

                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        if (j <= iRowCur && iRowCur < j + di.TreatmentRow.Count)
                            return cu.BasicFeeRow;
                        j += di.TreatmentRow.Count;
                    }

                    j += cu.ExtraFeeRow.Count;
                    j += cu.MedicineRow.Count;
                    j += cu.PlanRow.Count;
                    j += cu.AccountRow.Count;
                }
            }

            return null;
        }
        /// <summary>
        /// Adds tr to the diagnosis unit of iRow while keeping a trailing Plan row last. Example:
        /// with rows [A, Plan], tr goes in at index 1, giving [A, tr, Plan]. Does nothing when no
        /// diagnosis unit is found.
        /// </summary>
        private void AppendTreatmentRow(int iRow, TreatmentRow tr)
        {
            DiagnosisUnit di = GetDiagnosisUnit(iRow);
            if (di != null)
            {
                if (di.TreatmentRow.Count > 0)
                {
                    if (di.TreatmentRow[di.TreatmentRow.Count - 1].Comment.TextType == KarteTextType.Plan)
                    {
                        di.TreatmentRow.Insert(di.TreatmentRow.Count - 1, tr);
                        return;
                    }
                }

                di.TreatmentRow.Add(tr);
            }
        }
        /// <summary>
        /// Applies the same rule as the index overload, using the diagnosis unit passed in. Does
        /// nothing for null.
        /// </summary>
        private void AppendTreatmentRow(DiagnosisUnit du, TreatmentRow tr)
        {
            if (du != null)
            {
                if (du.TreatmentRow.Count > 0)
                {
                    if (du.TreatmentRow[du.TreatmentRow.Count - 1].Comment.TextType == KarteTextType.Plan)
                    {
                        du.TreatmentRow.Insert(du.TreatmentRow.Count - 1, tr);
                        return;
                    }
                }

                du.TreatmentRow.Add(tr);
            }
        }
        /// <summary>
        /// Forwards to the three-argument overload with false.
        /// </summary>
        public bool InsertTreatmentRow(int iRowCur, TreatmentRow tr)
        {
            return InsertTreatmentRow(iRowCur, tr, false);
        }

    }
}
