/*
 * Keeps the external program settings as an in-memory list that is loaded lazily from an XML file
 * and written back after every change. Load reads the file only while the list is null; a read or
 * parse failure leaves an empty list and raises a flag, and the next Save copies the unreadable
 * file aside before overwriting it. An empty list deletes the file instead of writing it. The
 * fixed column table maps field names to display names for CSV output, and ExternalProgramRole
 * holds one program's settings and builds its output path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 外部プログラム設定を記録するクラス
	/// </summary>
	public static class ExternalProgramSettingUtil
	{
		// 外部プログラム設定のリスト
		static List<ExternalProgramRole>	_list = null;
		// 設定ファイルを読み込めなかったかどうか
		static bool	_bLoadFailed = false;

		/// <summary>
		/// Fixed set of CSV columns a program can choose; roles store only field names and resolve
		/// them here through GetCsvColumn.
		/// </summary>
		static CsvColumnDef[]	_rgccd = new CsvColumnDef[]
		{
			// 患者基本情報
			new CsvColumnDef( "患者コード", "PatientCode", typeof( string ) ),
			new CsvColumnDef( "氏名", "Name", typeof( string ) ),
			new CsvColumnDef( "ふりがな", "Phonetic", typeof( string ) ),
			new CsvColumnDef( "性別", "Gender", typeof( string ) ),
			new CsvColumnDef( "生年月日", "Birthday", typeof( DateTime ) ),
			new CsvColumnDef( "初診日", "FirstDate", typeof( DateTime ) ),
			new CsvColumnDef( "最終来院日", "LastDate", typeof( DateTime ) ),
			new CsvColumnDef( "担当医", "Dentist", typeof( string ) ),
			new CsvColumnDef( "歯科衛生士", "Hygienist", typeof( string ) ),
			new CsvColumnDef( "郵便番号", "ZipCode", typeof( string ) ),
			new CsvColumnDef( "自宅住所", "Address", typeof( string ) ),
			new CsvColumnDef( "自宅電話", "HomePhone", typeof( string ) ),
			new CsvColumnDef( "電子メール", "HomeEMail", typeof( string ) ),
			new CsvColumnDef( "携帯電話", "MobilePhone", typeof( string ) ),
			new CsvColumnDef( "連絡先電話", "ContactPhone", typeof( string ) ),
			new CsvColumnDef( "職業", "Occupation", typeof( string ) ),
			new CsvColumnDef( "主訴", "Complaint", typeof( string ) ),
			new CsvColumnDef( "備考", "Notes1", typeof( string ) ),
		};

		/// <summary>
		/// リストを取得する
		/// </summary>
		public static List<ExternalProgramRole> GetList()
		{
			if( _list == null )
				Load();
			return _list;
		}


		/// <summary>
		/// リストを登録する
		/// </summary>
		public static void SetList( List<ExternalProgramRole> list )
		{
			_list = list;
			Save();
		}

		
		/// <summary>
		/// 保存する
		/// </summary>
		static void Save()
		{
			try
			{
				// A settings file that could not be read is first kept aside as .bak, so the save
				// below does not destroy it; if that fails, nothing is written.
				if( _bLoadFailed && File.Exists( UserDefinedFolder.ExternalProgramRole ) )
					File.Copy( UserDefinedFolder.ExternalProgramRole, UserDefinedFolder.ExternalProgramRole + ".bak", true );
				// Cleared after the backup step so the copy is made at most once per failed load.
				_bLoadFailed = false;
				// An empty list removes the file, so the next Load finds none and starts empty.
				if( _list.Count > 0 )
				{
					try
					{
						using( Stream sm = File.Create( UserDefinedFolder.ExternalProgramRole ) )
						{
							Type[]	types = new Type[]
							{
								typeof( ExternalProgramRole ),
								typeof( CsvColumnDef ),
							};

							// Built the same way as in Load so both sides agree on the element
							// types.
							XmlSerializer	xmls = new XmlSerializer( typeof( List<ExternalProgramRole> ), types );
							xmls.Serialize( sm, _list );
						}
					}
					catch( Exception )
					{
					}
				}
				else
				{
                    try
                    {
					    File.Delete( UserDefinedFolder.ExternalProgramRole );
                    }
                    catch
                    {
                    }
				}
			}
			catch( Exception )
			{
			}
		}

		/// <summary>
		/// 外部プログラムを追加する
		/// </summary>
		public static void AddNew( ExternalProgramRole eps )
		{
			// Load only reads the file when nothing is cached, so later calls work on the list
			// already in memory.
			Load();

			_list.Add( eps );

			Save();
		}

		/// <summary>
		/// リストの指定の場所に、外部プログラム設定を登録する
		/// </summary>
		public static void SetExternalProgramSetting( int idx, ExternalProgramRole eps )
		{
			Load();

			// An index outside the list throws before Save, so neither the list nor the file
			// changes.
			_list[idx] = eps;

			Save();
		}

		/// <summary>
		/// 指定の位置の要素を削除する
		/// </summary>
		public static void RemoveAt( int idx )
		{
			Load();

			_list.RemoveAt( idx );

			Save();
		}

		/// <summary>
		/// 読み込む
		/// </summary>
		static void Load()
		{
			if( _list == null )
			{
				_list = new List<ExternalProgramRole>();
				if( File.Exists( UserDefinedFolder.ExternalProgramRole ) )
				{
					try
					{
						using( Stream sm = File.OpenRead( UserDefinedFolder.ExternalProgramRole ) )
						{
							// A zero-length file gives an empty list without setting the failure
							// flag, so no backup is made on the next save.
							if( sm.Length <= 0 )
								return;

							try
							{
								Type[]	types = new Type[]
								{
									typeof( ExternalProgramRole ),
									typeof( CsvColumnDef ),
								};

								XmlSerializer	xmls = new XmlSerializer( typeof( List<ExternalProgramRole> ), types );
								_list = ( List<ExternalProgramRole> )xmls.Deserialize( sm );
							}
							catch( Exception )
							{
								// On a parse failure _list keeps the empty list created above, so
								// callers see no settings.
								_bLoadFailed = true;
								return;
							}
						}
					}
					catch( Exception )
					{
						_bLoadFailed = true;
					}
				}
			}
		}

		/// <summary>
		/// CSVカラム一覧を取得する
		/// </summary>
		public static CsvColumnDef[] GetCsvColumnList()
		{
			return _rgccd;
		}

		/// <summary>
		/// 指定のCSVカラム情報を取得する
		/// </summary>
		public static CsvColumnDef GetCsvColumn( string strColumnName )
		{
			// Linear search by field name; an unknown name returns null.
			foreach( CsvColumnDef ccd in _rgccd )
			{
				if( ccd.EagleFieldName == strColumnName )
					return ccd;
			}
			return null;
		}
	}


	/// <summary>
	/// 外部プログラムの情報を記録するクラス
	/// </summary>
	[Serializable]
	public class ExternalProgramRole
	{
		string	_strCompanyName = "";		// 会社名
		string	_strProgramName = "";		// プログラム名
		string	_strComment = "";			// コメント
		string	_strFolderPath = "";		// フォルダーパス
		bool	_bFixedFileName = false;	// ファイル名固定かどうか
		string	_strFileName = "";			// ファイル名
		bool	_bAddColumnName = false;	// 列名をCSVに追加する
		bool	_bUpdateOnlyChanged = false;// 更新した患者のみ登録
		List<string>		_alccd = new List<string>();		// CSV列名リスト

		public string CompanyName
		{
			get{ return _strCompanyName; }
			set{ _strCompanyName = value; }
		}

		public string ProgramName
		{
			get{ return _strProgramName; }
			set{ _strProgramName = value; }
		}

		public string Comment
		{
			get{ return _strComment; }
			set{ _strComment = value; }
		}

		public string FolderPath
		{
			get{ return _strFolderPath; }
			set{ _strFolderPath = value; }
		}

		public bool FixedFileName
		{
			get{ return _bFixedFileName; }
			set{ _bFixedFileName = value; }
		}

		public string FileName
		{
			get{ return _strFileName; }
			set{ _strFileName = value; }
		}

		public bool AddColumnName
		{
			get{ return _bAddColumnName; }
			set{ _bAddColumnName = value; }
		}

		public bool UpdateOnlyChanged
		{
			get{ return _bUpdateOnlyChanged; }
			set{ _bUpdateOnlyChanged = value; }
		}

		public List<string> CsvColumn
		{
			get{ return _alccd; }
			set{ _alccd = value; }
		}

		/// <summary>
		/// Joins the display names of the chosen columns with commas. An unknown first name adds
		/// nothing, but one later in the list still adds its comma, so names A, unknown, B give
		/// "A,,B" in display names.
		/// </summary>
		public string GetColumnName()
		{
			string	strColumn = "";
			foreach( string str in _alccd )
			{
				if( !String.IsNullOrEmpty( strColumn ) )
					strColumn += ",";
				CsvColumnDef	ccd = ExternalProgramSettingUtil.GetCsvColumn( str );
				if( ccd != null )
					strColumn += ccd.DisplayName;
			}
			return strColumn;
		}

		/// <summary>
		/// 登録が空かどうかを示す
		/// </summary>
		public bool IsEmpty()
		{
			// Empty means no columns chosen or a missing company, program or folder; comment and
			// file name are not checked.
			if( _alccd.Count < 1 )
				return true;

			if( String.IsNullOrEmpty( _strCompanyName ) || String.IsNullOrEmpty( _strProgramName ) || String.IsNullOrEmpty( _strFolderPath ) )
				return true;

			return false;
		}

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to rebuild roles in Load.
		/// </summary>
		public ExternalProgramRole()
		{
		}

		public ExternalProgramRole( ExternalProgramRole source )
		{
			_strCompanyName = source.CompanyName;
			_strProgramName = source.ProgramName;
			_strComment = source.Comment;
			_strFolderPath = source.FolderPath;
			_bFixedFileName = source.FixedFileName;
			_strFileName = source.FileName;
			_bAddColumnName = source.AddColumnName;
			_bUpdateOnlyChanged = source.UpdateOnlyChanged;
			// Copies the column names into this instance's own list, so editing the copy's list
			// leaves the source's list alone.
			_alccd.AddRange( source.CsvColumn );
		}

		/// <summary>
		/// 出力先ファイル名を返す
		/// </summary>
		public string GetOutputPathName( string strPatientCodeNumber )
		{
			// With a fixed name the file name is used as is; otherwise the patient code plus
			// ".xml", so folder "out" and code "123" give out\123.xml on Windows.
			if( FixedFileName )
			{
				return Path.Combine( _strFolderPath, _strFileName );
			}
			else
			{
				return Path.Combine( _strFolderPath, strPatientCodeNumber + ".xml" );
			}
		}
	}
}
