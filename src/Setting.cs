/*
 * Holds every user option together with its default, plus nested objects for clinic settings,
 * print offsets and hidden hints. A fresh instance already carries the defaults. XmlSerializer
 * builds the object through the parameterless constructor before it sets properties, so any option
 * missing from the stored file keeps its initializer value. GetPrintFont and IsHagakiReceipt
 * derive values from the stored strings, and OffsetItemList grows on demand as offsets are asked
 * for.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// The application's options (Global.Setting). Global.Load and Global.Save keep it in
	/// FileName.Setting through XmlSerializer, so every member is a public read/write property.
	/// </summary>
	[Serializable]
	public class Setting
	{
		/// <summary>
		/// The nested objects start non-null, so a Setting that was never loaded still has a
		/// clinic, an offset list and a hint list; only a setter can replace them.
		/// </summary>
		private ClinicSetting _clinic = new ClinicSetting();
		private MedicineRecordBaseCollection _oActDefault = new MedicineRecordBaseCollection();
		private OffsetItemList _offsetList = new OffsetItemList();
		private HintSetting _hint = new HintSetting();

		/// <summary>
		/// XmlSerializer needs this public parameterless constructor; the field initializers supply
		/// the defaults.
		/// </summary>
		public Setting()
		{
		}

		/// <summary>医療機関の施設基準と行為の設定</summary>
		public ClinicSetting Clinic { get { return this._clinic; } set { this._clinic = value; } }
		/// <summary>前回選んだ OA カートリッジ</summary>
		public MedicineRecordBaseCollection OActDefault { get { return this._oActDefault; } set { this._oActDefault = value; } }
		/// <summary>帳票ごとの印刷位置の補正</summary>
		public OffsetItemList OffsetList { get { return this._offsetList; } set { this._offsetList = value; } }
		/// <summary>「今後表示しない」ヒント</summary>
		public HintSetting Hint { get { return this._hint; } set { this._hint = value; } }

		// 表示
		// タブ位置 (OptionForm のコンボの並び順)
		private TabAlignment _eTabAlignment = TabAlignment.Top;
		public TabAlignment TabAlignment { get { return this._eTabAlignment; } set { this._eTabAlignment = value; } }
		// 情報ペイン
		private bool _bShowPane = true;
		/// <summary>
		/// The master pane switch and the three per-pane switches are stored separately, and all of
		/// them start on.
		/// </summary>
		public bool ShowPane { get { return this._bShowPane; } set { this._bShowPane = value; } }
		private bool _bShowDiseasePane = true;
		public bool ShowDiseasePane { get { return this._bShowDiseasePane; } set { this._bShowDiseasePane = value; } }
		private bool _bShowHouseCallPane = true;
		public bool ShowHouseCallPane { get { return this._bShowHouseCallPane; } set { this._bShowHouseCallPane = value; } }
		private bool _bShowNotesPane = true;
		public bool ShowNotesPane { get { return this._bShowNotesPane; } set { this._bShowNotesPane = value; } }
		// 2号カルテの行番号
		private bool _bShowLineNumber = false;
		public bool ShowLineNumber { get { return this._bShowLineNumber; } set { this._bShowLineNumber = value; } }
		// 画面上のエラー表示
		private bool _bShowError = true;
		public bool ShowError { get { return this._bShowError; } set { this._bShowError = value; } }
		// 2号カルテペインのツールチップ
		private bool _bActivateToolTip = true;
		public bool ActivateToolTip { get { return this._bActivateToolTip; } set { this._bActivateToolTip = value; } }
		// コメントペイン
		private bool _bCommentPane = true;
		public bool CommentPane { get { return this._bCommentPane; } set { this._bCommentPane = value; } }
		// 右ペインの幅 (px)
		private int _iOperationCenterWidth = 430;
		public int OperationCenterWidth { get { return this._iOperationCenterWidth; } set { this._iOperationCenterWidth = value; } }
		// 画面色: 社保本人, 社保家族, 国保本人, 国保家族, その他 (黒/赤/青/緑/黄)
		private int _iGlobalColorIndex1 = 0;
		/// <summary>
		/// Each of the five colour values is an index into the colour list above, so 0 is black and
		/// 4 is yellow; no range check is made here.
		/// </summary>
		public int GlobalColorIndex1 { get { return this._iGlobalColorIndex1; } set { this._iGlobalColorIndex1 = value; } }
		private int _iGlobalColorIndex2 = 0;
		public int GlobalColorIndex2 { get { return this._iGlobalColorIndex2; } set { this._iGlobalColorIndex2 = value; } }
		private int _iGlobalColorIndex3 = 0;
		public int GlobalColorIndex3 { get { return this._iGlobalColorIndex3; } set { this._iGlobalColorIndex3 = value; } }
		private int _iGlobalColorIndex4 = 0;
		public int GlobalColorIndex4 { get { return this._iGlobalColorIndex4; } set { this._iGlobalColorIndex4 = value; } }
		private int _iDefaultGlobalColorIndex = 0;
		public int DefaultGlobalColorIndex { get { return this._iDefaultGlobalColorIndex; } set { this._iDefaultGlobalColorIndex = value; } }
		// レセプトプレビューの枠 (0 黒, 1 グレー) と文字 (0 黒, 1 赤, 2 青)
		private int _iRezeptFrameColor = 0;
		/// <summary>
		/// The two ranges differ: the frame takes 0 or 1 and the text takes 0 to 2, and both
		/// default to black.
		/// </summary>
		public int RezeptFrameColor { get { return this._iRezeptFrameColor; } set { this._iRezeptFrameColor = value; } }
		private int _iRezeptTextColor = 0;
		public int RezeptTextColor { get { return this._iRezeptTextColor; } set { this._iRezeptTextColor = value; } }
		// フリガナの入力
		private PhoneticStringType _ePhoneticStringType = PhoneticStringType.Katakana;
		public PhoneticStringType PhoneticStringType { get { return this._ePhoneticStringType; } set { this._ePhoneticStringType = value; } }
		// 表示する処置名
		private MasterName _eTreatmentName = MasterName.Karte;
		public MasterName TreatmentName { get { return this._eTreatmentName; } set { this._eTreatmentName = value; } }
		// 診療
		// 一般歯科
		private bool _bGeneralClinic = true;
		/// <summary>
		/// GeneralClinic and Orthodontic are independent flags, so both may be on or both off at
		/// once; nothing here keeps one of them set.
		/// </summary>
		public bool GeneralClinic { get { return this._bGeneralClinic; } set { this._bGeneralClinic = value; } }
		// 保険矯正
		private bool _bOrthodontic = false;
		public bool Orthodontic { get { return this._bOrthodontic; } set { this._bOrthodontic = value; } }
		// 基本診療料を算定しない
		private bool _bIgnoreBasicFee = false;
		public bool IgnoreBasicFee { get { return this._bIgnoreBasicFee; } set { this._bIgnoreBasicFee = value; } }
		// 直接入力で行為の制約を無視する
		private bool _bIgnoreActivity = false;
		public bool IgnoreActivity { get { return this._bIgnoreActivity; } set { this._bIgnoreActivity = value; } }
		// 保険切り替え時に移行後の保険の実際の開始日を使う
		private bool _bApplyRealFirstDate = false;
		public bool ApplyRealFirstDate { get { return this._bApplyRealFirstDate; } set { this._bApplyRealFirstDate = value; } }
		// 新しい精密検査を4点法にする
		private bool _bBOP4 = false;
		public bool BOP4 { get { return this._bBOP4; } set { this._bBOP4 = value; } }
		// 訪問診療時間 (分)
		private int _iHouseCallTreatmentPeriod = 30;
		public int HouseCallTreatmentPeriod { get { return this._iHouseCallTreatmentPeriod; } set { this._iHouseCallTreatmentPeriod = value; } }
		// 鉤の材料 (HookBarForm のコンボ)
		private int _iHookMaterial = 0;
		/// <summary>
		/// Holds the combo's selected index rather than a material name, so 0 means the combo's
		/// first entry.
		/// </summary>
		public int HookMaterial { get { return this._iHookMaterial; } set { this._iHookMaterial = value; } }
		// OA の選択を省略する
		private bool _bHideOActDialog = false;
		public bool HideOActDialog { get { return this._bHideOActDialog; } set { this._bHideOActDialog = value; } }
		// 行為の後でコメント, 所見, 主訴, 予定の入力を促す
		private bool _bEncourageComment = false;
		/// <summary>
		/// The four prompt flags are independent and all start off, so nothing is prompted until
		/// the user turns one on.
		/// </summary>
		public bool EncourageComment { get { return this._bEncourageComment; } set { this._bEncourageComment = value; } }
		private bool _bEncourageImpression = false;
		public bool EncourageImpression { get { return this._bEncourageImpression; } set { this._bEncourageImpression = value; } }
		private bool _bEncourageObjective = false;
		public bool EncourageObjective { get { return this._bEncourageObjective; } set { this._bEncourageObjective = value; } }
		private bool _bEncouragePlan = false;
		public bool EncouragePlan { get { return this._bEncouragePlan; } set { this._bEncouragePlan = value; } }
		// 会計
		// 消費税率
		private double _dTaxRate = 0.05;
		/// <summary>
		/// A fraction, not a percentage: 0.05 stands for 5 %, so 1,000 yen carries 50 yen of tax.
		/// </summary>
		public double TaxRate { get { return this._dTaxRate; } set { this._dTaxRate = value; } }
		// 内税
		private bool _bIncludeTax = false;
		/// <summary>
		/// False by default, so tax is counted on top of the price instead of inside it.
		/// </summary>
		public bool IncludeTax { get { return this._bIncludeTax; } set { this._bIncludeTax = value; } }
		private RoundType _eTaxRoundType = RoundType.Floor;
		/// <summary>
		/// Floor by default, so a fractional amount is dropped rather than rounded up.
		/// </summary>
		public RoundType TaxRoundType { get { return this._eTaxRoundType; } set { this._eTaxRoundType = value; } }
		// 過不足金処理
		private bool _bUnmatchProcess = false;
		public bool UnmatchProcess { get { return this._bUnmatchProcess; } set { this._bUnmatchProcess = value; } }
		// 明細書を印刷する (Clinic.AllowDetailedReceipt のときだけ)
		private bool _bDetailReceipt = false;
		public bool DetailReceipt { get { return this._bDetailReceipt; } set { this._bDetailReceipt = value; } }
		// 簡易領収書の用紙: "はがき" または "A5"
		private string _strReceiptPaperSize = "はがき";
		public string ReceiptPaperSize { get { return this._strReceiptPaperSize; } set { this._strReceiptPaperSize = value; } }
		// 印刷
		// カルテ印刷のメニュー
		private bool _bAllowKartePrint = true;
		public bool AllowKartePrint { get { return this._bAllowKartePrint; } set { this._bAllowKartePrint = value; } }
		// B5 カルテ (既定は A4)
		private bool _bIsB5Karte = false;
		/// <summary>
		/// RenderPrint reads this flag to fit 25 chart lines on a B5 page and 29 on an A4 page.
		/// </summary>
		public bool IsB5Karte { get { return this._bIsB5Karte; } set { this._bIsB5Karte = value; } }
		// 2号カルテの追記印刷
		private bool _bAddModePrint = false;
		public bool AddModePrint { get { return this._bAddModePrint; } set { this._bAddModePrint = value; } }
		// 次のカルテ用紙のセットを促す
		private bool _bShowPrompt = true;
		/// <summary>
		/// On by default, so the user is asked to load the next sheet unless this is turned off.
		/// </summary>
		public bool ShowPrompt { get { return this._bShowPrompt; } set { this._bShowPrompt = value; } }
		// 2号カルテ印刷: 枠, 拡張枠, 内容
		private bool _bOverlay = false;
		public bool Overlay { get { return this._bOverlay; } set { this._bOverlay = value; } }
		private bool _bOverlay2 = false;
		public bool Overlay2 { get { return this._bOverlay2; } set { this._bOverlay2 = value; } }
		private bool _bPrintContents = true;
		public bool PrintContents { get { return this._bPrintContents; } set { this._bPrintContents = value; } }
		// 国保・退職者のレセプトに生年月日を印刷する
		private bool _bPrintBirthday = false;
		public bool PrintBirthday { get { return this._bPrintBirthday; } set { this._bPrintBirthday = value; } }
		// レセプトに印刷順を印刷する
		private bool _bPrintOrder = false;
		public bool PrintOrder { get { return this._bPrintOrder; } set { this._bPrintOrder = value; } }
		// レセプトに患者負担額を1円単位で印刷する
		private bool _bPrintShareDetail = false;
		public bool PrintShareDetail { get { return this._bPrintShareDetail; } set { this._bPrintShareDetail = value; } }
		// 一覧・帳票の印刷フォント
		private string _strPrintFontName = "ＭＳ ゴシック";
		public string PrintFontName { get { return this._strPrintFontName; } set { this._strPrintFontName = value; } }
		/// <summary>
		/// The size is in points, because the Font constructor used in GetPrintFont takes its size
		/// in points by default; the default is 10 points in the default face.
		/// </summary>
		private float _fPrintFontPoint = 10F;
		public float PrintFontPoint { get { return this._fPrintFontPoint; } set { this._fPrintFontPoint = value; } }
		// その他
		// 管理者パスワード ("" は未設定)
		private string _strPassword = "";
		public string Password { get { return this._strPassword; } set { this._strPassword = value; } }
		// 添付文書のフォルダ ("" はマイドキュメント)
		private string _strDocPath = "";
		public string DocPath { get { return this._strDocPath; } set { this._strDocPath = value; } }
		// CSV 出力のフォルダ ("" はマイドキュメント)
		private string _strExportDefaultPath = "";
		public string ExportDefaultPath { get { return this._strExportDefaultPath; } set { this._strExportDefaultPath = value; } }
		// 帳票ごとのプリンター名 ((int)PrinterDocumentType の順、"" は既定のプリンター; PreferPrinters)
		private string[] _rgstrPrinterNames = new string[0];
		/// <summary>
		/// Starts as an empty array, not null; a document type whose index lies past the end of the
		/// array has no stored name.
		/// </summary>
		public string[] PrinterNames { get { return this._rgstrPrinterNames; } set { this._rgstrPrinterNames = value; } }

		/// <summary>
		/// Builds a new Font from the two stored values on every call, so the caller owns it and
		/// should dispose it. Changing the settings later does not affect fonts already returned.
		/// </summary>
		public Font GetPrintFont()
		{
			return new Font(this._strPrintFontName, this._fPrintFontPoint);
		}

		/// <summary>
		/// Only the exact text "はがき" gives true; "A5" or any other string gives false.
		/// </summary>
		public bool IsHagakiReceipt()
		{
			return this._strReceiptPaperSize == "はがき";
		}

		/// <summary>
		/// Print offsets stored in OffsetType order, one item per value.
		/// </summary>
		[Serializable]
		public class OffsetItemList : System.Collections.CollectionBase
		{
			/// <summary>
			/// Read-only and not checked against OffsetType, so an index at or past Count throws.
			/// GetOffsetItem avoids this by growing the list first.
			/// </summary>
			public OffsetItem this[int index]
			{
				get { return (OffsetItem)List[index]; }
			}

			/// <summary>
			/// XmlSerializer fills a collection through a public Add method and reads it through
			/// the int indexer, so both must keep these signatures.
			/// </summary>
			public void Add(OffsetItem oi)
			{
				List.Add(oi);
			}

			/// <summary>
			/// Items not stored yet are added with no offset, so the list grows up to ot.
			/// </summary>
			public OffsetItem GetOffsetItem(OffsetType ot)
			{
				// Example: with two items stored and ot equal to 4, the loop adds three default
				// items (indexes 2, 3 and 4) and returns the last one. The list never shrinks, so
				// earlier offsets keep their positions.
				while (List.Count <= (int)ot)
				{
					List.Add(new OffsetItem());
				}
				return this[(int)ot];
			}
		}

		/// <summary>
		/// The names of the hints the user chose not to see again.
		/// </summary>
		[Serializable]
		public class HintSetting
		{
			/// <summary>
			/// Names are kept as plain strings; nothing here stops the same name from being added
			/// twice.
			/// </summary>
			private List<string> _hidden = new List<string>();
			public List<string> Hidden { get { return this._hidden; } set { this._hidden = value; } }

			public void Reset()
			{
				// Clears the list in place, so anyone holding the list from Hidden sees it
				// emptied, and every hint shows again.
				this._hidden.Clear();
			}
		}
	}
}
