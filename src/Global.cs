using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Resources;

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

}
