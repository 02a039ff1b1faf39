/*
 * Handles keyboard input for the pane and builds daily records from it. OnKeyDown first clears
 * pending score input on Enter, paging and arrow keys, then acts according to the current column
 * (Treatment, Date or Region), and finally passes arrows and paging to ProcessSpecialKey, which
 * moves the cursor and scrolls. In the Treatment column, digits build up in strScoreInput and show
 * in a tooltip until plus opens a candidate list or Enter opens the treatment candidate dialog,
 * whose result replaces the diagnosis unit's rows. AddDailyUnit creates a day's record with its
 * basic fee row, asking for the fee, start date and house-call time as needed; InsertDailyUnit and
 * EnsureDiagnosisUnit call it when the date has no record. The editing paths do nothing while
 * _bReadOnly is set.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
	public partial class SmartPane : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// OnKeyDown()
		/// </summary>
		/// <param name="e">KeyEventArgs</param>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			// First pass: on Enter, paging and arrow keys, any typed score is dropped before the
			// column-specific handling below runs, so arrows can never carry a partial score into
			// another cell.
			switch(e.KeyData)
			{
				case Keys.Enter:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					ClearScoreToolTip();
					// When ClearEntryStuff reports that it finished a pending entry, Enter also
					// moves down one row. Arrows move later through ProcessSpecialKey.
					if(ClearEntryStuff())
					{
						if(e.KeyData == Keys.Enter)
						{
							DownArrow();
						}
					}
					break;
				case Keys.End:
					break;
				case Keys.Home:
					break;
			}

			// Second pass by column. This runs for Enter as well, and Keys.Return has the same
			// value as Keys.Enter, so Enter in the Treatment column also reaches the candidate
			// dialog case below.
			switch(_ColumnCur)
			{
				case SmartPaneColumnTypes.Treatment:
				{
					if(!_bReadOnly)
					{
						// Digits append to the score, for example 1 then 2 gives "12", and the
						// tooltip is refreshed. If a pending entry was just finished, the cursor
						// moves down first, so the new digit starts a score on the next row.
						if(Util.IsNumberKey(e.KeyData))
						{
							// 数字
							if(ClearEntryStuff())
							{
								DownArrow();
							}
							strScoreInput += Util.NumberFromKey(e.KeyData).ToString();
							ShowScoreToolTip();
						}
						else
						{
							Keys k = e.KeyData;
							// A key with KeyValue 187 is handled as Keys.Oemplus, so it joins
							// Keys.Add in the candidate-list case below.
							if(e.KeyValue == 187)
							{
								k = Keys.Oemplus;
							}
							switch(k)
							{
								case Keys.Insert:
									InsertRow(_iRowCur, false);
									break;
								case Keys.Shift | Keys.Insert:
									InsertRow(_iRowCur, true);
									break;
								case Keys.Return:
									ShowTreatmentCandidateForm();
									break;
								case Keys.Delete:
									DeleteTreatment();
									break;
								case Keys.Add:
								case Keys.Oemplus:
									// Plus does nothing unless digits have been typed. The score
									// is copied first because, as noted, building the list clears
									// strScoreInput.
									if(strScoreInput.Length > 0)
									{
										// The list is built from the typed score, which building clears.
										string strScore = strScoreInput;
										BuildDiseaseCandidateList();
										ShowCandidateList(strScore);
									}
									break;
								case Keys.Back:
									// Backspace removes the last typed digit, for example "123"
									// becomes "12", and is ignored when nothing has been typed.
									if(strScoreInput.Length > 0)
									{
										strScoreInput = strScoreInput.Substring(0, strScoreInput.Length - 1);
										ShowScoreToolTip();
									}
									break;
								case Keys.F3:
									_tsmiFindTreatment_Click(this, EventArgs.Empty);
									break;
							}
						}
					}
					break;
				}
				case SmartPaneColumnTypes.Date:
				{
					if(!_bReadOnly)
					{
						if(e.KeyData == Keys.Delete)
						{
							DeleteDate();
						}
						else if(Util.IsNumberKey(e.KeyData) && _karte != null)
						{
							RectangleF r = GetCurrentRectangleF();
							tbDate.Location = new Point((int)r.Location.X, (int)r.Location.Y);
							tbDate.Size = new Size((int)r.Size.Width, (int)r.Size.Height);
							tbDate.Visible = true;
							tbDate.Enabled = true;
							tbDate.Text = Util.NumberFromKey(e.KeyData).ToString();
							tbDate.Select(1,0);
							tbDate.Focus();
						}
					}
					break;
				}
				case SmartPaneColumnTypes.Region:
				{
					if(!_bReadOnly)
					{
						Keys k = e.KeyData;
						switch(k)
						{
							case Keys.Delete:
								DeleteDisease(_iRowCur);
								break;
						}
					}
					break;
				}
			}

			// Keys that ProcessSpecialKey claims skip the base handler. Every other key, including
			// Enter, still reaches base.OnKeyDown.
			if(!ProcessSpecialKey(e.KeyData))
			{
				base.OnKeyDown(e);
			}
		}

		void ShowScoreToolTip()
		{
			// Shows the tooltip again only when its text differs from the current score, placed 5
			// and 10 pixels inside the current cell's top-left corner.
			if(_tp.GetToolTip(this) != strScoreInput)
			{
				Cell cel = GetCurrentCell();
				_tp.Show(strScoreInput, this, (int)cel.Rectangle.X + 5, (int)cel.Rectangle.Y + 10);
			}
		}

		void ClearScoreToolTip()
		{
			strScoreInput = "";
			_tp.Hide(this);
		}

		/// <summary>
		/// Opens the account dialog for the current row when that row is an account row, or for any
		/// row when bForce is set. A row whose date has zero ticks has no date of its own, so the
		/// last cure unit and last date are used instead.
		/// </summary>
		public void ShowAccountForm(bool bForce)
		{
			if(!_bReadOnly)
			{
				if(bForce || _karte.IsAccountRow(_iRowCur))
				{
					CureUnit cu = null;
					DateTime dt = _karte.GetDate(_iRowCur);
					if(dt.Ticks > 0)
					{
						cu = _karte.GetCureUnit(_iRowCur);
					}
					else
					{
						cu = _karte.GetLastCureUnit();
						dt = _karte.GetLastDate();
					}

					ShowAccountForm(cu, dt);
				}
			}
		}

		public void ShowLastAccountForm()
		{
			ShowAccountForm(_karte.GetLastCureUnit(), _karte.GetLastDate());
		}

		/// <summary>
		/// Does nothing for a null cure unit. The wait cursor covers only the building of the form,
		/// not the time it is open. SetDirty is called after the dialog closes whatever the dialog
		/// result was.
		/// </summary>
		void ShowAccountForm(CureUnit cu, DateTime dt)
		{
			if(cu != null)
			{
				this.Cursor = Cursors.WaitCursor;
				AccountForm f = new AccountForm(_karte, dt, cu);
				this.Cursor = Cursors.Default;

				f.ShowDialog();
				SetDirty();
			}
		}

		/// <summary>
		/// Reached through Enter in the Treatment column. Account rows go to the account dialog.
		/// Other rows need both a diagnosis unit and a daily unit, and they open the candidate
		/// dialog in replace mode, seeded with the master's activity result for the row.
		/// </summary>
		void ShowTreatmentCandidateForm()
		{
			if(!_bReadOnly)
			{
				if(!_bInDirectMode)
				{
					TreatmentRow tr = _karte.GetTreatmentRow(_iRowCur);
					if(_karte.IsAccountRow(_iRowCur))
					{
						ShowAccountForm(false);
					}
					else
					{
						DiagnosisUnit du = _karte.GetDiagnosisUnit(_iRowCur);
						DailyUnit dyu = _karte.GetDailyUnit(_iRowCur);
						if(dyu != null && du != null)
						{
							AdditionalType at = _karte.Profiles.GetAdditionalType(GetDate());
							ActivityResult ar = MasterBase.GetActivityMaster(dyu.CureDate).Collect(du, du.ActivityName, dyu.CureDate, false, true, at);
							if(ar != null)
							{
								// 既に治療名が入っている転記対象でない行のコードから、転記対象でマスターに存在するが、ｇ数などに違いがあり同一治療と認識されていない場合、
								// 初期に抽出された治療として上げる
								ArrayList tpl = new ArrayList();
								// Each existing row of the diagnosis unit that contains none of
								// the collected codes becomes a checked candidate built from its
								// first unit. Rows whose first unit has no positive code are
								// skipped. ExtTreatment is true when the row has no set name, and
								// every added piece gets the same Order, equal to the list count
								// before insertion.
								foreach(TreatmentRow trInner in du.TreatmentRow)
								{
									bool bAdd = true;
									foreach(TreatmentPiece tptarget in ar.TreatmentList)
									{
										if(trInner.Contain(tptarget.CodeNumber))
										{
											bAdd = false;
											break;
										}
									}

									if(bAdd)
									{
										TreatmentPiece tp = new TreatmentPiece();
										if(trInner.TreatmentUnitList.Count > 0 && trInner.TreatmentUnitList[0].CodeNumber > 0)
										{
											int iCodeNumber = trInner.TreatmentUnitList[0].CodeNumber;
											tp.ActivityName = ar.ActivityName;
											tp.SetName = trInner.CureDescriptionName;
											tp.ExtTreatment = tp.SetName == "" ? true : false;
											tp.ErrorMessage = "";
											tp.Checked = true;
											tp.ItemName = MasterBase.Master.Treatment.GetName(ar.CureDate, iCodeNumber, Global.Setting.TreatmentName);
											tp.Score = MasterBase.Master.Treatment.GetScore(ar.CureDate, iCodeNumber, at);
											tp.Multiple = trInner.TreatmentUnitList[0].Multiple;
											tp.CodeNumber = iCodeNumber;
											tp.Order = ar.TreatmentList.Count;
											tp.Definition = ActivityDefinition.UserDefaultOn;
											tp.DefinitionOrg = ActivityDefinition.UserDefaultOn;
											tp.Dependence = ActivityDependence.None;

											tpl.Add(tp);
										}
									}
								}
								// The collected pieces are reversed and then placed at the front.
								// For rows A then B, the list starts B, A, followed by the
								// master's pieces.
								tpl.Reverse();
								ar.TreatmentList.InsertRange(0, tpl);

								TreatmentCandidateForm f = new TreatmentCandidateForm();
								f.ReplaceMode = true;
								f.Karte = _karte;
								f.SetActivityResult(ar, dyu.CureDate);
								if(DialogResult.OK == f.ShowDialog())
								{
									// _iRowCur は DiagnosisUnit の最終行に補正されている可能性があるのでガードをかける
									int iRow = _karte.GetDiagnosisUnitRow(_iRowCur);
									if(iRow >= 0)
									{
										SetCurrentRow(iRow);
									}

									// This scan reads du.TreatmentRow before it is cleared below,
									// so it sees the rows as they were before the dialog. Copies
									// of rows holding code 4264 are kept so they can be appended
									// again after the rebuild.
									TreatmentRowCollection trcolExtracts = new TreatmentRowCollection();

									// 抜歯系の材料を上げます
									// 根管洗浄(注入器具・エア・ピンセット等)(4264)などの位置確定の消耗品の行
									foreach(TreatmentRow trTarget in du.TreatmentRow)
									{
										foreach(TreatmentUnit unitTarget in trTarget.TreatmentUnitList)
										{
											if(4264 == unitTarget.CodeNumber)
											{
												trcolExtracts.Add(new TreatmentRow(trTarget));
											}
											
											// For an extraction row, the MT and Ext flags are
											// cleared on every tooth of the unit's sites in the
											// karte's tooth status.
											if(GlobalMethod.IsExtract(trTarget))
											{
												// 抜歯部位にある、まだ抜いていない歯の情報を消去します
												foreach(SiteUnit su in du.Sites)
												{
													foreach(ToothSite ts in su.Teeth)
													{
														ToothSite trg = _karte.TeethStatus.Find(ts);
														if(trg != null)
														{
															trg.IsMT = false;
															trg.IsExt = false;
														}
													}
												}
											}
										}
									}

									// Only for a diagnosis unit with exactly one site: the first
									// hemisection code found adds one root to each tooth of that
									// site that already has roots, for example 2 becomes 3. It is
									// applied once, because both loops stop after it.
									if(du.Sites.Count == 1)
									{
										bool bHemisection = false;
										foreach(TreatmentRow trTarget in du.TreatmentRow)
										{
											foreach(TreatmentUnit unitTarget in trTarget.TreatmentUnitList)
											{
												if(GlobalMethod.IsHemisection(unitTarget.CodeNumber))
												{
													SiteUnit sui = du.Sites[0];
													foreach(ToothSite ts in sui.Teeth)
													{
														ToothSite trg = _karte.TeethStatus.Find(ts);
														if(trg != null && trg.Roots > 0)
														{
															trg.Roots++;
														}
													}
													bHemisection = true;
													break;
												}
											}
											if(bHemisection)
											{
												break;
											}
										}
									}

									// The old rows are saved and the list emptied, so AddActivity
									// rebuilds the unit from the dialog's result, with the old
									// rows passed to it. The saved code 4264 rows are then
									// appended, and the cursor moves down by their count.
									TreatmentRowCollection trcolExisting = null;
									trcolExisting = new TreatmentRowCollection(du.TreatmentRow);
									du.TreatmentRow.Clear();

									AddActivity(f.GetActivityResult(), ActivityAssumption.None, du, null, trcolExisting);
									du.TreatmentRow.AddRange(trcolExtracts);
									SetCurrentRow(_iRowCur + trcolExtracts.Count);

									if(DataChangedEvent != null)
									{
										DataChangedEvent(this, null);
									}
									SetDirty();
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Merges a DailyUnit that has exactly one cure unit into the karte. Any other input is
		/// ignored and still returns true. False is returned only when a new day was needed and
		/// AddDailyUnit returned null, for example when the fee dialog was cancelled.
		/// </summary>
		public bool InsertDailyUnit(DailyUnit du, bool bDoctorFee)
		{
			if(du != null && du.CureUnitList.Count == 1)
			{
				SiteUnit suExtract = null;
				// 抜歯部位を探す
				foreach(DiagnosisUnit duCurrent in du.CureUnitList[0].DiagnosisUnitList)
				{
					// Only the first extraction diagnosis unit with a single site is remembered.
					// Its tooth status is adjusted after the merge.
					if(GlobalMethod.IsExtract(duCurrent.TreatmentRow) && duCurrent.Sites.Count == 1)
					{
						suExtract = duCurrent.Sites[0];
						break;
					}
				}

				// 今日の記録があるかを探し、なければ日計マスタを作る
				DailyUnit dyu = _karte.GetDailyUnit(du.CureDate);
				// No record for this date yet. With bDoctorFee the fee is asked for through
				// AddDailyUnit. Otherwise a bare daily unit is added. The first cure unit's
				// diagnosis list is then replaced by the incoming units.
				if(dyu == null)
				{
					if(bDoctorFee)
					{
						dyu = AddDailyUnit(du.CureDate, FeeBehavior.Ask, 0);
					}
					else
					{
						dyu = _karte.NewDailyUnit();
						dyu.CureDate = du.CureDate;
						_karte.AddDailyUnit(dyu);
					}

					if(dyu == null)
					{
						return false;
					}

					dyu.IsUnsetCharge = du.IsUnsetCharge;
					dyu.CureUnitList[0].DiagnosisUnitList.Clear();
					foreach(DiagnosisUnit duCopy in du.CureUnitList[0].DiagnosisUnitList)
					{
						dyu.CureUnitList[0].DiagnosisUnitList.Add(duCopy);
					}
				}
				else
				{
					// A record already exists, so the incoming diagnosis units go beside the
					// current one. When the current row has no cure unit, the last cure unit is
					// used and the position is its last index.
					DiagnosisUnit duCurrent = _karte.GetDiagnosisUnit(_iRowCur);
					CureUnit cuCurrent = _karte.GetCureUnit(_iRowCur);
					int iDiagnosisUnitPosition = -1;
					if(cuCurrent == null)
					{
						cuCurrent = _karte.GetLastCureUnit();
						iDiagnosisUnitPosition = cuCurrent.DiagnosisUnitList.Count - 1;
					}
					else
					{
						for(int i = 0;i < cuCurrent.DiagnosisUnitList.Count;i++)
						{
							if(cuCurrent.DiagnosisUnitList[i] == duCurrent)
							{
								iDiagnosisUnitPosition = i;
								break;
							}
						}
					}

					// 末尾に加えるなら判定用
					bool bAddIf = iDiagnosisUnitPosition < 0 || iDiagnosisUnitPosition == cuCurrent.DiagnosisUnitList.Count - 1;

					// Units are appended when the position is at the end or was not found.
					// Otherwise each is inserted one slot after the one before it, which keeps
					// their order. For example, at position 1 of 4, X and Y land at 2 and 3.
					foreach(DiagnosisUnit duCopy in du.CureUnitList[0].DiagnosisUnitList)
					{
						if(bAddIf)
						{
							cuCurrent.DiagnosisUnitList.Add(duCopy);
						}
						else
						{
							iDiagnosisUnitPosition++;
							cuCurrent.DiagnosisUnitList.Insert(iDiagnosisUnitPosition, duCopy);
						}
					}
				}

				if(suExtract != null)
				{
					AdjustExtractTooth(suExtract, null);
				}

				SetCurrentColumn(SmartPaneColumnTypes.Treatment);
				this.Invalidate();
			}

			return true;
		}
		
		/// <summary>
		/// Creates and adds a daily unit for dt with a basic fee row. The IgnoreBasicFee setting
		/// overrides fb. For Ask, a zero code from GetFeeCodeNumber means the dialog was cancelled,
		/// and null is returned before anything is added. When fb matches none of the cases,
		/// iAltCodeNumber is used as the code.
		/// </summary>
		DailyUnit AddDailyUnit(DateTime dt, FeeBehavior fb, int iAltCodeNumber)
		{
			int iCodeNumber = iAltCodeNumber;

			bool bFirstTime = false;			// 診療開始記載の対象とする
			// An age under 6 on dt turns on the infant add-on in SetFeeItem. For example, age 5 is
			// true and age 6 is false.
			bool bLegalApply = _karte.Profiles.GetAge(dt) < 6;
			bool bHandic = false;				// 身障フィーは付加しました
			
			if(Global.Setting.IgnoreBasicFee)		// 治療診療
			{
				iCodeNumber = (int)FeeItem.General;
			}
			else if(FeeBehavior.Ask == fb)			// 基本料金を申請
			{
				iCodeNumber = GetFeeCodeNumber(dt);
				if(iCodeNumber == 0)
				{
					return null;
				}
			}
			else if(FeeBehavior.FirstTime == fb)	// 初診
			{
				iCodeNumber = (int)FeeItem.Fee;
			}
			else if(FeeBehavior.Normal == fb)		// 再来
			{
				iCodeNumber = (int)FeeItem.Revisit;
			}
			else if(FeeBehavior.Tel == fb)
			{
				iCodeNumber = (int)FeeItem.Tel;
			}
			else if(FeeBehavior.DentalInspection == fb)
			{
				iCodeNumber = (int)FeeItem.Investigation;
			}

			DailyUnit dyu = _karte.NewDailyUnit();
			// The previous last cure unit is read before the new day is added, so the handicap
			// carry-over below looks at the prior visit rather than the new one.
			CureUnit cuTargetOrg = _karte.GetLastCureUnit();

			dyu.CureDate = dt;
			// The cursor is set to the row count, past the existing rows, before the start-date
			// check reads _iRowCur.
			SetCurrentRow(_karte.GetRowCount());

			// 初回登録が行われていないが、それが明らかな記録には自動で開始日を登録させる
			if(_iRowCur == 0 && GlobalMethod.IsRegularFeeItem(iCodeNumber) && _karte.FirstDate.Ticks == 0)
			{
				StartDateForm f = new StartDateForm(dt, dt, null);
				if(DialogResult.OK == f.ShowDialog())
				{
					_karte.FirstDate = f.Date;
				}
				else if(_karte.FirstDate.Ticks == 0)
				{
					MessageBox.Show("診療開始日は[処置ペイン][基本処置タグ][初来院日]で登録できます。診療開始日の印刷がないとレセプトは返戻されますので後で必ず入力してください。", Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			// The day is added to the karte only after the start-date prompt, whichever way that
			// prompt ended.
			_karte.AddDailyUnit(dyu);

			TreatmentRow trTarget = new TreatmentRow();
			TreatmentUnit unit = new TreatmentUnit();
			trTarget.TreatmentUnitList.Add(unit);

			bool bHouseCall = Util.IsHouseCall(_karte.Profiles.GetProfileItemValue("HouseCall", dt)); 

			// A zero code leaves the fee row unused. The row is added to BasicFeeRow only for a
			// positive code. Dental inspection and the General code get neither the infant add-on
			// nor the special fee items, and house calls get no special fee items.
			if(iCodeNumber > 0)
			{
				dyu.CureUnitList[0].BasicFeeRow.Add(trTarget);

				// 初診と再来は特殊なフォーマット
				bool bSpecialFee = true;
				if(FeeBehavior.DentalInspection == fb || iCodeNumber == (int)FeeItem.General)
				{
					bLegalApply = false; bSpecialFee = false;
				}
				if(bHouseCall)
				{
					bSpecialFee = false;
				}
				SetFeeItem(trTarget, unit, iCodeNumber, bLegalApply, bSpecialFee, dt);
				bFirstTime = iCodeNumber == (int)FeeItem.Fee;

				// 加温
				if(Global.Setting.Clinic.AllowHeatingFee)
				{
					// Code 3474 is added only in months 1 to 4 and 11 to 12, for example March but
					// not May, and only if the karte does not already hold it for dt. It goes as
					// an isolated row into the last diagnosis unit of the last cure unit.
					if(dt.Month < 5 || dt.Month > 10)
					{
						if(!_karte.ContainTreatment(dt, new int[] { 3474 }))
						{
							if(dyu.CureUnitList.Count > 0)
							{
								CureUnit cuatt = dyu.CureUnitList[dyu.CureUnitList.Count - 1];
								if(cuatt.DiagnosisUnitList.Count > 0)
								{
									TreatmentRow trHeating = new TreatmentRow();
									trHeating.TreatmentUnitList.Add(NewTreatmentUnit(3474, 1, AdditionalType.None, dt));
									trHeating.IsIsolated = true;
									cuatt.DiagnosisUnitList[cuatt.DiagnosisUnitList.Count - 1].TreatmentRow.Add(trHeating);
								}
							}
						}
					}
				}
			}

			if(cuTargetOrg != null)
			{
				// Only the Handicapped flag of the previous fee type is carried over, through a
				// bitwise AND. For each handicap unit in the previous basic fee rows, a handicap
				// unit is added, chosen by whether the new code is a first-visit fee and whether
				// this is a house call.
				dyu.CureUnitList[0].FeeType = cuTargetOrg.FeeType & FeeType.Handicapped;
				foreach(TreatmentRow tr in cuTargetOrg.BasicFeeRow)
				{
					foreach(TreatmentUnit unitLast in tr.TreatmentUnitList)
					{
						if(GlobalMethod.IsHandicapFee(unitLast.CodeNumber))
						{
							trTarget.TreatmentUnitList.Add(NewTreatmentUnit(GlobalMethod.GetHandicapCodeNumber(GlobalMethod.IsFirstFeeItem(iCodeNumber), bHouseCall), 1, AdditionalType.None, dt));
							bHandic = true;
						}
					}
				}
			}

			// 往診料
			if(bHouseCall)
			{
				// 往診料
				iCodeNumber = 0;

				{
					HouseCallFeeItemDialog f = null;

					bool bHome = HouseCallType.Home == (HouseCallType)_karte.Profiles.GetProfileItemValue("HouseCall", dt);
					if(iAltCodeNumber == 0)
					{
						// The house-call dialog opens only when no alternate code was given. It
						// starts on choice 0 for a home visit and 1 otherwise, and a cancel leaves
						// iCodeNumber at 0.
						f = new HouseCallFeeItemDialog(dt, bHome ? 0 : 1, bFirstTime);
						if(DialogResult.OK == f.ShowDialog())
						{
							iCodeNumber = f.GetCodeNumber();
							bHome = f.IsHome;
						}
					}


					if(iCodeNumber > 0 || iAltCodeNumber > 0)
					{
						string strComment = "";

						// When the chosen code is not a fee item, the score of the row's original
						// unit is set to zero if that unit is a fee item, and the chosen code is
						// added as a new unit.
						if(!GlobalMethod.IsFeeItem(iCodeNumber))
						{
							if(GlobalMethod.IsFeeItem(unit.CodeNumber))
							{
								unit.Score = 0;
							}

							if(iAltCodeNumber == 0)
							{
								unit = NewTreatmentUnit(iCodeNumber, 1, AdditionalType.None, dt);
								trTarget.TreatmentUnitList.Add(unit);
							}
						}
						else
						{
							// 定期処置と処置が重複する場合は定期処置を入れ替えます
							if(GlobalMethod.IsRegularFeeItem(iCodeNumber))
							{
								// 19年保険点数改定により上皮異形成処置の導入に伴い定期処置 01 が125点になりました
								// そのためレセプトエラーが頻発しているのはかわいそうです
								foreach(TreatmentUnit utTarget in trTarget.TreatmentUnitList)
								{
									// The loop stops right after the replacement, so only the
									// first such unit is swapped.
									if(utTarget.CodeNumber == (short)TreatmentItem.Evisceration)		// 125点定期処置
									{
										trTarget.TreatmentUnitList.Remove(utTarget);
										TreatmentUnit utn = NewTreatmentUnit((short)TreatmentItem.Regular, 1, AdditionalType.None, dt);
										trTarget.TreatmentUnitList.Add(utn);
										break;
									}
								}
							}
						}

						AddDateRangeComment(trTarget, dt, strComment, true, bHome);
						if(dyu.CureUnitList.Count > 0)
						{
							if(iAltCodeNumber > 0 || GlobalMethod.IsHouseCallBaseFee(iCodeNumber))
							{
								dyu.CureUnitList[0].FeeType = FeeType.HouseCall;
							}
						}
					}
				}
			}

			// _ft is applied only when no handicap unit was already carried over from the previous
			// visit, which keeps the handicap fee from being added twice.
			if(FeeType.None != _ft && !bHandic)
			{
				ApplyHandicapFee(_ft, false);
			}

			if(ExtraFeeType.None != _eft)
			{
				ApplyExtraFee(_eft);
			}

			return dyu;
		}

		/// <summary>
		/// On OK, rewrites the row comment as the day, an optional fee label, the start and end
		/// times, the form's comment and then the previous comment text. Minutes are not
		/// zero-padded, for example 9時5分. The label is the hygiene-guidance one when the row holds
		/// 3419 or 3420.
		/// </summary>
		void AddDateRangeComment(TreatmentRow tr, DateTime dt, string strComment, bool bFee, bool bOnlyOne)
		{
			TimeRangeForm f = new TimeRangeForm(dt, bOnlyOne, true);
			f.Comment = strComment;

			if(DialogResult.OK == f.ShowDialog())
			{
				tr.Comment.PrintSummary = true;
				DateRange dr = f.DateRange;
				string strText = tr.Comment.Text;
				tr.Comment.Text = dr.Start.Day.ToString();
				tr.Comment.Text += "日 ";
				if(bFee)
				{
					string strDef = " 訪問時間 ";
					if(tr.Contain(new int[] { 3419, 3420 }))
					{
						strDef = " 衛生指導 ";
					}
					tr.Comment.Text += f.GetPlural() + strDef; 
				}
				tr.Comment.Text += dr.Start.Hour.ToString() + "時" + dr.Start.Minute + "分～";
				tr.Comment.Text += dr.End.Hour.ToString() + "時" + dr.End.Minute + "分 " + f.Comment + " " + strText;

				// Adds unit code 80 when the range is at least one hour. One minute is taken off,
				// the rest is counted in half hours, and one is subtracted with a floor of 1.
				// Examples: 1:00 gives 0.983 h, then 1, then 1. 1:30 gives 2, then 1. 2:00 gives
				// 3, then 2.
				double dHours = (dr.End - dr.Start).TotalHours;
				if(dHours >= 1)
				{
					dHours -= 0.5 * 2 / 60;

					int iUnitOriginal = 80;
					int cUnit = (int)(dHours / 0.5);
					cUnit = Math.Max(1, cUnit - 1);

					TreatmentUnit u = NewTreatmentUnit(iUnitOriginal, cUnit, AdditionalType.None, dt);
					tr.TreatmentUnitList.Add(u);
				}
				tr.Comment.Text = tr.Comment.Text.Trim();
			}
		}

		/// <summary>
		/// The fee dialog is shown for the first row or a first-time visit on dt, and a cancel
		/// returns 0. Every other case is a revisit and needs no dialog.
		/// </summary>
		int GetFeeCodeNumber(DateTime dt)
		{
			int iCodeNumber = 0;
			if(_iRowCur == 0 || IsFirstTime(dt))
			{
				FeeItemDialog f = new FeeItemDialog();
				if(DialogResult.OK == f.ShowDialog())
				{
					iCodeNumber = f.GetCodeNumber();
				}
			}
			else
			{
				// 再来
				iCodeNumber = (int)FeeItem.Revisit;
			}

			return iCodeNumber;
		}

		/// <summary>
		/// Returns the diagnosis unit that new treatments for dt should go into, creating the day
		/// if needed. A null return means the day could not be created or has no diagnosis unit.
		/// </summary>
		public DiagnosisUnit EnsureDiagnosisUnit(DateTime dt, FeeBehavior fb)
		{
			DailyUnit du = _karte.GetDailyUnit(dt);

			CureUnit cu = null;
			AccountInfo ai = null;

			if(du != null && du.CureUnitList.Count == 1)
			{
				cu = du.CureUnitList[0];
				// A day holding only a single account row with AccountInfo and one diagnosis unit
				// whose first comment marks no insurance treatment is deleted and rebuilt with a
				// fee. Its AccountInfo is attached again when the new cure unit has exactly one
				// account row.
				if(cu.BasicFeeRow.Count == 0 && cu.AccountRow.Count == 1 && cu.AccountRow[0].ExtraData.GetType() == typeof(AccountInfo) && cu.DiagnosisUnitList.Count == 1)
				{
					// 診療行もキャンセルで日計マスタを削除する
					DiagnosisUnit dia = cu.DiagnosisUnitList[0];
					if(dia.TreatmentRow.Count > 0 && dia.TreatmentRow[0].Comment.Text.Contains("保険治療なし"))
					{
						ai = cu.AccountRow[0].ExtraData as AccountInfo;
						_karte.DeleteDailyUnit(du);
						du = null;
					}
				}
			}

			if(du == null)
			{
				du = AddDailyUnit(dt, fb, 0);
				if(du != null && du.CureUnitList.Count > 0)
				{
					cu = du.CureUnitList[du.CureUnitList.Count - 1];
					if(ai != null && cu.AccountRow.Count == 1)
					{
						cu.AccountRow[0].ExtraData = ai;
					}

					if(cu.DiagnosisUnitList.Count > 0)
					{
						return cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1];
					}
				}
				return null;
			}

			// For an existing day, the last diagnosis unit of the last cure unit is reused while
			// it has no rows. Otherwise a new empty one is appended to that cure unit.
			DiagnosisUnit diaEnsure = null;
			if(du.CureUnitList.Count > 0)
			{
				cu = du.CureUnitList[du.CureUnitList.Count - 1];
				if(cu.DiagnosisUnitList.Count > 0)
				{
					diaEnsure = cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1];
					if(diaEnsure.TreatmentRow.Count == 0)
					{
						return diaEnsure;
					}
				}
			}

			// 初診などの基本料金を入れただけのケースもここに到達するのでした
			diaEnsure = new DiagnosisUnit();
			_karte.AddDiagnosisUnit(du.CureUnitList[du.CureUnitList.Count - 1], diaEnsure);
			return diaEnsure;
		}

		/// <summary>
		/// bExtra selects the Infant additional type for every unit added here. The infant add-on
		/// code depends on whether iCodeNumber is below Revisit. The special items depend on the
		/// code, the R2, AllowDetailedReceipt and IsAfterChange settings.
		/// </summary>
		void SetFeeItem(TreatmentRow tr, TreatmentUnit tu, int iCodeNumber, bool bExtra, bool bSpecialFee, DateTime dt)
		{
			AdditionalType at = AdditionalType.None;
			if(bExtra)
			{
				at = AdditionalType.Infant;
			}

            tu = CopyTreatmentUnit(tu, iCodeNumber, 1, at, dt);

			// 加算
			if(bExtra)
			{
				TreatmentUnit unit = NewTreatmentUnit(iCodeNumber < (int)FeeItem.Revisit ? (int)TreatmentItem.Infant : (int)TreatmentItem.InfantRevisit, 1, at, dt);
				tr.TreatmentUnitList.Add(unit);
			}

			// 特殊記載ポイント
			if(bSpecialFee)
			{
				// 特定疾患
				if(iCodeNumber == (int)FeeItem.Fee && Global.Setting.Clinic.R2)
				{
					tr.TreatmentUnitList.Add(NewTreatmentUnit((int)TreatmentItem.DiseaseFund, 1, at, dt));
				}

				// 初診料、再来診療料
				if((int)FeeItem.Revisit == iCodeNumber || (int)FeeItem.Tel == iCodeNumber || 76 == iCodeNumber || 77 == iCodeNumber)
				{
					if(Global.Setting.Clinic.AllowDetailedReceipt)
					{
						tr.TreatmentUnitList.Add(NewTreatmentUnit((int)TreatmentItem.ExceptIja, 1, at, dt));
					}

					// 口腔
					if(Global.IsAfterChange(dt) && Global.Setting.Clinic.R2)
					{
						tr.TreatmentUnitList.Add(NewTreatmentUnit((int)TreatmentItem.Complex, 1, at, dt));
					}
				}
			}
		}

		/// <summary>
		/// Clamps the cursor to the last existing row. With no rows this returns -1.
		/// </summary>
		int GetCurrentRow()
		{
			if(_iRowCur < _karte.GetRowCount())
			{
				return _iRowCur;
			}

			return _karte.GetRowCount() - 1;
		}

		/// <summary>
		/// Without a karte this is false. The start date found by the karte is discarded.
		/// </summary>
		bool IsFirstTime(DateTime dt)
		{
			DateTime dtStart;
			return _karte == null ? false : _karte.IsFirstTime(dt, out dtStart);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Shift is removed so that Shift plus these keys is also treated as input. Input keys
			// reach OnKeyDown instead of being used for focus navigation.
			keyData = (keyData & ~Keys.Shift);
			switch(keyData)
			{
				case Keys.Enter:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
				case Keys.F3:
				case Keys.F5:
					return true;
				default:
					return base.IsInputKey(keyData);
			}
		}

		bool ProcessSpecialKey(Keys key)
		{
			// Only paging, arrows and F5 are claimed, and returning true makes OnKeyDown skip the
			// base handler. F5 is claimed but triggers no action here.
			switch(key)
			{
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
				case Keys.F5:
					break;
				default:
					return false;
			}

			switch(key)
			{
				case Keys.Up:
					UpArrow();
					break;
				case Keys.Down:
					DownArrow();
					break;
				case Keys.Left:
					LeftArrow();
					break;
				case Keys.Right:
					RightArrow();
					break;
				case Keys.PageUp:
					PageUp();
					break;
				case Keys.PageDown:
					PageDown();
					break;
			}

			return true;
		}

		/// <summary>
		/// Moves to the row past the last one in the Region column and returns that cell's
		/// rectangle.
		/// </summary>
		RectangleF GoLastRow()
		{
			SetCurrentRow(_karte.GetRowCount());
			SetCurrentColumn(SmartPaneColumnTypes.Region);
			this.Invalidate();
			return GetCurrentCell().Rectangle;
		}

		public void LeftArrow()
		{
			// Columns move by one in enum order, stopping at Date on the left and Treatment on the
			// right. Both the old and the new cell are redrawn.
			if(_ColumnCur != SmartPaneColumnTypes.Date)
			{
				InvalidateCurrentRectangle();
				SetCurrentColumn(_ColumnCur - 1);
				InvalidateCurrentRectangle();
			}
		}

		public void RightArrow()
		{
			if(_ColumnCur != SmartPaneColumnTypes.Treatment)
			{
				InvalidateCurrentRectangle();
				SetCurrentColumn(_ColumnCur + 1);
				InvalidateCurrentRectangle();
			}
		}

		public void UpArrow()
		{
			InvalidateCurrentRectangle();
			DecrementCurrentRow(1);
			ScrollUp();
			InvalidateCurrentRectangle();
		}

		void ScrollUp()
		{
			// When the cursor is above the first visible row, the view shifts so the cursor
			// becomes the first visible row. For example, start 10 and cursor 7 give delta -3 and
			// start 7.
			if(_iRowCur < _iRowStart)
			{
				int iDelta = _iRowCur - _iRowStart;
				_iRowStart += iDelta;
				if(CreateCells(CreateGraphics(), KarteRenderType.Render))
				{
					ScrollDown();
				}
				SetScrollBar();
				Invalidate();
			}
		}

		void ScrollDown()
		{
			// When the cursor is below the visible window of _cRow rows, the view shifts so the
			// cursor becomes the last visible row. For example, start 10, 20 rows and cursor 32
			// give delta 3, so rows 13 to 32 are shown. Repeated calls stop once the cursor is
			// inside the window.
			if(_iRowCur >= _iRowStart + _cRow)
			{
				int iDelta = _iRowCur - (_iRowStart + _cRow) + 1;
				_iRowStart += iDelta;
				if(CreateCells(CreateGraphics(), KarteRenderType.Render))
				{
					ScrollDown();
				}
				SetScrollBar();
				Invalidate();
			}
		}

		void IncrementCurrentRow(int iDelta)
		{
			if(_karte == null)
			{
				return;
			}

			switch(CurrentColumn)
			{
				case SmartPaneColumnTypes.Date:
				case SmartPaneColumnTypes.Region:
				{
					// 複数行に亘る時はその行の終点まで移動させます
					int[] iArray = _karte.GetRows(_iRowCur, _ColumnCur);
					if(iArray.Length == 2)
					{
						SetCurrentRow(iArray[1]);
					}
					break;
				}
			}

			// スクロールを試みますが止められたら最終行です
			if(_iRowCur + iDelta < _karte.GetRowCount())
			{
				SetCurrentRow(_iRowCur + iDelta);
			}
			else
			{
				SetCurrentRow(_karte.GetRowCount());
			}
		}
	}
}
