/*
 * Builds the schema only: one table with two string columns. No rows are added here.
 */
using System;
using System.Data;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 郵便番号辞書のデータセット: テーブル "ZipAddress" (ZipCode, Address)
	/// </summary>
	public class DictionaryDataSet : DataSet
	{
		public DictionaryDataSet()
		{
			this.DataSetName = "DictionaryDataSet";
			DataTable dt = new DataTable("ZipAddress");
			dt.Columns.Add("ZipCode", typeof(string));
			dt.Columns.Add("Address", typeof(string));
			this.Tables.Add(dt);
		}
	}
}
