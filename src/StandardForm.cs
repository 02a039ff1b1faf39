/*
 * Base form class that stays out of the taskbar, takes its font from Global.GetUIFont when
 * settings exist, and lets subclasses check whether any nested control holds the focus.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class StandardForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
        
		public StandardForm()
		{
			InitializeComponent();
            // Without settings, the designer's default font is kept.
            if (Global.Setting != null)
            {
                this.Font = Global.GetUIFont(9F);
            }
		}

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

		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // StandardForm
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "StandardForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Searches all child controls depth-first and stops at the first one reporting Focused; a
        /// form with no controls gives false.
        /// </summary>
        protected new bool HasFocus()
        {
            foreach (Control c in this.Controls)
            {
                if (HasFocus(c))
                {
                    return true;
                }
            }
            return false;
        }

        private new bool HasFocus(Control c)
        {
            if (c.Focused)
            {
                return true;
            }
            foreach (Control subc in c.Controls)
            {
                if (HasFocus(subc))
                {
                    return true;
                }
            }
            return false;
        }
	}
}
