/*
 * Stores one version of a patient's record as named ProfileItem values, a BurdenData and the date
 * through which this version is valid. Items are filled from the built-in defaults by Setup or
 * copied from another profile. SetupCache then indexes them by name in a hashtable that every
 * lookup, setter and reset goes through, so it must run before any GetProfileItem call. Age,
 * insurance number and insurance type then drive the burden rate, and QueryProfile adds a last
 * treatment date to a copied profile.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Text;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// Profile の概要の説明です。
	/// </summary>
	[Serializable]
	public class Profile
	{
		private Certificates	_cer;

		static private string[]	_indexItems = new string[] { "Name",
									"Phonetic",
									"Gender",
									"Birthday",
									"InsuranceNumber",
									"InsuranceType",
									"FamilyType",
									"Dentist"
								 };
		
		/// <summary>
		/// Names of the six public-expense and recipient number items, checked in this order by
		/// HasPublicNumber.
		/// </summary>
		static private string[] _strPublicNumberNames = new string[] { "PublicNumber", 
									  "PublicNumber2",
									  "PublicNumber3",
									  "RecipientNumber",
									  "RecipientNumber2",
									  "RecipientNumber3" };
		public static string[] PublicNumberNames
		{
			get
			{ return _strPublicNumberNames; }
		}

		private ArrayList			_alicch = new ArrayList();
		public ArrayList InsuranceCardConfirmHistory
		{
			get
			{ return _alicch; }
			set
			{ _alicch = value; }
		}

		private ArrayList			_alpcch = new ArrayList();
		public ArrayList PublicCardConfirmHistory
		{
		get
		{ return _alpcch; }
		set
		{ _alpcch = value; }
		}
		
		// 項目名の配列
		// ここに記載していない項目は保存されないので要注意
		// XML編集時にエラーになるとデータが消えるので，歯科ソフトウェアのXMLは
		// 必ずnamespaceを入れること．
		private ProfileItem[] _pidefs =
				 new ProfileItem[] {
					 new ProfileItem("Name",""),
					 new ProfileItem("Phonetic",""),
					 new ProfileItem("Gender","男"),
					 new ProfileItem("Birthday",new System.DateTime()),
					 new ProfileItem("InsuranceCardConfirm",new System.DateTime()),
					 new ProfileItem("InsuranceNumber",""),
					 new ProfileItem("Symbol",""),
					 new ProfileItem("IgnoreSymbol",false),
					 new ProfileItem("SymbolNumber",""),
					 new ProfileItem("IgnoreSymbolNumber",false),
					 new ProfileItem("InsuranceType","自費"),
					 new ProfileItem("AgeType","一般"),
					 new ProfileItem("FamilyType","本人"),
					 new ProfileItem("Combination","単独"),
					 new ProfileItem("PublicCardConfirm",new System.DateTime()),
					 new ProfileItem("PublicNumber",""),
					 new ProfileItem("RecipientNumber",""),
					 new ProfileItem("PublicValidDate",new System.DateTime()),
					 new ProfileItem("PublicNumber2",""),
					 new ProfileItem("RecipientNumber2",""),
					 new ProfileItem("PublicValidDate2",new System.DateTime()),
					 new ProfileItem("PublicNumber3",""),
					 new ProfileItem("RecipientNumber3",""),
					 new ProfileItem("PublicValidDate3",new System.DateTime()),
					 new ProfileItem("PublicType",""),
					 new ProfileItem("ZipCode",""),
					 new ProfileItem("Address",""),
					 new ProfileItem("HomePhone",""),
					 new ProfileItem("Phone",""),
					 new ProfileItem("HomeEMail",""),
					 new ProfileItem("Occupation",""),
					 new ProfileItem("Relation",""),
					 new ProfileItem("HolderName",""),
					 new ProfileItem("InsuranceValidDate",new System.DateTime()),
					 new ProfileItem("AcquiredDate",new System.DateTime()),
					 new ProfileItem("OfficeAddress",""),
					 new ProfileItem("OfficePhone",""),
					 new ProfileItem("OfficeName",""),
					 new ProfileItem("InsurerAddress",""),
					 new ProfileItem("InsurerPhone",""),
					 new ProfileItem("InsurerName",""),
					 new ProfileItem("Complaint",""),
					 new ProfileItem("GetDiseaseList",""),
					 new ProfileItem("Hospital",""),
					 new ProfileItem("Notes1",""),
					 new ProfileItem("HouseCall",HouseCallType.None),
					 new ProfileItem("HouseCallDistination",""),
					 new ProfileItem("HouseCallReason",""),
					 new ProfileItem("Group",""),
					 new ProfileItem("Dentist",""),
					 new ProfileItem("Hygienist",""),
					 new ProfileItem("RezeptComment",""),
					 new ProfileItem("MobilePhone",""),
					 new ProfileItem("ContactPhone",""),
					 new ProfileItem("RezeptSummary","") 
				 };
		
		/// <summary>
		/// Starts in the IsEmpty state; the copy constructor replaces it with a copy, and
		/// ClearInsuranceRelated replaces it with a fresh instance.
		/// </summary>
		private BurdenData			_bd = new BurdenData();

		private ProfileItemCollection  _items = new ProfileItemCollection();
		
		/// <summary>
		/// After SetupCache this holds the same ProfileItem objects as _items, so changing a Value
		/// through either one is seen by both.
		/// </summary>
		[XmlIgnore]
		private Hashtable			_htItems = new Hashtable();

		// データの有効期限（null:自動的に算出された）
		private System.DateTime		_valid = new System.DateTime();

		// 患者コード番号
		[XmlIgnore]
		public string				PatientCodeNumber;
	
		public Profile()
		{}

		public void Setup()
		{
			// Appends copies of the defaults to whatever _items already holds and does not build
			// the lookup cache.
			_items.Copy( _pidefs );
		}

		public string GetAllString()
		{
			// Concatenates, in default-definition order and with no separator, the value of each
			// default-named item present in the cache.
			StringBuilder sb = new StringBuilder();
			foreach( ProfileItem pi in _pidefs )
			{
				if( _htItems.ContainsKey( pi.Name ) )
				{
					ProfileItem pir = GetProfileItem( pi.Name );
					sb.Append( pir.Value );

				}
			}
			return sb.ToString();
		}
		
		//
		// ＰｒｏｆｉｌｅＣｏｌｌｅｃｔｉｏｎのコピーコンストラクタから呼ばれる
		public Profile( Profile source )
		{
			// BurdenData and the items become new objects, but item values are shared by
			// reference, and PatientCodeNumber is not copied here.
			_bd		= new BurdenData(source.BurdenData);
			_items.Copy( source.Items );
			_valid	= source.ValidDate;
			_cer	= source.Certificate;
			// The cache is built after copying so that it indexes this profile's own item objects,
			// not the source's.
			SetupCache();
		}

		public BurdenData BurdenData
		{
			get
			{ return _bd; }
			set
			{ _bd = value; }
		}

		public Certificates	Certificate
		{
			get
			{ return _cer; }
			set
			{ _cer = value; }
		}
		public Certificates GetCertificate( System.DateTime dt, int iAmount )
		{
			// The certificate is reported only for dates Global.IsAfterChange accepts, only for
			// Normal, Type1 or Type2, and only when the amount reaches the cap. With LimitPayment
			// 10000, an amount of 12000 returns the certificate and 8000 returns None; a cap of -1
			// lets any non-negative amount through.
			if( Global.IsAfterChange(dt) )
			{
				 if( Certificate == Certificates.Normal
				  || Certificate == Certificates.Type1
				  || Certificate == Certificates.Type2)
				{
					if( this.BurdenData.LimitPayment <= iAmount )
					{
						return Certificate;
					}
				}
			}
			return Certificates.None;
		}

		public void ClearInsuranceRelated( )
		{
			// Every name reset here must be in the cache, because a missing one makes
			// GetProfileItem return null and the assignment throw; the values written match the
			// defaults in _pidefs.
			ProfileItem pi = GetProfileItem( "InsuranceCardConfirm" );
			pi.Value = new System.DateTime();
			
			pi = GetProfileItem( "InsuranceNumber" );
			pi.Value = "";
			
			pi = GetProfileItem( "Symbol" );
			pi.Value = "";
			
			pi = GetProfileItem( "IgnoreSymbol" );
			pi.Value = false;
			
			pi = GetProfileItem( "SymbolNumber" );
			pi.Value = "";
			
			pi = GetProfileItem( "IgnoreSymbolNumber" );
			pi.Value = false;
			
			pi = GetProfileItem( "InsuranceType" );
			pi.Value = "自費";
			
			pi = GetProfileItem( "AgeType" );
			pi.Value = "一般";
			
			pi = GetProfileItem( "FamilyType" );
			pi.Value = "本人";
			
			pi = GetProfileItem( "Combination" );
			pi.Value = "単独";
			
			pi = GetProfileItem( "PublicCardConfirm" );
			pi.Value = new System.DateTime();
			
			pi = GetProfileItem( "PublicNumber" );
			pi.Value = "";
			
			pi = GetProfileItem( "RecipientNumber" );
			pi.Value = "";
			
			pi = GetProfileItem( "PublicValidDate" );
			pi.Value = new System.DateTime();
			
			
			pi = GetProfileItem( "PublicNumber2" );
			pi.Value = "";
			
			pi = GetProfileItem( "RecipientNumber2" );
			pi.Value = "";
			
			pi = GetProfileItem( "PublicValidDate2" );
			pi.Value = new System.DateTime();
			
			pi = GetProfileItem( "PublicNumber2" );
			pi.Value = "";
			
			pi = GetProfileItem( "RecipientNumber2" );
			pi.Value = "";
			
			pi = GetProfileItem( "PublicNumber3" );
			pi.Value = "";
			
			pi = GetProfileItem( "RecipientNumber3" );
			pi.Value = "";
			
			pi = GetProfileItem( "PublicValidDate3" );
			pi.Value = new System.DateTime();
			
			pi = GetProfileItem( "HolderName" );
			pi.Value = "";
			
			pi = GetProfileItem( "InsuranceValidDate" );
			pi.Value = new System.DateTime();
			
			pi = GetProfileItem( "AcquiredDate" );
			pi.Value = new System.DateTime();
			
			pi = GetProfileItem( "OfficeAddress" );
			pi.Value = "";
			
			pi = GetProfileItem( "OfficePhone" );
			pi.Value = "";
			
			pi = GetProfileItem( "OfficeName" );
			pi.Value = "";
			
			pi = GetProfileItem( "InsurerAddress" );
			pi.Value = "";
			
			pi = GetProfileItem( "InsurerPhone" );
			pi.Value = "";
			
			pi = GetProfileItem( "InsurerName" );
			pi.Value = "";
			
			pi = GetProfileItem( "RezeptComment" );
			pi.Value = "";
			
			pi = GetProfileItem( "RezeptSummary" );
			pi.Value = "";

			// The rates read 0/0 until EnsureBurdenRate runs again.
			_bd		= new BurdenData();
		}

		// 年齢によって保険の割合を自動的に決める．
		public void EnsureBurdenRate( System.DateTime dt )
		{
			// Rates are set in three stages, each able to override the last: age, then insurance
			// number length, then insurance type. A 72-year-old gets burden 10 with benefit 80,
			// and a 40-year-old gets 30/70 but becomes 100/0 with a 5-digit insurance number.
			int age = GetInsuranceAge(dt);
			if( IsPreschooler(dt) )
			{
				_bd.ExclusiveSet(20);
			}
			else if( age < 70 )
			{
				_bd.ExclusiveSet(30);
			}
			else
			{
				_bd.ExclusiveSet(10);
				// From 70 to 74 only the benefit is changed, so the two rates sum to 90 rather
				// than 100.
				if( age < 75 )
					_bd.BenefitRate = 80;
			}

			string insnum = GetProfileItemString("InsuranceNumber");
			// Any insurance number that is not 4, 6 or 8 characters long, including an empty one,
			// is treated as full self-pay.
			if( insnum.Length != 4 && insnum.Length != 6 && insnum.Length != 8 )
			{
				_bd.ExclusiveSet(100);
			}
			
			SetBurdenRateFromType();
		}

		public ProfileItemCollection Items
		{
			get { return _items; }
			set { _items = value; }
		}

		/// 検索用HashTable作成
		public void SetupCache()
		{
			// 3.07以前のデータで新規項目を追加するため，
			// 新規項目を設定しておく．
			
			_items.Add(new ProfileItem("MobilePhone",""));
			// ProfileItemCollection.Add skips names already present, so these only fill gaps and
			// never overwrite existing values.
			_items.Add(new ProfileItem("ContactPhone",""));
			_items.Add(new ProfileItem("RezeptSummary",""));

			//2.5.7以前では，Valueに"\n"がはいっているので
			//書き換えます．
			foreach(ProfileItem pi in _items)
			{
				// "\r\n" is first made "\n", so a profile already converted (a copy) is left as it is.
				if( pi.Value is String )
				{
					pi.Value = pi.Value.ToString().Replace("\r\n","\n").Replace("\n","\r\n");
				}
			}

			foreach( ProfileItem pi in _items )
			{
				// Hashtable.Add throws on a duplicate key, so this loop can succeed only once per
				// Profile instance.
				_htItems.Add(pi.Name,pi);
			}
		}

		public object GetProfileItemValue( string strName )
		{
			ProfileItem pi = GetProfileItem(strName);
			if( pi != null )
			{
				return pi.Value;
			}
			return null;
		}
		public System.DateTime GetProfileItemDate( string strName )
		{
			ProfileItem pi = GetProfileItem(strName);
			if( pi != null )
			{
				// Assumes the item holds a DateTime; a missing item yields the zero DateTime,
				// which callers treat as unset.
				return (System.DateTime)pi.Value;
			}
			return new System.DateTime();
		}
		public ProfileItem GetProfileItem( string strName )
		{
			// Returns null for an unknown name, or for any name before SetupCache has run.
			object obj = _htItems[strName];
			return(ProfileItem)obj;
		}
		public void SetProfileItem( string strName, ProfileItem pi )
		{
			// Changes only the cache entry; the _items list, which is what gets copied and
			// compared, is left as it is.
			_htItems[strName] = pi;
		}
		//指定した名前のProfileItemの値を取得
		public string GetProfileItemString( string strName )
		{
			// CodeNumber is not a stored item, so it is answered from PatientCodeNumber.
			if( strName == "CodeNumber" )
				return PatientCodeNumber;
			ProfileItem pi = GetProfileItem(strName);
			if( pi != null )
			{
				return pi.Value.ToString();
			}
			return "";
		}

		//保険種別から一部負担率を自動設定する．
		private void SetBurdenRateFromType()
		{
			// 併用 clears only BurdenRate and leaves BenefitRate as set earlier; the type checks
			// that follow can still overwrite both rates.
			string com = GetProfileItemString("Combination");
			if( com == "併用" )
				_bd.BurdenRate = 0;
			string insType = GetProfileItemString("InsuranceType");
			if( insType == "公費" )
			{
				_bd.ExclusiveSet(0);
			}
			else if( insType == "自費" )
			{
				_bd.ExclusiveSet(100);
			}
		}
		// 有効日付
		public System.DateTime ValidDate
		{
			get { return _valid; }
			set { _valid = value; }
		}
		public System.DateTime GetSafeValidDate()
		{
			// Zero ticks mean no explicit validity date, as on the current version, so the current
			// time stands in.
			if( _valid.Ticks == 0 )
				return Global.Now;
			return _valid;
		}
			

		// プロフィールがデフォルト値かチェック（BarDenDataも含む）
		public bool IsEmpty()
		{
			// Items whose names have no default are skipped, and Equals compares the boxed
			// DateTime, bool and enum defaults by value.
			if( !_bd.IsEmpty() )
				return false;
			foreach( ProfileItem piCur in _items )
			{
				foreach( ProfileItem piInit in _pidefs )
				{
					if( piCur.Name == piInit.Name )
					{
						if( !(piCur.Value == null && piInit.Value == null ))
						{
							if( piCur.Value != null && piInit.Value != null )
							{
								if( !piCur.Value.Equals(piInit.Value) )
									return  false;
							}
							else
							{
								return false; // どちらかがnull
							}
						}
						break;
					}
				}
			}
			return true;
		}

		//
		// 与えられたprofileと同一かどうか
		public bool Equal( Profile pr )
		{
			// Unlike IsEmpty, items are compared by position, so the same items in another order
			// count as different; PatientCodeNumber and Certificate are not compared.
			if( _valid != pr.ValidDate )
				return false;
			if( ! _bd.Equal(pr.BurdenData))
				return false;
			if( _items.Count != pr._items.Count )
				return false;
			for( int i = 0; i < _items.Count; i++ )
			{
				if( !(_items[i].Value == null && pr._items[i].Value == null) )
				{
					if( _items[i].Value != null && pr._items[i].Value != null )
					{
						if( !_items[i].Value.Equals(pr._items[i].Value) )
							return false;
					}
					else
					{
						// どちらかが null
						return false;
					}
				}
			}
			return true;
		}

		public string GetAgeString()
		{
			ProfileItem pi = GetProfileItem("Birthday");
			if( pi != null )
			{
				DateTime birthday = (System.DateTime)pi.Value;
				// A zero birthday means not entered and gives an empty string; otherwise the age
				// is measured to Global.Now, not to any given date.
				if( birthday.Ticks > 0 )
				{
					int months;
					return Util.Age(Global.Now,birthday,out months).ToString() + "才" + months.ToString() + "ヶ月";
				}
				
			}
			return "";

		}

		public bool IsInfant(System.DateTime dtCur)
		{
			int age = GetAge(dtCur);
			return age < 6;
		}
		public int GetAge(System.DateTime dtCur)
		{
			ProfileItem pi = GetProfileItem("Birthday");
			if( pi != null )
			{
				int age = Util.Age(dtCur,(System.DateTime)pi.Value);
				return age;
			}
			return 0;
		}

		//dtBaseで就学前かチェック．
		public bool IsPreschooler(System.DateTime dtBase)
		{
			ProfileItem pi = GetProfileItem("Birthday");
			if( pi != null )
			{
				// The age is taken on 1 April of the base year and lowered by one when the base
				// date falls before that day; under 6 by this measure counts as preschool.
				DateTime birthday = new DateTime(dtBase.Year,4,1);	//４月1日
				int age = Util.Age(birthday,(System.DateTime)pi.Value);
				if( dtBase.Date < birthday )
				{
					age--;
				}
				return age < 6;
			}
			return false;
		}

		public int GetInsuranceAge(System.DateTime dtCur)
		{
			ProfileItem pi = GetProfileItem("Birthday");
			if( pi != null )
			{
				int age = Util.Age(dtCur,(System.DateTime)pi.Value);
				System.DateTime birthday = (System.DateTime)pi.Value;
				// A birthday not on the 1st moves to the 1st of the following month. So a birthday
				// on 15 March counts from 1 April, while one on 1 March counts from 1 March.
				if( birthday.Day != 1 )
				{
					birthday = birthday.AddMonths(1);
					birthday = new DateTime(birthday.Year,birthday.Month,1);
					return Util.Age(dtCur,birthday);
				}
				return age;
			}
			return 0;
		}

		public string GetPublicType(bool bNumber)
		{
			string strResult = "";
			string strPublicNumberType = GlobalMethod.PublicTypeStrignFromPublicNumber(
				GetProfileItemString("PublicNumber") );
			ProfileItem pi = GetProfileItem("PublicType");
			strResult = pi.Value.ToString();
			// The stored PublicType is the fallback, and a type derived from PublicNumber wins
			// when any public number exists. If both are empty and bNumber is set, the raw
			// PublicNumber is returned instead.
			if( HasPublicNumber() )
			{
				
				if( strPublicNumberType != "" )
				{
					strResult = strPublicNumberType;
				}
				if( strResult == "" )
				{
					if( bNumber )
						return GetProfileItemString("PublicNumber");
				}
			}
			return strResult;
		}

		//公費負担番号があるかどうか
		public bool HasPublicNumber()
		{
			foreach( string key in PublicNumberNames )
			{
				if( GetProfileItemString(key).Length > 0 )
					return true;
			}
			return GetProfileItemString("RecipientNumber").Length > 0;
		}

		public bool IgnorePrintPublicNumber()
		{
			string insno = GetProfileItemString("InsuranceNumber");
			string publicno = GetProfileItemString("PublicNumber");
			// With no public number there is nothing to print, and a public number without an
			// insurance number is printed. When both are present, it is printed only if
			// Combination is 併用.
			if( publicno.Length == 0 )
				return true;
			else if( insno.Length == 0 )
				return false;
			return GetProfileItemString("Combination") != "併用";

		}

		public void SetSpecialComment(int[] rgi)
		{	//コメント入力
			StringBuilder sb = new StringBuilder();
			System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
			// Numbers are sorted and written back to back as two-digit zero-padded codes, so {12,
			// 3} becomes "0312"; values of 100 or more take three digits.
			list.AddRange(rgi);
			list.Sort();

			foreach(int value in list)
			{
				sb.Append(string.Format("{0:D2}",value));
			}
			
			ProfileItem pi = GetProfileItem("RezeptComment");
			pi.Value = sb.ToString();
			SetProfileItem("RezeptComment",pi);

		}	


	}
	//
	// LastDateプロパティを加え名前解決を行うため
	// Profileを拡張
	public class QueryProfile : Profile
	{
		// 最後に診療した日付；この日の情報は除く．
		private System.DateTime		_dtLast = new System.DateTime();
		public System.DateTime LastDate
		{
			get
			{ return _dtLast; }
			set
			{ _dtLast = value; }
		}


		public QueryProfile( Profile pr, System.DateTime dtLast) : base(pr)
		{
			_dtLast = dtLast;
			// The base copy constructor leaves PatientCodeNumber unset, so it is copied here.
			PatientCodeNumber = pr.PatientCodeNumber;
		}
	}
}
