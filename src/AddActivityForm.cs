using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 連鎖させる行為を一覧から選びます。CheckedItems はチェックされた行為名(string)です。
	/// </summary>
	public class AddActivityForm : StandardForm
	{
		private CheckedListBox _lb;
		private Button _btnOK;
		private Button _btnCancel;

		public AddActivityForm(object[] items)
		{
			InitializeComponent();
			this._lb.Items.AddRange(items);
		}

		public ArrayList CheckedItems
		{
			get
			{
				ArrayList al = new ArrayList();
				foreach (object o in this._lb.CheckedItems)
				{
					al.Add(o.ToString());
				}
				return al;
			}
		}

		private void InitializeComponent()
		{
			this._lb = new CheckedListBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(320, 360);
			this._lb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lb.CheckOnClick = true;
			this._lb.IntegralHeight = false;
			this._lb.Location = new Point(8, 8);
			this._lb.Size = new Size(304, 312);
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(156, 326);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(237, 326);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._lb, this._btnOK, this._btnCancel });
			this.MinimizeBox = false;
			this.Name = "AddActivityForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "行為の追加";
			this.ResumeLayout(false);
		}
	}
}
