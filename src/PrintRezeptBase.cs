using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data.OleDb;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Diagnostics;
using System.Drawing.Printing;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// レセプト印刷ユーティリティクラス
	/// </summary>
	public partial class PrintRezeptBase
	{
		protected const int EKARTE					=   1;
		protected const int NATIONALDISASTERACT		=   2;
		protected const int NATIONALDISASTERACTCOMMENT=	3;
		protected const int MEDICINETEXT			=	5;
		protected const int MEDICINE				=	6;
		protected const int IS						=	7; 
		protected const int DENTURE					=	10; // 義歯
		protected const int HOUSECALL				=	15;	// 往診
		protected const int SUMMARY					=	20;	// 摘要
		protected const int COMMENT					=   100;// Comment

		protected RezeptPrintData					_rpd;
		protected RezeptPrintItemCollection			_rpis;
		private bool								_bDuplex;

		//印刷に必要な変数
		protected PrintForm							_pf;
		protected Graphics							_g;
		protected PrintRezept.RezeptPrintPage		_rpp;
		protected DateTime							_dt;
		protected PrintRezept.RezeptTreatmentPrintngData[] _rtpd;
		protected GlobalPrintngData[]				_gpd;
		protected PrintRezept.RezeptSubtotalPrintngData[]	_rspd;
		protected PrintRezept.RezeptAreaPrintngData[] _rapdArea;
		protected PrintRezept.RezeptAreaPrintngData[] _rapdOther;
		protected bool								_bOverlay;
		protected System.Drawing.Font _font;
		protected System.Drawing.Brush _brush;
		protected System.Drawing.Pen _pen;
		protected RenderRegion						_rr;
		protected PrintRezept.RezeptPrintAreaItemCollection _rpas		= new PrintRezept.RezeptPrintAreaItemCollection();
		protected PrintRezept.RezeptPrintAreaItemCollection _rpasSav	= new PrintRezept.RezeptPrintAreaItemCollection();
		protected PointF							 _ptOffset			= new System.Drawing.PointF();
		protected Regex								 _reg				= new Regex(@"[0-9]+$");
		private SelectedInsurance					_si;
		private string[]							_strCodeNumbers;
		private string								_strInsuranceType;
		private string								_strTargetDate;
		private bool								_bCheckMoreData		= true;


		#region レセ記載
		// OCR記事等のプリントオフセット
		private PrintOffsetItem[] _AreaItems =
			new PrintOffsetItem[]
			{
				new PrintOffsetItem("患者コード",			  16),	//	0
				new PrintOffsetItem("対象年",				  32),	//  1
				new PrintOffsetItem("対象月",				  48),	//	2
				new PrintOffsetItem("県番号",				  64),	//	3
				new PrintOffsetItem("医療機関コード",		  80),	//	4
				new PrintOffsetItem("市町村番号",			  96),	//	5
				new PrintOffsetItem("老人受番号",			 112),	//	6
				new PrintOffsetItem("公費負担者番号",		 128),	//	7
				new PrintOffsetItem("公費受給者番号",		 144),	//	8
				new PrintOffsetItem("保険者番号",			 160),	//	9
				new PrintOffsetItem("給付割合",				 176),	// 10
				new PrintOffsetItem("記号",					 192),	// 11
				new PrintOffsetItem("番号",					 208),	// 12
				new PrintOffsetItem("患者氏名",				 224),	// 13
				new PrintOffsetItem("性別",					 240),	// 14
				new PrintOffsetItem("生年月日",				 256),	// 15
				new PrintOffsetItem("職務上の事由",			 272),	// 16
				new PrintOffsetItem("医院住所1",			 288),	// 17
				new PrintOffsetItem("医院名称1",			 304),	// 18
				new PrintOffsetItem("医院電話1",			 320),	// 19
				new PrintOffsetItem("代表者1",				 608),	// 20
				new PrintOffsetItem("医院住所2",			 640),	// 21
				new PrintOffsetItem("医院名称2",			 656),	// 22
				new PrintOffsetItem("医院電話2",			 672),	// 23
				new PrintOffsetItem("代表者2",				 688),	// 24
				new PrintOffsetItem("開始日(年)",			 336),	// 25
				new PrintOffsetItem("開始日(年)",			 352),	// 26
				new PrintOffsetItem("開始日(日)",			 368),	// 27
				new PrintOffsetItem("実日数",				 384),	// 28
				new PrintOffsetItem("公費実日数",			 720),	// 29
				new PrintOffsetItem("転帰(治癒)",			 400),	// 30
				new PrintOffsetItem("転帰(死亡)",			 416),	// 31
				new PrintOffsetItem("転帰(中止)",			 432),	// 32
				new PrintOffsetItem("提出先",				 448),	// 33
				new PrintOffsetItem("OCR記号",				 464),	// 34
				new PrintOffsetItem("保険種別",				 480),	// 35
				new PrintOffsetItem("保険区分",				 496),	// 36
				new PrintOffsetItem("本人家族",				 512),	// 37
				new PrintOffsetItem("特記事項",				 528),	// 38
				new PrintOffsetItem("補管",					 544),	// 39
				new PrintOffsetItem("歯技工",				 704),	// 40
				new PrintOffsetItem("明細",					 736),	// 41
				new PrintOffsetItem("医管",					 752),	// 42
				new PrintOffsetItem("総指1",				 768),	// 43
				new PrintOffsetItem("総指2",				 784),	// 44
				new PrintOffsetItem("外来環",				 800),	// 45
				new PrintOffsetItem("う蝕無痛",				 816),	// 46
				new PrintOffsetItem("歯援診",				 832),	// 47
				new PrintOffsetItem("GTR",					 848),	// 48
				new PrintOffsetItem("在歯管",				 864),	// 49
				new PrintOffsetItem("OCRエリア1",			 560),	// 50
				new PrintOffsetItem("OCRエリア2",			 576),	// 51
				new PrintOffsetItem("OCRエリア3",			 592),	// 52
				new PrintOffsetItem("助成区分",				 624),	// 53
			};

		//	OCRエリア以外
		private PrintOffsetItem[] _OtherAreaItems =
			new PrintOffsetItem[]
			{
				new PrintOffsetItem("傷病名部位",			1024),	// 0
				new PrintOffsetItem("薬剤点数",				1040),	// 1
				new PrintOffsetItem("薬剤(内服)",			1056),	// 2
				new PrintOffsetItem("薬剤(頓服)",			1072),	// 3
				new PrintOffsetItem("薬剤(外用)",			1088),	// 4
				new PrintOffsetItem("薬剤(注射)",			1104),	// 5
				new PrintOffsetItem("義歯調整(新製)",		1120),	// 6
				new PrintOffsetItem("義歯調整(床裏装)",		1136),	// 7
				new PrintOffsetItem("義歯調整(Ⅰ)",			1152),	// 8
				new PrintOffsetItem("義歯調整(Ⅱ)",			1200),	// 9
				new PrintOffsetItem("義歯調整(年)",			1168),	// 10
				new PrintOffsetItem("義歯調整(月)",			1184),	// 11
				new PrintOffsetItem("合計",					1920),	// 12
				new PrintOffsetItem("一部負担金",			1936),	// 13
				new PrintOffsetItem("公費分点数請求",		2000),	// 14
				new PrintOffsetItem("患者負担金(公)",		1952),	// 15
			};
		#endregion 
		
		//コンストラクタ
		public PrintRezeptBase(DateTime dt) 
		{
			_dt=dt;
			_font = new System.Drawing.Font("ＭＳ Ｐ明朝", 10.0f);
			_brush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
			_pen = new System.Drawing.Pen(_brush, 0.1f);
			_rr = new RenderRegion(_font);
		}

		private void EnsureOverlayForm()
		{
			// レセオーバレイフォームの初期化を必要とされるとき
			// いつでも呼び出すことができます。

			_pf = new PrintForm();
			_pf.LoadForm(GenerationFolder.GetRezeptOverlay(_dt));
			_pf.ParseForm(1);
			_pf.SetCurrent(1);
		}

		private void RenderOverlay(Graphics g)
		{
			EnsureOverlayForm();

			g.TranslateTransform(-5.0f, -5.0f);
			_pf.List[0].RenderOverlay(g);
			g.ResetTransform();
		}

		private void SetOverlayColor(System.Drawing.Color col)
		{
			EnsureOverlayForm();

			_pf.List[0].Layer.SetColor(col);
		}

		private bool RenderBody(Graphics g)
		{
			if(null != _rpp)
			{
				StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
				StringFormat sf2 = new StringFormat(StringFormat.GenericTypographic);

				sf.Alignment=StringAlignment.Near;
				sf.LineAlignment=StringAlignment.Near;
				sf2.Alignment=StringAlignment.Near;
				sf2.LineAlignment=StringAlignment.Near;
				sf2.FormatFlags=StringFormatFlags.NoClip;

				_pf.List[0].Layer.PrintInvalidString(_dt,g);
			
				{
					// サイト描画
					PrintRezept.PrintSites sites = _rpp.GetCurrentSites();
					if(null != sites)
					{
						foreach(PrintRezept.PrintSiteUnitCollection puc in sites)
							_rr.Draw(g,puc,_brush,_pen,puc.Rect,false,KarteRenderType.Print);
					}
				}

				// 診療行為印刷
				if(_rpp.CurrentPage == 0)
				{
					foreach(TreatmentUnit tu in _rpp.TreatmentList)
					{
						PrintRezept.RezeptTreatmentPrintngData rtpd = _rtpd[tu.CodeNumber-1];
						if(rtpd.Enable && tu.Score > 0)
						{
							bool bPrint = true;
							string strPrintString = "";

							float x = rtpd.X / 10.0f;
							float y = rtpd.Y / 10.0f;
							switch(rtpd.Format)
							{
								case RezeptTreatmentFormat.ScoreMultiple:
								case RezeptTreatmentFormat.TextScoreMultiple:
								case RezeptTreatmentFormat.Text:
								case RezeptTreatmentFormat.Score:
								{
									strPrintString = MakeTreatmentString(rtpd,tu);
									break;
								}
								case RezeptTreatmentFormat.MarkScore:
								{
									g.DrawString("○",_font,_brush,x,y,sf);
									strPrintString = tu.Score.ToString("#,##0");
									x += rtpd.Option / 10.0f;
									break;
								}
								case RezeptTreatmentFormat.PlusScore:
								{
									g.DrawString("＋",_font,_brush,x,y,sf);
									strPrintString = tu.Score.ToString("#,##0");
									x += rtpd.Option / 10.0f;
									break;
								}
								case RezeptTreatmentFormat.MarkScoreMultiple:
								{
									g.DrawString("○",_font,_brush,x,y,sf);
									strPrintString = tu.Score.ToString("#,##0")+"×"+tu.Multiple.ToString();
									x += rtpd.Option / 10.0f;
									break;
								}
								case RezeptTreatmentFormat.XRay:
								{
									g.DrawString(Util.NormalizeDigitString(tu.Text),_font,_brush,x,y,sf);
									strPrintString = tu.Score.ToString("#,##0");
									x += rtpd.Option / 10.0f;
									break;
								}
								case RezeptTreatmentFormat.ScoreMultipleRegionDateInSummary:
								{
									strPrintString = tu.Score.ToString("#,##0")+"×"+tu.Multiple.ToString();
									break;
								}
								default:
								{
									bPrint = false;
									break;
								}
							}
							if( bPrint && "" != strPrintString )
							{
								switch(rtpd.Location)
								{
									case RezeptTreatmentLocation.Absolute:
									{
										if(rtpd.Size > 0)
										{
											Matrix org = null;
											PointF pt = new PointF(x,y);
											float fAdjust = rtpd.Size/100.0f;
											org=g.Transform;
											g.ScaleTransform(fAdjust,1.0f);
											pt.X /= fAdjust;
											g.DrawString(strPrintString,_font,_brush,pt,sf);
											if(null != org)
											{
												g.ResetTransform();
												g.Transform=org;
											}
										}
										else
										{
											g.DrawString(strPrintString,_font,_brush,x,y,sf);
										}
										break;
									}
								}
							}
						}
					}
					// Subtotalの描画
					foreach(PrintRezept.RezeptPrintSubtotalItem rpsi in _rpp.Subtotals)
					{
						if(rpsi.Score > 0)
						{
							string str = rpsi.Score.ToString("#,##0").PadLeft(7,' ');
							g.DrawString(str,_font,_brush,rpsi.Point,sf);
						}
					}
				
					// amountの描画
					int iAmount = _rpd.GetAmount();
					// 公費負担者番号がある場合
					if(_rpd.Outline[7].Length > 0)
					{
						if(_rpd.Outline[36].IndexOf(@"22併") >= 0 && iAmount > 0)
						{
							PrintRezept.RezeptAreaPrintngData rapd = _rapdOther[HOUSECALL];
							g.DrawString(iAmount.ToString("#,##"),_font,_brush,rapd.GetRectangleF(),sf);
						}
					}
					else if(iAmount > 0 && _rpd.Certificate !=Certificates.JanuaryDisplay)
					{
						PrintRezept.RezeptAreaPrintngData rapd = _rapdOther[13];
						g.DrawString(iAmount.ToString("#,##").PadLeft(7,' '),_font,_brush,rapd.GetRectangleF(),sf);
					}

					// totalscoreの描画
					if(_rpp.TotalScore > 0)
					{
						// totalscoreの描画位置の格納変数
						bool bAlonePublicExpenseModify  = (_rpd.Outline[35] == "2公費" && _rpd.Outline[36] == "1単独");
						int iClaimRezeptTotalPointsRow	= (bAlonePublicExpenseModify ? 14 : 12);
						PrintRezept.RezeptAreaPrintngData rapd = _rapdOther[iClaimRezeptTotalPointsRow];
						string str;
						if(rapd.Enable)
						{
							Matrix org = null;
							PointF pt = new PointF(rapd.X/10.0f,rapd.Y/10.0f);
							if(rapd.Size > 0)
							{
								float fZoom=rapd.Size/100.0f;
								org=g.Transform;
								g.ScaleTransform(fZoom,fZoom);
								pt.X /= fZoom;
								pt.Y /= fZoom;
							}
							str=_rpp.TotalScore.ToString("#,##0").PadLeft(7,' ');
							g.DrawString(str,_font,_brush,pt,sf);
							if(null != org)
							{
								g.ResetTransform();
								g.Transform=org;
							}
						}
					}

					//　薬剤名描画
					if( "" != _rpp.MedicineText)
					{
						PrintRezept.RezeptAreaPrintngData rapd = _rapdOther[1];
						g.DrawString(_rpp.MedicineText,_font,_brush,rapd.GetRectangleF(),sf);	//　薬剤名
						if(_rpp.MedicineScore[1] > 0)
						{
							rapd = _rapdOther[2];
							g.DrawString("○",_font,_brush,rapd.GetRectangleF(),sf);
						}
						if(_rpp.MedicineScore[2] > 0)
						{
							rapd = _rapdOther[3];
							g.DrawString("○",_font,_brush,rapd.GetRectangleF(),sf);
						}
						if(_rpp.MedicineScore[3] > 0)
						{
							rapd = _rapdOther[4];
							g.DrawString("○",_font,_brush,rapd.GetRectangleF(),sf);
						}
						if(_rpp.MedicineScore[5] > 0)
						{
							rapd = _rapdOther[5];
							g.DrawString("○",_font,_brush,rapd.GetRectangleF(),sf);
						}
					}

				}

				// ここからOCR出力とコメント
				foreach(PrintRezept.RezeptPrintAreaCollectionList lists in _rpp.Areas.Values)
				{
					if(_rpp.CurrentPage < lists.Count)
					{
						PrintRezept.RezeptPrintAreaCollection list = lists[_rpp.CurrentPage];
						foreach(PrintRezept.RezeptPrintArea area in list)
						{
							PrintRezept.RezeptPrintAreaItemCollection rpac = area.ItemList;

							Matrix org = null;
							if(list.Scale > 0)
							{
								org=g.Transform;
								float fZoom=list.Scale/100.0f;
								g.ScaleTransform(fZoom,fZoom);
							}

							// アイテムを描画
							foreach(PrintRezept.RezeptPrintAreaItem pai in rpac)
							{
								switch(pai.Type)
								{
									case PrintRezept.RezeptPrintAreaItemType.Text:
									{
										GlobalMethod.DrawString(g,pai.Text,_font,_brush,pai.Rectangle,sf2,KarteRenderType.Print);
										break;
									}
									case PrintRezept.RezeptPrintAreaItemType.MixDrug:
									{
										SizeF szf_test = g.MeasureString("W",_font,pai.Rectangle.Size,sf);
										string strDosage;
										int iCountDays;
										GlobalMethod.RenderMixedDrug(g,pai.Rectangle,(MedicineRecordBaseCollection)pai.Data,szf_test.Height,_font,_pen,_brush,KarteRenderType.Print,new DateTime(),out strDosage,out iCountDays);
										break;
									}
									case PrintRezept.RezeptPrintAreaItemType.ToothText:
									{
										StringFormat stringFormat = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
										stringFormat.Alignment = StringAlignment.Near;
										stringFormat.LineAlignment = StringAlignment.Center;
										stringFormat.FormatFlags=StringFormatFlags.NoClip;
										float fMaxLen = 0;
										if(null != pai.Tag && typeof(float)==pai.Tag.GetType())
											fMaxLen = (float)pai.Tag;
										GlobalMethod.DrawComment(g,_font,_brush,_pen,stringFormat,_rr,pai.Rectangle,(ArrayList)pai.Data,KarteRenderType.Print,false,fMaxLen);
										break;
									}
								}
							}

							if(null != org)
							{
								g.ResetTransform();
								g.Transform=org;
							}
						}
					}
				}// コメント・OCR出力ここまで
				
				_rpp.CurrentPage++;

				return (_rpp.Page > _rpp.CurrentPage);
			}
			return false;
		}

		/// <summary>
		/// このZ診療行為を帳票上に表示すべき文字列に変換する。
		/// </summary>
		/// <param name="rtpd">印刷設定</param>
		/// <param name="tu">診療情報</param>
		private string MakeTreatmentString(PrintRezept.RezeptTreatmentPrintngData rtpd,TreatmentUnit tu)
		{
			string strReturn = "";

			TreatmentItem treat = MasterBase.Master.Treatment.GetTreatmentItem(tu.CodeNumber);
			if(treat != null && "" != treat.CustomFormat)
			{
				strReturn = treat.CustomFormat;
				strReturn = strReturn.Replace("%n",tu.Text);
				strReturn = strReturn.Replace("%s",tu.Score.ToString("#,##0"));
				strReturn = strReturn.Replace("%m",tu.Multiple.ToString());
				strReturn = strReturn.Replace("%d","");
				strReturn = strReturn.Replace("%r","");
				return strReturn;
			}
		
			switch(rtpd.Format)
			{
				case RezeptTreatmentFormat.ScoreMultiple:
				{
					strReturn = tu.Score.ToString("#,##0")+"×"+tu.Multiple.ToString();
					break;
				}
				case RezeptTreatmentFormat.TextScoreMultiple:
				{
					strReturn = tu.Text+" "+tu.Score.ToString("#,##0")+"×"+tu.Multiple.ToString();
					break;
				}
				case RezeptTreatmentFormat.Text:
				{
					strReturn = tu.Text;
					break;
				}
				case RezeptTreatmentFormat.Score:
				{
					strReturn = tu.Score.ToString("#,##0");
					break;
				}
			}
			return strReturn;
		}


		public void SetRezeptPrintData(RezeptPrintData rpd)
		{
			if(_rpd != rpd)
			{
				_rpd=rpd;
				_rpas.Clear();
				_rpp=null;
			}
		}

		public ArrayList GetToothCollection(ref string strMove)
		{
			ArrayList sogemCollection = new ArrayList();
			string str;

			DateTime DateHomonEnd = new DateTime();				// 対象年齢に達する日
			DateTime dtMonthEnd = new System.DateTime(_rpd.TargetDate.Year,_rpd.TargetDate.Month,1).AddMonths(1).AddDays(-1);	// 記載月末日
			Profile pfHomonEnd = _rpd.Karte.Profiles.GetProfile(dtMonthEnd);	
			const int		iHomonThresholdAge		= 6;									// 訪問診療対象者の年齢を開示する閾値
			if( null != pfHomonEnd )
			{
				DateTime dtHomonBirthday = (DateTime)pfHomonEnd.GetProfileItemValue("Birthday");
				int iRest;
				int iAge = Util.Age(dtMonthEnd,dtHomonBirthday,out iRest);
								
				if( iAge == iHomonThresholdAge && iRest == 0 )	//年齢が対象以上になる日付の抽出
				{
					if(_rpd.TargetDate.Month == dtHomonBirthday.Month)
					{
						try
						{
							DateHomonEnd = new DateTime(_rpd.TargetDate.Year, _rpd.TargetDate.Month, dtHomonBirthday.Day);
						}
						catch
						{
						}
					}
				}
			}
			
			foreach(DailyUnit du in _rpd.DailyUnitList)
			{
				foreach(CureUnit cu in du.CureUnitList)
				{
					foreach(DiagnosisUnit diagn in cu.DiagnosisUnitList)
						if(diagn.Sites.Count > 0 && !diagn.Sites[0].NotPrintRezept)
							sogemCollection.Add(diagn.Sites);
				}
			}

			// 複数歯に対する請求を服務桁に併記する対象歯だけがある単独歯の病名部位を除外する(SystemID:2409)
			List<SiteUnitCollection> lstMultiToothSite		= new List<SiteUnitCollection>();
			{
				// 複数歯の列を抽出
				foreach(SiteUnitCollection suc in sogemCollection)
					if(1<suc.Count && !suc[suc.Count-1].Auxiliary)
						lstMultiToothSite.Add(suc);

				// 複数歯の服務桁に単独歯を併記する対象となるの単独歯を抽出
				List<SiteUnitCollection> lstNumbered	= new List<SiteUnitCollection>();
				
				foreach( SiteUnitCollection sucSingleTooth in sogemCollection )
					foreach(SiteUnitCollection sucMultiToothSite in lstMultiToothSite)
						if(sucSingleTooth != sucMultiToothSite && 1==sucSingleTooth.Count && sucSingleTooth.ContainDiseaseSameTeeth(sucMultiToothSite))
							lstNumbered.Add(sucSingleTooth);
				
				// 抽出された単独歯を除外する。
				foreach(SiteUnitCollection sucNumbered in lstNumbered)
				{
					foreach(DailyUnit du in _rpd.DailyUnitList)
					{
						foreach(CureUnit cu in du.CureUnitList)
						{
							foreach(DiagnosisUnit diagn in cu.DiagnosisUnitList)
								if(sucNumbered == diagn.Sites)
									diagn.Sites.Clear();
						}
					}
				}

				sogemCollection.Clear();
			}

			// 部位が同じで処置が違う場合(CR収復排除ロジック)
			// うまいロジックが立てられない。。。ここを参照すると同じ総コレが複数現れる。
			for(int iDailyUnitListCount = 0;iDailyUnitListCount<_rpd.DailyUnitList.Count;iDailyUnitListCount++)
			{
				DailyUnit du = _rpd.DailyUnitList[iDailyUnitListCount];
	
				if(DateHomonEnd.Ticks > 0 && strMove == null)
				{
					if(du.CureDate.Date >= DateHomonEnd.Date)
					{
						if(0 == iDailyUnitListCount)
						{
							DateHomonEnd = new DateTime();
						}
						else
						{
							strMove = string.Format("{0} {1}歳",Util.DateStringFromObject(du.CureDate,"m"),iHomonThresholdAge);
						}
					}
				}


				foreach(CureUnit cu in du.CureUnitList)
				{
					foreach(DiagnosisUnit diagn in cu.DiagnosisUnitList)
					{
						SiteUnitCollection suc = new SiteUnitCollection();
						foreach(SiteUnit site in diagn.Sites)
						{
							if(!site.NotPrintRezept)
							{
								SiteUnit su = new SiteUnit(site);
								su.DiseaseUnitList.Clear();

								bool include = site.DiseaseUnitList.Count > 0 || site.Auxiliary;

								foreach(DiseaseUnit du2 in site.DiseaseUnitList)
								{
									str = MasterBase.Master.GetDiseaseName(du2.CodeNumber,MasterName.Rezept);

									DiseaseItem di = MasterBase.Master.GetDiseaseItem(du2.CodeNumber);
									if(di != null && !di.NotPrintRezept)
									{
										include = di.OwnExpense == false;
										if(include)
										{
											DiseaseUnit du3 = new DiseaseUnit(du2.CodeNumber,str);
											du3.Appendix = du2.Appendix;
											du3.Prefix = du2.Prefix;

											DiseaseGroup dg = MasterBase.Master.DiseaseGroup.GetDiseaseGroup("P");
											bool antagonistic = dg.Contain(du2.CodeNumber);
											if(!antagonistic)
											{
												dg = MasterBase.Master.DiseaseGroup.GetDiseaseGroup("G");
												antagonistic = dg.Contain(du2.CodeNumber);
											}
											if(antagonistic)
											{
												su.Teeth.Clear();
												su.Teeth.Add(_rpd.Karte.CollectPTeeth(dtMonthEnd));	// 歯式の清掃をあわせて印刷
												foreach(ToothSite ts in _rpd.Karte.GetPExceptionTeeth(dtMonthEnd))
													su.Teeth.Remove(ts);
											}

											if(di.NotPrintTeethNumber)
												su.Teeth.Clear();

											su.DiseaseUnitList.Add(du3);
										}
									}
									else
									{
										include = false;
									}
								}

								if(include)
									suc.Add(su);
								else
									su.DiseaseUnitList.Clear();
							}
						}
						bool merge =	true;
						foreach(SiteUnitCollection su in sogemCollection)
						{
							if(su.ExactlySame(suc))
							{
								su.MergeHemisection(suc);
								merge = false;
								break;
							}
							else if(su.Equal(suc,true))
							{
								bool bNoMerge = false;
								foreach(SiteUnit st in su)
								{
									foreach(DiseaseUnit du2 in st.DiseaseUnitList)
									{
										DiseaseItem di = MasterBase.Master.GetDiseaseItem(du2.CodeNumber);
										if(di != null && !di.Merge)
										{
											foreach(SiteUnitCollection x in sogemCollection)
											{
												if(x.ExactlySame(suc))
												{
													merge = false;
													break;
												}
											}
										
											bNoMerge = true;
											break;
										}
									}
									if(bNoMerge)
										break;
								}
								if(bNoMerge)
									break;
								for(int i=0;i<su.Count;i++)
									su[i].Teeth.Merge(suc[i].Teeth);
								su.MergeHemisection(suc);
								merge = false;
								break;
							}
						}
						if(merge)
							sogemCollection.Add(suc);
					}
				}
			}

			return sogemCollection;
		}

				
		private void AddOtherAreaComment(Graphics g,RezeptTreatmentLocation rtl,int[] iCodeNumbers)
		{
			TreatmentRowCollection trc = _rpd.GetOtherAreaComment(iCodeNumbers);
			foreach(TreatmentRow tr in trc)
			{
				AddPrintAreaItem(g,
					GetRezeptPrintAreaCollection(rtl),
					_rapdArea[(int)rtl-1],
					rtl,
					tr.Comment,
					0);
			}
		}
		private void PushSummaryList()
		{
			_rpasSav.Clear();
			foreach(PrintRezept.RezeptPrintAreaItem rpai in _rpas)
			{
				_rpasSav.Add(new PrintRezept.RezeptPrintAreaItem(rpai));
			}
		}

		private void PopSummaryList()
		{
			_rpas.Clear();
			foreach(PrintRezept.RezeptPrintAreaItem rpai in _rpasSav)
			{
				_rpas.Add(rpai);
			}
		}

		private void AddSummaryLine(string str,object tag,KarteComment kc)
		{
			PrintRezept.RezeptPrintAreaItem rpai = new PrintRezept.RezeptPrintAreaItem();
			rpai.Data = str;
			AddSummaryLine(rpai,tag,kc);
		}

		private void AddSummaryLine(PrintRezept.RezeptPrintAreaItem rpai,object tag,KarteComment kcParam)
		{
			foreach(PrintRezept.RezeptPrintAreaItem rpai2 in _rpas)
			{
				if(rpai.Type == rpai2.Type)
				{
					if(rpai.Type == PrintRezept.RezeptPrintAreaItemType.ToothText)
					{
						if(rpai2.Data is KarteComment && rpai.Data is KarteComment)
						{
							KarteComment kc1 = rpai.Data as KarteComment;
							KarteComment kc2 = rpai2.Data as KarteComment;
							if(kc1.EqualNoException(kc2)) return;
						}
					}
					if(rpai.Type == PrintRezept.RezeptPrintAreaItemType.Text)
					{
						if(rpai2.Data is string && rpai.Data is string)
						{
							if(rpai.Text == rpai2.Text)
							{
								return;
							}
						}
					}
				}
			}
			// 摘要行はTagで診療点数摘要をつかない場合を指定できる。
			PrintRezept.RezeptPrintAreaItem rpai3 = new PrintRezept.RezeptPrintAreaItem(rpai);
			rpai3.Tag = tag;
			_rpas.Add(rpai3);
			if(null != kcParam && "未来院"!=kcParam.Text)
				_rpd.KarteComments.Add(kcParam);
		}


		private void FormatSummaryLine(Graphics g,int iScale)
		{
			PrintRezept.RezeptAreaPrintngData rapd = _rapdArea[6];
			RectangleF rf = rapd.GetRectangleF();
			PrintRezept.RezeptPrintArea area = GetRezeptPrintArea(RezeptTreatmentLocation.Summary);
			PrintRezept.RezeptPrintAreaCollection collist = GetRezeptPrintAreaCollection(RezeptTreatmentLocation.Summary);

			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
			sf.Alignment=StringAlignment.Near;
			sf.LineAlignment=StringAlignment.Near;
			sf.FormatFlags=StringFormatFlags.NoClip;

			Matrix org = null;
			float fZoom=0;
			if(0 == iScale)
				iScale=rapd.Size;

			if(iScale > 0)
			{
				collist.Scale=iScale;		//	後工程で使われるScaleの値を設定
				fZoom=iScale/100.0f;
				org=g.Transform;
				g.ScaleTransform(fZoom,fZoom);
				rf=GlobalMethod.ScaleRectangle(rf,fZoom);
			}
				
			SizeF szf_height = g.MeasureString("W",_font,rf.Size,sf);
			
			_rpas.Sort(new SummaryLineCompare());

			foreach(PrintRezept.RezeptPrintAreaItem rpai in _rpas)
			{
				object objTemp = rpai.Data;
				
				SizeF szf = GetItemSize(g,rpai,rf,szf_height.Height,sf);

				area = GetRezeptPrintArea(RezeptTreatmentLocation.Summary);
				float fUpPos = area.ItemList.GetHeight();
				rpai.Rectangle = new RectangleF(rf.X,rf.Y+fUpPos,szf.Width,szf.Height);
				if(szf.Height < rf.Height - fUpPos)
				{
					area.Rectangle=new RectangleF(rf.X,rf.Y,szf.Width,szf.Height);
					area.ItemList.Add(rpai);
				}
				else
				{
					collist = GetRezeptPrintAreaCollection(RezeptTreatmentLocation.Summary);
					SizeF szPrev = collist.GetSize();
#if DEBUG
					System.Diagnostics.Debug.WriteLine("収まらない　ずらし前"+rf.ToString());
					System.Diagnostics.Debug.WriteLine(szPrev.ToString());
#endif
					rf=GlobalMethod.ScaleRectangle(rapd.GetRectangleF(),fZoom);
					rf.X+=szPrev.Width;
					rf.Width-=szPrev.Width;

					rpai.Data=objTemp;

#if DEBUG
					System.Diagnostics.Debug.WriteLine("収まらない　ずらし後"+rf.ToString());
#endif
					szf=GetItemSize(g,rpai,rf,szf_height.Height,sf);
					if(!szf.IsEmpty && szf.Width < rf.Width && szf.Height < rf.Height)
					{
						area = new PrintRezept.RezeptPrintArea();
						area.Rectangle=rf;

						rpai.Rectangle=new RectangleF(rf.X,rf.Y,szf.Width,szf.Height);
						area.ItemList.Add(rpai);
						collist.Add(area);
					}
					else	// やっぱり収まらない。→ずらした分加えて別の行として追加する。
					{
						rf=GlobalMethod.ScaleRectangle(rapd.GetRectangleF(),fZoom);
						rpai.Data=objTemp;
						szf=GetItemSize(g,rpai,rf,szf_height.Height,sf);
						rpai.Rectangle=rf;
#if DEBUG
						System.Diagnostics.Debug.WriteLine("収まらない　新規エリア作成");
#endif
						AddRezeptPrintAreaItemCollection(rpai,rf,RezeptTreatmentLocation.Summary);
						collist = GetRezeptPrintAreaCollection(RezeptTreatmentLocation.Summary);
						collist.Scale = iScale;
					}
				}	
			}

			if(null != org)
			{
				g.ResetTransform();
				g.Transform=org;
			}
		}

		private SizeF GetItemSize(Graphics g,PrintRezept.RezeptPrintAreaItem rpai,RectangleF rect,float dyBase,StringFormat sf)
		{
			switch(rpai.Type)
			{
				case PrintRezept.RezeptPrintAreaItemType.Text:
				{
					return g.MeasureString(rpai.Data.ToString(),_font,rect.Size,sf);
				}
				case PrintRezept.RezeptPrintAreaItemType.MixDrug:
				{
					string strDosage;
					int iCountDays;
					return GlobalMethod.RenderMixedDrug(g,rect,(MedicineRecordBaseCollection)rpai.Data,dyBase,_font,_pen,_brush,KarteRenderType.Paginate,_dt,out strDosage,out iCountDays);
				}
				case PrintRezept.RezeptPrintAreaItemType.ToothText:
				{
					ArrayList alNew = new ArrayList();
					sf.LineAlignment = StringAlignment.Center;
					SizeF sz = GlobalMethod.FormatComment(g,(KarteComment)rpai.Data,_font,_brush,_pen,sf,_rr,rect.Width,rect.Width,alNew,0.0f,KarteRenderType.Print);
					rpai.Data = alNew;
					return sz;
				}
			}
			return new SizeF();
		}

		private void AddSubtotal(int iScore,float x,float y)
		{
			foreach(PrintRezept.RezeptSubtotalPrintngData rspd in _rspd)
			{
				float startY=rspd.StartY / 10.0f;
				float endY=rspd.EndY / 10.0f;
				if(y >= startY && y <= endY)
				{
					float pointX = rspd.X / 10.0f;
					float pointY = rspd.Y / 10.0f;

					_rpp.TotalScore += iScore;

					foreach(PrintRezept.RezeptPrintSubtotalItem rpsi in _rpp.Subtotals)
					{
						PointF pt = rpsi.Point;
						if(pt.X == pointX)
						{
							if(rpsi.Point.Y == pointY)
							{
								rpsi.Score += iScore;
								return;
							}
						}
					}
					PrintRezept.RezeptPrintSubtotalItem rpsi2 = new PrintRezept.RezeptPrintSubtotalItem(new PointF(pointX,pointY),iScore);
					_rpp.Subtotals.Add(rpsi2);
					break;
				}
			}
		}

		// rpd　上から順に巡回ルール変更
		private void MergeTreatmentUnit(Graphics g,TreatmentUnit tu)
		{
			PrintRezept.RezeptTreatmentPrintngData rtpd = _rtpd[tu.CodeNumber-1];
			if(rtpd.Enable)
			{
				TreatmentUnit tu2 = new TreatmentUnit(tu);
				tu2.Text=MasterBase.Master.Treatment.GetName(_dt,tu.CodeNumber,MasterName.Rezept);

				switch(rtpd.Location)
				{
					case RezeptTreatmentLocation.Absolute:
					{
						// 電話初診と初診はは初診に併算
						if(tu2.CodeNumber==34)
						{
							foreach(TreatmentUnit tu4 in _rpp.TreatmentList)
							{
								if(tu4.CodeNumber==1)
								{
									AddSubtotal(tu2.Multiple * tu2.Score,rtpd.X/10.0f,rtpd.Y/10.0f);
									tu4.Score += tu2.Score;
									PrintRezept.RezeptPrintAreaItem rpai = new PrintRezept.RezeptPrintAreaItem();
									rpai.Data = "(電)";
									AddSummaryLine(rpai,1,null);
									return;
								}
							}
						}
						else if(tu2.CodeNumber==90)
						{
							foreach(TreatmentUnit tu4 in _rpp.TreatmentList)
							{
								if(tu4.CodeNumber==51)
								{
									AddSubtotal(tu2.Multiple * tu2.Score,rtpd.X/10.0f,rtpd.Y/10.0f);
									tu4.Score += tu2.Score;
									PrintRezept.RezeptPrintAreaItem rpai = new PrintRezept.RezeptPrintAreaItem();
									rpai.Data = "(明)";
									AddSummaryLine(rpai,1,null);
									return;
								}
							}

						}
						else if(tu2.CodeNumber==1077)
						{	// 特定薬剤部位。もともと手術にある補綴処置のうち、診療明細書だけ処置欄に記載する。
							foreach(PrintRezept.RezeptTreatmentPrintngData rtpd2 in _rtpd)
							{
								if(rtpd2.Location==RezeptTreatmentLocation.TreatmentOperation)
								{
									PrintRezept.RezeptAreaPrintngData rapd2 = _rapdArea[(int)rtpd2.Location-1];
									PrintRezept.RezeptPrintAreaCollection rpac = GetRezeptPrintAreaCollection(rtpd2);
									AddPrintAreaItem(g,rpac,rtpd2,rapd2,tu2);
									break;
								}
							}
						}
						bool bMerge = false;
						// 同じ診療行為があるか？
						foreach(TreatmentUnit tu3 in _rpp.TreatmentList)
						{
							if(tu3.CodeNumber == tu2.CodeNumber)
							{
								if(GlobalMethod.IsComment(tu2.CodeNumber) || tu2.Score>0)
								{
									TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tu2.CodeNumber);
									if(null == ti || ti.Disabled || RezeptTreatmentLocation.Absolute ==  ti.Location)
										break;

									PrintRezept.RezeptTreatmentPrintngData rtpd2 = _rtpd[tu2.CodeNumber-1];
									PrintRezept.RezeptTreatmentPrintngData rtpd3=new PrintRezept.RezeptTreatmentPrintngData(rtpd2.Enable, rtpd2.X, rtpd2.Y, ti.Location,rtpd2.Format,rtpd2.Option,rtpd2.Size);
									rtpd3.Format=RezeptTreatmentFormat.TextScoreMultiple;
									PrintRezept.RezeptAreaPrintngData rapd = _rapdArea[(int)ti.Location-1];
									PrintRezept.RezeptPrintAreaCollection rpac = GetRezeptPrintAreaCollection(rtpd3);
									AddPrintAreaItem(g,rpac,rtpd3,rapd,tu2);
									bMerge = true;
									break;
								}
							}
						}
						
						if(!bMerge)
						{
							_rpp.TreatmentList.Add(tu2);
							AddSubtotal(tu2.Multiple * tu2.Score,rtpd.X/10.0f,rtpd.Y/10.0f);
						}
						
						// タグの場合岩部摘要欄に添え書き
						if(rtpd.Format == RezeptTreatmentFormat.ScoreMultipleRegionDateInSummary)
						{
							// ローカルメソッドへ移管
							AddTeethTextSummary(tu.Sites,_rpd.GetTreatmentDateString(tu.CodeNumber),tu.Text,true,DENTURE);
						}
					
						break;
					}
					default:
					{
						if(GlobalMethod.IsDirectCapping(tu2.CodeNumber))	// 直接覆髄は健全な歯に対して算定を行った場合摘要欄に記載
						{
							// 直接覆髄診療行為情報を取得。
							DiagnosisUnit du = _rpd.Karte.GetDiagnosisUnit(_rpd.TargetDate,1136);
							if(null != du && 1==du.Sites.Count)
							{
								string strDate = Util.DateStringFromObject(du.CureDate,"m");	// 摘要に書く日付がN年度(H17.1)なので修正。0円1次は元のままで記載されていく。他行では変更してない。
								string strTreat=MasterBase.Master.Treatment.GetName(du.CureDate,1136,MasterName.Rezept);	
								AddTeethTextSummary(du.Sites,strDate,strTreat,false,SUMMARY);
							}
						}


						PrintRezept.RezeptAreaPrintngData rapd = _rapdArea[(int)rtpd.Location-1];
						if(rapd.Enable)
						{
							PrintRezept.RezeptPrintAreaCollection rpac = GetRezeptPrintAreaCollection(rtpd);
							switch(rtpd.Location)
							{
								case RezeptTreatmentLocation.SimpleExamine:			//初診
								case RezeptTreatmentLocation.ComplexExamine:		//再診
								{
									AddPrintAreaItem(g,rpac,rtpd,rapd,tu2);
									break;
								}
								case RezeptTreatmentLocation.XRay:					//エックス線写真診断料
								case RezeptTreatmentLocation.TreatmentOperation:	//手術
								case RezeptTreatmentLocation.Anesthesia:			//麻酔
											//歯冠修復・欠損補綴 1」、「3」、「4 は通常印刷
											//歯冠修復・欠損補綴 2 は3回算定する可能性
											//を考慮して摘要欄に記載。
								case RezeptTreatmentLocation.ToothRestoration:		//歯冠修復・欠損補綴
								case RezeptTreatmentLocation.General:				//処置
								case RezeptTreatmentLocation.ConsultancyFee1:		//在宅療養指導管理料1
								case RezeptTreatmentLocation.ConsultancyFee2:		//口腔管理体制強化加算
								case RezeptTreatmentLocation.EMR:					//医療情報取得加算
								case RezeptTreatmentLocation.ReSimpleExamine:		
								case RezeptTreatmentLocation.ReComplexExamine:		
								case RezeptTreatmentLocation.Imp:					
								case RezeptTreatmentLocation.BT:					
								case RezeptTreatmentLocation.TF:					
								{
									AddPrintAreaItem(g,rpac,rtpd,rapd,tu2);
									break;
								}
								case RezeptTreatmentLocation.ArtificialTooth:
								{
									AddArtificialTooth(g,rpac,rtpd,rapd,tu2);
									break;
								}
								case RezeptTreatmentLocation.Summary:				//摘要
								{
									// マスタを引く
									if(!GlobalMethod.IsRezeptPrintException(tu2.CodeNumber))
									{
										TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tu2.CodeNumber);
										if(ti != null && RezeptTreatmentLocation.Absolute ==  ti.Location)
										{
											// 義歯床、義歯修理
											int	iGovCodeNumber = 0;
											if(ti.UniversalTreatmentRecords.Length == 1)
											{
												iGovCodeNumber = ti.UniversalTreatmentRecords[0].CodeNumber;
											}
											string strName = tu2.Text;
											if(tu2.CodeNumber == 4231 || tu2.CodeNumber == 4230)
											{
												strName += " "+_rpd.DailyUnitList.GetDateString(tu2.CodeNumber);
											}
											else if(true== ti.PrintTooth)
											{
												if(4321==tu2.CodeNumber)	// 義歯の修理であれば、
												{
													DateTime dtMin = _rpd.TargetDate;
													DateTime dtNext = (new DateTime( dtMin.Year, _rpd.TargetDate.Month, 1 )).AddMonths(1);
													DateTime dt2= _rpd.Karte.GetTreatmentDate(dtNext,tu2.CodeNumber);
													if(dt2.Ticks > 0)
													{
														DateTime dt = _rpd.Karte.CheckProsthesisManage(tu2.Sites,dt2);
														if(dt.Ticks > 0)
														{
															strName += "(" + Util.DateStringFromObject(dt,"D") + ") " + Util.DateStringFromObject(dt2,"D") + "再装着 ";
														}
													}
												}
												AddTeethTextSummary(tu2.Sites,strName,SUMMARY,iGovCodeNumber);
											}
											else
											{
												KarteComment kc= new KarteComment(strName);
												if(iGovCodeNumber > 0)
													kc.GovernmentMasterCodenumber=iGovCodeNumber;

												AddSummaryLine(strName,SUMMARY,kc);
											}
										}
									}
									break;
								}
							}
						}
						break;
					}
				}
			}//if(rtpd.Enable)


		}

		// 歯を含む摘要欄への記載
		private void AddTeethTextSummary(SiteUnitCollection sites,string strDate,string strTreatment,bool bParentheses,object objTag)
		{
			KarteComment kc = new KarteComment();
			kc.Sites=sites;
			kc.Text += strTreatment;
			if(bParentheses)
			{
				kc.Text += "(";
			}
			else
			{
				kc.Text += " ";
			}
			kc.Text += "☆ "+strDate+"算定";
			if(bParentheses)
			{
				kc.Text += ")";
			}
			AddTeethTextSummary(kc,objTag);
		}
		// 歯を含む摘要欄への記載
		private void AddTeethTextSummary(SiteUnitCollection sites,string strTreatment,object objTag,int iGovCodeNumber)
		{
			KarteComment kc = new KarteComment();
			kc.Sites=sites;
			kc.GovernmentMasterCodenumber = iGovCodeNumber;
			kc.Text="☆ "+strTreatment;
			AddTeethTextSummary(kc,objTag);
		}
		// 歯を含む摘要欄への記載
		private void AddTeethTextSummary(KarteComment kc,object objTag)
		{
			PrintRezept.RezeptPrintAreaItem rpai = new PrintRezept.RezeptPrintAreaItem();
			rpai.Data=kc;
			AddSummaryLine(rpai,objTag,kc);
		}


		private void AddPrintAreaItem(Graphics g,PrintRezept.RezeptPrintAreaCollection rpas,PrintRezept.RezeptTreatmentPrintngData rtpd,PrintRezept.RezeptAreaPrintngData rapd,TreatmentUnit tu)
		{
			// 出力文字の作成
			TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tu.CodeNumber);
			string str;
			switch(rtpd.Format)
			{
				case RezeptTreatmentFormat.TextScoreMultipleDateInSummary:
				{
					// 歯は記載しないで算定日付を記載する。
					str = _rpd.GetTreatmentDateString(tu.CodeNumber);
					if(""!=str)
					{																					// 摘要に書く日付がN年度(H17.1)なので修正。
						str=tu.Text+"("+str+")";
						if(GlobalMethod.IsCareInfomation(tu.CodeNumber))
						{
							str=str + " " + _rpd.GetCorrespondingComment(tu.CodeNumber);
						}

						AddSummaryLine(str,SUMMARY,new KarteComment(str));
					}
					str=tu.Text+" "+tu.Score.ToString("#,##0")+"×"+tu.Multiple.ToString();
						
					break;
				}
				case RezeptTreatmentFormat.TextScoreMultipleDate:
				{
					str = _rpd.GetTreatmentDateString(tu.CodeNumber);
					str=tu.Text+" "+tu.Score.ToString("#,##0")+"×"+tu.Multiple.ToString()+" ("+str+"算定)";
					break;
				}
				default:
				{
					str = MakeTreatmentString(rtpd,tu);
					break;
				}
			}

			if(null != ti && ti.PrintTooth)
			{
				//歯を含む診療行為(補綴は除く)
				KarteComment kc = new KarteComment();
				if(null != tu.Sites)
				{
					kc.Text="☆";
					kc.Sites = tu.Sites;
				}

				int iAddAmount = tu.Multiple * tu.Score;

				if(1077 == tu.CodeNumber)
				{
					iAddAmount = 0;		// ここで請求点数を加算しちゃだめでしょ。処置欄に既に記載済みの点数がぶっこ抜かれて失われる。
					kc.Text="☆ 特定薬剤部位";
				}
				else
				{
					kc.Text += str;
				}

				AddPrintAreaItem(g,rpas,rapd,rtpd.Location,kc,iAddAmount);
				return;
			}
			else if(GlobalMethod.IsDentureRepair(tu.CodeNumber))
			{
				// 義歯か義歯修理→中身融合した表現を用いる。
				KarteComment kc2 = _rpd.GetDentureData(tu.CodeNumber,true);

				if(kc2 != null)
				{
					PrintRezept.RezeptPrintAreaItem rpai = new PrintRezept.RezeptPrintAreaItem();
					rpai.Data = kc2;
					kc2.Text = str+"("+kc2.Text+")";

					AddPrintAreaItem(g,rpas,rapd,rtpd.Location,kc2,tu.Multiple * tu.Score);
					return;
				}
			}
			
			if(3602 == tu.CodeNumber)		// 動的処置料に開始日を追記
			{
				if(_rpd.Karte.DynamicTreatmentStartDate.Ticks>0)
				{
					str += "(動的処置開始日 "+ Util.EraYearMonthDay(_rpd.Karte.DynamicTreatmentStartDate) +")";
				}
			}


			if(3600 == tu.CodeNumber || 3601 == tu.CodeNumber)		// 矯正初期診断料に前回算定日を記載する。
			{
				if(_rpd.Karte.OrthodonticsDiagnosisPrevDate.Ticks>0)
				{
					str += "(前回算定日 "+ Util.EraYearMonthDay(_rpd.Karte.OrthodonticsDiagnosisPrevDate) +")";
				}
			}

			if(null != ti && ti.PrintDetail)	// 処置で発生したポリ駅、矯正薬剤？を別途摘要欄へー記載
			{
				KarteComment kc = new KarteComment();
				if(null != tu.Sites)
				{
					kc.Text="☆ "+ti.GetSafeName(MasterName.Rezept);
					kc.Sites = tu.Sites;
				}
				AddTeethTextSummary(kc,SUMMARY);
			}
		

			AddPrintAreaItem(g,rpas,rapd,rtpd.Location,str,tu.Multiple * tu.Score);
		}

		private void AddPrintAreaItem(Graphics g,PrintRezept.RezeptPrintAreaCollection rpas,PrintRezept.RezeptAreaPrintngData rapd,RezeptTreatmentLocation rtl,object obj,int iScore)
		{
			
			PrintRezept.RezeptPrintArea area = rpas.GetLastArea();	
			PrintRezept.RezeptPrintAreaItemCollection rpac= area.ItemList;
		

			PrintRezept.RezeptPrintAreaItem pai = null;
			RectangleF rf = rapd.GetRectangleF();
			RectangleF rfOrg =rf;
			rpas.Scale = rapd.Size;

			Matrix org = null;

			if(rpas.Scale > 0)
			{
				float fZoom=rpas.Scale/100.0f;
				org=g.Transform;
				g.ScaleTransform(fZoom,fZoom);
				rf=GlobalMethod.ScaleRectangle(rf,fZoom);
			}
				
			//V字縦の処理

			if(rapd.Vertical)
			{
				pai = new PrintRezept.RezeptPrintAreaItem();
				pai.Rectangle=new RectangleF(rf.X,rf.Y,rf.Width,rf.Height/rapd.Lines);
				pai.Data = obj;
				if(rpac.Count >= rapd.Lines)
				{
					area = new PrintRezept.RezeptPrintArea();
					rpac= area.ItemList;
					rpas.Add(area);
				}
				else
				{
					pai.Rectangle = new RectangleF(pai.Rectangle.X,pai.Rectangle.Y+rpac.Count*pai.Rectangle.Height,pai.Rectangle.Width,pai.Rectangle.Height);
				}
			}
			else
			{
				pai = new PrintRezept.RezeptPrintAreaItem();

				StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
				sf.Alignment=StringAlignment.Near;
				sf.LineAlignment=StringAlignment.Near;
				sf.FormatFlags=StringFormatFlags.NoClip;

				SizeF szf = new SizeF();
				if(obj.GetType() == typeof(string))
				{
					szf = g.MeasureString(obj.ToString()+"W",_font,rf.Size,sf);	
				}
				else if(obj.GetType() == typeof(KarteComment))
				{
					ArrayList alNew = new ArrayList();
					sf.LineAlignment = StringAlignment.Center;
					szf = GlobalMethod.FormatComment(g,(KarteComment)obj,_font,_brush,_pen,sf,_rr,rf.Width,rf.Width,alNew,0.7f,KarteRenderType.Print);
					obj = alNew;
					pai.Tag = 0.7f;
				}

				float fPos = rpac.GetLastWidth();
				RectangleF rfPrev = rpac.GetUnionRectangle();
				if(!rfPrev.IsEmpty)
				{
					if(szf.Width+fPos > rf.Width)
					{
						if(szf.Height+rfPrev.Height > rf.Height)
						{
							area = new PrintRezept.RezeptPrintArea();
							area.Rectangle=rf;
							rpas = new PrintRezept.RezeptPrintAreaCollection();
							rpas.Scale = rapd.Size;
							rpas.Add(area);

							PrintRezept.RezeptPrintAreaCollectionList privLists = (PrintRezept.RezeptPrintAreaCollectionList)_rpp.Areas[rtl];
							privLists.Add(rpas);
									
							area = rpas.GetLastArea();	
							rpac= area.ItemList;
						}
						else
						{
							rf.Y= rfPrev.Y+rfPrev.Height;
						}
					}
					else
					{
						PrintRezept.RezeptPrintAreaItem rpaiLast = rpac.GetLastItem();
						rf.Y = rpaiLast.Rectangle.Y;
						rf.X += fPos + 2.0f;
					}
				}
				
				rf.Width=szf.Width;
				rf.Height=szf.Height;
				
				pai.Data = obj;
				pai.Rectangle=rf;
			}
			rpac.Add(pai);
			if(null != org)
			{
				g.ResetTransform();
				g.Transform = org;
			}
			AddSubtotal(iScore,rfOrg.X,rfOrg.Y);
		}


		private void AddArtificialTooth(Graphics g,PrintRezept.RezeptPrintAreaCollection rpas,PrintRezept.RezeptTreatmentPrintngData rtpd,PrintRezept.RezeptAreaPrintngData rapd,TreatmentUnit tu)
		{
			
			PrintRezept.RezeptPrintArea area = rpas.GetLastArea();	
			PrintRezept.RezeptPrintAreaItemCollection rpac= area.ItemList;
		

			PrintRezept.RezeptPrintAreaItem pai = null;
			RectangleF rf = rapd.GetRectangleF();
			string str = MakeTreatmentString(rtpd,tu);
			float fX = rf.X;
			float fY = rf.Y;
			rf.Height-=3;

			rpas.Scale = rapd.Size;
			if(rpas.Scale > 0)
			{
				float fZoom=rpas.Scale/100.0f;
				rf.X/=fZoom;
				rf.Width/=fZoom;
				rf.Y/=fZoom;
				rf.Height/=fZoom;
			}

			pai = rpac.GetLastItem();
			if(null == pai || pai.Text.IndexOf('・') >=0)
			{
				pai = new PrintRezept.RezeptPrintAreaItem();
				pai.Text=str;
			}
			else
			{
				pai.Text += "・"+str;
				
			}
			pai.Rectangle=new RectangleF(rf.X,rf.Y,rf.Width,rf.Height/rapd.Lines);


			if(rpac.Count >= rapd.Lines)
			{
				area = new PrintRezept.RezeptPrintArea();
				rpac= area.ItemList;
				rpas.Add(area);
			}
			else
			{
				pai.Rectangle = new RectangleF(pai.Rectangle.X,pai.Rectangle.Y+rpac.Count/2*pai.Rectangle.Height,pai.Rectangle.Width,pai.Rectangle.Height);
			}
			rpac.Add(pai);
			AddSubtotal(tu.Multiple * tu.Score,fX,fY);
		}

		private void AddRezeptPrintAreaItemCollection(PrintRezept.RezeptPrintAreaItem rpai,RectangleF rect,RezeptTreatmentLocation rtl)
		{
			PrintRezept.RezeptPrintArea area = new PrintRezept.RezeptPrintArea();
			area.Rectangle=rect;
			area.ItemList.Add(rpai);

			PrintRezept.RezeptPrintAreaCollection lists =new PrintRezept.RezeptPrintAreaCollection();
			lists.Add(area);
			PrintRezept.RezeptPrintAreaCollectionList privLists = (PrintRezept.RezeptPrintAreaCollectionList)_rpp.Areas[rtl];
			privLists.Add(lists);
		}

		private PrintRezept.RezeptPrintArea GetRezeptPrintArea(RezeptTreatmentLocation rtl)
		{
			PrintRezept.RezeptPrintAreaCollection list = GetRezeptPrintAreaCollection(rtl);
			if(0==list.Count)
				return null;
			return list.GetLastArea();
		}


		private PrintRezept.RezeptPrintAreaCollection GetRezeptPrintAreaCollection(PrintRezept.RezeptTreatmentPrintngData rtpd)
		{
			return GetRezeptPrintAreaCollection(rtpd.Location);
		}

		private PrintRezept.RezeptPrintAreaCollection GetRezeptPrintAreaCollection(RezeptTreatmentLocation rtl)
		{
			object obj = _rpp.Areas[rtl];
			PrintRezept.RezeptPrintAreaCollectionList rpacl;
			if(null==obj)
			{
				rpacl = new PrintRezept.RezeptPrintAreaCollectionList();
				_rpp.Areas.Add(rtl,rpacl);
			}
			else
			{
				rpacl = (PrintRezept.RezeptPrintAreaCollectionList)obj;
			}
			return rpacl.GetLastCollection();
		}

		/// <summary>
		/// レセプトのヘッダを描画する。
		/// </summary>
		private void RenderHeader(Graphics g)
		{
			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
			sf.Alignment = StringAlignment.Near;

			for(int i=0;i<_AreaItems.Length;i++)
			{
				string str = _rpd.Outline[i];
				if(null != str && ""!=str)
				{
					GlobalPrintngData gpd = _gpd[i];
					if(i == 50 || i == 51)
					{
						if(_rpp.CurrentPage > 0)
							continue;
					}
					if(Global.Setting.PrintOrder)
					{
						if(i == 0 && null != _rpis)
						{
							str += "("+_rpis.Position.ToString()+")";
						}
					}
					if(gpd.Enable)
					{
						RectangleF rf = new RectangleF(0,0,0,0);
						float fX = gpd.X / 10.0f;
						float fY = gpd.Y / 10.0f;

						if(gpd.Width > 0 && gpd.Height > 0)
						{
							rf = new RectangleF(fX,fY,gpd.Width / 10.0f,gpd.Height / 10.0f);
						}

						System.Drawing.Font f;
 						if(50 == i || 51 == i)
						{
							f = new System.Drawing.Font("OCRB",10.0f);
						}
						else if( gpd.Size > 0 || gpd.Bold || gpd.Italic || "" != gpd.FontName)
						{
							float size = (gpd.Size > 0)?(gpd.Size / 10.0f):_font.Size;
							FontStyle fst = FontStyle.Regular;
							if(gpd.Bold) fst |= FontStyle.Bold;
							if(gpd.Italic) fst |= FontStyle.Italic;
							string name = (""!=gpd.FontName)?gpd.FontName:_font.FontFamily.Name;
							f = new System.Drawing.Font(name,size,fst);
						}
						else
						{
							f = _font;
						}
						
						if(rf.IsEmpty)
						{
							sf.LineAlignment = StringAlignment.Near;
							if(gpd.Gap > 0)
							{
								for(int iLoop=0;iLoop<str.Length;iLoop++)
								{
									string strTemp = str.Substring(iLoop,1);
									g.DrawString(strTemp,f,_brush,fX,fY,sf);
									fX+=gpd.Gap/10.0f;
								}
							}
							else if(i == 38)	// 特記事項
							{
								f = new System.Drawing.Font(f.FontFamily,f.Size * 4.0f/5.0f);
								
								// 特記事項の場合は2桁目/2桁に変換

								string strTemp = "";
								int[] ii = Karte.GetSpecialCommentInt(str);
								for(int iLoop = 0;iLoop < ii.Length;iLoop++)
								{
									int iValue = ii[iLoop];
									strTemp += Util.GetSpecialCommentToken(iValue);
									if(ii.Length > 1 && iLoop < ii.Length-1)
										strTemp += "\r\n";
								}

								g.DrawString(strTemp,f,_brush,fX,fY,sf);
							}
							else
							{
								g.DrawString(str,f,_brush,fX,fY,sf);
							}
						}
						else
						{
							sf.LineAlignment = StringAlignment.Center;
							g.DrawString(str,f,_brush,rf,sf);
						}
					}
				}
			}
		}

		public virtual bool Print(Graphics g,bool bPreview)
		{
			if(null != _rpd)
			{
				g.PageUnit=GraphicsUnit.Millimeter;

				PointF ptof = new PointF();

				SetOverlayColor(bPreview?ColorScheme.GetRezeptFramePreviewColor():System.Drawing.Color.Black);
				RenderOverlay(g);
				ptof.X = 4.8f;
				ptof.Y = 3.8f;
				_brush = new System.Drawing.SolidBrush(bPreview?ColorScheme.GetRezeptTextPreviewColor():System.Drawing.Color.Black);
				_pen = new System.Drawing.Pen(_brush, 0.1f);

				SetRezeptPrintPage(g,null);
				g.TranslateTransform(ptof.X,ptof.Y);
				RenderHeader(g);
				bool success = RenderBody(g);
				g.ResetTransform();
				if(success)
					return success;

				_rpp.CurrentPage=0;
			}
			return false;
		}
						
		public bool GetCount(out int cSocial,out int cNational,out int cOld,out int cSocialPaper,out int cNationalPaper,out int cOldPaper)
		{
			int cV,cP;
			if(null==_rpis)
			{
				if(!LoadRezeptPrintItems())
				{
					cSocial=0;
					cNational=0;
					cOld=0;
					cSocialPaper=0;
					cNationalPaper=0;
					cOldPaper=0;
					return false;
				}
			}
			return _rpis.GetCount(out cSocial,out cNational,out cOld,out cV,out cSocialPaper , 
				out cNationalPaper, out cOldPaper, out cP);
		}
		
		public int GetCount()
		{
			return _rpis.GetCount();
		}

		public virtual ArrayList GetRezeptProblemItemList(SelectedInsurance si)
		{
			ArrayList al = new ArrayList();
			if (!LoadRezeptPrintItems() || !_rpis.BeginEnum(si, (string[])null))
			{
				return al;
			}
		
			RezeptPrintItem rpi;
			while( null != (rpi=_rpis.Enum(si,null,null,null)) )
			{
				if(rpi.AllowPrint(si))
				{
					RezeptProblemItem rpri = new RezeptProblemItem();
					if(0 == Global.GetDivision(rpi))
					{
						rpri.Reason="保種と保険者番号の関係があいまいの為印刷順位を確定できません。この患者のレセプトは先頭に並び替えられます。";
					}
					if(rpi.Pages > 1)
					{
						rpri.Reason="レセプトが"+rpi.Pages.ToString()+"枚に印刷されます。";
					}
					if(!rpri.IsEmpty)
					{
						rpri.CodeNumber=rpi.PatientCodeNumber;
						rpri.Name=rpi.PatientName;
						al.Add(rpri);
					}
				}
			}
			return al;
		}


		public static PrintRezept.RezeptTreatmentPrintngData[] LoadTreatmentData(System.IO.FileStream fs)
		{
			int iLength = ((int)(fs.Length-6000))/16;
			PrintRezept.RezeptTreatmentPrintngData[] rtpd = 
				new PrintRezept.RezeptTreatmentPrintngData[iLength];
			fs.Seek(6000,System.IO.SeekOrigin.Begin);
			System.IO.BinaryReader br = new System.IO.BinaryReader(fs);
			for(int i=0;i<iLength;i++)
			{	
				rtpd[i]=new PrintRezept.RezeptTreatmentPrintngData(br);
			}
			return rtpd;
		}

		public void Load(DateTime dt)
		{
			string strFileName=GenerationFolder.GetRezeptPrintngData(dt);
			if(File.Exists(strFileName))
			{
				try
				{
					using(System.IO.FileStream fs = new System.IO.FileStream(strFileName,System.IO.FileMode.Open,System.IO.FileAccess.Read))
					{
						if(fs.Length > 6000)
						{
							System.IO.BinaryReader br = new System.IO.BinaryReader(fs);
							int iLength;
						
							if(null == _gpd)
							{
								_gpd = new GlobalPrintngData[_AreaItems.Length];
				
								for(int i=0;i<_AreaItems.Length;i++)
								{
									PrintOffsetItem poi = _AreaItems[i];
									fs.Seek(poi.Offset,System.IO.SeekOrigin.Begin);
									_gpd[i]=new GlobalPrintngData(br);
								}
							}

							if(null == _rspd)
							{
								fs.Seek(1536,System.IO.SeekOrigin.Begin);
								iLength = 24;	// Subtotalは合計部しかないので、6(RezeptSubtotalLocation) * 4(page)
								_rspd = new PrintRezept.RezeptSubtotalPrintngData[iLength];
								for(int i=0;i<iLength;i++)
								{
									_rspd[i] = new PrintRezept.RezeptSubtotalPrintngData(br);
								}
							}
						
							if(null == _rapdArea)
							{
								fs.Seek(4400,System.IO.SeekOrigin.Begin);
								iLength = 99;	// RezeptSubtotalLocationを拡張してstaticにすればコード化できる。
								_rapdArea = new PrintRezept.RezeptAreaPrintngData[iLength];
								for(int i=0;i<iLength;i++)
								{
									_rapdArea[i]=new PrintRezept.RezeptAreaPrintngData(br);
								}
								_rapdArea[1].Vertical=false;
								_rapdArea[13].Lines=2;	// 2行に設定
								_rapdArea[HOUSECALL].Lines=2;	// 2行に設定
								_rapdArea[SUMMARY].Lines=5;	// 5行に設定
							}

							if(null == _rapdOther)
							{
								_rapdOther = new PrintRezept.RezeptAreaPrintngData[_OtherAreaItems.Length];
				
								for(int i=0;i<_OtherAreaItems.Length;i++)
								{
									PrintOffsetItem poi = (PrintOffsetItem)_OtherAreaItems[i];
									fs.Seek(poi.Offset,System.IO.SeekOrigin.Begin);
									_rapdOther[i]=new PrintRezept.RezeptAreaPrintngData(br);
								}
							}

							if(null == _rtpd)
							{
								_rtpd = LoadTreatmentData(fs);
							}
						}
					}
				}
				catch(Exception)
				{
					// ファイルが読み込めなかったら設定は無いことにしておく。
				}
			}
		}

		public bool LoadRezeptPrintItems()
		{
			_rpis = LoadRezeptPrintItems(ArchiveFolder.RezeptResult);
			return (null != _rpis);
		}

		public bool EmptyRezeptPrintItems(DateTime dt)
		{
			_rpis = new RezeptPrintItemCollection(dt);
			return (null != _rpis);
		}

		public RezeptPrintItemCollection GetRezeptPrintItems()
		{
			return _rpis;
		}

		/// <summary>
		/// 国保用のレセ件枚数表の取得。
		/// </summary>
		/// <returns>国保用のレセプト件枚数表</returns>
		public virtual SocialInsuranceSummaryForm GetNormalSocialInsuranceSummaryForm()
		{
			if(null != _rpis)
			{
				return _rpis.NormalSocialInsuranceSummaryForm;
			}
			return null;
		}

		/// <summary>
		/// 後期高齢者医療用のレセ件枚数表の取得。
		/// </summary>
		/// <returns>後期高齢者医療用のレセプト件枚数表</returns>
		public virtual NationalInsuranceSummaryForm GetNationalInsuranceSummaryForm()
		{
			if(null != _rpis)
			{
				return _rpis.NationalInsuranceSummaryForm;
			}
			return null;
		}


		/// <summary>
		/// レセ件枚数表のIteratorにレセプト印刷結果の結果をマージする。
		/// </summary>
		/// <param name="al"></param>
		public virtual void MergeReturnRezeptPrintItems(ArrayList al)
		{
			if(al.Count > 0 && null != _rpis)
			{
				foreach(RezeptPrintItem rpi in al)
				{
					_rpis.Add(rpi);
				}
			}
		}


		private static RezeptPrintItemCollection LoadRezeptPrintItems(string strFileName)
		{
			try
			{
				if(File.Exists(strFileName))
				{
					BinaryFormatter bf = new BinaryFormatter();

					RezeptPrintItemCollection rpis = null;
					using(FileStream fs = new FileStream(strFileName,FileMode.Open,FileAccess.Read))
					{
						rpis = (RezeptPrintItemCollection)bf.Deserialize(fs);
					}
					return rpis;
				}
			}
			catch
			{
			}
			return null;
		}

		public void PrintRezeptData(SelectedInsurance si,string[] strCodeNumbers,bool bPreview)
		{
			if(LoadRezeptPrintItems())
			{
				if(_rpis.BeginEnum(si,strCodeNumbers))
				{
					_rpd=null;
					_rpp=null;
					_bDuplex=false;
					_si = si;
					_strCodeNumbers=strCodeNumbers;

					try
					{
						PrintDocument spd = new PrintDocument();

						// プリンタ名の指定
						spd.PrinterSettings.PrinterName = PreferPrinters.GetPrinterName(PrinterDocumentType.Rezept);

						spd.DocumentName = Util.EraYearMonth(_rpis.TargetDate) + "分レセプト";
						 
						spd.PrintPage+=new PrintPageEventHandler (Rezept_PrintPage);
						spd.PrintController = new StandardPrintController();

						_brush = new System.Drawing.SolidBrush(bPreview?ColorScheme.GetRezeptTextPreviewColor():System.Drawing.Color.Black);
						_pen = new System.Drawing.Pen(_brush, 0.1f);

						SetOverlayColor(bPreview?ColorScheme.GetRezeptFramePreviewColor():System.Drawing.Color.Black);

						if(bPreview)
						{
							PrintPreviewDialog ppvd = new PrintPreviewDialog();
#if DEBUG
							ppvd.ShowInTaskbar = true;
#endif
							ppvd.WindowState=FormWindowState.Maximized;
							ppvd.Document = spd;
							ppvd.ShowDialog();
						}
						else
						{
							spd.Print();
						}
					}
					catch
					{	// メソッドが呼ばれる前にプリンタが切断された時の対処
						GlobalMethod.ShowNoPrinter(PrinterDocumentType.Rezept);
						return;
					}
				}
			}
		}

		/// <summary>
		/// 印刷ダイアログ内での印刷時に PrintDocument オブジェクトを事前に生成するメソッド
		/// </summary>
		public PrintDocument PrePreviewRezept()
		{
			if(LoadRezeptPrintItems())
			{
				_rpd=null;
				_rpp=null;
				_bDuplex=false;

				try
				{
					PrintDocument spd = new PrintDocument();

					// プリンタ名の指定
					spd.PrinterSettings.PrinterName = PreferPrinters.GetPrinterName(PrinterDocumentType.Rezept);

					spd.DocumentName = Util.EraYearMonth(_rpis.TargetDate) + "分レセプト";
						 
					spd.PrintPage+=new PrintPageEventHandler (Rezept_PrintPage);
					spd.PrintController = new StandardPrintController();

					_brush = new System.Drawing.SolidBrush(ColorScheme.GetRezeptTextPreviewColor());
					_pen = new System.Drawing.Pen(_brush, 0.1f);

					SetOverlayColor(ColorScheme.GetRezeptFramePreviewColor());

					return spd;
				}
				catch
				{	// メソッドが呼ばれる前にプリンタが切断された時の対処
					return null;
				}
			}
			return null;
		}

		/// <summary>
		/// 一件分のレセプトをプレビューし、印刷する
		/// </summary>
		/// <param name="strCodeNumber">患者コード</param>
		/// <param name="strInsuranceType">保険種別1</param>
		/// <param name="strTargetDate">対象年月</param>
		public int PreviewRezeptData(string strCodeNumber,string strInsuranceType,string strTargetDate)
		{
			_rpd=null;
			_rpp=null;
			_bDuplex=false;
			_si = new SelectedInsurance(true, true, true, false);
			_strCodeNumbers=new string[1];
			_strCodeNumbers[0]=strCodeNumber;
			_strInsuranceType=strInsuranceType;
			_strTargetDate=strTargetDate;
			_bCheckMoreData=false;

			_rpis.BeginEnum(_si,_strCodeNumbers,strInsuranceType,strTargetDate);
			RezeptPrintItem rpi = _rpis.GetRezeptPrintItem(strCodeNumber);

			return rpi.Pages;
		}

		private void Rezept_PrintPage(object sender, PrintPageEventArgs ev)
		{
			RezeptPrintItem rpi = null;
			bool bLoad = _bDuplex;

			if(!_bDuplex)
			{
				rpi = _rpis.Enum(_si,_strCodeNumbers,_strInsuranceType,_strTargetDate);
				if(null != rpi)
				{
					bLoad = true;
				}
			}

			if(_bDuplex || null != rpi)
			{
				if(_bDuplex || rpi.AllowPrint(_si))
				{
					if(bLoad)
					{
						BeginPrint(ev.Graphics,rpi);
						_bDuplex=this.Print();
						if(!_bDuplex)
						{
							EndPrint();
						}
					}
					else
					{
						_bDuplex = false;
					}
				}
				ev.HasMorePages=true;
			}
			else
			{
				ev.HasMorePages=false;
				_bDuplex=false;
			}

			if(_bCheckMoreData)
			{
				if(!_rpis.HasMoreData(_si,_strCodeNumbers))
					ev.HasMorePages=false;
			}


		}

		public void BeginSaveRezeptPrintPage()
		{
			PrintDocument spd = new PrintDocument();
			_g = MeasurementGraphics.Create(spd.PrinterSettings);
			_g.PageUnit=GraphicsUnit.Millimeter;
			_rpis = new RezeptPrintItemCollection(_dt);
		}
		public RezeptPrintItem SaveRezeptPrintPage(string strPathName,RezeptPrintData rpd,RezeptTargetDateItem LateRequestItem)
		{
			RezeptPrintItem rpi;
			try
			{
				SetRezeptPrintData(rpd);
				SetRezeptPrintPage(_g, LateRequestItem);

				rpi = new RezeptPrintItem(rpd,_dt);
				if(null != _rpp)
				{
					// 特別に申し送ります。ちかのレセプトクラス化は失敗です。
					if(0 < _rpp.TotalScore)
					{
						rpi.Score = _rpp.TotalScore;
						rpi.Pages = _rpp.Page;
						rpi.Amount=rpd.Amount;
						rpi.Certificate=rpd.Certificate;
						rpi.PublicScore = rpd.Karte.GetInsuranceScore(_dt,rpd.Karte.Profiles.IsInfant(_dt));
						if(!string.IsNullOrEmpty(strPathName))
						{
							strPathName+=".rpp";
						}
						rpi.RealAmount = rpd.RealAmount;
						rpi.FileName = strPathName;
						_rpis.Add(rpi);
						if(!string.IsNullOrEmpty(strPathName))
						{
							BinaryFormatter bf = new BinaryFormatter();
							using(FileStream fs = new FileStream(strPathName,FileMode.Create))
							{
								bf.Serialize(fs,_rpp);
							}
						}
						return rpi;
					}
				}
			}
			catch(Exception e)
			{
				Debug.Indent();
				Debug.WriteLine("カルテ号 保険号:  例外が発生しました。");
				Debug.WriteLine(e.ToString());
				Debug.Indent();
				Debug.WriteLine("変数の値：");
				Debug.Indent();
				Debug.WriteLine("_dt = "+_dt.ToString());
				Debug.WriteLine("_rpd = "+_rpd.ToString());
				Debug.WriteLine("strPathName = "+strPathName);
				Debug.Unindent();
				Debug.Write("オリジナルスタックトレース：");
				Debug.Indent();
				for(System.Exception Ex = e;null!=Ex;Ex = Ex.InnerException)
				{
					Debug.WriteLine(Ex.StackTrace);
					Debug.Indent();
				}
				Debug.Unindent();
				Debug.Unindent();
				Debug.Unindent();
			}

			return null;
		}

		public void EndSaveRezeptPrintPage(string strPathName)
		{
			SaveRezeptPrintItemCollection(strPathName,_rpis);
			_g=null;
			_rpp=null;
			_rpd=null;
			_rpis=null;
		}

		private void SaveRezeptPrintItemCollection(string strPathName,RezeptPrintItemCollection rpis)
		{
			BinaryFormatter bf = new BinaryFormatter();
			using(FileStream fs = new FileStream(strPathName,FileMode.Create))
			{
				rpis.Sort();
				bf.Serialize(fs,rpis);
			}
		}

		private bool LoadRezeptPrintPage(RezeptPrintItem rpi)
		{
			try
			{
				if(File.Exists(rpi.FileName))
				{
					BinaryFormatter bf = new BinaryFormatter();
					using(FileStream fs = new FileStream(rpi.FileName,FileMode.Open,FileAccess.Read))
					{
						if(fs.Length > 0)
						{
							_rpp = (PrintRezept.RezeptPrintPage)bf.Deserialize(fs);
							_rpd = new RezeptPrintData(rpi.Outline);
							_rpd.Amount=rpi.Amount;
							_rpd.RealAmount = rpi.RealAmount;
							_rpd.BurdenData=rpi.BurdenData;
							_rpd.Certificate=rpi.Certificate;
						}
					}
					return true;
				}
			}
			catch(Exception)
			{
			}
			return false;
		}


		//これからは全部同じgへレンダリング	
		#region PrintDocument方式
		//pdによりgに変更
		private bool BeginPrint(Graphics g,RezeptPrintItem rpi)
		{
			_g = g;
			_g.PageUnit=GraphicsUnit.Millimeter;
			_bOverlay = true;
			if(_bOverlay)
			{
				_ptOffset.X = 4.8f;
				_ptOffset.Y = 3.8f;
			}
			return (null == _rpp && null == _rpd && LoadRezeptPrintPage(rpi));
		}
		
		private bool Print()
		{
			if(null != _rpd && null != _rpp)
			{
				if(_bOverlay)
				{
					RenderOverlay(_g);
				}
				_g.TranslateTransform(_ptOffset.X,_ptOffset.Y);
				RenderHeader(_g);
				bool success = RenderBody(_g);
				_g.ResetTransform();
				if(success)
					return success;

				_rpp.CurrentPage=0;
			}
			return false;
		}

		private void EndPrint()
		{
			_g=null;
			_ptOffset = new PointF();
			_rpd=null;
			_rpp=null;
		}
		#endregion


		private class SummaryLineCompare : IComparer
		{
			#region IComparer メンバ

			public int Compare(object x, object y)
			{
				PrintRezept.RezeptPrintAreaItem rpai1 = (PrintRezept.RezeptPrintAreaItem)x;
				PrintRezept.RezeptPrintAreaItem rpai2 = (PrintRezept.RezeptPrintAreaItem)y;
				int compareType = (int)rpai1.Tag-(int)rpai2.Tag;

				if(0 == compareType)
				{
					// 指定が無いときは両方KarteTextType.Commentの場合日付で比較。
					if(rpai1.Data is KarteComment && rpai2.Data is KarteComment)
					{
						KarteComment kc1 = (KarteComment)rpai1.Data;
						KarteComment kc2 = (KarteComment)rpai2.Data;
						if(kc1.TextType == KarteTextType.Comment && kc2.TextType == KarteTextType.Comment)
						{
							return Util.DateStringCompare(kc1.Text,kc2.Text);
						}
					}
					return Util.DateStringCompare(rpai1.Text,rpai2.Text);
				}
				else
				{
					return compareType;
				}
			}

			#endregion
		}
	}

}
