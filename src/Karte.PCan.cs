/*
 * Works out which periodontal procedures a patient record allows on a given treatment date, and
 * related history and tooth sets, by replaying the record's periodontal activity. GetPAbilitSeries
 * is the shared base: it walks the daily rows up to the date and groups activity into series,
 * oldest first. Each series opens at an examination or SPT row, and later activity rows are
 * appended to the open series. EnsurePProgress and most lookups scan those series newest first and
 * compare tooth sets from the last series with the record's treatable teeth to pick OK, No or Done
 * states. GenerateKarte builds a separate record holding copies of one activity's units.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 病歴
	/// </summary>
	public partial class Karte
	{
		#region P可否可否可予算
		/// <summary>
		/// P診療可否可予算値
		/// </summary>
		/// <param name="dtCure">診療行為日付</param>
		/// <returns></returns>
		public PTreatmentProgress EnsurePProgress(DateTime dtCure)
		{
			// Starts from a cleared result. With no treatable teeth only Disabled is set, and with
			// no series it is returned as soon as IsHouseCall has been set.
			PTreatmentProgress ptpOut = new PTreatmentProgress();
			ptpOut.Clear();

			ToothCollection tnAll = this.GetPTeeth();
			ToothCollection tnSRP = this.GetSRPTeeth(dtCure);

			// The house-call flag needs both the profile value in force on dtCure and the
			// hygienist house-call fee check to pass.
			ptpOut.IsHouseCall = Util.IsHouseCall(this.Profiles.GetProfileItemValue("HouseCall", dtCure)) && this.AllowHygienistHouseCallFee(dtCure);

			//１．P診断
			if (tnAll.Count > 0)
			{
				ToothCollection tnLast = new ToothCollection();
				// bAll is false, so consultancy-fee rows are not appended to a series. The
				// collection is ordered oldest first, so the loops below that count down visit the
				// newest series first.
				CureUnitCollection cue = this.GetPAbilitSeries(dtCure, false);
				if (cue.Count == 0)
				{
					return ptpOut;
				}
				ptpOut.IsEmpty = false;
				ActivityAssumption aaLast = ActivityAssumption.None;
				ActivityAssumption aaLastD = ActivityAssumption.None;
				DateTime dtExamineLast = new DateTime();
				DateTime dtDentaltechnicallyDate;
				//最終P診療班を検索
				for (int i = cue.Count - 1; i >= 0; i--)
				{
					// Within a series the diagnosis units are also visited last first. tnLast,
					// aaLastD and dtExamineLast gather every procedure unit of the series that is
					// neither an examination nor a fee.
					CureUnit cu = cue[i];
					ActivityAssumption aa = ActivityAssumption.None;
					for (int j = cu.DiagnosisUnitList.Count - 1; j >= 0; j--)
					{
						DiagnosisUnit di = cu.DiagnosisUnitList[j];
						if (di.Sites.Count > 0)
						{
							foreach (TreatmentRow tr in di.TreatmentRow)
							{
								if (tr.IsCancellation)
								{
									continue;
								}
								else if ((aa = GlobalMethod.GetPTreatmentMethod(di)) != ActivityAssumption.None)   //P診療活動行為
								{
									// aaLast is fixed by the first P activity met, which is the
									// newest one in the record up to dtCure.
									if (aaLast == ActivityAssumption.None)    //最後のP診療活動
									{
										aaLast = aa;

										// A consultancy-fee unit that also holds an examination
										// row counts as an examination for the decisions below.
										if (aaLast == ActivityAssumption.PConsultancyFee)
										{
											foreach (TreatmentRow dtrow in di.TreatmentRow)
											{
												if (GlobalMethod.IsPExamine(dtrow))
												{
													aaLast = ActivityAssumption.PExamine;
													break;
												}
											}
										}

									}
									//列記としない活動
									switch (aa)
									{
										case ActivityAssumption.PExamine:			//P基本検査
										case ActivityAssumption.PConsultancyFee:	//P文書代
											break;
										default:
											//最終P診療班に属する
											tnLast.Merge(di.Sites[0].Teeth);
											// Because units are visited backwards, aaLastD ends as
											// the activity of the earliest procedure unit in the
											// series. dtExamineLast keeps the latest date among
											// them.
											aaLastD = aa;
											if (dtExamineLast.Date < di.CureDate.Date)
											{
												dtExamineLast = di.CureDate;
											}
											break;
									}
								}
							}
						}
					}

					// Stops at the newest series that holds at least one procedure other than
					// examination or fee. If no series has one, all are scanned and aaLastD stays
					// None.
					if (aaLastD != ActivityAssumption.None)
					{
						break;
					}
				}

				// Teeth of the last series that TeethStatus marks as missing (IsMT) are dropped. A
				// tooth not found in TeethStatus is kept.
				ToothCollection tnTartar = new ToothCollection();
				foreach (ToothSite ts in tnLast)
				{
					ToothSite tsTemp = this.TeethStatus.Find(ts);
					if (tsTemp == null || !tsTemp.IsMT)
					{
						tnTartar.Add(ts);
					}
				}

				//複雑状態
				bool bShowComplicatedState = this.ContainComplexExamine(dtCure);

				// A first-time record whose returned date is non-zero and at least seven months
				// old returns early with only Examine and FirstTime set. For example, a date on
				// the 10th passes on the 10th of the seventh month after it.
				bool bFirstTime = this.IsFirstTime(dtCure, out dtDentaltechnicallyDate);
				if (bFirstTime && dtDentaltechnicallyDate.Ticks > 0 && dtDentaltechnicallyDate.AddMonths(7).Date <= dtCure.Date)
				{
					ptpOut.Examine = PTreatmentState.OK;
					ptpOut.FirstTime = true;
					return ptpOut;
				}

				//プロービング回数
				int nCnt = GetPExamineCount(dtCure);
				// Provisional count. It is overwritten at the end once the PStage offset has been
				// added.
				ptpOut.ExamineCount = nCnt;

				//SPT回数
				ptpOut.SPTCount = GetSPTCount(dtCure);
				// BasicTreatment is OK only when the lookup for this code in the cure's year and
				// month gives a zero-tick date.
				DateTime dtJBasic = GetCureDate(dtCure.Year, dtCure.Month,
												new int[] { 
													1076, //Ｐ（初診料）７
												});
				//初診料
				ptpOut.BasicTreatment = ((dtJBasic.Ticks == 0) ? PTreatmentState.OK : PTreatmentState.No);

				// Used only in the SPT branch below.
				PTreatmentState bSPTServiced = (this.CanTakeSPT(dtCure)) ? PTreatmentState.OK : PTreatmentState.No;

				// When SPT has been counted, the state is chosen from aaLast alone. Any aaLast
				// value not listed leaves the cleared states unchanged.
				if (ptpOut.SPTCount > 0)
				{
					ActivityAssumption aaSPT = aaLast;
					switch (aaSPT)
					{
						case ActivityAssumption.SPT:
							ptpOut.Examine = PTreatmentState.OK;
							ptpOut.SPT = bSPTServiced;
							break;
						case ActivityAssumption.PExamine:
						case ActivityAssumption.SPTExamine:
							ptpOut.SPT = bSPTServiced;
							ptpOut.SurgicalOperation = PTreatmentState.OK;
							break;
						case ActivityAssumption.SPTSurgicalOperation:
							// Surgery is offered only when the remaining teeth of the last series
							// differ from the SRP/PCur teeth set.
							if (!tnTartar.Equal(tnSRP))
							{
								ptpOut.SurgicalOperation = PTreatmentState.OK;
							}
							ptpOut.PartialExamine = PTreatmentState.OK;
							ptpOut.Examine2 = PTreatmentState.OK;
							break;
					}
				}
				else
				{
					// Without SPT, SPT becomes OK once the probing count reaches 3. A count of 2
					// gives No and a count of 3 gives OK.
					ptpOut.SPT = ((nCnt < 3) ? PTreatmentState.No : PTreatmentState.OK);

					// This flag switches the surgery and re-SRP outcomes in the ReSRP/RePCur and
					// surgical-operation cases.
					bool bKeitai005Flag = (Global.PrefecturesID == 4);

					//P診療可否可予算
					switch (aaLast)
					{
						case ActivityAssumption.PExamine:			//P基本検査
							{
								ptpOut.Examine = PTreatmentState.Done;
								// After an examination, the next steps depend on the procedure
								// recorded in the last series, which is aaLastD.
								switch (aaLastD)					//最後の実施２からチェックする
								{
									case ActivityAssumption.Scaling:	//Scaling：（スケーリング）
										ptpOut.Scaling = PTreatmentState.Done;
										ptpOut.ReScaling = PTreatmentState.OK;
										ptpOut.SRP = PTreatmentState.OK;
										ptpOut.PCur = PTreatmentState.OK;
										break;
									case ActivityAssumption.SRP:	//SRP：新規SRP
									case ActivityAssumption.PCur:	//PCur：Ｐｃｕｒ
									case ActivityAssumption.ReSRP:	//ReSRP：再ＳＲＰ
									case ActivityAssumption.RePCur:	//RePCur：再Ｐｃｕｒ
										if (bShowComplicatedState)
										{
											ptpOut.SurgicalOperation = PTreatmentState.OK;
										}
										ptpOut.SpecailMedicine = PTreatmentState.OK;
										ptpOut.ReSRP = PTreatmentState.OK;
										ptpOut.RePCur = PTreatmentState.OK;
										break;
									case ActivityAssumption.ReScaling:  //ReScaling：（再スケーリング）
										ptpOut.ConsultancyFee = PTreatmentState.OK;
										ptpOut.SRP = PTreatmentState.OK;
										ptpOut.PCur = PTreatmentState.OK;
										if (bShowComplicatedState)
										{
											ptpOut.SurgicalOperation = PTreatmentState.OK;
										}
										ptpOut.SpecailMedicine = PTreatmentState.OK;
										ptpOut.ReSRP = PTreatmentState.OK;
										ptpOut.RePCur = PTreatmentState.OK;
										break;
									case ActivityAssumption.PSurgicalOperation:	//外科処置
									case ActivityAssumption.PSpecailMedicine:	//特別指導管理
										if (bShowComplicatedState)
										{
											ptpOut.SurgicalOperation = PTreatmentState.OK;
										}
										ptpOut.SpecailMedicine = PTreatmentState.OK;
										ptpOut.ReSRP = PTreatmentState.OK;
										ptpOut.RePCur = PTreatmentState.OK;
										ptpOut.ReScaling = PTreatmentState.OK;
										break;
									default:
										ptpOut.Scaling = PTreatmentState.OK;
										break;
								}
								break;
							}
						case ActivityAssumption.Scaling:			//Scaling：（スケーリング）
							// Equal to tnAll means the last series covered every treatable tooth
							// that is still present. Examination is then OK only if the latest
							// procedure was on an earlier day: with a procedure yesterday it is
							// OK, and with one today Examine keeps its cleared value.
							if (tnTartar.Equal(tnAll))	//【OK：同一歯】
							{
								if (dtExamineLast.Date <= dtCure.AddDays(-1).Date)
								{
									ptpOut.Examine = PTreatmentState.OK; //(3-1)
								}
							}
							else
							{
								//【NG：違う歯】
								ptpOut.Examine = PTreatmentState.Done;
								ptpOut.Scaling = PTreatmentState.OK;         //(3-2)
							}
							break;
						case ActivityAssumption.ReScaling:  //ReScaling：（再スケーリング）
							if (tnTartar.Equal(tnAll))	//【OK：同一歯】
							{
								ptpOut.Examine = PTreatmentState.OK;
								ptpOut.ReScaling = PTreatmentState.Done;
							}
							else
							{
								// Series dates never exceed dtCure, so this is OK for any earlier
								// day and Done only when the latest procedure was on dtCure
								// itself.
								ptpOut.Examine = (dtExamineLast.Date != dtCure.Date) ? PTreatmentState.OK : PTreatmentState.Done;
								ptpOut.ReScaling = PTreatmentState.OK;
								ptpOut.ReSRP = PTreatmentState.OK;
								ptpOut.RePCur = PTreatmentState.OK;
							}
							ptpOut.Scaling = PTreatmentState.Done;
							break;
						case ActivityAssumption.SRP:				//SRP：新規SRP
						case ActivityAssumption.PCur:				//PCur：Ｐｃｕｒ
							ptpOut.ReScaling = PTreatmentState.OK;
							ptpOut.Scaling = PTreatmentState.Done;
							// Full coverage marks SRP, PCur and rescaling Done. Partial coverage
							// leaves SRP and PCur open for the remaining teeth.
							if (tnTartar.Equal(tnAll))
							{
								if (dtExamineLast.Date <= dtCure.AddDays(-1).Date)
								{
									ptpOut.Examine = PTreatmentState.OK;
								}
								ptpOut.SRP = PTreatmentState.Done;
								ptpOut.PCur = PTreatmentState.Done;
								ptpOut.ReScaling = PTreatmentState.Done;
							}
							else
							{
								ptpOut.Examine = (dtExamineLast.Date != dtCure.Date) ? PTreatmentState.OK : PTreatmentState.Done;
								ptpOut.SRP = PTreatmentState.OK;
								ptpOut.PCur = PTreatmentState.OK;
							}
							break;
						case ActivityAssumption.ReSRP:				//ReSRP：再ＳＲＰ
						case ActivityAssumption.RePCur:				//RePCur：再Ｐｃｕｒ
							ptpOut.Scaling = PTreatmentState.Done;
							ptpOut.SRP = PTreatmentState.Done;
							ptpOut.PCur = PTreatmentState.Done;
							if (tnTartar.Equal(tnAll))
							{
								if (dtExamineLast.Date <= dtCure.AddDays(-1).Date)
								{
									ptpOut.Examine = PTreatmentState.OK;
								}
								ptpOut.ReSRP = PTreatmentState.Done;
								ptpOut.RePCur = PTreatmentState.Done;
								ptpOut.SurgicalOperation = PTreatmentState.No;
							}
							else
							{
								ptpOut.Examine = (dtExamineLast.Date != dtCure.Date) ? PTreatmentState.OK : PTreatmentState.Done;
								ptpOut.ReSRP = PTreatmentState.OK;
								ptpOut.RePCur = PTreatmentState.OK;
								// With partial coverage, surgery is offered only when the
								// prefecture flag is set. With full coverage it is always No.
								ptpOut.SurgicalOperation = (bKeitai005Flag) ? PTreatmentState.OK : PTreatmentState.No;
							}
							break;
						case ActivityAssumption.PSurgicalOperation:	//外科処置
							ptpOut.Scaling = PTreatmentState.Done;
							ptpOut.SRP = PTreatmentState.Done;
							ptpOut.PCur = PTreatmentState.Done;

							// The flag first opens re-SRP and re-PCur, then closes them again
							// below if the last series matches the SRP teeth.
							if (bKeitai005Flag)
							{
								ptpOut.RePCur = PTreatmentState.OK;
								ptpOut.ReSRP = PTreatmentState.OK;
							}
							else
							{
								ptpOut.RePCur = PTreatmentState.Done;
								ptpOut.ReSRP = PTreatmentState.Done;
							}

							// This case compares against the SRP/PCur teeth rather than tnAll.
							if (tnTartar.Equal(tnSRP))
							{
								if (dtExamineLast.Date <= dtCure.AddDays(-1).Date)
								{
									ptpOut.Examine = PTreatmentState.OK;
								}
								if (bKeitai005Flag)
								{
									ptpOut.RePCur = PTreatmentState.Done;
									ptpOut.ReSRP = PTreatmentState.Done;
								}
							}
							else
							{
								ptpOut.Examine = (dtExamineLast.Date != dtCure.Date) ? PTreatmentState.OK : PTreatmentState.Done;
								ptpOut.SurgicalOperation = PTreatmentState.OK;
							}

							ptpOut.PartialExamine = PTreatmentState.OK;
							break;
						case ActivityAssumption.PSpecailMedicine:	//特別指導管理
							// Unlike the other cases, a procedure on dtCure itself sets Examine to
							// No rather than Done or unchanged.
							ptpOut.Examine = ((dtExamineLast.Date <= dtCure.AddDays(-1).Date) ? PTreatmentState.OK : PTreatmentState.No);
							ptpOut.Scaling = PTreatmentState.Done;
							ptpOut.SRP = PTreatmentState.Done;
							ptpOut.PCur = PTreatmentState.Done;
							ptpOut.ReSRP = PTreatmentState.OK;
							ptpOut.RePCur = PTreatmentState.OK;
							ptpOut.ReScaling = PTreatmentState.OK;
							int nSpecialCount;
							int nSpecialStage;
							// The count and stage outputs are not used here. The tooth selector
							// opens only when the call returns true and a first special-medicine
							// date exists.
							if (this.GetPSpecialMedicineCount(dtCure, out nSpecialCount, out nSpecialStage))
							{
								DateTime dtFirstSpecial = this.GetFirstPSpecialMedicineDate(dtCure);
								if (dtFirstSpecial.Ticks > 0)
								{
									ptpOut.ShowToothSelector = true;
									ptpOut.SpecailMedicine = PTreatmentState.OK;
								}
							}
							break;
						default:
							ptpOut.Examine = PTreatmentState.OK;
							break;
					}
				}

				// Earlier stages add to the count. For example, nCnt 1 with PStage 3 gives 3,
				// which reaches the default case below. The Scaling Done set here overrides any
				// state chosen above.
				if (this.PStage > 1)
				{
					nCnt = nCnt + this.PStage - 1;
					ptpOut.Scaling = PTreatmentState.Done;
					//Ｍｏｔｉｖａｔｉｏｎ・ＳＲＰ・cur・spt
					if (aaLastD == ActivityAssumption.None)
					{
						// This applies only when no series holds a procedure beyond examination or
						// fee.
						switch (nCnt)
						{
							case 0:
							case 1:
								break;
							case 2://SRP・cur
								ptpOut.ReScaling = PTreatmentState.OK;
								ptpOut.SRP = PTreatmentState.OK;
								ptpOut.PCur = PTreatmentState.OK;
								break;
							default://SPT・再SRP・再cur
								if (bShowComplicatedState)
								{
									ptpOut.SurgicalOperation = PTreatmentState.OK;
								}
								ptpOut.SpecailMedicine = PTreatmentState.OK;
								ptpOut.ReSRP = PTreatmentState.OK;
								ptpOut.RePCur = PTreatmentState.OK;
								break;
						}
					}
				}

				// The stored count includes the PStage offset.
				ptpOut.ExamineCount = nCnt;
				ptpOut.ConsultancyFee = PTreatmentState.OK;

				if (Global.Setting.Clinic.RejectSRP)
				{
					DateTime dtStartDate = GetStartDate();
					// Blocks SRP, PCur and special medicine once the start date plus the
					// configured months lies before dtCure. With a setting of 6, a date exactly
					// six months on is still allowed.
					if (dtStartDate.AddMonths(Global.Setting.Clinic.RejectSRPAfter) < dtCure.Date)
					{
						ptpOut.SRP = PTreatmentState.No;
						ptpOut.PCur = PTreatmentState.No;
						ptpOut.SpecailMedicine = PTreatmentState.No;
					}
				}

				// Any first-time record that did not return early still ends with Examine OK and
				// FirstTime set, whatever the branches chose.
				if (bFirstTime)
				{
					ptpOut.Examine = PTreatmentState.OK;
					ptpOut.FirstTime = true;
				}
			}
			else
			{
				ptpOut.Disabled = true;
			}
			return ptpOut;
		}
		#endregion

		#region 診療履歴
		/// <summary>
		/// P治療履歴
		/// </summary>
		/// <param name="dtCure"></param>
		/// <returns></returns>
		public PTreatmentHistory GetPTreatmentHistory(DateTime dtCure)
		{
			// dtFirst stays at zero ticks until the first SPT. Series are scanned oldest first, so
			// examinations are recorded until then, and later only if dated before that SPT.
			DateTime dtFirst = new DateTime();
			PTreatmentHistory pth = new PTreatmentHistory();
			pth.SpecailMedicineStage = new System.Collections.ArrayList();
			pth.ExamineDateList = new System.Collections.ArrayList();
			pth.SPTDateList = new System.Collections.ArrayList();
			CureUnitCollection cue = GetPAbilitSeries(dtCure, false);
			foreach (CureUnit cunit in cue)
			{
				foreach (DiagnosisUnit di in cunit.DiagnosisUnitList)
				{
					if (di.Sites.Count <= 0)
					{
						continue;
					}
					foreach (TreatmentRow tr in di.TreatmentRow)
					{
						if (tr.IsCancellation)
						{
							continue;
						}
						// Unlike EnsurePProgress, the activity here is resolved for each row
						// together with its unit.
						switch (GlobalMethod.GetPTreatmentMethod(tr, di))
						{
							case ActivityAssumption.PExamine:
								if (dtFirst.Ticks == 0 || di.CureDate.Date < dtFirst)
								{
									pth.ExamineDateList.Add(di.CureDate);
								}
								break;
							case ActivityAssumption.Scaling:
								pth.Scaling = PTreatmentState.Done;
								break;
							case ActivityAssumption.SRP:
								pth.SRP = PTreatmentState.Done;
								break;
							case ActivityAssumption.PCur:
								pth.PCur = PTreatmentState.Done;
								break;
							case ActivityAssumption.ReScaling:
								pth.ReScaling = PTreatmentState.Done;
								break;
							case ActivityAssumption.ReSRP:
								pth.ReSRP = PTreatmentState.Done;
								break;
							case ActivityAssumption.RePCur:
								pth.RePCur = PTreatmentState.Done;
								break;
							case ActivityAssumption.PSpecailMedicine:
								// Records how many examinations had been listed when special
								// medicine appeared, with each count stored once.
								if (!pth.SpecailMedicineStage.Contains(pth.ExamineDateList.Count))
								{
									pth.SpecailMedicineStage.Add(pth.ExamineDateList.Count);
								}
								break;
							case ActivityAssumption.PSurgicalOperation:
								// Holds the examination count at the last surgical operation seen.
								// Later ones overwrite earlier ones.
								pth.SurgicalOperation = pth.ExamineDateList.Count;
								break;
							case ActivityAssumption.SPT:
								pth.SPTDateList.Add(di.CureDate);
								if (dtFirst.Ticks == 0)
								{
									dtFirst = di.CureDate.Date;
								}
								break;
						}
					}
				}
			}
			// Inserts PStage-1 zero-tick dates at the front, so PStage 3 adds two. Counts already
			// stored in SpecailMedicineStage and SurgicalOperation are not shifted.
			if (this.PStage > 1)
			{
				pth.Scaling = PTreatmentState.Done;
				for (int i = 0; i < this.PStage - 1; i++)
				{
					pth.ExamineDateList.Insert(0, new DateTime());
				}
			}
			return pth;
		}
		#endregion

		#region P可予算値

		#region P病名コード
		/// <summary>
		/// P病名コード
		/// </summary>
		/// <param name="dtCure"></param>
		/// <returns></returns>
		public int GetPDiseaseCodeNumber(DateTime dtCure)
		{
			// bAll is true, so consultancy-fee units take part. Scans newest first and returns the
			// code from the first P unit whose first site has exactly one disease. Units with none
			// or several are passed over, and 0 is returned when no unit qualifies.
			CureUnitCollection cue = this.GetPAbilitSeries(dtCure, true);
			for (int i = cue.Count - 1; i >= 0; i--)
			{
				CureUnit cu = cue[i];
				for (int j = cu.DiagnosisUnitList.Count - 1; j >= 0; j--)
				{
					DiagnosisUnit di = cu.DiagnosisUnitList[j];
					if (di.Sites.Count > 0)
					{
						foreach (TreatmentRow tr in di.TreatmentRow)
						{
							if (!tr.IsCancellation)
							{
								if (GlobalMethod.GetPTreatmentMethod(tr, di) != ActivityAssumption.None)
								{
									if (di.Sites[0].DiseaseUnitList.Count == 1)
									{
										return di.Sites[0].DiseaseUnitList[0].CodeNumber;
									}
								}
							}
						}
					}
				}
			}
			return 0;
		}
		#endregion

		#region EXTRA代の病名
		/// <summary>
		/// EXTRA病名
		/// </summary>
		/// <param name="dtCure"></param>
		/// <returns></returns>
		public SiteUnit GetPSpecialMedicineSiteUnit(DateTime dtCure, out DiagnosisUnit diOut)
		{
			// Returns a SiteUnit built from the first site of the newest unit with a non-cancelled
			// special-medicine row, with that unit in diOut. When there is none, both are null.
			CureUnitCollection cue = this.GetPAbilitSeries(dtCure, true);
			diOut = null;
			for (int i = cue.Count - 1; i >= 0; i--)
			{
				CureUnit cu = cue[i];
				for (int j = cu.DiagnosisUnitList.Count - 1; j >= 0; j--)
				{
					DiagnosisUnit di = cu.DiagnosisUnitList[j];
					if (di.Sites.Count > 0)
					{
						foreach (TreatmentRow tr in di.TreatmentRow)
						{
							if (!tr.IsCancellation)
							{
								if (GlobalMethod.IsPSpecialMedicine(tr) && di.Sites.Count > 0)
								{
									diOut = di;
									//Extra代でプログラムが出来た病名を取る
									return new SiteUnit(di.Sites[0]);
								}
							}
						}
					}
				}
			}
			return null;
		}
		#endregion

		#region P最拡散
		/// <summary>
		/// Pの最終アクション
		/// </summary>
		/// <param name="dtCure"></param>
		/// <returns></returns>
		public ToothCollection GetLastPActivityTeeth(DateTime dtCure)
		{
			// Collects teeth of procedure units in the newest series, scanning backwards until an
			// examination or fee unit is reached.
			ToothCollection tsOut = new ToothCollection();
			CureUnitCollection cue = GetPAbilitSeries(dtCure, false);

			for (int i = cue.Count - 1; i >= 0; i--)
			{
				CureUnit cu = cue[i];
				for (int j = cu.DiagnosisUnitList.Count - 1; j >= 0; j--)
				{
					DiagnosisUnit di = cu.DiagnosisUnitList[j];
					if (di.Sites.Count > 0)
					{
						switch (GlobalMethod.GetPTreatmentMethod(di))					//その処置がP処の場合
						{
							case ActivityAssumption.None:								//P診療活動行為:空白
								break;
							case ActivityAssumption.PExamine:		//P基本検査
							case ActivityAssumption.PConsultancyFee:	//P文書代
								// Reaching an examination or fee unit returns what has been
								// gathered so far, possibly nothing, without looking at older
								// series.
								return tsOut;
							default:									//P診療活動行為=基本検査＋文書代＋空白以外
								//最終P班に属する
								tsOut.Merge(di.Sites[0].Teeth);
								break;
						}
					}
				}

				// A series that yields teeth without reaching an examination or fee unit ends the
				// search. An empty series moves the search on to the previous one.
				if (tsOut.Count > 0)
				{
					return tsOut;
				}
			}
			return tsOut;
		}
		#endregion

		#region P最終ｓｒｐ歯リスト
		/// <summary>
		/// 最終Ｐ用歯(ＳＲＰ)
		/// </summary>
		/// <param name="dtCure">基準日付</param>
		/// <returns></returns>
		public ToothCollection GetSRPTeeth(DateTime dtCure)
		{
			// Returns the union of teeth treated by SRP or PCur across all series up to dtCure,
			// not only the last series.
			return GetPTeeth(dtCure, new ActivityAssumption[] { ActivityAssumption.PCur, ActivityAssumption.SRP });

		}
		/// <summary>
		/// 最終Ｐ用歯(特別指導管理)
		/// </summary>
		/// <param name="dtCure">基準日付</param>
		/// <returns></returns>
		public ToothCollection GetSpecailMedicineTeeth(DateTime dtCure)
		{
			return GetPTeeth(dtCure, new ActivityAssumption[] { ActivityAssumption.PSpecailMedicine });
		}
		/// <summary>
		/// Linear membership test over the given activity list.
		/// </summary>
		private bool HasActivityAssumption(ActivityAssumption aa, ActivityAssumption[] aas)
		{
			foreach (ActivityAssumption aaTemp in aas)
			{
				if (aa == aaTemp)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Each non-cancelled row whose resolved activity is in aas merges the first site's teeth,
		/// across every series.
		/// </summary>
		private ToothCollection GetPTeeth(DateTime dtCure, ActivityAssumption[] aas)
		{
			ToothCollection ts = new ToothCollection();
			CureUnitCollection cue = GetPAbilitSeries(dtCure, false);
			for (int i = cue.Count - 1; i >= 0; i--)
			{
				CureUnit cu = cue[i];
				for (int j = cu.DiagnosisUnitList.Count - 1; j >= 0; j--)
				{
					DiagnosisUnit di = cu.DiagnosisUnitList[j];
					if (di.Sites.Count > 0)
					{
						foreach (TreatmentRow tr in di.TreatmentRow)
						{
							if (tr.IsCancellation)
							{
								continue;
							}

							ActivityAssumption aa = GlobalMethod.GetPTreatmentMethod(tr, di);
							switch (aa)			//その処置がＰ処の場合
							{
								case ActivityAssumption.None:			//Ｐ診療活動：空白	
									break;
								default:
									if (HasActivityAssumption(aa, aas))
									{
										ts.Merge(di.Sites[0].Teeth);
									}
									break;
							}
						}
					}
				}
			}
			return ts;
		}
		#endregion

		#region P診療系統取得
		/// <summary>
		/// P行為取得
		/// </summary>
		/// <param name="dtCure">処置または問診日付</param>
		/// <param name="bAll">最終Pに属するActivity行為</param>
		/// <returns></returns>
		public CureUnitCollection GetPAbilitSeries(DateTime dtCure, bool bAll)
		{
			// cueNew is the series currently open. It is only added to the output when the next
			// series opens or after the loop.
			CureUnitCollection cueOut = new CureUnitCollection();
			CureUnit cueNew = null;
			//最初の行為さがす
			int nStart = GetFirstDailyUnitIndex(dtCure);
			// The starting index comes from GetFirstDailyUnitIndex. Rows dated after dtCure are
			// skipped rather than ending the loop.
			for (int i = nStart; i < this.Rows.Count; i++)
			{
				DailyUnit du = this.Rows[i];
				if (du.CureDate.Date <= dtCure.Date)
				{
					foreach (CureUnit cu in du.CureUnitList)
					{
						foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
						{
							bool bCancella = false;
							foreach (TreatmentRow tr in di.TreatmentRow)
							{
								if (tr.IsCancellation)
								{
									continue;
								}
								if (di.Sites.Count > 0 && !bCancella)
								{
									// An examination or SPT row closes the open series and starts
									// a new one whose first unit is a copy of this unit, dated
									// with the day's date.
									if (GlobalMethod.IsPExamine(tr) || GlobalMethod.IsSPT(tr))
									{
										if (cueNew != null)
										{
											cueOut.Add(cueNew);
										}
										cueNew = new CureUnit();
										DiagnosisUnit dnNew = new DiagnosisUnit(di);
										dnNew.CureDate = du.CureDate;
										cueNew.DiagnosisUnitList.Add(dnNew);
										bCancella = true;
									}
									else if (GlobalMethod.IsPActivityTreatment(tr, di))	//P診療活動行為の場合
									{
										if (bAll || !GlobalMethod.IsConsultancyFee(tr))
										{
											if (cueNew != null)
											{
												DiagnosisUnit dnNew = new DiagnosisUnit(di);
												dnNew.CureDate = du.CureDate;
												cueNew.DiagnosisUnitList.Add(dnNew);
												bCancella = true;
											}
										}
									}
								}

								// bCancella ends the row loop after the first qualifying row, so
								// each diagnosis unit is copied at most once.
								if (bCancella)
								{
									break;
								}
							}
						}
					}
				}
			}
			if (cueNew != null)
			{
				cueOut.Add(cueNew);
			}
			return cueOut;
		}
		/// <summary>
		/// P行為取得
		/// </summary>
		/// <returns>P</returns>
		public bool ContainPAbilitSeries()
		{

			// Looks at every row regardless of date and returns true on the first non-cancelled
			// row with any P activity.
			foreach (DailyUnit du in this.Rows)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						foreach (TreatmentRow tr in di.TreatmentRow)
						{
							if (tr.IsCancellation)
							{
								continue;
							}
							if (GlobalMethod.GetPTreatmentMethod(tr, di) != ActivityAssumption.None)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		#endregion

		#region P診療歯系取得
		/// <summary>
		/// 基準日付で除外歯を取って出す
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public ToothCollection GetPExceptionTeeth(DateTime dt)
		{
			// Starts from the excluded teeth and adds teeth marked missing. A missing tooth that
			// is also extracted is added only if some non-cancelled extraction row exists on or
			// before dt, whichever tooth that row concerns.
			ToothCollection tsOut = new ToothCollection(ExceptionTeeth);

			foreach (ToothSite ts in this.TeethStatus)
			{
				if (ts.IsMT)
				{
					bool brejist = true;
					//抜歯の場合
					if (ts.IsExt)
					{
						brejist = false;
						foreach (DailyUnit du in Rows)
						{
							if (du.CureDate.Date <= dt.Date)
							{
								foreach (CureUnit cu in du.CureUnitList)
								{
									foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
									{
										foreach (TreatmentRow tr in di.TreatmentRow)
										{
											if (!tr.IsCancellation && GlobalMethod.IsExtract(tr))
											{
												brejist = true;
												break;
											}
										}
									}
								}
							}
						}
					}

					if (brejist)
					{
						tsOut.Add(ts);
					}

				}
			}
			return tsOut;
		}

		/// <summary>
		/// P用歯を取る　除外或は欠損歯と残存幼若は除く
		/// </summary>
		/// <returns></returns>
		public ToothCollection GetPTeeth()
		{
			// Permanent teeth that are neither missing nor excluded are taken first.
			ToothCollection tsOut = new ToothCollection();

			foreach (ToothSite ts in this.TeethStatus)
			{
				if (!ts.IsMT && !ExceptionTeeth.Contain(ts) && !ts.IsPrimaryTooth)
				{
					tsOut.Add(new ToothSite(ts));
				}
			}
			if (this.ShowPrimaryTooth)
			{
				foreach (ToothSite ts in this.TeethStatus)
				{
					// A primary tooth is added only when no permanent tooth is already listed at
					// the same jaw part and matching position. The type letter maps to a digit, so
					// 'A' becomes '1' and 'C' becomes '3'.
					if (!ts.IsMT && !ExceptionTeeth.Contain(ts) && ts.IsPrimaryTooth && tsOut.Find(ts.JawPart, (ToothTypes)(ts.ToothType - 'A' + '1')) == null)
					{
						tsOut.Add(new ToothSite(ts));
					}
				}
			}
			return tsOut;
		}
		#endregion

		#endregion

		#region カルテ生成
		/// <summary>
		/// ＰＶカルテを生成する
		/// </summary>
		/// <param name="di">其のＰ診療活動：nullである場合、直接返す</param>
		/// <param name="dtCure">其のＰ診療活動日付</param>
		/// <returns></returns>
		public Karte GenerateKarte(DiagnosisUnit di, DateTime dtCure)
		{
			// The new record gets its own ProfileCollection built from this record's profiles. If
			// di is null, or dtCure has zero ticks for a non-P activity, it is returned with no
			// daily units.
			Karte kaOut = new Karte();
			kaOut.Profiles = new ProfileCollection(this.Profiles);

			//(1)Ｐ活動である場合
			if (di != null && MasterBase.GetActivityMaster(dtCure).IsPActivity(di.ActivityName))
			{
				// A P activity gives a one-day record holding just this unit, dated dtCure, with
				// the account rows of its cure unit cleared.
				DailyUnit du = new DailyUnit();
				CureUnit cu = new CureUnit();
				du.CureUnitList.Add(cu);
				//診療記録
				AddDiagnosisUnit(cu, di);
				cu.AccountRow.Clear();
				du.CureDate = dtCure;
				kaOut.AddDailyUnit(du);

				return kaOut;
			}

			//(2)Ｐ活動以外の場合
			if (di != null && dtCure.Ticks > 0)
			{
				// Any other activity gathers every unit with the same CureID on or after dtCure.
				// AddDailyUnit is called once for each day that has at least one match.
				foreach (DailyUnit du in Rows)
				{
					// duLast collects matches for one day and cuLast for one cure unit, so matches
					// from the same cure unit share one new unit.
					DailyUnit duLast = null;
					foreach (CureUnit cu in du.CureUnitList)
					{
						CureUnit cuLast = null;
						foreach (DiagnosisUnit diTemp in cu.DiagnosisUnitList)
						{
							if (di.CureID == diTemp.CureID)
							{
								if (du.CureDate.Date >= dtCure.Date)
								{
									if (duLast == null)
									{
										duLast = new DailyUnit();
									}
									if (cuLast == null)
									{
										cuLast = new CureUnit();
										duLast.CureUnitList.Add(cuLast);
									}
									AddDiagnosisUnit(cuLast, diTemp);
									// Account rows are cleared after each addition, so the
									// generated record carries none.
									cuLast.AccountRow.Clear();
									duLast.CureDate = du.CureDate;
								}
							}
						}
					}
					if (duLast != null)
					{
						kaOut.AddDailyUnit(duLast);
					}
				}
			}
			return kaOut;
		}
		#endregion
	}
}
