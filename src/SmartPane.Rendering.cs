using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public partial class SmartPane : UserControl
	{
		// コメントの余白: screen in pixels, print and paginate in millimetres
		const float CommentMarginX = 4f;
		const float CommentMarginY = 2f;
		const float PrintCommentMarginX = 1f;
		const float PrintCommentMarginY = 0.5f;

		/// <summary>
		/// Font, colour, brush and pen of the chart comments for the current output.
		/// </summary>
		private class KarteFontItem
		{
			private Font _font;
			private Color _color;
			private Brush _brush;
			private Pen _pen;

			public KarteFontItem(Font font, Color color, float fPenWidth)
			{
				_font = font;
				_color = color;
				_brush = new SolidBrush(color);
				_pen = new Pen(color, fPenWidth);
			}

			public Font Font
			{
				get { return _font; }
			}

			public Color Color
			{
				get { return _color; }
			}

			public Brush Brush
			{
				get { return _brush; }
			}

			public Pen Pen
			{
				get { return _pen; }
			}
		}

		private KarteFontItem _kf;
		/// <summary>
		/// Set by Render for the screen or for print before any row is drawn. CreateCells measures
		/// comments before the first paint, so the screen font is made on first use.
		/// </summary>
		private KarteFontItem KarteFont
		{
			get
			{
				if (null == _kf)
				{
					_kf = new KarteFontItem(Font, ForeColor, 1f);
				}
				return _kf;
			}
			set { _kf = value; }
		}

		/// <summary>
		/// Draws (Render), prints one page (Print) or measures page breaks (Paginate) of the chart
		/// rows. For Print it returns true while pages remain.
		/// </summary>
		private bool Render(Graphics g, RectangleF rect, KarteRenderType krt)
		{
			// The print copy made by PrintKarte is never loaded, so its region renderer is made here.
			if (null == renderRegion)
			{
				renderRegion = new RenderRegion(fontRegion);
			}
			bool bPrint = GlobalMethod.IsPrintKarte(krt);
			Color color = bPrint ? Color.Black : ColorScheme.GetColor(GlobalColorElement.Text);
			if (null == _kf || _kf.Font != Font || _kf.Color != color)
			{
				KarteFont = new KarteFontItem(Font, color, bPrint ? _fPrintPenWidth : 1f);
			}
			if (bPrint)
			{
				return RenderPrint(g, krt);
			}
			RenderScreen(g, rect);
			return false;
		}

		#region 画面
		/// <summary>
		/// The grid of the visible rows: days alternate with the zebra colour, the empty entry row
		/// after the last one is marked, a date and a diagnosis are drawn once over all the rows
		/// they span, then the treatment and score of each row.
		/// </summary>
		private void RenderScreen(Graphics g, RectangleF rect)
		{
			CreateCells(g, KarteRenderType.Render);
			using (Brush brBack = new SolidBrush(ColorScheme.GetColor(GlobalColorElement.BackGround)))
			{
				g.FillRectangle(brBack, rect);
			}
			int cRowAll = (null != _karte) ? _karte.GetRowCount() : 0;
			int iRowLast = _iRowStart + _cRow - 1;
			Pen penGrid = ColorScheme.GetPen(GlobalColorElement.Grid);
			StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
			sf.LineAlignment = StringAlignment.Center;

			for (int iRow = _iRowStart; iRow <= iRowLast; iRow++)
			{
				bool bData = iRow < cRowAll;
				bool bEntry = null != _karte && iRow == cRowAll;
				bool bZebra = bData && 1 == ((IList)_karte.Rows).IndexOf(_karte.GetDailyUnit(iRow)) % 2;
				for (SmartPaneColumnTypes ct = SmartPaneColumnTypes.Date; ct <= SmartPaneColumnTypes.Score; ct++)
				{
					RectangleF rc = GetCell(iRow, ct).Rectangle;
					if (bData && (SmartPaneColumnTypes.Date == ct || SmartPaneColumnTypes.Region == ct))
					{
						// A merged cell is filled once, from the first visible row of its group.
						int[] rg = _karte.GetRows(iRow, ct);
						if (2 == rg.Length)
						{
							if (rg[0] != iRow && iRow != _iRowStart)
							{
								continue;
							}
							rc = GetGroupRectangle(ct, rg[1], rc);
						}
					}
					if (bZebra || bEntry)
					{
						FillZebra(g, rc, bEntry);
					}
					else
					{
						g.DrawRectangle(penGrid, rc.X, rc.Y, rc.Width, rc.Height);
					}
				}
				if (0 < _fCols[(int)SmartPaneColumnTypes.Line] && (bData || bEntry))
				{
					DrawLineNumber(g, iRow, KarteFont.Brush, sf);
				}
			}
			DrawCurrentCell(g, true);

			for (int iRow = _iRowStart; iRow <= iRowLast && iRow < cRowAll; iRow++)
			{
				DailyUnit du = _karte.GetDailyUnit(iRow);
				int[] rg = _karte.GetRows(iRow, SmartPaneColumnTypes.Date);
				if (2 == rg.Length && (rg[0] == iRow || iRow == _iRowStart))
				{
					DrawDate(g, du, GetGroupRectangle(SmartPaneColumnTypes.Date, rg[1], GetCell(iRow, SmartPaneColumnTypes.Date).Rectangle), 0, KarteRenderType.Render);
				}
				rg = _karte.GetRows(iRow, SmartPaneColumnTypes.Region);
				if (2 == rg.Length && (rg[0] == iRow || iRow == _iRowStart))
				{
					DrawRegion(g, rg[0], GetGroupRectangle(SmartPaneColumnTypes.Region, rg[1], GetCell(iRow, SmartPaneColumnTypes.Region).Rectangle), KarteRenderType.Render);
				}
				DrawRow(g, iRow, 0, du, KarteRenderType.Render);
			}
			DrawCurrentCell(g, false);
			penGrid.Dispose();
			sf.Dispose();
		}

		/// <summary>
		/// From the cell given down to the last row of the group, or to the last visible row.
		/// </summary>
		private RectangleF GetGroupRectangle(SmartPaneColumnTypes ct, int iRowEnd, RectangleF rc)
		{
			RectangleF rcEnd = GetCell(Math.Min(iRowEnd, _iRowStart + _cRow - 1), ct).Rectangle;
			rc.Height = rcEnd.Bottom - rc.Top;
			return rc;
		}

		/// <summary>
		/// The current cell is filled before the texts and framed after them; without the focus
		/// (another window or control active) it is only framed.
		/// </summary>
		private void DrawCurrentCell(Graphics g, bool bFill)
		{
			if (null == _karte || _iRowCur < _iRowStart || _iRowCur >= _iRowStart + _cRow)
			{
				return;
			}
			RectangleF rc = GetSelectedRectangle();
			bool bActive = Focused && FindForm() == Form.ActiveForm;
			if (bFill)
			{
				if (bActive)
				{
					using (Brush br = ColorScheme.GetBrush(EffectiveShapes.ActiveCell))
					{
						g.FillRectangle(br, rc);
					}
				}
				return;
			}
			using (Pen pen = new Pen(ColorScheme.GetColor(GlobalColorElement.Border), bActive ? 2f : 1f))
			{
				g.DrawRectangle(pen, rc.X + 1, rc.Y + 1, rc.Width - 2, rc.Height - 2);
			}
		}

		/// <summary>
		/// The chart is redrawn when the focus comes to it (OnEnter), as after the operation
		/// center's Focus() once it has charted; there Mono raises GotFocus but not Enter.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}
		#endregion

		#region 印刷
		/// <summary>
		/// Prints rows from _iRowStart, starting on line PrintRow of the sheet, until the page is
		/// full, and keeps in _kps where the next page goes on. Paginate walks all the rows and
		/// only notes the breaks.
		/// </summary>
		private bool RenderPrint(Graphics g, KarteRenderType krt)
		{
			int cPrintRow = Global.Setting.IsB5Karte ? 25 : 29;
			int iRowEnd = Math.Min(_iRowStart + _cRow, _karte.GetRowCount());
			int iPrintRow = (krt == KarteRenderType.Print) ? _kps.PrintRow - 1 : 0;
			int iRowFirst = _iRowStart;
			for (int iRow = _iRowStart; iRow < iRowEnd; iRow++)
			{
				DailyUnit du = _karte.GetDailyUnit(iRow);
				int[] rg = _karte.GetRows(iRow, SmartPaneColumnTypes.Date);
				// A page starts with the date and the diagnosis of its first row.
				bool bTop = (iRow == iRowFirst);
				if (!GlobalMethod.IsPaginate(krt) && (bTop || (2 == rg.Length && rg[0] == iRow)))
				{
					DrawDate(g, du, new RectangleF(), iPrintRow, krt);
				}
				rg = _karte.GetRows(iRow, SmartPaneColumnTypes.Region);
				if (!GlobalMethod.IsPaginate(krt) && 2 == rg.Length && (rg[0] == iRow || bTop))
				{
					DrawRegion(g, rg[0], GetPrintArea(krt, SmartPaneColumnTypes.Region, iRow, KartePrintTreatmentArea.RegionRange, iPrintRow), krt);
				}
				bool bEmptyTreatment;
				int iT = DrawRow(g, iRow, iPrintRow, du, krt, out bEmptyTreatment);
				iPrintRow += iT;
				_kps.EndLine = iRow + 1;
				_kps.PrintRow = iPrintRow;
				if (AdjustPageBreak(ref iPrintRow, ref iRow, cPrintRow - 1, iT, krt, bEmptyTreatment))
				{
					// The next page goes on after iRow; a split comment rolled iRow back to redo
					// its row. A last row that just fills the page ends the print here.
					if (iRow + 1 < iRowEnd || 0 < _iInner)
					{
						_cRow -= iRow + 1 - _iRowStart;
						_iRowStart = iRow + 1;
						_kps.PrintRow = 1;
						_kps.Page++;
						return true;
					}
					break;
				}
				if (GlobalMethod.IsPaginate(krt))
				{
					// Only the row that filled the page is split; the next one starts whole.
					_iInner = 0;
				}
			}
			if (krt == KarteRenderType.Print)
			{
				EndPrint();
			}
			return false;
		}
		#endregion

		#region 行
		/// <summary>
		/// The treatment and score of one row, or the account of a visit with the month total
		/// under it when the visit closes a month. Returns the print lines used.
		/// </summary>
		private int DrawRow(Graphics g, int iRow, int iPrintRow, DailyUnit du, KarteRenderType krt)
		{
			bool bEmptyTreatment;
			return DrawRow(g, iRow, iPrintRow, du, krt, out bEmptyTreatment);
		}

		private int DrawRow(Graphics g, int iRow, int iPrintRow, DailyUnit du, KarteRenderType krt, out bool bEmptyTreatment)
		{
			bEmptyTreatment = false;
			CureUnit cu = _karte.GetCureUnit(iRow);
			if (_karte.IsAccountRow(iRow))
			{
				return DrawAccount(g, iRow, iPrintRow, du, cu, krt);
			}
			TreatmentRow tr = _karte.GetTreatmentRow(iRow);
			if (null == tr)
			{
				return 1;
			}
			DiagnosisUnit di = _karte.GetDiagnosisUnit(iRow);
			SiteUnit su = (null != di && 0 < di.Sites.Count) ? di.Sites[0] : null;
			return DrawTreatmentRow(g, tr, KarteFont.Font, KarteFont.Brush, KarteFont.Pen, iRow, iPrintRow, su,
				(null != cu) ? cu.FeeType : FeeType.None, _karte.Profiles.IsInfant(du.CureDate), krt, du.CureDate, out bEmptyTreatment);
		}

		/// <summary>
		/// 会計の行: what the patient paid for the visit (or, before the account is settled, the
		/// share worked out from the points). On print only the amount goes to its column.
		/// </summary>
		private int DrawAccount(Graphics g, int iRow, int iPrintRow, DailyUnit du, CureUnit cu, KarteRenderType krt)
		{
			bool bMonthTotal = _karte.IsMonthTotal(cu) && (!GlobalMethod.IsPrintKarte(krt) || _bPrintMonthTotal);
			if (GlobalMethod.IsPaginate(krt))
			{
				return bMonthTotal ? 2 : 1;
			}
			int iScore;
			int iAmount;
			string str;
			AccountInfo ai = cu.GetAccountInfo();
			if (null != ai && !ai.IsEmpty())
			{
				iScore = ai.Score;
				iAmount = ai.Income;
				str = "会計  負担金 " + ai.InsuranceFee.ToString("#,##0") + "円";
				str += (0 != ai.OwnExpenseFee) ? "  自費 " + ai.OwnExpenseFee.ToString("#,##0") + "円" : "";
				str += (0 != ai.GoodsPrice) ? "  物販 " + ai.GoodsPrice.ToString("#,##0") + "円" : "";
				str += (0 != ai.AdjustmentFee) ? "  調整 " + ai.AdjustmentFee.ToString("#,##0") + "円" : "";
				str += "  入金 " + ai.Income.ToString("#,##0") + "円";
				str += (0 != ai.OutstandingFee) ? "  未収 " + ai.OutstandingFee.ToString("#,##0") + "円" : "";
			}
			else
			{
				_karte.GetFee(du, cu, CalculateMode.Quick, null, out iScore, out iAmount);
				str = "会計  負担金 " + iAmount.ToString("#,##0") + "円 (未精算)";
			}
			DrawAccountLine(g, iRow, 0, iPrintRow, str, iScore, iAmount, krt);
			if (!bMonthTotal)
			{
				return 1;
			}
			_karte.GetRealTotalFee(du.CureDate, out iScore, out iAmount);
			DrawAccountLine(g, iRow, 1, iPrintRow + 1, "月計  負担金 " + iAmount.ToString("#,##0") + "円", iScore, iAmount, krt);
			return 2;
		}

		/// <summary>
		/// iLine 0 is the account, 1 the month total: on screen the lower half of the row, on
		/// print the next line with 月計 and the month's points.
		/// </summary>
		private void DrawAccountLine(Graphics g, int iRow, int iLine, int iPrintRow, string str, int iScore, int iAmount, KarteRenderType krt)
		{
			StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
			sf.LineAlignment = StringAlignment.Center;
			if (GlobalMethod.IsPrintKarte(krt))
			{
				if (1 == iLine)
				{
					g.DrawString("月計", KarteFont.Font, KarteFont.Brush, GetPrintArea(krt, SmartPaneColumnTypes.Treatment, iRow, KartePrintTreatmentArea.TreatmentRange, iPrintRow), sf);
					sf.Alignment = StringAlignment.Far;
					g.DrawString(iScore.ToString("#,##0"), fontAlphabet, KarteFont.Brush, GetPrintArea(krt, SmartPaneColumnTypes.Score, iRow, KartePrintTreatmentArea.ScoreRange, iPrintRow), sf);
				}
				sf.Alignment = StringAlignment.Far;
				g.DrawString(iAmount.ToString("#,##0"), fontAlphabet, KarteFont.Brush, GetPrintArea(krt, SmartPaneColumnTypes.Score, iRow, KartePrintTreatmentArea.AmountRange, iPrintRow), sf);
			}
			else
			{
				RectangleF rc = GetCell(iRow, SmartPaneColumnTypes.Treatment).Rectangle;
				rc.Y += iLine * dyRow;
				rc.Height = dyRow;
				g.DrawString(str, KarteFont.Font, Brushes.Blue, rc, sf);
				rc = GetCell(iRow, SmartPaneColumnTypes.Score).Rectangle;
				rc.Y += iLine * dyRow;
				rc.Height = dyRow;
				sf.Alignment = StringAlignment.Far;
				g.DrawString(iScore.ToString("#,##0"), fontAlphabet, Brushes.Blue, rc, sf);
			}
			sf.Dispose();
		}

		/// <summary>
		/// 日付: on screen the date over the day's rows with the visit's dentist (代診) under it;
		/// on print era, year, month and day each in their own box.
		/// </summary>
		private void DrawDate(Graphics g, DailyUnit du, RectangleF rc, int iPrintRow, KarteRenderType krt)
		{
			DateTime dt = du.CureDate;
			StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			if (GlobalMethod.IsPrintKarte(krt))
			{
				string[] rgstr = new string[] { dt.ToString("gg", _ci), _ci.DateTimeFormat.Calendar.GetYear(dt).ToString(), dt.Month.ToString(), dt.Day.ToString() };
				for (int i = 0; i < rgstr.Length; i++)
				{
					RectangleF rcPrint = _rectArea[(int)KartePrintTreatmentArea.DateEra + i];
					rcPrint.Y += iPrintRow * dyPrintRow;
					g.DrawString(rgstr[i], (0 == i) ? KarteFont.Font : fontAlphabet, KarteFont.Brush, rcPrint, sf);
				}
			}
			else
			{
				RectangleF rcLine = rc;
				rcLine.Height = dyRow;
				g.DrawString(dt.ToString("ggy.M.d", _ci), Font, KarteFont.Brush, rcLine, sf);
				string strDentist = "";
				foreach (CureUnit cu in du.CureUnitList)
				{
					if (!string.IsNullOrEmpty(cu.Dentist))
					{
						strDentist = cu.Dentist;
					}
				}
				if ("" != strDentist && rc.Height > dyRow)
				{
					rcLine.Y += dyRow;
					g.DrawString("代診 " + strDentist, RegionFont, KarteFont.Brush, rcLine, sf);
				}
			}
			sf.Dispose();
		}

		/// <summary>
		/// 部位・傷病名 of the diagnosis whose treatment rows start at iRow; basic fee and
		/// objective rows have none. Red teeth are invalid (a denture over a remaining root), a
		/// blue mark is a disease not printed on the claim.
		/// </summary>
		private void DrawRegion(Graphics g, int iRow, RectangleF rc, KarteRenderType krt)
		{
			DiagnosisUnit di = _karte.GetDiagnosisUnit(iRow);
			if (null == di || !((IList)di.TreatmentRow).Contains(_karte.GetTreatmentRow(iRow)))
			{
				return;
			}
			rc.Height = GlobalMethod.IsPrintKarte(krt) ? dyPrintRow : dyRow;
			if (!GlobalMethod.IsPrintKarte(krt))
			{
				rc.Inflate(-2, 0);
			}
			SizeF sz = renderRegion.Draw(g, di.Sites, KarteFont.Brush, KarteFont.Pen, rc, di.InvalidTeeth, krt);
			if (!GlobalMethod.IsPrintKarte(krt))
			{
				if (0 < di.Sites.Count && di.Sites[0].NotPrintRezept)
				{
					g.FillRectangle(Brushes.Blue, rc.X, rc.Y + 2, 3, 3);
				}
				if (di.ExcludePublicInsuranceTarget)
				{
					StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
					sf.LineAlignment = StringAlignment.Center;
					rc.X += sz.Width;
					rc.Width -= sz.Width;
					g.DrawString(" 公費対象外", RegionFont, Brushes.Blue, rc, sf);
					sf.Dispose();
				}
			}
		}
		#endregion

		private float GetCommentMarginX(KarteRenderType krt)
		{
			return GlobalMethod.IsPrintKarte(krt) ? PrintCommentMarginX : CommentMarginX;
		}

		private float GetCommentMarginY(KarteRenderType krt)
		{
			return GlobalMethod.IsPrintKarte(krt) ? PrintCommentMarginY : CommentMarginY;
		}

		/// <summary>
		/// Shrinks g horizontally by f and divides X and Width by f, so the rectangle stays where
		/// it was on the page. Callers save g.Transform first and restore it after drawing.
		/// </summary>
		private RectangleF ScaleRectangle(Graphics g, float f, RectangleF rect)
		{
			g.ScaleTransform(f, 1);
			rect.X /= f;
			rect.Width /= f;
			return rect;
		}
	}
}
