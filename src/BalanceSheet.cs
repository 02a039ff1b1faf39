/*
 * Holds payment lines and the patient items of a balance sheet. PaymentDetail is one grouped
 * amount with a remark. PaymentDetailCollection, a typed ArrayList of these, totals the amounts,
 * counts the non-zero lines and drops the zero lines while keeping the order. BalanceSheetItem
 * adds to RezeptPrintItem the profile for the target date, a first-time flag, a last date and
 * account info. BalanceSheetItemCollection orders such items by the base order, by normalized
 * phonetic outline or by last date.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace GarreRen.AllaRa
{
	[Serializable()]
	public class PaymentDetail
	{
		public string Group = "";
		public int Amount = 0;
		public string Remark = "";

		public PaymentDetail()
		{
		}

		public PaymentDetail( string strGroup, int iAmount, string strRemark )
		{
			Group = strGroup;
			Amount = iAmount;
			Remark = strRemark;
		}

		public PaymentDetail( PaymentDetail source )
		{
			Group = source.Group;
			Amount = source.Amount;
			Remark = source.Remark;
		}

		public bool IsEmpty()
		{
			// Only zero counts as empty; a negative amount is a real line, so GetCount and Compact
			// keep it.
			return (Amount == 0);
		}
	}

	[Serializable()]
	public class PaymentDetailCollection : ArrayList
	{
		public new PaymentDetail this[int index]
		{
			get
			{
				return (PaymentDetail)base[index];
			}
		}
		public new void Add( PaymentDetail pd )
		{
			base.Add(pd);
		}
		public void Remove( PaymentDetail pd )
		{
			base.Remove(pd);
		}

		public PaymentDetailCollection() : base()
		{
		}
		public PaymentDetailCollection( PaymentDetailCollection source )
		{
			// AddRange puts the same PaymentDetail objects into the new collection, so an edit to
			// an element shows in both; the PaymentDetail copy constructor gives separate objects.
			this.AddRange( source );
		}
		public int GetTotal()
		{
			int iTotal = 0;
			foreach( PaymentDetail pd in this )
			{
				iTotal += pd.Amount;
			}
			return iTotal;
		}
		public int GetCount()
		{
			// Counts the lines with non-zero amounts: amounts 0, 500 and -200 give 2, while
			// GetTotal gives 300.
			int iMonth = 0;
			foreach( PaymentDetail pd in this )
			{
				if (pd.IsEmpty() == false)
					iMonth += 1;
			}
			return iMonth;
		}
		/// <summary>
		/// 前を詰める （右寄せをキャンセル）
		/// </summary>
		public void Compact()
		{
			// The kept lines are gathered first and the list is refilled afterwards, because
			// removing items while the foreach runs would throw. Amounts 0, 0, 500, 300 become
			// 500, 300.
			PaymentDetailCollection result = new PaymentDetailCollection();

			foreach( PaymentDetail pd in this )
			{
				if (pd.IsEmpty() == false)
				{
					result.Add( pd );
				}
			}
			this.Clear();
			this.AddRange( result );
		}
	}

	public class BalanceSheetItem : RezeptPrintItem
	{
		/// <summary>
		/// [NonSerialized] keeps the profile out of binary serialization; in this code it is set
		/// only by the constructor.
		/// </summary>
		[NonSerialized()]private Profile _pr;

		public Profile Profile
		{
			get { return _pr; }
		}
		public bool IsFirstTime
		{
			get
			{
				return _bFirstTime;
			}
			set
			{
				_bFirstTime = value;
			}
		}

		public DateTime LastDate
		{
			get
			{
				return _dbLastDate;
			}
			set
			{
				_dbLastDate = value;
			}
		}
		
		public AccountInfo Account
		{
			get { return _ac; }
			set	{ _ac = value; }
		}

		private DateTime _dbLastDate = new DateTime();
		private bool _bFirstTime = false;
		private AccountInfo _ac = null;
		
		public BalanceSheetItem( RezeptPrintData rpd, DateTime dtTarget ) : base( rpd, dtTarget )
		{
			// The profile is looked up once, for dtTarget, and is not refreshed afterwards.
			_pr = rpd.Karte.Profiles.GetProfile( dtTarget );
		}
	}

	/// <summary>
	/// 指定された月内のレセプト・カルテからレセプト印刷用の情報を抜き出した
	/// 患者のコレクション。
	/// </summary>
	public class BalanceSheetItemCollection : RezeptPrintItemCollection
	{
		public enum SortType
		{
			None = 0,
			Rezept = 1,
			/// <summary>
			/// Name and LastDate get the values 2 and 3 implicitly.
			/// </summary>
			Name,
			LastDate
		}

		public AccountInfo Account
		{
			get { return _ai; }
			set { _ai = value; }
		}

		/// <summary>
		/// Left empty, so a plain Sort() leaves the order unchanged; Sort(SortType) chooses the
		/// order, and its Rezept case reaches the base ordering through base.Sort().
		/// </summary>
		public override void Sort()
		{
		}
		public void Sort( SortType st )
		{
			switch( st )
			{
				case SortType.Rezept:
					base.Sort();
					break;
				case SortType.Name:
					// InnerList is the underlying ArrayList; its Sort is not stable, so items that
					// compare equal may change places.
					InnerList.Sort( new NameComparer() );
					break;
				case SortType.LastDate:
					InnerList.Sort( new LastDateComparer() );
					break;
				default:
					break;
			}
		}
		public BalanceSheetItemCollection( DateTime dt ) : base( dt )
		{
		}

		private AccountInfo _ai;

		private class NameComparer : IComparer
		{
			#region IComparer メンバ

			public int Compare(object x, object y)
			{
				BalanceSheetItem n1 = (BalanceSheetItem)x;
				BalanceSheetItem n2 = (BalanceSheetItem)y;
				// Both phonetic outline strings are normalized first and then compared with
				// String.CompareTo, which uses the current culture.
				string str1 = Util.NormalizeString( n1.GetOutlineItem( RezeptOutlineType.Phonetic ) );
				string str2 = Util.NormalizeString( n2.GetOutlineItem( RezeptOutlineType.Phonetic) );
				return str1.CompareTo( str2 );
			}

			#endregion
		}
		private class LastDateComparer : IComparer
		{
			#region IComparer メンバ

			public int Compare(object x, object y)
			{
				BalanceSheetItem n1 = (BalanceSheetItem)x;
				BalanceSheetItem n2 = (BalanceSheetItem)y;
				// Orders by ascending LastDate; an item whose LastDate was never set keeps the
				// default DateTime and sorts first.
				return (n1.LastDate.CompareTo( n2.LastDate ));
			}

			#endregion
		}
	}
}
