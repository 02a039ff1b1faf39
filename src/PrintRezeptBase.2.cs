using System;
using System.Drawing;

namespace GarreRen.AllaRa
{
	public partial class PrintRezeptBase
	{
		/// <summary>
		/// Lays out the current claim (_rpd) on g into its print pages (_rpp); a late-claim item
		/// may be given, otherwise null.
		/// </summary>
		protected void SetRezeptPrintPage(Graphics g, RezeptTargetDateItem rtdi)
		{
			throw new NotImplementedException();
		}
	}
}
