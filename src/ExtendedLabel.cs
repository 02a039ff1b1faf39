/*
 * Paints the normal label and, while ShowBorder is set, a one-pixel rectangle around the client
 * area in BorderColor or the scheme's grid colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 枠線を描けるラベルです。
	/// </summary>
	public class ExtendedLabel : System.Windows.Forms.Label
	{
		private Color _clrBorder = Color.Empty;
		private bool _bShowBorder = false;

		public ExtendedLabel()
		{
		}

		/// <summary>
		/// 枠線の色です。Color.Empty のときはグリッドの色で描きます。
		/// </summary>
		public Color BorderColor
		{
			get { return this._clrBorder; }
			set
			{
				this._clrBorder = value;
				// Both setters invalidate, so a change to the border shows at once.
				this.Invalidate();
			}
		}

		public bool ShowBorder
		{
			get { return this._bShowBorder; }
			set
			{
				this._bShowBorder = value;
				this.Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (this._bShowBorder)
			{
				Rectangle r = ClientRectangle;
				// DrawRectangle strokes width plus one pixels, so a 100 by 20 label gets a 99 by
				// 19 rectangle that covers pixels 0 to 99 and 0 to 19 and stays inside.
				r.Width -= 1;
				r.Height -= 1;
				Pen p = this._clrBorder.IsEmpty ? ColorScheme.GetPen(GlobalColorElement.Grid) : new Pen(this._clrBorder);
				e.Graphics.DrawRectangle(p, r);
				p.Dispose();
			}
		}
	}
}
