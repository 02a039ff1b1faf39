using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 各種マスターの一件: グループ名 ("Dentist", "Address", "Office", ...) と列ごとの文字列。
	/// VariousMaster が XmlSerializer で保存する。
	/// </summary>
	public class VariousMasterRecord
	{
		private string _strGroup = "";
		private ArrayList _alItems = new ArrayList();

		public VariousMasterRecord()
		{
		}

		/// <summary>
		/// A record of the group with iItems empty strings, one per column.
		/// </summary>
		public VariousMasterRecord(string strGroup, int iItems)
		{
			this._strGroup = strGroup;
			for (int i = 0; i < iItems; i++)
			{
				this._alItems.Add("");
			}
		}

		public string Group { get { return this._strGroup; } set { this._strGroup = value; } }

		/// <summary>
		/// Column values (strings), in the column order of the group's list.
		/// </summary>
		public ArrayList Items { get { return this._alItems; } set { this._alItems = value; } }

		/// <summary>
		/// Column names of the groups with more than one column, as GlobalVariousMasterForm heads
		/// them. Every other group has its one column only.
		/// </summary>
		private static readonly Hashtable _htParts = CreateParts();

		private static Hashtable CreateParts()
		{
			Hashtable ht = new Hashtable();
			ht["Office"] = new string[] { "名称", "住所", "電話" };
			ht["Address"] = new string[] { "〒", "住所" };
			ht["PaymentRemark"] = new string[] { "摘要", "出金区分" };
			return ht;
		}

		/// <summary>
		/// The item named by strPart (VariousMaster.SelectString): a column name of the group,
		/// e.g. "電話" of an "Office" record. A one-column group answers any part with its column.
		/// An unknown part or a missing column gives "".
		/// </summary>
		public string GetItem(string strPart)
		{
			int iIndex = 0;
			string[] parts = _htParts[this._strGroup] as string[];
			if (parts != null)
			{
				iIndex = Array.IndexOf(parts, strPart);
			}
			if (iIndex < 0 || iIndex >= this._alItems.Count || this._alItems[iIndex] == null)
			{
				return "";
			}
			return this._alItems[iIndex].ToString();
		}
	}
}
