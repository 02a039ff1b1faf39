/*
 * Lays out and draws a print form with GDI+ from a list of positioned items, each with an Index, a
 * Start point and an End point read from text records. PrintFormHeader holds that list together
 * with a shared pen, font, brush and StringFormat. Its Render method dispatches on each item's
 * exact runtime type to draw lines, rectangles, ellipses and several text layouts. The RenderXxx
 * helpers look up an item by Index and draw text or shapes inside its box. PrintFormCompanion
 * pairs an overlay header with a data header and draws every overlay item. Sizes, pen widths and
 * coordinates are read in tenths, or hundredths for detail items.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// Owns the layout items and the drawing state they share. Render overwrites the Alignment,
	/// LineAlignment and sometimes FormatFlags of the shared StringFormat, so every text branch
	/// sets them again before drawing.
	/// </summary>
	public class PrintFormHeader
	{
		
		public string Name ="";
		public string ColorText="";
		Pen _pen;
		Font _font;
		private string _strPaperSize ="";
		Brush _brush;
		StringFormat _sf;
		PrintDataBaseCollection _list=new PrintDataBaseCollection();
		private ArrayList _alSetting = new ArrayList();
		private bool _bLandscape;

		public string FileName;


		#region コンストラクタ

		/// <summary>
		/// Defaults are a 9 pt font, a black 0.3-wide pen and a typographic format that neither
		/// wraps nor clips text to its box.
		/// </summary>
		public PrintFormHeader()
		{
			_font =new Font("ＭＳ Ｐ明朝",9);
			_brush  = new SolidBrush( Color.Black );
			_pen = new Pen(Color.Black,0.3f);
			_sf = new StringFormat(StringFormat.GenericTypographic);
			_sf.FormatFlags=StringFormatFlags.NoWrap|StringFormatFlags.NoClip;
		}

		#endregion

		#region メソッド

		/// <summary>
		/// Replaces both pen and brush but keeps the current pen width, so a width set earlier by
		/// SetPen survives a colour change.
		/// </summary>
		public void SetColor(Color color)
		{
			_pen = new Pen(color,_pen.Width);
			_brush  = new SolidBrush( color );
		}

		#endregion
	
		#region プロパティ

		public PrintDataBaseCollection List{get{return _list;}}
		public ArrayList Settings{get{return _alSetting;}}

		/// <summary>
		/// True when no layout items have been loaded.
		/// </summary>
		public bool IsEmpty{get{return _list.Count==0;}}

		#endregion
		
		#region ini データ設定

		/// <summary>
		/// The first field is the width in tenths, so "15" gives a 1.5-wide pen, and the current
		/// colour is kept. An empty array leaves the pen unchanged and returns false.
		/// </summary>
		public bool SetPen(string[] strs)
		{
			if(strs.Length > 0)
			{
				float f =float.Parse(strs[0]) /10;
				_pen = new Pen(_pen==null?Color.Black:_pen.Color,f);
				return true;
			}
			return false;
		}

		public string GetPaperSize()
		{
			return _strPaperSize;
		}

		public bool GetLandscape()
		{
			return _bLandscape;
		}
		public bool SetPaperSize(string str)
		{
			_strPaperSize = str;
			return true;
		}

		public bool SetName(string str)
		{
			this.Name = str;
			return true;
		}

		public bool SetColorText(string str)
		{
			this.ColorText = str;
			return true;
		}

		public bool SetLandscape(bool b)
		{
			_bLandscape = b;
			return true;
		}

		/// <summary>
		/// Fields are typeface, size in tenths, bold flag and italic flag; each is optional after
		/// the first. "GOTHIC" picks the gothic face and any other value the default face. Size
		/// "105" gives 10.5 pt, and only the exact text "TRUE" turns on bold or italic.
		/// </summary>
		public bool SetFont(string[] strs)
		{
			if(strs.Length>0)
			{
				float fSize=9;
				string strFontName="ＭＳ Ｐ明朝";
				FontStyle fs =FontStyle.Regular;

				if(strs[0]=="GOTHIC")
				{
					strFontName="ＭＳ Ｐゴシック";
				}

				if(strs.Length >1)
				{
					fSize = float.Parse(strs[1])/10f;
				}

				if(strs.Length >2)
				{
					if(strs[2] == "TRUE")
					{
						fs |= FontStyle.Bold;
					}
				}

				if(strs.Length >3)
				{
					if(strs[3] == "TRUE")
					{
						fs |= FontStyle.Italic;
					}
				}
				_font = new Font(strFontName,fSize,fs);
				return true;
			}
			return false;
		}

		#endregion

		public void RenderTextData(Graphics g,int index,string str)
		{
			RenderTextData(g,index,str,StringAlignment.Near,StringAlignment.Near);
		}

		/// <summary>
		/// Draws straight into the item's box with the shared font and a fresh StringFormat.
		/// Nothing is scaled or inset, and nothing happens when no plain data item has that index.
		/// </summary>
		public void RenderTextData(Graphics g,int index,string str,StringAlignment sa,StringAlignment vsa)
		{
			PrintShapeData psd = GetPrintShapeData(index);

			if(psd!=null)
			{
				RectangleF rect = new RectangleF(psd.Start,psd.GetSize());
				StringFormat sf= new StringFormat(StringFormat.GenericTypographic);
				sf.Alignment =sa;
				sf.LineAlignment = vsa;
				g.DrawString(str,_font,_brush,rect,sf);
			
			}
		}

		public void RenderData(Graphics g,int index,string str)
		{
			RenderData(g,index,str,0,StringAlignment.Center);
		}

		/// <summary>
		/// Writes the text and alignment into the stored layout item itself, so they remain after
		/// the call, then draws it through Render. dx narrows the box by that amount on both sides.
		/// </summary>
		public void RenderData(Graphics g,int index,string str,int dx,StringAlignment sa)
		{
			PrintShapeData psd = GetPrintShapeData(index);

			if(psd!=null)
			{
				psd.Text = str;
				psd.Alignment = sa;
				Render(g,psd,dx);
			}
		}
		/// <summary>
		/// Returns a new Font that the caller must dispose. Sizes are in tenths, so 120 gives 12
		/// pt.
		/// </summary>
		Font CreateFont(int iFontSize,bool bBold,bool bItalic,string strFontName,bool bVertial)
		{
			Font font;
			string fontName;
			// Any explicit size, style or name builds a font from those values, with size in
			// tenths, or the default size when none is given. Otherwise the default font's
			// family and size are used.
			if(iFontSize >0 || bBold||bItalic ||strFontName!="")
			{
				FontStyle fs =FontStyle.Regular;
					
				if(bBold)
				{
					fs |= FontStyle.Bold;
				}

				if(bItalic)
				{
					fs |= FontStyle.Italic;
				}

				if("" != strFontName)
				{
					fontName = strFontName;
				}
				else
				{
					fontName = _font.FontFamily.Name;
				}
				// An "@" before the family name selects the vertical-writing form of a Windows
				// font.
				if(bVertial)
				{
					fontName = "@"+ fontName;
				}
				font = new Font(fontName,iFontSize >0 ? iFontSize/10f : _font.Size,fs);
			}
			else
			{
				fontName = _font.FontFamily.Name;
				if(bVertial)
				{
					fontName = "@"+ fontName;
				}
				// In this branch the style stays regular and the size comes from the default font.
				font = new Font(fontName,_font.Size);

			}
			return font;
		}
		/// <summary>
		/// Shrinks the item's box by dxy on every side and draws an ellipse in it with width 1,
		/// which is 0.1 after the tenths conversion in Render.
		/// </summary>
		public void RenderCircle(Graphics g,int index,float dxy)
		{
			PrintShapeData psd = GetPrintShapeData(index);
			if(psd!=null)
			{
				PrintShapeCircle psc = new PrintShapeCircle(false);
				psc.Start = new PointF(psd.Start.X + dxy,psd.Start.Y + dxy);
				psc.End = new PointF(psd.End.X - dxy,psd.End.Y - dxy);
				psc.PenWidth=1;
				Render(g,psc,0);
			}
		}

		/// <summary>
		/// Draws a circle of radius r centred in the item's box. For a box from 0 to 20 and r = 4,
		/// dx = 10 - 4 = 6, giving a box from 6 to 14 with diameter 8.
		/// </summary>
		public void RenderDetailCircle(Graphics g,int index,float r)
		{
			PrintShapeData psd = GetPrintShapeData(index);
			if(psd!=null)
			{
				PrintShapeCircle psc = new PrintShapeCircle(true);
				float dx = (psd.End.X - psd.Start.X)/2 - r;
				float dy = (psd.End.Y - psd.Start.Y)/2 - r;
				psc.Start = new PointF(psd.Start.X + dx,psd.Start.Y + dy);
				psc.End = new PointF(psd.End.X - dx,psd.End.Y - dy);
				psc.PenWidth=1;
				Render(g,psc,0);
			}
		}
		
		public void RenderLine(Graphics g,int index,int iWidth)
		{
			PrintShapeData psd = GetPrintShapeData(index);

			if(psd!=null)
			{
				PrintShapeLine psl = new PrintShapeLine(false);
				psl.Start = psd.Start;
				psl.End = psd.End;
				psl.PenWidth = iWidth;
				Render(g,psl,0);
			}
		}
		public void RenderShapeData(Graphics g,int index,string strText,int iFontSize,bool bBold,StringAlignment sa,StringAlignment lsa)
		{
			RenderShapeData(g,index,strText,"",iFontSize,bBold,sa,lsa);
		}
		/// <summary>
		/// Builds a temporary text shape over the item's box, carrying the item's Detail flag, and
		/// sends it through Render to RenderText. An empty font name keeps the shape's default,
		/// which RenderText replaces with the shared font's family.
		/// </summary>
		public void RenderShapeData(Graphics g,int index,string strText,string strFontName,int iFontSize,bool bBold,StringAlignment sa,StringAlignment lsa)
		{
			PrintShapeData psd = GetPrintShapeData(index);

			if(psd!=null)
			{
				PrintShapeText pst = new PrintShapeText(psd.Detail);
				pst.FontSize = iFontSize;
				pst.Bold = bBold;
				pst.Start = psd.Start;
				pst.End = psd.End;
				pst.Text = strText;
				pst.LineAlignment = lsa;
				pst.Alignment = sa;
				if("" != strFontName)
				{
					pst.FontName = strFontName;
				}
				Render(g,pst,0);
			}
		}

		public void RenderShapeData(Graphics g,int index,string strText,int iFontSize,bool bBold)
		{
			RenderShapeData(g,index,strText,"",iFontSize,bBold,StringAlignment.Center,StringAlignment.Center);
		}

		/// <summary>
		/// Branches compare exact runtime types, so a subclass never falls into its base type's
		/// branch, and types with no branch draw nothing. Pen widths and font sizes of zero or less
		/// fall back to the shared pen and font.
		/// </summary>
		public void Render(Graphics g,PrintDataBase pdb,int dx)
		{
			if(pdb.GetType() == typeof(PrintShapeLine))
			{
				PrintShapeLine psl = (PrintShapeLine)pdb;
				Pen pen;
				if(psl.PenWidth > 0)
				{
					pen = new Pen(_pen.Color,psl.PenWidth/10f);
				}
				else
				{
					// When the shared pen is used, the dash style set below stays on it. That is
					// why the rectangle and circle branches reset it to solid before drawing.
					pen =_pen;
				}
				pen.DashStyle = psl.DashStyle;
				if(psl.DotGap>0 && psl.DotLine >0)
				{
					float[] list = new float[2];
					list[0] = psl.DotLine;
					list[1] =psl.DotGap;
					pen.DashPattern = list;
				}
				g.DrawLine(pen,pdb.Start,pdb.End);
				if(pen != _pen)
				{
					pen.Dispose();
				}
			}
			else if(pdb.GetType() == typeof(PrintShapeRectangle))
			{
				PrintShapeRectangle psr = (PrintShapeRectangle)pdb;
				RectangleF rect = new RectangleF(psr.Start,psr.GetSize());
				_pen.DashStyle =DashStyle.Solid;
				if(psr.PenWidth > 0)
				{
					// With a fill colour the rectangle is filled and gets no outline, whatever the
					// pen width.
					if(psr.FillColor != Color.Empty)
					{
						Brush brush = new SolidBrush(psr.FillColor);
						g.FillRectangle(brush,rect);
						brush.Dispose();
					}
					else
					{
						Pen pen = new Pen(_pen.Color,psr.PenWidth/10f);
						g.DrawRectangle(pen,rect.X,rect.Y,rect.Width,rect.Height);
						pen.Dispose();
					}
				}
				else
				{
					if(psr.FillColor != Color.Empty)
					{
						Brush brush = new SolidBrush(psr.FillColor);
						g.FillRectangle(brush,rect);
						brush.Dispose();
						
					}
					else
					{
						g.DrawRectangle(_pen,rect.X,rect.Y,rect.Width,rect.Height);
					}
				}
			}
			else if(pdb.GetType() == typeof(PrintShapeCircle))
			{
				PrintShapeCircle psc = (PrintShapeCircle)pdb;
				RectangleF rect = new RectangleF(psc.Start,psc.GetSize());
				_pen.DashStyle =DashStyle.Solid;
				if(psc.PenWidth > 0)
				{
					Pen pen = new Pen(_pen.Color,psc.PenWidth/10f);
					g.DrawEllipse(pen,rect.X,rect.Y,rect.Width,rect.Height);
					pen.Dispose();
				}
				else
				{
					g.DrawEllipse(_pen,rect.X,rect.Y,rect.Width,rect.Height);
				}
			}
			else if(pdb.GetType() == typeof(PrintShapeText))
			{
				PrintShapeText pst = (PrintShapeText)pdb;
				// RenderText saves and restores the format flags it changes itself.
				StringFormat sf =_sf;
				RenderText(g,pst,dx);
				_sf = sf;
			}
			else if(pdb.GetType() == typeof(PrintShapeVerticalFontText))
			{
				PrintShapeVerticalFontText pst = (PrintShapeVerticalFontText)pdb;
				if(pst.Text.Length >0)
				{
					StringFormatFlags sff = _sf.FormatFlags;
					_sf.Alignment = pst.Alignment;
					_sf.LineAlignment = pst.LineAlignment;
					_sf.FormatFlags |=StringFormatFlags.DirectionVertical;
					Font font = CreateFont(pst.FontSize,pst.Bold,pst.Italic,pst.FontName,true);
					Matrix mm=null;
					RectangleF rect = new RectangleF(pst.Start,pst.GetSize());
					// Scaling is skipped for an empty box. Otherwise the transform is saved before
					// ScaleRectangle changes it and is restored after drawing.
					if(pst.Scale>0)
					{
						if(!rect.Size.IsEmpty)
						{
							float f = pst.Scale/100f;
							mm = g.Transform;
							rect = ScaleRectangle(g,f,pst.HorizontalScaleDirection,rect);
						}
					}

					SizeF sizeF = pst.GetSize();
					// With no End point, the text is drawn at Start from its top-left corner.
					if(sizeF.IsEmpty)
					{
						_sf.Alignment=StringAlignment.Near;
						_sf.LineAlignment = StringAlignment.Near;
						g.DrawString(pst.Text,font,_brush,rect.Location,_sf);
					}
					else
					{
						g.DrawString(pst.Text,font,_brush,rect,_sf);
					}
					if(mm != null)
					{
						g.ResetTransform();
						g.Transform = mm;
					}

					_sf.FormatFlags = sff;
					font.Dispose();
				}
			}
			else if(pdb.GetType() == typeof(PrintShapeVerticalText))
			{
				PrintShapeVerticalText pst = (PrintShapeVerticalText)pdb;
				if(pst.Text.Length >0)
				{
					RectangleF rect = new RectangleF(pst.Start,pst.GetSize());
					_sf.Alignment = pst.Alignment;
					_sf.LineAlignment = pst.LineAlignment;
					Font font = CreateFont(pst.FontSize,pst.Bold,pst.Italic,pst.FontName,false);
					Matrix mm=null;
					if(pst.Scale>0)
					{
						float f = pst.Scale/100f;
						mm = g.Transform;
						rect = ScaleRectangle(g,f,pst.HorizontalScaleDirection,rect);
					}

					// Uses the height of the whole string on one line as the height of one
					// character. Spare height is shared evenly between the characters. For a
					// height of 100, a line of 10 and 4 characters, fd = (100 - 40) / 4 = 15: the
					// first character starts 7.5 down and each next one 25 further.
					SizeF fs = g.MeasureString(pst.Text,font,10000,_sf);
					float fd = (rect.Height - fs.Height*pst.Text.Length)/pst.Text.Length;
					float sh = fs.Height;
					rect.Y += fd/2;
					for(int i=0;i<pst.Text.Length;i++)
					{
						string s = pst.Text.Substring(i,1);
						rect.Height = sh;
						g.DrawString(s,font,_brush,rect,_sf);
						rect.Y += rect.Height + fd;
					}

					if(pst.Scale>0)
					{
						g.ResetTransform();
						g.Transform = mm;
					}
					
					font.Dispose();
				}
			}
			else if(pdb.GetType() == typeof(PrintShapeDistributedText))
			{
				PrintShapeDistributedText ptt = (PrintShapeDistributedText)pdb;
				if(ptt.Text.Length>0)
				{
					RectangleF rect = new RectangleF(pdb.Start,pdb.GetSize());
					_sf.Alignment = ptt.Alignment;
					_sf.LineAlignment = ptt.LineAlignment;
					// The cast applies to the point size before the multiplication, so a 10.5 pt
					// default font gives 100, which is 10 pt.
					int isize = ptt.FontSize > 0 ? ptt.FontSize : (int)_font.Size *10;
					Font font = CreateFont(isize,ptt.Bold,ptt.Italic,ptt.FontName,false);
					Matrix mm=null;
					if(ptt.Scale > 0)
					{
						float f = ptt.Scale /100f;
						mm = g.Transform;
						rect = ScaleRectangle(g,f,ptt.HorizontalScaleDirection,rect);
					}
					
					SizeF size = g.MeasureString(ptt.Text,font,10000,_sf);
					
					// A single character is centred at its own measured width. Otherwise the
					// leftover width is split into n - 1 equal gaps, so the first and last
					// characters touch the box edges. For width 100, text 40 and 3 characters,
					// each gap is 30.
					if(ptt.Text.Length ==1)
					{
						rect.X += (rect.Width - size.Width)/2;
						rect.Width = size.Width;
						g.DrawString(ptt.Text,font,_brush,rect,_sf);
						
					}
					else
					{
						float gap =(rect.Width - size.Width)/(ptt.Text.Length-1);
						for(int i=0;i<ptt.Text.Length;i++)
						{
							string s = ptt.Text.Substring(i,1);
							size = g.MeasureString(s,font,10000,_sf);
							rect.Width = size.Width;
							g.DrawString(s,font,_brush,rect,_sf);
							rect.X +=rect.Width  + gap;
						}
					}

				
					if(ptt.Scale>0)
					{
						g.ResetTransform();
						g.Transform = mm;
					}
					
					font.Dispose();
				}
			}
			else if(pdb.GetType() == typeof(PrintShapeDistributedText2))
			{
				PrintShapeDistributedText2 ptt = (PrintShapeDistributedText2)pdb;
				if(ptt.Text.Length>0)
				{
					RectangleF rect = new RectangleF(pdb.Start,pdb.GetSize());
					_sf.Alignment = ptt.Alignment;
					_sf.LineAlignment = ptt.LineAlignment;
					int isize = ptt.FontSize > 0 ? ptt.FontSize : (int)_font.Size *10;
					Font font = CreateFont(isize,ptt.Bold,ptt.Italic,ptt.FontName,false);
					Matrix mm=null;
					if(ptt.Scale > 0)
					{
						float f = ptt.Scale /100f;
						mm = g.Transform;
						rect = ScaleRectangle(g,f,ptt.HorizontalScaleDirection,rect);
					}
					
					// Gives every character an equal cell; a width of 100 with 4 characters gives
					// cells 25 wide, each aligned by the format.
					float fw = rect.Width/ptt.Text.Length;
					
					rect.Width=fw;
					for(int i=0;i<ptt.Text.Length;i++)
					{
						g.DrawString(ptt.Text.Substring(i,1),font,_brush,rect,_sf);
						rect.X +=fw;
					}
					if(ptt.Scale>0)
					{
						g.ResetTransform();
						g.Transform = mm;
					}
					
					font.Dispose();
				}
			}
			else if(pdb.GetType() == typeof(PrintShapeFixedDistributedVerticalText))
			{
				PrintShapeFixedDistributedVerticalText pst = (PrintShapeFixedDistributedVerticalText)pdb;
				if(pst.Text.Length>0)
				{
					RectangleF rect = new RectangleF(pst.Start,pst.GetSize());
					_sf.Alignment = pst.Alignment;
					_sf.LineAlignment = StringAlignment.Near;
					int isize = pst.FontSize > 0 ? pst.FontSize : (int)_font.Size *10;
					Font font = CreateFont(isize,pst.Bold,pst.Italic,pst.FontName,false);
					Matrix mm=null;
					if(pst.Scale>0)
					{
						float f = pst.Scale/100f;
						mm = g.Transform;
						rect = ScaleRectangle(g,f,pst.HorizontalScaleDirection,rect);
					}

					SizeF fs = g.MeasureString(pst.Text,font,10000,_sf);
					float sh = fs.Height;
					// The && binds tighter than ||, so the first file name applies to every item
					// and the second only to item 202. The comparison ignores case.
					if(string.Compare(System.IO.Path.GetFileName(this.FileName),"natov22.ini",true) == 0 ||
						string.Compare(System.IO.Path.GetFileName(this.FileName),"natov23.ini",true) == 0 && pst.Index == 202
						)
					{
						if(!pst.InnnerGap && pst.Gap!=0 
							&& Name !="")
						{
							// Centres the column when fixed gaps are used, a gap is set and a name
							// is present. The column's height is (Gap + line height) × (n - 1),
							// and half the remaining space is added above it.
							float vgap = rect.Height - (pst.Gap+sh)*(pst.Text.Length-1);
							if(vgap > 0)
							{
								rect.Y += vgap /2;
								rect.Height -= vgap /2;
							}
						}
					}
					

					// Each character moves the box down by Gap, plus one line height when
					// InnnerGap is set. Without InnnerGap, Gap alone must cover the height of a
					// character.
					for(int i=0;i<pst.Text.Length;i++)
					{
						string s = pst.Text.Substring(i,1);
						g.DrawString(s,font,_brush,rect,_sf);
						if(pst.InnnerGap)
						{
							rect.Y += sh;
						}
						rect.Y += pst.Gap;
						rect.Height -= pst.Gap;
					}

					if(pst.Scale>0)
					{
						g.ResetTransform();
						g.Transform = mm;
					}
					
					font.Dispose();
				}
			}
			else if(pdb.GetType() == typeof(PrintShapeVariableDistributedVerticalText))
			{
				PrintShapeVariableDistributedVerticalText pst = (PrintShapeVariableDistributedVerticalText)pdb;
				if(pst.Text.Length>0)
				{
					RectangleF rect = new RectangleF(pst.Start,pst.GetSize());
					_sf.Alignment = pst.Alignment;
					_sf.LineAlignment = StringAlignment.Near;
					int isize = pst.FontSize > 0 ? pst.FontSize : (int)_font.Size *10;
					// This layout never scales and always uses a regular style; each character
					// moves down by one line height plus Gap.
					Font font = CreateFont(isize,false,false,pst.FontName,false);
					SizeF fs = g.MeasureString(pst.Text,font,10000,_sf);
					float sh = fs.Height;

					for(int i=0;i<pst.Text.Length;i++)
					{
						string s = pst.Text.Substring(i,1);
						g.DrawString(s,font,_brush,rect,_sf);
						rect.Y += sh;
						rect.Y += pst.Gap;
						rect.Height -= pst.Gap;
					}
					
					font.Dispose();
				}
			}
			else if(pdb.GetType() == typeof(PrintShapeSimpleText))
			{
				PrintShapeSimpleText pss = (PrintShapeSimpleText)pdb;
				if(pss.Text.Length>0)
				{
					_sf.Alignment = StringAlignment.Near;
					_sf.LineAlignment = StringAlignment.Near;
					Font font =CreateFont(pss.FontSize,pss.Bold,pss.Italic,pss.FontName,false);
					// Drawn at the Start point rather than in a box, so End is ignored; a FontSize
					// of 0 means the default font size.
					g.DrawString(pss.Text,font,_brush,pss.Start,_sf);
					font.Dispose();
				}
					
			}
			else if(pdb.GetType() == typeof(PrintShapeData))
			{
				PrintShapeData psd = (PrintShapeData)pdb;

				SizeF size = psd.GetSize();
				// Items with no End point are skipped. The box is narrowed by dx on each side.
				// Text wider than the box is squeezed horizontally to fit. For a box 50 wide and
				// text 80 wide the factor is 0.625.
				if(!size.IsEmpty)
				{
					RectangleF rect = new RectangleF(psd.Start,size);

					rect.X +=dx;
					rect.Width -= dx*2;
					_sf.Alignment = psd.Alignment;
					_sf.LineAlignment = psd.LineAlignment;
					SizeF len = g.MeasureString(psd.Text,_font,10000,_sf);
					Matrix mm = null;
					if(len.Width >rect.Width)
					{
						mm = g.Transform;
						if(len.Width!=0)
						{
							rect =ScaleRectangle(g,rect.Width/len.Width,true,rect);
						}
					}

					g.DrawString(psd.Text,_font,_brush,rect,_sf);
					if(mm !=null)
					{
						g.ResetTransform();
						g.Transform = mm;

					}
				}
				
			}
		}

		/// <summary>
		/// Builds its own font with the size in tenths and the shared family when no name is given.
		/// For a vertical type it uses the "@" form and vertical direction, then restores the
		/// format flags before returning.
		/// </summary>
		private void RenderText(Graphics g,PrintShapeText pst,int dx)
		{
			RectangleF rect = new RectangleF(pst.Start,pst.GetSize());
			rect.X += dx;
			rect.Width -= dx*2;
			_sf.Alignment = pst.Alignment;
			_sf.LineAlignment = pst.LineAlignment;
			Font font;
			string strFontName = pst.FontName;
			if(strFontName == "")
			{
				strFontName = _font.FontFamily.Name;
			}

			float f;

			StringFormatFlags sff = _sf.FormatFlags;
			if(pst.GetType() == typeof(PrintShapeVerticalText))
			{
				strFontName = "@" + strFontName;
				_sf.FormatFlags |=StringFormatFlags.DirectionVertical;
			}
			if(pst.FontSize > 0)
			{
				f = pst.FontSize /10f;
			}
			else
			{
				f = _font.Size;
			}

			FontStyle fs =FontStyle.Regular;
					
			if(pst.Bold)
			{
				fs |= FontStyle.Bold;
			}

			if(pst.Italic)
			{
				fs |= FontStyle.Italic;
			}


			font =new Font(strFontName,f,fs );

			Matrix mm=null;
			if(pst.Scale>0)
			{
				float fScale = pst.Scale/100f;
				mm = g.Transform;
				rect = ScaleRectangle(g,fScale,pst.HorizontalScaleDirection,rect);
			}

			g.DrawString(pst.Text,font,_brush,rect,_sf);

			if(pst.Scale>0)
			{
				g.ResetTransform();
				g.Transform = mm;
			}

			_sf.FormatFlags = sff;

			font.Dispose();
		}

		/// <summary>
		/// Returns the first item with this index whose exact type is PrintShapeData. Other types
		/// with the same index are passed over, and null means no match.
		/// </summary>
		public PrintShapeData GetPrintShapeData(int index)
		{
			
			foreach(PrintDataBase pdb in List)
			{
				if(index == pdb.Index)
				{
					if(pdb.GetType() == typeof(PrintShapeData))
					{
						return (PrintShapeData)pdb;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Draws nothing when the license check for the given date passes. Otherwise a translucent
		/// red 40 pt message is centred over the layout's bounding box.
		/// </summary>
		public void PrintInvalidString(DateTime dt,Graphics g)
		{
			if(!EagleLicense.ValidLicenseKey(dt))
			{

				StringFormat sf= new StringFormat(StringFormat.GenericTypographic);
				sf.LineAlignment = StringAlignment.Center;
				sf.Alignment =StringAlignment.Center;

				RectangleF rect = GetPrintableSize();
				Font font = new Font(Global.Setting.PrintFontName,40);
				Brush brush = new SolidBrush(Color.FromArgb(70,Color.Red));
				g.DrawString("イーグルで印刷した見本です",font,brush,rect,sf);
				font.Dispose();
				brush.Dispose();
			}
		}

		/// <summary>
		/// Returns the smallest box around every item's Start and End. With an empty list, X and Y
		/// stay at float.MaxValue.
		/// </summary>
		public RectangleF GetPrintableSize()
		{
			PointF start =new PointF(float.MaxValue,float.MaxValue);
			PointF end =new PointF(0,0);

			foreach(PrintDataBase pdb in List)
			{
				start.X  = Math.Min(start.X,pdb.Start.X);
				start.Y  = Math.Min(start.Y,pdb.Start.Y);
				end.X  = Math.Max(end.X,pdb.End.X);
				end.Y  = Math.Max(end.Y,pdb.End.Y);
			}

			return  new RectangleF(start.X,start.Y,end.X-start.X,end.Y-start.Y);
		}

		/// <summary>
		/// Returns the first item with this index whatever its type, or null.
		/// </summary>
		public PrintDataBase GetPrintDataBase(int index)
		{
			
			foreach(PrintDataBase pdb in List)
			{
				if(index == pdb.Index)
				{
					return pdb;
				}
			}
			return null;
		}

		/// <summary>
		/// Sets the text on every item with this index whose direct base class is
		/// PrintShapeTextBase. Items that derive from it further down are left unchanged.
		/// </summary>
		public void SetPrintShapeText(int index,string str)
		{
			foreach(PrintDataBase pdb in List)
			{
				if(index == pdb.Index)
				{
					if(pdb.GetType().BaseType == typeof(PrintShapeTextBase))
					{
						((PrintShapeTextBase)pdb).Text = str;
					}
				}
			}
		}

		/// <summary>
		/// The Graphics transform scales drawing along one axis by f, so the box's position and
		/// size on that axis are divided by f to land in the same place on the page. For X = 20,
		/// Width = 50 and f = 0.5 the result is X = 40, Width = 100, drawn from 20 to 70. Callers
		/// save g.Transform before calling and restore it after drawing.
		/// </summary>
		RectangleF ScaleRectangle(Graphics g,float f,bool bWidth,RectangleF rect)
		{
			if(bWidth)
			{
				g.ScaleTransform(f,1);
				rect.X /=f;
				rect.Width /=f;

			}
			else
			{
				g.ScaleTransform(1,f);
				rect.Y /=f;
				rect.Height /=f;
			}
			return rect;
		}
	}

	/// <summary>
	/// Pairs an overlay header, Layer, with a data header, Data. IsEmpty needs both to be set.
	/// </summary>
	public class PrintFormCompanion
	{
		public PrintFormHeader Layer{set{_layer = value;}get{return _layer;}}
		public PrintFormHeader Data{set{_data = value;}get{return _data;}}

		private PrintFormHeader _layer;
		private PrintFormHeader _data;

		private int _iSequence;

		public int Sequence{set{_iSequence = value;}get{return _iSequence;}}

        public bool Current;
		
		public bool IsEmpty{get{return _layer.IsEmpty && _data.IsEmpty;}}

		public void RenderOverlay(Graphics g)
		{
			foreach(PrintDataBase pdb in _layer.List)
			{
				_layer.Render(g,pdb,0);
			}
		}

		/// <summary>
		/// Sets the colour on the overlay header before each item. That colour stays on the header
		/// after the call, and any dash style left on its pen is cleared.
		/// </summary>
		public void RenderOverlay(Graphics g,Color color)
		{
			foreach(PrintDataBase pdb in _layer.List)
			{
				_layer.SetColor(color);
				_layer.Render(g,pdb,0);
			}
		}

	}



	/// <summary>
	/// Base of every layout item: an index plus Start and End points, which SetData fills from one
	/// text record.
	/// </summary>
	public abstract class PrintDataBase
	{
		public int Index;
		public PointF Start,End;

		public abstract void SetData(string str);

		/// <summary>
		/// Besides ParsePoint's fields, it reads fields 3 and 4 as the End point. A zero End
		/// coordinate takes Start's value on that axis. It returns an empty array when there are
		/// fewer than five fields or a field does not parse.
		/// </summary>
		protected string [] ParseRectangle(string str,bool bDetail)
		{
			string [] strs = ParsePoint(str,bDetail);

			float fRatio = bDetail ? 100f:10f;
			if(strs.Length >4)
			{
				try
				{
					float x = int.Parse(strs[3])/fRatio;
					float y = int.Parse(strs[4])/fRatio;
					End =new PointF(x,y);
					if(End.X==0) End.X = Start.X;
					if(End.Y==0) End.Y = Start.Y;
					return strs;
				}
				catch
				{
				}
			}

			return new string[0];
		}
		

		

		/// <summary>
		/// Reads the text before '=' as Index and fields 1 and 2 after it as Start, with field 0
		/// unused here. Values are divided by 10, or by 100 for detail items, so 120 becomes 12.0
		/// or 1.2. A missing '=' or a parse failure returns an empty array.
		/// </summary>
		protected string[] ParsePoint(string str,bool bDetail)
		{
			int index = str.IndexOf('=');
			float fRatio = bDetail ? 100f:10f;
			if(index <0) return new string[0];
			try
			{
				Index = int.Parse(str.Substring(0,index));
				str = str.Substring(index+1);
				string [] strs = Util.SplitString(str);
				float x = int.Parse(strs[1])/fRatio;
				float y = int.Parse(strs[2])/fRatio;
				Start =new PointF(x,y);
				return strs;
			}
			catch
			{

			}
			return new string[0];
		}
		
		public PrintDataBase()
		{}
		public PrintDataBase(PrintDataBase source)
		{
			Index = source.Index;
			Start = source.Start;
			End = source.End;
		}

		/// <summary>
		/// An End at (0,0) means the item has no box, and the size is then empty.
		/// </summary>
		public SizeF GetSize()
		{
			if(End.IsEmpty) return new SizeF();
			
			return new SizeF(End.X-Start.X,End.Y-Start.Y);
		}
	}

	/// <summary>
	/// Text defaults to centred on both axes and to empty. SetData parses nothing here.
	/// </summary>
	public class PrintShapeTextBase : PrintDataBase
	{
		protected StringAlignment _hsa =StringAlignment.Center;
		protected StringAlignment _vsa= StringAlignment.Center;
		protected string _strText ="";

		public StringAlignment Alignment{set{_hsa=value;} get{return _hsa;}}
		public StringAlignment LineAlignment{set{_vsa=value;} get{return _vsa;}}
		public string Text{set{_strText=value;}get{return _strText;}}

		public override void SetData(string str)
		{}
	}

	/// <summary>
	/// Detail chooses hundredths instead of tenths when the record's coordinates are parsed.
	/// </summary>
	public class PrintShapeData: PrintShapeTextBase
	{
		private bool _bDetail;
		
		public bool Detail{get{return _bDetail;}}
		public PrintShapeData(bool bDetail)
		{
			_bDetail = bDetail;
		}
		
		public override void SetData(string str)
		{
			
			ParseRectangle(str,_bDetail);
		}
	}
}
