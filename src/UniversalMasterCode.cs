/*
 * An editing control for one standard dental code record: a code box, a count box and a grid of
 * additional codes with counts. The getter builds a new record from the controls on each read. The
 * setter fills the controls while _bSetting is true, so Contents_Changed does not raise
 * ContentsChanged for filling from code. Key filtering and Validating limit the code box, and the
 * grid checks each additional code and upper-cases it when editing ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 標準歯科コード(UniversalTreatmentRecord)1 件の編集コントロールです。コード、算定回数と加算コードの一覧を編集します。
	/// </summary>
	public class UniversalMasterCode : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private Label _laCode;
		private TextBox _tbCode;
		private Label _laNumeric;
		private TextBox _tbNumeric;
		private DataGridView _dgv;
		private DataGridViewTextBoxColumn _colCode;
		private DataGridViewTextBoxColumn _colNumeric;
		/// <summary>
		/// True only while the setter fills the controls; Contents_Changed tests it.
		/// </summary>
		private bool _bSetting = false;
		/// <summary>
		/// A first letter from A to E, any capital second letter, then three digits; it is matched
		/// after upper-casing, so lower-case input can pass.
		/// </summary>
		private static readonly Regex _regAddition = new Regex(@"^[A-E][A-Z][0-9][0-9][0-9]$");
		public event EventHandler ContentsChanged;

		public UniversalMasterCode()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Built from the boxes on each get. An empty or unreadable code gives CodeNumber 0 (IsEmpty),
		/// an empty count gives null, and grid rows without a code (empty or "0") are skipped.
		/// </summary>
		public UniversalTreatmentRecord UniversalTreatmentRecord
		{
			get
			{
				UniversalTreatmentRecord utr = new UniversalTreatmentRecord();
				int i;
				utr.CodeNumber = int.TryParse(this._tbCode.Text, out i) ? i : 0;
				utr.NumericData = ParseNumeric(this._tbNumeric.Text);
				List<UniversalTreatmentAdditionalCode> list = new List<UniversalTreatmentAdditionalCode>();
				foreach (DataGridViewRow row in this._dgv.Rows)
				{
					// A cell value that is not a string is read as null, and that row is skipped,
					// like the new-row placeholder at the end of the grid.
					string strCode = row.Cells[0].Value as string;
					// The code is trimmed before the "0" test and before storing, so " 0 " is
					// skipped and " AB123" is stored as "AB123".
					if (!row.IsNewRow && !string.IsNullOrEmpty(strCode) && strCode.Trim() != "0")
						list.Add(new UniversalTreatmentAdditionalCode(strCode.Trim(), ParseNumeric(row.Cells[1].Value as string)));
				}
				utr.UniversalTreatmentAdditionalCode = list.ToArray();
				return utr;
			}
			set
			{
				// Filling the boxes from code is not an edit, so ContentsChanged is not raised.
				this._bSetting = true;
				// An empty record shows a blank box, not "0".
				this._tbCode.Text = value.IsEmpty ? "" : value.CodeNumber.ToString();
				this._tbNumeric.Text = value.NumericData.HasValue ? value.NumericData.Value.ToString() : "";
				// Clearing and adding rows can raise grid events that reach Contents_Changed; the
				// flag set above keeps them silent.
				this._dgv.Rows.Clear();
				if (value.UniversalTreatmentAdditionalCode != null)
				{
					foreach (UniversalTreatmentAdditionalCode uta in value.UniversalTreatmentAdditionalCode)
						this._dgv.Rows.Add(uta.Code, uta.NumericData.HasValue ? uta.NumericData.Value.ToString() : "");
				}
				this._bSetting = false;
			}
		}

		private static float? ParseNumeric(string str)
		{
			float f;
			// Parsed after trimming with the current culture; e.g. " 2.5 " gives 2.5, while "" or
			// "x" gives null.
			if (str != null && float.TryParse(str.Trim(), out f))
				return f;
			return null;
		}

		/// <summary>
		/// Only digits and backspace are typed into the code, as in the other number boxes of
		/// EditTreatmentItemForm.
		/// </summary>
		private void _tbCode_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Any other key is marked handled so it is not typed; backspace is let through so
			// digits can still be deleted.
			if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != '\b')
				e.Handled = true;
		}

		/// <summary>
		/// The rule of EditTreatmentItemForm: "0", an empty box, or exactly nine digits.
		/// </summary>
		private void _tbCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string str = this._tbCode.Text;
			// Only the length is tested here, relying on KeyPress and MaxLength 9 for digits.
			// e.Cancel keeps focus in the box; e.g. "12345" is refused.
			if (str == "0" || str == "" || str.Length == 9)
				return;
			MessageBox.Show("診療行為コードは必ず半角数字9桁で入力してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			e.Cancel = true;
		}

		/// <summary>
		/// Additional codes are upper-cased and must lie in AA001 to AE999, the rule of
		/// EditTreatmentItemForm; an empty cell or "0" is let through (the row is then skipped).
		/// </summary>
		private void _dgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (e.ColumnIndex != 0)
				return;
			// FormattedValue is the pending text, checked before it is committed to the cell.
			string str = e.FormattedValue as string;
			if (string.IsNullOrEmpty(str) || str == "0")
				return;
			// Upper-cased with locale 1041 before matching, so "ab123" is tested as "AB123".
			string strUpper = Strings.StrConv(str.Trim(), VbStrConv.Uppercase, 1041);
			if (!_regAddition.IsMatch(strUpper))
			{
				MessageBox.Show("コードは AA001 ～ AE999 の範囲で入力してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// A valid additional code is kept upper-cased, as it is checked.
		/// </summary>
		private void _dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex != 0)
				return;
			// The committed value gets the same trim and upper-casing as validation, so the stored
			// code is the form that matched. It is written back only when it differs, which limits
			// extra CellValueChanged events.
			DataGridViewCell cell = this._dgv.Rows[e.RowIndex].Cells[0];
			string str = cell.Value as string;
			if (!string.IsNullOrEmpty(str))
			{
				string strUpper = Strings.StrConv(str.Trim(), VbStrConv.Uppercase, 1041);
				if (strUpper != str)
					cell.Value = strUpper;
			}
		}

		private void Contents_Changed(object sender, EventArgs e)
		{
			// Raised for typing in either box, for any cell value change and for row removal, as
			// wired in InitializeComponent.
			if (!this._bSetting && this.ContentsChanged != null)
				this.ContentsChanged(this, EventArgs.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so it stays null here.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード
		private void InitializeComponent()
		{
			this._laCode = new System.Windows.Forms.Label();
			this._tbCode = new System.Windows.Forms.TextBox();
			this._laNumeric = new System.Windows.Forms.Label();
			this._tbNumeric = new System.Windows.Forms.TextBox();
			this._dgv = new System.Windows.Forms.DataGridView();
			this._colCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._colNumeric = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
			this.SuspendLayout();
			// 
			// _laCode
			// 
			this._laCode.AutoSize = true;
			this._laCode.Location = new System.Drawing.Point(3, 7);
			this._laCode.Name = "_laCode";
			this._laCode.TabIndex = 0;
			this._laCode.Text = "診療行為コード";
			// 
			// _tbCode
			// 
			this._tbCode.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbCode.Location = new System.Drawing.Point(96, 4);
			this._tbCode.MaxLength = 9;
			this._tbCode.Name = "_tbCode";
			this._tbCode.Size = new System.Drawing.Size(120, 19);
			this._tbCode.TabIndex = 1;
			this._tbCode.TextChanged += new System.EventHandler(this.Contents_Changed);
			this._tbCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tbCode_KeyPress);
			this._tbCode.Validating += new System.ComponentModel.CancelEventHandler(this._tbCode_Validating);
			// 
			// _laNumeric
			// 
			this._laNumeric.AutoSize = true;
			this._laNumeric.Location = new System.Drawing.Point(236, 7);
			this._laNumeric.Name = "_laNumeric";
			this._laNumeric.TabIndex = 2;
			this._laNumeric.Text = "算定回数";
			// 
			// _tbNumeric
			// 
			this._tbNumeric.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbNumeric.Location = new System.Drawing.Point(300, 4);
			this._tbNumeric.Name = "_tbNumeric";
			this._tbNumeric.Size = new System.Drawing.Size(60, 19);
			this._tbNumeric.TabIndex = 3;
			this._tbNumeric.TextChanged += new System.EventHandler(this.Contents_Changed);
			// 
			// _colCode
			// 
			this._colCode.HeaderText = "加算コード";
			this._colCode.Name = "_colCode";
			this._colCode.Width = 200;
			// 
			// _colNumeric
			// 
			this._colNumeric.HeaderText = "算定回数";
			this._colNumeric.Name = "_colNumeric";
			this._colNumeric.Width = 80;
			// 
			// _dgv
			// 
			this._dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this._colCode,
				this._colNumeric});
			this._dgv.Location = new System.Drawing.Point(3, 30);
			this._dgv.Name = "_dgv";
			this._dgv.RowHeadersWidth = 24;
			this._dgv.Size = new System.Drawing.Size(447, 100);
			this._dgv.TabIndex = 4;
			this._dgv.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this._dgv_CellValidating);
			this._dgv.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellEndEdit);
			this._dgv.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.Contents_Changed);
			this._dgv.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.Contents_Changed);
			// 
			// UniversalMasterCode
			// 
			this.Controls.Add(this._dgv);
			this.Controls.Add(this._tbNumeric);
			this.Controls.Add(this._laNumeric);
			this.Controls.Add(this._tbCode);
			this.Controls.Add(this._laCode);
			this.Name = "UniversalMasterCode";
			this.Size = new System.Drawing.Size(453, 134);
			((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
