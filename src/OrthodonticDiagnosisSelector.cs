/*
 * A user control that shows one activity result's treatment candidates as checkable rows, together
 * with a tooth region drawing and, when there is more than one disease, a list for picking one.
 * Setting CureDate or toggling the show-all checkbox asks the activity master for that date to
 * collect a fresh result from the held result's diagnosis and activity name, then rebuilds the
 * rows through SetActivityResultCore. SetActivityResult(ar, obj) loads a result directly and keeps
 * obj for later collections. Checking a row enforces rules among rows that share a set name.
 * GetActivityResult writes the checked pieces and the cure date back into the held result.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class OrthodonticDiagnosisSelector : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		public DataChangedEventHandler CureDateChanged;
		private ActivityResult _ar;
		private Karte _karte = null;
		private ToothRegion _tr;
		private DateTime _dtCure;
        private System.Collections.ArrayList _alTreatmentPieceList = new System.Collections.ArrayList();
        
		private System.Windows.Forms.Panel _paBottom;
		private System.Windows.Forms.Panel _paTop;
		public DiagnosisCommitEventHandler DiagnosisCommit;
		private System.Windows.Forms.ListBox _lb;
		private System.Windows.Forms.Panel _paRight;
		private System.Windows.Forms.CheckBox _cbAll;

		/// <summary>
		/// Extra object passed on to Collect; when it is exactly an ArtificialSetData, its
		/// treatments are put ahead of the collected ones.
		/// </summary>
		private object _obj;

		public Karte Karte
		{
			get
			{
				return _karte;
			}
			set
			{
				_karte = value;
			}
		}

		public DateTime CureDate
		{
			get
			{
				return _dtCure;
			}
			set
			{
				// Re-collects right away; nothing happens if no result has been loaded yet.
				_dtCure = value;
                SetActivityResult();
			}
		}

		public OrthodonticDiagnosisSelector()
		{
			InitializeComponent();
		}

		public ActivityResult GetActivityResult()
		{
			// Returns null when no pieces are held, even if a result object is loaded.
			if (_alTreatmentPieceList.Count > 0)
			{
				ArrayList tempList = new ArrayList();
				// Rows were added from the last piece to the first, so walking the controls
				// backwards restores the result's original order. Pieces with no treatment item
				// never became rows, so they drop out of the list.
				for (int i=_paBottom.Controls.Count -1;i >=0;i--)
				{
					DiagnosisItem item = (DiagnosisItem)_paBottom.Controls[i];
					if (item.Checked)
					{
						tempList.Add(item.Piece);
					}
				}
				// The held result is changed in place, and the same instance is returned.
				_ar.TreatmentList.Clear();
				_ar.TreatmentList.AddRange(tempList);
				_ar.CureDate = _dtCure;

				return _ar;
			}
			return null;
		}

		public void SetActivityResult(ActivityResult ar,object obj)
		{
			_obj = obj;
			// Gives the tooth region a fresh, empty mark collection before the result is loaded.
			_tr.Mark = new ToothCollection();
			SetActivityResultCore (ar);
		}

        /// <summary>
        /// Clears everything first, so the list always holds only the pieces of the given result. A
        /// null result leaves the control empty.
        /// </summary>
        private void SetActivityResultCore(ActivityResult ar)
        {
            this.SuspendLayout();
            this.ClearDataCore();
            this._ar = ar;
            if (ar != null)
            {
                this._alTreatmentPieceList.AddRange(ar.TreatmentList);
            }
            this._lb.Items.Clear();
            // The disease list appears only when there are two or more diseases; with zero or one
            // it stays hidden.
            if (this._ar != null && this._ar.DiseaseList.Count > 1)
            {
                foreach (DiseaseInfo item in this._ar.DiseaseList)
                {
                    this._lb.Items.Add(new DiseaseUnit(item.CodeNumber, item.Text));
                }
                this._lb.Visible = true;
            }
            else
            {
                this._lb.Visible = false;
            }
            this._paBottom.Controls.Clear();
            for (int i = this._alTreatmentPieceList.Count - 1; i >= 0; i--)
            {
                TreatmentPiece obj2 = (TreatmentPiece)this._alTreatmentPieceList[i];
                // Only pieces whose code has a treatment item in the master get a row.
                if (MasterBase.Master.Treatment.GetTreatmentItem(obj2.CodeNumber) != null)
                {
                    DiagnosisItem item2 = new DiagnosisItem(this._dtCure, AdditionalType.Infant, false);
                    item2.Piece = obj2;
                    item2.Dock = DockStyle.Top;
                    item2.TabIndex = i;
                    item2.ItemChecked += new ClickEventHandler(this.ItemChecked);
                    this._paBottom.Controls.Add(item2);
                }
            }
            this._tr.AllowMark = false;
            this.ResumeLayout();
            this._tr.Sites = ar != null ? ar.Diagnosis.Sites : null;
            this._tr.Invalidate();
        }

		private void ItemChecked(object sender, EventArgs e)
		{
			DiagnosisItem item = (DiagnosisItem)sender;

			if (item.Piece.Dependence == ActivityDependence.HemisectionComment)
			{
				// rr is the most rows of one hemisection set that may be checked. For example, an
				// upper tooth with 3 roots gives 3 / 2 = 1, and a lower tooth with 2 roots gives
				// 1.
				int rr = 0;
				if (item.Checked)
				{
					// The limit applies only to a piece with exactly one tooth; otherwise the
					// check stands.
					if (item.Piece.Teeth.Count != 1)
					{
						return;
					}
					ToothSite ts = item.Piece.Teeth[0];

					if (ts.IsUpper)
					{
						rr = ts.Roots /2;
					}
					else 
					{
						rr = ts.Roots -1;
					}
					// A limit below one, such as an upper tooth with a single root, means no limit
					// is enforced.
					if (rr < 1)
					{
						return;
					}

					int cnt = 0;
					foreach (DiagnosisItem di in _paBottom.Controls)
					{
						switch (di.Piece.Dependence)
						{
							case ActivityDependence.HemisectionComment:
								if (di.Piece.SetName == item.Piece.SetName)
								{
									if (di.Checked)
									{
										cnt ++;
									}
								}
								break;
						}
					}
					// The count includes the row just checked, so with rr = 1 checking a second
					// row of the set gives cnt = 2, and that row is unchecked again.
					if (cnt > rr)
					{
						item.Checked = false;
						return;
					}
				}
			}
			else
			{
				// For any other row, checked or unchecked, every other Exclusive row with the same
				// set name is unchecked.
				foreach (DiagnosisItem di in _paBottom.Controls)
				{
					switch (di.Piece.Dependence)
					{
						case ActivityDependence.Exclusive:
							if (di.Piece.SetName == item.Piece.SetName)
							{
								if (!di.Equals(item))
								{
									di.Checked = false;
								}
							}
							break;
					}
				}
			}
		}
		

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 

		private void InitializeComponent()
		{
			this._paBottom = new System.Windows.Forms.Panel();
			this._paTop = new System.Windows.Forms.Panel();
			this._paRight = new System.Windows.Forms.Panel();
			this._lb = new System.Windows.Forms.ListBox();
			this._cbAll = new System.Windows.Forms.CheckBox();
			this._tr = new ToothRegion();
			this._paTop.SuspendLayout();
			this._paRight.SuspendLayout();
			this.SuspendLayout();
			// 
			// _paBottom
			// 
			this._paBottom.AutoScroll = true;
			this._paBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this._paBottom.Location = new System.Drawing.Point(0, 98);
			this._paBottom.Name = "_paBottom";
			this._paBottom.Padding = new System.Windows.Forms.Padding(2);
			this._paBottom.Size = new System.Drawing.Size(371, 236);
			this._paBottom.TabIndex = 1;
			this._paBottom.Paint += new System.Windows.Forms.PaintEventHandler(this._paBottom_Paint);
			// 
			// _paTop
			// 
			this._paTop.Controls.Add(this._paRight);
			this._paTop.Controls.Add(this._tr);
			this._paTop.Dock = System.Windows.Forms.DockStyle.Top;
			this._paTop.Location = new System.Drawing.Point(0, 0);
			this._paTop.Name = "_paTop";
			this._paTop.Size = new System.Drawing.Size(371, 98);
			this._paTop.TabIndex = 0;
			// 
			// _paRight
			// 
			this._paRight.Controls.Add(this._lb);
			this._paRight.Controls.Add(this._cbAll);
			this._paRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this._paRight.Location = new System.Drawing.Point(191, 0);
			this._paRight.Name = "_paRight";
			this._paRight.Padding = new System.Windows.Forms.Padding(3);
			this._paRight.Size = new System.Drawing.Size(180, 98);
			this._paRight.TabIndex = 2;
			// 
			// _lb
			// 
			this._lb.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lb.FormattingEnabled = true;
			this._lb.ItemHeight = 12;
			this._lb.Location = new System.Drawing.Point(3, 3);
			this._lb.Name = "_lb";
			this._lb.Size = new System.Drawing.Size(174, 76);
			this._lb.TabIndex = 1;
			this._lb.SelectedIndexChanged += new System.EventHandler(this._lb_SelectedIndexChanged);
			// 
			// _cbAll
			// 
			this._cbAll.AutoSize = true;
			this._cbAll.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._cbAll.Location = new System.Drawing.Point(3, 79);
			this._cbAll.Name = "_cbAll";
			this._cbAll.Size = new System.Drawing.Size(174, 16);
			this._cbAll.TabIndex = 2;
			this._cbAll.Text = "全ての処置候補を表示";
			this._cbAll.UseVisualStyleBackColor = true;
			this._cbAll.CheckedChanged += new System.EventHandler(this._cbAll_CheckedChanged);
			// 
			// _tr
			// 
			this._tr.AllowMark = false;
			this._tr.BackColor = System.Drawing.SystemColors.Control;
			this._tr.Dock = System.Windows.Forms.DockStyle.Left;
			this._tr.Location = new System.Drawing.Point(0, 0);
			this._tr.Mark = null;
			this._tr.Name = "_tr";
			this._tr.Size = new System.Drawing.Size(191, 98);
			this._tr.TabIndex = 0;
			// 
			// OrthodonticDiagnosisSelector
			// 
			this.Controls.Add(this._paBottom);
			this.Controls.Add(this._paTop);
			this.Name = "OrthodonticDiagnosisSelector";
			this.Size = new System.Drawing.Size(371, 334);
			this._paTop.ResumeLayout(false);
			this._paRight.ResumeLayout(false);
			this._paRight.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public void ClearData()
		{
			// Only ClearData resets the show-all box; rebuilds call ClearDataCore, so the user's
			// choice survives them.
			this._cbAll.Checked = false;
			this.ClearDataCore ();
		}

		private void ClearDataCore ()
		{
			this._ar = null;
			this._alTreatmentPieceList.Clear ();
			this._paBottom.Controls.Clear();
			this._lb.Items.Clear ();
			this._tr.Sites = null;
			this._tr.Invalidate();
		}

		private void _paBottom_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Rectangle borderRect = _paBottom.ClientRectangle;
			// Shrinking by one pixel keeps the right and bottom lines of the dotted border inside
			// the client area.
			borderRect.Width -= 1;
			borderRect.Height -= 1;
			Pen pen = ColorScheme.GetPen(GlobalColorElement.Grid);
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			e.Graphics.DrawRectangle(pen, borderRect);
			pen.Dispose();
		}

		private void SetActivityResult()
		{
			if (_ar != null)
			{
				// Collects again using the held diagnosis and activity name, the current date and
				// the show-all flag.
				ActivityResult ar = MasterBase.GetActivityMaster(_dtCure).Collect(_ar.Diagnosis,_ar.ActivityName, 
					CureDate, _cbAll.Checked, false, AdditionalType.None,true,_obj);

                // The exact type is compared, so a subclass of ArtificialSetData takes the plain
                // path.
                if (ar != null && _obj != null && _obj.GetType() == typeof(ArtificialSetData))
				{
					ArrayList resultList = new ArrayList();
					ArtificialSetData asd = (ArtificialSetData)_obj;
					foreach (TreatmentPiece tp in asd.TreatmentList)
					{
						// Set pieces are reset and placed first. After them come only collected
						// pieces whose treatment has a zero unset score on the cure date.
						tp.Definition = ActivityDefinition.None;
						resultList.Add(tp);
					}

					foreach (TreatmentPiece tp in ar.TreatmentList)
					{
						TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tp.CodeNumber);
						if (ti != null)
						{
							if (ti.GetUnsetScore(_dtCure) == 0)
								resultList.Add(tp);
						}
					}
					ar.TreatmentList.Clear();
					ar.TreatmentList.AddRange(resultList);
				}
				SetActivityResultCore(ar);
				this._paBottom.Focus();
			}
		}

		private void _lb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this._ar == null) return;
			// The selected disease replaces the first site's disease list, and with no selection
			// the list is left empty.
			this._ar.Diagnosis.Sites[0].DiseaseUnitList.Clear();
			if (this._lb.SelectedIndex >= 0)
			{
				this._ar.Diagnosis.Sites[0].DiseaseUnitList.Add(this._lb.SelectedItem as DiseaseUnit);
			}
			this._tr.Invalidate ();
		}

		private void _cbAll_CheckedChanged(object sender, System.EventArgs e)
		{
			SetActivityResult ();
		}
	}
}
