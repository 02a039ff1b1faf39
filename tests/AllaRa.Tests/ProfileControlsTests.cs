using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	/// <summary>
	/// The profile controls (1号カルテ) and the panes of the 2号カルテ, joined as ProfileFrame and
	/// InfoPane join them.
	/// </summary>
	public class ProfileControlsTests
	{
		/// <summary>
		/// A shown form holds the control, as the program shows ProfileFrame: under Mono a binding
		/// is live only once its control has a window.
		/// </summary>
		private static Form Host(Control c)
		{
			Form f = new Form();
			f.Controls.Add(c);
			f.Show();
			return f;
		}

		/// <summary>
		/// A new chart, as PatientData makes for a patient without a file (in a folder of its own).
		/// </summary>
		private static PatientData NewPatient()
		{
			string strFolder = Path.Combine(Path.GetTempPath(), "AllaRaTests." + Guid.NewGuid().ToString("N"));
			PatientData pd = new PatientData();
			pd.LoadFromFile(Path.Combine(strFolder, "1.xml"), false);
			return pd;
		}

		[Fact]
		public void TypedTextIsWrittenToTheProfileItemOnEndEdit()
		{
			ProfileControl pc = new ProfileControl();
			using (Form f = Host(pc))
			{
				// As ProfileFrame.AttachTextBox and SetPatientData do.
				TextBox text = new TextBox();
				text.BorderStyle = BorderStyle.None;
				pc.AddControl(text);
				ProfileItem pi = new ProfileItem("Phonetic", "やまだ");
				pc.BindProfileItem(pi, "Text");
				Assert.Equal("やまだ", pc.GetText());

				text.Text = "やまだ たろう";
				pc.EndEdit();
				Assert.Equal("やまだ たろう", pi.Value);

				// SetText writes at once; a null item removes the binding and the shown text.
				pc.SetText("さとう");
				Assert.Equal("さとう", pi.Value);
				pc.BindProfileItem(null, "Text");
				Assert.Equal("", pc.GetText());
				pc.SetText("すずき");
				Assert.Equal("さとう", pi.Value);
			}
		}

		[Fact]
		public void InsertTextGoesInAtTheCaretOrAtTheEnd()
		{
			ProfileControl pc = new ProfileControl();
			using (Form f = Host(pc))
			{
				TextBox text = new TextBox();
				text.Multiline = true;
				pc.AddControl(text);
				ProfileItem pi = new ProfileItem("Notes1", "abc");
				pc.BindProfileItem(pi, "Text");

				// Never entered: the master's text is appended.
				pc.InsertText("X");
				Assert.Equal("abcX", pi.Value);

				text.SelectionStart = 1;
				text.SelectionLength = 0;
				pc.InsertText("Y");
				Assert.Equal("aYbcX", pi.Value);
			}
		}

		[Fact]
		public void TitleButtonRaisesClickedWithTheProfileControlOnlyWhenAllowed()
		{
			ProfileControl pcButton = new ProfileControl();
			ProfileControl pcLabel = new ProfileControl();
			// The designer's order: AllowClick first, the size and title after it.
			pcButton.AllowClick = true;
			pcButton.LabelWidth = 100;
			pcButton.Title = "備考...";
			pcLabel.AllowClick = false;
			pcLabel.Title = "氏名";
			object oSender = null;
			pcButton.Clicked += (s, e) => oSender = s;

			Panel pa = new Panel();
			pa.Controls.Add(pcButton);
			pa.Controls.Add(pcLabel);
			using (Form f = Host(pa))
			{
				Button btn = Assert.IsType<Button>(Assert.Single(pcButton.Button.Controls));
				Assert.Equal("備考...", btn.Text);
				Assert.Empty(pcLabel.Button.Controls);

				// A title set later reaches the button.
				pcButton.Title = "住所...";
				btn = Assert.IsType<Button>(Assert.Single(pcButton.Button.Controls));
				Assert.Equal("住所...", btn.Text);

				btn.PerformClick();
				Assert.Same(pcButton, oSender);
			}
		}

		[Fact]
		public void PartitionInputChoiceLandsInItsItem()
		{
			PartitionInput pi = new PartitionInput();
			using (Form f = Host(pi))
			{
				// As ProfileFrame's constructor, ResetInsuranceCombo and SetPatientData do.
				pi.CreateComboBox(4);
				pi.AddList(0, 0, new string[] { "単独", "併用" }, "");
				pi.AddList(1, 0, new string[] { "本人", "家族" }, "");
				pi.AddList(2, 0, new string[] { "一般", "前期高齢者" }, "");
				pi.AddList(3, 0, new string[] { "社保", "国保", "後期高齢者", "退職者", "公費", "自費" }, "");
				ProfileItem piFamily = new ProfileItem("FamilyType", "家族");
				ProfileItem piInsurance = new ProfileItem("InsuranceType", "国保");
				pi.BindProfileItem(1, piFamily, "SelectedItem");
				pi.BindProfileItem(3, piInsurance, "SelectedItem");
				Assert.Equal("家族", pi.GetComboBox(1).SelectedItem);
				Assert.Equal("国保", pi.GetComboBox(3).SelectedItem);

				int cChanged = 0;
				pi.SelectedIndexChanged += (s, e) => cChanged++;
				pi.GetComboBox(3).SelectedIndex = 2;
				pi.GetComboBox(1).SelectedIndex = 0;
				Assert.Equal(2, cChanged);

				// Unbound combos (0 and 2) are passed over.
				pi.EndEdit();
				Assert.Equal("後期高齢者", piInsurance.Value);
				Assert.Equal("本人", piFamily.Value);
			}
		}

		[Fact]
		public void DateLabelWritesTheChosenDateToItsItem()
		{
			ProfileControl pc = new ProfileControl();
			using (Form f = Host(pc))
			{
				// As ProfileFrame's 保険証確認: a label, filled from a dialog through Date.
				DateLabel dl = new DateLabel();
				pc.AddControl(dl);
				ProfileItem pi = new ProfileItem("InsuranceCardConfirm", new DateTime());
				pc.BindProfileItem(pi, "Date");
				Assert.Equal("", dl.Text);

				DateTime dt = new DateTime(2024, 5, 10);
				((DateLabel)pc.GetControl()).Date = dt;
				Assert.Equal(dt, pi.Value);
				Assert.NotEqual("", dl.Text);

				// The history dialog empties the list: the unset date blanks the label.
				dl.Date = new DateTime();
				Assert.Equal(new DateTime(), pi.Value);
				Assert.Equal("", dl.Text);
			}
		}

		/// <summary>
		/// The text a pane shows in its InfoControl of the given title.
		/// </summary>
		private static string Shown(Control pane, string strTitle)
		{
			foreach (Control c in pane.Controls)
			{
				InfoControl ic = c as InfoControl;
				if (ic != null && ic.Title == strTitle)
					return ic.Text;
			}
			throw new InvalidOperationException(strTitle);
		}

		[Fact]
		public void NotesPaneShowsThePatientsNotes()
		{
			PatientData pd = NewPatient();
			pd.Karte.Profiles.GetProfileItem("Notes1", new DateTime()).Value = "ペニシリンアレルギー\r\n要注意";
			NotesPane np = new NotesPane();

			np.SetPatientData(pd);
			Assert.Equal("ペニシリンアレルギー 要注意", Shown(np, "備考"));

			// A later edit shows on the next refresh (InfoPane's timer).
			pd.Karte.Profiles.GetProfileItem("Notes1", new DateTime()).Value = "なし";
			np.UpdateView();
			Assert.Equal("なし", Shown(np, "備考"));

			// No patient: nothing of the last one is left.
			np.SetPatientData(null);
			Assert.Equal("", Shown(np, "備考"));
		}

		[Fact]
		public void HouseCallPaneShowsTheVisit()
		{
			PatientData pd = NewPatient();
			ProfileCollection prs = pd.Karte.Profiles;
			prs.GetProfileItem("HouseCall", new DateTime()).Value = HouseCallType.AgedHouse;
			prs.GetProfileItem("HouseCallDistination", new DateTime()).Value = "さくら苑";
			prs.GetProfileItem("HouseCallReason", new DateTime()).Value = "通院困難";
			HouseCallPane hcp = new HouseCallPane();

			hcp.SetPatientData(pd);
			Assert.Equal("老健施設(08)", Shown(hcp, "往診"));
			Assert.Equal("さくら苑", Shown(hcp, "訪問先"));
			Assert.Equal("通院困難", Shown(hcp, "訪問理由"));

			// OperationCenter clears destination and reason with 訪問診療は行わない.
			prs.GetProfileItem("HouseCall", new DateTime()).Value = HouseCallType.None;
			prs.GetProfileItem("HouseCallDistination", new DateTime()).Value = "";
			prs.GetProfileItem("HouseCallReason", new DateTime()).Value = "";
			hcp.UpdateView();
			Assert.Equal("", Shown(hcp, "往診"));
			Assert.Equal("", Shown(hcp, "訪問先"));
		}

		[Fact]
		public void UniversalMasterCodeGivesBackTheRecordItWasGiven()
		{
			UniversalMasterCode umc = new UniversalMasterCode();
			using (Form f = Host(umc))
			{
				int cChanged = 0;
				umc.ContentsChanged += (s, e) => cChanged++;
				UniversalTreatmentRecord utr = new UniversalTreatmentRecord();
				utr.CodeNumber = 302000110;
				utr.NumericData = 2f;
				utr.UniversalTreatmentAdditionalCode = new UniversalTreatmentAdditionalCode[] {
					new UniversalTreatmentAdditionalCode("AA001", null),
					new UniversalTreatmentAdditionalCode("CK001", 45f) };

				// As EditTreatmentItemForm loads an item: filling is not an edit.
				umc.UniversalTreatmentRecord = utr;
				Assert.Equal(0, cChanged);

				UniversalTreatmentRecord utrBack = umc.UniversalTreatmentRecord;
				Assert.Equal(302000110, utrBack.CodeNumber);
				Assert.Equal(2f, utrBack.NumericData);
				Assert.Equal(2, utrBack.UniversalTreatmentAdditionalCode.Length);
				Assert.Equal("CK001", utrBack.UniversalTreatmentAdditionalCode[1].Code);
				Assert.Equal(45f, utrBack.UniversalTreatmentAdditionalCode[1].NumericData);
				Assert.Null(utrBack.UniversalTreatmentAdditionalCode[0].NumericData);

				// An empty record is left out when the form saves.
				umc.UniversalTreatmentRecord = new UniversalTreatmentRecord();
				Assert.True(umc.UniversalTreatmentRecord.IsEmpty);
				Assert.Empty(umc.UniversalTreatmentRecord.UniversalTreatmentAdditionalCode);
				Assert.Null(umc.UniversalTreatmentRecord.NumericData);
			}
		}
	}
}
