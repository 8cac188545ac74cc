/*
 * Validates a straight bending spring with a constant cross-section and its latch. It runs the
 * base latch check, then the spring's geometry, cross-section and other-data checks, then the
 * critical RastWippLänge test. The first failure is sent once to OnInvalidInfo and returned, and
 * success returns null.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Validation;
using Telvibex.Common;

namespace VelvaTra.Snap.Validation.GeradeBiegefeder
{
    public class BfQuerschnittGleichbleibendInputValidation : BaseFederElementInputValidation
    {
        private BfQuerschnittGleichbleibend _bfQuerschnittGleichbleibend;

        public BfQuerschnittGleichbleibendInputValidation(BfQuerschnittGleichbleibend bfQuerschnittGleichbleibend)
            : base(bfQuerschnittGleichbleibend?.RastElement)

        {
            _bfQuerschnittGleichbleibend = bfQuerschnittGleichbleibend;
        }

        public override string InputsValidation()
        {
            // If the latch failed, the base has already invoked OnInvalidInfo, so the message is
            // just returned.
            string invalidInfo = base.InputsValidation();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                return invalidInfo; //failed
            }

            invalidInfo = _bfQuerschnittGleichbleibend.ValidateGeometrieData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo; //failed
            }

            invalidInfo = _bfQuerschnittGleichbleibend.ValidateQuerschnittData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }
            invalidInfo = _bfQuerschnittGleichbleibend.ValidateOtherData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }

            // The last step, run only when all earlier data is valid. A RastWippLänge at or below
            // the critical length fails with a message stating that length.
            if (KritischeRastWipplängeUnterschritten(_bfQuerschnittGleichbleibend, out invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }

            // invalidInfo is null on this path, so the handler is told of success with a null
            // message.
            if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
            return null;
        }

        public override void SetInputsValueTemporär(string nameOf, object value)
        {
            // A false return from the spring's SetPropertyValue sends the name and value on to its
            // RastElement.
            if (!_bfQuerschnittGleichbleibend.SetPropertyValue(nameOf, value))
                _bfQuerschnittGleichbleibend.RastElement.SetPropertyValue(nameOf, value);
        }
    }
}
