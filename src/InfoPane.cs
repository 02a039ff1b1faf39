/*
 * Shows one patient's summary: first-visit and insurance-check dates, day count, total score,
 * total bill, outstanding fee or deposit, and an error state, with three sub-panes above a
 * registered-patient count. SetPatientData passes the patient to the sub-panes. It then either
 * refreshes and starts a 2-second timer, or stops the timer and blanks the fields. Each tick
 * repeats UpdateView. ProfilePane has to be assigned before a refresh with a karte, because
 * UpdateView reads its error status. SetOption sizes the control for the sub-panes that settings
 * enable.
 */
using System.Windows.Forms;
using System.Drawing;

namespace GarreRen.AllaRa
{
    public class InfoPane : UserControl
    {
        private InfoControl _icInsuranceConfirmDate;
        private InfoControl _icStartDate;

        #region コンポーネント デザイナで生成されたコード
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer _timer;
        private DiseaseHistoryPane _dhp;
        private Panel _pa;
        private HouseCallPane _hcp;
        private NotesPane _np;
        private InfoControl _icBill;
        private InfoControl _icScore;
        private InfoControl _icDays;
        private InfoControl _icOutstandingFee;
        private InfoControl _icTotal;
        private int _cPatient = 0;

        public int PatientCount
        {
            get
            {
                return _cPatient;
            }
            set
            {
                // Writing the count refreshes the total field at once, whether or not any patient
                // data is set.
                _cPatient = value;

                SetTotal();
            }
        }
        private InfoControl _icError;
        private ProfilePane _pp;
        private PatientData _pd;

        public ProfilePane ProfilePane
        {
            get
            {
                return _pp;
            }
            set
            {
                _pp = value;
            }
        }

        #endregion コンポーネント デザイナで生成されたコード

        public InfoPane()
        {
            InitializeComponent();

            if (!this.DesignMode)
            {
                // Font size is 11 when Global.HasMeirio is true, otherwise 12.
                this.Font = Global.GetUIFont(Global.HasMeirio ? 11:12);

                _icError.SetErrorMode();
            }
        }

        /// <summary>
        /// 表示する情報の設定
        /// </summary>
        public void SetPatientData(PatientData pd)
        {
            _pd = pd;

            // The sub-panes get the value before the check, so they also receive null or a
            // karte-less patient.
            _dhp.SetPatientData(pd);
            _hcp.SetPatientData(pd);
            _np.SetPatientData(pd);

            // Both the patient and its Karte are required; otherwise the timer stops so ticks no
            // longer run, and the fields are blanked.
            if (_pd != null && _pd.Karte != null)
            {
                UpdateView();

                _timer.Start();
            }
            else
            {
                _timer.Stop();

                ClearData();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._timer = new System.Windows.Forms.Timer(this.components);
            this._pa = new System.Windows.Forms.Panel();
            this._np = new NotesPane();
            this._hcp = new HouseCallPane();
            this._dhp = new DiseaseHistoryPane();
            this._icError = new GarreRen.AllaRa.InfoControl();
            this._icTotal = new GarreRen.AllaRa.InfoControl();
            this._icOutstandingFee = new GarreRen.AllaRa.InfoControl();
            this._icBill = new GarreRen.AllaRa.InfoControl();
            this._icScore = new GarreRen.AllaRa.InfoControl();
            this._icDays = new GarreRen.AllaRa.InfoControl();
            this._icStartDate = new GarreRen.AllaRa.InfoControl();
            this._icInsuranceConfirmDate = new GarreRen.AllaRa.InfoControl();
            this._pa.SuspendLayout();
            this.SuspendLayout();
            // 
            // _timer
            // 
            this._timer.Interval = 2000;
            this._timer.Tick += new System.EventHandler(this._timer_Tick);
            // 
            // _pa
            // 
            this._pa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._pa.Controls.Add(this._np);
            this._pa.Controls.Add(this._hcp);
            this._pa.Controls.Add(this._dhp);
            this._pa.Location = new System.Drawing.Point(0, 20);
            this._pa.Name = "_pa";
            this._pa.Size = new System.Drawing.Size(1097, 60);
            this._pa.TabIndex = 3;
            // 
            // _np
            // 
            this._np.BackColor = System.Drawing.SystemColors.Window;
            this._np.Dock = System.Windows.Forms.DockStyle.Top;
            this._np.ForeColor = System.Drawing.SystemColors.WindowText;
            this._np.Location = new System.Drawing.Point(0, 40);
            this._np.Name = "_np";
            this._np.Size = new System.Drawing.Size(1097, 20);
            this._np.TabIndex = 2;
            // 
            // _hcp
            // 
            this._hcp.BackColor = System.Drawing.SystemColors.Window;
            this._hcp.Dock = System.Windows.Forms.DockStyle.Top;
            this._hcp.ForeColor = System.Drawing.SystemColors.WindowText;
            this._hcp.Location = new System.Drawing.Point(0, 20);
            this._hcp.Name = "_hcp";
            this._hcp.Size = new System.Drawing.Size(1097, 20);
            this._hcp.TabIndex = 1;
            // 
            // _dhp
            // 
            this._dhp.BackColor = System.Drawing.SystemColors.Window;
            this._dhp.Dock = System.Windows.Forms.DockStyle.Top;
            this._dhp.ForeColor = System.Drawing.SystemColors.WindowText;
            this._dhp.Location = new System.Drawing.Point(0, 0);
            this._dhp.Name = "_dhp";
            this._dhp.Size = new System.Drawing.Size(1097, 20);
            this._dhp.TabIndex = 0;
            // 
            // _icError
            // 
            this._icError.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            this._icError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._icError.BackColor = System.Drawing.SystemColors.Window;
            this._icError.ForeColor = System.Drawing.SystemColors.WindowText;
            this._icError.LabelWidth = 56;
            this._icError.Location = new System.Drawing.Point(446, 0);
            this._icError.Name = "_icError";
            this._icError.Padding = new System.Windows.Forms.Padding(1, 1, 0, 0);
            this._icError.Size = new System.Drawing.Size(638, 20);
            this._icError.TabIndex = 2;
            this._icError.Title = "エラー";
            // 
            // _icTotal
            // 
            this._icTotal.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this._icTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._icTotal.BackColor = System.Drawing.SystemColors.Window;
            this._icTotal.ForeColor = System.Drawing.SystemColors.WindowText;
            this._icTotal.LabelWidth = 110;
            this._icTotal.Location = new System.Drawing.Point(0, 80);
            this._icTotal.Name = "_icTotal";
            this._icTotal.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
            this._icTotal.Size = new System.Drawing.Size(184, 20);
            this._icTotal.TabIndex = 4;
            this._icTotal.Title = "患者登録人数";
            // 
            // _icOutstandingFee
            // 
            this._icOutstandingFee.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this._icOutstandingFee.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._icOutstandingFee.BackColor = System.Drawing.SystemColors.Window;
            this._icOutstandingFee.ForeColor = System.Drawing.SystemColors.WindowText;
            this._icOutstandingFee.LabelWidth = 80;
            this._icOutstandingFee.Location = new System.Drawing.Point(640, 80);
            this._icOutstandingFee.Name = "_icOutstandingFee";
            this._icOutstandingFee.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
            this._icOutstandingFee.Size = new System.Drawing.Size(447, 20);
            this._icOutstandingFee.TabIndex = 8;
            this._icOutstandingFee.Title = "未収金";
            // 
            // _icBill
            // 
            this._icBill.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this._icBill.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._icBill.BackColor = System.Drawing.SystemColors.Window;
            this._icBill.ForeColor = System.Drawing.SystemColors.WindowText;
            this._icBill.LabelWidth = 100;
            this._icBill.Location = new System.Drawing.Point(456, 80);
            this._icBill.Name = "_icBill";
            this._icBill.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
            this._icBill.Size = new System.Drawing.Size(184, 20);
            this._icBill.TabIndex = 7;
            this._icBill.Title = "合計負担金";
            // 
            // _icScore
            // 
            this._icScore.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this._icScore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._icScore.BackColor = System.Drawing.SystemColors.Window;
            this._icScore.ForeColor = System.Drawing.SystemColors.WindowText;
            this._icScore.LabelWidth = 80;
            this._icScore.Location = new System.Drawing.Point(296, 80);
            this._icScore.Name = "_icScore";
            this._icScore.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
            this._icScore.Size = new System.Drawing.Size(160, 20);
            this._icScore.TabIndex = 6;
            this._icScore.Title = "合計点数";
            // 
            // _icDays
            // 
            this._icDays.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this._icDays.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._icDays.BackColor = System.Drawing.SystemColors.Window;
            this._icDays.ForeColor = System.Drawing.SystemColors.WindowText;
            this._icDays.LabelWidth = 60;
            this._icDays.Location = new System.Drawing.Point(184, 80);
            this._icDays.Name = "_icDays";
            this._icDays.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
            this._icDays.Size = new System.Drawing.Size(112, 20);
            this._icDays.TabIndex = 5;
            this._icDays.Title = "実日数";
            // 
            // _icStartDate
            // 
            this._icStartDate.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            this._icStartDate.BackColor = System.Drawing.SystemColors.Window;
            this._icStartDate.ForeColor = System.Drawing.SystemColors.WindowText;
            this._icStartDate.LabelWidth = 80;
            this._icStartDate.Location = new System.Drawing.Point(0, 0);
            this._icStartDate.Name = "_icStartDate";
            this._icStartDate.Padding = new System.Windows.Forms.Padding(1, 1, 0, 0);
            this._icStartDate.Size = new System.Drawing.Size(192, 20);
            this._icStartDate.TabIndex = 0;
            this._icStartDate.Title = "(再)初診";
            // 
            // _icInsuranceConfirmDate
            // 
            this._icInsuranceConfirmDate.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            this._icInsuranceConfirmDate.BackColor = System.Drawing.SystemColors.Window;
            this._icInsuranceConfirmDate.ForeColor = System.Drawing.SystemColors.WindowText;
            this._icInsuranceConfirmDate.LabelWidth = 128;
            this._icInsuranceConfirmDate.Location = new System.Drawing.Point(192, 0);
            this._icInsuranceConfirmDate.Name = "_icInsuranceConfirmDate";
            this._icInsuranceConfirmDate.Padding = new System.Windows.Forms.Padding(1, 1, 0, 0);
            this._icInsuranceConfirmDate.Size = new System.Drawing.Size(254, 20);
            this._icInsuranceConfirmDate.TabIndex = 1;
            this._icInsuranceConfirmDate.Title = "保険証確認日";
            // 
            // InfoPane
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this._icError);
            this.Controls.Add(this._pa);
            this.Controls.Add(this._icTotal);
            this.Controls.Add(this._icOutstandingFee);
            this.Controls.Add(this._icBill);
            this.Controls.Add(this._icScore);
            this.Controls.Add(this._icDays);
            this.Controls.Add(this._icStartDate);
            this.Controls.Add(this._icInsuranceConfirmDate);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Name = "InfoPane";
            this.Size = new System.Drawing.Size(1087, 100);
            this._pa.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Fires every 2000 ms while started by SetPatientData.
        /// </summary>
        private void _timer_Tick(object sender, System.EventArgs e)
        {
            UpdateView();
        }

        private void UpdateView()
        {
            // A hidden control skips all work, sub-panes included, so fields keep their last
            // values until a tick arrives while visible.
            if (this.Visible)
            {
                _dhp.UpdateView();
                _hcp.UpdateView();
                _np.UpdateView();

                if (_pd != null && _pd.Karte != null)
                {
                    string sValue;

                    // A missing profile item falls back to default(DateTime).
                    ProfileItem pItem = _pd.Karte.Profiles.GetProfileItem("InsuranceCardConfirm", default(System.DateTime));
                    sValue = Util.DateStringFromObject(pItem.Value, "d");
                    // Each field is written only when its text differs, so a tick with unchanged
                    // data leaves it untouched.
                    if (sValue != _icInsuranceConfirmDate.Text)
                    {
                        _icInsuranceConfirmDate.SetText(sValue);
                    }
                    bool bError;
                    bool bUnknown;
                    _pp.GetErrorStatus(out bError, out bUnknown);
                    _icError.SetErrorState(bError, bUnknown);
                    sValue = Util.DateStringFromObject(_pd.Karte.GetFirstDate(), "d");
                    if (sValue != _icStartDate.Text)
                    {
                        _icStartDate.SetText(sValue);
                    }
                    // A count of 5 gives "5日".
                    sValue = (_pd.Karte.GetDays(Global.Now)).ToString() + "日";
                    if (sValue != _icDays.Text)
                    {
                        _icDays.SetText(sValue);
                    }

                    int iTotalScore;
                    int iTotalBill;
                    _pd.Karte.GetTotalFee(Global.Now, out iTotalScore, out iTotalBill);
                    // A score of 12345 gives "12,345点".
                    sValue = iTotalScore.ToString("#,##0") + "点";

                    if (sValue != _icScore.Text)
                    {
                        _icScore.SetText(sValue);
                    }
                    sValue = iTotalBill.ToString("#,##0") + "円";
                    if (sValue != _icBill.Text)
                    {
                        _icBill.SetText(sValue);
                    }

                    AccountInfo ai = _pd.Karte.GetLastAccountInfo();
                    sValue = "";
                    string sTitle = "未収金";
                    Color foreColor = this.ForeColor;
                    if (ai != null)
                    {
                        // The sign picks the display: 2000 shows "2,000円" in red under 未収金, and
                        // -1500 shows "1,500円" in blue under 預かり金. Zero keeps the control's color
                        // and title and shows "0円". With no account info the text is empty.
                        int iFee = ai.OutstandingFee;
                        sValue = System.Math.Abs(iFee).ToString("#,##0") + "円";
                        if (iFee > 0)
                        {
                            foreColor = Color.Red;
                        }
                        else
                        if (iFee < 0)
                        {
                            foreColor = Color.Blue;
                            sTitle = "預かり金";
                        }
                    }

                    if (sTitle != _icOutstandingFee.Title)
                    {
                        _icOutstandingFee.Title = sTitle;
                    }
                    // The color is set on every refresh, unlike the text and title.
                    _icOutstandingFee.SetColor(foreColor);
                    if (sValue != _icOutstandingFee.Text)
                    {
                        _icOutstandingFee.SetText(sValue);
                    }

                    SetTotal();
                }
                else
                {
                    // Reached when the karte disappears while the timer runs; each later visible
                    // tick clears again.
                    ClearData();
                }
            }
        }

        /// <summary>
        /// 合計の設定
        /// </summary>
        private void SetTotal()
        {
            string sValue = _cPatient.ToString("#,##0") + "人";

            if (sValue != _icTotal.Text)
            {
                _icTotal.SetText(sValue);
            }
        }

        /// <summary>
        /// _icTotal, and the outstanding-fee title and color, are left as they are.
        /// </summary>
        private void ClearData()
        {
            _icInsuranceConfirmDate.SetText("");
            _icStartDate.SetText("");
            _icDays.SetText("");
            _icScore.SetText("");
            _icBill.SetText("");
            _icOutstandingFee.SetText("");
            _icError.SetErrorState(false, false);
        }

        /// <summary>
        /// どのペインを見るかの設定
        /// </summary>
        public int SetOption()
        {
            int iCount = 0;

            // The assignment sets Visible and yields the setting's value, so the count follows the
            // settings.
            if ((_dhp.Visible = Global.Setting.ShowDiseasePane))
            {
                iCount++;
            }
            if ((_hcp.Visible = Global.Setting.ShowHouseCallPane))
            {
                iCount++;
            }
            if ((_np.Visible = Global.Setting.ShowNotesPane))
            {
                iCount++;
            }
            // Each visible pane is 20 px tall. For example, two panes give 40.
            _pa.Height = iCount * 20;

            // The extra 40 covers the 20-px top row and the 20-px bottom row of fields, so two
            // panes return 80.
            return _pa.Height + 40;
        }
    }
}
