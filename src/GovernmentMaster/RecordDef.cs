using System;

namespace GarreRen.AllaRa.GovernmentMaster
{
	/// <summary>
	/// 厚生労働省マスターの一項目の定義 (MasterSchema)
	/// </summary>
	public class RecordDef
	{
		private Enum _eField;
		private string _strName = "";
		private RecordMode _rm;
		private int _iLength;
		private RecordFormat _rf;

		/// <param name="eField">the column: a DiseaseField, TreatmentField, MedicineField ... value</param>
		public RecordDef(Enum eField, string strName, RecordMode rm, int iLength, RecordFormat rf)
		{
			this._eField = eField;
			this._strName = strName;
			this._rm = rm;
			this._iLength = iLength;
			this._rf = rf;
		}
	}
}
