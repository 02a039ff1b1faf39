using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace GarreRen.AllaRa
{
	public class CreditView : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label _logo;
		/// <summary>Required designer variable</summary>
		private System.ComponentModel.Container components = null;

		public CreditView()
		{
			// Required designer support
			InitializeComponent();

			// UserPaint routes all drawing through OnPaint, and double buffering with
			// AllPaintingInWmPaint stops the flicker of a separate background erase on repaint.
			this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);

			this._logo.Visible=!Global.IsAlpha;
		}

		/// <summary>Release property </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region  Component Designer Generattion
		/// <summary>
		/// Component Designer Generation
		/// Do not change the contents of this method using a code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._logo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _logo
			// 
			this._logo.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._logo.Image = global::GarreRen.AllaRa.Properties.Resources.logo3;
			this._logo.Location = new System.Drawing.Point(489, 324);
			this._logo.Name = "_logo";
			this._logo.Size = new System.Drawing.Size(80, 60);
			this._logo.TabIndex = 0;
			// 
			// CreditView
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._logo);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.Name = "CreditView";
			this.Size = new System.Drawing.Size(600, 400);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void  OnPaint(PaintEventArgs e)
		{
			Rectangle rect = this.ClientRectangle;
			StringFormat strformat=new StringFormat();
			strformat.Alignment=StringAlignment.Center;
			strformat.LineAlignment=StringAlignment.Center;

			e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

			// Depict lines in the window enclosed edge
			rect.Width-=1;
			// A one-pixel outline covers Width+1 by Height+1 pixels, so shrinking by one keeps the
			// right and bottom edges inside the client area.
			rect.Height-=1;
			e.Graphics.DrawRectangle(Pens.Navy,rect);

			// Depict to the bottom rectangle Copyright Mark
			Font ft=null;
			if(Global.HasMeirio)
			{
				ft=Global.GetUIFont(9);
			}
			else
			{
				ft=new System.Drawing.Font("Arial",9,System.Drawing.FontStyle.Bold);
			}
			rect=new Rectangle();
			// The band is exactly one line of the small font tall and sits flush with the bottom
			// edge.
			rect.Location=new Point(this.ClientRectangle.Left,this.ClientRectangle.Bottom-ft.Height);
			rect.Size=new Size(this.ClientRectangle.Width,ft.Height);
			e.Graphics.DrawString("Copyright (C) 2012 GarreRen Corporation. All rights reserved.",ft,SystemBrushes.WindowText,rect,strformat);

			//font
			Font ftVersion=new Font("Arial",72);

			//version string
			string txt="Build " + global::System.Windows.Forms.Application.ProductVersion;

			//Network Deploy	
			if (Global.IsNetworkDeployed)
			{
				txt += " Network Deployed version.";
			}
			
			//Measurement version  
			rect=this.ClientRectangle;
			rect.Height-=1;

			string productName = Global.ProductName;
			if (Global.IsAlpha)
			{
				productName += " α";
			}

			Rectangle rcBand=rect;
			SizeF sz=e.Graphics.MeasureString(productName,ftVersion);
			int iWidth =  (int)Math.Floor(sz.Width);
			// The gradient spans only the measured text width, centered, so the full color range
			// falls across the letters. For a 600-pixel-wide control and text measuring 400, X =
			// 300 - 200 = 100 and Width = 400.
			rcBand.X =  rect.Width/2 - iWidth/2;
			rcBand.Width = iWidth;
			LinearGradientBrush brushLinear = new LinearGradientBrush(
				rcBand
				,Color.FromArgb(134, 192, 108)
				,Color.FromArgb(67, 151, 66)
				,LinearGradientMode.Horizontal
				);

			e.Graphics.DrawString(productName,ftVersion,brushLinear,rect,strformat);
			brushLinear.Dispose();

			//Display Build Version
			int iextra=ftVersion.Height + 80;
			// This moves the band to the bottom of the area. With rect.Height 399, it runs from
			// 399 - iextra down to 399, and the build text is centered vertically inside it.
			rect.Y+=rect.Height-iextra;
			rect.Height=iextra;
			e.Graphics.DrawString(txt,ft,SystemBrushes.WindowText,rect,strformat);

			ftVersion.Dispose();
			ft.Dispose();
			strformat.Dispose();
		}
	}
}
