/*
 * KarteView lays out a SmartPane filling the left, an InfoPane docked beneath it and an
 * OperationCenter in a right panel behind a splitter, and most public members forward straight to
 * one of these three. InitCore wires events both ways, so pane edits refresh the operation center
 * and its commits add activities to the pane. It runs once, from Init or OnLoad, whichever comes
 * first outside design mode. SetPatientData hands one PatientData to the pane, every master
 * activity, the operation center and the info pane. Moving the splitter stores the right panel's
 * width in the global settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public class KarteView : UserControl
    {
        Panel _paMain;
        Panel _paRight;
        SmartPane _sp;
        Panel _paInfo;
        InfoPane _ip;
        EffectiveSplitter _vspRight;
        
        /// <summary>
        /// Guards InitCore so its handlers are attached only once; without it, calling Init and
        /// then loading would subscribe twice and every event would be handled twice.
        /// </summary>
        bool _bInited = false;

        public Font OperationCenterFont
        {
            set
            {
                // Layout is forced after the font change so the operation center's children
                // re-arrange for the new text size.
                _oc.Font = value;
                _oc.PerformLayout();
            }
        }

        public KarteView()
        {
            InitializeComponent();
        }

        public bool IsDirty
        {
            get { return _sp.IsDirty; }
        }

        public void SetDirty()
        {
            _sp.SetDirty();
        }

        public void ResetDirty()
        {
            _sp.ResetDirty();
        }

        public void MoveProsthesisManageTeeth(ProsthesisManageTeeth pmt)
        {
            _sp.MoveProsthesisManageTeeth(pmt);
        }

        public int PatientCount
        {
            get { return _ip.PatientCount; }
            set
            {
                _ip.PatientCount = value;
            }
        }

        public SmartPane SmartPane
        {
            get { return _sp; }
        }

        public Font AlphabetFont
        {
            get { return _sp.AlphabetFont; }
            set { _sp.AlphabetFont = value; }
        }

        public Font RegionFont
        {
            get { return _sp.RegionFont; }
            set { _sp.RegionFont = value; }
        }

        /// <summary>
        /// InitializeComponent assigns a new OperationCenter to this field, and that instance is
        /// the one placed in _paRight.
        /// </summary>
        OperationCenter _oc = new OperationCenter();
        TreatmentPieceComparision _comp = new TreatmentPieceComparision();

        /// <summary>
        /// Replaced by SetPatientData; DiagnosisCommit reads its Karte for the last date and the
        /// daily unit.
        /// </summary>
        PatientData _pd = new PatientData();

        public void Init(ProfilePane pp)
        {
            // The stored width is applied here and written back by _vspRight_SplitterMoved, so the
            // right panel keeps its size between sessions.
            _paRight.Width = Global.Setting.OperationCenterWidth;
            _ip.ProfilePane = pp;
            InitCore();
        }

        void InitCore()
        {
            if (!this.DesignMode && !_bInited)
            {
                _sp.DataChangedEvent += new DataChangedEventHandler(DataChanged);
                _sp.CurrentCellChanged += new EventHandler(CurrentRowChanged);
                _sp.ShowCommentPane += new ShowCommentPaneEventHandler(ShowCommentPane);

                _oc.DiagnosisCommit += new DiagnosisCommitEventHandler(DiagnosisCommit);
                _oc.HandicapFeeClick += new EventHandler(HandicapFeeClick);
                _oc.ExtraFeeClick += new EventHandler(ExtraFeeClick);

                // SetData runs before RefreshData.
                _oc.SetData();
                _oc.RefreshData();

                SetPaneVisible();

                _bInited = true;
            }
        }

        void HandicapFeeClick(object sender, EventArgs e)
        {
            // The sender is the FeeType value itself, unboxed here; a sender of any other type
            // throws InvalidCastException.
            _sp.FeeType = (FeeType)sender;
        }

        void ExtraFeeClick(object sender, EventArgs e)
        {
            _sp.ExtraFeeType = (ExtraFeeType)sender;
        }

        public DateTime GetCurrentDate()
        {
            return _oc.GetCurrentDate();
        }

        public void AddReceiptOnly()
        {
            _sp.AddReceiptOnly();
        }

        public bool QueryAddReceiptOnly()
        {
            return _sp.QueryAddReceiptOnly();
        }
        
        public MedicineDocumentType QueryMedicineDocumentType()
        {
            return _sp.QueryMedicineDocumentType();
        }

        public void PrintMedicineDocument()
        {
            _sp.PrintMedicineDocument();
        }

        public void ShowAccountForm(bool bForce)
        {
            _sp.ShowAccountForm(bForce);
        }

        public void ShowLastAccountForm()
        {
            _sp.ShowLastAccountForm();
        }
        
        public bool QueryPrintMedicineDocument(MedicineType mt)
        {
            return _sp.QueryPrintMedicineDocument(mt);
        }

        /// <summary>
        /// EditMedicine(true) opens prescription editing, and EditMedicine below passes false for
        /// plain medicine.
        /// </summary>
        public void EditPrescription()
        {
            _sp.EditMedicine(true);
        }

        public void EditMedicine()
        {
            _sp.EditMedicine(false);
        }

        public void SetPatientData(PatientData pd)
        {
            _pd = pd;
            _sp.SetPatientData(_pd);

            foreach (Activity unit in MasterBase.Activities)
            {
                unit.SetPatientData(_pd);
            }

            _oc.SetPatientData(_pd, _sp);

            _ip.SetPatientData(_pd);

            // With null data the whole control is disabled, though the children above have already
            // received the null.
            Enabled = null != _pd;

            _oc.RefreshData();
        }

        public void SetPaneVisible()
        {
            _paInfo.Visible = Global.Setting.ShowPane;
            // SetOption returns the height the info panel takes for the current options.
            _paInfo.Height = _ip.SetOption();
            _paInfo.PerformLayout();

            Global.FireEvent();
            // Repaint the pane, since its fill area grows or shrinks when the info panel is shown
            // or hidden.
            _sp.Invalidate();
        }

        public bool PaneVisible()
        {
            return _paInfo.Visible;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitCore();
        }

        public void InsertDailyUnit(DailyUnit du)
        {
            _sp.InsertDailyUnit(du, true);
        }

        /// <summary>
        /// Handles OperationCenter's commit: it gets a diagnosis unit for the cure date and adds
        /// the activity to it. An unset activity always uses FeeBehavior.None. It returns the unit,
        /// or null when ar is null or no unit can be had.
        /// </summary>
        DiagnosisUnit DiagnosisCommit(ActivityResult ar,
            ActivityAssumption ap, FeeBehavior fb, TreatmentRowCollection trsOption, bool bInvalidTeeth)
        {
            if (null != ar)
            {
                DiagnosisUnit du = _sp.EnsureDiagnosisUnit(ar.CureDate,
                    ar.UnsetActivity ? FeeBehavior.None : fb);

                if (null != du)
                {
                    du.InvalidTeeth = bInvalidTeeth;
                    _sp.AddActivity(ar, ap, du, trsOption, null);

                    if (ar.UnsetActivity)
                    {
                        // An unset activity gets one more treatment row holding one unit, code
                        // 4236 with multiple 1, named from the master as of the karte's last date.
                        // Its daily unit, when found, is marked as an unset charge.
                        TreatmentUnit tu = new TreatmentUnit();
                        TreatmentRow tr = new TreatmentRow();
                        tu.CodeNumber = 4236;
                        tu.Multiple = 1;
                        tu.Text = MasterBase.Master.Treatment.GetName(_pd.Karte.LastDate, tu.CodeNumber, MasterName.Karte);
                        tr.TreatmentUnitList.Add(tu);
                        du.TreatmentRow.Add(tr);

                        DailyUnit daily = _pd.Karte.GetDailyUnit(du);

                        if (null != daily)
                        {
                            daily.IsUnsetCharge = true;
                        }
                    }

                    return du;
                }
            }

            return null;
        }

        void DataChanged(object sender, EventArgs e)
        {
            RefreshData();
        }

        void CurrentRowChanged(object sender, EventArgs e)
        {
            // The as cast yields null for any other event args, and that null is passed on to
            // SetKarteComment.
            CurrentRowChangedArgs cea = e as CurrentRowChangedArgs;
            _oc.SetKarteComment(cea);
        }

        void ShowCommentPane(object sender, ShowCommentPaneEventArgs e)
        {
            _oc.ShowCommentPane(e);
        }

        public void RefreshData()
        {
            _oc.RefreshData();
        }

        public void ShowPlanForm()
        {
            _sp.ShowPlanForm();
        }

        public void UpdateCommentNode()
        {
            _oc.UpdateCommentNode();
        }

        private void InitializeComponent()
        {
            _paMain = new Panel();
            _paInfo = new Panel();
            _paRight = new Panel();
            _vspRight = new EffectiveSplitter();
            _sp = new SmartPane();
            _ip = new InfoPane();
            _oc = new OperationCenter();
            _paMain.SuspendLayout();
            _paInfo.SuspendLayout();
            _paRight.SuspendLayout();
            SuspendLayout();
            // 
            // _paMain
            // 
            _paMain.Controls.Add(_sp);
            _paMain.Controls.Add(_paInfo);
            _paMain.Dock = DockStyle.Fill;
            _paMain.Location = new Point(0, 0);
            _paMain.Name = "_paMain";
            _paMain.Size = new Size(370, 810);
            _paMain.TabIndex = 0;
            // 
            // _paInfo
            // 
            _paInfo.Controls.Add(_ip);
            _paInfo.Dock = DockStyle.Bottom;
            _paInfo.Location = new Point(0, 710);
            _paInfo.Name = "_paInfo";
            _paInfo.Size = new Size(370, 100);
            _paInfo.TabIndex = 0;
            // 
            // _paRight
            // 
            _paRight.Controls.Add(_oc);
            _paRight.Dock = DockStyle.Right;
            _paRight.Location = new Point(370, 0);
            _paRight.Name = "_paRight";
            _paRight.Size = new Size(430, 810);
            _paRight.TabIndex = 2;
            // 
            // _vspRight
            // 
            _vspRight.BackColor = SystemColors.ControlDarkDark;
            _vspRight.Dock = DockStyle.Right;
            _vspRight.Location = new Point(367, 0);
            _vspRight.Name = "_vspRight";
            _vspRight.Size = new Size(3, 810);
            _vspRight.TabIndex = 0;
            _vspRight.TabStop = false;
            _vspRight.SplitterMoved += new SplitterEventHandler(_vspRight_SplitterMoved);
            // 
            // _sp
            // 
            _sp.AlphabetFont = null;
            _sp.BackColor = SystemColors.Window;
            _sp.CurrentColumn = SmartPaneColumnTypes.Date;
            _sp.Dock = DockStyle.Fill;
            _sp.ExtraFeeType = ExtraFeeType.None;
            _sp.FeeType = FeeType.None;
            _sp.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            _sp.ForeColor = SystemColors.WindowText;
            _sp.HideErrorLine = false;
            _sp.InDirectMode = false;
            _sp.Location = new Point(0, 0);
            _sp.Name = "_sp";
            _sp.ReadOnly = false;
            _sp.RegionFont = null;
            _sp.Size = new Size(370, 710);
            _sp.TabIndex = 0;
            // 
            // _ip
            // 
            _ip.BackColor = SystemColors.Window;
            _ip.Dock = DockStyle.Fill;
            _ip.Font = new Font("メイリオ", 11F);
            _ip.ForeColor = SystemColors.WindowText;
            _ip.Location = new Point(0, 0);
            _ip.Name = "_ip";
            _ip.PatientCount = 0;
            _ip.ProfilePane = null;
            _ip.Size = new Size(370, 100);
            _ip.TabIndex = 2;
            _ip.TabStop = false;
            // 
            // _oc
            // 
            _oc.AutoScroll = true;
            _oc.BackColor = SystemColors.Control;
            _oc.Dock = DockStyle.Fill;
            _oc.Enabled = false;
            _oc.ForeColor = SystemColors.ControlText;
            _oc.Location = new Point(0, 0);
            _oc.Name = "_oc";
            _oc.Size = new Size(430, 810);
            _oc.TabIndex = 3;
            // 
            // KarteView
            // 
            BackColor = SystemColors.Window;
            Controls.Add(_vspRight);
            Controls.Add(_paMain);
            Controls.Add(_paRight);
            ForeColor = SystemColors.WindowText;
            Name = "KarteView";
            Size = new Size(800, 810);
            _paMain.ResumeLayout(false);
            _paInfo.ResumeLayout(false);
            _paRight.ResumeLayout(false);
            ResumeLayout(false);

        }

        /// <summary>
        /// Fires after each drag ends, so the width is saved right away and Init restores it next
        /// time.
        /// </summary>
        private void _vspRight_SplitterMoved(object sender, SplitterEventArgs e)
        {
            Global.Setting.OperationCenterWidth = _paRight.Width;
            Global.Save();
        }

    }
}
