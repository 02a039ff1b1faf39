/*
 * Immutable holder pairing a dosage-form number with a text and a unit, all fixed once by the
 * constructor.
 */
namespace GarreRen.AllaRa
{
    public class CommonNameMedicineItem
    {
        public readonly int DosageForms;
        public readonly string Text = "";
        public readonly string Unit = "";

        public CommonNameMedicineItem(int iDosageForms, string strText, string strUnit)
        {
            DosageForms = iDosageForms;
            Text = strText;
            Unit = strUnit;
        }
    }
}
