/*
 * Shows a dialog that lists ProsthesisManageTeeth entries and lets the user pick one. Each row is
 * owner-drawn: the left half shows the entry's sites through RenderRegion, then its activity name
 * and its start date each take a quarter. Double-clicking a selected row closes the dialog with
 * OK, after which the caller reads the choice with GetProsthesisManageTeeth. The drawing code and
 * the getter both cast DataSource to List<ProsthesisManageTeeth>, so the list passed to the
 * constructor must be that type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
namespace GarreRen.AllaRa {
	public class ProsthesisManageTeethForm : StandardForm {
		private System.ComponentModel.IContainer components;
		private Button _btnCancel;
		private ListBox _lb;
		private Label label1;
		private Label label2;
		private Label label3;
		private RenderRegion _rr;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			_btnCancel = new Button();
			_lb = new ListBox();
			label1 = new Label();
			label2 = new Label();
			label3 = new Label();
			this.SuspendLayout();
			_btnCancel.Anchor = ((AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			_btnCancel.AutoSize = true;
			_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_btnCancel.Location = new System.Drawing.Point(475, 298);
			_btnCancel.Name = "_btnCancel";
			_btnCancel.Size = new System.Drawing.Size(75, 28);
			_btnCancel.TabIndex = 4;
			_btnCancel.Text = "閉じる";
			_btnCancel.UseVisualStyleBackColor = true;
			_lb.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			_lb.FormattingEnabled = true;
			_lb.ItemHeight = 18;
			_lb.Location = new System.Drawing.Point(12, 48);
			_lb.Name = "_lb";
			_lb.Size = new System.Drawing.Size(538, 238);
			_lb.TabIndex = 3;
			this._lb.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._lb_MouseDoubleClick);
			this._lb.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this._lb_DrawItem);
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(46, 18);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(32, 18);
			label1.TabIndex = 0;
			label1.Text = "部位";
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(279, 18);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(116, 18);
			label2.TabIndex = 1;
			label2.Text = "クラウン・ブリッジ";
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(424, 18);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(44, 18);
			label3.TabIndex = 2;
			label3.Text = "算定日";
			this.CancelButton = _btnCancel;
			this.ClientSize = new System.Drawing.Size(562, 338);
			this.Controls.Add(label3);
			this.Controls.Add(label2);
			this.Controls.Add(label1);
			this.Controls.Add(_lb);
			this.Controls.Add(_btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProsthesisManageTeethForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "クラウン・ブリッジ維持管理部位";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public ProsthesisManageTeethForm(List<ProsthesisManageTeeth> list) {
			InitializeComponent();
			_rr = new RenderRegion(this.Font);
			// Replaces the designer's height of 18 so each row is two font lines tall, for example
			// 24 pixels for a 12-pixel font.
			_lb.ItemHeight = this.Font.Height * 2;
			_lb.DataSource = list;
		}

		private void _lb_DrawItem(object sender, DrawItemEventArgs e) {
			if (_lb.DataSource != null) {
				if (e.Index >= 0) {
					Brush b = new SolidBrush(e.ForeColor);
					Pen p = new Pen(b);
					Rectangle r = e.Bounds;
					// The site drawing gets the left half of the row.
					r.Width /= 2;
					StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Center;
					e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

					e.DrawBackground();
					ProsthesisManageTeeth p2 = ((List<ProsthesisManageTeeth>)_lb.DataSource)[e.Index];
					_rr.Draw(e.Graphics, p2.Sites, b, p, r, false, KarteRenderType.Render);
					// Reset from the full row. With a width of 538, the name starts at 269 and is
					// 134 wide, and the date starts at 403 and is also 134 wide.
					r = e.Bounds;
					r.X += r.Width / 2;
					r.Width /= 4;
					e.Graphics.DrawString(p2.RealActivityName, this.Font, b, r, sf);
					r.X += r.Width;
					e.Graphics.DrawString(Util.DateStringFromObject(p2.Start, "d"), this.Font, b, r, sf);
					b.Dispose();
					p.Dispose();
					sf.Dispose();
					e.DrawFocusRectangle();
				}
			}
		}

		/// <summary>
		/// Returns null when nothing is selected.
		/// </summary>
		public ProsthesisManageTeeth GetProsthesisManageTeeth() {
			if (_lb.SelectedIndex >= 0) {
				return ((List<ProsthesisManageTeeth>)_lb.DataSource)[_lb.SelectedIndex];
			}
			return null;
		}

		private void _lb_MouseDoubleClick(object sender, MouseEventArgs e) {
			if (_lb.SelectedIndex >= 0) {
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}

	}
}
