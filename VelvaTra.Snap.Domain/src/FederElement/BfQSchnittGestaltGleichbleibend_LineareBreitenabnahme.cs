/*
 * Straight bending spring whose width falls linearly from BreitAnEinspannstelle, taken from the
 * cross-section, to BreiteAmHaken at the hook. BreiteAmHaken is added to the inherited parameter
 * list as a double in mm with two decimals. GeometrieInputsAreValid only requires it to be
 * present. ValidateGeometrieData checks that the clamp width exceeds it and that all lengths are
 * positive.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.Graphics;
using System.Collections.Generic;

namespace VelvaTra.Snap.Domain.FederElement
{
    public class BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme : GeradeBiegeFeder
    {
        #region private fields
        private double? _breiteAmHaken;
        #endregion

        #region constructors

        public BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme() : base(Definitions.ETypeOfSnapGroup.BiegeSchnappVerbindung)
        {
        }

        #endregion

        #region public properties

        /// <summary>
        /// Null while no cross-section is assigned or the shape gives no width.
        /// </summary>
        public double? BreitAnEinspannstelle => Querschnitt?.BreiteAnEinspannstelle;

        public double? BreiteAmHaken
        {
            get
            {
                return _breiteAmHaken;
            }
            set
            {
                _breiteAmHaken = value;
            }
        }
        public double? HöheAnEinspannstelle => Querschnitt?.HöheAnEinspannstelle;
        #endregion

        #region public methodes

        public string ValidateGeometrieData()
        {
            string info = null;

            // Returns null on success, otherwise the first failing message. The width order is
            // tested before positivity: 5 and 5 fail as b1 not greater than b2, while 5 and −1
            // pass that test and fail the next one. The clamp width is part of the presence check,
            // so a missing cross-section is reported as missing input.
            if (!BreitAnEinspannstelle.HasValue || !BreiteAmHaken.HasValue || !SchnappHöhe.HasValue || !RastWippLänge.HasValue)
                info = Resources.es_fehlen__noch__Eingabewerte_bezüglich_Federelement_bzw__Verbindungsart;


            else if ((BreitAnEinspannstelle <= BreiteAmHaken)) info = Resources.b1_muss_gr_b2_sein;
            else if (BreitAnEinspannstelle <= 0 || BreiteAmHaken <= 0) info = Resources.b1_und_b2_müssen_gr_0_mm_sein;
            else if (RastWippLänge <= 0) info = Resources.l_muss_gr_0_mm_sein;
            else if (SchnappHöhe <= 0) info = Resources.gross_H_muss_gr_0_mm_sein;

            return info;
        }

        public override bool GeometrieInputsAreValid(out string info)
        {
            info = null;

            if (!base.GeometrieInputsAreValid(out info))
            {
                return false;
            }

            // When the base check fails, its info is passed out unchanged; beyond that, only the
            // presence of BreiteAmHaken is required.
            return BreiteAmHaken.HasValue;
        }
        #endregion

        #region overrides
        public override List<XParameterItem> GetXParameterList()
        {
            var items = base.GetXParameterList();

            items.Add(new XParameterItem()
            {
                NameOf = nameof(BreiteAmHaken),
                KlarText = Resources.Breite_am_Haken__b2_,
                Unit = "mm",
                TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
                ValueFormat = "N2"
            });

            return items;
        }
        #endregion
    }
}
