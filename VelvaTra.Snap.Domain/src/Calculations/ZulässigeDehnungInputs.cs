/*
 * Holds the inputs for determining the allowed strain: temperatures, a break or yield strain, an
 * assembly count, a Poisson ratio and a deformation type. Each value is nullable, starts as null
 * and is stored unchecked, so any range rule must be applied by the code that reads these values.
 */
using static Telvibex.Common.Logics.Deformationskennwerte;

namespace VelvaTra.Snap.Domain.Calculations
{
    /// <summary>
    /// Eingabewerte für die Ermittlung bzw. Berechnung der zulässigen Dehnung
    /// </summary>
    public class ZulässigeDehnungInputs
    {
        #region members

        private int? _anwendungsTemperatur;

        /// <summary>
        /// Interpreted through TypeOfDeformationsTyp, which states which kind of limit the value
        /// holds.
        /// </summary>
        private double? _bruchOderStreckgrenzDehnung;

        /// <summary>
        /// Stored as an int with no lower bound, so zero or negative counts are accepted.
        /// </summary>
        private int? _montageDemontageZahl;

        /// <summary>
        /// Stored without a range check; elsewhere √(1−ν²) is formed from a Poisson ratio, which
        /// needs a magnitude of at most 1.
        /// </summary>
        private double? _querkontraktionszahl;

        private ETypeOfDeformationsTyp? _typeOfDeformationsTyp;

        private int? _wärmeformbeständigkeitsTemperatur;

        #endregion members

        #region properties
        /// <summary>
        /// Anwendungstemperatur [°C]
        /// </summary>
        public int? AnwendungsTemperatur
        {
            get { return _anwendungsTemperatur; }
            set { _anwendungsTemperatur = value; }
        }
        /// <summary>
        /// Bruch- oder Streckgrenzen-Dehnung [%] //ACHTUNG: Stauchungswert pro mm
        /// </summary>
        public double? BruchOderStreckgrenzDehnung
        {
            get { return _bruchOderStreckgrenzDehnung; }
            set { _bruchOderStreckgrenzDehnung = value; }
        }

        public int? MontageDemontageZahl
        {
            get { return _montageDemontageZahl; }
            set { _montageDemontageZahl = value; }
        }

        /// <summary>
        /// Querkontraktionszahl [kein Einheitliches Unit]
        /// </summary>
        public double? Querkontraktionszahl
        {
            get { return _querkontraktionszahl; }
            set { _querkontraktionszahl = value; }
        }

        /// <summary>
        /// Uses the same enum that ZylinderGeschlossen reduces to a governing type by taking the
        /// minimum.
        /// </summary>
        public ETypeOfDeformationsTyp? TypeOfDeformationsTyp
        {
            get { return _typeOfDeformationsTyp; }
            set { _typeOfDeformationsTyp = value; }
        }

        /// <summary>
        /// Wärmeformbeständigkeitstemperatur [°C]
        /// </summary>
        public int? WärmeformbeständigkeitsTemperatur
        {
            get { return _wärmeformbeständigkeitsTemperatur; }
            set { _wärmeformbeständigkeitsTemperatur = value; }
        }

        #endregion properties
    }
}
