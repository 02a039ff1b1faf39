/*
 * Lists every treatment master item in a ListView, sorted by code, with its base name, alias texts
 * and two scores. The user can search base names, edit an item's alias and print. Printing asks
 * for a code range, then prints either a table or one item per page drawn from an
 * EditTreatmentItemForm's controls. Both print handlers advance the shared cursor _iItem across
 * PrintPage calls and set it back to 0 when the job finishes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections;
using System.Configuration;


namespace GarreRen.AllaRa
{
	public class UserTreatmentItemForm :StandardForm		
	{
		private Button _btnOK;
		private ListView _lv;

		private System.ComponentModel.IContainer components;
		private ColumnHeader _chBaseName;
		private ColumnHeader _chScore;
		private ColumnHeader _chExtraScore;
		private ColumnHeader _chCodeNumber;
		private ColumnHeader _chDummy;
		private Button _btnFind;
		private Button _btnFindNext;
		/// <summary>
		/// One ListViewItem per master treatment item, built by SetListItem and put into _lv by
		/// SetList.
		/// </summary>
		private ListViewItem[] _aItem;
		/// <summary>
		/// Search text reused by "find next"; while empty, _btnFindNext_Click asks for one first.
		/// </summary>
		private string _strFind="";
		private Button _btnPrint;
		private PrinterSettingControl _psc;
		private Font _font;
		/// <summary>
		/// Index in _lv.Items of the next row to print; it carries over between PrintPage calls of
		/// one job.
		/// </summary>
		private int _iItem;
		private ColumnHeader _chAlias;
		private Button _btnEditAlias;
		private ColumnHeader _cbExtraText;

		/// <summary>
		/// Inclusive code range from MasterRangeInputForm; only rows with codes inside it are
		/// printed.
		/// </summary>
		private int _iItemStart;
		private int _iItemEnd;

		public UserTreatmentItemForm()
		{
			InitializeComponent();

			// Set before SetList adds items, so rows go in numeric code order, e.g. 9 before 10
			// rather than text order.
			_lv.ListViewItemSorter = new ListViewComparision();

			// All printed text uses this font, and its Height is the printed row height.
			_font = new Font(Global.Setting.PrintFontName, Global.Setting.PrintFontPoint);
			SetListItem();
			SetList();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			_btnOK = new Button();
			_lv = new ListView();
			_chDummy = new ColumnHeader();
			_chCodeNumber = new ColumnHeader();
			_chBaseName = new ColumnHeader();
			_chAlias = new ColumnHeader();
			_chScore = new ColumnHeader();
			_chExtraScore = new ColumnHeader();
			_btnFind = new Button();
			_btnFindNext = new Button();
			_btnPrint = new Button();
			_psc = new PrinterSettingControl();
			_btnEditAlias = new Button();
			_cbExtraText = new ColumnHeader();
			SuspendLayout();
			// 
			// _btnOK
			// 
			_btnOK.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
			_btnOK.AutoSize = true;
			_btnOK.DialogResult = DialogResult.OK;
			_btnOK.FlatStyle = FlatStyle.System;
			_btnOK.Location = new Point(772, 423);
			_btnOK.Name = "_btnOK";
			_btnOK.Size = new Size(75, 27);
			_btnOK.TabIndex = 6;
			_btnOK.Text = "閉じる";
			// 
			// _lv
			// 
			_lv.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			_lv.Columns.AddRange(new ColumnHeader[] {
            _chDummy,
            _chCodeNumber,
            _chBaseName,
            _chAlias,
            _cbExtraText,
            _chScore,
            _chExtraScore});
			_lv.FullRowSelect = true;
			_lv.HideSelection = false;
			_lv.ImeMode = ImeMode.Disable;
			_lv.Location = new Point(12, 8);
			_lv.MultiSelect = false;
			_lv.Name = "_lv";
			_lv.Size = new Size(723, 384);
			_lv.Sorting = SortOrder.Ascending;
			_lv.TabIndex = 0;
			_lv.UseCompatibleStateImageBehavior = false;
			_lv.View = View.Details;
			_lv.SelectedIndexChanged += new EventHandler(_lv_SelectedIndexChanged);
			// 
			// _chDummy
			// 
			_chDummy.Text = "dummy";
			_chDummy.Width = 0;
			// 
			// _chCodeNumber
			// 
			_chCodeNumber.Text = "コード番号";
			_chCodeNumber.TextAlign = HorizontalAlignment.Right;
			_chCodeNumber.Width = 73;
			// 
			// _chBaseName
			// 
			_chBaseName.Text = "基本名称";
			_chBaseName.Width = 180;
			// 
			// _chAlias
			// 
			_chAlias.Text = "別名";
			_chAlias.Width = 160;
			// 
			// _chScore
			// 
			_chScore.Text = "点数";
			_chScore.TextAlign = HorizontalAlignment.Right;
			// 
			// _chExtraScore
			// 
			_chExtraScore.Text = "加算点数";
			_chExtraScore.TextAlign = HorizontalAlignment.Right;
			// 
			// _btnFind
			// 
			_btnFind.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
			_btnFind.AutoSize = true;
			_btnFind.FlatStyle = FlatStyle.System;
			_btnFind.Location = new Point(749, 100);
			_btnFind.Name = "_btnFind";
			_btnFind.Size = new Size(88, 27);
			_btnFind.TabIndex = 2;
			_btnFind.Text = "検索(&F)...";
			_btnFind.Click += new EventHandler(_btnFind_Click);
			// 
			// _btnFindNext
			// 
			_btnFindNext.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
			_btnFindNext.AutoSize = true;
			_btnFindNext.FlatStyle = FlatStyle.System;
			_btnFindNext.Location = new Point(748, 133);
			_btnFindNext.Name = "_btnFindNext";
			_btnFindNext.Size = new Size(89, 27);
			_btnFindNext.TabIndex = 3;
			_btnFindNext.Text = "次を検索(&X)";
			_btnFindNext.Click += new EventHandler(_btnFindNext_Click);
			// 
			// _btnPrint
			// 
			_btnPrint.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
			_btnPrint.AutoSize = true;
			_btnPrint.FlatStyle = FlatStyle.System;
			_btnPrint.Location = new Point(678, 423);
			_btnPrint.Name = "_btnPrint";
			_btnPrint.Size = new Size(88, 27);
			_btnPrint.TabIndex = 5;
			_btnPrint.Text = "印刷(&P)...";
			_btnPrint.Click += new EventHandler(_btnPrint_Click);
			// 
			// _psc
			// 
			_psc.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left);
			_psc.Font = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			_psc.Location = new Point(12, 399);
			_psc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			_psc.Name = "_psc";
			_psc.PrinterDocumentType = PrinterDocumentType.Default;
			_psc.Size = new Size(253, 60);
			_psc.TabIndex = 4;
			// 
			// _btnEditAlias
			// 
			_btnEditAlias.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
			_btnEditAlias.AutoSize = true;
			_btnEditAlias.Enabled = false;
			_btnEditAlias.FlatStyle = FlatStyle.System;
			_btnEditAlias.Location = new Point(748, 37);
			_btnEditAlias.Name = "_btnEditAlias";
			_btnEditAlias.Size = new Size(99, 27);
			_btnEditAlias.TabIndex = 1;
			_btnEditAlias.Text = "名称拡張(&E)...";
			_btnEditAlias.Click += new EventHandler(_btnEditAlias_Click);
			// 
			// _cbExtraText
			// 
			_cbExtraText.Text = "商品名及び規格又はサイズ";
			_cbExtraText.Width = 160;
			// 
			// UserTreatmentItemForm
			// 
			AcceptButton = _btnOK;
			CancelButton = _btnOK;
			ClientSize = new Size(859, 462);
			Controls.Add(_btnEditAlias);
			Controls.Add(_psc);
			Controls.Add(_btnPrint);
			Controls.Add(_btnFindNext);
			Controls.Add(_btnFind);
			Controls.Add(_lv);
			Controls.Add(_btnOK);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "UserTreatmentItemForm";
			ShowIcon = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "処置マスター";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void SetListItem()
		{
			ArrayList al = MasterBase.Master.Treatment.GetList();
			_aItem=new ListViewItem[al.Count];
			for(int i=0; i<_aItem.Length;i++)
			{
				ListViewItem lvi=new ListViewItem();

				FillListViewItem(lvi, (TreatmentItem)al[i]);

				_aItem[i]=lvi;
			}
		}

		private void SetList()
		{
			_lv.Items.Clear();
			_lv.BeginUpdate();
			_lv.Items.AddRange(_aItem);
			_lv.EndUpdate();
		}

		private ArrayList GetList()
		{
			ArrayList al=new ArrayList();
			foreach(ListViewItem i in _lv.Items)
			{
				al.Add(i.Tag);
			}
			return al;
		}

		private void FillListViewItem(ListViewItem lvi, TreatmentItem ti)
		{
			// Text fills the zero-width dummy column. The code is repeated so SubItems[1] is the
			// visible code and SubItems[2] the base name that FindNext searches.
			lvi.SubItems.Clear();
			lvi.Text=ti.CodeNumber.ToString();
			lvi.SubItems.Add(ti.CodeNumber.ToString());
			lvi.SubItems.Add(ti.GetName(Global.Now,MasterName.Base));

			string deviceName = "";
			string modelNo = "";
			Alias alias = TreatmentAlias.GetAlias(ti.CodeNumber);
			if (alias != null)
			{
				deviceName = alias.Text;
				modelNo = alias.ExtraText;
			}
			lvi.SubItems.Add(deviceName);
			lvi.SubItems.Add(modelNo);

			// Both scores are read at Global.Now: the plain score, then the AdditionalType.Infant
			// score shown as 加算点数.
			lvi.SubItems.Add(ti.GetScore(Global.Now,AdditionalType.None ).ToString());
			lvi.SubItems.Add(ti.GetScore(Global.Now,AdditionalType.Infant).ToString());

			// Alias editing and detail printing read the TreatmentItem back from Tag.
			lvi.Tag=ti;

		}

		/// <summary>
		/// Orders rows by Text parsed as an integer, with empty Text counting as 0. int.Parse
		/// throws on non-numeric text.
		/// </summary>
		private class ListViewComparision : IComparer
		{
			#region IComparer メンバ

			public int Compare(object x, object y)
			{
				ListViewItem l1 = (ListViewItem)x;
				ListViewItem l2 = (ListViewItem)y;

				int i1 = 0;
				int i2 = 0;
				if(""!=l1.Text)
				{
					i1 = int.Parse(l1.Text);
				}
				if(""!=l2.Text)
				{
					i2 = int.Parse(l2.Text);
				}
				if(i1==i2)
					return 0;
				if(i1>=i2)
					return 1;

				return -1;
			}

			#endregion
		}


		private void _lv_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Alias editing needs exactly one selected row.
			_btnEditAlias.Enabled = (_lv.SelectedIndices.Count == 1 && _lv.SelectedIndices[0] >= 0);
		}

		/// <summary>
		/// MultiSelect is false, so selecting this row replaces the earlier selection;
		/// EnsureVisible scrolls to it.
		/// </summary>
		private void SetSelection(int ich)
		{
			ListViewItem ti = _lv.Items[ich];
			ti.Focused = true;
			ti.Selected = true;
			_lv.EnsureVisible(ich);
		}
		private void _btnFindNext_Click(object sender, System.EventArgs e)
		{
			if(_strFind=="")
			{
				// Cancelling leaves _strFind empty and searches nothing.
				FindForm f = new FindForm();
				f.Text = "処置項目の検索";
				if(DialogResult.OK==f.ShowDialog())
				{
					_strFind=f.Target;
				}
				else
					return;
			}
			FindNext();
		}

		private void _btnFind_Click(object sender, System.EventArgs e)
		{
			FindForm f = new FindForm();
			f.Text = "処置項目の検索";
			if(DialogResult.OK==f.ShowDialog())
			{
				_strFind=f.Target;
				FindNext();
			}
		}

		/// <summary>
		/// Searches the base name column with Util.Contain, starting just after the single selected
		/// row. If nothing is found and ich &gt; 0, it wraps and checks the rows before ich. The
		/// selected row itself is not rechecked.
		/// </summary>
		private void FindNext()
		{
			if(""!=_strFind)
			{
				int ich = 0;
				if(_lv.SelectedIndices.Count==1)
				{
					ich = _lv.SelectedIndices[0];
				}
				for(int i=ich+1; i<_lv.Items.Count;i++)
				{
					ListViewItem lvi = _lv.Items[i];
					if(Util.Contain(lvi.SubItems[2].Text,_strFind))
					{
						SetSelection(i);
						return;
					}
				}
				if( ich > 0)
				{
					for(int i=0; i<ich;i++)
					{
						ListViewItem lvi = _lv.Items[i];
						if(Util.Contain(lvi.SubItems[2].Text,_strFind))
						{
							SetSelection(i);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Selects every row whose Text equals the code and deselects the rest. It returns the
		/// index of the last match, or -1.
		/// </summary>
		private int SetSelection(string strCodeNumber)
		{
			int ichResult = -1;
			_lv.SelectedItems.Clear();
			for(int i=0; i<_lv.Items.Count;i++)
			{
				ListViewItem lvi = _lv.Items[i];
				bool bFocused = (lvi.Text == strCodeNumber);
				if( bFocused)
				{
					ichResult = i;
				}
				lvi.Focused = bFocused ;
				lvi.Selected = bFocused;
			}
			return ichResult;
		}


		
		private void _btnPrint_Click(object sender, System.EventArgs e)
		{
			// The dialog is seeded with the master's start and end codes. A false result from
			// GetRange means the range input was rejected.
			MasterRangeInputForm f = new MasterRangeInputForm(MasterBase.Master.Treatment.StartCode,MasterBase.Master.Treatment.EndCode,"基本処置マスター");
			if(DialogResult.OK == f.ShowDialog())
			{
				bool detail;
				if(f.GetRange(out _iItemStart, out _iItemEnd,out detail))
				{
					try
					{
						System.Drawing.Printing.PrintDocument pd = _psc.GetPrintDocument();
						// The detail flag picks table or one-item-per-page printing. The handler
						// is detached again once Print returns.
						if(!detail)
						{
							pd.PrintPage += new PrintPageEventHandler(pd_Print);
						}
						else
						{
							pd.PrintPage += new PrintPageEventHandler(pd_PirntDetail);
						}
						base.Cursor = Cursors.WaitCursor;
						pd.Print();
						if(!detail)
						{
							pd.PrintPage -= new PrintPageEventHandler(pd_Print);
						}
						else
						{
							pd.PrintPage -= new PrintPageEventHandler(pd_PirntDetail);
						}
					}
					catch
					{
						// Any exception from getting the document or printing is reported as a
						// missing printer.
						GlobalMethod.ShowNoPrinter(PrinterDocumentType.Default);
					}
					base.Cursor=Cursors.Default;
				}
				else
				{
					Util.ShowErrorMessage("印刷範囲が正しくありません。");
				}
			}
		}

		/// <summary>
		/// Prints one table page: a header, then in-range rows from _iItem until y reaches the
		/// margin height. Out-of-range rows print nothing but still advance _iItem. count restarts
		/// each page, so every second printed row gets a gray band.
		/// </summary>
		private void pd_Print(object sender, PrintPageEventArgs e)
		{
			int y = 0;
			
			int[] width = GetWidth(e);
			StringFormat sf=new StringFormat(StringFormat.GenericTypographic);
			sf.FormatFlags = StringFormatFlags.NoWrap;
			sf.LineAlignment = StringAlignment.Center;

			PrintListHeader(e, width, y);
			y+=_font.Height;

			int count=0;
			// y is measured from the top margin. With a font height of 20 and margin height 1000,
			// rows land at y=20…980, giving 49 rows after the header.
			while(y<e.MarginBounds.Height && _iItem<_lv.Items.Count)
			{
				ListViewItem lvi = _lv.Items[_iItem];
				int itemCode=int.Parse(lvi.SubItems[1].Text);
				if(itemCode >= _iItemStart && itemCode <= _iItemEnd)
				{
					// Y位置はy

					sf.Alignment=StringAlignment.Near;
					if(0==count%2)
					{
						// 背景色
						Rectangle r = e.MarginBounds;
						r.Height=_font.Height;
						r.Y+=y;
						e.Graphics.FillRectangle(Brushes.LightGray ,r );
					}
					int x=0;
					// width[i] matches column i+1, skipping the dummy. The five slots cover code,
					// base name, alias, extra text and score, so 加算点数 is not printed. A column
					// with width 0 takes no space.
					for(int i=0; i < width.Length;i++)
					{
						if(_lv.Columns[i+1].Width>0)
						{
							String sItem =lvi.SubItems[i+1].Text;
							switch(_lv.Columns[i+1].TextAlign)
							{
								case HorizontalAlignment.Center:
									sf.Alignment=StringAlignment.Center;
									break;
								case HorizontalAlignment.Left:
									sf.Alignment=StringAlignment.Near;
									break;
								case HorizontalAlignment.Right:
									sf.Alignment=StringAlignment.Far;
									break;
							}
							// The first slot is drawn 10 units narrower, leaving a gap between the
							// right-aligned code and the base name.
							PrintBody(e, x ,width[i]-(0==i?10:0), y, sItem, sf);
							x+=width[i];
						}
					}
					y+=_font.Height;
					count++;
				}
				_iItem++;
			}
			if(_iItem < _lv.Items.Count)
			{
				e.HasMorePages=true;
			}
			else
			{
				e.HasMorePages=false;
				// Reset so the next print job starts from row 0.
				_iItem=0;
			}
		}


		#region 一覧出力(２枚)
		/// <summary>
		/// Prints one in-range item per page. The item is loaded into an EditTreatmentItemForm,
		/// whose TextBox, CheckBox, Label, GroupBox and ComboBox controls are redrawn at their own
		/// positions offset from the margin corner. It then looks ahead for another in-range row to
		/// set HasMorePages.
		/// </summary>
		private void pd_PirntDetail(object sender, PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			int x,y;
			int itemCode;
			ListViewItem lvi;
			EditTreatmentItemForm editTreatmentItem;
			Control[] cc;

			Rectangle r=e.MarginBounds;

			x=r.X;
			y=e.MarginBounds.Y;

			itemCode = int.Parse(_lv.Items[_iItem].SubItems[1].Text);
			// Rows are in ascending code order, so skipping codes below the start reaches the
			// first row of the range.
			while(itemCode < _iItemStart)
			{
				_iItem++;
				itemCode = int.Parse(_lv.Items[_iItem].SubItems[1].Text);
			}
			if(itemCode >= _iItemStart && itemCode <= _iItemEnd)
			{
				lvi=null;
				lvi = _lv.Items[_iItem];
				TreatmentItem ti= (TreatmentItem)lvi.Tag;

				editTreatmentItem=new EditTreatmentItemForm();
				editTreatmentItem.SetTreatmentItem(ti);

				g.DrawRectangle(new Pen(Color.Black),x,y,editTreatmentItem.Width+10,editTreatmentItem.Height);

				cc=GetAllControls(editTreatmentItem);
				foreach(Control c in cc)
				{
					int dx=0;
					int dy=0;
					// Children of a GroupBox have Left/Top relative to the group, so the group's
					// position is added. Only one level of nesting gets this offset.
					if(c.Parent is GroupBox)
					{
						dx=c.Parent.Left;
						dy=c.Parent.Top;
					}
					// Exact type comparison, so controls derived from these types are not drawn.
					if(c.GetType()==typeof(System.Windows.Forms.TextBox))
					{
						// TextBox
						TextBox tx = (TextBox)c;
						// ボーダー
						g.DrawRectangle(new Pen(Color.Black), tx.Left+x+dx, tx.Top+y+dy, tx.Width, tx.Height);
						// 値
						if(tx.Multiline)
						{
							g.DrawString(tx.Text, tx.Font, new SolidBrush(tx.ForeColor),
								new RectangleF(tx.Left+x+2+dx, tx.Top+y+1+dy, tx.Width+2, tx.Height-2),new StringFormat());
						}
						else
						{
							g.DrawString(tx.Text, tx.Font, new SolidBrush(tx.ForeColor),
								tx.Left+x+2+dx, tx.Top+y+2+dy, new StringFormat());
						}

					}
					else if(c.GetType()==typeof(System.Windows.Forms.CheckBox))
					{
						// CheckBox
						CheckBox cb=(CheckBox)c;
						// ボタン
						System.Windows.Forms.ControlPaint.DrawCheckBox(g,cb.Left+x+dx, cb.Top+y+2+dy, cb.Height/2, cb.Height/2,
							(cb.Checked ? ButtonState.Checked : ButtonState.Normal));
						// "&" marks a mnemonic in control text and is not displayed, so it is
						// removed before drawing.
						g.DrawString(cb.Text.Replace("&",""), cb.Font, new SolidBrush(cb.ForeColor),
							cb.Left+x+10+dx, cb.Top+y+dy, new StringFormat());
					}
					else if(c.GetType()==typeof(System.Windows.Forms.Label))
					{
						// label
						Label la=(Label)c;
						g.DrawString(la.Text.Replace("&",""), la.Font, new SolidBrush(la.ForeColor),
							la.Left+x+dx, la.Top+y+dy, new StringFormat());
					}
						
					else if(c.GetType()==typeof(System.Windows.Forms.GroupBox))
					{
						// groupbox
						GroupBox gb=(GroupBox)c;
						// ボーダー
						g.DrawRectangle(new Pen(Color.Black), gb.Left+x+dx, gb.Top+y+dy, gb.Width, gb.Height);
						g.DrawString(gb.Text.Replace("&",""), gb.Font, new SolidBrush(gb.ForeColor),
							gb.Left+x+dx, gb.Top+y+dy, new StringFormat());
					}
					else if(c.GetType()==typeof(System.Windows.Forms.ComboBox))
					{
						// combobox
						ComboBox cb=(ComboBox)c;
						g.DrawString(cb.Text, cb.Font, new SolidBrush(cb.ForeColor),
							cb.Left+x+dx, cb.Top+y+dy, new StringFormat());
					}
				}

				editTreatmentItem.Close();

			}

			_iItem++;

			while(_iItem < _lv.Items.Count)
			{
				itemCode=int.Parse(_lv.Items[_iItem].SubItems[1].Text);
				if(itemCode >= _iItemStart && itemCode <= _iItemEnd)
				{
					e.HasMorePages=true;
					return;
				}

				// Because rows are sorted, a code past the end means no further in-range rows, so
				// the job ends here with the cursor reset.
				if(itemCode > _iItemEnd)
				{
					_iItem = 0;
					return;
				}
				_iItem++;
			}
			_iItem = 0;

		}


		/// <summary>
		/// Depth-first, with each control before its children, so a group box border is drawn
		/// before the controls inside it.
		/// </summary>
		private Control[] GetAllControls(Control top)
		{
			ArrayList cc=new ArrayList();
			foreach(Control c in top.Controls)
			{
				cc.Add(c);
				cc.AddRange(GetAllControls(c));
			}
			return (Control[])cc.ToArray(typeof(Control));
		}

		#endregion

		/// <summary>
		/// Slots 0, 2, 3 and 4 have fixed widths (80, 200, 80, 80), and slot 1 (base name) gets the
		/// rest; a margin width of 650 gives it 650-440=210.
		/// </summary>
		private int[] GetWidth(System.Drawing.Printing.PrintPageEventArgs e)
		{
			int[] result = new int[5];
			result[0] = 80;
			result[2] = 200;
			result[3] = 80;
			result[4] = 80;
			result[1] = e.MarginBounds.Width-(result[0]+result[2]+result[3]+result[4]);
			return result;
		}

		/// <summary>
		/// Draws the column titles with the same widths and alignments as the body rows, at offset
		/// dy below the top margin.
		/// </summary>
		private void PrintListHeader(System.Drawing.Printing.PrintPageEventArgs e, int[] width, int dy)
		{
			Rectangle r=e.MarginBounds;
			StringFormat sf=new StringFormat(StringFormat.GenericTypographic);
			sf.Alignment=StringAlignment.Near;
			sf.LineAlignment=StringAlignment.Center;
			sf.FormatFlags=StringFormatFlags.NoWrap|StringFormatFlags.NoClip;

			r.Height=_font.Height;
			r.Y+=dy;
			for(int i=0; i < width.Length;i++)
			{
				if(_lv.Columns[i+1].Width>0)
				{

					switch(_lv.Columns[i+1].TextAlign)
					{
						case HorizontalAlignment.Center:
							sf.Alignment=StringAlignment.Center;
							break;
						case HorizontalAlignment.Left:
							sf.Alignment=StringAlignment.Near;
							break;
						case HorizontalAlignment.Right:
							sf.Alignment=StringAlignment.Far;
							break;
					}

					String sItem=_lv.Columns[i+1].Text;
					r.Width = width[i]-(0==i?10:0);
					e.Graphics.DrawString(sItem ,_font,Brushes.Black,r, sf);
					r.X+=width[i];
				}
			}
		}

		/// <summary>
		/// Draws one cell x from the left margin and dy from the top margin, dx wide and one font
		/// line high. Text is clipped to that rectangle.
		/// </summary>
		private void PrintBody(System.Drawing.Printing.PrintPageEventArgs e, int x, int dx, int dy, string str, StringFormat sf)
		{
			Rectangle r;
			Rectangle margin=e.MarginBounds;

			r=new Rectangle(margin.X+x, e.MarginBounds.Y+dy, dx, _font.Height);
			e.Graphics.DrawString(str ,_font,Brushes.Black, r, sf);

		}

		private void _btnEditAlias_Click(object sender, System.EventArgs e)
		{
			if (_lv.SelectedIndices.Count == 1 
				&& _lv.SelectedIndices[0] >= 0)
			{
				if (_lv.SelectedItems[0].Tag is TreatmentItem)
				{
					TreatmentItem ti = _lv.SelectedItems[0].Tag as TreatmentItem;
					EditAliasForm f = new EditAliasForm(ti); 
					if (DialogResult.OK == f.ShowDialog())
					{
						// After the alias dialog closes with OK, the row is rebuilt so the alias
						// columns show the new text.
						FillListViewItem(_lv.SelectedItems[0], ti);
					}
				}
			}
		}
	}
}
