/*
 * A row control with a check box filling its width and an 80-pixel score label docked right. The
 * Piece setter fills both controls from a TreatmentPiece, and the two check-box handlers keep the
 * piece and any listener in step. The date, type and replace flag given to the constructor are
 * only stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 処置候補 (TreatmentPiece) 一件分の行です。チェックは Piece.Checked に反映し、
	/// 利用者がクリックしたときだけ ItemChecked を起こします。
	/// </summary>
	public class DiagnosisItem : UserControl
	{
		#region Fields
		public ClickEventHandler ItemChecked;
		private DateTime _dtCure;
		private AdditionalType _at;
		private bool _bReplace;
		private TreatmentPiece _tp;
		private CheckBox _cb = new CheckBox();
		private Label _laScore = new Label();
		private ToolTip _tt = new ToolTip();
		#endregion

		#region Properties
		public TreatmentPiece Piece
		{
			get { return this._tp; }
			set
			{
				this._tp = value;
				this._cb.Text = value.ItemName;
				// Setting the box here fires CheckedChanged, which writes the same value back to
				// the piece already assigned above. No Click occurs, so ItemChecked is not raised.
				this._cb.Checked = value.Checked;
				// Score 120 with Multiple 3 shows 120点×3. With Multiple 1 or less it shows only
				// 120点.
				this._laScore.Text = value.Score.ToString() + "点" + (value.Multiple > 1 ? "×" + value.Multiple.ToString() : "");
				// 制約違反などの理由は赤字とツールチップで示します
				bool bError = !string.IsNullOrEmpty(value.ErrorMessage);
				this._cb.ForeColor = bError ? Color.Red : SystemColors.ControlText;
				this._tt.SetToolTip(this._cb, bError ? value.ErrorMessage : "");
			}
		}
		/// <summary>
		/// 設定しても ItemChecked は起きません。
		/// </summary>
		public bool Checked
		{
			get { return this._cb.Checked; }
			set { this._cb.Checked = value; }
		}
		#endregion

		public DiagnosisItem(DateTime dtCure, AdditionalType at, bool bReplace)
		{
			this._dtCure = dtCure;
			this._at = at;
			this._bReplace = bReplace;
			this.SuspendLayout();
			this._laScore.Dock = DockStyle.Right;
			this._laScore.Width = 80;
			this._laScore.TextAlign = ContentAlignment.MiddleRight;
			// The label is added after the box, so docking lays it out first on the right and the
			// box fills what remains.
			this._cb.Dock = DockStyle.Fill;
			this._cb.CheckedChanged += new EventHandler(this._cb_CheckedChanged);
			this._cb.Click += new EventHandler(this._cb_Click);
			this.Controls.Add(this._cb);
			this.Controls.Add(this._laScore);
			this.Height = 24;
			this.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this._tt.Dispose();
			base.Dispose(disposing);
		}

		private void _cb_CheckedChanged(object sender, EventArgs e)
		{
			// The null check covers check changes made before any Piece has been set.
			if (this._tp != null)
				this._tp.Checked = this._cb.Checked;
		}

		private void _cb_Click(object sender, EventArgs e)
		{
			if (this.ItemChecked != null)
				this.ItemChecked(this, e);
		}
	}
}
