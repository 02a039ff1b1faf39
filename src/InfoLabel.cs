using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// InfoControl のタイトルと内容を表示するラベルです。
	/// </summary>
	public class InfoLabel : System.Windows.Forms.Label
	{
		private bool _bTitle = false;

		public InfoLabel()
		{
			this.AutoEllipsis = true;
		}

		/// <summary>
		/// true でタイトル(右端にグリッド線)、false で内容として描きます。
		/// </summary>
		public bool IsTitle
		{
			get { return this._bTitle; }
			set
			{
				this._bTitle = value;
				this.Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (this._bTitle)
			{
				// The title is docked on the left, so the line is drawn on the edge facing the
				// content, as ProfileButton does.
				Rectangle r = ClientRectangle;
				Pen p = ColorScheme.GetPen(GlobalColorElement.Grid);
				e.Graphics.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom);
				p.Dispose();
			}
		}
	}
}
