/*
 * Context-menu actions of the SmartPane workspace edit the chart in _karte at the current row
 * _iRowCur. A handler looks up the daily, cure, diagnosis or treatment unit for that row and
 * changes its row collections. The changes toggle cancellation, swap diseases, add or remove fee
 * items, add medicine, prescription and phone-fee rows, or clear medicine. Most handlers then call
 * SetDirty and/or raise DataChangedEvent and call Invalidate so the pane repaints. Many actions
 * first show a modal dialog and change nothing unless it returns OK or Yes. ApplyHandicapFee and
 * ApplyExtraFee act as toggles on a cure unit's basic-fee rows, and AddTwice and AddTelFee reuse
 * ApplyExtraFee with the pane's stored _eft.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Collections;
using Microsoft.VisualBasic;
using System.Diagnostics;

namespace GarreRen.AllaRa
{
    /// <summary>
    /// 診療録のワークスペース UserControl
    /// </summary>
    public partial class SmartPane : UserControl
    {
        /// <summary>
        /// Toggles the strike-through state, and the column decides the scope. On the Treatment
        /// column a single treatment row flips. On the Date column every row of the row's day flips
        /// as one group. Cancelling stamps Global.Now as CancellationDate, and restoring resets it
        /// to DateTime.MinValue.
        /// </summary>
        private void _tsmiDeleteDoubleLine_Click(object sender, EventArgs e)
        {
            if (this.CurrentColumn == SmartPaneColumnTypes.Treatment)
            {
                TreatmentRow tr = _karte.GetTreatmentRow(this._iRowCur);
                if (tr.IsCancellation == true)
                {
                    tr.IsCancellation = false;
                    tr.CancellationDate = DateTime.MinValue;
                }
                else
                {
                    tr.IsCancellation = true;
                    tr.CancellationDate = Global.Now;
                }
            }
            else if (this.CurrentColumn == SmartPaneColumnTypes.Date)
            {
                // The whole day is treated as one unit: if any row in any of its cure units is
                // already cancelled, every row of the day is restored; otherwise every row is
                // cancelled. For example, a day with three rows where one is struck out ends with
                // all three un-struck, not all three struck.
                DailyUnit du = _karte.GetDailyUnit(this._iRowCur);
                bool bCancel = false;
                if (du != null)
                {
                    foreach (CureUnit cUnit in du.CureUnitList)
                    {
                        if (HasCancellation(cUnit))
                        {
                            bCancel = true;
                            break;
                        }
                    }
                    // The update walks the same five row groups that HasCancellation tests (basic
                    // fee, objective, plan, medicine, and each diagnosis unit's treatment rows),
                    // so the decision and the change cover the same rows.
                    foreach (CureUnit cUnit in du.CureUnitList)
                    {
                        foreach (TreatmentRow tr in cUnit.BasicFeeRow)
                        {
                            if (bCancel)
                            {
                                tr.IsCancellation = false;
                                tr.CancellationDate = DateTime.MinValue;
                            }
                            else
                            {
                                tr.IsCancellation = true;
                                tr.CancellationDate = Global.Now;
                            }
                        }
                        foreach (TreatmentRow tr in cUnit.ObjectiveRow)
                        {
                            if (bCancel)
                            {
                                tr.IsCancellation = false;
                                tr.CancellationDate = DateTime.MinValue;
                            }
                            else
                            {
                                tr.IsCancellation = true;
                                tr.CancellationDate = Global.Now;
                            }
                        }
                        foreach (TreatmentRow tr in cUnit.PlanRow)
                        {
                            if (bCancel)
                            {
                                tr.IsCancellation = false;
                                tr.CancellationDate = DateTime.MinValue;
                            }
                            else
                            {
                                tr.IsCancellation = true;
                                tr.CancellationDate = Global.Now;
                            }
                        }
                        foreach (TreatmentRow tr in cUnit.MedicineRow)
                        {
                            if (bCancel)
                            {
                                tr.IsCancellation = false;
                                tr.CancellationDate = DateTime.MinValue;
                            }
                            else
                            {
                                tr.IsCancellation = true;
                                tr.CancellationDate = Global.Now;
                            }
                        }
                        foreach (DiagnosisUnit dUnit in cUnit.DiagnosisUnitList)
                        {
                            foreach (TreatmentRow tr in dUnit.TreatmentRow)
                            {
                                if (bCancel)
                                {
                                    tr.IsCancellation = false;
                                    tr.CancellationDate = DateTime.MinValue;
                                }
                                else
                                {
                                    tr.IsCancellation = true;
                                    tr.CancellationDate = Global.Now;
                                }
                            }
                        }
                    }
                }
            }
            // These two calls run for every column, including when neither branch matched and
            // nothing was changed.
            this.SetDirty();
            this.Invalidate();
        }

        /// <summary>
        /// 取消し線の付いた行があるかどうか
        /// </summary>
        private static bool HasCancellation(CureUnit cUnit)
        {
            // Returns true at the first cancelled row found and false only after all groups are
            // checked. The groups are scanned in a different order from the update loop, which
            // does not change the result. A cure unit whose groups are all empty gives false.
            foreach (TreatmentRow tr in cUnit.BasicFeeRow)
            {
                if (tr.IsCancellation == true)
                {
                    return true;
                }
            }
            foreach (TreatmentRow tr in cUnit.ObjectiveRow)
            {
                if (tr.IsCancellation == true)
                {
                    return true;
                }
            }
            foreach (TreatmentRow tr in cUnit.MedicineRow)
            {
                if (tr.IsCancellation == true)
                {
                    return true;
                }
            }
            foreach (TreatmentRow tr in cUnit.PlanRow)
            {
                if (tr.IsCancellation == true)
                {
                    return true;
                }
            }
            foreach (DiagnosisUnit dUnit in cUnit.DiagnosisUnitList)
            {
                foreach (TreatmentRow tr in dUnit.TreatmentRow)
                {
                    if (tr.IsCancellation == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void _tsmiAddFollowDisease_Click(object sender, EventArgs e)
        {
            // Shows the follow-disease selector, filled from the master's FollowCompanion list,
            // with the given string as its title.
            ShowFollowDiseaseSelector(MasterBase.Master.FollowCompanion, "併記病名の選択");
        }

        /// <summary>
        /// Works only when the current row has a diagnosis unit with at least one site. Compact is
        /// called on each site whose disease list holds more than one entry, together with the
        /// unit's treatment rows. It is also called on the site list when there are several sites.
        /// </summary>
        private void _tsmiDeleteSecondlyDisease_Click(object sender, EventArgs e)
        {
            DiagnosisUnit du = _karte.GetDiagnosisUnit(this._iRowCur);
            if (du != null && du.Sites.Count > 0)
            {
                bool bDelete = false;
                foreach (SiteUnit st in du.Sites)
                {
                    if (st.DiseaseUnitList.Count > 1)
                    {
                        st.DiseaseUnitList.Compact();
                        du.TreatmentRow.Compact();
                        bDelete = true;
                    }
                }
                if (du.Sites.Count > 1)
                {
                    du.Sites.Compact(true);
                    bDelete = true;
                }
                // The repaint and DataChangedEvent happen only if some Compact call was made; this
                // handler does not call SetDirty.
                if (bDelete)
                {
                    Invalidate();
                    if (DataChangedEvent != null)
                    {
                        DataChangedEvent(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the named disease group in the master and returns its base names. The matching
        /// codes come back through rgi, and both arrays have the group's length, so index i in one
        /// corresponds to index i in the other. An empty group yields two empty arrays.
        /// </summary>
        private string[] GetPGroupDisease(string strGroup, out int[] rgi)
        {
            DiseaseGroup dg = MasterBase.Master.DiseaseGroup.GetDiseaseGroup(strGroup);
            string[] rgsDisease = new string[dg.List.Count];
            rgi = new int[dg.List.Count];
            for (int iItem = 0; iItem < dg.List.Count; iItem++)
            {
                rgi[iItem] = (int)dg.List[iItem];
                rgsDisease[iItem] = MasterBase.Master.GetBaseName(rgi[iItem]);
            }
            return rgsDisease;
        }

        /// <summary>
        /// Replaces the disease on the first site of the current diagnosis unit with one the user
        /// picks. The candidates come from group "P" when the current code passes IsP, from group
        /// "G" when it passes IsG, and otherwise from the activity pack named by RealActivityName.
        /// Nothing happens when that pack is not found, even for P or G codes.
        /// </summary>
        private void _tsmiChangeDisease_Click(object sender, EventArgs e)
        {
            DiagnosisUnit du = _karte.GetDiagnosisUnit(this._iRowCur);
            if (du != null && du.Sites.Count > 0)
            {
                SiteUnit st = du.Sites[0];
                if (st.DiseaseUnitList.Count > 0)
                {
                    DiseaseUnit d = st.DiseaseUnitList[0];
                    // The activity master is chosen by the row's date, so the same activity name
                    // can give a different pack on different days.
                    DateTime dt = _karte.GetDate(this._iRowCur);
                    ActivityPack ap = MasterBase.GetActivityMaster(dt).GetActivityPack(du.RealActivityName);
                    if (ap != null)
                    {
                        // ari and s are filled in parallel in every branch, so a selected index
                        // into the name list also indexes the code.
                        int[] ari = null;
                        string[] s;
                        if (GlobalMethod.IsP(d.CodeNumber))
                        {
                            s = GetPGroupDisease("P", out ari);
                        }
                        else if (GlobalMethod.IsG(d.CodeNumber))
                        {
                            s = GetPGroupDisease("G", out ari);
                        }
                        else
                        {
                            ArrayList rgiDisease = ap.GetDiseaseList();
                            ari = new int[rgiDisease.Count];
                            s = new string[rgiDisease.Count];
                            for (int it = 0; it < rgiDisease.Count; it++)
                            {
                                ari[it] = (int)rgiDisease[it];
                                s[it] = MasterBase.Master.GetBaseName((int)rgiDisease[it]);
                            }
                        }
                        // The dialog starts with the current disease and site appendix texts, so
                        // the user edits them together with the disease choice.
                        DiseaseSelectorForm form = new DiseaseSelectorForm(s);
                        form.DiseaseAppendix = d.Appendix;
                        form.RegionAppendix = st.Appendix;
                        if (DialogResult.OK == form.ShowDialog())
                        {
                            // OK with a negative SelectedIndex means no item was chosen, and
                            // nothing is changed.
                            if (0 <= form.SelectedIndex)
                            {
                                // A fresh DiseaseUnit is built from the selected code. The site's
                                // list is cleared and then holds only this disease, so any other
                                // diseases on that site are dropped. The site appendix is
                                // overwritten from the dialog.
                                int ic = ari[form.SelectedIndex];
                                d = new GarreRen.AllaRa.DiseaseUnit();
                                d.CodeNumber = ic;
                                d.Text = MasterBase.Master.GetBaseName(ic);
                                d.Appendix = form.DiseaseAppendix;
                                st.Appendix = form.RegionAppendix;
                                st.DiseaseUnitList.Clear();
                                st.DiseaseUnitList.Add(d);
                                if (DataChangedEvent != null)
                                {
                                    DataChangedEvent(this, null);
                                }
                                this.Invalidate();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggles all treatment rows of the current diagnosis unit as a group by the same rule as
        /// the day toggle. If any row is cancelled, all are restored; if none is, all are
        /// cancelled. With no diagnosis unit at the row, nothing is done and the pane is not marked
        /// dirty.
        /// </summary>
        private void _tsmiDeleteTreatment_Click(object sender, EventArgs e)
        {
            DiagnosisUnit du = _karte.GetDiagnosisUnit(this._iRowCur);
            bool bCancel = false;
            if (du != null)
            {
                foreach (TreatmentRow tr in du.TreatmentRow)
                {
                    if (tr.IsCancellation == true)
                    {
                        bCancel = true;
                        break;
                    }
                }
                foreach (TreatmentRow tr in du.TreatmentRow)
                {
                    if (bCancel)
                    {
                        tr.IsCancellation = false;
                        tr.CancellationDate = DateTime.MinValue;
                    }
                    else
                    {
                        tr.IsCancellation = true;
                        tr.CancellationDate = Global.Now;
                    }
                }
                this.SetDirty();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Picks the editor for the current cell's treatment row from what the row contains, and
        /// the first matching test wins. A row containing code 706 opens the jaw examine form.
        /// Removal and cut treatments open the teeth comment form. Date-comment treatments needing
        /// a denture set date open the date comment form, and anything else opens the general
        /// comment form.
        /// </summary>
        private void _tsmiEditComment_Click(object sender, EventArgs e)
        {
            Cell cellCur = this.GetCurrentCell();
            if (0 <= cellCur.Row)
            {
                TreatmentRow tr = _karte.GetTreatmentRow(cellCur.Row);
                if (tr != null)
                {
                    DateTime date = _karte.GetDate(cellCur.Row);
                    DiagnosisUnit du = _karte.GetDiagnosisUnit(cellCur.Row);
                    if (tr.Contain(706))
                    {
                        ShowJawExamineForm(tr, date);
                    }
                    else if (GlobalMethod.IsRemove(tr))
                    {
                        // The teeth shown start as a copy of the last site's teeth, or an empty
                        // collection when the diagnosis unit has no sites.
                        ToothCollection tc;
                        if (du.Sites.Count > 0)
                        {
                            tc = new ToothCollection(du.Sites[du.Sites.Count - 1].Teeth);
                        }
                        else
                        {
                            tc = new ToothCollection();
                        }
                        string sComment = "";
                        // Finds, among the unit's sites, a disease code from the master group
                        // named by the given string, and passes it on as the form's initial
                        // disease.
                        int iDiseaseCodeNumber = du.Sites.GetDiseaseCodeNumber(MasterBase.Master.DiseaseGroup.GetDiseaseCodeNumbers("不適合"));
                        ShowTeethCommentForm(iDiseaseCodeNumber, sComment, tc, tr, false);
                    }
                    else if (GlobalMethod.IsCut(tr))
                    {
                        ToothCollection tc;
                        if (du.Sites.Count > 0)
                        {
                            tc = new ToothCollection(du.Sites[du.Sites.Count - 1].Teeth);
                        }
                        else
                        {
                            tc = new ToothCollection();
                        }
                        // The cut branch passes 0 as the disease code and true as the last
                        // argument, where the removal branch passes false.
                        ShowTeethCommentForm(0, "", tc, tr, true);
                    }
                    else if (GlobalMethod.IsDateCommentTreatment(tr) && du.Sites.Count > 0 && _karte.NeedDentureSetDate(date, du.Sites[0].Teeth))
                    {
                        // Runs only when the row has at least one treatment unit, because the
                        // first unit's code is handed to the date comment form.
                        if (0 < tr.TreatmentUnitList.Count)
                        {
                            int iPeriodMonth = -2;
                            // The search date is the row date moved back two months;
                            // FindLastDate's result for that date is what the form receives as its
                            // reference date.
                            DateTime date2 = _karte.FindLastDate(date.AddMonths(iPeriodMonth));
                            tr.Comment.Text = GlobalMethod.ShowDateCommentForm(this._karte, tr.TreatmentUnitList[0].CodeNumber, tr.Comment.Text, date2, true);
                            // PrintSummary follows the returned text, so clearing the comment also
                            // turns summary printing off.
                            tr.Comment.PrintSummary = (0 < tr.Comment.Text.Length);
                        }
                    }
                    else
                    {
                        // Edits the row's existing comment fields in place. The diagnosis unit's
                        // sites are passed when there is one and null otherwise.
                        this.ShowCommentForm(tr, "", tr.Comment.TextType, tr.Comment.Text, tr.Comment.ID, tr.Comment.Sites, tr.Comment.PrintSummary, true, du != null ? du.Sites : null, null);
                    }
                }
            }
        }

        private void _tsmiEditIS_Click(object sender, EventArgs e)
        {
            // Works only when the clinic setting allows gas and a row is selected.
            if (Global.Setting.Clinic.AllowGas && this._iRowCur >= 0)
            {
                DateTime dt = _karte.GetDate(this._iRowCur);
                // Starts from a new LaughingGas built from the master defaults. If a gas treatment
                // row at this row already carries LaughingGas ExtraData, the first such object is
                // edited instead.
                LaughingGas lg = new LaughingGas(MasterBase.Master.LaughingGas);
                TreatmentRowCollection trc = _karte.GetTreatmentRows(this._iRowCur, typeof(LaughingGas));
                if (trc != null)
                {
                    foreach (TreatmentRow tr in trc)
                    {
                        if (tr.ExtraData != null && tr.ExtraData is LaughingGas)
                        {
                            lg = (LaughingGas)tr.ExtraData;
                            break;
                        }
                    }
                }
                EditLaughingGasForm form = new EditLaughingGasForm(lg);
                if (DialogResult.OK == form.ShowDialog())
                {
                    // On OK, the existing gas rows are deleted first and the cursor moves to the
                    // index DeleteTreatmentRows returns. SetGasData then adds the edited data at
                    // the pane's current date, so the day does not end up with duplicate gas rows.
                    if (trc != null && trc.Count > 0)
                    {
                        this.SetCurrentRow(_karte.DeleteTreatmentRows(this._iRowCur, typeof(LaughingGas)));
                    }
                    this.SetGasData(lg, this.GetDate());
                    this.SetDirty();
                }
            }
        }

        private void _tsmiEditMedicine_Click(object sender, EventArgs e)
        {
            // Opens the in-house dose editor rather than the out-of-hospital prescription editor.
            EditMedicine(false);
        }

        /// <summary>
        /// 院内投薬もしくは院外処方せんを編集する
        /// </summary>
        /// <param name="bPrescription">trueのとき院外処方せん、falseのとき院内投薬</param>
        public void EditMedicine(bool bPrescription)
        {
            CureUnit cu;
            // The row must lie between 1 and the row count inclusive. A row equal to the count is
            // the line past the last row and is mapped to the last row. For example, with 10 rows
            // and the cursor on 10, row 9 is used.
            if (this._karte != null && 1 <= this._iRowCur && this._iRowCur <= this._karte.GetRowCount())
            {
                int i = this._iRowCur;
                if (this._iRowCur == this._karte.GetRowCount())
                {
                    i--;
                }
                cu = this._karte.GetCureUnit(i);
                if (cu != null)
                {
                    DateTime dateCurrent = this._karte.GetDate(i);
                    MedicineClassify mcy = MedicineClassify.Internal;
                    bool bHospital = true;

                    // The selector is always opened with the Internal classification and the
                    // hospital flag set. Only bPrescription varies, and it also chooses which
                    // existing medicine type (Prescription or Dose) is pre-checked.
                    MedicineSelector med = new MedicineSelector(mcy, bHospital, bPrescription, dateCurrent, this._karte);
                    MedicineRecordBaseCollection rec = this._karte.GetMedicineCollection(i, bPrescription ? MedicineType.Prescription : MedicineType.Dose);
                    med.SetCheckedItems(rec);
                    DailyUnit du = _karte.GetDailyUnit(i);
                    Profile pf = this._karte.Profiles.GetProfile(dateCurrent);
                    string sInsuranceNumber = pf.GetProfileItemString("InsuranceNumber");
                    string sPublicNumber = pf.GetProfileItemString("PublicNumber");
                    bool bMedInfo = false, bOlder = false;
                    // For doses, bMedInfo and bOlder come from the day's existing medicine rows
                    // when there are any. Otherwise medicine info is offered when GetMedicineInfo
                    // for the date returns false. The older-patient variant is also offered when
                    // the profile age is 75 or more, or when the insurance number passes
                    // IsOldManInsurance.
                    if (!bPrescription)
                    {
                        if (du.HasMedicineRow())
                        {
                            _karte.GetMedicineInfo(du, out bMedInfo, out bOlder);
                        }
                        else
                        {
                            bMedInfo = !_karte.GetMedicineInfo(dateCurrent);
                            // Example: with bMedInfo true and age 80, bOlder is true; with
                            // bMedInfo false, bOlder stays false whatever the age.
                            bOlder = bMedInfo && (pf.GetAge(dateCurrent) >= 75 || GlobalMethod.IsOldManInsurance(sInsuranceNumber));
                        }
                    }
                    else if (Global.IsAfterChange(dateCurrent))
                    {
                        // For prescriptions on or after the date Global.IsAfterChange tests
                        // against, the common-name flag starts from whether the day already
                        // contains treatment 214.
                        med.CommonName = du.ContainTreatment(214);
                    }

                    med.MedicineInfo = bMedInfo;
                    med.OlderMedicineInfo = bOlder;
                    // When the master has no medicine rows for the date, the dialog is skipped by
                    // short-circuit and the code continues as if OK, using whatever
                    // GetCheckedItems returns. The medicine master is saved in both cases.
                    if (0 == MasterBase.Master.MedicineMaster.GetMedicineRow(dateCurrent, true).Count || DialogResult.OK == med.ShowDialog())
                    {
                        MasterBase.Master.MedicineMaster.SaveMedicine();
                        MedicineRecordBaseCollection res = med.GetCheckedItems();
                        // A prescription is applied even with an empty selection; a dose is
                        // applied only when at least one item is checked.
                        if (bPrescription || res.Count > 0)
                        {
                            // dateCurrent is replaced here by the pane's GetDate, so the rows
                            // below are dated by the pane rather than by the row date used for the
                            // checks above.
                            dateCurrent = this.GetDate();
                            // With IgnorePrescribeFee on a dose, the items go through
                            // SetMedicineData and no medicine-info row is added. Otherwise
                            // SetInternalMedicineData is used.
                            if (med.IgnorePrescribeFee && !bPrescription)
                            {
                                this.SetMedicineData(res, med.GetMedicineClassify(), false, dateCurrent, true, null);
                            }
                            else
                            {
                                this.SetInternalMedicineData(res, dateCurrent, i, bPrescription, med.CommonName);
                                if (med.MedicineInfo)
                                {
                                    // The medicine-info row is an isolated Dose row with code 222,
                                    // using the profile's additional type. Code 254 is added when
                                    // the older variant was chosen, and the row is appended to the
                                    // cure unit's medicine rows.
                                    TreatmentRow tr = new TreatmentRow();
                                    TreatmentUnit tu = this.NewTreatmentUnit(222, 1, this._karte.Profiles.GetAdditionalType(dateCurrent), dateCurrent);
                                    tr.TreatmentUnitList.Add(tu);
                                    tr.IsIsolated = true;
                                    tr.MedicineType = MedicineType.Dose;
                                    if (med.OlderMedicineInfo)
                                    {
                                        tu = this.NewTreatmentUnit(254, 1, AdditionalType.None, dateCurrent);
                                        tr.TreatmentUnitList.Add(tu);
                                    }
                                    cu.MedicineRow.Add(tr);
                                }
                                // Moves the cursor to the cure unit's medicine row so the new
                                // entry is current.
                                this.SetCurrentRow(this._karte.GetMedicineRowIndex(cu));
                            }
                            this.Invalidate();
                            this.SetCurrentColumn(SmartPaneColumnTypes.Treatment);
                            this.SetDirty();
                        }
                    }
                }
            }
        }

        private void _tsmiHandicap_Click(object sender, EventArgs e)
        {
            // FeeType.None makes ApplyHandicapFee show its dialog, and false selects the ordinary
            // (not special) handicap codes.
            this.ApplyHandicapFee(FeeType.None, false);
        }

        /// <summary>
        /// 障害者請求に関する項目を適用する
        /// </summary>
        /// <param name="ft">料金区分。FeeType.None のときダイアログを表示</param>
        /// <param name="bSpecial">特別診療料区分</param>
        private void ApplyHandicapFee(FeeType ft, bool bSpecial)
        {
            // Works as a toggle on the current cure unit's basic-fee rows. If a scanned row
            // already holds a handicap unit (a special one when bSpecial is set), that unit is
            // removed and the Handicapped flag cleared. Otherwise a handicap unit is added to the
            // first row holding a fee item. The removal path repaints but does not call SetDirty.
            CureUnit cu = _karte.GetCureUnit(this._iRowCur);
            if (cu != null)
            {
                TreatmentRow tr = null;
                TreatmentUnit tu = null;
                int iCodeNumber = 0;
                foreach (TreatmentRow trCur in cu.BasicFeeRow)
                {
                    foreach (TreatmentUnit tuCur in trCur.TreatmentUnitList)
                    {
                        bool bResult = false;
                        if (bSpecial)
                        {
                            bResult = GlobalMethod.IsSpecialHandicapFee(tuCur.CodeNumber);
                        }
                        else
                        {
                            bResult = GlobalMethod.IsHandicapFee(tuCur.CodeNumber);
                        }
                        if (bResult)
                        {
                            // The method returns straight after this removal, so the loop over
                            // this list does not resume.
                            trCur.TreatmentUnitList.Remove(tuCur);
                            if ((cu.FeeType & FeeType.Handicapped) == FeeType.Handicapped)
                            {
                                cu.FeeType &= (~FeeType.Handicapped);
                            }
                            this.Invalidate();
                            return;
                        }
                    }
                    foreach (TreatmentUnit tuCur in trCur.TreatmentUnitList)
                    {
                        if (GlobalMethod.IsFeeItem(tuCur.CodeNumber))
                        {
                            tr = trCur;
                            iCodeNumber = tuCur.CodeNumber;
                            break;
                        }
                    }
                    // Scanning stops at the first basic-fee row that holds a fee item, so handicap
                    // units in later rows are neither found nor removed.
                    if (0 < iCodeNumber)
                    {
                        break;
                    }
                }
                if (0 < iCodeNumber)
                {
                    if (tr != null)
                    {
                        // Whether the fee item is a first-visit item and whether the cure unit is
                        // a house call choose the code through GetHandicapCodeNumber. The special
                        // path always uses 23.
                        bool bFirst = GlobalMethod.IsFirstFeeItem(iCodeNumber);
                        bool bHouse = (cu.FeeType & FeeType.HouseCall) == FeeType.HouseCall;
                        HandicapFeeForm hff = new HandicapFeeForm();
                        // The dialog is shown only when ft is None. With an explicit fee type the
                        // short-circuit skips it and the unit is added directly.
                        if (FeeType.None != ft || System.Windows.Forms.DialogResult.OK == hff.ShowDialog())
                        {
                            int iHandicap = 23;
                            if (!bSpecial)
                            {
                                iHandicap = GlobalMethod.GetHandicapCodeNumber(bFirst, bHouse);
                            }
                            tu = this.NewTreatmentUnit(iHandicap, 1, AdditionalType.None, this._karte.GetDate(this._iRowCur));
                            tr.TreatmentUnitList.Add(tu);
                            // Handicapped is set when the dialog's AllowAll is on or ft is
                            // HandicapAll; AllowAll is read from the form even when it was not
                            // shown.
                            if (hff.AllowAll || ft == FeeType.HandicapAll)
                            {
                                cu.FeeType |= FeeType.Handicapped;
                            }
                            this.Invalidate();
                            this.SetDirty();
                        }
                    }
                }
            }
        }

        private void _tsmiHouseCall_Click(object sender, EventArgs e)
        {
            // Flips the HouseCall bit of the current cure unit's FeeType and leaves its other bits
            // unchanged.
            CureUnit cu = _karte.GetCureUnit(this._iRowCur);
            if (cu != null)
            {
                if ((cu.FeeType & FeeType.HouseCall) == FeeType.HouseCall)
                {
                    cu.FeeType &= (~FeeType.HouseCall);
                }
                else
                {
                    cu.FeeType |= FeeType.HouseCall;
                }
                this.Invalidate();
                this.SetDirty();
            }
        }

        private void _tsmiExtra_Click(object sender, EventArgs e)
        {
            // ExtraFeeType.None makes ApplyExtraFee ask for the type in a dialog.
            this.ApplyExtraFee(ExtraFeeType.None);
        }

        /// <summary>
        /// 時間外
        /// </summary>
        /// <param name="eft">0のときダイアログを表示</param>
        private void ApplyExtraFee(ExtraFeeType eft)
        {
            // Toggles the off-hours fee on the current cure unit in three steps. An extra-fee unit
            // found in the scanned basic-fee rows is removed and the marker rows cleared. Failing
            // that, a non-empty ExtraFeeRow alone is cleared. Otherwise the fee is added, and the
            // removal steps return without calling SetDirty.
            CureUnit cu = _karte.GetCureUnit(this._iRowCur);
            if (cu != null)
            {
                TreatmentRow tr = null;
                TreatmentUnit tu = null;
                int iCodeNumber = 0;
                foreach (TreatmentRow trCur in cu.BasicFeeRow)
                {
                    // An index loop is used so that the infant replacement can be inserted back at
                    // the same position i.
                    for (int i = 0; i < trCur.TreatmentUnitList.Count; i++)
                    {
                        TreatmentUnit tuCur = trCur.TreatmentUnitList[i];
                        if (GlobalMethod.IsExtraFee(tuCur.CodeNumber))
                        {
                            trCur.TreatmentUnitList.Remove(tuCur);
                            if (GlobalMethod.IsInfantExtraFee(tuCur.CodeNumber))
                            {
                                // An infant extra fee is turned back into the plain infant unit: 5
                                // when IsFirstInfantExtraFee holds for it, 55 otherwise. Inserting
                                // at i keeps the unit's place in the row.
                                int iInfantCode = GlobalMethod.IsFirstInfantExtraFee(tuCur.CodeNumber) ? 5 : 55;
                                tu = this.NewTreatmentUnit(iInfantCode, 1, AdditionalType.None, this._karte.GetDate(this._iRowCur));
                                trCur.TreatmentUnitList.Insert(i, tu);
                            }
                            cu.ExtraFeeRow.Clear();
                            this.Invalidate();
                            return;
                        }
                    }

                    foreach (TreatmentUnit tuCur in trCur.TreatmentUnitList)
                    {
                        if (GlobalMethod.IsFeeItem(tuCur.CodeNumber))
                        {
                            tr = trCur;
                            iCodeNumber = tuCur.CodeNumber;
                            break;
                        }
                    }
                    if (0 < iCodeNumber)
                    {
                        break;
                    }
                }

                // For house calls no code unit is added below, only the marker row, so this branch
                // is how such an extra fee is removed.
                if (0 < cu.ExtraFeeRow.Count)
                {
                    cu.ExtraFeeRow.Clear();
                    this.Invalidate();
                    return;
                }
                if (0 < iCodeNumber)
                {
                    if (tr != null)
                    {
                        ExtraFeeForm ef = new ExtraFeeForm();
                        // The dialog is shown only when no type was passed in; its chosen type
                        // then replaces eft.
                        if (ExtraFeeType.None != eft || DialogResult.OK == ef.ShowDialog())
                        {
                            if (ExtraFeeType.None == eft)
                            {
                                eft = ef.ExtraFeeType;
                            }
                            // The fee code unit is added only when the cure unit is not a house
                            // call, but the marker row below is added in both cases.
                            if ((cu.FeeType & FeeType.HouseCall) != FeeType.HouseCall)
                            {
                                DateTime date = this._karte.GetDate(this._iRowCur);
                                AdditionalType adt = AdditionalType.None;
                                int iDel = -1;
                                // If the row holds the plain infant unit 5 or 55, the infant
                                // variant of the extra code replaces it at its index. Otherwise
                                // the extra code is appended with AdditionalType.None. For
                                // example, a row [fee item, 55] becomes [fee item, infant extra
                                // code].
                                for (int i = 0; i < tr.TreatmentUnitList.Count; i++)
                                {
                                    TreatmentUnit tuCur = tr.TreatmentUnitList[i];
                                    if (tuCur.CodeNumber == 5 || tuCur.CodeNumber == 55)
                                    {
                                        iDel = i;
                                        adt = AdditionalType.Infant;
                                        break;
                                    }
                                }
                                tu = this.NewTreatmentUnit(GlobalMethod.GetExtraCodeNumber(eft, GlobalMethod.IsFirstFeeItem(iCodeNumber), adt == AdditionalType.Infant), 1, adt, date);
                                if (0 <= iDel)
                                {
                                    tr.TreatmentUnitList.RemoveAt(iDel);
                                    tr.TreatmentUnitList.Insert(iDel, tu);
                                }
                                else
                                {
                                    tr.TreatmentUnitList.Add(tu);
                                }
                            }
                            // The marker row carries the ExtraFeeType as ExtraData. A non-empty
                            // ExtraFeeRow is what the next call detects to remove the fee.
                            TreatmentRow tr2 = new TreatmentRow();
                            tr2.ExtraData = eft;
                            cu.ExtraFeeRow.Add(tr2);
                            this.Invalidate();
                            this.SetDirty();
                        }
                    }
                }
            }
        }

        private void _tsmiAddTwice_Click(object sender, EventArgs e)
        {
            // Adds a further visit to the current day.
            this.AddTwice();
        }

        /// <summary>
        /// 再診の _tr / Tel やその他項目を付加する。
        /// </summary>
        public void AddTwice()
        {
            // Appends a new cure unit to the current day. If the user answers Yes, code 77 is set
            // through SetFeeItem as a basic-fee item, with the infant flag when the age on the row
            // date is under 6. If No, a 4702 unit is used. A new diagnosis unit then receives an
            // isolated row with 4230 (Yes) or 4232 (No).
            TreatmentRow tr;
            TreatmentUnit tu;
            DiagnosisUnit du = null;
            CureUnit cu1 = null;
            DailyUnit di = this._karte.GetDailyUnit(this._iRowCur);
            int iRow = this._iRowCur;
            // When the cursor is on the line past the last row there is no daily unit there, so
            // the previous row's day is used.
            if (di == null && 0 < this._iRowCur && this._iRowCur == this._karte.GetRowCount())
            {
                iRow = _iRowCur - 1;
                di = this._karte.GetDailyUnit(iRow);
            }
            if (di != null)
            {
                cu1 = new GarreRen.AllaRa.CureUnit();
                tr = new TreatmentRow();
                bool bRe = true;
                if (DialogResult.Yes == System.Windows.Forms.MessageBox.Show("2回目の再診料を算定しますか？", Global.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
                {
                    bool bInfant = this._karte.Profiles.GetAge(this._karte.GetDate(iRow)) < 6;
                    tu = new TreatmentUnit();
                    SetFeeItem(tr, tu, 77, bInfant, true, di.CureDate);
                }
                else
                {
                    tu = this.NewTreatmentUnit(4702, 1, AdditionalType.None, di.CureDate);
                    bRe = false;
                }
                tr.TreatmentUnitList.Add(tu);
                cu1.BasicFeeRow.Add(tr);
                di.CureUnitList.Add(cu1);

                du = new GarreRen.AllaRa.DiagnosisUnit();
                tr = new TreatmentRow();
                tu = this.NewTreatmentUnit(bRe ? 4230 : 4232, 1, AdditionalType.None, di.CureDate);
                tr.TreatmentUnitList.Add(tu);
                tr.IsIsolated = true;
                du.TreatmentRow.Add(tr);
                _karte.AddDiagnosisUnit(cu1, du);

                // The cursor moves to the row just after the day's rows; this is skipped when
                // GetStartRow gives a negative value.
                int iRow2 = this._karte.GetStartRow(iRow);
                if (0 <= iRow2)
                {
                    this.SetCurrentRow(iRow2 + di.GetRowCount());
                }
                // A stored extra fee type from the pane is applied again through ApplyExtraFee at
                // the new current row.
                if (ExtraFeeType.None != this._eft)
                {
                    this.ApplyExtraFee(_eft);
                }
                this.SetDirty();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Adds a phone-consultation entry for the given date. If no day exists for it,
        /// AddDailyUnit creates one with FeeBehavior.Tel and its last cure unit is used. Otherwise
        /// a new cure unit is appended with code 76 set through SetFeeItem. In both cases an
        /// isolated 4231 row is placed in a new diagnosis unit.
        /// </summary>
        public void AddTelFee(DateTime dt)
        {
            TreatmentUnit tu;
            DiagnosisUnit du = new GarreRen.AllaRa.DiagnosisUnit();
            CureUnit cu1 = null;
            DailyUnit di = this._karte.GetDailyUnit(dt);
            bool bNew = di == null;
            if (di == null)
            {
                di = this.AddDailyUnit(dt, FeeBehavior.Tel, 0);
                cu1 = di.CureUnitList[di.CureUnitList.Count - 1];
            }
            else
            {
                cu1 = new GarreRen.AllaRa.CureUnit();
                TreatmentRow tr = new TreatmentRow();
                tu = new GarreRen.AllaRa.TreatmentUnit();
                tr.TreatmentUnitList.Add(tu);
                cu1.BasicFeeRow.Add(tr);
                di.CureUnitList.Add(cu1);
                this.SetFeeItem(tr, tu, 76, false, true, di.CureDate);
            }
            cu1.DiagnosisUnitList.Add(du);

            tu = this.NewTreatmentUnit(4231, 1, AdditionalType.None, di.CureDate);
            TreatmentRow tr2 = new TreatmentRow();
            tr2.TreatmentUnitList.Add(tu);
            tr2.IsIsolated = true;
            du.TreatmentRow.Add(tr2);
            _karte.AddDiagnosisUnit(cu1, du);

            int iRow = this._karte.GetStartRow(this._iRowCur);
            if (0 <= iRow)
            {
                this.SetCurrentRow(iRow + di.GetRowCount());
            }
            // The stored extra fee type is applied only when the day already existed; a day newly
            // created by AddDailyUnit is left as created.
            if (!bNew && ExtraFeeType.None != this._eft)
            {
                this.ApplyExtraFee(_eft);
            }
            this.SetDirty();
            this.Invalidate();
        }

        private void _tsmiFindTreatment_Click(object sender, EventArgs e)
        {
            // Works only on rows after the first and only when activities are ignored or the pane
            // is in direct mode.
            if (0 < this._iRowCur)
            {
                if (Global.Setting.IgnoreActivity || this._bInDirectMode)
                {
                    DateTime dt = this._karte.GetDate(this._iRowCur);
                    // A zero-tick date from the row is replaced by Global.Now, so the treatment
                    // list is opened for the current time.
                    if (0 == dt.Ticks)
                    {
                        dt = Global.Now;
                    }
                    TreatmentViewForm form = new TreatmentViewForm(dt, false, false);
                    if (DialogResult.OK == form.ShowDialog())
                    {
                        TreatmentItem ti = form.SelectedTreatmentItem;
                        ActivityPack ap = null;
                        Activity am = null;
                        DiagnosisUnit du = this._karte.GetDiagnosisUnit(this._iRowCur);
                        if (du != null)
                        {
                            bool bRegular = true;
                            // An empty activity name leaves bRegular true. Otherwise
                            // GetTreatmentCandidateStat checks the picked item against the row's
                            // activity pack, and a false result marks the candidate as irregular
                            // through the second constructor argument.
                            if ("" != du.ActivityName)
                            {
                                am = MasterBase.GetActivityMaster(this._karte.GetDate(this._iRowCur));
                                ap = am.GetActivityPack(du.ActivityName);
                                bRegular = this.GetTreatmentCandidateStat(ap, am, du, ti);
                            }
                            if (Global.Setting.IgnoreActivity || this._bInDirectMode || bRegular)
                            {
                                this.SetCandidateTreatmentItem(new CandidateTreatmentItem(ti, !bRegular));
                            }
                            this.Focus();
                            this.Invalidate();
                        }
                    }
                }
            }
        }

        private void _tsmiDelete_Click(object sender, EventArgs e)
        {
            this.DeleteTreatment();
        }

        private void _tsmiAddFirstFee_Click(object sender, EventArgs e)
        {
            // Adds a first-visit day for today and moves the cursor to the line past the last row
            // before DownArrow. It raises DataChangedEvent but does not call SetDirty.
            this.AddDailyUnit(Global.Today, FeeBehavior.FirstTime, 0);
            this.SetCurrentRow(this._karte.GetRowCount());
            this.DownArrow();
            if (DataChangedEvent != null)
            {
                this.DataChangedEvent(this, null);
            }
            this.Invalidate();
        }

        private void _tsmiFirstFee_Click(object sender, EventArgs e)
        {
            // Asks for the date first. A Yes to the second question starts the day as a dental
            // inspection instead of a first visit, and the cursor is not moved.
            DateTime dtCur = this.QueryDate();
            FeeBehavior fb = FeeBehavior.FirstTime;
            if (DialogResult.Yes == System.Windows.Forms.MessageBox.Show("検診から診察を開始しますか？", Global.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
            {
                fb = FeeBehavior.DentalInspection;
            }
            this.AddDailyUnit(dtCur, fb, 0);
            this.Invalidate();
            this.SetDirty();
            if (DataChangedEvent != null)
            {
                this.DataChangedEvent(this, null);
            }
        }

        /// <summary>
        /// Adds a day of the given behavior at the given date and moves the cursor like the
        /// first-fee menu item. It marks the pane dirty and does not raise DataChangedEvent.
        /// </summary>
        public void AddFee(DateTime dtCur, FeeBehavior fb)
        {
            this.AddDailyUnit(dtCur, fb, 0);
            this.SetCurrentRow(this._karte.GetRowCount());
            this.DownArrow();
            this.SetDirty();
            this.Invalidate();
        }

        private void _tsmiInsertComment_Click(object sender, EventArgs e)
        {
            // An empty isolated row is inserted at the cursor and its comment form opened. When
            // InsertTreatmentRow returns false nothing more happens, and the pane is not marked
            // dirty here.
            TreatmentRow tr = new TreatmentRow();
            tr.IsIsolated = true;
            if (_karte.InsertTreatmentRow(this._iRowCur, tr))
            {
                DiagnosisUnit du = _karte.GetDiagnosisUnit(this._iRowCur);
                ShowCommentForm(tr, "", tr.Comment.TextType, tr.Comment.Text, tr.Comment.ID, tr.Comment.Sites, tr.Comment.PrintSummary, true, du != null ? du.Sites : null, null);
            }
        }

        public void EditPrescription()
        {
            // Uses the same row range and past-the-end mapping as EditMedicine. The dialog gets
            // the row date and whether the age on that date is under 3.
            if (this._karte != null && 1 <= this._iRowCur && this._iRowCur <= this._karte.GetRowCount())
            {
                int i = this._iRowCur;
                if (this._iRowCur == this._karte.GetRowCount())
                {
                    i--;
                }
                DateTime dt = this._karte.GetDate(i);
                PrescriptionSelectForm psf = new PrescriptionSelectForm(dt, this._karte.Profiles.GetAge(dt) < 3);
                if (DialogResult.OK == psf.ShowDialog())
                {
                    // The cure unit is looked up only after the dialog. If the row has none, the
                    // dialog's choice is discarded.
                    CureUnit cu = this._karte.GetCureUnit(i);
                    if (cu != null)
                    {
                        TreatmentRow tr = new TreatmentRow();
                        AdditionalType adt = this._karte.Profiles.GetAdditionalType(dt);
                        TreatmentUnit tu = NewTreatmentUnit(psf.CodeNumber, 1, adt, dt);
                        tr.TreatmentUnitList.Add(tu);

                        // The infant option adds code 213 to the same row, using the same
                        // additional type as the chosen prescription code.
                        if (psf.Infant)
                        {
                            tu = this.NewTreatmentUnit(213, 1, adt, dt);
                            tr.TreatmentUnitList.Add(tu);
                        }
                        // All existing medicine rows of the cure unit are replaced by this single
                        // prescription row.
                        cu.MedicineRow.Clear();
                        cu.MedicineRow.Add(tr);
                        this.SetCurrentRow(this._karte.GetMedicineRowIndex(cu));
                        SetCurrentColumn(SmartPaneColumnTypes.Treatment);
                        this.SetDirty();
                    }
                }
            }
        }

        private void _tsmiEditPrescription_Click(object sender, EventArgs e)
        {
            // Opens the medicine editor in out-of-hospital prescription mode.
            this.EditMedicine(true);
        }

        private void DeleteMedicine()
        {
            // Uses the same row range and past-the-end mapping as EditMedicine.
            if (_karte != null && 1 <= this._iRowCur && this._iRowCur <= this._karte.GetRowCount())
            {
                int current = this._iRowCur;
                if (this._iRowCur == this._karte.GetRowCount())
                {
                    current--;
                }
                CureUnit cu = this._karte.GetCureUnit(current);
                if (cu != null && cu.MedicineRow.Count > 0)
                {
                    // The confirmation names prescription or in-house dose depending on
                    // HasPrescription and defaults to the second button (No).
                    string str = (cu.HasPrescription() ? "院外処方せん" : "院内投薬") + "を削除します。よろしいですか？";
                    if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(str, Global.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2))
                    {
                        // The cursor target is taken before the medicine rows are cleared, then
                        // the cursor moves there.
                        int row = _karte.GetLastTreatmentRow(current);
                        cu.MedicineRow.Clear();
                        this.SetCurrentRow(row);
                    }
                    // SetDirty runs whether the user answered Yes or No.
                    this.SetDirty();
                }
                else
                {
                    // With no cure unit or no medicine rows, only an error message is shown.
                    Util.ShowErrorMessage("投薬の登録がありません。");
                    return;
                }
            }
        }

        /// <summary>
        /// データを編集した
        /// </summary>
        public void SetDirty()
        {
            // The edit handlers call this after changing the chart; the flag stays set until
            // ResetDirty.
            this._bDirty = true;
        }

        /// <summary>
        /// データを保存した
        /// </summary>
        public void ResetDirty()
        {
            // Clears the flag set by SetDirty, marking the chart as matching what was saved.
            this._bDirty = false;
        }
    }
}
