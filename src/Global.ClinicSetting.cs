/*
 * Partial Karte methods that query a patient's treatment history held in _rows (also read through
 * Rows) as DailyUnit visits, each holding CureUnits, then DiagnosisUnits with Sites and
 * TreatmentRows of TreatmentUnit codes. Every query walks that hierarchy, filtering by a date
 * window, by the teeth of a diagnosis's first site and by code numbers, and returns the first
 * matching date or unit or a collected list. A default DateTime (Ticks == 0) is returned for "not
 * found", and as a date argument it often removes the date filter. Backward scans run from the end
 * of Rows. Several of them stop at a cure unit carrying a first-fee item (IsFirstFeeItem or
 * HasFirstFee).
 */
namespace GarreRen.AllaRa
{
	public partial class Karte
	{
		/// <summary>
		/// Returns the date of the first visit in _rows order that meets all of these: its date is
		/// later than dtCure minus two years, it has a non-cancelled treatment unit coded 2385,
		/// 2386 or 2387, and that unit sits under a diagnosis whose first site's teeth, passed
		/// through GetExistTeeth(TeethStatus), contain the teeth of sites[0]. Only the first
		/// requested site is compared. Example: for dtCure on the 10th, a visit on the 10th two
		/// years earlier is excluded, while one on the 11th qualifies.
		/// </summary>
		public System.DateTime CheckProsthesisManage(SiteUnitCollection sites, System.DateTime dtCure)
		{
			// Guards the sites[0] access below. An empty collection yields the default DateTime.
			if (sites.Count > 0)
			{
				foreach (DailyUnit du in _rows)
				{
					if (du.CureDate.Date > dtCure.AddYears(-2).Date)
					{
						foreach (CureUnit cu in du.CureUnitList)
						{
							foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
							{
								if (di.Sites.Count > 0)
								{
									if (di.Sites[0].Teeth.GetExistTeeth(TeethStatus).Contain(sites[0].Teeth))
									{
										foreach (TreatmentRow tr in di.TreatmentRow)
										{
											if (!tr.IsCancellation)
											{
												foreach (TreatmentUnit tu in tr.TreatmentUnitList)
												{
													if (tu.CodeNumber == 2385 || tu.CodeNumber == 2386 || tu.CodeNumber == 2387) //補綴１、２、３
													{
														return du.CureDate;
													}
												}
											}
										}
									}
								}
							}
						}
					}

				}
			}

			return new System.DateTime();
		}
		/// <summary> 
		/// 補綴管理した歯のリストを返す。
		/// </summary>        
		/// <returns>ToothCollection</returns>      
		public ToothCollection GetProsthesisManageTeeth(System.DateTime dtCure)
		{
			// Gets one Add call per matching treatment unit, so a diagnosis with two matching
			// units is added twice. It uses the same two-year window and codes as
			// CheckProsthesisManage, with no tooth filter.
			ToothCollection tcRet = new ToothCollection();
			foreach (DailyUnit du in _rows)
			{
				if (du.CureDate.Date > dtCure.AddYears(-2).Date)
				{
					foreach (CureUnit cu in du.CureUnitList)
					{
						foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
						{
							if (di.Sites.Count > 0)
							{
								foreach (TreatmentRow tr in di.TreatmentRow)
								{
									if (!tr.IsCancellation)
									{
										foreach (TreatmentUnit tu in tr.TreatmentUnitList)
										{
											if (tu.CodeNumber == 2385 || tu.CodeNumber == 2386 || tu.CodeNumber == 2387) //補綴１、２、３
											{
												ToothCollection tcTmp = new ToothCollection(di.Sites[0].Teeth);
												tcRet.Add(tcTmp);
											}
										}
									}
								}
							}
						}
					}
				}
			}

			return tcRet;
		}


		/// <summary> 
		/// 補綴管理状態の歯のリストを返す
		/// </summary>        
		/// <returns>List&lt;ProsthesisManageTeeth&gt;</returns>      
		public System.Collections.Generic.List<ProsthesisManageTeeth> GetProsthesisManageTeethList(System.DateTime dtCure)
		{
			System.Collections.Generic.List<ProsthesisManageTeeth> arr = new System.Collections.Generic.List<ProsthesisManageTeeth>();
			foreach (DailyUnit du in _rows)
			{
				if (du.CureDate.Date > dtCure.AddYears(-2).Date)
				{
					foreach (CureUnit cu in du.CureUnitList)
					{
						foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
						{
							if (di.Sites.Count > 0)
							{
								foreach (TreatmentRow tr in di.TreatmentRow)
								{
									if (!tr.IsCancellation)
									{
										foreach (TreatmentUnit tu in tr.TreatmentUnitList)
										{
											if (tu.CodeNumber == 2385 || tu.CodeNumber == 2386 || tu.CodeNumber == 2387) //補綴１、２、３
											{
												// Each entry is built from the diagnosis and stamped
												// with the visit date as its Start. The list grows
												// once per matching unit, in _rows order.
												ProsthesisManageTeeth ct = new ProsthesisManageTeeth(di);
												ct.Start = du.CureDate;
												arr.Add(ct);
											}
										}
									}
								}
							}
						}
					}
				}
			}

			return arr;
		}
		/// <summary>
		/// Same two-year window and codes as above, but it matches a single tooth against the first
		/// site's teeth without the GetExistTeeth filter. The earliest qualifying visit in _rows
		/// order wins.
		/// </summary>
		public System.DateTime GetProsthesisManageDate(ToothSite tooth, System.DateTime dtCure)
		{
			foreach (DailyUnit du in _rows)
			{
				if (du.CureDate.Date > dtCure.AddYears(-2).Date)
				{
					foreach (CureUnit cu in du.CureUnitList)
					{
						foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
						{
							if (di.Sites.Count > 0)
							{
								foreach (TreatmentRow tr in di.TreatmentRow)
								{
									if (!tr.IsCancellation)
									{
										foreach (TreatmentUnit tu in tr.TreatmentUnitList)
										{
											if (tu.CodeNumber == 2385 || tu.CodeNumber == 2386 || tu.CodeNumber == 2387) //補綴１、２、３
											{
												if (di.Sites[0].Teeth.Contain(tooth))
												{
													return du.CureDate;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			return new System.DateTime();
		}
		/// <summary>
		/// True for exactly the five listed assumptions and false for any other value.
		/// </summary>
		private bool CheckActivityAssumption(ActivityAssumption aa)
		{
			switch (aa)
			{
				case ActivityAssumption.Past:
				case ActivityAssumption.This:
				case ActivityAssumption.ThreeTimesWithinSameMonth:
				case ActivityAssumption.WithinMonthNoneDepend:
				case ActivityAssumption.PreviousThisMonth:
					return true;
			}

			return false;
		}
		/// <summary>
		/// Collects diagnoses related to di, scanning visits, cure units and diagnoses from last to
		/// first. The result is empty when di has no sites or aq is None. A visit qualifies if aq
		/// is Past and the visit is before dtCure, or if it lies between dtBase and dtCure and
		/// passes the aq window. Each diagnosis with sites is then tested against di's first site
		/// under the teeth condition at.
		/// </summary>
		public DiagnosisUnitCollection CollectDiagnosisUnit(DiagnosisUnit di, System.DateTime dtCure, System.DateTime dtReal, ActivityQualification aq, ActivityTeethCondition at)
		{
			DiagnosisUnitCollection rdu = new DiagnosisUnitCollection();

			// dtBase is the lower date bound derived from dtReal. WithinHalfYear drops it to the
			// default DateTime and uses its own six-month window instead.
			System.DateTime dtReal2 = GetFirstDate(dtReal);

			System.DateTime dtBase = dtReal2.Date;

			if (aq == ActivityQualification.WithinHalfYear)
			{
				dtBase = new System.DateTime();
			}

			if (di.Sites.Count > 0)
			{
				if (aq != ActivityQualification.None)
				{
					for (int i = _rows.Count - 1; i >= 0; i--)
					{
						DailyUnit du = _rows[i];
						bool bRange = true;
						bool bPast = false;

						// Each window is exclusive at its far end. Example: for WithinMonth with
						// dtCure on the 15th, a visit on the 15th of the previous month is out and
						// one on the 16th is in. SameActivity and Continuation set no flag, so
						// they rely only on dtBase..dtCure.
						switch (aq)
						{
							case ActivityQualification.WithinHalfYear:
								if (du.CureDate.Date <= dtCure.AddMonths(-6).Date)
								{
									bRange = false;
								}
								break;
							case ActivityQualification.WithinMonth:
								if (du.CureDate.Date <= dtCure.AddMonths(-1).Date)
								{
									bRange = false;
								}
								break;
							case ActivityQualification.SameMonth:
								if (du.CureDate.Year != dtCure.Year || du.CureDate.Month != dtCure.Month)
								{
									bRange = false;
								}
								break;
							case ActivityQualification.SameDay:
								if (du.CureDate.Date != dtCure.Date)
								{
									bRange = false;
								}
								break;
							case ActivityQualification.Past:
								if (du.CureDate.Date < dtCure.Date)
								{
									bPast = true;
								}
								break;
						}

						// bPast bypasses both dtBase and the upper bound. For Past, visits before
						// dtCure qualify regardless of dtBase, while a visit on dtCure itself
						// still needs the dtBase test.
						if (bPast || (du.CureDate.Date >= dtBase && du.CureDate.Date <= dtCure.Date && bRange != false))
						{
							for (int j = du.CureUnitList.Count - 1; j >= 0; j--)
							{
								CureUnit cu = du.CureUnitList[j];
								for (int l = cu.DiagnosisUnitList.Count - 1; l >= 0; l--)
								{
									DiagnosisUnit dutmp = cu.DiagnosisUnitList[l];

									if (dutmp.Sites.Count > 0)
									{
										// For SameActivity, the first diagnosis with sites from
										// another CureID ends the scan of the current cure unit
										// only. Its lower-indexed diagnoses are skipped, and the
										// next cure unit is still examined.
										if (aq == ActivityQualification.SameActivity && dutmp.CureID != di.CureID)
										{
											break;
										}

										bool bFind = true;

										// Computed from the reference diagnosis di, and read only
										// by the ExactlySame case.
										bool bDenture = GlobalMethod.IsDenture(di.Sites);
										switch (at)
										{
											case ActivityTeethCondition.Jaw:  // 同顎
												JawUnit idutmpJawUnit = dutmp.Sites[0].Teeth.GetJawUnit();

												// Upper on di matches candidates on the upper jaw or
												// both jaws, Lower likewise. All on di matches any
												// candidate whose jaw unit is not None.
												switch (di.Sites[0].Teeth.GetJawUnit())
												{
													case JawUnit.All: //補綴の場合Allはある 
														bFind = idutmpJawUnit != JawUnit.None;
														break;
													case JawUnit.Upper: // 上顎なら、上下顎
														bFind = (idutmpJawUnit == JawUnit.All || idutmpJawUnit == JawUnit.Upper);
														break;
													case JawUnit.Lower: // 下顎なら、上下顎
														bFind = (idutmpJawUnit == JawUnit.All || idutmpJawUnit == JawUnit.Lower);
														break;
													default: //ここにくることはないかと
														bFind = false;
														break;
												}
												break;
											case ActivityTeethCondition.Contain:  // 包含
												bFind = dutmp.Sites[0].Teeth.Contain(di.Sites[0].Teeth);
												break;
											case ActivityTeethCondition.ExactlySame:  // 完全同じ
												if (bDenture)
												{
													// ScanDenture yields groups of ToothCollection. The
													// candidate matches when any group of di equals any
													// group of the candidate. The break exits only the
													// inner loop, and bFind stays true once set.
													System.Collections.ArrayList arr1 = dutmp.Sites[0].Teeth.ScanDenture();
													System.Collections.ArrayList arr2 = di.Sites[0].Teeth.ScanDenture();

													bFind = false;
													foreach (ToothCollection tmp2 in arr2)
													{
														foreach (ToothCollection tmp1 in arr1)
														{
															if (tmp2.Equal(tmp1))
															{
																bFind = true;
																break;
															}
														}
													}
												}
												else
												{
													bFind = dutmp.Sites[0].Teeth.Equal(di.Sites[0].Teeth);
												}
												break;
											case ActivityTeethCondition.NotMatch:  // 一致しない用途の場合
												bFind = !(dutmp.Sites[0].Teeth.Equal(di.Sites[0].Teeth));
												break;
										}

										if (bFind)
										{
											// The visit date is written onto the diagnosis object
											// taken from the history before that same object is
											// added to the result.
											dutmp.CureDate = du.CureDate;
											rdu.Add(dutmp);     // すでに処置していたり、過去のものも入っているが、UPDATEの場合はIDで区別する
										}
									}
								}

								// For Continuation, a cure unit whose basic fee rows hold a
								// first-fee item ends the whole collection right after its own
								// diagnoses were gathered. Older visits are never reached.
								if (aq == ActivityQualification.Continuation)
								{
									foreach (TreatmentRow tr in cu.BasicFeeRow)
									{
										foreach (TreatmentUnit tu in tr.TreatmentUnitList)
										{
											if (GlobalMethod.IsFirstFeeItem(tu.CodeNumber))
											{
												return rdu;
											}
										}
									}
								}

							}
						}
					}
				}
			}

			return rdu;
		}
		/// <summary>
		/// No date range: the default dtStart switches off date filtering in the full overload.
		/// </summary>
		public bool Find(int[] iCodeNumbers, ToothCollection teeth)
		{
			return Find(new System.DateTime(), new System.DateTime(), iCodeNumbers, teeth);
		}
		public bool Find(System.DateTime dtStart, System.DateTime dtEnd, int iCodeNumber, ToothCollection teeth)
		{
			return Find(dtStart, dtEnd, new int[] { iCodeNumber }, teeth);
		}
		/// <summary>
		/// True on the first visit in range with a diagnosis whose first site shares at least one
		/// tooth with teeth and a treatment row containing any of the codes. Null teeth matches any
		/// diagnosis with sites. Cancelled rows are not excluded. A default dtStart ignores dtEnd.
		/// </summary>
		public bool Find(System.DateTime dtStart, System.DateTime dtEnd, int[] iCodeNumbers, ToothCollection teeth)
		{
			foreach (DailyUnit du in Rows)
			{
				if ((dtStart.Date <= du.CureDate.Date && du.CureDate.Date <= dtEnd.Date) || dtStart.Ticks == 0)
				{
					foreach (CureUnit cu in du.CureUnitList)
					{
						foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
						{
							if (di.Sites.Count > 0)
							{
								if (teeth == null || di.Sites[0].Teeth.Intersect(teeth).Count > 0)
								{
									foreach (TreatmentRow tr in di.TreatmentRow)
									{
										foreach (int i in iCodeNumbers)
										{
											if (tr.Contain(i))
											{
												return true;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Scans forward over visits on or before dtTarget, or all visits when dtTarget is default.
		/// Every site is compared, not just the first, and it must equal teeth exactly unless teeth
		/// is null. The first unit whose code is listed is returned. Null means no match.
		/// </summary>
		public TreatmentUnit GetTreatmentUnit(System.DateTime dtTarget, int[] iCodeNumbers, ToothCollection teeth)
		{
			foreach (DailyUnit du in Rows)
			{
				if ((dtTarget.Date >= du.CureDate.Date) || dtTarget.Ticks == 0)
				{
					foreach (CureUnit cu in du.CureUnitList)
					{
						foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
						{
							foreach (SiteUnit st in di.Sites)
							{
								if (teeth == null || st.Teeth.Equal(teeth))
								{
									foreach (TreatmentRow tr in di.TreatmentRow)
									{
										foreach (TreatmentUnit tu in tr.TreatmentUnitList)
										{
											foreach (int i in iCodeNumbers)
											{
												if (tu.CodeNumber == i)
												{
													return tu;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			return null;
		}
		/// <summary>機械的清掃日を出す。が、現状はPMTCリセットの考えで出す</summary>
		public System.DateTime GetLastMachineCleaningDate(System.DateTime dtCure)
		{
			// The ResetPMTCDate clinic setting is passed as bEndFirstFee, so a first fee can end
			// the search with the default date.
			return GetLastTreatmentDate(dtCure, new int[] { 122 /*PMTC1*/, 123 /*PMTC2*/ }, Global.Setting.Clinic.ResetPMTCDate);
		}
		/// <summary>最後の診療日を返す</summary>
		public System.DateTime GetLastDate(System.DateTime dtCure)
		{
			// Newest visit strictly before dtCure's date. A visit on the same day is skipped.
			for (int i = Rows.Count - 1; i >= 0; i--)
			{
				DailyUnit du = Rows[i];
				if (du.CureDate.Date < dtCure.Date)
				{
					return du.CureDate;
				}
			}

			return new System.DateTime();
		}

		/// <summary> 1か月の間に複数回治療をしている場合に2か月の縛りがあるため</summary>
		public System.DateTime Get2MonthGap(System.DateTime dtCure)
		{
			// Works from the newest visit in dtCure's month that has at least one treatment row,
			// and needs a preceding row. If that preceding row is before GetFirstDate(), the
			// result is decided at once: its date when it is on or after the fixed cutoff in the
			// code and more than two months before dtCure, otherwise the default. When it is not
			// before GetFirstDate(), scanning moves on to older rows.
			for (int i = Rows.Count - 1; i >= 0; i--)
			{
				DailyUnit du = Rows[i];
				if (du.CureDate.Year == dtCure.Year && du.CureDate.Month == dtCure.Month) //今月
				{
					foreach (CureUnit cu in du.CureUnitList)
					{
						foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
						{
							foreach (TreatmentRow tr in di.TreatmentRow)
							{
								if (i > 0)
								{
									if (Rows[i - 1].CureDate.Date < GetFirstDate().Date)
									{
										if (Rows[i - 1].CureDate >= new System.DateTime(2008, 4, 1) && Rows[i - 1].CureDate < dtCure.AddMonths(-2)) //1回しか見ていないから
										{
											return Rows[i - 1].CureDate;
										}
										else
										{
											return new System.DateTime();
										}
									}
								}
							}
						}
					}
				}
			}

			return new System.DateTime();
		}

		public System.DateTime GetLastTreatmentDate(System.DateTime dtCure, int[] iCodeNumbers)
		{
			return GetLastTreatmentDate(dtCure, iCodeNumbers, false);
		}

		/// <summary>最後を返す。ただし、診療日は診療日を含めない</summary>
		public System.DateTime GetLastTreatmentDate(System.DateTime dtCure, int[] iCodeNumbers, bool bEndFirstFee)
		{
			// Returns the date of the newest visit strictly before dtCure with any of the codes.
			// With bEndFirstFee, a cure unit holding a first fee, on an earlier day or on dtCure's
			// day, stops the search with the default date. For earlier days that check runs after
			// the unit's own rows, so a code in the same cure unit as the first fee still counts.
			// Visits after dtCure are ignored.
			for (int i = Rows.Count - 1; i >= 0; i--)
			{
				DailyUnit du = Rows[i];
				if (du.CureDate.Date < dtCure.Date)
				{
					foreach (CureUnit cu in du.CureUnitList)
					{
						foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
						{
							foreach (TreatmentRow tr in di.TreatmentRow)
							{
								if (tr.Contain(iCodeNumbers))
								{
									return du.CureDate;
								}
							}
						}

						if (bEndFirstFee)
						{
							if (cu.HasFirstFee())
							{
								return new System.DateTime();
							}
						}
					}
				}
				else if (du.CureDate.Date == dtCure.Date)
				{
					if (bEndFirstFee)
					{
						foreach (CureUnit cu in du.CureUnitList)
						{
							if (cu.HasFirstFee())
							{
								return new System.DateTime();
							}
						}
					}
				}
			}

			return new System.DateTime();
		}
		/// <summary>最後の義歯の日を返す</summary>
		public System.DateTime GetLastDentureDate(System.DateTime dtBase)
		{
			// Newest visit strictly before dtBase with any treatment row that
			// GlobalMethod.IsDenture accepts.
			for (int i = Rows.Count - 1; i >= 0; i--)
			{
				DailyUnit du = Rows[i];
				if (du.CureDate.Date < dtBase.Date)
				{
					foreach (CureUnit cu in du.CureUnitList)
					{
						foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
						{
							foreach (TreatmentRow tr in di.TreatmentRow)
							{
								if (GlobalMethod.IsDenture(tr))
								{
									return du.CureDate;
								}
							}
						}
					}
				}
			}
			return new System.DateTime();
		}
		/// <summary>歯科管理している状態か？</summary>
		public bool InDentalManagement(System.DateTime dtCure)
		{
			//まず、治療履歴がない場合は対象外
			if (GetTreatLastDate().Ticks == 0)
			{
				return false;
			}
			//治療を最後にやってから２か月たった月(表示年月)以降は対象外
			if (dtCure.Date >= GetTreatLastDate().AddMonths(2).Date)
			{
				return false;
			}
			// Counts treatment rows containing code 127, newest first, on visits up to dtCure.
			// Counting stops at the first cure unit whose basic fee rows contain a first-fee item,
			// after that unit's own rows were counted. The answer is true only for exactly one
			// such row.
			int iCount = 0;//指導管理回数を、カウントする。

			for (int i = Rows.Count - 1; i >= 0; i--)
			{
				DailyUnit du = Rows[i];
				if (du.CureDate <= dtCure.Date)
				{
					foreach (CureUnit cu in du.CureUnitList)
					{
						foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
						{
							foreach (TreatmentRow tr in di.TreatmentRow)
							{
								if (tr.Contain(new int[] { 127 }))
								{
									iCount++;
								}
							}
						}
						foreach (TreatmentRow tr in cu.BasicFeeRow)
						{
							if (GlobalMethod.IsFirstFeeItem(tr))
							{
								return (iCount == 1);
							}
						}
					}
				}
			}
			return (iCount == 1);
		}
		public DiagnosisUnit GetDiagnosisUnit(System.DateTime dt, int iCodeNumber)
		{
			return GetDiagnosisUnit(dt, new int[] { iCodeNumber });
		}
		/// <summary>
		/// Newest visit strictly before dt, or any visit when dt is default, with a treatment row
		/// containing a listed code. The visit date is written onto the stored diagnosis, and a new
		/// DiagnosisUnit built from it is returned. Null means none.
		/// </summary>
		public DiagnosisUnit GetDiagnosisUnit(System.DateTime dt, int[] iCodeNumbers)
		{
			for (int i = Rows.Count - 1; i >= 0; i--)
			{
				DailyUnit du = Rows[i];
				if (du.CureDate.Date < dt.Date || dt.Ticks == 0)
				{
					foreach (CureUnit cu in du.CureUnitList)
					{
						foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
						{
							foreach (TreatmentRow tr in di.TreatmentRow)
							{
								if (tr.Contain(iCodeNumbers))
								{
									di.CureDate = du.CureDate;
									return new DiagnosisUnit(di);
								}
							}
						}
					}
				}
			}

			return null;
		}
		/// <summary>
		/// The first row dated dt that has a cure unit with diagnoses supplies the last diagnosis
		/// of its last cure unit. Rows with empty lists are passed over.
		/// </summary>
		public DiagnosisUnit GetDiagnosisUnit(System.DateTime dt)
		{
			foreach (DailyUnit du in Rows)
			{
				if (du.CureDate.Date == dt.Date)
				{
					//同日にありえないので最後の診療を取り出す
					if (du.CureUnitList.Count > 0)
					{
						CureUnit cu = du.CureUnitList[du.CureUnitList.Count - 1];
						if (cu.DiagnosisUnitList.Count > 0)
						{
							return cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1];
						}
					}
				}
			}

			return null;
		}
		/// <summary>
		/// Earliest visit in Rows order where the first site's teeth contain ts and
		/// GlobalMethod.IsExtract accepts that diagnosis's treatment rows. The default DateTime
		/// means none was found.
		/// </summary>
		public System.DateTime FindExtDate(ToothSite ts)
		{
			foreach (DailyUnit du in Rows)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						if (di.Sites.Count > 0)
						{
							if (di.Sites[0].Teeth.Contain(ts))
							{
								if (GlobalMethod.IsExtract(di.TreatmentRow))
								{
									return du.CureDate;
								}
							}
						}
					}
				}
			}
			return new System.DateTime();
		}
		/// <summary>
		/// Gathers every diagnosis with CureID equal to idCure from visits on or before dtCure, in
		/// Rows order. Unlike the other overload, it writes no dates onto them.
		/// </summary>
		public DiagnosisUnitCollection CollectDiagnosisUnit(System.DateTime dtCure, int idCure)
		{
			DiagnosisUnitCollection dua = new DiagnosisUnitCollection();
			foreach (DailyUnit du in Rows)
			{
				if (du.CureDate.Date <= dtCure.Date)
				{
					foreach (CureUnit cu in du.CureUnitList)
					{
						foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
						{
							if (di.CureID == idCure)
							{
								dua.Add(di);
							}
						}
					}
				}
			}

			return dua;
		}

	}
}
