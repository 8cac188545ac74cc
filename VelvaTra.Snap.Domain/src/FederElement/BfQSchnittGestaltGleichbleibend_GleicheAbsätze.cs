/*
 * Straight bending spring variant with a number of equal steps, AnzahlAbsätze. It adds that count
 * to the inherited parameter list and to both checks. GeometrieInputsAreValid only asks that
 * values be present, while ValidateGeometrieData also checks ranges and returns a localized
 * message. The height at the clamp is read from the assigned cross-section and is null while none
 * is set.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.Graphics;
using System.Collections.Generic;

namespace VelvaTra.Snap.Domain.FederElement
{
    public class BfQSchnittGestaltGleichbleibend_GleicheAbsätze : GeradeBiegeFeder
    {
        #region private fields
        private int? _anzahlAbsätze;
        #endregion

        #region constructors

        public BfQSchnittGestaltGleichbleibend_GleicheAbsätze() : base(Definitions.ETypeOfSnapGroup.BiegeSchnappVerbindung)
        {
        }

        #endregion

        #region public properties

        public int? AnzahlAbsätze
        {
            get
            {
                return _anzahlAbsätze;
            }
            set
            {
                _anzahlAbsätze = value;
            }
        }

        public double? HöheAnEinspannstelle => Querschnitt?.HöheAnEinspannstelle;
        

        #endregion
        #region overrides

        public override bool GeometrieInputsAreValid(out string info)
        {
            info = null;

            if (!base.GeometrieInputsAreValid(out info))
            {
                return false;
            }

            // The base check runs first and its info is passed out unchanged. Only presence counts
            // here; ranges are left to ValidateGeometrieData.
            return (AnzahlAbsätze.HasValue && HöheAnEinspannstelle.HasValue);
        }

        public override List<XParameterItem> GetXParameterList()
        {
            var items = base.GetXParameterList();

            // Typed as Int with format N0 and no unit, so the count shows without decimals.
            items.Add(new XParameterItem()
            {
                NameOf = nameof(AnzahlAbsätze),
                KlarText = Resources.Anzahl_der_Absätze,
                Unit = string.Empty,
                TypeOfParameterValue = Definitions.ETypeOfParameterValue.Int,
                ValueFormat = "N0"
            });

            return items;
        }
        public string ValidateGeometrieData()
        {
            string info = null;

            // Returns null when every check passes, otherwise only the first failing message.
            // Missing values are tested first, so the lifted comparisons below never see null. A
            // count of 1 or less is rejected, which makes 2 the smallest count accepted.
            if (!AnzahlAbsätze.HasValue || !HöheAnEinspannstelle.HasValue || !SchnappHöhe.HasValue || !RastWippLänge.HasValue)
                info = Resources.es_fehlen__noch__Eingabewerte_bezüglich_Federelement_bzw__Verbindungsart;


            else if (HöheAnEinspannstelle <= 0) info = Resources.klein_h_muss_gr_0_mm_sein;
            else if (RastWippLänge <= 0) info = Resources.l_muss_gr_0_mm_sein;
            else if (SchnappHöhe <= 0) info = Resources.gross_H_muss_gr_0_mm_sein;
            else if (AnzahlAbsätze <= 1) info = Resources.Anzahl_der_Absätze_muss_gr_1_sein;
            return info;
        }
        #endregion
    }
}
