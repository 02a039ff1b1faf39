/*
 * Edits a print offset as two integer text boxes, horizontal and vertical, under a checkbox. While
 * the checkbox is checked, the group holding the boxes is disabled, and X and Y read the box text
 * through Util.SafeParseInt.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa {
	/// <summary>
	/// EditOffset の概要の説明です。
	/// </summary>
	public class EditOffset : System.Windows.Forms.UserControl {
		private System.Windows.Forms.CheckBox _cbOverlay;
		private System.Windows.Forms.TextBox _tbX;
		private System.Windows.Forms.Label _laX;
		private System.Windows.Forms.TextBox _tbY;
		private System.Windows.Forms.Label _laY;
		private System.Windows.Forms.GroupBox _gb;

		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EditOffset() {
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this._cbOverlay = new System.Windows.Forms.CheckBox();
			this._gb = new System.Windows.Forms.GroupBox();
			this._tbY = new System.Windows.Forms.TextBox();
			this._laY = new System.Windows.Forms.Label();
			this._tbX = new System.Windows.Forms.TextBox();
			this._laX = new System.Windows.Forms.Label();
			this._gb.SuspendLayout();
			this.SuspendLayout();
			// 
			// _cbOverlay
			// 
			this._cbOverlay.Dock = System.Windows.Forms.DockStyle.Top;
			this._cbOverlay.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbOverlay.Location = new System.Drawing.Point(0, 0);
			this._cbOverlay.Name = "_cbOverlay";
			this._cbOverlay.Size = new System.Drawing.Size(168, 30);
			this._cbOverlay.TabIndex = 0;
			this._cbOverlay.Text = "オーバーレイ印刷する(&L)";
            this._cbOverlay.CheckedChanged += new System.EventHandler(this._cbOverlay_CheckedChanged);
			// 
			// _gb
			// 
			this._gb.Controls.Add(this._tbY);
			this._gb.Controls.Add(this._laY);
			this._gb.Controls.Add(this._tbX);
			this._gb.Controls.Add(this._laX);
			this._gb.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gb.Location = new System.Drawing.Point(0, 30);
			this._gb.Name = "_gb";
			this._gb.Size = new System.Drawing.Size(168, 90);
			this._gb.TabIndex = 1;
			this._gb.TabStop = false;
			this._gb.Text = "印字位置調整";
			// 
			// _tbY
			// 
			this._tbY.Location = new System.Drawing.Point(88, 56);
			this._tbY.Name = "_tbY";
			this._tbY.Size = new System.Drawing.Size(64, 19);
			this._tbY.TabIndex = 3;
			this._tbY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _laY
			// 
			this._laY.AutoSize = true;
			this._laY.Location = new System.Drawing.Point(16, 59);
			this._laY.Name = "_laY";
			this._laY.Size = new System.Drawing.Size(56, 12);
			this._laY.TabIndex = 2;
			this._laY.Text = "縦位置(&Y)";
			this._laY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbX
			// 
			this._tbX.Location = new System.Drawing.Point(88, 24);
			this._tbX.Name = "_tbX";
			this._tbX.Size = new System.Drawing.Size(64, 19);
			this._tbX.TabIndex = 1;
			this._tbX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
			// 
			// _laX
			// 
			this._laX.AutoSize = true;
			this._laX.Location = new System.Drawing.Point(16, 27);
			this._laX.Name = "_laX";
			this._laX.Size = new System.Drawing.Size(56, 12);
			this._laX.TabIndex = 0;
			this._laX.Text = "横位置(&X)";
			this._laX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EditOffset
			// 
			this.Controls.Add(this._gb);
			this.Controls.Add(this._cbOverlay);
			this.Name = "EditOffset";
			this.Size = new System.Drawing.Size(168, 120);
			this._gb.ResumeLayout(false);
			this._gb.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Swallows every key press except digits, backspace (char 8) and the minus sign.
		/// </summary>
		void _tb_KeyPress(object sender, KeyPressEventArgs e) {
			if(e.KeyChar < '0' || e.KeyChar > '9') {
				if(e.KeyChar != 8 && e.KeyChar != '-') {
					e.Handled = true;
				}
			}
		}
		void EnableGroupBox() {
			_gb.Enabled = !(_cbOverlay.Checked);
		}

		public bool Overlay {
			get {
				return _cbOverlay.Checked;
			}
			set {
				// Assigning Checked its current value raises no CheckedChanged, so this explicit
				// call keeps the group box in step either way.
				_cbOverlay.Checked = value;
				EnableGroupBox();
			}
		}
		public int X {
			get {
				return Util.SafeParseInt(_tbX.Text);
			}
			set {
				// Written as plain decimal text; a negative value keeps its minus sign, which the
				// key filter also allows.
				_tbX.Text = value.ToString();
			}
		}
		public int Y {
			get {
				return Util.SafeParseInt(_tbY.Text);
			}
			set {
				_tbY.Text = value.ToString();
			}
		}

        private void _cbOverlay_CheckedChanged(object sender, EventArgs e) {
            EnableGroupBox();
        }
	}
}
