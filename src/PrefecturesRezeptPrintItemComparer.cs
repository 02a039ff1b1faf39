using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// レセプトの印刷順: 印刷区分 (Global.GetDivision; 0 = 区分が確定しない claims, printed first),
	/// then insurer number, then patient code.
	/// </summary>
	public class PrefecturesRezeptPrintItemComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			RezeptPrintItem rpiX = (RezeptPrintItem)x;
			RezeptPrintItem rpiY = (RezeptPrintItem)y;

			int c = Global.GetDivision(rpiX).CompareTo(Global.GetDivision(rpiY));
			if (c == 0)
			{
				c = string.CompareOrdinal(rpiX.GetOutlineItem(RezeptOutlineType.InsuranceNumber), rpiY.GetOutlineItem(RezeptOutlineType.InsuranceNumber));
			}
			if (c == 0)
			{
				c = string.CompareOrdinal(rpiX.PatientCodeNumber, rpiY.PatientCodeNumber);
			}
			return c;
		}
	}
}
