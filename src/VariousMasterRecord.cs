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
		/// The item named by strPart (VariousMaster.SelectString). Which column a part name
		/// selects is not known yet.
		/// </summary>
		public string GetItem(string strPart)
		{
			throw new NotImplementedException();
		}
	}
}
