/*
 * Prints one side of a karte sheet. Execute stores the print data, loads the layout records and
 * hooks PrintPage. Each page event calls Print, which draws the overlay, the header, and either
 * the front's disease rows or the back's treatment rows through the SmartPane. Layout records live
 * in _gpd, one per _AreaItems entry at the same index: 0 to 42 are insurance header fields, 43 to
 * 57 are per-row disease fields, 58 to 65 are the treatment columns, and 66 to 69 are the page
 * footer. After printing the back side, Execute advances the karte's print status. Paginate reuses
 * the same layout on a measurement graphics.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// カルテのプリント
	/// </summary>
	public class PrintKarte
	{
		/// <summary>
		/// Parallel to _AreaItems, so _gpd[i] is the record read at _AreaItems[i].Offset. It is
		/// null until Load succeeds.
		/// </summary>
		GlobalPrintngData[] _gpd;
		PrintForm _pf;
		KartePrintData _kpd;
		Font _font;
		Brush _brush;
		Pen _pen;
		RenderRegion _rr;
		SmartPane _sp;
		/// <summary>
		/// Page number printed at slot 66. For the back side it starts from the stored print
		/// status, and Print adds one after each page.
		/// </summary>
		int _iKartePage;
		bool _bPreview;

		/// <summary>
		/// インシュレーションパネルのエリア
		/// </summary>
		PrintOffsetItem[] _AreaItems = new PrintOffsetItem[]
		{
			//1番目以降　保険情報部分
			new PrintOffsetItem("患者コード", 16),
			new PrintOffsetItem("第一公費負担者番号", 32),
			new PrintOffsetItem("第一公費受給者番号", 48),
			new PrintOffsetItem("第二公費負担者番号", 64),
			new PrintOffsetItem("第二公費受給者番号", 80),
			new PrintOffsetItem("第三公費負担者番号", 96),
			new PrintOffsetItem("第三公費受給者番号", 112),
			new PrintOffsetItem("保険者番号", 128),
			new PrintOffsetItem("フリガナ", 144),
			new PrintOffsetItem("氏名", 160),
			new PrintOffsetItem("生年月日(年号)", 176),
			new PrintOffsetItem("生年月日(年)", 192),
			new PrintOffsetItem("生年月日(月)", 208),
			new PrintOffsetItem("生年月日(日)", 224),
			new PrintOffsetItem("性別", 240),
			new PrintOffsetItem("郵便番号", 256),
			new PrintOffsetItem("住所", 272),
			new PrintOffsetItem("電話番号1", 288),
			new PrintOffsetItem("電話番号2", 304),
			new PrintOffsetItem("職業", 320),
			new PrintOffsetItem("続柄", 336),
			new PrintOffsetItem("記号", 352),
			new PrintOffsetItem("番号", 368),
			new PrintOffsetItem("有効期限(年号)", 384),
			new PrintOffsetItem("有効期限(年)", 400),
			new PrintOffsetItem("有効期限(月)", 416),
			new PrintOffsetItem("有効期限(日)", 432),
			new PrintOffsetItem("被保険者名", 448),
			new PrintOffsetItem("資格取得(年号)", 464),
			new PrintOffsetItem("資格取得(年)", 480),
			new PrintOffsetItem("資格取得(月)", 496),
			new PrintOffsetItem("資格取得(日)", 512),
			new PrintOffsetItem("事業所所在地", 528),
			new PrintOffsetItem("事業所電話番号", 544),
			new PrintOffsetItem("事業所名", 560),
			new PrintOffsetItem("保険者所在地", 576),
			new PrintOffsetItem("保険者電話番号", 592),
			new PrintOffsetItem("保険者名", 608),
			new PrintOffsetItem("保険種別", 624),//保険種別
			new PrintOffsetItem("本人区分", 640),//本人区分
			new PrintOffsetItem("保険区分", 656),//保険区分
			new PrintOffsetItem("負担率", 672),//負担率
			new PrintOffsetItem("給付率", 688),//給付率
			new PrintOffsetItem("部位範囲", 920),//No1エリア 97番
			new PrintOffsetItem("病名範囲", 936),
			new PrintOffsetItem("職務", 1048),//病名ここまで　No2エリア
			new PrintOffsetItem("開始(年号)", 1064),
			new PrintOffsetItem("開始(年)", 1080),
			new PrintOffsetItem("開始(月)", 1096),
			new PrintOffsetItem("開始(日)", 1112),
			new PrintOffsetItem("終了(年号)", 1128),
			new PrintOffsetItem("終了(年)", 1144),
			new PrintOffsetItem("終了(月)", 1160),
			new PrintOffsetItem("終了(日)", 1176),
			new PrintOffsetItem("転帰", 1192),//後に付けたすものはここから後の番号にしておく
			new PrintOffsetItem("主訴", 1208),
			new PrintOffsetItem("既往歴", 1224),
			new PrintOffsetItem("既往歴コメント", 1240),
			//ここまでが保険情報
			new PrintOffsetItem("日付(年号)範囲", 1312),
			new PrintOffsetItem("日付(年)範囲", 1328),
			new PrintOffsetItem("日付(月)範囲", 1344),
			new PrintOffsetItem("日付(日)範囲", 1360),
			new PrintOffsetItem("部位範囲", 1376),
			new PrintOffsetItem("処置範囲", 1392),
			new PrintOffsetItem("点数範囲", 1408),
			new PrintOffsetItem("負担金範囲", 1424),
			new PrintOffsetItem("ページ番号", 1440),
			new PrintOffsetItem("患者コード", 1456),
			new PrintOffsetItem("患者氏名", 1472),
			new PrintOffsetItem("保険区分", 1488),
		};
		/// <summary>
		/// Stays Black unless the printer prints in color or this is a preview.
		/// </summary>
		Color _color = Color.Empty;
		/// <summary>
		/// 印刷コンストラクタ
		/// </summary>
		/// <param name="sp"></param>
		public PrintKarte(SmartPane sp)
		{
			_sp = sp.Clone();
			_font = new Font("ＭＳ Ｐゴシック", 10);
			_brush = new SolidBrush(Color.Black);
			_pen = new Pen(Color.Black, 0.1f);
			_rr = new RenderRegion(_font);
		}

		/// <summary>
		/// プリントエリアの読み込み
		/// </summary>
		void Load()
		{
			string strID;

			// The file name comes from the karte's print ID for ValidDate. A missing file or any
			// read error leaves _gpd null, or holds null entries from the failing index on.
			strID = _kpd.Karte.GetPrintKarteID(_kpd.ValidDate);
			string strFile = PrintDataFolder.KartePrintngData + strID + ".dat";
			if (File.Exists(strFile))
			{
				try
				{
					// The layout is read only once per PrintKarte instance. Later Execute or
					// Paginate calls reuse it even if the print ID changes.
					if (_gpd == null)
					{
						using (FileStream fs = new FileStream(strFile, FileMode.Open, FileAccess.Read))
						{
							BinaryReader br = new BinaryReader(fs);
							_gpd = new GlobalPrintngData[_AreaItems.Length];
							for (int i = 0; i < _AreaItems.Length; i++)
							{
								// The records are not contiguous, so the shared stream is moved to
								// each item's offset before GlobalPrintngData reads from the
								// reader.
								fs.Seek(_AreaItems[i].Offset, SeekOrigin.Begin);
								_gpd[i] = new GlobalPrintngData(br);
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}
		/// <summary>
		/// 病名部分のプリント
		/// </summary>
		private void RenderSites(Graphics g)
		{
			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
			sf.LineAlignment = StringAlignment.Center;
			Font ft = new Font(_font.FontFamily, 9f);
			for (int iSite = 0; iSite < _kpd.Sites.Length; iSite++)
			{
				PrintKarteSiteUnitCollection pksuc = _kpd.Sites[iSite];
				if (pksuc.Sites.Count > 0)
				{
					//部位・傷病名
					RectangleF rc = GetRectangle(_gpd[43], iSite);
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Center;
					SizeF szf;
					if (pksuc.Sites.Count == 1)
					{
						// The disease text starts where the teeth drawing ended or at the disease
						// column, whichever is further right. The column is narrowed by the shift.
						// For example, a site X of 20 with drawn width 15 gives 35; a disease
						// column at X 30 and width 60 becomes X 35 and width 55.
						_rr.Series = pksuc.Sites[0].Series;
						szf = _rr.Render(g, pksuc.Sites[0].Teeth, _brush, _pen, rc, KarteRenderType.Print);
						float fNextX = rc.X + szf.Width;
						rc = GetRectangle(_gpd[44], iSite);
						fNextX = Math.Max(fNextX, rc.X);
						rc.Width -= (fNextX - rc.X);
						rc.X = fNextX;
						string s = pksuc.Sites[0].DiseaseUnitList.GetDiseaseText();
						g.DrawString(s, _font, _brush, rc, sf);
					}
					else
					{
						// With several sites, the site column is widened by the disease column's
						// width, and Draw lays out all sites and their names in that span.
						RectangleF rcSub = GetRectangle(_gpd[44], iSite);
						rc.Width += rcSub.Width;
						szf = _rr.Draw(g, pksuc.Sites, _brush, _pen, rc, false, KarteRenderType.Print);
					}
					//転帰
					sf.Alignment = StringAlignment.Center;
					if (_kpd.ShowReason)
					{
						if (pksuc.Reason != "")
						{
							rc = GetRectangle(_gpd[45], iSite);
							if (!rc.IsEmpty)
							{
								// "上" puts the circle at the top of the cell. Any other non-empty
								// reason puts it at the bottom.
								if (pksuc.Reason == "上")
								{
									sf.LineAlignment = StringAlignment.Near;
								}
								else
								{
									sf.LineAlignment = StringAlignment.Far;
								}
								g.DrawString("○", _font, _brush, rc, sf);
							}

						}
					}

				    sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Near;
					//開始
					if (pksuc.StartDate.Ticks > 0)
					{
						rc = GetRectangle(_gpd[46], iSite);
						g.DrawString(Util.GetShortEraYearString(pksuc.StartDate), ft, _brush, rc.X, rc.Y, sf);
						rc = GetRectangle(_gpd[47], iSite);
						g.DrawString(Util.DateStringFromObject(pksuc.StartDate, "yyy"), ft, _brush, rc, sf);
						rc = GetRectangle(_gpd[48], iSite);
						g.DrawString(pksuc.StartDate.Month.ToString(), ft, _brush, rc, sf);
						rc = GetRectangle(_gpd[49], iSite);
						g.DrawString(pksuc.StartDate.Day.ToString(), ft, _brush, rc, sf);
					}
					//終了
					if (pksuc.EndDate.Ticks > 0)
					{
						rc = GetRectangle(_gpd[50], iSite);
						g.DrawString(Util.GetShortEraYearString(pksuc.EndDate),  ft, _brush, rc.X, rc.Y, sf);
						rc = GetRectangle(_gpd[51], iSite);
						g.DrawString(Util.DateStringFromObject(pksuc.EndDate, "yyy"), ft, _brush, rc, sf);
						rc = GetRectangle(_gpd[52], iSite);
						g.DrawString(pksuc.EndDate.Month.ToString(), ft, _brush, rc, sf);
						rc = GetRectangle(_gpd[53], iSite);
						g.DrawString(pksuc.EndDate.Day.ToString(), ft, _brush, rc, sf);
					}
					//何も記載されていない場合
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;
					// Slot 54 is only drawn for a status other than None.
					if (pksuc.DiseaseStatus != DiseaseStatus.None)
					{
						rc = GetRectangle(_gpd[54], iSite);
						g.DrawString(GlobalMethod.GetDiseaseStatus(pksuc.DiseaseStatus), _font, _brush, rc, sf);
					}
				}
			}
			// Only the 9 pt font made here is disposed; _font is shared across pages.
			ft.Dispose();
		}
		/// <summary>
		/// 矩形取得
		/// </summary>
		/// <param name="ripd"></param>
		/// <param name="iRow"></param>
		/// <returns></returns>
		private RectangleF GetRectangle(GlobalPrintngData ripd, int iRow)
		{
			// Layout values are tenths of a millimetre, since PageUnit is millimetres, and each
			// row adds 90, that is 9 mm. For example, Y 500 at row 2 gives (500 + 180) / 10 = 68
			// mm. A zero width or height returns an empty rectangle.
			RectangleF rc = new RectangleF();
			float fX = ripd.X / 10f;
			float fY = (ripd.Y + 90 * iRow) / 10f;
			if (ripd.Width > 0 && ripd.Height > 0)
			{
				rc = new RectangleF(fX, fY, ripd.Width / 10f, ripd.Height / 10f);
			}
			return rc;
		}
		/// <summary>
		/// ヘッダー部分のプリント
		/// </summary>
		private void RenderHeader(Graphics g, bool bObverse)
		{
			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
			sf.Alignment = StringAlignment.Near;
			int iStart = 66;
			int iEnd = 70;
			// The front prints slots 0 to 61. The back prints only the footer slots 66 to 69.
			if (bObverse)
			{
				iStart = 0;
				iEnd = 62;
			}
			for (int i = iStart; i < iEnd; i++)
			{
				string strText;
				// Slot 66 shows the running page, for example "- 3 -". Slot 69 joins Outline[69]
				// and Outline[70] with "・".
				if(i==66)
				{
					strText = "- " + _iKartePage.ToString() + " -";
				}
				else if (i == 69) //治療開始日
				{
					strText = _kpd.Outline[69] + "・" + _kpd.Outline[70];//治療開始日をつなげる
				}
				else
				{
					strText = _kpd.Outline[i];//1から入っているので合せられる
				}
				if (strText != null && "" != strText)
				{
					GlobalPrintngData gpd = _gpd[i];
					if (gpd.Enable)
					{
						RectangleF rc = new RectangleF(0f, 0f, 0f, 0f);
						Font ft;
						//X座標、Y座標
						float fX = gpd.X / 10f;
						float fY = gpd.Y / 10f;
						if (gpd.Width > 0 && gpd.Height > 0)
						{
							rc = new RectangleF(fX, fY, gpd.Width / 10f, gpd.Height / 10f);
						}

						// A font is built only when the record overrides something. Size is in
						// tenths of a point, so 120 gives 12 pt. Unset parts fall back to _font.
						if (gpd.Size > 0 || gpd.Bold || gpd.Italic || "" != gpd.FontName)
						{
							//フォントサイズのチェック
							float fSize = gpd.Size > 0 ? gpd.Size / 10f : _font.Size;
							FontStyle fs = FontStyle.Regular;
							if (gpd.Bold)
							{
								fs |= FontStyle.Bold;
							}
							if (gpd.Italic)
							{
								fs |= FontStyle.Italic;
							}
							string strName = ("" != gpd.FontName) ? gpd.FontName : _font.FontFamily.Name;

							ft = new Font(strName, fSize, fs);
						}
						else
						{
							ft = _font;
						}
						
						if (rc.IsEmpty)
						{
							sf.LineAlignment = StringAlignment.Near;
							if (gpd.Gap > 0)
							{
								// With no box but a positive Gap, the characters are spaced one by
								// one. A Gap of 50 advances each character 5 mm.
								for (int iPos = 0; iPos < strText.Length; iPos++)
								{
									string strChar = strText.Substring(iPos, 1);
									g.DrawString(strChar, ft, _brush, fX, fY, sf);
									fX += gpd.Gap / 10f;
								}
							}
							else
							{
								g.DrawString(strText, ft, _brush, fX, fY, sf);
							}
						}
						else
						{
							sf.LineAlignment = StringAlignment.Center;
							if (Global.Setting.IsB5Karte)
							{
								if (i == 9)
								{
									//Ｂ５なら氏名をちぢめないと２行になってしまうため。
									rc.Height = 5;
								}
							}
							g.DrawString(strText, ft, _brush, rc, sf);
						}
					}
				}
			}
		}
		/// <summary>
		/// 支払い区レイヤーの描画
		/// </summary>
		/// <param name="g"></param>
		private void RenderOverlay(Graphics g)
		{
			//保険情報ID
			string strID = _kpd.Karte.GetPrintKarteID(_kpd.ValidDate);
			//オーバーレイ
			if (Global.Setting.IsB5Karte)
			{
				// The origin shifts by fixed millimetre amounts that depend on paper and side.
				// ResetTransform afterwards lets Print apply its own offset from identity.
				if (_kpd.Obverse == true)
				{
					g.TranslateTransform(-10, -10.5f);
				}
				else
				{
					g.TranslateTransform(-9, -3.7f);
				}
			}
			else
			{
				//カルテオーバーレイもA4にあわせたためにさげる。
				g.TranslateTransform(-6, -5);
			}

			if (_kpd.Obverse == true)
			{
				//0はorverse
				_pf.List[0].RenderOverlay(g,_color);
			}
			else
			{
				//1はreverse
				_pf.List[1].RenderOverlay(g,_color);
			}
			g.ResetTransform();
		}
		/// <summary>
		/// プリント
		/// </summary>
		/// <returns></returns>
		private bool Print(Graphics g)
		{
			PointF ptTmp = new PointF();
			bool bHasMorePages = false;
			OffsetItem oiPrintedItem = Global.Setting.OffsetList.GetOffsetItem(_kpd.GetInsuranceID());//これは社保、国保で掛け率が違うから。
			bool bPrintOverlay = _kpd.Overlay;
			//保険印とおなじような判定法でOK
			if (_kpd.Obverse == false && _kpd.Overlay2 == true && bPrintOverlay == false)
			{
				// On the back side, the Overlay2 rule prints the form only on sheets past the
				// stored page. For example, with Page 3 stored, the first sheet (page 3) is
				// printed without the overlay and page 4 gets it.
				bPrintOverlay = (_iKartePage > _kpd.Karte.PrintStatus.Page);//１つ次のページならだめ
			}
			// Millimetre offsets for the text, chosen by side and by B5 or A4, and applied after
			// the overlay has been drawn.
			if (_kpd.Obverse == true)
			{
				if (Global.Setting.IsB5Karte)
				{
					ptTmp.X = 0.5f;
					ptTmp.Y = 10.2f;
				}
				else
				{
					ptTmp.X = 3f;
					ptTmp.Y = 10.2f;
				}
			}
			else
			{
				if (Global.Setting.IsB5Karte)
				{
					ptTmp.X = 1.6f;
					ptTmp.Y =  3.0f;
				}
				else
				{
					ptTmp.X = 5f;
					ptTmp.Y = 3;
				}
			}
			g.PageUnit = GraphicsUnit.Millimeter;
			string strID = _kpd.Karte.GetPrintKarteID(_kpd.ValidDate);

			//カルテオーバーレイ読み込み
			_pf = new PrintForm();
			// The form is reloaded on every page. List[0] is the front layer and List[1] the back
			// layer, and both are used below.
			_pf.LoadForm(PrintDataFolder.KarteOverlay+strID + ".ini");

			_pf.ParseForm(1);
			_pf.ParseForm(2);
			if (bPrintOverlay)
			{
				RenderOverlay(g);
			}
			if (_kpd.PrintKarte)
			{
				g.TranslateTransform(ptTmp.X, ptTmp.Y);

				//印字のための無効文字列
				//return返しの値は使ってないですね
				_pf.List[0].Layer.PrintInvalidString(Global.Now, g);
				//保険情報のプリント　or　裏面プリント
				if (_kpd.PrintInsuraceInformation || !_kpd.Obverse)
				{
					if (_bPrintPage)
					{
						RenderHeader(g, _kpd.Obverse);
					}
				}

				if (_kpd.Obverse)
				{
					//病名など
					if (_kpd.PrintDisease)
					{
						RenderSites(g);
					}
				}
				else
				{
					//裏面
					bHasMorePages = _sp.Print(g);
				}//次ページがあるかないかを返す。

				g.ResetTransform();
			}
			_iKartePage++;
			_bPrintPage = true;
			return bHasMorePages;
		}

		bool _bPrintPage = true;
		bool _bHasMorePages = true;
		/// <summary>
		/// 実行
		/// </summary>
		public void Execute(PrintDocument pd, PatientData data, KartePrintData kpd, bool bPreview)
		{
			KartePrintStatus kps = new KartePrintStatus(data.Karte.PrintStatus);
			_sp.SetPatientData(data);
			// _kpd must be set before Load, which reads the print ID from it.
			_kpd = kpd;
			_bPreview = bPreview;
			Load();
			pd.PrintPage += new PrintPageEventHandler(Karte_PrintPage);
			//カルテは印刷の確認はいらない
			pd.PrintController = new StandardPrintController();
			_color = Color.Black;
			
			//用紙をとりあえずA4に指定する
			foreach (PaperSize ps in pd.PrinterSettings.PaperSizes)
			{
				// Takes the first paper size whose name contains "B5" or "A4". If none matches,
				// the printer's default size is kept.
				if (ps.PaperName.IndexOf(Global.Setting.IsB5Karte ? "B5" : "A4") >= 0)
				{
					pd.DefaultPageSettings.PaperSize = ps;
					break;
				}
			}

			if (pd.DefaultPageSettings.Color || bPreview)
			{
				_color = ColorScheme.GetKartePrintColor(_kpd.Karte, _kpd.ValidDate);
			}
			
			try
			{
				//裏面なら
				if (_kpd.Obverse == false)
				{
					// Back-side printing resumes from the stored page and row. BeginPrint receives
					// the treatment columns from the layout, so Load must already have filled
					// slots 58 to 65.
					_iKartePage = data.Karte.PrintStatus.Page;
					_bPrintPage = (data.Karte.PrintStatus.PrintRow==1);
					_sp.BeginPrint(GetKartePrintTreatmentArea(),_kpd.PrintMonthTotal,_kpd.AddPrintMode);
				}
				//プレビュー
				if (bPreview)
				{
					//ダイアログのサイズをカルテガイドを理想サイズに
					PrintPreviewDialog ppd = new PrintPreviewDialog();
					ppd.Document = pd;
					ppd.WindowState = FormWindowState.Maximized;
					ppd.PrintPreviewControl.Zoom = 1.5;
					ppd.ShowDialog();
				}
				else
				{
					_bHasMorePages = true;
					// With ShowPrompt, each page handler ends the job after one page and saves the
					// real answer in _bHasMorePages. Each sheet is then its own Print call, with a
					// prompt between sheets. Without ShowPrompt, the handler clears the flag, so
					// the loop runs once and the document prints every page in one job.
					while (_bHasMorePages)
					{
						pd.Print();
						if (_bHasMorePages)
						{
							if (Global.Setting.ShowPrompt)
							{//本番の場合は指定がないと毎回出るプロンプトを数回に抑える
								MessageBox.Show("次のカルテ用紙をセットしてOKをクリックして下さい。",Global.ProductName);
							}
						}
					}
					//プリント終了したら、
					if (_kpd.Obverse == false && _kpd.PrintKarte)
					{
						//プリント前にとらえたものからは１しか足さない
						data.Karte.PrintStatus.CopyFrom(_sp.GetCurrnetPrintStatus());
						data.Karte.PrintStatus.StartLine = data.Karte.PrintStatus.EndLine+1;
						data.Karte.PrintStatus.PrintRow++;
						//B4なら25　A4なら29～
						if (data.Karte.PrintStatus.PrintRow > (Global.Setting.IsB5Karte ? 25 : 29))
						{
							data.Karte.PrintStatus.PrintRow = 1;
						}
					}
				}
			}
			catch
			{
				// Any failure while printing, not only a missing printer (a missing layout too),
				// ends up in this message.
				GlobalMethod.ShowNoPrinter(PrinterDocumentType.Karte);
			}
			// Removing a new delegate for the same target and method detaches the handler, so a
			// reused PrintDocument does not print twice.
			pd.PrintPage -= new PrintPageEventHandler(Karte_PrintPage);
		}
		/// <summary>
		/// ページネイト。
		/// </summary>
		/// <param name="data"></param>
		/// <param name="kpd"></param>
		/// <returns></returns>
		public List<int> Paginate(PatientData data, KartePrintData kpd)
		{
			try
			{
				_sp.SetPatientData(data);
				_kpd = kpd;
				_bPreview = false;
				Load();
				PrintDocument pd = new PrintDocument();
				pd.PrinterSettings.PrinterName = PreferPrinters.GetPrinterName(PrinterDocumentType.Karte);
				//用紙をとりあえずA4に指定する
				foreach (PaperSize ps in pd.PrinterSettings.PaperSizes)
				{
					if (ps.PaperName.IndexOf(Global.Setting.IsB5Karte ? "B5" : "A4") >= 0)
					{
						pd.DefaultPageSettings.PaperSize = ps;
						break;
					}
				}
				//印刷イメージを取得
				Graphics g = MeasurementGraphics.Create(pd.PrinterSettings);
				g.PageUnit = GraphicsUnit.Millimeter;
				return _sp.Paginate(g,GetKartePrintTreatmentArea());
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// カルテの印刷エリアを取得
		/// </summary>
		/// <returns></returns>
		public RectangleF[] GetKartePrintTreatmentArea()
		{
			//1行だけだからGet rectangleで十分
			return new RectangleF[] {
										GetRectangle(_gpd[58],0),
										GetRectangle(_gpd[59],0),
										GetRectangle(_gpd[60],0),
										GetRectangle(_gpd[61],0),
										GetRectangle(_gpd[62],0),
										GetRectangle(_gpd[63],0),
										GetRectangle(_gpd[64],0),
										GetRectangle(_gpd[65],0)
									};
		}
		/// <summary>
		/// Karte_PrintPage
		/// </summary>
		private void Karte_PrintPage(Object sender, PrintPageEventArgs e)
		{
			e.HasMorePages = Print(e.Graphics);
			//プレビュー以外
			if (_bPreview == false)
			{
				// Only real printing changes the flags. A preview keeps HasMorePages so the dialog
				// shows every page.
				if (Global.Setting.ShowPrompt)
				{//本番の場合は指定がないと毎回出るプロンプトを数回に抑える
					_bHasMorePages = e.HasMorePages;
					e.HasMorePages = false;
				}
				else
				{
					_bHasMorePages = false;
				}
			}
		}
	}
}
