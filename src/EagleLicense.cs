/*
 * Loads encrypted XML license files from the user's license folder and answers date-based
 * questions about them. LicenseUtil decrypts each file with the current key first; it falls back
 * to the older key only for keys that end on or before a fixed cutoff. SaveLicenseKey writes with
 * the current key only. EagleLicense keeps keys with the right Magic and sorts them by start date.
 * It widens each key to whole calendar months and returns the first key covering a date, using a
 * default LicenseKey to mean none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace GarreRen.AllaRa
{
	[Serializable()]
	public struct LicenseKey
	{
		public UInt32 Magic;
		private DateTime _dtStart;
		private DateTime _dtEnd;
		private String _strID;
		[NonSerialized]
		public String FileName;

		public DateTime StartDate { get { return _dtStart; } set { _dtStart = value; } }
		public DateTime EndDate { get { return _dtEnd; } set { _dtEnd = value; } }
		public String ID { get { return _strID; } set { _strID = value; } }

		/// <summary>
		/// A default LicenseKey has Magic zero, so it reads as empty; the lookups below return one
		/// when nothing matches.
		/// </summary>
		public Boolean IsEmpty { get { return Magic != EagleLicense.MagicNumber; } }

		public int SupportCount { get { return _iSupportCount; } set { _iSupportCount = value; } }

		public override String ToString()
		{
			return _strID;
		}

		public LicenseKey(DateTime dtStart, DateTime dtEnd, String strID)
		{
			Magic = EagleLicense.MagicNumber;
			_dtStart = dtStart;
			_dtEnd = dtEnd;
			_strID = strID;
			_iSupportCount = 0;
			FileName = null;
		}

		private int _iSupportCount;
	}


	public static class EagleLicense
	{
		public static readonly UInt32 MagicNumber = 2773426588;

		public static String LicenseFolder { get { return DataFolder.UserFolder + "\\license"; } }

		public static List<LicenseKey> GetAllLicenseKey()
		{
			// Creating the folder first keeps GetFiles from throwing when the folder does not
			// exist yet.
			Directory.CreateDirectory(LicenseFolder);
			String[] files = Directory.GetFiles(LicenseFolder);
			List<LicenseKey> list = new List<LicenseKey>();
			foreach (String strFile in files)
			{
				LicenseKey lk = LicenseUtil.LoadLicenseKey(strFile);
				// Files that fail to decrypt or parse come back empty and are dropped here.
				if (!lk.IsEmpty)
					list.Add(lk);
			}
			// Ascending start order makes the lookups below return the earliest-starting key that
			// matches.
			list.Sort(new LicenseKeyCompare());
			return list;
		}

		public static DateTime GetValidDate()
		{
			List<LicenseKey> list = GetAllLicenseKey();
			if (list.Count > 0)
			{
				// Ascending by EndDate, so the last item holds the latest end; with no keys the
				// default DateTime is returned.
				list.Sort(new RevLicenseKeyCompare());
				return list[list.Count - 1].EndDate;
			}
			return new DateTime();
		}

		public static LicenseKey GetLicenseKey(DateTime dt)
		{
			List<LicenseKey> listLicenseKey = GetAllLicenseKey();
			foreach (LicenseKey lk in listLicenseKey)
				if (GetSafeDateRange(lk).InRange(dt))
					return lk;
			return new LicenseKey();
		}

		private static LicenseKey GetSafeLicenseKey(DateTime dt)
		{
			List<LicenseKey> listLicenseKey = GetAllLicenseKey();
			foreach (LicenseKey lk in listLicenseKey)
				if (GetSafeDateRange(lk).LessThanEq(dt))
					return lk;
			return new LicenseKey();
		}

		public static string GetSafeID(DateTime dt)
		{
			LicenseKey lk = GetSafeLicenseKey(dt);
			if (!lk.IsEmpty)
				return lk.ID.PadLeft(7);
			return "";
		}

		public static String GetID(DateTime dt)
		{
			LicenseKey lk = GetLicenseKey(dt);
			if (!lk.IsEmpty)
				return lk.ID.PadLeft(7);
			return "";
		}

		public static Boolean ValidLicenseKey(DateTime dt)
		{
			LicenseKey lk = EagleLicense.GetLicenseKey(dt);
			if (!lk.IsEmpty)
				return true;
			return false;
		}

        public static Int32 SupportCount(DateTime dt)
        {
			// With no matching key this is the default struct's count, zero.
			return EagleLicense.GetLicenseKey(dt).SupportCount;
        }


        public static Boolean HasValidLicenseKey(DateTime dt)
		{
			return ValidLicenseKey(dt);
		}

// 2010-11-04 有效期從月初開始
		private static DateRange GetSafeDateRange(LicenseKey lk)
		{
			// Widens the key to whole months. A key from the 15th of one month to the 10th of a
			// later month covers that first month's 1st through the last month's final day.
			// AddMonths(1).AddDays(-1) yields 30, 31, 28 or 29 as the month needs.
			var from = lk.StartDate;
			return new DateRange(
				new DateTime(from.Year, lk.StartDate.Month, 1),
				new DateTime(lk.EndDate.Year, lk.EndDate.Month, 1).AddMonths(1).AddDays(-1));
		}

		// internal class
		private class LicenseKeyCompare : IComparer<LicenseKey>
		{
			public int Compare(LicenseKey x, LicenseKey y)
			{
				return DateTime.Compare(x.StartDate, y.StartDate);
			}
		}

		private class RevLicenseKeyCompare : IComparer<LicenseKey>
		{
			public int Compare(LicenseKey x, LicenseKey y)
			{
				return DateTime.Compare(x.EndDate, y.EndDate);
			}
		}

	}

	public static class LicenseUtil
	{
		/// <summary>
		/// Current-key files win. If that decrypt gives an empty key, the old key is tried, and
		/// FileName is set even on an empty result.
		/// </summary>
		public static LicenseKey LoadLicenseKey(String strPath)
		{
			LicenseKey lk = LoadLicenseKey(strPath, _strNewKey);
			if (lk.IsEmpty)
			{
				lk = LoadLicenseKey(strPath, _strKey);
				// Old-key keys ending after the cutoff are discarded. A failed old-key load has
				// the minimum EndDate, so it stays empty.
				if (lk.EndDate.Date > _dtDiv)
				{
					lk = new LicenseKey();
				}
			}
			lk.FileName = strPath;
			return lk;
		}

		internal static LicenseKey LoadLicenseKey(String strPath, String strKey)
		{
			// Any exception, or empty decrypted text, leaves this default (empty) key as the
			// result.
			LicenseKey lk = new LicenseKey();
			try
			{
				String strText = EncryptUtil.DecryptString(File.ReadAllText(strPath), strKey);
				if ("" != strText)
				{
					byte[] data = Encoding.UTF8.GetBytes(strText);
					using (MemoryStream stream = new MemoryStream())
					{
						stream.Write(data, 0, data.Length);
						// The stream is rewound so Deserialize reads from the start of the written
						// bytes.
						stream.Seek(0, SeekOrigin.Begin);
						XmlSerializer xml = new XmlSerializer(typeof(LicenseKey));
						lk = (LicenseKey)xml.Deserialize(stream);
					}
				}
			}
			catch
			{
			}
			return lk;
		}

		public static Boolean SaveLicenseKey(String strPath, LicenseKey lk)
		{
			try
			{
				using (MemoryStream stream = new MemoryStream())
				{
					XmlSerializer xml = new XmlSerializer(typeof(LicenseKey));
					xml.Serialize(stream, lk);
					// Serialize leaves the position at the end; rewinding lets Read copy the whole
					// XML.
					stream.Seek(0, SeekOrigin.Begin);
					byte[] data = new byte[stream.Length];
					stream.Read(data, 0, data.Length);
					String strText = EncryptUtil.EncryptString(Encoding.UTF8.GetString(data), _strNewKey);
					File.WriteAllText(strPath, strText);
				}
				return true;
			}
			catch
			{

			}
			// Reached only when serializing, encrypting or writing threw.
			return false;
		}

		private static readonly String _strKey = "OLD_LICENSE_KEY_PLACEHOLDER";
		private static readonly String _strNewKey = "LICENSE_KEY_PLACEHOLDER";
		/// <summary>
		/// Cutoff after which keys decrypted with the old key are refused.
		/// </summary>
		private static readonly DateTime _dtDiv =new DateTime(2010, 11, 30);
	}
}
