/*
 * Checks GlobalMethod's medicine scoring, receipt grouping, money text, comment layout, jaw
 * counting and colour schemes, all of which run against shared static state. Tests that need
 * masters call EnsureMaster, which loads the masters once inside a throwaway user folder and adds
 * four test drugs valid at _dt. Tests that touch Global.Setting create it when it is missing and
 * restore any value they change. InUserFolder redirects XDG_DATA_HOME and the pointer folder, then
 * restores the variable and deletes the folder even when the job throws.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// GlobalMethod's medicine, receipt and drawing helpers, ColorScheme.
	/// </summary>
	public class GlobalMethodTests
	{
		/// <summary>
		/// Every drug lookup and score uses this date, so the drugs that AddDrug adds are found at
		/// the same date.
		/// </summary>
		private static readonly DateTime _dt = new DateTime(2010, 6, 1);
		/// <summary>
		/// Serialises master setup, since MasterBase.Master and Global.Setting are static and
		/// shared by every test.
		/// </summary>
		private static readonly object _lock = new object();

		/// <summary>
		/// The masters load through MasterBase.Load with the user folder pointed at a temporary
		/// folder by the pointer file; the test drugs go into the
		/// generation's unified medicine list that MedicineRecordBase.GetPrice reads.
		/// </summary>
		private static void EnsureMaster()
		{
			lock (_lock)
			{
				if (Global.Setting == null)
					Global.Setting = new Setting();
				// Load runs only while Master is null, so the masters are read once per process,
				// inside the temporary folder.
				if (MasterBase.Master == null)
					InUserFolder(delegate { MasterBase.Load(); });
				// Drug 3 at 35 yen and drug 4 at 100 yen feed the single-drug and injection cases;
				// drugs 1 and 2 at 16 yen make up the mix.
				AddDrug(990000001, 16f, MedicineClassify.Internal);
				AddDrug(990000002, 16f, MedicineClassify.Internal);
				AddDrug(990000003, 35f, MedicineClassify.Internal);
				AddDrug(990000004, 100f, MedicineClassify.Injection);
			}
		}

		/// <summary>
		/// Runs a job with the user data folder moved by the pointer file to a new temporary
		/// folder; the pointer file itself is kept under a temporary local application data folder
		/// (XDG_DATA_HOME under Mono). Both are removed afterwards.
		/// </summary>
		private static void InUserFolder(Action job)
		{
			// The old value, possibly null, is put back in finally; setting null removes the
			// variable again.
			string strXdg = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			// A new Guid in "N" form gives each call its own folder, so repeated runs do not share
			// files.
			string strTemp = Path.Combine(Path.GetTempPath(), "AllaRaGlobalMethod" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strTemp);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(strTemp, "local"));
			PointerFolder.SetFolder(Path.Combine(strTemp, "data"));
			try
			{
				job();
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", strXdg);
				Directory.Delete(strTemp, true);
			}
		}

		private static void AddDrug(int iCode, float fPrice, MedicineClassify mc)
		{
			// Skips codes already present at _dt, so calling EnsureMaster from every test adds
			// each drug only once.
			if (MasterBase.Master.MedicineMaster.GetUnifiedMedicine(iCode, _dt) != null)
				return;
			UnifiedMedicineRecord umr = new UnifiedMedicineRecord();
			umr.CodeNumber = iCode;
			umr.Price = fPrice;
			umr.Classify = mc;
			// MaxValue keeps the record valid at any date.
			umr.AbolishDate = DateTime.MaxValue;
			MasterBase.Master.MedicineMaster.GetUnifiedMaster(_dt).Add(umr);
		}

		/// <summary>
		/// fValue is the daily quantity and iMultiple the number of days, as "2錠" and "5日分" in the
		/// test below show.
		/// </summary>
		private static MedicineRecordBase Drug(int iCode, string strText, MedicineClassify mc, float fValue, int iMultiple)
		{
			MedicineRecordBase mrb = new MedicineRecordBase();
			mrb.CodeNumber = iCode;
			mrb.Text = strText;
			mrb.Classify = mc;
			mrb.Unit = "錠";
			mrb.Value = fValue;
			mrb.Multiple = iMultiple;
			return mrb;
		}

		private static MedicineRecordBaseCollection MixedDrug()
		{
			MedicineRecordBaseCollection mrbs = new MedicineRecordBaseCollection();
			mrbs.Add(Drug(990000001, "薬A", MedicineClassify.Internal, 1, 4));
			mrbs.Add(Drug(990000002, "薬B", MedicineClassify.Internal, 1, 4));
			return mrbs;
		}

		[Fact]
		public void MedicineLineShowsQuantityDaysAndScore()
		{
			EnsureMaster();
			MedicineRecordBase mrb = Drug(990000003, "ロキソニン錠60mg", MedicineClassify.Internal, 2, 5);
			mrb.Comment = "分３　毎食後服用";

			int iScore;
			string strScore;
			string str = GlobalMethod.BuildMedicineString(_dt, mrb, true, true, out iScore, out strScore);

			// 35 yen x 2 = 70 yen: 1 point up to 15 yen, then 1 point per started 10 yen = 7 a day.
			Assert.Equal("ロキソニン錠60mg 2錠 分３　毎食後服用 5日分", str);
			// 7 points a day for 5 days.
			Assert.Equal(35, iScore);
			Assert.Equal("7×5", strScore);
			// The prescription line leaves the usage for its own row; an outside prescription has no score.
			Assert.Equal("ロキソニン錠60mg 2錠 5日分", GlobalMethod.BuildMedicineString(_dt, mrb));
			// With the first flag false, the score and its text come back empty.
			GlobalMethod.BuildMedicineString(_dt, mrb, false, true, out iScore, out strScore);
			Assert.Equal(0, iScore);
			Assert.Equal("", strScore);
		}

		[Fact]
		public void MixedDrugIsScoredFromThePriceSum()
		{
			EnsureMaster();
			MedicineRecordBaseCollection mrbs = MixedDrug();

			// 16 + 16 = 32 yen a day gives 3 points, where each drug alone would give 2.
			string str;
			Assert.Equal(3, GlobalMethod.CalcMixedDrug(_dt, mrbs));
			// The out overload multiplies by the 4 days: 3 × 4 = 12.
			Assert.Equal(12, GlobalMethod.CalcMixedDrug(_dt, mrbs, out str));
			Assert.Equal("3×4", str);

			using (Bitmap bmp = new Bitmap(400, 100))
			using (Graphics g = Graphics.FromImage(bmp))
			using (Font font = new Font(FontFamily.GenericSansSerif, 10))
			{
				string strScore;
				int iLines;
				SizeF sz = GlobalMethod.RenderMixedDrug(g, new RectangleF(0, 0, 400, 100), mrbs, 20, font, Pens.Black, Brushes.Black,
					KarteRenderType.Render, _dt, out strScore, out iLines);
				Assert.Equal("3×4", strScore);
				// Two drugs give two lines and, at 20 per line, a height of 40.
				Assert.Equal(2, iLines);
				Assert.Equal(40, sz.Height);
			}
		}

		/// <summary>
		/// One visit with three rows: the two-drug dose, a default laughing gas, and one injection
		/// of drug 4 at 100 yen.
		/// </summary>
		private static TreatmentRowCollection Visit()
		{
			TreatmentRowCollection trs = new TreatmentRowCollection();
			TreatmentRow trDose = new TreatmentRow();
			trDose.MedicineType = MedicineType.Dose;
			trDose.ExtraData = MixedDrug();
			trs.Add(trDose);

			TreatmentRow trGas = new TreatmentRow();
			trGas.ExtraData = new LaughingGas();
			trs.Add(trGas);

			TreatmentRow trInjection = new TreatmentRow();
			trInjection.MedicineType = MedicineType.Injection;
			MedicineRecordBaseCollection mrbs = new MedicineRecordBaseCollection();
			mrbs.Add(Drug(990000004, "注射薬", MedicineClassify.Injection, 1, 1));
			trInjection.ExtraData = mrbs;
			trs.Add(trInjection);
			return trs;
		}

		[Fact]
		public void VisitRowsAreCollectedIntoReceiptGroups()
		{
			EnsureMaster();
			TreatmentRowCollection trs = Visit();

			// Default gas: 300 L at 25% is 75 L of nitrous oxide (147 g at 4.1 yen: 60 points)
			// and 225 L of oxygen (x 1.3 / 10: 29 points).
			Hashtable ht = new Hashtable();
			int iScore = trs.GetScores(_dt, CalculateMode.Simple, ht, FeeType.None, false);
			// Dose 12, gas 60 + 29 = 89 and injection 10 add up to 111, with one entry per group.
			Assert.Equal(12 + 89 + 10, iScore);
			Assert.Equal(3, ht.Count);
			Assert.Equal(12, (int)ht["投薬"]);
			Assert.Equal(89, (int)ht["麻酔"]);
			Assert.Equal(10, (int)ht["注射"]);

			// The detailed receipt lists each drug of the mix on its own line.
			ht = new Hashtable();
			trs.GetScores(_dt, CalculateMode.Complex, ht, FeeType.None, false);
			ArrayList al = new ArrayList(ht.Values);
			// Four items in all, two of them drug lines from the mix.
			Assert.Equal(4, al.Count);
			int iDrug = 0;
			foreach (ReceiptDetailItem rdi in al)
			{
				Assert.True(GlobalMethod.GetReceiptGroupIndex(rdi.Group) >= 0);
				if (rdi.Text.StartsWith("薬"))
				{
					Assert.Equal("投薬", rdi.Group);
					// On its own, each 16-yen drug is 2 points a day, and 2 × 4 = 8.
					Assert.Equal(8, rdi.Score);
					iDrug++;
				}
				if (rdi.Text.StartsWith("笑気"))
					Assert.Equal("麻酔", rdi.Group);
			}
			Assert.Equal(2, iDrug);
			// Group indexes set the print order: dosing comes before injection.
			Assert.True(GlobalMethod.GetReceiptGroupIndex("投薬") < GlobalMethod.GetReceiptGroupIndex("注射"));
		}

		[Fact]
		public void ReceiptDetailsMergeOnlySameLinesAndUnknownGroupsGoToOther()
		{
			Hashtable ht = new Hashtable();
			TreatmentUnit tu = new TreatmentUnit();
			tu.Text = "う蝕処置";
			tu.Score = 18;
			tu.Multiple = 1;
			// The first two calls carry the same text and score, so they merge into one item with
			// Multiple 2.
			GlobalMethod.CollectReceiptDetails(CalculateMode.Complex, ht, tu.Text, new ReceiptDetailItem(tu, GlobalMethod.GetReceiptName("処置")));
			GlobalMethod.CollectReceiptDetails(CalculateMode.Complex, ht, tu.Text, new ReceiptDetailItem(tu, GlobalMethod.GetReceiptName("処置")));
			tu.Score = 20;
			// Score 20 differs, so this becomes a second entry despite the same text: 18 × 2 + 20
			// = 56.
			GlobalMethod.CollectReceiptDetails(CalculateMode.Complex, ht, tu.Text, new ReceiptDetailItem(tu, GlobalMethod.GetReceiptName("処置")));

			Assert.Equal(2, ht.Count);
			int iTotal = 0;
			foreach (ReceiptDetailItem rdi in ht.Values)
				iTotal += rdi.Score * rdi.Multiple;
			Assert.Equal(18 * 2 + 20, iTotal);

			Assert.Equal("その他", GlobalMethod.GetReceiptName(""));
			Assert.Equal("その他", GlobalMethod.GetReceiptName("歯周"));
			// The quick calculation passes no table and collects nothing.
			GlobalMethod.CollectReceiptDetails(CalculateMode.Quick, null, "投薬", 5);
		}

		[Fact]
		public void MoneyAndAmountsAreWrittenWithSeparators()
		{
			if (Global.Setting == null)
				Global.Setting = new Setting();
			PrintFormCompanion pfc = new PrintFormCompanion();
			pfc.Layer = new PrintFormHeader();
			pfc.Data = new PrintFormHeader();
			foreach (int i in new int[] { 241, 243 })
			{
				PrintShapeData psd = new PrintShapeData(false);
				psd.Index = i;
				psd.Start = new PointF(10, 10);
				psd.End = new PointF(60, 20);
				pfc.Data.List.Add(psd);
			}
			// Saved and restored in finally, since Global.Setting is shared with the other tests.
			bool bPrintScore = Global.Setting.Clinic.PrintScore;
			try
			{
				using (Bitmap bmp = new Bitmap(100, 100))
				using (Graphics g = Graphics.FromImage(bmp))
				{
					GlobalMethod.RenderMoney(pfc, g, 243, 12345);
					Assert.Equal("12,345", pfc.Data.GetPrintShapeData(243).Text);
					// Far alignment right-aligns the figure in its shape.
					Assert.Equal(StringAlignment.Far, pfc.Data.GetPrintShapeData(243).Alignment);

					// Points are shown as yen (10 yen a point) unless the clinic prints points.
					Global.Setting.Clinic.PrintScore = false;
					GlobalMethod.RenderAmount(pfc, g, 241, 1234);
					// 1,234 points × 10 = 12,340 yen.
					Assert.Equal("12,340", pfc.Data.GetPrintShapeData(241).Text);
					Global.Setting.Clinic.PrintScore = true;
					GlobalMethod.RenderAmount(pfc, g, 241, 1234);
					Assert.Equal("1,234", pfc.Data.GetPrintShapeData(241).Text);
				}
			}
			finally
			{
				Global.Setting.Clinic.PrintScore = bPrintScore;
			}
		}

		[Fact]
		public void NationalInsuranceFamilyGetsItsColour()
		{
			if (Global.Setting == null)
				Global.Setting = new Setting();
			Global.Setting.GlobalColorIndex1 = 1;	// 社保・本人 赤
			Global.Setting.GlobalColorIndex4 = 2;	// 国保・家族 青
			Global.Setting.DefaultGlobalColorIndex = 3;

			// Starts from another pair so that the next change returns true.
			ColorScheme.ChangeColorScheme("社保", "本人");
			Assert.True(ColorScheme.ChangeColorScheme("国保", "家族"));
			// Index 2 is asserted as blue here, and index 3 as green below.
			Assert.Equal(Color.Blue.ToArgb(), ColorScheme.GetColor(GlobalColorElement.Border).ToArgb());
			// Asking for the pair already in use changes nothing and returns false.
			Assert.False(ColorScheme.ChangeColorScheme("国保", "家族"));
			// A changed setting is picked up for the same patient.
			Global.Setting.GlobalColorIndex4 = 3;
			// The parameterless call re-reads the settings for the current pair.
			ColorScheme.ChangeColorScheme();
			Assert.Equal(Color.Green.ToArgb(), ColorScheme.GetColor(GlobalColorElement.Border).ToArgb());
			ColorScheme.ChangeColorScheme("後期高齢者", "本人");
			// This pair ends on green too, the colour of the DefaultGlobalColorIndex 3 set above.
			Assert.Equal(Color.Green.ToArgb(), ColorScheme.GetColor(GlobalColorElement.Border).ToArgb());
		}

		[Fact]
		public void CommentSiteMarkTakesItsTeethAndTextWraps()
		{
			if (Global.Setting == null)
				Global.Setting = new Setting();
			KarteComment kc = new KarteComment("☆の義歯を新製しました");
			SiteUnit su = new SiteUnit();
			su.Teeth.Add(new ToothSite(JawParts.TopRight, ToothTypes.T6));
			kc.Sites.Add(su);

			using (Bitmap bmp = new Bitmap(400, 200))
			using (Graphics g = Graphics.FromImage(bmp))
			using (Font font = new Font(FontFamily.GenericSansSerif, 10))
			{
				StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
				RenderRegion rr = new RenderRegion(font);
				ArrayList alWide = new ArrayList();
				// Width 1000 fits the whole comment on one line; the ☆ becomes a run that carries
				// the site, followed by a plain text run.
				GlobalMethod.FormatComment(g, kc, font, Brushes.Black, Pens.Black, sf, rr, 1000, 1000, alWide, 0, KarteRenderType.Render);
				Assert.Single(alWide);
				CommentLine cl = (CommentLine)alWide[0];
				Assert.Same(su, ((CommentRun)cl.Runs[0]).Site);
				Assert.Equal("の義歯を新製しました", ((CommentRun)cl.Runs[1]).Text);

				// One pixel wider than "の義歯を", so the ten remaining characters need at least three
				// lines.
				float dxNarrow = g.MeasureString("の義歯を", font, PointF.Empty, sf).Width + 1;
				ArrayList alNarrow = new ArrayList();
				SizeF sz = GlobalMethod.FormatComment(g, kc, font, Brushes.Black, Pens.Black, sf, rr, dxNarrow, dxNarrow, alNarrow, 2, KarteRenderType.Render);
				Assert.True(alNarrow.Count >= 3);
				string str = "";
				float dyTotal = 0;
				foreach (CommentLine line in alNarrow)
				{
					Assert.True(line.GetWidth() <= dxNarrow);
					dyTotal += line.Height;
					foreach (CommentRun run in line.Runs)
					{
						if (run.Site == null)
							str += run.Text;
					}
				}
				Assert.Equal("の義歯を新製しました", str);
				// The height is the sum of the line heights plus a gap of 2 between lines: three
				// lines of 15 give 45 + 4 = 49.
				Assert.Equal(dyTotal + 2 * (alNarrow.Count - 1), sz.Height, 3);
			}
		}

		[Fact]
		public void OneThirdJawsCountTheSextantsTouched()
		{
			ToothCollection ts = new ToothCollection();
			// Four teeth touch three sextants, as 1 + 2 shows: the first counts as iJaw and the
			// others as iJawPlus.
			ts.Add(new ToothSite(JawParts.TopRight, ToothTypes.T6));
			ts.Add(new ToothSite(JawParts.TopRight, ToothTypes.T4));
			ts.Add(new ToothSite(JawParts.TopLeft, ToothTypes.T1));
			ts.Add(new ToothSite(JawParts.BottomLeft, ToothTypes.T7));
			int iJaw;
			int iJawPlus;
			Assert.True(GlobalMethod.CalcJawCount(ts, false, out iJaw, out iJawPlus));
			Assert.Equal(1, iJaw);
			Assert.Equal(2, iJawPlus);
			// The first sextant was already charged that day: every one is an added sextant.
			GlobalMethod.CalcJawCount(ts, true, out iJaw, out iJawPlus);
			Assert.Equal(0, iJaw);
			Assert.Equal(3, iJawPlus);
			Assert.False(GlobalMethod.CalcJawCount(new ToothCollection(), false, out iJaw, out iJawPlus));
		}

		[Fact]
		public void CompanionItemTextNamesItsDiseaseCodes()
		{
			ChangeCompanionMaster ccm = new ChangeCompanionMaster(new DiseaseMaster(), new DiseaseGroupMaster());
			CompanionItem ci = new CompanionItem();
			// Codes are read after the name, separated here by an ideographic comma and in the
			// destination by an ASCII comma.
			ci.Source = "う蝕 1001、1002";
			ci.DestinationList.Add("歯髄炎 1101,1102");
			ccm.Add(ci);

			Assert.Same(ci, ccm.GetCompanionItem(1002));
			Assert.True(ccm.IsCompanionItem(1001, 1102));
			// Two source codes are not a companion pair, and a destination code alone does not
			// find the item.
			Assert.False(ccm.IsCompanionItem(1001, 1002));
			Assert.Null(ccm.GetCompanionItem(1101));
		}

		[Fact]
		public void PrinterChoiceIsKeptWithTheSettings()
		{
			Setting settingOld = Global.Setting;
			try
			{
				InUserFolder(delegate
				{
					Global.Setting = new Setting();
					// The name is stored while the folder is redirected, and it must survive
					// Global.Load.
					PreferPrinters.SetPrinterName(PrinterDocumentType.Receipt, "領収証のプリンター");
					Global.Load();
					Assert.Equal("領収証のプリンター", PreferPrinters.GetPrinterName(PrinterDocumentType.Receipt));
					// A document type never chosen goes to the default printer.
					Assert.Equal(new System.Drawing.Printing.PrinterSettings().PrinterName, PreferPrinters.GetPrinterName(PrinterDocumentType.Karte));
				});
			}
			finally
			{
				// Puts back the Setting that was replaced inside the job.
				Global.Setting = settingOld;
			}
		}
	}
}
