using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 診療報酬改定の世代: 開始日と、そのマスターのフォルダー名 ("g1", "g2" → master\g1\activity.xml)。
	/// </summary>
	public class RevisionHistory
	{
		private string _strGeneration = "";
		private DateTime _dt;

		public RevisionHistory(string strGeneration, DateTime dt)
		{
			this._strGeneration = strGeneration;
			this._dt = dt;
		}

		public string Generation { get { return this._strGeneration; } }

		/// <summary>
		/// The first day the generation applies.
		/// </summary>
		public DateTime Date { get { return this._dt; } }
	}
}
