/*
 * A profile input made of a borderless text box and a button. Clicking the button flips Disable,
 * which hides or shows the text box. The panel repaints with a diagonal stroke while the text box
 * is hidden, and the new state is written to the bound ProfileItem. BindLable binds Disable to one
 * ProfileItem's Value, and BindText binds the text box's Text to another's.
 */
namespace GarreRen.AllaRa
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;

	public class SymbolInput : GarreRen.AllaRa.ProfileControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox _tb;
		private bool _bTextBoxInvisible;

		public bool Disable
		{
			get
			{
				return this._bTextBoxInvisible;
			}
			set
			{
				this.Panel.Invalidate();
				this._bTextBoxInvisible = value;
				this._tb.Visible = !value;
				// Writes the new state straight into the bound item, not waiting for the binding
				// to push it back.
				this.EnsureLabel();
			}
		}
		public SymbolInput()
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();

			// The text box is only created here; OnLoad is what adds it to the control.
			this._tb=new System.Windows.Forms.TextBox();
			this._tb.BorderStyle=System.Windows.Forms.BorderStyle.None;
			this.Panel.Paint+=new PaintEventHandler(Panel_Paint);
			this.Clicked+=new ClickEventHandler(btn_Clicked);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (this.components != null) 
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components=new System.ComponentModel.Container();
		}
		#endregion

		protected override void OnLoad(EventArgs e) 
		{
			base.OnLoad (e);
			// Keeps the button out of the tab order, so Tab reaches the text box instead.
			this.Button.TabStop=false;
			this.AddControl(this._tb);

		}


		private void Panel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Brush brush=new SolidBrush(base.BackColor);
			e.Graphics.FillRectangle(brush,this.Panel.ClientRectangle);
			brush.Dispose();
			if (this._bTextBoxInvisible) 
			{
				Rectangle r=this.Panel.ClientRectangle;
				e.Graphics.SmoothingMode=SmoothingMode.AntiAlias;
				Pen pen=ColorScheme.GetPen(GlobalColorElement.Grid);
				// Draws a line from bottom-left to top-right to mark the field as disabled.
				e.Graphics.DrawLine(pen,r.Left,r.Bottom,r.Right,r.Top);
				pen.Dispose();
			}
		}

		private void btn_Clicked(object sender, System.EventArgs e) 
		{
			this.Disable = ! this.Disable;
			if (! this.Disable)
				this._tb.Focus();
		}

		private void EnsureLabel()
		{
			// This acts only with exactly one binding whose source is exactly a ProfileItem; a
			// subclass fails the type check.
			if (base.DataBindings.Count==1) 
			{
				object o = base.DataBindings[0].DataSource;
				if (o!=null && o.GetType() == typeof(ProfileItem))
				{
					ProfileItem r = (ProfileItem) o;
					r.Value = Disable;
				}
			}
		}


		public void BindLable(ProfileItem pr)
		{
			// Removes earlier bindings first so repeated calls don't stack. A null item re-enables
			// the field.
			Unbind(this);
			if (pr != null)
			{
				base.DataBindings.Add("Disable",pr, "Value");
			}
			else
				this.Disable = false;
		}

		public void BindText(ProfileItem pr)
		{
			Unbind(this._tb);
			if (pr != null)
			{
				this._tb.DataBindings.Add("Text",pr, "Value");
			}
			else
				this._tb.Text = "";
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter (e);
			// Puts the caret after the existing text.
			if (this._tb.Visible)
				this._tb.SelectionStart=this._tb.Text.Length;
		}
	}
}
