/*
 * Holds clinic-wide switches and numbers as properties over private fields, each with its default
 * set at the field. The class is serializable, so these fields are what gets saved with the
 * settings. It has no logic: callers read and write the properties directly, and no value is
 * range-checked.
 */
using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// Clinic facility standards and activity options (Global.Setting.Clinic), saved with Setting.
	/// </summary>
	[Serializable]
	public class ClinicSetting
	{
		/// <summary>
		/// The empty constructor leaves every field at its initializer, so a new instance carries
		/// the defaults shown below.
		/// </summary>
		public ClinicSetting()
		{
		}

		// 施設基準 (OptionForm)
		// 補綴物維持管理
		private bool _bProsthesisManagement = false;
		/// <summary>
		/// Starts off; a new setting turns on no facility standard until it is set.
		/// </summary>
		public bool ProsthesisManagement { get { return this._bProsthesisManagement; } set { this._bProsthesisManagement = value; } }
		// 後期高齢者在宅療養口腔機能管理料
		private bool _bR1 = false;
		public bool R1 { get { return this._bR1; } set { this._bR1 = value; } }
		// 歯科外来診療環境体制加算
		private bool _bR2 = false;
		public bool R2 { get { return this._bR2; } set { this._bR2 = value; } }
		// GTR
		private bool _bR3 = false;
		public bool R3 { get { return this._bR3; } set { this._bR3 = value; } }
		// う蝕歯無痛的窩洞形成加算
		private bool _bR4 = false;
		public bool R4 { get { return this._bR4; } set { this._bR4 = value; } }
		// 歯科治療総合医療管理料
		private bool _bR5 = false;
		public bool R5 { get { return this._bR5; } set { this._bR5 = value; } }
		// 在宅患者歯科治療総合医療管理料
		private bool _bR6 = false;
		public bool R6 { get { return this._bR6; } set { this._bR6 = value; } }
		// 院内投薬
		private bool _bAllowMedicine = true;
		/// <summary>
		/// The three medicine options start on, so in-house medicine, specified medicine and
		/// prescriptions are allowed until turned off.
		/// </summary>
		public bool AllowMedicine { get { return this._bAllowMedicine; } set { this._bAllowMedicine = value; } }
		// 特定薬剤
		private bool _bAllowSpecifiedMedicine = true;
		public bool AllowSpecifiedMedicine { get { return this._bAllowSpecifiedMedicine; } set { this._bAllowSpecifiedMedicine = value; } }
		// 処方せん
		private bool _bAllowPrescription = true;
		public bool AllowPrescription { get { return this._bAllowPrescription; } set { this._bAllowPrescription = value; } }
		// 明細書発行体制等加算
		private bool _bAllowDetailedReceipt = false;
		/// <summary>
		/// Starts off, as does Labo below.
		/// </summary>
		public bool AllowDetailedReceipt { get { return this._bAllowDetailedReceipt; } set { this._bAllowDetailedReceipt = value; } }
		// 歯科技工加算
		private bool _bLabo = false;
		public bool Labo { get { return this._bLabo; } set { this._bLabo = value; } }
		// 加温 (11月から4月)
		private bool _bAllowHeatingFee = false;
		/// <summary>
		/// Only the flag is stored; this class checks no month window.
		/// </summary>
		public bool AllowHeatingFee { get { return this._bAllowHeatingFee; } set { this._bAllowHeatingFee = value; } }
		// P 特定薬剤
		private bool _bAllowPMedicine = true;
		/// <summary>
		/// Starts on, unlike the gas option that follows.
		/// </summary>
		public bool AllowPMedicine { get { return this._bAllowPMedicine; } set { this._bAllowPMedicine = value; } }
		// 笑気
		private bool _bAllowGas = false;
		public bool AllowGas { get { return this._bAllowGas; } set { this._bAllowGas = value; } }
		// 領収書に点数で印刷する
		private bool _bPrintScore = false;
		/// <summary>
		/// Starts off.
		/// </summary>
		public bool PrintScore { get { return this._bPrintScore; } set { this._bPrintScore = value; } }
		// 新しい患者コード: 最大値 + Step, 患者がなければ Seed
		private int _iSeed = 1;
		/// <summary>
		/// Seed and Step both default to 1. Under the rule above, an empty patient list starts at
		/// 1, and a highest code of 120 gives 121.
		/// </summary>
		public int Seed { get { return this._iSeed; } set { this._iSeed = value; } }
		private int _iStep = 1;
		public int Step { get { return this._iStep; } set { this._iStep = value; } }
		// 未来院請求までの月数
		private int _iUnsetAfter = 3;
		/// <summary>
		/// Defaults to 3 months. A plain int is stored, so zero or a negative number is kept as
		/// set.
		/// </summary>
		public int UnsetAfter { get { return this._iUnsetAfter; } set { this._iUnsetAfter = value; } }
		// SRP 開始から RejectSRPAfter か月後を算定しない
		private bool _bRejectSRP = false;
		/// <summary>
		/// RejectSRP turns the rule on and RejectSRPAfter holds its month count, 6 by default; the
		/// count is kept even while the rule is off.
		/// </summary>
		public bool RejectSRP { get { return this._bRejectSRP; } set { this._bRejectSRP = value; } }
		private int _iRejectSRPAfter = 6;
		public int RejectSRPAfter { get { return this._iRejectSRPAfter; } set { this._iRejectSRPAfter = value; } }
		// 行為 (ActivitySettingForm)
		private PantomoType _ePantomoType = PantomoType.None;
		/// <summary>
		/// Starts at PantomoType.None.
		/// </summary>
		public PantomoType PantomoType { get { return this._ePantomoType; } set { this._ePantomoType = value; } }
		// X線フィルム
		private bool _bUseDentalTFilm = true;
		/// <summary>
		/// The three standard film types start allowed.
		/// </summary>
		public bool UseDentalTFilm { get { return this._bUseDentalTFilm; } set { this._bUseDentalTFilm = value; } }
		private bool _bUseBTFilm = true;
		public bool UseBTFilm { get { return this._bUseBTFilm; } set { this._bUseBTFilm = value; } }
		private bool _bUseWingFilm = true;
		public bool UseWingFilm { get { return this._bUseWingFilm; } set { this._bUseWingFilm = value; } }
		/// <summary>
		/// The two child film sizes and digital X-ray start off.
		/// </summary>
		private bool _bUseChildLarge = false;
		public bool UseChildLarge { get { return this._bUseChildLarge; } set { this._bUseChildLarge = value; } }
		private bool _bUseChildSmall = false;
		public bool UseChildSmall { get { return this._bUseChildSmall; } set { this._bUseChildSmall = value; } }
		private bool _bUseDigitalXRay = false;
		public bool UseDigitalXRay { get { return this._bUseDigitalXRay; } set { this._bUseDigitalXRay = value; } }
		/// <summary>
		/// Starts off, as does each Default flag that follows.
		/// </summary>
		private bool _bXRayDefaultOff = false;
		public bool XRayDefaultOff { get { return this._bXRayDefaultOff; } set { this._bXRayDefaultOff = value; } }
		private bool _bDefaultCombinationImp = false;
		public bool DefaultCombinationImp { get { return this._bDefaultCombinationImp; } set { this._bDefaultCombinationImp = value; } }
		private bool _bDefaultProsthesisDiagnosis = false;
		public bool DefaultProsthesisDiagnosis { get { return this._bDefaultProsthesisDiagnosis; } set { this._bDefaultProsthesisDiagnosis = value; } }
		private bool _bDefaultHardResinTooth = false;
		public bool DefaultHardResinTooth { get { return this._bDefaultHardResinTooth; } set { this._bDefaultHardResinTooth = value; } }
		/// <summary>
		/// EnsureDental and AllowDental1x both start off.
		/// </summary>
		private bool _bEnsureDental = false;
		public bool EnsureDental { get { return this._bEnsureDental; } set { this._bEnsureDental = value; } }
		private bool _bAllowDental1x = false;
		public bool AllowDental1x { get { return this._bAllowDental1x; } set { this._bAllowDental1x = value; } }
		// 急性対応加算
		private bool _bAcuteResponse = false;
		/// <summary>
		/// Starts off.
		/// </summary>
		public bool AcuteResponse { get { return this._bAcuteResponse; } set { this._bAcuteResponse = value; } }
		// 訪問歯科衛生指導
		private bool _bHouseCallHygienistAssist = false;
		/// <summary>
		/// Each of the four house-call options starts off.
		/// </summary>
		public bool HouseCallHygienistAssist { get { return this._bHouseCallHygienistAssist; } set { this._bHouseCallHygienistAssist = value; } }
		private bool _bHouseCallHygienist = false;
		public bool HouseCallHygienist { get { return this._bHouseCallHygienist; } set { this._bHouseCallHygienist = value; } }
		private bool _bHouseCallHygienistComment = false;
		public bool HouseCallHygienistComment { get { return this._bHouseCallHygienistComment; } set { this._bHouseCallHygienistComment = value; } }
		private bool _bHouseCallMaintenance = false;
		public bool HouseCallMaintenance { get { return this._bHouseCallMaintenance; } set { this._bHouseCallMaintenance = value; } }
		/// <summary>
		/// Engine and Turbine both start on.
		/// </summary>
		private bool _bEngine = true;
		public bool Engine { get { return this._bEngine; } set { this._bEngine = value; } }
		private bool _bTurbine = true;
		public bool Turbine { get { return this._bTurbine; } set { this._bTurbine = value; } }
		// 歯科疾患管理料
		private bool _bConsultancyFee = true;
		/// <summary>
		/// Starts on.
		/// </summary>
		public bool ConsultancyFee { get { return this._bConsultancyFee; } set { this._bConsultancyFee = value; } }
		// 実地指導 (103, 104)
		private bool _bHygienist = true;
		/// <summary>
		/// Hygienist starts on and Hygienist2 starts off.
		/// </summary>
		public bool Hygienist { get { return this._bHygienist; } set { this._bHygienist = value; } }
		private bool _bHygienist2 = false;
		public bool Hygienist2 { get { return this._bHygienist2; } set { this._bHygienist2 = value; } }
		// 初診で PMTC の前回日をリセットする
		private bool _bResetPMTCDate = false;
		/// <summary>
		/// Starts off.
		/// </summary>
		public bool ResetPMTCDate { get { return this._bResetPMTCDate; } set { this._bResetPMTCDate = value; } }
	}
}
