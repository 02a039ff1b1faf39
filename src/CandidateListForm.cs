/*
 * Lists the given TreatmentItem entries with code, name and score as of the given date, and
 * preselects the first entry whose code matches the given one.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 入力したコードや点数に当てはまる処置の候補から一つを選びます。GetCandidate は
	/// 渡された一覧の要素そのものを返します。
	/// </summary>
	public class CandidateListForm : StandardForm
	{
		private Label _la;
		private ListView _lv;
		private Button _btnOK;
		private Button _btnCancel;

		public CandidateListForm(ArrayList alScore, int iCodeNumber, string strText, DateTime dt)
		{
			InitializeComponent();
			this._la.Text = "「" + strText + "」の候補";
			bool bSelected = false;
			foreach (TreatmentItem ti in alScore)
			{
				ListViewItem lvi = new ListViewItem(new string[] { ti.CodeNumber.ToString(), ti.GetName(dt, MasterName.Base), ti.GetScore(dt, AdditionalType.None).ToString() });
				// The Tag holds the item itself, so GetCandidate can hand it back without a
				// lookup.
				lvi.Tag = ti;
				this._lv.Items.Add(lvi);
				// Only the first matching code is selected. With no match, OK stays disabled until
				// the user picks a row.
				if (ti.CodeNumber == iCodeNumber && !bSelected)
				{
					bSelected = true;
					lvi.Selected = true;
					lvi.Focused = true;
				}
			}
			// This sets OK from the match found above, because the SelectedIndexChanged handler
			// may not have enabled it yet.
			this._btnOK.Enabled = bSelected;
		}

		/// <summary>選ばれた候補です。選択がなければ null です。</summary>
		public TreatmentItem GetCandidate()
		{
			return this._lv.SelectedItems.Count == 1 ? (TreatmentItem)this._lv.SelectedItems[0].Tag : null;
		}

		private void InitializeComponent()
		{
			this._la = new Label();
			this._lv = new ListView();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(440, 320);
			this._la.AutoSize = true;
			this._la.Location = new Point(8, 8);
			this._lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lv.Columns.Add("コード", 60, HorizontalAlignment.Right);
			this._lv.Columns.Add("名称", 280);
			this._lv.Columns.Add("点数", 60, HorizontalAlignment.Right);
			this._lv.FullRowSelect = true;
			this._lv.HideSelection = false;
			this._lv.Location = new Point(8, 28);
			this._lv.MultiSelect = false;
			this._lv.Size = new Size(424, 250);
			this._lv.View = View.Details;
			this._lv.DoubleClick += delegate { if (this._lv.SelectedItems.Count == 1) this.DialogResult = DialogResult.OK; };
			// 呼び出し側は選ばれた候補を必ず使うので、候補を選ぶまで OK は押せません
			this._lv.SelectedIndexChanged += delegate { this._btnOK.Enabled = this._lv.SelectedItems.Count == 1; };
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Enabled = false;
			this._btnOK.Location = new Point(276, 286);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(357, 286);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._la, this._lv, this._btnOK, this._btnCancel });
			this.MinimizeBox = false;
			this.Name = "CandidateListForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "処置の候補";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
