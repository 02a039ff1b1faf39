/*
 * Defines the named integer codes used for phonetic text kinds, tooth parts, surfaces and states,
 * print shapes and documents, Rezept outline fields and treatment entries. Several [Flags] types
 * are combined with bitwise OR and tested with AND, but not all of them use one bit per member.
 * Some plain enums also hold values that are unions of others. Several types give None the value
 * -1, so a default-initialized field holds their zero member instead of None. Members named Mac
 * sit one past the last ordinary member.
 */
#region Using

using System;

#endregion

namespace GarreRen.AllaRa
{
	public enum PhoneticStringType
	{
		Katakana = 0,
		Hiragana = 1,
		HalfKatakana = 2,
	}

	/// <summary>
	/// All is zero, the empty combination, so x.HasFlag(All) holds for every x; test it with x ==
	/// All. P and G sit at 256 and 512, so MT | G is 513.
	/// </summary>
	[Flags]
	public enum PickupToothTypes
	{
		All = 0,
		MT = 1,
		Post = 2,
		P = 256,
		G = 512,
	}

	/// <summary>
	/// Each side owns one bit: Top | Right is 9, and (9 &amp; Left) is None, meaning the left side
	/// is not set.
	/// </summary>
	[Flags]
	public enum PlaqueParts
	{
		None = 0,
		Top = 1,
		Left = 2,
		Bottom = 4,
		Right = 8,
	}

	/// <summary>
	/// Receipt is 3 here and in PrinterDocumentType too, but converting between the two types still
	/// needs an explicit cast.
	/// </summary>
	public enum PrintDocumentType
	{
		Default = 0,
		SocialInsurance = 1,
		NationalInsurance = 2,
		Receipt = 3,
	}

	public enum PrintShapeTypes
	{
		None = 0,
		Data = 1,
		/// <summary>
		/// The detail form of Data is 2, not 11.
		/// </summary>
		DetailData = 2,
		Line = 101,
		DetailLine = 111,
		Rectangle = 201,
		DetailRectangle = 211,
		Circle = 301,
		DetailCircle = 311,
		SimpleText = 401,
		Text = 402,
		DistributedText = 403,
		VerticalFontText = 404,
		/// <summary>
		/// Has no Detail counterpart; 415 is unnamed.
		/// </summary>
		VariableDistributedVerticalText = 405,
		FixedDistributedVerticalText = 406,
		VerticalText = 407,
		DistributedText2 = 408,
		DistributedVerticalText = 409,
		DetailText = 412,
		DetailDistributedText = 413,
		DetailVerticalFontText = 414,
		DetailFixedDistributedVerticalText = 416,
		DetailVerticalText = 417,
		DetailDistributedText2 = 418,
		/// <summary>
		/// 419 is DistributedVerticalText (409) plus 10, yet it is not a Detail kind.
		/// </summary>
		VerticalText2 = 419,
	}

	public enum PrinterDocumentType
	{
		Default = 0,
		Rezept = 1,
		Karte = 2,
		Receipt = 3,
		Prescription = 4,
		MedicineInfo = 5,
		ExamineChart = 6,
	}

	public enum QueryCondition
	{
		Contain = 0,
		Equal = 1,
		NotEqual = 2,
	}

	/// <summary>
	/// None is -1, so a field left at its default holds Comment; having no content must be set
	/// explicitly.
	/// </summary>
	public enum RecordContentTypes
	{
		Comment = 0,
		Image = 1,
		Region = 2,
		Ghost = 3,
		None = -1,
	}

	/// <summary>
	/// Corners are single bits and sides are their unions: Top 3 = TopLeft | TopRight, Left 9 =
	/// TopLeft | BottomLeft. All is a separate bit, 512, so OR-ing all four corners gives 15, which
	/// has no name. Without [Flags], ToString on an unnamed value such as 5 returns the digits.
	/// </summary>
	public enum RegionShapes
	{
		TopLeft = 1,
		TopRight = 2,
		BottomRight = 4,
		BottomLeft = 8,
		Top = 3,
		Bottom = 12,
		Left = 9,
		Right = 6,
		All = 512,
		None = 0,
	}

	/// <summary>
	/// Members run without gaps from 0 to 57, so each integer in that range casts to exactly one
	/// name.
	/// </summary>
	public enum RezeptOutlineType
	{
		PatientCodeNumber = 0,
		TargetYear = 1,
		TargetMonth = 2,
		PrefectureNumber = 3,
		ClinicCode = 4,
		CityNumber = 5,
		AgedNumber = 6,
		PublicNumber = 7,
		RecipientNumber = 8,
		InsuranceNumber = 9,
		Allowance = 10,
		Symbol = 11,
		SymbolNumber = 12,
		PatientName = 13,
		Gender = 14,
		Birthday = 15,
		Reason = 16,
		ClinicAddress1 = 17,
		ClinicName1 = 18,
		ClinicPhone1 = 19,
		DoctorName1 = 20,
		ClinicAddress2 = 21,
		ClinicName2 = 22,
		ClinicPhone2 = 23,
		DoctorName2 = 24,
		StartYear = 25,
		StartMonth = 26,
		StartDay = 27,
		DaysOfCure = 28,
		DaysOfPublic = 29,
		Cured = 30,
		Death = 31,
		Abort = 32,
		SendTo = 33,
		OCRSymbol = 34,
		InsuranceType = 35,
		InsuranceGroup = 36,
		FamilyType = 37,
		SpecailComment = 38,
		ProsthesisManagement = 39,
		Labo = 40,
		DetailedReceipt = 41,
		/// <summary>
		/// R members are not in suffix order (R5 42, R2 45, R4 46, R1 47, R3 48, R6 49), so none
		/// can be computed from its suffix.
		/// </summary>
		R5 = 42,
		TotalConsultancyFee1 = 43,
		TotalConsultancyFee2 = 44,
		R2 = 45,
		R4 = 46,
		R1 = 47,
		R3 = 48,
		R6 = 49,
		OCR1 = 50,
		OCR2 = 51,
		OCR3 = 52,
		Assist = 53,
		Phonetic = 54,
		Institution = 55,
		BirthDateTime = 56,
		/// <summary>
		/// One past BirthDateTime, equal to the count of members 0 through 56.
		/// </summary>
		Mac = 57,
	}

	/// <summary>
	/// 8 and 9 are unused before XRay, so casting 8 yields an unnamed value.
	/// </summary>
	public enum RezeptTreatmentFormat
	{
		None = 0,
		ScoreMultiple = 1,
		TextScoreMultiple = 2,
		Text = 3,
		Score = 4,
		MarkScore = 5,
		PlusScore = 6,
		MarkScoreMultiple = 7,
		XRay = 10,
		TextScoreMultipleDateInSummary = 11,
		TextScoreMultipleDate = 12,
		ScoreMultipleDateInSummary = 13,
		ScoreMultipleRegionDateInSummary = 14,
	}

	/// <summary>
	/// Absolute and None share 0, so comparisons cannot tell them apart and ToString of 0 may
	/// return either name.
	/// </summary>
	public enum RezeptTreatmentLocation
	{
		Absolute = 0,
		None = 0,
		XRay = 1,
		TreatmentOperation = 2,
		SpecialMedicine = 3,
		Anesthesia = 4,
		ToothRestoration = 5,
		General = 6,
		Summary = 7,
		RegulaFee = 8,
		ConsultancyFee1 = 11,
		ConsultancyFee2 = 12,
		EMR = 13,
		SimpleExamine = 14,
		ReSimpleExamine = 15,
		ComplexExamine = 16,
		ReComplexExamine = 17,
		Imp = 18,
		BT = 19,
		TF = 20,
		ArtificialTooth = 21,
		Ignore = 22,
	}

	/// <summary>
	/// Positions 0 to 8 form a three-by-three grid read row by row, so value = row * 3 + column;
	/// MiddleRight is 1 * 3 + 2 = 5. A default field holds TopLeft, not None.
	/// </summary>
	public enum RootPositionType
	{
		None = -1,
		TopLeft = 0,
		TopCenter = 1,
		TopRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		BottomLeft = 6,
		BottomCenter = 7,
		BottomRight = 8,
		Mac = 9,
	}

	public enum RoundType
	{
		RoundOff = 0,
		Floor = 1,
		Round = 2,
	}

	/// <summary>
	/// None is -1, with every bit set, so (x &amp; None) returns x and x.HasFlag(None) is true only
	/// for None itself; the empty value 0 has no name.
	/// </summary>
	[Flags]
	public enum ScalingUnits
	{
		None = -1,
		Left = 1,
		Center = 2,
		Rigth = 4,
	}

	/// <summary>
	/// An unset field reads as Blue, not None.
	/// </summary>
	public enum ScreenColor
	{
		None = -1,
		Blue = 0,
		Red = 1,
		Green = 2,
		Yellow = 3,
		BlackWhite = 4,
	}

	/// <summary>
	/// S0 to S3 equal 0 to 3, so (int)S2 is 2; Mac, 4, is one past S3.
	/// </summary>
	public enum ShakingScores
	{
		None = -1,
		S0 = 0,
		S1 = 1,
		S2 = 2,
		S3 = 3,
		Mac = 4,
	}

	/// <summary>
	/// None is -1, so a default field holds Line.
	/// </summary>
	public enum SmartPaneColumnTypes
	{
		Line = 0,
		Date = 1,
		Region = 2,
		Treatment = 3,
		Score = 4,
		None = -1,
	}

	/// <summary>
	/// Mac, 5, equals the count of members None through FOp.
	/// </summary>
	public enum SurgicalOperations
	{
		None = 0,
		Curettage = 1,
		ENAP = 2,
		GEct = 3,
		FOp = 4,
		Mac = 5,
	}

	/// <summary>
	/// Values 0 to 7 are single states, not bits, and do not combine.
	/// </summary>
	public enum ToothCondition
	{
		Normal = 0,
		Post = 1,
		Hemisection = 2,
		LeftPost = 3,
		RightPost = 4,
		BothPost = 5,
		LeftGap = 6,
		RightGap = 7,
	}

	public enum ToothFillType
	{
		None = 0,
		Surface = 1,
		CK = 2,
		FCK = 3,
		All = 4,
	}

	public enum ToothGroupUnit
	{
		None = 0,
		Tooth = 1,
		Bridge = 2,
		Denture = 3,
	}

	public enum ToothPictureEditType
	{
		Single = 0,
		Multi = 1,
		Status = 2,
		Exception = 3,
		Selection = 4,
	}

	public enum ToothSelectionMode
	{
		None = 0,
		Alive = 1,
		MT = 2,
		Bridge = 3,
		P = 4,
		Reject = 5,
	}

	/// <summary>
	/// None is -1 and declared last, so the default value is FourParts.
	/// </summary>
	public enum ToothShapes
	{
		FourParts = 0,
		FiveParts = 1,
		None = -1,
	}

	/// <summary>
	/// Surfaces O to D take bits 1 to 64, so M | O | D is 32 + 1 + 64 = 97. All is its own bit,
	/// 512, not the union 511 of the others, so (x &amp; All) checks only that bit.
	/// </summary>
	[Flags]
	public enum ToothSurface
	{
		None = 0,
		O = 1,
		I = 2,
		P = 4,
		L = 8,
		B = 16,
		M = 32,
		D = 64,
		CK = 128,
		FCK = 256,
		All = 512,
	}

	/// <summary>
	/// T1 to T9 equal the character codes of '1' to '9' (49 to 57) and TA to TE those of 'A' to 'E'
	/// (65 to 69), so (ToothTypes)'A' is TA; 58 to 64 are unnamed.
	/// </summary>
	public enum ToothTypes
	{
		None = 0,
		T1 = 49,
		T2 = 50,
		T3 = 51,
		T4 = 52,
		T5 = 53,
		T6 = 54,
		T7 = 55,
		T8 = 56,
		T9 = 57,
		TA = 65,
		TB = 66,
		TC = 67,
		TD = 68,
		TE = 69,
	}

	/// <summary>
	/// Despite [Flags], values count 1 to 6 instead of taking separate bits: Molar 3 equals
	/// ForeTooth | Premolar, so Molar.HasFlag(ForeTooth) is true; compare these with ==.
	/// </summary>
	[Flags]
	public enum ToothVariety
	{
		None = 0,
		ForeTooth = 1,
		Premolar = 2,
		Molar = 3,
		BabyForeTooth = 4,
		BabyPremolar = 5,
		DogTooth = 6,
	}

	/// <summary>
	/// Each TLn member has the value n and the numbers are sparse, so casting an unlisted number
	/// such as 7 yields an unnamed value; Enum.IsDefined reports whether a number is listed.
	/// </summary>
	public enum TreatmentLiteral
	{
		None = 0,
		TL1 = 1,
		TL2 = 2,
		TL3 = 3,
		TL4 = 4,
		TL5 = 5,
		TL6 = 6,
		TL13 = 13,
		TL23 = 23,
		TL29 = 29,
		TL30 = 30,
		TL31 = 31,
		TL34 = 34,
		TL39 = 39,
		TL40 = 40,
		TL51 = 51,
		TL52 = 52,
		TL53 = 53,
		TL54 = 54,
		TL55 = 55,
		TL56 = 56,
		TL68 = 68,
		TL69 = 69,
		TL70 = 70,
		TL73 = 73,
		TL74 = 74,
		TL75 = 75,
		TL76 = 76,
		TL77 = 77,
		TL78 = 78,
		TL80 = 80,
		TL81 = 81,
		TL83 = 83,
		TL84 = 84,
		TL90 = 90,
		TL103 = 103,
		TL104 = 104,
		TL122 = 122,
		TL123 = 123,
		TL127 = 127,
		TL128 = 128,
		TL156 = 156,
		TL157 = 157,
		TL158 = 158,
		TL159 = 159,
		TL198 = 198,
		TL199 = 199,
		TL203 = 203,
		TL208 = 208,
		TL209 = 209,
		TL213 = 213,
		TL214 = 214,
		TL222 = 222,
		TL231 = 231,
		TL232 = 232,
		TL236 = 236,
		TL237 = 237,
		TL238 = 238,
		TL241 = 241,
		TL242 = 242,
		TL243 = 243,
		TL254 = 254,
		TL303 = 303,
		TL304 = 304,
		TL305 = 305,
		TL306 = 306,
		TL307 = 307,
		TL308 = 308,
		TL309 = 309,
		TL326 = 326,
		TL327 = 327,
		TL328 = 328,
		TL329 = 329,
		TL331 = 331,
		TL332 = 332,
		TL333 = 333,
		TL336 = 336,
		TL337 = 337,
		TL338 = 338,
		TL339 = 339,
		TL340 = 340,
		TL341 = 341,
		TL344 = 344,
		TL345 = 345,
		TL361 = 361,
		TL362 = 362,
		TL363 = 363,
		TL364 = 364,
		TL365 = 365,
		TL366 = 366,
		TL378 = 378,
		/// <summary>
		/// Declared out of numeric order, as also at TL2326 and TL2626; only the explicitly
		/// assigned numbers matter.
		/// </summary>
		TL390 = 390,
		TL391 = 391,
		TL379 = 379,
		TL401 = 401,
		TL402 = 402,
		TL403 = 403,
		TL404 = 404,
		TL418 = 418,
		TL423 = 423,
		TL424 = 424,
		TL425 = 425,
		TL426 = 426,
		TL427 = 427,
		TL437 = 437,
		TL460 = 460,
		TL461 = 461,
		TL466 = 466,
		TL472 = 472,
		TL473 = 473,
		TL518 = 518,
		TL519 = 519,
		TL520 = 520,
		TL523 = 523,
		TL524 = 524,
		TL525 = 525,
		TL528 = 528,
		TL529 = 529,
		TL530 = 530,
		TL533 = 533,
		TL534 = 534,
		TL535 = 535,
		TL536 = 536,
		TL537 = 537,
		TL551 = 551,
		TL552 = 552,
		TL553 = 553,
		TL554 = 554,
		TL555 = 555,
		TL706 = 706,
		TL1008 = 1008,
		TL1009 = 1009,
		TL1010 = 1010,
		TL1026 = 1026,
		TL1027 = 1027,
		TL1028 = 1028,
		TL1030 = 1030,
		TL1031 = 1031,
		TL1032 = 1032,
		TL1036 = 1036,
		TL1037 = 1037,
		TL1038 = 1038,
		TL1050 = 1050,
		TL1051 = 1051,
		TL1052 = 1052,
		TL1076 = 1076,
		TL1077 = 1077,
		TL1079 = 1079,
		TL1080 = 1080,
		TL1093 = 1093,
		TL1094 = 1094,
		TL1095 = 1095,
		TL1096 = 1096,
		TL1101 = 1101,
		TL1102 = 1102,
		TL1103 = 1103,
		TL1104 = 1104,
		TL1105 = 1105,
		TL1107 = 1107,
		TL1108 = 1108,
		TL1109 = 1109,
		TL1111 = 1111,
		TL1112 = 1112,
		TL1113 = 1113,
		TL1119 = 1119,
		TL1120 = 1120,
		TL1121 = 1121,
		TL1127 = 1127,
		TL1128 = 1128,
		TL1129 = 1129,
		TL1131 = 1131,
		TL1132 = 1132,
		TL1133 = 1133,
		TL1136 = 1136,
		TL1141 = 1141,
		TL1142 = 1142,
		TL1143 = 1143,
		TL1144 = 1144,
		TL1145 = 1145,
		TL1146 = 1146,
		TL1147 = 1147,
		TL1148 = 1148,
		TL1149 = 1149,
		TL1153 = 1153,
		TL1154 = 1154,
		TL1155 = 1155,
		TL1159 = 1159,
		TL1160 = 1160,
		TL1161 = 1161,
		TL1165 = 1165,
		TL1166 = 1166,
		TL1167 = 1167,
		TL1183 = 1183,
		TL1184 = 1184,
		TL1186 = 1186,
		TL1187 = 1187,
		TL1188 = 1188,
		TL1190 = 1190,
		TL1191 = 1191,
		TL1192 = 1192,
		TL1194 = 1194,
		TL1195 = 1195,
		TL1196 = 1196,
		TL1197 = 1197,
		TL1204 = 1204,
		TL1205 = 1205,
		TL1206 = 1206,
		TL1208 = 1208,
		TL1209 = 1209,
		TL1210 = 1210,
		TL1212 = 1212,
		TL1213 = 1213,
		TL1214 = 1214,
		TL1216 = 1216,
		TL1217 = 1217,
		TL1219 = 1219,
		TL1220 = 1220,
		TL1240 = 1240,
		TL1241 = 1241,
		TL1242 = 1242,
		TL1243 = 1243,
		TL1244 = 1244,
		TL1245 = 1245,
		TL1246 = 1246,
		TL1247 = 1247,
		TL1248 = 1248,
		TL1249 = 1249,
		TL1250 = 1250,
		TL1251 = 1251,
		TL1252 = 1252,
		TL1253 = 1253,
		TL1254 = 1254,
		TL1255 = 1255,
		TL1256 = 1256,
		TL1257 = 1257,
		TL1258 = 1258,
		TL1259 = 1259,
		TL1260 = 1260,
		TL1261 = 1261,
		TL1262 = 1262,
		TL1263 = 1263,
		TL1404 = 1404,
		TL1405 = 1405,
		TL1422 = 1422,
		TL1440 = 1440,
		TL1443 = 1443,
		TL1447 = 1447,
		TL1454 = 1454,
		TL1455 = 1455,
		TL1458 = 1458,
		TL1459 = 1459,
		TL1460 = 1460,
		TL1462 = 1462,
		TL1463 = 1463,
		TL1464 = 1464,
		TL1465 = 1465,
		TL1466 = 1466,
		TL1481 = 1481,
		TL1800 = 1800,
		TL2001 = 2001,
		TL2004 = 2004,
		TL2010 = 2010,
		TL2011 = 2011,
		TL2104 = 2104,
		TL2201 = 2201,
		TL2216 = 2216,
		TL2282 = 2282,
		TL2290 = 2290,
		TL2293 = 2293,
		TL2294 = 2294,
		TL2295 = 2295,
		TL2300 = 2300,
		TL2301 = 2301,
		TL2302 = 2302,
		TL2303 = 2303,
		TL2304 = 2304,
		TL2305 = 2305,
		TL2306 = 2306,
		TL2307 = 2307,
		TL2308 = 2308,
		TL2309 = 2309,
		TL2310 = 2310,
		TL2311 = 2311,
		TL2312 = 2312,
		TL2321 = 2321,
		TL2324 = 2324,
		TL2325 = 2325,
		TL2385 = 2385,
		TL2386 = 2386,
		TL2387 = 2387,
		TL2436 = 2436,
		TL2437 = 2437,
		TL2461 = 2461,
		TL2462 = 2462,
		TL2493 = 2493,
		TL2494 = 2494,
		TL2326 = 2326,
		TL2327 = 2327,
		TL2351 = 2351,
		TL2352 = 2352,
		TL2355 = 2355,
		TL2356 = 2356,
		TL2359 = 2359,
		TL2360 = 2360,
		TL2361 = 2361,
		TL2363 = 2363,
		TL2364 = 2364,
		TL2367 = 2367,
		TL2368 = 2368,
		TL2371 = 2371,
		TL2532 = 2532,
		TL2533 = 2533,
		TL2534 = 2534,
		TL2535 = 2535,
		TL2613 = 2613,
		TL2614 = 2614,
		TL2616 = 2616,
		TL2617 = 2617,
		TL2618 = 2618,
		TL2731 = 2731,
		TL2738 = 2738,
		TL2740 = 2740,
		TL2741 = 2741,
		TL2748 = 2748,
		TL2750 = 2750,
		TL2626 = 2626,
		TL2630 = 2630,
		TL2652 = 2652,
		TL2656 = 2656,
		TL2668 = 2668,
		TL2669 = 2669,
		TL2670 = 2670,
		TL2671 = 2671,
		TL2690 = 2690,
		TL2691 = 2691,
		TL2692 = 2692,
		TL2693 = 2693,
		TL2696 = 2696,
		TL2697 = 2697,
		TL2698 = 2698,
		TL2699 = 2699,
		TL2702 = 2702,
		TL2703 = 2703,
		TL2704 = 2704,
		TL2705 = 2705,
		TL2720 = 2720,
		TL2721 = 2721,
		TL2722 = 2722,
		TL2792 = 2792,
		TL2834 = 2834,
		TL2835 = 2835,
		TL2836 = 2836,
		TL2839 = 2839,
		TL2840 = 2840,
		TL2841 = 2841,
		TL2951 = 2951,
		TL2952 = 2952,
		TL2953 = 2953,
		TL2954 = 2954,
		TL2955 = 2955,
		TL2958 = 2958,
		TL2959 = 2959,
		TL2960 = 2960,
		TL2983 = 2983,
		TL2987 = 2987,
		TL2989 = 2989,
		TL2990 = 2990,
		TL2991 = 2991,
		TL2992 = 2992,
		TL3419 = 3419,
		TL3420 = 3420,
		TL3441 = 3441,
		TL3442 = 3442,
		TL3443 = 3443,
		TL3444 = 3444,
		TL3474 = 3474,
		TL3487 = 3487,
		TL3488 = 3488,
		TL3496 = 3496,
		TL3497 = 3497,
		TL3498 = 3498,
		TL3499 = 3499,
		TL3500 = 3500,
		TL3510 = 3510,
		TL3511 = 3511,
		TL3512 = 3512,
		TL3513 = 3513,
		TL3514 = 3514,
		TL3515 = 3515,
		TL3516 = 3516,
		TL3517 = 3517,
		TL3518 = 3518,
		TL3519 = 3519,
		TL3520 = 3520,
		TL3559 = 3559,
		TL3600 = 3600,
		TL3601 = 3601,
		TL3602 = 3602,
		TL3608 = 3608,
		TL3609 = 3609,
		TL3610 = 3610,
		TL3611 = 3611,
		TL3619 = 3619,
		TL3620 = 3620,
		TL3623 = 3623,
		TL3624 = 3624,
		TL3653 = 3653,
		TL3654 = 3654,
		TL3655 = 3655,
		TL3656 = 3656,
		TL3657 = 3657,
		TL3658 = 3658,
		TL3659 = 3659,
		TL3660 = 3660,
		TL3661 = 3661,
		TL3662 = 3662,
		TL3663 = 3663,
		TL3664 = 3664,
		TL3665 = 3665,
		TL4000 = 4000,
		TL4211 = 4211,
		TL4212 = 4212,
		TL4213 = 4213,
		TL4214 = 4214,
		TL4217 = 4217,
		TL4218 = 4218,
		TL4219 = 4219,
		TL4220 = 4220,
		TL4223 = 4223,
		TL4224 = 4224,
		TL4230 = 4230,
		TL4231 = 4231,
		TL4232 = 4232,
		TL4236 = 4236,
		TL4241 = 4241,
		TL4242 = 4242,
		TL4243 = 4243,
		TL4244 = 4244,
		TL4245 = 4245,
		TL4246 = 4246,
		TL4247 = 4247,
		TL4264 = 4264,
		TL4265 = 4265,
		TL4267 = 4267,
		TL4321 = 4321,
		TL4356 = 4356,
		TL4396 = 4396,
		TL4420 = 4420,
		TL4421 = 4421,
		TL4422 = 4422,
		TL4423 = 4423,
		TL4432 = 4432,
		TL4701 = 4701,
		TL4702 = 4702,
		TL4703 = 4703,
		TL4704 = 4704,
		TL4997 = 4997,
	}

	public enum ViewTypes
	{
		None = 0,
		Examine = 1,
		Status = 2,
		Roots = 3,
	}
}
