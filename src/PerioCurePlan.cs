using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// PerioCurePlan の概要の説明です。
	/// </summary>
	[Serializable]
    public class PerioCurePlan
    {
        /// <summary>
        /// A plain data holder. The copy constructor copies all three fields and throws on a null
        /// source.
        /// </summary>
        public bool Checked;
        public bool Done;
        public int Index;

        /// <summary>
        /// インスタンスを作成します
        /// </summary>
        public PerioCurePlan()
        {
        }
        /// <summary>
        /// インスタンスを作成します
        /// </summary>
        /// <param name="source"></param>
        public PerioCurePlan(PerioCurePlan source)
        {
            Checked = source.Checked;
            Done = source.Done;
            Index = source.Index;
        }
	}
}
