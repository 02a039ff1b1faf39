/*
 * Keeps the versions of one patient's profile newest first by ValidDate, with the open-ended
 * current version at index 0. It picks the version in force on a date, or the versions covering a
 * month, through GetProfile(DateTime) and EnumProfiles. EnumProfileDateRange builds its ranges in
 * EnumProfiles' order, so one index from GetProfileCount fits both GetProfile(y,m,index) and
 * GetProfileDateRange. Item, age and additional-type queries delegate to the chosen Profile.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// ProfileCollection の概要の説明です。
	/// </summary>
	[Serializable]
	public class ProfileCollection : System.Collections.CollectionBase
	{
		// コピーコンストラクタ
		public ProfileCollection( ProfileCollection source )
		{
			foreach( Profile item in source )
			{
				// Each profile is copied through Profile's copy constructor, which rebuilds its
				// cache.
				List.Add( new Profile(item) );
			}
		}
	
		public ProfileCollection()
		{
		}

		public ProfileCollection( int iCapacity ) : base( iCapacity )
		{
		}
	
		public void Add( Profile pr )
		{
			List.Add(pr);
		}

		public Profile this[ int index ]
		{
			get
			{
				return (Profile)List[index];
			}
		}

		public void Remove( Profile pr )
		{
			List.Remove(pr);
		}
		
		// 与えられたProfileCollectionと一致するか
		public bool Equal( ProfileCollection prs )
		{
			if( Count != prs.Count )
				return false;
			for( int i = 0; i < Count; i++ )
			{
				if( !this[i].Equal( prs[i] ) )
				{
					return false;
				}
			}
			return true;
		}

		public Profile GetProfile( System.DateTime dt )
		{
			// Otherwise versions are scanned from the oldest toward index 1, and the first whose
			// ValidDate is on or after the date wins. With versions [current, through 31 March,
			// through 31 January], 10 February skips January and returns index 1.
			if( dt.Ticks == 0 || Count == 1)
			{
				return this[0];
			}

			// 一番後ろのやつは死亡日
			for( int i = Count-1; i > 0; i-- )
			{
				Profile pr = this[i];
				if( dt.Date <= pr.ValidDate.Date )
				{
					return this[i];
				}
			}
			// ない場合は最初のものを返す．
			return this[0];

		}

		public Profile GetProfile(int y, int m, int index)
		{
			ProfileCollection prs = EnumProfiles(y,m);
			return prs[index];
		}

		public Profile GetProfile( Profile pr )
		{
			// Returns the next older version after pr, or null when pr is last or absent. Profile
			// does not override Equals, so pr must be the very same object.
			for( int i = 0; i < Count-1; i++ )
			{
				if( this[i].Equals(pr) )
				{
					return this[i+1];
				}
			}
			return null;
		}
		
		//指定した年月のDateRangeの配列を返す
		private DateRange[] EnumProfileDateRange(int y, int m)
		{
			DateTime dtStart = new DateTime(y,m,1);
			DateTime dtEnd = dtStart.AddMonths(1).AddDays(-1);

			ProfileCollection prs = EnumProfiles(y,m);
			DateRange[] dr = new DateRange[prs.Count];

			if( prs.Count == 1 )
			{
				dr[0] = new DateRange(dtStart,dtEnd);
			}
			else
			{

				// Each range runs from the day after the next older version's ValidDate to its
				// own. For March with [current, through 20 March], dr[0] is 21–31 March and dr[1]
				// is 1–20 March.
				dr[0] = new DateRange(prs[1].ValidDate.AddDays(1),dtEnd);
				for( int i = 1; i < prs.Count-1; i++ )
				{
					dr[i] = new DateRange(prs[i+1].ValidDate.AddDays(1),prs[i].ValidDate);
				}
				dr[dr.Length-1] = new DateRange(dtStart,prs[prs.Count-1].ValidDate);
			}
			return dr;
		}

		//指定した期間のInsuranceNumberの配列を返す．
		public string[] EnumProfileInsuranceNumber(int y, int m)
		{
			ProfileCollection prs = EnumProfiles(y,m);
			string[] strs = new string[prs.Count];
			for( int i = 0; i < prs.Count; i++ )
			{
				strs[i] = prs[i].GetProfileItemString("InsuranceNumber");
			}
			return strs;
		}
		//指定した年月のProfileCollectionを返す
		private ProfileCollection EnumProfiles(int y, int m)
		{
			ProfileCollection prs = new ProfileCollection();

			DateTime dtMonthStart = new DateTime(y,m,1);
			DateTime dtMonthEnd = dtMonthStart.AddMonths(1).AddDays(-1);

			if( this.Count > 1 )
			{
				// If the oldest version is valid through month end, it alone covers the month; if
				// index 1 expired before the month began, the current version alone does.
				if( dtMonthEnd.Date <= this[Count-1].ValidDate.Date )
				{
					prs.Add(this[Count-1]);
				}
				else if( dtMonthStart.Date > this[1].ValidDate.Date )
				{
					prs.Add( this[0] );
				}
				else
				{
					int j = 0;
					DateTime dtStart = new DateTime(y,m,1);
					for( int i = Count-1; i > 0; i-- )
					{
						Profile pr = this[i];
						DateTime dt = new DateTime(
							pr.ValidDate.Year, pr.ValidDate.Month, 1);
						// Versions whose valid date falls in this month are collected; j
						// ends at the newest one collected.
						if( dtStart == dt )
						{
							prs.Add(pr);
							j = i;
						}
					}
					// j is the newest version ending inside the month, and if the day after it is
					// still in the month, this[j-1] covers the rest. If no version ends in the
					// month, the one in force on the 1st is used.
					if( j > 0 )
					{
						DateTime dt = prs[prs.Count-1].ValidDate.AddDays(1);
						if( dt.Month == prs[prs.Count-1].ValidDate.Month )
						{
							prs.Add( this[j-1] );
						}
					}
					else
					{
						prs.Add( GetProfile(dtStart) );
					}
					// Restores the newest-first order that EnumProfileDateRange relies on.
					prs.Sort();
				}
			}
			else
			{
				prs.Add(this[0]);
			}
			return prs;
		}
	
		//指定した年月のDateRangeを返す
		public DateRange GetProfileDateRange(int y, int m, int index)
		{
			DateRange[] dr = EnumProfileDateRange(y,m);
			return dr[index];
		}


		public int GetProfileCount( int y, int m )
		{
			ProfileCollection prs = EnumProfiles(y,m);
			return prs.Count;
		}
		
		public ProfileItem GetProfileItem( string strName, DateTime dt )
		{
			Profile pr = GetProfile(dt);	//指定した時間のプロフィールの取得
			return pr.GetProfileItem(strName);
		}
		//指定したプロフィールアイテム名の指定した日付の時点での値を返す
		public string GetProfileItemString( string strName, DateTime dt )
		{
			object res = GetProfileItemValue(strName,dt);
			if( res != null )
				return res.ToString();
			return "";
		}
		public object GetProfileItemValue( string strName, DateTime dt )
		{
			Profile pr = GetProfile(dt);
			if( pr != null )
			{
				ProfileItem pi = pr.GetProfileItem(strName);
				if( pi != null )
				{
					return pi.Value;
				}
			}
			return null;
		}
		public bool IsInfant(System.DateTime dtCur)
		{
			Profile pr = GetProfile(dtCur);
			return pr.IsInfant(dtCur);
		}
		public int GetAge(System.DateTime dtCur)
		{
			Profile pr = GetProfile(dtCur);
			return pr.GetAge(dtCur);
		}
		//医療区分の取得
		public AdditionalType GetAdditionalType(System.DateTime dtCure)
		{
			Profile pr = GetProfile(dtCure);
			if( pr.IsInfant(dtCure) )
				return AdditionalType.Infant;
			return AdditionalType.None;
		}

		public string GetAgeString( System.DateTime dt )
		{
			Profile pr = GetProfile(dt);
			return pr.GetAgeString();
		}

		/// Profileを作成して追加．
		public void New()
		{
			Profile pr = new Profile();
			pr.Setup();
			List.Add(pr);
			SetupCache();
		}


		//高速検索のためのテーブル作成．Profileのみ
		public void SetupCache()
		{
			foreach( Profile pr in this )
			{
				pr.SetupCache();
			}
		}
		
		public void Sort()
		{
			InnerList.Sort(new ProfileComparer());
		}
		public void SortByCodeNumber()
		{
			InnerList.Sort(new ProfileCodeNumberComparer());
		}
		
		class ProfileComparer : IComparer
		{
			// ProfileをValidDateの最も遠い物から並べる．
			public int Compare(object x, object y)
			{
				DateTime dt1 = ((Profile)x).ValidDate.Date;
				DateTime dt2 = ((Profile)y).ValidDate.Date;
				if( dt1 == dt2 )
					return 0;

				// Equal dates, including two unset ones, return 0 first; otherwise an unset date
				// sorts as far future and so comes first, with later dates before earlier ones.
				if( dt1.Ticks == 0 )
					dt1 = new DateTime(2050,1,1);
			
				if( dt2.Ticks == 0 )
					dt2 = new DateTime(2050,1,1);
			
				if( dt1 < dt2 )
					return 1;
				return -1;
			}
		}
		class ProfileCodeNumberComparer : IComparer
		{
			public int Compare(object x, object y )
			{
				int c1 = -1, c2 = -1;
				string str1 = ((Profile)x).PatientCodeNumber;
				string str2 = ((Profile)y).PatientCodeNumber;
				try
				{
					// Codes compare numerically only if both parse as integers; otherwise both are
					// compared as strings, so "10" sorts before "9".
					c1 = int.Parse(str1);
					c2 = int.Parse(str2);
				}
				catch
				{
					return string.Compare(str1,str2);
				}
				return c1 - c2;
			}
		}
	
		
	}
}
