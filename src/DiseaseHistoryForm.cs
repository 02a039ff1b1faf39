/*
 * Shows finished disease entries in an owner-drawn list. Each row draws its tooth sites on the
 * left half and its start and end dates in two quarter-width columns. The constructor keeps a full
 * copy of the caller's list. The denture check box and the jaw radio buttons rebuild the bound
 * list from that copy through SetList. The caller reads SelectedDiagnosisUnit after the OK button
 * closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// DiseaseHistoryForm の概要の説明です。
	/// </summary>
	public class DiseaseHistoryForm : StandardForm
	{
		#region 本クラスが使用するコントロール列挙
		/// <summary>
		/// 本クラスが使用するコントロール列挙
		/// </summary>
		private System.Windows.Forms.ListBox _lb;
		private RenderRegion _rr;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.GroupBox _gb;
		private System.Windows.Forms.RadioButton _rbLower;
		private System.Windows.Forms.RadioButton _rbUpper;
		private System.Windows.Forms.RadioButton _rbBoth;
		private System.Windows.Forms.CheckBox _cbDenture;
		#endregion

		#region メンバ
		/// <summary>
		/// 必ずクリーンアップする必要のあるリソースの一覧。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Holds the unfiltered items that SetList filters on each rebuild, because the bound list
		/// may be only a filtered subset.
		/// </summary>
		private ArrayList _al = new ArrayList();
		private System.DateTime _dtTarget;
		#endregion

		#region プロパティ
		/// <summary>
		/// 選択した診済データを返す
		/// </summary>
		public DiagnosisUnit SelectedDiagnosisUnit
		{
			get{return (_lb.SelectedIndex >= 0) ? (DiagnosisUnit)_lb.SelectedItem : null;}
		}
		#endregion
	
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="al">DiseaseHistoryItem リスト</param>
		/// <param name="dtTarget">終了済にしたい日付</param>
		public DiseaseHistoryForm(ArrayList al, DateTime dtTarget)
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			_dtTarget = dtTarget;

			_al.AddRange(al);

			_rr = new RenderRegion(Font);

			// In a fixed owner-draw mode every row takes ItemHeight, which here is three text
			// lines tall.
			_lb.ItemHeight = Font.Height * 3;
			// The caller's own list is bound first, which matches the default filters of both jaws
			// and no denture check.
			_lb.DataSource = al;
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
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._gb = new System.Windows.Forms.GroupBox();
			this._rbLower = new System.Windows.Forms.RadioButton();
			this._rbUpper = new System.Windows.Forms.RadioButton();
			this._rbBoth = new System.Windows.Forms.RadioButton();
			this._cbDenture = new System.Windows.Forms.CheckBox();
			this._gb.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lb
			// 
			this._lb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._lb.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._lb.Location = new System.Drawing.Point(8, 8);
			this._lb.Name = "_lb";
			this._lb.Size = new System.Drawing.Size(370, 277);
			this._lb.TabIndex = 0;
			this._lb.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this._lb_DrawItem);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(299, 345);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 27);
			this._btnCancel.TabIndex = 4;
			this._btnCancel.Text = "閉じる";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(218, 345);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 3;
			this._btnOK.Text = "再登録";
			// 
			// _gb
			// 
			this._gb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._gb.Controls.Add(this._rbLower);
			this._gb.Controls.Add(this._rbUpper);
			this._gb.Controls.Add(this._rbBoth);
			this._gb.Location = new System.Drawing.Point(154, 291);
			this._gb.Name = "_gb";
			this._gb.Size = new System.Drawing.Size(224, 48);
			this._gb.TabIndex = 2;
			this._gb.TabStop = false;
			this._gb.Text = "顎";
			// 
			// _rbLower
			// 
			this._rbLower.AutoSize = true;
			this._rbLower.Location = new System.Drawing.Point(156, 18);
			this._rbLower.Name = "_rbLower";
			this._rbLower.Size = new System.Drawing.Size(67, 22);
			this._rbLower.TabIndex = 2;
			this._rbLower.Text = "下顎(&L)";
			this._rbLower.UseVisualStyleBackColor = true;
			this._rbLower.CheckedChanged += new System.EventHandler(this._rb_CheckedChanged);
			// 
			// _rbUpper
			// 
			this._rbUpper.AutoSize = true;
			this._rbUpper.Location = new System.Drawing.Point(87, 18);
			this._rbUpper.Name = "_rbUpper";
			this._rbUpper.Size = new System.Drawing.Size(69, 22);
			this._rbUpper.TabIndex = 1;
			this._rbUpper.Text = "上顎(&U)";
			this._rbUpper.UseVisualStyleBackColor = true;
			this._rbUpper.CheckedChanged += new System.EventHandler(this._rb_CheckedChanged);
			// 
			// _rbBoth
			// 
			this._rbBoth.AutoSize = true;
			this._rbBoth.Checked = true;
			this._rbBoth.Location = new System.Drawing.Point(6, 18);
			this._rbBoth.Name = "_rbBoth";
			this._rbBoth.Size = new System.Drawing.Size(80, 22);
			this._rbBoth.TabIndex = 0;
			this._rbBoth.TabStop = true;
			this._rbBoth.Text = "上下顎(&B)";
			this._rbBoth.UseVisualStyleBackColor = true;
			this._rbBoth.CheckedChanged += new System.EventHandler(this._rb_CheckedChanged);
			// 
			// _cbDenture
			// 
			this._cbDenture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._cbDenture.AutoSize = true;
			this._cbDenture.Location = new System.Drawing.Point(12, 310);
			this._cbDenture.Name = "_cbDenture";
			this._cbDenture.Size = new System.Drawing.Size(118, 22);
			this._cbDenture.TabIndex = 1;
			this._cbDenture.Text = "義歯のみ表示(&D)";
			this._cbDenture.UseVisualStyleBackColor = true;
			this._cbDenture.CheckedChanged += new System.EventHandler(this._cbDenture_CheckedChanged);
			// 
			// DiseaseHistoryForm
			// 
			this.ClientSize = new System.Drawing.Size(386, 375);
			this.Controls.Add(this._cbDenture);
			this.Controls.Add(this._gb);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._lb);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DiseaseHistoryForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "終了部位";
			this._gb.ResumeLayout(false);
			this._gb.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void _lb_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// DrawItem can arrive with index -1 for an empty list, and DataSource is briefly null
			// while SetList rebuilds.
			if(_lb.DataSource != null && e.Index >= 0)
			{
				Brush brush = new SolidBrush(e.ForeColor);
				Pen pen = new Pen(brush);

				Rectangle r = e.Bounds;
				r.Width /= 2;

				StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
				sf.Alignment = StringAlignment.Near;
				sf.LineAlignment = StringAlignment.Center;

				e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

				e.DrawBackground();

				DiseaseHistoryItem di = (DiseaseHistoryItem)((ArrayList)_lb.DataSource)[e.Index];

				_rr.Draw(e.Graphics, di.Sites, brush, pen, r, false, KarteRenderType.Render);

				// With a 370-pixel row, the sites take 0–185, the start date 185–277 and the end
				// date 277–369.
				r = e.Bounds;
				r.X += r.Width / 2;
				r.Width /= 4;

				e.Graphics.DrawString(Util.DateStringFromObject(di.Start, "d"), Font, brush, r, sf);

				r.X += r.Width;
				e.Graphics.DrawString(Util.DateStringFromObject(di.End, "d"), Font, brush, r, sf);

				brush.Dispose();
				pen.Dispose();
				sf.Dispose();

				e.DrawFocusRectangle();
			}
		}

		private void SetList()
		{
			// Clearing the binding first makes DrawItem skip any repaint while the filtered list
			// is built.
			_lb.DataSource = null;

			ArrayList al = new ArrayList();

			foreach(DiseaseHistoryItem di in _al)
			{
				bool 
					bDenture = false,
					bUpper = false,
					bLower = false;

				foreach(SiteUnit su in di.Sites)
				{
					if(su.Teeth.HasUpper())
						bUpper = true;

					if(su.Teeth.HasLower())
						bLower = true;

					foreach(DiseaseUnit du in su.DiseaseUnitList)
					{
						// A code the master does not know yields null and counts as not a denture.
						DiseaseItem item = MasterBase.Master.GetDiseaseItem(du.CodeNumber);

						if(item != null && item.IsDenture)
							bDenture = true;
					}
				}

				// An item stays only if it has a denture disease when the box is checked and a
				// tooth in the chosen jaw. The both-jaws option adds no jaw test, so a lower-only
				// item shows under both-jaws and lower but not under upper.
				if((_cbDenture.Checked && !bDenture) || (_rbUpper.Checked && !bUpper) || (_rbLower.Checked && !bLower))
					continue;

				al.Add(di);
			}

			_lb.DataSource = al;
		}

		/// <summary>
		/// A radio switch raises CheckedChanged for the button turning off and for the one turning
		/// on, so the list is rebuilt twice.
		/// </summary>
		private void _rb_CheckedChanged(object sender, System.EventArgs e)
		{
			SetList();
		}

		private void _cbDenture_CheckedChanged(object sender, System.EventArgs e)
		{
			SetList();
		}
	}
}
