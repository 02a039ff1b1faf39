/*
 * Handles mouse, focus and editing actions for the chart grid. A click picks a cell and may open a
 * context menu whose items are set from the state of the clicked row, and a double click opens the
 * date or treatment picker. Delete and insert commands change the underlying karte. Most actions
 * read the current row from _iRowCur, change _karte, then refresh the scroll bar, mark the pane
 * dirty, raise DataChangedEvent and repaint. Treatment entry runs from typed score text through
 * BuildDiseaseCandidateList, which fills _alScore, to ShowCandidateList and
 * SetCandidateTreatmentItem, which insert the chosen row. Deletion goes through DeleteTreatment,
 * which picks a strategy by row kind and may hand a generated sub-karte to ExtendedDelete.
 */
namespace GarreRen.AllaRa
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Windows.Forms;

    public partial class SmartPane : UserControl
    {
        /// <summary>
        /// Selects the cell under the pointer and, for a right click in editable mode, opens the
        /// context menu of that cell's column. Row indexes run from 0 up to GetRowCount(), and the
        /// index equal to the row count is the trailing row after the data rows, so some checks
        /// below accept it and others exclude it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Without a karte or a cell layout there is nothing to hit-test, so the click is
            // ignored.
            if (null != this._karte && null != this.cells)
            {
                // Middle clicks neither move the selection nor open a menu.
                if (MouseButtons.Middle == e.Button)
                {
                    return;
                }

                Cell cell;
                // Cells are scanned in order and the loop stops at the first hit, so one click
                // selects at most one cell.
                for (int i = 0; i < this.cells.Count; i++)
                {
                    SmartPaneColumnTypes column = this.ColumnFromCell(i);
                    // Score and empty columns can't be selected with the mouse.
                    if (SmartPaneColumnTypes.Score == column
                        || SmartPaneColumnTypes.None == column)
                    {
                        continue;
                    }

                    cell = (Cell)this.cells[i];
                    // A cell whose row lies past the trailing row is skipped even when the pointer
                    // is inside it.
                    if (!cell.Rectangle.Contains((float)e.X, (float)e.Y)
                        || this.RowFromCell(i) > this._karte.GetRowCount())
                    {
                        continue;
                    }

                    // Focus and selection change for every button; only the menu steps below
                    // depend on it being a right click.
                    this.Focus();
                    this.SetCurrentCell(i);
                    this.Invalidate();
                    
                    // Left clicks, direct mode, read-only mode and out-of-range rows end here with
                    // only the selection changed.
                    if (this._bInDirectMode || MouseButtons.Right != e.Button || this._bReadOnly
                        || this._iRowCur < 0 || this._iRowCur > this._karte.GetRowCount())
                    {
                        break;
                    }

                    if (SmartPaneColumnTypes.Treatment == this.CurrentColumn)
                    {
                        // iAllRow is the index of the trailing row; rows below it hold data.
                        int iAllRow = _karte.GetRowCount();
                        bool feeRow = this._karte.IsFeeRow(this._iRowCur);
                        bool isAccountRow = this._karte.IsAccountRow(this._iRowCur);
                        DateTime date = this._karte.GetDate(this._iRowCur);
                        DateTime lastDate = this._karte.GetLastDate();
                        TreatmentRow tr = this._karte.GetTreatmentRow(this._iRowCur);
                        // Account rows count as non-treatment rows even inside the data range.
                        bool bIsTreatmentRow = (0 <= this._iRowCur && this._iRowCur < iAllRow) && !isAccountRow;
                        // A missing treatment row is treated like an OAct row, so comment editing
                        // and anesthesia are disabled whenever no row is found.
                        bool bIsOActRow = null == tr || tr.MedicineType == MedicineType.OAct;
                        this._tsmiEditComment.Enabled = bIsTreatmentRow && !bIsOActRow;
                        this._tsmiEditTreatment.Enabled = bIsTreatmentRow;
                        this._tsmiInsertComment.Enabled = (0 <= this._iRowCur) && (this._iRowCur < iAllRow);
                        // Several items below need 0 < _iRowCur, so they stay disabled when the
                        // first row is selected; the gas, medicine, prescription and special
                        // medicine items also depend on clinic settings.
                        this._tsmiEditIS.Enabled = 0 < this._iRowCur && Global.Setting.Clinic.AllowGas;
                        this._tsmiEditMedicine.Enabled = 0 < this._iRowCur && this._iRowCur < iAllRow && Global.Setting.Clinic.AllowMedicine;
                        this._tsmiEditPrescription.Enabled = 0 < this._iRowCur && this._iRowCur < iAllRow && Global.Setting.Clinic.AllowPrescription;
                        this._tsmiEditSpecialMedicine.Enabled = 0 < this._iRowCur && this._iRowCur < iAllRow
                            && Global.Setting.Clinic.AllowSpecifiedMedicine && !this._karte.IsMedicineRow(_iRowCur);
                        this._tsmiAddTwice.Visible = 0 < this._iRowCur && !HasTwice();
                        this._tsmiFirstFee.Visible = CanFirstFee();
                        // True only on the trailing row, and only when the last recorded date lies
                        // more than one month before today.
                        bool enableAddFirstFee = (0 < this._iRowCur && this._iRowCur == iAllRow)
                            && Global.Today.AddMonths(-1) > lastDate.Date;
                        this._tsmiAddFirstFee.Visible = enableAddFirstFee;
                        if (enableAddFirstFee)
                        {
                            // The menu text includes today's date in long date form.
                            this._tsmiAddFirstFee.Text = string.Format("今日の日付({0})で初診料を強制登録(&B)",
                                Util.DateStringFromObject(Global.Today, "D"));
                        }
                        // These three assignments decide the final state: the first-fee item
                        // follows enableAddFirstFee, while the add-first-fee and add-twice items
                        // end hidden whatever was set above.
                        this._tsmiFirstFee.Visible = enableAddFirstFee;
                        this._tsmiAddFirstFee.Visible = false;
                        this._tsmiAddTwice.Visible = false;
                        this._tsmiFindTreatment.Enabled = 0 < this._iRowCur
                            && (Global.Setting.IgnoreActivity || this._bInDirectMode);
                        this._tsmiAnesthesia.Enabled = (0 < iAllRow) && (0 <= this._iRowCur) && (this._iRowCur < iAllRow) && !bIsOActRow;
                        this._tsmiDeleteDoubleLineTreatment.Enabled = 0 < iAllRow && 0 <= this._iRowCur && this._iRowCur < iAllRow && !isAccountRow;
                        this._tsmiDelete.Enabled = (0 < iAllRow) && (this._iRowCur < iAllRow);
                        this._tsmiHandicap.Enabled = feeRow;
                        this._tsmiEditBasicFee.Enabled = feeRow;
                        // Special handicap depends on whether the row's treatment is a first-fee
                        // item, not on feeRow.
                        this._tsmiSpecialHandicap.Enabled = GlobalMethod.IsFirstFeeItem(tr);
                        this._tsmiHouseCall.Enabled = feeRow;
                        this._tsmiExtra.Enabled = feeRow;

                        CureUnit cu = this._karte.GetCureUnit(this._iRowCur);
                        // The check marks mirror the cure unit of the row; with no cure unit all
                        // three are cleared.
                        if (null != cu)
                        {
                            this._tsmiHandicap.Checked = this._karte.HasHandicapItem(cu);
                            this._tsmiSpecialHandicap.Checked = this._karte.HasSpecialHandicapItem(cu);
                            // The house-call check tests only the HouseCall bit of FeeType, so
                            // other flags on the same unit don't affect it.
                            this._tsmiHouseCall.Checked = FeeType.HouseCall == (cu.FeeType & FeeType.HouseCall);
                        }
                        else
                        {
                            this._tsmiHandicap.Checked = this._tsmiSpecialHandicap.Checked = this._tsmiHouseCall.Checked = false;
                        }

                        // The documents submenu is emptied and disabled on every right click in
                        // the treatment column.
                        this._tsmiDocs.DropDownItems.Clear();
                        this._tsmiDocs.Enabled = false;

                        #region Context Menu Item Status
                        bool bAllowMultiple = false;
                        TreatmentItem ti;
                        // Changing the multiple is offered only for rows with exactly one
                        // treatment unit whose master item has AllowMultiple set.
                        if (null != tr && 1 == tr.TreatmentUnitList.Count)
                        {
                            ti = MasterBase.Master.Treatment.GetTreatmentItem(tr.TreatmentUnitList[0].CodeNumber);
                            bAllowMultiple = (null != ti && ti.AllowMultiple);
                        }

                        MedicineDocumentType dt = QueryMedicineDocumentType();
                        // The caption and enabled state of the print command follow the document
                        // kind; with none it stays visible but disabled.
                        switch (dt)
                        {
                            case MedicineDocumentType.Prescription:
                                this._tsmiPrintCommand.Text = "処方せん印刷(&P)...";
                                this._tsmiPrintCommand.Enabled = true;
                                break;

                            case MedicineDocumentType.MedicineInfo:
                                this._tsmiPrintCommand.Text = "薬剤情報印刷(&P)...";
                                this._tsmiPrintCommand.Enabled = true;
                                break;

                            default:
                                this._tsmiPrintCommand.Text = "薬剤印刷(&P)...";
                                this._tsmiPrintCommand.Enabled = false;
                                break;
                        }
                        
                        // Ignoring an error needs a row with a non-empty error message.
                        this._tsmiIgnoreError.Enabled = (null != tr && null != tr.ErrorMessage && "" != tr.ErrorMessage);
                        this._tsmiChangeMultiple.Enabled = bAllowMultiple;
                        this._tsmiEditObjective.Enabled = this.CanEditObjective();
                        #endregion

                        // The menu opens at the click point in client coordinates.
                        this._cmsTreatment.Show(this, new Point(e.X, e.Y));
                    }
                    else if (SmartPaneColumnTypes.Date == this.CurrentColumn)
                    {
                        // The first date-menu item is shown only for data rows, and the second is
                        // always hidden.
                        this._cmsDate.Items[0].Visible = (0 <= this._iRowCur) && (this._iRowCur < this._karte.GetRowCount());
                        this._cmsDate.Items[1].Visible = false;
                        this._cmsDate.Show(this, new Point(e.X, e.Y));
                    }
                    else if (SmartPaneColumnTypes.Region == this.CurrentColumn)
                    {
                        // The region menu opens only when EnableRegionContextMenu allows it.
                        if (this.EnableRegionContextMenu())
                        {
                            this._cmsRegion.Show(this, new Point(e.X, e.Y));
                        }
                    }

                    // Once the hit cell is handled the scan stops.
                    break;
                }
            }
        }

        /// <summary>
        /// Picks the medicine document to offer for printing; prescriptions are checked first, so
        /// when both a prescription and a dose document could print, Prescription is returned.
        /// </summary>
        public MedicineDocumentType QueryMedicineDocumentType()
        {
            if (this.QueryPrintMedicineDocument(MedicineType.Prescription))
            {
                return MedicineDocumentType.Prescription;
            }

            if (this.QueryPrintMedicineDocument(MedicineType.Dose))
            {
                return MedicineDocumentType.MedicineInfo;
            }

            return MedicineDocumentType.None;
        }


        /// <summary>
        /// Removes the document attached to the current row after a confirmation whose default
        /// button is No.
        /// </summary>
        private void DeleteDocument(object sender, EventArgs e)
        {
            TreatmentRow tr = this._karte.GetTreatmentRow(this._iRowCur);
            if (null != tr)
            {
                if (null != tr.DocPathName)
                {
                    try
                    {
                        // When the file no longer exists the link is cleared without asking.
                        if (File.Exists(tr.DocPathName))
                        {
                            if (DialogResult.Yes != MessageBox.Show("「" + tr.DocPathName + "」文章を削除を削除します。この操作は永久に取り消せません。削除を実行しますか？", Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                            {
                                return;
                            }

                            File.Delete(tr.DocPathName);
                        }

                        // Clearing DocPathName detaches the document from the row; if File.Delete
                        // throws, the catch skips this step and the link remains.
                        tr.DocPathName = null;

                        this.Invalidate();
                    }
                    catch { }
                }
            }
        }

        private void InvokeDocument(object sender, EventArgs e)
        {
            TreatmentRow tr = this._karte.GetTreatmentRow(this._iRowCur);
            if (null != tr)
            {
                if (null != tr.DocPathName)
                {
                }
            }
        }


        /// <summary>
        /// Builds a path in the document folder whose name is the given base name followed by a
        /// number above every numbered file already there, keeping the extension.
        /// </summary>
        private string GenerateUniquDocFileName(string strFilePathName)
        {
            string strFileName = Path.GetFileNameWithoutExtension(strFilePathName);
            string strFileNameExt = Path.GetExtension(strFilePathName);

            // The personal documents folder is used unless the settings give a non-empty DocPath.
            string strDocPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if ("" != Global.Setting.DocPath)
            {
                strDocPath = Global.Setting.DocPath;
            }

            // The wildcard pattern finds every file that starts with the base name and has the
            // same extension, including the unnumbered file itself.
            string strFileNameFilter = strFileName + "*" + strFileNameExt;
            string[] strPathFileNames = Directory.GetFiles(strDocPath, strFileNameFilter);

            // Starting from the match count plus one means the result is at least that value even
            // when no suffix parses.
            int iMaxImageName = strPathFileNames.Length + 1;

            foreach (string strPathFileName in strPathFileNames)
            {
                string strRefFileName = Path.GetFileNameWithoutExtension(strPathFileName);
                // The numeric suffix is whatever follows the first occurrence of the base name in
                // the found name.
                int iNameIndex = strRefFileName.IndexOf(strFileName);
                try
                {
                    if (0 <= iNameIndex)
                    {
                        strRefFileName = strRefFileName.Substring(iNameIndex + strFileName.Length);
                        // A suffix that isn't a plain integer, such as the empty suffix of the
                        // unnumbered file, makes int.Parse throw and is skipped by the catch.
                        iMaxImageName = Math.Max(iMaxImageName, int.Parse(strRefFileName) + 1);
                    }
                }
                catch { }
            }

            // Example: for scan.png with scan.png, scan1.png and scan7.png present, the count
            // gives 4, scan1 gives 2, scan7 gives 8, so the result is scan8.png.
            strFileName += iMaxImageName.ToString();
            strFileName += strFileNameExt;

            return Path.Combine(strDocPath, strFileName);
        }


        /// <summary>
        /// Scrolling only moves the first visible row, and the pane repaints only when that row
        /// actually changes.
        /// </summary>
        private void vsb_Scroll(object sender, ScrollEventArgs e)
        {
            if (this._iRowStart != e.NewValue)
            {
                this._iRowStart = e.NewValue;
                this.Invalidate();
            }
        }


        /// <summary>
        /// Sizes the scroll bar to the karte's row count and restores the first visible row.
        /// </summary>
        private void SetScrollBar()
        {
            if (null != this._karte)
            {
                try
                {
                    // Maximum is set before Value so that the value is checked against the new
                    // range.
                    this.vsb.Maximum = Math.Max(0, this._karte.GetRowCount());
                    this.vsb.Value = this._iRowStart;
                }
                catch
                {
                    // If the stored start row is outside the new range the assignment throws, and
                    // both values are reset to zero.
                    this.vsb.Maximum = this.vsb.Value = 0;
                }
            }
            else
            {
                this.vsb.Maximum = this.vsb.Value = 0;
            }
        }


        /// <summary>
        /// In editable mode, opens a date picker at the mouse position and commits the chosen date
        /// to the current row.
        /// </summary>
        private void ShowDateSelector()
        {
            if (!this._bReadOnly)
            {
                DateSelectorForm ds = new DateSelectorForm();

                DateTime dt;
                // The trailing row has no date of its own, so the picker starts from the current
                // time.
                if (this._iRowCur < this._karte.GetRowCount())
                {
                    dt = this._karte.GetDate(this._iRowCur);
                    // A row whose date holds zero ticks, the default DateTime, also starts from
                    // the current time.
                    if (0 == dt.Ticks)
                    {
                        dt = Global.Now;
                    }
                }
                else
                {
                    dt = Global.Now;
                }

                ds.CurrentDate = dt;

                ds.StartPosition = FormStartPosition.Manual;
                ds.Location = Control.MousePosition;

                // Cancelling the picker leaves the row unchanged.
                if (DialogResult.OK == ds.ShowDialog())
                {
                    this.CommitDate(ds.CurrentDate);
                    this.Invalidate();
                }
            }
        }


        /// <summary>
        /// Shows the candidates gathered in _alScore, so BuildDiseaseCandidateList must have run
        /// first; with no candidates only a message box is shown.
        /// </summary>
        private void ShowCandidateList(string strText)
        {
            if (0 < this._alScore.Count)
            {
                CandidateListForm clf;
                TreatmentItem ti = (TreatmentItem)this._alScore[0];
                // The first candidate's code number, the typed text and the row's date are passed
                // to the form.
                clf = new CandidateListForm(this._alScore, ti.CodeNumber, strText, this._karte.GetDate(this._iRowCur));

                DialogResult dr = clf.ShowDialog();
                if (DialogResult.OK == dr)
                {
                    this.SetCandidateTreatmentItem((CandidateTreatmentItem)clf.GetCandidate());
                }

                // Entry state is cleared after OK or cancel, but not when the list was empty.
                this.ClearEntryStuff();
            }
            else
            {
                MessageBox.Show("該当処置はありません。", Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        /// <summary>
        /// Inserts a new treatment row for the chosen candidate at the current row, fills in its
        /// name and score, and may attach a follow-up disease.
        /// </summary>
        private void SetCandidateTreatmentItem(CandidateTreatmentItem cti)
        {
            // A zero or negative code number means nothing was chosen.
            if (0 >= cti.CodeNumber)
            {
                return;
            }

            // The current row must belong to a diagnosis unit; otherwise nothing is inserted.
            DiagnosisUnit du = this._karte.GetDiagnosisUnit(this._iRowCur);
            if (null == du)
            {
                return;
            }

            DailyUnit drn = this._karte.GetDailyUnit(du);
            TreatmentUnit tru = new TreatmentUnit();

            TreatmentRow tr = new TreatmentRow();
            // Rows are marked with an error only for candidates flagged as errors that don't
            // ignore the check and aren't comment codes.
            if (cti.IsError && !cti.IgnoreCheck && !GlobalMethod.IsComment(cti.CodeNumber))
            {
                tr.ErrorMessage = "直接入力で登録された処置です";
            }

            // The unit is added before its fields are filled, so the row inserted below already
            // holds the same unit object that the later assignments update.
            tr.TreatmentUnitList.Add(tru);
            // The row starts isolated, with no disease link; it is linked below if a follow-up
            // disease is added.
            tr.IsIsolated = true;
            tr.Comment.PrintSummary = cti.CheckOnPrintComment;
            this._karte.InsertTreatmentRow(this._iRowCur, tr);

            tru.CodeNumber = cti.CodeNumber;
            tru.Text = MasterBase.Master.Treatment.GetBaseName(drn.CureDate, cti.CodeNumber);
            // The score is looked up for the visit date together with the additional type the
            // karte profile gives for that date.
            tru.Score = MasterBase.Master.Treatment.GetScore(drn.CureDate, tru.CodeNumber,
                this._karte.Profiles.GetAdditionalType(drn.CureDate));
            tru.Multiple = 1;

            // For these two codes the OAct form is shown with the diagnosis unit's tooth count and
            // whole-jaw flag; if it returns false, the row is taken off the diagnosis unit's
            // treatment list.
            if (2001 == tru.CodeNumber || 2004 == tru.CodeNumber)
            {
                if (!this.ShowOActForm(tr, du.Sites.GetToothCount(), du.Sites.HasAllJaw(), drn.CureDate, tru.CodeNumber, false, false))
                {
                    du.TreatmentRow.Remove(tr);
                }
            }

            ArrayList alDisease = null;
            SiteUnit su = null;
            // Follow-up diseases are looked up from the last disease of the last site together
            // with the new treatment code.
            if (du.Sites.Count > 0)
            {
                su = du.Sites[du.Sites.Count - 1];
                if (su.DiseaseUnitList.Count > 0)
                {
                    alDisease = MasterBase.GetActivityMaster(drn.CureDate).FindFollowDisease(
                        su.DiseaseUnitList[su.DiseaseUnitList.Count - 1].CodeNumber, tru.CodeNumber);
                }
            }

            if (null != alDisease && 0 < alDisease.Count)
            {
                int iCodeNumber = 0;
                // With several follow-up diseases the user picks one by name; cancelling leaves
                // the code at zero, so nothing is added.
                if (1 < alDisease.Count)
                {
                    ArrayList la = new ArrayList();
                    foreach (int iCodeNo in alDisease)
                    {
                        la.Add(MasterBase.Master.GetBaseName(iCodeNo));
                    }

                    DiseasePickerForm dpf = new DiseasePickerForm(la);
                    if (DialogResult.OK == dpf.ShowDialog())
                    {
                        iCodeNumber = (int)alDisease[dpf.SelectedIndex];
                    }
                }
                else
                {
                    iCodeNumber = (int)alDisease[0];
                }

                // A disease already on the site is not added twice, and in that case the row stays
                // isolated.
                if (0 < iCodeNumber && null != su)
                {
                    bool bNotFind = true;
                    foreach (DiseaseUnit duSeeked in su.DiseaseUnitList)
                    {
                        if (duSeeked.CodeNumber == iCodeNumber)
                        {
                            bNotFind = false;
                            break;
                        }
                    }

                    if (bNotFind)
                    {
                        DiseaseUnit duNew = new DiseaseUnit(iCodeNumber, MasterBase.Master.GetBaseName(iCodeNumber));
                        su.DiseaseUnitList.Add(duNew);
                        // The row links to the new disease by its index, which is the last
                        // position in the site's list.
                        tr.DiseaseUnitIndex = su.DiseaseUnitList.Count - 1;
                        tr.IsIsolated = false;
                    }
                }
            }

            // Afterwards the pane is marked dirty, the scroll range follows the new row count, the
            // selection moves down and the treatment column becomes current.
            this.SetDirty();
            this.SetScrollBar();
            this.DownArrow();
            this.SetCurrentColumn(SmartPaneColumnTypes.Treatment);
        }


        /// <summary>
        /// A double click on a selected cell opens the editor of its column; region cells do
        /// nothing.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            if (null != this._karte && null != this.cells)
            {
                // Rows up to and including the trailing row are accepted.
                if (!this.GetSelectedRectangle().IsEmpty && this._iRowCur <= this._karte.GetRowCount())
                {
                    switch (this._ColumnCur)
                    {
                        case SmartPaneColumnTypes.Region:
                            break;

                        case SmartPaneColumnTypes.Date:
                            this.ShowDateSelector();
                            break;

                        case SmartPaneColumnTypes.Treatment:
                            this.ShowTreatmentCandidateForm();
                            break;
                    }
                }
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Leaving commits a pending date edit without taking focus back, then drops the tooltip
        /// and entry state.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            this.Invalidate();
            this.CommitAll(false);
        }


        /// <summary>
        /// The date box is committed first, then the score tooltip and entry state are cleared.
        /// </summary>
        private void CommitAll(bool bFocus)
        {
            this.CommitDate(bFocus);
            this.ClearScoreToolTip();
            this.ClearEntryStuff();
        }

        /// <summary>
        /// Commits the text of the inline date box when it is visible; bFocus says whether the pane
        /// takes focus back afterwards.
        /// </summary>
        private void CommitDate(bool bFocus)
        {
            if (!this.tbDate.Visible)
            {
                return;
            }

            DateTime dt;
            try
            {
                // Parsing uses the pane's culture _ci.
                dt = DateTime.Parse(this.tbDate.Text, this._ci);
            }
            catch
            {
                // Text that doesn't parse returns early and leaves the box visible, so the user
                // can correct it.
                return;
            }

            // A parsed date outside the range accepted here is dropped, but the box is still
            // hidden below.
            if (dt >= new DateTime(2008, 4, 1) && dt < new DateTime(2050, 1, 1))
            {
                this.CommitDate(dt);
            }

            this.tbDate.Visible = false;
            this.Invalidate();

            if (bFocus)
            {
                this.Focus();
            }
        }

        /// <summary>
        /// Deletes the diagnosis unit of the given row together with its treatments, by building a
        /// karte that holds only that unit on its date.
        /// </summary>
        private void DeleteDisease(int iRow)
        {
            DiagnosisUnit du = this._karte.GetDiagnosisUnit(iRow);
            DateTime dt = this._karte.GetDate(iRow);
            Karte karte = this._karte.GenerateKarte(du, dt);

            this.ExtendedDelete(karte);
        }

        /// <summary>
        /// Resets PStage to zero once the karte no longer contains any P series, so no stage is
        /// left over after deletions.
        /// </summary>
        private void EnsurePStage()
        {
            if (!this._karte.ContainPAbilitSeries())
            {
                this._karte.PStage = 0;
            }
        }

        /// <summary>
        /// Removes from this karte everything contained in the given sub-karte; an empty sub-karte
        /// changes nothing.
        /// </summary>
        private void ExtendedDelete(Karte karte)
        {
            if (0 < karte.Rows.Count)
            {
                this.GetDate();

                // With more than one row the user confirms on a read-only preview; a single row is
                // deleted without asking.
                if (1 < karte.Rows.Count)
                {
                    DeleteConfirmForm dcf = new DeleteConfirmForm();
                    dcf.SmartPane.SetKarteData(karte, SmartPaneColumnTypes.Date);
                    dcf.SmartPane.RegionFont = dcf.Font;
                    dcf.SmartPane.AlphabetFont = dcf.Font;
                    dcf.SmartPane.ReadOnly = true;
                    // Cancelling still runs EnsurePStage and marks the pane dirty, but deletes
                    // nothing.
                    if (DialogResult.OK != dcf.ShowDialog())
                    {
                        this.EnsurePStage();
                        this.SetDirty();
                        return;
                    }
                }

                foreach (DailyUnit du in karte.Rows)
                {
                    foreach (CureUnit cu in du.CureUnitList)
                    {
                        // A cure unit with no diagnosis units makes its whole date be removed from
                        // this karte's rows.
                        if (0 == cu.DiagnosisUnitList.Count)
                        {
                            this._karte.Rows.Remove(du.CureDate);
                        }
                        else
                        {
                            foreach (DiagnosisUnit dunit in cu.DiagnosisUnitList)
                            {
                                foreach (TreatmentRow trow in dunit.TreatmentRow)
                                {
                                    // Each treatment row is post-processed before its diagnosis
                                    // unit is deleted, so tooth states, perio charts and
                                    // artificial objects are undone while the rows can still be
                                    // reached.
                                    this.PostDeleteTreatment(dunit, trow, du.CureDate);
                                }

                                this._karte.DeleteDiagnosisUnit(dunit);
                            }
                        }
                    }
                }

                this.SetScrollBar();

                // Once rows are gone the current row is clamped to the trailing row.
                if (this._iRowCur > this._karte.GetRowCount())
                {
                    this.SetCurrentRow(this._karte.GetRowCount());
                }

                if (null != DataChangedEvent)
                {
                    DataChangedEvent(this, null);
                }

                this.EnsurePStage();

                this.Invalidate();
                this.SetDirty();
            }
        }

        /// <summary>
        /// Returns the first site of the row's diagnosis unit, creating and attaching an empty site
        /// when there is none; returns null when the row has no diagnosis unit.
        /// </summary>
        private SiteUnit GetSiteUnit(int iRow)
        {
            DiagnosisUnit du = this._karte.GetDiagnosisUnit(iRow);
            if (null == du)
            {
                return null;
            }

            if (0 < du.Sites.Count)
            {
                return du.Sites[0];
            }

            SiteUnit su = new SiteUnit();
            du.Sites.Add(su);

            return su;
        }

        /// <summary>
        /// Inserts an isolated empty treatment row at the current row and passes bBorder through;
        /// iRow only serves the range check.
        /// </summary>
        private void InsertRow(int iRow, bool bBorder)
        {
            if (this._bReadOnly)
            {
                return;
            }

            // The trailing row and anything past it are refused, as are read-only panes.
            if (iRow >= this._karte.GetRowCount())
            {
                return;
            }

            TreatmentRow tr = new TreatmentRow();
            tr.IsIsolated = true;
            this._karte.InsertTreatmentRow(this._iRowCur, tr, bBorder);
            this.InvokeCurrnetCellChangedEvent();

            this.SetScrollBar();
            this.Invalidate();
        }

        /// <summary>
        /// Builds candidates from the typed score input, using the treatment master for the current
        /// row's date.
        /// </summary>
        private void BuildDiseaseCandidateList()
        {
            DateTime dt = this._karte.GetDate(this._iRowCur);
            this.BuildDiseaseCandidateListCore(this._iRowCur,
                MasterBase.Master.Treatment.FindByScore(dt, strScoreInput));
        }

        /// <summary>
        /// Fills _alScore with the items of al that pass the activity check for the row's diagnosis
        /// unit, or with all of them in ignore-activity or direct mode.
        /// </summary>
        private void BuildDiseaseCandidateListCore(int iRow, ArrayList al)
        {
            ActivityPack ap = null;
            Activity ar = null;
            this.Cursor = Cursors.WaitCursor;

            this._alScore.Clear();

            DiagnosisUnit du = this._karte.GetDiagnosisUnit(iRow);
            // The activity pack is loaded only when the diagnosis unit names an activity;
            // otherwise ap stays null and every item fails the check.
            if (null != du && "" != du.ActivityName)
            {
                DateTime dt = this._karte.GetDate(iRow);
                ar = MasterBase.GetActivityMaster(dt);
                ap = ar.GetActivityPack(du.ActivityName);
            }

            if (0 < al.Count)
            {
                // In ignore-activity or direct mode the failing items are kept too, each built
                // with the negated check result.
                bool bIgnore = Global.Setting.IgnoreActivity || this._bInDirectMode;
                for (int i = 0; i < al.Count; i++)
                {
                    TreatmentItem ti = al[i] as TreatmentItem;
                    bool bCorrect = this.GetTreatmentCandidateStat(ap, ar, du, ti);

                    if (bIgnore || bCorrect)
                    {
                        CandidateTreatmentItem cti = new CandidateTreatmentItem(ti, !bCorrect);
                        this._alScore.Add(cti);
                    }
                }
            }

            // The typed score text is cleared so the next entry starts empty.
            this.strScoreInput = "";
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Adds each given item through SetCandidateTreatmentItem, which works on the current row
        /// rather than on iRow; iRow only chooses the diagnosis unit and date for the activity
        /// check.
        /// </summary>
        private void SetTreatmentItem(int iRow, TreatmentItem[] tis)
        {
            ActivityPack ap = null;
            Activity ar = null;
            DiagnosisUnit du = this._karte.GetDiagnosisUnit(iRow);
            if (du != null)
            {
                // Without an activity name bCorrect stays true, so every item is added.
                bool bCorrect = true;
                foreach (TreatmentItem ti in tis)
                {
                    if ("" != du.ActivityName)
                    {
                        ar = MasterBase.GetActivityMaster(this._karte.GetDate(iRow));
                        ap = ar.GetActivityPack(du.ActivityName);
                        bCorrect = this.GetTreatmentCandidateStat(ap, ar, du, ti);
                    }
                    // Items that fail the check are still added in ignore-activity or direct mode.
                    if (Global.Setting.IgnoreActivity || this._bInDirectMode || bCorrect)
                    {
                        CandidateTreatmentItem cti = new CandidateTreatmentItem(ti, !bCorrect);
                        this.SetCandidateTreatmentItem(cti);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the item is enabled, its code appears in a treatment list of one
        /// of the activity pack's cure descriptions, and no non-cancelled row of the diagnosis unit
        /// already holds that code.
        /// </summary>
        private bool GetTreatmentCandidateStat(ActivityPack ap, Activity ac, DiagnosisUnit du, TreatmentItem ti)
        {
            if (!ti.Disabled)
            {
                bool bCorrect = false;
                // With no activity pack the result is false.
                if (null != ap)
                {
                    foreach (ActivityCureDescriptionItem ai in ap.GetCureDescriptionList())
                    {
                        ActivityCureDescription acd = ac.GetCureDescription(ai);
                        foreach (int iTreatment in acd.Treatment)
                        {
                            if (ti.CodeNumber == iTreatment)
                            {
                                bCorrect = true;
                                // Example: if the pack lists the item's code and the unit already
                                // has a non-cancelled row with that code, the result is false; a
                                // cancelled row with that code doesn't count.
                                foreach (TreatmentRow tr in du.TreatmentRow)
                                {
                                    if (!tr.IsCancellation)
                                    {
                                        foreach (TreatmentUnit tu in tr.TreatmentUnitList)
                                        {
                                            if (tu.CodeNumber == ti.CodeNumber)
                                            {
                                                bCorrect = false;
                                                // The break leaves only the unit loop, and bCorrect
                                                // stays false through the remaining rows.
                                                break;
                                            }
                                        }
                                    }
                                }
                                // The first description that lists the code decides the result;
                                // later descriptions aren't checked.
                                return bCorrect;
                            }
                        }
                    }
                }
                return bCorrect;
            }

            return false;
        }

        /// <summary>
        /// Undoes the side effects of a treatment row that is being deleted on the given date.
        /// </summary>
        private void PostDeleteTreatment(DiagnosisUnit di, TreatmentRow tr, DateTime dt)
        {
            bool bExtractTreatment = false;
            foreach (TreatmentUnit tu in tr.TreatmentUnitList)
            {
                // A periodontal examination code drops the perio chart of that date; one match is
                // enough.
                if (GlobalMethod.IsPExamine(tu.CodeNumber))
                {
                    this._karte.PerioCharts.Remove(dt);
                    break;
                }
            }

            foreach (TreatmentUnit tu in tr.TreatmentUnitList)
            {
                if (GlobalMethod.IsExtract(tu.CodeNumber))
                {
                    bExtractTreatment = true;
                    break;
                }
            }

            // Hemisection is undone only when the diagnosis has exactly one site: each of its
            // teeth whose karte status still has roots gets one root back.
            if (1 == di.Sites.Count)
            {
                foreach (TreatmentUnit tu in tr.TreatmentUnitList)
                {
                    if (GlobalMethod.IsHemisection(tu.CodeNumber))
                    {
                        SiteUnit su = di.Sites[0];
                        foreach (ToothSite ts in su.Teeth)
                        {
                            ToothSite tsTooth = this._karte.TeethStatus.Find(ts);
                            if (null != tsTooth && 0 < tsTooth.Roots)
                            {
                                tsTooth.Roots++;
                            }
                        }

                        break;
                    }
                }
            }

            // For an extraction, each extracted tooth of the sites clears the extraction and MT
            // flags on itself and on the first extracted karte tooth with the same jaw part and
            // tooth type.
            if (bExtractTreatment && 0 < di.Sites.Count)
            {
                foreach (SiteUnit su in di.Sites)
                {
                    foreach (ToothSite ts in su.Teeth)
                    {
                        if (ts.IsExt)
                        {
                            foreach (ToothSite tsKarte in this._karte.TeethStatus)
                            {
                                if (ts.JawPart == tsKarte.JawPart
                                    && ts.ToothType == tsKarte.ToothType
                                    && tsKarte.IsExt)
                                {
                                    tsKarte.IsMT = ts.IsMT = false;
                                    tsKarte.IsExt = ts.IsExt = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            foreach (TreatmentUnit tu in tr.TreatmentUnitList)
            {
                // For this code with exactly one comment site, the teeth of that site are removed
                // from RemainingRootOnDenture.
                if (4264 == tu.CodeNumber && 1 == tr.Comment.Sites.Count)
                {
                    foreach (ToothSite ts in tr.Comment.Sites[0].Teeth)
                    {
                        this._karte.RemainingRootOnDenture.Remove(ts);
                    }
                }
            }

            // A cure ID already in RemovelArtificialSetList is skipped; otherwise removal is
            // tried, and when RemoveArtificialObject returns false the ID is added to that list.
            if (!this._karte.RemovelArtificialSetList.Contains(di.CureID))
            {
                if (!this._karte.RemoveArtificialObject(di.CureID))
                {
                    this._karte.RemovelArtificialSetList.Add(di.CureID);
                }
            }
        }

        /// <summary>
        /// Deletes what the current row stands for, choosing by row kind; the first matching branch
        /// wins.
        /// </summary>
        private void DeleteTreatment()
        {
            if (this._bReadOnly)
            {
                return;
            }

            // Read-only panes and the trailing row have nothing to delete.
            if (this._iRowCur >= this._karte.GetRowCount())
            {
                return;
            }

            TreatmentRow tr = this._karte.GetTreatmentRow(this._iRowCur);
            // Rows of Other medicine type, isolated rows, plan text rows and rows with neither
            // extra data nor treatment units are removed on their own.
            if (MedicineType.Other == tr.MedicineType ||
                tr.IsIsolated ||
                KarteTextType.Plan == tr.Comment.TextType ||
                (null == tr.ExtraData &&
                 0 == tr.TreatmentUnitList.Count))
            {
                try
                {
                    // An attached document file is deleted along with the row; file errors are
                    // ignored, so the row is still removed.
                    if (null != tr.DocPathName && "" != tr.DocPathName
                        && File.Exists(tr.DocPathName))
                    {
                        File.Delete(tr.DocPathName);
                    }
                }
                catch { }

                this._karte.DeleteTreatmentRow(this._iRowCur);
                this.AdjustCurrentRow();
            }
            else if (this._karte.IsMedicineRow(this._iRowCur))
            {
                this.DeleteMedicine();
            }
            else if (null != tr.ExtraData && tr.ExtraData is LaughingGas)
            {
                // Laughing gas rows are deleted as a group through DeleteTreatmentRows.
                this._karte.DeleteTreatmentRows(this._iRowCur, typeof(LaughingGas));
            }
            else if (MedicineType.None != tr.MedicineType)
            {
                // A medicine block is deleted as a whole, the current row moves to the row
                // DeleteMedicineBlock returns, and the base medicine fee of the date is
                // recalculated.
                this.SetCurrentRow(this._karte.DeleteMedicineBlock(this._iRowCur));
                this.AdjustBaseMedicineFee(this.GetDate());
                this.AdjustCurrentRow();
            }
            else if (0 < tr.DiseaseUnitIndex)
            {
                // Rows linked to a disease only compact the diagnosis unit's treatment rows and
                // the first site's disease list.
                DiagnosisUnit du = this._karte.GetDiagnosisUnit(this._iRowCur);
                if (null != du)
                {
                    du.TreatmentRow.Compact();
                    if (du.Sites.Count > 0)
                    {
                        du.Sites[0].DiseaseUnitList.Compact();
                    }
                }
            }
            else if (this._karte.IsFeeRow(this._iRowCur))
            {
                // Fee rows delete their whole date; DeleteDate and DeleteDisease refresh through
                // ExtendedDelete, so these branches return before the shared tail.
                this.DeleteDate();
                return;
            }
            else
            {
                this.DeleteDisease(this._iRowCur);
                return;
            }

            // Shared tail of the first five branches: reset PStage if needed, return to the
            // treatment column, resize the scroll bar, notify listeners, mark dirty and repaint.
            this.EnsurePStage();
            this.SetCurrentColumn(SmartPaneColumnTypes.Treatment);
            this.SetScrollBar();
            if (null != this.DataChangedEvent)
            {
                this.DataChangedEvent(this, null);
            }
            this.SetDirty();
            this.InvokeCurrnetCellChangedEvent();
            this.Invalidate();
        }

        /// <summary>
        /// Clamps the current row to the trailing row. Example: with 10 rows, a current row of 12
        /// becomes 10, while a current row of 9 stays.
        /// </summary>
        private void AdjustCurrentRow()
        {
            int iRow = this._karte.GetRowCount();
            if (this._iRowCur >= iRow)
            {
                this.SetCurrentRow(iRow);
            }
        }

        /// <summary>
        /// Returns the cure unit of a data row, or appends and returns a new cure unit when iRow is
        /// at or past the trailing row.
        /// </summary>
        private CureUnit GetCureUnit(int iRow)
        {
            if (iRow < this._karte.GetRowCount())
            {
                return this._karte.GetCureUnit(iRow);
            }
            else
            {
                return this._karte.AddCureUnit();
            }
        }

        /// <summary>
        /// Returns null for a cancelled row; at or past the trailing row a new treatment row is
        /// appended and returned.
        /// </summary>
        private TreatmentRow GetTreatmentRow(int iRow)
        {
            TreatmentRow tr;

            if (iRow < this._karte.GetRowCount())
            {
                tr = this._karte.GetTreatmentRow(iRow);
                if (tr.IsCancellation)
                {
                    return null;
                }
            }
            else
            {
                tr = this._karte.AddTreatmentRow();
            }

            return tr;
        }

        /// <summary>
        /// Returns the basic-fee unit at iColumn of the row's first basic-fee row, creating a cure
        /// unit and a one-unit row when needed.
        /// </summary>
        private TreatmentUnit GetBasicFeeUnit(int iRow, int iColumn)
        {
            TreatmentRowCollection tc = this._karte.GetBasicFeeRows(iRow);
            if (null == tc)
            {
                CureUnit cu = this._karte.AddCureUnit();
                tc = cu.BasicFeeRow;
            }

            // A freshly created row has one unit, which is returned whatever iColumn is; otherwise
            // iColumn must index an existing unit of the first row.
            if (0 == tc.Count)
            {
                TreatmentRow tr = new TreatmentRow();
                TreatmentUnit tu1 = new TreatmentUnit();
                tr.TreatmentUnitList.Add(tu1);
                tc.Add(tr);

                return tu1;
            }
            else
            {
                return tc[0].TreatmentUnitList[iColumn];
            }
        }

        /// <summary>
        /// Deletes everything recorded on the current row's date through ExtendedDelete.
        /// </summary>
        private void DeleteDate()
        {
            DateTime dt = this._karte.GetDate(this._iRowCur);
            Karte kt = this._karte.GenerateKarte(dt);
            this.ExtendedDelete(kt);
        }

        /// <summary>
        /// Sets the current row's visit date, creating and adding a new daily unit when the row has
        /// none.
        /// </summary>
        private void CommitDate(DateTime dt)
        {
            if (null != this._karte)
            {
                DailyUnit du = this._karte.GetDailyUnit(this._iRowCur);
                if (null == du)
                {
                    du = this._karte.NewDailyUnit();
                    this._karte.AddDailyUnit(du);
                }
                else
                {
                    DateTime dtPrecureDate = this._karte.GetPreviousCureDate(du);
                    // The new date must fall on a later day than the previous visit. Example: with
                    // the previous visit on day 10, day 10 or earlier is rejected and the message
                    // suggests day 11 onward.
                    if (dtPrecureDate.Date >= dt.Date)
                    {
                        DateTime dtCorrectDate = dtPrecureDate.AddDays(1);
                        MessageBox.Show(Util.DateStringFromObject(dtPrecureDate, "d") + " に先行処置が登録されています。"
                            + Util.DateStringFromObject(dtCorrectDate, "d") + " 以降の日付を設定するか先行処置を削除してから再登録して下さい。",
                            Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }

                // Perio charts are moved from the old date before CureDate changes, because the
                // old date is needed to find them.
                this._karte.PerioCharts.ChangeDate(du.CureDate, dt);

                du.CureDate = dt;

                // Sorting after the change keeps the rows in date order, so the edited row may
                // move.
                this._karte.Rows.Sort();
                this.SetDirty();

                if (null != this.DataChangedEvent)
                {
                    this.DataChangedEvent(this, null);
                }
            }
        }
    }
}
