/*
 * Two plain data holders. KartePrintStatus keeps the page and line counters for printing a chart:
 * Page, StartLine and PrintRow start at 1, and EndLine stays 0 until a caller such as
 * Karte.NewPrintStatus sets it to the chart's row count. It can be cloned through the copy
 * constructor or CopyFrom. RezeptTargetDateItem carries a code number, an insurance number and
 * type, a target date and a profile index, all set by its constructor.
 */
using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// KartePrintStatus の概要の説明です。
	/// </summary>
	[Serializable]
    public class KartePrintStatus
    {
        int _iPage = 1;
        int _iStartLine = 1;
        int _iEndLine;
        int _iPrintRow = 1;
        bool _bPrintMonthTotal;

        public KartePrintStatus() { }
        public KartePrintStatus(KartePrintStatus source)
        {
            // A null source leaves the defaults, so new KartePrintStatus(null) matches a freshly
            // created status.
            if (source != null)
            {
                CopyFrom(source);
            }
        }
        public void CopyFrom(KartePrintStatus source)
        {
            // Copies Page, StartLine, EndLine and PrintRow from source. source must not be null,
            // because it is dereferenced directly.
            _iPage = source.Page;
            _iStartLine = source.StartLine;
            _iEndLine = source.EndLine;
            _iPrintRow = source.PrintRow;
        }

        public int Page
        {
            get
            {
                return _iPage;

            }
            set
            {
                _iPage = value;
            }
        }
        public int StartLine
        {
            get
            {
                return _iStartLine;
            }
            set
            {
                _iStartLine = value;
            }

        }
        public int EndLine
        {
            get
            {
                return _iEndLine;
            }
            set
            {
                _iEndLine = value;
            }
        }
        public int PrintRow
        {
            get
            {
                return _iPrintRow;
            }
            set
            {
                _iPrintRow = value;
            }
        }
        public bool PrintMonthTotal
        {
            get
            {
                return _bPrintMonthTotal;
            }
            set
            {
                _bPrintMonthTotal = value;
            }
        }
	}
    public class RezeptTargetDateItem
    {
        string _strCodeNumber="";
        string _strInsuranceNumber = "";
        string _strInsuranceType = "";
        DateTime _dtTarget = DateTime.MinValue;
        int _idx=0;
        public string CodeNumber
        {
            get
            {
                return _strCodeNumber;
            }
            set
            {
                _strCodeNumber = value;
            }
        }
        public string InsuranceNumber
        {
            get
            {
                return _strInsuranceNumber;
            }
            set
            {
                _strInsuranceNumber = value;
            }
        }
        public string InsuranceType
        {
            get
            {
                return _strInsuranceType;
            }
            set
            {
                _strInsuranceType = value;
            }
        }
        public DateTime TargetDate
        {
            get
            {
                return _dtTarget;
            }
            set
            {
                _dtTarget = value;
            }
        }
        public int ProfileIndex
        {
            get
            {
                return _idx;
            }
            set
            {
                _idx = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strCodeNumber"></param>
        /// <param name="strInsuranceNumber"></param>
        /// <param name="strInsuranceType"></param>
        /// <param name="dtTarget"></param>
        /// <param name="idx"></param>
        public RezeptTargetDateItem(string strCodeNumber, string strInsuranceNumber, string strInsuranceType, DateTime dtTarget, int idx)
        {
            // Values are stored as given, so null strings passed here replace the empty-string
            // defaults.
            _strCodeNumber = strCodeNumber;
            _strInsuranceNumber = strInsuranceNumber;
            _strInsuranceType = strInsuranceType;
            _dtTarget = dtTarget;
            _idx = idx;
        }
    }
}
