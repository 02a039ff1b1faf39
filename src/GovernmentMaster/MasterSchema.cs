/*
 * Defines, as static data, the field layouts of six master record types, each built once as a
 * MasterBase from an ordered array of RecordDef rows. Every row pairs a key from a per-master
 * field enum with a Japanese display label, a character class (RecordMode), a width, and a
 * RecordFormat of Fixed or Variable. The six public read-only properties hand these prebuilt
 * MasterBase values to callers, and nothing in this class parses or checks data itself. C# runs
 * the static field initializers before any of these fields is first read, so callers only need to
 * read a property. Editing a row changes the layout that every consumer of that property receives,
 * so keys, widths and modes should be kept consistent across masters that share a field.
 */
using System;

namespace GarreRen.AllaRa.GovernmentMaster {
    /// <summary>
    /// 厚生労働省マスター項目定義
    /// 200710改定
    /// </summary>
    public static class MasterSchema {
        #region 各マスタ定義属性
        /// <summary>
        /// Each of the six getters returns its private field unchanged, with no setter. Nothing in
        /// this class assigns the fields after their initializers, so each property always yields
        /// the value built during static initialization. The pairing is DiseaseMaster to _dm,
        /// TreatmentMaster to _tm, MedicalTreatmentMaster to _mtm, MedicineMaster to _mm,
        /// EquipmentMaster to _em and RuleMaster to _rm. Because the properties are the only public
        /// path to these layouts, renaming or removing one breaks every caller that reads it.
        /// Callers get a MasterBase and depend on the RecordDef array passed to its constructor in
        /// the matching field below.
        /// </summary>
        public static MasterBase DiseaseMaster { get { return _dm; } }
        public static MasterBase TreatmentMaster { get { return _tm; } }
        public static MasterBase MedicalTreatmentMaster { get { return _mtm; } }
        public static MasterBase MedicineMaster { get { return _mm; } }
        public static MasterBase EquipmentMaster { get { return _em; } }
        public static MasterBase RuleMaster { get { return _rm; } }

        #region マスタ定義
        #region 傷病名
        /// <summary>
        /// Layout for the disease-name master. As in all six masters, the first row is keyed by the
        /// enum's Min member rather than a named field, labelled 変更区分, one digit, Numeric and
        /// Fixed. Most Kanji text rows come right after a two-digit Numeric Variable row labelled
        /// 有効桁数: NameLength before the 60-wide Name, and ShortNameLength before the 40-wide
        /// ShortName. DentalShortNameLength comes after DentalShortName instead. The three date
        /// rows (収載, 変更, 廃止年月日) are eight digits Fixed, which fits a four-digit year plus two-digit
        /// month and day. Most *Change rows are one digit, but TransitionCodeChange is eight
        /// digits, the same width as ManageNumber rather than the seven-digit TransitionCode.
        /// </summary>
        private static MasterBase _dm = new MasterBase(
            new RecordDef[]{
                new RecordDef( DiseaseField.Min,						"変更区分",					RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.MasterType,				"マスター種別",				RecordMode.AlphaNumeric,		1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.DiseaseCode,				"傷病名コード",				RecordMode.Numeric,				7, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.TransitionCode,			"移行先コード",				RecordMode.Numeric,				7, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.NameLength,				"基本名称有効桁数",			RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( DiseaseField.Name,						"基本名称",					RecordMode.Kanji,				60, RecordFormat.Variable ),
                new RecordDef( DiseaseField.ShortNameLength,			"省略名称有効桁数",			RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( DiseaseField.ShortName,				"省略名称",					RecordMode.Kanji,				40, RecordFormat.Variable ),
                new RecordDef( DiseaseField.KanaNameLength,			"カナ有効桁数",				RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( DiseaseField.KanaName,					"カナ名称",					RecordMode.Kanji,				100, RecordFormat.Variable ),
                new RecordDef( DiseaseField.ManageNumber,				"病名管理番号",				RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.Selection,				"採択区分",					RecordMode.AlphaNumeric,		1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.ExchangeCode,				"病名変換用コード",			RecordMode.AlphaNumeric,		4, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.IDC101,					"IDC-10-1",					RecordMode.AlphaNumeric,		5, RecordFormat.Variable ),
                new RecordDef( DiseaseField.IDC102,					"IDC-10-2",					RecordMode.AlphaNumeric,		5, RecordFormat.Variable ),
                new RecordDef( DiseaseField.Reserve1,					"予備1",						RecordMode.AlphaNumeric,		5, RecordFormat.Variable ),
                new RecordDef( DiseaseField.Reserve2,					"予備2",						RecordMode.AlphaNumeric,		5, RecordFormat.Variable ),
                new RecordDef( DiseaseField.Reserve3,					"予備3",						RecordMode.AlphaNumeric,		5, RecordFormat.Variable ),
                new RecordDef( DiseaseField.IndividualUse,			"単独使用禁止区分",			RecordMode.Numeric,				2, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.InsuranceUse,				"保険請求外区分",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.SpecialDiseaseUse,		"特定疾患等対象区分",		RecordMode.Numeric,				2, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.RegisterDate,				"収載年月日",					RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.ChangeDate,				"変更年月日",					RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.AbolishDate,				"廃止年月日",					RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.NameChange,				"傷病名基本名称変更情報",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.ShortNameChange,			"傷病名省略名称変更情報",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.KanaNameChange,			"傷病名カナ名称変更情報",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.SelectionChange,			"採択区分変更情報",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.ExchangeCodeChange,		"病名変換用コード変更情報",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.IDC101Change,				"IDC-10-1変更情報",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.IDC102Change,				"IDC-10-2変更情報",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.DentalShortNameChange,	"歯科傷病名略称変更情報",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.Reserve4,					"予備4",						RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.Reserve5,					"予備5",						RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.IndividualUseChange,		"単独使用禁止区分変更情報",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.InsuranceUseChange,		"保険請求外区分変更情報",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.SpecialDiseaseUseChange,	"特定疾患等対象区分変更情報",RecordMode.Numeric,			1, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.TransitionCodeChange,		"移行先病名管理番号変更情報",RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.DentalShortName,			"歯科傷病名省略名称",		RecordMode.Kanji,					40, RecordFormat.Variable ),
                new RecordDef( DiseaseField.Reserve6,					"予備6",						RecordMode.AlphaNumeric,		10, RecordFormat.Variable ),
                new RecordDef( DiseaseField.Reserve7,					"予備7",						RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.DentalShortNameLength,	"歯科傷病名省略名称桁数",	RecordMode.Numeric,					2, RecordFormat.Variable ),
                new RecordDef( DiseaseField.Reserve8,					"予備8",						RecordMode.Numeric,				2, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.Reserve9,					"予備9",						RecordMode.Numeric,				2, RecordFormat.Fixed ),
                new RecordDef( DiseaseField.Reserve10,				"予備10",						RecordMode.Numeric,				2, RecordFormat.Fixed )
            }
        );
        #endregion
        #region 診療行為
        /// <summary>
        /// Layout for the treatment master. TreatmentCode is nine digits Fixed, the same width used
        /// for treatment codes in _mtm. The public-number reference is split across four rows:
        /// PublicDivision is 1 AlphaNumeric, and the number, branch and item rows are 3, 2 and 2
        /// Numeric, which gives 8 characters in total. Name (Kanji, 200) and ShortName (Kanji, 64)
        /// have no preceding length rows here, unlike _mtm and _dm. Each score is stored as a
        /// one-digit Fixed type followed by a 10-wide Variable value, for both the current
        /// ValueType/Value pair and the OldValueType/OldValue pair. FacilitiesCode1 to
        /// FacilitiesCode10 are four digits wide, while the matching 施設基準 rows in _mtm are three.
        /// </summary>
        private static MasterBase _tm = new MasterBase(
            new RecordDef[]{
                new RecordDef( TreatmentField.Min,						"変更区分",					RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.MasterType,				"マスター種別",				RecordMode.AlphaNumeric,		1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.TreatmentCode,			"診療行為コード",			RecordMode.Numeric,				9, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.PublicDivision,			"公示番号区分",				RecordMode.AlphaNumeric,		1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.PublicDivisionNumber,	"公示番号区分番号",			RecordMode.Numeric,				3, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.PublicBranchNumber,		"公示番号枝番",				RecordMode.Numeric,				2, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.PublicItemNumber,		"公示番号項番",				RecordMode.Numeric,				2, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.AdditionalCode,			"加算コード",				RecordMode.AlphaNumeric,		5, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.Name,					"基本名称",					RecordMode.Kanji,				200, RecordFormat.Variable ),
                new RecordDef( TreatmentField.ShortName,				"省略名称",					RecordMode.Kanji,				64, RecordFormat.Variable ),
                new RecordDef( TreatmentField.ValueType,				"点数等種別",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.Value,					"点数等",						RecordMode.Numeric,				10, RecordFormat.Variable ),
                new RecordDef( TreatmentField.OldValueType,			"旧点数等種別",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.OldValue,				"旧点数等",					RecordMode.Numeric,				10, RecordFormat.Variable ),
                new RecordDef( TreatmentField.InHospital,				"入院適用区分",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.Geriatrics,				"後期高齢者医療適用区分",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.Reserve1,				"予備1",						RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( TreatmentField.OfficeDivision,			"病院・診療所区分",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.Reserve2,				"予備2",						RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( TreatmentField.Reserve3,				"予備3",						RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( TreatmentField.HospitalCharge,			"入院基本料区分",			RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( TreatmentField.Locale,					"地域加算",					RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.DiseaseDivision,		"傷病名関連区分",			RecordMode.Numeric,				2, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.MedicineDivision,		"医薬品関連区分",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.BedDivision,			"病床数区分",					RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.Register,				"届出",						RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( TreatmentField.NoAppear,				"未来院",						RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.ShortStayOpe,			"短期滞在手術",				RecordMode.Numeric,				1, RecordFormat.Variable ),
                new RecordDef( TreatmentField.SpecialComment,			"特記事項",					RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.ExaminationDivision,	"検査等実施判断区分",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.ExaminationGroup,		"検査等実施判断グループ区分",RecordMode.Numeric,			2, RecordFormat.Variable ),
                new RecordDef( TreatmentField.GradualDivision,		"逓減対象区分",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.GroupGradualDivision,	"包括逓減区分",				RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( TreatmentField.FacilitiesDivision,		"基準適合区分",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.FacilitiesCode,			"対象施設基準",				RecordMode.Numeric,				4, RecordFormat.Variable ),
                new RecordDef( TreatmentField.FacilitiesCode1,		"施設基準コード1",			RecordMode.Numeric,				4, RecordFormat.Variable ),
                new RecordDef( TreatmentField.FacilitiesCode2,		"施設基準コード2",			RecordMode.Numeric,				4, RecordFormat.Variable ),
                new RecordDef( TreatmentField.FacilitiesCode3,		"施設基準コード3",			RecordMode.Numeric,				4, RecordFormat.Variable ),
                new RecordDef( TreatmentField.FacilitiesCode4,		"施設基準コード4",			RecordMode.Numeric,				4, RecordFormat.Variable ),
                new RecordDef( TreatmentField.FacilitiesCode5,		"施設基準コード5",			RecordMode.Numeric,				4, RecordFormat.Variable ),
                new RecordDef( TreatmentField.FacilitiesCode6,		"施設基準コード6",			RecordMode.Numeric,				4, RecordFormat.Variable ),
                new RecordDef( TreatmentField.FacilitiesCode7,		"施設基準コード7",			RecordMode.Numeric,				4, RecordFormat.Variable ),
                new RecordDef( TreatmentField.FacilitiesCode8,		"施設基準コード8",			RecordMode.Numeric,				4, RecordFormat.Variable ),
                new RecordDef( TreatmentField.FacilitiesCode9,		"施設基準コード9",			RecordMode.Numeric,				4, RecordFormat.Variable ),
                new RecordDef( TreatmentField.FacilitiesCode10,		"施設基準コード10",			RecordMode.Numeric,				4, RecordFormat.Variable ),
                new RecordDef( TreatmentField.RuleAdditionalGroup,	"通則加算グループ",			RecordMode.AlphaNumeric,		4, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.BasicAdditionalGroup,	"基本加算グループ",			RecordMode.AlphaNumeric,		4, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.NoteAdditionalGroup,	"注加算グループ",			RecordMode.AlphaNumeric,		4, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.MaterialAdditionalGroup,"手技・材料加算グループ",RecordMode.AlphaNumeric,		4, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.LimitNumberTable,		"算定回数限度テーブル関連識別",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.NotchTable,				"きざみテーブル関連識別",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.AgeTable,				"年齢制限テーブル関連識別",RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.ConditionTable,			"併算定背反テーブル関連識別",RecordMode.Numeric,			1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.DayTable,				"実日数テーブル関連識別",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.Reserve4,				"予備4",						RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( TreatmentField.Reserve5,				"予備5",						RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( TreatmentField.ChangeDate,				"変更年月日",					RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.AbolishDate,			"廃止年月日",					RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( TreatmentField.Reserve6,				"予備6",						RecordMode.Numeric,				10, RecordFormat.Variable ),
                new RecordDef( TreatmentField.Reserve7,				"予備7",						RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( TreatmentField.Reserve8,				"予備8",						RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( TreatmentField.Reserve9,				"予備9",						RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( TreatmentField.Reserve10,				"予備10",						RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( TreatmentField.PublicationOrderNumber,	"公表順序番号",			RecordMode.Numeric,				9, RecordFormat.Variable )
            }
        );
        #endregion
        #region 医科診療行為
        /// <summary>
        /// Layout for the medical-treatment master. It shares its first three rows with _tm (Min,
        /// MasterType, and a nine-digit Fixed TreatmentCode) and then diverges. Most later rows are
        /// keyed U20 through U112, and the label is the only place in this file that names their
        /// meaning. Named members sit among the U keys in these places: Reserve1, DPCID and
        /// OfficeDivision before U20; OldValueType, OldValue, KanjiNameChangeID and
        /// KanaNameChangeID between U56 and U61; AllowDental between U83 and U85; and ChangeDate,
        /// AbolishDate and PublicationOrderNumber between U86 and U90. Any lookup must use these
        /// exact keys. ShortName (Kanji, 64) and ShortKanaName (AlphaNumericKana, 20) each come
        /// after a two-digit length row.
        /// </summary>
        private static MasterBase _mtm = new MasterBase(
            new RecordDef[]{
                new RecordDef( MedicalTreatmentField.Min,						"変更区分",					RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.MasterType,				"マスター種別",				RecordMode.AlphaNumeric,		1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.TreatmentCode,			"診療行為コード",			RecordMode.Numeric,				9, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.ShortNameLength,			"省略漢字有効桁数",				RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.ShortName,				"省略名称",					RecordMode.Kanji,				64, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.ShortKanaNameLength,		"省略カナ有効桁数",			RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.ShortKanaName,			"省略カナ名称",				RecordMode.AlphaNumericKana,	20, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.DataStandardCode,			"データ規格コード",			RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.DataStandardNameLength,	"データ規格名漢字有効桁数",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.DataStandardName,			"データ規格名漢字名称",		RecordMode.Kanji,				12, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.ValueType,				"点数等種別",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.Value,					"点数等",					RecordMode.Numeric,				10, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.InHospital,				"入院適用区分",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.Geriatrics,				"後期高齢者医療適用区分",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.CalculationID,			"点数欄計算先識別",			RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.ComprehensiveExamine,		"包括対象検査",				RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.Reserve1,					"予備",						RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.DPCID,					"DPC適用区分",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.OfficeDivision,			"病院・診療所区分",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U20,						"画像等手術支援加算",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U21,						"医療観察法対象区分",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U22,						"看護加算",					RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U23,						"麻酔識別区分",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U24,						"入院基本料加算区分",		RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U25,						"傷病名関連区分",			RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U26,						"医学管理料",				RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U27,						"実日数",					RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U28,						"日数・回数",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U29,						"医薬品関連区分",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U30,						"きざみ値計算識別",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U31,						"きざみ値下限値",			RecordMode.Numeric,				8, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U32,						"きざみ値上限値",			RecordMode.Numeric,				8, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U33,						"きざみ値",					RecordMode.Numeric,				8, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U34,						"きざみ点数",				RecordMode.Numeric,				10, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U35,						"きざみ上下限エラー処理",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U36,						"きざみ上限回数",			RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U37,						"きざみ上限エラー処理",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U38,						"注加算コード",				RecordMode.Numeric,				4, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U39,						"注加算通番",				RecordMode.AlphaNumeric,		1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U40,						"通則年齢",					RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U41,						"下限年齢",					RecordMode.AlphaNumeric,		2, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U42,						"上限年齢",					RecordMode.AlphaNumeric,		2, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U43,						"時間外加算区分",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U44,						"基準適合識別適合区分",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U45,						"基準適合識別対象施設基準",	RecordMode.Numeric,				3, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U46,						"処置乳幼児加算区分",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U47,						"極低出生体重児加算区分",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U48,						"入院基本料等減算対象識別",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U49,						"ドナー分集計区分",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U50,						"検査等実施判断区分",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U51,						"検査等実施判断グループ区分",				RecordMode.Numeric,	2, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U52,						"逓減対象区分",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U53,						"脊髄誘発電位測定加算区分",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U54,						"頸部郭清術併設加算区分",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U55,						"自動縫合器加算区分",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U56,						"外来管理加算区分",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.OldValueType,				"旧点数等種別",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.OldValue,					"旧点数等",					RecordMode.Numeric,				10, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.KanjiNameChangeID,		"漢字名称変更区分",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.KanaNameChangeID,			"カナ名称変更区分",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U61,						"検体検査コメント",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U62,						"通則加算所定点数対象区分",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U63,						"包括逓減区分",				RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U64,						"超音波内視鏡加算区分",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U65,						"入院基本料区分",			RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U66,						"点数欄集計先識別",			RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U67,						"自動吻合器加算区分",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U68,						"告示等識別区分１",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U69,						"告示等識別区分２",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U70,						"地域加算",					RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U71,						"病床数区分",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U72,						"施設基準1",				RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U73,						"施設基準2",				RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U74,						"施設基準3",				RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U75,						"施設基準4",				RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U76,						"施設基準5",				RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U77,						"施設基準6",				RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U78,						"施設基準7",				RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U79,						"施設基準8",				RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U80,						"施設基準9",				RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U81,						"施設基準10",				RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U82,						"超音波擬固切開装置等加算区分",	RecordMode.Numeric,			1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U83,						"短期手術加算",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.AllowDental,				"歯科適用区分",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U85,						"コード表用番号",			RecordMode.AlphaNumeric,		1, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U86,						"告示・通知関連番号",		RecordMode.AlphaNumeric,		1, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.ChangeDate,				"変更年月日",				RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.AbolishDate,				"廃止年月日",				RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.PublicationOrderNumber,	"公表順序番号",				RecordMode.Numeric,				9, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U90,						"コード表用番号(章)",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U91,						"コード表用番号(部)",		RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U92,						"コード表用番号(区分番号)",	RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U93,						"コード表用番号(枝番)",		RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U94,						"コード表用番号(項番)",		RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U95,						"告示・通知関連番号(章)",	RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U96,						"告示・通知関連番号(部)",	RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U97,						"告示・通知関連番号(区分番号)",RecordMode.Numeric,			3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U98,						"告示・通知関連番号(枝番)",	RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U99,						"告示・通知関連番号(項番)",	RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U100,						"年齢加算①下限年齢",		RecordMode.AlphaNumeric,		2, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U101,						"年齢加算①上限年齢",		RecordMode.AlphaNumeric,		2, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U102,						"年齢加算①注加算診療行為コード",	RecordMode.Numeric,			9, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U103,						"年齢加算②下限年齢",		RecordMode.AlphaNumeric,		2, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U104,						"年齢加算②上限年齢",		RecordMode.AlphaNumeric,		2, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U105,						"年齢加算②注加算診療行為コード",	RecordMode.Numeric,			9, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U106,						"年齢加算③下限年齢",		RecordMode.AlphaNumeric,		2, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U107,						"年齢加算③上限年齢",		RecordMode.AlphaNumeric,		2, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U108,						"年齢加算③注加算診療行為コード",	RecordMode.Numeric,			9, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U109,						"年齢加算④下限年齢",		RecordMode.AlphaNumeric,		2, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U110,						"年齢加算④上限年齢",		RecordMode.AlphaNumeric,		2, RecordFormat.Fixed ),
                new RecordDef( MedicalTreatmentField.U111,						"年齢加算④注加算診療行為コード",	RecordMode.Numeric,			9, RecordFormat.Variable ),
                new RecordDef( MedicalTreatmentField.U112,						"異動関連",					RecordMode.Numeric,				9, RecordFormat.Variable )
            }
        );
        #endregion
        #region 医薬品
        /// <summary>
        /// Layout for the medicine master. MedicineCode is nine digits Fixed. Two name rows come
        /// after two-digit length rows: KanjiName is Kanji and 64 wide, and KanaName is
        /// AlphaNumericKana and 20 wide. The unit data is a three-digit UnitCode, a one-digit
        /// UnitNameLenght (spelled as the enum has it) and a 12-wide Kanji UnitName. Prices follow
        /// the same type-then-value shape as the treatment scores: a one-digit type and a 10-wide
        /// Variable amount, repeated for the old amount. Three rows share the label 予備 and differ
        /// only by key (Reserve1, Reserve2, Reserve4), so look them up by key. The comma after the
        /// final ExpireDate row is legal array-initializer syntax and adds no element.
        /// </summary>
        private static MasterBase _mm = new MasterBase(
            new RecordDef[]{
                new RecordDef( MedicineField.Min,						"変更区分",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.MasterType,				"マスター種別",			RecordMode.AlphaNumeric,		1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.MedicineCode,				"医薬品コード",			RecordMode.Numeric,				9, RecordFormat.Fixed ),
                new RecordDef( MedicineField.KanjiNameLength,			"漢字有効桁数",			RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( MedicineField.KanjiName,					"漢字名称",				RecordMode.Kanji,				64, RecordFormat.Variable ),
                new RecordDef( MedicineField.KanaNameLength,			"カナ有効桁数",			RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( MedicineField.KanaName,					"カナ名称",				RecordMode.AlphaNumericKana,	20, RecordFormat.Variable ),
                new RecordDef( MedicineField.UnitCode,					"単位コード",			RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( MedicineField.UnitNameLenght,			"単位有効桁数",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.UnitName,					"単位名称",				RecordMode.Kanji,				12, RecordFormat.Variable ),
                new RecordDef( MedicineField.ValueType,					"金額種別",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.Value,						"金額",					RecordMode.Numeric,				10, RecordFormat.Variable ),
                new RecordDef( MedicineField.Reserve1,					"予備",					RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( MedicineField.Poison,					"麻薬・毒薬・覚せい剤原料・向精神薬",RecordMode.Numeric,1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.Neurolytic,				"神経破壊剤",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.Biology,					"生物学的製剤",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.Generic,					"後発品",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.Reserve2,					"予備",					RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.SpecialMedicine,			"歯科用特定薬剤",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.ContrastMedium,			"造影剤",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.InjectionCapacity,			"注射容量",				RecordMode.Numeric,				5, RecordFormat.Variable ),
                new RecordDef( MedicineField.RegisterType,				"収載方式等識別",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.RelatedCodeNumber,			"商品名等関連",			RecordMode.Numeric,				9, RecordFormat.Variable ),
                new RecordDef( MedicineField.OldValueType,				"旧金額種別",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.OldValue,					"旧金額",				RecordMode.Numeric,				10, RecordFormat.Variable ),
                new RecordDef( MedicineField.KanjiNameChangeCase,		"漢字名称変更区分",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.KanaNameChangeCase,		"カナ名称変更区分",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.DosageForms,				"剤形",					RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( MedicineField.Reserve4,					"予備",					RecordMode.AlphaNumeric,		49, RecordFormat.Variable ),
                new RecordDef( MedicineField.ChangeDate,				"変更年月日",			RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( MedicineField.AbolishDate,				"廃止年月日",			RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( MedicineField.BasicMedicineCode,			"薬価基準コード",		RecordMode.AlphaNumeric,		12, RecordFormat.Variable ),
                new RecordDef( MedicineField.PublicationOrderNumber,	"公表順序番号",			RecordMode.Numeric,				9, RecordFormat.Variable ),
                new RecordDef( MedicineField.ExpireDate,				"使用期限",				RecordMode.Numeric,				8, RecordFormat.Fixed ),
            }
        );
        #endregion
        #region 特定器材
        /// <summary>
        /// Layout for the equipment master. Its first twelve rows match _mm in key role,
        /// RecordMode, width and format, from Min through ValueType and Value. The only label
        /// change in that stretch is 単位漢字名称 for the unit name, so code that handles names and
        /// prices for both masters sees the same shapes. AgeFrom and AgeTo are two-character
        /// AlphaNumeric Fixed, like the age rows in _mtm, not Numeric. The rows labelled 経過措置年月日,
        /// 告示番号 別表番号, 告示番号 区分番号 and DPC適用区分 are keyed EquipmentField.unused, unused1, unused2 and
        /// unused3. Reserve1 to Reserve3 are labelled "unused". Lookups for those columns must use
        /// these keys as they stand.
        /// </summary>
        private static MasterBase _em = new MasterBase(
            new RecordDef[]{
                new RecordDef( EquipmentField.Min,						"変更区分",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.MasterType,				"マスター種別",			RecordMode.AlphaNumeric,		1, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.EquipmentCode,			"特定器材コード",		RecordMode.Numeric,				9, RecordFormat.Fixed ),           
				new RecordDef( EquipmentField.KanjiNameLength,			"漢字有効桁数",			RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( EquipmentField.KanjiName,				"漢字名称",				RecordMode.Kanji,				64, RecordFormat.Variable ),
                new RecordDef( EquipmentField.KanaNameLength,			"カナ有効桁数",			RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( EquipmentField.KanaName,					"カナ名称",				RecordMode.AlphaNumericKana,	20, RecordFormat.Variable ),
                new RecordDef( EquipmentField.UnitCode,					"単位コード",			RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( EquipmentField.UnitNameLenght,			"単位有効桁数",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.UnitName,					"単位漢字名称",			RecordMode.Kanji,				12, RecordFormat.Variable ),
                new RecordDef( EquipmentField.ValueType,				"金額種別",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.Value,					"金額",					RecordMode.Numeric,				10, RecordFormat.Variable ),
                new RecordDef( EquipmentField.NameUse,					"名称使用識別",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.AgeDivision,				"年齢加算区分",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.AgeFrom,					"下限年齢",				RecordMode.AlphaNumeric,		2, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.AgeTo,					"上限年齢",				RecordMode.AlphaNumeric,		2, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.OldValueType,				"旧金額種別",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.OldValue,					"旧金額",				RecordMode.Numeric,				10, RecordFormat.Variable ),
                new RecordDef( EquipmentField.KanjiNameChangeCase,	 	"漢字名称変更区分",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.KanaNameChangeCase, 		"カナ名称変更区分",		RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.OxygenDivision, 		  	"酸素区分",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.EquipmentType,			"特定器材種別",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.LimitAmount,			 	"上限価格",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.LimitScore,			 	"上限点数",				RecordMode.Numeric,				7, RecordFormat.Variable ),
                new RecordDef( EquipmentField.Reserve,					"予備",					RecordMode.AlphaNumeric,		85, RecordFormat.Variable ),
                new RecordDef( EquipmentField.PublicationOrderNumber,	"公表順序番号",			RecordMode.Numeric,				9, RecordFormat.Variable ),
                new RecordDef( EquipmentField.RelatedCodeNumber,		"廃止・新設関連",		RecordMode.Numeric,				9, RecordFormat.Variable ),
                new RecordDef( EquipmentField.ChangeDate,				"変更年月日",			RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.unused 		,			"経過措置年月日",		RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.AbolishDate,				"廃止年月日",			RecordMode.Numeric,				8, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.unused1,					"告示番号　別表番号",	RecordMode.Numeric,				2, RecordFormat.Variable ),
                new RecordDef( EquipmentField.unused2,					"告示番号　区分番号",	RecordMode.Numeric,				3, RecordFormat.Variable ),
                new RecordDef( EquipmentField.unused3,					"DPC適用区分",			RecordMode.Numeric,				1, RecordFormat.Fixed ),
                new RecordDef( EquipmentField.Reserve1,					"unused" ,				RecordMode.AlphaNumeric,		10, RecordFormat.Variable ),
                new RecordDef( EquipmentField.Reserve2,					"unused" ,				RecordMode.AlphaNumeric,		10, RecordFormat.Variable ),
                new RecordDef( EquipmentField.Reserve3,					"unused" ,				RecordMode.AlphaNumeric,		10, RecordFormat.Variable )
            }
        );
        #endregion
        #region 包括対象項目テーブル
        /// <summary>
        /// Layout for the inclusion-rule table. It is the only master here without a MasterType
        /// row, so its second row is GroupNumber. GroupNumber is AlphaNumeric 4 Fixed, the same
        /// shape as the four addition-group rows in _tm (RuleAdditionalGroup through
        /// MaterialAdditionalGroup). AdditionalCode is AlphaNumeric 5 Fixed, matching _tm's
        /// AdditionalCode, and TreatmentName is Kanji 200, matching _tm's Name. TreatmentCode is
        /// nine digits as in _tm and _mtm, but it is marked Variable here instead of Fixed.
        /// Changing any of these widths in one master without the other would break that shape
        /// match. The comma after the last row adds no element.
        /// </summary>
        private static MasterBase _rm = new MasterBase(
            new RecordDef[]{
                new RecordDef( RuleField.Min,							"変更区分",				RecordMode.Numeric,				1, RecordFormat.Fixed ),
				new RecordDef( RuleField.GroupNumber, 					"グループ番号",			RecordMode.AlphaNumeric,		4, RecordFormat.Fixed ),
				new RecordDef( RuleField.AdditionalCode,				"加算コード",			RecordMode.AlphaNumeric,		5, RecordFormat.Fixed ),
				new RecordDef( RuleField.TreatmentCode,					"診療行為コード",		RecordMode.Numeric,				9, RecordFormat.Variable ),
				new RecordDef( RuleField.TreatmentName,					"基本名称",				RecordMode.Kanji,				200, RecordFormat.Variable ),
				new RecordDef( RuleField.Discrimination,				"加算識別",				RecordMode.Numeric,				2, RecordFormat.Variable ),
				new RecordDef( RuleField.ChangeDate,					"変更年月日",			RecordMode.Numeric,				8, RecordFormat.Fixed ),
				new RecordDef( RuleField.AbolishDate,					"廃止年月日",			RecordMode.Numeric,				8, RecordFormat.Fixed ),
				new RecordDef( RuleField.Reserve,						"予備",					RecordMode.Numeric,				3, RecordFormat.Variable ),
			}
        );
        #endregion
        #endregion

    }
    #endregion
}
