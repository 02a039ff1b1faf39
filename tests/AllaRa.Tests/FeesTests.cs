using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// Fees and treatment kinds: what GlobalMethod tells of a code or a row, read off the
	/// shipped masters, and the chart, dialog and claim jobs that ask it.
	/// </summary>
	[Collection("UserFolder")]
	public class FeesTests
	{
		/// <summary>
		/// Starts the masters the way the program does (master\ beside the program), once. Master.Load
		/// seeds the user folder, so the user folder is moved to a temporary one for that, through the
		/// pointer file kept under a temporary local application data folder.
		/// </summary>
		internal static void LoadMasters()
		{
			if (MasterBase.Master != null)
			{
				return;
			}
			string strTemp = Path.Combine(Path.GetTempPath(), "allara-fees-" + Guid.NewGuid().ToString("N"));
			string strXdg = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			try
			{
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(strTemp, "local"));
				PointerFolder.SetFolder(Path.Combine(strTemp, "data"));
				DataFolder.CreateFolder();
				Assert.True(MasterBase.Load());
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", strXdg);
				if (Directory.Exists(strTemp))
				{
					Directory.Delete(strTemp, true);
				}
			}
		}

		public FeesTests()
		{
			if (Global.Setting == null)
			{
				Global.Setting = new Setting();
			}
			LoadMasters();
		}

		private static readonly DateTime _dt = new DateTime(2024, 5, 13);

		private static TreatmentUnit Unit(int iCodeNumber, int iMultiple, DateTime dt)
		{
			return new TreatmentUnit()
			{
				CodeNumber = iCodeNumber,
				Multiple = iMultiple,
				Text = MasterBase.Master.Treatment.GetName(dt, iCodeNumber, MasterName.Karte),
				Score = MasterBase.Master.Treatment.GetScore(dt, iCodeNumber, AdditionalType.None)
			};
		}

		private static TreatmentRow Row(DateTime dt, params int[] rgiCodeNumber)
		{
			TreatmentRow tr = new TreatmentRow();
			foreach (int i in rgiCodeNumber)
			{
				tr.TreatmentUnitList.Add(Unit(i, 1, dt));
			}
			return tr;
		}

		/// <summary>
		/// A visit day with its basic fee row.
		/// </summary>
		private static DailyUnit AddVisit(Karte karte, DateTime dt, TreatmentRow trFee)
		{
			DailyUnit du = karte.NewDailyUnit();
			du.CureDate = dt;
			du.CureUnitList[0].BasicFeeRow.Add(trFee);
			karte.AddDailyUnit(du);
			return du;
		}

		/// <summary>
		/// A diagnosis block of an activity on the teeth, with one row.
		/// </summary>
		private static DiagnosisUnit AddDiagnosis(DailyUnit du, string strActivityName, SiteUnit su, TreatmentRow tr)
		{
			DiagnosisUnit di = new DiagnosisUnit();
			di.ActivityName = strActivityName;
			di.CureDate = du.CureDate;
			di.Sites.Add(su);
			di.TreatmentRow.Add(tr);
			du.CureUnitList[0].DiagnosisUnitList.Add(di);
			return di;
		}

		private static SiteUnit Site(int iDisease, params ToothTypes[] rgtt)
		{
			SiteUnit su = new SiteUnit();
			foreach (ToothTypes tt in rgtt)
			{
				su.Teeth.Add(new ToothSite(JawParts.TopRight, tt));
			}
			su.DiseaseUnitList.Add(new DiseaseUnit(iDisease, MasterBase.Master.GetDiseaseItem(iDisease).KarteName));
			return su;
		}

		private static TreatmentUnitCollection EditBasicFee(TreatmentRow tr, DateTime dt)
		{
			using (BasicFeeForm f = new BasicFeeForm(tr, dt))
			{
				return f.GetTreatmentUnitList();
			}
		}

		[Fact]
		public void FirstVisitAndRevisitFeesAreToldApart()
		{
			Karte karte = new Karte();
			AddVisit(karte, _dt, Row(_dt, 1));
			AddVisit(karte, _dt.AddDays(7), Row(_dt.AddDays(7), 51));
			// A revisit at home: the house-call fee beside a revisit fee of no points, as the basic
			// fee dialog and the chart pane write it.
			TreatmentRow trHome = Row(_dt.AddDays(14), 51, 73);
			trHome.TreatmentUnitList[0].Score = 0;
			DailyUnit duHome = AddVisit(karte, _dt.AddDays(14), trHome);

			Assert.EndsWith("初診料算定", karte.GetLastFeeData(_dt));
			Assert.EndsWith("再診料算定", karte.GetLastFeeData(_dt.AddDays(7)));
			Assert.EndsWith("再診料算定", karte.GetLastFeeData(_dt.AddDays(14)));
			Assert.True(karte.Rows[0].CureUnitList[0].HasFirstFee());
			Assert.False(karte.Rows[1].CureUnitList[0].HasFirstFee());
			Assert.True(GlobalMethod.IsHouseCallFee(trHome));
			// The home visit counts as a visit day through its revisit fee.
			Assert.True(duHome.CureUnitList.HasFeeItem());

			// A house-call fee is a first or revisit fee, but not a basic fee of its own: the chart
			// pane adds it beside the basic fee, whose points it zeroes, only when it is not one.
			Assert.True(GlobalMethod.IsFirstFeeItem(39) && GlobalMethod.IsFirstFeeItem(40) && GlobalMethod.IsFirstFeeItem(4356));
			Assert.True(GlobalMethod.IsRegularFeeItem(73) && GlobalMethod.IsRegularFeeItem(75) && GlobalMethod.IsRegularFeeItem(77));
			Assert.False(GlobalMethod.IsFirstFeeItem(51) || GlobalMethod.IsRegularFeeItem(1));
			Assert.True(GlobalMethod.IsFeeItem(1) && GlobalMethod.IsFeeItem(51) && GlobalMethod.IsFeeItem(75));
			Assert.False(GlobalMethod.IsFeeItem(39) || GlobalMethod.IsFeeItem(73) || GlobalMethod.IsFeeItem(FeeItem.General));

			// The basic fee dialog opens on the house-call fee, not on the revisit fee of no points.
			TreatmentUnitCollection tus = EditBasicFee(trHome, _dt.AddDays(14));
			Assert.Equal(2, tus.Count);
			Assert.Equal(51, tus[0].CodeNumber);
			Assert.Equal(0, tus[0].Score);
			Assert.Equal(73, tus[1].CodeNumber);
		}

		[Fact]
		public void HandicapAndExtraFeeCodesFollowTheVisit()
		{
			Assert.Equal(6, GlobalMethod.GetHandicapCodeNumber(true, false));
			Assert.Equal(56, GlobalMethod.GetHandicapCodeNumber(false, false));
			Assert.Equal(81, GlobalMethod.GetHandicapCodeNumber(true, true));
			Assert.Equal(81, GlobalMethod.GetHandicapCodeNumber(false, true));
			// A plain revisit of a house-call patient swaps the carried house-call handicap fee for
			// the revisit one.
			Assert.Equal(GlobalMethod.GetHandicapCodeNumber(false, true), TreatmentItem.Evisceration);
			Assert.Equal(GlobalMethod.GetHandicapCodeNumber(false, false), TreatmentItem.Regular);
			Assert.True(GlobalMethod.IsHandicapFee(TreatmentItem.Evisceration) && GlobalMethod.IsHandicapFee(TreatmentItem.Regular));

			Assert.Equal(2, GlobalMethod.GetExtraCodeNumber(ExtraFeeType.AfterHour, true, false));
			Assert.Equal(53, GlobalMethod.GetExtraCodeNumber(ExtraFeeType.Holiday, false, false));
			Assert.Equal(31, GlobalMethod.GetExtraCodeNumber(ExtraFeeType.Midnight, true, true));
			int iInfantRevisit = GlobalMethod.GetExtraCodeNumber(ExtraFeeType.AfterHour, false, true);
			Assert.Equal(68, iInfantRevisit);
			// Removing the surcharge gives back the plain infant code: 55 for a revisit, 5 for 31.
			Assert.True(GlobalMethod.IsExtraFee(iInfantRevisit) && GlobalMethod.IsInfantExtraFee(iInfantRevisit));
			Assert.False(GlobalMethod.IsFirstInfantExtraFee(iInfantRevisit));
			Assert.True(GlobalMethod.IsFirstInfantExtraFee(31));
			Assert.False(GlobalMethod.IsInfantExtraFee(53));
			Assert.Throws<ArgumentOutOfRangeException>(() => GlobalMethod.GetExtraCodeNumber(ExtraFeeType.Special, true, false));

			// The procedure surcharge: 40/100 after hours, 80/100 on a holiday, of each procedure the
			// master allows it for (here the molar extraction, not the filling).
			TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(4828);
			bool bPermit = ti.PermitExtraFee;
			try
			{
				ti.PermitExtraFee = true;
				CureUnit cu = new CureUnit();
				DiagnosisUnit di = new DiagnosisUnit();
				di.TreatmentRow.Add(Row(_dt, 4828));
				di.TreatmentRow.Add(Row(_dt, 4832));
				TreatmentRow trCancelled = Row(_dt, 4828);
				trCancelled.IsCancellation = true;
				di.TreatmentRow.Add(trCancelled);
				cu.DiagnosisUnitList.Add(di);
				TreatmentRow trExtra = new TreatmentRow();
				trExtra.ExtraData = ExtraFeeType.AfterHour;
				cu.ExtraFeeRow.Add(trExtra);

				Assert.Equal(104, cu.GetExtraScore(_dt, CalculateMode.Quick, null));
				Assert.Equal("(臼歯抜歯 260,", GlobalMethod.BuildExtraFeeString(cu, "(", _dt));
				Assert.Equal(4828, GlobalMethod.GetExtraFeeRow(cu).CodeNumber);
				trExtra.ExtraData = ExtraFeeType.Holiday;
				Assert.Equal(208, cu.GetExtraScore(_dt, CalculateMode.Quick, null));
				Assert.Equal("休日加算", GlobalMethod.GetExtraFeeItem(ExtraFeeType.Holiday).Text);
				Assert.Equal(ExtraFeeType.None, GlobalMethod.GetExtraFeeItem(ExtraFeeType.Special).ExtraFeeType);
			}
			finally
			{
				ti.PermitExtraFee = bPermit;
			}
		}

		[Fact]
		public void CommentCodeIsAZeroPointItemTheDialogsKeep()
		{
			Assert.True(GlobalMethod.IsComment(FeeItem.General));
			Assert.False(GlobalMethod.IsComment(1));
			Assert.False(GlobalMethod.IsComment(9999));
			Assert.True(GlobalMethod.IsComment(Row(_dt, FeeItem.General)));
			Assert.False(GlobalMethod.IsComment(Row(_dt, FeeItem.General, 1)));
			Assert.False(GlobalMethod.IsComment(new TreatmentRow()));

			// 診療料なし has no points, yet the basic fee dialog opens on it and gives it back.
			TreatmentRow tr = Row(_dt, FeeItem.General);
			Assert.Equal(0, tr.TreatmentUnitList[0].Score);
			TreatmentUnitCollection tus = EditBasicFee(tr, _dt);
			Assert.Single(tus);
			Assert.Equal(FeeItem.General, tus[0].CodeNumber);
		}

		[Fact]
		public void PeriodontalExamRowFromItsActivityStartsTheSeries()
		{
			PatientData pd = new PatientData();
			pd.LoadFromFile(Path.Combine(Path.GetTempPath(), "allara-fees-" + Guid.NewGuid().ToString("N") + ".xml"), false);
			Karte karte = pd.Karte;
			Activity activity = MasterBase.GetActivityMaster(_dt);
			activity.SetPatientData(pd);
			ToothTypes[] rgtt = { ToothTypes.T1, ToothTypes.T2, ToothTypes.T3, ToothTypes.T4, ToothTypes.T5, ToothTypes.T6 };
			SiteUnit su = Site(4, rgtt);

			// The exam the periodontal exam pack gives for six teeth, written as the chart does.
			ActivityPack ap = activity.GetPActivity(ActivityAssumption.PExamine);
			ActivityResult ar = activity.Collect(new DiagnosisUnit(su, karte.GenerateCureID()), new ActivityPack(ap), _dt, false, false, AdditionalType.None, true, null);
			List<int> alCodes = new List<int>();
			TreatmentRow trExam = new TreatmentRow();
			foreach (TreatmentPiece tp in ar.TreatmentList)
			{
				alCodes.Add(tp.CodeNumber);
				if (tp.Checked)
					trExam.TreatmentUnitList.Add(Unit(tp.CodeNumber, tp.Multiple, _dt));
			}
			Assert.Contains(518, alCodes);
			Assert.Contains(523, alCodes);
			Assert.True(GlobalMethod.IsComplexExamine(523) && GlobalMethod.IsPExamine(523));

			DiagnosisUnit diExam = AddDiagnosis(AddVisit(karte, _dt, Row(_dt, 1)), ap.ActivityName, su, trExam);
			Assert.True(GlobalMethod.IsPExamine(trExam));
			Assert.True(GlobalMethod.IsPExamineOnly(trExam));
			Assert.Equal(ActivityAssumption.PExamine, GlobalMethod.GetPTreatmentMethod(trExam, diExam));
			Assert.Equal(ActivityAssumption.PExamine, GlobalMethod.GetPTreatmentMethod(diExam));

			// SRP a week later and a flap operation a week after that, in the series the exam opened;
			// a filling on the same day is no periodontal treatment.
			DailyUnit duSRP = AddVisit(karte, _dt.AddDays(7), Row(_dt.AddDays(7), 51));
			DiagnosisUnit diSRP = AddDiagnosis(duSRP, activity.GetPActivity(ActivityAssumption.SRP).ActivityName, new SiteUnit(su), Row(_dt.AddDays(7), 4803));
			DiagnosisUnit diFilling = AddDiagnosis(duSRP, "CR充填", Site(1, ToothTypes.T7), Row(_dt.AddDays(7), 4832));
			Assert.True(GlobalMethod.IsPActivityTreatment(diSRP.TreatmentRow[0], diSRP));
			Assert.False(GlobalMethod.IsPActivityTreatment(diFilling.TreatmentRow[0], diFilling));
			Assert.Equal(ActivityAssumption.None, GlobalMethod.GetPTreatmentMethod(diFilling.TreatmentRow[0], diFilling));
			DailyUnit duFOp = AddVisit(karte, _dt.AddDays(14), Row(_dt.AddDays(14), 51));
			DiagnosisUnit diFOp = AddDiagnosis(duFOp, activity.GetPActivity(ActivityAssumption.PSurgicalOperation).ActivityName, new SiteUnit(su), Row(_dt.AddDays(14), 4820));

			Assert.True(karte.ContainPExamine(_dt.AddDays(7)));
			PTreatmentHistory pth = karte.GetPTreatmentHistory(_dt.AddDays(14));
			Assert.Equal(new object[] { _dt }, pth.ExamineDateList.ToArray());
			Assert.Equal(PTreatmentState.Done, pth.SRP);
			Assert.Equal(1, pth.SurgicalOperation);

			PerioSite ps = (PerioSite)karte.CollectPerioChartTeeth(_dt.AddDays(15)).Find(su.Teeth[0]);
			Assert.True(ps.SRP.Done);
			Assert.True(ps.Surgery.Done);
			Assert.Equal((int)SurgicalOperations.FOp, ps.Surgery.Index);

			// An exam within a month of the last one is the re-examination.
			ar = activity.Collect(new DiagnosisUnit(new SiteUnit(su), karte.GenerateCureID()), new ActivityPack(ap), _dt.AddDays(21), false, false, AdditionalType.None, true, null);
			alCodes.Clear();
			foreach (TreatmentPiece tp in ar.TreatmentList)
			{
				alCodes.Add(tp.CodeNumber);
			}
			Assert.Contains(528, alCodes);
			Assert.True(GlobalMethod.IsPExamine(528) && GlobalMethod.IsReComplexExamine(533));
			Assert.False(GlobalMethod.IsComplexExamine(528));
		}

		[Fact]
		public void TreatmentKindsComeFromTheMasters()
		{
			Assert.True(GlobalMethod.IsExtract(4828));
			// A hemisection is no extraction: the chart does not mark the tooth missing for it.
			Assert.True(GlobalMethod.IsHemisection(4846) && !GlobalMethod.IsExtract(4846));
			Assert.True(GlobalMethod.IsRemove(4847) && !GlobalMethod.IsCut(4847));
			Assert.True(GlobalMethod.IsCut(4849) && !GlobalMethod.IsRemove(4849));
			Assert.True(GlobalMethod.IsScaling(4801) && GlobalMethod.IsScaling(4816) && !GlobalMethod.IsScaling(4803));
			Assert.True(GlobalMethod.IsConsultancyFee(127) && !GlobalMethod.IsConsultancyFee(122));
			Assert.True(GlobalMethod.IsCareInfomation(4852));
			Assert.Equal(new int[] { 4853 }, GlobalMethod.GetXRayOtherAreaCommentCodeNumber());
			// The codes the code itself names for a kind are in the master.
			foreach (int i in new int[] { 1136, 4321 })
			{
				Assert.NotNull(MasterBase.Master.Treatment.GetTreatmentItem(i));
			}
			Assert.True(GlobalMethod.IsDirectCapping(1136) && GlobalMethod.IsDentureRepair(4321));

			// A cancelled extraction is no extraction.
			TreatmentRowCollection trs = new TreatmentRowCollection();
			TreatmentRow trExtract = Row(_dt, 4828);
			trExtract.IsCancellation = true;
			trs.Add(trExtract);
			Assert.False(GlobalMethod.IsExtract(trs));
			trs.Add(Row(_dt, 4828));
			Assert.True(GlobalMethod.IsExtract(trs));

			// A denture site holds a denture disease; the denture's set date is the day of the new
			// denture on those teeth.
			Karte karte = new Karte();
			SiteUnit su = Site(9, ToothTypes.T5, ToothTypes.T6, ToothTypes.T7);
			Assert.True(GlobalMethod.IsDenture(su));
			Assert.False(GlobalMethod.IsDenture(Site(1, ToothTypes.T5)));
			AddDiagnosis(AddVisit(karte, _dt, Row(_dt, 1)), "", su, Row(_dt, 4850));
			Assert.Equal(_dt, karte.GetDentureSetDate(_dt.AddDays(30), su.Teeth, false));
			Assert.True(GlobalMethod.IsDateCommentTreatment(Row(_dt, 4851, 157)));
		}

		[Fact]
		public void OldAgeInsurerAndNationalPublicNumbers()
		{
			Assert.True(GlobalMethod.IsOldManInsurance("39131015"));
			Assert.False(GlobalMethod.IsOldManInsurance("06131015"));
			Assert.False(GlobalMethod.IsOldManInsurance("3913101"));
			Assert.False(GlobalMethod.IsOldManInsurance(""));

			// The national public schemes are told by their law number; a local scheme keeps the
			// type chosen on the profile.
			Profile pf = new Profile();
			pf.Setup();
			pf.SetupCache();
			pf.SetProfileItem("PublicType", new ProfileItem("PublicType", "子ども医療"));
			pf.SetProfileItem("PublicNumber", new ProfileItem("PublicNumber", "12131015"));
			Assert.Equal("生保", pf.GetPublicType(false));
			pf.SetProfileItem("PublicNumber", new ProfileItem("PublicNumber", "80131015"));
			Assert.Equal("子ども医療", pf.GetPublicType(false));
			Assert.Equal("", GlobalMethod.PublicTypeStrignFromPublicNumber("1213101"));
		}
	}
}
