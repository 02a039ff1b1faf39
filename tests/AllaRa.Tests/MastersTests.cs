using System;
using System.Collections;
using System.IO;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// The masters shipped in src/master (copied beside the program), read by the program's own
	/// loaders. The user folder is pointed at a temporary folder through the pointer file, kept
	/// under a temporary local application data folder (XDG_DATA_HOME under Mono).
	/// </summary>
	[Collection("UserFolder")]
	public class MastersTests : IDisposable
	{
		private readonly string _strFolder;
		private readonly string _strOldDataHome;

		public MastersTests()
		{
			_strFolder = Path.Combine(Path.GetTempPath(), "masters-" + Guid.NewGuid().ToString("N"));
			_strOldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(_strFolder, "local"));
			PointerFolder.SetFolder(Path.Combine(_strFolder, "data"));
			DataFolder.CreateFolder();
			if (Global.Setting == null)
			{
				Global.Setting = new Setting();
			}
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", _strOldDataHome);
			try
			{
				Directory.Delete(_strFolder, true);
			}
			catch (IOException)
			{
			}
		}

		[Fact]
		public void ShippedMastersLoadAndHoldWhatTheCodeAsksFor()
		{
			FeesTests.LoadMasters();

			Master m = MasterBase.Master;
			Assert.Equal(Global.RevisionHistory.Length, MasterBase.Activities.Count);
			// The basic fees BasicFeeForm offers are in the treatment master.
			foreach (int code in new int[] { 1, 51, 39, 40, 73, 74, 75, 76, 77, 4356, 4702, 2, 52, 5, 55, 13, 78, 90, 208, 209, 213 })
			{
				Assert.NotNull(m.Treatment.GetTreatmentItem(code));
			}
			Assert.Equal("歯科初診料", m.Treatment.GetName(Global.Today, 1, MasterName.Base));
			Assert.True(m.Treatment.GetScore(Global.Today, 51, AdditionalType.None) > 0);
			Assert.NotNull(m.GetDiseaseItem(4));

			foreach (Activity a in MasterBase.Activities)
			{
				// Every code a shipped activity names is in the treatment master, and every
				// description a pack lists exists.
				foreach (ActivityCureDescription acd in a.CureDescriptionList)
				{
					foreach (int code in acd.Treatment)
					{
						Assert.True(m.Treatment.GetTreatmentItem(code) != null, a.RevisionHistory.Generation + " " + acd.Name + " " + code);
					}
				}
				foreach (ActivityPack ap in a.GetActivityList())
				{
					foreach (ActivityCureDescriptionItem item in ap.CureDescription)
					{
						Assert.True(a.GetCureDescription(item) != null, ap.ActivityName + " " + item.Name);
					}
				}
				// The packs the code asks for by name.
				foreach (string str in new string[] { "在宅急性対応加算", "訪問衛生指導", "歯科疾患在宅療養管理料", "PActivity-PRegeneration", "抜歯", "難抜歯", "X線撮影" })
				{
					Assert.NotNull(a.GetActivityPack(str));
				}
			}
			// One periodontal pack per assumption the panes ask for; the last generation adds the
			// partial re-examination and the basic treatment.
			Activity g2 = MasterBase.Activities[MasterBase.Activities.Count - 1];
			foreach (ActivityAssumption aa in Enum.GetValues(typeof(ActivityAssumption)))
			{
				if (g2.IsPActivity(aa))
				{
					Assert.True(g2.GetPActivity(aa) != null, aa.ToString());
				}
			}
		}

		[Fact]
		public void UserSeedsLoadFromTheUserFolder()
		{
			// A first start: Master.Load copies the seeds from master\user into the user folder.
			Master m = new Master();
			Assert.True(m.Load());

			CommentItem ci = m.Comment.GetCommentItem("訪問診療");
			Assert.NotNull(ci);
			Assert.NotEmpty(ci.GetChildCommentItem("訪問先").Child);
			Assert.NotEmpty(ci.GetChildCommentItem("訪問理由").Child);
			Assert.NotEmpty(m.VariousMaster.Select("Relation"));
			Assert.NotNull(m.MostRecentUseDiseaseGroup.GetDiseaseGroup("よく使う傷病名"));
		}

		[Fact]
		public void DiseaseGroupsNamedByTheCodeAreFound()
		{
			FeesTests.LoadMasters();
			DiseaseGroupMaster dgm = MasterBase.Master.DiseaseGroup;
			foreach (string str in new string[] { "P", "G", "不適合", "不適合(義歯)" })
			{
				Assert.NotEmpty(dgm.GetDiseaseCodeNumbers(str));
			}
			int iP = dgm.GetDiseaseCodeNumbers("P")[0];
			Assert.Equal("P", dgm.GetGroupDivision(dgm.GetDiseaseCodeNumbers("G")[0]));
			Assert.Equal("MT", dgm.GetGroupDivision(dgm.GetDiseaseCodeNumbers("不適合(義歯)")[0]));

			// An activity's disease groups come from the activity master of the generation.
			ActivityPack ap = MasterBase.CurrentActivityMaster.GetActivityPack("抜歯");
			Assert.Contains(iP, ap.GetDiseaseList().ToArray());
		}

		[Fact]
		public void ShippedMedicinesAreValidAndClassifiedInEachGeneration()
		{
			FeesTests.LoadMasters();
			MedicineMaster mm = MasterBase.Master.MedicineMaster;
			// Each generation reads its own y.txt: the g2 price is the g1 price revised.
			DateTime dtG1 = new DateTime(2009, 5, 12);
			DateTime dtG2 = new DateTime(2010, 5, 12);
			UnifiedMedicineRecord umr1 = mm.GetUnifiedMedicine(610000001, dtG1);
			UnifiedMedicineRecord umr2 = mm.GetUnifiedMedicine(610000001, dtG2);
			Assert.NotNull(umr1);
			Assert.NotNull(umr2);
			Assert.Equal(MedicineClassify.Internal, umr2.Classify);
			Assert.Equal("錠", umr2.Unit);
			MedicineRecord mr = new MedicineRecord(umr2);
			Assert.True(mr.IsValid(dtG1));
			Assert.True(mr.IsValid(dtG2));
			Assert.Equal(16.1f, mr.GetPrice(dtG1), 3);
			Assert.Equal(14.3f, mr.GetPrice(dtG2), 3);

			// Every kind a charting job asks the master for: the dosage form decides, except the
			// codes MasterUtil.GetMedicineClassify names.
			Assert.Equal(MedicineClassify.External, mm.GetUnifiedMedicine(660000001, dtG2).Classify);
			Assert.Equal(MedicineClassify.Special, mm.GetUnifiedMedicine(640000001, dtG2).Classify);
			Assert.Equal(MedicineClassify.OAct, mm.GetUnifiedMedicine(640000002, dtG2).Classify);
			Assert.Equal(MedicineClassify.Perio, mm.GetUnifiedMedicine(620006554, dtG2).Classify);
			Assert.Equal(MedicineClassify.OA, mm.GetUnifiedMedicine(630010070, dtG2).Classify);
			Assert.Equal(MedicineClassify.OA, mm.GetUnifiedMedicine(630010071, dtG1).Classify);
		}

		[Fact]
		public void VariousMasterFindsAPartByItsColumnName()
		{
			VariousMaster vm = new VariousMaster();
			VariousMasterRecord empty = new VariousMasterRecord("Office", 3);
			VariousMasterRecord office = new VariousMasterRecord("Office", 3);
			office.Items[0] = "見本歯科";
			office.Items[2] = "03-0000-0000";
			vm.Add(empty);
			vm.Add(office);
			VariousMasterRecord dentist = new VariousMasterRecord("Dentist", 1);
			dentist.Items[0] = "見本 太郎";
			vm.Add(dentist);

			Assert.Equal("03-0000-0000", vm.SelectString("Office", "電話"));
			Assert.Equal("見本歯科", vm.SelectString("Office", "名称"));
			Assert.Equal("", vm.SelectString("Office", "住所"));
			Assert.Equal("", vm.SelectString("Office", "担当医"));
			Assert.Equal("見本 太郎", vm.SelectString("Dentist", "担当医"));
		}
	}
}
