/*
 * Holds a patient's chart (teeth, profiles, daily treatment rows, print settings) and turns it
 * into print data and check results. GenerateRezeptData takes one insurance profile of a month and
 * copies the daily rows inside that profile's date range. When the month holds several profiles,
 * it adds a code for the change of profile, then totals the amounts and merges special-comment
 * codes. Special comments travel as strings of two-digit numbers, which GetSpecialCommentInt
 * splits into sorted integers. GetCheckResult folds every treatment code into CheckData totals
 * through MergeCheckData and runs the count, days, age, combination and list-based checks over
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using GarreRen.AllaRa.GovernmentMaster;
using GarreRen.AllaRa.Properties;

namespace GarreRen.AllaRa
{
	[Serializable]
	public partial class Karte
	{
		private OrthodonticsAppliance _oa;
		public bool Imported;
		/// <summary>
		/// Filled with new collections by SetPrintKarteSiteUnit; GetPrintKarteSiteUnit hands it
		/// back only when it holds exactly 15 entries.
		/// </summary>
		private ArrayList _alPrintKarteSites;
		private KartePrintStatus _kps;
		private DiseaseStatus _ds;
		private string _strReason;
		private bool _bShowPrimaryTooth;
		public bool IsSurgical;
		public bool IsNurse;
		public int AcuteResponse;	// なんちゃって管理、急性期対応率
		private ArrayList _alArtificialSet; // 人工歯セット
		private object _tag;
		private int _iPStage;

		public SiteUnit OrthodonticsSite
		{
			get { return this._suOrthodontics; }
			set { this._suOrthodontics = value; }
		}

		//------------------------------------------
		//	矯正を行っているかのどうかを返します
		//------------------------------------------
		public bool IsOrthodontics
		{
			// A site whose disease list is empty counts as no orthodontics, the same as a null
			// site.
			get
			{
				if (this._suOrthodontics != null)
				{
					if (this._suOrthodontics.DiseaseUnitList.Count > 0)
						return true;
				}
				return false;
			}
		}
		public ToothCollection OrthodonticsDiagnosisTeeth
		{
			get { return this._tsOrthodonticsDiagnosis; }
			set { this._tsOrthodonticsDiagnosis = value; }
		}
		public ToothCollection OrthodonticsApplianceTeeth
		{
			get { return this._tsOrthodnticAppliance; }
			set { this._tsOrthodnticAppliance = value; }
		}
		public OrthodonticsAppliance OrthodonticsAppliance
		{
			get { return this._oa; }
			set { this._oa = value; }
		}
		public ArrayList PrintKarteSites
		{
			get { return this._alPrintKarteSites; }
			set { this._alPrintKarteSites = value; }
		}
		public KartePrintStatus PrintStatus
		{
			get { return this._kps; }
			set { this._kps = value; }
		}
		public DiseaseStatus DiseaseStatus
		{
			get { return this._ds; }
			set { this._ds = value; }
		}
		public string Reason
		{
			get { return this._strReason; }
			set { this._strReason = value; }
		}
		public DateTime ExcludeUnset
		{
			get { return this._dtExcludeUnset; }
			set { this._dtExcludeUnset = value; }
		}
		public List<DateTime> IgnorePrintRezeptList
		{
			get { return this._listIgnoreRezept; }
			set { this._listIgnoreRezept = value; }
		}
		public ToothCollection TeethStatus
		{
			get { return this._ts; }
			set { this._ts = value; }
		}
		public ToothCollection RemainingRootOnDenture
		{
			get { return this._tsRemainingRoot; }
			set { this._tsRemainingRoot = value; }
		}
		public ToothCollection ExceptionTeeth
		{
			get { return this._et; }
			set { this._et = value; }
		}
		public PerioChartCollection PerioCharts
		{
			get { return this._pcds; }
			set { this._pcds = value; }
		}
		public DailyUnitCollection Rows
		{
			get { return this._rows; }
			set { this._rows = value; }
		}
		public bool ShowPrimaryTooth
		{
			get { return this._bShowPrimaryTooth; }
			set { this._bShowPrimaryTooth = value; }
		}
		public ProfileCollection Profiles
		{
			get { return this._profiles; }
			set { this._profiles = value; }
		}
		public ArrayList ArtificialSetList
		{
			get { return this._alArtificialSet; }
			set { this._alArtificialSet = value; }
		}
		/// <summary>
		/// Left out of XML serialization, so this list is not written or read by XmlSerializer.
		/// </summary>
		[XmlIgnore]
		public ArrayList RemovelArtificialSetList
		{
			get { return this._alRemovelArtificialSet; }
			set { this._alRemovelArtificialSet = value; }
		}

		public object Tag
		{
			get { return this._tag; }
			set { this._tag = value; }
		}
		public int PStage
		{
			get { return this._iPStage; }
			set { this._iPStage = value; }
		}
		public bool AllowPrintRezept(DateTime dt)
		{
			// Only year and month are compared, so any single entry in a given month blocks every
			// day of that month.
			return (from n in _listIgnoreRezept where n.Year == dt.Year && n.Month == dt.Month select n).Count() == 0;
		}

		//--------------------------------------
		//	新規作成
		//--------------------------------------
		public void New()
		{
			// The outer loop casts 0..3 to JawParts and the inner 49..56 to ToothTypes, giving 4 ×
			// 8 = 32 sites. Only the type-56 site of each part gets IsMT. The sites are appended
			// to _ts without clearing it first.
			for(int i = 0;i < 4;++i)
			{
				for(int j = 49;j <= 56;++j)
				{
					ToothSite ts = new ToothSite((JawParts)i,(ToothTypes)j);

					ts.IsMT = j == 56;
					this._ts.Add(ts);
				}
			}
		}

		//----------------------------------------------
		//	レセプトに印刷できる保健区分であるかを調べる。
		//----------------------------------------------
		private string NormalizeInsuranceType(Profile profile)
		{
			// Reduces the insurance type to the labels the profile-change switch in
			// GenerateRezeptData tests. 社保, 自費 and 国保 pass through and 退職者 becomes 国保. 公費 becomes
			// 生保 only when PublicNumber has 8 characters starting with "12". Anything else,
			// including other 公費 numbers, gives an empty string.
			string strInsuranceType = profile.GetProfileItemString("InsuranceType");

			// 一部健康保険を健康保険として扱う
			switch(strInsuranceType)
			{
				case "社保":	// 社会保険
				case "自費":	// 自費
				case "国保":	// 国民健康保険
					return strInsuranceType;
				case "退職者": // 退職者
					return "国保";
				case "公費":
					strInsuranceType = profile.GetProfileItemString("PublicNumber");
					if(strInsuranceType.Length == 8 && strInsuranceType.Substring(0,2) == "12")
						return "生保";
					break;
			}
			return "";
		}

		//--------------------------------------
		//	印刷用カルテ欄をセットする
		//--------------------------------------
		public void SetPrintKarteSiteUnit(PrintKarteSiteUnitCollection[] pksus)
		{
			// A null argument clears the stored list rather than keeping the old one. Otherwise
			// each entry is stored as a new collection built from the caller's one.
			if(pksus == null)
			{
				this._alPrintKarteSites = null;
				return;
			}
			this._alPrintKarteSites = new ArrayList();
			foreach(PrintKarteSiteUnitCollection pksuc in pksus)
				this._alPrintKarteSites.Add(new PrintKarteSiteUnitCollection(pksuc));
		}

		//--------------------------------------
		//	乳歯表示のチェック項目の初期値を返す
		//--------------------------------------
		public bool GetPrimaryToothDefaultCheck()
		{
			// True while the age at Global.Now is under 6: age 5 checks it, age 6 does not.
			return Profiles.GetAge(Global.Now) < 6;
		}

		//--------------------------------------
		//	印刷用カルテ欄を取得する
		//--------------------------------------
		public PrintKarteSiteUnitCollection[] GetPrintKarteSiteUnit()
		{
			// Any count other than 15 counts as unset and yields null. The catch also turns a
			// failed typed ToArray, caused by an entry of another type, into null.
			if(this._alPrintKarteSites == null || this._alPrintKarteSites.Count != 15)
				return null;
			try
			{
				return (PrintKarteSiteUnitCollection[])this._alPrintKarteSites.ToArray(typeof(PrintKarteSiteUnitCollection));
			}
			catch
			{
			}
			return null;
		}

		//--------------------------------------
		//	特異の算定が「災害・避難退去等に対する臨時的な取り扱い」の
		//	ものであるかを返します。
		//--------------------------------------
		public static bool IsNationalDisasterAct(Profile profile)
		{
			// Looks for codes 96 and 97 in the profile's RezeptComment; the string overload below
			// tests the same pair on a raw comment string.
			if(IsSpecialComment(profile, 96))
				return true;
			if (IsSpecialComment(profile, 97))
				return true;
			return false;
		}

		public static bool IsNationalDisasterAct(string strSpecialComment)
		{
			foreach (int iSpecialComment in GetSpecialCommentInt(strSpecialComment))
			{
				if (iSpecialComment == 96 || iSpecialComment == 97)
					return true;
			}
			return false;
		}

		public static bool IsSpecialComment(Profile profile, int iSpecialComment)
		{
			// Compares whole integers, so "0596" matches both 5 and 96.
			foreach(int i in GetSpecialCommentInt(profile.GetProfileItemString("RezeptComment")))
			{
				if(i == iSpecialComment)
					return true;
			}
			return false;
		}

		public static string GetSpecialComment(string strSpecialComment)
		{
			// Rebuilds the comment as zero-padded pairs in ascending order and drops pairs that
			// are not numbers, e.g. "9705" gives "0597".
			StringBuilder sb = new StringBuilder();

			foreach(int i in GetSpecialCommentInt(strSpecialComment))
				sb.Append(String.Format("{0:D2}", i));
			return sb.ToString();
		}

		public static int[] GetSpecialCommentInt(string strSpecialComment)
		{
			List<int> l = new List<int>();

			if (!String.IsNullOrEmpty(strSpecialComment))
			{
				// Reads two-character pairs from the start and keeps those int.TryParse accepts,
				// then sorts them, so "4008" gives [8, 40]; a null or empty string gives an empty
				// array.
				for (int i = 0; i < strSpecialComment.Length; i += 2)
				{
					int j; 
					if(int.TryParse(strSpecialComment.Substring(i, 2), out j))
						l.Add(j);
				}
				l.Sort();
			}
			return l.ToArray();
		}

		//--------------------------------------
		//	レセプトデータを作成する
		//--------------------------------------
		public RezeptPrintData GenerateRezeptData(DateTime dt, int iProfile, bool bCalcOwnExpense)
		{
			// Outline and burden data come from the profile at index iProfile within dt's month.
			RezeptPrintData rpd = new RezeptPrintData(this, dt);

			rpd.Outline = GenerateRezeptOutlineData(dt, iProfile);
			Profile profile = Profiles.GetProfile(dt.Year, dt.Month, iProfile);
			rpd.BurdenData = profile.BurdenData;

			int iProfileCount = Profiles.GetProfileCount(dt.Year, dt.Month);		// 月でのプロファイル数を得る
			int iProfileItemTreatment = 0;													// 月跨ぎの初診料追加用
			// When another profile follows this one in the same month, ProfileIndex moves to it
			// and a code is chosen from both normalized types and insurance numbers. A change of
			// number within 社保 or within 国保, a switch between the two, or a following 生保 or 自費
			// profile each select one code. For example, this profile 国保 followed by 社保 gives
			// 4241. Same type and number, or an unmatched label, leaves 0 and nothing is added.
			if (iProfileCount > 1 && iProfile < (iProfileCount - 1))				// 月跨ぎ
			{
				rpd.ProfileIndex = iProfile + 1;
				Profile profileNext = Profiles.GetProfile(dt.Year, dt.Month, iProfile + 1);
				String strInsurance = NormalizeInsuranceType(profileNext);
				String strProfileType = NormalizeInsuranceType(profile);
				String strNextNumber = profileNext.GetProfileItemString("InsuranceNumber");
				String strNumber = profile.GetProfileItemString("InsuranceNumber");
			
				switch(strInsurance)
				{
					case "社保":
						switch(strProfileType)
						{
							case "社保":
								if(strNextNumber != strNumber)
									iProfileItemTreatment = 4245;
								break;
							case "国保":
								iProfileItemTreatment = 4241;
								break;
						}
						break;
					case "国保":
						switch(strProfileType)
						{
							case "国保":
								if(strNextNumber != strNumber)
									iProfileItemTreatment = 4246;
								break;
							case "社保":
								iProfileItemTreatment = 4242;
								break;
						}
						break;
					case "生保":
						iProfileItemTreatment = 4243;
						break;
					case "自費":
						iProfileItemTreatment = 4244;
						break;
				}
			}
			// Rows are taken below only when their cure date falls inside this range, comparing
			// dates without time.
			DateRange drProfile = Profiles.GetProfileDateRange(dt.Year, dt.Month, iProfile);

			// レセプト印刷年月
			rpd.InsuranceType = Util.GetInsuranceString(profile);

			// 保健種別を得る
			String strInsuranceType = profile.GetProfileItemString("InsuranceType");
			// 社保 and 公費 mark social insurance, and 国保, 退職者 and 後期高齢者 mark the other group. Any
			// other type returns early with only outline and burden set, unless bCalcOwnExpense is
			// true; then it continues with IsInsurance false.
			if(strInsuranceType == "社保" || strInsuranceType == "公費")
				rpd.IsSocialInsurance = true;
			else if (strInsuranceType == "国保" || strInsuranceType == "退職者" || strInsuranceType == "後期高齢者")
				rpd.IsSocialInsurance = false;
			else
			{
				if(!bCalcOwnExpense)
					return rpd;
				rpd.IsInsurance = false;
			}
			rpd.DailyUnitList.Clear();

			bool bInfant = false;
			bool bExtraFee = false;
			foreach(DailyUnit d in this.Rows)
			{
				if (d.CureDate.Date >= drProfile.Start.Date && d.CureDate.Date <= drProfile.End.Date)
				{
					// StripCancelTreatment runs on the new DailyUnit built from d rather than on
					// d. A result of 0 or less leaves the day out, and the infant and extra-fee
					// checks below still read d.
					DailyUnit du = new DailyUnit(d);

					if (du.StripCancelTreatment() <= 0)
						continue;
					rpd.DailyUnitList.Add(du);

					// 乳幼児の特例があるかをチェック
					if (profile.IsInfant(d.CureDate))
						bInfant = true;

					// 乳幼児の特例3以外に時間外、休日、深夜(再診療報酬も含めて)
					foreach (CureUnit cu in d.CureUnitList)
					{
						// An extra fee sets both flags, so bInfant can be true here even when
						// IsInfant was false for every day.
						if (cu.HasExtraFee(d.CureDate))
						{
							bInfant = true;
							bExtraFee = true;
						}
					}
				}
			}
			if (rpd.DailyUnitList.Count > 0)
			{
				DailyUnit duFirst = rpd.DailyUnitList[0];

				// For an orthodontic chart, a diagnosis unit holding a new site built from the
				// orthodontic site, with its teeth cleared, goes in front of the first cure unit
				// of the first day. This happens only when that cure unit already has a diagnosis
				// unit.
				if (duFirst.CureUnitList.Count > 0 && this.IsOrthodontics && duFirst.CureUnitList[0].DiagnosisUnitList.Count > 0)
				{
					DiagnosisUnit du = new DiagnosisUnit();
					SiteUnit su = new SiteUnit(this._suOrthodontics);

					su.Teeth.Clear();
					du.Sites.Add(su);
					duFirst.CureUnitList[0].DiagnosisUnitList.Insert(0, du);
				}
			}
			if (rpd.DailyUnitList.Count > 0 && iProfileItemTreatment > 0)
			{
				// The profile-change code is added only when the rows carry no first fee. It goes
				// in as a one-count treatment row on the last diagnosis unit of the last cure unit
				// of the last day, and is skipped if any of those lists is empty.
				if (!rpd.DailyUnitList.HasFirstFee(new DateTime()))
				{
					DailyUnit duLast = rpd.DailyUnitList[rpd.DailyUnitList.Count - 1];

					if (duLast.CureUnitList.Count > 0)
					{
						CureUnit cu = duLast.CureUnitList[duLast.CureUnitList.Count - 1];

						if (cu.DiagnosisUnitList.Count > 0)
						{
							DiagnosisUnit du = cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1];
							TreatmentRow tr = new TreatmentRow();
							TreatmentUnit tu = new TreatmentUnit();

							tu.CodeNumber = iProfileItemTreatment;
							tu.Multiple = 1;
							tr.TreatmentUnitList.Add(tu);
							du.TreatmentRow.Add(tr);
						}
					}
				}
			}
			int iRealAmount, iAmount;
			// RealAmount goes through GetRealAmount with the profile's valid date clipped by
			// GetSafeValidDate to the end of dt's month window.
			GetTotalFee(drProfile, out iRealAmount, out iAmount);
			rpd.RealAmount = this.GetRealAmount(this.GetSafeValidDate(dt, profile), iRealAmount);
			rpd.Amount = iAmount;
			// With several profiles in the month, a non-negative GetRealAmount over the profile
			// range replaces both amounts; a negative result keeps the totals from GetTotalFee.
			if(iProfileCount > 1)
			{
				int iCalcAmount = GetRealAmount(drProfile);

				if(iCalcAmount >= 0)
				{
					rpd.Amount = iCalcAmount;
					rpd.RealAmount = iCalcAmount;
				}
			}
			ProfileItem pi = profile.GetProfileItem("HouseCall");
			string rc = profile.GetProfileItemString("RezeptComment");
			if (pi != null && pi.Value is HouseCallType &&
				(HouseCallType)pi.Value == HouseCallType.Institution)
			{
				// Each code goes into outline field 38 through AddSpecailComment, which skips
				// codes already there. It is also appended to SpecialComment, which is not checked
				// for repeats.
				this.AddSpecailComment(rpd, "09");
				rpd.SpecialComment += "09";
			}
			if (pi != null && pi.Value is HouseCallType &&
				(HouseCallType)pi.Value == HouseCallType.AgedHouse)
			{
				this.AddSpecailComment(rpd, "08");
				rpd.SpecialComment += "08";
			}
			// The "20" code needs all three conditions: outline field 37 equal to "8高外一", benefit
			// rate 80 and burden rate 20.
			if (rpd.Outline[37] == "8高外一" &&
				rpd.BurdenData.BenefitRate == 80 &&
				rpd.BurdenData.BurdenRate == 20)
			{
				this.AddSpecailComment(rpd, "20");
				rpd.SpecialComment += "20";
			}
			// bInfant writes "40" only into field 38 and bExtraFee only into SpecialComment. An
			// extra fee sets both flags and so reaches both, while an infant case alone reaches
			// only the outline.
			if (bInfant)
			{
				this.AddSpecailComment(rpd, "40");
			}
			if (bExtraFee)
			{
				rpd.SpecialComment += "40";
			}
			// The profile's own comment goes last: appended whole to SpecialComment and merged
			// pair by pair into field 38.
			if ("" != rc)
			{
				rpd.SpecialComment += rc;
				this.AddSpecailComment(rpd, rc);
			}
			// Computed after the amounts are final, because it takes rpd.GetAmount() as input.
			rpd.Certificate = profile.GetCertificate(dt, rpd.GetAmount());
			return rpd;
		}
		private DateTime GetSafeValidDate(DateTime dtTarget, Profile pr)
		{
			// A valid date on or after dtTarget plus one month becomes the day before that point,
			// e.g. the last day of the month for a target on the 1st; earlier dates pass
			// unchanged.
			DateTime dt = pr.GetSafeValidDate();

			if (dt >= dtTarget.AddMonths(1))
				return dtTarget.AddMonths(1).AddDays(-1);
			return dt;
		}

		public List<RezeptTargetDateItem> GenerateRezeptTargetList(DateTime dtTarget)
		{
			List<RezeptTargetDateItem> list = new List<RezeptTargetDateItem>();

			// Walks rows from last to first, skipping rows dated on or after dtTarget and months
			// already listed. A new month adds one item per profile in that month, or one item for
			// index 0 when the month has none.
			for (int i = this._rows.Count - 1; i >= 0; i--)
			{
				DailyUnit du = this._rows[i];

				if (du.CureDate.Date >= dtTarget)
					continue;
				var f = from n in list where du.CureDate.Year == n.TargetDate.Year && du.CureDate.Month == n.TargetDate.Month select n;
				if (f.Count() > 0)
					continue;

				int profileCount = this.Profiles.GetProfileCount(du.CureDate.Year, du.CureDate.Month);
				if (profileCount == 0)
					profileCount = 1;
				for (int j = 0; j < profileCount; j++)
				{
					Profile dpr = this.Profiles.GetProfile(du.CureDate.Year, du.CureDate.Month, j);
					String strInsuranceType = Util.GetInsuranceString(dpr);

					list.Add(new RezeptTargetDateItem(this.PatientCodeNumber,
						dpr.GetProfileItemString("InsuranceNumber"), strInsuranceType, 
						du.CureDate, j));
				}
			}
			return list;
		}

		private void AddSpecailComment(RezeptPrintData rpd, string strAdd)
		{
			// Field 38 is parsed once, so pairs within strAdd are checked only against what was
			// there before the call: adding "4040" to a field without 40 appends "4040".
			int[] ilist = GetSpecialCommentInt(rpd.Outline[38]);
			for (int i = 0; i < strAdd.Length; i += 2)
			{
				string strTmp = strAdd.Substring(i, 2);

				if (!ilist.Contains(int.Parse(strTmp)))
				{
					rpd.Outline[38] += strTmp;
				}
			}
		}

		//--------------------------------------
		//	サマリーのデータを作成する
		//--------------------------------------
		public RezeptPrintData GenerateSummaryData(DateTime dt, int iProfile)
		{
			// Same outline and burden setup as GenerateRezeptData without rows or amounts, but any
			// other insurance type returns null instead of partial data.
			RezeptPrintData rpd = new RezeptPrintData(this, dt);

			rpd.Outline = GenerateRezeptOutlineData(dt, iProfile);
			Profile profile = Profiles.GetProfile(dt.Year, dt.Month, iProfile);
			rpd.BurdenData = profile.BurdenData;

			// 保健種別を得る
			String strInsuranceType = profile.GetProfileItemString("InsuranceType");
			if(strInsuranceType == "社保" || strInsuranceType == "公費")
				rpd.IsSocialInsurance = true;
			else if (strInsuranceType == "国保" || strInsuranceType == "退職者" || strInsuranceType == "後期高齢者")
				rpd.IsSocialInsurance = false;
			else
				return null;
			return rpd;
		}

		//--------------------------------------
		//	患者授受カルテのデータを作成する
		//--------------------------------------
		public KartePrintData GenerateKarteData(DateTime dt)
		{
			KartePrintData kpd = new KartePrintData(this, dt);

			kpd.Outline = GenerateKarteOutlineData(dt);
			return kpd;
		}

		/// <summary>
		/// Keeps one entry per code: each unit adds its Multiple to the matching entry and moves
		/// that entry's Date forward to dt if later, otherwise a new entry is appended. For
		/// example, code 100 ×1 then ×2 on a later day gives one entry of 3 with the later date.
		/// </summary>
		private void MergeCheckData(DateTime dt, TreatmentRow tr, ArrayList al)
		{
			foreach(TreatmentUnit tu in tr.TreatmentUnitList)
			{
				bool bMatched = false;
				for(int i = 0;i < al.Count;++i)
				{
					CheckData c = (CheckData)al[i];

					if (c.CodeNumber == tu.CodeNumber)
					{
						bMatched = true;
						c.Multiple += tu.Multiple;
						if (c.Date < dt)
							c.Date = dt;
						al[i] = c;
						break;
					}
				}
				if (!bMatched)
					al.Add(new CheckData(tu.CodeNumber, tu.Multiple, dt));
			}
		}

		private void MergeMedicineRecord(TreatmentRow tr, DateTime dt, ArrayList al)
		{
			// Records flagged IsCommoneName are skipped; every other record is wrapped in a
			// one-unit row so it merges by its own code and count.
			MedicineRecordBaseCollection mrc = (MedicineRecordBaseCollection)tr.ExtraData;
			
			foreach(MedicineRecordBase mr in tr.ExtraData as MedicineRecordBaseCollection)
			{
				if (!mr.IsCommoneName)
				{
					TreatmentRow trow = new TreatmentRow();
					TreatmentUnit tu = new TreatmentUnit();

					tu.CodeNumber = mr.CodeNumber;
					tu.Multiple = mr.Multiple;
					trow.TreatmentUnitList.Add(tu);
					this.MergeCheckData(dt, trow, al);
				}
			}
		}

	
		/// <summary>
		/// Returns null when no row falls in dt's month, otherwise the list of KarteCheckItem,
		/// possibly empty. arlActs holds this month's totals and arlActsAllSum totals from
		/// GetFirstDate to month end. duc gathers disease units from the orthodontic site and from
		/// this month's sites.
		/// </summary>
		public ArrayList GetCheckResult(DateTime dt, bool bIgnoreActivityError, bool bIgnoreDirectInput)
		{
			ArrayList arlKarteError = new ArrayList();
			ArrayList arlActs = new ArrayList();
			ArrayList arlActsAllSum = new ArrayList();
			bool bExceptUnset = false;
			DateTime dtFirst = this.GetFirstDate();
			// The first of dt's month plus one month minus one day gives the last day of that
			// month, whatever day dt is.
			DateRange dr = new DateRange(dtFirst, new DateTime(dt.Year, dt.Month, 1).AddMonths(1).AddDays(-1));
			DiseaseUnitCollection duc = new DiseaseUnitCollection();
			// Loaded once and used only to name medicine codes in the disease check below.
			MedicineRecordCollection mr = MasterBase.Master.MedicineMaster.GetMedicineRow(Global.Now, true);

			duc.AddRange(this.OrthodonticsSite.DiseaseUnitList);
			foreach(DailyUnit du in this.Rows)
			{
				if (du.CureDate.Year == dt.Year && du.CureDate.Month == dt.Month)
				{
					bExceptUnset = true;
					foreach(CureUnit cu in du.CureUnitList)
					{
						foreach (TreatmentRow tr in cu.BasicFeeRow)
						{
							MergeCheckData(du.CureDate, tr, arlActs);
						}
						foreach(DiagnosisUnit diu in cu.DiagnosisUnitList)
						{
							foreach(SiteUnit su in diu.Sites)
							{
								duc.AddRange(su.DiseaseUnitList);
							}
							foreach(TreatmentRow tr in diu.TreatmentRow)
							{
								if(tr.ExtraData is MedicineRecordBaseCollection)
								{
									this.MergeMedicineRecord(tr, du.CureDate, arlActs);
								}
								else
								{
									if(!tr.IsCancellation)
									{
										// A direct-input message is dropped by bIgnoreDirectInput
										// and any other message by bIgnoreActivityError; cancelled
										// rows and medicine rows are not reported here.
										if(tr.ErrorMessage != null && "" != tr.ErrorMessage)
										{
											bool bIsDunput = tr.ErrorMessage == "直接入力で登録された処置です";
											if((bIsDunput && !bIgnoreDirectInput) || (!bIsDunput && !bIgnoreActivityError))
											{
												KarteCheckItem item = new KarteCheckItem(du.CureDate, tr.ErrorMessage);
												arlKarteError.Add(item);
											}
										}
									}
								}
								// A single-site row accepted by IsPExamineOnly adds the warning
								// below when the site's only disease passes IsP and its teeth
								// include a primary tooth.
								if (GlobalMethod.IsPExamineOnly(tr))
								{
									if (diu.Sites.Count == 1)
									{
										SiteUnit su = diu.Sites[0];

										if(su.DiseaseUnitList.Count == 1 && GlobalMethod.IsP(su.DiseaseUnitList[0].CodeNumber) 
											&& su.Teeth.HasPrimaryTooth())
										{
											KarteCheckItem item = new KarteCheckItem(du.CureDate, "P病名の歯周検査部位に乳歯が含まれています。混合歯列期歯周検査の算定でなくてよろしいですか？確認して下さい。");
											arlKarteError.Add(item);
										}
									}
								}
								MergeCheckData(du.CureDate, tr, arlActs);
							}
						}
						foreach(TreatmentRow tr in cu.MedicineRow)
						{
							if(tr.ExtraData is MedicineRecordBaseCollection)
							{
								this.MergeMedicineRecord(tr, du.CureDate, arlActs);
							}
						}
					}
				}
				// The long-range totals cover basic-fee and diagnosis treatment rows only, with no
				// medicine records or MedicineRow.
				if(dr.InRange(du.CureDate))
				{
					foreach(CureUnit cu in du.CureUnitList)
					{
						foreach (TreatmentRow tr in cu.BasicFeeRow)
						{
							MergeCheckData(du.CureDate, tr, arlActsAllSum);
						}
						foreach(DiagnosisUnit diu in cu.DiagnosisUnitList)
						{
							foreach(TreatmentRow tr in diu.TreatmentRow)
							{
								MergeCheckData(du.CureDate, tr, arlActsAllSum);
							}
						}
					}
				}
			}
			if(duc.Count == 0)
			{
				arlKarteError.Add(new KarteCheckItem(new DateTime(), "傷病名の登録がありません。必ず１つ以上傷病名を登録して下さい。"));
			}
			if(bExceptUnset)
			{
				// iDays starts from GetDays and grows by the counts of codes 76, 77 and 4230: 4
				// days plus one 76 gives 5, the limit used by the days check and by Days items.
				int iDays = this.GetDays(dt);
				Profile prr = Profiles.GetProfile(dt);
				int iAge = prr.GetAge(dt);
				string strRes;
				string strName = prr.GetProfileItemString("Name");

				if(!Util.IsERezeptValidString(strName))
					arlKarteError.Add(new KarteCheckItem(new DateTime(), "氏名に電子レセプトで使用できない文字が含まれています。電子レセプトには「ふりがな」を記録します。"));

				foreach(CheckData c in arlActsAllSum)
				{
					// Codes ranged All are checked on their totals since the first date and Month
					// codes on this month's totals. The days, age and combination checks run for
					// every code of the month whatever its range.
					if(GarreRen.AllaRa.GovernmentMaster.GovernmentMasterBase.GetCountCheckTable(dt).GetCountCheckRange(c.CodeNumber) == GovernmentMaster.GovernmentMasterBase.CountCheckTable.CountCheckRange.All)
					{
						strRes = GarreRen.AllaRa.GovernmentMaster.GovernmentMasterBase.GetCountCheckTable(dt).DoCheck(c.CodeNumber, c.Multiple, null);
						if("" != strRes)
							arlKarteError.Add(new KarteCheckItem(new DateTime(), strRes));
					}
				}
				foreach(CheckData c in arlActs)
				{
					if(c.CodeNumber == 76 || c.CodeNumber == 77 || c.CodeNumber == 4230)
						iDays += c.Multiple; // 診療情報計画管理料と行う場合に実日数をカウントアップ
				}
				foreach(CheckData c in arlActs)
				{
					if(GarreRen.AllaRa.GovernmentMaster.GovernmentMasterBase.GetCountCheckTable(dt).GetCountCheckRange(c.CodeNumber) == GovernmentMaster.GovernmentMasterBase.CountCheckTable.CountCheckRange.Month)
					{
						strRes = GarreRen.AllaRa.GovernmentMaster.GovernmentMasterBase.GetCountCheckTable(dt).DoCheck(c.CodeNumber, c.Multiple, null);
						if("" != strRes)
							arlKarteError.Add(new KarteCheckItem(new DateTime(), strRes));
					}
					strRes = GarreRen.AllaRa.GovernmentMaster.GovernmentMasterBase.GetDaysCheckTable(dt).DoCheck(c.CodeNumber, c.Multiple, iDays);
					if("" != strRes)
						arlKarteError.Add(new KarteCheckItem(new DateTime(), strRes));
					strRes = GarreRen.AllaRa.GovernmentMaster.GovernmentMasterBase.GetAgeCheckTable(dt).DoCheck(c.CodeNumber, c.Multiple, iAge);
					if("" != strRes)
						arlKarteError.Add(new KarteCheckItem(new DateTime(), strRes));
					strRes = GarreRen.AllaRa.GovernmentMaster.GovernmentMasterBase.GetCombinationCheckTable(dt).DoCheck(c.CodeNumber, c.Multiple, arlActs);
					if("" != strRes)
						arlKarteError.Add(new KarteCheckItem(new DateTime(), strRes));
				}

				List<CheckItem> checkItems = Check.GetList();
			
				// A MultipleCheckItem sums the counts of its listed codes, using this month's
				// totals for Month and Days and the long-range totals for Period. A Period item
				// reports only when a listed code's latest date is in dt's month. Month and Days
				// items report whenever a listed code is present, and other types check nothing.
				foreach(CheckItem ci in checkItems)
				{
					bool bIgnoreDisease = false;

					if(ci is MultipleCheckItem) // 時空間同時性チェック
					{
						MultipleCheckItem mci = ci as MultipleCheckItem;

						if(mci.MultipleCheckType != MultipleCheckType.Period)
							bIgnoreDisease = true;
						ArrayList al = null;
						switch(mci.MultipleCheckType)
						{
							case MultipleCheckType.Month:
							case MultipleCheckType.Days:
								al = arlActs;
								break;
							case MultipleCheckType.Period:
								al = arlActsAllSum;
								break;
						}
						if(al != null)
						{
							int iTotal = 0;
							ArrayList alAct = new ArrayList();
							foreach(CheckData c in al)
							{
								if(mci.TreatmentList.Contains(c.CodeNumber))
								{
									iTotal += c.Multiple;
									alAct.Add(MasterBase.Master.Treatment.GetName(dt, c.CodeNumber, MasterName.Base));
									if(!bIgnoreDisease)
									{
										if(mci.MultipleCheckType == MultipleCheckType.Period)
										{
											if(c.Date.Year == dt.Year && c.Date.Month == dt.Month)
												bIgnoreDisease = true;
										}
										else
											bIgnoreDisease = true;
									}
								}
							}
							if(bIgnoreDisease && alAct.Count > 0)
							{
								// Only a total above the limit is reported: with Value 2, counts 1
								// and 2 give 3 > 2.
								int iTest = mci.MultipleCheckType == MultipleCheckType.Days ? iDays : mci.Value;

								if(iTotal > iTest)
								{
									strRes = "「";
									// Several names are joined with 、 inside one pair of quotes; a
									// single name is quoted alone.
									if(alAct.Count > 1)
									{
										for(int i = 0;i < alAct.Count;++i)
										{
											string strAct = alAct[i].ToString();

											strRes += strAct;
											if(i < alAct.Count - 1)
												strRes += "、";
										}
										strRes += "」の算定回数の合計が";
									}
									else
									{
										strRes += alAct[0].ToString() + "」の算定回数が";
									}
									switch(mci.MultipleCheckType)
									{
										case MultipleCheckType.Period:
											strRes += "1初診" + mci.Value.ToString() + "回を超えています。";
											break;
										case MultipleCheckType.Month:
											strRes += "月" + mci.Value.ToString() + "回を超えています。";
											break;
										case MultipleCheckType.Days:
											strRes += "実日数を超えています。";
											break;
									}
									KarteCheckItem item = new KarteCheckItem(new DateTime(), strRes);
									arlKarteError.Add(item);
								}
							}
						}
					}
					else if(ci is DiseaseCheckItem) // 傷病名の有無チェック
					{
						// Reports at most once per item: the first code of the month on the item's
						// list whose disease is missing from duc builds the message, then the loop
						// stops. Codes above MEDICINENUMBER take their name from the medicine rows
						// loaded above, and stay empty if none match; other codes are named from
						// the treatment master at dt.
						DiseaseCheckItem dci = ci as DiseaseCheckItem;

						strRes = "";
						foreach(CheckData c in arlActs)
						{
							if(dci.TreatmentList.Contains(c.CodeNumber) && !dci.ContainDisease(duc))
							{
								string strAct = "";

								if(c.CodeNumber > SystemLiteral.MEDICINENUMBER)
								{
									foreach(MedicineRecordBase mrb in mr)
									{
										if(mrb.CodeNumber == c.CodeNumber)
										{
											strAct = mrb.Text;
											break;
										}
									}
								}
								else
									strAct = MasterBase.Master.Treatment.GetName(dt, c.CodeNumber, MasterName.Base);
								strRes = "「" + strAct + "」を算定していますが";
								for (int i = 0; i < dci.DiseaseCompanionList.Count; i++)
								{
									CompanionItem dcci = dci.DiseaseCompanionList[i];

									strRes += "「" + Util.CreateDiseaseDisplayString(dcci.ToString()) + "」";
								}
								strRes += "病名の登録がありません。";
								KarteCheckItem item = new KarteCheckItem(new DateTime(), strRes);
								arlKarteError.Add(item);
								break;
							}
						}
					}
				}
				return arlKarteError;
			}
			return null;
		}
	}
}
