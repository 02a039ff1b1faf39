using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// The patient data jobs of the main window: CSV にエクスポート, 送信用患者データの作成
	/// (.ebk) and its reading back (開発 > ebkファイルのデスクリプト), the patient search and the
	/// external-program CSV lines written on every patient save. The user folder is a temporary one
	/// reached through the pointer file, which under Mono lives below XDG_DATA_HOME.
	/// </summary>
	[Collection("UserFolder")]
	public class PatientDataJobsTests : IDisposable
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		private readonly string _strRoot;
		private readonly string _strOldDataHome;
		private readonly PatientSubItem _subitem = new PatientSubItem();

		public PatientDataJobsTests()
		{
			this._strRoot = Path.Combine(Path.GetTempPath(), "AllaRa.PatientDataJobsTests." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this._strRoot);
			this._strOldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(this._strRoot, "local"));
			PointerFolder.SetFolder(Path.Combine(this._strRoot, "user"));
			Global.Setting = new Setting();
			ResetCaches();
			this._subitem.Init();
		}

		public void Dispose()
		{
			ResetCaches();
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", this._strOldDataHome);
			Global.Setting = null;
			foreach (string strFile in Directory.GetFiles(this._strRoot, "*", SearchOption.AllDirectories))
				File.SetAttributes(strFile, FileAttributes.Normal);
			Directory.Delete(this._strRoot, true);
		}

		/// <summary>
		/// The patient list and the external-program list are kept for the whole session; every
		/// test has a folder of its own.
		/// </summary>
		private static void ResetCaches()
		{
			typeof(PatientSubItem).GetField("_dtIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			typeof(ExternalProgramSettingUtil).GetField("_list", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		private static void SetItem(Profile p, string strName, object value)
		{
			ProfileItem pi = p.GetProfileItem(strName);
			pi.Value = value;
			p.SetProfileItem(strName, pi);
		}

		/// <summary>
		/// A patient as the 1号カルテ registers it, with a visit on each date given (an account
		/// row, so no fee needs working out), saved as 患者更新 does.
		/// </summary>
		private static PatientData MakePatient(string strCode, string strName, string strPhonetic, string strGender, DateTime dtBirthday, string strAddress, string strNotes, params DateTime[] visits)
		{
			PatientData pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pd.Load(strCode, true));
			Profile p = pd.Karte.Profiles.GetProfile(Global.Now);
			SetItem(p, "Name", strName);
			SetItem(p, "Phonetic", strPhonetic);
			SetItem(p, "Gender", strGender);
			SetItem(p, "Birthday", dtBirthday);
			SetItem(p, "Address", strAddress);
			SetItem(p, "InsuranceNumber", "06130011");
			SetItem(p, "Notes1", strNotes);
			foreach (DateTime dt in visits)
			{
				DailyUnit du = pd.Karte.NewDailyUnit();
				du.CureDate = dt;
				du.CureUnitList[0].Dentist = "歯科 太郎";
				pd.Karte.AddDailyUnit(du);
			}
			Assert.False(pd.Save().Error);
			return pd;
		}

		private static object Field(object o, string strName)
		{
			return o.GetType().GetField(strName, Private).GetValue(o);
		}

		private static void Invoke(object o, string strMethod)
		{
			o.GetType().GetMethod(strMethod, Private).Invoke(o, new object[] { null, EventArgs.Empty });
		}

		/// <summary>
		/// ファイル > CSV にエクスポート: refused without a licence for today; behind the check, every
		/// patient file that loads is written under the header in Shift_JIS, the code first, and a
		/// file that does not load is left out.
		/// </summary>
		[Fact]
		public void ExportWritesEveryPatientUnderTheHeaderInShiftJis()
		{
			Assert.False(EagleLicense.HasValidLicenseKey(Global.Now));

			MakePatient("1", "山田　太郎", "やまだ　たろう", "男", new DateTime(1980, 4, 1), "東京都新宿区新宿1-1", "", new DateTime(2024, 5, 13), new DateTime(2024, 6, 3));
			MakePatient("2", "佐藤　花子", "さとう　はなこ", "女", new DateTime(2015, 8, 20), "大阪府大阪市北区梅田2-2", "備考, コンマ入り");
			File.WriteAllText(Path.Combine(DataFolder.PatientFolder, "3.xml"), "壊れたファイル");

			// the loop of _tsmiSaveAsCsv_Click
			string strFile = Path.Combine(this._strRoot, "患者一覧.csv");
			using (StreamWriter sw = new StreamWriter(strFile, false, Encoding.GetEncoding(932)))
			{
				PatientData pd = new PatientData();
				sw.WriteLine(PatientData.CsvHeaderString());
				foreach (DataRow dr in this._subitem.GetWholeRows(false))
				{
					string strCode = dr["CodeNumber"].ToString();
					if (PatientFileLoadResult.OK == pd.Load(strCode, false) && PatientEditState.Edit == pd.EditState)
						sw.WriteLine(pd.Karte.PatientCodeNumber + ',' + pd.ToCsvString());
				}
			}

			string[] lines = File.ReadAllLines(strFile, Encoding.GetEncoding(932));
			Assert.Equal(3, lines.Length);
			string[] header = lines[0].Split(',');
			Assert.Equal(39, header.Length);
			Assert.Equal(new string[] { "患者コード", "氏名", "ふりがな", "性別", "生年月日" }, new ArraySegment<string>(header, 0, 5));
			Assert.Equal("備考", header[38]);

			// in the order of the patient folder
			string strYamada = Array.Find(lines, l => l.StartsWith("1,"));
			string strSato = Array.Find(lines, l => l.StartsWith("2,"));
			string[] yamada = strYamada.Split(',');
			Assert.Equal(header.Length, yamada.Length);
			Assert.Equal(new string[] { "1", "山田　太郎", "やまだ　たろう", "男", new DateTime(1980, 4, 1).ToShortDateString() }, new ArraySegment<string>(yamada, 0, 5));
			Assert.Equal(new DateTime(2024, 5, 13).ToShortDateString(), yamada[Array.IndexOf(header, "初診日")]);
			Assert.Equal(new DateTime(2024, 6, 3).ToShortDateString(), yamada[Array.IndexOf(header, "最終来院日")]);
			Assert.Equal("東京都新宿区新宿1-1", yamada[Array.IndexOf(header, "自宅住所")]);
			// a patient with no visit has no dates; a field holding a comma is quoted
			Assert.StartsWith("2,佐藤　花子,", strSato);
			Assert.EndsWith(",\"備考, コンマ入り\"", strSato);
			Assert.Equal("", strSato.Split(',')[Array.IndexOf(header, "初診日")]);
		}

		/// <summary>
		/// 送信用患者データの作成 saves the chart with SaveAs(file, false) and rewrites it encrypted;
		/// ebkファイルのデスクリプト decrypts it back into the patient folder, where it loads by its
		/// code as the same chart. Neither touches the patient list or the mark file.
		/// </summary>
		[Fact]
		public void SupportFileIsEncryptedAndReadsBackAsTheChart()
		{
			PatientData pd = MakePatient("1001", "山田　太郎", "やまだ　たろう", "男", new DateTime(1980, 4, 1), "東京都新宿区新宿1-1", "", new DateTime(2024, 5, 13));
			Assert.Equal(PatientFileLoadResult.OK, pd.Load("1001", true));
			DateTime dtMark = File.GetLastWriteTime(DataFolder.MarkFile);

			string strEbk = Path.Combine(this._strRoot, "1001.ebk");
			pd.ClearReadOnlyAttribute();
			Assert.False(pd.SaveAs(strEbk, false).Error);
			File.WriteAllText(strEbk, Global.EncryptString(File.ReadAllText(strEbk)));
			pd.Abort();

			string strText = File.ReadAllText(strEbk);
			Assert.DoesNotContain("山田", strText);
			Assert.DoesNotContain("<Karte", strText);
			Assert.Equal(dtMark, File.GetLastWriteTime(DataFolder.MarkFile));
			Assert.Equal(1, this._subitem.GetRowCount());

			// read back under another code
			File.WriteAllText(Path.Combine(DataFolder.PatientFolder, "9001.xml"), Global.DecryptString(strText));
			PatientData pdBack = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pdBack.Load("9001", false));
			Assert.Equal(PatientEditState.Edit, pdBack.EditState);
			Assert.Equal("山田　太郎", pdBack.Karte.Profiles.GetProfile(Global.Now).GetProfileItemString("Name"));
			Assert.Single(pdBack.Karte.Rows);
			Assert.Equal(new DateTime(2024, 5, 13), pdBack.Karte.Rows[0].CureDate);
		}

		/// <summary>
		/// 編集 > 患者検索: QueryPatientForm's conditions become a filter on the patient list: a
		/// name part, the birthday, the last-visit months; quotes and LIKE wildcards typed into the
		/// name are matched literally; 全て lists everyone.
		/// </summary>
		[Fact]
		public void PatientSearchFindsByNameBirthdayAndLastVisit()
		{
			MakePatient("1", "山田　太郎", "やまだ　たろう", "男", new DateTime(1980, 4, 1), "", "", new DateTime(2024, 6, 3));
			MakePatient("2", "佐藤　花子", "さとう　はなこ", "女", new DateTime(2015, 8, 20), "", "", new DateTime(2024, 5, 20));
			MakePatient("3", "山本　一郎", "やまもと　いちろう", "男", new DateTime(1950, 1, 15), "", "");

			using (QueryPatientForm qpf = new QueryPatientForm(this._subitem))
			{
				ListView lv = (ListView)Field(qpf, "_lv");
				Func<string> found = delegate()
				{
					Invoke(qpf, "_btnFind_Click");
					List<string> codes = new List<string>();
					foreach (ListViewItem lvi in lv.Items)
						codes.Add(lvi.Text);
					codes.Sort();
					return string.Join(" ", codes);
				};

				((TextBox)Field(qpf, "_tbName")).Text = "山";
				Assert.Equal("1 3", found());

				((TextBox)Field(qpf, "_tbName")).Text = "";
				((EraInput)Field(qpf, "_eiBirthday")).Date = new DateTime(1980, 4, 1);
				((CheckBox)Field(qpf, "_cbBirthday")).Checked = true;
				Assert.Equal("1", found());

				((CheckBox)Field(qpf, "_cbBirthday")).Checked = false;
				// the month boxes take 平成 years, as typed: 2024 is 平成36
				foreach (string strInput in new string[] { "_ymiFrom", "_ymiTo" })
				{
					((TextBox)Field(Field(qpf, strInput), "txtYear")).Text = "36";
					((TextBox)Field(Field(qpf, strInput), "txtMonth")).Text = "5";
				}
				((CheckBox)Field(qpf, "_cbLastDate")).Checked = true;
				Assert.Equal("2", found());

				((CheckBox)Field(qpf, "_cbLastDate")).Checked = false;
				((TextBox)Field(qpf, "_tbName")).Text = "山'[%";
				Assert.Equal("", found());

				Invoke(qpf, "_btnReset_Click");
				Assert.Equal(3, lv.Items.Count);
			}
		}

		/// <summary>
		/// 外部プログラム設定: every patient save writes a Shift_JIS line per configured program,
		/// with the chosen columns in their order, into one fixed file (with the column names) or a
		/// file per patient. A program set to take only changed patients is skipped when nothing it
		/// writes has changed since the patient was called up; a folder that cannot be made does not
		/// stop the save.
		/// </summary>
		[Fact]
		public void PatientSaveWritesTheLinesOfEachExternalProgram()
		{
			string strFixed = Path.Combine(this._strRoot, "recall");
			string strEach = Path.Combine(this._strRoot, "appointment");
			ExternalProgramRole eprFixed = new ExternalProgramRole();
			eprFixed.CompanyName = "リコール社";
			eprFixed.ProgramName = "リコール";
			eprFixed.FolderPath = strFixed;
			eprFixed.FixedFileName = true;
			eprFixed.FileName = "patients.csv";
			eprFixed.AddColumnName = true;
			eprFixed.CsvColumn.AddRange(new string[] { "PatientCode", "Name", "Birthday", "LastDate", "Address", "Notes1" });
			ExternalProgramRole eprEach = new ExternalProgramRole();
			eprEach.CompanyName = "予約社";
			eprEach.ProgramName = "予約";
			eprEach.FolderPath = strEach;
			eprEach.UpdateOnlyChanged = true;
			eprEach.CsvColumn.AddRange(new string[] { "PatientCode", "Phonetic" });
			ExternalProgramRole eprBad = new ExternalProgramRole(eprEach);
			eprBad.FolderPath = Path.Combine(DataFolder.MarkFile, "under-a-file");
			ExternalProgramSettingUtil.SetList(new List<ExternalProgramRole> { eprFixed, eprBad, eprEach });
			ResetCaches();

			MakePatient("1", "山田　太郎", "やまだ　たろう", "男", new DateTime(1980, 4, 1), "東京都新宿区1-1", "備考, コンマ入り", new DateTime(2024, 6, 3));

			Assert.Equal(new string[] {
				"患者コード,氏名,生年月日,最終来院日,自宅住所,備考",
				"1,山田　太郎," + new DateTime(1980, 4, 1).ToShortDateString() + "," + new DateTime(2024, 6, 3).ToShortDateString() + ",東京都新宿区1-1,\"備考, コンマ入り\"" },
				File.ReadAllLines(Path.Combine(strFixed, "patients.csv"), Encoding.GetEncoding(932)));
			string strEachFile = Path.Combine(strEach, "1.xml");
			Assert.Equal(new string[] { "1,やまだ　たろう" }, File.ReadAllLines(strEachFile, Encoding.GetEncoding(932)));

			// called up and saved again with nothing changed: only the fixed-file program writes
			File.Delete(strEachFile);
			File.Delete(Path.Combine(strFixed, "patients.csv"));
			PatientData pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pd.Load("1", true));
			Assert.False(pd.Save().Error);
			Assert.True(File.Exists(Path.Combine(strFixed, "patients.csv")));
			Assert.False(File.Exists(strEachFile));

			Assert.Equal(PatientFileLoadResult.OK, pd.Load("1", true));
			SetItem(pd.Karte.Profiles.GetProfile(Global.Now), "Phonetic", "やまだ　じろう");
			Assert.False(pd.Save().Error);
			Assert.Equal(new string[] { "1,やまだ　じろう" }, File.ReadAllLines(strEachFile, Encoding.GetEncoding(932)));
		}
	}
}
