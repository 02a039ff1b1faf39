/*
 * Loads, saves, deletes and converts one patient's chart (Karte), stored as an XML file named
 * after the patient code in the patient folder and read and written by one XmlSerializer built in
 * the constructor. Opening in edit mode sets the file's read-only attribute and asks the user what
 * to do when that attribute is already set; Abort (unless the file was opened read-only) and
 * SaveAs clear it again. Load or LoadFromFile must run before any member that uses _karte. An
 * edit-mode load stores the external-program CSV lines, and SaveAs compares against them to skip
 * unchanged output. A marked save also touches the mark file and updates the index row.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class PatientData
	{
		public Karte Karte
		{
			get { return _karte; }
		}

		/// <summary>
		/// The extra types let the serializer also read and write these classes inside a Karte. If
		/// building the serializer throws, the error is swallowed and _xs stays null, so a later
		/// read of an existing file ends as Invalid.
		/// </summary>
		public PatientData()
		{
			try
			{
				System.Type[] types = new System.Type[]
				{
					typeof(PrintKarteSiteUnitCollection), typeof(SiteUnitCollection), typeof(System.Drawing.Bitmap),
					typeof(MedicineRecord), typeof(LaughingGas), typeof(TreatmentPiece), typeof(ArtificialObject), typeof(ArtificialSetData),
					typeof(MedicineRecordBaseCollection), typeof(AccountInfo), typeof(PerioSite), typeof(ToothSet), typeof(PerioChartCollection),
					typeof(HouseCallType), typeof(HookBarData),	typeof(DentureTooth)
				};

				_xs = new XmlSerializer( typeof(Karte), types );
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns the object to the unloaded state; the stored external-CSV snapshot is kept.
		/// </summary>
		public void Clear()
		{
			_karte = null;
			_strPatientCodeNumber = "";
			_strPathName = "";
			_editState = PatientEditState.Empty;
			_bReadOnly = false;
		}

		public bool IsReadOnly
		{
			get{ return _bReadOnly; }
		}

		public void SetReadOnly( bool bSet )
		{
			_bReadOnly = bSet;
		}

		public PatientEditState EditState
		{
			get { return _editState; }
		}

		/// <summary>
		/// The code number is stored before loading, so Delete uses it even when the load fails. A
		/// missing file is not an error: LoadFromFile creates a new chart and reports Empty, which
		/// Load turns into OK, while Abort and Invalid are passed through. For example, code 00123
		/// reads 00123.xml in the patient folder.
		/// </summary>
		public PatientFileLoadResult Load( string strPatientCodeNumber, bool bEditMode )
		{
			_strPatientCodeNumber = strPatientCodeNumber;
			
			string strPathName = Path.Combine( DataFolder.PatientFolder, strPatientCodeNumber ) + ".xml";
			PatientFileLoadResult ret = LoadFromFile( strPathName, bEditMode );
			if (ret != PatientFileLoadResult.OK && ret != PatientFileLoadResult.Empty)
				return ret;

			// Writes the code into the chart, so a new chart gets its code and a loaded chart
			// matches its file name.
			this.Karte.PatientCodeNumber = _strPatientCodeNumber;
			return PatientFileLoadResult.OK;
		}

		/// <summary>
		/// In read-only mode the attribute that was already on the file is left in place.
		/// </summary>
		public void Abort()
		{
			if (string.IsNullOrEmpty(_strPathName) == false)
			{
				if (IsReadOnly == false)
				{
					ClearReadOnlyAttribute(_strPathName);
				}
			}
		}

		/// <summary>
		/// _strPathName and _editState are set before any check, so after Abort or a failed read
		/// they point at the file with the state Empty.
		/// </summary>
		public PatientFileLoadResult LoadFromFile( string strPathName, bool bEditMode )
		{
			PatientFileLoadResult ret = PatientFileLoadResult.Empty;
			
			_editState = PatientEditState.Empty;
			_strPathName = strPathName;
			if ( File.Exists(strPathName) )
			{
				try
				{
					if (bEditMode == true)
					{
						FileAttributes attr = File.GetAttributes(strPathName);
						// Cancel, the default button, returns Abort without reading the file. Yes
						// continues in read-only mode. No continues as a normal edit.
						if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
						{
							DialogResult result = MessageBox.Show("この患者データは他のパソコンで編集されている可能性があります。読み取り専用でオープンする場合は「はい」を、書き込みできる通常の状態でオープンするには「いいえ」を、オープンしない場合は「キャンセル」をクリックして下さい。 (「キャンセル」を推奨)\r\n\r\n※「いいえ」を選択して通常の状態でオープンして書き込みを行うと他のパソコンで編集した内容を上書きする場合があります。十分気を付けて下さい。",
								Global.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);

							if (result == DialogResult.Cancel)
							{
								return PatientFileLoadResult.Abort;
							}
							else if (result == DialogResult.Yes)
							{
								SetReadOnly(true);
							}
						}
					}

					// The stream is opened for reading only, so the read-only attribute does not
					// block the read.
					using( FileStream fs = new FileStream( strPathName, FileMode.Open, FileAccess.Read ) )
					{
						try
						{
							_karte = (Karte)_xs.Deserialize(fs);
							_karte.EnsureStuff();
							_editState = PatientEditState.Edit;
							ret = PatientFileLoadResult.OK;

							if (bEditMode == true)
							{
								// Setting ReadOnly is the marker that the check above finds on the
								// next edit-mode open; it is set in read-only mode as well.
								FileAttributes attr = File.GetAttributes(strPathName);
								attr |= FileAttributes.ReadOnly;
								File.SetAttributes(strPathName, attr);

								// 変更チェック用に外部プログラムの書式をstore
								_listExternalCsv = new System.Collections.Generic.List<string>();
								var listEpr = ExternalProgramSettingUtil.GetList();
								foreach (var epr in listEpr)
								{
									// One line is stored per program, in GetList order; SaveAs
									// compares by index and relies on that order.
									_listExternalCsv.Add(ToExternlCsvFormat(epr));
								}
							}
						}
						catch (Exception exp)
						{
							// forget about loading
							if (bEditMode == true)
							{
								// Only edit mode shows the error; a load outside edit mode fails
								// without a message.
								Util.ShowErrorMessage(exp.Message);
							}

							ret = PatientFileLoadResult.Invalid;
						}
					};
				}
				catch
				{
					// Catches failures outside deserialization, such as reading or setting
					// attributes or opening the stream.
					ret = PatientFileLoadResult.Invalid;
				}
			}
			else
			{
				// The new chart and its first profile exist only in memory until a save writes
				// them.
				_karte = new Karte();
				_karte.New();
				_editState = PatientEditState.New;
				_karte.Profiles.New();
				ret = PatientFileLoadResult.Empty;
			}

			return ret;
		}

		private void SetProfileItem( string strName, object obj, Profile pr )
		{
			// Read-modify-write: the item is fetched, its Value is replaced, and the whole item is
			// handed back to the profile under the same name.
			ProfileItem pi = pr.GetProfileItem( strName );
			pi.Value = obj;
			pr.SetProfileItem( strName, pi );
		}

		private System.DateTime GetParseDate( string strDate )
		{
			try
			{
				// Parses with the current culture; unreadable text gives the default DateTime,
				// which the ToShortDateString helper below prints as an empty field.
				return DateTime.Parse(strDate);
			}
			catch {}
			return new DateTime();
		}

		/// <summary>
		/// CSV の列見出し (CsvHeaderString と外部プログラムの列名) と患者情報の項目名。
		/// 初診日と最終来院日はカルテから決まるので取り込みません。
		/// </summary>
		private static readonly string[,] _rgstrCsvItem = new string[,]
		{
			{ "氏名", "Name" }, { "ふりがな", "Phonetic" }, { "性別", "Gender" }, { "生年月日", "Birthday" },
			{ "保険者番号", "InsuranceNumber" }, { "記号", "Symbol" }, { "番号", "SymbolNumber" },
			{ "保険区分", "InsuranceType" }, { "年齢区分", "AgeType" }, { "本人区分", "FamilyType" }, { "併用区分", "Combination" },
			{ "公費負担者番号", "PublicNumber" }, { "公費受給者番号", "RecipientNumber" },
			{ "担当医", "Dentist" }, { "担当歯科衛生士", "Hygienist" }, { "歯科衛生士", "Hygienist" },
			{ "郵便番号", "ZipCode" }, { "自宅住所", "Address" }, { "自宅電話", "HomePhone" }, { "電子メール", "HomeEMail" },
			{ "携帯電話", "MobilePhone" }, { "連絡先電話", "ContactPhone" }, { "職業", "Occupation" }, { "続柄", "Relation" },
			{ "被保険者", "HolderName" }, { "事業所住所", "OfficeAddress" }, { "事業電話", "OfficePhone" }, { "事業名称", "OfficeName" },
			{ "保険者住所", "InsurerAddress" }, { "保険者電話", "InsurerPhone" }, { "保険者名称", "InsurerName" },
			{ "主訴", "Complaint" }, { "保険証有効期限", "InsuranceValidDate" }, { "保険証資格取得日", "AcquiredDate" }, { "備考", "Notes1" },
		};

		/// <summary>
		/// Fills the current profile of a new chart from one CSV line, picking the columns by their
		/// heading; unknown columns and missing fields are skipped. Date items get the parsed date
		/// (an unreadable one stays unset), 性別 is 女 when the text holds 女 as in the patient list,
		/// and the burden rates follow the age and insurer unless the line gives them.
		/// </summary>
		public void SetCsvFields( string[] rgstrHeader, string[] rgstrField )
		{
			Profile pr = _karte.Profiles.GetProfile(Global.Now);
			string strBurden = "";
			string strBenefit = "";
			// Needs a loaded chart. Headers and fields are paired by index and the shorter array
			// limits the loop, so extra headings or extra fields are ignored.
			for (int i = 0; i < rgstrHeader.Length && i < rgstrField.Length; i++)
			{
				string strHeader = rgstrHeader[i].Trim();
				string strValue = rgstrField[i].Trim();
				// 負担率 and 給付率 are not in the table; their values are held until the end so the
				// computed rates can be set first.
				if (strHeader == "負担率")
				{
					strBurden = strValue;
				}
				else if (strHeader == "給付率")
				{
					strBenefit = strValue;
				}
				for (int j = 0; j < _rgstrCsvItem.GetLength(0); j++)
				{
					// The first table row with a matching heading wins; both 担当歯科衛生士 and 歯科衛生士 set
					// Hygienist.
					if (_rgstrCsvItem[j, 0] != strHeader)
					{
						continue;
					}
					string strName = _rgstrCsvItem[j, 1];
					if (pr.GetProfileItem(strName).Value is DateTime)
					{
						// A blank date field stores the default DateTime without calling
						// GetParseDate.
						SetProfileItem(strName, (strValue == "") ? new DateTime() : GetParseDate(strValue), pr);
					}
					else if (strName == "Gender")
					{
						// 女性 becomes 女; any other text, including a blank field, becomes 男.
						SetProfileItem(strName, (strValue.IndexOf('女') >= 0) ? "女" : "男", pr);
					}
					else
					{
						SetProfileItem(strName, strValue, pr);
					}
					break;
				}
			}
			// Order matters: EnsureBurdenRate runs first, then a numeric 負担率 or 給付率 overwrites its
			// result. For example, 負担率 30 sets BurdenRate to 30, while abc or a missing column
			// keeps the rate EnsureBurdenRate set.
			pr.EnsureBurdenRate(Global.Now);
			int iRate;
			if (int.TryParse(strBurden, out iRate))
			{
				pr.BurdenData.BurdenRate = iRate;
			}
			if (int.TryParse(strBenefit, out iRate))
			{
				pr.BurdenData.BenefitRate = iRate;
			}
		}

		public class SaveStatus
		{
			public bool Error = false;
			public string ErrorMessage = "";

			public SaveStatus()
			{
			}
			public SaveStatus( string strErrorMessage )
			{
				ErrorMessage = strErrorMessage;
				// Error is true exactly when the message is non-empty, so new SaveStatus("") is a
				// success, like the parameterless form.
				Error = (strErrorMessage.Length > 0);
			}
		}

		/// <summary>
		/// The steps run in this order: the temporary artificial sets are removed, LastDate is
		/// refreshed, the read-only marker is cleared, and the old file is copied to .bak before
		/// FileMode.Create truncates it. A failed backup returns before anything is written, a
		/// failed write returns with the .bak left in place, and only a successful write deletes
		/// the .bak.
		/// </summary>
		public SaveStatus SaveAs( string strFileName, bool bSaveMark )
		{	
			try
			{
				// 一時的なデータなので保存する前に削除
				foreach(int map in _karte.RemovelArtificialSetList)
				{
					_karte.RemoveArtificialObject(map);
				}

				_karte.LastDate = _karte.GetLastDate();

				// 読み取り専用属性が着いていると保存できないので外す
				ClearReadOnlyAttribute(strFileName);
				
				string strBackup = strFileName + ".bak";
				try
				{
					if ( File.Exists( strFileName ) )
						File.Copy( strFileName, strBackup, true );
				}
				catch (Exception exp)
				{
					return new SaveStatus("作業ファイルの作成に失敗しました。しばらくしてから再試行して下さい。\r\n" + exp.Message);
				}
				try
				{
					using (FileStream fs = new FileStream( strFileName, FileMode.Create ))
					{
						_xs.Serialize(fs, _karte );
						fs.Close();

						// Only a marked save touches the mark file, updates the index row and
						// writes the external-program files; SaveAsImport passes false and skips
						// all three.
						if (bSaveMark == true)
						{
							TouchMark();
							PatientSubItem.UpdateIndexRow( this );
                            
							// 外部プログラム設定のファイルの保存
							var listEpr = ExternalProgramSettingUtil.GetList();
							if (listEpr.Count > 0)
							{
								// A program whose file cannot be written is passed over; the others
								// still get their lines.
								for (int i = 0; i < listEpr.Count; i++)
								{
									try
									{
										var epr = listEpr[i];
										var strChanged = ToExternlCsvFormat(epr);

										bool bOutput = true;
										// Output is skipped only when the program wants
										// changed-only output, the program count still equals the
										// snapshot count, and this line equals the line stored at
										// load for the same index; otherwise the file is
										// rewritten.
										if (epr.UpdateOnlyChanged == true)
										{
											if (listEpr.Count == _listExternalCsv.Count)
											{
												if (strChanged == _listExternalCsv[i])
												{
													bOutput = false;
												}
											}
										}

										if (bOutput == true)
										{
											Directory.CreateDirectory(epr.FolderPath);
											var strFullPath = epr.GetOutputPathName(_karte.PatientCodeNumber);
											// Overwrites the file (append is false) in code page
											// 932, with an optional heading line before the single
											// data line.
											using (var sw = new StreamWriter(strFullPath, false, System.Text.Encoding.GetEncoding(932)))
											{
												if (epr.AddColumnName)
												{
													sw.WriteLine(epr.GetColumnName());
												}
												sw.WriteLine(strChanged);
											}
										}
									}
									catch {}
								}
							}
						}
					}
				}
				catch (Exception exp)
				{
					return new SaveStatus("患者ファイルを書き込み中にエラーが発生しました。患者ファイルは更新されませんでした。\r\n" + exp.Message);
				}
				File.Delete(strBackup);
				return new SaveStatus(); // OK
			}
			catch (Exception exp)
			{
				return new SaveStatus(exp.Message);
			}
		}

		/// <summary>
		/// Builds one comma-separated line from the program's column list. PatientCode, FirstDate
		/// and LastDate come from the chart. Any other field is read from the profile item at
		/// Global.Now, as its string when the column type is string and otherwise as a short date.
		/// A value that contains a comma is wrapped in double quotes.
		/// </summary>
		private string ToExternlCsvFormat(ExternalProgramRole epr)
		{
			var sb = new System.Text.StringBuilder();
			foreach (string strHeader in epr.CsvColumn)
			{
				if (sb.Length > 0)
				{
					sb.Append(',');
				}

				var ecc = ExternalProgramSettingUtil.GetCsvColumn(strHeader);
				if (ecc != null)
				{
					string strValue = null;
					if (ecc.EagleFieldName == "PatientCode")
					{
						strValue = _karte.PatientCodeNumber;
					}
					else if (ecc.EagleFieldName == "FirstDate")
					{
						var dtFirst = _karte.GetFirstDate();
						strValue = dtFirst.ToShortDateString();
					}
					else if (ecc.EagleFieldName == "LastDate")
					{
						var dtLast = _karte.GetLastDate();
						strValue = dtLast.ToShortDateString();
					}
					else
					{
						var pi = _karte.Profiles.GetProfileItem(ecc.EagleFieldName, Global.Now);
						if (ecc.DataType == typeof(string))
						{
							strValue = pi.Value.ToString();
						}
						else
						{
							strValue = Util.DateTimeFromObject(pi.Value).ToShortDateString();
						}
					}

					strValue = Util.ToPlainString(strValue);
					var bQuoat = (strValue.IndexOf(',') >= 0);
					if (bQuoat)
					{
						sb.Append('"');
					}
					sb.Append(strValue);
					if (bQuoat)
					{
						sb.Append('"');
					}
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Clears only the ReadOnly bit and keeps the other attributes, so ReadOnly|Archive becomes
		/// Archive; a missing file or any error is ignored.
		/// </summary>
		private void ClearReadOnlyAttribute( string strFileName )
		{
			// いにしえの黎明期の患者ファイルには読み取り専用属性が着いていることがある。
			// 気を付けて削除する
			try
			{
				if ( File.Exists(strFileName) )
				{
					FileAttributes strAttribute = File.GetAttributes( strFileName );
					strAttribute &= ~FileAttributes.ReadOnly;
					File.SetAttributes( strFileName, strAttribute );
				}
			}
			catch{}
		}

		/// <summary>
		/// Clears the marker on the path of the last loaded file.
		/// </summary>
		public void ClearReadOnlyAttribute()
		{	
			ClearReadOnlyAttribute(_strPathName);
		}

		/// <summary>
		/// With no chart loaded, nothing is written and a success status is returned. Imported is
		/// reset before a normal save, while SaveAsImport sets it and saves without the mark.
		/// </summary>
		public SaveStatus Save()
		{
			if (_karte != null)
			{
				_karte.Imported = false;
				return SaveAs( _strPathName, true );
			}
			else
			{	
				return new SaveStatus(); // Nothing to do
			}
		}

		public void SaveAsImport()
		{
			_karte.Imported = true;
			SaveAs( _strPathName, false );
		}

		/// <summary>
		/// Builds the path from the code number as Load does, not from _strPathName. File.Delete
		/// does not throw for a missing file, so the mark and index steps still run; any exception
		/// skips the remaining steps.
		/// </summary>
		public void Delete()
		{
			try
			{
				string strPathName = Path.Combine( DataFolder.PatientFolder, _strPatientCodeNumber ) + ".xml";
				File.Delete( strPathName );
				TouchMark();
				PatientSubItem.DeleteIndexRow( _strPatientCodeNumber );
			}
			catch {}
		}

		/// <summary>
		/// File.CreateText creates or empties the mark file, so each call leaves an empty file with
		/// a new write time; exceptions reach the caller.
		/// </summary>
		private void TouchMark()
		{
			using( StreamWriter sw = File.CreateText(DataFolder.MarkFile) )
			{
                sw.Close();
			}
		}

		/// <summary>
		/// The line ends without a trailing comma. The columns from 氏名 onward match ToCsvString in
		/// order; ToCsvString does not write 患者コード.
		/// </summary>
		public static string CsvHeaderString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("患者コード,");
			sb.Append("氏名,");
			sb.Append("ふりがな,");
			sb.Append("性別,");
			sb.Append("生年月日,");
			sb.Append("保険者番号,");
			sb.Append("記号,");
			sb.Append("番号,");
			sb.Append("負担率,");
			sb.Append("給付率,");
			sb.Append("保険区分,");
			sb.Append("年齢区分,");
			sb.Append("本人区分,");

			sb.Append("併用区分,");
			
			sb.Append("初診日,");
			sb.Append("最終来院日,");
			sb.Append("公費負担者番号,");
			sb.Append("公費受給者番号,");
			sb.Append("担当医,");
			sb.Append("担当歯科衛生士,");
			sb.Append("郵便番号,");
			sb.Append("自宅住所,");
			sb.Append("自宅電話,");

			sb.Append("電子メール,");
			
			sb.Append("携帯電話,");
			sb.Append("連絡先電話,");
			sb.Append("職業,");
			sb.Append("続柄,");
			sb.Append("被保険者,");
			sb.Append("事業所住所,");
			sb.Append("事業電話,");
			sb.Append("事業名称,");
			sb.Append("保険者住所,");
			sb.Append("保険者電話,");
			sb.Append("保険者名称,");
			sb.Append("主訴,");

			sb.Append("保険証有効期限,");
			sb.Append("保険証資格取得日,");
			sb.Append("備考");
			return sb.ToString();
		}

		/// <summary>
		/// Needs a loaded chart; values come from the profile at Global.Now. The last column goes
		/// through ToCsvPartCore, so the line ends without a comma.
		/// </summary>
		public string ToCsvString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			Profile pr = _karte.Profiles.GetProfile(Global.Now);
			ToCsvPart(sb, pr.GetProfileItemString("Name"));
			ToCsvPart(sb, pr.GetProfileItemString("Phonetic"));
			ToCsvPart(sb, pr.GetProfileItemString("Gender"));
			ToCsvPart(sb, pr.GetProfileItemDate("Birthday").ToShortDateString());
			ToCsvPart(sb, pr.GetProfileItemString("InsuranceNumber"));
			ToCsvPart(sb, pr.GetProfileItemString("Symbol"));
			ToCsvPart(sb, pr.GetProfileItemString("SymbolNumber"));
			ToCsvPart(sb, pr.BurdenData.BurdenRate.ToString());
			ToCsvPart(sb, pr.BurdenData.BenefitRate.ToString());
			ToCsvPart(sb, pr.GetProfileItemString("InsuranceType"));
			ToCsvPart(sb, pr.GetProfileItemString("AgeType"));
			ToCsvPart(sb, pr.GetProfileItemString("FamilyType"));
			ToCsvPart(sb, pr.GetProfileItemString( "Combination" ));
			ToCsvPart(sb, ToShortDateString( _karte.GetFirstDate() ));
			ToCsvPart(sb, ToShortDateString( _karte.GetLastDate() ));
			ToCsvPart(sb, pr.GetProfileItemString("PublicNumber"));
			ToCsvPart(sb, pr.GetProfileItemString("RecipientNumber"));
			ToCsvPart(sb, pr.GetProfileItemString("Dentist"));
			ToCsvPart(sb, pr.GetProfileItemString("Hygienist"));
			ToCsvPart(sb, pr.GetProfileItemString("ZipCode"));
			ToCsvPart(sb, pr.GetProfileItemString("Address"));
			ToCsvPart(sb, pr.GetProfileItemString("HomePhone"));
			ToCsvPart(sb, pr.GetProfileItemString("HomeEMail"));
			ToCsvPart(sb, pr.GetProfileItemString("MobilePhone"));
			ToCsvPart(sb, pr.GetProfileItemString("ContactPhone"));
			ToCsvPart(sb, pr.GetProfileItemString("Occupation"));
			ToCsvPart(sb, pr.GetProfileItemString("Relation"));
			ToCsvPart(sb, pr.GetProfileItemString("HolderName"));
			ToCsvPart(sb, pr.GetProfileItemString("OfficeAddress"));
			ToCsvPart(sb, pr.GetProfileItemString("OfficePhone"));
			ToCsvPart(sb, pr.GetProfileItemString("OfficeName"));
			ToCsvPart(sb, pr.GetProfileItemString("InsurerAddress"));
			ToCsvPart(sb, pr.GetProfileItemString("InsurerPhone"));
			ToCsvPart(sb, pr.GetProfileItemString("InsurerName"));
			ToCsvPart(sb, pr.GetProfileItemString("Complaint"));   

			ToCsvPart(sb, ToShortDateString(pr.GetProfileItemDate("InsuranceValidDate")));
			ToCsvPart(sb, ToShortDateString(pr.GetProfileItemDate("AcquiredDate")));
			ToCsvPartCore(sb, pr.GetProfileItemString("Notes1"));
            
			return sb.ToString();
		}

		private string ToShortDateString( System.DateTime dt )
		{
			// Ticks of 0 is the default DateTime used for unset dates, so it prints as an empty
			// field.
			if (dt.Ticks > 0)
			{
				return dt.ToShortDateString();
			}
			else
			{
				return "";
			}
		}

		private void ToCsvPart( System.Text.StringBuilder sb, string str )
		{
			ToCsvPartCore(sb, str);
			// 次の項目に移動
			sb.Append(',');
		}

		private void ToCsvPartCore( System.Text.StringBuilder sb, string str )
		{
			str = Util.ToPlainString(str);
			// The whole value is quoted when it contains a comma, so a, b is written as "a, b";
			// any other value is written as ToPlainString returns it.
			bool bQuoat = (str.IndexOf(',') >= 0);
			if (bQuoat)
			{
				sb.Append('"'); // 囲み開始
			}
			sb.Append(str);
			if (bQuoat)
			{
				sb.Append('"'); // 囲み終了
			}
		}

		// Private Members
		private string _strPatientCodeNumber = "";
		private string _strPathName = "";
		private Karte _karte;
		private XmlSerializer _xs;
		/// <summary>
		/// Set by the Yes answer at load or by SetReadOnly, and cleared only by Clear or
		/// SetReadOnly(false).
		/// </summary>
		private bool _bReadOnly;
		private PatientEditState _editState;
        /// <summary>
        /// Snapshot of the external-program lines taken at an edit-mode load; SaveAs compares
        /// against it by index.
        /// </summary>
        private System.Collections.Generic.List<string> _listExternalCsv = new System.Collections.Generic.List<string>();
	}
}
