using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 歯周治療の実施マーク（スケーリング・SRP・PCur・歯周外科）
	/// </summary>
	[Serializable]
	public class PerioTreatmentMark
	{
		/// <summary>
		/// 実施済み
		/// </summary>
		public bool Done;

		/// <summary>
		/// 歯周外科手術の種類のインデックス
		/// </summary>
		public int Index;

		public PerioTreatmentMark()
		{
		}

		public PerioTreatmentMark(PerioTreatmentMark source)
		{
			this.Done = source.Done;
			this.Index = source.Index;
		}
	}
}
