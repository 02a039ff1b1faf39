/*
 * Runs a patient search dialog. Editing a criterion field ticks its checkbox. The Find button
 * joins the ticked criteria into a filter string with LIKE and #date# clauses and passes it to
 * _subitem.Query, and each result row becomes a ListView item. The OK button stores the selected
 * patient code, which callers read through CodeNumber, GetSelectedProfile, GetSelectedName or
 * GetCodeNumberList. Column clicks swap in a new ListViewComparer, which relies on OnLoad having
 * installed one first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
  public class QueryPatientForm : StandardForm
  {
    /// <summary>
    /// Code of the row selected when OK was clicked; stays "" if the dialog is cancelled or no
    /// single row was selected.
    /// </summary>
    private string _strCodeNumber = "";

    public string CodeNumber 
    { 
      get { return _strCodeNumber; } 
    }

    /// <summary>
    /// this(subitem) runs InitializeComponent first, so _tbName exists here; setting its text ticks
    /// _cbName, and OnLoad then runs the search automatically.
    /// </summary>
    public QueryPatientForm(PatientSubItem subitem, string strName) : this(subitem)
    {
      _tbName.Text = strName;
    }

    public QueryPatientForm(PatientSubItem subitem)
    {
      InitializeComponent();

      _subitem = subitem;
    }

    protected override void Dispose(bool disposing)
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

    #region Windows Form デザイナで生成されたコード 
    /// <summary>
    /// デザイナ サポートに必要なメソッドです。
    /// このメソッドの内容をコード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this._tbPhonetic = new System.Windows.Forms.TextBox();
      this._cbName = new System.Windows.Forms.CheckBox();
      this._tbName = new System.Windows.Forms.TextBox();
      this._cbInsuranceNumber = new System.Windows.Forms.CheckBox();
      this._di = new DigitInput();
      this._cbGender = new System.Windows.Forms.CheckBox();
      this._coGender = new System.Windows.Forms.ComboBox();
      this._cbBirthday = new System.Windows.Forms.CheckBox();
      this._eiBirthday = new EraInput();
      this._gb = new System.Windows.Forms.GroupBox();
      this._laRange = new System.Windows.Forms.Label();
      this._ymiTo = new YearMonthInput();
      this._ymiFrom = new YearMonthInput();
      this._cbLastDate = new System.Windows.Forms.CheckBox();
      this._cbPhonetic = new System.Windows.Forms.CheckBox();
      this._btnCancel = new System.Windows.Forms.Button();
      this._btnOK = new System.Windows.Forms.Button();
      this._lv = new System.Windows.Forms.ListView();
      this._chCode = new System.Windows.Forms.ColumnHeader();
      this._chPhonetic = new System.Windows.Forms.ColumnHeader();
      this._chName = new System.Windows.Forms.ColumnHeader();
      this._chAge = new System.Windows.Forms.ColumnHeader();
      this._chInsuranceType = new System.Windows.Forms.ColumnHeader();
      this._chLastDate = new System.Windows.Forms.ColumnHeader();
      this._btnFind = new System.Windows.Forms.Button();
      this._btnReset = new System.Windows.Forms.Button();
      this._btnThisMonth = new System.Windows.Forms.Button();
      this._laCount = new System.Windows.Forms.Label();
      this._gb.SuspendLayout();
      this.SuspendLayout();
      // 
      // _tbPhonetic
      // 
      this._tbPhonetic.ImeMode = System.Windows.Forms.ImeMode.On;
      this._tbPhonetic.Location = new System.Drawing.Point(149, 24);
      this._tbPhonetic.Name = "_tbPhonetic";
      this._tbPhonetic.Size = new System.Drawing.Size(176, 25);
      this._tbPhonetic.TabIndex = 13;
      this._tbPhonetic.TextChanged += new System.EventHandler(this._tbPhonetic_TextChanged);
      // 
      // _cbName
      // 
      this._cbName.AutoSize = true;
      this._cbName.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._cbName.Location = new System.Drawing.Point(16, 56);
      this._cbName.Name = "_cbName";
      this._cbName.Size = new System.Drawing.Size(81, 23);
      this._cbName.TabIndex = 0;
      this._cbName.TabStop = false;
      this._cbName.Text = "氏名(&N):";
      // 
      // _tbName
      // 
      this._tbName.ImeMode = System.Windows.Forms.ImeMode.On;
      this._tbName.Location = new System.Drawing.Point(149, 56);
      this._tbName.Name = "_tbName";
      this._tbName.Size = new System.Drawing.Size(176, 25);
      this._tbName.TabIndex = 1;
      this._tbName.TextChanged += new System.EventHandler(this._tbName_TextChanged);
      // 
      // _cbInsuranceNumber
      // 
      this._cbInsuranceNumber.AutoSize = true;
      this._cbInsuranceNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._cbInsuranceNumber.Location = new System.Drawing.Point(16, 88);
      this._cbInsuranceNumber.Name = "_cbInsuranceNumber";
      this._cbInsuranceNumber.Size = new System.Drawing.Size(113, 23);
      this._cbInsuranceNumber.TabIndex = 2;
      this._cbInsuranceNumber.TabStop = false;
      this._cbInsuranceNumber.Text = "保険者番号(&I):";
      // 
      // _di
      // 
      this._di.Alignment = System.Drawing.StringAlignment.Far;
      this._di.BackColor = System.Drawing.SystemColors.Window;
      this._di.Emphasis = false;
      this._di.ForeColor = System.Drawing.SystemColors.WindowText;
      this._di.ImeMode = System.Windows.Forms.ImeMode.Disable;
      this._di.Location = new System.Drawing.Point(149, 88);
      this._di.Name = "_di";
      this._di.Number = "";
      this._di.ShowBorder = true;
      this._di.Size = new System.Drawing.Size(176, 20);
      this._di.TabIndex = 3;
      this._di.Leave += new System.EventHandler(this._di_Leave);
      // 
      // _cbGender
      // 
      this._cbGender.AutoSize = true;
      this._cbGender.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._cbGender.Location = new System.Drawing.Point(16, 120);
      this._cbGender.Name = "_cbGender";
      this._cbGender.Size = new System.Drawing.Size(81, 23);
      this._cbGender.TabIndex = 4;
      this._cbGender.TabStop = false;
      this._cbGender.Text = "性別(&G):";
      // 
      // _coGender
      // 
      this._coGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._coGender.ImeMode = System.Windows.Forms.ImeMode.Disable;
      this._coGender.Items.AddRange(new object[] {
                                                   "男",
                                                   "女"});
      this._coGender.Location = new System.Drawing.Point(149, 120);
      this._coGender.Name = "_coGender";
      this._coGender.Size = new System.Drawing.Size(64, 26);
      this._coGender.TabIndex = 5;
      this._coGender.SelectedIndexChanged += new System.EventHandler(this._coGender_SelectedIndexChanged);
      // 
      // _cbBirthday
      // 
      this._cbBirthday.AutoSize = true;
      this._cbBirthday.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._cbBirthday.Location = new System.Drawing.Point(16, 152);
      this._cbBirthday.Name = "_cbBirthday";
      this._cbBirthday.Size = new System.Drawing.Size(104, 23);
      this._cbBirthday.TabIndex = 6;
      this._cbBirthday.TabStop = false;
      this._cbBirthday.Text = "生年月日(&B):";
      // 
      // _eiBirthday
      // 
      this._eiBirthday.AllowChangeEra = true;
      this._eiBirthday.Date = new System.DateTime(((long)(0)));
      this._eiBirthday.DefaultEra = GarreRen.AllaRa.EraInput.Era.Shouwa;
      this._eiBirthday.ImeMode = System.Windows.Forms.ImeMode.Disable;
      this._eiBirthday.IsYearMonthDay = true;
      this._eiBirthday.Location = new System.Drawing.Point(149, 152);
      this._eiBirthday.Name = "_eiBirthday";
      this._eiBirthday.ShowBorder = true;
      this._eiBirthday.Size = new System.Drawing.Size(218, 26);
      this._eiBirthday.TabIndex = 7;
      this._eiBirthday.Leave += new System.EventHandler(this._eiBirthday_Leave);
      // 
      // _gb
      // 
      this._gb.Controls.Add(this._laRange);
      this._gb.Controls.Add(this._ymiTo);
      this._gb.Controls.Add(this._ymiFrom);
      this._gb.Controls.Add(this._cbLastDate);
      this._gb.Controls.Add(this._eiBirthday);
      this._gb.Controls.Add(this._cbName);
      this._gb.Controls.Add(this._cbPhonetic);
      this._gb.Controls.Add(this._tbPhonetic);
      this._gb.Controls.Add(this._cbBirthday);
      this._gb.Controls.Add(this._tbName);
      this._gb.Controls.Add(this._cbInsuranceNumber);
      this._gb.Controls.Add(this._cbGender);
      this._gb.Controls.Add(this._coGender);
      this._gb.Controls.Add(this._di);
      this._gb.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._gb.Location = new System.Drawing.Point(8, 8);
      this._gb.Name = "_gb";
      this._gb.Size = new System.Drawing.Size(484, 227);
      this._gb.TabIndex = 0;
      this._gb.TabStop = false;
      this._gb.Text = "条件";
      // 
      // _laRange
      // 
      this._laRange.AutoSize = true;
      this._laRange.Location = new System.Drawing.Point(293, 194);
      this._laRange.Name = "_laRange";
      this._laRange.Size = new System.Drawing.Size(20, 18);
      this._laRange.TabIndex = 10;
      this._laRange.Text = "～";
      this._laRange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // _ymiTo
      // 
      this._ymiTo.Date = new System.DateTime(((long)(0)));
      this._ymiTo.Location = new System.Drawing.Point(319, 184);
      this._ymiTo.Name = "_ymiTo";
      this._ymiTo.Size = new System.Drawing.Size(136, 37);
      this._ymiTo.TabIndex = 11;
      // 
      // _ymiFrom
      // 
      this._ymiFrom.Date = new System.DateTime(((long)(0)));
      this._ymiFrom.Location = new System.Drawing.Point(149, 184);
      this._ymiFrom.Name = "_ymiFrom";
      this._ymiFrom.Size = new System.Drawing.Size(138, 37);
      this._ymiFrom.TabIndex = 9;
      // 
      // _cbLastDate
      // 
      this._cbLastDate.AutoSize = true;
      this._cbLastDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._cbLastDate.Location = new System.Drawing.Point(16, 189);
      this._cbLastDate.Name = "_cbLastDate";
      this._cbLastDate.Size = new System.Drawing.Size(127, 23);
      this._cbLastDate.TabIndex = 8;
      this._cbLastDate.TabStop = false;
      this._cbLastDate.Text = "最終来院範囲(&L):";
      // 
      // _cbPhonetic
      // 
      this._cbPhonetic.AutoSize = true;
      this._cbPhonetic.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._cbPhonetic.Location = new System.Drawing.Point(16, 24);
      this._cbPhonetic.Name = "_cbPhonetic";
      this._cbPhonetic.Size = new System.Drawing.Size(105, 23);
      this._cbPhonetic.TabIndex = 12;
      this._cbPhonetic.TabStop = false;
      this._cbPhonetic.Text = "ふりがな(&H):";
      // 
      // _btnCancel
      // 
      this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btnCancel.AutoSize = true;
      this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnCancel.Location = new System.Drawing.Point(526, 502);
      this._btnCancel.Name = "_btnCancel";
      this._btnCancel.Size = new System.Drawing.Size(82, 27);
      this._btnCancel.TabIndex = 7;
      this._btnCancel.Text = "キャンセル";
      // 
      // _btnOK
      // 
      this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btnOK.AutoSize = true;
      this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._btnOK.Enabled = false;
      this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnOK.Location = new System.Drawing.Point(445, 502);
      this._btnOK.Name = "_btnOK";
      this._btnOK.Size = new System.Drawing.Size(75, 27);
      this._btnOK.TabIndex = 6;
      this._btnOK.Text = "患者呼出";
      this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
      // 
      // _lv
      // 
      this._lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                          this._chCode,
                                                                          this._chPhonetic,
                                                                          this._chName,
                                                                          this._chAge,
                                                                          this._chInsuranceType,
                                                                          this._chLastDate});
      this._lv.FullRowSelect = true;
      this._lv.ImeMode = System.Windows.Forms.ImeMode.Disable;
      this._lv.Location = new System.Drawing.Point(8, 241);
      this._lv.MultiSelect = false;
      this._lv.Name = "_lv";
      this._lv.Size = new System.Drawing.Size(600, 255);
      this._lv.TabIndex = 4;
      this._lv.UseCompatibleStateImageBehavior = false;
      this._lv.View = System.Windows.Forms.View.Details;
      this._lv.SelectedIndexChanged += new System.EventHandler(this._lv_SelectedIndexChanged);
      this._lv.DoubleClick += new System.EventHandler(this._lv_DoubleClick);
      this._lv.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this._lv_ColumnClick);
      // 
      // _chCode
      // 
      this._chCode.Text = "患者コード";
      this._chCode.Width = 100;
      // 
      // _chPhonetic
      // 
      this._chPhonetic.Text = "ふりがな";
      this._chPhonetic.Width = 100;
      // 
      // _chName
      // 
      this._chName.Text = "氏名";
      this._chName.Width = 100;
      // 
      // _chAge
      // 
      this._chAge.Text = "年齢";
      this._chAge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // _chInsuranceType
      // 
      this._chInsuranceType.Text = "保険区分";
      this._chInsuranceType.Width = 80;
      // 
      // _chLastDate
      // 
      this._chLastDate.Text = "最終来院日";
      this._chLastDate.Width = 100;
      // 
      // _btnFind
      // 
      this._btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._btnFind.AutoSize = true;
      this._btnFind.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnFind.Location = new System.Drawing.Point(498, 11);
      this._btnFind.Name = "_btnFind";
      this._btnFind.Size = new System.Drawing.Size(112, 27);
      this._btnFind.TabIndex = 1;
      this._btnFind.Text = "検索開始(&X)";
      this._btnFind.Click += new System.EventHandler(this._btnFind_Click);
      // 
      // _btnReset
      // 
      this._btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._btnReset.AutoSize = true;
      this._btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnReset.Location = new System.Drawing.Point(498, 44);
      this._btnReset.Name = "_btnReset";
      this._btnReset.Size = new System.Drawing.Size(112, 27);
      this._btnReset.TabIndex = 2;
      this._btnReset.Text = "全て(&A)";
      this._btnReset.Click += new System.EventHandler(this._btnReset_Click);
      // 
      // _btnThisMonth
      // 
      this._btnThisMonth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._btnThisMonth.AutoSize = true;
      this._btnThisMonth.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnThisMonth.Location = new System.Drawing.Point(498, 77);
      this._btnThisMonth.Name = "_btnThisMonth";
      this._btnThisMonth.Size = new System.Drawing.Size(112, 27);
      this._btnThisMonth.TabIndex = 3;
      this._btnThisMonth.Text = "今月来院(&T)";
      this._btnThisMonth.Click += new System.EventHandler(this._btnThisMonth_Click);
      // 
      // _laCount
      // 
      this._laCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._laCount.AutoSize = true;
      this._laCount.Location = new System.Drawing.Point(12, 516);
      this._laCount.Name = "_laCount";
      this._laCount.Size = new System.Drawing.Size(0, 18);
      this._laCount.TabIndex = 5;
      // 
      // QueryPatientForm
      // 
      this.AcceptButton = this._btnFind;
      this.CancelButton = this._btnCancel;
      this.ClientSize = new System.Drawing.Size(616, 534);
      this.Controls.Add(this._laCount);
      this.Controls.Add(this._btnThisMonth);
      this.Controls.Add(this._btnReset);
      this.Controls.Add(this._btnFind);
      this.Controls.Add(this._lv);
      this.Controls.Add(this._btnOK);
      this.Controls.Add(this._btnCancel);
      this.Controls.Add(this._gb);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "QueryPatientForm";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "患者検索";
      this._gb.ResumeLayout(false);
      this._gb.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// With a preset name the search runs before the sorter is installed; otherwise the list stays
    /// empty until a button is used. _lv_ColumnClick casts ListViewItemSorter to ListViewComparer,
    /// so this sorter must be set.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      base.OnLoad (e);
      
      if(_tbName.Text != "")
      {
        _btnFind.PerformClick();
      }

      _lv.ListViewItemSorter = new ListViewComparer(0, false);

      this.Cursor = Cursors.Default;
    }

    //指定した行をListViewItemに変換するメソッド
    private ListViewItem CreateListViewItem(DataRow row)
    {
      ListViewItem lvitem = new ListViewItem();
      // Column 0 is the code; sub-items follow _indexColumn order and end with the last visit,
      // giving indexes 1 phonetic, 2 name, 3 age, 4 insurance type, 5 last visit date.
      lvitem.Text = row["CodeNumber"].ToString(); 
      ListViewItem.ListViewSubItem item;
      string s;
      foreach(string column in _indexColumn)
      {
        item = new ListViewItem.ListViewSubItem(lvitem, row[column].ToString());
        // A DateTime birthday is shown as an age such as "45歳", with the date kept in Tag; any
        // other value, such as DBNull, shows its raw ToString text.
        if (column == "Birthday" && row[column] is DateTime)
        {
            item.Text = Util.Age(Global.Now, (DateTime)row[column]) + "歳";
            item.Tag = Util.DateTimeFromObject(row[column]);
        }
        else if (column == "InsuranceType")
        {
            // 主家族区分を保持したい場合は下記を使う。
            s = row["FamilyType"].ToString();
            // The family type is joined with "・", so "A" and "B" show as "A・B"; an empty family
            // type leaves the insurance type alone.
            if (s != "") { item.Text += "・" + s; }
        }
        lvitem.SubItems.Add(item);
      }

      item = new ListViewItem.ListViewSubItem(lvitem, Util.DateStringFromObject(row["LastDate"], "d")); 
      item.Tag = Util.DateTimeFromObject(row["LastDate"]);
      lvitem.SubItems.Add(item);

      return lvitem;
    }

    /// <summary>
    /// Codes come back in the list's current display order, so they reflect the latest search and
    /// sort.
    /// </summary>
    public List<string> GetCodeNumberList()
    {
      List<string> myList = new List<string>(_lv.Items.Count);
      for (int i = 0; i < _lv.Items.Count; i++)
      {
        myList.Add(_lv.Items[i].Text);
      }
      return myList;
    }

    /// <summary>
    /// Passes the listed types as extra types so the serializer can handle them where Karte members
    /// hold derived or object-typed values.
    /// </summary>
    XmlSerializer NewSerializer()
    {
      // シリアライズするまえに、XmlInclude属性を追加する
      Type[] types = new Type[] { typeof(System.Drawing.Bitmap), typeof(MedicineRecord), typeof(LaughingGas), 
                                  typeof(TreatmentPiece), typeof(ArtificialObject), typeof(ArtificialSetData), typeof(MedicineRecordBaseCollection),
                                  typeof(AccountInfo), typeof(PerioSite), typeof(ToothSet), typeof(PerioChartCollection)
       };
      return new XmlSerializer(typeof(Karte), types);
    }
    
    public Profile GetSelectedProfile()
    {
      // Returns null unless exactly one row is selected.
      if (_lv.SelectedIndices.Count == 1 && _lv.SelectedIndices[0] >= 0)
      {
        XmlSerializer xs = NewSerializer();
        ListViewItem lvi = _lv.SelectedItems[0];
        return GetSelectedProfileFromListView(lvi, xs);
      }

      return null;
    }

    private Profile GetSelectedProfileFromListView(ListViewItem lvi, XmlSerializer xs)
    {
      // ここは患者リスト用のデータベースから検索
        PatientData data = new PatientData();
        // A profile is returned only when Load returns 0 and the data is in Edit state; the
        // profile valid at Global.Now is copied and stamped with the row's code.
        if ((int)data.Load(lvi.Text, false) == 0 && data.EditState == PatientEditState.Edit)
        {
          return new Profile(data.Karte.Profiles.GetProfile(Global.Now)) { PatientCodeNumber = lvi.Text };
        }
      return null;
    }

    public string GetSelectedName()
    {
      if (_lv.SelectedIndices.Count == 1 && _lv.SelectedIndices[0] >= 0)
      {
        // SubItems[2] is the name column (see CreateListViewItem).
        return _lv.Items[_lv.SelectedIndices[0]].SubItems[2].Text;
      }
      return "";
    }

    private void SetListView()
    {
      _lv.BeginUpdate();
      // Lists every row the subitem holds, with no filter.
      _lv.Items.Clear();
      DataRowCollection rows = _subitem.GetWholeRows(true);
        SetCount(rows.Count);
      if(rows != null)
      {
        ListViewItem[] lvitems = new ListViewItem[rows.Count];
        for(int i=0; i< rows.Count; i++)
        {
          lvitems[i] = CreateListViewItem(rows[i]);
        }
        _lv.Items.AddRange(lvitems);
      }
      _lv.EndUpdate();
    }

    private void _tbPhonetic_TextChanged(object sender, EventArgs e)
    {
      _cbPhonetic.Checked = _tbPhonetic.Text.Length > 0;
    }

    private void _tbName_TextChanged(object sender, EventArgs e)
    {
      _cbName.Checked = _tbName.Text.Length > 0;
    }

    private void _coGender_SelectedIndexChanged(object sender, EventArgs e)
    {
      _cbGender.Checked = true;
    }

    private void _di_Leave(object sender, EventArgs e)
    {
      _cbInsuranceNumber.Checked = _di.Number.Length > 0;
    }

    private void _eiBirthday_Leave(object sender, EventArgs e)
    {
      // A default DateTime has 0 ticks, so only an entered date counts as a criterion.
      _cbBirthday.Checked = _eiBirthday.Date.Ticks > 0;
    }

    // 検索条件の LIKE 用に文字列をエスケープする
    private static string EscapeLikeValue(string value)
    {
      // Brackets the LIKE wildcard and bracket characters so they match literally, and doubles
      // quotes for the quoted literal: "50%" becomes "50[%]", "O'Brien" becomes "O''Brien".
      StringBuilder sb = new StringBuilder(value.Length);
      foreach (char ch in value)
      {
        if (ch == '*' || ch == '%' || ch == '[' || ch == ']') { sb.Append('[').Append(ch).Append(']'); }
        else if (ch == '\'') { sb.Append("''"); }
        else { sb.Append(ch); }
      }
      return sb.ToString();
    }

    private void _btnFind_Click(object sender, EventArgs e)
    {
      Cursor = Cursors.WaitCursor;
      // Each clause ends with " AND", and the last one is cut off below. Phonetic "やま" plus gender
      // "男" gives " (Phonetic LIKE '%やま%') AND (Gender LIKE '%男%')". With nothing ticked the query
      // stays "".
      string operation = " " + "AND";
      string query = "";
      if (_cbPhonetic.Checked && _tbPhonetic.Text != "") query += " (" + _indexColumn[0] + " LIKE '%" + EscapeLikeValue(_tbPhonetic.Text) + "%')" + operation;
      if (_cbName.Checked && _tbName.Text != "") query += " (" + _indexColumn[1] + " LIKE '%" + EscapeLikeValue(_tbName.Text) + "%')" + operation;
      if (_cbInsuranceNumber.Checked && _di.Number != "") query += " (InsuranceNumber LIKE '%" + EscapeLikeValue(_di.Number) + "%')" + operation;
      if (_cbGender.Checked && _coGender.SelectedItem != null) query += " (Gender LIKE '%" + _coGender.SelectedItem.ToString() + "%')" + operation;
      // Birthday must match exactly, written as a short date in the current culture.
      if (_cbBirthday.Checked) { if (_eiBirthday.Date.Ticks > 0) query += " (" + _indexColumn[2] + " = #" + _eiBirthday.Date.ToShortDateString() + "#)" + operation; }
      if (_cbLastDate.Checked)
      {
          if (_ymiFrom.Date.Ticks > 0 && _ymiTo.Date.Ticks > 0)
          {
              // For the months M to N, the lower bound is the last day before M starts and the
              // upper bound is the first day after N ends; both comparisons are strict.
              DateTime dtPrevious = new DateTime(_ymiFrom.Date.Year, _ymiFrom.Date.Month, 1).AddDays(-1);
              DateTime dtEnd = new DateTime(_ymiTo.Date.Year, _ymiTo.Date.Month, 1).AddMonths(1);
              query += " (" + "LastDate" + " > #" + dtPrevious.ToString() + "#" + " AND " + "LastDate" + " < #" + dtEnd.ToString() + "#)" + operation;
          }
      }

      // 最後の「AND」の削除
      if (query != "") { query = query.Substring(0, query.Length - operation.Length); }

      // The results replace the list, and the count label is updated to match.
      DataRow[] rows = _subitem.Query(query);
        SetupListView(rows);
        SetCount(rows.Length);
        Cursor = Cursors.Default;
    }

    private void SetCount(int iCount)
    {
        // 1234 shows as "1,234 件".
        _laCount.Text = String.Format("{0:#,##0} 件", iCount);
    }

    private void _lv_SelectedIndexChanged(object sender, EventArgs e)
    {
      // MultiSelect is off, so OK is enabled exactly when one row is selected.
      _btnOK.Enabled = _lv.SelectedIndices.Count == 1 && _lv.SelectedIndices[0] >= 0;
    }

    private void _btnReset_Click(object sender, EventArgs e)
    {
      Cursor = Cursors.WaitCursor;
      _tbPhonetic.Text = "";
      _tbName.Text = "";
      _di.Number = "";
      _coGender.SelectedIndex = -1;
      _eiBirthday.Date = new DateTime();
      // The checkboxes are cleared after the fields because clearing _coGender fires
      // SelectedIndexChanged, which ticks _cbGender again.
      _cbPhonetic.Checked = false;
      _cbName.Checked = false;
      _cbInsuranceNumber.Checked = false;
      _cbGender.Checked = false;
      _cbBirthday.Checked = false;
      _cbLastDate.Checked = false;
      _ymiFrom.Date = new DateTime();
      _ymiTo.Date = new DateTime();
      SetListView();
      Cursor = Cursors.Default;
    }

    private void _btnOK_Click(object sender, EventArgs e)
    {
      // _btnOK has DialogResult.OK, so the dialog closes after this; CodeNumber is set only if a
      // row is selected.
      if (_lv.SelectedIndices.Count == 1 && _lv.SelectedIndices[0] >= 0)
      {
        _strCodeNumber = _lv.Items[_lv.SelectedIndices[0]].Text;
      }
    }
    
    private void _lv_DoubleClick(object sender, EventArgs e)
    {
      // Goes through OK so CodeNumber is set and the dialog closes; PerformClick does nothing
      // while the button is disabled.
      _btnOK.PerformClick();
    }

    // 共通項目設定
    private PatientSubItem _subitem;

    // 領域宣言
    private CheckBox _cbName;
    private TextBox _tbName;
    private CheckBox _cbInsuranceNumber;
    private DigitInput _di;
    private CheckBox _cbGender;
    private CheckBox _cbBirthday;
    private ComboBox _coGender;
    private EraInput _eiBirthday;
    private GroupBox _gb;
    private Button _btnCancel;
    private Button _btnOK;
    private ListView _lv;
    private ColumnHeader _chCode;
    private ColumnHeader _chPhonetic;
    private ColumnHeader _chName;
    private ColumnHeader _chAge;
    private ColumnHeader _chInsuranceType;
    private ColumnHeader _chLastDate;
    private Button _btnFind;
    private Button _btnReset;
    private Button _btnThisMonth;
    /// <summary>
    /// 必要なデザイナ変数です。
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Order matters: _btnFind uses indexes 0–2 as column names, and CreateListViewItem uses this
    /// order for sub-item positions.
    /// </summary>
    private static string[] _indexColumn = { "Phonetic", "Name", "Birthday", "InsuranceType" };
    private CheckBox _cbPhonetic;
    private CheckBox _cbLastDate;
    private Label _laCount;
    private YearMonthInput _ymiTo;
    private Label _laRange;
    private YearMonthInput _ymiFrom;
    private TextBox _tbPhonetic;

    private void _btnThisMonth_Click(object sender, EventArgs e)
    {
      // Covers this month inclusively, from day 1 to the last day, as short date strings.
      DateTime dtStart = new DateTime(Global.Today.Year, Global.Today.Month, 1);
      DateTime dtEnd = dtStart.AddMonths(1).AddDays(-1);
      string query = "LastDate" + " >= #" + dtStart.ToShortDateString() + "#" + " AND " + 
                     "LastDate" + " <= #" + dtEnd.ToShortDateString() + "#";
      
      SetupListView(_subitem.Query(query));
    }

    private void SetupListView(DataRow[] rows)
    {

      // Replaces all items in one BeginUpdate/EndUpdate batch so the list redraws once.
      _lv.BeginUpdate();
      _lv.Items.Clear();
      ListViewItem[] lvitems = new ListViewItem[rows.Length];
      for (int i = 0; i < rows.Length; i++)
      {
        lvitems[i] = CreateListViewItem(rows[i]);
      }
      _lv.Items.AddRange(lvitems);
      _lv.EndUpdate();      
    }    
    private void _lv_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      // Clicking the sorted column flips its direction; any other column starts ascending. Lists
      // with fewer than two items are left alone.
      if (_lv.Items.Count > 1)
      {
        ListViewComparer comp = (ListViewComparer)_lv.ListViewItemSorter;
        bool bDesc = false;
        if (comp.Column == e.Column) { bDesc = !comp.Desc; }
        _lv.ListViewItemSorter = new ListViewComparer(e.Column, bDesc);
      }
    }
  }
}
