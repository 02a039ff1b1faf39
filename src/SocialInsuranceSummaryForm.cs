using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 社保の総括表の印刷データ (not a window): the social claims of the month and their
	/// SocialInsuranceMatrix. Stored with RezeptPrintItemCollection by BinaryFormatter.
	/// </summary>
	[Serializable]
	public class SocialInsuranceSummaryForm
	{
		private ArrayList _alItems = new ArrayList();
		private SocialInsuranceMatrix _sim = new SocialInsuranceMatrix();

		/// <summary>
		/// The RezeptPrintItems added, in print order after Sort.
		/// </summary>
		public ArrayList Items { get { return this._alItems; } }

		public SocialInsuranceMatrix Matrix { get { return this._sim; } }

		public void Add(RezeptPrintItem rpi)
		{
			this._alItems.Add(rpi);
			this._sim.AddItem(rpi);
		}

		public void Sort()
		{
			this._alItems.Sort(new PrefecturesRezeptPrintItemComparer());
		}
	}
}
