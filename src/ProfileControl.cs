using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// プロフィールの項目用コントロールです。タイトルボタン(ProfileButton)と、入力コントロールを載せるパネルからなります。
	/// </summary>
	public class ProfileControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip _tip;
		private ProfileButton _btn;
		private System.Windows.Forms.Panel _pa;
		private bool _bAllowClick = false;
		private bool _bLoaded = false;
		private int _iLabelWidth = 100;
		private int _iLabelHeight = 22;
		private string _strToolTip = "";
		private string _strPropertyName = "";
		public ClickEventHandler Clicked;

		public ProfileControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		#region プロパティ
		/// <summary>
		/// true でタイトルがボタンになり、押すと Clicked が発生します。false ではタイトルはラベルとして描かれます。
		/// </summary>
		public bool AllowClick
		{
			get { return this._bAllowClick; }
			set
			{
				this._bAllowClick = value;
				this.ApplyButton();
			}
		}

		public string Title
		{
			get { return this._btn.Text; }
			set
			{
				this._btn.Text = value;
				this._btn.Invalidate();
				this.ApplyButton();
			}
		}

		public string ToolTipText
		{
			get { return this._strToolTip; }
			set
			{
				this._strToolTip = value == null ? "" : value;
				this._tip.SetToolTip(this._btn, this._strToolTip);
				this._tip.SetToolTip(this._pa, this._strToolTip);
				foreach (Control c in this._btn.Controls)
					this._tip.SetToolTip(c, this._strToolTip);
				foreach (Control c in this._pa.Controls)
					this._tip.SetToolTip(c, this._strToolTip);
			}
		}

		/// <summary>
		/// デザイナが設定する既定のバインド先プロパティ名です(常に "")。
		/// </summary>
		public string PropertyName
		{
			get { return this._strPropertyName; }
			set { this._strPropertyName = value; }
		}

		/// <summary>
		/// タイトルの幅です。DockStyle が Left (Right) のときに使われます。
		/// </summary>
		public int LabelWidth
		{
			get { return this._iLabelWidth; }
			set
			{
				this._iLabelWidth = value;
				this._btn.Width = value;
			}
		}

		/// <summary>
		/// タイトルの高さです。DockStyle が Top (Bottom) のときに使われます。
		/// </summary>
		public int LabelHeight
		{
			get { return this._iLabelHeight; }
			set
			{
				this._iLabelHeight = value;
				this._btn.Height = value;
			}
		}

		/// <summary>
		/// タイトルを置く辺です。
		/// </summary>
		public DockStyle DockStyle
		{
			get { return this._btn.Dock; }
			set
			{
				this._btn.Dock = value;
				this._btn.Size = new Size(this._iLabelWidth, this._iLabelHeight);
			}
		}

		/// <summary>
		/// 入力コントロールを載せるパネルです。
		/// </summary>
		public Panel Panel
		{
			get { return this._pa; }
		}

		/// <summary>
		/// タイトルボタン(ProfileButton)です。
		/// </summary>
		public Control Button
		{
			get { return this._btn; }
		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._tip = new System.Windows.Forms.ToolTip(this.components);
			this._btn = new ProfileButton();
			this._pa = new System.Windows.Forms.Panel();
			this.SuspendLayout();

			// The inner button is created only when AllowClick is applied (see ApplyButton).
			this._btn.Enabled = false;
			this._btn.Dock = System.Windows.Forms.DockStyle.Left;
			this._btn.Name = "_btn";
			this._btn.Size = new System.Drawing.Size(100, 22);
			this._btn.TabIndex = 0;
			this._btn.Clicked += new ClickEventHandler(this._btn_Clicked);
			this._btn.SizeChanged += new EventHandler(this._btn_SizeChanged);

			this._pa.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pa.Name = "_pa";
			this._pa.TabIndex = 1;
			this._pa.Resize += new EventHandler(this._pa_Resize);

			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._pa);
			this.Controls.Add(this._btn);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Name = "ProfileControl";
			this.Size = new System.Drawing.Size(256, 24);
			this.ResumeLayout(false);
		}
		#endregion

		#region メソッド
		/// <summary>
		/// ProfileButton builds its inner Button only when Enabled changes, sized and titled at that
		/// moment. Toggling it here after load rebuilds the button with the current size and title.
		/// Before load only the flag is stored, because the designer sets AllowClick before the size
		/// and the title.
		/// </summary>
		private void ApplyButton()
		{
			if (!this._bLoaded)
				return;
			if (this._btn.Enabled)
				this._btn.Enabled = false;
			this._btn.Enabled = this._bAllowClick;
			foreach (Control c in this._btn.Controls)
				this._tip.SetToolTip(c, this._strToolTip);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this._bLoaded = true;
			this.ApplyButton();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle r = ClientRectangle;
			Brush b = new SolidBrush(BackColor);
			e.Graphics.FillRectangle(b, r);
			b.Dispose();

			// Grid lines are drawn on the sides that have padding, as InfoControl does.
			Pen p = ColorScheme.GetPen(GlobalColorElement.Grid);
			if (Padding.Top > 0)
				e.Graphics.DrawLine(p, r.Left, r.Top, r.Right, r.Top);
			if (Padding.Left > 0)
				e.Graphics.DrawLine(p, r.Left, r.Top, r.Left, r.Bottom);
			if (Padding.Right > 0)
				e.Graphics.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom);
			if (Padding.Bottom > 0)
				e.Graphics.DrawLine(p, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
			p.Dispose();
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			this._btn.Invalidate();
		}

		/// <summary>
		/// The typed value is written before the Leave handlers read the ProfileItem; the binding
		/// alone writes it on validation, which comes after Leave.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			this.EndEdit();
			base.OnLeave(e);
			this._btn.Invalidate();
		}

		/// <summary>
		/// 子コントロールのいずれかがフォーカスを持っていれば true を返します。
		/// </summary>
		public bool HasFocus()
		{
			return HasFocus(this);
		}

		private bool HasFocus(Control c)
		{
			foreach (Control subc in c.Controls)
			{
				if (subc.Focused || HasFocus(subc))
					return true;
			}
			return false;
		}

		protected void SetToolTip(Control c, string strToolTip)
		{
			this._tip.SetToolTip(c, strToolTip);
		}

		/// <summary>
		/// Puts c into the panel. It keeps its own height (at most the panel's), is stretched to the
		/// panel's width and centred vertically.
		/// </summary>
		public void AddControl(Control c)
		{
			this._pa.Controls.Add(c);
			this._tip.SetToolTip(c, this._strToolTip);
			this.LayoutPanel();
		}

		/// <summary>
		/// 最初に載せたコントロールを返します。無い場合は null です。
		/// </summary>
		public Control GetControl()
		{
			if (this._pa.Controls.Count == 0)
				return null;
			return this._pa.Controls[0];
		}

		public Control.ControlCollection GetControls()
		{
			return this._pa.Controls;
		}

		/// <summary>
		/// Binds the hosted control's strProperty to pi.Value. A null pi removes the binding and
		/// empties the property (null, or the default of a value type such as a zero date), so no
		/// patient's value stays on screen.
		/// </summary>
		public void BindProfileItem(ProfileItem pi, string strProperty)
		{
			Bind(GetControl(), pi, strProperty);
		}

		protected static void Bind(Control c, ProfileItem pi, string strProperty)
		{
			Unbind(c);
			if (pi != null)
				c.DataBindings.Add(strProperty, pi, "Value");
			else
				c.GetType().GetProperty(strProperty).SetValue(c, null, null);
		}

		/// <summary>
		/// Removes c's bindings. Mono leaves a removed binding hooked to the control's events, where
		/// it goes on writing the control's value into its old ProfileItem, so each is first set to
		/// update neither side.
		/// </summary>
		protected static void Unbind(Control c)
		{
			foreach (Binding b in c.DataBindings)
			{
				b.DataSourceUpdateMode = DataSourceUpdateMode.Never;
				b.ControlUpdateMode = ControlUpdateMode.Never;
			}
			c.DataBindings.Clear();
		}

		/// <summary>
		/// 入力中の値を ProfileItem に書き込みます。
		/// </summary>
		public virtual void EndEdit()
		{
			Control c = GetControl();
			if (c != null)
			{
				foreach (Binding b in c.DataBindings)
					b.WriteValue();
			}
		}

		public void SetText(string str)
		{
			GetControl().Text = str;
			EndEdit();
		}

		/// <summary>
		/// Inserts at the caret of a hosted TextBox. A caret still at the very start (as text set
		/// from code leaves it) appends instead, as does any other control.
		/// </summary>
		public void InsertText(string str)
		{
			Control c = GetControl();
			TextBox tb = c as TextBox;
			if (tb != null && (tb.SelectionStart > 0 || tb.SelectionLength > 0))
				tb.SelectedText = str;
			else
				c.Text += str;
			EndEdit();
		}

		public string GetText()
		{
			return GetControl().Text;
		}

		protected virtual void LayoutPanel()
		{
			Size sz = this._pa.ClientSize;
			foreach (Control c in this._pa.Controls)
			{
				if (c.Height > sz.Height && sz.Height > 0)
					c.Height = sz.Height;
				c.SetBounds(0, (sz.Height - c.Height) / 2, sz.Width, c.Height);
			}
		}

		private void _pa_Resize(object sender, EventArgs e)
		{
			this.LayoutPanel();
		}

		private void _btn_SizeChanged(object sender, EventArgs e)
		{
			// The inner button is sized only when it is built, so it is rebuilt for the new size.
			if (this._bAllowClick)
				this.ApplyButton();
		}

		private void _btn_Clicked(object sender, EventArgs e)
		{
			if (this.Clicked != null)
				this.Clicked(this, e);
		}
		#endregion
	}
}
