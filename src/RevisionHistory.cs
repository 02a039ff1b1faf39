using System;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 診療報酬改定の世代: 開始日と、そのマスターのフォルダー名 ("g1", "g2" → master\g1\activity.xml)。
	/// Global.RevisionHistory reads them from FileName.RevisionHistory with XmlSerializer.
	/// </summary>
	public class RevisionHistory
	{
		private string _strGeneration = "";
		private DateTime _dt;

		public RevisionHistory()
		{
		}

		public string Generation { get { return this._strGeneration; } set { this._strGeneration = value; } }

		/// <summary>
		/// The first day the generation applies, written as a plain date ("2010-04-01").
		/// </summary>
		[XmlElement(DataType = "date")]
		public DateTime Date { get { return this._dt; } set { this._dt = value; } }
	}
}
