/*
 * Handles the main window's tool, master, print and balance-sheet menus for a dental records
 * application, as a part of FrameForm that shares its fields with the rest of that class. Most
 * click handlers open a modal form and, only when it returns OK (or Yes for preview), write the
 * results back into Global.Setting, the master data in MasterBase.Master, or form fields such as
 * _dtTarget, _si and _pr. The DropDownOpening handlers enable or disable menu items each time a
 * menu opens, mostly according to whether a patient is open (_pd.EditState is Empty or not).
 * Receipt printing runs in a fixed order: check the printer, read the target date, call
 * EnsurePrintRezept, show the selection form, then print on a worker thread or in preview. Other
 * helpers validate patient code numbers, export the activity master to a CSV file, and update
 * medicine rows from a government master file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Threading;
using System.Diagnostics;
using System.Collections;

using GarreRen.AllaRa.DentalTax;
using GarreRen.AllaRa.GovernmentMaster;

namespace GarreRen.AllaRa
{
    public partial class FrameForm : Form
    {
        private void _tsmiBatchPrintRezept_Click(object sender, EventArgs e)
        {
            Global.FireEvent();

            // The wait cursor covers only the printer check. It is reset before any message or
            // dialog appears, so the user never sees a busy cursor over a form.
            Cursor = Cursors.WaitCursor;
            bool bOkPrint = Util.ValidPrinter(true);
            Cursor = Cursors.Default;

            if (bOkPrint)
            {
                // _dtTarget is a form field. Later steps read it, so it must be set before
                // EnsurePrintRezept and RezeptForm use it. A date with zero Ticks (the default
                // DateTime) means no target month exists.
                _dtTarget = PrintRezept.GetRezeptTargetDate();
                // EnsurePrintRezept runs before the Ticks check, so _pr is prepared even when the
                // date turns out to be empty.
                EnsurePrintRezept(_dtTarget, false, false, false);
                if (_dtTarget.Ticks > 0)
                {
                    RezeptForm frm = new RezeptForm(_dtTarget, _pr);
                    DialogResult dr = frm.ShowDialog();
                    Global.FireEvent();
                    // Preview mode is on only when the form returned Yes. OK means a real print
                    // and every other result means no print.
                    SetRezeptPreview(DialogResult.Yes == dr);
                    switch (dr)
                    {
                        case DialogResult.OK:
                            // The selected insurance and code numbers are stored in fields rather
                            // than passed as arguments, because a ThreadStart delegate takes no
                            // parameters. BatchRezeptPrint reads them from _si and _strCodeNumbers
                            // after it starts.
                            _si = frm.SelectedInsurance;
                            _strCodeNumbers = frm.GetCodeNumbers();

                            // 印刷する
                            _tPrint = new Thread(new ThreadStart(BatchRezeptPrint));
                            _tPrint.Start();
                            break;
                        case DialogResult.Yes:
                            // 印刷する
                            _pr.PrintRezeptData(frm.SelectedInsurance, frm.GetCodeNumbers(), true);
                            break;
                        default:
                            // 何もしない
                            break;
                    }
                }
                else
                {
                    MessageBox.Show("指定された日付には対象になるデータはありません。", Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void _tsmiPrintInsuranceSummary_Click(object sender, EventArgs e)
        {
            Global.FireEvent();

            Cursor = Cursors.WaitCursor;
            bool bOkPrint = Util.ValidPrinter(true);
            Cursor = Cursors.Default;

            if (bOkPrint)
            {
                _dtTarget = PrintRezept.GetRezeptTargetDate();

                EnsurePrintRezept(_dtTarget, false, false, false);
                if (_dtTarget.Ticks > 0)
                {
                    // The receipt print items are loaded before SummaryForm opens. The merge below
                    // then adds the returned receipts to this loaded set.
                    _pr.LoadRezeptPrintItems();

                    SummaryForm frm = new SummaryForm(_dtTarget, _subitem);
                    DialogResult dr = frm.ShowDialog();
                    if (DialogResult.Cancel != dr)
                    {
                        // For a reject-only summary, _pr is replaced by a fresh PrintRezept for
                        // the same date and its items are emptied. The merge that follows then
                        // leaves only the returned receipts instead of the full loaded set.
                        if (frm.IsRejectOnly)
                        {
                            _pr = new PrintRezept(_dtTarget, false, false, false);
                            _pr.EmptyRezeptPrintItems(_dtTarget);
                        }

                        _pr.MergeReturnRezeptPrintItems(frm.ReturnRezept);

                        // 印刷する
                        _si = frm.SelectedInsurance;
                        _dtSubmit = frm.SubmitDate;
                        // Any result other than Cancel prints. Yes means preview and any other
                        // accepted result means a real print, using the print document the summary
                        // form built.
                        bool bPreview2 = (DialogResult.Yes == dr);
                        PrintDocument pd = frm.GetPrintDocument();
                        BatchSummaryPrint(bPreview2, pd);
                    }
                }
            }
        }

        private void _tsmiAbout_Click(object sender, EventArgs e)
        {
            Global.FireEvent();

            AboutForm frm = new AboutForm();
            frm.ShowDialog();
        }

        private void _tsmiOption_Click(object sender, EventArgs e)
        {
            Global.FireEvent();

            // OK on the options form always restarts the application through RestartApps, so
            // option changes take effect only after a restart.
            OptionForm frm = new OptionForm(true);
            if (DialogResult.OK == frm.ShowDialog())
            {
                // 再起動する
                RestartApps();
            }
        }

        private void _tsmiTaxSettings_Click(object sender, EventArgs e)
        {
            Global.FireEvent();

            TaxForm frm = new TaxForm();
            // The form is preloaded with the current tax rate, inclusion flag and rounding type.
            // They are copied back and saved only when the user confirms with OK, so Cancel leaves
            // Global.Setting untouched.
            frm.TaxRate = Global.Setting.TaxRate;
            frm.IncludeTax = Global.Setting.IncludeTax;
            frm.RoundType = Global.Setting.TaxRoundType;
            if (DialogResult.OK == frm.ShowDialog())
            {
                Global.FireEvent();

                Global.Setting.TaxRate = frm.TaxRate;
                Global.Setting.IncludeTax = frm.IncludeTax;
                Global.Setting.TaxRoundType = frm.RoundType;
                Global.Save();
            }
        }

        private void ShowOfficeInfoSettingForm()
        {
            Global.FireEvent();

            OfficeInfoSettingForm frm = new OfficeInfoSettingForm();
            frm.ShowDialog();
        }

        private void _tsmiEditVariousMaster_Click(object sender, EventArgs e)
        {
            Global.FireEvent();

            GlobalVariousMasterForm frm = new GlobalVariousMasterForm(MasterBase.Master.VariousMaster);
            frm.ShowDialog();
        }

        private void _tsmiEditOwnExpenseActivityMaster_Click(object sender, EventArgs e)
        {
            Global.FireEvent();

            ShowActivityMasterForm(true);
        }

        private void _tsmiMedicineMaster_Click(object sender, EventArgs e)
        {
            ShowMedicineMasterForm();
        }

        private void ShowMedicineMasterForm()
        {
            Global.FireEvent();

            // The wait cursor covers only the construction of MedicineMasterForm, where its data
            // is prepared. It is restored before the modal dialog opens.
            Cursor = Cursors.WaitCursor;
            MedicineMasterForm frm = new MedicineMasterForm();
            Cursor = Cursors.Default;

            if (DialogResult.OK == frm.ShowDialog())
            {
                // The medicine master is written to storage only on OK. Edits cancelled in the
                // form are not saved from here.
                MasterBase.Master.MedicineMaster.SaveMedicine();
            }
        }

        private void _tsmiCommentMaster_Click(object sender, EventArgs e)
        {
            Global.FireEvent();

            CommentMasterForm frm = new CommentMasterForm(false);
            if (DialogResult.OK == frm.ShowDialog())
            {
                // After the comment master is saved, the comment node in _kv is refreshed so the
                // open view shows the edited comments. The placeholder editor below saves without
                // this refresh.
                MasterBase.Master.SaveCommentMaster();
                _kv.UpdateCommentNode();
            }
        }

        private void _tsmiCommentPlaceHolder_Click(object sender, EventArgs e)
        {
            Global.FireEvent();

            CommentPlaceHolderMasterForm frm = new CommentPlaceHolderMasterForm(MasterBase.Master.Comment);
            if (DialogResult.OK == frm.ShowDialog())
            {
                MasterBase.Master.SaveCommentMaster();
            }
        }

        private void _tsmiEditTreatmentMaster_Click(object sender, EventArgs e)
        {
            Global.FireEvent();

            Cursor = Cursors.WaitCursor;
            TreatmentItemForm frm = new TreatmentItemForm(MasterBase.Master.Treatment);
            Cursor = Cursors.Default;

            frm.ShowDialog();
        }


        private void _tsmiEditDiseaseMaster_Click(object sender, EventArgs e)
        {
            ShowEditDiseaseMaster(MasterBase.Master.Disease, null, false);
        }

        private void _tsmiDiseaseGroupMaster_Click(object sender, EventArgs e)
        {
            ShowEditDiseaseGroupForm(EditDiseaseGroupForm.EditMode.General);
        }

        private void ShowEditDiseaseGroupForm(EditDiseaseGroupForm.EditMode em)
        {
            Global.FireEvent();

            EditDiseaseGroupForm frm = new EditDiseaseGroupForm(em);
            frm.ShowDialog();
        }

        private void _tsmiEditActivityMaster_Click(object sender, EventArgs e)
        {
            Global.FireEvent();

            ShowActivityMasterForm(false);
        }

        private void _tsmiEditFollowCompanion_Click(object sender, EventArgs e)
        {
            Global.FireEvent();

            ShowCompanionItemMaster(MasterBase.Master.FollowCompanion, "併記病名コンパニオンの編集");
        }

        private void _tsmiEditChangeCompanion_Click(object sender, EventArgs e)
        {
            Global.FireEvent();

            ShowCompanionItemMaster(MasterBase.Master.ChangeCompanion, "移行病名コンパニオンの編集");

        }

        public static bool IsValidCodeNumber(string strCodeNumber)
        {
            // Accepts 1 to 10 characters that also match _regPatientCode. The length is read
            // first, so the argument must not be null. For example, an empty string returns false
            // without running the regex, and an 11-character string is rejected even if it
            // matches.
            return
                0 < strCodeNumber.Length &&
                11 > strCodeNumber.Length &&
                _regPatientCode.IsMatch(strCodeNumber);
        }

        private static bool IsValidCodeNumber(char ch)
        {
            // Checks a single typed character by turning it into a one-character string. It is
            // used by the KeyPress filter, so a key passes only if that one character matches
            // _regPatientCode by itself.
            return IsValidCodeNumber(ch.ToString());
        }

        private void EnsureRowCount()
        {
            int iCount = _subitem.GetRowCount();
            // PatientCount is assigned only when it differs from the subitem row count, which
            // avoids setting the property when nothing changed.
            if (_kv.PatientCount != iCount)
            {
                _kv.PatientCount = iCount;
            }
        }

        private void _tsmiDailyBalanceSheet_Click(object sender, EventArgs e)
        {
            BalanceSheetEvent(false);
        }


        private void CalcDailyBalanceSheet()
        {
            // The daily and monthly calculations take no parameters so they fit ThreadStart. Both
            // read the target date from _dtTarget, which BalanceSheetEvent sets before starting
            // them.
            CalcPersonalTotal(_dtTarget, false);
        }

        private void CalcMonthlyBalanceSheet()
        {
            CalcPersonalTotal(_dtTarget, true);
        }

        private void _tsmiMonthlyBalanceSheet_Click(object sender, EventArgs e)
        {
            BalanceSheetEvent(true);
        }

        private void BalanceSheetEvent(bool bMonthly)
        {
            Global.FireEvent();

            // The form's constructor receives true for a daily sheet and false for a monthly one,
            // which is the inverse of bMonthly.
            BalanceSheetForm frm = new BalanceSheetForm(!bMonthly);
            if (DialogResult.OK == frm.ShowDialog())
            {
                // 指定された日付が利用期間内かどうか判定する
                if (!EagleLicense.HasValidLicenseKey(frm.Date))
                {
                    Util.ShowErrorMessage("ライセンスキーが無効です。有効なライセンスキーをご用意下さい。");
                    return;
                }

                // _dtTarget must be assigned before the progress form starts, because
                // CalcDailyBalanceSheet and CalcMonthlyBalanceSheet read it.
                _dtTarget = frm.Date;
                if (bMonthly)
                {
                    _progress = new ProgressForm(new ThreadStart(CalcMonthlyBalanceSheet));
                }
                else
                {
                    _progress = new ProgressForm(new ThreadStart(CalcDailyBalanceSheet));
                }

                // The calculation runs inside the modal progress form. Once it closes, the results
                // are read from _bsis. A null or empty collection shows a no-data message instead
                // of the sheet.
                _progress.ShowDialog();

                if (_bsis != null && 0 < _bsis.Count)
                {
                    // The items are sorted in receipt order before they are shown in the personal
                    // balance sheet form.
                    _bsis.Sort(BalanceSheetItemCollection.SortType.Rezept);
                    _pbsf = new PersonalBalanceSheetForm(_dtTarget, _bsis, bMonthly);
                    DialogResult dr = _pbsf.ShowDialog();
                    // On OK the form stays referenced in _pbsf and, if a code number was chosen,
                    // that patient is loaded. On any other result the form is disposed of through
                    // KillPersonalBalanceSheetForm.
                    if (DialogResult.OK == dr)
                    {
                        if (null != _pbsf.CodeNumber)
                        {
                            LoadPatient(_pbsf.CodeNumber, true);
                        }
                    }
                    else
                    {
                        KillPersonalBalanceSheetForm();
                    }
                }
                else
                {
                    MessageBox.Show("データがありません。", Global.ProductName);
                }
            }
        }

        private Rectangle NewRectangle(int x, int y, int width, int height)
        {
            // Each value is multiplied by 1000 before the integer division by 254 so that little
            // precision is lost. For example, 100 gives 100000 / 254 = 393, with the remainder
            // truncated. Values above about 2,147,483 overflow int during the multiplication.
            return new Rectangle(x * 1000 / 254, y * 1000 / 254, width * 1000 / 254, height * 1000 / 254);
        }

        private Profile GetQueryProfile()
        {
            // Profiles come from _psPrint when it is set, and otherwise by loading each patient
            // code from _listPrint. In both cases _iPatientRow advances by one per call, even when
            // null is returned, so callers step through the rows strictly in order.
            if (null != _psPrint)
            {
                return _psPrint[_iPatientRow++];
            }
            else
            {
                string strPatientCodeNumber = _listPrint[_iPatientRow++];
                // A profile is built only when Load returns 0 and the patient is an existing
                // record (Edit). Any other outcome returns null for this row. _pd.Clear runs after
                // the profile is taken, so the shared patient data is left empty for the next row.
                if (0 == _pd.Load(strPatientCodeNumber, false) && PatientEditState.Edit == _pd.EditState)
                {
                    // The profile in effect at Global.Now is wrapped in a new Profile, and the
                    // code number is stamped on it so the caller knows which patient it belongs
                    // to.
                    Profile prof = new Profile(_pd.Karte.Profiles.GetProfile(Global.Now));
                    prof.PatientCodeNumber = strPatientCodeNumber;
                    _pd.Clear();
                    return prof;
                }
            }

            return null;
        }


        private void _tsmiEditMenu_DropDownOpening(object sender, EventArgs e)
        {
            // Finding or recalling a patient is allowed only when no patient is open. The editing
            // items need an open new or existing patient.
            _tsmiFindPatient.Enabled = (PatientEditState.Empty == _pd.EditState);
            _tsmiRecall.Enabled = (PatientEditState.Empty == _pd.EditState);
            _tsmiEditOralInformation.Enabled = (PatientEditState.Empty != _pd.EditState);
            _tsmiAddInsuranceCertificate.Enabled = (PatientEditState.Empty != _pd.EditState);
            _tsmiDeleteInsuranceCertificate.Enabled =
                (PatientEditState.Empty != _pd.EditState) &&// 新規患者か、既存患者か
                (_pp.CanDeleteTab());
            _tsmiEditDiseaseStatus.Enabled = (PatientEditState.Empty != _pd.EditState);
            _tsmiEditReason.Enabled = (PatientEditState.Empty != _pd.EditState);
            _tsmiExcludeUnset.Enabled = (PatientEditState.Empty != _pd.EditState);

            // Receipt-only entry requires both that the _tp2 tab is selected and that _kv agrees
            // an entry can be added.
            _tsmiReceiptOnly.Enabled = (_tc.SelectedTab == _tp2) && (_kv.QueryAddReceiptOnly());
            _tsmiPrintRezeptSetting.Enabled = (PatientEditState.Empty != _pd.EditState);
            _tsmiEditRezeptSpecialComment.Enabled = (PatientEditState.Empty != _pd.EditState);
        }

        private void _tsmiBookMenu_DropDownOpening(object sender, EventArgs e)
        {
            bool b = (PatientEditState.Empty == _pd.EditState);   // 新規患者か、既存患者か

            _tsmiCheck.Enabled = b;
            _tsmiUnset.Enabled = b;
            _tsmiUncollectList.Enabled = b;
            // The statistics menu is shown only in alpha builds. Its items are enabled only when
            // no patient is open.
            _tsmiStaticsMenu.Visible = Global.IsAlpha;
            _tsmiAreaStatics.Enabled = b;
            _tsmiAgeStatics.Enabled = b;
        }

        private void _tsmiBalanceSheetMenu_DropDownOpening(object sender, EventArgs e)
        {
            bool b = (PatientEditState.Empty == _pd.EditState);   // 新規患者か、既存患者か

            _tsmiDailyBalanceSheet.Enabled = b;
            _tsmiMonthlyBalanceSheet.Enabled = b;
            _tsmiDentistSheet.Enabled = b;
        }

        private void _tsmiPrintSummaryMenu_DropDownOpening(object sender, EventArgs e)
        {
            // The print items require no open patient and no print already running. The three
            // receipt items also require a valid receipt file and a non-empty target date, which
            // are checked again each time the menu opens.
            bool b = (PatientEditState.Empty == _pd.EditState) && (!IsPrinting());  // 新規患者か、既存患者か
            bool bRezept = PrintRezept.IsValidRezeptFile() && (0 < PrintRezept.GetRezeptTargetDate().Ticks);
            _tsmiPrintInsuranceSummary.Enabled = b && bRezept;
            _tsmiBatchPrintRezept.Enabled = b && bRezept;
            _tsmiPreviewRezept.Enabled = b && bRezept;
            _tsmiPrepareRezept.Enabled = b;
        }

        private void _tsmiFileMenu_DropDownOpening(object sender, EventArgs e)
        {
            _tsmiNew.Enabled = (PatientEditState.Empty == _pd.EditState);   // 新規患者か、既存患者か
            // Load needs no open patient and some text in the code box. Enter in the code box
            // enables Load itself before clicking it.
            _tsmiLoad.Enabled = (PatientEditState.Empty == _pd.EditState) && (0 < _tscbPatientCodeNumber.Text.Length);   // 新規患者か、既存患者か
            _tsmiSave.Enabled = (!_pd.IsReadOnly) && (PatientEditState.Empty != _pd.EditState);   // 新規患者か、既存患者か
            _tsmiSaveOnly.Enabled = (!_pd.IsReadOnly) && (PatientEditState.Empty != _pd.EditState);   // 新規患者か、既存患者か
            _tsmiPrintRezept.Enabled = (PatientEditState.Empty != _pd.EditState);   // 新規患者か、既存患者か
            _tsmiPrintNo1Karte.Enabled = (PatientEditState.Empty != _pd.EditState);   // 新規患者か、既存患者か
            _tsmiPrintNo2Karte.Enabled = (PatientEditState.Empty != _pd.EditState);   // 新規患者か、既存患者か
            _tsmiQuitEdit.Enabled = (PatientEditState.Empty != _pd.EditState);   // 新規患者か、既存患者か
            _tsmiDeleteProfile.Enabled = (!_pd.IsReadOnly) && (PatientEditState.Edit == _pd.EditState);   // 新規患者か、既存患者か
            // Copy is allowed only for an existing, writable patient with no unsaved changes in
            // either _pp or _kv.
            _tsmiCopy.Enabled = (!_pd.IsReadOnly) && (PatientEditState.Edit == _pd.EditState) && (!(_pp.IsDirty())) && (!(_kv.IsDirty));
            _tsmiExportToCsv.Enabled = (PatientEditState.Empty == _pd.EditState);   // 新規患者か、既存患者か
            _tsmiImportFromCsv.Enabled = (PatientEditState.Empty == _pd.EditState);   // 新規患者か、既存患者か
            _tsmiExit.Enabled = (PatientEditState.Empty == _pd.EditState);   // 新規患者か、既存患者か

            _tsmiSaveAsDebugData.Enabled = (PatientEditState.Empty != _pd.EditState);

        }

        private void _tsmiUnifiedMasterMenu_DropDownOpening(object sender, EventArgs e)
        {
            // These three master editors are hidden, not just disabled, while a patient is open.
            _tsmiEditTreatmentMaster.Visible = (PatientEditState.Empty == _pd.EditState);   // 新規患者か、既存患者か
            _tsmiEditDiseaseMaster.Visible = (PatientEditState.Empty == _pd.EditState);   // 新規患者か、既存患者か
            _tsmiEditActivityMaster.Visible = (PatientEditState.Empty == _pd.EditState);   // 新規患者か、既存患者か
        }

        private void _tsmiPrepareRezept_Click(object sender, EventArgs e)
        {
            Global.FireEvent();

            // レセプトを発行出来る状態か調べる
            if (Util.ValidPrinter(true))
            {
                PreRezeptForm frm = new PreRezeptForm(_subitem);
                if (DialogResult.OK == frm.ShowDialog())
                {

                    // 指定された日付が利用期間内かどうか判定する
                    if (!EagleLicense.HasValidLicenseKey(frm.TargetDate))
                    {
                        Util.ShowErrorMessage("ライセンスキーが無効です。有効なライセンスキーをご用意下さい。");
                        return;
                    }

                    Global.FireEvent();

                    List<RezeptTargetDateItem> lstLatePatient = frm.GetLatePatientList();

                    _dtTarget = frm.TargetDate;

                    // The check for earlier late-claim receipts runs only when no late patients
                    // were entered this time. Both submission files for the target month are
                    // examined.
                    if (0 == lstLatePatient.Count)
                    {
                        string strUkeFilePath = CsvReceUtil.GetUkeFilePath(_dtTarget, "社保提出分", CsvReceUtil.UkeFile);
                        string strUkeFilePath2 = CsvReceUtil.GetUkeFilePath(_dtTarget, "国保提出分", CsvReceUtil.UkeFile);
                        if (CsvReceUtil.CheckDelayRezept(strUkeFilePath) ||
                            CsvReceUtil.CheckDelayRezept(strUkeFilePath2))
                        {
                            string strMessage = "前回レセプト発行を行った" + _dtTarget.ToString("y") + "診療分の電子レセプトファイルに月遅れ請求レセプトが含まれていますが今回は月遅れ請求の入力がありません。" +
                                                "このままレセプト発行を行うと月遅れ請求分は電子レセプトファイルには記録されませんがレセプト発行を続けますか？";
                            // Cancel is the default button, so pressing Enter stops preparation.
                            // Only an explicit OK continues, which drops the earlier late-claim
                            // receipts from the electronic file.
                            DialogResult drYesNo = MessageBox.Show(
                                strMessage,
                                Global.ProductName,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Information,
                                MessageBoxDefaultButton.Button2);

                            if (DialogResult.Cancel == drYesNo)
                            {
                                return;
                            }
                        }
                    }

                    // 印刷オブジェクトを初期化
                    EnsurePrintRezept(_dtTarget, true, false, false);

                    // プログレスを表示
                    _progress = new ProgressForm();
                    _progress.ProgressBarStyle = ProgressBarStyle.Marquee;
                    // The progress form is shown non-modally with a marquee bar, so
                    // CreateRezeptData can run right after it on this thread while it stays
                    // visible. This method does not close it.
                    _progress.Show();
                    Global.FireEvent();

                    CreateRezeptData(lstLatePatient, frm.SubmitDate);
                }
            }
        }

        private void _tsmiChangeAdminPassword_Click(object sender, EventArgs e)
        {

            AdminForm frm = new AdminForm();
            if (DialogResult.OK == frm.ShowDialog())
            {
                // The new password form opens only after the current administrator password is
                // accepted by Global.PermitPassword. The setting is saved only when that second
                // form returns OK.
                if (Global.PermitPassword(frm.Password))
                {
                    PasswordForm frmPassword = new PasswordForm();
                    if (DialogResult.OK == frmPassword.ShowDialog())
                    {
                        Global.Setting.Password = frmPassword.Password;
                        Global.Save();
                    }
                }
                else
                {
                    Util.ShowErrorMessage("管理者パスワードが正しくありません。");
                }
            }
        }

        private void _tsmiEditDiseaseStatus_Click(object sender, EventArgs e)
        {
            // Both guards are needed because the status is read from and written to _pd.Karte.
            // With no patient data loaded, the menu item does nothing.
            if (null != _pd && null != _pd.Karte)
            {
                EditDiseaseStatusForm frm = new EditDiseaseStatusForm(_pd.Karte.DiseaseStatus);
                if (DialogResult.OK == frm.ShowDialog())
                {
                    _pd.Karte.DiseaseStatus = frm.DiseaseStatus;
                    // Marking _kv dirty makes the change count as unsaved, which also disables
                    // Copy in the File menu until it is saved.
                    _kv.SetDirty();
                    ShowDiseaseStatus();
                }
            }
        }

        private void _tsmiEditReason_Click(object sender, EventArgs e)
        {
            if (null != _pd && null != _pd.Karte)
            {
                EditReasonForm frm = new EditReasonForm(_pd.Karte.Reason);
                if (DialogResult.OK == frm.ShowDialog())
                {
                    // The reason is stored on the karte, _kv is marked dirty, and the display is
                    // refreshed the same way as for the disease status.
                    _pd.Karte.Reason = frm.Reason;
                    _kv.SetDirty();
                    ShowDiseaseStatus();
                }
            }
        }

        private void _tscbPatientCodeNumber_KeyPress(object sender, KeyPressEventArgs e)
        {

            // Enter is consumed and turned into a Load click. Load is enabled first because
            // PerformClick has no effect on a disabled item.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                _tsmiLoad.Enabled = true;
                _tsmiLoad.PerformClick();
            }
            else if (!IsValidCodeNumber(e.KeyChar) && e.KeyChar != '\b')
            {
                e.Handled = true;
            }
        }

        private void _tscbPatientCodeNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 編集状態なら無視する
            if ((PatientEditState.Empty != _pd.EditState) ||
                    null == _tscbPatientCodeNumber.Text)
            {
                return;
            }

            string strName = _tscbPatientCodeNumber.Text;
            Global.FireEvent();
            // The list entry is split on spaces and only its first token, the code number, is
            // sent.
            string[] strings = strName.Split(' ');
            _tsmiLoad.Enabled = true;
            if (0 < strings.Length)
            {
                // SendKeys types the code and then Enter into the focused control. When that is
                // the code box, the KeyPress handler sees the Enter and clicks Load.
                SendKeys.Send(strings[0]);
                SendKeys.Send("{ENTER}");
            }
        }

        private void _tsmiSystemTimerSetting_Click(object sender, EventArgs e)
        {
            SetTimeForm frm = new SetTimeForm();
            frm.ShowDialog();
        }

        private void _tsmiWelcomeWizard_Click(object sender, EventArgs e)
        {
            ShowWelcomeWizard(false);
        }

        private void RestartApps()
        {
            MessageBox.Show(
                "初期設定が終了しました。OK ボタンをクリックすると再起動します。",
                Global.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            // Application.Restart closes the running application and starts a new instance. The
            // message box beforehand waits for the user.
            Application.Restart();
        }

        private void ShowWelcomeWizard(bool bFirst)
        {
            Global.FireEvent();
            // On the first run the wizard appears only when the office information file does not
            // exist. When opened from the menu (bFirst false) it always appears.
            if (!bFirst || !File.Exists(FileName.OfficeInfo))
            {
                ShowWelcomeWizardResult result = ShowWelcomeWizardCore();
                // Done shows a completion message only on the first run, and Restart restarts the
                // application. Canceled does nothing, and the medicine toolbar button is shown in
                // every case.
                switch (result)
                {
                    case ShowWelcomeWizardResult.Done:
                        if (bFirst)
                        {
                            MessageBox.Show(
                                "初期設定が終了しました。",
                                Global.ProductName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                        }
                        break;
                    case ShowWelcomeWizardResult.Restart:
                        RestartApps();
                        break;
                }
            }

            // 薬品ツールバーボタンを表示する
            ShowMedicineToolbarButton();
        }


        private ShowWelcomeWizardResult ShowWelcomeWizardCore()
        {
            Global.FireEvent();
            LauncherForm frm = new LauncherForm();
            // The launcher is shown repeatedly until it returns OK. Each other result opens one
            // settings form and then shows the launcher again. Cancel leaves the loop at once with
            // Canceled, and results not handled by the switch simply loop.
            for (DialogResult dr; (dr = frm.ShowDialog()) != DialogResult.OK; )
            {
                if (dr == DialogResult.Cancel)
                {
                    return ShowWelcomeWizardResult.Canceled;
                }
                switch (dr)
                {
                    case DialogResult.Yes: // 医院情報設定
                        ShowOfficeInfoSettingForm();
                        break;
                    case DialogResult.Abort: // 環境の設定
                        {
                            OptionForm frmOption = new OptionForm(false);
                            frmOption.ShowDialog();
                        }
                        break;
                    case DialogResult.Retry: // 笑気吸入権
                        {
                            LaughingGasForm frmLaughingGas = new LaughingGasForm(Global.Now);
                            frmLaughingGas.ShowDialog();
                        }
                        break;
                    case DialogResult.Ignore: // 薬剤マスター（歯科材料名マスター）
                        ShowMedicineMasterForm();
                        break;
                }
            }
            return ShowWelcomeWizardResult.Done;
        }



        private void _tsmiToolMenu_DropDownOpening(object sender, EventArgs e)
        {
            // The update item is visible only for network-deployed, non-alpha builds. Like the
            // rest of this menu, it is disabled while a patient is open.
            _tsmiUpdateEagle.Visible = Global.IsNetworkDeployed && !Global.IsAlpha;

            // 編集状態なら更新不可
            bool b = (PatientEditState.Empty == _pd.EditState);   // 新規患者か、既存患者か
            _tsmiWelcomeWizard.Enabled = b;
            _tsmiEditOfficeInfo.Enabled = b;
            _tsmiEditScreenColor.Enabled = b;
            _tsmiOption.Enabled = b;
            _tsmiUpdateEagle.Enabled = b;
            _tsmiUserDefineDiseaseGroupMaster.Enabled = b;
            _tsmiEditActivityDisplayOrder.Enabled = b;
            _tsmiDiseaseMaster.Enabled = b;
            _tsmiExternalProgramSettings.Enabled = b;
        }

        private void ConvFile(string strFile)
        {
            // The whole file is read into memory, each line is converted with Util.StringConv, and
            // the result is written back over the same path.
            string[] str = File.ReadAllLines(strFile);
            for (int iPos = 0; iPos < str.Length; ++iPos)
            {
                str[iPos] = Util.StringConv(str[iPos]);
            }
            File.WriteAllLines(strFile, str);
        }

        private void GenerateActivityList(string strFileName)
        {
            Activity am = MasterBase.GetActivityMaster(Global.Now);
            // The CSV output has one group of rows per activity, and the groups are sorted with
            // ActivityListComparer before being written.
            ArrayList lst = am.GetActivityList(false);
            ArrayList lstResult = new ArrayList(3000);
            Cursor = Cursors.WaitCursor;
            foreach (ActivityPack p in lst)
            {
                ArrayList lstCureProcedure = new ArrayList();
                // 連鎖アクティビティー
                ArrayList lstChain = new ArrayList();
                foreach (ActivityCureDescriptionItem cdi in p.CureDescription)
                {
                    lstCureProcedure.Add(cdi.Name);
                }
                // Each activity takes as many rows as its longer list. For example, 2 cure
                // procedures and 3 chain activities give 3 rows, where the third row has an empty
                // procedure column.
                int iCount = Math.Max(lstCureProcedure.Count, p.ChainActivity.Count);
                for (int iPos = 0; iPos < iCount; ++iPos)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append('\"');
                    // Only the first row of each activity carries the group and activity names.
                    // Later rows leave those columns empty so they read as continuations.
                    if (0 == iPos)
                    {
                        string strActivityGroup = p.DiseaseGroupName;
                        // Without a group name, the activity name decides the group: names
                        // containing 矯正 go to 保険矯正, names containing 在宅急性 go to 訪問診療, and all
                        // others go to P.
                        if ("" == strActivityGroup)
                        {
                            if (-1 != p.ActivityName.IndexOf("矯正"))
                            {
                                strActivityGroup = "保険矯正";
                            }
                            else if (-1 != p.ActivityName.IndexOf("在宅急性"))
                            {
                                strActivityGroup = "訪問診療";
                            }
                            else
                            {
                                strActivityGroup = "P";
                            }
                        }
                        // Semicolons in the group name become commas. The value is inside double
                        // quotes, so these commas do not split the CSV column.
                        strActivityGroup = strActivityGroup.Replace(';', ',');
                        sb.Append(strActivityGroup);
                    }
                    sb.Append("\",\"");
                    if (0 == iPos)
                    {
                        sb.Append(p.ActivityName);
                    }
                    sb.Append("\",\"");
                    if (iPos < lstCureProcedure.Count)
                    {
                        sb.Append(lstCureProcedure[iPos].ToString());
                    }
                    sb.Append("\",\"");
                    if (iPos < p.ChainActivity.Count)
                    {
                        sb.Append(p.ChainActivity[iPos].ToString());
                    }
                    else if (0 == iPos && -1 != p.ActivityName.IndexOf("PActivity"))
                    {
                        sb.Append("※連鎖はプログラムで制御されます");
                    }

                    sb.Append('\"');

                    lstChain.Add(sb.ToString());
                }
                lstResult.Add(lstChain);

                lstResult.Sort(new ActivityListComparer());
            }

            // The file is overwritten (append is false) and written with code page 932 from
            // Encoding.GetEncoding.
            using (StreamWriter sw = new StreamWriter(strFileName, false, Encoding.GetEncoding(932)))
            {
                sw.WriteLine("傷病名グループ,アクティビティー名,算定処置セット,連鎖アクティビティー名");
                foreach (ArrayList lstChain in lstResult)
                {
                    foreach (string strChain in lstChain)
                    {
                        string s = strChain;
                        // When Global.IsAfterChange holds for the current date, abbreviations and
                        // terms in every line are replaced just before writing. Replacing 鋳造冠
                        // before 鋳造 keeps the longer term from being changed piece by piece.
                        if (Global.IsAfterChange(Global.Now))
                        {
                            s = s.Replace("FCK", "FMC");
                            s = s.Replace("RJK", "RJC");
                            s = s.Replace("HJK", "HJC");
                            s = s.Replace("鋳造冠", "金属冠");
                            s = s.Replace("鋳造", "金属冠");
                            s = s.Replace("歯牙", "歯の");
                        }
                        sw.WriteLine(s);
                    }
                }
            }
            Cursor = Cursors.Default;
        }

        private void UpdateMedicineMaster()
        {
            MedicineMaster mdm = MasterBase.Master.MedicineMaster;
            // The current medicine rows are read with a default DateTime and false. Nothing is
            // updated when there are none.
            MedicineRecordCollection mrc = mdm.GetMedicineRow(new DateTime(), false);
            if (0 < mrc.Count)
            {
                bool bUpdated = false;
                // 官報から更新
                if (File.Exists(GenerationFolder.GovernmentMedicinePathName(Global.Now)))
                {
                    MasterDef khd = new MasterDef(MasterSchema.MedicineMaster.RecordDefs, MedicineField.MedicineCode);
                    // The government file is loaded into a MasterDef keyed by medicine code. If
                    // the file is missing or fails to load, only the existing rows remain and
                    // nothing is saved.
                    if (khd.Load(GenerationFolder.GovernmentMedicinePathName(Global.Now)))
                    {
                        foreach (ContentRecord cr in khd.Hash.Values)
                        {
                            // 削除レコードの場合は無視する
                            if (MedicineClassify.None == MasterUtil.GetMedicineClassify(cr))
                            {
                                continue;
                            }

                            int iMedicineCode = cr.GetContentInt(MedicineField.MedicineCode);

                            // A linear search finds the first row whose code matches the record,
                            // and break stops after updating it. Each record therefore costs up to
                            // one pass over all rows.
                            for (int iPos = 0; iPos < mrc.Count; ++iPos)
                            {
                                MedicineRecord mr = mrc[iPos];
                                if (iMedicineCode == mr.CodeNumber)
                                {
                                    // 医薬品名を更新する
                                    string strKanjiName = cr.GetContentString(MedicineField.KanjiName);
                                    if (strKanjiName != mr.Text)
                                    {
                                        mr.Text = strKanjiName;
                                        bUpdated = true;
                                    }

                                    // 価格を更新する
                                    float fPrice = cr.GetContentFloat(MedicineField.Value);
                                    if (mr.Price != fPrice)
                                    {
                                        mr.Price = fPrice;
                                        bUpdated = true;
                                    }

                                    // 旧価格を更新する
                                    float fOldPrice = cr.GetContentFloat(MedicineField.OldValue);
                                    if (mr.OldPrice != fOldPrice)
                                    {
                                        mr.OldPrice = fOldPrice;
                                        bUpdated = true;
                                    }

                                    // 変更年月日を更新する
                                    DateTime dtChange = cr.GetContentDate(MedicineField.ChangeDate);
                                    if (mr.ChangeDate != dtChange)
                                    {
                                        mr.ChangeDate = dtChange;
                                        bUpdated = true;
                                    }

                                    // 廃止年月日を更新する
                                    DateTime dtAbolish = cr.GetContentDate(MedicineField.AbolishDate);
                                    // The abolish date is copied only when it differs and is not
                                    // DateTime.MaxValue, so a record with MaxValue there never
                                    // overwrites a row's abolish date.
                                    if (mr.AbolishDate != dtAbolish && DateTime.MaxValue != dtAbolish)
                                    {
                                        mr.AbolishDate = dtAbolish;
                                        bUpdated = true;
                                    }
                                    break;
                                }
                            }
                        }

                        // The compound |= always calls MergeMedicineDiff, even when bUpdated is
                        // already true. Any change from either step leads to a save.
                        bUpdated |= MergeMedicineDiff(khd);
                    }
                }

                if (bUpdated)
                {
                    // 薬剤マスターを保存する
                    mdm.SaveMedicine();
                }
            }
        }
    }
}
