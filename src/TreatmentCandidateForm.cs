/*
 * A dialog that wraps a DiagnosisSelector and forwards the Karte, replace mode and activity result
 * to it. SetActivityResult gets the additional type from the Karte's profiles, so the Karte must
 * be in place first. After the dialog closes, the caller reads the checked treatments back through
 * GetActivityResult. The OK and Cancel buttons close the dialog through their DialogResult values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 算定処置の修正です。DiagnosisSelector に行為の結果を載せ、チェックされた処置を返します。
	/// Karte を先に設定してから SetActivityResult を呼びます。
	/// </summary>
	public class TreatmentCandidateForm : StandardForm
	{
		private DiagnosisSelector _ds;
		private Button _btnOK;
		private Button _btnCancel;
		private bool _bReplaceMode = false;

		public TreatmentCandidateForm()
		{
			InitializeComponent();
		}

		public bool ReplaceMode
		{
			get { return this._bReplaceMode; }
			set
			{
				this._bReplaceMode = value;
				// The getter reads the local field, not the selector, so both must be set together
				// here.
				this._ds.ReplaceMode = value;
			}
		}

		public Karte Karte
		{
			get { return this._ds.Karte; }
			set { this._ds.Karte = value; }
		}

		public void SetActivityResult(ActivityResult ar, DateTime dt)
		{
			// 面や根管数を変えて集め直すときも、呼び出し側と同じくその日の患者の加算区分で集めます
			this._ds.AdditionalType = this._ds.Karte.Profiles.GetAdditionalType(dt);
			// 日付を先に決めてから結果を載せ、その日付で処置を集めます
			this._ds.CureDate = dt;
			this._ds.SetActivityResult(ar, null);
		}

		public ActivityResult GetActivityResult()
		{
			return this._ds.GetActivityResult();
		}

		private void InitializeComponent()
		{
			this._ds = new DiagnosisSelector();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(400, 440);
			this._ds.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._ds.Location = new Point(8, 8);
			this._ds.Size = new Size(384, 390);
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.DialogResult = DialogResult.OK;
			this._btnOK.Location = new Point(236, 405);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(317, 405);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._ds, this._btnOK, this._btnCancel });
			this.MinimizeBox = false;
			this.Name = "TreatmentCandidateForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "算定処置の修正";
			this.ResumeLayout(false);
		}
	}
}
