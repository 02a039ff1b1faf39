using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// Charting on the 2号カルテ through the code the panes call: the operation center's
	/// commit into KarteView.DiagnosisCommit, and the chart pane's menu commands with their
	/// dialogs answered as a user would. The user data folder is moved into a temporary folder
	/// through the pointer file, kept under a temporary XDG_DATA_HOME.
	/// </summary>
	[Collection("UserFolder")]
	public class ChartingTests : IDisposable
	{
		private static readonly DateTime _dt = new DateTime(2024, 5, 13);
		private readonly string _strRoot;
		private readonly string _strOldDataHome;
		private KarteView _kv;
		private PatientData _pd;

		public ChartingTests()
		{
			this._strRoot = Path.Combine(Path.GetTempPath(), "AllaRa.ChartingTests." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this._strRoot);
			this._strOldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(this._strRoot, "local"));
			Assert.StartsWith(this._strRoot, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
			PointerFolder.SetFolder(Path.Combine(this._strRoot, "data"));
			Global.Setting = null;
			DataFolder.CreateFolder();
			Global.Load();
			if (MasterBase.Master == null)
				MasterBase.Load();

			// A new patient, 社保 本人, born 1980, put on the 2号カルテ the way the main window's
			// start and its patient call-up do it, with the designer's chart fonts.
			this._pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, this._pd.Load("2001", true));
			Profile pf = this._pd.Karte.Profiles[0];
			pf.GetProfileItem("Name").Value = "歯科 花子";
			pf.GetProfileItem("Birthday").Value = new DateTime(1980, 4, 1);
			pf.GetProfileItem("InsuranceType").Value = "社保";
			pf.GetProfileItem("InsuranceNumber").Value = "06130012";
			ProfilePane pp = new ProfilePane();
			this._kv = new KarteView();
			this._kv.AlphabetFont = new Font("Arial", 12F);
			this._kv.RegionFont = new Font("ＭＳ Ｐゴシック", 9F);
			pp.Init();
			this._kv.Init(pp);
			pp.SetPatientData(this._pd);
			this._kv.SetPatientData(this._pd);
		}

		public void Dispose()
		{
			this._kv.Dispose();
			this._pd.Abort();
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", this._strOldDataHome);
			Global.Setting = null;
			foreach (string strFile in Directory.GetFiles(this._strRoot, "*", SearchOption.AllDirectories))
				File.SetAttributes(strFile, FileAttributes.Normal);
			Directory.Delete(this._strRoot, true);
		}

		private SmartPane Pane
		{
			get { return this._kv.SmartPane; }
		}

		/// <summary>
		/// The operation center's commit: the activity collected for a site on the given teeth
		/// with caries, committed as a first visit, the way its OK button does.
		/// </summary>
		private DiagnosisUnit CommitActivity(string strActivity, params ToothTypes[] rgtt)
		{
			DiagnosisUnit di = new DiagnosisUnit();
			SiteUnit su = new SiteUnit();
			foreach (ToothTypes tt in rgtt)
				su.Teeth.Add(new ToothSite(JawParts.TopRight, tt));
			su.DiseaseUnitList.Add(new DiseaseUnit(1101, MasterBase.Master.GetBaseName(1101)));
			di.Sites.Add(su);
			ActivityResult ar = MasterBase.GetActivityMaster(_dt).Collect(di, strActivity, _dt, false, false, AdditionalType.None, true, null);
			Assert.NotNull(ar);
			ar.CureDate = _dt;
			OperationCenter oc = (OperationCenter)typeof(KarteView).GetField("_oc", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this._kv);
			return oc.DiagnosisCommit(ar, ActivityAssumption.None, FeeBehavior.FirstTime, null, false);
		}

		/// <summary>
		/// Puts the pane's cursor on the treatment of the chart row that shows tr, scrolled into
		/// view, as a click on that row does.
		/// </summary>
		private void SelectRow(TreatmentRow tr)
		{
			Karte k = this._pd.Karte;
			int iRow = 0;
			while (iRow < k.GetRowCount() && !object.ReferenceEquals(k.GetTreatmentRow(iRow), tr))
				iRow++;
			Assert.True(iRow < k.GetRowCount());
			this.Pane.SetRowIndex(iRow);
		}

		/// <summary>
		/// Chooses a command of the chart pane's context menu: runs the handler its menu item is
		/// wired to (ToolStripItem.PerformClick does nothing under Mono while the menu is closed).
		/// </summary>
		private void ChooseMenu(string strItem)
		{
			ToolStripMenuItem tsmi = (ToolStripMenuItem)typeof(SmartPane).GetField(strItem, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this.Pane);
			typeof(SmartPane).GetMethod(strItem + "_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this.Pane, new object[] { tsmi, EventArgs.Empty });
		}

		/// <summary>
		/// Runs job while a timer waits for the dialog T to open, lets answer fill it in as the
		/// user would, and presses its OK button. Fails when no such dialog opened.
		/// </summary>
		private static void Answering<T>(Action<T> answer, Action job) where T : Form
		{
			bool bAnswered = false;
			using (Timer t = new Timer())
			{
				t.Interval = 50;
				t.Tick += delegate
				{
					foreach (Form f in Application.OpenForms)
					{
						if (f is T && f.Visible)
						{
							t.Stop();
							bAnswered = true;
							answer((T)f);
							foreach (Button btn in FindControls<Button>(f))
								if (btn.DialogResult == DialogResult.OK)
									btn.PerformClick();
							return;
						}
					}
				};
				t.Start();
				job();
			}
			Assert.True(bAnswered, typeof(T).Name + " did not open");
		}

		private static List<TC> FindControls<TC>(Control parent) where TC : Control
		{
			List<TC> l = new List<TC>();
			foreach (Control c in parent.Controls)
			{
				if (c is TC)
					l.Add((TC)c);
				l.AddRange(FindControls<TC>(c));
			}
			return l;
		}

		[Fact]
		public void ActivityOnTwoTeethAddsItsTreatmentRows()
		{
			DiagnosisUnit di = CommitActivity("CR充填", ToothTypes.T6, ToothTypes.T7);
			Assert.NotNull(di);
			Karte k = this._pd.Karte;
			Assert.Single(k.Rows);
			Assert.Equal(_dt, k.Rows[0].CureDate.Date);
			CureUnit cu = k.Rows[0].CureUnitList[0];
			// the first visit's basic fee, then the block of the site with its treatments
			Assert.Equal(FeeItem.Fee, cu.BasicFeeRow[0].TreatmentUnitList[0].CodeNumber);
			Assert.Same(di, cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1]);
			Assert.Equal("CR充填", di.ActivityName);
			Assert.Equal(new ToothTypes[] { ToothTypes.T6, ToothTypes.T7 }, new ToothTypes[] { di.Sites[0].Teeth[0].ToothType, di.Sites[0].Teeth[1].ToothType });
			Assert.Equal(1101, di.Sites[0].DiseaseUnitList[0].CodeNumber);
			// the pack's treatments (CR: cavity preparation and filling), each counted once a tooth
			Assert.NotEmpty(di.TreatmentRow);
			foreach (TreatmentRow tr in di.TreatmentRow)
			{
				TreatmentUnit tu = tr.TreatmentUnitList[0];
				Assert.Equal(2, tu.Multiple);
				Assert.Equal(MasterBase.Master.Treatment.GetScore(_dt, tu.CodeNumber, AdditionalType.None), tu.Score);
				Assert.NotEqual("", tu.Text);
			}
			Assert.True(this.Pane.IsDirty);
		}

		[Fact]
		public void MedicineAddsItsRowAndScore()
		{
			// a drug of the clinic's medicine list, priced 14.3 yen a tablet in the government list
			UnifiedMedicineRecord umr = new UnifiedMedicineRecord();
			umr.CodeNumber = 990000101;
			umr.Text = "ロキソニン錠６０ｍｇ";
			umr.Classify = MedicineClassify.Internal;
			umr.Unit = "錠";
			umr.Price = 14.3f;
			umr.AbolishDate = new DateTime(2099, 12, 31);
			MasterBase.Master.MedicineMaster.GetUnifiedMaster(_dt).Add(umr);
			MasterBase.Master.MedicineMaster.AddMedicineRow(new MedicineRecord(umr));
			try
			{
				DiagnosisUnit di = CommitActivity("CR充填", ToothTypes.T6);
				SelectRow(di.TreatmentRow[0]);
				// 院内投薬: 2 tablets a day for 5 days
				Answering<MedicineSelector>(delegate(MedicineSelector ms)
				{
					foreach (MedicineItem mi in FindControls<MedicineItem>(ms))
					{
						if (mi.MedicineRecord.CodeNumber == umr.CodeNumber)
						{
							List<TextBox> ltb = FindControls<TextBox>(mi).FindAll(tb => tb.Parent != null && !(tb.Parent is ComboBox));
							ltb[0].Text = "2";
							ltb[1].Text = "5";
						}
					}
				}, delegate { this._kv.EditMedicine(); });
				// 院内投薬 again with the cursor on the blank line below the visit: the day's drug
				// comes up ticked
				this.Pane.SetRowIndex(this._pd.Karte.GetRowCount());
				bool bTicked = false;
				Answering<MedicineSelector>(delegate(MedicineSelector ms)
				{
					bTicked = FindControls<MedicineItem>(ms).Exists(mi => mi.MedicineRecord.CodeNumber == umr.CodeNumber && mi.Checked);
				}, delegate { this._kv.EditMedicine(); });
				Assert.True(bTicked);
			}
			finally
			{
				MasterBase.Master.MedicineMaster.ClearMedicineRow();
			}

			CureUnit cu = this._pd.Karte.Rows[0].CureUnitList[0];
			TreatmentRow trDrug = null;
			foreach (TreatmentRow tr in cu.MedicineRow)
				if (tr.ExtraData is MedicineRecordBaseCollection)
					trDrug = tr;
			Assert.NotNull(trDrug);
			Assert.Equal(MedicineType.Dose, trDrug.MedicineType);
			MedicineRecordBase mrb = ((MedicineRecordBaseCollection)trDrug.ExtraData)[0];
			Assert.Equal(new float[] { 990000101, 2, 5 }, new float[] { mrb.CodeNumber, mrb.Value, mrb.Multiple });
			// 14.3 x 2 = 28.6 yen: 3 points a day, for 5 days
			TreatmentRowCollection trs = new TreatmentRowCollection();
			trs.Add(trDrug);
			Assert.Equal(15, trs.GetScores(_dt, CalculateMode.Quick, null, cu.FeeType, false));
			// the prescribing fee of a dose of up to six drugs, and the medicine information fee
			// offered to a patient who has not had it yet
			Assert.True(cu.MedicineRow.Contain(199));
			Assert.True(cu.MedicineRow.Contain(222));
		}

		/// <summary>
		/// 麻酔 on a treatment row: the OA and a cartridge of the clinic's list; three cartridges
		/// taken back to one under 点数なし chart one cartridge.
		/// </summary>
		[Fact]
		public void AnesthesiaChartsTheCartridgeCountChosen()
		{
			MedicineMaster mm = MasterBase.Master.MedicineMaster;
			foreach (UnifiedMedicineRecord umr in new UnifiedMedicineRecord[] {
				new UnifiedMedicineRecord() { CodeNumber = 990000201, Text = "カートリッジ", Classify = MedicineClassify.OAct, Unit = "管", Price = 60f, AbolishDate = new DateTime(2099, 12, 31) },
				new UnifiedMedicineRecord() { CodeNumber = 990000202, Text = "浸潤麻酔", Classify = MedicineClassify.OA, Unit = "回", Price = 30f, AbolishDate = new DateTime(2099, 12, 31) } })
			{
				mm.GetUnifiedMaster(_dt).Add(umr);
				mm.AddMedicineRow(new MedicineRecord(umr));
			}
			mm.SaveMedicine();
			DiagnosisUnit di = CommitActivity("CR充填", ToothTypes.T6);
			try
			{
				SelectRow(di.TreatmentRow[0]);
				Answering<OActPicker>(delegate(OActPicker op)
				{
					CheckBox cbIgnoreScore = FindControls<CheckBox>(op).Find(cb => cb.Name == "_cbIgnoreScore");
					ComboBox comMultiple = FindControls<ComboBox>(op).Find(com => com.Name == "_comMultiple");
					cbIgnoreScore.Checked = false;
					comMultiple.SelectedIndex = 2;
					cbIgnoreScore.Checked = true;
					comMultiple.SelectedIndex = 0;
				}, delegate { ChooseMenu("_tsmiAnesthesia"); });
			}
			finally
			{
				mm.ClearMedicineRow();
				mm.SaveMedicine();
			}

			TreatmentRow trOAct = di.TreatmentRow.Cast<TreatmentRow>().First(tr => tr.MedicineType == MedicineType.OAct);
			MedicineRecordBase mrbCartridge = ((MedicineRecordBaseCollection)trOAct.ExtraData)[0];
			Assert.Equal("浸潤麻酔 + カートリッジ", mrbCartridge.Text);
			Assert.Equal(1f, mrbCartridge.Value);
		}

		[Fact]
		public void MultipleChangesTheRowsCount()
		{
			DiagnosisUnit di = CommitActivity("CR充填", ToothTypes.T6);
			TreatmentRow tr = di.TreatmentRow[0];
			Assert.Equal(1, tr.TreatmentUnitList[0].Multiple);
			// saved without closing (患者上書き保存), so only the multiple makes the chart dirty again
			this._kv.ResetDirty();
			SelectRow(tr);
			Answering<MultiplyForm>(delegate(MultiplyForm f)
			{
				FindControls<NumericUpDown>(f)[0].Value = 3;
			}, delegate { ChooseMenu("_tsmiChangeMultiple"); });
			Assert.Equal(3, tr.TreatmentUnitList[0].Multiple);
			Assert.True(this.Pane.IsDirty);
		}

		[Fact]
		public void CancelledRowIsStruckThroughAndLeftOutOfTheClaim()
		{
			DiagnosisUnit di = CommitActivity("CR充填", ToothTypes.T6, ToothTypes.T7);
			TreatmentRow tr = di.TreatmentRow[0];
			int iCodeNumber = tr.TreatmentUnitList[0].CodeNumber;
			SelectRow(tr);
			Bitmap bmpBefore = Draw();
			ChooseMenu("_tsmiDeleteDoubleLine");
			Assert.True(tr.IsCancellation);
			Bitmap bmpAfter = Draw();
			// the strike-out: a scan line of the row now holds a long dark line over its text
			Assert.True(LongestGain(bmpBefore, bmpAfter) >= 40);

			// May's claim keeps the visit but not the cancelled treatment
			RezeptPrintData rpd = this._pd.Karte.GenerateRezeptData(new DateTime(2024, 5, 1), 0, false);
			Assert.Single(rpd.DailyUnitList);
			Assert.False(rpd.DailyUnitList[0].ContainTreatment(iCodeNumber));
		}

		private Bitmap Draw()
		{
			Bitmap bmp = new Bitmap(this.Pane.Width, this.Pane.Height);
			this.Pane.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
			return bmp;
		}

		/// <summary>
		/// How much longer the longest horizontal run of dark pixels of a scan line became from
		/// bmpBefore to bmpAfter, at most over all scan lines.
		/// </summary>
		private static int LongestGain(Bitmap bmpBefore, Bitmap bmpAfter)
		{
			int iGain = 0;
			for (int y = 0; y < bmpAfter.Height; y++)
			{
				iGain = Math.Max(iGain, LongestDarkRun(bmpAfter, y) - LongestDarkRun(bmpBefore, y));
			}
			return iGain;
		}

		private static int LongestDarkRun(Bitmap bmp, int y)
		{
			int iLongest = 0;
			int iRun = 0;
			for (int x = 0; x < bmp.Width; x++)
			{
				iRun = bmp.GetPixel(x, y).GetBrightness() < 0.4f ? iRun + 1 : 0;
				iLongest = Math.Max(iLongest, iRun);
			}
			return iLongest;
		}
	}
}
