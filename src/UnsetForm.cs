using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 未来院請求可能患者の一覧です。行をダブルクリックすると OK で閉じ、PatientCodeNumber を返します。
	/// </summary>
	public class UnsetForm : StandardForm
	{
		private ListView _lv;
		private Button _btnClose;
		private ArrayList _al;
		private string _strCodeNumber;

		public UnsetForm(DateTime dtTarget, ArrayList al)
		{
			InitializeComponent();
			this._al = al;
			this.Text = "未来院請求可能患者一覧 (" + dtTarget.ToShortDateString() + ")";
			foreach (ArtificialSetListItem item in al)
			{
				this._lv.Items.Add(new ListViewItem(new string[] {
					item.CodeNumber, item.Name, item.ActivityName,
					item.ChargeDate.ToShortDateString(), item.SetDate.ToShortDateString() }));
			}
		}

		public int GetUnsetCount()
		{
			return this._al.Count;
		}

		public string PatientCodeNumber
		{
			get { return this._strCodeNumber; }
		}

		private void _lv_DoubleClick(object sender, EventArgs e)
		{
			if (this._lv.SelectedItems.Count == 1)
			{
				this._strCodeNumber = this._lv.SelectedItems[0].Text;
				this.DialogResult = DialogResult.OK;
			}
		}

		private void InitializeComponent()
		{
			this._lv = new ListView();
			this._btnClose = new Button();
			this.SuspendLayout();
			this._lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lv.Columns.Add("患者コード", 90);
			this._lv.Columns.Add("氏名", 120);
			this._lv.Columns.Add("行為", 200);
			this._lv.Columns.Add("請求日", 100);
			this._lv.Columns.Add("装着予定日", 100);
			this._lv.FullRowSelect = true;
			this._lv.HideSelection = false;
			this._lv.Location = new Point(8, 8);
			this._lv.MultiSelect = false;
			this._lv.Size = new Size(640, 360);
			this._lv.View = View.Details;
			this._lv.DoubleClick += new EventHandler(this._lv_DoubleClick);
			this._btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnClose.DialogResult = DialogResult.Cancel;
			this._btnClose.Location = new Point(573, 376);
			this._btnClose.Size = new Size(75, 27);
			this._btnClose.Text = "閉じる";
			this.CancelButton = this._btnClose;
			this.ClientSize = new Size(656, 411);
			this.Controls.Add(this._lv);
			this.Controls.Add(this._btnClose);
			this.MinimizeBox = false;
			this.Name = "UnsetForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
	}
}
