/*
 * A user control for viewing and editing an office record's seven text fields. The Data setter or
 * SetData fills the text boxes. The Data getter copies the box text back into the object last
 * passed to the setter. While the boxes are filled from code, _bSet suppresses the zip-code
 * lookup. Typing a zip code can fill the address from ConvenienceDictionary, the button does the
 * reverse lookup, and the name is widened after validation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Security;
using Microsoft.VisualBasic;

namespace GarreRen.AllaRa
{
	public class EditOfficeInfo : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox	_tbAddress;
		private System.Windows.Forms.Label		_laName;
		private System.Windows.Forms.TextBox	_tbID;
		private System.Windows.Forms.TextBox	_tbPhone;
		private System.Windows.Forms.Label		_laPhone;
		private System.Windows.Forms.TextBox	_tbOwner;
		private System.Windows.Forms.Label		_laID;
		private System.Windows.Forms.Label		_laOwner;
		private System.Windows.Forms.TextBox	_tbZipCode;
		private System.Windows.Forms.Label		_laZipCode;
		private System.Windows.Forms.Label		_laAddress;
		private System.Windows.Forms.TextBox	_tbName;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _btnFindZip;
		private System.Windows.Forms.ToolTip _tp;
		private System.Windows.Forms.TextBox _tbDentist;
		private System.Windows.Forms.Label _laDentist;
		/// <summary>
		/// Object last passed to the Data setter; the getter writes into it, and it stays null
		/// until that setter runs.
		/// </summary>
		private OfficeInfo _oi=null;
		/// <summary>
		/// True only while boxes are filled from code, so the zip-code TextChanged handler skips
		/// its lookup.
		/// </summary>
		private bool	_bSet=false;

		public bool ShowID
		{
			set
			{
				_tbID.Visible	= value;
				_laID.Visible	= value;
			}
			get
			{
				return _laID.Visible;
			}
		}

		public EditOfficeInfo()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Fills the boxes but does not store oi, so Data still returns the earlier object (or
		/// null).
		/// </summary>
		public void SetData( OfficeInfo oi )
		{
			_bSet					= true;
			_tbAddress.Text			= oi.Address;
			_tbID.Text				= oi.ID;
			_tbPhone.Text			= oi.Phone;
			_tbOwner.Text			= oi.Owner;
			_tbZipCode.Text			= oi.ZipCode;
			_tbName.Text			= oi.Name;
			_tbDentist.Text			= oi.Dentist;
			_bSet					= false;
		}

		public	string		Address
		{
			get
			{
				return _tbAddress.Text;
			}
		}
		public OfficeInfo Data
		{
			get
			{
				// With no object set, edits in the boxes are not returned to the caller.
				if( _oi != null )
				{
					_oi.Address		= _tbAddress.Text;
					_oi.ID			= _tbID.Text;
					_oi.Phone		= _tbPhone.Text;
					_oi.Owner		= _tbOwner.Text;
					_oi.ZipCode		= _tbZipCode.Text;
					_oi.Name		= _tbName.Text;
					_oi.Dentist 	= _tbDentist.Text;
				}
				return _oi;
			}
			set
			{
				_bSet	= true;
				_oi		= value;
				// A null value leaves the boxes showing their previous text.
				if( _oi != null )
				{
					_tbAddress.Text		= value.Address;
					_tbID.Text			= value.ID;
					_tbPhone.Text		= value.Phone;
					_tbOwner.Text		= value.Owner;
					_tbZipCode.Text		= value.ZipCode;
					_tbName.Text		= value.Name;
					_tbDentist.Text 	= value.Dentist;
				}
				_bSet	= false;
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナ生成のコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._tbAddress = new System.Windows.Forms.TextBox();
			this._laName = new System.Windows.Forms.Label();
			this._tbID = new System.Windows.Forms.TextBox();
			this._tbPhone = new System.Windows.Forms.TextBox();
			this._laPhone = new System.Windows.Forms.Label();
			this._tbOwner = new System.Windows.Forms.TextBox();
			this._laID = new System.Windows.Forms.Label();
			this._laOwner = new System.Windows.Forms.Label();
			this._tbZipCode = new System.Windows.Forms.TextBox();
			this._laZipCode = new System.Windows.Forms.Label();
			this._laAddress = new System.Windows.Forms.Label();
			this._tbName = new System.Windows.Forms.TextBox();
			this._btnFindZip = new System.Windows.Forms.Button();
			this._tp = new System.Windows.Forms.ToolTip(this.components);
			this._tbDentist = new System.Windows.Forms.TextBox();
			this._laDentist = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _tbAddress
			// 
			this._tbAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._tbAddress.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbAddress.Location = new System.Drawing.Point(152, 104);
			this._tbAddress.Multiline = true;
			this._tbAddress.Name = "_tbAddress";
			this._tbAddress.Size = new System.Drawing.Size(160, 72);
			this._tbAddress.TabIndex = 8;
			this._tp.SetToolTip(this._tbAddress, "医療機関の所在地を入力します");
			// 
			// _laName
			// 
			this._laName.AutoSize = true;
			this._laName.Location = new System.Drawing.Point(8, 43);
			this._laName.Name = "_laName";
			this._laName.Size = new System.Drawing.Size(95, 12);
			this._laName.TabIndex = 2;
			this._laName.Text = "医療機関名称(&N):";
			this._laName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._tp.SetToolTip(this._laName, "医療機関の名称を入力します");
			// 
			// _tbID
			// 
			this._tbID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._tbID.Location = new System.Drawing.Point(152, 8);
			this._tbID.Name = "_tbID";
			this._tbID.Size = new System.Drawing.Size(160, 19);
			this._tbID.TabIndex = 1;
			this._tp.SetToolTip(this._tbID, "数字7桁の医療機関コードを半角で入力します");
			// 
			// _tbPhone
			// 
			this._tbPhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._tbPhone.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbPhone.Location = new System.Drawing.Point(152, 249);
			this._tbPhone.Name = "_tbPhone";
			this._tbPhone.Size = new System.Drawing.Size(160, 19);
			this._tbPhone.TabIndex = 14;
			this._tp.SetToolTip(this._tbPhone, "医療機関の電話番号を入力します");
			// 
			// _laPhone
			// 
			this._laPhone.AutoSize = true;
			this._laPhone.Location = new System.Drawing.Point(8, 252);
			this._laPhone.Name = "_laPhone";
			this._laPhone.Size = new System.Drawing.Size(118, 12);
			this._laPhone.TabIndex = 13;
			this._laPhone.Text = "医療機関電話番号(&P):";
			this._laPhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._tp.SetToolTip(this._laPhone, "医療機関の電話番号を入力します");
			// 
			// _tbOwner
			// 
			this._tbOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._tbOwner.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbOwner.Location = new System.Drawing.Point(152, 185);
			this._tbOwner.Name = "_tbOwner";
			this._tbOwner.Size = new System.Drawing.Size(160, 19);
			this._tbOwner.TabIndex = 10;
			this._tp.SetToolTip(this._tbOwner, "医療機関の開設者名を入力します");
			// 
			// _laID
			// 
			this._laID.AutoSize = true;
			this._laID.Location = new System.Drawing.Point(8, 11);
			this._laID.Name = "_laID";
			this._laID.Size = new System.Drawing.Size(98, 12);
			this._laID.TabIndex = 0;
			this._laID.Text = "医療機関コード(&C):";
			this._laID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._tp.SetToolTip(this._laID, "数字7桁の医療機関コードを半角で入力します");
			// 
			// _laOwner
			// 
			this._laOwner.AutoSize = true;
			this._laOwner.Location = new System.Drawing.Point(8, 188);
			this._laOwner.Name = "_laOwner";
			this._laOwner.Size = new System.Drawing.Size(107, 12);
			this._laOwner.TabIndex = 9;
			this._laOwner.Text = "医療機関開設者(&O):";
			this._laOwner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._tp.SetToolTip(this._laOwner, "医療機関の開設者名を入力します");
			// 
			// _tbZipCode
			// 
			this._tbZipCode.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbZipCode.Location = new System.Drawing.Point(152, 72);
			this._tbZipCode.Name = "_tbZipCode";
			this._tbZipCode.Size = new System.Drawing.Size(79, 19);
			this._tbZipCode.TabIndex = 5;
			this._tp.SetToolTip(this._tbZipCode, "医療機関の郵便番号を入力します。住所は自動的に検索されます");
			this._tbZipCode.TextChanged += new System.EventHandler(this._tbZipCode_TextChanged);
			// 
			// _laZipCode
			// 
			this._laZipCode.AutoSize = true;
			this._laZipCode.Location = new System.Drawing.Point(8, 75);
			this._laZipCode.Name = "_laZipCode";
			this._laZipCode.Size = new System.Drawing.Size(118, 12);
			this._laZipCode.TabIndex = 4;
			this._laZipCode.Text = "医療機関郵便番号(&Z):";
			this._laZipCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._tp.SetToolTip(this._laZipCode, "医療機関の郵便番号を入力します。住所は自動的に検索されます");
			// 
			// _laAddress
			// 
			this._laAddress.AutoSize = true;
			this._laAddress.Location = new System.Drawing.Point(8, 107);
			this._laAddress.Name = "_laAddress";
			this._laAddress.Size = new System.Drawing.Size(107, 12);
			this._laAddress.TabIndex = 7;
			this._laAddress.Text = "医療機関所在地(&D):";
			this._laAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._tp.SetToolTip(this._laAddress, "医療機関の所在地を入力します");
			// 
			// _tbName
			// 
			this._tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._tbName.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbName.Location = new System.Drawing.Point(152, 40);
			this._tbName.Name = "_tbName";
			this._tbName.Size = new System.Drawing.Size(160, 19);
			this._tbName.TabIndex = 3;
			this._tp.SetToolTip(this._tbName, "医療機関の名称を入力します");
			this._tbName.Validated += new System.EventHandler(this._tbName_Validated);
			// 
			// _btnFindZip
			// 
			this._btnFindZip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnFindZip.AutoSize = true;
			this._btnFindZip.Location = new System.Drawing.Point(237, 70);
			this._btnFindZip.Name = "_btnFindZip";
			this._btnFindZip.Size = new System.Drawing.Size(75, 23);
			this._btnFindZip.TabIndex = 6;
			this._btnFindZip.Text = "〒検索(&F)";
			this._tp.SetToolTip(this._btnFindZip, "医療機関所在地から郵便番号を検索する場合にクリックします");
			this._btnFindZip.UseVisualStyleBackColor = true;
			this._btnFindZip.Click += new System.EventHandler(this._btnFindZip_Click);
			// 
			// _tbDentist
			// 
			this._tbDentist.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._tbDentist.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbDentist.Location = new System.Drawing.Point(152, 217);
			this._tbDentist.Name = "_tbDentist";
			this._tbDentist.Size = new System.Drawing.Size(160, 19);
			this._tbDentist.TabIndex = 12;
			this._tp.SetToolTip(this._tbDentist, "医療機関の開設者名を入力します");
			// 
			// _laDentist
			// 
			this._laDentist.AutoSize = true;
			this._laDentist.Location = new System.Drawing.Point(8, 220);
			this._laDentist.Name = "_laDentist";
			this._laDentist.Size = new System.Drawing.Size(58, 12);
			this._laDentist.TabIndex = 11;
			this._laDentist.Text = "保険医(&E):";
			this._laDentist.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._tp.SetToolTip(this._laDentist, "領収証や処方せんに印刷する保険医を入力します");
			// 
			// EditOfficeInfo
			// 
			this.Controls.Add(this._tbDentist);
			this.Controls.Add(this._laDentist);
			this.Controls.Add(this._btnFindZip);
			this.Controls.Add(this._tbAddress);
			this.Controls.Add(this._laName);
			this.Controls.Add(this._tbID);
			this.Controls.Add(this._tbPhone);
			this.Controls.Add(this._laPhone);
			this.Controls.Add(this._tbOwner);
			this.Controls.Add(this._laID);
			this.Controls.Add(this._laOwner);
			this.Controls.Add(this._tbZipCode);
			this.Controls.Add(this._laZipCode);
			this.Controls.Add(this._laAddress);
			this.Controls.Add(this._tbName);
			this.Name = "EditOfficeInfo";
			this.Size = new System.Drawing.Size(320, 294);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Event handlers
		private void _tbZipCode_TextChanged(object sender,EventArgs e)
		{
			if( !_bSet )
			{
				TextBox tbAddress		= _tbAddress;
				TextBox tbZipCode		= (TextBox)sender;
				string	zipCode			= Util.NormalizeDigitString(tbZipCode.Text);
				// Only a normalized zip of exactly seven characters starts a lookup.
				if( zipCode.Length == 7 )
				{
					// A non-empty address the user has edited is kept rather than overwritten.
					if( tbAddress.TextLength == 0 || !tbAddress.Modified )
					{
						this.Cursor	= Cursors.WaitCursor;
						// Lookup failures are swallowed, so the address stays as it was and the
						// cursor is still reset.
						try
						{
							string	address = ConvenienceDictionary.FromZipCode( zipCode );
							if( address != null )
							{
								tbAddress.Text	= address;
							}
						}
						catch
						{
						}
						this.Cursor	= Cursors.Default;
					}
				}
			}
		}
		private void _btnFindZip_Click(object sender, System.EventArgs e)
		{
			string	address		= _tbAddress.Text;
			// An empty address skips the lookup entirely.
			if( "" != address )
			{
				this.Cursor				= Cursors.WaitCursor;
				address					= ConvenienceDictionary.FromAddress( address );
				if( address != null )
				{
					// A seven-character result gets a hyphen, e.g. 1234567 becomes 123-4567;
					// setting the zip text then fires TextChanged, which may look the address up
					// again.
					if( address.Length == 7 )
					{
						address					= address.Substring( 0, 3 ) + "-" + address.Substring( 3 );
					}
					_tbZipCode.Text			= address;
				}
				this.Cursor				= Cursors.Default;
			}
		}
		private void _tbName_Validated(object sender, System.EventArgs e)
		{
			// Converts the name to full-width characters once it has been validated.
			_tbName.Text	= Strings.StrConv( _tbName.Text, Microsoft.VisualBasic.VbStrConv.Wide, 1041 );
		}

		#endregion
	}
}
