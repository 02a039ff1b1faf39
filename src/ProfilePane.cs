/*
 * User control that shows a patient's profiles as tabs, each holding one ProfileFrame. Tab index
 * matches the index in Karte.Profiles. The first tab, _tpMain ("現在"), is kept for good, and the
 * other tabs are rebuilt from the sorted list whenever profiles change. SetPatientData keeps a
 * copy of the profiles for IsDirty to compare against. Init must run before anything else, because
 * many methods cast _tpMain.Controls[0] to ProfileFrame. Name, age and insurance updates from the
 * frames are passed on through UpdatePatientManager.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	///     ProfilePane の概要の説明です。
	/// </summary>
	public class ProfilePane : System.Windows.Forms.UserControl
	{
		private PatientData _pd;

		private TabControl _tc;
		private TabPage _tpMain;
		private ContextMenuStrip _cm;
		
		/// <summary>
		///     必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private ToolStripMenuItem _tsmiEditValidDate;
		private ToolStripMenuItem _tsmiDeleteProfile;
		public UpdatePatientManagerEvnetHander UpdatePatientManager;
		/// <summary>
		/// Copy of the profiles made in SetPatientData for IsDirty to compare against; null when
		/// there is no Karte.
		/// </summary>
		private ProfileCollection _ps;

		public ProfilePane()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		public void Init()
		{
			// 初期化
			var pf = new ProfileFrame();
			pf.Location = new Point(8, 8);
			this._tpMain.Text = "現在";
			this._tpMain.Controls.Add(pf);
		}

		public bool IsDirty()
		{
			if (this._pd != null && this._pd.Karte != null)
			{
				// An imported Karte always counts as changed.
				if (this._pd.Karte.Imported)
				{
					return true;
				}
				else
				{
					return !_ps.Equal(this._pd.Karte.Profiles);
				}
			}

			return false;
		}

		public void CheckFatalError(DateTime dt, Karte karte, ArrayList al)
		{
			var pf = (ProfileFrame)this._tpMain.Controls[0];
			pf.CheckFatalError(dt, karte, al);
		}

		public bool CanDeleteTab()
		{
			// The first tab can never be deleted; _cm_Opening uses this to stop the menu from
			// opening.
			return this._tc.TabCount > 1 && this._tc.SelectedTab != this._tpMain;
		}

		public string GetCurrentPage()
		{
			if (this._tc.TabCount > 1)
			{
				return this._tc.SelectedTab.Text;
			}

			return "";
		}

		public Profile GetCurrnetProfile()
		{
			// Works because AddTabs builds the tabs in the same order as Profiles.
			return this._pd.Karte.Profiles[this._tc.SelectedIndex];
		}

		public DateTime GetCurrnetValidDate()
		{
			return this._pd.Karte.Profiles[this._tc.SelectedIndex].ValidDate;
		}

		public void DeleteCurrentPage()
		{
			string s = GetCurrentPage();

			if ("" != s)
			{
				// SelectedIndex > 0 is checked again so the profile at index 0 is never removed.
				// The profile and its tab are removed at the same index, which keeps the two lists
				// aligned.
				if (DialogResult.Yes == MessageBox.Show("「" + s + "」の保険証を削除します。よろしいですか？", Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
					&& this._tc.SelectedIndex > 0)
				{
					this._pd.Karte.Profiles.RemoveAt(this._tc.SelectedIndex);
					this._tc.TabPages.RemoveAt(this._tc.SelectedIndex);
				}
			}
		}

		public void NewProfile(DateTime dt, bool bCopyAll)
		{
			// 保証人を次の Profile に移動するため、全フレームのデータを Profile に格納
			foreach (TabPage tp in this._tc.TabPages)
			{
				var pf = (ProfileFrame)tp.Controls[0];
				// Pushes each frame's edits into its Profile before the tabs are removed; the
				// result codes are ignored here.
				pf.EnsureData();
			}

			ResetTab();

			Profile p0 = this._pd.Karte.Profiles[0];

			var p = new Profile(p0);
			if (!bCopyAll)
			{
				p.ClearInsuranceRelated();
			}
			// The copy gets an empty ValidDate (Ticks 0), which _tsmiEditValidDate_Click treats as
			// having no end date.
			p.ValidDate = new DateTime();
			// The old first profile ends the day before dt. For example, dt of April 1 sets its
			// ValidDate to March 31.
			p0.ValidDate = dt.AddDays(-1);

			this._pd.Karte.Profiles.Add(p);
			// The tabs are rebuilt after sorting, because Sort decides which profile lands at
			// index 0 and in the first tab.
			this._pd.Karte.Profiles.Sort();
			AddTabs();
		}

		private void AddTabs()
		{
			for (int i = 0; i < this._pd.Karte.Profiles.Count; i++)
			{
				Profile p = this._pd.Karte.Profiles[i];

				TabPage tp;
				ProfileFrame pf;
				// Index 0 reuses _tpMain and its frame; every other profile gets a new tab and
				// frame.
				if (0 == i)
				{
					tp = this._tc.TabPages[i];
					pf = (ProfileFrame)this._tc.TabPages[0].Controls[0];
				}
				else
				{
					pf = new ProfileFrame();
					tp = new TabPage();
					pf.Location = new Point(8, 8);
					tp.Controls.Add(pf);
					this._tc.TabPages.Add(tp);
				}

				if (0 == i)
				{
					tp.Text = "現在";
				}
				else
				{
					// Other tabs are labelled with the profile's ValidDate followed by "まで".
					tp.Text = Util.DateStringFromObject(p.ValidDate, "D") + "まで";
				}

				pf.UpdatePatientManager += this.OnUpdatePatientManager;
				// Only the frame at index 0 gets true as its last argument.
				pf.SetPatientData(this._pd.Karte, p, this._pd.EditState, 0 == i);
			}
		}

		private void OnUpdatePatientManager(string strPatientName, string strAge, string strInsuranceType)
		{
			if (this.UpdatePatientManager != null)
			{
				this.UpdatePatientManager(strPatientName, strAge, strInsuranceType);
			}
		}

		public bool EnsureData()
		{
			foreach (TabPage tp in this._tc.TabPages)
			{
				var pf = (ProfileFrame)tp.Controls[0];
				ProfileFrame.EnsureError ee = pf.EnsureData();

				string strMsg = "";
				// Only Name and Birthday errors produce a message. The first tab that fails stops
				// the loop, gets a message and has its field focused.
				switch (ee)
				{
					case ProfileFrame.EnsureError.Name:
						strMsg = "氏名は必須項目です。氏名を入力して下さい。";
						break;
					case ProfileFrame.EnsureError.Birthday:
						strMsg = "生年月日は必須項目です。生年月日を入力して下さい。";
						break;
				}
				if ("" != strMsg)
				{
					MessageBox.Show(strMsg, Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					pf.MoveErrorFocus(ee);
					return false;
				}
			}

			return true;
		}

		public void SetPatientData(PatientData pd)
		{
			this._pd = pd;

			var k = this._pd.Karte;
			if (k != null)
			{
				// Takes the copy before the tabs are built, so any later edit shows up in IsDirty.
				this._ps = new ProfileCollection(k.Profiles);

				ResetTab();

				AddTabs();
			}
			else
			{
				ResetTab();

				this._ps = null;
			}
		}

		public void GetErrorStatus(out bool bFatal, out bool bWarning)
		{
			var pf = (ProfileFrame)this._tpMain.Controls[0];
			pf.GetErrorStatus(out bFatal, out bWarning);
		}

		private void ResetTab()
		{
			var al = new ArrayList();

			foreach (TabPage tp in this._tc.TabPages)
			{
				if (tp != this._tpMain)
				{
					al.Add(tp);
				}
			}

			foreach (TabPage tp in al)
			{
				this._tc.TabPages.Remove(tp);
			}
			// Every tab except _tpMain is removed, and the main frame is cleared with null data
			// and the Empty state.
			var pfNotShown = (ProfileFrame)this._tpMain.Controls[0];
			pfNotShown.SetPatientData(null, null, PatientEditState.Empty, false);
		}

		#region コードはデザイナによって生成されたものです
		/// <summary>
		///		デザイナ サポートに必要なメソッドです。このメソッド内容を
		///		コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._tc = new System.Windows.Forms.TabControl();
			this._cm = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._tsmiEditValidDate = new System.Windows.Forms.ToolStripMenuItem();
			this._tsmiDeleteProfile = new System.Windows.Forms.ToolStripMenuItem();
			this._tpMain = new System.Windows.Forms.TabPage();
			this._tc.SuspendLayout();
			this._cm.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tc
			// 
			this._tc.ContextMenuStrip = this._cm;
			this._tc.Controls.Add(this._tpMain);
			this._tc.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tc.Location = new System.Drawing.Point(0, 0);
			this._tc.Name = "_tc";
			this._tc.SelectedIndex = 0;
			this._tc.Size = new System.Drawing.Size(1264, 888);
			this._tc.TabIndex = 0;
			this._tc.TabStop = false;
			this._tc.SelectedIndexChanged += this._tc_SelectedIndexChanged;
			// 
			// _cm
			// 
			this._cm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._tsmiEditValidDate,
			this._tsmiDeleteProfile});
			this._cm.Name = "_cm";
			this._cm.Size = new System.Drawing.Size(153, 70);
			this._cm.Opening += this._cm_Opening;
			// 
			// _tsmiEditValidDate
			// 
			this._tsmiEditValidDate.Name = "_tsmiEditValidDate";
			this._tsmiEditValidDate.Size = new System.Drawing.Size(152, 22);
			this._tsmiEditValidDate.Text = "移行日修正";
			this._tsmiEditValidDate.Click += this._tsmiEditValidDate_Click;
			// 
			// _tsmiDeleteProfile
			// 
			this._tsmiDeleteProfile.Name = "_tsmiDeleteProfile";
			this._tsmiDeleteProfile.Size = new System.Drawing.Size(152, 22);
			this._tsmiDeleteProfile.Text = "保険証の削除";
			this._tsmiDeleteProfile.Click += this._tsmiDeleteProfile_Click;
			// 
			// _tpMain
			// 
			this._tpMain.AutoScroll = true;
			this._tpMain.Location = new System.Drawing.Point(4, 22);
			this._tpMain.Name = "_tpMain";
			this._tpMain.Size = new System.Drawing.Size(1256, 862);
			this._tpMain.TabIndex = 0;
			// 
			// ProfilePane
			// 
			this.AutoScroll = true;
			this.Controls.Add(this._tc);
			this.Name = "ProfilePane";
			this.Size = new System.Drawing.Size(1264, 888);
			this._tc.ResumeLayout(false);
			this._cm.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void _tc_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Recolors the frame of the newly selected tab.
			GetProfileFrame().ChangeColorScheme();
		}

		private ProfileFrame GetProfileFrame()
		{
			var tp = this._tc.SelectedTab;

			return (ProfileFrame)tp.Controls[0];
		}

		private void _cm_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Blocks the menu on the first tab and when there is only one tab.
			e.Cancel = !CanDeleteTab();
		}

		private void _tsmiDeleteProfile_Click(object sender, EventArgs e)
		{
			DeleteCurrentPage();
		}

		private void _tsmiEditValidDate_Click(object sender, EventArgs e)
		{
			DateTime dt = this._pd.Karte.Profiles[this._tc.SelectedIndex].ValidDate;

			// A ValidDate of 0 Ticks means the profile has no end date, so there is nothing to
			// edit. The dialog shows the day after the end date, and the picked date minus one day
			// is stored. For example, March 31 is shown as April 1, and picking April 10 stores
			// April 9.
			if (dt.Ticks > 0)
			{
				var f = new AddInsuranceCertificateForm(dt.AddDays(1));
				if (DialogResult.OK == f.ShowDialog())
				{
					dt = f.Date.AddDays(-1);
					this._pd.Karte.Profiles[this._tc.SelectedIndex].ValidDate = dt;
					// The new date can change the order, so the list is sorted again and the tabs
					// are rebuilt.
					this._pd.Karte.Profiles.Sort();

					ResetTab();
					AddTabs();
				}
			}
		}
	}
}
