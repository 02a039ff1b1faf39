using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// コントロールにキャレットを表示するクラスです。オーナーがフォーカスを持つ間だけキャレットを作ります。
	/// Windows では Win32 のキャレットを使い、user32 の無い環境(Linux の Mono など)ではオーナーの上に点滅する棒を置きます。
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

		// The Win32 caret exists only on Windows. Mono on Linux has no user32 and does not map
		// these calls, so there the caret is drawn by a bar control (CaretBar) instead.
		private static bool _bNative = Environment.OSVersion.Platform == PlatformID.Win32NT;

		private Control _owner;
		private Size _size = new Size(1, 12);
		private Point _pt = Point.Empty;
		private bool _bCreated = false;
		private CaretBar _bar = null;
		private Timer _timer = null;

		public Caret(Control owner)
		{
			this._owner = owner;
			owner.GotFocus += new EventHandler(this.owner_GotFocus);
			owner.LostFocus += new EventHandler(this.owner_LostFocus);
			owner.Disposed += new EventHandler(this.owner_Disposed);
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
					if (_bNative)
					{
						this.Destroy();
						this.Create();
					}
					else
					{
						this.MoveBar();
					}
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
				{
					if (_bNative)
						SetCaretPos(value.X, value.Y);
					else
						this.MoveBar();
				}
			}
		}

		private void Create()
		{
			if (!this._owner.Focused)
				return;
			if (_bNative)
			{
				try
				{
					CreateCaret(this._owner.Handle, IntPtr.Zero, this._size.Width, this._size.Height);
					SetCaretPos(this._pt.X, this._pt.Y);
					ShowCaret(this._owner.Handle);
					this._bCreated = true;
					return;
				}
				catch (DllNotFoundException)
				{
					_bNative = false;
				}
				catch (EntryPointNotFoundException)
				{
					_bNative = false;
				}
			}
			this.CreateBar();
			this._bCreated = true;
		}

		private void Destroy()
		{
			if (this._bCreated)
			{
				if (_bNative)
				{
					DestroyCaret();
				}
				else
				{
					this._timer.Stop();
					this.ShowBar(false);
				}
				this._bCreated = false;
			}
		}

		/// <summary>
		/// The bar is a child of the owner, made once and then only moved, shown and hidden.
		/// Adding, moving or hiding a child makes the parent lay out again, and DigitInput.OnLayout
		/// rebuilds its cells from the last committed number, which would drop digits typed since.
		/// So every change is made with the owner's layout suspended, and not resumed into a
		/// layout.
		/// </summary>
		private void CreateBar()
		{
			if (this._bar == null)
			{
				this._bar = new CaretBar();
				this._bar.Visible = false;
				this._owner.SuspendLayout();
				this._owner.Controls.Add(this._bar);
				this._owner.ResumeLayout(false);

				this._timer = new Timer();
				int iBlink = SystemInformation.CaretBlinkTime;
				this._timer.Interval = iBlink > 0 ? iBlink : 500;
				this._timer.Tick += new EventHandler(this.timer_Tick);
			}
			this.MoveBar();
		}

		/// <summary>
		/// Moves the bar and shows it at once, restarting the blink, as the Win32 caret does when
		/// it is moved.
		/// </summary>
		private void MoveBar()
		{
			this._owner.SuspendLayout();
			this._bar.BackColor = this._owner.ForeColor;
			this._bar.Bounds = new Rectangle(this._pt, this._size);
			this._bar.BringToFront();
			this._owner.ResumeLayout(false);
			this.ShowBar(true);
			this._timer.Stop();
			this._timer.Start();
		}

		private void ShowBar(bool bShow)
		{
			this._owner.SuspendLayout();
			this._bar.Visible = bShow;
			this._owner.ResumeLayout(false);
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			this.ShowBar(!this._bar.Visible);
		}

		private void owner_GotFocus(object sender, EventArgs e)
		{
			this.Create();
		}

		private void owner_LostFocus(object sender, EventArgs e)
		{
			this.Destroy();
		}

		private void owner_Disposed(object sender, EventArgs e)
		{
			if (this._timer != null)
			{
				this._timer.Stop();
				this._timer.Dispose();
			}
		}

		/// <summary>
		/// キャレットの棒です。フォーカスを受け取りません。
		/// </summary>
		private class CaretBar : Control
		{
			public CaretBar()
			{
				SetStyle(ControlStyles.Selectable, false);
				this.TabStop = false;
			}
		}
	}
}
