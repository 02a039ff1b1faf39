using System;
using System.Data;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 患者一覧のデータセット。KarteDataTable は患者一人を一行とする索引 (PatientSubItem)。
	/// </summary>
	public class PatientDataSet : DataSet
	{
		public PatientDataSet()
		{
			this.DataSetName = "PatientDataSet";
			this.Tables.Add(new KarteDataTable());
		}

		/// <summary>
		/// Columns and TableName are set here, because the compact*.txt snapshots are written
		/// with WriteXml without a schema and read back into a new table.
		/// </summary>
		public class KarteDataTable : DataTable
		{
			public KarteDataTable()
			{
				this.TableName = "Karte";
				foreach (string str in new string[] { "CodeNumber", "Name", "Phonetic", "Gender", "InsuranceNumber", "InsuranceType", "FamilyType", "Dentist" })
				{
					this.Columns.Add(str, typeof(string));
				}
				foreach (string str in new string[] { "Birthday", "FirstDate", "StartDate", "LastDate" })
				{
					this.Columns.Add(str, typeof(DateTime));
				}
			}
		}
	}
}
