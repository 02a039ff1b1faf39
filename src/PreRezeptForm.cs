using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// レセプト発行の診療年月、提出日と月遅れ請求の一覧です。
	/// </summary>
	public class PreRezeptForm : StandardForm
	{
		private Label _laTarget;
		private DateTimePicker _dtpTarget;
		private Label _laSubmit;
		private DateTimePicker _dtpSubmit;
		private Button _btnOK;
		private Button _btnCancel;
		private PatientSubItem _subitem;
		/// <summary>月遅れ請求する患者と診療年月(PatientSubItem で患者を確かめて加えます)</summary>
		private List<RezeptTargetDateItem> _lstLate = new List<RezeptTargetDateItem>();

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

		public List<RezeptTargetDateItem> GetLatePatientList()
		{
			return this._lstLate;
		}

		private void InitializeComponent()
		{
			this._laTarget = new Label();
			this._dtpTarget = new DateTimePicker();
			this._laSubmit = new Label();
			this._dtpSubmit = new DateTimePicker();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(276, 104);
			this._laTarget.AutoSize = true;
			this._laTarget.Location = new Point(12, 15);
			this._laTarget.Text = "診療年月";
			this._dtpTarget.CustomFormat = "yyyy年M月";
			this._dtpTarget.Format = DateTimePickerFormat.Custom;
			this._dtpTarget.Location = new Point(90, 12);
			this._dtpTarget.Size = new Size(174, 19);
			this._laSubmit.AutoSize = true;
			this._laSubmit.Location = new Point(12, 43);
			this._laSubmit.Text = "提出日";
			this._dtpSubmit.Location = new Point(90, 40);
			this._dtpSubmit.Size = new Size(174, 19);
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(109, 69);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(190, 69);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._laTarget, this._dtpTarget, this._laSubmit, this._dtpSubmit, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreRezeptForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "レセプト発行";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
