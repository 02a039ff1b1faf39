/*
 * A fixed dialog offers three radio-button choices of a treatment item, each labelled with its
 * name and score as of the given date. The constructor picks three treatment literals according to
 * bFirstTime, and MakeButton captions each button and stores the looked-up TreatmentItem in its
 * Tag. After the dialog closes, the caller reads the checked choice back through GetCodeNumber and
 * IsHome, which both scan _rgrb in the same way.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public class HouseCallFeeItemDialog : GarreRen.AllaRa.StandardForm
    {
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        #region コード番号を返す
        /// <summary>
        /// Returns the code number of the checked button's TreatmentItem, or 0 when the checked
        /// button has no TreatmentItem in its Tag.
        /// </summary>
        public int GetCodeNumber()
        {
            foreach (RadioButton rb in _rgrb)
            {
                if (rb.Checked && rb.Tag is TreatmentItem)
                {
                    TreatmentItem ti = (TreatmentItem)(rb.Tag);
                    return ti.CodeNumber;
                }
            }
            return 0;
        }
        #endregion
        #region 在宅加算かを返す
        public bool IsHome
        {
            get
            {
                foreach (RadioButton rb in _rgrb)
                {
                    if (rb.Checked && rb.Tag is TreatmentItem)
                    {
                        TreatmentItem ti = (TreatmentItem)(rb.Tag);
                        return (ti.CodeNumber == 39);
                    }
                }
                // Same fallback as GetCodeNumber's 0: a checked button without a TreatmentItem
                // gives false.
                return false;
            }
        }
        #endregion
        private System.Windows.Forms.RadioButton _rb1;
        #region ラジオボタンを作る
        private void MakeButton(TreatmentLiteral tl,RadioButton rb,bool bStrip)
        {
            TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tl);
            // When the master has no item for the literal, the button gets no caption and no Tag,
            // so both readers above skip it even if it is checked.
            if (ti != null)
            {
                rb.Text = ti.GetName(_dt, MasterName.Base) + " (" + ti.GetScore(_dt, AdditionalType.None) + "点)";
                rb.Tag = ti;
                if (bStrip)
                {
                    rb.Text = rb.Text.Replace("初診", "");
                }
            }
        }

        #endregion
        private System.Windows.Forms.RadioButton _rb2;
        private System.Windows.Forms.RadioButton _rb3;
        private System.ComponentModel.Container components;
        private System.DateTime _dt;

        /// <summary>
        /// Holds the three buttons in display order so the readers can loop over them; it is only
        /// filled after InitializeComponent has created the buttons.
        /// </summary>
        private RadioButton[] _rgrb = new RadioButton[3];
        #region コンストラクタ
        public HouseCallFeeItemDialog(DateTime dt,int iDefault,bool bFirstTime)
        {
            InitializeComponent();
            _dt = dt;
            _rgrb[0] = _rb1;
            _rgrb[1] = _rb2;
            _rgrb[2] = _rb3;

            MakeButton((TreatmentLiteral)(bFirstTime ? 39 : 73), _rb1,false);
            MakeButton((TreatmentLiteral)(bFirstTime ? 40 : 74), _rb2,false);
            MakeButton((TreatmentLiteral)(bFirstTime ? 1 : 51), _rb3,false);
            // The designer checks _rb1, so iDefault 1 moves the check to _rb2 and any other value
            // keeps _rb1.
            if (iDefault == 1)
            {
                _rb2.Checked = true;
            }
        }
        #endregion

        #region 使用されているリソースに後処理を実行する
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
        #endregion

        #region コンポーネント デザイナで生成されたコード
        private void InitializeComponent()
        {
            this._rb1 = new System.Windows.Forms.RadioButton();
            this._rb2 = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this._rb3 = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // _rb1
            // 
            this._rb1.Checked = true;
            this._rb1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rb1.Location = new System.Drawing.Point(8, 8);
            this._rb1.Name = "_rb1";
            this._rb1.Size = new System.Drawing.Size(224, 24);
            this._rb1.TabIndex = 0;
            this._rb1.TabStop = true;
            // 
            // _rb2
            // 
            this._rb2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rb2.Location = new System.Drawing.Point(8, 40);
            this._rb2.Name = "_rb2";
            this._rb2.Size = new System.Drawing.Size(224, 24);
            this._rb2.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.btnOK.AutoSize = true;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(72, 106);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 27);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.btnCancel.AutoSize = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(153, 106);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 27);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル";
            // 
            // _rb3
            // 
            this._rb3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rb3.Location = new System.Drawing.Point(8, 70);
            this._rb3.Name = "_rb3";
            this._rb3.Size = new System.Drawing.Size(224, 24);
            this._rb3.TabIndex = 2;
            // 
            // HouseCallFeeItemDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(242, 142);
            this.Controls.Add(this._rb3);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this._rb1);
            this.Controls.Add(this._rb2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HouseCallFeeItemDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "訪問診療料の選択";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
