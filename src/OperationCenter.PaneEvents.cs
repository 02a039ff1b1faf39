/*
 * Event handlers and helpers of the OperationCenter control that turn clicks, selections and edits
 * into changes on the karte reached through _pd, and on the state of _sp, _pts, _ts, _rs and _dso.
 * Most history handlers take the DiagnosisUnit selected in the ArrayList bound to _lbHistory,
 * change it, write it back at the same index and then call RefreshData or RefreshDataCore.
 * _dtp.Value is the date against which tooth sets, ages, profiles, activity masters and fees are
 * computed, and _dtp_ValueChanged pushes it into the other panes. The orthodontic handlers switch
 * between an input view and a result view, and the comment handlers copy the master comment tree
 * into _tvComment and _lvComment while keeping '☆' markers in _tbComment in step with _susComment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    /// <summary>授与コントロールです</summary>
    public partial class OperationCenter : UserControl
    {
        #region メソッド
        #region 基本
        #region ShowToothSelector
        /// <summary>歯の選択を表示させます</summary>
        private void ShowToothSelector(ActivityAssumption aa)
        {
            // _pts is cleared first so teeth, outline and special teeth from an earlier assumption
            // do not carry over; every case below then sets them again.
            _pts.Clear();

            // The special teeth are taken at Global.Now, while the SRP teeth and everything after
            // them use the date in _dtp.
            ToothCollection tcSpecial = _pd.Karte.GetPExceptionTeeth(Global.Now);
            ToothCollection tcSRP = _pd.Karte.GetSRPTeeth(_dtp.Value);
            // tcSRP becomes the set used as special teeth by the surgical and ReSRP cases. With no
            // SRP teeth on the date it is just tcSpecial; otherwise it is the Invert() result of
            // the SRP teeth plus tcSpecial.
            if (0 == tcSRP.Count)
            {
                tcSRP.AddRange(tcSpecial);
            }
            else
            {
                tcSRP = tcSRP.Invert();
                tcSRP.AddRange(tcSpecial);
            }

            // P処置の対象疾患コードが存在する場合は
            // P初診で且つ対象患者年齢が16歳以下またはP対象疾患か？
            int nDCNP = _pd.Karte.GetPDiseaseCodeNumber(_dtp.Value);
            // The flag is true when the age on the _dtp date is over 16. For age 16 or under it
            // takes the result of GlobalMethod.IsP for the disease code number. For example, age
            // 12 gives false unless IsP(nDCNP) is true.
            bool bAgeM16PorPD = _pd.Karte.Profiles.GetAge(_dtp.Value) > 16;
            if (!bAgeM16PorPD)
            {
                bAgeM16PorPD = GlobalMethod.IsP(nDCNP);
            }
            // The disease code number is passed on only when it is positive, so a zero or negative
            // value leaves _pts.DiseaseCodeNumber as Clear left it.
            if (0 < nDCNP)
            {
                _pts.DiseaseCodeNumber = nDCNP;
            }
            // The chosen assumption is stored in _aa before the switch, so it is kept even for
            // assumptions that fall to the default case.
            _aa = aa;
            switch (aa)
            {
                #region case ActivityAssumption.PExamine AA_PExamine:
                // Examination and consultancy show the P teeth themselves as Teeth, so they start
                // selected. This is the only group whose fourth SetPMode argument is true together
                // with a false third argument.
                case ActivityAssumption.PExamine:
                case ActivityAssumption.PConsultancyFee:
                case ActivityAssumption.SPTExamine:
                {
                    // P検査、P指導管理 、SPT検査時
                    // P歯を表示し、P治療済のない歯を無効状態にこの中から
                    // 初診や診療情報提供料時等の選択肢から自由に選べる
                    _pts.Teeth = _pd.Karte.GetPTeeth();
                    _pts.SetPMode(true, bAgeM16PorPD, false, true);
                    _pts.SetSpecialTeeth(tcSpecial);
                    break;
                }
                #endregion
                #region case ActivityAssumption.Scaling:
                // Scaling and rescaling start with no teeth selected and show the P teeth only as
                // the outline. The teeth of the last P activity before the date are passed as a
                // second set to SetSpecialTeeth.
                case ActivityAssumption.Scaling:
                case ActivityAssumption.ReScaling:
                {
                    // スケーリング選択時
                    // P歯を表示するがスケーリング済みの歯は無効状態にしてこの中から処置の対象歯を選べるが
                    // 前回治療歯が存在する場合は初期に選択する
                    _pts.Teeth = new ToothCollection();
                    _pts.Outline = _pd.Karte.GetPTeeth();
                    _pts.SetPMode(true, bAgeM16PorPD, true, true);
                    // Only this group and the first one pass tcSpecial rather than tcSRP to
                    // SetSpecialTeeth. Here it goes with the last P activity teeth.
                    _pts.SetSpecialTeeth(tcSpecial, _pd.Karte.GetLastPActivityTeeth(_dtp.Value));
                    break;
                }
                #endregion
                #region case ActivityAssumption.SRP:
                // Same setup as scaling, except that the fourth SetPMode argument is false.
                case ActivityAssumption.SRP:
                case ActivityAssumption.PCur:
                {
                    _pts.Teeth = new ToothCollection();
                    _pts.Outline = _pd.Karte.GetPTeeth();
                    _pts.SetPMode(true, bAgeM16PorPD, true, false);
                    _pts.SetSpecialTeeth(tcSpecial, _pd.Karte.GetLastPActivityTeeth(_dtp.Value));
                    break;
                }
                #endregion
                #region case ActivityAssumption.PSurgicalOperation:
                // Surgical operations use tcSRP as the special teeth, so when SRP teeth exist on
                // the date their Invert() result is what gets passed.
                case ActivityAssumption.PSurgicalOperation:
                case ActivityAssumption.SPTSurgicalOperation:
                {
                    // P外科手術選択時
                    // P歯を表示するがスケーリング済みの歯は無効状態にしてこの中から処置の対象歯を選べるが
                    // 前回治療歯が存在する場合は初期に選択する
                    _pts.Teeth = new ToothCollection();
                    _pts.Outline = _pd.Karte.GetPTeeth();
                    _pts.SetPMode(true, bAgeM16PorPD, true, false);
                    _pts.SetSpecialTeeth(tcSRP, _pd.Karte.GetLastPActivityTeeth(_dtp.Value));
                    break;
                }
                #endregion
                #region case ActivityAssumption.PSpecailMedicine:
                // The only case whose starting selection comes from the karte (the teeth returned
                // by GetSpecailMedicineTeeth for the date) rather than from an empty collection.
                case ActivityAssumption.PSpecailMedicine:
                {
                    _pts.Teeth = _pd.Karte.GetSpecailMedicineTeeth(_dtp.Value);
                    _pts.Outline = _pd.Karte.GetPTeeth();
                    _pts.SetPMode(true, bAgeM16PorPD, true, false);
                    // tcSRP already holds tcSpecial from the block above, and tcSpecial is added
                    // to it once more before the combined set is passed.
                    tcSRP.AddRange(tcSpecial);
                    _pts.SetSpecialTeeth(tcSRP);
                    break;
                }
                #endregion
                #region case ActivityAssumption.ReSRP:
                // Set up exactly like the surgical group: empty selection, P teeth outline, tcSRP
                // plus the last P activity teeth.
                case ActivityAssumption.ReSRP:
                case ActivityAssumption.RePCur:
                {
                    _pts.Teeth = new ToothCollection();
                    _pts.Outline = _pd.Karte.GetPTeeth();
                    _pts.SetPMode(true, bAgeM16PorPD, true, false);
                    _pts.SetSpecialTeeth(tcSRP, _pd.Karte.GetLastPActivityTeeth(_dtp.Value));
                    break;
                }
                #endregion
                #region case ActivityAssumption.PBasicTreatment:
                // Basic treatment passes only tcSpecial, with no last-activity teeth.
                case ActivityAssumption.PBasicTreatment:
                {
                    _pts.Teeth = new ToothCollection();
                    _pts.Outline = _pd.Karte.GetPTeeth();
                    _pts.SetPMode(true, bAgeM16PorPD, true, false);
                    _pts.SetSpecialTeeth(tcSpecial);
                    break;
                }
                #endregion
                #region case ActivityAssumption.PartialExamine:
                // tcSpecial is overwritten here with the last P activity teeth. Those teeth become
                // the outline, and the Invert() result of them becomes the special set.
                case ActivityAssumption.PartialExamine:
                {
                    _pts.Teeth = new ToothCollection();
                    tcSpecial = _pd.Karte.GetLastPActivityTeeth(_dtp.Value);
                    _pts.Outline = tcSpecial;
                    _pts.SetPMode(true, bAgeM16PorPD, true, false);
                    _pts.SetSpecialTeeth(tcSpecial.Invert());
                    break;
                }
                #endregion
                default:
                {
                    break;
                }
            }
            // Primary (deciduous) tooth display is on for ages under 6 on the _dtp date: age 5
            // gives true, age 6 gives false.
            _pts.PrimaryTooth = (6 > _pd.Karte.Profiles.GetAge(_dtp.Value));
            // The selector is filled in completely before RejectTreatment and VisibleControl run.
            RejectTreatment();
            VisibleControl(ControlType.ToothSelector);
        }
        #endregion
        #region _dtp_ValueChanged
        /// <summary>日付が変わりました</summary>
        void _dtp_ValueChanged(object sender, EventArgs e)
        {
            // The chained assignment gives the four panes the same date, so their CureDate values
            // cannot differ after a date change.
            _dsn.CureDate =
            _dsp.CureDate =
            _dso.CureDate =
            _as.CureDate = _dtp.Value;
            // The age flag is recomputed only when a karte is loaded; without one, _ts and _pts
            // keep their previous PrimaryTooth value.
            if (null != _pd && null != _pd.Karte)
            {
                // Same under-6 rule as in ShowToothSelector, applied to both _ts and _pts.
                bool bAge = 6 > _pd.Karte.Profiles.GetAge(_dtp.Value);
                _ts.PrimaryTooth = bAge;
                _pts.PrimaryTooth = bAge;
            }
            // The same sender is passed on so the era display text is rebuilt for this picker
            // before the data is refreshed.
            _dateTimePicker_ValueChanged(sender, e);
            RefreshData();
        }
        #endregion
        #region _btnOnlyDisease_Click
        /// <summary>傷病名のみボタンがクリックされました</summary>
        void _btnOnlyDisease_Click(object sender, EventArgs e)
        {
            // _di is cleared even when nothing is selected or the selection has no sites.
            _di = null;
            if (0 <= _lbHistory.SelectedIndex)
            {
                // The list's DataSource is expected to be an ArrayList of DiagnosisUnit; the cast
                // fails otherwise.
                DiagnosisUnit diSrc = (DiagnosisUnit)((ArrayList)_lbHistory.DataSource)[_lbHistory.SelectedIndex];
                // Only a history entry with at least one site can be copied; an entry without
                // sites is ignored.
                if (null != diSrc && 0 < diSrc.Sites.Count)
                {
                    // EnsureDiagnosisUnit is called with FeeBehavior.Ask for the current date; a
                    // null result leaves everything unchanged.
                    DiagnosisUnit diDst = _sp.EnsureDiagnosisUnit(_dtp.Value, FeeBehavior.Ask);
                    if (null != diDst)
                    {
                        diDst.Completed = true;
                        // The isolated row with the comment text "傷病名のみ" is added only when the
                        // unit has no treatment rows, so an existing treatment is never joined by
                        // this placeholder.
                        if (0 == diDst.TreatmentRow.Count)
                        {
                            TreatmentRow tr = new TreatmentRow();
                            tr.IsIsolated = true;
                            tr.Comment.Text = "傷病名のみ";
                            diDst.TreatmentRow.Add(tr);
                        }
                        // Every site of the history entry is appended to the target unit; sites
                        // already on the target stay.
                        foreach (SiteUnit site in diSrc.Sites)
                        {
                            diDst.Sites.Add(site);
                        }
                        // After marking the pane dirty, the cursor is moved to the Treatment
                        // column and one row down, then the whole pane is repainted and focused.
                        _sp.SetDirty();
                        _sp.CurrentColumn = SmartPaneColumnTypes.Treatment;
                        _sp.DownArrow();
                        _sp.Invalidate(true);
                        _sp.Focus();
                    }
                }
            }
        }
        #endregion
        #region _tsddbFollow_Click
        /// <summary>追加されるべき病名一覧がクリックされました</summary>
        private void _tsddbFollow_Click(object sender, EventArgs e)
        {
            // Without a selected history entry the click does nothing.
            if (0 <= this._lbHistory.SelectedIndex)
            {
                // The clicked menu item's Tag must hold the DiseaseUnit to add.
                ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
                DiagnosisUnit di = (DiagnosisUnit)((ArrayList)this._lbHistory.DataSource)[this._lbHistory.SelectedIndex];
                DiseaseUnit du = (DiseaseUnit)tsmi.Tag;
                // The disease goes only to the last site of the entry; an entry with no sites gets
                // nothing but is still written back and refreshed.
                if (0 < di.Sites.Count)
                {
                    di.Sites[di.Sites.Count - 1].DiseaseUnitList.Add(du);
                }
                ((ArrayList)this._lbHistory.DataSource)[this._lbHistory.SelectedIndex] = di;
                RefreshDataCore();
            }
        }
        #endregion
        #region _tsbAuxiliaryDisease_Click
        /// <summary>足す病ボタンがクリックされました</summary>
        private void _tsbAuxiliaryDisease_Click(object sender, EventArgs e)
        {
            // Does nothing unless a history entry is selected.
            if (0 <= _lbHistory.SelectedIndex)
            {
                // The tooth dialog opens with an empty collection and with Allow8 and AllowBridge
                // turned off.
                ToothNumberForm tnf = new ToothNumberForm(false, false);
                // The dialog title and the disease code number below both depend on
                // Global.PrefecturesID being 25; every other value uses the second title and code
                // 207.
                tnf.Text = Global.PrefecturesID == 25 ? "床部位の選択" : "増歯部位の選択";
                tnf.Allow8 = false;
                tnf.AllowBridge = false;
                tnf.Teeth = new ToothCollection();
                if (DialogResult.OK == tnf.ShowDialog())
                {
                    SiteUnit site = new SiteUnit();
                    site.Teeth.AddRange(tnf.Teeth);
                    site.Auxiliary = true;
                    // For PrefecturesID 25 the code is 208, otherwise 207. The matching master
                    // DiseaseItem supplies the code number and base name of the new DiseaseUnit.
                    int nTagetCDNumber = Global.PrefecturesID == 25 ? 208 : 207;
                    DiseaseItem di = MasterBase.Master.GetDiseaseItem(nTagetCDNumber);
                    DiseaseUnit du = new DiseaseUnit(di.CodeNumber, di.BaseName);
                    DiagnosisUnit diag = (DiagnosisUnit)((ArrayList)_lbHistory.DataSource)[_lbHistory.SelectedIndex];
                    // The disease is attached to the new site only when the entry has exactly one
                    // site and that site lacks the code. For example, one site without 207 gives
                    // the new site the 207 disease, while an entry with two sites gets a new site
                    // with no disease.
                    site.Auxiliary = true;
                    // 部位が唯一で対象病名を持たない場合は、対象病名をセットした状態で保有する
                    if (diag.Sites.Count == 1 && !diag.Sites[0].DiseaseUnitList.Contain(nTagetCDNumber))
                        site.DiseaseUnitList.Add(du);

                    // The new auxiliary site is appended after the existing sites and the entry is
                    // written back at the same index.
                    diag.Sites.Add(site);
                    ((ArrayList)_lbHistory.DataSource)[_lbHistory.SelectedIndex] = diag;
                    // The list is repainted, the data refreshed, and then
                    // EnableChangeDiseaseButton runs so the button state matches the entry with
                    // its new last site.
                    _lbHistory.Refresh();
                    RefreshData();
                    EnableChangeDiseaseButton();
                }
            }
        }
        #endregion
        #region _miDelete_Click
        /// <summary>
        /// Looks up the karte's own DiagnosisUnit matching the selected history entry and marks it
        /// completed so it can be removed, or clears _di when the karte has none, then refreshes.
        /// </summary>
        private void _miDelete_Click(object sender, EventArgs e)
        {
            if (0 <= _lbHistory.SelectedIndex)
            {
                DiagnosisUnit diagSrc = (DiagnosisUnit)((ArrayList)_lbHistory.DataSource)[_lbHistory.SelectedIndex];
                // GetDiagnosisUnit is given the list entry and returns the matching unit stored in
                // the karte, or null when the entry is still being entered.
                DiagnosisUnit diagDst = _pd.Karte.GetDiagnosisUnit(diagSrc);
                if (null != diagDst)
                {
                    diagDst.Completed = true;  // 完了にしておかないと削除出来ない
                }
                else
                {
                    _di = null;  // 入力中は参照オブジェクトの削除のみ
                }
                RefreshData();
            }
        }
        #endregion
        #region _btnDiseaseHistory_Click
        /// <summary>完了した病名一覧を検索し提示する</summary>
        private void _btnDiseaseHistory_Click(object sender, EventArgs e)
        {
            // Completed units are collected using the activity master valid on the _dtp date.
            ArrayList alDig = _pd.Karte.GetCompletedDiagnosisUnit(MasterBase.GetActivityMaster(_dtp.Value));
            // The dialog is shown only when at least one completed unit exists; otherwise the
            // click does nothing.
            if (0 < alDig.Count)
            {
                DiseaseHistoryForm dhf = new DiseaseHistoryForm(alDig, _dtp.Value);
                if (DialogResult.OK == dhf.ShowDialog())
                {
                    _di = dhf.SelectedDiagnosisUnit;
                    if (null != _di)
                    {
                        // The chosen unit gets a new CureID from the karte, and _bNew is set
                        // before the refresh steps so they treat it as new input.
                        _di.CureID = _pd.Karte.GenerateCureID();
                        _bNew = true;
                        RefreshDataCore();
                        ResetToothPictureEditMode();
                        RefreshBasicItems(ControlType.None);
                    }
                }
            }
        }
        #endregion
        #region _cm_Popup
        /// <summary>ポップアップメニューが表示されるようとしていました</summary>
        private void _cm_Popup(object sender, EventArgs e)
        {
            // Sets up _miHemisection from the first single-tooth site whose disease allows
            // hemisection and whose tooth is a lower hemisection target; without such a tooth the
            // item is hidden.
            if (null != _lbHistory.DataSource && 0 <= _lbHistory.SelectedIndex)
            {
                DiagnosisUnit diag = (DiagnosisUnit)((ArrayList)_lbHistory.DataSource)[_lbHistory.SelectedIndex];
                // Every site and every disease of the selected entry is scanned in order, and the
                // first qualifying tooth ends the method.
                foreach (SiteUnit site in diag.Sites)
                {
                    foreach (DiseaseUnit du in site.DiseaseUnitList)
                    {
                        DiseaseItem di = MasterBase.Master.GetDiseaseItem(du.CodeNumber);
                        // Only master diseases with AllowHemisection count, and only on sites
                        // holding exactly one tooth.
                        if (null != diag && null != di && di.AllowHemisection && site.Teeth.Count == 1)
                        {
                            foreach (ToothSite ts in site.Teeth)
                            {
                                // A tooth qualifies when it is not upper and IsHemisectionTarget
                                // is true. A Normal tooth offers splitting, a Hemisection tooth
                                // offers undoing it, and any other condition keeps the scan going.
                                if (!ts.IsUpper && ts.IsHemisectionTarget)
                                {
                                    if (ToothCondition.Normal == ts.Condition)
                                    {
                                        _miHemisection.Visible = true;
                                        _miHemisection.Text = "部位分割(&S)";
                                        _miHemisection.Tag = ts;
                                        // The tooth is kept in the menu item's Tag so the click
                                        // handler can change that same object.
                                        return;
                                    }
                                    else if (ToothCondition.Hemisection == ts.Condition)
                                    {
                                        _miHemisection.Visible = true;
                                        _miHemisection.Text = "部位分割解除(&S)";
                                        _miHemisection.Tag = ts;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached when no data source, no selection or no qualifying tooth is found.
            _miHemisection.Visible = false;
        }
        #endregion
        #region _miHemisection_Click
        /// <summary>
        /// Toggles the tooth stored by _cm_Popup: it sets Hemisection when the item text is the
        /// split label and Normal otherwise, so the label compared here must stay the same as the
        /// one set in _cm_Popup.
        /// </summary>
        private void _miHemisection_Click(object sender, EventArgs e)
        {
            if ((null != _miHemisection.Tag) && (_miHemisection.Tag is ToothSite))
            {
                ToothSite ts = (ToothSite)_miHemisection.Tag;
                if (_miHemisection.Text == "部位分割(&S)")
                {
                    ts.Condition = ToothCondition.Hemisection;
                }
                else
                {
                    ts.Condition = ToothCondition.Normal;
                }
                _lbHistory.Refresh();
            }
        }
        #endregion
        #region _tc_SelectedIndexChanged
        /// <summary>タブの選択が変更されました</summary>
        private void _tc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing changes when no tab is selected.
            if (null != _tc.SelectedTab)
            {
                // Panes are chosen by the tab's visible text: only the tab captioned "歯周処置"
                // selects _dsp, and every other tab selects _dsn.
                switch (_tc.SelectedTab.Text)
                {
                    case "歯周処置":
                    {
                        _dsCur = _dsp;
                        break;
                    }
                    default:
                    {
                        _dsCur = _dsn;
                        break;
                    }
                }
            }
        }
        #endregion
        #region _tsbNew_Click
        /// <summary>新規ボタンがクリックされました</summary>
        private void _tsbNew_Click(object sender, EventArgs e)
        {
            NewTooth();
        }
        #endregion
        #region _tsbChangeDisease_Click
        /// <summary>部位の連想ボタンがクリックされました</summary>
        private void _tsbChangeDisease_Click(object sender, EventArgs e)
        {
            // Needs a selected entry with at least one site, and a first disease on its last site,
            // that has a companion item in the master; otherwise nothing happens.
            if (0 <= _lbHistory.SelectedIndex)
            {
                DiagnosisUnit diag = (DiagnosisUnit)((ArrayList)_lbHistory.DataSource)[_lbHistory.SelectedIndex];
                if (0 < diag.Sites.Count)
                {
                    // Only the last site and its first disease are looked at; earlier sites and
                    // further diseases are ignored.
                    SiteUnit site = diag.Sites[diag.Sites.Count - 1];
                    if (0 < site.DiseaseUnitList.Count)
                    {
                        DiseaseUnit du = site.DiseaseUnitList[0];
                        CompanionItem ci = MasterBase.Master.ChangeCompanion.GetCompanionItem(du.CodeNumber);
                        if (null != ci)
                        {
                            // _ts is cleared and given a new collection built from the site's
                            // teeth, so the selector starts from that site.
                            _ts.Clear();
                            _ts.Teeth = new ToothCollection(site.Teeth);
                            // The date picker is disabled while the companion selector is shown.
                            _dtp.Enabled = false;
                            if (_pd.Karte != null)
                            {
                                _ts.PrimaryTooth = 6 > _pd.Karte.Profiles.GetAge(_dtp.Value);
                            }
                            _ts.CompanionItem = ci;
                            RejectTreatment();
                            VisibleControl(ControlType.ToothSelector);
                            // SetData runs last, after the teeth, the primary-tooth flag and
                            // CompanionItem have been set.
                            _ts.SetData();
                        }
                    }
                }
            }
        }
        #endregion
        #region _dateTimePicker_ValueChanged
        /// <summary>ざっくりしていますが、年月日は和暦で表形します。DateTimePickerのみ。</summary>
        private void _dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // A ja-JP culture whose calendar is JapaneseCalendar makes "gg" give the era name and
            // "yy" the two-digit year of that era.
            Calendar calJapan = new JapaneseCalendar();
            CultureInfo ciJapan = new CultureInfo("ja-JP");
            ciJapan.DateTimeFormat.Calendar = calJapan;
            DateTimePicker dtp = sender as DateTimePicker;
            // Only the era and era-year part is computed here; "MM" and "dd" stay in the format
            // for the picker to fill in. For a date in year 5 of an era the format becomes the era
            // name, " 05年", then MM月dd日. The sender must be a DateTimePicker, and the format is
            // rebuilt on every change so it follows era boundaries.
            dtp.CustomFormat = dtp.Value.ToString("gg yy", ciJapan) + "年MM月dd日";
        }
        #endregion
        #region _dtpFirst_ValueChanged
        /// <summary>初診日が変わりました</summary>
        void _dtpFirst_ValueChanged(object sender, EventArgs e)
        {
            // The karte is updated only when loaded, but the display text is reformatted in any
            // case.
            if ((null != _pd) && (null != _pd.Karte))
            {
                if (_dtpFirst.Checked)
                {
                    _pd.Karte.FirstDate = _dtpFirst.Value;
                }
                else
                {
                    // Unchecking the picker stores DateTime.MinValue as the first date instead of
                    // the shown value.
                    _pd.Karte.FirstDate = DateTime.MinValue;
                }
            }
            _dateTimePicker_ValueChanged(sender, e);
        }
        #endregion
        #region _btnFirstFee_Click
        /// <summary>初診料ボタンがクリックされました</summary>
        private void _btnFirstFee_Click(object sender, EventArgs e)
        {
            // The first-visit fee is added for the current date and the data is refreshed to show
            // it.
            _sp.AddFee(_dtp.Value, FeeBehavior.FirstTime);
            RefreshData();
        }
        #endregion

        #region 投稿情報
        #region SetProfileString
        /// <summary>
        /// Writes strText into the named field of the profile that applies on the _dtp date: it
        /// reads the ProfileItem, sets its Value and stores it back with SetProfileItem. Without a
        /// loaded karte it does nothing.
        /// </summary>
        private void SetProfileString(string strField, string strText)
        {
            if ((null != _pd) && (null != _pd.Karte))
            {
                Profile pr = _pd.Karte.Profiles.GetProfile(_dtp.Value);
                ProfileItem pi = pr.GetProfileItem(strField);
                pi.Value = strText;
                pr.SetProfileItem(strField, pi);
            }
        }
        #endregion
        #region _comHouseCallDistination_TextChanged
        /// <summary>訪問先のテキストが変更されました</summary>
        void _comHouseCallDistination_TextChanged(object sender, EventArgs e)
        {
            // Saves the destination text under the "HouseCallDistination" field on every text
            // change.
            this.SetProfileString("HouseCallDistination", this._comHouseCallDistination.Text);
        }
        #endregion
        #region _comHouseCallReason_TextChanged
        /// <summary>理由のテキストが変更されました</summary>
        void _comHouseCallReason_TextChanged(object sender, EventArgs e)
        {
            // Saves the reason text under the "HouseCallReason" field on every text change.
            this.SetProfileString("HouseCallReason", this._comHouseCallReason.Text);
        }
        #endregion
        #region _comHouseCall_SelectedIndexChanged
        /// <summary>訪問診療のコンボボックスの位置が変更されました</summary>
        void _comHouseCall_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A negative index, meaning no selection, is ignored.
            if ((null != _pd) && (null != _pd.Karte) && (0 <= _comHouseCall.SelectedIndex))
            {
                Profile pr = _pd.Karte.Profiles.GetProfile(_dtp.Value);
                ProfileItem pi = pr.GetProfileItem("HouseCall");
                // The selected index is cast straight to HouseCallType, so the combo items must be
                // in the same order as the enum values.
                pi.Value = (HouseCallType)_comHouseCall.SelectedIndex;
                pr.SetProfileItem("HouseCall", pi);
                // Changing Text below can raise the TextChanged handlers above, which write the
                // new text into the same profile.
                switch (_comHouseCall.SelectedIndex)
                {
                    // With no house call both texts are emptied and both boxes disabled.
                    case (int)HouseCallType.None:  // 在室
                    {
                        _comHouseCallDistination.Text = string.Empty;
                        _comHouseCallReason.Text = string.Empty;
                        _comHouseCallDistination.Enabled = false;
                        _comHouseCallReason.Enabled = false;
                        break;
                    }
                    case (int)HouseCallType.Home:  // 居宅
                    {
                        // For home visits the destination is filled in with "居宅", and the reason
                        // text is kept.
                        _comHouseCallDistination.Text = "居宅";
                        _comHouseCallDistination.Enabled = true;
                        _comHouseCallReason.Enabled = true;
                        break;
                    }
                    // These two types clear only the destination and leave the reason text as it
                    // was.
                    case (int)HouseCallType.Institution:  // 介護老人等
                    case (int)HouseCallType.AgedHouse:  // 在宅療養指導
                    {
                        _comHouseCallDistination.Text = String.Empty;
                        _comHouseCallDistination.Enabled = true;
                        _comHouseCallReason.Enabled = true;
                        break;
                    }
                    default:
                    {
                        break;
                    }
                }
            }
        }
        #endregion

        #region _tssbHandicap_SelectedIndexChanged
        /// <summary>
        /// Maps the selected index to a FeeType and raises HandicapFeeClick: 1 gives Handicapped, 2
        /// gives HandicapAll, and any other index, including 0 and -1, gives None.
        /// </summary>
        private void _tssbHandicap_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (HandicapFeeClick != null)
            {
                // Nothing is computed or raised when no handler is attached.
                FeeType ft = FeeType.None;
                if (_tscbHandicap.SelectedIndex == 1)
                {
                    ft = FeeType.Handicapped;
                }
                else if (_tscbHandicap.SelectedIndex == 2)
                {
                    ft = FeeType.HandicapAll;
                }
                HandicapFeeClick(ft, null);
            }
        }
        #endregion
        #region _tscbExtra_SelectedIndexChanged
        /// <summary>
        /// Maps the selected index to an ExtraFeeType and raises ExtraFeeClick: 1 is AfterHour, 2
        /// Holiday, 3 Midnight, and every other index None.
        /// </summary>
        private void _tscbExtra_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ExtraFeeClick != null)
            {
                ExtraFeeType ef = ExtraFeeType.None;
                if (_tscbExtra.SelectedIndex == 1)
                {
                    ef = ExtraFeeType.AfterHour;
                }
                else if (_tscbExtra.SelectedIndex == 2)
                {
                    ef = ExtraFeeType.Holiday;
                }
                else if (_tscbExtra.SelectedIndex == 3)
                {
                    ef = ExtraFeeType.Midnight;
                }
                ExtraFeeClick(ef, null);
            }
        }
        #endregion

        #region _tsbEditOralInfo_Click
        /// <summary>口腔情報の編集がクリックされました</summary>
        private void _tsbEditOralInfo_Click(object sender, EventArgs e)
        {
            // Data is refreshed only when the edit form reports a change by returning true.
            if (GlobalMethod.ShowEditToothForm(EditToothForm.EditType.MT, _pd))
            {
                RefreshDataCore();
            }
        }
        #endregion
        #endregion

        #region 矯正パネル
        #region ChangeOrthodonticPaneView
        /// <summary>矯正パネルの見え方を変更</summary>
        private void ChangeOrthodonticPaneView(bool bNormal)
        {
            // The normal input groups and _gbo are set to opposite visibility, so exactly one of
            // the two views shows.
            _gbOrthodonticsDiagnosis.Visible
            = _gbOrthodnticsAppliance.Visible
            = _gbToothNumber.Visible
            = _comOrthodonticsAppliance.Visible
            = _gbProgress.Visible = bNormal;
            _gbo.Visible = !bNormal;
        }
        #endregion
        #region _btnO_Click
        /// <summary>O処置ボタンがクリックされました</summary>
        void _btnO_Click(object sender, EventArgs e)
        {
            // With no teeth in _rs the user is asked whether to continue. No is the default
            // button, and any answer other than Yes cancels.
            if ((0 == _rs.Teeth.Count)
            && (DialogResult.Yes != MessageBox.Show(
                        "部位の登録がありません。処置項目によっては部位の登録がないと算定できない項目があります。このまま継続しますか？",
                        Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)))
            {
                return;
            }
            // The sender must be a Button: its text, prefixed with "矯正:", is the activity name
            // passed to Collect, which is how the buttons made in AddExtention pick their
            // activity.
            Button b = sender as Button;
            Activity a = MasterBase.GetActivityMaster(_dtp.Value);
            // A new completed DiagnosisUnit with a new CureID is built around a new site holding
            // the teeth of _rs. The teeth are added after construction, and the unit holds the
            // same su object.
            SiteUnit su = new SiteUnit();
            DiagnosisUnit di = _pd.Karte.GetDiagnosisUnit(_dtp.Value);
            DiagnosisUnit di2 = new DiagnosisUnit(su, _pd.Karte.GenerateCureID());
            su.Teeth.AddRange(_rs.Teeth);
            di2.Completed = true;
            // Collect works on the activity master valid on the _dtp date.
            ActivityResult ar = a.Collect(di2, "矯正:" + b.Text, _dtp.Value, false, false, AdditionalType.None, true, null);
            // A null result changes nothing; an empty treatment list shows an error and keeps the
            // input view.
            if (null != ar)
            {
                if (0 == ar.TreatmentList.Count)
                {
                    Util.ShowErrorMessage("既に算定されているか算定できる処置がありません");
                    return;
                }
                // Only a result that holds treatments switches to the result view and is handed to
                // _dso.
                ChangeOrthodonticPaneView(false);
                _dso.SetActivityResult(ar, null);
            }
        }
        #endregion
        #region _btnOrthodonticTreatmentCommit_Click
        /// <summary>矯正作成部分の決定ボタンがクリックされました</summary>
        void _btnOrthodonticTreatmentCommit_Click(object sender, EventArgs e)
        {
            // Whatever happens, the method ends by restoring the input view and clearing _dso.
            ActivityResult ar = _dso.GetActivityResult();
            if (null != ar)
            {
                // Without a DiagnosisCommit handler the result is discarded and nothing is
                // committed.
                if (null != DiagnosisCommit)
                {
                    Activity a = MasterBase.GetActivityMaster(_dtp.Value);
                    // The pack's Assumption is passed when the activity name has a pack; otherwise
                    // ActivityAssumption.None is passed.
                    ActivityPack ap = a.GetActivityPack(ar.ActivityName);
                    // The fee behavior is Ask by default and becomes Normal when the karte is
                    // orthodontic and already has rows.
                    FeeBehavior fb = FeeBehavior.Ask;
                    // 再診料等を除く矯正の主な処置が既に入力されているか調べ分岐する
                    if (this._pd.Karte.IsOrthodontics && 0 < this._pd.Karte.Rows.Count)
                    {
                        fb = FeeBehavior.Normal;
                    }
                    // Also passes _trsOption and the invalid teeth of _ts; a returned unit is
                    // marked completed.
                    DiagnosisUnit di = DiagnosisCommit(ar, ap != null ? ap.Assumption : ActivityAssumption.None, fb, _trsOption, this._ts.InvalidTeeth);
                    if (null != di)
                    {
                        di.Completed = true;
                    }
                    RefreshBasicPane();
                    _sp.Focus();
                }
            }
            ResumeOrthodonticPaneView();
        }
        #endregion
        #region _btnOrthodonticTreatmentReject_Click
        /// <summary>矯正作成部分の拒否ボタンがクリックされました</summary>
        void _btnOrthodonticTreatmentReject_Click(object sender, EventArgs e)
        {
            ResumeOrthodonticPaneView();
        }
        #endregion
        #region ResumeOrthodonticPaneView
        /// <summary>矯正パネルを復帰させる</summary>
        void ResumeOrthodonticPaneView()
        {
            // The view is switched back before _dso is cleared.
            ChangeOrthodonticPaneView(true);
            _dso.ClearData();
        }
        #endregion
        #region _btnClearO_Click
        /// <summary>矯正のクリアボタンをクリックされました。</summary>
        void _btnClearO_Click(object sender, EventArgs e)
        {
            // This button passes true to ClearJaw, while the Lower button further down passes
            // false.
            _rs.ClearJaw(true);
        }
        #endregion
        #region _btnOrthodonticsDiagnosis_Click
        /// <summary>矯正の診断歯のボタンがクリックされました</summary>
        void _btnOrthodonticsDiagnosis_Click(object sender, EventArgs e)
        {
            // Loads a new ToothCollection built from the karte's orthodontic diagnosis teeth into
            // _rs.
            _rs.Teeth = new ToothCollection(this._pd.Karte.OrthodonticsDiagnosisTeeth);
        }
        #endregion
        #region _btnOrthodonticsAppliance_Click
        /// <summary>矯正の装置歯のボタンがクリックされました</summary>
        void _btnOrthodonticsAppliance_Click(object sender, EventArgs e)
        {
            // Loads a new ToothCollection built from the karte's orthodontic appliance teeth into
            // _rs.
            _rs.Teeth = new ToothCollection(this._pd.Karte.OrthodonticsApplianceTeeth);
        }
        #endregion
        #region SetOrthodonticsApplianceAttachPane
        /// <summary>
        /// Rebuilds the extra buttons in _flpOrthodonticsApplianceAttach for the karte's current
        /// appliance.
        /// </summary>
        private void SetOrthodonticsApplianceAttachPane()
        {
            // The panel is emptied even when no karte is loaded, so it is left empty in that case.
            _flpOrthodonticsApplianceAttach.Controls.Clear();
            if ((null != _pd) && (null != _pd.Karte))
            {
                // Only the first entry of _oaa whose appliance matches is used; when none matches
                // the panel stays empty.
                foreach (OrthodonticsApplianceAttach oaa in _oaa)
                {
                    if (oaa.OrthodonticsAppliance == _pd.Karte.OrthodonticsAppliance)
                    {
                        foreach (string strAttach in oaa.Buttons)
                        {
                            AddExtention(strAttach, Color.LightCyan);
                        }
                        // After that entry's own buttons in LightCyan, a Pink "付加装置" button is
                        // always added last.
                        AddExtention("付加装置", Color.Pink);
                        break;
                    }
                }
            }
        }
        #endregion
        #region AddExtention
        /// <summary>
        /// Adds an auto-sized button with the given text and back color to the attach panel.
        /// </summary>
        private void AddExtention(string s, Color cr)
        {
            Button b = new Button();
            b.BackColor = cr;
            b.Text = s;
            b.AutoSize = true;
            // Every added button shares _btnO_Click, which takes the activity name from the button
            // text.
            b.Click += new EventHandler(this._btnO_Click);
            _flpOrthodonticsApplianceAttach.Controls.Add(b);
        }
        #endregion
        #region _comOrthodonticsAppliance_SelectedIndexChanged
        /// <summary>装置が変更されました</summary>
        void _comOrthodonticsAppliance_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((null != _pd) && (null != _pd.Karte))
            {
                // The index is cast straight to OrthodonticsAppliance, so the combo items must
                // follow the enum order; the attach buttons are rebuilt for the new value.
                _pd.Karte.OrthodonticsAppliance = (OrthodonticsAppliance)_comOrthodonticsAppliance.SelectedIndex;
                SetOrthodonticsApplianceAttachPane();
            }
        }
        #endregion
        #region _btnOrthodonticFirstDate_Click
        /// <summary>初回算定日をクリックされました</summary>
        private void _btnOrthodonticFirstDate_Click(object sender, EventArgs e)
        {
            if ((null != _pd) && (null != _pd.Karte))
            {
                // Passes no caption, unlike the other date buttons, and writes the picked date
                // into the same FirstDate that _dtpFirst sets.
                StartDateForm sdf = new StartDateForm(_dtp.Value, Global.Now, null);
                if (DialogResult.OK == sdf.ShowDialog())
                {
                    // The basic pane is refreshed only after a date has been confirmed.
                    _pd.Karte.FirstDate = sdf.Date;
                    RefreshBasicPane();
                }
            }
        }
        #endregion
        #region _btnOrthodonticStartDate_Click
        /// <summary>開始日をクリックされました</summary>
        private void _btnOrthodonticStartDate_Click(object sender, EventArgs e)
        {
            if ((null != _pd) && (null != _pd.Karte))
            {
                // The picked date becomes the orthodontic diagnosis start date.
                StartDateForm sdf = new StartDateForm(_dtp.Value, Global.Now, "診断料初回算定日");
                if (DialogResult.OK == sdf.ShowDialog())
                {
                    _pd.Karte.OrthodonticsDiagnosisStartDate = sdf.Date;
                    RefreshBasicPane();
                }
            }
        }
        #endregion
        #region _btnDynamicTreatmentStartDate_Click
        /// <summary>動的処置開始日指定ボタンがクリックされました</summary>
        private void _btnDynamicTreatmentStartDate_Click(object sender, EventArgs e)
        {
            if ((null != _pd) && (null != _pd.Karte))
            {
                // The picked date becomes the dynamic treatment start date.
                StartDateForm sdf = new StartDateForm(_dtp.Value, Global.Now, "動的処置開始日");
                if (DialogResult.OK == sdf.ShowDialog())
                {
                    _pd.Karte.DynamicTreatmentStartDate = sdf.Date;
                    RefreshBasicPane();
                }
            }
        }
        #endregion
        #region _rbDiagnosis_CheckedChanged
        /// <summary>顎口腔疾患診断料の一般、外科か特定の疾患かが変更されました</summary>
        private void _rbDiagnosis_CheckedChanged(object sender, EventArgs e)
        {
            if ((null != _pd) && (null != _pd.Karte))
            {
                // Only the state of _rbDiagnosis2 counts, so whichever radio button raised the
                // event, IsSurgical ends up true exactly when _rbDiagnosis2 is checked.
                _pd.Karte.IsSurgical = _rbDiagnosis2.Checked;
            }
        }
        #endregion
        #region _btnOrthodonticPrevDate_Click
        /// <summary>顎口腔疾患診断料の前回算定日</summary>
        private void _btnOrthodonticPrevDate_Click(object sender, EventArgs e)
        {
            if ((null != _pd) && (null != _pd.Karte))
            {
                // The picked date becomes the previous orthodontic diagnosis date.
                StartDateForm sdf = new StartDateForm(_dtp.Value, Global.Now, "診断料前回算定日");
                if (DialogResult.OK == sdf.ShowDialog())
                {
                    _pd.Karte.OrthodonticsDiagnosisPrevDate = sdf.Date;
                    RefreshBasicPane();
                }
            }
        }
        #endregion
        #region _btnClearOLower_Click
        /// <summary>矯正のクリアボタンをクリックされました。</summary>
        void _btnClearOLower_Click(object sender, EventArgs e)
        {
            // Same as _btnClearO_Click, but passes false to ClearJaw.
            _rs.ClearJaw(false);
        }
        #endregion
        #endregion

        #region コメントパネル
        #region UpdateCommentNode
        /// <summary>コメントのノード情報を更新します</summary>
        public void UpdateCommentNode()
        {
            // Tree, list, _cbComment and text are all cleared before the tree is rebuilt, so no
            // old entries remain.
            _tvComment.Nodes.Clear();
            _lvComment.Items.Clear();
            _cbComment.Clear();
            _tbComment.Text = string.Empty;
            // Without a loaded master the tree stays empty, but the house call combo is still set
            // up.
            if (null != MasterBase.Master)
            {
                SetNodes(_tvComment.Nodes, MasterBase.Master.Comment.Comments.Child);
            }
            SetHouseCallComboBox();
        }
        #endregion
        #region SetNodes
        /// <summary>ノードを設定します</summary>
        private void SetNodes(TreeNodeCollection tnc, ArrayList al)
        {
            // Recursively copies the comment tree into TreeNodes.
            foreach (CommentItem ci in al)
            {
                // Only Group items become nodes, so items of other types, and anything below them,
                // are not added to the tree.
                if (ci.Type == CommentType.Group)
                {
                    TreeNode tn = new TreeNode();
                    tn.Text = ci.Text;
                    tn.ImageIndex = (int)ci.Type;
                    tn.SelectedImageIndex = (int)ci.Type;
                    // The Tag holds the comment ID as an int; FindNode and GetCommentItem cast it
                    // back.
                    tn.Tag = ci.ID;
                    tnc.Add(tn);
                    SetNodes(tn.Nodes, ci.Child);
                }
            }
        }
        #endregion
        #region SetNode
        /// <summary>指定されたコメントインデックスのノードを捜し出し表示させます</summary>
        private bool SetNode(int idComment, CommentItem ciParam)
        {
            // Depth-first search under ciParam for the item with idComment; on success the
            // matching tree node is expanded and selected, which also raises AfterSelect.
            foreach (CommentItem ci in ciParam.Child)
            {
                if (ci.ID == idComment)
                {
                    // 改行であるか判断
                    TreeNode tn = FindNode(ci.ID, _tvComment.Nodes);
                    // Items that are not groups have no node, so the parent's node is tried next.
                    if (null == tn)
                    {
                        tn = FindNode(ciParam.ID, _tvComment.Nodes);
                    }
                    if (null != tn)
                    {
                        // The node is expanded before being selected.
                        tn.Expand();
                        _tvComment.SelectedNode = tn;
                        return true;
                    }
                }
                // The search goes deeper even below an item whose ID matched but whose node was
                // not found, and stops at the first true.
                if (SetNode(idComment, ci))
                {
                    return true;
                }
            }
            // False means no node was selected anywhere under ciParam.
            return false;
        }
        #endregion
        #region FindNode
        /// <summary>指定されたコメントインデックスと同じノードを捜して返す</summary>
        private TreeNode FindNode(int idComment, TreeNodeCollection tnc)
        {
            // Depth-first search of the tree for a node whose int Tag equals idComment; every node
            // must carry an int Tag.
            foreach (TreeNode tn in tnc)
            {
                if (idComment == (int)tn.Tag)
                {
                    // 項目が選択された場合は親ノードである改行を選択する
                    if (tn.ImageIndex == 1)
                    {
                        // A matched node with ImageIndex 1 yields its parent; any other matched
                        // node is returned itself.
                        return tn.Parent;
                    }
                    else
                    {
                        return tn;
                    }
                }
                {
                    // Child nodes are searched only when the node itself did not match.
                    TreeNode tnfn = FindNode(idComment, tn.Nodes);
                    if (null != tnfn)
                    {
                        return tnfn;
                    }
                }
            }
            // Null is returned when no node in this branch matches.
            return null;
        }
        #endregion
        #region _tvComment_AfterSelect
        /// <summary>ノードが選択された</summary>
        void _tvComment_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The list is emptied and the override button disabled on every selection, even when
            // no comment item is found.
            _lvComment.Items.Clear();
            _btnOverrideComment.Enabled = false;
            TreeNode tn = e.Node;
            // Looks up the master item by the node's int Tag.
            CommentItem ci = GetCommentItem(tn);
            if (null != ci)
            {
                ArrayList al = ci.Child;
                foreach (CommentItem ci2 in al)
                {
                    // Only the Text-type children of the selected group are listed, each with its
                    // CommentItem kept in the Tag.
                    if (ci2.Type == CommentType.Text)
                    {
                        ListViewItem lvi = new ListViewItem(ci2.Text, (int)ci2.Type);
                        lvi.Tag = ci2;
                        _lvComment.Items.Add(lvi);
                    }
                }
            }
        }
        #endregion
        #region GetCommentItem
        private CommentItem GetCommentItem(TreeNode tn)
        {
            // Searches from the root of the master comments, so MasterBase.Master must be loaded.
            return GetCommentItem(tn, MasterBase.Master.Comment.Comments.Child);
        }
        #endregion
        #region GetCommentItem
        /// <summary>
        /// Depth-first search of alComments and their children for the item whose ID equals the
        /// node's Tag; the first match is returned, and null when there is none.
        /// </summary>
        private CommentItem GetCommentItem(TreeNode tn, ArrayList alComments)
        {
            foreach (CommentItem ci in alComments)
            {
                if ((int)tn.Tag == ci.ID)
                {
                    return ci;
                }
                else
                {
                    CommentItem ci2 = GetCommentItem(tn, ci.Child);
                    if (null != ci2)
                    {
                        return ci2;
                    }
                }
            }
            return null;
        }
        #endregion
        #region _lvComment_SelectedIndexChanged
        /// <summary>リストビューで選択されました</summary>
        void _lvComment_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Inserts the chosen text comment into _tbComment; this happens only with _kc set and
            // exactly one list item selected.
            if (null != _kc)
            {
                if (1 == _lvComment.SelectedItems.Count)
                {
                    if (_lvComment.SelectedItems[0].Tag is CommentItem)
                    {
                        ListViewItem lvi = _lvComment.SelectedItems[0];
                        CommentItem ci = lvi.Tag as CommentItem;
                        if (ci.Type == CommentType.Text)
                        {
                            // _kc.ID is set to the chosen comment before the text changes.
                            _kc.ID = ci.ID;
                            // The comment replaces the current selection at the caret. With text
                            // "abcdef", SelectionStart 2 and SelectionLength 2, strHead is "ab"
                            // and strTail "ef", so inserting "X" gives "abXef".
                            string strHead = _tbComment.Text.Substring(0, _tbComment.SelectionStart);
                            string strTail = _tbComment.Text.Substring(_tbComment.SelectionStart + _tbComment.SelectionLength);
                            string strAdd = strHead + ci.Text + strTail;
                            // The combined text goes through _cbComment.CreateControl and the
                            // result becomes the new text. Setting it raises
                            // _tbComment_TextChanged, which copies it to _kc and marks _sp dirty.
                            _tbComment.Text = _cbComment.CreateControl(strAdd, _tbComment);
                            _tbComment.SelectAll();
                            if (_btnOverrideComment.Visible)
                            {
                                // When the override button is shown, it is enabled only if the
                                // master's alternate ID for _strActivityName and
                                // _strCureDescriptionName differs from the comment just chosen.
                                _btnOverrideComment.Enabled = MasterBase.Master.Comment.CommentPairs.GetAlternateID(_strActivityName, _strCureDescriptionName) != _kc.ID;
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region _tbComment_TextChanged
        /// <summary>コメント１のテキストボックスが変更されました</summary>
        void _tbComment_TextChanged(object sender, EventArgs e)
        {
            // Text edits are ignored while _kc is null.
            if (null != _kc)
            {
                // Every text change is copied straight into _kc.Text.
                _kc.Text = _tbComment.Text;
                // コントロールのDirtyを立てるイベントを発行
                _sp.SetDirty();
                // Repaints _sp so the changed comment shows.
                _sp.Invalidate();
            }
        }
        #endregion
        #region _tbComment_KeyDown
        /// <summary>キーが押されました</summary>
        void _tbComment_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier flags, so only plain Delete and Backspace match, not Shift
            // or Ctrl combinations. The handler runs before the text box removes anything, so it
            // still sees the text and selection as they were before the key.
            switch (e.KeyData)
            {
                // With a selection, DeleteSite is given the selected range and _susComment.
                // Without one, only a '☆' directly at the caret is looked at.
                case Keys.Delete:
                {
                    // The bounds check on SelectionStart keeps the character index inside the
                    // text.
                    if (_tbComment.SelectionLength > 0)
                    {
                        GlobalMethod.DeleteSite(_tbComment.Text, _tbComment.SelectionStart, _tbComment.SelectionLength, _susComment);
                    }
                    else if (null != _tbComment.Text
                    && 0 <= _tbComment.SelectionStart && _tbComment.SelectionStart <= _tbComment.TextLength - 1
                    && _tbComment.Text[_tbComment.SelectionStart] == '☆')
                    {
                        // The position GetSitePosition returns for that '☆' is used as an index
                        // into _susComment and range-checked before the entry is removed.
                        int nPosition = GlobalMethod.GetSitePosition(_tbComment.Text, _tbComment.SelectionStart);
                        if (0 <= nPosition && nPosition < _susComment.Count)
                        {
                            _susComment.RemoveAt(nPosition);
                        }
                    }
                    break;
                }
                // Same as Delete, but the character looked at is the one just before the caret, so
                // a caret at 0 removes nothing.
                case Keys.Back:
                {
                    if (_tbComment.SelectionLength > 0)
                    {
                        GlobalMethod.DeleteSite(_tbComment.Text, _tbComment.SelectionStart, _tbComment.SelectionLength, _susComment);
                    }
                    else if (0 < _tbComment.SelectionStart && _tbComment.SelectionStart <= _tbComment.TextLength
                    && _tbComment.Text[_tbComment.SelectionStart - 1] == '☆')
                    {
                        // Passes SelectionStart - 1 so the '☆' before the caret is the one whose
                        // site entry is removed.
                        int nPosition = GlobalMethod.GetSitePosition(_tbComment.Text, _tbComment.SelectionStart - 1);
                        if (0 <= nPosition && nPosition < _susComment.Count)
                        {
                            _susComment.RemoveAt(nPosition);
                        }
                    }
                    break;
                }
                default:
                {
                    break;
                }
            }
        }
        #endregion
        #region _cbPrintSummary_CheckedChanged
        /// <summary>サマリーに印刷するチェックが変更された</summary>
        void _cbPrintSummary_CheckedChanged(object sender, EventArgs e)
        {
            // As with the text, the flag is stored only when _kc is set, and _sp is marked dirty
            // and repainted.
            if (null != _kc)
            {
                _kc.PrintSummary = _cbPrintSummary.Checked;
                // コントロールのDirtyを立てるイベントを発行
                _sp.SetDirty();
                _sp.Invalidate();
            }
        }
        #endregion
        #region _btnCommentTeeth_Click
        /// <summary>コメント１の部位ボタンがクリックされました</summary>
        void _btnCommentTeeth_Click(object sender, EventArgs e)
        {
            // The dialog gets bOverrideExist as true, and the karte's primary-tooth default, only
            // when a karte is loaded; otherwise both are false.
            bool bOverrideExist = false;
            bool bPrimaryCheck = false;
            if ((null != _pd) && (null != _pd.Karte))
            {
                bOverrideExist = true;
                bPrimaryCheck = _pd.Karte.GetPrimaryToothDefaultCheck();
            }
            ToothNumberForm tnf = new ToothNumberForm(bOverrideExist, bPrimaryCheck);
            // Finds the site at the caret in _tbComment; when there is one the dialog starts with
            // its teeth, otherwise with the dialog's default.
            SiteUnit su = GlobalMethod.GetSite(_tbComment.Text, _tbComment.SelectionStart, _susComment);
            if (null != su)
            {
                tnf.Teeth = new ToothCollection(su.Teeth);
            }
            if (DialogResult.OK == tnf.ShowDialog())
            {
                // ApplyTeeth is called on OK even when no site was found at the caret (su is then
                // null), and _sp is marked dirty afterwards.
                ApplyTeeth(su, tnf);
                _sp.SetDirty();
            }
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
