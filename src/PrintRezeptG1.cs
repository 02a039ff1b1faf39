using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// レセプト印刷 (the receipt layout of the current generation); PrintRezept prints through it.
	/// </summary>
	public class PrintRezeptG1 : PrintRezeptBase
	{
		public PrintRezeptG1(DateTime dt)
			: base(dt)
		{
		}
	}
}
