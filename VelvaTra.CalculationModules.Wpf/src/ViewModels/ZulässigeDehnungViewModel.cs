/*
 * Computes the permissible strain in percent from the elongation at break or yield, the
 * deformation type, the heat-resistance temperature and the load-time inputs of the base class,
 * whenever any of them changes. TryToCalculate clears the result, returns early while a needed
 * input is missing, and then hands the inputs to one calculation routine per load-time profile. In
 * a demo module, CheckAgainstDemoVersion keeps the temperature within 60 to 75 °C; otherwise it
 * shows a message box and resets the temperature to 60.
 */
using static Telvibex.Common.Logics.Deformationskennwerte;
using Telvibex.Common.Language.Properties;
using Telvibex.MVVM;
using System.Windows;

namespace VelvaTra.CalculationModules.Wpf.ViewModels
{
    /// <summary>
    /// ViewModel für das Standard-Berechnungsmodul ZulässigeDehnung
    /// </summary>
    public class ZulässigeDehnungViewModel : CalcModulesBaseViewModel
    {
        #region private Felder

        /// <summary>
        /// Das zugrunde liegende Feld für die Bruch-Streckgrenzdehung
        /// </summary>
        private double? _bruchStreckgrenzDehnung;
        /// <summary>
        /// Das zugrunde liegende Feld für den Deformationsytypus
        /// </summary>
        private ETypeOfDeformationsTyp? _deformationsType;
        /// <summary>
        /// Das zugrunde liegende Feld für das Berechnungsergebnis, die Zulässige Dehnung
        /// </summary>
        private double? _resultZulässigeDehnung;

        #endregion

        #region public Eigenschaften

        /// <summary>
        /// Get/Set Bruch-Streckgrenzdehung in Prozent
        /// </summary>
        public double? BruchStreckgrenzDehnung
        {
            get { return _bruchStreckgrenzDehnung; }
            set
            {
                if (SetField(ref _bruchStreckgrenzDehnung, value))
                {
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }
            }
        }

        /// <summary>
        /// Get/Set Deformationstypus
        /// </summary>
        public ETypeOfDeformationsTyp? DeformationsType
        {
            get { return _deformationsType; }
            set
            {
                if (SetField(ref _deformationsType, value))
                {
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }
            }
        }

        /// <summary>
        /// Berechnungsergebnis, die Zulässige Dehnung
        /// </summary>
        public double? ResultZulässigeDehnung
        {
            get { return _resultZulässigeDehnung; }
            // In the shown code this is assigned only from TryToCalculate; the setter has no
            // hooks, so assigning it never starts a new calculation.
            set { SetField(ref _resultZulässigeDehnung, value); }
        }
        #endregion

        #region Überschriebene Methoden
        /// <summary>
        /// Überschrieben: Temperatur wird auf {60° bis 75°} überprüft
        /// </summary>
        protected override void CheckAgainstDemoVersion()
        {
            if (IsDemoversion)
            {
                // A null temperature compares false on both sides and passes unchanged. Example:
                // 80 satisfies 80 > 75, so the message shows the range 60 to 75 °C and the
                // temperature becomes 60.
                if (WärmeformbeständTemperatur < 60 || WärmeformbeständTemperatur > 75)
                {
                    ShowDemoVersionMessage(60, 75, "°C");
                    // This assignment goes through the property setter, which runs this check
                    // again and a calculation; because 60 is in range, the check stops there. The
                    // outer setter then calculates once more with 60.
                    WärmeformbeständTemperatur = 60;
                }
            }
        }

        /// <summary>
        /// Überschrieben: Dehnung berechnen versucht
        /// </summary>
        protected override void TryToCalculate()
        {
            double deformationsBeiwert;
            double? k_K = null;
            double psi_t = 0;

            // Cleared first so that every early return below leaves no result, rather than a stale
            // one from earlier inputs.
            ResultZulässigeDehnung = null;

            if (!WärmeformbeständTemperatur.HasValue)
            {
                return;
            }

            if (!_deformationsType.HasValue)
            {
                return;
            }

            if (!_bruchStreckgrenzDehnung.HasValue)
            {
                return;
            }

            // The four common inputs are checked first; each profile branch then checks the extra
            // inputs that profile uses.
            if (SelectedZeitverlaufsart == null)
            {
                return;
            }

            // The branches test Item2 one after another and each ends in return, so at most one
            // routine sets the result; the zügig branch additionally needs LastWechselzahl.
            if (SelectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.zügig_kurzzeitig)
            {
                if (LastWechselzahl == null)
                {
                    return;
                }

                // The first call fills temperaturBeiwert, which is passed by ref to the second
                // call; deformationsBeiwert, the second out value of the first call, also feeds the
                // second call, so this order is required.
                double temperaturBeiwert;

                // Berechnung der ersten beiden Faktoren:
                CalcOrGetTemperaturUndDeformationsBeiwert(
                    WärmeformbeständTemperatur.Value,
                    out temperaturBeiwert,
                    out deformationsBeiwert);

                // k_K and psi_t start as null and 0 and are filled through ref here before they
                // are used below.
                CalcOrGetReduktionsFaktorenZVA_Zuegig(
                    deformationsBeiwert,
                    LastWechselzahl,
                    ref k_K,
                    ref psi_t,
                    ref temperaturBeiwert,
                    "");

                double dbl_k_Verformung = GetZaehigkeitsfaktor(_deformationsType.Value);

                ResultZulässigeDehnung = CalcZulaessigeDehnung(
                        _bruchStreckgrenzDehnung.Value,
                        dbl_k_Verformung,
                        k_K.Value,
                        psi_t);

                return;
            }

            if (SelectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.statisch_ruhend)
            {
                if (!Belastungszeit.HasValue)
                    return;

                // The statisch routine takes the nullable inputs directly; only Belastungszeit is
                // checked here beyond the common inputs.
                ResultZulässigeDehnung = CalcZulässigeDehnungProzent_ZVA_Statisch(
                    _bruchStreckgrenzDehnung,
                    _deformationsType,
                    WärmeformbeständTemperatur,
                    Belastungszeit);

                return;
            }

            if (SelectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.intermittierend_unterbrochen)
            {
                if (!LastVerhältnis.HasValue)
                    return;
                if (!LastZykluszeit.HasValue)
                    return;
                if (!LastWechselzahl.HasValue)
                    return;
                if (!LastZeitVerhältnis.HasValue)
                    return;

                // Splits the cycle time by the load-time ratio: LastZeitVerhältnis 0.25 and
                // LastZykluszeit 100 give 25 and 75. The (int) casts below truncate, so 0.3 and 7
                // give 2.1 → 2 and 4.9 → 4.
                double lastzeitBeiMaxLast = LastZeitVerhältnis.Value * LastZykluszeit.Value;
                double lastzeitBeiMinLast = LastZykluszeit.Value - lastzeitBeiMaxLast;
                double? korrFakt = CalcLastKorrekturbeiwert(
                    LastWechselzahl,
                    LastZykluszeit,
                    LastVerhältnis,
                    (int)lastzeitBeiMaxLast,
                    (int)lastzeitBeiMinLast,
                    WärmeformbeständTemperatur);

                ResultZulässigeDehnung = CalcZulässigeDehnungProzent_ZVA_Intermittierend(
                    _deformationsType, _bruchStreckgrenzDehnung, WärmeformbeständTemperatur,
                    korrFakt, LastWechselzahl, LastZykluszeit, "");

                return;
            }

            // Both oscillating branches check the same two inputs and differ only in the routine
            // they call.
            if (SelectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.schwingend__schwellend)
            {
                if (!LastWechselFrequenz.HasValue)
                    return;
                if (!LastWechselzahl.HasValue)
                    return;

                ResultZulässigeDehnung = CalcZulässigeDehnungProzent_ZVA_Schwellend(
                    _deformationsType,
                    _bruchStreckgrenzDehnung,
                    WärmeformbeständTemperatur,
                    LastWechselzahl,
                    LastWechselFrequenz,
                    "");

                return;
            }

            if (SelectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.schwingend__wechselnd)
            {
                if (!LastWechselFrequenz.HasValue)
                    return;
                if (!LastWechselzahl.HasValue)
                    return;

                ResultZulässigeDehnung = CalcZulässigeDehnungProzent_ZVA_Wechselnd(_deformationsType,
                    _bruchStreckgrenzDehnung,
                    WärmeformbeständTemperatur,
                    LastWechselzahl,
                    LastWechselFrequenz,
                    "");

                return;
            }
        }

        /// <summary>
        /// Zeigt die Demoversionsmeldung
        /// </summary>
        /// <typeparam name="TValue">Generischer Typ Wert</typeparam>
        /// <param name="von">Von-Wert</param>
        /// <param name="bis">Bis-Wert</param>
        /// <param name="unit">Einheit</param>
        private void ShowDemoVersionMessage<TValue>(TValue von, TValue bis, string unit)
        {
            // The range values and the unit are formatted into the localized message; the box is
            // modal and blocks until it is confirmed.
            MessageBox.Show(
                string.Format(Resources.Es_sind_nur_Werte_im_Bereich_von__0_____1____2___zulässig, von, bis, unit),
                Resources.DemoVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
        #endregion
    }
}
