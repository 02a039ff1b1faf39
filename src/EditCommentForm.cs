//-----------------------------------------------------------------------------
// FILE        : EditCommentForm.cs
// DESCRIPTION : `uÞÌGfBbg±è{bNXÌèßtH[B
//-----------------------------------------------------------------------------
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// `uÞÌGfBbg±è{bNXB
	/// </summary>
	public class EditCommentForm : StandardForm
	{
		private System.Windows.Forms.TextBox _tb;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.TreeView _tv;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList _im;
		private System.Windows.Forms.CheckBox _cbPrintSummary;
		private System.Windows.Forms.Button _btnTeeth;
		/// <summary>
		/// Id of the comment candidate the user last picked from the list; starts as the value
		/// given through CommentID and changes when a different Text item is selected.
		/// </summary>
		private int _id = 0;
		/// <summary>
		/// Baseline id set only by CommentID; the override checkbox and the OK handler compare _id
		/// against it to see whether the user picked a different candidate.
		/// </summary>
		private int _idOrg = 0;
		private System.Windows.Forms.Button _btnTargetTeeth;
		private System.Windows.Forms.ListView _lv;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.SplitContainer _sc;
		/// <summary>
		/// Hidden until SetActivityStuff receives a non-null TreatmentPiece; when checked at OK,
		/// the picked candidate is stored as that activity's alternate comment.
		/// </summary>
		private System.Windows.Forms.CheckBox _cbOverrideComment;			// R[gó[h³µ½çù·érp
		private bool _bShowPrimaryTooth = false;
		private bool _bCheckPrimaryTooth = false;							// ìæ[t@`FbN·é©²p
		public bool ShowPrimaryTooth { get { return this._bShowPrimaryTooth; } set { this._bShowPrimaryTooth = value; } }
		public bool CheckPrimaryTooth { get { return this._bCheckPrimaryTooth; } set { this._bCheckPrimaryTooth = value; } }
		private string _strActivityName = "";
		private string _strSetName = "";
		private string _strOriginal = "";
		/// <summary>
		/// Site units kept in the same order as the '☆' markers in the text box: ApplyTeeth inserts
		/// one at the marker's computed position and the Delete/Back handlers remove the one whose
		/// marker is being erased.
		/// </summary>
		private SiteUnitCollection _sus = new SiteUnitCollection();		// CR[nÌÊoit
		/// <summary>
		/// Site units whose teeth preload the dialog opened by the target-site button.
		/// </summary>
		private SiteUnitCollection _susTarget = new SiteUnitCollection();	// CR[nÌÎÛoit
		private CommentBuilder _cb = null;

		/// <summary>
		/// RXgN^B
		/// </summary>
		public EditCommentForm() : base()
		{
			// InitializeComponent must run first because UpdateNode fills _tv, which it creates.
			InitializeComponent();

			UpdateNode();
		}

		/// <summary>
		/// CR[nðÝè©æ¾µÜ·B
		/// </summary>
		public SiteUnitCollection Sites
		{
			get { return this._sus; }
			// A null value becomes an empty collection, so the getter never returns null;
			// otherwise a new SiteUnitCollection is built from the value rather than storing the
			// caller's instance.
			set { if (value == null) this._sus = new SiteUnitCollection() ; else this._sus = new SiteUnitCollection(value); }
		}

		/// <summary>
		/// CR[nÌÎÛðÝè©æ¾µÜ·B
		/// </summary>
		public SiteUnitCollection TargetSites
		{
			get { return this._susTarget; }
			set { if (value == null) this._susTarget = new SiteUnitCollection() ; else this._susTarget = new SiteUnitCollection(value); }
		}

		public bool ShowTeethEdit
		{
			set { this._btnTeeth.Visible = value; }
		}

		/// <summary>
		/// L[è{^zæ¾E³èÝè·éÜ·B
		/// </summary>
		public bool PrintSummary
		{
			get { return this._cbPrintSummary.Checked; }
			set { this._cbPrintSummary.Checked = value; }
		}

		public bool ShowPrintSummary
		{
			set { this._cbPrintSummary.Visible = value; }
		}

		public string CommentText
		{
			get { return this._tb.Text; }
			set
			{
				// The raw text is kept in _strOriginal before the builder renders it, so OnLoad
				// can run the same CreateControl call again from that text; _cb must already
				// exist, which InitializeComponent ensures.
				this._strOriginal = value;
				this._tb.Text = this._cb.CreateControl(this._strOriginal, this._tb);
				this._tb.SelectAll();
			}
		}



		/// <summary>
		/// ÝèÜ½Íæ¾³¹éR[hÌCDðÝè©æ¾·éÜ·B
		/// </summary>
		public int CommentID
		{
			get { return this._id; }
			set
			{
				this._id = value;
				// Setting both fields makes the incoming id the baseline, so the override checkbox
				// stays unchecked until a different candidate is chosen.
				this._idOrg = value;
				// Selecting the matching tree node raises AfterSelect, which fills the candidate
				// list for that group.
				this.SetNode(this._id, MasterBase.Master.Comment.Comments);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditCommentForm));
			this._tb = new System.Windows.Forms.TextBox();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._tv = new System.Windows.Forms.TreeView();
			this._im = new System.Windows.Forms.ImageList(this.components);
			this._cbPrintSummary = new System.Windows.Forms.CheckBox();
			this._btnTeeth = new System.Windows.Forms.Button();
			this._btnTargetTeeth = new System.Windows.Forms.Button();
			this._lv = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._sc = new System.Windows.Forms.SplitContainer();
			this._cb = new CommentBuilder();
			this._cbOverrideComment = new System.Windows.Forms.CheckBox();
			this._sc.Panel1.SuspendLayout();
			this._sc.Panel2.SuspendLayout();
			this._sc.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tb
			// 
			this._tb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tb.HideSelection = false;
			this._tb.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tb.Location = new System.Drawing.Point(7, 355);
			this._tb.Multiline = true;
			this._tb.Name = "_tb";
			this._tb.Size = new System.Drawing.Size(493, 76);
			this._tb.TabIndex = 6;
			this._tb.TextChanged += new System.EventHandler(this._tb_TextChanged);
			this._tb.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tb_KeyDown);
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(613, 448);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "OK";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(694, 447);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 3;
			this._btnCancel.Text = "キャンセル";
			// 
			// _tv
			// 
			this._tv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._tv.HideSelection = false;
			this._tv.ImageIndex = 0;
			this._tv.ImageList = this._im;
			this._tv.Location = new System.Drawing.Point(0, 30);
			this._tv.Name = "_tv";
			this._tv.SelectedImageIndex = 0;
			this._tv.Size = new System.Drawing.Size(256, 401);
			this._tv.TabIndex = 1;
			this._tv.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._tv_AfterSelect);
			// 
			// _im
			// 
			this._im.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_im.ImageStream")));
			this._im.TransparentColor = System.Drawing.Color.Transparent;
			this._im.Images.SetKeyName(0, "");
			this._im.Images.SetKeyName(1, "");
			// 
			// _cbPrintSummary
			// 
			this._cbPrintSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._cbPrintSummary.AutoSize = true;
			this._cbPrintSummary.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbPrintSummary.Location = new System.Drawing.Point(8, 451);
			this._cbPrintSummary.Name = "_cbPrintSummary";
			this._cbPrintSummary.Size = new System.Drawing.Size(206, 23);
			this._cbPrintSummary.TabIndex = 1;
			this._cbPrintSummary.Text = "レセプトの摘要欄に印刷する(&P)";
			// 
			// _btnTeeth
			// 
			this._btnTeeth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._btnTeeth.AutoSize = true;
			this._btnTeeth.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnTeeth.Location = new System.Drawing.Point(7, 321);
			this._btnTeeth.Name = "_btnTeeth";
			this._btnTeeth.Size = new System.Drawing.Size(100, 27);
			this._btnTeeth.TabIndex = 4;
			this._btnTeeth.Text = "部位入力(&T)...";
			this._btnTeeth.Click += new System.EventHandler(this._btnTeeth_Click);
			// 
			// _btnTargetTeeth
			// 
			this._btnTargetTeeth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._btnTargetTeeth.AutoSize = true;
			this._btnTargetTeeth.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnTargetTeeth.Location = new System.Drawing.Point(113, 321);
			this._btnTargetTeeth.Name = "_btnTargetTeeth";
			this._btnTargetTeeth.Size = new System.Drawing.Size(100, 27);
			this._btnTargetTeeth.TabIndex = 5;
			this._btnTargetTeeth.Text = "対象部位(&R)...";
			this._btnTargetTeeth.Click += new System.EventHandler(this._btnTargetTeeth_Click);
			// 
			// _lv
			// 
			this._lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this._lv.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._lv.HideSelection = false;
			this._lv.Location = new System.Drawing.Point(7, 30);
			this._lv.MultiSelect = false;
			this._lv.Name = "_lv";
			this._lv.Size = new System.Drawing.Size(493, 136);
			this._lv.SmallImageList = this._im;
			this._lv.TabIndex = 1;
			this._lv.UseCompatibleStateImageBehavior = false;
			this._lv.View = System.Windows.Forms.View.Details;
			this._lv.SelectedIndexChanged += new System.EventHandler(this._lv_SelectedIndexChanged);
			this._lv.KeyDown += new System.Windows.Forms.KeyEventHandler(this._lv_KeyDown);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "";
			this.columnHeader1.Width = 450;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 18);
			this.label1.TabIndex = 0;
			this.label1.Text = "カテゴリー";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 18);
			this.label2.TabIndex = 0;
			this.label2.Text = "コメント候補";
			// 
			// _sc
			// 
			this._sc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this._sc.Location = new System.Drawing.Point(8, 8);
			this._sc.Name = "_sc";
			// 
			// _sc.Panel1
			// 
			this._sc.Panel1.Controls.Add(this._tv);
			this._sc.Panel1.Controls.Add(this.label1);
			// 
			// _sc.Panel2
			// 
			this._sc.Panel2.Controls.Add(this._cb);
			this._sc.Panel2.Controls.Add(this._cbOverrideComment);
			this._sc.Panel2.Controls.Add(this.label2);
			this._sc.Panel2.Controls.Add(this._lv);
			this._sc.Panel2.Controls.Add(this._btnTargetTeeth);
			this._sc.Panel2.Controls.Add(this._tb);
			this._sc.Panel2.Controls.Add(this._btnTeeth);
			this._sc.Size = new System.Drawing.Size(768, 434);
			this._sc.SplitterDistance = 256;
			this._sc.TabIndex = 0;
			// 
			// _cb
			// 
			this._cb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._cb.Location = new System.Drawing.Point(7, 221);
			this._cb.Name = "_cb";
			this._cb.Size = new System.Drawing.Size(493, 81);
			this._cb.TabIndex = 3;
			// 
			// _cbOverrideComment
			// 
			this._cbOverrideComment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._cbOverrideComment.Location = new System.Drawing.Point(7, 172);
			this._cbOverrideComment.Name = "_cbOverrideComment";
			this._cbOverrideComment.Size = new System.Drawing.Size(493, 43);
			this._cbOverrideComment.TabIndex = 2;
			this._cbOverrideComment.UseVisualStyleBackColor = true;
			this._cbOverrideComment.Visible = false;
			// 
			// EditCommentForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(784, 480);
			this.Controls.Add(this._cbPrintSummary);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._sc);
			this.Controls.Add(this._btnOK);
			this.Name = "EditCommentForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "コメントの編集";
			this._sc.Panel1.ResumeLayout(false);
			this._sc.Panel1.PerformLayout();
			this._sc.Panel2.ResumeLayout(false);
			this._sc.Panel2.PerformLayout();
			this._sc.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// R[g·IðilÉÇÁµÄl·ê£\¦·éAeBr[ÇÁ
		/// </summary>
		/// <param name="tp"></param>
		public void SetActivityStuff(TreatmentPiece tp)
		{
			// Reset on every call so a previous activity's choice is not carried into this one.
			this._cbOverrideComment.Checked = false;

			if (tp == null){
				// With no treatment piece the checkbox is hidden and the earlier activity and set
				// names are left as they were.
				this._cbOverrideComment.Visible = false;
				return;
			}
			this._strActivityName = tp.ActivityName;
			this._strSetName = tp.SetName;
			this._cbOverrideComment.Text = "選択したコメント候補を[" + tp.ActivityName + ":" + tp.SetName + "]アクティビティーのデフォルトコメントに設定する";
			this._cbOverrideComment.Visible = true;
		}

		private void UpdateNode()
		{
			// Clearing first lets Clear call this again to rebuild the tree from the current
			// master without duplicating nodes.
			this._tv.Nodes.Clear();

			this.SetNodes(this._tv.Nodes, MasterBase.Master.Comment.Comments.Child);
		}

		/// <summary>
		/// Ü×CReR[gîñðTreeViewÉWJ·éÜ·B
		/// </summary>
		/// <param name="tnc">l»½TreeViewÌTreeNodeCollection</param>
		/// <param name="al">CReR[gîñðÜ×ArrayList</param>
		private void SetNodes(TreeNodeCollection tnc, ArrayList al)
		{
			TreeNode tn;

			foreach(CommentItem comment in al)
			{
				// Only Group items become tree nodes, recursively; their Text children are listed
				// in _lv when the group is selected.
				if (comment.Type == CommentType.Group){
					tn = new TreeNode();
					tn.Text = comment.Text;
					tn.ImageIndex = (int)comment.Type;
					tn.SelectedImageIndex = (int)comment.Type;
					// The tag holds the master comment id, which FindNode and GetCommentItem use
					// to map a node back to its item.
					tn.Tag = comment.ID;

					tnc.Add(tn);

					SetNodes(tn.Nodes, comment.Child);
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Renders the stored original text again once the form loads, then focuses the text
			// box.
			this._tb.Text = this._cb.CreateControl(this._strOriginal, this._tb);
			this._tb.Select();
		}

		/// <summary>
		/// ceeTreeViewÉCDÉ·éAC eNðTreeNodeÉÝè·é
		/// </summary>
		/// <param name="idComment">CD</param>
		/// <param name="ciParam">ANeBuÌTreeNodeCollection</param>
		/// <returns>ðþ³êÄûñ·ê»½É^</returns>
		private bool SetNode(int idComment, CommentItem ciParam)
		{
			TreeNode tn;

			foreach(CommentItem comment in ciParam.Child)
			{
				// Searches the master tree depth first; the id can belong to a Text item, which
				// has no tree node.
				if (comment.ID == idComment){
					tn = FindNode(comment.ID, this._tv.Nodes);
					if (tn == null){
						// When the item itself has no node, the parent group ciParam is selected
						// instead, so the candidate's group is shown.
						tn = FindNode(ciParam.ID, this._tv.Nodes);
					}
					if (tn != null){
						tn.Expand();
						this._tv.SelectedNode = tn;
						return true;
					}
				}
				if (SetNode(idComment, comment))
					return true;
			}
			return false;
		}

		/// <summary>
		/// TreeNodeCollectionð<–ÉAC·éCD©çTreeNode mÅCD
		/// </summary>
		/// <param name="idComment">AC·éCD</param>
		/// <param name="tnc">ï·éTreeNodeCollection</param>
		/// <returns>Ýé©ÇgbvTreeNode, ÝèÎnull</returns>
		private TreeNode FindNode(int idComment, TreeNodeCollection tnc)
		{
			TreeNode AccTn;

			foreach(TreeNode tn in tnc)
			{
				// Depth-first match on the id in each node's tag; a match whose image index marks
				// a Text item yields its parent node instead.
				if (idComment == (int)tn.Tag){
					if (tn.ImageIndex == (int)CommentType.Text)
						return tn.Parent;
					else
						return tn;
				}

				AccTn = FindNode(idComment, tn.Nodes);
				if (AccTn != null)
					return AccTn;
			}
			return null;
		}

		/// <summary>
		/// «ÛÉR[ÇÁ·é
		/// </summary>
		/// <param name="idComment">R[gpÃCDB0Ò¤ú{Ì </param>
		/// <param name="al">Ç¢ð·éR[gÌÝèðÜÞ</param>
		/// <param name="ciParam">ÇÁ·éR[g</param>
		/// <returns>YCDð©©ÁÄÇÁµ½çtrueðAYúõÈ©Á½çfalseðÔ·B</returns>
		private bool AddMaster(int idComment, ArrayList al, CommentItem ciParam)
		{
			foreach(CommentItem comment in al)
			{           
				// Depth-first search for the item with this id; a child with the same text as
				// ciParam makes that call return false without adding, otherwise ciParam is
				// appended and the search stops.
				if (idComment == comment.ID){
					foreach(CommentItem child in comment.Child){
						if (child.Text == ciParam.Text)
							return false;
					}
					comment.Child.Add(ciParam);
					return true;
				}

				if (AddMaster(idComment, comment.Child, ciParam))
					return true;
			}
			return false;
		}

		/// <summary>
		/// static}X^[Ì¶ñðÏX·é
		/// </summary>
		/// <param name="idComment">Ù¶ÊuÌÝè</param>
		/// <param name="al">Ç¢ð·éR[gÌÝè</param>
		/// <param name="strNew">VµR[g</param>
		/// <returns></returns>
		private bool ChangeText(int idComment, ArrayList al, string strNew)
		{
			foreach(CommentItem comment in al)
			{           
				// The first item with a matching id, in depth-first order, gets the new text and
				// the search stops.
				if (idComment == comment.ID){
					comment.Text = strNew;
					return true;
				}

				if (ChangeText(idComment, comment.Child, strNew))
					return true;
			}
			return false;
		}

		/// <summary>
		/// w¦³ê½ÌÜÞÅßÌu[_[TðTµAÉÈèÜ·B
		/// </summary>
		/// <param name="str">Tê镶ñ</param>
		/// <param name="ichStart">Tðn߶u</param>
		/// <param name="cphOut">³¹é[_[(½Í[_[PlaceHolderÉnull)</param>
		/// <returns>vf̶u(à¶ñÌ·³ð¤¦½Zbg³êé·éÅßðµÄ¨­ÆA·©T·éÕûª¸É)</returns>
		private int IndexOfPlaceHolder(string str, int ichStart, out CommentPlaceHolder cphOut)
		{
			cphOut = null;
			// Starting at the string length means only positions before the end count; each closer
			// match narrows the bound, so the earliest placeholder at or after ichStart wins. For
			// example, with placeholders "[B]" then "[A]" in "x[A]y[B]", "[B]" is found at 5, then
			// "[A]" at 1 replaces it, and 1 is returned with cphOut set to "[A]".
			int ichOut = str.Length;	// T©çÈ¢Ìªîñ¬³¢[_[àTB
			int ichRet = -1;
			int ich;

			foreach(CommentPlaceHolder cph in MasterBase.Master.Comment.PlaceHolders)
			{
				ich = str.IndexOf(cph.PlaceHolder, ichStart);
				// The strict comparison keeps the placeholder listed first when two start at the
				// same position; -1 and a null cphOut mean none was found.
				if (ich >= 0 && ich < ichOut){
					cphOut = cph;
					ichOut = ich;
					ichRet = ich;
				}
			}

			return ichRet;
		}

		private void _tb_TextChanged(object sender, System.EventArgs e)
		{
			// Only edits that leave the Modified flag set clear the comment builder.
			if (this._tb.Modified)
			{ // z·êÄ¢³¹éªÆÌÉ‰æúðQÆµ½è·éÆCûðãñÉ‘·ÆCÅþê~ÜéED
				this._cb.Clear();
			}
		}

		/// <summary>
		/// xüC¹èäÆ²Pæ¾Æ»¾Ì±ÀÊuÌIðB
		/// </summary>
		private void _btnTeeth_Click(object sender, System.EventArgs e)
		{
			ToothNumberForm frm = new ToothNumberForm(this._bShowPrimaryTooth, this._bCheckPrimaryTooth);
			// Looks up the site unit at the caret so the dialog can open with its teeth and
			// ApplyTeeth can edit it in place.
			SiteUnit su = GlobalMethod.GetSite(this._tb.Text, this._tb.SelectionStart, this._sus);
			if (su != null)
				frm.Teeth = new ToothCollection(su.Teeth);
			if (DialogResult.OK == frm.ShowDialog()){
				this.ApplyTeeth(su, frm);
			}
		}
		
		/// <summary>
		/// [idªnullÌÆ«Í¿ÝÌuÉVµÎðâ·A½Éú_[ðæÁÄ¨­B
		/// </summary>
		private void ApplyTeeth(SiteUnit su, ToothNumberForm tnf)
		{
			// An empty tooth selection changes nothing.
			if (tnf.Teeth.Count > 0){
				this._cb.Clear();

				if (su != null){
					su.Teeth.Set(tnf.Teeth);
				} else {
					// For a new site, its index in _sus is computed from the caret before the
					// marker is inserted, keeping list order and marker order aligned.
					int ichSite = GlobalMethod.GetSitePosition(this._tb.Text, this._tb.SelectionStart, this._sus);

					su = new SiteUnit();
					su.Teeth.Set(tnf.Teeth);
					if (ichSite < 0)
						this._sus.Add(su);
					else
						this._sus.Insert(ichSite, su);

					// Inserts a '☆' marker at the caret and moves the caret past it; for text "ab"
					// with the caret at 1 the result is "a☆b" with the caret at 2.
					int i = this._tb.SelectionStart + 1;
					this._tb.Text = this._tb.Text.Insert(this._tb.SelectionStart, "☆");
					this._tb.SelectionStart = i;
				}
				su.Series = tnf.Series;

				this._tb.Focus();
			}
		}

		private void _tb_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyData){
				// Runs on KeyDown, before the text box removes the character, so the '☆' to be
				// deleted is still in the text when its site index is computed.
				case Keys.Delete:
					if (this._tb.SelectionLength > 0){
						GlobalMethod.DeleteSite(this._tb.Text, this._tb.SelectionStart, this._tb.SelectionLength, this._sus);
					} else {
						// Without a selection, Delete removes the character after the caret; if
						// that is a marker, the matching site unit is removed.
						if (this._tb.SelectionStart >= 0 && this._tb.SelectionStart <= this._tb.TextLength - 1 &&
								this._tb.Text[this._tb.SelectionStart] == '☆'){
							int ichSite = GlobalMethod.GetSitePosition(this._tb.Text, this._tb.SelectionStart);
							if (ichSite >= 0 && ichSite < this._sus.Count){
								this._sus.RemoveAt(ichSite);
							}
						}
					}
					break;
				case Keys.Back:
					if (this._tb.SelectionLength > 0){
						GlobalMethod.DeleteSite(this._tb.Text, this._tb.SelectionStart, this._tb.SelectionLength, this._sus);
					} else {
						// Backspace removes the character before the caret, so the check looks one
						// position back; for "a☆b" with the caret at 2, index 1 holds the marker.
						if (this._tb.SelectionStart > 0 && this._tb.SelectionStart <= this._tb.TextLength &&
								this._tb.Text[this._tb.SelectionStart - 1] == '☆'){
							int ichSite = GlobalMethod.GetSitePosition(this._tb.Text, this._tb.SelectionStart - 1);
							if (ichSite >= 0 && ichSite < this._sus.Count){
								this._sus.RemoveAt(ichSite);
							}
						}
					}
					break;
			}
		}

		/// <summary>
		/// ÎÛÊÉ©g¤irÀóit
		/// </summary>
		private void _btnTargetTeeth_Click(object sender, System.EventArgs e)
		{
			ToothNumberForm frm = new ToothNumberForm(this._bShowPrimaryTooth, this._bCheckPrimaryTooth);
			// The dialog opens with the teeth of every target site unit combined.
			if (this._susTarget != null)
			{
				foreach(SiteUnit su in this._susTarget)
				{
					frm.Teeth.Add(su.Teeth);
				}
			}
			if (DialogResult.OK == frm.ShowDialog()){
				// Passing null makes ApplyTeeth always insert a new marker and site unit rather
				// than edit one at the caret.
				this.ApplyTeeth(null, frm);
			}
		}
		/// <summary>
		/// Rg{bNXÌàeðN»·éB
		/// </summary>
		public void Clear()
		{
			this._tv.CollapseAll();
			this._tv.SelectedNode = null;
			this._lv.Items.Clear();
			this._tb.Text = "";
			this._cb.Clear();
			this._cbOverrideComment.Checked = false;

			// Rebuilding the tree after the reset reflects any changes made to the comment master.
			this.UpdateNode();
		}

		private void _tv_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			this._lv.Items.Clear();
			this._cbOverrideComment.Checked = false;

			TreeNode tn = e.Node;
			CommentItem ci = GetCommentItem(tn);
			if (ci != null){
				ArrayList al = ci.Child;
				foreach(CommentItem comment in al)
				{
					// Only Text children of the selected group are listed; each list item carries
					// its CommentItem in the tag for the selection handler.
					if (comment.Type == CommentType.Text){
						ListViewItem lvi = new ListViewItem(comment.Text, (int)comment.Type);
						lvi.Tag = comment;
						this._lv.Items.Add(lvi);
					}
				}
			}
		}

		/// <summary>
		/// TreeNode©çCReR[gîñðÔµÜ·B
		/// </summary>
		/// <param name="tn"></param>
		/// <returns></returns>
		private CommentItem GetCommentItem(TreeNode tn)
		{
			return GetCommentItem(tn, MasterBase.Master.Comment.Comments.Child);
		}

		private CommentItem GetCommentItem(TreeNode tn, ArrayList alComments)
		{
			foreach(CommentItem comment in alComments)
			{
				// Returns the first item in depth-first order whose id equals the node's tag, or
				// null when none matches.
				if ((int)tn.Tag == comment.ID)
					return comment;

				CommentItem ciRet = GetCommentItem(tn, comment.Child);
				if (ciRet != null){
					return ciRet;
				}
			}
			return null;
		}

		private void _lv_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this._lv.SelectedItems.Count == 1 && (this._lv.SelectedItems[0].Tag is CommentItem)){
				ListViewItem lv = this._lv.SelectedItems[0];
				CommentItem ci = lv.Tag as CommentItem;
				if (ci.Type == CommentType.Text){
					// Replaces the current selection with the candidate text; for "abcdef" with
					// selection start 2 and length 2, head is "ab", tail is "ef", and the result
					// is "ab" + candidate + "ef".
					string strHead = this._tb.Text.Substring(0, this._tb.SelectionStart);
					string strTail = this._tb.Text.Substring(this._tb.SelectionStart + this._tb.SelectionLength);
					this.CommentText = strHead + ci.Text + strTail;
					this._tb.SelectAll();
					if (this._id != ci.ID){
						this._id = ci.ID;

						if (this._cbOverrideComment.Visible){
							// The checkbox is ticked automatically only while it is visible and
							// the chosen id differs from the baseline set through CommentID.
							this._cbOverrideComment.Checked = (this._id != this._idOrg);
						}
					}
				}
			}
		}

		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			if (this._cbOverrideComment.Checked)
			{ // OKðñ·ÆLø¨
				// The pair is stored and the comment master saved only when a set name exists, a
				// positive id was picked, and it differs from the baseline; the button's
				// DialogResult then closes the form.
				if (this._strSetName.Length > 0 && this._id > 0 && this._id != this._idOrg){
					AlternateActivityComment aac = new AlternateActivityComment(_strActivityName, _strSetName, _id);
					MasterBase.Master.Comment.CommentPairs.AddAlternateActivityComment(aac);

					// Ataç»ÝÌÅA»ÌÕèÈ¢B
					MasterBase.Master.SaveCommentMaster();
				}
			}
		}

		/// <summary>
		/// xüÌóîEë»²·½ß
		/// </summary>
		private void _lv_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyData){
				case Keys.Right:
				case Keys.Left:
					this._tb.Focus();
					// Left or Right in the list sends focus back to the text box with the caret at
					// the end of the text.
					this._tb.SelectionStart = this._tb.Text.Length;
					this._tb.SelectionLength = 1;
					break;
			}
		}
	}
}
