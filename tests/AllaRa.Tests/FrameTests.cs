using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// The patient jobs of the main window: a new patient is registered under the proposed code,
	/// saved, found in the patient list and called up again; a patient is deleted; a bad or taken
	/// code is refused; a patient already open elsewhere opens read-only. They go through
	/// PatientData and PatientSubItem in the order FrameForm's handlers call them. The user
	/// folder is a temporary one, reached through the pointer file, which under Mono lives below
	/// XDG_DATA_HOME.
	/// </summary>
	[Collection("UserFolder")]
	public class FrameTests : IDisposable
	{
		private readonly string _strRoot;
		private readonly string _strOldDataHome;
		private readonly PatientSubItem _subitem = new PatientSubItem();

		public FrameTests()
		{
			this._strRoot = Path.Combine(Path.GetTempPath(), "AllaRa.FrameTests." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this._strRoot);
			this._strOldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(this._strRoot, "local"));
			PointerFolder.SetFolder(Path.Combine(this._strRoot, "user"));
			Global.Setting = new Setting();
			Global.Setting.Clinic.Seed = 1001;
			Global.Setting.Clinic.Step = 1;
			// The patient list is kept for the whole session; every test has a folder of its own.
			typeof(PatientSubItem).GetField("_dtIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			this._subitem.Init();
		}

		public void Dispose()
		{
			typeof(PatientSubItem).GetField("_dtIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", this._strOldDataHome);
			Global.Setting = null;
			Directory.Delete(this._strRoot, true);
		}

		/// <summary>
		/// 新規登録 then 患者更新: the new patient is written only on save.
		/// </summary>
		private string RegisterPatient(string strName)
		{
			string strCode = this._subitem.GetNewCodeNumber();
			PatientData pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pd.Load(strCode, true));
			Assert.Equal(PatientEditState.New, pd.EditState);
			Profile p = pd.Karte.Profiles.GetProfile(Global.Now);
			SetItem(p, "Name", strName);
			SetItem(p, "Birthday", new DateTime(1970, 5, 1));
			Assert.False(pd.Save().Error);
			return strCode;
		}

		private static void SetItem(Profile p, string strName, object value)
		{
			ProfileItem pi = p.GetProfileItem(strName);
			pi.Value = value;
			p.SetProfileItem(strName, pi);
		}

		/// <summary>
		/// Runs f while a timer presses the named button of the first message box that appears.
		/// </summary>
		private static T Answering<T>(string strButton, Func<T> f)
		{
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += (s, e) =>
			{
				foreach (Form frm in Application.OpenForms.Cast<Form>().ToArray())
				{
					Button btn = frm.Controls.OfType<Button>().FirstOrDefault(b => b.Text == strButton);
					if (null != btn)
					{
						t.Stop();
						btn.PerformClick();
						return;
					}
				}
			};
			t.Start();
			try
			{
				return f();
			}
			finally
			{
				t.Stop();
				t.Dispose();
			}
		}

		[Fact]
		public void RegisteredPatientIsSavedListedAndCalledUpByCode()
		{
			// the patient search has built its list before the registration
			Assert.Empty(this._subitem.Query(""));

			string strCode = RegisterPatient("山田 太郎");

			Assert.Equal("1001", strCode);
			Assert.True(this._subitem.HasCodeNumber(strCode));
			Assert.Equal(1, this._subitem.GetRowCount());
			DataRow[] rows = this._subitem.Query("Name LIKE '%山田%'");
			Assert.Single(rows);
			Assert.Equal(strCode, rows[0]["CodeNumber"]);
			Assert.Equal(new DateTime(1970, 5, 1), rows[0]["Birthday"]);
			Assert.Equal("1002", this._subitem.GetNewCodeNumber());

			PatientData pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pd.Load(strCode, true));
			Assert.Equal(PatientEditState.Edit, pd.EditState);
			Assert.False(pd.IsReadOnly);
			Assert.Equal(strCode, pd.Karte.PatientCodeNumber);
			Assert.Equal("山田 太郎", pd.Karte.Profiles.GetProfileItemString("Name", new DateTime()));
			pd.Abort();
		}

		[Fact]
		public void DeletedPatientLeavesFolderAndList()
		{
			string strCode = RegisterPatient("削除 花子");
			Assert.Single(this._subitem.Query("Name LIKE '%花子%'"));

			// 患者削除: as _tsmiDeleteProfile_Click, on a patient called up for editing
			PatientData pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pd.Load(strCode, true));
			pd.Abort();
			pd.Delete();

			Assert.False(this._subitem.HasCodeNumber(strCode));
			Assert.Equal(0, this._subitem.GetRowCount());
			Assert.Empty(this._subitem.Query("Name LIKE '%花子%'"));
			// the code is free again for the next new patient
			Assert.Equal("1001", this._subitem.GetNewCodeNumber());
		}

		[Fact]
		public void InvalidOrTakenCodeIsRefused()
		{
			Assert.True(FrameForm.IsValidCodeNumber("A-0123456"));
			Assert.False(FrameForm.IsValidCodeNumber(""));
			Assert.False(FrameForm.IsValidCodeNumber("12345678901"));
			Assert.False(FrameForm.IsValidCodeNumber("12 34"));
			Assert.False(FrameForm.IsValidCodeNumber("１２３"));
			Assert.False(FrameForm.IsValidCodeNumber("../1"));

			string strCode = RegisterPatient("既存 一郎");
			Assert.True(this._subitem.HasCodeNumber(strCode));
			Assert.False(this._subitem.HasCodeNumber("1002"));
			Assert.NotEqual(strCode, this._subitem.GetNewCodeNumber());
		}

		[Fact]
		public void SecondOpenOfPatientInUseIsReadOnly()
		{
			string strCode = RegisterPatient("共有 次郎");
			PatientData pdFirst = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pdFirst.Load(strCode, true));

			// another machine asks, and opens it read-only (はい)
			PatientData pdSecond = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, Answering("Yes", () => pdSecond.Load(strCode, true)));
			Assert.True(pdSecond.IsReadOnly);
			// キャンセル does not open it at all
			Assert.Equal(PatientFileLoadResult.Abort, Answering("Cancel", () => new PatientData().Load(strCode, true)));

			// the read-only copy leaves the mark; the first one's close clears it
			pdSecond.Abort();
			pdFirst.Abort();
			PatientData pdThird = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, Answering("Cancel", () => pdThird.Load(strCode, true)));
			Assert.False(pdThird.IsReadOnly);
			pdThird.Abort();
		}
			/// <summary>
		/// 2号カルテ印刷: Paginate notes the last row of each full sheet (29 lines on A4), and
		/// printing goes on sheet after sheet from the row after it, ending with the status of the
		/// last row and line printed.
		/// </summary>
		[Fact]
		public void ChartPrintBreaksWhereTheSheetIsFull()
		{
			FeesTests.LoadMasters();
			Global.Setting.IsB5Karte = false;
			PatientData pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pd.Load(RegisterPatient("印刷 三郎"), false));
			// 20 visits of two rows: the revisit fee and a treatment on a tooth
			for (int i = 0; i < 20; i++)
			{
				DailyUnit du = new DailyUnit();
				du.CureDate = new DateTime(2024, 4, 1).AddDays(i);
				CureUnit cu = new CureUnit();
				du.CureUnitList.Add(cu);
				cu.BasicFeeRow.Add(Row(51, "歯科再診料", 42));
				SiteUnit su = new SiteUnit();
				su.Teeth.Add(new ToothSite(JawParts.TopRight, ToothTypes.T6));
				DiagnosisUnit di = new DiagnosisUnit(su, 1);
				di.TreatmentRow.Add(Row(9999, "充填", 100));
				cu.DiagnosisUnitList.Add(di);
				pd.Karte.AddDailyUnit(du);
			}
			pd.Karte.NewPrintStatus();

			SmartPane sp = new SmartPane();
			sp.AlphabetFont = new Font(FontFamily.GenericSansSerif, 10f);
			sp.RegionFont = sp.AlphabetFont;
			SmartPane spPrint = sp.Clone();
			spPrint.SetPatientData(pd);
			RectangleF[] rgArea = new RectangleF[(int)KartePrintTreatmentArea.Mac];
			for (int i = 0; i < rgArea.Length; i++)
			{
				rgArea[i] = new RectangleF(10f + 20f * i, 20f, 20f, 9f);
			}
			using (Bitmap bmp = new Bitmap(100, 100))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.PageUnit = GraphicsUnit.Millimeter;
				Assert.Equal(new List<int> { 28 }, spPrint.Paginate(g, rgArea));

				spPrint.BeginPrint(rgArea, true, false);
				Assert.True(spPrint.Print(g));
				Assert.False(spPrint.Print(g));
			}
			KartePrintStatus kps = spPrint.GetCurrnetPrintStatus();
			Assert.Equal(40, kps.EndLine);
			Assert.Equal(11, kps.PrintRow);
			Assert.Equal(2, kps.Page);
		}

		private static TreatmentRow Row(int iCodeNumber, string strText, int iScore)
		{
			TreatmentRow tr = new TreatmentRow();
			TreatmentUnit tu = new TreatmentUnit();
			tu.CodeNumber = iCodeNumber;
			tu.Text = strText;
			tu.Score = iScore;
			tu.Multiple = 1;
			tr.TreatmentUnitList.Add(tu);
			return tr;
		}
	}
}
