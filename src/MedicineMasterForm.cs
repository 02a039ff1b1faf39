/*
 * Lets the user build the clinic's own medicine list from the government master in a two-pane
 * dialog. The constructor fills the right list from the stored clinic rows and the left list from
 * the unified and common-name masters, seeding the right list with OAct and Perio items only when
 * no clinic rows are stored. Each right-hand ListViewItem carries its MedicineRecord in Tag, and
 * the add, delete, image and comment handlers edit those records in place. Nothing is written back
 * until OnClosed replaces the stored rows with the list contents. Printing pages through the same
 * list, using _iItem as a cursor across PrintPage calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Xml.Xsl;
using Microsoft.Win32;

namespace GarreRen.AllaRa
{
  // 医院薬剤マスター変更
  public class MedicineMasterForm : StandardForm
  {
    private Button _btnOK;
    private ListView _lv;
    private ColumnHeader _chText;
    private ColumnHeader _chPrice;
    private Button _btnAdd;
    private Button _btnDelete;
    private System.ComponentModel.IContainer components;
    private ListView _lvUnifiedMaster;
    private ColumnHeader _chID;
    private ColumnHeader _chName;
    private ColumnHeader _chOriginalPrice;
    private ColumnHeader _chClassify;
    private ToolTip toolTip1;
    private Label label1;
    private Label label2;
    private TextBox _tbFind;
    private Button _btnFind;
    private GroupBox _gbImage;
    private Button _btnImageDelete;
    private PictureBox _pb;
    private Button _btnImage;
    private TextBox _tbComment;
    private GroupBox _gbDescription;
    private Button _btnPrint;
    private PrinterSettingControl _psc;
    private ColumnHeader _chType;
    private ColumnHeader _chFromDate;
    private ColumnHeader _chCodeNumber;
    private Label label3;
    /// <summary>
    /// Index of the next clinic-list row to print. It persists between PrintPage events so each
    /// page resumes where the previous one stopped, and pd_Print resets it to 0 after the last
    /// page.
    /// </summary>
    private int _iItem;
    public MedicineMasterForm()
    {
      InitializeComponent();

      // Redraw is suspended on both lists while they are filled; the matching EndUpdate calls
      // close the constructor.
      _lv.BeginUpdate();
      _lvUnifiedMaster.BeginUpdate();

      MedicineRecordCollection mrc = MasterBase.Master.MedicineMaster.GetMedicineRow(new DateTime(), true);
      foreach (MedicineRecord mr in mrc)
      {
        ListViewItem lvi = ItemFromMedicineRecord(mr);
        _lv.Items.Add(lvi);
      }

      UnifiedMedicineRecordCollection umrc = MasterBase.Master.MedicineMaster.GetUnifiedMaster(Global.Now);
      // Decided once from the stored rows, before the loop, so seeding depends only on what was
      // saved and not on items added during the loop.
      bool bIsEmpty = (mrc.Count == 0);
      foreach (UnifiedMedicineRecord umr in umrc)
      {
        ListViewItem lvi = CreateGovernmentMasterListViewItem(umr);
        if (bIsEmpty)
        {
          // 空の場合は 虫歯、歯周症だけを使用したい。
          if (umr.Classify == MedicineClassify.OAct || umr.Classify == MedicineClassify.Perio)
          {
            // Seeded items are copied into new MedicineRecord objects for the right list; every
            // unified record still goes to the left list on the next line.
            _lv.Items.Add(ItemFromMedicineRecord(new MedicineRecord(umr)));
          }
        }
        _lvUnifiedMaster.Items.Add(lvi);
      }

      // 一般名称マスターを登録
      umrc = MasterBase.Master.MedicineMaster.GetCommonNameMaster(Global.Now);
      // Common-name records are appended after the unified ones and are never used for seeding.
      foreach (UnifiedMedicineRecord umr in umrc)
      {
        ListViewItem lvi = CreateGovernmentMasterListViewItem(umr);
        _lvUnifiedMaster.Items.Add(lvi);
      }
      _lv.Sorting = SortOrder.Ascending;
      // Sorts by subitem 1, the name column. This order is also the order in which OnClosed saves
      // the rows.
      _lv.ListViewItemSorter = new ListViewItemComparer(1);
      _lv.Sort();

      _lv.EndUpdate();
      _lvUnifiedMaster.EndUpdate();
    }
    /// <summary>
    /// Builds the four-column left-list row; unlike ItemFromMedicineRecord it has no
    /// transition-date column. Common-name records leave Text empty, so their code column is blank.
    /// The price shown is the one valid at Global.Now.
    /// </summary>
    private ListViewItem CreateGovernmentMasterListViewItem(UnifiedMedicineRecord umr)
    {
      ListViewItem lvi = new ListViewItem();
      lvi.Tag = umr;
      // 一般名称は名称のみ使用する。
      if (!umr.IsCommoneName)
      {
        lvi.Text = umr.CodeNumber.ToString();
      }
      lvi.SubItems.Add(umr.Text);
      lvi.SubItems.Add(umr.GetPrice(Global.Now).ToString());
      lvi.SubItems.Add(GlobalMethod.ClassifyStringFromClassify(umr.Classify));
      return lvi;
    }
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region Windows フォーム デザイナで生成されたコード
    /// <summary>
    /// デザイナのサポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._btnOK = new System.Windows.Forms.Button();
      this._lv = new System.Windows.Forms.ListView();
      this._chCodeNumber = new System.Windows.Forms.ColumnHeader();
      this._chText = new System.Windows.Forms.ColumnHeader();
      this._chPrice = new System.Windows.Forms.ColumnHeader();
      this._chType = new System.Windows.Forms.ColumnHeader();
      this._chFromDate = new System.Windows.Forms.ColumnHeader();
      this._btnAdd = new System.Windows.Forms.Button();
      this._btnDelete = new System.Windows.Forms.Button();
      this._lvUnifiedMaster = new System.Windows.Forms.ListView();
      this._chID = new System.Windows.Forms.ColumnHeader();
      this._chName = new System.Windows.Forms.ColumnHeader();
      this._chOriginalPrice = new System.Windows.Forms.ColumnHeader();
      this._chClassify = new System.Windows.Forms.ColumnHeader();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this._btnFind = new System.Windows.Forms.Button();
      this._tbFind = new System.Windows.Forms.TextBox();
      this._btnImageDelete = new System.Windows.Forms.Button();
      this._pb = new System.Windows.Forms.PictureBox();
      this._btnImage = new System.Windows.Forms.Button();
      this._tbComment = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this._gbImage = new System.Windows.Forms.GroupBox();
      this._gbDescription = new System.Windows.Forms.GroupBox();
      this._btnPrint = new System.Windows.Forms.Button();
      this._psc = new GarreRen.AllaRa.PrinterSettingControl();
      ((System.ComponentModel.ISupportInitialize)(this._pb)).BeginInit();
      this._gbImage.SuspendLayout();
      this._gbDescription.SuspendLayout();
      this.SuspendLayout();
      // 
      // _btnOK
      // 
      this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btnOK.AutoSize = true;
      this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnOK.Location = new System.Drawing.Point(856, 504);
      this._btnOK.Name = "_btnOK";
      this._btnOK.Size = new System.Drawing.Size(88, 28);
      this._btnOK.TabIndex = 3;
      this._btnOK.Text = "閉じる";
      // 
      // _lv
      // 
      this._lv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chCodeNumber,
            this._chText,
            this._chPrice,
            this._chType,
            this._chFromDate});
      this._lv.FullRowSelect = true;
      this._lv.HideSelection = false;
      this._lv.ImeMode = System.Windows.Forms.ImeMode.Disable;
      this._lv.Location = new System.Drawing.Point(522, 32);
      this._lv.MultiSelect = false;
      this._lv.Name = "_lv";
      this._lv.Size = new System.Drawing.Size(426, 233);
      this._lv.TabIndex = 9;
      this.toolTip1.SetToolTip(this._lv, "このリストに使用する薬剤を追加します。\r\n不要な薬剤は削除してください。");
      this._lv.UseCompatibleStateImageBehavior = false;
      this._lv.View = System.Windows.Forms.View.Details;
      this._lv.SelectedIndexChanged += new System.EventHandler(this._lv_SelectedIndexChanged);
      // 
      // _chCodeNumber
      // 
      this._chCodeNumber.Text = "コード番号";
      this._chCodeNumber.Width = 74;
      // 
      // _chText
      // 
      this._chText.Text = "名称";
      this._chText.Width = 128;
      // 
      // _chPrice
      // 
      this._chPrice.Text = "薬価";
      this._chPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // _chType
      // 
      this._chType.Text = "区分";
      this._chType.Width = 41;
      // 
      // _chFromDate
      // 
      this._chFromDate.Text = "移行日";
      this._chFromDate.Width = 93;
      // 
      // _btnAdd
      // 
      this._btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._btnAdd.AutoSize = true;
      this._btnAdd.Enabled = false;
      this._btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnAdd.Location = new System.Drawing.Point(428, 114);
      this._btnAdd.Name = "_btnAdd";
      this._btnAdd.Size = new System.Drawing.Size(88, 28);
      this._btnAdd.TabIndex = 6;
      this._btnAdd.Text = "追加=&>";
      this.toolTip1.SetToolTip(this._btnAdd, "現在選ばれている厚生労働省マスター上の薬剤を院内投薬リストに追加します。");
      this._btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
      // 
      // _btnDelete
      // 
      this._btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._btnDelete.AutoSize = true;
      this._btnDelete.Enabled = false;
      this._btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnDelete.Location = new System.Drawing.Point(428, 170);
      this._btnDelete.Name = "_btnDelete";
      this._btnDelete.Size = new System.Drawing.Size(88, 28);
      this._btnDelete.TabIndex = 7;
      this._btnDelete.Text = "&<=削除";
      this.toolTip1.SetToolTip(this._btnDelete, "現在選ばれている院内投薬リストの薬剤を削除します。");
      this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
      // 
      // _lvUnifiedMaster
      // 
      this._lvUnifiedMaster.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._lvUnifiedMaster.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chID,
            this._chName,
            this._chOriginalPrice,
            this._chClassify});
      this._lvUnifiedMaster.FullRowSelect = true;
      this._lvUnifiedMaster.HideSelection = false;
      this._lvUnifiedMaster.Location = new System.Drawing.Point(3, 32);
      this._lvUnifiedMaster.MultiSelect = false;
      this._lvUnifiedMaster.Name = "_lvUnifiedMaster";
      this._lvUnifiedMaster.Size = new System.Drawing.Size(419, 462);
      this._lvUnifiedMaster.TabIndex = 5;
      this.toolTip1.SetToolTip(this._lvUnifiedMaster, "厚生労働省マスターです。名前から検索できます。");
      this._lvUnifiedMaster.UseCompatibleStateImageBehavior = false;
      this._lvUnifiedMaster.View = System.Windows.Forms.View.Details;
      this._lvUnifiedMaster.SelectedIndexChanged += new System.EventHandler(this._lvUnifiedMaster_SelectedIndexChanged);
      // 
      // _chID
      // 
      this._chID.Text = "コード番号";
      this._chID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this._chID.Width = 76;
      // 
      // _chName
      // 
      this._chName.Text = "名称";
      this._chName.Width = 215;
      // 
      // _chOriginalPrice
      // 
      this._chOriginalPrice.Text = "薬価";
      this._chOriginalPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this._chOriginalPrice.Width = 49;
      // 
      // _chClassify
      // 
      this._chClassify.Text = "区分";
      this._chClassify.Width = 53;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(116, 18);
      this.label1.TabIndex = 4;
      this.label1.Text = "厚生労働省マスター";
      // 
      // label2
      // 
      this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(519, 9);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(92, 18);
      this.label2.TabIndex = 8;
      this.label2.Text = "院内薬剤リスト";
      // 
      // _btnFind
      // 
      this._btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._btnFind.AutoSize = true;
      this._btnFind.Location = new System.Drawing.Point(347, 505);
      this._btnFind.Name = "_btnFind";
      this._btnFind.Size = new System.Drawing.Size(75, 28);
      this._btnFind.TabIndex = 2;
      this._btnFind.Text = "実行(&G)";
      this.toolTip1.SetToolTip(this._btnFind, "厚生労働省マスターの検索を実行します。");
      this._btnFind.UseVisualStyleBackColor = true;
      this._btnFind.Click += new System.EventHandler(this._btnFind_Click);
      // 
      // _tbFind
      // 
      this._tbFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._tbFind.ImeMode = System.Windows.Forms.ImeMode.On;
      this._tbFind.Location = new System.Drawing.Point(55, 507);
      this._tbFind.Name = "_tbFind";
      this._tbFind.Size = new System.Drawing.Size(274, 25);
      this._tbFind.TabIndex = 1;
      this.toolTip1.SetToolTip(this._tbFind, "ここに検索したい文字列を入力してください。全角半角大文字小文字\r\nひらがなカタカナの区別はしません。");
      this._tbFind.Enter += new System.EventHandler(this._tbFind_Enter);
      // 
      // _btnImageDelete
      // 
      this._btnImageDelete.AutoSize = true;
      this._btnImageDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnImageDelete.Location = new System.Drawing.Point(96, 158);
      this._btnImageDelete.Name = "_btnImageDelete";
      this._btnImageDelete.Size = new System.Drawing.Size(74, 27);
      this._btnImageDelete.TabIndex = 1;
      this._btnImageDelete.Text = "削除(&D)";
      this.toolTip1.SetToolTip(this._btnImageDelete, "薬剤の写真を削除します");
      this._btnImageDelete.Click += new System.EventHandler(this._btnImageDelete_Click);
      // 
      // _pb
      // 
      this._pb.Font = new System.Drawing.Font("MS UI Gothic", 9F);
      this._pb.Location = new System.Drawing.Point(16, 24);
      this._pb.Name = "_pb";
      this._pb.Size = new System.Drawing.Size(154, 128);
      this._pb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this._pb.TabIndex = 0;
      this._pb.TabStop = false;
      this.toolTip1.SetToolTip(this._pb, "薬剤情報に印刷する薬の写真をデジカメ等で撮影して取り込むことができます。\r\n処方せんの場合は不要です。");
      // 
      // _btnImage
      // 
      this._btnImage.AutoSize = true;
      this._btnImage.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnImage.Location = new System.Drawing.Point(16, 158);
      this._btnImage.Name = "_btnImage";
      this._btnImage.Size = new System.Drawing.Size(74, 27);
      this._btnImage.TabIndex = 0;
      this._btnImage.Text = "選択(&I)...";
      this.toolTip1.SetToolTip(this._btnImage, "薬剤の写真を取り込みます");
      this._btnImage.Click += new System.EventHandler(this._btnImage_Click);
      // 
      // _tbComment
      // 
      this._tbComment.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tbComment.Location = new System.Drawing.Point(3, 21);
      this._tbComment.Multiline = true;
      this._tbComment.Name = "_tbComment";
      this._tbComment.Size = new System.Drawing.Size(234, 172);
      this._tbComment.TabIndex = 0;
      this.toolTip1.SetToolTip(this._tbComment, "薬剤情報に印刷する薬の説明を設定します");
      this._tbComment.TextChanged += new System.EventHandler(this._tbComment_TextChanged);
      // 
      // label3
      // 
      this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(12, 510);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(37, 18);
      this.label3.TabIndex = 0;
      this.label3.Text = "検索:";
      // 
      // _gbImage
      // 
      this._gbImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._gbImage.Controls.Add(this._btnImageDelete);
      this._gbImage.Controls.Add(this._pb);
      this._gbImage.Controls.Add(this._btnImage);
      this._gbImage.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._gbImage.Location = new System.Drawing.Point(522, 271);
      this._gbImage.Name = "_gbImage";
      this._gbImage.Size = new System.Drawing.Size(180, 196);
      this._gbImage.TabIndex = 10;
      this._gbImage.TabStop = false;
      this._gbImage.Text = "薬剤画像";
      // 
      // _gbDescription
      // 
      this._gbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._gbDescription.Controls.Add(this._tbComment);
      this._gbDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._gbDescription.Location = new System.Drawing.Point(708, 271);
      this._gbDescription.Name = "_gbDescription";
      this._gbDescription.Size = new System.Drawing.Size(240, 196);
      this._gbDescription.TabIndex = 11;
      this._gbDescription.TabStop = false;
      this._gbDescription.Text = "薬剤説明";
      // 
      // _btnPrint
      // 
      this._btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btnPrint.AutoSize = true;
      this._btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnPrint.Location = new System.Drawing.Point(762, 504);
      this._btnPrint.Name = "_btnPrint";
      this._btnPrint.Size = new System.Drawing.Size(88, 28);
      this._btnPrint.TabIndex = 12;
      this._btnPrint.Text = "印刷";
      this._btnPrint.Click += new System.EventHandler(this._btnPrint_Click);
      // 
      // _psc
      // 
      this._psc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._psc.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this._psc.Location = new System.Drawing.Point(494, 474);
      this._psc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this._psc.Name = "_psc";
      this._psc.PrinterDocumentType = GarreRen.AllaRa.PrinterDocumentType.Default;
      this._psc.Size = new System.Drawing.Size(253, 60);
      this._psc.TabIndex = 13;
      // 
      // MedicineMasterForm
      // 
      this.AcceptButton = this._btnOK;
      this.ClientSize = new System.Drawing.Size(956, 539);
      this.Controls.Add(this._psc);
      this.Controls.Add(this._btnPrint);
      this.Controls.Add(this._gbDescription);
      this.Controls.Add(this._gbImage);
      this.Controls.Add(this.label3);
      this.Controls.Add(this._btnFind);
      this.Controls.Add(this._tbFind);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this._lvUnifiedMaster);
      this.Controls.Add(this._btnDelete);
      this.Controls.Add(this._btnAdd);
      this.Controls.Add(this._lv);
      this.Controls.Add(this._btnOK);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(600, 300);
      this.Name = "MedicineMasterForm";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "医院薬剤マスター";
      ((System.ComponentModel.ISupportInitialize)(this._pb)).EndInit();
      this._gbImage.ResumeLayout(false);
      this._gbImage.PerformLayout();
      this._gbDescription.ResumeLayout(false);
      this._gbDescription.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
    protected override void OnClosed(EventArgs e)
    {
      MedicineMaster mr = MasterBase.Master.MedicineMaster;
      // The stored rows are cleared and rebuilt from the list, so any removed item disappears from
      // the master. This runs on every close, whichever button or path closed the form.
      mr.ClearMedicineRow();
      foreach (ListViewItem lvi in _lv.Items)
      {
        mr.AddMedicineRow((MedicineRecord)lvi.Tag);
      }
      this.DialogResult = DialogResult.OK;
      base.OnClosed(e);
    }
    private void _btnAdd_Click(object sender, EventArgs e)
    {
      // Requires exactly one selected row; the left list has MultiSelect off.
      if (_lvUnifiedMaster.SelectedItems.Count == 1)
      {
        UnifiedMedicineRecord umr = (UnifiedMedicineRecord)_lvUnifiedMaster.SelectedItems[0].Tag;
        // すでに登録てるいるかどうか
        foreach (ListViewItem item in _lv.Items)
        {
          MedicineRecord mr = item.Tag as MedicineRecord;
          // Duplicates are detected only for positive code numbers, so a record whose code is 0 or
          // less is appended again on each click.
          if (mr.CodeNumber > 0 && mr.CodeNumber == umr.CodeNumber)
          {
            // すでにリストに登録されている
            return;
          }
        }
        // リストビューに追加
        _lv.Items.Add(ItemFromMedicineRecord(new MedicineRecord(umr)));

        // 要素が追加されたのでリターンキーでの選択が当然変わる
        AcceptButton = _btnOK;
      }
    }
    /// <summary>
    /// Builds the five-column right-list row from a clinic record, adding the transition date
    /// formatted by Util.EraYearMonthDay.
    /// </summary>
    private ListViewItem ItemFromMedicineRecord(MedicineRecord mr)
    {
      ListViewItem lvi = new ListViewItem();
      lvi.Tag = mr;
      // 一般名称は名称のみ使用する。
      if (!mr.IsCommoneName)
      {
        lvi.Text = mr.CodeNumber.ToString();
      }
      lvi.SubItems.Add(mr.Text);
      lvi.SubItems.Add(mr.GetPrice(Global.Now).ToString());
      lvi.SubItems.Add(GlobalMethod.ClassifyStringFromClassify(mr.Classify));
      lvi.SubItems.Add(Util.EraYearMonthDay(mr.FromDate));
      return lvi;
    }
    private void _lv_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Setting _tbComment.Text raises TextChanged, which writes the same text back into the newly
      // selected record. When nothing is selected, that handler finds no record and writes
      // nothing.
      MedicineRecord mr = GetSelectedMedicineRecord();
      if (mr != null)
      {
        _btnDelete.Enabled = true;
        _tbComment.Text = mr.Description.Text;
        _pb.Image = mr.Description.Image;
      }
      else
      {
        _btnDelete.Enabled = false;
        _tbComment.Text = "";
        _pb.Image = null;
      }
    }
    private MedicineRecord GetSelectedMedicineRecord()
    {
      if (_lv.SelectedIndices.Count == 1)
      {
        return (_lv.SelectedItems[0].Tag as MedicineRecord);
      }
      return null;
    }
    private void _btnDelete_Click(object sender, EventArgs e)
    {
      if (_lv.SelectedIndices.Count == 1)
      {
        // The prompt shows the item's Text, which is the code column and is blank for common-name
        // records. The default button is No.
        if (DialogResult.Yes == MessageBox.Show(_lv.Items[_lv.SelectedIndices[0]].Text +
         " 薬剤を削除します。よろしいですか？",
           Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
        {
          _lv.Items.RemoveAt(_lv.SelectedIndices[0]);
        }
        AcceptButton = _btnOK;
      }
    }
    private void _lvUnifiedMaster_SelectedIndexChanged(object sender, EventArgs e)
    {
      _btnAdd.Enabled = (_lvUnifiedMaster.SelectedIndices.Count == 1);
    }

    private void _btnFind_Click(object sender, EventArgs e)
    {
      // An empty query does nothing.
      if (_tbFind.Text != "")
      {
        // 大文字小文字、全角半角、かな区別をつけない
        string strFind = Util.NormalizeString(_tbFind.Text);
        int max = _lvUnifiedMaster.Items.Count;
        // Search starts one row past the current selection and wraps. With 10 rows and row 3
        // selected it scans 4–9, then 0–3, so pressing Find again moves to the next match. With
        // row 9 selected, last becomes 10 and is reset to 0.
        int last = 0;
        if (_lvUnifiedMaster.SelectedIndices.Count == 1)
        {
          last = _lvUnifiedMaster.SelectedIndices[0] + 1;
        }
        if (last >= max)
        {
          last = 0;
        }
        for (int i = last; i < max; i++)
        {
          if (FindMaster(strFind, i)) { return; }
        }
        for (int i = 0; i < last; i++)
        {
          if (FindMaster(strFind, i)) { return; }
        }
      }
    }
    private bool FindMaster(string strFind, int idx)
    {
      // 大文字小文字、全角半角、かな区別をつけない
      string strMaster = Util.NormalizeString(_lvUnifiedMaster.Items[idx].SubItems[0].Text);
      strMaster += Util.NormalizeString(_lvUnifiedMaster.Items[idx].SubItems[1].Text);
      if (strMaster.IndexOf(strFind) >= 0)
      {
        MakeVis(idx);
        _lvUnifiedMaster.Focus();
        return true;
      }
      return false;
    }
    private void MakeVis(int i)
    {
      // Selecting the row replaces any earlier selection because MultiSelect is off. It also
      // raises SelectedIndexChanged, which enables Add.
      _lvUnifiedMaster.Items[i].Selected = true;
      _lvUnifiedMaster.Items[i].Focused = true;
      _lvUnifiedMaster.EnsureVisible(i);
    }

    private void _tbFind_Enter(object sender, EventArgs e)
    {
      // While the search box has focus, Enter runs Find instead of closing.
      this.AcceptButton = _btnFind;
    }

    private void _btnImage_Click(object sender, EventArgs e)
    {
      MedicineRecord mr = GetSelectedMedicineRecord();
      // Needs exactly one clinic row selected; otherwise the click does nothing.
      if (mr != null)
      {
        OpenFileDialog ofd = new OpenFileDialog();
        ofd.RestoreDirectory = true;
        ofd.CheckFileExists = true;
        ofd.Multiselect = false;
        ofd.Filter = "イメージファイル(*.bmp,*.gif,*.jpg,*.jpeg,*.png,*.ico,*.emf,*.wmf)|*.BMP;*.GIF;*.JPG;*.JPEG;*.PNG;*.ICO;*.EMF;*.WMF";
        ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        if (DialogResult.OK == ofd.ShowDialog())
        {
          // The same Bitmap is held by the record and shown in the picture box.
          mr.Description.Image = new Bitmap(ofd.FileName);
          _pb.Image = mr.Description.Image;
        }
      }
    }

    private void _btnImageDelete_Click(object sender, EventArgs e)
    {
      MedicineRecord mr = GetSelectedMedicineRecord();
      if (mr != null)
      {
        mr.Description.Image = null;
        _pb.Image = null;
      }
    }

    private void _tbComment_TextChanged(object sender, EventArgs e)
    {
      MedicineRecord mr = GetSelectedMedicineRecord();
      if (mr != null)
      {
        // Edits go straight into the selected record's description with no separate save step.
        mr.Description.Text = _tbComment.Text;
      }
    }

    private void _btnPrint_Click(object sender, EventArgs e)
    {
      // Nothing is printed when the clinic list is empty.
      if (_lv.Items.Count > 0)
      {
        if (DialogResult.OK == MessageBox.Show(
          "OK ボタンをクリックすると薬剤マスターを印刷します。キャンセルで中止です。", Global.ProductName,
          MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
        {
          try
          {
            PrintDocument pd1 = _psc.GetPrintDocument();
            pd1.PrintPage += new PrintPageEventHandler(pd_Print);
            this.Cursor = Cursors.WaitCursor;
            pd1.Print();
            this.Cursor = Cursors.Default;
          }
          catch
          {
            // Any exception while getting the document or printing is reported as a missing
            // printer.
            GlobalMethod.ShowNoPrinter(PrinterDocumentType.Default);
          }
        }
      }
    }
    private void pd_Print(object sender, PrintPageEventArgs e)
    {
      // The header is drawn at yPos 0 and rows start one font height below it. With a font height
      // of 20 and a margin height of 1000, rows land at 20 through 980, giving 49 rows per page.
      int yPos = 0;
      int[] width = GetWidth(e);
      StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
      sf.FormatFlags = StringFormatFlags.NoWrap;
      sf.LineAlignment = StringAlignment.Center;

      this.PrintListHeader(e, width, yPos);

      Font font = Global.Setting.GetPrintFont();
      yPos += font.Height;
      while (yPos < e.MarginBounds.Height && _iItem < _lv.Items.Count)
      {
        ListViewItem lvi = _lv.Items[_iItem];

        sf.Alignment = StringAlignment.Near;
        // Even _iItem indices are shaded. Because the count runs over the whole list, the banding
        // continues across pages.
        if (_iItem % 2 == 0)
        {
          // 隔行はシェーディングを入れる。
          Rectangle r = e.MarginBounds;
          r.Height = font.Height;
          r.Y += yPos;
          e.Graphics.FillRectangle(Brushes.LightGray, r);
        }
        int xPos = 0;
        // GetWidth returns three widths, so only the code, name and price columns are printed. A
        // zero-width column is skipped without advancing x.
        for (int i = 0; i < width.Length; i++)
        {
          if (_lv.Columns[i].Width > 0)
          {
            string result = lvi.SubItems[i].Text;
            switch (_lv.Columns[i].TextAlign)
            {
              case HorizontalAlignment.Center:
                sf.Alignment = StringAlignment.Center;
                break;
              case HorizontalAlignment.Left:
                sf.Alignment = StringAlignment.Near;
                break;
              case HorizontalAlignment.Right:
                sf.Alignment = StringAlignment.Far;
                break;
            }
            // Each cell is drawn 10 units narrower than its slot, leaving a gap before the next
            // column.
            PrintBody(e, xPos, width[i] - 10, yPos, result, sf);
            xPos += width[i];
          }
        }
        yPos += font.Height;
        ++_iItem;
      }
      // Determine if there is more to print
      if (_iItem < _lv.Items.Count)
      {
        // Setting HasMorePages makes the print system raise PrintPage again, continuing from
        // _iItem.
        e.HasMorePages = true;
      }
      else
      {
        e.HasMorePages = false;
        _iItem = 0;
      }
    }
    private void PrintBody(PrintPageEventArgs e, int x, int dx, int dy, string str, StringFormat sf)
    {
      Font font = Global.Setting.GetPrintFont();
      Rectangle rect;
      Rectangle rWork = e.MarginBounds;
      // x and dy are offsets from the top-left of the margin bounds.
      rect = new Rectangle(rWork.X + x, e.MarginBounds.Y + dy,
        dx, font.Height);
      e.Graphics.DrawString(str, font, Brushes.Black, rect, sf);
    }
    private int[] GetWidth(PrintPageEventArgs e)
    {
      // The column widths are fixed, whatever the page size in e.
      int[] rtn = { 300, 100, 100 };
      return rtn;
    }
    private void PrintListHeader(PrintPageEventArgs e, int[] width, int dy)
    {
      Rectangle rect = e.MarginBounds;
      StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
      sf.Alignment = StringAlignment.Near;
      sf.LineAlignment = StringAlignment.Center;
      // NoClip lets header text extend beyond its cell; body cells use NoWrap only.
      sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
      Font font = Global.Setting.GetPrintFont();
      rect.Height = font.Height;
      rect.Y += dy;
      for (int i = 0; i < width.Length; i++)
      {
        if (_lv.Columns[i].Width > 0)
        {
          switch (_lv.Columns[i].TextAlign)
          {
            case HorizontalAlignment.Center:
              sf.Alignment = StringAlignment.Center;
              break;
            case HorizontalAlignment.Left:
              sf.Alignment = StringAlignment.Near;
              break;
            case HorizontalAlignment.Right:
              sf.Alignment = StringAlignment.Far;
              break;
          }
          string hd = _lv.Columns[i].Text;
          rect.Width = width[i] - 10;
          e.Graphics.DrawString(hd, font, Brushes.Black, rect, sf);
          rect.X += width[i];
        }
      }
    }

    // ListView ソート用
    private class ListViewItemComparer : IComparer
    {
      private int _column;
      public ListViewItemComparer(int col)
      {
        _column = col;
      }
      public int Compare(object x, object y)
      {
        ListViewItem lvi_x = (ListViewItem)x;
        ListViewItem lvi_y = (ListViewItem)y;
        // Culture-sensitive string comparison of the chosen subitem; column 1 holds the name.
        return String.Compare(lvi_x.SubItems[_column].Text, lvi_y.SubItems[_column].Text);
      }
    }
  }
}
