/*
 * Base dialog that keeps a date for subclasses. Its virtual setter does nothing, and its getter
 * returns null.
 */
using System;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
  public partial class TreatmentPiecePropertyForm : StandardForm
  {
    protected DateTime _dt;

    public TreatmentPiecePropertyForm(DateTime dt)
    {
      _dt = dt;
    }

    public virtual void SetTreatmentPiece(TreatmentPiece tp)
    {
    }

    public virtual TreatmentPiece GetTreatmentPiece()
    {
      return null;
    }
  }
}
