using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// カルテ概要の一行
	/// </summary>
	public class OutlineRow
	{
		/// <summary>
		/// 診療日
		/// </summary>
		public DateTime CureDate;

		/// <summary>
		/// 列ごとのセル
		/// </summary>
		public OutlineCell[] Cells = new OutlineCell[0];

		/// <summary>
		/// 空のセルを n 個作る
		/// </summary>
		public void MakeCells(int n)
		{
			this.Cells = new OutlineCell[n];
			for (int i = 0; i < n; i++)
				this.Cells[i] = new OutlineCell();
		}
	}
}
