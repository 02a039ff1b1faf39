using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Threading;
using GarreRen.AllaRa;
using GarreRen.AllaRa.GovernmentMaster;

namespace GarreRen.AllaRa {
    /// <summary>
    /// Summary description for FrameForm.
    /// </summary>
    public partial class FrameForm : System.Windows.Forms.Form {

        private void CheckKarte() {
            DataRowCollection rows;

            PatientData pd = new PatientData();

            this._alCheck = new System.Collections.ArrayList();
            rows = this._subitem.GetCompactRows(this._dtTarget);
            this.EnsurePrintRezept(this._dtTarget, true, false, true);

            if (rows != null) {
                if (Global.PrefecturesID < 1 || Global.PrefecturesID > 47) {
                    CheckDetail cd = new CheckDetail("", "", 0);
                    System.Collections.ArrayList al = new System.Collections.ArrayList();
                    al.Add(new KarteCheckItem(new DateTime(), "都道府県番号が正しく設定されていません。「医療機関設定」で医療機関住所を都道府県を省力せずに入力して下さい。"));
                    cd.KarteErrorList.AddRange(al);
                    this._alCheck.Add(cd);
                }
                foreach (DataRow dr in rows) {
                    string strCodeNumber;
                    CheckDetail cdOne;
                    System.Collections.ArrayList alErrorList;

                    strCodeNumber = dr["CodeNumber"].ToString();
                    WriteCodeNumber(strCodeNumber);
                    if (pd.Load(strCodeNumber, false) == 0) {
                        if (pd.EditState == PatientEditState.Edit) {
                            pd.Karte.PatientCodeNumber = strCodeNumber;
                            cdOne = new CheckDetail(strCodeNumber, pd.Karte.Profiles.GetProfileItemString("Name", this._dtTarget), pd.Karte.Profiles.GetAge(this._dtTarget));
                            this._pp.CheckFatalError(this._dtTarget, pd.Karte, cdOne.ProfileErrorList);
#if DEBUG
                            System.Diagnostics.Debug.WriteLine(strCodeNumber);
#endif
                            alErrorList = pd.Karte.GetCheckResult(this._dtTarget, this._bIgnoreActivityError, this._bIgnoreDirectInput);
                            if (alErrorList != null) {
                                if (!this._bIgnoreERezeptError) {
                                    // 電子レセプトの停止病名、停止診療エラーは印刷前にレセプトプレビューで再チェックできるので、ここではチェックしない
                                    List<string> csvFile = GetCsvContents(pd);
                                    foreach (string strOneLine in csvFile) {
                                        string[] strLine = strOneLine.Split(',');
                                        if (strLine[0] == "SS" && GovernmentMasterBase.IsTreatmentMaster(strLine[3])) {
                                            ContentRecord rec = GovernmentMasterBase.GetTreatmentMasterDef(this._dtTarget).GetContentRecord(strLine[3]);
                                            if (!rec.IsEmpty && "00000" != rec.GetContentString(TreatmentField.AdditionalCode)) {
                                                KarteCheckItem kci = new KarteCheckItem(new DateTime(), "電子レセプト:「" + rec.GetContentString(TreatmentField.ShortName) + "」は加算コードですが単独で登録されています。確認して下さい。");
                                                alErrorList.Add(kci);
                                            }

                                        }
                                        if (strLine[0] == "CO" && strLine[3] == "810000001" && !Util.IsERezeptValidString(strLine[4])) {
                                            KarteCheckItem kci = new KarteCheckItem(new DateTime(), "電子レセプト:摘要欄に電子レセプトで使用できない文字が含まれています。");
                                            alErrorList.Add(kci);
                                        }
                                    }
                                }
                                cdOne.KarteErrorList.AddRange(alErrorList);
                                if (!cdOne.IsEmpty) {
                                    this._alCheck.Add(cdOne);
                                }
                            }
                        }
                    }
                }
            }
            this._progress.CloseForm();
        }

        private void BatchRezeptPrint() {
            // 一括印刷				
            this._pr.PrintRezeptData(this._si, this._strCodeNumbers, false);
        }

        private bool IsPrinting() {
            return (this._tPrint != null && this._tPrint.IsAlive);
        }
        private void AbortPrinting() {
            if (this._tPrint != null) {
                this._tPrint.Abort();
            }
        }

        private void BatchSummaryPrint(bool bPreview, PrintDocument pd) {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (this._si.SocialInsurance) {
                this.PrintSocialInsuranceSummary(bPreview, pd);
            }
            if (this._si.NationalInsurance || this._si.SpecialPublic) {
                this.PrintNationalInsuranceSummary(bPreview, pd);
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private KartePrintData GeneratePrintKarteData(DateTime dt, bool bObverse) {
            Global.FireEvent();
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            KartePrintData kpd = this._pd.Karte.GenerateKarteData(dt);
            kpd.Obverse = bObverse;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            return kpd;
        }

        private void _tsmiExit_Click(object sender, System.EventArgs e) {
            Global.FireEvent();
            Application.Exit();
        }

        private void _tsmiNew_Click(object sender, System.EventArgs e) {
            if (this._pd.EditState != PatientEditState.Empty) {
                return;
            }
            Global.FireEvent();
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            string strCodeNumber = this._subitem.GetNewCodeNumber();
            this.Cursor = System.Windows.Forms.Cursors.Default;
            if (strCodeNumber != null) {
                PatientCodeNumberForm pcnf = new PatientCodeNumberForm(strCodeNumber);
                if (DialogResult.OK == pcnf.ShowDialog()) {
                    strCodeNumber = pcnf.CodeNumber;
                    if (!IsValidCodeNumber(strCodeNumber)) {
                        Util.ShowErrorMessage("無効な文字が患者コードに使われています。患者コードには半角アルファベットと半角数字、半角ハイフンが使えます。");
                        return;
                    }
                    if (this._subitem.HasCodeNumber(strCodeNumber)) {
                        Util.ShowErrorMessage(String.Format("患者コード \"{0}\" は既に登録されています。違う番号を指定してください。", strCodeNumber));
                        return;
                    }
                    this.LoadPatient(strCodeNumber, true);
                }
            }
        }

        private void _tsmiLoad_Click(object sender, System.EventArgs e) {
            this.LoadPatient(this._tscbPatientCodeNumber.Text, true);
        }

        private void LoadPatient(string strCodeNumber, bool bStartEdit) {
            this._tscbPatientCodeNumber.SelectedIndexChanged -= new EventHandler(this._tscbPatientCodeNumber_SelectedIndexChanged);
            this._tscbPatientCodeNumber.Text = strCodeNumber;
            this.LoadPatient(bStartEdit);
            this._tscbPatientCodeNumber.SelectedIndexChanged += new EventHandler(this._tscbPatientCodeNumber_SelectedIndexChanged);
        }

        private void LoadPatient(bool bStartEdit) {
            PatientFileLoadResult ret;

            Global.FireEvent();
            if (this._pd.EditState != PatientEditState.Empty) {
                return;
            }
            this._tscbPatientCodeNumber.Text = this._tscbPatientCodeNumber.Text.Trim();
            if (this._tscbPatientCodeNumber.Text.Length > 0 && this._tscbPatientCodeNumber.Text.Length < 11) {
                if (!IsValidCodeNumber(this._tscbPatientCodeNumber.Text)) {
                    Util.ShowErrorMessage("無効な文字が患者コードに使われています。患者コードには半角アルファベットと半角数字、半角ハイフンが使えます。");
                    this._tscbPatientCodeNumber.Text = "";
                    return;
                }
                this._pp.Enabled = true;
                ret = this._pd.Load(this._tscbPatientCodeNumber.Text, true);
                if (ret == PatientFileLoadResult.Invalid || ret == PatientFileLoadResult.Abort) {
                    this.ClearPatientData();
                }
                else {
                    this._strPatientNameOrg = this._pd.Karte.Profiles.GetProfile(Global.Now).GetProfileItemString("Name");
                    this._strPatientPhoneticOrg = this._pd.Karte.Profiles.GetProfile(Global.Now).GetProfileItemString("Phonetic");
                    if (bStartEdit) {
                        this.StartEdit();
                    }
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            else {
                this._tscbPatientCodeNumber.Text = "";
                this._tscbPatientCodeNumber.Focus();
            }
        }

        private void StartEdit() {
            this._tscbPatientCodeNumber.Enabled = false;
            this._tsbCreatePatient.Enabled = false;
            this._tsbSearch.Enabled = false;
            this._tslAge.Text = this._pd.Karte.Profiles.GetAgeString(new DateTime());
            if (this._pd.EditState == PatientEditState.Edit) {
                this._tslPatientName.Text = this._pd.Karte.Profiles.GetProfileItemString("Name", new DateTime());
            }

            int karteType;
            if (this._pd.EditState == PatientEditState.Edit) {
                karteType = (this._pd.Karte.Imported) ? 1 : 2;
            }
            else {
                karteType = 1;
            }
            ColorScheme.ChangeColorScheme(
                _pd.Karte.Profiles.GetProfileItem("InsuranceType", new DateTime()).Value.ToString(),
                _pd.Karte.Profiles.GetProfileItem("FamilyType", new DateTime()).Value.ToString()
            );
            this.Invalidate(true);
            this.ChangeKarteView(karteType);
            this._pp.SetPatientData(this._pd);
            this._kv.SetPatientData(this._pd);
            this.ShowDiseaseStatus();
            this.ShowExcludeUnset();
            this.UpdateToolbar();
        }

        private void _tsmiSave_Click(object sender, System.EventArgs e) {
            if (!this._pd.IsReadOnly && this._pd.EditState != PatientEditState.Empty) {
                this.SavePatientCommand(true);
                this.ShowCheckForm();
                this.ShowRezeptPreviewForm();
                this.ShowUnsetForm();
                this.ShowPersonalBalanceSheetForm();
            }
        }

        private void SavePatientCommand(bool bQuit) {
            Global.FireEvent();
            if (!this._pp.EnsureData()) {
                this.ChangeKarteView(1);
                return;
            }
            Global.FireEvent();
            this._kv.ShowPlanForm();
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            PatientData.SaveStatus ret = this._pd.Save();
            if (ret.Error) {
                Util.ShowErrorMessage(ret.ErrorMessage);
            }
            else if (bQuit) {
                this.UpdatePatientCodeNumberList();
            }
            if (this._pd.EditState == PatientEditState.New) {
                this.EnsureRowCount();
            }
            if (bQuit) {
                this.ClearPatientData();
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private string NormalizeString(string str) {

            str = str.Replace("\r\n", "");
            return str.Trim();
        }

        private void _tsmiQuitEdit_Click(object sender, System.EventArgs e) {
            if (this._pd.EditState == PatientEditState.Empty) {
                return;
            }
            Global.FireEvent();
            if (this._pd.IsReadOnly || (!this._pp.IsDirty() && !this._kv.IsDirty) || DialogResult.Yes == MessageBox.Show(
                "編集を中止してます。今回登録した編集した内容はデータベースに書き込まれません。編集前の状態に戻りますがよろしいですか？",
                Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)) {
                if (this._pd.EditState == PatientEditState.Edit) {
                    this.UpdatePatientCodeNumberList();
                }
                this._pd.Abort();
                this.ClearPatientData();
                this.ShowCheckForm();
                this.ShowRezeptPreviewForm();
                this.ShowUnsetForm();
                this.ShowPersonalBalanceSheetForm();
            }
        }

        private void _tsmiDeleteProfile_Click(object sender, System.EventArgs e) {
            Global.FireEvent();
            if (DialogResult.Yes == MessageBox.Show(
                "この患者データを永久に削除します。この作業は取り消せません。本当に削除してよろしいですか？",
                Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)) {
                this._pd.Abort();
                this._pd.Delete();
                this.EnsureRowCount();
                this.ClearPatientData();
            }
        }

        private void _tsmiPrintNo1Karte_Click(object sender, System.EventArgs e) {
            Global.FireEvent();
            if (!EagleLicense.HasValidLicenseKey(Global.Now)) {
                Util.ShowErrorMessage("ライセンスキーが無効です。有効なライセンスキーをご用意下さい。");
                return;
            }

            KartePrintData kpd;
            kpd = this.GeneratePrintKarteData(this._pp.GetCurrnetValidDate(), true);
            QuickPrintNo1KarteForm qpnf = new QuickPrintNo1KarteForm(kpd);
            DialogResult dr = qpnf.ShowDialog();
            Global.FireEvent();
            if (DialogResult.OK == dr || DialogResult.Yes == dr) {
                PrintKarte pk = new PrintKarte(this._kv.SmartPane);
                pk.Execute(qpnf.GetPrintDocument(), this._pd, kpd, DialogResult.Yes == dr);
                if (DialogResult.Yes != dr) {
                    this._kv.SetDirty();
                }
            }
        }

        private void _tsmiPrintNo2Karte_Click(object sender, System.EventArgs e) {
            Global.FireEvent();
            if (!EagleLicense.HasValidLicenseKey(Global.Now)) {
                Util.ShowErrorMessage("ライセンスキーが無効です。有効なライセンスキーをご用意下さい。");
                return;
            }
            if (this._pd.Karte.GetRowCount() <= 0) {
                return;
            }
            this._pd.Karte.NewPrintStatus();
            this._pd.Karte.PrintStatus.PrintMonthTotal = true;
            DateTime dtDefault = this._pd.Karte.GetDate(this._pd.Karte.PrintStatus.StartLine);
            if (dtDefault.Ticks == 0) {
                dtDefault = Global.Now;
            }
            KartePrintData kpdNo2Karte = this.GeneratePrintKarteData(dtDefault, false);
            kpdNo2Karte.PrintMonthTotal = true;
            PrintKarte pk = new PrintKarte(this._kv.SmartPane);
            if (Global.Setting.AddModePrint) {
                PrintNo2KarteForm pnf = new PrintNo2KarteForm(kpdNo2Karte, this._pd.Karte.PrintStatus);
                DialogResult dr = pnf.ShowDialog();
                if (DialogResult.OK == dr || DialogResult.Yes == dr) {
                    kpdNo2Karte.PrintMonthTotal = pnf.PrintMonthTotal;
                    kpdNo2Karte.AddPrintMode = true;
                    dtDefault = this._pd.Karte.GetDate(this._pd.Karte.PrintStatus.StartLine);
                    if (dtDefault.Ticks == 0) {
                        dtDefault = Global.Now;
                    }
                    kpdNo2Karte.ValidDate = dtDefault;
                    kpdNo2Karte.Outline = this._pd.Karte.GenerateKarteOutlineData(dtDefault);
                    if (dtDefault.Ticks == 0) {
                        dtDefault = Global.Now;
                    }
                    pk.Execute(pnf.GetPrintDocument(), this._pd, kpdNo2Karte, (DialogResult.Yes == dr));
                    this._pd.Karte.PrintStatus.PrintMonthTotal = kpdNo2Karte.PrintMonthTotal;
                    if (DialogResult.Yes != dr) {
                        this._kv.SetDirty();
                    }
                }
            }
            else {
                QuickPrintNo2KarteForm qpnf = new QuickPrintNo2KarteForm(pk, kpdNo2Karte, this._pd);
                DialogResult dr = qpnf.ShowDialog();
                if (DialogResult.OK == dr || DialogResult.Yes == dr) {
                    kpdNo2Karte.Overlay = true;
                    kpdNo2Karte.PrintKarte = true;
                    pk.Execute(qpnf.GetPrintDocument(), this._pd, kpdNo2Karte, (DialogResult.Yes == dr));
                    this._kv.SetDirty();
                    if (DialogResult.Yes != dr) {
                        this._kv.SetDirty();
                    }
                }
            }
        }

        private void _tsmiPaneSettings_Click(object sender, System.EventArgs e) {
            PaneSettingsForm psf = new PaneSettingsForm();
            psf.ShowPane = Global.Setting.ShowPane;
            psf.Disease = Global.Setting.ShowDiseasePane;
            psf.HouseCall = Global.Setting.ShowHouseCallPane;
            psf.Notes = Global.Setting.ShowNotesPane;
            if (DialogResult.OK == psf.ShowDialog()) {
                Global.FireEvent();
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                Global.Setting.ShowPane = psf.ShowPane;
                Global.Setting.ShowDiseasePane = psf.Disease;
                Global.Setting.ShowHouseCallPane = psf.HouseCall;
                Global.Setting.ShowNotesPane = psf.Notes;
                Global.Save();
                this._kv.SetPaneVisible();
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void _tsmiOralInfoView_Click(object sender, System.EventArgs e) {
            Global.FireEvent();
            ToothPictureForm tpf = new ToothPictureForm(this._pd);
            tpf.ShowDialog();
        }

        private void _tsmiAddInsuranceCertificate_Click(object sender, System.EventArgs e) {
            Global.FireEvent();
            AddInsuranceCertificateForm aicf = new AddInsuranceCertificateForm();
            if (DialogResult.OK == aicf.ShowDialog()) {
                Global.FireEvent();
                // 有効開始日の重複チェック
                foreach (Profile p in this._pd.Karte.Profiles) {
                    if (p.ValidDate.Date.AddDays(1) == aicf.Date.Date) {
                        DialogResult dr = MessageBox.Show(
                            Util.DateStringFromObject(aicf.Date, "D") + " は既に登録されていますので指定できません。",
                            Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }

                this._pp.NewProfile(aicf.Date, aicf.CopyAll);
            }
        }

        private void _tsmiDeleteInsuranceCertificate_Click(object sender, System.EventArgs e) {
            Global.FireEvent();
            this._pp.DeleteCurrentPage();
        }

        private void _tsmiEditOralInformation_Click(object sender, System.EventArgs e) {
            Global.FireEvent();
            if (GlobalMethod.ShowEditToothForm(EditToothForm.EditType.None, this._pd)) {
                this._kv.RefreshData();
            }
        }

        private void _tsmiFindPatient_Click(object sender, System.EventArgs e) {
            Global.FireEvent();
            QueryPatientForm qpf = new QueryPatientForm(this._subitem);
            if (DialogResult.OK == qpf.ShowDialog()) {
                this.LoadPatient(qpf.CodeNumber, true);
            }
        }

        private void CalcPersonalTotal(DateTime dtCurParam, bool bMonthly) {
            PatientData pd = new PatientData();
            int c;
            DateTime dtMonthStart = new DateTime(dtCurParam.Year, dtCurParam.Month, 1);
            DateTime dtMonthLast = dtMonthStart;
            DataRowCollection rows;

            if (bMonthly) {
                dtMonthLast = dtMonthStart.AddMonths(1).AddDays(-1);
            }
            else {
                dtMonthStart = dtCurParam;
                dtMonthLast = dtMonthStart;
            }
            rows = this._subitem.GetCompactRows(dtMonthStart);
            if (rows != null) {
                this._bsis = new BalanceSheetItemCollection(dtCurParam);
                this._bsis.Account = new AccountInfo();
                if (this._progress != null) {
                    this._progress.SetMaximum(rows.Count);
                }
                c = 0;
                List<Karte.DiseaseFreq> freqList = new List<Karte.DiseaseFreq>();	// 傷病名リスト
                foreach (DataRow dr in rows) {
                    string strCodeNumber;

                    strCodeNumber = dr["CodeNumber"].ToString();
                    WriteCodeNumber(strCodeNumber);
                    if (pd.Load(strCodeNumber, false) == 0) {
                        if (pd.EditState == PatientEditState.Edit) {
                            // 合計はRezeptPrintData.IsEmpy()のチェック前に算定しないとカルテのない患者のデータが落ちる
                            RezeptPrintData rpd = new RezeptPrintData();
                            do {
                                rpd = pd.Karte.GenerateRezeptData(dtMonthStart, rpd.ProfileIndex, true);
                                pd.Karte.CollectDiseaseCode(freqList);
                                if (!rpd.IsEmpty()) {
                                    BalanceSheetItem bs = new BalanceSheetItem(rpd, dtMonthStart);
                                    bs.Account = this.CalcTotalAccountInformaton(pd.Karte, rpd.DailyUnitList, dtMonthStart, dtMonthLast);
                                    if (!bs.Account.IsEmpty()) {
                                        AccountInfo ai = bs.Account;
                                        if ((ai.Score + ai.OwnExpenseFee + ai.GoodsPrice > 0) || ai.OutstandingFee != 0 || ai.AdjustmentFee != 0) {
                                            bs.IsFirstTime = rpd.DailyUnitList.HasFirstFee((bMonthly) ? new DateTime() : dtCurParam);
                                            bs.LastDate = rpd.DailyUnitList.GetLastDate();
                                            this._bsis.Add(bs);
                                            this._bsis.Account.Add(bs.Account);
                                        }
                                    }
                                }
                            } while (rpd.ProfileIndex > 0);
                        }
                    }
                    if (this._progress != null) {
                        this._progress.SetProgress(++c);
                    }
                }
                this.UpdateDiseaseGroup(freqList);

                if (this._progress != null) {
                    this._progress.CloseForm();
                }
            }
        }

        private void UpdateDiseaseGroup(List<Karte.DiseaseFreq> list) {
            if (list.Count > 0) {
                list.Sort(new DiseaseFreqComparer());
                DiseaseGroup dg = new DiseaseGroup();
                dg.Name = "よく使う傷病名";
                foreach (Karte.DiseaseFreq freq in list) {
                    if (!GlobalMethod.IsPeriodontalDisease(freq.CodeNumber)) {
                        dg.List.Add(freq.CodeNumber);
                    }
                }
                DiseaseGroupMaster dgm = new DiseaseGroupMaster();
                dgm.Add(dg);		// 先頭に移動させる
                MasterBase.Master.MostRecentUseDiseaseGroup.SetList(dgm.GetList());
                MasterBase.Master.MostRecentUseDiseaseGroup.SaveAs(UserDefinedFolder.MostRecentUseDiseaseGroupPathName);
            }
        }
        private AccountInfo CalcTotalAccountInformaton(Karte karte, DailyUnitCollection dus, DateTime dtStart, DateTime dtLast) {
            AccountInfo ai = new AccountInfo();
            foreach (AccountInfo aiTmp in this.CalcAccountInformaton(karte, dus, dtStart, dtLast, out int cDays)) {
                ai.Add(aiTmp);
            }
            return ai;
        }
        private AccountInfo[] CalcAccountInformaton(Karte karte, DailyUnitCollection dus, DateTime dtStart, DateTime dtLast, out int cDays) {
            Hashtable ht = new Hashtable();
            int i;
            int iScore;	// 点数を受ける変数
            int iFee; // 金額を受ける変数
            cDays = 0;

            for (i = 0; i < dus.Count; i++) {
                DailyUnit du;
                string strDentist;	// 歯科医師を受ける変数

                du = dus[i];
                if (du.CureDate.Date >= dtStart.Date && du.CureDate.Date <= dtLast.Date) {
                    strDentist = karte.Profiles.GetProfile(du.CureDate).GetProfileItemString("Dentist");
                    if (strDentist == "") {
                        strDentist = "院長先生";
                    }
                    if (!du.IsUnsetCharge) {
                        // このために分けて点数計算している
                        cDays++;
                    }
                    for (int j = du.CureUnitList.Count - 1; j >= 0; j--) {
                        CureUnit cu;

                        cu = du.CureUnitList[j];

                        string dentist = cu.Dentist;
                        if ("" == cu.Dentist) {
                            dentist = strDentist;
                        }
                        AccountInfo ai = null;
                        if (cu.AccountRow.Count == 1 && cu.AccountRow[0].ExtraData is AccountInfo) {
                            ai = (AccountInfo)(cu.AccountRow[0].ExtraData);
                        }
                        karte.GetFee(du, cu, CalculateMode.Quick, (Hashtable)null, out iScore, out iFee);
                        if (ai == null) {
                            ai = new AccountInfo();
                        }
                        ai.Score = iScore;
                        ai.InsuranceFee = iFee;
                        ai.Dentist = dentist;
                        AccountInfo aiFore = karte.GetPrevAccountInfo(du.CureDate, j);
                        if (aiFore != null && aiFore.OutstandingFee != 0) {
                            ai = new AccountInfo(ai);
                            ai.OutstandingFee -= aiFore.OutstandingFee;
                        }
                        object objFore = ht[(object)dentist];
                        AccountInfo aiNew = null;
                        if (objFore == null) {
                            aiNew = new AccountInfo();
                            aiNew.Dentist = dentist;
                            ht.Add(dentist, aiNew);
                        }
                        else {
                            aiNew = (AccountInfo)objFore;
                        }
                        aiNew.Add(ai);
                    }
                }
            }
            AccountInfo[] aiReturn = new AccountInfo[ht.Count];
            int k = 0;
            foreach (AccountInfo ai in ht.Values) {
                aiReturn[k++] = ai;
            }
            return aiReturn;
        }

        private int GetDentistIndex(System.Collections.ArrayList al, string strDentist) {
            int i;

            for (i = 0; i < al.Count; i++) {
                if (al[i].ToString() == strDentist) {
                    return i;
                }
            }
            return 0;
        }
        private void _tsmiCheck_Click(object sender, System.EventArgs e) {
            Global.FireEvent();
            PreCheckForm pf = new PreCheckForm();
            if (DialogResult.OK == pf.ShowDialog()) {
                Global.FireEvent();
                if (!EagleLicense.HasValidLicenseKey(pf.TargetDate)) {
                    Util.ShowErrorMessage("ライセンスキーが無効です。有効なライセンスキーをご用意下さい。");
                    return;
                }
                this._dtTarget = pf.TargetDate;
                this._bIgnoreActivityError = pf.IgnoreActivityError;
                this._bIgnoreDirectInput = pf.IgnoreDirectInput;
                this._bIgnoreERezeptError = pf.IgnoreERezeptError;
                this._progress = new ProgressForm(new ThreadStart(this.CheckKarte));
                this._progress.ProgressBarStyle = ProgressBarStyle.Marquee;
                this._progress.ShowDialog();
                if (this._alCheck.Count > 0) {
                    this.ShowCheckForm(pf.TargetDate);
                }
                else {
                    MessageBox.Show(
                        "エラーはありません。", Global.ProductName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
        }

        private void KillCheckForm() {
            if (this._cf != null) {
                this._cf.Dispose();
                this._cf = null;
            }
        }
        private void KillRezeptPreviewForm() {
            if (this._rpf != null) {
                bool bDirty;

                bDirty = this._rpf.GetDirty();
                this._rpf.Dispose();
                this._rpf = null;
                if (bDirty) {
                    // レセプト発行しますか
                    if (DialogResult.Yes == System.Windows.Forms.MessageBox.Show(
                        "編集したカルテの内容は電子レセプトファイルに反映されていません。必ずレセプト発行を実行して電子レセプトファイルを作成し直して下さい。\r\nレセプト発行を実行しますか？",
                        Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question)) {
                        this._tsmiPrepareRezept.PerformClick();
                    }
                }
            }
        }
        private void ShowPersonalBalanceSheetForm() {
            if (this._pbsf != null) {
                DialogResult ret;

                ret = this._pbsf.ShowDialog();
                if (ret == DialogResult.OK) {
                    if (this._pbsf.CodeNumber != null) {
                        this.LoadPatient(this._pbsf.CodeNumber, true);
                    }
                }
                else {
                    this.KillPersonalBalanceSheetForm();
                }
            }
        }
        private void KillPersonalBalanceSheetForm() {
            if (this._pbsf != null) {
                this._pbsf.Dispose();
                this._pbsf = null;
            }
        }
        private void ShowUnsetForm() {
            if (this._uf != null) {
                if (this._uf.GetUnsetCount() == 0) {
                    this.KillUnsetForm();
                }
                else {
                    DialogResult ret;

                    ret = this._uf.ShowDialog();
                    if (ret == DialogResult.OK) {
                        if (this._uf.PatientCodeNumber != null) {
                            this.LoadPatient(this._uf.PatientCodeNumber, true);
                        }
                    }
                    else {
                        this.KillUnsetForm();
                    }
                }
            }
        }
        private void KillUnsetForm() {
            if (this._uf != null) {
                this._uf.Dispose();
                this._uf = null;
            }
        }
        private void ShowRezeptPreviewForm() {
            if (this._rpf != null) {
                DialogResult ret;

                ret = this._rpf.ShowDialog();
                if (ret == DialogResult.OK) {
                    string strCodeNumber;

                    strCodeNumber = this._rpf.GetPatientCodeNumber();
                    if (strCodeNumber != null) {
                        this.LoadPatient(strCodeNumber, true);
                    }
                }
                else {
                    this.KillRezeptPreviewForm();
                }
            }
        }
        private void ShowCheckForm() {
            if (this._cf != null) {
                if (this._cf.GetErrorCount() == 0) {
                    this.KillCheckForm();
                }
                else {
                    DialogResult ret;

                    ret = this._cf.ShowDialog();
                    if (ret == DialogResult.OK) {
                        this.LoadPatient(this._cf.GetPatientCodeNumber(), true);
                    }
                    else {
                        this.KillCheckForm();
                    }
                }
            }
        }
        private void ShowCheckForm(DateTime dtTarget) {
            DialogResult ret;

            this._cf = new CheckForm(dtTarget, this._alCheck);
            ret = this._cf.ShowDialog();
            if (ret == DialogResult.OK) {
                this.LoadPatient(this._cf.GetPatientCodeNumber(), true);
            }
            else {
                this.KillCheckForm();
            }
        }

        private void _tsmiUnset_Click(object sender, System.EventArgs e) {
            Global.FireEvent();
            DateEntryForm def = new DateEntryForm();
            def.Text = "未来院請求可能患者一覧";
            if (DialogResult.OK == def.ShowDialog()) {
                Global.FireEvent();
                if (!EagleLicense.HasValidLicenseKey(def.TargetDate)) {
                    Util.ShowErrorMessage("ライセンスキーが無効です。有効なライセンスキーをご用意下さい。");
                    return;
                }
                this._dtTarget = def.TargetDate;
                this._progress = new ProgressForm(new System.Threading.ThreadStart(this.GenerateUnsetData));
                this._progress.ShowDialog();
                if (this._alCheck.Count > 0) {
                    DialogResult ret;
                    this._uf = new UnsetForm(def.TargetDate, this._alCheck);
                    ret = this._uf.ShowDialog();
                    if (ret == DialogResult.OK) {
                        {
                            if (this._uf.PatientCodeNumber != null) {
                                this.LoadPatient(this._uf.PatientCodeNumber, true);
                            }
                        }
                    }
                    else {
                        this.KillUnsetForm();
                    }
                }
                else {
                    MessageBox.Show(
                        "指定された日付には未来院対象患者は存在しませんでした。", Global.ProductName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
            }
        }
    }
}
