/*
 * Shows the master list of comments and comment groups as a tree so the user can edit it, and
 * writes it back on OK. The constructor copies the master's nested CommentItem lists into
 * TreeNodes, with each item's ID in the node Tag and its type in the image index. Menu items and
 * drag-and-drop change only the TreeView until OK, which rebuilds the master list from the tree
 * with FillNodes. New nodes take an ID one above the largest in the tree. The Edit flag, read by
 * the popup and drag handlers, switches editing off.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa;

public class CommentMasterForm : StandardForm
{
    private TreeView _tv;
    private ContextMenu _cm;
    private MenuItem _miNew;
    private MenuItem _miNewComment;
    private MenuItem _miDelete;
    private MenuItem _miNewGroup;
    private MenuItem _miNewRoot;
    private ImageList _im;
    private Button _btnCancel;
    private Button _btnOK;
    private MenuItem _miEdit;
    private global::System.ComponentModel.IContainer components;
    private Button _btnPrint;
    private Button _btnDel;
    /// <summary>
    /// Setting false turns off label editing and detaches the context menu; the drag handlers also
    /// check the flag, so the tree becomes read-only. Setting true changes only the flag.
    /// </summary>
    public bool Edit
    {
        set
        {
            _bEdit = value;
            if (!_bEdit)
            {
                _tv.LabelEdit = false;
                _tv.ContextMenu = null;
            }
        }
    }

    /// <summary>
    /// Reads the ID in the selected node's Tag, or 0 when nothing is selected. Setting it searches
    /// the whole tree depth-first and selects and expands the first match; an unknown ID leaves the
    /// selection unchanged.
    /// </summary>
    public int SelectedComment
    {
        get
        {
            var tn = _tv.SelectedNode;
            if (tn != null) return (int)tn.Tag;
            return 0;
        }
        set => SetNode(value, _tv.Nodes);
    }

    private bool _bEdit = true;

    /// <summary>
    /// bShowDelButton controls whether the button that clears the selection is visible.
    /// </summary>
    public CommentMasterForm(bool bShowDelButton)
    {
        InitializeComponent();
        SetNodes(_tv.Nodes, MasterBase.Master.Comment.Comments.Child);
        _btnDel.Visible = bShowDelButton;
    }

    /// <summary>
    /// Depth-first search that stops at the first node whose Tag equals idComment and returns true
    /// once found, so callers higher in the recursion stop too.
    /// </summary>
    private bool SetNode(int idComment, TreeNodeCollection tnc)
    {
        foreach (TreeNode tn in tnc)
        {
            if (idComment == (int)tn.Tag)
            {
                tn.Expand();
                _tv.SelectedNode = tn;
                return true;
            }

            if (SetNode(idComment, tn.Nodes)) return true;
        }

        return false;
    }

    /// <summary>
    /// Recursively mirrors each CommentItem into a TreeNode: the item's Type becomes the image
    /// index and its ID the Tag, and its Child list becomes the node's children.
    /// </summary>
    private void SetNodes(TreeNodeCollection tnc, ArrayList al)
    {
        foreach (CommentItem item in al)
        {
            var tn = new TreeNode();
            tn.Text = item.Text;
            tn.ImageIndex = (int)item.Type;
            tn.SelectedImageIndex = (int)item.Type;
            tn.Tag = item.ID;
            tnc.Add(tn);
            SetNodes(tn.Nodes, item.Child);
        }
    }

    /// <summary>
    /// Returns the largest Tag in the subtree, but never less than 10000, so on an empty tree the
    /// next ID is 10001.
    /// </summary>
    private int GetNewID(TreeNodeCollection tnc)
    {
        int max = 10000;
        {
            foreach (TreeNode tn in tnc)
            {
                FillNode(tn);
                max = Math.Max((int)tn.Tag, max);
                int num = GetNewID(tn.Nodes);
                max = Math.Max(num, max);
            }

            return max;
        }
    }

    /// <summary>
    /// Rescans the whole tree on every call, so repeated calls after adding nodes keep returning
    /// larger IDs.
    /// </summary>
    private int GetNewID()
    {
        return GetNewID(_tv.Nodes) + 1;
    }

    /// <summary>
    /// Inverse of SetNodes: appends one CommentItem per node to al and fills each item's Child list
    /// from the node's children, keeping the tree's order.
    /// </summary>
    private ArrayList FillNodes(ArrayList al, TreeNodeCollection tnc)
    {
        foreach (TreeNode tn in tnc)
        {
            var item = FillNode(tn);
            al.Add(item);
            FillNodes(item.Child, tn.Nodes);
        }

        return al;
    }

    /// <summary>
    /// Image index maps back to CommentType, so the images must stay in CommentType order.
    /// </summary>
    private CommentItem FillNode(TreeNode tn)
    {
        return new CommentItem()
        {
            Text = tn.Text,
            Type = (CommentType)tn.ImageIndex,
            ID = (int)tn.Tag
        };
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        var resources = new global::System.ComponentModel.ComponentResourceManager(typeof(CommentMasterForm));
        _tv = new TreeView();
        _cm = new ContextMenu();
        _miEdit = new MenuItem();
        _miNew = new MenuItem();
        _miNewComment = new MenuItem();
        _miNewGroup = new MenuItem();
        _miNewRoot = new MenuItem();
        _miDelete = new MenuItem();
        _im = new ImageList(components);
        _btnCancel = new Button();
        _btnOK = new Button();
        _btnPrint = new Button();
        _btnDel = new Button();
        SuspendLayout();
        // 
        // _tv
        // 
        _tv.AllowDrop = true;
        _tv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        _tv.ContextMenu = _cm;
        _tv.HideSelection = false;
        _tv.ImageIndex = 0;
        _tv.ImageList = _im;
        _tv.LabelEdit = true;
        _tv.Location = new Point(8, 8);
        _tv.Name = "_tv";
        _tv.SelectedImageIndex = 0;
        _tv.Size = new Size(568, 400);
        _tv.TabIndex = 0;
        _tv.DragDrop += new DragEventHandler(_tv_DragDrop);
        _tv.NodeMouseClick += new TreeNodeMouseClickEventHandler(_tv_NodeMouseClick);
        _tv.ItemDrag += new ItemDragEventHandler(_tv_ItemDrag);
        _tv.DragOver += new DragEventHandler(_tv_DragOver);
        // 
        // _cm
        // 
        _cm.MenuItems.AddRange(new[] { _miEdit, _miNew, _miDelete });
        _cm.Popup += new EventHandler(_cm_Popup);
        // 
        // _miEdit
        // 
        _miEdit.Index = 0;
        _miEdit.Text = "編集(&E)";
        _miEdit.Click += new EventHandler(_miEdit_Click);
        // 
        // _miNew
        // 
        _miNew.Index = 1;
        _miNew.MenuItems.AddRange(new[] { _miNewComment, _miNewGroup, _miNewRoot });
        _miNew.Text = "新規(&N)";
        // 
        // _miNewComment
        // 
        _miNewComment.Index = 0;
        _miNewComment.Text = "コメント(&C)";
        _miNewComment.Click += new EventHandler(_miNewComment_Click);
        // 
        // _miNewGroup
        // 
        _miNewGroup.Index = 1;
        _miNewGroup.Text = "グループ(&G)";
        _miNewGroup.Click += new EventHandler(_miNewGroup_Click);
        // 
        // _miNewRoot
        // 
        _miNewRoot.Index = 2;
        _miNewRoot.Text = "ルートグループ(&R)";
        _miNewRoot.Click += new EventHandler(_miNewRoot_Click);
        // 
        // _miDelete
        // 
        _miDelete.Index = 2;
        _miDelete.Text = "削除(&D)...";
        _miDelete.Click += new EventHandler(_miDelete_Click);
        // 
        // _im
        // 
        _im.ImageStream =
            (ImageListStreamer)resources.GetObject("_im.ImageStream");
        _im.TransparentColor = Color.Transparent;
        _im.Images.SetKeyName(0, "");
        _im.Images.SetKeyName(1, "");
        // 
        // _btnCancel
        // 
        _btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _btnCancel.AutoSize = true;
        _btnCancel.DialogResult = DialogResult.Cancel;
        _btnCancel.FlatStyle = FlatStyle.System;
        _btnCancel.Location = new Point(494, 414);
        _btnCancel.Name = "_btnCancel";
        _btnCancel.Size = new Size(82, 27);
        _btnCancel.TabIndex = 3;
        _btnCancel.Text = "キャンセル";
        // 
        // _btnOK
        // 
        _btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _btnOK.AutoSize = true;
        _btnOK.DialogResult = DialogResult.OK;
        _btnOK.FlatStyle = FlatStyle.System;
        _btnOK.Location = new Point(413, 414);
        _btnOK.Name = "_btnOK";
        _btnOK.Size = new Size(75, 27);
        _btnOK.TabIndex = 2;
        _btnOK.Text = "OK";
        _btnOK.Click += new EventHandler(_btnOK_Click);
        // 
        // _btnPrint
        // 
        _btnPrint.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        _btnPrint.AutoSize = true;
        _btnPrint.FlatStyle = FlatStyle.System;
        _btnPrint.Location = new Point(8, 414);
        _btnPrint.Name = "_btnPrint";
        _btnPrint.Size = new Size(75, 27);
        _btnPrint.TabIndex = 1;
        _btnPrint.Text = "印刷(&P)...";
        _btnPrint.Visible = false;
        _btnPrint.Click += new EventHandler(_btnPrint_Click);
        // 
        // _btnDel
        // 
        _btnDel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _btnDel.AutoSize = true;
        _btnDel.FlatStyle = FlatStyle.System;
        _btnDel.Location = new Point(330, 414);
        _btnDel.Name = "_btnDel";
        _btnDel.Size = new Size(77, 27);
        _btnDel.TabIndex = 4;
        _btnDel.Text = "未選択(&D)";
        _btnDel.Click += new EventHandler(_btnDel_Click);
        // 
        // CommentMasterForm
        // 
        AcceptButton = _btnOK;
        CancelButton = _btnCancel;
        ClientSize = new Size(584, 446);
        Controls.Add(_btnDel);
        Controls.Add(_btnPrint);
        Controls.Add(_btnOK);
        Controls.Add(_btnCancel);
        Controls.Add(_tv);
        MinimizeBox = false;
        Name = "CommentMasterForm";
        ShowIcon = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "コメントマスター";
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Groups (image index 0) can nest only under another group; a comment node gets nothing from
    /// this item.
    /// </summary>
    private void _miNewGroup_Click(object? sender, EventArgs e)
    {
        var tn = _tv.SelectedNode;
        if ((tn != null) && (tn.ImageIndex == 0))
        {
            var group = new TreeNode("新しいグループ", 0, 0);
            group.Tag = GetNewID();
            tn.Nodes.Add(group);
            tn.Expand();
            group.BeginEdit();
        }
    }

    /// <summary>
    /// Adds a top-level group whatever is selected.
    /// </summary>
    private void _miNewRoot_Click(object? sender, EventArgs e)
    {
        var group = new TreeNode("新しいグループ", 0, 0);
        group.Tag = GetNewID();
        _tv.Nodes.Add(group);
        group.BeginEdit();
    }

    /// <summary>
    /// Asks first, with No as the default button; removing the node also drops everything beneath
    /// it.
    /// </summary>
    private void _miDelete_Click(object? sender, EventArgs e)
    {
        if (_tv.SelectedNode != null && DialogResult.Yes == MessageBox.Show("「" + _tv.SelectedNode.Text +
           "」以下のコメント及びグループは全て削除されます。よろしいですか？", Global.ProductName,
           MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            _tv.SelectedNode.Remove();
    }

    /// <summary>
    /// Adds a comment under the selected group, or, if a comment is selected, under that comment's
    /// parent group.
    /// </summary>
    private void _miNewComment_Click(object? sender, EventArgs e)
    {
        var tn = _tv.SelectedNode;
        if (tn != null)
        {
            // If the parent of the selected comment is not a group, nothing is added.
            if (tn.ImageIndex == 1)
            {
                if (tn.Parent.ImageIndex == 0)
                    tn = tn.Parent;
                else
                    return;
            }

            var comment = new TreeNode("新しいコメント", 1, 1);
            comment.Tag = GetNewID();
            tn.Nodes.Add(comment);
            tn.Expand();
            comment.BeginEdit();
        }
    }

    private void _miEdit_Click(object? sender, EventArgs e)
    {
        var tn = _tv.SelectedNode;
        if (tn != null) tn.BeginEdit();
    }

    /// <summary>
    /// Runs each time the menu opens, so the enabled states follow the current selection and the
    /// Edit flag.
    /// </summary>
    private void _cm_Popup(object? sender, EventArgs e)
    {
        var tn = _tv.SelectedNode;

        _miNewRoot.Enabled = _bEdit;
        _miDelete.Enabled = _bEdit && tn != null;
        _miEdit.Enabled = _bEdit && tn != null;
        _miNewComment.Enabled = _bEdit && tn != null;
        _miNewGroup.Enabled = _bEdit && tn != null && tn.ImageIndex == 0;
    }

    /// <summary>
    /// Selects the dragged node before the drag starts.
    /// </summary>
    private void _tv_ItemDrag(object? sender, ItemDragEventArgs e)
    {
        if (_bEdit)
        {
            _tv.SelectedNode = (TreeNode?)e.Item;
            _tv.Focus();
            // DoDragDrop blocks until the drop ends; on a move the drop handler has already added
            // a clone, so the original is removed here.
            var effect = _tv.DoDragDrop(e.Item, DragDropEffects.All);
            if ((effect & DragDropEffects.Move) == DragDropEffects.Move) ((TreeNode)e.Item).Remove();
        }
    }

    /// <summary>
    /// Holding Ctrl (KeyState bit 8) asks for a copy; otherwise a move is offered if allowed.
    /// </summary>
    private void _tv_DragOver(object? sender, DragEventArgs e)
    {
        if (_bEdit && e.Data.GetDataPresent(typeof(TreeNode)))
        {
            if (((e.KeyState & 8) == 8) && ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy))
                e.Effect = DragDropEffects.Copy;
            else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }
        else
        {
            e.Effect = DragDropEffects.None;
        }

        if (e.Effect != DragDropEffects.None)
        {
            // The target must be a node other than the dragged one and not inside its subtree,
            // otherwise a node could be dropped into itself.
            var tnTarget = _tv.GetNodeAt(_tv.PointToClient(new Point(e.X, e.Y)));
            var tnItem = (TreeNode?)e.Data.GetData(typeof(TreeNode));
            if ((tnTarget != null) && (tnTarget != tnItem) && !IsChildNode(tnItem, tnTarget))
            {
                // Comment nodes (image index 1) cannot take children.
                if (tnTarget.ImageIndex == 1)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                else if (!tnTarget.IsSelected)
                {
                    // Selecting the group under the pointer shows the user where the node will
                    // land.
                    _tv.SelectedNode = tnTarget;
                    return;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
    }

    /// <summary>
    /// Repeats the checks from DragOver, because the drop position may differ from the last
    /// drag-over position.
    /// </summary>
    private void _tv_DragDrop(object? sender, DragEventArgs e)
    {
        if (_bEdit && e.Data.GetDataPresent(typeof(TreeNode)))
        {
            var tnItem = (TreeNode?)e.Data.GetData(typeof(TreeNode));
            var tnTarget = _tv.GetNodeAt(_tv.PointToClient(new Point(e.X, e.Y)));
            if ((tnTarget != null) && (tnTarget != tnItem) && !IsChildNode(tnItem, tnTarget))
            {
                // On a copy, the clone and every node below it receive fresh IDs so that a copy
                // does not share IDs with the original.
                var tnClone = (TreeNode?)tnItem.Clone();
                tnTarget.Nodes.Add(tnClone);
                if (e.Effect == DragDropEffects.Copy) AssignNewIDs(tnClone);
                tnTarget.Expand();
                _tv.SelectedNode = tnClone;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        else
        {
            e.Effect = DragDropEffects.None;
        }
    }

    /// <summary>
    /// Each call to GetNewID sees the IDs given so far, so with a current maximum of 10005 the
    /// clone gets 10006 and its first child 10007.
    /// </summary>
    private void AssignNewIDs(TreeNode tn)
    {
        tn.Tag = GetNewID();
        foreach (TreeNode child in tn.Nodes) AssignNewIDs(child);
    }

    /// <summary>
    /// Walks up from child through its Parent links and returns true if parent is an ancestor at
    /// any depth.
    /// </summary>
    private bool IsChildNode(TreeNode parent, TreeNode child)
    {
        if (child.Parent == parent) return true;
        return (child.Parent != null) && IsChildNode(parent, child.Parent);
    }

    private void _btnPrint_Click(object? sender, EventArgs e)
    {
    }

    private TreeNode? FindTreeNode(TreeNodeCollection tnc, TreeNode tn)
    {
        if (tn != null)
        {
            foreach (TreeNode item in tnc)
            {
                if (tn == item) return item;
                var find = FindTreeNode(tn.Nodes, tn);
                if (find != null) return find;
            }

            return null;
        }
        else
        {
            if (tn.Nodes.Count > 0) return tn.Nodes[0];
            return null;
        }
    }

    /// <summary>
    /// Clears the selection, so SelectedComment then returns 0.
    /// </summary>
    private void _btnDel_Click(object? sender, EventArgs e)
    {
        _tv.SelectedNode = null;
    }

    /// <summary>
    /// Replaces the master's top-level comment list with the tree's contents; the button's
    /// DialogResult then closes the form.
    /// </summary>
    private void _btnOK_Click(object? sender, EventArgs e)
    {
        MasterBase.Master.Comment.Comments.Child.Clear();
        MasterBase.Master.Comment.Comments.Child.AddRange(FillNodes(new ArrayList(), _tv.Nodes));
    }

    /// <summary>
    /// Selects the clicked node even on a right-click, so the context menu acts on the node under
    /// the pointer.
    /// </summary>
    private void _tv_NodeMouseClick(object? sender, TreeNodeMouseClickEventArgs e)
    {
        _tv.SelectedNode = e.Node;
    }
}
