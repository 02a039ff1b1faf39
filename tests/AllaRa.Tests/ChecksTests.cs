using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// The chart check (集計>チェック), the unvisited-claim list (未来院請求可能患者一覧), the
	/// recall search (リコール検索) and the user disease groups (傷病名グループマスター), each run
	/// through the FrameForm code its menu calls, on patients made here; and the check rules they
	/// rest on. The user folder is a temporary one reached through the pointer file, which under
	/// Mono lives below XDG_DATA_HOME. The licence gate in front of the check and unset jobs is left
	/// in force: the tests call the code behind it, as the menu handler does after the gate.
	/// </summary>
	[Collection("UserFolder")]
	public class ChecksTests : IDisposable
	{
		private static readonly object _lock = new object();
		private static readonly DateTime _dtMay = new DateTime(2024, 5, 1);
		private readonly string _strRoot;
		private readonly string _strOldDataHome;

		public ChecksTests()
		{
			this._strRoot = Path.Combine(Path.GetTempPath(), "AllaRa.ChecksTests." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this._strRoot);
			this._strOldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(this._strRoot, "local"));
			PointerFolder.SetFolder(Path.Combine(this._strRoot, "user"));
			DataFolder.CreateFolder();
			lock (_lock)
			{
				if (Global.Setting == null)
					Global.Setting = new Setting();
				// MasterBase.Load appends the activity masters on every call.
				if (MasterBase.Master == null)
					Assert.True(MasterBase.Load());
			}
			// The clinic's address gives the prefecture the check asks for.
			Global.OfficeInfoSetting = new OfficeInfoSetting();
			Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Default).Address = "東京都千代田区千代田1-1";
			typeof(PatientSubItem).GetField("_dtIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		public void Dispose()
		{
			Global.OfficeInfoSetting = null;
			typeof(PatientSubItem).GetField("_dtIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", this._strOldDataHome);
			Directory.Delete(this._strRoot, true);
		}

		private static void SetItem(Profile p, string strName, object value)
		{
			ProfileItem pi = p.GetProfileItem(strName);
			pi.Value = value;
			p.SetProfileItem(strName, pi);
		}

		/// <summary>
		/// A new self-pay patient with a name, reading and birthday, as 新規登録 opens it.
		/// </summary>
		private static PatientData NewPatient(string strCode, string strName, string strPhonetic)
		{
			PatientData pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pd.Load(strCode, true));
			Profile p = pd.Karte.Profiles.GetProfile(Global.Now);
			SetItem(p, "Name", strName);
			SetItem(p, "Phonetic", strPhonetic);
			SetItem(p, "Birthday", new DateTime(1970, 5, 1));
			return pd;
		}

		/// <summary>
		/// One sitting: a basic fee and an activity on the upper right first molar with a
		/// treatment row; the disease is left out when iDisease is 0.
		/// </summary>
		private static DiagnosisUnit AddVisit(Karte karte, DateTime dt, string strActivity, int iCureID, int iDisease)
		{
			DailyUnit du = karte.NewDailyUnit();
			du.CureDate = dt;
			CureUnit cu = du.CureUnitList[0];
			TreatmentRow trFee = new TreatmentRow();
			trFee.TreatmentUnitList.Add(new TreatmentUnit() { CodeNumber = 1, Multiple = 1, Text = "初診", Score = 267 });
			cu.BasicFeeRow.Add(trFee);
			DiagnosisUnit di = cu.DiagnosisUnitList[0];
			di.ActivityName = strActivity;
			di.CureID = iCureID;
			di.CureDate = dt;
			SiteUnit su = new SiteUnit();
			su.Teeth.Add(new ToothSite(JawParts.TopRight, ToothTypes.T6));
			if (iDisease > 0)
				su.DiseaseUnitList.Add(new DiseaseUnit(iDisease, "C"));
			di.Sites.Add(su);
			TreatmentRow tr = new TreatmentRow();
			tr.TreatmentUnitList.Add(new TreatmentUnit() { CodeNumber = 2300, Multiple = 1, Text = strActivity, Score = 106 });
			di.TreatmentRow.Add(tr);
			karte.AddDailyUnit(du);
			return di;
		}

		/// <summary>
		/// 患者更新, then the patient is closed.
		/// </summary>
		private static void Save(PatientData pd)
		{
			Assert.False(pd.Save().Error);
			pd.Abort();
		}

		/// <summary>
		/// The main window as the start leaves it: the profile pane holds its frame
		/// (FrameForm.OnLoad) and, with no patient open, is disabled (ClearPatientData).
		/// </summary>
		private static FrameForm NewFrame()
		{
			FrameForm ff = new FrameForm();
			NoPatient((ProfilePane)Get(ff, "_pp"));
			return ff;
		}

		/// <summary>
		/// The profile checks read the limit boxes of the pane itself, which count only while a
		/// patient is open in it.
		/// </summary>
		private static void NoPatient(ProfilePane pp)
		{
			pp.Init();
			pp.Enabled = false;
		}

		private static object Get(object o, string strField)
		{
			return typeof(FrameForm).GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static void Set(object o, string strField, object value)
		{
			typeof(FrameForm).GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
		}

		private static void Call(FrameForm ff, string strMethod, params object[] args)
		{
			MethodInfo mi = typeof(FrameForm).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
				.First(m => m.Name == strMethod && m.GetParameters().Length == args.Length);
			try
			{
				mi.Invoke(ff, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		private static T Find<T>(Form frm, string strName) where T : Control
		{
			return (T)frm.Controls.Find(strName, true).Single();
		}

		/// <summary>
		/// Runs job while a timer answers each dialog once each time it is shown, as a user would,
		/// through act; the dialog is the newest visible form.
		/// </summary>
		private static void Driving(Action<Form> act, Action job)
		{
			HashSet<Form> handled = new HashSet<Form>();
			Exception failure = null;
			Action<Form> answer = delegate(Form frm)
			{
				try
				{
					act(frm);
				}
				catch (Exception e)
				{
					// A failed answer closes the dialog, so that the job ends and the test fails.
					failure = failure ?? e;
					frm.DialogResult = DialogResult.Cancel;
				}
			};
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += delegate
			{
				handled.RemoveWhere(f => !f.Visible);
				Form frm = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
				if (frm != null && handled.Add(frm))
				{
					// Posted, so that a dialog the answer opens runs while the timer goes on.
					frm.BeginInvoke(answer, frm);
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
		}

		private static void Press(Form frm, string strText)
		{
			frm.Controls.Cast<Control>().SelectMany(c => new Control[] { c }.Concat(c.Controls.Cast<Control>()))
				.OfType<Button>().First(b => b.Text == strText).PerformClick();
		}

		[Fact]
		public void CheckOfAMonthListsThePatientsWhoseChartHasAFault()
		{
			// 1001: clean, seen in May. 1002: seen in May with no disease, a directly entered
			// treatment and no space in the name. 1003: the same faults, but last seen in April.
			PatientData pd1 = NewPatient("1001", "山田 太郎", "やまだ たろう");
			AddVisit(pd1.Karte, new DateTime(2024, 5, 13), "充填", 1, 1);
			Save(pd1);
			PatientData pd2 = NewPatient("1002", "佐藤花子", "さとう はなこ");
			AddVisit(pd2.Karte, new DateTime(2024, 5, 20), "充填", 1, 0).TreatmentRow[0].ErrorMessage = "直接入力で登録された処置です";
			Save(pd2);
			PatientData pd3 = NewPatient("1003", "鈴木花子", "すずき はなこ");
			AddVisit(pd3.Karte, new DateTime(2024, 4, 8), "充填", 1, 0);
			Save(pd3);

			// _tsmiCheck_Click after PreCheckForm and the licence: the month, no flag set.
			FrameForm ff = NewFrame();
			Set(ff, "_dtTarget", _dtMay);
			Set(ff, "_progress", new ProgressForm());
			Call(ff, "CheckKarte");

			ArrayList al = (ArrayList)Get(ff, "_alCheck");
			CheckDetail cd = Assert.Single(al.Cast<CheckDetail>());
			Assert.Equal("1002", cd.CodeNumber);
			Assert.Equal("佐藤花子", cd.Name);
			Assert.Contains("姓と名の間をスペースで区切ってください。", cd.ProfileErrorList.Cast<string>());
			List<string> errors = cd.KarteErrorList.Cast<KarteCheckItem>().Select(kci => kci.Message).ToList();
			Assert.Contains("傷病名の登録がありません。必ず１つ以上傷病名を登録して下さい。", errors);
			Assert.Contains("直接入力で登録された処置です", errors);

			// The work list: the patient's line, then one line per error; a double-click on an
			// error line opens that patient.
			CheckForm cf = new CheckForm(_dtMay, al);
			Assert.Equal(1, cf.GetErrorCount());
			ListView lv = Find<ListView>(cf, "_lv");
			Assert.Equal(1 + cd.ProfileErrorList.Count + cd.KarteErrorList.Count, lv.Items.Count);
			Assert.Equal("1002", lv.Items[0].Text);
			ff.Dispose();
		}

		[Fact]
		public void CheckRulesFindTheFaultsOfAChartAndNoneOnACleanOne()
		{
			ProfilePane pp = new ProfilePane();
			NoPatient(pp);

			PatientData clean = NewPatient("2001", "山田 太郎", "やまだ たろう");
			AddVisit(clean.Karte, new DateTime(2024, 5, 13), "充填", 1, 1);
			Assert.Empty(clean.Karte.GetCheckResult(_dtMay, false, false));
			ArrayList alProfile = new ArrayList();
			pp.CheckFatalError(_dtMay, clean.Karte, alProfile);
			Assert.Empty(alProfile);
			// A month without a visit is not checked at all.
			Assert.Null(clean.Karte.GetCheckResult(new DateTime(2024, 6, 1), false, false));
			// Half-width katakana is a valid name on an electronic claim.
			PatientData kana = NewPatient("2004", "ﾔﾏﾀﾞ ﾊﾅｺ", "やまだ はなこ");
			AddVisit(kana.Karte, new DateTime(2024, 5, 13), "充填", 1, 1);
			Assert.Empty(kana.Karte.GetCheckResult(_dtMay, false, false));
			kana.Abort();

			PatientData faulty = NewPatient("2002", "佐藤花子", "");
			AddVisit(faulty.Karte, new DateTime(2024, 5, 20), "充填", 1, 0).TreatmentRow[0].ErrorMessage = "直接入力で登録された処置です";
			AddVisit(faulty.Karte, new DateTime(2024, 5, 27), "充填", 2, 1).TreatmentRow[0].ErrorMessage = "算定条件を満たしていません";
			Assert.Equal(new string[] { "直接入力で登録された処置です", "算定条件を満たしていません" },
				faulty.Karte.GetCheckResult(_dtMay, false, false).Cast<KarteCheckItem>().Select(kci => kci.Message).ToArray());
			// The two PreCheckForm flags drop the directly entered treatments and the activity
			// errors; the visit dates stay on the errors.
			ArrayList al = faulty.Karte.GetCheckResult(_dtMay, false, true);
			KarteCheckItem kciLeft = (KarteCheckItem)Assert.Single(al);
			Assert.Equal(new DateTime(2024, 5, 27), kciLeft.Date);
			Assert.Empty(faulty.Karte.GetCheckResult(_dtMay, true, true));

			// No disease anywhere in the chart.
			PatientData noDisease = NewPatient("2003", "鈴木 一郎", "すずき いちろう");
			AddVisit(noDisease.Karte, new DateTime(2024, 5, 20), "充填", 1, 0);
			Assert.Equal("傷病名の登録がありません。必ず１つ以上傷病名を登録して下さい。",
				((KarteCheckItem)Assert.Single(noDisease.Karte.GetCheckResult(_dtMay, false, false))).Message);

			pp.CheckFatalError(_dtMay, faulty.Karte, alProfile);
			Assert.Contains("姓と名の間をスペースで区切ってください。", alProfile.Cast<string>());
			clean.Abort();
			faulty.Abort();
			noDisease.Abort();
			pp.Dispose();
		}

		[Fact]
		public void UnsetListHoldsTheProsthesisLeftUnfinished()
		{
			DateTime dtTarget = new DateTime(2024, 6, 1);
			// 1001: an impression for a denture in March, never fitted.
			PatientData pd1 = NewPatient("1001", "鈴木 一郎", "すずき いちろう");
			AddVisit(pd1.Karte, new DateTime(2024, 3, 4), "義歯BT", 5, 1);
			Save(pd1);
			// 1002: the same, but fitted in April (the activity's last sitting, ended).
			PatientData pd2 = NewPatient("1002", "高橋 次郎", "たかはし じろう");
			AddVisit(pd2.Karte, new DateTime(2024, 3, 4), "義歯BT", 5, 1);
			AddVisit(pd2.Karte, new DateTime(2024, 4, 1), "義歯BT", 5, 1).Completed = true;
			Save(pd2);
			// 1003: unfinished, but excluded up to May (未来院請求除外年月).
			PatientData pd3 = NewPatient("1003", "伊藤 三郎", "いとう さぶろう");
			AddVisit(pd3.Karte, new DateTime(2024, 3, 4), "義歯BT", 5, 1);
			pd3.Karte.ExcludeUnset = new DateTime(2024, 6, 1);
			Save(pd3);
			// 1004: a filling is no prosthesis.
			PatientData pd4 = NewPatient("1004", "渡辺 四郎", "わたなべ しろう");
			AddVisit(pd4.Karte, new DateTime(2024, 3, 4), "充填", 5, 1);
			Save(pd4);

			// _tsmiUnset_Click after DateEntryForm and the licence.
			FrameForm ff = NewFrame();
			Set(ff, "_dtTarget", dtTarget);
			Set(ff, "_progress", new ProgressForm());
			Call(ff, "GenerateUnsetData");

			ArrayList al = (ArrayList)Get(ff, "_alCheck");
			ArtificialSetListItem item = (ArtificialSetListItem)Assert.Single(al);
			Assert.Equal("1001", item.CodeNumber);
			Assert.Equal("鈴木 一郎", item.Name);
			Assert.Equal("義歯BT", item.ActivityName);
			Assert.Equal(new DateTime(2024, 3, 4), item.SetDate);

			UnsetForm uf = new UnsetForm(dtTarget, al);
			Assert.Equal(1, uf.GetUnsetCount());
			Assert.Null(uf.PatientCodeNumber);
			Assert.Equal(new string[] { "1001", "鈴木 一郎", "義歯BT", new DateTime(2024, 3, 4).ToShortDateString() },
				Find<ListView>(uf, "_lv").Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
			ff.Dispose();
		}

		[Fact]
		public void RecallFindsThePatientsMatchingTheConditionsAndKeywords()
		{
			PatientData pd1 = NewPatient("1001", "山田 花子", "やまだ はなこ");
			SetItem(pd1.Karte.Profiles.GetProfile(Global.Now), "Gender", "女");
			AddVisit(pd1.Karte, new DateTime(2024, 5, 13), "充填", 1, 1).TreatmentRow[0].Comment.Text = "インプラント希望";
			Save(pd1);
			// A man with the same wish, and a woman without it.
			PatientData pd2 = NewPatient("1002", "山田 太郎", "やまだ たろう");
			AddVisit(pd2.Karte, new DateTime(2024, 5, 13), "充填", 1, 1).TreatmentRow[0].Comment.Text = "インプラント希望";
			Save(pd2);
			PatientData pd3 = NewPatient("1003", "佐藤 花子", "さとう はなこ");
			SetItem(pd3.Karte.Profiles.GetProfile(Global.Now), "Gender", "女");
			AddVisit(pd3.Karte, new DateTime(2024, 5, 13), "充填", 1, 1);
			Save(pd3);

			FrameForm ff = NewFrame();
			List<string> found = new List<string>();
			int iMessages = 0;
			Driving(delegate(Form frm)
			{
				if (frm is RecallForm)
				{
					// 性別 女 and the wish in a chart comment; the first time the comment box is
					// left unchecked, so only the profile text is searched.
					Find<ComboBox>(frm, "_inputGender").SelectedItem = "女";
					Find<TextBox>(frm, "_tbWords").Text = "インプラント";
					Find<CheckBox>(frm, "_cbComment").Checked = (iMessages > 0);
					Press(frm, "検索開始(&X)");
				}
				else if (frm is RecallResultForm)
				{
					foreach (ListViewItem lvi in Find<ListView>(frm, "_lv").Items)
						found.Add(lvi.Text);
					frm.DialogResult = DialogResult.Cancel;
				}
				else if (!(frm is ProgressForm))
				{
					// 条件に一致する患者データは存在しませんでした。
					iMessages++;
					Press(frm, "OK");
				}
			}, delegate
			{
				Call(ff, "_tsmiRecall_Click", ff, EventArgs.Empty);
				Assert.Equal(1, iMessages);
				Assert.Empty(found);
				// The same dialog again, its conditions kept.
				Call(ff, "_tsmiRecall_Click", ff, EventArgs.Empty);
			});
			Assert.Equal(new string[] { "1001" }, found.ToArray());
			ff.Dispose();
		}

		[Fact]
		public void UserDiseaseGroupIsSavedAndReadBack()
		{
			FrameForm ff = NewFrame();
			string strFile = UserDefinedFolder.DiseaseGroupPathName;
			Assert.False(File.Exists(strFile));
			try
			{
				Driving(delegate(Form frm)
				{
					if (frm is EditDiseaseGroupForm)
					{
						// The copy of the standard groups, and a new one with two diseases.
						Assert.Contains("P", frm.Controls.Find("_lbGroup", true).OfType<ListBox>().Single().Items.Cast<object>().Select(o => o.ToString()));
						Find<TextBox>(frm, "_tbName").Text = "インプラント";
						Press(frm, "追加(&A)");
						Press(frm, "傷病名追加(&I)...");
						Press(frm, "OK");
					}
					else if (frm is AddDiseaseForm)
					{
						CheckedListBox clb = Find<CheckedListBox>(frm, "_lb");
						for (int i = 0; i < clb.Items.Count; i++)
						{
							int iCode = ((MasterInfo)clb.Items[i]).CodeNumber;
							clb.SetItemChecked(i, iCode == 7 || iCode == 10);
						}
						Press(frm, "OK");
					}
					else
					{
						// No user file yet: copy the standard groups (はい).
						Press(frm, "Yes");
					}
				}, delegate
				{
					Call(ff, "_tsmiUserDefineDiseaseGroupMaster_Click", ff, EventArgs.Empty);
				});

				DiseaseGroupMaster dgm = new DiseaseGroupMaster();
				Assert.True(dgm.Load(strFile));
				Assert.NotNull(dgm.GetDiseaseGroup("P"));
				DiseaseGroup dg = dgm.GetDiseaseGroup("インプラント");
				Assert.NotNull(dg);
				Assert.True(dg.UserDefined);
				Assert.Equal(new int[] { 7, 10 }, dgm.GetDiseaseCodeNumbers("インプラント"));
				Assert.NotNull(MasterBase.Master.UserDefinedDiseaseGroup.GetDiseaseGroup("インプラント"));

				// a save that cannot be written is reported
				Directory.CreateDirectory(strFile + ".dir");
				string strTitle = null;
				Driving(delegate(Form frm)
				{
					strTitle = frm.Text;
					Press(frm, "OK");
				}, delegate { dgm.SaveAs(strFile + ".dir"); });
				Assert.Equal(Global.ProductName + ":エラー", strTitle);
			}
			finally
			{
				// The masters are shared by the whole test run.
				MasterBase.Master.UserDefinedDiseaseGroup.Load(strFile + ".none");
				ff.Dispose();
			}
		}
	}
}
