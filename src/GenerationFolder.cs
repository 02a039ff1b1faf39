/*
 * Builds paths to the files that change with the fee schedule. A date is mapped through
 * Global.GetGenerationIndex to an entry of Global.RevisionHistory, and that entry's Generation
 * name becomes a subfolder of MasterFolder.MasterPath. Government tables sit one level deeper, in
 * the gov folder inside that subfolder. The methods only combine strings and never check that a
 * file exists.
 */
using System;
using System.IO;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// The files that change with the fee schedule, in master\&lt;generation&gt; for the
	/// generation of the date given. The government masters are in its "gov" folder.
	/// </summary>
	public static class GenerationFolder
	{
		private static string GetPathName(DateTime dt, string strFile)
		{
			// Example: for a date whose generation is named G, GovernmentTreatmentMasterPathName
			// gives MasterPath\G\gov\h.txt, because GetGovernmentPathName passes "gov\h.txt" here
			// as the file part.
			string strGen = Global.RevisionHistory[Global.GetGenerationIndex(dt)].Generation;
			return Path.Combine(Path.Combine(MasterFolder.MasterPath, strGen), strFile);
		}

		private static string GetGovernmentPathName(DateTime dt, string strFile)
		{
			return GetPathName(dt, Path.Combine("gov", strFile));
		}

		/// <summary>歯科診療行為マスター</summary>
		public static string GovernmentTreatmentMasterPathName(DateTime dt)
		{
			return GetGovernmentPathName(dt, "h.txt");
		}

		/// <summary>医科診療行為マスター</summary>
		public static string GovernmentMedicalTreatmentMasterPathName(DateTime dt)
		{
			return GetGovernmentPathName(dt, "s.txt");
		}

		/// <summary>特定器材マスター</summary>
		public static string GovernmentEquipmentMasterPathName(DateTime dt)
		{
			return GetGovernmentPathName(dt, "t.txt");
		}

		/// <summary>医薬品マスター</summary>
		public static string GovernmentMedicinePathName(DateTime dt)
		{
			return GetGovernmentPathName(dt, "y.txt");
		}

		/// <summary>加算のテーブル: 処置, 注, 材料</summary>
		public static string GovernmentAdditionalRuleTablePathName(DateTime dt)
		{
			return GetGovernmentPathName(dt, "addrule.txt");
		}

		public static string GovernmentAdditionalNoteTablePathName(DateTime dt)
		{
			return GetGovernmentPathName(dt, "addnote.txt");
		}

		public static string GovernmentAdditionalMaterialTablePathName(DateTime dt)
		{
			return GetGovernmentPathName(dt, "addmaterial.txt");
		}

		/// <summary>電子点数表: 回数, 実日数, 年齢, 背反</summary>
		public static string GovernmentCountCheckTablePathName(DateTime dt)
		{
			return GetGovernmentPathName(dt, "count.txt");
		}

		public static string GovernmentDaysCheckTablePathName(DateTime dt)
		{
			return GetGovernmentPathName(dt, "days.txt");
		}

		public static string GovernmentAgeCheckTablePathName(DateTime dt)
		{
			return GetGovernmentPathName(dt, "age.txt");
		}

		public static string GovernmentCombinationCheckTablePathName(DateTime dt)
		{
			return GetGovernmentPathName(dt, "combination.txt");
		}

		/// <summary>レセプトの様式 (.ini) と印字位置 (.dat)</summary>
		public static string GetRezeptOverlay(DateTime dt)
		{
			// The layout .ini, the print positions .dat and the prescription layout sit directly
			// in the generation folder, not in its gov subfolder.
			return GetPathName(dt, "rezept.ini");
		}

		public static string GetRezeptPrintngData(DateTime dt)
		{
			return GetPathName(dt, "rezept.dat");
		}

		/// <summary>処方せんの様式</summary>
		public static string GetPrescriptionFileName(DateTime dt)
		{
			return GetPathName(dt, "prescription.ini");
		}
	}
}
