using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// One candidate group in MixDrugForm: a check box listing the drugs that would be recorded
	/// as one combined preparation (合剤).
	/// </summary>
	public class MixedDrugItem : UserControl
	{
		private CheckBox _cb;
		private MedicineRecordBaseCollection _mrbs;

		/// <param name="dt">the cure date (not needed to list the names)</param>
		public MixedDrugItem(MedicineRecordBaseCollection mrbs, DateTime dt)
		{
			this._mrbs = mrbs;

			StringBuilder sb = new StringBuilder();
			foreach (MedicineRecordBase mrb in mrbs)
			{
				if (sb.Length > 0)
					sb.Append(Environment.NewLine);
				sb.Append(mrb.Text);
			}

			this._cb = new CheckBox();
			this._cb.Dock = DockStyle.Fill;
			this._cb.CheckAlign = ContentAlignment.TopLeft;
			this._cb.TextAlign = ContentAlignment.TopLeft;
			this._cb.Text = sb.ToString();
			this.Controls.Add(this._cb);
			this.Padding = new Padding(4);
			this.Height = this.Font.Height * Math.Max(1, mrbs.Count) + 16;
		}

		public bool Checked { get { return this._cb.Checked; } set { this._cb.Checked = value; } }

		/// <summary>
		/// The drugs of the group, as given.
		/// </summary>
		public MedicineRecordBaseCollection MedicineRecordBaseList { get { return this._mrbs; } }
	}
}
