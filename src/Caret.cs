using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// コントロールに Win32 のキャレットを表示するクラスです。オーナーがフォーカスを持つ間だけキャレットを作ります。
	/// </summary>
	public class Caret
	{
		[DllImport("user32.dll")]
		private static extern bool CreateCaret(IntPtr hWnd, IntPtr hBitmap, int nWidth, int nHeight);
		[DllImport("user32.dll")]
		private static extern bool ShowCaret(IntPtr hWnd);
		[DllImport("user32.dll")]
		private static extern bool SetCaretPos(int x, int y);
		[DllImport("user32.dll")]
		private static extern bool DestroyCaret();

		// The Win32 caret exists only on Windows; elsewhere (Mono on Linux) no caret is drawn.
		private static readonly bool _bNative = Environment.OSVersion.Platform == PlatformID.Win32NT;

		private Control _owner;
		private Size _size = new Size(1, 12);
		private Point _pt = Point.Empty;
		private bool _bCreated = false;

		public Caret(Control owner)
		{
			this._owner = owner;
			owner.GotFocus += new EventHandler(this.owner_GotFocus);
			owner.LostFocus += new EventHandler(this.owner_LostFocus);
		}

		/// <summary>
		/// キャレットの大きさです。フォーカス中なら作り直します。
		/// </summary>
		public Size Size
		{
			get { return this._size; }
			set
			{
				this._size = value;
				if (this._bCreated)
				{
					this.Destroy();
					this.Create();
				}
			}
		}

		/// <summary>
		/// オーナーのクライアント座標でのキャレットの位置です。
		/// </summary>
		public Point Position
		{
			get { return this._pt; }
			set
			{
				this._pt = value;
				if (this._bCreated)
					SetCaretPos(value.X, value.Y);
			}
		}

		private void Create()
		{
			if (!_bNative || !this._owner.Focused)
				return;
			CreateCaret(this._owner.Handle, IntPtr.Zero, this._size.Width, this._size.Height);
			SetCaretPos(this._pt.X, this._pt.Y);
			ShowCaret(this._owner.Handle);
			this._bCreated = true;
		}

		private void Destroy()
		{
			if (this._bCreated)
			{
				DestroyCaret();
				this._bCreated = false;
			}
		}

		private void owner_GotFocus(object sender, EventArgs e)
		{
			this.Create();
		}

		private void owner_LostFocus(object sender, EventArgs e)
		{
			this.Destroy();
		}
	}
}
