/*
 * A dialog that lists either the user-defined or the basic activities from
 * MasterBase.CurrentActivityMaster and lets the user create, copy, edit, delete, reorder, search
 * and validate them. The list box is bound to the ArrayList the master returns, and SetListBox
 * re-reads it after each change that goes through the edit dialog. Renaming or deleting an
 * activity is pushed into every other activity's chain list by EnsureActivityChain, so no chain is
 * left pointing at an old name. Reordering swaps SortOrder values, and Compact later renumbers
 * them and saves the master. It runs on close and before each validation.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// ActivityForm の概要の説明です。
	/// </summary>
	public class ActivityForm : StandardForm
	{
		#region Components
		private ListBox _lb;
		private Label _la;
		private Button _btnEdit;
		private Button _btnDelete;
		private Button _btnNew;
		private Button _btnOK;
		private System.ComponentModel.IContainer components;
		private Button _btnCopy;
		private GroupBox _gbEdit;
		private GroupBox _gbSort;
		private Button _btnUp;
		private Button _btnDown;
		private Button _btnCheck;
		#endregion
		/// <summary>
		/// Chosen in the constructor and fixed for the form's life; it decides which list is loaded
		/// and the UserDefined flag of new activities.
		/// </summary>
		private bool _bUserDefined;
		/// <summary>
		/// Filled by Error during a check: each ActivityPack maps to an ArrayList of ListViewItem
		/// rows, cleared at the start of each check.
		/// </summary>
		private Hashtable _htError = new Hashtable();
		private Button _btnFindNext;
		private Button _btnFind;

		public ActivityForm( bool bUserDefined )
		{
			InitializeComponent();
			_bUserDefined = bUserDefined;
			if ( _bUserDefined )
			{
				this.Text =	"ユーザ追加アクティビティーの選択";
			}
			else
			{
				this.Text = "基本アクティビティーの選択";
			}
		}
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this._lb = new System.Windows.Forms.ListBox();
			this._la = new System.Windows.Forms.Label();
			this._btnEdit = new System.Windows.Forms.Button();
			this._btnDelete = new System.Windows.Forms.Button();
			this._btnNew = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCopy = new System.Windows.Forms.Button();
			this._gbEdit = new System.Windows.Forms.GroupBox();
			this._gbSort = new System.Windows.Forms.GroupBox();
			this._btnDown = new System.Windows.Forms.Button();
			this._btnUp = new System.Windows.Forms.Button();
			this._btnCheck = new System.Windows.Forms.Button();
			this._btnFindNext = new System.Windows.Forms.Button();
			this._btnFind = new System.Windows.Forms.Button();
			this._gbEdit.SuspendLayout();
			this._gbSort.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lb
			// 
			this._lb.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._lb.ItemHeight = 18;
			this._lb.Location = new System.Drawing.Point(8, 40);
			this._lb.Name = "_lb";
			this._lb.Size = new System.Drawing.Size(374, 328);
			this._lb.TabIndex = 1;
			this._lb.DoubleClick += new System.EventHandler(this._lb_DoubleClick);
			// 
			// _la
			// 
			this._la.AutoSize = true;
			this._la.Location = new System.Drawing.Point(8, 8);
			this._la.Name = "_la";
			this._la.Size = new System.Drawing.Size(127, 18);
			this._la.TabIndex = 0;
			this._la.Text = "アクティビティー(&A):";
			// 
			// _btnEdit
			// 
			this._btnEdit.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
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
			this._btnDelete.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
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
			this._btnNew.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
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
			this._btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(396, 386);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(110, 27);
			this._btnOK.TabIndex = 7;
			this._btnOK.Text = "閉じる";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCopy
			// 
			this._btnCopy.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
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
			this._gbEdit.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._gbEdit.Controls.Add(this._btnNew);
			this._gbEdit.Controls.Add(this._btnDelete);
			this._gbEdit.Controls.Add(this._btnEdit);
			this._gbEdit.Controls.Add(this._btnCopy);
			this._gbEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbEdit.Location = new System.Drawing.Point(388, 30);
			this._gbEdit.Name = "_gbEdit";
			this._gbEdit.Size = new System.Drawing.Size(124, 156);
			this._gbEdit.TabIndex = 2;
			this._gbEdit.TabStop = false;
			this._gbEdit.Text = "編集";
			// 
			// _gbSort
			// 
			this._gbSort.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._gbSort.Controls.Add(this._btnDown);
			this._gbSort.Controls.Add(this._btnUp);
			this._gbSort.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbSort.Location = new System.Drawing.Point(388, 192);
			this._gbSort.Name = "_gbSort";
			this._gbSort.Size = new System.Drawing.Size(124, 89);
			this._gbSort.TabIndex = 3;
			this._gbSort.TabStop = false;
			this._gbSort.Text = "並び替え";
			// 
			// _btnDown
			// 
			this._btnDown.AutoSize = true;
			this._btnDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDown.Location = new System.Drawing.Point(8, 53);
			this._btnDown.Name = "_btnDown";
			this._btnDown.Size = new System.Drawing.Size(110, 27);
			this._btnDown.TabIndex = 1;
			this._btnDown.Text = "下へ(&W)";
			this._btnDown.Click += new System.EventHandler(this._btnDown_Click);
			// 
			// _btnUp
			// 
			this._btnUp.AutoSize = true;
			this._btnUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnUp.Location = new System.Drawing.Point(8, 24);
			this._btnUp.Name = "_btnUp";
			this._btnUp.Size = new System.Drawing.Size(110, 27);
			this._btnUp.TabIndex = 0;
			this._btnUp.Text = "上へ(&U)";
			this._btnUp.Click += new System.EventHandler(this._btnUp_Click);
			// 
			// _btnCheck
			// 
			this._btnCheck.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._btnCheck.AutoSize = true;
			this._btnCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCheck.Location = new System.Drawing.Point(397, 353);
			this._btnCheck.Name = "_btnCheck";
			this._btnCheck.Size = new System.Drawing.Size(110, 27);
			this._btnCheck.TabIndex = 6;
			this._btnCheck.Text = "チェック(&H)...";
			this._btnCheck.Click += new System.EventHandler(this._btnCheck_Click);
			// 
			// _btnFindNext
			// 
			this._btnFindNext.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._btnFindNext.AutoSize = true;
			this._btnFindNext.Enabled = false;
			this._btnFindNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFindNext.Location = new System.Drawing.Point(397, 320);
			this._btnFindNext.Name = "_btnFindNext";
			this._btnFindNext.Size = new System.Drawing.Size(110, 27);
			this._btnFindNext.TabIndex = 5;
			this._btnFindNext.Text = "次を検索(&X)";
			this._btnFindNext.Click += new System.EventHandler(this._btnFindNext_Click);
			// 
			// _btnFind
			// 
			this._btnFind.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._btnFind.AutoSize = true;
			this._btnFind.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFind.Location = new System.Drawing.Point(397, 287);
			this._btnFind.Name = "_btnFind";
			this._btnFind.Size = new System.Drawing.Size(110, 27);
			this._btnFind.TabIndex = 4;
			this._btnFind.Text = "検索(&F)...";
			this._btnFind.Click += new System.EventHandler(this._btnFind_Click);
			// 
			// ActivityForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnOK;
			this.ClientSize = new System.Drawing.Size(520, 416);
			this.Controls.Add(this._btnFindNext);
			this.Controls.Add(this._btnFind);
			this.Controls.Add(this._btnCheck);
			this.Controls.Add(this._gbSort);
			this.Controls.Add(this._gbEdit);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._la);
			this.Controls.Add(this._lb);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(0, 400);
			this.Name = "ActivityForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "アクティビティーの選択";
			this._gbEdit.ResumeLayout(false);
			this._gbEdit.PerformLayout();
			this._gbSort.ResumeLayout(false);
			this._gbSort.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#region イベントハンドラ
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			SetListBox();
		}
		/// <summary>
		/// Rebinds the list and keeps the old selection index, clamped to the new last row; e.g.
		/// index 5 with only 5 items left selects index 4. With no prior selection nothing is
		/// selected.
		/// </summary>
		private void SetListBox()
		{
			int iPrevSelectedIndex = _lb.SelectedIndex;
			_lb.DataSource = MasterBase.CurrentActivityMaster.GetActivityList( _bUserDefined );
			if ( 0 <= iPrevSelectedIndex )
			{
				if ( iPrevSelectedIndex >= _lb.Items.Count )
				{
					iPrevSelectedIndex = _lb.Items.Count - 1;
				}
				_lb.SelectedIndex = iPrevSelectedIndex;
			}
		}

		private void _btnDelete_Click(object sender, System.EventArgs e)
		{
			if ( null != _lb.SelectedItem )
			{
				string strActivityName = _lb.SelectedItem.ToString();
				if ( DialogResult.Yes == MessageBox.Show(
					strActivityName + " アクティビティーを削除します。この操作は取り消せません。よろしいですか？",
					Global.ProductName,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2 ) )
				{
					MasterBase.CurrentActivityMaster.DeleteActivity( strActivityName );
					// An empty new name tells EnsureActivityChain to remove the deleted name from
					// other activities' chains instead of renaming it.
					EnsureActivityChain( strActivityName, "" );
					SetListBox();
				}
			}
		}

		private void _btnEdit_Click(object sender, System.EventArgs e)
		{
			if ( null != _lb.SelectedItem )
			{
				string strActivityName = _lb.SelectedItem.ToString();
				ActivityPack ap = MasterBase.CurrentActivityMaster.GetActivityPack( strActivityName );
				if ( null != ap )
				{
					ShowEditActivityForm( ap );
				}
			}
		}

		/// <summary>
		/// チェインアクティビティー引数はあるリスト中の次に行うべきアクティビティー名を指す
		/// </summary>
		private bool ReplaceActivityName( ArrayList al, string strOldName, string strNewName )
		{
			// Only the first matching entry is renamed or removed, and true tells the caller the
			// owning pack must be stored again.
			for ( int index = 0; index < al.Count; ++index )
			{
				ChainActivityDescription iter = (ChainActivityDescription)al[index];
				if ( iter.ActivityName == strOldName )
				{
					if ( "" != strNewName )
					{
						iter.ActivityName = strNewName;
					}
					else
					{
						al.RemoveAt( index );
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// アクティビティー名称を変更したとき、
		/// 次アクティビティーに
		/// 同じ名称があれば変えてやらないと整合性がとれない
		/// またアクティビティーを削除したら、
		/// 次アクティビティーから削除する
		/// </summary>
		private void EnsureActivityChain( string strOldName, string strNewName )
		{
			ArrayList al = MasterBase.CurrentActivityMaster.GetActivityList();
			foreach ( ActivityPack iter in al )
			{
				// Skips the activity that now carries the new name, so a renamed activity's own
				// chain is left unchanged.
				if ( iter.ActivityName != strNewName)
				{
					if ( ReplaceActivityName( iter.ChainActivity, strOldName, strNewName ) )
					{
						MasterBase.CurrentActivityMaster.SetActivityPack( iter );
					}
				}
			}
		}

		private bool ShowEditActivityForm( ActivityPack ap )
		{
			string strCurrentName = ap.ActivityName;

			// A SortOrder of 0 is given the master's maximum for this kind, so a new or copied
			// pack sorts at the end.
			if ( 0 == ap.SortOrder )
			{
				ap.SortOrder = MasterBase.CurrentActivityMaster.GetMaxSortOrder(ap.UserDefined);
			}

			EditActivityForm frm = new EditActivityForm( MasterBase.CurrentActivityMaster, ap );
			DialogResult dr = frm.ShowDialog();
			if ( DialogResult.OK == dr )
			{
				ActivityPack apResult = frm.ActivityPackData;
				// The entry is deleted under the name it had before editing and stored again, so a
				// rename leaves no entry under the old name.
				MasterBase.CurrentActivityMaster.DeleteActivity( strCurrentName );
				MasterBase.CurrentActivityMaster.SetActivityPack( ap );

				if ( ap.ActivityName != strCurrentName )
				{
					EnsureActivityChain( strCurrentName, ap.ActivityName );
				}

				SetListBox();
				return true;
			}
			return false;
		}

		private void _btnNew_Click(object sender, System.EventArgs e)
		{
			ActivityPack ap = new ActivityPack();
			ap.UserDefined = _bUserDefined;
			if ( ShowEditActivityForm(ap) )
			{
				// After a successful add, selects the last row of the rebound list.
				_lb.SelectedIndex = _lb.Items.Count - 1;
			}
		}

		private void _btnCopy_Click(object sender, System.EventArgs e)
		{
			if ( null != _lb.SelectedItem )
			{
				string strActivityName = _lb.SelectedItem.ToString();
				ActivityPack apIn = MasterBase.CurrentActivityMaster.GetActivityPack( strActivityName );
				if ( null != apIn )
				{
					// Built from the selected pack, so the copy starts with its data and goes
					// through the same edit dialog as a new activity.
					ActivityPack apNew = new ActivityPack( apIn );
					apNew.ActivityName += "のコピー";
					ShowEditActivityForm(apNew);
				}
			}
		}

		private void _btnUp_Click(object sender, System.EventArgs e)
		{
			if ( null != _lb.SelectedItem )
			{
				ActivityPack apSrc = (ActivityPack)_lb.SelectedItem;
				if ( null != apSrc )
				{
					// The top row has no row above it, so nothing moves.
					if ( 0 < _lb.SelectedIndex )
					{
						ActivityPack apDst = (ActivityPack)_lb.Items[_lb.SelectedIndex-1];
						SwapActivityPackOrder( apDst, apSrc );
						--_lb.SelectedIndex;
					}
				}
			}
		}

		/// <summary>
		/// Swaps the two SortOrder values, re-sorts the bound list by the comparer and stores both
		/// packs. Setting DataSource to null before reassigning the same list makes the list box
		/// show the new order.
		/// </summary>
		private void SwapActivityPackOrder( ActivityPack apSrc, ActivityPack apDst )
		{
			int iOrder = apSrc.SortOrder;
			apSrc.SortOrder = apDst.SortOrder;
			apDst.SortOrder = iOrder;

			ArrayList al = (ArrayList)_lb.DataSource;
			al.Sort( new ActivityPackComparer() );
			MasterBase.CurrentActivityMaster.SetActivityPack( apDst );
			MasterBase.CurrentActivityMaster.SetActivityPack( apSrc );

			_lb.DataSource = null;
			_lb.DataSource = al;
		}

		private void _btnDown_Click(object sender, System.EventArgs e)
		{
			if ( null != _lb.SelectedItem )
			{
				ActivityPack apSrc = (ActivityPack)_lb.SelectedItem;
				if ( null != apSrc )
				{
					// The bottom row has no row below it, so nothing moves.
					if ( _lb.SelectedIndex < _lb.Items.Count - 1 )
					{
						ActivityPack apDst = (ActivityPack)_lb.Items[_lb.SelectedIndex+1];
						SwapActivityPackOrder( apDst, apSrc );
						++_lb.SelectedIndex;
					}
				}
			}
		}
		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			Compact();
			this.Cursor = Cursors.Default;
		}
		/// <summary>
		/// After CompactCureDescription, renumbers every listed activity from 1 in display order
		/// and saves. E.g. orders 3, 7, 12 become 1, 2, 3.
		/// </summary>
		private void Compact()
		{
			MasterBase.CurrentActivityMaster.CompactCureDescription();

			ArrayList al = (ArrayList)_lb.DataSource;
			int iSort = 1;
			foreach ( ActivityPack ap in al )
			{
				ap.SortOrder = iSort++;
				MasterBase.CurrentActivityMaster.SetActivityPack( ap );
			}
			MasterBase.CurrentActivityMaster.Save();
		}
		private void _btnCheck_Click(object sender, System.EventArgs e)
		{
			// Compacts and saves first, so the check runs against stored, renumbered data.
			Global.FireEvent();
			this.Cursor = Cursors.WaitCursor;
			Compact();

			ArrayList al = (ArrayList)_lb.DataSource;
			_htError.Clear();

			Activity act = MasterBase.CurrentActivityMaster;
			foreach ( ActivityPack ap in al )
			{
				// A disease group name that yields no diseases is reported, while an activity with
				// neither is not.
				if ( 0 == ap.GetDiseaseList().Count )
				{
					if ( "" != ap.DiseaseGroupName )
					{
						Error( ap, ap.DiseaseGroupName + "(対象病名グループなし)", 0 );
					}
				}

				if ( "" == ap.GroupName )
				{
					Error( ap, "グループ名なし", 0 );
				}

				foreach ( int iCode in ap.GetDiseaseList() )
				{
					DiseaseItem di = MasterBase.Master.Disease.GetDiseaseItem(iCode);
					if ( null == di || di.Disabled )
					{
						Error( ap, "対象病名", iCode );
					}
				}

				// Set if any cure description item is marked primary; an activity without one is
				// reported after its items are scanned.
				bool bPrimary = false;
				foreach ( ActivityCureDescriptionItem iter in ap.CureDescription )
				{
					if ( iter.PrimaryTreatment )
					{
						bPrimary = true;
					}

					// Each item must resolve to a cure description, and only then are its
					// treatment, exception treatment and follow-disease codes checked against the
					// master. A code is reported when it is missing or disabled.
					ActivityCureDescription cd = act.GetCureDescription( iter );
					if ( null == cd )
					{
						Error( ap, iter.Name + " 算定セットなし", 0 );
					}
					else
					{
						foreach ( int iCode in cd.Treatment )
						{
							TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(iCode);
							if ( null == ti || ti.Disabled )
							{
								Error( ap, "算定処置", iCode );
							}
						}

						foreach ( int iCode in cd.ExceptionTreatment )
						{
							TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(iCode);
							if ( null == ti || ti.Disabled )
							{
								Error( ap, "例外処置", iCode );
							}
						}

						foreach ( int iCode in cd.FollowDiseaseList )
						{
							DiseaseItem di = MasterBase.Master.Disease.GetDiseaseItem(iCode);
							if ( null == di || di.Disabled )
							{
								Error( ap, "制限病名", iCode );
							}
						}
					}
				}
				if ( !bPrimary )
				{
					Error( ap, "プライマリー処置なし", 0 );
				}
			}
			this.Cursor = Cursors.Default;
			// Opens the error list only when at least one activity was reported; otherwise a plain
			// message box says there are no errors.
			if ( 0 < _htError.Count )
			{
				ActivityErrorForm frm = new ActivityErrorForm();
				frm.SetError( _htError );
				frm.ShowDialog();
			}
			else
			{
				MessageBox.Show( "エラーはありません。", Global.ProductName );
			}
		}
		/// <summary>
		/// Appends one row to the list kept for this pack, creating that list on its first error.
		/// The row holds the activity name and category, plus the code when it is above 0; callers
		/// pass 0 for errors with no code.
		/// </summary>
		private void Error( ActivityPack ap, string strCategoly, int iCodeNumber )
		{
			object o = _htError[ap];
			ArrayList al;
			if ( null == o )
			{
				al = new ArrayList();
				_htError.Add( ap, al );
			}
			else
			{
				al = (ArrayList)o;
			}
			ListViewItem item = new ListViewItem();
			item.Text = ap.ActivityName;
			item.SubItems.Add( strCategoly );
			if ( 0 < iCodeNumber )
			{
				item.SubItems.Add( iCodeNumber.ToString() );
			}
			al.Add( item );
		}
		#endregion

		private void _lb_DoubleClick(object sender, System.EventArgs e)
		{
			_btnEdit.PerformClick();
		}

		/// <summary>
		/// The last search term, offered again in the find dialog and reused by the find-next
		/// button.
		/// </summary>
		private string _strFind = "";
		private void _btnFind_Click(object sender, System.EventArgs e)
		{
			FindForm frm = new FindForm();
			frm.Text = "処置項目の検索";
			frm.Target = _strFind;
			if ( DialogResult.OK == frm.ShowDialog() )
			{			
				// An empty term leaves the stored term and the find-next button unchanged.
				if ( "" != frm.Target )
				{
					_btnFindNext.Enabled = true;
					_strFind = frm.Target;
					FindNext();
				}
			}
		}

		/// <summary>
		/// Searches names for the term from the row after the selection to the end, then wraps to
		/// the rows before it. E.g. with row 3 of 6 selected it checks 4 and 5, then 0, 1 and 2;
		/// the selected row itself is not checked. The first match is selected, and on no match the
		/// selection stays.
		/// </summary>
		private void FindNext()
		{
			if ( "" != _strFind )
			{
				int iSearchTo = 0;
				if ( _lb.SelectedIndex >= 0 )
				{
					iSearchTo = _lb.SelectedIndex;
				}
				for ( int index = iSearchTo+1; index < _lb.Items.Count; ++index )
				{
					ActivityPack ap = (ActivityPack)_lb.Items[index];
					if ( Util.Contain( ap.ActivityName, _strFind ) )
					{
						_lb.SelectedIndex = index;
						return;
					}
				}

				// そこからラップアラウンドして選択行まで
				if ( iSearchTo > 0 )
				{
					for ( int index = 0; index < iSearchTo; ++index )
					{
						ActivityPack ap = (ActivityPack)_lb.Items[index];
						if ( Util.Contain( ap.ActivityName, _strFind ) )
						{
							_lb.SelectedIndex = index;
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
	}
}
