using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 配色(ColorScheme)のスプリッター色で描くスプリッターです。
	/// </summary>
	public class EffectiveSplitter : System.Windows.Forms.Splitter
	{
		public EffectiveSplitter() : base()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The scheme's splitter colour replaces BackColor, so the bar follows the current
			// colour scheme.
			Brush b = new SolidBrush(ColorScheme.GetColor(GlobalColorElement.Splitter));
			e.Graphics.FillRectangle(b, ClientRectangle);
			b.Dispose();
			base.OnPaint(e);
		}
	}
}
