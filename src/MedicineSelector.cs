using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 医院薬剤マスターから薬剤を選びます。一行が一つの MedicineItem で、各行は記録の写しを編集します。
	/// SetCheckedItems で渡した記録はその内容でチェック済みの行になります。
	/// </summary>
	public class MedicineSelector : StandardForm
	{
		private FlowLayoutPanel _flp;
		private CheckBox _cbMedicineInfo;
		private CheckBox _cbOlderMedicineInfo;
		private CheckBox _cbCommonName;
		private CheckBox _cbIgnorePrescribeFee;
		private Button _btnOK;
		private Button _btnCancel;
		private MedicineClassify _mc;
		private bool _bHospital;
		private bool _bPrescription;
		private DateTime _dt;
		private Karte _karte;
		private MedicineRecordBaseCollection _mrbcChecked = new MedicineRecordBaseCollection();

		/// <param name="karte">null のこともあります</param>
		public MedicineSelector(MedicineClassify mc, bool bHospital, bool bPrescription, DateTime dt, Karte karte)
		{
			InitializeComponent();
			this._mc = mc;
			this._bHospital = bHospital;
			this._bPrescription = bPrescription;
			this._dt = dt;
			this._karte = karte;
			this.Text = bPrescription ? "院外処方せん" : "薬剤の選択";
			this._cbCommonName.Visible = bPrescription;
			this._cbMedicineInfo.Visible = this._cbOlderMedicineInfo.Visible = this._cbIgnorePrescribeFee.Visible = !bPrescription;
		}

		/// <summary>薬剤情報提供料を算定する</summary>
		public bool MedicineInfo
		{
			get { return this._cbMedicineInfo.Checked; }
			set { this._cbMedicineInfo.Checked = value; }
		}

		/// <summary>薬剤情報提供料の高齢者加算</summary>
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

		/// <summary>処方料・調剤料を算定しない</summary>
		public bool IgnorePrescribeFee
		{
			get { return this._cbIgnorePrescribeFee.Checked; }
		}

		public MedicineClassify GetMedicineClassify()
		{
			return this._mc;
		}

		public void SetCheckedItems(MedicineRecordBaseCollection mrbc)
		{
			this._mrbcChecked = mrbc != null ? mrbc : new MedicineRecordBaseCollection();
		}

		public MedicineRecordBaseCollection GetCheckedItems()
		{
			MedicineRecordBaseCollection mrbc = new MedicineRecordBaseCollection();
			foreach (MedicineItem mi in this._flp.Controls)
			{
				if (mi.Checked)
				{
					mrbc.Add(mi.MedicineRecord);
				}
			}
			return mrbc;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			List<MedicineRecordBase> rest = new List<MedicineRecordBase>();
			foreach (MedicineRecordBase mrb in this._mrbcChecked)
			{
				rest.Add(mrb);
			}
			foreach (MedicineRecord mr in MasterBase.Master.MedicineMaster.GetMedicineRow(this._dt, this._bPrescription))
			{
				MedicineRecordBase checkedRecord = null;
				foreach (MedicineRecordBase mrb in rest)
				{
					if (mrb.CodeNumber == mr.CodeNumber)
					{
						checkedRecord = mrb;
						break;
					}
				}
				if (checkedRecord != null)
				{
					rest.Remove(checkedRecord);
				}
				this.AddItem(checkedRecord != null ? checkedRecord : mr, checkedRecord != null);
			}
			// マスターにない記録(古い薬剤など)もチェック済みの行として残します
			foreach (MedicineRecordBase mrb in rest)
			{
				this.AddItem(mrb, true);
			}
		}

		private void AddItem(MedicineRecordBase mrb, bool bChecked)
		{
			MedicineItem mi = new MedicineItem(new MedicineRecordBase(mrb), this._mc, this._dt, this._bPrescription, this._bPrescription);
			mi.Checked = bChecked;
			this._flp.Controls.Add(mi);
		}

		private CheckBox NewCheckBox(string strText, int x)
		{
			CheckBox cb = new CheckBox();
			cb.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			cb.AutoSize = true;
			cb.Location = new Point(x, 477);
			cb.Text = strText;
			this.Controls.Add(cb);
			return cb;
		}

		private void InitializeComponent()
		{
			this._flp = new FlowLayoutPanel();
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
			this._cbMedicineInfo = this.NewCheckBox("薬剤情報提供", 8);
			this._cbOlderMedicineInfo = this.NewCheckBox("高齢者", 120);
			this._cbIgnorePrescribeFee = this.NewCheckBox("処方料なし", 200);
			this._cbCommonName = this.NewCheckBox("一般名処方", 8);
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
