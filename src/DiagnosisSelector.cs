/*
 * Shows the treatment pieces of an ActivityResult as a column of checkable DiagnosisItem rows,
 * with an optional root-count selector and tooth-surface selector placed above them next to a
 * tooth region. SetActivityResult(ar, obj) loads a result, and SetActivityResultCore rebuilds the
 * rows and selectors from it. Surface, root, show-all and cure-date changes ask the activity
 * master for the cure date to Collect a new result from the current diagnosis, then pass it back
 * through SetActivityResultCore. GetActivityResult and GetActivityOption read the checked rows
 * back out. _ar, the piece list, _obj and the region's Mark carry state between these calls.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	// 処置選択選択コントロール
	public class DiagnosisSelector : UserControl
	{
		private System.ComponentModel.Container components = null;
		private Karte _karte;
		private AdditionalType _at;
		private bool _bReplace;
		private ToothSurfaceSelector _tss;
		private RootSelector _rs;
		private ToothRegion _tr;
		public AllowSurfaceEventHandler AllowSurface;
		public ChangeSurfaceEventHandler ChangeSurface;
		public DataChangedEventHandler CureDateChanged;
		public DiagnosisCommitEventHandler DiagnosisCommit;
		private DateTime _dtCure;
		private Panel _paBottom;
		private Panel _paTop;
		private Panel _paTopLeft;
		private Panel _paControl;
		/// <summary>
		/// Result currently shown; replaced on every rebuild, and GetActivityResult writes into it
		/// in place.
		/// </summary>
		private ActivityResult	_ar;
		/// <summary>
		/// Pieces of the current result; an empty list makes GetActivityResult return null, and its
		/// Count gives the Order of added external pieces.
		/// </summary>
		private ArrayList _alTreatmentPieceList = new ArrayList();
		private CheckBox _cbShowAll;
		/// <summary>
		/// When true, rebuilds hide pieces whose unset score is zero on the cure date, and the
		/// show-all checkbox is hidden.
		/// </summary>
		private bool _bShowArtificialSet;
		
		public Karte Karte
		{
			get{ return _karte; }
			set{ _karte = value; }
		}

		public AdditionalType AdditionalType
		{
			get{ return _at; }
			set{ _at = value; }
		}

		public bool ReplaceMode
		{
			set{ _bReplace = value; }
		}

		/// <summary>
		/// Setting the date re-collects through the parameterless SetActivityResult, which does
		/// nothing while no result is loaded.
		/// </summary>
		public DateTime CureDate
		{
			get{ return _dtCure; }
			set
			{
				_dtCure = value;
				SetActivityResult();
			}
		}

		public bool ShowArtificialSet
		{
			get{ return _bShowArtificialSet; }
			set
			{
				_bShowArtificialSet = value;
				_cbShowAll.Visible = !value;
			}
		}

		public void SetSurfaceList(ToothSurfaceCollection tss)
		{
			_tss.SetSurfaceList(tss);
		}

		// Constructor
		public DiagnosisSelector()
		{
			// Windows フォーム デザイナでは、この呼び出しが必要です。
			InitializeComponent();
		}

		// Activity 結果作成
		public ActivityResult GetActivityResult()
		{
			// Rows are read from the last control to the first, the reverse of how
			// SetActivityResultCore added them, so checked pieces come out in list order.
			if( _alTreatmentPieceList.Count > 0 )
			{
				ArrayList	alPieces = new ArrayList();
				for(int i = _paBottom.Controls.Count-1; i >= 0; i--)
				{
					DiagnosisItem	di = (DiagnosisItem)_paBottom.Controls[i];
					if( di.Checked )
					{
						alPieces.Add(di.Piece);
					}
				}
				
				// The held result object is filled and returned, so the caller and this control
				// share it.
				_ar.TreatmentList.Clear();
				_ar.TreatmentList.AddRange(alPieces);
				_ar.CureDate = _dtCure;
				
				return _ar;
			}
			return null;
		}

		// Activity 結果をコントロールにセット
		public void SetActivityResult(ActivityResult ar, object obj)
		{
			// Kept so later re-collections can pass it to Collect and merge an ArtificialSetData's
			// pieces.
			_obj = obj;
            // An empty mark makes the rebuild pick the first tooth of a face piece as the
            // selector's site.
            _tr.Mark = new ToothCollection();
			SetActivityResultCore(ar);
			// Unchecks show-all without firing its handler, since the rebuild has already
			// happened.
			ClearCheckBox();
		}

		// 外部処置に対するオプションの取得
		public ActivityOption	GetActivityOption()
		{
			ArrayList	alCodes = new ArrayList();
			// Every control in the bottom panel must be a DiagnosisItem; the foreach cast fails
			// otherwise.
			foreach(DiagnosisItem di in _paBottom.Controls)
			{
				if( di.Piece.ExtTreatment )
				{
					if( di.Checked )
					{
						alCodes.Add(di.Piece.CodeNumber);
					}
				}
			}
			// Enumeration runs first control to last; reversing gives the same order
			// GetActivityResult produces.
			alCodes.Reverse();

			ActivityOption	ao = new ActivityOption(_ar.ActivityName)
			{
				Codes = (int[])alCodes.ToArray(typeof(int)),
				ActivityName = _ar.ActivityName
			};
			return ao;
		}

		// 外部処置に対するオプションの設定
		public void SetActivityOption(ActivityOption ao)
		{
			if(ao != null)
			{
				// Each code becomes a checked external row; codes already shown are skipped by
				// SetExtTreatment.
				foreach(int code in ao.Codes)
				{
					SetExtTreatment(code, true);
				}
			}
		}

		public void SetExtTreatment(int iCodeNumber, bool bOn)
		{
			if( bOn )
			{
				// Any existing row with the same code, external or not, stops the add.
				foreach(DiagnosisItem di in _paBottom.Controls)
				{
					if( di.Piece.CodeNumber == iCodeNumber )
					{
						return;
					}
				}

				// Existing rows are lifted out so the new row takes index 0 and the old ones
				// follow; with Top docking the index-0 control is docked last and appears below
				// the others.
				Control[] cts = new Control[_paBottom.Controls.Count];
				_paBottom.Controls.CopyTo(cts, 0);
				_paBottom.Controls.Clear();
				TreatmentPiece tp = new TreatmentPiece();
				tp.ActivityName	= _ar.ActivityName;
				tp.SetName		= "";
				tp.ErrorMessage	= "";
				tp.Checked		= true;
				tp.ItemName		= MasterBase.Master.Treatment.GetName(_ar.CureDate,iCodeNumber,Global.Setting.TreatmentName);
				tp.Score		= MasterBase.Master.Treatment.GetScore(_ar.CureDate,iCodeNumber, _at);
				tp.Multiple		= 1;
				tp.CodeNumber	= iCodeNumber;
				// Order is the piece count, e.g. 5 for a five-piece list, so it follows all
				// indexes used by the rebuilt rows.
				tp.Order		= _alTreatmentPieceList.Count;
				tp.Definition	= ActivityDefinition.UserDefaultOn;
				tp.DefinitionOrg = ActivityDefinition.UserDefaultOn;
				tp.Dependence	= ActivityDependence.None;
				tp.ExtTreatment	= true;
				DiagnosisItem	diNew = new DiagnosisItem(_ar.CureDate, _at, _bReplace);
				diNew.Piece		= tp;
				diNew.Dock			= DockStyle.Top;
				diNew.TabIndex		= tp.Order;
				diNew.ItemChecked += new ClickEventHandler(ItemChecked);
				_paBottom.Controls.Add(diNew);
				_paBottom.Controls.AddRange(cts);
			}
			else
			{
				// Removes rows that are external and carry the given code.
				for(int i = 0; i < _paBottom.Controls.Count; i++)
				{
					DiagnosisItem	di = _paBottom.Controls[i] as DiagnosisItem;
					if(di.Piece.ExtTreatment && di.Piece.CodeNumber == iCodeNumber )
					{
						_paBottom.Controls.RemoveAt(i);
					}
				}
			}
		}

		// Activity 結果をコントロールにセット(コア)
		private void SetActivityResultCore(ActivityResult ar)
		{
			bool		bRoot = false;
			bool		bFace = false;		// 面もしくは舌側面選択ありフラグ
			bool		bFaceOnce = false;	// 内舌面用フラグ
			// Tag of the Root or face piece reached last in the reverse loop, i.e. the
			// lowest-indexed one; it seeds the root selector.
			object		objToolDeamndValue = null;
			ToothSite	site = null;

			this.SuspendLayout();

			// ClearData nulls _ar and empties the list, so the new result is assigned afterwards.
			ClearData();
			_ar = ar;
			if( ar != null )
			{
				_alTreatmentPieceList.AddRange(ar.TreatmentList);
			}
			
			_paBottom.AutoScroll = false;
			_paBottom.Controls.Clear();
			_paControl.Controls.Clear();

			// Walking from last to first while docking Top leaves piece 0 at the top, and TabIndex
			// i keeps tab order in list order.
			for(int i = _alTreatmentPieceList.Count-1; i >= 0; i--)
			{			
				TreatmentPiece tp = (TreatmentPiece)_alTreatmentPieceList[i];
				TreatmentItem tit = MasterBase.Master.Treatment.GetTreatmentItem(tp.CodeNumber);

				// Pieces whose code is not in the treatment master get no row.
				if(tit == null)	{ continue; }

				// 人工物登録時に出てこない処置	
				if(!(_bShowArtificialSet && tit.GetUnsetScore(ar.CureDate) == 0))
				{
					DiagnosisItem	di = new DiagnosisItem(_dtCure, _at, _bReplace);
					di.Piece		= tp;
					di.Dock			= DockStyle.Top;
					di.TabIndex		= i;
					di.ItemChecked += new ClickEventHandler(ItemChecked);

					// それぞれの条件別の処理
					switch( tp.Dependence )
					{
						case ActivityDependence.Root:
							bRoot = true;
							objToolDeamndValue = tp.Tag;
							break;
						case ActivityDependence.Face:
						case ActivityDependence.FaceOnce:
						case ActivityDependence.TypeAndFace:
							bFace = true;
							if( tp.Dependence == ActivityDependence.FaceOnce )
							{
								bFaceOnce = true;
							}
							objToolDeamndValue = tp.Tag;
							// The site comes from the first face piece reached that has teeth,
							// preferring the tooth matching the first mark; if Find returns null,
							// a later piece can still supply it.
							if( site == null && tp.Teeth.Count > 0 )
							{
								if( _tr.Mark.Count > 0 )
								{
									site = tp.Teeth.Find(_tr.Mark[0]);
								}
								else
								{
									site = tp.Teeth[0];
								}
							}
							break;
					}
					_paBottom.Controls.Add(di);
				}
			}
			_paBottom.AutoScroll = true;
			_tr.AllowMark = false;
			// Both handlers are detached before re-attaching so repeated rebuilds do not stack
			// subscriptions; removing an unattached handler has no effect.
			_tr.ClickEvent -= new ClickEventHandler(ApplyRoot);
			_tr.ClickEvent -= new ClickEventHandler(ApplySurface);

			// 根管数セレクタの配置
			if( bRoot )
			{
				_rs = new RootSelector();
				_rs.Dock = DockStyle.Top;
				// Set before SelectedIndexChanged is attached, so the initial value does not
				// re-collect.
				_rs.SelectedItem = objToolDeamndValue.ToString();
				_rs.SelectedIndexChanged += new EventHandler(RootSelectorChanged);
				_paControl.Controls.Add(_rs);

				_tr.AllowMark = true;
				_tr.ClickEvent += new ClickEventHandler(ApplyRoot);
			}
			
			// 表面選択セレクタの配置
			if( bFace )
			{
				_tss = new ToothSurfaceSelector(bFaceOnce);
				_tss.Dock = DockStyle.Top;
				
				if( site != null)
				{
					_tss.Tooth = site;
					// A copy, so selector edits reach the site only when the selector is clicked.
					_tss.SurfaceList = new ToothSurfaceCollection(site.SurfaceList);
				}
				
				_tss.ClickEvent += new ClickEventHandler(ToothSurfaceSelectorClicked);
				_tss.ClearEvent += new ClickEventHandler(ToothSurfaceSelectorClear);
				_paControl.Controls.Add(_tss);
				
				_tr.AllowMark = true;
				_tr.ClickEvent += new ClickEventHandler(ApplySurface);
			}
			
			this.ResumeLayout();

			if(AllowSurface != null)
			{
				AllowSurface(bFace);
			}

			// The region shows the new result's sites, or none when the result is null.
			_tr.Sites = _ar != null ? _ar.Diagnosis.Sites : null;
			_tr.Invalidate();
		}

		// 処置項目のチェック変更イベント
		private void ItemChecked(object sender, EventArgs e)
		{
			DiagnosisItem	di = (DiagnosisItem)sender;

			// 特殊処理
			if(di.Piece.Dependence == ActivityDependence.HemisectionComment)
			{
				// Limit for checked hemisection rows in one set: upper teeth allow Roots/2, lower
				// teeth Roots-1. An upper tooth with 3 roots allows 1; a lower tooth with 3 roots
				// allows 2, so checking a third row unchecks it again.
				int		iLimit = 0;

				if(di.Checked)
				{
					if(di.Piece.Teeth.Count != 1) { return; }
					ToothSite site = di.Piece.Teeth[0];
					if(site.IsUpper)
					{
						iLimit = site.Roots / 2;
					}
					else
					{
						iLimit = site.Roots - 1;
					}
					
					// A limit below 1 (e.g. an upper tooth with 1 root) leaves the check as it is.
					if(iLimit < 1)
					{
						return;
					}

					int	iCount = 0;
					foreach(DiagnosisItem d1 in _paBottom.Controls)
					{
						ActivityDependence ad = d1.Piece.Dependence;
						if(ad == ActivityDependence.HemisectionComment &&
							d1.Piece.SetName == di.Piece.SetName && d1.Checked)
						{
							iCount++;
						}
					}


					if(iCount > iLimit)
					{
						di.Checked = false;
						return;
					}
				}
			}
			else
			{
				// For any other row change, checked or not, every other Exclusive row with the
				// same set name is unchecked.
				foreach(DiagnosisItem d1 in _paBottom.Controls)
				{
					ActivityDependence ad = d1.Piece.Dependence;
					if(ad == ActivityDependence.Exclusive && 
						d1.Piece.SetName == di.Piece.SetName && !d1.Equals(di))
					{
						d1.Checked = false;
					}
				}
			}
		}
				
		// 表面選択
		private void ToothSurfaceSelectorClicked(object sender, EventArgs e)
		{
			// Adds the selector's surfaces to the first site's teeth, only to marked ones when
			// marks exist, rebuilds the teeth as new ToothSite copies and re-collects;
			// ChangeSurface fires only when a sender is given.
			if( _ar.Diagnosis.Sites.Count > 0 )
			{
				ToothCollection	tc = new ToothCollection();
				ToothSurface s = _tss.GetCurrentFace();
				bool	bApply;
				foreach(ToothSite site in _ar.Diagnosis.Sites[0].Teeth)
				{
					bApply = true;
					if( _tr.AllowMark && _tr.Mark.Count > 0 )
					{
						if( !_tr.Mark.Contain(site))	bApply = false;
					}
					if( bApply )
					{
						site.SurfaceList.Add(_tss.SurfaceList);
						_tss.Tooth = site;
						if( sender != null && ChangeSurface != null)
						{
							ChangeSurface(site);
						}
					}
					tc.Add(new ToothSite(site));
				}
				_ar.Diagnosis.Sites[0].Teeth.Clear();
				_ar.Diagnosis.Sites[0].Teeth.AddRange(tc);
				
				// Passes false where the show-all path passes the checkbox state.
				ActivityResult	ar2 = MasterBase.GetActivityMaster(_dtCure).Collect(_ar.Diagnosis, _ar.ActivityName,CureDate, false, _bReplace, _at);
				SetActivityResultCore(ar2);
				_paBottom.Focus();
			}
		}

		// 表面選択クリア
		private void ToothSurfaceSelectorClear(object sender, EventArgs e)
		{
			// Clears surfaces on every tooth of the first site, ignoring marks, then re-collects.
			if( _ar.Diagnosis.Sites.Count > 0 )
			{
				ToothSurface s = _tss.GetCurrentFace();
				foreach(ToothSite site in _ar.Diagnosis.Sites[0].Teeth)
				{
					site.SurfaceList.Clear();
				}

				ActivityResult	ar2 = MasterBase.GetActivityMaster(_dtCure).Collect(_ar.Diagnosis, _ar.ActivityName,CureDate, false, _bReplace, _at);
				SetActivityResultCore(ar2);
				_paBottom.Focus();
			}
		}

		// 根管数
		private void RootSelectorChanged(object sender, EventArgs e)
		{
			if( _ar != null && _ar.Diagnosis.Sites.Count > 0 )
			{
				ComboBox	cb = (ComboBox)sender;
				if( cb.SelectedIndex >= 0 )
				{
					bool	bFirst = true;
					bool	bApply = false;
					foreach(ToothSite site in _ar.Diagnosis.Sites[0].Teeth)
					{
						bool	bFlag = true;
						if( _tr.AllowMark && _tr.Mark.Count > 0 )
						{
							if( !_tr.Mark.Contain(site))	bFlag = false;
						}
						if( bFlag )
						{
							// Selector index 0 means one root.
							site.Roots = cb.SelectedIndex+1;
							ToothSite statSite = _karte.TeethStatus.Find(site);
							if(statSite != null)
							{
								if(statSite.Roots != site.Roots)
								{
									// The question is asked only at the first mismatch with the
									// chart's tooth status; that answer decides every later
									// mismatch in this loop.
									if(bFirst)
									{
										string message = "口腔内情報の根管数を変更しますか？";
										if(DialogResult.Yes == MessageBox.Show(message, Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
										{
											bApply = true;
										}
										bFirst = false;
									}
									if(bApply)
									{
										statSite.Roots = site.Roots;
									}
								}
							}
						}
					}
					ActivityResult	ar2 = MasterBase.GetActivityMaster(_dtCure).Collect(_ar.Diagnosis, _ar.ActivityName,
						CureDate, false, _bReplace, _at);
					SetActivityResultCore(ar2);
					_paBottom.Focus();
				}
			}
		}
		

		// OnLoad
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
		}

		// 面選択によるマーク部分の修正
		private void ApplySurface(object sender, EventArgs e)
		{
			// Clicking the region loads the first marked tooth's surfaces into the selector
			// without changing the result.
			if( _tr.AllowMark && _ar.Diagnosis.Sites.Count > 0 && _tr.Mark.Count > 0 )
			{
				ToothSite	siteMark = null;
				ToothSurface s = _tss.GetCurrentFace();
				foreach(ToothSite site in _ar.Diagnosis.Sites[0].Teeth)
				{
					if( _tr.Mark.Contain(site) )
					{
						siteMark = site;
						break;
					}
				}
				
				if( siteMark != null )
				{
					_tss.Tooth = siteMark;
					_tss.SurfaceList = new ToothSurfaceCollection(siteMark.SurfaceList);
				}
				_paBottom.Focus();
			}
		}

		// 根管数選択によるマーク部分の修正
		private void ApplyRoot(object sender, EventArgs e)
		{
			// Shows the first marked tooth's root count in the root selector.
			if( _tr.AllowMark && _ar.Diagnosis.Sites.Count > 0 && _tr.Mark.Count > 0 )
			{
				foreach(ToothSite site in _ar.Diagnosis.Sites[0].Teeth)
				{
					if( _tr.Mark.Contain(site) )
					{
						_rs.SelectedIndex = site.Roots-1;
						break;
					}
				}
				_paBottom.Focus();
			}
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this._paBottom = new System.Windows.Forms.Panel();
            this._paTop = new System.Windows.Forms.Panel();
            this._tr = new ToothRegion();
            this._paTopLeft = new System.Windows.Forms.Panel();
            this._paControl = new System.Windows.Forms.Panel();
            this._cbShowAll = new System.Windows.Forms.CheckBox();
            this._paTop.SuspendLayout();
            this._paTopLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // _paBottom
            // 
            this._paBottom.AutoScroll = true;
            this._paBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this._paBottom.Location = new System.Drawing.Point(0, 132);
            this._paBottom.Name = "_paBottom";
            this._paBottom.Padding = new System.Windows.Forms.Padding(2);
            this._paBottom.Size = new System.Drawing.Size(400, 188);
            this._paBottom.TabIndex = 0;
            this._paBottom.Paint += new System.Windows.Forms.PaintEventHandler(this._paBottom_Paint);
            // 
            // _paTop
            // 
            this._paTop.Controls.Add(this._tr);
            this._paTop.Controls.Add(this._paTopLeft);
            this._paTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._paTop.Location = new System.Drawing.Point(0, 0);
            this._paTop.Name = "_paTop";
            this._paTop.Size = new System.Drawing.Size(400, 132);
            this._paTop.TabIndex = 1;
            // 
            // _tr
            // 
            this._tr.AllowMark = false;
            this._tr.BackColor = System.Drawing.SystemColors.Control;
            this._tr.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tr.Location = new System.Drawing.Point(192, 0);
            this._tr.Mark = null;
            this._tr.Name = "_tr";
            this._tr.Size = new System.Drawing.Size(208, 132);
            this._tr.TabIndex = 1;
            // 
            // _paTopLeft
            // 
            this._paTopLeft.Controls.Add(this._paControl);
            this._paTopLeft.Controls.Add(this._cbShowAll);
            this._paTopLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._paTopLeft.Location = new System.Drawing.Point(0, 0);
            this._paTopLeft.Name = "_paTopLeft";
            this._paTopLeft.Size = new System.Drawing.Size(192, 132);
            this._paTopLeft.TabIndex = 0;
            // 
            // _paControl
            // 
            this._paControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._paControl.Location = new System.Drawing.Point(0, 0);
            this._paControl.Name = "_paControl";
            this._paControl.Size = new System.Drawing.Size(192, 108);
            this._paControl.TabIndex = 1;
            // 
            // _cbShowAll
            // 
            this._cbShowAll.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._cbShowAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbShowAll.Location = new System.Drawing.Point(0, 108);
            this._cbShowAll.Name = "_cbShowAll";
            this._cbShowAll.Size = new System.Drawing.Size(192, 24);
            this._cbShowAll.TabIndex = 2;
            this._cbShowAll.Text = "全ての処置候補を表示";
            this._cbShowAll.CheckedChanged += new System.EventHandler(this._cbShowAll_CheckedChanged);
            // 
            // DiagnosisSelector
            // 
            this.Controls.Add(this._paBottom);
            this.Controls.Add(this._paTop);
            this.Name = "DiagnosisSelector";
            this.Size = new System.Drawing.Size(400, 320);
            this._paTop.ResumeLayout(false);
            this._paTopLeft.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		// 各データクリア
		public void ClearData()
		{
			// After this GetActivityResult returns null until a new result is set.
			_ar = null;
			_alTreatmentPieceList.Clear();
			_paBottom.Controls.Clear();
			_tr.Sites = null;
			_tr.Invalidate();
		}

		// 表示切替チェックボックスクリア
		public void ClearCheckBox()
		{
			_cbShowAll.CheckedChanged -= new EventHandler(_cbShowAll_CheckedChanged);
			_cbShowAll.Checked = false;
			_cbShowAll.CheckedChanged += new EventHandler(_cbShowAll_CheckedChanged);
		}

		private void _paBottom_Paint(object sender, PaintEventArgs e)
		{
			Rectangle	rc = _paBottom.ClientRectangle;
			// Shrinking by one keeps the right and bottom edges of the dotted border inside the
			// client area.
			rc.Width-=1; rc.Height-=1;
			Pen	p = ColorScheme.GetPen(GlobalColorElement.Grid);
			p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			e.Graphics.DrawRectangle(p, rc);
			p.Dispose();
		}

		private void _cbShowAll_CheckedChanged(object sender, EventArgs e)
		{
			// Show-all disables the root and surface selectors while checked, then re-collects
			// with the new state.
			if( _paControl.Controls.Count > 0 )
			{
				foreach(Control c in _paControl.Controls)
				{
					c.Enabled = !_cbShowAll.Checked;
				}
			}
			SetActivityResult();
		}

		/// <summary>
		/// Object given with the last SetActivityResult(ar, obj) call.
		/// </summary>
		private object _obj;
		private void SetActivityResult()
		{
			if( _ar != null )
			{
				ActivityResult	ar = MasterBase.GetActivityMaster(_dtCure).Collect(_ar.Diagnosis, _ar.ActivityName, CureDate, _cbShowAll.Checked, _bReplace, _at, true, _obj);
				if( ar != null && !_cbShowAll.Checked && _obj != null )
				{
					// Exact type match; subclasses do not take this path.
					if(_obj.GetType() == typeof(ArtificialSetData))
					{
						ArtificialSetData	data = (ArtificialSetData)_obj;
						ArrayList	list=new ArrayList();
						// The set's own pieces come first with Definition reset to None, changing
						// the pieces held by the set data; of the collected pieces, only those
						// with zero unset score on the cure date are kept.
						foreach(TreatmentPiece p1 in data.TreatmentList)
						{
							p1.Definition = ActivityDefinition.None;
							list.Add(p1);
						}

						foreach(TreatmentPiece p2 in ar.TreatmentList)
						{
							TreatmentItem tempItem = MasterBase.Master.Treatment.GetTreatmentItem(p2.CodeNumber);
							if( tempItem != null && tempItem.GetUnsetScore(_dtCure) == 0 )
							{
								list.Add(p2);
							}

						}
						ar.TreatmentList.Clear();
						ar.TreatmentList.AddRange(list);
					}
				}
				if( ar != null )
				{
					SetActivityResultCore(ar);
				}
				// Focus moves to the rows even when Collect returned null and nothing was rebuilt.
				_paBottom.Focus();
			}
		}
	}
}
