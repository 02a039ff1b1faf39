/*
 * Helper types nested in FrameForm for frequency and sales totals, plus two small enums. The age
 * and area items extend FrequencyItem and turn their totals into CSV rows whose columns follow
 * their HeaderString. Each comparer orders its item type by a single integer key.
 * SalesFrequencyItem adds up one AccountInfo at a time for a single dentist.
 */
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

namespace GarreRen.AllaRa
{
    public partial class FrameForm : Form
    {
        // 年齢別集計用クラス
        private partial class AgeFrequencyItem : FrequencyItem
        {
            /// <summary>
            /// Writes the age range as From～To with a full-width tilde, for example "0～9", followed
            /// by the inherited totals in the column order of HeaderString.
            /// </summary>
            public override string ToCsvString()
            {
                return _iFrom.ToString() + "～" + _iTo.ToString() + "," + _c.ToString() + "," + _d.ToString() + "," + _s.ToString() + "," + _a.ToString() + "," + _o.ToString() + "," + _g.ToString();
            }

            public static string HeaderString()
            {
                return "年齢,件数,日数,点数,負担金,自費,雑貨";
            }
        }

        // 地域別集計用クラス
        private class AreaFrequencyItem : FrequencyItem
        {
            private string _strArea = "";
            private int _iOrder;

            public AreaFrequencyItem()
            {
            }

            /// <summary>
            /// The default constructor leaves Area empty and Order 0, which sorts before any
            /// positive order.
            /// </summary>
            public AreaFrequencyItem(string strArea, int iOrder)
            {
                _strArea = strArea;
                _iOrder = iOrder;
            }

            public string Area
            {
                get { return _strArea; }
            }

            public int Order
            {
                get { return _iOrder; }
            }

            /// <summary>
            /// The area name goes into the first column as it is. The totals follow in the same
            /// order as the age rows.
            /// </summary>
            public override string ToCsvString()
            {
                return _strArea + "," + _c.ToString() + "," + _d.ToString() + "," + _s.ToString() + "," + _a.ToString() + "," + _o.ToString() + "," + _g.ToString();
            }

            public static string HeaderString()
            {
                return "地域区分,件数,日数,点数,負担金,自費,雑貨";
            }
        }

        // 年齢ごとの点数、件数を求めるために用いられるクラス
        private class AgeFrequencyItemComparer : IComparer<AgeFrequencyItem>
        {
            #region IComparer<AgeFrequencyItem> メンバ

            /// <summary>
            /// Ascending by From: for example, From 20 against From 10 gives 10, a positive result,
            /// so the 20 item sorts after the 10 item.
            /// </summary>
            public int Compare(AgeFrequencyItem x, AgeFrequencyItem y)
            {
                return x.From - y.From;
            }

            #endregion
        }

        // 地域ごとの点数、件数を求めるために用いられるクラス
        private class AreaFrequencyItemComparer : IComparer<AreaFrequencyItem>
        {
            #region IComparer<AreaFrequencyItem> メンバ

            /// <summary>
            /// Ascending by Order, by subtraction like the age comparer; the area's display order
            /// decides the order of the rows, not its name.
            /// </summary>
            public int Compare(AreaFrequencyItem x, AreaFrequencyItem y)
            {
                return x.Order - y.Order;
            }

            #endregion
        }

        // 担当者ごとの売上の集計
        public class SalesFrequencyItem
        {
            /// <summary>
            /// Each instance keeps running totals for the dentist set by the constructor.
            /// </summary>
            private string _strDentist = "";
            private int _cCount;
            private int _cDays;
            private int _iScore;
            private int _iAmount;
            private int _iOwnExpense;
            private int _iGoods;

            public string Dentist
            {
                get { return _strDentist; }
                set { _strDentist = value; }
            }

            public int Count
            {
                get { return _cCount; }
                set { _cCount = value; }
            }

            public int Days
            {
                get { return _cDays; }
                set { _cDays = value; }
            }

            public int Score
            {
                get { return _iScore; }
                set { _iScore = value; }
            }

            public int Amount
            {
                get { return _iAmount; }
                set { _iAmount = value; }
            }

            public int OwnExpense
            {
                get { return _iOwnExpense; }
                set { _iOwnExpense = value; }
            }

            public int Goods
            {
                get { return _iGoods; }
                set { _iGoods = value; }
            }

            /// <summary>
            /// Uses Score times 10 plus OwnExpense plus Goods, and leaves Amount out; for example,
            /// Score 250, OwnExpense 1000 and Goods 500 give 4000.
            /// </summary>
            public int TotalAmount
            {
                get { return _iScore * 10 + _iOwnExpense + _iGoods; }
            }

            /// <summary>
            /// Counts the first AccountInfo through Add, so Count starts at 1. The dentist name
            /// comes from that record only.
            /// </summary>
            public SalesFrequencyItem(AccountInfo ai)
            {
                Add(ai);
                _strDentist = ai.Dentist;
            }

            /// <summary>
            /// Adds one record to each total. Days is never changed here and moves only through its
            /// setter.
            /// </summary>
            public void Add(AccountInfo ai)
            {
                _cCount++;
                _iScore += ai.Score;
                _iAmount += ai.InsuranceFee;
                _iOwnExpense += ai.OwnExpenseFee;
                _iGoods += ai.GoodsPrice;
            }

        }

        #region ShowWelcomeWizard
        /// <summary>
        /// Three outcomes: Done, Canceled and Restart.
        /// </summary>
        private enum ShowWelcomeWizardResult
        {
            Done,
            Canceled,
            Restart,
        }
        #endregion

        /// <summary>
        /// The names and values match the Win32 ShowWindow command codes for hide, normal,
        /// minimized and maximized.
        /// </summary>
        private enum ShowWindowPlacement : uint
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
        }
    }



}
