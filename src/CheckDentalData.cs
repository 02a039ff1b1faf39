/*
 * Holds the results of checking patient data. KarteCheckItem is a single dated finding.
 * CheckDetail is a per-patient record with a code number, name and age and two separate lists of
 * profile and chart errors, which callers fill directly through the getter-only properties.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	public struct KarteCheckItem
	{
		public DateTime Date
		{
			get
			{
				return _dt;
			}
			set
			{
				_dt = value;
			}
		}
		public string Message
		{
			get
			{
				return _strMessage;
			}
			set
			{
				_strMessage = value;
			}
		}

		private DateTime _dt;
		private string _strMessage;

		/// <summary>
		/// A default KarteCheckItem has a null Message and the default DateTime.
		/// </summary>
		public KarteCheckItem( DateTime dt, string str )
		{
			_dt = dt;
			_strMessage = str;
		}
	}

	public class CheckDetail
	{
		public string CodeNumber
		{
			get { return _strCodeNumber; }
			set	{ _strCodeNumber = value; }
		}
		public string Name
		{
			get	{ return _strName; }
			set { _strName = value; }
		}
		public int Age
		{
			get { return _iAge; }
			set	{ _iAge = value; }
		}
		public ArrayList ProfileErrorList
		{	
			get { return _alProfile; }
		}
		public ArrayList KarteErrorList
		{
			get { return _alKarte; }
		}

		private string _strCodeNumber = "";
		private string _strName = "";
		private int _iAge = 0;
		private ArrayList _alProfile = new ArrayList();
		private ArrayList _alKarte = new ArrayList();

		public CheckDetail( string strCodeNumber, string strName, int iAge )
		{
			_strCodeNumber = strCodeNumber;
			_strName = strName;
			_iAge = iAge;
		}

		public bool IsEmpty
		{
			get
			{
				return ( (_alProfile.Count == 0) && (_alKarte.Count == 0) );
			}
		}

		public int Lines
		{
			get
			{
				// Entries plus one: 2 profile errors and 3 chart errors give 6, and an empty
				// detail still gives 1.
				return _alProfile.Count + _alKarte.Count + 1;
			}
		}
	}
}
