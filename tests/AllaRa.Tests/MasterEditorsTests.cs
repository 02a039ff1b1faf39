using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// The masters and settings of the ツール menu and the hidden 開発 menu, each edited
	/// through its dialog's own handlers and saved as the main window's handler saves it, then read
	/// back from the file. The user folder is a temporary one reached through the pointer file, and
	/// each test starts from masters freshly loaded from it, as the program does at its start; the
	/// session's masters are put back afterwards.
	/// </summary>
	[Collection("UserFolder")]
	public class MasterEditorsTests : IDisposable
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		private static readonly FieldInfo s_fiMaster = typeof(MasterBase).GetField("_master", BindingFlags.NonPublic | BindingFlags.Static);
		private static readonly FieldInfo s_fiActivities = typeof(MasterBase).GetField("_abs", BindingFlags.NonPublic | BindingFlags.Static);
		private readonly string _strRoot;
		private readonly string _strOldDataHome;
		private readonly object _oldMaster;
		private readonly object _oldActivities;
		/// <summary>The texts of the message boxes answered.</summary>
		private readonly List<string> _messages = new List<string>();

		public MasterEditorsTests()
		{
			this._strRoot = Path.Combine(Path.GetTempPath(), "AllaRa.MasterEditorsTests." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this._strRoot);
			this._strOldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(this._strRoot, "local"));
			PointerFolder.SetFolder(Path.Combine(this._strRoot, "user"));
			DataFolder.CreateFolder();
			Global.Setting = null;
			Global.Load();
			if (MasterBase.Master == null)
				MasterBase.Load();
			ResetCaches();

			// a fresh start of the masters in this user folder
			this._oldMaster = s_fiMaster.GetValue(null);
			this._oldActivities = s_fiActivities.GetValue(null);
			List<Activity> activities = new List<Activity>();
			foreach (RevisionHistory rh in Global.RevisionHistory)
			{
				Activity activity = new Activity(rh);
				activity.Load(MasterFolder.GetActivityPathName(rh.Generation), null);
				activities.Add(activity);
			}
			s_fiActivities.SetValue(null, activities);
			Master master = new Master();
			Assert.True(master.Load());
			s_fiMaster.SetValue(null, master);
		}

		public void Dispose()
		{
			s_fiMaster.SetValue(null, this._oldMaster);
			s_fiActivities.SetValue(null, this._oldActivities);
			ResetCaches();
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", this._strOldDataHome);
			Global.Setting = null;
			Directory.Delete(this._strRoot, true);
		}

		/// <summary>
		/// The alias list and the check table are read once a session; every test has a folder of
		/// its own.
		/// </summary>
		private static void ResetCaches()
		{
			typeof(TreatmentAlias).GetField("_rga", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			typeof(Check).GetField("_list", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		private static T Field<T>(object o, string strName)
		{
			return (T)o.GetType().GetField(strName, Private).GetValue(o);
		}

		private static void Invoke(object o, string strMethod, params object[] args)
		{
			MethodInfo mi = o.GetType().GetMethod(strMethod, Private);
			mi.Invoke(o, args.Length > 0 ? args : new object[] { null, EventArgs.Empty });
		}

		/// <summary>
		/// Runs job while a timer hands each dialog that shows up to answer; message boxes are
		/// read and closed with their first button.
		/// </summary>
		private void Answering(Action<Form> answer, Action job)
		{
			using (Timer t = new Timer())
			{
				t.Interval = 100;
				t.Tick += (s, e) =>
				{
					// the topmost dialog only, answered after the tick, so that a dialog it opens
					// in turn runs its own loop
					Form frm = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Enabled);
					if (frm == null)
						return;
					if (frm.GetType().Name == "MessageBoxForm")
					{
						FieldInfo fi = frm.GetType().GetField("msgbox_text", Private);
						this._messages.Add(fi != null ? (string)fi.GetValue(frm) : frm.Text);
						frm.BeginInvoke((MethodInvoker)(() => frm.Controls.OfType<Button>().First().PerformClick()));
					}
					else
					{
						frm.BeginInvoke((MethodInvoker)(() => answer(frm)));
					}
				};
				t.Start();
				job();
			}
		}

		/// <summary>
		/// 薬剤マスター: an entry added from the government list is in the clinic list when the
		/// dialog closes, and ShowMedicineMasterForm's SaveMedicine writes it to medicine.bin.
		/// </summary>
		[Fact]
		public void MedicineAddedInTheDialogIsSavedToTheClinicList()
		{
			string strText;
			using (MedicineMasterForm mmf = new MedicineMasterForm())
			{
				ListView lvGovernment = Field<ListView>(mmf, "_lvUnifiedMaster");
				// a selection needs the list's window, as on the screen
				Assert.NotEqual(IntPtr.Zero, lvGovernment.Handle);
				Assert.NotEmpty(lvGovernment.Items);
				lvGovernment.Items[0].Selected = true;
				strText = ((UnifiedMedicineRecord)lvGovernment.Items[0].Tag).Text;
				Invoke(mmf, "_btnAdd_Click");
				Invoke(mmf, "OnClosed", EventArgs.Empty);
			}
			MasterBase.Master.MedicineMaster.SaveMedicine();

			MedicineMaster mm = new MedicineMaster();
			Assert.True(mm.Load());
			Assert.Contains(strText, mm.GetMedicineRow(new DateTime(), true).Cast<MedicineRecord>().Select(mr => mr.Text));
		}

		/// <summary>
		/// 処置マスター > 名称拡張: EditAliasForm writes the alias file, the treatment list shows the
		/// alias, and clearing both names removes it again.
		/// </summary>
		[Fact]
		public void TreatmentAliasIsSavedAndShownAndCleared()
		{
			TreatmentItem ti = (TreatmentItem)MasterBase.Master.Treatment.GetList()[0];
			using (EditAliasForm eaf = new EditAliasForm(ti))
			{
				Field<TextBox>(eaf, "_tbText").Text = "初診（別名）";
				Field<TextBox>(eaf, "_tbExtraText").Text = " AB-12 ";
				Invoke(eaf, "_btnOK_Click");
			}
			ResetCaches();
			using (UserTreatmentItemForm utif = new UserTreatmentItemForm())
			{
				ListViewItem lvi = Field<ListView>(utif, "_lv").Items.Cast<ListViewItem>().First(i => i.Tag == ti);
				Assert.Equal("初診（別名）", lvi.SubItems[3].Text);
				Assert.Equal("AB-12", lvi.SubItems[4].Text);
			}

			using (EditAliasForm eaf = new EditAliasForm(ti))
			{
				Field<TextBox>(eaf, "_tbText").Text = "";
				Field<TextBox>(eaf, "_tbExtraText").Text = "";
				Invoke(eaf, "_btnOK_Click");
			}
			Assert.False(File.Exists(FileName.Alias));
			Assert.Null(TreatmentAlias.GetAlias(ti.CodeNumber));
		}

		/// <summary>
		/// 傷病名マスター: a disease added with no name is refused, then with its names it takes the
		/// first user code, stays through a change of the list's filter and back, and OK writes
		/// userdefined\disease.xml.
		/// </summary>
		[Fact]
		public void UserDiseaseAddedInTheDialogIsSaved()
		{
			using (DiseaseItemForm dif = new DiseaseItemForm(MasterBase.Master.Disease, MasterBase.Master.UserDefinedDisease, true))
			{
				Answering(delegate(Form frm)
				{
					if (frm is EditUserDefinedDiseaseItemForm)
					{
						// first OK with no name, then with the names
						if (this._messages.Count > 0)
						{
							Field<TextBox>(frm, "_tbBaseName").Text = "知覚過敏";
							Field<TextBox>(frm, "_tbRezeptName").Text = "象牙質知覚過敏症";
							Field<TextBox>(frm, "_tbKarteName").Text = "Hys";
						}
						Field<Button>(frm, "_btnOK").PerformClick();
					}
				}, () => Invoke(dif, "_btnAdd_Click"));
				Field<RadioButton>(dif, "_rbEnable").Checked = true;
				Field<RadioButton>(dif, "_rbAll").Checked = true;
				Invoke(dif, "_btnOK_Click");
			}
			Assert.Equal(new string[] { "名称を入力して下さい。" }, this._messages);

			DiseaseMaster dm = new DiseaseMaster();
			Assert.True(dm.Load(UserDefinedFolder.DiseaseMasterPathName));
			DiseaseItem di = (DiseaseItem)dm.GetList().Cast<DiseaseItem>().Single();
			Assert.Equal(2001, di.CodeNumber);
			Assert.Equal(new string[] { "知覚過敏", "象牙質知覚過敏症", "Hys" }, new string[] { di.BaseName, di.RezeptName, di.KarteName });
		}

		/// <summary>
		/// コメントマスター > マスター: a comment added under a group is saved to
		/// userdefined\comment.xml by SaveCommentMaster and read back at the next start.
		/// </summary>
		[Fact]
		public void CommentAddedInTheTreeIsSaved()
		{
			using (CommentMasterForm cmf = new CommentMasterForm(false))
			{
				TreeView tv = Field<TreeView>(cmf, "_tv");
				tv.SelectedNode = tv.Nodes[0];
				Invoke(cmf, "_miNewComment_Click");
				TreeNode tn = tv.Nodes[0].Nodes.Cast<TreeNode>().Last();
				tn.Text = "義歯調整を行った";
				Invoke(cmf, "_btnOK_Click");
			}
			MasterBase.Master.SaveCommentMaster();

			Master master = new Master();
			Assert.True(master.Load());
			CommentItem group = (CommentItem)master.Comment.Comments.Child[0];
			CommentItem ci = (CommentItem)group.Child[group.Child.Count - 1];
			Assert.Equal("義歯調整を行った", ci.Text);
			Assert.Equal(CommentType.Text, ci.Type);
			Assert.True(ci.ID > 10000);
		}

		/// <summary>
		/// アクティビティー表示設定: an activity moved down and hidden is written to orderlist.xml and
		/// every activity master takes the order; the activity after it moves up. An activity moved to the
		/// end of the longer list, and one moved with its settings, keep their place and settings.
		/// </summary>
		[Fact]
		public void ActivityMovedAndHiddenKeepsItsOrder()
		{
			string strFirst, strSecond;
			using (ActivityDisplayOrderForm adof = new ActivityDisplayOrderForm())
			{
				Invoke(adof, "OnLoad", EventArgs.Empty);
				ListBox lb = Field<ListBox>(adof, "_lb");
				strFirst = ((ActivityPack)lb.Items[0]).ActivityName;
				strSecond = ((ActivityPack)lb.Items[1]).ActivityName;
				lb.SelectedIndex = 0;
				Invoke(adof, "_btnDown_Click");
				Invoke(adof, "_btnVisible_Click");
				Invoke(adof, "_btnOK_Click");
			}

			ActivityDisplayOrder ado = Activity.LoadOrderList().GetActivityDisplayOrder(strFirst);
			Assert.False(ado.Visible);
			List<ActivityPack> packs = MasterBase.CurrentActivityMaster.GetActivityList(false).Cast<ActivityPack>().Where(ap => !ap.FixedOrder).ToList();
			Assert.Equal(new string[] { strSecond, strFirst }, packs.Take(2).Select(ap => ap.ActivityName));
			Assert.False(packs[1].Visible);

			string strLast;
			using (ActivityDisplayOrderForm adof = new ActivityDisplayOrderForm())
			{
				Invoke(adof, "OnLoad", EventArgs.Empty);
				ListBox lb = Field<ListBox>(adof, "_lb");
				lb.SelectedIndex = lb.Items.Cast<ActivityPack>().ToList().FindIndex(ap => ap.ActivityName == "在宅急性対応加算");
				Invoke(adof, "_btnDown_Click");
				lb.SelectedIndex = lb.Items.Count - 2;
				strLast = ((ActivityPack)lb.SelectedItem).ActivityName;
				Invoke(adof, "_btnDown_Click");
				Invoke(adof, "_btnOK_Click");
			}
			Assert.Equal(strLast, MasterBase.CurrentActivityMaster.GetActivityList(false).Cast<ActivityPack>().Last().ActivityName);
			Assert.True(MasterBase.CurrentActivityMaster.GetActivityPack("在宅急性対応加算").IgnoreActivityName);
		}

		/// <summary>
		/// 笑気設定: the dialog opens although the government medicine master holds none of the gas
		/// products it lists (they are left out), and closing it saves the gas table (is.xml) and the
		/// on/off switch in the settings.
		/// </summary>
		[Fact]
		public void LaughingGasSettingsOpenWithoutTheProductsAndAreSaved()
		{
			using (LaughingGasForm lgf = new LaughingGasForm(Global.Now))
			{
				Invoke(lgf, "OnLoad", EventArgs.Empty);
				ComboBox cbMaker = Field<ComboBox>(lgf, "_cbMaker");
				Assert.DoesNotContain(null, cbMaker.Items.Cast<object>());
				Field<CheckBox>(lgf, "_cbAllowGas").Checked = true;
				Field<TextBox>(lgf, "_tbDuration").Text = "45";
				Invoke(lgf, "OnClosed", EventArgs.Empty);
			}

			Master master = new Master();
			Assert.True(master.Load());
			Assert.Equal(45f, master.LaughingGas.Duration);
			Global.Setting = null;
			Global.Load();
			Assert.True(Global.Setting.Clinic.AllowGas);
		}

		/// <summary>
		/// 色設定, アクティビティー設定 and オプション: OK saves what was changed and keeps every
		/// setting the dialog was opened with; a patient-code seed that is not a number is refused
		/// when the dialog closes, and nothing is saved until it is corrected.
		/// </summary>
		[Fact]
		public void SettingsDialogsSaveTheChangeAndKeepTheRest()
		{
			Global.Setting.GlobalColorIndex3 = 2;
			Global.Setting.Clinic.UseDigitalXRay = true;
			Global.Setting.Clinic.ResetPMTCDate = true;
			Global.Setting.IgnoreActivity = true;
			Global.Setting.Clinic.Seed = 5001;
			Global.Setting.Clinic.R3 = true;
			Global.Save();
			string strUserFolder = DataFolder.UserFolder;

			using (ColorShemeSettingForm csf = new ColorShemeSettingForm())
			{
				Invoke(csf, "OnLoad", EventArgs.Empty);
				Field<ComboBox>(csf, "_com2").SelectedIndex = 1;
				Invoke(csf, "_btnOK_Click");
			}
			using (ActivitySettingForm asf = new ActivitySettingForm())
			{
				Field<CheckBox>(asf, "_cbEngine").Checked = !Global.Setting.Clinic.Engine;
				Invoke(asf, "_btnOK_Click");
			}
			bool bEngine = Global.Setting.Clinic.Engine;
			using (OptionForm of = new OptionForm(true))
			{
				Field<TextBox>(of, "_tbSeed").Text = "";
				Field<TextBox>(of, "_tbStep").Text = "10";
				Field<CheckBox>(of, "_cbOrthodontic").Checked = true;
				Invoke(of, "_btnOK_Click");
				of.DialogResult = DialogResult.OK;
				CancelEventArgs cea = new CancelEventArgs();
				Answering(frm => { }, () => Invoke(of, "OnClosing", cea));
				Assert.True(cea.Cancel);
				Assert.False(Global.Setting.Orthodontic);
				Field<TextBox>(of, "_tbSeed").Text = "5001";
				Invoke(of, "_btnOK_Click");
			}
			Assert.Equal(new string[] { "患者コードの初期値、ステップは数値のみ登録可能です。" }, this._messages);

			Global.Setting = null;
			Global.Load();
			Assert.Equal(new int[] { 1, 2 }, new int[] { Global.Setting.GlobalColorIndex2, Global.Setting.GlobalColorIndex3 });
			Assert.Equal(bEngine, Global.Setting.Clinic.Engine);
			Assert.True(Global.Setting.Clinic.UseDigitalXRay && Global.Setting.Clinic.ResetPMTCDate && Global.Setting.IgnoreActivity && Global.Setting.Clinic.R3);
			Assert.Equal(new int[] { 5001, 10 }, new int[] { Global.Setting.Clinic.Seed, Global.Setting.Clinic.Step });
			Assert.True(Global.Setting.Orthodontic);
			Assert.Equal(strUserFolder, DataFolder.UserFolder);
		}

		/// <summary>
		/// チェックテーブル設定: the blank row the dialog adds is dropped, the rest is saved to
		/// checktable.xml and read back.
		/// </summary>
		[Fact]
		public void CheckTableDropsBlankRowsAndIsSaved()
		{
			MultipleCheckItem mci = new MultipleCheckItem();
			mci.TreatmentList.Add(75);
			mci.MultipleCheckType = MultipleCheckType.Month;
			mci.Value = 2;
			using (EditCheckItemForm ecif = new EditCheckItemForm(new List<CheckItem> { mci }))
			{
				Invoke(ecif, "_btnAddMultiple_Click");
				Invoke(ecif, "_btnAddDisease_Click");
				Invoke(ecif, "_btnOK_Click");
				Check.Save(ecif.GetList());
			}
			ResetCaches();

			MultipleCheckItem saved = (MultipleCheckItem)Check.GetList().Single();
			Assert.Equal(new int[] { 75 }, saved.TreatmentList.Cast<int>());
			Assert.Equal(MultipleCheckType.Month, saved.MultipleCheckType);
			Assert.Equal(2, saved.Value);
		}

		/// <summary>
		/// 開発 > アクティビティーリストの作成: one Shift_JIS line per cure set of each activity under
		/// its disease group, the group and name only on an activity's first line.
		/// </summary>
		[Fact]
		public void ActivityListIsWrittenForEachCureSet()
		{
			string strFile = Path.Combine(this._strRoot, "ac.csv");
			using (FrameForm ff = new FrameForm())
			{
				Invoke(ff, "GenerateActivityList", strFile);
			}

			string[] lines = File.ReadAllLines(strFile, Encoding.GetEncoding(932));
			Assert.Equal("傷病名グループ,アクティビティー名,算定処置セット,連鎖アクティビティー名", lines[0]);
			ActivityPack ap = MasterBase.GetActivityMaster(Global.Now).GetActivityList(false).Cast<ActivityPack>().First(p => p.CureDescription.Count > 1 && p.DiseaseGroupName != "" && p.ChainActivity.Count == 0);
			int i = Array.FindIndex(lines, l => l.StartsWith("\"" + ap.DiseaseGroupName.Replace(';', ',') + "\",\"" + ap.ActivityName + "\","));
			Assert.True(i > 0);
			Assert.Equal("\"\",\"\",\"" + ((ActivityCureDescriptionItem)ap.CureDescription[1]).Name + "\",\"\"", lines[i + 1]);
		}
	}
}
