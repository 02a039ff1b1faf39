using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// The settings, master, licence and patient-data dialogs. Each job runs its dialog
	/// as the menu does, with a timer acting for the user on each window that comes up: it fills
	/// the boxes and presses the buttons, message boxes included. The user folder is a temporary
	/// one, reached through the pointer file, which under Mono lives below XDG_DATA_HOME.
	/// </summary>
	[Collection("UserFolder")]
	public class DialogsTests : IDisposable
	{
		private readonly string _strRoot;
		private readonly string _strOldDataHome;

		public DialogsTests()
		{
			this._strRoot = Path.Combine(Path.GetTempPath(), "AllaRa.DialogsTests." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this._strRoot);
			this._strOldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(this._strRoot, "local"));
			PointerFolder.SetFolder(Path.Combine(this._strRoot, "user"));
			DataFolder.CreateFolder();
			Global.Load();
			Global.OfficeInfoSetting = null;
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", this._strOldDataHome);
			Global.Setting = null;
			Global.OfficeInfoSetting = null;
			Directory.Delete(this._strRoot, true);
		}

		#region The user, played by a timer
		/// <summary>
		/// What the user does in one window, the next one that comes to the top.
		/// </summary>
		private delegate void Act(Form frm);

		/// <summary>
		/// Runs show while a timer hands each window that comes to the top to the next act, in
		/// order; a window with no act left is cancelled. Returns the type names of the windows
		/// met.
		/// </summary>
		private static List<string> Drive(Action show, params Act[] acts)
		{
			List<string> listSeen = new List<string>();
			Form frmLast = null;
			int i = 0;
			Timer t = new Timer();
			t.Interval = 50;
			t.Tick += delegate
			{
				Form frm = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.IsHandleCreated);
				if (frm == null || frm == frmLast)
				{
					return;
				}
				frmLast = frm;
				listSeen.Add(frm.GetType().Name);
				if (i < acts.Length)
				{
					acts[i++](frm);
				}
				else
				{
					frm.DialogResult = DialogResult.Cancel;
				}
			};
			t.Start();
			try
			{
				show();
			}
			finally
			{
				t.Stop();
				t.Dispose();
			}
			return listSeen;
		}

		private static IEnumerable<Control> All(Control c)
		{
			foreach (Control child in c.Controls)
			{
				yield return child;
				foreach (Control grandchild in All(child))
				{
					yield return grandchild;
				}
			}
		}

		/// <summary>
		/// Presses the button whose caption starts with strText (OK, キャンセル, 取り込み...) or,
		/// in a message box, answers with the button of that result. The press waits until the
		/// timer's tick is over, since a timer does not tick again inside its own tick and the
		/// press may open the next window.
		/// </summary>
		private static Act Press(string strText)
		{
			return delegate (Form frm)
			{
				Button btn = All(frm).OfType<Button>().First(b => b.Text.StartsWith(strText) || b.DialogResult.ToString() == strText);
				frm.BeginInvoke((MethodInvoker)btn.PerformClick);
			};
		}

		private static T Field<T>(object obj, string strName)
		{
			return (T)obj.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
		}

		private static Act Type(string strField, string strText)
		{
			return delegate (Form frm) { Field<TextBox>(frm, strField).Text = strText; };
		}

		private static Act Then(params Act[] acts)
		{
			return delegate (Form frm)
			{
				foreach (Act act in acts)
				{
					act(frm);
				}
			};
		}

		private static object Call(object obj, string strMethod, params object[] args)
		{
			return obj.GetType().GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);
		}
		#endregion

		/// <summary>
		/// The clinic page's boxes of the office form.
		/// </summary>
		private static Act TypeOffice(string strName, string strAddress)
		{
			return delegate (Form frm)
			{
				EditOfficeInfo eoi = Field<EditOfficeInfo[]>(frm, "_rgeoi")[0];
				Field<TextBox>(eoi, "_tbName").Text = strName;
				Field<TextBox>(eoi, "_tbAddress").Text = strAddress;
			};
		}

		[Fact]
		public void OfficeInfoIsSavedAndReadBackWithItsPrefecture()
		{
			Drive(delegate { new OfficeInfoSettingForm().ShowDialog(); },
				Then(TypeOffice("山田歯科医院", "大分県大分市府内町1-1"), Press("OK")));

			Assert.True(File.Exists(FileName.OfficeInfo));
			Global.OfficeInfoSetting = null;
			Assert.Equal("山田歯科医院", Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Default).Name);
			Assert.Equal(44, Global.PrefecturesID);
		}

		[Fact]
		public void AnAddressWithoutItsPrefectureIsSavedOnlyWhenTheUserInsists()
		{
			// No: the form stays open on the clinic page and nothing is written.
			List<string> listSeen = Drive(delegate { new OfficeInfoSettingForm().ShowDialog(); },
				Then(TypeOffice("山田歯科医院", "大分市府内町1-1"), Press("OK")), Press("No"), Press("キャンセル"));
			Assert.Equal(new string[] { "OfficeInfoSettingForm", "MessageBoxForm", "OfficeInfoSettingForm" }, listSeen);
			Assert.False(File.Exists(FileName.OfficeInfo));

			// Yes: saved as typed, with no prefecture for the claims.
			Drive(delegate { new OfficeInfoSettingForm().ShowDialog(); },
				Then(TypeOffice("山田歯科医院", "大分市府内町1-1"), Press("OK")), Press("Yes"));
			Global.OfficeInfoSetting = null;
			Assert.Equal("大分市府内町1-1", Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Default).Address);
			Assert.Equal(0, Global.PrefecturesID);
		}

		private static List<string[]> Csv(params string[] lines)
		{
			return lines.Select(str => str.Split(',')).ToList();
		}

		private static Profile LoadProfile(string strCode)
		{
			PatientData pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pd.Load(strCode, false));
			Assert.Equal(PatientEditState.Edit, pd.EditState);
			Assert.True(pd.Karte.Imported);
			return pd.Karte.Profiles.GetProfile(Global.Now);
		}

		[Fact]
		public void CsvImportOfTwoRowsSavesTwoImportedPatients()
		{
			Global.Setting.Clinic.Step = 1;
			List<string[]> rows = Csv(
				"患者コード,氏名,ふりがな,性別,生年月日,保険者番号,負担率,給付率,保険区分,自宅住所,初診日,備考",
				"2001,山田 花子,やまだ はなこ,女,1980/04/01,06130012,30,70,社保,大分県大分市府内町1-1,2001/01/01,メモ",
				",鈴木 一郎,すずき いちろう,男性,1950/10/10,,,,自費,,,");

			List<string> listSeen = Drive(delegate { Assert.Equal(DialogResult.OK, new ImportForm(rows).ShowDialog()); },
				Press("取り込み"), Press("OK"));

			Assert.Equal(new string[] { "ImportForm", "MessageBoxForm" }, listSeen);
			Profile p = LoadProfile("2001");
			Assert.Equal("山田 花子", p.GetProfileItemString("Name"));
			Assert.Equal("女", p.GetProfileItemString("Gender"));
			Assert.Equal(new DateTime(1980, 4, 1), p.GetProfileItemDate("Birthday"));
			Assert.Equal("社保", p.GetProfileItemString("InsuranceType"));
			Assert.Equal("大分県大分市府内町1-1", p.GetProfileItemString("Address"));
			Assert.Equal("メモ", p.GetProfileItemString("Notes1"));
			Assert.Equal(30, p.BurdenData.BurdenRate);
			Assert.Equal(70, p.BurdenData.BenefitRate);
			// the line without a code gets the next free one; 性別 holds no 女, so 男; the rates
			// follow the insurance when the line gives none
			p = LoadProfile("2002");
			Assert.Equal("鈴木 一郎", p.GetProfileItemString("Name"));
			Assert.Equal("男", p.GetProfileItemString("Gender"));
			Assert.Equal(100, p.BurdenData.BurdenRate);
		}

		[Fact]
		public void CsvLinesWithoutNameOrWithABadOrTakenCodeAreNotImported()
		{
			List<string[]> rows = Csv("患者コード,氏名", "2001,山田 花子");
			Drive(delegate { new ImportForm(rows).ShowDialog(); }, Press("取り込み"), Press("OK"));
			string strFile = Path.Combine(DataFolder.PatientFolder, "2001.xml");
			DateTime dtWritten = File.GetLastWriteTimeUtc(strFile);

			rows = Csv("患者コード,氏名", "2001,別人 太郎", "3001,", "30/01,佐藤 次郎", "3002,  ");
			Drive(delegate { new ImportForm(rows).ShowDialog(); }, Press("取り込み"), Press("OK"));

			Assert.Equal(new string[] { "2001.xml" }, Directory.GetFiles(DataFolder.PatientFolder, "*.xml").Select(Path.GetFileName).ToArray());
			Assert.Equal(dtWritten, File.GetLastWriteTimeUtc(strFile));
			Assert.Equal("山田 花子", LoadProfile("2001").GetProfileItemString("Name"));
		}

		[Fact]
		public void AdminPasswordIsRefusedWhenWrongAndChangedWhenRight()
		{
			Global.Setting.Password = "secret";
			FrameForm ff = new FrameForm();

			// a wrong password: an error, and no new password is asked for
			List<string> listSeen = Drive(delegate { Call(ff, "_tsmiChangeAdminPassword_Click", null, EventArgs.Empty); },
				Then(Type("_tb", "guess"), Press("OK")), Press("OK"));
			Assert.Equal(new string[] { "AdminForm", "MessageBoxForm" }, listSeen);
			Assert.Equal("secret", Global.Setting.Password);

			// the right one: the new password, typed twice alike, is saved; a confirmation that
			// differs keeps the dialog open
			listSeen = Drive(delegate { Call(ff, "_tsmiChangeAdminPassword_Click", null, EventArgs.Empty); },
				Then(Type("_tb", "secret"), Press("OK")),
				Then(Type("_tbNew", "new"), Type("_tbConfirm", "nwe"), Press("OK")), Press("OK"),
				Then(Type("_tbConfirm", "new"), Press("OK")));
			Assert.Equal(new string[] { "AdminForm", "PasswordForm", "MessageBoxForm", "PasswordForm" }, listSeen);
			Global.Load();
			Assert.Equal("new", Global.Setting.Password);
		}

		[Fact]
		public void AliasIsSavedAndClearedWhenBothTextsAreEmpty()
		{
			// the aliases are read once a session; this test reads them from its own folder
			typeof(TreatmentAlias).GetField("_rga", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			TreatmentItem ti = new TreatmentItem();
			ti.CodeNumber = 309000110;
			ti.BaseName = "特定保険医療材料";

			Drive(delegate { new EditAliasForm(ti).ShowDialog(); },
				Then(Type("_tbText", "CAD/CAM冠用材料"), Type("_tbExtraText", " ブロック Ａ "), Press("OK")));

			typeof(TreatmentAlias).GetField("_rga", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			Alias alias = TreatmentAlias.GetAlias(309000110);
			Assert.Equal("CAD/CAM冠用材料", alias.Text);
			Assert.Equal("ブロック Ａ", alias.ExtraText);

			// the dialog opens with the alias, and emptying both boxes removes it and its file
			string strShown = null;
			Drive(delegate { new EditAliasForm(ti).ShowDialog(); },
				Then(delegate (Form frm) { strShown = Field<TextBox>(frm, "_tbText").Text; },
					Type("_tbText", ""), Type("_tbExtraText", ""), Press("OK")));
			Assert.Equal("CAD/CAM冠用材料", strShown);
			Assert.Null(TreatmentAlias.GetAlias(309000110));
			Assert.False(File.Exists(FileName.Alias));
		}

		[Fact]
		public void FirstRunWizardIsOfferedOnlyWithoutOfficeInfo()
		{
			FrameForm ff = new FrameForm();

			// the first start without the office info file offers the wizard
			List<string> listSeen = Drive(delegate { Call(ff, "ShowWelcomeWizard", true); }, Press("キャンセル"));
			Assert.Equal(new string[] { "LauncherForm" }, listSeen);

			// once the clinic is set up through it, later starts do not
			listSeen = Drive(delegate { Call(ff, "ShowWelcomeWizard", true); },
				Press("医療機関設定"), Then(TypeOffice("山田歯科医院", "大分県大分市府内町1-1"), Press("OK")), Press("完了"), Press("OK"));
			Assert.Equal(new string[] { "LauncherForm", "OfficeInfoSettingForm", "LauncherForm", "MessageBoxForm" }, listSeen);
			Assert.True(File.Exists(FileName.OfficeInfo));
			listSeen = Drive(delegate { Call(ff, "ShowWelcomeWizard", true); });
			Assert.Empty(listSeen);

			// the menu offers it all the same
			listSeen = Drive(delegate { Call(ff, "ShowWelcomeWizard", false); }, Press("キャンセル"));
			Assert.Equal(new string[] { "LauncherForm" }, listSeen);
		}
	}
}
