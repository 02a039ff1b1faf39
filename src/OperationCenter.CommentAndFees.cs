/*
 * Event handlers of the OperationCenter control for the comment editor and the fee inputs. Tooth
 * selections become site units, each paired with a ☆ marker placed in the comment text. Comment
 * overrides are stored as activity and cure-description pairs in the shared comment master and
 * saved at once. Fee, nurse and acute-response choices are written into _pd.Karte.
 */
using System;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public partial class OperationCenter : UserControl
    {
        #region メンバーメソッド
        /// <summary>
        /// Does nothing when no teeth were chosen. An existing site unit is updated in place.
        /// Otherwise a new unit is placed in _susComment at the index GetSitePosition gives for the
        /// caret, or appended when that index is negative, and a ☆ is inserted at the caret for it.
        /// </summary>
        void ApplyTeeth(SiteUnit su, ToothNumberForm tnf)
        {
            if (tnf.Teeth.Count > 0)
            {

                _cbComment.Clear();
                if (su != null)
                {
                    su.Teeth.Set(tnf.Teeth);
                }
                else
                {
                    int pos = GlobalMethod.GetSitePosition(_tbComment.Text, _tbComment.SelectionStart, _susComment);
                    su = new SiteUnit();
                    su.Teeth.Set(tnf.Teeth);
                    if (pos < 0)
                    {
                        _susComment.Add(su);
                    }
                    else
                    {
                        _susComment.Insert(pos, su);
                    }
                    // The caret index is saved before Text is assigned, because assigning a
                    // TextBox's Text moves the caret to the start. Restoring it puts the caret
                    // just after the new ☆.
                    int selpos = _tbComment.SelectionStart + 1;
                    _tbComment.Text = _tbComment.Text.Insert(_tbComment.SelectionStart, "☆");
                    _tbComment.SelectionStart = selpos;
                }
                su.Series = tnf.Series;
                _tbComment.Focus();
            }

        }

        #endregion
        #region _btnOverrideComment_Click
        void _btnOverrideComment_Click(object sender, EventArgs e)
        {
            // Acts only when the stored alternate ID differs from the current comment's ID, so
            // pressing again with no change neither adds a pair nor rewrites the file.
            if (_kc != null && MasterBase.Master.Comment.CommentPairs.GetAlternateID(_strActivityName, _strCureDescriptionName) != _kc.ID)
            {
                AlternateActivityComment cpi = new AlternateActivityComment(_strActivityName, _strCureDescriptionName, _kc.ID);
                MasterBase.Master.Comment.CommentPairs.AddAlternateActivityComment(cpi);
                MasterBase.Master.SaveCommentMaster();
                _btnDeassginComment.Enabled = true;
            }
        }
        #endregion
        #region _btnCommentUndo_Click
        void _btnCommentUndo_Click(object sender, EventArgs e)
        {
            _cbPrintSummary.Checked = _kcOrg.PrintSummary;
            _tbComment.Text = _kcOrg.Text;
            // The original text is first placed in the box and then replaced by whatever
            // _cbComment.CreateControl returns for it.
            _tbComment.Text = _cbComment.CreateControl(_tbComment.Text, _tbComment);
            foreach (ListViewItem lvi in _lvComment.SelectedItems)
            {
                lvi.Selected = false;
                lvi.Focused = false;
            }
            // A fresh collection built from the original sites is assigned to both _kc.Sites and
            // _susComment, so later tooth edits through either one reach the same collection.
            _kc.Sites = _susComment = new SiteUnitCollection(_kcOrg.Sites);
            _kc.ID = _kcOrg.ID;
            _sp.SetDirty();
        }
        #endregion

        #region _btnDeassginComment_Click
        void _btnDeassginComment_Click(object sender, EventArgs e)
        {
            if (_kc != null)
            {
                // Instead of deleting anything, this stores a pair whose ID is -1 for this
                // activity and cure description, then saves immediately.
                AlternateActivityComment aac = new AlternateActivityComment(_strActivityName, _strCureDescriptionName, -1);
                MasterBase.Master.Comment.CommentPairs.AddAlternateActivityComment(aac);
                MasterBase.Master.SaveCommentMaster();
                _btnDeassginComment.Enabled = false;
            }
        }
        #endregion
        #region _btnRecord_Click
        void _btnRecord_Click(object sender, EventArgs e)
        {
            ActivityOption ao = _dsCur.GetActivityOption();
            ActivityOptionManager.SetActivityOption(ao);
        }
        #endregion
        #region _comNormalFee_SelectedIndexChanged
        void _comNormalFee_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_pd != null && _pd.Karte != null)
            {
                DailyUnit du = _pd.Karte.GetDailyUnit(_dtp.Value);
                // Index 1 adds a normal fee only when the date has no daily unit yet; index 2
                // calls AddTwice and index 3 calls AddTelFee. Index 0 or any other value returns
                // without refreshing or resetting.
                switch (_comNormalFee.SelectedIndex)
                {
                    case 1:
                        if (du == null)
                        {
                            _sp.AddFee(_dtp.Value, FeeBehavior.Normal);
                        }
                        break;
                    case 2:
                        _sp.AddTwice();
                        break;
                    case 3:
                        _sp.AddTelFee(_dtp.Value);
                        break;
                    default:
                        return;
                }
                RefreshBasicItems(ControlType.None);
                RefreshBasicPane();
                // The handler is detached while the box is reset to 0, so the reset doesn't
                // re-enter this method. A newly created EventHandler for the same target and
                // method compares equal to the attached one, so the removal works.
                _comNormalFee.SelectedIndexChanged -= new EventHandler(_comNormalFee_SelectedIndexChanged);
                _comNormalFee.SelectedIndex = 0;
                _comNormalFee.SelectedIndexChanged += new EventHandler(_comNormalFee_SelectedIndexChanged);
            }
        }
        #endregion
        #region _cbNurse_CheckedChanged
        void _cbNurse_CheckedChanged(object sender, EventArgs e)
        {
            if (_pd != null && _pd.Karte != null)
            {
                // The nurse flag is stored only while a house-call option is selected.
                if (_comHouseCall.SelectedIndex >= 0)
                {
                    _pd.Karte.IsNurse = _cbNurse.Checked;
                }
            }
        }
        #endregion

        private void _comAcuteResponse_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_pd != null && _pd.Karte != null)
            {
                // When nothing is selected, SelectedIndex is -1 and that value is stored.
                _pd.Karte.AcuteResponse = _comAcuteResponse.SelectedIndex;
            }
        }


        private struct OrthodonticsApplianceAttach
        {
            OrthodonticsAppliance _oa;
            string[] _strsButton;

            public OrthodonticsAppliance OrthodonticsAppliance
            {
                get { return _oa; }
            }
            public string[] Buttons
            {
                get { return _strsButton; }
            }

            /// <summary>
            /// Keeps the reference to the given button array rather than a copy of it.
            /// </summary>
            public OrthodonticsApplianceAttach(OrthodonticsAppliance oa, string[] strs)
            {
                _oa = oa;
                _strsButton = strs;
            }
        }

        private enum ControlType
        {
            None = 0,
            ToothSelector = 1,
            TreatmentGroup = 2,
        }
    }

}
