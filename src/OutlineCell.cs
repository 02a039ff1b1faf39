using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// カルテ概要のセル
	/// </summary>
	public class OutlineCell
	{
		/// <summary>
		/// アクティビティー名
		/// </summary>
		public string Activitiy = "";

		/// <summary>
		/// 終了
		/// </summary>
		public bool Completed;
	}
}
