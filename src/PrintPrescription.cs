/*
 * Prints a prescription form. Execute builds the karte's outline strings for the target date and
 * loads the prescription form file chosen by that date. It parses forms 1 and 2 with form 1
 * current, chooses a paper size, then previews or prints. Each page event runs Print, which draws
 * the overlay, then the header from fixed outline positions and office data. It then writes
 * numbered medicine lines until the page's line budget is full, and marks the first free line as
 * blank below. _imrs carries the record position across pages, and _psSav restores the paper size
 * afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class PrintPrescription
	{
		enum PaperSize{
			None,
			A5, 
			A4
		}
		private PrintForm _pf;
		private System.Drawing.Printing.PaperSize _psSav;
		private DateTime _dtPrint = new DateTime();
		private DateTime _dtValid = new DateTime();
		private Font _font; 
		private Brush _brush;
		private Pen _pen;
		private MedicineRecordBaseCollection _mrs;
		/// <summary>
		/// Outline values from the karte for the target date; the header reads them by fixed index.
		/// </summary>
		private string[] _strOutline;
		private int _imrs;
		private DateTime _dtTarget;
		private string _strDentist = "";
		private string _strComment;
		private bool _bAllowGeneric;
	
		/// <summary>
		/// Supplies both the outline data and the profile whose insurance age the header checks.
		/// </summary>
		private Karte _karte;
		public System.DateTime PrintDate
		{
			set{ _dtPrint = value; }
			get{ return _dtPrint; }
		}
		public System.DateTime ValidDate
		{
			set{ _dtValid = value; }
			get{ return _dtValid; }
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
		
		public bool AllowGeneric
		{
			set{ _bAllowGeneric = value; }
			get{ return _bAllowGeneric; }
		}

		public PrintPrescription()
		{
			_font = new Font("ＭＳ Ｐゴシック", 10);
			_brush= new SolidBrush(Color.Black);
			_pen  = new Pen(Color.Black, 0.1F);
		}
		/// <summary>
		/// Returns a 5 mm high line inside shape idx, inset 1 mm on each side. Example: row 3 in a
		/// shape starting at Y 100 gives Y 115.
		/// </summary>
		private RectangleF GetRectangle( int iRow, int idx )
		{
			RectangleF rc;
			PrintShapeData psd = _pf.GetCurrent().Data.GetPrintShapeData(idx);
			SizeF sz = psd.GetSize();
			rc = new RectangleF( psd.Start.X+1, iRow*5+psd.Start.Y, sz.Width-2, 5 );
			return rc;
		}
		private void RenderDigit( Graphics g, int index, int cDigit, int cLoop, int iRender )
		{
			string str = _strOutline[index];
			RenderDigit( g, str, cDigit, cLoop, iRender );
		}
		/// <summary>
		/// Left-pads str with spaces to cDigit characters and draws one character into each shape
		/// from iRender onward. Example: "123", cDigit 5, cLoop 5, iRender 21 draws "  123" into
		/// shapes 21 to 25. A longer string is not cut to cDigit; only cLoop limits how many shapes
		/// are used.
		/// </summary>
		private void RenderDigit( Graphics g, string str, int cDigit, int cLoop, int iRender )
		{
			PrintFormCompanion pfc = _pf.GetCurrent();
			str = str.PadLeft( cDigit, ' ' );
			cLoop = Math.Min( str.Length, cLoop );
			for( int i = 0; i < cLoop; i++ )
			{
				PrintShapeData psd = pfc.Data.GetPrintShapeData(i+iRender);
				pfc.Data.RenderShapeData( g, i+iRender, str.Substring(i,1), 120, false, StringAlignment.Center, StringAlignment.Center );
			}
		}
		private void RenderHeader(Graphics g)
		{
			RenderDigit( g, 1, 8, 8, 1 );
			RenderDigit( g, 2, 7, 10, 11 );
			RenderDigit( g, 3, 8, 8, 21 );
			RenderDigit( g, 4, 7, 7, 31 );
			RenderDigit( g, 7, 8, 8, 41 );
			PrintFormCompanion pfc = _pf.GetCurrent();
			pfc.Data.RenderData( g, 51,  _strOutline[21] );
			pfc.Data.RenderData( g, 61,  _strOutline[8], 2, StringAlignment.Near );
			pfc.Data.RenderData( g, 71,  _strOutline[9], 2, StringAlignment.Near );
			pfc.Data.RenderData( g, 200, Global.PrefecturesID.ToString("00") );
			RenderDigit( g, EagleLicense.GetID( _dtTarget ), 7, 7, 201);
			
			// On the form with sequence 2, the header circles shape 81 when outline 14 is "男" and
			// shape 82 otherwise. It circles 91 to 94 by the letter in outline 10, or nothing for
			// any other letter. Dates are split into numbers, with the year printed minus 1988
			// (2005 prints 17); a default date with zero Ticks is left out.
			if( pfc.Sequence == 2 )
			{
				int x = 82;
				if( _strOutline[14] == "男" )
					x = 81;
				pfc.Data.RenderData( g, x, "○" );
				switch( _strOutline[10] )
				{
					case "H": x = 94; break;
					case "S": x = 93; break;
					case "T": x = 92; break;
					case "M": x = 91; break;
					default: x = 0; break;
				}
				if( x > 0 )
					pfc.Data.RenderData( g, x, "○" );
				pfc.Data.RenderData( g, 95, _strOutline[11] );
				pfc.Data.RenderData( g, 96, _strOutline[12] );
				pfc.Data.RenderData( g, 97, _strOutline[13] );
				if( _dtPrint.Ticks > 0 )
				{
					pfc.Data.RenderData( g, 131, (_dtPrint.Year-1988).ToString());
					pfc.Data.RenderData( g, 132, (_dtPrint.Month).ToString());
					pfc.Data.RenderData( g, 133, (_dtPrint.Day).ToString());
				}
				if( _dtValid.Ticks > 0 )
				{
					pfc.Data.RenderData( g, 141, (_dtValid.Year-1988).ToString());
					pfc.Data.RenderData( g, 142, (_dtValid.Month).ToString());
					pfc.Data.RenderData( g, 143, (_dtValid.Day).ToString());
				}
			}
			else
			{
				// The other form takes the same values as plain text and full date strings.
				pfc.Data.RenderData( g, 81, _strOutline[14] );
				pfc.Data.RenderData( g, 91, _strOutline[72] );
				pfc.Data.RenderData( g, 131, Util.DateStringFromObject(_dtPrint, "D") );
				pfc.Data.RenderData( g, 141, Util.DateStringFromObject(_dtValid, "D") );
			}
			pfc.Data.RenderData( g, 101, _strOutline[69] );
			pfc.Data.RenderData( g, 111, _strOutline[70] );
			pfc.Data.RenderData( g, 121, _strOutline[41] );
			OfficeInfo oi = Global.OfficeInfoSetting.GetOfficeInfo(PrintDocumentType.Receipt);
			pfc.Data.RenderData( g, 151, oi.Address, 0, StringAlignment.Near );
			pfc.Data.RenderData( g, 152, oi.Name, 0, StringAlignment.Near );
			pfc.Data.RenderData( g, 153, oi.Phone, 0, StringAlignment.Near );
			// The dentist name is used when it is not empty; otherwise the owner is printed.
			string name = oi.Owner;
			if( "" != oi.Dentist )
				name = oi.Dentist;
			pfc.Data.RenderData( g, 154, name, 0, StringAlignment.Near );
			if( _bAllowGeneric )
			{
				pfc.Data.RenderData( g, 181, "可" );
				pfc.Data.RenderData( g, 182, _strDentist );
			}
			string str1 = "";
			bool bElder = false;
			// The patient counts as elder when outline 7 has 8 characters starting with "39", or
			// else when outline 71 names one of the two listed categories. The mark is "高" plus
			// the first character of outline 42, and anything other than "高7" becomes "高一"; for
			// example "3割" gives "高3", then "高一".
			if( _strOutline[7].Length == 8 &&
				_strOutline[7].Substring(0,2) == "39" )
			{
				bElder = true;
			}
			else switch( _strOutline[71] )
			{
				case "前期高齢者":
				case "老人":		bElder = true; break;
			}
			if( bElder )
			{
				str1 = "高";
				if( _strOutline[42].Length > 0 )
					str1 += _strOutline[42].Substring(0,1);
				if( str1 != "高7" )
					str1 = "高一";
				str1 += "\r\n";
			}
			Profile profile = _karte.Profiles.GetProfile(_dtTarget);
			int age = profile.GetInsuranceAge(_dtTarget);
			// An insurance age under 6 adds its own line after any elder mark.
			if( age < 6 )
				str1 += "6歳\r\n";
			string str2 = "";
			if( null != _strComment && "" != _strComment )
				str2 = _strComment;
			// Text shape 171 is drawn only when there is an elder mark, an age line or a comment,
			// with the marks before the comment.
			if( str2 != "" || str1 != "" )
				pfc.Data.RenderTextData( g, 171, str1+str2 );
		}
		private void RenderOverlay( Graphics g )
		{
			_pf.GetCurrent().RenderOverlay(g);
		}
		private bool Print( Graphics g, PrintDocument pd )
		{
			g.PageUnit = GraphicsUnit.Millimeter;
			g.TranslateTransform( -5, -5 );
			RenderOverlay(g);
			RenderHeader(g);
			int row = 0;
			
			System.Drawing.StringFormat drawFormat2 = new StringFormat(StringFormat.GenericTypographic);
			drawFormat2.LineAlignment = StringAlignment.Center;
			// Line budget per page: 24 rows on the sequence 2 form, 15 otherwise.
			int cLine = _pf.GetCurrent().Sequence == 2? 24: 15;

			_pf.List[0].Layer.PrintInvalidString( this._dtTarget, g );
			while( _imrs < _mrs.Count )
			{
				MedicineRecordBase mrs = _mrs[_imrs];
				// Numbering uses _imrs, so it continues across pages instead of restarting.
				string str = (_imrs+1).ToString() + ". ";
				// A record with a comment needs two rows. If it would pass the budget, the loop
				// stops and the record starts the next page; for example, with cLine 15 at row 14,
				// 14 + 2 > 15.
				int cL = mrs.Comment.Length > 0? 2: 1;
				if( row + cL > cLine )
					break;
				// A rejected generic puts a centred "×" in shape 162 on the same row as the
				// medicine.
				if( mrs.RejectGeneric )
				{
					RectangleF rcsb = GetRectangle(row, 162);
					StringFormat drawFormat = new StringFormat(StringFormat.GenericTypographic);
					drawFormat.Alignment = StringAlignment.Center;
					drawFormat.LineAlignment = StringAlignment.Center;
					g.DrawString("×", _font, _brush, rcsb, drawFormat);
				}
				str += GlobalMethod.BuildMedicineString( _dtTarget, mrs );
				RectangleF rc = GetRectangle(row, 161);
				g.DrawString(str, _font, _brush, rc, drawFormat2 );
				if( cL == 2 )
				{
					row ++;
					rc = GetRectangle(row, 161);
					// The comment line is indented 5 mm under its medicine line.
					rc.X     += 5;
					rc.Width -= 5;
					g.DrawString(mrs.Comment, _font, _brush, rc, drawFormat2 );
				}
				++_imrs;
				++row;
			}
			// The blank-below marker goes on the first unused row and is left out when the page is
			// full.
			if( row < cLine )
			{
				RectangleF rc = GetRectangle(row, 161);
				drawFormat2.Alignment = System.Drawing.StringAlignment.Center;
				g.DrawString( "******************** 以下 余白 ********************", _font, _brush, rc, drawFormat2 );
			}
			g.ResetTransform();
			if( _imrs < _mrs.Count )
				return true;
			else
			{
				// Resetting lets a later pass over the same document, such as printing from the
				// preview, start again from the first record.
				_imrs = 0;
				return false;
			}
		}
		public void Execute( bool bPreview, DateTime dt, MedicineRecordBaseCollection mrs, Karte karte, PrintDocument pd )
		{
			_imrs = 0;
			_mrs = mrs;
			_karte = karte;
			_strOutline = _karte.GenerateKarteOutlineData(dt);
			_dtTarget = dt;
			pd.PrintPage +=
				new PrintPageEventHandler(this.Prescription_PrintPage);
			pd.PrintController = new StandardPrintController();
            // The form is reloaded on every call because the file depends on dt.
            _pf = new PrintForm();
			_pf.LoadForm(GenerationFolder.GetPrescriptionFileName(dt));
			_pf.ParseForm(1);
			_pf.ParseForm(2);
			_pf.SetCurrent( 1 );
			try
			{
				foreach (System.Drawing.Printing.PaperSize ps in pd.PrinterSettings.PaperSizes)
				{
					if (ps.PaperName.IndexOf(_pf.GetCurrent().Layer.GetPaperSize()) >= 0)
					{
						// Keeps the previous paper size so it can be put back once printing or
						// preview ends.
						_psSav = pd.DefaultPageSettings.PaperSize;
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
					pd.PrinterSettings.PrinterName = PreferPrinters.GetPrinterName(PrinterDocumentType.Prescription);
					pd.Print();
				}
			}
			catch( Exception )
			{
				GlobalMethod.ShowNoPrinter(PrinterDocumentType.Prescription);
			}
			if (_psSav != null)	pd.DefaultPageSettings.PaperSize = _psSav;
			pd.PrintPage -= 
				new System.Drawing.Printing.PrintPageEventHandler(this.Prescription_PrintPage);
		}
		private void Prescription_PrintPage(object sender,
			PrintPageEventArgs e)
		{

			e.HasMorePages = Print(e.Graphics, (PrintDocument) sender);
		}
	}
}
