/*
 * A view model for a closed cylindrical snap whose latching element sits on the inner part. Unlike
 * the outer-part variant, it does not override the angle properties, so the base class's
 * FügeWinkel and LöseWinkel apply. Init builds the input validation for the element and routes its
 * invalid-info events to HandleTheInvalidInfo, logging any failure instead of throwing it. Demo
 * resets and new results re-raise the affected notifications.
 */
using Telvibex.Common;
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Domain.DataExchange;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Validation;
using System;
using System.Reflection;

namespace VelvaTra.Snap.Ui.ViewModels.FederElement.ZylinderSnap.Geschlossen
{
    public class ZylinderGeschlossenAmInnenteilSnapViewModel : BaseZylinderGeschlossenSnapViewModel<ZylinderGeschlossenRastelementAmInnenteil>
    {
        #region Konstruktoren

        public ZylinderGeschlossenAmInnenteilSnapViewModel(ZylinderGeschlossenRastelementAmInnenteil federElement, CalculationParameters calculationParameters) : base(federElement, calculationParameters)
        {
        }

        #endregion Konstruktoren

        #region Methoden

        public void Init()
        {
            try
            {
                // A failed creation leaves the previous validation object in place; the error goes
                // only to the log.
                InputValidationObject = BaseFederElementInputValidation.CreateInputValidationInstance(FederElement);
                InputValidationObject.OnInvalidInfo += (invalidInfo) => HandleTheInvalidInfo(invalidInfo);
            }
            catch (Exception ex)
            {
                LoggingService?.ErrorFormat(GetType(), $"{MethodBase.GetCurrentMethod()?.Name}: {ex.Message}");
            }
        }

        public override void OnResetDataWeilDemoVersion(object obj)
        {
            base.OnResetDataWeilDemoVersion(obj);
            // Re-announces SchnappHöhe after the base reset, so the bound field shows the reset
            // value.
            OnPropertyChanged(nameof(SchnappHöhe));
        }

        #region Protected Methoden

        /// <summary>
        /// Each read-only output must appear here to refresh after a calculation.
        /// </summary>
        protected override void CallPropertyChangedEventsForReadOnlyProperties()
        {
            OnPropertyChanged(nameof(FügeBzwLösewinkel));
            OnPropertyChanged(nameof(FügeKraft));
            OnPropertyChanged(nameof(InvalidInfo));
            OnPropertyChanged(nameof(LöseKraft));
            OnPropertyChanged(nameof(MaximaleUmfangsDehnungResultBrush));
            OnPropertyChanged(nameof(MaximaleUmfangsStauchungResultBrush));
            OnPropertyChanged(nameof(ZulässigeHinterschneidungHasValue));
            OnPropertyChanged(nameof(UmfangsdehnungProzentText));
            OnPropertyChanged(nameof(UmfangsstauchungProzentText));
        }

        protected override void OnResultsChanged(Dex_Project2Results valueTuple)
        {
            base.OnResultsChanged(valueTuple);
            // Runs after the base has stored the new results, so the read-only getters see them.
            CallPropertyChangedEventsForReadOnlyProperties();
        }

        #endregion Protected Methoden

        #endregion Methoden
    }
}
