/*
 * Curved bending spring of constant cross-section, built on GekrümmteBiegeFeder, which provides
 * BogenWinkel and Radius. It adds no parameters of its own. Its two checks add the presence and
 * positivity of those values to the base rules, and the clamp height is read from the assigned
 * cross-section.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.Graphics;

namespace VelvaTra.Snap.Domain.FederElement
{
    public class BfQuerschnittGleichbleibendGekrümmt : GekrümmteBiegeFeder
    {
        #region constructors

        public BfQuerschnittGleichbleibendGekrümmt() : base(Definitions.ETypeOfSnapGroup.BiegeSchnappVerbindung)
        {
        }
        #endregion
        #region public properties
        public double? HöheAnEinspannstelle => Querschnitt?.HöheAnEinspannstelle;
        #endregion

        #region public methodes

        public override bool GeometrieInputsAreValid(out string info)
        {
            info = null;
            // The base check is always evaluated first and supplies info. && then short-circuits,
            // so BogenWinkel and Radius are only examined when the base check passes.
            return (base.GeometrieInputsAreValid(out info) && this.BogenWinkel.HasValue && this.Radius.HasValue);
        }

        public string ValidateGeometrieData()
        {
            string info = null;

            // The order sets which single message appears; for example, BogenWinkel 0 hides a
            // missing-range problem with SchnappHöhe or Radius.
            if (!this.BogenWinkel.HasValue || !this.SchnappHöhe.HasValue || !this.Radius.HasValue)
                info = Resources.es_fehlen__noch__Eingabewerte_bezüglich_Federelement_bzw__Verbindungsart;

            else if (this.BogenWinkel <= 0) info = Resources.φ__Bogenwinkel__muss_gr_0Grad_sein;
            else if (this.SchnappHöhe <= 0) info = Resources.H__Schnapphöhe__muss_gr_0_mm_sein;
            else if (this.Radius <= 0) info = Resources.r__Radius__muss_gr_0_mm_sein;

            return info;
        }
        #endregion
    }
}
