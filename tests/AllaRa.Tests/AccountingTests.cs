using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// The main window as a user meets it, for its menu jobs: a FrameForm shown on a
	/// user folder of its own (the pointer file, which under Mono lives below XDG_DATA_HOME, moved
	/// into a temporary folder), patients saved there through PatientData, the menu handlers called
	/// as their items call them, and each dialog they open answered in turn by a timer.
	/// </summary>
	public abstract class MainWindowJobs : IDisposable
	{
		/// <summary>The day the jobs run on (Global.Today, as the development menu's timer sets it).</summary>
		protected static readonly DateTime Today = new DateTime(2026, 12, 14);

		private readonly string _strRoot;
		private readonly string _strOldDataHome;
		protected readonly FrameForm Frame;

		protected MainWindowJobs()
		{
			FeesTests.LoadMasters();
			this._strRoot = Path.Combine(Path.GetTempPath(), "AllaRa." + GetType().Name + "." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this._strRoot);
			this._strOldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(this._strRoot, "local"));
			PointerFolder.SetFolder(Path.Combine(this._strRoot, "user"));
			DataFolder.CreateFolder();
			Global.Setting = null;
			Global.OfficeInfoSetting = null;
			Global.Load();
			Global.Setting.ExportDefaultPath = this._strRoot;
			Global.Today = Today;
			// with the clinic's details on file the first-start wizard stays closed
			using (Stream s = File.Create(FileName.OfficeInfo))
			{
				new XmlSerializer(typeof(OfficeInfoSetting)).Serialize(s, new OfficeInfoSetting());
			}
			// the patient list is kept for the whole session; every test has a folder of its own
			typeof(PatientSubItem).GetField("_dtIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			this.Frame = new FrameForm();
		}

		public void Dispose()
		{
			this.Frame.Dispose();
			typeof(PatientSubItem).GetField("_dtIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", this._strOldDataHome);
			Global.Today = new DateTime();
			Global.Setting = null;
			Global.OfficeInfoSetting = null;
			foreach (string strFile in Directory.GetFiles(this._strRoot, "*", SearchOption.AllDirectories))
			{
				File.SetAttributes(strFile, FileAttributes.Normal);
			}
			Directory.Delete(this._strRoot, true);
		}

		protected string Root
		{
			get { return this._strRoot; }
		}

		/// <summary>
		/// A patient as 新規登録 and 患者更新 leave it: name, reading, birthday, insurance and the
		/// dentist in charge, then the visits the chart function adds.
		/// </summary>
		protected static void MakePatient(string strCode, string strName, string strInsuranceType, string strInsuranceNumber, string strDentist, Action<Karte> chart)
		{
			PatientData pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pd.Load(strCode, false));
			Profile p = pd.Karte.Profiles.GetProfile(Global.Now);
			SetItem(p, "Name", strName);
			SetItem(p, "Phonetic", strName);
			SetItem(p, "Birthday", new DateTime(1970, 5, 1));
			SetItem(p, "InsuranceType", strInsuranceType);
			SetItem(p, "InsuranceNumber", strInsuranceNumber);
			SetItem(p, "Dentist", strDentist);
			p.EnsureBurdenRate(Global.Now);
			chart(pd.Karte);
			Assert.False(pd.Save().Error);
		}

		private static void SetItem(Profile p, string strName, object value)
		{
			ProfileItem pi = p.GetProfileItem(strName);
			pi.Value = value;
			p.SetProfileItem(strName, pi);
		}

		/// <summary>
		/// A visit as the chart pane makes it: a sitting with its basic fee, one block on the upper
		/// right first molar with the treatments, and the account row.
		/// </summary>
		protected static CureUnit AddVisit(Karte karte, DateTime dt, int iBasicFee, params int[] rgiCodeNumber)
		{
			DailyUnit du = karte.NewDailyUnit();
			du.CureDate = dt;
			CureUnit cu = du.CureUnitList[0];
			cu.BasicFeeRow.Add(Row(dt, iBasicFee));
			DiagnosisUnit di = cu.DiagnosisUnitList[0];
			di.ActivityName = "充填";
			di.CureDate = dt;
			SiteUnit su = new SiteUnit();
			su.Teeth.Add(new ToothSite(JawParts.TopRight, ToothTypes.T6));
			su.DiseaseUnitList.Add(new DiseaseUnit(1101, "C"));
			di.Sites.Add(su);
			foreach (int i in rgiCodeNumber)
			{
				di.TreatmentRow.Add(Row(dt, i));
			}
			karte.AddDailyUnit(du);
			return cu;
		}

		protected static TreatmentRow Row(DateTime dt, int iCodeNumber)
		{
			TreatmentRow tr = new TreatmentRow();
			tr.TreatmentUnitList.Add(new TreatmentUnit()
			{
				CodeNumber = iCodeNumber,
				Multiple = 1,
				Text = MasterBase.Master.Treatment.GetName(dt, iCodeNumber, MasterName.Karte),
				Score = MasterBase.Master.Treatment.GetScore(dt, iCodeNumber, AdditionalType.None)
			});
			return tr;
		}

		/// <summary>
		/// Shows the main window (its start: panes, patient list, toolbar) and calls up a patient
		/// by code, as Enter in the code box does.
		/// </summary>
		protected PatientData Open(string strCode)
		{
			if (!this.Frame.Visible)
			{
				this.Frame.Show();
			}
			Invoke(this.Frame, "LoadPatient", strCode, true);
			PatientData pd = Field<PatientData>(this.Frame, "_pd");
			Assert.Equal(PatientEditState.Edit, pd.EditState);
			return pd;
		}

		/// <summary>A menu item's handler (or another private method) of an object.</summary>
		protected static object Invoke(object o, string strMethod, params object[] args)
		{
			MethodInfo mi = o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
				.First(m => m.Name == strMethod && m.GetParameters().Length == args.Length
					&& m.GetParameters().Select((pi, i) => args[i] == null || pi.ParameterType.IsInstanceOfType(args[i])).All(b => b));
			try
			{
				return mi.Invoke(o, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		protected void Click(string strHandler)
		{
			Invoke(this.Frame, strHandler, this.Frame, EventArgs.Empty);
		}

		protected static T Field<T>(object o, string strName)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(strName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (fi != null)
				{
					return (T)fi.GetValue(o);
				}
			}
			throw new MissingFieldException(o.GetType().Name, strName);
		}

		/// <summary>
		/// Runs the job while a timer hands each dialog that waits for the user, in turn, to the next
		/// step: the newest open form that is enabled (a modal dialog disables the others) and has
		/// not been handed on since it last was. A step looks at its dialog and answers it (Press),
		/// the answer posted so that the dialog it may open in its turn finds the timer free; a
		/// dialog that gets the user back after a nested one is handed on again. A dialog no step is
		/// left for is cancelled and fails the test; progress bars are left to close themselves.
		/// </summary>
		protected static void Dialogs(Action job, params Action<Form>[] steps)
		{
			HashSet<Form> known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			HashSet<Form> handed = new HashSet<Form>();
			int iStep = 0;
			Exception failure = null;
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += delegate
			{
				Form[] open = Application.OpenForms.Cast<Form>().ToArray();
				handed.RemoveWhere(x => !x.Enabled || !open.Contains(x));
				Form f = open.LastOrDefault(x => !known.Contains(x) && !handed.Contains(x) && x.Visible && x.Enabled && x.IsHandleCreated && !(x is ProgressForm));
				if (f == null)
				{
					return;
				}
				handed.Add(f);
				try
				{
					if (iStep == steps.Length)
					{
						throw new InvalidOperationException("unexpected dialog " + f.GetType().Name + " " + f.Text);
					}
					steps[iStep++](f);
				}
				catch (Exception e)
				{
					if (failure == null)
					{
						failure = e;
					}
					f.BeginInvoke((Action)delegate { f.DialogResult = DialogResult.Cancel; f.Close(); });
				}
			};
			t.Start();
			try
			{
				job();
			}
			finally
			{
				t.Stop();
				t.Dispose();
			}
			if (failure != null)
			{
				throw failure;
			}
			Assert.Equal(steps.Length, iStep);
		}

		/// <summary>Presses the dialog's button with this caption, once the step has returned.</summary>
		protected static void Press(Form f, string strButton)
		{
			Button b = AllControls(f).OfType<Button>().First(x => x.Text == strButton || x.Text.StartsWith(strButton + "("));
			f.BeginInvoke((Action)delegate { b.PerformClick(); });
		}

		protected static IEnumerable<Control> AllControls(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in AllControls(c))
				{
					yield return d;
				}
			}
		}

		/// <summary>
		/// The lines of a list view as the user reads them; iSkip leaves out a zero-width first column.
		/// </summary>
		protected static string[] Lines(ListView lv, int iSkip)
		{
			return lv.Items.Cast<ListViewItem>()
				.Select(li => string.Join("|", li.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(iSkip).Select(s => s.Text)))
				.ToArray();
		}

		/// <summary>The text of a message box (Mono draws it from this field).</summary>
		protected static string MessageText(Form f)
		{
			return Field<string>(f, "msgbox_text");
		}

		protected static string[] ReadCsv(string strPathName)
		{
			return File.ReadAllLines(strPathName, Encoding.GetEncoding(932));
		}
	}

	/// <summary>
	/// The accounting jobs: the account and receipt of a visit, 会計のみ追加, the daily and
	/// monthly balance sheets, the sheet per dentist and the list of patients who still owe. The
	/// licence check stays in force (no licence is made): the receipt's print buttons and the
	/// balance sheets refuse to run, and their tests go on through the code behind the check.
	/// </summary>
	[Collection("UserFolder")]
	public class AccountingTests : MainWindowJobs
	{
		private static readonly DateTime _dt1 = new DateTime(2026, 12, 1);
		private static readonly DateTime _dt2 = new DateTime(2026, 12, 8);

		/// <summary>
		/// Three patients of this month: an employee's insurance (社保) seen twice by the clinic's
		/// dentist Aoki, the first visit leaving 500 yen unpaid; a national insurance (国保) patient of
		/// Baba with goods, a refund and 1,200 yen unpaid; an uninsured patient Aoki saw.
		/// </summary>
		public AccountingTests()
		{
			MakePatient("2001", "会計 太郎", "社保", "06130012", "Aoki", delegate(Karte k)
			{
				AccountInfo ai = AddVisit(k, _dt1, 1, 4832, 4830).GetAccountInfo();
				ai.OwnExpenseFee = 3000;
				ai.OutstandingFee = 500;
				AddVisit(k, _dt2, 51, 4834);
			});
			MakePatient("2002", "国保 花子", "国保", "138057", "Baba", delegate(Karte k)
			{
				AccountInfo ai = AddVisit(k, _dt2, 1, 4801).GetAccountInfo();
				ai.GoodsPrice = 800;
				ai.AdjustmentFee = -100;
				ai.AdjustmentFeeComment = "返金";
				ai.OutstandingFee = 1200;
			});
			MakePatient("2003", "自費 次郎", "自費", "", "", delegate(Karte k)
			{
				AddVisit(k, _dt2, 1, 4826).Dentist = "Aoki";
				k.GetLastCureUnit().GetAccountInfo().OwnExpenseFee = 50000;
			});
		}

		/// <summary>
		/// 印刷>領収証 on the last visit: the dialog reckons the visit's points and share, carries the
		/// 500 yen left unpaid last time, keeps its buttons in sight and dates the receipt today;
		/// without a licence for the day it neither previews nor prints. Closing it keeps what was
		/// entered, the total as the money taken.
		/// </summary>
		[Fact]
		public void ReceiptReckonsTheVisitAndKeepsTheAccount()
		{
			PatientData pd = Open("2001");
			Dialogs(() => Click("_tsmiPrintReceipt_Click"), delegate(Form f)
			{
				Assert.IsType<AccountForm>(f);
				Assert.Equal("102", Field<Label>(f, "_laScoreValue").Text);
				Assert.Equal("310", Field<Label>(f, "_laInsuranceFeeValue").Text);
				Assert.Equal("500", Field<Label>(f, "_laOutstandingFeeValue").Text);
				Assert.Equal(Today, Field<EraInput>(f, "_ei").Date);
				Assert.False(Field<Button>(f, "_btnPreview").Enabled);
				Assert.False(Field<Button>(f, "_btnOK").Enabled);
				Button btnClose = Field<Button>(f, "_btnCancel");
				Assert.True(f.ClientRectangle.Contains(btnClose.Bounds));
				Field<TextBox>(f, "_tbOwnExpenseFee").Text = "2000";
				Field<TextBox>(f, "_tbGoodsPrice").Text = "99999999999";
				Assert.Equal("2,810 円", Field<Label>(f, "_laTotal").Text);
				Press(f, "閉じる");
			});

			AccountInfo ai = pd.Karte.GetLastCureUnit().GetAccountInfo();
			Assert.Equal(102, ai.Score);
			Assert.Equal(310, ai.InsuranceFee);
			Assert.Equal(2000, ai.OwnExpenseFee);
			Assert.Equal(0, ai.GoodsPrice);
			Assert.Equal(2810, ai.Income);
			Assert.True(Field<KarteView>(this.Frame, "_kv").IsDirty);
		}

		/// <summary>
		/// 編集>会計のみ追加 at the entry row adds today's visit with its account and the note that no
		/// insured care was given; on a day that has a visit the item is off.
		/// </summary>
		[Fact]
		public void ReceiptOnlyVisitIsAddedOncePerDay()
		{
			PatientData pd = Open("2002");
			Click("_tsmiEditMenu_DropDownOpening");
			Assert.True(Field<ToolStripMenuItem>(this.Frame, "_tsmiReceiptOnly").Enabled);
			Click("_tsmiReceiptOnly_Click");

			DailyUnit du = pd.Karte.GetDailyUnit(Today);
			Assert.NotNull(du);
			Assert.Equal("保険治療なし", du.CureUnitList[0].DiagnosisUnitList[0].TreatmentRow[0].Comment.Text);
			Assert.Single(du.CureUnitList[0].AccountRow);
			Click("_tsmiEditMenu_DropDownOpening");
			Assert.False(Field<ToolStripMenuItem>(this.Frame, "_tsmiReceiptOnly").Enabled);
			Assert.Equal(2, pd.Karte.Rows.Count);
		}

		/// <summary>
		/// 集計表>月次集計表 asks for the month and, with no licence for it, refuses. Past the check
		/// the month's patients are summed per patient (the second visit's settling of the 500 yen
		/// nets out), the insured in claim order and the uninsured last; the sheet's totals follow,
		/// and CSV形式で保存 writes the list in Shift_JIS.
		/// </summary>
		[Fact]
		public void MonthlyBalanceSheetSumsThePatientsAndWritesTheList()
		{
			this.Frame.Show();
			Dialogs(() => Click("_tsmiMonthlyBalanceSheet_Click"),
				f => Press(f, "OK"),
				delegate(Form f)
				{
					Assert.StartsWith("ライセンスキーが無効です", MessageText(f));
					Press(f, "OK");
				});
			Assert.Null(Field<PersonalBalanceSheetForm>(this.Frame, "_pbsf"));

			Invoke(this.Frame, "CalcPersonalTotal", _dt1, true);
			BalanceSheetItemCollection bsis = Field<BalanceSheetItemCollection>(this.Frame, "_bsis");
			bsis.Sort(BalanceSheetItemCollection.SortType.Rezept);
			Assert.Equal(new[] { "2001", "2002", "2003" }, bsis.Cast<BalanceSheetItem>().Select(i => i.PatientCodeNumber));
			Assert.Equal(472 + 284 + 348, bsis.Account.Score);
			Assert.Equal(1420 + 850 + 3480, bsis.Account.InsuranceFee);
			Assert.Equal(1200, bsis.Account.OutstandingFee);

			string strCsv = Path.Combine(this.Root, "202612.csv");
			using (PersonalBalanceSheetForm f = new PersonalBalanceSheetForm(_dt1, bsis, true))
			{
				f.Show();
				Assert.Equal("5,750 円", Field<Label>(f, "_laPayment").Text);
				Assert.Equal("58,250 円", Field<Label>(f, "_laAmount").Text);
				Assert.Equal("552 点", Field<Label>(f, "_laAverageValue").Text);
				Dialogs(() => Invoke(f, "_btnSaveAsCsv_Click", f, EventArgs.Empty),
					f2 => Press(f2, "Save"),
					f3 => Press(f3, "OK"));
			}
			string[] lines = ReadCsv(strCsv);
			Assert.StartsWith("患者コード,氏名,日数,点数,負担金,未収金,調整金,自費,雑貨,合計", lines[0]);
			Assert.Equal(new[]
			{
				"2001,会計 太郎,2,472,1420,0,0,3000,0,4420,30%,70%,○,社本,06130012,,",
				"2002,国保 花子,1,284,850,1200,-100,0,800,350,30%,70%,○,国保,138057,,",
				"2003,自費 次郎,1,348,3480,0,0,50000,0,53480,100%,0%,○,その他,,,"
			}, lines.Skip(1));

			// the daily sheet of the 8th: the second visits only
			Invoke(this.Frame, "CalcPersonalTotal", _dt2, false);
			Assert.Equal(3, Field<BalanceSheetItemCollection>(this.Frame, "_bsis").Count);
			Assert.Equal(102 + 284 + 348, Field<BalanceSheetItemCollection>(this.Frame, "_bsis").Account.Score);
		}

		/// <summary>
		/// 集計表>医師別集計表 over this month (the range the dialog proposes): one line per dentist,
		/// the dentist of the sitting before the dentist of the patient, and the total line.
		/// </summary>
		[Fact]
		public void DentistSheetTotalsEachDentist()
		{
			this.Frame.Show();
			string[] lines = null;
			Dialogs(() => Click("_tsmiDentistSheet_Click"),
				f => Press(f, "OK"),
				delegate(Form f)
				{
					lines = Lines(Field<ListView>(f, "_lv"), 0);
					Press(f, "閉じる");
				});
			Assert.Equal(new[]
			{
				"Aoki|2人|820点|8,200円|53,000円|61,200円",
				"Baba|1人|284点|2,840円|0円|2,840円",
				"合計|3人|1,104点|11,040円|53,000円|64,040円"
			}, lines);
		}

		/// <summary>
		/// 未収金・過不足金患者一覧 lists the patients whose last account left money owing, and writes
		/// the list as CSV; when nobody owes anything it says so.
		/// </summary>
		[Fact]
		public void UncollectedListShowsWhoStillOwes()
		{
			this.Frame.Show();
			string strCsv = Path.Combine(this.Root, "未収金・過不足金患者一覧.CSV");
			Dialogs(() => Click("_tsmiUncollectList_Click"),
				delegate(Form f)
				{
					Assert.Equal(new[] { "2002|国保 花子|2026/12/08|1,200円|0円|国保" }, Lines(Field<ListView>(f, "_lv"), 1));
					Press(f, "CSV形式で保存");
				},
				f => Press(f, "Save"),
				f => Press(f, "OK"),
				f => Press(f, "閉じる"));
			Assert.Equal(new[] { "患者コード,氏名,最終来院日,未収金額,過不足金,保種", "2002,国保 花子,2026/12/08,1200,0,国保" }, ReadCsv(strCsv));
		}
	}
}
