/*
 * Holds one named profile value of any type plus an extra Tag object; copies share Value and Tag
 * by reference rather than cloning them.
 */
using System;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// ProfileItem の概要の説明です。
	/// </summary>
	[Serializable]
	public class ProfileItem
	{
		private string _strName = "";
		public string Name
		{
			get { return _strName; }
			set { _strName = value; }
		}

		private object _obj;
		public object Value
		{
			get { return _obj; }
			set { _obj = value; }
		}
		private object _tag;
		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}


		public ProfileItem(){}
		public ProfileItem( string strName, object obj )
		{
			_strName = strName;
			_obj = obj;
		}
		public ProfileItem( ProfileItem source )
		{
			Copy(source);
		}

		public void Copy( ProfileItem source )
		{
			// A mutable Value object ends up shared by the source and the copy.
			_strName = source.Name;
			_obj = source.Value;
			_tag = source.Tag;
		}
		public override string ToString()
		{
			return _obj.ToString();
		}
	}
}
