/*
 * Shows the patient's "Notes1" profile value on one InfoControl row. UpdateView reads the value
 * from the patient data held by the base pane, turns line breaks into spaces, and rewrites the
 * control only when the text differs.
 */
namespace GarreRen.AllaRa {
	/// <summary>
	/// 備考(プロフィール項目 "Notes1")を 1 行で表示するペインです。
	/// </summary>
	public class NotesPane : ItemPane {
		private InfoControl _icNotes;
		private System.ComponentModel.IContainer components;
		public NotesPane() {
			InitializeComponent();
		}
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			this._icNotes = new InfoControl();
			this.SuspendLayout();
			this._icNotes.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
			this._icNotes.BackColor = System.Drawing.SystemColors.Window;
			this._icNotes.Dock = System.Windows.Forms.DockStyle.Fill;
			this._icNotes.ForeColor = System.Drawing.SystemColors.WindowText;
			this._icNotes.LabelWidth = 80;
			this._icNotes.Location = new System.Drawing.Point(0, 0);
			this._icNotes.Name = "_icNotes";
			this._icNotes.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._icNotes.Size = new System.Drawing.Size(720, 20);
			this._icNotes.TabIndex = 0;
			this._icNotes.Title = "備考";
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._icNotes);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Name = "NotesPane";
			this.Size = new System.Drawing.Size(720, 20);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Refreshes only while visible. The notes are shown on one line, line breaks as spaces.
		/// </summary>
		public override void UpdateView() {
			base.UpdateView();
			if (this.Visible) {
				string str = "";
				if (this._pd != null && this._pd.Karte != null) {
					// With no patient data or no Karte, str stays empty, so the row is cleared.
					str = this._pd.Karte.Profiles.GetProfileItemString("Notes1", new System.DateTime());
					// CRLF is replaced before lone LF, so each Windows line break becomes one
					// space, not two.
					str = str.Replace("\r\n", " ").Replace('\n', ' ');
				}
				if (str != this._icNotes.Text) {
					this._icNotes.SetText(str);
				}
			}
		}
	}
}
