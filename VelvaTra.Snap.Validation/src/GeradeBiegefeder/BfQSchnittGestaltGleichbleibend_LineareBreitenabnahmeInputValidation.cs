/*
 * Validates a straight bending spring whose width decreases linearly (LineareBreitenabnahme),
 * together with its latch. Steps run in a fixed order: latch angles in the base, then geometry,
 * cross-section and other data on the spring, then the critical RastWippLänge test. The first
 * failing step's message is sent once to OnInvalidInfo and returned. If nothing fails, the result
 * is null.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Validation;
using Telvibex.Common;

namespace VelvaTra.Snap.Validation.GeradeBiegefeder
{
    public class BfQSchnittGestaltGleichbleibend_LineareBreitenabnahmeInputValidation : BaseFederElementInputValidation
    {
        private BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme _bfQuerschnittGleichbleibendLineareBreitenabnahme;

        /// <summary>
        /// A null spring is turned into a null latch for the base through the null-conditional.
        /// </summary>
        public BfQSchnittGestaltGleichbleibend_LineareBreitenabnahmeInputValidation(BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme bfQuerschnittGleichbleibendLineareBreitenabnahme)
            : base(bfQuerschnittGleichbleibendLineareBreitenabnahme?.RastElement)

        {
            _bfQuerschnittGleichbleibendLineareBreitenabnahme = bfQuerschnittGleichbleibendLineareBreitenabnahme;
        }

        public override string InputsValidation()
        {
            // The base reported any latch failure itself, so returning it here avoids notifying
            // twice.
            string invalidInfo = base.InputsValidation();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                return invalidInfo; //failed
            }

            invalidInfo = _bfQuerschnittGleichbleibendLineareBreitenabnahme.ValidateGeometrieData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo; //failed
            }

            invalidInfo = _bfQuerschnittGleichbleibendLineareBreitenabnahme.ValidateQuerschnittData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }
            invalidInfo = _bfQuerschnittGleichbleibendLineareBreitenabnahme.ValidateOtherData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }

            // Example: with a critical length of 8.0 and RastWippLänge 7.5, the test is true and
            // the message carrying 8.0 is reported. With no critical length, the test is skipped.
            if (KritischeRastWipplängeUnterschritten(_bfQuerschnittGleichbleibendLineareBreitenabnahme, out invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }

            // invalidInfo is null here because the critical-length test returned false, so the
            // handler and the return value agree.
            if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
            return null;
        }

        /// <summary>
        /// Names the spring does not accept, shown by a false return, fall through to its
        /// RastElement.
        /// </summary>
        public override void SetInputsValueTemporär(string nameOf, object value)
        {
            if (!_bfQuerschnittGleichbleibendLineareBreitenabnahme.SetPropertyValue(nameOf, value))
                _bfQuerschnittGleichbleibendLineareBreitenabnahme.RastElement.SetPropertyValue(nameOf, value);
        }

    }
}
