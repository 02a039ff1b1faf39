/*
 * Defines zero-based field indices for three record layouts (medicine, rule and treatment), plus
 * small enums for record format, character mode and a record division. Each field enum numbers its
 * members from 0 with no gaps. Each also adds the aliases Min and Mac for its first and last
 * index, so a loop from Min to Mac inclusive visits every field once.
 */
using System;

namespace GarreRen.AllaRa.GovernmentMaster
{
    public enum MedicineField
    {
        /// <summary>
        /// Min refers forward to ChangeType, which C# allows inside an enum, so it evaluates to 0.
        /// Because the two names share that value, ToString on 0 may return either one.
        /// </summary>
        Min = ChangeType,
        ChangeType = 0,
        MasterType = 1,
        MedicineCode = 2,
        KanjiNameLength = 3,
        KanjiName = 4,
        KanaNameLength = 5,
        KanaName = 6,
        UnitCode = 7,
        UnitNameLenght = 8,
        UnitName = 9,
        ValueType = 10,
        Value = 11,
        Reserve1 = 12,
        Poison = 13,
        Neurolytic = 14,
        Biology = 15,
        Generic = 16,
        Reserve2 = 17,
        SpecialMedicine = 18,
        ContrastMedium = 19,
        InjectionCapacity = 20,
        RegisterType = 21,
        RelatedCodeNumber = 22,
        OldValueType = 23,
        OldValue = 24,
        KanjiNameChangeCase = 25,
        KanaNameChangeCase = 26,
        DosageForms = 27,
        Reserve4 = 28,
        ChangeDate = 29,
        AbolishDate = 30,
        BasicMedicineCode = 31,
        PublicationOrderNumber = 32,
        ExpireDate = 33,
        /// <summary>
        /// Mac equals ExpireDate, 33, so Min through Mac inclusive spans 34 indices. Enum.GetValues
        /// returns one entry per name, so it yields 0 and 33 twice; loop over the numeric range
        /// instead.
        /// </summary>
        Mac = ExpireDate,
    }

    public enum RecordFormat
    {
        /// <summary>
        /// Fixed is 0, so a default-initialized RecordFormat is Fixed.
        /// </summary>
        Fixed = 0,
        Variable = 1,
    }

    public enum RecordMode
    {
        Numeric = 0,
        AlphaNumeric = 1,
        AlphaNumericKana = 2,
        Kanji = 3,
    }

    public enum RuleField
    {
        Min = ChangeType,
        ChangeType = 0,
        GroupNumber = 1,
        AdditionalCode = 2,
        TreatmentCode = 3,
        TreatmentName = 4,
        Discrimination = 5,
        ChangeDate = 6,
        AbolishDate = 7,
        Reserve = 8,
        /// <summary>
        /// Mac aliases Reserve, giving 9 indices, 0 through 8.
        /// </summary>
        Mac = Reserve,
    }

    public enum TreatmentField
    {
        Min = ChangeType,
        ChangeType = 0,
        MasterType = 1,
        TreatmentCode = 2,
        PublicDivision = 3,
        PublicDivisionNumber = 4,
        PublicBranchNumber = 5,
        PublicItemNumber = 6,
        AdditionalCode = 7,
        Name = 8,
        ShortName = 9,
        ValueType = 10,
        Value = 11,
        OldValueType = 12,
        OldValue = 13,
        InHospital = 14,
        Geriatrics = 15,
        Reserve1 = 16,
        OfficeDivision = 17,
        Reserve2 = 18,
        Reserve3 = 19,
        HospitalCharge = 20,
        Locale = 21,
        DiseaseDivision = 22,
        MedicineDivision = 23,
        BedDivision = 24,
        Register = 25,
        NoAppear = 26,
        ShortStayOpe = 27,
        SpecialComment = 28,
        ExaminationDivision = 29,
        ExaminationGroup = 30,
        GradualDivision = 31,
        GroupGradualDivision = 32,
        FacilitiesDivision = 33,
        FacilitiesCode = 34,
        FacilitiesCode1 = 35,
        FacilitiesCode2 = 36,
        FacilitiesCode3 = 37,
        FacilitiesCode4 = 38,
        FacilitiesCode5 = 39,
        FacilitiesCode6 = 40,
        FacilitiesCode7 = 41,
        FacilitiesCode8 = 42,
        FacilitiesCode9 = 43,
        FacilitiesCode10 = 44,
        RuleAdditionalGroup = 45,
        BasicAdditionalGroup = 46,
        NoteAdditionalGroup = 47,
        MaterialAdditionalGroup = 48,
        LimitNumberTable = 49,
        NotchTable = 50,
        AgeTable = 51,
        ConditionTable = 52,
        DayTable = 53,
        Reserve4 = 54,
        Reserve5 = 55,
        ChangeDate = 56,
        AbolishDate = 57,
        Reserve6 = 58,
        Reserve7 = 59,
        Reserve8 = 60,
        Reserve9 = 61,
        Reserve10 = 62,
        PublicationOrderNumber = 63,
        /// <summary>
        /// Mac aliases PublicationOrderNumber, so this layout spans 64 indices, 0 through 63. A
        /// field added after it needs Mac moved as well, or loops that stop at Mac will skip it.
        /// </summary>
        Mac = PublicationOrderNumber,
    }

    public enum TreatmentRecordDivision
    {
        /// <summary>
        /// None is 0, so a default-initialized TreatmentRecordDivision is None.
        /// </summary>
        None = 0,
        SS = 1,
        SI = 2,
        IY = 3,
        TO = 4,
        CO = 5,
    }
}
