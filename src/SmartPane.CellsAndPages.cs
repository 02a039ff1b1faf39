/*
 * Lays out, paints, pages and prints the rows of a SmartPane chart in the on-screen and print
 * modes. CreateCells flattens the chart into rows starting at _iRowStart and fits as many as the
 * client height allows, storing one cell per column per row in cells. Keyboard paging moves by
 * _cRow, the visible row count it leaves behind. BeginPrint, Paginate and EndPrint set _kps,
 * _iRowStart, _iInner and _cRow before Render runs. Pagination collects page-break rows in
 * _rgBreaks through IsEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace GarreRen.AllaRa
{
	public partial class SmartPane : UserControl
	{
		void DecrementCurrentRow(int iDelta)
		{
			// For date and region columns, if GetRows returns two rows, the cursor first snaps to
			// the first of them.
			switch (CurrentColumn)
			{
				case SmartPaneColumnTypes.Date:
				case SmartPaneColumnTypes.Region:
					int[] rows = _karte.GetRows(_iRowCur, _ColumnCur);
					if (2 == rows.Length)
						SetCurrentRow(rows[0]);
					break;

				default:
					break;
			}

			// Moving above the top clamps to row 0; for example, row 3 with a delta of 5 goes to
			// 0.
			if ((_iRowCur - iDelta) >= 0)
			{
				SetCurrentRow(_iRowCur - iDelta);
				return;
			}

			SetCurrentRow(0);
		}

		public void DownArrow()
		{
			// The old rectangle is invalidated before the move and the new one after it, so only
			// the two affected cells repaint.
			InvalidateCurrentRectangle();
			IncrementCurrentRow(1);
			ScrollDown();
			InvalidateCurrentRectangle();
		}

		public void PageDown()
		{
			// A page is _cRow rows, the count left by the last CreateCells layout.
			IncrementCurrentRow(_cRow);
			ScrollDown();
			Invalidate();
		}

		public void PageUp()
		{
			DecrementCurrentRow(_cRow);
			ScrollUp();
			Invalidate();
		}

		/// <summary>
		/// Sums every column width except Treatment, which takes whatever space is left.
		/// </summary>
		float GetTotalColumnHeaderWidth()
		{
			float width = 0.0f;
			for (int i=0;i<_fCols.Length;i++)
				if (i == (int)SmartPaneColumnTypes.Treatment)
					continue;
				else
					width += _fCols[i];

			return width;
		}

		void CalculateColumnWidth()
		{
			RectangleF clientRect = GetValidRectangle();
			
			clientRect.Width  -= 1;
			clientRect.Height  -= 1;
			// Treatment absorbs the remaining width; with a client width of 500 and the other
			// columns summing to 300, it gets 199.
			_fCols[(int)SmartPaneColumnTypes.Treatment] = clientRect.Width - GetTotalColumnHeaderWidth();
		}

		RectangleF GetValidRectangle()
		{
			Rectangle rc = ClientRectangle;
			// The vertical scrollbar width is subtracted so cells never sit under it.
			return new Rectangle(rc.X, ClientRectangle.Y, ClientRectangle.Width - vsb.Width, ClientRectangle.Height);
		}

		bool CreateCells(Graphics g, KarteRenderType krt)
		{
			// The line-number column collapses to zero width in direct mode or when line numbers
			// are turned off.
			_fCols[(int)SmartPaneColumnTypes.Line] = _bInDirectMode || !Global.Setting.ShowLineNumber ? 0 : DefaultLineColumnWidth;
			if (GlobalMethod.IsPrintKarte(krt))
				return false;

			RectangleF rectCurrent;
			RectangleF rectClient;
			float	y = 0;
			float   width;
			int		i = 0;

			if (_fCols != null)
			{
				rectClient = GetValidRectangle();
				CalculateColumnWidth();
				width = _fCols[(int)SmartPaneColumnTypes.Treatment];

				cells.Clear();

				ArrayList altrow = null;
				ArrayList alIndex = null;

				if (null != _karte)
				{
					altrow = new ArrayList();
					alIndex = new ArrayList();

					// Rows are numbered in this order for each cure unit: basic fee, objective,
					// diagnosis treatments, extra fee, medicine, plan, account; i counts every
					// row, so indices stay absolute even for skipped rows.
					foreach (DailyUnit du in _karte.Rows)
					{
						foreach (CureUnit cu in du.CureUnitList)
						{
							foreach (TreatmentRow row in cu.BasicFeeRow)
							{
								if (i >= _iRowStart)
								{
									altrow.Add(row);
									alIndex.Add(i);
								}
								i++;
							}
							foreach (TreatmentRow row in cu.ObjectiveRow)
							{
								if (i >= _iRowStart)
								{
									altrow.Add(row);
									alIndex.Add(i);
								}
								i++;
							}
							foreach (DiagnosisUnit du2 in cu.DiagnosisUnitList)
							{
								foreach (TreatmentRow row in du2.TreatmentRow)
								{
									if (i >= _iRowStart)
									{
										altrow.Add(row);
										alIndex.Add(i);
									}
									i++;
								}
							}
							foreach (TreatmentRow row in cu.ExtraFeeRow)
							{
								if (i >= _iRowStart)
								{
									altrow.Add(row);
									alIndex.Add(i);
								}
								i++;
							}
							foreach (TreatmentRow row in cu.MedicineRow)
							{
								if (i >= _iRowStart)
								{
									altrow.Add(row);
									alIndex.Add(i);
								}
								i++;
							}
							foreach (TreatmentRow row in cu.PlanRow)
							{
								if (i >= _iRowStart)
								{
									altrow.Add(row);
									alIndex.Add(i);
								}
								i++;
							}
							foreach (TreatmentRow row in cu.AccountRow)
							{
								// Account rows are shown only for daily units whose date has a
								// nonzero Ticks value; each shown row is a copy carrying its cure
								// unit in ExtraData.
								if (i >= _iRowStart && du.CureDate.Ticks > 0)
								{
									TreatmentRow r = new TreatmentRow(row);
									r.ExtraData = cu; // Need this data when the account/sheet is deleted.
									altrow.Add(r);
									alIndex.Add(i);
								}
								i++;
							}
						}
						// The check runs after a whole daily unit, so collection stops once more
						// than 40 rows are gathered.
						if (altrow.Count > 40)
							break;
					}
				}

				// The previous visible count is kept to report whether the layout changed.
				int cRow = _cRow;
				_cRow = 0;

				while (true)
				{
					rectCurrent = rectClient;
					rectCurrent.Y += y;
					rectCurrent.Height = dyRow;
					bool bHasData = false;

					if (altrow != null && _cRow < altrow.Count)
					{
						TreatmentRow row = (TreatmentRow)altrow[_cRow];
						// Row height defaults to dyRow, but grows for comment text, for a medicine
						// row holding several records (except OAct), or doubles for a month-total
						// cure unit.
						if ("" != row.Comment.Text)
						{
							rectCurrent.Height = CalcLineHeight(g, row, width, krt);
						}
						else if (row.ExtraData != null)
						{
							if (row.ExtraData is MedicineRecordBaseCollection)
							{
								MedicineRecordBaseCollection rows = (MedicineRecordBaseCollection)row.ExtraData;
								if (row.MedicineType != MedicineType.OAct)
									if (rows.Count > 1)
										rectCurrent.Height = rows.Count * dyRow;
							}
							else if (row.ExtraData is CureUnit && _karte.IsMonthTotal((CureUnit)row.ExtraData))
								rectCurrent.Height = dyRow * 2;
						}
						bHasData = true;
					}

					// With a height of 100 and dyRow 20, rows start at 0, 20, 40, 60 and 80; the
					// sixth would end at 120, so _cRow stops at 5.
					if ((rectCurrent.Y + rectCurrent.Height) > rectClient.Height)
					{
						// A single row taller than the pane is still added, so at least one row is
						// always shown.
						if (0 == _cRow)
						{
							AddHorizontalCell(rectCurrent, rectClient, alIndex, bHasData);
							++_cRow;
						}

						return !(_cRow == cRow);
					}

					AddHorizontalCell(rectCurrent, rectClient, alIndex, bHasData);
					
					y += rectCurrent.Height;
					_cRow++;
				}
			}
			return false;
		}

		void AddHorizontalCell(RectangleF rect, RectangleF rectClient, ArrayList alIndex, bool bHasData)
		{
			float x = 0;
			
			for (int i = 0; i < _fCols.Length; i++)
			{
				rect.X = rectClient.X + x;
				rect.Width = _fCols[i];

				x += rect.Width;

				Cell cell;
				cell.Rectangle = rect;

				int index = -1;
				if (null != alIndex && _cRow < alIndex.Count)
					index = (int)alIndex[_cRow];

				// Rows past the end of the data get -1, which marks an empty line.
				cell.Row = bHasData ? index : -1;

				cells.Add(cell);
			}
		}

		void FillZebra(Graphics g, RectangleF rect, bool bFirst)
		{
			System.Drawing.Brush b;

			Pen p = ColorScheme.GetPen(GlobalColorElement.Grid);
			
			// The first row is filled light blue and the others with the zebra color; the brush
			// and pen are disposed here after drawing.
			if (bFirst)
				b = new SolidBrush(Color.LightBlue);
			else
				b = new SolidBrush(ColorScheme.GetColor(GlobalColorElement.Zebra));

			g.FillRectangle(b, rect);
			b.Dispose();
			g.DrawRectangle(p, rect.X, rect.Y, rect.Width, rect.Height);
			p.Dispose();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			RectangleF cr = GetValidRectangle();
			// One pixel is removed from the width so the right grid line stays inside the paint
			// area.
			cr.Width -= 1;
			Render(e.Graphics, cr, KarteRenderType.Render);
		}

        public KartePrintStatus GetCurrnetPrintStatus()
        {
            return _kpsCur;
        }

		public void BeginPrint(RectangleF[] rectArea, bool bPrintMonthTotal, bool bAddMode)
		{
			_bPrintMonthTotal = bPrintMonthTotal;
			_kps = new KartePrintStatus(_karte.PrintStatus);
			_rectArea = rectArea;
			// StartLine is one-based; StartLine 5 and EndLine 10 give _iRowStart 4 and _cRow 6, or
			// 7 outside add mode.
			_iRowStart = _kps.StartLine - 1;
			_iInner = 0;
			_cRow = _kps.EndLine - _iRowStart;
			if (!bAddMode)
				++_cRow;

			// If a break row sits just before the start, printing begins one row earlier and
			// counts one more. It counts one more again when the start is below the largest break
			// key seen before the loop stops.
			if (_htBreak.Count > 0)
			{
				int iBreakFound = 0;
				foreach (int row in _htBreak.Keys)
				{
					iBreakFound = Math.Max(row, iBreakFound);
					if ((_iRowStart-1) == row)
					{
						--_iRowStart;
						++_cRow;
						break;
					}
				}
				
				if (_iRowStart < iBreakFound)
					++_cRow;
			}
		}


		void EndPrint()
		{
            // The finished page status is kept for GetCurrnetPrintStatus before the state is reset
            // from the chart.
            _kpsCur = new KartePrintStatus(_kps);
			_kps = new KartePrintStatus(_karte.PrintStatus);
			
			_iRowStart = _kps.StartLine - 1;
			_iInner = 0;
			_cRow = _kps.EndLine - _iRowStart + 1;
		}

		public bool Print(Graphics g)
		{
			bool bRet = Render(g, new RectangleF(0f, 0f, 0f, 0f), KarteRenderType.Print);
            return bRet;
		}

		public List<int> Paginate(Graphics g, RectangleF[] rectArea)
		{
			_rgBreaks = new List<int>();
			_bPrintMonthTotal = true;
			_rectArea = rectArea;

			_kps = new KartePrintStatus();
			// Pagination covers every row from 0 and starts with an empty break table; Render
			// records breaks into _rgBreaks.
			_kps.EndLine = _karte.GetRowCount();
			_iRowStart = 0;
			_iInner = 0;
			_htBreak = new Hashtable();
			_cRow = _kps.EndLine - _iRowStart + 1;
			Render(g, new RectangleF(), KarteRenderType.Paginate);

			return _rgBreaks;
		}

		RectangleF GetPrintArea(KarteRenderType krt, SmartPaneColumnTypes ct, int iRow, KartePrintTreatmentArea kpta, int iPrintRow)
		{
			if (GlobalMethod.IsPrintKarte(krt))
			{
				// When printing, the area for the treatment part is shifted down by whole print
				// rows; on screen the laid-out cell is used.
				RectangleF rect = _rectArea[(int)kpta];
				rect.Y += iPrintRow * dyPrintRow;
				return rect;
			}
			return GetCell(iRow, ct).Rectangle;
		}

		void DrawLineNumber(Graphics g, int iRow, Brush brush, StringFormat sf)
		{
			Cell cell = GetCell(iRow, SmartPaneColumnTypes.Line);
			Rectangle rc = new Rectangle((int)cell.Rectangle.X, (int)cell.Rectangle.Y, (int)cell.Rectangle.Width, (int)cell.Rectangle.Height);
			ControlPaint.DrawButton(g, rc, ButtonState.Normal);
			// The caller's StringFormat is changed to centered alignment and keeps that setting
			// afterwards.
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			g.DrawString((iRow + 1).ToString(), AlphabetFont, brush, rc, sf);			
		}

		bool IsEnd(KarteRenderType krt, int iRow)
		{
			// Printing stops at a page end, while pagination records the row as a break and
			// carries on.
			if (krt == KarteRenderType.Print)
				return true;

			_rgBreaks.Add(iRow);
			return false;
		}

		bool AdjustPageBreak(ref int iPrintRow, ref int iRow, int cPrintLineMac, int iT, KarteRenderType krt, bool bEmptyTreatment)
		{
			if (iPrintRow > cPrintLineMac)
			{
				// page break detected.
				bool bEnd = IsEnd(krt, iRow);
				// A row split across pages (_iInner > 0) is rolled back so that it restarts on the
				// next page.
				if (_iInner > 0)
					iRow = iRow - 1; // roll back row.

				if (bEnd)
					return true;

				if (_iInner > 0)
				{
					// The split row continues on the new page; with iT 7 and _iInner 3, iPrintRow
					// becomes 4, or 5 for an empty treatment, and the row rolled back above is
					// restored.
					iPrintRow = iT - _iInner;
					
					if (bEmptyTreatment)
						iPrintRow = iPrintRow + 1;

					iRow = iRow + 1;
				}
				else
					iPrintRow = 0;
			}
			return false;
		}
	}
}
