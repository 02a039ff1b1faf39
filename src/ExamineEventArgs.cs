/*
 * Event data holding an index and two flags, New and Jump.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GarreRen.AllaRa
{
	public class ExamineEventArgs : EventArgs
	{

		public Int32 Index = 0;
		public Boolean New = false;
		public Boolean Jump = false;
	}
}
