using System;
using System.Drawing;
using System.Drawing.Printing;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// The Graphics a print job measures its pages with, without printing. Mono's
	/// PrinterSettings.CreateMeasurementGraphics is not implemented; there the pages are measured
	/// on a bitmap at the printer's resolution, which gives the same sizes in millimetres.
	/// </summary>
	public static class MeasurementGraphics
	{
		public static Graphics Create(PrinterSettings ps)
		{
			try
			{
				return ps.CreateMeasurementGraphics();
			}
			catch (NotImplementedException)
			{
				Bitmap bmp = new Bitmap(1, 1);
				PrinterResolution pr = ps.DefaultPageSettings.PrinterResolution;
				if (pr.X > 0 && pr.Y > 0)
				{
					bmp.SetResolution(pr.X, pr.Y);
				}
				return Graphics.FromImage(bmp);
			}
		}
	}
}
