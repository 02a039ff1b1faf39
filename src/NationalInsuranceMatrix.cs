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

		/// <summary>
		/// The label of each row, printed beside the group name (rows 5, 9 and 12 are subtotals).
		/// </summary>
		private static readonly string[] _RowIDs = new string[]
		{
			"本人", "家族", "未就学者", "高齢一般", "高齢7割", "小計",
			"本人", "家族", "未就学者", "小計",
			"一般", "7割", "小計",
		};

		private string _strTarget = "";
		private SummaryRowCollection _rows = new SummaryRowCollection();

		/// <param name="strTarget">insurer number the matrix sums up, or the caption of a sum</param>
		public NationalInsuranceMatrix(string strTarget)
		{
			this._strTarget = strTarget;
			for (int i = 0; i < RowCount; i++)
			{
				this._rows.Add(new SummaryRow(_RowIDs[i]));
			}
		}

		/// <summary>
		/// Counts a claim in its row: 後期高齢者 by benefit rate (90 一般, otherwise 7割), 国保 and
		/// 退職者 by the 本人家族 column of the claim.
		/// </summary>
		public void AddItem(RezeptPrintItem rpi)
		{
			string strFamily = rpi.GetOutlineItem(RezeptOutlineType.FamilyType);
			int iRow;
			switch (rpi.GetOutlineItem(RezeptOutlineType.InsuranceType))
			{
				case "3後期":
					iRow = rpi.BenefitRate == 90 ? 10 : 11;
					break;
				case "4退職":
					iRow = strFamily == "2本外" ? 6 : strFamily == "4六外" ? 8 : 7;
					break;
				default:
					switch (strFamily)
					{
						case "6家外": iRow = 1; break;
						case "4六外": iRow = 2; break;
						case "8高外一": iRow = 3; break;
						case "0高外7": iRow = 4; break;
						default: iRow = 0; break;
					}
					break;
			}
			this._rows[iRow].Add(rpi);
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
