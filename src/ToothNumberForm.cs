/*
 * A fixed dialog wrapping a RegionSelector for choosing teeth, with OK/Cancel buttons and an
 * optional "～" display checkbox. The constructor configures the selector. The properties and
 * methods pass values straight through to the selector or the checkbox, and Teeth and Series read
 * the resulting state back.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace GarreRen.AllaRa
{
	public class ToothNumberForm : StandardForm
	{
		private RegionSelector _rs;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.CheckBox _cbSeries;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// InitializeComponent leaves Teeth null, so empty collections are assigned here before any
		/// selection is made.
		/// </summary>
		public ToothNumberForm(bool bVisiblePrimaryTooth, bool bCheckPrimaryTooth)
		{
			InitializeComponent();
			_rs.VisibleControls(false, true, bVisiblePrimaryTooth);
			_rs.Teeth = new ToothCollection();
			_rs.SetMT(new ToothCollection());
			_rs.PrimaryTooth = bCheckPrimaryTooth;
		}

		#region プロパティ
		public bool Allow8
		{
			set {_rs.Allow8 = value; }
		}

		public ToothCollection Teeth
		{
			get {return _rs.Teeth; }
			set {_rs.Teeth = value; }
		}

		/// <summary>
		/// ～表示のチェックボックスを表示するかを設定する事が出来ます。
		/// </summary>
		/// <returns>表示しない:false 表示する:true</returns>
		public bool ShowSerie
		{
			set{ _cbSeries.Visible = value; }
		}

		/// <summary>
		/// ～表示のチェックボックスにチェックが付いているか取得・設定する事が出来ます。
		/// </summary>
		/// <returns>チェックが付いている:true チェックが付いていない:false</returns>
		public bool Series
		{
			get{ return _cbSeries.Checked; }
			set{ _cbSeries.Checked = value; }
		}

		/// <summary>
		/// 色付け(Bridge)が使用可能にするか設定する事が出来ます。
		/// </summary>
		public bool AllowBridge
		{
			// Only true has an effect and sets Bridge mode. False leaves the current mode, which
			// the designer also sets to Bridge.
			set
			{
				if (value)
				{
					this._rs.ToothSelectionMode = value ? ToothSelectionMode.Bridge : ToothSelectionMode.None;
				}
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this._rs = new GarreRen.AllaRa.RegionSelector();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._cbSeries = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _rs
			// 
			this._rs.AllowHemisection = true;
			this._rs.BackColor = System.Drawing.SystemColors.Control;
			this._rs.Dock = System.Windows.Forms.DockStyle.Top;
			this._rs.Location = new System.Drawing.Point(0, 0);
			this._rs.Mode = GarreRen.AllaRa.ToothView.InputMode.Normal;
			this._rs.Name = "_rs";
			this._rs.Orthodontic = false;
			this._rs.Size = new System.Drawing.Size(473, 120);
			this._rs.TabIndex = 0;
			this._rs.Teeth = null;
			this._rs.ToothSelectionMode = GarreRen.AllaRa.ToothSelectionMode.Bridge;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ( (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right) );
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(388, 128);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 1;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ( (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right) );
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(307, 128);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "OK";
			// 
			// _cbSeries
			// 
			this._cbSeries.Anchor = ( (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left) );
			this._cbSeries.AutoSize = true;
			this._cbSeries.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbSeries.Location = new System.Drawing.Point(12, 132);
			this._cbSeries.Name = "_cbSeries";
			this._cbSeries.Size = new System.Drawing.Size(99, 23);
			this._cbSeries.TabIndex = 3;
			this._cbSeries.Text = "～で表示(&S)";
			// 
			// ToothNumberForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(473, 161);
			this.Controls.Add(this._cbSeries);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._rs);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ToothNumberForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "部位登録";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Passes exception.Invert() as the special teeth and turns exceptions on. A null
		/// collection throws.
		/// </summary>
		public void SetExceptionTeeth(ToothCollection exception)
		{
			this._rs.SetSpecialTeeth(exception.Invert(), null, null);
			this._rs.AllowException = true;
		}

		/// <summary>
		/// All arguments are forwarded to the selector unchanged.
		/// </summary>
		public void SetData(GarreRen.AllaRa.ToothView.InputMode im, 
			ToothCollection tsTarget, ToothCollection tsException, ToothCollection tsDone, ToothCollection tsMT)
		{
			_rs.SetData(im, tsTarget, tsException, tsDone, tsMT);
		}
	}
}
