/*
 * Lets the user pick one string from a list. The caller reads SelectedIndex, which matches the
 * position in the given list because items are added in order.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// ダイアログフォーム
	/// </summary>
	public class DiseasePickerForm : StandardForm
	{
		#region 本クラスが使用するコントロール列挙
		/// <summary>
		/// 本クラスが使用するコントロール列挙
		/// </summary>
		private System.Windows.Forms.ListBox _lb;
		private System.Windows.Forms.Button _btnOK;
		#endregion

		#region メンバ
		/// <summary>
		/// 必ずクリーンアップする必要のあるリソースの一覧。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		/// <summary>
		/// 選択したインデックスを返す
		/// </summary>
		public int SelectedIndex
		{
			// Returns -1 when no row is selected.
			get{return _lb.SelectedIndex;}
		}
	
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="al">リスト</param>
		public DiseasePickerForm(ArrayList al)
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			// Each element is cast to string, so a non-string element throws InvalidCastException.
			foreach(string s in al)
				_lb.Items.Add(s);

			// Selecting index 0 throws ArgumentOutOfRangeException on an empty list, so the caller
			// must pass at least one item.
			_lb.SelectedIndex = 0;
		}

		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コードエディタで変更しないで下さい。
		/// </summary>
		private void InitializeComponent()
		{
			this._lb = new System.Windows.Forms.ListBox();
			this._btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _lb
			// 
			this._lb.ItemHeight = 18;
			this._lb.Location = new System.Drawing.Point(8, 8);
			this._lb.Name = "_lb";
			this._lb.Size = new System.Drawing.Size(272, 220);
			this._lb.TabIndex = 0;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(205, 234);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 1;
			this._btnOK.Text = "確定";
			// 
			// DiseasePickerForm
			// 
			this.AcceptButton = this._btnOK;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._lb);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DiseasePickerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "併記病名選択";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
