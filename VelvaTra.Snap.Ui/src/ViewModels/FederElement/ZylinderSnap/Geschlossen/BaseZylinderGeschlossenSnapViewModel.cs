/*
 * Lets a WPF view edit a closed cylindrical snap element, meaning the diameters of its inner and
 * outer part, its snap height and its materials, and read back the calculated forces, angles and
 * strains. Two InnenAußenteilItemViewModel children, one per part, wrap the same domain element.
 * Their property changes and calculation-input events are passed up through this class. The
 * material choice lives in SelectableWerkstoffItems and the two selected-material fields, and each
 * choice is pushed into the matching child. Prism events for a changed designation, material
 * combination or isotropy rebuild or swap these selections, while results are looked up by name in
 * Results.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using VelvaTra.Language.Properties;
using VelvaTra.Shared.Common;
using VelvaTra.Snap.Domain.Calculations;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Prism;
using VelvaTra.Snap.Ui.ItemViewModels;
using Telvibex.Common;
using static Telvibex.Common.Logics.Deformationskennwerte;
using Telvibex.MVVM;

namespace VelvaTra.Snap.Ui.ViewModels.FederElement.ZylinderSnap.Geschlossen
{
    /// <summary>
    /// The generic constraint ensures FederElement is always a ZylinderGeschlossen.
    /// </summary>
    public class BaseZylinderGeschlossenSnapViewModel<TFederElement> :
        BaseFederElementeViewModel<TFederElement> where TFederElement : Domain.FederElement.ZylinderGeschlossen.ZylinderGeschlossen
    {
        #region Fields

        /// <summary>
        /// Child view model for the outer part, created with false as its last constructor
        /// argument.
        /// </summary>
        private InnenAußenteilItemViewModel _außenTeilItemViewModel;
        /// <summary>
        /// Created on first access of CmdCalculateZulässigeStauchung and reused after that.
        /// </summary>
        private ICommand _cmdCalculateZulässigeStauchung;
        private InnenAußenteilItemViewModel _innenTeilItemViewModel;
        /// <summary>
        /// Written directly, bypassing the property setter, when the inner selection forces the
        /// outer one in a mixed metal/plastic combination.
        /// </summary>
        private WerkstoffBase _selectedWstOfAussenteil;
        /// <summary>
        /// Written directly by the outer selection setter for the same reason, so the two setters
        /// do not call each other in turn.
        /// </summary>
        private WerkstoffBase _selectedWstOfInnenteil;
        #endregion


        #region Constructors

        /// <summary>
        /// The child view models must exist before the selections are assigned at the end, because
        /// the selection setters write the material into those children.
        /// </summary>
        public BaseZylinderGeschlossenSnapViewModel(TFederElement federElement,
            CalculationParameters calculationParameters) :
            base(federElement, calculationParameters)
        {
            // Inner part child, marked by true as its last argument, which matches the true passed
            // for the inner part to IsotropieChanged.
            _innenTeilItemViewModel = new InnenAußenteilItemViewModel(federElement, CalculationParameters, true);
            // Re-raises every property change of the child through this view model, so bindings
            // that go through this view model are refreshed.
            _innenTeilItemViewModel.PropertyChanged += delegate(object sender, PropertyChangedEventArgs args)
            {
                NotifyPropertyChanged(_innenTeilItemViewModel, args.PropertyName);
            };
            // Both children report calculation-input changes to the same two handlers, which pass
            // them on through this view model's own events.
            _innenTeilItemViewModel.OnCalcEModulInputsChanged +=
                OnInnenAußenteilCalcEModulInputsChanged;
            _innenTeilItemViewModel.OnCalcZulässigeDehungInputsChanged +=
                OnInnenAußenteilZulässigeDehnungInputsChanged;

            _außenTeilItemViewModel = new InnenAußenteilItemViewModel(federElement, calculationParameters,
                false);
            _außenTeilItemViewModel.PropertyChanged += delegate(object sender, PropertyChangedEventArgs args)
            {
                NotifyPropertyChanged(_außenTeilItemViewModel, args.PropertyName);
            };
            _außenTeilItemViewModel.OnCalcEModulInputsChanged +=
                OnInnenAußenteilCalcEModulInputsChanged;
            _außenTeilItemViewModel.OnCalcZulässigeDehungInputsChanged +=
                OnInnenAußenteilZulässigeDehnungInputsChanged;

            // Copies the friction coefficient once. A null element gives null through the
            // null-conditional chain.
            ReibungsKoeffizient = FederElement?.ReibungsKoeffizient;

            // The null-conditional means that no subscription is made when there is no
            // EventAggregator, and the handlers then never run.
            EventAggregator?.GetEvent<WstBezeichnungChangedEvent>()
                .Subscribe(OnWstBezeichnungChanged);

            EventAggregator?.GetEvent<WstKombinationChangedEvent>()
                .Subscribe(OnWstKombinationChanged);

            EventAggregator?.GetEvent<IsotropieChangedEvent>()
                .Subscribe(OnIsotropieChanged);

            // Inner takes the first list entry with a matching designation and outer takes the
            // last. If both parts share a designation, each side is still bound to its own entry.
            SelectedWstOfInnenteil = SelectableWerkstoffItems.FirstOrDefault(m =>
                m.Werkstoffbezeichnung == (federElement as ZylinderGeschlossen)
                .InnenTeil.Werkstoff?.Werkstoffbezeichnung);
            SelectedWstOfAussenteil = SelectableWerkstoffItems.LastOrDefault(m =>
                m.Werkstoffbezeichnung == (federElement as ZylinderGeschlossen)
                .AussenTeil.Werkstoff?.Werkstoffbezeichnung);
        }
        #endregion


        #region Properties

        //Außenteil
        public double? AtAussenDurchmesser
        {
            // Reads and writes straight through to the domain outer part. No range or ordering
            // check against the inner diameters is made here.
            get => FederElement.AussenTeil.AussenDurchmesser;
            set
            {
                FederElement.AussenTeil.AussenDurchmesser = value;
                OnPropertyChanged(nameof(AtAussenDurchmesser));
            }
        }

        /// <summary>
        /// Like AtAussenDurchmesser, the value goes unchecked into the outer part's bore diameter.
        /// </summary>
        public double? AtInnenDurchmesser
        {
            get => FederElement.AussenTeil.InnenDurchmesser;
            set
            {
                FederElement.AussenTeil.InnenDurchmesser = value;
                OnPropertyChanged(nameof(AtInnenDurchmesser));
            }
        }

        /// <summary>
        /// Comparing with true turns a missing element or part (null) into false.
        /// </summary>
        [ReadOnlyProperty]
        public bool AußenteilIsIsotroperKunststoff =>
            (FederElement as Domain.FederElement.ZylinderGeschlossen.ZylinderGeschlossen)?.AussenTeil?.IsIsotroperKunststoff() == true;

        /// <summary>
        /// True for a metal or an isotropic plastic. Binding this to a toggle switches the plastic
        /// between isotropic and orthotropic.
        /// </summary>
        public bool AußenteilIsIsotroperWerkstoff
        {
            get =>
                (FederElement as Domain.FederElement.ZylinderGeschlossen.ZylinderGeschlossen)
                ?.AussenTeil?.IsMetallWerkstoff() == true ||
                (FederElement as Domain.FederElement.ZylinderGeschlossen.ZylinderGeschlossen)
                ?.AussenTeil?.Werkstoff is IsotroperKunststoff;
            set
            {
                // False marks the outer part. For a metal, setting false makes
                // UpdateWerkstoffInstance return null, so nothing changes, but the notifications
                // below still make the toggle reread true.
                IsotropieChanged(false, FederElement.AussenTeil.Werkstoff, value);
                // Raised for both parts and both selections, because the new material instance is
                // applied to the element by designation and republished, not just swapped on this
                // one part.
                NotifyPropertiesChanged(
                    nameof(AußenteilIsIsotroperKunststoff),
                    nameof(AußenteilIsIsotroperWerkstoff),
                    nameof(AußenteilIsKunststoffWerkstoff),
                    nameof(AußenteilIsOrthotroperKunststoff),
                    nameof(AußenTeilItemViewModel),
                    nameof(InnenteilIsIsotroperKunststoff),
                    nameof(InnenteilIsIsotroperWerkstoff),
                    nameof(InnenteilIsKunststoffWerkstoff),
                    nameof(InnenteilIsOrthotroperKunststoff),
                    nameof(InnenTeilItemViewModel),
                    nameof(SelectedWstOfAussenteil),
                    nameof(SelectedWstOfInnenteil));
            }
        }

        [ReadOnlyProperty]
        public bool AußenteilIsKunststoffWerkstoff =>
            (FederElement as Domain.FederElement.ZylinderGeschlossen.ZylinderGeschlossen)?.AussenTeil?.WerkstoffIsKunststoff() == true;

        [ReadOnlyProperty]
        public bool AußenteilIsOrthotroperKunststoff =>
            (FederElement as Domain.FederElement.ZylinderGeschlossen.ZylinderGeschlossen)?.AussenTeil?.IsOrthotroperKunststoff() == true;

        /// <summary>
        ///     ViewModel der Außenteils.
        /// </summary>
        [ReadOnlyProperty]
        public InnenAußenteilItemViewModel AußenTeilItemViewModel
        {
            // The set accessor raises a change only when SetField sees a different instance.
            get => _außenTeilItemViewModel;
            set => SetField(ref _außenTeilItemViewModel, value);
        }

        /// <summary>
        ///     Berechnet die zulässigenStauchung vom InnenTeil.
        /// </summary>
        public ICommand CmdCalculateZulässigeStauchung =>
            _cmdCalculateZulässigeStauchung ??
            (_cmdCalculateZulässigeStauchung = new RelayCommand(CmdCalculateZulässigeStauchung_Execute));

        /// <summary>
        /// Looks up the result named exactly "FügeBzwLöseWinkel". It is null when Results is null
        /// or has no such entry, and SingleOrDefault allows at most one entry with that name.
        /// </summary>
        [ReadOnlyProperty]
        public double? FügeBzwLösewinkel =>
            Results?.SingleOrDefault(m =>
            m.Name == "FügeBzwLöseWinkel")?.ValueVon as double?;
        [ReadOnlyProperty]
        public double? FügeKraft =>
            Results?.SingleOrDefault(m =>
                m.Name == "Fügekraft")?.ValueVon as double?;

        /// <summary>
        /// Writes onto RastElement without a null check, so a snap element must be present before
        /// this is set.
        /// </summary>
        public override double? FügeWinkel
        {
            get => FederElement.RastElement.FügeWinkel;
            set
            {
                FederElement.RastElement.FügeWinkel = value;
                OnPropertyChanged(nameof(FügeWinkel));
            }
        }

        //Innenteil
        [ReadOnlyProperty]
        public bool InnenteilIsIsotroperKunststoff =>
            (FederElement as Domain.FederElement.ZylinderGeschlossen.ZylinderGeschlossen)?.InnenTeil?.IsIsotroperKunststoff() == true;

        /// <summary>
        /// Mirror of AußenteilIsIsotroperWerkstoff for the inner part. A metal inner part stays
        /// true after setting false.
        /// </summary>
        public bool InnenteilIsIsotroperWerkstoff
        {
            get =>
                (FederElement as Domain.FederElement.ZylinderGeschlossen.ZylinderGeschlossen)
                ?.InnenTeil?.IsMetallWerkstoff() == true ||
                (FederElement as Domain.FederElement.ZylinderGeschlossen.ZylinderGeschlossen)
                ?.InnenTeil?.Werkstoff is IsotroperKunststoff;
            set
            {
                // True marks the inner part for the child view model update and the isotropy
                // switch.
                IsotropieChanged(true, FederElement.InnenTeil.Werkstoff, value);
                NotifyPropertiesChanged(
                    nameof(AußenteilIsIsotroperKunststoff),
                    nameof(AußenteilIsIsotroperWerkstoff),
                    nameof(AußenteilIsKunststoffWerkstoff),
                    nameof(AußenteilIsOrthotroperKunststoff),
                    nameof(AußenTeilItemViewModel),
                    nameof(InnenteilIsIsotroperKunststoff),
                    nameof(InnenteilIsIsotroperWerkstoff),
                    nameof(InnenteilIsKunststoffWerkstoff),
                    nameof(InnenteilIsOrthotroperKunststoff),
                    nameof(InnenTeilItemViewModel),
                    nameof(SelectedWstOfAussenteil),
                    nameof(SelectedWstOfInnenteil));
            }
        }

        [ReadOnlyProperty]
        public bool InnenteilIsKunststoffWerkstoff =>
            (FederElement as Domain.FederElement.ZylinderGeschlossen.ZylinderGeschlossen)?.InnenTeil?.WerkstoffIsKunststoff() == true;

        [ReadOnlyProperty]
        public bool InnenteilIsOrthotroperKunststoff =>
            (FederElement as Domain.FederElement.ZylinderGeschlossen.ZylinderGeschlossen)?.InnenTeil?.IsOrthotroperKunststoff() == true;

        /// <summary>
        ///     ViewModel für die Geometrie und den Werkstoff des Innenteils.
        /// </summary>
        [ReadOnlyProperty]
        public InnenAußenteilItemViewModel InnenTeilItemViewModel
        {
            // The set accessor raises a change only when SetField sees a different instance.
            get => _innenTeilItemViewModel;
            set => SetField(ref _innenTeilItemViewModel, value);
        }

        /// <summary>
        /// Passed unchecked into the domain inner part, like the outer part's diameters.
        /// </summary>
        public double? ItAussenDurchmesser
        {
            get => FederElement.InnenTeil.AussenDurchmesser;
            set
            {
                FederElement.InnenTeil.AussenDurchmesser = value;
                OnPropertyChanged(nameof(ItAussenDurchmesser));
            }
        }

        public double? ItInnenDurchmesser
        {
            get => FederElement.InnenTeil.InnenDurchmesser;
            set
            {
                FederElement.InnenTeil.InnenDurchmesser = value;
                OnPropertyChanged(nameof(ItInnenDurchmesser));
            }
        }
        /// <summary>
        /// Null when there is no single "Lösekraft" entry in Results.
        /// </summary>
        [ReadOnlyProperty]
        public double? LöseKraft =>
            Results?.SingleOrDefault(m =>
                m.Name == "Lösekraft")?.ValueVon as double?;

        /// <summary>
        /// Writes onto RastElement without a null check. LöseWinkelIsReadOnly decides whether the
        /// view lets the user edit it.
        /// </summary>
        public override double? LöseWinkel
        {
            get => FederElement.RastElement.LöseWinkel;
            set
            {
                FederElement.RastElement.LöseWinkel = value;
                OnPropertyChanged(nameof(LöseWinkel));
            }
        }

        /// <summary>
        /// Read-only only for the KegeligesRastelement type. A null element or snap element gives
        /// false.
        /// </summary>
        [ReadOnlyProperty]
        public override bool LöseWinkelIsReadOnly =>
            FederElement?.RastElement?.TypeOfRastelement == Domain.Definitions.ETypeOfRastelement.Wulstraste;

        /// <summary>
        ///     Gibt die Brush-Farbe (schwarz und rot) für das Ergebnis der
        ///     maximalen Umfangsdehnung im Außenteil an.
        /// </summary>
        [ReadOnlyProperty]
        public Brush MaximaleUmfangsDehnungResultBrush =>
            UmfangsdehnungProzent == null || FederElement?.AussenTeil.ZulässigeDehnungStauchung == null
                ? Brushes.Black
                : UmfangsdehnungProzent > FederElement.AussenTeil.ZulässigeDehnungStauchung
                    ? Brushes.Crimson
                    : Brushes.Black;

        /// <summary>
        ///     Gibt die Brush-Farbe (schwarz und rot) für das Ergebnis der
        ///     maximalen Umfangsstauchung im Innenteil an.
        /// </summary>
        [ReadOnlyProperty]
        public Brush MaximaleUmfangsStauchungResultBrush =>
            UmfangsstauchungProzent == null || FederElement?.InnenTeil.ZulässigeDehnungStauchung == null
                ? Brushes.Black
                : UmfangsstauchungProzent > FederElement.InnenTeil.ZulässigeDehnungStauchung
                    ? Brushes.Crimson
                    : Brushes.Black;

        /// <summary>
        /// Stored on the element itself, not on either part.
        /// </summary>
        public double? RastWipplänge
        {
            get => FederElement.RastWippLänge;
            set
            {
                FederElement.RastWippLänge = value;
                OnPropertyChanged(nameof(RastWipplänge));
            }
        }

        /// <summary>
        /// The value is stored only when the check returns true. A false or null result leaves the
        /// old value in place.
        /// </summary>
        public double? SchnappHöhe
        {
            get => FederElement.SchnappHöhe;
            set
            {
                if (CheckDemoVersionValuesAndResetIt(nameof(SchnappHöhe), value) == true)
                {
                    FederElement.SchnappHöhe = value;
                    OnPropertyChanged(nameof(SchnappHöhe));
                }
                else
                {
                    // Raised even when the value is rejected, so the bound control rereads the
                    // unchanged stored value and drops the entry.
                    OnPropertyChanged(nameof(SchnappHöhe));
                }
            }
        }
        public WerkstoffBase SelectedWstOfAussenteil
        {
            get => _selectedWstOfAussenteil;
            set
            {
                // SetField returns true only on a real change, so assigning the same item skips
                // all of the following work.
                if (SetField(ref _selectedWstOfAussenteil, value))
                {
                    // A null selection is stored in the field but leaves both the child and the
                    // domain material unchanged.
                    if (value == null) return;

                    var currentTypeOfWerkstoffKombination = FederElement.GetTypeOfWerkstoffKombination();

                    // The child receives the list entry found by designation, which can be a
                    // different instance than value.
                    var wstAußenteil = GetSelectedWerkstoffReferenzByBezeichnung(value.Werkstoffbezeichnung, currentTypeOfWerkstoffKombination);
                    SetTheAußenteilWerkstoffOfItemViewModel(wstAußenteil);

                    // Werkstofftyp = MetallKunststoff oder KunststoffMetall der anderen Seite so setzen,
                    // dass der andere & dieser immer unterschiedlich sind.
                    if (currentTypeOfWerkstoffKombination == ETypeOfWerkstoffKombination.KunststoffMetall)
                    {
                        // In a mixed combination the list holds two materials, and the inner part
                        // gets the one that is not chosen here. With the list [A, B], picking B
                        // for the outer part sets the inner part to A.
                        _selectedWstOfInnenteil = SelectableWerkstoffItems.SingleOrDefault(m => m != wstAußenteil);
                        SetTheInnenteilWerkstoffOfItemViewModel(_selectedWstOfInnenteil);
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of SelectedWstOfAussenteil. The inner part drives the outer one in a mixed
        /// combination.
        /// </summary>
        public WerkstoffBase SelectedWstOfInnenteil
        {
            get => _selectedWstOfInnenteil;
            set
            {
                if (SetField(ref _selectedWstOfInnenteil, value))
                {
                    if (value == null) return;

                    var currentTypeOfWerkstoffKombination = FederElement.GetTypeOfWerkstoffKombination();

                    var innenTeilWst = GetSelectedWerkstoffReferenzByBezeichnung(value.Werkstoffbezeichnung, currentTypeOfWerkstoffKombination);
                    SetTheInnenteilWerkstoffOfItemViewModel(innenTeilWst);

                    // Werkstofftyp = MetallKunststoff oder KunststoffMetall der anderen Seite so setzen,
                    // dass der andere & dieser immer unterschiedlich sind.
                    if (currentTypeOfWerkstoffKombination == ETypeOfWerkstoffKombination.KunststoffMetall)
                    {
                        // The field is written directly, so the outer setter does not run and push
                        // a choice back onto the inner part.
                        _selectedWstOfAussenteil = SelectableWerkstoffItems.SingleOrDefault(m => m != innenTeilWst);
                        SetTheAußenteilWerkstoffOfItemViewModel(_selectedWstOfAussenteil);
                    }
                }
            }
        }
        /// <summary>
        /// Gives the readable text of a null type when the element or snap element is missing.
        /// </summary>
        [ReadOnlyProperty]
        public override string TypeOfRastelementAsText => 
            Domain.Definitions.GetTypeOfRastelementAsReadableText(FederElement?.RastElement?.TypeOfRastelement);

        /// <summary>
        ///     Gibt die maximale Umfangsdehnung im Außenteil in Prozent an.
        /// </summary>
        [ReadOnlyProperty]
        public double? UmfangsdehnungProzent => 
            Results?.SingleOrDefault(m => m.Name == "UmfangsDehnung %")?.ValueVon as double?;

        /// <summary>
        /// Formats the strain with N2 in the current culture and appends the outer part's limit in
        /// brackets. For 3.456 the text starts "3.46 (". With no result, the text starts " ("
        /// because null concatenates as empty.
        /// </summary>
        [ReadOnlyProperty]
        public string UmfangsdehnungProzentText =>
            UmfangsdehnungProzent?.ToString("N2") + " (" +
            string.Format(Resources.zul___0_0___,
                FederElement
                .AussenTeil.ZulässigeDehnungStauchung) + ")";

        /// <summary>
        ///     Gibt die maximale Umfangsstauchung im Innenteil in Prozent an.
        /// </summary>
        [ReadOnlyProperty]
        public double? UmfangsstauchungProzent =>
          Results?.SingleOrDefault(m => m.Name == "UmfangsStauchung %")?.ValueVon as double?;

        /// <summary>
        /// Same format as UmfangsdehnungProzentText, using the circumferential compression and the
        /// inner part's limit.
        /// </summary>
        [ReadOnlyProperty]
        public string UmfangsstauchungProzentText =>
            UmfangsstauchungProzent?.ToString("N2") + " (" +
            string.Format(Resources.zul___0_0___,
                FederElement
                .InnenTeil.ZulässigeDehnungStauchung) + ")";

        /// <summary>
        /// True only when an entry named "zulässige Hinterschneidung" exists and its ValueVon is
        /// not null.
        /// </summary>
        [ReadOnlyProperty]
        public bool ZulässigeHinterschneidungHasValue =>
           Results?.SingleOrDefault(m =>
             m.Name == "zulässige Hinterschneidung")?.ValueVon != null;

        /// <summary>
        /// Same lookup as ZulässigeHinterschneidungHasValue, returning the value itself.
        /// </summary>
        [ReadOnlyProperty]
        public double? ZulässigeHinterschneidungResult =>
            Results?.SingleOrDefault(m =>
                    m.Name == "zulässige Hinterschneidung")?.ValueVon as double?;

        #endregion

        #region Methods
        /// <summary>
        /// Also runs when a WstKombinationChangedEvent arrives. The base call must come first,
        /// because the children then read the element's new combination.
        /// </summary>
        public override void SetTypeOfWerkstoffKombination(ETypeOfWerkstoffKombination? typeOfWerkstoffKombination)
        {
            base.SetTypeOfWerkstoffKombination(typeOfWerkstoffKombination);

            // The inner part always takes the first material of the combination, as plastic, and
            // the outer part the second.
            _innenTeilItemViewModel.UpdateWerkstoffReference_And_NotifyPropertiesChanged(FederElement.WerkstoffKombination.Werkstoff1AsKunststoff);
            _außenTeilItemViewModel.UpdateWerkstoffReference_And_NotifyPropertiesChanged(FederElement.WerkstoffKombination.Werkstoff2);

            // The same set of names as the isotropy setters, because every flag and both
            // selections can change with the new combination.
            NotifyPropertiesChanged(
                    nameof(AußenteilIsIsotroperKunststoff),
                    nameof(AußenteilIsIsotroperWerkstoff),
                    nameof(AußenteilIsKunststoffWerkstoff),
                    nameof(AußenteilIsOrthotroperKunststoff),
                    nameof(AußenTeilItemViewModel),
                    nameof(InnenteilIsIsotroperKunststoff),
                    nameof(InnenteilIsIsotroperWerkstoff),
                    nameof(InnenteilIsKunststoffWerkstoff),
                    nameof(InnenteilIsOrthotroperKunststoff),
                    nameof(InnenTeilItemViewModel),
                    nameof(SelectedWstOfAussenteil),
                    nameof(SelectedWstOfInnenteil));
        }

        /// <summary>
        /// Opens the dialog for strain (Dehnung). The callback writes the result into the outer
        /// part only, matching the outer part's limit used by the red flag for strain. The
        /// E-modulus argument is ignored.
        /// </summary>
        protected override void CmdCalculateZulässigeDehnung_Execute(object obj)
        { 
            var result = SnapUiHelper.Instance.ShowWindowZulässigeDehnungStauchung(
                CalculationParameters?.ZulässigeDehnungInputs,
                ETypeOfVerformung.Dehnung,
                (dehnungStauchung, eModul) =>
                {
                    AußenTeilItemViewModel.ZulässigeDehnungStauchung = dehnungStauchung;
                });
            // A null result raises no event. A value already set by the callback stays in place.
            if (result == null) return;

            OnCalcZulässigeDehnungInputsChanged?.Invoke(result);
        }

        /// <summary>
        /// Compression (Stauchung) counterpart for the inner part. It reports through the same
        /// OnCalcZulässigeDehnungInputsChanged event as the strain command.
        /// </summary>
        private void CmdCalculateZulässigeStauchung_Execute(object obj)
        {
            var result = SnapUiHelper.Instance.ShowWindowZulässigeDehnungStauchung(
                CalculationParameters?.ZulässigeDehnungInputs,
                ETypeOfVerformung.Stauchung,
                (dehnungStauchung, eModul) =>
                {
                    InnenTeilItemViewModel.ZulässigeDehnungStauchung = dehnungStauchung;
                });
            if (result == null) return;

            OnCalcZulässigeDehnungInputsChanged?.Invoke(result);
        }
        /// <summary>
        /// Entries with a blank designation never match, so a blank name always gives null.
        /// </summary>
        private WerkstoffBase GetSelectedWerkstoffReferenzByBezeichnung(string bezeichnung, ETypeOfWerkstoffKombination? currentTypeOfWerkstoffKombination)
        {
            // Nur bei MetallKunststoff/ KunststoffMetall werden zwei verschiedende Werkstoffe animmt.
            if (currentTypeOfWerkstoffKombination == ETypeOfWerkstoffKombination.GleicheKunststoffe)
            {
                // Under GleicheKunststoffe both entries may carry the same designation, so the first
                // match is taken.
                return SelectableWerkstoffItems.FirstOrDefault(m => 
                !string.IsNullOrWhiteSpace(m.Werkstoffbezeichnung) && 
                m.Werkstoffbezeichnung == bezeichnung);
            }

            // For the other combinations SingleOrDefault requires the designation to be unique in
            // the list. Two entries with the same non-blank name throw InvalidOperationException.
            return SelectableWerkstoffItems.SingleOrDefault(m =>
                !string.IsNullOrWhiteSpace(m.Werkstoffbezeichnung) && 
                m.Werkstoffbezeichnung == bezeichnung);

        }

        /// <summary>
        /// Swaps a plastic between isotropic and orthotropic. It builds the new instance, applies
        /// it to the element by designation, hands it to the part's child and then announces the
        /// change.
        /// </summary>
        private void IsotropieChanged(bool innenTeil, WerkstoffBase werkstoff, bool isotrop)
        {
            var wst = UpdateWerkstoffInstance(werkstoff, isotrop);
            // Null means no switch applies, such as a metal or a material already of the requested
            // kind. In that case nothing is updated and no event is published.
            if (wst == null) return;

            FederElement.UpdateWerkstoffInstanceRelationsByName(werkstoff?.Werkstoffbezeichnung, wst);

            if (innenTeil == true)
            {
                _innenTeilItemViewModel.UpdateWerkstoffReference_And_NotifyPropertiesChanged(wst);
            }
            else
            {
                _außenTeilItemViewModel.UpdateWerkstoffReference_And_NotifyPropertiesChanged(wst);
            }
            // This instance is also subscribed to the event, so publishing runs OnIsotropieChanged
            // here too and rebuilds the list with the new instance.
            EventAggregator?.GetEvent<IsotropieChangedEvent>()?.Publish();
        }

        private void OnInnenAußenteilCalcEModulInputsChanged(EModulInputs obj)
        {
            OnCalcEModulInputsChanged?.Invoke(obj);
        }

        private void OnInnenAußenteilZulässigeDehnungInputsChanged(ZulässigeDehnungInputs obj)
        {
            OnCalcZulässigeDehnungInputsChanged?.Invoke(obj);
        }

        /// <summary>
        /// After an isotropy switch the list entries are new instances, so the selections are
        /// restored by designation, not by reference.
        /// </summary>
        private void OnIsotropieChanged()
        {
            // The designations are saved first because the list is cleared next.
            var wstBezInnenTeil = SelectedWstOfInnenteil?.Werkstoffbezeichnung;
            var wstBezAußenTeil = SelectedWstOfAussenteil?.Werkstoffbezeichnung;
            SelectableWerkstoffItems.Clear();

            // The rebuilt list always holds exactly two entries, the first material as plastic and
            // then the second, mirroring the assignment in SetTypeOfWerkstoffKombination.
            SelectableWerkstoffItems.Add(
                FederElement.WerkstoffKombination.Werkstoff1AsKunststoff);
            SelectableWerkstoffItems.Add(FederElement.WerkstoffKombination.Werkstoff2);

            // These go through the full setters, so in a mixed combination the cross assignment of
            // the other part runs again.
            SelectedWstOfInnenteil = SelectableWerkstoffItems.FirstOrDefault(m =>
                m.Werkstoffbezeichnung == wstBezInnenTeil);
            SelectedWstOfAussenteil = SelectableWerkstoffItems.LastOrDefault(m =>
                m.Werkstoffbezeichnung == wstBezAußenTeil);
        }

        private void OnWstBezeichnungChanged(WerkstoffBase werkstoff)
        {
            ReplaceSelectedAndSelectableWstItems(werkstoff);
        }

        private void OnWstKombinationChanged(ETypeOfWerkstoffKombination payload)
        {
            SetTypeOfWerkstoffKombination(payload);
        }

        /// <summary>
        /// Only the first side that matches is handled. If the inner selection matches, the outer
        /// one is not examined.
        /// </summary>
        private void ReplaceSelectedAndSelectableWstItems(WerkstoffBase werkstoff)
        {
            if (_selectedWstOfInnenteil == werkstoff)
            {
                // Removing and adding again moves the entry to the end of SelectableWerkstoffItems
                // before it is selected again.
                SelectableWerkstoffItems.Remove(_selectedWstOfInnenteil);
                SelectableWerkstoffItems.Add(werkstoff);
                SelectedWstOfInnenteil = werkstoff;
                return;
            }

            if (_selectedWstOfAussenteil == werkstoff)
            {
                SelectableWerkstoffItems.Remove(_selectedWstOfAussenteil);
                SelectableWerkstoffItems.Add(werkstoff);
                SelectedWstOfAussenteil = werkstoff;
            }
        }

        /// <summary>
        /// The flags read the material from the domain part, so they are raised again after the
        /// child takes the new material.
        /// </summary>
        private void SetTheAußenteilWerkstoffOfItemViewModel(WerkstoffBase werkstoff)
        {
            AußenTeilItemViewModel.Werkstoff = werkstoff;
            OnPropertyChanged(nameof(AußenteilIsKunststoffWerkstoff));
            OnPropertyChanged(nameof(AußenteilIsIsotroperWerkstoff));
            OnPropertyChanged(nameof(AußenteilIsOrthotroperKunststoff));
            OnPropertyChanged(nameof(AußenteilIsIsotroperKunststoff));
            OnPropertyChanged(nameof(SelectedWstOfAussenteil));
        }

        /// <summary>
        /// Inner counterpart of SetTheAußenteilWerkstoffOfItemViewModel.
        /// </summary>
        private void SetTheInnenteilWerkstoffOfItemViewModel(WerkstoffBase werkstoff)
        {
            InnenTeilItemViewModel.Werkstoff = werkstoff;
            OnPropertyChanged(nameof(InnenteilIsKunststoffWerkstoff));
            OnPropertyChanged(nameof(InnenteilIsIsotroperWerkstoff));
            OnPropertyChanged(nameof(InnenteilIsOrthotroperKunststoff));
            OnPropertyChanged(nameof(InnenteilIsIsotroperKunststoff));
            OnPropertyChanged(nameof(SelectedWstOfInnenteil));
        }
        /// <summary>
        /// Only the designation is carried over. The new instance keeps its own defaults for
        /// everything else.
        /// </summary>
        private WerkstoffBase UpdateWerkstoffInstance(WerkstoffBase werkstoff,
            bool changeToIsotrop)
        {
            // Switching to isotropic applies to an orthotropic plastic or a null material. A null
            // material gives a null designation.
            if (changeToIsotrop &&
                (werkstoff == null || werkstoff is OrthotroperKunststoff))
            {
                return new IsotroperKunststoff
                {
                    Werkstoffbezeichnung = werkstoff?.Werkstoffbezeichnung
                };
            }

            // Switching to orthotropic applies to an isotropic plastic or a null material.
            if (!changeToIsotrop &&
                (werkstoff == null || werkstoff is IsotroperKunststoff))
            {
                return new OrthotroperKunststoff
                {
                    Werkstoffbezeichnung = werkstoff?.Werkstoffbezeichnung
                };
            }

            // Reached when the material is already of the requested kind or is neither plastic
            // type, as with a metal. The caller then changes nothing.
            return null;
        }
        #endregion
    }
}
