/*
 * Answers questions about one patient's chart, which `_rows` holds as daily units, each with cure
 * units, each with diagnosis units and several per-cure-unit row lists (basic fee, objective,
 * extra fee, medicine, plan, account). Several methods turn a flat display row index into the
 * owning unit by walking these lists in order and adding up row counts, each in its own fixed
 * section order, so a change to the layout must be matched in every such walk. Billing checks scan
 * the daily units backward or forward from a given date and often stop at the newest first-visit
 * fee. The creation helpers give a new cure unit one empty diagnosis unit and one account row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
#pragma warning disable 1587

namespace GarreRen.AllaRa
{
#pragma warning restore 1587

    public partial class Karte
    {
        // メソッド
        public DiagnosisUnitCollection CollectDiagnosisUnit(ToothCollection teeth, DateTime dtCure, ActivityAssumption aa)
        {
            // The result list holds the chart's own diagnosis unit objects, not copies made here,
            // so later edits through it change the chart.
            DiagnosisUnitCollection allDiagnosisUnit = new DiagnosisUnitCollection();
            int iRow;

            // With `Unuse` nothing is collected and the empty list is returned at once.
            if (aa == ActivityAssumption.Unuse) return allDiagnosisUnit;

            // Scans from the newest daily unit backwards and skips dates after `dtCure`. The
            // window checks below return on the first date outside the window, so they treat that
            // date as the end and presume the rows are in ascending date order.
            for (iRow = _rows.Count - 1; iRow >= 0; iRow--)
            {
                DailyUnit du = _rows[iRow];
                if (du.CureDate.Date > dtCure.Date) continue;

                for (int ics = du.CureUnitList.Count - 1; ics >= 0; ics--)
                {
                    CureUnit cu = du.CureUnitList[ics];

                    // The window check depends only on the day's date, yet it runs once per cure
                    // unit. Values not listed here, such as `This`, `ThisFace` and `ThisTooth`,
                    // have no date window.
                    switch (aa)
                    {
                        case ActivityAssumption.PreviousThisMonth:
                            // For a cure date on the 15th of month 3, this gives the 1st of month
                            // 2, so anything dated in month 1 or earlier ends the scan.
                            DateTime prevMonth = dtCure.AddMonths(-1);
                            prevMonth = new DateTime(prevMonth.Year, prevMonth.Month, 1);
                            if (du.CureDate.Date < prevMonth.Date) return allDiagnosisUnit;	// 前月以前なら抜ける
                            break;
                        case ActivityAssumption.WithinHalfYear:
                        case ActivityAssumption.WithinHalfYearNoneDepend:
                            // Uses `<=`, so a date exactly six months before `dtCure` already ends
                            // the scan.
                            if (du.CureDate.Date <= dtCure.AddMonths(-6).Date) return allDiagnosisUnit;	// ６月以前なら抜ける
                            break;
                        case ActivityAssumption.WithinMonth:
                        case ActivityAssumption.WithinMonthNoneDepend:
                            if (du.CureDate.Date <= dtCure.AddMonths(-1).Date) return allDiagnosisUnit;	// １月以前なら抜ける
                            break;
                        case ActivityAssumption.ThreeTimesWithinSameMonth:
                            // Compares calendar year and month only, so the 1st and the 31st of
                            // the same month both stay in range.
                            if (du.CureDate.Year != dtCure.Year || du.CureDate.Month != dtCure.Month) return allDiagnosisUnit;	// 同月以外なら抜ける
                            break;
                    }
                    for (int idi = cu.DiagnosisUnitList.Count - 1; idi >= 0; idi--)
                    {
                        DiagnosisUnit du1 = cu.DiagnosisUnitList[idi];

                        if (du1.ActivityName != "") // 病名項目選択済み
                        {
                            // A diagnosis without sites is taken only when no teeth were given.
                            // One with sites goes on to the teeth test.
                            if ((teeth == null && du1.Sites.Count == 0) || du1.Sites.Count > 0)
                            {
                                // When `CheckActivityAssumption(aa)` is true the teeth filter is
                                // skipped. Otherwise the teeth of the first site must contain
                                // `teeth`.
                                if (CheckActivityAssumption(aa) || du1.Sites[0].Teeth.Contain(teeth))
                                {
                                    // Stamps the day's date onto the stored diagnosis unit itself,
                                    // so the chart object keeps this date after the call.
                                    du1.CureDate = du.CureDate;
                                    allDiagnosisUnit.Add(du1);
                                }
                            }
                        }
                    }
                    // For the three "This" assumptions, collecting stops after the cure unit whose
                    // basic fee rows hold a first-visit fee. The result is that visit's diagnoses
                    // plus every newer one.
                    if (aa == ActivityAssumption.This || aa == ActivityAssumption.ThisFace || aa == ActivityAssumption.ThisTooth)
                    {
                        foreach (TreatmentRow tr in cu.BasicFeeRow)
                            foreach (TreatmentUnit tu in tr.TreatmentUnitList)
                                if (GlobalMethod.IsFirstFeeItem(tu.CodeNumber)) return allDiagnosisUnit;
                    }
                }
            }
            return allDiagnosisUnit;
        }

        public void AddDiagnosisUnit(CureUnit cu, DiagnosisUnit di)
        {
            // A null `di` is allowed and only makes sure the account row exists.
            if (di != null) cu.DiagnosisUnitList.Add(di);
            // Creates the account row only when none exists, so repeated calls do not add a second
            // one.
            if (cu.AccountRow.Count == 0)	// 会計情報がなければ新規に作成
            {
                TreatmentRow tr=new TreatmentRow();
                tr.ExtraData=new AccountInfo();
                cu.AccountRow.Add(tr);
            }
        }

        public DailyUnit NewDailyUnit()
        {
            // The new daily unit is returned but not added to `_rows`. The caller must insert it
            // and set its date.
            DailyUnit du = new DailyUnit();		// 新規の日付単位作成

            CureUnit cu = NewCureUnit();

            du.CureUnitList.Add(cu);
            return du;
        }

        public CureUnit NewCureUnit()
        {
            CureUnit cu = new CureUnit();		// カルテ単位作成
            // Every new cure unit starts with one empty diagnosis unit, which through
            // `AddDiagnosisUnit` also gives it one account row.
            AddDiagnosisUnit(cu, new DiagnosisUnit());
            return cu;
        }


        // 病名単位の削除
        public void DeleteDiagnosisUnit(int iRowCur)
        {
            // `iRow` is the first display row of the current block. Each diagnosis unit is tested
            // over its treatment rows plus the cure unit's basic fee row count. For example, with
            // a first diagnosis of 2 treatment rows and 1 basic fee row, `iRowCur` 0 to 2 selects
            // it. The running total then moves on by the treatment rows alone.
            int iRow = 0;

            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        if (iRow <= iRowCur && iRowCur < iRow + di.TreatmentRow.Count + cu.BasicFeeRow.Count)
                        {
                            // Removing inside the `foreach` is followed at once by `return`, so
                            // the enumeration never resumes over the changed list.
                            cu.DiagnosisUnitList.Remove(di);
                            // When the last diagnosis goes, only the account rows are cleared. The
                            // now empty cure unit stays in its daily unit.
                            if (cu.DiagnosisUnitList.Count == 0) cu.AccountRow.Clear();
                            return;
                        }
                        else
                        {
                            iRow += di.TreatmentRow.Count;
                        }
                    }

                    // After the diagnosis units, the remaining sections of the cure unit are added
                    // in this order to reach the next cure unit's first row.
                    iRow += cu.BasicFeeRow.Count;
                    iRow += cu.ObjectiveRow.Count;
                    iRow += cu.ExtraFeeRow.Count;
                    iRow += cu.MedicineRow.Count;
                    iRow += cu.PlanRow.Count;
                    iRow += cu.AccountRow.Count;
                }
            }
        }

        // 病名単位の削除
        public void DeleteDiagnosisUnit(DiagnosisUnit diDelete)
        {
            // Finds the diagnosis unit by `==` over the whole chart and then removes it.
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        if (di == diDelete)
                        {
                            cu.DiagnosisUnitList.Remove(di);
                            // Unlike the row-index overload, this removal cascades. An emptied
                            // cure unit is removed, and so is an emptied daily unit.
                            if (cu.DiagnosisUnitList.Count == 0)
                            {
                                du.CureUnitList.Remove(cu);
                                if (du.CureUnitList.Count == 0) _rows.Remove(du);
                            }
                            // Returns straight after the removal, so the changed collections are
                            // not enumerated again.
                            return;
                        }
                    }
                }
            }
        }

        public bool HasHandicapItem(CureUnit cu)
        {
            // Looks only at the basic fee rows of one cure unit. Diagnosis treatment rows are not
            // checked.
            foreach (TreatmentRow tr in cu.BasicFeeRow)
            {
                foreach (TreatmentUnit tu in tr.TreatmentUnitList)
                {
                    if (GlobalMethod.IsHandicapFee(tu.CodeNumber)) return true;
                }
            }
            return false;
        }

        public bool HasSpecialHandicapItem(CureUnit cu)
        {
            // Same scan as `HasHandicapItem`, but using the special handicap fee test.
            foreach (TreatmentRow tr in cu.BasicFeeRow)
            {
                foreach (TreatmentUnit tu in tr.TreatmentUnitList)
                {
                    if (GlobalMethod.IsSpecialHandicapFee(tu.CodeNumber)) return true;
                }
            }
            return false;
        }

        private bool HasInsuranceTreatment()
        {
            // Searches every diagnosis treatment row in the whole chart, regardless of date, and
            // stops at the first row reporting insurance treatment.
            foreach (DailyUnit du in this.Rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (DiagnosisUnit diagnosisUnit in cu.DiagnosisUnitList)
                    {
                        foreach (TreatmentRow tr in diagnosisUnit.TreatmentRow)
                        {
                            if (tr.HasInsuranceTreatment()) return true;
                        }
                    }
                }
            }
            return false;
        }

        //--------------------
        // 現行列の診療単位の取得
        //--------------------
        public CureUnit GetCureUnit(int iRowCur)
        {
            // Section order here is basic fee, objective, each diagnosis unit's treatment rows,
            // then extra fee, medicine, plan and account as one block. For example, with basic 1,
            // objective 1, one diagnosis of 3 rows, plan 1 and account 1, rows 0 to 6 map to this
            // cure unit and the next cure unit starts at 7.
            int iRow = 0;

            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    if (iRow <= iRowCur && iRowCur < iRow + cu.BasicFeeRow.Count) return cu;
                    iRow += cu.BasicFeeRow.Count;
                    if (iRow <= iRowCur && iRowCur < iRow + cu.ObjectiveRow.Count) return cu;
                    iRow += cu.ObjectiveRow.Count;
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        // A row is also matched within the first `Sites.Count` rows of the
                        // diagnosis block, measured from the same starting row.
                        if (iRow <= iRowCur && iRowCur < iRow + di.Sites.Count) return cu;
                        if (iRow <= iRowCur && iRowCur < iRow + di.TreatmentRow.Count) return cu;
                        iRow += di.TreatmentRow.Count;
                    }
                    // The four trailing sections are matched together before the running total is
                    // advanced past them.
                    if (iRow <= iRowCur && iRowCur < iRow + cu.ExtraFeeRow.Count + cu.MedicineRow.Count + cu.PlanRow.Count + cu.AccountRow.Count) return cu;
                    iRow += cu.ExtraFeeRow.Count;
                    iRow += cu.MedicineRow.Count;
                    iRow += cu.PlanRow.Count;
                    iRow += cu.AccountRow.Count;
                }
            }
            // A row index past the end of the chart, or a negative one, gives null.
            return null;
        }

        public int[] GetRows(int iRowCur, SmartPaneColumnTypes spct)
        {
            // The answer is an inclusive `[first, last]` pair of display rows. The Date column
            // selects the whole daily unit, and the Region column selects the diagnosis block.
            switch (spct)
            {
                case SmartPaneColumnTypes.Date:
                    return GetDailyUnitRows(iRowCur);
                case SmartPaneColumnTypes.Region:
                    return GetDiagnosisUnitRows(iRowCur);
            }
            // Any other column type, and any row with no match, gives an empty array.
            return new int[] { };
        }

        private int[] GetDailyUnitRows(int iRowCur)
        {
            int iRow = 0;

            foreach (DailyUnit du in _rows)
            {
                int ir = du.GetRowCount();
                // With daily units of 5 and 4 rows, `iRowCur` 6 falls in the second one and yields
                // {5, 8}.
                if (iRow <= iRowCur && iRowCur < iRow + ir) return new int[] { iRow, iRow + ir - 1 };
                iRow += ir;
            }
            return new int[] { };
        }

        private int[] GetDiagnosisUnitRows(int iRowCur)
        {
            int iRow = 0;

            foreach (DailyUnit du in _rows)
            {
                int irDu = du.GetRowCount();
                if (iRow <= iRowCur && iRowCur < iRow + irDu)
                {
                    foreach (CureUnit cu in du.CureUnitList)
                    {
                        // Row count of the cure unit as reported by `GetRowCount(true)`. It
                        // decides whether `iRowCur` lies inside this cure unit before the sections
                        // are walked.
                        int irCu = cu.GetRowCount(true);
                        if (iRow <= iRowCur && iRowCur < iRow + irCu)
                        {
                            // Basic fee rows and objective rows each form their own range.
                            if (iRow <= iRowCur && iRowCur < iRow + cu.BasicFeeRow.Count) return new int[] { iRow, iRow + cu.BasicFeeRow.Count - 1 };
                            iRow += cu.BasicFeeRow.Count;
                            if (iRow <= iRowCur && iRowCur < iRow + cu.ObjectiveRow.Count) return new int[] { iRow, iRow + cu.ObjectiveRow.Count - 1 };
                            iRow += cu.ObjectiveRow.Count;
                            int diMax = 0;
                            if (cu.DiagnosisUnitList.Count > 0)
                            {
                                diMax = cu.DiagnosisUnitList.Count - 1;
                                // Picks the diagnosis unit that also owns the extra fee and plan
                                // rows. That is the last one, unless it has a default `CureDate`
                                // and there is an earlier one, in which case the earlier one is
                                // picked.
                                if (cu.DiagnosisUnitList[diMax].CureDate.Ticks == 0 && diMax > 0) diMax--;
                            }
                            foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                            {
                                int ir = 0;
                                // For the chosen diagnosis, the range grows by the extra fee and
                                // plan rows (not medicine). With 2 treatment rows, 1 extra fee row
                                // and 1 plan row it spans 4 rows.
                                if (di == cu.DiagnosisUnitList[diMax]) ir = cu.ExtraFeeRow.Count + cu.PlanRow.Count;
                                if (iRow <= iRowCur && iRowCur < iRow + di.TreatmentRow.Count + ir) return new int[] { iRow, iRow + di.TreatmentRow.Count + ir - 1 };
                                iRow += di.TreatmentRow.Count;
                            }
                            iRow += cu.ExtraFeeRow.Count + cu.MedicineRow.Count + cu.PlanRow.Count;
                        }
                        iRow += irCu;
                        iRow += cu.AccountRow.Count;
                    }
                }
                // A daily unit that does not contain the row is skipped whole by its row count.
                iRow += irDu;
            }
            return new int[] { };
        }



        public DailyUnit GetDailyUnit(DiagnosisUnit di)
        {
            // Finds the unit by `==` through every level of the chart and returns null when it is
            // not in the chart.
            foreach (DailyUnit du in _rows)
                foreach (CureUnit cu in du.CureUnitList)
                    foreach (DiagnosisUnit diu in cu.DiagnosisUnitList)
                        if (di == diu) return du;
            return null;
        }

        public DailyUnit GetDailyUnit(CureUnit cu)
        {
            foreach (DailyUnit du in _rows)
                foreach (CureUnit cur in du.CureUnitList)
                    if (cu == cur) return du;
            return null;
        }

        public CureUnit GetCureUnit(DiagnosisUnit di)
        {
            // Same search as `GetDailyUnit(DiagnosisUnit)`, but returns the owning cure unit.
            foreach (DailyUnit du in _rows)
                foreach (CureUnit cu in du.CureUnitList)
                    foreach (DiagnosisUnit diu in cu.DiagnosisUnitList)
                        if (di == diu) return cu;
            return null;
        }

        private CureUnit GetCureUnit(DateTime dt)
        {
            foreach (DailyUnit du in this.Rows)
                if (du.CureDate.Date == dt.Date && du.CureUnitList.Count > 0) return du.CureUnitList[du.CureUnitList.Count - 1];
            return null;
        }


        /// <summary>
        /// Uses the same section walk as `GetCureUnit(int)`, but tests each trailing section
        /// separately. `GetDate` depends on it.
        /// </summary>
        public DailyUnit GetDailyUnit(int iRowCur)
        {
            int iRow = 0;

            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    if (iRow <= iRowCur && iRowCur < iRow + cu.BasicFeeRow.Count) return du;
                    iRow += cu.BasicFeeRow.Count;
                    if (iRow <= iRowCur && iRowCur < iRow + cu.ObjectiveRow.Count) return du;
                    iRow += cu.ObjectiveRow.Count;
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        if (iRow <= iRowCur && iRowCur < iRow + di.Sites.Count) return du;
                        if (iRow <= iRowCur && iRowCur < iRow + di.TreatmentRow.Count) return du;
                        iRow += di.TreatmentRow.Count;
                    }
                    if (iRow <= iRowCur && iRowCur < iRow + cu.ExtraFeeRow.Count) return du;
                    iRow += cu.ExtraFeeRow.Count;
                    if (iRow <= iRowCur && iRowCur < iRow + cu.MedicineRow.Count) return du;
                    iRow += cu.MedicineRow.Count;
                    if (iRow <= iRowCur && iRowCur < iRow + cu.PlanRow.Count) return du;
                    iRow += cu.PlanRow.Count;
                    if (iRow <= iRowCur && iRowCur < iRow + cu.AccountRow.Count) return du;
                    iRow += cu.AccountRow.Count;
                }
            }
            return null;
        }

        public string GetLastFeeData(DateTime dt)
        {
            // Scans forward from the index given by `GetFirstDailyUnitIndex(dt)`, skipping days
            // after `dt`. A later match overwrites `sr`, so the text describes the latest first or
            // regular visit fee on or before `dt`.
            int drMax = this.GetFirstDailyUnitIndex(dt);
            string sr = "";
            for (int iRow = drMax; iRow < this.Rows.Count; iRow++)
            {
                DailyUnit du = this.Rows[iRow];
                if (du.CureDate.Date <= dt.Date)
                {
                    foreach (CureUnit cu in du.CureUnitList)
                        foreach (TreatmentRow tr in cu.BasicFeeRow)
                        {
                            bool isFirstFee = GlobalMethod.IsFirstFeeItem(tr);
                            bool isRegularFee = GlobalMethod.IsRegularFeeItem(tr);

                            // If one row counts as both, the first-visit label wins. With no match
                            // the result stays an empty string.
                            if (isFirstFee || isRegularFee)
                                sr = "前回" + Util.DateStringFromObject(du.CureDate, "m") + (isFirstFee ? "初" : "再") + "診料算定";
                        }
                }
            }
            return sr;
        }

        public bool AllowHygienistHouseCallFee(DateTime dt)
        {
            int drMax = this.GetFirstDailyUnitIndex(dt);
            int hygienistHouseTimes = 0;
            DateTime dtHouseCall = new DateTime();
            // Scans forward over days up to `dt`. `dtHouseCall` ends as the last house-call date
            // seen, which is the latest one only if the rows are in date order.
            for (int iRow = drMax; iRow < this.Rows.Count; iRow++)
            {
                DailyUnit du = this.Rows[iRow];
                if (du.CureDate.Date <= dt.Date)
                {
                    foreach (CureUnit cu in du.CureUnitList)
                        foreach (TreatmentRow tr in cu.BasicFeeRow)
                        {
                            if (GlobalMethod.IsHouseCallFee(tr))
                            {
                                dtHouseCall = du.CureDate.Date;
                                // A house-call fee already on the same day as `dt` rules the
                                // hygienist fee out.
                                if (du.CureDate.Date == dt.Date) return false;
                            }
                            // Counts matching rows in `dt`'s calendar month, one per row, whatever
                            // their multiplicity.
                            if (du.CureDate.Year == dt.Year && du.CureDate.Month == dt.Month && GlobalMethod.IsHygienistHouseCallFee(tr))
                            {
                                hygienistHouseTimes++;
                            }
                        }
                }
            }
            // Allowed only when a house call exists strictly later than one month before `dt` and
            // fewer than 4 hygienist calls fall in that month. For example, with `dt` on the 20th,
            // a house call on the 25th of the previous month with 3 hygienist calls allows it,
            // while a 4th call or an older house call does not.
            if (dtHouseCall.Ticks > 0 && dtHouseCall > dt.AddMonths(-1))
            {
                return hygienistHouseTimes < 4;
            }
            return false;
        }

        public bool AllowDentureAdvice(DateTime dt, ActivityDependence ad, int iCodeNumber, ToothCollection teeth)
        {
            // A zero `Ticks` value means no denture set date was found, and the `else` branch
            // handles that case.
            DateTime dentureAdvice = this.GetDentureSetDate(dt, teeth, ad == ActivityDependence.DentureMaintenanceA);

            if (dentureAdvice.Ticks > 0)
            {
                if (ad == ActivityDependence.LongTimeDentureAdvice)
                {
                    // Long-term advice is refused when the set date is earlier than the first
                    // treatment date in the chart and `dt` is on or after that first date.
                    if (dentureAdvice.Date < GetFirstDate().Date) // 最初の治療日より古い場合
                    {
                        if (dt.Date >= GetFirstDate().Date) return false;
                    }
                }

                int iTimesMax = 0;
                DateTime dtStart, dtEnd;
                // Set date on the 10th of month 4 gives these windows. MaintenanceA runs from the
                // 10th to the last day of month 4. DentureAdvice runs from the 1st of month 5 to
                // the last day of month 6. LongTimeDentureAdvice runs from the 1st of month 7 to
                // the last day of month 3 of the next year.
                switch (ad)
                {
                    case ActivityDependence.DentureMaintenanceA:
                        dtStart = dentureAdvice;
                        dtEnd = new DateTime(dentureAdvice.Year, dentureAdvice.Month, 1).AddMonths(1).AddDays(-1);
                        iTimesMax = 1;
                        break;
                    case ActivityDependence.DentureAdvice:
                        dtStart = new DateTime(dentureAdvice.Year, dentureAdvice.Month, 1).AddMonths(1);
                        dtEnd = dtStart.AddMonths(2).AddDays(-1);
                        iTimesMax = 1;
                        break;
                    case ActivityDependence.LongTimeDentureAdvice:
                        dtStart = new DateTime(dentureAdvice.Year, dentureAdvice.Month, 1).AddMonths(3);
                        dtEnd = new DateTime(dentureAdvice.Year, dentureAdvice.Month, 1).AddYears(1).AddDays(-1);
                        iTimesMax = 1;
                        break;
                    default:
                        // Any other dependence gets two default dates, and the range check below
                        // then rejects every later `dt`.
                        dtStart = new DateTime();
                        dtEnd = new DateTime();
                        break;
                }
                if (dt.Date < dtStart || dtEnd < dt.Date) return false;

                int times1 = 0;
                foreach (DailyUnit du in Rows)
                {
                    // Counts only days on or after the set date. MaintenanceA counts within its
                    // own window, and the two advice kinds count within `dt`'s calendar month.
                    if (du.CureDate.Date >= dentureAdvice.Date)
                    {
                        bool isTarget = false;
                        switch (ad)
                        {
                            case ActivityDependence.DentureMaintenanceA:
                                isTarget = dtStart <= du.CureDate.Date && du.CureDate.Date <= dtEnd;
                                break;
                            case ActivityDependence.DentureAdvice:
                            case ActivityDependence.LongTimeDentureAdvice:
                                isTarget = du.CureDate.Year == dt.Year && du.CureDate.Month == dt.Month;
                                break;
                        }
                        if (isTarget)
                        {
                            foreach (CureUnit cu in du.CureUnitList)
                            {
                                foreach (DiagnosisUnit diagnosisUnit in cu.DiagnosisUnitList)
                                {
                                    foreach (TreatmentRow tr in diagnosisUnit.TreatmentRow)
                                    {
                                        foreach (TreatmentUnit tu in tr.TreatmentUnitList)
                                        {
                                            if (tu.CodeNumber == iCodeNumber)
                                            {
                                                // Adds the unit's multiplicity, not 1. With
                                                // `iTimesMax` 1, any earlier occurrence in the
                                                // counted period blocks a new one.
                                                times1 += tu.Multiple;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return times1 < iTimesMax;
            }
            else
            {
                // With no set date, only MaintenanceA can pass. Every other dependence falls
                // through to `false`.
                if (ad == ActivityDependence.DentureMaintenanceA)
                {
                    DateTime yearBefore = dt.AddYears(-1);
                    // Walks newest first over days from one year before `dt` up to `dt`. A
                    // diagnosis row holding the code gives `false`, and a first-visit fee reached
                    // first gives `true`.
                    for (int iRow = _rows.Count - 1; iRow >= 0; iRow--)
                    {
                        DailyUnit du = _rows[iRow];
                        if (du.CureDate >= yearBefore && du.CureDate <= dt)
                        {
                            foreach (CureUnit cu in du.CureUnitList)
                            {
                                foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                                {
                                    foreach (TreatmentRow tr in di.TreatmentRow)
                                    {
                                        if (tr.Contain(iCodeNumber)) return false;
                                    }
                                }
                                // A cure unit's diagnosis rows are checked before its basic fee
                                // rows, so the code on a first-visit day still blocks.
                                foreach (TreatmentRow tr in cu.BasicFeeRow)
                                {
                                    if (GlobalMethod.IsFirstFeeItem(tr)) return true;
                                }
                            }
                        }
                    }
                    // Neither the code nor a first-visit fee found within the year also allows it.
                    return true;
                }
            }
            return false;
        }

        public bool NeedDentureSetDate(DateTime dt, ToothCollection teeth)
        {
            // Walks newest first over days up to `dt`, and over cure units newest first within
            // each day.
            for (int iRow = Rows.Count - 1; iRow >= 0; iRow--)
            {
                DailyUnit du = _rows[iRow];
                if (dt.Date >= du.CureDate.Date)
                {
                    for (int ietc = du.CureUnitList.Count - 1; ietc >= 0; ietc--)
                    {
                        CureUnit cu = du.CureUnitList[ietc];
                        foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                        {
                            foreach (TreatmentRow tr in di.TreatmentRow)
                            {
                                // Returns true on a non-cancelled row holding code 156 whose
                                // diagnosis' first site has teeth equal to `teeth`.
                                if (!tr.IsCancellation && tr.Contain(156) && di.Sites.Count > 0 && di.Sites[0].Teeth.Equal(teeth))	// 義歯装着時の咬合調整
                                    return true;
                            }
                        }
                        // Checked after the cure unit's diagnosis rows, so a matching row on the
                        // first-visit day itself still returns true. Cancelled rows are ignored in
                        // both tests.
                        foreach (TreatmentRow tr in cu.BasicFeeRow)
                        {
                            if (!tr.IsCancellation && GlobalMethod.IsFirstFeeItem(tr))
                                return false;
                        }
                    }
                }
            }
            // If neither is found, including when the chart is empty, the answer is true.
            return true;
        }

        public DailyUnit GetDailyUnit(DateTime dt)
        {
            // Returns the first daily unit on the same calendar day, ignoring time of day, or null
            // if there is none.
            foreach (DailyUnit du in _rows)
                if (du.CureDate.Date == dt.Date) return du;
            return null;
        }
        public void DeleteDailyUnit(DailyUnit du)
        {
            // Removes only the given daily unit from the chart. No cure units are handled here.
            _rows.Remove(du);
        }
        //--------------------
        // 診療単位の削除
        //--------------------
        public void DeleteCureUnit(int iRowCur)
        {
            // Matches rows the same way as `DeleteDiagnosisUnit(int)`, but removes the whole cure
            // unit. An emptied daily unit is left in place, and a cure unit with no diagnosis
            // units is never matched.
            int iRow = 0;

            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        if (iRow <= iRowCur && iRowCur < iRow + di.TreatmentRow.Count + cu.BasicFeeRow.Count)
                        {
                            du.CureUnitList.Remove(cu);
                            return;
                        }
                        else
                        {
                            iRow += di.TreatmentRow.Count;
                        }
                    }

                    iRow += cu.BasicFeeRow.Count;
                    iRow += cu.ObjectiveRow.Count;
                    iRow += cu.ExtraFeeRow.Count;
                    iRow += cu.MedicineRow.Count;
                    iRow += cu.PlanRow.Count;
                    iRow += cu.AccountRow.Count;
                }
            }
        }

        //--------------------
        // 一番最後に受けた予定を求める
        //--------------------
        public string GetLastPlan()
        {
            // Looks only at the last plan row of the last cure unit in the last daily unit.
            // Earlier visits are not searched, and any gap gives an empty string.
            if (Rows.Count > 0)
            {
                DailyUnit du = this.Rows[this.Rows.Count - 1];
                if (du.CureUnitList.Count > 0)
                {
                    CureUnit cu = du.CureUnitList[du.CureUnitList.Count - 1];
                    if (cu.PlanRow.Count > 0)
                    {
                        TreatmentRow tr = cu.PlanRow[cu.PlanRow.Count - 1];
                        return tr.Comment.Text;
                    }
                }
            }
            return "";
        }

        //--------------------
        // 現行列の日付取得
        //--------------------
        public DateTime GetDate(int iRowCur)
        {
            // Gives a default `DateTime` (zero ticks) when the row is outside the chart.
            DailyUnit du = GetDailyUnit(iRowCur);
            if (du != null) return du.CureDate;
            return new DateTime();
        }
    }
}
