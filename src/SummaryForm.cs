/*
 * A dialog that gathers settings for printing a summary: which insurance groups to include, a
 * submission date, printer settings, and a list of returned patients that are entered by hand. To
 * add a patient, the user enters or finds a patient code and loads it, which shows the name. The
 * user then types the days and score, and Add turns the loaded data into a RezeptPrintItem. Each
 * item is stored both as the Tag of a list-view row and in _al, so the two stay in step. The
 * caller reads the public properties after the dialog closes with OK (print) or Yes (preview). The
 * list itself can also be printed here, page by page.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class SummaryForm : GarreRen.AllaRa.StandardForm
	{
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.GroupBox _gbResult;
		private System.Windows.Forms.CheckBox _cbSocial;
		private System.Windows.Forms.CheckBox _cbNational;
		private System.Windows.Forms.Button _btnOK;
		private System.ComponentModel.IContainer components;

		public SummaryForm(DateTime dt,PatientSubItem subitem)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// The target year and month passed in are shown as text. The submission date defaults
			// to tomorrow.
			_laDate.Text = Util.EraYearMonth(dt);

			_dt = dt;
			_subitem = subitem;
			_ei.Date = Global.Today.AddDays(1);

			// The return month defaults to the previous month. Subtracting 1988 gives the year in
			// the era shown beside the box; for example, 2010-03 becomes year 22, month 2.
			DateTime dtReturnDate = Global.Today.AddMonths(-1);
			_tbReturnYear.Text = (dtReturnDate.Year - 1988).ToString();
			_tbReturnMonth.Text = dtReturnDate.Month.ToString();

			PrintForm pf = new PrintForm();

			// Rows are compared only by their hidden S/N subitem, so social-insurance rows order
			// ahead of national ones.
			_lv.ListViewItemSorter = new ListViewCompare();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this._btnCancel = new System.Windows.Forms.Button();
			this._gbResult = new System.Windows.Forms.GroupBox();
			this._cbSpecialPublic = new System.Windows.Forms.CheckBox();
			this._cbSocial = new System.Windows.Forms.CheckBox();
			this._cbNational = new System.Windows.Forms.CheckBox();
			this._btnOK = new System.Windows.Forms.Button();
			this._gbDate = new System.Windows.Forms.GroupBox();
			this._laDate = new GarreRen.AllaRa.ExtendedLabel();
			this._gbSubmit = new System.Windows.Forms.GroupBox();
			this._ei = new GarreRen.AllaRa.EraInput();
			this._gbReject = new System.Windows.Forms.GroupBox();
			this._btnPrintReturnList = new System.Windows.Forms.Button();
			this._laReturnDate = new System.Windows.Forms.Label();
			this._laMonth = new System.Windows.Forms.Label();
			this._tbReturnMonth = new System.Windows.Forms.TextBox();
			this._laYear = new System.Windows.Forms.Label();
			this._tbReturnYear = new System.Windows.Forms.TextBox();
			this._laHeisei = new System.Windows.Forms.Label();
			this._btnFind = new System.Windows.Forms.Button();
			this._laNameContent = new System.Windows.Forms.Label();
			this._laName = new System.Windows.Forms.Label();
			this._laAmountUnit = new System.Windows.Forms.Label();
			this._laScoreUnit = new System.Windows.Forms.Label();
			this._laDaysUnit = new System.Windows.Forms.Label();
			this._tbAmount = new System.Windows.Forms.TextBox();
			this._laAmount = new System.Windows.Forms.Label();
			this._tbScore = new System.Windows.Forms.TextBox();
			this._laScore = new System.Windows.Forms.Label();
			this._tbDays = new System.Windows.Forms.TextBox();
			this._laDays = new System.Windows.Forms.Label();
			this._btnLoad = new System.Windows.Forms.Button();
			this._tbCodeNumber = new System.Windows.Forms.TextBox();
			this._laCodeNumber = new System.Windows.Forms.Label();
			this._btnDelete = new System.Windows.Forms.Button();
			this._btnAdd = new System.Windows.Forms.Button();
			this._lv = new System.Windows.Forms.ListView();
			this._chDummy = new System.Windows.Forms.ColumnHeader();
			this._chCodeNumber = new System.Windows.Forms.ColumnHeader();
			this._chName = new System.Windows.Forms.ColumnHeader();
			this._chType = new System.Windows.Forms.ColumnHeader();
			this._chDays = new System.Windows.Forms.ColumnHeader();
			this._chScore = new System.Windows.Forms.ColumnHeader();
			this._btnPreview = new System.Windows.Forms.Button();
			this._psc = new GarreRen.AllaRa.PrinterSettingControl();
			this._cbRejectOnly = new System.Windows.Forms.CheckBox();
			this._gbResult.SuspendLayout();
			this._gbDate.SuspendLayout();
			this._gbSubmit.SuspendLayout();
			this._gbReject.SuspendLayout();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(556, 461);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 8;
			this._btnCancel.Text = "キャンセル";
			// 
			// _gbResult
			// 
			this._gbResult.Controls.Add(this._cbSpecialPublic);
			this._gbResult.Controls.Add(this._cbSocial);
			this._gbResult.Controls.Add(this._cbNational);
			this._gbResult.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbResult.Location = new System.Drawing.Point(8, 70);
			this._gbResult.Name = "_gbResult";
			this._gbResult.Size = new System.Drawing.Size(197, 122);
			this._gbResult.TabIndex = 2;
			this._gbResult.TabStop = false;
			this._gbResult.Text = "印刷項目";
			// 
			// _cbSpecialPublic
			// 
			this._cbSpecialPublic.AutoSize = true;
			this._cbSpecialPublic.Checked = true;
			this._cbSpecialPublic.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbSpecialPublic.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbSpecialPublic.Location = new System.Drawing.Point(16, 82);
			this._cbSpecialPublic.Name = "_cbSpecialPublic";
			this._cbSpecialPublic.Size = new System.Drawing.Size(158, 23);
			this._cbSpecialPublic.TabIndex = 2;
			this._cbSpecialPublic.Text = "公費併用患者リスト(&L)";
			this._cbSpecialPublic.CheckedChanged += new System.EventHandler(this._CheckedChanged);
			// 
			// _cbSocial
			// 
			this._cbSocial.AutoSize = true;
			this._cbSocial.Checked = true;
			this._cbSocial.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbSocial.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbSocial.Location = new System.Drawing.Point(16, 24);
			this._cbSocial.Name = "_cbSocial";
			this._cbSocial.Size = new System.Drawing.Size(75, 23);
			this._cbSocial.TabIndex = 0;
			this._cbSocial.Text = "社保(&S)";
			this._cbSocial.CheckedChanged += new System.EventHandler(this._CheckedChanged);
			// 
			// _cbNational
			// 
			this._cbNational.AutoSize = true;
			this._cbNational.Checked = true;
			this._cbNational.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cbNational.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbNational.Location = new System.Drawing.Point(16, 53);
			this._cbNational.Name = "_cbNational";
			this._cbNational.Size = new System.Drawing.Size(75, 23);
			this._cbNational.TabIndex = 1;
			this._cbNational.Text = "国保(&A)";
			this._cbNational.CheckedChanged += new System.EventHandler(this._CheckedChanged);
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(468, 461);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(82, 27);
			this._btnOK.TabIndex = 7;
			this._btnOK.Text = "印刷実行...";
			// 
			// _gbDate
			// 
			this._gbDate.Controls.Add(this._laDate);
			this._gbDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbDate.Location = new System.Drawing.Point(8, 8);
			this._gbDate.Name = "_gbDate";
			this._gbDate.Size = new System.Drawing.Size(320, 56);
			this._gbDate.TabIndex = 0;
			this._gbDate.TabStop = false;
			this._gbDate.Text = "対象年月";
			// 
			// _laDate
			// 
			this._laDate.BorderColor = System.Drawing.Color.Empty;
			this._laDate.Location = new System.Drawing.Point(8, 24);
			this._laDate.Name = "_laDate";
			this._laDate.ShowBorder = false;
			this._laDate.Size = new System.Drawing.Size(290, 24);
			this._laDate.TabIndex = 0;
			// 
			// _gbSubmit
			// 
			this._gbSubmit.Controls.Add(this._ei);
			this._gbSubmit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbSubmit.Location = new System.Drawing.Point(334, 8);
			this._gbSubmit.Name = "_gbSubmit";
			this._gbSubmit.Size = new System.Drawing.Size(299, 56);
			this._gbSubmit.TabIndex = 1;
			this._gbSubmit.TabStop = false;
			this._gbSubmit.Text = "提出日(&E)";
			// 
			// _ei
			// 
			this._ei.AllowChangeEra = true;
			this._ei.Date = new System.DateTime(((long)(0)));
			this._ei.DefaultEra = GarreRen.AllaRa.EraInput.Era.Heisei;
			this._ei.IsYearMonthDay = true;
			this._ei.Location = new System.Drawing.Point(8, 24);
			this._ei.Name = "_ei";
			this._ei.ShowBorder = true;
			this._ei.Size = new System.Drawing.Size(218, 26);
			this._ei.TabIndex = 0;
			// 
			// _gbReject
			// 
			this._gbReject.Controls.Add(this._btnPrintReturnList);
			this._gbReject.Controls.Add(this._laReturnDate);
			this._gbReject.Controls.Add(this._laMonth);
			this._gbReject.Controls.Add(this._tbReturnMonth);
			this._gbReject.Controls.Add(this._laYear);
			this._gbReject.Controls.Add(this._tbReturnYear);
			this._gbReject.Controls.Add(this._laHeisei);
			this._gbReject.Controls.Add(this._btnFind);
			this._gbReject.Controls.Add(this._laNameContent);
			this._gbReject.Controls.Add(this._laName);
			this._gbReject.Controls.Add(this._laAmountUnit);
			this._gbReject.Controls.Add(this._laScoreUnit);
			this._gbReject.Controls.Add(this._laDaysUnit);
			this._gbReject.Controls.Add(this._tbAmount);
			this._gbReject.Controls.Add(this._laAmount);
			this._gbReject.Controls.Add(this._tbScore);
			this._gbReject.Controls.Add(this._laScore);
			this._gbReject.Controls.Add(this._tbDays);
			this._gbReject.Controls.Add(this._laDays);
			this._gbReject.Controls.Add(this._btnLoad);
			this._gbReject.Controls.Add(this._tbCodeNumber);
			this._gbReject.Controls.Add(this._laCodeNumber);
			this._gbReject.Controls.Add(this._btnDelete);
			this._gbReject.Controls.Add(this._btnAdd);
			this._gbReject.Controls.Add(this._lv);
			this._gbReject.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbReject.Location = new System.Drawing.Point(212, 70);
			this._gbReject.Name = "_gbReject";
			this._gbReject.Size = new System.Drawing.Size(421, 354);
			this._gbReject.TabIndex = 4;
			this._gbReject.TabStop = false;
			this._gbReject.Text = "返戻患者一覧";
			// 
			// _btnPrintReturnList
			// 
			this._btnPrintReturnList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnPrintReturnList.AutoSize = true;
			this._btnPrintReturnList.Enabled = false;
			this._btnPrintReturnList.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnPrintReturnList.Location = new System.Drawing.Point(266, 316);
			this._btnPrintReturnList.Name = "_btnPrintReturnList";
			this._btnPrintReturnList.Size = new System.Drawing.Size(149, 27);
			this._btnPrintReturnList.TabIndex = 24;
			this._btnPrintReturnList.Text = "返戻患者一覧印刷(&E)...";
			this._btnPrintReturnList.Click += new System.EventHandler(this._btnPrintReturnList_Click);
			// 
			// _laReturnDate
			// 
			this._laReturnDate.AutoSize = true;
			this._laReturnDate.Location = new System.Drawing.Point(9, 216);
			this._laReturnDate.Name = "_laReturnDate";
			this._laReturnDate.Size = new System.Drawing.Size(75, 18);
			this._laReturnDate.TabIndex = 7;
			this._laReturnDate.Text = "返戻年月(&H)";
			this._laReturnDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _laMonth
			// 
			this._laMonth.AutoSize = true;
			this._laMonth.Location = new System.Drawing.Point(298, 216);
			this._laMonth.Name = "_laMonth";
			this._laMonth.Size = new System.Drawing.Size(20, 18);
			this._laMonth.TabIndex = 12;
			this._laMonth.Text = "月";
			this._laMonth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbReturnMonth
			// 
			this._tbReturnMonth.Location = new System.Drawing.Point(246, 213);
			this._tbReturnMonth.Name = "_tbReturnMonth";
			this._tbReturnMonth.Size = new System.Drawing.Size(36, 25);
			this._tbReturnMonth.TabIndex = 11;
			this._tbReturnMonth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _laYear
			// 
			this._laYear.AutoSize = true;
			this._laYear.Location = new System.Drawing.Point(220, 216);
			this._laYear.Name = "_laYear";
			this._laYear.Size = new System.Drawing.Size(20, 18);
			this._laYear.TabIndex = 10;
			this._laYear.Text = "年";
			this._laYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbReturnYear
			// 
			this._tbReturnYear.Location = new System.Drawing.Point(172, 213);
			this._tbReturnYear.Name = "_tbReturnYear";
			this._tbReturnYear.Size = new System.Drawing.Size(36, 25);
			this._tbReturnYear.TabIndex = 9;
			this._tbReturnYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _laHeisei
			// 
			this._laHeisei.AutoSize = true;
			this._laHeisei.Location = new System.Drawing.Point(120, 216);
			this._laHeisei.Name = "_laHeisei";
			this._laHeisei.Size = new System.Drawing.Size(32, 18);
			this._laHeisei.TabIndex = 8;
			this._laHeisei.Text = "平成";
			this._laHeisei.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _btnFind
			// 
			this._btnFind.AutoSize = true;
			this._btnFind.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFind.Location = new System.Drawing.Point(316, 146);
			this._btnFind.Name = "_btnFind";
			this._btnFind.Size = new System.Drawing.Size(76, 27);
			this._btnFind.TabIndex = 4;
			this._btnFind.Text = "検索(&R)...";
			this._btnFind.Click += new System.EventHandler(this._btnFind_Click);
			// 
			// _laNameContent
			// 
			this._laNameContent.Location = new System.Drawing.Point(120, 181);
			this._laNameContent.Name = "_laNameContent";
			this._laNameContent.Size = new System.Drawing.Size(272, 23);
			this._laNameContent.TabIndex = 6;
			this._laNameContent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _laName
			// 
			this._laName.AutoSize = true;
			this._laName.Location = new System.Drawing.Point(9, 183);
			this._laName.Name = "_laName";
			this._laName.Size = new System.Drawing.Size(37, 18);
			this._laName.TabIndex = 5;
			this._laName.Text = "氏名:";
			this._laName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _laAmountUnit
			// 
			this._laAmountUnit.AutoSize = true;
			this._laAmountUnit.Location = new System.Drawing.Point(224, 320);
			this._laAmountUnit.Name = "_laAmountUnit";
			this._laAmountUnit.Size = new System.Drawing.Size(20, 18);
			this._laAmountUnit.TabIndex = 21;
			this._laAmountUnit.Text = "円";
			this._laAmountUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _laScoreUnit
			// 
			this._laScoreUnit.AutoSize = true;
			this._laScoreUnit.Location = new System.Drawing.Point(224, 282);
			this._laScoreUnit.Name = "_laScoreUnit";
			this._laScoreUnit.Size = new System.Drawing.Size(20, 18);
			this._laScoreUnit.TabIndex = 18;
			this._laScoreUnit.Text = "点";
			this._laScoreUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _laDaysUnit
			// 
			this._laDaysUnit.AutoSize = true;
			this._laDaysUnit.Location = new System.Drawing.Point(224, 250);
			this._laDaysUnit.Name = "_laDaysUnit";
			this._laDaysUnit.Size = new System.Drawing.Size(20, 18);
			this._laDaysUnit.TabIndex = 15;
			this._laDaysUnit.Text = "日";
			this._laDaysUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbAmount
			// 
			this._tbAmount.Location = new System.Drawing.Point(120, 317);
			this._tbAmount.Name = "_tbAmount";
			this._tbAmount.Size = new System.Drawing.Size(88, 25);
			this._tbAmount.TabIndex = 20;
			this._tbAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbAmount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
			// 
			// _laAmount
			// 
			this._laAmount.AutoSize = true;
			this._laAmount.Location = new System.Drawing.Point(9, 320);
			this._laAmount.Name = "_laAmount";
			this._laAmount.Size = new System.Drawing.Size(93, 18);
			this._laAmount.TabIndex = 19;
			this._laAmount.Text = "一部負担金(&M):";
			this._laAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbScore
			// 
			this._tbScore.Location = new System.Drawing.Point(120, 279);
			this._tbScore.Name = "_tbScore";
			this._tbScore.Size = new System.Drawing.Size(88, 25);
			this._tbScore.TabIndex = 17;
			this._tbScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbScore.TextChanged += new System.EventHandler(this._tb_TextChanged);
			this._tbScore.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
			// 
			// _laScore
			// 
			this._laScore.AutoSize = true;
			this._laScore.Location = new System.Drawing.Point(8, 282);
			this._laScore.Name = "_laScore";
			this._laScore.Size = new System.Drawing.Size(80, 18);
			this._laScore.TabIndex = 16;
			this._laScore.Text = "請求点数(&O):";
			this._laScore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbDays
			// 
			this._tbDays.Location = new System.Drawing.Point(120, 247);
			this._tbDays.Name = "_tbDays";
			this._tbDays.Size = new System.Drawing.Size(88, 25);
			this._tbDays.TabIndex = 14;
			this._tbDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbDays.TextChanged += new System.EventHandler(this._tb_TextChanged);
			this._tbDays.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
			// 
			// _laDays
			// 
			this._laDays.AutoSize = true;
			this._laDays.Location = new System.Drawing.Point(8, 250);
			this._laDays.Name = "_laDays";
			this._laDays.Size = new System.Drawing.Size(79, 18);
			this._laDays.TabIndex = 13;
			this._laDays.Text = "診療日数(&Y):";
			this._laDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _btnLoad
			// 
			this._btnLoad.AutoSize = true;
			this._btnLoad.Enabled = false;
			this._btnLoad.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnLoad.Location = new System.Drawing.Point(223, 146);
			this._btnLoad.Name = "_btnLoad";
			this._btnLoad.Size = new System.Drawing.Size(87, 27);
			this._btnLoad.TabIndex = 3;
			this._btnLoad.Text = "呼び出し(&L)";
			this._btnLoad.Click += new System.EventHandler(this._btnLoad_Click);
			// 
			// _tbCodeNumber
			// 
			this._tbCodeNumber.Location = new System.Drawing.Point(120, 148);
			this._tbCodeNumber.Name = "_tbCodeNumber";
			this._tbCodeNumber.Size = new System.Drawing.Size(88, 25);
			this._tbCodeNumber.TabIndex = 2;
			this._tbCodeNumber.TextChanged += new System.EventHandler(this._tbCodeNumber_TextChanged);
			// 
			// _laCodeNumber
			// 
			this._laCodeNumber.AutoSize = true;
			this._laCodeNumber.Location = new System.Drawing.Point(8, 151);
			this._laCodeNumber.Name = "_laCodeNumber";
			this._laCodeNumber.Size = new System.Drawing.Size(91, 18);
			this._laCodeNumber.TabIndex = 1;
			this._laCodeNumber.Text = "患者コード(&C):";
			this._laCodeNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _btnDelete
			// 
			this._btnDelete.AutoSize = true;
			this._btnDelete.Enabled = false;
			this._btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDelete.Location = new System.Drawing.Point(338, 279);
			this._btnDelete.Name = "_btnDelete";
			this._btnDelete.Size = new System.Drawing.Size(77, 27);
			this._btnDelete.TabIndex = 23;
			this._btnDelete.Text = "削除(&D)...";
			this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
			// 
			// _btnAdd
			// 
			this._btnAdd.AutoSize = true;
			this._btnAdd.Enabled = false;
			this._btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnAdd.Location = new System.Drawing.Point(339, 241);
			this._btnAdd.Name = "_btnAdd";
			this._btnAdd.Size = new System.Drawing.Size(76, 27);
			this._btnAdd.TabIndex = 22;
			this._btnAdd.Text = "追加(&A)...";
			this._btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
			// 
			// _lv
			// 
			this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																																					this._chDummy,
																																					this._chCodeNumber,
																																					this._chName,
																																					this._chType,
																																					this._chDays,
																																					this._chScore});
			this._lv.Dock = System.Windows.Forms.DockStyle.Top;
			this._lv.FullRowSelect = true;
			this._lv.Location = new System.Drawing.Point(3, 21);
			this._lv.MultiSelect = false;
			this._lv.Name = "_lv";
			this._lv.Size = new System.Drawing.Size(415, 121);
			this._lv.TabIndex = 0;
			this._lv.UseCompatibleStateImageBehavior = false;
			this._lv.View = System.Windows.Forms.View.Details;
			this._lv.SelectedIndexChanged += new System.EventHandler(this._lv_SelectedIndexChanged);
			// 
			// _chDummy
			// 
			this._chDummy.Text = "";
			this._chDummy.Width = 0;
			// 
			// _chCodeNumber
			// 
			this._chCodeNumber.Text = "コード番号";
			this._chCodeNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._chCodeNumber.Width = 80;
			// 
			// _chName
			// 
			this._chName.Text = "氏名";
			this._chName.Width = 100;
			// 
			// _chType
			// 
			this._chType.Text = "保種";
			// 
			// _chDays
			// 
			this._chDays.Text = "診療日数";
			this._chDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._chDays.Width = 78;
			// 
			// _chScore
			// 
			this._chScore.Text = "点数";
			this._chScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._chScore.Width = 74;
			// 
			// _btnPreview
			// 
			this._btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._btnPreview.AutoSize = true;
			this._btnPreview.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this._btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnPreview.Location = new System.Drawing.Point(362, 462);
			this._btnPreview.Name = "_btnPreview";
			this._btnPreview.Size = new System.Drawing.Size(100, 27);
			this._btnPreview.TabIndex = 6;
			this._btnPreview.Text = "プレビュー(&V)";
			// 
			// _psc
			// 
			this._psc.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this._psc.Location = new System.Drawing.Point(8, 431);
			this._psc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._psc.Name = "_psc";
			this._psc.PrinterDocumentType = GarreRen.AllaRa.PrinterDocumentType.Default;
			this._psc.Size = new System.Drawing.Size(253, 60);
			this._psc.TabIndex = 5;
			// 
			// _cbRejectOnly
			// 
			this._cbRejectOnly.AutoSize = true;
			this._cbRejectOnly.Enabled = false;
			this._cbRejectOnly.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbRejectOnly.Location = new System.Drawing.Point(24, 198);
			this._cbRejectOnly.Name = "_cbRejectOnly";
			this._cbRejectOnly.Size = new System.Drawing.Size(132, 23);
			this._cbRejectOnly.TabIndex = 3;
			this._cbRejectOnly.Text = "返戻分のみ集計(&J)";
			// 
			// SummaryForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(645, 495);
			this.Controls.Add(this._cbRejectOnly);
			this.Controls.Add(this._psc);
			this.Controls.Add(this._btnPreview);
			this.Controls.Add(this._gbReject);
			this.Controls.Add(this._gbSubmit);
			this.Controls.Add(this._gbDate);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._gbResult);
			this.Controls.Add(this._btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SummaryForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "総括表印刷";
			this._gbResult.ResumeLayout(false);
			this._gbResult.PerformLayout();
			this._gbDate.ResumeLayout(false);
			this._gbSubmit.ResumeLayout(false);
			this._gbReject.ResumeLayout(false);
			this._gbReject.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
		}

		private void _CheckedChanged(object sender, System.EventArgs e)
		{
			// Printing and preview stay possible only while at least one category is ticked.
			// Unticking all three disables both buttons.
			bool bEnable = _cbSocial.Checked || _cbNational.Checked || _cbSpecialPublic.Checked;

			_btnOK.Enabled = bEnable;
			_btnPreview.Enabled = bEnable;
		}

		private void _btnAdd_Click(object sender, System.EventArgs e)
		{
			if(_tbDays.Text == "")
			{
				MessageBox.Show("診療日数を入力して下さい。",Global.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}

			if(_tbScore.Text == "")
			{
				MessageBox.Show("請求点数をを入力して下さい。",Global.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}

			// Passing true lets LoadData ask which insurance number to use when the return month
			// has several. A null result leaves the list and the input fields unchanged.
			RezeptPrintData data = LoadData(_strCodeNumber,true);
			if(data != null)
			{
				ListViewItem item = new ListViewItem();
				// A row holds seven subitems: the empty dummy text, code, name, type, days, score,
				// and a hidden S/N flag that has no column. UpdateCount and ListViewCompare depend
				// on that count of seven.
				item.SubItems.Add(_strCodeNumber != "" ? _strCodeNumber : _tbCodeNumber.Text);
				item.SubItems.Add(_laNameContent.Text);
				item.SubItems.Add(data.Outline[35]);
				item.SubItems.Add(_tbDays.Text);
				item.SubItems.Add(_tbScore.Text);
				item.SubItems.Add(data.IsSocialInsurance ? "S" : "N");
				_lv.Items.Add(item);

				DateTime dtReturnDate = Util.ParseEraYearMonth(_tbReturnYear.Text, _tbReturnMonth.Text);
				RezeptPrintItem rezeptprintitem = new RezeptPrintItem(data, dtReturnDate);
				// The Tag links the row to its print item, so that deleting the row can remove the
				// same object from _al.
				item.Tag = rezeptprintitem;
				rezeptprintitem.IsSocialInsurance = data.IsSocialInsurance;
				if(data.Karte != null)
				{
					Profile profile = data.Karte.Profiles.GetProfile(dtReturnDate);
					rezeptprintitem.PublicType = profile.GetPublicType(true);
					rezeptprintitem.RecipientNumber = profile.GetProfileItemString("RecipientNumber");
					rezeptprintitem.RealPublicNumber = profile.GetProfileItemString("PublicNumber");
				}
				rezeptprintitem.ExtraData = data.ExtraData;
				rezeptprintitem.BurdenData = data.BurdenData;
				// The score box is non-empty here because of the check above. The amount is
				// optional and keeps its default when the box is blank.
				rezeptprintitem.Score = Convert.ToInt32(_tbScore.Text);
				rezeptprintitem.Pages = 1;
				rezeptprintitem.ReturnDate = dtReturnDate;
				if(_tbAmount.Text != "")
					rezeptprintitem.Amount = Convert.ToInt32(_tbAmount.Text);
				rezeptprintitem.Outline[28] = _tbDays.Text;		// 診療日数
				_al.Add(rezeptprintitem);

				UpdateCount();

				// Clearing the inputs and _strCodeNumber means the next Add needs a fresh Load.
				_tbCodeNumber.Text = "";
				_strCodeNumber = "";
				_laNameContent.Text = "";
				_tbDays.Text = "";
				_tbScore.Text = "";
				_btnAdd.Enabled = false;
			}

			_tbCodeNumber.Focus();

			_btnPrintReturnList.Enabled = _lv.Items.Count > 0;
			_cbRejectOnly.Enabled = _lv.Items.Count > 0;
		}

		private void UpdateCount()
		{
			// The frame title shows the counts per group. For example, two S rows and one N row
			// give "返戻患者一覧 (社保 2件  国保 1件)".
			string strHeader = "返戻患者一覧 (社保 ";
			int nSocial = 0,nNational = 0;
			foreach(ListViewItem item in _lv.Items)
			{
				// Only rows with the full seven subitems are counted. Any value other than "S"
				// counts as national.
				if(item.SubItems.Count == 7)
				{
					if(item.SubItems[6].Text == "S")
						nSocial++;
					else
						nNational++;
				}
			}

			strHeader += nSocial.ToString() + "件  国保 " + nNational.ToString() + "件)";

			_gbReject.Text = strHeader;
		}

		private void _btnLoad_Click(object sender, System.EventArgs e)
		{
			RezeptPrintData data = LoadData(_tbCodeNumber.Text, false);
			if(data != null)
			{
				_laNameContent.Text = data.Outline[13];
				_tbDays.Focus();
			}

			// The code is kept for Add even when loading failed. Clearing the box also disables
			// Load through _tbCodeNumber_TextChanged.
			_strCodeNumber = _tbCodeNumber.Text;
			_tbCodeNumber.Text = "";
		}

		private RezeptPrintData LoadData(string strCodeNumber,bool bShowInsuranceNumberChoice)
		{
			// The method returns null for an empty code, a failed load, or a patient whose edit
			// state is not Edit.
			if(strCodeNumber != "")
			{
				PatientData pd = new PatientData();
				if(pd.Load(strCodeNumber,false)== PatientFileLoadResult.OK)
				{
					if(pd.EditState == PatientEditState.Edit)
					{
						// Both the profile choice and the generated data use the return year and
						// month from the text boxes, not the form's target date.
						DateTime dt = Util.ParseEraYearMonth(_tbReturnYear.Text, _tbReturnMonth.Text);
						int nProfileIndex = 0;
						if(bShowInsuranceNumberChoice)
						{
							string[] strArray = pd.Karte.Profiles.EnumProfileInsuranceNumber(dt.Year, dt.Month);
							// The choice dialog appears only when the patient has more than one
							// insurance number in that month. Otherwise profile 0 is used.
							if(bShowInsuranceNumberChoice && strArray.Length > 1)
							{
								InsuranceNumberChoiceForm inch = new InsuranceNumberChoiceForm(strArray);
								inch.ShowDialog();
								nProfileIndex = inch.GetIndex();
							}
						}
						return pd.Karte.GenerateSummaryData(dt, nProfileIndex);	// v2.0.0.6
					}
				}
			}
			return null;
		}

		private void _lv_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			_btnDelete.Enabled = _lv.SelectedIndices.Count == 1 && _lv.SelectedIndices[0] >= 0;
		}

		private void _tb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			TextBox tb = (TextBox)sender;

			// Only digits and backspace reach the box. Every other key press is swallowed.
			if(e.KeyChar < '0' || e.KeyChar > '9')
			{
				if(e.KeyChar != '\b')
					e.Handled = true;
			}
		}
		private void _tb_TextChanged(object sender, System.EventArgs e)
		{
			// This handler is attached only to the score and days boxes, so it runs when either of
			// those changes.
			_btnAdd.Enabled = (_tbScore.Text != "" && _tbDays.Text != "" && _tbReturnYear.Text != "" && _tbReturnMonth.Text != "");
		}

		private void _btnDelete_Click(object sender, System.EventArgs e)
		{
			if(_lv.SelectedIndices.Count == 1 && _lv.SelectedIndices[0] >= 0)
			{
				// The item is removed from _al first, because its Tag is read from the row before
				// the row itself is removed.
				int n = _lv.SelectedIndices[0];
				_al.Remove(_lv.Items[n].Tag);
				_lv.Items.RemoveAt(n);

				UpdateCount();
			}

			// Once the list is empty, printing the list and the reject-only option are disabled
			// again.
			_btnPrintReturnList.Enabled = _lv.Items.Count > 0;
			_cbRejectOnly.Enabled = _lv.Items.Count > 0;
		}

		private void _tbCodeNumber_TextChanged(object sender, System.EventArgs e)
		{
			_btnLoad.Enabled = _tbCodeNumber.Text.Length > 0;
		}

		private void _btnFind_Click(object sender, System.EventArgs e)
		{
			QueryPatientForm qpf = new QueryPatientForm(_subitem);
			if(DialogResult.OK == qpf.ShowDialog())
			{
				_tbCodeNumber.Text = qpf.CodeNumber;
				// Choosing a patient in the search dialog loads it at once, just as if Load had
				// been clicked.
				_btnLoad.PerformClick();
			}
		}

		public SelectedInsurance SelectedInsurance
		{
			get
			{
				// The third category is always passed as false. This dialog has no control for it.
				return new SelectedInsurance(_cbSocial.Checked, _cbNational.Checked, false, _cbSpecialPublic.Checked);
			}
		}

		public System.Collections.ArrayList ReturnRezept
		{
			get
			{
				// The caller gets the live list, whose items are in the order they were added, not
				// the sorted view order.
				return _al;
			}
		}

		public DateTime SubmitDate
		{
			get
			{
				return _ei.Date;
			}
		}

		/// <summary>
		/// Holds one RezeptPrintItem for each list-view row and matches the rows through their Tag.
		/// </summary>
		private System.Collections.ArrayList _al = new ArrayList();
		private DateTime _dt = DateTime.MinValue;
		/// <summary>
		/// Holds the code of the most recently loaded patient and is used when adding. It is reset
		/// after each successful Add.
		/// </summary>
		private string _strCodeNumber = "";
		private GroupBox _gbDate;
		private ExtendedLabel _laDate = null;
		private	Label _laDaysUnit,_laReturnDate,_laHeisei;
		private TextBox _tbDays, _tbReturnYear,_tbReturnMonth;
		private TextBox _tbScore;
		private TextBox _tbCodeNumber, _tbAmount;
		private Label _laNameContent;
		private Label _laName;
		private Label _laAmountUnit;
		private Label _laScoreUnit;
		private Label _laAmount;
		private GroupBox _gbSubmit;
		private EraInput _ei;
		private GroupBox _gbReject;
		private Button _btnLoad;
		private Button _btnDelete;
		private Button _btnAdd;
		private ListView _lv;
		private ColumnHeader _chDummy;
		private ColumnHeader _chCodeNumber;
		private ColumnHeader _chName;
		private ColumnHeader _chType;
		private ColumnHeader _chDays;
		private ColumnHeader _chScore;
		private Label _laCodeNumber;
		private Label _laDays;
		private Label _laScore;
		private Button _btnFind;
		private Button _btnPreview;
		private Label _laMonth, _laYear;
		private PrinterSettingControl _psc;
		private Button _btnPrintReturnList;
		private CheckBox _cbRejectOnly;
		private CheckBox _cbSpecialPublic;
		private PatientSubItem _subitem = null;
		/// <summary>
		/// The index of the next list row to print. It carries over between PrintPage calls so that
		/// a new page resumes where the last one stopped.
		/// </summary>
		private int _index = 0;

		private class ListViewCompare : IComparer
		{
			#region IComparer メンバ
			public int Compare(object x, object y)
			{
				ListViewItem item1 = (ListViewItem)x;
				ListViewItem item2 = (ListViewItem)y;

				// Rows of the same type, or rows without seven subitems, compare as equal, so the
				// comparer imposes no order within a group.
				if(item1.SubItems.Count == 7 && item2.SubItems.Count == 7 && item1.SubItems[6].Text != item2.SubItems[6].Text)
					return item1.SubItems[6].Text == "S" ? -1 : 1;
				return 0;
			}
			#endregion
		}

		public bool IsRejectOnly
		{
			get
			{
				// The checkbox is enabled only while the list has rows, so a tick left from
				// earlier is ignored once the list is empty.
				return _cbRejectOnly.Enabled && _cbRejectOnly.Checked;
			}
		}

		public System.Drawing.Printing.PrintDocument GetPrintDocument()
		{
			return _psc.GetPrintDocument();
		}

		private void _btnPrintReturnList_Click(object sender, System.EventArgs e)
		{
			DialogResult result = MessageBox.Show("返戻患者一覧を印刷しますか？",Global.ProductName,MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
			{
				PrintDocument pd = GetPrintDocument();
				// The handler is detached after Print returns, so a later click does not attach a
				// second handler if the same document is returned again.
				pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);

				PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
				// Resetting the index makes each print run start from the first row.
				_index = 0;
				pd.Print();
				pd.PrintPage -= new PrintPageEventHandler(pd_PrintPage);
			}
		}

		private void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			int x = e.MarginBounds.Left;
			int y = e.MarginBounds.Top;

			StringFormat sfL	= new StringFormat();
			sfL.Alignment		= StringAlignment.Near;
			sfL.LineAlignment	= StringAlignment.Center;

			StringFormat sfR	= new StringFormat();
			sfR.Alignment		= StringAlignment.Far;
			sfR.LineAlignment	= StringAlignment.Center;

			StringFormat sfC	= new StringFormat();
			sfC.Alignment		= StringAlignment.Center;
			sfC.LineAlignment	= StringAlignment.Center;

			int n = (int)this.Font.GetHeight(e.Graphics);

			// Each page repeats the five visible column headings, skipping the zero-width dummy
			// column. Each cell is 100 units wide, so a row spans 500 units from the left margin.
			x += DrawString(_lv.Columns[1].Text,x,y,100,n,sfR,e.Graphics);
			x += DrawString(_lv.Columns[2].Text,x,y,100,n,sfL,e.Graphics);
			x += DrawString(_lv.Columns[3].Text,x,y,100,n,sfC,e.Graphics);
			x += DrawString(_lv.Columns[4].Text,x,y,100,n,sfR,e.Graphics);
			x += DrawString(_lv.Columns[5].Text,x,y,100,n,sfR,e.Graphics);
			x = e.MarginBounds.Left;
			y += n;

			// Rows are drawn while y plus the font height stays below the margin-box height and
			// rows remain. The rows that are left spill onto the next page.
			while(e.MarginBounds.Height > (y + this.Font.Height) && _index < _lv.Items.Count)
			{
				ListViewItem item = _lv.Items[_index++];
				x += DrawString(item.SubItems[1].Text,x,y,100,n,sfR,e.Graphics);
				x += DrawString(item.SubItems[2].Text,x,y,100,n,sfL,e.Graphics);
				x += DrawString(item.SubItems[3].Text,x,y,100,n,sfC,e.Graphics);
				x += DrawString(item.SubItems[4].Text + " 日",x,y,100,n,sfR,e.Graphics);

				int num = 0;
				string strScore = "";
				try
				{
					num = Convert.ToInt32(item.SubItems[5].Text);
					// A numeric score is drawn with grouping; for example, "12345" becomes "12,345
					// 点". Text that is not a number is printed as it stands.
					strScore = num.ToString("#,##0 点");
				}
				catch
				{
					strScore = item.SubItems[5].Text;
				}
				x += DrawString(strScore,x,y,100,n,sfR,e.Graphics);
				y += n;

				x = e.MarginBounds.Left;
			}
			// After the last row, printing stops and the index goes back to 0. Otherwise another
			// page is requested, and it continues from _index.
			if(_index >= _lv.Items.Count)
			{
				e.HasMorePages = false;
				_index = 0;
			}
			else
				e.HasMorePages = true;
		}

		private int DrawString(string str, int x, int y, int dx, int dy, System.Drawing.StringFormat sf, System.Drawing.Graphics g)
		{
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(x, y, dx, dy);
			g.DrawString(str,this.Font,Brushes.Black,rect,sf);
			// Returns the cell width so that callers can move x to the next column.
			return dx;
		}
	}
}
