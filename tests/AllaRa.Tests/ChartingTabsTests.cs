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

		/// <summary>
		/// 矯正設定 and 保険矯正 (shown with the orthodontic setting): the start of the active
		/// treatment is dated through its dialog, the diagnosis fee is the jaw-function one, the
		/// appliance is kept; a procedure with no site asked for asks first, No charts nothing, and Yes brings the
		/// procedure's pack into the editor.
		/// </summary>
		[Fact]
		public void OrthodonticTabsKeepTheirSettings()
		{
			Global.Setting.Orthodontic = true;
			MakePatient("3003", "矯正 三郎", "社保", "06130012", "", k => AddVisit(k, new DateTime(2026, 12, 1), 1, 4830));
			PatientData pd = Open("3003");
			OperationCenter oc = this.Oc;
			ShowTab("_tpOrthodonticBase");
			Dialogs(() => Invoke(oc, "_btnDynamicTreatmentStartDate_Click", oc, EventArgs.Empty), f => Press(f, "OK"));
			Assert.Equal(Today, pd.Karte.DynamicTreatmentStartDate.Date);
			Field<RadioButton>(oc, "_rbDiagnosis2").Checked = true;
			Assert.True(pd.Karte.IsSurgical);

			ShowTab("_tpOrthodontic");
			Field<ComboBox>(oc, "_comOrthodonticsAppliance").SelectedIndex = (int)OrthodonticsAppliance.MultiBracket;
			Assert.Equal(OrthodonticsAppliance.MultiBracket, pd.Karte.OrthodonticsAppliance);
			int cRow = pd.Karte.GetRowCount();
			Dialogs(() => Invoke(oc, "_btnO_Click", Field<Button>(oc, "_btnO16"), EventArgs.Empty), delegate(Form f)
			{
				Assert.StartsWith("部位の登録がありません", MessageText(f));
				Press(f, "No");
			});
			Assert.Equal(cRow, pd.Karte.GetRowCount());
			// Going on, the button's procedure is worked out from its "矯正:" pack into the editor.
			Dialogs(() => Invoke(oc, "_btnO_Click", Field<Button>(oc, "_btnO14"), EventArgs.Empty), f => Press(f, "Yes"));
			ActivityResult ar = Field<OrthodonticDiagnosisSelector>(oc, "_dso").GetActivityResult();
			Assert.Equal("矯正:矯正管理料", ar.ActivityName);
			Assert.True(ar.TreatmentList.Count > 0);
		}

		/// <summary>
		/// 保険矯正: an appliance's attachment button charts the item of its "矯正:" pack once, on the
		/// two teeth chosen for the record.
		/// </summary>
		[Fact]
		public void ApplianceAttachmentChartsItsItemOnce()
		{
			Global.Setting.Orthodontic = true;
			MakePatient("3010", "装置 十郎", "社保", "06130012", "", k => { });
			PatientData pd = Open("3010");
			OperationCenter oc = this.Oc;
			ShowTab("_tpOrthodontic");
			Field<ComboBox>(oc, "_comOrthodonticsAppliance").SelectedIndex = (int)OrthodonticsAppliance.Floor;
			Field<RegionSelector>(oc, "_rs").Teeth = new ToothCollection { Tooth(JawParts.TopRight, ToothTypes.T1), Tooth(JawParts.TopRight, ToothTypes.T2) };
			Button b = Field<FlowLayoutPanel>(oc, "_flpOrthodonticsApplianceAttach").Controls.Cast<Button>().First(c => c.Text == "床装置");
			Dialogs(() => Invoke(oc, "_btnO_Click", b, EventArgs.Empty));
			Dialogs(() => Invoke(oc, "_btnOrthodonticTreatmentCommit_Click", oc, EventArgs.Empty), f => Press(f, "OK"));
			Assert.Equal(new[] { "1x1", "4880x1" }, Codes(pd.Karte, Today));
		}

		/// <summary>
		/// 基本設定: 時間外 for the visits charted now, the first-visit fee charged today with its
		/// after-hours addition, a house call to the patient's home, and 口腔内設定 marking a tooth
		/// missing.
		/// </summary>
		[Fact]
		public void BasicSettingsSetTheVisitsFeeHouseCallAndOralStatus()
		{
			MakePatient("3004", "基本 四郎", "社保", "06130012", "", k => AddVisit(k, new DateTime(2026, 5, 1), 1, 4830));
			PatientData pd = Open("3004");
			OperationCenter oc = this.Oc;
			ShowTab("_tpBasic");
			Field<ToolStripComboBox>(oc, "_tscbExtra").SelectedIndex = 1;
			Assert.Equal(ExtraFeeType.AfterHour, this.Pane.ExtraFeeType);
			Invoke(oc, "_btnFirstFee_Click", oc, EventArgs.Empty);
			Assert.Equal(new[] { "1x1", "2x1" }, Codes(pd.Karte, Today));

			Field<ComboBox>(oc, "_comHouseCall").SelectedIndex = (int)HouseCallType.Home;
			Profile p = pd.Karte.Profiles.GetProfile(Today);
			Assert.Equal(HouseCallType.Home, p.GetProfileItemValue("HouseCall"));
			Assert.Equal("居宅", p.GetProfileItemString("HouseCallDistination"));

			Dialogs(() => Invoke(oc, "_tsbEditOralInfo_Click", oc, EventArgs.Empty), delegate(Form f)
			{
				((EditToothForm)f).GetTeeth().Find(JawParts.BottomLeft, ToothTypes.T7).IsMT = true;
				Press(f, "OK");
			});
			Assert.True(pd.Karte.TeethStatus.Find(JawParts.BottomLeft, ToothTypes.T7).IsMT);
		}

		/// <summary>
		/// コメント: on a treatment row, a comment picked from the master's 所見 goes onto the row, and
		/// 摘要欄に印刷 marks it for the claim; 元に戻す takes the row's comment back to how it was.
		/// </summary>
		[Fact]
		public void CommentTabPutsThePickedCommentOnTheRow()
		{
			MakePatient("3005", "所見 五郎", "社保", "06130012", "", k => AddVisit(k, new DateTime(2026, 12, 1), 1, 4801));
			PatientData pd = Open("3005");
			OperationCenter oc = this.Oc;
			ShowTab("_tpComment");
			this.Pane.SetRowIndex(1);
			TreeView tv = Field<TreeView>(oc, "_tvComment");
			tv.SelectedNode = tv.Nodes.Cast<TreeNode>().First(n => n.Text == "所見");
			ListView lv = Field<ListView>(oc, "_lvComment");
			lv.Items.Cast<ListViewItem>().First(li => li.Text == "打診痛あり").Selected = true;
			Field<CheckBox>(oc, "_cbPrintSummary").Checked = true;

			TreatmentRow tr = pd.Karte.GetDailyUnit(new DateTime(2026, 12, 1)).CureUnitList[0].DiagnosisUnitList[0].TreatmentRow[0];
			Assert.Equal("打診痛あり", tr.Comment.Text);
			Assert.True(tr.Comment.PrintSummary);
			Assert.True(Field<KarteView>(this.Frame, "_kv").IsDirty);

			// a tooth added with 部位 is taken back by 元に戻す, each time
			for (int i = 0; i < 2; i++)
			{
				Dialogs(() => Invoke(oc, "_btnCommentTeeth_Click", oc, EventArgs.Empty),
					f =>
					{
						((ToothNumberForm)f).Teeth = new ToothCollection() { Tooth(JawParts.TopRight, ToothTypes.T6) };
						Press(f, "OK");
					});
				Assert.Single(tr.Comment.Sites);
				Invoke(oc, "_btnCommentUndo_Click", oc, EventArgs.Empty);
				Assert.Empty(tr.Comment.Sites);
				Assert.Equal("", tr.Comment.Text);
			}
		}

		/// <summary>
		/// 編集>口腔内情報設定 marks a tooth out of the periodontal count; 転帰設定 and 職務上の事由設定
		/// keep the outcome and the reason, which the patient bar shows in red.
		/// </summary>
		[Fact]
		public void OralStatusOutcomeAndReasonAreKept()
		{
			MakePatient("3006", "転帰 六郎", "社保", "06130012", "", k => AddVisit(k, new DateTime(2026, 12, 1), 1, 4830));
			PatientData pd = Open("3006");
			Dialogs(() => Click("_tsmiEditOralInformation_Click"), delegate(Form f)
			{
				Field<RadioButton>(f, "_cbException").Checked = true;
				((EditToothForm)f).ExceptionTeeth.Add(new ToothSite(JawParts.TopLeft, ToothTypes.T1));
				Press(f, "OK");
			});
			Assert.NotNull(pd.Karte.ExceptionTeeth.Find(JawParts.TopLeft, ToothTypes.T1));

			Dialogs(() => Click("_tsmiEditDiseaseStatus_Click"), delegate(Form f)
			{
				Field<RadioButton>(f, "_rbCured").Checked = true;
				Press(f, "OK");
			});
			Dialogs(() => Click("_tsmiEditReason_Click"), delegate(Form f)
			{
				Field<RadioButton>(f, "_rbCommute").Checked = true;
				Press(f, "OK");
			});
			Assert.Equal(DiseaseStatus.Cured, pd.Karte.DiseaseStatus);
			Assert.Equal("通勤災害", pd.Karte.Reason);
			Assert.Equal("治癒 通勤災害", Field<ToolStripLabel>(this.Frame, "_tslDiseaseStatus").Text);
		}

		/// <summary>
		/// レセプト印刷設定 offers this year's months (平成 counting on) and adds a month once however
		/// often 追加 is pressed; 未来院請求除外年月設定 proposes this month (past the 10th) and keeps it,
		/// and cancelling it later offers to clear it.
		/// </summary>
		[Fact]
		public void ClaimOutputMonthsAreKeptForThePatient()
		{
			MakePatient("3007", "請求 七郎", "社保", "06130012", "", k => AddVisit(k, new DateTime(2026, 12, 1), 1, 4830));
			PatientData pd = Open("3007");
			Dialogs(() => Click("_tsmiPrintRezeptSetting_Click"), delegate(Form f)
			{
				ComboBox comYear = Field<ComboBox>(f, "_comYear");
				Assert.Equal("38", comYear.Items[comYear.Items.Count - 1]);
				comYear.SelectedIndex = comYear.Items.Count - 1;
				Field<ComboBox>(f, "_comMonth").SelectedIndex = 12;
				Field<Button>(f, "_btnAdd").PerformClick();
				Field<Button>(f, "_btnAdd").PerformClick();
				Press(f, "OK");
			});
			Assert.Equal(new[] { new DateTime(2026, 12, 1) }, pd.Karte.IgnorePrintRezeptList);

			Dialogs(() => Click("_tsmiExcludeUnset_Click"), f => Press(f, "OK"));
			Assert.Equal(new DateTime(2026, 12, 1), pd.Karte.ExcludeUnset);
			Dialogs(() => Click("_tsmiExcludeUnset_Click"),
				f => Press(f, "キャンセル"),
				delegate(Form f)
				{
					Assert.StartsWith("未来院請求除外年月を解除しますか", MessageText(f));
					Press(f, "Yes");
				});
			Assert.Equal(DateTime.MinValue, pd.Karte.ExcludeUnset);
		}

		/// <summary>
		/// クラウン・ブリッジ維持管理部位の表示 is on for a chart with maintained crowns; picking one in
		/// the list moves the chart's cursor to its row.
		/// </summary>
		[Fact]
		public void MaintainedCrownIsFoundOnTheChart()
		{
			MakePatient("3008", "補管 八郎", "社保", "06130012", "", delegate(Karte k)
			{
				foreach (DateTime dt in new[] { new DateTime(2026, 10, 1), new DateTime(2026, 11, 5) })
				{
					DiagnosisUnit di = AddVisit(k, dt, 51).DiagnosisUnitList[0];
					TreatmentRow tr = new TreatmentRow();
					tr.TreatmentUnitList.Add(new TreatmentUnit() { CodeNumber = 2385, Multiple = 1, Text = "補管", Score = 100 });
					di.TreatmentRow.Add(tr);
				}
			});
			Open("3008");
			Click("_tsmiViewMenu_DropDownOpening");
			Assert.True(Field<ToolStripMenuItem>(this.Frame, "_tsmiShowProsthesisManageTeeth").Enabled);
			Dialogs(() => Click("_tsmiShowProsthesisManageTeeth_Click"), delegate(Form f)
			{
				ListBox lb = Field<ListBox>(f, "_lb");
				Assert.Equal(2, lb.Items.Count);
				lb.SelectedIndex = 1;
				Invoke(f, "_lb_MouseDoubleClick", lb, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
			});
			// rows 0-2 are the first visit's 再診, 補管 and account; then the second visit's 再診, 補管
			Assert.Equal(4, this.Pane.GetRowIndex());
		}

		/// <summary>
		/// 表示: 行番号 is kept in the settings file, the 1号 tab is brought up; the hidden
		/// 2号カルテペインの設定 hides the information strip under the chart.
		/// </summary>
		[Fact]
		public void ViewSettingsAreKept()
		{
			MakePatient("3009", "表示 九郎", "社保", "06130012", "", k => AddVisit(k, new DateTime(2026, 12, 1), 1, 4830));
			Open("3009");
			bool bLineNumber = Global.Setting.ShowLineNumber;
			Click("_tsmiShowLineNumber_Click");
			Global.Setting = null;
			Global.Load();
			Assert.Equal(!bLineNumber, Global.Setting.ShowLineNumber);

			Click("_tsmiActivateKarte1_Click");
			Assert.Same(Field<TabPage>(this.Frame, "_tp1"), Field<TabControl>(this.Frame, "_tc").SelectedTab);
			Click("_tsmiActivateKarte2_Click");

			Dialogs(() => Click("_tsmiPaneSettings_Click"), delegate(Form f)
			{
				Field<CheckBox>(f, "_cbVisible").Checked = false;
				Press(f, "OK");
			});
			Assert.False(Global.Setting.ShowPane);
			Assert.False(Field<KarteView>(this.Frame, "_kv").PaneVisible());
		}

		/// <summary>
		/// 一般処置: a site registered (tooth 6, C) with 全ての候補を表示 ticked, then 取消: the
		/// patient closes and the operation center lets go of the site and the tick.
		/// </summary>
		[Fact]
		public void ClosingWithAllCandidatesShownClearsTheOperationCenter()
		{
			MakePatient("3010", "候補 十郎", "社保", "06130012", "", k => { });
			PatientData pd = Open("3010");
			OperationCenter oc = this.Oc;
			ShowTab("_tpNormal");
			Invoke(oc, "_tsbNew_Click", oc, EventArgs.Empty);
			ToothSelector ts = Field<ToothSelector>(oc, "_ts");
			ts.Teeth = new ToothCollection() { Tooth(JawParts.TopRight, ToothTypes.T6) };
			ts.DiseaseCodeNumber = 1101;
			Invoke(oc, "ToothSelectorCommit", oc, EventArgs.Empty);
			ListBox lbHistory = Field<ListBox>(oc, "_lbHistory");
			Assert.Equal(0, lbHistory.SelectedIndex);
			CheckBox cbShowAll = Field<CheckBox>(oc, "_cbShowAll");
			cbShowAll.Checked = true;

			Click("_tsmiQuitEdit_Click");
			Assert.Equal(PatientEditState.Empty, pd.EditState);
			Assert.False(cbShowAll.Checked);
			Assert.Equal(-1, lbHistory.SelectedIndex);
			Assert.Null(this.Pane.GetKarteData());
		}

		/// <summary>
		/// A right click in the 処置 column of the empty entry row below a visit opens the treatment
		/// menu, and its 笑気・酸素吸入の編集 (gas allowed) charts the gas on that day.
		/// </summary>
		[Fact]
		public void RightClickOnTheEntryRowOpensTheTreatmentMenu()
		{
			Global.Setting.Clinic.AllowGas = true;
			MakePatient("3011", "右 十一郎", "社保", "06130012", "", k => AddVisit(k, Today, 1));
			PatientData pd = Open("3011");
			SmartPane pane = this.Pane;
			pane.Refresh();
			object cell = Invoke(pane, "GetCell", pd.Karte.GetRowCount(), SmartPaneColumnTypes.Treatment);
			System.Drawing.RectangleF r = (System.Drawing.RectangleF)cell.GetType().GetField("Rectangle").GetValue(cell);
			typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(pane, new object[] { new MouseEventArgs(MouseButtons.Right, 1, (int)r.X + 5, (int)r.Y + 5, 0) });
			ContextMenuStrip cms = Field<ContextMenuStrip>(pane, "_cmsTreatment");
			Assert.True(cms.Visible);
			cms.Close();
			Assert.True(Field<ToolStripMenuItem>(pane, "_tsmiEditIS").Enabled);
			Dialogs(() => Invoke(pane, "_tsmiEditIS_Click", pane, EventArgs.Empty), f => Press(f, "OK"));
			Assert.Contains(pd.Karte.GetDailyUnit(Today).CureUnitList[0].DiagnosisUnitList.Cast<DiagnosisUnit>()
				.SelectMany(di => di.TreatmentRow.Cast<TreatmentRow>()), tr => tr.ExtraData is LaughingGas);
		}

		/// <summary>
		/// 一般処置: a tooth registered with no disease is kept as a site without one; 病名のみ登録
		/// charts it, and after saving, the chart and the claim page of the month draw it.
		/// </summary>
		[Fact]
		public void ToothWithNoDiseaseIsChartedAsASiteWithoutOne()
		{
			MakePatient("3012", "病名 十二郎", "社保", "06130012", "", k => { });
			Open("3012");
			OperationCenter oc = this.Oc;
			ShowTab("_tpNormal");
			Invoke(oc, "_tsbNew_Click", oc, EventArgs.Empty);
			Field<ToothSelector>(oc, "_ts").Teeth = new ToothCollection() { Tooth(JawParts.BottomLeft, ToothTypes.T7) };
			Invoke(oc, "ToothSelectorCommit", oc, EventArgs.Empty);
			Dialogs(() => Invoke(oc, "_btnOnlyDisease_Click", oc, EventArgs.Empty), f => Press(f, "OK"));
			Click("_tsmiSave_Click");

			PatientData pd = Open("3012");
			SiteUnit su = pd.Karte.GetDailyUnit(Today).CureUnitList[0].DiagnosisUnitList.Cast<DiagnosisUnit>().Single(di => di.Sites.Count > 0).Sites[0];
			Assert.Equal(0, su.DiseaseUnitList.Count);
			this.Pane.Refresh();
			DateTime dtMonth = new DateTime(Today.Year, Today.Month, 1);
			PrintRezept pr = new PrintRezept(dtMonth, false, false, false);
			pr.Load(dtMonth);
			pr.SetRezeptPrintData(pd.Karte.GenerateRezeptData(dtMonth, 0, false));
			using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(827, 1169))
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
			{
				Assert.False(pr.Print(g));
			}
		}
	}
}
