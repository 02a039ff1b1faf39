using System;
using System.Collections;
using System.Drawing;

namespace GarreRen.AllaRa
{
	public partial class PrintRezeptBase
	{
		/// <summary>
		/// 摘要欄が一枚に収まらないとき、もう一度組むときの縮小率 (%)。
		/// </summary>
		private const int SUMMARYSHRINKSCALE = 80;

		/// <summary>
		/// Lays out the current claim (_rpd) on g into its print pages (_rpp); a late-claim item
		/// may be given, otherwise null. The pages are built once per claim: Print calls this for
		/// every sheet, and SetRezeptPrintData clears _rpp when another claim is set. The treatment
		/// scores reach _rpp.TotalScore through the subtotal ranges of the layout data, so a claim
		/// whose layout places nothing in a range totals 0 and is not saved.
		/// </summary>
		protected void SetRezeptPrintPage(Graphics g, RezeptTargetDateItem rtdi)
		{
			if (null != _rpp || null == _rpd)
			{
				return;
			}
			_rpp = new PrintRezept.RezeptPrintPage();
			_rpas.Clear();

			// 傷病名部位
			string strMove = null;
			SetSites(g, GetToothCollection(ref strMove));
			if (null != strMove)
			{
				AddSummaryLine(strMove, HOUSECALL, new KarteComment(strMove));
			}

			// 診療行為
			foreach (TreatmentUnit tu in _rpd.GetTreatmentUnits(_rtpd))
			{
				if (tu.CodeNumber > 0)
				{
					MergeTreatmentUnit(g, tu);
				}
			}

			// 時間外等の加算
			PrintRezept.RezeptAreaPrintngData rapdGeneral = _rapdArea[(int)RezeptTreatmentLocation.General - 1];
			if (rapdGeneral.Enable)
			{
				foreach (TreatmentRow tr in _rpd.GetExtraFee())
				{
					ExtraFeeData efd = (ExtraFeeData)tr.Tag;
					AddPrintAreaItem(g, GetRezeptPrintAreaCollection(RezeptTreatmentLocation.General), rapdGeneral, RezeptTreatmentLocation.General, efd.Text, efd.Score);
				}
			}

			SetMedicine();
			SetLaughingGas(rapdGeneral);

			// 撮影日などの他部位のコメントと、カルテのコメント
			AddOtherAreaComment(g, RezeptTreatmentLocation.XRay, GlobalMethod.GetXRayOtherAreaCommentCodeNumber());
			foreach (TreatmentRow tr in _rpd.GetComment())
			{
				PrintRezept.RezeptPrintAreaItem rpai = new PrintRezept.RezeptPrintAreaItem();
				rpai.Data = tr.Comment;
				AddSummaryLine(rpai, COMMENT, tr.Comment);
			}

			// 遅延請求: the reason code 820000023 goes to the electronic claim with the comment.
			if (null != rtdi)
			{
				KarteComment kc = new KarteComment(Util.EraYearMonth(rtdi.TargetDate) + "診療分 遅延請求");
				kc.GovernmentMasterCodenumber = SystemLiteral.CO820000023;
				AddSummaryLine(kc.Text, SUMMARY, kc);
			}

			// 摘要欄。一枚に収まらなければ縮小してもう一度組む (FormatSummaryLine は項目を書き換えるので戻してから)。
			PushSummaryList();
			FormatSummaryLine(g, 0);
			PrintRezept.RezeptPrintAreaCollectionList rpacl = (PrintRezept.RezeptPrintAreaCollectionList)_rpp.Areas[RezeptTreatmentLocation.Summary];
			PrintRezept.RezeptAreaPrintngData rapdSummary = _rapdArea[(int)RezeptTreatmentLocation.Summary - 1];
			if (rpacl.Count > 1 && (0 == rapdSummary.Size || rapdSummary.Size > SUMMARYSHRINKSCALE))
			{
				_rpp.Areas.Remove(RezeptTreatmentLocation.Summary);
				PopSummaryList();
				FormatSummaryLine(g, SUMMARYSHRINKSCALE);
			}
		}

		/// <summary>
		/// Puts each site line in the 傷病名部位 area, one line under another; a line that does not
		/// fit starts the area again on the next sheet.
		/// </summary>
		private void SetSites(Graphics g, ArrayList alSites)
		{
			PrintRezept.RezeptAreaPrintngData rapd = _rapdOther[0];
			if (!rapd.Enable)
			{
				return;
			}
			RectangleF rfArea = rapd.GetRectangleF();
			float y = rfArea.Y;
			foreach (SiteUnitCollection sus in alSites)
			{
				if (sus.Count == 0)
				{
					continue;
				}
				SizeF szf = _rr.Draw(g, sus, _brush, _pen, new RectangleF(rfArea.X, y, rfArea.Width, rfArea.Height), false, KarteRenderType.Paginate);
				float dy = (float)Math.Ceiling(Math.Max(szf.Height, _font.GetHeight(g)));
				if (y > rfArea.Y && y + dy > rfArea.Bottom)
				{
					_rpp.Sites.New();
					y = rfArea.Y;
				}
				Rectangle rect = new Rectangle((int)rfArea.X, (int)y, (int)Math.Ceiling(rfArea.Width), (int)dy);
				_rpp.Sites.GetCurrentPage().Add(new PrintRezept.PrintSiteUnitCollection(sus, rect));
				y += dy;
			}
		}

		/// <summary>
		/// 投薬 and the drugs of injections and medical acts (MedicineType.None gives the doses and
		/// specified drugs): each goes to 摘要, its score to the 薬剤 column and the total; the classes
		/// given are marked and summed up in one line.
		/// </summary>
		private void SetMedicine()
		{
			string[] strMedicine = new string[_rpp.MedicineScore.Length];
			for (int i = 0; i < strMedicine.Length; i++)
			{
				strMedicine[i] = "";
			}
			PrintRezept.RezeptAreaPrintngData rapd = _rapdOther[1];
			ArrayList alMedicine = new ArrayList();
			foreach (MedicineType mt in new MedicineType[] { MedicineType.None, MedicineType.Injection, MedicineType.OAct, MedicineType.Other })
			{
				alMedicine.AddRange(_rpd.GetMedicineRecords(mt, false));
			}
			foreach (MedicineRecordBaseCollection mrbs in alMedicine)
			{
				if (mrbs.Count == 0)
				{
					continue;
				}
				string strScore;
				int iScore = GlobalMethod.CalcMixedDrug(_rpd.TargetDate, mrbs, out strScore);
				int iClassify = (int)mrbs[0].Classify;
				_rpp.MedicineScore[iClassify] += iScore;
				if ("" != strMedicine[iClassify])
				{
					strMedicine[iClassify] += " ";
				}
				strMedicine[iClassify] += strScore;

				PrintRezept.RezeptPrintAreaItem rpai = new PrintRezept.RezeptPrintAreaItem();
				rpai.Data = mrbs;
				AddSummaryLine(rpai, MEDICINE, null);
				if (rapd.Enable)
				{
					AddSubtotal(iScore, rapd.X / 10.0f, rapd.Y / 10.0f);
				}
			}
			string str = _rpp.SetMedicine(strMedicine);
			if ("" != str)
			{
				AddSummaryLine(str, MEDICINETEXT, null);
			}
		}

		/// <summary>
		/// 笑気: one 摘要 line per kind used (the chart's line, the times and the points of the gas
		/// and the oxygen), its points counted in the 処置 area.
		/// </summary>
		private void SetLaughingGas(PrintRezept.RezeptAreaPrintngData rapd)
		{
			foreach (PrintLaughingGas plg in _rpd.GetLaughingGas(true))
			{
				float fGas, fSevoHalane, fEther, fDesflurane, fEsflurane;
				int iTotalAmount, iInducePrice, iOnce;
				GlobalMethod.CalcLaughingGas(plg, out fGas, out fSevoHalane, out fEther, out fDesflurane, out fEsflurane, out iTotalAmount, out iInducePrice);
				string str = GlobalMethod.BuildGasString(plg, KarteRenderType.Print, out iOnce);
				if (plg.Multiple > 1)
				{
					str += " " + plg.Multiple.ToString() + "回";
				}
				int iScore = iTotalAmount + iInducePrice;
				if (iScore > 0)
				{
					str += " " + iScore.ToString("#,##0") + "点";
					if (rapd.Enable)
					{
						AddSubtotal(iScore, rapd.X / 10.0f, rapd.Y / 10.0f);
					}
				}
				AddSummaryLine(str, IS, null);
			}
		}
	}
}
