using System;
using System.IO;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// The claim (レセプト) files built by レセプト発行, in the user data folder.
	/// </summary>
	public static class ArchiveFolder
	{
		/// <summary>
		/// One page file per patient. Ends with a separator: callers append the code number. The
		/// folder is deleted and made again for each batch.
		/// </summary>
		public static string RezeptFolder
		{
			get { return Path.Combine(DataFolder.UserFolder, "Rezept") + Path.DirectorySeparatorChar; }
		}

		/// <summary>
		/// The index of the last batch (RezeptPrintItemCollection), kept outside RezeptFolder.
		/// </summary>
		public static string RezeptResult
		{
			get { return Path.Combine(DataFolder.UserFolder, "rezeptresult.bin"); }
		}

		/// <summary>
		/// The last patient code a batch reached, to find the patient if it stops.
		/// </summary>
		public static string PatientCodeNumber
		{
			get { return Path.Combine(DataFolder.UserFolder, "patientcode.txt"); }
		}
	}
}
