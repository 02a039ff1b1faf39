/*
 * Menu and toolbar handlers for the main window. They cover merging medicine code changes into the
 * medicine master, exporting and importing patient profiles as CSV, printing rezept and other
 * documents, a recall search over every patient, the uncollected-payment list and the application
 * update check. The whole-patient operations share one pattern: rows come from
 * _subitem.GetWholeRows(false), each code number is loaded into one reused PatientData, and only
 * patients whose Load returns OK and whose EditState is Edit are used. Exports, rezept printing
 * and karte printing are gated by the license check. Some state is shared between methods:
 * GenerateUncollectData fills _alCheck for the uncollect handler to read, and _progress is the
 * progress window driven by the long loops.
 */
namespace GarreRen.AllaRa
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Data;
	using System.Threading;
	using System.Drawing.Printing;
	using System.Collections.Generic;
	using System.Deployment.Application;
	using Microsoft.VisualBasic.FileIO;

	public partial class FrameForm : Form
	{
		#region Merge Medicine diff data
		/// <summary>
		/// Moves medicine master rows to their successor codes. For each row that has a diff entry
		/// starting at its own code, the row is abolished on the move date and a new row for the
		/// target code is added, using data from the government master md. Returns true if at least
		/// one row was changed. For example, with MoveDate D, the old row gets AbolishDate D and
		/// the new row gets FromDate D+1, so the two validity periods meet without overlapping.
		/// </summary>
		private bool MergeMedicineDiff(GovernmentMaster.MasterDef md)
		{
			bool merge_diff = false;

			MedicineRecordCollection mrc = MasterBase.Master.MedicineMaster.GetMedicineRow(DateTime.MinValue,false);

			if (mrc.Count > 0)
			{
				for (int i=0; i<mrc.Count; i++)
				{
					MedicineRecord mr = mrc[i];
					// The diff lookup is made for every row, and the check below decides whether
					// the result applies to it.
					MedicineDiffData mdd = MedicineMaster.GetMedicineDiffData(mr.CodeNumber);

					// Only rows whose looked-up diff starts from this same code number go on to be
					// merged.
					if (mr.CodeNumber == mdd.FromCodeNumber)
					{
						bool exist = false;

						// This linear scan over the whole collection keeps the target code from
						// being added twice when it already has a row.
						foreach (MedicineRecord tmp_mr in mrc)
						{
							if (tmp_mr.CodeNumber == mdd.ToCodeNumber)
							{
								exist = true;
								break;
							}
						}

						if (!exist)
						{
							// The replacement is built from the government master record for the
							// target code. If that record is empty, the old row is left untouched
							// and nothing is added.
							GovernmentMaster.ContentRecord new_cr = md.GetContentRecord(mdd.ToCodeNumber.ToString());

							if (!new_cr.IsEmpty)
							{
								// The old row now ends on the move date. Setting it marks the
								// merge as having changed something.
								mrc[i].AbolishDate = mdd.MoveDate;
								merge_diff = true;

								MedicineRecord new_mr = new MedicineRecord();
								new_mr.CodeNumber = mdd.ToCodeNumber;
								// Every field of the new row except FromDate is copied from the
								// government content record.
								new_mr.Text = new_cr.GetContentString(GovernmentMaster.MedicineField.KanjiName);
								new_mr.Classify = GovernmentMaster.MasterUtil.GetMedicineClassify(new_cr);
								new_mr.Unit = new_cr.GetContentString(GovernmentMaster.MedicineField.UnitName);
								new_mr.Price = new_cr.GetContentFloat(GovernmentMaster.MedicineField.Value);
								new_mr.OldPrice = new_cr.GetContentFloat(GovernmentMaster.MedicineField.OldValue);
								new_mr.ChangeDate = new_cr.GetContentDate(GovernmentMaster.MedicineField.ChangeDate);
								new_mr.AbolishDate = new_cr.GetContentDate(GovernmentMaster.MedicineField.AbolishDate);
								// The new code takes effect on the day after the move date, so on
								// any one day exactly one of the two codes is valid.
								new_mr.FromDate = mdd.MoveDate.AddDays(1);
								MasterBase.Master.MedicineMaster.AddMedicineRow(new_mr);
							}
						}
					}
				}
			}

			return merge_diff;
		}
		#endregion

		private void _tsbMedicine_Click(object sender, EventArgs e)
		{
			_kv.EditMedicine();
		}

		private void _tsbPrescription_Click(object sender, EventArgs e)
		{
			_kv.EditPrescription();
		}

		private void _tsmiEditIS_Click(object sender, EventArgs e)
		{
			Global.FireEvent();
			LaughingGasForm lgf = new LaughingGasForm(Global.Now);
			lgf.ShowDialog();
		}

		private void _tsmiEditOfficeInfo_Click(object sender, System.EventArgs e)
		{
			ShowOfficeInfoSettingForm();
		}

		private void _tsmiEditScreenColor_Click(object sender, EventArgs e)
		{
			Global.FireEvent();
			ColorShemeSettingForm csf = new ColorShemeSettingForm();

			if (DialogResult.OK == csf.ShowDialog())
			{
				// The new scheme is applied only when the dialog returns OK. Invalidate(true) then
				// repaints child controls too, so they pick up the new colors.
				ColorScheme.ChangeColorScheme();
				this.Invalidate(true);
			}
		}

		private void _tsmiCureDescriptionMaster_Click(object sender, EventArgs e)
		{
			Global.FireEvent();
			CureDescriptionListForm cdlf = new CureDescriptionListForm();

			if (DialogResult.OK == cdlf.ShowDialog())
			{
				// The activity master is saved only when the list dialog is closed with OK.
				// Cancelling leaves the file untouched.
				MasterBase.CurrentActivityMaster.Save();
			}
		}

		private void _tsmiLicense_Click(object sender, EventArgs e)
		{
			LicenseForm lf = new LicenseForm();

			if (DialogResult.OK == lf.ShowDialog())
			{
				// After a license is accepted, the license display is refreshed and the
				// application restarts.
				ShowLicense();
				RestartApps();
			}
		}

		private void _tsmiSaveAsCsv_Click(object sender, EventArgs e)
		{
            // The license is checked against the current time before anything is asked or written.
            // An invalid key ends the export with an error message.
            if (!EagleLicense.HasValidLicenseKey(Global.Now))
            {
                Util.ShowErrorMessage("ライセンスキーが無効です。有効なライセンスキーをご用意下さい。");
                return;
            }

            if (DialogResult.OK == MessageBox.Show(
				"全ての患者プロファイルを CSV ファイルに書き出します。結果を表計算ソフトやはがきソフトで利用することができます。",
				Global.ProductName,
				MessageBoxButtons.OKCancel,
				MessageBoxIcon.Information))
			{
				SaveFileDialog sfd = Util.NewSaveAaCsvFileDialog("患者一覧");

				if (DialogResult.OK == sfd.ShowDialog())
				{
					Global.FireEvent();
					Util.StoreDefaultPath(sfd);

					try
					{
						Cursor = Cursors.WaitCursor;

						// The file is overwritten rather than appended, and it is written in code
						// page 932 (Shift_JIS).
						using (StreamWriter sw = new StreamWriter(sfd.FileName, false, System.Text.Encoding.GetEncoding(932)))
						{
							PatientData pd = new PatientData();
							DataRowCollection drc = _subitem.GetWholeRows(false);

							// When the row collection is null, the file is still created but left
							// empty, not even a header is written, and the success message is
							// still shown.
							if (drc != null)
							{
								sw.WriteLine(PatientData.CsvHeaderString());

								foreach (DataRow dr in drc)
								{
									string codenumber = dr["CodeNumber"].ToString();
									WriteCodeNumber(codenumber);

									// Patients that fail to load or are not in the Edit state are
									// skipped without notice. The single PatientData object is
									// reused for every row.
									if (PatientFileLoadResult.OK == pd.Load(codenumber, false) && PatientEditState.Edit == pd.EditState)
									{
										// Each line is the karte's patient code number, a comma
										// and the profile CSV. This matches the layout that
										// CsvHeaderString writes as the first line.
										string strLine = pd.Karte.PatientCodeNumber + ',' + pd.ToCsvString();
										sw.WriteLine(strLine);
									}
								}
							}
						}

						Cursor = Cursors.Default;
						MessageBox.Show(sfd.FileName + " に保存しました。");
					}
					catch
					{
						Cursor = Cursors.Default;
						Util.ShowErrorMessage(sfd.FileName + " に保存できませんでした。");
					}
				}
			}
		}

		private void _tsmiHomePage_Click(object sender, EventArgs e)
		{
			// Opens the fixed address through the shell's default handler.
			Process.Start("http://www.vendor-home.example");
		}

		private void _tsmiImportFromCsv_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.CheckFileExists = true;
			ofd.CheckPathExists = true;
			ofd.AddExtension = true;
			ofd.DefaultExt = "csv";
			ofd.Filter = "CSV ファイル(*.csv)|*.csv|全てのファイル(*.*)|*.*";
			// The dialog starts in the user's documents folder, and RestoreDirectory puts the
			// process's current directory back after the dialog closes.
			ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			ofd.Multiselect = false;
			ofd.RestoreDirectory = true;
			ofd.Title = "CSV ファイルを開く";

			if (DialogResult.OK == ofd.ShowDialog())
			{
				try
				{
					Cursor = Cursors.WaitCursor;
					List<string[]> list = new List<string[]>();

					// The file is read as Shift_JIS (code page 932) and split on commas, one
					// string array per line. The header line, if present, is passed on as a normal
					// row.
					using (TextFieldParser parser = new TextFieldParser(ofd.FileName, System.Text.Encoding.GetEncoding(932)))
					{
						parser.TextFieldType = FieldType.Delimited;
						parser.SetDelimiters(",");

						while (!parser.EndOfData)
						{
							// Lines may give arrays of different lengths. No length check is made
							// here, and all rows go unchanged to ImportForm.
							list.Add(parser.ReadFields());
						}

						Cursor = Cursors.Default;
					}

					// A file with no data lines shows an error and never opens the import dialog.
					if (list.Count > 0)
					{
						ImportForm impf = new ImportForm(list);

						if (DialogResult.OK == impf.ShowDialog())
						{
							// The row count is refreshed only when the import dialog confirms with
							// OK.
							EnsureRowCount();
						}
					}
					else
					{
						Util.ShowErrorMessage("インポートできるレコードがありませんでした。");
					}
				}
				catch
				{
					Cursor = Cursors.Default;
					Util.ShowErrorMessage("CSV ファイルの読み込み中にエラーが発生しました。他のプログラムが CSV ファイルをオープンしていない事を確認してから再実行してください。");
				}
			}
		}

		private void _tsmiGenerateActivityList_Click(object sender, EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.DefaultExt = "csv";
			sfd.Filter = "CSV ファイル(*.csv)|*.csv|全てのファイル(*.*)|*.*";
			// The dialog is preset to a fixed folder and file name. The user can still pick any
			// path before GenerateActivityList is called.
			sfd.InitialDirectory = @"c:\temp";
			sfd.Title = "CSV ファイルに保存";
			sfd.FileName = @"c:\temp\ac.csv";
            sfd.DefaultExt = "csv";

			if (DialogResult.OK == sfd.ShowDialog())
			{
				GenerateActivityList(sfd.FileName);
			}
		}

		private void _tsmiToggleLineNumber_Click(object sender, EventArgs e)
		{
			// Flips the setting, saves it at once and repaints the window and its children so that
			// line numbers appear or disappear.
			Global.Setting.ShowLineNumber = ! Global.Setting.ShowLineNumber;
			Global.Save();
			this.Invalidate(true);
		}

		private void _tsmiPrintKarte_Click(object sender, EventArgs e)
		{
			// Karte printing is sent to the No. 2 handler when the second tab is active, and to
			// the No. 1 handler otherwise.
			if (_tc.SelectedTab == _tp2)
			{
				_tsmiPrintNo2Karte_Click(sender, e);
			}
			else
			{
				_tsmiPrintNo1Karte_Click(sender, e);
			}
        }

        /// <summary>
        /// Prints or previews rezept data for the loaded patient. It checks the printer, takes the
        /// karte's last date as the default target, lets PrintRezeptForm choose the date and the
        /// mode, checks the license for that chosen date, and gathers one RezeptPrintData per
        /// insured profile into one print document. Dialog result OK means preview, and any other
        /// non-Cancel result means a direct print.
        /// </summary>
        private void PrintRezeptCore()
        {
            Global.FireEvent();

            if (!Util.ValidPrinter(true))
            {
                return;
            }

            if (_pd.Karte != null)
            {
                DateTime date = _pd.Karte.GetLastDate();

                // A last date with zero ticks, which is the default DateTime, means the karte has
                // no records, so there is nothing to print.
                if (date.Ticks == 0)
                {
                    MessageBox.Show("印刷するデータがありません。", Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                PrintRezeptForm frm = new PrintRezeptForm();
                frm.TargetDate = date;
                DialogResult result = frm.ShowDialog();
                Global.FireEvent();

                if (result == DialogResult.Cancel)
                {
                    return;
                }

                // The license is checked against the selected target date rather than the current
                // time.
                if (!EagleLicense.HasValidLicenseKey(frm.TargetDate))
                {
                    Util.ShowErrorMessage("ライセンスキーが無効です。有効なライセンスキーをご用意下さい。");
                    return;
                }

                PrintDocument doc = frm.GetPrintDocument();
                doc.PrintPage += new PrintPageEventHandler(Rezept_PrintPage);
                // The third argument is true only when a preview was chosen.
                EnsurePrintRezept(frm.TargetDate, false, result == DialogResult.OK, false);
                // The list and index are reset on every run, so data from an earlier print does
                // not carry over.
                _alRezeptPrintData = new ArrayList();
                _iRezeptPrintData = 0;
                RezeptPrintData rpd = new RezeptPrintData();

                //複数レコードの存在に備えて複数回取り出して１つのプリントに突っ込む

                do
                {
                    // Each call is given the ProfileIndex returned by the previous call. The loop
                    // stops once a result carries an index of 0 or less. Results that are empty or
                    // lack insurance are dropped, but their index still drives the loop.
                    rpd = _pd.Karte.GenerateRezeptData(frm.TargetDate, rpd.ProfileIndex, false);

                    if (!rpd.IsEmpty() && rpd.HasInsurance())
                    {
                        _alRezeptPrintData.Add(rpd);
                    }
                }
                while (rpd.ProfileIndex > 0);

                // This happens when every generated result was empty or uninsured.
                if (_alRezeptPrintData.Count == 0)
                {
                    MessageBox.Show("印刷するデータがありません。", Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                try
                {
                    if (result == DialogResult.OK)
                    {
                        PrintPreviewDialog ppd = new PrintPreviewDialog();
                        ppd.Document = doc;
                        ppd.WindowState = FormWindowState.Maximized;
                        // The preview opens maximized at 150 percent zoom.
                        ppd.PrintPreviewControl.Zoom = 1.5;  //倍率指定
                        ppd.ShowDialog();
                    }
                    else
                    {
                        doc.Print();
                    }
                }
                catch
                {
                    // Any exception from preview or printing is reported as a missing printer for
                    // the rezept document type.
                    GlobalMethod.ShowNoPrinter(PrinterDocumentType.Rezept);
                }
            }
        }

        private void _tsmiPrintRezept_Click(object sender, EventArgs e)
        {
            PrintRezeptCore();
        }

		private void _tssbPrintMenu_DropDownOpening(object sender, EventArgs e)
		{
            // The medicine document item is relabeled each time the menu opens. It is enabled only
            // for medicine info or prescription, and is disabled with a generic label otherwise.
            switch (_kv.QueryMedicineDocumentType())
            {
                case MedicineDocumentType.MedicineInfo:

                    _tsmiPrintMedicineDocument.Text = "薬剤情報";
                    _tsmiPrintMedicineDocument.Enabled = true;
                    break;

                case MedicineDocumentType.Prescription:

                    _tsmiPrintMedicineDocument.Text = "処方せん";
                    _tsmiPrintMedicineDocument.Enabled = true;
                    break;

                default:

                    _tsmiPrintMedicineDocument.Text = "薬剤文章";
                    _tsmiPrintMedicineDocument.Enabled = false;
                    break;
            }

            // Karte printing is enabled only while a license valid for the current time is
            // present.
            _tsmiPrintKarte.Enabled = EagleLicense.HasValidLicenseKey(Global.Now);
		}

		private void _tsmiPrintReceipt_Click(object sender, EventArgs e)
		{
			_kv.ShowAccountForm(true);
		}

		private void _tsmiPrintMedicineDocument_Click(object sender, EventArgs e)
		{
			_kv.PrintMedicineDocument();
        }

		private void _tsmiPrintTreatmentMaster_Click(object sender, EventArgs e)
		{
			Global.FireEvent();
			// The wait cursor covers only the construction of the form and is restored before the
			// modal dialog is shown.
			Cursor = Cursors.WaitCursor;
			UserTreatmentItemForm uiif = new UserTreatmentItemForm();
			Cursor = Cursors.Default;
			uiif.ShowDialog();
		}

		private void _tsmiPrintDiseaseMaster_Click(object sender, EventArgs e)
		{
			ShowEditDiseaseMaster(MasterBase.Master.Disease, MasterBase.Master.UserDefinedDisease, true);
		}

		private void _tsmiPrintKarteSetting_Click(object sender, EventArgs e)
		{
			KarteSettingForm ksf = new KarteSettingForm();

			if (DialogResult.OK == ksf.ShowDialog())
			{
				VisibleKartePrintCommand();
			}
		}

		private void VisibleKartePrintCommand()
		{
			// All three karte print commands share one visibility setting, and they are refreshed
			// after the settings dialog returns OK.
			_tsmiPrintNo1Karte.Visible = Global.Setting.AllowKartePrint;
			_tsmiPrintNo2Karte.Visible = Global.Setting.AllowKartePrint;
			_tsmiPrintKarte.Visible = Global.Setting.AllowKartePrint;
		}

		private void _tsmiActivitiySetting_Click(object sender, EventArgs e)
		{
			ActivitySettingForm asf = new ActivitySettingForm();
			asf.ShowDialog();
		}

        private void _tsmiRecall_Click(object sender, System.EventArgs e)
        {
            // The recall form is created once and reused, so the same instance, with whatever it
            // holds, is shown on each later click.
            if (_recallform == null)
            {
                _recallform = new RecallForm();
            }

            Global.FireEvent();

            if (DialogResult.OK == _recallform.ShowDialog())
            {
                QuerySentenceItem[] query = _recallform.GetQuery();
                string[] tokens = _recallform.GetTargetWords();

                // 患者の状態の情報と同時にキーワード文章による検索を同時に行う場合があるため、チェックいずれかの条件をチェック
                if (query.Length > 0 || tokens.Length > 0)
                {
                    Cursor = Cursors.WaitCursor;
                    // Nothing happens if both the query list and the keyword list are empty, or if
                    // no rows come back.
                    DataRowCollection drc = _subitem.GetWholeRows(false);

                    if (drc != null)
                    {
                        // The marquee-style progress window is shown modeless while the loop below
                        // runs on this same handler.
                        _progress = new ProgressForm();
                        _progress.ProgressBarStyle = ProgressBarStyle.Marquee;
                        _progress.Show();
                        ProfileCollection pc_inresult = new ProfileCollection(drc.Count);
                        PatientData pdata = new PatientData();

                        foreach (DataRow dr in drc)
                        {
                            Global.FireEvent();
                            string codenumber = dr["CodeNumber"].ToString();
                            WriteCodeNumber(codenumber);

                            if (PatientFileLoadResult.OK == pdata.Load(codenumber, false) && PatientEditState.Edit == pdata.EditState)
                            {
                                // The criteria are tested against the profile in effect now. The
                                // code number is set on it so that results can be reloaded or
                                // opened later.
                                Profile profile = pdata.Karte.Profiles.GetProfile(Global.Now);
                                profile.PatientCodeNumber = codenumber;

                                if (query.Length > 0)
                                {
                                    // All criteria are combined with AND. The first one that fails
                                    // jumps to CONTINUE and skips the patient.
                                    foreach (QuerySentenceItem qsi in query)
                                    {
                                        bool isMatch = false;

                                        if (qsi.FieldName == "LastDate")
                                        {
                                            DateRange dr1 = (DateRange)qsi.Value;
                                            // The date part of the karte's last date must fall
                                            // inside the range, with both ends included.
                                            isMatch = (pdata.Karte.LastDate.Date >= dr1.Start && pdata.Karte.LastDate.Date <= dr1.End);
                                        }
                                        else if (qsi.FieldName == "AbortDate")
                                        {
                                            DateRange dr2 = (DateRange)qsi.Value;
                                        }
                                        else if (qsi.FieldName == "CureDate")
                                        {
                                            DateTime dt = (DateTime)qsi.Value;
                                            // A cure-date criterion matches when the karte has a
                                            // record on that date.
                                            isMatch = pdata.Karte.HasRecord(dt);
                                        }
                                        else
                                        {
                                            // Any other field is read from the profile by name,
                                            // and the runtime type of the criterion value chooses
                                            // how it is compared.
                                            object value = profile.GetProfileItemValue(qsi.FieldName);

                                            if (qsi.Value is string)
                                            {
                                                // Both sides are normalized before comparing. For
                                                // Contain, the raw criterion goes to IsMatch, which
                                                // splits it on spaces and normalizes each piece. So
                                                // "abc def" matches only when both "abc" and "def"
                                                // occur.
                                                string track = Util.NormalizeString(value.ToString());
                                                string seed = Util.NormalizeString(qsi.Value.ToString());

                                                switch (qsi.QueryCondition)
                                                {
                                                    case QueryCondition.Contain:
                                                        isMatch = IsMatch(track, qsi.Value.ToString());
                                                        break;

                                                    case QueryCondition.Equal:
                                                        isMatch = track.Equals(seed);
                                                        break;

                                                    case QueryCondition.NotEqual:
                                                        isMatch = !track.Contains(seed);
                                                        break;
                                                }
                                            }
                                            else if (qsi.Value is DateTime)
                                            {
                                                DateTime dt = (DateTime)value;
                                                DateTime dt1 = (DateTime)qsi.Value;

                                                switch (qsi.QueryCondition)
                                                {
                                                    // For date values, Contain is treated the same as
                                                    // Equal.
                                                    case QueryCondition.Contain:
                                                    case QueryCondition.Equal:
                                                        isMatch = (dt == dt1);
                                                        break;

                                                    case QueryCondition.NotEqual:
                                                        isMatch = (dt != dt1);
                                                        break;
                                                }
                                            }
                                            else if (qsi.Value is DateRange)
                                            {
                                                DateTime dt = (DateTime)value;
                                                DateRange dr1 = (DateRange)qsi.Value;
                                                // The profile date must fall inside the range, with
                                                // both ends included.
                                                isMatch = (dt >= dr1.Start && dt <= dr1.End);
                                            }
                                        }

                                        if (!isMatch)
                                        {
                                            goto CONTINUE;
                                        }
                                    }
                                }

                                if (tokens.Length > 0)
                                {
                                    // The searchable text starts with all of the profile's
                                    // strings. Karte comments, treatment text and disease sites
                                    // are appended only when the matching recall option is
                                    // checked. Medicine rows are appended only under the treatment
                                    // option.
                                    StringBuilder sb = new StringBuilder(Util.NormalizeString(profile.GetAllString()));

                                    foreach (DailyUnit du in pdata.Karte.Rows)
                                    {
                                        foreach (CureUnit cu in du.CureUnitList)
                                        {
                                            foreach (TreatmentRow row in cu.BasicFeeRow)
                                            {
                                                if (_recallform.KarteComment)
                                                {
                                                    sb.Append(Util.NormalizeString(row.Comment.Text));
                                                }

                                                if (_recallform.KarteTreatment)
                                                {
                                                    sb.Append(Util.NormalizeString(row.GetText()));
                                                }
                                            }

                                            foreach (DiagnosisUnit du_diag in cu.DiagnosisUnitList)
                                            {
                                                if (_recallform.KarteDisease)
                                                {
                                                    sb.Append(Util.NormalizeString(du_diag.Sites.GetText()));
                                                }

                                                foreach (TreatmentRow row in du_diag.TreatmentRow)
                                                {
                                                    if (_recallform.KarteTreatment)
                                                    {
                                                        sb.Append(Util.NormalizeString(row.GetText()));
                                                    }

                                                    if (_recallform.KarteComment)
                                                    {
                                                        sb.Append(Util.NormalizeString(row.Comment.Text));
                                                    }
                                                }
                                            }

                                            if (_recallform.KarteTreatment)
                                            {
                                                foreach (TreatmentRow row in cu.MedicineRow)
                                                {
                                                    sb.Append(Util.NormalizeString(row.GetText()));
                                                }
                                            }
                                        }
                                    }

                                    // Every keyword must appear somewhere in the combined text
                                    // (AND). The builder is turned into a string again for each
                                    // keyword.
                                    foreach (string token in tokens)
                                    {
                                        if (!sb.ToString().Contains(Util.NormalizeString(token)))
                                        {
                                            goto CONTINUE;
                                        }
                                    }
                                }

                                // Reaching this point means every criterion and every keyword
                                // matched. The patient's last date is stored with the profile.
                                QueryProfile qp = new QueryProfile(profile, pdata.Karte.LastDate);
                                pc_inresult.Add(qp);
                            }

                        // Skipped patients jump here and continue with the next row.
                        CONTINUE: ;
                        }

                        _progress.CloseForm();
                        Cursor = Cursors.Default;

                        if (pc_inresult.Count == 0)
                        {
                            MessageBox.Show("条件に一致する患者データは存在しませんでした。", Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        // Results are sorted by code number before they are shown.
                        pc_inresult.SortByCodeNumber();
                        RecallResultForm frm = new RecallResultForm(pc_inresult);

                        // OK exports the result list to CSV, No opens the selected patient, and
                        // any other result does nothing.
                        switch (frm.ShowDialog())
                        {
                            case DialogResult.OK:

                                {
                                    // Exporting needs a license valid for the current time, even
                                    // though the search itself does not.
                                    if (!EagleLicense.HasValidLicenseKey(Global.Now))
                                    {
                                        Util.ShowErrorMessage("ライセンスキーが無効です。有効なライセンスキーをご用意下さい。");
                                        return;
                                    }

                                    SaveFileDialog dlg_export = new SaveFileDialog();
                                    dlg_export.CheckPathExists = true;
                                    dlg_export.DefaultExt = "csv";
                                    dlg_export.Filter = "CSV ファイル(*.csv)|*.CSV";
                                    dlg_export.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                                    dlg_export.OverwritePrompt = true;
                                    dlg_export.RestoreDirectory = true;
                                    dlg_export.Title = "名前を付けて保存";
                                    dlg_export.FileName = "検索患者一覧.csv";

                                    if (DialogResult.OK == dlg_export.ShowDialog())
                                    {
                                        try
                                        {
                                            using (StreamWriter sw = new StreamWriter(dlg_export.FileName, false, System.Text.Encoding.GetEncoding(932)))
                                            {
                                                sw.WriteLine(PatientData.CsvHeaderString());

                                                foreach (QueryProfile subItem in pc_inresult)
                                                {
                                                    string strCodeNumber = subItem.PatientCodeNumber;

                                                    // Each result is loaded again by its stored code
                                                    // number into the reused PatientData. The same OK
                                                    // and Edit filter as in the full export applies.
                                                    if (PatientFileLoadResult.OK == pdata.Load(strCodeNumber, false) && PatientEditState.Edit == pdata.EditState)
                                                    {
                                                        string strLine = pdata.Karte.PatientCodeNumber + ',' + pdata.ToCsvString();
                                                        sw.WriteLine(strLine);
                                                    }
                                                }

                                                sw.Close();
                                                MessageBox.Show('"' + dlg_export.FileName + '"' + " に保存しました。", Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Util.ShowErrorMessage(ex.Message);
                                        }
                                    }

                                    break;
                                }

                            case DialogResult.No:

                                //選択した患者のキーにアクセスして表示
                                LoadPatient(frm.SelectedPatientCodeNumber, true);
                                break;

                            default:

                                break;
                        }
                    }
                }
            }
        }

		/// <summary>
		/// 文字列一致・部分一致（AND条件）　文字列が一致した場合true
		/// </summary>
		/// <param name="strBody">検索対象コメント</param>
		/// <param name="strToken">検索条件キーワード群（kw1&kw2&kw3...)</param>
		/// <returns>bool</returns>
		public bool IsMatch(string strBody, string strToken)
		{
			// Full-width spaces are turned into ASCII spaces before splitting, so keywords may be
			// separated by either kind. Every piece must be found in strBody.
			string[] tokens = strToken.Replace("　", " ").Split(' ');

			foreach (string token in tokens)
			{
				if (!strBody.Contains(Util.NormalizeString(token)))
				{
					return false;
				}            
			}
			return true;
		}

		/// <summary>
		/// 文字列一致・部分一致（OR条件）　文字列が一致した場合true
		/// </summary>
		/// <param name="strBody">検索対象コメント</param>
		/// <param name="strsToken">検索条件キーワード群（kw1|kw2|kw3...)</param>
		/// <returns>bool</returns>
		public bool IsMatch(string strBody, string[] strsToken)
		{
			// Returns true at the first token found in strBody, and false when none is found or
			// the array is empty.
			foreach (string token in strsToken)
			{
				if (strBody.Contains(Util.NormalizeString(token)))
				{
					return true;
				}
			}
			return false;
		}
		
		private void _tsmiExclusiveSetting_Click(object sender, System.EventArgs e)
		{
			ExclusiveSettingForm esf = new ExclusiveSettingForm();
			esf.ShowDialog();
        }

		private void _tsmiReceiptOnly_Click(object sender, EventArgs e)
		{
			_kv.AddReceiptOnly();
		}

		private void _tsmiUpdateEagle_Click(object sender, EventArgs e)
		{
			// Outside a network deployment the command does nothing.
			if (Global.IsNetworkDeployed)
			{
				try
				{
					ApplicationDeployment ad = ApplicationDeployment.CurrentDeployment;

					if (ad.CheckForUpdate())
					{
						if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(
							@"新しい更新プログラムがあります。更新しますか？",
							Global.ProductName,
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question))
						{
							Cursor = Cursors.WaitCursor;
							// The cursor is put back after Update returns. A successful update is
							// followed by a message and an application restart.
							bool result = ad.Update();
							Cursor = Cursors.Default;

							if (result)
							{
								System.Windows.Forms.MessageBox.Show(
									@"プログラムは更新されました。再起動します。",
									Global.ProductName,
									MessageBoxButtons.OK,
									MessageBoxIcon.Information);
								Application.Restart();
							}
							else
							{
								System.Windows.Forms.MessageBox.Show(
									@"処理を中止しました。",
									Global.ProductName,
									MessageBoxButtons.OK,
									MessageBoxIcon.Stop);
							}
						}
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(
							@"お使いプログラムは最新版です。更新の必要はありません。",
							Global.ProductName,
							MessageBoxButtons.OK,
							MessageBoxIcon.Information);
					}
				}
				catch
				{
					Util.ShowErrorMessage("この機能は現在ご利用になれません。Microsoft .NET Framework をアップデートして下さい。");			
				}
			}
		}

		private void _tsmiShowLineNumber_Click(object sender, EventArgs e)
		{
			// Does the same as the toolbar toggle: flip the setting, save it and repaint.
			Global.Setting.ShowLineNumber = ! Global.Setting.ShowLineNumber;
			Global.Save();
			this.Invalidate(true);
		}

		private void _tsmiViewMenu_DropDownOpening(object sender, EventArgs e)
		{
			_tsmiShowLineNumber.Checked = Global.Setting.ShowLineNumber;
			// The check marks follow the tab that is currently selected.
			_tsmiActivateKarte1.Checked = (_tc.SelectedTab == _tp1);
			_tsmiActivateKarte2.Checked = (_tc.SelectedTab == _tp2);
            // The prosthesis item is enabled only when a patient is loaded. Only then is the karte
            // queried, and the item stays enabled only if there are managed teeth for the current
            // time.
            _tsmiShowProsthesisManageTeeth.Enabled = _pd.EditState != PatientEditState.Empty;

            if (_tsmiShowProsthesisManageTeeth.Enabled)
            {
                _tsmiShowProsthesisManageTeeth.Enabled = _pd.Karte.GetProsthesisManageTeethList(Global.Now).Count > 0;
            }
		}

		private void _tsmiUncollectList_Click(object sender, System.EventArgs e)
		{
			Global.FireEvent();
			// The progress window is created with GenerateUncollectData as its work and shown
			// modally. _alCheck is read only after the dialog closes.
			_progress = new ProgressForm(new ThreadStart(GenerateUncollectData));
			_progress.ShowDialog();

			if (_alCheck.Count >0)
			{
				UncollectForm uf = new UncollectForm(_alCheck);

				if (DialogResult.OK == uf.ShowDialog())
				{
					// A patient is opened only when the list dialog returns OK and a code number
					// was chosen.
					if (uf.PatientCodeNumber != null)
					{
						LoadPatient(uf.PatientCodeNumber, true);
					}
				}
			}
			else
			{
				MessageBox.Show("未収金患者リストはありません。", Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Rebuilds _alCheck from scratch over every patient row. It reports progress against the
		/// row count and closes the progress window at the end. Progress advances for every row,
		/// including skipped ones, so the bar still reaches its maximum.
		/// </summary>
		private void GenerateUncollectData()
		{
			PatientData pd = new PatientData();
			int i = 0;
			_alCheck = new ArrayList();
			DataRowCollection drc = _subitem.GetWholeRows(false);

			if (drc != null)
			{
				_progress.SetMaximum(drc.Count);

				foreach (DataRow dr in drc)
				{
					string codenumber = dr["CodeNumber"].ToString();
					WriteCodeNumber(codenumber);

					if (PatientFileLoadResult.OK == pd.Load(codenumber, false) && (PatientEditState.Edit == pd.EditState))
					{
						// The code number is set on the karte before the item is built, so the
						// list can reopen this patient later.
						pd.Karte.PatientCodeNumber = codenumber;
						int n_debit = 0;
						int n_credit = 0;
						DateTime dt = DateTime.MinValue;

						// GetLastUncollect fills in the debit, the credit and the date through its
						// ref arguments. A patient is listed only when it returns true.
						if (pd.Karte.GetLastUncollect(ref n_debit, ref n_credit, ref dt))
						{
							_alCheck.Add(new UncollectItem(pd.Karte, n_debit, n_credit, dt));
						}
					}

					_progress.SetProgress(++i);
				}
			}

			_progress.CloseForm();
		}

		private void FrameForm_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		private void _tc_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateToolbar();
		}

		private void _tsmiActivateKarte1_Click(object sender, System.EventArgs e)
		{
			_tc.SelectedTab = _tp1;
		}

		private void _tsmiActivateKarte2_Click(object sender, System.EventArgs e)
		{
			_tc.SelectedTab = _tp2;
		}

		private void _tsmiUserDefineDiseaseGroupMaster_Click(object sender, EventArgs e)
		{
			// When no user-defined group file exists, the user is asked, with No as the default,
			// to copy the base file. Declining ends the command, and copy errors are not raised
			// here.
			if (!File.Exists(UserDefinedFolder.DiseaseGroupPathName))
			{
				if (DialogResult.Yes != MessageBox.Show(
					"ユーザー定義傷病名グループファイルがありません。基本傷病名グループファイルをコピーしてユーザー定義傷病名グループを作成しますか？" + "\r\n\r\n" +
					"※ 注意" + "\r\n" +
					"ユーザー定義傷病名グループを作成すると今後イーグルで追加された基本傷病名グループは反映されません。その場合はご自身で追加する必要があります。",
					Global.ProductName,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2))
				{
					return;
				}

				Master.CopyFileNoException(MasterFolder.DiseaseGroupPathName, UserDefinedFolder.DiseaseGroupPathName);
			}

			// The user-defined file is loaded again before the editor opens, so the editor sees
			// the copy that was just made or the file on disk.
			MasterBase.Master.UserDefinedDiseaseGroup.Load(UserDefinedFolder.DiseaseGroupPathName);
			ShowEditDiseaseGroupForm(EditDiseaseGroupForm.EditMode.UserDefined);
		}

		private void _tsmiEditActivityDisplayOrder_Click(object sender, EventArgs e)
		{
			ActivityDisplayOrderForm adof = new ActivityDisplayOrderForm();
			adof.ShowDialog();
		}

		private void _tsmiPrintRezeptSetting_Click(object sender, EventArgs e)
		{
            RezeptPrintSettingForm rpsf = new RezeptPrintSettingForm(_pd.Karte);

            // Only on OK is the ignore list stored on the karte and the view marked dirty.
            if (DialogResult.OK == rpsf.ShowDialog())
            {
                _pd.Karte.IgnorePrintRezeptList = rpsf.GetList();
                _kv.SetDirty();
            }
        }
}
}
