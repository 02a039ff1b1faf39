/*
 * Holds treatment state as structs. PTreatmentProgress records one PTreatmentState per treatment
 * step, plus display flags, counters and the last examine time. Clear puts it in its empty form.
 * PTreatmentHistory keeps step states, a surgical count and ArrayLists of medicine stages and
 * examine and SPT dates.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace GarreRen.AllaRa
{
	[Serializable()]
	public struct PTreatmentProgress
	{
		public PTreatmentState Examine;
		public PTreatmentState Examine2;
		public PTreatmentState ConsultancyFee;
		public PTreatmentState Scaling;
		public PTreatmentState ReScaling;
		public PTreatmentState SRP;
		public PTreatmentState ReSRP;
		public PTreatmentState PCur;
		public PTreatmentState RePCur;
		public PTreatmentState SpecailMedicine;
		public PTreatmentState SurgicalOperation;

		public PTreatmentState PartialExamine;
		public PTreatmentState SPT;
		public PTreatmentState BasicTreatment;

		public Boolean IsHouseCall;
		public Boolean ShowToothSelector;
		public Boolean FirstTime;
		public Boolean IsEmpty;
		public Boolean Disabled;

		public Int32 SPTCount;
		public Int32 ExamineCount;
		public DateTime LastExamineData;

		/// <summary>
		/// Sets every step to No, flags to false except IsEmpty (true), counts to zero and
		/// LastExamineData to the default DateTime. A default-initialised struct has IsEmpty false
		/// and each state at the enum's zero value, which need not match, so call Clear to get an
		/// empty record.
		/// </summary>
		public void Clear()
		{
			Examine = PTreatmentState.No;
			Examine2 = PTreatmentState.No;
			ConsultancyFee = PTreatmentState.No;
			Scaling = PTreatmentState.No;
			ReScaling = PTreatmentState.No;
			SRP = PTreatmentState.No;
			ReSRP = PTreatmentState.No;
			PCur = PTreatmentState.No;
			RePCur = PTreatmentState.No;
			SpecailMedicine = PTreatmentState.No;
			SurgicalOperation = PTreatmentState.No;
			
			PartialExamine = PTreatmentState.No;
			SPT = PTreatmentState.No;
			BasicTreatment = PTreatmentState.No;

			ShowToothSelector = false;
			FirstTime = false;
			IsEmpty = true;
			Disabled = false;
			IsHouseCall = false;
			ExamineCount = 0;
			SPTCount = 0;
			LastExamineData = new DateTime();
		}
	}

	/// <summary>
	/// In a default instance the ArrayList fields are null until assigned, so readers must set or
	/// check them before use.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1), Serializable()]
	public struct PTreatmentHistory
	{
		public PTreatmentState Scaling;
		public PTreatmentState ReScaling;
		public PTreatmentState SRP;
		public PTreatmentState ReSRP;
		public PTreatmentState PCur;
		public PTreatmentState RePCur;
		public Int32 SurgicalOperation;
		public ArrayList SpecailMedicineStage;
		
		private ArrayList _alExamine;
		public ArrayList ExamineDateList { get { return _alExamine; } set { _alExamine = value; } }
		private ArrayList _alSPT;
		public ArrayList SPTDateList { get { return _alSPT; } set { _alSPT = value; } }
	}
}
