using System;
using System.IO;
using System.Linq;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// The 2号カルテ model: a visit saved and loaded through PatientData, and the rules the
	/// chart jobs rest on.
	/// The tests that move the user data folder share a collection so they never run at the same
	/// time as each other.
	/// </summary>
	[Collection("UserFolder")]
	public class ChartModelTests
	{
		/// <summary>
		/// A visit as the chart pane builds it: NewDailyUnit gives one sitting with an empty
		/// diagnosis block and its account row; a basic fee, a diagnosis on two teeth with a
		/// treatment row and a comment that points at a tooth, an after-hours marker and a cancelled
		/// row are added.
		/// </summary>
		private static DailyUnit AddVisit(Karte karte, DateTime dt)
		{
			DailyUnit du = karte.NewDailyUnit();
			du.CureDate = dt;
			CureUnit cu = du.CureUnitList[0];
			cu.Dentist = "歯科 太郎";
			cu.FeeType = FeeType.Handicapped;

			TreatmentRow trFee = new TreatmentRow();
			trFee.TreatmentUnitList.Add(new TreatmentUnit() { CodeNumber = 1, Multiple = 1, Text = "初診", Score = 267 });
			cu.BasicFeeRow.Add(trFee);

			DiagnosisUnit di = cu.DiagnosisUnitList[0];
			di.ActivityName = "充填";
			di.CureID = 3;
			di.CureDate = dt;
			SiteUnit su = new SiteUnit();
			su.Teeth.Add(new ToothSite(JawParts.TopRight, ToothTypes.T6));
			su.Teeth.Add(new ToothSite(JawParts.TopRight, ToothTypes.T7));
			su.Teeth[0].SurfaceList.Add(ToothSurface.M | ToothSurface.O);
			su.Series = true;
			DiseaseUnit dis = new DiseaseUnit(1101, "C");
			dis.Appendix = "の疑い";
			su.DiseaseUnitList.Add(dis);
			di.Sites.Add(su);

			TreatmentRow tr = new TreatmentRow();
			tr.TreatmentUnitList.Add(new TreatmentUnit() { CodeNumber = 2300, Multiple = 2, Text = "充填", Score = 106 });
			tr.Comment.Text = "☆ 二次う蝕";
			tr.Comment.PrintSummary = true;
			tr.Comment.GovernmentMasterCodenumber = 820000034;
			SiteUnit suComment = new SiteUnit();
			suComment.Teeth.Add(new ToothSite(JawParts.TopRight, ToothTypes.T6));
			tr.Comment.Sites.Add(suComment);
			tr.IsIsolated = true;
			tr.CureDescriptionName = "CR充填";
			di.TreatmentRow.Add(tr);

			TreatmentRow trCancelled = new TreatmentRow();
			trCancelled.TreatmentUnitList.Add(new TreatmentUnit() { CodeNumber = 2301, Multiple = 1, Text = "充填2", Score = 158 });
			trCancelled.IsCancellation = true;
			trCancelled.CancellationDate = dt;
			di.TreatmentRow.Add(trCancelled);

			TreatmentRow trExtra = new TreatmentRow();
			trExtra.ExtraData = ExtraFeeType.AfterHour;
			cu.ExtraFeeRow.Add(trExtra);

			TreatmentRow trPlan = new TreatmentRow();
			trPlan.Comment.Text = "次回 形成";
			trPlan.Comment.TextType = KarteTextType.Plan;
			cu.PlanRow.Add(trPlan);

			AccountInfo ai = cu.GetAccountInfo();
			ai.Score = 479;
			ai.InsuranceFee = 1440;
			ai.OwnExpenseFee = 3000;
			ai.GoodsPrice = 500;
			ai.OutstandingFee = 940;
			ai.AdjustmentFee = -100;
			ai.AdjustmentFeeComment = "返金";
			ai.OwnExpenseMemo1 = "ホワイトニング";
			ai.Income = ai.GetTotal(0);

			karte.AddDailyUnit(du);
			return du;
		}

		private static void WithDataFolder(Action job)
		{
			// The user data folder is moved the way the program allows it: the pointer file, here
			// kept under a temporary local application data folder (XDG_DATA_HOME under Mono).
			string strTemp = Path.Combine(Path.GetTempPath(), "allara-model-" + Guid.NewGuid().ToString("N"));
			string strXdg = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			try
			{
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(strTemp, "local"));
				Assert.StartsWith(strTemp, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
				PointerFolder.SetFolder(Path.Combine(strTemp, "data"));
				DataFolder.CreateFolder();
				job();
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", strXdg);
				if (Directory.Exists(strTemp))
				{
					foreach (string strFile in Directory.GetFiles(strTemp, "*", SearchOption.AllDirectories))
						File.SetAttributes(strFile, FileAttributes.Normal);
					Directory.Delete(strTemp, true);
				}
			}
		}

		[Fact]
		public void PatientWithVisitSavedAndLoadedBackKeepsTheChart()
		{
			WithDataFolder(delegate()
			{
				PatientData pd = new PatientData();
				Assert.Equal(PatientFileLoadResult.OK, pd.Load("1001", true));
				AddVisit(pd.Karte, new DateTime(2024, 5, 13));
				Assert.False(pd.Save().Error);

				string strFile = Path.Combine(DataFolder.PatientFolder, "1001.xml");
				Assert.True(File.Exists(strFile));
				Assert.False(File.Exists(strFile + ".bak"));

				PatientData pdLoaded = new PatientData();
				Assert.Equal(PatientFileLoadResult.OK, pdLoaded.Load("1001", false));
				Assert.Equal(PatientEditState.Edit, pdLoaded.EditState);
				Karte k = pdLoaded.Karte;

				Assert.Single(k.Rows);
				DailyUnit du = k.Rows[0];
				Assert.Equal(new DateTime(2024, 5, 13), du.CureDate);
				Assert.Single(du.CureUnitList);
				CureUnit cu = du.CureUnitList[0];
				Assert.Equal("歯科 太郎", cu.Dentist);
				Assert.Equal(FeeType.Handicapped, cu.FeeType);
				Assert.Equal(pd.Karte.Rows[0].GetRowCount(), du.GetRowCount());

				Assert.Single(cu.BasicFeeRow);
				TreatmentUnit tuFee = cu.BasicFeeRow[0].TreatmentUnitList[0];
				Assert.Equal(new int[] { 1, 1, 267 }, new int[] { tuFee.CodeNumber, tuFee.Multiple, tuFee.Score });
				Assert.Equal("初診", tuFee.Text);

				DiagnosisUnit di = cu.DiagnosisUnitList[0];
				Assert.Equal("充填", di.ActivityName);
				Assert.Equal(3, di.CureID);
				SiteUnit su = di.Sites[0];
				Assert.Equal(2, su.Teeth.Count);
				Assert.Equal(ToothTypes.T6, su.Teeth[0].ToothType);
				Assert.Equal(ToothTypes.T7, su.Teeth[1].ToothType);
				Assert.Equal(JawParts.TopRight, su.Teeth[1].JawPart);
				Assert.Equal(ToothSurface.M | ToothSurface.O, su.Teeth[0].SurfaceList.GetSurface());
				Assert.True(su.Series);
				Assert.Equal(1101, su.DiseaseUnitList[0].CodeNumber);
				Assert.Equal("の疑い", su.DiseaseUnitList[0].Appendix);
				Assert.True(su.DiseaseUnitList.Equal(pd.Karte.Rows[0].CureUnitList[0].DiagnosisUnitList[0].Sites[0].DiseaseUnitList));

				Assert.Equal(2, di.TreatmentRow.Count);
				TreatmentRow tr = di.TreatmentRow[0];
				Assert.Equal(2300, tr.TreatmentUnitList[0].CodeNumber);
				Assert.Equal(2, tr.TreatmentUnitList[0].Multiple);
				Assert.Equal("☆ 二次う蝕", tr.Comment.Text);
				Assert.True(tr.Comment.PrintSummary);
				Assert.Equal(820000034, tr.Comment.GovernmentMasterCodenumber);
				Assert.Equal(ToothTypes.T6, tr.Comment.Sites[0].Teeth[0].ToothType);
				Assert.True(tr.IsIsolated);
				Assert.Equal("CR充填", tr.CureDescriptionName);
				Assert.True(di.TreatmentRow[1].IsCancellation);
				Assert.Equal(new DateTime(2024, 5, 13), di.TreatmentRow[1].CancellationDate);

				Assert.Equal(ExtraFeeType.AfterHour, (ExtraFeeType)cu.ExtraFeeRow[0].ExtraData);
				Assert.Equal(KarteTextType.Plan, cu.PlanRow[0].Comment.TextType);

				AccountInfo ai = cu.GetAccountInfo();
				Assert.NotNull(ai);
				Assert.Equal(new int[] { 479, 1440, 3000, 500, 940, -100, 3900 },
					new int[] { ai.Score, ai.InsuranceFee, ai.OwnExpenseFee, ai.GoodsPrice, ai.OutstandingFee, ai.AdjustmentFee, ai.Income });
				Assert.Equal("返金", ai.AdjustmentFeeComment);
				Assert.Equal("ホワイトニング", ai.OwnExpenseMemo1);
			});
		}

		[Fact]
		public void VisitFeeTotalLeavesOutCancelledRowsAndChargesTheRoundedShare()
		{
			FeesTests.LoadMasters();
			Karte karte = new Karte();
			CureUnit cu = AddVisit(karte, new DateTime(2024, 5, 13)).CureUnitList[0];
			cu.FeeType = FeeType.None;
			cu.ExtraFeeRow.Clear();
			// Units count only when their code is in the treatment master: the fillings take the
			// shipped master's codes, their recorded scores stay.
			cu.DiagnosisUnitList[0].TreatmentRow[0].TreatmentUnitList[0].CodeNumber = 4832;
			cu.DiagnosisUnitList[0].TreatmentRow[1].TreatmentUnitList[0].CodeNumber = 4833;
			int iScore, iAmount;

			// 267 (basic fee) + 106 x 2 (treatment); the cancelled 158 is left out.
			// 479 points x 10 yen x 30% = 1437 yen, charged as 1440.
			cu.GetFee(true, new DateTime(2024, 5, 13), new BurdenData(30), CalculateMode.Quick, null, false, out iScore, out iAmount);
			Assert.Equal(479, iScore);
			Assert.Equal(1440, iAmount);

			// A public scheme with a per-visit limit of 500 yen for four visits a month.
			BurdenData bd = new BurdenData(30);
			bd.LimitPayment = 500;
			bd.LimitTimes = 4;
			cu.GetFee(true, new DateTime(2024, 5, 13), bd, CalculateMode.Quick, null, false, out iScore, out iAmount);
			Assert.Equal(500, iAmount);

			// Exempt (limit 0 yen): nothing to pay, the points stay.
			bd.LimitPayment = 0;
			bd.LimitTimes = 0;
			cu.GetFee(true, new DateTime(2024, 5, 13), bd, CalculateMode.Quick, null, false, out iScore, out iAmount);
			Assert.Equal(479, iScore);
			Assert.Equal(0, iAmount);
		}

		[Fact]
		public void CancelledRowsAreLeftOutOfTheCounts()
		{
			Karte karte = new Karte();
			// 13 May: a live visit. 20 May: its basic fee and its treatment were cancelled.
			AddVisit(karte, new DateTime(2024, 5, 13));
			DailyUnit duCancelled = AddVisit(karte, new DateTime(2024, 5, 20));
			CureUnit cu = duCancelled.CureUnitList[0];
			cu.BasicFeeRow[0].IsCancellation = true;
			cu.DiagnosisUnitList[0].TreatmentRow[0].IsCancellation = true;

			// Visit days of the month: the cancelled day does not count.
			Assert.Equal(1, karte.GetDays(new DateTime(2024, 5, 1)));
			Assert.False(duCancelled.ContainTreatment(2300));
			Assert.True(karte.Rows[0].ContainTreatment(2300));

			// On the claim the day is skipped once its cancelled rows are stripped from a copy;
			// the live day keeps its basic fee and the live treatment row.
			Assert.Equal(0, new DailyUnit(duCancelled).StripCancelTreatment());
			Assert.Equal(2, new DailyUnit(karte.Rows[0]).StripCancelTreatment());

			// A month whose only visit holds nothing but cancelled rows has no record.
			Karte karteJune = new Karte();
			DailyUnit duJune = AddVisit(karteJune, new DateTime(2024, 6, 3));
			duJune.CureUnitList[0].BasicFeeRow[0].IsCancellation = true;
			duJune.CureUnitList[0].DiagnosisUnitList[0].TreatmentRow[0].IsCancellation = true;
			Assert.False(karteJune.HasRecord(new DateTime(2024, 6, 1)));
			Assert.Equal(0, karteJune.GetDays(new DateTime(2024, 6, 1)));
		}

		[Fact]
		public void CopyOfAVisitSharesNoRowsWithTheStoredChart()
		{
			Karte karte = new Karte();
			DailyUnit du = AddVisit(karte, new DateTime(2024, 5, 13));
			CureUnit cu = du.CureUnitList[0];
			DiagnosisUnit di = cu.DiagnosisUnitList[0];

			// What GenerateRezeptData does to its copy, and more.
			DailyUnit duCopy = new DailyUnit(du);
			Assert.Equal(2, duCopy.StripCancelTreatment());
			CureUnit cuCopy = duCopy.CureUnitList[0];
			DiagnosisUnit diCopy = cuCopy.DiagnosisUnitList[0];
			diCopy.TreatmentRow[0].Comment.Text += "（レセプト）";
			diCopy.TreatmentRow[0].Comment.Sites[0].Teeth.Clear();
			diCopy.TreatmentRow[0].TreatmentUnitList[0].Multiple = 5;
			diCopy.TreatmentRow[0].TreatmentUnitList.Add(new TreatmentUnit() { CodeNumber = 4264, Multiple = 1 });
			diCopy.Sites[0].Teeth.Clear();
			diCopy.Sites[0].DiseaseUnitList[0].Appendix = "";
			cuCopy.BasicFeeRow[0].TreatmentUnitList.Clear();
			cuCopy.GetAccountInfo().InsuranceFee = 0;
			cuCopy.PlanRow.Clear();
			cuCopy.DiagnosisUnitList.Insert(0, new DiagnosisUnit());

			Assert.Equal(2, di.TreatmentRow.Count);
			Assert.True(di.TreatmentRow[1].IsCancellation);
			Assert.Equal("☆ 二次う蝕", di.TreatmentRow[0].Comment.Text);
			Assert.Single(di.TreatmentRow[0].Comment.Sites[0].Teeth);
			Assert.Single(di.TreatmentRow[0].TreatmentUnitList);
			Assert.Equal(2, di.TreatmentRow[0].TreatmentUnitList[0].Multiple);
			Assert.Equal(2, di.Sites[0].Teeth.Count);
			Assert.Equal("の疑い", di.Sites[0].DiseaseUnitList[0].Appendix);
			Assert.Single(cu.BasicFeeRow[0].TreatmentUnitList);
			Assert.Equal(1440, cu.GetAccountInfo().InsuranceFee);
			Assert.Single(cu.PlanRow);
			Assert.Single(cu.DiagnosisUnitList);
			Assert.NotSame(cu.ExtraFeeRow[0], cuCopy.ExtraFeeRow[0]);
		}

		/// <summary>
		/// The chart that deleting a visit's date works on holds that visit and later ones only,
		/// also where the visits carry a basic fee and no diagnosis.
		/// </summary>
		[Fact]
		public void ChartOfAVisitLeavesOutEarlierVisits()
		{
			Karte karte = new Karte();
			foreach (DateTime dt in new DateTime[] { new DateTime(2010, 5, 10), new DateTime(2010, 5, 17) })
			{
				DailyUnit du = karte.NewDailyUnit();
				du.CureDate = dt;
				du.CureUnitList[0].DiagnosisUnitList.Clear();
				karte.AddDailyUnit(du);
			}

			Karte karteDelete = karte.GenerateKarte(new DateTime(2010, 5, 17));
			Assert.Equal(new DateTime[] { new DateTime(2010, 5, 17) }, karteDelete.Rows.Cast<DailyUnit>().Select(du => du.CureDate));
		}

		/// <summary>
		/// A month's claims go under the insurance versions in force in that month: the version
		/// that ended in it and the one after, and no version that ended in a later month.
		/// </summary>
		[Fact]
		public void MonthHoldsOnlyTheInsuranceVersionsInForce()
		{
			ProfileCollection prs = new ProfileCollection();
			prs.Add(new Profile());
			prs.Add(new Profile() { ValidDate = new DateTime(2010, 6, 15) });
			prs.Add(new Profile() { ValidDate = new DateTime(2010, 3, 10) });

			Assert.Equal(2, prs.GetProfileCount(2010, 3));
			Assert.Equal(1, prs.GetProfileCount(2010, 4));
			Assert.Same(prs[1], prs.GetProfile(2010, 4, 0));
		}
	}
}
