/*
 * A modal editor for one treatment item. The constructor stores the item, the master, a list of
 * existing entries and print-layout data, and fills the print-layout controls at once. OnLoad
 * fills the other controls from the item. While the dialog is open, edits to the three code panels
 * or the multiple box rebuild a scratch item to refresh the two score labels. When the dialog
 * closes with OK, OnClosing validates the code number and name and can cancel the close. OnClosed
 * then writes every control back into the same item object, so the caller sees the changes in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic;
namespace GarreRen.AllaRa
{
    /// <summary>
    /// Holds references to the caller's objects rather than copies. _ti is mutated on OK, _tm
    /// supplies the code range, and _lv supplies codes already in use.
    /// </summary>
    public class EditTreatmentItemForm : StandardForm
    {
        #region Regex
        /// <summary>
        /// Matches text whose last characters are digits. GetValue and the code-range check use it
        /// as a cheap gate before int.TryParse.
        /// </summary>
        private Regex _reg = new Regex("[0-9]+$");
        #endregion

        #region Methods
        public EditTreatmentItemForm()
        {
            InitializeComponent();
            _comReceiptGroup.Items.AddRange(GlobalMethod.ReceiptGroups);
        }
        /// <summary>
        /// Print-layout values are applied here, before OnLoad. The item fields are applied later
        /// in OnLoad, after the receipt-group list is filled.
        /// </summary>
        public EditTreatmentItemForm(TreatmentMaster tm, TreatmentItem ti, ListView lv, PrintRezept.RezeptTreatmentPrintngData rtpd )
        {
            InitializeComponent();

            _tm = tm;
            _ti = ti;
            _lv = lv;
            FromRezeptTreatmentPrintngData(rtpd);

            // These handlers are attached before OnLoad, so filling the panels from the item can
            // already refresh the score labels.
            _mc1.ContentsChanged += new EventHandler(_mc_Changed);
            _mc2.ContentsChanged += new EventHandler(_mc_Changed);
            _mc3.ContentsChanged += new EventHandler(_mc_Changed);
        }
        /// <summary>
        /// Turns a default DateTime (zero ticks) into an empty string instead of a date.
        /// </summary>
        private string ToShortDateString(DateTime dt)
        {
            if (dt.Ticks > 0)
            {
                return dt.ToShortDateString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Refills every control from another item. It does not change which item OnClosed writes
        /// back to.
        /// </summary>
        public void SetTreatmentItem(TreatmentItem ti)
        {
            FromTreatmentItem(ti);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
            if (!this.DesignMode)
            {
                // The list must hold its items before FromTreatmentItem sets
                // _comReceiptGroup.Text. In a DropDownList, text only takes effect when a matching
                // item exists. MaxDropDownItems is sized to show the whole list without scrolling.
                _comReceiptGroup.Items.AddRange(GlobalMethod.ReceiptGroups);
                _comReceiptGroup.MaxDropDownItems = _comReceiptGroup.Items.Count;     
            }
            FromTreatmentItem(_ti);
        }
        private void FromRezeptTreatmentPrintngData( PrintRezept.RezeptTreatmentPrintngData rtpd)
        {
            _cbRezeptDataEnable.Checked = rtpd.Enable;
            _tbRezeptDataX.Text = rtpd.X.ToString();
            _tbRezeptDataY.Text = rtpd.Y.ToString();
            _tbRezeptDataOption.Text = rtpd.Option.ToString();
            _tbRezeptDataSize.Text = rtpd.Size.ToString();
            // Both combos are indexed by enum value, so their item order must match the
            // RezeptTreatmentFormat and RezeptTreatmentLocation enums.
            _cbRezeptTreatmentFormat.SelectedIndex = (int)rtpd.Format;
            _cbRezeptTreatmentLocation.SelectedIndex = (int)rtpd.Location;
        }
        private void FromTreatmentItem(TreatmentItem ti)
        {
            _tbCodeNumber.Text = ti.CodeNumber.ToString();
            _cbDisabled.Checked = ti.Disabled;
            // Zero ticks means "no change date", shown as an unchecked picker. The picker's
            // current value is left as it is.
            if (ti.ChangeDate.Ticks > 0)
            {
                _dtpChange.Value = ti.ChangeDate;
                _dtpChange.Checked = true;
            }
            else
            {
                _dtpChange.Checked = false;
            }
            _tbOldName.Text = ti.OldName;
            _tbBaseName.Text = ti.BaseName;
            // A null DocumentName leaves the box as it was. ToTreatmentItem turns an empty box
            // back into null.
            if( ti.DocumentName != null )
            { 
                _tbDocumentName.Text = ti.DocumentName;
            }
            _tbRezeptName.Text = ti.RezeptName;
            _tbKarteName.Text = ti.KarteName;
            _tbScore.Text = ti.Score.ToString();
            _tbGroupName.Text = ti.GroupName;
            _cbAllowMultiple.Checked = ti.AllowMultiple;
            _cbPermitExtraFee.Checked = ti.PermitExtraFee;
            _cbForeTooth.Checked = ti.ForeTooth;
            _cbDogTooth.Checked = ti.DogTooth;
            _cbPremolar.Checked = ti.Premolar;
            _cbMolar.Checked = ti.Molar;
            _cbWisdom.Checked = ti.Wisdom;
            _cbBabyForeTooth.Checked = ti.BabyForeTooth;
            _cbBabyPremolar.Checked = ti.BabyPremolar;
            _cbRoot1.Checked = ti.Root1;
            _cbRoot2.Checked = ti.Root2;
            _cbRoot3.Checked = ti.Root3;
            _cbRoot4.Checked = ti.Root4;
            _cbUpperJaw.Checked = ti.UpperJaw;
            _cbLowerJaw.Checked = ti.LowerJaw;
            _cbOneThirdJaw.Checked = ti.OneThirdJaw;
            _cbOneThirdJawPlus.Checked = ti.OneThirdJawPlus;
            _cbOneHalfJaw.Checked = ti.OneHalfJaw;
            _tbRangeFrom.Text = ti.RangeFrom.ToString();
            _tbRangeUnder.Text = ti.RangeUnder.ToString();
            _cbNoTeeth.Checked = ti.NoTeeth;
            _tbAgeFrom.Text = ti.AgeFrom.ToString();
            _tbAgeUnder.Text = ti.AgeUnder.ToString();
            _cbShowCavity.Checked = ti.ShowToothCavity;
            _cbPrintTooth.Checked = ti.PrintTooth;
            _cbPrintDetail.Checked = ti.PrintDetail;
            _cbCheckOnPrintComment.Checked = ti.CheckOnPrintComment;
            _cbIgnoreCheck.Checked = ti.IgnoreCheck;
            _cbPrintCavity.Checked = ti.PrintCavity;
            _tbFormat.Text = ti.CustomFormat;
            _comReceiptGroup.Text = ti.ReceiptGroup;
            _cbDenture.Checked = ti.Denture;
            _tbExplanation.Text = ti.Explanation;
            _cbUnsetItem.Checked = ti.UnsetItem;
            // Combo items 0 to 6 map straight onto the enum values. The eighth item (index 7)
            // stands for Ignore, whatever Ignore's numeric value is.
            if (ti.Location == RezeptTreatmentLocation.Ignore)
            {
                _comRezeptArea.SelectedIndex = 7;
            }
            else
            {
                _comRezeptArea.SelectedIndex = (int)ti.Location;
            }
            // Records fill the panels in order, and at most three are shown. Panels beyond the
            // array length keep what they already held.
            if (ti.UniversalTreatmentRecords != null && ti.UniversalTreatmentRecords.Length > 0)
            {
                _mc1.UniversalTreatmentRecord = ti.UniversalTreatmentRecords[0];
                if (ti.UniversalTreatmentRecords.Length > 1)
                {
                    _mc2.UniversalTreatmentRecord = ti.UniversalTreatmentRecords[1];
                    if (ti.UniversalTreatmentRecords.Length > 2)
                    {
                        _mc3.UniversalTreatmentRecord = ti.UniversalTreatmentRecords[2];
                    }
                }
            }
            // Setting this box raises TextChanged, which reruns _mc_Changed, so the score labels
            // reflect the fully loaded item.
            _tbMultiple.Text = ti.Multiple.ToString();
            // Selects the first item whose text contains the code's decimal digits. For example,
            // code 41 selects "41 処置・手術1". Code 1 would select "11 初診", because "00 記録しない" does
            // not contain "1". A code of 0 selects nothing.
            foreach (string s in _comCsv.Items)
            {
                if (ti.DistinctionCode > 0)
                {
                    if (s.IndexOf(ti.DistinctionCode.ToString()) >= 0)
                    {
                        _comCsv.SelectedItem = s;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns 0 unless the text ends in a digit and parses as an int. For example, "25" gives
        /// 25, "" and "abc" give 0, and "99999999999" overflows TryParse and gives 0. The KeyPress
        /// filter does not stop pasted text, so this check still matters.
        /// </summary>
        private int GetValue(TextBox tb)
        {
            int n;
            if (_reg.IsMatch(tb.Text) && int.TryParse(tb.Text, out n))
            {
                return n;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// The constructor takes location before format, which is the reverse of the order
        /// FromRezeptTreatmentPrintngData reads them.
        /// </summary>
        public PrintRezept.RezeptTreatmentPrintngData GetRezeptTreatmentPrintngData()
        {
            return new PrintRezept.RezeptTreatmentPrintngData(
                 _cbRezeptDataEnable.Checked,
                 GetValue(_tbRezeptDataX),
                 GetValue(_tbRezeptDataY),
                 (RezeptTreatmentLocation)_cbRezeptTreatmentLocation.SelectedIndex,
                 (RezeptTreatmentFormat)_cbRezeptTreatmentFormat.SelectedIndex,
                  GetValue(_tbRezeptDataOption),
                 GetValue(_tbRezeptDataSize));
        }
        /// <summary>
        /// Copies every control into ti. It is used both for the real write-back on OK and for the
        /// scratch item in _mc_Changed, so it must not depend on _ti.
        /// </summary>
        private void ToTreatmentItem(TreatmentItem ti)
        {
            ti.CodeNumber = GetValue(_tbCodeNumber);
            ti.Disabled = _cbDisabled.Checked;
            // An unchecked picker stores the default DateTime, which FromTreatmentItem reads back
            // as "no date".
            if (_dtpChange.Checked)
            {
                ti.ChangeDate = _dtpChange.Value;
            }
            else
            {
                ti.ChangeDate = new DateTime();
            }
            ti.OldName = _tbOldName.Text;
            // Base, receipt and chart names go through SetName with a MasterName selector rather
            // than direct property assignment.
            ti.SetName(_tbBaseName.Text, MasterName.Base);
            if( _tbDocumentName.Text != "" )
            {
                ti.DocumentName = _tbDocumentName.Text;
            }
            else
            {
                ti.DocumentName = null;
            }
            ti.SetName(_tbRezeptName.Text, MasterName.Rezept);
            ti.SetName(_tbKarteName.Text, MasterName.Karte);
            // An empty score box is stored as 0. Other text is read with GetValue.
            if (_tbScore.Text.Length > 0)
            {
                ti.Score = GetValue(_tbScore);
            }
            else
            {
                ti.Score = 0;
            }
            ti.GroupName = _tbGroupName.Text;
            ti.AllowMultiple = _cbAllowMultiple.Checked;
            ti.PermitExtraFee = _cbPermitExtraFee.Checked;
            ti.ForeTooth = _cbForeTooth.Checked;
            ti.DogTooth = _cbDogTooth.Checked;
            ti.Premolar = _cbPremolar.Checked;
            ti.Molar = _cbMolar.Checked;
            ti.Wisdom = _cbWisdom.Checked;
            ti.BabyForeTooth = _cbBabyForeTooth.Checked;
            ti.BabyPremolar = _cbBabyPremolar.Checked;
            ti.Root1 = _cbRoot1.Checked;
            ti.Root2 = _cbRoot2.Checked;
            ti.Root3 = _cbRoot3.Checked;
            ti.Root4 = _cbRoot4.Checked;
            ti.UpperJaw = _cbUpperJaw.Checked;
            ti.LowerJaw = _cbLowerJaw.Checked;
            ti.OneThirdJaw = _cbOneThirdJaw.Checked;
            ti.OneThirdJawPlus = _cbOneThirdJawPlus.Checked;
            ti.OneHalfJaw = _cbOneHalfJaw.Checked;
            ti.RangeFrom = GetValue(_tbRangeFrom);
            ti.NoTeeth = _cbNoTeeth.Checked;
            ti.RangeUnder = GetValue(_tbRangeUnder);
            ti.AgeFrom = GetValue(_tbAgeFrom);
            ti.AgeUnder = GetValue(_tbAgeUnder);
            ti.ShowToothCavity = _cbShowCavity.Checked;
            ti.IgnoreCheck = _cbIgnoreCheck.Checked;
            ti.PrintTooth = _cbPrintTooth.Checked;
            ti.PrintDetail = _cbPrintDetail.Checked;
            ti.CheckOnPrintComment = _cbCheckOnPrintComment.Checked;
            ti.CustomFormat = _tbFormat.Text;
            ti.PrintCavity = _cbPrintCavity.Checked;
            ti.Denture = _cbDenture.Checked;
            ti.UnsetItem = _cbUnsetItem.Checked;
            ti.ReceiptGroup = _comReceiptGroup.Text;
            ti.Explanation = _tbExplanation.Text;
            // This is the inverse of the mapping in FromTreatmentItem: index 7 becomes Ignore, and
            // any other index is cast directly.
            if (7 == _comRezeptArea.SelectedIndex)
            {
                ti.Location = RezeptTreatmentLocation.Ignore;
            }
            else
            {
                ti.Location = (RezeptTreatmentLocation)_comRezeptArea.SelectedIndex;
            }
            // Empty panels are dropped, so records are compacted. If only _mc2 is filled, a
            // one-element array is stored, and on reload it appears in _mc1. If no panel is
            // filled, the array is null.
            List<UniversalTreatmentRecord> ar = new List<UniversalTreatmentRecord>();
            if (!_mc1.UniversalTreatmentRecord.IsEmpty)
            {
                ar.Add(_mc1.UniversalTreatmentRecord);
            }
            if (!_mc2.UniversalTreatmentRecord.IsEmpty)
            {
                ar.Add(_mc2.UniversalTreatmentRecord);
            }
            if (!_mc3.UniversalTreatmentRecord.IsEmpty)
            {
                ar.Add(_mc3.UniversalTreatmentRecord);
            }
            if (ar.Count > 0)
            {
                ti.UniversalTreatmentRecords = ar.ToArray();
            }
            else
            {
                ti.UniversalTreatmentRecords = null;
            }
            if (_tbMultiple.Text.Length > 0)
            {
                ti.Multiple = GetValue(_tbMultiple);
            }
            else
            {
                ti.Multiple = 0;
            }
            // Takes the leading number before the first space of the selected text. For example,
            // "54 麻酔" gives 54 and "00 記録しない" gives 0. With no selection, the code is 0.
            if (_comCsv.SelectedIndex >= 0)
            {
                string[] s = _comCsv.SelectedItem.ToString().Split(' ');
                ti.DistinctionCode = int.Parse(s[0]);
            }
            else
            {
                ti.DistinctionCode = 0;
            }
        }

        #endregion

        #region Windows Form
        /// <summary>
        /// Disposes the designer component container, then the base form.
        /// </summary>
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. The numeric text boxes share _tb_KeyPress, and _tbMultiple also feeds
        /// _mc_Changed. Combo item order here is relied on by the index casts in the methods above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditTreatmentItemForm));
            this._laCodeNumber = new System.Windows.Forms.Label();
            this._tbCodeNumber = new System.Windows.Forms.TextBox();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._tbBaseName = new System.Windows.Forms.TextBox();
            this._laBaseName = new System.Windows.Forms.Label();
            this._tbRezeptName = new System.Windows.Forms.TextBox();
            this._laRezeptName = new System.Windows.Forms.Label();
            this._tbKarteName = new System.Windows.Forms.TextBox();
            this._laKarteName = new System.Windows.Forms.Label();
            this._cbDisabled = new System.Windows.Forms.CheckBox();
            this._cbAllowMultiple = new System.Windows.Forms.CheckBox();
            this._cbPermitExtraFee = new System.Windows.Forms.CheckBox();
            this._gbTooth = new System.Windows.Forms.GroupBox();
            this._cbWisdom = new System.Windows.Forms.CheckBox();
            this._cbBabyPremolar = new System.Windows.Forms.CheckBox();
            this._cbDogTooth = new System.Windows.Forms.CheckBox();
            this._cbBabyForeTooth = new System.Windows.Forms.CheckBox();
            this._cbMolar = new System.Windows.Forms.CheckBox();
            this._cbPremolar = new System.Windows.Forms.CheckBox();
            this._cbForeTooth = new System.Windows.Forms.CheckBox();
            this._gbJaw = new System.Windows.Forms.GroupBox();
            this._cbOneHalfJaw = new System.Windows.Forms.CheckBox();
            this._cbOneThirdJawPlus = new System.Windows.Forms.CheckBox();
            this._cbOneThirdJaw = new System.Windows.Forms.CheckBox();
            this._cbLowerJaw = new System.Windows.Forms.CheckBox();
            this._cbUpperJaw = new System.Windows.Forms.CheckBox();
            this._gbRoot = new System.Windows.Forms.GroupBox();
            this._cbRoot4 = new System.Windows.Forms.CheckBox();
            this._cbRoot3 = new System.Windows.Forms.CheckBox();
            this._cbRoot2 = new System.Windows.Forms.CheckBox();
            this._cbRoot1 = new System.Windows.Forms.CheckBox();
            this._gbRange = new System.Windows.Forms.GroupBox();
            this._cbNoTeeth = new System.Windows.Forms.CheckBox();
            this._tbRangeUnder = new System.Windows.Forms.TextBox();
            this._laFrom = new System.Windows.Forms.Label();
            this._tbRangeFrom = new System.Windows.Forms.TextBox();
            this._gbAge = new System.Windows.Forms.GroupBox();
            this._tbAgeUnder = new System.Windows.Forms.TextBox();
            this._laFrom2 = new System.Windows.Forms.Label();
            this._tbAgeFrom = new System.Windows.Forms.TextBox();
            this._laExplanation = new System.Windows.Forms.Label();
            this._tbExplanation = new System.Windows.Forms.TextBox();
            this._comReceiptGroup = new System.Windows.Forms.ComboBox();
            this._laReceiptGroup = new System.Windows.Forms.Label();
            this._cbShowCavity = new System.Windows.Forms.CheckBox();
            this._comRezeptArea = new System.Windows.Forms.ComboBox();
            this._laRezeptArea = new System.Windows.Forms.Label();
            this._cbPrintTooth = new System.Windows.Forms.CheckBox();
            this._gbRezept = new System.Windows.Forms.GroupBox();
            this._cbCheckOnPrintComment = new System.Windows.Forms.CheckBox();
            this._cbPrintCavity = new System.Windows.Forms.CheckBox();
            this._cbDenture = new System.Windows.Forms.CheckBox();
            this._tbFormat = new System.Windows.Forms.TextBox();
            this._laFormat = new System.Windows.Forms.Label();
            this._tbDocumentName = new System.Windows.Forms.TextBox();
            this._laDocumentName = new System.Windows.Forms.Label();
            this._gbGovernment = new System.Windows.Forms.GroupBox();
            this._comCsv = new System.Windows.Forms.ComboBox();
            this._laCsv = new System.Windows.Forms.Label();
            this._tbMultiple = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._laGovernmentScoreEx = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._laGovernmentScore = new System.Windows.Forms.Label();
            this._mc3 = new UniversalMasterCode();
            this._mc2 = new UniversalMasterCode();
            this._mc1 = new UniversalMasterCode();
            this._cbUnsetItem = new System.Windows.Forms.CheckBox();
            this._laScore = new System.Windows.Forms.Label();
            this._tbScore = new System.Windows.Forms.TextBox();
            this._cbIgnoreCheck = new System.Windows.Forms.CheckBox();
            this._gbRezeptData = new System.Windows.Forms.GroupBox();
            this._tbRezeptDataSize = new System.Windows.Forms.TextBox();
            this._lRezeptDataSize = new System.Windows.Forms.Label();
            this._tbRezeptDataOption = new System.Windows.Forms.TextBox();
            this._lRezeptDataOption = new System.Windows.Forms.Label();
            this._cbRezeptTreatmentFormat = new System.Windows.Forms.ComboBox();
            this._cbRezeptTreatmentLocation = new System.Windows.Forms.ComboBox();
            this._tbRezeptDataY = new System.Windows.Forms.TextBox();
            this._lRezeptDataY = new System.Windows.Forms.Label();
            this._tbRezeptDataX = new System.Windows.Forms.TextBox();
            this._lRezeptDataX = new System.Windows.Forms.Label();
            this._cbRezeptDataEnable = new System.Windows.Forms.CheckBox();
            this._tbGroupName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this._tbOldName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this._dtpChange = new System.Windows.Forms.DateTimePicker();
            this._cbPrintDetail = new System.Windows.Forms.CheckBox();
            this._gbTooth.SuspendLayout();
            this._gbJaw.SuspendLayout();
            this._gbRoot.SuspendLayout();
            this._gbRange.SuspendLayout();
            this._gbAge.SuspendLayout();
            this._gbRezept.SuspendLayout();
            this._gbGovernment.SuspendLayout();
            this._gbRezeptData.SuspendLayout();
            this.SuspendLayout();
            // 
            // _laCodeNumber
            // 
            this._laCodeNumber.AutoSize = true;
            this._laCodeNumber.Location = new System.Drawing.Point(8, 11);
            this._laCodeNumber.Name = "_laCodeNumber";
            this._laCodeNumber.Size = new System.Drawing.Size(91, 18);
            this._laCodeNumber.TabIndex = 0;
            this._laCodeNumber.Text = "コード番号(&C):";
            this._laCodeNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbCodeNumber
            // 
            this._tbCodeNumber.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbCodeNumber.Location = new System.Drawing.Point(140, 8);
            this._tbCodeNumber.Name = "_tbCodeNumber";
            this._tbCodeNumber.Size = new System.Drawing.Size(88, 25);
            this._tbCodeNumber.TabIndex = 1;
            this._tbCodeNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._tbCodeNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(922, 740);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(82, 27);
            this._btnCancel.TabIndex = 37;
            this._btnCancel.Text = "キャンセル";
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(841, 740);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 27);
            this._btnOK.TabIndex = 36;
            this._btnOK.Text = "OK";
            // 
            // _tbBaseName
            // 
            this._tbBaseName.ImeMode = System.Windows.Forms.ImeMode.On;
            this._tbBaseName.Location = new System.Drawing.Point(140, 39);
            this._tbBaseName.Name = "_tbBaseName";
            this._tbBaseName.Size = new System.Drawing.Size(386, 25);
            this._tbBaseName.TabIndex = 4;
            // 
            // _laBaseName
            // 
            this._laBaseName.AutoSize = true;
            this._laBaseName.Location = new System.Drawing.Point(9, 39);
            this._laBaseName.Name = "_laBaseName";
            this._laBaseName.Size = new System.Drawing.Size(79, 18);
            this._laBaseName.TabIndex = 3;
            this._laBaseName.Text = "基本名称(&B):";
            this._laBaseName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbRezeptName
            // 
            this._tbRezeptName.ImeMode = System.Windows.Forms.ImeMode.On;
            this._tbRezeptName.Location = new System.Drawing.Point(140, 71);
            this._tbRezeptName.Name = "_tbRezeptName";
            this._tbRezeptName.Size = new System.Drawing.Size(386, 25);
            this._tbRezeptName.TabIndex = 6;
            // 
            // _laRezeptName
            // 
            this._laRezeptName.AutoSize = true;
            this._laRezeptName.Location = new System.Drawing.Point(9, 71);
            this._laRezeptName.Name = "_laRezeptName";
            this._laRezeptName.Size = new System.Drawing.Size(103, 18);
            this._laRezeptName.TabIndex = 5;
            this._laRezeptName.Text = "レセプト名称(&Z):";
            this._laRezeptName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbKarteName
            // 
            this._tbKarteName.ImeMode = System.Windows.Forms.ImeMode.On;
            this._tbKarteName.Location = new System.Drawing.Point(141, 103);
            this._tbKarteName.Name = "_tbKarteName";
            this._tbKarteName.Size = new System.Drawing.Size(385, 25);
            this._tbKarteName.TabIndex = 8;
            // 
            // _laKarteName
            // 
            this._laKarteName.AutoSize = true;
            this._laKarteName.Location = new System.Drawing.Point(9, 106);
            this._laKarteName.Name = "_laKarteName";
            this._laKarteName.Size = new System.Drawing.Size(91, 18);
            this._laKarteName.TabIndex = 7;
            this._laKarteName.Text = "カルテ名称(&K):";
            this._laKarteName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDisabled
            // 
            this._cbDisabled.AutoSize = true;
            this._cbDisabled.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbDisabled.Location = new System.Drawing.Point(241, 10);
            this._cbDisabled.Name = "_cbDisabled";
            this._cbDisabled.Size = new System.Drawing.Size(172, 23);
            this._cbDisabled.TabIndex = 2;
            this._cbDisabled.Text = "この処置を無効にする(&D)";
            // 
            // _cbAllowMultiple
            // 
            this._cbAllowMultiple.AutoSize = true;
            this._cbAllowMultiple.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbAllowMultiple.Location = new System.Drawing.Point(16, 267);
            this._cbAllowMultiple.Name = "_cbAllowMultiple";
            this._cbAllowMultiple.Size = new System.Drawing.Size(113, 23);
            this._cbAllowMultiple.TabIndex = 19;
            this._cbAllowMultiple.Text = "倍数を許可(&M)";
            // 
            // _cbPermitExtraFee
            // 
            this._cbPermitExtraFee.AutoSize = true;
            this._cbPermitExtraFee.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbPermitExtraFee.Location = new System.Drawing.Point(135, 267);
            this._cbPermitExtraFee.Name = "_cbPermitExtraFee";
            this._cbPermitExtraFee.Size = new System.Drawing.Size(146, 23);
            this._cbPermitExtraFee.TabIndex = 20;
            this._cbPermitExtraFee.Text = "時間外加算を許可(&P)";
            // 
            // _gbTooth
            // 
            this._gbTooth.Controls.Add(this._cbWisdom);
            this._gbTooth.Controls.Add(this._cbBabyPremolar);
            this._gbTooth.Controls.Add(this._cbDogTooth);
            this._gbTooth.Controls.Add(this._cbBabyForeTooth);
            this._gbTooth.Controls.Add(this._cbMolar);
            this._gbTooth.Controls.Add(this._cbPremolar);
            this._gbTooth.Controls.Add(this._cbForeTooth);
            this._gbTooth.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbTooth.Location = new System.Drawing.Point(11, 296);
            this._gbTooth.Name = "_gbTooth";
            this._gbTooth.Size = new System.Drawing.Size(128, 228);
            this._gbTooth.TabIndex = 23;
            this._gbTooth.TabStop = false;
            this._gbTooth.Text = "対象歯種";
            // 
            // _cbWisdom
            // 
            this._cbWisdom.AutoSize = true;
            this._cbWisdom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbWisdom.Location = new System.Drawing.Point(16, 139);
            this._cbWisdom.Name = "_cbWisdom";
            this._cbWisdom.Size = new System.Drawing.Size(74, 23);
            this._cbWisdom.TabIndex = 4;
            this._cbWisdom.Text = "知歯(&8)";
            // 
            // _cbBabyPremolar
            // 
            this._cbBabyPremolar.AutoSize = true;
            this._cbBabyPremolar.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbBabyPremolar.Location = new System.Drawing.Point(16, 199);
            this._cbBabyPremolar.Name = "_cbBabyPremolar";
            this._cbBabyPremolar.Size = new System.Drawing.Size(111, 23);
            this._cbBabyPremolar.TabIndex = 0;
            this._cbBabyPremolar.Text = "乳歯小臼歯(&X)";
            // 
            // _cbDogTooth
            // 
            this._cbDogTooth.AutoSize = true;
            this._cbDogTooth.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbDogTooth.Location = new System.Drawing.Point(16, 52);
            this._cbDogTooth.Name = "_cbDogTooth";
            this._cbDogTooth.Size = new System.Drawing.Size(72, 23);
            this._cbDogTooth.TabIndex = 1;
            this._cbDogTooth.Text = "犬歯(&J)";
            // 
            // _cbBabyForeTooth
            // 
            this._cbBabyForeTooth.AutoSize = true;
            this._cbBabyForeTooth.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbBabyForeTooth.Location = new System.Drawing.Point(16, 170);
            this._cbBabyForeTooth.Name = "_cbBabyForeTooth";
            this._cbBabyForeTooth.Size = new System.Drawing.Size(99, 23);
            this._cbBabyForeTooth.TabIndex = 6;
            this._cbBabyForeTooth.Text = "乳歯前歯(&A)";
            // 
            // _cbMolar
            // 
            this._cbMolar.AutoSize = true;
            this._cbMolar.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbMolar.Location = new System.Drawing.Point(16, 110);
            this._cbMolar.Name = "_cbMolar";
            this._cbMolar.Size = new System.Drawing.Size(86, 23);
            this._cbMolar.TabIndex = 3;
            this._cbMolar.Text = "大臼歯(&E)";
            // 
            // _cbPremolar
            // 
            this._cbPremolar.AutoSize = true;
            this._cbPremolar.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbPremolar.Location = new System.Drawing.Point(16, 81);
            this._cbPremolar.Name = "_cbPremolar";
            this._cbPremolar.Size = new System.Drawing.Size(87, 23);
            this._cbPremolar.TabIndex = 2;
            this._cbPremolar.Text = "小臼歯(&R)";
            // 
            // _cbForeTooth
            // 
            this._cbForeTooth.AutoSize = true;
            this._cbForeTooth.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbForeTooth.Location = new System.Drawing.Point(16, 23);
            this._cbForeTooth.Name = "_cbForeTooth";
            this._cbForeTooth.Size = new System.Drawing.Size(76, 23);
            this._cbForeTooth.TabIndex = 0;
            this._cbForeTooth.Text = "前歯(&O)";
            // 
            // _gbJaw
            // 
            this._gbJaw.Controls.Add(this._cbOneHalfJaw);
            this._gbJaw.Controls.Add(this._cbOneThirdJawPlus);
            this._gbJaw.Controls.Add(this._cbOneThirdJaw);
            this._gbJaw.Controls.Add(this._cbLowerJaw);
            this._gbJaw.Controls.Add(this._cbUpperJaw);
            this._gbJaw.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbJaw.Location = new System.Drawing.Point(237, 296);
            this._gbJaw.Name = "_gbJaw";
            this._gbJaw.Size = new System.Drawing.Size(115, 174);
            this._gbJaw.TabIndex = 25;
            this._gbJaw.TabStop = false;
            this._gbJaw.Text = "対象顎";
            // 
            // _cbOneHalfJaw
            // 
            this._cbOneHalfJaw.AutoSize = true;
            this._cbOneHalfJaw.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbOneHalfJaw.Location = new System.Drawing.Point(15, 139);
            this._cbOneHalfJaw.Name = "_cbOneHalfJaw";
            this._cbOneHalfJaw.Size = new System.Drawing.Size(81, 23);
            this._cbOneHalfJaw.TabIndex = 4;
            this._cbOneHalfJaw.Text = "1/2顎(&F)";
            // 
            // _cbOneThirdJawPlus
            // 
            this._cbOneThirdJawPlus.AutoSize = true;
            this._cbOneThirdJawPlus.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbOneThirdJawPlus.Location = new System.Drawing.Point(15, 110);
            this._cbOneThirdJawPlus.Name = "_cbOneThirdJawPlus";
            this._cbOneThirdJawPlus.Size = new System.Drawing.Size(95, 23);
            this._cbOneThirdJawPlus.TabIndex = 3;
            this._cbOneThirdJawPlus.Text = "1/3顎増(&U)";
            // 
            // _cbOneThirdJaw
            // 
            this._cbOneThirdJaw.AutoSize = true;
            this._cbOneThirdJaw.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbOneThirdJaw.Location = new System.Drawing.Point(15, 81);
            this._cbOneThirdJaw.Name = "_cbOneThirdJaw";
            this._cbOneThirdJaw.Size = new System.Drawing.Size(83, 23);
            this._cbOneThirdJaw.TabIndex = 2;
            this._cbOneThirdJaw.Text = "1/3顎(&H)";
            // 
            // _cbLowerJaw
            // 
            this._cbLowerJaw.AutoSize = true;
            this._cbLowerJaw.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbLowerJaw.Location = new System.Drawing.Point(15, 52);
            this._cbLowerJaw.Name = "_cbLowerJaw";
            this._cbLowerJaw.Size = new System.Drawing.Size(74, 23);
            this._cbLowerJaw.TabIndex = 1;
            this._cbLowerJaw.Text = "下顎(&L)";
            // 
            // _cbUpperJaw
            // 
            this._cbUpperJaw.AutoSize = true;
            this._cbUpperJaw.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbUpperJaw.Location = new System.Drawing.Point(15, 23);
            this._cbUpperJaw.Name = "_cbUpperJaw";
            this._cbUpperJaw.Size = new System.Drawing.Size(74, 23);
            this._cbUpperJaw.TabIndex = 0;
            this._cbUpperJaw.Text = "上顎(&9)";
            // 
            // _gbRoot
            // 
            this._gbRoot.Controls.Add(this._cbRoot4);
            this._gbRoot.Controls.Add(this._cbRoot3);
            this._gbRoot.Controls.Add(this._cbRoot2);
            this._gbRoot.Controls.Add(this._cbRoot1);
            this._gbRoot.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbRoot.Location = new System.Drawing.Point(145, 296);
            this._gbRoot.Name = "_gbRoot";
            this._gbRoot.Size = new System.Drawing.Size(86, 143);
            this._gbRoot.TabIndex = 24;
            this._gbRoot.TabStop = false;
            this._gbRoot.Text = "対象根管数";
            // 
            // _cbRoot4
            // 
            this._cbRoot4.AutoSize = true;
            this._cbRoot4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbRoot4.Location = new System.Drawing.Point(14, 110);
            this._cbRoot4.Name = "_cbRoot4";
            this._cbRoot4.Size = new System.Drawing.Size(64, 23);
            this._cbRoot4.TabIndex = 3;
            this._cbRoot4.Text = "&4根管";
            // 
            // _cbRoot3
            // 
            this._cbRoot3.AutoSize = true;
            this._cbRoot3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbRoot3.Location = new System.Drawing.Point(14, 81);
            this._cbRoot3.Name = "_cbRoot3";
            this._cbRoot3.Size = new System.Drawing.Size(64, 23);
            this._cbRoot3.TabIndex = 2;
            this._cbRoot3.Text = "&3根管";
            // 
            // _cbRoot2
            // 
            this._cbRoot2.AutoSize = true;
            this._cbRoot2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbRoot2.Location = new System.Drawing.Point(14, 52);
            this._cbRoot2.Name = "_cbRoot2";
            this._cbRoot2.Size = new System.Drawing.Size(64, 23);
            this._cbRoot2.TabIndex = 1;
            this._cbRoot2.Text = "&2根管";
            // 
            // _cbRoot1
            // 
            this._cbRoot1.AutoSize = true;
            this._cbRoot1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbRoot1.Location = new System.Drawing.Point(14, 23);
            this._cbRoot1.Name = "_cbRoot1";
            this._cbRoot1.Size = new System.Drawing.Size(64, 23);
            this._cbRoot1.TabIndex = 0;
            this._cbRoot1.Text = "&1根管";
            // 
            // _gbRange
            // 
            this._gbRange.Controls.Add(this._cbNoTeeth);
            this._gbRange.Controls.Add(this._tbRangeUnder);
            this._gbRange.Controls.Add(this._laFrom);
            this._gbRange.Controls.Add(this._tbRangeFrom);
            this._gbRange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbRange.Location = new System.Drawing.Point(358, 296);
            this._gbRange.Name = "_gbRange";
            this._gbRange.Size = new System.Drawing.Size(173, 93);
            this._gbRange.TabIndex = 26;
            this._gbRange.TabStop = false;
            this._gbRange.Text = "歯数範囲(&Y)";
            // 
            // _cbNoTeeth
            // 
            this._cbNoTeeth.AutoSize = true;
            this._cbNoTeeth.Location = new System.Drawing.Point(9, 59);
            this._cbNoTeeth.Name = "_cbNoTeeth";
            this._cbNoTeeth.Size = new System.Drawing.Size(111, 22);
            this._cbNoTeeth.TabIndex = 3;
            this._cbNoTeeth.Text = "部位無は算定可";
            this._cbNoTeeth.UseVisualStyleBackColor = true;
            // 
            // _tbRangeUnder
            // 
            this._tbRangeUnder.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbRangeUnder.Location = new System.Drawing.Point(92, 23);
            this._tbRangeUnder.Name = "_tbRangeUnder";
            this._tbRangeUnder.Size = new System.Drawing.Size(52, 25);
            this._tbRangeUnder.TabIndex = 2;
            this._tbRangeUnder.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _laFrom
            // 
            this._laFrom.AutoSize = true;
            this._laFrom.Location = new System.Drawing.Point(66, 27);
            this._laFrom.Name = "_laFrom";
            this._laFrom.Size = new System.Drawing.Size(20, 18);
            this._laFrom.TabIndex = 1;
            this._laFrom.Text = "～";
            this._laFrom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _tbRangeFrom
            // 
            this._tbRangeFrom.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbRangeFrom.Location = new System.Drawing.Point(8, 24);
            this._tbRangeFrom.Name = "_tbRangeFrom";
            this._tbRangeFrom.Size = new System.Drawing.Size(52, 25);
            this._tbRangeFrom.TabIndex = 0;
            this._tbRangeFrom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _gbAge
            // 
            this._gbAge.Controls.Add(this._tbAgeUnder);
            this._gbAge.Controls.Add(this._laFrom2);
            this._gbAge.Controls.Add(this._tbAgeFrom);
            this._gbAge.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbAge.Location = new System.Drawing.Point(359, 395);
            this._gbAge.Name = "_gbAge";
            this._gbAge.Size = new System.Drawing.Size(173, 56);
            this._gbAge.TabIndex = 27;
            this._gbAge.TabStop = false;
            this._gbAge.Text = "年齢範囲(&W)";
            // 
            // _tbAgeUnder
            // 
            this._tbAgeUnder.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbAgeUnder.Location = new System.Drawing.Point(92, 24);
            this._tbAgeUnder.Name = "_tbAgeUnder";
            this._tbAgeUnder.Size = new System.Drawing.Size(52, 25);
            this._tbAgeUnder.TabIndex = 2;
            this._tbAgeUnder.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _laFrom2
            // 
            this._laFrom2.AutoSize = true;
            this._laFrom2.Location = new System.Drawing.Point(66, 27);
            this._laFrom2.Name = "_laFrom2";
            this._laFrom2.Size = new System.Drawing.Size(20, 18);
            this._laFrom2.TabIndex = 1;
            this._laFrom2.Text = "～";
            this._laFrom2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _tbAgeFrom
            // 
            this._tbAgeFrom.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbAgeFrom.Location = new System.Drawing.Point(8, 24);
            this._tbAgeFrom.Name = "_tbAgeFrom";
            this._tbAgeFrom.Size = new System.Drawing.Size(53, 25);
            this._tbAgeFrom.TabIndex = 0;
            this._tbAgeFrom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _laExplanation
            // 
            this._laExplanation.AutoSize = true;
            this._laExplanation.Location = new System.Drawing.Point(546, 532);
            this._laExplanation.Name = "_laExplanation";
            this._laExplanation.Size = new System.Drawing.Size(56, 18);
            this._laExplanation.TabIndex = 34;
            this._laExplanation.Text = "説明(&Q):";
            // 
            // _tbExplanation
            // 
            this._tbExplanation.ImeMode = System.Windows.Forms.ImeMode.On;
            this._tbExplanation.Location = new System.Drawing.Point(546, 556);
            this._tbExplanation.Multiline = true;
            this._tbExplanation.Name = "_tbExplanation";
            this._tbExplanation.Size = new System.Drawing.Size(459, 95);
            this._tbExplanation.TabIndex = 35;
            // 
            // _comReceiptGroup
            // 
            this._comReceiptGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comReceiptGroup.Location = new System.Drawing.Point(359, 477);
            this._comReceiptGroup.Name = "_comReceiptGroup";
            this._comReceiptGroup.Size = new System.Drawing.Size(167, 26);
            this._comReceiptGroup.TabIndex = 29;
            // 
            // _laReceiptGroup
            // 
            this._laReceiptGroup.AutoSize = true;
            this._laReceiptGroup.Location = new System.Drawing.Point(362, 454);
            this._laReceiptGroup.Name = "_laReceiptGroup";
            this._laReceiptGroup.Size = new System.Drawing.Size(83, 18);
            this._laReceiptGroup.TabIndex = 28;
            this._laReceiptGroup.Text = "領収証位置(&I)";
            this._laReceiptGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbShowCavity
            // 
            this._cbShowCavity.AutoSize = true;
            this._cbShowCavity.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbShowCavity.Location = new System.Drawing.Point(287, 267);
            this._cbShowCavity.Name = "_cbShowCavity";
            this._cbShowCavity.Size = new System.Drawing.Size(160, 23);
            this._cbShowCavity.TabIndex = 21;
            this._cbShowCavity.Text = "カルテに窩洞面表示(&G)";
            // 
            // _comRezeptArea
            // 
            this._comRezeptArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comRezeptArea.Items.AddRange(new object[] {
            "指定なし",
            "X線・検査のその他",
            "処置・手術のその他",
            "特定薬剤（指定不可）",
            "麻酔のその他",
            "歯冠修復及び欠損補綴のその他",
            "全体のその他の欄",
            "印刷なし"});
            this._comRezeptArea.Location = new System.Drawing.Point(396, 17);
            this._comRezeptArea.Name = "_comRezeptArea";
            this._comRezeptArea.Size = new System.Drawing.Size(112, 26);
            this._comRezeptArea.TabIndex = 3;
            // 
            // _laRezeptArea
            // 
            this._laRezeptArea.AutoSize = true;
            this._laRezeptArea.Location = new System.Drawing.Point(293, 21);
            this._laRezeptArea.Name = "_laRezeptArea";
            this._laRezeptArea.Size = new System.Drawing.Size(85, 18);
            this._laRezeptArea.TabIndex = 2;
            this._laRezeptArea.Text = "レセプト位置:";
            this._laRezeptArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbPrintTooth
            // 
            this._cbPrintTooth.AutoSize = true;
            this._cbPrintTooth.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbPrintTooth.Location = new System.Drawing.Point(16, 24);
            this._cbPrintTooth.Name = "_cbPrintTooth";
            this._cbPrintTooth.Size = new System.Drawing.Size(195, 23);
            this._cbPrintTooth.TabIndex = 0;
            this._cbPrintTooth.Text = "レセプトに部位を印刷する(&V)";
            // 
            // _gbRezept
            // 
            this._gbRezept.Controls.Add(this._cbPrintDetail);
            this._gbRezept.Controls.Add(this._cbCheckOnPrintComment);
            this._gbRezept.Controls.Add(this._cbPrintCavity);
            this._gbRezept.Controls.Add(this._cbDenture);
            this._gbRezept.Controls.Add(this._cbPrintTooth);
            this._gbRezept.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbRezept.Location = new System.Drawing.Point(13, 530);
            this._gbRezept.Name = "_gbRezept";
            this._gbRezept.Size = new System.Drawing.Size(520, 112);
            this._gbRezept.TabIndex = 31;
            this._gbRezept.TabStop = false;
            this._gbRezept.Text = "レセプト";
            // 
            // _cbCheckOnPrintComment
            // 
            this._cbCheckOnPrintComment.AutoSize = true;
            this._cbCheckOnPrintComment.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCheckOnPrintComment.Location = new System.Drawing.Point(16, 54);
            this._cbCheckOnPrintComment.Name = "_cbCheckOnPrintComment";
            this._cbCheckOnPrintComment.Size = new System.Drawing.Size(362, 23);
            this._cbCheckOnPrintComment.TabIndex = 3;
            this._cbCheckOnPrintComment.Text = "コメントの「レセプトの摘要欄に印刷する」をオンにする(&0)";
            // 
            // _cbPrintCavity
            // 
            this._cbPrintCavity.AutoSize = true;
            this._cbPrintCavity.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbPrintCavity.Location = new System.Drawing.Point(346, 24);
            this._cbPrintCavity.Name = "_cbPrintCavity";
            this._cbPrintCavity.Size = new System.Drawing.Size(122, 23);
            this._cbPrintCavity.TabIndex = 2;
            this._cbPrintCavity.Text = "窩洞面を印刷(&6)";
            // 
            // _cbDenture
            // 
            this._cbDenture.AutoSize = true;
            this._cbDenture.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbDenture.Location = new System.Drawing.Point(217, 25);
            this._cbDenture.Name = "_cbDenture";
            this._cbDenture.Size = new System.Drawing.Size(123, 23);
            this._cbDenture.TabIndex = 1;
            this._cbDenture.Text = "新製義歯項目(&T)";
            // 
            // _tbFormat
            // 
            this._tbFormat.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbFormat.Location = new System.Drawing.Point(166, 18);
            this._tbFormat.Name = "_tbFormat";
            this._tbFormat.Size = new System.Drawing.Size(121, 25);
            this._tbFormat.TabIndex = 1;
            // 
            // _laFormat
            // 
            this._laFormat.AutoSize = true;
            this._laFormat.Location = new System.Drawing.Point(13, 21);
            this._laFormat.Name = "_laFormat";
            this._laFormat.Size = new System.Drawing.Size(147, 18);
            this._laFormat.TabIndex = 0;
            this._laFormat.Text = "カスタムフォーマット(&N)";
            this._laFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbDocumentName
            // 
            this._tbDocumentName.ImeMode = System.Windows.Forms.ImeMode.On;
            this._tbDocumentName.Location = new System.Drawing.Point(140, 136);
            this._tbDocumentName.Name = "_tbDocumentName";
            this._tbDocumentName.Size = new System.Drawing.Size(384, 25);
            this._tbDocumentName.TabIndex = 10;
            // 
            // _laDocumentName
            // 
            this._laDocumentName.AutoSize = true;
            this._laDocumentName.Location = new System.Drawing.Point(12, 139);
            this._laDocumentName.Name = "_laDocumentName";
            this._laDocumentName.Size = new System.Drawing.Size(114, 18);
            this._laDocumentName.TabIndex = 9;
            this._laDocumentName.Text = "文章ファイル名(&0):";
            this._laDocumentName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _gbGovernment
            // 
            this._gbGovernment.Controls.Add(this._comCsv);
            this._gbGovernment.Controls.Add(this._laCsv);
            this._gbGovernment.Controls.Add(this._tbMultiple);
            this._gbGovernment.Controls.Add(this.label3);
            this._gbGovernment.Controls.Add(this.label2);
            this._gbGovernment.Controls.Add(this._laGovernmentScoreEx);
            this._gbGovernment.Controls.Add(this.label1);
            this._gbGovernment.Controls.Add(this._laGovernmentScore);
            this._gbGovernment.Controls.Add(this._mc3);
            this._gbGovernment.Controls.Add(this._mc2);
            this._gbGovernment.Controls.Add(this._mc1);
            this._gbGovernment.Location = new System.Drawing.Point(543, 12);
            this._gbGovernment.Name = "_gbGovernment";
            this._gbGovernment.Size = new System.Drawing.Size(459, 517);
            this._gbGovernment.TabIndex = 33;
            this._gbGovernment.TabStop = false;
            this._gbGovernment.Text = "厚生労働省コード";
            // 
            // _comCsv
            // 
            this._comCsv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comCsv.Items.AddRange(new object[] {
            "00 記録しない",
            "11 初診",
            "12 再診",
            "13 管理",
            "21 投薬・注射",
            "31 X線・検査",
            "41 処置・手術1",
            "42 処置・手術2",
            "43 処置・手術3",
            "44 処置・手術(その他)",
            "54 麻酔",
            "61 修復・補綴1",
            "62 修復・補綴2",
            "63 修復・補綴3",
            "64 修復・補綴(その他)",
            "80 全体のその他",
            "99 摘要"});
            this._comCsv.Location = new System.Drawing.Point(139, 475);
            this._comCsv.Name = "_comCsv";
            this._comCsv.Size = new System.Drawing.Size(133, 26);
            this._comCsv.TabIndex = 10;
            // 
            // _laCsv
            // 
            this._laCsv.AutoSize = true;
            this._laCsv.Location = new System.Drawing.Point(19, 478);
            this._laCsv.Name = "_laCsv";
            this._laCsv.Size = new System.Drawing.Size(97, 18);
            this._laCsv.TabIndex = 9;
            this._laCsv.Text = "診療識別コード:";
            this._laCsv.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbMultiple
            // 
            this._tbMultiple.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbMultiple.Location = new System.Drawing.Point(347, 426);
            this._tbMultiple.Name = "_tbMultiple";
            this._tbMultiple.Size = new System.Drawing.Size(69, 25);
            this._tbMultiple.TabIndex = 6;
            this._tbMultiple.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._tbMultiple.TextChanged += new System.EventHandler(this._mc_Changed);
            this._tbMultiple.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(280, 430);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 18);
            this.label3.TabIndex = 5;
            this.label3.Text = "倍数:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 453);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 18);
            this.label2.TabIndex = 7;
            this.label2.Text = "50/100加算点数:";
            // 
            // _laGovernmentScoreEx
            // 
            this._laGovernmentScoreEx.AutoSize = true;
            this._laGovernmentScoreEx.Location = new System.Drawing.Point(136, 453);
            this._laGovernmentScoreEx.Name = "_laGovernmentScoreEx";
            this._laGovernmentScoreEx.Size = new System.Drawing.Size(39, 18);
            this._laGovernmentScoreEx.TabIndex = 8;
            this._laGovernmentScoreEx.Text = "score";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 429);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 18);
            this.label1.TabIndex = 3;
            this.label1.Text = "一般点数:";
            // 
            // _laGovernmentScore
            // 
            this._laGovernmentScore.AutoSize = true;
            this._laGovernmentScore.Location = new System.Drawing.Point(136, 429);
            this._laGovernmentScore.Name = "_laGovernmentScore";
            this._laGovernmentScore.Size = new System.Drawing.Size(39, 18);
            this._laGovernmentScore.TabIndex = 4;
            this._laGovernmentScore.Text = "score";
            // 
            // _mc3
            // 
            this._mc3.Dock = System.Windows.Forms.DockStyle.Top;
            this._mc3.Location = new System.Drawing.Point(3, 289);
            this._mc3.Name = "_mc3";
            this._mc3.Size = new System.Drawing.Size(453, 134);
            this._mc3.TabIndex = 2;
            // 
            // _mc2
            // 
            this._mc2.Dock = System.Windows.Forms.DockStyle.Top;
            this._mc2.Location = new System.Drawing.Point(3, 155);
            this._mc2.Name = "_mc2";
            this._mc2.Size = new System.Drawing.Size(453, 134);
            this._mc2.TabIndex = 1;
            // 
            // _mc1
            // 
            this._mc1.Dock = System.Windows.Forms.DockStyle.Top;
            this._mc1.Location = new System.Drawing.Point(3, 21);
            this._mc1.Name = "_mc1";
            this._mc1.Size = new System.Drawing.Size(453, 134);
            this._mc1.TabIndex = 0;
            // 
            // _cbUnsetItem
            // 
            this._cbUnsetItem.AutoSize = true;
            this._cbUnsetItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbUnsetItem.Location = new System.Drawing.Point(451, 267);
            this._cbUnsetItem.Name = "_cbUnsetItem";
            this._cbUnsetItem.Size = new System.Drawing.Size(93, 23);
            this._cbUnsetItem.TabIndex = 22;
            this._cbUnsetItem.Text = "未着算定可";
            // 
            // _laScore
            // 
            this._laScore.AutoSize = true;
            this._laScore.Location = new System.Drawing.Point(13, 232);
            this._laScore.Name = "_laScore";
            this._laScore.Size = new System.Drawing.Size(61, 18);
            this._laScore.TabIndex = 15;
            this._laScore.Text = "一般点数:";
            this._laScore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbScore
            // 
            this._tbScore.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbScore.Location = new System.Drawing.Point(142, 229);
            this._tbScore.Name = "_tbScore";
            this._tbScore.Size = new System.Drawing.Size(89, 25);
            this._tbScore.TabIndex = 16;
            this._tbScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._tbScore.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _cbIgnoreCheck
            // 
            this._cbIgnoreCheck.AutoSize = true;
            this._cbIgnoreCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbIgnoreCheck.Location = new System.Drawing.Point(145, 477);
            this._cbIgnoreCheck.Name = "_cbIgnoreCheck";
            this._cbIgnoreCheck.Size = new System.Drawing.Size(165, 23);
            this._cbIgnoreCheck.TabIndex = 30;
            this._cbIgnoreCheck.Text = "チェック対象に含めない";
            // 
            // _gbRezeptData
            // 
            this._gbRezeptData.Controls.Add(this._tbRezeptDataSize);
            this._gbRezeptData.Controls.Add(this._lRezeptDataSize);
            this._gbRezeptData.Controls.Add(this._tbRezeptDataOption);
            this._gbRezeptData.Controls.Add(this._lRezeptDataOption);
            this._gbRezeptData.Controls.Add(this._cbRezeptTreatmentFormat);
            this._gbRezeptData.Controls.Add(this._cbRezeptTreatmentLocation);
            this._gbRezeptData.Controls.Add(this._tbRezeptDataY);
            this._gbRezeptData.Controls.Add(this._lRezeptDataY);
            this._gbRezeptData.Controls.Add(this._tbRezeptDataX);
            this._gbRezeptData.Controls.Add(this._lRezeptDataX);
            this._gbRezeptData.Controls.Add(this._cbRezeptDataEnable);
            this._gbRezeptData.Controls.Add(this._laFormat);
            this._gbRezeptData.Controls.Add(this._laRezeptArea);
            this._gbRezeptData.Controls.Add(this._tbFormat);
            this._gbRezeptData.Controls.Add(this._comRezeptArea);
            this._gbRezeptData.Location = new System.Drawing.Point(12, 648);
            this._gbRezeptData.Name = "_gbRezeptData";
            this._gbRezeptData.Size = new System.Drawing.Size(520, 122);
            this._gbRezeptData.TabIndex = 32;
            this._gbRezeptData.TabStop = false;
            this._gbRezeptData.Text = "レセプトデータ";
            // 
            // _tbRezeptDataSize
            // 
            this._tbRezeptDataSize.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbRezeptDataSize.Location = new System.Drawing.Point(444, 48);
            this._tbRezeptDataSize.Name = "_tbRezeptDataSize";
            this._tbRezeptDataSize.Size = new System.Drawing.Size(64, 25);
            this._tbRezeptDataSize.TabIndex = 12;
            this._tbRezeptDataSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _lRezeptDataSize
            // 
            this._lRezeptDataSize.AutoSize = true;
            this._lRezeptDataSize.Location = new System.Drawing.Point(395, 51);
            this._lRezeptDataSize.Name = "_lRezeptDataSize";
            this._lRezeptDataSize.Size = new System.Drawing.Size(32, 18);
            this._lRezeptDataSize.TabIndex = 11;
            this._lRezeptDataSize.Text = "Size";
            // 
            // _tbRezeptDataOption
            // 
            this._tbRezeptDataOption.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbRezeptDataOption.Location = new System.Drawing.Point(326, 49);
            this._tbRezeptDataOption.Name = "_tbRezeptDataOption";
            this._tbRezeptDataOption.Size = new System.Drawing.Size(64, 25);
            this._tbRezeptDataOption.TabIndex = 10;
            this._tbRezeptDataOption.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _lRezeptDataOption
            // 
            this._lRezeptDataOption.AutoSize = true;
            this._lRezeptDataOption.Location = new System.Drawing.Point(271, 52);
            this._lRezeptDataOption.Name = "_lRezeptDataOption";
            this._lRezeptDataOption.Size = new System.Drawing.Size(46, 18);
            this._lRezeptDataOption.TabIndex = 9;
            this._lRezeptDataOption.Text = "Option";
            // 
            // _cbRezeptTreatmentFormat
            // 
            this._cbRezeptTreatmentFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbRezeptTreatmentFormat.FormattingEnabled = true;
            this._cbRezeptTreatmentFormat.Items.AddRange(new object[] {
            "0 書式なし",
            "1 点数×倍数",
            "2 処置名\u3000点数×倍数",
            "3 処置名のみ",
            "4 点数のみ",
            "5 ○ 点数",
            "6 + 点数",
            "7 ○ 点数×倍数",
            "8 unused",
            "9 unused",
            "10 全顎法",
            "11 処置名 点数×倍数 算定日 (摘要)",
            "12 処置名 点数×倍数 算定日 ",
            "13 点数×倍数 算定日 (摘要)",
            "14 点数×倍数 部位 算定日 (摘要)"});
            this._cbRezeptTreatmentFormat.Location = new System.Drawing.Point(14, 80);
            this._cbRezeptTreatmentFormat.Name = "_cbRezeptTreatmentFormat";
            this._cbRezeptTreatmentFormat.Size = new System.Drawing.Size(268, 26);
            this._cbRezeptTreatmentFormat.TabIndex = 13;
            // 
            // _cbRezeptTreatmentLocation
            // 
            this._cbRezeptTreatmentLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbRezeptTreatmentLocation.FormattingEnabled = true;
            this._cbRezeptTreatmentLocation.Items.AddRange(new object[] {
            "0 指定なし",
            "1 X線・検査のその他",
            "2 処置・手術のその他",
            "3 特定薬剤（指定不可）",
            "4 麻酔のその他",
            "5 歯冠修復及び欠損補綴のその他",
            "6 全体のその他の欄",
            "7 摘要欄",
            "8 再診料のその他",
            "9 unused",
            "10 unused",
            "11 指導料1",
            "12 指導料2",
            "13 EMR",
            "14 基本検査",
            "15 再基本検査",
            "16 精密検査",
            "17 再精密検査",
            "18 印象",
            "19 咬合",
            "20 試適",
            "21 人工歯",
            "22 印刷なし"});
            this._cbRezeptTreatmentLocation.Location = new System.Drawing.Point(288, 80);
            this._cbRezeptTreatmentLocation.Name = "_cbRezeptTreatmentLocation";
            this._cbRezeptTreatmentLocation.Size = new System.Drawing.Size(220, 26);
            this._cbRezeptTreatmentLocation.TabIndex = 14;
            // 
            // _tbRezeptDataY
            // 
            this._tbRezeptDataY.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbRezeptDataY.Location = new System.Drawing.Point(192, 49);
            this._tbRezeptDataY.Name = "_tbRezeptDataY";
            this._tbRezeptDataY.Size = new System.Drawing.Size(64, 25);
            this._tbRezeptDataY.TabIndex = 8;
            this._tbRezeptDataY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _lRezeptDataY
            // 
            this._lRezeptDataY.AutoSize = true;
            this._lRezeptDataY.Location = new System.Drawing.Point(169, 52);
            this._lRezeptDataY.Name = "_lRezeptDataY";
            this._lRezeptDataY.Size = new System.Drawing.Size(16, 18);
            this._lRezeptDataY.TabIndex = 7;
            this._lRezeptDataY.Text = "Y";
            // 
            // _tbRezeptDataX
            // 
            this._tbRezeptDataX.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._tbRezeptDataX.Location = new System.Drawing.Point(96, 49);
            this._tbRezeptDataX.Name = "_tbRezeptDataX";
            this._tbRezeptDataX.Size = new System.Drawing.Size(64, 25);
            this._tbRezeptDataX.TabIndex = 6;
            this._tbRezeptDataX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
            // 
            // _lRezeptDataX
            // 
            this._lRezeptDataX.AutoSize = true;
            this._lRezeptDataX.Location = new System.Drawing.Point(73, 52);
            this._lRezeptDataX.Name = "_lRezeptDataX";
            this._lRezeptDataX.Size = new System.Drawing.Size(16, 18);
            this._lRezeptDataX.TabIndex = 5;
            this._lRezeptDataX.Text = "X";
            // 
            // _cbRezeptDataEnable
            // 
            this._cbRezeptDataEnable.AutoSize = true;
            this._cbRezeptDataEnable.Location = new System.Drawing.Point(16, 51);
            this._cbRezeptDataEnable.Name = "_cbRezeptDataEnable";
            this._cbRezeptDataEnable.Size = new System.Drawing.Size(51, 22);
            this._cbRezeptDataEnable.TabIndex = 4;
            this._cbRezeptDataEnable.Text = "有効";
            this._cbRezeptDataEnable.UseVisualStyleBackColor = true;
            // 
            // _tbGroupName
            // 
            this._tbGroupName.Location = new System.Drawing.Point(367, 229);
            this._tbGroupName.Name = "_tbGroupName";
            this._tbGroupName.Size = new System.Drawing.Size(158, 25);
            this._tbGroupName.TabIndex = 18;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(265, 232);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 18);
            this.label4.TabIndex = 17;
            this.label4.Text = "グループ名:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbOldName
            // 
            this._tbOldName.ImeMode = System.Windows.Forms.ImeMode.On;
            this._tbOldName.Location = new System.Drawing.Point(140, 167);
            this._tbOldName.Name = "_tbOldName";
            this._tbOldName.Size = new System.Drawing.Size(384, 25);
            this._tbOldName.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 170);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(49, 18);
            this.label5.TabIndex = 11;
            this.label5.Text = "旧名称:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 200);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(49, 18);
            this.label6.TabIndex = 13;
            this.label6.Text = "改正日:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _dtpChange
            // 
            this._dtpChange.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._dtpChange.Location = new System.Drawing.Point(142, 198);
            this._dtpChange.Name = "_dtpChange";
            this._dtpChange.ShowCheckBox = true;
            this._dtpChange.Size = new System.Drawing.Size(154, 25);
            this._dtpChange.TabIndex = 14;
            // 
            // _cbPrintDetail
            // 
            this._cbPrintDetail.AutoSize = true;
            this._cbPrintDetail.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbPrintDetail.Location = new System.Drawing.Point(16, 83);
            this._cbPrintDetail.Name = "_cbPrintDetail";
            this._cbPrintDetail.Size = new System.Drawing.Size(213, 23);
            this._cbPrintDetail.TabIndex = 4;
            this._cbPrintDetail.Text = "摘要欄に部位と処置名を印刷する";
            // 
            // EditTreatmentItemForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(1016, 776);
            this.Controls.Add(this._dtpChange);
            this.Controls.Add(this.label6);
            this.Controls.Add(this._tbOldName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this._tbGroupName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._gbRezeptData);
            this.Controls.Add(this._cbIgnoreCheck);
            this.Controls.Add(this._tbScore);
            this.Controls.Add(this._laScore);
            this.Controls.Add(this._cbUnsetItem);
            this.Controls.Add(this._gbGovernment);
            this.Controls.Add(this._tbDocumentName);
            this.Controls.Add(this._laDocumentName);
            this.Controls.Add(this._tbExplanation);
            this.Controls.Add(this._tbKarteName);
            this.Controls.Add(this._tbRezeptName);
            this.Controls.Add(this._tbBaseName);
            this.Controls.Add(this._tbCodeNumber);
            this.Controls.Add(this._gbRezept);
            this.Controls.Add(this._cbShowCavity);
            this.Controls.Add(this._comReceiptGroup);
            this.Controls.Add(this._laReceiptGroup);
            this.Controls.Add(this._laExplanation);
            this.Controls.Add(this._gbAge);
            this.Controls.Add(this._gbRange);
            this.Controls.Add(this._gbRoot);
            this.Controls.Add(this._gbJaw);
            this.Controls.Add(this._gbTooth);
            this.Controls.Add(this._cbPermitExtraFee);
            this.Controls.Add(this._cbAllowMultiple);
            this.Controls.Add(this._cbDisabled);
            this.Controls.Add(this._laKarteName);
            this.Controls.Add(this._laRezeptName);
            this.Controls.Add(this._laBaseName);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._laCodeNumber);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditTreatmentItemForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "処置項目編集";
            this._gbTooth.ResumeLayout(false);
            this._gbTooth.PerformLayout();
            this._gbJaw.ResumeLayout(false);
            this._gbJaw.PerformLayout();
            this._gbRoot.ResumeLayout(false);
            this._gbRoot.PerformLayout();
            this._gbRange.ResumeLayout(false);
            this._gbRange.PerformLayout();
            this._gbAge.ResumeLayout(false);
            this._gbAge.PerformLayout();
            this._gbRezept.ResumeLayout(false);
            this._gbRezept.PerformLayout();
            this._gbGovernment.ResumeLayout(false);
            this._gbGovernment.PerformLayout();
            this._gbRezeptData.ResumeLayout(false);
            this._gbRezeptData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        /// <summary>
        /// Runs only after OnClosing has let an OK close through, and overwrites _ti with the
        /// control contents.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed (e);
            if( DialogResult == DialogResult.OK )
            {
                ToTreatmentItem(_ti);
            }
        }

        /// <summary>
        /// Checks run in order: a duplicate code in _lv, then an empty code, then an empty name,
        /// then the range check. The range check runs whenever the code ends in a digit, so it can
        /// replace an empty-name message. On error it shows the message, cancels the close and
        /// focuses the offending box.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                string s = "";
                bool err = false;
                TextBox tb = null;
                if (_lv != null)
                {
                    // Compares the second column of each list entry with the code text as plain
                    // strings, so "07" and "7" are different. With no list, this check is skipped.
                    foreach (ListViewItem lvi in _lv.Items)
                    {
                        if (lvi.SubItems[1].Text == _tbCodeNumber.Text)
                        {
                            err = true;
                            s = "コード番号 \"" + _tbCodeNumber.Text + "\" は既に登録されています。違う番号を割り当てて下さい。";
                            tb = _tbCodeNumber;
                            break;
                        }
                    }
                }
                if (!err)
                {
                    if ("" == _tbCodeNumber.Text)
                    {
                        s = "コード番号を入力して下さい。";
                        err = true;
                        tb = _tbCodeNumber;
                    }
                    else if ("" == _tbBaseName.Text)
                    {
                        s = "名称を入力して下さい。";
                        err = true;
                        tb = _tbBaseName;
                    }
                    if (_reg.IsMatch(_tbCodeNumber.Text))
                    {
                        int n;
                        // A code too large for int fails TryParse and is reported as out of range,
                        // the same as a value the master rejects.
                        if (!int.TryParse(_tbCodeNumber.Text, out n) || !_tm.InRange(n))
                        {

                            s = "処置項目のコード番号が範囲以外です。";
                            err = true;
                            tb = _tbCodeNumber;
                        }
                    }
                }

                if (err)
                {
                    MessageBox.Show(s, Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    tb.Focus();
                    return;
                }
            }
            // Cancel and other results skip validation and close directly.
            base.OnClosing (e);
        }

        #region Events
        /// <summary>
        /// Builds a throwaway item from the current controls so the edited item is untouched until
        /// OK. It shows the plain score and the Infant-addition score; for example, 1234 is shown
        /// as "1,234 点".
        /// </summary>
        private void _mc_Changed(object sender, EventArgs e)
        {
            TreatmentItem ti = new TreatmentItem();
            ToTreatmentItem(ti);
            _laGovernmentScore.Text = ti.GetScore(Global.Now, AdditionalType.None).ToString("#,##0") + " 点";
            _laGovernmentScoreEx.Text = ti.GetScore(Global.Now, AdditionalType.Infant).ToString("#,##0") + " 点";
        }

        /// <summary>
        /// Accepts only the digits 0 to 9 and backspace; every other typed key is swallowed.
        /// </summary>
        private void _tb_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {

                if (e.KeyChar != '\b')
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Allows "0", empty, or any text exactly 9 characters long. For example, "12345" is
        /// rejected and focus stays in the box. Only the length is checked here.
        /// </summary>
        private void _tbUniversalCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb.Text == "0" || tb.Text == "")
            {
                return;
            }
            if (tb.Text.Length == 9)
            {
                return;
            }
            MessageBox.Show("診療行為コードは必ず半角数字9桁で入力してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            e.Cancel = true;
        }

        /// <summary>
        /// The text is uppercased in place before matching, so "ac012" becomes "AC012" and passes.
        /// The pattern needs a first letter A to E, any second letter and three digits. "0" and
        /// empty skip the check.
        /// </summary>
        private void _tbAddition_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb.Text != "0" && tb.Text != "")
            {
                Regex reg = new Regex(@"^[A-E][A-Z][0-9][0-9][0-9]$");
                tb.Text = Strings.StrConv(tb.Text, VbStrConv.Uppercase, 1041);
                if (!reg.IsMatch(tb.Text))
                {
                    MessageBox.Show("コードは AA001 ～ AE999 の範囲で入力してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region Controls
        private Button _btnCancel;
        private Button _btnOK;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The item being edited. OnLoad reads it and OnClosed writes into it.
        /// </summary>
        private TreatmentItem _ti;
        /// <summary>
        /// Supplies InRange for the code-number check in OnClosing.
        /// </summary>
        private TreatmentMaster _tm;
        private TextBox _tbCodeNumber;
        private TextBox _tbBaseName;
        private Label _laBaseName;
        private TextBox _tbRezeptName;
        private Label _laRezeptName;
        private TextBox _tbKarteName;
        private Label _laKarteName;
        private CheckBox _cbDisabled;
        private CheckBox _cbAllowMultiple;
        private CheckBox _cbPermitExtraFee;
        private GroupBox _gbTooth;
        private CheckBox _cbForeTooth;
        private CheckBox _cbPremolar;
        private CheckBox _cbMolar;
        private Label _laGovernmentScore;
        private CheckBox _cbBabyForeTooth;
        private GroupBox _gbJaw;
        private CheckBox _cbLowerJaw;
        private CheckBox _cbUpperJaw;
        private CheckBox _cbOneThirdJaw;
        private CheckBox _cbOneThirdJawPlus;
        private CheckBox _cbOneHalfJaw;
        private CheckBox _cbRoot4;
        private CheckBox _cbRoot3;
        private CheckBox _cbRoot2;
        private CheckBox _cbRoot1;
        private GroupBox _gbRoot;
        private GroupBox _gbRange;
        private TextBox _tbRangeFrom;
        private Label _laFrom;
        private TextBox _tbRangeUnder;
        private GroupBox _gbAge;
        private TextBox _tbAgeUnder;
        private Label _laFrom2;
        private TextBox _tbAgeFrom;
        private Label _laExplanation;
        private TextBox _tbExplanation;
        private CheckBox _cbDogTooth;
        private ComboBox _comReceiptGroup;
        private Label _laReceiptGroup;
        private Label _laCodeNumber;
        private CheckBox _cbShowCavity;
        private ComboBox _comRezeptArea;
        private Label _laRezeptArea;
        private CheckBox _cbPrintTooth;
        private GroupBox _gbRezept;
        private CheckBox _cbDenture;
        private Label _laFormat;
        private TextBox _tbFormat;
        private CheckBox _cbPrintCavity;
        private CheckBox _cbCheckOnPrintComment;
        private TextBox _tbDocumentName;
        private Label _laDocumentName;
        #endregion
        private GroupBox _gbGovernment;
        /// <summary>
        /// The three code panels. Their ContentsChanged events drive the score labels, and their
        /// records map to UniversalTreatmentRecords in order.
        /// </summary>
        private UniversalMasterCode _mc1;
        private UniversalMasterCode _mc3;
        private UniversalMasterCode _mc2;
        private Label label2;
        private Label _laGovernmentScoreEx;
        private Label label1;
        private CheckBox _cbUnsetItem;
        private Label _laScore;
        private TextBox _tbScore;
        private CheckBox _cbIgnoreCheck;
        private CheckBox _cbNoTeeth;
        private GroupBox _gbRezeptData;
        private CheckBox _cbRezeptDataEnable;
        private TextBox _tbRezeptDataY;
        private Label _lRezeptDataY;
        private TextBox _tbRezeptDataX;
        private Label _lRezeptDataX;
        private ComboBox _cbRezeptTreatmentLocation;
        private ComboBox _cbRezeptTreatmentFormat;
        private TextBox _tbRezeptDataSize;
        private Label _lRezeptDataSize;
        private TextBox _tbRezeptDataOption;
        private Label _lRezeptDataOption;
        private CheckBox _cbWisdom;
        private TextBox _tbMultiple;
        private Label label3;
        private CheckBox _cbBabyPremolar;
        private ComboBox _comCsv;
        private Label _laCsv;
        private TextBox _tbGroupName;
        private Label label4;
        private TextBox _tbOldName;
        private Label label5;
        private Label label6;
        private DateTimePicker _dtpChange;
        private CheckBox _cbPrintDetail;
        /// <summary>
        /// Existing entries used only for the duplicate-code check. It may be null, in which case
        /// that check is skipped.
        /// </summary>
        private ListView _lv;
    }
}
