/*
 * Holds friction-related inputs: two coefficient values, an application condition and two material
 * group assignments. Every value is nullable, starts as null and has no logic or checks attached,
 * so readers must handle an unset value themselves.
 */
using static Telvibex.Common.Logics.LogicDefinitions;

namespace VelvaTra.Snap.Domain.Calculations
{
    /// <summary>
    /// Eingabewerte für die Ermittlung bzw. Berechnung des Trockengleitreibungswert
    /// </summary>
    public class ReibwertInputs
    {
        #region members

        /// <summary>
        /// The numbered fields pair up: coefficient 1 with assignment 1 and coefficient 2 with
        /// assignment 2, by name only; nothing in this class links them.
        /// </summary>
        private double? _reibwertTrockgleitreibungStahlWerstoff1;

        private double? _reibwertTrockgleitreibungStahlWerstoff2;

        /// <summary>
        /// The enum name limits this to conditions without active lubricants; only the nullable
        /// enum value is stored.
        /// </summary>
        private ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe? _typeOfAnwendungsBedingungFügenLösen;

        private EKunststoffeWerkstoffGruppe? _typeOfWerkstoffZuordnung1;

        private EKunststoffeWerkstoffGruppe? _typeOfWerkstoffZuordnung2;

        #endregion members

        #region properties
        /// <summary>
        /// Haftgleitreibungskoeffizient [kein Einheitliches Unit]
        /// </summary>
        public double? ReibwertTrockgleitreibungStahlWerstoff1
        {
            get { return _reibwertTrockgleitreibungStahlWerstoff1; }
            set { _reibwertTrockgleitreibungStahlWerstoff1 = value; }
        }

        /// <summary>
        /// Haftgleitreibungskoeffizient [kein Einheitliches Unit]
        /// </summary>
        public double? ReibwertTrockgleitreibungStahlWerstoff2
        {
            get { return _reibwertTrockgleitreibungStahlWerstoff2; }
            set { _reibwertTrockgleitreibungStahlWerstoff2 = value; }
        }
        public ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe? TypeOfAnwendungsBedingungFügenLösen
        {
            get { return _typeOfAnwendungsBedingungFügenLösen; }
            set { _typeOfAnwendungsBedingungFügenLösen = value; }
        }
        /// <summary>
        /// Each assignment is independent of the other, so both may be the same group or either may
        /// stay null.
        /// </summary>
        public EKunststoffeWerkstoffGruppe? TypeOfWerkstoffZuordnung1
        {
            get { return _typeOfWerkstoffZuordnung1; }
            set { _typeOfWerkstoffZuordnung1 = value; }
        }
        public EKunststoffeWerkstoffGruppe? TypeOfWerkstoffZuordnung2
        {
            get { return _typeOfWerkstoffZuordnung2; }
            set { _typeOfWerkstoffZuordnung2 = value; }
        }

        #endregion properties
    }
}
