using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// Summary description for InfoControl.
	/// </summary>
	public class InfoControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ToolTip _tip;
		private InfoLabel _la;
		private InfoLabel _laContent;
		private bool _bWarning = false, _bFatal = false;
		public ClickEventHandler Clicked;

		public void SetErrorState(bool bFatal, bool bWarning)
		{
			_bFatal = bFatal;
			_bWarning = bWarning;
			Invalidate();
		}

		private System.ComponentModel.IContainer components;

		public InfoControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		public void SetErrorMode()
		{
#if (!PDA)
			Controls.Remove( _laContent );
#endif // (!PDA)
		}

		public string Title
		{
			get { return _la.Text; }
			set { _la.Text = value; }
		}

		public override string Text
		{
			get { return _laContent.Text; }
		}

		public int LabelWidth
		{
			get { return _la.Width; }
			set { _la.Width = value; }
		}

		public ContentAlignment Alignment
		{
			get { return _laContent.TextAlign; }
			set { _laContent.TextAlign = value; }
		}
		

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
		/// <summary> 
		/// Designer によって生成されたコード。
		/// 直接変更しないこと。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._tip = new System.Windows.Forms.ToolTip(this.components );
			this._la = new InfoLabel();
			this._laContent = new InfoLabel();
			this.SuspendLayout();

			this._la.Dock = System.Windows.Forms.DockStyle.Left;
			this._la.IsTitle = true;
			this._la.Location = new System.Drawing.Point(0, 0);
			this._la.Name = "_la";
			this._la.Size = new System.Drawing.Size(100, 32);
			this._la.TabIndex = 0;
			this._la.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			this._laContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this._laContent.IsTitle = false;
			this._laContent.Location = new System.Drawing.Point(100, 0);
			this._laContent.Name = "_laContent";
			this._laContent.Size = new System.Drawing.Size(156, 32);
			this._laContent.TabIndex = 1;
			this._laContent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// 
			// InfoControl
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._laContent);
			this.Controls.Add(this._la);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Name = "InfoControl";
			this.Size = new System.Drawing.Size(256, 32);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint (e);

			Rectangle r = ClientRectangle;

			if ( !Controls.Contains( _laContent ) )
			{
				Brush b = new SolidBrush(BackColor);
				e.Graphics.FillRectangle( b, r );

				int j = _la.Width + 2;
				if ( _bFatal )
				{
					Rectangle rc = new Rectangle( r.X + j, r.Y, r.Height, r.Height );
					e.Graphics.DrawIcon( System.Drawing.SystemIcons.Error, rc );
				}
				if ( _bWarning )
				{
					j += r.Height + 2;
					Rectangle rc = new Rectangle( r.X + j, r.Y, r.Height, r.Height );
					e.Graphics.DrawIcon( System.Drawing.SystemIcons.Warning, rc );
				}
			}
			Pen p = ColorScheme.GetPen( GlobalColorElement.Grid );
			if ( DockPadding.Top > 0 )
				e.Graphics.DrawLine( p, r.Left, r.Top, r.Right, r.Top );
			if ( DockPadding.Left > 0 )
				e.Graphics.DrawLine( p, r.Left, r.Top, r.Left, r.Bottom );
			if ( DockPadding.Right > 0 )
				e.Graphics.DrawLine( p, r.Right-1, r.Top, r.Right-1, r.Bottom );
			if ( DockPadding.Bottom > 0 )
				e.Graphics.DrawLine( p, r.Left, r.Bottom-1, r.Right, r.Bottom-1 );
			p.Dispose();
		}

		protected override void OnEnter( EventArgs e )
		{
			base.OnEnter(e);
		}

		protected override void OnLeave( EventArgs e )
		{
			base.OnLeave(e);
		}

		public void SetText( string strText )
		{
			_laContent.Text = strText;
			Invalidate( true );
		}

		public void SetColor( Color clr )
		{
			_laContent.ForeColor = clr;
			Invalidate( true );
		}

	}
}
