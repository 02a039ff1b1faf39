/*
 * Shows a borderless, topmost splash window holding a CreditView, driven by the static ShowSplash
 * and CloseSplash. ShowSplash creates at most one instance and hooks Application.Idle, so the
 * splash closes itself once the message loop first goes idle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa {
	public class SplashForm : Form {
		private CreditView cv;
		public SplashForm() {
			InitializeComponent();
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.cv = new CreditView();
			this.SuspendLayout();
			// 
			// cv
			// 
			this.cv.BackColor = System.Drawing.Color.White;
			this.cv.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cv.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cv.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.cv.Location = new System.Drawing.Point(0, 0);
			this.cv.Name = "cv";
			this.cv.Size = new System.Drawing.Size(655, 400);
			this.cv.TabIndex = 0;
			// 
			// SplashForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(655, 400);
			this.ControlBox = false;
			this.Controls.Add(this.cv);
			this.Cursor = System.Windows.Forms.Cursors.AppStarting;
			this.ForeColor = System.Drawing.Color.White;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplashForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		private static SplashForm _form;
		public static SplashForm Form {
			get { return _form; }
		}

		public static void ShowSplash() {
			if (_form == null) {
				Application.Idle += new System.EventHandler(Application_Idle);
				_form = new SplashForm();
				_form.Show();
				Application.DoEvents();
			}
		}
		public static void CloseSplash() {
			if (_form != null) {
				_form.Close();
				// Clearing _form lets a later ShowSplash open a fresh splash.
				_form = null;
				Application.DoEvents();
				Application.Idle -= new System.EventHandler(Application_Idle);
			}
		}

		private static void Application_Idle(object sender, System.EventArgs e) {
			CloseSplash();
		}

	}
}
