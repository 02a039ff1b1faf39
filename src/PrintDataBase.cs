/*
 * Turns delimited drawing records into printable shape objects (lines, rectangles, circles and
 * several kinds of text), and provides two typed lists to hold them. Each shape's SetData calls an
 * inherited ParseRectangle or ParsePoint helper, passing the detail flag chosen at construction.
 * It then reads fixed positions of the returned string array. Any position beyond the array's end
 * is skipped, so that value keeps its default. Callers construct a shape, call SetData once with
 * the record, and then read the parsed values through the getters.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace GarreRen.AllaRa
{
	#region 図面印刷用クラス：PrintShapeLine（直線）

	/// <summary>
	/// 図面印刷用クラス：PrintShapeLine（直線）
	/// </summary>
	public class PrintShapeLine : PrintDataBase
	{
		//アプリケーションの印刷詳細画面から呼び出す場合はTrue
		private bool _bDetail;
		/// <summary>
		/// Exposes the flag that SetData passes to ParseRectangle, so the same record can be read
		/// with detail-screen or normal scaling.
		/// </summary>
		public bool Detail { get { return _bDetail; } }

		/// <summary>
		/// Left at the enum default, DashStyle.Solid, unless index 6 of the record is exactly
		/// "DOT".
		/// </summary>
		private DashStyle _ds;
		public DashStyle DashStyle { get { return _ds; } }

		private int _iPenWidth;
		public int PenWidth { get { return _iPenWidth; } set { _iPenWidth = value; } }

		/// <summary>
		/// Stays 0 unless a DOT record or a value at index 8 supplies it.
		/// </summary>
		private float _fGap;
		public float DotGap { get { return _fGap; } }

		private float _fLine;
		public float DotLine { get { return _fLine; } }

		public PrintShapeLine(bool bDetail)
		{
			_bDetail = bDetail;
		}

		public override void SetData(string str)
		{
			#region parse
			// Index 5 is the pen width; int.Parse throws FormatException on a non-numeric value,
			// so a malformed width aborts the whole SetData call.
			string[] strArray = ParseRectangle(str, _bDetail);
			if (strArray.Length > 5 && strArray[5] != "")
			{
				_iPenWidth = int.Parse(strArray[5]);
			}
			// "DOT" switches to a custom dash pattern with 3-unit dashes and 3-unit gaps as
			// defaults; the comparison is exact and case-sensitive.
			if (strArray.Length > 6 && strArray[6] == "DOT")
			{
				_ds = DashStyle.Custom;
				_fLine = 3f;
				_fGap = 3f;
			}
			// Indices 7 and 8 override the dash and gap lengths even when index 6 is not "DOT", in
			// which case they are stored but DashStyle stays Solid; Convert.ToSingle parses with
			// the current culture.
			if (strArray.Length > 7 && strArray[7] != "")
			{
				_fLine = Convert.ToSingle(strArray[7]);
			}
			if (strArray.Length > 8 && strArray[8] != "")
			{
				_fGap = Convert.ToSingle(strArray[8]);
			}
			#endregion parse
		}
	}

	#endregion

	#region 図面印刷用クラス：PrintShapeRectangle（長方形）

	/// <summary>
	/// 図面印刷用クラス：PrintShapeRectangle（長方形）
	/// </summary>
	public class PrintShapeRectangle : PrintDataBase
	{
		//アプリケーションの印刷詳細画面から呼び出す場合はTrue
		private bool _bDetail;
		public bool Detail { get { return _bDetail; } }

		//長方形の枠線の太さ
		private int _iPenWidth;
		public int PenWidth { get { return _iPenWidth; } set { _iPenWidth = value; } }

		//長方形の色
		private Color _cr = Color.Empty;
		public Color FillColor { get { return _cr; } set { _cr = value; } }

		public PrintShapeRectangle(bool bDetail)
		{
			_bDetail = bDetail;
		}

		public override void SetData(string str)
		{
			string[] strArray = ParseRectangle(str, _bDetail);
			if (strArray.Length > 5 && strArray[5] != "")
			{
				_iPenWidth = int.Parse(strArray[5]);
			}
			// Needs all of indices 7 to 9, so the length test is > 9; index 6 is not read here.
			if (strArray.Length > 9)
			{
				int iRed = int.Parse(strArray[7]);
				int iGreen = int.Parse(strArray[8]);
				int iBlue = int.Parse(strArray[9]);
				// Color.FromArgb with three arguments gives an opaque colour (alpha 255) and
				// throws ArgumentException for any component outside 0..255; for example
				// "255","128","0" gives opaque orange.
				_cr = Color.FromArgb(iRed, iGreen, iBlue);
			}
		}
	}

	#endregion

	#region 図面印刷用クラス：PrintShapeCircle（円）

	/// <summary>
	/// 図面印刷用クラス：PrintShapeCircle（円）
	/// </summary>
	public class PrintShapeCircle : PrintShapeRectangle
	{
		//アプリケーションの印刷詳細画面から呼び出す場合はTrue
		public PrintShapeCircle(bool bDetail):base(bDetail)
		{
		}
	}

	#endregion

	#region 図面印刷用クラス：PrintShapeDistributedText（文字列を均等配置）

	/// <summary>
	/// 図面印刷用クラス：PrintShapeDistributedText（文字列を均等配置）
	/// </summary>
	public class PrintShapeDistributedText : PrintShapeTextBase
	{
		#region field

		protected int _iFontSize;
		public int FontSize { get { return _iFontSize; } }

		/// <summary>
		/// Stays an empty string when the font code is missing or is neither GOTHIC nor MINCHO.
		/// </summary>
		protected String _strFontName = "";
		public String FontName { get { return _strFontName; } }

		protected bool _bBold;
		public bool Bold { get { return _bBold; } }

		protected bool _bItalic;
		public bool Italic { get { return _bItalic; } }

		protected bool _bHorizontalScaleDirection;
		public bool HorizontalScaleDirection { get { return _bHorizontalScaleDirection; } }

		protected int _iScale;
		public int Scale { get { return _iScale; } }

		//アプリケーションの印刷詳細画面から呼び出す場合はTrue
		protected bool _bDetail;
		public bool Detail { get { return _bDetail; } }

		#endregion field

		public PrintShapeDistributedText(bool bDetail)
		{
			_bDetail = bDetail;
		}

		public override void SetData(string str)
		{
			// Text-specific values start at index 5, after the entries that ParseRectangle
			// handles.
			string[] strArray = ParseRectangle(str, _bDetail);

			if (strArray.Length > 5)
			{
				_strText = strArray[5];
			}
			//垂直方向
			if (strArray.Length > 6)
			{
				// Only TOP and BOTTOM change the vertical alignment; any other value keeps
				// whatever _vsa already holds.
				if (strArray[6] == "TOP") { _vsa = StringAlignment.Near; }
				else if (strArray[6] == "BOTTOM"){ _vsa = StringAlignment.Far; }
			}
			if (strArray.Length > 7 && strArray[7] != "")
			{
				// The record carries a font code, not a font name; the code is mapped here to a
				// Japanese proportional font name.
				if (strArray[7] == "GOTHIC"){ _strFontName = @"ＭＳ Ｐゴシック";}
				else if (strArray[7] == "MINCHO"){_strFontName = @"ＭＳ Ｐ明朝";}
			}
			if (strArray.Length > 8 && strArray[8] != "")
			{
				_iFontSize = int.Parse(strArray[8]);
			}
			if (strArray.Length > 9)
			{
				// Only the exact uppercase string "TRUE" turns bold on; "true", "1" or an empty
				// entry all give false.
				_bBold = (strArray[9] == "TRUE") ? true : false;
			}
			if (strArray.Length > 10)
			{
				_bItalic = (strArray[10] == "TRUE") ? true : false;
			}
			// Scale and direction are read as a pair, gated on index 12 being non-empty. Index 11
			// is then read without its own check, and anything but "WIDTH" makes the direction
			// false.
			if (strArray.Length > 12 && strArray[12] != "")
			{
				_iScale = int.Parse(strArray[12]);
				_bHorizontalScaleDirection = (strArray[11] == "WIDTH") ? true : false;
			}
		}
	}

	#endregion

	#region 図面印刷用クラス：PrintShapeVerticalText（文字列を均等配置、改行なし）

	/// <summary>
	/// 図面印刷用クラス：PrintShapeVerticalText（文字列を均等配置、改行なし）
	/// </summary>
	public class PrintShapeVerticalText : PrintShapeDistributedText
	{
		public PrintShapeVerticalText(bool bDetail):base(bDetail)
		{
		}
	}
	#endregion

	#region 図面印刷用クラス：PrintShapeVerticalFontText

	/// <summary>
	/// 図面印刷用クラス：PrintShapeVerticalFontText
	/// </summary>
	public class PrintShapeVerticalFontText : PrintShapeVerticalText
	{
		public PrintShapeVerticalFontText(bool bDetail):base(bDetail)
		{
		}

		public override void SetData(string str)
		{
			// Uses ParsePoint, so the text fields start at index 3 instead of 5; _bDetail is still
			// passed through.
			string[] strArray = ParsePoint(str, _bDetail);

			if (strArray.Length > 3)
			{
				_strText = strArray[3];
			}
			if (strArray.Length > 4 && strArray[4] != "")
			{
				if (strArray[4] == "GOTHIC"){ _strFontName = @"ＭＳ Ｐゴシック";}
				else if (strArray[4] == "MINCHO"){_strFontName = @"ＭＳ Ｐ明朝";}
			}
			if (strArray.Length > 5 && strArray[5] != "")
			{
				_iFontSize = int.Parse(strArray[5]);
			}
			if (strArray.Length > 6)
			{
				_bBold = (strArray[6] == "TRUE") ? true : false;
			}
			if (strArray.Length > 7)
			{
				_bItalic = (strArray[7] == "TRUE") ? true : false;
			}
			//ﾌｫﾝﾄの方向は　固定 縦のため なし
			if (strArray.Length > 9 && strArray[9] != "")
			{
				_iScale = int.Parse(strArray[9]);
				_bHorizontalScaleDirection = (strArray[8] == "WIDTH") ? true : false;
			}


			// Indices 10 to 13 and 16 are not read. The end point needs indices 14 and 15, both
			// parsed as integers.
			if (strArray.Length > 15)
			{
				if (_bDetail)
				{
					// The divisor depends on the detail flag: "1250" becomes 12.5 when _bDetail is
					// true and 125 otherwise.
					End.X = int.Parse(strArray[14]) / 100f;
					End.Y = int.Parse(strArray[15]) / 100f;
				}
				else
				{
					End.X = int.Parse(strArray[14]) / 10f;
					End.Y = int.Parse(strArray[15]) / 10f;
				}
			}
			//読み込み側で[End]がない場合　把握できない
			if (strArray.Length > 17)
			{
				// Index 17 sets the horizontal alignment field: BOTTOM maps to Far and TOP maps to
				// Near, and any other value leaves it unchanged.
				if (strArray[17] == "BOTTOM") { _hsa = StringAlignment.Far; }
				else if (strArray[17] == "TOP") { _hsa = StringAlignment.Near; }
			}
		}
	}
	#endregion

	#region 図面印刷用クラス：PrintShapeSimpleText（文字列）

	/// <summary>
	/// 図面印刷用クラス：PrintShapeSimpleText（文字列）
	/// </summary>
	public class PrintShapeSimpleText : PrintDataBase
	{
		#region field

		protected string _strText = "";
		public string Text
		{
			get { return _strText; }
			set { _strText = value; }
		}

		protected int _iFontSize;
		public int FontSize { get { return _iFontSize; } }

		protected string _strFontName = "";
		public string FontName { get { return _strFontName; } }

		protected bool _bBold;
		public bool Bold { get { return _bBold; } }

		protected bool _bItalic;
		public bool Italic { get { return _bItalic; } }
		#endregion field

		public PrintShapeSimpleText()
		{
		}

		public override void SetData(string str)
		{
			// Always parses with the detail flag false, so this class has no detail mode and takes
			// no constructor argument.
			string[] strArray = ParsePoint(str,false);//印刷詳細かの判定を渡さない

			if (strArray.Length > 3)
			{
				_strText = strArray[3];
			}
			// Unlike the other classes there is no empty-string test, but an empty code matches
			// neither name, so the font name stays "".
			if (strArray.Length > 4)
			{
				if (strArray[4] == "GOTHIC"){ _strFontName = @"ＭＳ Ｐゴシック";}
				else if (strArray[4] == "MINCHO"){_strFontName = @"ＭＳ Ｐ明朝";}
			}
			if (strArray.Length > 5 && strArray[5] != "")
			{
				_iFontSize = int.Parse(strArray[5]);
			}
			if (strArray.Length > 6)
			{
				_bBold = (strArray[6] == "TRUE") ? true : false;
			}
			if (strArray.Length > 7)
			{
				_bItalic = (strArray[7] == "TRUE") ? true : false;
			}
		}
	}

	#endregion

	#region 図面印刷用クラス：PrintShapeText（文字列）

	/// <summary>
	/// 図面印刷用クラス：PrintShapeText（文字列）
	/// </summary>
	public class PrintShapeText : PrintShapeTextBase
	{
		private int _iFontSize;
		public int FontSize { set { _iFontSize = value; } get { return _iFontSize; } }

		private bool _bHorizontalScaleDirection;
		public bool HorizontalScaleDirection { get { return _bHorizontalScaleDirection; } }

		private int _iScale;
		public int Scale { get { return _iScale; } }

		protected bool _bBold;
		public bool Bold { set { _bBold = value; } get { return _bBold; } }

		protected bool _bItalic;
		public bool Italic { get { return _bItalic; } }

		protected string _strFontName = "";
		public String FontName { get { return _strFontName; } set { _strFontName = value; } }

		//アプリケーションの印刷詳細画面から呼び出す場合はTrue
		private bool _bDetail;
		public bool Detail { get { return _bDetail; } }

		public PrintShapeText(bool bDetail)
		{
			_bDetail = bDetail;
		}

		public override void SetData(string str)
		{
			// Layout from index 5: text, horizontal alignment, vertical alignment, font code,
			// size, bold, italic, then the scale direction and value at indices 12 and 13.
			string[] strArray = ParseRectangle(str, _bDetail);

			if (strArray.Length > 5)
			{
				_strText = strArray[5];
			}
			if (strArray.Length > 6)
			{
				// Recognises RIGHT, LEFT and CENTER; any other value leaves _hsa as it was.
				if (strArray[6] == "RIGHT"){_hsa = StringAlignment.Far;}
				else if (strArray[6] == "LEFT"){	_hsa = StringAlignment.Near;}
				else if (strArray[6] == "CENTER"){_hsa = StringAlignment.Center;}
			}
			if (strArray.Length > 7)
			{

				if (strArray[7] == "TOP") { _vsa = StringAlignment.Near; }
				else if (strArray[7] == "BOTTOM") { _vsa = StringAlignment.Far; }
			}
			if (strArray.Length > 8 && strArray[8] != "")
			{

				if(strArray[8] == "GOTHIC"){_strFontName = @"ＭＳ Ｐゴシック";}
				else if(strArray[8] == "MINCHO"){_strFontName = @"ＭＳ Ｐ明朝";}
			}
			if (strArray.Length > 9 && strArray[9] != "")
			{
				_iFontSize = int.Parse(strArray[9]);
			}
			if (strArray.Length > 10)
			{
				_bBold = (strArray[10] == "TRUE") ? true : false;
			}

			if (strArray.Length > 11)
			{
				_bItalic = (strArray[11] == "TRUE") ? true : false;
			}
			// As in the distributed-text class, index 13 gates the scale and index 12 is read only
			// when 13 is non-empty.
			if (strArray.Length > 13 && strArray[13] != "")
			{
				_iScale = int.Parse(strArray[13]);
				_bHorizontalScaleDirection = (strArray[12] == "WIDTH") ? true : false;
			}
		}
	}
	#endregion

	#region 図面印刷用クラス：PrintShapeDistributedText2（文字列を左から均等配置）

	/// <summary>
	/// 図面印刷用クラス：PrintShapeDistributedText2（文字列を左から均等配置）
	/// </summary>
	public class PrintShapeDistributedText2 : PrintShapeDistributedText
	{
		//アプリケーションの印刷詳細画面から呼び出す場合はTrue
		public PrintShapeDistributedText2(bool bDetail):base(bDetail)
		{
		}
	}

	#endregion

	#region 図面印刷用クラス：PrintShapeVariableDistributedVerticalText（縦書3：横幅固定・文字間可変）

	/// <summary>
	/// 図面印刷用クラス：PrintShapeVariableDistributedVerticalText（縦書3：横幅固定・文字間可変）
	/// </summary>
	public class PrintShapeVariableDistributedVerticalText : PrintShapeTextBase
	{
		#region field

		protected int _iFontSize;
		public int FontSize { get { return _iFontSize; } }

		protected String _strFontName = "";
		public String FontName { get { return _strFontName; } }

		/// <summary>
		/// The gap between characters, in the same units as the coordinates: the raw value is
		/// divided by 100 in detail mode and by 10 otherwise.
		/// </summary>
		protected float _fGap;
		public float Gap { get { return _fGap; } }

		private bool _bDetail;
		public bool Detail { get { return _bDetail; } }

		#endregion field
		//アプリケーションの印刷詳細画面から呼び出す場合はTrue
		public PrintShapeVariableDistributedVerticalText(bool bDetail)
		{
			_bDetail = bDetail;
		}

		public override void SetData(string str)
		{
			string[] strArray = ParseRectangle(str, _bDetail);

			if (strArray.Length > 5)
			{
				_strText = strArray[5];
			}
			if (strArray.Length > 6 && strArray[6] != "")
			{
				// For example "35" gives 0.35 in detail mode and 3.5 otherwise; float.Parse uses
				// the current culture and throws on non-numeric text.
				_fGap = float.Parse(strArray[6])/(_bDetail?100f:10f);
			}
			if (strArray.Length > 7 && strArray[7] != "")
			{
				// Sets the inherited Alignment property only for RIGHT or LEFT; other values,
				// including CENTER, are ignored.
				if (strArray[7] == "RIGHT") { Alignment = StringAlignment.Far; }
				if (strArray[7] == "LEFT") { Alignment = StringAlignment.Near; }
			}
			if (strArray.Length > 8 && strArray[8] != "")
			{
				if (strArray[8] == "GOTHIC"){ _strFontName = @"ＭＳ Ｐゴシック";}
				else if (strArray[8] == "MINCHO"){_strFontName = @"ＭＳ Ｐ明朝";}
			}
			if (strArray.Length > 9 && strArray[9] != "")
			{
				_iFontSize = int.Parse(strArray[9]);
			}
		}
	}
	#endregion

	#region 図面印刷用クラス：PrintShapeFixedDistributedVerticalText（縦書4：横移動可・縦書3：横幅固定・文字間可変）

	/// <summary>
	/// 図面印刷用クラス：PrintShapeFixedDistributedVerticalText（縦書4：横移動可・縦書3：横幅固定・文字間可変）
	/// </summary>
	public class PrintShapeFixedDistributedVerticalText : PrintShapeTextBase
	{
		#region field

		protected int _iFontSize;
		public int FontSize { get { return _iFontSize; } }

		protected String _strFontName = "";
		public String FontName { get { return _strFontName; } }

		protected bool _bBold;
		public bool Bold { get { return _bBold; } }

		protected bool _bItalic;
		public bool Italic { get { return _bItalic; } }

		protected bool _bHorizontalScaleDirection;
		public bool HorizontalScaleDirection { get { return _bHorizontalScaleDirection; } }

		protected int _iScale;
		public int Scale { get { return _iScale; } }

		protected bool _bDetail;
		public bool Detail { get { return _bDetail; } }

		/// <summary>
		/// True means the gap came from the fixed entry at index 7, or was never given; false means
		/// the variable entry at index 6 supplied it.
		/// </summary>
		private bool _bInnerGap = true;
		public bool InnnerGap { get { return _bInnerGap; } }

		protected float _fGap;
		public float Gap { get { return _fGap; } }
		#endregion field
		//アプリケーションの印刷詳細画面から呼び出す場合はTrue
		public PrintShapeFixedDistributedVerticalText(bool bDetail)
		{
			_bDetail = bDetail;
		}

		public override void SetData(string str)
		{
			string[] strArray = ParseRectangle(str,_bDetail);

			if (strArray.Length > 5)
			{
				_strText = strArray[5];
			}
			//行の間隔　可変
			if (strArray.Length > 6 && strArray[6] != "")
			{
				// Index 6 gives a variable gap and clears the fixed-gap flag; it uses the same
				// divisor as the coordinates.
				_fGap = float.Parse(strArray[6])/(_bDetail?100f:10f);
				_bInnerGap = false;
			}
			//行の間隔　固定
			if (strArray.Length > 7 && strArray[7] != "")
			{
				// Index 7 is read after index 6, so when both are present the fixed gap wins and
				// the flag ends up true.
				_fGap = float.Parse(strArray[7])/(_bDetail?100f:10f);
				_bInnerGap = true;
			}
			// Indices 8 and 9 are skipped; the font, size, bold and italic fields start at index
			// 10.
			if (strArray.Length > 10 && strArray[10] != "")
			{
				if (strArray[10] == "GOTHIC"){ _strFontName = @"ＭＳ Ｐゴシック";}
				else if (strArray[10] == "MINCHO"){_strFontName = @"ＭＳ Ｐ明朝";}
			}
			if (strArray.Length > 11 && strArray[11] != "")
			{
				_iFontSize = int.Parse(strArray[11]);
			}
			if (strArray.Length > 12)
			{
				_bBold = (strArray[12] == "TRUE") ? true : false;
			}
			if (strArray.Length > 13)
			{
				_bItalic = (strArray[13] == "TRUE") ? true : false;
			}
		}
	}

	#endregion

	#region 印刷図面用コレクション

	/// <summary>
	/// 印刷図面用データクラスを管理するコレクションクラス
	/// </summary>
	public class PrintDataBaseCollection : CollectionBase
	{
		/// <summary>
		/// メソッド:Item
		/// </summary>
		/*インデクサプロパティ*/
		public PrintDataBase this[int index]
		{
			// The stored object is cast back to PrintDataBase; an index outside 0..Count-1 throws
			// ArgumentOutOfRangeException.
			get { return (PrintDataBase)List[index]; }
		}


		/// <summary>
		/// メソッド:Add
		/// </summary>
		/*メソッド*/
		public void Add(PrintDataBase pdb)
		{
			// Goes through CollectionBase.List, so its validation runs; a null argument is
			// rejected with ArgumentNullException.
			List.Add(pdb);
		}
		/// <summary>
		/// メソッド:Remove
		/// </summary>
		/*メソッド*/
		public void Remove(PrintDataBase pdb)
		{
			// Removes the first entry equal to pdb; CollectionBase throws ArgumentException when
			// no such entry exists.
			List.Remove(pdb);
		}
	}
	/// <summary>
	/// 印刷図面用data-classを管理するcollection-class
	/// </summary>
	public class PrintFormCompanionCollection : CollectionBase
	{
		/// <summary>
		/// メソッド:Item
		/// </summary>
		/*インデクサプロパティ*/
		public PrintFormCompanion this[int index]
		{
			// Same wrapper as PrintDataBaseCollection, typed for PrintFormCompanion; the cast
			// assumes only Add put items in the list.
			get { return (PrintFormCompanion)List[index]; }
		}


		/// <summary>
		/// メソッド:Add
		/// </summary>
		/*メソッド*/
		public void Add(PrintFormCompanion pfc)
		{
			// Goes through the validating List wrapper, so a null argument is rejected.
			List.Add(pfc);
		}
		/// <summary>
		/// メソッド:Remove
		/// </summary>
		/*メソッド*/
		public void Remove(PrintFormCompanion pfc)
		{
			// Removes the first matching entry and throws ArgumentException if the item is not in
			// the list.
			List.Remove(pfc);
		}
	}
	#endregion
}
