namespace GarreRen.AllaRa {
	/// <summary>
	/// InfoPane に並ぶ 1 行分のペインの基底クラスです。
	/// </summary>
	public class ItemPane : System.Windows.Forms.UserControl {
		protected PatientData _pd;
		public ItemPane() {
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ForeColor = System.Drawing.SystemColors.WindowText;
		}
		/// <summary>
		/// Stores the patient (null clears) and refreshes at once, so a pane never keeps the
		/// previous patient's text.
		/// </summary>
		public virtual void SetPatientData(PatientData pd) {
			this._pd = pd;
			this.UpdateView();
		}
		/// <summary>
		/// Hook for subclasses, which read the profile and refresh their fields. The base pane has
		/// no fields of its own, so it has nothing to refresh (a deliberate no-op, not a stub).
		/// </summary>
		public virtual void UpdateView() {
		}
	}
}
