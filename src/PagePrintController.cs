using System;
using System.Drawing;
using System.Drawing.Printing;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// Sends pages to the printer as the controller it wraps does. Under Mono the printer's
	/// Graphics is a PostScript surface on which
	/// libgdiplus draws text too small in the default unit (hundredths of an inch); there each page
	/// is drawn on a bitmap first, at 100 dpi so that hundredths of an inch are pixels as on the
	/// printer and in the preview, and the bitmap goes to the printer laid over the whole page. Text
	/// drawn in millimetres is misplaced by libgdiplus on either surface.
	/// </summary>
	public class PagePrintController : PrintController
	{
		private static readonly bool _bMono = Type.GetType("Mono.Runtime") != null;

		private readonly PrintController _spc;
		private Graphics _gPrinter;
		private Bitmap _bmp;
		private Graphics _g;

		public PagePrintController(PrintController pc)
		{
			_spc = pc;
		}

		public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
		{
			_spc.OnStartPrint(document, e);
		}

		public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
		{
			_gPrinter = _spc.OnStartPage(document, e);
			if (!_bMono)
			{
				return _gPrinter;
			}
			_bmp = new Bitmap(e.PageBounds.Width, e.PageBounds.Height);
			_bmp.SetResolution(100, 100);
			_g = Graphics.FromImage(_bmp);
			_g.Clear(Color.White);
			return _g;
		}

		public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
		{
			if (null != _bmp)
			{
				_g.Dispose();
				_gPrinter.ResetTransform();
				_gPrinter.PageUnit = GraphicsUnit.Point;
				_gPrinter.DrawImage(_bmp, new RectangleF(0, 0, _bmp.Width * 0.72f, _bmp.Height * 0.72f));
				_bmp.Dispose();
				_bmp = null;
				_g = null;
			}
			_spc.OnEndPage(document, e);
		}

		public override void OnEndPrint(PrintDocument document, PrintEventArgs e)
		{
			_spc.OnEndPrint(document, e);
		}
	}
}
