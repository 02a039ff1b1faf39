/*
 * A fixed-size dialog with two tabs of drop-down lists: five lists for chart colors and two for
 * receipt preview colors. OnLoad copies the stored indexes from Global.Setting into the lists, and
 * the OK click copies each SelectedIndex back before calling Global.Save. Only item positions pass
 * between the lists and the settings, so changing the order or count of items in
 * InitializeComponent changes what the stored values mean.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GarreRen.AllaRa;

namespace GarreRen.AllaRa
{
	public class ColorShemeSettingForm : StandardForm
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label _la1;
		private System.Windows.Forms.ComboBox _com1;
		private System.Windows.Forms.ComboBox _com2;
		private System.Windows.Forms.Label _la2;
		private System.Windows.Forms.ComboBox _com3;
		private System.Windows.Forms.Label _la3;
		private System.Windows.Forms.ComboBox _com4;
		private System.Windows.Forms.Label _la4;
		private System.Windows.Forms.ComboBox _com5;
		private System.Windows.Forms.Label _la5;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.TabControl _tc;
		private System.Windows.Forms.TabPage _tpKarte;
		private System.Windows.Forms.TabPage _tpPreview;
		private System.Windows.Forms.Label _la10;
		/// <summary>
		/// _com10 has two items and _com11 has three, so their valid stored indexes are 0–1 and
		/// 0–2, unlike the five-item lists on the first tab.
		/// </summary>
		private System.Windows.Forms.ComboBox _com10;
		private System.Windows.Forms.Label _la11;
		private System.Windows.Forms.ComboBox _com11;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
		private void InitializeComponent() {
			this._la1 = new System.Windows.Forms.Label();
			this._com1 = new System.Windows.Forms.ComboBox();
			this._com2 = new System.Windows.Forms.ComboBox();
			this._la2 = new System.Windows.Forms.Label();
			this._com3 = new System.Windows.Forms.ComboBox();
			this._la3 = new System.Windows.Forms.Label();
			this._com4 = new System.Windows.Forms.ComboBox();
			this._la4 = new System.Windows.Forms.Label();
			this._com5 = new System.Windows.Forms.ComboBox();
			this._la5 = new System.Windows.Forms.Label();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._tc = new System.Windows.Forms.TabControl();
			this._tpKarte = new System.Windows.Forms.TabPage();
			this._tpPreview = new System.Windows.Forms.TabPage();
			this._la10 = new System.Windows.Forms.Label();
			this._com10 = new System.Windows.Forms.ComboBox();
			this._la11 = new System.Windows.Forms.Label();
			this._com11 = new System.Windows.Forms.ComboBox();
			this._tc.SuspendLayout();
			this._tpKarte.SuspendLayout();
			this._tpPreview.SuspendLayout();
			this.SuspendLayout();
			// 
			// _la1
			// 
			this._la1.AutoSize = true;
			this._la1.Location = new System.Drawing.Point(10, 15);
			this._la1.Name = "_la1";
			this._la1.Size = new System.Drawing.Size(85, 18);
			this._la1.TabIndex = 0;
			this._la1.Text = "社保・本人(&1)";
			// 
			// _com1
			// 
			this._com1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._com1.FormattingEnabled = true;
			this._com1.Items.AddRange(new object[] {
            "黒",
            "赤",
            "青",
            "緑",
            "黄"});
			this._com1.Location = new System.Drawing.Point(118, 12);
			this._com1.Name = "_com1";
			this._com1.Size = new System.Drawing.Size(78, 26);
			this._com1.TabIndex = 1;
			// 
			// _com2
			// 
			this._com2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._com2.FormattingEnabled = true;
			this._com2.Items.AddRange(new object[] {
            "黒",
            "赤",
            "青",
            "緑",
            "黄"});
			this._com2.Location = new System.Drawing.Point(118, 54);
			this._com2.Name = "_com2";
			this._com2.Size = new System.Drawing.Size(78, 26);
			this._com2.TabIndex = 3;
			// 
			// _la2
			// 
			this._la2.AutoSize = true;
			this._la2.Location = new System.Drawing.Point(10, 57);
			this._la2.Name = "_la2";
			this._la2.Size = new System.Drawing.Size(85, 18);
			this._la2.TabIndex = 2;
			this._la2.Text = "社保・家族(&2)";
			// 
			// _com3
			// 
			this._com3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._com3.FormattingEnabled = true;
			this._com3.Items.AddRange(new object[] {
            "黒",
            "赤",
            "青",
            "緑",
            "黄"});
			this._com3.Location = new System.Drawing.Point(118, 102);
			this._com3.Name = "_com3";
			this._com3.Size = new System.Drawing.Size(78, 26);
			this._com3.TabIndex = 5;
			// 
			// _la3
			// 
			this._la3.AutoSize = true;
			this._la3.Location = new System.Drawing.Point(10, 105);
			this._la3.Name = "_la3";
			this._la3.Size = new System.Drawing.Size(85, 18);
			this._la3.TabIndex = 4;
			this._la3.Text = "国保・本人(&3)";
			// 
			// _com4
			// 
			this._com4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._com4.FormattingEnabled = true;
			this._com4.Items.AddRange(new object[] {
            "黒",
            "赤",
            "青",
            "緑",
            "黄"});
			this._com4.Location = new System.Drawing.Point(118, 150);
			this._com4.Name = "_com4";
			this._com4.Size = new System.Drawing.Size(78, 26);
			this._com4.TabIndex = 7;
			// 
			// _la4
			// 
			this._la4.AutoSize = true;
			this._la4.Location = new System.Drawing.Point(10, 153);
			this._la4.Name = "_la4";
			this._la4.Size = new System.Drawing.Size(85, 18);
			this._la4.TabIndex = 6;
			this._la4.Text = "国保・家族(&4)";
			// 
			// _com5
			// 
			this._com5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._com5.FormattingEnabled = true;
			this._com5.Items.AddRange(new object[] {
            "黒",
            "赤",
            "青",
            "緑",
            "黄"});
			this._com5.Location = new System.Drawing.Point(118, 198);
			this._com5.Name = "_com5";
			this._com5.Size = new System.Drawing.Size(78, 26);
			this._com5.TabIndex = 9;
			// 
			// _la5
			// 
			this._la5.AutoSize = true;
			this._la5.Location = new System.Drawing.Point(10, 201);
			this._la5.Name = "_la5";
			this._la5.Size = new System.Drawing.Size(61, 18);
			this._la5.TabIndex = 8;
			this._la5.Text = "その他(&5)";
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(151, 279);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(78, 28);
			this._btnCancel.TabIndex = 2;
			this._btnCancel.Text = "キャンセル";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(67, 279);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(78, 28);
			this._btnOK.TabIndex = 1;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _tc
			// 
			this._tc.Controls.Add(this._tpKarte);
			this._tc.Controls.Add(this._tpPreview);
			this._tc.Dock = System.Windows.Forms.DockStyle.Top;
			this._tc.Location = new System.Drawing.Point(0, 0);
			this._tc.Name = "_tc";
			this._tc.SelectedIndex = 0;
			this._tc.Size = new System.Drawing.Size(238, 272);
			this._tc.TabIndex = 0;
			// 
			// _tpKarte
			// 
			this._tpKarte.BackColor = System.Drawing.SystemColors.Control;
			this._tpKarte.Controls.Add(this._com5);
			this._tpKarte.Controls.Add(this._la1);
			this._tpKarte.Controls.Add(this._com1);
			this._tpKarte.Controls.Add(this._la2);
			this._tpKarte.Controls.Add(this._la5);
			this._tpKarte.Controls.Add(this._com2);
			this._tpKarte.Controls.Add(this._com4);
			this._tpKarte.Controls.Add(this._la3);
			this._tpKarte.Controls.Add(this._la4);
			this._tpKarte.Controls.Add(this._com3);
			this._tpKarte.Location = new System.Drawing.Point(4, 27);
			this._tpKarte.Name = "_tpKarte";
			this._tpKarte.Padding = new System.Windows.Forms.Padding(3);
			this._tpKarte.Size = new System.Drawing.Size(230, 241);
			this._tpKarte.TabIndex = 0;
			this._tpKarte.Text = "カルテ配色";
			// 
			// _tpPreview
			// 
			this._tpPreview.BackColor = System.Drawing.SystemColors.Control;
			this._tpPreview.Controls.Add(this._la10);
			this._tpPreview.Controls.Add(this._com10);
			this._tpPreview.Controls.Add(this._la11);
			this._tpPreview.Controls.Add(this._com11);
			this._tpPreview.Location = new System.Drawing.Point(4, 27);
			this._tpPreview.Name = "_tpPreview";
			this._tpPreview.Padding = new System.Windows.Forms.Padding(3);
			this._tpPreview.Size = new System.Drawing.Size(230, 241);
			this._tpPreview.TabIndex = 1;
			this._tpPreview.Text = "レセプトプレビュー配色";
			// 
			// _la10
			// 
			this._la10.AutoSize = true;
			this._la10.Location = new System.Drawing.Point(10, 15);
			this._la10.Name = "_la10";
			this._la10.Size = new System.Drawing.Size(85, 18);
			this._la10.TabIndex = 0;
			this._la10.Text = "レセプト枠(&1)";
			// 
			// _com10
			// 
			this._com10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._com10.FormattingEnabled = true;
			this._com10.Items.AddRange(new object[] {
            "黒",
            "グレー"});
			this._com10.Location = new System.Drawing.Point(118, 12);
			this._com10.Name = "_com10";
			this._com10.Size = new System.Drawing.Size(78, 26);
			this._com10.TabIndex = 1;
			// 
			// _la11
			// 
			this._la11.AutoSize = true;
			this._la11.Location = new System.Drawing.Point(10, 57);
			this._la11.Name = "_la11";
			this._la11.Size = new System.Drawing.Size(73, 18);
			this._la11.TabIndex = 2;
			this._la11.Text = "請求内容(&2)";
			// 
			// _com11
			// 
			this._com11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._com11.FormattingEnabled = true;
			this._com11.Items.AddRange(new object[] {
            "黒",
            "赤",
            "青"});
			this._com11.Location = new System.Drawing.Point(118, 54);
			this._com11.Name = "_com11";
			this._com11.Size = new System.Drawing.Size(78, 26);
			this._com11.TabIndex = 3;
			// 
			// ColorShemeSettingForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(238, 314);
			this.Controls.Add(this._tc);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ColorShemeSettingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "色設定";
			this._tc.ResumeLayout(false);
			this._tpKarte.ResumeLayout(false);
			this._tpKarte.PerformLayout();
			this._tpPreview.ResumeLayout(false);
			this._tpPreview.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public ColorShemeSettingForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Assigning an index outside -1 to Items.Count - 1 throws ArgumentOutOfRangeException,
			// so each stored value must fit its own list; -1 shows no selection.
			_com1.SelectedIndex = Global.Setting.GlobalColorIndex1;
			_com2.SelectedIndex = Global.Setting.GlobalColorIndex2;
			_com3.SelectedIndex = Global.Setting.GlobalColorIndex3;
			_com4.SelectedIndex = Global.Setting.GlobalColorIndex4;
			_com5.SelectedIndex = Global.Setting.DefaultGlobalColorIndex;

			_com10.SelectedIndex = Global.Setting.RezeptFrameColor;
			_com11.SelectedIndex = Global.Setting.RezeptTextColor;
		}

		/// <summary>
		/// Cancel has no Click handler, so leaving with it writes nothing back; a list with no
		/// selection gives -1, which is stored unchanged.
		/// </summary>
		private void _btnOK_Click(object sender, EventArgs e)
		{
			Global.Setting.GlobalColorIndex1 = _com1.SelectedIndex;
			Global.Setting.GlobalColorIndex2 = _com2.SelectedIndex;
			Global.Setting.GlobalColorIndex3 = _com3.SelectedIndex;
			Global.Setting.GlobalColorIndex4 = _com4.SelectedIndex;
			Global.Setting.DefaultGlobalColorIndex = _com5.SelectedIndex;

			Global.Setting.RezeptFrameColor = _com10.SelectedIndex;
			Global.Setting.RezeptTextColor = _com11.SelectedIndex;

			Global.Save();
		}
	}

}
