/*
 * The constructor builds a new DiseaseGroup from each group of the mode's master and lists those.
 * Adding, renaming and deleting groups therefore change only _alGroup and the list box until OK
 * passes the whole list to SetList and saves it. In Activity mode the editing controls are hidden,
 * and OK or a double-click just closes the form; the caller then reads GetSelectedGroup. Each
 * change of group selection refills the disease list and the name box.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 傷病名グループの一覧と、選んだグループの傷病名です。
	/// General (開発>傷病名グループ) は標準の master\diseasegroup.xml を、UserDefined
	/// (ツール>傷病名グループマスター) はユーザー定義の userdefined\userdiseasegroup.xml を編集し、
	/// OK で保存します。Activity (アクティビティー編集の傷病名追加) はアクティビティーマスターの
	/// グループから一つを選ぶだけで、選んだ名前を GetSelectedGroup で返します。
	/// </summary>
	public class EditDiseaseGroupForm : StandardForm
	{
		public enum EditMode
		{
			General,
			Activity,
			UserDefined,
		}

		/// <summary>
		/// プログラムが名前で引くグループ(GlobalMethod.IsP/IsG、不適合の病名)です。標準のマスター
		/// から消したり名前を変えたりすると、その処理が動かなくなります。
		/// </summary>
		private static string[] _strRequiredGroups = new string[] { "P", "G", "不適合", "不適合(義歯)" };

		private Label _laGroup;
		private ListBox _lbGroup;
		private TextBox _tbName;
		private Button _btnAddGroup;
		private Button _btnRenameGroup;
		private Button _btnDeleteGroup;
		private Label _laDisease;
		private ListBox _lbDisease;
		private Button _btnAddDisease;
		private Button _btnDeleteDisease;
		private Button _btnOK;
		private Button _btnCancel;
		private EditMode _em;
		/// <summary>編集中のグループ(マスターの写し)。OK でマスターに戻します。</summary>
		private ArrayList _alGroup = new ArrayList();

		public EditDiseaseGroupForm(EditMode em)
		{
			InitializeComponent();
			// This must be set before GetMaster below, which switches on it. Left unset it would
			// stay at General, the enum's first value, and the standard master would be read.
			this._em = em;
			foreach (DiseaseGroup dg in this.GetMaster().GetList())
			{
				this._alGroup.Add(new DiseaseGroup(dg));
			}
			// The list box holds the same objects as _alGroup, so a rename through SelectedGroup
			// changes both.
			this._lbGroup.Items.AddRange(this._alGroup.ToArray());

			bool bEdit = (EditMode.Activity != em);
			this._tbName.Visible = bEdit;
			this._btnAddGroup.Visible = bEdit;
			this._btnRenameGroup.Visible = bEdit;
			this._btnDeleteGroup.Visible = bEdit;
			this._btnAddDisease.Visible = bEdit;
			this._btnDeleteDisease.Visible = bEdit;
			if (!bEdit)
			{
				// 選ぶだけなので、名前の欄とボタンの場所までグループの一覧を伸ばします
				this._lbGroup.Height = this._lbDisease.Bottom - this._lbGroup.Top;
			}
			switch (em)
			{
				case EditMode.Activity:
					this.Text = "傷病名グループの選択";
					break;
				case EditMode.UserDefined:
					this.Text = "傷病名グループマスター(ユーザー定義)";
					break;
				default:
					this.Text = "傷病名グループマスター";
					break;
			}
			// Selecting the first group raises SelectedIndexChanged, which fills the disease list
			// and the name box. With no groups, both stay empty.
			if (this._lbGroup.Items.Count > 0)
			{
				this._lbGroup.SelectedIndex = 0;
			}
		}

		private DiseaseGroupMaster GetMaster()
		{
			switch (this._em)
			{
				case EditMode.Activity:
					return MasterBase.CurrentActivityMaster.DiseaseGroupMaster;
				case EditMode.UserDefined:
					return MasterBase.Master.UserDefinedDiseaseGroup;
				default:
					return MasterBase.Master.DiseaseGroup;
			}
		}

		/// <summary>
		/// 選択されたグループ名です。選択がなければ空文字列です。
		/// </summary>
		public string GetSelectedGroup()
		{
			return this._lbGroup.SelectedItem != null ? this._lbGroup.SelectedItem.ToString() : "";
		}

		private DiseaseGroup SelectedGroup
		{
			// Only DiseaseGroup objects are ever added to _lbGroup, so the cast holds. It yields
			// null when nothing is selected.
			get { return (DiseaseGroup)this._lbGroup.SelectedItem; }
		}

		/// <summary>
		/// 選んだグループの傷病名を、コードと名前で並べます。
		/// </summary>
		private void ShowDiseaseList()
		{
			// BeginUpdate stops a repaint after each item while the list is rebuilt.
			this._lbDisease.BeginUpdate();
			this._lbDisease.Items.Clear();
			if (this.SelectedGroup != null)
			{
				foreach (int i in this.SelectedGroup.List)
				{
					MasterInfo mi = new MasterInfo();
					mi.CodeNumber = i;
					mi.Text = MasterBase.Master.GetBaseName(i);
					this._lbDisease.Items.Add(mi);
				}
				// When no group is selected, for example after the last one is deleted, the name
				// box keeps its old text.
				this._tbName.Text = this.SelectedGroup.Name;
			}
			this._lbDisease.EndUpdate();
		}

		/// <summary>
		/// 空でなく、ほかのグループと重ならない名前なら true です。
		/// </summary>
		private bool CheckName(string strName, DiseaseGroup dgSelf)
		{
			if ("" == strName)
			{
				Util.ShowErrorMessage("グループ名を入力して下さい。");
				return false;
			}
			foreach (DiseaseGroup dg in this._alGroup)
			{
				// dgSelf excludes the group being renamed, so its own name is not a clash. Adding
				// passes null, so every group is compared. The comparison is exact and
				// case-sensitive.
				if (dg != dgSelf && dg.Name == strName)
				{
					Util.ShowErrorMessage("「" + strName + "」は登録済みです。");
					return false;
				}
			}
			return true;
		}

		private bool IsRequired(DiseaseGroup dg)
		{
			// Protection applies only in General mode. A group named P in the user-defined master
			// can still be renamed or deleted.
			if (EditMode.General == this._em && Array.IndexOf(_strRequiredGroups, dg.Name) >= 0)
			{
				Util.ShowErrorMessage("「" + dg.Name + "」はプログラムが使うグループのため、削除や名前の変更はできません。");
				return true;
			}
			return false;
		}

		private void _lbGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ShowDiseaseList();
		}

		private void _lbGroup_DoubleClick(object sender, EventArgs e)
		{
			// A double-click closes the form only in Activity mode; in the editing modes it does
			// nothing.
			if (EditMode.Activity == this._em && this._lbGroup.SelectedItem != null)
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		private void _btnAddGroup_Click(object sender, EventArgs e)
		{
			string strName = this._tbName.Text.Trim();
			if (this.CheckName(strName, null))
			{
				DiseaseGroup dg = new DiseaseGroup();
				dg.Name = strName;
				// New groups are flagged UserDefined only when the user-defined master is being
				// edited.
				dg.UserDefined = (EditMode.UserDefined == this._em);
				this._alGroup.Add(dg);
				this._lbGroup.Items.Add(dg);
				// Selecting the new group fires SelectedIndexChanged, which shows its empty
				// disease list and its name.
				this._lbGroup.SelectedItem = dg;
			}
		}

		private void _btnRenameGroup_Click(object sender, EventArgs e)
		{
			DiseaseGroup dg = this.SelectedGroup;
			string strName = this._tbName.Text.Trim();
			// Short-circuit order matters. IsRequired checks the old name, and both it and
			// CheckName show their own error messages, so an unchanged name shows nothing.
			if (dg != null && dg.Name != strName && !this.IsRequired(dg) && this.CheckName(strName, dg))
			{
				dg.Name = strName;
				// ListBox は項目の文字列を覚えているので、置き直して表示を更新します
				int i = this._lbGroup.SelectedIndex;
				this._lbGroup.Items[i] = dg;
			}
		}

		private void _btnDeleteGroup_Click(object sender, EventArgs e)
		{
			DiseaseGroup dg = this.SelectedGroup;
			if (dg != null && !this.IsRequired(dg)
				&& DialogResult.Yes == MessageBox.Show("グループ「" + dg.Name + "」を削除します。よろしいですか？", Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
			{
				int i = this._lbGroup.SelectedIndex;
				this._alGroup.Remove(dg);
				this._lbGroup.Items.RemoveAt(i);
				// Keeping the index selects the following group, or the previous one when the last
				// was deleted. For example, deleting index 4 of 5 leaves 4 items and selects
				// Min(4, 3) = 3.
				this._lbGroup.SelectedIndex = Math.Min(i, this._lbGroup.Items.Count - 1);
				// When the list is empty, the disease list is refreshed explicitly so the deleted
				// group's diseases disappear.
				if (this._lbGroup.Items.Count == 0)
				{
					this.ShowDiseaseList();
				}
			}
		}

		/// <summary>
		/// グループにない傷病名(UserDefined ではユーザー定義の傷病名も)から選んで加えます。
		/// </summary>
		private void _btnAddDisease_Click(object sender, EventArgs e)
		{
			DiseaseGroup dg = this.SelectedGroup;
			if (dg == null)
			{
				Util.ShowErrorMessage("傷病名を加えるグループを選んで下さい。");
				return;
			}
			ArrayList list = new ArrayList();
			// The master list is copied into a new ArrayList so user-defined diseases can be
			// appended without altering the master's list.
			ArrayList alItems = new ArrayList(MasterBase.Master.Disease.GetList());
			if (EditMode.UserDefined == this._em)
			{
				alItems.AddRange(MasterBase.Master.UserDefinedDisease.GetList());
			}
			foreach (DiseaseItem di in alItems)
			{
				// Codes already in the group are left out, so this dialog cannot add a code twice.
				if (!dg.Contain(di.CodeNumber))
				{
					MasterInfo mi = new MasterInfo();
					mi.CodeNumber = di.CodeNumber;
					mi.Text = di.BaseName;
					list.Add(mi);
				}
			}
			AddDiseaseForm adf = new AddDiseaseForm(list.ToArray());
			if (DialogResult.OK == adf.ShowDialog())
			{
				foreach (MasterInfo mi in adf.CheckedItems)
				{
					// Codes go into the copied group's List, and ShowDiseaseList then rebuilds the
					// display in list order.
					dg.List.Add(mi.CodeNumber);
				}
				this.ShowDiseaseList();
			}
			adf.Dispose();
		}

		private void _btnDeleteDisease_Click(object sender, EventArgs e)
		{
			int i = this._lbDisease.SelectedIndex;
			if (this.SelectedGroup != null && i >= 0)
			{
				// ShowDiseaseList adds one item per code in List order, so the same index removes
				// the matching code from both.
				this.SelectedGroup.List.RemoveAt(i);
				this._lbDisease.Items.RemoveAt(i);
				this._lbDisease.SelectedIndex = Math.Min(i, this._lbDisease.Items.Count - 1);
			}
		}

		/// <summary>
		/// 編集したグループをマスターに戻して保存します。Activity は選ぶだけです。
		/// </summary>
		private void _btnOK_Click(object sender, EventArgs e)
		{
			// Activity returns without touching any master. The button's DialogResult still closes
			// the form with OK.
			if (EditMode.Activity == this._em)
			{
				return;
			}
			DiseaseGroupMaster dgm = this.GetMaster();
			// SetList replaces the master's groups with the edited copies, including added and
			// without deleted groups, before the file is written.
			dgm.SetList(this._alGroup);
			if (EditMode.UserDefined == this._em)
			{
				// The save path follows the mode: UserDefined writes the user-defined file, and
				// General writes the standard master file.
				dgm.SaveAs(UserDefinedFolder.DiseaseGroupPathName);
			}
			else
			{
				dgm.SaveAs(MasterFolder.DiseaseGroupPathName);
			}
		}

		private void InitializeComponent()
		{
			this._laGroup = new Label();
			this._lbGroup = new ListBox();
			this._tbName = new TextBox();
			this._btnAddGroup = new Button();
			this._btnRenameGroup = new Button();
			this._btnDeleteGroup = new Button();
			this._laDisease = new Label();
			this._lbDisease = new ListBox();
			this._btnAddDisease = new Button();
			this._btnDeleteDisease = new Button();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			// 
			// _laGroup
			// 
			this._laGroup.AutoSize = true;
			this._laGroup.Location = new Point(8, 8);
			this._laGroup.Name = "_laGroup";
			this._laGroup.TabIndex = 0;
			this._laGroup.Text = "グループ(&G):";
			// 
			// _lbGroup
			// 
			this._lbGroup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this._lbGroup.IntegralHeight = false;
			this._lbGroup.Location = new Point(8, 28);
			this._lbGroup.Name = "_lbGroup";
			this._lbGroup.Size = new Size(240, 290);
			this._lbGroup.TabIndex = 1;
			this._lbGroup.SelectedIndexChanged += new EventHandler(this._lbGroup_SelectedIndexChanged);
			this._lbGroup.DoubleClick += new EventHandler(this._lbGroup_DoubleClick);
			// 
			// _tbName
			// 
			this._tbName.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._tbName.ImeMode = ImeMode.On;
			this._tbName.Location = new Point(8, 326);
			this._tbName.Name = "_tbName";
			this._tbName.Size = new Size(240, 25);
			this._tbName.TabIndex = 2;
			// 
			// _btnAddGroup
			// 
			this._btnAddGroup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._btnAddGroup.AutoSize = true;
			this._btnAddGroup.Location = new Point(8, 357);
			this._btnAddGroup.Name = "_btnAddGroup";
			this._btnAddGroup.Size = new Size(72, 28);
			this._btnAddGroup.TabIndex = 3;
			this._btnAddGroup.Text = "追加(&A)";
			this._btnAddGroup.UseVisualStyleBackColor = true;
			this._btnAddGroup.Click += new EventHandler(this._btnAddGroup_Click);
			// 
			// _btnRenameGroup
			// 
			this._btnRenameGroup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._btnRenameGroup.AutoSize = true;
			this._btnRenameGroup.Location = new Point(84, 357);
			this._btnRenameGroup.Name = "_btnRenameGroup";
			this._btnRenameGroup.Size = new Size(88, 28);
			this._btnRenameGroup.TabIndex = 4;
			this._btnRenameGroup.Text = "名前変更(&R)";
			this._btnRenameGroup.UseVisualStyleBackColor = true;
			this._btnRenameGroup.Click += new EventHandler(this._btnRenameGroup_Click);
			// 
			// _btnDeleteGroup
			// 
			this._btnDeleteGroup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._btnDeleteGroup.AutoSize = true;
			this._btnDeleteGroup.Location = new Point(176, 357);
			this._btnDeleteGroup.Name = "_btnDeleteGroup";
			this._btnDeleteGroup.Size = new Size(72, 28);
			this._btnDeleteGroup.TabIndex = 5;
			this._btnDeleteGroup.Text = "削除(&D)";
			this._btnDeleteGroup.UseVisualStyleBackColor = true;
			this._btnDeleteGroup.Click += new EventHandler(this._btnDeleteGroup_Click);
			// 
			// _laDisease
			// 
			this._laDisease.AutoSize = true;
			this._laDisease.Location = new Point(260, 8);
			this._laDisease.Name = "_laDisease";
			this._laDisease.TabIndex = 6;
			this._laDisease.Text = "傷病名(&S):";
			// 
			// _lbDisease
			// 
			this._lbDisease.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lbDisease.IntegralHeight = false;
			this._lbDisease.Location = new Point(260, 28);
			this._lbDisease.Name = "_lbDisease";
			this._lbDisease.Size = new Size(320, 323);
			this._lbDisease.TabIndex = 7;
			// 
			// _btnAddDisease
			// 
			this._btnAddDisease.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._btnAddDisease.AutoSize = true;
			this._btnAddDisease.Location = new Point(260, 357);
			this._btnAddDisease.Name = "_btnAddDisease";
			this._btnAddDisease.Size = new Size(124, 28);
			this._btnAddDisease.TabIndex = 8;
			this._btnAddDisease.Text = "傷病名追加(&I)...";
			this._btnAddDisease.UseVisualStyleBackColor = true;
			this._btnAddDisease.Click += new EventHandler(this._btnAddDisease_Click);
			// 
			// _btnDeleteDisease
			// 
			this._btnDeleteDisease.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._btnDeleteDisease.AutoSize = true;
			this._btnDeleteDisease.Location = new Point(390, 357);
			this._btnDeleteDisease.Name = "_btnDeleteDisease";
			this._btnDeleteDisease.Size = new Size(112, 28);
			this._btnDeleteDisease.TabIndex = 9;
			this._btnDeleteDisease.Text = "傷病名削除(&E)";
			this._btnDeleteDisease.UseVisualStyleBackColor = true;
			this._btnDeleteDisease.Click += new EventHandler(this._btnDeleteDisease_Click);
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(421, 397);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new Size(75, 28);
			this._btnOK.TabIndex = 10;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			this._btnOK.Click += new EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(502, 397);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new Size(78, 28);
			this._btnCancel.TabIndex = 11;
			this._btnCancel.Text = "キャンセル";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// EditDiseaseGroupForm
			// 
			this.CancelButton = this._btnCancel;
			this.ClientSize = new Size(588, 433);
			this.Controls.Add(this._laGroup);
			this.Controls.Add(this._lbGroup);
			this.Controls.Add(this._tbName);
			this.Controls.Add(this._btnAddGroup);
			this.Controls.Add(this._btnRenameGroup);
			this.Controls.Add(this._btnDeleteGroup);
			this.Controls.Add(this._laDisease);
			this.Controls.Add(this._lbDisease);
			this.Controls.Add(this._btnAddDisease);
			this.Controls.Add(this._btnDeleteDisease);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.MinimumSize = new Size(500, 350);
			this.Name = "EditDiseaseGroupForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
