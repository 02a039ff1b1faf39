/*
 * Dialog that shows one of three fixed reason strings as a checked radio button and reads it back,
 * with the none option standing for the empty string.
 */
namespace GarreRen.AllaRa {
	public partial class EditReasonForm : StandardForm {
		public string Reason {
			get {
				if (_rbInWork.Checked) return "職務上";
				if (_rbShip.Checked) return "下船後３月以内";
				if (_rbCommute.Checked) return "通勤災害";
				return "";
			}
			set {
				switch (value) {
				case "職務上":
					this._rbInWork.Checked = true;
					break;
				case "下船後３月以内":
					this._rbShip.Checked = true;
					break;
				case "通勤災害":
					this._rbCommute.Checked = true;
					break;
				default:
					this._rbNone.Checked = true;
					break;
				}
			}
		}

		public EditReasonForm(string str) {
			InitializeComponent();
			// Must run after InitializeComponent, because the setter writes to the radio buttons
			// it creates.
			this.Reason = str;
		}
	}
}
