/*
 * Holds the inputs for the E0 modulus used in strain calculations: application temperature, the E0
 * modulus itself and a heat-resistance temperature. All three are nullable integers that start as
 * null, and setters store values without any range check.
 */
namespace VelvaTra.Snap.Domain.Calculations
{
    /// <summary>
    /// Eingabewerte zur Ermittlung/ Berechnung des sekante E0-Modul  bei der Max. Dehnung<br/>
    /// ..alias "E-ModulWert" für die Berechnung der Max Dehnung (==> 1% Grenze) der modifizierten Mahlke Gleichung "mahlkeIsoModifiziert".<br/>
    /// nur für den entsprechenden Kunststoff
    /// E0=E-Modul für den entsprechenden Kunststoff (bei #RaumTemperaturC Temperatur)
    /// EM=E-Modul des Metalls (aus Datenbasis)
    /// </summary>
    public class EModulInputs
    {
        #region members

        private int? _anwendungsTemperatur;

        /// <summary>
        /// Stored as an int, so any fractional modulus must be rounded before it is assigned.
        /// </summary>
        private int? _e0Modul;

        private int? _wärmeformbeständigkeitsTemperatur;

        #endregion members

        #region properties
        /// <summary>
        /// Anwendungstemperatur == KurzzeitEinsatzTemperatur == #MetallLängstZulässigeTemperaturC
        /// </summary>
        public int? AnwendungsTemperatur
        {
            get { return _anwendungsTemperatur; }
            set { _anwendungsTemperatur = value; }
        }

        /// <summary>
        /// E0 Modul aUS DB [kein Einheitliches Unit]
        /// </summary>
        public int? E0Modul
        {
            get { return _e0Modul; }
            set { _e0Modul = value; }
        }

        /// <summary>
        /// No relation to AnwendungsTemperatur is enforced; either may be set alone or both may
        /// hold any int value.
        /// </summary>
        public int? WärmeformbeständigkeitsTemperatur
        {
            get { return _wärmeformbeständigkeitsTemperatur; }
            set { _wärmeformbeständigkeitsTemperatur = value; }
        }

        #endregion properties
    }
}
