using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 明細書 (detailed receipt) の一行: 明細書の区分 (Group)、名称、点数と回数。
	/// GlobalMethod.CollectReceiptDetails が Hashtable に集める。
	/// </summary>
	public class ReceiptDetailItem
	{
		private string _strText = "";
		private int _iScore;
		private int _iMultiple;
		private string _strGroup = "";
		private int _iCodeNumber;

		public ReceiptDetailItem()
		{
		}

		public ReceiptDetailItem(TreatmentUnit tu, string strGroup)
		{
			this._strText = tu.Text;
			this._iScore = tu.Score;
			this._iMultiple = tu.Multiple;
			this._iCodeNumber = tu.CodeNumber;
			this._strGroup = strGroup;
		}

		public string Text { get { return this._strText; } set { this._strText = value; } }

		/// <summary>
		/// Points of one unit; the line total is Score * Multiple.
		/// </summary>
		public int Score { get { return this._iScore; } set { this._iScore = value; } }

		public int Multiple { get { return this._iMultiple; } set { this._iMultiple = value; } }

		/// <summary>
		/// 明細書の区分 ("麻酔", "投薬", ...)
		/// </summary>
		public string Group { get { return this._strGroup; } set { this._strGroup = value; } }

		/// <summary>
		/// Treatment code; the sort key within a group. 0 for the medicine and anaesthesia lines.
		/// </summary>
		public int CodeNumber { get { return this._iCodeNumber; } set { this._iCodeNumber = value; } }
	}
}
