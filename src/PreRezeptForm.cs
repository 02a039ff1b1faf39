/*
 * Collects the claim month, the submit date and a list of late claims. Find loads one patient and
 * fills the month combo with candidates not yet listed. Add moves the chosen candidate into the
 * ListView, storing it in the row's Tag, and Delete drops the selected row. GetLatePatientList
 * reads back from those tags, so the ListView is the only store of chosen claims. OK refuses any
 * listed month that is not before TargetDate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// レセプト発行の診療年月、提出日と月遅れ請求の一覧です。月遅れ請求は患者コードで患者を呼び、
	/// 請求する月より前に診療のあった月と保険(Karte.GenerateRezeptTargetList)から選んで加えます。
	/// </summary>
	public class PreRezeptForm : StandardForm
	{
		private Label _laTarget;
		private DateTimePicker _dtpTarget;
		private Label _laSubmit;
		private DateTimePicker _dtpSubmit;
		private GroupBox _gbLate;
		private Label _laCodeNumber;
		private TextBox _tbCodeNumber;
		private Button _btnFind;
		private Label _laName;
		private Label _laMonth;
		private ComboBox _coMonth;
		private Button _btnAdd;
		private ListView _lv;
		private ColumnHeader _chCodeNumber;
		private ColumnHeader _chName;
		private ColumnHeader _chMonth;
		private ColumnHeader _chInsurance;
		private ColumnHeader _chInsuranceNumber;
		private Button _btnDelete;
		private Button _btnOK;
		private Button _btnCancel;
		private PatientSubItem _subitem;

		/// <summary>
		/// 候補の月の表示です。
		/// </summary>
		private class LateItem
		{
			/// <summary>
			/// Name is the patient name read during Find, shown in the list row beside the item's
			/// fields.
			/// </summary>
			public RezeptTargetDateItem Item;
			public string Name;

			public override string ToString()
			{
				// This is the text the month combo shows: month, insurance type and insurer
				// number, separated by spaces.
				return this.Item.TargetDate.ToString("yyyy年M月") + " " + this.Item.InsuranceType + " " + this.Item.InsuranceNumber;
			}
		}

		public PreRezeptForm(PatientSubItem subitem)
		{
			InitializeComponent();
			this._subitem = subitem;
			// 通常は前月分を当月に提出します
			this._dtpTarget.Value = Global.Today.AddMonths(-1);
			this._dtpSubmit.Value = Global.Today;
		}

		/// <summary>診療年月(その月の1日)です。</summary>
		public DateTime TargetDate
		{
			get { return new DateTime(this._dtpTarget.Value.Year, this._dtpTarget.Value.Month, 1); }
		}

		public DateTime SubmitDate
		{
			get { return this._dtpSubmit.Value.Date; }
		}

		/// <summary>
		/// 一覧に加えた月遅れ請求です。
		/// </summary>
		public List<RezeptTargetDateItem> GetLatePatientList()
		{
			List<RezeptTargetDateItem> list = new List<RezeptTargetDateItem>();
			foreach (ListViewItem lvi in this._lv.Items)
			{
				list.Add(((LateItem)lvi.Tag).Item);
			}
			return list;
		}

		private bool Listed(RezeptTargetDateItem rtdi)
		{
			// A duplicate is one with the same code, profile index, year and month; the day is
			// ignored. The list is rebuilt from the ListView on each call.
			foreach (RezeptTargetDateItem item in this.GetLatePatientList())
			{
				if (item.CodeNumber == rtdi.CodeNumber && item.ProfileIndex == rtdi.ProfileIndex
					&& item.TargetDate.Year == rtdi.TargetDate.Year && item.TargetDate.Month == rtdi.TargetDate.Month)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 患者を読み、請求する月より前の診療月を候補にします。
		/// </summary>
		private void _btnFind_Click(object sender, EventArgs e)
		{
			string strCodeNumber = this._tbCodeNumber.Text.Trim();
			this._coMonth.Items.Clear();
			this._laName.Text = "";
			// The combo and name are cleared first, so a failed search leaves nothing of the
			// previous patient that could be added. An empty code is rejected without asking
			// HasCodeNumber.
			if ("" == strCodeNumber || !this._subitem.HasCodeNumber(strCodeNumber))
			{
				Util.ShowErrorMessage("患者コード「" + strCodeNumber + "」の患者は登録されていません。");
				return;
			}
			PatientData pd = new PatientData();
			if (PatientFileLoadResult.OK != pd.Load(strCodeNumber, false) || PatientEditState.Edit != pd.EditState)
			{
				Util.ShowErrorMessage("患者コード「" + strCodeNumber + "」の患者を読み込めませんでした。");
				return;
			}
			pd.Karte.PatientCodeNumber = strCodeNumber;
			string strName = pd.Karte.Profiles.GetProfileItemString("Name", Global.Now);
			this._laName.Text = strName;
			// Candidates already in the list are skipped, so a new search cannot offer the same
			// month and insurance twice.
			foreach (RezeptTargetDateItem rtdi in pd.Karte.GenerateRezeptTargetList(this.TargetDate))
			{
				if (!this.Listed(rtdi))
				{
					LateItem li = new LateItem();
					li.Item = rtdi;
					li.Name = strName;
					this._coMonth.Items.Add(li);
				}
			}
			if (this._coMonth.Items.Count == 0)
			{
				Util.ShowErrorMessage(strName + "さんには、" + this.TargetDate.ToString("yyyy年M月") + "より前に月遅れ請求できる診療月がありません。");
				return;
			}
			this._coMonth.SelectedIndex = 0;
			this._coMonth.Focus();
		}

		private void _btnAdd_Click(object sender, EventArgs e)
		{
			LateItem li = this._coMonth.SelectedItem as LateItem;
			if (li == null)
			{
				Util.ShowErrorMessage("患者を呼び出して、月遅れ請求する診療年月を選んで下さい。");
				return;
			}
			ListViewItem lvi = new ListViewItem(new string[] {
				li.Item.CodeNumber, li.Name, li.Item.TargetDate.ToString("yyyy年M月"), li.Item.InsuranceType, li.Item.InsuranceNumber });
			lvi.Tag = li;
			this._lv.Items.Add(lvi);
			// Removing the added candidate from the combo stops it being added twice from the
			// current search, and the next candidate is preselected.
			this._coMonth.Items.Remove(li);
			if (this._coMonth.Items.Count > 0)
			{
				this._coMonth.SelectedIndex = 0;
			}
		}

		private void _btnDelete_Click(object sender, EventArgs e)
		{
			// MultiSelect is off, so at most one row is selected; with none selected, nothing
			// happens.
			if (this._lv.SelectedItems.Count == 1)
			{
				this._lv.Items.Remove(this._lv.SelectedItems[0]);
			}
		}

		/// <summary>
		/// 月遅れ請求は請求する月より前の月に限ります(月を選んだ後で診療年月を変えた場合)。
		/// </summary>
		private void _btnOK_Click(object sender, EventArgs e)
		{
			foreach (RezeptTargetDateItem rtdi in this.GetLatePatientList())
			{
				// The check is repeated here because the claim month can be changed after
				// candidates were found. For example, with the claim month set to March 1, a
				// listed item dated March 1 or later is refused.
				if (rtdi.TargetDate >= this.TargetDate)
				{
					Util.ShowErrorMessage("月遅れ請求の診療年月(" + rtdi.CodeNumber + " " + rtdi.TargetDate.ToString("yyyy年M月") + ")は、" + this.TargetDate.ToString("yyyy年M月") + "より前にして下さい。");
					return;
				}
			}
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this._laTarget = new Label();
			this._dtpTarget = new DateTimePicker();
			this._laSubmit = new Label();
			this._dtpSubmit = new DateTimePicker();
			this._gbLate = new GroupBox();
			this._laCodeNumber = new Label();
			this._tbCodeNumber = new TextBox();
			this._btnFind = new Button();
			this._laName = new Label();
			this._laMonth = new Label();
			this._coMonth = new ComboBox();
			this._btnAdd = new Button();
			this._lv = new ListView();
			this._chCodeNumber = new ColumnHeader();
			this._chName = new ColumnHeader();
			this._chMonth = new ColumnHeader();
			this._chInsurance = new ColumnHeader();
			this._chInsuranceNumber = new ColumnHeader();
			this._btnDelete = new Button();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this._gbLate.SuspendLayout();
			this.SuspendLayout();
			// 
			// _laTarget
			// 
			this._laTarget.AutoSize = true;
			this._laTarget.Location = new Point(12, 15);
			this._laTarget.Name = "_laTarget";
			this._laTarget.Text = "診療年月(&T):";
			// 
			// _dtpTarget
			// 
			this._dtpTarget.CustomFormat = "yyyy年M月";
			this._dtpTarget.Format = DateTimePickerFormat.Custom;
			this._dtpTarget.Location = new Point(110, 12);
			this._dtpTarget.Name = "_dtpTarget";
			this._dtpTarget.Size = new Size(140, 25);
			this._dtpTarget.TabIndex = 0;
			// 
			// _laSubmit
			// 
			this._laSubmit.AutoSize = true;
			this._laSubmit.Location = new Point(12, 47);
			this._laSubmit.Name = "_laSubmit";
			this._laSubmit.Text = "提出日(&S):";
			// 
			// _dtpSubmit
			// 
			this._dtpSubmit.Location = new Point(110, 44);
			this._dtpSubmit.Name = "_dtpSubmit";
			this._dtpSubmit.Size = new Size(180, 25);
			this._dtpSubmit.TabIndex = 1;
			// 
			// _gbLate
			// 
			this._gbLate.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._gbLate.Controls.Add(this._laCodeNumber);
			this._gbLate.Controls.Add(this._tbCodeNumber);
			this._gbLate.Controls.Add(this._btnFind);
			this._gbLate.Controls.Add(this._laName);
			this._gbLate.Controls.Add(this._laMonth);
			this._gbLate.Controls.Add(this._coMonth);
			this._gbLate.Controls.Add(this._btnAdd);
			this._gbLate.Controls.Add(this._lv);
			this._gbLate.Controls.Add(this._btnDelete);
			this._gbLate.FlatStyle = FlatStyle.System;
			this._gbLate.Location = new Point(8, 80);
			this._gbLate.Name = "_gbLate";
			this._gbLate.Size = new Size(520, 290);
			this._gbLate.TabIndex = 2;
			this._gbLate.TabStop = false;
			this._gbLate.Text = "月遅れ請求";
			// 
			// _laCodeNumber
			// 
			this._laCodeNumber.AutoSize = true;
			this._laCodeNumber.Location = new Point(12, 27);
			this._laCodeNumber.Name = "_laCodeNumber";
			this._laCodeNumber.Text = "患者コード(&C):";
			// 
			// _tbCodeNumber
			// 
			this._tbCodeNumber.ImeMode = ImeMode.Disable;
			this._tbCodeNumber.Location = new Point(110, 24);
			this._tbCodeNumber.Name = "_tbCodeNumber";
			this._tbCodeNumber.Size = new Size(100, 25);
			this._tbCodeNumber.TabIndex = 0;
			// 
			// _btnFind
			// 
			this._btnFind.AutoSize = true;
			this._btnFind.Location = new Point(216, 22);
			this._btnFind.Name = "_btnFind";
			this._btnFind.Size = new Size(75, 28);
			this._btnFind.TabIndex = 1;
			this._btnFind.Text = "呼出(&F)";
			this._btnFind.UseVisualStyleBackColor = true;
			this._btnFind.Click += new EventHandler(this._btnFind_Click);
			// 
			// _laName
			// 
			this._laName.AutoSize = true;
			this._laName.Location = new Point(300, 27);
			this._laName.Name = "_laName";
			// 
			// _laMonth
			// 
			this._laMonth.AutoSize = true;
			this._laMonth.Location = new Point(12, 61);
			this._laMonth.Name = "_laMonth";
			this._laMonth.Text = "診療年月(&M):";
			// 
			// _coMonth
			// 
			this._coMonth.DropDownStyle = ComboBoxStyle.DropDownList;
			this._coMonth.Location = new Point(110, 58);
			this._coMonth.Name = "_coMonth";
			this._coMonth.Size = new Size(300, 25);
			this._coMonth.TabIndex = 2;
			// 
			// _btnAdd
			// 
			this._btnAdd.AutoSize = true;
			this._btnAdd.Location = new Point(416, 56);
			this._btnAdd.Name = "_btnAdd";
			this._btnAdd.Size = new Size(92, 28);
			this._btnAdd.TabIndex = 3;
			this._btnAdd.Text = "追加(&A)";
			this._btnAdd.UseVisualStyleBackColor = true;
			this._btnAdd.Click += new EventHandler(this._btnAdd_Click);
			// 
			// _lv
			// 
			this._lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lv.Columns.AddRange(new ColumnHeader[] {
			this._chCodeNumber,
			this._chName,
			this._chMonth,
			this._chInsurance,
			this._chInsuranceNumber});
			this._lv.FullRowSelect = true;
			this._lv.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this._lv.HideSelection = false;
			this._lv.Location = new Point(12, 92);
			this._lv.MultiSelect = false;
			this._lv.Name = "_lv";
			this._lv.Size = new Size(496, 152);
			this._lv.TabIndex = 4;
			this._lv.UseCompatibleStateImageBehavior = false;
			this._lv.View = View.Details;
			// 
			// _chCodeNumber
			// 
			this._chCodeNumber.Text = "患者コード";
			this._chCodeNumber.Width = 80;
			// 
			// _chName
			// 
			this._chName.Text = "氏名";
			this._chName.Width = 120;
			// 
			// _chMonth
			// 
			this._chMonth.Text = "診療年月";
			this._chMonth.Width = 90;
			// 
			// _chInsurance
			// 
			this._chInsurance.Text = "保険";
			this._chInsurance.Width = 80;
			// 
			// _chInsuranceNumber
			// 
			this._chInsuranceNumber.Text = "保険者番号";
			this._chInsuranceNumber.Width = 100;
			// 
			// _btnDelete
			// 
			this._btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnDelete.AutoSize = true;
			this._btnDelete.Location = new Point(416, 250);
			this._btnDelete.Name = "_btnDelete";
			this._btnDelete.Size = new Size(92, 28);
			this._btnDelete.TabIndex = 5;
			this._btnDelete.Text = "削除(&D)";
			this._btnDelete.UseVisualStyleBackColor = true;
			this._btnDelete.Click += new EventHandler(this._btnDelete_Click);
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.AutoSize = true;
			this._btnOK.Location = new Point(369, 380);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new Size(75, 28);
			this._btnOK.TabIndex = 3;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			this._btnOK.Click += new EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(450, 380);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new Size(78, 28);
			this._btnCancel.TabIndex = 4;
			this._btnCancel.Text = "キャンセル";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// PreRezeptForm
			// 
			this.CancelButton = this._btnCancel;
			this.ClientSize = new Size(536, 418);
			this.Controls.Add(this._laTarget);
			this.Controls.Add(this._dtpTarget);
			this.Controls.Add(this._laSubmit);
			this.Controls.Add(this._dtpSubmit);
			this.Controls.Add(this._gbLate);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreRezeptForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "レセプト発行";
			this._gbLate.ResumeLayout(false);
			this._gbLate.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
