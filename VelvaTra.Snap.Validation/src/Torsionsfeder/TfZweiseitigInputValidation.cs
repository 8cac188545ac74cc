/*
 * Validates a torsion spring of the two-sided kind together with its latch. The base checks the
 * latch angles first. Then the spring's geometry, cross-section (ValidateQuerschnittData) and
 * other data are checked in that order, and the first non-blank message is reported and returned.
 * Input values are set on the spring, or on its latch when the spring does not accept the name.
 */
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Validation;
using Telvibex.Common;

namespace VelvaTra.Snap.Validation.Torsionsfeder
{
    public class TfZweiseitigInputValidation : BaseFederElementInputValidation
    {
        private TorsionZweiseitig _torsionZweiseitig;

        /// <summary>
        /// The null-conditional gives the base a null latch when the spring itself is null.
        /// </summary>
        public TfZweiseitigInputValidation(TorsionZweiseitig torsionZweiseitig)
            : base(torsionZweiseitig?.RastElement)

        {
            _torsionZweiseitig = torsionZweiseitig;
        }

        public override string InputsValidation()
        {
            string invalidInfo = base.InputsValidation();
            // The base has already told OnInvalidInfo about this failure, so no second call is
            // made.
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                return invalidInfo; //failed
            }

            invalidInfo = _torsionZweiseitig.ValidateGeometrieData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo; //failed
            }

            invalidInfo = _torsionZweiseitig.ValidateQuerschnittData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }
            invalidInfo = _torsionZweiseitig.ValidateOtherData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }

            // All checks passed at this point, so the handler gets the null or whitespace message.
            if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
            return invalidInfo;
        }

        /// <summary>
        /// When the spring's SetPropertyValue returns false, the same name and value go to its
        /// RastElement instead.
        /// </summary>
        public override void SetInputsValueTemporär(string nameOf, object value)
        {
            if (!_torsionZweiseitig.SetPropertyValue(nameOf, value))
                _torsionZweiseitig.RastElement.SetPropertyValue(nameOf, value);
        }
    }
}
