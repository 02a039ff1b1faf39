/*
 * A dialog for picking an OAct cartridge record and an OA record, with a cartridge count of 1 to 4
 * and an upper-and-lower-jaw option, and a live score. The constructor loads both lists from the
 * medicine master for the given date into collections that parallel the combo boxes, so a combo
 * index addresses the matching record. Every control change recomputes the score label through
 * SetScore. OK combines the chosen pair into SelectedMedicineRecords, and that property's setter
 * can preselect an earlier pair.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace GarreRen.AllaRa
{
    public class OActPicker : GarreRen.AllaRa.StandardForm
    {
        private System.Windows.Forms.Button _btnOK;
        private System.ComponentModel.IContainer components;
        #region コンストラクタ
        public OActPicker(int cTooth,bool bJaw,System.DateTime dt,bool bIgnoreScore)
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
            _dt = dt;
            _cbIgnoreScore.Checked = bIgnoreScore;
            MedicineRecordCollection mrs = MasterBase.Master.MedicineMaster.GetOActRow(_dt);
            foreach (MedicineRecord mr in mrs)
            {
                // The dialog works on records built from the master rows. Each one gets
                // BaseQuantity 1.8 and is added with its text in the same order as the combo,
                // which keeps the indices aligned.
                MedicineRecord mr1 = new MedicineRecord(mr);
                mr1.BaseQuantity = 1.8f;
                _cbCt.Items.Add(mr.Text);
                _mrsOAct.Add(mr1);
            }
            bool bFirst = cTooth < 3;
            {
                MedicineRecordCollection mrsOOA = MasterBase.Master.MedicineMaster.GetOARow(_dt);
                // With no OA rows for the date, the unified master is used instead, keeping only
                // entries with either of the two fixed code numbers.
                if (mrsOOA.Count == 0)
                {
                    UnifiedMedicineRecordCollection umrs = MasterBase.Master.MedicineMaster.GetUnifiedMaster(_dt);
                    foreach (UnifiedMedicineRecord umr in umrs)
                    {
                        if (umr.CodeNumber == 630010070 || umr.CodeNumber == 630010071)
                        {
                            AddOACombo(new MedicineRecord(umr));
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < mrsOOA.Count; j++)
                    {
                        AddOACombo(new MedicineRecord(mrsOOA[j]));
                    }
                }

                // Selects the first OA entry that fits the tooth count. For example, cTooth 2
                // makes bFirst true and picks the first text without '顎'; cTooth 5 picks the first
                // text containing it.
                for (int i = 0; i < _cbOA.Items.Count; i++)
                {
                    string str = _cbOA.Items[i].ToString();
                    if (bFirst && str.IndexOf('顎')<0)
                    {
                        _cbOA.SelectedIndex = i;
                        break;
                    }
                    else if (!bFirst && str.IndexOf('顎')>=0)
                    {
                        _cbOA.SelectedIndex = i;
                        break;
                    }
                }
                // Falls back to the first entry when no text fits the rule.
                if (_cbOA.Items.Count > 0 && _cbOA.SelectedIndex < 0)
                {
                    _cbOA.SelectedIndex = 0;
                }
                // Selecting a cartridge runs SetData and then SetScore, which does nothing until
                // _comMultiple has a selection. Setting _comMultiple below fires SetScore again,
                // this time with all three selections present.
                if (_mrsOAct.Count > 0)
                {
                    _cbCt.SelectedIndex = 0;
                    SetData();
                }
                _comMultiple.SelectedIndex = 0;
                _cbJaw.Checked = bJaw;
            }
        }

        /// <summary>
        /// Gives the OA record BaseQuantity 1.0 and its price on _dt as BaseScore, which SetScore
        /// and OK use as the OA part. The combo text and _mrsOA grow together so their indices
        /// match.
        /// </summary>
        private void AddOACombo(MedicineRecord mr)
        {
            mr.BaseQuantity = 1.0f;
            mr.BaseScore = mr.GetPrice(_dt);
            _cbOA.Items.Add(mr.Text);
            _mrsOA.Add(mr);
        }

        /// <summary>
        /// Index i of _cbCt.Items and _cbOA.Items corresponds to index i of these collections.
        /// </summary>
        MedicineRecordCollection _mrsOAct = new MedicineRecordCollection();
        MedicineRecordCollection _mrsOA = new MedicineRecordCollection();

        #endregion
        #region プロパティ 「選択されたOActと麻酔薬の組み合わせ」に対する MedicineRecordBaseCollection
        /// <summary>
        /// 選択されたOActと麻酔薬の組み合わせ 
        /// </summary>
        public MedicineRecordBaseCollection SelectedMedicineRecords
        {
            // Null until OK has built a result.
            get
            {
                return _mrs;
            }
            set
            {
                // Only a two-element collection is applied, in OK's order: element 0 is matched
                // against the cartridges and element 1 against the OA list using Equal. An element
                // with no match leaves that combo as it was.
                if (value.Count == 2)
                {
                    for (int i = 0; i < _mrsOAct.Count; i++)
                    {
                        MedicineRecord mr = _mrsOAct[i];
                        if (mr.Equal(value[0]))
                        {
                            _cbCt.SelectedIndex = i;
                            break;
                        }
                    }
                    for (int i = 0; i < _mrsOA.Count; i++)
                    {
                        MedicineRecord mr = _mrsOA[i];
                        if (mr.Equal(value[1]))
                        {
                            _cbOA.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }
        #endregion
        #region IgnoreScore

        /// <summary>
        /// 点数なしがチェックされているか
        /// </summary>
        public bool IgnoreScore
        {
            get
            {
                return _cbIgnoreScore.Checked;
            }
        }
        #endregion
        #region SetScore() 得点、自費の場合の点数なし処理
        private void SetScore()
        {
            if (_cbIgnoreScore.Checked)
            {
                _laScore.Text = "0点";
                return;
            }
            if (_cbCt.SelectedIndex >= 0 && _cbOA.SelectedIndex >= 0 &&
                _comMultiple.SelectedIndex >= 0)
            {
                MedicineRecord mr1 = _mrsOAct[_cbCt.SelectedIndex];
                MedicineRecord mr2 = _mrsOA[_cbOA.SelectedIndex];
                float fBase = mr2.BaseScore;
                if (_cbJaw.Checked)
                {
                    fBase *= 2.0f;
                }
                // OK sets Value too, because with 点数なし checked this method returns early.
                mr1.Value = _comMultiple.SelectedIndex + 1;
                // Example: OA BaseScore 30 with jaw checked gives fBase 60, and a cartridge priced
                // 50 with count 2 adds 100. Then (60 + 100 - 40) / 10 = 12, giving 12点; a result
                // of 12.3 would round up to 13.
                int iTotal = (int)(System.Math.Ceiling((fBase + mr1.GetPrice(_dt) * mr1.Value - 40.0f) / 10.0f));
                _laScore.Text = iTotal.ToString() + "点";
            }
        }
        #endregion
        #region SetData() カートリッジ針選択の変更時の処理
        /// <summary>
        /// Recomputes the score for the current cartridge and does nothing while no cartridge is
        /// selected.
        /// </summary>
        private void SetData()
        {
            if (_cbCt.SelectedIndex >= 0)
            {
                MedicineRecord mr = _mrsOAct[_cbCt.SelectedIndex];
                SetScore();
            }
        }
        #endregion
        #region Dispose
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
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
        #endregion
        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this._btnOK = new System.Windows.Forms.Button();
            this._laOA = new System.Windows.Forms.Label();
            this._cbOA = new System.Windows.Forms.ComboBox();
            this._cbJaw = new System.Windows.Forms.CheckBox();
            this._laCt = new System.Windows.Forms.Label();
            this._cbCt = new System.Windows.Forms.ComboBox();
            this._laScore = new System.Windows.Forms.Label();
            this._cbIgnoreScore = new System.Windows.Forms.CheckBox();
            this._btnCancel = new System.Windows.Forms.Button();
            this._comMultiple = new System.Windows.Forms.ComboBox();
            this._lCT = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(363, 119);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 27);
            this._btnOK.TabIndex = 9;
            this._btnOK.Text = "OK";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _laOA
            // 
            this._laOA.AutoSize = true;
            this._laOA.Location = new System.Drawing.Point(81, 11);
            this._laOA.Name = "_laOA";
            this._laOA.Size = new System.Drawing.Size(30, 18);
            this._laOA.TabIndex = 0;
            this._laOA.Text = "&OA:";
            this._laOA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbOA
            // 
            this._cbOA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbOA.Location = new System.Drawing.Point(120, 8);
            this._cbOA.Name = "_cbOA";
            this._cbOA.Size = new System.Drawing.Size(333, 26);
            this._cbOA.TabIndex = 1;
            this._cbOA.SelectedIndexChanged += new System.EventHandler(this._cbOA_SelectedIndexChanged);
            // 
            // _cbJaw
            // 
            this._cbJaw.AutoSize = true;
            this._cbJaw.Location = new System.Drawing.Point(338, 86);
            this._cbJaw.Name = "_cbJaw";
            this._cbJaw.Size = new System.Drawing.Size(83, 22);
            this._cbJaw.TabIndex = 8;
            this._cbJaw.Text = "上下顎(&J):";
            this._cbJaw.CheckedChanged += new System.EventHandler(this._cbJaw_CheckedChanged);
            // 
            // _laCt
            // 
            this._laCt.AutoSize = true;
            this._laCt.Location = new System.Drawing.Point(8, 46);
            this._laCt.Name = "_laCt";
            this._laCt.Size = new System.Drawing.Size(103, 18);
            this._laCt.TabIndex = 2;
            this._laCt.Text = "カートリッジ(&C):";
            this._laCt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbCt
            // 
            this._cbCt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbCt.Location = new System.Drawing.Point(120, 43);
            this._cbCt.Name = "_cbCt";
            this._cbCt.Size = new System.Drawing.Size(333, 26);
            this._cbCt.TabIndex = 3;
            this._cbCt.SelectedIndexChanged += new System.EventHandler(this._cbCt_SelectedIndexChanged);
            // 
            // _laScore
            // 
            this._laScore.Location = new System.Drawing.Point(221, 86);
            this._laScore.Name = "_laScore";
            this._laScore.Size = new System.Drawing.Size(105, 23);
            this._laScore.TabIndex = 7;
            this._laScore.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _cbIgnoreScore
            // 
            this._cbIgnoreScore.AutoSize = true;
            this._cbIgnoreScore.Location = new System.Drawing.Point(120, 86);
            this._cbIgnoreScore.Name = "_cbIgnoreScore";
            this._cbIgnoreScore.Size = new System.Drawing.Size(95, 22);
            this._cbIgnoreScore.TabIndex = 6;
            this._cbIgnoreScore.Text = "点数なし(&I):";
            this._cbIgnoreScore.CheckedChanged += new System.EventHandler(this._cbIgnoreScore_CheckedChanged);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(444, 119);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(82, 27);
            this._btnCancel.TabIndex = 10;
            this._btnCancel.Text = "キャンセル";
            // 
            // _comMultiple
            // 
            this._comMultiple.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comMultiple.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this._comMultiple.Location = new System.Drawing.Point(459, 43);
            this._comMultiple.Name = "_comMultiple";
            this._comMultiple.Size = new System.Drawing.Size(37, 26);
            this._comMultiple.TabIndex = 4;
            this._comMultiple.SelectedIndexChanged += new System.EventHandler(this._comMultiple_SelectedIndexChanged);
            // 
            // _lCT
            // 
            this._lCT.AutoSize = true;
            this._lCT.Location = new System.Drawing.Point(502, 46);
            this._lCT.Name = "_lCT";
            this._lCT.Size = new System.Drawing.Size(20, 18);
            this._lCT.TabIndex = 5;
            this._lCT.Text = "本";
            // 
            // OActPicker
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(533, 149);
            this.ControlBox = false;
            this.Controls.Add(this._lCT);
            this.Controls.Add(this._comMultiple);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._cbIgnoreScore);
            this.Controls.Add(this._laScore);
            this.Controls.Add(this._cbCt);
            this.Controls.Add(this._laCt);
            this.Controls.Add(this._cbJaw);
            this.Controls.Add(this._cbOA);
            this.Controls.Add(this._laOA);
            this.Controls.Add(this._btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OActPicker";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OAct選択";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region OK クリック時の処理
        /// <summary>
        /// Builds the result from the selected pair. The cartridge record takes the OA BaseScore,
        /// doubled for both jaws, gets the caption "OA text + cartridge text" and the count as
        /// Value, and gains a "×n" suffix when the count is above 1. The result holds the cartridge
        /// first and the OA record second.
        /// </summary>
        private void _btnOK_Click(object sender, System.EventArgs e)
        {
            // If either list has no selection, _mrs keeps its previous value, but the button's
            // DialogResult still closes the dialog with OK.
            if (_cbCt.SelectedIndex >= 0 && _cbOA.SelectedIndex >= 0)
            {
                MedicineRecord mr1 = _mrsOAct[_cbCt.SelectedIndex];
                MedicineRecord mr2 = _mrsOA[_cbOA.SelectedIndex];
                mr1.BaseScore = mr2.BaseScore;
                if (_cbJaw.Checked)
                {
                    mr1.BaseScore *= 2.0f;
                }
                mr1.Text = mr2.Text + " + " + mr1.Text;
                mr1.Value = _comMultiple.SelectedIndex + 1;
                // Index 0 means one cartridge and adds no suffix; index 2 adds "×3".
                if (_comMultiple.SelectedIndex > 0)
                {
                    mr1.Text += "×" + (_comMultiple.SelectedIndex + 1).ToString() ;
                }
                _mrs = new MedicineRecordBaseCollection();
                _mrs.Add(mr1);
                _mrs.Add(mr2);
            }
        }
        #endregion
        #region カートリッジ針選択時の処理
        private void _cbCt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_cbCt.SelectedIndex >= 0)
            {
                SetData();
            }
        }
        #endregion
        private System.Windows.Forms.Label _laOA;
        private System.Windows.Forms.ComboBox _cbOA;
        private System.Windows.Forms.CheckBox _cbJaw;
        private System.Windows.Forms.Label _laCt;
        private System.Windows.Forms.ComboBox _cbCt;
        private System.Windows.Forms.Label _laScore;
        private MedicineRecordBaseCollection _mrs;
        #region OA選択時の処理
        /// <summary>
        /// This handler and those below only refresh the score label.
        /// </summary>
        private void _cbOA_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetScore();
        }
        #endregion
        #region 上下顎チェックボックス変更時の処理
        private void _cbJaw_CheckedChanged(object sender, System.EventArgs e)
        {
            SetScore();
        }
        #endregion
        #region カートリッジ本数選択時の処理
        private void _cbMl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetScore();
        }
        #endregion
        private System.Windows.Forms.CheckBox _cbIgnoreScore;
        #region 点数なし時の処理
        private void _cbIgnoreScore_CheckedChanged(object sender, System.EventArgs e)
        {
            SetScore();
        }
        #endregion
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.ComboBox _comMultiple;
        private System.Windows.Forms.Label _lCT;
        /// <summary>
        /// Date from the constructor, used for the master lookups and for every GetPrice call.
        /// </summary>
        private System.DateTime _dt;
        private void _comMultiple_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetScore();
        }
    }
}
