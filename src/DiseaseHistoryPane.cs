/*
 * While visible, reads two profile strings from the current record's chart and shows them in two
 * side-by-side info controls.
 */
namespace GarreRen.AllaRa {
	public class DiseaseHistoryPane : ItemPane {
		private InfoControl _icHospital;
		private InfoControl _icDisease;
		private System.ComponentModel.IContainer components;
		public DiseaseHistoryPane() {
			InitializeComponent();
		}
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			this._icHospital = new InfoControl();
			this._icDisease = new InfoControl();
			this.SuspendLayout();
			this._icHospital.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
			this._icHospital.BackColor = System.Drawing.SystemColors.Window;
			this._icHospital.Dock = System.Windows.Forms.DockStyle.Fill;
			this._icHospital.ForeColor = System.Drawing.SystemColors.WindowText;
			this._icHospital.LabelWidth = 80;
			this._icHospital.Location = new System.Drawing.Point(376, 0);
			this._icHospital.Name = "_icHospital";
			this._icHospital.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._icHospital.Size = new System.Drawing.Size(344, 20);
			this._icHospital.TabIndex = 13;
			this._icHospital.Title = "病院歴";
			this._icDisease.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
			this._icDisease.BackColor = System.Drawing.SystemColors.Window;
			this._icDisease.Dock = System.Windows.Forms.DockStyle.Left;
			this._icDisease.ForeColor = System.Drawing.SystemColors.WindowText;
			this._icDisease.LabelWidth = 80;
			this._icDisease.Location = new System.Drawing.Point(0, 0);
			this._icDisease.Name = "_icDisease";
			this._icDisease.Padding = new System.Windows.Forms.Padding(1, 1, 0, 0);
			this._icDisease.Size = new System.Drawing.Size(376, 20);
			this._icDisease.TabIndex = 12;
			this._icDisease.Title = "既往歴";
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._icHospital);
			this.Controls.Add(this._icDisease);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Name = "DiseaseHistoryPane";
			this.Size = new System.Drawing.Size(720, 20);
			this.ResumeLayout(false);
		}
		public override void UpdateView() {
			base.UpdateView();
			// A hidden pane skips the lookup, so its fields keep their last text.
			if (this.Visible) {
				string str = "";
				string str2 = "";
				// Without a record or chart, both fields are cleared to empty strings.
				if (this._pd != null && this._pd.Karte != null) {
					str = this._pd.Karte.Profiles.GetProfileItemString("GetDiseaseList", new System.DateTime());
					str2 = this._pd.Karte.Profiles.GetProfileItemString("Hospital", new System.DateTime());
				}
				// SetText runs only when the shown text differs.
				if (str != this._icDisease.Text) {
					this._icDisease.SetText(str);
				}
				if (str2 != this._icHospital.Text) {
					this._icHospital.SetText(str2);
				}
			}
		}
	}
}
