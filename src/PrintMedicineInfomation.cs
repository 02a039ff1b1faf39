/*
 * Prints a medicine information sheet for one patient. Execute stores the target date, name and
 * medicine records, then loads and measures the form on first use. It hooks the PrintPage handler,
 * picks a matching paper size, previews or prints, and unhooks again. Each page event runs Print,
 * which draws the form overlay and header, then up to five medicine rows; each row has an image
 * cell, a name line, a dosage grid and description text. The shared index _imrs carries the
 * position from page to page, and CalcArea's row-0 rectangles are shifted down by GetRectangle for
 * each row.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class PrintMedicineInfomation
	{
		enum PaperSize{
			None,
			A5, 
			A4
		}
		/// <summary>
		/// Loaded, parsed and measured only on the first Execute of an instance; later calls reuse
		/// it and the rectangles CalcArea stored.
		/// </summary>
		private PrintForm _pf;
		private System.Drawing.Printing.PaperSize _psSav;
		private DateTime _dtPrint = new DateTime();
		private Font _font; 
		private Brush _brush;
		private Pen _pen;
		private MedicineRecordBaseCollection _mrs;
		private string _strName;
		/// <summary>
		/// Index of the next record to print; it survives between PrintPage events so each page
		/// resumes where the last one stopped.
		/// </summary>
		private int _imrs;
		private string _strDentist = "";
		private string _strComment;
		/// <summary>
		/// Row-0 rectangles for the whole area and its four cells; GetRectangle offsets them by
		/// row.
		/// </summary>
		private RectangleF _rectArea;
		private RectangleF _rectImage;
		private RectangleF _rectName;
		private RectangleF _rectDosageRegimen;
		private RectangleF _rectDescription;
		/// <summary>
		/// Height of one medicine row, one fifth of _rectArea's height.
		/// </summary>
		private float _fHeight;
		private DateTime _dtTarget;
	
		public System.DateTime PrintDate
		{
			set{ _dtPrint = value; }
			get{ return _dtPrint; }
		}
		public string Comment
		{
			set{ _strComment = value; }
			get{ return _strComment; }
		}
		public string Dentist
		{
			set{ _strDentist= value; }
			get{ return _strDentist; }
		}
		public PrintMedicineInfomation()
		{
			_font = new Font("ＭＳ Ｐゴシック", 10);
			_brush= new SolidBrush(Color.Black);
			_pen  = new Pen(Color.Black, 0.1F);
		}
		/// <summary>
		/// Finds the area from the start and width of shape 21 down to the End.Y of the first layer
		/// element with Index 11. Example: start Y 50, end Y 250 gives height 200, so _fHeight is
		/// 40 and h is 8: name 16, dosage 8, description 16, stacked from the top of shape 23.
		/// </summary>
		private void CalcArea()
		{
			PrintShapeData psd = _pf.GetCurrent().Data.GetPrintShapeData(21);
			PrintDataBase pdbEnd = null;
			foreach( PrintDataBase pdb in _pf.GetCurrent().Layer.List )
			{
				if( 11 == pdb.Index )
				{
					pdbEnd = pdb;
					break;
				}
			}

			_rectArea = new RectangleF( psd.Start.X, psd.Start.Y, psd.GetSize().Width, pdbEnd.End.Y-psd.Start.Y );

			_fHeight = _rectArea.Height / 5;
			psd = _pf.GetCurrent().Data.GetPrintShapeData(22);

			_rectImage = new RectangleF( psd.Start.X, psd.Start.Y, psd.GetSize().Width, _fHeight );

			psd = _pf.GetCurrent().Data.GetPrintShapeData(23);
			{
				// The text column of a row is split into fifths: two for the name, one for the
				// dosage grid and two for the description.
				float h = _fHeight/5;
				_rectName = new RectangleF( psd.Start.X, psd.Start.Y, psd.GetSize().Width, h*2 );
				psd = _pf.GetCurrent().Data.GetPrintShapeData(23);
				_rectDosageRegimen = new RectangleF( psd.Start.X, psd.Start.Y+h*2, psd.GetSize().Width, h*1 );
				_rectDescription = new RectangleF( psd.Start.X, psd.Start.Y+h*3, psd.GetSize().Width, h*2 );
			}
		}
		/// <summary>
		/// i picks the cell (0 image, 1 name, 2 dosage, 3 description; any other value gives an
		/// empty rectangle). RectangleF is a struct, so rc is a copy and moving it leaves the
		/// stored rectangles unchanged.
		/// </summary>
		private RectangleF GetRectangle( int iRow, int i )
		{
			RectangleF rc;
			switch(i)
			{
				case 0:	rc = _rectImage; break;
				case 1:	rc = _rectName; break;
				case 2:	rc = _rectDosageRegimen; break;
				case 3:	rc = _rectDescription; break;
				default: rc = new RectangleF(); break;
			}
			rc.Y += iRow * _fHeight;
			return rc;
		}
		/// <summary>
		/// Draws the name, the print date, the office name, address and phone for the Receipt
		/// document type, and the dentist. The comment text is drawn only when it is neither null
		/// nor empty.
		/// </summary>
		private void RenderHeader(Graphics g)
		{
			_pf.GetCurrent().Data.RenderShapeData( g, 1,  _strName, 140, false, StringAlignment.Center, StringAlignment.Far );
			_pf.GetCurrent().Data.RenderData( g, 11,  Util.DateStringFromObject(_dtPrint, "D"), 0, StringAlignment.Far );
			OfficeInfo oi = Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Receipt);
			_pf.GetCurrent().Data.RenderData( g, 41, oi.Name, 0, StringAlignment.Near );
			_pf.GetCurrent().Data.RenderData( g, 42, oi.Address, 0, StringAlignment.Near );
			_pf.GetCurrent().Data.RenderData( g, 43, oi.Phone, 0, StringAlignment.Near );
			_pf.GetCurrent().Data.RenderData( g, 44, _strDentist, 0, StringAlignment.Near );
			if( null != _strComment && "" != _strComment )
				_pf.GetCurrent().Data.RenderTextData( g, 31, _strComment );
		}
		private void RenderOverlay( Graphics g )
		{
			_pf.GetCurrent().RenderOverlay(g);
		}
		/// <summary>
		/// Draws one page in millimetres with a 5 mm shift up and left. Returns true while records
		/// remain, which the handler passes on as HasMorePages.
		/// </summary>
		private bool Print( Graphics g, PrintDocument pd )
		{
			g.PageUnit = GraphicsUnit.Millimeter;
			g.TranslateTransform( -5, -5 );
			RenderOverlay(g);
			RenderHeader(g);
			int row = 0;
			
			StringFormat drawFormat2 = new StringFormat(StringFormat.GenericTypographic);
			_pf.List[0].Layer.PrintInvalidString( this._dtTarget, g );
			// A page holds at most five rows. A record with no master medicine still advances
			// _imrs but uses no row, so it is skipped without leaving a gap.
			while( row < 5 && _imrs < _mrs.Count )
			{
				MedicineRecordBase mrs = _mrs[_imrs];
				MedicineRecord med = MasterBase.Master.MedicineMaster.GetMedicine(mrs);
				if( null!= med )
				{
					RectangleF rc2;
					rc2 = GetRectangle(row, 0);
					g.DrawRectangle(_pen, rc2.X, rc2.Y, rc2.Width, rc2.Height);
					if( med.Description.Image != null )
					{
						// Fits the image into the cell and keeps its aspect ratio. Example: a
						// 200x100 image (ratio 0.5) in a 40x30 cell gets height 20 and moves down
						// 5 to stay centred; a taller image keeps the cell height and is centred
						// across instead.
						float ratio = (float)med.Description.Image.Height/(float)med.Description.Image.Width;
						float width, height;
						if( ratio > 1 )
						{
							width = rc2.Width;
							rc2.Width = rc2.Height/ratio;
							rc2.X   += (width-rc2.Width)/2;
						}
						else
						{
							height = rc2.Height;
							rc2.Height = rc2.Width*ratio;
							rc2.Y += (height-rc2.Height)/2;
						}
						g.DrawImage(med.Description.Image, rc2);
					}
					rc2 = GetRectangle(row, 1);
					g.DrawRectangle(_pen, rc2.X, rc2.Y, rc2.Width, rc2.Height);
					drawFormat2.LineAlignment = StringAlignment.Center;
					// Pads the text 2 mm on the left and right inside the box.
					rc2.Inflate(-2,0);
					g.DrawString(GlobalMethod.BuildMedicineString(_dtTarget, mrs), _font, _brush, rc2, drawFormat2 );

					rc2 = GetRectangle(row, 2);
					drawFormat2.LineAlignment = StringAlignment.Near;
					g.DrawRectangle(_pen, rc2.X, rc2.Y, rc2.Width, rc2.Height);
					Font fontSmall = new Font(_font.FontFamily, 9);
					
					StringFormat drawFormat3 = new StringFormat(StringFormat.GenericTypographic);
					drawFormat3.Alignment = StringAlignment.Center;
					drawFormat3.LineAlignment = StringAlignment.Center;
					for( int i = 0; i <= 10; i++ )
					{
						g.DrawLine(_pen, rc2.X+i*6, rc2.Y, rc2.X+i*6, rc2.Y+rc2.Height);
						RectangleF rcSb = new RectangleF(rc2.X+i*6, rc2.Y, 6, rc2.Height);
						switch(i)
						{
							case 0:	g.DrawString("起床", fontSmall, _brush, rcSb, drawFormat3);	break;
							case 2:	g.DrawString("朝",   fontSmall, _brush, rcSb, drawFormat3);	break;
							case 4:	g.DrawString("昼",   fontSmall, _brush, rcSb, drawFormat3);	break;
							case 6:	g.DrawString("夕",   fontSmall, _brush, rcSb, drawFormat3);	break;
							case 8:	g.DrawString("就寝", fontSmall, _brush, rcSb, drawFormat3);	break;
						}
					}
					RenderDosageRegimen( mrs.Rising, 1, g, fontSmall, rc2, drawFormat3 );
					RenderDosageRegimen( mrs.Breakfast, 3, g, fontSmall, rc2, drawFormat3 );
					RenderDosageRegimen( mrs.Lunch, 5, g, fontSmall, rc2, drawFormat3 );
					RenderDosageRegimen( mrs.Dinner, 7, g, fontSmall, rc2, drawFormat3 );
					RenderDosageRegimen( mrs.Bed, 9, g, fontSmall, rc2, drawFormat3 );

					rc2 = GetRectangle(row, 3);
					drawFormat2.LineAlignment = StringAlignment.Near;
					g.DrawRectangle(_pen, rc2.X, rc2.Y+0, rc2.Width, rc2.Height);
					rc2.Inflate(-2,0);
					g.DrawString(med.Description.Text, _font, _brush, rc2, drawFormat2 );
					++row;
				}
				_imrs++;
			}
			g.ResetTransform();
			if( _imrs < _mrs.Count )
				return true;
			else
			{
				// Resets _imrs after the last record so a later pass over the same document starts
				// again from the first record.
				_imrs = 0;
				return false;
			}
		}
		/// <summary>
		/// Draws count c centred in the 6 mm cell number idx; zero or negative leaves the cell
		/// blank. Example: idx 3 puts the count 18 mm from the left edge of the grid.
		/// </summary>
		private void RenderDosageRegimen(int c, int idx, Graphics g, Font font, RectangleF rect, StringFormat sf )
		{
			if( c > 0 )
			{
				RectangleF rcSb = new RectangleF(rect.X+idx*6, rect.Y, 6, rect.Height);
				g.DrawString(c.ToString(), font, _brush, rcSb, sf);
			}
		}
		public void Execute( DateTime dt, bool bPreview, string strName, MedicineRecordBaseCollection mrs, PrintDocument pd )
		{
			_imrs = 0;
			_mrs = mrs;
			_strName = strName;
			_dtTarget = dt;
			// The handler is added here and removed at the end, so repeated Execute calls on the
			// same PrintDocument do not stack handlers.
			pd.PrintPage += new PrintPageEventHandler(this.MedicineInfomation_PrintPage);
			pd.PrintController = new StandardPrintController();

			if (_pf == null)
			{
                _pf = new PrintForm();
				_pf.LoadForm(PrintDataFolder.MedicineInformation);
				// Both form pages are parsed, but page 1 is the current one that CalcArea and the
				// rendering read.
				_pf.ParseForm(1);
				_pf.ParseForm(2);
				_pf.SetCurrent( 1 );
				CalcArea();
			}
			try
			{
				foreach( System.Drawing.Printing.PaperSize ps in pd.PrinterSettings.PaperSizes )
				{
					// Takes the first printer paper whose name contains the form's paper size
					// string; if none matches, the default stays.
					if( ps.PaperName.IndexOf(_pf.GetCurrent().Layer.GetPaperSize()) >= 0 )
					{
						pd.DefaultPageSettings.PaperSize = ps;
						break;
					}
				}
				if( bPreview )
				{
					PrintPreviewDialog pp = new PrintPreviewDialog();
					pp.Document = pd;
					pp.WindowState = FormWindowState.Maximized;
					
					pp.PrintPreviewControl.Zoom = 1;
					pp.ShowDialog();
				}
				else
				{
					pd.PrinterSettings.PrinterName = PreferPrinters.GetPrinterName(PrinterDocumentType.MedicineInfo);
					pd.Print();
				}
			}
			catch( Exception )
			{
				GlobalMethod.ShowNoPrinter(PrinterDocumentType.MedicineInfo);
			}
			if (_psSav != null)	pd.DefaultPageSettings.PaperSize = _psSav;
			pd.PrintPage -= 
				new System.Drawing.Printing.PrintPageEventHandler(this.MedicineInfomation_PrintPage);
		}
		/// <summary>
		/// Bridges the print event to Print, which decides whether another page follows.
		/// </summary>
		private void MedicineInfomation_PrintPage(object sender,
			PrintPageEventArgs e)
		{
			e.HasMorePages = Print(e.Graphics, (PrintDocument) sender);
		}
	}
}
