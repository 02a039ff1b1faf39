using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// チェック結果の一覧です。行をダブルクリックすると OK で閉じ、その患者コードを
	/// GetPatientCodeNumber で返します。フォームは保持され、患者の編集後に再表示されます。
	/// </summary>
	public class CheckForm : StandardForm
	{
		private ListView _lv;
		private Button _btnClose;
		private ArrayList _al;
		private string _strCodeNumber;

		public CheckForm(DateTime dtTarget, ArrayList al)
		{
			InitializeComponent();
			this._al = al;
			this.Text = "チェック結果 (" + dtTarget.ToString("yyyy/MM") + ")";
			foreach (CheckDetail cd in al)
			{
				ListViewItem lvi = new ListViewItem(new string[] { cd.CodeNumber, cd.Name, cd.Age.ToString(), "" });
				lvi.Tag = cd.CodeNumber;
				lvi.BackColor = SystemColors.Control;
				this._lv.Items.Add(lvi);
				foreach (object o in cd.ProfileErrorList)
				{
					this.AddError(cd.CodeNumber, o.ToString());
				}
				foreach (KarteCheckItem kci in cd.KarteErrorList)
				{
					this.AddError(cd.CodeNumber, (kci.Date.Ticks > 0 ? kci.Date.ToShortDateString() + " " : "") + kci.Message);
				}
			}
		}

		private void AddError(string strCodeNumber, string strMessage)
		{
			ListViewItem lvi = new ListViewItem(new string[] { "", "", "", strMessage });
			lvi.Tag = strCodeNumber;
			this._lv.Items.Add(lvi);
		}

		/// <summary>
		/// エラーのあった患者の数です。
		/// </summary>
		public int GetErrorCount()
		{
			return this._al.Count;
		}

		public string GetPatientCodeNumber()
		{
			return this._strCodeNumber;
		}

		private void _lv_DoubleClick(object sender, EventArgs e)
		{
			// 患者コードのない行(都道府県番号のエラーなど)では開きません
			if (this._lv.SelectedItems.Count == 1 && "" != (string)this._lv.SelectedItems[0].Tag)
			{
				this._strCodeNumber = (string)this._lv.SelectedItems[0].Tag;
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
			this._lv.Columns.Add("年齢", 40, HorizontalAlignment.Right);
			this._lv.Columns.Add("内容", 480);
			this._lv.FullRowSelect = true;
			this._lv.HideSelection = false;
			this._lv.Location = new Point(8, 8);
			this._lv.MultiSelect = false;
			this._lv.Size = new Size(760, 400);
			this._lv.View = View.Details;
			this._lv.DoubleClick += new EventHandler(this._lv_DoubleClick);
			this._btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnClose.DialogResult = DialogResult.Cancel;
			this._btnClose.Location = new Point(693, 416);
			this._btnClose.Size = new Size(75, 27);
			this._btnClose.Text = "閉じる";
			this.CancelButton = this._btnClose;
			this.ClientSize = new Size(776, 451);
			this.Controls.Add(this._lv);
			this.Controls.Add(this._btnClose);
			this.MinimizeBox = false;
			this.Name = "CheckForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
	}
}
