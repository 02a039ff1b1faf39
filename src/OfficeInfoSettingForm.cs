/*
 * Edits the clinic details per document type, one tab each, plus the receipt print offset. The
 * constructor hands each EditOfficeInfo the shared entry from Global.OfficeInfoSetting and copies
 * the receipt OffsetItem into EditOffset. OK checks the prefecture, copies the offset back, writes
 * the setting to FileName.OfficeInfo with XmlSerializer, then calls Global.Save.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 医療機関設定です。帳票の種類 (PrintDocumentType) ごとに一つの EditOfficeInfo を持ち、
	/// 領収証のページには印刷位置の補正 (EditOffset) もあります。OK で FileName.OfficeInfo と設定を保存します。
	/// </summary>
	public class OfficeInfoSettingForm : StandardForm
	{
		/// <summary>
		/// _rgpdt and _rgstrPage are parallel: tab i edits _rgpdt[i] under the title _rgstrPage[i].
		/// The last pair must be the receipt, because InitializeComponent puts the offset editor on
		/// the last tab.
		/// </summary>
		private static readonly PrintDocumentType[] _rgpdt = new PrintDocumentType[] {
			PrintDocumentType.Default, PrintDocumentType.SocialInsurance, PrintDocumentType.NationalInsurance, PrintDocumentType.Receipt };
		private static readonly string[] _rgstrPage = new string[] { "医療機関", "社保レセプト", "国保レセプト", "領収証" };

		private TabControl _tc;
		private EditOfficeInfo[] _rgeoi = new EditOfficeInfo[_rgpdt.Length];
		private EditOffset _eo;
		private Button _btnOK;
		private Button _btnCancel;

		public OfficeInfoSettingForm()
		{
			InitializeComponent();
			for (int i = 0; i < _rgpdt.Length; i++)
			{
				this._rgeoi[i].Data = Global.OfficeInfoSetting.GetOfficeInfo(_rgpdt[i]);
			}
			OffsetItem oi = Global.Setting.OffsetList.GetOffsetItem(OffsetType.Receipt);
			this._eo.Overlay = oi.Overlay;
			this._eo.X = oi.X;
			this._eo.Y = oi.Y;
		}

		/// <summary>
		/// The claims take the prefecture number from the clinic address, so an address that
		/// names no prefecture is saved only when the user insists.
		/// </summary>
		private void _btnOK_Click(object sender, EventArgs e)
		{
			// Only the first tab's (Default) address is checked, and an ID of 0 means no
			// prefecture was found. Answering No, the default button, keeps the dialog open on
			// that tab.
			if (ConvenienceDictionary.GetPrefectureID(this._rgeoi[0].Address) == 0
				&& DialogResult.Yes != MessageBox.Show("医療機関所在地から都道府県がわかりません。このままではレセプトの都道府県番号が正しく設定されません。" + Environment.NewLine
					+ "都道府県を省略せずに入力して下さい。このまま保存しますか？",
					Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
			{
				this._tc.SelectedIndex = 0;
				return;
			}
			// Data の読み出しで入力内容が Global.OfficeInfoSetting の各 OfficeInfo に書き戻されます
			foreach (EditOfficeInfo eoi in this._rgeoi)
			{
				OfficeInfo oiData = eoi.Data;
			}
			OffsetItem oi = Global.Setting.OffsetList.GetOffsetItem(OffsetType.Receipt);
			oi.Overlay = this._eo.Overlay;
			oi.X = this._eo.X;
			oi.Y = this._eo.Y;
			try
			{
				// The folder may not exist yet on the first save.
				Directory.CreateDirectory(Path.GetDirectoryName(FileName.OfficeInfo));
				using (Stream s = File.Create(FileName.OfficeInfo))
				{
					new XmlSerializer(typeof(OfficeInfoSetting)).Serialize(s, Global.OfficeInfoSetting);
				}
			}
			catch (Exception ex)
			{
				Util.ShowErrorMessage("医療機関情報を保存できませんでした。" + ex.Message);
				return;
			}
			Global.Save();
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this._tc = new TabControl();
			this._eo = new EditOffset();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(520, 374);
			this._tc.Location = new Point(8, 8);
			this._tc.Size = new Size(504, 326);
			for (int i = 0; i < _rgpdt.Length; i++)
			{
				TabPage tp = new TabPage(_rgstrPage[i]);
				this._rgeoi[i] = new EditOfficeInfo();
				this._rgeoi[i].Dock = DockStyle.Fill;
				tp.Controls.Add(this._rgeoi[i]);
				this._tc.TabPages.Add(tp);
			}
			// The offset sits at the right of the receipt page; Fill takes the rest.
			this._eo.Dock = DockStyle.Right;
			this._tc.TabPages[_rgpdt.Length - 1].Controls.Add(this._eo);
			this._btnOK.Location = new Point(356, 340);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "OK";
			this._btnOK.Click += new EventHandler(this._btnOK_Click);
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(437, 340);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._tc, this._btnOK, this._btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OfficeInfoSettingForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "医療機関設定";
			this.ResumeLayout(false);
		}
	}
}
