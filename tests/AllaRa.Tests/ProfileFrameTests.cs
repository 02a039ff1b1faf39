using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// The 1号カルテ from the main window: the 保険者番号 typed and left as the user leaves it, for
	/// ProfileFrame's handlers to read; a second insurance period added with 保険証の追加, each
	/// period saved with its own insurer; プロファイルのコピー onto a code that is taken.
	/// </summary>
	[Collection("UserFolder")]
	public class ProfileFrameTests : MainWindowJobs
	{
		/// <summary>The frame of a tab of the 1号カルテ: 0 is 現在, 1 the period before it.</summary>
		private ProfileFrame Tab(int i)
		{
			TabControl tc = Field<TabControl>(Field<ProfilePane>(this.Frame, "_pp"), "_tc");
			return (ProfileFrame)tc.TabPages[i].Controls[0];
		}

		/// <summary>
		/// Types the number into the 保険者番号 cells, then moves on to the 記号 box as Tab does.
		/// </summary>
		private void TypeInsurer(ProfileFrame pf, string strNumber)
		{
			DigitInput di = (DigitInput)Field<ProfileControl>(pf, "_pcInsuranceNumber").GetControl();
			this.Frame.ActiveControl = di;
			di.Number = strNumber;
			typeof(DigitInput).GetField("_bModified", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(di, true);
			this.Frame.ActiveControl = Field<SymbolInput>(pf, "_siSymbol").GetControl();
		}

		private static string Item(ProfileFrame pf, string strName)
		{
			return Field<Profile>(pf, "_pr").GetProfileItemString(strName);
		}

		[Fact]
		public void InsurerTypedOnceGivesItsInsuranceTypeAndBurden()
		{
			MakePatient("1001", "保険 一郎", "", "", "", k => { });
			Open("1001");
			Invoke(this.Frame, "ChangeKarteView", 1);
			ProfileFrame pf = Tab(0);

			TypeInsurer(pf, "01130012");

			Assert.Equal("01130012", Item(pf, "InsuranceNumber"));
			Assert.Equal("社保", Item(pf, "InsuranceType"));
			Assert.Equal("本人", Item(pf, "FamilyType"));
			Assert.Equal(30, Field<Profile>(pf, "_pr").BurdenData.BurdenRate);
			Assert.Equal(30, ((ComboBox)Field<ProfileControl>(pf, "_pcBurdenRate").GetControl()).SelectedItem);
		}

		/// <summary>
		/// An insurer of the shipped symbol list with two addresses: OK in the address chooser
		/// with no row selected fills in no address.
		/// </summary>
		[Fact]
		public void InsurerAddressLeftUnchosenFillsNothingIn()
		{
			// the list the start loads in the background
			typeof(ConvenienceDictionary).GetMethod("LoadSymbolDictionaryCore", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			MakePatient("1005", "住所 一郎", "", "", "", k => { });
			Open("1005");
			Invoke(this.Frame, "ChangeKarteView", 1);
			ProfileFrame pf = Tab(0);

			Dialogs(() => TypeInsurer(pf, "06139999"),
				f => Press(f, "OK"),
				f =>
				{
					Assert.IsType<AddressForm>(f);
					Field<ListView>(f, "_lv").SelectedItems.Clear();
					Press(f, "OK");
				});

			Assert.Equal("06139999", Item(pf, "InsuranceNumber"));
			Assert.Equal("", Item(pf, "InsurerAddress"));
		}

		/// <summary>
		/// 保険証の追加 with the insurance copied: the new period keeps the 認定証 and the notes'
		/// lines as they were, and each period its own insurer after the save.
		/// </summary>
		[Fact]
		public void EachInsurancePeriodKeepsItsOwnInsurerAfterSave()
		{
			MakePatient("1002", "保険 二郎", "社保", "01130012", "", k =>
			{
				Profile p = k.Profiles[0];
				p.GetProfileItem("Notes1").Value = "一行目\r\n二行目";
				p.BurdenData.LimitPayment = 44400;
				p.BurdenData.LimitTimes = 3;
				p.Certificate = Certificates.Normal;
			});
			Open("1002");
			Invoke(this.Frame, "ChangeKarteView", 1);
			DateTime dtStart = new DateTime(Today.Year, Today.Month, 1);
			Dialogs(() => Click("_tsmiAddInsuranceCertificate_Click"),
				f =>
				{
					Field<EraInput>(f, "_ei").Date = dtStart;
					Field<CheckBox>(f, "_cb").Checked = true;
					Press(f, "OK");
				});
			Assert.Equal("01130012", Item(Tab(0), "InsuranceNumber"));
			Assert.Equal("一行目\r\n二行目", Item(Tab(0), "Notes1"));
			Assert.Equal(Certificates.Normal, Field<Profile>(Tab(0), "_pr").Certificate);

			TypeInsurer(Tab(0), "138107");
			Assert.Equal("国保", Item(Tab(0), "InsuranceType"));
			Click("_tsmiSave_Click");

			PatientData pd = new PatientData();
			Assert.Equal(PatientFileLoadResult.OK, pd.Load("1002", true));
			Profile[] periods = pd.Karte.Profiles.Cast<Profile>().ToArray();
			Assert.Equal(2, periods.Length);
			Assert.Equal(new[] { "138107", "国保" }, new[] { periods[0].GetProfileItemString("InsuranceNumber"), periods[0].GetProfileItemString("InsuranceType") });
			Assert.Equal(new[] { "01130012", "社保" }, new[] { periods[1].GetProfileItemString("InsuranceNumber"), periods[1].GetProfileItemString("InsuranceType") });
			Assert.Equal(dtStart.AddDays(-1), periods[1].ValidDate.Date);
			pd.Abort();
		}

		[Fact]
		public void ProfileCopyOntoATakenCodeIsRefusedAndLeavesThatPatientFree()
		{
			MakePatient("1003", "複写 一郎", "社保", "01130012", "", k => { });
			MakePatient("1004", "複写 花子", "社保", "01130012", "", k => { });
			Open("1003");
			Dialogs(() => Click("_tsmiCopy_Click"),
				f =>
				{
					Field<TextBox>(f, "_tb").Text = "1004";
					Press(f, "OK");
				},
				f => Press(f, "OK"));
			Assert.Equal(PatientEditState.Empty, Field<PatientData>(this.Frame, "_pd").EditState);

			// called up with no question of another machine editing it
			Dialogs(() => Open("1004"));
		}
	}
}
