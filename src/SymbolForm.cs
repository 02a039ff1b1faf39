using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 保険者番号に複数の記号があるときに一つを選びます。
	/// </summary>
	public class SymbolForm : StandardForm
	{
		private ListBox _lb;
		private Button _btnOK;
		private Button _btnCancel;

		public SymbolForm(SymbolInfoCollection sic)
		{
			InitializeComponent();
			foreach (SymbolInfo si in sic)
			{
				this._lb.Items.Add(si.Exist ? si.Text : "(記号なし)");
			}
			if (this._lb.Items.Count > 0)
			{
				this._lb.SelectedIndex = 0;
			}
		}

		public int SelectedIndex
		{
			get { return this._lb.SelectedIndex; }
		}

		private void InitializeComponent()
		{
			this._lb = new ListBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(264, 248);
			this._lb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lb.IntegralHeight = false;
			this._lb.Location = new Point(8, 8);
			this._lb.Size = new Size(248, 200);
			this._lb.DoubleClick += delegate { this.DialogResult = DialogResult.OK; };
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(100, 214);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(181, 214);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._lb, this._btnOK, this._btnCancel });
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SymbolForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "記号選択";
			this.ResumeLayout(false);
		}
	}
}
