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

		/// <summary>
		/// One entry per fee-schedule generation in date order: the start date picks the
		/// folder master\&lt;Generation&gt;. Every two-slot cache is indexed by GetGenerationIndex.
		/// </summary>
		private static RevisionHistory[] _rhs = new RevisionHistory[]
		{
			new RevisionHistory("g1", new DateTime(2008, 4, 1)),
			new RevisionHistory("g2", new DateTime(2010, 4, 1)),
		};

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

		public static RevisionHistory[] RevisionHistory
		{
			get { return _rhs; }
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
			return dt.Date >= _rhs[_rhs.Length - 1].Date;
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
		/// </summary>
		public static void Load()
		{
			Setting setting = null;
			try
			{
				if (File.Exists(FileName.Setting))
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

		public static bool IsSpecialPublic(string strPublicNumber)
		{
			throw new NotImplementedException();
		}

		public static bool IsGovomentPublic(string strPublicNumber)
		{
			throw new NotImplementedException();
		}

		public static int GetDivision(RezeptPrintItem rpi)
		{
			throw new NotImplementedException();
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
