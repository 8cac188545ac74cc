/*
 * Validates a straight bending spring with equal steps (GleicheAbsätze) and its latch. The base
 * latch check comes first, followed by the spring's geometry, cross-section and other-data checks.
 * Last comes the inherited critical RastWippLänge test, so the length is compared only once the
 * other data has passed. Each failure is reported once through OnInvalidInfo and returned, and a
 * successful run returns null.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Validation;
using Telvibex.Common;

namespace VelvaTra.Snap.Validation.GeradeBiegefeder
{
    public class BfQSchnittGestaltGleichbleibend_GleicheAbsätzeInputValidation : BaseFederElementInputValidation
    {
        private BfQSchnittGestaltGleichbleibend_GleicheAbsätze _bfQuerschnittGleichbleibendGleicheAbsätze;

        public BfQSchnittGestaltGleichbleibend_GleicheAbsätzeInputValidation(BfQSchnittGestaltGleichbleibend_GleicheAbsätze bfQuerschnittGleichbleibendGleicheAbsätze)
            : base(bfQuerschnittGleichbleibendGleicheAbsätze?.RastElement)

        {
            _bfQuerschnittGleichbleibendGleicheAbsätze = bfQuerschnittGleichbleibendGleicheAbsätze;
        }

        public override string InputsValidation()
        {
            // Latch failures arrive already reported by the base, so they are returned without
            // another handler call.
            string invalidInfo = base.InputsValidation();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                return invalidInfo; //failed
            }

            invalidInfo = _bfQuerschnittGleichbleibendGleicheAbsätze.ValidateGeometrieData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo; //failed
            }

            invalidInfo = _bfQuerschnittGleichbleibendGleicheAbsätze.ValidateQuerschnittData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }
            invalidInfo = _bfQuerschnittGleichbleibendGleicheAbsätze.ValidateOtherData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }

            // Runs last so the critical length is computed from inputs that already passed the
            // earlier checks. On failure the out message holds the critical length.
            if (KritischeRastWipplängeUnterschritten(_bfQuerschnittGleichbleibendGleicheAbsätze, out invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo; 
            }

            // On this path KritischeRastWipplängeUnterschritten has set invalidInfo to null, so
            // the handler receives null, matching the returned value.
            if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
            return null;
        }

        /// <summary>
        /// If the spring's SetPropertyValue returns false, the value is written to the spring's
        /// RastElement instead.
        /// </summary>
        public override void SetInputsValueTemporär(string nameOf, object value)
        {
            if (!_bfQuerschnittGleichbleibendGleicheAbsätze.SetPropertyValue(nameOf, value))
                _bfQuerschnittGleichbleibendGleicheAbsätze.RastElement.SetPropertyValue(nameOf, value);
        }
    }
}
