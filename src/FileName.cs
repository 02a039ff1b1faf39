using System;
using System.IO;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// Single files: the user's own in the user data folder, the dictionaries in master.
	/// </summary>
	public static class FileName
	{
		/// <summary>Global.Setting</summary>
		public static string Setting
		{
			get { return Path.Combine(DataFolder.UserFolder, "setting.xml"); }
		}

		/// <summary>Global.OfficeInfoSetting. The first-run wizard starts while it is missing.</summary>
		public static string OfficeInfo
		{
			get { return Path.Combine(DataFolder.UserFolder, "officeinfo.xml"); }
		}

		/// <summary>処置の別名</summary>
		public static string Alias
		{
			get { return Path.Combine(UserDefinedFolder.FolderName, "alias.xml"); }
		}

		/// <summary>記憶した処置</summary>
		public static string ActivityOption
		{
			get { return Path.Combine(UserDefinedFolder.FolderName, "activityoption.xml"); }
		}

		/// <summary>郵便番号辞書 (日本郵便の全国一括 CSV, Shift_JIS)</summary>
		public static string ZipDictionary
		{
			get { return Path.Combine(MasterFolder.MasterPath, "zip.csv"); }
		}

		/// <summary>診療報酬改定の世代と開始日 (Global.RevisionHistory; XML, マスターと一緒に配布)</summary>
		public static string RevisionHistory
		{
			get { return Path.Combine(MasterFolder.MasterPath, "revision.xml"); }
		}

		/// <summary>保険者番号と記号の辞書 (CSV, Shift_JIS, 見出し行つき)</summary>
		public static string SymbolDictionary
		{
			get { return Path.Combine(MasterFolder.MasterPath, "symbol.csv"); }
		}
	}
}
