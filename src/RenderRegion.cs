/*
 * Draws a row of site units into a clipped rectangle and returns the size it used. Draw walks the
 * units, advancing a working rectangle past each piece: optional bracket curves, a line diagram of
 * teeth through Render, and the unit's appendix and disease text. Render asks BuildTeethData for
 * the strings indexed 0 to 5 and four ChinSet groups, classifies the groups with CalcRegionShape,
 * then measures and places lines and strings for that shape using GetStringWidth and DrawTeeth.
 * Pen, brush and gap are fields that Draw or the public Render overload set before the internal
 * Render reads them, so calls on one instance share that state. In paginate modes both methods
 * compute sizes without drawing. CharacterSort, BuildCenterString and CheckCenterString turn
 * sorted runs of characters from ChinSet groups into a short string.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Drawing;

namespace GarreRen.AllaRa
{
	public partial class RenderRegion
	{
        /// <summary>
        /// _pen and _brush start with the region foreground colour. Draw or the public Render
        /// overload replaces them per call, and the internal Render and DrawTeeth draw with
        /// whatever they hold.
        /// </summary>
        Pen				_pen;
		Brush			_brush;
        Font            _font;
        /// <summary>
        /// Draw sets this from each unit in turn, so after Draw returns it holds the last unit's
        /// value.
        /// </summary>
        bool            _bSeries;

        /// <summary>
        /// Backed by the same _font that Render measures and draws with, so changing it affects
        /// both the unit text and the teeth diagram.
        /// </summary>
        public Font RegionFont
        {
            get { return _font; }
            set { _font = value; }
        }

        public bool Series
        {
            get { return _bSeries; }
            set { _bSeries = value; }
        }

        /// <summary>
        /// CalcRegionShape checks only whether each of the first four groups' AlChin lists is
        /// empty. BuildCenterString sorts and scans AlChin.
        /// </summary>
        private struct ChinSet
        {
            private ArrayList alChin;
            private bool bContainOne;

            public ArrayList AlChin
            {
                get { return alChin; }
                set { alChin = value; }
            }

            public bool ContainOne
            {
                get { return bContainOne; }
                set { bContainOne = value; }
            }
        }

        /// <summary>
        /// CharacterSort orders these by OriginData and breaks ties on IsOuter. BuildCenterString
        /// reads Character and IsPost.
        /// </summary>
        private struct CharacterSet
        {
            private bool bPost;
            private char character;
            private bool bOuter;
            private char originData;

            /// <summary>
            /// Copies all four fields. Because this is a struct, plain assignment gives the same
            /// result.
            /// </summary>
            public CharacterSet(CharacterSet source)
            {
                this.bPost = source.bPost;
                this.character = source.character;
                this.bOuter = source.bOuter;
                this.originData = source.originData;
            }

            public bool IsPost
            {
                get { return bPost; }
                set { bPost = value; }
            }

            public char Character
            {
                get { return character; }
                set { character = value; }
            }

            public bool IsOuter
            {
                get { return bOuter; }
                set { bOuter = value; }
            }

            public char OriginData
            {
                get { return originData; }
                set { originData = value; }
            }
        }

        /// <summary>
        /// Spacing between lines and text. Render sets it to 0.2 for print modes, and that value
        /// stays on the field for every later call on this instance.
        /// </summary>
        private float _gap = 2f;

        /// <summary>Initialize.</summary>
        public RenderRegion(Font font)
		{
            _font = font;
			// Pen and brush come from the same scheme entry. Draw and Render replace them before
			// drawing.
			_pen = ColorScheme.GetPen(EffectiveShapes.RegionFore);
			_brush = ColorScheme.GetBrush(EffectiveShapes.RegionFore);
		}

		/// <summary>
		/// Lays units out left to right inside rectClient and returns the width summed over every
		/// piece, with the height of the tallest piece. The brush draws the text, while the pen
		/// draws the brackets and is the base for the diagram pen.
		/// </summary>
		public SizeF Draw(Graphics g, SiteUnitCollection sus, Brush brush, Pen pen, RectangleF rectClient, bool bRemainingRoot, KarteRenderType krt)
		{
            RectangleF rectSite = rectClient;
			SizeF returnSize = new SizeF();

            // Print modes start from the typographic format, which lacks the extra padding of the
            // default one, so measured widths stay tight on paper.
            StringFormat sf = new StringFormat(GlobalMethod.IsPrintKarte(krt) ? StringFormat.GenericTypographic : StringFormat.GenericDefault);
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;

            ToothCollection tcOld = null;

            // The caller's clip is saved here and restored before returning, so any drawing that
            // spills past rectClient is cut off.
            Stack sc = new Stack();
            sc.Push(g.Clip);
            g.Clip = new Region(rectClient);

            // Width reserved for one bracket curve. An auxiliary unit uses it twice, once before
            // and once after its content, so it costs 6 units in print and 30 otherwise.
            int nDiffWid = GlobalMethod.IsPrintKarte(krt) ? 3 : 15;

            for (int i = 0; i < sus.Count; i++)
            {
                this.Series = sus[i].Series;

                SiteUnit su = sus[i];

                // The opening curve has its control points left of its ends. Render types other
                // than Print and Render draw no curve but still reserve the width.
                if (su.Auxiliary)
                {
			        switch (krt)
			        {
				        case KarteRenderType.Print:
                            g.DrawBeziers(pen, new PointF[] { new PointF(rectSite.X + 2f, rectSite.Y), new PointF(rectSite.X + 0.5f, rectSite.Y + rectSite.Height / 3), new PointF(rectSite.X + 0.5f, rectSite.Y + rectSite.Height * 2 / 3), new PointF(rectSite.X + 2f, rectSite.Y + rectSite.Height) });
					        break;
				        case KarteRenderType.Render:
                            g.DrawBeziers(pen, new Point[] { new Point((int)rectSite.X + 10, (int)rectSite.Y + 1), new Point((int)rectSite.X + 3, (int)rectSite.Y + (int)rectSite.Height / 3), new Point((int)rectSite.X + 3, (int)rectSite.Y + (int)rectSite.Height * 2 / 3), new Point((int)rectSite.X + 10, (int)rectSite.Y + (int)rectSite.Height - 1) });
					        break;
			        }

                    rectSite.X += nDiffWid;
                    rectSite.Width -= nDiffWid;

                    returnSize.Width += nDiffWid;
                }

                // The diagram is drawn only for auxiliary units or when the teeth differ from the
                // previous unit's. A run of units with equal teeth therefore shows one diagram
                // followed by each unit's text.
                if (su.Auxiliary || (false == (su.Teeth.Equal(tcOld))))
			    {
                    // On screen with bRemainingRoot set, the diagram is drawn in red using a new
                    // pen of the caller's width. Otherwise it uses the caller's own pen and brush.
                    if (false == (GlobalMethod.IsPrintKarte(krt)) && bRemainingRoot)
                    {
                        this._brush = Brushes.Red;
                        this._pen = new Pen(this._brush, pen.Width);
                    }
                    else
                    {
                        this._brush = brush;
                        this._pen = pen;
                    }

					SizeF subSize = this.Render(g, su.Teeth, rectSite, krt);
                    // Print adds 2 units of space after the diagram.
                    if (GlobalMethod.IsPrintKarte(krt)) subSize.Width += 2;

					rectSite.X += subSize.Width;
					rectSite.Width -= subSize.Width;

                    returnSize.Width += subSize.Width;
                    // The running height is rounded up before it is compared, so a text height of
                    // 14.2 becomes 15 when set against a diagram 14 high.
                    returnSize.Height = System.Math.Max((int)System.Math.Ceiling(returnSize.Height), subSize.Height);
			    }

                string s = su.Appendix;
                s += su.DiseaseUnitList.GetDiseaseText();

                // A separator goes after the text unless this is the last unit or the next unit is
                // auxiliary, since an auxiliary unit opens with its own bracket.
                if( i < sus.Count - 1 )
                {
                    if (!sus[i + 1].Auxiliary)
                        s += "\x2192";
                }

				// In paginate modes the text is only measured, so the returned size matches what
				// drawing would use.
				if (false==GlobalMethod.IsPaginate(krt))
					g.DrawString(s, RegionFont, brush, rectSite, sf);
                // The large 10000 layout width keeps ordinary text on one line while measuring.
                SizeF sizeString = g.MeasureString(s, RegionFont, 10000, sf);

                // Rounding up, for example 41.3 to 42, keeps the next piece from overlapping this
                // text.
                int nWidth = (int)System.Math.Ceiling(sizeString.Width);
                rectSite.X += nWidth;
                rectSite.Width -= nWidth;
                returnSize.Height = System.Math.Max(returnSize.Height, sizeString.Height);
                returnSize.Width += nWidth;

                // The closing curve starts at the end of the text and bulges right, mirroring the
                // opening one.
                if (su.Auxiliary)
                {
			        switch (krt)
			        {
				        case KarteRenderType.Print:
                            g.DrawBeziers(pen, new PointF[] { new PointF(rectSite.X, rectSite.Y), new PointF(rectSite.X + 1.5f, rectSite.Y + rectSite.Height / 3), new PointF(rectSite.X + 1.5f, rectSite.Y + rectSite.Height * 2 / 3), new PointF(rectSite.X, rectSite.Y + rectSite.Height) });
					        break;
				        case KarteRenderType.Render:
                            g.DrawBeziers(pen, new Point[] { new Point((int)rectSite.X, (int)rectSite.Y + 1), new Point((int)rectSite.X + 7, (int)rectSite.Y + (int)rectSite.Height / 3), new Point((int)rectSite.X + 7, (int)rectSite.Y + (int)rectSite.Height * 2 / 3), new Point((int)rectSite.X, (int)rectSite.Y + (int)rectSite.Height - 1) });
					        break;
			        }

                    rectSite.X += nDiffWid;
                    rectSite.Width -= nDiffWid;

                    returnSize.Width += nDiffWid;
                }

                // Remembered so the next unit can skip a diagram that would be the same.
                tcOld = su.Teeth;
            }

            g.Clip = (Region)sc.Pop();
            sf.Dispose();

            return returnSize;
        }

        /// <summary>
        /// Sets the pen and brush fields and then renders. The fields keep these values after the
        /// call.
        /// </summary>
        public SizeF Render(Graphics g, ToothCollection teeth, Brush brush, Pen pen, RectangleF rectClient, KarteRenderType krt)
		{
		    this._pen = pen;
		    this._brush = brush;

		    return Render(g, teeth, rectClient, krt);
		}

        /// <summary>
        /// Returns the diagram width (plus 1 in print modes) and its height. If the teeth are null,
        /// the result is width 0 (1 in print) and height 0.
        /// </summary>
        internal SizeF Render(Graphics g, ToothCollection teeth, RectangleF rectClient, KarteRenderType krt)
        {
            float height = 0;
            float translateWidth = 0;

            // If anything throws, the method still returns the width and height reached up to that
            // point.
            try
            {
                if (teeth != null)
                {
                    int t = 0; int x = 0; int y = 0;
                    float width = 0;
                    StringAlignment alignment = StringAlignment.Near;

                    RectangleF rect = rectClient;

                    if (GlobalMethod.IsPrintKarte(krt)) this._gap = 0.2f;

                    string[] str;
                    ChinSet[] cs;
                    // When BuildTeethData returns false, nothing is drawn and the width reduces to
                    // the print padding.
                    if (!this.BuildTeethData(teeth, out str, out cs))
                    {
                        return new SizeF(width + ((GlobalMethod.IsPrintKarte(krt)) ? 1 : 0), height);
                    }
                    
                    RegionShapes rs = this.CalcRegionShape(cs);

                    // t, x and y index str for the left or only, right, and middle strings. For
                    // example, Top uses str[0], str[1] and str[2], while Bottom uses str[5],
                    // str[4] and str[3]. The All case indexes str directly.
                    switch (rs)
                    {
                        case RegionShapes.Top:
                            t = 0; x = 2; y = 1;
                            break;
                        case RegionShapes.Bottom:
                            t = 5; x = 3; y = 4;
                            break;
                        case RegionShapes.Left:
                            t = 0; x = 5;
                            break;
                        case RegionShapes.Right:
                            t = 2; x = 3;
                            break;
                        case RegionShapes.TopLeft:
                            t = 0;
                            break;
                        case RegionShapes.TopRight:
                            t = 2;
                            break;
                        case RegionShapes.BottomLeft:
                            t = 5;
                            break;
                        case RegionShapes.BottomRight:
                            t = 3;
                            break;
                        case RegionShapes.All:
                            break;
                    }

                    // Shapes with two rows get two text heights. With a text height of 12, a gap
                    // of 2 and a pen width of 1, that is 24+4+1=29, against 12+4+1=17 for one row.
                    if (RegionShapes.All == rs || RegionShapes.Left == rs || RegionShapes.Right == rs)
                    {
                        SizeF charHeight = g.MeasureString("8", this._font);
                        height = (charHeight.Height * 2) + this._gap * 2 + this._pen.Width;
                    }
                    else
                    {
                        height = g.MeasureString("8", this._font).Height + this._gap * 2 + this._pen.Width;
                    }

                    float[] strWidth = this.GetStringWidth(g, this._font, str);
                    

                    // The diagram is centred vertically in the given rectangle.
                    float templeteY = rect.Y + (rect.Height - height) / 2;
                    float templetX = rect.X;

                    switch (rs)
                    {
                        // Corner shapes have one string and an L of two lines. On left shapes the
                        // vertical line sits right of the text, which is aligned Far. On right
                        // shapes the line is at the start and the text follows it.
                        case RegionShapes.TopLeft:
                        case RegionShapes.TopRight:
                        case RegionShapes.BottomRight:
                        case RegionShapes.BottomLeft:
                            float templateX = 0;

                            if (RegionShapes.TopLeft == rs || RegionShapes.BottomLeft == rs)
                            {
                                templateX = templetX + strWidth[t] + this._gap * 2f;
                                alignment = StringAlignment.Far;
                            }
                            else
                            {
                                templateX = templetX + _gap;
                                alignment = StringAlignment.Near;
                            }

                            // Total width is the text width plus three gaps. For example, text
                            // width 20 with gap 2 gives 26.
                            translateWidth = strWidth[t] + this._gap * 3;

                            // Paginate stops here, before height is reduced, so a paginate pass
                            // returns a larger height than a drawing pass for this shape.
                            if (GlobalMethod.IsPaginate(krt)) break;

                            g.DrawLine(this._pen, templateX, templeteY, templateX, templeteY + height);

                            // The horizontal line goes at the bottom for top shapes and just below
                            // the top edge for bottom shapes.
                            float y2 = this._gap + this._pen.Width;
                            height -= y2;

                            y2 = (RegionShapes.TopLeft == rs || RegionShapes.TopRight == rs) ? height : y2;
                            g.DrawLine(this._pen, templetX, templeteY + y2, templetX + translateWidth, templeteY + y2);

                            // For right shapes the text starts past the vertical line and pen.
                            if (RegionShapes.TopRight == rs || RegionShapes.BottomRight == rs)
                            {
                                templetX = templateX + this._gap + this._pen.Width;
                            }

                            RectangleF rectString = new RectangleF(templetX + this._gap, templeteY + this._gap * 2, strWidth[t], height - this._gap);

                            this.DrawTeeth(g, str[t], this._font, rectString, alignment);


                            break;
                        case RegionShapes.Top:
                        case RegionShapes.Bottom:
                            float templateX2 = 0;

                            // With a middle string, the vertical line runs through its centre. For
                            // example, widths t=20, y=10, x=30 with gap 2 give templateX2 = X+25
                            // and a total width of 64. Without a middle string the line sits at
                            // X+24 and the total width is 58.
                            if (0 != strWidth[y])
                            {
                                templateX2 = templetX + strWidth[t] + strWidth[y] / 2;
                                translateWidth = strWidth[t] + strWidth[y] + strWidth[x] + this._gap * 2;
                            }
                            else
                            {
                                templateX2 = templetX + strWidth[t] + this._gap * 2;
                                translateWidth = strWidth[t] + strWidth[x] + this._gap * 4;
                            }

                            if (GlobalMethod.IsPaginate(krt)) break;

                            g.DrawLine(this._pen, templateX2, templeteY, templateX2, templeteY + height);

                            y2 = this._gap + this._pen.Width;
                            height -= y2;

                            y2 = (RegionShapes.Top == rs) ? height : y2;
                            g.DrawLine(this._pen, templetX, templeteY + y2, templetX + translateWidth, templeteY + y2);

                            if (0 != strWidth[y])
                            {
                                // Three strings are placed side by side: left string ending where
                                // the middle begins, the middle centred on the line, and the right
                                // string after it.
                                RectangleF rectString1 = new RectangleF(templateX2 - strWidth[y] / 2 - strWidth[t], templeteY + this._gap * 2, strWidth[t], height - this._gap);
                                this.DrawTeeth(g, str[t], this._font, rectString1, StringAlignment.Far);

                                rectString1.X = templateX2 - strWidth[y] / 2;
                                rectString1.Width = strWidth[y];
                                this.DrawTeeth(g, str[y], this._font, rectString1, StringAlignment.Center);

                                rectString1.X += strWidth[y];
                                rectString1.Width = strWidth[x];
                                this.DrawTeeth(g, str[x], this._font, rectString1, StringAlignment.Near);
                            }
                            else
                            {
                                // Two columns are placed either side of the vertical line.
                                RectangleF rectString2 = new RectangleF(templetX + this._gap, templeteY + this._gap * 2, strWidth[t], height - this._gap);
                                this.DrawTeeth(g, str[t], this._font, rectString2, StringAlignment.Far);

                                rectString2.X = templateX2 + this._gap;
                                rectString2.Width = strWidth[x];
                                this.DrawTeeth(g, str[x], this._font, rectString2, StringAlignment.Near);
                            }
                            break;
                        case RegionShapes.Right:
                        case RegionShapes.Left:
                            // The int cast truncates the wider of the two strings, for example
                            // 23.5 to 23.
                            int twidth = (int)System.Math.Max(strWidth[t], strWidth[x]);
                            translateWidth = twidth + _gap * 3;

                            if (GlobalMethod.IsPaginate(krt)) break;

                            if (RegionShapes.Left == rs)
                            {
                                // For Left the vertical line sits at the right edge and text is
                                // aligned Far. For Right it sits at the start and text is aligned
                                // Near.
                                templateX2 = templetX + translateWidth - _gap - this._pen.Width;
                                alignment = StringAlignment.Far;
                            }
                            else
                            {
                                templateX2 = templetX + _gap;
                                alignment = StringAlignment.Near;
                            }

                            g.DrawLine(this._pen, templateX2, templeteY, templateX2, templeteY + height);

                            // The horizontal line splits the height into two rows: str[t] above
                            // and str[x] below.
                            float yHalf = height / 2;
                            g.DrawLine(this._pen, templetX, templeteY + yHalf, templetX + translateWidth, templeteY + yHalf);

                            if (RegionShapes.Right == rs)
                            {
                                templetX = templateX2 + this._gap + this._pen.Width;
                            }

                            rectString = new RectangleF(templetX, templeteY + this._gap, translateWidth - this._gap, yHalf - this._gap);

                            this.DrawTeeth(g, str[t], this._font, rectString, alignment);

                            rectString.Y = templeteY + height / 2 + this._gap + this._pen.Width;

                            this.DrawTeeth(g, str[x], this._font, rectString, alignment);
                            break;
                        case RegionShapes.All:
                            // str[1] and str[4] are the middle strings. The left half must fit a
                            // left string plus half of its middle string. For example, s0=20,
                            // s1=10, s5=16, s4=0 give max(25, 16) = 25.
                            float widthOutRightTop = strWidth[1];
                            float widthOutLeftTop = strWidth[4];

                            width = System.Math.Max(strWidth[0] + widthOutRightTop / 2, strWidth[5] + widthOutLeftTop / 2);
                            float rightWidth = System.Math.Max(strWidth[2] + widthOutRightTop / 2, strWidth[3] + widthOutLeftTop / 2);

                            // When either middle string has width, the vertical line runs through
                            // the middles with single gaps. Otherwise both sides get two gaps plus
                            // the pen width.
                            if (0 != widthOutRightTop || 0 != widthOutLeftTop)
                            {
                                translateWidth = width + rightWidth + this._gap * 2f;
                                templateX2 = templetX + width + this._gap;
                            }
                            else
                            {
                                translateWidth = width + rightWidth + this._gap * 4f + this._pen.Width;
                                templateX2 = templetX + width + this._gap * 2f;
                            }

                            if (GlobalMethod.IsPaginate(krt)) break;

                            g.DrawLine(this._pen, templateX2, templeteY, templateX2, templeteY + height);

                            float yHalf2 = height / 2;
                            g.DrawLine(this._pen, templetX, templeteY + yHalf2, templetX + translateWidth, templeteY + yHalf2);

                            // Each row holds three strings centred on the vertical line: the top
                            // row str[0], str[1], str[2], and the bottom row str[5], str[4],
                            // str[3].
                            if (0 != widthOutRightTop || 0 != widthOutLeftTop)
                            {
                                rectString = new RectangleF(templateX2 - widthOutRightTop / 2 - strWidth[0], templeteY + this._gap, strWidth[0], yHalf2 - this._gap);
                                this.DrawTeeth(g, str[0], this._font, rectString, StringAlignment.Far);

                                rectString.X = templateX2 - widthOutRightTop / 2;
                                rectString.Width = widthOutRightTop;
                                this.DrawTeeth(g, str[1], this._font, rectString, StringAlignment.Center);

                                rectString.X = templateX2 + widthOutRightTop / 2;
                                rectString.Width = strWidth[2];
                                this.DrawTeeth(g, str[2], this._font, rectString, StringAlignment.Near);


                                rectString = new RectangleF(templateX2 - widthOutLeftTop / 2 - strWidth[5], templeteY + yHalf2 + this._gap + this._pen.Width, strWidth[5], yHalf2 - this._gap);
                                this.DrawTeeth(g, str[5], this._font, rectString, StringAlignment.Far);

                                rectString.X = templateX2 - widthOutLeftTop / 2;
                                rectString.Width = strWidth[4];
                                this.DrawTeeth(g, str[4], this._font, rectString, StringAlignment.Center);

                                rectString.X = templateX2 + widthOutLeftTop / 2;
                                rectString.Width = strWidth[3];
                                this.DrawTeeth(g, str[3], this._font, rectString, StringAlignment.Near);
                            }
                            else
                            {
                                // Without middles, the left column holds str[0] over str[5]
                                // aligned Far, and the right column holds str[2] over str[3]
                                // aligned Near.
                                rectString = new RectangleF(templetX + this._gap, templeteY + this._gap, width, yHalf2 - this._gap);
                                this.DrawTeeth(g, str[0], this._font, rectString, StringAlignment.Far);

                                rectString.Y = templeteY + yHalf2 + this._gap + this._pen.Width;

                                this.DrawTeeth(g, str[5], this._font, rectString, StringAlignment.Far);

                                templetX = templateX2 + this._gap + this._pen.Width;
                                rectString = new RectangleF(templetX, templeteY + this._gap, rightWidth, yHalf2 - this._gap);
                                this.DrawTeeth(g, str[2], this._font, rectString, StringAlignment.Near);

                                rectString.Y = templeteY + height / 2 + this._gap + this._pen.Width;

                                this.DrawTeeth(g, str[3], this._font, rectString, StringAlignment.Near);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }

            return new SizeF(translateWidth + ((GlobalMethod.IsPrintKarte(krt)) ? 1 : 0), height);
        }

        private char GetCharDiff(char ch)
        {
            // Returns the same char constant for every ch.
            if ('1' > ch || ch > '9') return (char)0xFEE0;
            return (char)0xFEE0;
        }

        private char GetPostDiff()
        {
            return '\u242F';
        }

        /// <summary>
        /// Selection sort through a queue. Each pass picks, from the entries not yet queued, the
        /// one with the smallest OriginData, or the largest when bReverse is set. The list is then
        /// refilled in the order picked.
        /// </summary>
        private void CharacterSort(ArrayList arraylist, bool bReverse)
        {
            Queue queue = new Queue();

            while (queue.Count < arraylist.Count)
            {
                CharacterSet csMAX = new CharacterSet();

                for (int i = 0; i < arraylist.Count; i++)
                {
                    CharacterSet cs = (CharacterSet)arraylist[i];

                    if (false == queue.Contains(cs))
                    {
                        // An OriginData of 0 on csMAX means nothing has been picked yet in this
                        // pass.
                        if (0 == csMAX.OriginData || (bReverse && csMAX.OriginData < cs.OriginData) || (false == bReverse && csMAX.OriginData > cs.OriginData))
                        {
                            csMAX = cs;
                        }
                        else if (csMAX.OriginData == cs.OriginData)
                        {
                            // On equal OriginData, ascending order prefers an entry that is not
                            // outer and reverse order prefers an outer one, the later such entry
                            // winning.
                            if ((bReverse && cs.IsOuter) || (false == bReverse && false == cs.IsOuter))
                            {
                                csMAX = cs;
                            }
                        }
                    }
                }

                queue.Enqueue(csMAX);
            }

            arraylist.Clear();
            int length = queue.Count;

            for (int i = 0; i < length; i++)
            {
                arraylist.Add((CharacterSet)queue.Dequeue());
            }
        }

        /// <summary>
        /// For the first two groups when bTop is set, or the last two otherwise, this appends the
        /// end character of each group's leading run of consecutive characters. A separator goes
        /// before the second group's character. alCountedNumber[j] records the run, and the string
        /// is cleared when both runs hold one character.
        /// </summary>
        private string BuildCenterString(ChinSet[] chinSet, ArrayList[] alCountedNumber, bool bTop)
        {
            string str = "";

            for (int i = 0; i < 2; i++)
            {
                int j = i;
                // When bTop is false and there are four groups, j takes 3 and then 2.
                if (false == bTop) j = chinSet.Length - i - 1;

                alCountedNumber[j].Clear();

                // Indices 1 and 2 are always the second group visited, so the literal separator
                // falls between the two characters.
                if (1 == j || 2 == j)
                {
                    str += "～";
                }

                CharacterSort(chinSet[j].AlChin, false);

                // AlChin must hold at least one entry here.
                CharacterSet cs = (CharacterSet)chinSet[j].AlChin[0];
                char character = cs.Character;

                alCountedNumber[j].Add(character);

                for (int k = 1; k < chinSet[j].AlChin.Count; k++)
                {
                    cs = (CharacterSet)chinSet[j].AlChin[k];

                    // A run continues while the entry is not post and its character differs from
                    // the last by exactly 1. For example, '3','4','5' is one run ending at '5',
                    // while '3','5' stops at '3'.
                    if (!cs.IsPost && Math.Abs(cs.Character - character) == 1)
                    {
                        character = cs.Character;
                        alCountedNumber[j].Add(character);
                    }
                    else
                    {
                        str += character;

                        if (1 == i)
                        {
                            CheckCenterString(j, bTop, ref str, alCountedNumber);
                        }
                        break;
                    }
                }

                // Reached only when the loop ran through every entry without a break, that is,
                // when the whole list is one run.
                if (chinSet[j].AlChin.Count == alCountedNumber[j].Count)
                {
                    str += character;

                    if (1 == i)
                        CheckCenterString(j, bTop, ref str, alCountedNumber);

                }
            }

            return str;
        }

        /// <summary>
        /// Compares against the group visited first in BuildCenterString: index-1 for top, index+1
        /// otherwise. When both runs hold one character, the string built so far and both counts
        /// are cleared.
        /// </summary>
        private void CheckCenterString(int index, bool bTop, ref string strCenter, ArrayList[] alCountedNumber)
        {
            int nextIndex = bTop ? index - 1 : index + 1;

            if (1 == alCountedNumber[nextIndex].Count && 1 == alCountedNumber[index].Count)
            {
                strCenter = "";

                alCountedNumber[nextIndex].Clear();
                alCountedNumber[index].Clear();
            }
        }

		/// <summary>
		/// Measures each string with no layout width and rounds up, for example 13.2 to 14. Callers
		/// compare these whole numbers against 0 to decide whether a middle string is present.
		/// </summary>
		private float[] GetStringWidth(Graphics g, Font font, String[] str)
		{
            StringFormat strFormat = new StringFormat();
            strFormat.Alignment = System.Drawing.StringAlignment.Near;

			float[] width = new float[str.Length];
			
			for (int i = 0; i < str.Length; i++)
			{
				width[i] = g.MeasureString(str[i], font, 0, strFormat).Width;
                width[i] = (float)System.Math.Ceiling(width[i]);
			}

			return width;
		}

        /// <summary>
        /// Draws with the _brush field, without wrapping and centred vertically, so text wider than
        /// rect is cut rather than moved to a second line.
        /// </summary>
        private void DrawTeeth(Graphics g, String str, Font font, RectangleF rect, StringAlignment sa)
        {
            StringFormat strFormat = new StringFormat();
            strFormat.FormatFlags = StringFormatFlags.NoWrap;
            strFormat.Alignment = sa;
            strFormat.LineAlignment = StringAlignment.Center;

            g.DrawString(str, font, this._brush, rect, strFormat);
            strFormat.Dispose();
        }

        /// <summary>
        /// Each non-empty group adds a bit: 1, 2, 4 or 8. Non-empty groups 0 and 2, or 1 and 3,
        /// give All. Otherwise the bits are summed; for example, only groups 0 and 1 non-empty
        /// gives 3.
        /// </summary>
        private RegionShapes CalcRegionShape(ChinSet[] cs)
        {
            RegionShapes v1 = (RegionShapes)((0 < cs[0].AlChin.Count) ? 1 : 0);
            RegionShapes v2 = (RegionShapes)((0 < cs[1].AlChin.Count) ? 2 : 0);
            RegionShapes v3 = (RegionShapes)((0 < cs[2].AlChin.Count) ? 4 : 0);
            RegionShapes v4 = (RegionShapes)((0 < cs[3].AlChin.Count) ? 8 : 0);

            if (v1 != 0 && v3 != 0) return RegionShapes.All;
            if (v2 != 0 && v4 != 0) return RegionShapes.All;

            return (RegionShapes)((int)v1 + (int)v2 + (int)v3 + (int)v4);
        }
	}
}
