/*
 * Lets the user pick one companion disease from a list built out of a CompanionItem's destination
 * entries. In OnLoad, each entry string is parsed by GlobalMethod.ParseDiseaseCompanionItem into
 * disease codes. Every code becomes a DiseaseUnit labelled with its Karte name from the disease
 * master. OK stays disabled until a row is selected, and clicking it copies the selected
 * DiseaseUnit into the field that the DiseaseUnit property returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 併記病名を選択する
	/// </summary>
	public class FollowDiseaseSelectorForm : StandardForm
	{
		private System.Windows.Forms.ListBox _lbFolowDisease;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		Activity _ab;
		CompanionItem _ci;
		DiagnosisUnit _du;
		DateTime _dt;
		DiseaseUnit _diu;


		/// <summary>
		/// 選択された DiseaseUnit
		/// </summary>
		public DiseaseUnit	DiseaseUnit
		{
			get
			{
				// Null until OK has been clicked with a row selected.
				return _diu;
			}
		}


		/// <summary>
		/// 併記病名選択フォーム
		/// </summary>
		/// <param name="du">基になったDiagnosisUnit</param>
		/// <param name="dt">選択された期間</param>
		/// <param name="ci">併記病名の候補</param>
		public FollowDiseaseSelectorForm(DiagnosisUnit du, DateTime dt, CompanionItem ci)
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();

			_ab = MasterBase.GetActivityMaster(dt);

			_ci = ci;
			_du = du;
			_dt = dt;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region デザイナ サポート用コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this._lbFolowDisease = new System.Windows.Forms.ListBox();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _lbFolowDisease
			// 
			this._lbFolowDisease.ItemHeight = 18;
			this._lbFolowDisease.Location = new System.Drawing.Point(8, 8);
			this._lbFolowDisease.Name = "_lbFolowDisease";
			this._lbFolowDisease.Size = new System.Drawing.Size(200, 202);
			this._lbFolowDisease.TabIndex = 0;
			this._lbFolowDisease.SelectedIndexChanged += new System.EventHandler(this._lbFolowDisease_SelectedIndexChanged);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)))); this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(124, 222);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 2;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)))); this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Enabled = false;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(43, 222);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 1;
			this._btnOK.Text = "OK";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// FollowDiseaseSelectorForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(218, 256);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._lbFolowDisease);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FollowDiseaseSelectorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "併記病名の選択";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			SetList();
		}


		private void SetList()
		{
			_lbFolowDisease.BeginUpdate();
			_lbFolowDisease.Items.Clear();

			foreach(string str in _ci.DestinationList){
				// One entry can yield several codes, and each code becomes its own row, so the
				// list can hold more rows than DestinationList has entries.
				int[] arr = GlobalMethod.ParseDiseaseCompanionItem(str);
				foreach(int i in arr){
					DiseaseUnit diUnit = new DiseaseUnit(i, MasterBase.Master.Disease.GetName(i, MasterName.Karte));
					_lbFolowDisease.Items.Add(diUnit);
				}
			}

			_lbFolowDisease.EndUpdate();
		}

		private void _lbFolowDisease_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Re-evaluated on every selection change, so clearing the selection disables OK again.
			_btnOK.Enabled = !(_lbFolowDisease.SelectedItem == null);
		}

		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			if(_lbFolowDisease.SelectedItem != null){
				_diu = (DiseaseUnit)_lbFolowDisease.SelectedItem;
			}else{
				// With nothing selected, this overrides the OK button's DialogResult, so the
				// dialog closes as Cancel and callers never get OK with a null DiseaseUnit.
				DialogResult = DialogResult.Cancel;
			}
		}

	}
}
