/*
 * A view model that wraps a slotted cylindrical snap element and exposes its geometry for editing
 * and its calculated outputs for display. Each editable property writes straight into the element
 * and raises its own change notification. Each read-only output is looked up by name in the base
 * class's Results list, except the undercut, which is computed here from diameter and opening
 * height. Init must be called before editing, so that validation messages from the element reach
 * HandleTheInvalidInfo. When results arrive, OnResultsChanged re-raises notifications for every
 * read-only output so bound controls refresh.
 */
using Telvibex.Common;
using VelvaTra.Shared.Common;
using VelvaTra.Shared.Wpf;
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Domain.DataExchange;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Validation;
using System.Linq;
using System.Windows.Media;

namespace VelvaTra.Snap.Ui.ViewModels.FederElement.ZylinderSnap
{
    public class ZylinderGeschlitztSnapViewModel : BaseFederElementeViewModel<ZylinderGeschlitzt>
    {
        /// <summary>
        /// Copies the element's material values into the view-model properties, so that each one
        /// passes through its view-model setter. A missing element gives null values through the ?.
        /// lookups.
        /// </summary>
        public ZylinderGeschlitztSnapViewModel(ZylinderGeschlitzt federElement, CalculationParameters calculationParameters)
          : base(federElement, calculationParameters)
        {
            SekantenEModul = FederElement?.SekantenEModul;
            ReibungsKoeffizient = FederElement?.ReibungsKoeffizient;
            ZulässigeDehnungProzent = FederElement?.ZulässigeDehnung;
            QuerkontraktionsZahl = FederElement?.QuerkontraktionsZahl;
        }

        #region Eigenschaften

        public double? AussenRadius
        {
            get => FederElement.AussenRadius;
            set
            {
                FederElement.AussenRadius = value;
                OnPropertyChanged(nameof(AussenRadius));
            }
        }

        public double? Breite
        {
            get => FederElement.Breite;
            set
            {
                FederElement.Breite = value;
                OnPropertyChanged(nameof(Breite));
            }
        }

        /// <summary>
        /// Results lookups return null when there are no results or none has this name.
        /// SingleOrDefault throws if two results share the name, so each name must be unique.
        /// </summary>
        [ReadOnlyProperty]
        public double? FügeBzwLösewinkel => Results?.SingleOrDefault(m => m.Name == "FügeBzwLöseWinkel")?.ValueVon as double?;


        [ReadOnlyProperty]
        public double? FügeKraft => Results?.SingleOrDefault(m => m.Name == "Fügekraft")?.ValueVon as double?;


        [ReadOnlyProperty]
        public double? Hinterschneidung
        {
            get
            {
                // Stays null until both inputs are set. For example, diameter 10 and opening
                // height 9.4 give an undercut of 0.6.
                if (!ZylinderDurchmesser.HasValue || !ÖffnungsHöhe.HasValue)
                    return null;

                return ZylinderDurchmesser.Value - ÖffnungsHöhe.Value;
            }
        }

        public double? InnenRadius
        {
            get => FederElement.InnenRadius;
            set
            {
                FederElement.InnenRadius = value;
                OnPropertyChanged(nameof(InnenRadius));
            }
        }

        [ReadOnlyProperty]
        public double? LöseKraft => Results?.SingleOrDefault(m => m.Name == "Lösekraft")?.ValueVon as double?;

        [ReadOnlyProperty]
        public double? MaximaleDehnungProzent => Results?.SingleOrDefault(m => m.Name == "MaxRandfaserDehnung %")?.ValueVon as double?;

        public double? ÖffnungsHöhe
        {
            get => FederElement.ÖffnungsHöhe;
            set
            {
                FederElement.ÖffnungsHöhe = value;
                OnPropertyChanged(nameof(ÖffnungsHöhe));
            }
        }

        public double? QuerkontraktionsZahl
        {
            get => FederElement?.QuerkontraktionsZahl;
            set
            {
                FederElement.QuerkontraktionsZahl = value;
                OnPropertyChanged(nameof(QuerkontraktionsZahl));
            }
        }

        public double? SchaftHöhe
        {
            get => FederElement.SchaftHöhe;
            set
            {
                FederElement.SchaftHöhe = value;
                OnPropertyChanged(nameof(SchaftHöhe));
            }
        }

        /// <summary>
        /// False when the result is absent or when its ValueVon is null.
        /// </summary>
        [ReadOnlyProperty]
        public bool ZulässigeHinterschneidungHasValue => Results?.SingleOrDefault(m => m.Name == "zulässige Hinterschneidung") is Result result && result.ValueVon != null;

        [ReadOnlyProperty]
        public double? ZulässigeHinterschneidungResult => Results?.SingleOrDefault(m => m.Name == "zulässige Hinterschneidung")?.ValueVon as double?;

        /// <summary>
        /// Black or Crimson, depending on whether the local undercut exceeds the permitted value.
        /// </summary>
        [ReadOnlyProperty]
        public Brush ZulässigeHinterschneidungResultBrush => HinterschneidungResultBrush("zulässige Hinterschneidung");


        public double? ZylinderDurchmesser
        {
            get => FederElement.ZylinderDurchmesser;
            set
            {
                FederElement.ZylinderDurchmesser = value;
                OnPropertyChanged(nameof(ZylinderDurchmesser));
            }
        }

        #endregion Eigenschaften

        #region Methoden

        /// <summary>
        /// Creates the validation object for the current element and forwards its invalid-info
        /// events. Calling it again replaces the object and subscribes the new one.
        /// </summary>
        public void Init()
        {
            InputValidationObject = BaseFederElementInputValidation.CreateInputValidationInstance(FederElement);
            InputValidationObject.OnInvalidInfo += (invalidInfo) => HandleTheInvalidInfo(invalidInfo);
        }

        public override void SetTypeOfWerkstoffKombination(ETypeOfWerkstoffKombination? typeOfWerkstoffKombination)
        {
            // The base call runs first, so the bound QuerkontraktionsZahl field re-reads the
            // element's value after the material combination is set.
            base.SetTypeOfWerkstoffKombination(typeOfWerkstoffKombination);
            NotifyPropertiesChanged(nameof(QuerkontraktionsZahl));
        }

        #region Protected Methoden

        /// <summary>
        /// Read-only properties have no setter to raise their notification, so each new one must be
        /// added here. Hinterschneidung is refreshed only here, not from the diameter or
        /// opening-height setters.
        /// </summary>
        protected override void CallPropertyChangedEventsForReadOnlyProperties()
        {
            OnPropertyChanged(nameof(MaximaleRandfaserDehnungResultBrush));
            OnPropertyChanged(nameof(FügeBzwLösewinkel));
            OnPropertyChanged(nameof(FügeKraft));
            OnPropertyChanged(nameof(Hinterschneidung));
            OnPropertyChanged(nameof(InvalidInfo));
            OnPropertyChanged(nameof(LöseKraft));
            OnPropertyChanged(nameof(MaximaleDehnungProzent));
            OnPropertyChanged(nameof(ZulässigeHinterschneidungHasValue));
            OnPropertyChanged(nameof(ZulässigeHinterschneidungResult));
            OnPropertyChanged(nameof(ZulässigeHinterschneidungResultBrush));
        }

        protected override void OnResultsChanged(Dex_Project2Results valueTuple)
        {
            base.OnResultsChanged(valueTuple);
            // Runs after the base has processed the new results, so the read-only getters read the
            // updated list.
            CallPropertyChangedEventsForReadOnlyProperties();
        }

        #endregion Protected Methoden

        #region Private Methoden

        private Brush HinterschneidungResultBrush(string name)
        {
            Result result = Results?.SingleOrDefault(m => m.Name == name);
            // Black is the neutral colour when any value for the comparison is missing.
            if (result?.ValueVon is null ||
                !ZylinderDurchmesser.HasValue || !ÖffnungsHöhe.HasValue)
                return Brushes.Black;

            var retVal = (double)result.ValueVon;

            // Permitted 0.5 with an undercut of 0.6 gives Crimson; an undercut of 0.4, or exactly
            // 0.5, stays Black.
            if (Hinterschneidung <= retVal)
                return Brushes.Black;

            return Brushes.Crimson;
        }

        #endregion Private Methoden

        #endregion Methoden
    }
}
