/*
 * Dialog for reordering activities and switching their visibility in the left list, and for
 * reordering, hiding or setting the default check state of the selected activity's treatment
 * candidates in the right list. Activity edits go straight into _adol, which the constructor loads
 * from the saved order list. Treatment edits live on the items shown in _lbTreatment.
 * SetTreatmentOrder folds them into TreatmentDisplayOrderList whenever another activity is
 * selected, and again on OK. OK saves the activity order (or deletes the file when no entries
 * remain), calls BuildOrderList on each activity and saves the treatment orders; a Cancel close
 * after treatment changes calls TreatmentDisplayOrderList.Reset.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class ActivityDisplayOrderForm : GarreRen.AllaRa.StandardForm
	{
		private System.Windows.Forms.ListBox _lb;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _btnUp;
		private System.Windows.Forms.Button _btnDown;
		private System.Windows.Forms.Button _btnFindNext;
		private System.Windows.Forms.Button _btnFind;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnReset;
		private System.Windows.Forms.Button _btnVisible;
		private System.Windows.Forms.GroupBox _gbActivity;
		private System.Windows.Forms.GroupBox _gbTreatment;
		/// <summary>
		/// Set when SetTreatmentDisplayOrder reports a change; FormClosed checks it on a Cancel
		/// close.
		/// </summary>
		private bool _bDirty;
		private System.Windows.Forms.RadioButton _rOff;
		private System.Windows.Forms.RadioButton _rOn;
		private System.Windows.Forms.Button _btnUpT;
		private System.Windows.Forms.Button _btnDownT;
		private System.Windows.Forms.ListBox _lbTreatment;
		private System.Windows.Forms.Button _btnResetT;
        /// <summary>
        /// Activity whose treatments are shown in _lbTreatment; it is null until the first activity
        /// is selected, and SetTreatmentOrder and the treatment reset do nothing while it is null.
        /// </summary>
        private ActivityPack _ap;
		/// <summary>
		/// Per-activity order and visibility entries; the constructor replaces this empty initial
		/// list with the loaded one, and edits that add entries or swap orders re-sort it by Order.
		/// </summary>
		private ActivityDisplayOrderList _adol = new ActivityDisplayOrderList();
		private System.Windows.Forms.CheckBox _cbHidden;
		private System.Windows.Forms.Label _l;
		/// <summary>
		/// Last search text; while it is empty FindNext does nothing.
		/// </summary>
		private string _strFind = "";
		private List<TreatmentDisplayOrder> _rgtdo = new List<TreatmentDisplayOrder>();

		public ActivityDisplayOrderForm()
		{
			InitializeComponent();

			// Loaded before OnLoad fills the list box, so every swap and visibility change edits
			// the saved entries.
			_adol = Activity.LoadOrderList();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this._lb = new System.Windows.Forms.ListBox();
			this._btnDown = new System.Windows.Forms.Button();
			this._btnUp = new System.Windows.Forms.Button();
			this._btnFindNext = new System.Windows.Forms.Button();
			this._btnFind = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnReset = new System.Windows.Forms.Button();
			this._btnVisible = new System.Windows.Forms.Button();
			this._gbActivity = new System.Windows.Forms.GroupBox();
			this._gbTreatment = new System.Windows.Forms.GroupBox();
			this._cbHidden = new System.Windows.Forms.CheckBox();
			this._l = new System.Windows.Forms.Label();
			this._btnResetT = new System.Windows.Forms.Button();
			this._rOff = new System.Windows.Forms.RadioButton();
			this._rOn = new System.Windows.Forms.RadioButton();
			this._btnUpT = new System.Windows.Forms.Button();
			this._btnDownT = new System.Windows.Forms.Button();
			this._lbTreatment = new System.Windows.Forms.ListBox();
			this._gbActivity.SuspendLayout();
			this._gbTreatment.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lb
			// 
			this._lb.ItemHeight = 18;
			this._lb.Location = new System.Drawing.Point(6, 24);
			this._lb.Name = "_lb";
			this._lb.Size = new System.Drawing.Size(300, 292);
			this._lb.TabIndex = 0;
			this._lb.SelectedIndexChanged += new System.EventHandler(this._lb_SelectedIndexChanged);
			this._lb.Enter += new System.EventHandler(_lb_Enter);
			// 
			// _btnDown
			// 
			this._btnDown.AutoSize = true;
			this._btnDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDown.Location = new System.Drawing.Point(320, 61);
			this._btnDown.Name = "_btnDown";
			this._btnDown.Size = new System.Drawing.Size(110, 27);
			this._btnDown.TabIndex = 2;
			this._btnDown.Text = "下へ(&W)";
			this._btnDown.Click += new System.EventHandler(this._btnDown_Click);
			// 
			// _btnUp
			// 
			this._btnUp.AutoSize = true;
			this._btnUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnUp.Location = new System.Drawing.Point(320, 28);
			this._btnUp.Name = "_btnUp";
			this._btnUp.Size = new System.Drawing.Size(110, 27);
			this._btnUp.TabIndex = 1;
			this._btnUp.Text = "上へ(&U)";
			this._btnUp.Click += new System.EventHandler(this._btnUp_Click);
			// 
			// _btnFindNext
			// 
			this._btnFindNext.AutoSize = true;
			this._btnFindNext.Enabled = false;
			this._btnFindNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFindNext.Location = new System.Drawing.Point(320, 158);
			this._btnFindNext.Name = "_btnFindNext";
			this._btnFindNext.Size = new System.Drawing.Size(110, 27);
			this._btnFindNext.TabIndex = 4;
			this._btnFindNext.Text = "次を検索(&X)";
			this._btnFindNext.Click += new System.EventHandler(this._btnFindNext_Click);
			// 
			// _btnFind
			// 
			this._btnFind.AutoSize = true;
			this._btnFind.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFind.Location = new System.Drawing.Point(320, 125);
			this._btnFind.Name = "_btnFind";
			this._btnFind.Size = new System.Drawing.Size(110, 27);
			this._btnFind.TabIndex = 3;
			this._btnFind.Text = "検索(&F)...";
			this._btnFind.Click += new System.EventHandler(this._btnFind_Click);
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(745, 385);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 28);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(826, 385);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(78, 28);
			this._btnCancel.TabIndex = 3;
			this._btnCancel.Text = "キャンセル";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnReset
			// 
			this._btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._btnReset.AutoSize = true;
			this._btnReset.Location = new System.Drawing.Point(6, 322);
			this._btnReset.Name = "_btnReset";
			this._btnReset.Size = new System.Drawing.Size(96, 28);
			this._btnReset.TabIndex = 6;
			this._btnReset.Text = "リセット(&R)...";
			this._btnReset.UseVisualStyleBackColor = true;
			this._btnReset.Click += new System.EventHandler(this._btnReset_Click);
			// 
			// _btnVisible
			// 
			this._btnVisible.AutoSize = true;
			this._btnVisible.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnVisible.Location = new System.Drawing.Point(320, 255);
			this._btnVisible.Name = "_btnVisible";
			this._btnVisible.Size = new System.Drawing.Size(113, 27);
			this._btnVisible.TabIndex = 5;
			this._btnVisible.Text = "非表示に設定(&H)";
			this._btnVisible.Click += new System.EventHandler(this._btnVisible_Click);
			// 
			// _gbActivity
			// 
			this._gbActivity.Controls.Add(this._btnDown);
			this._gbActivity.Controls.Add(this._btnVisible);
			this._gbActivity.Controls.Add(this._btnReset);
			this._gbActivity.Controls.Add(this._lb);
			this._gbActivity.Controls.Add(this._btnUp);
			this._gbActivity.Controls.Add(this._btnFind);
			this._gbActivity.Controls.Add(this._btnFindNext);
			this._gbActivity.Location = new System.Drawing.Point(12, 12);
			this._gbActivity.Name = "_gbActivity";
			this._gbActivity.Size = new System.Drawing.Size(442, 356);
			this._gbActivity.TabIndex = 0;
			this._gbActivity.TabStop = false;
			this._gbActivity.Text = "アクティビティー";
			// 
			// _gbTreatment
			// 
			this._gbTreatment.Controls.Add(this._cbHidden);
			this._gbTreatment.Controls.Add(this._l);
			this._gbTreatment.Controls.Add(this._btnResetT);
			this._gbTreatment.Controls.Add(this._rOff);
			this._gbTreatment.Controls.Add(this._rOn);
			this._gbTreatment.Controls.Add(this._btnUpT);
			this._gbTreatment.Controls.Add(this._btnDownT);
			this._gbTreatment.Controls.Add(this._lbTreatment);
			this._gbTreatment.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbTreatment.Location = new System.Drawing.Point(462, 12);
			this._gbTreatment.Name = "_gbTreatment";
			this._gbTreatment.Size = new System.Drawing.Size(442, 356);
			this._gbTreatment.TabIndex = 1;
			this._gbTreatment.TabStop = false;
			this._gbTreatment.Text = "処置候補";
			// 
			// _cbHidden
			// 
			this._cbHidden.AutoSize = true;
			this._cbHidden.Location = new System.Drawing.Point(320, 323);
			this._cbHidden.Name = "_cbHidden";
			this._cbHidden.Size = new System.Drawing.Size(82, 22);
			this._cbHidden.TabIndex = 7;
			this._cbHidden.Text = "非表示(&D)";
			this._cbHidden.UseVisualStyleBackColor = true;
			this._cbHidden.CheckedChanged += new System.EventHandler(this._cbHidden_CheckedChanged);
			// 
			// _l
			// 
			this._l.AutoSize = true;
			this._l.Location = new System.Drawing.Point(6, 325);
			this._l.Name = "_l";
			this._l.Size = new System.Drawing.Size(164, 18);
			this._l.TabIndex = 4;
			this._l.Text = "デフォルトチェックボックス";
			// 
			// _btnResetT
			// 
			this._btnResetT.AutoSize = true;
			this._btnResetT.Enabled = false;
			this._btnResetT.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnResetT.Location = new System.Drawing.Point(320, 125);
			this._btnResetT.Name = "_btnResetT";
			this._btnResetT.Size = new System.Drawing.Size(110, 27);
			this._btnResetT.TabIndex = 3;
			this._btnResetT.Text = "リセット(&T)";
			this._btnResetT.Click += new System.EventHandler(this._btnResetT_Click);
			// 
			// _rOff
			// 
			this._rOff.AutoSize = true;
			this._rOff.Location = new System.Drawing.Point(232, 323);
			this._rOff.Name = "_rOff";
			this._rOff.Size = new System.Drawing.Size(43, 22);
			this._rOff.TabIndex = 6;
			this._rOff.TabStop = true;
			this._rOff.Text = "Off";
			this._rOff.UseVisualStyleBackColor = true;
			this._rOff.Click += new System.EventHandler(this._r_Click);
			// 
			// _rOn
			// 
			this._rOn.AutoSize = true;
			this._rOn.Location = new System.Drawing.Point(184, 323);
			this._rOn.Name = "_rOn";
			this._rOn.Size = new System.Drawing.Size(42, 22);
			this._rOn.TabIndex = 5;
			this._rOn.TabStop = true;
			this._rOn.Text = "On";
			this._rOn.UseVisualStyleBackColor = true;
			this._rOn.Click += new System.EventHandler(this._r_Click);
			// 
			// _btnUpT
			// 
			this._btnUpT.AutoSize = true;
			this._btnUpT.Enabled = false;
			this._btnUpT.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnUpT.Location = new System.Drawing.Point(320, 28);
			this._btnUpT.Name = "_btnUpT";
			this._btnUpT.Size = new System.Drawing.Size(110, 27);
			this._btnUpT.TabIndex = 1;
			this._btnUpT.Text = "上へ(&P)";
			this._btnUpT.Click += new System.EventHandler(this._btnUpT_Click);
			// 
			// _btnDownT
			// 
			this._btnDownT.AutoSize = true;
			this._btnDownT.Enabled = false;
			this._btnDownT.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDownT.Location = new System.Drawing.Point(320, 61);
			this._btnDownT.Name = "_btnDownT";
			this._btnDownT.Size = new System.Drawing.Size(110, 27);
			this._btnDownT.TabIndex = 2;
			this._btnDownT.Text = "下へ(&O)";
			this._btnDownT.Click += new System.EventHandler(this._btnDownT_Click);
			// 
			// _lbTreatment
			// 
			this._lbTreatment.ItemHeight = 18;
			this._lbTreatment.Location = new System.Drawing.Point(6, 24);
			this._lbTreatment.Name = "_lbTreatment";
			this._lbTreatment.Size = new System.Drawing.Size(300, 292);
			this._lbTreatment.TabIndex = 0;
			this._lbTreatment.SelectedIndexChanged += new System.EventHandler(this._lbTreatment_SelectedIndexChanged);
			this._lbTreatment.Enter += new System.EventHandler(this._lbTreatment_Enter);
			// 
			// ActivityDisplayOrderForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(912, 416);
			this.Controls.Add(this._gbTreatment);
			this.Controls.Add(this._gbActivity);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(0, 400);
			this.Name = "ActivityDisplayOrderForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "アクティビティー表示設定";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ActivityDisplayOrderForm_FormClosed);
			this._gbActivity.ResumeLayout(false);
			this._gbActivity.PerformLayout();
			this._gbTreatment.ResumeLayout(false);
			this._gbTreatment.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			SetListBox();

			// Reset is offered only when a user order file exists to delete.
			_btnReset.Enabled = System.IO.File.Exists( UserDefinedFolder.OrderList );
		}

		/// <summary>
		/// Adds to _lb a new ActivityPack built from each activity whose order is not fixed;
		/// fixed-order activities are not listed and so cannot be moved here.
		/// </summary>
		private void SetListBox()
		{
			ArrayList l = MasterBase.CurrentActivityMaster.GetActivityList(false);
			_lb.BeginUpdate();
			_lb.Items.Clear();
			foreach(ActivityPack ap in l) {
				if(!ap.FixedOrder) {
					_lb.Items.Add(new ActivityPack(ap));
				}
			}
			_lb.EndUpdate();
		}

		private void _btnUp_Click(object sender, System.EventArgs e)
		{
			// Only a selection below the first row can move up; the selection then follows the
			// item to its new row.
			if(_lb.SelectedIndex >= 0 && 0 < _lb.SelectedIndex) {
				SwapActivityPackOrder(_lb.SelectedIndex - 1, _lb.SelectedIndex);
				_lb.SelectedIndex--;
			}
		}

		/// <summary>
		/// Exchanges the SortOrder values and list positions of two rows and records both new
		/// orders in _adol. The item from iSrc is put back at iDst as a new ActivityPack built from
		/// it.
		/// </summary>
		private void SwapActivityPackOrder(int iSrc, int iDst)
		{
			ActivityPack apSrc = (ActivityPack)_lb.Items[iSrc];
			ActivityPack apDst = (ActivityPack)_lb.Items[iDst];

			// E.g. moving row 3 (order 30) up: apSrc is row 2 (order 20), apDst row 3. Afterwards
			// row 2 shows the former row 3 item with order 20, and row 3 shows the former row 2
			// item with order 30.
			int order = apSrc.SortOrder;
			apSrc.SortOrder = apDst.SortOrder;
			apDst.SortOrder = order;

			ActivityPack ap = new ActivityPack(apSrc);
			_lb.Items[iSrc] = apDst;
			_lb.Items[iDst] = ap;

			ActivityDisplayOrder ado = _adol.GetActivityDisplayOrder(apDst.ActivityName);
			// apDst always ends with an entry holding apSrc's former order; when none existed, a
			// visible one is created.
			if(ado == null) {
				_adol.List.Add(new ActivityDisplayOrder(apDst.ActivityName, order, true));
			}
			else {
				ado.Order = order;
			}

			ado = _adol.GetActivityDisplayOrder(apSrc.ActivityName);
			// apSrc's entry is updated only when it already exists.
			if(ado != null) {
				ado.Order = apSrc.SortOrder;
			}

			_adol.List.Sort(new Comparison<ActivityDisplayOrder>(ActivityDisplayOrderSort));
		}

		private void _btnDown_Click(object sender, System.EventArgs e)
		{
			if(_lb.SelectedIndex >= 0 && _lb.SelectedIndex < (_lb.Items.Count - 1)) {
				// For Down, iSrc is the row below and iDst the selection, so the same swap moves
				// the selected item down one row.
				SwapActivityPackOrder(_lb.SelectedIndex + 1, _lb.SelectedIndex);
				_lb.SelectedIndex++;
			}
		}

		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			// With no entries the order file is deleted instead of saving an empty list.
			if(0 == _adol.List.Count) {
				System.IO.File.Delete( UserDefinedFolder.OrderList );
			}
			else {
				Activity.SaveOrderList(_adol);
				
				foreach (Activity activity in MasterBase.Activities)
				{
					// Each activity is rebuilt after the new order list has been saved.
					activity.BuildOrderList();
				}
			}
			// The shown activity's pending treatment edits are folded in before all treatment
			// orders are saved.
			SetTreatmentOrder();
			TreatmentDisplayOrderList.Save();
		}

		private void _btnFind_Click(object sender, System.EventArgs e)
		{
			FindForm ff = new FindForm();
			ff.Text = "処置項目の検索";
			ff.Target = _strFind;
			// Only an OK with non-empty text replaces the stored search, enables Find Next and
			// searches from the current selection.
			if(DialogResult.OK == ff.ShowDialog() && "" != ff.Target) {
				_btnFindNext.Enabled = true;
				_strFind = ff.Target;
				FindNext();
			}
		}

		/// <summary>
		/// Searches forward from the row after the selection to the end, then wraps from row 0 up
		/// to the row just before the selection, matching ActivityName with Util.Contain. E.g. with
		/// 10 rows and row 6 selected it checks rows 7–9, then 0–5. With no selection all rows are
		/// checked from 0. With row 0 selected there is no wrap. The selection is unchanged when
		/// nothing matches.
		/// </summary>
		private void FindNext()
		{
			if("" != _strFind) {
				int iSelected = -1;
				if(_lb.SelectedIndex >= 0) {
					iSelected = _lb.SelectedIndex;
				}
				for(int i = iSelected + 1; i < _lb.Items.Count; i ++) {
					ActivityPack ap = (ActivityPack)_lb.Items[i];
					if (Util.Contain(ap.ActivityName, _strFind))
					{
						_lb.SelectedIndex = i;
						return;
					}
				}
				if(iSelected > 0) {
					for(int i = 0; i < iSelected; i ++) {
						ActivityPack ap = (ActivityPack)_lb.Items[i];
						if (Util.Contain(ap.ActivityName, _strFind))
						{
							_lb.SelectedIndex = i;
							return;
						}
					}
				}
			}
		}

		private void _btnFindNext_Click(object sender, System.EventArgs e)
		{
			FindNext();
		}

		private void _btnReset_Click(object sender, System.EventArgs e)
		{
			// No is the default button, so only an explicit Yes proceeds.
			if(DialogResult.Yes != MessageBox.Show("アクティビティー表示設定を削除して初期状態に戻します。今まで編集したアクティビティー表示設定は全て削除されます。この作業は取り消せません。\r\n\r\nアクティビティー表示設定をリセットしますか？",
				Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)) {
				return;
			}

			System.IO.File.Delete( UserDefinedFolder.OrderList );

			// Masters are reloaded after the file is gone, so the activities load without the user
			// order.
			ReloadActivityMaster();
			
			// Closing as Cancel skips the OK save path; FormClosed then resets treatment orders if
			// _bDirty is set.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void ReloadActivityMaster()
		{
			// Pairs MasterBase.Activities[i] with RevisionHistory[i] by index and loads it from
			// that generation's activity file.
			for(int i = 0; i < Global.RevisionHistory.Length; i ++) {
				Activity a = MasterBase.Activities[i];
				a.Load(MasterFolder.GetActivityPathName(Global.RevisionHistory[i].Generation), null);
			}
		}

		/// <summary>
		/// Flips Visible on the selected row and reassigns the item to its own slot so the row is
		/// redrawn. It then mirrors the flag into _adol, adding an entry with the row's current
		/// SortOrder and re-sorting when none exists.
		/// </summary>
		private void _btnVisible_Click(object sender, System.EventArgs e)
		{
			if(null != _lb.SelectedItem) {
				ActivityPack ap = (ActivityPack)_lb.SelectedItem;
				if(null != ap) {
					ap.Visible = !ap.Visible;

					_lb.Items[_lb.SelectedIndex] = (object)ap;

					ActivityDisplayOrder ado = _adol.GetActivityDisplayOrder(ap.ActivityName);
					if(ado == null) {
						_adol.List.Add(new ActivityDisplayOrder(ap.ActivityName, ap.SortOrder, ap.Visible));
						_adol.List.Sort(new Comparison<ActivityDisplayOrder>(ActivityDisplayOrderSort));
					}
					else {
						ado.Visible = ap.Visible;
					}
				}
			}
		}

		private void _lb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(null != _lb.SelectedItem) {
				ActivityPack ap = (ActivityPack)_lb.SelectedItem;
				if(null != ap) {
					// The button label names the opposite of the current state.
					_btnVisible.Text = (ap.Visible) ? "非表示に設定(&H)" : "表示に設定(&H)";

					// Switches the treatment list to the newly selected activity.
					SetTreatmentList(ap);
				}
			}
		}

		/// <summary>
		/// Builds a TreatmentDisplayOrder for _ap holding only the items whose position moved or
		/// whose stored setting differs, then stores it through SetTreatmentDisplayOrder, whose
		/// result is ORed into _bDirty.
		/// </summary>
		private void SetTreatmentOrder()
		{
			if(null != _ap) {
				TreatmentDisplayOrder tdo = new TreatmentDisplayOrder( _ap.ActivityName );
				for(int i = 0; i < _lbTreatment.Items.Count; i ++) {
					ActivityCureDescriptionItem acdi = _lbTreatment.Items[i] as ActivityCureDescriptionItem;
					TreatmentDisplayOrderItem tdoi = null;
					// A row counts as moved when its name differs from the CureDescription entry
					// at the same index; swapping the first two rows marks both as moved.
					bool bOrderChanged = acdi.Name != (_ap.CureDescription[i] as ActivityCureDescriptionItem).Name;
					bool bVisibleChanged = false;
					tdoi = acdi.TreatmentDisplayOrderItem;
					if ( null != tdoi ) {
						// A stored setting counts as changed when its Definition differs from the
						// item's own or when it hides the item.
						bVisibleChanged = tdoi.Definition != acdi.Definition || tdoi.Hide;
					}

					if( bOrderChanged || bVisibleChanged) {
						int iOrder = -1;
						// A moved item without a stored setting gets one that carries its own
						// Definition.
						if(null == tdoi) {
							tdoi = new TreatmentDisplayOrderItem();
							tdoi.Definition = acdi.Definition;
						}
						tdoi.CureDescriptionItemName = acdi.Name;
						if( bOrderChanged ) {
							iOrder = i;
						}
						// Items that did not move keep Order -1 and store only their setting;
						// moved items store their new index.
						tdoi.Order = iOrder;
						tdo.List.Add(tdoi);
					}
				}
				_bDirty |= TreatmentDisplayOrderList.SetTreatmentDisplayOrder( tdo );
			}
		}

		/// <summary>
		/// Refills _lbTreatment with new items built from the activity's cure description list.
		/// Each one shows its short name and is linked to the stored TreatmentDisplayOrderItem of
		/// the same name, if any. The move and reset buttons stay disabled until a row is selected.
		/// </summary>
		private void SetTreatmentListBox(ActivityPack ap)
		{
			_lbTreatment.Items.Clear();

			ArrayList al = ap.GetCureDescriptionList();

			TreatmentDisplayOrder tdo = TreatmentDisplayOrderList.GetTreatmentDisplayOrder( ap.ActivityName );
			foreach (ActivityCureDescriptionItem acdi in al)
			{
				ActivityCureDescriptionItem acdiCopy = new ActivityCureDescriptionItem(acdi);
				acdiCopy.ShowShortName = true;
				acdiCopy.TreatmentDisplayOrderItem = tdo.GetTreatmentDisplayOrderItem(acdiCopy.Name);
				_lbTreatment.Items.Add(acdiCopy);
			}

			_btnUpT.Enabled = false;
			_btnDownT.Enabled = false;
			_btnResetT.Enabled = false;
		}

		private void SetTreatmentList(ActivityPack ap)
		{
			// Pending edits must be stored for the previous _ap before _ap changes; otherwise they
			// would be compared against the wrong activity's descriptions.
			SetTreatmentOrder();
			_ap = ap;

			SetTreatmentListBox(ap);
		}

		/// <summary>
		/// Ascending order for List.Sort: a negative result puts adoX first.
		/// </summary>
		private int ActivityDisplayOrderSort(ActivityDisplayOrder adoX, ActivityDisplayOrder adoY)
		{
			return adoX.Order - adoY.Order;
		}

		private void _btnUpT_Click(object sender, System.EventArgs e)
		{
			MoveUp(_lbTreatment);
			_btnResetT.Enabled = true;
		}

		private void _btnDownT_Click(object sender, System.EventArgs e)
		{
			MoveDown(_lbTreatment);
			_btnResetT.Enabled = true;
		}

		private void MoveUp(ListBox lb)
		{
			// The first row or no selection (-1) does nothing; otherwise the object is removed,
			// reinserted one row higher and reselected.
			if(0 < lb.SelectedIndex) {
				int index = lb.SelectedIndex - 1;
				object o = lb.Items[lb.SelectedIndex];
				lb.Items.Remove(o);
				lb.Items.Insert(index, o);
				lb.SelectedIndex = index;
			}
		}

		private void MoveDown(ListBox lb)
		{
			// The last row or no selection does nothing; otherwise the object is reinserted one
			// row lower and reselected.
			if(lb.SelectedIndex >= 0 && lb.SelectedIndex < lb.Items.Count - 1) {
				int index = lb.SelectedIndex + 1;
				object o = lb.Items[lb.SelectedIndex];
				lb.Items.Remove(o);
				lb.Items.Insert(index, o);
				lb.SelectedIndex = index;
			}
		}

		/// <summary>
		/// Stores the clicked radio button's default as the selected item's user Definition,
		/// creating a stored setting when needed; unchecked senders are ignored.
		/// </summary>
		private void _r_Click(object sender, System.EventArgs e)
		{
			if(null != _lbTreatment.SelectedItem) {
				ActivityCureDescriptionItem acdi = (ActivityCureDescriptionItem)_lbTreatment.SelectedItem;
				RadioButton r = sender as RadioButton;
				if(r.Checked) {
					if(null == acdi.TreatmentDisplayOrderItem) {
						acdi.TreatmentDisplayOrderItem = new TreatmentDisplayOrderItem();
					}
					if(r == _rOn) {
						acdi.TreatmentDisplayOrderItem.Definition = ActivityDefinition.UserDefaultOn;
					}
					if(r == _rOff) {
						acdi.TreatmentDisplayOrderItem.Definition = ActivityDefinition.UserDefaultOff;
					}
				}
			}
		}

		private void _lbTreatment_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Moving needs a selected row and at least two rows.
			bool b = (null != _lbTreatment.SelectedItem && 1 < _lbTreatment.Items.Count);
			_btnUpT.Enabled = b;
			_btnDownT.Enabled = b;
			// Reset is offered only when stored treatment orders already exist for the activity.
			_btnResetT.Enabled = (b && null != _ap && 0 < TreatmentDisplayOrderList.GetTreatmentDisplayOrder( _ap.ActivityName ).List.Count );

			if(null != _lbTreatment.SelectedItem) {
				// Handlers are detached while the controls are loaded from the item, so these
				// programmatic changes do not write back into it; they are reattached at the end.
				this._rOn.Click -= new System.EventHandler(this._r_Click);
				this._rOff.Click -= new System.EventHandler(this._r_Click);
				this._cbHidden.CheckedChanged -= new System.EventHandler(this._cbHidden_CheckedChanged);

				ActivityCureDescriptionItem acdi = (ActivityCureDescriptionItem)_lbTreatment.SelectedItem;
				_rOn.Checked = false;
				_rOff.Checked = false;
				_cbHidden.Checked = false;
				// Items whose Definition is None have no default check state to edit, so the
				// controls are disabled.
				_rOn.Enabled = ActivityDefinition.None != acdi.Definition;
				_rOff.Enabled = ActivityDefinition.None != acdi.Definition;
				_cbHidden.Enabled = ActivityDefinition.None != acdi.Definition;
				// Starts from the item's own Definition; any value other than None or
				// UserDefaultOn shows as Off.
				if(ActivityDefinition.None == acdi.Definition) {
					_rOn.Checked = false;
					_rOff.Checked = false;
					_cbHidden.Checked = false;
				}
				else if(ActivityDefinition.UserDefaultOn == acdi.Definition) {
					_rOn.Checked = true;
				}
				else {
					_rOff.Checked = true;
				}

				// A stored setting overrides the display; a stored Definition that is neither user
				// default leaves both radios unchecked.
				if(null != acdi.TreatmentDisplayOrderItem) {
					_rOn.Checked = (ActivityDefinition.UserDefaultOn == acdi.TreatmentDisplayOrderItem.Definition);
					_rOff.Checked = (ActivityDefinition.UserDefaultOff == acdi.TreatmentDisplayOrderItem.Definition);
					_cbHidden.Checked = acdi.TreatmentDisplayOrderItem.Hide;
				}
				this._rOn.Click += new System.EventHandler(this._r_Click);
				this._rOff.Click += new System.EventHandler(this._r_Click);
				this._cbHidden.CheckedChanged += new System.EventHandler(this._cbHidden_CheckedChanged);
			}
		}

		private void _btnResetT_Click(object sender, System.EventArgs e)
		{
			if(null != _ap) {
				// Stores an empty order for _ap, dropping its treatment overrides, and reloads the
				// rows in their original order.
				_bDirty = TreatmentDisplayOrderList.SetTreatmentDisplayOrder( new TreatmentDisplayOrder( _ap.ActivityName) );
				SetTreatmentListBox(_ap);
			}
		}

		/// <summary>
		/// Called with true when the activity list is entered and false when the treatment list is
		/// entered. Find Next is re-enabled even before any search, but FindNext does nothing while
		/// _strFind is empty.
		/// </summary>
		private void EnableActivityButton(bool b)
		{
			_btnUp.Enabled = b;
			_btnDown.Enabled = b;
			_btnFind.Enabled = b;
			_btnFindNext.Enabled = b;
			_btnVisible.Enabled = b;
		}

		private void ActivityDisplayOrderForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Activity edits in _adol are never saved on a Cancel close; treatment changes already
			// pushed are handed to TreatmentDisplayOrderList.Reset.
			if(DialogResult.Cancel == this.DialogResult && _bDirty) {
				TreatmentDisplayOrderList.Reset();
			}
		}

		private void _lb_Enter(object sender, System.EventArgs e)
		{
			EnableActivityButton(true);
		}

		private void _lbTreatment_Enter(object sender, System.EventArgs e)
		{
			EnableActivityButton(false);
		}

		private void _cbHidden_CheckedChanged(object sender, System.EventArgs e)
		{
			if(null != _lbTreatment.SelectedItem) {
				ActivityCureDescriptionItem acdi = (ActivityCureDescriptionItem)_lbTreatment.SelectedItem;
				// A new stored setting starts from the item's own Definition.
				if(null == acdi.TreatmentDisplayOrderItem) {
					acdi.TreatmentDisplayOrderItem = new TreatmentDisplayOrderItem();
					acdi.TreatmentDisplayOrderItem.Definition = acdi.Definition;
				}
				acdi.TreatmentDisplayOrderItem.Hide = _cbHidden.Checked;
				// Hiding clears both radios on screen; this fires no Click, so the stored
				// Definition is kept.
				if(_cbHidden.Checked) {
					_rOn.Checked = false;
					_rOff.Checked = false;
				}
			}
		}
	}
}
