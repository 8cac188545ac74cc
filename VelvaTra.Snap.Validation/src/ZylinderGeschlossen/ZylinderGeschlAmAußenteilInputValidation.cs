/*
 * Validates a closed cylinder whose latch sits on the outer part, and writes input values onto
 * that cylinder. The base gets no latch, so its latch step passes with a null message unless
 * SetRastElementMember supplies one. After that, the cylinder's geometry check runs, then its
 * other-data check. The first non-blank message goes to OnInvalidInfo and is returned.
 */
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Validation;
using Telvibex.Common;

namespace VelvaTra.Snap.Validation.ZylinderGeschlossen
{
    public class ZylinderGeschlAmAußenteilInputValidation : BaseFederElementInputValidation
    {
        private ZylinderGeschlossenRastelementAmAussenteil _zylinderGeschlRastelementAmAußenteil;

        public ZylinderGeschlAmAußenteilInputValidation(ZylinderGeschlossenRastelementAmAussenteil zylinderGeschlRastelementAmAußenteil)
            : base(null)

        {
            _zylinderGeschlRastelementAmAußenteil = zylinderGeschlRastelementAmAußenteil;
        }

        /// <summary>
        /// Every name goes to the cylinder element. There is no fallback to a latch element here.
        /// </summary>
        public override void SetInputsValueTemporär(string nameOf, object value)
        {
            _zylinderGeschlRastelementAmAußenteil.SetPropertyValue(nameOf, value);
        }


        public override string InputsValidation()
        {
            string invalidInfo = base.InputsValidation();
            // The base has already passed this message to OnInvalidInfo, so it is returned without
            // notifying again.
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                return invalidInfo; //failed
            }

            invalidInfo = _zylinderGeschlRastelementAmAußenteil.ValidateGeometrieData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo; //failed
            }

            invalidInfo = _zylinderGeschlRastelementAmAußenteil.ValidateOtherData();
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
                return invalidInfo;
            }

            // Reached only when every step passed, so the handler receives the null or whitespace
            // result.
            if (OnInvalidInfo != null) OnInvalidInfo(invalidInfo);
            return invalidInfo;
        }
    }
}
