using System;
using System.IO;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// The 2号カルテ model (issue 7): a visit saved and loaded through PatientData, and the rules the
	/// chart jobs rest on.
	/// </summary>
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

		private static string WithDataFolder(Action<string> job)
		{
			// The user data folder is moved the way the program allows it: the pointer file, here
			// kept under a temporary local application data folder (XDG_DATA_HOME under Mono).
			string strTemp = Path.Combine(Path.GetTempPath(), "allara-model-" + Guid.NewGuid().ToString("N"));
			string strXdg = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			try
			{
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(strTemp, "local"));
				PointerFolder.SetFolder(Path.Combine(strTemp, "data"));
				DataFolder.CreateFolder();
				job(strTemp);
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", strXdg);
				foreach (string strFile in Directory.GetFiles(strTemp, "*", SearchOption.AllDirectories))
					File.SetAttributes(strFile, FileAttributes.Normal);
				Directory.Delete(strTemp, true);
			}
			return strTemp;
		}

		[Fact]
		public void PatientWithVisitSavedAndLoadedBackKeepsTheChart()
		{
			WithDataFolder(delegate(string strTemp)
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

				Assert.Equal(1, k.Rows.Count);
				DailyUnit du = k.Rows[0];
				Assert.Equal(new DateTime(2024, 5, 13), du.CureDate);
				Assert.Equal(1, du.CureUnitList.Count);
				CureUnit cu = du.CureUnitList[0];
				Assert.Equal("歯科 太郎", cu.Dentist);
				Assert.Equal(FeeType.Handicapped, cu.FeeType);
				Assert.Equal(pd.Karte.Rows[0].GetRowCount(), du.GetRowCount());

				Assert.Equal(1, cu.BasicFeeRow.Count);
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
	}
}
