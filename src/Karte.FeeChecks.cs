/*
 * Sums fee scores and patient amounts over a chart's daily rows, and answers questions about which
 * treatment codes appear in a month, in a date window, or in the CureUnitCollection returned by
 * GetPAbilitSeries. Data is nested: each DailyUnit in Rows holds cure units, which hold diagnosis
 * units, whose TreatmentRow entries hold TreatmentUnit codes. The fee path passes each cure unit
 * to CureUnit.GetFee and then applies the payment limit from the BurdenData of the profile in
 * force on that day. The lookups skip rows with IsCancellation set. Most walk the collections from
 * the end backwards and return on the first match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GarreRen.AllaRa;

namespace GarreRen.AllaRa
{
	#region Karte

	public partial class Karte
	{
		/// <summary>
		/// Adds up score and amount for every cure unit on every day whose CureDate falls within
		/// dr. It goes through the per-cure overload below, so each amount already has that day's
		/// payment limit applied.
		/// </summary>
		public void GetFee( DateRange dr, CalculateMode cm, Hashtable ht, out int iScore, out int iAmount ) {
			iScore = 0;
			iAmount = 0;
			int ii, jj;

			foreach( DailyUnit du in Rows ) {
				if( dr.InRange( du.CureDate) ) {
					foreach( CureUnit cu in du.CureUnitList ) {
						GetFee( du, cu, cm, ht, out ii, out jj );
						iScore += ii;
						iAmount += jj;
					}
				}
			}
		}

		// 医療保険点数だけを拾う
		public int GetInsuranceScore( DateTime dt, bool bInfant ) {
			int iScore = 0;

			// Builds a range from the 1st of dt's month to the day before the 1st of the next
			// month. For dt on the 15th of a 30-day month, the range runs from day 1 to day 30.
			DateTime dtInit = new DateTime( dt.Year, dt.Month, 1 );
			DateRange dr = new DateRange( dtInit, dtInit.AddMonths( 1 ).AddDays( -1 ) );
			bool bExcludePublicInsuranceTarget = false;
			foreach( DailyUnit du in Rows ) {
				if( dr.InRange( du.CureDate ) ) {
					foreach( CureUnit cu in du.CureUnitList ) {
						foreach( DiagnosisUnit diau in cu.DiagnosisUnitList ) {
							// A flagged diagnosis unit adds no treatment score, but it records
							// that the month contains an excluded target.
							if( !diau.ExcludePublicInsuranceTarget )
								iScore += diau.TreatmentRow.GetScores( dt, CalculateMode.Quick, null, cu.FeeType, bInfant );
							else
								bExcludePublicInsuranceTarget = true;
						}

						// The basic fee, medicine and extra scores are added for every cure unit
						// in the month, whether or not any of its diagnosis units are flagged.
						iScore += cu.BasicFeeRow.GetScores( dt, CalculateMode.Quick, null, cu.FeeType, bInfant );
						iScore += cu.MedicineRow.GetScores( dt, CalculateMode.Quick, null, cu.FeeType, bInfant );
						iScore += cu.GetExtraScore( dt, CalculateMode.Quick, null );	// SPTも医療保険分入れる
					}
				}
			}

			// The sum is reported only when at least one diagnosis unit in the month was flagged
			// ExcludePublicInsuranceTarget; otherwise the result is 0.
			if( bExcludePublicInsuranceTarget == false )
				return 0;

			return iScore;
		}

		public void GetFee( DailyUnit du, CureUnit cu, CalculateMode cm, Hashtable ht,
								out int iScore, out int iAmount ) {
			// iTenth is only compared with LimitTimes in the final branch.
			int iTenth = GetRepeat( du.CureDate );
			BurdenData bd = Profiles.GetProfile( du.CureDate ).BurdenData;
			// Gets the raw score and amount for this cure unit before any limit is applied; ht is
			// passed through only here.
			cu.GetFee( IsFirstTime( du, cu ), du.CureDate, bd, cm, ht,
						 Profiles.IsInfant( du.CureDate ), out iScore, out iAmount );

			// 同月内の３割負担金額を算出
			if( bd.EnableLimit && bd.LimitTimes == 0 ) {
				// 初期化日
				DateTime dtInit = new DateTime( du.CureDate.Year, du.CureDate.Month, 1 );
				// 本月内処置日以前のその月に算出した金額の合計を算出
				int iCumulation = 0;
				// Recomputes the amounts of every cure unit on days from the 1st of the month up
				// to, but not including, this cure date. Cure units earlier on the same day are
				// not counted. The recomputation uses this day's bd for every earlier day and a
				// fresh Hashtable, so the caller's ht is left untouched.
				foreach( DailyUnit duLast in Rows ) {
					if( (duLast.CureDate.Date >= dtInit) &&
						(duLast.CureDate.Date < du.CureDate.Date) )
						foreach( CureUnit cuLast in duLast.CureUnitList ) {
							int i1, i2;
							cuLast.GetFee( IsFirstTime( duLast, cuLast ), duLast.CureDate, bd, cm, new Hashtable(),
											 Profiles.IsInfant( duLast.CureDate ), out i1, out i2 );
							iCumulation += i2;
						}
				}

				// Worked example with LimitPayment 1000: a cumulation of 1000 or more gives 0; a
				// cumulation of 700 and an amount of 500 gives 300; a cumulation of 700 and an
				// amount of 200 leaves 200.
				if( iCumulation >= bd.LimitPayment ) {		// 上限値に達していたら
					iAmount = 0;		// 帳消し
				}
				else if( iCumulation + iAmount >= bd.LimitPayment ) {	// 今回の金額で上限値に達するか？
					iAmount = bd.LimitPayment - iCumulation;			// 上限値までの金額をカット
				}
			} else if(du.IsUnsetCharge || bd.EnableLimit && bd.LimitTimes > 0 && bd.LimitTimes < iTenth ) {		// １０倍額以上
				iAmount = 0;		// 帳消し
			}
		}

		/// <summary>
		/// Returns a new DiagnosisUnit built from the latest series diagnosis unit that has sites,
		/// lies within the window and has a non-cancelled row with a P treatment method other than
		/// None. Returns null if there is none.
		/// </summary>
		public DiagnosisUnit GetPActivityDiagnosisUnit( DateTime dtCure ) {
			CureUnitCollection cus = GetPAbilitSeries( dtCure, false );

			for( int i = cus.Count - 1; i >= 0; i-- ) {
				CureUnit cu = cus[i];
				for( int j = cu.DiagnosisUnitList.Count - 1; j >= 0; j-- ) {
					DiagnosisUnit diau = cu.DiagnosisUnitList[j];
					if( diau.Sites.Count > 0 ) {
						// The comparison is strict, so a cure date exactly one month before dtCure
						// is excluded. AddMonths clamps month ends, so a dtCure on the 31st is
						// compared against the 30th, 29th or 28th of the previous month.
						if( diau.CureDate.Date > dtCure.AddMonths( -1 ).Date ) {
							foreach( TreatmentRow tr in diau.TreatmentRow ) {
								if( !tr.IsCancellation && GlobalMethod.GetPTreatmentMethod( tr, diau ) != ActivityAssumption.None ) {
									DiagnosisUnit d = new DiagnosisUnit( diau );
									return d;
								}
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Tallies disease codes from every site of every diagnosis unit across all rows into the
		/// caller's list. A code seen for the first time adds a new DiseaseFreq; later sightings
		/// increment its Count.
		/// </summary>
		public void CollectDiseaseCode(List<DiseaseFreq> list) {
			foreach (DailyUnit du in Rows) {
				foreach (CureUnit cu in du.CureUnitList) {
					foreach (DiagnosisUnit diau in cu.DiagnosisUnitList) {
						foreach (SiteUnit su in diau.Sites) {
							foreach (DiseaseUnit dis in su.DiseaseUnitList) {
								// Codes listed as unused, or not found in the disease master, are
								// not counted.
								if (!MasterBase.Master.UnusedDisease.GetList().Contains(dis.CodeNumber) && MasterBase.Master.Disease.GetDiseaseItem(dis.CodeNumber) != null) {
									bool find = false;
									foreach (DiseaseFreq f in list) {
										if (f.CodeNumber == dis.CodeNumber) {
											f.Count++;
											find = true;
											break;
										}
									}
									if (!find)
										list.Add(new DiseaseFreq(dis.CodeNumber));
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Uses the same series and one-month window as GetPActivityDiagnosisUnit, but matches
		/// individual treatment unit codes against IsPExamine.
		/// </summary>
		public bool ContainPExamine( DateTime dtCure ) {
			CureUnitCollection cus = GetPAbilitSeries( dtCure, false );

			for( int i = cus.Count - 1; i >= 0; i-- ) {
				CureUnit cu = cus[i];
				for( int j = cu.DiagnosisUnitList.Count - 1; j >= 0; j-- ) {
					DiagnosisUnit diau = cu.DiagnosisUnitList[j];
					if( diau.Sites.Count > 0 ) {
						if( diau.CureDate.Date > dtCure.AddMonths( -1 ).Date ) {
							foreach( TreatmentRow tr in diau.TreatmentRow ) {
								if( !tr.IsCancellation ) {
									foreach( TreatmentUnit tru in tr.TreatmentUnitList ) {
										if( GlobalMethod.IsPExamine( tru.CodeNumber ) ) {
											return true;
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
		/// Same walk as ContainPExamine, matching either the mixed-dentition code test or its "Re"
		/// variant.
		/// </summary>
		public bool ContainMixedDentitionPeriodExamine( DateTime dtCure ) {
			CureUnitCollection cus = GetPAbilitSeries( dtCure, false );

			for( int i = cus.Count - 1; i >= 0; i-- ) {
				CureUnit cu = cus[i];
				for( int j = cu.DiagnosisUnitList.Count - 1; j >= 0; j-- ) {
					DiagnosisUnit diau = cu.DiagnosisUnitList[j];
					if( diau.Sites.Count > 0 ) {
						if( diau.CureDate.Date > dtCure.AddMonths( -1 ).Date ) {
							foreach( TreatmentRow tr in diau.TreatmentRow ) {
								if( !tr.IsCancellation ) {
									foreach( TreatmentUnit tru in tr.TreatmentUnitList ) {
										if( GlobalMethod.IsMixedDentitionPeriod( tru.CodeNumber ) || GlobalMethod.IsReMixedDentitionPeriod( tru.CodeNumber ) ) {
											return true;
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
		/// Unlike the two methods above, no date window is applied, so any matching code anywhere
		/// in the series counts.
		/// </summary>
		public bool ContainComplexExamine( DateTime dtCure ) {
			CureUnitCollection cus = GetPAbilitSeries( dtCure, false );

			for( int i = cus.Count - 1; i >= 0; i-- ) {
				CureUnit cu = cus[i];
				for( int j = cu.DiagnosisUnitList.Count - 1; j >= 0; j-- ) {
					DiagnosisUnit diau = cu.DiagnosisUnitList[j];
					if( diau.Sites.Count > 0 ) {
						foreach( TreatmentRow tr in diau.TreatmentRow ) {
							if( !tr.IsCancellation ) {
								foreach( TreatmentUnit tru in tr.TreatmentUnitList ) {
									if( GlobalMethod.IsComplexExamine( tru.CodeNumber ) || GlobalMethod.IsReComplexExamine( tru.CodeNumber ) ) {
										return true;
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
		/// Returns true if any of the codes appears in dtCure's month; an empty array gives false.
		/// </summary>
		public bool ContainTreatment( DateTime dtCure, int[] aCodeNumber ) {
			foreach( int i in aCodeNumber ) {
				if( ContainTreatment( dtCure, i ) ) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Matches by calendar year and month only, so days after dtCure in the same month also
		/// count.
		/// </summary>
		private bool ContainTreatment( DateTime dtCure, int iCodeNumber ) {
			foreach( DailyUnit du in Rows ) {
				if( du.CureDate.Year == dtCure.Year && du.CureDate.Month == dtCure.Month ) {
					foreach( CureUnit cu in du.CureUnitList ) {
						foreach( DiagnosisUnit d in cu.DiagnosisUnitList ) {
							foreach( TreatmentRow tr in d.TreatmentRow ) {
								if( !tr.IsCancellation ) {
									foreach( TreatmentUnit tru in tr.TreatmentUnitList ) {
										if( tru.CodeNumber == iCodeNumber ) {
											return true;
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
		/// A month-level counterpart of ContainPExamine that scans all Rows instead of the series
		/// and ignores Sites.
		/// </summary>
		private bool ContainExamine( DateTime dtCure ) {
			foreach( DailyUnit du in Rows ) {
				if( du.CureDate.Year == dtCure.Year && du.CureDate.Month == dtCure.Month ) {
					foreach( CureUnit cu in du.CureUnitList ) {
						foreach( DiagnosisUnit d in cu.DiagnosisUnitList ) {
							foreach( TreatmentRow tr in d.TreatmentRow ) {
								if( !tr.IsCancellation ) {
									foreach( TreatmentUnit tru in tr.TreatmentUnitList ) {
										if( GlobalMethod.IsPExamine( tru.CodeNumber ) ) {
											return true;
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
		/// Sums Multiple for scaling codes on every day up to and including dtCure's date, across
		/// the whole chart. The reverse walk does not change the total.
		/// </summary>
		private int GetScalingCount( DateTime dtCure ) {
			int i = 0;
			for( int j = Rows.Count - 1; j >= 0; j-- ) {
				DailyUnit du = Rows[j];
				if( du.CureDate.Date <= dtCure.Date ) {
					for( int k = du.CureUnitList.Count - 1; k >= 0; k-- ) {
						CureUnit cu = du.CureUnitList[k];
						for( int l = cu.DiagnosisUnitList.Count - 1; l >= 0; l-- ) {
							DiagnosisUnit di = cu.DiagnosisUnitList[l];
							foreach( TreatmentRow tr in di.TreatmentRow ) {
								if( !tr.IsCancellation ) {
									foreach( TreatmentUnit tru in tr.TreatmentUnitList ) {
										if( GlobalMethod.IsScaling( tru.CodeNumber ) ) {
											i += tru.Multiple;
										}
									}
								}
							}
						}
					}
				}
			}
			return i;
		}

		public DateTime GetTreatmentDate( DateTime dtCure, int iCodeNumber ) {
			return GetTreatmentDate( dtCure, new int[] { iCodeNumber } );
		}

		/// <summary>
		/// Returns the CureDate of the last row in Rows order, on or before dtCure's date, that
		/// holds any of the codes. It returns default(DateTime) when none is found, so callers can
		/// compare the result with new DateTime().
		/// </summary>
		public DateTime GetTreatmentDate( DateTime dtCure, int[] rgiCodeNumbers ) {
			
			for( int i = Rows.Count - 1; i >= 0; i-- ) {
				DailyUnit du = Rows[i];
				if( du.CureDate.Date <= dtCure.Date ) {
					for( int j = du.CureUnitList.Count - 1; j >= 0; j-- ) {
						CureUnit cu = du.CureUnitList[j];
						for( int k = cu.DiagnosisUnitList.Count - 1; k >= 0; k-- ) {
							DiagnosisUnit d = cu.DiagnosisUnitList[k];
							foreach( TreatmentRow tr in d.TreatmentRow ) {
								if( !tr.IsCancellation ) {
									foreach( TreatmentUnit tru in tr.TreatmentUnitList ) {
										foreach( int CodeNumber in rgiCodeNumbers ) {
											if( CodeNumber == tru.CodeNumber ) {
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
			return new DateTime();
		}

		/// <summary>
		/// Walks the series backwards, counting special-medicine rows in total and within dtCure's
		/// month. It returns true with the counts so far on reaching a P examine row; if no examine
		/// row is met it returns false with full counts.
		/// </summary>
		private bool GetPSpecialMedicineCount( DateTime dtCure, out int cTotal, out int cMonthly ) {
			CureUnitCollection cus = GetPAbilitSeries( dtCure, true );

			cTotal = 0;
			cMonthly = 0;

			for( int i = cus.Count - 1; i >= 0; i-- ) {
				CureUnit cu = cus[i];
				for( int j = cu.DiagnosisUnitList.Count - 1; j >= 0; j-- ) {
					DiagnosisUnit diau = cu.DiagnosisUnitList[j];
					if( diau.Sites.Count > 0 ) {
						foreach( TreatmentRow tr in diau.TreatmentRow ) {
							if( !tr.IsCancellation ) {

								// The examine test comes before the medicine test, so a single row
								// satisfying both is not counted.
								if( GlobalMethod.IsPExamine( tr ) ) {
									return true;
								}

								if( GlobalMethod.IsPSpecialMedicine( tr ) ) {
									cTotal++;
									if( dtCure.Year == diau.CureDate.Year && dtCure.Month == diau.CureDate.Month ) {
										cMonthly++;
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
		/// Each earlier special-medicine row overwrites dt while walking backwards. The result is
		/// the oldest one after the latest P examine, or default(DateTime) if there is none.
		/// </summary>
		private DateTime GetFirstPSpecialMedicineDate( DateTime dtCure ) {
			CureUnitCollection cus = GetPAbilitSeries( dtCure, true );

			DateTime dt = new DateTime();

			for( int i = cus.Count - 1; i >= 0; i-- ) {
				CureUnit cu = cus[i];
				for( int j = cu.DiagnosisUnitList.Count - 1; j >= 0; j-- ) {
					DiagnosisUnit diau = cu.DiagnosisUnitList[j];
					if( diau.Sites.Count > 0 ) {
						foreach( TreatmentRow tr in diau.TreatmentRow ) {
							if( !tr.IsCancellation ) {
								if( GlobalMethod.IsPExamine( tr ) ) {
									return dt;
								}
								if( GlobalMethod.IsPSpecialMedicine( tr ) ) {
									dt = diau.CureDate;
								}
							}
						}
					}
				}
			}
			return dt;
		}

		/// <summary>
		/// Counts non-cancelled P examine rows across the whole series, counting only diagnosis
		/// units that have sites.
		/// </summary>
		private int GetPExamineCount( DateTime dtCure ) {
			CureUnitCollection cus = GetPAbilitSeries( dtCure, true );

			int cTotal = 0;

			foreach( CureUnit cu in cus ) {
				foreach( DiagnosisUnit diau in cu.DiagnosisUnitList ) {
					if( diau.Sites.Count > 0 ) {
						foreach( TreatmentRow tr in diau.TreatmentRow ) {
							if( !tr.IsCancellation && GlobalMethod.IsPExamine( tr ) ) {
								cTotal++;
							}
						}
					}
				}
			}

			return cTotal;
		}

		/// <summary>
		/// Same as GetPExamineCount, but counts SPT rows.
		/// </summary>
		private int GetSPTCount( DateTime dtCure ) {
			CureUnitCollection cus = GetPAbilitSeries( dtCure, true );

			int cTotal = 0;

			foreach( CureUnit cu in cus ) {
				foreach( DiagnosisUnit diau in cu.DiagnosisUnitList ) {
					if( diau.Sites.Count > 0 ) {
						foreach( TreatmentRow tr in diau.TreatmentRow ) {
							if( !tr.IsCancellation && GlobalMethod.IsSPT( tr ) ) {
								cTotal++;
							}
						}
					}
				}
			}

			return cTotal;
		}

		// 歯周病専門治療管理料がとれるかどうか
		public bool CanTakePCconsultancyFee( DateTime dtCure ) {

			// Returns false if a consultancy-fee row already exists in dtCure's month within the
			// series. Otherwise it returns true only if the series is non-empty.
			CureUnitCollection cus = GetPAbilitSeries( dtCure, true );

			foreach( CureUnit cu in cus ) {
				foreach( DiagnosisUnit diau in cu.DiagnosisUnitList ) {
					if( diau.CureDate.Year == dtCure.Year && diau.CureDate.Month == dtCure.Month && diau.Sites.Count > 0 ) {
						foreach( TreatmentRow tr in diau.TreatmentRow ) {
							if( !tr.IsCancellation && GlobalMethod.IsConsultancyFee( tr ) ) {
								return false;
							}
						}
					}
				}
			}
			return cus.Count > 0;
		}

			// SPTが取れているかどうか
		public bool CanTakeSPT(DateTime dtCure) {
			// Scans all Rows, not the series, and ignores Sites: any non-cancelled SPT row in the
			// month blocks it.
			foreach( DailyUnit du in Rows ) {
				if( dtCure.Year == du.CureDate.Year && dtCure.Month == du.CureDate.Month ) {
					foreach( CureUnit cu in du.CureUnitList ) {
						foreach( DiagnosisUnit diau in cu.DiagnosisUnitList ) {
							foreach( TreatmentRow tr in diau.TreatmentRow ) {
								if( !tr.IsCancellation && GlobalMethod.IsSPT( tr ) ) {
									return false;
								}
							}
						}
					}
				}
			}
			return true;
		}

		public void GetMedicineInfo( DailyUnit di, out bool bMedicineInfo, out bool bOldMedicineInfo ) {
			// Reports separately whether this day contains each of the two code numbers.
			bMedicineInfo = di.ContainTreatment( 222 );
			bOldMedicineInfo = di.ContainTreatment( 254 );
		}

        public bool GetMedicineInfo(DateTime dtCure)
        {
            // dtCure is not truncated to a date, so if it carries a time of day, rows on that same
            // date also qualify as earlier.
            for (int i = _rows.Count - 1; i >= 0; i--)
            {
                DailyUnit du = _rows[i];
                if (du.CureDate.Date < dtCure)
                {
                    foreach (CureUnit cu in du.CureUnitList)
                    {
                        foreach (TreatmentRow tr in cu.MedicineRow)
                        {
                            // Within each cure unit the medicine rows are checked before
                            // HasFirstFee, so the first-visit day itself can still return true.
                            if (!tr.IsCancellation)
                                if (tr.Contain(222))
                                    return true;           // A１回目がとっている
                        }

                        //情報提供料かA初診その日を含む
                        if (cu.HasFirstFee())
                            return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Covers the whole of dtCure's month, including later days, walking backwards. It stops
        /// with true at the first cure unit with a first fee, once that unit's medicine rows have
        /// been checked.
        /// </summary>
        public bool CanTakeMedicineInfo(MedicineRecordBaseCollection mrbs, DateTime dtCure)
        {
            for (int i = _rows.Count - 1; i >= 0; i--)
            {
                DailyUnit du = _rows[i];
                if (du.CureDate.Year == dtCure.Year && du.CureDate.Month == dtCure.Month)
                {
                    foreach (CureUnit cu in du.CureUnitList)
                    {
                        foreach (TreatmentRow tr in cu.MedicineRow)
                            if (tr.ExtraData is MedicineRecordBaseCollection && mrbs.Contain(tr.ExtraData as MedicineRecordBaseCollection))    // 同じ情報内容
                                return false;       // 月内には取らない

                        if (cu.HasFirstFee())
                            return true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// callback decides which rows block the treatment. Any non-cancelled row it accepts, in a
        /// series diagnosis unit with sites dated in dtCure's month, makes the result false.
        /// </summary>
        public bool CanTakeTreatment(DateTime dtCure, CheckAllowTreatment callback)
        {
            CureUnitCollection cus = GetPAbilitSeries(dtCure, true);

            foreach (CureUnit cu in cus)
            {
                foreach (DiagnosisUnit diau in cu.DiagnosisUnitList)
                {
                    if (diau.CureDate.Year == dtCure.Year && diau.CureDate.Month == dtCure.Month && diau.Sites.Count > 0)
                    {
                        foreach (TreatmentRow tr in diau.TreatmentRow)
                        {
                            if (!tr.IsCancellation && callback(tr))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
    }
    #endregion
}
