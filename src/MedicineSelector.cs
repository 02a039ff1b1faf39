/*
 * Lets the user choose drugs from the clinic's medicine master as one row per drug. Call
 * SetCheckedItems before the form loads, because OnLoad builds the rows once. It matches those
 * records to master rows, checks them and appends unmatched ones at the end. The Last button can
 * re-check rows from the patient's previous visit. After OK, GetCheckedItems returns copies in row
 * order. OnFormClosed copies the checked rows' quantities and dosage back into their master
 * records.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 医院薬剤マスターから薬剤を選びます(院内投薬、院外処方せん、特定薬剤、歯周特定薬剤)。
	/// 一行が一つの MedicineItem で、各行は記録の写しを編集します。SetCheckedItems で渡した記録
	/// (カルテの薬剤)はその数量や用法でチェック済みの行になります。OK ではチェックした行の数量・
	/// 日数・用法をマスターの記録にも書き戻し、次回の既定にします(呼び出し側が SaveMedicine で保存します)。
	/// </summary>
	public class MedicineSelector : StandardForm
	{
		private FlowLayoutPanel _flp;
		private CheckBox _cbMedicineInfo;
		private CheckBox _cbOlderMedicineInfo;
		private CheckBox _cbCommonName;
		private CheckBox _cbIgnorePrescribeFee;
		private Button _btnLast;
		private Button _btnOK;
		private Button _btnCancel;
		private MedicineClassify _mc;
		private bool _bPrescription;
		private DateTime _dt;
		private Karte _karte;
		/// <summary>
		/// Starts empty so OnLoad also works when SetCheckedItems is never called.
		/// </summary>
		private MedicineRecordBaseCollection _mrbcChecked = new MedicineRecordBaseCollection();
		/// <summary>行ごとの、元になったマスターの記録(マスターにない記録の行は入りません)</summary>
		private Dictionary<MedicineItem, MedicineRecord> _dicMaster = new Dictionary<MedicineItem, MedicineRecord>();

		/// <param name="mc">Internal は院内投薬・院外処方せん(内服・頓服・外用)、Special は特定薬剤、Perio は歯周特定薬剤、None はすべて</param>
		/// <param name="bHospital">院内投薬では「処方料なし」も選べます</param>
		/// <param name="bPrescription">院外処方せん: 一般名の薬剤と一般名処方、変更不可を出します</param>
		/// <param name="karte">null のこともあります。あれば「前回」でその患者の前回の薬剤を選べます</param>
		public MedicineSelector(MedicineClassify mc, bool bHospital, bool bPrescription, DateTime dt, Karte karte)
		{
			InitializeComponent();
			this._mc = mc;
			this._bPrescription = bPrescription;
			this._dt = dt;
			this._karte = karte;

			// bDose is false whenever bPrescription is true. The drug-information boxes and the
			// generic-name box therefore never show together, although they share the same
			// bottom-left position.
			bool bDose = MedicineClassify.Internal == mc && !bPrescription;
			if (bPrescription)
			{
				this.Text = "院外処方せん";
			}
			else if (bDose)
			{
				this.Text = "院内投薬";
			}
			else if (MedicineClassify.Special == mc)
			{
				this.Text = "特定薬剤";
			}
			else if (MedicineClassify.Perio == mc)
			{
				this.Text = "歯周特定薬剤";
			}
			else
			{
				this.Text = "薬剤の選択";
			}
			// Falls back to the literal label when the treatment master has no item for the code.
			this._cbMedicineInfo.Text = GetTreatmentName(222, "薬剤情報提供料");
			this._cbOlderMedicineInfo.Text = GetTreatmentName(254, "手帳記載加算");
			// 薬剤情報提供料は院内投薬だけ、処方料なしは院内投薬を直接入力するときだけです
			this._cbMedicineInfo.Visible = this._cbOlderMedicineInfo.Visible = bDose;
			this._cbIgnorePrescribeFee.Visible = bDose && bHospital;
			this._cbCommonName.Visible = bPrescription;
			this._btnLast.Visible = karte != null;
			// Stays disabled until the drug-information box is checked; the CheckedChanged handler
			// in InitializeComponent enables it.
			this._cbOlderMedicineInfo.Enabled = false;
		}

		/// <summary>薬剤情報提供料を算定する</summary>
		public bool MedicineInfo
		{
			get { return this._cbMedicineInfo.Checked; }
			set { this._cbMedicineInfo.Checked = value; }
		}

		/// <summary>薬剤情報提供料に加える加算(254)。薬剤情報提供料を算定するときだけ選べます</summary>
		public bool OlderMedicineInfo
		{
			get { return this._cbOlderMedicineInfo.Checked; }
			set { this._cbOlderMedicineInfo.Checked = value; }
		}

		/// <summary>一般名処方</summary>
		public bool CommonName
		{
			get { return this._cbCommonName.Checked; }
			set { this._cbCommonName.Checked = value; }
		}

		/// <summary>処方料・調剤料を算定しない(処置に使った薬剤として入れる)</summary>
		public bool IgnorePrescribeFee
		{
			get { return this._cbIgnorePrescribeFee.Checked; }
		}

		/// <summary>
		/// 選んだ薬剤の区分です。処方料なしのときは、処方料・調剤料の行を作らない区分
		/// (すべて特定薬剤なら特定、それ以外は外用)を返します。
		/// </summary>
		public MedicineClassify GetMedicineClassify()
		{
			// Example: if the checked rows are Special and Perio, the result is Special; one
			// Internal row makes it External; with no checked rows the result is Special.
			if (this.IgnorePrescribeFee)
			{
				foreach (MedicineRecordBase mrb in this.GetCheckedItems())
				{
					if (MedicineClassify.Special != mrb.Classify && MedicineClassify.Perio != mrb.Classify)
					{
						return MedicineClassify.External;
					}
				}
				return MedicineClassify.Special;
			}
			return this._mc;
		}

		/// <summary>
		/// Only takes effect if called before OnLoad. A null collection becomes an empty one.
		/// </summary>
		public void SetCheckedItems(MedicineRecordBaseCollection mrbc)
		{
			this._mrbcChecked = mrbc != null ? mrbc : new MedicineRecordBaseCollection();
		}

		/// <summary>
		/// チェックした行の記録の写しを、行の順に返します。
		/// </summary>
		public MedicineRecordBaseCollection GetCheckedItems()
		{
			MedicineRecordBaseCollection mrbc = new MedicineRecordBaseCollection();
			foreach (MedicineItem mi in this._flp.Controls)
			{
				if (mi.Checked)
				{
					mrbc.Add(new MedicineRecordBase(mi.MedicineRecord));
				}
			}
			return mrbc;
		}

		private static string GetTreatmentName(int iCodeNumber, string strDefault)
		{
			TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(iCodeNumber);
			return ti != null ? ti.GetName(Global.Now, MasterName.Base) : strDefault;
		}

		/// <summary>
		/// この選択で出す区分の薬剤か。
		/// </summary>
		private bool IsTarget(MedicineClassify mc)
		{
			switch (this._mc)
			{
				case MedicineClassify.None:
					return true;
				case MedicineClassify.Internal:
					// In Internal mode the list also includes Once, External and DentalOnly drugs;
					// in Special mode it also includes DentalOnly drugs.
					return MedicineClassify.Internal == mc || MedicineClassify.Once == mc || MedicineClassify.External == mc || MedicineClassify.DentalOnly == mc;
				case MedicineClassify.Special:
					return MedicineClassify.Special == mc || MedicineClassify.DentalOnly == mc;
				default:
					return this._mc == mc;
			}
		}

		/// <summary>
		/// 同じ薬剤の記録か。一般名の薬剤はどれもコード番号が 0 なので名前で比べます。
		/// </summary>
		private static bool IsSameMedicine(MedicineRecordBase mrb1, MedicineRecordBase mrb2)
		{
			// Example: two records with code 5 and different names count as the same; two with
			// code 0 count as the same only when their Text is equal.
			return mrb1.CodeNumber == mrb2.CodeNumber && (mrb1.CodeNumber != 0 || mrb1.Text == mrb2.Text);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// A working list, so removing matched records leaves _mrbcChecked intact. Each checked
			// record can claim at most one master row.
			List<MedicineRecordBase> rest = new List<MedicineRecordBase>();
			foreach (MedicineRecordBase mrb in this._mrbcChecked)
			{
				rest.Add(mrb);
			}
			this._flp.SuspendLayout();
			foreach (MedicineRecord mr in MasterBase.Master.MedicineMaster.GetMedicineRow(this._dt, this._bPrescription))
			{
				MedicineRecordBase checkedRecord = null;
				foreach (MedicineRecordBase mrb in rest)
				{
					if (IsSameMedicine(mrb, mr))
					{
						checkedRecord = mrb;
						break;
					}
				}
				// A matched record is listed even if its classify is outside this selection's
				// target.
				if (checkedRecord != null)
				{
					rest.Remove(checkedRecord);
				}
				else if (!this.IsTarget(mr.Classify))
				{
					continue;
				}
				// A checked row shows the chart record's values rather than the master defaults.
				MedicineItem mi = this.AddItem(checkedRecord != null ? checkedRecord : mr, checkedRecord != null);
				// Only master-backed rows are mapped, so OnFormClosed writes back only to these.
				this._dicMaster[mi] = mr;
			}
			// マスターにない記録(古い薬剤など)もチェック済みの行として残します
			foreach (MedicineRecordBase mrb in rest)
			{
				// These rows have no _dicMaster entry, so their edits never reach the master.
				this.AddItem(mrb, true);
			}
			this._flp.ResumeLayout();
		}

		private MedicineItem AddItem(MedicineRecordBase mrb, bool bChecked)
		{
			// 変更不可は院外処方せん、用法(起朝昼夕寝の回数)は薬剤情報の文書を作る院内投薬のときに出します
			MedicineItem mi = new MedicineItem(new MedicineRecordBase(mrb), this._mc, this._dt, this._bPrescription,
				MedicineClassify.Internal == this._mc && !this._bPrescription);
			mi.Checked = bChecked;
			// Leaves room for the panel's vertical scroll bar.
			mi.Width = this._flp.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 4;
			mi.CheckChanged = new EventHandler(this.MedicineItemChanged);
			this._flp.Controls.Add(mi);
			return mi;
		}

		/// <summary>
		/// 行の数量や日数を入力したら、その行をチェックします(チェックボックス自身の変化ではしません)。
		/// </summary>
		private void MedicineItemChanged(object sender, EventArgs e)
		{
			// The row's own check box must be ignored; otherwise unchecking a row would
			// immediately re-check it.
			if (sender is CheckBox)
			{
				return;
			}
			// The sender may be nested inside the MedicineItem, so the loop climbs parents until
			// it finds the row.
			for (Control c = sender as Control; c != null; c = c.Parent)
			{
				MedicineItem mi = c as MedicineItem;
				if (mi != null)
				{
					mi.Checked = true;
					return;
				}
			}
		}

		/// <summary>
		/// 前回の来院日の同じ種類(投薬か処方せん)の薬剤を、その数量と日数でチェックします。
		/// </summary>
		private void _btnLast_Click(object sender, EventArgs e)
		{
			MedicineType mt = this._bPrescription ? MedicineType.Prescription : MedicineType.Dose;
			// Scans from the end of Rows and skips days on or after this cure date. The first
			// earlier day with any matching non-cancelled medicine rows is used.
			for (int i = this._karte.Rows.Count - 1; i >= 0; i--)
			{
				DailyUnit du = this._karte.Rows[i];
				if (du.CureDate.Date >= this._dt.Date)
				{
					continue;
				}
				MedicineRecordBaseCollection mrbc = new MedicineRecordBaseCollection();
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (TreatmentRow tr in cu.MedicineRow)
					{
						if (!tr.IsCancellation && tr.MedicineType == mt && tr.ExtraData is MedicineRecordBaseCollection)
						{
							mrbc.AddRange((MedicineRecordBaseCollection)tr.ExtraData);
						}
					}
				}
				if (mrbc.Count > 0)
				{
					// Every row is unchecked first. Drugs from that visit that have no row here
					// are left out without notice.
					foreach (MedicineItem mi in this._flp.Controls)
					{
						mi.Checked = false;
						foreach (MedicineRecordBase mrb in mrbc)
						{
							if (IsSameMedicine(mrb, mi.MedicineRecord))
							{
								mi.SetMedicineRecordBase(mrb);
								mi.Checked = true;
								break;
							}
						}
					}
					return;
				}
			}
			// Reached only when no earlier day has medicine of this type.
			MessageBox.Show("前回の薬剤はありません。", Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Cancel skips this, so the master records change only on OK.
			if (DialogResult.OK == this.DialogResult)
			{
				// チェックした行の入力をマスターの記録に書き戻し、次に選ぶときの既定にします
				foreach (KeyValuePair<MedicineItem, MedicineRecord> kv in this._dicMaster)
				{
					if (kv.Key.Checked)
					{
						MedicineRecordBase mrb = kv.Key.MedicineRecord;
						MedicineRecord mr = kv.Value;
						mr.Value = mrb.Value;
						mr.Multiple = mrb.Multiple;
						mr.Comment = mrb.Comment;
						mr.Classify = mrb.Classify;
						mr.Rising = mrb.Rising;
						mr.Breakfast = mrb.Breakfast;
						mr.Lunch = mrb.Lunch;
						mr.Dinner = mrb.Dinner;
						mr.Bed = mrb.Bed;
					}
				}
			}
			base.OnFormClosed(e);
		}

		private CheckBox NewCheckBox(string strText, int x)
		{
			CheckBox cb = new CheckBox();
			cb.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			cb.AutoSize = true;
			// Every option box sits on the same bottom line at y 477; visibility decides which
			// ones appear.
			cb.Location = new Point(x, 477);
			cb.Text = strText;
			this.Controls.Add(cb);
			return cb;
		}

		private void InitializeComponent()
		{
			this._flp = new FlowLayoutPanel();
			this._btnLast = new Button();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(840, 508);
			this._flp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._flp.AutoScroll = true;
			this._flp.BorderStyle = BorderStyle.Fixed3D;
			this._flp.FlowDirection = FlowDirection.TopDown;
			this._flp.Location = new Point(8, 8);
			this._flp.Size = new Size(824, 460);
			this._flp.WrapContents = false;
			this.Controls.Add(this._flp);
			this._cbMedicineInfo = this.NewCheckBox("薬剤情報提供料", 8);
			this._cbMedicineInfo.CheckedChanged += delegate { this._cbOlderMedicineInfo.Enabled = this._cbMedicineInfo.Checked; };
			this._cbOlderMedicineInfo = this.NewCheckBox("手帳記載加算", 168);
			this._cbIgnorePrescribeFee = this.NewCheckBox("処方料なし", 328);
			this._cbCommonName = this.NewCheckBox("一般名処方", 8);
			this._btnLast.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnLast.Location = new Point(595, 473);
			this._btnLast.Size = new Size(75, 27);
			this._btnLast.Text = "前回(&L)";
			this._btnLast.Click += new EventHandler(this._btnLast_Click);
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(676, 473);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(757, 473);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.CancelButton = this._btnCancel;
			this.Controls.Add(this._btnLast);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.MinimizeBox = false;
			this.Name = "MedicineSelector";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
