using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public partial class FrameForm : Form
	{
		#region レセプト印刷
		/// <summary>
		/// Makes a fresh print object for the target month, with the layout data of that month
		/// loaded. It is always rebuilt, because the CSV and preview flags differ between callers.
		/// A zero target date means no claim data, and then no layout is loaded.
		/// </summary>
		private void EnsurePrintRezept(DateTime dtTarget, bool bToCsv, bool bPreview, bool bListOnly)
		{
			_pr = new PrintRezept(dtTarget, bToCsv, bPreview, bListOnly);
			if (dtTarget.Ticks > 0)
			{
				_pr.Load(dtTarget);
			}
		}

		private void SetRezeptPreview(bool bPreview)
		{
			_pr.SetRezeptPreview(bPreview);
		}

		/// <summary>
		/// Prints the claims in _alRezeptPrintData, one page per call. PrintRezept.Print returns
		/// true while the current claim has pages left. The index goes back to 0 after the last
		/// page, so printing from the preview starts again at the first claim.
		/// </summary>
		private void Rezept_PrintPage(object sender, PrintPageEventArgs e)
		{
			_pr.SetRezeptPrintData((RezeptPrintData)_alRezeptPrintData[_iRezeptPrintData]);
			if (!_pr.Print(e.Graphics))
			{
				++_iRezeptPrintData;
			}
			e.HasMorePages = _iRezeptPrintData < _alRezeptPrintData.Count;
			if (!e.HasMorePages)
			{
				_iRezeptPrintData = 0;
			}
		}

		/// <summary>
		/// Prints or previews the social insurance summary (one page) through
		/// SocialInsuranceSummary_PrintPage, detached afterwards and the print controller put back
		/// as for the national summary.
		/// </summary>
		private void PrintSocialInsuranceSummary(bool bPreview, PrintDocument pd)
		{
			PrintPageEventHandler h = new PrintPageEventHandler(SocialInsuranceSummary_PrintPage);
			PrintController pc = pd.PrintController;
			pd.PrintPage += h;
			try
			{
				if (bPreview)
				{
					PrintPreviewDialog ppd = new PrintPreviewDialog();
					ppd.Document = pd;
					ppd.WindowState = FormWindowState.Maximized;
					ppd.ShowDialog();
				}
				else
				{
					pd.Print();
				}
			}
			catch
			{
				GlobalMethod.ShowNoPrinter(PrinterDocumentType.Default);
			}
			finally
			{
				pd.PrintPage -= h;
				pd.PrintController = pc;
			}
		}

		/// <summary>
		/// 社保の総括表: the month, the submit date and the clinic, then one line per row of the
		/// SocialInsuranceMatrix (its ID and the kind of insurer it stands for), the subtotal of
		/// the single-insurance rows and the total, in the table lines of the national summary.
		/// </summary>
		private void SocialInsuranceSummary_PrintPage(object sender, PrintPageEventArgs e)
		{
			SocialInsuranceSummaryForm sisf = _pr.GetSocialInsuranceSummaryForm();
			SocialInsuranceMatrix sim = sisf.Matrix;
			int y = e.MarginBounds.Y;

			Font tf = new Font(Global.Setting.PrintFontName, Global.Setting.PrintFontPoint * 2);
			Font font = new Font(Global.Setting.PrintFontName, Global.Setting.PrintFontPoint);
			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
			sf.LineAlignment = StringAlignment.Center;
			sf.Alignment = StringAlignment.Center;

			Rectangle rect = new Rectangle(e.MarginBounds.X, y, 600, 40);
			e.Graphics.DrawString(Util.EraYearMonth(_dtTarget) + "診療分 社保総括表", tf, SystemBrushes.WindowText, rect, sf);
			y += rect.Height;

			sf.Alignment = StringAlignment.Near;
			rect = new Rectangle(e.MarginBounds.X, y, 600, dyNationalSummaryRow);
			string strSubmit = (_dtSubmit.Ticks > 0) ? "提出 " + Util.EraYearMonthDay(_dtSubmit) + "    " : "";
			e.Graphics.DrawString(strSubmit + Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.SocialInsurance).Name, font, SystemBrushes.WindowText, rect, sf);
			y += dyNationalSummaryRow * 2;

			sf.Alignment = StringAlignment.Center;
			DrawNationalSummaryLine(e, y, new string[] { "", "", "件数", "実日数", "点数", "一部負担金" }, sf, true);
			y += dyNationalSummaryRow;

			sf.Alignment = StringAlignment.Far;
			for (int i = 0; i < sim.RowCount; i++)
			{
				SummaryRow sr = sim.GetRow(i);
				y += DrawSocialSummaryLine(e, sr, y, GetSocialRowName(sr.ID), sr.ID, sf);
			}
			y += DrawSocialSummaryLine(e, sim.GetSubTotal(), y, "小計", "", sf);
			DrawSocialSummaryLine(e, sim.GetGrandTotal(), y, "合計", "", sf);

			tf.Dispose();
			font.Dispose();
			e.HasMorePages = false;
		}

		private int DrawSocialSummaryLine(PrintPageEventArgs e, SummaryRow sr, int y, string strName, string strID, StringFormat sf)
		{
			return DrawNationalSummaryLine(e, y, new string[] { strName, strID, sr.Count.ToString("#,##"), sr.Days.ToString("#,##"), sr.Score.ToString("#,##"), sr.GetAmount().ToString("#,##") }, sf, false);
		}

		/// <summary>
		/// The kind of insurer a social summary row holds, by the law number in its ID; "00" holds
		/// the claims shared with public expense.
		/// </summary>
		private static string GetSocialRowName(string strID)
		{
			switch (strID.Length >= 2 ? strID.Substring(0, 2) : strID)
			{
				case "00": return "公費併用";
				case "01": return "協会けんぽ";
				case "02": return "船員保険";
				case "03": return "日雇特例";
				case "04": return "日雇特例(特別)";
				case "06": return "組合管掌";
				case "07": return "自衛官等";
				case "31": return "共済組合";
				case "63": return "特例退職";
			}
			return "";
		}

		/// <summary>
		/// Prints or previews the national insurance summary through
		/// NationalInsuranceSummary_PrintPage. The handlers are detached afterwards and the
		/// document's print controller put back (Mono's preview leaves its own), because the same
		/// document may also serve the social insurance summary.
		/// </summary>
		private void PrintNationalInsuranceSummary(bool bPreview, PrintDocument pd)
		{
			PrintPageEventHandler h = new PrintPageEventHandler(NationalInsuranceSummary_PrintPage);
			PrintEventHandler hBegin = new PrintEventHandler(NationalInsuranceSummary_BeginPrint);
			PrintController pc = pd.PrintController;
			pd.BeginPrint += hBegin;
			pd.PrintPage += h;
			try
			{
				if (bPreview)
				{
					PrintPreviewDialog ppd = new PrintPreviewDialog();
					ppd.Document = pd;
					ppd.WindowState = FormWindowState.Maximized;
					ppd.ShowDialog();
				}
				else
				{
					pd.Print();
				}
			}
			catch
			{
				GlobalMethod.ShowNoPrinter(PrinterDocumentType.Default);
			}
			finally
			{
				pd.PrintPage -= h;
				pd.BeginPrint -= hBegin;
				pd.PrintController = pc;
			}
		}

		/// <summary>
		/// Every pass over the document (the preview, then printing from it) starts again from
		/// the first section.
		/// </summary>
		private void NationalInsuranceSummary_BeginPrint(object sender, PrintEventArgs e)
		{
			NationalInsuranceSummaryForm nisf = _pr.GetNationalInsuranceSummaryForm();
			nisf.PrintOurCityHeader = false;
			nisf.PrintOurCity = false;
			nisf.PrintOtherCityHeader = false;
			nisf.PrintOtherCity = false;
			nisf.PrintOldHeader = false;
			nisf.PrintOld = false;
			nisf.PrintSpecialPublic = false;
		}
		#endregion

		#region 患者の表示
		/// <summary>
		/// Ends the current patient: the data goes back to Empty, both panes are emptied and the
		/// patient bar is reset. LoadPatient enables the profile pane again.
		/// </summary>
		private void ClearPatientData()
		{
			_pd.Clear();
			_strPatientNameOrg = "";
			_strPatientPhoneticOrg = "";
			_pp.SetPatientData(_pd);
			_pp.Enabled = false;
			// The operation center lets go of the closed patient's sites first: a null patient
			// unticks 全ての候補を表示, which reads the site still chosen.
			_kv.RefreshData();
			// A null patient disables the chart view.
			_kv.SetPatientData(null);

			_tscbPatientCodeNumber.SelectedIndexChanged -= new EventHandler(_tscbPatientCodeNumber_SelectedIndexChanged);
			_tscbPatientCodeNumber.Text = "";
			_tscbPatientCodeNumber.SelectedIndexChanged += new EventHandler(_tscbPatientCodeNumber_SelectedIndexChanged);
			_tscbPatientCodeNumber.Enabled = true;
			_tsbCreatePatient.Enabled = true;
			_tsbSearch.Enabled = true;
			_tslPatientName.Text = "";
			_tslAge.Text = "";
			_tslInsuraceType.Text = "";

			// 患者がいないときは既定の配色に戻す
			ColorScheme.ChangeColorScheme("", "");
			Invalidate(true);
			ShowDiseaseStatus();
			ShowExcludeUnset();
			UpdateToolbar();
			_tscbPatientCodeNumber.Focus();
		}

		/// <summary>
		/// 1 shows the 1号カルテ (profile) tab, any other value the 2号カルテ (chart) tab.
		/// </summary>
		private void ChangeKarteView(int iKarte)
		{
			_tc.SelectedTab = (1 == iKarte) ? _tp1 : _tp2;
		}

		/// <summary>
		/// The red label shows the outcome (治癒/死亡/中止) and the occupational reason, if any.
		/// </summary>
		private void ShowDiseaseStatus()
		{
			string str = "";
			if (null != _pd.Karte)
			{
				str = (GlobalMethod.GetDiseaseStatus(_pd.Karte.DiseaseStatus) + " " + _pd.Karte.Reason).Trim();
			}
			_tslDiseaseStatus.Text = str;
		}

		/// <summary>
		/// Shows the month excluded from the unset-claim list; MinValue means none.
		/// </summary>
		private void ShowExcludeUnset()
		{
			DateTime dt = (null != _pd.Karte) ? _pd.Karte.ExcludeUnset : DateTime.MinValue;
			_tslExludeUnset.Text = (dt.Ticks > 0) ? "未来院請求除外 " + Util.EraYearMonth(dt) : "";
		}

		/// <summary>
		/// The patient buttons work only while a patient is open, following the same rules as the
		/// file menu; the medicine buttons also need the chart tab.
		/// </summary>
		private void UpdateToolbar()
		{
			bool bEdit = (PatientEditState.Empty != _pd.EditState);
			_tsbSave.Enabled = bEdit && !_pd.IsReadOnly;
			_tsbCancel.Enabled = bEdit;
			_tsbAddCertificate.Enabled = bEdit;
			_tsddbPrintMenu.Enabled = bEdit;
			_tsbMedicine.Enabled = bEdit && (_tc.SelectedTab == _tp2);
			_tsbPrescription.Enabled = _tsbMedicine.Enabled;
		}

		/// <summary>
		/// Puts the patient being closed at the top of the code combo as "code name", the form
		/// that _tscbPatientCodeNumber_SelectedIndexChanged splits at the first space. The name is
		/// the one the patient was called up with, since a cancelled edit leaves it on disk; a new
		/// patient has only the name just entered.
		/// </summary>
		private void UpdatePatientCodeNumberList()
		{
			if (null == _pd.Karte || string.IsNullOrEmpty(_pd.Karte.PatientCodeNumber))
			{
				return;
			}
			string strCode = _pd.Karte.PatientCodeNumber;
			string strName = ("" != _strPatientNameOrg) ? _strPatientNameOrg : _pd.Karte.Profiles.GetProfileItemString("Name", new DateTime());
			for (int i = _tscbPatientCodeNumber.Items.Count - 1; i >= 0; --i)
			{
				if (_tscbPatientCodeNumber.Items[i].ToString().Split(' ')[0] == strCode)
				{
					_tscbPatientCodeNumber.Items.RemoveAt(i);
				}
			}
			_tscbPatientCodeNumber.Items.Insert(0, strCode + " " + strName);
		}

		/// <summary>
		/// Shows the 院内投薬 and 処方せん buttons only when the clinic options allow them.
		/// </summary>
		private void ShowMedicineToolbarButton()
		{
			bool bMedicine = Global.Setting.Clinic.AllowMedicine;
			bool bPrescription = Global.Setting.Clinic.AllowPrescription;
			_tsbMedicine.Visible = bMedicine;
			_tsbPrescription.Visible = bPrescription;
			_tssMedicine.Visible = bMedicine || bPrescription;
		}

		private void ShowLicense()
		{
			DateTime dt = EagleLicense.GetValidDate();
			_tslLicense.Text = (dt.Ticks > 0) ? "ライセンス有効期限 " + Util.EraYearMonthDay(dt) : "ライセンスキーがありません";
		}
		#endregion

		#region マスター
		private void ShowActivityMasterForm(bool bUserDefined)
		{
			ActivityForm frm = new ActivityForm(bUserDefined);
			frm.ShowDialog();
		}

		/// <summary>
		/// The master is written only when the dialog is confirmed, as the medicine master is.
		/// </summary>
		private void ShowCompanionItemMaster(CompanionItemMaster cim, string strCaption)
		{
			CompanionItemMasterForm frm = new CompanionItemMasterForm(cim, strCaption);
			if (DialogResult.OK == frm.ShowDialog())
			{
				cim.Save();
			}
		}

		/// <summary>
		/// DiseaseItemForm saves the masters itself when OK is pressed.
		/// </summary>
		private void ShowEditDiseaseMaster(DiseaseMaster dm, DiseaseMaster dmu, bool bUserDefined)
		{
			Global.FireEvent();
			Cursor = Cursors.WaitCursor;
			DiseaseItemForm frm = new DiseaseItemForm(dm, dmu, bUserDefined);
			Cursor = Cursors.Default;
			frm.ShowDialog();
		}
		#endregion

		#region 起動
		/// <summary>
		/// Runs once the window exists: the panes first (ProfilePane.Init makes the main
		/// ProfileFrame that the chart view and the patient bar use), then the patient list, the
		/// menus that follow the settings, the first-run wizard and an empty patient.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_pp.Init();
			_kv.Init(_pp);
			_pp.UpdatePatientManager += new UpdatePatientManagerEvnetHander(UpdatePatientManager);
			_tc.Alignment = Global.Setting.TabAlignment;
			_subitem.Init();
			EnsureRowCount();
			UpdatePatientCodeNumberList();
			VisibleKartePrintCommand();
			ShowLicense();
			ClearPatientData();
			// Shows the medicine buttons afterwards, whether or not the wizard runs.
			ShowWelcomeWizard(true);
		}

		/// <summary>
		/// The 1号カルテ reports name, age and insurance while it is edited.
		/// </summary>
		private void UpdatePatientManager(string strPatientName, string strAge, string strInsuranceType)
		{
			_tslPatientName.Text = strPatientName;
			_tslAge.Text = strAge;
			_tslInsuraceType.Text = strInsuranceType;
		}
		#endregion

		/// <summary>
		/// Another machine or an import may have added or deleted patients meanwhile. The chart
		/// repaints its current cell in the active colour.
		/// </summary>
		private void FrameForm_Activated(object sender, EventArgs e)
		{
			EnsureRowCount();
			_kv.SmartPane.Invalidate();
		}

		/// <summary>
		/// The chart's current cell goes to the inactive colour while another window is active.
		/// </summary>
		private void FrameForm_Deactivate(object sender, EventArgs e)
		{
			_kv.SmartPane.Invalidate();
		}

		/// <summary>
		/// Invalidate(true) (colours, line numbers, a patient closed) redraws the chart too; Mono
		/// passes it on to the form's own children only.
		/// </summary>
		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			base.OnInvalidated(e);
			_kv.SmartPane.Invalidate();
		}
	}
}
