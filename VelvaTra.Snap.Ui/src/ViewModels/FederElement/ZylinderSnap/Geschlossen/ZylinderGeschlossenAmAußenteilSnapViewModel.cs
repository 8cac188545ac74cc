/*
 * A view model for a closed cylindrical snap whose latching element sits on the outer part. Its
 * joining and release angles read and write the element's RastElement rather than the element
 * itself. CreateAndInitInputValidationObject builds validation for the element and routes
 * invalid-info events to HandleTheInvalidInfo, logging any failure instead of throwing it. After a
 * demo reset or new results, it re-raises notifications for SchnappHöhe or for the read-only
 * outputs.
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
    public class ZylinderGeschlossenAmAußenteilSnapViewModel : BaseZylinderGeschlossenSnapViewModel<ZylinderGeschlossenRastelementAmAussenteil>
    {
        #region Konstruktoren

        public ZylinderGeschlossenAmAußenteilSnapViewModel(ZylinderGeschlossenRastelementAmAussenteil federElement, CalculationParameters calculationParameters) : base(federElement, calculationParameters)
        {
        }

        #endregion Konstruktoren

        #region Eigenschaften

        public override double? FügeWinkel
        {
            // Both angle overrides go through RastElement, so that nested object must exist before
            // binding.
            get => FederElement.RastElement.FügeWinkel;
            set
            {
                FederElement.RastElement.FügeWinkel = value;
                OnPropertyChanged(nameof(FügeWinkel));
            }
        }

        public override double? LöseWinkel
        {
            get => FederElement.RastElement.LöseWinkel;
            set
            {
                FederElement.RastElement.LöseWinkel = value;
                OnPropertyChanged(nameof(LöseWinkel));
            }
        }

        #endregion Eigenschaften

        #region Methoden

        public void CreateAndInitInputValidationObject()
        {
            // If creation throws, InputValidationObject keeps its previous value. If the
            // subscription throws, the new object stays assigned without a handler.
            try
            {
                InputValidationObject = BaseFederElementInputValidation.CreateInputValidationInstance(FederElement);
                InputValidationObject.OnInvalidInfo += (invalidInfo) => HandleTheInvalidInfo(invalidInfo);
            }
            catch (Exception ex)
            {
                // The exception is swallowed, and it is logged only when a LoggingService is
                // present.
                LoggingService?.ErrorFormat(GetType(), $"{MethodBase.GetCurrentMethod()?.Name}: {ex.Message}");
            }
        }

        public override void OnResetDataWeilDemoVersion(object obj)
        {
            base.OnResetDataWeilDemoVersion(obj);
            // SchnappHöhe is re-announced after the base reset, so the view shows the reset value.
            OnPropertyChanged(nameof(SchnappHöhe));
        }

        #region Protected Methoden

        /// <summary>
        /// Lists only read-only outputs; add each new one here, or it will not refresh.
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
            // The base processes the results before the getters are re-read.
            CallPropertyChangedEventsForReadOnlyProperties();
        }

        #endregion Protected Methoden

        #endregion Methoden
    }
}
