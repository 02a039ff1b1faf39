using System;
using System.IO;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// The user data folder: patients, user masters, licences and claim files. PointerFolder may
	/// move it, for example to a shared folder; otherwise it is My Documents\Eagle.Files.
	/// </summary>
	public static class DataFolder
	{
		public static string UserFolder
		{
			get
			{
				string str = PointerFolder.GetFolder();
				if (str.Length > 0)
				{
					return str;
				}
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Eagle.Files");
			}
		}

		/// <summary>One &lt;code&gt;.xml per patient, plus index.xml and the compact*.txt caches.</summary>
		public static string PatientFolder
		{
			get { return Path.Combine(UserFolder, "Patient"); }
		}

		/// <summary>Rewritten on every patient save: caches older than it are stale.</summary>
		public static string MarkFile
		{
			get { return Path.Combine(PatientFolder, "mark"); }
		}

		/// <summary>The α statistics tools (jikkou.vbs and the Excel books) beside the program.</summary>
		public static string AlphaFolder
		{
			get { return Path.Combine(Application.StartupPath, "alpha"); }
		}

		public static void CreateFolder()
		{
			Directory.CreateDirectory(UserFolder);
			Directory.CreateDirectory(PatientFolder);
			Directory.CreateDirectory(UserDefinedFolder.FolderName);
		}
	}
}
