using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections;

namespace GarreRen.AllaRa{
	
	/// <summary>
	/// 病名に対して制限をかける場合の UI
	/// </summary>
	public class DiseaseCheckItemUI : CheckItemUI{
		private System.ComponentModel.IContainer components;
		private Label _l1;
		private ComboBox _comDisease;
		private Button _btnAddDisease;
		private Button _btnDeleteDisease;

		public DiseaseCheckItemUI(CheckItem ci) : base(ci,false){
			InitializeComponent();

			// ci must be a DiseaseCheckItem; any other type leaves dci null and the next line
			// throws.
			DiseaseCheckItem dci=ci as DiseaseCheckItem;
			this.CheckItem=dci;
			foreach(CompanionItem cpi in dci.DiseaseCompanionList){
				this._comDisease.Items.Add(cpi);
			}
			if(this._comDisease.Items.Count>0){
				this._comDisease.SelectedIndex=0;
			}
		}

		public DiseaseCheckItemUI(){
			InitializeComponent();
		}

		/// <summary>
		/// Offers the diseases of the master that are not listed yet, as CureDescriptionForm does
		/// for its follow diseases. Each checked disease becomes one entry whose Source is its code,
		/// the form that DiseaseCheckItem.ContainDisease parses and the chart check names.
		/// </summary>
		private void _btnAddDisease_Click(object sender, System.EventArgs e) {
			DiseaseCheckItem dci=(DiseaseCheckItem)this.CheckItem;
			ArrayList list=new ArrayList();
			foreach(DiseaseItem di in MasterBase.Master.Disease.GetList()){
				string strCode=di.CodeNumber.ToString();
				bool bListed=false;
				foreach(CompanionItem cpi in dci.DiseaseCompanionList){
					if(cpi.Source==strCode){
						bListed=true;
						break;
					}
				}
				if(!bListed){
					MasterInfo mi=new MasterInfo();
					mi.CodeNumber=di.CodeNumber;
					mi.Text=di.BaseName;
					list.Add(mi);
				}
			}

			AddDiseaseForm adf=new AddDiseaseForm(list.ToArray());
			if(DialogResult.OK==adf.ShowDialog()){
				foreach(MasterInfo mi in adf.CheckedItems){
					CompanionItem cpi=new CompanionItem();
					cpi.Source=mi.CodeNumber.ToString();
					// Appended to both in step, so deletion by index stays correct.
					dci.DiseaseCompanionList.Add(cpi);
					this._comDisease.Items.Add(cpi);
					this._comDisease.SelectedIndex=this._comDisease.Items.Count-1;
				}
			}
			adf.Dispose();
		}

		/// <summary>
		/// Entries are shown as code and name; the Source alone is only the code.
		/// </summary>
		private void _comDisease_Format(object sender, ListControlConvertEventArgs e) {
			CompanionItem cpi=e.ListItem as CompanionItem;
			if(cpi!=null){
				e.Value=Util.MakeDiseaseDisplayString(cpi.Source);
			}
		}

		/// <summary>
		/// Removes the selected entry from both the combo and DiseaseCompanionList, which hold the
		/// same entries in the same order.
		/// </summary>
		private void _btnDeleteDisease_Click(object sender, System.EventArgs e) {
			int n=this._comDisease.SelectedIndex;
			if(0<=n){
				this._comDisease.Items.RemoveAt(n);
				((DiseaseCheckItem)this.CheckItem).DiseaseCompanionList.RemoveAt(n);
				this._comDisease.SelectedIndex=Math.Min(n,this._comDisease.Items.Count-1);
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
			this._comDisease = new System.Windows.Forms.ComboBox();
			this._btnAddDisease = new System.Windows.Forms.Button();
			this._btnDeleteDisease = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _l1
			// 
			this._l1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._l1.AutoSize = true;
			this._l1.ForeColor = System.Drawing.SystemColors.InfoText;
			this._l1.Location = new System.Drawing.Point(4,113);
			this._l1.Name = "_l1";
			this._l1.Size = new System.Drawing.Size(29,12);
			this._l1.TabIndex = 4;
			this._l1.Text = "病名";
			// 
			// _comDisease
			// 
			this._comDisease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._comDisease.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comDisease.FormattingEnabled = true;
			this._comDisease.Location = new System.Drawing.Point(39,110);
			this._comDisease.Name = "_comDisease";
			this._comDisease.Size = new System.Drawing.Size(205,20);
			this._comDisease.TabIndex = 5;
			this._comDisease.Format += new System.Windows.Forms.ListControlConvertEventHandler(this._comDisease_Format);
			// 
			// _btnAddDisease
			// 
			this._btnAddDisease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnAddDisease.Location = new System.Drawing.Point(259,108);
			this._btnAddDisease.Name = "_btnAddDisease";
			this._btnAddDisease.Size = new System.Drawing.Size(75,23);
			this._btnAddDisease.TabIndex = 6;
			this._btnAddDisease.Text = "病名追加...";
			this._btnAddDisease.UseVisualStyleBackColor = true;
			this._btnAddDisease.Click += new System.EventHandler(this._btnAddDisease_Click);
			// 
			// _btnDeleteDisease
			// 
			this._btnDeleteDisease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnDeleteDisease.Location = new System.Drawing.Point(340,108);
			this._btnDeleteDisease.Name = "_btnDeleteDisease";
			this._btnDeleteDisease.Size = new System.Drawing.Size(75,23);
			this._btnDeleteDisease.TabIndex = 7;
			this._btnDeleteDisease.Text = "病名削除";
			this._btnDeleteDisease.UseVisualStyleBackColor = true;
			this._btnDeleteDisease.Click += new System.EventHandler(this._btnDeleteDisease_Click);
			// 
			// DiseaseCheckItemUI
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.Controls.Add(this._btnDeleteDisease);
			this.Controls.Add(this._btnAddDisease);
			this.Controls.Add(this._comDisease);
			this.Controls.Add(this._l1);
			this.Name = "DiseaseCheckItemUI";
			this.Size = new System.Drawing.Size(428,140);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
