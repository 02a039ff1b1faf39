/*
 * Asks for one basic fee code when the first visit of a day does not settle it. Each code in
 * _rgiCodeNumber gets a radio button labelled from the treatment master as of construction time,
 * and the code itself is stored in the button's Tag. The first button starts checked, and the
 * caller reads GetCodeNumber after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 基本診療料を選びます(その日の初回の来院で、初診か再診かが決まらないとき)。各ラジオボタンには
	/// 処置マスターの名前と点数を表示し、コード番号(FeeItem の値)を Tag に持たせます。
	/// 初診料が既定です。
	/// </summary>
	public class FeeItemDialog : StandardForm
	{
		/// <summary>
		/// 選べる基本診療料。検診より(FeeItem.Investigation)は FeeBehavior.DentalInspection で
		/// 呼び出し側が決めるので、ここには出しません。
		/// </summary>
		private static readonly int[] _rgiCodeNumber = new int[] { FeeItem.Fee, FeeItem.Revisit, FeeItem.Tel, FeeItem.General };
		/// <summary>マスターに項目がないときの表示(基本診療料の編集と同じ呼び名)</summary>
		private static readonly string[] _rgstrName = new string[] { "歯科初診料", "歯科再診料", "電話再診料", "診療料なし" };

		private RadioButton[] _rgrb = new RadioButton[_rgiCodeNumber.Length];
		private Button _btnOK;
		private Button _btnCancel;
		private DateTime _dt;

		public FeeItemDialog()
		{
			// 名前と点数は今日の日付で読みます
			this._dt = Global.Now;
			// InitializeComponent reads _dt through GetButtonText, so the date has to be set
			// before it runs.
			InitializeComponent();
		}

		/// <summary>
		/// 選ばれた基本診療料のコード番号です。
		/// </summary>
		public int GetCodeNumber()
		{
			// Returns the Tag of the first checked button, or 0 when no button is checked.
			foreach (RadioButton rb in this._rgrb)
			{
				if (rb.Checked)
				{
					return (int)rb.Tag;
				}
			}
			return 0;
		}

		private string GetButtonText(int i)
		{
			TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(_rgiCodeNumber[i]);
			// A code missing from the master falls back to the fixed name at the same index, with
			// no score, so _rgstrName must stay parallel to _rgiCodeNumber.
			if (ti == null)
			{
				return _rgstrName[i];
			}
			return ti.GetName(this._dt, MasterName.Base) + " (" + ti.GetScore(this._dt, AdditionalType.None) + "点)";
		}

		private void InitializeComponent()
		{
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			int y = 8;
			for (int i = 0; i < _rgiCodeNumber.Length; i++, y += 30)
			{
				this._rgrb[i] = new RadioButton();
				this._rgrb[i].Checked = i == 0;
				this._rgrb[i].FlatStyle = FlatStyle.System;
				this._rgrb[i].Location = new Point(8, y);
				this._rgrb[i].Size = new Size(256, 24);
				this._rgrb[i].TabIndex = i;
				this._rgrb[i].Tag = _rgiCodeNumber[i];
				this._rgrb[i].Text = this.GetButtonText(i);
				this.Controls.Add(this._rgrb[i]);
			}
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.FlatStyle = FlatStyle.System;
			this._btnOK.Location = new Point(100, y + 6);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.TabIndex = _rgiCodeNumber.Length;
			this._btnOK.Text = "OK";
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.FlatStyle = FlatStyle.System;
			this._btnCancel.Location = new Point(181, y + 6);
			this._btnCancel.Size = new Size(82, 27);
			this._btnCancel.TabIndex = _rgiCodeNumber.Length + 1;
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new Size(272, y + 42);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FeeItemDialog";
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "基本診療料の選択";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
