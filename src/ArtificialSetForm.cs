/*
 * Dialog for choosing an artificial-set activity for one diagnosis unit, together with its set
 * date and unset-charge month. The constructor seeds the date pickers from a base date. OnLoad
 * fills the activity selector with qualifying chained activities. Each click in that selector runs
 * Collect and shows the result in the diagnosis selector. Every master lookup and Collect call
 * uses the current set date and forwards the additional type and extra data unchanged, and callers
 * read SetDate, UnsetChargeDate and GetActivityResult once the dialog closes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public class ArtificialSetForm : StandardForm
    {
        private Button _btnOK;
        private IContainer components;
        /// <summary>
        /// The unit whose activity name seeds the candidate list and whose first site's teeth
        /// ActivityClicked may rewrite.
        /// </summary>
        private DiagnosisUnit _di;
        private AdditionalType _at;
        private Panel _paLeft;
        private ExtendedLabel _laDate;
        private DiagnosisSelector _ds;
        private DateTimePicker _dtpSet;
        private ExtendedLabel _laUnset;
        private DateTimePicker _dtpUnset;
        private ActivitySelector _as;
        private SplitContainer splitContainer1;
        private Button _btnCancel;
        /// <summary>
        /// Passed as the last argument to every Collect call, so set ExtraData before the form
        /// loads if the candidate filtering in OnLoad should see it.
        /// </summary>
        private object _obj;

        public DateTime SetDate {
            get {
                return _dtpSet.Value;
            }
        }
        public DateTime UnsetChargeDate {
            get {
                return _dtpUnset.Value;
            }
        }
        public object ExtraData {
            set {
                _obj = value;
            }
        }
        public ArtificialSetForm(DiagnosisUnit di, AdditionalType at, DateTime dt)
        {
            InitializeComponent();

            // Subscribed after InitializeComponent because _as is created there.
            _as.Clicked += new ClickEventHandler(ActivityClicked);

            _di = di;
            // The set date defaults to seven days after dt and is limited to the range from dt to
            // two months after dt. Assigning Value here already fires _dtpSet_ValueChanged, which
            // InitializeComponent wired up.
            _dtpSet.Value = dt.AddDays(7);
            _dtpSet.MinDate = dt;
            _dtpSet.MaxDate = dt.AddMonths(2);
            _dtpUnset.Value = _dtpSet.Value.AddMonths(Global.Setting.Clinic.UnsetAfter);
            _dtpUnset.MinDate = _dtpSet.Value.AddMonths(1);
            _ds.CureDate = _dtpSet.Value;
            _as.CureDate = _dtpSet.Value;
            _as.ShowArtificialSet = true;
            _ds.ShowArtificialSet = true;
            _at = at;
        }
        /// <summary>
        /// Adds to al each activity chained directly from strActivityName when its pack is flagged
        /// SetArtificialSet, no entry with the same name is already in al, and its Collect result
        /// at the set date contains a primary treatment. Only one level of the chain is followed,
        /// and a missing master or pack just adds nothing.
        /// </summary>
        private void GetSetArtificialSetChain(string strActivityName ,ArrayList al) {
            Activity _am = MasterBase.GetActivityMaster(_dtpSet.Value);
            if (_am != null) {
                ActivityPack _ap = _am.GetActivityPack(strActivityName);
                if (_ap != null) {
                    foreach (ChainActivityDescription cad in _ap.ChainActivity) {
                        ActivityPack _cap = _am.GetActivityPack(cad.ActivityName);
                        if (_cap != null) {
                            if (_cap.SetArtificialSet) {
                                bool bAdd = true;
                                foreach (ChainActivityDescription chainActivity in al) {
                                    if (cad.ActivityName == chainActivity.ActivityName) {
                                        bAdd = false;
                                        break;
                                    }
                                }
                                if (bAdd) {
                                    ActivityResult ar = _am.Collect(_di, _cap.ActivityName, _dtpSet.Value, false, false, _at, true, _obj);
                                    if (ar != null && ar.ContainPrimaryTreatment()) {
                                        al.Add(cad);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        protected override void OnLoad(EventArgs e){
            base.OnLoad(e);

            ArrayList al = new ArrayList();
            // If the unit's own activity has no pack, the selector is neither filled nor launched.
            ActivityPack _ap = MasterBase.GetActivityMaster(_dtpSet.Value).GetActivityPack(_di.ActivityName);
            if (_ap != null) {
                GetSetArtificialSetChain(_ap.ActivityName, al);
                _as.SetActivityCandidate(_di, al, false);
                _as.PerformLaunch();
            }
        }
        public ActivityResult GetActivityResult() {
            return _ds.GetActivityResult();
        }
        private void ActivityClicked(object sender, EventArgs e) {
            Activity _am = MasterBase.GetActivityMaster(_dtpSet.Value);
            if (_am != null) {
                // Recomputed on every click so the result follows the set date currently shown.
                ActivityResult _ar = _am.Collect(_di, _as.ActivityName, _dtpSet.Value, false, false, _at, true, _obj);
                if (_ar != null) {
                    // ここで表示中の補綴上の歯に課すべき面を適用する
                    if (_di.Sites.Count > 0) {
                        ActivityPack _ap = _am.GetActivityPack(_as.ActivityName);
                        if (_ap != null) {
                            ToothSurface ts = ToothSurface.None;
                            // Only the CK and FCK fill types map to a surface, and any other type
                            // leaves the teeth as they were. For CK, each tooth of the first site
                            // ends up with the single surface CK, replacing whatever it held.
                            switch (_ap.FillType) {
                            case ToothFillType.CK:
                                ts = ToothSurface.CK;
                                break;
                            case ToothFillType.FCK:
                                ts = ToothSurface.FCK;
                                break;
                            }
                            if (ts != ToothSurface.None) {
                                foreach (ToothSite ts1 in _di.Sites[0].Teeth) {
                                    ts1.SurfaceList.Clear();
                                    ts1.SurfaceList.Add(ts);
                                }
                            }
                        }
                    }
                    _ds.SetActivityResult(_ar, null);
                }
            }
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this._btnOK = new System.Windows.Forms.Button();
            this._paLeft = new System.Windows.Forms.Panel();
            this._as = new ActivitySelector();
            this._dtpUnset = new System.Windows.Forms.DateTimePicker();
            this._laUnset = new GarreRen.AllaRa.ExtendedLabel();
            this._dtpSet = new System.Windows.Forms.DateTimePicker();
            this._laDate = new GarreRen.AllaRa.ExtendedLabel();
            this._ds = new DiagnosisSelector();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._btnCancel = new System.Windows.Forms.Button();
            this._paLeft.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(385, 357);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 27);
            this._btnOK.TabIndex = 0;
            this._btnOK.Text = "OK";
            // 
            // _paLeft
            // 
            this._paLeft.Controls.Add(this._as);
            this._paLeft.Controls.Add(this._dtpUnset);
            this._paLeft.Controls.Add(this._laUnset);
            this._paLeft.Controls.Add(this._dtpSet);
            this._paLeft.Controls.Add(this._laDate);
            this._paLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this._paLeft.Location = new System.Drawing.Point(0, 0);
            this._paLeft.Name = "_paLeft";
            this._paLeft.Size = new System.Drawing.Size(239, 333);
            this._paLeft.TabIndex = 0;
            // 
            // _as
            // 
            this._as.ArtificialSetData = null;
            this._as.AutoScroll = true;
            this._as.BackColor = System.Drawing.SystemColors.Control;
            this._as.Dock = System.Windows.Forms.DockStyle.Fill;
            this._as.ForeColor = System.Drawing.SystemColors.ControlText;
            this._as.Location = new System.Drawing.Point(0, 127);
            this._as.Name = "_as";
            this._as.Padding = new System.Windows.Forms.Padding(2);
            this._as.ShowArtificialSet = false;
            this._as.Size = new System.Drawing.Size(239, 206);
            this._as.TabIndex = 4;
            // 
            // _dtpUnset
            // 
            this._dtpUnset.CustomFormat = "yyyy年MM月";
            this._dtpUnset.Dock = System.Windows.Forms.DockStyle.Top;
            this._dtpUnset.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._dtpUnset.Location = new System.Drawing.Point(0, 102);
            this._dtpUnset.Name = "_dtpUnset";
            this._dtpUnset.Size = new System.Drawing.Size(239, 25);
            this._dtpUnset.TabIndex = 3;
            // 
            // _laUnset
            // 
            this._laUnset.BackColor = System.Drawing.SystemColors.Window;
            this._laUnset.BorderColor = System.Drawing.Color.Blue;
            this._laUnset.Dock = System.Windows.Forms.DockStyle.Top;
            this._laUnset.ForeColor = System.Drawing.SystemColors.WindowText;
            this._laUnset.Location = new System.Drawing.Point(0, 65);
            this._laUnset.Name = "_laUnset";
            this._laUnset.ShowBorder = true;
            this._laUnset.Size = new System.Drawing.Size(239, 37);
            this._laUnset.TabIndex = 2;
            this._laUnset.Text = "未来院請求月";
            this._laUnset.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _dtpSet
            // 
            this._dtpSet.CustomFormat = "";
            this._dtpSet.Dock = System.Windows.Forms.DockStyle.Top;
            this._dtpSet.Location = new System.Drawing.Point(0, 40);
            this._dtpSet.Name = "_dtpSet";
            this._dtpSet.Size = new System.Drawing.Size(239, 25);
            this._dtpSet.TabIndex = 1;
            this._dtpSet.ValueChanged += new System.EventHandler(this._dtpSet_ValueChanged);
            // 
            // _laDate
            // 
            this._laDate.BackColor = System.Drawing.SystemColors.Window;
            this._laDate.BorderColor = System.Drawing.Color.Blue;
            this._laDate.Dock = System.Windows.Forms.DockStyle.Top;
            this._laDate.ForeColor = System.Drawing.SystemColors.WindowText;
            this._laDate.Location = new System.Drawing.Point(0, 0);
            this._laDate.Name = "_laDate";
            this._laDate.ShowBorder = true;
            this._laDate.Size = new System.Drawing.Size(239, 40);
            this._laDate.TabIndex = 0;
            this._laDate.Text = "セット予定日";
            this._laDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _ds
            // 
            this._ds.AdditionalType = AdditionalType.None;
            this._ds.CureDate = new System.DateTime(((long)(0)));
            this._ds.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ds.Karte = null;
            this._ds.Location = new System.Drawing.Point(0, 0);
            this._ds.Name = "_ds";
            this._ds.ShowArtificialSet = false;
            this._ds.Size = new System.Drawing.Size(317, 333);
            this._ds.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._paLeft);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._ds);
            this.splitContainer1.Size = new System.Drawing.Size(560, 333);
            this.splitContainer1.SplitterDistance = 239;
            this.splitContainer1.TabIndex = 2;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(466, 357);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(82, 27);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "キャンセル";
            // 
            // ArtificialSetForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(560, 391);
            this.ControlBox = false;
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this._btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ArtificialSetForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "セット物選択";
            this._paLeft.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Keeps the unset-charge picker at least one month after the set date and resets it to the
        /// set date plus UnsetAfter months. With UnsetAfter 3, the charge month therefore lands
        /// three months after each new set date. The diagnosis selector's cure date follows as
        /// well.
        /// </summary>
        private void _dtpSet_ValueChanged(object sender, EventArgs e) {
            _dtpUnset.MinDate = _dtpSet.Value.AddMonths(1);
            _dtpUnset.Value = _dtpSet.Value.AddMonths(Global.Setting.Clinic.UnsetAfter);
            _ds.CureDate = _dtpSet.Value;
        }
    }
}
