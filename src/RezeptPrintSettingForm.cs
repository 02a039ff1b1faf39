/*
 * Models one claim to print and the social-insurance summary built from such claims.
 * RezeptPrintItem wraps a claim's outline, a string array read by RezeptOutlineType index, and
 * derives from it its print filter, division and summary row ID. SocialInsuranceMatrix starts with
 * a fixed ordered set of rows keyed by those IDs. Its AddItem routes each claim to its row, where
 * SummaryRow adds up count, days, score and both amounts. GetAmount on claims and rows picks the
 * real or normal amount by Global.Setting.PrintShareDetail, so Global.Load must have run first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace GarreRen.AllaRa
{
	[Serializable()]
	public class RezeptPrintItem
	{
		/// <summary>
		/// Both amounts are kept; GetAmount chooses which one is shown.
		/// </summary>
		private int _iAmount;
		private int _iRealAmount;
		private bool _bSocialInsurance;
		private BurdenData _bd;
		private Certificates _cer;
		private string _strInsuranceType = "";
		private DateTime _dtBirthday = new DateTime();
		private DateTime _dtTarget = new DateTime();
		/// <summary>
		/// Zero ticks means no return date, which is what IsReturn tests.
		/// </summary>
		private DateTime _dtReturn = new DateTime();
		private int _iPages;
		private bool _bInsurance = true;
		private string _strPublicType = "";
		private int _iScore;
		private int _iPublicScore;
		private string _strRecipientNumber = "";
		private string _strRealPublicNumber = "";
		private string[] _strsOutline;
		private string _strFileName = "";



		private object _oed;
		
		/// <summary>
		/// Copied from the source data. The collection's type filter compares this value, while
		/// IsOld and Global.GetDivision read the outline item instead.
		/// </summary>
		public string InsuranceType  { get{return this._strInsuranceType;} set{this._strInsuranceType=value;} }
		public DateTime Birthday {  get { return this._dtBirthday; } set { this._dtBirthday = value; } }
		public DateTime TargetDate {get { return this._dtTarget; } set { this._dtTarget = value; } }
		public DateTime ReturnDate { get { return this._dtReturn; } set { this._dtReturn = value; } }
		public Boolean  IsReturn { get { return this._dtReturn.Ticks > 0; } }
		/// <summary>
		/// Both rates come from the wrapped BurdenData; GetSocialDivision reads BenefitRate.
		/// </summary>
		public int BenefitRate { get { return this._bd.BenefitRate; } }
		public int BurdenRate { get { return this._bd.BurdenRate; } }
		public int Amount {  get { return this._iAmount; } set { this._iAmount = value; } }
		public int RealAmount { get { return this._iRealAmount; } set { this._iRealAmount = value; } }
		public bool IsInsurance { get { return this._bInsurance; } set { this._bInsurance = value; } }
		public bool IsSocialInsurance  { get { return this._bSocialInsurance; } set { this._bSocialInsurance = value; } }
		public string PublicType  { get { return this._strPublicType; } set { this._strPublicType = value; } }
		public string RecipientNumber { get { return this._strRecipientNumber; } set { this._strRecipientNumber = value; } }
		public string RealPublicNumber { get { return this._strRealPublicNumber; } set { this._strRealPublicNumber = value; } }
		public BurdenData BurdenData { get { return this._bd; } set { this._bd = value; } }
		public Certificates Certificate { get { return this._cer; } set { this._cer = value; } }

		public RezeptPrintItem(RezeptPrintData rpd, DateTime dtTarget)
		{
			_strsOutline = rpd.Outline;
			_dtTarget = dtTarget;
			_bSocialInsurance       = rpd.IsSocialInsurance;
			_bInsurance             = rpd.IsInsurance;
			_oed                    = rpd.ExtraData;
			_strInsuranceType       =rpd.InsuranceType;
			_bd = new BurdenData(rpd.BurdenData);
			// Without a chart, the birthday, public type, recipient number and real public number
			// keep their defaults.
			if (rpd.Karte != null)
			{
				//生年月日
				Profile pro=rpd.Karte.Profiles.GetProfile(dtTarget);
				ProfileItem birthdayitem = pro.GetProfileItem("Birthday");

				//公費の種類文字列(10桁、負担者番号から)
				_strPublicType = pro.GetPublicType(true);
				_strRecipientNumber = pro.GetProfileItemString("RecipientNumber");
				_strRealPublicNumber = pro.GetProfileItemString("PublicNumber");
				// A birthday value that is not a DateTime leaves the default zero date.
				if (birthdayitem.Value is DateTime)
				{
					_dtBirthday = (DateTime)birthdayitem.Value;
				}
			}
		}
		public int Pages { get { return this._iPages; } set { this._iPages = value; } }
		public int Score { get { return this._iScore; } set { this._iScore = value; } }
		public int PublicScore { get { return this._iPublicScore; } set { this._iPublicScore = value; } }
		public string[] Outline { get { return _strsOutline; } set { _strsOutline = value; } }
		/// <summary>
		/// Read from the outline, so it is "" when the outline is null.
		/// </summary>
		public string PatientCodeNumber { get { return this.GetOutlineItem(RezeptOutlineType.PatientCodeNumber); } }
		/// <summary>
		/// True only for the outline insurance type 3後期. GetCount and AllowPrint test this before
		/// IsSocialInsurance.
		/// </summary>
		public bool IsOld { get { return this.GetOutlineItem(RezeptOutlineType.InsuranceType) == "3後期"; } }
		public string FileName { get { return this._strFileName; } set { this._strFileName = value; } }

		public object ExtraData { get { return _oed; } set { _oed = value; } }
		public string PatientName { get { return this.GetOutlineItem(RezeptOutlineType.PatientName); } }
		/// <summary>
		/// Parsed as an int, so leading zeros drop: 06123456 becomes 6123456. GetOutlineItem keeps
		/// the text.
		/// </summary>
		public int InsuranceNumber  { get { return this.GetOutlineItemInt(RezeptOutlineType.InsuranceNumber); } }
	
		public int PublicNumber { get { return this.GetOutlineItemInt(RezeptOutlineType.PublicNumber); } }
		
		//公費番号の取得。標準と２０２０レセで取り出すところが違うので、メソッドとして残しておく。
		public string GetPublicNumber()
		{
			return this.GetOutlineItem(RezeptOutlineType.PublicNumber);
		}

		//公費受給者証番号の取得。標準と２０２０レセで取り出すところが違うので、メソッドとして残しておく。
		public string GetRecipientNumber()
		{
			return this.GetOutlineItem(RezeptOutlineType.RecipientNumber);
		}
		
		public int DaysOfCure { get { return this.GetOutlineItemInt(RezeptOutlineType.DaysOfCure); } }
		public int GetRealDaysOfCure()
		{
			// Treatment days plus public-only days: 5 and 3 give 8. An empty field counts as 0.
			return this.GetOutlineItemInt(RezeptOutlineType.DaysOfCure)+this.GetOutlineItemInt(RezeptOutlineType.DaysOfPublic);
		}


		public string GetOutlineItem(RezeptOutlineType rot)
		{
			if (_strsOutline != null)
			{
					// Trimmed, so padded fields still equal the codes in the switches. An enum
					// value past the end of the array throws.
					return _strsOutline[(int)rot].Trim();
			}
			return "";
		}

		private int GetOutlineItemInt(RezeptOutlineType rot)
		{
			string str = GetOutlineItem(rot);

			if (str != "")
			{
				// Blank text gives 0 below, but non-numeric text throws FormatException. GetList
				// catches it; SummaryRow.Add does not.
				return int.Parse(str);
			}
			return 0;
		}


		/// <summary>
		/// プリンターに出力する順番を決定する
		/// </summary>
		/// <returns></returns>
		public int GetSocialDivision()
		{
			// Other social claims get 0 to 5 from the family type; social 後期 claims get 6 with a
			// benefit rate of 90, else 7. Non-social claims and unlisted family types stay 0, the
			// same as 1本人. GetSocialRowID treats 6 and up as 後期.
			int iDiv = 0;
			if (this.IsSocialInsurance)
			{
				if (this.GetOutlineItem(RezeptOutlineType.InsuranceType) == "3後期")
				{
					if (this.BenefitRate == 90)
					{
						iDiv = 6;
					}
					else
					{
						iDiv = 7;
					}
				}
				else
				{
					switch (this.GetOutlineItem(RezeptOutlineType.FamilyType))
					{
						case "1本人": iDiv = 0; break;
						case "0高外7": iDiv = 2; break;
						case "0高外8": iDiv = 2; break;
						case "8高外9": iDiv = 1; break;
						case "8高外一": iDiv = 1; break;
						case "2本外": iDiv = 3; break;
						case "6家外": iDiv = 4; break;
						case "4三外": iDiv = 5; break;
						case "4六外": iDiv = 5; break;
					}
				}
			}
			return iDiv;
		}

		/// <summary>
		/// 社会保険の印刷順を返す。１号用
		/// </summary>
		/// <param name="rpi"></param>
		/// <returns></returns>
		public string GetSocialRowID(RezeptPrintItem rpi)
		{
			// A 後期 claim goes to row 01 when its group is 1単独, else to 00. Any other claim goes to
			// 00 unless its group is 1単独, in which case its insurer number picks the row.
			string strInsuranceNumber = this.GetOutlineItem(RezeptOutlineType.InsuranceNumber);
			string strInsuranceGroup = this.GetOutlineItem(RezeptOutlineType.InsuranceGroup);
			if (this.GetSocialDivision() >= 6)
			{
				if (strInsuranceGroup == "1単独")
				{
					return "01";
				}
				else
				{
					return "00";
				}
			}
			else
			{
				if (strInsuranceGroup != "1単独")
				{
					return "00";
				}
				else if (strInsuranceNumber.Length == 4)
				{
					// A four-digit insurer number maps to row 01.
					return "01";
				}
				else if (strInsuranceNumber.Length == 8)
				{
					// The first two digits pick the row. For example, 06123456 gives the text 06
					// and the integer 6, so case 06 returns the text 06, which matches the preset
					// row ID. Non-digit text throws from int.Parse.
					string strBarControl = strInsuranceNumber.Substring(0, 2);
					int iBarControl = int.Parse(strBarControl);

					switch (iBarControl)
					{
						case 01:
							return "01";

						case 02:
							// The reason text chooses between the two 02 rows.
							if (this.GetOutlineItem(RezeptOutlineType.Reason) == "職務上")
							{
								return "02職務上";
							}
							else
							{
								return "02職務外";
							}

						case 03:
						case 04:
						case 06:
						case 07:
							return strBarControl;

						case 31:
						case 32:
						case 33:
						case 34:
							// Any reason containing 下船 sends law numbers 31 to 34 to the 下船 row.
							if (this.GetOutlineItem(RezeptOutlineType.Reason).IndexOf("下船") >= 0)
							{
								return "31-34下船3月";
							}
							else
							{
								return "31-34一般";
							}

						case 63:
						case 72:
						case 73:
						case 74:
						case 75:
							return "63";
						default:
							// Unlisted law numbers, and numbers of any other length, give "",
							// which SocialInsuranceMatrix.AddItem leaves out of every row.
							return "";
					}
				}
				else
				{
					return "";
				}
			}
		}


		public bool AllowPrint(SelectedInsurance si)
		{
			// Tested in order, so a claim that is both old and social prints if either flag is
			// set. The national flag covers every claim that is neither, including uninsured ones.
			if (this.IsOld && si.OldInsurance)
			{
				return true;
			}
			else if (this.IsSocialInsurance && si.SocialInsurance)
			{
				return true;
			}
			else if (!(this.IsOld || this.IsSocialInsurance) && si.NationalInsurance)
			{
				return true;
			}

			return false;
		}

		public int GetAmount()
		{
			// Global.Setting is null until Global.Load has run, so this needs Load first.
			if (Global.Setting.PrintShareDetail)
			{
				return this.RealAmount;
			}
			else
			{
				return this.Amount;
			}
		}
	}




	/// <summary>
	/// 社会保険の集計表に使う２次元マトリックス
	/// </summary>
	[Serializable()]
	public class SocialInsuranceMatrix
	{
		/// <summary>
		/// Rows stay in the order the constructor adds them; GetRow(int) and the totals rely on
		/// that order.
		/// </summary>
		private SummaryRowCollection _rows = new SummaryRowCollection();

		/// <summary>
		/// Eleven rows, one for each ID GetSocialRowID can return, so AddItem never appends a new
		/// one.
		/// </summary>
		public SocialInsuranceMatrix()
		{
			//  (01)りん災 ( 02) 第三者行為(職務災害) I 第三者行為( 11)療養補償Ⅰ　次は11
			_rows.Add(new SummaryRow("00"));
			_rows.Add(new SummaryRow("01"));
			_rows.Add(new SummaryRow("02職務上"));
			_rows.Add(new SummaryRow("02職務外"));

			//共済(03)・公害(04)・被爆者(08)・ 療養給付(05) 次は05
			_rows.Add(new SummaryRow("03"));
			_rows.Add(new SummaryRow("04"));

			//一般 次は06（治ゆ年月日がないと一般(下船３月)と誤認識します。）下船３月
			_rows.Add(new SummaryRow("31-34下船3月"));

			//一般 次は06
			_rows.Add(new SummaryRow("31-34一般"));

			//任意継続及びその家族(45)  次は07
			_rows.Add(new SummaryRow("06"));

			//国民健康保険組合(57)  次は75
			_rows.Add(new SummaryRow("07"));

			//老人保健(63)、国民健康保険(56)
			_rows.Add(new SummaryRow("63"));
		}

		public void AddItem(RezeptPrintItem rpi)
		{
			// An empty ID means the claim fits no row and is left out of every total.
			string strID = rpi.GetSocialRowID(rpi);
			if (strID != "")
			{
				_rows.AddItem(strID, rpi);
			}

		}


		public SummaryRow GetSubTotal()
		{
			// Starts at row 1, leaving out row 00. With 2 claims in 00 and 3 in 01, the subtotal
			// count is 3 and the grand total is 5.
			return this.GetTotal(1);
		}

		public SummaryRow GetGrandTotal()
		{
			return this.GetTotal(0);
		}

		private SummaryRow GetTotal(int iStart)
		{
			// A new row is built on each call, so totals are recomputed rather than kept.
			SummaryRow sr = new SummaryRow("Total");

			for (int i = iStart; i < this._rows.Count; i++)
			{
				sr.Add(this._rows[i]);
			}

			return sr;
		}

		public SummaryRow GetRow(int index)
		{
			// Throws for an index outside 0 to RowCount-1.
			return this._rows[index];
		}

		public int RowCount
		{
			get { return this._rows.Count; }
		}
	}

	/// <summary>
	/// 集計表の行をコレクションし、仮想的な二次元配列として扱うためのもの
	/// </summary>
	[Serializable()]
	public class SummaryRowCollection : CollectionBase
	{
		public SummaryRowCollection()
		{
		}

		public void Sort(IComparer comp)
		{
			// Sorts in place. Lookups by ID still work, but index positions change.
			this.InnerList.Sort(comp);
		}

		public SummaryRow this[int index]
		{
			get
			{
				return (SummaryRow)this.List[index];
			}
		}

		public void Add(SummaryRow sr)
		{
			this.List.Add(sr);
		}

		public SummaryRow GetRow(string strID)
		{
			foreach (SummaryRow sr in this)
			{
				// Linear search; returns the first row with that ID, or null.
				if (strID == sr.ID)
				{
					return sr;
				}
			}
			return null;
		}


		public void AddItem(string strID, SummaryRow sr)
		{
			SummaryRow nr = this.GetRow(strID);
			// A new ID adds the given row object itself, so later changes to sr show here. A known
			// ID only adds sr's totals to the existing row.
			if (nr == null)
			{
				this.Add(sr);
			}
			else
			{
				nr.Add(sr);
			}

		}


		public void AddItem(string strID, RezeptPrintItem rpi)
		{
			SummaryRow nr = this.GetRow(strID);
			// The row is created on first use, so an ID not yet present gets a row of its own.
			if (nr == null)
			{
				nr = new SummaryRow(strID);
				this.Add(nr);
			}
			nr.Add(rpi);
		}
	}


	/// <summary>
	/// 集計表の１行
	/// </summary>
	[Serializable()]
	public class SummaryRow
	{
		private object _tag;
		private string _id = "";
		private int _count;
		private int _days;
		private int _score;
		private int _amount;
		private int _iRealAmount;

		public object Tag
		{
			get { return this._tag; }
			set { this._tag = value; }
		}

		public string ID
		{
			get { return this._id; }
			set { this._id = value; }
		}

		public int Count
		{
			get { return this._count; }
		}

		public int Days
		{
			get { return this._days; }
		}

		public int Score
		{
			get { return this._score; }
		}

		public int Amount
		{
			get { return this._amount; }
		}

		public int RealAmount
		{
			get { return this._iRealAmount; }
		}


		public int GetAmount()
		{
			// Follows the same setting rule as RezeptPrintItem.GetAmount.
			if (Global.Setting.PrintShareDetail)
			{
				return this._iRealAmount;
			}
			else
			{
				return this._amount;
			}
		}





		public SummaryRow(string strID)
		{
			this._id = strID;
		}

		public void Add(RezeptPrintItem rpi)
		{
			// Each claim adds one to the count. DaysOfCure is parsed from the outline and throws
			// on non-numeric text.
			this._count++;
			this._days += rpi.DaysOfCure;
			this._score += rpi.Score;
			this._amount += rpi.Amount;
			this._iRealAmount += rpi.RealAmount;
		}


		public void Add(SummaryRow sr)
		{
			// Merges another row's totals; this row keeps its own ID and Tag.
			this._count += sr.Count;
			this._days += sr.Days;
			this._score += sr.Score;
			this._amount += sr.Amount;
			this._iRealAmount += sr.RealAmount;
		}
	}
}
