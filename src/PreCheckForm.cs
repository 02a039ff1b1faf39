/*
 * Collects the month to check and three flags for errors to ignore. The caller reads TargetDate
 * and the Ignore properties after OK, and no input is validated.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// チェックの対象月と、無視するエラーの種類を選びます。
	/// </summary>
	public class PreCheckForm : StandardForm
	{
		private Label _laDate;
		private DateTimePicker _dtp;
		private CheckBox _cbActivity;
		private CheckBox _cbDirectInput;
		private CheckBox _cbERezept;
		private Button _btnOK;
		private Button _btnCancel;

		public PreCheckForm()
		{
			InitializeComponent();
			// The picker starts on the previous month; on any day in March it shows February.
			this._dtp.Value = Global.Today.AddMonths(-1);
		}

		/// <summary>チェックする診療年月(その月の1日)です。</summary>
		public DateTime TargetDate
		{
			// Day and time are dropped, so any day in the picked month yields the 1st at midnight.
			get { return new DateTime(this._dtp.Value.Year, this._dtp.Value.Month, 1); }
		}

		public bool IgnoreActivityError
		{
			get { return this._cbActivity.Checked; }
		}

		public bool IgnoreDirectInput
		{
			get { return this._cbDirectInput.Checked; }
		}

		public bool IgnoreERezeptError
		{
			get { return this._cbERezept.Checked; }
		}

		private CheckBox NewCheckBox(string strText, int y)
		{
			CheckBox cb = new CheckBox();
			cb.AutoSize = true;
			cb.Location = new Point(12, y);
			cb.Text = strText;
			return cb;
		}

		private void InitializeComponent()
		{
			this._laDate = new Label();
			this._dtp = new DateTimePicker();
			this._cbActivity = this.NewCheckBox("行為のエラーを無視する", 40);
			this._cbDirectInput = this.NewCheckBox("直接入力した処置のエラーを無視する", 62);
			this._cbERezept = this.NewCheckBox("電子レセプトのエラーを無視する", 84);
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(276, 148);
			this._laDate.AutoSize = true;
			this._laDate.Location = new Point(12, 15);
			this._laDate.Text = "診療年月";
			this._dtp.CustomFormat = "yyyy年M月";
			this._dtp.Format = DateTimePickerFormat.Custom;
			this._dtp.Location = new Point(90, 12);
			this._dtp.Size = new Size(120, 19);
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(109, 113);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(190, 113);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._laDate, this._dtp, this._cbActivity, this._cbDirectInput, this._cbERezept, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreCheckForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "チェック";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
