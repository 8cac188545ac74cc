/*
 * Straight bending spring bent through 90°, with an extra leg length, Schenkellänge. The leg is
 * added to the inherited parameter list as a double in mm. GeometrieInputsAreValid requires it
 * once the base check passes. ValidateGeometrieData checks RastWippLänge, SchnappHöhe and
 * Schenkellänge for presence and then for positive values, returning the first localized message
 * or null.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.Graphics;
using System;
using System.Collections.Generic;

namespace VelvaTra.Snap.Domain.FederElement
{
    public class BfQuerschnittGleichbleibend90GradAbgewinkelt : GeradeBiegeFeder
    {
        #region constructors

        public BfQuerschnittGleichbleibend90GradAbgewinkelt() : base(Definitions.ETypeOfSnapGroup.BiegeSchnappVerbindung)
        {
        }

        #endregion

        #region private fields

        private double? _schenkellänge;
        #endregion

        #region public properties
        /// <summary>
        /// Read from the assigned cross-section and null while none is set; the checks in this
        /// class don't use it.
        /// </summary>
        public double? HöheAnEinspannstelle => Querschnitt?.HöheAnEinspannstelle;

        public double? Schenkellänge
        {
            get
            {
                return _schenkellänge;
            }
            set
            {
                _schenkellänge = value;
            }
        }
        #endregion

        #region overrides

        public override bool GeometrieInputsAreValid(out string info)
        {
            info = null;

            if (!base.GeometrieInputsAreValid(out info))
            {
                return false;
            }

            // Only presence is required here; a zero or negative length passes and is caught by
            // ValidateGeometrieData.
            return Schenkellänge.HasValue;
        }
        
        
        public override List<XParameterItem> GetXParameterList()
        {
            var items = base.GetXParameterList();

            items.Add(new XParameterItem()
            {
                NameOf = nameof(Schenkellänge),
                KlarText = Resources.Schenkellänge__a_,
                Unit = "mm",
                TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
                ValueFormat = "N2"
            });

            return items;
        }

        public string ValidateGeometrieData()
        {
            string info = null;

            // Rules run in order and stop at the first hit; for example, RastWippLänge 0 reports
            // only the length message even if SchnappHöhe is also 0.
            if (!RastWippLänge.HasValue || !SchnappHöhe.HasValue || !Schenkellänge.HasValue)
                info = Resources.es_fehlen__noch__Eingabewerte_bezüglich_Federelement_bzw__Verbindungsart;


            else if (RastWippLänge <= 0) info = Resources.l__Rast_Wipplänge__muss_gr_0_mm_sein;
            else if (SchnappHöhe <= 0) info = Resources.H__Schnapphöhe__muss_gr_0_mm_sein;
            else if (Schenkellänge <= 0) info = Resources.a__Schenkellänge__muss_gr_0_mm_sein;

            return info;
        }

        #endregion
    }
}
