/*
 * Prints a national insurance claim summary one page per call and builds the monthly claim files
 * for every patient. The print-page handler moves through a fixed sequence of sections. Flags on
 * the summary form object record which sections are done, and the fields _iPrint, _iPrint2, _iPage
 * and the _iScore/_iCount/_iAmount pairs let a section pick up on the next page where it stopped.
 * The batch methods load each patient into one reused PatientData, write files through _pr and
 * report to _progress. Late claims temporarily repoint the shared _dtTarget month while they are
 * generated.
 */
using static GarreRen.AllaRa.Karte;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
    public partial class FrameForm : Form
    {
        /// <summary>
        /// Each call draws exactly one page, taking the first section that is not yet done. Every
        /// branch returns right after its page. e.HasMorePages tells the framework whether to call
        /// the handler again. Printing has to start with the form's flags cleared and the counters
        /// at zero; the final fall-through resets the counters but not the flags.
        /// </summary>
        private void NationalInsuranceSummary_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The same form object is fetched on every call, so the Print... flags set below carry
            // over from one page to the next.
            NationalInsuranceSummaryForm nisf = _pr.GetNationalInsuranceSummaryForm();
            Font tf;
            StringFormat sf;
            Rectangle rect;
            int y = e.MarginBounds.Y;

            // Set to true up front so the special-public branch can return in the middle of a list
            // and still get another page; only the final fall-through sets it to false.
            e.HasMorePages = true;

            tf = new Font(Global.Setting.PrintFontName, Global.Setting.PrintFontPoint * 2);
            sf = new StringFormat(StringFormat.GenericTypographic);
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;
            // Fixed 600 by 40 title box at the top-left margin; the title is centred in it.
            rect = new Rectangle(e.MarginBounds.X, e.MarginBounds.Y, 600, 40);

            string strHead = Util.EraYearMonth(_dtTarget) + "診療分";

            // National insurance sections come in three pairs: own city, other cities, and the
            // late-elderly group. Each pair is a totals page followed by one or more per-matrix
            // detail pages.
            if (_si.NationalInsurance)
            {
                // The header page draws the month title and the summed matrix 50 units lower, then
                // marks itself done so the next call moves on to the detail pages.
                if (!nisf.PrintOurCityHeader)
                {
                    e.Graphics.DrawString(strHead, tf, SystemBrushes.WindowText, rect, sf);
                    DrawNationalSummaryPart(e, nisf.OurSum(), y + 50);
                    nisf.PrintOurCityHeader = true;
                    e.HasMorePages = nisf.HasMorePages(_si);
                    return;
                }
                else if (!nisf.PrintOurCity)
                {
                    // Returns false while matrices remain, so this branch runs again on later
                    // pages; when it returns true it has already reset _iPrint to 0 for the next
                    // section.
                    nisf.PrintOurCity = DrawNationalSummaryDetail(e, nisf.OurList, y);
                    e.HasMorePages = nisf.HasMorePages(_si);
                    return;
                }
                else if (!nisf.PrintOtherCityHeader)
                {
                    e.Graphics.DrawString(strHead, tf, SystemBrushes.WindowText, rect, sf);
                    DrawNationalSummaryPart(e, nisf.OtherSum(), y + 50);
                    nisf.PrintOtherCityHeader = true;
                    e.HasMorePages = nisf.HasMorePages(_si);
                    return;
                }
                else if (!nisf.PrintOtherCity)
                {
                    // Same paging as the own-city detail pages; it can rely on _iPrint being 0
                    // because the previous detail run reset it.
                    nisf.PrintOtherCity = DrawNationalSummaryDetail(e, nisf.OtherList, y);
                    e.HasMorePages = nisf.HasMorePages(_si);
                    return;
                }
                else if (!nisf.PrintOldHeader)
                {
                    e.Graphics.DrawString(strHead, tf, SystemBrushes.WindowText, rect, sf);
                    // The Old variant draws only matrix rows 10 and 11, not rows 0 to 9.
                    DrawNationalSummaryPartOld(e, nisf.OldSum(), y + 50);
                    nisf.PrintOldHeader = true;
                    e.HasMorePages = nisf.HasMorePages(_si);
                    return;
                }
                else if (!nisf.PrintOld)
                {
                    // Late-elderly matrices are shorter, so DrawNationalSummaryDetailOld fits 5
                    // per page instead of 3.
                    nisf.PrintOld = DrawNationalSummaryDetailOld(e, nisf.OldList, y);
                    e.HasMorePages = nisf.HasMorePages(_si);
                    return;
                }
            }


            // 公１４明細情報

            if (_si.SpecialPublic && !nisf.PrintSpecialPublic)
            {
                // _iPrint indexes the public-expense type printed on this page. It starts at 0
                // because the detail printers reset it when they finish.
                int type_count = nisf.GetSpecialPublicTypeCount();
                // When no types remain (or there are none), the section is marked done below and
                // printing ends.
                if (_iPrint < type_count)
                {
                    ArrayList pp_array = nisf.GetSpecialPublicList(_iPrint);
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Center;
                    sf.FormatFlags |= StringFormatFlags.NoWrap;

                    tf = new Font(Global.Setting.PrintFontName, Global.Setting.PrintFontPoint);
                    string strHead2 = strHead;
                    rect = new Rectangle(e.MarginBounds.X, e.MarginBounds.Y, e.MarginBounds.Width, 60);

                    // The first item's PublicType is added to the title, so every item in the list
                    // is assumed to share one type; an empty list gets the bare month title.
                    if (pp_array.Count > 0)
                    {
                        RezeptPrintItem rpi = pp_array[0] as RezeptPrintItem;
                        strHead2 += " " + rpi.PublicType;
                    }

                    // The title uses a font twice the normal size, unbounded and left-aligned in a
                    // 60-unit-high band; the table starts right below it.
                    e.Graphics.DrawString(strHead2, new Font(Global.Setting.PrintFontName, Global.Setting.PrintFontPoint * 2), SystemBrushes.WindowText, rect);
                    rect.Y += rect.Height;


                    // Gray at alpha 80 gives a light translucent band. It is used for both
                    // column-header rows and for odd-numbered table lines.
                    Brush br = new SolidBrush(Color.FromArgb(80, Color.LightGray));

                    // First header row: six columns of 105 units each, matching the first line of
                    // every patient entry.
                    rect = new Rectangle(e.MarginBounds.X, rect.Y, e.MarginBounds.Width, dyNationalSummaryRow);
                    e.Graphics.FillRectangle(br, rect);
                    sf.Alignment = StringAlignment.Near;
                    rect.Width = 105;
                    e.Graphics.DrawString("患者コード", tf, SystemBrushes.WindowText, rect, sf);
                    rect.X += rect.Width;
                    e.Graphics.DrawString("氏 名", tf, SystemBrushes.WindowText, rect, sf);
                    rect.X += rect.Width;
                    e.Graphics.DrawString("性別", tf, SystemBrushes.WindowText, rect, sf);
                    rect.X += rect.Width;
                    e.Graphics.DrawString("保険者番号", tf, SystemBrushes.WindowText, rect, sf);
                    rect.X += rect.Width;
                    e.Graphics.DrawString("公費負担者番号", tf, SystemBrushes.WindowText, rect, sf);
                    rect.X += rect.Width;
                    e.Graphics.DrawString("公費受給者番号", tf, SystemBrushes.WindowText, rect, sf);
                    rect.Y += rect.Height;

                    // Second header row: birth date 130, rate 80, then four columns of 105,
                    // matching the second line of every patient entry.
                    rect = new Rectangle(e.MarginBounds.X, rect.Y, e.MarginBounds.Width, dyNationalSummaryRow);
                    e.Graphics.FillRectangle(br, rect);
                    rect.Width = 130;
                    e.Graphics.DrawString("生年月日", tf, SystemBrushes.WindowText, rect, sf);
                    rect.X += rect.Width;
                    rect.Width = 80;
                    e.Graphics.DrawString("負担率", tf, SystemBrushes.WindowText, rect, sf);
                    rect.X += rect.Width;
                    rect.Width = 105;
                    e.Graphics.DrawString("給付率", tf, SystemBrushes.WindowText, rect, sf);
                    rect.X += rect.Width;
                    e.Graphics.DrawString("実日数", tf, SystemBrushes.WindowText, rect, sf);
                    rect.X += rect.Width;
                    e.Graphics.DrawString("点数", tf, SystemBrushes.WindowText, rect, sf);
                    rect.X += rect.Width;
                    e.Graphics.DrawString("一部負担金", tf, SystemBrushes.WindowText, rect, sf);

                    rect.Y += rect.Height;

                    // Records which insurance groups occur in this type's list, so a group label,
                    // subtotal or grand total is printed only for groups that have items.
                    bool bSocial = false;
                    bool bNational = false;
                    foreach (RezeptPrintItem pp in pp_array)
                    {
                        if (pp.IsSocialInsurance) bSocial = true;
                        if (!pp.IsSocialInsurance) bNational = true;
                    }

                    int lineCounter = 0;
                    // _iPage 0 covers the social insurance items and 1 covers the national
                    // insurance items. Because _iPage and _iPrint2 are fields, a continuation page
                    // resumes inside the same group and item instead of starting over.
                    while (_iPage < 2)
                    {
                        rect = new Rectangle(e.MarginBounds.X, rect.Y, e.MarginBounds.Width, dyNationalSummaryRow);
                        sf.Alignment = StringAlignment.Near;
                        // The group label is printed at the top of every page that works on a
                        // non-empty group, continuation pages included.
                        if ((bSocial && _iPage == 0) || (bNational && _iPage == 1))
                        {
                            if (lineCounter % 2 != 0)
                            {
                                e.Graphics.FillRectangle(br, new Rectangle(e.MarginBounds.X, rect.Y, e.MarginBounds.Width, dyNationalSummaryRow));
                            }
                            e.Graphics.DrawString(_iPage == 0 ? "社保分" : "国保分", tf, SystemBrushes.WindowText, rect, sf);
                            rect.Y += rect.Height;
                            lineCounter++;
                        }
                        // A single scan over the whole list for each group. Items of the other
                        // group are skipped, so the list does not need to be sorted by group.
                        for (; _iPrint2 < pp_array.Count; _iPrint2++)
                        {
                            RezeptPrintItem pp = pp_array[_iPrint2] as RezeptPrintItem;

                            // && binds tighter than ||, so this keeps social items while _iPage is
                            // 0 and national items while _iPage is 1.
                            if (!(_iPage == 0 && pp.IsSocialInsurance && bSocial || _iPage == 1 && !pp.IsSocialInsurance && bNational))
                            {
                                continue;
                            }

                            // lineCounter counts table entries, not drawn lines: a two-line
                            // patient entry adds 1, so shading alternates per patient.
                            if (lineCounter % 2 != 0)
                            {
                                e.Graphics.FillRectangle(br, new Rectangle(e.MarginBounds.X, rect.Y, e.MarginBounds.Width, 40));
                            }

                            rect.X = e.MarginBounds.X;
                            rect.Width = 105;
                            sf.Alignment = StringAlignment.Near;

                            e.Graphics.DrawString(pp.PatientCodeNumber, tf, SystemBrushes.WindowText, rect, sf);
                            rect.X += rect.Width;
                            e.Graphics.DrawString(pp.PatientName, tf, SystemBrushes.WindowText, rect, sf);
                            rect.X += rect.Width;
                            e.Graphics.DrawString(pp.GetOutlineItem(RezeptOutlineType.Gender), tf, SystemBrushes.WindowText, rect, sf);
                            rect.X += rect.Width;
                            string strNumber;
                            // Adds one leading zero to 5- and 7-digit numbers: 12345 prints as
                            // 012345 and 1234567 as 01234567; any other length prints as it is.
                            if (pp.InsuranceNumber.ToString().Length == 5)
                            {
                                strNumber = pp.InsuranceNumber.ToString("000000");
                            }
                            else if (pp.InsuranceNumber.ToString().Length == 7)
                            {
                                strNumber = pp.InsuranceNumber.ToString("00000000");
                            }
                            else
                            {
                                strNumber = pp.InsuranceNumber.ToString();
                            }
                            e.Graphics.DrawString(strNumber, tf, SystemBrushes.WindowText, rect, sf);
                            rect.X += rect.Width;
                            e.Graphics.DrawString(pp.RealPublicNumber, tf, SystemBrushes.WindowText, rect, sf);
                            rect.X += rect.Width;
                            e.Graphics.DrawString(pp.RecipientNumber, tf, SystemBrushes.WindowText, rect, sf);
                            rect.Y += rect.Height;
                            rect.X = e.MarginBounds.X;
                            rect.Width = 130;
                            e.Graphics.DrawString(pp.GetOutlineItem(RezeptOutlineType.Birthday), tf, SystemBrushes.WindowText, rect, sf);
                            rect.X += rect.Width;
                            rect.Width = 80;
                            // Rates are shown divided by ten with the 割 suffix, so a BurdenRate of
                            // 30 prints as 3割.
                            e.Graphics.DrawString((pp.BurdenRate / 10).ToString() + "割", tf, SystemBrushes.WindowText, rect, sf);
                            rect.X += rect.Width;
                            rect.Width = 105;
                            e.Graphics.DrawString((pp.BenefitRate / 10).ToString() + "割", tf, SystemBrushes.WindowText, rect, sf);
                            rect.X += rect.Width;
                            e.Graphics.DrawString(pp.DaysOfCure.ToString("#,##0日"), tf, SystemBrushes.WindowText, rect, sf);
                            rect.X += rect.Width;
                            e.Graphics.DrawString(pp.Score.ToString("#,##0点"), tf, SystemBrushes.WindowText, rect, sf);
                            rect.X += rect.Width;
                            // The PrintShareDetail setting chooses RealAmount or Amount. A zero or
                            // negative value leaves the cell empty but still goes into the total.
                            int iPress = Global.Setting.PrintShareDetail ? pp.RealAmount : pp.Amount;
                            if (iPress > 0)
                            {
                                e.Graphics.DrawString(iPress.ToString("#,##") + "円", tf, SystemBrushes.WindowText, rect, sf);
                            }
                            rect.Y += rect.Height;

                            // Group totals are kept in fields, so a group split over several pages
                            // sums the items from all of them.
                            _iScore[_iPage] += pp.Score;
                            _iAmount[_iPage] += iPress;
                            _iCount[_iPage]++;

                            lineCounter++;
                            // The bottom margin is checked only after a whole entry is drawn.
                            // Stepping past the current item before returning lets the next page
                            // start with the following item; HasMorePages is still true from the
                            // start of the handler.
                            if (rect.Y >= e.MarginBounds.Y + e.MarginBounds.Height)
                            {
                                _iPrint2++;
                                return;
                            }
                        }
                        // Reset before the next group because the next group scans the list from
                        // its start again.
                        _iPrint2 = 0;
                        // A group with no printed items gets no subtotal row.
                        if (_iCount[_iPage] > 0)
                        {
                            RenderNationalSummaryDetailTotal(e, rect, lineCounter, "合計 " + _iCount[_iPage].ToString() + "件", _iScore[_iPage].ToString("#,##0 点"), _iAmount[_iPage] > 0 ? _iAmount[_iPage].ToString("#,##円") : "", tf, sf, br);
                            rect.Y += dyNationalSummaryRow;
                            lineCounter++;
                        }
                        _iPage++;
                    }

                    // The grand total appears only when both groups occur; with one group its
                    // subtotal already covers everything.
                    if (bSocial && bNational)
                    {
                        if (_iCount[0] + _iCount[1] > 0)
                        {
                            RenderNationalSummaryDetailTotal(e, rect, lineCounter, "合計 " + (_iCount[0] + _iCount[1]).ToString() + "件", (_iScore[0] + _iScore[1]).ToString("#,##0点"), _iAmount[0] + _iAmount[1] > 0 ? (_iAmount[0] + _iAmount[1]).ToString("#,##円") : "", tf, sf, br);
                        }
                    }
                    br.Dispose();
                    // Moves to the next public-expense type. Each type starts a new page, with its
                    // counters and group index cleared first.
                    _iPrint++;
                    if (_iPrint < type_count)
                    {
                        _iPrint2 = 0;
                        _iPage = 0;
                        _iScore[0] = _iScore[1] = 0;
                        _iCount[0] = _iCount[1] = 0;
                        _iAmount[0] = _iAmount[1] = 0;
                        return;
                    }
                }
                // Reached after the last type, or immediately if there are no types, so the
                // section is not entered again.
                nisf.PrintSpecialPublic = true;
            }

            // Resets the shared counters so the next print job starts clean, and ends the
            // document. The form's Print... flags are not reset here.
            _iPrint = 0;
            _iPrint2 = 0;
            _iPage = 0;
            _iScore[0] = _iScore[1] = 0;
            _iCount[0] = _iCount[1] = 0;
            _iAmount[0] = _iAmount[1] = 0;
            e.HasMorePages = false;
        }

        /// <summary>
        /// Draws a total row with count, score and amount in three cells starting 420 units from
        /// the left margin, at widths 70, 70 and 80; with the margin at x the amount cell begins at
        /// x+560. Shading uses the same odd-entry rule as the table.
        /// </summary>
        void RenderNationalSummaryDetailTotal(PrintPageEventArgs e, Rectangle rect, int iSer, string strCount, string strScore, string strAmount, Font font, StringFormat sf, Brush br)
        {
            if (iSer % 2 != 0)
            {
                e.Graphics.FillRectangle(br, new Rectangle(e.MarginBounds.X, rect.Y, e.MarginBounds.Width, dyNationalSummaryRow));
            }
            rect.X = e.MarginBounds.X + 420;
            rect.Width = 70;
            e.Graphics.DrawString(strCount, font, SystemBrushes.WindowText, rect, sf);
            rect.Width = 70;
            rect.X += rect.Width;
            e.Graphics.DrawString(strScore, font, SystemBrushes.WindowText, rect, sf);
            rect.X += rect.Width;
            rect.Width = 80;
            e.Graphics.DrawString(strAmount, font, SystemBrushes.WindowText, rect, sf);
            rect.Y += dyNationalSummaryRow;
        }

        /// <summary>
        /// Prints up to three matrices per page, continuing from _iPrint. With 7 matrices,
        /// successive calls print items 0–2, 3–5 and then 6, and the last call returns true with
        /// _iPrint back at 0. An empty list returns true at once, having drawn nothing.
        /// </summary>
        bool DrawNationalSummaryDetail(PrintPageEventArgs e, ArrayList al, int y)
        {
            int max = _iPrint + 3;   // １ページあたり収容上限の測定モード段階での値は3だけど、ぎりぎりの値は不明
            if (max > al.Count)
            {
                max = al.Count;
            }
            for (; _iPrint < max; _iPrint++)
            {
                NationalInsuranceMatrix nim = al[_iPrint] as NationalInsuranceMatrix;
                // Each matrix moves y down by its drawn height plus one empty row as a gap.
                y += DrawNationalSummaryPart(e, nim, y) + dyNationalSummaryRow;
            }
            if (_iPrint == al.Count)
            {
                _iPrint = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same paging as DrawNationalSummaryDetail, but with five matrices per page, using the
        /// shorter late-elderly block.
        /// </summary>
        bool DrawNationalSummaryDetailOld(PrintPageEventArgs e, ArrayList al, int y)
        {
            int max = _iPrint + 5;   // １ページあたり収容上限の測定モード段階での値は5だけど、ぎりぎりの値は不明
            if (max > al.Count)
            {
                max = al.Count;
            }
            for (; _iPrint < max; _iPrint++)
            {
                NationalInsuranceMatrix nim = al[_iPrint] as NationalInsuranceMatrix;
                y += DrawNationalSummaryPartOld(e, nim, y) + dyNationalSummaryRow;
            }
            if (_iPrint == al.Count)
            {
                _iPrint = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws matrix rows 0 to 9, the national and retiree groups.
        /// </summary>
        int DrawNationalSummaryPart(PrintPageEventArgs e, NationalInsuranceMatrix nim, int y)
        {
            return DrawNationalSummaryPart(e, nim, y, 0, 10);
        }

        /// <summary>
        /// Draws matrix rows 10 and 11, the late-elderly group.
        /// </summary>
        int DrawNationalSummaryPartOld(PrintPageEventArgs e, NationalInsuranceMatrix nim, int y)
        {
            return DrawNationalSummaryPart(e, nim, y, 10, 12);
        }

        /// <summary>
        /// Draws one matrix block: a title, a column header row, rows iStart to iEnd-1 and a
        /// closing total row. It returns the total height drawn so the caller can stack blocks on
        /// the page.
        /// </summary>
        int DrawNationalSummaryPart(PrintPageEventArgs e, NationalInsuranceMatrix nim, int y, int iStart, int iEnd)
        {
            Font tf = new Font(Global.Setting.PrintFontName, Global.Setting.PrintFontPoint);
            Rectangle rt;

            Font tf3 = new Font(Global.Setting.PrintFontName, Global.Setting.PrintFontPoint * 2);
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;

            rt = new Rectangle(e.MarginBounds.X, y, 600, 40);
            // For rows 0 to 9 the title is Target plus a nation-dictionary name in parentheses
            // when one is found. Otherwise it is rebuilt from a prefecture lookup, which needs
            // Target to be at least four characters long when the lookup succeeds.
            string strHead = nim.Target;
            if (iStart == 0)
            {
                if (ConvenienceDictionary.LoadNation())
                {
                    string data = ConvenienceDictionary.ToNation(strHead);
                    if (data != null)
                    {
                        strHead += "(" + data + ")";
                    }
                }
            }
            else
            {
                string data = ConvenienceDictionary.ToPrefecture(strHead);
                if (data != null)
                {
                    strHead = data + "後期高齢者広域連合(" + strHead.Substring(0, 4) + ")";
                }
            }

            DrawNationalSummaryRow(e.Graphics, rt, strHead, tf3, sf, true);
            y += rt.Height;

            // iHei starts with the 40-unit title height and grows by each row height that
            // DrawNationalSummaryLine returns.
            int iHei = rt.Height;
            rt = new Rectangle(e.MarginBounds.X, y, 600, dyNationalSummaryRow);
            // bForce is true here so the non-numeric column captions are drawn. Data rows pass
            // false, which hides cells that do not start with a digit.
            DrawNationalSummaryLine(e, y, new string[] { "", "", "件数", "実日数", "点数", "一部負担金" }, sf, true);
            y += dyNationalSummaryRow;

            iHei += dyNationalSummaryRow;
            for (int i = iStart; i < iEnd; i++)
            {
                string strParam = "";
                SummaryRow sr;
                sr = nim.Rows[i];

                // Only the first row of each group gets a label in the first column. Rows 5 and 9
                // are replaced by sums over the rows above them: 0–4 and 6–8.
                switch (i)
                {
                case 0:
                    strParam = "国保";
                    break;
                case 5:
                    sr = nim.Sum(0, 4);
                    break;
                case 6:
                    strParam = "退職者";
                    break;
                case 9:
                    sr = nim.Sum(6, 8);
                    break;
                case 10:
                    strParam = "後期高齢者";
                    break;
                }
                if (i == 5)
                {
                    sr = nim.Sum(0, 4);
                }
                if (i == 9)
                {
                    sr = nim.Sum(6, 8);
                }
                if (i == 12)
                {
                    sr = nim.Sum(10, 11);
                }

                // Even a summed row keeps the ID of the matrix row it replaces, so its second
                // column shows that row's own caption.
                sr.ID = nim.Rows[i].ID;

                int iDy = DrawNationalSummaryLine(e, sr, y, strParam);
                y += iDy;
                iHei += iDy;
            }

            // The closing row always sums the whole matrix, even in the Old variant, which lists
            // only rows 10 and 11.
            SummaryRow rs = nim.Sum();
            rs.ID = "合　計";

            iHei += DrawNationalSummaryLine(e, rs, y, "");

            return iHei;
        }

        /// <summary>
        /// Formats one SummaryRow into six cells. The custom format "#,##" turns 0 into an empty
        /// string, so zero counts, days, scores and amounts print as blank cells.
        /// </summary>
        int DrawNationalSummaryLine(PrintPageEventArgs e, SummaryRow sr, int y, string strParam)
        {
            string[] strs = new string[6];
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.LineAlignment = StringAlignment.Center;
            // Far alignment right-aligns the four numeric columns. The line below switches to Near
            // and Center only for the two label columns.
            sf.Alignment = StringAlignment.Far;

            strs[0] = strParam;
            strs[1] = sr.ID;
            strs[2] = sr.Count.ToString("#,##");
            strs[3] = sr.Days.ToString("#,##");
            strs[4] = sr.Score.ToString("#,##");
            strs[5] = sr.Amount.ToString("#,##");
            return DrawNationalSummaryLine(e, y, strs, sf, false);
        }

        /// <summary>
        /// Lays out one 600-wide bordered row: a 200-unit label area, where strs[0] sits at the
        /// left and strs[1] is centred in the part from 70 onward, then four 100-unit cells at 200,
        /// 300, 400 and 500. It returns the row height.
        /// </summary>
        int DrawNationalSummaryLine(PrintPageEventArgs e, int y, string[] strs, StringFormat sf, bool bForce)
        {
            Rectangle rt;

            rt = new Rectangle(e.MarginBounds.X, y, 600, dyNationalSummaryRow);
            Font tf = new Font(Global.Setting.PrintFontName, Global.Setting.PrintFontPoint);

            e.Graphics.DrawRectangle(Pens.Black, rt);

            // The caller's alignment is saved and put back before the numeric cells, so captions
            // and numbers can use different alignments from one StringFormat.
            StringAlignment sa = sf.Alignment;
            sf.Alignment = StringAlignment.Near;

            Rectangle rs = rt;
            rs.Width = 200;
            rs.Inflate(-5, 0);
            e.Graphics.DrawString(strs[0], tf, SystemBrushes.WindowText, rs, sf);
            rs.X += 70;
            rs.Width -= 70;
            sf.Alignment = StringAlignment.Center;
            e.Graphics.DrawString(strs[1], tf, SystemBrushes.WindowText, rs, sf);

            sf.Alignment = sa;

            rt.X = e.MarginBounds.X + 200;
            rt.Width = 100;
            DrawNationalSummaryRow(e.Graphics, rt, strs[2], tf, sf, bForce);
            rt.X = e.MarginBounds.X + 300;
            DrawNationalSummaryRow(e.Graphics, rt, strs[3], tf, sf, bForce);
            rt.X = e.MarginBounds.X + 400;
            DrawNationalSummaryRow(e.Graphics, rt, strs[4], tf, sf, bForce);
            rt.X = e.MarginBounds.X + 500;
            DrawNationalSummaryRow(e.Graphics, rt, strs[5], tf, sf, bForce);
            return rt.Height;
        }

        /// <summary>
        /// The cell border is always drawn. Text goes in only when it is non-empty and either
        /// forced or starting with a digit, and it is inset 10 units on each side.
        /// </summary>
        void DrawNationalSummaryRow(Graphics g, Rectangle rect, string str, Font font, StringFormat sf, bool bForce)
        {
            g.DrawRectangle(Pens.Black, rect);
            if (str.Length > 0)
            {
                if (bForce || char.IsDigit(str[0]))
                {
                    rect.Inflate(-10, 0);
                    g.DrawString(str, font, SystemBrushes.WindowText, rect, sf);
                }
            }
        }

        /// <summary>
        /// Rebuilds the claim folder from scratch. It then generates claims for every row in the
        /// compact list for _dtTarget, followed by the late-claim items, and finishes with the
        /// printer's save session and the disease-frequency update.
        /// </summary>
        void CreateRezeptData(List<RezeptTargetDateItem> LatePatientList, DateTime dtSubmit)
        {
            PatientData pd = new PatientData();

            // A failed delete is ignored; CreateDirectory then works on whatever is left.
            if (Directory.Exists(ArchiveFolder.RezeptFolder))
            {
                try
                {
                    Directory.Delete(ArchiveFolder.RezeptFolder, true);
                }
                catch (Exception)
                {
                }
            }
            Directory.CreateDirectory(ArchiveFolder.RezeptFolder);

            int iCounter = 0;           // 既定の受診者数の場合をカウント
            int iActualCounter = 0;     // 継続モード等を考慮して実際に生成した場合をカウント

            // Opens the printer's save session before any file is written; it is closed by
            // EndSaveRezeptPrintPage only when there are rows.
            _pr.BeginSaveRezeptPrintPage(dtSubmit);            

            DataRowCollection drs = _subitem.GetCompactRows(_dtTarget);
            if (drs != null)
            {
                // 病名頻度集計
                List<DiseaseFreq> dfList = new List<DiseaseFreq>();

                // The progress bar counts every patient visited, whether or not a file comes out
                // of it; iActualCounter counts only the files saved.
                _progress.SetMaximum(drs.Count + (LatePatientList != null ? LatePatientList.Count : 0));

                foreach (DataRow dr in drs)
                {
                    string strCodeNumber = dr["CodeNumber"].ToString();
                    WriteCodeNumber(strCodeNumber);
                    iActualCounter += GenerateRezeptCore(strCodeNumber, pd, dfList, null);
                    _progress.SetProgress(++iCounter);
                }

                if (LatePatientList != null && LatePatientList.Count > 0)
                {
                    DateTime tmp = _dtTarget;
                    foreach (RezeptTargetDateItem ci in LatePatientList)
                    {
                        // Late claims are generated for the first day of their own month.
                        // _dtTarget is switched for each item and put back after the loop, because
                        // GenerateRezeptCore reads the field directly.
                        _dtTarget = new DateTime(ci.TargetDate.Year, ci.TargetDate.Month, 1);
                        iActualCounter += GenerateRezeptCore(ci.CodeNumber, pd, dfList, ci);
                        _progress.SetProgress(++iCounter);
                    }
                    _dtTarget = tmp;
                }

                // The end of the save session and the disease-group update happen only when the
                // row collection is not null.
                _pr.EndSaveRezeptPrintPage(ArchiveFolder.RezeptResult);

                // 病名ファイルを更新
                UpdateDiseaseGroup(dfList);
            }
            _progress.Close();

            string strMessage;
            // The message reports files saved, not patients visited, so a month with patients but
            // no insured claims reports that there is nothing to issue.
            if (iActualCounter == 0)
            {
                strMessage = "発行対象データはありません。";
            }
            else
            {
                strMessage = iActualCounter.ToString("#,##0") + " 件処理しました。";
            }
            MessageBox.Show(strMessage, Global.ProductName);
        }

        /// <summary>
        /// Returns how many claim files were saved for one patient. The patient must load with a
        /// result of 0 and be in the Edit state. Late items skip the AllowPrintRezept check for the
        /// month.
        /// </summary>
        int GenerateRezeptCore(string strCodeNumber, PatientData pd, List<DiseaseFreq> list, RezeptTargetDateItem LateRequestItem)
        {
            int iCounter = 0;

            // 患者情報ファイルを読み込む
            if (pd.Load(strCodeNumber, false) == 0 && pd.EditState == PatientEditState.Edit)
            {
                if (LateRequestItem != null || pd.Karte.AllowPrintRezept(_dtTarget))
                {
                    pd.Karte.PatientCodeNumber = strCodeNumber;
                    // Disease codes are collected before the generation loop, so every patient
                    // that passes the checks adds to the frequency list even if no file is saved.
                    pd.Karte.CollectDiseaseCode(list);
                    RezeptPrintData rpd = new RezeptPrintData();
                    bool bConvert = false;
                    // A late item fixes the profile index and sets bConvert, which ends the loop
                    // after one pass.
                    if (LateRequestItem != null)
                    {
                        rpd.ProfileIndex = LateRequestItem.ProfileIndex;
                        bConvert = true;
                    }

                    // The returned ProfileIndex is fed into the next generation call, and the loop
                    // repeats while it stays positive; data that is empty or has no insurance is
                    // skipped without being saved.
                    do
                    {
                        // レセ印刷用データを生成
                        rpd = pd.Karte.GenerateRezeptData(_dtTarget, rpd.ProfileIndex, false);
                        if (!rpd.IsEmpty() && rpd.HasInsurance())
                        {
                            string strRezeptFileName = ArchiveFolder.RezeptFolder + strCodeNumber;
                            if (LateRequestItem != null)
                            {
                                // Pads the year to four digits and the month to two, so month 4
                                // adds -YYYY04 to the file name before any profile suffix.
                                strRezeptFileName += string.Format("-{0:0000}{1:00}", LateRequestItem.TargetDate.Year, LateRequestItem.TargetDate.Month);
                            }
                            if (rpd.ProfileIndex > 0)
                            {
                                strRezeptFileName += "-" + rpd.ProfileIndex.ToString();
                            }
                            // Only a non-null result from SaveRezeptPrintPage counts as a saved
                            // claim.
                            if (_pr.SaveRezeptPrintPage(strRezeptFileName, rpd, LateRequestItem) != null)
                            {
                                iCounter++;
                            }
                        }
                    } while (rpd.ProfileIndex > 0 && !bConvert);
                }
            }
            return iCounter;
        }

        /// <summary>
        /// Generates the default-profile claim for an already loaded patient in the current target
        /// month and returns its CSV lines. It returns an empty list when the data is empty or has
        /// no insurance.
        /// </summary>
        private List<string> GetCsvContents(PatientData pd)
        {
            _pr.BeginSaveRezeptPrintPage(_dtTarget);

            RezeptPrintData rpd = new RezeptPrintData();
            rpd = pd.Karte.GenerateRezeptData(_dtTarget, rpd.ProfileIndex, false);
            if (!rpd.IsEmpty() && rpd.HasInsurance())
            {
                return _pr.GetCsvContents(rpd);
            }

            return new List<string>();
        }

        /// <summary>
        /// Runs through every patient from GetWholeRows(false) and collects the non-null items
        /// returned by GenerateUnsetData. _alCheck is replaced on each call, so earlier results are
        /// dropped.
        /// </summary>
        void GenerateUnsetData()
        {
            // レセ印刷エラーメッセージバッファ生成
            PatientData pd = new PatientData();

            int iCounter = 0;
            _alCheck = new ArrayList();
            DataRowCollection drs = _subitem.GetWholeRows(false);
            if (drs != null)
            {
                _progress.SetMaximum(drs.Count);

                foreach (DataRow dr in drs)
                {
                    string strCodeNumber = dr["CodeNumber"].ToString();
                    WriteCodeNumber(strCodeNumber);
                    // 患者情報ファイルを読み込む
                    if ( pd.Load(strCodeNumber, false) == 0 && pd.EditState == PatientEditState.Edit )
                    {
                        pd.Karte.PatientCodeNumber = strCodeNumber;
                        // レセ印刷用データを生成
                        ArtificialSetListItem item = pd.Karte.GenerateUnsetData(_dtTarget);
                        if ( item != null ) _alCheck.Add(item);
                    }
                    _progress.SetProgress(++iCounter);
                }
            }
            _progress.CloseForm();
        }

        /// <summary>
        /// Overwrites one file with the patient code currently being processed. After the first
        /// write failure the flag stops any further attempts, because nothing shown here clears it.
        /// </summary>
        void WriteCodeNumber(string strCodeNumber)
        {
            // バッチ処理中に強制終了された場合、
            // どの患者情報で処理が止まったのかを記録する
            if (!_bWriteCodeNumberError)
            {
                try
                {
                    File.WriteAllText(ArchiveFolder.PatientCodeNumber, strCodeNumber);
                }
                catch
                {
                    _bWriteCodeNumberError = true;
                }
            }
        }
    }
}
