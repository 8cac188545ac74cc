/*
 * Estimates an elastic modulus from the entered base modulus, heat-resistance and service
 * temperatures, maximum strain and the load profile selected in the base view model. Every input
 * setter that reports a change first runs the demo-range check and then recalculates, so the
 * result follows the latest inputs. The demo check may reset an input through its own setter,
 * which re-enters the same check-and-calculate path. The calculation picks one estimation routine
 * per load profile and passes it the deformation-modulus kind derived from the two type flags.
 */
using System.Windows;
using Telvibex.Common.Logics;
using static Telvibex.Common.Logics.Deformationskennwerte;

namespace VelvaTra.CalculationModules.Wpf.ViewModels
{
    public class EModuleViewModel : CalcModulesBaseViewModel
    {
        #region Fields

        /// <summary>
        /// Input fields stay null until the user enters a value, and TryToCalculate produces no
        /// result while any of them is null.
        /// </summary>
        private int? _anwendungsTemperatur;
        private int? _e0Modul;
        private double? _maximaleDehnungProzent;
        private double? _resultEModul;
        private bool _sekantenModulTypeOfBeanspruchungIsZugDruck;
        private bool _typeOfEModulIsSekantenEModul;

        #endregion Fields

        #region Properties

        public int? AnwendungsTemperatur
        {
            get => _anwendungsTemperatur;
            set
            {
                // The check and the recalculation run only when SetField reports a change, so
                // writing the same value again does nothing.
                if (SetField(ref _anwendungsTemperatur, value))
                {
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }
            }
        }
        public int? E0Modul
        {
            get => _e0Modul;
            set
            {
                if (SetField(ref _e0Modul, value))
                {
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }
            }
        }
        public double? MaximaleDehnungProzent
        {
            get => _maximaleDehnungProzent;
            set
            {
                if (SetField(ref _maximaleDehnungProzent, value))
                {
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }
            }
        }
        /// <summary>
        /// Written only by TryToCalculate; null means the inputs are incomplete or no load-profile
        /// branch matched.
        /// </summary>
        public double? ResultEModul
        {
            get => _resultEModul;
            set => SetField(ref _resultEModul, value);
        }
        public bool SekantenModulTypeOfBeanspruchungIsZugDruck
        {
            get => _sekantenModulTypeOfBeanspruchungIsZugDruck;
            set
            {
                if (SetField(ref _sekantenModulTypeOfBeanspruchungIsZugDruck, value))
                {
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }
            }
        }
        public bool TypeOfEModulIsSekantenEModul
        {
            get => _typeOfEModulIsSekantenEModul;
            set
            {
                if (SetField(ref _typeOfEModulIsSekantenEModul, value))
                {
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }
            }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Both flags default to false, so setting them to true goes through the setters and
        /// triggers the check and the calculation; with all numeric inputs still null, the result
        /// stays null.
        /// </summary>
        public EModuleViewModel()
        {
            SekantenModulTypeOfBeanspruchungIsZugDruck = true;
            TypeOfEModulIsSekantenEModul = true;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// In demo mode only the first out-of-range input found is handled: a message shows the
        /// allowed range and the input is reset to its lower bound. The reset goes through the
        /// property setter, which calls this method again and recalculates, so each branch returns
        /// instead of checking further. Example: E0Modul 2000 shows 1400 to 1600 N/mm², sets 1400,
        /// and the nested call finds it in range.
        /// </summary>
        protected override void CheckAgainstDemoVersion()
        {
            if (IsDemoversion is false)
                return;

            if (_e0Modul != null && (_e0Modul < 1400 || _e0Modul > 1600))
            {
                ShowDemoVersionMessage(1400, 1600, "N/mm²");
                E0Modul = 1400;
                return;
            }
            if (WärmeformbeständTemperatur != null && (WärmeformbeständTemperatur < 60 || WärmeformbeständTemperatur > 75))
            {
                ShowDemoVersionMessage(60, 75, "°C");
                WärmeformbeständTemperatur = 60;
                return;
            }
            if (_anwendungsTemperatur != null && (_anwendungsTemperatur < 23 || _anwendungsTemperatur > 34))
            {
                ShowDemoVersionMessage(23, 34, "°C");
                AnwendungsTemperatur = 23;
                return;
            }
            if (_maximaleDehnungProzent != null && (_maximaleDehnungProzent < 2.0 || _maximaleDehnungProzent > 4.0))
            {
                ShowDemoVersionMessage(2.0, 4.0, "%");
                MaximaleDehnungProzent = 2.0;
            }
        }
        protected override void TryToCalculate()
        {
            // Cleared first so that an early return for missing inputs leaves no stale result on
            // screen.
            ResultEModul = null;
            if (_e0Modul is null || _maximaleDehnungProzent is null || _anwendungsTemperatur is null || WärmeformbeständTemperatur is null || SelectedZeitverlaufsart is null)
                return;
            // Service temperatures below 23 °C are computed as 23 °C; for example, 15 becomes 23
            // while the stored input keeps 15.
            int? gueltigeAnwendungsTemperatur = _anwendungsTemperatur;
            if (gueltigeAnwendungsTemperatur < 23)
                gueltigeAnwendungsTemperatur = 23;

            var typeOfDM = GetTypeOfDeformationsModul();

            double? er = null;
            // Static load also needs Belastungszeit, intermittent needs all four load values, and
            // pulsating and alternating need frequency and cycle count; any missing value returns
            // with the result cleared.
            if (SelectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.statisch_ruhend)
            {
                // statisch
                if (Belastungszeit is null)
                    return;
                er = Deformationskennwerte.EModulBerechnung_Abschätzung_ZVA_Statisch(_e0Modul
                    , WärmeformbeständTemperatur
                    , _maximaleDehnungProzent
                    , gueltigeAnwendungsTemperatur
                    , Belastungszeit
                    , typeOfDM);
            }
            else if (SelectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.zügig_kurzzeitig)
            {
                // zügig
                er = Deformationskennwerte.EModulBerechnung_Abschätzung_ZVA_Zügig(_e0Modul
                    , WärmeformbeständTemperatur
                    , _maximaleDehnungProzent
                    , gueltigeAnwendungsTemperatur
                    , typeOfDM);
            }
            else if (SelectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.intermittierend_unterbrochen)
            {
                // intermittierend
                if (LastVerhältnis is null || LastWechselzahl is null || LastZeitVerhältnis is null || LastZykluszeit is null)
                    return;
                // The cycle time is split by the load-time ratio and both parts are truncated to
                // int; for example, ratio 0.25 and cycle time 40 give 10 and 30.
                double? lastzeitBeiMaxLast = LastZeitVerhältnis * LastZykluszeit;
                double? lastzeitBeiMinLast = LastZykluszeit - lastzeitBeiMaxLast;
                var calcResult = Deformationskennwerte.CalcLastKorrekturbeiwert(LastWechselzahl
                    , LastZykluszeit
                    , LastVerhältnis
                   , (int)lastzeitBeiMaxLast.Value
                   , (int)lastzeitBeiMinLast.Value
                   , WärmeformbeständTemperatur);

                // The fifth argument is 100 times the cycle count times the cycle time, so 50
                // cycles of 40 give 200000. The value from CalcLastKorrekturbeiwert is passed as
                // its complement, 1 minus that value.
                er = Deformationskennwerte.EModulBerechnung_Abschätzung_ZVA_Intermittierend(_e0Modul
                    , WärmeformbeständTemperatur
                    , _maximaleDehnungProzent
                    , gueltigeAnwendungsTemperatur
                    , 100.0 * LastWechselzahl * LastZykluszeit
                    , 1.0 - calcResult
                    , typeOfDM
                    , LastWechselzahl
                    , string.Empty);
            }
            else if (SelectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.schwingend__schwellend)
            {
                // schwellend
                if (LastWechselFrequenz == null || LastWechselzahl == null)
                    return;
                er = Deformationskennwerte.EModulBerechnung_Abschätzung_ZVA_Schwellend(_e0Modul
                    , WärmeformbeständTemperatur
                    , _maximaleDehnungProzent
                    , gueltigeAnwendungsTemperatur
                    , typeOfDM
                    , LastWechselzahl
                    , LastWechselFrequenz
                    , string.Empty);
            }
            else if (SelectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.schwingend__wechselnd)
            {
                // wechselnd
                if (LastWechselFrequenz == null || LastWechselzahl == null)
                    return;
                er = Deformationskennwerte.EModulBerechnung_Abschätzung_ZVA_Wechselnd(_e0Modul
                    , WärmeformbeständTemperatur
                    , _maximaleDehnungProzent
                    , gueltigeAnwendungsTemperatur
                    , typeOfDM
                    , LastWechselzahl
                    , LastWechselFrequenz
                    , string.Empty);
            }
            // If no branch matched the profile, er stays null and so does the result.
            ResultEModul = er;
        }
        /// <summary>
        /// With the secant flag off this yields the start tangent modulus and ignores the load
        /// flag; with it on, the ZugDruck flag chooses between ZugDruck and Biegung.
        /// </summary>
        private ETypeOfDeformationsModul GetTypeOfDeformationsModul()
        {
            if (_typeOfEModulIsSekantenEModul is false)
                return ETypeOfDeformationsModul.StartTangentenModul;

            ETypeOfDeformationsModul result;
            if (SekantenModulTypeOfBeanspruchungIsZugDruck)
                result = ETypeOfDeformationsModul.ZugDruck;
            else
                result = ETypeOfDeformationsModul.Biegung;

            return result;
        }
        /// <summary>
        /// Generic so the same message serves integer and decimal ranges; the localized format
        /// string gets the lower bound, upper bound and unit, and the modal box blocks until OK.
        /// </summary>
        private void ShowDemoVersionMessage<TValue>(TValue von, TValue bis, string unit)
        {
            MessageBox.Show(string.Format(Telvibex.Common.Language.Properties.Resources.Es_sind_nur_Werte_im_Bereich_von__0_____1____2___zulässig, von, bis, unit),
                Telvibex.Common.Language.Properties.Resources.DemoVersion,
                MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
        #endregion Methods
    }
}
