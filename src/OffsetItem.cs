using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 帳票一種類 (OffsetType) の印刷位置の補正とオーバーレイ印刷の有無 (EditOffset で編集)。
	/// Setting.OffsetList が保存する。
	/// </summary>
	[Serializable]
	public class OffsetItem
	{
		private bool _bOverlay;
		private int _iX;
		private int _iY;

		public OffsetItem()
		{
		}

		/// <summary>
		/// Print the form's frame (overlay) together with the data.
		/// </summary>
		public bool Overlay { get { return this._bOverlay; } set { this._bOverlay = value; } }

		public int X { get { return this._iX; } set { this._iX = value; } }

		public int Y { get { return this._iY; } set { this._iY = value; } }
	}
}
