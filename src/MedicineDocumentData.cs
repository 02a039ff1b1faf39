using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// The last medicine-information or prescription document printed for a sitting
	/// (CureUnit.MedicineDocumentData, kept in the patient file). GlobalMethod.PrintMedicineDocument
	/// reads it and returns its replacement; no member is read anywhere yet.
	/// </summary>
	[Serializable]
	public class MedicineDocumentData
	{
		public MedicineDocumentData()
		{
		}
	}
}
