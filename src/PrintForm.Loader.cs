using System;
using System.Collections;
using System.IO;
using System.Text;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 印刷用フォーム定義 (.ini) の読み込み。ParseForm(sequence) は一つのフォームを PrintFormCompanion
	/// (Layer = overlay frame, Data = data fields) として List に加え、SetCurrent で使うフォームを選ぶ。
	/// Its companion classes are in PrintForm.cs.
	/// <para>
	/// The file (UTF-8, or any encoding with a BOM) holds two sections per form, [LAYERn] for the
	/// frame and [DATAn] for the fields the program fills in. Lines starting with ';' are comments.
	/// A section holds header keys and numbered items:
	/// NAME=, PAPER= (a paper name such as A4, B5 or POSTCARD), LANDSCAPE=TRUE, COLOR= (text kept
	/// as ColorText), PEN=width in tenths, FONT=MINCHO|GOTHIC,size in tenths,bold,italic; any
	/// other key=value line is kept in Settings. An item is "index=TYPE,x,y,..." with coordinates
	/// in tenths of a millimetre, read by the PrintDataBase class the type names:
	/// LINE, RECT, CIRCLE, TEXT, SIMPLE, DIST, DIST2, VTEXT, VFONT, VDIST3, VDIST4, DATA.
	/// </para>
	/// </summary>
	public class PrintForm
	{
		private PrintFormCompanionCollection _pfcs = new PrintFormCompanionCollection();
		private string _strPathName = "";
		private Hashtable _htSections = new Hashtable();

		public PrintForm()
		{
		}

		/// <summary>
		/// The parsed forms, in ParseForm order.
		/// </summary>
		public PrintFormCompanionCollection List { get { return this._pfcs; } }

		/// <summary>
		/// Reads the form definition file (overlay .ini). A missing file throws, as any other
		/// failure to read it does.
		/// </summary>
		public void LoadForm(string strPathName)
		{
			this._strPathName = strPathName;
			this._htSections = new Hashtable();
			ArrayList alLines = null;
			foreach (string strRaw in File.ReadAllLines(strPathName, Encoding.UTF8))
			{
				string str = strRaw.Trim();
				if (str.Length == 0 || str[0] == ';')
				{
					continue;
				}
				if (str[0] == '[' && str[str.Length - 1] == ']')
				{
					alLines = new ArrayList();
					this._htSections[str.Substring(1, str.Length - 2).Trim().ToUpper()] = alLines;
				}
				else if (alLines != null)
				{
					alLines.Add(str);
				}
			}
		}

		/// <summary>
		/// Builds the form numbered iSequence in the loaded file and adds it to List. A form the
		/// file does not hold is added empty, so List keeps the order of the ParseForm calls.
		/// </summary>
		public void ParseForm(int iSequence)
		{
			PrintFormCompanion pfc = new PrintFormCompanion();
			pfc.Sequence = iSequence;
			pfc.Layer = ParseSection("LAYER" + iSequence.ToString());
			pfc.Data = ParseSection("DATA" + iSequence.ToString());
			this._pfcs.Add(pfc);
		}

		private PrintFormHeader ParseSection(string strSection)
		{
			PrintFormHeader pfh = new PrintFormHeader();
			pfh.FileName = this._strPathName;
			ArrayList alLines = (ArrayList)this._htSections[strSection];
			if (alLines == null)
			{
				return pfh;
			}
			foreach (string str in alLines)
			{
				int index = str.IndexOf('=');
				if (index <= 0)
				{
					continue;
				}
				string strKey = str.Substring(0, index).Trim().ToUpper();
				string strValue = str.Substring(index + 1).Trim();
				if (char.IsDigit(strKey[0]))
				{
					PrintDataBase pdb = CreateItem(Util.SplitString(strValue)[0].Trim().ToUpper());
					if (pdb != null)
					{
						pdb.SetData(strKey + "=" + strValue);
						pfh.List.Add(pdb);
					}
					continue;
				}
				switch (strKey)
				{
					case "NAME": pfh.SetName(strValue); break;
					case "PAPER": pfh.SetPaperSize(strValue); break;
					case "LANDSCAPE": pfh.SetLandscape(strValue.ToUpper() == "TRUE"); break;
					case "COLOR": pfh.SetColorText(strValue); break;
					case "PEN": pfh.SetPen(Util.SplitString(strValue)); break;
					case "FONT": pfh.SetFont(Util.SplitString(strValue)); break;
					default: pfh.Settings.Add(str); break;
				}
			}
			return pfh;
		}

		/// <summary>
		/// The item class for a type name, or null for a name it does not know (the line is then
		/// skipped). Items are read in normal (tenths) precision.
		/// </summary>
		private static PrintDataBase CreateItem(string strType)
		{
			switch (strType)
			{
				case "LINE": return new PrintShapeLine(false);
				case "RECT": return new PrintShapeRectangle(false);
				case "CIRCLE": return new PrintShapeCircle(false);
				case "TEXT": return new PrintShapeText(false);
				case "SIMPLE": return new PrintShapeSimpleText();
				case "DIST": return new PrintShapeDistributedText(false);
				case "DIST2": return new PrintShapeDistributedText2(false);
				case "VTEXT": return new PrintShapeVerticalText(false);
				case "VFONT": return new PrintShapeVerticalFontText(false);
				case "VDIST3": return new PrintShapeVariableDistributedVerticalText(false);
				case "VDIST4": return new PrintShapeFixedDistributedVerticalText(false);
				case "DATA": return new PrintShapeData(false);
			}
			return null;
		}

		public void SetCurrent(int iSequence)
		{
			foreach (PrintFormCompanion pfc in this._pfcs)
			{
				pfc.Current = pfc.Sequence == iSequence;
			}
		}

		/// <summary>
		/// The form chosen by SetCurrent, or null.
		/// </summary>
		public PrintFormCompanion GetCurrent()
		{
			foreach (PrintFormCompanion pfc in this._pfcs)
			{
				if (pfc.Current)
					return pfc;
			}
			return null;
		}

		/// <summary>
		/// Paper name of the form's layer, "" when the form sets none or was not parsed.
		/// </summary>
		public string GetPaperSize(int iSequence)
		{
			PrintFormCompanion pfc = GetCompanion(iSequence);
			return pfc == null ? "" : pfc.Layer.GetPaperSize();
		}

		public bool GetLandscape(int iSequence)
		{
			PrintFormCompanion pfc = GetCompanion(iSequence);
			return pfc != null && pfc.Layer.GetLandscape();
		}

		private PrintFormCompanion GetCompanion(int iSequence)
		{
			foreach (PrintFormCompanion pfc in this._pfcs)
			{
				if (pfc.Sequence == iSequence)
					return pfc;
			}
			return null;
		}
	}
}
