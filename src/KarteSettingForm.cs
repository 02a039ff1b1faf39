/*
 * Edits chart-printing options and, for each chart sheet, the overlay flag and print offset,
 * keeping the offsets in working copies until OK. The combo shows one sheet at a time in the
 * shared EditOffset control. On each change, the shown values are stored back into their copy
 * before the next sheet is loaded. OK stores the shown sheet once more, copies all settings and
 * offsets into Global.Setting and saves; Cancel leaves Global.Setting untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// カルテ印刷設定です: 印刷メニューの表示、B5 カルテ、2号カルテの追記印刷、用紙セットの案内と、
	/// カルテ用紙ごと (KartePrintData.GetInsuranceID の OffsetType) のオーバーレイ印刷と印字位置。
	/// OK で Global.Setting に書き戻して保存します。
	/// </summary>
	public class KarteSettingForm : StandardForm
	{
		/// <summary>
		/// The chart sheets, in the order of the combo.
		/// </summary>
		private static readonly OffsetType[] _rgot = new OffsetType[] {
			OffsetType.No1Karte1, OffsetType.No2Karte1, OffsetType.No1Karte2, OffsetType.No2Karte2,
			OffsetType.No1Karte3, OffsetType.No2Karte3, OffsetType.No1Karte4, OffsetType.No2Karte4,
			OffsetType.No1Karte5, OffsetType.No2Karte5 };
		/// <summary>
		/// Parallel to _rgot: the combo index selects both the label here and the sheet there.
		/// </summary>
		private static readonly string[] _rgstrSheet = new string[] {
			"社保本人 1号カルテ", "社保本人 2号カルテ", "社保家族 1号カルテ", "社保家族 2号カルテ",
			"国保本人 1号カルテ", "国保本人 2号カルテ", "国保家族 1号カルテ", "国保家族 2号カルテ",
			"その他 1号カルテ", "その他 2号カルテ" };

		private CheckBox _cbAllowKartePrint;
		private CheckBox _cbIsB5Karte;
		private CheckBox _cbAddModePrint;
		private CheckBox _cbShowPrompt;
		private GroupBox _gbOffset;
		private Label _laSheet;
		private ComboBox _comSheet;
		private EditOffset _eo;
		private Button _btnOK;
		private Button _btnCancel;
		/// <summary>
		/// Working copies of the sheets' offsets, written back on OK.
		/// </summary>
		private OffsetItem[] _rgoi = new OffsetItem[_rgot.Length];
		/// <summary>
		/// Stays -1 until the first selection, so StoreOffset has nothing to keep before any sheet
		/// is shown.
		/// </summary>
		private int _iSheet = -1;

		public KarteSettingForm()
		{
			InitializeComponent();
			this._cbAllowKartePrint.Checked = Global.Setting.AllowKartePrint;
			this._cbIsB5Karte.Checked = Global.Setting.IsB5Karte;
			this._cbAddModePrint.Checked = Global.Setting.AddModePrint;
			this._cbShowPrompt.Checked = Global.Setting.ShowPrompt;
			for (int i = 0; i < _rgot.Length; i++)
			{
				OffsetItem oi = Global.Setting.OffsetList.GetOffsetItem(_rgot[i]);
				// New items, filled field by field, so edits do not touch the settings until OK.
				this._rgoi[i] = new OffsetItem();
				this._rgoi[i].Overlay = oi.Overlay;
				this._rgoi[i].X = oi.X;
				this._rgoi[i].Y = oi.Y;
			}
			this._comSheet.Items.AddRange(_rgstrSheet);
			// Setting the index raises SelectedIndexChanged, which loads sheet 0 into the offset
			// control.
			this._comSheet.SelectedIndex = 0;
		}

		/// <summary>
		/// Keeps what the offset control shows for the sheet it shows.
		/// </summary>
		private void StoreOffset()
		{
			if (this._iSheet >= 0)
			{
				this._rgoi[this._iSheet].Overlay = this._eo.Overlay;
				this._rgoi[this._iSheet].X = this._eo.X;
				this._rgoi[this._iSheet].Y = this._eo.Y;
			}
		}

		private void _comSheet_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Must run before _iSheet changes, or the shown values would be stored under the newly
			// chosen sheet.
			this.StoreOffset();
			this._iSheet = this._comSheet.SelectedIndex;
			OffsetItem oi = this._rgoi[this._iSheet];
			this._eo.Overlay = oi.Overlay;
			this._eo.X = oi.X;
			this._eo.Y = oi.Y;
		}

		private void _btnOK_Click(object sender, EventArgs e)
		{
			// Keeps the edits of the sheet still on screen, which no selection change has stored
			// yet.
			this.StoreOffset();
			Global.Setting.AllowKartePrint = this._cbAllowKartePrint.Checked;
			Global.Setting.IsB5Karte = this._cbIsB5Karte.Checked;
			Global.Setting.AddModePrint = this._cbAddModePrint.Checked;
			Global.Setting.ShowPrompt = this._cbShowPrompt.Checked;
			for (int i = 0; i < _rgot.Length; i++)
			{
				OffsetItem oi = Global.Setting.OffsetList.GetOffsetItem(_rgot[i]);
				oi.Overlay = this._rgoi[i].Overlay;
				oi.X = this._rgoi[i].X;
				oi.Y = this._rgoi[i].Y;
			}
			Global.Save();
			this.DialogResult = DialogResult.OK;
		}

		private CheckBox NewCheckBox(string strText, int y)
		{
			CheckBox cb = new CheckBox();
			cb.AutoSize = true;
			cb.Location = new Point(12, y);
			cb.Text = strText;
			this.Controls.Add(cb);
			return cb;
		}

		private void InitializeComponent()
		{
			this._gbOffset = new GroupBox();
			this._laSheet = new Label();
			this._comSheet = new ComboBox();
			this._eo = new EditOffset();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(336, 340);
			this._cbAllowKartePrint = this.NewCheckBox("カルテ印刷のメニューを表示する(&M)", 12);
			this._cbIsB5Karte = this.NewCheckBox("B5 のカルテ用紙に印刷する (しないときは A4)(&B)", 38);
			this._cbAddModePrint = this.NewCheckBox("2号カルテは前回の続きから追記印刷する(&A)", 64);
			this._cbShowPrompt = this.NewCheckBox("次のカルテ用紙のセットを案内する(&P)", 90);
			this._gbOffset.Location = new Point(12, 120);
			this._gbOffset.Size = new Size(312, 180);
			this._gbOffset.Text = "カルテ用紙ごとの設定";
			this._laSheet.AutoSize = true;
			this._laSheet.Location = new Point(12, 25);
			this._laSheet.Text = "用紙(&S):";
			this._comSheet.DropDownStyle = ComboBoxStyle.DropDownList;
			this._comSheet.Location = new Point(80, 22);
			this._comSheet.Size = new Size(220, 20);
			this._comSheet.SelectedIndexChanged += new EventHandler(this._comSheet_SelectedIndexChanged);
			this._eo.Location = new Point(12, 52);
			this._gbOffset.Controls.AddRange(new Control[] { this._laSheet, this._comSheet, this._eo });
			this._btnOK.Location = new Point(168, 306);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnOK.Click += new EventHandler(this._btnOK_Click);
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(249, 306);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._gbOffset, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "KarteSettingForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "カルテ印刷設定";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
