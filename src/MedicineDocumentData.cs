using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// The last medicine-information or prescription document printed for a sitting
	/// (CureUnit.MedicineDocumentData, kept in the patient file). GlobalMethod.PrintMedicineDocument
	/// starts the next print of the sitting from these values and returns the ones it used.
	/// </summary>
	[Serializable]
	public class MedicineDocumentData
	{
		/// <summary>交付年月日</summary>
		public DateTime PrintDate;

		/// <summary>処方せんの使用期間 (空なら交付の日を含めて 4 日)</summary>
		public DateTime ValidDate;

		/// <summary>担当医 (処方せんでは後発医薬品への変更可の署名)</summary>
		public string Dentist = "";

		/// <summary>備考</summary>
		public string Comment = "";

		/// <summary>処方せんの後発医薬品への変更可</summary>
		public bool AllowGeneric;

		public MedicineDocumentData()
		{
		}

		public MedicineDocumentData(MedicineDocumentData source)
		{
			this.PrintDate = source.PrintDate;
			this.ValidDate = source.ValidDate;
			this.Dentist = source.Dentist;
			this.Comment = source.Comment;
			this.AllowGeneric = source.AllowGeneric;
		}
	}
}
