/*
 * Keeps one printer name per document type in the shared settings array, indexed by the enum
 * value. Reads fall back to the system default printer, and each write saves the settings at once.
 */
using System;
using System.Drawing.Printing;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 帳票の種類 (PrinterDocumentType) ごとに選んだプリンター。設定 (Setting.PrinterNames) に
	/// (int)PrinterDocumentType の順で持ち、Global.Save で保存する。
	/// </summary>
	public static class PreferPrinters
	{
		/// <summary>
		/// 選ばれたプリンター名。未設定なら既定のプリンター名
		/// (PrinterSettings.PrinterName に "" を入れると無効なプリンターになるため)。
		/// </summary>
		public static string GetPrinterName(PrinterDocumentType pdt)
		{
			string[] rgstr = Global.Setting.PrinterNames;
			int i = (int)pdt;
			// A null array, or an index past the end of a shorter saved array, counts as unset.
			string str = (rgstr != null && i < rgstr.Length) ? rgstr[i] : null;
			return string.IsNullOrEmpty(str) ? new PrinterSettings().PrinterName : str;
		}

		/// <summary>
		/// プリンターを覚えて設定を保存する。"" で既定のプリンターに戻す。
		/// </summary>
		public static void SetPrinterName(PrinterDocumentType pdt, string strPrinterName)
		{
			string[] rgstr = Global.Setting.PrinterNames;
			int i = (int)pdt;
			if (rgstr == null || rgstr.Length <= i)
			{
				// Grows the array to cover every enum value (or index i if larger) and fills gaps
				// with "", so unset slots read back as the default printer.
				string[] rgstrNew = new string[Math.Max(i + 1, Enum.GetValues(typeof(PrinterDocumentType)).Length)];
				if (rgstr != null)
					rgstr.CopyTo(rgstrNew, 0);
				for (int j = 0; j < rgstrNew.Length; j++)
				{
					if (rgstrNew[j] == null)
						rgstrNew[j] = "";
				}
				rgstr = rgstrNew;
			}
			// A null name is stored as "", which GetPrinterName reads as the default printer.
			rgstr[i] = strPrinterName ?? "";
			Global.Setting.PrinterNames = rgstr;
			Global.Save();
		}
	}
}
