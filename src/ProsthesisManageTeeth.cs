/*
 * Builds a history entry from a diagnosis unit, also copying its CureID.
 */
namespace GarreRen.AllaRa
{
    public class ProsthesisManageTeeth : DiseaseHistoryItem
    {
        public ProsthesisManageTeeth(DiagnosisUnit source)
            : base(source)
        {
            CureID = source.CureID;
        }


    }
}
