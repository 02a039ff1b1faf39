using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 国保の集計表に使う一保険者分のマトリックス (the national twin of SocialInsuranceMatrix).
	/// Rows 0-4 国保, 6-8 退職者, 10-11 後期高齢者; rows 5, 9 and 12 are the places of their
	/// subtotals, which the printout takes from Sum(from, to), so they hold no claims.
	/// </summary>
	[Serializable]
	public class NationalInsuranceMatrix
	{
		private const int RowCount = 13;

		private string _strTarget = "";
		private SummaryRowCollection _rows = new SummaryRowCollection();

		/// <param name="strTarget">insurer number (or prefecture number) the matrix sums up</param>
		public NationalInsuranceMatrix(string strTarget)
		{
			this._strTarget = strTarget;
			for (int i = 0; i < RowCount; i++)
			{
				this._rows.Add(new SummaryRow(""));
			}
		}

		public string Target { get { return this._strTarget; } }

		public SummaryRowCollection Rows { get { return this._rows; } }

		/// <summary>
		/// A new row (ID "") holding the sum of rows iFrom to iTo, both included.
		/// </summary>
		public SummaryRow Sum(int iFrom, int iTo)
		{
			SummaryRow sr = new SummaryRow("");
			for (int i = iFrom; i <= iTo; i++)
			{
				sr.Add(this._rows[i]);
			}
			return sr;
		}

		/// <summary>
		/// The grand total of every row.
		/// </summary>
		public SummaryRow Sum()
		{
			return Sum(0, this._rows.Count - 1);
		}
	}
}
