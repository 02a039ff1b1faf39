namespace GarreRen.AllaRa
{
    partial class DateRangeInput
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

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this._la = new System.Windows.Forms.Label();
            this._eiTo = new GarreRen.AllaRa.EraInput();
            this._eiFrom = new GarreRen.AllaRa.EraInput();
            this.SuspendLayout();
            // 
            // _la
            // 
            this._la.AutoSize = true;
            this._la.Location = new System.Drawing.Point(227, 6);
            this._la.Name = "_la";
            this._la.Size = new System.Drawing.Size(20, 18);
            this._la.TabIndex = 1;
            this._la.Text = "～";
            // 
            // _eiTo
            // 
            this._eiTo.AllowChangeEra = true;
            this._eiTo.Date = new System.DateTime(((long)(0)));
            this._eiTo.DefaultEra = GarreRen.AllaRa.EraInput.Era.Heisei;
            this._eiTo.IsYearMonthDay = true;
            this._eiTo.Location = new System.Drawing.Point(253, 3);
            this._eiTo.Name = "_eiTo";
            this._eiTo.ShowBorder = true;
            this._eiTo.Size = new System.Drawing.Size(218, 26);
            this._eiTo.TabIndex = 2;
            // 
            // _eiFrom
            // 
            this._eiFrom.AllowChangeEra = true;
            this._eiFrom.Date = new System.DateTime(((long)(0)));
            this._eiFrom.DefaultEra = GarreRen.AllaRa.EraInput.Era.Heisei;
            this._eiFrom.IsYearMonthDay = true;
            this._eiFrom.Location = new System.Drawing.Point(3, 3);
            this._eiFrom.Name = "_eiFrom";
            this._eiFrom.ShowBorder = true;
            this._eiFrom.Size = new System.Drawing.Size(218, 26);
            this._eiFrom.TabIndex = 0;
            // 
            // DateRangeInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._eiTo);
            this.Controls.Add(this._la);
            this.Controls.Add(this._eiFrom);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "DateRangeInput";
            this.Size = new System.Drawing.Size(480, 32);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private EraInput _eiFrom;
        private System.Windows.Forms.Label _la;
        private EraInput _eiTo;


    }
}
