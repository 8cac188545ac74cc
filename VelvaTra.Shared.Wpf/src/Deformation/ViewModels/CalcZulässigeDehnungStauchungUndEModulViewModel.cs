/*
 * Backs a dialog that estimates either the permissible strain or compression or the secant
 * modulus, chosen by a mode flag fixed at construction. Each input setter recomputes the results
 * that depend on it as soon as its value changes. Both private calculators read the backing fields
 * directly and hand the numeric work to Deformationskennwerte. The maximum strain and the
 * deformation kind come from the caller and stay fixed. The accept command is enabled only when
 * every input the active mode needs is present, and accepting closes the owner window with a
 * positive dialog result.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using VelvaTra.Language.Properties;
using static Telvibex.Common.Logics.Deformationskennwerte;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismServices;

namespace VelvaTra.Shared.Wpf.Deformation.ViewModels
{
    public class CalcZulässigeDehnungStauchungUndEModulViewModel : BaseViewmodel
    {
        private readonly ILoggingService _loggingService;
        /// <summary>
        /// Strain in percent at which the secant modulus is estimated; the modulus result needs it,
        /// and EModulErgebnisHinweisText shows it.
        /// </summary>
        private readonly double? _maxDehnungProzent;
        /// <summary>
        /// Window closed on accept; when it is null, accepting does nothing.
        /// </summary>
        private readonly Window _owner;
        /// <summary>
        /// Chooses between strain and compression: Stauchung also needs Querkontraktionszahl, and
        /// null is treated like Dehnung wherever the code checks this value.
        /// </summary>
        private readonly ETypeOfVerformung? _typeOfVerformung;
        private double? _anwendungsTemperatur;
        private String _anwendungsTemperaturText;
        private int? _anwendungsZeitStunden;
        private double? _bruchOderStreckgrenzDehnung;
        private ICommand _cmdAccept;
        private bool _contextEModul;
        private String _contextInfo;
        private double _contextWidth;
        private int? _e0Modul;
        private int? _lastWechselzahl;
        private double? _querkontraktionszahl;
        private double? _resultEModul;
        private double? _resultZulässigeDehnungStauchungProzent;
        private bool _showHinweis;
        private ETypeOfDeformationsModul _typeOfDeformationsModul;
        private ETypeOfDeformationsTyp? _typeOfDeformationsTyp;
        private ETypeOfZeitverlaufsArt _typeOfZeitverlaufsArt;
        private int? _wärmeformbeständigkeitsTemperatur;

        /// <summary>
        /// All input fields start empty, so no result exists until the user enters values. Routing
        /// ContextEModul through its property raises notifications only when the value changes.
        /// ContextWidth is therefore assigned explicitly afterwards: 650 for the modulus mode, 800
        /// otherwise.
        /// </summary>
        public CalcZulässigeDehnungStauchungUndEModulViewModel(Window owner, bool contextEModul, ETypeOfVerformung? typeOfVerformung, double? maxDehnungProzent,
                                                               ETypeOfDeformationsModul typeOfDeformationsModul, ETypeOfZeitverlaufsArt typeOfZeitverlaufsArt,
                                                               int? anwendungsZeitStunden, bool showHinweis)
        {
            // Every logging call below uses the null-conditional operator, so a missing logging
            // service only suppresses log output.
            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
            _owner = owner;
            ContextEModul = contextEModul;
            ContextWidth = ContextEModul ? 650 : 800;
            _maxDehnungProzent = maxDehnungProzent;
            TypeOfZeitverlaufsArt = typeOfZeitverlaufsArt;
            AnwendungsZeitStunden = anwendungsZeitStunden;
            ShowHinweis = showHinweis;
            TypeOfDeformationsModul = typeOfDeformationsModul;

            // Reads the field, which the ContextEModul setter above has already filled.
            ContextInfo = _contextEModul ? Resources.überschlägliche_Berechnung_des_Sekanten_E_Moduls : Resources.überschlägliche_Berechnung_der_zulässige_Dehnung_Stauchung;

            _typeOfVerformung = typeOfVerformung;

            // InputsEditable is a plain auto-property without change notification, so only values
            // set before a view binds reach that view.
            InputsEditable = true;
        }

        #region Member

        public double? AnwendungsTemperatur
        {
            get => _anwendungsTemperatur;
            set
            {
                // The application temperature feeds the modulus estimate, so both results are
                // recomputed when it changes.
                if (SetField(ref _anwendungsTemperatur, value, nameof(AnwendungsTemperatur)))
                {
                    ResultZulässigeDehnungStauchungProzent = CalcZulässigeDehnungStauchung(_typeOfZeitverlaufsArt);
                    CalcAndSetEModulIfNecessaryAndPossible();
                }
            }
        }

        public String AnwendungsTemperaturText
        {
            get => _anwendungsTemperaturText;
            set => SetField(ref _anwendungsTemperaturText, value, nameof(AnwendungsTemperaturText));
        }

        public int? AnwendungsZeitStunden
        {
            get => _anwendungsZeitStunden;
            set => SetField(ref _anwendungsZeitStunden, value, nameof(AnwendungsZeitStunden));
        }

        public double? BruchOderStreckgrenzDehnung
        {
            get => _bruchOderStreckgrenzDehnung;
            set
            {
                // Only the strain/compression calculation reads this value, so the modulus is not
                // recomputed here.
                if (SetField(ref _bruchOderStreckgrenzDehnung, value, nameof(BruchOderStreckgrenzDehnung)))
                {
                    ResultZulässigeDehnungStauchungProzent = CalcZulässigeDehnungStauchung(_typeOfZeitverlaufsArt);
                }
            }
        }

        /// <summary>
        /// Created on first access and cached, so every binding gets the same command instance.
        /// </summary>
        public ICommand CmdAccept => _cmdAccept ?? (_cmdAccept = new RelayCommand(CmdAccept_Execute, CmdAccept_CanExecute));

        public bool ContextEModul
        {
            get => _contextEModul;
            set
            {
                // The window width and the result label depend on the mode, so their notifications
                // are raised here. The ContextWidth value itself is only assigned in the
                // constructor.
                if (SetField(ref _contextEModul, value, nameof(ContextEModul)))
                {
                    OnPropertyChanged(nameof(ContextWidth));
                    OnPropertyChanged(nameof(ErgebnisTextBlockTypeOfVerformung));
                }
            }
        }

        public String ContextInfo
        {
            get => _contextInfo;
            set => SetField(ref _contextInfo, value, nameof(ContextInfo));
        }

        public double ContextWidth
        {
            get => _contextWidth;
            set => SetField(ref _contextWidth, value, nameof(ContextWidth));
        }

        public int? E0Modul
        {
            get => _e0Modul;
            set
            {
                // E0Modul is read only by the modulus estimate.
                if (SetField(ref _e0Modul, value, nameof(E0Modul)))
                {
                    CalcAndSetEModulIfNecessaryAndPossible();
                }
            }
        }

        /// <summary>
        /// Plain auto-property; changes after binding raise no notification.
        /// </summary>
        public string E0ModulInfo { get; set; }
        /// <summary>
        /// MaxDehnungProzent fills the format placeholder; a null value is formatted as empty text.
        /// </summary>
        public String EModulErgebnisHinweisText => String.Format(Resources.Ergebnis___E_Modul, MaxDehnungProzent);

        public String ErgebnisTextBlockTypeOfVerformung
        {
            get
            {
                // No label is shown in the modulus mode.
                if (_contextEModul)
                {
                    return null;
                }

                // Only an explicit Stauchung switches the label to compression; null and Dehnung
                // both show the strain label.
                if (_typeOfVerformung == null || _typeOfVerformung == ETypeOfVerformung.Dehnung)
                {
                    return Resources.Ergebnis___zulässige_Dehnung + " [%]:";
                }

                return Resources.Ergebnis___zulässige_Stauchung + " [%]:";
            }
        }

        public String GeltungsBereichs_ZeitverlaufInfo
        {
            get
            {
                if (TypeOfZeitverlaufsArt == ETypeOfZeitverlaufsArt.zügig_kurzzeitig)
                {
                    return Resources.Die_berechneten_Werte_gelten_für_eine__b_zügige__kurzzeitige__b___Beanspruchung_;
                }

                if (TypeOfZeitverlaufsArt == ETypeOfZeitverlaufsArt.statisch_ruhend)
                {
                    return Resources.Die_berechneten_Werte_gelten_für_eine__b_statische_b___Beanspruchung_;
                }

                if (TypeOfZeitverlaufsArt == ETypeOfZeitverlaufsArt.intermittierend_unterbrochen)
                {
                    return Resources.Die_berechneten_Werte_gelten_für_eine__b_intermittierende_b___Beanspruchung_;
                }

                // Any other load time profile yields empty text.
                return string.Empty;
            }
        }

        public bool InputsEditable { get; set; }

        public int? LastWechselzahl
        {
            get => _lastWechselzahl;
            set
            {
                if (SetField(ref _lastWechselzahl, value, nameof(LastWechselzahl)))
                {
                    // The load cycle count feeds the strain calculation, so the results are
                    // recomputed when it changes.
                    ResultZulässigeDehnungStauchungProzent = CalcZulässigeDehnungStauchung(_typeOfZeitverlaufsArt);
                    CalcAndSetEModulIfNecessaryAndPossible();
                }
            }
        }

        public double? MaxDehnungProzent => _maxDehnungProzent;

        public double? Querkontraktionszahl
        {
            get => _querkontraktionszahl;
            set
            {
                if (SetField(ref _querkontraktionszahl, value, nameof(Querkontraktionszahl)))
                {
                    // Querkontraktionszahl is used only when converting strain into compression.
                    ResultZulässigeDehnungStauchungProzent = CalcZulässigeDehnungStauchung(_typeOfZeitverlaufsArt);
                }
            }
        }

        public double? ResultEModul
        {
            get => _resultEModul;
            set => SetField(ref _resultEModul, value, nameof(ResultEModul));
        }

        public double? ResultZulässigeDehnungStauchungProzent
        {
            get => _resultZulässigeDehnungStauchungProzent;
            set => SetField(ref _resultZulässigeDehnungStauchungProzent, value, nameof(ResultZulässigeDehnungStauchungProzent));
        }

        public bool ShowHinweis
        {
            get => _showHinweis;
            set => SetField(ref _showHinweis, value, nameof(ShowHinweis));
        }

        public ETypeOfDeformationsModul TypeOfDeformationsModul
        {
            get => _typeOfDeformationsModul;
            set => SetField(ref _typeOfDeformationsModul, value, nameof(TypeOfDeformationsModul));
        }

        public ETypeOfDeformationsTyp? TypeOfDeformationsTyp
        {
            get => _typeOfDeformationsTyp;
            set
            {
                if (SetField(ref _typeOfDeformationsTyp, value, nameof(TypeOfDeformationsTyp)))
                {
                    ResultZulässigeDehnungStauchungProzent = CalcZulässigeDehnungStauchung(_typeOfZeitverlaufsArt);
                    CalcAndSetEModulIfNecessaryAndPossible();
                }
            }
        }

        /// <summary>
        /// Comparing a nullable enum with a constant yields false for null, so this is never null:
        /// a missing kind reads as false, just as Dehnung does.
        /// </summary>
        public bool? TypeOfVerformungIsStauchung => _typeOfVerformung == ETypeOfVerformung.Stauchung;

        public ETypeOfZeitverlaufsArt TypeOfZeitverlaufsArt
        {
            get => _typeOfZeitverlaufsArt;
            set
            {
                if (SetField(ref _typeOfZeitverlaufsArt, value, nameof(TypeOfZeitverlaufsArt)))
                {
                    // Only the validity text is refreshed here; neither result is recomputed when
                    // the profile changes.
                    OnPropertyChanged(nameof(GeltungsBereichs_ZeitverlaufInfo));
                }
            }
        }

        public int? WärmeformbeständigkeitsTemperatur
        {
            get => _wärmeformbeständigkeitsTemperatur;
            set
            {
                if (SetField(ref _wärmeformbeständigkeitsTemperatur, value, nameof(WärmeformbeständigkeitsTemperatur)))
                {
                    // The heat deflection value feeds both calculations.
                    ResultZulässigeDehnungStauchungProzent = CalcZulässigeDehnungStauchung(_typeOfZeitverlaufsArt);
                    CalcAndSetEModulIfNecessaryAndPossible();
                }
            }
        }

        #endregion

        #region Methode

        /// <summary>
        /// Clears ResultEModul first. Every early exit therefore leaves the result null rather than
        /// stale: strain mode, a missing input, missing hours for static load, an unhandled
        /// profile, or an exception from the calculator.
        /// </summary>
        private void CalcAndSetEModulIfNecessaryAndPossible()
        {
            try
            {
                ResultEModul = null;

                if (!_contextEModul)
                {
                    return;
                }

                // All four values are required. For example, with E0Modul and
                // WärmeformbeständigkeitsTemperatur entered but no AnwendungsTemperatur, the
                // result stays null.
                if (!_maxDehnungProzent.HasValue ||
                    !_wärmeformbeständigkeitsTemperatur.HasValue ||
                    !_e0Modul.HasValue ||
                    !_anwendungsTemperatur.HasValue)
                {
                    return;
                }

                if (TypeOfZeitverlaufsArt == ETypeOfZeitverlaufsArt.zügig_kurzzeitig)
                {
                    // The short-term (zügig) estimate does not use AnwendungsZeitStunden.
                    ResultEModul = EModulBerechnung_Abschätzung_ZVA_Zügig(_e0Modul, _wärmeformbeständigkeitsTemperatur, _maxDehnungProzent, _anwendungsTemperatur,
                                                                                  TypeOfDeformationsModul);
                }
                else if (TypeOfZeitverlaufsArt == ETypeOfZeitverlaufsArt.statisch_ruhend)
                {
                    // Static load also needs a duration in hours; without one, the result stays
                    // cleared.
                    if (!_anwendungsZeitStunden.HasValue)
                    {
                        return;
                    }

                    ResultEModul = EModulBerechnung_Abschätzung_ZVA_Statisch(_e0Modul, _wärmeformbeständigkeitsTemperatur, _maxDehnungProzent,
                                                                                     _anwendungsTemperatur, _anwendungsZeitStunden, TypeOfDeformationsModul);
                }
                else if (TypeOfZeitverlaufsArt == ETypeOfZeitverlaufsArt.intermittierend_unterbrochen)
                {
                    _loggingService?.WarnFormat(this.GetType(), $"{MethodBase.GetCurrentMethod()?.Name}: {TypeOfZeitverlaufsArt} aktuell nicht impementiert!");
                }
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(this.GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Chooses by load time profile. Only Zuegig produces a value; every other profile returns
        /// null, which clears the displayed strain/compression result.
        /// </summary>
        private double? CalcZulässigeDehnungStauchung(ETypeOfZeitverlaufsArt typeOfZeitverlaufsArt)
        {
            try
            {
                if (typeOfZeitverlaufsArt == ETypeOfZeitverlaufsArt.zügig_kurzzeitig)
                {
                    return this.CalcZulässigeDehnungStauchung_ZVA_Zügig();
                }
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(this.GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }

            return null;
        }

        /// <summary>
        /// First computes the permissible strain in percent from deformation type, break or yield
        /// strain, heat deflection temperature and load cycles. For compression it then converts
        /// that strain with Querkontraktionszahl through CalcZulaessigeStauchung. The sole
        /// caller passes no logContext, so the calculator receives an empty one.
        /// </summary>
        private double? CalcZulässigeDehnungStauchung_ZVA_Zügig(String logContext = "")
        {
            try
            {
                var tmpResultZulässigeDehnungStauchungProzent = CalcZulässigeDehnungProzent_ZVA_Zügig(_typeOfDeformationsTyp, _bruchOderStreckgrenzDehnung,
                                                                                                              _wärmeformbeständigkeitsTemperatur, _lastWechselzahl, logContext);

                // && binds tighter than ||, so this reads as "no strain, or compression without
                // Querkontraktionszahl". Example: kind Stauchung, computed strain 2.0,
                // Querkontraktionszahl null gives null.
                if (tmpResultZulässigeDehnungStauchungProzent == null ||
                    _typeOfVerformung == ETypeOfVerformung.Stauchung && _querkontraktionszahl == null)
                {
                    return null;
                }

                if (_typeOfVerformung == ETypeOfVerformung.Stauchung && _querkontraktionszahl != null)
                {
                    return CalcZulaessigeStauchung(tmpResultZulässigeDehnungStauchungProzent.Value, _querkontraktionszahl.Value);
                }

                // Strain and a null kind return the computed strain unchanged.
                return tmpResultZulässigeDehnungStauchungProzent;
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(this.GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }

            return null;
        }

        /// <summary>
        /// Requires the same inputs the strain calculation reads, plus Querkontraktionszahl for
        /// compression. As a side effect, it clears the result whenever an input is missing, so
        /// each enable query also resets a result that no longer has its inputs.
        /// </summary>
        private bool CanExecute_ContextDehnungStauchung()
        {
            try
            {
                var result = _typeOfDeformationsTyp != null && _bruchOderStreckgrenzDehnung != null && _wärmeformbeständigkeitsTemperatur != null && _lastWechselzahl != null;

                if (result && _typeOfVerformung == ETypeOfVerformung.Stauchung)
                {
                    result = _querkontraktionszahl != null;
                }

                if (!result)
                {
                    ResultZulässigeDehnungStauchungProzent = null;
                }

                return result;
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(this.GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Requires E0Modul, heat deflection temperature, application temperature, the maximum
        /// strain and, for static load, the hours. Like the strain check, it clears the modulus
        /// result when any of them is missing.
        /// </summary>
        private bool CanExecute_ContextEModul()
        {
            var result = _e0Modul != null && _wärmeformbeständigkeitsTemperatur != null && _anwendungsTemperatur != null && _maxDehnungProzent != null &&
                         (TypeOfZeitverlaufsArt != ETypeOfZeitverlaufsArt.statisch_ruhend || _anwendungsZeitStunden != null);

            if (!result)
            {
                ResultEModul = null;
            }

            return result;
        }

        /// <summary>
        /// Setting DialogResult to true makes ShowDialog return true to the caller. WPF allows
        /// DialogResult only on a window opened with ShowDialog, so the owner must have been shown
        /// that way.
        /// </summary>
        private void CmdAccept_Execute(object obj)
        {
            if (_owner == null)
            {
                return;
            }

            _owner.DialogResult = true;
            _owner.Close();
        }

        /// <summary>
        /// The mode flag selects which enable check runs.
        /// </summary>
        private bool CmdAccept_CanExecute(object obj)
        {
            if (_contextEModul)
            {
                return CanExecute_ContextEModul();
            }

            return CanExecute_ContextDehnungStauchung();
        }

        #endregion
    }
}
