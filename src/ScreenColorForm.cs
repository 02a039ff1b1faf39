/*
 * A modal dialog for choosing a base screen color scheme from five radio buttons, which map to
 * indices 0 to 4: blue, red, green, yellow and black/white. Callers set ColorIndex to check the
 * matching button, then read ColorIndex to get the current choice. When the form loads, and on
 * every radio click, the chosen scheme is previewed on two nested labels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class ScreenColorForm : StandardForm
	{
		#region フィールド

		private System.Windows.Forms.GroupBox gb;
		private System.Windows.Forms.RadioButton rbBlue;
		private System.Windows.Forms.RadioButton rbRed;
		private System.Windows.Forms.RadioButton rbGreen;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.RadioButton rbYellow;
		private ExtendedLabel laBack;
		private ExtendedLabel laFore;
		private System.Windows.Forms.RadioButton rbBlackWhite;
		private int colorIndex;

		#endregion

		#region プロパティ

		/// <summary>
		/// The getter recomputes from the buttons on every read, so it always reflects the screen.
		/// An unmatched set value is not preserved: setting 7 checks nothing, and the next read
		/// returns 0 if no button is checked.
		/// </summary>
		public int ColorIndex
		{
			get
			{
				this.colorIndex = this.GetRadioButton();
				return this.colorIndex;
			}
			set
			{
				this.colorIndex = value;
				this.SetRadioButton();
			}
		}

		#endregion

		#region 構築/消滅

		public ScreenColorForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			this.InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#endregion

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.gb = new System.Windows.Forms.GroupBox();
			this.rbBlackWhite = new System.Windows.Forms.RadioButton();
			this.laFore = new ExtendedLabel();
			this.laBack = new ExtendedLabel();
			this.rbYellow = new System.Windows.Forms.RadioButton();
			this.rbGreen = new System.Windows.Forms.RadioButton();
			this.rbRed = new System.Windows.Forms.RadioButton();
			this.rbBlue = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gb.SuspendLayout();
			this.SuspendLayout();
			// 
			// gb
			// 
			this.gb.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.gb.Controls.Add(this.rbBlackWhite);
			this.gb.Controls.Add(this.laFore);
			this.gb.Controls.Add(this.laBack);
			this.gb.Controls.Add(this.rbYellow);
			this.gb.Controls.Add(this.rbGreen);
			this.gb.Controls.Add(this.rbRed);
			this.gb.Controls.Add(this.rbBlue);
			this.gb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gb.Location = new System.Drawing.Point(8, 8);
			this.gb.Name = "gb";
			this.gb.Size = new System.Drawing.Size(280, 192);
			this.gb.TabIndex = 0;
			this.gb.TabStop = false;
			this.gb.Text = "画面配色の基準色";
			// 
			// rbBlackWhite
			// 
			this.rbBlackWhite.AutoSize = true;
			this.rbBlackWhite.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbBlackWhite.Location = new System.Drawing.Point(16, 152);
			this.rbBlackWhite.Name = "rbBlackWhite";
			this.rbBlackWhite.Size = new System.Drawing.Size(74, 23);
			this.rbBlackWhite.TabIndex = 4;
			this.rbBlackWhite.Text = "白黒(&S)";
			this.rbBlackWhite.Click += new System.EventHandler(this.rb_Click);
			// 
			// laFore
			// 
			this.laFore.BorderColor = System.Drawing.SystemColors.WindowFrame;
			this.laFore.Location = new System.Drawing.Point(136, 48);
			this.laFore.Name = "laFore";
			this.laFore.ShowBorder = true;
			this.laFore.Size = new System.Drawing.Size(128, 72);
			this.laFore.TabIndex = 6;
			this.laFore.Text = "画面配色のイメージ";
			this.laFore.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// laBack
			// 
			this.laBack.BackColor = System.Drawing.SystemColors.Window;
			this.laBack.BorderColor = System.Drawing.SystemColors.WindowFrame;
			this.laBack.ForeColor = System.Drawing.SystemColors.WindowText;
			this.laBack.Location = new System.Drawing.Point(128, 24);
			this.laBack.Name = "laBack";
			this.laBack.ShowBorder = true;
			this.laBack.Size = new System.Drawing.Size(144, 152);
			this.laBack.TabIndex = 5;
			// 
			// rbYellow
			// 
			this.rbYellow.AutoSize = true;
			this.rbYellow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbYellow.Location = new System.Drawing.Point(16, 120);
			this.rbYellow.Name = "rbYellow";
			this.rbYellow.Size = new System.Drawing.Size(74, 23);
			this.rbYellow.TabIndex = 3;
			this.rbYellow.Text = "黄色(&Y)";
			this.rbYellow.Click += new System.EventHandler(this.rb_Click);
			// 
			// rbGreen
			// 
			this.rbGreen.AutoSize = true;
			this.rbGreen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbGreen.Location = new System.Drawing.Point(16, 88);
			this.rbGreen.Name = "rbGreen";
			this.rbGreen.Size = new System.Drawing.Size(75, 23);
			this.rbGreen.TabIndex = 2;
			this.rbGreen.Text = "緑色(&G)";
			this.rbGreen.Click += new System.EventHandler(this.rb_Click);
			// 
			// rbRed
			// 
			this.rbRed.AutoSize = true;
			this.rbRed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbRed.Location = new System.Drawing.Point(16, 56);
			this.rbRed.Name = "rbRed";
			this.rbRed.Size = new System.Drawing.Size(74, 23);
			this.rbRed.TabIndex = 1;
			this.rbRed.Text = "赤色(&R)";
			this.rbRed.Click += new System.EventHandler(this.rb_Click);
			// 
			// rbBlue
			// 
			this.rbBlue.AutoSize = true;
			this.rbBlue.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbBlue.Location = new System.Drawing.Point(16, 24);
			this.rbBlue.Name = "rbBlue";
			this.rbBlue.Size = new System.Drawing.Size(74, 23);
			this.rbBlue.TabIndex = 0;
			this.rbBlue.Text = "青色(&B)";
			this.rbBlue.Click += new System.EventHandler(this.rb_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.AutoSize = true;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(125, 210);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 27);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.AutoSize = true;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(206, 210);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(82, 27);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル";
			// 
			// ScreenColorForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(292, 248);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.gb);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScreenColorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "画面色の設定";
			this.gb.ResumeLayout(false);
			this.gb.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region オーバーライドメソッド

		/// <summary>
		/// The preview waits until load so that a ColorIndex set before the dialog is shown is
		/// painted.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			this.ShowPreview();
		}

		#endregion

		#region プライベートメソッド

		private void SetRadioButton()
		{
			switch( this.colorIndex )
			{
				case 0: this.rbBlue.Checked = true; break;
				case 1: this.rbRed.Checked = true; break;
				case 2: this.rbGreen.Checked = true; break;
				case 3: this.rbYellow.Checked = true; break;
				case 4: this.rbBlackWhite.Checked = true; break;
			}
		}

		/// <summary>
		/// With no button checked, this returns 0, the same as blue.
		/// </summary>
		private int GetRadioButton()
		{
			int colorIndex = 0;

			if( this.rbBlue.Checked ) colorIndex = 0;
			else if( this.rbRed.Checked ) colorIndex = 1;
			else if( this.rbGreen.Checked ) colorIndex = 2;
			else if( this.rbYellow.Checked ) colorIndex = 3;
			else if( this.rbBlackWhite.Checked ) colorIndex = 4;

			return colorIndex;
		}

		/// <summary>
		/// All five radio buttons share this handler.
		/// </summary>
		private void rb_Click(object sender, System.EventArgs e)
		{
			this.ShowPreview();
		}

		/// <summary>
		/// The outer label's border takes SplitterColor, and the inner label takes the grid,
		/// background and text colors. Invalidate(true) also repaints the child labels.
		/// </summary>
		private void ShowPreview()
		{
			int colorIndex = this.GetRadioButton();
			GlobalColorItem gci = ColorScheme.GetGlobalColor( colorIndex );

			this.laBack.BorderColor = gci.SplitterColor;
			this.laFore.BorderColor = gci.GridColor;
			this.laFore.BackColor = gci.BackgroundColor;
			this.laFore.ForeColor = gci.TextColor;
			this.Invalidate( true );
		}

		#endregion
	}
}
