/*
 * Edits a user-defined polymer for a form. Every material property reads from and writes to the
 * wrapped OwnPolymer. Setting the material group, the friction-reducing-additive flag or the
 * E-modulus also recomputes suggested values, which are held only in the *_OWert fields. A click
 * command copies one suggestion into its real property by name, and a dialog command computes the
 * heat penetration value. The accept command is enabled only when the required entries are present
 * and the E-modulus exceeds 300; it then passes the polymer to OnAccept. Each executability check
 * also sets ValidationInfo to the first value that is outside its recommended range.
 */
using Telvibex.Common;
using Telvibex.Common.Logics;
using Telvibex.Common.Wpf.Validation;
using Telvibex.MVVM;
using Telvibex.Standard.VelvaTra;
using VelvaTra.CalculationModules.Wpf.Views;
using VelvaTra.Language.Properties;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace VelvaTra.Gear.Ui.ViewModels.OwnPolymers
{
    public class OwnPolymerViewModel : BaseViewmodel
    {
        #region Felder

        /// <summary>
        /// Material values for the heat penetration dialog. They are loaded on the first run of
        /// CmdCalcWaermeeindringZahl_Execute and reused for the lifetime of this view model.
        /// </summary>
        private List<WerkstoffWerteFürWärmeleitzahl> _wstWerteFürWärmeleitzahlen;
        private ICommand _cmdAcceptWst;
        private ICommand _cmdCalcWaermeeindringZahl;
        /// <summary>
        /// The four *_OWert fields are suggestions that live only here, never in the OwnPolymer.
        /// They change whenever the setters of E0Modul, WstGruppe or
        /// PolymerMitReibkraftMinderndenZusaetzen run.
        /// </summary>
        private double? _daempfungsFaktor_OWert;
        private ICommand _oWertUebernahmeClickCommand;
        private OwnPolymer _ownPolymer;
        private double? _querkontraktionsZahl_OWert;
        private double? _reibungsKoeffizient_OWert;
        private ValidationColorInfo _validationInfo;
        private double? _waermeEindringZahl_OWert;

        #endregion Felder

        #region Konstruktoren

        public OwnPolymerViewModel(OwnPolymer ownPolymer)
        {
            // Assigning through the property re-applies every stored value through its setter,
            // which is what fills the suggestion fields from the polymer's group, flag and
            // E-modulus.
            OwnPolymer = ownPolymer;
            SetMembers(ownPolymer);
            NotifyPropertyChanged(m => DaempfungsFaktor_OWert);
            NotifyPropertyChanged(m => ReibungsKoeffizient_OWert);
            NotifyPropertyChanged(m => QuerkontraktionsZahl_OWert);
            NotifyPropertyChanged(m => WaermeEindringZahl_OWert);
        }

        #endregion Konstruktoren

        #region Eigenschaften

        /// <summary>
        /// Like the other pass-through properties, the getter returns null when no polymer is set,
        /// but the setter dereferences the polymer directly, so a polymer must be assigned before
        /// any property is written.
        /// </summary>
        public double? BruchOderStreckgrenzdehnungProzent
        {
            get { return _ownPolymer?.BruchOderStreckgrenzdehnungProzent; }
            set
            {
                _ownPolymer.BruchOderStreckgrenzdehnungProzent = value;
                NotifyPropertyChanged(m => BruchOderStreckgrenzdehnungProzent);
            }
        }

        /// <summary>
        /// Commands are created on first access and cached, so every binding receives the same
        /// instance.
        /// </summary>
        public ICommand CmdAcceptWst { get { return _cmdAcceptWst ?? (_cmdAcceptWst = new RelayCommand(CmdAcceptWst_Execute, CmdAcceptWst_CanExecute)); } }
        public ICommand CmdCalcWaermeeindringZahl { get { return _cmdCalcWaermeeindringZahl ?? (_cmdCalcWaermeeindringZahl = new RelayCommand(CmdCalcWaermeeindringZahl_Execute, CmdCalcWaermeeindringZahl_CanExecute)); } }

        public double? DaempfungsFaktor
        {
            get { return _ownPolymer?.DaempfungsFaktor; }
            set
            {
                _ownPolymer.DaempfungsFaktor = value;
                NotifyPropertyChanged(m => DaempfungsFaktor);
            }
        }

        public double? DaempfungsFaktor_OWert
        {
            get { return _daempfungsFaktor_OWert; }
            set
            {
                _daempfungsFaktor_OWert = value;
                NotifyPropertyChanged(m => DaempfungsFaktor_OWert);
            }
        }

        public Deformationskennwerte.ETypeOfDeformationsTyp? DeformationsCharakteristik
        {
            get { return _ownPolymer?.DeformationsCharakteristik; }
            set
            {
                _ownPolymer.DeformationsCharakteristik = value;
                NotifyPropertyChanged(m => DeformationsCharakteristik);
            }
        }

        /// <summary>
        /// The setter stores the value first, so the two lookups read the new E-modulus back
        /// through the getter and derive the suggested Poisson ratio and damping factor from it.
        /// </summary>
        public int? E0Modul
        {
            get { return _ownPolymer?.EModul; }
            set
            {
                _ownPolymer.EModul = value;
                QuerkontraktionsZahl_OWert = Deformationskennwerte.GetQuerkontrationsZahlKunststoffe(E0Modul, false);
                DaempfungsFaktor_OWert = Deformationskennwerte.GetDaempfungsfaktorKunststoffe(E0Modul);
                NotifyPropertyChanged(m => E0Modul);
            }
        }

        public string FormmasseBeschreibung
        {
            get { return _ownPolymer?.Beschreibung; }
            set
            {
                _ownPolymer.Beschreibung = value;
                NotifyPropertyChanged(m => FormmasseBeschreibung);
            }
        }

        public string FormmasseBezeichnung
        {
            get { return _ownPolymer?.FormmasseBezeichnung; }
            set
            {
                _ownPolymer.FormmasseBezeichnung = value;
                NotifyPropertyChanged(m => FormmasseBezeichnung);
            }
        }

        /// <summary>
        /// Called by the accept command with the edited polymer; when this is null, accepting does
        /// nothing.
        /// </summary>
        public Action<OwnPolymer> OnAccept { get; set; }

        /// <summary>
        /// Has no CanExecute, so it is always enabled; its parameter names the suggestion to copy.
        /// </summary>
        public ICommand OWertUebernahmeClickCommand { get { return _oWertUebernahmeClickCommand ?? (_oWertUebernahmeClickCommand = new RelayCommand(DoubleClickCommand_Execute)); } }

        public OwnPolymer OwnPolymer
        {
            get { return _ownPolymer; }
            // Order matters: the polymer is replaced first, so that SetMembers writes its values
            // back through the setters, recomputing the suggestions before their change
            // notifications are raised.
            set
            {
                _ownPolymer = value;
                NotifyPropertyChanged(m => OwnPolymer);
                SetMembers(_ownPolymer);
                NotifyPropertyChanged(m => DaempfungsFaktor_OWert);
                NotifyPropertyChanged(m => ReibungsKoeffizient_OWert);
                NotifyPropertyChanged(m => QuerkontraktionsZahl_OWert);
                NotifyPropertyChanged(m => WaermeEindringZahl_OWert);
            }
        }

        public bool PolymerMitReibkraftMinderndenZusaetzen
        {
            get { return _ownPolymer?.PolymerMitReibkraftMinderndenZusaetzen ?? false; }
            set
            {
                _ownPolymer.PolymerMitReibkraftMinderndenZusaetzen = value;
                NotifyPropertyChanged(m => PolymerMitReibkraftMinderndenZusaetzen);
                // Reads the flag back from the polymer together with the current group, and the
                // output value becomes the friction suggestion; a group of null is passed through
                // as it stands.
                Verschleisskennwerte.GetOrientierungsMittelWert_ReibungsKoeffizientTrockengleitreibungPolymerStahl(_ownPolymer.PolymerMitReibkraftMinderndenZusaetzen, WstGruppe, out double? reibungsKoeffizientTrockenPolymerStahl);
                ReibungsKoeffizient_OWert = reibungsKoeffizientTrockenPolymerStahl;
            }
        }

        public double? QuerkontraktionsZahl
        {
            get { return _ownPolymer?.QuerkontraktionsZahl; }
            set
            {
                _ownPolymer.QuerkontraktionsZahl = value;
                NotifyPropertyChanged(m => QuerkontraktionsZahl);
            }
        }

        public double? QuerkontraktionsZahl_OWert
        {
            get { return _querkontraktionsZahl_OWert; }
            set
            {
                _querkontraktionsZahl_OWert = value;
                NotifyPropertyChanged(m => QuerkontraktionsZahl_OWert);
            }
        }

        public double? ReibungsKoeffizient_OWert
        {
            get { return _reibungsKoeffizient_OWert; }
            set
            {
                _reibungsKoeffizient_OWert = value;
                NotifyPropertyChanged(m => ReibungsKoeffizient_OWert);
            }
        }

        public double? ReibungsKoeffizientTrockenPolymerStahl
        {
            get { return _ownPolymer?.ReibungsKoeffizientTrockenPolymerStahl; }
            set
            {
                _ownPolymer.ReibungsKoeffizientTrockenPolymerStahl = value;
                NotifyPropertyChanged(m => ReibungsKoeffizientTrockenPolymerStahl);
            }
        }

        public ValidationColorInfo ValidationInfo
        {
            get { return _validationInfo; }
            set
            {
                _validationInfo = value;
                NotifyPropertyChanged(m => ValidationInfo);
            }
        }

        public double? WaermeeindringZahl
        {
            get { return _ownPolymer?.WaermeeindringZahl; }
            set
            {
                _ownPolymer.WaermeeindringZahl = value;
                NotifyPropertyChanged(m => WaermeeindringZahl);
            }
        }

        public double? WaermeEindringZahl_OWert
        {
            get { return _waermeEindringZahl_OWert; }
            set
            {
                _waermeEindringZahl_OWert = value;
                NotifyPropertyChanged(m => WaermeEindringZahl_OWert);
            }
        }

        public int? WaermeformbestaendigkeitsTemp
        {
            get { return _ownPolymer?.WaermeformbestaendigkeitsTemp; }
            set
            {
                _ownPolymer.WaermeformbestaendigkeitsTemp = value;
                NotifyPropertyChanged(m => WaermeformbestaendigkeitsTemp);
            }
        }

        public double? Waermeleitzahl
        {
            get { return _ownPolymer?.Waermeleitzahl; }
            set
            {
                _ownPolymer.Waermeleitzahl = value;
                NotifyPropertyChanged(m => Waermeleitzahl);
            }
        }

        /// <summary>
        /// Changing the group refreshes two suggestions: heat penetration from the group alone, and
        /// the dry-friction coefficient from the stored flag plus the new group, which the
        /// WstGruppe getter already returns after the assignment above.
        /// </summary>
        public LogicDefinitions.EKunststoffeWerkstoffGruppe? WstGruppe
        {
            get { return _ownPolymer?.WstGruppe; }
            set
            {
                _ownPolymer.WstGruppe = value;
                WaermeEindringZahl_OWert = BasisdatenZahnrad.GetWaermeEindringZahl(value);
                Verschleisskennwerte.GetOrientierungsMittelWert_ReibungsKoeffizientTrockengleitreibungPolymerStahl(_ownPolymer.PolymerMitReibkraftMinderndenZusaetzen, WstGruppe, out double? reibungsKoeffizientTrockenPolymerStahl);
                ReibungsKoeffizient_OWert = reibungsKoeffizientTrockenPolymerStahl;
                NotifyPropertyChanged(m => WstGruppe);
            }
        }

        public double? ZulAlterungstemperatur
        {
            get { return _ownPolymer?.ZulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit; }
            set
            {
                _ownPolymer.ZulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit = value;
                NotifyPropertyChanged(m => ZulAlterungstemperatur);
            }
        }

        public int? ZulWarmlagerungszeit
        {
            get { return _ownPolymer?.ZulaessigeWarmlagerungszeit; }
            set
            {
                _ownPolymer.ZulaessigeWarmlagerungszeit = value;
                NotifyPropertyChanged(m => ZulWarmlagerungszeit);
            }
        }

        #endregion Eigenschaften

        #region Methoden

        /// <summary>
        /// Each value is read from the polymer and written back to the same polymer, so the data
        /// does not change. What the pass gains is change notification for every property and
        /// recomputed suggestions. The group is set before the flag, so the friction suggestion is
        /// left from the final group and flag. Null input returns early, leaving the suggestions
        /// untouched.
        /// </summary>
        public void SetMembers(OwnPolymer ownPolymer)
        {
            if (ownPolymer == null)
            {
                return;
            }
            FormmasseBezeichnung = ownPolymer.FormmasseBezeichnung;
            FormmasseBeschreibung = ownPolymer.Beschreibung;
            WstGruppe = ownPolymer.WstGruppe;
            PolymerMitReibkraftMinderndenZusaetzen = ownPolymer.PolymerMitReibkraftMinderndenZusaetzen;
            WaermeeindringZahl = ownPolymer.WaermeeindringZahl;
            DeformationsCharakteristik = ownPolymer.DeformationsCharakteristik;
            WaermeformbestaendigkeitsTemp = ownPolymer.WaermeformbestaendigkeitsTemp;
            E0Modul = ownPolymer.EModul;
            QuerkontraktionsZahl = ownPolymer.QuerkontraktionsZahl;
            DaempfungsFaktor = ownPolymer.DaempfungsFaktor;
            ReibungsKoeffizientTrockenPolymerStahl = ownPolymer.ReibungsKoeffizientTrockenPolymerStahl;
            BruchOderStreckgrenzdehnungProzent = ownPolymer.BruchOderStreckgrenzdehnungProzent;
            ZulWarmlagerungszeit = ownPolymer.ZulaessigeWarmlagerungszeit;
            ZulAlterungstemperatur = ownPolymer.ZulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit;
        }

        /// <summary>
        /// Has a side effect: each time the command state is queried, ValidationInfo is refreshed,
        /// so the warning shown follows the current inputs.
        /// </summary>
        private bool CmdAcceptWst_CanExecute(object obj)
        {
            var result = InputsAreValid();
            UpdateValidationInfo();
            return result;
        }

        private void CmdAcceptWst_Execute(object obj)
        {
            // Hands over the wrapped instance itself, so the receiver sees every edit made through
            // this view model.
            OnAccept?.Invoke(_ownPolymer);
        }

        private bool CmdCalcWaermeeindringZahl_CanExecute(object obj)
        {
            return true;
        }

        private void CmdCalcWaermeeindringZahl_Execute(object obj)
        {
            // Loaded only once; later dialogs reuse the same list.
            if (_wstWerteFürWärmeleitzahlen == null)
            {
                _wstWerteFürWärmeleitzahlen = GearGuiManager.Instance.ReadWerkstoffWerteFürWärmeleitzahlBerechnungen();
            }

            var dlg = new CalcWaermeeindringZahlWindow(true, _wstWerteFürWärmeleitzahlen);
            dlg.Owner = Application.Current.MainWindow;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // The value is only taken when the dialog returns true. A null result clears the
            // field, and other results are rounded to two decimals, for example 12.3456 becomes
            // 12.35.
            if (dlg.ShowDialog() == true)
            {
                WaermeeindringZahl = dlg.Result != null ? Math.Round((double)dlg.Result, 2) : (double?)null;
            }
        }

        /// <summary>
        /// The parameter must be the exact name of a suggestion property. Non-string or unmatched
        /// parameters are ignored. Copying through the public setters raises the change
        /// notification for the real property.
        /// </summary>
        private void DoubleClickCommand_Execute(object obj)
        {
            if (obj is string item && item == "QuerkontraktionsZahl_OWert")
            {
                QuerkontraktionsZahl = _querkontraktionsZahl_OWert;
            }
            else if (obj is string item1 && item1 == "DaempfungsFaktor_OWert")
            {
                DaempfungsFaktor = _daempfungsFaktor_OWert;
            }
            else if (obj is string item2 && item2 == "WaermeEindringZahl_OWert")
            {
                WaermeeindringZahl = _waermeEindringZahl_OWert;
            }
            else if (obj is string item3 && item3 == "ReibungsKoeffizient_OWert")
            {
                ReibungsKoeffizientTrockenPolymerStahl = _reibungsKoeffizient_OWert;
            }
        }

        /// <summary>
        /// These entries are required. The friction coefficient, the storage time and the ageing
        /// temperature are optional. The E-modulus must be strictly above 300, for example 300
        /// blocks accepting and 301 allows it.
        /// </summary>
        private bool InputsAreValid()
        {
            return !string.IsNullOrEmpty(FormmasseBezeichnung) && WstGruppe != null && WaermeeindringZahl != null
                && DeformationsCharakteristik != null && BruchOderStreckgrenzdehnungProzent != null && WaermeformbestaendigkeitsTemp != null
                && (E0Modul != null && E0Modul > 300) && QuerkontraktionsZahl != null
                && DaempfungsFaktor != null;
        }

        /// <summary>
        /// Only the first failing check is shown, in the order damping, E-modulus, heat deflection
        /// temperature, Poisson ratio, elongation, friction and heat penetration. For example, with
        /// a damping factor of 0.3 and a Poisson ratio of 0.6, only the damping message appears.
        /// Gold marks a value outside the recommended range, which does not block accepting. The
        /// red E-modulus message matches the rule that does block it in InputsAreValid.
        /// </summary>
        private void UpdateValidationInfo()
        {
            ValidationInfo = Validations.IsValueValid(DaempfungsFaktor, "...", 0.01, 0.2) ? null : new ValidationColorInfo(Resources.Dämpfungsfaktor__außerhalb_des_empfohlenen_Bereichs_von_0_01_____0_2, Brushes.Gold);
            if (ValidationInfo == null)
                ValidationInfo = Validations.IsValueValid(E0Modul, ">", 300) ? null : new ValidationColorInfo(Resources.E_Modul_muss_grgl_300_N_mm2_sein, Brushes.Red, Brushes.White);
            if (ValidationInfo == null)
                ValidationInfo = Validations.IsValueValid(WaermeformbestaendigkeitsTemp, "<=", null, 360) ? null : new ValidationColorInfo(Resources.Wärmeformbeständigkeits_Temperatur____360GradC, Brushes.Gold);
            if (ValidationInfo == null)
                ValidationInfo = Validations.IsValueValid(QuerkontraktionsZahl, "...", 0.2, 0.5) ? null : new ValidationColorInfo(Resources.Querkontraktionszahl__außerhalb_des_empfohlenen_Bereichs_von_0_2_____0_5, Brushes.Gold);
            if (ValidationInfo == null)
                ValidationInfo = Validations.IsValueValid(BruchOderStreckgrenzdehnungProzent, ">&...", 0, 20) ? null : new ValidationColorInfo(Resources.Bruch__Streckgrenzdehnung__außerhalb_des_empfohlenen_Bereichs_von___0_____20_, Brushes.Gold);
            if (ValidationInfo == null)
                ValidationInfo = Validations.IsValueValid(ReibungsKoeffizientTrockenPolymerStahl, "...", 0, 1) ? null : new ValidationColorInfo(Resources.Reibungskoeffizient_für_Trockenlauf__Polymer_Stahl___außerhalb_des_empfohlenen_Bereichs_von_0_____1, Brushes.Gold);
            if (ValidationInfo == null)
                ValidationInfo = Validations.IsValueValid(WaermeeindringZahl, ">&...", 0, 40) ? null : new ValidationColorInfo(Resources.Wärmeeindringzahl__außerhalb_des_empfohlenen_Bereichs_von___0_____40__N_mm_K__s_, Brushes.Gold);
        }

        #endregion Methoden
    }
}
