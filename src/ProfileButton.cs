/*
 * A profile button control that paints its Text centred on the window background. It uses
 * highlight colours when the parent ProfileControl has focus, and draws a grid-coloured line on
 * the edge opposite its dock side. While enabled, it also holds a real Button inset 3 pixels on
 * each side, and that button's clicks are re-raised through Clicked. Disabling the control removes
 * and disposes that button, leaving only the painted label.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Text;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// プロフィールのボタン用コントロールです。
	/// </summary>
	public class ProfileButton : UserControl
	{
		#region メンバー
		private System.Windows.Forms.Button _btn;
		public ClickEventHandler Clicked;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// 引数を取らないデフォルトのコンストラクタです。
		/// </summary>
		public ProfileButton()
		{
			SetStyle( ControlStyles.UserPaint |
				ControlStyles.ResizeRedraw |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer,true);

			Paint += new PaintEventHandler(ProfileButton_Paint);
		}
		#endregion

		#region メソッド
		/// <summary>
		/// A new Button is built each time the control becomes enabled, sized from the current
		/// Size. For example, 100x30 gives a 94x30 button at (3,0).
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);
			if (Enabled)
			{
				_btn = new Button();
				_btn.Click += new EventHandler(_btn_Click);
				_btn.Location = new Point(3, 0);
				_btn.Size = new Size(Size.Width - 6, Size.Height);
				_btn.Text = Text;
				Controls.Add(_btn);
			}
			else
			{
				// Clear removes every child control, not just _btn.
				Controls.Clear();
				if (_btn != null)
				{
					_btn.Dispose();
				}
			}
		}

		private void ProfileButton_Paint(object sender, PaintEventArgs e)
		{
			Brush textBrush = null;
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center; 
			format.HotkeyPrefix = HotkeyPrefix.Show;
			Rectangle rect = ClientRectangle;
			e.Graphics.FillRectangle(SystemBrushes.Window, rect);

			if (!DesignMode)
			{
				// Outside design mode the parent must be a ProfileControl, or this cast throws.
				ProfileControl pc = (ProfileControl)Parent;
				if (pc.HasFocus())
				{
					e.Graphics.FillRectangle(SystemBrushes.Highlight, ClientRectangle);
					textBrush = new SolidBrush(SystemColors.HighlightText);
				}
			}
			if (textBrush == null) textBrush = new SolidBrush(ForeColor);

			Pen p = ColorScheme.GetPen(GlobalColorElement.Grid);
			// The line sits on the edge facing away from the docked side, so Left draws the right
			// edge. Fill and None draw no line.
			switch (Dock)
			{
				case DockStyle.Left:
					e.Graphics.DrawLine(p, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom);
					break;
				case DockStyle.Top:
					e.Graphics.DrawLine(p, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
					break;
				case DockStyle.Right:
					e.Graphics.DrawLine(p, rect.Left, rect.Top, rect.Left, rect.Bottom);
					break;
				case DockStyle.Bottom:
					e.Graphics.DrawLine(p, rect.Left, rect.Top, rect.Right, rect.Top);
					break;
			}
			p.Dispose();

			// Without Meirio, text is antialiased. With Meirio, the text rectangle moves down 2
			// pixels instead.
			if (!Global.HasMeirio)
			{
				e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			}
			if (Global.HasMeirio) rect.Y += 2;
			e.Graphics.DrawString(Text, Font, textBrush, rect, format);
			textBrush.Dispose();
			format.Dispose();
		}

		/// <summary>
		/// The event is raised with this control as sender, not the inner button.
		/// </summary>
		private void _btn_Click(object sender, EventArgs e)
		{
			if (Clicked != null)
			{
				Clicked(this, e);
			}
		}

		#endregion
	}
}
