/*
 * Plain holder for one set of splitter, grid, background and text colours; each property reads or
 * writes its backing field with no checks and no change notification.
 */
using System;
using System.Drawing;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 画面の配色一組 (ColorScheme.GetGlobalColor)
	/// </summary>
	public class GlobalColorItem
	{
		private Color _colSplitter;
		private Color _colGrid;
		private Color _colBackground;
		private Color _colText;

		public Color SplitterColor { get { return this._colSplitter; } set { this._colSplitter = value; } }

		public Color GridColor { get { return this._colGrid; } set { this._colGrid = value; } }

		public Color BackgroundColor { get { return this._colBackground; } set { this._colBackground = value; } }

		public Color TextColor { get { return this._colText; } set { this._colText = value; } }
	}
}
