/*
 * Shows a set of teeth drawn inside a bordered label, with a RegionSelector pane below it that a
 * button shows or hides by changing the control's height. On Load, Init creates the RenderRegion,
 * records the full and collapsed heights, and collapses the control. SetTeeth hands the collection
 * both to the selector and to the label's paint handler. Changes reported by the selector repaint
 * the label. Clear empties the selector, blanks the label and collapses the pane.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa{
	/// <summary>
	/// 矯正の部位選択欄をまとめた制御
	/// </summary>
	public class OrthodonticToothSelector : UserControl{
		private System.ComponentModel.IContainer components;
		private ToothCollection _ts;
		private Label _laDisease;
		private GroupBox _gb;
		private RenderRegion _rr;
		private Button _btn;
		private RegionSelector _rs;
		private bool _bSeries;

		public string Title{
			get{
				return this._gb.Text;
			}

			set{
				this._gb.Text=value;
			}
		}

		/// <summary>
		/// シリーズにするかどうか
		/// </summary>
		public bool Series{
			get{
				return this._bSeries;
			}

			set{
				this._bSeries=value;
			}
		}

		/// <summary>
		/// Both heights stay 0 until Init runs, and ButtonState does nothing while either is 0.
		/// </summary>
		internal int _iLargeHeight;					// 大きいとき
		internal int _iSmallHeight;					// 小さいとき
		private ToolTip _tt;

		public OrthodonticToothSelector(){
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
			_rs.DataChangedEvent+=new DataChangedEventHandler(this.DataChanged);
			// These override the designer's values of None and false.
			this._rs.ToothSelectionMode=ToothSelectionMode.Alive;
			this._rs.Orthodontic=true;
		}

		public void SetTeeth(ToothCollection ts){
			// Calling Init first means the renderer exists even when SetTeeth runs before Load.
			this.Init();
			this._ts=ts;
			this._rs.Teeth=ts;
		}

		/// <summary>
		/// クリアする
		/// </summary>
		public void Clear(){
			this._rs.Clear();
			this._ts=null;
			this._laDisease.Invalidate();
			this.ButtonState(false);
		}

		private void OrthodonticDiseaseSelector_Load(object sender, System.EventArgs e) {
			this._rs.VisibleControls(false,true,true);
			this.Init();
		}
		
		private void Init(){
			// 初回
			if(this._rr==null && !this.DesignMode){
				this._rr=new RenderRegion(this.Font);
				// The renderer copies Series only here, while the painted SiteUnit reads the
				// current value each time.
				this._rr.Series=this._bSeries;
				this._iLargeHeight=this.Height;
				// With the designer layout, the label's top is 15 and its height 50, so the
				// collapsed height is 70 against a full height of 188.
				this._iSmallHeight=this._laDisease.Top+this._laDisease.Height+5;
				this.Height=this._iSmallHeight;			// 小さいほうがデフォルト
			}
		}


		private void _laDisease_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			Brush br=new SolidBrush(this._laDisease.BackColor);
			Rectangle rec=this._laDisease.ClientRectangle;
			// 歯があるかどうか
			if(this._ts!=null){
				SiteUnitCollection s=new SiteUnitCollection();
				SiteUnit su=new SiteUnit();
				su.Teeth.Add(this._ts);
				su.Series=this._bSeries;
				s.Add(su);

				// The whole collection is drawn as one SiteUnit across the label's client area.
				this._rr.Draw(e.Graphics,s,Brushes.Black,Pens.Black,rec,false,KarteRenderType.Render);
			}else{
				e.Graphics.FillRectangle(br,rec);			// ラベルを再描画
			}
		}

		private void _btn_Click(object sender, System.EventArgs e) {
			// The pane expands when the control is at its collapsed height and collapses in every
			// other case.
			ButtonState(this.Height==this._iSmallHeight);
		}

		private void ButtonState(bool bExpand){
			if(this._iLargeHeight>0 && this._iSmallHeight>0){
				if(bExpand){
					this.Height=this._iLargeHeight;
					this._btn.Text="▲";
					this._tt.SetToolTip(this._btn,"部位登録ペインを隠します");
				}else{
					this.Height=this._iSmallHeight;
					this._btn.Text="▼";
					this._tt.SetToolTip(this._btn,"部位登録ペインを表示します");
				}
			}
		}

		private void DataChanged(object sender,EventArgs e){
			this._laDisease.Invalidate();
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

		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._laDisease = new System.Windows.Forms.Label();
			this._gb = new System.Windows.Forms.GroupBox();
			this._rs = new GarreRen.AllaRa.RegionSelector();
			this._btn = new System.Windows.Forms.Button();
			this._tt = new System.Windows.Forms.ToolTip(this.components);
			this._gb.SuspendLayout();
			this.SuspendLayout();
			// 
			// _laDisease
			// 
			this._laDisease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._laDisease.BackColor = System.Drawing.SystemColors.Window;
			this._laDisease.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._laDisease.Location = new System.Drawing.Point(4, 15);
			this._laDisease.Name = "_laDisease";
			this._laDisease.Size = new System.Drawing.Size(354, 50);
			this._laDisease.TabIndex = 0;
			this._laDisease.Paint += new System.Windows.Forms.PaintEventHandler(_laDisease_Paint);
			// 
			// _gb
			// 
			this._gb.Controls.Add(this._rs);
			this._gb.Controls.Add(this._btn);
			this._gb.Controls.Add(this._laDisease);
			this._gb.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gb.Location = new System.Drawing.Point(0,0);
			this._gb.Name = "_gb";
			this._gb.Size = new System.Drawing.Size(393,188);
			this._gb.TabIndex = 0;
			this._gb.TabStop = false;
			this._gb.Text = "部位";
			// 
			// _rs
			// 
			this._rs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._rs.BackColor = System.Drawing.SystemColors.Control;
			this._rs.Location = new System.Drawing.Point(4,74);
			this._rs.Name = "_rs";
			this._rs.Orthodontic = false;
			this._rs.Size = new System.Drawing.Size(354,108);
			this._rs.TabIndex = 9;
			this._rs.Teeth = null;
			this._rs.ToothSelectionMode = GarreRen.AllaRa.ToothSelectionMode.None;
			// 
			// _btn
			// 
			this._btn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this._btn.Location = new System.Drawing.Point(363,15);
			this._btn.Name = "_btn";
			this._btn.Size = new System.Drawing.Size(22,22);
			this._btn.TabIndex = 8;
			this._btn.Text = "▼";
			this._tt.SetToolTip(this._btn,"部位登録ペインを表示します");
			this._btn.UseVisualStyleBackColor = true;
			this._btn.Click += new System.EventHandler(_btn_Click);
			// 
			// OrthodonticToothSelector
			// 
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this._gb);
			this.Name = "OrthodonticToothSelector";
			this.Size = new System.Drawing.Size(393,188);
			this.Load += new System.EventHandler(this.OrthodonticDiseaseSelector_Load);
			this._gb.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
