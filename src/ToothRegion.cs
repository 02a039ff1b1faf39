/*
 * Paints a row of site units as tooth-position diagrams, each a cross of lines with tooth labels
 * in its quadrants followed by disease text, and lets the user click single tooth cells to toggle
 * them in Mark. OnPaint walks the units left to right, calling Render once to measure (bRender
 * false) and again to draw, and moves its rectangle right by each width it uses. Render takes six
 * label strings and quadrant sets from BuildTeethData, picks a layout from CalcRegionShape and
 * hands each label to DrawTeeth. Each paint with sites set replaces _al, which DrawTeeth fills
 * with clickable cell rectangles and which OnMouseMove and OnMouseDown hit-test.
 */
namespace GarreRen.AllaRa
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using System.ComponentModel;

	public partial class ToothRegion : System.Windows.Forms.UserControl
	{
		private const char POSTDIFF = '\u242F';
		internal const int _gap = 2;
		/// <summary>
		/// Holds the ToothSet items of one label string; CalcRegionShape treats an empty AlChin as
		/// an empty quadrant, and DrawTeeth gives each item its own cell.
		/// </summary>
		private class ChinSet
		{
			private ArrayList alChin = new ArrayList();
			private bool bContainOne;
			public ChinSet()
			{}
			public ArrayList AlChin { get { return alChin; } }
			public bool ContainOne
			{
				get { return bContainOne; }
				set { bContainOne = value; }
			}
		}

		/// <summary>
		/// A ToothSite plus the character drawn for it, OriginData as the key CharacterSort orders
		/// by, and IsOuter to break ties between equal keys.
		/// </summary>
		private class ToothSet : ToothSite
		{
			private char character;
			private char originData;
			private bool _bOuter;
			public bool IsOuter
			{
				get { return _bOuter; }
				set { _bOuter = value; }
			}
			public char Character
			{
				get { return character; }
				set { character = value; }
			}
			public char OriginData
			{
				get { return originData; }
				set { originData = value; }
			}
			public ToothSet(){}
			public ToothSet(ToothSite source) : base(source){}
			/// <summary>
			/// Copies the base ToothSite fields through the base copy constructor, then the three
			/// display fields.
			/// </summary>
			public ToothSet(ToothSet source) : base(source)
			{
				character = source.character;
				originData = source.originData;
				_bOuter = source._bOuter;
			}
		}

		/// <summary>
		/// Pairs a tooth with the on-screen cell DrawTeeth drew it in; the mouse handlers test the
		/// pointer against Rect.
		/// </summary>
		private class ToothArea : ToothSet
		{
			public Rectangle Rect;
			public ToothArea(ToothSet source, Rectangle rect) : base(source)
			{
				this.Rect = rect;
			}
		}

		#region Feilds
		private System.ComponentModel.Container components = null;
		private Pen _pen;
		private Brush _brush;
		/// <summary>
		/// ToothArea cells from the last paint; it stays null until the first paint with sites set,
		/// and while null the mouse handlers do nothing.
		/// </summary>
		private ArrayList _al;
		/// <summary>
		/// Raised by OnMouseDown after a click has toggled a tooth in Mark.
		/// </summary>
		public ClickEventHandler ClickEvent;
		private bool _bAllowMark = false;
		private SiteUnitCollection _site;
		internal bool _bSeries;
		#endregion

		#region Properties
		//Property Mark
		private ToothCollection _teethMark = new ToothCollection();
		/// <summary>
		/// Setting Mark does not repaint; the new collection shows on the next paint.
		/// </summary>
		public ToothCollection Mark
		{
			get { return _teethMark; }
			set { _teethMark = value; }
		}
		//Property AllowMark
		public bool AllowMark
		{
			get { return _bAllowMark; }
			// Marking mode switches the background between the window and control colours; OnPaint
			// fills with BackColor, so the colour also marks whether cells are clickable.
			set
			{
				_bAllowMark = value;
				this.BackColor = value ? SystemColors.Window : SystemColors.Control;
			}
		}
		//Sites
		public SiteUnitCollection Sites
		{
			// Write-only; assigning the units invalidates the control, so the next paint lays them
			// out again.
			set 
			{
				_site = value;
				this.Invalidate();
			}
		}
		#endregion

		#region Constructors

		public ToothRegion()
		{
			this.InitializeComponent();

			// This pen and brush draw every diagram line and label, and Render also adds the pen
			// width into its spacing.
			_pen = ColorScheme.GetPen(EffectiveShapes.RegionFore);
			_brush = ColorScheme.GetBrush(EffectiveShapes.RegionFore);
		}

		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region Implement Base's Events
		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle rect = this.ClientRectangle;
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Near;
			sf.LineAlignment = StringAlignment.Center;

			Brush bkbrush = new SolidBrush(this.BackColor);
			Pen boarderPen = ColorScheme.GetPen(GlobalColorElement.Grid);
			e.Graphics.FillRectangle(bkbrush, rect);
			bkbrush.Dispose();
			// Shrinking by one keeps the right and bottom border edges inside the client area.
			rect.Width -= 1;
			rect.Height -= 1;
			e.Graphics.DrawRectangle(boarderPen, rect);

			// Reset to the full client area; from here rect tracks the free space to the right of
			// what has been drawn.
			rect = this.ClientRectangle;
			if(_site != null)
			{
				// Fresh list for this paint; DrawTeeth adds each cell it draws below.
				_al = new ArrayList();
				e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				ToothCollection previous = null;
				Size size;
				Rectangle rectAux = rect;
				for(int i = 0 ; i < _site.Count ; i ++)
				{
					SiteUnit unit = _site[i];
					_bSeries = unit.Series;
					// Measuring call: nothing is drawn, only the size is computed.
					size = this.Render(e.Graphics, unit.Teeth, rect, false);
					#region Draw Auxiliary line
					// Auxiliary units are wrapped in curved brackets: the left one is drawn now,
					// vertically centred on the diagram height, and 15 pixels are reserved for it.
					if(unit.Auxiliary)
					{
						rectAux = rect;
						size = this.Render(e.Graphics, unit.Teeth, rect, false);
						rectAux.Y = (rect.Height - size.Height) / 2;
						rectAux.Height = size.Height;
						//Left						
						e.Graphics.DrawBeziers(boarderPen
							, new Point[]{new Point(rectAux.X + 10, rectAux.Y + 1)
										  , new Point(rectAux.X + 3, rectAux.Y + rectAux.Height / 3)
										  , new Point(rectAux.X + 3, rectAux.Y + rectAux.Height * 2 / 3)
										  , new Point(rectAux.X + 10, rectAux.Y + rectAux.Height - 1)});
						rect.X += 15;
						rect.Width -= 15;
					}
					#endregion
					// A diagram is drawn only for an auxiliary unit or when the teeth differ from
					// the previous unit's, so consecutive units with equal teeth share one diagram
					// and just add their text; previous is null for the first unit.
					if(unit.Auxiliary || !unit.Teeth.Equal(previous))
					{
						size = this.Render(e.Graphics, unit.Teeth, rect, true);
						rect.X += size.Width;
						rect.Width -= size.Width;
					}
					
					string strDisease = unit.DiseaseUnitList.GetDiseaseText();
					// An arrow joins this unit's text to the next unit unless the next one is
					// auxiliary; the last unit gets none.
					if(i < _site.Count - 1 && !_site[i + 1].Auxiliary) //right arrow
					{
						strDisease += "→";
					}
					e.Graphics.DrawString(strDisease, this.Font, _brush, rect, sf);
					// Advance by the measured text width rounded up, e.g. 41.2 pixels becomes 42.
					SizeF sizeTemp = e.Graphics.MeasureString(strDisease, this.Font, rect.Size, sf);
					int nTextWidth = (int)Math.Ceiling(sizeTemp.Width);
					rect.X += nTextWidth;
					rect.Width -= nTextWidth;
					#region Draw Auxiliary line
					// The right bracket starts where the text ends and bulges 7 pixels right;
					// another 15 pixels are reserved after it.
					if(unit.Auxiliary)
					{						
						//Right			
						rectAux.X = rect.X;
						rectAux.Width = rect.Height;
						e.Graphics.DrawBeziers(boarderPen
							, new Point[]{new Point(rectAux.X , rectAux.Y + 1)
										  , new Point(rectAux.X + 7, rectAux.Y + rectAux.Height / 3)
										  , new Point(rectAux.X + 7, rectAux.Y + rectAux.Height * 2 / 3)
										  , new Point(rectAux.X, rectAux.Y + rectAux.Height - 1)});
						rect.X += 15;
						rect.Width -= 15;
					}
					#endregion
					// Remembered for the equal-teeth check of the next unit.
					previous = unit.Teeth;
				}
			}
			boarderPen.Dispose();
		}
		#endregion
		#region Core Functions
		/// <summary>
		/// Draw the region's teeth
		/// </summary>
		/// <param name="g">Graphics's object</param>
		/// <param name="teeth">Teeth's message</param>
		/// <param name="rectClient">Client rectangle</param>
		/// <param name="bRender">whether draw teeth</param>
		internal Size Render(Graphics g, ToothCollection teeth, Rectangle rectClient, bool bRender)
		{
			// nWidth and topHeight form the result; when bRender is false every layout stops after
			// computing nWidth, so the call only measures. When drawing, the corner and top/bottom
			// layouts lower topHeight by 2 plus the pen width, so the returned height is smaller
			// than the measured one. Any exception leaves the values computed so far.
			int nHeight = 0, nWidth = 0, topHeight = 0;
			try
			{
				if(teeth != null && teeth.Count > 0)
				{
					#region draw region
					int x, y;
					StringAlignment alignment;
					Rectangle rectToothList = rectClient;
					string[] strToothList;
					ChinSet[] chinSet;
					// BuildTeethData yields six label strings and six quadrant sets indexed 0 to
					// 5; when it returns false nothing is laid out and the size is zero.
					if(this.BuildTeethData(teeth, out strToothList, out chinSet))
					{//取得資料
						RegionShapes rs = this.CalcRegionShape(chinSet);//取得 Shape 型別
						#region 決定要顯示的數個部份
						// Pick which strings the layout uses: for Top, 0 and 2 are the left and
						// right labels and 1 sits centred between; Bottom does the same with 5, 3
						// and 4; Left stacks 0 over 5 and Right stacks 2 over 3; a corner uses one
						// string.
						int nFirst = 0, nSecond = 0, nThird = 0;
						switch(rs)
						{
							case RegionShapes.Top:
								nFirst = 0;
								nSecond = 2;
								nThird = 1;
								break;
							case RegionShapes.Bottom:
								nFirst = 5;
								nSecond = 3;
								nThird = 4;
								break;
							case RegionShapes.Left:
								nFirst = 0;
								nSecond = 5;
								nThird = 0;
								break;
							case RegionShapes.Right:
								nFirst = 2;
								nSecond = 3;
								nThird = 0;
								break;
							case RegionShapes.TopLeft:
								nFirst = 0;
								nSecond = nThird = 0;
								break;
							case RegionShapes.TopRight:
								nFirst = 2;
								nSecond = nThird = 0;
								break;
							case RegionShapes.BottomLeft:
								nFirst = 5;
								nSecond = nThird = 0;
								break;
							case RegionShapes.BottomRight:
								nFirst = 3;
								nSecond = nThird = 0;
								break;
							case RegionShapes.All:
								nFirst = nSecond = nThird = 0;
								break;
						}
						#endregion
						// Layouts with an upper and a lower row need two text lines. Example: a
						// line height of 12.3 and a 1-pixel pen give 13 * 2 + 4 + 4 + 1 = 35,
						// while a single row gives 13 + 4 + 1 = 18.
						if(RegionShapes.All == rs || RegionShapes.Left == rs || RegionShapes.Right == rs)
						{
							SizeF sizeChar = g.MeasureString("8", this.Font);
							topHeight = (int)Math.Ceiling(sizeChar.Height) * 2  + 2 * 2 + 4 + (int)(_pen.Width);																		
						}
						else
						{
							topHeight = (int)Math.Ceiling(g.MeasureString("8", this.Font).Height) + 2 * 2 + (int)_pen.Width;							
						}
						int[] widthArray = this.GetStringWidth(g, strToothList);
						// Centre the diagram vertically in the client rectangle; xt is its left
						// edge.
						int yt = rectToothList.Y + (rectToothList.Height - topHeight) / 2;
						int xt = rectToothList.X;
						switch(rs)
						{
							#region draw corner
							case RegionShapes.TopLeft:
							case RegionShapes.TopRight:
							case RegionShapes.BottomRight:
							case RegionShapes.BottomLeft:
							{
								// The vertical line sits right of the label for left corners,
								// which align text Far, and left of it for right corners.
								if(RegionShapes.TopLeft == rs || RegionShapes.BottomLeft == rs)
								{
									x = xt + widthArray[nFirst] + 2 * 2;
									alignment = StringAlignment.Far;
								}
								else
								{
									x = xt + 2;
									alignment = StringAlignment.Near;
								}
								// Label width plus 6 pixels for spacing and the line.
								nWidth = widthArray[nFirst] + 2 * 3;
								if(!bRender)
								{
									break;
								}
								g.DrawLine(_pen, x, yt, x, yt + topHeight);
								y = 2 + (int)_pen.Width;
								// The horizontal line lies at the bottom for top corners and 2
								// plus the pen width from the top for bottom corners.
								topHeight -= y;
								y = (RegionShapes.TopLeft == rs || RegionShapes.TopRight == rs)? topHeight : y;
								g.DrawLine(_pen, xt, yt + y, xt + nWidth, yt + y);
								if(RegionShapes.TopRight == rs || RegionShapes.BottomRight == rs)
								{
									// For right corners the label starts just past the vertical
									// line.
									xt = x + 2 + (int)_pen.Width;
								}
								rectToothList = new Rectangle(xt + 2, yt + 2 * 2, widthArray[nFirst], topHeight - 2);
								this.DrawTeeth(g, strToothList[nFirst], chinSet[nFirst], rectToothList, alignment);
								break;
							}
							#endregion
							#region draw top && bottom
							case RegionShapes.Top:
							case RegionShapes.Bottom:
								// With a middle string the vertical line runs through its centre.
								// Example: widths 20, 10 and 30 give x = xt + 25 and nWidth = 64;
								// with no middle string the same outer widths give x = xt + 24 and
								// nWidth = 58.
								if(widthArray[nThird] != 0)
								{
									x = xt + widthArray[nFirst] + widthArray[nThird] / 2;
									nWidth = widthArray[nFirst] + widthArray[nThird] + widthArray[nSecond] + 2 * 2;
								}
								else
								{
									x = xt + widthArray[nFirst] + 2 * 2;
									nWidth = widthArray[nFirst] + widthArray[nSecond] + 2 * 4;
								}
								if(!bRender)
								{
									break;
								}
								g.DrawLine(_pen, x, yt, x, yt + topHeight);
								y = 2 + (int)_pen.Width;
								topHeight -= y;
								// Top puts the horizontal line under the labels, Bottom above
								// them.
								y = (RegionShapes.Top == rs)? topHeight : y;
								g.DrawLine(_pen, xt, yt + y, xt + nWidth, yt + y);
								// The left label ends where the middle string starts, the middle
								// string is centred on the line and the right label follows it;
								// the middle string gets no quadrant set, so it is never split
								// into clickable cells.
								if(widthArray[nThird] != 0)
								{
									rectToothList = new Rectangle(x - widthArray[nThird] / 2 - widthArray[nFirst]
														, yt + 2 * 2, widthArray[nFirst], topHeight - 2);
									DrawTeeth(g, strToothList[nFirst], chinSet[nFirst], rectToothList , StringAlignment.Far);
									rectToothList.X = x - widthArray[nThird] / 2;
									rectToothList.Width = widthArray[nThird];
									DrawTeeth(g, strToothList[nThird], null, rectToothList , StringAlignment.Center);
									rectToothList.X += widthArray[nThird];
									rectToothList.Width = widthArray[nSecond];
									DrawTeeth(g, strToothList[nSecond], chinSet[nSecond], rectToothList, StringAlignment.Near);
								}
								else
								{
									rectToothList = new Rectangle(xt + 2, yt + 2 * 2, widthArray[nFirst], topHeight - 2);
									DrawTeeth(g, strToothList[nFirst], chinSet[nFirst], rectToothList , StringAlignment.Far);
									rectToothList.X = x + 2;
									rectToothList.Width = widthArray[nSecond];
									DrawTeeth(g, strToothList[nSecond], chinSet[nSecond], rectToothList , StringAlignment.Near);
								}
								break;
							#endregion
							#region draw left && right
							case RegionShapes.Right:
							case RegionShapes.Left:
								// nHeight holds the column width here, the wider of the two
								// stacked labels: widths 20 and 30 give 30 and nWidth 36.
								nHeight = Math.Max(widthArray[nFirst], widthArray[nSecond]);
								nWidth = nHeight + 2 * 3;
								if(!bRender)
								{
									break;
								}
								if(RegionShapes.Left == rs)
								{
									x = xt + nWidth - 2 - (int)_pen.Width;
									alignment = StringAlignment.Far;
								} else {
									x = xt + 2;
									alignment = StringAlignment.Near;
								}
								g.DrawLine(_pen, x, yt, x, yt + topHeight);
								// The horizontal line halves the height; the two labels fill the
								// halves above and below it.
								y = topHeight / 2;
								g.DrawLine(_pen, xt, yt + y, xt + nWidth, yt + y);
								if(RegionShapes.Right == rs)
								{
									xt = x + 2 + (int)_pen.Width;
								}
								rectToothList = new Rectangle(xt + 2, yt + 2 * 1, nHeight, y - 2);
								DrawTeeth(g, strToothList[nFirst], chinSet[nFirst], rectToothList, alignment);
								rectToothList.Y = yt + topHeight / 2 + 2 + (int)_pen.Width;
								DrawTeeth(g, strToothList[nSecond], chinSet[nSecond], rectToothList, alignment);
								break;
							#endregion
							#region All
							case RegionShapes.All:
								// The columns left and right of the vertical line must fit both
								// rows, with half of each row's middle string on either side.
								// Example: widths 20, 10, 15, 25, 0, 30 for strings 0 to 5 give
								// topWidthTemp = max(25, 30) = 30 and botWidthTemp = max(20, 25) =
								// 25, so nWidth = 59 and x = xt + 32.
								int nFirstWidthBeside = widthArray[1];
								int nSecondWidthBeside = widthArray[4];
								int topWidthTemp, botWidthTemp;
								topWidthTemp = Math.Max(widthArray[0] + nFirstWidthBeside / 2, widthArray[5] + nSecondWidthBeside / 2);
								botWidthTemp = Math.Max(widthArray[2] + nFirstWidthBeside / 2, widthArray[3] + nSecondWidthBeside / 2);
								if(0 != nFirstWidthBeside || 0 != nSecondWidthBeside)
								{
									nWidth = topWidthTemp + botWidthTemp + 4;
									x = xt + topWidthTemp + 2;									
								}
								else
								{
									nWidth = topWidthTemp + botWidthTemp + 2 * 4 + (int)_pen.Width;
									x = xt + topWidthTemp + 2 * 2;
								}
								if(bRender)
								{
									g.DrawLine(_pen, x, yt, x, yt + topHeight);
									y = topHeight / 2;
									g.DrawLine(_pen, xt, yt + y, xt + nWidth, yt + y);
									// Each row is laid out around x as left label, centred middle
									// string, right label: strings 0, 1, 2 above the line and 5,
									// 4, 3 below it.
									if(nFirstWidthBeside != 0 || nSecondWidthBeside != 0)
									{
										rectToothList = new Rectangle(x - nFirstWidthBeside / 2 - widthArray[0]
															, yt + 2 * 1, widthArray[0], y - 2);
										DrawTeeth(g, strToothList[0], chinSet[0], rectToothList, StringAlignment.Far);
										rectToothList.X = x - nFirstWidthBeside / 2;
										rectToothList.Width = nFirstWidthBeside;
										DrawTeeth(g, strToothList[1], null, rectToothList, StringAlignment.Center);
										rectToothList.X = x + nFirstWidthBeside / 2;
										rectToothList.Width = widthArray[2];
										DrawTeeth(g, strToothList[2], chinSet[2], rectToothList, StringAlignment.Near);

										rectToothList = new Rectangle(x - nSecondWidthBeside / 2 - widthArray[5]
														, yt + y + 2 * 1 + (int)_pen.Width, widthArray[5], y - 2);
										DrawTeeth(g, strToothList[5], chinSet[5], rectToothList, StringAlignment.Far);
										rectToothList.X = x - nSecondWidthBeside / 2;
										rectToothList.Width = widthArray[4];
										DrawTeeth(g, strToothList[4], null, rectToothList, StringAlignment.Center);
										rectToothList.X = x + nSecondWidthBeside / 2;
										rectToothList.Width = widthArray[3];
										DrawTeeth(g, strToothList[3], chinSet[3], rectToothList, StringAlignment.Near);
									}
									else
									{
										// Without middle strings, 0 and 5 stack left of the line
										// and 2 and 3 right of it.
										rectToothList = new Rectangle(xt + 2, yt + 2 * 1, topWidthTemp, y - 2);
										DrawTeeth(g, strToothList[0], chinSet[0], rectToothList, StringAlignment.Far);
										rectToothList.Y = yt + y + 2 * 1 + (int)_pen.Width;
										DrawTeeth(g, strToothList[5], chinSet[5], rectToothList, StringAlignment.Far);

										xt = x + 2 + (int)_pen.Width;
										rectToothList = new Rectangle(xt, yt + 2 * 1, botWidthTemp, y - 2);
										DrawTeeth(g, strToothList[2], chinSet[2], rectToothList, StringAlignment.Near);
										rectToothList.Y = yt + topHeight / 2 + 2 * 1 + (int)_pen.Width;
										DrawTeeth(g, strToothList[3], chinSet[3], rectToothList, StringAlignment.Near);
									}
								}
								break;
							#endregion
						}
					}
					#endregion
				}
			} 
			catch(Exception){}
			return new Size(nWidth, topHeight);

		}

		private char GetCharDiff(char ch)
		{
			if('1' <= ch && ch <= '9')
			{
				return '\uFEE0';
			}
			return '\uFEE0';
		}

		/// <summary>
		/// Selection sort by OriginData: each pass scans the items not yet queued, keeps the
		/// smallest (largest when bReverse) and queues it, and the list is then refilled in queue
		/// order. Among equal keys, items with IsOuter false come first in ascending order and
		/// IsOuter true first in descending order. A fresh ToothSet with OriginData 0 marks that no
		/// candidate is held yet.
		/// </summary>
		private void CharacterSort(ArrayList arraylist, bool bReverse)
		{
			Queue queue = new Queue();
			while(queue.Count < arraylist.Count)
			{
				ToothSet ts = new ToothSet();
				for(int i = 0 ;i < arraylist.Count ; i ++)
				{
					ToothSet tsTemp = (ToothSet)arraylist[i];
					if(queue.Contains(tsTemp))
					{
						continue;
					}
					if(ts.OriginData == 0)
					{
						ts = tsTemp;
						continue;
					}
					if((bReverse && ts.OriginData < tsTemp.OriginData) || (!bReverse && ts.OriginData > tsTemp.OriginData))
					{
						ts = tsTemp;
					}
					else if(ts.OriginData == tsTemp.OriginData)
					{
						if(bReverse && tsTemp.IsOuter || !bReverse && !tsTemp.IsOuter)
						{
							ts = tsTemp;
						}
					}
				}
				queue.Enqueue(ts);
			}
			arraylist.Clear();
			for(int i = 0 , count = queue.Count; i < count ; i ++)
			{
				arraylist.Add(queue.Dequeue());
			}
		}
		
		/// <summary>
		/// Visits two sets, 0 and 2 when bTop, otherwise 5 and 3, sorting each and following the
		/// run of neighbouring characters from its first item until a post tooth or a larger step;
		/// the run's last character is appended, with '～' before the second one. Example:
		/// characters 1, 2, 3, 5 in the first set and 1 in the second give "3～1". Both sets must be
		/// non-empty, since AlChin[0] is read unconditionally.
		/// </summary>
		private string BuildCenterString(ChinSet[] chinSet, ArrayList[] alCountedNumber, bool bTop)
		{
			string str = "";
			for(int i = 0 ; i < 3 ; i += 2)
			{
				int index = i;
				if(!bTop)
					index = chinSet.Length - i - 1;
				alCountedNumber[index].Clear();
				if(index == 2 || index == 3)
				{
					str += '～';
				}
				this.CharacterSort(chinSet[index].AlChin, false);
				ToothSet ts = (ToothSet)chinSet[index].AlChin[0];
				char chTemp = ts.Character;
				alCountedNumber[index].Add(chTemp);
				for(int j = 1 ; j < chinSet[index].AlChin.Count ; j ++)
				{
					ts = (ToothSet)chinSet[index].AlChin[j];
					if(!ts.IsPost && Math.Abs(ts.Character - chTemp) == 1)
					{
						chTemp = ts.Character;
						alCountedNumber[index].Add(chTemp);
					}
					else
					{
						str += chTemp;
						if(2 != i)
						{
							break;
						}
						CheckCenterString(index, bTop, ref str, alCountedNumber);
						break;
					}
				}
				if(chinSet[index].AlChin.Count == alCountedNumber[index].Count)
				{
					str += chTemp;
					if(2 == i)
					{
						CheckCenterString(index, bTop, ref str, alCountedNumber);
					}
				}
			}
			return str;
		}

		/// <summary>
		/// Called after the second run: when both the corner run (set 0 for top, 5 for bottom) and
		/// this run hold exactly one character, the string is emptied and both counts cleared, so
		/// single teeth 1 and 1 give "" rather than "1～1".
		/// </summary>
		private void CheckCenterString(int index, bool bTop, ref string strCenter, ArrayList[] alCountedNumber)
		{
			int nBotIndex = bTop ? 0 : 5;
			if(1 == alCountedNumber[nBotIndex].Count && 1 == alCountedNumber[index].Count)
			{
				strCenter = "";
				alCountedNumber[nBotIndex].Clear();
				alCountedNumber[index].Clear();
			}
		}

		/// <summary>
		/// Measures each label's width, rounded up to whole pixels, in the same order as the
		/// strings; Render reads a width of 0 as an absent string.
		/// </summary>
		private int[] GetStringWidth(Graphics g , string[] str)
		{
			StringFormat sf = new StringFormat(StringFormat.GenericDefault);
			sf.Alignment = StringAlignment.Near;
			int[] width = new int[str.Length];
			for(int i = 0 ; i < str.Length ; i ++)
			{
				width[i] = (int)Math.Ceiling(g.MeasureString(str[i], this.Font,  0, sf).Width);
			}
			return width;
		}

		/// <summary>
		/// Hand cursor over any registered tooth cell while marking is allowed, default cursor
		/// elsewhere.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(_bAllowMark && _al != null)
			{
				foreach(ToothArea ta in _al)
				{
					if(ta.Rect.Contains(e.X, e.Y))
					{
						this.Cursor = Cursors.Hand;
						return;
					}
				}
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// The first cell under the pointer toggles its tooth in Mark using a new ToothSite that
		/// carries only the jaw part and tooth type; the control is then invalidated, which redraws
		/// the highlight and rebuilds the cells, and ClickEvent is raised.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(_bAllowMark && _al != null)
			{
				foreach(ToothArea ta in _al)
				{
					if(ta.Rect.Contains(e.X, e.Y))
					{
						ToothSite ts = new ToothSite(ta.JawPart, ta.ToothType);
						if(_teethMark.Contain(ts))
						{
							_teethMark.Remove(ts);
						}
						else
						{
							_teethMark.Add(ts);
						}
						this.Invalidate();
						//FireEvent
						if(ClickEvent != null)
							this.ClickEvent(this, EventArgs.Empty);
						return;
					}
				}
			}
		}


		/// <summary>
		/// Draws one label either as a single string or, when marking is allowed, a quadrant set is
		/// given, _al exists and the label holds no '～', as one clickable cell per tooth.
		/// </summary>
		private void DrawTeeth(Graphics g, string str, ChinSet chinSet
					, Rectangle rect, StringAlignment sa)
		{
			StringFormat sf = new StringFormat(StringFormat.GenericDefault);
			bool bDrawCellStyle = _bAllowMark && str != null && chinSet != null && _al != null
									&& chinSet.AlChin.Count > 0 && str.IndexOf('～') < 0;
			sf.FormatFlags = StringFormatFlags.NoWrap;
			sf.Alignment = sa;
			sf.LineAlignment = StringAlignment.Center;
			if(bDrawCellStyle)
			{
				// Cells split the width evenly and the remainder goes one pixel each to the first
				// cells: 50 pixels for 3 teeth gives 17, 17 and 16.
				int nCellWidth = rect.Width / chinSet.AlChin.Count;
				int nRestWidth = rect.Width % chinSet.AlChin.Count;
				int nX = 0;
				StringFormat sfCenter = new StringFormat();
				sfCenter.Alignment = StringAlignment.Center;
				sfCenter.LineAlignment = StringAlignment.Center;
				Brush brush;
				int nIndexChar = 0;
				foreach(ToothSet ts in chinSet.AlChin)
				{
					Rectangle rectCell = rect;
					rectCell.X += nX;
					rectCell.Width = nCellWidth;
					if(nRestWidth > 0)
					{
						rectCell.Width += 1;
						nRestWidth --;
					}
					nX += rectCell.Width;
					ToothArea taTemp = new ToothArea(ts, rectCell);
					// Registering the cell here is what makes it clickable until the next paint.
					_al.Add(taTemp);
					if(_teethMark.Contain(taTemp))
					{
						g.FillRectangle(SystemBrushes.Highlight, rectCell);
						brush = SystemBrushes.HighlightText;
					}
					else
					{
						brush = _brush;
					}
					// One character of the label per tooth, in AlChin order, so the label must be
					// at least as long as the set.
					g.DrawString(str.Substring(nIndexChar, 1), this.Font, brush, rectCell, sfCenter);
					nIndexChar ++;
				}
			}
			else
			{
				g.DrawString(str, this.Font, _brush, rect, sf);
			}
			sf.Dispose();
		}

		/// <summary>
		/// The result is based only on the quadrant sets 0, 2, 3 and 5, each one corner. Diagonal
		/// corners always give All; two neighbouring corners give a side, as in RenderRegion.
		/// </summary>
		private RegionShapes CalcRegionShape(ChinSet[] cs)
		{
			// Any three corners include a diagonal pair and so give All, and no corners give 0.
			// For the side results, the OR of two corners must equal the matching Top, Bottom,
			// Left or Right value that Render switches on.
			RegionShapes rsFirst = 0 < cs[0].AlChin.Count ? RegionShapes.TopLeft : 0;
			RegionShapes rsSecond = 0 < cs[2].AlChin.Count ? RegionShapes.TopRight : 0;
			RegionShapes rsThird = 0 < cs[3].AlChin.Count ? RegionShapes.BottomRight : 0;
			RegionShapes rsFourth = 0 < cs[5].AlChin.Count ? RegionShapes.BottomLeft : 0;
			if(0 != rsFirst && 0 != rsThird)
			{
				return RegionShapes.All;
			}
			if(0 != rsSecond && 0 != rsFourth)
			{
				return RegionShapes.All;
			}
			return rsFirst | rsSecond | rsThird | rsFourth;
		}
		#endregion
	}
}
