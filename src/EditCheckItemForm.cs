/*
 * Edits a list of check items: each item is shown in the panel through the editor control that
 * matches its exact type, the add buttons append blank items, and OK prunes blanks before the
 * caller reads the result with GetList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// チェックテーブルを編集するフォーム
	/// </summary>
	public class EditCheckItemForm : StandardForm
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
        private Button _btnCancel;
        private Button _btnOK;
        private FlowLayoutPanel _flp;
        private Button _btnAddMultiple;
        private Button _btnAddDisease;

		public EditCheckItemForm( List<CheckItem> list )
		{
			InitializeComponent();

			foreach( CheckItem ci in list )
			{
				// Exact type comparison, so items of any other type, subclasses included, get no
				// editor and are left out of GetList.
				if( ci.GetType() == typeof( MultipleCheckItem ) )
				{
					_flp.Controls.Add( new MultipleCheckItemUI( ci ) );
				}
				else if( ci.GetType() == typeof( DiseaseCheckItem ) )
				{
					_flp.Controls.Add( new DiseaseCheckItemUI( ci ) );
				}
			}
		}

		private void _btnAddMultiple_Click( object sender, EventArgs e )
		{
			// Pruning first keeps repeated presses from piling up blank editors.
			RemoveEmptyUI();

			_flp.Controls.Add( new MultipleCheckItemUI( new MultipleCheckItem() ) );
		}

		private void RemoveEmptyUI()
		{
			// Collected first and removed afterwards, because removing from the panel while
			// enumerating its controls would break the loop.
			List<CheckItemUI>	alci = new List<CheckItemUI>();
			foreach( CheckItemUI ciui in _flp.Controls )
			{
				if( ciui.CheckItem.IsEmpty )
					alci.Add( ciui );
			}

			foreach( CheckItemUI ciui in alci )
			{
				_flp.Controls.Remove( ciui );
			}
		}

		public List<CheckItem> GetList()
		{
			List<CheckItem>	alci = new List<CheckItem>();
			foreach( CheckItemUI ciui in _flp.Controls )
			{
				alci.Add( ciui.CheckItem );
			}
			return alci;
		}

		/// <summary>
		/// Runs before the dialog closes with OK, so GetList then returns no empty items.
		/// </summary>
		private void _btnOK_Click( object sender, EventArgs e )
		{
			RemoveEmptyUI();
		}

		private void _btnAddDisease_Click( object sender, EventArgs e )
		{
			RemoveEmptyUI();

			_flp.Controls.Add( new DiseaseCheckItemUI( new DiseaseCheckItem() ) );
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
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
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._flp = new System.Windows.Forms.FlowLayoutPanel();
            this._btnAddMultiple = new System.Windows.Forms.Button();
            this._btnAddDisease = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(393, 502);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(78, 28);
            this._btnCancel.TabIndex = 4;
            this._btnCancel.Text = "キャンセル";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(309, 502);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(78, 28);
            this._btnOK.TabIndex = 3;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _flp
            // 
            this._flp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._flp.AutoScroll = true;
            this._flp.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._flp.Location = new System.Drawing.Point(0, 0);
            this._flp.Name = "_flp";
            this._flp.Size = new System.Drawing.Size(486, 456);
            this._flp.TabIndex = 0;
            this._flp.WrapContents = false;
            // 
            // _btnAddMultiple
            // 
            this._btnAddMultiple.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnAddMultiple.AutoSize = true;
            this._btnAddMultiple.Location = new System.Drawing.Point(12, 468);
            this._btnAddMultiple.Name = "_btnAddMultiple";
            this._btnAddMultiple.Size = new System.Drawing.Size(145, 28);
            this._btnAddMultiple.TabIndex = 1;
            this._btnAddMultiple.Text = "回数チェック追加(&M)";
            this._btnAddMultiple.UseVisualStyleBackColor = true;
            this._btnAddMultiple.Click += new System.EventHandler(this._btnAddMultiple_Click);
            // 
            // _btnAddDisease
            // 
            this._btnAddDisease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnAddDisease.AutoSize = true;
            this._btnAddDisease.Location = new System.Drawing.Point(12, 502);
            this._btnAddDisease.Name = "_btnAddDisease";
            this._btnAddDisease.Size = new System.Drawing.Size(145, 28);
            this._btnAddDisease.TabIndex = 2;
            this._btnAddDisease.Text = "傷病名チェック追加(&D)";
            this._btnAddDisease.UseVisualStyleBackColor = true;
            this._btnAddDisease.Click += new System.EventHandler(this._btnAddDisease_Click);
            // 
            // EditCheckItemForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(483, 542);
            this.Controls.Add(this._btnAddDisease);
            this.Controls.Add(this._btnAddMultiple);
            this.Controls.Add(this._flp);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditCheckItemForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "チェックテーブル編集";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
