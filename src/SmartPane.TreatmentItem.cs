/*
 * Extends the SmartPane control with context-menu handlers and adds the data and dialog types they
 * rely on. Each handler works on the row under the cursor (_iRowCur) through _karte, opens a
 * dialog or toggles a flag, and after a change calls SetDirty and usually Invalidate.
 * TreatmentItem is a serializable record of names, a score, tooth, jaw, root and age conditions,
 * and print flags, with copying, tooth matching and date-aware name and score lookup. Two
 * EventArgs classes carry a row to event handlers. SitePickerForm lists site candidates,
 * owner-drawn as a region picture next to a start date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace GarreRen.AllaRa
{
	public partial class SmartPane : UserControl
	{
		/// <summary>
		/// Copies every field of a TreatmentItem through the base copy constructor and adds an
		/// error flag alongside.
		/// </summary>
		private class CandidateTreatmentItem : TreatmentItem
		{
			public bool IsError;
			public CandidateTreatmentItem( TreatmentItem ti, bool bError ) : base(ti)
			{
				IsError = bError;
			}
		}

		/// <summary>
		/// Pairs a drawing rectangle with the index of the row it belongs to.
		/// </summary>
		struct Cell
		{
			public RectangleF			Rectangle;
			public int					Row;
		}

		/// <summary>
		/// Collects the medicine records already attached as ExtraData to the rows of the medicine
		/// block at the cursor and pre-checks them in the selector. On OK it saves the medicine
		/// master, then writes the checked set back. The handler does nothing when the cursor row
		/// index is zero or negative.
		/// </summary>
		private void _tsmiEditSpecialMedicine_Click(object sender, EventArgs e)
		{
			if (_iRowCur <= 0) {
				return;
			}
			
			// The same row date is given to the selector and later to SetMedicineData, so lookup
			// and storage use one date.
			DateTime dt = _karte.GetDate( _iRowCur );
			MedicineSelector selector = new MedicineSelector(MedicineClassify.Special, false, false, dt, null);
			MedicineRecordBaseCollection list;
            TreatmentRowCollection block = _karte.GetMedicineBlock(_iRowCur);
            if (block != null && block.Count > 0)
            {
				list = new MedicineRecordBaseCollection();
                foreach (TreatmentRow row in block)
                {
					// Only ExtraData of type MedicineRecordBaseCollection is gathered, and rows
					// carrying other kinds of extra data are skipped.
					if (row.ExtraData != null && row.ExtraData is MedicineRecordBaseCollection)
					{
						list.AddRange((MedicineRecordBaseCollection)row.ExtraData);
					}
				}
				// Pre-checking happens only for a non-empty block, so with no block the selector
				// opens with nothing checked.
				selector.SetCheckedItems(list);
			}
			if (DialogResult.OK == selector.ShowDialog()) {
				// The master is saved on every OK, even when nothing ends up checked.
				MasterBase.Master.MedicineMaster.SaveMedicine();
				list = selector.GetCheckedItems();
                // An empty selection writes nothing and leaves the pane clean.
                if (list.Count > 0)
                {
					SetMedicineData( list, selector.GetMedicineClassify(), false, dt, false, null );
					SetDirty();
				}
			}
		}

		/// <summary>
		/// Reuses the double-click editing path by raising OnDoubleClick with the menu's event
		/// arguments.
		/// </summary>
		private void _tsmiEdit_Click(object sender, EventArgs e)
		{
			OnDoubleClick( e );
		}

		/// <summary>
		/// Edits only the Multiple of the row's first treatment unit, so it expects the row to hold
		/// at least one unit.
		/// </summary>
		private void _tsmiChangeMultiple_Click(object sender, EventArgs e)
		{
            TreatmentRow row = _karte.GetTreatmentRow(_iRowCur);
            if (row != null)
            {
                MultiplyForm f = new MultiplyForm(row.TreatmentUnitList[0].Multiple);
                if (DialogResult.OK == f.ShowDialog())
                {
                    row.TreatmentUnitList[0].Multiple = f.GetMultiply();
					SetDirty();
					Invalidate();
                }
            }
		}

		private void _tsmiPrintCommand_Click(object sender, EventArgs e)
		{
			PrintMedicineDocument();
		}

		/// <summary>
		/// Prescription takes priority. The dose information sheet is printed only when a
		/// prescription is not allowed, so each call prints at most one document.
		/// </summary>
		public void PrintMedicineDocument()
		{
			if( QueryPrintMedicineDocument(MedicineType.Prescription) )
				this.PrintPrescription();
			else if( QueryPrintMedicineDocument(MedicineType.Dose) )
				this.PrintMedicineInfomation();
		}

		private void _tsmiSpecialHandicap_Click(object sender, EventArgs e)
		{
			ApplyHandicapFee( FeeType.None, true );
		}

		/// <summary>
		/// Adds a placeholder day with a single commented row. This happens only when the cursor
		/// sits at the row count and no daily unit exists yet for the date from QueryDate. The new
		/// row goes into the first diagnosis unit of the first cure unit of the new day, so
		/// AddDailyUnit must return a unit that already has both.
		/// </summary>
		public void AddReceiptOnly()
		{
			if (_karte != null) {
				int count = _karte.GetRowCount();
                if (_iRowCur == count && _karte.GetDailyUnit(QueryDate.Invoke()) == null)
                {
					DailyUnit du = AddDailyUnit( QueryDate.Invoke(), FeeBehavior.None, 0 );
					TreatmentRow row = new TreatmentRow();
					row.Comment.Text = "保険治療なし";
					du.CureUnitList[0].DiagnosisUnitList[0].TreatmentRow.Add( row );
					SetDirty();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Evaluates the same condition that guards AddReceiptOnly, so a caller can enable the
		/// command exactly when it would act. It returns false when no karte is loaded.
		/// </summary>
		public bool QueryAddReceiptOnly()
		{
			if (_karte != null) {
				int count = _karte.GetRowCount();
                return ((_iRowCur == count) && (null == _karte.GetDailyUnit(QueryDate.Invoke())));
			}
            return false;
		}

		/// <summary>
		/// Needs a diagnosis unit at the cursor with at least one site. The isolated row is
		/// inserted before the dialog opens and is removed from the diagnosis unit's row list if
		/// the dialog is cancelled.
		/// </summary>
		private void _tsmiAnesthesia_Click(object sender, EventArgs e)
		{
			DiagnosisUnit du = _karte.GetDiagnosisUnit( _iRowCur );
			if( du == null || du.Sites.Count <= 0 ) {
				return;
			}

			DailyUnit dyu = _karte.GetDailyUnit(du);
			TreatmentUnit tu = new TreatmentUnit();
			TreatmentRow tr = new TreatmentRow();
			tr.TreatmentUnitList.Add(tu);
			tr.IsIsolated = true;
			_karte.InsertTreatmentRow(_iRowCur, tr);

			// The code number is set before the name and score lookups because both are keyed on
			// it together with the cure date.
			tu.CodeNumber = 2004;
			tu.Text = MasterBase.Master.Treatment.GetBaseName(dyu.CureDate, tu.CodeNumber);
			tu.Score = MasterBase.Master.Treatment.GetScore(dyu.CureDate, tu.CodeNumber, this._karte.Profiles.GetAdditionalType(dyu.CureDate));
			tu.Multiple = 1;

			// The dialog receives the tooth count and the all-jaw flag of the diagnosis unit's
			// sites so it can work within that range.
			if(ShowOActForm( tr, du.Sites.GetToothCount(), du.Sites.HasAllJaw(), dyu.CureDate, tu.CodeNumber, true, true )) {
				SetDirty();
			} else {
				du.TreatmentRow.Remove( tr );
			}

			// The current-cell event and the repaint run whether the dialog was accepted or not,
			// because the row list may have changed either way.
			InvokeCurrnetCellChangedEvent();
			Invalidate();
		}

		private void _tsmiIgnoreError_Click(object sender, EventArgs e)
		{
			TreatmentRow tr = _karte.GetTreatmentRow(_iRowCur);
			// Button2 (No) is the default, so pressing Enter does not clear the error.
			if (tr != null && DialogResult.Yes == MessageBox.Show("このエラーを無視します。この操作は取り消せません。よろしいですか？", Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)) {
				tr.ErrorMessage = null;
				SetDirty();
				Invalidate();
			}
		}

		/// <summary>
		/// Uses the row without a null check, so a row must exist at the cursor. On OK, all
		/// existing treatment units are cleared and replaced with the form's result.
		/// </summary>
		private void _tsmiEditBasicFee_Click(object sender, EventArgs e)
		{
			TreatmentRow tr = _karte.GetTreatmentRow(_iRowCur);
			DateTime dt = _karte.GetDate( _iRowCur );
			BasicFeeForm f = new BasicFeeForm(tr, dt);

			if (DialogResult.OK == f.ShowDialog()) {
				tr.TreatmentUnitList.Clear();
				tr.TreatmentUnitList.Add(f.GetTreatmentUnitList());
				SetDirty();
				Invalidate();
			}
		}

        private void _tsmiEditObjective_Click(object sender, EventArgs e)
        {
            EditObjective();
        }

        private void _tsmiDiseaseNotPrintRezept_Click(object sender, EventArgs e)
        {
            // Only the first site of the diagnosis unit is toggled.
            var site = GetCurrentSiteUnit();
            if (site == null)
            {
                return;
            }
            site.NotPrintRezept = !site.NotPrintRezept;
            SetDirty();
            this.Invalidate();
        }

        /// <summary>
        /// Syncs the check marks just before the menu shows. Disabling Edit Teeth when there is no
        /// site keeps _tsmiEditTeeth_Click from running with a null site, because that handler does
        /// not check.
        /// </summary>
        private void _cmsRegion_Opening(object sender, CancelEventArgs e)
        {
            var site = GetCurrentSiteUnit();
            _tsmiDiseaseNotPrintRezept.Checked = (site != null && site.NotPrintRezept);
            _tsmiEditTeeth.Enabled = (null != site);
            var du = _karte.GetDiagnosisUnit(_iRowCur);
            _tsmiExcludePublicInsuranceTarget.Checked = du != null && du.ExcludePublicInsuranceTarget;
        }

        /// <summary>
        /// Returns the first site only. It returns null when there is no diagnosis unit at the
        /// cursor or the unit has no sites.
        /// </summary>
        private SiteUnit GetCurrentSiteUnit()
        {
            var du = _karte.GetDiagnosisUnit(_iRowCur);
            if (du != null && du.Sites.Count > 0)
            {
                return du.Sites[0];
            }

            return null;
        }

        private void _tsmiExcludePublicInsuranceTarget_Click(object sender, EventArgs e)
        {
            var du = _karte.GetDiagnosisUnit(_iRowCur);
            if (du != null)
            {
                du.ExcludePublicInsuranceTarget = !du.ExcludePublicInsuranceTarget;
                SetDirty();
                this.Invalidate();
            }
        }

        /// <summary>
        /// The form edits the site's own Teeth collection directly. On cancel, the collection is
        /// refilled from the copy taken before the dialog opened. OK only marks the pane dirty and
        /// does not repaint.
        /// </summary>
        private void _tsmiEditTeeth_Click(object sender, EventArgs e)
        {
            var tnf = new ToothNumberForm(true, false);
            tnf.ShowSerie = false;
            var site = GetCurrentSiteUnit();
            var back = new SiteUnit(site);
            tnf.Teeth = site.Teeth;
            
            if (DialogResult.OK == tnf.ShowDialog())
            {
                SetDirty();
            }
            else
            {
                site.Teeth.Clear();
                site.Teeth.AddRange(back.Teeth);
            }
        }
	}

	// アプリ独自のデータ
	/// <summary>
	/// 治療項目のデータを表します。
	/// </summary>
	[Serializable()]
	public class TreatmentItem
	{
		// 基本診療料に付ける加算などの処置コード
		public const int Infant			= 5;	// 乳幼児加算 (初診)
		public const int InfantRevisit	= 55;	// 乳幼児加算 (再診)
		public const int DiseaseFund	= 13;	// 歯科外来診療環境体制加算 (初診)
		public const int Complex		= 78;	// 歯科外来診療環境体制加算 (再診, 改定後)
		public const int ExceptIja		= 90;	// 明細書発行体制等加算
		// 訪問の患者に往診でなく再診料を算定するとき、引き継いだ訪問障害者加算を再診の加算に差し替える
		public const int Evisceration	= 81;	// 訪問障害者加算
		public const int Regular		= 56;	// 障害者加算 (再診)

		/// <summary>
		/// Works with _strOldName in GetName: for dates before this day, a non-empty old name
		/// replaces every kind of name.
		/// </summary>
		DateTime		_dtChange		= new DateTime();
		string			_strOldName		= "";
		string			_strBaseName	= "";
		string			_strRezeptName	= "";
		string			_strKarteName	= "";

		int				_iCodeNumber;

		string			_strGroupName	= "";
		bool			_bDisabled;
		int				_iScore;
		bool			_bAllowMultiple;
		bool			_bPermitExtraFee;

		bool			_bDogTooth;
		bool			_bForeTooth;
		bool			_bPremolar;
		bool			_bMolar;
		bool			_bWisdom;
		bool			_bBabyForeTooth;
		bool			_bBabyPremolar;
		bool			_bUpperJaw;
		bool			_bLowerJaw;
		bool			_bOneThirdJaw;
		bool			_bOneThirdJawPlus;
		bool			_bOneHalfJaw;

		int				_iRangeFrom;
		int				_iRangeUnder;

		bool			_bNoTeeth;

		bool			_bRoot1;
		bool			_bRoot2;
		bool			_bRoot3;
		bool			_bRoot4;

		int				_iAgeFrom;
		int				_iAgeUnder;

		// 診療報酬明細書の部位欄にチェックを入れる
		bool			_bShowTooth;
		// 診療報酬明細書の部位欄にチェックを入れる（齲蝕は無視）
		bool			_bShowToothCavity;
		// 処方せんに部位と傷病名を表示する
		bool			_bPrintTooth;
		// 傷病名の部位欄にチェックを入れる。詳細記事に書き出す
		bool			_bPrintDetail;
		// 切削の場合はC!を付ける
		bool			_bPrintCavity;
		// 摘要のみで請求できる
		bool			_bCheckOnPrintComment;
		// 請求明細書に記載せず，レセプト電算処理用マスタにも登録しない
		bool 			_bIgnoreCheck;
		// 補充管理料に使用する
		string			_strReceiptGroup	= "";
		// 未算定項目
		bool			_bUnsetItem;
		// レセプト用初診料などのマスター項目で部分床ならば「21」を歯式に付加する
		bool			_bDenture;
		RezeptTreatmentLocation	_rtl;
		string			_strDocumentName;
		string			_strFormat	= "";
		string			_strExplanation	= "";
		/// <summary>
		/// Its per-record scores are summed in GetScoreCore, and only when _iScore is zero.
		/// </summary>
		UniversalTreatmentRecord[]	_rgUniversalTreatmentRecords;

		/// <summary>
		/// Multiplies the computed score only; a nonzero fixed _iScore is returned without it.
		/// </summary>
		int				_iMultiple;
		int				_iDistinctionCode;

		/// <summary>
		/// 項目コードを取得または設定します。
		/// </summary>
		public int			CodeNumber			{ get { return _iCodeNumber;		} set { _iCodeNumber = value;				} }

		/// <summary>
		/// 変更日を取得または設定します。
		/// </summary>
		public DateTime		ChangeDate			{ get { return _dtChange;			} set { _dtChange = value;					} }

		/// <summary>
		/// 旧名称を取得または設定します。
		/// </summary>
		public string		OldName				{ get { return _strOldName;			} set { _strOldName = value;				} }

		/// <summary>
		/// 基本名称を取得または設定します。
		/// </summary>
		public string		BaseName			{ get { return _strBaseName;		} set { _strBaseName = value;				} }

		/// <summary>
		/// レセプト名称を取得または設定します。
		/// </summary>
		public string		RezeptName			{ get { return _strRezeptName;		} set { _strRezeptName = value;				} }

		/// <summary>
		/// カルテ表示名称を取得または設定します。
		/// </summary>
		public string		KarteName			{ get { return _strKarteName;		} set { _strKarteName = value;				} }

		/// <summary>
		/// 使用禁止値を取得または設定します。
		/// </summary>
		public bool			Disabled			{ get { return _bDisabled;			} set { _bDisabled = value;					} }

		/// <summary>
		/// 計算にど点を取得または設定します。
		/// </summary>
		public int			Score				{ get { return _iScore;				} set { _iScore = value;					} }

		/// <summary>
		/// グループ名を取得または設定します。
		/// </summary>
		public string		GroupName			{ get { return _strGroupName;		} set { _strGroupName = value;				} }

		/// <summary>
		/// 複数回数可を取得または設定します。
		/// </summary>
		public bool			AllowMultiple		{ get { return _bAllowMultiple;		} set { _bAllowMultiple = value;			} }

		/// <summary>
		/// 特掲項目の場合は真を指定します。
		/// </summary>
		public bool			PermitExtraFee		{ get { return _bPermitExtraFee;	} set { _bPermitExtraFee = value;			} }

		//認可予定
		/// <summary>
		/// 犬歯の場合は真を指定します。
		/// </summary>
		public bool			DogTooth			{ get { return _bDogTooth;			} set { _bDogTooth = value;					} }
		/// <summary>
		/// 前歯の場合は真を指定します。
		/// </summary>
		public bool			ForeTooth			{ get { return _bForeTooth;			} set { _bForeTooth = value;				} }
		/// <summary>
		/// 小臼歯の場合は真を指定します。
		/// </summary>
		public bool			Premolar			{ get { return _bPremolar;			} set { _bPremolar = value;					} }
		/// <summary>
		/// 大臼歯の場合は真を指定します。
		/// </summary>
		public bool			Molar				{ get { return _bMolar;				} set { _bMolar = value;					} }
		/// <summary>
		/// 親知らずの場合は真を指定します。
		/// </summary>
		public bool			Wisdom				{ get { return _bWisdom;			} set { _bWisdom = value;					} }
		/// <summary>
		/// 乳前歯の場合は真を指定します。
		/// </summary>
		public bool			BabyForeTooth		{ get { return _bBabyForeTooth;		} set { _bBabyForeTooth = value;			} }
		/// <summary>
		/// 乳臼歯の場合は真を指定します。
		/// </summary>
		public bool			BabyPremolar		{ get { return _bBabyPremolar;		} set { _bBabyPremolar = value;				} }

		/// <summary>
		/// 上顎の場合は真を指定します。
		/// </summary>
		public bool			UpperJaw			{ get { return _bUpperJaw;			} set { _bUpperJaw = value;					} }
		/// <summary>
		/// 下顎の場合は真を指定します。
		/// </summary>
		public bool			LowerJaw			{ get { return _bLowerJaw;			} set { _bLowerJaw = value;					} }
		/// <summary>
		/// 部分顎の場合は真を指定します。
		/// </summary>
		public bool			OneThirdJaw			{ get { return _bOneThirdJaw;		} set { _bOneThirdJaw = value;				} }
		/// <summary>
		/// 部分＋顎の場合は真を指定します。
		/// </summary>
		public bool			OneThirdJawPlus		{ get { return _bOneThirdJawPlus;	} set { _bOneThirdJawPlus = value;			} }
		/// <summary>
		/// １／２顎の場合は真を指定します。
		/// </summary>
		public bool			OneHalfJaw			{ get { return _bOneHalfJaw;		} set { _bOneHalfJaw = value;				} }

		/// <summary>
		/// 項目の算定対象となる歯牙番号の開始値を取得または設定します。
		/// </summary>
		public int			RangeFrom			{ get { return _iRangeFrom;			} set { _iRangeFrom = value;				} }
		/// <summary>
		/// 項目の算定対象となる歯牙番号の終了値を取得または設定します。
		/// </summary>
		public int			RangeUnder			{ get { return _iRangeUnder;		} set { _iRangeUnder = value;				} }

		/// <summary>
		/// 歯牙の欠損時の判断を取得または設定します。
		/// </summary>
		public bool			NoTeeth				{ get { return _bNoTeeth;			} set { _bNoTeeth = value;					} }

		/// <summary>
		/// 単根の場合は真を指定します。
		/// </summary>
		public bool			Root1				{ get { return _bRoot1;				} set { _bRoot1 = value;					} }
		/// <summary>
		/// 複根以上の場合は真を指定します。
		/// </summary>
		public bool			Root2				{ get { return _bRoot2;				} set { _bRoot2 = value;					} }
		/// <summary>
		/// ３根以上の場合は真を指定します。
		/// </summary>
		public bool			Root3				{ get { return _bRoot3;				} set { _bRoot3 = value;					} }
		/// <summary>
		/// ４根以上の場合は真を指定します。
		/// </summary>
		public bool			Root4				{ get { return _bRoot4;				} set { _bRoot4 = value;					} }

		/// <summary>
		/// 年齢の開始値を取得または設定します。
		/// </summary>
		public int			AgeFrom				{ get { return _iAgeFrom;			} set { _iAgeFrom = value;					} }
		/// <summary>
		/// 年齢の終了値を取得または設定します。
		/// </summary>
		public int			AgeUnder			{ get { return _iAgeUnder;			} set { _iAgeUnder = value;					} }

		/// <summary>
		/// 診療報酬明細書の部位欄にチェックを入れる
		/// </summary>
		public bool			ShowTooth			{ get { return _bShowTooth;			} set { _bShowTooth = value;				} }
		/// <summary>
		/// 診療報酬明細書の部位欄にチェックを入れる
		/// </summary>
		public bool			ShowToothCavity		{ get { return _bShowToothCavity;	} set { _bShowToothCavity = value;			} }
		/// <summary>
		/// 処方せんに部位と傷病名を表示する
		/// </summary>
		public bool			PrintTooth			{ get { return _bPrintTooth;		} set { _bPrintTooth = value;				} }
		/// <summary>
		/// 傷病名の部位欄にチェックを入れる。詳細記事に書き出す
		/// </summary>
		public bool			PrintDetail			{ get { return _bPrintDetail;		} set { _bPrintDetail = value;				} }
		/// <summary>
		/// 切削の場合はC!を付ける
		/// </summary>
		public bool			PrintCavity			{ get { return _bPrintCavity;		} set { _bPrintCavity = value;				} }
		/// <summary>
		/// 摘要のみで請求できる
		/// </summary>
		public bool			CheckOnPrintComment	{ get { return _bCheckOnPrintComment; } set { _bCheckOnPrintComment = value;	} }
		/// <summary>
		/// 請求明細書に記載せず，レセプト電算処理用マスタにも登録しない
		/// </summary>
		public bool			IgnoreCheck			{ get { return _bIgnoreCheck; 		} set { _bIgnoreCheck = value;	} }
		/// <summary>
		/// 補充管理料に使用する
		/// </summary>
		public string		ReceiptGroup		{ get { return _strReceiptGroup; 	} set { _strReceiptGroup = value;	} }
		/// <summary>
		/// 未算定項目
		/// </summary>
		public bool			UnsetItem			{ get { return _bUnsetItem; 		} set { _bUnsetItem = value;	} }
		
		public bool			Denture				{ get { return _bDenture; 		} set { _bDenture = value;	} }

		/// <summary>
		/// 処方の位置を取得または設定します。
		/// </summary>
		public RezeptTreatmentLocation	Location		{ get { return _rtl;				} set { _rtl = value;						} }

		/// <summary>
		/// 帳票の出力を取得または設定します。
		/// </summary>
		public string		DocumentName		{ get { return _strDocumentName;	} set { _strDocumentName = value;			} }

		public string		CustomFormat		{ get { return _strFormat;			} set { _strFormat = value;					} }

		public string		Explanation			{ get { return _strExplanation;		} set { _strExplanation = value;			} }

		public UniversalTreatmentRecord[] UniversalTreatmentRecords { get { return _rgUniversalTreatmentRecords; } set { _rgUniversalTreatmentRecords = value; } }

		public int			Multiple			{ get { return _iMultiple;			} set { _iMultiple = value;					} }
		public int			DistinctionCode		{ get { return _iDistinctionCode;	} set { _iDistinctionCode = value;			} }


		/// <summary>
		/// Leaves the defaults: name strings empty, _strDocumentName null, the record array null,
		/// and numbers and flags zero or false.
		/// </summary>
		public TreatmentItem()
		{
		}

		public TreatmentItem(TreatmentItem source)
		{
			Copy( source );
		}

		/// <summary>
		/// Copies every field from the source, which must not be null. Strings and Location are
		/// assigned directly. The record array is rebuilt as a new array, and each record then gets
		/// a freshly allocated additional-code array, so each record must have a non-null one. When
		/// the source has no records, this instance keeps whatever array it already held.
		/// </summary>
		public void Copy(TreatmentItem source)
		{
			_iCodeNumber			= source.CodeNumber;

			_dtChange				= source.ChangeDate;
			_strOldName				= source.OldName;
			_strBaseName			= source.BaseName;
			_strRezeptName			= source.RezeptName;
			_strKarteName			= source.KarteName;

			_iScore					= source.Score;
			_strGroupName			= source.GroupName;
			_bDisabled				= source.Disabled;
			_bAllowMultiple			= source.AllowMultiple;
			_bPermitExtraFee		= source.PermitExtraFee;

			//認可予定
			_bForeTooth				= source.ForeTooth;
			_bDogTooth				= source.DogTooth;
			_bPremolar				= source.Premolar;
			_bMolar					= source.Molar;
			_bWisdom				= source.Wisdom;
			_bBabyForeTooth			= source.BabyForeTooth;
			_bBabyPremolar			= source.BabyPremolar;
			_bUpperJaw				= source.UpperJaw;
			_bLowerJaw				= source.LowerJaw;
			_bOneThirdJaw			= source.OneThirdJaw;
			_bOneThirdJawPlus		= source.OneThirdJawPlus;
			_bOneHalfJaw			= source.OneHalfJaw;
			_iRangeFrom				= source.RangeFrom;
			_iRangeUnder			= source.RangeUnder;

			_bNoTeeth				= source.NoTeeth;

			_bRoot1					= source.Root1;
			_bRoot2					= source.Root2;
			_bRoot3					= source.Root3;
			_bRoot4					= source.Root4;

			_iAgeFrom				= source.AgeFrom;
			_iAgeUnder				= source.AgeUnder;

			_bShowTooth				= source.ShowTooth;
			_bShowToothCavity		= source.ShowToothCavity;
			_bPrintTooth			= source.PrintTooth;
			_bPrintDetail			= source.PrintDetail;
			_bPrintCavity			= source.PrintCavity;
			_bUnsetItem				= source.UnsetItem;
			_bDenture				= source.Denture;

			_rtl					= source.Location;
			_strDocumentName		= source.DocumentName;
			_strReceiptGroup		= source.ReceiptGroup;

			_strExplanation			= source.Explanation;
			_bCheckOnPrintComment	= source.CheckOnPrintComment;
			_bIgnoreCheck			= source.IgnoreCheck;

			_strFormat				= source.CustomFormat;

			if (source.UniversalTreatmentRecords != null)
			{
				_rgUniversalTreatmentRecords = new UniversalTreatmentRecord[ source.UniversalTreatmentRecords.Length ];
				Array.Copy(source.UniversalTreatmentRecords, _rgUniversalTreatmentRecords, source._rgUniversalTreatmentRecords.Length);

				for (int i = 0; i < source.UniversalTreatmentRecords.Length; i++)
				{
					_rgUniversalTreatmentRecords[i].UniversalTreatmentAdditionalCode = new UniversalTreatmentAdditionalCode[ source.UniversalTreatmentRecords[i].UniversalTreatmentAdditionalCode.Length ];
					Array.Copy( source.UniversalTreatmentRecords[i].UniversalTreatmentAdditionalCode, _rgUniversalTreatmentRecords[i].UniversalTreatmentAdditionalCode, source.UniversalTreatmentRecords[i].UniversalTreatmentAdditionalCode.Length);
				}
			}

			_iMultiple				= source.Multiple;
			_iDistinctionCode		= source.DistinctionCode;
		}

		/// <summary>
		/// An empty collection always matches. Otherwise one matching tooth is enough.
		/// </summary>
		public bool IsMatchTeeth(ToothCollection tss)
		{
			if (tss.Count == 0) {
				return true;
			}

			foreach (ToothSite site in tss) {
				if (IsMatchTooth(site)) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// With no tooth-type flag set, any tooth matches. Otherwise each set flag is an
		/// alternative, and the tooth matches if any one applies. For example, with only Premolar
		/// set, T4 matches and T6 does not. Jaw, root, range and age settings are not consulted
		/// here.
		/// </summary>
		public bool IsMatchTooth(ToothSite ts)
		{
			if (!_bBabyForeTooth && !_bBabyPremolar && !_bForeTooth && !_bDogTooth && !_bPremolar && !_bMolar && !_bWisdom) {
				return true;
			}

			if (_bBabyForeTooth) {
				if (ts.ToothType == ToothTypes.TA || ts.ToothType == ToothTypes.TB || ts.ToothType == ToothTypes.TC) {
					return true;
				}
			}

			if ( _bBabyPremolar) {
				if (ts.ToothType == ToothTypes.TD || ts.ToothType == ToothTypes.TE) {
					return true;
				}
			}

			// The comparison depends on the declared order of ToothTypes: every type at or below
			// T3 counts as a fore tooth.
			if (_bForeTooth && (int)ts.ToothType <= (int)ToothTypes.T3) {
				return true;
			}

			if (_bDogTooth && ts.ToothType == ToothTypes.T4) {
				return true;
			}

			// Premolar covers T4 as well, so T4 matches whether DogTooth or Premolar is set.
			if (_bPremolar) {
				if (ts.ToothType == ToothTypes.T4 || ts.ToothType == ToothTypes.T5) {
					return true;
				}
			}

			if (_bMolar) {
				if (ts.ToothType == ToothTypes.T6 || ts.ToothType == ToothTypes.T7 || ts.ToothType == ToothTypes.T8) {
					return true;
				}
			}

			// T8 is already covered by Molar. This check matters only when Wisdom is set without
			// Molar.
			if (_bWisdom && ts.ToothType == ToothTypes.T8) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// 指定日から使われる項目の計算にど点を取得します。
		/// </summary>
		public int GetScore(DateTime dt, AdditionalType at)
		{
			return (int)GetScoreCore( dt, at );
		}

		/// <summary>
		/// Returns the score with AdditionalType.None for unset items and 0 for all others.
		/// </summary>
		public int GetUnsetScore(DateTime dt)
		{
			if (UnsetItem) {
				return GetScore( dt, AdditionalType.None );
			}

			return 0;
		}

		/// <summary>
		/// A nonzero fixed score is returned as is. Otherwise each record's score is summed,
		/// rounded with Util.Round only in combined mode, then multiplied when Multiple exceeds 1.
		/// For example, records scoring 10.4 and 20.3 without combined mode and with Multiple 2
		/// give 30.7 × 2 = 61.4.
		/// </summary>
		private float GetScoreCore(DateTime dt, AdditionalType at)
		{
			if (_iScore != 0) {
				return _iScore;
			}

			float score = 0;

			bool combined = false;

			// Two passes are needed because combined mode must be known before the first record is
			// scored.
			if (_rgUniversalTreatmentRecords != null) {
				foreach (UniversalTreatmentRecord ut in _rgUniversalTreatmentRecords) {
					if (ut.CodeNumber == 305000910) {
						combined = true;
						break;
					}
				}

				foreach (UniversalTreatmentRecord ut in _rgUniversalTreatmentRecords) {
					UniversalTreatmentRecord utr = ut;
					score += utr.GetScore(dt, combined, at);
				}
			}

			if (combined) {
				score = Util.Round(score);
			}

			if (_iMultiple > 1) {
				score *= _iMultiple;
			}

			return score;
		}

		/// <summary>
		/// Only Base, Karte and Rezept are stored. Any other value is ignored, and the old name
		/// cannot be set here.
		/// </summary>
		public void SetName(string strText, MasterName mn)
		{
			switch (mn) {
				case MasterName.Base:
					_strBaseName = strText;
					break;
				case MasterName.Karte:
					_strKarteName = strText;
					break;
				case MasterName.Rezept:
					_strRezeptName = strText;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// The time of day is dropped from ChangeDate but not from dt. Any moment on the change day
		/// therefore counts as not earlier and gets the current name. With the default ChangeDate
		/// (DateTime.MinValue), no date is earlier, so the old name is never used.
		/// </summary>
		public string GetName(DateTime dt, MasterName mn)
		{
			if (dt < _dtChange.Date && _strOldName.Length > 0) {
				return _strOldName;
			}

			switch (mn) {
				case MasterName.Base:
					return _strBaseName;
				case MasterName.Karte:
					return _strKarteName;
				case MasterName.Rezept:
					return _strRezeptName;
				default:
					return "";
			}
		}

		/// <summary>
		/// Ignores the date and the old name. An empty or null Karte or Rezept name falls back to
		/// the base name, and every other kind returns the base name directly.
		/// </summary>
		public string GetSafeName( MasterName mn )
		{
			switch( mn )
			{
				case MasterName.Karte:
					if( !string.IsNullOrEmpty( _strKarteName ) )
						return _strKarteName;
					break;
				case MasterName.Rezept:
					if( !string.IsNullOrEmpty( _strRezeptName ) )
						return _strRezeptName;
					break;
			}

			return _strBaseName;
		}
	}

	// アプリ独自のイベント
	/// <summary>
	/// 現在行（カーソル）位置が変わったイベントの引数を定義します。
	/// </summary>
	public class CurrentRowChangedArgs : System.EventArgs
	{
		DiagnosisUnit			_di;
		TreatmentRow			_tr;

		public DiagnosisUnit DiagnosisUnit
		{
			get { return _di; }
			set { _di = value; }
		}

		public TreatmentRow TreatmentRow
		{
			get { return _tr; }
			set { _tr = value; }
		}

		/// <summary>
		/// Both values may be null, as the constructor stores them unchecked.
		/// </summary>
		public CurrentRowChangedArgs(DiagnosisUnit di, TreatmentRow tr)
		{
			_di = di;
			_tr = tr;
		}
	}

	/// <summary>
	/// 摘要欄の内容を表示するイベントの引数を定義します。
	/// </summary>
	public class ShowCommentPaneEventArgs : System.EventArgs
	{
		private TreatmentRow			_tr;
		/// <summary>
		/// 治療行を取得または設定します。
		/// </summary>
		public TreatmentRow Row
		{
			get { return _tr; }
			set { _tr = value; }
		}

		public ShowCommentPaneEventArgs(TreatmentRow tr)
		{
			_tr = tr;
		}
	}

	/// <summary>
	/// Lists the site candidates of a print data object. Each row shows the region picture in a
	/// fixed 300-pixel column and the start date to its right. The candidate list must contain
	/// PrintKarteSiteUnitCollection items, because drawing and GetSelectedItem cast to that type.
	/// </summary>
	public class SitePickerForm : StandardForm
	{
		private System.Windows.Forms.Label _laList;
		private System.Windows.Forms.ListBox _lb;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		/// <summary>
		/// 必要なデザイナ変数。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Renders each item's site region using the form's font.
		/// </summary>
		private RenderRegion _rr;

		public SitePickerForm(KartePrintData kpd)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			_rr = new RenderRegion( this.Font );
			System.Collections.ArrayList al = kpd.EnumSiteUnitCandidate();
			_lb.Items.AddRange( al.ToArray() );
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Runs after base.OnLoad and triples the fixed item height so each row has room for
			// the region drawing. In OwnerDrawFixed mode this one height applies to every item.
			_lb.ItemHeight *= 3;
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
			this._btnOK = new System.Windows.Forms.Button();
			this._laList = new System.Windows.Forms.Label();
			this._lb = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(393, 380);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 3;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(312, 380);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "OK";
			// 
			// _laList
			// 
			this._laList.Location = new System.Drawing.Point(8, 8);
			this._laList.Name = "_laList";
			this._laList.Size = new System.Drawing.Size(448, 23);
			this._laList.TabIndex = 0;
			this._laList.Paint += new System.Windows.Forms.PaintEventHandler(this._laList_Paint);
			// 
			// _lb
			// 
			this._lb.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._lb.Location = new System.Drawing.Point(8, 32);
			this._lb.Name = "_lb";
			this._lb.Size = new System.Drawing.Size(464, 342);
			this._lb.TabIndex = 1;
			this._lb.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this._lb_DrawItem);
			// 
			// SitePickerForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(482, 416);
			this.Controls.Add(this._laList);
			this.Controls.Add(this._lb);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SitePickerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "部位・傷病名選択";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Returns early for index -1, which the list box can pass when it has no items. Each call
		/// creates its own brush, pen and format and disposes them, and the focus rectangle is
		/// drawn last so it sits on top.
		/// </summary>
		private void _lb_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			if (e.Index < 0 || e.Index >= _lb.Items.Count) {
				return;
			}

			Brush fb = new SolidBrush( e.ForeColor );
			Pen pen = new Pen( fb );

			RectangleF rc = e.Bounds;
			// The 300-pixel split matches _laList_Paint, so the header labels line up with the
			// columns.
			rc.Width = 300;
			StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
			sf.Alignment = StringAlignment.Near;
			sf.LineAlignment = StringAlignment.Center;

			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			e.DrawBackground();

			PrintKarteSiteUnitCollection psu = (PrintKarteSiteUnitCollection)_lb.Items[e.Index];
			_rr.Draw( e.Graphics, psu.Sites, fb, pen, rc, false, KarteRenderType.Render );

			rc.X += rc.Width;
			rc.Width = e.Bounds.Width - 300;
			e.Graphics.DrawString( Util.DateStringFromObject(psu.StartDate, "d"), this.Font, fb, rc, sf);

			fb.Dispose();
			pen.Dispose();
			sf.Dispose();

			e.DrawFocusRectangle();
		}

		/// <summary>
		/// Never returns null: when nothing is selected, the caller gets a new empty collection.
		/// </summary>
		public PrintKarteSiteUnitCollection GetSelectedItem()
		{
			if( _lb.SelectedIndex >= 0 && _lb.SelectedIndex < _lb.Items.Count )
				return (PrintKarteSiteUnitCollection)_lb.Items[ _lb.SelectedIndex ];

			return new PrintKarteSiteUnitCollection();
		}

		/// <summary>
		/// The label has no text of its own, so this paint handler draws both column headings using
		/// the same 300-pixel split as the list items.
		/// </summary>
		private void _laList_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Brush fb = new SolidBrush( this.ForeColor );

			RectangleF rc = _laList.ClientRectangle;
			rc.Width = 300;
			StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
			sf.Alignment = StringAlignment.Near;
			sf.LineAlignment = StringAlignment.Center;

			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			e.Graphics.DrawString( "部位・傷病名", this.Font, fb, rc, sf);

			rc.X += rc.Width;
			rc.Width = _laList.ClientRectangle.Width- 300;
			e.Graphics.DrawString( "開始日", this.Font, fb, rc, sf);

			fb.Dispose();
			sf.Dispose();
		}
	}
}
