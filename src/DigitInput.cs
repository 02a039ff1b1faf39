/*
 * Edits a fixed-width number either as a row of per-digit cells that the control draws itself or
 * through an embedded TextBox; a TextBox width of zero means cell mode. In cell mode, OnLayout
 * splits the client width into cells and spreads _strNumber across them, key handlers write digits
 * at _iPos and move the caret, and CheckNumber marks the last figure red when its check digit
 * fails. Number converts between the two views, and assigning it relays out the cells.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa {
	public class DigitInput : System.Windows.Forms.UserControl {
		private const int gapCaret = 4;		// キャレットの位置調整用

		private System.ComponentModel.Container components = null;		// 必要なデザイナ変数
		/// <summary>
		/// Set by cell-mode digit entry and by Delete, and cleared in OnEnter; Modified also
		/// reports the TextBox's own flag.
		/// </summary>
		private bool _bModified = false;

		/// <summary>
		/// Raised after every key down, whether or not a digit was stored.
		/// </summary>
		public DataChangedEventHandler DataChangedEvent = null;

		private bool _bShowBorder;
		private Caret _caret;						// キャレット描画クラス
		private int _iPos;							// キャレットの位置（桁）

		private struct Cell {						// 1文字ごとの表示情報
			private Rectangle _rect;
			public Rectangle Rectangle {
				get { return _rect; }
				set { _rect = value; }
			}
			public char Digit;
			public bool Error;
		}
		/// <summary>
		/// Rebuilt from scratch on every cell-mode layout, so typed digits survive only once Number
		/// copies them back into _strNumber.
		/// </summary>
		private Cell[] _cells;
		private bool _bEmphasis;
		private TextBox _tb;
		#region プロパティ
		public bool Modified {
			get { return _bModified || _tb.Modified; }
		}
		public bool ShowBorder {
			get { return _bShowBorder; }
			set { _bShowBorder = value; }
		}
		private string _strNumber = "";
		public string Number {
			get {
				// A positive TextBox width means input mode, so the text box holds the value.
				// Otherwise non-empty cells are joined left to right, so gaps close up: cells 1,
				// empty, 2 give "12".
				if(_tb.Width > 0) {
					_strNumber = _tb.Text;
				}
				else {
					_strNumber = "";
					foreach(Cell c in _cells) {
						if(c.Digit != 0) {
							_strNumber += c.Digit;
						}
					}
				}
				return _strNumber;
			}
			set {
				if(value == null) {
					_strNumber = "";
					_tb.Text = "";
				}
				else {
					_strNumber = value;
					_tb.Text = value;
				}
				PerformLayout();
				Invalidate();
			}
		}
		public bool Emphasis {
			get { return _bEmphasis; }
			set { _bEmphasis = value; }
		}
		private int _figures = 8;
		private StringAlignment _sa = StringAlignment.Far;
		public StringAlignment Alignment {
			get { return _sa; }
			set { _sa = value; }
		}
		#endregion

		public void EnterInputMode() {
			_tb.Width = this.Width;
			_tb.Location = new Point(0, (this.Height - _tb.Height) / 2);
			_tb.Focus();
			PerformLayout();
			Invalidate();
		}
		public void LeaveInputMode() {
			_tb.Width = 0;
			_tb.Height = 0;
			PerformLayout();
			Invalidate();
		}

		#region コンストラクタ・デストラクタ
		public DigitInput() {
			// ダブルバッファリングを有効に
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
			_caret = new Caret(this);
		}

		public DigitInput(int ifigures, bool bFixed, StringAlignment sa)
			: this() {
			_tb.Visible = !bFixed;
			_figures = ifigures;
			_sa = sa;
			if(bFixed) {
				Controls.Remove(_tb);
			}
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
		#endregion

		#region コード エディタで生成された領域 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this._tb = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// _tb
			// 
			this._tb.BorderStyle = BorderStyle.None;
			this._tb.Location = new System.Drawing.Point(0, 0);
			this._tb.Name = "_tb";
			this._tb.Size = new System.Drawing.Size(0, 12);
			this._tb.TabIndex = 0;
			this._tb.Visible = false;
			this._tb.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tb_KeyDown);
			// 
			// DigitInput
			// 
			this.Controls.Add(this._tb);
			this.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.Name = "DigitInput";
			this.Size = new System.Drawing.Size(408, 80);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region オーバーライド
		protected override void OnEnter(System.EventArgs e) {
            base.OnEnter(e);
			_bModified = false;
            _iPos = 0;
			ShowCaret();
		}
		protected override void OnLeave(System.EventArgs e) {
			base.OnLeave(e);
			// The getter collects the current digits and the setter stores them in _strNumber and
			// relays out, so OnLayout rebuilds the cells and CheckNumber runs again.
			Number = Number;						// CheckNumberによるエラーチェック
			Invalidate();
		}
		// サイズ変更時に表示更新
		protected override void OnLayout(LayoutEventArgs levent) {
			base.OnLayout(levent); 
			if(_tb.Width == 0) {
				int cell_count = Math.Max(_figures, _strNumber.Length);
				_cells = new Cell[cell_count];
				int w_pitch = this.ClientRectangle.Width / cell_count;
				// Leftover pixels go one each to the first cells. Width 100 with 8 cells gives a
				// pitch of 12 and a remainder of 4, so cells 0 to 3 are 13 wide and cells 4 to 7
				// are 12.
				int w_remain = this.ClientRectangle.Width % cell_count;
				int x = this.ClientRectangle.Left;
				for(int i = 0; i < cell_count; i++) {
					int w = w_pitch;
					if(w_remain > 0) {
						w++;
						w_remain--;
					}
					this._cells[i].Rectangle = new Rectangle(x, this.ClientRectangle.Top, w, this.ClientRectangle.Height);
					_cells[i].Digit = '\0';
					_cells[i].Error = false;
					x += w;
				}
				if("" != _strNumber) {
					if(_sa == StringAlignment.Far) {				// 右詰め
						// Right alignment fills backwards from cell _figures - 1, skipping
						// non-digits and dropping leading digits once all _figures cells are used.
						// Left alignment instead copies every character from cell 0, which fits
						// because there are never fewer cells than characters.
						int iPos = _figures;
						for(int i = _strNumber.Length - 1; i >= 0; i--) {
							if(iPos > 0 && Char.IsDigit(_strNumber[i])) {
								_cells[--iPos].Digit = _strNumber[i];
							}
						}
					}
					else {															// 左詰め
						for(int i = 0; i < _strNumber.Length; i++) {
							_cells[i].Digit = _strNumber[i];
						}
					}
				}
				CheckNumber();
			}
		}
		// 各桁の描画
		protected override void OnPaint(PaintEventArgs e) {
			if(_tb.Width == 0 && _cells != null) {
				SolidBrush b = new SolidBrush(this.BackColor);
				StringFormat sf = new StringFormat();
				System.Drawing.Pen pen = ColorScheme.GetPen(GlobalColorElement.Grid);
				Rectangle r;
				e.Graphics.FillRectangle(b, this.ClientRectangle);
				b.Dispose();
				if(_bShowBorder) {
					r = this.ClientRectangle;
					r.Width -= 1;
					r.Height -= 1;
					e.Graphics.DrawRectangle(pen, r);
				}
				b = new SolidBrush(this.ForeColor);
				Brush bError = new SolidBrush(Color.Red);
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				for(int i = 0; i < _cells.Length; i++) {
					r = _cells[i].Rectangle;
					e.Graphics.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom);
					// Emphasis doubles the divider after the second cell and outlines cells 4 to
					// 6, so it needs at least seven cells.
					if(_bEmphasis && i == 1) {
						e.Graphics.DrawLine(pen, r.Right - 1, r.Top, r.Right - 1, r.Bottom);
					}
					e.Graphics.DrawString(_cells[i].Digit.ToString(), this.Font, _cells[i].Error ? bError : b, r, sf);
				}
				// 被保険者証について、枝版の背景色を変える
				if(_bEmphasis) {
					Rectangle r2 = _cells[4].Rectangle;			// 枝番に移動
					r = new Rectangle(r2.Left + 1, _cells[4].Rectangle.Top, 
						_cells[4].Rectangle.Width + _cells[5].Rectangle.Width + _cells[6].Rectangle.Width - 2, _cells[4].Rectangle.Height - 1);
					e.Graphics.DrawRectangle(pen, r);
				}
				bError.Dispose();
				b.Dispose();
				pen.Dispose();
			}
		}
		protected override bool IsInputKey(Keys keyData) {
			// Handling navigation during key preprocessing both applies the move and marks these
			// keys as input, so they reach this control.
			if(MovePosition(keyData)) {
				return true;
			}
			return base.IsInputKey (keyData);
		}
		protected override void OnMouseClick(MouseEventArgs e) {
			base.OnMouseClick (e);
			for(int i = 0; i < _cells.Length; i++) {
				Cell c = _cells[i];
				if(c.Rectangle.Contains(e.Location)) {
					_iPos = i;
					ShowCaret();
					return;
				}
			}
		}
		#endregion

		#region 移動
		/// <summary>
		/// Acts only in cell mode and returns true for the keys it handles. Back steps left and
		/// clears the cell it lands on, Right steps right or sends Tab from the last figure, and
		/// Delete clears the current cell without moving.
		/// </summary>
		private bool MovePosition(Keys keyData) {
			if(_tb.Width == 0) {
				switch(keyData) {
					case Keys.Back:
					case Keys.Left:
						if(_iPos > 0) {
							_iPos--;
							if(keyData == Keys.Back) {
								_cells[_iPos].Digit = '\0';
								Invalidate();
							}
							ShowCaret();
						}
						return true;
					case Keys.Right:
						if(_iPos < _figures - 1) {
							_iPos++;
							ShowCaret();
						}
						else {
							SendKeys.Send("{TAB}");
						}
						return true;
					case Keys.Delete:
						_cells[_iPos].Digit = '\0';
						_bModified = true;
						Invalidate();
						return true;
				}
			}
			return false;
		}
		#endregion

		protected override void OnKeyDown (KeyEventArgs e) {
			base.OnKeyDown (e);
			// The digit goes into the current cell, then MovePosition advances the caret or, at
			// the last figure, tabs away.
			if(_tb.Width == 0 && Util.IsNumberKey(e.KeyData)) {
				_cells[_iPos].Digit = (char)(Util.NumberFromKey(e.KeyData) + '0');
				_bModified = true;
				MovePosition(Keys.Right);
				Invalidate();
			}
			if(DataChangedEvent != null) {
				DataChangedEvent(this, EventArgs.Empty);
			}
		}
		private void ShowCaret() {
			if(_tb.Width == 0 && _cells != null && _caret != null) {
				Graphics g = this.CreateGraphics();
				// The caret is 1 pixel wide and 8 pixels shorter than the cell, starting 4 pixels
				// below its top. Its x is the cell centre minus half the current digit's measured
				// width: cell x 51, width 51, digit 10 wide gives x 71.
				_caret.Size = new System.Drawing.Size(1, _cells[_iPos].Rectangle.Height - 8);
				Point p = new Point(_cells[_iPos].Rectangle.X + _cells[_iPos].Rectangle.Width / 2, _cells[_iPos].Rectangle.Top + 4);
				SizeF ss = g.MeasureString(_cells[_iPos].Digit.ToString(), this.Font);
				p.X -= (int)ss.Width / 2;
				_caret.Position = p;
			}
		}
		// エラーチェック
		private void CheckNumber() {
			if(_tb.Width == 0) {
				string strInput = Number;
				if("99999999" != strInput) {						// 未チェック
					// Only 7 figures with exactly 7 digits, or 8 figures with 6 to 8 digits, are
					// checked. The result lands on the last figure's cell after OnLayout has
					// cleared every Error flag.
					if((_figures == 7 && strInput.Length == _figures) ||
						(_figures == 8 && (strInput.Length >= 6 && strInput.Length <= 8))) {
						int[] iNumber = new int[strInput.Length];
						for(int i = 0; i < strInput.Length; i++) {
							iNumber[i] = strInput[i] - '0';
						}
						_cells[_figures - 1].Error = CheckDigit(iNumber);
					}
				}
			}
		}
		/// <summary>
		/// Returns true when the last digit mismatches. From the second-to-last digit leftwards,
		/// digits are weighted 2, 1, 2, and so on, two-digit products have their digits summed, and
		/// the expected digit is (10 - sum % 10) % 10. For 1234567 the weighted values sum to 24,
		/// so 6 is expected and 7 is flagged.
		/// </summary>
		private bool CheckDigit(int[] iNumbers) {
			int iSum = 0;
			int iMul = 2;
			for(int i = 0; i < iNumbers.Length; i++) {
				if(iNumbers[i] >= 10) {
					return false;
				}
			}
			for(int i = iNumbers.Length - 2; i >= 0; i--) {
				iNumbers[i] *= iMul;
				if(iNumbers[i] >= 10) {
					iSum += iNumbers[i] % 10 + iNumbers[i] / 10; // 16-> 6+1 
				}
				else {
					iSum += iNumbers[i];
				}
				if(iMul == 2) {
					iMul = 1;
				}
				else {
					iMul = 2;
				}
			}
			return iNumbers[iNumbers.Length - 1] != (10 - iSum % 10 == 10 ? 0 : 10 - iSum % 10);
		}

		/// <summary>
		/// Enter in the TextBox moves focus on, as Tab would.
		/// </summary>
		private void _tb_KeyDown(object sender, KeyEventArgs e) {
			if(e.KeyData == Keys.Return) {
				SendKeys.Send("{TAB}");
			}
		}
	}
}
