namespace GarreRen.AllaRa
{
    partial class OrthodonticDiseaseView
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this._laDisease = new System.Windows.Forms.Label();
            this._gb = new System.Windows.Forms.GroupBox();
            this._gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // _laDisease
            // 
            this._laDisease.BackColor = System.Drawing.SystemColors.Window;
            this._laDisease.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._laDisease.Dock = System.Windows.Forms.DockStyle.Fill;
            this._laDisease.Location = new System.Drawing.Point(3, 15);
            this._laDisease.Name = "_laDisease";
            this._laDisease.Size = new System.Drawing.Size(330, 40);
            this._laDisease.TabIndex = 0;
            this._laDisease.Paint += new System.Windows.Forms.PaintEventHandler(_laDisease_Paint);
            // 
            // _gb
            // 
            this._gb.Controls.Add(this._laDisease);
            this._gb.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gb.Location = new System.Drawing.Point(0, 0);
            this._gb.Name = "_gb";
            this._gb.Size = new System.Drawing.Size(336, 58);
            this._gb.TabIndex = 0;
            this._gb.TabStop = false;
            this._gb.Text = "診断傷病名";
            // 
            // OrthodonticDiseaseView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._gb);
            this.Name = "OrthodonticDiseaseView";
            this.Size = new System.Drawing.Size(336, 58);
            this._gb.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label _laDisease;
        private System.Windows.Forms.GroupBox _gb;


    }
}
