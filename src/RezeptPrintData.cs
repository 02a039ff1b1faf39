/*
 * Gathers one patient's treatment data for a receipt print run and derives from it the lists a
 * receipt layout needs. Most queries walk the same nesting under DailyUnitList: daily units hold
 * cure units, and cure units hold basic fee rows, diagnosis units with their treatment rows,
 * medicine rows and extra fee rows. Each query flattens treatment units into a sorted collection,
 * gathers medicine or laughing gas records, or builds comment and extra fee rows. The two
 * GetTreatmentUnits overloads feed the private AddTreatmentUnit overloads, which rewrite every
 * unit through GlobalMethod.ReplaceRealData. Those methods and GetDentureData read the Karte given
 * to the two-argument constructor, so that constructor must be the one used. IsOld and
 * GetFirstDate read fixed positions of the Outline array.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	using System.Collections.Generic;

	/// <summary>
	/// 処置情報の印刷用データ
	/// </summary>
	[Serializable]
	public class RezeptPrintData
	{
		#region フィールド
		/// <summary>
		/// 保険所の印刷パターン
		/// </summary>
		private int _iProfile = 0;
		
		/// <summary>
		/// 負担区分データ
		/// </summary>
		private BurdenData _bd = null;
		
		/// <summary>
		/// 特殊用紙データ
		/// </summary>
		private Certificates _cer = Certificates.None;
		
		/// <summary>
		/// 点数
		/// </summary>
		private int _iAmount = 0;

		/// <summary>
		/// 共同募金後の点数
		/// </summary>
		private int _iRealAmount = 0;
		
		/// <summary>
		/// 保険料の印刷にチェックがついているか
		/// </summary>
		private bool _bSocialInsurance = false;
		
		/// <summary>
		/// 印刷用付加データ
		/// </summary>
		private object _oed = null;
		
		/// <summary>
		/// 精算データ
		/// </summary>
		private Karte _karte;

		/// <summary>
		/// 新保険制度以前のレセプト印刷用のアウトライン
		/// </summary>
		private string[] _strsOutline = null;
		
		/// <summary>
		/// 保険種別をレセプト用に文章化したもの
		/// </summary>
		private string _strInsuranceType = "";
		
		/// <summary>
		/// チェックするカード名称
		/// </summary>
		private string _strSpecialComment = "";
		
		/// <summary>
		/// 保険か否か
		/// </summary>
		private bool _bInsurance = true;
		
		/// <summary>
		/// 対象処置日
		/// </summary>
		private DateTime _dtTarget = new DateTime();
		
		/// <summary>
		/// 処置集合
		/// </summary>
		private DailyUnitCollection _dus = new DailyUnitCollection();

		/// <summary>
		/// Starts as an empty collection and is read and replaced only through KarteComments; none
		/// of the queries below look at it.
		/// </summary>
		private KarteCommentCollection _kcs = new KarteCommentCollection();
		#endregion
		
		#region プロパティ
		/// <summary>
		/// 保険種別（国保、社保など）テキスト
		/// </summary>
		public string InsuranceType
		{
			get {return _strInsuranceType;}
			set {_strInsuranceType = value;}
		}

		/// <summary>
		/// 特殊記載
		/// </summary>
		public string SpecialComment
		{
			get { return _strSpecialComment; }
			set { _strSpecialComment = value; }
		}

		/// <summary>
		/// 保険かどうか
		/// </summary>
		public bool IsInsurance
		{
			get { return _bInsurance; }
			set { _bInsurance = value; }
		}

		/// <summary>
		/// 対象処置日
		/// </summary>
		public DateTime TargetDate
		{
			// There is no setter; only the Karte constructor assigns this, so after the other
			// constructors it stays at the default DateTime.
			get { return _dtTarget; }
		}


        /// <summary>
		/// 保険所を指定される印刷パターンに従い印刷するかを指定
		/// </summary>
        public int ProfileIndex
        {
			get {return _iProfile;}
			set {_iProfile = value;}
        }

		/// <summary>
		/// 負担区分データを設定する
		/// </summary>
		public BurdenData BurdenData
		{
			get {return _bd;}
			set {_bd = value;}
		}
		
		/// <summary>
		/// 特殊帳票データを設定する
		/// </summary>
		public Certificates Certificate
		{
			get {return _cer;}
			set {_cer = value;}
		}
		
		/// <summary>
		/// Plain score total; GetAmount returns it instead of RealAmount when the PrintShareDetail
		/// setting is off.
		/// </summary>
		public int Amount
		{
			get {return _iAmount;}
			set {_iAmount = value;}
		}
		
		
		/// <summary>
		/// 共同募金後の点数を設定する
		/// </summary>
		public int RealAmount
		{
			get {return _iRealAmount;}
			set {_iRealAmount = value;}
		}
		
		/// <summary>
		/// 保険料が印刷されるかどうかを設定する
		/// </summary>
		public bool IsSocialInsurance
		{
			get {return _bSocialInsurance;}
			set {_bSocialInsurance = value;}
		}
		
		/// <summary>
		/// 古い時代によるレセプトか否か
		/// </summary>
		public bool IsOld
		{
			// Compares element 35 of Outline with a fixed string, so Outline must already hold at
			// least 36 entries.
			get {return Outline[35]=="3後期";}
		}

		/// <summary>
		/// レセプト個別印刷拡張データ
		/// </summary>
		public object ExtraData
		{
			get {return _oed;}
			set {_oed = value;}
		}

		/// <summary>
		/// 送信用レセプトデータ
		/// </summary>
		public KarteCommentCollection KarteComments
		{
			get {return _kcs;}
			set {_kcs = value;}
		}
		#endregion
		
		#region 初期化

		/// <summary>
		/// Leaves the Karte null, so AddTreatmentUnit, the parameterless GetTreatmentUnits and
		/// GetDentureData cannot be used on an instance built this way.
		/// </summary>
		public RezeptPrintData()
		{
		}
		
		/// <summary>
		/// The only constructor that sets the Karte and TargetDate, which the unit-building and
		/// denture queries need.
		/// </summary>
		public RezeptPrintData(Karte karte, DateTime dtTarget)
		{
			_karte = karte;
			_dtTarget = dtTarget;
		}
		
		/// <summary>
		/// UPGRADE
		/// </summary>
		/// <param name="strsOutline"></param>
		public RezeptPrintData(string[] strsOutline)
		{
			// Stores the caller's array itself, so later changes the caller makes to it show
			// through Outline, IsOld and GetFirstDate.
			_strsOutline = strsOutline;
		}

		/// <summary>
		/// カルテを取得する
		/// </summary>
		public Karte Karte
		{
			get { return _karte; }
		}
		#endregion

		#region データを取得する

		/// <summary>
		/// 空かどうかのチェックをする
		/// </summary>
		/// <returns></returns>
		public bool IsEmpty()
		{
			// A null or empty unit collection both count as empty.
			return (_dus == null || _dus.Count == 0);
		}
		
		/// <summary>
		/// ローカルメソッド
		/// 保険を含むかどうかのチェックをする
		/// </summary>
		/// <returns>
		/// </returns>
		public bool HasInsurance()
		{
			// Returns true at the first sign of billable content. Any uncancelled basic fee row
			// counts, whatever its units hold. An uncancelled diagnosis row counts only when one
			// of its units has a code outside 10000 to 20000: code 9999 or 20001 counts, code
			// 15000 does not. With no daily units the loops never run and the result is false.
			foreach(DailyUnit du in _dus)
			{
				foreach(CureUnit cu in du.CureUnitList)
				{
					foreach(TreatmentRow tr in cu.BasicFeeRow)
					{
						if (!tr.IsCancellation)
							return true;
					}

					foreach(DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						foreach(TreatmentRow tr in di.TreatmentRow)
						{
							if (!tr.IsCancellation)
							{
								foreach(TreatmentUnit tu in tr.TreatmentUnitList)
								{
									if (tu.CodeNumber < 10000 || tu.CodeNumber > 20000)
										return true;
								}
							}
						}
					}
				}
			}
			
			return false;
		}
		#endregion
		
		#region 印刷データを取得する

		/// <summary>
		/// 処置集合を取得する
		/// </summary>
		public DailyUnitCollection DailyUnitList
		{
			get { return _dus; }
		}
		
		/// <summary>
		/// レセプトアウトラインを取得する
		/// </summary>
		public string[] Outline
		{
			get { return _strsOutline; }
			set { _strsOutline = value; }
		}
		
		/// <summary>
		/// 処置行を追加するローカルメソッド
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="tus"></param>
		/// <param name="tu"></param>
		/// <param name="sus"></param>
		private void AddTreatmentUnit(DateTime dt, TreatmentUnitCollection tus, CureUnit cu, TreatmentUnit tu, SiteUnitCollection sus, PrintRezept.RezeptTreatmentPrintngData[] rtpd)
		{
			// Units with a zero or negative Multiple are dropped without being added.
			if (tu.Multiple > 0)
			{
				// 使用する処置コードによって置き換える
				TreatmentUnit ntu = GlobalMethod.ReplaceRealData(cu.FeeType, tu, _karte.Profiles.IsInfant(dt), dt);

				// 茶筒から取り出した設定
				PrintRezept.RezeptTreatmentPrintngData rtpds;
				// Without a settings table, a default print setting stands in for every code, so
				// only equal codes can merge through the settings test below.
				if (rtpd == null)
					rtpds = new PrintRezept.RezeptTreatmentPrintngData();
				else
					rtpds = rtpd[ntu.CodeNumber - 1];
				// Looks for an existing unit to fold the new one into. Both must have the same
				// score, and the new unit must not be a comment code. Then either the codes match,
				// or the print settings of the two codes agree on location, X, Y and Enable with
				// Enable true and the new code's format is not one of the three multiple or date
				// formats.
				foreach(TreatmentUnit rot in tus)
				{
					// 照合用印刷設定①
					PrintRezept.RezeptTreatmentPrintngData rtpdt;
					if (rtpd == null)
						rtpdt = new PrintRezept.RezeptTreatmentPrintngData();
					else
						rtpdt = rtpd[rot.CodeNumber - 1];

					// 点数も等しい				        
					if (rot.Score == ntu.Score && !GlobalMethod.IsComment(ntu.CodeNumber))
					{
						// 設定項目も等しいの場合はマージする
						if (rot.CodeNumber == ntu.CodeNumber
							|| (rtpds.Location == rtpdt.Location && rtpds.X == rtpdt.X && rtpds.Y == rtpdt.Y && rtpds.Enable == rtpdt.Enable && rtpds.Enable))
						{
							// 日付集計で位置が異なる場合は無視する
							if (rot.CodeNumber == ntu.CodeNumber
								|| (rtpds.Format != RezeptTreatmentFormat.TextScoreMultiple && rtpds.Format != RezeptTreatmentFormat.TextScoreMultipleDate && rtpds.Format != RezeptTreatmentFormat.TextScoreMultipleDateInSummary))
							{
								// Merging changes the unit already in the list. For example, a
								// stored unit with Multiple 2 that receives a matching unit with
								// Multiple 1 ends at 3, and no new entry is added.
								rot.Multiple += ntu.Multiple;

								// Teeth are merged position by position. Only the first
								// min(stored, new) site units are paired, so extra new sites are
								// dropped.
								if (sus != null && rot.Sites != null)
								{
									SiteUnitCollection osus = rot.Sites;
									for (Int32 i = 0; i < osus.Count; i++)
									{
										SiteUnit osu = osus[i];
										if (i < sus.Count)
										{
											SiteUnit susi = sus[i];

											// 治療区域をまとめる
											osu.Teeth.Merge(susi.Teeth);
										}
									}
								}

								// The merged unit never gets a copy of the new sites; only its
								// existing site units are widened.
								return;
							}
						}
					}
				}
				
				// SiteUnitCollectionは常にコピーで使用する
				if (sus != null)
					ntu.Sites = new SiteUnitCollection(sus);
				
				// Reached only when no stored unit matched, so the list gains one entry per
				// distinct code, score and print-position combination.
				tus.Add(ntu);
			}
		}

		/// <summary>
		/// 処置行を追加するローカルメソッド
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="tus"></param>
		/// <param name="tu"></param>
		/// <param name="sus"></param>
		private void AddTreatmentUnit(DateTime dt, TreatmentUnitCollection tus, CureUnit cu, TreatmentUnit tu, SiteUnitCollection sus, AdditionalType at, int iOrder, bool bExcludePublicInsuranceTarget)
		{
			// This overload never merges and never checks Multiple, so each call adds exactly one
			// entry, even for zero counts.
			TreatmentUnit ntu = GlobalMethod.ReplaceRealData(cu.FeeType, tu, _karte.Profiles.IsInfant(dt), dt);

			// 夜間加算や初診加算などのタグ
			ntu.AdditionalType = at;
			// Order is the grouping key that the parameterless GetTreatmentUnits assigns, so Sort
			// can keep related lines together.
			ntu.Order = iOrder;
			ntu.ExcludePublicInsuranceTarget = bExcludePublicInsuranceTarget;

			// The time of day is dropped, so units from the same day compare equal by date.
			ntu.CureDate = dt.Date;
			if (sus != null)
				ntu.Sites = new SiteUnitCollection(sus);
				
			// Sites were copied just above, so later edits to the diagnosis unit's sites do not
			// reach this entry.
			tus.Add(ntu);
		}

		/// <summary>
		/// 処置日の文字列を取得する（ローカルメソット；レセプト用）
		/// </summary>
		/// <param name="iCodeNumber"></param>
		/// <returns></returns>
		public string GetTreatmentDateString(int iCodeNumber)
		{
			// Appends the cure date once for each matching row, so a date repeats when several
			// rows on that day contain the code.
			string str = "";
			foreach (DailyUnit du in DailyUnitList)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (TreatmentRow tr in cu.BasicFeeRow)
					{
						// The standard "m" format gives the culture's month-and-day pattern; each
						// date is followed by a space that the final Trim removes from the end.
						if (tr.Contain(iCodeNumber))
							str = str + du.CureDate.ToString("m") + " ";
					}
					foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						foreach (TreatmentRow tr in di.TreatmentRow)
						{
							if (tr.Contain(iCodeNumber))
								str = str + du.CureDate.ToString("m") + " ";
						}
					}
				}
			}
			
			// Returns an empty string when no row contains the code.
			return str.Trim();
		}

		/// <summary>
		/// 歯周処置の場合の治療部位を取得する
		/// </summary>
		/// <returns></returns>
		private SiteUnitCollection GetPerioSiteUnits()
		{
			// Returns the sites of the first diagnosis unit holding a medicine row with exactly
			// one record classified Perio. It returns that collection itself, not a copy, and null
			// when there is none.
			foreach (DailyUnit du in DailyUnitList)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						foreach (TreatmentRow tr in di.TreatmentRow)
						{
							// Prescription rows and rows without a medicine type are skipped, as
							// is any row whose ExtraData is not a record collection.
							if (tr.MedicineType != MedicineType.None && tr.MedicineType != MedicineType.Prescription && tr.ExtraData is MedicineRecordBaseCollection)
							{
								MedicineRecordBaseCollection mrbs = tr.ExtraData as MedicineRecordBaseCollection;
								if (mrbs.Count == 1 && mrbs[0].Classify == MedicineClassify.Perio)
									return di.Sites;
							}
						}
					}
				}
			}

			return null;
		}
		
		/// <summary>
		/// 処置データを取得する
		/// </summary>
		/// <returns></returns>
		public TreatmentUnitCollection GetTreatmentUnits(PrintRezept.RezeptTreatmentPrintngData[] rtpd)
		{
			// Settings-driven variant: units go through the merging AddTreatmentUnit, so equal
			// lines collapse and no order tags or cure dates are set.
			TreatmentUnitCollection tus = new TreatmentUnitCollection();
			bool bBiteCover = false;
			
			// 歯周処置複数算定ではないかどうか
			foreach (DailyUnit du in DailyUnitList)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (TreatmentRow tr in cu.BasicFeeRow)
					{
						foreach (TreatmentUnit tu in tr.TreatmentUnitList)
						{
							// Basic fee units carry no sites.
							AddTreatmentUnit(du.CureDate, tus, cu, tu, null, rtpd);
						}
					}
					foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						foreach (TreatmentRow tr in di.TreatmentRow)
						{
							// 投薬・急性期（１２０－８９０を除く）
							if (tr.ExtraData == null || tr.ExtraData.GetType() == typeof(LaughingGas) || tr.MedicineType == MedicineType.OAct || tr.MedicineType == MedicineType.Other)
							{
								// Only diagnosis rows with no extra data, laughing gas data, or
								// the OAct or Other medicine types reach this loop; other medicine
								// rows are left to the medicine-record queries.
								foreach (TreatmentUnit tu in tr.TreatmentUnitList)
								{
									// In a row whose comment text is exactly "☆", comment-code
									// units are left out; GetComment prints those instead.
									if (!(tr.Comment.Text == "☆" && GlobalMethod.IsComment(tu.CodeNumber)))
									{
										AddTreatmentUnit(du.CureDate, tus, cu, tu, di.Sites, rtpd);
										// Remembers that code 1077 came from the data, so the
										// synthetic entry below is not added a second time.
										if (tu.CodeNumber == 1077) bBiteCover = true;
									}
								}
							}
						}
					}
					foreach (TreatmentRow tr in cu.MedicineRow)
					{
						// Medicine rows with extra data attached are left to GetMedicineRecords.
						if (tr.ExtraData == null)
						{
							foreach (TreatmentUnit tu in tr.TreatmentUnitList)
							{
								AddTreatmentUnit(du.CureDate, tus, cu, tu, null, rtpd);
							}
						}
					}
				}
			}
			
			// 歯周処置複数算定ではないとき
			SiteUnitCollection sus = GetPerioSiteUnits();
			// When a Perio record exists but no 1077 unit was seen, a 1077 entry is added with the
			// Perio sites. It keeps the default Multiple of a new TreatmentUnit and shares the
			// sites collection rather than copying it.
			if (sus != null && !bBiteCover)
			{
				TreatmentUnit tu = new TreatmentUnit();
				tu.CodeNumber = 1077;
				tu.Sites = sus;
				tus.Add(tu);
			}

			// Sorted with false, unlike the tagged variant that sorts with true.
			tus.Sort(false);
			
			return tus;
		}
		/// <summary>
		/// 処置データを取得する
		/// </summary>
		/// <returns></returns>
		public TreatmentUnitCollection GetTreatmentUnits()
		{
			// Tagged variant: each unit carries an order number, an additional-type tag and its
			// cure date, and some codes are split or rewritten. The result is sorted by those tags
			// rather than merged.
			TreatmentUnitCollection tus = new TreatmentUnitCollection();

			// 日時と順序
			int iOrder = 0;
			
			// 励みの歯科特集加算順（ここから）
			int iDiagnosisOrder = 0;
			
			// 歯科回復促進歯科診療料順（ここから）
			int iTreatmentOrder = 0;
			
			foreach (DailyUnit du in DailyUnitList)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					// 申請があれば
					AdditionalType at = AdditionalType.None;
					// The Handicapped flag in the fee type wins over the infant check; units get
					// the Infant tag only when the flag is absent.
					if ((cu.FeeType & FeeType.Handicapped) == FeeType.Handicapped)
						at = AdditionalType.Handicapped;
					else if (_karte.Profiles.IsInfant(du.CureDate))
						at = AdditionalType.Infant;
					
					// Each cure unit opens a new order group. Its basic fee units share this
					// number, and it is kept in iOrderCover for units that must sit with them.
					iOrder++;
					// Reset for each cure unit but not for each row, so once set by any basic fee
					// row it stays set for the rest of the cure unit.
					bool bFirstFee = false;
					bool bRegularFee = false;
					foreach(TreatmentRow tr in cu.BasicFeeRow)
					{
						// 初診料と再診料がどっちかを判定する
						foreach(TreatmentUnit tu in tr.TreatmentUnitList)
						{
							// Only the first positive-score unit that is a first-visit or
							// regular-visit fee item decides; the break leaves the scan of that
							// row at that point.
							if (tu.Score > 0)
							{
								if (GlobalMethod.IsFirstFeeItem(tu.CodeNumber))
								{
									bFirstFee = true;
									break;
								}
								else if (GlobalMethod.IsRegularFeeItem(tu.CodeNumber))
								{
									bRegularFee = true;
									break;
								}
							}
						}
						
						// タグをつけて処置を追加する
						foreach(TreatmentUnit tu in tr.TreatmentUnitList)
						{
							AddTreatmentUnit(du.CureDate, tus, cu, tu, null, at, iOrder, false);
						}
					}
					
					// Units placed in the basic-fee group later (3519, 3520 and acute-response
					// codes) reuse this number.
					int iOrderCover = iOrder;
					bool bPrescription = false;
					// Indexed loop so the site check can look back only at earlier diagnosis units
					// of the same cure unit.
					for (int i = 0; i < cu.DiagnosisUnitList.Count; i++)
					{
						DiagnosisUnit di = cu.DiagnosisUnitList[i];
						// Counted from the original units before any are rewritten; a value of 0
						// or 1 means no splitting below.
						int iFillCount = GetFillCount(di);
						
						// 以前に同じ配置の治療区域ではなかったとき
						bool bTemp = true;
						// A diagnosis unit whose sites exactly match an earlier one in this cure
						// unit keeps the current order, so treatments on the same sites print
						// together.
						for (int j = 0; j < i; j++)
						{
							if (cu.DiagnosisUnitList[j].Sites.ExactlySame(di.Sites))
							{
								bTemp = false;
								break;
							}
						}
						
						if (bTemp)
							iOrder++;
						
						foreach(TreatmentRow tr in di.TreatmentRow)
						{
							foreach(TreatmentUnit tuOrg in tr.TreatmentUnitList)
							{
								int iOrderTemp = iOrder;

								// Works on a copy, so the code rewrites below do not change the
								// chart's own units.
								TreatmentUnit tu = new TreatmentUnit(tuOrg);
								
								// 充填で１本に複数算定するとき
								if (tu.CodeNumber == 127 || tu.CodeNumber == 122)
								{
									// Pairs 127 and 122 across the whole walk. The first one seen
									// stores its order and the next one reuses it and clears the
									// slot. For example, 127 in group 3 followed by 122 in group 5
									// puts both in group 3. The slot is not reset between cure
									// units or days.
									if (iDiagnosisOrder == 0)	iDiagnosisOrder = iOrder;
									else
									{
										iOrderTemp = iDiagnosisOrder;
										iDiagnosisOrder = 0;
									}
								}

								// 充填で１本に複数算定するとき
								if (tu.CodeNumber == 156 || tu.CodeNumber == 157 || tu.CodeNumber == 158 || tu.CodeNumber == 159)
								{
									// Same pairing scheme as above for codes 156 to 159, kept in
									// its own slot.
									if (iTreatmentOrder == 0)	iTreatmentOrder = iOrder;
									else
									{
										iOrderTemp = iTreatmentOrder;
										iTreatmentOrder = 0;
									}
								}

								// 治療電算保険
								if (tu.CodeNumber == 3519 || tu.CodeNumber == 3520)
								{
									// These two codes are moved into the basic-fee group of the
									// cure unit.
									iOrderTemp = iOrderCover;
								}

								// 療養環境加算あり
								if (tu.CodeNumber == 473)
								{
									// Only a 472 unit seen after this point in the same cure unit
									// is dropped, because the flag resets for each cure unit.
									bPrescription = true;
								}
								
								// Folds the two earlier triples into the common codes 3516, 3517
								// and 3518 before the acute-response check, which may map them
								// back.
								switch(tu.CodeNumber)
								{
									case 3510: case 3513:	tu.CodeNumber = 3516; break;
									case 3511: case 3514:	tu.CodeNumber = 3517; break;
									case 3512: case 3515:	tu.CodeNumber = 3518; break;
								}						
						
								// 急性歯科の場合（歯科急性歯科を除く）初診扱いと月初扱いを調整する
								if (GlobalMethod.IsAcuteResponse(tu.CodeNumber))
								{
									iOrderTemp = iOrderCover;

									// On dates that Global.IsAfterChange accepts, the folded code
									// goes back to the 3510 triple when a first-visit fee was
									// found, or to the 3513 triple when a regular-visit fee was
									// found.
									if (Global.IsAfterChange(du.CureDate))
									{
										// 初診扱いの時には通常の初診にする
										if (bFirstFee)
										{
											if (tu.CodeNumber == 3516)	tu.CodeNumber = 3510;
											else if  (tu.CodeNumber == 3517)	tu.CodeNumber = 3511;
											else if  (tu.CodeNumber == 3518)	tu.CodeNumber = 3512;
										}
										// 再診扱いの時には月ならば
										if (bRegularFee)
										{
											// Only runs on a code still in the 3516 triple. If the
											// first-visit branch already rewrote it, this branch
											// leaves it alone.
											if (tu.CodeNumber == 3516)	tu.CodeNumber = 3513;
											else if  (tu.CodeNumber == 3517)	tu.CodeNumber = 3514;
											else if  (tu.CodeNumber == 3518)	tu.CodeNumber = 3515;
										}

									}
									else
									{
										// 初診扱いの時には通常の初診にする
										if (bFirstFee && tu.CodeNumber == 3496)
											tu.CodeNumber = 3498;
										// 再診扱いの時には月ならば
										if (bRegularFee)
											tu.CodeNumber = (tu.CodeNumber == 3496) ? 3499 : 3500;
									}
								}
								
								// 充填部分は充填物の数を超過しているか
								if (iFillCount > 1 && IsFillStuff(tu.CodeNumber))
								{
									// 充填物の複数算定に備えなければならない
									if (IsFillMaterialStuff(tu.CodeNumber))
									{
										// 平均割当カウント
										int iFake = 1;
										// 割当超過
										int iMod = 0;
										// Splits the total evenly over the fill count, with any
										// remainder added to the first part only. For example,
										// Multiple 5 and count 2 give parts of 3 and 2. When
										// Multiple is not above the count, every part is 1, so
										// Multiple 2 with count 3 gives 1 and 1.
										if (tu.Multiple > iFillCount)
										{
											iFake = tu.Multiple / iFillCount;
											iMod = tu.Multiple % iFillCount;
										}
										// 割当カウント
										int iTemp = tu.Multiple;
										
										// 充填処置の数だけ繰り返し分割する
										for (int j = 0; j < iTemp; )
										{
											// Each part is a new copy of the unit, so the parts do
											// not share state.
											TreatmentUnit utu = new TreatmentUnit(tu);
											utu.Multiple = iFake;
											if (iMod > 0)
											{
												utu.Multiple += iMod;
												iMod = 0;
											}
											AddTreatmentUnit(du.CureDate, tus, cu, utu, di.Sites, at, iOrderTemp, di.ExcludePublicInsuranceTarget);
											// Steps by the part size, so the loop stops once the
											// parts add up to the original Multiple.
											j += utu.Multiple;
										}
									}
									else
									{
										// 充填物でない充填処置
										// 分割する
										for (int j = 0; j < tu.Multiple; j++)
										{
											// Fill items that are not fill materials are split
											// into units of 1.
											TreatmentUnit utu = new TreatmentUnit(tu);
											utu.Multiple = 1;
											AddTreatmentUnit(du.CureDate, tus, cu, utu, di.Sites, at, iOrderTemp, di.ExcludePublicInsuranceTarget);
										}
									}
								}
								else if (IsDivideStuff(tu.CodeNumber))	// 前装冠など
								{
									// とりあえず細かく分割する
									for (int j = 0; j < tu.Multiple; j++)
									{
										TreatmentUnit utu = new TreatmentUnit(tu);
										utu.Multiple = 1;
										AddTreatmentUnit(du.CureDate, tus, cu, utu, di.Sites, at, iOrderTemp, di.ExcludePublicInsuranceTarget);
									}
								}
								else if (bPrescription && tu.CodeNumber == 472)
									;	// 処方科は削除する
								else
									AddTreatmentUnit(du.CureDate, tus, cu, tu, di.Sites, at, iOrderTemp, di.ExcludePublicInsuranceTarget);
							}
						}
					}
					
					// Medicine rows get an order group after all diagnosis groups of the cure
					// unit.
					iOrder++;
					// 投薬・急性期（１２０－８９０を除く）
					foreach (TreatmentRow tr in cu.MedicineRow)
					{
						foreach (TreatmentUnit tu in tr.TreatmentUnitList)
						{
							AddTreatmentUnit(du.CureDate, tus, cu, tu, null, at, iOrder, false);
						}
					}
				}
			}
			
			// ソート
			tus.Sort(true);
			
			// Sort(true) runs over the tagged units before they are returned.
			return tus;
		}
		
		/// <summary>
		/// 充填物の項目かどうかを判定する
		/// </summary>
		/// <param name="iCodeNumber"></param>
		/// <returns></returns>
		private bool IsFillStuff(int iCodeNumber)
		{
			// Fill materials count as fill items too, so every code IsFillMaterialStuff accepts is
			// also accepted here.
			if (IsFillMaterialStuff(iCodeNumber))
				return true;

			// 最後は充填料とそれ以外
			int[] iExpects = new int[]{2300,2301,2302,2303,2304,2305,2306,2307,2308,2309,2310,2311,2312,
										  2351,2352,2355,2356,2359,2360,2361,2363,2364,2367,2368,2371};
			return (Array.IndexOf(iExpects, iCodeNumber) >= 0);
		}

		/// <summary>
		/// 充填物の１項目としてカウントを判定する
		/// </summary>
		/// <param name="iCodeNumber"></param>
		/// <returns></returns>
		private bool IsFillMaterialStuff(int iCodeNumber)
		{
			// 充填物単体
			int[] iExpects2951 = new int[]{2951,2952,2953,2954,2955,2958,2959,2960};
			// Array.IndexOf returns -1 for codes not in the list, which gives false.
			return (Array.IndexOf(iExpects2951, iCodeNumber) >= 0);
		}

		/// <summary>
		/// 充填物の１歯の複数算定
		/// </summary>
		/// <param name="iCodeNumber"></param>
		/// <returns></returns>
		private bool IsDivideStuff(int iCodeNumber)
		{
			// 充填物の１歯の複数算定
			int[] iExpects = new int[]{2321,2324,2325,2293,2294,2295,3619,3620,3623,3624,
										  3653,3654,3655,3656,3657,3658,3659,3660,3661,3662,
										  3663,3664,3665,2613,2614,2616,2617,2618,2731,2738,
										  2740,2741,2748,2750};
			// Codes in this list are always split into units of 1 by the tagged GetTreatmentUnits,
			// whatever the fill count.
			return (Array.IndexOf(iExpects, iCodeNumber) >= 0);
		}

		/// <summary>
		/// 充填処置が何本あるかどうかをカウントする
		/// </summary>
		/// <param name="di"></param>
		/// <returns></returns>
		private int GetFillCount(DiagnosisUnit di)
		{
			// 治療行
			TreatmentUnitCollection tus = new TreatmentUnitCollection();
			// Only fill items take part, so units with other codes never affect the count.
			foreach(TreatmentRow tr in di.TreatmentRow)
			{
				foreach(TreatmentUnit tu in tr.TreatmentUnitList)
				{
					if (IsFillStuff(tu.CodeNumber))
						tus.Add(tu);
				}
			}
			
			// 最終的に占領した処置数を取得する
			int iCount = GetFillStuffCount(tus, 2351, 2352);
			// The 2351 and 2352 pair is tried first and 2300 and 2301 only when it totals zero.
			// The result counts only if fill materials 2951 and 2952 are split across it.
			if (iCount == 0)
				iCount = GetFillStuffCount(tus, 2300, 2301);

			// 充填物が複数存在して、引き分けされているかどうか
			if (iCount > 1 && SeparateStuff(tus, 2951, 2952, iCount))
				return iCount;

			// それ以外の件数を取得する
			iCount = GetFillStuffCount(tus, 2355, 2356);
			// Otherwise the first nonzero pair in this fixed order gives the count. For example,
			// 2355 absent, 2302 with Multiple 2 and 2303 absent gives 2.
			if (iCount == 0)
			{
				iCount = GetFillStuffCount(tus, 2302, 2303);
				if (iCount == 0)
				{
					iCount = GetFillStuffCount(tus, 2359, 2360);
					if (iCount == 0)
					{
						iCount = GetFillStuffCount(tus, 2304, 2305);
						if (iCount == 0)
						{
							iCount = GetFillStuffCount(tus, 2363, 2364);
							if (iCount == 0)
							{
								iCount = GetFillStuffCount(tus, 2307, 2308);
								if (iCount == 0)
								{
									iCount = GetFillStuffCount(tus, 2367, 2368);
									if (iCount == 0)
										iCount = GetFillStuffCount(tus, 2309, 2310);
								}
							}
						}
					}
				}
			}
			
			// A count above 1 is kept only when material pair 2953 and 2954 or pair 2958 and 2959
			// is split across it.
			if (iCount > 1)
			{
				// 充填物が複数存在して、引き分けされているかどうか
				if (SeparateStuff(tus, 2953, 2954, iCount))
					return iCount;
				if (SeparateStuff(tus, 2958, 2959, iCount))
					return iCount;
			}
			
			// Zero means "do not split", because the caller requires a count above 1.
			return 0;
		}
		
		/// <summary>
		/// 処置行中の算定足した数を取得する
		/// </summary>
		/// <param name="tus"></param>
		/// <param name="i1"></param>
		/// <param name="i2"></param>
		/// <returns></returns>
		private int GetFillStuffCount(TreatmentUnitCollection tus, int i1, int i2)
		{
			// Each code adds the Multiple of the unit Find returns for it, or 0 when Find returns
			// null.
			TreatmentUnit tu1 = tus.Find(i1);
			TreatmentUnit tu2 = tus.Find(i2);
			
			int iCount1 = (tu1 != null) ? tu1.Multiple : 0;
			int iCount2 = (tu2 != null) ? tu2.Multiple : 0;
			
			return iCount1 + iCount2;
		}

		/// <summary>
		/// i1とi2があるか、i1とi2を足して処置数を超えるかどうか
		/// </summary>
		/// <param name="tus"></param>
		/// <param name="i1"></param>
		/// <param name="i2"></param>
		/// <param name="c"></param>
		/// <returns></returns>
		private bool SeparateStuff(TreatmentUnitCollection tus, int i1, int i2, int c)
		{
			TreatmentUnit tu1 = tus.Find(i1);
			TreatmentUnit tu2 = tus.Find(i2);
			
			// Having both codes present counts as split, whatever the multiples.
			if (tu1 != null && tu2 != null)
				return true;

			// With at most one code present, that code's Multiple must exceed c. For example, 2951
			// alone with Multiple 3 against c 2 gives true, and with Multiple 2 gives false.
			int iCount = ((tu1 != null) ? tu1.Multiple : 0) + ((tu2 != null) ? tu2.Multiple : 0);
			return (iCount > c);
		}

		/// <summary>
		/// 義歯データを取得する
		/// </summary>
		/// <param name="iCodeNumber"></param>
		/// <returns></returns>
		public KarteComment GetDentureData(int iCodeNumber, bool bRepair)
		{
			// 義歯の部位
			SiteUnitCollection sus = null;
			// A default DateTime has zero ticks, which the check below treats as "code not found".
			DateTime dt = new DateTime();
			TreatmentUnitCollection tus = new TreatmentUnitCollection();
			// Used with the breaks below so that only the first matching unit of the print data is
			// used.
			bool bFound = false;
			
			foreach (DailyUnit du in DailyUnitList)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						foreach (TreatmentRow tr in di.TreatmentRow)
						{
							foreach (TreatmentUnit tu in tr.TreatmentUnitList)
							{
								if(tu.CodeNumber == iCodeNumber)
								{
									sus = di.Sites;
									dt = du.CureDate;
									bFound = true;
									break;
								}
							}
							if (bFound) break;
						}
						if (bFound) break;
					}
					if (bFound) break;
				}
				if (bFound) break;
			}

			// 義歯新製データを取得する
			if(dt.Ticks > 0 && sus != null)
			{
				// Searches the whole chart, not just the print data, from the last row index
				// downward, and considers only days on or before the found date.
				for (int i = _karte.Rows.Count-1; i >= 0; i--)
				{
					DailyUnit du = _karte.Rows[i];
					if (du.CureDate.Date <= dt.Date)
					{
						foreach (CureUnit cu in du.CureUnitList)
						{
							foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
							{
								foreach (TreatmentRow tr in di.TreatmentRow)
								{
									foreach (TreatmentUnit tu in tr.TreatmentUnitList)
									{
										// A unit qualifies when the master marks its item as
										// Denture.
										TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tu.CodeNumber);
										if (ti != null && ti.Denture)
										{
											// The new-denture entry must be on the same jaw as the
											// requested code's sites, judged only by IsUpperJaw.
											if (sus.IsUpperJaw() == di.Sites.IsUpperJaw())
											{
												KarteComment kr = new KarteComment();
												if (bRepair)
													kr.Text = "☆ " + Util.DateStringFromObject(du.CureDate, "D") + " 新製";
												else
													kr.Text = "☆新製 " + du.CureDate.ToString("m");

												// The comment gets its own copy of the new-denture
												// sites. The first qualifying unit in this scan
												// order is returned.
												kr.Sites = new SiteUnitCollection(di.Sites);
												return kr;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			
			// Null when the code is absent, when its date is the default DateTime, or when no
			// denture item on the same jaw is found.
			return null;
		}
		
		/// <summary>
		/// Returns MedicineRecordBaseCollection entries, kept in classification order by
		/// AddMedicineRecord.
		/// </summary>
		public ArrayList GetMedicineRecords(MedicineType mt, bool bCsv)
		{
			ArrayList al = new ArrayList();
			
			foreach (DailyUnit du in DailyUnitList)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						foreach (TreatmentRow tr in di.TreatmentRow)
						{
							// Diagnosis rows of a cure unit are processed before its medicine
							// rows, which matters when records merge.
							AddMedicineRecord(tr, mt, al, du.CureDate, bCsv);
						}
					}
                    foreach (TreatmentRow tr in cu.MedicineRow)
					{
						AddMedicineRecord(tr, mt, al, du.CureDate, bCsv);
					}
				}
			}
			
			return al;
		}
		
		/// <summary>
		/// Tooth sets are merged across all matching diagnosis units; units with more than one site
		/// unit are skipped.
		/// </summary>
		public ToothCollection GetSpecialMedicineTeeth(int iCodeNumber)
		{
			ToothCollection tos = new ToothCollection();
			foreach (DailyUnit du in DailyUnitList)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						foreach (TreatmentRow tr in di.TreatmentRow)
						{
							if (IsSpecialMedicineTeeth(tr, iCodeNumber) && di.Sites.Count ==1)
							{
								tos.Merge(new ToothCollection(di.Sites[0].Teeth));
							}
						}
					}
				}
			}
			return tos;
		}
		
		/// <summary>
		/// Adds one sorted copy of the row's record collection to al, or merges it into an equal
		/// entry when bCsv is false.
		/// </summary>
		private void AddMedicineRecord(TreatmentRow tr, MedicineType mt, ArrayList al, DateTime dt, bool bCsv)
		{
			// With mt None, the row is accepted only when it is of Dose or Special type. Any other
			// mt needs an exact type match, and None and Prescription rows never pass.
			if (tr.MedicineType != MedicineType.None && tr.MedicineType != MedicineType.Prescription
				&& (tr.MedicineType == mt || (mt == MedicineType.None
				                              && (tr.MedicineType == MedicineType.Dose || tr.MedicineType == MedicineType.Special))))
			{
				// Rows whose extra data is not a record collection add nothing.
				if (tr.ExtraData is MedicineRecordBaseCollection)
				{
					// 急性歯科として算定されないものを除去する
					if (mt != MedicineType.OAct || tr.HasScore())
					{
						// 点数順にソートしておく
						MedicineRecordBaseCollection omrbs = new MedicineRecordBaseCollection((MedicineRecordBaseCollection)tr.ExtraData);
						// The copy is sorted, so the row's own collection keeps its order.
						omrbs.Sort(new CsvMedicineCompare());

						// マージ出力する場合
						bool bNew = false;
						// 照合する（マージ）
						if (!bCsv)
						{
							// Equal is given the cure date, so whether two records can merge may
							// depend on the day.
							foreach (MedicineRecordBaseCollection mrbs in al)
							{
								// 照合する
								if (omrbs.Equal(mrbs, dt))
								{
									// マージする（単位のチェックをしない）
									mrbs.MergeMultiple(omrbs);
									// This flag means "merged"; when it is set, the new copy is
									// discarded after its multiples are added.
									bNew = true;
									break;
								}
							}
						}
							
						// Prices are fixed by the cure date before the copy is stored, so merged
						// entries keep the prices of the first stored copy.
						if (!bNew)
						{
							// 日時ベースで点数を取得する
							foreach (MedicineRecordBase mrb in omrbs)
							{
								mrb.Price = mrb.GetPrice(dt);
							}
							
							// Only CSV output keeps the date on each entry, because entries are
							// never merged in that mode.
							if (bCsv) omrbs.CureDate = dt;
							 
							// 項目を追加して、リストする
							al.Add(omrbs);
							// The list is re-sorted after each add, ordered by the first record's
							// classification.
							al.Sort(new CsvMedicineCompare());
						}
					}
				}
			}
		}
		
		/// <summary>
		/// スケーリング残し部分かどうかを判定する
		/// </summary>
		/// <param name="tr"></param>
		/// <param name="iCodeNumber"></param>
		/// <returns></returns>
		private bool IsSpecialMedicineTeeth(TreatmentRow tr, int iCodeNumber)
		{
			// Only Special-type rows with a record collection are checked.
			if (tr.MedicineType != MedicineType.None
			    && tr.MedicineType != MedicineType.Prescription
			    && tr.MedicineType == MedicineType.Special
			    && tr.ExtraData is MedicineRecordBaseCollection)
			{
				// 単品だけ出力できる
				MedicineRecordBaseCollection omrbs = tr.ExtraData as MedicineRecordBaseCollection;
				// A single record with the requested code is required; rows with several records
				// never match.
				if (omrbs.Count == 1 && omrbs[0].CodeNumber == iCodeNumber)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// 笑気データを取得する
		/// </summary>
		/// <returns></returns>
		public ArrayList GetLaughingGas(bool bDoMerge)
		{
			// 笑気データ
			ArrayList al = new ArrayList();
			
			// Only rows that carry laughing gas data and no treatment units are collected.
			foreach (DailyUnit du in DailyUnitList)
			{
				foreach(CureUnit cu in du.CureUnitList)
				{
					foreach(DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						foreach(TreatmentRow tr in di.TreatmentRow)
						{
							// 笑気麻酔を取得する
							if(tr.ExtraData != null && tr.ExtraData.GetType() == typeof(LaughingGas) && tr.TreatmentUnitList.Count == 0)
							{
								// ラッピングデータを用意する
								PrintLaughingGas lg = new PrintLaughingGas((LaughingGas)tr.ExtraData);
								
								// マージ
								bool bNew = false;
								
								// マージする
								if (bDoMerge)
								{
									// With merging on, an equal entry already in the list has its
									// Multiple raised by one instead of a new entry being added.
									foreach (PrintLaughingGas pg in al)
									{
										if (pg.Equal(lg))
										{
											// マージする
											pg.Multiple += 1;
											bNew = true;
											break;
										}
									}
								}
								
								// The flag means "merged", so unmerged gas data is added as a new
								// wrapper.
								if (!bNew)
								{
									al.Add(lg);
								}
							}
						}
					}
				}
			}

			return al;
		}
		
		/// <summary>
		/// 患者の申し送りを取得する
		/// </summary>
		/// <returns></returns>
		public TreatmentRowCollection GetComment()
		{
			// 処置行
			TreatmentRowCollection tus = new TreatmentRowCollection();
			
			// 窩洞数ごとのサイト
			ToothCollection[] tca = new ToothCollection[3];
			// Buckets for teeth with 2, 3 and 4 surfaces, at indexes 0, 1 and 2.
			tca[0] = new ToothCollection();
			tca[1] = new ToothCollection();
			tca[2] = new ToothCollection();
			
			// Comment rows are collected first and the cavity summary rows are appended after all
			// of them.
			foreach (DailyUnit du in DailyUnitList)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach(TreatmentRow tr in cu.BasicFeeRow)
					{
						// Basic fee comments need non-empty text and PrintSummary.
						if (tr.Comment.Text != "" && tr.Comment.PrintSummary)
						{
							// The copy, not the chart's row, goes into the result.
							TreatmentRow ntr = new TreatmentRow(tr);
							tus.Add(ntr);
						}
					}
					
					foreach(DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						foreach(TreatmentRow tr in di.TreatmentRow)
						{
							// 特殊なコメントは除外し、コメントは保有しているのみ
							if (!GlobalMethod.IsCareInfomation(tr) && tr.Comment.Text != "" && !GlobalMethod.IsOtherAreaComment(tr))
							{
								// Rows of the form "☆" plus one comment-code unit are always
								// printed, with the unit's text appended; other rows need
								// PrintSummary.
								bool bCheck1 = true;
								
								// 義歯新製で☆新製 xx/yyだけのものは出力しない
								TreatmentRow ntr = new TreatmentRow(tr);
								if (ntr.TreatmentUnitList.Count == 1 && ntr.Comment.Text == "☆"
									&& GlobalMethod.IsComment(ntr.TreatmentUnitList[0].CodeNumber))
								{
									// 新製コメントの場合は、コメントの後に付加する
									ntr.Comment.Text += ntr.TreatmentUnitList[0].Text;
								}
								else
								{
									bCheck1 = tr.Comment.PrintSummary;
								}

								if (bCheck1)
								{
									tus.Add(ntr);
								}
							}
							
							// Cavity collection runs for every row, including rows skipped as
							// comments above.
							foreach (TreatmentUnit tu in tr.TreatmentUnitList)
							{
								TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tu.CodeNumber);
								if (ti != null)
								{
									if (ti.ShowToothCavity)
									{
										foreach (SiteUnit su in di.Sites)
										{
											foreach (ToothSite ts in su.Teeth)
											{
												// Teeth with one surface or five or more are not
												// grouped; the index is the surface count minus 2.
												if (ts.SurfaceList.Count > 1 && ts.SurfaceList.Count < 5)
												{
													tca[ts.SurfaceList.Count-2].Add(ts);
												}
											}
										}		
									}
								}
							}
						}
					}
				}
			}
			
			// サイトごとにリストする
			for (int i = 0; i < tca.Length; i++)
			{
				// Empty buckets produce no row.
				if (tca[i].Count > 0)
				{
					TreatmentRow tr = new TreatmentRow();
					tr.Comment.Text = (i+2).ToString() + "窩洞";
					// A fixed government master code is attached to every cavity summary row.
					tr.Comment.GovernmentMasterCodenumber = 820000034;

					// 分類する
					ArrayList al = new ArrayList();
					foreach (ToothSite ts in tca[i])
					{
						bool bThere = false;
						// Groups teeth by equal surface lists; each group is sorted again every
						// time a tooth joins it.
						foreach (ToothCollection tc in al)
						{
							// すでにあるかどうか
							foreach (ToothSite check in tc)
							{
								if (ts.SurfaceList.Equal(check.SurfaceList))
								{
									tc.Add(ts);
									tc.Sort();
									bThere = true;
									break;
								}
							}
							
							if (bThere) break;
						}
						// A tooth whose surface list matches no group starts a new group.
						if (!bThere)
						{
							// 新規作成する
							ToothCollection tos = new ToothCollection();
							tos.Add(ts);
							al.Add(tos);
						}
					}

					// Each group adds one site unit and one "☆", with commas between groups. For
					// example, two groups in the 2-surface bucket give "2窩洞☆,☆".
					foreach (ToothCollection tc in al)
					{
						if (tc.Count > 0)
						{
							if (tc != al[0])
								tr.Comment.Text += ",";
							SiteUnit su = new SiteUnit();
							su.Teeth.AddRange(tc);
							// Series is turned off so each group's teeth are listed as given
							// rather than as a range.
							su.Series = false;
							tr.Comment.Sites.Add(su);
							tr.Comment.Text += "☆";
						}
					}
					tus.Add(tr);
				}
			}

			return tus;
		}

		/// <summary>
		/// 他部位の処置ごとのコメントを取得する
		/// </summary>
		/// <param name="iCodeNumbers"></param>
		/// <returns></returns>
		public TreatmentRowCollection GetOtherAreaComment(int[] iCodeNumbers)
		{
			// Rows must contain one of the codes and have non-empty text with PrintSummary set.
			TreatmentRowCollection tus = new TreatmentRowCollection();
			foreach (DailyUnit du in DailyUnitList)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						foreach(TreatmentRow tr in di.TreatmentRow)
						{
							// Matching is done by the row's Contain method with the whole code
							// array.
							if(tr.Contain(iCodeNumbers))
							{
								if (tr.Comment.Text != "" && tr.Comment.PrintSummary)
								{
									TreatmentRow ntr = new TreatmentRow(tr);
									tus.Add(ntr);
								}
							}
						}
					}
				}
			}
			return tus;
		}
		
		/// <summary>
		/// コメントを取得する
		/// </summary>
		/// <param name="iCodeNumbers"></param>
		/// <returns></returns>
		public string GetComment(int iCodeNumber)
		{
			// Unlike the other comment queries, this one ignores PrintSummary and empty text and
			// returns the comment of the first row holding the code.
			foreach (DailyUnit du in DailyUnitList)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						foreach(TreatmentRow tr in di.TreatmentRow)
						{
							foreach (TreatmentUnit tu in tr.TreatmentUnitList)
							{
								if (tu.CodeNumber == iCodeNumber)
								{
									// A row without a comment object gives an empty string.
									if (tr.Comment != null)
										return tr.Comment.Text;
									else
										return "";
								}
							}
						}
					}
				}
			}
			
			// An empty string also means the code was not found.
			return "";
		}
		
		/// <summary>
		/// 対応するコメントを取得する
		/// </summary>
		/// <param name="iCodeNumbers"></param>
		/// <returns></returns>
		public string GetCorrespondingComment(int iCodeNumber)
		{
			// Returns the first comment that is printable; matching rows with empty or non-summary
			// comments are passed over and the search goes on.
			foreach (DailyUnit du in DailyUnitList)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
					{
						foreach(TreatmentRow tr in di.TreatmentRow)
						{
							if(tr.Contain(iCodeNumber))
							{
								if (tr.Comment.Text != "" && tr.Comment.PrintSummary)
								{
									return tr.Comment.Text;
								}
							}
						}
					}
				}
			}

			return "";
		}
		
		/// <summary>
		/// 追加料金を取得する
		/// </summary>
		/// <returns></returns>
		public TreatmentRowCollection GetExtraFee()
		{
			// 処置行
			TreatmentRowCollection tus = new TreatmentRowCollection();
			
			// One result row at most per cure unit, and only when the cure unit has exactly one
			// extra-fee row.
			foreach (DailyUnit du in DailyUnitList)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					// 追加料金を取得する
					int iExtraScore = cu.GetExtraScore(du.CureDate,
					                                   CalculateMode.Quick, null);
					// 追加料金処置行
					foreach (TreatmentRow tr in cu.ExtraFeeRow)
					{
						// Cure units with several extra-fee rows are skipped by this check.
						if (cu.ExtraFeeRow.Count == 1)
						{
							// 本来は複数でないといけないが本当に追加料金だけのカルテがあったので
							// 一単位もの以外は除外する
							string strExtraFee = "(";
							    
							// 本来の処置時間を求める
							strExtraFee = GlobalMethod.BuildExtraFeeString(cu, strExtraFee, du.CureDate);
								
							// 追加料金項目を取得する
							ExtraFeeItem efi = GlobalMethod.GetExtraFeeItem((ExtraFeeType)cu.ExtraFeeRow[0].ExtraData);
							
							// 追加料金区分でないことを確認する
							if (efi.ExtraFeeType != ExtraFeeType.None)
							{
								// The built string must hold more than its opening "(" and the
								// score must be positive; otherwise the score is zeroed and
								// nothing is added.
								if (strExtraFee.Length>1 && iExtraScore > 0)
								{
									// Drops the last character of the built string and puts the
									// item text in front. The suffix then shows the rate and the
									// score with thousands separators, e.g. numerator 20 and score
									// 1500 give ") × 20/100 = 1,500".
									strExtraFee = efi.Text + strExtraFee.Substring(0, strExtraFee.Length-1);
									strExtraFee += ") × " + efi.Numerator.ToString() + "/100 = " + iExtraScore.ToString("#,##0");
								}
								else
									iExtraScore = 0;
							}

							// 印刷データを追加する
							if (iExtraScore > 0)
							{									
								// When the item type is None, the text is left as built and the
								// row is still added if the score is positive.
								ExtraFeeData efd = new ExtraFeeData();
								efd.Text = strExtraFee;
								efd.Score= iExtraScore;

								TreatmentRow ntr = new TreatmentRow(tr);
								ntr.Tag = efd;
								tus.Add(ntr);
							}
						}
					}
				}
			}
			
			return tus;
		}
		
		/// <summary>
		/// 追加料金日ごと行を取得する
		/// </summary>
		/// <returns></returns>
		public TreatmentRowCollection GetExtraFeeUnit()
		{
			// 処置行
			TreatmentRowCollection tus = new TreatmentRowCollection();
			
			foreach (DailyUnit du in DailyUnitList)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (TreatmentRow tr in cu.ExtraFeeRow)
					{
						// 一単位のみ
						if (cu.ExtraFeeRow.Count == 1)
						{
							// The cast requires the single extra-fee row to carry an ExtraFeeType
							// in ExtraData.
							ExtraFeeItem efi = GlobalMethod.GetExtraFeeItem((ExtraFeeType)cu.ExtraFeeRow[0].ExtraData);
							
							// 追加料金区分でないことを確認する
							if (efi.ExtraFeeType != ExtraFeeType.None)
							{
								// A fresh row holding the cure unit's extra-fee line, with the fee
								// item as ExtraData and the score as Tag.
								TreatmentRow ntr = new TreatmentRow();
								ntr.TreatmentUnitList.Add(GlobalMethod.GetExtraFeeRow(cu));
								ntr.ExtraData = efi;
								
								tus.Add(ntr);
								// Set after the row is added; the list holds the same row object,
								// so the Tag still shows.
								ntr.Tag = cu.GetExtraScore(du.CureDate, CalculateMode.Quick, null);
							}
						}
					}
				}
			}
			
			return tus;
		}
		
		/// <summary>
		/// 点数を取得する
		/// </summary>
		/// <param name="iCodeNumber"></param>
		/// <returns></returns>
		public int GetAmount()
		{
			// Returns the score after the community-chest reduction only when the share-detail
			// setting is on.
			if (!Global.Setting.PrintShareDetail)
			{
				return Amount;
			}
			else
			{
				return RealAmount;
			}
		}
		
		/// <summary>
		/// 処置開始日を取得する
		/// </summary>
		/// <returns></returns>
		public DateTime GetFirstDate()
		{
			// Any failure, such as a null or short Outline, a non-numeric field or an invalid
			// date, falls through to the default DateTime.
			try
			{
				// Adds 1988 to the stored year field, so a field of "20" gives 2008; fields 26 and
				// 27 are the month and day.
				int iEra		= int.Parse(Outline[25]) + 1988;
				int iMonth	= int.Parse(Outline[26]);
				int iDate			= int.Parse(Outline[27]);
		
				return new DateTime(iEra, iMonth, iDate);
			}
			catch (Exception ) {}
			
			// The default value (zero ticks) means no valid start date.
			return new DateTime();
		}
		#endregion

		#region 処置明細行比較子

		/// <summary>
		/// 処置明細行比較子
		/// </summary>
		private class CsvMedicineCompare : IComparer
		{
			/// <summary>
			/// Accepts single records or record collections; a collection uses its first record and
			/// an empty collection counts as None.
			/// </summary>
			public int Compare(object x, object y)
			{
				MedicineClassify mc1 = MedicineClassify.None;
				MedicineClassify mc2 = MedicineClassify.None;
				
				if (x is MedicineRecordBase)
				{
					mc1 = (x as MedicineRecordBase).Classify;
				} else if (x is MedicineRecordBaseCollection)
				{
					MedicineRecordBaseCollection mbs = x as MedicineRecordBaseCollection;
					if (mbs.Count > 0)
					{
						mc1 = mbs[0].Classify;
					}
				}

				if (y is MedicineRecordBase)
				{
					mc2 = (y as MedicineRecordBase).Classify;
				} else if (y is MedicineRecordBaseCollection)
				{
					MedicineRecordBaseCollection mbs = y as MedicineRecordBaseCollection;
					if (mbs.Count > 0)
					{
						mc2 = mbs[0].Classify;
					}
				}

				// Orders by the difference of the two classification sort orders, so records with
				// equal classifications compare as equal.
				return CsvReceUtil.SortOrderFromMedicineClassify(mc1) - CsvReceUtil.SortOrderFromMedicineClassify(mc2);
			}
		}
		
		#endregion
	}
}
