/*
 * Lets the user pick one treatment from the treatment master. SetList runs once at load and caches
 * the eligible items in _lti. ShowList rebuilds the list view from that cache on every change to
 * the filter box, so filtering never reads the master again. OK is enabled only while exactly one
 * row is selected, and CodeNumber reads the code from that row's Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 部位だけを登録するときに算定する処置を、処置マスターから自由に一つ選びます。基本診療料は
	/// 選べません。訪問歯科衛生指導料は許されるときだけ出します。名前の一部で絞り込めます。
	/// </summary>
	public class FreeTreatmentChoiceForm : StandardForm
	{
		private Label _laFind;
		private TextBox _tbFind;
		private ListView _lv;
		private Button _btnOK;
		private Button _btnCancel;
		private bool _bAllowHygienistHouseCallFee;
		private DateTime _dt;
		private List<TreatmentItem> _lti = new List<TreatmentItem>();

		public FreeTreatmentChoiceForm(bool bAllowHygienistHouseCallFee, DateTime dt)
		{
			InitializeComponent();
			this._bAllowHygienistHouseCallFee = bAllowHygienistHouseCallFee;
			this._dt = dt;
		}

		/// <summary>選ばれた処置のコード番号です。選択がなければ 0 です。</summary>
		public int CodeNumber
		{
			get
			{
				return this._lv.SelectedItems.Count == 1 ? ((TreatmentItem)this._lv.SelectedItems[0].Tag).CodeNumber : 0;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The list is built here rather than in the constructor, because the constructor sets
			// _bAllowHygienistHouseCallFee and _dt only after InitializeComponent has run.
			this.SetList();
		}

		/// <summary>
		/// 候補の処置(TreatmentItem)を集めて _lv に並べます。
		/// </summary>
		private void SetList()
		{
			this._lti.Clear();
			foreach (TreatmentItem ti in MasterBase.Master.Treatment.GetList())
			{
				if (ti.Disabled || GlobalMethod.IsFeeItem(ti.CodeNumber))
				{
					continue;
				}
				if (GlobalMethod.IsHygienistHouseCallFee(ti.CodeNumber) && !this._bAllowHygienistHouseCallFee)
				{
					continue;
				}
				if (ti.GetName(this._dt, MasterName.Base) == "")
				{
					continue;
				}
				this._lti.Add(ti);
			}
			this.ShowList();
		}

		/// <summary>
		/// 絞り込みの文字列を名前に含む候補だけを表示します。
		/// </summary>
		private void ShowList()
		{
			string strFind = this._tbFind.Text.Trim();
			this._lv.BeginUpdate();
			this._lv.Items.Clear();
			foreach (TreatmentItem ti in this._lti)
			{
				string strName = ti.GetName(this._dt, MasterName.Base);
				// Plain substring match on the name as of _dt; a filter that is empty after
				// trimming shows every cached item.
				if (strFind == "" || strName.IndexOf(strFind) >= 0)
				{
					ListViewItem lvi = new ListViewItem(new string[] { ti.CodeNumber.ToString(), strName, ti.GetScore(this._dt, AdditionalType.None).ToString() });
					lvi.Tag = ti;
					this._lv.Items.Add(lvi);
				}
			}
			this._lv.EndUpdate();
		}

		private void InitializeComponent()
		{
			this._laFind = new Label();
			this._tbFind = new TextBox();
			this._lv = new ListView();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(440, 360);
			this._laFind.AutoSize = true;
			this._laFind.Location = new Point(8, 11);
			this._laFind.Text = "絞り込み(&F):";
			this._tbFind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._tbFind.Location = new Point(96, 8);
			this._tbFind.Size = new Size(336, 19);
			this._tbFind.TabIndex = 0;
			this._tbFind.TextChanged += delegate { this.ShowList(); };
			this._lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lv.Columns.Add("コード", 60, HorizontalAlignment.Right);
			this._lv.Columns.Add("名称", 280);
			this._lv.Columns.Add("点数", 60, HorizontalAlignment.Right);
			this._lv.FullRowSelect = true;
			this._lv.HideSelection = false;
			this._lv.Location = new Point(8, 34);
			this._lv.MultiSelect = false;
			this._lv.Size = new Size(424, 284);
			this._lv.TabIndex = 1;
			this._lv.View = View.Details;
			this._lv.DoubleClick += delegate { if (this._lv.SelectedItems.Count == 1) this.DialogResult = DialogResult.OK; };
			// 処置を選ぶまで OK は押せません
			this._lv.SelectedIndexChanged += delegate { this._btnOK.Enabled = this._lv.SelectedItems.Count == 1; };
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Enabled = false;
			this._btnOK.Location = new Point(276, 326);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "OK";
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(357, 326);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.TabIndex = 3;
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._laFind, this._tbFind, this._lv, this._btnOK, this._btnCancel });
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FreeTreatmentChoiceForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "処置の選択";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
