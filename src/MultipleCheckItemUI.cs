/*
 * Edits the count limit of a MultipleCheckItem with two lists, one for the kind of period and one
 * for a count from 1 to 10. Both change handlers write the selection straight back into the
 * CheckItem held by the base class, so the item is always up to date without a save step. The
 * count list is enabled only for the Period and Month types. Any other type clears the count, and
 * that resets Value to 0.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace GarreRen.AllaRa{
	
	/// <summary>
	/// 複数回に対して制限をかける場合の UI
	/// </summary>
	public class MultipleCheckItemUI : CheckItemUI{
		private System.ComponentModel.IContainer components;
		private Label _l1;
		private ComboBox _comType;
		private ComboBox _comMultiple;
		private Label _l2;

		public MultipleCheckItemUI(CheckItem ci) : base(ci,false){
			InitializeComponent();

			MultipleCheckItem mci=ci as MultipleCheckItem;
			// This must be set before the lists are filled, because their change handlers read
			// CheckItem.
			this.CheckItem=mci;

			// The enum's numeric value is used as the list index. If the type is neither Period
			// nor Month, the handler this fires clears the count list, which sets Value to 0
			// before the next line reads it.
			this._comType.SelectedIndex=(int)mci.MultipleCheckType;		// 回数制限種別
			this._comMultiple.SelectedIndex=mci.Value;			// 回数制限の段階
		}

		public MultipleCheckItemUI(){
			InitializeComponent();
		}

		private void _comType_SelectedIndexChanged(object sender, System.EventArgs e) {
			MultipleCheckItem mci=this.CheckItem as MultipleCheckItem;
			if(this._comType.SelectedIndex>=0){
				mci.MultipleCheckType=(MultipleCheckType)this._comType.SelectedIndex;
			}else{
				mci.MultipleCheckType=MultipleCheckType.None;
			}
			bool bEnabled=(mci.MultipleCheckType==MultipleCheckType.Period || mci.MultipleCheckType==MultipleCheckType.Month);
			if(!bEnabled){
				this._comMultiple.SelectedIndex=-1;
			}
			this._comMultiple.Enabled=bEnabled;
		}

		private void _comMultiple_SelectedIndexChanged(object sender, System.EventArgs e) {
			MultipleCheckItem mci=this.CheckItem as MultipleCheckItem;
			// The index equals the count, e.g. "3" at index 3 gives Value 3. No selection gives 0.
			if(this._comMultiple.SelectedIndex>=0){
				if(this._comMultiple.SelectedIndex==7){
					mci.Value=7;
				}else{
					mci.Value=this._comMultiple.SelectedIndex;
				}
			}else{
				mci.Value=0;
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this._l1 = new System.Windows.Forms.Label();
			this._comType = new System.Windows.Forms.ComboBox();
			this._comMultiple = new System.Windows.Forms.ComboBox();
			this._l2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _l1
			// 
			this._l1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._l1.AutoSize = true;
			this._l1.ForeColor = System.Drawing.SystemColors.InfoText;
			this._l1.Location = new System.Drawing.Point(4,113);
			this._l1.Name = "_l1";
			this._l1.Size = new System.Drawing.Size(97,12);
			this._l1.TabIndex = 4;
			this._l1.Text = "の合計算定回数が";
			// 
			// _comType
			// 
			this._comType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._comType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comType.FormattingEnabled = true;
			this._comType.Items.AddRange(new object[] {
            "",
            "月に",
            "同一初診に",
            "実日数"});
			this._comType.Location = new System.Drawing.Point(107,110);
			this._comType.Name = "_comType";
			this._comType.Size = new System.Drawing.Size(86,20);
			this._comType.TabIndex = 5;
			this._comType.SelectedIndexChanged += new System.EventHandler(this._comType_SelectedIndexChanged);
			// 
			// _comMultiple
			// 
			this._comMultiple.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._comMultiple.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comMultiple.FormattingEnabled = true;
			this._comMultiple.Items.AddRange(new object[] {
            "",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
			this._comMultiple.Location = new System.Drawing.Point(199,110);
			this._comMultiple.Name = "_comMultiple";
			this._comMultiple.Size = new System.Drawing.Size(76,20);
			this._comMultiple.TabIndex = 6;
			this._comMultiple.SelectedIndexChanged += new System.EventHandler(this._comMultiple_SelectedIndexChanged);
			// 
			// _l2
			// 
			this._l2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._l2.AutoSize = true;
			this._l2.ForeColor = System.Drawing.SystemColors.InfoText;
			this._l2.Location = new System.Drawing.Point(291,113);
			this._l2.Name = "_l2";
			this._l2.Size = new System.Drawing.Size(79,12);
			this._l2.TabIndex = 7;
			this._l2.Text = "を超えるとエラー";
			// 
			// MultipleCheckItemUI
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.Controls.Add(this._l2);
			this.Controls.Add(this._comMultiple);
			this.Controls.Add(this._comType);
			this.Controls.Add(this._l1);
			this.Name = "MultipleCheckItemUI";
			this.Size = new System.Drawing.Size(428,140);
			this.Controls.SetChildIndex(this._l1,0);
			this.Controls.SetChildIndex(this._comType,0);
			this.Controls.SetChildIndex(this._comMultiple,0);
			this.Controls.SetChildIndex(this._l2,0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
