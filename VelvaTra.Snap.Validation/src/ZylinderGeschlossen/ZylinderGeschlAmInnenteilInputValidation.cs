/*
 * Validates a closed cylinder whose latch sits on the inner part, and lets callers set its input
 * values by name. The base is built without a latch, so its latch step yields a null message
 * unless SetRastElementMember provides one. Geometry data is checked next, then other data. The
 * first non-blank message is reported once through OnInvalidInfo and returned.
 */
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Validation;
using Telvibex.Common;

namespace VelvaTra.Snap.Validation.ZylinderGeschlossen
{
    public class ZylinderGeschlAmInnenteilInputValidation : BaseFederElementInputValidation
    {
        private ZylinderGeschlossenRastelementAmInnenteil _zylinderGeschlRastelementAmInnenteil;

        public ZylinderGeschlAmInnenteilInputValidation(ZylinderGeschlossenRastelementAmInnenteil zylinderGeschlRastelementAmInnenteil)
            : base(null)

        {
            _zylinderGeschlRastelementAmInnenteil = zylinderGeschlRastelementAmInnenteil;
        }

        /// <summary>
        /// Only the cylinder element receives the value, and no latch is tried as a fallback.
        /// </summary>
        public override void SetInputsValueTemporär(string nameOf, object value)
        {
            _zylinderGeschlRastelementAmInnenteil.SetPropertyValue(nameOf, value);
        }


        public override string InputsValidation()
        {
            string invalidInfo = base.InputsValidation();
            // A latch failure has already been reported by the base, so it is returned directly to
            // avoid a second notification.
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                return invalidInfo; //failed
            }

            invalidInfo = _zylinderGeschlRastelementAmInnenteil.ValidateGeometrieData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo; //failed
            }

            invalidInfo = _zylinderGeschlRastelementAmInnenteil.ValidateOtherData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }

            // Only successful runs get here, so the handler sees the null or blank result.
            if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
            return invalidInfo;
        }
    }
}
