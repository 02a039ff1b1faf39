/*
 * A modal dialog that loads one ActivityPack's settings into three tab pages of controls, lets the
 * user edit them, and writes them back into the same pack object when OK is pressed. The
 * constructor copies each setting into a control and keeps a snapshot of the pack. OK reads the
 * controls back, casts combo-box indexes to the matching enums, and rebuilds the pack's code,
 * chain and cure lists from the list boxes. Treatment and disease codes are shown with names
 * looked up in the MasterBase masters, but only the codes are stored back. Chain-activity rows are
 * the pack's own objects, so duration edits reach the pack at once, and Cancel restores the chain
 * list from the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

namespace GarreRen.AllaRa
{
    public class EditActivityForm : StandardForm
    {
        private TabControl _tc;
        private TabPage _tpActivity;
        private TextBox _tbName;
        private Label _laName;
        private TabPage _tpAssumption;
        private GroupBox _gbException;
        private Button _btnDeleteException;
        private Button _btnAddException;
        private ListBox _lbException;
        private ComboBox _cbException;
        private Label _laException;
        private GroupBox _gbAssumptionValue;
        private Button _btnDeleteAssumptionValue;
        private Button _btnAddAssumptionValue;
        private ListBox _lbAssunmptionValue;
        private ComboBox _cbAssamption;
        private Label _laAssumption;
        private ComboBox _cbErrorBehavior;
        private Label _laErrorBehavior;
        private TextBox _tbErrorMessage;
        private GroupBox _gbChain;
        private ListBox _lbChain;
        private Button _btnDeleteChain;
        private Button _btnAddChain;
        private Button _btnOK;
        private Button _btnCancel;
        ///// <summary>
        ///// 必要なデザイナ変数です。
        ///// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The pack being edited. OK writes every setting straight into this object, and
        /// ActivityPackData hands the same object back to the caller.
        /// </summary>
        private ActivityPack _ap;
        /// <summary>
        /// Snapshot made in the constructor with ActivityPack's copy constructor. Only its
        /// ChainActivity list is read, and only by the Cancel handler.
        /// </summary>
        private ActivityPack _apOrg;
        private TextBox _tbGroup;
        private Label _laGroup;
        private CheckBox _cbPrimary;
        private GroupBox _gbToothPicture;
        private CheckBox _cbShowOralInfoPane;
        private Label _laProsthesisType;
        private ComboBox _cbProsthesisType;
        private Button _btnFillColor;
        private Label _laErrorMessage;
        private ComboBox _cbUnit;
        private Label _laUnit;
        private CheckBox _cbShowOralInfo;
        private Label _laDisplayName;
        private TextBox _tbDisplayName;
        private CheckBox _cbShowGroup;

        /// <summary>
        /// Supplies the list of activities offered when chain activities are added. It is not read
        /// anywhere else.
        /// </summary>
        private Activity _ab;
        private GroupBox _gbImpression;
        private Button _btnImpression;
        private Label _laImpression;

        /// <summary>
        /// ID of the chosen findings comment. It starts from the pack, the comment picker replaces
        /// it, and OK writes it back. _iPlan does the same for the plan comment.
        /// </summary>
        private int _iImpression = 0;
        private GroupBox _gbTreatment;
        private ListBox _lbTreatment;
        private Button _btnAddTreamtent;
        private Button _btnDeleteTreatment;
        private GroupBox _gbDisease;
        private ListBox _lbDisease;
        private Button _btnAddDisease;
        private Button _btnDeleteDisease;
        private TabPage _tpTarget;
        private Button _btnDown;
        private Button _btnUp;
        private GroupBox _gbPlan;
        private Button _btnPlan;
        private Label _laPlan;
        private int _iPlan = 0;
        private Button _btnChainUp;
        private Button _btnChainDown;
        private Label _laDuration;
        private TextBox _lbDuration;
        private ComboBox _cbDurationUnit;
        private Label _laAfter;
        private CheckBox _cbAllowHookBar;
        private CheckBox _cbMakeArtificialSet;
        private CheckBox _cbSetArtificialSet;
        private RadioButton _rOn;
        private RadioButton _rNone;
        private RadioButton _rOff;
        private TextBox _tbDiseaseGroupName;
        private CheckBox _cbPrimaryTreatment;
        private CheckBox _cbOrthodontics;
        private TextBox _tbName2;
        private Label _laName2;
        private CheckBox _cbIgnoreActivityName;
        private CheckBox _cbIgnoreScore;
        private CheckBox _cbUnsetActivity;
        private CheckBox _cbFixedOrder;
        private CheckBox _cbPrimaryDisease;
        private Label _lTargetTooth;
        private ComboBox _comTargetTooth;

        public ActivityPack ActivityPackData { get { return _ap; } }

        /// <summary>
        /// EditActivityForm クラスの新しいインスタンスを初期化します。
        /// </summary>
        public EditActivityForm(Activity ab, ActivityPack ap)
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            _ab = ab;

            _ap = ap;

            // The snapshot is taken before any control is filled, so Cancel can refill the chain
            // list from it after the user has added, removed or moved chain rows.
            _apOrg = new ActivityPack(_ap);

            _tbName.Text = _ap.ActivityName;
            _tbName2.Text = _ap.Name;
            this.Text = _ap.ActivityName + " - アクティビティーの編集";

            _tbGroup.Text = _ap.GroupName;

            _tbDisplayName.Text = _ap.DisplayName;
            // Each combo-box index is the integer value of the matching enum, both here and in OK.
            // The drop-down list starts at index -1, so setting an index raises
            // SelectedIndexChanged, and the constraint controls are enabled or disabled to match
            // the loaded value before the dialog is shown.
            _cbAssamption.SelectedIndex = (int)_ap.Assumption;
            // Lets the whole constraint list drop down without a scroll bar.
            _cbAssamption.MaxDropDownItems = _cbAssamption.Items.Count;

            _cbShowOralInfoPane.Checked = _ap.ShowQuickPane;
            _cbShowOralInfo.Checked = _ap.ShowOralInformation;
            _cbShowGroup.Checked = _ap.ShowGroup;

            // Until OK reads it back, the button's back colour is the only place the fill colour
            // is held.
            _btnFillColor.BackColor = _ap.GetFillColor();
            _cbProsthesisType.SelectedIndex = (int)_ap.FillType;
            _cbUnit.SelectedIndex = (int)_ap.GroupUnit;

            // Codes that have no treatment master entry are skipped when the list is built.
            // Because OK rebuilds AssumptionValue from this list box, such codes drop out of the
            // pack when the user saves.
            SetTreatmentListBox(_lbAssunmptionValue, _ap.AssumptionValue);

            // Raises _cbException_SelectedIndexChanged, which enables the exception-treatment
            // group only for a non-zero mode.
            _cbException.SelectedIndex = (int)_ap.Exception;
            SetTreatmentListBox(_lbException, _ap.ExceptionValue);
            _cbErrorBehavior.SelectedIndex = (int)_ap.ErrorBehavior;
            _tbErrorMessage.Text = _ap.ErrorMessage;

            // The list box gets the pack's own ChainActivityDescription objects, not copies.
            // Duration and unit edits therefore change the pack's entries directly.
            SetActivityListBox(_lbChain, _ap.ChainActivity);

            // SetDiseaseListBox only appends, so the box is cleared first. The stored codes are
            // shown as saved; they are not re-read from the group named in DiseaseGroupName.
            _lbDisease.Items.Clear();
            SetDiseaseListBox(_lbDisease, _ap.GetDiseaseList());

            _tbDiseaseGroupName.Text = _ap.DiseaseGroupName;


            _cbPrimary.Checked = _ap.Primary;

            _cbIgnoreActivityName.Checked = _ap.IgnoreActivityName;
            _cbUnsetActivity.Checked = _ap.UnsetActivity;
            _cbFixedOrder.Checked = _ap.FixedOrder;

            _comTargetTooth.SelectedIndex = (int)_ap.TargetTooth;

            _cbPrimaryDisease.Checked = _ap.PrimaryDisease;

            _cbOrthodontics.Checked = _ap.Orthodontics;
            _cbAllowHookBar.Checked = _ap.AllowHookBar;
            _cbMakeArtificialSet.Checked = _ap.MakeArtificialSet;
            _cbSetArtificialSet.Checked = _ap.SetArtificialSet;

            // CheckedChanged fires only when the value changes. With ShowOralInformation false the
            // event never runs, so without this call the oral-info controls would stay enabled.
            EnableOralInfoControl(_cbShowOralInfo.Checked);

            // Cure descriptions go in as copies of the pack's items. OK rebuilds CureDescription
            // from whatever the list holds at that point.
            foreach (ActivityCureDescriptionItem cdi in _ap.CureDescription.ToArray())
            {
                _lbTreatment.Items.Add(new ActivityCureDescriptionItem(cdi));
            }

            _iImpression = _ap.ImpressionCommentID;
            // If the lookup yields null, the label stays blank, but the ID is still kept and
            // written back on OK.
            CommentItem impression = MasterBase.Master.Comment.GetCommentItem(_iImpression);
            if (impression != null)
            {
                _laImpression.Text = impression.Text;
            }

            _iPlan = _ap.PlanCommentID;
            // The same lookup for the plan comment. The impression variable is reused only to hold
            // the result.
            impression = MasterBase.Master.Comment.GetCommentItem(_iPlan);
            if (impression != null)
            {
                _laPlan.Text = impression.Text;
            }
        }

        /// <summary>
        /// Replaces the list box contents with one MasterInfo per code in al, holding the code plus
        /// the base name and score looked up for Global.Now. A code the treatment master does not
        /// return is left out, so codes {101, 999} with no entry for 999 give a single row.
        /// </summary>
        private void SetTreatmentListBox(ListBox lb, ArrayList al)
        {
            lb.Items.Clear();
            foreach (int code in al)
            {
                MasterInfo mi = new MasterInfo();
                mi.CodeNumber = code;
                TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(code);
                if (ti != null)
                {
                    mi.Text = ti.GetName(Global.Now, MasterName.Base);
                    mi.Score = ti.GetScore(Global.Now, AdditionalType.None);
                    lb.Items.Add(mi);
                }
            }
        }

        /// <summary>
        /// Appends one MasterInfo per disease code, with the base name from the disease master, and
        /// never clears the box. ShowDiseaseList relies on this to merge several groups into one
        /// list. The box it fills is Sorted, so rows follow the list box's sort order, not code
        /// order.
        /// </summary>
        private void SetDiseaseListBox(ListBox lb, ArrayList al)
        {
            if (al.Count > 0)
            {
                foreach (int code in al)
                {
                    MasterInfo mi = new MasterInfo();
                    mi.CodeNumber = code;
                    mi.Text = MasterBase.Master.Disease.GetName(code, MasterName.Base);
                    lb.Items.Add(mi);
                }
            }
        }

        /// <summary>
        /// Fills the list box with the ChainActivityDescription objects themselves, in the list's
        /// order.
        /// </summary>
        private void SetActivityListBox(ListBox lb, ArrayList al)
        {
            lb.Items.Clear();
            if (al.Count > 0)
            {
                foreach (ChainActivityDescription name in al)
                {
                    lb.Items.Add(name);
                }
            }
        }

        /// <summary>
        /// The reverse of SetActivityListBox: it empties al and refills it from the list box in
        /// display order. This is how moves made with the up and down buttons become the saved
        /// chain order.
        /// </summary>
        private void SetActivityList(ArrayList al, ListBox lb)
        {
            al.Clear();
            if (lb.Items.Count > 0)
            {
                foreach (ChainActivityDescription des in lb.Items)
                {
                    al.Add(des);
                }
            }
        }

        /// <summary>
        /// Empties al and refills it with just the CodeNumber of each MasterInfo row. The names and
        /// scores shown in the box are not stored.
        /// </summary>
        private void SetMasterList(ArrayList al, ListBox lb)
        {
            al.Clear();
            if (lb.Items.Count > 0)
            {
                foreach (MasterInfo info in lb.Items)
                {
                    al.Add(info.CodeNumber);
                }
            }
        }

        ///// <summary>
        ///// 使用されているすべてのリソースをクリーンアップします。
        ///// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose call, not from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this._tc = new System.Windows.Forms.TabControl();
            this._tpActivity = new System.Windows.Forms.TabPage();
            this._lTargetTooth = new System.Windows.Forms.Label();
            this._comTargetTooth = new System.Windows.Forms.ComboBox();
            this._cbFixedOrder = new System.Windows.Forms.CheckBox();
            this._cbUnsetActivity = new System.Windows.Forms.CheckBox();
            this._cbIgnoreActivityName = new System.Windows.Forms.CheckBox();
            this._tbName2 = new System.Windows.Forms.TextBox();
            this._laName2 = new System.Windows.Forms.Label();
            this._cbOrthodontics = new System.Windows.Forms.CheckBox();
            this._cbSetArtificialSet = new System.Windows.Forms.CheckBox();
            this._cbMakeArtificialSet = new System.Windows.Forms.CheckBox();
            this._cbAllowHookBar = new System.Windows.Forms.CheckBox();
            this._gbToothPicture = new System.Windows.Forms.GroupBox();
            this._cbShowGroup = new System.Windows.Forms.CheckBox();
            this._tbDisplayName = new System.Windows.Forms.TextBox();
            this._laDisplayName = new System.Windows.Forms.Label();
            this._cbShowOralInfo = new System.Windows.Forms.CheckBox();
            this._cbUnit = new System.Windows.Forms.ComboBox();
            this._laUnit = new System.Windows.Forms.Label();
            this._btnFillColor = new System.Windows.Forms.Button();
            this._cbProsthesisType = new System.Windows.Forms.ComboBox();
            this._laProsthesisType = new System.Windows.Forms.Label();
            this._cbShowOralInfoPane = new System.Windows.Forms.CheckBox();
            this._cbPrimary = new System.Windows.Forms.CheckBox();
            this._tbGroup = new System.Windows.Forms.TextBox();
            this._laGroup = new System.Windows.Forms.Label();
            this._gbChain = new System.Windows.Forms.GroupBox();
            this._laAfter = new System.Windows.Forms.Label();
            this._cbDurationUnit = new System.Windows.Forms.ComboBox();
            this._lbDuration = new System.Windows.Forms.TextBox();
            this._laDuration = new System.Windows.Forms.Label();
            this._btnChainDown = new System.Windows.Forms.Button();
            this._btnChainUp = new System.Windows.Forms.Button();
            this._lbChain = new System.Windows.Forms.ListBox();
            this._btnDeleteChain = new System.Windows.Forms.Button();
            this._btnAddChain = new System.Windows.Forms.Button();
            this._tbName = new System.Windows.Forms.TextBox();
            this._laName = new System.Windows.Forms.Label();
            this._tpTarget = new System.Windows.Forms.TabPage();
            this._gbPlan = new System.Windows.Forms.GroupBox();
            this._btnPlan = new System.Windows.Forms.Button();
            this._laPlan = new System.Windows.Forms.Label();
            this._gbImpression = new System.Windows.Forms.GroupBox();
            this._btnImpression = new System.Windows.Forms.Button();
            this._laImpression = new System.Windows.Forms.Label();
            this._gbTreatment = new System.Windows.Forms.GroupBox();
            this._cbIgnoreScore = new System.Windows.Forms.CheckBox();
            this._cbPrimaryTreatment = new System.Windows.Forms.CheckBox();
            this._rOff = new System.Windows.Forms.RadioButton();
            this._rOn = new System.Windows.Forms.RadioButton();
            this._rNone = new System.Windows.Forms.RadioButton();
            this._btnUp = new System.Windows.Forms.Button();
            this._btnDown = new System.Windows.Forms.Button();
            this._lbTreatment = new System.Windows.Forms.ListBox();
            this._btnAddTreamtent = new System.Windows.Forms.Button();
            this._btnDeleteTreatment = new System.Windows.Forms.Button();
            this._gbDisease = new System.Windows.Forms.GroupBox();
            this._cbPrimaryDisease = new System.Windows.Forms.CheckBox();
            this._tbDiseaseGroupName = new System.Windows.Forms.TextBox();
            this._lbDisease = new System.Windows.Forms.ListBox();
            this._btnAddDisease = new System.Windows.Forms.Button();
            this._btnDeleteDisease = new System.Windows.Forms.Button();
            this._tpAssumption = new System.Windows.Forms.TabPage();
            this._tbErrorMessage = new System.Windows.Forms.TextBox();
            this._laErrorMessage = new System.Windows.Forms.Label();
            this._cbErrorBehavior = new System.Windows.Forms.ComboBox();
            this._laErrorBehavior = new System.Windows.Forms.Label();
            this._gbException = new System.Windows.Forms.GroupBox();
            this._btnDeleteException = new System.Windows.Forms.Button();
            this._btnAddException = new System.Windows.Forms.Button();
            this._lbException = new System.Windows.Forms.ListBox();
            this._cbException = new System.Windows.Forms.ComboBox();
            this._laException = new System.Windows.Forms.Label();
            this._gbAssumptionValue = new System.Windows.Forms.GroupBox();
            this._btnDeleteAssumptionValue = new System.Windows.Forms.Button();
            this._btnAddAssumptionValue = new System.Windows.Forms.Button();
            this._lbAssunmptionValue = new System.Windows.Forms.ListBox();
            this._cbAssamption = new System.Windows.Forms.ComboBox();
            this._laAssumption = new System.Windows.Forms.Label();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._tc.SuspendLayout();
            this._tpActivity.SuspendLayout();
            this._gbToothPicture.SuspendLayout();
            this._gbChain.SuspendLayout();
            this._tpTarget.SuspendLayout();
            this._gbPlan.SuspendLayout();
            this._gbImpression.SuspendLayout();
            this._gbTreatment.SuspendLayout();
            this._gbDisease.SuspendLayout();
            this._tpAssumption.SuspendLayout();
            this._gbException.SuspendLayout();
            this._gbAssumptionValue.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tc
            // 
            this._tc.Controls.Add(this._tpActivity);
            this._tc.Controls.Add(this._tpTarget);
            this._tc.Controls.Add(this._tpAssumption);
            this._tc.Dock = System.Windows.Forms.DockStyle.Top;
            this._tc.Location = new System.Drawing.Point(0, 0);
            this._tc.Name = "_tc";
            this._tc.SelectedIndex = 0;
            this._tc.Size = new System.Drawing.Size(554, 653);
            this._tc.TabIndex = 0;
            // 
            // _tpActivity
            // 
            this._tpActivity.Controls.Add(this._lTargetTooth);
            this._tpActivity.Controls.Add(this._comTargetTooth);
            this._tpActivity.Controls.Add(this._cbFixedOrder);
            this._tpActivity.Controls.Add(this._cbUnsetActivity);
            this._tpActivity.Controls.Add(this._cbIgnoreActivityName);
            this._tpActivity.Controls.Add(this._tbName2);
            this._tpActivity.Controls.Add(this._laName2);
            this._tpActivity.Controls.Add(this._cbOrthodontics);
            this._tpActivity.Controls.Add(this._cbSetArtificialSet);
            this._tpActivity.Controls.Add(this._cbMakeArtificialSet);
            this._tpActivity.Controls.Add(this._cbAllowHookBar);
            this._tpActivity.Controls.Add(this._gbToothPicture);
            this._tpActivity.Controls.Add(this._cbPrimary);
            this._tpActivity.Controls.Add(this._tbGroup);
            this._tpActivity.Controls.Add(this._laGroup);
            this._tpActivity.Controls.Add(this._gbChain);
            this._tpActivity.Controls.Add(this._tbName);
            this._tpActivity.Controls.Add(this._laName);
            this._tpActivity.Location = new System.Drawing.Point(4, 27);
            this._tpActivity.Name = "_tpActivity";
            this._tpActivity.Size = new System.Drawing.Size(546, 622);
            this._tpActivity.TabIndex = 0;
            this._tpActivity.Text = "アクティビティー";
            // 
            // _lTargetTooth
            // 
            this._lTargetTooth.AutoSize = true;
            this._lTargetTooth.Location = new System.Drawing.Point(8, 219);
            this._lTargetTooth.Name = "_lTargetTooth";
            this._lTargetTooth.Size = new System.Drawing.Size(44, 18);
            this._lTargetTooth.TabIndex = 18;
            this._lTargetTooth.Text = "対象歯";
            // 
            // _comTargetTooth
            // 
            this._comTargetTooth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comTargetTooth.FormattingEnabled = true;
            this._comTargetTooth.Items.AddRange(new object[] {
            "なし",
            "永久歯",
            "乳歯"});
            this._comTargetTooth.Location = new System.Drawing.Point(154, 219);
            this._comTargetTooth.Name = "_comTargetTooth";
            this._comTargetTooth.Size = new System.Drawing.Size(121, 26);
            this._comTargetTooth.TabIndex = 17;
            // 
            // _cbFixedOrder
            // 
            this._cbFixedOrder.AutoSize = true;
            this._cbFixedOrder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbFixedOrder.Location = new System.Drawing.Point(186, 182);
            this._cbFixedOrder.Name = "_cbFixedOrder";
            this._cbFixedOrder.Size = new System.Drawing.Size(168, 23);
            this._cbFixedOrder.TabIndex = 13;
            this._cbFixedOrder.Text = "並び替えを許可しない(&J)";
            // 
            // _cbUnsetActivity
            // 
            this._cbUnsetActivity.AutoSize = true;
            this._cbUnsetActivity.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbUnsetActivity.Location = new System.Drawing.Point(10, 182);
            this._cbUnsetActivity.Name = "_cbUnsetActivity";
            this._cbUnsetActivity.Size = new System.Drawing.Size(111, 23);
            this._cbUnsetActivity.TabIndex = 12;
            this._cbUnsetActivity.Text = "未来院請求(&Z)";
            // 
            // _cbIgnoreActivityName
            // 
            this._cbIgnoreActivityName.AutoSize = true;
            this._cbIgnoreActivityName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbIgnoreActivityName.Location = new System.Drawing.Point(328, 108);
            this._cbIgnoreActivityName.Name = "_cbIgnoreActivityName";
            this._cbIgnoreActivityName.Size = new System.Drawing.Size(134, 23);
            this._cbIgnoreActivityName.TabIndex = 8;
            this._cbIgnoreActivityName.Text = "単独治療とする(&E)";
            // 
            // _tbName2
            // 
            this._tbName2.Location = new System.Drawing.Point(154, 71);
            this._tbName2.Name = "_tbName2";
            this._tbName2.Size = new System.Drawing.Size(382, 25);
            this._tbName2.TabIndex = 5;
            // 
            // _laName2
            // 
            this._laName2.AutoSize = true;
            this._laName2.Location = new System.Drawing.Point(8, 71);
            this._laName2.Name = "_laName2";
            this._laName2.Size = new System.Drawing.Size(54, 18);
            this._laName2.TabIndex = 4;
            this._laName2.Text = "名称(&2):";
            this._laName2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbOrthodontics
            // 
            this._cbOrthodontics.AutoSize = true;
            this._cbOrthodontics.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbOrthodontics.Location = new System.Drawing.Point(186, 108);
            this._cbOrthodontics.Name = "_cbOrthodontics";
            this._cbOrthodontics.Size = new System.Drawing.Size(99, 23);
            this._cbOrthodontics.TabIndex = 7;
            this._cbOrthodontics.Text = "保険矯正(&B)";
            // 
            // _cbSetArtificialSet
            // 
            this._cbSetArtificialSet.AutoSize = true;
            this._cbSetArtificialSet.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbSetArtificialSet.Location = new System.Drawing.Point(186, 143);
            this._cbSetArtificialSet.Name = "_cbSetArtificialSet";
            this._cbSetArtificialSet.Size = new System.Drawing.Size(127, 23);
            this._cbSetArtificialSet.TabIndex = 10;
            this._cbSetArtificialSet.Text = "人工物セット(&W)";
            // 
            // _cbMakeArtificialSet
            // 
            this._cbMakeArtificialSet.AutoSize = true;
            this._cbMakeArtificialSet.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbMakeArtificialSet.Location = new System.Drawing.Point(10, 143);
            this._cbMakeArtificialSet.Name = "_cbMakeArtificialSet";
            this._cbMakeArtificialSet.Size = new System.Drawing.Size(135, 23);
            this._cbMakeArtificialSet.TabIndex = 9;
            this._cbMakeArtificialSet.Text = "人工物作成開始(&Y)";
            // 
            // _cbAllowHookBar
            // 
            this._cbAllowHookBar.AutoSize = true;
            this._cbAllowHookBar.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbAllowHookBar.Location = new System.Drawing.Point(328, 143);
            this._cbAllowHookBar.Name = "_cbAllowHookBar";
            this._cbAllowHookBar.Size = new System.Drawing.Size(171, 23);
            this._cbAllowHookBar.TabIndex = 11;
            this._cbAllowHookBar.Text = "鉤歯・バーを選択する(&X)";
            // 
            // _gbToothPicture
            // 
            this._gbToothPicture.Controls.Add(this._cbShowGroup);
            this._gbToothPicture.Controls.Add(this._tbDisplayName);
            this._gbToothPicture.Controls.Add(this._laDisplayName);
            this._gbToothPicture.Controls.Add(this._cbShowOralInfo);
            this._gbToothPicture.Controls.Add(this._cbUnit);
            this._gbToothPicture.Controls.Add(this._laUnit);
            this._gbToothPicture.Controls.Add(this._btnFillColor);
            this._gbToothPicture.Controls.Add(this._cbProsthesisType);
            this._gbToothPicture.Controls.Add(this._laProsthesisType);
            this._gbToothPicture.Controls.Add(this._cbShowOralInfoPane);
            this._gbToothPicture.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbToothPicture.Location = new System.Drawing.Point(11, 448);
            this._gbToothPicture.Name = "_gbToothPicture";
            this._gbToothPicture.Size = new System.Drawing.Size(528, 158);
            this._gbToothPicture.TabIndex = 16;
            this._gbToothPicture.TabStop = false;
            this._gbToothPicture.Text = "口腔内情報";
            // 
            // _cbShowGroup
            // 
            this._cbShowGroup.AutoSize = true;
            this._cbShowGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbShowGroup.Location = new System.Drawing.Point(368, 55);
            this._cbShowGroup.Name = "_cbShowGroup";
            this._cbShowGroup.Size = new System.Drawing.Size(148, 23);
            this._cbShowGroup.TabIndex = 2;
            this._cbShowGroup.Text = "グループ表示する(&Q)";
            // 
            // _tbDisplayName
            // 
            this._tbDisplayName.Location = new System.Drawing.Point(110, 57);
            this._tbDisplayName.Name = "_tbDisplayName";
            this._tbDisplayName.Size = new System.Drawing.Size(242, 25);
            this._tbDisplayName.TabIndex = 4;
            // 
            // _laDisplayName
            // 
            this._laDisplayName.AutoSize = true;
            this._laDisplayName.Location = new System.Drawing.Point(8, 60);
            this._laDisplayName.Name = "_laDisplayName";
            this._laDisplayName.Size = new System.Drawing.Size(79, 18);
            this._laDisplayName.TabIndex = 3;
            this._laDisplayName.Text = "表示名称(&S):";
            this._laDisplayName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbShowOralInfo
            // 
            this._cbShowOralInfo.AutoSize = true;
            this._cbShowOralInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbShowOralInfo.Location = new System.Drawing.Point(8, 24);
            this._cbShowOralInfo.Name = "_cbShowOralInfo";
            this._cbShowOralInfo.Size = new System.Drawing.Size(172, 23);
            this._cbShowOralInfo.TabIndex = 0;
            this._cbShowOralInfo.Text = "口腔内情報に表示する(&H)";
            this._cbShowOralInfo.CheckedChanged += new System.EventHandler(this._cbShowOralInfo_CheckedChanged);
            // 
            // _cbUnit
            // 
            this._cbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbUnit.Enabled = false;
            this._cbUnit.Items.AddRange(new object[] {
            "無し",
            "歯",
            "ブリッジ",
            "義歯"});
            this._cbUnit.Location = new System.Drawing.Point(110, 121);
            this._cbUnit.Name = "_cbUnit";
            this._cbUnit.Size = new System.Drawing.Size(242, 26);
            this._cbUnit.TabIndex = 8;
            // 
            // _laUnit
            // 
            this._laUnit.AutoSize = true;
            this._laUnit.Location = new System.Drawing.Point(8, 122);
            this._laUnit.Name = "_laUnit";
            this._laUnit.Size = new System.Drawing.Size(52, 18);
            this._laUnit.TabIndex = 7;
            this._laUnit.Text = "単位(&I):";
            this._laUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _btnFillColor
            // 
            this._btnFillColor.AutoSize = true;
            this._btnFillColor.Location = new System.Drawing.Point(368, 119);
            this._btnFillColor.Name = "_btnFillColor";
            this._btnFillColor.Size = new System.Drawing.Size(119, 28);
            this._btnFillColor.TabIndex = 9;
            this._btnFillColor.Text = "塗りつぶし色(&L)...";
            this._btnFillColor.Click += new System.EventHandler(this._btnFillColor_Click);
            // 
            // _cbProsthesisType
            // 
            this._cbProsthesisType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbProsthesisType.Items.AddRange(new object[] {
            "無し",
            "面 - インレーや充填など、窩洞面表示",
            "3/4冠・4/5冠",
            "FCK・前装冠",
            "全て - CKやＦＣＫ以外で人工歯など塗りつぶし表示"});
            this._cbProsthesisType.Location = new System.Drawing.Point(110, 89);
            this._cbProsthesisType.Name = "_cbProsthesisType";
            this._cbProsthesisType.Size = new System.Drawing.Size(242, 26);
            this._cbProsthesisType.TabIndex = 6;
            // 
            // _laProsthesisType
            // 
            this._laProsthesisType.AutoSize = true;
            this._laProsthesisType.Location = new System.Drawing.Point(8, 92);
            this._laProsthesisType.Name = "_laProsthesisType";
            this._laProsthesisType.Size = new System.Drawing.Size(74, 18);
            this._laProsthesisType.TabIndex = 5;
            this._laProsthesisType.Text = "表示形式(&R)";
            this._laProsthesisType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbShowOralInfoPane
            // 
            this._cbShowOralInfoPane.AutoSize = true;
            this._cbShowOralInfoPane.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbShowOralInfoPane.Location = new System.Drawing.Point(186, 24);
            this._cbShowOralInfoPane.Name = "_cbShowOralInfoPane";
            this._cbShowOralInfoPane.Size = new System.Drawing.Size(208, 23);
            this._cbShowOralInfoPane.TabIndex = 1;
            this._cbShowOralInfoPane.Text = "口腔内情報ペインに表示する(&O)";
            // 
            // _cbPrimary
            // 
            this._cbPrimary.AutoSize = true;
            this._cbPrimary.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbPrimary.Location = new System.Drawing.Point(10, 108);
            this._cbPrimary.Name = "_cbPrimary";
            this._cbPrimary.Size = new System.Drawing.Size(170, 23);
            this._cbPrimary.TabIndex = 6;
            this._cbPrimary.Text = "治療開始時に表示する(&P)";
            // 
            // _tbGroup
            // 
            this._tbGroup.Location = new System.Drawing.Point(154, 8);
            this._tbGroup.Name = "_tbGroup";
            this._tbGroup.Size = new System.Drawing.Size(382, 25);
            this._tbGroup.TabIndex = 1;
            // 
            // _laGroup
            // 
            this._laGroup.AutoSize = true;
            this._laGroup.Location = new System.Drawing.Point(8, 8);
            this._laGroup.Name = "_laGroup";
            this._laGroup.Size = new System.Drawing.Size(92, 18);
            this._laGroup.TabIndex = 0;
            this._laGroup.Text = "グループ名(&G):";
            this._laGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _gbChain
            // 
            this._gbChain.Controls.Add(this._laAfter);
            this._gbChain.Controls.Add(this._cbDurationUnit);
            this._gbChain.Controls.Add(this._lbDuration);
            this._gbChain.Controls.Add(this._laDuration);
            this._gbChain.Controls.Add(this._btnChainDown);
            this._gbChain.Controls.Add(this._btnChainUp);
            this._gbChain.Controls.Add(this._lbChain);
            this._gbChain.Controls.Add(this._btnDeleteChain);
            this._gbChain.Controls.Add(this._btnAddChain);
            this._gbChain.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbChain.Location = new System.Drawing.Point(11, 258);
            this._gbChain.Name = "_gbChain";
            this._gbChain.Size = new System.Drawing.Size(528, 184);
            this._gbChain.TabIndex = 15;
            this._gbChain.TabStop = false;
            this._gbChain.Text = "連鎖アクティビティー";
            // 
            // _laAfter
            // 
            this._laAfter.AutoSize = true;
            this._laAfter.Location = new System.Drawing.Point(303, 152);
            this._laAfter.Name = "_laAfter";
            this._laAfter.Size = new System.Drawing.Size(80, 18);
            this._laAfter.TabIndex = 8;
            this._laAfter.Text = "経過後算定可";
            this._laAfter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDurationUnit
            // 
            this._cbDurationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbDurationUnit.Enabled = false;
            this._cbDurationUnit.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._cbDurationUnit.Items.AddRange(new object[] {
            "日",
            "ヶ月",
            "年"});
            this._cbDurationUnit.Location = new System.Drawing.Point(216, 149);
            this._cbDurationUnit.Name = "_cbDurationUnit";
            this._cbDurationUnit.Size = new System.Drawing.Size(64, 26);
            this._cbDurationUnit.TabIndex = 7;
            this._cbDurationUnit.SelectedIndexChanged += new System.EventHandler(this._cbDurationUnit_SelectedIndexChanged);
            // 
            // _lbDuration
            // 
            this._lbDuration.Enabled = false;
            this._lbDuration.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._lbDuration.Location = new System.Drawing.Point(110, 149);
            this._lbDuration.Name = "_lbDuration";
            this._lbDuration.Size = new System.Drawing.Size(100, 25);
            this._lbDuration.TabIndex = 6;
            this._lbDuration.TextChanged += new System.EventHandler(this._lbDuration_TextChanged);
            // 
            // _laDuration
            // 
            this._laDuration.AutoSize = true;
            this._laDuration.Location = new System.Drawing.Point(8, 152);
            this._laDuration.Name = "_laDuration";
            this._laDuration.Size = new System.Drawing.Size(92, 18);
            this._laDuration.TabIndex = 5;
            this._laDuration.Text = "有効化時期(&U):";
            this._laDuration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _btnChainDown
            // 
            this._btnChainDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnChainDown.AutoSize = true;
            this._btnChainDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnChainDown.Location = new System.Drawing.Point(438, 121);
            this._btnChainDown.Name = "_btnChainDown";
            this._btnChainDown.Size = new System.Drawing.Size(75, 27);
            this._btnChainDown.TabIndex = 4;
            this._btnChainDown.Text = "下へ(&O)";
            this._btnChainDown.Click += new System.EventHandler(this._btnChainDown_Click);
            // 
            // _btnChainUp
            // 
            this._btnChainUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnChainUp.AutoSize = true;
            this._btnChainUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnChainUp.Location = new System.Drawing.Point(438, 89);
            this._btnChainUp.Name = "_btnChainUp";
            this._btnChainUp.Size = new System.Drawing.Size(75, 27);
            this._btnChainUp.TabIndex = 3;
            this._btnChainUp.Text = "上へ(&U)";
            this._btnChainUp.Click += new System.EventHandler(this._btnChainUp_Click);
            // 
            // _lbChain
            // 
            this._lbChain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbChain.ItemHeight = 18;
            this._lbChain.Location = new System.Drawing.Point(11, 24);
            this._lbChain.Name = "_lbChain";
            this._lbChain.Size = new System.Drawing.Size(421, 112);
            this._lbChain.TabIndex = 0;
            this._lbChain.SelectedIndexChanged += new System.EventHandler(this._lbChain_SelectedIndexChanged);
            // 
            // _btnDeleteChain
            // 
            this._btnDeleteChain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnDeleteChain.AutoSize = true;
            this._btnDeleteChain.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnDeleteChain.Location = new System.Drawing.Point(436, 57);
            this._btnDeleteChain.Name = "_btnDeleteChain";
            this._btnDeleteChain.Size = new System.Drawing.Size(77, 27);
            this._btnDeleteChain.TabIndex = 2;
            this._btnDeleteChain.Text = "削除(&D)";
            this._btnDeleteChain.Click += new System.EventHandler(this._btnDeleteChain_Click);
            // 
            // _btnAddChain
            // 
            this._btnAddChain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnAddChain.AutoSize = true;
            this._btnAddChain.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnAddChain.Location = new System.Drawing.Point(437, 25);
            this._btnAddChain.Name = "_btnAddChain";
            this._btnAddChain.Size = new System.Drawing.Size(76, 27);
            this._btnAddChain.TabIndex = 1;
            this._btnAddChain.Text = "追加(&A)...";
            this._btnAddChain.Click += new System.EventHandler(this._btnAddChain_Click);
            // 
            // _tbName
            // 
            this._tbName.Location = new System.Drawing.Point(154, 40);
            this._tbName.Name = "_tbName";
            this._tbName.Size = new System.Drawing.Size(382, 25);
            this._tbName.TabIndex = 3;
            // 
            // _laName
            // 
            this._laName.AutoSize = true;
            this._laName.Location = new System.Drawing.Point(8, 40);
            this._laName.Name = "_laName";
            this._laName.Size = new System.Drawing.Size(140, 18);
            this._laName.TabIndex = 2;
            this._laName.Text = "アクティビティー名(&N):";
            this._laName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tpTarget
            // 
            this._tpTarget.Controls.Add(this._gbPlan);
            this._tpTarget.Controls.Add(this._gbImpression);
            this._tpTarget.Controls.Add(this._gbTreatment);
            this._tpTarget.Controls.Add(this._gbDisease);
            this._tpTarget.Location = new System.Drawing.Point(4, 27);
            this._tpTarget.Name = "_tpTarget";
            this._tpTarget.Size = new System.Drawing.Size(546, 622);
            this._tpTarget.TabIndex = 1;
            this._tpTarget.Text = "対象";
            // 
            // _gbPlan
            // 
            this._gbPlan.Controls.Add(this._btnPlan);
            this._gbPlan.Controls.Add(this._laPlan);
            this._gbPlan.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbPlan.Location = new System.Drawing.Point(8, 433);
            this._gbPlan.Name = "_gbPlan";
            this._gbPlan.Size = new System.Drawing.Size(528, 48);
            this._gbPlan.TabIndex = 3;
            this._gbPlan.TabStop = false;
            this._gbPlan.Text = "診療計画";
            // 
            // _btnPlan
            // 
            this._btnPlan.AutoSize = true;
            this._btnPlan.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnPlan.Location = new System.Drawing.Point(440, 16);
            this._btnPlan.Name = "_btnPlan";
            this._btnPlan.Size = new System.Drawing.Size(77, 27);
            this._btnPlan.TabIndex = 1;
            this._btnPlan.Text = "選択(&O)...";
            this._btnPlan.Click += new System.EventHandler(this._btnPlan_Click);
            // 
            // _laPlan
            // 
            this._laPlan.Location = new System.Drawing.Point(8, 16);
            this._laPlan.Name = "_laPlan";
            this._laPlan.Size = new System.Drawing.Size(424, 24);
            this._laPlan.TabIndex = 0;
            // 
            // _gbImpression
            // 
            this._gbImpression.Controls.Add(this._btnImpression);
            this._gbImpression.Controls.Add(this._laImpression);
            this._gbImpression.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbImpression.Location = new System.Drawing.Point(8, 377);
            this._gbImpression.Name = "_gbImpression";
            this._gbImpression.Size = new System.Drawing.Size(528, 48);
            this._gbImpression.TabIndex = 2;
            this._gbImpression.TabStop = false;
            this._gbImpression.Text = "初診・再診所見";
            // 
            // _btnImpression
            // 
            this._btnImpression.AutoSize = true;
            this._btnImpression.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnImpression.Location = new System.Drawing.Point(440, 16);
            this._btnImpression.Name = "_btnImpression";
            this._btnImpression.Size = new System.Drawing.Size(77, 27);
            this._btnImpression.TabIndex = 1;
            this._btnImpression.Text = "選択(&O)...";
            this._btnImpression.Click += new System.EventHandler(this._btnImpression_Click);
            // 
            // _laImpression
            // 
            this._laImpression.Location = new System.Drawing.Point(8, 16);
            this._laImpression.Name = "_laImpression";
            this._laImpression.Size = new System.Drawing.Size(424, 24);
            this._laImpression.TabIndex = 0;
            // 
            // _gbTreatment
            // 
            this._gbTreatment.Controls.Add(this._cbIgnoreScore);
            this._gbTreatment.Controls.Add(this._cbPrimaryTreatment);
            this._gbTreatment.Controls.Add(this._rOff);
            this._gbTreatment.Controls.Add(this._rOn);
            this._gbTreatment.Controls.Add(this._rNone);
            this._gbTreatment.Controls.Add(this._btnUp);
            this._gbTreatment.Controls.Add(this._btnDown);
            this._gbTreatment.Controls.Add(this._lbTreatment);
            this._gbTreatment.Controls.Add(this._btnAddTreamtent);
            this._gbTreatment.Controls.Add(this._btnDeleteTreatment);
            this._gbTreatment.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbTreatment.Location = new System.Drawing.Point(8, 177);
            this._gbTreatment.Name = "_gbTreatment";
            this._gbTreatment.Size = new System.Drawing.Size(528, 184);
            this._gbTreatment.TabIndex = 1;
            this._gbTreatment.TabStop = false;
            this._gbTreatment.Text = "対象処置セット(&S)";
            // 
            // _cbIgnoreScore
            // 
            this._cbIgnoreScore.AutoSize = true;
            this._cbIgnoreScore.Location = new System.Drawing.Point(338, 152);
            this._cbIgnoreScore.Name = "_cbIgnoreScore";
            this._cbIgnoreScore.Size = new System.Drawing.Size(82, 22);
            this._cbIgnoreScore.TabIndex = 5;
            this._cbIgnoreScore.Text = "点数無(&G)";
            this._cbIgnoreScore.UseVisualStyleBackColor = true;
            this._cbIgnoreScore.CheckedChanged += new System.EventHandler(this._cbIgnoreScore_CheckedChanged);
            // 
            // _cbPrimaryTreatment
            // 
            this._cbPrimaryTreatment.AutoSize = true;
            this._cbPrimaryTreatment.Location = new System.Drawing.Point(192, 152);
            this._cbPrimaryTreatment.Name = "_cbPrimaryTreatment";
            this._cbPrimaryTreatment.Size = new System.Drawing.Size(140, 22);
            this._cbPrimaryTreatment.TabIndex = 4;
            this._cbPrimaryTreatment.Text = "プライマリー処置(&P)";
            this._cbPrimaryTreatment.UseVisualStyleBackColor = true;
            this._cbPrimaryTreatment.CheckedChanged += new System.EventHandler(this._cbPrimaryTreatment_CheckedChanged);
            // 
            // _rOff
            // 
            this._rOff.AutoSize = true;
            this._rOff.Location = new System.Drawing.Point(139, 152);
            this._rOff.Name = "_rOff";
            this._rOff.Size = new System.Drawing.Size(43, 22);
            this._rOff.TabIndex = 3;
            this._rOff.TabStop = true;
            this._rOff.Text = "Off";
            this._rOff.UseVisualStyleBackColor = true;
            this._rOff.Click += new System.EventHandler(this._r_Click);
            // 
            // _rOn
            // 
            this._rOn.AutoSize = true;
            this._rOn.Location = new System.Drawing.Point(91, 152);
            this._rOn.Name = "_rOn";
            this._rOn.Size = new System.Drawing.Size(42, 22);
            this._rOn.TabIndex = 2;
            this._rOn.TabStop = true;
            this._rOn.Text = "On";
            this._rOn.UseVisualStyleBackColor = true;
            this._rOn.Click += new System.EventHandler(this._r_Click);
            // 
            // _rNone
            // 
            this._rNone.AutoSize = true;
            this._rNone.Location = new System.Drawing.Point(11, 152);
            this._rNone.Name = "_rNone";
            this._rNone.Size = new System.Drawing.Size(74, 22);
            this._rNone.TabIndex = 1;
            this._rNone.TabStop = true;
            this._rNone.Text = "絶対算定";
            this._rNone.UseVisualStyleBackColor = true;
            this._rNone.Click += new System.EventHandler(this._r_Click);
            // 
            // _btnUp
            // 
            this._btnUp.AutoSize = true;
            this._btnUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnUp.Location = new System.Drawing.Point(426, 109);
            this._btnUp.Name = "_btnUp";
            this._btnUp.Size = new System.Drawing.Size(88, 27);
            this._btnUp.TabIndex = 8;
            this._btnUp.Text = "上へ(&U)";
            this._btnUp.Click += new System.EventHandler(this._btnUp_Click);
            // 
            // _btnDown
            // 
            this._btnDown.AutoSize = true;
            this._btnDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnDown.Location = new System.Drawing.Point(426, 142);
            this._btnDown.Name = "_btnDown";
            this._btnDown.Size = new System.Drawing.Size(87, 27);
            this._btnDown.TabIndex = 9;
            this._btnDown.Text = "下へ(&W)";
            this._btnDown.Click += new System.EventHandler(this._btnDown_Click);
            // 
            // _lbTreatment
            // 
            this._lbTreatment.ItemHeight = 18;
            this._lbTreatment.Location = new System.Drawing.Point(8, 24);
            this._lbTreatment.Name = "_lbTreatment";
            this._lbTreatment.Size = new System.Drawing.Size(412, 112);
            this._lbTreatment.TabIndex = 0;
            this._lbTreatment.SelectedIndexChanged += new System.EventHandler(this._lbTreatment_SelectedIndexChanged);
            // 
            // _btnAddTreamtent
            // 
            this._btnAddTreamtent.AutoSize = true;
            this._btnAddTreamtent.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnAddTreamtent.Location = new System.Drawing.Point(426, 24);
            this._btnAddTreamtent.Name = "_btnAddTreamtent";
            this._btnAddTreamtent.Size = new System.Drawing.Size(88, 27);
            this._btnAddTreamtent.TabIndex = 6;
            this._btnAddTreamtent.Text = "追加(&B)...";
            this._btnAddTreamtent.Click += new System.EventHandler(this._btnAddTreamtent_Click);
            // 
            // _btnDeleteTreatment
            // 
            this._btnDeleteTreatment.AutoSize = true;
            this._btnDeleteTreatment.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnDeleteTreatment.Location = new System.Drawing.Point(426, 57);
            this._btnDeleteTreatment.Name = "_btnDeleteTreatment";
            this._btnDeleteTreatment.Size = new System.Drawing.Size(88, 27);
            this._btnDeleteTreatment.TabIndex = 7;
            this._btnDeleteTreatment.Text = "削除(&X)";
            this._btnDeleteTreatment.Click += new System.EventHandler(this._btnDeleteTreatment_Click);
            // 
            // _gbDisease
            // 
            this._gbDisease.Controls.Add(this._cbPrimaryDisease);
            this._gbDisease.Controls.Add(this._tbDiseaseGroupName);
            this._gbDisease.Controls.Add(this._lbDisease);
            this._gbDisease.Controls.Add(this._btnAddDisease);
            this._gbDisease.Controls.Add(this._btnDeleteDisease);
            this._gbDisease.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbDisease.Location = new System.Drawing.Point(8, 8);
            this._gbDisease.Name = "_gbDisease";
            this._gbDisease.Size = new System.Drawing.Size(528, 163);
            this._gbDisease.TabIndex = 0;
            this._gbDisease.TabStop = false;
            this._gbDisease.Text = "対象病名(&H)";
            // 
            // _cbPrimaryDisease
            // 
            this._cbPrimaryDisease.AutoSize = true;
            this._cbPrimaryDisease.Location = new System.Drawing.Point(11, 121);
            this._cbPrimaryDisease.Name = "_cbPrimaryDisease";
            this._cbPrimaryDisease.Size = new System.Drawing.Size(123, 22);
            this._cbPrimaryDisease.TabIndex = 5;
            this._cbPrimaryDisease.Text = "主因病名のみ対象";
            this._cbPrimaryDisease.UseVisualStyleBackColor = true;
            this._cbPrimaryDisease.CheckedChanged += new System.EventHandler(this._cbPrimaryDisease_CheckedChanged);
            // 
            // _tbDiseaseGroupName
            // 
            this._tbDiseaseGroupName.Location = new System.Drawing.Point(8, 21);
            this._tbDiseaseGroupName.Name = "_tbDiseaseGroupName";
            this._tbDiseaseGroupName.Size = new System.Drawing.Size(412, 25);
            this._tbDiseaseGroupName.TabIndex = 0;
            this._tbDiseaseGroupName.Validated += new System.EventHandler(this._tbDiseaseGroupName_Validated);
            // 
            // _lbDisease
            // 
            this._lbDisease.ItemHeight = 18;
            this._lbDisease.Location = new System.Drawing.Point(8, 56);
            this._lbDisease.Name = "_lbDisease";
            this._lbDisease.Size = new System.Drawing.Size(412, 58);
            this._lbDisease.Sorted = true;
            this._lbDisease.TabIndex = 2;
            // 
            // _btnAddDisease
            // 
            this._btnAddDisease.AutoSize = true;
            this._btnAddDisease.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnAddDisease.Location = new System.Drawing.Point(425, 24);
            this._btnAddDisease.Name = "_btnAddDisease";
            this._btnAddDisease.Size = new System.Drawing.Size(88, 27);
            this._btnAddDisease.TabIndex = 3;
            this._btnAddDisease.Text = "変更(&A)...";
            this._btnAddDisease.Click += new System.EventHandler(this._btnAddDisease_Click);
            // 
            // _btnDeleteDisease
            // 
            this._btnDeleteDisease.AutoSize = true;
            this._btnDeleteDisease.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnDeleteDisease.Location = new System.Drawing.Point(425, 56);
            this._btnDeleteDisease.Name = "_btnDeleteDisease";
            this._btnDeleteDisease.Size = new System.Drawing.Size(88, 27);
            this._btnDeleteDisease.TabIndex = 4;
            this._btnDeleteDisease.Text = "削除(&D)";
            this._btnDeleteDisease.Click += new System.EventHandler(this._btnDeleteDisease_Click);
            // 
            // _tpAssumption
            // 
            this._tpAssumption.Controls.Add(this._tbErrorMessage);
            this._tpAssumption.Controls.Add(this._laErrorMessage);
            this._tpAssumption.Controls.Add(this._cbErrorBehavior);
            this._tpAssumption.Controls.Add(this._laErrorBehavior);
            this._tpAssumption.Controls.Add(this._gbException);
            this._tpAssumption.Controls.Add(this._cbException);
            this._tpAssumption.Controls.Add(this._laException);
            this._tpAssumption.Controls.Add(this._gbAssumptionValue);
            this._tpAssumption.Controls.Add(this._cbAssamption);
            this._tpAssumption.Controls.Add(this._laAssumption);
            this._tpAssumption.Location = new System.Drawing.Point(4, 27);
            this._tpAssumption.Name = "_tpAssumption";
            this._tpAssumption.Size = new System.Drawing.Size(546, 622);
            this._tpAssumption.TabIndex = 3;
            this._tpAssumption.Text = "制約";
            // 
            // _tbErrorMessage
            // 
            this._tbErrorMessage.Location = new System.Drawing.Point(136, 384);
            this._tbErrorMessage.Multiline = true;
            this._tbErrorMessage.Name = "_tbErrorMessage";
            this._tbErrorMessage.Size = new System.Drawing.Size(400, 177);
            this._tbErrorMessage.TabIndex = 9;
            // 
            // _laErrorMessage
            // 
            this._laErrorMessage.AutoSize = true;
            this._laErrorMessage.Location = new System.Drawing.Point(9, 387);
            this._laErrorMessage.Name = "_laErrorMessage";
            this._laErrorMessage.Size = new System.Drawing.Size(129, 18);
            this._laErrorMessage.TabIndex = 8;
            this._laErrorMessage.Text = "エラーメッセージ(&M):";
            this._laErrorMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbErrorBehavior
            // 
            this._cbErrorBehavior.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbErrorBehavior.Items.AddRange(new object[] {
            "メッセージ表示せず、強制中止",
            "メッセージ表示後、強制中止",
            "メッセージ表示後、続行",
            "メッセージ表示後、中止か続行を選択"});
            this._cbErrorBehavior.Location = new System.Drawing.Point(136, 352);
            this._cbErrorBehavior.Name = "_cbErrorBehavior";
            this._cbErrorBehavior.Size = new System.Drawing.Size(400, 26);
            this._cbErrorBehavior.TabIndex = 7;
            // 
            // _laErrorBehavior
            // 
            this._laErrorBehavior.AutoSize = true;
            this._laErrorBehavior.Location = new System.Drawing.Point(9, 355);
            this._laErrorBehavior.Name = "_laErrorBehavior";
            this._laErrorBehavior.Size = new System.Drawing.Size(127, 18);
            this._laErrorBehavior.TabIndex = 6;
            this._laErrorBehavior.Text = "制約違反時の動作(&R):";
            this._laErrorBehavior.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _gbException
            // 
            this._gbException.Controls.Add(this._btnDeleteException);
            this._gbException.Controls.Add(this._btnAddException);
            this._gbException.Controls.Add(this._lbException);
            this._gbException.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbException.Location = new System.Drawing.Point(6, 216);
            this._gbException.Name = "_gbException";
            this._gbException.Size = new System.Drawing.Size(532, 128);
            this._gbException.TabIndex = 5;
            this._gbException.TabStop = false;
            this._gbException.Text = "例外対象処置";
            // 
            // _btnDeleteException
            // 
            this._btnDeleteException.AutoSize = true;
            this._btnDeleteException.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnDeleteException.Location = new System.Drawing.Point(448, 56);
            this._btnDeleteException.Name = "_btnDeleteException";
            this._btnDeleteException.Size = new System.Drawing.Size(75, 27);
            this._btnDeleteException.TabIndex = 2;
            this._btnDeleteException.Text = "削除(&E)...";
            this._btnDeleteException.Click += new System.EventHandler(this._btnDeleteException_Click);
            // 
            // _btnAddException
            // 
            this._btnAddException.AutoSize = true;
            this._btnAddException.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnAddException.Location = new System.Drawing.Point(448, 24);
            this._btnAddException.Name = "_btnAddException";
            this._btnAddException.Size = new System.Drawing.Size(76, 27);
            this._btnAddException.TabIndex = 1;
            this._btnAddException.Text = "追加(&B)...";
            this._btnAddException.Click += new System.EventHandler(this._btnAddException_Click);
            // 
            // _lbException
            // 
            this._lbException.ItemHeight = 18;
            this._lbException.Location = new System.Drawing.Point(6, 24);
            this._lbException.Name = "_lbException";
            this._lbException.Size = new System.Drawing.Size(432, 94);
            this._lbException.TabIndex = 0;
            // 
            // _cbException
            // 
            this._cbException.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbException.Items.AddRange(new object[] {
            "無効化なし",
            "制約違反時に例外対象処置の算定があると制約違反無効化",
            "制約違反時、同一歯に対して例外対象処置の算定があると制約違反無効化",
            "制約違反時、同一歯、同一面に対して例外対象処置の算定があると制約違反無効化"});
            this._cbException.Location = new System.Drawing.Point(114, 184);
            this._cbException.Name = "_cbException";
            this._cbException.Size = new System.Drawing.Size(424, 26);
            this._cbException.TabIndex = 4;
            this._cbException.SelectedIndexChanged += new System.EventHandler(this._cbException_SelectedIndexChanged);
            // 
            // _laException
            // 
            this._laException.AutoSize = true;
            this._laException.Location = new System.Drawing.Point(11, 187);
            this._laException.Name = "_laException";
            this._laException.Size = new System.Drawing.Size(103, 18);
            this._laException.TabIndex = 3;
            this._laException.Text = "制約の無効化(&X):";
            this._laException.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _gbAssumptionValue
            // 
            this._gbAssumptionValue.Controls.Add(this._btnDeleteAssumptionValue);
            this._gbAssumptionValue.Controls.Add(this._btnAddAssumptionValue);
            this._gbAssumptionValue.Controls.Add(this._lbAssunmptionValue);
            this._gbAssumptionValue.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbAssumptionValue.Location = new System.Drawing.Point(6, 48);
            this._gbAssumptionValue.Name = "_gbAssumptionValue";
            this._gbAssumptionValue.Size = new System.Drawing.Size(532, 128);
            this._gbAssumptionValue.TabIndex = 2;
            this._gbAssumptionValue.TabStop = false;
            this._gbAssumptionValue.Text = "制約対象処置";
            // 
            // _btnDeleteAssumptionValue
            // 
            this._btnDeleteAssumptionValue.AutoSize = true;
            this._btnDeleteAssumptionValue.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnDeleteAssumptionValue.Location = new System.Drawing.Point(447, 56);
            this._btnDeleteAssumptionValue.Name = "_btnDeleteAssumptionValue";
            this._btnDeleteAssumptionValue.Size = new System.Drawing.Size(77, 27);
            this._btnDeleteAssumptionValue.TabIndex = 2;
            this._btnDeleteAssumptionValue.Text = "削除(&D)...";
            this._btnDeleteAssumptionValue.Click += new System.EventHandler(this._btnDeleteAssumptionValue_Click);
            // 
            // _btnAddAssumptionValue
            // 
            this._btnAddAssumptionValue.AutoSize = true;
            this._btnAddAssumptionValue.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnAddAssumptionValue.Location = new System.Drawing.Point(447, 24);
            this._btnAddAssumptionValue.Name = "_btnAddAssumptionValue";
            this._btnAddAssumptionValue.Size = new System.Drawing.Size(76, 27);
            this._btnAddAssumptionValue.TabIndex = 1;
            this._btnAddAssumptionValue.Text = "追加(&A)...";
            this._btnAddAssumptionValue.Click += new System.EventHandler(this._btnAddAssumptionValue_Click);
            // 
            // _lbAssunmptionValue
            // 
            this._lbAssunmptionValue.ItemHeight = 18;
            this._lbAssunmptionValue.Location = new System.Drawing.Point(6, 24);
            this._lbAssunmptionValue.Name = "_lbAssunmptionValue";
            this._lbAssunmptionValue.Size = new System.Drawing.Size(432, 94);
            this._lbAssunmptionValue.TabIndex = 0;
            // 
            // _cbAssamption
            // 
            this._cbAssamption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbAssamption.Items.AddRange(new object[] {
            "制約なし",
            "過去に制約対象処置の算定があると制約違反",
            "同一初診に制約対象処置の算定があると制約違反",
            "過去に同一歯に対して制約対象処置の算定があると制約違反",
            "過去に同一歯、同一面に対して制約対象処置の算定があると制約違反",
            "同一初診に同一歯に対して制約対象処置の算定があると制約違反",
            "同一初診に同一歯、同一面に対して制約対象処置の算定があると制約違反",
            "過去２年以内同一歯に補管の算定があると制約違反",
            "同月内に既に3回以上制約対象処置の算定があると制約違反",
            "６ヶ月以内に制約対象処置の算定があると制約違反",
            "１ヶ月以内に制約対象処置の算定があると制約違反",
            "６ヶ月以内で同一部位に制約対象処置の算定があると制約違反",
            "１ヶ月以内で同一部位に制約対象処置の算定があると制約違反",
            "前月、今月内に制約対象処置があると制約違反",
            "歯周検査",
            "スケーリング",
            "SRP",
            "PCur",
            "再スケーリング",
            "再SRP",
            "再PCur",
            "歯周外科手術",
            "特定薬剤ポケット注入",
            "P指導料",
            "SPT",
            "SPT 用歯周精密検査",
            "SPT 用歯周外科手術 (30/100)",
            "歯周基本治療処置",
            "再評価検査"});
            this._cbAssamption.Location = new System.Drawing.Point(106, 16);
            this._cbAssamption.Name = "_cbAssamption";
            this._cbAssamption.Size = new System.Drawing.Size(432, 26);
            this._cbAssamption.TabIndex = 1;
            this._cbAssamption.SelectedIndexChanged += new System.EventHandler(this._cbAssamption_SelectedIndexChanged);
            // 
            // _laAssumption
            // 
            this._laAssumption.AutoSize = true;
            this._laAssumption.Location = new System.Drawing.Point(11, 19);
            this._laAssumption.Name = "_laAssumption";
            this._laAssumption.Size = new System.Drawing.Size(55, 18);
            this._laAssumption.TabIndex = 0;
            this._laAssumption.Text = "制約(&S):";
            this._laAssumption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(377, 659);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 27);
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "OK";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(458, 659);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(82, 27);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "キャンセル";
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // EditActivityForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(554, 693);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._tc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditActivityForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "アクティビティーの編集";
            this._tc.ResumeLayout(false);
            this._tpActivity.ResumeLayout(false);
            this._tpActivity.PerformLayout();
            this._gbToothPicture.ResumeLayout(false);
            this._gbToothPicture.PerformLayout();
            this._gbChain.ResumeLayout(false);
            this._gbChain.PerformLayout();
            this._tpTarget.ResumeLayout(false);
            this._gbPlan.ResumeLayout(false);
            this._gbPlan.PerformLayout();
            this._gbImpression.ResumeLayout(false);
            this._gbImpression.PerformLayout();
            this._gbTreatment.ResumeLayout(false);
            this._gbTreatment.PerformLayout();
            this._gbDisease.ResumeLayout(false);
            this._gbDisease.PerformLayout();
            this._tpAssumption.ResumeLayout(false);
            this._tpAssumption.PerformLayout();
            this._gbException.ResumeLayout(false);
            this._gbException.PerformLayout();
            this._gbAssumptionValue.ResumeLayout(false);
            this._gbAssumptionValue.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void _btnDeleteAssumptionValue_Click(object sender, EventArgs e)
        {
            // Removes only the selected row; with nothing selected (index -1) nothing happens. The
            // pack still holds the code until OK rebuilds AssumptionValue.
            if (_lbAssunmptionValue.SelectedIndex >= 0)
            {
                _lbAssunmptionValue.Items.RemoveAt(_lbAssunmptionValue.SelectedIndex);
            }
        }

        private void _btnDeleteChain_Click(object sender, EventArgs e)
        {
            if (_lbChain.SelectedIndex >= 0)
            {
                _lbChain.Items.RemoveAt(_lbChain.SelectedIndex);
            }
        }

        private void _btnAddChain_Click(object sender, EventArgs e)
        {
            ShowAddActivityForm(_lbChain);
        }

        /// <summary>
        /// Offers each activity name from _ab's list for which lb.Items.Contains finds no match.
        /// For every name the user ticks, a new ChainActivityDescription is appended to the end of
        /// the list. If the dialog is cancelled, the list is left untouched.
        /// </summary>
        private void ShowAddActivityForm(ListBox lb)
        {
            ArrayList actlist = _ab.GetActivityList();

            ArrayList makelist = new ArrayList();
            foreach (ActivityPack pack in actlist)
            {
                if (!lb.Items.Contains(pack.ActivityName))
                {
                    makelist.Add(pack.ActivityName);
                }
            }

            AddActivityForm aaf = new AddActivityForm(makelist.ToArray());
            if (DialogResult.OK == aaf.ShowDialog())
            {
                foreach (string act in aaf.CheckedItems)
                {
                    ChainActivityDescription cad = new ChainActivityDescription(act);
                    lb.Items.Add(cad);
                }
            }
        }

        private void _btnDeleteDisease_Click(object sender, EventArgs e)
        {
            // Clearing both the group name and the codes means OK saves an empty DiseaseGroupName
            // and an empty disease list.
            _tbDiseaseGroupName.Text = "";
            _lbDisease.Items.Clear();
        }

        /// <summary>
        /// Replaces the disease group with the single group chosen in the dialog and lists that
        /// group's codes. If no group of that name exists in the current activity master, the text
        /// box changes, but the old codes stay listed, and those are what OK saves.
        /// </summary>
        private void _btnAddDisease_Click(object sender, EventArgs e)
        {
            EditDiseaseGroupForm edgf = new EditDiseaseGroupForm(EditDiseaseGroupForm.EditMode.Activity);
            if (DialogResult.OK == edgf.ShowDialog())
            {
                _tbDiseaseGroupName.Text = edgf.GetSelectedGroup();
                DiseaseGroup group = MasterBase.CurrentActivityMaster.DiseaseGroupMaster.GetDiseaseGroup(_tbDiseaseGroupName.Text);
                if (group != null)
                {
                    _lbDisease.Items.Clear();
                    SetDiseaseListBox(_lbDisease, group.List);
                }
            }
        }

        /// <summary>
        /// Rebuilds the disease list from the group names typed in the text box, separated by
        /// semicolons. For example, "A;B" loads the codes of group A and then group B into one
        /// list. Names with no matching group add nothing. The box is cleared first, so names that
        /// were removed drop out.
        /// </summary>
        private void ShowDiseaseList()
        {
            string[] sep = _tbDiseaseGroupName.Text.Split(';');
            _lbDisease.Items.Clear();
            foreach (string name in sep)
            {
                DiseaseGroup group = MasterBase.CurrentActivityMaster.DiseaseGroupMaster.GetDiseaseGroup(name);
                if (group != null)
                {
                    SetDiseaseListBox(_lbDisease, group.List);
                }
            }
        }

        private void _btnDeleteTreatment_Click(object sender, EventArgs e)
        {
            if (_lbTreatment.SelectedIndex >= 0)
            {
                _lbTreatment.Items.RemoveAt(_lbTreatment.SelectedIndex);
            }
        }

        private void _btnAddTreamtent_Click(object sender, EventArgs e)
        {
            CureDescriptionListForm cdlf = new CureDescriptionListForm();
            if (DialogResult.OK == cdlf.ShowDialog())
            {
                ActivityCureDescriptionCollection cdc = cdlf.GetSelectedCureDescription();
                foreach (ActivityCureDescription cd in cdc)
                {
                    // Each chosen cure description becomes a new row set to UserDefaultOff with
                    // both flags false. The radio buttons and check boxes can change it
                    // afterwards.
                    _lbTreatment.Items.Add(new ActivityCureDescriptionItem(cd.Name, ActivityDefinition.UserDefaultOff, false, false));
                }
            }
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // An empty activity name shows a message, keeps the dialog open and leaves the pack
            // unchanged.
            if (_tbName.Text != "")
            {
                _ap.ActivityName = _tbName.Text;
                _ap.Name = _tbName2.Text;
                _ap.GroupName = _tbGroup.Text;
                _ap.DisplayName = _tbDisplayName.Text;
                // Combo indexes are cast back to their enums, the reverse of the constructor's
                // casts. These values are saved even when the control is disabled.
                _ap.Assumption = (ActivityAssumption)_cbAssamption.SelectedIndex;
                _ap.Exception = (ActivityException)_cbException.SelectedIndex;
                _ap.ErrorBehavior = (ActivityErrorBehavior)_cbErrorBehavior.SelectedIndex;
                _ap.ErrorMessage = _tbErrorMessage.Text;
                _ap.DiseaseGroupName = _tbDiseaseGroupName.Text;

                _ap.Orthodontics = _cbOrthodontics.Checked;
                _ap.Primary = _cbPrimary.Checked;

                _ap.IgnoreActivityName = _cbIgnoreActivityName.Checked;
                _ap.UnsetActivity = _cbUnsetActivity.Checked;
                _ap.FixedOrder = _cbFixedOrder.Checked;

                _ap.TargetTooth = (ActivityTargetTooth)_comTargetTooth.SelectedIndex;

                _ap.PrimaryDisease = _cbPrimaryDisease.Checked;

                _ap.AllowHookBar = _cbAllowHookBar.Checked;
                _ap.MakeArtificialSet = _cbMakeArtificialSet.Checked;
                _ap.SetArtificialSet = _cbSetArtificialSet.Checked;

                _ap.ShowQuickPane = _cbShowOralInfoPane.Checked;
                _ap.ShowOralInformation = _cbShowOralInfo.Checked;
                _ap.ShowGroup = _cbShowGroup.Checked;
                // The fill colour comes from the button's BackColor, which the colour dialog sets.
                _ap.SetFillColor(_btnFillColor.BackColor);
                _ap.FillType = (ToothFillType)_cbProsthesisType.SelectedIndex;
                _ap.GroupUnit = (ToothGroupUnit)_cbUnit.SelectedIndex;

                _ap.ImpressionCommentID = _iImpression;
                _ap.PlanCommentID = _iPlan;

                // The three lists are rebuilt from the list boxes, so additions, deletions and
                // reordering all take effect here.
                SetMasterList(_ap.AssumptionValue, _lbAssunmptionValue);
                SetMasterList(_ap.ExceptionValue, _lbException);
                SetActivityList(_ap.ChainActivity, _lbChain);

                // The pack's disease list is cleared and refilled in place with the codes now
                // listed.
                _ap.GetDiseaseList().Clear();
                foreach (MasterInfo info in _lbDisease.Items)
                {
                    _ap.GetDiseaseList().Add(info.CodeNumber);
                }

                // The pack receives the list box's own item objects. These are the copies made in
                // the constructor, in ResetItem or when rows are added, not the items the pack
                // held before.
                _ap.CureDescription.Clear();
                foreach (ActivityCureDescriptionItem item in _lbTreatment.Items)
                {
                    _ap.CureDescription.Add(item);
                }

                // Close is called here because _btnOK has no DialogResult of its own. The OK
                // result lets the caller tell a save from a cancel.
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show("アクティビティー名を入力して下さい。");
            }
        }

        private void _btnAddAssumptionValue_Click(object sender, EventArgs e)
        {
            // The list box is handed to GlobalMethod.ShowAddTreatmentForm, and whatever rows it
            // holds are read back on OK. The exception button below works the same way.
            GlobalMethod.ShowAddTreatmentForm(_lbAssunmptionValue);
        }

        private void _btnDeleteException_Click(object sender, EventArgs e)
        {
            if (_lbException.SelectedIndex >= 0)
            {
                _lbException.Items.RemoveAt(_lbException.SelectedIndex);
            }
        }

        private void _btnAddException_Click(object sender, EventArgs e)
        {
            GlobalMethod.ShowAddTreatmentForm(_lbException);
        }

        private void _cbException_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The exception-treatment group can be used only for a non-zero mode; index 0 is the
            // entry that turns invalidation off.
            _gbException.Enabled = _cbException.SelectedIndex > 0;
        }

        private void _cbAssamption_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 means no constraint, so the constraint treatments, exception mode, error
            // behaviour and message are all disabled. The exception group's own state is left to
            // _cbException's handler.
            _cbException.Enabled = _cbAssamption.SelectedIndex > 0;
            _gbAssumptionValue.Enabled = _cbAssamption.SelectedIndex > 0;
            _cbErrorBehavior.Enabled = _cbAssamption.SelectedIndex > 0;
            _tbErrorMessage.Enabled = _cbAssamption.SelectedIndex > 0;
        }

        private void _btnFillColor_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current colour. If it is cancelled, the button keeps its
            // colour.
            ColorDialog dlg = new ColorDialog();

            dlg.Color = _btnFillColor.BackColor;

            if (DialogResult.OK == dlg.ShowDialog())
            {
                _btnFillColor.BackColor = dlg.Color;
            }
        }

        private void _cbShowOralInfo_CheckedChanged(object sender, EventArgs e)
        {
            EnableOralInfoControl(_cbShowOralInfo.Checked);
        }

        /// <summary>
        /// Enables or disables the display-name, fill-type, unit, group and colour controls
        /// together. _cbShowOralInfoPane stays enabled either way.
        /// </summary>
        private void EnableOralInfoControl(bool b)
        {
            _btnFillColor.Enabled = b;
            _laDisplayName.Enabled = b;
            _laProsthesisType.Enabled = b;
            _laUnit.Enabled = b;
            _tbDisplayName.Enabled = b;
            _cbProsthesisType.Enabled = b;
            _cbShowGroup.Enabled = b;
            _cbUnit.Enabled = b;
        }

        /// <summary>
        /// Opens the comment master in select-only mode with id preselected. On OK it returns the
        /// comment for the chosen ID, or a newly constructed CommentItem when that ID finds
        /// nothing. On cancel it returns null.
        /// </summary>
        private CommentItem ShowCommentForm(int id)
        {
            CommentMasterForm cdf = new CommentMasterForm(true);
            cdf.SelectedComment = id;
            cdf.Edit = false;
            if (DialogResult.OK == cdf.ShowDialog())
            {
                CommentItem ci = MasterBase.Master.Comment.GetCommentItem(cdf.SelectedComment);
                if (ci == null)
                {
                    ci = new CommentItem();
                }

                return ci;
            }
            else
            {
                return null;
            }
        }

        private void _btnImpression_Click(object sender, EventArgs e)
        {
            // A null result means the dialog was cancelled, and the current comment is kept.
            // Otherwise the label and the ID both switch to the returned comment.
            CommentItem ci = ShowCommentForm(_iImpression);

            if (ci != null)
            {
                _laImpression.Text = ci.Text;
                _iImpression = ci.ID;
            }
        }

        private void _btnPlan_Click(object sender, EventArgs e)
        {
            CommentItem ci = ShowCommentForm(_iPlan);

            if (ci != null)
            {
                _laPlan.Text = ci.Text;
                _iPlan = ci.ID;
            }
        }

        private void _btnUp_Click(object sender, EventArgs e)
        {
            MoveUp(_lbTreatment);
        }

        private void _btnDown_Click(object sender, EventArgs e)
        {
            MoveDown(_lbTreatment);
        }

        /// <summary>
        /// Swaps the selected row with the one above and keeps it selected. For example, with
        /// [A,B,C] and C selected: i=1; removing C gives [A,B]; inserting at 1 gives [A,C,B]; index
        /// 1 is then selected. The first row (index 0) and "no selection" are ignored.
        /// </summary>
        private void MoveUp(ListBox lb)
        {
            if (lb.SelectedIndex > 0)
            {
                int i = lb.SelectedIndex - 1;

                object obj = lb.Items[lb.SelectedIndex];
                lb.Items.Remove(obj);

                lb.Items.Insert(i, obj);

                // Reselecting raises SelectedIndexChanged. For the chain list this reloads the
                // duration fields; for the treatment list it reloads the radio buttons and check
                // boxes.
                lb.SelectedIndex = i;
            }
        }

        /// <summary>
        /// Swaps the selected row with the one below. For example, with [A,B,C] and A selected:
        /// i=1; removing A gives [B,C]; inserting at 1 gives [B,A,C]. The last row is ignored.
        /// </summary>
        private void MoveDown(ListBox lb)
        {
            if (lb.SelectedIndex >= 0 && lb.SelectedIndex < lb.Items.Count - 1)
            {
                int i = lb.SelectedIndex + 1;

                object obj = lb.Items[lb.SelectedIndex];
                lb.Items.Remove(obj);

                lb.Items.Insert(i, obj);

                lb.SelectedIndex = i;
            }
        }

        private void _btnChainUp_Click(object sender, EventArgs e)
        {
            MoveUp(_lbChain);
        }

        private void _btnChainDown_Click(object sender, EventArgs e)
        {
            MoveDown(_lbChain);
        }

        /// <summary>
        /// The duration fields are enabled only while a chain row is selected. Loading them raises
        /// their change handlers, which write the same values back into the row.
        /// </summary>
        private void _lbChain_SelectedIndexChanged(object sender, EventArgs e)
        {
            _lbDuration.Enabled = _lbChain.SelectedIndex >= 0;
            _cbDurationUnit.Enabled = _lbChain.SelectedIndex >= 0;

            if (_lbChain.SelectedIndex >= 0)
            {
                ChainActivityDescription ca = (ChainActivityDescription)_lbChain.SelectedItem;

                if (ca != null)
                {
                    _lbDuration.Text = ca.Duration.ToString();
                    // The combo index equals the ChainActivityDurationUnit value.
                    _cbDurationUnit.SelectedIndex = (int)ca.Unit;
                }
            }
        }

        /// <summary>
        /// Parses on every change and stores the result in the selected row at once. Text that is
        /// not a whole number, such as "1a" or an emptied box, clears the box and sets Duration to
        /// 0.
        /// </summary>
        private void _lbDuration_TextChanged(object sender, EventArgs e)
        {
            if (_lbChain.SelectedIndex >= 0)
            {
                ChainActivityDescription ca = (ChainActivityDescription)_lbChain.SelectedItem;

                if (ca != null)
                {
                    try
                    {
                        ca.Duration = int.Parse(_lbDuration.Text);
                    }
                    catch
                    {
                        _lbDuration.Text = "";
                        ca.Duration = 0;
                    }
                }
            }
        }

        private void _cbDurationUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_lbChain.SelectedIndex >= 0)
            {
                ChainActivityDescription ca = (ChainActivityDescription)_lbChain.SelectedItem;

                if (ca != null)
                {
                    // The unit is written into the selected row as soon as it changes, not on OK.
                    ca.Unit = (ChainActivityDurationUnit)_cbDurationUnit.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// Runs before the dialog closes: the button's DialogResult is Cancel, and it is the form's
        /// CancelButton, so Esc clicks it too. It empties the pack's chain list and refills it with
        /// the snapshot's entries, undoing chain rows that were added, removed or reordered.
        /// </summary>
        private void _btnCancel_Click(object sender, EventArgs e)
        {
            _ap.ChainActivity.Clear();

            foreach (ChainActivityDescription cad in _apOrg.ChainActivity)
            {
                _ap.ChainActivity.Add(cad);
            }
        }

        /// <summary>
        /// Shared Click handler for the three radio buttons. Setting Checked in code does not raise
        /// Click, so only a user's choice changes the selected row's Definition. ResetItem then
        /// re-creates the row.
        /// </summary>
        private void _r_Click(object sender, EventArgs e)
        {
            if (_lbTreatment.SelectedItem != null)
            {
                ActivityCureDescriptionItem item = _lbTreatment.SelectedItem as ActivityCureDescriptionItem;

                RadioButton rb = sender as RadioButton;
                if (rb.Checked)
                {
                    if (rb == _rNone)
                    {
                        item.Definition = ActivityDefinition.None;
                    }
                    if (rb == _rOn)
                    {
                        item.Definition = ActivityDefinition.UserDefaultOn;
                    }
                    if (rb == _rOff)
                    {
                        item.Definition = ActivityDefinition.UserDefaultOff;
                    }

                    ResetItem(item);
                }
            }
        }

        /// <summary>
        /// A Definition of integer 0 checks the first button, UserDefaultOn checks On, and any
        /// other value checks Off. Setting the check boxes raises CheckedChanged when the value
        /// differs. Their handlers then write the same value back and re-create the row through
        /// ResetItem.
        /// </summary>
        private void _lbTreatment_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_lbTreatment.SelectedItem != null)
            {
                ActivityCureDescriptionItem item = _lbTreatment.SelectedItem as ActivityCureDescriptionItem;

                if ((int)item.Definition == 0)
                {
                    _rNone.Checked = true;
                }
                else if (item.Definition == ActivityDefinition.UserDefaultOn)
                {
                    _rOn.Checked = true;
                }
                else
                {
                    _rOff.Checked = true;
                }

                _cbPrimaryTreatment.Checked = item.PrimaryTreatment;
                _cbIgnoreScore.Checked = item.IgnoreScore;
            }
        }

        private void _tbDiseaseGroupName_Validated(object sender, EventArgs e)
        {
            ShowDiseaseList();
        }

        /// <summary>
        /// Writes the box's state into the selected row and re-creates it. When this runs from
        /// _lbTreatment_SelectedIndexChanged, the value written equals the row's own.
        /// </summary>
        private void _cbPrimaryTreatment_CheckedChanged(object sender, EventArgs e)
        {
            if (_lbTreatment.SelectedItem != null)
            {
                ActivityCureDescriptionItem item = _lbTreatment.SelectedItem as ActivityCureDescriptionItem;

                item.PrimaryTreatment = _cbPrimaryTreatment.Checked;

                ResetItem(item);
            }
        }

        /// <summary>
        /// Replaces the selected row with a new item carrying the same name, definition and flags
        /// at the same index, then reselects it. The list box then re-reads the row's text.
        /// Reselecting refreshes the controls, and since they already match the row, no further
        /// changes are raised.
        /// </summary>
        private void ResetItem(ActivityCureDescriptionItem item)
        {
            int idx =_lbTreatment.SelectedIndex;
            ActivityCureDescriptionItem newitem = new ActivityCureDescriptionItem(item.Name, item.Definition, item.PrimaryTreatment, item.IgnoreScore);
            _lbTreatment.Items.RemoveAt(idx);
            _lbTreatment.Items.Insert(idx, newitem);
            _lbTreatment.SelectedIndex = idx;
        }

        /// <summary>
        /// Same pattern as the primary-treatment box, for the no-score flag.
        /// </summary>
        private void _cbIgnoreScore_CheckedChanged(object sender, EventArgs e)
        {
            if (_lbTreatment.SelectedItem != null)
            {
                ActivityCureDescriptionItem item = _lbTreatment.SelectedItem as ActivityCureDescriptionItem;

                item.IgnoreScore = _cbIgnoreScore.Checked;

                ResetItem(item);
            }
        }

        private void _cbPrimaryDisease_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
