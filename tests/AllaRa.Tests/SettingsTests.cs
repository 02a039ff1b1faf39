using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// Settings, the pointer file and the user data folder, the fee-schedule generations, the
	/// clinic identity, the public-expense numbers and the .ebk encoding. Under Mono the per-machine
	/// folder that holds the pointer file follows XDG_DATA_HOME, so each test points it at a
	/// temporary folder: the real pointer file and user folder are never touched.
	/// </summary>
	[Collection("UserFolder")]
	public class SettingsTests : IDisposable
	{
		private readonly string _strRoot;
		private readonly string _strOldDataHome;

		public SettingsTests()
		{
			this._strRoot = Path.Combine(Path.GetTempPath(), "AllaRa.SettingsTests." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this._strRoot);
			this._strOldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(this._strRoot, "local"));
			Global.Setting = null;
			Global.OfficeInfoSetting = null;
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", this._strOldDataHome);
			Global.Setting = null;
			Global.OfficeInfoSetting = null;
			Directory.Delete(this._strRoot, true);
		}

		/// <summary>
		/// Moves the user data folder into the temporary folder through the pointer file, as
		/// OptionForm does, after making sure the pointer file itself is in the temporary folder.
		/// </summary>
		private string PointUserFolder()
		{
			Assert.StartsWith(this._strRoot, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
			string strUser = Path.Combine(this._strRoot, "shared");
			PointerFolder.SetFolder(strUser);
			return strUser;
		}

		[Fact]
		public void SettingsSavedAndLoadedBackKeepChangedValues()
		{
			string strUser = PointUserFolder();

			// the start: folders, then the settings, written with the defaults when missing
			DataFolder.CreateFolder();
			Global.Load();
			Assert.True(File.Exists(Path.Combine(strUser, "setting.xml")));

			Global.Setting.Clinic.Seed = 5001;
			Global.Setting.Clinic.R2 = true;
			Global.Setting.TaxRate = 0.08;
			Global.Setting.TabAlignment = TabAlignment.Left;
			Global.Setting.ReceiptPaperSize = "A5";
			Global.Setting.OffsetList.GetOffsetItem(OffsetType.Rezept).X = 12;
			MedicineRecord mr = new MedicineRecord();
			mr.CodeNumber = 42;
			mr.Text = "OAカートリッジ";
			Global.Setting.OActDefault.Add(mr);
			Global.Save();

			Global.Setting = null;
			Global.Load();
			Assert.Equal(5001, Global.Setting.Clinic.Seed);
			Assert.True(Global.Setting.Clinic.R2);
			Assert.Equal(0.08, Global.Setting.TaxRate);
			Assert.Equal(TabAlignment.Left, Global.Setting.TabAlignment);
			Assert.False(Global.Setting.IsHagakiReceipt());
			Assert.Equal(12, Global.Setting.OffsetList.GetOffsetItem(OffsetType.Rezept).X);
			Assert.IsType<MedicineRecord>(Assert.Single(Global.Setting.OActDefault));
			Assert.Equal("OAカートリッジ", Global.Setting.OActDefault[0].Text);
		}

		[Fact]
		public void UnreadableSettingsGiveTheDefaultsAndStayUntilSaved()
		{
			string strUser = PointUserFolder();
			DataFolder.CreateFolder();
			string strFile = Path.Combine(strUser, "setting.xml");
			File.WriteAllText(strFile, "<Setting><Clinic><Seed>x");

			Global.Load();

			Assert.Equal(new Setting().Clinic.Seed, Global.Setting.Clinic.Seed);
			Assert.Equal("<Setting><Clinic><Seed>x", File.ReadAllText(strFile));
		}

		[Fact]
		public void PointerFileMovesTheUserFolder()
		{
			string strUser = PointUserFolder();

			Assert.Equal(strUser, DataFolder.UserFolder);
			Assert.Equal(strUser, PointerFolder.GetFolder());
			Assert.Equal(Path.Combine(strUser, "setting.xml"), FileName.Setting);
			Assert.StartsWith(strUser, ArchiveFolder.RezeptResult);

			DataFolder.CreateFolder();
			Assert.True(Directory.Exists(Path.Combine(strUser, "Patient")));
			Assert.True(Directory.Exists(Path.Combine(strUser, "userdefined")));

			// without the pointer file the folder is the default one again
			PointerFolder.Delete();
			Assert.Equal("", PointerFolder.GetFolder());
			Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Eagle.Files"), DataFolder.UserFolder);
		}

		[Fact]
		public void GenerationIndexSwitchesOnTheRevisionDate()
		{
			RevisionHistory[] rhs = Global.RevisionHistory;
			Assert.Equal(2, rhs.Length);
			DateTime dtChange = rhs[1].Date;
			Assert.True(rhs[0].Date < dtChange);

			Assert.Equal(0, Global.GetGenerationIndex(dtChange.AddDays(-1)));
			Assert.Equal(1, Global.GetGenerationIndex(dtChange));
			Assert.Equal(1, Global.GetGenerationIndex(dtChange.AddYears(5)));
			Assert.False(Global.IsAfterChange(dtChange.AddMinutes(-1)));
			Assert.True(Global.IsAfterChange(dtChange.AddHours(13)));

			string strMaster = MasterFolder.MasterPath;
			Assert.Equal(Path.Combine(Path.Combine(strMaster, rhs[0].Generation), "rezept.dat"), GenerationFolder.GetRezeptPrintngData(dtChange.AddDays(-1)));
			Assert.Equal(Path.Combine(Path.Combine(strMaster, rhs[1].Generation), "rezept.dat"), GenerationFolder.GetRezeptPrintngData(dtChange));
		}

		[Fact]
		public void OfficeInfoFileGivesThePrefectureOfTheClinic()
		{
			string strUser = PointUserFolder();

			// no file yet: the first-run wizard's case, an empty identity and no prefecture
			Assert.False(File.Exists(FileName.OfficeInfo));
			Assert.Equal("", Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Default).Address);
			Assert.Equal(0, Global.PrefecturesID);

			// written as OfficeInfoSettingForm writes it
			OfficeInfoSetting ois = new OfficeInfoSetting();
			ois.GetOfficeInfo(PrintDocumentType.Default).Address = "大分県大分市府内町1-1";
			ois.GetOfficeInfo(PrintDocumentType.Receipt).Name = "府内歯科";
			Directory.CreateDirectory(strUser);
			using (Stream s = File.Create(FileName.OfficeInfo))
			{
				new XmlSerializer(typeof(OfficeInfoSetting)).Serialize(s, ois);
			}

			Global.OfficeInfoSetting = null;
			Assert.Equal(44, Global.PrefecturesID);
			Assert.Equal("府内歯科", Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Receipt).Name);
		}

		[Fact]
		public void PublicNumbersAreNationalOrLocalByTheirLawNumber()
		{
			// 生活保護 and 自立支援 (精神通院) are national; 88 is a local program's number
			Assert.True(Global.IsGovomentPublic("12345678"));
			Assert.True(Global.IsGovomentPublic("21345678"));
			Assert.False(Global.IsGovomentPublic("88345678"));
			Assert.False(Global.IsSpecialPublic("21345678"));
			Assert.True(Global.IsSpecialPublic("88345678"));
			// not a public number at all: neither
			Assert.False(Global.IsGovomentPublic("123456"));
			Assert.False(Global.IsSpecialPublic("8834567"));
			Assert.False(Global.IsSpecialPublic("88a45678"));
		}

		private static RezeptPrintItem NewRezeptPrintItem(string strCode, string strInsuranceType, string strInsuranceNumber)
		{
			string[] strsOutline = new string[Enum.GetValues(typeof(RezeptOutlineType)).Length];
			for (int i = 0; i < strsOutline.Length; i++)
			{
				strsOutline[i] = "";
			}
			strsOutline[(int)RezeptOutlineType.PatientCodeNumber] = strCode;
			strsOutline[(int)RezeptOutlineType.InsuranceType] = strInsuranceType;
			strsOutline[(int)RezeptOutlineType.InsuranceNumber] = strInsuranceNumber.PadLeft(8, ' ');
			RezeptPrintData rpd = new RezeptPrintData(strsOutline);
			rpd.BurdenData = new BurdenData(30);
			return new RezeptPrintItem(rpd, new DateTime(2010, 6, 1));
		}

		[Fact]
		public void ClaimsAreSortedByInsurerKindWithUnclearOnesFirst()
		{
			ArrayList al = new ArrayList();
			al.Add(NewRezeptPrintItem("7", "2公費", ""));
			al.Add(NewRezeptPrintItem("6", "3後期", "39440017"));
			al.Add(NewRezeptPrintItem("5", "1国", "440016"));
			al.Add(NewRezeptPrintItem("4", "1社", "06441234"));
			al.Add(NewRezeptPrintItem("3", "1社", "01440019"));
			al.Add(NewRezeptPrintItem("2", "1国", "06441234"));
			al.Add(NewRezeptPrintItem("1", "4退職", "67440012"));

			al.Sort(new PrefecturesRezeptPrintItemComparer());

			string[] strsOrder = new string[al.Count];
			for (int i = 0; i < al.Count; i++)
			{
				strsOrder[i] = ((RezeptPrintItem)al[i]).PatientCodeNumber;
			}
			// 国保 with a social insurer's number is unclear (0) and comes first; then 協会, 組合,
			// 国保, 退職者, 後期高齢者, 公費単独
			Assert.Equal(new string[] { "2", "3", "4", "5", "1", "6", "7" }, strsOrder);
			Assert.Equal(0, Global.GetDivision((RezeptPrintItem)al[0]));
			Assert.Equal(0, Global.GetDivision(NewRezeptPrintItem("8", "3後期", "06441234")));
			Assert.Equal(0, Global.GetDivision(NewRezeptPrintItem("9", "2公費", "06441234")));
		}

		[Fact]
		public void EbkTextEncryptedAndDecryptedComesBack()
		{
			string str = "<?xml version=\"1.0\"?>\r\n<Karte><Name>送信用 データ</Name><Code>1234</Code></Karte>";

			string strEncrypted = Global.EncryptString(str);

			Assert.DoesNotContain("Karte", strEncrypted);
			Assert.Equal(str, Global.DecryptString(strEncrypted));
		}
	}
}
