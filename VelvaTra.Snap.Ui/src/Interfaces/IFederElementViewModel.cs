/*
 * Contract for spring-element view models. It covers input validation, the text describing invalid
 * inputs, callbacks that report changed calculation inputs, the latch image and an update of the
 * Füge and Löse angles.
 */
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Validation;

namespace VelvaTra.Snap.Ui.Interfaces
{
    public interface IFederElementViewModel
    {
        #region Public Properties

        BaseFederElementInputValidation InputValidationObject { get; set; }

        string InvalidInfo { get; }

        System.Action<EModulInputs> OnCalcEModulInputsChanged { get; set; }

        System.Action<ReibwertInputs> OnCalcReibwertInputsChanged { get; set; }

        System.Action<ZulässigeDehnungInputs> OnCalcZulässigeDehnungInputsChanged { get; set; }

        /// <summary>
        /// Return Rastelement Bild-Uri
        /// </summary>
        string RastElementImageUri { get; set; }

        #endregion Public Properties

        #region Public Methods

        void SetInvalidInfoMember(string invalidInfo);

        /// <summary>
        /// Both angles are nullable, so either one can be passed without a value.
        /// </summary>
        void UpdateFügeUndLöseWinkel(double? fügeWinkel, double? löseWinkel);

        #endregion Public Methages 
    }
}
