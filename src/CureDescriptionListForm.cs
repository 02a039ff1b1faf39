/*
 * Shows the current activity master's cure description sets in a checked list and lets the user
 * create, copy, edit or delete them through CureDescriptionForm. Every delete and every confirmed
 * edit saves the master and rebinds the list. Selecting a set fills a second list with the
 * activities that refer to it, found by the set's display text. A search walks the names from the
 * current selection and wraps around. Two checked sets can be compared field by field, and
 * GetSelectedCureDescription hands the checked sets to the caller.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;


#endregion


namespace GarreRen.AllaRa {
	public class CureDescriptionListForm : StandardForm {

		#region Fields
		private System.Windows.Forms.CheckedListBox _lb;
		private System.Windows.Forms.Button _btnEdit;
		private System.Windows.Forms.Button _btnDelete;
		private System.Windows.Forms.Button _btnNew;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCopy;
		private System.Windows.Forms.GroupBox _gbEdit;
        private System.Windows.Forms.Button _btnFindNext;
        private System.Windows.Forms.Button _btnFind;
        private System.Windows.Forms.Button _btnDiff;
        private System.Windows.Forms.Button _btnReset;
        private System.Windows.Forms.Button _btnExport;

		private Hashtable _htError = new Hashtable();
		#endregion

        private System.Windows.Forms.ListBox _lbRef;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button _btnCopyReferance;
        /// <summary>
        /// Last search text, reused to prefill the find dialog. While it is empty, FindNext does
        /// nothing, and it is only replaced by a non-empty dialog result.
        /// </summary>
        private string _strFind = "";

        public CureDescriptionListForm() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            this._lb = new System.Windows.Forms.CheckedListBox();
            this._btnEdit = new System.Windows.Forms.Button();
            this._btnDelete = new System.Windows.Forms.Button();
            this._btnNew = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCopy = new System.Windows.Forms.Button();
            this._gbEdit = new System.Windows.Forms.GroupBox();
            this._btnFindNext = new System.Windows.Forms.Button();
            this._btnFind = new System.Windows.Forms.Button();
            this._btnDiff = new System.Windows.Forms.Button();
            this._btnReset = new System.Windows.Forms.Button();
            this._btnExport = new System.Windows.Forms.Button();
            this._lbRef = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this._btnCopyReferance = new System.Windows.Forms.Button();
            this._gbEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lb
            // 
            this._lb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lb.Location = new System.Drawing.Point(8, 22);
            this._lb.Name = "_lb";
            this._lb.Size = new System.Drawing.Size(374, 324);
            this._lb.TabIndex = 0;
            this._lb.SelectedIndexChanged += new System.EventHandler(this._lb_SelectedIndexChanged);
            // 
            // _btnEdit
            // 
            this._btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnEdit.AutoSize = true;
            this._btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnEdit.Location = new System.Drawing.Point(8, 57);
            this._btnEdit.Name = "_btnEdit";
            this._btnEdit.Size = new System.Drawing.Size(111, 27);
            this._btnEdit.TabIndex = 1;
            this._btnEdit.Text = "編集(&E)...";
            this._btnEdit.Click += new System.EventHandler(this._btnEdit_Click);
            // 
            // _btnDelete
            // 
            this._btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnDelete.AutoSize = true;
            this._btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnDelete.Location = new System.Drawing.Point(8, 121);
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new System.Drawing.Size(111, 27);
            this._btnDelete.TabIndex = 3;
            this._btnDelete.Text = "削除(&D)...";
            this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
            // 
            // _btnNew
            // 
            this._btnNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnNew.AutoSize = true;
            this._btnNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnNew.Location = new System.Drawing.Point(8, 25);
            this._btnNew.Name = "_btnNew";
            this._btnNew.Size = new System.Drawing.Size(111, 27);
            this._btnNew.TabIndex = 0;
            this._btnNew.Text = "新規(&N)...";
            this._btnNew.Click += new System.EventHandler(this._btnNew_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(396, 436);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(110, 27);
            this._btnOK.TabIndex = 10;
            this._btnOK.Text = "OK";
            // 
            // _btnCopy
            // 
            this._btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCopy.AutoSize = true;
            this._btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCopy.Location = new System.Drawing.Point(8, 89);
            this._btnCopy.Name = "_btnCopy";
            this._btnCopy.Size = new System.Drawing.Size(111, 27);
            this._btnCopy.TabIndex = 2;
            this._btnCopy.Text = "コピー(&C)...";
            this._btnCopy.Click += new System.EventHandler(this._btnCopy_Click);
            // 
            // _gbEdit
            // 
            this._gbEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._gbEdit.Controls.Add(this._btnNew);
            this._gbEdit.Controls.Add(this._btnDelete);
            this._gbEdit.Controls.Add(this._btnEdit);
            this._gbEdit.Controls.Add(this._btnCopy);
            this._gbEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbEdit.Location = new System.Drawing.Point(388, 12);
            this._gbEdit.Name = "_gbEdit";
            this._gbEdit.Size = new System.Drawing.Size(124, 156);
            this._gbEdit.TabIndex = 3;
            this._gbEdit.TabStop = false;
            this._gbEdit.Text = "編集";
            // 
            // _btnFindNext
            // 
            this._btnFindNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnFindNext.AutoSize = true;
            this._btnFindNext.Enabled = false;
            this._btnFindNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnFindNext.Location = new System.Drawing.Point(396, 219);
            this._btnFindNext.Name = "_btnFindNext";
            this._btnFindNext.Size = new System.Drawing.Size(110, 27);
            this._btnFindNext.TabIndex = 5;
            this._btnFindNext.Text = "次を検索(&X)";
            this._btnFindNext.Click += new System.EventHandler(this._btnFindNext_Click);
            // 
            // _btnFind
            // 
            this._btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnFind.AutoSize = true;
            this._btnFind.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnFind.Location = new System.Drawing.Point(396, 186);
            this._btnFind.Name = "_btnFind";
            this._btnFind.Size = new System.Drawing.Size(110, 27);
            this._btnFind.TabIndex = 4;
            this._btnFind.Text = "検索(&F)...";
            this._btnFind.Click += new System.EventHandler(this._btnFind_Click);
            // 
            // _btnDiff
            // 
            this._btnDiff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnDiff.AutoSize = true;
            this._btnDiff.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnDiff.Location = new System.Drawing.Point(396, 260);
            this._btnDiff.Name = "_btnDiff";
            this._btnDiff.Size = new System.Drawing.Size(110, 27);
            this._btnDiff.TabIndex = 6;
            this._btnDiff.Text = "比較(&I)...";
            this._btnDiff.Click += new System.EventHandler(this._btnDiff_Click);
            // 
            // _btnReset
            // 
            this._btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnReset.AutoSize = true;
            this._btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnReset.Location = new System.Drawing.Point(396, 293);
            this._btnReset.Name = "_btnReset";
            this._btnReset.Size = new System.Drawing.Size(110, 27);
            this._btnReset.TabIndex = 7;
            this._btnReset.Text = "リセット(&R)...";
            this._btnReset.Click += new System.EventHandler(this._btnReset_Click);
            // 
            // _btnExport
            // 
            this._btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnExport.AutoSize = true;
            this._btnExport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnExport.Location = new System.Drawing.Point(396, 326);
            this._btnExport.Name = "_btnExport";
            this._btnExport.Size = new System.Drawing.Size(110, 27);
            this._btnExport.TabIndex = 8;
            this._btnExport.Text = "コピー(&Y)";
            this._btnExport.Click += new System.EventHandler(this._btnExport_Click);
            // 
            // _lbRef
            // 
            this._lbRef.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbRef.FormattingEnabled = true;
            this._lbRef.ItemHeight = 18;
            this._lbRef.Location = new System.Drawing.Point(8, 387);
            this._lbRef.Name = "_lbRef";
            this._lbRef.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this._lbRef.Size = new System.Drawing.Size(374, 76);
            this._lbRef.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 356);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(176, 18);
            this.label1.TabIndex = 1;
            this.label1.Text = "参照しているアクティビティー";
            // 
            // _btnCopyReferance
            // 
            this._btnCopyReferance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCopyReferance.AutoSize = true;
            this._btnCopyReferance.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCopyReferance.Location = new System.Drawing.Point(394, 359);
            this._btnCopyReferance.Name = "_btnCopyReferance";
            this._btnCopyReferance.Size = new System.Drawing.Size(112, 27);
            this._btnCopyReferance.TabIndex = 9;
            this._btnCopyReferance.Text = "参照をコピー(&A)";
            this._btnCopyReferance.Click += new System.EventHandler(this._btnCopyReferance_Click);
            // 
            // CureDescriptionListForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnOK;
            this.ClientSize = new System.Drawing.Size(520, 475);
            this.Controls.Add(this._btnCopyReferance);            this.Controls.Add(this.label1);
            this.Controls.Add(this._lbRef);
            this.Controls.Add(this._btnExport);
            this.Controls.Add(this._btnReset);
            this.Controls.Add(this._btnDiff);
            this.Controls.Add(this._btnFindNext);
            this.Controls.Add(this._btnFind);
            this.Controls.Add(this._gbEdit);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._lb);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(0, 400);
            this.Name = "CureDescriptionListForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "処置セットの選択";
            this._gbEdit.ResumeLayout(false);
            this._gbEdit.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		#region Event Handlings
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // The list is bound here rather than in the constructor, so it reflects the master as
            // it is when the form is shown.
            this.SetListBox();
        }

		public ActivityCureDescriptionCollection GetSelectedCureDescription() {
			// Always returns a collection, empty when nothing is checked, so callers need no null
			// check. Items come in CheckedItems order, which follows list position rather than the
			// order of clicking.
			ActivityCureDescriptionCollection accd = new ActivityCureDescriptionCollection();
			if ( this._lb.CheckedItems != null ) {
				foreach ( ActivityCureDescription item in this._lb.CheckedItems ) {
					accd.Add( item );
				}
			}
			return accd;
		}
		#endregion

		/// <summary>
		/// 処置セットのリストボックスを設定する。
		/// </summary>
		private void SetListBox() {
            // The selected position is remembered before rebinding so the same row can be selected
            // again after the DataSource is replaced.
            int selected = this._lb.SelectedIndex;

            ActivityCureDescriptionCollection set = MasterBase.CurrentActivityMaster.GetCureDescriptionList();
            this._lb.DataSource = set;

            if (selected >= 0) {
                // After a delete the list can be shorter. For example, if index 5 was selected and
                // only 5 items remain, the index is clamped to 4.
                if (selected >= this._lb.Items.Count)
                    selected = this._lb.Items.Count - 1;
                this._lb.SelectedIndex = selected;
            }
        }

		#region Event Handlings
		private void _btnDelete_Click(object sender, System.EventArgs e) {

			if(_lb.SelectedItem != null) {
				string name = _lb.SelectedItem.ToString();
				// The default button is No (Button2), so pressing Enter does not delete.
				if (DialogResult.Yes == MessageBox.Show(name + " 処置セットを永久に削除します。この操作は取り消せません。よろしいですか？", Global.ProductName, 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)) {

                    // This removal is followed by a save here, like the edit path.
                    MasterBase.CurrentActivityMaster.RemoveCureDescription(_lb.SelectedItem as ActivityCureDescription);
                    // The master is saved immediately, so the deletion persists even if this
                    // dialog is later dismissed.
                    MasterBase.CurrentActivityMaster.Save();
					this.SetListBox();
				}
			}
			
		}

		private void _btnEdit_Click(object sender, System.EventArgs e) {
			
			if(_lb.SelectedItem != null) {
				string name = _lb.SelectedItem.ToString();
				this.ShowEditCureDescriptionForm(_lb.SelectedItem as ActivityCureDescription);
			}
		}

		/// <summary>
		/// Acts only on the first entry whose ActivityName matches and then returns at once, so
		/// removing at i never skips an element. An empty new name means removal instead of
		/// renaming. Returns false when nothing matched.
		/// </summary>
		private bool ReplaceActivityName(ArrayList al,string strOldName, string strNewName){

			for(int i = 0; i < al.Count; i++){
				ChainActivityDescription cad = (ChainActivityDescription)al[i];
				if(cad.ActivityName == strOldName){
					if(strNewName != ""){
						cad.ActivityName = strNewName;
					}else{
						al.RemoveAt(i);
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Shared by new, copy and edit. Returns true only when the editor was confirmed, after the
		/// master has been updated, saved and the list rebound.
		/// </summary>
		private bool ShowEditCureDescriptionForm(ActivityCureDescription acd) {
            Activity master = MasterBase.CurrentActivityMaster;
            // The name is captured before the dialog so a rename can be detected by comparing it
            // with frm.Description.Name afterwards.
            string oldName = acd.Name;

            CureDescriptionForm frm = new CureDescriptionForm(master,null,acd);
			if(DialogResult.OK == frm.ShowDialog()){
                if (oldName != frm.Description.Name) {
                    // References to the old name are renamed in the master before the entry itself
                    // is swapped.
                    master.ReplaceCureDescriptionName(oldName, frm.Description.Name);
                    // The old entry is removed and the edited one stored when the master has no
                    // entry matching the new description, or when the new name does not start with
                    // '*'. A renamed description starting with '*' that the master already holds
                    // leaves both entries as they are.
                    if (master.GetCureDescription(frm.Description) == null || frm.Description.Name[0] != '*' ) {
                        master.RemoveCureDescription(acd);
                        master.SetCureDescription(frm.Description);
                    }
                } else {
			        master.SetCureDescription(frm.Description);
                }
				master.Save();
				this.SetListBox();
				return true;
			}
			return false;
		}

		private void _btnNew_Click(object sender, System.EventArgs e) {
			// The blank description enters the master only if the editor is confirmed. Cancelling
			// discards it.
			ActivityCureDescription acd = new ActivityCureDescription();
			this.ShowEditCureDescriptionForm(acd);
		}

		private void _btnCopy_Click(object sender, System.EventArgs e) {
			if(this._lb.SelectedItem != null){
				string name = _lb.SelectedItem.ToString();

                ActivityCureDescription acd = _lb.SelectedItem as ActivityCureDescription;
                // The copy constructor duplicates the selected set, and the suffix gives the copy
                // a name distinct from the original. Because the editor treats the suffixed name
                // as the old name, an unchanged name is stored as a new entry.
                ActivityCureDescription newacd = new ActivityCureDescription(acd);
				newacd.Name += "のコピー";

				this.ShowEditCureDescriptionForm(newacd);
			}
		}

		private void _btnUp_Click(object sender, System.EventArgs e) {
			if(_lb.SelectedItem != null) {
                ActivityPack target = (ActivityPack)_lb.SelectedItem;
				if(target != null) {
					// Only the selection moves here; the order of the list itself is not changed.
					if(_lb.SelectedIndex > 0) {
						ActivityPack prev = (ActivityPack)_lb.Items[_lb.SelectedIndex - 1];
						_lb.SelectedIndex--;

					}
				}
			}
		}

		private void _btnDown_Click(object sender, System.EventArgs e) {
			if(_lb.SelectedItem != null) {
                ActivityPack target = (ActivityPack)_lb.SelectedItem;
				if(target != null) {
					if(_lb.SelectedIndex < _lb.Items.Count - 1) {
						ActivityPack next = (ActivityPack)_lb.Items[_lb.SelectedIndex + 1];
						_lb.SelectedIndex++;

                    }
				}
			}
		}

		private void _lb_DoubleClick(object sender, System.EventArgs e) {
			// Routes a double-click through the edit button, so both take the same path.
			this._btnEdit.PerformClick();
		}
		#endregion

        private void _btnFind_Click(object sender, EventArgs e) {
            FindForm dlg = new FindForm();
            dlg.Text = "処置項目の検索";
            dlg.Target = this._strFind;
            if (DialogResult.OK == dlg.ShowDialog()) {
                // An empty target keeps the previous search text and leaves the find-next button
                // state unchanged.
                if ("" != dlg.Target) {
                    this._btnFindNext.Enabled = true;
                    this._strFind = dlg.Target;
                    this.FindNext();
                }
            }
        }

        /// <summary>
        /// Searches forward from the item after the selection to the end, then wraps from index 0
        /// up to, but not including, the selection. For example, with 10 items and index 3
        /// selected, the order is 4 to 9, then 0 to 2. The selected item itself is never tested.
        /// With nothing selected, start is 0, so only indices 1 onward are tested.
        /// </summary>
        private void FindNext() {
            if ("" != this._strFind) {
                int start = 0;
                if (this._lb.SelectedIndex >= 0)
                    start = this._lb.SelectedIndex;
                for (int i = start + 1; i < this._lb.Items.Count; i++) {
                    ActivityCureDescription acd = this._lb.Items[i] as ActivityCureDescription;
                    if (Util.Contain(acd.Name, this._strFind)) {
                        this._lb.SelectedIndex = i;
                        return;
                    }
                }
                if (start > 0) {
                    for (int i = 0; i < start; i++) {
                        ActivityCureDescription acd = this._lb.Items[i] as ActivityCureDescription;
                        if (Util.Contain(acd.Name, this._strFind)) {
                            this._lb.SelectedIndex = i;
                            return;
                        }
                    }
                }
            }
        }

        private void _btnFindNext_Click(object sender, EventArgs e) {
            this.FindNext();
        }

        private void _btnDiff_Click(object sender, EventArgs e) {
            // Nothing happens unless exactly two items are checked. The list fields are compared
            // with SameIntArray and the scalar fields with !=, and every difference adds one line
            // to the message.
            if (this._lb.CheckedItems.Count == 2) {
                string sMsg = "";
                ActivityCureDescription acd0 = this._lb.CheckedItems[0] as ActivityCureDescription;
                ActivityCureDescription acd1 = this._lb.CheckedItems[1] as ActivityCureDescription;
                if (!this.SameIntArray(acd0.Treatment, acd1.Treatment))
                    sMsg += "diff at Treatment.\r\n";
                if (!this.SameIntArray(acd0.ExceptionTreatment, acd1.ExceptionTreatment))
                    sMsg += "diff at ExceptionTreatment.\r\n";
                if (!this.SameIntArray(acd0.ExceptionTreatment2, acd1.ExceptionTreatment2))
                    sMsg += "diff at ExceptionTreatment2.\r\n";
                if (!this.SameIntArray(acd0.FollowDiseaseList, acd1.FollowDiseaseList))
                    sMsg += "diff at FollowDiseaseList.\r\n";
                if (acd0.Dependence != acd1.Dependence)
                    sMsg += "diff at Dependence.\r\n";
                if (acd0.Plural != acd1.Plural)
                    sMsg += "diff at Plural.\r\n";
                if (acd0.Operation != acd1.Operation)
                    sMsg += "diff at Operation.\r\n";
                if (acd0.Operation2 != acd1.Operation2)
                    sMsg += "diff at Operation2.\r\n";
                if (acd0.TeethCondition != acd1.TeethCondition)
                    sMsg += "diff at TeethCondition.\r\n";
                if (acd0.TeethCondition2 != acd1.TeethCondition2)
                    sMsg += "diff at TeethCondition2.\r\n";
                if (acd0.Qualification != acd1.Qualification)
                    sMsg += "diff at Qualification.\r\n";
                if (acd0.Qualification2 != acd1.Qualification2)
                    sMsg += "diff at Qualification2.\r\n";
                if (acd0.FollowDisease != acd1.FollowDisease)
                    sMsg += "diff at FollowDisease.\r\n";
                if (acd0.ChangeDisease != acd1.ChangeDisease)
                    sMsg += "diff at ChangeDisease.\r\n";
                if ("" == sMsg)
                    sMsg = "same";
                MessageBox.Show(sMsg);
            }
        }

        /// <summary>
        /// Lists are treated as equal when their counts match and each source value is found
        /// somewhere in the destination, so order is ignored. For example, [1,2] and [2,1] give
        /// true.
        /// </summary>
        private bool SameIntArray(ArrayList alSrc,ArrayList alDst) {
            if (alSrc.Count == alDst.Count) {
                foreach (int a in alSrc) {
                    if (!alDst.Contains(a))
                        return false;
                }
                return true;
            }
            return false;
        }

        private void _btnReset_Click(object sender, EventArgs e) {
            // Only the check marks are cleared; the selection and the reference list stay as they
            // are.
            for (int i = 0; i < this._lb.Items.Count; i++) {
                this._lb.SetItemChecked(i, false);
            }
        }

        private void _btnExport_Click(object sender, EventArgs e) {
            // Exports every name in the list, not only the checked ones, one per line. An empty
            // list skips the clipboard, because Clipboard.SetText rejects an empty string.
            string sTmp = "";
            foreach (ActivityCureDescription acs in this._lb.Items) {
                sTmp += acs.Name + "\r\n";
            }
            if (sTmp != "")
                Clipboard.SetText(sTmp);
        }

        private void _lb_SelectedIndexChanged(object sender, EventArgs e) {
            // The list is cleared first so no stale references remain when the selection becomes
            // null.
            this._lbRef.Items.Clear();
            if (this._lb.SelectedItem != null) {
                // References are looked up by the item's display text and sorted before they are
                // shown.
                ArrayList al = MasterBase.CurrentActivityMaster.GetCureDescriptionReference(this._lb.SelectedItem.ToString());
                al.Sort();
                this._lbRef.Items.AddRange(al.ToArray());
            }

        }

        private void _btnCopyReferance_Click(object sender, EventArgs e) {
            // Copies the displayed references in their sorted order, one per line, and skips the
            // clipboard when there are none.
            string sTmp = "";
            foreach (string s in this._lbRef.Items) {
                sTmp += s + "\r\n";
            }
            if (sTmp != "")
                Clipboard.SetText(sTmp);
        }

	}
}
