/*
 * Validates a slotted cylinder spring by running its geometry check and then its other-data check,
 * raising and returning the first non-blank message. The base gets no snap element and its
 * InputsValidation is never called, so only the cylinder's own checks apply.
 * SetInputsValueTemporär writes values onto the cylinder alone.
 */
using Telvibex.Common;
using VelvaTra.Snap.Domain.FederElement;

namespace VelvaTra.Snap.Validation.Sonstige
{
    public class ZylinderGeschlitztInputValidation : BaseFederElementInputValidation
    {

        private ZylinderGeschlitzt _zylinderGeschlitzt;
        public ZylinderGeschlitztInputValidation(ZylinderGeschlitzt zylinderGeschlitzt) : base(null)
        {
            _zylinderGeschlitzt = zylinderGeschlitzt;
        }

        public override void SetInputsValueTemporär(string nameOf, object value)
        {
            Property.SetPropertyValue(_zylinderGeschlitzt, nameOf, value);
        }

        public override string InputsValidation()
        {

            string resultatNachricht = _zylinderGeschlitzt.ValidateGeometrieData();
            if (!string.IsNullOrWhiteSpace(resultatNachricht))
            {
                OnInvalidInfo?.Invoke(resultatNachricht);
                return resultatNachricht;
            }

            resultatNachricht = _zylinderGeschlitzt.ValidateOtherData();
            if (!string.IsNullOrWhiteSpace(resultatNachricht))
            {
                OnInvalidInfo?.Invoke(resultatNachricht);
                return resultatNachricht;
            }

            // Both checks passed; the handler still receives the null or blank result.
            OnInvalidInfo?.Invoke(resultatNachricht);
            return resultatNachricht;
        }
    }
}
