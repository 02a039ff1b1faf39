using System;
using System.IO;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// The pointer file: one line naming the user data folder when it is not the default. It
	/// lives per machine in Local Application Data, outside the folder it points to.
	/// </summary>
	public static class PointerFolder
	{
		private static string PointerPathName
		{
			get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Eagle"), "pointer.txt"); }
		}

		/// <summary>
		/// The folder set, or "" when none is.
		/// </summary>
		public static string GetFolder()
		{
			if (File.Exists(PointerPathName))
			{
				return File.ReadAllText(PointerPathName).Trim();
			}
			return "";
		}

		public static void SetFolder(string strFolder)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(PointerPathName));
			File.WriteAllText(PointerPathName, strFolder);
		}

		public static void Delete()
		{
			if (File.Exists(PointerPathName))
			{
				File.Delete(PointerPathName);
			}
		}
	}
}
