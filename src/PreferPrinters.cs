using System;
using System.Drawing.Printing;
using System.IO;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 帳票ごとに選んだプリンタ。端末ごとの設定なので、ユーザーフォルダではなく
	/// Local Application Data\Eagle\printers.txt に "種類=プリンタ名" の行で保存する。
	/// </summary>
	public static class PreferPrinters
	{
		private static string[] _strNames;

		private static string PathName
		{
			get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Eagle"), "printers.txt"); }
		}

		private static string[] Names
		{
			get
			{
				if (_strNames == null)
				{
					_strNames = new string[Enum.GetValues(typeof(PrinterDocumentType)).Length];
					if (File.Exists(PathName))
					{
						foreach (string line in File.ReadAllLines(PathName))
						{
							int ich = line.IndexOf('=');
							PrinterDocumentType pdt;
							if (ich > 0 && Enum.TryParse(line.Substring(0, ich), out pdt) && (int)pdt < _strNames.Length)
								_strNames[(int)pdt] = line.Substring(ich + 1);
						}
					}
				}
				return _strNames;
			}
		}

		/// <summary>
		/// 選ばれたプリンタ名。未設定なら既定のプリンタ名
		/// (PrinterSettings.PrinterName に "" を入れると無効なプリンタになるため)。
		/// </summary>
		public static string GetPrinterName(PrinterDocumentType pdt)
		{
			string str = Names[(int)pdt];
			return string.IsNullOrEmpty(str) ? new PrinterSettings().PrinterName : str;
		}

		/// <summary>
		/// プリンタを記憶する。"" で既定のプリンタに戻す。
		/// </summary>
		public static void SetPrinterName(PrinterDocumentType pdt, string strPrinterName)
		{
			string[] names = Names;
			names[(int)pdt] = strPrinterName ?? "";
			string[] lines = new string[names.Length];
			for (int i = 0; i < names.Length; i++)
				lines[i] = ((PrinterDocumentType)i).ToString() + "=" + names[i];
			Directory.CreateDirectory(Path.GetDirectoryName(PathName));
			File.WriteAllLines(PathName, lines);
		}
	}
}
