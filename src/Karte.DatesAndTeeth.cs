/*
 * Queries and derived data for a chart held as a list of DailyUnit rows. Each row holds CureUnits,
 * each CureUnit holds a BasicFeeRow and DiagnosisUnits, and each DiagnosisUnit holds treatment
 * rows and sites with teeth. Most methods only read _rows (or Rows). GenerateKarte is the one that
 * builds a new Karte, filling it through AddNewDiagnosisUnit. Several lookups walk the rows
 * backwards to find the nearest match on or before a date. They treat a non-cancelled first-fee
 * item (GlobalMethod.IsFirstFeeItem) as the start of a course of care.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace GarreRen.AllaRa
{
    public partial class Karte
    {
        /// <summary>
        /// Builds a new chart that carries the current profiles plus, from the given cure date
        /// onward, the diagnoses whose CureID also appears on the row dated exactly dtCure, and
        /// every diagnosis-free cure unit from that date onward.
        /// </summary>
        public Karte GenerateKarte(DateTime dtCure)
        {
            Karte kte = new Karte();
            // The profiles are copied even when the method returns early, so an empty result still
            // has them.
            kte.Profiles = new ProfileCollection(Profiles);
            // A default DateTime has zero ticks, so it yields a chart holding only the profiles.
            if (dtCure.Ticks <= 0) return kte;

            DailyUnit duCure = null;
            // The anchor row is matched on the full CureDate, time included, not just the day.
            foreach (DailyUnit du in Rows)
                if (du.CureDate == dtCure)
                {
                    duCure = du;
                    break;
                }

            if (duCure == null) return kte;
            // Each added unit gets its source CureDate plus this rising millisecond count. The
            // first gets +0 ms and the next +1 ms, so units added from the same source day get
            // distinct timestamps.
            int nOffsetMillFirst = 0;


            foreach (DailyUnit duSource in Rows)
            {
                DailyUnit duNew = null;
                foreach (CureUnit cuSource in duSource.CureUnitList)
                {
                    CureUnit cuNew = null;
                    // A cure unit with no diagnoses dated on or after the cure day is still
                    // carried over, passed on with a null diagnosis.
                    if (cuSource.DiagnosisUnitList.Count == 0 && duSource.CureDate.Date >= dtCure.Date)
                    {
                        AddNewDiagnosisUnit(duSource.CureDate.AddMilliseconds(nOffsetMillFirst++),
                                            duNew, cuNew, duSource, null, kte);
                        continue;
                    }

                    foreach (DiagnosisUnit diSource in cuSource.DiagnosisUnitList)
                    {
                        // Earlier days are skipped, so only the cure day and later days are
                        // copied.
                        if (duSource.CureDate.Date < dtCure.Date) continue;
                        // The diagnosis is kept only when some diagnosis on the anchor row shares
                        // its CureID; break leaves only the innermost loop.
                        foreach (CureUnit cu in duCure.CureUnitList)
                            foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                                if (di.CureID == diSource.CureID)
                                {
                                    AddNewDiagnosisUnit(duSource.CureDate.AddMilliseconds(nOffsetMillFirst++),
                                                        duNew, cuNew, duSource, diSource, kte);
                                    break;
                                }
                    }
                }
            }
            return kte;
        }

        /// <summary>
        /// The callers pass null for duNew and cuNew, so each call creates a fresh DailyUnit
        /// holding one new CureUnit with the diagnosis, and adds it to the target chart.
        /// </summary>
        private void AddNewDiagnosisUnit(DateTime dtCure, DailyUnit duNew, CureUnit cuNew, DailyUnit du, DiagnosisUnit di, Karte karte)
        {
            if (duNew == null)
                duNew = new DailyUnit();
            if (cuNew == null)
            {
                cuNew = new CureUnit();
                duNew.CureUnitList.Add(cuNew);
            }
            AddDiagnosisUnit(cuNew, di);
            // The new cure unit's AccountRow is emptied after the diagnosis is added.
            cuNew.AccountRow.Clear();
            duNew.CureDate = dtCure;
            karte.AddDailyUnit(duNew);
        }

        /// <summary>
        /// Returns the CureDate of the last row, in Rows order, that is dated on an earlier day and
        /// shares any diagnosis CureID with duSource. It returns a default DateTime when there is
        /// none.
        /// </summary>
        public DateTime GetPreviousCureDate(DailyUnit duSource)
        {
            DateTime dtReturn = new DateTime();
            foreach (DailyUnit duPrevious in Rows)
            {
                foreach (CureUnit cuPrevious in duPrevious.CureUnitList)
                {
                    if (duPrevious.CureDate.Date < duSource.CureDate.Date)
                        foreach (DiagnosisUnit diPrevious in cuPrevious.DiagnosisUnitList)
                            foreach (CureUnit cuSource in duSource.CureUnitList)
                                foreach (DiagnosisUnit diSource in cuSource.DiagnosisUnitList)
                                    if (diSource.CureID == diPrevious.CureID)
                                        dtReturn = duPrevious.CureDate;
                }
            }
            return dtReturn;
        }

        /// <summary>
        /// True when cu is the last cure unit of its day and that day closes a month. For example,
        /// a row on the 31st followed by a row on the 2nd of the next month gives true. A cu that
        /// is not found, or not last in its day, gives false.
        /// </summary>
        public bool IsMonthTotal(CureUnit cu)
        {
            for (int iDaily = 0; iDaily < _rows.Count; iDaily++)
            {
                DailyUnit du = _rows[iDaily];
                for (int iCure = 0; iCure < du.CureUnitList.Count; iCure++)
                {
                    CureUnit c = du.CureUnitList[iCure];
                    // The match is by reference, not by value.
                    if (cu != c || iCure != du.CureUnitList.Count - 1) continue;
                    // The last row of the chart closes its month by definition.
                    if (iDaily == _rows.Count - 1) return true;

                    DailyUnit duNext = _rows[iDaily + 1];
                    return duNext.CureDate.Year != du.CureDate.Year ||
                        duNext.CureDate.Month != du.CureDate.Month;
                }
            }
            return false;
        }

        public bool HasNextMonth(DateTime dt)
        {
            // Moves to the following month and takes its first day, so any row dated on or after
            // that day counts.
            dt = dt.AddMonths(1);
            DateTime dtFirstDay = new DateTime(dt.Year, dt.Month, 1);
            foreach (DailyUnit du in _rows)
                if (du.CureDate.Date >= dtFirstDay.Date) return true;
            return false;
        }

        /// <summary>
        /// Counts rows inside the inclusive date range. Rows marked IsUnsetCharge or carrying no
        /// fee item are left out. Two rows on the same day count as two.
        /// </summary>
        public int GetDays(DateRange dr)
        {
            int iDays = 0;
            foreach (DailyUnit du in _rows)
            {
                if (du.CureDate.Date < dr.Start.Date) continue;
                if (du.CureDate.Date > dr.End.Date) continue;
                if (du.IsUnsetCharge) continue;
                if (!du.CureUnitList.HasFeeItem()) continue;
                iDays++;
            }
            return iDays;
        }

        /// <summary>
        /// True when any cure unit in the same calendar month as dtCure has a treatment item.
        /// </summary>
        public bool HasRecord(DateTime dtCure)
        {
            foreach (DailyUnit du in _rows)
            {
                if (du.CureDate.Year != dtCure.Year || du.CureDate.Month != dtCure.Month) continue;
                foreach (CureUnit cu in du.CureUnitList)
                    if (cu.HasTreatmentItem()) return true;
            }
            return false;
        }

        /// <summary>
        /// Lists each month that has a row, as its first day, with no repeats, in the order first
        /// seen in Rows.
        /// </summary>
        public DateTime[] EnumAttendDate()
        {
            ArrayList rgAttendDate = new ArrayList();
            foreach (DailyUnit du in Rows)
            {
                DateTime dt = new DateTime(du.CureDate.Year, du.CureDate.Month, 1);
                // ArrayList.Contains compares the boxed DateTime values by Equals, so equal month
                // starts are not repeated.
                if (!rgAttendDate.Contains(dt)) rgAttendDate.Add(dt);
            }
            return (DateTime[])rgAttendDate.ToArray(typeof(DateTime));
        }

        /// <summary>
        /// Counts billable days for the whole calendar month of dt.
        /// </summary>
        public int GetDays(DateTime dt)
        {
            DateTime dtStart = new DateTime(dt.Year, dt.Month, 1);
            // The first of the next month minus one day is the last day of dt's month, whether
            // that month has 28, 29, 30 or 31 days.
            DateTime dtEnd = dtStart.AddMonths(1).AddDays(-1);
            return GetDays(new DateRange(dtStart, dtEnd));
        }

        /// <summary>
        /// Sums the cure-unit counts of rows in dt's month whose day is on or before dt's day. The
        /// time of day is ignored. Rows on the 3rd with 2 units and on the 5th with 1 unit give 3
        /// for dt on the 5th.
        /// </summary>
        public int GetRepeat(DateTime dt)
        {
            int iDaily = 0;
            foreach (DailyUnit du in _rows)
                if (du.CureDate.Year == dt.Year && du.CureDate.Month == dt.Month && du.CureDate.Day <= dt.Day)
                    iDaily += du.CureUnitList.Count;
            return iDaily;
        }

        public int GetTreatmentCount(DateTime dt, ArrayList al)
        {
            int iEstimation = 0;
            // Only diagnosis treatment rows in dt's month are counted, not BasicFeeRow. Each unit
            // whose code is in al adds its Multiple.
            foreach (DailyUnit du in Rows)
                if (du.CureDate.Year == dt.Year && du.CureDate.Month == dt.Month)
                    foreach (CureUnit cu in du.CureUnitList)
                        foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                            foreach (TreatmentRow tr in di.TreatmentRow)
                                foreach (TreatmentUnit tu in tr.TreatmentUnitList)
                                    if (al.Contains(tu.CodeNumber))
                                        iEstimation += tu.Multiple;
            return iEstimation;
        }

        public int GetTreatmentCount(int iCodeNumber)
        {
            return GetTreatmentCount(new int[] { iCodeNumber });
        }

        /// <summary>
        /// Adds up Multiple over both the basic-fee rows and the diagnosis treatment rows of every
        /// row. A code listed twice in rgiCodeNumbers is counted twice.
        /// </summary>
        public int GetTreatmentCount(int[] rgiCodeNumbers)
        {
            int iEstimation = 0;
            foreach (DailyUnit du in Rows)
                foreach (CureUnit cu in du.CureUnitList)
                {
                    iEstimation += GetTreatmentCount(cu.BasicFeeRow, rgiCodeNumbers);
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                        iEstimation += GetTreatmentCount(di.TreatmentRow, rgiCodeNumbers);
                }
            return iEstimation;
        }

        private int GetTreatmentCount(TreatmentRowCollection trs, int[] rgiCodeNumbers)
        {
            int iEstimation = 0;
            foreach (TreatmentRow tr in trs)
                foreach (TreatmentUnit tu in tr.TreatmentUnitList)
                    foreach (int i in rgiCodeNumbers)
                        if (i == tu.CodeNumber) iEstimation += tu.Multiple;
            return iEstimation;
        }

        /// <summary>
        /// Gathers tooth sets for display from diagnoses whose activity pack shows oral
        /// information. An empty range means every row is used and the activity master is read as
        /// of Global.Now. Otherwise only rows inside the range are used and the master is read as
        /// of its end.
        /// </summary>
        public ToothCollection CollectTeethSet(DateRange dr)
        {
            ToothCollection tsPs = new ToothCollection();
            ToothCollection rets = new ToothCollection();

            DateTime dt;
            if (dr.IsEmpty)
                dt = Global.Now;
            else
                dt = dr.End;

            Activity a = MasterBase.GetActivityMaster(dt);

            foreach (DailyUnit du in _rows)
            {
                if (!dr.IsEmpty)
                    if (du.CureDate.Date < dr.Start.Date) continue;
                if (!dr.IsEmpty)
                    if (du.CureDate.Date > dr.End.Date) continue;

                // Cure units, diagnoses and sites are visited last to first within each day.
                for (int iCure = du.CureUnitList.Count - 1; iCure >= 0; iCure--)
                {
                    CureUnit cu = du.CureUnitList[iCure];

                    for (int iDiag = cu.DiagnosisUnitList.Count - 1; iDiag >= 0; iDiag--)
                    {
                        DiagnosisUnit di = cu.DiagnosisUnitList[iDiag];

                        // A diagnosis with no activity name, an unknown pack, or a pack that hides
                        // oral information adds nothing.
                        if ("" == di.ActivityName) continue;
                        ActivityPack ap = a.GetActivityPack(di.ActivityName);
                        if (ap == null) continue;
                        if (!ap.ShowOralInformation) continue;

                        for (int iSite = di.Sites.Count - 1; iSite >= 0; iSite--)
                        {
                            SiteUnit su = (SiteUnit)di.Sites[iSite];
                            // Grouped packs add each tooth to rets once and give it a group ID.
                            // Ungrouped packs add a ToothSet for every tooth straight into the
                            // result.
                            if (ap.ShowGroup)
                            {
                                // A site whose teeth rets already contains, or whose tooth list is
                                // empty, is skipped.
                                if (!rets.Contain(su.Teeth) && su.Teeth.Count > 0)
                                {
                                    ToothSite tsOld = null;
                                    // The group starts from the first tooth's own GroupID.
                                    int iGroupID = su.Teeth[0].GroupID;
                                    foreach (ToothSite ts in su.Teeth)
                                    {
                                        if (tsOld != null && rets.Count > 0)
                                        {
                                            int iDiff = Math.Abs(tsOld.ToothTypeIndex - ts.ToothTypeIndex);
                                            // The group ID moves up by 100000 when neighbouring
                                            // teeth are more than one type index apart, or share
                                            // an index without being of type T1 or TA. Teeth at
                                            // indices 3, 4 and 6 give IDs g, g and g+100000.
                                            if (iDiff > 1 || (iDiff == 0 && ts.ToothType != ToothTypes.T1 && ts.ToothType != ToothTypes.TA))
                                                iGroupID += 100000;
                                        }

                                        // A tooth already in rets keeps its first ToothSet, but it
                                        // still becomes the neighbour used for the next gap check.
                                        if (rets.Find(ts) == null)
                                        {
                                            ToothSet newTs = new ToothSet(ts, di);
                                            newTs.GroupID = iGroupID;
                                            rets.Add(newTs);
                                        }
                                        tsOld = ts;
                                    }
                                }
                            }
                            else
                            {
                                // The ArrayList cast makes the call go through ArrayList.Add with
                                // the single ToothSet.
                                foreach (ToothSite ts in su.Teeth)
                                    ((ArrayList)tsPs).Add(new ToothSet(ts, di));
                            }
                            // The grouped collection rets is merged into the result after every
                            // site, not once at the end.
                            tsPs.Add(rets);
                        }
                    }
                }
            }
            tsPs.Sort();
            return tsPs;
        }

        /// <summary>
        /// Splits the chart into courses of care, each ending at a first-fee item, and returns them
        /// as DateRanges in reverse walk order.
        /// </summary>
        public ArrayList GetCureDurations()
        {
            ArrayList alRet = new ArrayList();
            // dtFee holds the first fee date met, walking backwards, since the last first-fee
            // item. Zero ticks means none is pending.
            DateTime dtFee = new DateTime();
            for (int iDaily = _rows.Count - 1; iDaily >= 0; iDaily--)
            {
                DailyUnit du = _rows[iDaily];
                for (int iCure = du.CureUnitList.Count - 1; iCure >= 0; iCure--)
                {
                    CureUnit cu = du.CureUnitList[iCure];
                    foreach (TreatmentRow tr in cu.BasicFeeRow)
                    {
                        if (tr.IsCancellation) continue;

                        if (GlobalMethod.IsFirstFeeItem(tr))
                        {
                            // If the walk meets fees on the 20th, then the 10th, then a first-fee
                            // row on the 5th, dtFee stays at the 20th and the range is the 5th to
                            // the 20th. A first-fee item with nothing pending gives a one-day
                            // range.
                            if (dtFee.Ticks == 0) dtFee = du.CureDate;
                            DateRange dr = new DateRange(du.CureDate, dtFee);
                            alRet.Add(dr);
                            dtFee = new DateTime();
                        }
                        else if (dtFee.Ticks == 0)
                            dtFee = du.CureDate;
                    }
                }
            }
            // Fees left before any first-fee item form a final range that starts at FirstDate.
            if (dtFee.Ticks > 0)
            {
                DateRange dr = new DateRange(FirstDate, dtFee);
                alRet.Add(dr);
            }
            return alRet;
        }

        /// <summary>
        /// Builds periodontal marks per tooth from non-cancelled treatments on rows strictly before
        /// dt. A default dt includes every row.
        /// </summary>
        public ToothCollection CollectPerioChartTeeth(DateTime dt)
        {
            ToothCollection ts = new ToothCollection();
            foreach (DailyUnit du in _rows)
            {
                if (dt.Ticks > 0 && dt.Date <= du.CureDate.Date) continue;

                foreach (CureUnit cu in du.CureUnitList)
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                        foreach (TreatmentRow tr in di.TreatmentRow)
                        {
                            if (tr.IsCancellation) continue;
                            // GlobalMethod.GetPTreatmentMethod classifies the treatment; None
                            // means it is not a periodontal treatment and is skipped.
                            ActivityAssumption aa = GlobalMethod.GetPTreatmentMethod(tr, di);
                            if (aa == ActivityAssumption.None) continue;

                            foreach (SiteUnit su in di.Sites)
                                foreach (ToothSite s in su.Teeth)
                                {
                                    PerioSite p = new PerioSite(s.JawPart, s.ToothType);
                                    // Each tooth gets at most one PerioSite. Later treatments add
                                    // flags to the existing one, and a later surgery overwrites
                                    // the surgery index.
                                    PerioSite pOld = (PerioSite)ts.Find(s);
                                    if (pOld == null)
                                    {
                                        ts.Add(p);
                                        pOld = p;
                                    }
                                    switch (aa)
                                    {
                                        case ActivityAssumption.Scaling:
                                            pOld.Scaling.Done = true;
                                            break;
                                        case ActivityAssumption.SRP:
                                            pOld.SRP.Done = true;
                                            break;
                                        case ActivityAssumption.PCur:
                                            pOld.PCur.Done = true;
                                            break;
                                        case ActivityAssumption.PSpecailMedicine:
                                            pOld.Comment = "特薬";
                                            break;
                                        case ActivityAssumption.PSurgicalOperation:
                                            pOld.Surgery.Done = true;
                                            pOld.Surgery.Index = GlobalMethod.GetSurgicalOperationIndex(tr);
                                            break;
                                    }
                                }
                        }
            }
            return ts;
        }

        /// <summary>
        /// Collects teeth from sites whose disease group text is "P" or "G", on rows dated on or
        /// before dt.
        /// </summary>
        public ToothCollection CollectPTeeth(DateTime dt)
        {
            ToothCollection ts = new ToothCollection();

            foreach (DailyUnit du in _rows)
            {
                if (dt.Ticks > 0 && dt.Date < du.CureDate.Date) continue;

                foreach (CureUnit cu in du.CureUnitList)
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                        foreach (SiteUnit su in di.Sites)
                        {
                            string s = su.DiseaseUnitList.GetGroupText();
                            if (s != "P" && s != "G") continue;
                            // Sites from months other than dt's month count only when their
                            // diagnosis has an activity name. With a default dt, every row is in
                            // another month, so only named diagnoses count.
                            if ((dt.Year != du.CureDate.Year || dt.Month != du.CureDate.Month) && di.ActivityName == "")
                                continue;
                            ts.Add(su.Teeth);
                        }
            }
            return ts;
        }

        /// <summary>
        /// Looks only at single-site diagnoses. True when the day found by GetDailyUnit(dt) has a
        /// site with equal teeth and an equal disease list, which includes di's own site if di is
        /// on that day.
        /// </summary>
        public bool HasSiteUnit(DiagnosisUnit di, DateTime dt)
        {
            if (di.Sites.Count == 1)
            {
                DailyUnit du = GetDailyUnit(dt);
                if (du != null)
                    foreach (CureUnit c in du.CureUnitList)
                        foreach (DiagnosisUnit d in c.DiagnosisUnitList)
                            foreach (SiteUnit s in d.Sites)
                                if (s.Teeth.Equal(di.Sites[0].Teeth) && s.DiseaseUnitList.Equal(di.Sites[0].DiseaseUnitList))
                                    return true;
            }
            return false;
        }

        public DateTime GetFirstDate()
        {
            // A default DateTime means no upper date limit.
            return GetFirstDate(new DateTime());
        }

        private DateTime GetFirstDate(DateTime dt)
        {
            // Walks backwards to the latest non-cancelled first-fee code dated on or before dt,
            // within the basic-fee rows.
            for (int iDaily = _rows.Count - 1; iDaily >= 0; iDaily--)
            {
                DailyUnit du = _rows[iDaily];
                if (dt.Ticks == 0 || du.CureDate.Date <= dt.Date)
                {
                    for (int iCure = du.CureUnitList.Count - 1; iCure >= 0; iCure--)
                    {
                        CureUnit c = du.CureUnitList[iCure];
                        foreach (TreatmentRow tr in c.BasicFeeRow)
                        {
                            if (tr.IsCancellation) continue;
                            foreach (TreatmentUnit tu in tr.TreatmentUnitList)
                                if (GlobalMethod.IsFirstFeeItem(tu.CodeNumber))
                                {
                                    // The result is never earlier than FirstDate.
                                    if (FirstDate.Date > du.CureDate.Date)
                                        return FirstDate;
                                    return du.CureDate;
                                }
                        }
                    }
                }
            }
            // With no first-fee code found, the start date is used instead.
            return GetStartDate();
        }

        /// <summary>
        /// Returns the index of the latest row dated on or before dt that has a non-cancelled
        /// first-fee code. It returns 0 when there is none, which looks the same as a match at
        /// index 0.
        /// </summary>
        public int GetFirstDailyUnitIndex(DateTime dt)
        {
            for (int iDaily = _rows.Count - 1; iDaily >= 0; iDaily--)
            {
                DailyUnit du = _rows[iDaily];
                if (dt.Date >= du.CureDate.Date)
                {
                    for (int iCure = du.CureUnitList.Count - 1; iCure >= 0; iCure--)
                    {
                        CureUnit c = du.CureUnitList[iCure];
                        foreach (TreatmentRow tr in c.BasicFeeRow)
                        {
                            if (tr.IsCancellation) continue;
                            foreach (TreatmentUnit tu in tr.TreatmentUnitList)
                                if (GlobalMethod.IsFirstFeeItem(tu.CodeNumber))
                                    return iDaily;
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the first site's teeth from the latest row on or before dtTarget whose diagnosis
        /// has a non-cancelled treatment containing the code and has at least one site. It returns
        /// null when there is none.
        /// </summary>
        public ToothCollection GetTeeth(DateTime dtTarget, int iCodeNumber)
        {
            for (int iDaily = Rows.Count - 1; iDaily >= 0; iDaily--)
            {
                DailyUnit du = _rows[iDaily];
                if (dtTarget.Date >= du.CureDate.Date)
                {
                    for (int iCure = du.CureUnitList.Count - 1; iCure >= 0; iCure--)
                    {
                        CureUnit cu = du.CureUnitList[iCure];
                        foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                        {
                            foreach (TreatmentRow tr in di.TreatmentRow)
                                if (!tr.IsCancellation && tr.Contain(iCodeNumber) && di.Sites.Count > 0)
                                    return di.Sites[0].Teeth;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True when the same tooth, matched by type and jaw part, has a post or hemisection
        /// condition on any row strictly before dtTarget.
        /// </summary>
        public bool Hemisectioned(DateTime dtTarget, ToothSite ts)
        {
            foreach (DailyUnit du in Rows)
            {
                if (dtTarget.Date <= du.CureDate.Date) continue;
                foreach (CureUnit cu in du.CureUnitList)
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                        foreach (SiteUnit s in di.Sites)
                            foreach (ToothSite toother in s.Teeth)
                                if (toother.ToothType == ts.ToothType && toother.JawPart == ts.JawPart)
                                    if (toother.Condition == ToothCondition.BothPost ||
                                        toother.Condition == ToothCondition.Hemisection ||
                                        toother.Condition == ToothCondition.RightPost ||
                                        toother.Condition == ToothCondition.LeftPost)
                                        return true;
            }
            return false;
        }

        /// <summary>
        /// Walks backwards from dt to find when a denture covering the given teeth was set, and
        /// returns that day with no time part. A default DateTime means none was found.
        /// </summary>
        public DateTime GetDentureSetDate(DateTime dt, ToothCollection teeth, bool bA)
        {
            for (int iDaily = Rows.Count - 1; iDaily >= 0; iDaily--)
            {
                DailyUnit du = _rows[iDaily];
                if (dt.Date >= du.CureDate.Date)
                {
                    for (int iCure = du.CureUnitList.Count - 1; iCure >= 0; iCure--)
                    {
                        CureUnit cu = du.CureUnitList[iCure];
                        // Dentures in a cure unit are checked before its basic-fee rows, so a
                        // denture in the same unit as a first-fee item is still found.
                        foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                            foreach (TreatmentRow tr in di.TreatmentRow)
                                if (!tr.IsCancellation && GlobalMethod.IsDenture(tr) && di.Sites.Count > 0 && di.Sites[0].Teeth.Contain(teeth))
                                    return du.CureDate.Date;
                        // When bA is set, a first-fee item ends the search, so dentures from an
                        // earlier course are not returned.
                        foreach (TreatmentRow tr in cu.BasicFeeRow)
                            if (!tr.IsCancellation && GlobalMethod.IsFirstFeeItem(tr) && bA) return new DateTime();
                    }
                }
            }
            return new DateTime();
        }

        /// <summary>
        /// Returns one more than the highest tooth GroupID in the chart. It returns 1 when there
        /// are no teeth or no positive IDs.
        /// </summary>
        public int GetNewGroupID()
        {
            int id = 0;
            foreach (DailyUnit du in _rows)
                foreach (CureUnit cu in du.CureUnitList)
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                        foreach (SiteUnit su in di.Sites)
                            foreach (ToothSite ts in su.Teeth)
                                id = Math.Max(id, ts.GroupID);
            return id + 1;
        }
    }
}
