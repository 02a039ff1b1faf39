/*
 * Loads the stored laughing-gas settings and the clinic's AllowGas flag into a dialog, then writes
 * them back and saves both stores when the dialog closes. OnLoad fills the controls from
 * MasterBase.Master.LaughingGas and Global.Setting.Clinic. It also builds the maker list from
 * fixed medicine codes looked up for the date given to the constructor. Picking a maker copies
 * that product's price into the price box, and the allow checkbox enables or disables every other
 * input. LaughingGasBombe is a serializable pair of prices with a display text.
 */
namespace GarreRen.AllaRa {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class LaughingGasForm : StandardForm {
        System.Windows.Forms.Button _btnOK;
        System.Windows.Forms.Label _laBombe;
        System.Windows.Forms.ComboBox _cbBombe;
        System.Windows.Forms.Label _laOxygenPrice;
        System.Windows.Forms.TextBox _tbOxygenPrice;
        System.Windows.Forms.Label _laDensity;
        System.Windows.Forms.ComboBox _cbDensity;
        System.Windows.Forms.Label _laLiterPerMinute;
        System.Windows.Forms.ComboBox _cbLiterPerMinute;
        System.Windows.Forms.TextBox _tbNitrogenPrice;
        System.Windows.Forms.Label _laNitrogenPrice;
        System.Windows.Forms.TextBox _tbDuration;
        System.Windows.Forms.Label _laDuration;
        System.Windows.Forms.CheckBox _cbAllowGas;
        System.Windows.Forms.ToolTip toolTip1;
        System.Windows.Forms.Label label1;
        System.Windows.Forms.Label label2;
        System.Windows.Forms.Label _laMaker;
        System.Windows.Forms.ComboBox _cbMaker;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Date passed to the medicine master in OnLoad, so only products found for that date are
        /// offered.
        /// </summary>
        System.DateTime _dt;
        public LaughingGasForm( System.DateTime dt ) {
            InitializeComponent();

            _dt = dt;
        }

        /// <summary>
        /// components owns the ToolTip, so disposing it also releases the tooltip.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Only three handlers are wired here: KeyPress on _tbDuration, CheckedChanged on
        /// _cbAllowGas and SelectedIndexChanged on _cbMaker.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._btnOK = new System.Windows.Forms.Button();
            this._laBombe = new System.Windows.Forms.Label();
            this._cbBombe = new System.Windows.Forms.ComboBox();
            this._laOxygenPrice = new System.Windows.Forms.Label();
            this._tbOxygenPrice = new System.Windows.Forms.TextBox();
            this._laDensity = new System.Windows.Forms.Label();
            this._cbDensity = new System.Windows.Forms.ComboBox();
            this._laLiterPerMinute = new System.Windows.Forms.Label();
            this._cbLiterPerMinute = new System.Windows.Forms.ComboBox();
            this._tbNitrogenPrice = new System.Windows.Forms.TextBox();
            this._laNitrogenPrice = new System.Windows.Forms.Label();
            this._tbDuration = new System.Windows.Forms.TextBox();
            this._laDuration = new System.Windows.Forms.Label();
            this._cbAllowGas = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._cbMaker = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._laMaker = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(268, 296);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 27);
            this._btnOK.TabIndex = 17;
            this._btnOK.Text = "閉じる";
            // 
            // _laBombe
            // 
            this._laBombe.AutoSize = true;
            this._laBombe.Location = new System.Drawing.Point(11, 51);
            this._laBombe.Name = "_laBombe";
            this._laBombe.Size = new System.Drawing.Size(68, 18);
            this._laBombe.TabIndex = 1;
            this._laBombe.Text = "ボンベ(&O):";
            this._laBombe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbBombe
            // 
            this._cbBombe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbBombe.Items.AddRange(new object[] {
            "CE",
            "LGC",
            "大型ボンベ",
            "小型ボンベ"});
            this._cbBombe.Location = new System.Drawing.Point(139, 48);
            this._cbBombe.Name = "_cbBombe";
            this._cbBombe.Size = new System.Drawing.Size(202, 26);
            this._cbBombe.TabIndex = 2;
            this.toolTip1.SetToolTip(this._cbBombe, "歯科診療所では小型ボンベがほとんどです。");
            // 
            // _laOxygenPrice
            // 
            this._laOxygenPrice.AutoSize = true;
            this._laOxygenPrice.Location = new System.Drawing.Point(11, 83);
            this._laOxygenPrice.Name = "_laOxygenPrice";
            this._laOxygenPrice.Size = new System.Drawing.Size(103, 18);
            this._laOxygenPrice.TabIndex = 3;
            this._laOxygenPrice.Text = "酸素購入単価(&X):";
            this._laOxygenPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbOxygenPrice
            // 
            this._tbOxygenPrice.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbOxygenPrice.Location = new System.Drawing.Point(139, 80);
            this._tbOxygenPrice.Name = "_tbOxygenPrice";
            this._tbOxygenPrice.Size = new System.Drawing.Size(202, 25);
            this._tbOxygenPrice.TabIndex = 4;
            this.toolTip1.SetToolTip(this._tbOxygenPrice, "酸素1リットルあたりの価格です。\r\n小型ボンベの上限は 2.25 円です。\r\n大型ボンベの上限は 0.4 円です。");
            // 
            // _laDensity
            // 
            this._laDensity.AutoSize = true;
            this._laDensity.Location = new System.Drawing.Point(11, 115);
            this._laDensity.Name = "_laDensity";
            this._laDensity.Size = new System.Drawing.Size(83, 18);
            this._laDensity.TabIndex = 5;
            this._laDensity.Text = "笑気濃度(&%):";
            this._laDensity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDensity
            // 
            this._cbDensity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbDensity.Items.AddRange(new object[] {
            "20",
            "25",
            "30",
            "35",
            "40",
            "45",
            "50"});
            this._cbDensity.Location = new System.Drawing.Point(139, 112);
            this._cbDensity.Name = "_cbDensity";
            this._cbDensity.Size = new System.Drawing.Size(202, 26);
            this._cbDensity.TabIndex = 6;
            this.toolTip1.SetToolTip(this._cbDensity, "デフォルトの笑気濃度を指定します。算定時に変更できます。");
            // 
            // _laLiterPerMinute
            // 
            this._laLiterPerMinute.AutoSize = true;
            this._laLiterPerMinute.Location = new System.Drawing.Point(11, 147);
            this._laLiterPerMinute.Name = "_laLiterPerMinute";
            this._laLiterPerMinute.Size = new System.Drawing.Size(95, 18);
            this._laLiterPerMinute.TabIndex = 7;
            this._laLiterPerMinute.Text = "リットル/分(&L):";
            this._laLiterPerMinute.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbLiterPerMinute
            // 
            this._cbLiterPerMinute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbLiterPerMinute.Items.AddRange(new object[] {
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12"});
            this._cbLiterPerMinute.Location = new System.Drawing.Point(139, 144);
            this._cbLiterPerMinute.Name = "_cbLiterPerMinute";
            this._cbLiterPerMinute.Size = new System.Drawing.Size(202, 26);
            this._cbLiterPerMinute.TabIndex = 8;
            this.toolTip1.SetToolTip(this._cbLiterPerMinute, "デフォルトの 1 分あたりの笑気ガス吸入リットル数です。\r\n算定時に変更できます。");
            // 
            // _tbNitrogenPrice
            // 
            this._tbNitrogenPrice.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbNitrogenPrice.Location = new System.Drawing.Point(139, 220);
            this._tbNitrogenPrice.Name = "_tbNitrogenPrice";
            this._tbNitrogenPrice.Size = new System.Drawing.Size(176, 25);
            this._tbNitrogenPrice.TabIndex = 12;
            this.toolTip1.SetToolTip(this._tbNitrogenPrice, "1gあたりの笑気ガスの単価です。");
            // 
            // _laNitrogenPrice
            // 
            this._laNitrogenPrice.AutoSize = true;
            this._laNitrogenPrice.Location = new System.Drawing.Point(11, 223);
            this._laNitrogenPrice.Name = "_laNitrogenPrice";
            this._laNitrogenPrice.Size = new System.Drawing.Size(80, 18);
            this._laNitrogenPrice.TabIndex = 11;
            this._laNitrogenPrice.Text = "笑気価格(&N):";
            this._laNitrogenPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbDuration
            // 
            this._tbDuration.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbDuration.Location = new System.Drawing.Point(139, 255);
            this._tbDuration.Name = "_tbDuration";
            this._tbDuration.Size = new System.Drawing.Size(176, 25);
            this._tbDuration.TabIndex = 15;
            this.toolTip1.SetToolTip(this._tbDuration, "デフォルトの笑気吸入時間です。算定時に変更できます。単位は分です。");
            this._tbDuration.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _laDuration
            // 
            this._laDuration.AutoSize = true;
            this._laDuration.Location = new System.Drawing.Point(13, 258);
            this._laDuration.Name = "_laDuration";
            this._laDuration.Size = new System.Drawing.Size(104, 18);
            this._laDuration.TabIndex = 14;
            this._laDuration.Text = "標準吸入時間(&D):";
            this._laDuration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbAllowGas
            // 
            this._cbAllowGas.AutoSize = true;
            this._cbAllowGas.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbAllowGas.Location = new System.Drawing.Point(14, 12);
            this._cbAllowGas.Name = "_cbAllowGas";
            this._cbAllowGas.Size = new System.Drawing.Size(135, 23);
            this._cbAllowGas.TabIndex = 0;
            this._cbAllowGas.Text = "笑気を利用する(&A)";
            this.toolTip1.SetToolTip(this._cbAllowGas, "チェックすると笑気を算定できるようになります。");
            this._cbAllowGas.CheckedChanged += new System.EventHandler(this._cbAllowGas_CheckedChanged);
            // 
            // _cbMaker
            // 
            this._cbMaker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbMaker.DropDownWidth = 200;
            this._cbMaker.Location = new System.Drawing.Point(139, 182);
            this._cbMaker.Name = "_cbMaker";
            this._cbMaker.Size = new System.Drawing.Size(202, 26);
            this._cbMaker.TabIndex = 10;
            this.toolTip1.SetToolTip(this._cbMaker, "笑気ガスメーカーをリストより選択します。");
            this._cbMaker.SelectedIndexChanged += new System.EventHandler(this._cbMaker_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(321, 223);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 18);
            this.label1.TabIndex = 13;
            this.label1.Text = "円";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(321, 258);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(20, 18);
            this.label2.TabIndex = 16;
            this.label2.Text = "分";
            // 
            // _laMaker
            // 
            this._laMaker.AutoSize = true;
            this._laMaker.Location = new System.Drawing.Point(11, 185);
            this._laMaker.Name = "_laMaker";
            this._laMaker.Size = new System.Drawing.Size(105, 18);
            this._laMaker.TabIndex = 9;
            this._laMaker.Text = "笑気メーカー(&M):";
            this._laMaker.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaughingGasForm
            // 
            this.AcceptButton = this._btnOK;
            this.ClientSize = new System.Drawing.Size(353, 335);
            this.Controls.Add(this._cbMaker);
            this.Controls.Add(this._laMaker);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._cbAllowGas);
            this.Controls.Add(this._tbDuration);
            this.Controls.Add(this._laDuration);
            this.Controls.Add(this._tbNitrogenPrice);
            this.Controls.Add(this._laNitrogenPrice);
            this.Controls.Add(this._cbLiterPerMinute);
            this.Controls.Add(this._laLiterPerMinute);
            this.Controls.Add(this._cbDensity);
            this.Controls.Add(this._laDensity);
            this.Controls.Add(this._tbOxygenPrice);
            this.Controls.Add(this._laOxygenPrice);
            this.Controls.Add(this._cbBombe);
            this.Controls.Add(this._laBombe);
            this.Controls.Add(this._btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LaughingGasForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "笑気設定";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Runs however the dialog is closed, so values are written back even without pressing the
        /// OK button.
        /// </summary>
        protected override void OnClosed( System.EventArgs e ) {
            // SelectedItem is null when OnLoad found no matching cylinder text and nothing was
            // picked since, and the stored cylinder is then kept.
            if( _cbBombe.SelectedItem != null ) MasterBase.Master.LaughingGas.OxygenCylinder = _cbBombe.SelectedItem.ToString();
            // float.TryParse sets the field to 0 when parsing fails, so an empty box or text like
            // "1.2.3" stores 0 rather than keeping the old price.
            float.TryParse( _tbOxygenPrice.Text, out MasterBase.Master.LaughingGas.OxygenPrice );
            if( _cbDensity.SelectedItem != null ) float.TryParse( _cbDensity.SelectedItem.ToString(), out MasterBase.Master.LaughingGas.Density );
            if( _cbLiterPerMinute.SelectedItem != null ) float.TryParse( _cbLiterPerMinute.SelectedItem.ToString(), out MasterBase.Master.LaughingGas.LiterPerMinute );
            float.TryParse( _tbNitrogenPrice.Text, out MasterBase.Master.LaughingGas.NitrogenPrice );
            float.TryParse( _tbDuration.Text, out MasterBase.Master.LaughingGas.Duration );
            // With an empty maker list nothing is selected, and the stored maker code is left
            // unchanged.
            var med = _cbMaker.SelectedItem as UnifiedMedicineRecord;
            if( med != null ) MasterBase.Master.LaughingGas.GasMaker = med.CodeNumber;
            MasterBase.Master.SaveLaughingGasTable();

            // The clinic flag lives in separate settings, so it is saved with Global.Save after
            // the gas table has been saved.
            Global.Setting.Clinic.AllowGas = _cbAllowGas.Checked;
            Global.Save();
            base.OnClosed( e );
        }

        protected override void OnLoad( System.EventArgs e ) {
            base.OnLoad( e );
            // Assigning a value that is not in the list leaves the combo box unselected. For
            // example, a stored density of 22.5 gives "22.5", which matches none of "20" to "50",
            // so OnClosed keeps 22.5.
            _cbBombe.SelectedItem = MasterBase.Master.LaughingGas.OxygenCylinder;
            // Two decimals: 0.4 is shown as "0.40" and 2.25 as "2.25".
            _tbOxygenPrice.Text = MasterBase.Master.LaughingGas.OxygenPrice.ToString( "0.00" );
            _cbDensity.SelectedItem = MasterBase.Master.LaughingGas.Density.ToString();
            _cbLiterPerMinute.SelectedItem = MasterBase.Master.LaughingGas.LiterPerMinute.ToString();
            _tbNitrogenPrice.Text = MasterBase.Master.LaughingGas.NitrogenPrice.ToString( "0.00" );
            _tbDuration.Text = MasterBase.Master.LaughingGas.Duration.ToString();
            _cbAllowGas.Checked = Global.Setting.Clinic.AllowGas;
            // Setting Checked to a value it already has raises no CheckedChanged, so the handler
            // is called directly to bring the enabled states in line.
            _cbAllowGas_CheckedChanged( this, null );

            // [笑気メーカー]欄を初期化。
            _cbMaker.SelectedIndexChanged -= new System.EventHandler( this._cbMaker_SelectedIndexChanged );
            // The selection handler was detached just above. Selecting the stored product while
            // the list fills therefore does not replace the stored price with the master price.
            int[] codes = new int[] {
                661110006,	// 笑気 20％　ミニミキサー
                660450003,	// 笑気 20％　使い捨てマスク
                661110030,	// 笑気 50％　備蓄
                661110023,	// 笑気吸入 瞬
                661110025,	// 笑気吸入 ｴｽﾊﾟｯｸ
                661110027,	// 笑気吸入 ﾘﾈｱ
            };
            foreach( int code in codes ) {
                var rec = MasterBase.Master.MedicineMaster.GetUnifiedMedicine( code, _dt );
                // 薬価マスターにない製品 (廃止済みなど) は選べない
                if( rec == null ) continue;
                _cbMaker.Items.Add( rec );
                // The stored maker is matched by CodeNumber; if two records shared a code, the
                // later one would stay selected.
                if( rec.CodeNumber == MasterBase.Master.LaughingGas.GasMaker ) {
                    _cbMaker.SelectedItem = rec;
                }
            }
            // With no match the first product, if any, is chosen; the handler is still detached, so the
            // price box keeps the stored value until the user picks a product.
            if( _cbMaker.SelectedIndex < 0 && _cbMaker.Items.Count > 0 ) _cbMaker.SelectedIndex = 0;
            // Reattached only after loading, so from here on only user changes to the maker copy
            // its price.
            _cbMaker.SelectedIndexChanged += new System.EventHandler( this._cbMaker_SelectedIndexChanged );
        }

        /// <summary>
        /// Lets through digits, backspace and '.', and drops every other typed character. Pasted
        /// text does not pass through here, so OnClosed's TryParse deals with whatever text
        /// results.
        /// </summary>
        void _tb_KeyPress( object sender, KeyPressEventArgs e ) {
            var tb = ( TextBox )sender;
            if( e.KeyChar < '0' || e.KeyChar > '9' ) {
                if( e.KeyChar != '\b' && e.KeyChar != '.' ) e.Handled = true;
            }
        }

        /// <summary>
        /// The OK button and this checkbox stay enabled so the choice can be reversed. Disabled
        /// fields are still saved on close.
        /// </summary>
        private void _cbAllowGas_CheckedChanged( object sender, EventArgs e ) {
            this._cbBombe.Enabled = _cbAllowGas.Checked;
            this._tbOxygenPrice.Enabled = _cbAllowGas.Checked;
            this._cbDensity.Enabled = _cbAllowGas.Checked;
            this._cbLiterPerMinute.Enabled = _cbAllowGas.Checked;
            this._tbNitrogenPrice.Enabled = _cbAllowGas.Checked;
            this._tbDuration.Enabled = _cbAllowGas.Checked;
            this._laBombe.Enabled = _cbAllowGas.Checked;
            this._laDensity.Enabled = _cbAllowGas.Checked;
            this._laDuration.Enabled = _cbAllowGas.Checked;
            this._laLiterPerMinute.Enabled = _cbAllowGas.Checked;
            this._laNitrogenPrice.Enabled = _cbAllowGas.Checked;
            this._laOxygenPrice.Enabled = _cbAllowGas.Checked;
            this._laMaker.Enabled = _cbAllowGas.Checked;
            this._cbMaker.Enabled = _cbAllowGas.Checked;
        }

        /// <summary>
        /// The price box can still be edited after this copy. The typed value, not the master
        /// price, is what OnClosed stores.
        /// </summary>
        private void _cbMaker_SelectedIndexChanged( object sender, EventArgs e ) {
            var med = _cbMaker.SelectedItem as UnifiedMedicineRecord;
            if( med != null ) _tbNitrogenPrice.Text = med.Price.ToString( "0.00" );
        }
    }

    /// <summary>
    /// 笑気に使う酸素ボンベの種類と価格を表します。
    /// </summary>
    [Serializable()]
    public class LaughingGasBombe {
        /// <summary>
        /// 表示文字列を取得します。
        /// </summary>
        public string Text = "";
        /// <summary>
        /// 通常の酸素価格。
        /// </summary>
        public float DefaultPrice;
        /// <summary>
        /// 特例のボンベの酸素価格。
        /// </summary>
        public float SpecialPrice;
        /// <summary>
        /// 既定値のコンストラクタ。
        /// </summary>
        public LaughingGasBombe() {
        }
        /// <summary>
        /// 複製コンストラクタ。
        /// </summary>
        public LaughingGasBombe( LaughingGasBombe source ) {
            // Copies all three fields, so the new object holds the same text and prices as source.
            this.Text = source.Text;
            this.DefaultPrice = source.DefaultPrice;
            this.SpecialPrice = source.SpecialPrice;
        }
        /// <summary>
        /// 値を指定するコンストラクタ。
        /// </summary>
        public LaughingGasBombe( string text, float defaultPrice, float specialPrice ) {
            this.Text = text;
            this.DefaultPrice = defaultPrice;
            this.SpecialPrice = specialPrice;
        }
        /// <summary>
        /// 表示文字列を返します。
        /// </summary>
        public override string ToString() {
            // Returns Text, so a list control holding these objects displays that text.
            return this.Text;
        }
    }
}
