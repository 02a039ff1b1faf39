using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// The charting jobs off the general-treatment tab, from the main window: the periodontal
	/// series of both fee generations, the orthodontic tabs, 基本設定, the comment tab, the 編集
	/// items that set the oral status, outcome, reason and claim output, the crown and bridge
	/// maintenance list, and the view settings. The tab handlers are called as their buttons call
	/// them, with the selections a user makes put into the selectors first.
	/// </summary>
	[Collection("UserFolder")]
	public class ChartingTabsTests : MainWindowJobs
	{
		private OperationCenter Oc
		{
			get { return Field<OperationCenter>(Field<KarteView>(this.Frame, "_kv"), "_oc"); }
		}

		private SmartPane Pane
		{
			get { return Field<KarteView>(this.Frame, "_kv").SmartPane; }
		}

		private void ShowTab(string strTabPage)
		{
			Field<TabControl>(this.Oc, "_tc").SelectedTab = Field<TabPage>(this.Oc, strTabPage);
		}

		/// <summary>The date the tab charts on (診療日).</summary>
		private void ChartOn(DateTime dt)
		{
			Field<DateTimePicker>(this.Oc, "_dtp").Value = dt;
		}

		/// <summary>
		/// A button of the 歯周処置 tab, then 登録 with the teeth chosen (null keeps the teeth the
		/// selector proposes), then OK on the proposed treatments; the steps answer the dialogs.
		/// </summary>
		private void Periodontal(string strClicked, IEnumerable<ToothSite> teeth, params Action<Form>[] steps)
		{
			OperationCenter oc = this.Oc;
			Invoke(oc, strClicked, oc, EventArgs.Empty);
			if (teeth != null)
			{
				ToothCollection tc = new ToothCollection();
				foreach (ToothSite ts in teeth)
				{
					tc.Add(ts);
				}
				Field<ToothSelector>(oc, "_pts").Teeth = tc;
			}
			Invoke(oc, "ToothSelectorCommit", oc, EventArgs.Empty);
			Dialogs(() => Invoke(oc, "_btnCommit_Click", oc, EventArgs.Empty), steps);
		}

		private static ToothSite Tooth(JawParts jp, ToothTypes tt)
		{
			return new ToothSite(jp, tt);
		}

		/// <summary>The codes and multiples charted on a day, basic fee first.</summary>
		private static string[] Codes(Karte k, DateTime dt)
		{
			DailyUnit du = k.GetDailyUnit(dt);
			Assert.NotNull(du);
			CureUnit cu = du.CureUnitList[0];
			return cu.BasicFeeRow.Cast<TreatmentRow>()
				.Concat(cu.DiagnosisUnitList.Cast<DiagnosisUnit>().SelectMany(di => di.TreatmentRow.Cast<TreatmentRow>()))
				.SelectMany(tr => tr.TreatmentUnitList.Cast<TreatmentUnit>())
				.Select(tu => tu.CodeNumber + "x" + tu.Multiple)
				.ToArray();
		}

		/// <summary>
		/// 歯周処置 (the 2010 generation's pane): the first exam of every tooth on the first visit
		/// (初診 asked) with its perio chart; 登録 with no tooth chosen charts nothing, and the
		/// scaling of every tooth that follows keeps its teeth (one third of a jaw, five more); a
		/// week later the second exam opens SRP, charted per tooth kind; after the third exam the
		/// SPT follows.
		/// </summary>
		[Fact]
		public void PeriodontalSeriesRunsFromExamsToSPT()
		{
			MakePatient("3001", "歯周 一郎", "社保", "06130012", "", k => { });
			PatientData pd = Open("3001");
			ShowTab("_tpP");
			DateTime d1 = new DateTime(2026, 10, 5);
			ChartOn(d1);
			Periodontal("ExamineClicked", null, f => Press(f, "OK"));
			Assert.Equal(new[] { "1x1", "520x1" }, Codes(pd.Karte, d1));
			Assert.Single(pd.Karte.PerioCharts);
			Assert.Equal(28, pd.Karte.PerioCharts[0].Teeth.Count);
			Assert.True(Field<Control>(this.Oc, "_ptpG2").Visible);

			Periodontal("ScalingClicked", new ToothSite[0]);
			Assert.Equal(new[] { "1x1", "520x1" }, Codes(pd.Karte, d1));
			Periodontal("ScalingClicked", pd.Karte.GetPTeeth().Cast<ToothSite>());
			Assert.Equal(new[] { "1x1", "520x1", "4801x1", "4802x5" }, Codes(pd.Karte, d1));
			DiagnosisUnit diScaling = pd.Karte.GetDailyUnit(d1).CureUnitList[0].DiagnosisUnitList.Cast<DiagnosisUnit>().Last();
			Assert.Equal(28, diScaling.Sites[0].Teeth.Count);

			DateTime d2 = d1.AddDays(7);
			ChartOn(d2);
			Periodontal("ExamineClicked", null);
			Periodontal("SRPClicked", new[] { Tooth(JawParts.TopRight, ToothTypes.T7), Tooth(JawParts.TopRight, ToothTypes.T6), Tooth(JawParts.TopRight, ToothTypes.T5) });
			Assert.Equal(new[] { "51x1", "530x1", "4804x1", "4805x2" }, Codes(pd.Karte, d2));

			DateTime d3 = d2.AddDays(7);
			ChartOn(d3);
			Periodontal("ExamineClicked", null);
			DateTime d4 = d3.AddDays(7);
			ChartOn(d4);
			Invoke(this.Oc, "SPTClicked", this.Oc, EventArgs.Empty);
			Assert.Contains("4823x1", Codes(pd.Karte, d4));
			Assert.Equal(3, pd.Karte.PerioCharts.Count);
		}

		/// <summary>
		/// 歯周処置 on a date before the 2010 revision shows the first generation's pane, and its first
		/// exam charts the exam of that generation and opens the scaling.
		/// </summary>
		[Fact]
		public void FirstGenerationPaneChartsTheExamOfItsDay()
		{
			MakePatient("3002", "歯周 二郎", "社保", "06130012", "", k => { });
			PatientData pd = Open("3002");
			ShowTab("_tpP");
			DateTime dt = new DateTime(2009, 6, 1);
			ChartOn(dt);
			Assert.True(Field<Control>(this.Oc, "_ptpG1").Visible);
			Periodontal("ExamineClicked", null, f => Press(f, "OK"));
			Assert.Contains(Codes(pd.Karte, dt), s => MasterBase.Master.Treatment.GetTreatmentItem(int.Parse(s.Split('x')[0])).KarteName.StartsWith("P基検"));
			Assert.True(Field<Button>(Field<PActivityPaneG1>(this.Oc, "_ptpG1"), "_btnScaling").Enabled);
		}
	}
}
