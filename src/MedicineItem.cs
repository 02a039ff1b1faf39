/*
 * Shows one medicine record as an editable row: a select check box, a body panel filled by
 * GlobalMethod.BuildMedicineControl, a classification list, a comment combo, a generic-change
 * check box and a five-slot dosage table. The constructor only stores the record, classification,
 * date and flags, and OnLoad builds and fills the controls from them. Edits write straight back
 * into the held MedicineRecordBase. Classification, comment and selection changes also raise the
 * public CheckChanged delegate, with the row's check box as the sender, so a host can react.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace GarreRen.AllaRa
{
	public class MedicineItem : UserControl
	{
		CheckBox _cb;
		Panel _paBody;
		ComboBox _cbComment;
		MedicineRecordBase _mrb;
		ComboBox _comClassify;
		/// <summary>
		/// This is a public delegate field, not an event. OnLoad passes its current value to
		/// BuildMedicineControl, so handlers added after load do not reach the body controls.
		/// </summary>
		public EventHandler CheckChanged;
		MedicineClassify _mc;
		CheckBox _cbGeneric;
		DateTime _dt;
		TableLayoutPanel _tlp;
		Label label1;
		Label label4;
		Label label3;
		Label label2;
		Label label5;
		Label _lRising;
		Label _lBed;
		Label _lDinner;
		Label _lLunch;
		Label _lBreakfast;
		bool _bShowRejectGeneric;
		bool _bShowDosageRegimen;

		public bool Checked
		{
			get { return _cb.Checked; }
			set { _cb.Checked = value; }
		}

		public MedicineRecordBase MedicineRecord
		{
			get { return _mrb; }
		}

		public MedicineItem(MedicineRecordBase mrb, MedicineClassify mc, DateTime dt, bool bShowRejectGeneric, bool bShowDosageRegimen)
		{
			InitializeComponent();

			_mrb = mrb;
			_mc = mc;
			_dt = dt;
			// The reject-generic box can only be shown when Global.IsAfterChange is true for the
			// record date. Otherwise the caller's flag is ignored.
			_bShowRejectGeneric = Global.IsAfterChange(dt) ? bShowRejectGeneric : false;
			_bShowDosageRegimen = bShowDosageRegimen;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			GlobalMethod.BuildMedicineControl(_mrb, _paBody, false, CheckChanged);

			// コンボボックスにアイテムを登録
			object[] objects = null;
			MedicineClassify mc = _mrb.Classify;
			// The master entry for the code and date can override the record's classification. For
			// example, a record classed Internal whose master entry is DentalOnly is offered 内服,
			// 頓服, 外用 and 特定 rather than only 内服 and 頓服.
			UnifiedMedicineRecord umr = MasterBase.Master.MedicineMaster.GetUnifiedMedicine(_mrb.CodeNumber, _dt);
			if (umr != null && umr.Classify == MedicineClassify.DentalOnly)
				mc = MedicineClassify.DentalOnly;
			switch (mc)
			{
				case MedicineClassify.None:
				default:
					objects = new object[] { "内服", "頓服", "外用", "特定", "注射", "OAct", "歯科用薬剤", "歯周特定薬剤", "OA" };
					break;
				case MedicineClassify.Internal:
				case MedicineClassify.Once:
					objects = new object[] { "内服", "頓服" };
					break;
				case MedicineClassify.External:
				case MedicineClassify.Special:
					objects = new object[] { "外用", "特定" };
					break;
				case MedicineClassify.Injection:
					objects = new object[] { "注射" };
					break;
				case MedicineClassify.OAct:
					objects = new object[] { "OAct" };
					break;
				case MedicineClassify.DentalOnly:
					objects = new object[] { "内服", "頓服", "外用", "特定" };
					break;
				case MedicineClassify.Perio:
					objects = new object[] { "歯周特定薬剤" };
					break;
                case MedicineClassify.OA:
					objects = new object[] { "OA" };
					break;
			}
			_comClassify.Items.AddRange(objects);
			// Setting SelectedItem fires _comClassify_SelectedIndexChanged, which writes the
			// classification back and raises CheckChanged. If the string is not in the list,
			// nothing is selected, so the last item is chosen instead; in the full list that is
			// OA.
			_comClassify.SelectedItem = GlobalMethod.ClassifyStringFromClassify(_mrb.Classify);
			if (_comClassify.SelectedItem == null)
				_comClassify.SelectedIndex = _comClassify.Items.Count - 1;

			// 歯周と特定の種別では、コメントは使用しない
			if (_mc == MedicineClassify.Perio || _mc == MedicineClassify.Special)
				_cbComment.Visible = false;
			else
				_cbComment.Text = _mrb.Comment;

			_cbGeneric.Visible = _bShowRejectGeneric;

			_tlp.Visible = _bShowDosageRegimen;
			// 用法の回数をセットします
			if (_bShowDosageRegimen)
			{
				ShowDosageRegimenTable(_lRising, _mrb.Rising);
				ShowDosageRegimenTable(_lBreakfast, _mrb.Breakfast);
				ShowDosageRegimenTable(_lLunch, _mrb.Lunch);
				ShowDosageRegimenTable(_lDinner, _mrb.Dinner);
				ShowDosageRegimenTable(_lBed, _mrb.Bed);
			}

			// 一般名処方の場合は、チェックボックスを使用不可にしておく
			if (_mrb.IsCommoneName)
				_cbGeneric.Enabled = false;
		}

		/// <summary>
		/// Copies the value, multiple, comment, reject-generic flag and classification into the
		/// held record and its controls; the setters fire the handlers above. The body panel is
		/// scanned in Controls order. The first enabled control whose exact type is TextBox or
		/// ComboBox gets Value, the second gets Multiple, and then the loop stops. Subclasses of
		/// those types are skipped.
		/// </summary>
		public void SetMedicineRecordBase(MedicineRecordBase mrb)
		{
			int wCount = 0;
			_mrb.Value = mrb.Value;
			_mrb.Multiple = mrb.Multiple;
			_cbComment.Text = mrb.Comment;
			_cbGeneric.Checked = mrb.RejectGeneric;
			_comClassify.SelectedItem = GlobalMethod.ClassifyStringFromClassify(mrb.Classify);
			for (int i = 0; i < _paBody.Controls.Count; i++)
			{
				Control ct = _paBody.Controls[i];
				if (ct.Enabled)
				{
					if (ct.GetType() == typeof(TextBox) || ct.GetType() == typeof(ComboBox))
					{
						if (wCount == 0)
						{
							ct.Text = mrb.Value.ToString();
							wCount++;
						}
						else
						{
							ct.Text = mrb.Multiple.ToString();
							break;
						};
					}
				}
			}
		}

		#region Form interface

		private void InitializeComponent()
		{
			this._cb = new System.Windows.Forms.CheckBox();
			this._paBody = new System.Windows.Forms.Panel();
			this._cbComment = new System.Windows.Forms.ComboBox();
			this._comClassify = new System.Windows.Forms.ComboBox();
			this._cbGeneric = new System.Windows.Forms.CheckBox();
			this._tlp = new System.Windows.Forms.TableLayoutPanel();
			this._lBed = new System.Windows.Forms.Label();
			this._lDinner = new System.Windows.Forms.Label();
			this._lLunch = new System.Windows.Forms.Label();
			this._lBreakfast = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._lRising = new System.Windows.Forms.Label();
			this._tlp.SuspendLayout();
			this.SuspendLayout();
			// 
			// _cb
			// 
			this._cb.Dock = System.Windows.Forms.DockStyle.Left;
			this._cb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cb.Location = new System.Drawing.Point(1, 1);
			this._cb.Name = "_cb";
			this._cb.Size = new System.Drawing.Size(16, 30);
			this._cb.TabIndex = 0;
			this._cb.CheckedChanged += new System.EventHandler(this._cb_CheckedChanged);
			// 
			// _paBody
			// 
			this._paBody.Dock = System.Windows.Forms.DockStyle.Fill;
			this._paBody.Location = new System.Drawing.Point(17, 1);
			this._paBody.Name = "_paBody";
			this._paBody.Size = new System.Drawing.Size(243, 30);
			this._paBody.TabIndex = 1;
			// 
			// _cbComment
			// 
			this._cbComment.Dock = System.Windows.Forms.DockStyle.Right;
			this._cbComment.DropDownWidth = 200;
			this._cbComment.Items.AddRange(new object[] {
            "分３　毎食後服用",
            "分２　朝・夕食後服用",
            "分３　毎食前服用",
            "1日1回",
            "就寝時服用",
            "疼痛時服用",
            "適時含嗽",
            "適時塗布"});
			this._cbComment.Location = new System.Drawing.Point(360, 1);
			this._cbComment.Name = "_cbComment";
			this._cbComment.Size = new System.Drawing.Size(172, 20);
			this._cbComment.TabIndex = 3;
			this._cbComment.TextChanged += new System.EventHandler(this._cbComment_TextChanged);
			// 
			// _comClassify
			// 
			this._comClassify.Dock = System.Windows.Forms.DockStyle.Right;
			this._comClassify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comClassify.FormattingEnabled = true;
			this._comClassify.Location = new System.Drawing.Point(260, 1);
			this._comClassify.Name = "_comClassify";
			this._comClassify.Size = new System.Drawing.Size(100, 20);
			this._comClassify.TabIndex = 4;
			this._comClassify.SelectedIndexChanged += new System.EventHandler(this._comClassify_SelectedIndexChanged);
			// 
			// _cbGeneric
			// 
			this._cbGeneric.AutoSize = true;
			this._cbGeneric.Dock = System.Windows.Forms.DockStyle.Right;
			this._cbGeneric.Location = new System.Drawing.Point(532, 1);
			this._cbGeneric.Name = "_cbGeneric";
			this._cbGeneric.Size = new System.Drawing.Size(72, 30);
			this._cbGeneric.TabIndex = 5;
			this._cbGeneric.Text = "変更不可";
			this._cbGeneric.UseVisualStyleBackColor = true;
			this._cbGeneric.CheckedChanged += new System.EventHandler(this._cbGeneric_CheckedChanged);
			// 
			// _tlp
			// 
			this._tlp.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
			this._tlp.ColumnCount = 10;
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this._tlp.Controls.Add(this._lBed, 9, 0);
			this._tlp.Controls.Add(this._lDinner, 7, 0);
			this._tlp.Controls.Add(this._lLunch, 5, 0);
			this._tlp.Controls.Add(this._lBreakfast, 3, 0);
			this._tlp.Controls.Add(this.label1, 0, 0);
			this._tlp.Controls.Add(this.label5, 8, 0);
			this._tlp.Controls.Add(this.label4, 6, 0);
			this._tlp.Controls.Add(this.label3, 4, 0);
			this._tlp.Controls.Add(this.label2, 2, 0);
			this._tlp.Controls.Add(this._lRising, 1, 0);
			this._tlp.Dock = System.Windows.Forms.DockStyle.Right;
			this._tlp.Location = new System.Drawing.Point(604, 1);
			this._tlp.Margin = new System.Windows.Forms.Padding(0);
			this._tlp.Name = "_tlp";
			this._tlp.RowCount = 1;
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.Size = new System.Drawing.Size(201, 30);
			this._tlp.TabIndex = 6;
			// 
			// _lBed
			// 
			this._lBed.AutoSize = true;
			this._lBed.Cursor = System.Windows.Forms.Cursors.Hand;
			this._lBed.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lBed.Location = new System.Drawing.Point(184, 1);
			this._lBed.Name = "_lBed";
			this._lBed.Size = new System.Drawing.Size(13, 28);
			this._lBed.TabIndex = 9;
			this._lBed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._lBed.MouseClick += new System.Windows.Forms.MouseEventHandler(this._lBed_MouseClick);
			// 
			// _lDinner
			// 
			this._lDinner.AutoSize = true;
			this._lDinner.Cursor = System.Windows.Forms.Cursors.Hand;
			this._lDinner.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lDinner.Location = new System.Drawing.Point(144, 1);
			this._lDinner.Name = "_lDinner";
			this._lDinner.Size = new System.Drawing.Size(13, 28);
			this._lDinner.TabIndex = 8;
			this._lDinner.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._lDinner.MouseClick += new System.Windows.Forms.MouseEventHandler(this._lDinnig_MouseClick);
			// 
			// _lLunch
			// 
			this._lLunch.AutoSize = true;
			this._lLunch.Cursor = System.Windows.Forms.Cursors.Hand;
			this._lLunch.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lLunch.Location = new System.Drawing.Point(104, 1);
			this._lLunch.Name = "_lLunch";
			this._lLunch.Size = new System.Drawing.Size(13, 28);
			this._lLunch.TabIndex = 7;
			this._lLunch.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._lLunch.MouseClick += new System.Windows.Forms.MouseEventHandler(this._lLunch_MouseClick);
			// 
			// _lBreakfast
			// 
			this._lBreakfast.AutoSize = true;
			this._lBreakfast.Cursor = System.Windows.Forms.Cursors.Hand;
			this._lBreakfast.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lBreakfast.Location = new System.Drawing.Point(64, 1);
			this._lBreakfast.Name = "_lBreakfast";
			this._lBreakfast.Size = new System.Drawing.Size(13, 28);
			this._lBreakfast.TabIndex = 6;
			this._lBreakfast.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._lBreakfast.MouseClick += new System.Windows.Forms.MouseEventHandler(this._lBreakfast_MouseClick);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(4, 1);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(13, 28);
			this.label1.TabIndex = 0;
			this.label1.Text = "起";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label5.Location = new System.Drawing.Point(164, 1);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(13, 28);
			this.label5.TabIndex = 4;
			this.label5.Text = "寝";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label4.Location = new System.Drawing.Point(124, 1);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(13, 28);
			this.label4.TabIndex = 3;
			this.label4.Text = "夕";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label3.Location = new System.Drawing.Point(84, 1);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(13, 28);
			this.label3.TabIndex = 2;
			this.label3.Text = "昼";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label2.Location = new System.Drawing.Point(44, 1);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(13, 28);
			this.label2.TabIndex = 1;
			this.label2.Text = "朝";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _lRising
			// 
			this._lRising.AutoSize = true;
			this._lRising.Cursor = System.Windows.Forms.Cursors.Hand;
			this._lRising.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lRising.Location = new System.Drawing.Point(24, 1);
			this._lRising.Name = "_lRising";
			this._lRising.Size = new System.Drawing.Size(13, 28);
			this._lRising.TabIndex = 5;
			this._lRising.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._lRising.MouseClick += new System.Windows.Forms.MouseEventHandler(this._lRising_MouseClick);
			// 
			// MedicineItem
			// 
			this.Controls.Add(this._paBody);
			this.Controls.Add(this._cb);
			this.Controls.Add(this._comClassify);
			this.Controls.Add(this._cbComment);
			this.Controls.Add(this._cbGeneric);
			this.Controls.Add(this._tlp);
			this.Name = "MedicineItem";
			this.Padding = new System.Windows.Forms.Padding(1);
			this.Size = new System.Drawing.Size(806, 32);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MedicineItem_Paint);
			this._tlp.ResumeLayout(false);
			this._tlp.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region user interface

		/// <summary>
		/// Draws a grid-coloured line along the bottom edge as a row separator. Height is reduced
		/// by one so the line falls on the last visible pixel row.
		/// </summary>
		private void MedicineItem_Paint(object sender, PaintEventArgs e)
		{
			Rectangle rc = this.ClientRectangle;
			Pen pen = ColorScheme.GetPen(GlobalColorElement.Grid);

			rc.Height -= 1;
			e.Graphics.DrawLine(pen, rc.X, rc.Y + rc.Height, rc.X + rc.Width, rc.Y + rc.Height);
			pen.Dispose();
		}

		/// <summary>
		/// Unchecks this row unless cb is its own box. The handler is detached meanwhile, so no
		/// CheckChanged is raised. Calling this on every row leaves only the sender checked.
		/// </summary>
		public void ClearCheck(CheckBox cb)
		{
			if (cb != _cb)
			{
				_cb.CheckedChanged -= new System.EventHandler(this._cb_CheckedChanged);
				_cb.Checked = false;
				_cb.CheckedChanged += new System.EventHandler(this._cb_CheckedChanged);
			}
		}

		private void _cb_CheckedChanged(object sender, EventArgs e)
		{
			if (CheckChanged != null)
				CheckChanged(_cb, e);
		}

		private void _comClassify_SelectedIndexChanged(object sender, EventArgs e)
		{
			_mrb.Classify = GlobalMethod.ClassifyFromString(_comClassify.SelectedItem.ToString());
			if (CheckChanged != null)
				CheckChanged(_cb, e);
		}

		private void _cbComment_TextChanged(object sender, EventArgs e)
		{
			_mrb.Comment = _cbComment.Text;
			if (CheckChanged != null)
				CheckChanged(_cb, e);
		}

		/// <summary>
		/// Unlike the other handlers, this does not raise CheckChanged.
		/// </summary>
		private void _cbGeneric_CheckedChanged(object sender, EventArgs e)
		{
			_mrb.RejectGeneric = _cbGeneric.Checked;
		}

		#endregion

		#region 表示・クリック挙動

		/// <summary>
		/// A right click resets the count to 0, and any other button steps it 0→1→…→6→0. For
		/// example, 3 becomes 4, and 6 becomes 0.
		/// </summary>
		private int GetDosageRegimenCount(MouseEventArgs e, int count)
		{
			if (e.Button == MouseButtons.Right)
			{
				count = 0;
			}
			else
			{
				if (count == 6)
				{
					count = 0;
				}
				else
				{
					count = count + 1;
				}
			}
			return count;
		}

		/// <summary>
		/// Counts of zero or less show as a blank cell.
		/// </summary>
		private void ShowDosageRegimenTable(Label label, int count)
		{
			if (count > 0)
				label.Text = count.ToString();
			else
				label.Text = "";
		}

		/// <summary>
		/// Each slot click stores the new count straight into the record and redraws its label.
		/// None of these handlers raise CheckChanged.
		/// </summary>
		private void _lRising_MouseClick(object sender, MouseEventArgs e)
		{
			_mrb.Rising = GetDosageRegimenCount(e, _mrb.Rising);
			ShowDosageRegimenTable(_lRising, _mrb.Rising);
		}

		private void _lBreakfast_MouseClick(object sender, MouseEventArgs e)
		{
			_mrb.Breakfast = GetDosageRegimenCount(e, _mrb.Breakfast);
			ShowDosageRegimenTable(_lBreakfast, _mrb.Breakfast);
		}

		private void _lLunch_MouseClick(object sender, MouseEventArgs e)
		{
			_mrb.Lunch = GetDosageRegimenCount(e, _mrb.Lunch);
			ShowDosageRegimenTable(_lLunch, _mrb.Lunch);
		}

		private void _lDinnig_MouseClick(object sender, MouseEventArgs e)
		{
			_mrb.Dinner = GetDosageRegimenCount(e, _mrb.Dinner);
			ShowDosageRegimenTable(_lDinner, _mrb.Dinner);
		}

		private void _lBed_MouseClick(object sender, MouseEventArgs e)
		{
			_mrb.Bed = GetDosageRegimenCount(e, _mrb.Bed);
			ShowDosageRegimenTable(_lBed, _mrb.Bed);
		}

		#endregion

	}
}
