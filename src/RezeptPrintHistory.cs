/*
 * Holds one print-run summary as a value type: total score, total pages and the print, preprocess
 * and target dates. Each has a plain get/set property with no checks.
 */
using System;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// レセ枚数、点数集計をする
	/// </summary>
	public struct RezeptPrintHistory
	{
		private int		_iTotalScore;
		private int		_cTotal;
		private DateTime _dtPrint;
		private DateTime _dtPreProcess;
		private DateTime _dtTarget;
		public int TotalScore
		{
			get{ return _iTotalScore;    }
			set{ _iTotalScore = value;   }
		}
		public int TotalPages
		{
			get{ return _cTotal;    }
			set{ _cTotal = value;   }
		}
		public DateTime PrintDate
		{
			get{ return _dtPrint;    }
			set{ _dtPrint = value;   }
		}
		public DateTime PreProcess
		{
			get{ return _dtPreProcess;    }
			set{ _dtPreProcess = value;   }
		}
		public DateTime TargetDate
		{
			get{ return _dtTarget;    }
			set{ _dtTarget = value;   }
		}
	}
}
