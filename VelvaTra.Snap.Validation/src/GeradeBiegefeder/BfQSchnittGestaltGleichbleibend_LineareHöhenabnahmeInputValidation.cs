/*
 * Validates a straight bending spring whose cross-section keeps its shape while its height
 * decreases linearly, and stops at the first problem it finds. InputsValidation first runs the
 * base checks on the attached snap element. It then runs the spring's geometry, cross-section and
 * other-data checks, and finally the minimum snap-arm length check; each failure is raised through
 * OnInvalidInfo and returned. SetInputsValueTemporär writes a named value onto the spring or,
 * failing that, onto its snap element, so a following InputsValidation call sees the changed
 * input.
 */
using Telvibex.Common;
using VelvaTra.Snap.Domain.FederElement;

namespace VelvaTra.Snap.Validation.GeradeBiegefeder
{
    public class BfQSchnittGestaltGleichbleibend_LineareHöhenabnahmeInputValidation : BaseFederElementInputValidation
    {
        private BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme _bfQuerschnittGleichbleibendLineareHöhenabnahme;
        /// <summary>
        /// The null-conditional passes null to the base when no spring element is given.
        /// </summary>
        public BfQSchnittGestaltGleichbleibend_LineareHöhenabnahmeInputValidation(BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme bfQuerschnittGleichbleibendLineareHöhenabnahme) : base(bfQuerschnittGleichbleibendLineareHöhenabnahme?.RastElement)
        {
            _bfQuerschnittGleichbleibendLineareHöhenabnahme = bfQuerschnittGleichbleibendLineareHöhenabnahme;
        }

        public override string InputsValidation()
        {
            string resultatNachricht = base.InputsValidation();
            // A base message is returned as it stands, without raising OnInvalidInfo here, and
            // none of the spring's own checks run.
            if (!string.IsNullOrWhiteSpace(resultatNachricht))
            {
                return resultatNachricht;
            }

            resultatNachricht = _bfQuerschnittGleichbleibendLineareHöhenabnahme.ValidateGeometrieData();
            if (!string.IsNullOrWhiteSpace(resultatNachricht))
            {
                OnInvalidInfo?.Invoke(resultatNachricht);
                return resultatNachricht;
            }

            resultatNachricht = _bfQuerschnittGleichbleibendLineareHöhenabnahme.ValidateQuerschnittData();
            if (!string.IsNullOrWhiteSpace(resultatNachricht))
            {
                OnInvalidInfo?.Invoke(resultatNachricht);
                return resultatNachricht;
            }

            resultatNachricht = _bfQuerschnittGleichbleibendLineareHöhenabnahme.ValidateOtherData();
            if (!string.IsNullOrWhiteSpace(resultatNachricht))
            {
                OnInvalidInfo?.Invoke(resultatNachricht);
                return resultatNachricht;
            }
            // Prüfung ob Mindestrastwipplänge unterschritten ist:
            if (KritischeRastWipplängeUnterschritten(_bfQuerschnittGleichbleibendLineareHöhenabnahme, out resultatNachricht))
            {
                OnInvalidInfo?.Invoke(resultatNachricht);
                return resultatNachricht;
            }

            // Reached only when every check passes; the handler is still invoked, with whatever
            // the length check left in the out parameter, so subscribers hear about each run.
            OnInvalidInfo?.Invoke(resultatNachricht);
            return resultatNachricht;
        }

        public override void SetInputsValueTemporär(string nameOf, object value)
        {
            // The name is tried on the spring first; only when SetPropertyValue returns false is
            // it tried on the snap element.
            if (!Property.SetPropertyValue(_bfQuerschnittGleichbleibendLineareHöhenabnahme, nameOf, value))
                Property.SetPropertyValue(_bfQuerschnittGleichbleibendLineareHöhenabnahme.RastElement, nameOf, value);
        }
    }
}
