/*
 * Supplies Windows Forms helpers: a ListViewItem comparer, a button that can draw a colored frame,
 * a month calendar control, and two data holders describing query fields. The calendar builds its
 * geometry in FEnsureCell on every layout, paints the header and then the 7×6 day grid, and uses
 * the rectangles and dates stored during painting to resolve mouse clicks and arrow keys. Its
 * Settings object is only created in OnLoad, and geometry and drawing do nothing until it exists.
 * Selection changes, Enter and Esc raise ChangedEvent with null arguments. Two month buttons in
 * the optional two-line header page the view backward and forward.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// ListViewItem に対するソートを提供するクラスです。
	/// </summary>
	public class ListViewComparer : System.Collections.IComparer 
	{
		/// <summary>
		/// Column index to sort by: 0 means the item's own Text, 3 and 6 are read from a DateTime
		/// held in the subitem Tag, and any other index compares subitem text.
		/// </summary>
		private int _ich;
		private bool _bDesc;
		/// <summary>
		/// セル番号を取得します
		/// </summary>
		public int Column{ get{ return _ich; } }
		/// <summary>
		/// Desc フラグを取得します
		/// </summary>
		public bool Desc{ get{ return _bDesc; } }

		/// <summary>
		/// コンストラクタです
		/// </summary>
		/// <param name="ich">セル番号</param>
		/// <param name="bDesc">ソート方向: 同値で大きいものが上なら True</param>
		public ListViewComparer( int ich, bool bDesc ) 
		{
			_ich = ich;
			_bDesc = bDesc;
		}

		/// <summary>
		/// Picks a comparison by column, then flips the sign for descending order; for example, an
		/// ascending result of 5 becomes -5 when _bDesc is true.
		/// </summary>
		public int Compare(object x, object y)
		{
			System.Windows.Forms.ListViewItem lviX = (System.Windows.Forms.ListViewItem)x;
			System.Windows.Forms.ListViewItem lviY = (System.Windows.Forms.ListViewItem)y;
			int ret = 0;

			if( 0 == _ich )
			{
				// A numeric comparison is used only when both texts pass Util.IsNumber, so "12"
				// against "3" gives 12 - 3 = 9 and sorts after it, where a string comparison would
				// put "12" first; if either text fails the check, both compare as strings.
				if( Util.IsNumber(lviX.Text) && Util.IsNumber(lviY.Text) )
				{
					string strNarrowX = Util.NarrowString(lviX.Text);
					string strNarrowY = Util.NarrowString(lviY.Text);
					ret = (int)(double.Parse(strNarrowX) - double.Parse(strNarrowY));
				}
				else
				{
					ret = string.Compare(lviX.Text, lviY.Text);
				}
			}
			else if( 3 == _ich || 6 == _ich ) // 日付けはタグに日付クラスが格納してあるため直接日付クラス用の比較メソッドを用いる
			{
				// Both subitem Tags in these columns must hold a boxed DateTime; a null or other
				// type makes the cast throw.
				ret = DateTime.Compare((DateTime)lviX.SubItems[_ich].Tag,
									   (DateTime)lviY.SubItems[_ich].Tag);
			}
			else
			{
				ret = string.Compare(lviX.SubItems[_ich].Text, lviY.SubItems[_ich].Text);
			}

			return (ret * (_bDesc ? -1 : 1));
		}
	}

	/// <summary>
	/// Effective な Button であることを強調するためにフレームをつけることができます。
	/// よく使うものに対して使用頻度が高いアプリケーションでは使うと便利です。
	/// </summary>
	public class EffectiveButton : System.Windows.Forms.Button
	{
		/// <summary>
		/// Color.Empty means no frame is drawn, and it is the default.
		/// </summary>
		private Color _clrFrame = Color.Empty;
		/// <summary>
		/// フレームを描くときのペンの色を取得、設定します
		/// </summary>
		public Color FrameColor
		{
			get{ return _clrFrame; }
			set{ _clrFrame = value; }
		}
		/// <summary>
		/// コンストラクターです
		/// </summary>
		public EffectiveButton() : base()
		{
			// Replaces the inherited font with Global.GetUIFont at the same size.
			this.Font = Global.GetUIFont(this.Font.Size);
		}
		/// <summary>
		/// 描画処理を行います
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// Backup TextRenderingHint and restore at later.
			System.Drawing.Text.TextRenderingHint trhBackup = e.Graphics.TextRenderingHint;
			// The original TextRenderingHint is restored right after the base paint, so only the
			// button text uses anti-aliasing and the frame is drawn with the caller's setting.
			if( false == Global.HasMeirio ) // Meirio以外では AntiAlias を使用
			{
				e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			}
			base.OnPaint(e);
			e.Graphics.TextRenderingHint = trhBackup;

			if( Color.Empty != _clrFrame )
			{
				Pen     pen;
				Rectangle rcClient;
				pen = new Pen(_clrFrame, 3);
				rcClient = this.ClientRectangle;
				// Shrinks the 3-pixel frame so it stays within the client area; a 75×23 client
				// gives a rectangle at (1,1) of 72×20, because DrawRectangle covers one pixel more
				// than Width and Height.
				rcClient.Inflate(-1,-1);
				rcClient.Width -= 1;
				rcClient.Height -= 1;
				e.Graphics.DrawRectangle(pen, rcClient);
				pen.Dispose();
			}
		}
	}

	/// <summary>
	/// カレンダービューコントロールです。
	/// 最初はビューコントロールという名前は、”基本的に編集系のコントロールを持つ
	/// ことを禁止しますよ”というフレームワーク上の規定を守るために付けたわけですが、
	/// 今は何か気の利いた名前をつけようかと思ったところ特に何も思い浮かばない
	/// ので、このままです。
	/// </summary>
	public class CalendarView : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Holds the fonts, header height and culture that drawing and layout read; it stays null
		/// until OnLoad.
		/// </summary>
		private class Settings
		{
			private Font _fontDate;
			private Font _fontHeader;
			private int _dyHeader;
			private System.Globalization.CultureInfo _ci;
			public Font DateFont{ get{ return _fontDate; } set{ _fontDate = value; } }
			public Font HeaderFont{ get{ return _fontHeader; } set{ _fontHeader = value; } }
			public int HeaderHeight{ get{ return _dyHeader; } set{ _dyHeader = value; } }
			public System.Globalization.CultureInfo CultureInformation
			{ 
				get{ return _ci; }
				set{ _ci = value; }
			}

			/// <summary>
			/// コンストラクタです
			/// </summary>
			public Settings()
			{
				FontFamily ff1 = new FontFamily(System.Drawing.Text.GenericFontFamilies.SansSerif);
				FontFamily ff2 = new FontFamily("ＭＳ Ｐゴシック");
				// Header height follows the system tool-window caption height, and the header font
				// size is that height minus 6.
				_dyHeader = SystemInformation.ToolWindowCaptionHeight;
				_fontDate   = new Font(ff1, 10, FontStyle.Bold);
				_fontHeader = new Font(ff1, _dyHeader - 6, FontStyle.Bold);
				// The Japanese culture with JapaneseCalendar drives the year-month text and the
				// day names used in DrawHeader.
				_ci = new System.Globalization.CultureInfo("ja-JP", true);
				System.Globalization.Calendar calendar = new System.Globalization.JapaneseCalendar();
				_ci.DateTimeFormat.Calendar = calendar;
				ff1.Dispose();
				ff2.Dispose();
			}
		}

		/// <summary>
		/// One grid cell: its rectangle is set by FEnsureCell, and its date is set during
		/// DrawCells.
		/// </summary>
		private struct Cell
		{
			private Rectangle _rc;
			private DateTime _dt;
			public Rectangle Rect{ get{ return _rc; } set{ _rc = value; } }
			public DateTime Date{ get{ return _dt; } set{ _dt = value; } }
		}

		private enum MoveButtonStates
		{
			None,
			Over,
			Down,
			Up
		}

		/// <summary>
		/// Clicked records a press that began inside the button; a release counts as a click only
		/// while the state is still Down.
		/// </summary>
		private struct MoveButton
		{
			public Rectangle Rect;
			public MoveButtonStates MoveButtonState;
			public bool Clicked;
		}

		const int BASECOLOR = 255;
		const int dxGrid = 8, dyGrid = 8;
		const int cxCellMax = 7, cyCellMax = 6;

		private Cell[] cells;
		private Rectangle rcHeader;
		private Rectangle[] rcHeaders;
		private MoveButton moveButtonPrev, moveButtonNext;
		private Settings _settings;
		/// <summary>
		/// First day of the shown month; the grid starts on the Sunday on or before it.
		/// </summary>
		private DateTime _dtBegin = new DateTime(Global.Now.Year, Global.Now.Month, 1, Global.Now.Hour, Global.Now.Minute, Global.Now.Second);
		private DateTime _dtCurrent = Global.Now;
		/// <summary>
		/// Index of the cell showing _dtCurrent, or -1; FEnsureCell resets it and DrawCells sets
		/// it.
		/// </summary>
		private int _iActiveCell = -1;
		private bool _bHeader2Line = false;
		private bool _bCancel = false;

		public event ChangedEventHandler ChangedEvent;

		/// <summary>
		/// 最後のキー入力で Esc が押されたときに true となります。
		/// </summary>
		public bool Cancel
		{ 
		 	get{ return _bCancel; } 
		}

		/// <summary>
		/// ２行のヘッダを使用するかを設定、取得します
		/// </summary>
		public bool Header2Line
		{
			get{ return _bHeader2Line; }
			set{ 
				this._bHeader2Line = value;
			}
		}

		/// <summary>
		/// Setting this does not invalidate, unlike CurrentDate, so the change appears at the next
		/// repaint.
		/// </summary>
		public DateTime BeginDate
		{
			get{ return _dtBegin; } 
			set{ _dtBegin = value; }
		}
		
		public DateTime CurrentDate
		{
			get{ return _dtCurrent; } 
			set
			{
				_dtCurrent = value;
				// Moves the view to the first of the new date's month, keeping the current clock
				// time, and repaints.
				_dtBegin = new DateTime(_dtCurrent.Year, _dtCurrent.Month, 1, Global.Now.Hour, Global.Now.Minute, Global.Now.Second);
				this.Invalidate();
			}
		}

		public CalendarView()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
			// DoubleBuffer オンだと Layout イベントが何故か走らないのでこんな変な呼び出し方に
			SetStyle(ControlStyles.UserPaint | 
				     ControlStyles.AllPaintingInWmPaint |
					 ControlStyles.DoubleBuffer, true);
			// ResizeRedraw repaints the whole control after a resize; the geometry itself is
			// rebuilt in OnLayout.
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.Name = "CalendarView";
			this.Size = new System.Drawing.Size(200, 200);
		}

		/// <summary>
		/// Cell データの再構築
		/// </summary>
		/// <param name="rcPane"></param>
		protected bool FEnsureCell( Rectangle rcPane )
		{
			int i;
			int cxMod, cyMod;

			// Until OnLoad creates settings this returns false and leaves cells and rcHeaders as
			// they were.
			if( null == _settings ) return false;

			Rectangle rcBody = rcPane;

			int dx = rcBody.Width / 7;
			int rx = rcBody.Width % 7;
			// The body is the pane minus the day-name row, and minus the year-month row as well
			// when the header has two lines.
			int dyBody = rcBody.Height - _settings.HeaderHeight;
			
			if( _bHeader2Line )
			{
				dyBody -= _settings.HeaderHeight;
			}

			int dy = dyBody / 6;
			int ry = dyBody % 6;
			Rectangle rcCell;
			int x, y;

			_iActiveCell = -1;
			// A pane too short for the headers yields empty arrays, so DrawHeader and DrawCells
			// draw no grid; a body of exactly 0 still builds cells of zero height.
			if( 0 > dyBody )
			{
				cells = new Cell[0];
				rcHeaders = new Rectangle[0];
				return false;
			}

			int[] xes = new int[7];
			int[] yes = new int[6];

			// xes and yes hold cumulative right and bottom edges, and the remainder is spread so
			// the last edge lands at size minus 1. Width 200 gives dx 28 and rx 4→3, so the edges
			// are 29, 58, 87, 115, 143, 171 and 199. Width 196 leaves rx at -1, so the last edge
			// drops from 196 to 195.
			rx--;
			ry--;
			for( i = 0; i < 7; i++ )
			{
				xes[i] = (0 < i ? xes[i-1] : 0) + dx;
				if( 0 < rx )
				{
					xes[i]++;
					rx--;
				}
			}
			for( i = 0; i < 6; i++ )
			{
				yes[i] = (0 < i ? yes[i-1] : 0) + dy;
				if( 0 < ry )
				{
					yes[i]++;
					ry--;
				}
			}

			if( 0 > rx ) xes[6]--;
			if( 0 > ry ) yes[5]--;

			// rcHeader is only assigned here; while it is empty its height of 0 puts the day-name
			// row at the top.
			if( _bHeader2Line )
			{
				// Header
				rcHeader = rcBody;
				rcHeader.Height = _settings.HeaderHeight;
			}
			// Dates
			rcHeaders = new Rectangle[7];
			for( i = 0; i < 7; i++ )
			{
				rcHeaders[i].X = 0 == i ? 0 : xes[i-1];
				rcHeaders[i].Y = rcHeader.Height;
				rcHeaders[i].Width = xes[i]-(i>0?xes[i-1]:0);
				rcHeaders[i].Height = _settings.HeaderHeight;
			}

			// Cells are laid out row by row: the outer variable x is the row and the inner y is
			// the column, so index = row × 7 + column. OnKeyDown relies on ±7 moving a week and ±1
			// moving a day.
			cells = new Cell[7 * 6];
			i = 0;
			for( x = 0; x < 6; x++ )
			{
				for( y = 0; y < 7; y++ )
				{
					rcCell = new Rectangle(0, 0, 0, 0);
					rcCell.X = (y == 0 ? 0 : xes[y-1]);
					rcCell.Y = (x == 0 ? 0 : yes[x-1]) + rcHeaders[0].Y + rcHeaders[0].Height;
					rcCell.Width = xes[y] - (y > 0 ? xes[y - 1] : 0);
					rcCell.Height = yes[x]-(x > 0 ? yes[x-1] : 0);
					cells[i].Rect = rcCell; i++;
				}
			}

			// The month buttons are squares with sides of header height minus 2, inset one pixel
			// at each end of the year-month row. Their press states are cleared, so a relayout
			// during a press cancels the click.
			cxMod = rcHeader.Height - 2;
			cyMod = cxMod;
			moveButtonPrev.Rect = new Rectangle(1, 1, cxMod, cyMod);
			moveButtonNext.Rect = new Rectangle(rcHeader.X + rcHeader.Width - 1 - cxMod, 1, cxMod, cyMod);
			moveButtonPrev.MoveButtonState = MoveButtonStates.None;
			moveButtonNext.MoveButtonState = MoveButtonStates.None;
			moveButtonPrev.Clicked = false;
			moveButtonNext.Clicked = false;
			return true;
		}

		/// <summary>
		/// Draws the optional year-month row with its buttons, then the day-name row; both are
		/// skipped until settings and rcHeaders exist.
		/// </summary>
		protected virtual void DrawHeader( Graphics g )
		{
			if( null == _settings || null == rcHeaders)
			{
				return;
			}

			System.Globalization.DateTimeFormatInfo dtfi = _settings.CultureInformation.DateTimeFormat;
			int count = rcHeaders.Length;
			// DayNames start on Sunday, matching the grid's column order, so column 0 is drawn red
			// and column 6 blue.
			string[] weeks = dtfi.DayNames;
			StringFormat stringFormat;
			Brush brush;

			stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Center;
			stringFormat.FormatFlags |= StringFormatFlags.NoWrap;

			// Draw Year Month
			if( _bHeader2Line )
			{
				brush = new SolidBrush(SystemColors.InactiveCaptionText);
				g.FillRectangle(brush, rcHeader);
				brush.Dispose();
				g.DrawRectangle(SystemPens.ControlDark, rcHeader);
				g.DrawString( _dtCurrent.ToString("y", dtfi),
					_settings.HeaderFont, SystemBrushes.ControlText, 
					rcHeader, stringFormat);

				DrawMoveButton(g);
			}

			// rcHeaders is empty only when FEnsureCell found no room for the body.
			if( 0 == count )
			{
				stringFormat.Dispose();
				return;
			}

			// This rectangle spans the whole day-name row, up to the last column's right edge.
			Rectangle rc = new Rectangle(rcHeaders[0].X, rcHeaders[0].Y, rcHeaders[count-1].X+rcHeaders[count-1].Width, rcHeaders[count-1].Height);
			brush = new SolidBrush(SystemColors.InactiveCaptionText);
			g.FillRectangle(brush, rc);
			brush.Dispose();
			g.DrawRectangle(SystemPens.ControlDark, rc);
			// Light lines on the left and top give the row a raised edge, and dark lines at each
			// column's right edge separate the names.
			g.DrawLine(SystemPens.ControlLightLight, 
				rc.Left + 1, rc.Top + 1,
				rc.Left + 1, rc.Bottom - 1);
			g.DrawLine(SystemPens.ControlLightLight, 
				rc.Left + 1, rc.Top + 1,
				rc.Right - 1, rc.Top + 1);
			for( int i = 0; i < count; i++ )
			{
				switch(i)
				{
					case 0:
						brush = Brushes.Red;
						break;
					case 6:
						brush = Brushes.Blue;
						break;
					default:
						brush = SystemBrushes.ControlText;
						break;
				}
				g.DrawLine(SystemPens.ControlDarkDark, 
					rcHeaders[i].Right, rcHeaders[i].Top + 1,
					rcHeaders[i].Right, rcHeaders[i].Bottom - 1);
				RectangleF rect = new RectangleF((float)rcHeaders[i].Left, (float)rcHeaders[i].Top + 1, rcHeaders[i].Width, rcHeaders[i].Height + 1);
				g.DrawString( weeks[i], _settings.HeaderFont, brush, rect, stringFormat);
			}

			stringFormat.Dispose();
		}

		/// <summary>
		/// Maps a button state to shared stock brushes, which callers must not dispose.
		/// </summary>
		private void SetMoveButtonColor( MoveButtonStates mbs, out Brush brushBack, out Brush brushFore )
		{
			switch(mbs)
			{
				case MoveButtonStates.Over:
					brushBack = Brushes.RoyalBlue;
					brushFore = Brushes.White;
					break;
				case MoveButtonStates.Down:
					brushBack = Brushes.SkyBlue;
					brushFore = Brushes.Blue;
					break;
				default:
					brushBack = Brushes.White;
					brushFore = Brushes.RoyalBlue;
					break;
			}
		}

		/// <summary>
		/// Fills both buttons, then draws a left-pointing triangle in Prev and a right-pointing one
		/// in Next.
		/// </summary>
		private void DrawMoveButton(System.Drawing.Graphics g)
		{
			if( Rectangle.Empty != moveButtonPrev.Rect &&
				Rectangle.Empty != moveButtonNext.Rect )
			{
				Brush brushPrevBack, brushPrevFore;
				Brush brushNextBack, brushNextFore;
				Point[] polygon = new Point[3];

				SetMoveButtonColor(moveButtonNext.MoveButtonState, out brushNextBack, out brushNextFore);
				SetMoveButtonColor(moveButtonPrev.MoveButtonState, out brushPrevBack, out brushPrevFore);
				g.FillRectangle(brushPrevBack, moveButtonPrev.Rect);
				g.FillRectangle(brushNextBack, moveButtonNext.Rect);
				polygon[0] = new Point(moveButtonPrev.Rect.X + moveButtonPrev.Rect.Width, moveButtonPrev.Rect.Y);
				polygon[1] = new Point(moveButtonPrev.Rect.X, moveButtonPrev.Rect.Y + moveButtonPrev.Rect.Height / 2);
				polygon[2] = new Point(moveButtonPrev.Rect.X + moveButtonPrev.Rect.Width, moveButtonPrev.Rect.Y + moveButtonPrev.Rect.Height);
				g.FillPolygon(brushPrevFore, polygon);
				polygon[0].X = moveButtonNext.Rect.X;
				polygon[0].Y = moveButtonNext.Rect.Y;
				polygon[1].X = moveButtonNext.Rect.X + moveButtonNext.Rect.Width;
				polygon[1].Y = moveButtonNext.Rect.Y + moveButtonNext.Rect.Height / 2;
				polygon[2].X = moveButtonNext.Rect.X;
				polygon[2].Y = moveButtonNext.Rect.Y + moveButtonNext.Rect.Height;
				g.FillPolygon(brushNextFore, polygon);
			}
		}

		/// <summary>
		/// Walks the 42 cells one day at a time from the Sunday before _dtBegin. It paints each
		/// cell and stores its date, so clicks and keys only work on cells that have been painted
		/// at least once.
		/// </summary>
		protected virtual void DrawCells(System.Drawing.Graphics g)
		{
			if( null == _settings || null == cells) return;

			StringFormat stringFormat = new StringFormat();
			DateTime dt, dtLastDate;
			Brush brush, brushFore;
			RectangleF rect;
			int i;
			string strText;
			
			dt = GetFirstDay(_dtBegin);
			// Starting one month back makes the first cell show month/day. After that, only cells
			// where the month changes show month/day, and the others show just the day.
			dtLastDate = dt.AddMonths(-1); // 左側の月表示と整合させるため
			stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Center;
			for( i = 0; i < cells.Length; i++ )
			{
				if( dtLastDate.Month != dt.Month ) strText = dt.Date.ToString("%M%/%d");
				else strText = dt.Date.ToString("%d");

				if( dt.Date == _dtCurrent.Date )
				{
					brush     = new SolidBrush(SystemColors.ActiveCaption);
					brushFore = new SolidBrush(SystemColors.ActiveCaptionText);
					// Highlights the cell matching _dtCurrent by date alone and records its index
					// for keyboard moves.
					_iActiveCell = i;
				}
				else
				{
					// Even and odd months use different background colors, so neighboring months
					// stand apart.
					if( 0 == dt.Month % 2 )
					{
						brush     = new SolidBrush(SystemColors.Window);
						brushFore = new SolidBrush(SystemColors.WindowText);
					}
					else
					{
						brush     = new SolidBrush(SystemColors.InactiveCaption);
						brushFore = new SolidBrush(SystemColors.InactiveCaptionText);
					}
					// Sunday text is red and Saturday text blue, except on the highlighted cell.
					switch( (int)dt.DayOfWeek )
					{
						case 0: brushFore.Dispose(); brushFore = new SolidBrush(Color.Red); break;
						case 6: brushFore.Dispose(); brushFore = new SolidBrush(Color.Blue); break;
						default: break;
					}
				}

				g.FillRectangle(brush, cells[i].Rect);
				g.DrawRectangle(SystemPens.WindowText, cells[i].Rect);
				{
					rect = new RectangleF(cells[i].Rect.Left + 1, cells[i].Rect.Top + 1, cells[i].Rect.Width - 2, cells[i].Rect.Height - 2);
					g.DrawString( strText, _settings.DateFont, brushFore, rect, stringFormat);

					brushFore.Dispose();
					brush.Dispose();
				}
				// The stored date carries _dtBegin's time of day, and MoveActiveCell copies it
				// into _dtCurrent.
				cells[i].Date = dt;
				dtLastDate = dt;
				dt = dt.AddDays(1);
			}

			stringFormat.Dispose();
		}

		/// <summary>
		/// Subtracts the DayOfWeek number (Sunday = 0), so a Wednesday moves back 3 days to Sunday.
		/// </summary>
		private DateTime GetFirstDay(DateTime dt)
		{
			int dow = (int)dt.DayOfWeek;
			DateTime dtRet = dt.AddDays(- (double)dow);
			return dtRet;
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Graphics g = e.Graphics;
			DrawHeader(g);
			DrawCells(g);
		}

		/// <summary>
		/// Rebuilds cell and header rectangles on every layout pass, which also clears the active
		/// cell index until the next paint.
		/// </summary>
		protected override void OnLayout(System.Windows.Forms.LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			FEnsureCell(ClientRectangle);
		}

		/// <summary>
		/// Inside the button, the state becomes Over, or Down if the press started here. Outside,
		/// it becomes None but Clicked is kept, so coming back restores Down. Only a change
		/// triggers a repaint.
		/// </summary>
		private void MoveButtonMouseMoveEvent( ref MoveButton mb, int x, int y )
		{
			MoveButtonStates mbsbak = mb.MoveButtonState;

			if( mb.Rect.Contains(x, y) ) // Void関係なくマウスが上にあるだけで色変えます
			{
				if( MoveButtonStates.Down != mb.MoveButtonState )
				{
					mb.MoveButtonState = (mb.Clicked ? MoveButtonStates.Down : MoveButtonStates.Over);
				}

			}
			else
			{
				mb.MoveButtonState = MoveButtonStates.None;
			}

			if( mbsbak != mb.MoveButtonState ) 
			{
				this.Invalidate(mb.Rect, false);
			}
		}

		/// <summary>
		/// Shows a hand cursor over any day cell and the default cursor elsewhere.
		/// </summary>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);
			MoveButtonMouseMoveEvent(ref moveButtonPrev, e.X, e.Y);
			MoveButtonMouseMoveEvent(ref moveButtonNext, e.X, e.Y);

			if( null != cells )
			{
				for( int i = 0; i < cells.Length; i++ )
				{
					if( cells[i].Rect.Contains(e.X, e.Y) )
					{
						Cursor.Current = Cursors.Hand;
						return;
					}
				}
			}
			Cursor.Current = Cursors.Default;
		}

		private void MoveButtonMouseDownEvent( ref MoveButton mb, int x, int y )
		{
			if( mb.Rect.Contains(x, y) )
			{
				mb.MoveButtonState = MoveButtonStates.Down;
				mb.Clicked = true;
				this.Invalidate(mb.Rect, false);
			}
		}
		/// <summary>
		/// Takes the cell's date as the current date and repaints the old cell, the new cell and
		/// the year-month row; the repaint recomputes _iActiveCell. idx must be within cells.
		/// </summary>
		private void MoveActiveCell(int idx)
		{
			this._dtCurrent = cells[idx].Date;
			if( idx != _iActiveCell )
			{
				if(0 <= _iActiveCell)
				{
					this.Invalidate(cells[_iActiveCell].Rect, true);
				}
				this.Invalidate(cells[idx].Rect);
				this.Invalidate(rcHeader);
			}
		}

		/// <summary>
		/// A left or right click on a cell selects it and raises ChangedEvent, even if that cell
		/// was already selected; the middle button only affects the month buttons.
		/// </summary>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);

			MoveButtonMouseDownEvent(ref moveButtonPrev, e.X, e.Y);
			MoveButtonMouseDownEvent(ref moveButtonNext, e.X, e.Y);

			if( null != cells && MouseButtons.Middle != e.Button ) 
			{
				for( int i = 0; i < cells.Length; i++ )
				{
					if( cells[i].Rect.Contains(e.X, e.Y) )
					{
						MoveActiveCell(i);
						if( null != ChangedEvent ) ChangedEvent(this, null);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Arrow keys are treated as input so they reach OnKeyDown and do not move focus.
		/// </summary>
		protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
		{
			switch(keyData)
			{
				case System.Windows.Forms.Keys.Left:
				case System.Windows.Forms.Keys.Up:
				case System.Windows.Forms.Keys.Right:
				case System.Windows.Forms.Keys.Down:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Shifts both the selection and the grid start by the same number of days, so the grid
		/// scrolls a week and the selected date stays in the same cell.
		/// </summary>
		private void OneRowScroll( int iDays )
		{
			this._dtCurrent = this._dtCurrent.AddDays(iDays);
			MoveBeginDate(this._dtBegin.AddDays(iDays));
		}
	
		/// <summary>
		/// Keys are ignored while no cell is active. Up and Down move a week, scrolling when that
		/// would leave the grid; for example, cell 38 plus 7 is 45, which exceeds 41. Left and
		/// Right stop at the first and last cell. Esc and Enter set Cancel and raise ChangedEvent,
		/// and other keys go to the base handler.
		/// </summary>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			if( this._iActiveCell >= 0 )
			{
				int idx = this._iActiveCell;
				switch(e.KeyData)
				{
					case System.Windows.Forms.Keys.Down:
						if(this._iActiveCell + 7 < cells.Length)
						{
							idx = this._iActiveCell + 7;
						}
						else
						{
							OneRowScroll(7);
							return;
						}
						break;
					case System.Windows.Forms.Keys.Up:
						if(this._iActiveCell - 7 >= 0)
						{
							idx = this._iActiveCell - 7;
						}
						else
						{
							OneRowScroll(-7);
							return;
						}
						break;
					case System.Windows.Forms.Keys.Left:
						if(this._iActiveCell > 0) idx = this._iActiveCell - 1;
						break;
					case System.Windows.Forms.Keys.Right:
						if(this._iActiveCell < cells.Length - 1) idx = this._iActiveCell + 1;
						break;
					case System.Windows.Forms.Keys.Escape:
						_bCancel = true;
						if( null != ChangedEvent ) ChangedEvent(this, null);
						break;
					case System.Windows.Forms.Keys.Return:
						 _bCancel = false;
						if( null != ChangedEvent ) ChangedEvent(this, null);
						break;
					default:
						base.OnKeyDown(e);
						return;
				}
				MoveActiveCell(idx);
			}
		}

		/// <summary>
		/// Both buttons are checked and reset on every release; Prev pages back one month and Next
		/// pages forward one.
		/// </summary>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if( MoveButtonMouseUpEvent(ref moveButtonPrev) )
			{
				PageChange(_dtBegin.AddMonths(-1));
			}

			if( MoveButtonMouseUpEvent(ref moveButtonNext) )
			{
				PageChange(_dtBegin.AddMonths(1));
			}
		}

		/// <summary>
		/// A click counts only if the press began in this button and the pointer is still over it,
		/// since leaving sets the state to None. The state is cleared either way.
		/// </summary>
		private bool MoveButtonMouseUpEvent( ref MoveButton mb )
		{
			bool ret = false;
			if( mb.Clicked && MoveButtonStates.Down == mb.MoveButtonState ) 
			{
				ret = true;
			}
			mb.MoveButtonState = MoveButtonStates.None;
			mb.Clicked = false;
			return ret;
		}

		/// <summary>
		/// Settings exist only from this point, so geometry comes from layout passes after it.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_settings = new Settings();
		}

		private void MoveBeginDate( DateTime dt )
		{
			this._dtBegin = dt;
			this.Invalidate();
		}

		/// <summary>
		/// The view moves to the first of the month at midnight, and the selection moves to that
		/// day with the current clock time.
		/// </summary>
		private void PageChange( DateTime dt )
		{
			_dtBegin = new DateTime(dt.Year, dt.Month, 1);
			_dtCurrent = new DateTime(dt.Year, dt.Month, 1, Global.Now.Hour, Global.Now.Minute, Global.Now.Second);
			Invalidate();
		}
	}

	/// <summary>
	/// クエリー テキストボックスを構成するアイテムの情報を保持するデータクラスです
	/// </summary>
	public struct QuerySentenceItem
	{
		/// <summary>
		/// Holds the field name taken from a profile item, the entered value and the query
		/// condition.
		/// </summary>
		private QueryCondition _qc;
		private string _strFieldName;
		private object _o;
		/// <summary>
		/// クエリー対象のテキストボックスコントロールに入力された条件を取得します
		/// </summary>
		public QueryCondition QueryCondition{ get{ return _qc; } }
		/// <summary>
		/// フィールド名を取得します
		/// </summary>
		public string FieldName{ get{ return _strFieldName; } }
		/// <summary>
		/// テキストボックスコントロールに入力こととなる値を取得します
		/// </summary>
		public object Value{ get{ return _o; } }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="qpi"></param>
		/// <param name="value"></param>
		/// <param name="qc"></param>
		public QuerySentenceItem(QueryProfileItem qpi, object value, QueryCondition qc)
		{
			// Only FieldName is read from qpi, and a null qpi throws here.
			_strFieldName = qpi.FieldName;
			_o = value;
			_qc = qc;
		}
	}

	/// <summary>
	/// We can use this with QueryControl as a "value-data" indicating a combination of what-to-edit and how-to-show.
	/// </summary>
	public class QueryProfileItem
	{
		/// <summary>
		/// Describes one queryable field: its name, display name, editing control type (TextBox
		/// unless given), optional data and tag, and IME mode. Each constructor sets a subset, and
		/// the rest keep these defaults or null.
		/// </summary>
		private string _strFieldName;
		private string _strDisplayName;
		private object _oData;
		private Type   _type = typeof(TextBox);
		private Object _oTag;
		private System.Windows.Forms.ImeMode _ime = System.Windows.Forms.ImeMode.Inherit;

		public string FieldName{ get{ return _strFieldName; } set{ _strFieldName = value; } }
		public string DisplayName{ get{ return _strDisplayName; } set{ _strDisplayName = value; } }
		public object Data{ get{ return _oData; } set{ _oData = value; } }
		public Type DataType{ get{ return _type; } set{ _type = value; } }
		public object Tag{ get{ return _oTag; } set{ _oTag = value; } }
		public System.Windows.Forms.ImeMode ImeMode{ get{ return _ime; } set{ _ime = value; } }

		public QueryProfileItem(string strFieldName, string strDisplayName, System.Windows.Forms.ImeMode ime)
		{
			this._strFieldName = strFieldName;
			this._strDisplayName = strDisplayName;
			this._ime = ime;
		}

		public QueryProfileItem(string strFieldName, string strDisplayName, Type type, System.Windows.Forms.ImeMode ime)
		{
			this._strFieldName = strFieldName;
			this._strDisplayName = strDisplayName;
			this._type = type;
			this._ime = ime;
		}

		public QueryProfileItem(string strFieldName, string strDisplayName, Type type, object data, object tag, System.Windows.Forms.ImeMode ime)
		{
			this._strFieldName = strFieldName;
			this._strDisplayName = strDisplayName;
			this._type = type;
			this._oData = data;
			this._oTag = tag;
			this._ime = ime;
		}
	}
}
