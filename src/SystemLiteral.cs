/*
 * Holds shared constants: age thresholds, calculation and treatment counts, application
 * categories, and fixed code numbers grouped by name prefix. It also defines a base code for
 * user-defined diseases and a text for no insured treatment. All values are compile-time
 * constants, so code that uses them compiles the values in directly. IsTreatmentLiteral checks a
 * code number against the TreatmentLiteral enum.
 */
using System;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// システムで使用する定数を定義します
	/// </summary>
	public static class SystemLiteral
	{
		#region 年齢
		public const Int32	AGE3	= 3;	/// 3 歳
		public const Int32	AGE5	= 5;	/// 5 歳
		public const Int32	AGE6	= 6;	/// 6 歳
		public const Int32	AGE16	= 16;	/// 16 歳
		public const Int32	AGE18	= 18;	/// 18 歳
		public const Int32	AGE75	= 75;	/// 75 歳
		#endregion
		#region 算定回数
		public const Int32	MC6		= 6;	/// 6 回
		#endregion
		#region 施術回数
		public const Int32	TC1		= 1;	/// 1 回
		public const Int32	TC10	= 10;	/// 10 回
		public const Int32	TC20	= 20;	/// 20 回
		#endregion
		#region 適用区分
		public const Int32	RC1		= 1;	/// 適用区分 1
		public const Int32	RC2		= 2;	/// 適用区分 2
		public const Int32	RC3		= 3;	/// 適用区分 3
		public const Int32	RC4		= 4;	/// 適用区分 4
		#endregion

		public const Int32 ML620006554 = 620006554;

		public const Int32 ML689530014 = 689530014;

		public const Int32 ML661110006 = 661110006;
		public const Int32 ML660450003 = 660450003;
		public const Int32 ML661110030 = 661110030;
		public const Int32 ML661110023 = 661110023;
		public const Int32 ML661110025 = 661110025;
		public const Int32 ML661110027 = 661110027;
		public const Int32 ML630010070 = 630010070;
		public const Int32 ML630010071 = 630010071;

		public const Int32 SSL313000550 = 313000550;

		public const Int32 SIL170011710 = 170011710;
		public const Int32 SIL170022290 = 170022290;
		public const Int32 SIL170028810 = 170028810;

		public const Int32 DL204 = 204;
		public const Int32 DL205 = 205;
		public const Int32 DL207 = 207;
		public const Int32 DL208 = 208;
		public const Int32 DL442 = 442;
		public const Int32 DL481 = 481;

		/// <summary>
		/// RemoveCommentForm.GetKarteComment puts this value on cut comments and CO830000040 on
		/// removal comments.
		/// </summary>
		public const Int32 COOPTIONALCOMMENT = 810000001;
		public const Int32 CO820000027 = 820000027;
		public const Int32 CO820000023 = 820000023;
		public const Int32 CO820000034 = 820000034;
		public const Int32 CO830000040 = 830000040;
		public const Int32 CO840000120 = 840000120;
		public const Int32 COMMG = 840000121;
		public const Int32 COChB = 840000122;
		public const Int32 COGoA = 840000123;
		public const Int32 COPtg = 840000124;
		public const Int32 CO840000116 = 840000116;
		
		public const Int32 CODISTINCTIONCODE = 99;
		
		/// this const is base code number for user defined diseases
		public const Int32 USERDEFINEDDISEASECODEBASE = 2001;
		
		public const string NOTREATMENT = "保険治療なし";

		public const Int32 MEDICINENUMBER = 600000000;

		/// <summary>
		/// Returns true only when iCodeNumber equals a member declared in TreatmentLiteral.
		/// Enum.IsDefined accepts the int argument only if the enum's underlying type is Int32.
		/// </summary>
		public static bool IsTreatmentLiteral(int iCodeNumber)
		{
			return Enum.IsDefined(typeof(TreatmentLiteral), iCodeNumber); 
		}
	}
}
