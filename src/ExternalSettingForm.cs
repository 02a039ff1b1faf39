/*
 * Lists the saved external program settings in a four-column ListView and rebuilds it from
 * ExternalProgramSettingUtil.GetList after every add, edit or delete. Row positions in the view
 * serve directly as indexes into that list, so the view must be filled in the order GetList
 * returns. Add and edit open ExternalProgramRoleForm and store its Role only when it returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 外部プログラム設定です。患者の保存ごとに CSV を書き出す外部プログラムを追加、編集、削除します。
	/// 一件の編集は ExternalProgramRoleForm で、一覧は ExternalProgramSettingUtil がその都度
	/// userdefined\eprole.xml に保存します。
	/// </summary>
	public class ExternalSettingForm : StandardForm
	{
		private ListView _lv;
		private Button _btnAdd;
		private Button _btnEdit;
		private Button _btnDelete;
		private Button _btnClose;

		public ExternalSettingForm()
		{
			InitializeComponent();
			this.SetList();
		}

		private void SetList()
		{
			this._lv.Items.Clear();
			foreach (ExternalProgramRole epr in ExternalProgramSettingUtil.GetList())
			{
				this._lv.Items.Add(new ListViewItem(new string[] { epr.CompanyName, epr.ProgramName, epr.FolderPath, epr.GetColumnName() }));
			}
		}

		private void _btnAdd_Click(object sender, EventArgs e)
		{
			ExternalProgramRoleForm f = new ExternalProgramRoleForm(new ExternalProgramRole());
			if (DialogResult.OK == f.ShowDialog())
			{
				ExternalProgramSettingUtil.AddNew(f.Role);
				this.SetList();
			}
		}

		private void _btnEdit_Click(object sender, EventArgs e)
		{
			// Also runs on double-click; with no row selected nothing happens.
			if (this._lv.SelectedIndices.Count == 1)
			{
				int i = this._lv.SelectedIndices[0];
				ExternalProgramRoleForm f = new ExternalProgramRoleForm(ExternalProgramSettingUtil.GetList()[i]);
				if (DialogResult.OK == f.ShowDialog())
				{
					ExternalProgramSettingUtil.SetExternalProgramSetting(i, f.Role);
					this.SetList();
				}
			}
		}

		private void _btnDelete_Click(object sender, EventArgs e)
		{
			// Deletion asks first, with No as the default button so Enter alone does not delete.
			if (this._lv.SelectedIndices.Count == 1
				&& DialogResult.Yes == MessageBox.Show("選択された外部プログラムの設定を削除します。よろしいですか？", Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
			{
				ExternalProgramSettingUtil.RemoveAt(this._lv.SelectedIndices[0]);
				this.SetList();
			}
		}

		private void InitializeComponent()
		{
			this._lv = new ListView();
			this._btnAdd = new Button();
			this._btnEdit = new Button();
			this._btnDelete = new Button();
			this._btnClose = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(560, 300);
			this._lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lv.Columns.Add("会社名", 100);
			this._lv.Columns.Add("プログラム名", 120);
			this._lv.Columns.Add("出力先", 160);
			this._lv.Columns.Add("項目", 160);
			this._lv.FullRowSelect = true;
			this._lv.HideSelection = false;
			this._lv.Location = new Point(8, 8);
			this._lv.MultiSelect = false;
			this._lv.Size = new Size(544, 252);
			this._lv.View = View.Details;
			this._lv.DoubleClick += new EventHandler(this._btnEdit_Click);
			this._btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._btnAdd.Location = new Point(8, 266);
			this._btnAdd.Size = new Size(75, 27);
			this._btnAdd.Text = "追加(&A)...";
			this._btnAdd.Click += new EventHandler(this._btnAdd_Click);
			this._btnEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._btnEdit.Location = new Point(89, 266);
			this._btnEdit.Size = new Size(75, 27);
			this._btnEdit.Text = "編集(&E)...";
			this._btnEdit.Click += new EventHandler(this._btnEdit_Click);
			this._btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._btnDelete.Location = new Point(170, 266);
			this._btnDelete.Size = new Size(75, 27);
			this._btnDelete.Text = "削除(&D)";
			this._btnDelete.Click += new EventHandler(this._btnDelete_Click);
			this._btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnClose.DialogResult = DialogResult.Cancel;
			this._btnClose.Location = new Point(477, 266);
			this._btnClose.Size = new Size(75, 27);
			this._btnClose.Text = "閉じる";
			this.CancelButton = this._btnClose;
			this.Controls.AddRange(new Control[] { this._lv, this._btnAdd, this._btnEdit, this._btnDelete, this._btnClose });
			this.MinimizeBox = false;
			this.Name = "ExternalSettingForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "外部プログラム設定";
			this.ResumeLayout(false);
		}
	}
}
