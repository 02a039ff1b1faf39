/*
 * Holds the chart's per-patient state and the navigation over _rows, the date-sorted
 * DailyUnitCollection of days. Each day contains CureUnits, which contain DiagnosisUnits, which
 * contain TreatmentRows. Most lookups treat the final day and its final cure unit as the current
 * entry, and the Add methods create any missing day, cure unit or diagnosis unit on demand, so the
 * chain always ends in a usable object. Accounting readers use the AccountInfo stored as ExtraData
 * in a cure unit's AccountRow only when that list holds exactly one entry. DateTime.MinValue and
 * null are the not-found results throughout.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    /// <summary>
    /// Karte のまとめの説明です。
    /// </summary>
    public partial class Karte
    {
		/// <summary>
		/// DateTime.MinValue stands for a date that has not been set.
		/// </summary>
		public DateTime FirstDate = DateTime.MinValue;
		public DateTime LastDate = DateTime.MinValue;

		/// <summary>
		/// Kompletをこなす診療日
		/// </summary>
		public DateTime OrthodonticsDiagnosisStartDate = DateTime.MinValue;
		/// <summary>
		/// Kompletの直前の診療日
		/// </summary>
		public DateTime OrthodonticsDiagnosisPrevDate = DateTime.MinValue;

		public DateTime DynamicTreatmentStartDate = DateTime.MinValue;

        /// <summary>
        /// Kompletに付属した記入欄
        /// </summary>
        SiteUnit _suOrthodontics = new SiteUnit();
        /// <summary>
        /// Kompletの診断内容
        /// </summary>
        ToothCollection _tsOrthodonticsDiagnosis = new ToothCollection();
        /// <summary>
        /// Kompletに付属した装置
        /// </summary>
        ToothCollection _tsOrthodnticAppliance = new ToothCollection();
	
        /// <summary>
        /// 除外対象となる処方URIチェック日付
        /// </summary>
        DateTime _dtExcludeUnset = DateTime.MinValue;
        /// <summary>
        /// 重複処方発行しない処方URIチェック日付
        /// </summary>
        List<DateTime> _listIgnoreRezept = new List<DateTime>(); 
       
		/// <summary>
        /// 新生歯
        /// </summary>
        ToothCollection _ts = new ToothCollection();
        /// <summary>
        /// 残根
        /// </summary>
        ToothCollection _tsRemainingRoot = new ToothCollection();
        /// <summary>
        /// 喪失歯
        /// </summary>
        ToothCollection _et = new ToothCollection();
        /// <summary>
        /// PerioChart
        /// </summary>
        PerioChartCollection _pcds = new PerioChartCollection();
        /// <summary>
        /// 治療経過
        /// </summary>
        DailyUnitCollection _rows = new DailyUnitCollection();
        /// <summary>
        /// 患者プロフィール
        /// </summary>
        ProfileCollection _profiles = new ProfileCollection();
        /// <summary>
        /// 治療内容・保険報酬情報
        /// </summary>
        [XmlIgnore]
        ArrayList _alRemovelArtificialSet = new ArrayList();
        /// <summary>
        /// 患者個人の診療カード番号
        /// </summary>
        public string PatientCodeNumber = "";

        /// <summary>
        /// インスタンスを作成します
        /// </summary>
        public Karte()
        {
        }

        /// <summary>
        /// Searches every day, cure unit and diagnosis unit in date order, comparing with ==.
        /// Returns the CureDate of the first day that holds di, or MinValue when di is absent.
        /// </summary>
        public DateTime GetDate(DiagnosisUnit di)
        {
            foreach (DailyUnit du in _rows)
                foreach (CureUnit cu in du.CureUnitList)
                    foreach (DiagnosisUnit d in cu.DiagnosisUnitList)
                        if (d == di)
                            return du.CureDate;
            return DateTime.MinValue;
        }
        /// <summary>
        /// 当月の初回診療かどうか
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public bool IsFirstTime(DateTime dt,out DateTime dtLast)
        {
            // dtLast is assigned before any return, so the out value is always the latest day with
            // a fee item, or MinValue when there is none.
            dtLast = GetTreatLastDate();
            if(dtLast.Ticks==0)
                return true;
            if(!HasInsuranceTreatment())
                return true;
            // True when dt falls on or after the same day one month later, as computed by
            // AddMonths. For a last fee day of January 31 in a non-leap year the threshold is
            // February 28, so February 27 gives false and February 28 gives true.
            if(dtLast.AddMonths(1).Date <= dt.Date)
                return true;
            return false;
        }

        /// <summary>
        /// カルテの最後の日付取得
        /// </summary>
        /// <returns></returns>
        public DateTime GetLastDate()
        {
            // Because _rows stays sorted ascending, the last element is the latest day even when
            // days were added out of order.
            if(_rows.Count>0)
            {
                DailyUnit du = _rows[_rows.Count-1];
                return du.CureDate;
            }
            return DateTime.MinValue;
        }
        public DateTime GetTreatLastDate()
        {
            // Scans backwards, so the first day whose cure units report a fee item is the latest
            // such day; days with only non-fee entries are skipped.
            for (int i = _rows.Count - 1; i >= 0; i--)
            {
                DailyUnit du = _rows[i];
                if (du.CureUnitList.HasFeeItem())
                    return du.CureDate;
            }
            return DateTime.MinValue;
        }



        /// <summary>
        /// KartepPrintStatus情報を作成する
        /// </summary>
        public void NewPrintStatus()
        {
            // The status object is created once and reused. Later calls only refresh EndLine and
            // leave its page and line counters as they were.
            if (_kps == null)
                _kps = new KartePrintStatus();

            _kps.EndLine = GetRowCount();
        }
        /// <summary>
        /// 行数を取得する
        /// </summary>
        /// <returns></returns>
        public int GetRowCount()
        {
            // The total is the sum of each day's own row count; an empty chart gives 0.
            int i = 0;
            foreach (DailyUnit du in _rows)
                i += du.GetRowCount();
            return i;
        }

        /// <summary>
        /// 投薬Collectionを取得する
        /// </summary>
        /// <param name="iRow"></param>
        /// <param name="mt"></param>
        /// <returns></returns>
        public MedicineRecordBaseCollection GetMedicineCollection(int iRow, MedicineType mt)
        {
            // GetCureUnit maps the row number to its cure unit. A row with none yields an empty
            // collection, never null, so callers can enumerate the result directly.
            CureUnit cu = GetCureUnit(iRow);
            if (cu != null)
                return GetMedicineCollection(cu, mt);
            return new MedicineRecordBaseCollection();
        }
        /// <summary>
        /// 文書パスを取得する
        /// </summary>
        /// <returns></returns>
        public List<string> GetDocumentsPath(DateTime dt)
        {
            List<string> listPath = new List<string>();
            CureUnit cu = GetCureUnit(dt);
            if (cu != null)
            {
                // Only the cure unit that GetCureUnit finds for dt is searched. Rows whose
                // DocPathName is null are skipped; other values, including empty strings, are
                // added in diagnosis and row order.
                foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    foreach (TreatmentRow tr in di.TreatmentRow)
                        if (tr.DocPathName != null)
                            listPath.Add(tr.DocPathName);
            }
            return listPath;
        }
        /// <summary>
        /// 投薬Collectionを取得する
        /// </summary>
        /// <param name="cu"></param>
        /// <returns></returns>
        MedicineRecordBaseCollection GetMedicineCollection(CureUnit cu, MedicineType mt)
        {
            MedicineRecordBaseCollection mc = new MedicineRecordBaseCollection();
            if (cu != null)
            {
                // Every medicine row of the requested type whose ExtraData is a
                // MedicineRecordBaseCollection contributes all its records, so several rows merge
                // into one result. Other ExtraData types are ignored.
                foreach (TreatmentRow tr in cu.MedicineRow)
                    if (tr.MedicineType == mt)
                        if (tr.ExtraData != null)
                            if (tr.ExtraData is MedicineRecordBaseCollection)
                                mc.AddRange((MedicineRecordBaseCollection)tr.ExtraData);
            }
            return mc;
        }

        /// <summary>
        /// 治療行を追加する
        /// </summary>
        /// <returns></returns>
        public TreatmentRow AddTreatmentRow()
        {
            TreatmentRow tr = new TreatmentRow();

            DailyUnit du;
			// Each level reuses the last existing object and creates one only when that level is
			// empty. The new row therefore always lands in the last diagnosis unit of the last
			// cure unit of the latest day.
			if (_rows.Count > 0)
            {
                du = _rows[_rows.Count - 1];
            }
            else
            {
                du = new DailyUnit();
                // Going through AddDailyUnit keeps _rows sorted; since the collection was empty
                // here, the new day is also its last element.
                AddDailyUnit(du);
            }
            CureUnit cu;
            if (du.CureUnitList.Count > 0)
            {
                cu = du.CureUnitList[du.CureUnitList.Count - 1];
            }
            else
            {
                cu = new CureUnit();
                du.CureUnitList.Add(cu);
            }
            DiagnosisUnit di;
            if (cu.DiagnosisUnitList.Count > 0)
            {
                di = cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1];
            }
            else
            {
                di = new DiagnosisUnit();
                AddDiagnosisUnit(cu, di);
            }
            di.TreatmentRow.Add(tr);

            return tr;
        }
        /// <summary>
        /// 最後の診断単位を取得する
        /// </summary>
        /// <returns></returns>
        public DiagnosisUnit GetLastDiagnosisUnit()
        {
            // Returns null as soon as any level from day to diagnosis unit is empty, and creates
            // nothing.
            if (_rows.Count > 0)
            {
                DailyUnit du = _rows[_rows.Count - 1];
                if (du.CureUnitList.Count > 0)
                {
                    CureUnit cu = du.CureUnitList[du.CureUnitList.Count - 1];
                    if (cu.DiagnosisUnitList.Count > 0)
                        return cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1];
                }
            }
            return null;
        }
        /// <summary>
        /// 治療IDに合致する最後の診断単位の複製を取得する
        /// </summary>
        /// <param name="idCure"></param>
        /// <returns></returns>
        public DiagnosisUnit GetLastDiagnosisUnit(int idCure)
        {
            // Searches backwards from the newest day, cure unit and diagnosis unit, so the most
            // recent unit with this CureID wins. The result is a new DiagnosisUnit built from that
            // unit, or null when none matches.
            for (int i = Rows.Count - 1; i >= 0; i--)
            {
                DailyUnit du = Rows[i];
                for (int j = du.CureUnitList.Count - 1; j >= 0; j--)
                {
                    CureUnit cu = du.CureUnitList[j];
                    for (int k = cu.DiagnosisUnitList.Count - 1; k >= 0; k--)
                    {
                        DiagnosisUnit diLast = cu.DiagnosisUnitList[k];
                        if (diLast.CureID == idCure)
                        {
                            return new DiagnosisUnit(diLast);
                        }
                    }
                }
            }
            return null;
        }
		public DateTime FindLastDate(DateTime dt)
		{
            for (int i = Rows.Count - 1; i >= 0; i--)
            {
				DailyUnit du = Rows[i];
                // Compares calendar dates only and returns the date part of the latest day on or
                // before dt. With days on March 1 and March 10, a dt of March 5 at 14:00 gives
                // March 1 at midnight. A dt earlier than every day comes back unchanged, time
                // included.
                if(du.CureDate.Date <= dt.Date )
                    return du.CureDate.Date;
			}
            return dt;
		}
		
		/// <summary>
        /// 最後のCureUnitを取得する
        /// </summary>
        /// <returns></returns>
        public CureUnit GetLastCureUnit()
        {
            // Null when there is no day or the latest day has no cure unit; earlier days are not
            // searched.
            if (_rows.Count > 0)
            {
                DailyUnit du = _rows[_rows.Count - 1];
                if (du.CureUnitList.Count > 0)
                    return du.CureUnitList[du.CureUnitList.Count - 1];
            }
            return null;
        }
        /// <summary>
        /// １つ前のAccountInfoを取得する
        /// </summary>
        /// <param name="cu"></param>
        /// <returns></returns>
        public AccountInfo GetPrevAccountInfo(CureUnit cu)
        {
            if (_rows.Count > 0)
            {
                CureUnit cuPrev = null;
                // Tracks the cure unit visited just before, across day boundaries, so the
                // predecessor of a day's first cure unit is the last cure unit of the previous
                // day.
                foreach (DailyUnit du in _rows)
                {
                    foreach (CureUnit cu2 in du.CureUnitList)
                    {
                        if (cu2 == cu)
                        {
                            // The search stops at cu. It returns null when cu is first, when its
                            // predecessor does not have exactly one account row, or when that row
                            // holds no AccountInfo. A cu that is not in the chart also gives null.
                            if (cuPrev != null && cuPrev.AccountRow.Count == 1)
                                if (cuPrev.AccountRow[0].ExtraData is AccountInfo)
                                    return (AccountInfo)cuPrev.AccountRow[0].ExtraData;
                            return null;
                        }
                        cuPrev = cu2;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Accountを取得
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="icu"></param>
        /// <returns></returns>
        public AccountInfo GetPrevAccountInfo(DateTime dtCure, int icu)
        {
			if(_rows.Count>0)
            {
				AccountInfo ai=null;
				
				// Walks the days newest first and passes over days after dtCure's calendar date.
				for(int i=_rows.Count-1;i>=0;i--)
				{
					DailyUnit du=_rows[i];
					
					//一番直近の診療日
					if(du.CureDate.Date < dtCure.Date)
					{
						// On the nearest earlier day the last cure unit is used, and that day is
						// expected to hold at least one cure unit. A fresh AccountInfo is returned
						// even when that unit has no usable account row.
						ai = new AccountInfo();
						CureUnit cu = du.CureUnitList[du.CureUnitList.Count-1];
						if(cu.AccountRow.Count==1)
						{
							if(cu.AccountRow[0].ExtraData is AccountInfo)
							{
								ai.Add((AccountInfo)cu.AccountRow[0].ExtraData);
							}
						}
						return ai;
					}
					else if(du.CureDate.Date == dtCure.Date)
					{
						// On dtCure's own day, icu is taken as the position of the current cure
						// unit and the one before it is read. With icu 0 this branch is skipped
						// and the loop moves on to the nearest earlier day, whose last cure unit
						// is used instead.
						if(icu-1>=0)
						{
                            ai = new AccountInfo();
                            CureUnit cu = du.CureUnitList[icu - 1];
                            if (cu.AccountRow.Count == 1)
                            {
                                if (cu.AccountRow[0].ExtraData is AccountInfo)
                                {
                                    ai.Add((AccountInfo)cu.AccountRow[0].ExtraData);
                                }
                            }
                            return ai;
                        }
					}
				}
            }
            // Null when there are no days, or when no day before dtCure exists and the same-day
            // branch did not apply.
            return null;
        }

        /// <summary>
        /// AccountInfoを取得する
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public AccountInfo GetAccountInfo(DateRange dr)
        {
            AccountInfo ai = new AccountInfo();
            if (_rows.Count > 0)
            {
                foreach (DailyUnit du in _rows)
                {
                    // DateRange.InRange decides membership from the day's full CureDate.
                    if (dr.InRange(du.CureDate))
                    {
                        foreach (CureUnit cu in du.CureUnitList)
                        {
                            if (cu.AccountRow.Count == 1)
                            {
                                if (cu.AccountRow[0].ExtraData is AccountInfo)
                                {
                                    AccountInfo ai2 = (AccountInfo)cu.AccountRow[0].ExtraData;
                                    // An empty stored AccountInfo is replaced, for the total only,
                                    // by a new one whose Score and InsuranceFee come from GetFee
                                    // in Quick mode. The stored object itself is left unchanged.
                                    if (ai2.IsEmpty())
                                    {
                                        ai2 = new AccountInfo();
                                        int iScore, iInsuranceFee;
                                        GetFee(du, cu, CalculateMode.Quick, null, out iScore, out iInsuranceFee);
                                        ai2.Score = iScore;
                                        ai2.InsuranceFee = iInsuranceFee;
                                    }
                                    ai.Add(ai2);
                                }
                            }
                        }
                    }
                }
            }
            // Returns an empty AccountInfo rather than null when no day falls in the range.
            return ai;
        }



        /// <summary>
        /// 最後のAccountInfoを取得
        /// </summary>
        /// <returns></returns>
        public AccountInfo GetLastAccountInfo()
        {
            if (_rows.Count > 0)
            {
                for (int i = _rows.Count - 1; i >= 0; i--)
                {
                    DailyUnit du = _rows[i];
                    for (int j = du.CureUnitList.Count - 1; j >= 0; j--)
                    {
                        CureUnit cu = du.CureUnitList[j];
                        if (cu.AccountRow.Count == 1)
                        {
                            if (cu.AccountRow[0].ExtraData is AccountInfo)
                            {
                                AccountInfo ai = (AccountInfo)cu.AccountRow[0].ExtraData;
                                // Searches backwards through days and cure units for the first
                                // account that is not empty or records Income above 0. It returns
                                // that stored object itself, so changes made by the caller reach
                                // the chart.
                                if (!ai.IsEmpty() || ai.Income > 0)
                                    return ai;
                            }
                        }
                    }
                }
            }
            return null;
        }

		/// <summary>
		/// 最後の未収金・不一致額を取得
		/// </summary>
		/// <returns></returns>
        public bool GetLastUncollect(ref int iUncollect, ref int iUnmatch, ref DateTime dt)
		{
			if(_rows.Count>0)
			{
				// Only the latest cure unit of the latest day is checked; amounts outstanding on
				// earlier entries are not found.
				DailyUnit du = _rows[_rows.Count-1];
				if(du.CureUnitList.Count>0)
				{
					CureUnit cu = du.CureUnitList[du.CureUnitList.Count-1];
					if(cu.AccountRow.Count==1)
					{
						if(cu.AccountRow[0].ExtraData is AccountInfo)
						{
							AccountInfo ai = (AccountInfo)cu.AccountRow[0].ExtraData;
							// When both amounts are 0, or no AccountInfo is present, the ref
							// arguments keep the caller's values and false is returned.
							if(ai.OutstandingFee != 0 || ai.UnmatchAmount != 0)
							{
                                iUncollect = ai.OutstandingFee;
                                iUnmatch = ai.UnmatchAmount;
                                dt = du.CureDate;
                                return true;
                            }
                        }
					}
				}
			}
            return false;
        }

        /// <summary>
        /// CureUnitを追加する
        /// </summary>
        /// <param name="iRow"></param>
        /// <returns></returns>
        public CureUnit AddCureUnit(int iRow)
        {
			// Returns the cure unit at iRow when GetCureUnit finds one. Otherwise it falls back to
			// the latest cure unit, creating a day and a cure unit only if they are missing, so a
			// new unit appears only when none exists.
			CureUnit cu = GetCureUnit(iRow);

			if(cu==null)
			{
				DailyUnit du;
				
				if (_rows.Count > 0)
					du = _rows[_rows.Count - 1];
				else
				{
					du = new DailyUnit();
					AddDailyUnit(du);
				}

				if (du.CureUnitList.Count > 0)
				{
					cu = du.CureUnitList[du.CureUnitList.Count - 1];
				}
				else
				{
					cu = new CureUnit();
					du.CureUnitList.Add(cu);
				}
			}
			return cu;
        }
        /// <summary>
        /// CureUnitを追加する
        /// </summary>
        /// <returns></returns>
        public CureUnit AddCureUnit()
        {
            // Always appends a new cure unit to the latest day, creating the first day when the
            // chart is empty.
            CureUnit cu = new CureUnit();

            DailyUnit du;

            if (_rows.Count > 0)
                du = _rows[_rows.Count - 1];
            else
            {
                du = new DailyUnit();
				AddDailyUnit(du);
			}
            du.CureUnitList.Add(cu);

            return cu;
        }
        /// <summary>
        /// DailyUnitを追加する
        /// </summary>
        /// <param name="du"></param>
        /// <returns></returns>
        public DailyUnit AddDailyUnit(DailyUnit du)
        {
            // DailyUnitCollection.Add drops a unit it already contains and re-sorts by date. du is
            // returned even when it was not added, and it may not end up last.
            _rows.Add(du);
            return du;
        }

        /// <summary>
        /// 外部データ付属
        /// </summary>
        /// <param name="idCure"></param>
        /// <returns></returns>
        object GetArtificialObjectCore(int idCure)
        {
            // Returns the first ArtificialObject with this CureID, skipping entries of other
            // types; a null set gives null.
            if (_alArtificialSet != null)
                foreach (object obj in _alArtificialSet)
                {
                    if (obj is ArtificialObject)
                    {
                        ArtificialObject ao = (ArtificialObject)obj;
                        if (ao.CureID == idCure)
                            return obj;
                    }
                }
            return null;
        }
        /// <summary>
        /// 外部データ付属
        /// </summary>
        /// <param name="idCure"></param>
        /// <returns></returns>
        public object GetArtificialObject(int idCure)
        {
            object obj = GetArtificialObjectCore(idCure);
            if (obj != null)
                return ((ArtificialObject)obj).Data;
            return null;
        }
        /// <summary>
        /// 外部データ付属
        /// </summary>
        /// <param name="idCure"></param>
        /// <returns></returns>
        public bool RemoveArtificialObject(int idCure)
        {
            object obj = GetArtificialObjectCore(idCure);
            if (obj != null)
            {
                // Only the first matching entry is removed; the return value tells whether one was
                // found.
                _alArtificialSet.Remove(obj);
                return true;
            }
            return false;
        }
        /// <summary>
        /// KarteOutlineを生成する
        /// </summary>
        /// <returns></returns>
        public KarteOutline CreateKarteOutline()
        {
            KarteOutline ko = new KarteOutline();

            // The first pass hands the sites of every diagnosis unit to AddSites before any row is
            // built. The count passed to MakeCells in the second pass is therefore taken after all
            // sites have been registered.
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                        ko.AddSites(di.Sites);
            }
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        if (!String.IsNullOrEmpty(di.ActivityName))
                        {
                            // AddSites returns the row index for these sites, which picks the
                            // single cell that receives the activity and its completion flag. Each
                            // diagnosis unit with a non-empty ActivityName yields its own
                            // OutlineRow.
                            int idxRow = ko.AddSites(di.Sites);

                            OutlineRow or = new OutlineRow();
                            or.CureDate = du.CureDate;
                            or.MakeCells(ko.SitesList.Count);
                            or.Cells[idxRow].Activitiy = di.ActivityName;
                            or.Cells[idxRow].Completed = di.Completed;
                            ko.AddRow(or);
                        }
                    }
                }
            }
            return ko;
        }

        /// <summary>
        /// チェック用データ
        /// </summary>
        public struct CheckData
        {
            public int CodeNumber;
            public int Multiple;
            public DateTime Date;

            public CheckData(int iCodeNumber, int iMultiple, DateTime dt)
            {
                CodeNumber = iCodeNumber;
                Multiple = iMultiple;
                Date = dt;
            }
        }

        /// <summary>
        /// 病名の出現回数
        /// </summary>
        public class DiseaseFreq
        {
            public int CodeNumber;
            public int Count;

            public DiseaseFreq(int iCodeNumber)
            {
                CodeNumber = iCodeNumber;
                // Count starts at 1 because an instance is created on the first occurrence of a
                // code.
                Count = 1;
            }
        }
    }
}
