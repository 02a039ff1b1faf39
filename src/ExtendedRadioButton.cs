/*
 * Replaces RadioButton painting: fills the background, draws anti-aliased text aligned by
 * Util.Alignment, tints the area with translucent highlight when checked, then outlines it with
 * the grid pen. No radio circle is drawn.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class ExtendedRadioButton : System.Windows.Forms.RadioButton
	{

		protected override void OnPaint( PaintEventArgs e )
		{
			Brush b = new SolidBrush(BackColor);
			e.Graphics.FillRectangle( b, ClientRectangle );
			b.Dispose();

			// draw text.
			b = new SolidBrush(ForeColor);
			StringFormat sf = Util.Alignment( TextAlign );
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			e.Graphics.DrawString( Text, Font, b, ClientRectangle, sf );
			b.Dispose();
			sf.Dispose();

			// draw background.
			Rectangle r = ClientRectangle;
			// Shrinking by one keeps the right and bottom edges inside the client area.
			r.Width -= 1;
			r.Height -= 1;

			if ( Checked )
			{
				Color c = ColorScheme.GetColor( GlobalColorElement.Highlight );
				// Alpha 100 of 255 leaves the text visible under the tint.
				b = new SolidBrush(Color.FromArgb(100, c.R, c.G, c.B));
				e.Graphics.FillRectangle( b, r );
				b.Dispose();
			}

			// draw border.
			r = ClientRectangle;
			r.Width -= 1;
			r.Height -= 1;
			Pen p = ColorScheme.GetPen( GlobalColorElement.Grid );
			e.Graphics.DrawRectangle( p, r );
			p.Dispose();
		}
	}
}
