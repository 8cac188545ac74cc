/*
 * Validates a curved bending spring with a constant cross-section and reports the first problem
 * found. InputsValidation runs the base checks on the attached snap element, then the spring's
 * geometry, cross-section and other-data checks in that order. Unlike the straight spring, there
 * is no minimum snap-arm length check. SetInputsValueTemporär sets a named value on the spring and
 * falls back to its snap element, ready for a rerun of InputsValidation.
 */
using Telvibex.Common;
using VelvaTra.Snap.Domain.FederElement;

namespace VelvaTra.Snap.Validation.Sonstige
{
    public class BfGekrümmtQuerschnittGleichbleibendInputValidation : BaseFederElementInputValidation
    {

        private BfQuerschnittGleichbleibendGekrümmt _bfGekrümmtQuerschnittGleichbleibend;
        public BfGekrümmtQuerschnittGleichbleibendInputValidation(BfQuerschnittGleichbleibendGekrümmt bfGekrümmtQuerschnittGleichbleibend) : base(bfGekrümmtQuerschnittGleichbleibend?.RastElement)
        {
            _bfGekrümmtQuerschnittGleichbleibend = bfGekrümmtQuerschnittGleichbleibend;
        }

        public override string InputsValidation()
        {
            string resultatNachricht = base.InputsValidation();
            // Null, empty or whitespace counts as passing; a base message is returned without
            // raising OnInvalidInfo here.
            if (!string.IsNullOrWhiteSpace(resultatNachricht))
            {
                return resultatNachricht;
            }

            resultatNachricht = _bfGekrümmtQuerschnittGleichbleibend.ValidateGeometrieData();
            if (!string.IsNullOrWhiteSpace(resultatNachricht))
            {
                OnInvalidInfo?.Invoke(resultatNachricht);
                return resultatNachricht;
            }

            resultatNachricht = _bfGekrümmtQuerschnittGleichbleibend.ValidateQuerschnittData();
            if (!string.IsNullOrWhiteSpace(resultatNachricht))
            {
                OnInvalidInfo?.Invoke(resultatNachricht);
                return resultatNachricht;
            }

            resultatNachricht = _bfGekrümmtQuerschnittGleichbleibend.ValidateOtherData();
            if (!string.IsNullOrWhiteSpace(resultatNachricht))
            {
                OnInvalidInfo?.Invoke(resultatNachricht);
                return resultatNachricht;
            }

            // All checks passed, so the handler receives the null or blank result of
            // ValidateOtherData.
            OnInvalidInfo?.Invoke(resultatNachricht);
            return resultatNachricht;
        }

        public override void SetInputsValueTemporär(string nameOf, object value)
        {
            // The snap element is tried only when setting the value on the spring returns false.
            if (!Property.SetPropertyValue(_bfGekrümmtQuerschnittGleichbleibend, nameOf, value))
                Property.SetPropertyValue(_bfGekrümmtQuerschnittGleichbleibend.RastElement, nameOf, value);
        }
    }
}
