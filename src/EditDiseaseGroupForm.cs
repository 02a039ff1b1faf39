using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 傷病名グループの一覧です。Activity では選んだグループ名を GetSelectedGroup で返します。
	/// General と UserDefined はグループマスターの編集に使います。
	/// </summary>
	public class EditDiseaseGroupForm : StandardForm
	{
		public enum EditMode
		{
			General,
			Activity,
			UserDefined,
		}

		private ListBox _lb;
		private Button _btnOK;
		private Button _btnCancel;
		private EditMode _em;

		public EditDiseaseGroupForm(EditMode em)
		{
			InitializeComponent();
			this._em = em;
			foreach (DiseaseGroup dg in this.GetMaster().GetList())
			{
				this._lb.Items.Add(dg.Name);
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
			return this._lb.SelectedItem != null ? this._lb.SelectedItem.ToString() : "";
		}

		private void InitializeComponent()
		{
			this._lb = new ListBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this._lb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lb.IntegralHeight = false;
			this._lb.Location = new Point(8, 8);
			this._lb.Size = new Size(320, 320);
			this._lb.DoubleClick += delegate { if (this._lb.SelectedItem != null) this.DialogResult = DialogResult.OK; };
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(172, 336);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(253, 336);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new Size(336, 371);
			this.Controls.AddRange(new Control[] { this._lb, this._btnOK, this._btnCancel });
			this.MinimizeBox = false;
			this.Name = "EditDiseaseGroupForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "傷病名グループ";
			this.ResumeLayout(false);
		}
	}
}
