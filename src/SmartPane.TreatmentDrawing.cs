/*
 * Draws one treatment row of the chart onto a Graphics: the treatment name, medicine or gas text,
 * the attached comment, tooth faces, cancellation marks, error underline and the score column,
 * then reports how many print lines the row used. One call can span a page break. `_iInner`
 * carries the number of comment lines already placed on the current page into the next call.
 * `_htBreak` holds split points that a Paginate pass records and a later Print pass reads back.
 * The rest of the file maps cell indexes to rows and columns, moves the current cell, scrolls with
 * the mouse wheel and shows hover tooltips for the cell under the pointer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

using Microsoft.Win32;

namespace GarreRen.AllaRa
{
	public partial class SmartPane : System.Windows.Forms.UserControl
	{
		// draw karte treatment row
		private int DrawTreatmentRow(Graphics g, TreatmentRow tr, Font font, Brush brush, Pen pen, int iRow, int iPrintRow, SiteUnit su, FeeType ft, bool bInfant, KarteRenderType krt, DateTime dt, out bool bEmptyTreatment)
		{
			int iScore = 0;
			int iPrintLineCount = 1;
			// The row count per printed page is the limit used below to decide whether a comment
			// must be split mid-row onto the next page.
			int cPrintRow = Global.Setting.IsB5Karte ? 25 : 29; // カルテの縦行数（A4カルテは29行＋ページ切り替え追加3行で32行
			string strTreatmentLine = "";
			string strScoreLine = "";
			SizeF cs;
			StringFormat sfTreatment = new StringFormat(StringFormatFlags.NoWrap);
			StringFormat sfComment = new StringFormat(StringFormat.GenericTypographic);
			sfTreatment.Alignment = StringAlignment.Near;
			sfTreatment.LineAlignment = StringAlignment.Center;
			sfComment.Alignment = StringAlignment.Near;
			sfComment.LineAlignment = StringAlignment.Center;

			RectangleF r = GetPrintArea(krt, SmartPaneColumnTypes.Treatment, iRow, KartePrintTreatmentArea.TreatmentRange, iPrintRow);
			bool bError = tr.ErrorMessage != null && "" != tr.ErrorMessage;
			bool bCancel = false;
			bool bEmptyTreatmentBeforeMedicine = false;
			Brush textBrush;
			RectangleF prect;
			// Despite its name this holds the treatment area's width; CalcLineHeight uses it as
			// the width available to wrap the comment.
			float dyLineHeight = r.Width;
			bool bCommentInline = false;
			textBrush = brush;

			// draw treatment unit
			foreach (TreatmentUnit tu in tr.TreatmentUnitList)
			{
				// 実際に請求する場合は患者の性別を見て、そのフィールドの選択肢から処置名を取得する
				TreatmentUnit tuActual = GlobalMethod.ReplaceRealData(ft, tu, bInfant, dt);

				// Both this flag and bCancel below are reassigned on every unit, so only the last
				// unit in the list decides them, while the tooth flag is OR-accumulated over all
				// units.
				bCommentInline = GlobalMethod.IsComment(tu.CodeNumber);
				if (bCommentInline)
				{
					// Comment codes 4701, 4702 and 4703 are excluded, so they are not drawn in
					// green as inline comments.
					bCommentInline &= (tu.CodeNumber != 4701 && tu.CodeNumber != 4702 && tu.CodeNumber != 4703);
				}

				// Names are joined with two spaces, and the trailing separator is trimmed after
				// the loop; GetTreatmentRowWidth builds the same string the same way to measure
				// it.
				strTreatmentLine += GlobalMethod.TreatmentStringFromMaster(tuActual.Text, tuActual.Multiple) + "  ";
				// The row score sums each unit's score times its multiple, for example 40 × 2 + 15
				// × 1 = 95.
				iScore += tuActual.Score * tuActual.Multiple;
				strScoreLine = GlobalMethod.MergeScoreStringFromMaster(tuActual.Score, tuActual.Multiple, strScoreLine);
				TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tuActual.CodeNumber);
				bEmptyTreatmentBeforeMedicine |= ti != null && ti.ShowToothCavity && (tr.ExtraTeeth != null);

				// 傷病名と紐付けが必要なコメント
				bCancel = (tu.CodeNumber >= 4000 && tu.Score == 0 && tr.Comment.Sites.Count > 0);
			}

			strTreatmentLine = strTreatmentLine.Trim();

			// コメント印刷ボタンの場合は処置名をカットする
			bool bNotPrintTreatmentButton = (krt == KarteRenderType.Print && iPrintRow == 0 && _htBreak.ContainsKey(iRow));
			if (bNotPrintTreatmentButton)
			{
				strTreatmentLine = "";
			}

			if (bCommentInline)
			{
				textBrush = Brushes.Green;
			}

			// draw docman's document name
			if (tr.DocPathName != null && "" != tr.DocPathName)
			{
				strTreatmentLine += " " + System.IO.Path.GetFileNameWithoutExtension(tr.DocPathName);
			}

			// draw medicine or daily dose
			if (tr.ExtraData != null)
			{
				if (tr.ExtraData is LaughingGas)
				{
					if (tr.TreatmentUnitList.Count == 0)
					{
						// With no treatment units, both the text and the score come from the gas
						// data, and the summed score from the loop is overwritten through the out
						// parameter.
						strTreatmentLine = GlobalMethod.BuildGasString((LaughingGas)tr.ExtraData, krt, out iScore);
						strScoreLine = iScore.ToString();
						GlobalMethod.DrawString(g, strTreatmentLine, font, brush, r, sfComment, krt);
					}
					else if (!GlobalMethod.IsPaginate(krt))
					{
						g.DrawString(strTreatmentLine, font, brush, r, sfTreatment);
					}
				}
				else if (tr.ExtraData is MedicineRecordBaseCollection)
				{
					MedicineRecordBaseCollection mrCollection = (MedicineRecordBaseCollection)tr.ExtraData;
					// More than one medicine record (and not OAct) is rendered as a mixed-drug
					// block; a single record goes through RenderMedicine, which rewrites both the
					// text and the score string.
					if (tr.MedicineType != MedicineType.OAct && mrCollection.Count > 1)
					{
						float dyMedicineRow;
						int iMixedDrugLineCount;
						if (GlobalMethod.IsPrintKarte(krt))
						{
							// 独立変数で出力カルテへの出力
							dyMedicineRow = 9f / mrCollection.Count;
						}
						else
						{
							// 複数の薬剤をカルテ画面に出力
							dyMedicineRow = dyRow;
						}
						GlobalMethod.RenderMixedDrug(g, r, mrCollection, dyMedicineRow, font, pen, brush, krt, dt, out strScoreLine, out iMixedDrugLineCount);
					}
					else
					{
						// 単独変数で出力カルテへの出力
						RenderMedicine(g, (MedicineRecordBaseCollection)tr.ExtraData, sfTreatment, r, ref strTreatmentLine, ref strScoreLine, krt, dt, (tr.MedicineType == MedicineType.Prescription));
					}

					if (tr.MedicineType == MedicineType.Prescription)
					{
						// 処方の場合薬剤の点数は表示しない
						strScoreLine = "";
					}
				}
			}
			else
			{
				// コメントや薬剤はない場合はコメント表示時に表示
				if ("" == tr.Comment.Text && !GlobalMethod.IsPaginate(krt))
				{
					// Without medicine and without a comment, the treatment text is drawn here;
					// when a comment exists, the comment branch below draws the text itself.
					g.DrawString(strTreatmentLine, font, textBrush, r, sfTreatment);
				}
			}

			if (!GlobalMethod.IsPrintKarte(krt))
			{
				// A 3 × 3 red marker at the top-left corner flags an isolated row, only on screen
				// and only when editable; OnMouseMove explains it in the tooltip.
				if (!_bReadOnly && tr.IsIsolated)
				{
					prect = r;
					prect.X += 2;
					prect.Y += 2;
					prect.Height = 3;
					prect.Width = 3;
					g.FillRectangle(Brushes.Red, prect);
				}
			}

			// if the treatment has comment, draw it
			if ("" != tr.Comment.Text)
			{
				prect = r;
				int iStart = 0;
				int iEnd = 0;
				// For this kind of row the comment is drawn first, and the rest of the row starts
				// after its measured width.
				if (bCancel)
				{
					// 検査治療材料名
					cs = DrawComment(g, tr, sfComment, prect, krt);
					prect.X += cs.Width;
					prect.Width -= cs.Width;
				}

				float commentLineHerght = CalcLineHeight(g, tr, dyLineHeight, krt);
				// `_iInner` is zero unless the previous call split a comment across a page; the
				// else branch handles that continuation.
				if (0 == _iInner)
				{
					// A comment wraps to the following lines when printing needs more than one
					// line or when the screen row is taller than a single row.
					if (GlobalMethod.IsPrintKarte(krt) && commentLineHerght > 1 ||
						r.Height > dyRow)
					{
						// 治療行が複数行の（印刷の場合は1行以上の）場合薬とコメントを次の行に出力
						if (!GlobalMethod.IsPrintKarte(krt))
						{
							prect.Height = dyRow;
						}
						else
						{
							prect.Height = dyPrintRow;
						}

						if (!GlobalMethod.IsPaginate(krt))
						{
							g.DrawString(strTreatmentLine, font, textBrush, prect, sfTreatment);
						}

						if (GlobalMethod.IsPrintKarte(krt) && tr.IsCancellation)
						{
							DrawDoubleStrikeout(g, strTreatmentLine, font, prect, sfTreatment, krt);
						}

						prect = r;
						if (GlobalMethod.IsPrintKarte(krt))
						{
							// コメントの残りの高さに応じて切り取り枠を調整する
							iPrintLineCount = (int)commentLineHerght;
							if ("" != strTreatmentLine)
							{
								// 出力カルテの場合は薬剤と処置で1行なので調整しない
								prect.Height = (iPrintLineCount - 1) * dyPrintRow;
								prect.Y += dyPrintRow;
							}
							else
							{
								// 出力カルテで処置なしの場合は切り取り枠もずらさない
								iPrintLineCount--;
								prect.Height = iPrintLineCount * dyPrintRow;
							}

							// This is reset first, so `_iInner` is nonzero afterwards only if this
							// row actually overflows the page.
							_iInner = 0;
							// コメントを出力するとカルテからはみ出す場合は行途中で改ページ
							if (iPrintRow + iPrintLineCount > cPrintRow)
							{
								_iInner = cPrintRow - iPrintRow;
							}

							if (0 < _iInner)
							{
								// 行の途中で分割
								// コメントを分割する計算を開始
								iStart = 1;
								// 最終出力行数をコメントが実際に切り取られた残りの行数に変更
								if ("" == strTreatmentLine)
								{
									// Without a treatment line the comment starts on the row
									// itself, so one more comment line fits on this page.
									_iInner++;
								}

								iEnd = _iInner;
								if (krt == KarteRenderType.Paginate)
								{
									// 出力するページ数をカルテ編集で分かるように保持
									int[] n = new int[2];
									n[0] = iEnd;
									n[1] = (int)commentLineHerght;
									if ("" == strTreatmentLine)
									{
										n[1]++;
									}
									// This records {lines printed on this page, total lines} so
									// that the Print pass can resume the comment at n[0]. Adding
									// the same row twice would throw, so each row is expected to
									// be paginated once.
									_htBreak.Add(iRow, n);
								}
							}
						}
						else if ("" != strTreatmentLine)
						{
							// カルテ編集の場合は2行目以降に高さを調整する
							prect.Y += dyRow;
							prect.Height -= dyRow;
						}
						// The comment box is shrunk by the comment margins on all sides before
						// drawing.
						prect.Inflate(-GetCommentMarginX(krt), -GetCommentMarginY(krt));
					}
					else
					{
						// 治療行が1行の場合は行内にコメントを出力する予定
						g.DrawString(strTreatmentLine, font, textBrush, prect, sfTreatment);
						// On a single-line row the comment continues on the same line, after the
						// measured treatment text plus a margin.
						cs = g.MeasureString(strTreatmentLine, font, dxMax, sfTreatment);
						float fOffset = cs.Width + GetCommentMarginX(krt);
						prect.X += fOffset;
						prect.Width -= fOffset;
						// Render teeth
						if (su != null)
						{
							// 歯式欄で歯牙の位置を表示する
							if (bEmptyTreatmentBeforeMedicine)
							{
								// The tooth faces are placed after the text using the Paginate
								// render type, and the returned width moves the comment further
								// right.
								fOffset = GlobalMethod.ShowToothFace(g, strTreatmentLine, font, brush, pen, prect, sfTreatment, tr.ExtraTeeth, renderRegion, KarteRenderType.Paginate);
								prect.X += fOffset;
								prect.Width -= fOffset;
							}
						}
					}
				}
				else
				{
					// 次のページに進むためにコメントを分割する計算を開始
					iStart = _iInner;
					iEnd = (int)commentLineHerght;
					_iInner = 0;
					iPrintLineCount = iEnd - iStart;
					// 前ページに続きの場合は、点数は出力しない
					strScoreLine = "";
				}

				if (!bCancel)
				{
					if (bNotPrintTreatmentButton)
					{
						int[] n = new int[2];
						n = (int[])_htBreak[iRow];
						iStart = n[0];
						iEnd = n[1];
						iPrintLineCount = iEnd - iStart;
						strScoreLine = "";
					}

					DrawComment(g, tr, sfComment, prect, krt, iStart, iEnd);
				}
			}
			else
			{
				// A row without a comment can never continue a split, so the carried state is
				// cleared.
				_iInner = 0;
			}

			if (su != null)
			{
				if (bEmptyTreatmentBeforeMedicine)
				{
					// 歯式欄で歯牙の位置を表示する
					prect = r;
					prect.Height = GlobalMethod.IsPrintKarte(krt) ? dyPrintRow : dyRow;
					GlobalMethod.ShowToothFace(g, strTreatmentLine, font, brush, pen, prect, sfTreatment, tr.ExtraTeeth, renderRegion, krt);
				}
			}

			prect = r;
			prect.Height = GlobalMethod.IsPrintKarte(krt) ? dyPrintRow : dyRow;
			if (tr.IsCancellation)
			{
				// 各欄の横幅を超えて全角 45 桁以上のとき
				if (r.Height > dyRow)
				{
					// 薬剤や紙材料以外の場合
					if (tr.ExtraData == null ||
						tr.ExtraData.GetType() != typeof(MedicineRecordBaseCollection) ||
						((MedicineRecordBaseCollection)tr.ExtraData).Count == 1)
					{
						DrawDoubleStrikeout(g, strTreatmentLine, font, prect, sfTreatment, krt);
						r.Y += dyRow;
						r.Height -= dyRow;
					}

					r.Inflate(-GetCommentMarginX(krt), -GetCommentMarginY(krt));
					// A と B を結ぶ直線
					if (!GlobalMethod.IsPaginate(krt))
					{
						g.DrawLine(Pens.Black, r.X, r.Y, r.X + r.Width, r.Y + r.Height);
						// B と A を結ぶ直線
						g.DrawLine(Pens.Black, r.X, r.Y + r.Height, r.X + r.Width, r.Y);
					}
				}
				else
				{
					// ほぼ常識範囲内の文字数
					string str = strTreatmentLine;
					// A single-line row strikes the treatment and comment together, as one
					// measured string.
					str = str + tr.Comment.Text;
					DrawDoubleStrikeout(g, str, font, prect, sfTreatment, krt);
				}
			}
			else
			{
				// 印刷時はエラーメッセージを出力しない
				if (!GlobalMethod.IsPrintKarte(krt) && Global.Setting.ShowError)
				{
					// draw error line
					if (bError)
					{
						// The error underline appears only on screen, only when the ShowError
						// setting is on, and only for rows that are not cancelled.
						DrawErrorLine(g, strTreatmentLine, font, prect, tr.ErrorMessage, sfTreatment);
					}
				}
			}

			// draw score
			r = GetPrintArea(krt, SmartPaneColumnTypes.Score, iRow, KartePrintTreatmentArea.ScoreRange, iPrintRow);
			if (!GlobalMethod.IsPrintKarte(krt))
			{
				// 常識範囲内の文字数（1行に収まる）にしておく
				r.Height = dyRow;
			}
			sfTreatment.Alignment = StringAlignment.Far;
			sfTreatment.LineAlignment = StringAlignment.Center;
			if ("" != strScoreLine)
			{
				Matrix matrix = null;
				if (GlobalMethod.IsPrintKarte(krt))
				{
					// 点数欄幅を超えないように合わせて縮小する
					cs = g.MeasureString(strScoreLine, fontAlphabet);
					// When printing, a score wider than its column is drawn under a temporary
					// scale of column width / text width, for example 40 / 50 = 0.8. The original
					// transform is restored afterwards.
					if (cs.Width > r.Width)
					{
						// マトリクスを保存
						matrix = g.Transform;
						// 拡大/縮小
						r = ScaleRectangle(g, r.Width / cs.Width, r);
					}
				}
				if (!GlobalMethod.IsPaginate(krt))
				{
					g.DrawString(strScoreLine, fontAlphabet, SystemBrushes.WindowText, r, sfTreatment);
				}

				if (tr.IsCancellation)
				{
					DrawDoubleStrikeout(g, strScoreLine, fontAlphabet, r, sfTreatment, krt);
				}

				if (matrix != null)
				{
					// マトリックスを戻す（本来の拡大率に戻す）
					g.ResetTransform();
					g.Transform = matrix;
				}
			}
			else if (!GlobalMethod.IsComment(tr))
			{
				// A row with units or extra data but no score string gets a horizontal dash in the
				// score column instead of a number; comment rows get nothing.
				if (0 < tr.TreatmentUnitList.Count || tr.ExtraData != null)
				{
					// 点数がない処置の場合は横線を出力する
					Pen pLine = new Pen(Color.Black, GlobalMethod.IsPrintKarte(krt) ? _fPrintPenWidth : 1);
					// The dash is inset 2 units from each side on print and 20 pixels on screen.
					int iLineOffset = GlobalMethod.IsPrintKarte(krt) ? 2 : 20;
					g.DrawLine(pLine, r.X + iLineOffset, r.Y + r.Height / 2, r.X + r.Width - iLineOffset, r.Y + r.Height / 2);
				}
			}

			sfTreatment.Dispose();
			sfComment.Dispose();

			// This reports whether the row ended with no treatment text, after blanking and
			// medicine rendering may have changed it.
			bEmptyTreatment = strTreatmentLine == "";
			// The result is 1 unless the comment logic above changed the line count for printing.
			return iPrintLineCount;
		}

		// コメントの埋め込み
		private SizeF DrawComment(Graphics g, TreatmentRow tr, StringFormat sf, RectangleF rect, KarteRenderType krt, int iStart = 0, int iEnd = 0)
		{
			System.Collections.ArrayList alComment = new System.Collections.ArrayList();
			Pen pPhantomGuideLine = new Pen(KarteFont.Color, GlobalMethod.IsPrintKarte(krt) ? _fPrintPenWidth : 1);

			// comment set by user
			// draw comment user's
			float dxTreatment = GetTreatmentRowWidth(g, tr, rect.Width, krt);
			// The comment is broken into lines in alComment. The first line is narrowed by the
			// width of the treatment text, and later lines get the full rectangle width.
			SizeF szComment = GlobalMethod.FormatComment(g, tr.Comment, KarteFont.Font, KarteFont.Brush, pPhantomGuideLine,
							sf, renderRegion, dxTreatment, rect.Width, alComment, 0, krt);
			if (0 != alComment.Count)
			{
				ArrayList alPrintArea = new ArrayList();
				// 出力カルテへの分割出力かどうかで出力行を調整する
				if (GlobalMethod.IsPrintKarte(krt) && (0 != iStart || 0 != iEnd))
				{
					// On print, the range [iStart, iEnd) selects only the lines for this page, and
					// the box height becomes that many print rows; iEnd must not exceed the number
					// of formatted lines.
					for (int i = iStart; i < iEnd; i++)
					{
						alPrintArea.Add(alComment[i]);
					}

					rect.Height = (iEnd - iStart) * dyPrintRow;
				}
				else
				{
					alPrintArea.AddRange(alComment);
				}

				// 要約は緑で表示
				Brush bru = (tr.Comment.PrintSummary ? Brushes.Green : KarteFont.Brush);
				if (tr.Comment.TextType == KarteTextType.Objective)
				{
					bru = Brushes.Blue;
				}

				GlobalMethod.DrawComment(g, KarteFont.Font, bru, pPhantomGuideLine, sf, renderRegion, rect, alPrintArea, krt, true, 0f);

				// コメント分割時の×印
				if (GlobalMethod.IsPrintKarte(krt) && tr.IsCancellation && alPrintArea.Count > 1 && !GlobalMethod.IsPaginate(krt))
				{
					rect.Inflate(-GetCommentMarginX(krt), -GetCommentMarginY(krt));

					{
						Pen p = new Pen(Color.Black, _fPrintPenWidth);
						// A と B を結ぶ直線
						g.DrawLine(p, rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height);

						// B と A を結ぶ直線
						g.DrawLine(p, rect.X, rect.Y + rect.Height, rect.X + rect.Width, rect.Y);

						p.Dispose();
					}
				}
			}

			pPhantomGuideLine.Dispose();

			return szComment;
		}

		// medicine row
		private void RenderMedicine(Graphics g, MedicineRecordBaseCollection mrs, StringFormat sf, RectangleF rect, ref string strTreatment, ref string strTreatmentScore, KarteRenderType krt, DateTime dt, bool bPrescription)
		{
			// Only the first record is rendered; callers send multi-record collections to the
			// mixed-drug path instead.
			MedicineRecordBase tr = mrs[0];
			int iScore;
			string strScoreNew = "";
			string strCommentNew = "";

			// マスタから取得した診療行為を表示する場合
			if (tr.Classify == MedicineClassify.OAct)
			{
				strCommentNew = strTreatment + " ";
			}

			bool bTreatmentSpace = !bPrescription;
			// An OAct record whose treatment has no score string is built without the treatment
			// spacing, and later its score is dropped entirely.
			if (tr.Classify == MedicineClassify.OAct && string.Empty == strTreatmentScore)
			{
				bTreatmentSpace = false;
			}

			strCommentNew += GlobalMethod.BuildMedicineString(dt, tr, bTreatmentSpace, true, out iScore, out strScoreNew);
			// マスタから取得した診療行為を表示する場合
			if (tr.Classify == MedicineClassify.OAct)
			{
				if (String.Empty == strTreatmentScore)
				{
					iScore = 0;
					strScoreNew = "";
				}
				else
				{
					// The treatment score and medicine score are joined as text, for example "12"
					// and "30" give "12 + 30".
					strScoreNew = strTreatmentScore + " + " + strScoreNew;
				}
			}

			Matrix matrix = null;
			if (GlobalMethod.IsPrintKarte(krt))
			{
				// 点数欄幅を超えないように合わせて縮小する
				SizeF sz = g.MeasureString(strCommentNew, KarteFont.Font);
				if (sz.Width > rect.Width)
				{
					// マトリクスを保存
					matrix = g.Transform;
					// 拡大/縮小
					rect = ScaleRectangle(g, rect.Width / sz.Width, rect);
				}
			}

			GlobalMethod.DrawString(g, strCommentNew, KarteFont.Font, KarteFont.Brush, rect, sf, krt);

			if (matrix != null)
			{
				// マトリックスを戻す（本来の拡大率に戻す）
				g.ResetTransform();
				g.Transform = matrix;
			}

			// Both ref strings are replaced, so the caller's treatment line and score line become
			// the medicine text and its combined score.
			strTreatment = strCommentNew;
			strTreatmentScore = strScoreNew;
		}

		/// <summary>
		/// Rebuilds the unreplaced treatment text just as DrawTreatmentRow does, and returns the
		/// width left for a comment on the same line: the given width minus the text width and one
		/// margin.
		/// </summary>
		private float GetTreatmentRowWidth(Graphics g, TreatmentRow tr, float dxTreatment, KarteRenderType krt)
		{
			string strTreatment = "";
			foreach (TreatmentUnit tu in tr.TreatmentUnitList)
			{
				strTreatment += GlobalMethod.TreatmentStringFromMaster(tu.Text, tu.Multiple) + "  ";
			}
			if (tr.DocPathName != null && "" != tr.DocPathName)
			{
				strTreatment += " " + Path.GetFileNameWithoutExtension(tr.DocPathName);
			}
			strTreatment = strTreatment.Trim();
			SizeF sz = g.MeasureString(strTreatment, KarteFont.Font, dxMax);
			float fOffset = sz.Width + GetCommentMarginX(krt);
			// 1 行のコメント表示エリアの幅を狭める
			return dxTreatment - fOffset;
		}

		/// <summary>
		/// 処置にコメント埋没表示する場合のコメントの高さをドット(印刷の場合は行)で返す
		/// </summary>
		/// <param name="g"></param>
		/// <param name="tr"></param>
		/// <param name="dxTreatment"></param>
		/// <param name="krt"></param>
		/// <returns></returns>
		private float CalcLineHeight(Graphics g, TreatmentRow tr, float dxTreatment, KarteRenderType krt)
		{
			float dxComment = GetTreatmentRowWidth(g, tr, dxTreatment, krt);

			// コメントの高さを計算
			ArrayList alComment = new ArrayList();
			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
			sf.LineAlignment = StringAlignment.Center;
			SizeF szComment = GlobalMethod.FormatComment(g, tr.Comment, KarteFont.Font, KarteFont.Brush, KarteFont.Pen,
				sf, renderRegion, dxComment, dxTreatment - GetCommentMarginX(krt) * 2, alComment, 0, krt);

			if (alComment.Count > 1)
			{
				// 治療行が複数行を要求する場合は必ず 1 行目を使用するのでプラス 1 行隣の 2 行目から出力する

				if (GlobalMethod.IsPrintKarte(krt))
				{
					// Each wrapped comment line is one print row, for example 3 formatted lines
					// return 3.
					return alComment.Count;
				}
				else
				{
					// On screen the height is the comment height plus top and bottom margins, plus
					// one row when there is a treatment line above it.
					float lineHeight = szComment.Height + (GetCommentMarginY(krt) * 2);
					if (0 < tr.TreatmentUnitList.Count)
					{
						lineHeight += dyRow;
					}
					return lineHeight;
				}
			}
			else
			{
				if (GlobalMethod.IsPrintKarte(krt))
				{
					// 治療行は 1 行のみ
					return 1;
				}
				else
				{
					return dyRow;
				}
			}
		}

		private void DrawDoubleStrikeout(Graphics g, string str, Font font, RectangleF rect, StringFormat sf, KarteRenderType krt)
		{
			// 二重の取り消し線を引く
			if (!GlobalMethod.IsPaginate(krt))
			{
				// The two strike lines sit on either side of the vertical centre: 0.3 units apart
				// on print, 2 pixels on screen. For a height of 20 on screen that puts them at 8
				// and 12.
				float fLineIn = rect.Height / 2;
				fLineIn -= (GlobalMethod.IsPrintKarte(krt) ? 0.3f : 2);
				float fLineOut = rect.Height / 2;
				fLineOut += (GlobalMethod.IsPrintKarte(krt) ? 0.3f : 2);
				SizeF cs = g.MeasureString(str, font, dxMax, sf);
				Pen pLine = new Pen(Color.Black, (GlobalMethod.IsPrintKarte(krt) ? _fPrintPenWidth : 1));
				// The lines span only the measured text width, anchored to the left edge for Near
				// alignment and otherwise to the right edge, which matches the right-aligned
				// score.
				if (sf.Alignment == StringAlignment.Near)
				{
					// 左寄せの文字に取り消し線
					g.DrawLine(pLine, rect.X, rect.Y + fLineIn, rect.X + cs.Width, rect.Y + fLineIn);
					g.DrawLine(pLine, rect.X, rect.Y + fLineOut, rect.X + cs.Width, rect.Y + fLineOut);
				}
				else
				{
					// 右寄せの文字に取り消し線
					g.DrawLine(pLine, rect.X + rect.Width - cs.Width, rect.Y + fLineIn, rect.X + rect.Width, rect.Y + fLineIn);
					g.DrawLine(pLine, rect.X + rect.Width - cs.Width, rect.Y + fLineOut, rect.X + rect.Width, rect.Y + fLineOut);
				}
				pLine.Dispose();
			}
		}

		// error line
		private void DrawErrorLine(Graphics g, string str, Font font, RectangleF rect, string strErrorMessage, StringFormat sf)
		{
			if (!_bHideErrorLine)
			{
				// text's width
				float fLineIn = (rect.Height - Font.Height) / 2 + Font.Height;
				SizeF cs = g.MeasureString(str, font, dxMax, sf);
				Pen pLine;
				// One specific message gets a thin blue dashed line, and every other error gets a
				// thicker red dotted line.
				if (strErrorMessage == "直接入力で登録された処置です")
				{
					pLine = new Pen(Color.Blue, 1);
					pLine.DashStyle = DashStyle.Dash;

				}
				else
				{
					pLine = new Pen(Color.Red, 2);
					pLine.DashStyle = DashStyle.Dot;
				}
				g.DrawLine(pLine, rect.X, rect.Y + fLineIn, rect.X + cs.Width, rect.Y + fLineIn);
				pLine.Dispose();
			}
		}

		private Cell GetCurrentCell()
		{
			return GetCell(_iRowCur, _ColumnCur);
		}

		private void InvalidateCurrentRectangle()
		{
			RectangleF r = GetSelectedRectangle();
			this.Invalidate(new Rectangle((int)r.X, (int)r.Y, (int)r.Width, (int)r.Height));
		}

		private int RowFromCell(int iCell)
		{
			// Cells are stored row-major, _fCols.Length per visible row, starting at _iRowStart.
			// With 5 columns and a start row of 10, cell 12 is row 12, column 2.
			return (iCell / _fCols.Length) + _iRowStart;
		}

		private SmartPaneColumnTypes ColumnFromCell(int iCell)
		{
			return (SmartPaneColumnTypes)(iCell % _fCols.Length);
		}

		private Cell GetCell(int iRow, SmartPaneColumnTypes ct)
		{
			int iCell = ((iRow - _iRowStart) * _fCols.Length) + (int)ct;
			// An index below the cell list resolves to the column in the first stored row, and an
			// index past the end resolves to an entry near the end of the list. default(Cell) is
			// returned only when that fallback index is still negative.
			if ((0 <= iCell) && (iCell < cells.Count))
			{
				return cells[iCell];
			}
			else
			{
				if (iCell >= 0)
				{
					// iRow >= Count のとき、最後の行を返す
					iCell = cells.Count - 5 + (int)ct;
				}
				else
				{
					// iRow < 0 のとき、最初の行を返す
					iCell = (int)ct;
				}
				if (iCell >= 0)
				{
					return cells[iCell];
				}
			}
			return default(Cell);
		}

		public RectangleF GetCurrentRectangleF() // externally used
		{
			RectangleF rt = GetCurrentCell().Rectangle;
			return rt;
		}

		private RectangleF GetSelectedRectangle()
		{
			Cell c = GetCurrentCell();
			switch (_ColumnCur)
			{
				case SmartPaneColumnTypes.Date:
				case SmartPaneColumnTypes.Region:
					// 日付、部位は、グループの行数で。。。
					if (_karte != null)
					{
						// A Date or Region selection covers its whole group, so the rectangle
						// stretches from the group's first row to the bottom of its last row.
						int[] iRows = _karte.GetRows(_iRowCur, _ColumnCur);
						if (iRows.Length == 2)
						{
							// グループの先頭と最後の行。。。
							Cell cFirst = GetCell(iRows[0], _ColumnCur);
							Cell cLast = GetCell(iRows[1], _ColumnCur);
							// ･･･から矩形を作成
							c.Rectangle = new RectangleF(cFirst.Rectangle.X, cFirst.Rectangle.Y, cFirst.Rectangle.Width, cLast.Rectangle.Bottom - cFirst.Rectangle.Top);
						}
					}
					break;
				case SmartPaneColumnTypes.Treatment:
					//サイズそのまま
					break;
			}
			return c.Rectangle;
		}

		private void SetCurrentCell(int iCell)
		{
			bool b = false;
			// Pending text is committed only when the row or column actually changes, so clicking
			// the current cell again does nothing.
			if (iCell / _fCols.Length + _iRowStart != _iRowCur)
			{
				SetCurrentRow(iCell / _fCols.Length + _iRowStart);
				SetScrollBar();
				b = true;
			}
			if ((int)_ColumnCur != iCell % _fCols.Length)
			{
				SetCurrentColumn((SmartPaneColumnTypes)(iCell % _fCols.Length));
				b = true;
			}
			if (b)
			{
				// update the closed text stream
				CommitAll(true);
			}
		}

		public void SetRowIndex(int iRow) // externally used
		{
			SetCurrentRow(iRow);
			// The first visible row snaps to a multiple of _cRow, for example row 45 with 20 rows
			// per view shows rows 40 to 59.
			_iRowStart = _iRowCur / _cRow * _cRow;
			SetCurrentColumn(SmartPaneColumnTypes.Treatment);
			this.Invalidate();
		}

		public int GetRowIndex() // externally used
		{
			return _iRowCur;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			// マウスホイールのカウントを保存
			int wheelValue = e.Delta;

			bool bCanScroll = false;

			// プラス
			if (wheelValue < 0)
			{
				// A negative delta scrolls down one row while the start row is no more than row
				// count minus visible rows; a positive delta scrolls up one row, stopping at 0.
				if (_karte != null && _iRowStart <= _karte.GetRowCount() - _cRow)
				{
					_iRowStart += 1;
					bCanScroll = true;
				}
			}
				// マイナス
			else
			{
				if (_iRowStart > 0)
				{
					_iRowStart -= 1;
					bCanScroll = true;
				}
			}
			// スクロールが発生したときのみ、この処理を行うように工夫
			if (bCanScroll)
			{
				SetScrollBar();
				this.Invalidate();
			}

			return;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (Global.Setting.ShowError)
			{
				// エラー行のツールチップ
				if (null != this.cells && null != this._karte)
				{
					int i;
					Cell c;
					// The cell under the pointer is found by a linear hit test. The first matching
					// cell that has a message returns early, and every other case falls through to
					// clear the tooltip.
					for (i = 0; i < cells.Count; i++)
					{
						c = (this.cells[i]);
						if (c.Rectangle.Contains(e.X, e.Y))
						{
							int iRow = RowFromCell(i);
							SmartPaneColumnTypes ct = ColumnFromCell(i);
							if (iRow < _karte.GetRowCount())
							{
								if (ct == SmartPaneColumnTypes.Treatment)
								{
									// 処置
									TreatmentRow tr = _karte.GetTreatmentRow(iRow);

									string strMessage = tr.ErrorMessage;
									// With no error message, an isolated row explains the red
									// marker drawn in DrawTreatmentRow.
									if (strMessage == null && tr.IsIsolated)
									{
										strMessage = "先頭の赤いマークは単独処置を意味しています。他の処置項目に影響を与えずにこの処置だけ削除できます。";
									}

									SetToolTip(strMessage);
									return;
								}
								else if (ct == SmartPaneColumnTypes.Region)
								{
									// 傷病名
									SiteUnit su = GetCurrentSiteUnit();
									if (su != null)
									{
										if (su.NotPrintRezept)
										{
											SetToolTip("先頭の青いマークはレセプトに印刷しない傷病名です。");
											return;
										}
									}
								}
							}
						}
					}
				}
			}
			SetToolTip("");
		}


		private void SetToolTip(String str)
		{
			// The tooltip is reassigned only when its text changes, so mouse moves inside the same
			// cell do not reset it.
			if (this.toolTip.GetToolTip(this) != str)
			{
				this.toolTip.SetToolTip(this, str);
			}
		}
	}
}
