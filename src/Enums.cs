/*
 * Declares enums, delegate types, one struct and one interface shared across the namespace, with
 * no logic of their own. The numbering is what needs care. Several enums give two names one value,
 * so those names compare equal and a cast from int cannot tell them apart. Others put a member
 * other than None at 0, or None at -1, and that decides what a zeroed field or default(T) holds.
 */
using System;
using System.Drawing;

namespace GarreRen.AllaRa
{
    /// <summary>
    /// Numbered 0 to 29 in declaration order, from None to Unuse. Inserting a member renumbers
    /// every member after it.
    /// </summary>
    public enum ActivityAssumption
    {
        None,
        Past,
        This,
        PastTooth,
        PastFace,
        ThisTooth,
        ThisFace,
        ProsthesisManage,
        ThreeTimesWithinSameMonth,
        WithinHalfYearNoneDepend,
        WithinMonthNoneDepend,
        WithinHalfYear,
        WithinMonth,
        PreviousThisMonth,
        PExamine,
        Scaling,
        SRP,
        PCur,
        ReScaling,
        ReSRP,
        RePCur,
        PSurgicalOperation,
        PSpecailMedicine,
        PConsultancyFee,
        SPT,
        SPTExamine,
        SPTSurgicalOperation,
        PBasicTreatment,
        PartialExamine,
        Unuse
    }
    public enum ActivityDefinition
    {
        None,
        UserDefaultOn,
        UserDefaultOff
    }
    public enum ActivityDependence
    {
        None,
        Teeth,
        MT,
        Root,
        Type,
        Face,
        FaceOnce,
        TypeAndFace,
        Exclusive,
        ArtificialTooth,
        Individual,
        DentureMaintenanceA,
        PExamine,
        PSurgicalOperation,
        PConsultancyFee,
        PExtraConsultancyFee,
        Hook,
        Bar,
        HemisectionComment,
        HemisectionTarget,
        DentureAdvice,
        LongTimeDentureAdvice,
        DynamicTreatment,
        MultiBracket1,
        MultiBracket2,
        OrthodonticsDiagnosis,
        GlobalMaintenance,
        SelectableArtificialTooth,
        HemisectionCore
    }
    public enum ActivityErrorBehavior
    {
        None,
        Stop,
        Ignore,
        Confirm
    }
    public enum ActivityException
    {
        None,
        Has,
        HasTooth,
        HasFace
    }
    public enum ActivityOperation
    {
        /// <summary>
        /// Negative is 0, so default(ActivityOperation) means Negative.
        /// </summary>
        Negative,
        Positive
    }
    public enum ActivityPlural
    {
        None,
        /// <summary>
        /// Tooth = 0 repeats None's value, so None == Tooth. The members after it count from 1:
        /// Hemisection 1, Post 2, up to Once 7.
        /// </summary>
        Tooth = 0,
        Hemisection,
        Post,
        MT,
        Cavity,
        OneThirdJaw,
        Jaw,
        Once
    }
    public enum ActivityQualification
    {
        None,
        Past,
        Continuation,
        SameActivity,
        ProsthesisManage,
        WithinHalfYear,
        WithinMonth,
        SameMonth,
        SameDay
    }
    public enum ActivityRestriction
    {
        None,
        StartMonth,
        FollowMonth,
        AllMonth
    }

    public enum ActivityTargetTooth
    {
        None,
        PermanentTooth,
        PrimaryTooth
    }
    public enum ActivityTeethCondition
    {
        None,
        Contain,
        ExactlySame,
        Jaw,
        NotMatch
    }
    public enum AdditionalType
    {
        None,
        /// <summary>
        /// Infant and Default are both 1 and None is 0. Handicapped continues at 2, up to Midnight
        /// at 6.
        /// </summary>
        Infant = 1,
        Default = 1,
        Handicapped,
        HouseCall,
        AfterHour,
        Holiday,
        Midnight
    }
    public enum AliasType
    {
        None,
        Treatment
    }

    public delegate void AllowSurfaceEventHandler(bool b);

    public enum BOPScores
    {
        None,
        /// <summary>
        /// Off shares 0 with None and On shares 1 with PlusMinus. Plus is 2, PlusPlus 3, TriplePlus
        /// 4 and Mac 5, one past TriplePlus.
        /// </summary>
        Off = 0,
        PlusMinus = 1,
        On = 1,
        Plus,
        PlusPlus,
        TriplePlus,
        Mac
    }
    public enum CalculateMode
    {
        /// <summary>
        /// Quick is 0 and is therefore the default.
        /// </summary>
        Quick,
        Simple,
        Complex,
        Rezept
    }
    public enum Certificates
    {
        None,
        Normal,
        Type1,
        Type2,
        JanuaryDisplay
    }
    public enum ChainActivityDurationUnit
    {
        /// <summary>
        /// Day is 0 and is therefore the default.
        /// </summary>
        Day,
        Month,
        Year
    }

    public delegate void ChangeSurfaceEventHandler(ToothSite ts);
    /// <summary>
    /// Has the same signature as EventHandler but is a distinct type, as are ClickEventHandler,
    /// DataChangedEventHandler and DoubleClickEventHandler. None of them converts implicitly to
    /// another.
    /// </summary>
    public delegate void ChangedEventHandler(object sender, EventArgs e);
    /// <summary>
    /// Returns bool. When several handlers are combined, invoking the delegate yields only the last
    /// handler's result.
    /// </summary>
    public delegate bool CheckAllowTreatment(TreatmentRow tr);

    public enum CheckType
    {
        None,
        Multiple,
        Disease
    }
    public delegate void ClickEventHandler(object sender, EventArgs e);
    /// <summary>
    /// カルテのコメント欄の医科動作の獲得方法の定義
    /// </summary>
    public enum CommentType
    {
        Group,//診療安定族
        Text//自分でコメント入打ち
    }
    public delegate void DataChangedEventHandler(object sender, EventArgs e);
    /// <summary>
    /// 義歯の歯種
    /// </summary>
    public enum DentureToothType
    {
        None,
        Wing,
        TwinWing,
        WireWing,
        WireTwinWing,
        Hook,
        NoRest
    }
    /// <summary>
    /// Handlers return a DiagnosisUnit. With several handlers combined, only the last one's return
    /// value comes back.
    /// </summary>
    public delegate DiagnosisUnit DiagnosisCommitEventHandler(ActivityResult ar,
        ActivityAssumption ap, FeeBehavior fb, TreatmentRowCollection trsOption, bool bInvalidTeeth);
    public delegate void DiagnosisNewBasicItemEventHandler(DateTime dt);

    /// <summary>
    /// 疾患が完了した理由
    /// </summary>
    public enum DiseaseStatus
    {
        None,
        Cured,   //完治
        Death,   //死亡
        Abort    //中止
    }
    public delegate void DoubleClickEventHandler(object sender, EventArgs e);

    public enum EPPScores
    {
        /// <summary>
        /// None is -1, so each Sn equals n, from S0 = 0 up to S16 = 16, and Mac is 17.
        /// default(EPPScores) is S0, not None.
        /// </summary>
        None = -1,
        S0,
        S1,
        S2,
        S3,
        S4,
        S5,
        S6,
        S7,
        S8,
        S9,
        S10,
        S11,
        S12,
        S13,
        S14,
        S15,
        S16,
        Mac
    }
    /// <summary>
    /// 有効シェイプのインデックス定義
    /// </summary>
    public enum EffectiveShapes
    {
        /// <summary>
        /// None is -1, so the shapes count from HeaderOuter at 0 to RegionBack at 16, and a zeroed
        /// value is HeaderOuter.
        /// </summary>
        None = -1,
        HeaderOuter,
        HeaderText,
        HeaderBack,
        HeaderInner,
        ActiveHeaderBack,
        KarteHeaderGrid,
        KarteHeaderText,
        KarteHeaderBack,
        KarteActiveHeaderBack,
        Grid,
        ActiveCell,
        ActiveCellText,
        InactiveCell,
        InactiveCellText,
        CellText,
        RegionFore,
        RegionBack,
    }
    /// <summary>
    /// 入力完了イベントハンドラの宣言
    /// </summary>
    public delegate void EnterCompleteEventHandler(object sender, FrameTextBoxEventArgs e);

    /// <summary>
    /// どういう治療か、の定義
    /// </summary>
    public enum ExamineChartTreatmentTypes
    {
        None,
        Scaling,
        SRP,
        PCur,
        Surgery
    }
    /// <summary>
    /// パーツ定義
    /// </summary>
    public enum ExamineParts
    {
        None,
        /// <summary>
        /// Names share values in groups: None, Top and TopLeft are 0; Left and BottomLeft are 1;
        /// Bottom and BottomCenter are 2; Right and TopCenter are 3. TopRight is 4, BottomRight 5
        /// and Mac 6. ToString cannot tell apart the names of a shared value.
        /// </summary>
        Top = 0, TopLeft = 0, Left, BottomLeft =1, Bottom, BottomCenter=2, Right, TopCenter = 3, TopRight, BottomRight, Mac
    }
    /// <summary>
    /// A value type with public fields, so assignment copies both. A default instance has a null
    /// Text and a Score of 0.
    /// </summary>
    public struct ExtraFeeData
    {
        public string Text;
        public int Score;
    }
    /// <summary>
    /// 時間外加算等の種類
    /// </summary>
    public enum ExtraFeeType
    {
        None, AfterHour, Holiday, Midnight, Special
    }

    /// <summary>
    /// 初診料などの挙動
    /// </summary>
    public enum FeeBehavior
    {
        /// <summary>
        /// Ask is 0, so a zeroed FeeBehavior means Ask. None is the last member, with value 5.
        /// </summary>
        Ask,        //ユーザに訊く
        FirstTime,  //初診料を取る
        Normal,     //再診料
        DentalInspection,
        Tel,
        None
    }
    /// <summary>
    /// Flag values combine with |, so Handicapped | HouseCall gives 3. HandicapAll is 8 and shares
    /// no bits with either.
    /// </summary>
    [Flags]
    public enum FeeType
    {
        None = 0,
        Handicapped = 1,
        HouseCall = 2,
        HandicapAll = 8,
    }

    /// <summary>
    /// システム全体で使われている色の種類
    /// </summary>
    public enum GlobalColorElement
    {
        None,
        /// <summary>
        /// Grid and MenuDark share 1, and BackGround and MenuLight share 2. The rest run from
        /// Splitter at 3 to Zebra at 8, with None at 0.
        /// </summary>
        Grid = 1,
        MenuDark = 1,
        BackGround = 2,
        MenuLight = 2,
        Splitter = 3,
        Text = 4,
        Highlight = 5,
        HighlightText = 6,
        Border = 7,
        Zebra = 8
    }
    /// <summary>
    /// 往診条件
    /// </summary>
    public enum HouseCallCondition
    {
        /// <summary>
        /// Ignore is 0 and is therefore the default.
        /// </summary>
        Ignore,
        Allow,
        Reject
    }
    /// <summary>
    /// 往診種別
    /// </summary>
    public enum HouseCallType
    {
        None,
        Home,
        Institution,
        AgedHouse
    }

    /// <summary>
    /// Implementers must supply all four members. SetSurgicalOperationList takes an object array,
    /// not a string array.
    /// </summary>
    public interface IPActivityPane
    {
        void SetProgress(PTreatmentProgress ptp);
        void SetHistory(PTreatmentHistory ph);
        void Clear();
        void SetSurgicalOperationList(object[] strs);
    }

    public delegate void JawDivisionCaptionRenderEventHandler(Graphics g, RectangleF rectF, int iRow);
    public delegate void JawDivisionInformationRenderEventHandler(Graphics g, RectangleF rectF, int iRow, JawDivisionParts jdp);

    public enum JawDivisionParts
    {
        /// <summary>
        /// TopLeft to Data are 0 to 7. None is declared last but valued -1, so a zeroed value is
        /// TopLeft.
        /// </summary>
        TopLeft,
        TopCenter,
        TopRight,
        BottomRight,
        BottomCenter,
        BottomLeft,
        Caption,
        Data,
        None = -1
    }

    /// <summary>
    /// 歯式で使用する歯列のパーツの定義です。
    /// </summary>
    public enum JawParts
    {
        /// <summary>
        /// TopLeft to BottomLeft are 0 to 3, and None is -1.
        /// </summary>
        TopLeft,
        TopRight,
        BottomRight,
        BottomLeft,
        None = -1
    }
    public enum JawUnit
    {
        None,
        All,
        Upper,
        Lower,
    }
    /// <summary>
    /// カルテの左の欄の種類
    /// </summary>
    public enum KarteColumnTypes
    {
        /// <summary>
        /// Row through Size run 0 to 6 in order, so Whole = 7 is one past Size and None is -1. A
        /// zeroed value is Row.
        /// </summary>
        None = -1,
        Whole = 7,
        Row = 0,
        Date,
        Region,
        Treatment,
        Score,
        Expense,
        Size
    }
    /// <summary>
    /// カルテに編集操作を入力する方法
    /// </summary>
    public enum KarteInputMode
    {
        None,
        Edit
    }
    /// <summary>
    /// 外枠に出力する記載事項
    /// </summary>
    public enum KarteOutlineType
    {
        /// <summary>
        /// Numbered from 0 in declaration order, ending with Mac at 73, one past Birthday.
        /// </summary>
        ObversePatientCodeNumber,
        PublicNumber1,
        RecipientNumber1,
        PublicNumber2,
        RecipientNumber2,
        PublicNumber3,
        RecipientNumber3,
        InsuranceNumber,
        Phonetic,
        Name,
        BirthdayEra,
        BirthdayYear,
        BirthdayMonth,
        BirthdayDay,
        Gender,
        ZipCode,
        HomeAddress,
        Phone1,
        Phone2,
        Occupation,
        Relation,
        Symbol,
        SymbolNumber,
        ValidDateEra,
        ValidDateYear,
        ValidDateMonth,
        ValidDateDay,
        HolderName,
        AcquiredDateEra,
        AcquiredDateYear,
        AcquiredDateMonth,
        AcquiredDateDay,
        OfficeAddress,
        OfficePhone,
        OfficeName,
        InsurerAddress,
        InsurerPhone,
        InsurerName,
        ObverseInsuranceType,
        FamilyType,
        InsurerGroup,
        BurdenRate,
        BenefitRate,
        ObverseRegionRange,
        ObverseDiseaseRange,
        Reason,
        StartDateEra,
        StartDateYear,
        StartDateMonth,
        StartDateDay,
        EndDateEra,
        EndDateYear,
        EndDateMonth,
        EndDateDay,
        Progress,
        Complaint,
        DiseaseHistory,
        DiseaseComment,
        TargetDateEra,
        TargetDateYear,
        TargetDateMonth,
        TargetDateDay,
        ReverseRegionRange,
        ReverseTreatmentRange,
        ReverseScoreRange,
        ReverseAmountRange,
        PageNumber,
        ReversePatientCodeNumber,
        ReversePatientName,
        ReverseInsuranceType,
        ReverseFamilyType,
        AgeType,
        Birthday,
        Mac
    }
    public enum KartePrintTreatmentArea
    {
        /// <summary>
        /// DateEra is 0 and Mac is 8, one past AmountRange.
        /// </summary>
        DateEra,
        DateYear,
        DateMonth,
        DateDay,
        RegionRange,
        TreatmentRange,
        ScoreRange,
        AmountRange,
        Mac
    }
    /// <summary>
    /// カルテ描画のタイプ
    /// </summary>
    public enum KarteRenderType
    {
        /// <summary>
        /// Render is 0 and is therefore the default.
        /// </summary>
        Render,
        Print,
        Paginate
    }
    /// <summary>
    /// テキスト欄の種類
    /// </summary>
    public enum KarteTextType
    {
        /// <summary>
        /// The explicit values 0 to 9 keep each member's number fixed even if the members are
        /// reordered.
        /// </summary>
        Body = 0,
        Comment = 1,
        Impression = 2,
        Plan = 3,
        Medicine = 4,
        AdditionalTreatment = 5,
        DailyTotal = 6,
        MonthlyTotal = 7,
        OwnExpense = 8,
        Objective = 9
    }
    /// <summary>
    /// カルテビューの次元
    /// </summary>
    public enum KarteViewUnits
    {
        /// <summary>
        /// Pixel is 0 and is therefore the default.
        /// </summary>
        Pixel,   //ピクセル単位
        Percent  //パーセント。システムフォントサイズの割合
    }

    public enum LineDirection
    {
        Horizontal,
        Vertical,
        RightDiagonal,
        LeftDiagonal
    }
    /// <summary>
    /// エディタテーブル名の定義
    /// </summary>
    public enum MasterName
    {
        None,
        Base,
        Rezept,
        Karte
    }
    /// <summary>
    /// 投薬指示での薬品分類から
    /// </summary>
    public enum MedicineClassify
    {
        None,
        Internal,
        Once,
        External,
        Special,
        Injection,
        OAct,
        DentalOnly,
        Perio,
        OA
    }
    /// <summary>
    /// 印刷してエディタで使用する医科動作情報の薬剤情報
    /// </summary>
    public enum MedicineDocumentType
    {
        None,
        MedicineInfo,
        Prescription
    }
    /// <summary>
    /// 医科動作で使用するカルテ情報を医療上の種類から分けたもの
    /// </summary>
    public enum MedicineType
    {
        None,
        Dose,         //投薬
        Prescription, //処方
        Special,      //特定医薬料
        Injection,    //注射
        OAct,         //医科アクト
        Other         //その他、包括医科動作でコメントで挿入されるもの
    }
    public enum MultipleCheckType
    {
        None,
        Month,
        Period,
        Days
    }
    public enum OffsetType
    {
        None,
        Receipt,
        Rezept,
        No1Karte1,
        No2Karte1,
        No1Karte2,
        No2Karte2,
        No1Karte3,
        No2Karte3,
        No1Karte4,
        No2Karte4,
        No1Karte5,
        No2Karte5,
        PostalCard,
    }
    public enum OrthodonticsAppliance
    {
        None,
        MultiBracket,
        Floor,
        Retractor,
        Protractor,
        ExtenderPlate,
        ExtenderProter,
        ExtenderSkeleton,
        FKO,
        DynamicPositioner,
        LingualArch,
        PlateRetainer,
        MetalRetainer,
        SpringRetainer,
        LingualArchRetainer,
        LingualBar,
        ToothPositioner
    }
    public enum PExamineType
    {
        None,
        Simple,
        Complex,
        Retry
    }

    /// <summary>
    /// 治療完了の定義
    /// </summary>
    public enum PTreatmentState
    {
        /// <summary>
        /// No is 0 and is therefore the default.
        /// </summary>
        No,
        OK,
        Done
    }
    public enum PantomoType
    {
        None,
        Large,//大きく写す系
        Small,//小さく写す系
        Digital,
    }
    /// <summary>
    /// 患者プロパティの状態
    /// </summary>
    public enum PatientEditState
    {
        /// <summary>
        /// Empty is 0 and is therefore the default.
        /// </summary>
        Empty,
        Edit,
        New
    }
    /// <summary>
    /// 患者データファイルの読込結果
    /// </summary>
    public enum PatientFileLoadResult
    {
        /// <summary>
        /// OK is 0, so a zeroed PatientFileLoadResult reads as OK.
        /// </summary>
        OK,
        Empty,
        Abort,
        Invalid
    }
    public enum PerioChartPrecisions
    {
        Simple,
        FourPoint,
        SixPoint
    }
    public enum PerioChartTypes
    {
        None,
        Simple,
        Complete,
        Recheck
    }
}
