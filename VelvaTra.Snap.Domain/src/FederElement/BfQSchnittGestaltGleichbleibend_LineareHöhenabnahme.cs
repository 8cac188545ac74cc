/*
 * Straight bending spring whose height falls linearly from HöheAnEinspannstelle at the clamp, read
 * from the assigned cross-section, to HöheAmHaken at the hook. HöheAmHaken joins the inherited
 * parameter list as a double in mm with two decimals. GeometrieInputsAreValid needs only the base
 * inputs and HöheAmHaken to be present. ValidateGeometrieData adds the range rules and returns a
 * localized message.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.Graphics;
using System;
using System.Collections.Generic;

namespace VelvaTra.Snap.Domain.FederElement
{
    public class BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme : GeradeBiegeFeder
    {
        #region private fields

        private double? _höheAmHaken;
        #endregion

        #region constructors
        public BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme() : base(Definitions.ETypeOfSnapGroup.BiegeSchnappVerbindung)
        {
        }

        #endregion

        #region public properties

        public double? BreitAnEinspannstelle => Querschnitt?.BreiteAnEinspannstelle;

        public double? HöheAmHaken
        {
            get
            {
                return _höheAmHaken;
            }
            set
            {
                _höheAmHaken = value;
            }
        }

        public double? HöheAnEinspannstelle => Querschnitt?.HöheAnEinspannstelle;
        #endregion

        #region public methodes

        public string ValidateGeometrieData()
        {
            string info = null;

            // Null means valid; otherwise only the first failing rule's message is returned. The
            // height order comes before positivity, so h1 = 2 and h2 = 3 report h1 not greater
            // than h2, while h1 = 3 and h2 = 2 go on to the next rule.
            if (!HöheAnEinspannstelle.HasValue || !HöheAmHaken.HasValue || !SchnappHöhe.HasValue || !RastWippLänge.HasValue)
                info = Resources.es_fehlen__noch__Eingabewerte_bezüglich_Federelement_bzw__Verbindungsart;


            else if ((HöheAnEinspannstelle <= HöheAmHaken)) info = Resources.h1_muss_gr_h2_sein;
            else if (HöheAnEinspannstelle <= 0 || HöheAmHaken <= 0) info = Resources.h1_und_h2_müssen_gr_0_mm_sein;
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

            // Reached only after the base check passed; zero or negative heights still pass here
            // and are caught by ValidateGeometrieData.
            return HöheAmHaken.HasValue;
        }

        #endregion

        #region overrides

        public override List<XParameterItem> GetXParameterList()
        {
            var items = base.GetXParameterList();

            items.Add(new XParameterItem()
            {
                NameOf = nameof(HöheAmHaken),
                KlarText = Resources.Höhe_am_Haken__h2_,
                Unit = "mm",
                TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
                ValueFormat = "N2"
            });

            return items;
        }

        #endregion

    }
}
