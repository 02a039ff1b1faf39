/*
 * Loads each saved ExclusiveConditionItem into a DependItem row in a top-down scrolling panel,
 * lets the user add or remove rows, and on OK writes one item per remaining row, in panel order,
 * through ExclusiveCondition.Save. Cancel closes without saving, because saving happens only in
 * the OK handler. The focused row is tracked through each row's Enter event so the delete button
 * knows its target.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 公費デフォルト設定です。公費負担者番号ごとの併用区分と負担の既定値を DependItem 一行ずつで編集し、
	/// OK で ExclusiveCondition に保存します。番号の空の行は保存時に捨てられます。削除は
	/// 入力中の行を消します。
	/// </summary>
	public class ExclusiveSettingForm : StandardForm
	{
		private FlowLayoutPanel _flp;
		private Button _btnAdd;
		private Button _btnDelete;
		private Button _btnOK;
		private Button _btnCancel;
		/// <summary>
		/// The row last entered; the delete button takes the focus away from it.
		/// </summary>
		private DependItem _diCurrent = null;

		public ExclusiveSettingForm()
		{
			InitializeComponent();
			foreach (ExclusiveConditionItem eci in ExclusiveCondition.GetItems())
			{
				this.AddItem(new DependItem(eci));
			}
		}

		private void AddItem(DependItem di)
		{
			// Wired for loaded and newly added rows alike, so any row the user clicks into becomes
			// the delete target.
			di.Enter += delegate { this._diCurrent = di; };
			this._flp.Controls.Add(di);
		}

		private void _btnAdd_Click(object sender, EventArgs e)
		{
			DependItem di = new DependItem();
			this.AddItem(di);
			this._flp.ScrollControlIntoView(di);
		}

		private void _btnDelete_Click(object sender, EventArgs e)
		{
			if (this._diCurrent == null)
			{
				Util.ShowErrorMessage("削除する公費負担者番号の行をクリックしてから削除してください。");
				return;
			}
			this._flp.Controls.Remove(this._diCurrent);
			this._diCurrent.Dispose();
			// Cleared so a second click on delete asks for a row again rather than removing a
			// disposed control.
			this._diCurrent = null;
		}

		private void _btnOK_Click(object sender, EventArgs e)
		{
			List<ExclusiveConditionItem> list = new List<ExclusiveConditionItem>();
			foreach (DependItem di in this._flp.Controls)
			{
				list.Add(di.GetItem());
			}
			ExclusiveCondition.Save(list.ToArray());
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this._flp = new FlowLayoutPanel();
			this._btnAdd = new Button();
			this._btnDelete = new Button();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(512, 440);
			this._flp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._flp.AutoScroll = true;
			this._flp.BorderStyle = BorderStyle.Fixed3D;
			this._flp.FlowDirection = FlowDirection.TopDown;
			this._flp.Location = new Point(8, 8);
			this._flp.Size = new Size(496, 392);
			this._flp.WrapContents = false;
			this._btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._btnAdd.Location = new Point(8, 406);
			this._btnAdd.Size = new Size(75, 27);
			this._btnAdd.Text = "追加";
			this._btnAdd.Click += new EventHandler(this._btnAdd_Click);
			this._btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._btnDelete.Location = new Point(89, 406);
			this._btnDelete.Size = new Size(75, 27);
			this._btnDelete.Text = "削除";
			this._btnDelete.Click += new EventHandler(this._btnDelete_Click);
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.Location = new Point(348, 406);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnOK.Click += new EventHandler(this._btnOK_Click);
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(429, 406);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._flp, this._btnAdd, this._btnDelete, this._btnOK, this._btnCancel });
			this.MinimizeBox = false;
			this.Name = "ExclusiveSettingForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "公費デフォルト設定";
			this.ResumeLayout(false);
		}
	}
}
