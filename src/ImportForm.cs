using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// CSV から読んだ患者を確かめて取り込みます。先頭の行は見出しです。
	/// 取り込んだカルテは PatientData.SaveAsImport で保存されます。
	/// </summary>
	public class ImportForm : StandardForm
	{
		private ListView _lv;
		private Button _btnOK;
		private Button _btnCancel;
		private List<string[]> _rows;

		public ImportForm(List<string[]> csvRows)
		{
			InitializeComponent();
			this._rows = csvRows;
			if (csvRows.Count > 0)
			{
				foreach (string str in csvRows[0])
				{
					this._lv.Columns.Add(str, 100);
				}
			}
			for (int i = 1; i < csvRows.Count; i++)
			{
				this._lv.Items.Add(new ListViewItem(csvRows[i]));
			}
		}

		/// <summary>
		/// 一覧の患者を PatientData.SaveAsImport で保存します。
		/// </summary>
		private void Import()
		{
			throw new NotImplementedException();
		}

		private void _btnOK_Click(object sender, EventArgs e)
		{
			this.Import();
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this._lv = new ListView();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();
			this.ClientSize = new Size(720, 420);
			this._lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lv.FullRowSelect = true;
			this._lv.Location = new Point(8, 8);
			this._lv.Size = new Size(704, 370);
			this._lv.View = View.Details;
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.Location = new Point(556, 386);
			this._btnOK.Size = new Size(75, 27);
			this._btnOK.Text = "取り込み";
			this._btnOK.Click += new EventHandler(this._btnOK_Click);
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(637, 386);
			this._btnCancel.Size = new Size(75, 27);
			this._btnCancel.Text = "キャンセル";
			this.CancelButton = this._btnCancel;
			this.Controls.AddRange(new Control[] { this._lv, this._btnOK, this._btnCancel });
			this.Name = "ImportForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "CSV からインポート";
			this.ResumeLayout(false);
		}
	}
}
