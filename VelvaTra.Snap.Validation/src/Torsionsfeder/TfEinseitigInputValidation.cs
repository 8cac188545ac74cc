/*
 * Validates a one-sided torsion spring and its latch, and routes named input values to the right
 * object. After the base latch check, it runs the spring's geometry, cross-section and other-data
 * checks in sequence. It stops at the first non-blank message, which it hands to OnInvalidInfo and
 * returns.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Validation;
using Telvibex.Common;

namespace VelvaTra.Snap.Validation.Torsionsfeder
{
    public class TfEinseitigInputValidation : BaseFederElementInputValidation
    {
        private TorsionEinseitig _torsionEinseitig;

        /// <summary>
        /// Passing torsionEinseitig?.RastElement means a null spring reaches the base as a null
        /// latch instead of throwing here.
        /// </summary>
        public TfEinseitigInputValidation(TorsionEinseitig torsionEinseitig)
            : base(torsionEinseitig?.RastElement)

        {
            _torsionEinseitig = torsionEinseitig;
        }


        public override string InputsValidation()
        {
            string invalidInfo = base.InputsValidation();
            // A non-blank message here comes from the latch check, which the base already
            // reported, so it is only returned.
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                return invalidInfo; //failed
            }

            invalidInfo = _torsionEinseitig.ValidateGeometrieData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo; //failed
            }

            invalidInfo = _torsionEinseitig.ValidateQuerschnittData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }
            invalidInfo = _torsionEinseitig.ValidateOtherData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }

            // Reached after every check succeeded, so the handler is given the null or blank
            // result.
            if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
            return invalidInfo;
        }

        /// <summary>
        /// The spring is tried first, and the latch receives the value only if the spring's
        /// SetPropertyValue reports false.
        /// </summary>
        public override void SetInputsValueTemporär(string nameOf, object value)
        {
            if (!_torsionEinseitig.SetPropertyValue(nameOf, value))
                _torsionEinseitig.RastElement.SetPropertyValue(nameOf, value);
        }
    }
}
