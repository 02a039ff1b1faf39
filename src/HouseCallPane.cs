/*
 * Shows a chart's house-call type, destination and reason as three labelled fields on one 20-pixel
 * row. UpdateView reads the profile items on each call and pushes any changed values into the
 * fields.
 */
namespace GarreRen.AllaRa {
	/// <summary>
	/// 往診の種別、訪問先、訪問理由を 1 行で表示するペインです。
	/// </summary>
	public class HouseCallPane : ItemPane {
		// Indexed by HouseCallType, worded as the choices in OperationCenter.
		private static readonly string[] _rgstrType = { "", "居宅", "施設(09)", "老健施設(08)" };
		private InfoControl _icHouseCall;
		private InfoControl _icDistination;
		private InfoControl _icReason;
		private System.ComponentModel.IContainer components;
		public HouseCallPane() {
			InitializeComponent();
		}
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			this._icHouseCall = new InfoControl();
			this._icDistination = new InfoControl();
			this._icReason = new InfoControl();
			this.SuspendLayout();
			this._icHouseCall.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
			this._icHouseCall.BackColor = System.Drawing.SystemColors.Window;
			this._icHouseCall.Dock = System.Windows.Forms.DockStyle.Left;
			this._icHouseCall.ForeColor = System.Drawing.SystemColors.WindowText;
			this._icHouseCall.LabelWidth = 80;
			this._icHouseCall.Location = new System.Drawing.Point(0, 0);
			this._icHouseCall.Name = "_icHouseCall";
			this._icHouseCall.Padding = new System.Windows.Forms.Padding(1, 1, 0, 0);
			this._icHouseCall.Size = new System.Drawing.Size(180, 20);
			this._icHouseCall.TabIndex = 0;
			this._icHouseCall.Title = "往診";
			this._icDistination.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
			this._icDistination.BackColor = System.Drawing.SystemColors.Window;
			this._icDistination.Dock = System.Windows.Forms.DockStyle.Left;
			this._icDistination.ForeColor = System.Drawing.SystemColors.WindowText;
			this._icDistination.LabelWidth = 80;
			this._icDistination.Location = new System.Drawing.Point(180, 0);
			this._icDistination.Name = "_icDistination";
			this._icDistination.Padding = new System.Windows.Forms.Padding(1, 1, 0, 0);
			this._icDistination.Size = new System.Drawing.Size(196, 20);
			this._icDistination.TabIndex = 1;
			this._icDistination.Title = "訪問先";
			this._icReason.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
			this._icReason.BackColor = System.Drawing.SystemColors.Window;
			this._icReason.Dock = System.Windows.Forms.DockStyle.Fill;
			this._icReason.ForeColor = System.Drawing.SystemColors.WindowText;
			this._icReason.LabelWidth = 80;
			this._icReason.Location = new System.Drawing.Point(376, 0);
			this._icReason.Name = "_icReason";
			this._icReason.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._icReason.Size = new System.Drawing.Size(344, 20);
			this._icReason.TabIndex = 2;
			this._icReason.Title = "訪問理由";
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._icReason);
			this.Controls.Add(this._icDistination);
			this.Controls.Add(this._icHouseCall);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Name = "HouseCallPane";
			this.Size = new System.Drawing.Size(720, 20);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Refreshes only while visible; without patient data or a chart the fields are cleared.
		/// </summary>
		public override void UpdateView() {
			base.UpdateView();
			// A hidden pane is left untouched, so it keeps its previous text until it is shown and
			// updated again.
			if (this.Visible) {
				string strType = "";
				string strDistination = "";
				string strReason = "";
				if (this._pd != null && this._pd.Karte != null) {
					ProfileCollection prs = this._pd.Karte.Profiles;
					// The default DateTime, i.e. DateTime.MinValue, is the date argument for all
					// three lookups.
					object o = prs.GetProfileItemValue("HouseCall", new System.DateTime());
					if (o is HouseCallType) {
						int i = (int)(HouseCallType)o;
						// Values outside the table, such as 4, leave the type blank instead of
						// throwing.
						if (0 <= i && i < _rgstrType.Length) {
							strType = _rgstrType[i];
						}
					}
					strDistination = prs.GetProfileItemString("HouseCallDistination", new System.DateTime());
					strReason = prs.GetProfileItemString("HouseCallReason", new System.DateTime());
				}
				// Each field is rewritten only when its text has changed.
				if (strType != this._icHouseCall.Text) {
					this._icHouseCall.SetText(strType);
				}
				if (strDistination != this._icDistination.Text) {
					this._icDistination.SetText(strDistination);
				}
				if (strReason != this._icReason.Text) {
					this._icReason.SetText(strReason);
				}
			}
		}
	}
}
