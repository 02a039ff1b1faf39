/*
 * Drives a periodontal treatment chart. The user control has three tabs: the basic course up to
 * the sixth examination, examinations from the sixth on, and SPT. SetProgress stores a
 * PTreatmentProgress, uses Clear to grey and disable every button and list in the three tab
 * panels, uses SetControlState to re-enable the controls for the current stage, and then picks the
 * tab. SetHistory should run after SetProgress: it frames completed steps in salmon and appends
 * examination dates to button texts that only SetControlState rewrites. Clicks and list selections
 * go out through the public EventHandler fields, and the examination buttons add an
 * ExamineEventArgs telling subscribers whether to start anew or jump back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    /// <summary>
    /// A grey SystemColors.Control background doubles as state: Clear and SetControlState give it
    /// to done or unavailable steps, and _btnExamine_Click reads it to tell a past examination from
    /// the current one.
    /// </summary>
    public class PActivityPaneG1 : UserControl, IPActivityPane
    {
        /// <summary>
        /// The Line controls are placed in InitializeComponent and are not read or changed anywhere
        /// else in this class.
        /// </summary>
        private Line _l19;
        private EffectiveButton _btnExamine6;
        private Line _l17;
        private EffectiveButton _btnSpecialMedicine3;
        private EffectiveButton _btnExamine5;
        private Line _l9;
        private Line _l51;
        private Line _l41;
        private EffectiveButton _btnSpecialMedicine2;
        private Line _l11;
        private EffectiveButton _btnExamine4;
        private Line _l8;
        private EffectiveButton _btnSpecialMedicine1;
        private EffectiveButton _btnExamine3;
        private Line _l5;
        private Line _l4;
        private EffectiveButton _btnReScaling;
        private EffectiveButton _btnExamine2;
        private Line _l2;
        private EffectiveButton _btnScaling;
        private Line _l1;
        private EffectiveButton _btnExamine1;
        private EffectiveButton _btnSRP;
        private EffectiveButton _btnPCur;
        /// <summary>
        /// InitializeComponent never creates this container, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// 歯周検査ボタンがクリックされた
        /// </summary>
        public EventHandler ExamineClicked;
        /// <summary>
        /// 指導料ボタンがクリックされた
        /// </summary>
        public EventHandler ConsultancyFeeClicked;
        /// <summary>
        /// スケーリングがクリックされた
        /// </summary>
        public EventHandler ScalingClicked;
        /// <summary>
        /// SRPがクリックされた
        /// </summary>
        public EventHandler SRPClicked;
        /// <summary>
        /// PCurがクリックされた
        /// </summary>
        public EventHandler PCurClicked;
        /// <summary>
        /// 再SCがクリックされた
        /// </summary>
        public EventHandler ReScalingClicked;
        /// <summary>
        /// 再SRPがクリックされた
        /// </summary>
        public EventHandler ReSRPClicked;
        /// <summary>
        /// 再PCurがクリックされた
        /// </summary>
        public EventHandler RePCurClicked;
        /// <summary>
        /// 特定薬剤がクリックされた
        /// </summary>
        public EventHandler SpecailMedicineClicked;
        /// <summary>
        /// 訪問指導がクリックされた
        /// </summary>
        public EventHandler HouseCallClicked;
        /// <summary>
        /// SPTがクリックされた
        /// </summary>
        public EventHandler SPTClicked;
        /// <summary>
        /// 歯周外科手術が選択された
        /// </summary>
        public EventHandler SurgicalOperationClicked;
        /// <summary>
        /// SPT精密検査
        /// </summary>
        public EventHandler SPTExamineClicked;
        /// <summary>
        /// SPTで行う処置
        /// </summary>
        public EventHandler SPTSurgicalOperationClicked;
        /// <summary>
        /// 歯周基本治療処置が選択された。
        /// </summary>
        public EventHandler BasicTreatmentClicked;

        private Line _l111;
        private Line _l151;
        private EffectiveButton _btnConsultancyFee;
        /// <summary>
        /// These lists sit after the third, fourth and fifth examinations, and SetHistory4 to
        /// SetHistory6 colour them when the history's SurgicalOperation is 3, 4 or 5.
        /// </summary>
        private ComboBox _comSurgicalOperation1;
        private ComboBox _comSurgicalOperation2;
        private ComboBox _comSurgicalOperation3;
        private ExtendedLabel _la;
        private EffectiveButton _btnHouseCall;
        private Line _l42;
        private Line _l52;
        /// <summary>
        /// _comSRPCur1 to _comSRPCur3 and _comSRPCurExt are filled by SetBasicTreamtment, whose
        /// first item is a heading that the selection handler ignores.
        /// </summary>
        private ComboBox _comSRPCur1;
        private Line line2;
        private Line line5;
        private Line line6;
        private Line line7;
        private Line line8;
        private Line line9;
        private Line line11;
        private ComboBox _comSRPCur2;
        private Line line13;
        private Line line14;
        private Line line15;
        private Line line17;
        private ComboBox _comSRPCur3;
        /// <summary>
        /// _pa1 (basic tab), _pa2 (extended tab) and _pa3 (SPT tab) are the only containers Clear
        /// walks, so controls placed outside them are never reset.
        /// </summary>
        private Panel _pa1;
        private Panel _pa3;
        private Line line12;
        private Line line18;
        private EffectiveButton _btnSPTExamine1;
        private EffectiveButton _btnSPT;
        private EffectiveButton _btnSPTExamine2;
        private Line line19;
        private ComboBox _comSurgicalOperationSPT;
        private EffectiveButton _btnConsultancyFeeSPT;
        /// <summary>
        /// SetProgress switches this tab control to the tab that matches the progress.
        /// </summary>
        private TabControl _tc;
        private TabPage _tpBasic;
        private TabPage _tpSPT;
        private TabPage _tpExt;
        private Panel _pa2;
        private EffectiveButton _btnExamineExt;
        private EffectiveButton _btnSpecialMedicineExt;
        private Line line27;
        private Line line31;
        private ComboBox _comSRPCurExt;
        private Line line36;
        private ComboBox _comSurgicalOperationExt;

        public PActivityPaneG1()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The first list offers plain SRP/PCur instead of the redo pair only under the
            // condition SetControlState uses at examination count 3: a non-empty progress with no
            // SPT visit and both SRP and PCur OK. The other three lists always get the redo pair.
            SetBasicTreamtment(_comSRPCur1, !(!_ptp.IsEmpty && _ptp.SPTCount == 0 && _ptp.ExamineCount == 3 && _ptp.SRP == PTreatmentState.OK && _ptp.PCur == PTreatmentState.OK));
            SetBasicTreamtment(_comSRPCur2,true);
            SetBasicTreamtment(_comSRPCur3,true);
            SetBasicTreamtment(_comSRPCurExt,true);

        }

        /// <summary>
        /// Holds the progress last passed to SetProgress. OnLoad, SetBasicTreamtment and the
        /// examination click handler read it, so it must be assigned before SetControlState runs.
        /// </summary>
        PTreatmentProgress _ptp;
        /// <summary>
        /// 状態の設定
        /// </summary>
        /// <param name="ptp"></param>
        public void SetProgress(PTreatmentProgress ptp)
        {
            // This is assigned before anything else because SetBasicTreamtment, which
            // SetControlState calls, reads _ptp rather than the parameter.
            _ptp = ptp;
            // Clear greys and disables everything first, so SetControlState only has to switch on
            // what the current stage allows.
            this.Clear();
            this.SetControlState(ptp);
            // Each non-empty list goes back to its first entry. Empty lists are skipped because
            // setting SelectedIndex 0 on a ComboBox with no items throws
            // ArgumentOutOfRangeException.
            if (_comSurgicalOperation1.Items.Count > 0)
            {
                _comSurgicalOperation1.SelectedIndex = 0;
            }
            if (_comSurgicalOperation2.Items.Count > 0)
            {
                _comSurgicalOperation2.SelectedIndex = 0;
            }
            if (_comSurgicalOperation3.Items.Count > 0)
            {
                _comSurgicalOperation3.SelectedIndex = 0;
            }
            if (_comSurgicalOperationExt.Items.Count > 0)
            {
                _comSurgicalOperationExt.SelectedIndex = 0;
            }

            if (_comSRPCur1.Items.Count > 0)
            {
                _comSRPCur1.SelectedIndex = 0;
            }
            if (_comSRPCur2.Items.Count > 0)
            {
                _comSRPCur2.SelectedIndex = 0;
            }
            if (_comSRPCur3.Items.Count > 0)
            {
                _comSRPCur3.SelectedIndex = 0;
            }
            if (_comSRPCurExt.Items.Count > 0)
            {
                _comSRPCurExt.SelectedIndex = 0;
            }

            if (_comSurgicalOperationSPT.Items.Count > 0)
            {
                _comSurgicalOperationSPT.SelectedIndex = 0;
            }

            // Any SPT visit selects the SPT tab. Otherwise six or more examinations open the
            // extended tab: ExamineCount 6 with SPTCount 0 gives _tpExt, and ExamineCount 5 gives
            // _tpBasic.
            if (ptp.SPTCount > 0)
            {
                _tc.SelectedTab = _tpSPT;
            }
            else
            {
                _tc.SelectedTab = ptp.ExamineCount >= 6 ? _tpExt : _tpBasic;
            }
        }
        /// <summary>
        /// The number of recorded examination dates picks the deepest SetHistoryN, and each one
        /// calls the one below it. Four dates therefore frame examinations 1 to 4 plus whatever
        /// those stages record. Counts above six go to SetHistoryExt, and zero frames nothing.
        /// </summary>
        public void SetHistory(PTreatmentHistory ph)
        {
            switch (ph.ExamineDateList.Count)
            {
                case 1: SetHistory1(ph); break;
                case 2: SetHistory2(ph); break;
                case 3: SetHistory3(ph); break;
                case 4: SetHistory4(ph); break;
                case 5: SetHistory5(ph); break;
                case 6: SetHistory6(ph); break;
                case 0: break;
                default: SetHistoryExt(ph); break;
            }
            // The date suffixes are appended rather than assigned, so a second SetHistory call
            // without a SetProgress in between adds each date a second time.
            Button[] btns = new Button[] { _btnExamine1, _btnExamine2, _btnExamine3, _btnExamine4, _btnExamine5, _btnExamine6 };
            for (int i = 0; i < Math.Min(6,ph.ExamineDateList.Count); i++)
            {
                // Each element is unboxed as a DateTime. A value with Ticks 0 (DateTime.MinValue)
                // counts as no date and adds nothing; "m" is the standard month-day pattern.
                DateTime d = (DateTime)ph.ExamineDateList[i];
                if (d.Ticks > 0)
                {
                    btns[i].Text += " " + d.ToString("m");
                }
            }
            // From six dates on, the extended button also shows the latest date. With eight dates,
            // dates 1 to 6 go on the six basic buttons and date 8 goes on _btnExamineExt.
            if (ph.ExamineDateList.Count >= 6)
            {
                DateTime dt = (DateTime)ph.ExamineDateList[ph.ExamineDateList.Count - 1];
                if (dt.Ticks > 0)
                {
                    _btnExamineExt.Text += " " + dt.ToString("m");
                }
            }

        }
        private void SetHistory1(PTreatmentHistory ph)
        {
            _btnExamine1.FrameColor = Color.Salmon;
        }
        private void SetHistory2(PTreatmentHistory ph)
        {
            Color c = Color.Salmon;
            SetHistory1(ph);
            _btnExamine2.FrameColor = c;
            if (ph.Scaling == PTreatmentState.Done)
            {
                _btnScaling.FrameColor = c;
            }
        }
        private void SetHistory3(PTreatmentHistory ph)
        {
            Color c = Color.Salmon;
            SetHistory2(ph);
            _btnExamine3.FrameColor = c;
            if (ph.PCur == PTreatmentState.Done)
            {
                _btnPCur.FrameColor = c;
            }
            if (ph.SRP == PTreatmentState.Done)
            {
                _btnSRP.FrameColor = c;
            }
            // A done SRP or PCur suppresses the re-scaling frame, so re-scaling is framed only
            // when it was the sole treatment recorded for this stage.
            if (ph.ReScaling == PTreatmentState.Done && ph.PCur != PTreatmentState.Done && ph.SRP != PTreatmentState.Done)
            {
                _btnReScaling.FrameColor = c;
            }
        }
        private void SetHistory4(PTreatmentHistory ph)
        {
            Color c = Color.Salmon;
            SetHistory3(ph);
            _btnExamine4.FrameColor = c;
            // Stage numbers here count finished examinations: 3 is the row between the third and
            // fourth examination, which holds _btnSpecialMedicine1 and _comSurgicalOperation1.
            if (ph.SpecailMedicineStage.Contains(3))
            {
                _btnSpecialMedicine1.FrameColor = c;
            }
            if (ph.SurgicalOperation == 3)
            {
                // A list is marked through BackColor because ComboBox has no FrameColor.
                _comSurgicalOperation1.BackColor = c;
            }
        }
        private void SetHistory5(PTreatmentHistory ph)
        {
            Color c = Color.Salmon;
            SetHistory4(ph);
            _btnExamine5.FrameColor = c;
            if (ph.SpecailMedicineStage.Contains(4))
            {
                _btnSpecialMedicine2.FrameColor = c;
            }
            if (ph.SurgicalOperation == 4)
            {
                _comSurgicalOperation2.BackColor = c;
            }
        }
        private void SetHistory6(PTreatmentHistory ph)
        {
            Color c = Color.Salmon;
            SetHistory5(ph);
            _btnExamine6.FrameColor = c;
            if (ph.SpecailMedicineStage.Contains(5))
            {
                _btnSpecialMedicine3.FrameColor = c;
            }
            if (ph.SurgicalOperation == 5)
            {
                _comSurgicalOperation3.BackColor = c;
            }
        }
        /// <summary>
        /// Beyond six examinations nothing more is framed; the extended tab only gets its date
        /// suffix in SetHistory.
        /// </summary>
        private void SetHistoryExt(PTreatmentHistory ph)
        {
            SetHistory6(ph);
        }

        /// <summary>
        /// ボタンをクリアにする
        /// </summary>
        public void Clear()
        {
            // All three tab panels are reset whatever the current mode, and Invalidate(true)
            // repaints the children as well.
            this.Clear(_pa1);
            this.Clear(_pa2);
            this.Clear(_pa3);
            this.Invalidate(true);
        }
        /// <summary>
        /// Matches by exact type through GetType equality, so subclasses of EffectiveButton or
        /// ComboBox are skipped, and only direct children of the panel are visited.
        /// </summary>
        private void Clear(Panel pa)
        {
            for (int i = 0; i < pa.Controls.Count; i++)
            {
                if (pa.Controls[i].GetType() == typeof(EffectiveButton))
                {
                    // The designer colour is stored in Tag on the first call only. Later calls
                    // find Tag already set and keep that original colour, which SetControlState
                    // restores for OK steps.
                    if (pa.Controls[i].Tag == null)
                    {
                        pa.Controls[i].Tag = pa.Controls[i].BackColor;
                    }
                    ((EffectiveButton)pa.Controls[i]).FrameColor = Color.Empty;
                    pa.Controls[i].BackColor = SystemColors.Control;
                    pa.Controls[i].Enabled = false;
                }
                else if (pa.Controls[i].GetType() == typeof(ComboBox))
                {
                    // ComboBoxes get no Tag, so SetControlState has no colour to restore for them
                    // and an OK list keeps this grey background.
                    pa.Controls[i].BackColor = SystemColors.Control;
                    pa.Controls[i].Enabled = false;
                }
            }
        }

        /// <summary>
        /// 選択肢を反映する
        /// </summary>
        public void SetSurgicalOperationList(object[] strs)
        {
            // The four chart lists are emptied before all five lists receive the same item
            // objects. SetProgress later selects index 0 in any list that has items.
            _comSurgicalOperation1.Items.Clear();
            _comSurgicalOperation2.Items.Clear();
            _comSurgicalOperation3.Items.Clear();
            _comSurgicalOperationExt.Items.Clear();
            _comSurgicalOperation1.Items.AddRange(strs);
            _comSurgicalOperation2.Items.AddRange(strs);
            _comSurgicalOperation3.Items.AddRange(strs);
            _comSurgicalOperationExt.Items.AddRange(strs);
            _comSurgicalOperationSPT.Items.AddRange(strs);
        }

        /// <summary>
        /// Rebuilds a treatment list in this order: the heading, then either the redo pair
        /// (再SRP/再PCur) or the first-time pair (SRP/PCur), then 再SC. The item texts must match the
        /// case labels in _comSRPCur_SelectedIndexChanged exactly, because dispatch there is by
        /// text.
        /// </summary>
        private void SetBasicTreamtment(ComboBox com,bool bRedo)
        {
            com.Items.Clear();
            com.Items.Add("歯周基本治療");
            if (bRedo)
            {
                com.Items.Add("再SRP");
                com.Items.Add("再PCur");
            }
            else
            {
                com.Items.Add("SRP");
                com.Items.Add("PCur");
            }
            com.Items.Add("再SC");
            // The "歯周基本治療処置" item is added only when the current progress allows basic treatment.
            // At OnLoad _ptp still holds its default (No), so the lists built there never contain it.
            if (_ptp.BasicTreatment == PTreatmentState.OK)
            {
                 com.Items.Add("歯周基本治療処置");
            }
            // Selecting the heading raises SelectedIndexChanged, but the handler ignores index 0,
            // so rebuilding a list raises no treatment event.
            com.SelectedIndex = 0;
        }

        /// <summary>
        /// Past examinations are set Done with bDisable false, which leaves them grey but clickable
        /// so a click counts as a jump back. The current stage's controls follow the progress
        /// states with bDisable true, so No or Done disables them.
        /// </summary>
        private void SetControlState(PTreatmentProgress ptp)
        {
            Button[] btns = new Button[] { _btnExamine1, _btnExamine2, _btnExamine3, _btnExamine4, _btnExamine5, _btnExamine6 };
            _btnHouseCall.Enabled = ptp.IsHouseCall;
            for (int i = 0; i < 6; i++)
            {
                string s = "歯周組織検査(" + (i+1).ToString() + "回目)";
                btns[i].Text = s;
                // Examination buttons stay enabled only for an empty progress. Otherwise the
                // switch below re-enables the ones the current stage needs.
                btns[i].Enabled = ptp.IsEmpty;
            }
            _btnExamineExt.Text = "歯周組織検査";
            // For example, ExamineCount 7 makes the label 歯周組織検査(7回目).
            if(ptp.ExamineCount >= 6)
            {
                _btnExamineExt.Text += "(" + ptp.ExamineCount.ToString() + "回目)";
            }
            // With an empty progress only the first examination is activated, in its designer
            // colour, and every other control stays as Clear left it.
            if (ptp.IsEmpty)
            {
                this.SetControlState(_btnExamine1, PTreatmentState.OK, false);
                return;
            }
            //指導料・その他は最優先で制御
            SetControlState(_btnConsultancyFee, ptp.ConsultancyFee, true);
            if (ptp.SPTCount > 0)
            {
                //SPTモードの場合
                SetControlState(_btnConsultancyFeeSPT, ptp.ConsultancyFee, true);
                SetControlState(_btnSPT, ptp.SPT, true);
                SetControlState(_btnSPTExamine1, ptp.Examine, true);
                SetControlState(_btnSPTExamine2, ptp.Examine2, true);
                SetControlState(_comSurgicalOperationSPT, ptp.SurgicalOperation, true);

            }
            else
            {
                //基本モードの場合
                SetControlState(_btnSPT, ptp.SPT, true);

                // ExamineCount is the number of finished examinations, so count n activates
                // examination n+1 and the treatments between n and n+1. Count 5 also enables the
                // extended button, and counts from 6 up use only the extended tab.
                switch (ptp.ExamineCount)
                {
                    case 0: SetControlState(_btnExamine1, ptp.Examine, true); break;
                    case 1:
                        SetControlState(_btnExamine1, PTreatmentState.Done, false);
                        SetControlState(_btnExamine2, ptp.Examine, true);
                        SetControlState(_btnScaling, ptp.Scaling, true);
                        break;
                    case 2:
                        SetControlState(_btnExamine1, PTreatmentState.Done, false);
                        SetControlState(_btnExamine2, PTreatmentState.Done, false);
                        SetControlState(_btnExamine3, ptp.Examine, true);
                        SetControlState(_btnReScaling, ptp.ReScaling, true);
                        SetControlState(_btnSRP, ptp.SRP, true);
                        SetControlState(_btnPCur, ptp.PCur, true);
                        break;
                    case 3:
                        SetControlState(_btnExamine1, PTreatmentState.Done, false);
                        SetControlState(_btnExamine2, PTreatmentState.Done, false);
                        SetControlState(_btnExamine3, PTreatmentState.Done, false);
                        SetControlState(_btnExamine4, ptp.Examine, true);
                        PTreatmentState bt1 = ptp.ReSRP;
                        // If both SRP and PCur are still OK, the list offers them without the redo
                        // prefix and is forced to OK. Otherwise it offers the redo pair and
                        // follows ReSRP.
                        if (ptp.SRP == PTreatmentState.OK && ptp.PCur == PTreatmentState.OK)
                        {
                            SetBasicTreamtment(_comSRPCur1,false);
                            bt1 = PTreatmentState.OK;
                        }
                        else
                        {
                            SetBasicTreamtment(_comSRPCur1,true);
                        }
                        SetControlState(_comSRPCur1, bt1, true);
                        SetControlState(_btnSpecialMedicine1, ptp.SpecailMedicine, true);
                        SetControlState(_comSurgicalOperation1, ptp.SurgicalOperation, true);
                        break;
                    case 4:
                        SetControlState(_btnExamine1, PTreatmentState.Done, false);
                        SetControlState(_btnExamine2, PTreatmentState.Done, false);
                        SetControlState(_btnExamine3, PTreatmentState.Done, false);
                        SetControlState(_btnExamine4, PTreatmentState.Done, false);
                        SetControlState(_btnExamine5, ptp.Examine, true);
                        SetControlState(_btnSpecialMedicine2, ptp.SpecailMedicine, true);
                        SetBasicTreamtment(_comSRPCur2, true);
                        SetControlState(_comSRPCur2, ptp.ReSRP, true);
                        SetControlState(_comSurgicalOperation2, ptp.SurgicalOperation, true);
                        break;
                    case 5:
                        SetControlState(_btnExamine1, PTreatmentState.Done, false);
                        SetControlState(_btnExamine2, PTreatmentState.Done, false);
                        SetControlState(_btnExamine3, PTreatmentState.Done, false);
                        SetControlState(_btnExamine4, PTreatmentState.Done, false);
                        SetControlState(_btnExamine5, PTreatmentState.Done, false);
                        SetControlState(_btnExamine6, ptp.Examine, true);
                        SetControlState(_btnSpecialMedicine3, ptp.SpecailMedicine, true);
                        SetBasicTreamtment(_comSRPCur3,true);
                        SetControlState(_comSRPCur3, ptp.ReSRP, true);
                        SetControlState(_comSurgicalOperation3, ptp.SurgicalOperation, true);
                        SetControlState(_btnExamineExt, PTreatmentState.OK, false);
                        break;
                    // Every extended-tab control is set OK here, so each is enabled whatever the
                    // progress states say.
                    default:
                        SetControlState(_btnExamineExt, PTreatmentState.OK, false);
                        SetControlState(_btnSpecialMedicineExt, PTreatmentState.OK, true);
                        SetBasicTreamtment(_comSRPCurExt,true);
                        SetControlState(_comSRPCurExt, PTreatmentState.OK, false);
                        SetControlState(_comSurgicalOperationExt, PTreatmentState.OK, false);
                        break;
                }
            }
        }
        /// <summary>
        /// 文脈に応じてボタンを有効化もしくは無効化する
        /// </summary>
        /// <param name="c"></param>
        /// <param name="pts"></param>
        /// <param name="bDisable"></param>
        private void SetControlState(Control c, PTreatmentState pts, bool bDisable)
        {
            // No and Done grey the control, and bDisable decides whether it also becomes
            // unclickable. OK restores the colour Clear saved in Tag and enables the control. Any
            // other state leaves the control as Clear set it.
            switch (pts)
            {
                case PTreatmentState.No:
                case PTreatmentState.Done:
                    c.BackColor = SystemColors.Control;
                    c.Enabled = !bDisable;
                    break;
                case PTreatmentState.OK:
                    if (c.Tag != null)
                    {
                        c.BackColor = (Color)c.Tag;
                    }
                    c.Enabled = true;
                    break;
            }
        }

        #region Windows フォーム デザイナ生成のコード
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three tab panels, positions the buttons, lists and connector lines, and wires
        /// each Click and SelectedIndexChanged to the handlers below. _btnHouseCall and the three
        /// SPT buttons start enabled, while the other buttons start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this._comSurgicalOperation1 = new ComboBox();
            this._comSurgicalOperation2 = new ComboBox();
            this._comSurgicalOperation3 = new ComboBox();
            this._comSRPCur1 = new ComboBox();
            this._comSRPCur2 = new ComboBox();
            this._comSRPCur3 = new ComboBox();
            this._pa1 = new Panel();
            this._btnSRP = new EffectiveButton();
            this.line15 = new Line();
            this._btnPCur = new EffectiveButton();
            this._btnExamine1 = new EffectiveButton();
            this.line17 = new Line();
            this._l1 = new Line();
            this._btnScaling = new EffectiveButton();
            this.line14 = new Line();
            this._l2 = new Line();
            this.line13 = new Line();
            this._btnExamine2 = new EffectiveButton();
            this.line9 = new Line();
            this._btnReScaling = new EffectiveButton();
            this._l4 = new Line();
            this.line11 = new Line();
            this._l5 = new Line();
            this._btnExamine3 = new EffectiveButton();
            this.line8 = new Line();
            this._btnSpecialMedicine1 = new EffectiveButton();
            this.line7 = new Line();
            this._l8 = new Line();
            this.line6 = new Line();
            this._btnExamine4 = new EffectiveButton();
            this.line5 = new Line();
            this._l11 = new Line();
            this.line2 = new Line();
            this._btnSpecialMedicine2 = new EffectiveButton();
            this._l41 = new Line();
            this._l52 = new Line();
            this._l51 = new Line();
            this._l42 = new Line();
            this._l9 = new Line();
            this._btnHouseCall = new EffectiveButton();
            this._btnExamine5 = new EffectiveButton();
            this._btnSpecialMedicine3 = new EffectiveButton();
            this._l17 = new Line();
            this._btnExamine6 = new EffectiveButton();
            this._l19 = new Line();
            this._btnConsultancyFee = new EffectiveButton();
            this._l111 = new Line();
            this._l151 = new Line();
            this._pa3 = new Panel();
            this._btnConsultancyFeeSPT = new EffectiveButton();
            this.line12 = new Line();
            this.line18 = new Line();
            this._btnSPTExamine1 = new EffectiveButton();
            this._btnSPT = new EffectiveButton();
            this._btnSPTExamine2 = new EffectiveButton();
            this.line19 = new Line();
            this._comSurgicalOperationSPT = new ComboBox();
            this._tc = new TabControl();
            this._tpBasic = new TabPage();
            this._tpExt = new TabPage();
            this._pa2 = new Panel();
            this._btnExamineExt = new EffectiveButton();
            this._btnSpecialMedicineExt = new EffectiveButton();
            this.line27 = new Line();
            this.line31 = new Line();
            this._comSRPCurExt = new ComboBox();
            this.line36 = new Line();
            this._comSurgicalOperationExt = new ComboBox();
            this._tpSPT = new TabPage();
            this._la = new ExtendedLabel();
            this._pa1.SuspendLayout();
            this._pa3.SuspendLayout();
            this._tc.SuspendLayout();
            this._tpBasic.SuspendLayout();
            this._tpExt.SuspendLayout();
            this._pa2.SuspendLayout();
            this._tpSPT.SuspendLayout();
            this.SuspendLayout();
            //
            // _comSurgicalOperation1
            //
            this._comSurgicalOperation1.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comSurgicalOperation1.Location = new Point(247, 182);
            this._comSurgicalOperation1.Name = "_comSurgicalOperation1";
            this._comSurgicalOperation1.Size = new Size(128, 20);
            this._comSurgicalOperation1.TabIndex = 47;
            this._comSurgicalOperation1.SelectedIndexChanged += new EventHandler(this._comSurgicalOperation_SelectedIndexChanged);
            //
            // _comSurgicalOperation2
            //
            this._comSurgicalOperation2.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comSurgicalOperation2.Location = new Point(247, 278);
            this._comSurgicalOperation2.Name = "_comSurgicalOperation2";
            this._comSurgicalOperation2.Size = new Size(128, 20);
            this._comSurgicalOperation2.TabIndex = 52;
            this._comSurgicalOperation2.SelectedIndexChanged += new EventHandler(this._comSurgicalOperation_SelectedIndexChanged);
            //
            // _comSurgicalOperation3
            //
            this._comSurgicalOperation3.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comSurgicalOperation3.Location = new Point(247, 374);
            this._comSurgicalOperation3.Name = "_comSurgicalOperation3";
            this._comSurgicalOperation3.Size = new Size(128, 20);
            this._comSurgicalOperation3.TabIndex = 57;
            this._comSurgicalOperation3.SelectedIndexChanged += new EventHandler(this._comSurgicalOperation_SelectedIndexChanged);
            //
            // _comSRPCur1
            //
            this._comSRPCur1.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comSRPCur1.Location = new Point(113, 182);
            this._comSRPCur1.Name = "_comSRPCur1";
            this._comSRPCur1.Size = new Size(128, 20);
            this._comSRPCur1.TabIndex = 46;
            this._comSRPCur1.SelectedIndexChanged += new EventHandler(this._comSRPCur_SelectedIndexChanged);
            //
            // _comSRPCur2
            //
            this._comSRPCur2.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comSRPCur2.Location = new Point(113, 278);
            this._comSRPCur2.Name = "_comSRPCur2";
            this._comSRPCur2.Size = new Size(128, 20);
            this._comSRPCur2.TabIndex = 51;
            this._comSRPCur2.SelectedIndexChanged += new EventHandler(this._comSRPCur_SelectedIndexChanged);
            //
            // _comSRPCur3
            //
            this._comSRPCur3.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comSRPCur3.Location = new Point(113, 374);
            this._comSRPCur3.Name = "_comSRPCur3";
            this._comSRPCur3.Size = new Size(128, 20);
            this._comSRPCur3.TabIndex = 56;
            this._comSRPCur3.SelectedIndexChanged += new EventHandler(this._comSRPCur_SelectedIndexChanged);
            //
            // _pa1
            //
            this._pa1.BackColor = SystemColors.Control;
            this._pa1.Controls.Add(this._btnSRP);
            this._pa1.Controls.Add(this.line15);
            this._pa1.Controls.Add(this._btnPCur);
            this._pa1.Controls.Add(this._btnExamine1);
            this._pa1.Controls.Add(this.line17);
            this._pa1.Controls.Add(this._l1);
            this._pa1.Controls.Add(this._comSRPCur3);
            this._pa1.Controls.Add(this._btnScaling);
            this._pa1.Controls.Add(this.line14);
            this._pa1.Controls.Add(this._l2);
            this._pa1.Controls.Add(this.line13);
            this._pa1.Controls.Add(this._btnExamine2);
            this._pa1.Controls.Add(this.line9);
            this._pa1.Controls.Add(this._btnReScaling);
            this._pa1.Controls.Add(this._l4);
            this._pa1.Controls.Add(this.line11);
            this._pa1.Controls.Add(this._l5);
            this._pa1.Controls.Add(this._comSRPCur2);
            this._pa1.Controls.Add(this._btnExamine3);
            this._pa1.Controls.Add(this.line8);
            this._pa1.Controls.Add(this._btnSpecialMedicine1);
            this._pa1.Controls.Add(this.line7);
            this._pa1.Controls.Add(this._l8);
            this._pa1.Controls.Add(this.line6);
            this._pa1.Controls.Add(this._btnExamine4);
            this._pa1.Controls.Add(this.line5);
            this._pa1.Controls.Add(this._l11);
            this._pa1.Controls.Add(this.line2);
            this._pa1.Controls.Add(this._btnSpecialMedicine2);
            this._pa1.Controls.Add(this._comSRPCur1);
            this._pa1.Controls.Add(this._l41);
            this._pa1.Controls.Add(this._l52);
            this._pa1.Controls.Add(this._l51);
            this._pa1.Controls.Add(this._l42);
            this._pa1.Controls.Add(this._l9);
            this._pa1.Controls.Add(this._btnHouseCall);
            this._pa1.Controls.Add(this._btnExamine5);
            this._pa1.Controls.Add(this._comSurgicalOperation3);
            this._pa1.Controls.Add(this._btnSpecialMedicine3);
            this._pa1.Controls.Add(this._comSurgicalOperation2);
            this._pa1.Controls.Add(this._l17);
            this._pa1.Controls.Add(this._comSurgicalOperation1);
            this._pa1.Controls.Add(this._btnExamine6);
            this._pa1.Controls.Add(this._l19);
            this._pa1.Controls.Add(this._btnConsultancyFee);
            this._pa1.Controls.Add(this._l111);
            this._pa1.Controls.Add(this._l151);
            this._pa1.Dock = DockStyle.Fill;
            this._pa1.Location = new Point(3, 3);
            this._pa1.Name = "_pa1";
            this._pa1.Size = new Size(387, 456);
            this._pa1.TabIndex = 1;
            //
            // _btnSRP
            //
            this._btnSRP.BackColor = Color.LightCyan;
            this._btnSRP.Enabled = false;
            this._btnSRP.Font = new Font("メイリオ", 9F);
            this._btnSRP.FrameColor = Color.Empty;
            this._btnSRP.Location = new Point(3, 99);
            this._btnSRP.Name = "_btnSRP";
            this._btnSRP.Size = new Size(104, 24);
            this._btnSRP.TabIndex = 41;
            this._btnSRP.Text = "SRP";
            this._btnSRP.UseVisualStyleBackColor = false;
            this._btnSRP.Click += new EventHandler(this._btnSRP_Click);
            //
            // line15
            //
            this.line15.LineDirection = LineDirection.Vertical;
            this.line15.Location = new Point(171, 400);
            this.line15.Name = "line15";
            this.line15.Size = new Size(16, 19);
            this.line15.TabIndex = 30;
            this.line15.TabStop = false;
            //
            // _btnPCur
            //
            this._btnPCur.BackColor = Color.LightCyan;
            this._btnPCur.Enabled = false;
            this._btnPCur.Font = new Font("メイリオ", 9F);
            this._btnPCur.FrameColor = Color.Empty;
            this._btnPCur.Location = new Point(115, 99);
            this._btnPCur.Name = "_btnPCur";
            this._btnPCur.Size = new Size(128, 24);
            this._btnPCur.TabIndex = 42;
            this._btnPCur.Text = "PCur";
            this._btnPCur.UseVisualStyleBackColor = false;
            this._btnPCur.Click += new EventHandler(this._btnPCur_Click);
            //
            // _btnExamine1
            //
            this._btnExamine1.BackColor = SystemColors.Info;
            this._btnExamine1.Enabled = false;
            this._btnExamine1.Font = new Font("メイリオ", 9F);
            this._btnExamine1.ForeColor = SystemColors.InfoText;
            this._btnExamine1.FrameColor = Color.Empty;
            this._btnExamine1.Location = new Point(3, 3);
            this._btnExamine1.Name = "_btnExamine1";
            this._btnExamine1.Size = new Size(240, 24);
            this._btnExamine1.TabIndex = 36;
            this._btnExamine1.Text = "歯周組織検査(1回目)";
            this._btnExamine1.UseVisualStyleBackColor = false;
            this._btnExamine1.Click += new EventHandler(this._btnExamine_Click);
            //
            // line17
            //
            this.line17.LineDirection = LineDirection.Vertical;
            this.line17.Location = new Point(171, 347);
            this.line17.Name = "line17";
            this.line17.Size = new Size(16, 24);
            this.line17.TabIndex = 27;
            this.line17.TabStop = false;
            //
            // _l1
            //
            this._l1.LineDirection = LineDirection.Vertical;
            this._l1.Location = new Point(171, 27);
            this._l1.Name = "_l1";
            this._l1.Size = new Size(16, 8);
            this._l1.TabIndex = 0;
            this._l1.TabStop = false;
            //
            // _btnScaling
            //
            this._btnScaling.BackColor = Color.LightCyan;
            this._btnScaling.Enabled = false;
            this._btnScaling.Font = new Font("メイリオ", 9F);
            this._btnScaling.FrameColor = Color.Empty;
            this._btnScaling.Location = new Point(3, 35);
            this._btnScaling.Name = "_btnScaling";
            this._btnScaling.Size = new Size(240, 24);
            this._btnScaling.TabIndex = 38;
            this._btnScaling.Text = "スケーリング";
            this._btnScaling.UseVisualStyleBackColor = false;
            this._btnScaling.Click += new EventHandler(this._btnScaling_Click);
            //
            // line14
            //
            this.line14.LineDirection = LineDirection.Vertical;
            this.line14.Location = new Point(307, 400);
            this.line14.Name = "line14";
            this.line14.Size = new Size(16, 19);
            this.line14.TabIndex = 33;
            this.line14.TabStop = false;
            //
            // _l2
            //
            this._l2.LineDirection = LineDirection.Vertical;
            this._l2.Location = new Point(171, 59);
            this._l2.Name = "_l2";
            this._l2.Size = new Size(16, 8);
            this._l2.TabIndex = 1;
            this._l2.TabStop = false;
            //
            // line13
            //
            this.line13.LineDirection = LineDirection.Vertical;
            this.line13.Location = new Point(307, 304);
            this.line13.Name = "line13";
            this.line13.Size = new Size(16, 19);
            this.line13.TabIndex = 24;
            this.line13.TabStop = false;
            //
            // _btnExamine2
            //
            this._btnExamine2.BackColor = SystemColors.Info;
            this._btnExamine2.Enabled = false;
            this._btnExamine2.Font = new Font("メイリオ", 9F);
            this._btnExamine2.ForeColor = SystemColors.InfoText;
            this._btnExamine2.FrameColor = Color.Empty;
            this._btnExamine2.Location = new Point(3, 67);
            this._btnExamine2.Name = "_btnExamine2";
            this._btnExamine2.Size = new Size(376, 24);
            this._btnExamine2.TabIndex = 40;
            this._btnExamine2.Text = "歯周組織検査(2回目)";
            this._btnExamine2.UseVisualStyleBackColor = false;
            this._btnExamine2.Click += new EventHandler(this._btnExamine_Click);
            //
            // line9
            //
            this.line9.LineDirection = LineDirection.Vertical;
            this.line9.Location = new Point(171, 304);
            this.line9.Name = "line9";
            this.line9.Size = new Size(16, 19);
            this.line9.TabIndex = 21;
            this.line9.TabStop = false;
            //
            // _btnReScaling
            //
            this._btnReScaling.BackColor = Color.PaleGreen;
            this._btnReScaling.Enabled = false;
            this._btnReScaling.Font = new Font("メイリオ", 9F);
            this._btnReScaling.FrameColor = Color.Empty;
            this._btnReScaling.Location = new Point(251, 99);
            this._btnReScaling.Name = "_btnReScaling";
            this._btnReScaling.Size = new Size(128, 24);
            this._btnReScaling.TabIndex = 43;
            this._btnReScaling.Text = "再スケーリング";
            this._btnReScaling.UseVisualStyleBackColor = false;
            this._btnReScaling.Click += new EventHandler(this._btnReScaling_Click);
            //
            // _l4
            //
            this._l4.LineDirection = LineDirection.Vertical;
            this._l4.Location = new Point(43, 91);
            this._l4.Name = "_l4";
            this._l4.Size = new Size(16, 8);
            this._l4.TabIndex = 2;
            this._l4.TabStop = false;
            //
            // line11
            //
            this.line11.LineDirection = LineDirection.Vertical;
            this.line11.Location = new Point(171, 251);
            this.line11.Name = "line11";
            this.line11.Size = new Size(16, 23);
            this.line11.TabIndex = 18;
            this.line11.TabStop = false;
            //
            // _l5
            //
            this._l5.LineDirection = LineDirection.Vertical;
            this._l5.Location = new Point(43, 123);
            this._l5.Name = "_l5";
            this._l5.Size = new Size(16, 8);
            this._l5.TabIndex = 5;
            this._l5.TabStop = false;
            //
            // _btnExamine3
            //
            this._btnExamine3.BackColor = SystemColors.Info;
            this._btnExamine3.Enabled = false;
            this._btnExamine3.Font = new Font("メイリオ", 9F);
            this._btnExamine3.ForeColor = SystemColors.InfoText;
            this._btnExamine3.FrameColor = Color.Empty;
            this._btnExamine3.Location = new Point(3, 131);
            this._btnExamine3.Name = "_btnExamine3";
            this._btnExamine3.Size = new Size(376, 24);
            this._btnExamine3.TabIndex = 44;
            this._btnExamine3.Text = "歯周組織検査(3回目)";
            this._btnExamine3.UseVisualStyleBackColor = false;
            this._btnExamine3.Click += new EventHandler(this._btnExamine_Click);
            //
            // line8
            //
            this.line8.LineDirection = LineDirection.Vertical;
            this.line8.Location = new Point(43, 299);
            this.line8.Name = "line8";
            this.line8.Size = new Size(16, 24);
            this.line8.TabIndex = 20;
            this.line8.TabStop = false;
            //
            // _btnSpecialMedicine1
            //
            this._btnSpecialMedicine1.BackColor = Color.LightCyan;
            this._btnSpecialMedicine1.Enabled = false;
            this._btnSpecialMedicine1.Font = new Font("メイリオ", 9F);
            this._btnSpecialMedicine1.FrameColor = Color.Empty;
            this._btnSpecialMedicine1.Location = new Point(3, 179);
            this._btnSpecialMedicine1.Name = "_btnSpecialMedicine1";
            this._btnSpecialMedicine1.Size = new Size(104, 24);
            this._btnSpecialMedicine1.TabIndex = 45;
            this._btnSpecialMedicine1.Text = "特定薬剤";
            this._btnSpecialMedicine1.UseVisualStyleBackColor = false;
            this._btnSpecialMedicine1.Click += new EventHandler(this._btnSpecialMedicine_Click);
            //
            // line7
            //
            this.line7.LineDirection = LineDirection.Vertical;
            this.line7.Location = new Point(43, 251);
            this.line7.Name = "line7";
            this.line7.Size = new Size(16, 24);
            this.line7.TabIndex = 17;
            this.line7.TabStop = false;
            //
            // _l8
            //
            this._l8.LineDirection = LineDirection.Vertical;
            this._l8.Location = new Point(43, 155);
            this._l8.Name = "_l8";
            this._l8.Size = new Size(16, 24);
            this._l8.TabIndex = 8;
            this._l8.TabStop = false;
            //
            // line6
            //
            this.line6.LineDirection = LineDirection.Vertical;
            this.line6.Location = new Point(171, 208);
            this.line6.Name = "line6";
            this.line6.Size = new Size(16, 19);
            this.line6.TabIndex = 12;
            this.line6.TabStop = false;
            //
            // _btnExamine4
            //
            this._btnExamine4.BackColor = SystemColors.Info;
            this._btnExamine4.Enabled = false;
            this._btnExamine4.Font = new Font("メイリオ", 9F);
            this._btnExamine4.ForeColor = SystemColors.InfoText;
            this._btnExamine4.FrameColor = Color.Empty;
            this._btnExamine4.Location = new Point(3, 227);
            this._btnExamine4.Name = "_btnExamine4";
            this._btnExamine4.Size = new Size(376, 24);
            this._btnExamine4.TabIndex = 49;
            this._btnExamine4.Text = "歯周組織検査(4回目)";
            this._btnExamine4.UseVisualStyleBackColor = false;
            this._btnExamine4.Click += new EventHandler(this._btnExamine_Click);
            //
            // line5
            //
            this.line5.LineDirection = LineDirection.Vertical;
            this.line5.Location = new Point(307, 208);
            this.line5.Name = "line5";
            this.line5.Size = new Size(16, 19);
            this.line5.TabIndex = 15;
            this.line5.TabStop = false;
            //
            // _l11
            //
            this._l11.LineDirection = LineDirection.Vertical;
            this._l11.Location = new Point(43, 203);
            this._l11.Name = "_l11";
            this._l11.Size = new Size(16, 24);
            this._l11.TabIndex = 11;
            this._l11.TabStop = false;
            //
            // line2
            //
            this.line2.LineDirection = LineDirection.Vertical;
            this.line2.Location = new Point(171, 155);
            this.line2.Name = "line2";
            this.line2.Size = new Size(16, 24);
            this.line2.TabIndex = 9;
            this.line2.TabStop = false;
            //
            // _btnSpecialMedicine2
            //
            this._btnSpecialMedicine2.BackColor = Color.LightCyan;
            this._btnSpecialMedicine2.Enabled = false;
            this._btnSpecialMedicine2.Font = new Font("メイリオ", 9F);
            this._btnSpecialMedicine2.FrameColor = Color.Empty;
            this._btnSpecialMedicine2.Location = new Point(5, 275);
            this._btnSpecialMedicine2.Name = "_btnSpecialMedicine2";
            this._btnSpecialMedicine2.Size = new Size(102, 24);
            this._btnSpecialMedicine2.TabIndex = 50;
            this._btnSpecialMedicine2.Text = "特定薬剤";
            this._btnSpecialMedicine2.UseVisualStyleBackColor = false;
            this._btnSpecialMedicine2.Click += new EventHandler(this._btnSpecialMedicine_Click);
            //
            // _l41
            //
            this._l41.LineDirection = LineDirection.Vertical;
            this._l41.Location = new Point(171, 91);
            this._l41.Name = "_l41";
            this._l41.Size = new Size(16, 8);
            this._l41.TabIndex = 3;
            this._l41.TabStop = false;
            //
            // _l52
            //
            this._l52.LineDirection = LineDirection.Vertical;
            this._l52.Location = new Point(307, 123);
            this._l52.Name = "_l52";
            this._l52.Size = new Size(16, 8);
            this._l52.TabIndex = 7;
            this._l52.TabStop = false;
            //
            // _l51
            //
            this._l51.LineDirection = LineDirection.Vertical;
            this._l51.Location = new Point(171, 123);
            this._l51.Name = "_l51";
            this._l51.Size = new Size(16, 8);
            this._l51.TabIndex = 6;
            this._l51.TabStop = false;
            //
            // _l42
            //
            this._l42.LineDirection = LineDirection.Vertical;
            this._l42.Location = new Point(307, 91);
            this._l42.Name = "_l42";
            this._l42.Size = new Size(16, 8);
            this._l42.TabIndex = 4;
            this._l42.TabStop = false;
            //
            // _l9
            //
            this._l9.LineDirection = LineDirection.Vertical;
            this._l9.Location = new Point(307, 155);
            this._l9.Name = "_l9";
            this._l9.Size = new Size(16, 24);
            this._l9.TabIndex = 10;
            this._l9.TabStop = false;
            //
            // _btnHouseCall
            //
            this._btnHouseCall.BackColor = Color.Orange;
            this._btnHouseCall.Font = new Font("メイリオ", 9F);
            this._btnHouseCall.FrameColor = Color.Empty;
            this._btnHouseCall.Location = new Point(251, 35);
            this._btnHouseCall.Name = "_btnHouseCall";
            this._btnHouseCall.Size = new Size(128, 24);
            this._btnHouseCall.TabIndex = 39;
            this._btnHouseCall.Text = "訪問指導";
            this._btnHouseCall.UseVisualStyleBackColor = false;
            this._btnHouseCall.Click += new EventHandler(this._btnHouseCall_Click);
            //
            // _btnExamine5
            //
            this._btnExamine5.BackColor = SystemColors.Info;
            this._btnExamine5.Enabled = false;
            this._btnExamine5.Font = new Font("メイリオ", 9F);
            this._btnExamine5.ForeColor = SystemColors.InfoText;
            this._btnExamine5.FrameColor = Color.Empty;
            this._btnExamine5.Location = new Point(3, 323);
            this._btnExamine5.Name = "_btnExamine5";
            this._btnExamine5.Size = new Size(376, 24);
            this._btnExamine5.TabIndex = 54;
            this._btnExamine5.Text = "歯周組織検査(5回目)";
            this._btnExamine5.UseVisualStyleBackColor = false;
            this._btnExamine5.Click += new EventHandler(this._btnExamine_Click);
            //
            // _btnSpecialMedicine3
            //
            this._btnSpecialMedicine3.BackColor = Color.LightCyan;
            this._btnSpecialMedicine3.Enabled = false;
            this._btnSpecialMedicine3.Font = new Font("メイリオ", 9F);
            this._btnSpecialMedicine3.FrameColor = Color.Empty;
            this._btnSpecialMedicine3.Location = new Point(3, 371);
            this._btnSpecialMedicine3.Name = "_btnSpecialMedicine3";
            this._btnSpecialMedicine3.Size = new Size(104, 24);
            this._btnSpecialMedicine3.TabIndex = 55;
            this._btnSpecialMedicine3.Text = "特定薬剤";
            this._btnSpecialMedicine3.UseVisualStyleBackColor = false;
            this._btnSpecialMedicine3.Click += new EventHandler(this._btnSpecialMedicine_Click);
            //
            // _l17
            //
            this._l17.LineDirection = LineDirection.Vertical;
            this._l17.Location = new Point(43, 347);
            this._l17.Name = "_l17";
            this._l17.Size = new Size(16, 24);
            this._l17.TabIndex = 26;
            this._l17.TabStop = false;
            //
            // _btnExamine6
            //
            this._btnExamine6.BackColor = SystemColors.Info;
            this._btnExamine6.Enabled = false;
            this._btnExamine6.Font = new Font("メイリオ", 9F);
            this._btnExamine6.ForeColor = SystemColors.InfoText;
            this._btnExamine6.FrameColor = Color.Empty;
            this._btnExamine6.Location = new Point(3, 419);
            this._btnExamine6.Name = "_btnExamine6";
            this._btnExamine6.Size = new Size(376, 24);
            this._btnExamine6.TabIndex = 59;
            this._btnExamine6.Text = "歯周組織検査(6回目)";
            this._btnExamine6.UseVisualStyleBackColor = false;
            this._btnExamine6.Click += new EventHandler(this._btnExamine_Click);
            //
            // _l19
            //
            this._l19.LineDirection = LineDirection.Vertical;
            this._l19.Location = new Point(43, 395);
            this._l19.Name = "_l19";
            this._l19.Size = new Size(16, 24);
            this._l19.TabIndex = 29;
            this._l19.TabStop = false;
            //
            // _btnConsultancyFee
            //
            this._btnConsultancyFee.BackColor = Color.Orange;
            this._btnConsultancyFee.Enabled = false;
            this._btnConsultancyFee.Font = new Font("メイリオ", 9F);
            this._btnConsultancyFee.FrameColor = Color.Empty;
            this._btnConsultancyFee.Location = new Point(251, 3);
            this._btnConsultancyFee.Name = "_btnConsultancyFee";
            this._btnConsultancyFee.Size = new Size(128, 24);
            this._btnConsultancyFee.TabIndex = 37;
            this._btnConsultancyFee.Text = "指導料・その他";
            this._btnConsultancyFee.UseVisualStyleBackColor = false;
            this._btnConsultancyFee.Click += new EventHandler(this._btnConsultancyFee_Click);
            //
            // _l111
            //
            this._l111.LineDirection = LineDirection.Vertical;
            this._l111.Location = new Point(307, 251);
            this._l111.Name = "_l111";
            this._l111.Size = new Size(16, 23);
            this._l111.TabIndex = 19;
            this._l111.TabStop = false;
            //
            // _l151
            //
            this._l151.LineDirection = LineDirection.Vertical;
            this._l151.Location = new Point(307, 347);
            this._l151.Name = "_l151";
            this._l151.Size = new Size(16, 24);
            this._l151.TabIndex = 28;
            this._l151.TabStop = false;
            //
            // _pa3
            //
            this._pa3.AutoScroll = true;
            this._pa3.Controls.Add(this._btnConsultancyFeeSPT);
            this._pa3.Controls.Add(this.line12);
            this._pa3.Controls.Add(this.line18);
            this._pa3.Controls.Add(this._btnSPTExamine1);
            this._pa3.Controls.Add(this._btnSPT);
            this._pa3.Controls.Add(this._btnSPTExamine2);
            this._pa3.Controls.Add(this.line19);
            this._pa3.Controls.Add(this._comSurgicalOperationSPT);
            this._pa3.Dock = DockStyle.Top;
            this._pa3.Location = new Point(3, 3);
            this._pa3.Name = "_pa3";
            this._pa3.Size = new Size(387, 179);
            this._pa3.TabIndex = 0;
            //
            // _btnConsultancyFeeSPT
            //
            this._btnConsultancyFeeSPT.BackColor = Color.Orange;
            this._btnConsultancyFeeSPT.Enabled = false;
            this._btnConsultancyFeeSPT.Font = new Font("メイリオ", 9F);
            this._btnConsultancyFeeSPT.FrameColor = Color.Empty;
            this._btnConsultancyFeeSPT.Location = new Point(241, 3);
            this._btnConsultancyFeeSPT.Name = "_btnConsultancyFeeSPT";
            this._btnConsultancyFeeSPT.Size = new Size(128, 24);
            this._btnConsultancyFeeSPT.TabIndex = 38;
            this._btnConsultancyFeeSPT.Text = "指導料";
            this._btnConsultancyFeeSPT.UseVisualStyleBackColor = false;
            this._btnConsultancyFeeSPT.Click += new EventHandler(this._btnConsultancyFee_Click);
            //
            // line12
            //
            this.line12.LineDirection = LineDirection.Vertical;
            this.line12.Location = new Point(181, 61);
            this.line12.Name = "line12";
            this.line12.Size = new Size(16, 20);
            this.line12.TabIndex = 13;
            this.line12.TabStop = false;
            //
            // line18
            //
            this.line18.LineDirection = LineDirection.Vertical;
            this.line18.Location = new Point(181, 27);
            this.line18.Name = "line18";
            this.line18.Size = new Size(16, 6);
            this.line18.TabIndex = 11;
            this.line18.TabStop = false;
            //
            // _btnSPTExamine1
            //
            this._btnSPTExamine1.BackColor = SystemColors.Info;
            this._btnSPTExamine1.Font = new Font("メイリオ", 9F);
            this._btnSPTExamine1.ForeColor = SystemColors.InfoText;
            this._btnSPTExamine1.FrameColor = Color.Empty;
            this._btnSPTExamine1.Location = new Point(12, 35);
            this._btnSPTExamine1.Name = "_btnSPTExamine1";
            this._btnSPTExamine1.Size = new Size(357, 24);
            this._btnSPTExamine1.TabIndex = 12;
            this._btnSPTExamine1.Text = "精密検査";
            this._btnSPTExamine1.UseVisualStyleBackColor = false;
            this._btnSPTExamine1.Click += new EventHandler(this._btnSPTExamine_Click);
            //
            // _btnSPT
            //
            this._btnSPT.BackColor = Color.LightSkyBlue;
            this._btnSPT.Font = new Font("メイリオ", 9F);
            this._btnSPT.ForeColor = SystemColors.InfoText;
            this._btnSPT.FrameColor = Color.Empty;
            this._btnSPT.Location = new Point(12, 3);
            this._btnSPT.Name = "_btnSPT";
            this._btnSPT.Size = new Size(223, 24);
            this._btnSPT.TabIndex = 10;
            this._btnSPT.Text = "SPT";
            this._btnSPT.UseVisualStyleBackColor = false;
            this._btnSPT.Click += new EventHandler(this._btnSPT_Click);
            //
            // _btnSPTExamine2
            //
            this._btnSPTExamine2.BackColor = SystemColors.Info;
            this._btnSPTExamine2.Font = new Font("メイリオ", 9F);
            this._btnSPTExamine2.ForeColor = SystemColors.InfoText;
            this._btnSPTExamine2.FrameColor = Color.Empty;
            this._btnSPTExamine2.Location = new Point(12, 142);
            this._btnSPTExamine2.Name = "_btnSPTExamine2";
            this._btnSPTExamine2.Size = new Size(357, 24);
            this._btnSPTExamine2.TabIndex = 19;
            this._btnSPTExamine2.Text = "精密検査";
            this._btnSPTExamine2.UseVisualStyleBackColor = false;
            this._btnSPTExamine2.Click += new EventHandler(this._btnSPTExamine_Click);
            //
            // line19
            //
            this.line19.LineDirection = LineDirection.Vertical;
            this.line19.Location = new Point(181, 113);
            this.line19.Name = "line19";
            this.line19.Size = new Size(16, 25);
            this.line19.TabIndex = 15;
            this.line19.TabStop = false;
            //
            // _comSurgicalOperationSPT
            //
            this._comSurgicalOperationSPT.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comSurgicalOperationSPT.Location = new Point(12, 87);
            this._comSurgicalOperationSPT.Name = "_comSurgicalOperationSPT";
            this._comSurgicalOperationSPT.Size = new Size(357, 20);
            this._comSurgicalOperationSPT.TabIndex = 14;
            this._comSurgicalOperationSPT.SelectedIndexChanged += new EventHandler(this._comSurgicalOperationSPT_SelectedIndexChanged);
            //
            // _tc
            //
            this._tc.Controls.Add(this._tpBasic);
            this._tc.Controls.Add(this._tpExt);
            this._tc.Controls.Add(this._tpSPT);
            this._tc.Dock = DockStyle.Fill;
            this._tc.Location = new Point(0, 24);
            this._tc.Name = "_tc";
            this._tc.SelectedIndex = 0;
            this._tc.Size = new Size(401, 488);
            this._tc.TabIndex = 1;
            //
            // _tpBasic
            //
            this._tpBasic.Controls.Add(this._pa1);
            this._tpBasic.Location = new Point(4, 22);
            this._tpBasic.Name = "_tpBasic";
            this._tpBasic.Padding = new Padding(3);
            this._tpBasic.Size = new Size(393, 462);
            this._tpBasic.TabIndex = 0;
            this._tpBasic.Text = "基本";
            this._tpBasic.UseVisualStyleBackColor = true;
            //
            // _tpExt
            //
            this._tpExt.Controls.Add(this._pa2);
            this._tpExt.Location = new Point(4, 22);
            this._tpExt.Name = "_tpExt";
            this._tpExt.Padding = new Padding(3);
            this._tpExt.Size = new Size(393, 462);
            this._tpExt.TabIndex = 2;
            this._tpExt.Text = "歯周検査6回目以降";
            this._tpExt.UseVisualStyleBackColor = true;
            //
            // _pa2
            //
            this._pa2.BackColor = SystemColors.Control;
            this._pa2.Controls.Add(this._btnExamineExt);
            this._pa2.Controls.Add(this._btnSpecialMedicineExt);
            this._pa2.Controls.Add(this.line27);
            this._pa2.Controls.Add(this.line31);
            this._pa2.Controls.Add(this._comSRPCurExt);
            this._pa2.Controls.Add(this.line36);
            this._pa2.Controls.Add(this._comSurgicalOperationExt);
            this._pa2.Dock = DockStyle.Fill;
            this._pa2.Location = new Point(3, 3);
            this._pa2.Name = "_pa2";
            this._pa2.Size = new Size(387, 456);
            this._pa2.TabIndex = 2;
            //
            // _btnExamineExt
            //
            this._btnExamineExt.BackColor = SystemColors.Info;
            this._btnExamineExt.Enabled = false;
            this._btnExamineExt.Font = new Font("メイリオ", 9F);
            this._btnExamineExt.ForeColor = SystemColors.InfoText;
            this._btnExamineExt.FrameColor = Color.Empty;
            this._btnExamineExt.Location = new Point(3, 7);
            this._btnExamineExt.Name = "_btnExamineExt";
            this._btnExamineExt.Size = new Size(376, 24);
            this._btnExamineExt.TabIndex = 0;
            this._btnExamineExt.Text = "歯周組織検査";
            this._btnExamineExt.UseVisualStyleBackColor = false;
            this._btnExamineExt.Click += new EventHandler(this._btnExamineExt_Click);
            //
            // _btnSpecialMedicineExt
            //
            this._btnSpecialMedicineExt.BackColor = Color.LightCyan;
            this._btnSpecialMedicineExt.Enabled = false;
            this._btnSpecialMedicineExt.Font = new Font("メイリオ", 9F);
            this._btnSpecialMedicineExt.FrameColor = Color.Empty;
            this._btnSpecialMedicineExt.Location = new Point(3, 55);
            this._btnSpecialMedicineExt.Name = "_btnSpecialMedicineExt";
            this._btnSpecialMedicineExt.Size = new Size(104, 24);
            this._btnSpecialMedicineExt.TabIndex = 4;
            this._btnSpecialMedicineExt.Text = "特定薬剤";
            this._btnSpecialMedicineExt.UseVisualStyleBackColor = false;
            this._btnSpecialMedicineExt.Click += new EventHandler(this._btnSpecialMedicine_Click);
            //
            // line27
            //
            this.line27.LineDirection = LineDirection.Vertical;
            this.line27.Location = new Point(43, 31);
            this.line27.Name = "line27";
            this.line27.Size = new Size(16, 24);
            this.line27.TabIndex = 1;
            this.line27.TabStop = false;
            //
            // line31
            //
            this.line31.LineDirection = LineDirection.Vertical;
            this.line31.Location = new Point(171, 31);
            this.line31.Name = "line31";
            this.line31.Size = new Size(16, 24);
            this.line31.TabIndex = 2;
            this.line31.TabStop = false;
            //
            // _comSRPCurExt
            //
            this._comSRPCurExt.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comSRPCurExt.Location = new Point(113, 58);
            this._comSRPCurExt.Name = "_comSRPCurExt";
            this._comSRPCurExt.Size = new Size(128, 20);
            this._comSRPCurExt.TabIndex = 5;
            this._comSRPCurExt.SelectedIndexChanged += new EventHandler(this._comSRPCur_SelectedIndexChanged);
            //
            // line36
            //
            this.line36.LineDirection = LineDirection.Vertical;
            this.line36.Location = new Point(307, 31);
            this.line36.Name = "line36";
            this.line36.Size = new Size(16, 24);
            this.line36.TabIndex = 3;
            this.line36.TabStop = false;
            //
            // _comSurgicalOperationExt
            //
            this._comSurgicalOperationExt.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comSurgicalOperationExt.Location = new Point(247, 58);
            this._comSurgicalOperationExt.Name = "_comSurgicalOperationExt";
            this._comSurgicalOperationExt.Size = new Size(128, 20);
            this._comSurgicalOperationExt.TabIndex = 6;
            this._comSurgicalOperationExt.SelectedIndexChanged += new EventHandler(this._comSurgicalOperation_SelectedIndexChanged);
            //
            // _tpSPT
            //
            this._tpSPT.BackColor = SystemColors.Control;
            this._tpSPT.Controls.Add(this._pa3);
            this._tpSPT.Location = new Point(4, 22);
            this._tpSPT.Name = "_tpSPT";
            this._tpSPT.Padding = new Padding(3);
            this._tpSPT.Size = new Size(393, 462);
            this._tpSPT.TabIndex = 1;
            this._tpSPT.Text = "SPT";
            //
            // _la
            //
            this._la.BackColor = SystemColors.Info;
            this._la.BorderColor = Color.Empty;
            this._la.Dock = DockStyle.Top;
            this._la.ForeColor = SystemColors.InfoText;
            this._la.Location = new Point(0, 0);
            this._la.Name = "_la";
            this._la.ShowBorder = false;
            this._la.Size = new Size(401, 24);
            this._la.TabIndex = 0;
            this._la.Text = "歯周治療チャート";
            this._la.TextAlign = ContentAlignment.MiddleCenter;
            //
            // PActivityPaneG1
            //
            this.Controls.Add(this._tc);
            this.Controls.Add(this._la);
            this.Name = "PActivityPaneG1";
            this.Size = new Size(401, 512);
            this._pa1.ResumeLayout(false);
            this._pa3.ResumeLayout(false);
            this._tc.ResumeLayout(false);
            this._tpBasic.ResumeLayout(false);
            this._tpExt.ResumeLayout(false);
            this._pa2.ResumeLayout(false);
            this._tpSPT.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region インターフェイスを実装する
        private void _btnExamine_Click(object sender, System.EventArgs e)
        {
            if (this.ExamineClicked != null)
            {
                Button b = (Button)sender;
                ExamineEventArgs ee = new ExamineEventArgs();
                // New starts as true only for an empty progress; the dialog below can also set it.
                ee.New = _ptp.IsEmpty;//新規にする
                // If Util.StripText returns exactly one string, that string is parsed as the
                // examination index; otherwise Index keeps its default. int.Parse throws when the
                // string is not a number.
                string[] ss = Util.StripText(b.Name);
                if (ss.Length == 1)
                {
                    ee.Index = int.Parse(ss[0]);
                }
                // A grey background on a non-empty progress marks an examination already passed
                // (SetControlState gave it Done with bDisable false), so the click becomes a jump
                // back.
                if (!_ptp.IsEmpty && b.BackColor == SystemColors.Control)
                {
                    //過去にさかのぼる
                    if (_ptp.FirstTime && ee.Index == 1)
                    {
                        // Yes sets Jump and No sets New. Cancel, the default button, returns
                        // without raising ExamineClicked.
                        switch (MessageBox.Show("１回目の歯周検査に移動しますか？それとも初診料から算定しますか？移動する場合は「はい」を、初診料から算定する場合は「いいえ」を、操作を中止する場合は「キャンセル」をクリックして下さい。", Global.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3))
                        {
                            case DialogResult.Yes:
                                ee.Jump = true;
                                break;
                            case DialogResult.No:
                                ee.New = true;
                                break;
                            case DialogResult.Cancel:
                                return;
                        }
                    }
                    else
                    {
                        ee.Jump = true;
                    }
                }
                this.ExamineClicked(sender, ee);
            }
        }
        /// <summary>
        /// Like the other one-line handlers below, this raises its EventHandler field with the
        /// original sender and arguments, and only when a handler is attached.
        /// </summary>
        private void _btnScaling_Click(object sender, System.EventArgs e)
        {
            if (this.ScalingClicked != null)
            {
                this.ScalingClicked(sender, e);
            }
        }
        private void _btnReScaling_Click(object sender, System.EventArgs e)
        {
            if (this.ReScalingClicked != null)
            {
                this.ReScalingClicked(sender, e);
            }
        }
        private void _btnSRP_Click(object sender, System.EventArgs e)
        {
            if (this.SRPClicked != null)
            {
                this.SRPClicked(sender, e);
            }
        }
        private void _btnPCur_Click(object sender, System.EventArgs e)
        {
            if (this.PCurClicked != null)
            {
                this.PCurClicked(sender, e);
            }
        }
        private void _btnSpecialMedicine_Click(object sender, System.EventArgs e)
        {
            if (this.SpecailMedicineClicked != null)
            {
                this.SpecailMedicineClicked(sender, e);
            }
        }
        private void _btnOpe_Click(object sender, System.EventArgs e)
        {
            if (this.SurgicalOperationClicked != null)
            {
                this.SurgicalOperationClicked(sender, e);
            }
        }
        /// <summary>
        /// Both tabs' surgical-operation lists raise this on every selection change, including
        /// moves to index 0 such as the resets in SetProgress, because nothing filters the index.
        /// </summary>
        private void _comSurgicalOperation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.SurgicalOperationClicked != null)
            {
                this.SurgicalOperationClicked(sender, e);
            }
        }
        /// <summary>
        /// Both the basic-tab and the SPT-tab fee buttons use this handler, and subscribers can
        /// tell them apart by sender.
        /// </summary>
        private void _btnConsultancyFee_Click(object sender, System.EventArgs e)
        {
            if (this.ConsultancyFeeClicked != null)
            {
                this.ConsultancyFeeClicked(sender, e);
            }
        }
        private void _btnHouseCall_Click(object sender, EventArgs e)
        {
            if (this.HouseCallClicked != null)
            {
                this.HouseCallClicked(sender, e);
            }
        }
        /// <summary>
        /// Index 0 is the heading and -1 means no selection, so neither raises anything. SRP and
        /// PCur picked here raise the same events as the standalone buttons, but with the ComboBox
        /// as sender.
        /// </summary>
        private void _comSRPCur_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox com = (ComboBox)sender;
            if (com.SelectedIndex > 0)
            {
                switch (com.SelectedItem.ToString())
                {
                    case "SRP":
                        if (this.SRPClicked != null)
                        {
                            this.SRPClicked(sender, e);
                        }
                        break;
                    case "PCur":
                        if (this.PCurClicked != null)
                        {
                            this.PCurClicked(sender, e);
                        }
                        break;
                    case "再SRP":
                        if (this.ReSRPClicked != null)
                        {
                            this.ReSRPClicked(sender, e);
                        }
                        break;
                    case "再PCur":
                        if (this.RePCurClicked != null)
                        {
                            this.RePCurClicked(sender, e);
                        }
                        break;
                    case "再SC":
                        if (this.ReScalingClicked != null)
                        {
                            this.ReScalingClicked(sender, e);
                        }
                        break;
                    case "歯周基本治療処置":
                        if (this.BasicTreatmentClicked != null)
                        {
                            this.BasicTreatmentClicked(sender, e);
                        }
                        break;
                }
            }
        }

        private void _btnSPT_Click(object sender, EventArgs e)
        {
            if (this.SPTClicked != null)
            {
                this.SPTClicked(sender, e);
            }
        }
        /// <summary>
        /// Both SPT examination buttons share this handler, and sender tells them apart.
        /// </summary>
        private void _btnSPTExamine_Click(object sender, EventArgs e)
        {
            if (this.SPTExamineClicked != null)
            {
                this.SPTExamineClicked(sender, e);
            }
        }
        private void _comSurgicalOperationSPT_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.SPTSurgicalOperationClicked != null)
            {
                this.SPTSurgicalOperationClicked(sender, e);
            }
        }
        /// <summary>
        /// Sends a new, untouched ExamineEventArgs: unlike the basic examination buttons, this
        /// handler sets none of New, Index or Jump.
        /// </summary>
        private void _btnExamineExt_Click(object sender, EventArgs e)
        {
            if (this.ExamineClicked != null)
            {
                ExamineEventArgs ee = new ExamineEventArgs();
                this.ExamineClicked(sender, ee);
            }
        }
        #endregion

    }
}
