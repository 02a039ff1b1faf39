/*
 * Shows an edit dialog with one label and text box pair for each list-view column, up to the four
 * pairs the designer creates, each box pre-filled from the matching entry of a record's Items. The
 * constructor must run after InitializeComponent, because the lookup arrays hold the
 * designer-created controls. When OK is clicked, each visible box's text is written straight back
 * into the same record by column index. Cancel closes the dialog without copying anything.
 */
namespace GarreRen.AllaRa
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// EditVariousMasterRecordForm の概要の説明です。
	/// </summary>
	public class EditVariousMasterRecordForm : StandardForm {
		#region フィールド

		/// <summary>
		/// 編集を行うVariousMasterRecord
		/// </summary>
		private VariousMasterRecord _vmr;

		/// <summary>
		/// Index i pairs label i with text box i and with column i and Items[i].
		/// </summary>
		private System.Windows.Forms.Label[] _alLabel;
		private System.Windows.Forms.TextBox[] _alTextBox;

		private System.Windows.Forms.Label _la1;
		private System.Windows.Forms.TextBox _tb1;
		private System.Windows.Forms.TextBox _tb2;
		private System.Windows.Forms.Label _la2;
		private System.Windows.Forms.TextBox _tb3;
		private System.Windows.Forms.Label _la3;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.TextBox _tb4;
		private System.Windows.Forms.Label _la4;

		/// <summary> 必要なデザイナ変数です。</summary>
		private System.ComponentModel.Container components = null;

		#endregion
		#region コンストラクタ

		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public EditVariousMasterRecordForm (VariousMasterRecord vmr, ListView.ColumnHeaderCollection Columns) {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// 配列に入れていく
			_alLabel = new Label[]{_la1, _la2, _la3, _la4};
			// Built only after InitializeComponent, since the control fields are null before it.
			_alTextBox = new TextBox[]{_tb1, _tb2, _tb3, _tb4};

			_vmr = vmr;

			// The column count must not exceed four, the array length, and vmr.Items needs at
			// least that many entries.
			for(int i = 0; i < Columns.Count; i++){
				ColumnHeader ch = Columns[i];
				// A column "Name" at i=0 gives "Name(&1):", so Alt+1 moves focus to the text box
				// that follows it in tab order.
				_alLabel[i].Text = ch.Text + "(&" + (i + 1).ToString() + "):";
				_alLabel[i].Visible = true;
				_alTextBox[i].Visible = true;
				_alTextBox[i].Text = vmr.Items[i].ToString();
			}
		}

		#endregion
		#region イベントハンドラ

		/// <summary>
		/// フォームロード時に後処理
		/// </summary>
		/// <param name="e">イベント引数</param>
		protected override void OnLoad(EventArgs e) {
			// ベースの LOAD イベント
			base.OnLoad (e);
		}


		#endregion
		#region メソッド

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this._la1 = new System.Windows.Forms.Label();
			this._tb1 = new System.Windows.Forms.TextBox();
			this._tb2 = new System.Windows.Forms.TextBox();
			this._la2 = new System.Windows.Forms.Label();
			this._tb3 = new System.Windows.Forms.TextBox();
			this._la3 = new System.Windows.Forms.Label();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._tb4 = new System.Windows.Forms.TextBox();
			this._la4 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _la1
			// 
			this._la1.AutoSize = true;
			this._la1.Location = new System.Drawing.Point(8, 11);
			this._la1.Name = "_la1";
			this._la1.Size = new System.Drawing.Size(0, 18);
			this._la1.TabIndex = 0;
			this._la1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._la1.Visible = false;
			// 
			// _tb1
			// 
			this._tb1.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tb1.Location = new System.Drawing.Point(111, 8);
			this._tb1.Name = "_tb1";
			this._tb1.Size = new System.Drawing.Size(369, 25);
			this._tb1.TabIndex = 1;
			this._tb1.Visible = false;
			// 
			// _tb2
			// 
			this._tb2.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tb2.Location = new System.Drawing.Point(111, 40);
			this._tb2.Name = "_tb2";
			this._tb2.Size = new System.Drawing.Size(369, 25);
			this._tb2.TabIndex = 3;
			this._tb2.Visible = false;
			// 
			// _la2
			// 
			this._la2.AutoSize = true;
			this._la2.Location = new System.Drawing.Point(8, 43);
			this._la2.Name = "_la2";
			this._la2.Size = new System.Drawing.Size(0, 18);
			this._la2.TabIndex = 2;
			this._la2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._la2.Visible = false;
			// 
			// _tb3
			// 
			this._tb3.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tb3.Location = new System.Drawing.Point(111, 72);
			this._tb3.Name = "_tb3";
			this._tb3.Size = new System.Drawing.Size(369, 25);
			this._tb3.TabIndex = 5;
			this._tb3.Visible = false;
			// 
			// _la3
			// 
			this._la3.AutoSize = true;
			this._la3.Location = new System.Drawing.Point(8, 75);
			this._la3.Name = "_la3";
			this._la3.Size = new System.Drawing.Size(0, 18);
			this._la3.TabIndex = 4;
			this._la3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._la3.Visible = false;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(398, 135);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 9;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(317, 135);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 8;
			this._btnOK.Text = "OK";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _tb4
			// 
			this._tb4.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tb4.Location = new System.Drawing.Point(111, 104);
			this._tb4.Name = "_tb4";
			this._tb4.Size = new System.Drawing.Size(369, 25);
			this._tb4.TabIndex = 7;
			this._tb4.Visible = false;
			// 
			// _la4
			// 
			this._la4.AutoSize = true;
			this._la4.Location = new System.Drawing.Point(12, 107);
			this._la4.Name = "_la4";
			this._la4.Size = new System.Drawing.Size(0, 18);
			this._la4.TabIndex = 6;
			this._la4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._la4.Visible = false;
			// 
			// EditVariousMasterRecordForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(490, 168);
			this.Controls.Add(this._tb4);
			this.Controls.Add(this._la4);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._tb3);
			this.Controls.Add(this._la3);
			this.Controls.Add(this._tb2);
			this.Controls.Add(this._la2);
			this.Controls.Add(this._tb1);
			this.Controls.Add(this._la1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditVariousMasterRecordForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "マスターの編集";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void _btnOK_Click(object sender, System.EventArgs e) {
			// データを吸出し
			for(int i = 0; i < _alTextBox.Length; i++){
				TextBox tb = _alTextBox[i];
				// Only boxes made visible for a column are copied, so Items entries past the
				// column count stay unchanged.
				if(tb.Visible){
					_vmr.Items[i] = tb.Text;
				}
			}
		}

		#endregion
	}
}
