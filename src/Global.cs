using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Resources;
using System.Drawing.Text;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// One fixed-length layout record of 16 bytes: five Int16 values, a size byte, a property byte
	/// and 4 skipped bytes.
	/// </summary>
	public struct GlobalPrintngData
	{
		private Boolean _bEnable;
		private int _ix;
		private int _iy;
		private int _iWidth;
		private int _iHeight;
		private int _iGap;
		private int _iSize;
		private string _strFontName;
		private bool _bBold;
		private bool _bItalic;
		public Boolean Enable { get { return this._bEnable; } }
		public int X { get { return this._ix; } }
		public int Y { get { return this._iy; } }
		public int Width { get { return this._iWidth; } }
		public int Height { get { return this._iHeight; } }
		public int Gap { get { return this._iGap; } }
		public int Size { get { return this._iSize; } }
		public string FontName { get { return this._strFontName; } }
		public bool Bold { get { return this._bBold; } }
		public bool Italic { get { return this._bItalic; } }
		
		public GlobalPrintngData(BinaryReader br)
		{
			try
			{
				// The high bit of the first word is the enable flag, and the low 15 bits are X.
				short s = br.ReadInt16();
				this._bEnable = (s < 0);
				this._ix = s & (0x7fff);
				this._iy = br.ReadInt16();
				this._iWidth = br.ReadInt16();
				this._iHeight = br.ReadInt16();
				this._iGap = br.ReadInt16();
				this._iSize = br.ReadByte();
				byte prop = br.ReadByte();
				// Bit 0x80 selects the fixed font. Otherwise the name is left empty. Bits 0x02 and
				// 0x04 are bold and italic.
				if ((prop & 0x80)==0x80)
				{
					this._strFontName = "ＭＳ Ｐゴシック";
				}
				else
				{
					this._strFontName = "";
				}
				this._bBold = ((prop &0x02)==0x02);
				this._bItalic = ((prop & 0x04) == 0x04);
				// Skips the reserved bytes so the reader stays aligned on the next record.
				br.ReadBytes(4);

			}
			catch
			{
				this._bEnable = false;
				this._ix = 0;
				this._iy = 0;
				this._iWidth = 0;
				this._iHeight = 0;
				this._iGap = 0;
				this._iSize = 0;
				this._strFontName = "";
				this._bBold = false;
				this._bItalic = false;
			}
		}

		public override string ToString()
		{
			string strOutput = "Enable = " + this._bEnable.ToString().PadRight(5, ' ');
			strOutput += " X = " + this._ix.ToString().PadLeft(6, ' ');
			strOutput += " Y = " + this._iy.ToString().PadLeft(6, ' ');
			strOutput += " Width = " + this._iWidth.ToString().PadLeft(6, ' ');
			strOutput += " Height = " + this._iHeight.ToString().PadLeft(6, ' ');
			strOutput += " Gap = " + this._iGap.ToString().PadLeft(6, ' ');
			strOutput += " Size = " + this._iSize.ToString().PadLeft(6, ' ');
			// Pads with full-width spaces so Japanese font names line up.
			strOutput += " Name = " + this._strFontName.PadRight(10, '　');
			strOutput += " Bold = " + this._bBold.ToString().PadRight(5, ' ');
			strOutput += " Italic = " + this._bItalic.ToString().PadRight(5, ' ');
			return strOutput;
		}
	}

	public struct PrintOffsetItem
	{
		public string Text;
		public int Offset;

		public PrintOffsetItem(string strText, int iOffset)
		{ 
			this.Text = strText;
			this.Offset = iOffset;
		}
	}

	/// <summary>
	/// The application's shared state: options, clinic identity, the working date and the
	/// fee-schedule generations.
	/// </summary>
	public static class Global
	{
		/// <summary>Key of the .ebk export of patient files.</summary>
		private const string EbkKey = "AllaRa.ebk";

		private static Setting _setting = null;
		private static OfficeInfoSetting _ois = null;
		private static DateTime _dtToday = new DateTime();
		private static bool? _bHasMeirio = null;

		private static RevisionHistory[] _rhs = null;

		public static string ProductName
		{
			get { return "イーグル"; }
		}

		/// <summary>
		/// Null until Load runs, as in the designer (StandardForm tests it).
		/// </summary>
		public static Setting Setting
		{
			get { return _setting; }
			set { _setting = value; }
		}

		/// <summary>
		/// Read from FileName.OfficeInfo on first use; a missing or unreadable file gives an
		/// empty one.
		/// </summary>
		public static OfficeInfoSetting OfficeInfoSetting
		{
			get
			{
				if (_ois == null)
				{
					try
					{
						if (File.Exists(FileName.OfficeInfo))
						{
							using (Stream s = File.OpenRead(FileName.OfficeInfo))
							{
								_ois = (OfficeInfoSetting)new XmlSerializer(typeof(OfficeInfoSetting)).Deserialize(s);
							}
						}
					}
					catch (Exception)
					{
					}
					if (_ois == null)
					{
						_ois = new OfficeInfoSetting();
					}
				}
				return _ois;
			}
			set { _ois = value; }
		}

		/// <summary>
		/// One entry per fee-schedule generation in date order, read from FileName.RevisionHistory
		/// (shipped with the masters) on first use: the start date picks the folder
		/// master\&lt;Generation&gt;. Every two-slot cache is indexed by GetGenerationIndex.
		/// </summary>
		public static RevisionHistory[] RevisionHistory
		{
			get
			{
				if (_rhs == null)
				{
					_rhs = LoadRevisionHistory(FileName.RevisionHistory);
				}
				return _rhs;
			}
		}

		/// <summary>
		/// The caches indexed by GetGenerationIndex have two slots, so the file must list exactly
		/// two generations, the older first. Without it no master can be chosen, so a missing or
		/// bad file throws.
		/// </summary>
		private static RevisionHistory[] LoadRevisionHistory(string strPathName)
		{
			RevisionHistory[] rhs;
			try
			{
				using (Stream s = File.OpenRead(strPathName))
				{
					rhs = (RevisionHistory[])new XmlSerializer(typeof(RevisionHistory[])).Deserialize(s);
				}
			}
			catch (Exception ex)
			{
				throw new InvalidDataException("診療報酬改定の世代を読み込めませんでした。" + strPathName, ex);
			}
			if (rhs == null || rhs.Length != 2 || rhs[0] == null || rhs[1] == null || rhs[0].Date >= rhs[1].Date)
			{
				throw new InvalidDataException("診療報酬改定の世代は開始日の順に二つ必要です。" + strPathName);
			}
			return rhs;
		}

		/// <summary>
		/// Today's date. The development menu (SetTimeForm) sets a fixed date; zero ticks means
		/// none.
		/// </summary>
		public static DateTime Today
		{
			get { return (_dtToday.Ticks > 0) ? _dtToday : DateTime.Today; }
			set { _dtToday = value.Date; }
		}

		/// <summary>
		/// The current time, on the fixed date when one is set.
		/// </summary>
		public static DateTime Now
		{
			get { return (_dtToday.Ticks > 0) ? _dtToday + DateTime.Now.TimeOfDay : DateTime.Now; }
		}

		/// <summary>
		/// dt falls on or after the start of the last fee-schedule generation.
		/// </summary>
		public static bool IsAfterChange(DateTime dt)
		{
			RevisionHistory[] rhs = RevisionHistory;
			return dt.Date >= rhs[rhs.Length - 1].Date;
		}

		public static int GetGenerationIndex(DateTime dt)
		{
			return IsAfterChange(dt) ? 1 : 0;
		}

		/// <summary>
		/// Prefecture number 1..47 from the clinic address, 0 when none matches.
		/// </summary>
		public static int PrefecturesID
		{
			get
			{
				OfficeInfo oi = OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Default);
				if (oi == null || oi.Address == null)
				{
					return 0;
				}
				return ConvenienceDictionary.GetPrefectureID(oi.Address);
			}
		}

		public static bool HasMeirio
		{
			get
			{
				if (_bHasMeirio == null)
				{
					_bHasMeirio = false;
					using (InstalledFontCollection ifc = new InstalledFontCollection())
					{
						foreach (FontFamily ff in ifc.Families)
						{
							if (ff.Name == "メイリオ" || ff.Name == "Meiryo")
							{
								_bHasMeirio = true;
								break;
							}
						}
					}
				}
				return _bHasMeirio.Value;
			}
		}

		public static Font GetUIFont(float size)
		{
			return new Font(HasMeirio ? "メイリオ" : "MS UI Gothic", size);
		}

		/// <summary>
		/// The α build: the statistics tools are installed in DataFolder.AlphaFolder.
		/// </summary>
		public static bool IsAlpha
		{
			get { return Directory.Exists(DataFolder.AlphaFolder); }
		}

		public static bool IsNetworkDeployed
		{
			get { return System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed; }
		}

		/// <summary>
		/// Lets the screen under a closed dialog repaint before long work starts.
		/// </summary>
		public static void FireEvent()
		{
			Application.DoEvents();
		}

		/// <summary>
		/// Reads Setting from FileName.Setting; a missing or unreadable file gives the defaults.
		/// A missing file is written with them, so the user folder holds its settings from the
		/// first start on. An unreadable one is left as it is: Save replaces it.
		/// </summary>
		public static void Load()
		{
			Setting setting = null;
			bool bExists = File.Exists(FileName.Setting);
			try
			{
				if (bExists)
				{
					using (Stream s = File.OpenRead(FileName.Setting))
					{
						setting = (Setting)GetSettingSerializer().Deserialize(s);
					}
				}
			}
			catch (Exception)
			{
			}
			_setting = (setting != null) ? setting : new Setting();
			if (!bExists)
			{
				Save();
			}
		}

		public static void Save()
		{
			if (_setting == null)
			{
				return;
			}
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(FileName.Setting));
				using (Stream s = File.Create(FileName.Setting))
				{
					GetSettingSerializer().Serialize(s, _setting);
				}
			}
			catch (Exception ex)
			{
				Util.ShowErrorMessage("設定を保存できませんでした。" + ex.Message);
			}
		}

		private static XmlSerializer GetSettingSerializer()
		{
			return new XmlSerializer(typeof(Setting), new Type[] { typeof(MedicineRecord), typeof(OffsetItem) });
		}

		/// <summary>
		/// An empty stored password accepts any input.
		/// </summary>
		public static bool PermitPassword(string strPassword)
		{
			string str = _setting.Password;
			return string.IsNullOrEmpty(str) || str == strPassword;
		}

		/// <summary>
		/// 国の公費負担医療の法別番号 (公費負担者番号の上2桁): 結核, 生活保護, 戦傷病者, 自立支援医療,
		/// 原爆, 精神保健, 麻薬, 養育医療, 中国残留邦人, 老人保健, 感染症, 医療観察, 肝炎治療,
		/// 特定疾患, 小児慢性特定疾患, 児童福祉施設, 難病, 石綿, 障害児施設。ほかの法別番号は地方公共団体の単独事業。
		/// </summary>
		private static readonly string[] _GovernmentPublicLaws = new string[] {
			"10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20", "21", "22", "23", "24", "25",
			"27", "28", "29", "30", "38", "51", "52", "53", "54", "66", "79" };

		/// <summary>
		/// The law number (法別番号) of an 8-digit insurer or public number, "" for any other text.
		/// </summary>
		private static string GetLawNumber(string strNumber)
		{
			return IsDigits(strNumber, 8) ? strNumber.Substring(0, 2) : "";
		}

		private static bool IsDigits(string str, int iLength)
		{
			if (str == null || str.Length != iLength)
			{
				return false;
			}
			foreach (char c in str)
			{
				if (c < '0' || c > '9')
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A public number of a local single program (地方単独の公費): 8 digits under a law number
		/// that no national program uses. It is not counted as a payer of the claim.
		/// </summary>
		public static bool IsSpecialPublic(string strPublicNumber)
		{
			string strLaw = GetLawNumber(strPublicNumber);
			return strLaw != "" && Array.IndexOf(_GovernmentPublicLaws, strLaw) < 0;
		}

		/// <summary>
		/// A public number of a national program (国の公費負担医療), by its law number.
		/// </summary>
		public static bool IsGovomentPublic(string strPublicNumber)
		{
			return Array.IndexOf(_GovernmentPublicLaws, GetLawNumber(strPublicNumber)) >= 0;
		}

		/// <summary>
		/// The print order of a claim by its insurance type (Outline 35) and insurer number: the
		/// social insurers in the order of the social summary rows (協会・政管, 船員, 日雇, 共済,
		/// 組合, 自衛官, 特例退職), then 国保, 退職者, 後期高齢者 and 公費単独. 0 when the number does
		/// not fit the type, so that the claim is printed first and listed for checking. The
		/// uninsured patients, listed only by the balance sheet, come last.
		/// </summary>
		public static int GetDivision(RezeptPrintItem rpi)
		{
			if (!rpi.IsInsurance)
			{
				return 13;
			}
			string strInsuranceNumber = rpi.GetOutlineItem(RezeptOutlineType.InsuranceNumber);
			string strLaw = GetLawNumber(strInsuranceNumber);
			switch (rpi.GetOutlineItem(RezeptOutlineType.InsuranceType))
			{
				case "1社":
					if (IsDigits(strInsuranceNumber, 4))
					{
						return 1;
					}
					switch (strLaw)
					{
						case "01": return 1;
						case "02": return 2;
						case "03": return 3;
						case "04": return 4;
						case "31": case "32": case "33": case "34": return 5;
						case "06": return 6;
						case "07": return 7;
						case "63": case "72": case "73": case "74": case "75": return 8;
					}
					break;
				case "1国":
					if (IsDigits(strInsuranceNumber, 6))
					{
						return 9;
					}
					break;
				case "4退職":
					if (strLaw == "67")
					{
						return 10;
					}
					break;
				case "3後期":
					if (strLaw == "39")
					{
						return 11;
					}
					break;
				case "2公費":
					if (strInsuranceNumber == "")
					{
						return 12;
					}
					break;
			}
			return 0;
		}

		public static string EncryptString(string str)
		{
			return EncryptUtil.EncryptString(str, EbkKey);
		}

		public static string DecryptString(string str)
		{
			return EncryptUtil.DecryptString(str, EbkKey);
		}
	}

}
