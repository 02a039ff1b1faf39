/*
 * A modal dialog for reviewing the per-row site and disease entries of a KartePrintData before
 * printing, and for choosing what to print. The constructor puts the data's Sites into an
 * owner-drawn list box, and the add, delete and edit handlers change both at the same index so
 * they stay aligned. On close, OnClosing stores the Sites back on the Karte. When the dialog
 * closes with OK or Yes (the preview button), the FormClosing handler copies the checkbox choices
 * into the data. The printer settings control supplies the PrintDocument.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace GarreRen.AllaRa {
	public class QuickPrintNo1KarteForm : StandardForm {
		private Button _btnCancel;
		private Button _btnOK;
		private IContainer components;
		private RenderRegion _rr;
		private Button _btnEdit;
		private Button _btnDelete;
		private Button _btnAdd;
		private Label _laList;
		private ListBox _lb;
		private Button _btnPreview;
		private KartePrintData _kpd;
		private PrinterSettingControl _pcs;
		private CheckBox _cbPrintInsuranceInformation;
		private CheckBox _cbPrintFrame;
		private CheckBox _cbPrintDisease;
		private OffsetItem _oi;

		public PrintDocument GetPrintDocument() {
			return _pcs.GetPrintDocument();
		}
		public QuickPrintNo1KarteForm(KartePrintData kpd) {
			//
			// required for windows form designer support
			//
			InitializeComponent();
			_kpd = kpd;
			string karteID = _kpd.Karte.GetPrintKarteID(kpd.ValidDate);
			// ShowReason is true only for a two-character ID whose second character is not '3'.
			// For example, "12" gives true, "13" gives false, and any other length gives false.
			_kpd.ShowReason = karteID.Length == 2 ? karteID[1] != '3' : false;
			_kpd.PrintInsuraceInformation = true;
			_rr = new RenderRegion(Font);
			// The list items are the same objects as _kpd.Sites, in the same order. Later handlers
			// index both with SelectedIndex.
			_lb.Items.AddRange(_kpd.Sites);
		}

		/// <summary>
		/// OnLoad
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e) {
			base.OnLoad (e);

			// OwnerDrawFixed gives every row this one height, three times the default.
			_lb.ItemHeight = _lb.ItemHeight * 3;			
			_oi = Global.Setting.OffsetList.GetOffsetItem(_kpd.GetInsuranceID());
			// Matching the header width to the list makes the header's column units line up with
			// the rows.
			_laList.Width = _lb.Width;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing )	if(components != null)components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnEdit = new System.Windows.Forms.Button();
			this._btnDelete = new System.Windows.Forms.Button();
			this._btnAdd = new System.Windows.Forms.Button();
			this._laList = new System.Windows.Forms.Label();
			this._lb = new System.Windows.Forms.ListBox();
			this._btnPreview = new System.Windows.Forms.Button();
			this._pcs = new PrinterSettingControl();
			this._cbPrintInsuranceInformation = new System.Windows.Forms.CheckBox();
			this._cbPrintFrame = new System.Windows.Forms.CheckBox();
			this._cbPrintDisease = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(530, 332);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 11;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(449, 332);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 10;
			this._btnOK.Text = "印刷";
			// 
			// _btnEdit
			// 
			this._btnEdit.AutoSize = true;
			this._btnEdit.Enabled = false;
			this._btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnEdit.Location = new System.Drawing.Point(512, 128);
			this._btnEdit.Name = "_btnEdit";
			this._btnEdit.Size = new System.Drawing.Size(100, 27);
			this._btnEdit.TabIndex = 4;
			this._btnEdit.Text = "病名編集(&E)...";
			this._btnEdit.Click += new System.EventHandler(this._btnEdit_Click);
			// 
			// _btnDelete
			// 
			this._btnDelete.AutoSize = true;
			this._btnDelete.Enabled = false;
			this._btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDelete.Location = new System.Drawing.Point(512, 96);
			this._btnDelete.Name = "_btnDelete";
			this._btnDelete.Size = new System.Drawing.Size(100, 27);
			this._btnDelete.TabIndex = 3;
			this._btnDelete.Text = "病名削除(&D)";
			this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
			// 
			// _btnAdd
			// 
			this._btnAdd.AutoSize = true;
			this._btnAdd.Enabled = false;
			this._btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnAdd.Location = new System.Drawing.Point(512, 64);
			this._btnAdd.Name = "_btnAdd";
			this._btnAdd.Size = new System.Drawing.Size(100, 27);
			this._btnAdd.TabIndex = 2;
			this._btnAdd.Text = "病名追加(&A)...";
			this._btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
			// 
			// _laList
			// 
			this._laList.Location = new System.Drawing.Point(8, 6);
			this._laList.Name = "_laList";
			this._laList.Size = new System.Drawing.Size(496, 23);
			this._laList.TabIndex = 0;
			this._laList.Paint += new System.Windows.Forms.PaintEventHandler(this._laList_Paint);
			// 
			// _lb
			// 
			this._lb.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._lb.Location = new System.Drawing.Point(8, 30);
			this._lb.Name = "_lb";
			this._lb.Size = new System.Drawing.Size(496, 225);
			this._lb.TabIndex = 1;
			this._lb.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this._lb_DrawItem);
			this._lb.SelectedIndexChanged += new System.EventHandler(this._lb_SelectedIndexChanged);
			// 
			// _btnPreview
			// 
			this._btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnPreview.AutoSize = true;
			this._btnPreview.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this._btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnPreview.Location = new System.Drawing.Point(331, 332);
			this._btnPreview.Name = "_btnPreview";
			this._btnPreview.Size = new System.Drawing.Size(112, 27);
			this._btnPreview.TabIndex = 9;
			this._btnPreview.Text = "プレビュー(&V)...";
			// 
			// _pcs
			// 
			this._pcs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._pcs.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this._pcs.Location = new System.Drawing.Point(8, 299);
			this._pcs.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._pcs.Name = "_pcs";
			this._pcs.PrinterDocumentType = PrinterDocumentType.Karte;
			this._pcs.Size = new System.Drawing.Size(253, 60);
			this._pcs.TabIndex = 8;
			// 
			// _cbPrintInsuranceInformation
			// 
			this._cbPrintInsuranceInformation.AutoSize = true;
			this._cbPrintInsuranceInformation.Checked = true;
			this._cbPrintInsuranceInformation.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbPrintInsuranceInformation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbPrintInsuranceInformation.Location = new System.Drawing.Point(159, 265);
			this._cbPrintInsuranceInformation.Name = "_cbPrintInsuranceInformation";
			this._cbPrintInsuranceInformation.Size = new System.Drawing.Size(156, 23);
			this._cbPrintInsuranceInformation.TabIndex = 6;
			this._cbPrintInsuranceInformation.Text = "保険内容を印刷する(&I)";
			// 
			// _cbPrintFrame
			// 
			this._cbPrintFrame.AutoSize = true;
			this._cbPrintFrame.Checked = true;
			this._cbPrintFrame.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbPrintFrame.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbPrintFrame.Location = new System.Drawing.Point(8, 265);
			this._cbPrintFrame.Name = "_cbPrintFrame";
			this._cbPrintFrame.Size = new System.Drawing.Size(134, 23);
			this._cbPrintFrame.TabIndex = 5;
			this._cbPrintFrame.Text = "枠線を印刷する(&F)";
			// 
			// _cbPrintDisease
			// 
			this._cbPrintDisease.AutoSize = true;
			this._cbPrintDisease.Checked = true;
			this._cbPrintDisease.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbPrintDisease.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbPrintDisease.Location = new System.Drawing.Point(321, 265);
			this._cbPrintDisease.Name = "_cbPrintDisease";
			this._cbPrintDisease.Size = new System.Drawing.Size(147, 23);
			this._cbPrintDisease.TabIndex = 7;
			this._cbPrintDisease.Text = "傷病名を印刷する(&S)";
			// 
			// QuickPrintNo1KarteForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(623, 368);
			this.Controls.Add(this._cbPrintDisease);
			this.Controls.Add(this._cbPrintInsuranceInformation);
			this.Controls.Add(this._cbPrintFrame);
			this.Controls.Add(this._pcs);
			this.Controls.Add(this._btnPreview);
			this.Controls.Add(this._btnEdit);
			this.Controls.Add(this._btnDelete);
			this.Controls.Add(this._btnAdd);
			this.Controls.Add(this._laList);
			this.Controls.Add(this._lb);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuickPrintNo1KarteForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "1号カルテ印刷";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QuickPrintNo1KarteForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void _lb_DrawItem(object sender, DrawItemEventArgs e) {
			if(e.Index >= 0 && e.Index < _lb.Items.Count) {
				// Columns are sized in units of one twenty-fourth of the row width, using integer
				// division. A 496-pixel row gives 20-pixel units, so the number column is 40 px
				// and the site column is 180 px.
				int mag = e.Bounds.Width / 24;

				Brush brush = new SolidBrush(e.ForeColor);
				Pen pen = new Pen(brush);
				StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
			
				e.DrawBackground();

				Rectangle rc = e.Bounds;
				rc.Width = mag * 2;
				ControlPaint.DrawButton(e.Graphics, rc, ButtonState.Normal);
				// Row numbers are shown 1-based.
				e.Graphics.DrawString((e.Index + 1).ToString(), Font, brush, rc, sf);

				if(_lb.Items[e.Index] != null) {
					PrintKarteSiteUnitCollection ps = (PrintKarteSiteUnitCollection)_lb.Items[e.Index];

					// Empty collections, such as those left by delete, show only the row number.
					if(ps.Sites.Count > 0) {
						sf.Alignment = StringAlignment.Near;

						rc.X += rc.Width;
						rc.Width = mag * 9;
						_rr.Draw(e.Graphics, ps.Sites, brush, pen, rc, false, KarteRenderType.Render);

						rc.X += rc.Width;
						rc.Width = mag * 2;
						e.Graphics.DrawString(ps.Reason, Font, brush, rc, sf);

						rc.X += rc.Width;
						rc.Width = mag * 5;
						e.Graphics.DrawString(Util.DateStringFromObject(ps.StartDate, "d"), Font, brush, rc, sf);

						rc.X += rc.Width;
						rc.Width = mag * 5;
						e.Graphics.DrawString(Util.DateStringFromObject(ps.EndDate, "d"), Font, brush, rc, sf);

						rc.X += rc.Width;
						rc.Width = mag * 3;
						e.Graphics.DrawString(GlobalMethod.GetDiseaseStatus(ps.DiseaseStatus), Font, brush, rc, sf);
					}
				}

				// New GDI objects are made and disposed on every item draw.
				brush.Dispose();
				pen.Dispose();
				sf.Dispose();

				e.DrawFocusRectangle();
			}
		}

		private void _laList_Paint(object sender, PaintEventArgs e) {
			// Uses the same unit scheme as _lb_DrawItem. The reason heading is drawn only when
			// ShowReason is set.
			int mag = _laList.Width / 24;

			Brush brush = new SolidBrush(ForeColor);

			Rectangle rc = _laList.ClientRectangle;
			rc.Width = mag * 9;
			rc.X += mag;
			StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			e.Graphics.DrawString("部位・傷病名", Font, brush, rc, sf);

			rc.X += rc.Width;
			rc.Width = mag * 2;
			if(_kpd.ShowReason) {
				e.Graphics.DrawString("職務", Font, brush, rc, sf);
			}

			rc.X += rc.Width;
			rc.Width = mag * 5;
			e.Graphics.DrawString("開始", Font, brush, rc, sf);

			rc.X += rc.Width;
			rc.Width = mag * 5;
			e.Graphics.DrawString("終了", Font, brush, rc, sf);

			rc.X += rc.Width;
			rc.Width = mag * 3;
			sf.Alignment = StringAlignment.Near;
			e.Graphics.DrawString("転帰", Font, brush, rc, sf);

			brush.Dispose();
			sf.Dispose();
		}

		private void _btnAdd_Click(object sender, EventArgs e) {
			if(_lb.SelectedIndex >= 0) {
				SitePickerForm spf  = new SitePickerForm(_kpd);
				if(DialogResult.OK == spf.ShowDialog()) {
					PrintKarteSiteUnitCollection retPsc = spf.GetSelectedItem();
                    // The picked collection replaces the selected row in both the data and the
                    // list.
                    _kpd.Sites[_lb.SelectedIndex] = retPsc;
					_lb.Items[_lb.SelectedIndex] = retPsc;
					_lb.Invalidate();
				}
			}

			EnableButton();
		}

		private void _btnDelete_Click(object sender, EventArgs e) {
			if(_lb.SelectedIndex >= 0) {
				// Delete replaces the row with an empty collection instead of removing it, so the
				// row count and indices never shift.
				PrintKarteSiteUnitCollection delPsc = new PrintKarteSiteUnitCollection();
                _kpd.Sites[_lb.SelectedIndex] = delPsc;
				_lb.Items[_lb.SelectedIndex] = delPsc;
				_lb.Invalidate();
			}

			EnableButton();
		}

		/// <summary>
		/// Turns OK and Preview on when any row has sites. It does not turn them off otherwise.
		/// </summary>
		private void EnableButton() {
            foreach(PrintKarteSiteUnitCollection psc in _kpd.Sites) {
				if(psc.Sites.Count > 0) {
					_btnOK.Enabled = true;
					_btnPreview.Enabled = true;
					break;
				}
			}
		}

		private void _lb_SelectedIndexChanged(object sender, EventArgs e) {
			// Add works for any selected row, while Delete and Edit need a non-empty row. With no
			// selection, Delete and Edit keep their previous state.
			_btnAdd.Enabled = _lb.SelectedIndex >= 0;

			if(_lb.SelectedIndex >= 0) {
				PrintKarteSiteUnitCollection psc = _kpd.Sites[_lb.SelectedIndex];
				_btnDelete.Enabled = psc.Sites.Count > 0;
				_btnEdit.Enabled = psc.Sites.Count > 0;
			}
		}

		private void _btnEdit_Click(object sender, EventArgs e) {
			if(_lb.SelectedIndex >= 0 && _kpd.Sites[_lb.SelectedIndex].Sites.Count > 0) {
				// The edit dialog works on the row's collection object itself, so a repaint is all
				// that follows.
				EditPrintKarteDisease epd = new EditPrintKarteDisease(_kpd.Sites[_lb.SelectedIndex], _kpd.ShowReason);
				if(epd.ShowDialog() == DialogResult.OK) {
					_lb.Invalidate();
				}
			}
		}

		#region QuickPrintNo1KarteForm_FormClosing
		/// <summary>
		/// Sites are written back whatever the DialogResult, including cancel. Null is stored when
		/// every row is empty.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e) {
			if (this.HasSitesData()) {
				_kpd.Karte.SetPrintKarteSiteUnit(_kpd.Sites);
			} else {
				_kpd.Karte.SetPrintKarteSiteUnit(null);
			}

            base.OnClosing(e);
		}

		private bool HasSitesData() {
			foreach(PrintKarteSiteUnitCollection psc in _kpd.Sites) {
				if(psc.Sites.Count > 0) {
					return true;
				}
			}

			return false;
		}

		private void QuickPrintNo1KarteForm_FormClosing(object sender, FormClosingEventArgs e) {
			// Printing needs at least one checked option. Otherwise an error is shown and closing
			// is cancelled, so the dialog stays open.
			if(DialogResult == DialogResult.OK || DialogResult == DialogResult.Yes) {
				if(!_cbPrintFrame.Checked && !_cbPrintDisease.Checked && !_cbPrintInsuranceInformation.Checked) {
					Util.ShowErrorMessage("印刷項目を最低ひとつはチェックして下さい。");
					e.Cancel = true;
					return;
				}
				
				_kpd.Overlay = _cbPrintFrame.Checked;
				_kpd.PrintInsuraceInformation = _cbPrintInsuranceInformation.Checked;
				_kpd.PrintDisease = _cbPrintDisease.Checked;
				_kpd.PrintKarte = true;
			}
		}
		#endregion
    }
}
