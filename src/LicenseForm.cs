/*
 * Lists every file in the license folder, sorted by name, with the key's ID, start and end months
 * and today's state, or a note when the file does not load as a key. Add checks that the chosen
 * file loads as a key, copies it into the folder over any file of the same name, and closes with
 * OK. A failed copy shows the error and leaves the dialog open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// ライセンス管理です。ライセンスフォルダーのファイルをすべて、読めたキーの医療機関コードと期間、
	/// 今日の状態とともに一覧し、利用者が持っているキーファイルをフォルダーに追加します。
	/// 追加するファイルは LicenseUtil で読めるものに限ります。追加すると OK で閉じます(呼び出し側が再起動します)。
	/// </summary>
	public class LicenseForm : StandardForm
	{
		private ListView _lv;
		private Button _btnAdd;
		private Button _btnClose;

		public LicenseForm()
		{
			InitializeComponent();
			// Created first so GetFiles finds the folder even before any key has been added.
			Directory.CreateDirectory(EagleLicense.LicenseFolder);
			string[] files = Directory.GetFiles(EagleLicense.LicenseFolder);
			Array.Sort(files);
			foreach (string strFile in files)
			{
				LicenseKey lk = LicenseUtil.LoadLicenseKey(strFile);
				string strName = Path.GetFileName(strFile);
				if (lk.IsEmpty)
				{
					this._lv.Items.Add(new ListViewItem(new string[] { strName, "", "", "", "ライセンスキーではありません" }));
				}
				else
				{
					this._lv.Items.Add(new ListViewItem(new string[] { strName, lk.ID, lk.StartDate.ToString("yyyy/MM"), lk.EndDate.ToString("yyyy/MM"), GetState(lk) }));
				}
			}
		}

		/// <summary>
		/// A key covers whole months, from the first day of its start month to the last day of its
		/// end month.
		/// </summary>
		private static string GetState(LicenseKey lk)
		{
			DateTime dt = Global.Now;
			if (dt < new DateTime(lk.StartDate.Year, lk.StartDate.Month, 1))
			{
				return "開始前";
			}
			// The end bound is exclusive, at the first day of the month after EndDate: an end
			// month of March gives April 1, so all of March 31 is still valid.
			if (dt >= new DateTime(lk.EndDate.Year, lk.EndDate.Month, 1).AddMonths(1))
			{
				return "期限切れ";
			}
			return "有効";
		}

		private void _btnAdd_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = "ライセンスキーファイルの選択";
			if (DialogResult.OK != dlg.ShowDialog())
			{
				return;
			}
			if (LicenseUtil.LoadLicenseKey(dlg.FileName).IsEmpty)
			{
				Util.ShowErrorMessage("ライセンスキーファイルではありません。");
				return;
			}
			try
			{
				Directory.CreateDirectory(EagleLicense.LicenseFolder);
				File.Copy(dlg.FileName, Path.Combine(EagleLicense.LicenseFolder, Path.GetFileName(dlg.FileName)), true);
			}
			catch (Exception ex)
			{
				Util.ShowErrorMessage("ライセンスキーを追加できませんでした。" + ex.Message);
				return;
			}
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this._lv = new ListView();
			this._btnAdd = new Button();
			this._btnClose = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(520, 240);
			this._lv.Columns.Add("ファイル", 120);
			this._lv.Columns.Add("医療機関コード", 100);
			this._lv.Columns.Add("開始", 70);
			this._lv.Columns.Add("終了", 70);
			this._lv.Columns.Add("状態", 140);
			this._lv.FullRowSelect = true;
			this._lv.Location = new Point(8, 8);
			this._lv.Size = new Size(504, 192);
			this._lv.View = View.Details;
			this._btnAdd.Location = new Point(8, 206);
			this._btnAdd.Size = new Size(75, 27);
			this._btnAdd.Text = "追加...";
			this._btnAdd.Click += new EventHandler(this._btnAdd_Click);
			this._btnClose.DialogResult = DialogResult.Cancel;
			this._btnClose.Location = new Point(437, 206);
			this._btnClose.Size = new Size(75, 27);
			this._btnClose.Text = "閉じる";
			this.CancelButton = this._btnClose;
			this.Controls.AddRange(new Control[] { this._lv, this._btnAdd, this._btnClose });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicenseForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "ライセンス管理";
			this.ResumeLayout(false);
		}
	}
}
