/*
 * Adds to SmartPane the commands that write medicine, gas, comment and disease data into the chart
 * model held in _karte, mostly at the current row _iRowCur. Medicine entry goes through
 * SetMedicineData, which inserts fee rows via InsertMedicineRow, groups records with CreateMixDrug
 * and a MixDrugForm choice, adds one row per group and per ungrouped record, and then re-picks
 * base fee codes with AdjustBaseMedicineFee once the rows exist. SetInternalMedicineData rebuilds
 * a cure unit's MedicineRow list directly with the same grouping rules. Comment editing goes
 * through ShowCommentForm, which either raises ShowCommentPane or shows one reused
 * EditCommentForm. Inserting methods call DownArrow after each InsertTreatmentRow at _iRowCur, and
 * GetDate supplies the date used for master lookups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace GarreRen.AllaRa
{
	public partial class SmartPane : UserControl
	{
		/// <summary>
		/// Runs only when Global.Setting.EncouragePlan is on and the last cure unit has diagnosis
		/// units; it needs a non-empty activity name, an activity pack for the last date with
		/// PlanCommentID above 0, a matching comment item and no existing plan row before it opens
		/// the comment form with that comment's text and ID.
		/// </summary>
		public void ShowPlanForm()
		{
            if (Global.Setting.EncouragePlan)
            {
                CureUnit cu = _karte.GetLastCureUnit();
                if (cu != null && cu.DiagnosisUnitList.Count > 0)
                {
                    string strActivityName = "";

                    // Scans from the end, so the latest diagnosis unit with a non-empty
                    // ActivityName wins and earlier ones are ignored.
                    for (int ii = cu.DiagnosisUnitList.Count - 1; ii >= 0; ii--)
                    {
                        if ("" != cu.DiagnosisUnitList[ii].ActivityName)
                        {
                            strActivityName = cu.DiagnosisUnitList[ii].ActivityName;
                            break;
                        }
                    }

                    if ("" != strActivityName)
                    {
                        DateTime dt = _karte.GetLastDate();
                        ActivityPack ap = MasterBase.GetActivityMaster(dt).GetActivityPack(strActivityName);
                        if (ap != null && ap.PlanCommentID > 0)
                        {
                            CommentItem ci = MasterBase.Master.Comment.GetCommentItem(ap.PlanCommentID);
                            if (ci != null)
                            {
                                // An existing plan row ends the method here, so at most one plan
                                // row is ever added this way.
                                if (cu.PlanRow.Count > 0)
                                {
                                    return;
                                }

                                TreatmentRow tr = new TreatmentRow();
                                // The row is added before the form opens; when ShowCommentForm
                                // returns false it is removed again, so a cancelled dialog leaves
                                // PlanRow empty, while pane mode always returns true and keeps it.
                                cu.PlanRow.Add(tr);

                                if (!ShowCommentForm(tr, "次回診療予定の登録", KarteTextType.Plan, ci.Text, ci.ID, null, false, false, null, null))
                                {
                                    cu.PlanRow.Remove(tr);
                                }
                            }
                        }
                    }
                }
            }
		}

        /// <summary>
        /// Uses the cure unit at the current row, or the last one when the current row has none,
        /// and edits its first objective row, creating it when the list is empty.
        /// </summary>
        public void EditObjective()
        {
            CureUnit cu = _karte.GetCureUnit(_iRowCur);
            if (cu == null)
            {
                cu = _karte.GetLastCureUnit();
            }

            if (cu != null)
            {
                TreatmentRow tr = null;

                if (cu.ObjectiveRow.Count == 0)
                {
                    tr = new TreatmentRow();
                    cu.ObjectiveRow.Add(tr);
                    tr.Comment.TextType = KarteTextType.Objective;
                    // A new objective comment starts with ID 3 and is switched to ID 1 when any
                    // basic fee row passes GlobalMethod.IsFirstFeeItem; the first match stops the
                    // scan.
                    tr.Comment.ID = 3;

                    foreach (TreatmentRow trTmp in cu.BasicFeeRow)
                    {
                        if (GlobalMethod.IsFirstFeeItem(trTmp))
                        {
                            tr.Comment.ID = 1;
                            break;
                        }
                    }
                }
                else
                {
                    tr = cu.ObjectiveRow[0];
                }

                // _iRowCur goes by ref, so this call may move the current row; the form opens only
                // when it returns true.
                if (_karte.GetObjectiveRowIndex(cu, ref _iRowCur))
                {
                    _ColumnCur = SmartPaneColumnTypes.Treatment;

                    // The return value is not checked, so a row created above stays in
                    // ObjectiveRow whatever the dialog returns.
                    ShowCommentForm(tr, "所見入力", tr.Comment.TextType, tr.Comment.Text, tr.Comment.ID, tr.Comment.Sites, false, false, null, null);
                }
            }
        }

        /// <summary>
        /// True only when the current row's cure unit has no objective row yet; unlike
        /// EditObjective there is no fallback to the last cure unit, so no unit gives false.
        /// </summary>
        private bool CanEditObjective()
        {
            CureUnit cu = _karte.GetCureUnit(_iRowCur);

            if (cu != null)
            {
                return (cu.ObjectiveRow.Count == 0);
            }

            return false;
        }

        public void MoveProsthesisManageTeeth(ProsthesisManageTeeth pmt)
        {
            // A negative index means the teeth entry was not found, and the selection is left
            // unchanged.
            int iRowIndex = _karte.GetProsthesisManageTeethRowIndex(pmt);

            if (iRowIndex >= 0)
            {
                SetRowIndex(iRowIndex);
            }
        }

        /// <summary>
        /// 共通のコメント入力ダイアログの表示
        /// </summary>
        public bool ShowCommentForm(TreatmentRow tr, string strCaption, KarteTextType ktt, string strComment, int CommentID, SiteUnitCollection sus, bool bPrintSummary, bool bShowPrintSummary, SiteUnitCollection susTarget, TreatmentPiece tp)
        {
            // In pane mode no dialog is shown: subscribers get the row through
            // ShowCommentPaneEventArgs, and the method marks the control dirty, fires the
            // cell-changed event, repaints and returns true even with no subscriber, without
            // writing any of the passed comment values into tr.
            if (Global.Setting.CommentPane)
            {
                if (ShowCommentPane != null)
                {
                    ShowCommentPaneEventArgs spea = new ShowCommentPaneEventArgs(tr);
                    ShowCommentPane(this, spea);
                }

                SetDirty();
                InvokeCurrnetCellChangedEvent();
                this.Invalidate();

                return true;
            }
            
            // One EditCommentForm is kept in _ecf; it is centred the first time, and on later uses
            // it is cleared and set to Manual start so it opens at its current Location instead.
            if (_ecf == null)
            {
                _ecf = new EditCommentForm();
                _ecf.StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                _ecf.Clear();
                _ecf.StartPosition = FormStartPosition.Manual;
            }

            _ecf.SetActivityStuff(tp);
            _ecf.ShowPrimaryTooth = true;
            _ecf.CheckPrimaryTooth = _karte.GetPrimaryToothDefaultCheck();
            _ecf.CommentID = CommentID;
            _ecf.CommentText = strComment;
            _ecf.Sites = sus;
            _ecf.TargetSites = susTarget;
            _ecf.ShowPrintSummary = bShowPrintSummary;
            _ecf.PrintSummary = bPrintSummary;

            // An empty caption falls back to the default caption literal below.
            if ("" != strCaption)
            {
                _ecf.Text = strCaption;
            }
            else
            {
                _ecf.Text = "コメントの編集";
            }

            DialogResult dr = _ecf.ShowDialog();
            
            // Any result other than OK leaves tr untouched and reports false to the caller.
            if (DialogResult.OK != dr)
            {
                return false;
            }
            
            // The text type comes from the ktt argument; ID, text, print-summary flag and sites
            // come back from the dialog.
            tr.Comment.TextType = ktt;
            tr.Comment.ID = _ecf.CommentID;
            tr.Comment.Text = _ecf.CommentText;
            tr.Comment.PrintSummary = _ecf.PrintSummary;
            tr.Comment.Sites = _ecf.Sites;

            SetDirty();

            return true;
        }
        /// <summary>
        /// 診療行にコメント情報を設定
        /// </summary>
        public void SetKarteCommentData(
                TreatmentRow tr, 
                KarteTextType ktt, 
                string strComment,
                int CommentID, 
                bool bPrintSummary, 
                TreatmentPiece tp)
        {
            // Writes straight into tr without a dialog; the text passes through
            // CommentBuilder.GetTranslatedString, and ID and CureDescriptionName are read from tp,
            // so tp must not be null.
            tr.Comment.TextType = ktt;
            tr.Comment.Text = CommentBuilder.GetTranslatedString(strComment);
            tr.Comment.PrintSummary = bPrintSummary;
            tr.Comment.ID = tp.CommentID;
            tr.CureDescriptionName = tp.SetName;

            SetDirty();
        }

        /// <summary>
        /// Places the form just below rect in screen coordinates and flips it above rect when it
        /// would run past the working area. Example: rect Y 100, height 20 maps to screen Y 900;
        /// with a 200-pixel form and a 1000-pixel working area, 1100 exceeds 1000, so Y becomes 900
        /// - 220 = 680 and the form ends at 880, the top of rect.
        /// </summary>
        private void CalcCommentFormPostion(Rectangle rect, EditCommentForm ecf)
        {
            int y = rect.Y + rect.Height;

            Point p = new Point(rect.X, y);
            p = PointToScreen(p);

            if (p.Y + ecf.Height > SystemInformation.WorkingArea.Height)
            {
                p.Y -= ecf.Height + rect.Height;
            }

            ecf.Location = p;
        }

		/// <summary>
		/// Creates an empty unit and fills it through CopyTreatmentUnit.
		/// </summary>
		private TreatmentUnit NewTreatmentUnit(int iCodeNumber, int iMultiple, AdditionalType at, DateTime dt)
		{
			TreatmentUnit tu = new TreatmentUnit();
			
			return CopyTreatmentUnit(tu, iCodeNumber, iMultiple, at, dt);
		}

		/// <summary>
		/// Overwrites code and multiple, then reloads name and score from the treatment master for
		/// date dt; the name style follows Global.Setting.TreatmentName and the score depends on
		/// at.
		/// </summary>
		private TreatmentUnit CopyTreatmentUnit(TreatmentUnit tu,
			int iCodeNumber, int iMultiple, AdditionalType at, DateTime dt)
		{
			tu.CodeNumber = iCodeNumber;
			tu.Multiple = iMultiple;
			tu.Text = MasterBase.Master.Treatment.GetName(dt, tu.CodeNumber, Global.Setting.TreatmentName);
			tu.Score = MasterBase.Master.Treatment.GetScore(dt, tu.CodeNumber, at);

			return tu;
		}

		/// <summary>
		/// Inserts up to three rows, each carrying lg as ExtraData: the base row, an extra-time row
		/// only without oxygen inhalation and beyond 30, and a trailing empty row.
		/// </summary>
		private void SetGasData(LaughingGas lg, DateTime dt)
		{
			AdditionalType at = _karte.Profiles.GetAdditionalType(dt);
			TreatmentRow tr = new TreatmentRow();

			TreatmentUnit tu = NewTreatmentUnit(lg.OxygenInhalation ? 1800 : 2011, 1, at, dt);
			tr.TreatmentUnitList.Add(tu);
			tr.ExtraData = lg;
			_karte.InsertTreatmentRow(_iRowCur, tr);
			DownArrow();

			if (!lg.OxygenInhalation && lg.Duration > 30)
			{
				tr = new TreatmentRow();
				// Integer division counts each started block of 30 after the first 30: Duration 31
				// to 60 gives (0..29)/30 + 1 = 1, 61 gives 30/30 + 1 = 2 and 91 gives 60/30 + 1 =
				// 3.
				tu = NewTreatmentUnit(2010, (((int)lg.Duration) - 31) / 30 + 1, at, dt);
				tr.TreatmentUnitList.Add(tu);
				tr.ExtraData = lg;
				_karte.InsertTreatmentRow(_iRowCur, tr);
				DownArrow();
			}

			tr = new TreatmentRow();
			tr.ExtraData = lg;
			_karte.InsertTreatmentRow(_iRowCur, tr);
			DownArrow();
		}

		/// <summary>
		/// Adds a fee row for iCodeNumber unless the code is already present; for the paired base
		/// fee codes an existing unit is rewritten in place instead of adding a second row.
		/// </summary>
		private void InsertMedicineRow(int iCodeNumber, int iMul, MedicineType mt)
		{
			TreatmentUnit tu = null;
			int[] iaCodeNumbers = new int[2];
			DateTime dt = GetDate();
			AdditionalType at;

			// These four codes skip every duplicate check and are always inserted as a new row.
			if (236 != iCodeNumber && 237 != iCodeNumber && 238 != iCodeNumber && 2104 != iCodeNumber)
			{
				int[] iaCheckCodes = new int[] { 199, 198, 209, 208 };
				switch (iCodeNumber)
				{
					case 198:
					case 199:
						iaCodeNumbers[0] = 199;
						iaCodeNumbers[1] = 198;
						break;
					case 208:
					case 209:
						iaCodeNumbers[0] = 209;
						iaCodeNumbers[1] = 208;
						break;
					default:
						// Any other code is not added again when the chart already holds it for
						// the date.
						if (_karte.ContainCodeNumber(dt, iCodeNumber))
						{
							return;
						}

						break;
				}

				foreach (int ii in iaCheckCodes)
				{
					if (ii == iCodeNumber)
					{
						tu = _karte.GetTreatmentUnit(dt, iaCheckCodes);
						break;
					}
				}
			}
			
			at = _karte.Profiles.GetAdditionalType(GetDate());

			if (tu != null)
			{
				int iCount = _karte.GetMedicineRowCount(dt, mt);

				// Index 1 is taken only when more than 6 medicine rows of type mt exist: 7 rows
				// turn a 199 unit into 198, 6 rows keep 199.
				tu.CodeNumber = iaCodeNumbers[iCount > 6 ? 1 : 0];
				tu.Multiple = 1;
				tu.Text = MasterBase.Master.Treatment.GetName(dt, tu.CodeNumber, Global.Setting.TreatmentName);
				tu.Score = MasterBase.Master.Treatment.GetScore(dt, tu.CodeNumber, at);
			}
			else
			{
                // No existing unit was found, or the code is not one of the paired ones, so a new
                // row with this code and multiple is inserted at the current row.
                TreatmentRow tr = new TreatmentRow();
				tu = NewTreatmentUnit(iCodeNumber, iMul, at, dt);
				tr.TreatmentUnitList.Add(tu);
				tr.MedicineType = mt;

				_karte.InsertTreatmentRow(_iRowCur, tr);
				DownArrow();
			}
		}

		/// <summary>
		/// Re-picks the code of every paired base fee unit on dt from the current row count, so it
		/// must run after the medicine rows are inserted to see the final count.
		/// </summary>
		private void AdjustBaseMedicineFee(DateTime dt)
		{
			int[] iaCheckCodes = new int[] { 199, 198, 209, 208 };
			TreatmentUnitCollection tus = _karte.GetTreatmentUnitCollection(dt, iaCheckCodes);

			foreach (TreatmentUnit tu in tus)
			{
				int[] iaCodeNumbers = new int[2];

				switch (tu.CodeNumber)
				{
					case 198:
					case 199:
						iaCodeNumbers[0] = 199;
						iaCodeNumbers[1] = 198;
						break;
					case 208:
					case 209:
						iaCodeNumbers[0] = 209;
						iaCodeNumbers[1] = 208;
						break;
				}

                // Units from the 198/199 pair are counted against Dose rows and those from the
                // 208/209 pair against Prescription rows, using the same more-than-6 rule as
                // InsertMedicineRow.
                int iCount = _karte.GetMedicineRowCount(dt, (tu.CodeNumber == 199 || tu.CodeNumber == 198 ? MedicineType.Dose : MedicineType.Prescription));

                tu.CodeNumber = iaCodeNumbers[iCount > 6 ? 1 : 0];
				tu.Multiple = 1;
				tu.Text = MasterBase.Master.Treatment.GetName(dt, tu.CodeNumber, Global.Setting.TreatmentName);
				tu.Score = MasterBase.Master.Treatment.GetScore(dt, tu.CodeNumber, _karte.Profiles.GetAdditionalType(dt));
			}
		}

		/// <summary>
		/// Inserts the fee rows for the medicine kind, then one row per chosen mix group and one
		/// per remaining record, and ends by readjusting the base fee codes for the current date.
		/// </summary>
		private void SetMedicineData(MedicineRecordBaseCollection mrs, 
			MedicineClassify mc, bool bPrescription, DateTime dt, 
			bool bIgnorePrescribeFee, DiagnosisUnit di)
		{
            MedicineType mt = MedicineType.None;
			List<MedicineRecordBaseCollection> mbc = new List<MedicineRecordBaseCollection>();

			if (bPrescription)
			{
                mt = MedicineType.Prescription;
				// The base fee code follows the record count: 7 or more records give 208, up to 6
				// give 209; under age 3 code 213 is added as well.
				int iCode = (mrs.Count > 6 ? 208 : 209);
				InsertMedicineRow(iCode, 1, mt);

				if (_karte.Profiles.GetAge(dt) < 3)
				{
					InsertMedicineRow(213, 1, mt);
				}
			}
			else
			{
				switch (mc)
				{
					// External medicine gets type Other and no fee row here.
					case MedicineClassify.External:
						mt = MedicineType.Other;
						break;
					case MedicineClassify.Internal:
						mt = MedicineType.Dose;
						InsertMedicineRow((mrs.Count > 6 ? 198 : 199), 1, mt);
						if (_karte.Profiles.GetAge(dt) < 3)
						{
							InsertMedicineRow(203, 1, mt);
						}

						bool bExternal = false;
						bool bInternal = false;
						int ii = 0, io = 0;

						// Internal records set bInternal and raise ii, Once records set bInternal
						// and raise io, and External records set bExternal; these decide the 231
						// and 232 rows below.
						foreach (MedicineRecordBase mr in mrs)
						{
							if (mr.Classify == MedicineClassify.External)
							{
								bExternal = true;
							}

							if (mr.Classify == MedicineClassify.Internal)
							{
								bInternal = true;
								ii++;
							}

							if (mr.Classify == MedicineClassify.Once)
							{
								bInternal = true;
								io++;
							}
						}

						// Grouping is offered only when there are at least two Internal or two
						// Once records; cancelling the MixDrugForm clears the groups, so every
						// record then gets its own row.
						if (ii > 1 || io > 1)
						{
							CreateMixDrug(mrs, mbc);

							if (mbc.Count > 0)
							{
								MixDrugForm mdf = new MixDrugForm(mbc, dt);
								if (DialogResult.OK == mdf.ShowDialog())
								{
									mbc = mdf.CheckedItems;
								}
								else
								{
									mbc.Clear();
								}
							}
						}

						if (bInternal)
						{
							InsertMedicineRow(231, 1, mt);
						}
						if (bExternal)
						{
							InsertMedicineRow(232, 1, mt);
						}
						break;
					case MedicineClassify.Injection:
						{
                            // The dialog result is not checked; whatever icf.CodeNumber holds is
                            // inserted, and under age 6 codes 241 or 242 add 243 and code 236 adds
                            // 237.
                            InjectionChoiceForm icf = new InjectionChoiceForm();
							icf.ShowDialog();

							mt = MedicineType.Injection;
							int iCodeNumber = icf.CodeNumber;
							InsertMedicineRow(iCodeNumber, 1, mt);
                            if (_karte.Profiles.GetAge(dt) < 6)
                            {
                                switch (iCodeNumber)
                                {
                                    case 241:
                                    case 242:
                                        InsertMedicineRow(243, 1, mt);
                                        break;
                                    case 236:
                                        InsertMedicineRow(237, 1, mt);
                                        break;
                                }
                            }
						}
						break;
					case MedicineClassify.Special:
						mt = MedicineType.Special;
						break;
					case MedicineClassify.Perio:
						mt = MedicineType.Special;
						break;
				}
			}

			// mbc can only be non-empty in the Internal branch; group rows always go into the
			// chart at the current row, even when di is given.
			foreach (MedicineRecordBaseCollection mrbc in mbc)
			{
				TreatmentRow tr = new TreatmentRow();
                tr.ExtraData = mrbc;
                tr.MedicineType = mt;

                _karte.InsertTreatmentRow(_iRowCur, tr);
				DownArrow();
			}

			foreach (MedicineRecordBase mr in mrs)
			{
				// Stays true when the record's CodeNumber is absent from every chosen group;
				// matching is by code, so a record sharing a code with a grouped one is skipped as
				// well.
				bool iParticipated = true;
				foreach (MedicineRecordBaseCollection mrbc in mbc)
				{
					foreach (MedicineRecordBase mrTmp in mrbc)
					{
						if (mrTmp.CodeNumber == mr.CodeNumber)
						{
							iParticipated = false;
							break;
						}
					}
				}
				if (iParticipated)
				{
                    TreatmentRow tr = new TreatmentRow();
					MedicineRecordBaseCollection mrbc = new MedicineRecordBaseCollection();
					mrbc.Add(new MedicineRecordBase(mr));
					tr.ExtraData = mrbc;

					// With bIgnorePrescribeFee, every type except Special is stored as Other.
					if (bIgnorePrescribeFee)
					{
						if (mt == MedicineType.Special)
						{
							tr.MedicineType = mt;
						}
						else
						{
							tr.MedicineType = MedicineType.Other;
						}
					}
					else
					{
						tr.MedicineType = mt;
					}

					// Single rows go into di when it is given, otherwise into the chart; DownArrow
					// runs in both cases.
					if (di != null)
					{
						di.TreatmentRow.Add(tr);
					}
					else
					{
						_karte.InsertTreatmentRow(_iRowCur, tr);
					}
					DownArrow();
				}
			}

			AdjustBaseMedicineFee(GetDate());
		}

		/// <summary>
		/// Appends a row holding one unit of iCodeNumber, scored with AdditionalType.None, to
		/// cu.MedicineRow and returns it so callers can add further units to the same row.
		/// </summary>
		private TreatmentRow NewMedicineRow(CureUnit cu, int iCodeNumber, DateTime dt, MedicineType mt)
		{
			TreatmentRow tr = new TreatmentRow();
			tr.MedicineType = mt;
			TreatmentUnit tu = NewTreatmentUnit(iCodeNumber, 1, AdditionalType.None, dt);
			tr.TreatmentUnitList.Add(tu);

			cu.MedicineRow.Add(tr);

			return tr;
		}

		/// <summary>
		/// Rebuilds the MedicineRow list of the cure unit at iRow from scratch, applying the same
		/// fee and grouping rules as SetMedicineData directly to that list, without chart
		/// insertion, DownArrow or a later fee readjustment.
		/// </summary>
		private void SetInternalMedicineData(MedicineRecordBaseCollection mrs, DateTime dt, int iRow, bool bPrescription, bool bNormalizedName)
		{
			CureUnit cu = _karte.GetCureUnit(iRow);

			if (cu != null)
			{
				cu.MedicineRow.Clear();
				MedicineType mt = (bPrescription ? MedicineType.Prescription : MedicineType.Dose);
				List<MedicineRecordBaseCollection> mbc = new List<MedicineRecordBaseCollection>();
				// Prescription picks 208 or 209 and dose picks 198 or 199, the first of each pair
				// when there are more than 6 records.
				int iCode = (bPrescription ? (mrs.Count > 6 ? 208 : 209) : (mrs.Count > 6 ? 198 : 199));

				TreatmentRow tr = NewMedicineRow(cu, iCode, dt, mt);

				// The age and normalized-name codes are added to the base fee row itself rather
				// than getting rows of their own.
				if (_karte.Profiles.GetAge(dt) < 3)
				{
					iCode = bPrescription ? 213 : 203;
					TreatmentUnit tu = NewTreatmentUnit(iCode, 1, AdditionalType.None, dt);
					tr.TreatmentUnitList.Add(tu);
				}

				if (bNormalizedName)
				{
					TreatmentUnit tu = NewTreatmentUnit(214, 1, AdditionalType.None, dt);
					tr.TreatmentUnitList.Add(tu);
				}

				// Grouping and the 231/232 rows apply only to dose entry; for prescriptions mbc
				// stays empty and every record gets its own row.
				if (!bPrescription)
				{
					bool bExternal = false;
					bool bInternal = false;
					int ii = 0, io = 0;

					foreach (MedicineRecordBase mr in mrs)
					{
						if (mr.Classify == MedicineClassify.External)
						{
							bExternal = true;
						}

						if (mr.Classify == MedicineClassify.Internal)
						{
							bInternal = true;
							ii++;
						}

						if (mr.Classify == MedicineClassify.Once)
						{
							bInternal = true;
							io++;
						}
					}

					if (ii > 1 || io > 1)
					{
						CreateMixDrug(mrs, mbc);

						if (mbc.Count > 0)
						{
							MixDrugForm mdf = new MixDrugForm(mbc, dt);
							if (DialogResult.OK == mdf.ShowDialog())
							{
								mbc = mdf.CheckedItems;
							}
							else
							{
								mbc.Clear();
							}
						}
					}

					if (bInternal)
					{
						NewMedicineRow(cu, 231, dt, mt);
					}
					if (bExternal)
					{
						NewMedicineRow(cu, 232, dt, mt);
					}

					foreach (MedicineRecordBaseCollection mrbc in mbc)
					{
						tr = new TreatmentRow();
						tr.ExtraData = mrbc;
						tr.MedicineType = mt;
						cu.MedicineRow.Add(tr);
					}
				}

				foreach (MedicineRecordBase mr in mrs)
				{
					bool iParticipated = true;
					foreach (MedicineRecordBaseCollection mrbc in mbc)
					{
						foreach (MedicineRecordBase mrTmp in mrbc)
						{
							if (mrTmp.CodeNumber == mr.CodeNumber)
							{
								iParticipated = false;
								break;
							}
						}
					}
					if (iParticipated)
					{
						tr = new TreatmentRow();
						MedicineRecordBaseCollection mrbc = new MedicineRecordBaseCollection();
						mrbc.Add(new MedicineRecordBase(mr));
						tr.ExtraData = mrbc;
						tr.MedicineType = mt;
						cu.MedicineRow.Add(tr);
					}
				}
			}
		}

		/// <summary>
		/// Collects Internal and Once records into groups sharing Multiple and Classify and keeps
		/// only groups with two or more members in mbc.
		/// </summary>
		private void CreateMixDrug(MedicineRecordBaseCollection mrs, List<MedicineRecordBaseCollection> mbc)
		{
			foreach (MedicineRecordBase mrTmp in mrs)
			{
				if (mrTmp.Classify == MedicineClassify.Internal || mrTmp.Classify == MedicineClassify.Once)
				{
					bool bInsert = false;

					foreach (MedicineRecordBaseCollection mrbcTmp in mbc)
					{
						if (mrbcTmp.Count > 0 && mrbcTmp[0].Multiple == mrTmp.Multiple
							&& mrbcTmp[0].Classify == mrTmp.Classify)
						{
							// Once records join the first matching group on Multiple and Classify
							// alone.
							if (MedicineClassify.Once == mrTmp.Classify)
							{
								mrbcTmp.Add(mrTmp);
								bInsert = true;
							}
							else
							{
								bool bMixDrug = true;

								foreach (MedicineRecordBase mrTmp2 in mrbcTmp)
								{
									// An Internal record joins only if each member's Value divides
									// its own or is divisible by it: values 2 and 4 give 4 % 2 = 0
									// and join, 2 and 3 give 3 % 2 = 1 and start a new group.
									if (0 != (Math.Max(mrTmp2.Value, mrTmp.Value) % Math.Min(mrTmp2.Value, mrTmp.Value)))
									{
										bMixDrug = false;
										break;
									}
								}

								if (bMixDrug)
								{
									mrbcTmp.Add(mrTmp);
									bInsert = true;
									break;
								}
							}
						}
					}

					if (!bInsert)
					{
						MedicineRecordBaseCollection mrbcTmp = new MedicineRecordBaseCollection();
						mrbcTmp.Add(mrTmp);
						mbc.Add(mrbcTmp);
					}
				}
			}

			// Single-member groups are collected first and removed afterwards, because removing
			// from a List<T> while enumerating it throws.
			ArrayList al = new ArrayList();

			foreach (MedicineRecordBaseCollection mrbc in mbc)
			{
				if (mrbc.Count < 2)
				{
					al.Add(mrbc);
				}
			}

			foreach (MedicineRecordBaseCollection mrbc in al)
			{
				mbc.Remove(mrbc);
			}
		}

		/// <summary>
		/// Falls back from the current row's date to the chart's last date and then to Global.Now;
		/// a Ticks value of 0 is the default DateTime, meaning no date was found.
		/// </summary>
		private DateTime GetDate()
		{
			DateTime dt = _karte.GetDate(_iRowCur);

			if (dt.Ticks == 0)
			{
                dt = _karte.GetLastDate();
				if (dt.Ticks == 0)
				{
					dt = Global.Now;
				}
			}

			return dt;
		}

		/// <summary>
		/// Returns false without touching any menu item when the current row has no diagnosis unit;
		/// otherwise sets the items from the last disease of the last site and returns true.
		/// </summary>
		private bool EnableRegionContextMenu()
		{
			DiagnosisUnit du = _karte.GetDiagnosisUnit(_iRowCur);
			if (du != null)
			{
				bool bFollow = false;
				bool bDeleteDisease = false;
				bool bChangeDisesae = false;

                DateTime dt = _karte.GetDate(_iRowCur);

				if (du.Sites.Count > 0)
				{
					SiteUnit lastSite = du.Sites[du.Sites.Count - 1];

					if (lastSite.DiseaseUnitList.Count > 0)
					{
						DiseaseUnit _du = lastSite.DiseaseUnitList[lastSite.DiseaseUnitList.Count - 1];
						CompanionItem ci = MasterBase.Master.FollowCompanion.GetCompanionItem(_du.CodeNumber);
						
						if (ci != null)
						{
							bFollow = true;
						}

						bChangeDisesae = ("" != du.ActivityName);
					}

					if (lastSite.DiseaseUnitList.Count > 1)
					{
						bDeleteDisease = true;
					}
				}

				_tsmiAddFollowDisease.Enabled = bFollow;
				// Deleting a secondary disease is allowed when the last site holds more than one
				// disease or the unit has more than one site.
				_tsmiDeleteSecondlyDisease.Enabled = bDeleteDisease || du.Sites.Count > 1;
                _tsmiChangeDisease.Enabled = bChangeDisesae;

                Profile pi = _karte.Profiles.GetProfile(dt);
                // Enabled only when the profile for the row's date has its Combination item equal
                // to the literal shown.
                _tsmiExcludePublicInsuranceTarget.Enabled = "併用" == pi.GetProfileItemString("Combination") && (null != _karte.GetDiagnosisUnit(_iRowCur));
				return true;
			}

			return false;
		}

		/// <summary>
		/// Looks up the companion item in cim for the last disease of the last site and lets the
		/// user pick a disease; nothing changes unless every lookup succeeds and the dialog returns
		/// OK.
		/// </summary>
		private void ShowFollowDiseaseSelector(CompanionItemMaster cim, string strCaption)
		{
			DiagnosisUnit du = _karte.GetDiagnosisUnit(_iRowCur);
			if (du != null)
			{
				if (du.Sites.Count > 0)
				{
					SiteUnit lastSite = du.Sites[du.Sites.Count - 1];

					if (lastSite.DiseaseUnitList.Count > 0)
					{
						DiseaseUnit _du = lastSite.DiseaseUnitList[lastSite.DiseaseUnitList.Count - 1];
						CompanionItem ci = cim.GetCompanionItem(_du.CodeNumber);

						if (ci != null)
						{
							DateTime dt = _karte.GetDate(_iRowCur);
							FollowDiseaseSelectorForm fdsf = new FollowDiseaseSelectorForm(du, dt, ci);
							fdsf.Text = strCaption;
							if (DialogResult.OK == fdsf.ShowDialog())
							{
								// A FollowCompanionMaster adds the disease to the last site; any
								// other master makes a new site built from the last site, holding
								// only the picked disease, and appends it.
								if (cim is FollowCompanionMaster)
								{
									du.Sites[du.Sites.Count - 1].DiseaseUnitList.Add(fdsf.DiseaseUnit);
								}
								else
								{
									SiteUnit newSite = new SiteUnit(du.Sites[du.Sites.Count - 1]);
									newSite.DiseaseUnitList.Clear();
									newSite.DiseaseUnitList.Add(fdsf.DiseaseUnit);
									du.Sites.Add(newSite);
								}

								if (DataChangedEvent != null)
								{
									DataChangedEvent(this, null);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// True when any treatment row in any diagnosis unit of the current row's daily unit
		/// contains code 4230; no daily unit gives false.
		/// </summary>
		public bool HasTwice()
		{
			DailyUnit du = _karte.GetDailyUnit(_iRowCur);

			if (du != null)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (DiagnosisUnit dsu in cu.DiagnosisUnitList)
					{
						foreach (TreatmentRow tr in dsu.TreatmentRow)
						{
							if (tr.Contain(4230))
							{
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// False when a basic fee row of the current day contains 4356, or when the QueryDate
		/// handler returns a date on or before the last treatment date; with no handler only the
		/// first check applies.
		/// </summary>
		public bool CanFirstFee()
		{
			DailyUnit du = _karte.GetDailyUnit(_iRowCur);

			if (du != null)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (TreatmentRow tr in cu.BasicFeeRow)
					{
						if (tr.Contain(4356))
						{
							return false;
						}
					}
				}
			}

			if (QueryDate != null)
			{
				DateTime dtAssumingViseDate = QueryDate();

				if (dtAssumingViseDate.Date <= _karte.GetTreatLastDate().Date)
				{
					return false;
				}
			}

			return true;
		}

		public void ShowFindTreatmentForm()
		{
			_tsmiFindTreatment_Click(this, EventArgs.Empty);
		}

		/// <summary>
		/// True only with a valid license for the row's date, a current row above 0 and at least
		/// one medicine of type mt at that row.
		/// </summary>
		public bool QueryPrintMedicineDocument(MedicineType mt)
		{
			DateTime dt = _karte.GetDate(_iRowCur);

			if (EagleLicense.HasValidLicenseKey(dt))
			{
				if (_iRowCur > 0)
				{
					if (_karte.GetMedicineCollection(_iRowCur, mt).Count > 0)
					{
						return true;
					}
				}
			}

			return false;
		}
		
		/// <summary>
		/// The current row must belong to a cure unit, since cu is used unchecked; a null result
		/// from GlobalMethod.PrintMedicineDocument keeps the previous MedicineDocumentData.
		/// </summary>
		public void PrintMedicineDocument(bool bPrescription)
		{
			DateTime dt = _karte.GetDate(_iRowCur);
			CureUnit cu = _karte.GetCureUnit(_iRowCur);
			MedicineRecordBaseCollection mrbc = _karte.GetMedicineCollection(_iRowCur, (bPrescription ? MedicineType.Prescription : MedicineType.Dose));

			MedicineDocumentData mdd = GlobalMethod.PrintMedicineDocument(_karte, dt, cu.MedicineDocumentData, mrbc, bPrescription);
			if (mdd != null)
			{
				cu.MedicineDocumentData = mdd;
			}
		}

		public void PrintPrescription()
		{
			PrintMedicineDocument(true);
		}

		public void PrintMedicineInfomation()
		{
			PrintMedicineDocument(false);
		}
		
		/// <summary>
		/// Cancel leaves the dentist unchanged, OK stores the edited name, and any other dialog
		/// result clears it to an empty string before repainting and marking the control dirty.
		/// </summary>
		private void _tsmiEditLocum_Click(object sender, EventArgs e)
		{
			CureUnit cu = _karte.GetCureUnit(_iRowCur);

			if (cu != null)
			{
				DateTime dt = _karte.GetDate(_iRowCur);

				EditLocumForm elf = new EditLocumForm(MasterBase.Master.VariousMaster);
				elf.Locum = cu.Dentist;

				DialogResult dr = elf.ShowDialog();

				if (DialogResult.Cancel != dr)
				{
					cu.Dentist = DialogResult.OK == dr ? elf.Locum : "";
					this.Invalidate();
					SetDirty();
				}
			}
		}
	}
}
