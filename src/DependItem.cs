/*
 * Edits one combined-funding entry: a number, a single-or-combined choice, patient burden and
 * benefit rates, and an optional window payment limit made of an amount and a count or condition.
 * The constructor that takes an ExclusiveConditionItem loads its values into the controls, and
 * GetItem builds a new ExclusiveConditionItem from them. The limit check box enables the amount
 * box and the count list. Unchecking it empties both. The amount box accepts only digit and
 * backspace keys.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa{
	/// <summary>
	/// 併用
	/// </summary>
	public class DependItem : System.Windows.Forms.UserControl{
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Label _lNumber;
		private DigitInput _di;
		private GroupBox groupBox1;
		private ComboBox _comCombination;
		private Label label1;
		private ComboBox _comBenefit;
		private Label label3;
		private ComboBox _comBurden;
		private Label label2;
		private Label label4;
		private Label label5;
		private TextBox _tbMoney;
		private Label label6;
		private ComboBox _comTimes;
		private CheckBox _cbLimit;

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

		#region Windows フォーム デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this._lNumber = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._comTimes = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._tbMoney = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this._cbLimit = new System.Windows.Forms.CheckBox();
			this._comBenefit = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this._comBurden = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this._comCombination = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this._di = new GarreRen.AllaRa.DigitInput();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lNumber
			// 
			this._lNumber.AutoSize = true;
			this._lNumber.Location = new System.Drawing.Point(7, 13);
			this._lNumber.Name = "_lNumber";
			this._lNumber.Size = new System.Drawing.Size(89,12);
			this._lNumber.TabIndex = 0;
			this._lNumber.Text = "公費負担者番号";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._comTimes);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this._tbMoney);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this._cbLimit);
			this.groupBox1.Controls.Add(this._comBenefit);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this._comBurden);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this._comCombination);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(3,36);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(460,81);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "デフォルト";
			// 
			// _comTimes
			// 
			this._comTimes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comTimes.Enabled = false;
			this._comTimes.FormattingEnabled = true;
			this._comTimes.Items.AddRange(new object[] {
            "",
            "1回",
            "2回",
            "3回",
            "4回",
            "5回",
            "上限なし",
            "月合計",
            "初診時のみ徴収"});
			this._comTimes.Location = new System.Drawing.Point(364,51);
			this._comTimes.Name = "_comTimes";
			this._comTimes.Size = new System.Drawing.Size(81,20);
			this._comTimes.TabIndex = 11;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(277,53);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(73,12);
			this.label6.TabIndex = 10;
			this.label6.Text = "回数・条件等:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(242,54);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(17,12);
			this.label5.TabIndex = 9;
			this.label5.Text = "円";
			// 
			// _tbMoney
			// 
			this._tbMoney.Enabled = false;
			this._tbMoney.Location = new System.Drawing.Point(188,50);
			this._tbMoney.Name = "_tbMoney";
			this._tbMoney.Size = new System.Drawing.Size(48,19);
			this._tbMoney.TabIndex = 8;
			this._tbMoney.KeyPress += new System.Windows.Forms.KeyPressEventHandler(_tbMoney_KeyPress);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(115,54);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(67,12);
			this.label4.TabIndex = 7;
			this.label4.Text = "負担上限額:";
			// 
			// _cbLimit
			// 
			this._cbLimit.AutoSize = true;
			this._cbLimit.Location = new System.Drawing.Point(13,53);
			this._cbLimit.Name = "_cbLimit";
			this._cbLimit.Size = new System.Drawing.Size(96,16);
			this._cbLimit.TabIndex = 6;
			this._cbLimit.Text = "窓口負担上限";
			this._cbLimit.UseVisualStyleBackColor = true;
			this._cbLimit.CheckedChanged += new System.EventHandler(this._cbLimit_CheckedChanged);
			// 
			// _comBenefit
			// 
			this._comBenefit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comBenefit.FormattingEnabled = true;
			this._comBenefit.Items.AddRange(new object[] {
            "0",
            "70",
            "80",
            "90",
            "100"});
			this._comBenefit.Location = new System.Drawing.Point(364,13);
			this._comBenefit.Name = "_comBenefit";
			this._comBenefit.Size = new System.Drawing.Size(81,20);
			this._comBenefit.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(315,19);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(43,12);
			this.label3.TabIndex = 4;
			this.label3.Text = "給付率:";
			// 
			// _comBurden
			// 
			this._comBurden.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comBurden.FormattingEnabled = true;
			this._comBurden.Items.AddRange(new object[] {
            "0",
            "10",
            "20",
            "30",
            "100"});
			this._comBurden.Location = new System.Drawing.Point(235,13);
			this._comBurden.Name = "_comBurden";
			this._comBurden.Size = new System.Drawing.Size(70,20);
			this._comBurden.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(162,19);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(67,12);
			this.label2.TabIndex = 2;
			this.label2.Text = "患者負担率:";
			// 
			// _comCombination
			// 
			this._comCombination.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comCombination.FormattingEnabled = true;
			this._comCombination.Items.AddRange(new object[] {
            "単独",
            "併用"});
			this._comCombination.Location = new System.Drawing.Point(74,13);
			this._comCombination.Name = "_comCombination";
			this._comCombination.Size = new System.Drawing.Size(70,20);
			this._comCombination.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13,19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55,12);
			this.label1.TabIndex = 0;
			this.label1.Text = "併用区分:";
			// 
			// _di
			// 
			this._di.Alignment = System.Drawing.StringAlignment.Near;
			this._di.BackColor = System.Drawing.SystemColors.Window;
			this._di.Emphasis = false;
			this._di.ForeColor = System.Drawing.SystemColors.WindowText;
			this._di.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._di.Location = new System.Drawing.Point(109,7);
			this._di.Name = "_di";
			this._di.Number = "";
			this._di.ShowBorder = true;
			this._di.Size = new System.Drawing.Size(183,24);
			this._di.TabIndex = 1;
			// 
			// DependItem
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._di);
			this.Controls.Add(this._lNumber);
			this.Name = "DependItem";
			this.Size = new System.Drawing.Size(468,123);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public DependItem(){
			InitializeComponent();
		}

		/// <summary>
		/// 指定した情報を持つ併用項目を作成する
		/// </summary>
		public DependItem(ExclusiveConditionItem eci){
			InitializeComponent();

			this._di.Number=eci.PublicNumber;
			// The control is freshly initialized here, so any value not in a list leaves that list
			// unselected.
			this._comCombination.SelectedItem=eci.Combination;
			// Rates are matched as text, e.g. 30 becomes "30", which is a list item.
			this._comBurden.SelectedItem=eci.BurdenData.BurdenRate.ToString();
			this._comBenefit.SelectedItem=eci.BurdenData.BenefitRate.ToString();
			// Setting true raises CheckedChanged, which enables the amount box and count list
			// before they are filled.
			this._cbLimit.Checked=eci.BurdenData.EnableLimit;
			if(eci.BurdenData.LimitPayment>0){
				this._tbMoney.Text=eci.BurdenData.LimitPayment.ToString();
			}
			// A limit with no count but a positive amount shows as index 7, the monthly total
			// entry.
			if(eci.BurdenData.LimitTimes==0 && eci.BurdenData.LimitPayment>0){
				this._comTimes.SelectedIndex=7;
			}
			if(eci.BurdenData.LimitTimes>0){
				// 200 maps to index 8, any other value above 5 to index 6, and 1 to 5 to the same
				// index, e.g. 100 gives 6 and 3 gives 3.
				if(eci.BurdenData.LimitTimes==200){
					this._comTimes.SelectedIndex=8;			// 初診のみ
				}else if(eci.BurdenData.LimitTimes>5){
					this._comTimes.SelectedIndex=6;			// 上限なし
				}else{
					this._comTimes.SelectedIndex=eci.BurdenData.LimitTimes;
				}
			}
		}

		/// <summary>
		/// 併用情報を返す
		/// </summary>
		public ExclusiveConditionItem GetItem(){
			ExclusiveConditionItem eci=new ExclusiveConditionItem();
			eci.PublicNumber=this._di.Number;
			if(null!=this._comCombination.SelectedItem){
				eci.Combination=this._comCombination.SelectedItem.ToString();
			}
			string s="";
			if(null!=this._comBurden.SelectedItem){
				s=this._comBurden.SelectedItem.ToString();
				// Every burden and benefit list item is a digit string, so the parse receives
				// numeric text.
				eci.BurdenData.BurdenRate=int.Parse(s);
			}
			if(null!=this._comBenefit.SelectedItem){
				s=this._comBenefit.SelectedItem.ToString();
				eci.BurdenData.BenefitRate=int.Parse(s);
			}
			s=this._tbMoney.Text;
			if(""!=s){
				// If parsing fails, e.g. on an amount too large for int, the new item's
				// LimitPayment keeps its default.
				try{
					eci.BurdenData.LimitPayment=int.Parse(s);
				}catch{
				}
			}
			// This is the reverse of the constructor's mapping: 7 gives 0, 6 gives 100, 8 gives
			// 200, and 1 to 5 give themselves. A blank entry or no selection sets LimitPayment to
			// -1 even when an amount was typed.
			if(this._comTimes.SelectedIndex>0){
				if(this._comTimes.SelectedIndex==7){			// 月合計
					eci.BurdenData.LimitTimes=0;				// 0回
				}else if(this._comTimes.SelectedIndex==6){		// 上限なし
					eci.BurdenData.LimitTimes=100;
				}else if(this._comTimes.SelectedIndex==8){		// 初診のみ
					eci.BurdenData.LimitTimes=200;
				}else{
					eci.BurdenData.LimitTimes=this._comTimes.SelectedIndex;
				}
			}else{
				eci.BurdenData.LimitPayment=-1;
				eci.BurdenData.LimitTimes=0;
				
			}
			// The flag is read from the newly created item, not from the check box.
			if(!eci.BurdenData.EnableLimit){			// 併用負担上限が使われていない場合
				eci.BurdenData.LimitPayment=-1;
				eci.BurdenData.LimitTimes=0;
			}
			return eci;
		}

		private void _cbLimit_CheckedChanged(object sender, EventArgs e) {
			this._tbMoney.Enabled=this._cbLimit.Checked;
			this._comTimes.Enabled=this._cbLimit.Checked;
			// Clearing here stops hidden values from being read by GetItem.
			if(!this._cbLimit.Checked){
				this._tbMoney.Text="";
				this._comTimes.SelectedIndex=-1;
			}
		}

		private void _tbMoney_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			if(e.KeyChar<'0' || e.KeyChar>'9'){				// 数値以外の時
				if(e.KeyChar!=8){							// バックスペース以外の時
					e.Handled=true;
				}
			}
		}



	}
}
