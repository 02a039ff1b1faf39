/*
 * Drives the treatment-entry control: it wires its child panes when it loads, fills them from a
 * patient's chart, and redraws the list of treatments still in progress, the tooth picture and the
 * self-pay (P) panes. SetPatientData resets every input, stores the PatientData in _pd, copies
 * profile values for the record date in _dtp into the controls, and then calls RefreshDataCore and
 * RefreshBasicItems. Most button handlers from _ptpG1 and _ptpG2 only call ShowToothSelector with
 * an ActivityAssumption. SPTClicked and SpecailMedicineClicked build or reuse a DiagnosisUnit in
 * _di, run the date's activity master's Collect on it, and pass any result to DoDiagnosisCommit.
 * Most handlers here read _pd.Karte, so SetPatientData has to run before them.
 */
namespace GarreRen.AllaRa
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    /// <summary>
    /// 診療内容の入力画面
    /// </summary>
    public partial class OperationCenter : UserControl
    {
        /// <summary>
        /// OnLoadイベント
        /// </summary>
        /// <param name="e">
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            // 基底クラスのイベントの発生
            base.OnLoad(e);

            // 床用装置関連入力画面の設定
            this._rs.VisibleControls(false, false, true);

            // The activity selector's clicks go to ActivityClicked and UnsetChargeClicked. Both
            // tooth selectors, _ts and _pts, are given the same Commit and Reject handlers, so
            // those handlers get commits from either selector.
            this._as.Clicked += new ClickEventHandler(this.ActivityClicked);

            this._as.UnsetCharge += new ClickEventHandler(this.UnsetChargeClicked);

            this._ts.Commit += new ClickEventHandler(this.ToothSelectorCommit);

            this._ts.Reject += new ClickEventHandler(this.ToothSelectorReject);

            this._pts.Commit += new ClickEventHandler(this.ToothSelectorCommit);

            this._pts.Reject += new ClickEventHandler(this.ToothSelectorReject);

            // The normal tooth selector starts visible and the self-pay one starts hidden;
            // SetPatientData hides _pts again each time a patient is loaded.
            this._ts.VisibleControls(true);

            this._pts.VisibleControls(false);

            // 一般歯科の場合の処理
            if (!Global.Setting.GeneralClinic)
            {
                // These tab pages are taken out of the collection, not just hidden, based on the
                // clinic settings read once at load, so nothing else in this control brings them
                // back.
                this._tc.TabPages.Remove(this._tpP);
                this._tc.TabPages.Remove(this._tpBasic);
                this._tc.TabPages.Remove(this._tpNormal);
            }

            // 矯正科の場合の処理
            if (!Global.Setting.Orthodontic)
            {
                // Orthodontic pages are dropped when the orthodontic setting is off;
                // SetPatientData only selects _tpOrthodontic or _tpOrthodonticBase when that
                // setting is on.
                this._tc.TabPages.Remove(this._tpOrthodontic);
                this._tc.TabPages.Remove(this._tpOrthodonticBase);
            }

            // 総合診療コメントペインタブの表示設定
            if (!Global.Setting.CommentPane)
            {
                // The comment tab is removed when the comment pane setting is off; ShowCommentPane
                // still assigns _tpComment as the selected tab.
                this._tc.TabPages.Remove(this._tpComment);
            }

            // 自費画面生成日の設定
            this.ChangePActivityPaneGeneration(Global.Now);

            // 自費処置－改正前－一回目の時の初期設定
            this._ptpG1.ExamineClicked += new EventHandler(this.ExamineClicked);

            // The same handler methods are attached to both generation panes, so a handler behaves
            // the same whichever pane raised the event; ChangePActivityPaneGeneration decides
            // which one is visible.
            this._ptpG1.ConsultancyFeeClicked += new EventHandler(this.ConsultancyFeeClicked);

            this._ptpG1.ScalingClicked += new EventHandler(this.ScalingClicked);

            this._ptpG1.SRPClicked += new EventHandler(this.SRPClicked);

            this._ptpG1.PCurClicked += new EventHandler(this.PCurClicked);

            this._ptpG1.ReScalingClicked += new EventHandler(this.ReScalingClicked);

            this._ptpG1.ReSRPClicked += new EventHandler(this.ReSRPClicked);

            this._ptpG1.RePCurClicked += new EventHandler(this.RePCurClicked);

            this._ptpG1.SpecailMedicineClicked += new EventHandler(this.SpecailMedicineClicked);

            this._ptpG1.SurgicalOperationClicked += new EventHandler(this.SurgicalOperationClicked);

            this._ptpG1.HouseCallClicked += new EventHandler(this.HouseCallClicked);

            this._ptpG1.SPTClicked += new EventHandler(this.SPTClicked);

            this._ptpG1.SPTExamineClicked += new EventHandler(this.SPTExamineClicked);

            this._ptpG1.SPTSurgicalOperationClicked += new EventHandler(this.SPTSurgicalOperationClicked);

            this._ptpG1.BasicTreatmentClicked += new EventHandler(this.BasicTreatmentClicked);

            // 自費処置－改正後－二回目の時の初期設定
            this._ptpG2.ExamineClicked += new EventHandler(this.ExamineClicked);

            this._ptpG2.ConsultancyFeeClicked += new EventHandler(this.ConsultancyFeeClicked);

            this._ptpG2.ScalingClicked += new EventHandler(this.ScalingClicked);

            this._ptpG2.SRPClicked += new EventHandler(this.SRPClicked);

            this._ptpG2.PCurClicked += new EventHandler(this.PCurClicked);

            this._ptpG2.ReScalingClicked += new EventHandler(this.ReScalingClicked);

            this._ptpG2.ReSRPClicked += new EventHandler(this.ReSRPClicked);

            this._ptpG2.RePCurClicked += new EventHandler(this.RePCurClicked);

            this._ptpG2.SpecailMedicineClicked += new EventHandler(this.SpecailMedicineClicked);

            this._ptpG2.SurgicalOperationClicked += new EventHandler(this.SurgicalOperationClicked);

            this._ptpG2.HouseCallClicked += new EventHandler(this.HouseCallClicked);

            this._ptpG2.SPTClicked += new EventHandler(this.SPTClicked);

            this._ptpG2.SPTExamineClicked += new EventHandler(this.SPTExamineClicked);

            this._ptpG2.SPTSurgicalOperationClicked += new EventHandler(this.SPTSurgicalOperationClicked);

            this._ptpG2.BasicTreatmentClicked += new EventHandler(this.BasicTreatmentClicked);

            // Only the post-revision pane, _ptpG2, raises PartialExamineClicked; _ptpG1 has no
            // such subscription.
            this._ptpG2.PartialExamineClicked += new EventHandler(this.PartialExamineClicked);

            // The date pickers' ValueChanged handler is called directly so its date-dependent
            // setup runs once for the starting values of _dtp and _dtpFirst. It receives null as
            // its EventArgs here.
            this._dateTimePicker_ValueChanged(this._dtp, null);
           
            this._dateTimePicker_ValueChanged(this._dtpFirst, null);

            // ツールチップの設定
            this.ActivateToolTip();

            // 総合診療ツリーノートの設定
            this.UpdateCommentNode();
        }

        /// <summary>
        /// 訪問診療ComboBoxに値を設定する
        /// </summary>
        public void SetHouseCallComboBox()
        {
            // 訪問診療コメントアイテムの取得
            CommentItem ci = MasterBase.Master.Comment.GetCommentItem("訪問診療");

            // Both lists are emptied first so repeated calls don't pile up entries. When the
            // house-call comment item or either child item is missing from the master, that combo
            // stays empty.
            this._comHouseCallDistination.Items.Clear();

            // Cleared even when the master has no house-call item, so stale reasons from an
            // earlier fill never remain.
            this._comHouseCallReason.Items.Clear();

            // 訪問診療コメントアイテムが取得できたときには
            if (ci != null)
            {
                // 訪問先の取得
                CommentItem item = ci.GetChildCommentItem("訪問先");

                // 訪問先が取得できたときには
                if (item != null)
                {
                    // 訪問先ComboBOxに訪問先を追加する
                    this._comHouseCallDistination.Items.AddRange(item.Child.ToArray());
                }

                // 訪問理由の取得
                item = ci.GetChildCommentItem("訪問理由");

                // 訪問理由が取得できたときには
                if (item != null)
                {
                    // 訪問理由ComboBoxに訪問理由を追加する
                    this._comHouseCallReason.Items.AddRange(item.Child.ToArray());
                }
            }
        }

        /// <summary>
        /// 診査ボタンのClickEvent
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void ExamineClicked(object sender, EventArgs e)
        {
            // ExamineEventArgs
            if (e.GetType() == typeof(ExamineEventArgs))
            {
                // The type check uses exact equality, so only an ExamineEventArgs itself (not a
                // subclass) takes these branches. With New, PStage is set to 0 when Index is 0 or
                // 1 and to Index otherwise (Index 3 gives 3), and control then falls through to
                // open the tooth selector. Any other EventArgs also just opens the selector.
                ExamineEventArgs arg = (ExamineEventArgs)e;

                // 診査の新規登録
                if (arg.New)
                {
                    // 診査段階を設定する
                    this._pd.Karte.PStage = arg.Index < 2 ? 0 : arg.Index; 
                }
                else if (arg.Jump)
                {
                    // 診査回数を計算する
                    int iComp = arg.Index;

                    // A Jump converts the button index to an examination count. With PStage above
                    // 1 the count is shifted down by PStage - 1: Index 5 with PStage 3 gives 3.
                    // With PStage 0 or 1 the index is used unchanged.
                    if (this._pd.Karte.PStage > 1)
                    {
                        iComp -= this._pd.Karte.PStage - 1;
                    }

                    // 行位置を取得する
                    int iIndex = this._pd.Karte.GetRowIndexFromExamine(iComp);

                    // A negative row index means the chart has no row for that examination, and
                    // then the smart pane's current row is left alone.
                    if (iIndex >= 0)
                    {
                        // Moves the smart pane's current row to the row found for that
                        // examination.
                        this._sp.SetRowIndex(iIndex);
                    }

                    // A Jump only moves the cursor; it returns before the tooth selector would be
                    // shown.
                    return;
                }
            }

            // 診査ボタンのClickイベント
            this.ShowToothSelector(ActivityAssumption.PExamine);
        }

        /// <summary>
        /// 自費SPT診査ボタンのClickEvent
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void SPTExamineClicked(object sender, EventArgs e)
        {
            // 自費SPTの診査ボタンのClickイベント
            this.ShowToothSelector(ActivityAssumption.SPTExamine);
        }

        /// <summary>
        /// 対診料ボタンのClickEvent
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void ConsultancyFeeClicked(object sender, EventArgs e)
        {
            // 対診料ボタンのClickイベント
            this.ShowToothSelector(ActivityAssumption.PConsultancyFee);
        }

        /// <summary>
        /// スケーリングボタンのClickEvent
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void ScalingClicked(object sender, EventArgs e)
        {
            // スケーリングボタンのClickイベント
            this.ShowToothSelector(ActivityAssumption.Scaling);
        }
        
        /// <summary>
        /// ＳＲＰボタンのClickEvent
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void SRPClicked(object sender, EventArgs e)
        {
            // ＳＲＰボタンのClickイベント
            this.ShowToothSelector(ActivityAssumption.SRP);
        }

        /// <summary>
        /// ＰＣＵＲボタンのClickEvent
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void PCurClicked(object sender, EventArgs e)
        {
            // ＰＣＵＲボタンのClickイベント
            this.ShowToothSelector(ActivityAssumption.PCur);
        }

        /// <summary>
        ///  再スケーリングボタンのClickEvent
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void ReScalingClicked(object sender, EventArgs e)
        {
            // 再スケーリングボタンのClickEvent
            this.ShowToothSelector(ActivityAssumption.ReScaling);
        }

        /// <summary>
        ///  再ＳＲＰボタンのClickEvent
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void ReSRPClicked(object sender, EventArgs e)
        {
            // 再ＳＲＰボタンのClickEvent
            this.ShowToothSelector(ActivityAssumption.ReSRP);
        }

        /// <summary>
        /// 再ＰＣＵＲボタンのClickEvent
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void RePCurClicked(object sender, EventArgs e)
        {
            // 再ＰＣＵＲボタンのClickイベント
            this.ShowToothSelector(ActivityAssumption.RePCur);
        }

        /// <summary>
        /// 自費保険基本療養費
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void BasicTreatmentClicked(object sender, EventArgs e)
        {
            // 基本治療ボタンのClickイベント
            this.ShowToothSelector(ActivityAssumption.PBasicTreatment);
        }

        /// <summary>
        /// 自費保険部分的に詳しく診査する場合
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void PartialExamineClicked(object sender, EventArgs e)
        {
             // 部分的に詳しく診査する場合ボタンのClickイベント
            this.ShowToothSelector(ActivityAssumption.PartialExamine);
        }

        /// <summary>
        ///  特別処置ボタンのClickEvent
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void SpecailMedicineClicked(object sender, EventArgs e)
        {
            // 部位選択画面が表示できるか
            if (this._ps.ShowToothSelector)
            {
                // 病名画面のデータを取得する
                SiteUnit su = this._pd.Karte.GetPSpecialMedicineSiteUnit(this._dtp.Value, out this._di);

                // 病名データが取得できたとき
                if (su != null)
                {
                    // 新しいグループ番号を取得する
                    int iGroupID = this._pd.Karte.GetNewGroupID();

                    // 取得したデータの状態を設定する
                    foreach (ToothSite ts in su.Teeth)
                    {
                        // グループ番号を設定する
                        ts.GroupID = iGroupID;

                        // カルテから保存されている状態を取得する
                        ToothSite tsTemp = this._pd.Karte.TeethStatus.Find(ts);

                        // カルテから保存されている状態を取得できたとき
                        if (tsTemp != null)
                        {
                            // 保存されている状態から根の情報を設定する
                            ts.Roots = tsTemp.Roots;
                        }
                    }

                    // 新規で部位病名を作るとき
                    if (_di == null)
                    {
                        // 新規に部位病名を作り、ＩＤを設定する
                        this._di = new DiagnosisUnit(su, this._pd.Karte.GenerateCureID());
                    }
                    else
                    {
                        // 治療行コレクションのクリア
                        this._di.TreatmentRow.Clear();
                        // This runs when the chart already had a special-medicine unit for the
                        // record date, handed back through the out argument into _di. The unit
                        // keeps its identity, but its treatment rows and sites are emptied and
                        // replaced by the single site unit just built. Each tooth in that unit has
                        // already been given one new group ID and the root data saved in the
                        // chart's teeth status.
                        this._di.Sites.Clear();

                        // 部位病名の設定を行う
                        this._di.Sites.Add(su);
                        // The reused unit is re-dated to the record date so Collect sees the same
                        // date as the master lookup below.
                        this._di.CureDate = this._dtp.Value;
                    }

                    // 記録日から診療形態取得する
                    AdditionalType addType = AdditionalType.None;
                    // addType stays None unless the chart's profile gives a type for the record
                    // date.
                    if (this._pd.Karte != null)
                    {
                        addType = this._pd.Karte.Profiles.GetAdditionalType(this._dtp.Value);
                    }

                    // 特別処置を実施する
                    ActivityResult ar = null;

                    {
                        // The activity master is chosen by the record date, so the date in _dtp
                        // decides which master's special-medicine activity is collected.
                        Activity am = MasterBase.GetActivityMaster(this._dtp.Value);

                        // SetSurgicalOperationList puts a heading string ahead of the surgical
                        // names it hands to the pane, and the handlers store the combo's
                        // SelectedIndex in _iPSurgicalOperation. Subtracting one lines that index
                        // up with the names after the heading, so a selection of 2 becomes 1. A
                        // null result commits nothing, but edit mode is still reset and the basic
                        // items are still redrawn.
                        ar = am.Collect(this._di,
                            am.GetPActivity(ActivityAssumption.PSpecailMedicine),
                            this._dtp.Value,
                            false,
                            false,
                            addType,
                            true,
                            (this._iPSurgicalOperation - 1));

                    }
                    // 治療が採用されたとき
                    if (ar != null)
                    {
                        // 特別処置実施後の処理を行う
                        this.DoDiagnosisCommit(ar);
                    }

                    // 歯式の自費単項の編集モードの解除
                    this.ResetToothPictureEditMode();

                    // 基本項目を再描画する
                    this.RefreshBasicItems(ControlType.None);
                }
            }
            else
            {
                // 自費の特別処置の場合の設定
                this.ShowToothSelector(ActivityAssumption.PSpecailMedicine);
            }
        }

        /// <summary>
        /// ＳｍａｒｔＰａｎｅのＱｕｅｒｙＤａｔｅ時の動作
        /// </summary>
        private DateTime SmartPaneQueryDate()
        {
            // SetPatientData subscribes this to the smart pane's QueryDate event, so the smart
            // pane always works from the date currently in _dtp.
            return this._dtp.Value;
        }

        /// <summary>
        /// 患者データの設定
        /// </summary>
        /// <param name="pd">
        /// </param>
        /// <param name="sp">
        /// </param>
        public void SetPatientData(PatientData pd, SmartPane sp)
        {
            // クラス変数の初期化
            this._di = null;

            // The three basic-fee panes are detached from the previous chart before _pd is
            // replaced. They are only reattached below when the new patient has a chart, so a null
            // patient or a missing chart leaves them detached.
            this._dsn.Karte = null;

            this._dsp.Karte = null;

            this._dso.Karte = null;

            // 患者データをセットする
            this._pd = pd;

            // 矯正用部位、歯のクラス変数の初期化
            this._ods.SetSites(null);

            // Orthodontic sites are cleared on both views here and are only set again below when
            // the orthodontic setting is on and a chart exists.
            this._odv.SetSites(null);

            // 内科　基本療養費の初期化
            this._dsn.ClearData();

            // Data, check boxes and additional type are reset in turn, so a patient without a
            // chart shows an empty internal-medicine pane with type None.
            this._dsn.ClearCheckBox();

            // None is the value the pane keeps when no chart is loaded; the chart branch below
            // overwrites it with the profile's type for the record date.
            this._dsn.AdditionalType = AdditionalType.None;

            // 健康相談　基本療養費の初期化
            this._dsp.ClearData();

            // The health-consultation pane gets the same three-step reset as the internal-medicine
            // pane above.
            this._dsp.ClearCheckBox();

            // Overwritten from the profile below only when a chart is present.
            this._dsp.AdditionalType = AdditionalType.None;

            // 矯正　基本療養費の初期化
            this._dso.ClearData();

            // 矯正画面の更新
            this.ResumeOrthodonticPaneView();

            // スマートペインをセットする
            this._sp = sp;

            // スマートペインのＱｕｅｒｙＤａｔｅイベントを設定する
            this._sp.QueryDate += new QueryDateEventHandler(this.SmartPaneQueryDate);
             
            // 記録日の使用可、不可の設定
            this._dtp.Enabled = true;

            // 項目に使用する日付を設定する
            this._dsn.CureDate = Global.Now;

            // All three panes and _dtp start at Global.Now, so every profile lookup below uses the
            // same date.
            this._dsp.CureDate = Global.Now;

            // The orthodontic pane also takes Global.Now; unlike the other two it has no
            // additional type to reset.
            this._dso.CureDate = Global.Now;

            // メンバー変数の設定
            this._dtp.Value = Global.Now;

            // 付加病名ボタンの使用可、不可の設定
            this._tsbAuxiliaryDisease.Enabled = false;

            // 移行病名ボタンの使用可、不可の設定
            this._tsbChangeDisease.Enabled = false;

            // 続発病名ボタンの使用可、不可の設定
            this._tsddbFollow.Enabled = false;

            // 自費処置ペインのクリア
            this._ptpG1.Clear();

            // Both generation panes are cleared, since RefreshBasicItems only refills the pane
            // matching the record date.
            this._ptpG2.Clear();

            // 全アクティビティー表示の解除
            this._cbShowAll.Checked = false;

            // The tooth picture gets the new patient, and its exception teeth are cleared until
            // the chart branch copies them from the chart.
            this._tp.SetPatientData(this._pd);
            this._tp.ExceptionTeeth = null;

            // An index of -1 leaves the house-call combo with no selection;
            // _lbHistory_SelectedIndexChanged treats any index above 0 as a house call.
            this._comHouseCall.SelectedIndex = -1;

            // The destination and reason are free text, so they are reset through Text rather than
            // SelectedIndex.
            this._comHouseCallDistination.Text = "";
            this._comHouseCallReason.Text = "";

            // Acute response starts unselected; the chart branch sets it from the chart's
            // AcuteResponse value.
            this._comAcuteResponse.SelectedIndex = -1;

            // The extra-time and handicap toolbar combos go back to their first entry, while the
            // nurse box is unchecked.
            this._cbNurse.Checked = false;
            // Index 0 is the first entry of the extra-time (after-hours) combo.
            this._tscbExtra.SelectedIndex = 0;
            // Index 0 is the first entry of the handicap combo.
            this._tscbHandicap.SelectedIndex = 0;

            // 床用装置の関連入力画面の初期化
            this._rs.Clear();



            // 矯正用部位、歯、画面の初期化
            this._otsOrthodonticsDiagnosis.Clear();

            // Both orthodontic tooth selectors are emptied; with a chart they are refilled from
            // the chart's diagnosis and appliance teeth.
            this._otsOrthodonticsAppliance.Clear();

            // No appliance is selected until the chart's OrthodonticsAppliance value is cast to an
            // index below.
            this._comOrthodonticsAppliance.SelectedIndex = -1;

            // Resets the activity selector, clearing candidates left from the previous patient.
            this._as.Reset();

            // Attachment controls are removed here; SetOrthodonticsApplianceAttachPane builds them
            // again when a chart exists.
            this._flpOrthodonticsApplianceAttach.Controls.Clear();

            // 矯正診療一診療の種別の投影
            this._rbDiagnosis1.Checked = true;

            // Diagnosis type 1 is the default; the chart branch checks type 2 instead when the
            // chart is surgical.
            this._rbDiagnosis2.Checked = false;

            // 総合診療コメントペインの入力画面の初期化
            this._tbComment.Text = "";

            // The comment pane inputs are emptied; SetKarteComment fills them again when a row is
            // chosen.
            this._cbPrintSummary.Checked = false;

            this._btnOverrideComment.Text = "";

            // The candidate list view is emptied along with the text and the override button
            // caption.
            this._lvComment.Items.Clear();

            // 概算取得方法の初期化
            this._comNormalFee.SelectedIndex = 0;

            // Shows the print-summary and deassign controls, which ShowCommentPane and
            // SetKarteComment hide for Objective comments.
            this.SetVisibleCommentPaneControl(true);

            // Everything below reads from the chart, so a null patient or a patient without a
            // chart keeps the reset state set above.
            if (this._pd != null && this._pd.Karte != null)
            {
                // 診療形態と健康相談の診療形態をセットする
                AdditionalType type = this._pd.Karte.Profiles.GetAdditionalType(this._dtp.Value);

                // The profile's type is read once for the record date and shared by the
                // internal-medicine and health-consultation panes.
                this._dsn.Karte = this._pd.Karte;
                this._dsn.AdditionalType = type;

                // Same chart and type as the internal-medicine pane.
                this._dsp.Karte = this._pd.Karte;
                this._dsp.AdditionalType = type;

                // The orthodontic pane only takes the chart; it has no additional type.
                this._dso.Karte = this._pd.Karte;

                // 除外歯を設定する
                this._tp.ExceptionTeeth = _pd.Karte.ExceptionTeeth;

                // プロファイル情報の取得
                Profile pf = this._pd.Karte.Profiles.GetProfile(this._dtp.Value);

                // 訪問先の変更イベントを一時的に解除する
                this._comHouseCallDistination.TextChanged -= 
                    new EventHandler(this._comHouseCallDistination_TextChanged);

                // The profile value for HouseCall is used directly as the combo index. A value
                // beyond the combo's entries makes WinForms throw ArgumentOutOfRangeException. The
                // TextChanged handler is taken off just before this, so filling the destination
                // text below does not run _comHouseCallDistination_TextChanged. Removing with a
                // new delegate works because delegates compare equal by target and method.
                this._comHouseCall.SelectedIndex = (int)pf.GetProfileItemValue("HouseCall");

                // AcuteResponse is used as an index directly, with the same range rule as the
                // house-call combo.
                this._comAcuteResponse.SelectedIndex = this._pd.Karte.AcuteResponse;

                // Loaded while the TextChanged handler is detached.
                this._comHouseCallDistination.Text = 
                    pf.GetProfileItemString("HouseCallDistination");

                // The reason combo has no handler detached around it, so any handlers on it run as
                // usual.
                this._comHouseCallReason.Text = 
                    pf.GetProfileItemString("HouseCallReason");

                // 訪問先の変更イベントを再設定する
                this._comHouseCallDistination.TextChanged += 
                    new EventHandler(this._comHouseCallDistination_TextChanged);

                // 特別対応のうち看護が必要な場合
                this._cbNurse.Checked = this._pd.Karte.IsNurse;

                // 矯正用部位、歯のセットと再描画
                this._rs.Teeth =
                    new ToothCollection(this._pd.Karte.OrthodonticsDiagnosisTeeth);

                // _rs receives a new ToothCollection built from the diagnosis teeth, while the two
                // selectors are handed the chart's collections as they are.
                this._otsOrthodonticsDiagnosis.SetTeeth(this._pd.Karte.OrthodonticsDiagnosisTeeth);

                // Appliance teeth come from their own chart collection, separate from the
                // diagnosis teeth.
                this._otsOrthodonticsAppliance.SetTeeth(this._pd.Karte.OrthodonticsApplianceTeeth);

                // 矯正使用装置の設定
                this._comOrthodonticsAppliance.SelectedIndex = 
                    (int)this._pd.Karte.OrthodonticsAppliance;

                // 治療分類の投影
                if (this._pd.Karte.IsSurgical)
                {
                    // A surgical chart selects diagnosis type 2; every other chart selects type 1.
                    this._rbDiagnosis2.Checked = true;
                }
                else
                {
                    // Checked explicitly even though the reset above already checked it.
                    this._rbDiagnosis1.Checked = true;
                }

                // 矯正装置付加物画面の設定
                this.SetOrthodonticsApplianceAttachPane();

                // 矯正科の場合の処理
                if (Global.Setting.Orthodontic)
                {
                    // Orthodontic sites are loaded only when the orthodontic setting is on.
                    this._ods.SetSites(this._pd.Karte.OrthodonticsSite);

                    // The second orthodontic view gets the same chart sites.
                    this._odv.SetSites(this._pd.Karte.OrthodonticsSite);

                    // 総合診療科の場合の処理
                    if (Global.Setting.GeneralClinic && 
                        this._pd.Karte.GetRowCount() > 0 && 
                        !this._pd.Karte.IsOrthodontics)
                    {
                        // 用語のタブページの設定を行う
                        this.SetGeneralClinicTabPage();
                    }
                    else
                    {
                        // タブページの設定
                        this._tc.SelectedTab = 
                            (this._pd.Karte.IsOrthodontics ?
                            this._tpOrthodontic : this._tpOrthodonticBase);
                    }
                }
                else
                {
                    // 総合診療科－用語
                    this.SetGeneralClinicTabPage();
                }
            }

            // データを再描画する
            this.RefreshDataCore();

            // 自費の処置を使用不可で非表示にする
            this._gbPTreatment.Visible = false;

            // After the refresh, the self-pay treatment group and the self-pay tooth selector are
            // hidden and the self-pay prosthetic pane _ptp is shown.
            this._pts.Visible = false;

            // 自費補綴に切り替える
            this._ptp.Visible = true;

            // 基本項目を再描画する
            this.RefreshBasicItems(ControlType.None);

            // 歯式などのモード解除
            this._ts.ResetPMode();
        }

        /// <summary>
        /// 総合診療でコメントポップアップ機能を表示する
        /// </summary>
        /// <param name="arg">
        /// </param>
        public void ShowCommentPane(ShowCommentPaneEventArgs arg)
        {
            // Objective comments hide the print-summary and deassign controls; every other text
            // type shows them.
            SetVisibleCommentPaneControl(
                arg.Row.Comment.TextType != KarteTextType.Objective);

            // Jumps to the comment tab.
            this._tc.SelectedTab = this._tpComment;
        }

        /// <summary>
        /// 総合診療コメントペインのコントロール表示制御
        /// </summary>
        /// <param name="b">
        ///	表示制御
        /// </param>
        private void SetVisibleCommentPaneControl(bool b)
        {
            // One flag drives both controls, so they are always shown or hidden together.
            this._cbPrintSummary.Visible = b;
            // Hidden alongside the print-summary box, for the same cases.
            this._btnDeassginComment.Visible = b;
        }

        /// <summary>
        /// 総合診療コメントペインの設定
        /// </summary>
        /// <param name="crc">
        /// </param>
        public void SetKarteComment(CurrentRowChangedArgs crc)
        {
            // The ID stays 0 when no row is chosen. At 0, SetNode gets no candidate ID and the
            // deassign button stays disabled.
            int iID = 0;

            // メンバー変数の初期化
            this._kc = null;

            // _kcOrg is a fresh object on every call. It stays empty when no row is chosen;
            // otherwise it takes a copy of the live comment, and its Sites is then replaced with
            // its own collection.
            this._kcOrg = new KarteComment();

            // Both names are reset so the override button is hidden unless a row supplies both of
            // them.
            this._strActivityName = "";

            // Filled from the row's TreatmentRow only when a row is chosen.
            this._strCureDescriptionName = "";

            // A null argument, or one without a DiagnosisUnit, leaves _kc null and gives an empty
            // site collection, unchecked print summary and empty text.
            if (crc == null || crc.DiagnosisUnit == null)
            {
                // Unchecked because there is no comment to read PrintSummary from.
                this._cbPrintSummary.Checked = false;

                // Emptied here; the CreateControl call below still runs on this empty text.
                this._tbComment.Text = "";

                // A new, empty collection, so later edits have somewhere to go even with no row
                // chosen.
                this._susComment = new SiteUnitCollection();
            }
            else
            {
                // メンバー変数：総合診療コメントの参照先クラスを格納
                this._kc = crc.TreatmentRow.Comment;

                // The inputs show the live comment's values; _kcOrg keeps the saved starting
                // values.
                this._cbPrintSummary.Checked = this._kc.PrintSummary;

                // This text is passed through _cbComment.CreateControl below before it stays in
                // the box.
                this._tbComment.Text = this._kc.Text;

                // _susComment points at the live comment's own site collection, not a copy.
                this._susComment = this._kc.Sites;

                // The activity name and the cure description name together make up the override
                // button caption below.
                this._strActivityName = crc.DiagnosisUnit.ActivityName;

                // Taken from the treatment row, not from the DiagnosisUnit.
                this._strCureDescriptionName = crc.TreatmentRow.CureDescriptionName;

                // 候補ＩＤを取得する
                iID = this._kc.ID;

                // 総合診療コメントの当初保存用変数の設定
                this._kcOrg.Copy(this._kc);

                // Sites is a copy of its own, so editing the live comment's sites leaves it as it was.
                this._kcOrg.Sites = new SiteUnitCollection(this._susComment);
            }

            // Builds the candidate tree from the master's comments with iID, which is 0 when no
            // row is chosen.
            this.SetNode(iID, MasterBase.Master.Comment.Comments);

            // 総合診療コメントペインの文脈連携系の設定
            this._tbComment.Text = this._cbComment.CreateControl(this._tbComment.Text,this._tbComment);

            // The override button is shown only when both names are non-empty, and it starts
            // disabled.
            if (this._strActivityName != "" && this._strCureDescriptionName != "")
            {
                // 総合診療コメントのデフォルト設定ボタンの表示
                this._btnOverrideComment.Text =
                    "選択したコメント候補を[" + this._strActivityName + ":" +
                    this._strCureDescriptionName + "]アクティビティーのデフォルトコメントに設定する";

                // Shown with a caption naming both the activity and the cure description.
                this._btnOverrideComment.Visible = true;

                // Starts disabled even when shown.
                this._btnOverrideComment.Enabled = false;
            }
            else
            {
                // 総合診療コメントのデフォルト設定ボタンの非表示
                this._btnOverrideComment.Visible = false;
            }

            // Deassign is enabled only for a positive comment ID, so a row without a saved
            // candidate cannot be deassigned.
            this._btnDeassginComment.Enabled = iID > 0;

            // With no comment, or any type other than Objective, the print-summary and deassign
            // controls are visible.
            this.SetVisibleCommentPaneControl(
                (this._kc == null || this._kc.TextType != KarteTextType.Objective));
			
            // 総合診療コメント編集モードの設定
            this.EnableCommentPane(null != crc);
        }

        /// <summary>
        /// 入力可能、不可能の個別設定
        /// </summary>
        /// <param name="bEnable">
        /// </param>
        private void EnableCommentPane(bool bEnable)
        {
            // Called with crc != null, so a non-null argument without a DiagnosisUnit still
            // enables these inputs while the fields above stay cleared.
            this._cbPrintSummary.Enabled = bEnable;

            // Same flag as the print-summary box.
            this._tbComment.Enabled = bEnable;

            // Candidate tree follows the same flag.
            this._tvComment.Enabled = bEnable;

            // Candidate list follows the same flag.
            this._lvComment.Enabled = bEnable;

            // Teeth button follows the same flag.
            this._btnCommentTeeth.Enabled = bEnable;

            // Undo follows the same flag as the other comment inputs.
            this._btnCommentUndo.Enabled = bEnable;
        }

        /// <summary>
        /// 総合診療科－用語タブページの設定
        /// </summary>
        private void SetGeneralClinicTabPage()
        {
            // カルテに行がない場合には基本治療のページ
            if (this._pd.Karte.GetRowCount() == 0)
            {
                // A chart with no rows always opens on the basic-treatment page.
                this._tc.SelectedTab = this._tpBasic;

                // Returns early so the self-pay check below never runs on an empty chart.
                return;
            }

            // 前回の診療に自費の処置が含まれているか
            bool bHasP = false;

            // 総合診療科の場合の処理
            if (Global.Setting.GeneralClinic)
            {
                // Only the last cure unit is checked. Without the general-clinic setting, bHasP
                // stays false and the normal page is chosen.
                CureUnit cu = this._pd.Karte.GetLastCureUnit();

                // 治療行が取得できたときには
                if (cu != null)
                {
                    // The first diagnosis unit whose activity the master marks as self-pay ends
                    // the search.
                    foreach (DiagnosisUnit du in cu.DiagnosisUnitList)
                    {
                        // The master is chosen by the chart's last date, read again for every
                        // unit.
                        DateTime dt = this._pd.Karte.GetLastDate();

                        // Any unit whose activity the master marks as self-pay decides the page.
                        if (MasterBase.GetActivityMaster(dt).IsPActivity(du.ActivityName))
                        {
                            // One self-pay unit is enough to select the P page.
                            bHasP = true;

                            // No further units need checking.
                            break;
                        }
                    }
                }
            }

            // タブページの設定
            this._tc.SelectedTab = (bHasP ? this._tpP : this._tpNormal);
        }

        /// <summary>
        /// 自費処置ペインの手術料のコンボボックスに値を設定する
        /// </summary>
        private void SetSurgicalOperationList()
        {
            // Both panes are filled from the master for Global.Now, not from the record date.
            this.SetSurgicalOperationList(this._ptpG1,Global.Now);

            // The post-revision pane gets the same list source as the pre-revision one.
            this.SetSurgicalOperationList(this._ptpG2,Global.Now);
        }

        /// <summary>
        /// 自費処置ペインの手術料のコンボボックスに値を設定する
        /// </summary>
        private void SetSurgicalOperationList(IPActivityPane ptp, DateTime dt)
        {
            // With no master for the date the pane's list is left as it was.
            Activity am = MasterBase.GetActivityMaster(dt);

            if (am != null)
            {
                // The pack of cure descriptions comes from the master for dt, while each
                // description is looked up in the master for the record date (am2).
                ActivityPack ap = am.GetPActivity(ActivityAssumption.PSurgicalOperation);

                // The heading string goes first, at index 0. That is why the surgical handlers
                // ignore index 0 and SpecailMedicineClicked subtracts one.
                string str = GlobalMethod.GetPTreamtmentString(
                    ActivityAssumption.PSurgicalOperation);

                // Holds the heading followed by the surgical names, in the pack's order.
                ArrayList list = new ArrayList();

                // Index 0 of the list.
                list.Add(str);

                // Descriptions are looked up in the master for the record date.
                Activity am2 = MasterBase.GetActivityMaster(this._dtp.Value);

                // Only descriptions whose Dependence is PSurgicalOperation are added: a pack of
                // three descriptions with two such dependences gives a list of three strings, the
                // heading plus two names.
                foreach (ActivityCureDescriptionItem aci in ap.CureDescription)
                {
                    // Each pack item is resolved to its description through am2.
                    ActivityCureDescription acd = am2.GetCureDescription(aci);

                    // Descriptions with any other dependence are left out.
                    if (acd.Dependence == ActivityDependence.PSurgicalOperation)
                    {
                        // Names are added in the pack's order, after the heading.
                        list.Add(acd.Name);
                    }
                }

                // The pane receives the list as an array.
                ptp.SetSurgicalOperationList(list.ToArray());
            }
        }

        /// <summary>
        /// 自費処置ペインの切り替え
        /// </summary>
        /// <param name="dt">
        /// 基準日
        /// </param>
        private IPActivityPane ChangePActivityPaneGeneration(DateTime dt)
        {
            // Exactly one of the two panes is visible afterwards, and the visible one is returned,
            // so callers hand progress to the pane the user can see.
            if (Global.IsAfterChange(dt))
            {
                // 改正後の自費処置ペインを表示する
                this._ptpG1.Visible = false;
                // The post-revision pane is shown.
                this._ptpG2.Visible = true;

                // The post-revision pane goes back to the caller.
                return this._ptpG2;
            }
            else
            {
                // 改正前の自費処置ペインを表示する
                this._ptpG1.Visible = true;
                // The pre-revision pane is shown when the date is not after the revision.
                this._ptpG2.Visible = false;

                // The pre-revision pane goes back to the caller.
                return this._ptpG1;
            }
        }

		/// <summary>
		/// 自費項目の更新
		/// </summary>
        /// <param name="ct">
        /// 画面の再調整のタイプ
        /// </param>
		private void RefreshBasicItems(ControlType ct)
		{
			// Without a patient nothing is switched, filled or redrawn, and VisibleControl is not
			// called either.
			if (this._pd != null)
			{
                // カルテ日付を取得する
                DateTime dt = this._dtp.Value;

                // 自費処置ペインの切り替え
                IPActivityPane ptp = this.ChangePActivityPaneGeneration(dt);

                // Progress is read from the chart only when one exists; otherwise both panes are
                // emptied.
                if (this._pd.Karte != null)
                {
		            // 診療形態を設定する
					this._dsCur.AdditionalType = this._pd.Karte.Profiles.GetAdditionalType(this._dtp.Value);

					// _ps keeps the progress for the record date and is later read by
					// SpecailMedicineClicked to decide whether to collect directly.
					this._ps = _pd.Karte.EnsurePProgress(dt);

                    // Disabled progress leaves the pane's progress and history untouched.
                    if (!this._ps.Disabled)
                    {
                        // When the clinic does not allow P medicine, special medicine is forced to
                        // No on the progress before the pane sees it.
                        if (!Global.Setting.Clinic.AllowPMedicine)
                        {
                            // Set on the _ps object itself, which SpecailMedicineClicked later
                            // reads.
                            this._ps.SpecailMedicine = PTreatmentState.No;
                        }

						// Goes to the visible pane returned above.
						ptp.SetProgress(this._ps);

						// History is only loaded when there is progress to show.
						if (!this._ps.IsEmpty)
						{
							// History is read for the record date.
							ptp.SetHistory(this._pd.Karte.GetPTreatmentHistory( dt));
						}
                    }
                }
                else
                {
                    // With no chart, both panes are emptied, not only the visible one.
                    this._ptpG1.Clear();

                    // The post-revision pane is emptied as well.
                    this._ptpG2.Clear();
                }

                // 表示制御を呼び出す
                this.VisibleControl(ct);
            }
        }
                 
        /// <summary>
        /// 自費の手術料ComboBoxClickEvent
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void SurgicalOperationClicked(object sender, EventArgs e)
        {
            // sender をコンボボックスにキャストする
            ComboBox cb = (ComboBox)sender;

            // 現在のアイテムのインデックス番号を取得する
            this._iPSurgicalOperation = cb.SelectedIndex;

            // Index 0 is the heading entry and -1 is no selection, so neither opens the tooth
            // selector. The index is still stored, and SpecailMedicineClicked later reads it.
            if (this._iPSurgicalOperation > 0)
            {
                // 自費の手術料ComboBoxClickEvent
                this.ShowToothSelector(ActivityAssumption.PSurgicalOperation);
            }
        }

        /// <summary>
        /// 自費SPTの手術料ComboBoxClickEvent
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void SPTSurgicalOperationClicked(object sender, EventArgs e)
        {
            // sender をコンボボックスにキャストする
            ComboBox cb = (ComboBox)sender;

            // 現在のアイテムのインデックス番号を取得する
            this._iPSurgicalOperation = cb.SelectedIndex;

            // The SPT combo follows the same rule and writes the same field as the plain surgical
            // combo.
            if (this._iPSurgicalOperation > 0)
            {
                // 自費SPTの手術料ComboBoxClickEvent
                this.ShowToothSelector(ActivityAssumption.SPTSurgicalOperation);
            }
        }

        /// <summary>
        /// 訪問診療のＣｌｉｃｋイベント
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void HouseCallClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ＳＰＴ療法ボタンのＣｌｉｃｋＥｖｅｎｔ
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void SPTClicked(object sender, EventArgs e)
        {
            // SPT療養であればその治療をカルテから持ってくる
            this._di = this._pd.Karte.GetPActivityDiagnosisUnit(this._dtp.Value);

            // This handler reads _pd.Karte with no null check, so it needs a loaded chart. The
            // disease code for the record date names the site unit's only disease.
            int iDisaase = this._pd.Karte.GetPDiseaseCodeNumber(this._dtp.Value);

            // 部位病名を作る
            SiteUnit su = new SiteUnit();

            // The display name for the disease unit comes from the master by code.
            string str = MasterBase.Master.GetBaseName(iDisaase);

            // The new site unit holds exactly one disease.
            su.DiseaseUnitList.Add(new DiseaseUnit(iDisaase, str));

            // The site unit's teeth are the chart's self-pay teeth.
            su.Teeth.AddRange(this._pd.Karte.GetPTeeth());

            // 新規で部位病名を作るとき
            if (this._di == null)
            {
                // 新規に部位病名を作り、ＩＤを設定する
                this._di = new DiagnosisUnit(su, this._pd.Karte.GenerateCureID());
            }
            else
            {
                // 治療行コレクションのクリア
                this._di.TreatmentRow.Clear();
                // As in SpecailMedicineClicked, an existing unit keeps its identity but has its
                // rows and sites replaced by the one new site unit.
                this._di.Sites.Clear();

                // 部位病名の設定を行う
                this._di.Sites.Add(su);
                // Re-dated to the record date.
                this._di.CureDate = this._dtp.Value;
            }

            // 記録日から診療形態取得する
            AdditionalType addType = AdditionalType.None;
            // addType stays None unless the profile gives a type for the record date.
            if (this._pd.Karte != null)
            {
                // Read for the same date as the master below.
                addType = 
                    this._pd.Karte.Profiles.GetAdditionalType(this._dtp.Value);
            }

            // ＳＰＴを実施する
            Activity am = MasterBase.GetActivityMaster(this._dtp.Value);

            // Unlike the special-medicine call, this passes null as the last argument instead of a
            // surgical index.
            ActivityResult ar = am.Collect(this._di,
                am.GetPActivity(ActivityAssumption.SPT),
                this._dtp.Value,
                false,
                false,
                addType,
                true,
                null);

            // 治療が採用されたとき
            if (ar != null)
            {
                // ＳＰＴ実施後の処理を行う
                this.DoDiagnosisCommit(ar);
            }

            // 歯式などの画面のリセット
            this.ResetToothPictureEditMode();

            // 基本項目を再描画する
            this.RefreshBasicItems(ControlType.None);

            // Clears _aa to None after SPT, whether or not a result was committed.
            this._aa = ActivityAssumption.None;
        }

        #region Refresh system

        /// <summary>
        /// 設定データの表示
        /// </summary>
        public void SetData()
        {
            // 入力系のコントロールの設定
            this._ts.SetData();

            // Both tooth selectors are refreshed, _di is dropped so no in-progress unit carries
            // over, and the surgical combos are refilled.
            this._pts.SetData();

            // クラス変数の初期化
            this._di = null;

            // 手術料の一覧を設定する
            this.SetSurgicalOperationList();
        }

        /// <summary>
        /// データの再描画
        /// </summary>
        public void RefreshData()
        {
            // RefreshDataCore sets Enabled to false for a patient without a chart. From then on
            // this method does nothing, until SetPatientData, which calls RefreshDataCore
            // directly, turns it back on.
            if (this.Enabled)
            {
                // データを再描画する
                this.RefreshDataCore();

                // 歯式などのモード解除
                this.RejectTreatment();

                // 基本項目を再描画する
                this.RefreshBasicItems(ControlType.None);

                // 基本タブを再描画する
                this.RefreshBasicPane();
            }
        }

        /// <summary>
        /// 基本タブを再描画する
        /// </summary>
        private void RefreshBasicPane()
        {
            // Default DateTime values (Ticks 0) are what the labels and the first-visit picker get
            // when no chart is loaded.
            System.DateTime firstDate = new DateTime();
            // Stays at its default when no chart is loaded.
            System.DateTime startDate = new DateTime();
            // Stays at its default when no chart is loaded.
            System.DateTime endDate = new DateTime();
            // Holds the elapsed-time text built for the orthodontic first-date label.
            string s;
            // Stays false without a chart, so the acute combo is hidden.
            bool acuteEnabled = false;

            // All date fields stay at their defaults without a patient and chart.
            if (_pd != null && _pd.Karte != null)
            {
                // 各種日付
                firstDate = this._pd.Karte.FirstDate;
                // The start date comes from GetFirstDate, separate from the chart's FirstDate
                // property.
                startDate = this._pd.Karte.GetFirstDate();
                // endDate is the chart's last treatment date.
                endDate = this._pd.Karte.GetTreatLastDate();
                // The first-fee button is enabled only when the last treatment is more than a
                // month before the record date: 40 days earlier enables it, 20 days earlier does
                // not.
                this._btnFirstFee.Enabled = endDate < this._dtp.Value.AddMonths(-1);
                // Formatted with Util.EraYearMonthDay, the same formatter as the other date
                // labels.
                this._lOrthodonticStartDateValue.Text = Util.EraYearMonthDay(this._pd.Karte.OrthodonticsDiagnosisStartDate);
                // Previous orthodontic diagnosis date.
                this._lOrthodonticPrevDateValue.Text = Util.EraYearMonthDay(this._pd.Karte.OrthodonticsDiagnosisPrevDate);
                // Dynamic treatment start date.
                this._lDynamicTreatmentStartDateValue.Text = Util.EraYearMonthDay(this._pd.Karte.DynamicTreatmentStartDate);

                // 改正後かつ急性対応を使用する設定のときは急性対応を表示する
                if (Global.IsAfterChange(this._dtp.Value) && Global.Setting.Clinic.AcuteResponse)
                {
                    // Both conditions are needed: a record date after the revision and the
                    // clinic's acute-response setting.
                    acuteEnabled = true;
                }
            }
            
            // 急性対応コンボボックスの表示制御
            this._comAcuteResponse.Visible = acuteEnabled;

            //一回目の受診日
            this._dtpFirst.Checked = (firstDate.Ticks > 0);

            // The value is only assigned when there is a real first-visit date; otherwise the
            // picker stays unchecked with its old value.
            if (this._dtpFirst.Checked)
            {
                // Only reached when the first date has Ticks above 0.
                this._dtpFirst.Value = firstDate;
            }

            //開始日
            this._laStartDateValue.Text = Util.EraYearMonthDay(startDate);

            //前回治療日
            this._laLastDateValue.Text = Util.EraYearMonthDay(endDate);

            // ここから先は矯正科で使用

            //初回治療日
            this._lOrthodonticFirstDateValue.Text = Util.EraYearMonthDay(startDate);

            //経過時間
            s = Util.DateDiff(this._dtp.Value, startDate);

            // An empty string from DateDiff leaves the orthodontic first-date label without the
            // elapsed suffix.
            if (s != "")
            {
                // The elapsed-time text is added in parentheses after the first date.
                this._lOrthodonticFirstDateValue.Text += String.Format(" ({0}経過)", s);
            }
        }

        /// <summary>
        /// データの再描画
        /// </summary>
        private void RefreshDataCore()
        {
			// Stays false unless the selected in-progress unit has no site unit in the chart for
			// the record date; it then drives _btnOnlyDisease.
			Boolean newAddRecord = false;
            // With no chart, or if the lookups throw, this empty collection is what the tooth
            // picture shows.
            ToothCollection teeth = new ToothCollection();

            // With no patient the list keeps its previous DataSource, and only the button and
            // tooth-picture updates below run.
            if (this._pd != null)
            {
                // The activity selector is emptied of candidates on every refresh.
                this._as.CureDate = this._dtp.Value;
                // Empties the selector's candidates.
                this._as.SetActivityCandidate(null, "", true, false);

            	// With a chart, the list is rebuilt; without one, it is emptied and the control
            	// disabled.
            	if (this._pd.Karte != null)
            	{
					// カルテから治療中DiagnosisUnitを取得する
					ArrayList current = new ArrayList(); 

                    // 診療中の治療行があれば追加する
                    if (this._di != null)
                    {
                        // An in-progress unit not yet in the chart goes first in the list,
                        // followed by the chart's own progress units.
                        current.Add(this._di);
                    }

					// The chart adds its in-progress units to the same list.
					this._pd.Karte.GetProgressDiagnosisUnit(current);

					// 治療中コレクションのリストビューに代入する
					this._lbHistory.DataSource = current;

					// Any exception in this block is swallowed. The teeth then stay empty and
					// Enabled is not set to true here.
					try
					{
						// 治療中コレクションが選択されているときは行が表示されているか調べる
						if (this._lbHistory.SelectedIndex >= 0)
						{
							// The selected index points into the same ArrayList just bound as
							// DataSource.
							DiagnosisUnit du = (DiagnosisUnit)((ArrayList)this._lbHistory.DataSource)[this._lbHistory.SelectedIndex];
						
							// True only when the chart has no site unit for this unit on the
							// record date.
							newAddRecord = !this._pd.Karte.HasSiteUnit(du,this._dtp.Value);
						}


					// 部位状態情報を取得する
					teeth = this._pd.Karte.TeethStatus;

					// Only reached when the lookups above did not throw.
					this.Enabled = true;
				}
				catch (Exception)
				{
				}

				// 乳歯表示かを設定する
				this._tp.ShowPrimaryTooth = this._pd.Karte.ShowPrimaryTooth;

            	}
            	else
            	{
					// Without a chart there is nothing in progress to list.
					this._lbHistory.DataSource = null;

					// Disabling the control also makes RefreshData skip its work until
					// SetPatientData runs again.
					this.Enabled = false;
            	}
            }


            // 編集ボタンの使用の制御
            bool b = (this._lbHistory.SelectedIndex >= 0);

            // The change-disease and follow buttons need a selected row; follow also needs at
            // least one dropdown item.
            this._tsbChangeDisease.Enabled = b;

            // The auxiliary-disease button follows its own rule, which needs exactly one site with
            // one denture disease.
            this.EnableAuxiliaryDiseaseButton();

            // Needs a selection and at least one dropdown item.
            this._tsddbFollow.Enabled = b && this._tsddbFollow.DropDownItems.Count > 0;

            // 歯の現在状況判定日を存在しないように設定
            this._tp.RefreshData(new DateRange());

            // Shows the chart's teeth status, or the empty collection when none was read.
            this._tp.SetTeethStatus(teeth);

			// Enabled only when the selected unit has no site unit in the chart for the record
			// date.
			this._btnOnlyDisease.Enabled = newAddRecord;
        }

        #endregion

        /// <summary>
        /// 治療中の項目の表示制御
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void lbHistory_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Nothing is drawn while unbound or for index -1, which WinForms passes when the list
            // is empty.
            if (this._lbHistory.DataSource != null && e.Index >= 0)
            {
                // A brush and a pen are created per item in the item's fore colour and disposed
                // once the item is drawn.
                Brush brush = new SolidBrush(e.ForeColor);
                Pen pen = new Pen(brush);
                Rectangle rectangle = e.Bounds;
                StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;

                // Anti-aliased text rendering is set on the item's Graphics before drawing.
                e.Graphics.TextRenderingHint = 
                    System.Drawing.Text.TextRenderingHint.AntiAlias;

                // 背景を描画する
                e.DrawBackground();

                // Items are read straight from the bound ArrayList, so its order matches what
                // RefreshDataCore assembled.
                DiagnosisUnit du = 
                    (DiagnosisUnit)((ArrayList)this._lbHistory.DataSource)[e.Index];

                // The item's sites are drawn through renderRegion with render type Render.
                renderRegion.Draw(e.Graphics,du.Sites,brush,pen,rectangle,false,KarteRenderType.Render);

                // These GDI+ objects are created for every item drawn, so they are freed here each
                // time.
                brush.Dispose();
                pen.Dispose();
                format.Dispose();

                // The focus rectangle is drawn over the rendered sites.
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// 治療中の項目の選択変更時の処理
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void _lbHistory_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // 特殊装置データをクリアする
            this._as.ArtificialSetData = null;

            // Any stale special-device data was dropped just above; it is set again only for a
            // named activity that has an ArtificialSetData in the chart.
            bool b = (this._lbHistory.SelectedIndex >= 0);

            // 続発病名、移行病名の表示は治療中コレクションを選択しているかどうかで判断
            this._tsddbFollow.Enabled = b;

            // The change-disease button follows the selection.
            this._tsbChangeDisease.Enabled = b;

            this.EnableAuxiliaryDiseaseButton();

            // 治療中コレクションが選択されているときはアクティビティーを作り直す
            if (b)
            {
                // The selected unit comes from the same ArrayList that RefreshDataCore bound.
                DiagnosisUnit du = 
                    (DiagnosisUnit)((ArrayList)this._lbHistory.DataSource)[this._lbHistory.SelectedIndex];

				//　鉤不使用したフェイクが元の表示になっているか確認する
				if (du.ActivityName == "義歯修理-Imp-BT(鉤不使用)")
				{
					// Each of these checks renames a suffixed variant of an activity back to its
					// base name on the unit itself, so the bound list item stays changed: "仮着(C)"
					// becomes "仮着". Candidate lookup below then uses the base name.
					du.ActivityName="義歯修理-Imp-BT";
				}

				// 義歯修理（鉤不使用）のフェイクが元の表示になっているか確認する
				if (du.ActivityName == "義歯修理BT(鉤不使用)")
				{
					// Same rename rule for the denture repair variant.
					du.ActivityName = "義歯修理BT";
				}

				// 増歯（硬質レジン使用）のフェイクが元の表示になっているか確認する
				if (du.ActivityName == "増歯(硬質レジン歯)")
				{
					// Same rename rule for the added-tooth variant.
					du.ActivityName = "増歯";
				}

				// 義歯修理（硬質レジン使用）のフェイクが元の表示になっているか確認する
				if (du.ActivityName == "義歯修理(硬質レジン歯)")
				{
					// Same rename rule for the hard-resin repair variant.
					du.ActivityName = "義歯修理";
				}

				// 義歯総入れ歯（レジン床、硬質レジン使用可能）のフェイクが元の表示になっているか確認する
				if (du.ActivityName == "義歯SET(レジン・硬レジン)")
				{
					// Same rename rule for the denture set variant.
					du.ActivityName = "義歯SET(レジン)";
				}

				// 仮着のフェイクが元の表示になっているか確認する
				if (du.ActivityName == "仮着(C)")
				{
					// Same rename rule for the temporary cementation variant.
					du.ActivityName = "仮着";
				}

				// Imp-BTのフェイクが元の表示になっているか確認する
				if (du.ActivityName == "Imp-BT(C)")
				{
					// Same rename rule for the Imp-BT variant.
					du.ActivityName = "Imp-BT";
				}

				// KP-Imp-BTのフェイクが元の表示になっているか確認する
				if (du.ActivityName == "KP-Imp-BT(C)")
				{
					// Same rename rule for the KP-Imp-BT variant.
					du.ActivityName = "KP-Imp-BT";
				}

				// KP-根面板Impのフェイクが元の表示になっているか確認する
				if (du.ActivityName == "KP-根面板Imp(C)")
				{
					// Same rename rule for the KP root-cap variant.
					du.ActivityName = "KP-根面板Imp";
				}

				// 根貼(Per)のフェイクが元の表示になっているか確認する
				if (du.ActivityName == "根貼(Per)1日2度来院")
				{
					// Each of the four names ending in 1日2度来院 below is renamed to its base name in
					// the same way.
					du.ActivityName = "根貼(Per)";
				}

				// SP(Per)のフェイクが元の表示になっているか確認する
				if (du.ActivityName == "SP(Per)1日2度来院")
				{
					// Same rename rule for the SP(Per) variant.
					du.ActivityName = "SP(Per)";
				}

				// 根貼(Pul)のフェイクが元の表示になっているか確認する
				if (du.ActivityName == "根貼(Pul)1日2度来院")
				{
					// Same rename rule for the 根貼(Pul) variant.
					du.ActivityName = "根貼(Pul)";
				}

				// SP(Pul)のフェイクが元の表示になっているか確認する
				if (du.ActivityName == "SP(Pul)1日2度来院")
				{
					// Same rename rule for the SP(Pul) variant.
					du.ActivityName = "SP(Pul)";
				}

                // アクティビティー名があるとき
				if (du.ActivityName != "" && du.ActivityName != "Ignore")
				{
                    // 特殊装置データを取得する
                    object obj = this._pd.Karte.GetArtificialObject(du.CureID);

					// Only an object of exactly type ArtificialSetData is passed to the selector.
					if (obj != null && obj.GetType() == typeof(ArtificialSetData))
					{
						// Set before SetActivityCandidate, so the selector has the device data
						// when building candidates.
						this._as.ArtificialSetData = (ArtificialSetData)obj;
					}

					// Any house-call index above 0 counts as a house call when filtering
					// candidates.
					this._as.SetActivityCandidate(du,du.ActivityName,
						this._cbShowAll.Checked,(this._comHouseCall.SelectedIndex > 0));
				}
				else
				{
					// 病名がないときは部位を参照して選ぶ
					if (du.Sites.Count > 0 && du.Sites[du.Sites.Count - 1].DiseaseUnitList.Count > 0)
					{
						// With no usable name, candidates come from the last site's diseases in
						// the record date's master. A unit with no sites, or no diseases on its
						// last site, gets no candidates.
						this._as.SetActivityCandidate(du,
							MasterBase.GetActivityMaster(this._dtp.Value).CollectActivityCandidate(du.Sites[du.Sites.Count - 1].DiseaseUnitList,
							this._cbShowAll.Checked,(this._comHouseCall.SelectedIndex > 0)),
							this._cbShowAll.Checked);
					}
				}

                // 続発病名を設定する
                this.SetFollowDisease(du);

                    // 歯式の単項ボタンの選択をリセットする
                    this._dsCur.ClearData();

                    // 画面の再調整を行う
                    this.VisibleControl(ControlType.None);

                // Same rule as in RefreshDataCore: enabled only when the chart has no site unit
                // for this unit on the record date.
                this._btnOnlyDisease.Enabled = !this._pd.Karte.HasSiteUnit(du, this._dtp.Value);
            }
        }

        /// <summary>
        /// ソフトツールチップの設定
        /// </summary>
        private void ActivateToolTip()
        {
            // ツールチップのアクティブ状態を設定する
            this._tip.Active = Global.Setting.ActivateToolTip;

            // 部位選択画面のツールチップのアクティブ状態を設定する
            this._ts.ActivateToolTip = Global.Setting.ActivateToolTip;

            // ツールチップを使用のとき
            if (Global.Setting.ActivateToolTip)
            {
                // 特別対応加算のツールチップ
                this._tscbHandicap.ToolTipText = 
                    "特別対応加算を選びます。基本料のみは初診、" +
                    "再診の特別対応加算のみ算定します。" +
                    "50/100加算では処置も50/100加算して算定します。";

                // 時間外などの加算のツールチップ
                this._tscbExtra.ToolTipText = 
                    "時間外、休日、深夜加算を選びます。" +
                    "150点以上の処置では時間外では40/100、" +
                    "それ以外では80/100加算します。";

                // 口腔情報編集の説明文字列
                this._tsbEditOralInfo.ToolTipText = "欠損歯および根管数の変更を行います。";

                // 新規ボタンの説明文字列
                this._tsbNew.ToolTipText = 
                    "新たに部位、病名を登録して治療を開始します。" +
                    "ここで登録された部位病名は上の \"治療中の部位病名\" リストに表示されて" +
                    "アクティビティーが選べるようになります。";

                // 続発病名ボタンの説明文字列
                this._tsddbFollow.ToolTipText = "第2病名を登録します。";

                // 付加病名ボタンの説明文字列
                this._tsbAuxiliaryDisease.ToolTipText = "増歯病名を部位の後にカッコで括って表示します";

                // 移行病名ボタンの説明文字列
                this._tsbChangeDisease.ToolTipText = "病名の移行を登録します。";
            }
            else
            {
                 // 特別対応加算のツールチップ
                this._tscbHandicap.ToolTipText = "";

                // 時間外などの加算のツールチップ
                this._tscbExtra.ToolTipText = "";

                // 口腔情報編集の説明文字列
                this._tsbEditOralInfo.ToolTipText = "";

                // 新規ボタンの説明文字列
                this._tsbNew.ToolTipText = "";

                // 続発病名ボタンの説明文字列
                this._tsddbFollow.ToolTipText = "";

                // 付加病名ボタンの説明文字列
                this._tsbAuxiliaryDisease.ToolTipText = "";

                // 移行病名ボタンの説明文字列
                this._tsbChangeDisease.ToolTipText = "";

            }
        }

        /// <summary>
        /// 付加病名ボタンの有効、無効を切り替える
        /// </summary>
        private void EnableAuxiliaryDiseaseButton()
        {
            // Stays false unless a row is selected and the checks below pass.
            bool te = false;

            // 行が選択できているとき
            if (this._lbHistory.SelectedIndex >= 0)
            {
                // 選択している治療行を取得する
                DiagnosisUnit du = (DiagnosisUnit)((ArrayList)this._lbHistory.DataSource)[this._lbHistory.SelectedIndex];

                // 条件に当てはまるかどうかを判断する（単病名かつ単部位）
                if (du.Sites.Count == 1 && du.Sites[0].DiseaseUnitList.Count == 1)
                {
                    // 歯の病名のとき
                    DiseaseItem dc = MasterBase.Master.GetDiseaseItem(du.Sites[0].DiseaseUnitList[0].CodeNumber);

                    // An unknown disease code leaves the button disabled; otherwise the master
                    // item's IsDenture decides.
                    if (dc != null)
                    {
                        // 付加病名ボタンを使用する
                        te = dc.IsDenture;
                    }
                }
            }

            // Disabled for no selection, several sites, several diseases or a non-denture disease.
            this._tsbAuxiliaryDisease.Enabled = te;
        }
    }
}
