namespace GarreRen.AllaRa
{
	partial class PictureForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._pb = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this._pb)).BeginInit();
			this.SuspendLayout();
			// 
			// _pb
			// 
			this._pb.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pb.Location = new System.Drawing.Point(0, 0);
			this._pb.Name = "_pb";
			this._pb.Size = new System.Drawing.Size(280, 254);
			this._pb.TabIndex = 0;
			this._pb.TabStop = false;
			// 
			// PictureForm
			// 
			this.ClientSize = new System.Drawing.Size(280, 254);
			this.Controls.Add(this._pb);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "PictureForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "画像表示";
			((System.ComponentModel.ISupportInitialize)(this._pb)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.PictureBox _pb;
	}
}
