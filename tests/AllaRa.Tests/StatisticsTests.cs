using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// 集計 > 統計表 > 地域別 / 年齢別, run through the main window's own handlers: the
	/// date range is answered in DateRangeForm, the patients are tallied on the background worker,
	/// the CSV is written into the α folder beside the program, and the hand-over to the Excel macro
	/// book (jikkou.vbs, another program that is not here) fails with a message that says where the
	/// CSV is. The user folder is a temporary one reached through the pointer file.
	/// </summary>
	[Collection("UserFolder")]
	public class StatisticsTests : IDisposable
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		private readonly string _strRoot;
		private readonly string _strOldDataHome;
		private readonly bool _bAlphaExisted;
		private readonly List<VariousMasterRecord> _areas = new List<VariousMasterRecord>();
		/// <summary>The texts of the message boxes answered while a handler ran.</summary>
		private readonly List<string> _messages = new List<string>();

		public StatisticsTests()
		{
			this._strRoot = Path.Combine(Path.GetTempPath(), "AllaRa.StatisticsTests." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this._strRoot);
			this._strOldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(this._strRoot, "local"));
			PointerFolder.SetFolder(Path.Combine(this._strRoot, "user"));
			Global.Setting = new Setting();
			DataFolder.CreateFolder();
			if (MasterBase.Master == null)
				MasterBase.Load();
			// the α build is the one with the statistics tools folder beside the program
			this._bAlphaExisted = Directory.Exists(DataFolder.AlphaFolder);
			Directory.CreateDirectory(DataFolder.AlphaFolder);

			// areas of the 住所 master: the longest word found in the address decides
			foreach (string strArea in new string[] { "東京都新宿区", "東京都" })
			{
				VariousMasterRecord vmr = new VariousMasterRecord("Address", 2);
				vmr.Items[0] = "";
				vmr.Items[1] = strArea;
				MasterBase.Master.VariousMaster.Add(vmr);
				this._areas.Add(vmr);
			}

			MakePatient("1", "東京都新宿区新宿1-1", new DateTime(1980, 4, 1), new DateTime(2024, 5, 13), new DateTime(2024, 6, 3), new DateTime(2024, 7, 1));
			MakePatient("2", "大阪府大阪市北区梅田2-2", new DateTime(2015, 8, 20), new DateTime(2024, 5, 20));
			MakePatient("3", "東京都千代田区丸の内3-3", new DateTime(1950, 1, 15), new DateTime(2024, 6, 10));
			MakePatient("4", "東京都新宿区西新宿4-4", new DateTime(1990, 1, 1));
		}

		public void Dispose()
		{
			foreach (VariousMasterRecord vmr in this._areas)
				MasterBase.Master.VariousMaster.Remove(vmr);
			if (!this._bAlphaExisted)
				Directory.Delete(DataFolder.AlphaFolder, true);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", this._strOldDataHome);
			Global.Setting = null;
			Directory.Delete(this._strRoot, true);
		}

		/// <summary>
		/// A patient with a visit on each date, each visit with its account row (score 100 x the
		/// visit's number, burden 300, own expense 1000, goods 50).
		/// </summary>
		private static void MakePatient(string strCode, string strAddress, DateTime dtBirthday, params DateTime[] visits)
		{
			PatientData pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pd.Load(strCode, false));
			Profile p = pd.Karte.Profiles.GetProfile(Global.Now);
			foreach (KeyValuePair<string, object> item in new Dictionary<string, object> { { "Name", "患者 " + strCode }, { "Birthday", dtBirthday }, { "Address", strAddress }, { "Dentist", "歯科 太郎" } })
			{
				ProfileItem pi = p.GetProfileItem(item.Key);
				pi.Value = item.Value;
				p.SetProfileItem(item.Key, pi);
			}
			for (int i = 0; i < visits.Length; i++)
			{
				DailyUnit du = pd.Karte.NewDailyUnit();
				du.CureDate = visits[i];
				AccountInfo ai = du.CureUnitList[0].GetAccountInfo();
				ai.Score = 100 * (i + 1);
				ai.InsuranceFee = 300;
				ai.OwnExpenseFee = 1000;
				ai.GoodsPrice = 50;
				pd.Karte.AddDailyUnit(du);
			}
			Assert.False(pd.Save().Error);
		}

		/// <summary>
		/// Runs a menu handler of the main window while a timer answers its dialogs: DateRangeForm
		/// gets the range (平成 years, as the form takes them) and OK; a message box is read and
		/// closed.
		/// </summary>
		private void RunStatistics(string strHandler, DateTime dtFrom, DateTime dtTo)
		{
			SynchronizationContext sc = SynchronizationContext.Current;
			using (FrameForm ff = new FrameForm())
			using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer())
			{
				SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
				t.Interval = 100;
				t.Tick += (s, e) =>
				{
					foreach (Form frm in Application.OpenForms.Cast<Form>().ToArray())
					{
						if (frm is DateRangeForm && frm.Visible)
						{
							SetRange(frm, "1", dtFrom);
							SetRange(frm, "2", dtTo);
							((Button)frm.GetType().GetField("_btnOK", Private).GetValue(frm)).PerformClick();
						}
						else if (frm.GetType().Name == "MessageBoxForm" && frm.Visible)
						{
							FieldInfo fi = frm.GetType().GetField("msgbox_text", Private);
							this._messages.Add(fi != null ? (string)fi.GetValue(frm) : frm.Text);
							frm.Controls.OfType<Button>().First().PerformClick();
						}
					}
				};
				t.Start();
				try
				{
					typeof(FrameForm).GetMethod(strHandler, Private).Invoke(ff, new object[] { null, EventArgs.Empty });
				}
				finally
				{
					t.Stop();
					SynchronizationContext.SetSynchronizationContext(sc);
				}
			}
		}

		private static void SetRange(Form drf, string strWhich, DateTime dt)
		{
			((NumericUpDown)drf.GetType().GetField("_nudYear" + strWhich, Private).GetValue(drf)).Value = dt.Year - 1988;
			((NumericUpDown)drf.GetType().GetField("_nudMonth" + strWhich, Private).GetValue(drf)).Value = dt.Month;
			((NumericUpDown)drf.GetType().GetField("_nudDay" + strWhich, Private).GetValue(drf)).Value = dt.Day;
		}

		/// <summary>
		/// 地域別: one row per area of the 住所 master in the master's order, unmatched addresses
		/// last under その他; a patient counts once, each visit day in the range once (also one with two
		/// sittings), and visits outside the range not at all. A range without visits only says so.
		/// </summary>
		[Fact]
		public void AreaStatisticsWriteTheAreaCsvAndSayWhereItIs()
		{
			string strCsv = Path.Combine(DataFolder.AlphaFolder, "20240501-20240630.csv");
			File.Delete(strCsv);

			RunStatistics("_tsmiAreaStatics_Click", new DateTime(2024, 8, 1), new DateTime(2024, 8, 31));
			Assert.Equal(new string[] { "指定された日付の範囲にデータはありません。" }, this._messages);
			Assert.False(File.Exists(Path.Combine(DataFolder.AlphaFolder, "20240801-20240831.csv")));

			// a second sitting on patient 3's visit day leaves it one day
			PatientData pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pd.Load("3", false));
			pd.Karte.Rows.Cast<DailyUnit>().Single().CureUnitList.Add(pd.Karte.NewCureUnit());
			Assert.False(pd.Save().Error);

			this._messages.Clear();
			RunStatistics("_tsmiAreaStatics_Click", new DateTime(2024, 5, 1), new DateTime(2024, 6, 30));
			Assert.Equal(new string[] {
				"地域区分,件数,日数,点数,負担金,自費,雑貨",
				"東京都新宿区,1,2,300,600,2000,100",
				"東京都,1,1,100,300,1000,50",
				"その他,1,1,100,300,1000,50" },
				File.ReadAllLines(strCsv, Encoding.GetEncoding(932)));
			// jikkou.vbs and the Excel books are not here
			Assert.Single(this._messages);
			Assert.Contains(strCsv, this._messages[0]);
			Assert.Contains("chiiki_hindo.xlsm", this._messages[0]);
		}

		/// <summary>
		/// 年齢別: one row per age band of the patients' ages on the visit day, youngest first.
		/// </summary>
		[Fact]
		public void AgeStatisticsWriteTheAgeBandCsv()
		{
			string strCsv = Path.Combine(DataFolder.AlphaFolder, "20240501-20240630.csv");
			File.Delete(strCsv);

			RunStatistics("_tsmiAgeStatics_Click", new DateTime(2024, 5, 1), new DateTime(2024, 6, 30));
			Assert.Equal(new string[] {
				"年齢,件数,日数,点数,負担金,自費,雑貨",
				"5～9,1,1,100,300,1000,50",
				"40～49,1,2,300,600,2000,100",
				"70～74,1,1,100,300,1000,50" },
				File.ReadAllLines(strCsv, Encoding.GetEncoding(932)));
			Assert.Single(this._messages);
			Assert.Contains("nenrei_hindo.xlsm", this._messages[0]);
		}
	}
}
