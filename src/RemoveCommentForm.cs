/*
 * Collects removal or cut sites as a list of teeth-and-text entries and turns them into a
 * KarteComment. The last entry in _alctt is always the one being edited: the region selector's
 * DataChanged and the combo box's TextChanged copy their values into it, Add starts a fresh entry,
 * and Reset discards all entries. Every change repaints a preview label, which draws the comment
 * built from all entries. The bCut flag chooses the combo's choices in OnLoad and the master code
 * set by the public GetKarteComment. SetData and SetExceptionTeeth prefill the selector after
 * construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 除去部位（切断部位）コメント入力フォーム
	/// </summary>
    public class RemoveCommentForm : StandardForm
    {
				/// <summary>
				/// 除去部位セレクター
				/// </summary>
		private RegionSelector	_rs;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.ComboBox _com;
		private System.Windows.Forms.Label _l;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
				/// <summary>
				/// Disease code that OnLoad uses to preselect the matching combo item.
				/// </summary>
				private int _iCodeNumber;
		private System.Windows.Forms.Button _btnAdd;
		private System.Windows.Forms.Button _btnReset;
		private System.Windows.Forms.Label _lPreview;
		private RenderRegion _rr;
		private bool _bCut;
		/// <summary>
		/// Never empty: the constructor and Reset each leave one entry, and every handler writes to
		/// the last one.
		/// </summary>
		private List<CommentTeethText> _alctt = new List<CommentTeethText>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="iCodeNumber">コード番号（初期データ用）</param>
				/// <param name="bCut">切断</param>
        public RemoveCommentForm( int iCodeNumber, bool bCut )
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

						_bCut = bCut;
						// Created with the form's font and passed to GlobalMethod.DrawComment when
						// the preview is painted.
						_rr = new RenderRegion( this.Font );

            //部位入力（ブリッジモードで入力可能）
            this._rs.VisibleControls( false, true, false );
            this._rs.Allow8 = true;
            this._rs.AllowHemisection = true;
            this._rs.ToothSelectionMode = ToothSelectionMode.Bridge;

            this._rs.DataChangedEvent += new DataChangedEventHandler( _rs_DataChanged );
            _iCodeNumber = iCodeNumber;

			_alctt.Add( new CommentTeethText() );
			CommentTeethText ctt = _alctt[_alctt.Count - 1];

						_rs.Teeth = ctt.Teeth;
						// Setting the combo text raises TextChanged, which writes the same text
						// back into this entry.
						_com.Text = ctt.Text;

        }

        /// <summary>
        /// コメント
        /// </summary>
        public string CommentText
        {
            get{ return( _com.Text ); }
            set{ _com.Text = value; }
        }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
            // Cut mode offers two fixed choices and selects the first, which TextChanged then
            // stores in the current entry.
            if ( this._bCut )
            {
                // "切断"
                this._com.Items.Add( "切断" );
                this._com.Items.Add( "間" );
                this._com.SelectedIndex = 0;
                this.Text = "切断部位登録";
                this._l.Text = "コメント(&C)";
            }
            else
            {
                // Gathers codes from the two disease groups. Only names containing the marker
                // become items, with the marker stripped, and the item for the code passed to the
                // constructor is preselected.
                ArrayList al = new ArrayList();
                DiseaseGroup dg = MasterBase.Master.DiseaseGroup.GetDiseaseGroup( "不適合" );
                al.AddRange( dg.List );
                dg = MasterBase.Master.DiseaseGroup.GetDiseaseGroup( "不適合(義歯)" );
                al.AddRange( dg.List );

                int	ii = -1;
                for ( int i = 0 ; i < al.Count ; ++i )
                {
                    int iCodeNumber = (int)al[i];
                    string strName = MasterBase.Master.GetDiseaseName( iCodeNumber, MasterName.Rezept );
                    if ( iCodeNumber == this._iCodeNumber && strName.IndexOf( "フテキ" ) >= 0 )
                    {
                        ii = this._com.Items.Count;
                    }

                    // Only names containing the marker get an item, so ii is taken from the combo
                    // item count just before that item is added.
                    if ( strName.IndexOf( "フテキ" ) >= 0 )
                    {
                        strName = strName.Replace( "フテキ", "" );
                        this._com.Items.Add( strName );
                    }
                }

                // These two fixed choices follow the generated ones, so they never shift ii.
                this._com.Items.Add( "メタルポストコア" );
                this._com.Items.Add( "アマルガム" );
                // ii stays -1 when no name matched, which leaves no item selected.
                this._com.SelectedIndex = ii;
            }
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this._rs = new RegionSelector();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._com = new System.Windows.Forms.ComboBox();
            this._l = new System.Windows.Forms.Label();
            this._btnAdd = new System.Windows.Forms.Button();
            this._btnReset = new System.Windows.Forms.Button();
            this._lPreview = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _rs
            // 
            this._rs.BackColor = System.Drawing.SystemColors.Control;
            this._rs.Dock = System.Windows.Forms.DockStyle.Top;
            this._rs.Location = new System.Drawing.Point(0, 0);
            this._rs.Name = "_rs";
            this._rs.Orthodontic = false;
            this._rs.Size = new System.Drawing.Size(417, 120);
            this._rs.TabIndex = 0;
            this._rs.Teeth = null;
            this._rs.ToothSelectionMode = GarreRen.AllaRa.ToothSelectionMode.None;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.AutoSize = true;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point( 332, 295 );
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size( 82, 27 );
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "キャンセル";
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.AutoSize = true;
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point( 251, 295 );
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size( 75, 27 );
            this._btnOK.TabIndex = 6;
            this._btnOK.Text = "OK";
            // 
            // _com
            // 
            this._com.FormattingEnabled = true;
            this._com.Location = new System.Drawing.Point(92, 138);
            this._com.Name = "_com";
            this._com.Size = new System.Drawing.Size(322, 26);
            this._com.TabIndex = 2;
            this._com.TextChanged += new System.EventHandler(this._com_TextChanged);
            // 
            // _l
            // 
            this._l.AutoSize = true;
            this._l.Location = new System.Drawing.Point(13, 141);
            this._l.Name = "_l";
            this._l.Size = new System.Drawing.Size(67, 18);
            this._l.TabIndex = 1;
            this._l.Text = "除去物(&R):";
            // 
            // _btnAdd
            // 
            this._btnAdd.AutoSize = true;
            this._btnAdd.Location = new System.Drawing.Point(12, 177);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(75, 28);
            this._btnAdd.TabIndex = 3;
            this._btnAdd.Text = "追加(&A)";
            this._btnAdd.UseVisualStyleBackColor = true;
            this._btnAdd.Click += new System.EventHandler( this._btnAdd_Click );
            // 
            // _btnReset
            // 
            this._btnReset.AutoSize = true;
            this._btnReset.Location = new System.Drawing.Point(92, 177);
            this._btnReset.Name = "_btnReset";
            this._btnReset.Size = new System.Drawing.Size(84, 28);
            this._btnReset.TabIndex = 4;
            this._btnReset.Text = "リセット(&R)";
            this._btnReset.UseVisualStyleBackColor = true;
            this._btnReset.Click += new System.EventHandler(this._btnReset_Click);
            // 
            // _lPreview
            // 
            this._lPreview.BackColor = System.Drawing.SystemColors.Info;
            this._lPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lPreview.Location = new System.Drawing.Point(10, 213);
            this._lPreview.Name = "_lPreview";
            this._lPreview.Size = new System.Drawing.Size(396, 73);
            this._lPreview.TabIndex = 5;
            this._lPreview.Paint += new System.Windows.Forms.PaintEventHandler( this._lPreview_Paint );
            // 
            // RemoveCommentForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(417, 328);
            this.Controls.Add(this._lPreview);
            this.Controls.Add(this._btnReset);
            this.Controls.Add(this._btnAdd);
            this.Controls.Add(this._l);
            this.Controls.Add(this._com);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._rs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoveCommentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "除去部位登録";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

				/// <summary>
				/// 除外部位を設定します
				/// </summary>
				public void SetExceptionTeeth( ToothCollection exception )
				{
						// The selector receives the complement of exception as its special teeth,
						// and exceptions are then allowed.
						this._rs.SetSpecialTeeth( exception.Invert(), null, null );

						this._rs.AllowException = true;
				}

				/// <summary>
				/// Copies each target site keeping only JawPart and ToothType, hands the copy to
				/// the selector with the other collections, and appends the copy to the current
				/// entry's teeth.
				/// </summary>
				public void SetData( ToothView.InputMode im, ToothCollection tsTarget, ToothCollection tsException, ToothCollection tsDone, ToothCollection tsMT )
				{
						ToothCollection ts = new ToothCollection();
						foreach ( ToothSite site in tsTarget )
						{
								ts.Add( new ToothSite( site.JawPart, site.ToothType ) );
						}

						this._rs.SetData( im, ts, tsException, tsDone, tsMT );

						this._alctt[_alctt.Count - 1].Teeth.AddRange(ts);
				}

		private void _btnReset_Click(object sender, EventArgs e)
		{
			// Builds a new list with one empty entry, so the handlers always have a last entry to
			// write to.
			this._alctt = new List<CommentTeethText>();
			this._alctt.Add(new CommentTeethText());
			this._rs.Teeth = new ToothCollection();
			this._com.Text = "";
			this._lPreview.Invalidate();
		}

		private void _lPreview_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			GlobalMethod.DrawComment(e.Graphics, this.GetKarteComment(true), this._lPreview.ClientRectangle, this._rr);
		}

				/// <summary>
				/// With bAll true, entries with neither teeth nor text are kept; the preview uses
				/// this to show the entry still being typed. Each kept entry becomes a SiteUnit
				/// with Series false and adds "☆ " plus its text, with entries separated by "、".
				/// </summary>
				private KarteComment GetKarteComment(bool bAll)
				{
					KarteComment kc = new KarteComment();
					for (int i = 0; i < this._alctt.Count; i++)
					{
						CommentTeethText ctt = this._alctt[i];
						if (!bAll && ctt.Teeth.Count <= 0 && ctt.Text == "") continue;
						
						SiteUnit su = new SiteUnit();
						su.Teeth.AddRange(ctt.Teeth);
						su.Series = false;
						kc.Sites.Add(su);

						kc.Text += "☆ " + ctt.Text;
						if (this._alctt.Count > 1 && i < this._alctt.Count - 1) kc.Text += "、";
					}

					// A separator follows every entry that is not last, so a skipped empty last
					// entry leaves one trailing. With entries "切断", "間" and an empty third, "☆
					// 切断、☆ 間、" becomes "☆ 切断、☆ 間".
					if (kc.Text.Length > 0 && kc.Text[kc.Text.Length - 1] == '、') kc.Text = kc.Text.Substring(0, kc.Text.Length - 1);
					return kc;
				}

		/// <summary>
		/// Skips empty entries, tags the result with the master code for cut or removal mode, and
		/// turns on PrintSummary.
		/// </summary>
		public KarteComment GetKarteComment()
		{
			KarteComment kc = this.GetKarteComment(false);
			if(this._bCut) kc.GovernmentMasterCodenumber = SystemLiteral.COOPTIONALCOMMENT;
			else kc.GovernmentMasterCodenumber = SystemLiteral.CO830000040;
			kc.PrintSummary = true;
			return kc;
		}

		private void _com_TextChanged(object sender, EventArgs e)
		{
			this._alctt[_alctt.Count - 1].Text = this._com.Text;
			this._lPreview.Invalidate();
		}

		private void _rs_DataChanged(object sender, EventArgs e)
		{
			// Clears and refills the existing collection instead of replacing it, so the entry
			// keeps its own ToothCollection.
			this._alctt[_alctt.Count - 1].Teeth.Clear();
			this._alctt[_alctt.Count - 1].Teeth.AddRange(this._rs.Teeth);
			this._lPreview.Invalidate();
		}

		private void _btnAdd_Click(object sender, EventArgs e)
		{
			CommentTeethText ctt = this._alctt[_alctt.Count - 1];
			// An entry with no text and no teeth is not closed, so Add never creates two empty
			// entries in a row.
			if (ctt.Text == "" && ctt.Teeth.Count <= 0) return;
			this._alctt.Add(new CommentTeethText());
			this._rs.Teeth = new ToothCollection();
			// This raises TextChanged, which writes the empty text into the entry just added.
			this._com.Text = "";
			this._lPreview.Invalidate();
		}

		/// <summary>
		/// One pending comment: its teeth and its text, both starting empty.
		/// </summary>
		private class CommentTeethText
		{
			private ToothCollection _ts = new ToothCollection();
			public ToothCollection Teeth { get { return _ts; } set { _ts = value; } }
			public string Text = "";
			
			public CommentTeethText()
			{
				return;
			}
		}
    }
}
