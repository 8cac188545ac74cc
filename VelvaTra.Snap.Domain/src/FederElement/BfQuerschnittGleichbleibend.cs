/*
 * Validates the geometry of a bending spring with a constant cross section. The type only fixes
 * the snap group to BiegeSchnappVerbindung and checks RastWippLänge and SchnappHöhe.
 * FederElementBase.CalcPsi gives this type a taper factor of 0.
 */
using VelvaTra.Snap.Domain.Graphics;
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Language.Properties;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.Interfaces;

namespace VelvaTra.Snap.Domain.FederElement
{
    public class BfQuerschnittGleichbleibend : GeradeBiegeFeder
    {
        #region Konstruktoren

        public BfQuerschnittGleichbleibend() : base(ETypeOfSnapGroup.BiegeSchnappVerbindung)
        { }

        #endregion Konstruktoren

        #region Methoden
        /// <summary>
        /// Validation der Parameter in Gruppe 1 
        /// </summary>
        /// <returns>Info zu den einzelnen eventuellen Fehlern</returns>
        public string ValidateGeometrieData()
        {
            // Checks run in a fixed order: missing values first, then RastWippLänge ≤ 0, then
            // SchnappHöhe ≤ 0. Only the first failure is reported, and null means both values are
            // present and positive.
            string info = null;
            if (!(this.RastWippLänge.HasValue && this.SchnappHöhe.HasValue))
            {
                info = Resources.es_fehlen__noch__Eingabewerte_bezüglich_Federelement_bzw__Verbindungsart;
            }
            else if (this.RastWippLänge <= 0)
            {
                info = Resources.l__Rast_Wipplänge__muss_gr_0_mm_sein;
            }
            else if (this.SchnappHöhe <= 0)
            {
                info = Resources.H__Schnapphöhe__muss_gr_0_mm_sein;
            }
            return info;
        }
        #endregion Methoden
    }
}
