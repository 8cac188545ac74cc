/*
 * Validates a straight bending spring with a constant cross-section bent at 90 degrees
 * (BfQuerschnittGleichbleibend90GradAbgewinkelt), along with its latch. The base checks latch
 * angles first. The spring's geometry, cross-section and other data follow, and the inherited
 * critical RastWippLänge test comes last. The first message found is reported once and returned,
 * and null is returned when all steps pass.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Validation;
using Telvibex.Common;

namespace VelvaTra.Snap.Validation.GeradeBiegefeder
{
    public class BfAbgewinkeltQuerschnittGleichbleibendInputValidation : BaseFederElementInputValidation
    {
        private BfQuerschnittGleichbleibend90GradAbgewinkelt _bfAbgewinkeltQuerschnittGleichbleibend;

        /// <summary>
        /// Uses the null-conditional so that a null spring gives the base a null latch.
        /// </summary>
        public BfAbgewinkeltQuerschnittGleichbleibendInputValidation(BfQuerschnittGleichbleibend90GradAbgewinkelt bfAbgewinkeltQuerschnittGleichbleibend)
            : base(bfAbgewinkeltQuerschnittGleichbleibend?.RastElement)

        {
            _bfAbgewinkeltQuerschnittGleichbleibend = bfAbgewinkeltQuerschnittGleichbleibend;
        }

        public override string InputsValidation()
        {
            // This message was already sent to OnInvalidInfo by the base, so it is only passed
            // back.
            string invalidInfo = base.InputsValidation();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                return invalidInfo; //failed
            }

            invalidInfo = _bfAbgewinkeltQuerschnittGleichbleibend.ValidateGeometrieData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo; //failed
            }

            invalidInfo = _bfAbgewinkeltQuerschnittGleichbleibend.ValidateQuerschnittData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }
            invalidInfo = _bfAbgewinkeltQuerschnittGleichbleibend.ValidateOtherData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }

            // Compares RastWippLänge against the critical length only after all other data is
            // valid. A value equal to the critical length also fails.
            if (KritischeRastWipplängeUnterschritten(_bfAbgewinkeltQuerschnittGleichbleibend, out invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }

            // After a passing critical-length test invalidInfo is null, so the handler receives
            // null.
            if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
            return null;
        }

        /// <summary>
        /// Tries the spring first, and writes to the RastElement only when the spring's
        /// SetPropertyValue returns false.
        /// </summary>
        public override void SetInputsValueTemporär(string nameOf, object value)
        {
            if (!_bfAbgewinkeltQuerschnittGleichbleibend.SetPropertyValue(nameOf, value))
                _bfAbgewinkeltQuerschnittGleichbleibend.RastElement.SetPropertyValue(nameOf, value);
        }
    }
}
