using System;
using System.IO;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// Print layouts that do not change with the fee schedule, in master\print.
	/// </summary>
	public static class PrintDataFolder
	{
		private static string FolderName
		{
			get { return Path.Combine(MasterFolder.MasterPath, "print"); }
		}

		/// <summary>
		/// Prefix of the karte layout data: callers add the karte ID and ".dat".
		/// </summary>
		public static string KartePrintngData
		{
			get { return Path.Combine(FolderName, "karte"); }
		}

		/// <summary>
		/// Prefix of the karte overlay forms: callers add the karte ID and ".ini".
		/// </summary>
		public static string KarteOverlay
		{
			get { return Path.Combine(FolderName, "karte"); }
		}

		public static string ReceiptOverlay
		{
			get { return Path.Combine(FolderName, "receipt.ini"); }
		}

		public static string MedicineInformation
		{
			get { return Path.Combine(FolderName, "medicineinfo.ini"); }
		}
	}
}
