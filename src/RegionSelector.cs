/*
 * A user control that stacks a ToothView (_tv, filling the area) above a bottom-docked panel
 * holding upper/lower jaw buttons, a clear button and a primary-tooth checkbox. Nearly every
 * public property and method simply forwards to _tv, so the tooth state lives there and not here.
 * Change notifications from _tv reach callers through DataChangedEvent, but only after OnLoad has
 * subscribed. The jaw buttons also raise that event, and so does the clear button in mark or
 * orthodontic mode. SetMarkMode switches _tv to Hook mode and leaves only the clear button
 * visible.
 */
using System;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public class RegionSelector : UserControl
    {
        private EffectiveButton _btnClear;
        /// <summary>
        /// This is a public delegate field, not an event. OnDataChanged invokes it after a null
        /// check, so with no subscriber every change notification is dropped.
        /// </summary>
        public DataChangedEventHandler DataChangedEvent;

        public bool Allow8
        {
            set
            {
                _tv.Allow8 = value;
            }
        }
        public ToothView.InputMode Mode
        {
            get { return _tv.Mode; }
            set { _tv.Mode = value; }
        }
        public bool Orthodontic
        {
            get { return _tv.Orthodontic; }
            set { _tv.Orthodontic = value; }
        }
        public bool AllowHemisection
        {
            get { return _tv.AllowHemisection; }
            set { _tv.AllowHemisection = value; }
        }
        public ToothView.InputBlock InputBlock
        {
            set
            {
                _tv.Block = value;
            }
        }
        public ToothCollection Teeth
        {
            get
            {
                return _tv.Teeth;
            }
            set
            {
                _tv.Teeth = value;
            }
        }
        public ToothCollection Outline
        {
            set
            {
                _tv.Outline = value;
            }
        }
        public bool AllowException
        {
            set
            {
                _tv.AllowException = value;
            }
        }
        /// <summary>
        /// True maps to Normal mode. False maps to View mode and also disables the whole bottom
        /// panel, which greys out all three buttons and the checkbox. Because this writes _tv.Mode,
        /// whichever of AllowEdit and Mode is set last decides the mode.
        /// </summary>
        public bool AllowEdit
        {
            set
            {
                _tv.Mode = value ? ToothView.InputMode.Normal : ToothView.InputMode.View;
                _pa.Enabled = value;
            }
        }
        public ToothSelectionMode ToothSelectionMode
        {
            get { return _tv.ToothSelectionMode; }
            set 
            { 
                _tv.ToothSelectionMode = value;
                // Setting Alive disables both jaw buttons, and any other value re-enables them, so
                // a later non-Alive value undoes the disabling.
                _btnLower.Enabled = !(value == ToothSelectionMode.Alive);
                _btnUpper.Enabled = !(value == ToothSelectionMode.Alive);
            }
        }

        /// <summary>
        /// Set only by SetMarkMode and never cleared. While true, btnClear_Click raises
        /// DataChangedEvent.
        /// </summary>
        bool _bMarkMode = false;
        public void SetSpecialTeeth(ToothCollection exception, ToothCollection done, ToothCollection mt)
        {
            _tv.SetSpecialTeeth(exception, done, mt);
        }
        /// <summary>
        /// 矯正歯科に設定するMTに反映させます
        /// </summary>
        /// <param name="mt"></param>
        public void SetMT(ToothCollection mt)
        {
            _tv.MT = mt;
        }
        /// <summary>
        /// 患者の状態を設定します
        /// </summary>
        /// <param name="pd"></param>
        public void SetPatientData(PatientData pd)
        {
            _tv.SetPatientData(pd);
        }
        /// <summary>
        /// このメソッドを使用するとクリアボタンと脱離の表示を詰めてくれます
        /// </summary>
        public void SetMarkMode()
        {
            _bMarkMode = true;
            _tv.Mode = ToothView.InputMode.Hook;
            // Hides the jaw buttons and the checkbox and keeps the clear button.
            VisibleControls(false, true, false);
        }
        /// <summary>
        /// 各コントロールのVisibleを制御します
        /// </summary>
        /// <param name="bVisibleClear"></param>
        public void VisibleControls(bool bVisibleJaw, bool bVisibleClear, bool bVisiblePrimaryTooth)
        {
            _btnLower.Visible = bVisibleJaw;
            _btnUpper.Visible = bVisibleJaw;
            _btnClear.Visible = bVisibleClear;
            _cbShowPrimaryTooth.Visible = bVisiblePrimaryTooth;
            // With the clear button hidden, the checkbox moves to the clear button's spot (8,16)
            // so no gap is left. The move is not reversed if the clear button is shown again
            // later.
            if (!bVisibleClear)
                _cbShowPrimaryTooth.Location = _btnClear.Location;
        }
        /// <summary>
        /// 患者の重症度、および通常は取れない色を反映させます
        /// </summary>
        /// <param name="im"></param>
        /// <param name="tsTarget"></param>
        /// <param name="tsException"></param>
        /// <param name="tsDone"></param>
        /// <param name="tsMT"></param>
        public void SetData(ToothView.InputMode im, ToothCollection tsTarget, ToothCollection tsException, ToothCollection tsDone, ToothCollection tsMT)
        {
            _tv.SetData(im, tsTarget, tsException, tsDone, tsMT);
        }
        public ToothCollection GetMarkTeeth(bool bMark)
        {
            return _tv.GetMarkTeeth(bMark);
        }
        /// <summary>
        /// 脱離歯をあらかじめ決められた歯列内に反映します
        /// </summary>
        /// <param name="dtt"></param>
        public void SetHookTooth(DentureToothType dtt)
        {
            _tv.SetHookTooth(dtt);
        }

        public RegionSelector() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Component Designer generated code
        Panel _pa;
        System.Windows.Forms.CheckBox _cbShowPrimaryTooth;
        ToothView _tv;
        private EffectiveButton _btnLower;
        private EffectiveButton _btnUpper;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// _tv is added before _pa, which puts it higher in the z-order. WinForms docks in reverse
        /// z-order, so _pa takes its 55-pixel bottom strip first and _tv then fills the remaining
        /// 402x73 of the 402x128 control. The jaw buttons are anchored top-right and stacked at y 0
        /// and 28.
        /// </summary>
        private void InitializeComponent()
        {
            this._pa = new System.Windows.Forms.Panel();
            this._btnLower = new EffectiveButton();
            this._btnUpper = new EffectiveButton();
            this._cbShowPrimaryTooth = new System.Windows.Forms.CheckBox();
            this._btnClear = new EffectiveButton();
            this._tv = new GarreRen.AllaRa.ToothView();
            this._pa.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pa
            // 
            this._pa.Controls.Add(this._btnLower);
            this._pa.Controls.Add(this._btnUpper);
            this._pa.Controls.Add(this._cbShowPrimaryTooth);
            this._pa.Controls.Add(this._btnClear);
            this._pa.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pa.Location = new System.Drawing.Point(0, 73);
            this._pa.Name = "_pa";
            this._pa.Size = new System.Drawing.Size(402, 55);
            this._pa.TabIndex = 1;
            // 
            // _btnLower
            // 
            this._btnLower.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnLower.AutoSize = true;
            this._btnLower.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnLower.Font = new System.Drawing.Font("メイリオ", 9F);
            this._btnLower.FrameColor = System.Drawing.Color.Empty;
            this._btnLower.Location = new System.Drawing.Point(328, 28);
            this._btnLower.Name = "_btnLower";
            this._btnLower.Size = new System.Drawing.Size(72, 27);
            this._btnLower.TabIndex = 3;
            this._btnLower.Text = "下顎欠損";
            this._btnLower.Click += new System.EventHandler(this._btnLower_Click);
            // 
            // _btnUpper
            // 
            this._btnUpper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnUpper.AutoSize = true;
            this._btnUpper.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnUpper.Font = new System.Drawing.Font("メイリオ", 9F);
            this._btnUpper.FrameColor = System.Drawing.Color.Empty;
            this._btnUpper.Location = new System.Drawing.Point(328, 0);
            this._btnUpper.Name = "_btnUpper";
            this._btnUpper.Size = new System.Drawing.Size(72, 27);
            this._btnUpper.TabIndex = 2;
            this._btnUpper.Text = "上顎欠損";
            this._btnUpper.Click += new System.EventHandler(this._btnUpper_Click);
            // 
            // _cbShowPrimaryTooth
            // 
            this._cbShowPrimaryTooth.AutoSize = true;
            this._cbShowPrimaryTooth.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbShowPrimaryTooth.Location = new System.Drawing.Point(78, 20);
            this._cbShowPrimaryTooth.Name = "_cbShowPrimaryTooth";
            this._cbShowPrimaryTooth.Size = new System.Drawing.Size(78, 17);
            this._cbShowPrimaryTooth.TabIndex = 1;
            this._cbShowPrimaryTooth.Text = "乳歯表示";
            this._cbShowPrimaryTooth.CheckedChanged += new System.EventHandler(this._cbShowPrimaryTooth_CheckedChanged);
            // 
            // _btnClear
            // 
            this._btnClear.AutoSize = true;
            this._btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnClear.Font = new System.Drawing.Font("メイリオ", 9F);
            this._btnClear.FrameColor = System.Drawing.Color.Empty;
            this._btnClear.Location = new System.Drawing.Point(8, 16);
            this._btnClear.Name = "btnClear";
            this._btnClear.Size = new System.Drawing.Size(64, 27);
            this._btnClear.TabIndex = 0;
            this._btnClear.Text = "クリア";
            this._btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // _tv
            // 
            this._tv.Allow8 = true;
            this._tv.AllowException = false;
            this._tv.AllowSection = false;
            this._tv.BackColor = System.Drawing.SystemColors.Window;
            this._tv.Block = GarreRen.AllaRa.ToothView.InputBlock.Tooth;
            this._tv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tv.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tv.ForeColor = System.Drawing.SystemColors.WindowText;
            this._tv.Location = new System.Drawing.Point(0, 0);
            this._tv.Mode = GarreRen.AllaRa.ToothView.InputMode.Normal;
            this._tv.Name = "_tv";
            this._tv.ShowPrimaryTooth = false;
            this._tv.Size = new System.Drawing.Size(402, 73);
            this._tv.TabIndex = 0;
            this._tv.Teeth = null;
            this._tv.ToothSelectionMode = GarreRen.AllaRa.ToothSelectionMode.None;
            // 
            // RegionSelector
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._tv);
            this.Controls.Add(this._pa);
            this.Name = "RegionSelector";
            this.Size = new System.Drawing.Size(402, 128);
            this._pa.ResumeLayout(false);
            this._pa.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// 乳歯の表示を切り替えます
        /// </summary>
        public bool PrimaryTooth
        {
            set
            {
                _cbShowPrimaryTooth.Checked = value;
                // Assigning Checked fires _cbShowPrimaryTooth_CheckedChanged only when the value
                // actually changes. The explicit assignment here keeps _tv in step even when the
                // checkbox already held this value.
                _tv.ShowPrimaryTooth = value;
            }
        }
        /// <summary>
        /// 全てのモードをクリアします
        /// </summary>
        public void Clear()
        {
            // Passes true, whereas the clear button's handler passes false, so the two clear paths
            // are not interchangeable.
            _tv.Clear(true);
        }
        /// <summary>
        /// 指定したモードをクリアします
        /// </summary>
        /// <param name="bUpper"></param>
        public void ClearJaw(bool bUpper)
        {
            _tv.ClearJaw(bUpper);
        }
        #region Implements
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Subscribes on load, not in the constructor, so changes made in _tv before this
            // control loads are not relayed.
            _tv.DataChangedEvent += new DataChangedEventHandler(OnDataChanged);
        }
        private void OnDataChanged(object sender, EventArgs e)
        {
            if (DataChangedEvent != null)
                DataChangedEvent(sender, e);
        }
        private void btnClear_Click(object sender, EventArgs e)
        {
            _tv.Clear(false);
            // Returns focus to _tv after the button click so keyboard input keeps going to the
            // tooth view.
            _tv.Focus();
            //脱離状態でクリアされると表示に影響を与えてしまう
            if (_bMarkMode || _tv.Orthodontic)
                OnDataChanged(sender, e);
        }
        private void _cbShowPrimaryTooth_CheckedChanged(object sender, EventArgs e)
        {
            _tv.ShowPrimaryTooth = _cbShowPrimaryTooth.Checked;
            _tv.Focus();
        }
        private void _btnUpper_Click(object sender, EventArgs e)
        {
            // Calls _tv first, then notifies listeners so they read the updated state, then
            // returns focus to _tv. _btnLower_Click follows the same order.
            _tv.SetUpperMT();
            OnDataChanged(sender, e);
            _tv.Focus();
        }

        private void _btnLower_Click(object sender, EventArgs e)
        {
            _tv.SetLowerMT();
            OnDataChanged(sender, e);
            _tv.Focus();
        }
        #endregion
    }
}
