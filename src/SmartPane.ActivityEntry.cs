/*
 * Turns an activity result into chart entries. AddActivity fills a diagnosis unit with sites, then
 * with one treatment row per checked treatment piece, and then with comment and option rows. Along
 * the way it opens the dialogs that some codes need and updates tooth status for extractions and
 * hemisections. The Show…Form helpers each open one dialog and write the result into the given
 * TreatmentRow, returning true only on OK. AddSiteUnitOnly and AddMedicineInfo add rows at a date
 * or at the current row, and ClearEntryStuff resets the pending score list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Security.Permissions;


namespace GarreRen.AllaRa
{
public partial class SmartPane : UserControl
{
	#region privateメソッド
	/// <summary>
	/// Returns false and changes nothing when di is null; otherwise returns true. Sites are settled
	/// before treatments because later branches read su and di.Sites. du comes from
	/// GetDailyUnit(di) and is used without a null check, so di must already belong to a daily
	/// unit.
	/// </summary>
	public bool AddActivity(ActivityResult ar, ActivityAssumption ap, DiagnosisUnit di,
		TreatmentRowCollection trsOption, TreatmentRowCollection trsComment)
	{
		if (di != null)
		{
			SiteUnit su = null;

			DailyUnit du = _karte.GetDailyUnit(di);

			CureUnit cu1 = _karte.GetCureUnit(di);
			du.CureDate = ar.CureDate;

			// Places the cursor at the chart's row count before rows are added; each DownArrow
			// call below moves on from there.
			SetCurrentRow(_karte.GetRowCount());

			TreatmentRowCollection trsCommentWild = null;

			// インプラントコメントは点数と異なり病名の日付より後に入力されることがあるため対策
			if (trsComment != null)
			{
				// Collects only the comment rows that have no treatment units, as copies whose Tag
				// holds the position to insert them at once the treatment rows exist.
				trsCommentWild = new TreatmentRowCollection();
				// iMaxTag ends as the index of the last row that has treatment units, or 0 if no
				// row has any.
				int iMaxTag = 0;
				for (int i = 0; i < trsComment.Count; i++)
				{
					TreatmentRow trc = trsComment[i];
					if (0 < trc.TreatmentUnitList.Count)
						iMaxTag = i;
				}
				for (int i = 0; i < trsComment.Count; i++)
				{
					TreatmentRow trc = trsComment[i];
					if (trc.TreatmentUnitList.Count == 0)
					{
						TreatmentRow trcNew = new TreatmentRow(trc);
						// Rows before iMaxTag keep their index as insert position; later rows get
						// i + dxMax so they are appended. For example, with [comment A, treatment
						// row, comment B], A gets Tag 0 and B gets 2 + dxMax.
						if (i < iMaxTag)
							trcNew.Tag = i; // 配列添字と順序が逆になるところに注意
						else
							trcNew.Tag = i + SmartPane.dxMax;
						trsCommentWild.Add(trcNew);
					}
				}
			}


			// ここから病名/部位情報
			// DiagnosisUnitに付く相手をSiteUnitにしぼろう
			//---------------------------------------
			if (di.Sites.Count == 0)
			{
				// 治療中の病名が付いていない場合
				if (ar.DiseaseIndex >= 0)
				{
					// 治療中の病名がコードで渡された場合
					DiseaseInfo di1 = (DiseaseInfo)ar.DiseaseList[ar.DiseaseIndex];
					// A disease passed by index gives one new site with that disease code and
					// series, and the teeth of the first inherited site, so ar.Diagnosis.Sites
					// needs at least one entry.
					su = new SiteUnit();
					DiseaseUnit d = new DiseaseUnit(di1.CodeNumber, MasterBase.Master.GetBaseName(di1.CodeNumber));

					// 病名を登録する
					su.DiseaseUnitList.Add(d);

					// 系統
					su.Series = MasterBase.Master.GetSeries(di1.CodeNumber);

					// 歯の番号を取り込んで
					su.Teeth.AddRange(ar.Diagnosis.Sites[0].Teeth);

					// 本来ならこれは治療中病名ではない
					di.Sites.Add(su);
				}
				else
				{
					// 治療中病名が最終来院の傷病から引き継がれ、
					// 且つ治療日を通過した場合や
					// 同じ週で最終来院の傷病と治療中の傷病が併記済みならば修正が必要
					bool bAdjusted = false;
					// Adjustment is considered only when the inherited diagnosis has sites and is
					// dated before this cure date.
					if (0 < ar.Diagnosis.Sites.Count && ar.Diagnosis.CureDate.Date < ar.CureDate.Date)
					{
						DailyUnit duDiag = _karte.GetDailyUnit(ar.Diagnosis.CureDate);
						if (duDiag != null)
						{
							// 治療日に部位の重複が合った場合には、そのまま引き継がない
							bool bDup = false;
							// bDup is set when, on the diagnosis day, a site with the same teeth
							// as the first inherited site sits in a diagnosis with several sites
							// or has several diseases itself.
							foreach (CureUnit cu in duDiag.CureUnitList)
								foreach (DiagnosisUnit diag in cu.DiagnosisUnitList)
									foreach (SiteUnit sudup in diag.Sites)
										if (sudup.Teeth.Equal(ar.Diagnosis.Sites[0].Teeth))
											if ((1 < diag.Sites.Count || 1 < sudup.DiseaseUnitList.Count))
												bDup = true;
							if (bDup)
							{
								// 併記されていたら併記病名にも気を付ける
								if (1 < ar.Diagnosis.Sites[ar.Diagnosis.Sites.Count - 1].DiseaseUnitList.Count ||
									1 < ar.Diagnosis.Sites.Count)
								{
									// Changes go to this copy, and only the copy is added to di
									// when something was adjusted.
									SiteUnitCollection sus = new SiteUnitCollection(ar.Diagnosis.Sites);
									if (1 < ar.Diagnosis.Sites.Count)
									{
										// 併記されていたら最後の引き継がれた部位をはずす
										sus.Compact(false);
										bAdjusted = true;
									}
									if (1 < ar.Diagnosis.Sites[ar.Diagnosis.Sites.Count - 1].DiseaseUnitList.Count)
									{
										// 傷病を修正するかユーザに聞く
										DiagnosisUnitCollection dus = _karte.CollectDiagnosisUnit(ar.CureDate, ar.Diagnosis.CureID);
										// Counts sites with more than one disease for this date
										// and cure ID. The question appears only if fewer than two
										// are found; with two or more, nothing is removed.
										int iDiag = 0;
										foreach (DiagnosisUnit diag in dus)
											foreach (SiteUnit sudup in diag.Sites)
												if (1 < sudup.DiseaseUnitList.Count)
													iDiag++;
										if (iDiag < 2 && DialogResult.Yes == MessageBox.Show(
											"併記病名を削除しますか？", Global.ProductName,
											MessageBoxButtons.YesNo, MessageBoxIcon.Question))
										{
											sus[0].DiseaseUnitList.Compact();
											bAdjusted = true;
										}
									}
									// In the adjusted path su is the first site, whereas the
									// unadjusted path below makes su the last site.
									if (bAdjusted)
									{
										foreach (SiteUnit susadd in sus)
											di.Sites.Add(susadd);
										su = sus[0];
									}
								}
							}
						}
					}
					if (!bAdjusted)
					{
						// Copies each inherited site. ar.Diagnosis.Sites must not be empty here,
						// because the last element is read right after.
						foreach (SiteUnit sutemp in ar.Diagnosis.Sites)
							di.Sites.Add(new SiteUnit(sutemp));
						su = di.Sites[di.Sites.Count - 1];
					}
				}
			}
			else
				su = di.Sites[di.Sites.Count - 1];

			// A denture disease on su, combined with a tooth that is in the chart's
			// remaining-roots-on-denture list, marks the diagnosis InvalidTeeth.
			if (0 < su.DiseaseUnitList.Count)
			{
				DiseaseItem dit = MasterBase.Master.GetDiseaseItem(su.DiseaseUnitList[0].CodeNumber);
				if (dit != null && dit.IsDenture && su.Teeth.Contain(_karte.RemainingRootOnDenture))
					di.InvalidTeeth = true;
			}
			di.CureID = ar.Diagnosis.CureID;
			di.RealActivityName = ar.ActivityName;
			// When the name is ignored, the chart's last activity name is used, with "Ignore" for
			// an empty one, and Completed is left as it was.
			if (!ar.IgnoreActivityName)
			{
				di.ActivityName = ar.ActivityName;
				di.Completed = ar.Completed;
			}
			else
			{
				di.ActivityName = _karte.GetLastActivityName(di);
				if ("" == di.ActivityName)
					di.ActivityName = "Ignore";
			}
			di.ErrorMessage = ar.ErrorMessage;

			// ここから診療行為点数情報
			//---------------------------------------

			bool bExtract = false;
			bool bHemisection = false;
			// Cleared after its first use, so the impression form appears at most once per call.
			bool bImpression = Global.Setting.EncourageImpression;
			int iIndex = 0;
			// With no treatments, the cursor only moves down one row and comment rows are not
			// placed.
			if (ar.TreatmentList.Count == 0)
				DownArrow();
			else
			{
				foreach (TreatmentPiece tp in ar.TreatmentList)
				{
					// 点数情報あり
					if (0 < tp.Multiple && tp.Checked)
					{
						if (bImpression && ar.ImpressionCommentID > 0)
						{
							// 回数情報はなく且つ点数もないことを前提にポケット治療で必要
							if (du.CureUnitList.Count == 1)
								if (du.CureUnitList[0].BasicFeeRow.Count == 1)
									if (du.CureUnitList[0].DiagnosisUnitList.Count == 1)
										if (du.CureUnitList[0].DiagnosisUnitList[0] == di)
										{
											TreatmentRow trTemp = du.CureUnitList[0].BasicFeeRow[0];
											// Requires one cure unit with one basic fee row and a
											// single diagnosis unit that is di, and an empty
											// comment on that row. If the form returns false, the
											// comment ID is still set.
											if (0 == trTemp.Comment.Text.Length)
											{
												CommentItem ci = MasterBase.Master.Comment.GetCommentItem(ar.ImpressionCommentID);
												if (null != ci)
												{
													GetCell(_iRowCur, SmartPaneColumnTypes.Treatment);
													if (!ShowCommentForm(trTemp, "所見登録", KarteTextType.Impression, ci.Text, ci.ID, null, false, false, di.Sites, null))
														trTemp.Comment.ID = ar.ImpressionCommentID;
												}
											}
										}
							// 一回のみにしないとリモコンから再度見てくるかもしれない
							bImpression = false;
						}

						// 初・再診料同時算定の処理
						if (tp.CodeNumber == 3600 || tp.CodeNumber == 3601)
						{
							int[] iaOrthoDiags = { 3600, 3601 };
							// If GetTreatmentCount(1) is positive and neither code is counted yet,
							// the start date is set, but only while it is still the zero DateTime.
							// Otherwise the previous date is read from GetTreatmentDate.
							if (0 < _karte.GetTreatmentCount(1))
							{
								if (0 == _karte.GetTreatmentCount(iaOrthoDiags))
								{
									// 初診料を算定していないが、これが初回にあり当日矯正診断料を算定とあれば、矯正初診日であることが判る
									if (new DateTime(0) == _karte.OrthodonticsDiagnosisStartDate)
										_karte.OrthodonticsDiagnosisStartDate = ar.CureDate.Date;
								}
								else
									_karte.OrthodonticsDiagnosisPrevDate = _karte.GetTreatmentDate(ar.CureDate.Date, iaOrthoDiags);
							}
						}
						// 矯正の初回も考慮しないといけない
						if (tp.CodeNumber == 3608 || tp.CodeNumber == 3609 ||
							tp.CodeNumber == 3610 || tp.CodeNumber == 3611)
						{
							// Same one-time start-date rule, for the four listed codes and
							// DynamicTreatmentStartDate.
							if (0 < _karte.GetTreatmentCount(1) &&
								0 == _karte.GetTreatmentCount(new int[] { 3608, 3609, 3610, 3611 }) &&
								new DateTime(0) == _karte.DynamicTreatmentStartDate)
								_karte.DynamicTreatmentStartDate = ar.CureDate.Date;
						}

						TreatmentRow tr = new TreatmentRow();
						TreatmentRow trStatus = null;
						// Any DefinitionOrg other than None makes the row isolated.
						tr.IsIsolated = !(tp.DefinitionOrg == ActivityDefinition.None);
						tr.DiseaseUnitIndex = tp.DiseaseUnitIndex;
						// bExtract is applied after the loop through AdjustExtractTooth. Disease
						// codes 442 and 481 and a hemisected tooth prevent it.
						if (GlobalMethod.IsExtract(tp.CodeNumber) &&
							!su.DiseaseUnitList.Contain(442) &&
							!su.DiseaseUnitList.Contain(481) &&
							!su.Teeth.HasHemisection())
							bExtract = true;
						if (GlobalMethod.IsHemisection(tp.CodeNumber))
							bHemisection = true;
						// True once a dialog or a generated text has filled this row's comment. It
						// skips the generic comment prompt further down, but not the 3419/3420
						// date range comment.
						bool bAdded = false;

						// These checks are separate ifs, so when a code matches several of them,
						// the last one that assigns bAdded decides it.
						if (tp.CodeNumber == 706)
							bAdded = ShowJawExamineForm(tr, ar.CureDate);
						if (GlobalMethod.IsRemove(tp.CodeNumber))
						{
							// The dialog starts from a copy of the last site's teeth, or from no
							// teeth when di has no sites.
							ToothCollection tsSource = null;
							if (0 < di.Sites.Count)
								tsSource = new ToothCollection(di.Sites[di.Sites.Count - 1].Teeth);
							else
								tsSource = new ToothCollection();
							int iPreCount = di.Sites.GetDiseaseCodeNumber(MasterBase.Master.DiseaseGroup.GetDiseaseCodeNumbers("不適合"));
							bAdded = ShowTeethCommentForm(iPreCount, tr.Comment.Text, tsSource, tr, false);
						}
						if (GlobalMethod.IsCut(tp.CodeNumber))
						{
							ToothCollection tsSource = null;
							if (0 < di.Sites.Count)
								tsSource = new ToothCollection(di.Sites[di.Sites.Count - 1].Teeth);
							else
								tsSource = new ToothCollection();
							bAdded = ShowTeethCommentForm(0, tr.Comment.Text, tsSource, tr, true);
						}
						if (tp.CodeNumber == 122 || tp.CodeNumber == 123)
						{
							// bAdded becomes true even when no date text is found. A hygienist
							// name in the profile adds a status row that is placed right after tr
							// in the normal branch.
							string str = GlobalMethod.GetDateCommentString(_karte, tp.CodeNumber, ar.CureDate, true, null);
							if ("" != str)
							{
								tr.Comment.Text = str;
								tr.Comment.PrintSummary = true;
							}
							Profile pf = _karte.Profiles.GetProfile(ar.CureDate);
							string strName = pf.GetProfileItemString("Hygienist");
							if (!string.IsNullOrEmpty(strName))
							{
								trStatus = new TreatmentRow();
								trStatus.Comment.Text = "担当歯科衛生士:" + strName;
							}
							bAdded = true;
						}
						if (tp.CodeNumber == 157 || tp.CodeNumber == 158)
						{
							ToothCollection ts = null;
							if (0 < di.Sites.Count)
							{
								// ts stays null when di has no sites. For prefecture 25 it also
								// takes the second site's teeth when there are exactly two sites
								// and the second one has disease 208.
								ts = new ToothCollection(di.Sites[0].Teeth);
								if (Global.PrefecturesID == 25) // 奈良県
									if (2 == di.Sites.Count && di.Sites[1].DiseaseUnitList.Contain(208))
										ts.Merge(di.Sites[1].Teeth);
							}
							// 義歯セットは、装着した義歯が無いと算定しない
							if (tp.CodeNumber != 157 || _karte.NeedDentureSetDate(ar.CureDate.Date, ts))
							{
								string str = GlobalMethod.GetDateCommentString(_karte, tp.CodeNumber, ar.CureDate, 158 == tp.CodeNumber, ts);
								if ("" != str)
								{
									tr.Comment.Text = str;
									tr.Comment.PrintSummary = true;
									bAdded = true;
								}
							}
						}
						if (tp.CodeNumber == 127 || tp.CodeNumber == 3559)
						{
							DateTime dtLast = _karte.Get2MonthGap(ar.CureDate);
							string strComment = "";
							// A previous gap date gives a fixed text. Otherwise a dialog is shown
							// if the last treatment plus two months falls before this date.
							if (dtLast.Ticks > 0)
							{
								strComment = "前回治療終了日 " + Util.DateStringFromObject(dtLast, "D");
							}
							else if (_karte.GetTreatLastDate().AddMonths(2) < ar.CureDate.Date)
								strComment = GlobalMethod.ShowDateCommentForm(_karte, "前回治療終了日 ", "", ar.CureDate, true, true);
							// If code 127 has no earlier record, the text is replaced once the
							// cure date reaches the first of the month after the chart's first
							// date. For example, a first date on the 20th gives a border of the
							// 1st of the next month.
							if (new DateTime(0) == _karte.GetLastTreatmentDate(ar.CureDate, new int[] { 127 }, false))
							{
								DateTime dtBorder = _karte.GetFirstDate();
								dtBorder = new DateTime(dtBorder.Year, dtBorder.Month, 1).AddMonths(1);
								if (dtBorder <= ar.CureDate.Date)
								{
									strComment = "歯管1回目";
								}
							}
							if ("" != strComment)
							{
								tr.Comment.Text = strComment;
								tr.Comment.PrintSummary = true;
								bAdded = true;
							}
						}
						if (GlobalMethod.IsAcuteResponse(tp.CodeNumber))
						{
							string str = "";
							// Exactly one of engine or turbine enabled picks its text. Both or
							// neither opens the selection dialog, and a cancel leaves bAdded
							// unchanged.
							if (Global.Setting.Clinic.Engine && !Global.Setting.Clinic.Turbine)
								str = "エンジン";
							else if (!Global.Setting.Clinic.Engine && Global.Setting.Clinic.Turbine)
								str = "タービン";
							else
							{
								EngineSelectForm esf = new EngineSelectForm();
								if (DialogResult.OK == esf.ShowDialog())
									str = esf.GetEngineString();
							}
							if ("" != str)
							{
								tr.Comment.Text = str;
								tr.Comment.PrintSummary = true;
								bAdded = true;
							}
						}
						if (tp.CodeNumber == 1481)
						{
							TimeRangeForm trf = new TimeRangeForm(ar.CureDate, true, false);
							trf.Text = "摂食機能療法実施時刻入力";
							if (DialogResult.OK == trf.ShowDialog())
							{
								tr.Comment.PrintSummary = true;
								DateRange dr = trf.DateRange;
								tr.Comment.Text = "摂食機能療法 " + Util.EraYearMonthDay(dr.Start) + " ";
								// Minutes are not padded, so 9:05 prints as 9時5分.
								tr.Comment.Text += dr.Start.Hour.ToString() + "時" + dr.Start.Minute + "分～" + dr.End.Hour.ToString() + "時" + dr.End.Minute + "分 ";
								tr.Comment.Text += trf.Comment.Trim();
								bAdded = true;
							}
						}

						// The row is kept only if ShowOActForm returns true; on cancel it is
						// dropped, and trStatus is never added on this path.
						if (tp.CodeNumber == 2001 || tp.CodeNumber == 2004)
						{
							// 委託歯科技工報酬のコードが明示的に指定された場合用
							TreatmentUnit tu = NewTreatmentUnit(tp.CodeNumber, tp.Multiple,
								_karte.Profiles.GetAdditionalType(ar.CureDate), ar.CureDate);
							if (tp.Score == 0)
								tu.Score = 0;
							tr.TreatmentUnitList.Add(tu);
							if (ShowOActForm(tr, ar.Diagnosis.Sites.GetToothCount(),
								ar.Diagnosis.Sites.HasAllJaw(),
								ar.CureDate, tp.CodeNumber, false, false))
							{
								di.TreatmentRow.Add(tr);
								DownArrow();
							}
						}
						else if (tp.CodeNumber == 2011 || tp.CodeNumber == 1800)
						{
							// This path adds no row to di; gas data goes through SetGasData only
							// when gas is allowed and the dialog returns OK.
							if (Global.Setting.Clinic.AllowGas)
							{
								LaughingGas gas = new LaughingGas(MasterBase.Master.LaughingGas);
								gas.OxygenInhalation = tp.CodeNumber == 1800;
								EditLaughingGasForm lgf = new EditLaughingGasForm(gas);
								lgf.DisableMethod();
								if (DialogResult.OK == lgf.ShowDialog())
									SetGasData(gas, ar.CureDate);
							}
						}
						else
						{
							// 通常の処理
							TreatmentUnit tu = NewTreatmentUnit(tp.CodeNumber, tp.Multiple,
								_karte.Profiles.GetAdditionalType(ar.CureDate), ar.CureDate);
							// A zero score on the piece forces zero. Otherwise UnsetActivity
							// copies the piece's score over the one NewTreatmentUnit set.
							if (tp.Score == 0)
								tu.Score = 0;
							else if (ar.UnsetActivity)
								tu.Score = tp.Score;
							// Error messages containing '*' are not copied.
							if (null != tp.ErrorMessage && tp.ErrorMessage.IndexOf('*') < 0)
								tr.ErrorMessage = tp.ErrorMessage;
							tr.TreatmentUnitList.Add(tu);
							TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tp.CodeNumber);
							if (ti != null && ti.ShowToothCavity)
								tr.ExtraTeeth = new ToothCollection(tp.Teeth);
							di.TreatmentRow.Add(tr);
							DownArrow();
							if (trStatus != null)
							{
								di.TreatmentRow.Add(trStatus);
								DownArrow();
							}
						}
						if (!bAdded && Global.Setting.EncourageComment)
							if (null != MasterBase.Master.Comment)
							{
								// When AllowComment refuses, the comment ID is set without a
								// prompt. In the non-pane path, a matching row from trsComment is
								// reused first, and the form is shown only if none matches.
								if (AllowComment(ar.TreatmentList, iIndex, tp))
								{
									CommentItem ci = MasterBase.Master.Comment.GetCommentItem(tp.CommentID);
									string strCommentText = "";
									if (ci != null)
										strCommentText = ci.Text;
									TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tp.CodeNumber);
									if (ti != null)
									{
										if (Global.Setting.CommentPane)
											SetKarteCommentData(tr, KarteTextType.Comment, strCommentText, tp.CommentID,
												ti.CheckOnPrintComment, tp);
										else if (0 < tp.CommentID)
										{
											// インプラント周囲疾患初診等同時算定で
											// インプラントコメントも内科的既往歴もでてきた場合にはひとつに
											bool bSearched = false;
											if (trsComment != null)
											{
												foreach (TreatmentRow trSearch in trsComment)
												{
													if (tr.SameTreatmentUnitList(trSearch))
													{
														tr.Comment = trSearch.Comment;
														bSearched = true;
														break;
													}
												}
											}
											if (!bSearched && !ShowCommentForm(tr, tp.SetName + " のコメント登録", KarteTextType.Comment, strCommentText, tp.CommentID, null, ti.CheckOnPrintComment, true, di.Sites, tp))
												tr.Comment.ID = tp.CommentID;
										}
									}
								}
								else
									tr.Comment.ID = tp.CommentID;

							}

						// In comment-pane mode, every trsComment row that tr contains overwrites
						// its comment, so the last match wins.
						if (Global.Setting.CommentPane && null != trsComment)
							if (!bAdded)
							{
								foreach (TreatmentRow trc in trsComment)
								{
									if (tr.Contain(trc))
										tr.Comment = trc.Comment;
								}
							}
						if (tr.Contain(3419, 3420))
							AddDateRangeComment(tr, ar.CureDate, "", true, false);
					}
					iIndex++;
				}

				// The first pass inserts in list order while the row count grows; the second
				// appends rows whose Tag is still past the end. A row inserted in the first pass
				// had Tag below the count, and the count only grows, so it is not appended again.
				if (null != trsCommentWild)
				{
					foreach (TreatmentRow trc in trsCommentWild)
					{
						int iPlace = (int)trc.Tag;
						if (iPlace < di.TreatmentRow.Count)
							di.TreatmentRow.Insert(iPlace, trc);
					}
					foreach (TreatmentRow trc in trsCommentWild)
					{
						int iPlace = (int)trc.Tag;
						if (iPlace >= di.TreatmentRow.Count)
							di.TreatmentRow.Add(trc);
					}
				}
			}

			if (ar.PSpecialMedicine)
				ShowMedicineForm(MedicineClassify.Perio, ar, di);

			if (bExtract)
			{
				// 抜歯連動
				AdjustExtractTooth(su, null);
			}
			// Each site tooth found in the chart's status with at least one root loses one root,
			// and the site copies the new count. For example, 2 roots becomes 1.
			if (bHemisection)
			{
				foreach (ToothSite ts in su.Teeth)
				{
					ToothSite ts2 = _karte.TeethStatus.Find(ts);
					if (null != ts2 && 0 < ts2.Roots)
					{
						ts2.Roots--;
						ts.Roots = ts2.Roots;
					}
				}
			}
			// Option rows always come last, each followed by a cursor move.
			if (null != trsOption)
			{
				foreach (TreatmentRow trc in trsOption)
				{
					di.TreatmentRow.Add(trc);
					DownArrow();
				}

			}
			if (Global.Setting.EncourageObjective)
				EditObjective();
			SetDirty();
			return true;
		}
		return false;
	}
	/// <summary>
	/// On OK the comment is replaced by the form's comment for dtCure and the chart is marked
	/// dirty; on cancel tr is untouched.
	/// </summary>
	private bool ShowJawExamineForm(TreatmentRow tr, DateTime dtCure)
	{
		JawExamineForm jef = new JawExamineForm(tr.Comment.Text);
		if (DialogResult.OK == jef.ShowDialog())
		{
			tr.Comment = jef.GetKarteComment(dtCure);
			SetDirty();
			return true;
		}
		return false;
	}
	/// <summary>
	/// The first argument is passed to the form unchanged. Unlike ShowJawExamineForm, this does not
	/// mark the chart dirty.
	/// </summary>
	private bool ShowTeethCommentForm(int iCodeNumber, string strCommentText, ToothCollection ts,
		TreatmentRow tr, bool bCut)
	{
		RemoveCommentForm rcf = new RemoveCommentForm(iCodeNumber, bCut);
		rcf.CommentText = strCommentText;
		rcf.SetData(ToothView.InputMode.Normal, ts, null, null, null);
		if (DialogResult.OK == rcf.ShowDialog())
		{
			tr.Comment = rcf.GetKarteComment();
			return true;
		}
		return false;
	}
	/// <summary>
	/// Does nothing unless the master has OAct rows for dt. The dialog is skipped when not forced,
	/// hiding is enabled and the default holds exactly two records. Any chosen set becomes the
	/// saved default. Ignoring the score zeroes the first treatment unit, so tr needs at least one.
	/// </summary>
	private bool ShowOActForm(TreatmentRow tr, int cTooth, bool bAllJaw, DateTime dt, int iCodeNumber, bool bIgnoreScore, bool bForce)
	{
		if (MasterBase.Master.MedicineMaster.GetOActRow(dt).Count > 0)
		{
			MedicineRecordBaseCollection mrbc = null;
			if (!bForce && Global.Setting.HideOActDialog && 2 == Global.Setting.OActDefault.Count)
				mrbc = Global.Setting.OActDefault;
			else
			{
				OActPicker op = new OActPicker(cTooth, bAllJaw, dt, bIgnoreScore);
				op.SelectedMedicineRecords = Global.Setting.OActDefault;
				if (DialogResult.OK == op.ShowDialog())
				{
					mrbc = op.SelectedMedicineRecords;
					bIgnoreScore = op.IgnoreScore;
				}
			}
			if (mrbc != null)
			{
				Global.Setting.OActDefault = mrbc;
				Global.Save();
				if (mrbc != null)
				{
					tr.MedicineType = MedicineType.OAct;
					tr.ExtraData = mrbc;
					if (bIgnoreScore)
						tr.TreatmentUnitList[0].Score = 0;
					return true;
				}
			}
		}
		return false;

	}
	/// <summary>
	/// A null tsExtract means every tooth of su. Each chosen tooth is marked extracted, and its
	/// chart entry is marked too or added as a copy. Every tooth of su leaves
	/// RemainingRootOnDenture, chosen or not.
	/// </summary>
	private void AdjustExtractTooth(SiteUnit su, ToothCollection tsExtract)
	{
		if (su.Teeth.HasActivePrimaryTooth())
			_karte.TeethStatus.AttachPrimaryTooth();

		foreach (ToothSite ts in su.Teeth)
		{
			if (null == tsExtract || null != tsExtract.Find(ts))
			{
				ts.IsExt = true;
				ToothSite ts2 = _karte.TeethStatus.Find(ts); // 残根に対しても
				if (null != ts2)
				{
					ts2.IsMT = true;
					ts2.IsExt = true;
				}
				else
					_karte.TeethStatus.Add(new ToothSite(ts));
			}
			_karte.RemainingRootOnDenture.Remove(ts);
		}
	}
	/// <summary>
	/// Uses di.Sites[0], so di needs a site. In the hygienist house-call path a diagnosis is found
	/// only when no daily unit exists yet for dt; an existing one leaves selectedDiag null and
	/// returns false.
	/// </summary>
	public bool AddSiteUnitOnly(DiagnosisUnit di, DateTime dt)
	{
		FreeTreatmentChoiceForm ftf = new FreeTreatmentChoiceForm(_karte.AllowHygienistHouseCallFee(dt), dt);
		if (DialogResult.OK == ftf.ShowDialog())
		{
			int iCodeNumber = ftf.CodeNumber;
			DiagnosisUnit selectedDiag = null;
			if (GlobalMethod.IsHygienistHouseCallFee(iCodeNumber))
			{
				DailyUnit du = _karte.GetDailyUnit(dt);
				CureUnit cu = null;
				if (null == du)
				{
					du = AddDailyUnit(dt, FeeBehavior.None, iCodeNumber);
					if (null != du && 0 < du.CureUnitList.Count)
					{
						cu = du.CureUnitList[du.CureUnitList.Count - 1];
						if (0 < cu.DiagnosisUnitList.Count)
							selectedDiag = cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1];
					}
				}
				if (selectedDiag != null)
				{
					selectedDiag.Sites.Add(di.Sites[0]);
					selectedDiag.CureID = di.CureID;
					selectedDiag.ActivityName = di.ActivityName;
				}
			}
			else
			{
				selectedDiag = EnsureDiagnosisUnit(dt, FeeBehavior.Ask);
				if (selectedDiag != null)
				{
					selectedDiag.Sites.Add(di.Sites[0]);
					selectedDiag.CureID = di.CureID;
					selectedDiag.ActivityName = di.ActivityName;

					// In direct mode the site is attached without a treatment row.
					if (!_bInDirectMode)
					{
						TreatmentRow tr = new TreatmentRow();
						TreatmentUnit tu = NewTreatmentUnit(ftf.CodeNumber, 1, AdditionalType.None, dt);
						tr.TreatmentUnitList.Add(tu);
						selectedDiag.TreatmentRow.Add(tr);
					}
				}
			}
			if (selectedDiag != null)
			{
				SetCurrentColumn(SmartPaneColumnTypes.Treatment);
				DownArrow();
				this.Focus();
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// The selector gets the chart only for Internal. For Internal, medicine info starts checked
	/// when the current row has no date, and older info is preset from an age of 75 or over or the
	/// insurance number.
	/// </summary>
	private void ShowMedicineForm(MedicineClassify mc, ActivityResult ar, DiagnosisUnit di)
	{
		DateTime dt = _karte.GetDate(_iRowCur);
		MedicineSelector ms = new MedicineSelector(mc, false, false, dt,
			MedicineClassify.Internal == mc ? _karte : null);
		if (MedicineClassify.Internal == mc)
		{
			ms.MedicineInfo = dt.Ticks == 0;
			Profile pf = _karte.Profiles.GetProfile(ar.CureDate);
			string strInsuranceNumber = pf.GetProfileItemString("InsuranceNumber");
			if (pf.GetAge(ar.CureDate) >= 75 || GlobalMethod.IsOldManInsurance(strInsuranceNumber))
				ms.OlderMedicineInfo = true;
		}
		if (DialogResult.OK == ms.ShowDialog())
		{
			MedicineRecordBaseCollection mrbc = ms.GetCheckedItems();
			if (0 < mrbc.Count)
			{
				DateTime dtCursor = GetDate();
				DiagnosisUnit diBorder = null;
				// diBorder is passed only when the cursor date lies after the cure date and di is
				// known.
				if (dtCursor > ar.CureDate && di != null)
					diBorder = di;
				SetMedicineData(mrbc, mc, false, ar.CureDate, false, diBorder);
				AddMedicineInfo(ms.MedicineInfo, ms.OlderMedicineInfo, ar.CureDate);
			}
		}
	}
	/// <summary>
	/// Inserts at the current row one isolated dose row with code 222 and, for older patients, code
	/// 254 without an additional type.
	/// </summary>
	private void AddMedicineInfo(bool bMedicineInfo, bool bOld, DateTime dt)
	{
		if (bMedicineInfo)
		{
			TreatmentRow tr = new TreatmentRow();
			TreatmentUnit tu = NewTreatmentUnit(222, 1, _karte.Profiles.GetAdditionalType(dt), dt);
			tr.TreatmentUnitList.Add(tu);
			tr.IsIsolated = true;
			tr.MedicineType = MedicineType.Dose;
			if (bOld)
			{
				tu = NewTreatmentUnit(254, 1, AdditionalType.None, dt);
				tr.TreatmentUnitList.Add(tu);
			}
			_karte.InsertTreatmentRow(_iRowCur, tr);
			DownArrow();
		}
	}


	#endregion
	#region privateメソッド2

	/// <summary>
	/// Returns true only when pending scores existed and were cleared along with their tooltips.
	/// </summary>
	private bool ClearEntryStuff()
	{
		if (0 < _alScore.Count)
		{
			_alScore.Clear();
			ClearScoreToolTip();
			SetToolTip("");
			return true;
		}
		return false;
	}
	#endregion
}

}
