using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// Claims and printing: the claim issue of a month through PrintRezept (its
	/// RECEIPTS.UKE records and its page data), the summary sheets, the print layouts the jobs
	/// read. The user data folder is moved into a temporary folder through the pointer file
	/// (XDG_DATA_HOME under Mono), as the settings tests do; the layouts and masters are the
	/// shipped ones the build copies beside the test assembly.
	/// </summary>
	[Collection("UserFolder")]
	public class ClaimsTests : IDisposable
	{
		private static readonly DateTime May = new DateTime(2010, 5, 1);

		private readonly string _strRoot;
		private readonly string _strOldDataHome;

		public ClaimsTests()
		{
			this._strRoot = Path.Combine(Path.GetTempPath(), "AllaRa.ClaimsTests." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this._strRoot);
			this._strOldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(this._strRoot, "local"));
			Assert.StartsWith(this._strRoot, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
			PointerFolder.SetFolder(Path.Combine(this._strRoot, "data"));
			Global.Setting = null;
			Global.OfficeInfoSetting = null;
			DataFolder.CreateFolder();
			Global.Load();
			OfficeInfo oi = Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Default);
			oi.Name = "歯科医院";
			oi.Address = "静岡県静岡市葵区1-1";
			Assert.Equal(22, Global.PrefecturesID);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", this._strOldDataHome);
			Global.Setting = null;
			Global.OfficeInfoSetting = null;
			foreach (string strFile in Directory.GetFiles(this._strRoot, "*", SearchOption.AllDirectories))
				File.SetAttributes(strFile, FileAttributes.Normal);
			Directory.Delete(this._strRoot, true);
		}

		#region patients and masters

		private static readonly object _lock = new object();

		private static string Shipped(string strName)
		{
			string strFolder = Path.GetDirectoryName(new Uri(typeof(ClaimsTests).Assembly.CodeBase).LocalPath);
			return Path.Combine(Path.Combine(strFolder, "master"), strName);
		}

		/// <summary>
		/// The shipped treatment, disease and disease group masters, loaded once for all tests.
		/// </summary>
		private static void LoadMasters()
		{
			lock (_lock)
			{
				if (MasterBase.Master == null)
				{
					Assert.True(MasterBase.Load());
				}
				Master m = MasterBase.Master;
				if (m.Treatment.GetTreatmentItem(1) == null)
				{
					Assert.True(m.Treatment.Load(Shipped("treatment.xml")));
					Assert.True(m.Disease.Load(Shipped("disease.xml")));
					Assert.True(m.DiseaseGroup.Load(Shipped("diseasegroup.xml")));
				}
			}
		}

		/// <summary>
		/// A new patient as PatientData makes one, with a 社保 本人 profile, 3割.
		/// </summary>
		private static Karte NewPatient(string strCode)
		{
			LoadMasters();
			PatientData pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pd.Load(strCode, false));
			Karte karte = pd.Karte;
			karte.PatientCodeNumber = strCode;
			Profile pf = karte.Profiles[0];
			pf.GetProfileItem("Name").Value = "歯科 花子";
			pf.GetProfileItem("Phonetic").Value = "シカ ハナコ";
			pf.GetProfileItem("Gender").Value = "女";
			pf.GetProfileItem("Birthday").Value = new DateTime(1970, 4, 1);
			pf.GetProfileItem("InsuranceType").Value = "社保";
			pf.GetProfileItem("AgeType").Value = "一般";
			pf.GetProfileItem("FamilyType").Value = "本人";
			pf.GetProfileItem("InsuranceNumber").Value = "01130012";
			pf.GetProfileItem("Symbol").Value = "1234";
			pf.GetProfileItem("SymbolNumber").Value = "56";
			pf.BurdenData.BurdenRate = 30;
			pf.BurdenData.BenefitRate = 70;
			return karte;
		}

		/// <summary>
		/// A first visit: 歯科初診料 (218) and a filling (104) on upper right 6 for う蝕.
		/// </summary>
		private static void AddVisit(Karte karte, DateTime dt)
		{
			DailyUnit du = karte.NewDailyUnit();
			du.CureDate = dt;
			CureUnit cu = du.CureUnitList[0];
			TreatmentRow trFee = new TreatmentRow();
			trFee.TreatmentUnitList.Add(new TreatmentUnit() { CodeNumber = 1, Multiple = 1, Text = "初診", Score = 218 });
			cu.BasicFeeRow.Add(trFee);
			DiagnosisUnit di = cu.DiagnosisUnitList[0];
			di.CureDate = dt;
			SiteUnit su = new SiteUnit();
			su.Teeth.Add(new ToothSite(JawParts.TopRight, ToothTypes.T6));
			su.DiseaseUnitList.Add(new DiseaseUnit(1, "う蝕"));
			di.Sites.Add(su);
			TreatmentRow tr = new TreatmentRow();
			tr.TreatmentUnitList.Add(new TreatmentUnit() { CodeNumber = 4832, Multiple = 1, Text = "充填(単純)", Score = 104 });
			di.TreatmentRow.Add(tr);
			karte.AddDailyUnit(du);
		}

		/// <summary>
		/// The RECEIPTS.UKE records of one claim, as the check before the issue gets them
		/// (FrameForm.GetCsvContents).
		/// </summary>
		private static List<string> GetRecords(DateTime dtMonth, RezeptPrintData rpd)
		{
			PrintRezept pr = new PrintRezept(dtMonth, true, false, true);
			pr.Load(dtMonth);
			pr.BeginSaveRezeptPrintPage(dtMonth);
			return pr.GetCsvContents(rpd);
		}

		private static PrintRezept.RezeptPrintPage LoadPage(string strFileName)
		{
			using (FileStream fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
			{
				return (PrintRezept.RezeptPrintPage)new BinaryFormatter().Deserialize(fs);
			}
		}

		#endregion

		[Fact]
		public void ClaimIssueOfOneVisitGivesItsRecordsAndItsPage()
		{
			Karte karte = NewPatient("1001");
			AddVisit(karte, new DateTime(2010, 5, 12));

			// its RECEIPTS.UKE records: the claim, the patient, the insurer with the total, the disease
			List<string> records = GetRecords(May, karte.GenerateRezeptData(May, 0, false));
			Assert.StartsWith("IR,", records[0]);
			Assert.StartsWith("RE,1,", records[1]);
			Assert.Contains("歯科　花子", records[1]);
			string[] strHO = records.Find(s => s.StartsWith("HO,")).Split(',');
			Assert.Equal("01130012", strHO[1]);
			Assert.Equal("322", strHO[5]);
			// the disease by its national code, the 初診 as an SS record of its national code and points
			Assert.Equal("8843836", records.Find(s => s.StartsWith("HS,")).Split(',')[4]);
			string[] strSS = Assert.Single(records.FindAll(s => s.StartsWith("SS,11,"))).Split(',');
			Assert.Equal(new string[] { "11", "301000110", "218", "1" }, new string[] { strSS[1], strSS[3], strSS[76], strSS[77] });

			// the claim issue as FrameForm.CreateRezeptData runs it: one page file and the index
			PrintRezept pr = new PrintRezept(May, false, false, false);
			pr.Load(May);
			pr.BeginSaveRezeptPrintPage(new DateTime());
			Directory.CreateDirectory(ArchiveFolder.RezeptFolder);
			RezeptPrintItem rpi = pr.SaveRezeptPrintPage(ArchiveFolder.RezeptFolder + "1001", karte.GenerateRezeptData(May, 0, false), null);
			pr.EndSaveRezeptPrintPage(ArchiveFolder.RezeptResult);
			Assert.Equal(322, rpi.Score);
			Assert.Equal(1, rpi.Pages);
			Assert.Equal(May, PrintRezept.GetRezeptTargetDate());

			// the page: 初診 in its box, the filling in the 処置 area, both in the total, one disease line
			PrintRezept.RezeptPrintPage rpp = LoadPage(rpi.FileName);
			Assert.Equal(322, rpp.TotalScore);
			Assert.Equal(1, ((TreatmentUnit)Assert.Single(rpp.TreatmentList)).CodeNumber);
			PrintRezept.RezeptPrintAreaCollectionList general = (PrintRezept.RezeptPrintAreaCollectionList)rpp.Areas[RezeptTreatmentLocation.General];
			Assert.Equal("充填(単純) 104×1", general[0][0].ItemList[0].Text);
			Assert.Single(rpp.Sites[0]);
			int iSubtotal = 0;
			foreach (PrintRezept.RezeptPrintSubtotalItem rpsi in rpp.Subtotals)
				iSubtotal += rpsi.Score;
			Assert.Equal(322, iSubtotal);

			// and it is drawn on one sheet, as FrameForm.Rezept_PrintPage prints it
			PrintRezept prPrint = new PrintRezept(May, false, false, false);
			prPrint.Load(May);
			prPrint.SetRezeptPrintData(karte.GenerateRezeptData(May, 0, false));
			using (Bitmap bmp = new Bitmap(827, 1169))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				Assert.False(prPrint.Print(g));
			}
		}

		/// <summary>
		/// A claim of the 令和 era: its month and days go out with the era code 5, the 昭和
		/// birthday with 3.
		/// </summary>
		[Fact]
		public void ReiwaDatesAreWrittenWithTheirOwnEraCode()
		{
			Karte karte = NewPatient("1004");
			DateTime dtDecember = new DateTime(2026, 12, 1);
			AddVisit(karte, new DateTime(2026, 12, 14));
			List<string> records = GetRecords(dtDecember, karte.GenerateRezeptData(dtDecember, 0, false));
			Assert.Equal("50812", records[0].Split(',')[6]);
			string[] strRE = records[1].Split(',');
			Assert.Equal(new[] { "50812", "3450401", "5081214" }, new[] { strRE[3], strRE[6], strRE[9] });
		}

		[Fact]
		public void DrugsAndGasOfTheVisitAreClaimedWithTheirPoints()
		{
			Karte karte = NewPatient("1004");
			AddVisit(karte, new DateTime(2010, 5, 12));
			DailyUnit du = karte.Rows[0];
			CureUnit cu = du.CureUnitList[0];
			// two tablets of 16 yen a day for 4 days: 3 points a day, mixed
			foreach (int iCode in new int[] { 990000101, 990000102 })
			{
				if (MasterBase.Master.MedicineMaster.GetUnifiedMedicine(iCode, May) == null)
				{
					UnifiedMedicineRecord umr = new UnifiedMedicineRecord();
					umr.CodeNumber = iCode;
					umr.Price = 16f;
					umr.Classify = MedicineClassify.Internal;
					umr.AbolishDate = DateTime.MaxValue;
					MasterBase.Master.MedicineMaster.GetUnifiedMaster(May).Add(umr);
				}
			}
			MedicineRecordBaseCollection mrbs = new MedicineRecordBaseCollection();
			foreach (int iCode in new int[] { 990000101, 990000102 })
			{
				MedicineRecordBase mrb = new MedicineRecordBase();
				mrb.CodeNumber = iCode;
				mrb.Text = "薬" + iCode.ToString();
				mrb.Classify = MedicineClassify.Internal;
				mrb.Unit = "錠";
				mrb.Value = 1;
				mrb.Multiple = 4;
				mrbs.Add(mrb);
			}
			TreatmentRow trDose = new TreatmentRow();
			trDose.MedicineType = MedicineType.Dose;
			trDose.ExtraData = mrbs;
			cu.MedicineRow.Add(trDose);
			// the default gas: 60 points of nitrous oxide and 29 of oxygen
			TreatmentRow trGas = new TreatmentRow();
			trGas.ExtraData = new LaughingGas();
			cu.DiagnosisUnitList[0].TreatmentRow.Add(trGas);

			PrintRezept pr = new PrintRezept(May, false, false, false);
			pr.Load(May);
			pr.BeginSaveRezeptPrintPage(new DateTime());
			Directory.CreateDirectory(ArchiveFolder.RezeptFolder);
			RezeptPrintItem rpi = pr.SaveRezeptPrintPage(ArchiveFolder.RezeptFolder + "1004", karte.GenerateRezeptData(May, 0, false), null);
			Assert.Equal(322 + 12 + 89, rpi.Score);

			PrintRezept.RezeptPrintPage rpp = LoadPage(rpi.FileName);
			Assert.Equal(12, rpp.MedicineScore[(int)MedicineClassify.Internal]);
			Assert.Equal("12", rpp.MedicineText);
			List<string> lines = new List<string>();
			bool bMixDrug = false;
			foreach (PrintRezept.RezeptPrintAreaCollection rpac in (PrintRezept.RezeptPrintAreaCollectionList)rpp.Areas[RezeptTreatmentLocation.Summary])
				foreach (PrintRezept.RezeptPrintArea area in rpac)
					foreach (PrintRezept.RezeptPrintAreaItem rpai in area.ItemList)
					{
						lines.Add(rpai.Text);
						bMixDrug |= rpai.Type == PrintRezept.RezeptPrintAreaItemType.MixDrug;
					}
			Assert.True(bMixDrug);
			Assert.Contains("内服 3×4", lines);
			Assert.Contains(lines, str => str.StartsWith("笑気") && str.EndsWith(" 89点"));
		}

		[Fact]
		public void MonthWithoutVisitGivesNoClaim()
		{
			Karte karte = NewPatient("1002");
			AddVisit(karte, new DateTime(2010, 5, 12));
			DateTime dtJune = new DateTime(2010, 6, 1);

			RezeptPrintData rpd = karte.GenerateRezeptData(dtJune, 0, false);
			Assert.True(rpd.IsEmpty());
			Assert.Empty(GetRecords(dtJune, rpd));
			PrintRezept pr = new PrintRezept(dtJune, false, false, false);
			pr.Load(dtJune);
			pr.BeginSaveRezeptPrintPage(new DateTime());
			Assert.Null(pr.SaveRezeptPrintPage(null, rpd, null));
		}

		[Fact]
		public void LateClaimIsCarriedWithItsReason()
		{
			Karte karte = NewPatient("1003");
			AddVisit(karte, new DateTime(2010, 4, 20));
			DateTime dtApril = new DateTime(2010, 4, 1);
			string strUke = Path.Combine(this._strRoot, CsvReceUtil.UkeFile);

			// claimed in its own month, the records hold no late-claim reason
			File.WriteAllLines(strUke, GetRecords(dtApril, karte.GenerateRezeptData(dtApril, 0, false)).ToArray(), Encoding.GetEncoding(932));
			Assert.False(CsvReceUtil.CheckDelayRezept(strUke));

			// issued late with May's claims (the late list of FrameForm.CreateRezeptData), April's
			// claim carries the reason 820000023, which the next issue warns about
			RezeptTargetDateItem rtdi = karte.GenerateRezeptTargetList(May)[0];
			Assert.Equal(dtApril, new DateTime(rtdi.TargetDate.Year, rtdi.TargetDate.Month, 1));
			PrintRezept pr = new PrintRezept(dtApril, true, false, true);
			pr.Load(dtApril);
			pr.BeginSaveRezeptPrintPage(May.AddMonths(1));
			RezeptPrintData rpd = karte.GenerateRezeptData(dtApril, rtdi.ProfileIndex, false);
			Assert.NotNull(pr.SaveRezeptPrintPage(null, rpd, rtdi));
			bool bReason = false;
			foreach (KarteComment kc in rpd.KarteComments)
				bReason |= kc.GovernmentMasterCodenumber == SystemLiteral.CO820000023;
			Assert.True(bReason);
			// the records so far: a month without visits adds none
			List<string> records = pr.GetCsvContents(karte.GenerateRezeptData(new DateTime(2010, 7, 1), 0, false));
			File.WriteAllLines(strUke, records.ToArray(), Encoding.GetEncoding(932));
			Assert.True(CsvReceUtil.CheckDelayRezept(strUke));
		}

		[Fact]
		public void ChartSheetTwoPrintsToAPage()
		{
			// the PDF printer of .ci/run; without a printer the job would stop at its message box
			Assert.True(new PrinterSettings().IsValid, "no default printer");
			Karte karte = NewPatient("1005");
			AddVisit(karte, new DateTime(2010, 5, 12));
			AddVisit(karte, new DateTime(2010, 5, 19));
			PatientData pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pd.Load("1005", false));
			pd.Karte.Rows.Clear();
			foreach (DailyUnit du in karte.Rows)
				pd.Karte.AddDailyUnit(du);
			pd.Karte.Profiles.Clear();
			pd.Karte.Profiles.Add(karte.Profiles[0]);

			// as 2号カルテ印刷 runs it (FrameForm._tsmiPrintNo2Karte_Click and QuickPrintNo2KarteForm)
			pd.Karte.NewPrintStatus();
			pd.Karte.PrintStatus.PrintMonthTotal = true;
			KartePrintData kpd = pd.Karte.GenerateKarteData(pd.Karte.GetDate(pd.Karte.PrintStatus.StartLine));
			kpd.Obverse = false;
			kpd.PrintMonthTotal = true;
			SmartPane sp = new SmartPane();
			sp.AlphabetFont = new Font("ＭＳ Ｐゴシック", 10);
			sp.RegionFont = new Font("ＭＳ Ｐゴシック", 10);
			PrintKarte pk = new PrintKarte(sp);
			List<int> pages = pk.Paginate(pd, kpd);
			Assert.NotNull(pages);
			Assert.Empty(pages);
			kpd.Overlay = true;
			kpd.PrintKarte = true;

			PrintDocument doc = new PrintDocument();
			doc.PrinterSettings.PrintToFile = true;
			doc.PrinterSettings.PrintFileName = Path.Combine(this._strRoot, "karte.ps");
			int iRow = pd.Karte.PrintStatus.PrintRow;
			pk.Execute(doc, pd, kpd, false);

			// one page, and the chart remembers the row the next print goes on from
			Assert.Contains("%%Pages: 1", File.ReadAllText(doc.PrinterSettings.PrintFileName));
			Assert.True(pd.Karte.PrintStatus.PrintRow > iRow + 2);

			// without the chart's layout file the job ends at the print error message
			string strLayout = PrintDataFolder.KartePrintngData + pd.Karte.GetPrintKarteID(kpd.ValidDate) + ".dat";
			string strTitle = null;
			File.Move(strLayout, strLayout + ".away");
			using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer())
			{
				t.Interval = 100;
				t.Tick += delegate
				{
					foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
					{
						if (f.Visible)
						{
							t.Stop();
							strTitle = f.Text;
							f.BeginInvoke((Action)f.Close);
							break;
						}
					}
				};
				t.Start();
				try
				{
					new PrintKarte(sp).Execute(doc, pd, kpd, false);
				}
				finally
				{
					File.Move(strLayout + ".away", strLayout);
				}
			}
			Assert.Equal(Global.ProductName + ":エラー", strTitle);
		}

		#region summary sheets

		/// <summary>
		/// A claim as the index holds it: its outline (code, month, insurer, days, kind, family)
		/// and score.
		/// </summary>
		private static RezeptPrintItem Claim(string strCode, string strInsuranceNumber, string strKind, string strFamily, int iBenefitRate, int iScore, bool bSocial)
		{
			string[] outline = new string[57];
			for (int i = 0; i < outline.Length; i++)
				outline[i] = "";
			outline[(int)RezeptOutlineType.PatientCodeNumber] = strCode;
			outline[(int)RezeptOutlineType.TargetYear] = "22";
			outline[(int)RezeptOutlineType.TargetMonth] = "5";
			outline[(int)RezeptOutlineType.InsuranceNumber] = strInsuranceNumber.PadLeft(8, ' ');
			outline[(int)RezeptOutlineType.DaysOfCure] = "2";
			outline[(int)RezeptOutlineType.InsuranceType] = strKind;
			outline[(int)RezeptOutlineType.InsuranceGroup] = "1単独";
			outline[(int)RezeptOutlineType.FamilyType] = strFamily;
			RezeptPrintData rpd = new RezeptPrintData(outline);
			rpd.IsSocialInsurance = bSocial;
			rpd.BurdenData = new BurdenData();
			rpd.BurdenData.BenefitRate = iBenefitRate;
			rpd.BurdenData.BurdenRate = 100 - iBenefitRate;
			RezeptPrintItem rpi = new RezeptPrintItem(rpd, May);
			rpi.Score = iScore;
			rpi.Amount = iScore * (100 - iBenefitRate) / 10;
			return rpi;
		}

		[Fact]
		public void SummarySheetsCountTheirClaims()
		{
			ArrayList al = new ArrayList();
			al.Add(Claim("1", "220012", "1国", "2本外", 70, 500, false));     // our prefecture, 本人
			al.Add(Claim("2", "220012", "1国", "6家外", 70, 300, false));     // the same insurer, 家族
			al.Add(Claim("3", "67220012", "4退職", "2本外", 70, 200, false)); // 退職者 of that insurer
			al.Add(Claim("4", "130013", "1国", "0高外7", 70, 100, false));    // another prefecture, 高齢7割
			al.Add(Claim("5", "39220011", "3後期", "8高外一", 90, 400, false));
			al.Add(Claim("6", "39220011", "3後期", "0高外7", 70, 50, false));
			al.Add(Claim("7", "01130012", "1社", "2本外", 70, 700, true));
			RezeptPrintItem rpiPublic = Claim("8", "220012", "1国", "2本外", 70, 80, false);
			rpiPublic.RealPublicNumber = "88220014";
			rpiPublic.PublicType = "子ども医療";
			al.Add(rpiPublic);

			// the returned-claims summary: an empty index and the claims merged in (FrameForm)
			PrintRezept pr = new PrintRezept(May, false, false, false);
			pr.EmptyRezeptPrintItems(May);
			pr.MergeReturnRezeptPrintItems(al);

			NationalInsuranceSummaryForm nisf = pr.GetNationalInsuranceSummaryForm();
			ArrayList alOur = nisf.OurList;
			NationalInsuranceMatrix nim = Assert.IsType<NationalInsuranceMatrix>(Assert.Single(alOur));
			Assert.Equal("220012", nim.Target);
			Assert.Equal(2, nim.Rows[0].Count);
			Assert.Equal(580, nim.Rows[0].Score);
			Assert.Equal(1, nim.Rows[1].Count);
			Assert.Equal(1, nim.Rows[6].Count);
			Assert.Equal(3, nim.Sum(0, 4).Count);
			Assert.Equal(8, nim.Sum().Days);

			NationalInsuranceMatrix nimOther = Assert.IsType<NationalInsuranceMatrix>(Assert.Single(nisf.OtherList));
			Assert.Equal("130013", nimOther.Target);
			Assert.Equal(1, nimOther.Rows[4].Count);

			NationalInsuranceMatrix nimOld = Assert.IsType<NationalInsuranceMatrix>(Assert.Single(nisf.OldList));
			Assert.Equal(1, nimOld.Rows[10].Count);
			Assert.Equal(1, nimOld.Rows[11].Count);
			Assert.Equal(450, nisf.OldSum().Sum(10, 11).Score);
			Assert.Equal(4, nisf.OurSum().Sum().Count);
			Assert.Equal(1, nisf.OtherSum().Sum().Count);

			Assert.Equal(1, nisf.GetSpecialPublicTypeCount());
			Assert.Same(rpiPublic, Assert.Single(nisf.GetSpecialPublicList(0)));

			SocialInsuranceMatrix sim = pr.GetSocialInsuranceSummaryForm().Matrix;
			Assert.Equal(1, sim.GetGrandTotal().Count);
			Assert.Equal(700, sim.GetSubTotal().Score);

			// each section is printed once, then the sheet ends
			SelectedInsurance si = new SelectedInsurance(false, true, false, true);
			Assert.True(nisf.HasMorePages(si));
			nisf.PrintOurCityHeader = nisf.PrintOurCity = nisf.PrintOtherCityHeader = nisf.PrintOtherCity = true;
			nisf.PrintOldHeader = nisf.PrintOld = nisf.PrintSpecialPublic = true;
			Assert.False(nisf.HasMorePages(si));
		}

		#endregion

		#region layouts

		[Fact]
		public void EachPrintJobFindsItsLayout()
		{
			foreach (RevisionHistory rh in Global.RevisionHistory)
			{
				// the claim form: its frame, and the print data of the treatments from byte 6000
				PrintForm pf = new PrintForm();
				pf.LoadForm(GenerationFolder.GetRezeptOverlay(rh.Date));
				pf.ParseForm(1);
				Assert.False(pf.List[0].Layer.IsEmpty);
				Assert.Equal("A4", pf.GetPaperSize(1));
				using (FileStream fs = new FileStream(GenerationFolder.GetRezeptPrintngData(rh.Date), FileMode.Open, FileAccess.Read))
				{
					PrintRezept.RezeptTreatmentPrintngData[] rtpd = PrintRezeptBase.LoadTreatmentData(fs);
					Assert.True(rtpd.Length >= 20000);
					Assert.Equal(RezeptTreatmentLocation.Absolute, rtpd[0].Location);
					Assert.Equal(RezeptTreatmentLocation.General, rtpd[4832 - 1].Location);
					Assert.True(rtpd[19999].Enable);
				}

				// the prescription: its medicine rows
				pf = new PrintForm();
				pf.LoadForm(GenerationFolder.GetPrescriptionFileName(rh.Date));
				pf.ParseForm(1);
				pf.ParseForm(2);
				foreach (PrintFormCompanion pfc in pf.List)
				{
					Assert.NotNull(pfc.Data.GetPrintShapeData(161));
					Assert.NotNull(pfc.Data.GetPrintShapeData(162));
				}
			}
			Assert.Equal(RezeptTreatmentLocation.Absolute, RezeptPrintngDataUtil.GetData(51).Location);

			// the charts: both sheets of each of the six, and the eight 2号 columns one 9 mm row high
			foreach (string strID in new string[] { "01", "02", "03", "11", "12", "13" })
			{
				PrintForm pf = new PrintForm();
				pf.LoadForm(PrintDataFolder.KarteOverlay + strID + ".ini");
				pf.ParseForm(1);
				pf.ParseForm(2);
				Assert.False(pf.List[0].Layer.IsEmpty);
				Assert.False(pf.List[1].Layer.IsEmpty);
				using (BinaryReader br = new BinaryReader(File.OpenRead(PrintDataFolder.KartePrintngData + strID + ".dat")))
				{
					for (int iOffset = 1312; iOffset <= 1424; iOffset += 16)
					{
						br.BaseStream.Seek(iOffset, SeekOrigin.Begin);
						GlobalPrintngData gpd = new GlobalPrintngData(br);
						Assert.True(gpd.Width > 0);
						Assert.Equal(90, gpd.Height);
					}
				}
			}

			// the receipt: the three forms with their totals and clinic, the detail rows of the B5 one
			PrintForm pfReceipt = new PrintForm();
			pfReceipt.LoadForm(PrintDataFolder.ReceiptOverlay);
			foreach (int iSequence in new int[] { 9, 10, 12 })
			{
				pfReceipt.ParseForm(iSequence);
				pfReceipt.SetCurrent(iSequence);
				foreach (int i in new int[] { 11, 241, 248, 251, 255 })
					Assert.NotNull(pfReceipt.GetCurrent().Data.GetPrintShapeData(i));
				if (iSequence != 12)
				{
					// the small receipt's group points, memos and adjustment (GlobalMethod.PrintSmallReceipt)
					foreach (int i in new int[] { 101, 116, 121, 126, 131, 132 })
						Assert.NotNull(pfReceipt.GetCurrent().Data.GetPrintShapeData(i));
				}
			}
			Assert.Equal("POSTCARD", pfReceipt.GetPaperSize(10));
			Assert.NotNull(pfReceipt.GetCurrent().Data.GetPrintShapeData(41 + 10 * 19 + 4));
			Assert.NotNull(pfReceipt.GetCurrent().Layer.GetPrintDataBase(71));

			// the medicine information: the medicine area ends at frame item 11
			PrintForm pfInfo = new PrintForm();
			pfInfo.LoadForm(PrintDataFolder.MedicineInformation);
			pfInfo.ParseForm(1);
			pfInfo.SetCurrent(1);
			foreach (int i in new int[] { 21, 22, 23 })
				Assert.NotNull(pfInfo.GetCurrent().Data.GetPrintShapeData(i));
			Assert.True(pfInfo.GetCurrent().Layer.GetPrintDataBase(11).End.Y > pfInfo.GetCurrent().Data.GetPrintShapeData(21).Start.Y);
		}

		[Fact]
		public void FormFileGivesEachFormAskedForAndSkipsWhatItCannotRead()
		{
			string strFile = Path.Combine(this._strRoot, "form.ini");
			File.WriteAllLines(strFile, new string[]
			{
				"; a comment",
				"[LAYER1]",
				"PAPER=B5",
				"LANDSCAPE=TRUE",
				"MARGIN=3",
				"1=RECT,100,200,1000,2000,5",
				"2=WAVE,100,200,300,400",
				"[DATA2]",
				"5=DATA,100,200,600,300",
			}, Encoding.UTF8);

			PrintForm pf = new PrintForm();
			pf.LoadForm(strFile);
			pf.ParseForm(1);
			pf.ParseForm(3);
			pf.ParseForm(2);

			// in the order asked for; a form the file lacks is there, empty
			Assert.Equal(3, pf.List.Count);
			Assert.True(pf.List[1].IsEmpty);
			Assert.Equal(2, pf.List[2].Sequence);
			// an item of an unknown kind is left out, an unknown header kept in Settings
			Assert.Single(pf.List[0].Layer.List);
			Assert.Equal("MARGIN=3", Assert.Single(pf.List[0].Layer.Settings));
			Assert.Equal("B5", pf.GetPaperSize(1));
			Assert.True(pf.GetLandscape(1));
			Assert.Equal("", pf.GetPaperSize(3));
			// coordinates are tenths of a millimetre
			pf.SetCurrent(2);
			PrintShapeData psd = pf.GetCurrent().Data.GetPrintShapeData(5);
			Assert.Equal(new PointF(10, 20), psd.Start);
			Assert.Equal(new SizeF(50, 10), psd.GetSize());

			Assert.Throws<FileNotFoundException>(() => new PrintForm().LoadForm(Path.Combine(this._strRoot, "none.ini")));
		}

		#endregion
	}
}
