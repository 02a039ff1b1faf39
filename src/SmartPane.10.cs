using System;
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
		/// Set by Render for the screen or for print before any row is drawn.
		/// </summary>
		private KarteFontItem KarteFont
		{
			get { return _kf; }
			set { _kf = value; }
		}

		/// <summary>
		/// Draws (Render), prints one page (Print) or measures page breaks (Paginate) of the chart
		/// rows. For Print it returns true while pages remain.
		/// </summary>
		private bool Render(Graphics g, RectangleF rect, KarteRenderType krt)
		{
			throw new NotImplementedException();
		}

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
