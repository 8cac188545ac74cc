/*
 * Binds the material inputs of one part of a closed-cylinder spring element to the screen. The
 * constructor picks that part once: the inner part or the outer part. Almost every property reads
 * and writes straight through to that part, or to the spring element it belongs to, so the view
 * model keeps no copies. It must therefore raise change notifications itself whenever a write can
 * alter a derived value. Two commands open calculation dialogs, one for the secant modulus and one
 * for the allowable strain or compression. Each dialog sends its results back into these
 * properties, and its inputs are kept in the shared CalculationParameters and handed to the owner
 * through the OnCalc… actions.
 */
using System;
using System.Windows.Input;

using Telvibex.Common;
using Telvibex.MVVM;
using Telvibex.PrismServices;

using Newtonsoft.Json;

using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Ui.Provider;

using static Telvibex.Common.Logics.Deformationskennwerte;

using Res = Telvibex.Common.Language.Properties.Resources;

namespace VelvaTra.Snap.Ui.ItemViewModels
{
    /// <summary>
    /// One instance per part; the isInnenTeil flag passed in decides every inner/outer branch
    /// below.
    /// </summary>
    public class InnenAußenteilItemViewModel : BaseViewmodel
    {
        #region Private Properties

        /// <summary>
        /// The dialogs are pre-filled from its EModulInputs and ZulässigeDehnungInputs, and later
        /// writes go back into them, so values carry over from one opening to the next.
        /// </summary>
        private readonly CalculationParameters _calculationParameters;
        private readonly SnapDemoVersionProvider _demoVersionProvider;
        /// <summary>
        /// The whole spring element is kept, not just one part, because the secant-modulus check
        /// needs both parts and the geometry.
        /// </summary>
        private readonly ZylinderGeschlossen _federElement;
        /// <summary>
        /// Fixed at construction. It selects the inner or outer part in the getters and setters,
        /// and compression versus tension in the allowable-deformation dialog.
        /// </summary>
        private readonly bool _isInnenTeil;
        /// <summary>
        /// Created by the property getter on first access and reused afterwards.
        /// </summary>
        private ICommand _cmdCalculateSekantenEModul = null;

        private ICommand _cmdCalculateZulässigeDehnungStauchung = null;

        /// <summary>
        /// Set once in the constructor: InnenTeil when isInnenTeil is true, otherwise AussenTeil of
        /// the given spring element.
        /// </summary>
        private InnenAußenTeil _innenAußenTeil;

        #endregion Private Properties

        #region Public Constructors

        public InnenAußenteilItemViewModel(ZylinderGeschlossen federElement, CalculationParameters calculationParameters, bool isInnenTeil)
        {
            _federElement = federElement;
            _isInnenTeil = isInnenTeil;
            _innenAußenTeil = isInnenTeil ? federElement?.InnenTeil : federElement?.AussenTeil;
            _calculationParameters = calculationParameters;
            _demoVersionProvider = PrismServiceManager.Instance.Resolve<SnapDemoVersionProvider>();
        }

        #endregion Public Constructors

        #region Public Properties

        public ICommand CmdCalculateSekantenEModul
        {
            get
            {
                // The ?? assignment builds the RelayCommand only on first access, so bindings that
                // read the property repeatedly all get the same instance.
                return _cmdCalculateSekantenEModul ?? (_cmdCalculateSekantenEModul = new RelayCommand(CmdCalculateSekantenEModul_Execute));
            }
        }

        public ICommand CmdCalculateZulässigeDehnungStauchung
        {
            get
            {
                return _cmdCalculateZulässigeDehnungStauchung ?? (_cmdCalculateZulässigeDehnungStauchung = new RelayCommand(CmdCalculateZulässigeDehnungStauchung_Execute));
            }
        }

        public ETypeOfDeformationsTyp? DeformationsType
        {
            // Read from and written to the part directly; the view model stores no copy.
            get { return _innenAußenTeil.TypeOfDeformationsTyp; }
            set
            {
                _innenAußenTeil.TypeOfDeformationsTyp = value;
                OnPropertyChanged(nameof(DeformationsType));
            }
        }

        /// <summary>
        /// Anfangsmodul (E0-Modul) in Achsrichtung
        /// </summary>
        public int? E0ModulAchsrichtung
        {
            get
            {
                if (_isInnenTeil)
                    return _federElement.InnenTeil.GetEModul_or_E0ModulAxial();
                else return _federElement.AussenTeil.GetEModul_or_E0ModulAxial();
            }
            set
            {
                if (_isInnenTeil)
                    _federElement.InnenTeil.SetE0ModulAxial(value);
                else _federElement.AussenTeil.SetE0ModulAxial(value);
                OnPropertyChanged(nameof(E0ModulAchsrichtung));
            }
        }

        /// <summary>
        /// Isotropic entry for plastics. The setter passes null as direction to
        /// SetE0Modul_oder_EModul, whereas the secant handler passes true or false for one
        /// direction.
        /// </summary>
        public int? E0ModulIsotropPlastics
        {
            get
            {
                if (_isInnenTeil)
                    return _federElement?.InnenTeil?.GetE0ModulPlastics(null);
                else return _federElement?.AussenTeil?.GetE0ModulPlastics(null);
            }
            set
            {
                if (_isInnenTeil)
                    _federElement.InnenTeil.SetE0Modul_oder_EModul(null, value);
                else _federElement.AussenTeil.SetE0Modul_oder_EModul(null, value);

                OnPropertyChanged(nameof(E0ModulIsotropPlastics));
                // Querkontraktionszahl_OrientierungE0Modul has no setter and is derived from the
                // part's modulus, so modulus setters must re-raise it.
                OnPropertyChanged(nameof(Querkontraktionszahl_OrientierungE0Modul));
            }
        }

        /// <summary>
        /// Anfangsmodul (E0-Modul) senkr. zur Achsrichtung
        /// </summary>
        public int? E0ModulUmfangsrichtung
        {
            get
            {
                if (_isInnenTeil)
                    return _federElement.InnenTeil.GetEModul_or_E0ModulUmfang();
                else return _federElement.AussenTeil.GetEModul_or_E0ModulUmfang();
            }
            set
            {
                if (_isInnenTeil)
                    _federElement.InnenTeil.SetE0ModulUmfang(value);
                else _federElement.AussenTeil.SetE0ModulUmfang(value);
                OnPropertyChanged(nameof(E0ModulUmfangsrichtung));
                OnPropertyChanged(nameof(Querkontraktionszahl_OrientierungE0Modul));
            }
        }

        /// <summary>
        /// Plastics get the E0 wording, other materials the E-modulus wording with N/mm²; a null
        /// answer from WerkstoffIsKunststoff counts as not plastic.
        /// </summary>
        [ReadOnlyProperty]
        public string EModulBezeichnung => _innenAußenTeil.WerkstoffIsKunststoff() == true ? $"{Resources.E0_Modul__N_mm2_}:" : $"{Resources.E_Modul} [N/mm\x00B2]:";

        /// <summary>
        /// Entry for non-plastic materials; written with a null direction like
        /// E0ModulIsotropPlastics, but only its own binding is refreshed.
        /// </summary>
        public int? EModulNoPlastic
        {
            get
            {
                if (_isInnenTeil)
                    return _federElement?.InnenTeil?.GetE0Modul_or_EModul();
                else return _federElement?.AussenTeil?.GetE0Modul_or_EModul();
            }
            set
            {
                if (_isInnenTeil)
                    _federElement.InnenTeil.SetE0Modul_oder_EModul(null, value);
                else _federElement.AussenTeil.SetE0Modul_oder_EModul(null, value);
                OnPropertyChanged(nameof(EModulNoPlastic));
            }
        }

        [ReadOnlyProperty]
        public ZylinderGeschlossen FederElement => _federElement;

        /// <summary>
        /// The == true comparison turns a null answer into false, so the binding always gets a
        /// bool.
        /// </summary>
        [ReadOnlyProperty]
        public bool IsKunststoffWerkstoff => _innenAußenTeil.WerkstoffIsKunststoff() == true;

        /// <summary>
        /// Assigned by the owner. It is invoked only after the secant-modulus dialog has returned
        /// inputs, and only after the part has been updated.
        /// </summary>
        public Action<EModulInputs> OnCalcEModulInputsChanged { get; set; }
        /// <summary>
        /// Assigned by the owner. It is invoked after the allowable-strain dialog returns inputs,
        /// before the deformation type and Poisson ratio are copied back.
        /// </summary>
        public Action<ZulässigeDehnungInputs> OnCalcZulässigeDehungInputsChanged { get; set; }

        /// <summary>
        /// Recomputed on every read by the library helper from the part's circumferential modulus.
        /// </summary>
        public double? Querkontraktionszahl_OrientierungE0Modul => Telvibex.Common.Logics.Deformationskennwerte.GetQuerkontrationsZahlKunststoffe(_innenAußenTeil.GetEModul_or_E0ModulUmfang(), false);

        /// <summary>
        /// Querkontraktionszahl bei E0-Modul-Richtung
        /// </summary>
        public double? QuerkontraktionsZahlE0Modul
        {
            get
            {
                return _innenAußenTeil.Werkstoff?.QuerkontraktionsZahlE0Modul;
            }
            set
            {
                // Written into the material object, so every part holding the same material
                // reference sees the new value.
                if (_innenAußenTeil.Werkstoff != null)
                    _innenAußenTeil.Werkstoff.QuerkontraktionsZahlE0Modul = value;
                // Mirrored into the allowable-strain dialog inputs so the next dialog opens with
                // this value; skipped when those inputs don't exist.
                SetCalculationsParameterQuerkontraktionszahl(value);
                OnPropertyChanged(nameof(QuerkontraktionsZahlE0Modul));
            }
        }

        /// <summary>
        /// Rechn. Modul bei Sekanten-Modul
        /// </summary>
        public int? RechnEModulValue
        {
            get { return _innenAußenTeil.GetRechnEModul(); }
            set
            {
                _innenAußenTeil.SetRechnEModul(value);
                OnPropertyChanged(nameof(RechnEModulValue));
            }
        }

        /// <summary>
        /// Sekantenmodul in Achsrichtung
        /// </summary>
        public int? SekantenModulAchsrichtung
        {
            get
            {
                if (_isInnenTeil)
                    return _federElement.InnenTeil.GetSekantenModulAxial();
                else return _federElement.AussenTeil.GetSekantenModulAxial();
            }
            set
            {
                if (_isInnenTeil)
                    _federElement.InnenTeil.SetSekantenModulAxial(value);
                else _federElement.AussenTeil.SetSekantenModulAxial(value);
                OnPropertyChanged(nameof(SekantenModulAchsrichtung));
            }
        }

        /// <summary>
        /// Sekantenmodul in Umfangsrichtung
        /// </summary>
        public int? SekantenModulUmfangsrichtung
        {
            get
            {
                if (_isInnenTeil)
                    return _federElement.InnenTeil.GetSekantenModulUmfang();
                else return _federElement.AussenTeil.GetSekantenModulUmfang();
            }
            set
            {
                if (_isInnenTeil)
                    _federElement.InnenTeil.SetSekantenModulUmfang(value);
                else _federElement.AussenTeil.SetSekantenModulUmfang(value);
                OnPropertyChanged(nameof(SekantenModulUmfangsrichtung));
            }
        }

        /// <summary>
        /// Inner part gets the compression label, outer part the tension label, the same split the
        /// strain handler uses for ETypeOfVerformung.
        /// </summary>
        [ReadOnlyProperty]
        public string TextDehnungStauchung => _innenAußenTeil.IsInnenTeil ? $"{Resources.zulässige_Stauchung} [%]:" : $"{Resources.zulässige_Dehnung} [%]:";

        /// <summary>
        /// Innen- bzw.- Außenteil Werkstoff
        /// </summary>
        public WerkstoffBase Werkstoff
        {
            get { return _innenAußenTeil.Werkstoff; }
            set
            {
                // Every material change goes through this method so all dependent labels and
                // values refresh together.
                UpdateWerkstoffReference_And_NotifyPropertiesChanged(value);
            }
        }

        [ReadOnlyProperty]
        public string WerkstoffBezeichnung => _innenAußenTeil.Werkstoff?.Werkstoffbezeichnung;

        /// <summary>
        /// Zulässige Dehnung bzw. Stauchung
        /// </summary>
        public double? ZulässigeDehnungStauchung
        {
            get { return _innenAußenTeil.ZulässigeDehnungStauchung; }
            set
            {
                _innenAußenTeil.ZulässigeDehnungStauchung = value;
                OnPropertyChanged(nameof(ZulässigeDehnungStauchung));
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Opens the allowable-strain dialog for this part and takes over its results.
        /// </summary>
        public void InpusAndCalculation_ZulässigeDehnungStauchung_Execute_Handler()
        {
            // Inner part → Stauchung (compression), outer part → Dehnung (tension).
            ETypeOfVerformung typeOfVerformung = _isInnenTeil ? ETypeOfVerformung.Stauchung : ETypeOfVerformung.Dehnung;
            // The dialog starts from the shared inputs, or from null when no parameters exist.
            // Each computed strain arrives through the callback and is written to
            // ZulässigeDehnungStauchung; the modulus it also passes is ignored.
            var inputs = SnapUiHelper.Instance.ShowWindowZulässigeDehnungStauchung(_calculationParameters?.ZulässigeDehnungInputs, typeOfVerformung, (dehnung, eModul) =>
            {
                ZulässigeDehnungStauchung = dehnung;
            });
            // A null result ends here. The deformation type and Poisson ratio stay untouched, and
            // nothing reverts a strain the callback already wrote.
            if (inputs == null)
                return;

            OnCalcZulässigeDehungInputsChanged?.Invoke(inputs);

            // The setter writes the returned type into the part.
            DeformationsType = inputs.TypeOfDeformationsTyp;

            // Besides the material, this setter also stores the value in
            // _calculationParameters.ZulässigeDehnungInputs when present.
            QuerkontraktionsZahlE0Modul = inputs.Querkontraktionszahl;
        }

        /// <summary>
        /// Runs the secant-modulus dialog for one direction and routes its results into the
        /// matching property.
        /// </summary>
        public void InputAndCalculation_SekantenEModul_Execute_Handler(object obj)
        {
            // The command parameter selects the target: "Axial", "Umfang", or anything else,
            // including null or a non-string, which goes to RechnEModulValue.
            string direction = obj as string;

            // Requires moduli and Poisson ratios for both parts plus valid geometry. Otherwise an
            // information box asks for the missing entries and nothing else happens.
            if (!SekantenModulIterationsBerechnungIstMöglich())
            {
                System.Windows.MessageBox.Show(VelvaTra.Language.Properties.Resources.Für_die_überschlägige_Berechnung_des_Sekanten_E_Modul_fehlen_noch_Angaben, Res.Hinweis, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                return;
            }

            // Pre-fills the dialog's E0 input from this part before the dialog opens.
            SetCalculationParamEModul(direction);

            // A false return ends the handler with no write-back. While the dialog runs, the
            // callback sends each computed modulus to the property chosen by direction, e.g.
            // "Umfang" → SekantenModulUmfangsrichtung.
            if (!SnapUiHelper.TryToShowTheEModulWindow(_federElement, _calculationParameters.EModulInputs, true, _isInnenTeil, out var calcEModulInputs,
                (eModul) =>
                {
                    if (direction == "Axial")
                        SekantenModulAchsrichtung = eModul;
                    else if (direction == "Umfang")
                        SekantenModulUmfangsrichtung = eModul;
                    else
                        RechnEModulValue = eModul;
                }))
                return;

            // Stores the dialog's E0 value back; directionAxial is true only for "Axial" and false
            // for every other direction.
            SetE0Modul(calcEModulInputs.E0Modul, direction == "Axial");

            // Every modulus binding is refreshed because SetE0Modul can write to the inner part
            // even when this instance shows the outer one.
            OnPropertyChanged(nameof(E0ModulIsotropPlastics));
            OnPropertyChanged(nameof(E0ModulUmfangsrichtung));
            OnPropertyChanged(nameof(E0ModulAchsrichtung));
            OnPropertyChanged(nameof(SekantenModulAchsrichtung));
            OnPropertyChanged(nameof(SekantenModulUmfangsrichtung));

            // The owner receives the dialog inputs only after the part values are written and
            // announced.
            OnCalcEModulInputsChanged?.Invoke(calcEModulInputs);

            OnPropertyChanged(nameof(RechnEModulValue));
        }

        /// <summary>
        /// Does nothing when there are no calculation parameters or no strain inputs.
        /// </summary>
        public void SetCalculationsParameterQuerkontraktionszahl(double? querkontraktionszahl)
        {
            if (_calculationParameters?.ZulässigeDehnungInputs != null)
            {
                _calculationParameters.ZulässigeDehnungInputs.Querkontraktionszahl = querkontraktionszahl;
            }
        }

        /// <summary>
        /// Converts a deformation-type name to the enum, stores it in the strain inputs and returns
        /// it.
        /// </summary>
        public ETypeOfDeformationsTyp? SetCalculationsParameterZulässigeDehung(string deformationstype)
        {
            // Null, empty or whitespace names return null and leave the inputs unchanged.
            if (string.IsNullOrWhiteSpace(deformationstype))
            {
                return null;
            }

            // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
            // not a member of ETypeOfDeformationsTyp.
            var value = (ETypeOfDeformationsTyp)Enum.Parse(typeof(ETypeOfDeformationsTyp), deformationstype);
            if (_calculationParameters?.ZulässigeDehnungInputs != null)
            {
                _calculationParameters.ZulässigeDehnungInputs.TypeOfDeformationsTyp = value;
            }
            // The parsed value is returned even when there are no inputs to store it in.
            return value;
        }

        public void UpdateWerkstoffReference_And_NotifyPropertiesChanged(WerkstoffBase werkstoff)
        {
            // The part's material reference is replaced.
            _innenAußenTeil.Werkstoff = werkstoff;

            // Metals get 0.0 as allowable deformation only when none is set yet, so an existing
            // value survives a material switch; other materials leave it as it was.
            if (!_innenAußenTeil.ZulässigeDehnungStauchung.HasValue && werkstoff is MetallWerkstoff)
                _innenAußenTeil.ZulässigeDehnungStauchung = 0.0;

            // Nearly every property reads through the part or its material, so all are re-raised.
            // A new material-dependent property must be added to this list.
            OnPropertyChanged(nameof(DeformationsType));
            OnPropertyChanged(nameof(ZulässigeDehnungStauchung));
            OnPropertyChanged(nameof(E0ModulAchsrichtung));
            OnPropertyChanged(nameof(E0ModulIsotropPlastics));
            OnPropertyChanged(nameof(E0ModulUmfangsrichtung));
            OnPropertyChanged(nameof(EModulNoPlastic));
            OnPropertyChanged(nameof(EModulBezeichnung));
            OnPropertyChanged(nameof(IsKunststoffWerkstoff));
            OnPropertyChanged(nameof(QuerkontraktionsZahlE0Modul));
            OnPropertyChanged(nameof(Querkontraktionszahl_OrientierungE0Modul));
            OnPropertyChanged(nameof(RechnEModulValue));
            OnPropertyChanged(nameof(SekantenModulAchsrichtung));
            OnPropertyChanged(nameof(SekantenModulUmfangsrichtung));
            OnPropertyChanged(nameof(TextDehnungStauchung));
            OnPropertyChanged(nameof(WerkstoffBezeichnung));
            OnPropertyChanged(nameof(Werkstoff));
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Überprüft, ob die eingegebenen Werte für das E-Modul den Demo-Versionsbeschränkungen entsprechen.
        /// Falls die eingegebenen Werte die Beschränkungen überschreiten, wird der Benutzer informiert und der jeweilige Modulwert auf einen zuvor definierten Wert zurückgesetzt.
        /// </summary>
        /// <param name="propName">Der Name des geänderten Eigenschaftswerts.</param>
        /// <param name="value">Der neue Wert der Eigenschaft.</param>
        private void CheckDemoVersionValues(string propName, object value)
        {
            if (!_demoVersionProvider.IsDemoVersion)
                return;

            if (propName == nameof(RechnEModulValue))
            {
                if (!_demoVersionProvider.CheckEModulOhneReset((int)value, out var infoText))
                {
                    System.Windows.MessageBox.Show(infoText, Res.DemoVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                    RechnEModulValue = 900;
                    OnPropertyChanged(nameof(RechnEModulValue));
                }
            }
            else if (propName == nameof(SekantenModulUmfangsrichtung))
            {
                if (!_demoVersionProvider.CheckEModulOhneReset((int)value, out var infoText))
                {
                    System.Windows.MessageBox.Show(infoText, Res.DemoVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                    SekantenModulUmfangsrichtung = 900;
                    OnPropertyChanged(nameof(SekantenModulUmfangsrichtung));
                }
            }
            else if (propName == nameof(SekantenModulAchsrichtung))
            {
                if (!_demoVersionProvider.CheckEModulOhneReset((int)value, out var infoText))
                {
                    System.Windows.MessageBox.Show(infoText, Res.DemoVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                    SekantenModulAchsrichtung = 900;
                    OnPropertyChanged(nameof(SekantenModulAchsrichtung));
                }
            }
        }

        /// <summary>
        /// Forwards the command parameter so the same handler can also be called directly.
        /// </summary>
        private void CmdCalculateSekantenEModul_Execute(object obj)
        {
            InputAndCalculation_SekantenEModul_Execute_Handler(obj);
        }

        /// <summary>
        /// The command parameter is ignored.
        /// </summary>
        private void CmdCalculateZulässigeDehnungStauchung_Execute(object obj)
        {
            InpusAndCalculation_ZulässigeDehnungStauchung_Execute_Handler();
        }

        /// <summary>
        /// Checks both parts, not just this one, because the secant calculation works on the whole
        /// spring element.
        /// </summary>
        private bool SekantenModulIterationsBerechnungIstMöglich()
        {
            // The null-conditional chain makes a missing spring element, part or material count as
            // incomplete instead of throwing.
            var inputIsValid = _federElement?.InnenTeil?.GetE0Modul_or_EModul() != null &&
                               _federElement?.InnenTeil?.Werkstoff?.QuerkontraktionsZahlE0Modul != null &&
                               _federElement?.AussenTeil?.GetE0Modul_or_EModul() != null &&
                               _federElement?.AussenTeil?.Werkstoff?.QuerkontraktionsZahlE0Modul != null;
            if (!inputIsValid)
                return false;

            // Geometry is checked only after the material data passes; the invalidInfo text is not
            // used here.
            inputIsValid = _federElement.GeometrieInputsAreValid(out var invalidInfo);
            return inputIsValid;
        }

        /// <summary>
        /// Chooses which of this part's moduli seeds the dialog. Any direction other than "Axial"
        /// or "Umfang" uses the circumferential value, the same as "Umfang".
        /// </summary>
        private void SetCalculationParamEModul(string direction)
        {
            if (direction == "Axial")
                _calculationParameters.EModulInputs.E0Modul = _isInnenTeil ? _federElement.InnenTeil.GetEModul_or_E0ModulAxial() : _federElement.AussenTeil.GetEModul_or_E0ModulAxial();
            else if (direction == "Umfang")
                _calculationParameters.EModulInputs.E0Modul = _isInnenTeil ? _federElement.InnenTeil.GetEModul_or_E0ModulUmfang() : _federElement.AussenTeil.GetEModul_or_E0ModulUmfang();
            else _calculationParameters.EModulInputs.E0Modul = _isInnenTeil ? _federElement.InnenTeil.GetEModul_or_E0ModulUmfang() : _federElement.AussenTeil.GetEModul_or_E0ModulUmfang();
        }

        private void SetE0Modul(int? e0Modul, bool directionAxial)
        {
            // When both parts hold equal materials, the value goes to the inner part even if this
            // instance shows the outer one. Otherwise it goes to this instance's own part.
            if (_federElement.InnenTeil.Werkstoff == _federElement.AussenTeil.Werkstoff)
                _federElement.InnenTeil.SetE0Modul_oder_EModul(directionAxial, e0Modul);
            else
            {
                if (_isInnenTeil)
                    _federElement.InnenTeil.SetE0Modul_oder_EModul(directionAxial, e0Modul);
                else _federElement.AussenTeil.SetE0Modul_oder_EModul(directionAxial, e0Modul);
            }
        }

        #endregion Private Methods
    }
}
