/*
 * Builds one condition row per entry of the static _items table and collects a recall search. Rows
 * live in parallel arrays indexed like _items; DateRange rows add an end picker, text and combo
 * rows add a condition combo, and other slots stay null. Editing an input ticks its row through
 * Input_Changed. GetQuery and GetTargetWords read the ticked rows and the keyword box, and the OK
 * handler checks both before closing. Reset runs only from the constructor and the clear button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// リコール検索の条件入力です。一度作られて再利用されるので、前回の条件が残ります。
	/// 患者情報の項目ごとの条件(チェックした行だけ、すべてを満たすもの)と、患者情報と
	/// カルテの文章から探すキーワードを入力します。
	/// </summary>
	public class RecallForm : StandardForm
	{
		/// <summary>
		/// 条件の行です。DataType は入力欄の種類で、TextBox と ComboBox は文字列(Data は候補)、
		/// DateRange は日付の範囲、DateTime は診療月です。"LastDate" と "CureDate" は患者情報では
		/// なくカルテから調べます(FrameForm の _tsmiRecall_Click)。
		/// </summary>
		private static QueryProfileItem[] _items = new QueryProfileItem[] {
			new QueryProfileItem("Phonetic", "ふりがな(&H):", ImeMode.On),
			new QueryProfileItem("Name", "氏名(&N):", ImeMode.On),
			new QueryProfileItem("Gender", "性別(&G):", typeof(ComboBox), new string[] { "男", "女" }, null, ImeMode.Disable),
			new QueryProfileItem("Birthday", "生年月日(&B):", typeof(DateRange), ImeMode.Disable),
			new QueryProfileItem("Address", "住所(&A):", ImeMode.On),
			new QueryProfileItem("InsuranceType", "保険種別(&I):", typeof(ComboBox), new string[] { "社保", "国保", "後期高齢者", "退職者", "公費", "自費" }, null, ImeMode.Disable),
			new QueryProfileItem("Dentist", "担当医(&D):", typeof(ComboBox), null, "Dentist", ImeMode.On),
			new QueryProfileItem("LastDate", "最終来院日(&L):", typeof(DateRange), ImeMode.Disable),
			new QueryProfileItem("CureDate", "診療月(&M):", typeof(DateTime), ImeMode.Disable),
		};

		/// <summary>
		/// 文字列の条件の選択肢で、QueryCondition の順です。NotEqual は「含まない」として調べられます。
		/// </summary>
		private static string[] _conditions = new string[] { "を含む", "と一致する", "を含まない" };

		private GroupBox _gb;
		/// <summary>
		/// All four arrays are sized to _items.Length in InitializeComponent and filled by AddRow
		/// at the same index as their item.
		/// </summary>
		private CheckBox[] _cbs;
		private Control[] _inputs;
		private DateTimePicker[] _dtpTo;
		private ComboBox[] _coConditions;
		private GroupBox _gbWords;
		private Label _laWords;
		private TextBox _tbWords;
		private Label _laKarte;
		private CheckBox _cbComment;
		private CheckBox _cbTreatment;
		private CheckBox _cbDisease;
		private Button _btnOK;
		private Button _btnCancel;
		private Button _btnReset;

		public RecallForm()
		{
			InitializeComponent();
			this.Reset();
		}

		/// <summary>キーワードをカルテのコメントから探す</summary>
		public bool KarteComment
		{
			get { return this._cbComment.Checked; }
		}

		/// <summary>キーワードをカルテの処置から探す</summary>
		public bool KarteTreatment
		{
			get { return this._cbTreatment.Checked; }
		}

		/// <summary>キーワードをカルテの病名から探す</summary>
		public bool KarteDisease
		{
			get { return this._cbDisease.Checked; }
		}

		/// <summary>
		/// 患者情報の項目ごとの条件です。チェックされ、値の入った行だけを返します。
		/// </summary>
		public QuerySentenceItem[] GetQuery()
		{
			List<QuerySentenceItem> list = new List<QuerySentenceItem>();
			for (int i = 0; i < _items.Length; i++)
			{
				if (!this._cbs[i].Checked)
				{
					continue;
				}
				QueryProfileItem qpi = _items[i];
				// Both ends lose their time of day and the pair is sent with Contain; the order of
				// the ends is checked only in the OK handler.
				if (qpi.DataType == typeof(DateRange))
				{
					DateTime dtFrom = ((DateTimePicker)this._inputs[i]).Value.Date;
					DateTime dtTo = this._dtpTo[i].Value.Date;
					list.Add(new QuerySentenceItem(qpi, new DateRange(dtFrom, dtTo), QueryCondition.Contain));
				}
				else if (qpi.DataType == typeof(DateTime))
				{
					DateTime dt = ((DateTimePicker)this._inputs[i]).Value;
					// Only year and month are kept: any day picked in a month becomes day 1 of
					// that month, sent with Equal.
					list.Add(new QuerySentenceItem(qpi, new DateTime(dt.Year, dt.Month, 1), QueryCondition.Equal));
				}
				else if (this._inputs[i].Text.Trim() != "")
				{
					// A ticked row with blank text adds nothing. The combo index is cast straight
					// to QueryCondition, so _conditions must stay in enum order.
					list.Add(new QuerySentenceItem(qpi, this._inputs[i].Text.Trim(), (QueryCondition)this._coConditions[i].SelectedIndex));
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// キーワード欄を空白(全角空白を含む)で区切った語です。
		/// </summary>
		public string[] GetTargetWords()
		{
			// Half- and full-width spaces both split, and runs of them leave no empty words; a
			// blank box gives an empty array.
			return this._tbWords.Text.Split(new char[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// 条件をすべて外し、日付を今日に、キーワードを空に戻します。担当医の候補は各種マスターから
		/// 読み直します。
		/// </summary>
		private void Reset()
		{
			for (int i = 0; i < _items.Length; i++)
			{
				ComboBox co = this._inputs[i] as ComboBox;
				DateTimePicker dtp = this._inputs[i] as DateTimePicker;
				// Only combos with a Tag (the dentist row) are refilled, from the first column of
				// each matching VariousMaster record; with no master loaded the list stays empty.
				if (co != null && _items[i].Tag != null)
				{
					co.Items.Clear();
					if (MasterBase.Master != null)
					{
						foreach (VariousMasterRecord vmr in MasterBase.Master.VariousMaster.Select(_items[i].Tag.ToString()))
						{
							co.Items.Add(vmr.Items[0].ToString());
						}
					}
				}
				if (dtp != null)
				{
					dtp.Value = Global.Today;
				}
				else
				{
					this._inputs[i].Text = "";
				}
				if (this._dtpTo[i] != null)
				{
					this._dtpTo[i].Value = Global.Today;
				}
				if (this._coConditions[i] != null)
				{
					// Combo rows start at Equal, text rows at Contain.
					this._coConditions[i].SelectedIndex = (co != null) ? (int)QueryCondition.Equal : (int)QueryCondition.Contain;
				}
				// Unticking comes after the values are set, because setting them can raise
				// Input_Changed, which would tick the row again.
				this._cbs[i].Checked = false;
			}
			this._tbWords.Text = "";
		}

		/// <summary>
		/// 値を入れた行は条件として使います(QueryPatientForm と同じく、チェックが付きます)。
		/// </summary>
		private void Input_Changed(object sender, EventArgs e)
		{
			// The sender is looked up among the main inputs first, then among the end pickers, so
			// both pickers of a range tick the same row.
			int i = Array.IndexOf(this._inputs, sender);
			if (i < 0)
			{
				i = Array.IndexOf(this._dtpTo, sender);
			}
			if (i >= 0)
			{
				// A picker change always ticks; a text or combo ticks when its text is non-empty
				// and unticks when it is cleared.
				this._cbs[i].Checked = (sender is DateTimePicker) || ((Control)sender).Text != "";
			}
		}

		private void _btnOK_Click(object sender, EventArgs e)
		{
			if (this.GetQuery().Length == 0 && this.GetTargetWords().Length == 0)
			{
				Util.ShowErrorMessage("検索条件かキーワードを入力して下さい。");
				return;
			}
			for (int i = 0; i < _items.Length; i++)
			{
				// Only ticked rows with an end picker, the range rows, are checked; a start later
				// than the end stops the dialog with focus on the start picker.
				if (this._cbs[i].Checked && this._dtpTo[i] != null && ((DateTimePicker)this._inputs[i]).Value.Date > this._dtpTo[i].Value.Date)
				{
					// 表示名 "生年月日(&B):" の括弧より前が項目名です
					Util.ShowErrorMessage(_items[i].DisplayName.Substring(0, _items[i].DisplayName.IndexOf('(')) + "の範囲を確認して下さい。");
					this._inputs[i].Focus();
					return;
				}
			}
			this.DialogResult = DialogResult.OK;
		}

		private void _btnReset_Click(object sender, EventArgs e)
		{
			this.Reset();
		}

		/// <summary>
		/// 条件の一行を作ります。y は行の上端です。
		/// </summary>
		private void AddRow(int i, int y)
		{
			QueryProfileItem qpi = _items[i];
			CheckBox cb = new CheckBox();
			cb.AutoSize = true;
			cb.FlatStyle = FlatStyle.System;
			cb.Location = new Point(16, y + 2);
			cb.Name = "_cb" + qpi.FieldName;
			// Check boxes are skipped by Tab; a row is usually ticked by editing its input.
			cb.TabStop = false;
			cb.Text = qpi.DisplayName;
			this._cbs[i] = cb;
			this._gb.Controls.Add(cb);

			Control c;
			// Month rows show a year-month format; range rows add a tilde label and an end picker,
			// which is kept in _dtpTo and added to the group below.
			if (qpi.DataType == typeof(DateRange) || qpi.DataType == typeof(DateTime))
			{
				DateTimePicker dtp = new DateTimePicker();
				dtp.Size = new Size(130, 25);
				dtp.ValueChanged += new EventHandler(this.Input_Changed);
				if (qpi.DataType == typeof(DateTime))
				{
					dtp.CustomFormat = "yyyy年M月";
					dtp.Format = DateTimePickerFormat.Custom;
				}
				else
				{
					Label la = new Label();
					la.AutoSize = true;
					la.Location = new Point(285, y + 4);
					la.Text = "～";
					this._gb.Controls.Add(la);
					DateTimePicker dtpTo = new DateTimePicker();
					dtpTo.Location = new Point(311, y);
					dtpTo.Name = "_dtpTo" + qpi.FieldName;
					dtpTo.Size = new Size(130, 25);
					dtpTo.ValueChanged += new EventHandler(this.Input_Changed);
					this._dtpTo[i] = dtpTo;
				}
				c = dtp;
			}
			else
			{
				if (qpi.DataType == typeof(ComboBox))
				{
					ComboBox co = new ComboBox();
					if (qpi.Data != null)
					{
						co.Items.AddRange((object[])qpi.Data);
					}
					// Combos with a Tag accept typed text as well as master entries; the rest
					// allow only their fixed choices.
					co.DropDownStyle = (qpi.Tag != null) ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
					co.SelectedIndexChanged += new EventHandler(this.Input_Changed);
					c = co;
				}
				else
				{
					c = new TextBox();
				}
				c.Size = new Size(176, 25);
				c.TextChanged += new EventHandler(this.Input_Changed);

				ComboBox coCondition = new ComboBox();
				coCondition.DropDownStyle = ComboBoxStyle.DropDownList;
				coCondition.ImeMode = ImeMode.Disable;
				coCondition.Items.AddRange(_conditions);
				coCondition.Location = new Point(331, y);
				coCondition.Name = "_coCondition" + qpi.FieldName;
				coCondition.Size = new Size(110, 25);
				this._coConditions[i] = coCondition;
			}
			c.ImeMode = qpi.ImeMode;
			c.Location = new Point(149, y);
			c.Name = "_input" + qpi.FieldName;
			this._inputs[i] = c;
			this._gb.Controls.Add(c);
			if (this._dtpTo[i] != null)
			{
				this._gb.Controls.Add(this._dtpTo[i]);
			}
			if (this._coConditions[i] != null)
			{
				this._gb.Controls.Add(this._coConditions[i]);
			}
		}

		/// <summary>
		/// Row i is placed at y = 24 + 32i, so with nine items the last row sits at 280 and the
		/// group box is 32 + 9 * 32 = 320 tall.
		/// </summary>
		private void InitializeComponent()
		{
			this._gb = new GroupBox();
			this._cbs = new CheckBox[_items.Length];
			this._inputs = new Control[_items.Length];
			this._dtpTo = new DateTimePicker[_items.Length];
			this._coConditions = new ComboBox[_items.Length];
			this._gbWords = new GroupBox();
			this._laWords = new Label();
			this._tbWords = new TextBox();
			this._laKarte = new Label();
			this._cbComment = new CheckBox();
			this._cbTreatment = new CheckBox();
			this._cbDisease = new CheckBox();
			this._btnOK = new Button();
			this._btnCancel = new Button();
			this._btnReset = new Button();
			this._gb.SuspendLayout();
			this._gbWords.SuspendLayout();
			this.SuspendLayout();
			// 
			// _gb
			// 
			for (int i = 0; i < _items.Length; i++)
			{
				this.AddRow(i, 24 + i * 32);
			}
			this._gb.FlatStyle = FlatStyle.System;
			this._gb.Location = new Point(8, 8);
			this._gb.Name = "_gb";
			this._gb.Size = new Size(456, 32 + _items.Length * 32);
			this._gb.TabIndex = 0;
			this._gb.TabStop = false;
			this._gb.Text = "条件";
			// 
			// _gbWords
			// 
			this._gbWords.Controls.Add(this._laWords);
			this._gbWords.Controls.Add(this._tbWords);
			this._gbWords.Controls.Add(this._laKarte);
			this._gbWords.Controls.Add(this._cbComment);
			this._gbWords.Controls.Add(this._cbTreatment);
			this._gbWords.Controls.Add(this._cbDisease);
			this._gbWords.FlatStyle = FlatStyle.System;
			this._gbWords.Location = new Point(8, this._gb.Bottom + 8);
			this._gbWords.Name = "_gbWords";
			this._gbWords.Size = new Size(456, 92);
			this._gbWords.TabIndex = 1;
			this._gbWords.TabStop = false;
			this._gbWords.Text = "キーワード(すべてを含む患者)";
			// 
			// _laWords
			// 
			this._laWords.AutoSize = true;
			this._laWords.Location = new Point(16, 27);
			this._laWords.Name = "_laWords";
			this._laWords.Text = "キーワード(&K):";
			// 
			// _tbWords
			// 
			this._tbWords.ImeMode = ImeMode.On;
			this._tbWords.Location = new Point(149, 24);
			this._tbWords.Name = "_tbWords";
			this._tbWords.Size = new Size(292, 25);
			this._tbWords.TabIndex = 0;
			// 
			// _laKarte
			// 
			this._laKarte.AutoSize = true;
			this._laKarte.Location = new Point(16, 59);
			this._laKarte.Name = "_laKarte";
			this._laKarte.Text = "患者情報とカルテの:";
			// 
			// _cbComment
			// 
			this._cbComment.AutoSize = true;
			this._cbComment.FlatStyle = FlatStyle.System;
			this._cbComment.Location = new Point(149, 57);
			this._cbComment.Name = "_cbComment";
			this._cbComment.TabIndex = 1;
			this._cbComment.Text = "コメント(&O)";
			// 
			// _cbTreatment
			// 
			this._cbTreatment.AutoSize = true;
			this._cbTreatment.FlatStyle = FlatStyle.System;
			this._cbTreatment.Location = new Point(249, 57);
			this._cbTreatment.Name = "_cbTreatment";
			this._cbTreatment.TabIndex = 2;
			this._cbTreatment.Text = "処置(&T)";
			// 
			// _cbDisease
			// 
			this._cbDisease.AutoSize = true;
			this._cbDisease.FlatStyle = FlatStyle.System;
			this._cbDisease.Location = new Point(339, 57);
			this._cbDisease.Name = "_cbDisease";
			this._cbDisease.TabIndex = 3;
			this._cbDisease.Text = "病名(&S)";
			// 
			// _btnReset
			// 
			this._btnReset.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._btnReset.AutoSize = true;
			this._btnReset.FlatStyle = FlatStyle.System;
			this._btnReset.Location = new Point(8, this._gbWords.Bottom + 10);
			this._btnReset.Name = "_btnReset";
			this._btnReset.Size = new Size(82, 27);
			this._btnReset.TabIndex = 4;
			this._btnReset.Text = "クリア(&C)";
			this._btnReset.Click += new EventHandler(this._btnReset_Click);
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnOK.AutoSize = true;
			this._btnOK.FlatStyle = FlatStyle.System;
			this._btnOK.Location = new Point(294, this._gbWords.Bottom + 10);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new Size(82, 27);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "検索開始(&X)";
			this._btnOK.Click += new EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.FlatStyle = FlatStyle.System;
			this._btnCancel.Location = new Point(382, this._gbWords.Bottom + 10);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new Size(82, 27);
			this._btnCancel.TabIndex = 3;
			this._btnCancel.Text = "キャンセル";
			// 
			// RecallForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new Size(472, this._btnOK.Bottom + 10);
			this.Controls.Add(this._gb);
			this.Controls.Add(this._gbWords);
			this.Controls.Add(this._btnReset);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RecallForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "リコール検索";
			this._gbWords.ResumeLayout(false);
			this._gbWords.PerformLayout();
			this._gb.ResumeLayout(false);
			this._gb.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
