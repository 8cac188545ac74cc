/*
 * Holds a user-entered polymer's material data as plain settable values: description, elongation
 * at break or yield, damping, deformation type, modulus, friction coefficient against steel,
 * thermal values and allowed ageing data. Every property reads or writes only its own backing
 * field, with no checks and no change notification, so any value is stored as given, including
 * null for the nullable ones. ShallowCopy produces a duplicate that a caller can edit without
 * touching the original.
 */
using static Telvibex.Common.Logics.Deformationskennwerte;
using static Telvibex.Common.Logics.LogicDefinitions;

namespace Telvibex.Standard.VelvaTra
{
    /// <summary>
    /// Has the same set of values as DataContainerPPDPlastic, plus Waermeleitzahl. The material
    /// group is called WstGruppe here and WerkstoffGruppe there, so code that maps between the two
    /// must match these names by hand.
    /// </summary>
    public class OwnPolymer
    {
        public string Beschreibung
        {
            get => _beschreibung;
            set => _beschreibung = value;
        }

        public double? BruchOderStreckgrenzdehnungProzent
        {
            get => _bruchOderStreckgrenzdehnungProzent;
            set => _bruchOderStreckgrenzdehnungProzent = value;
        }

        public double? DaempfungsFaktor
        {
            get => _daempfungsFaktor;
            set => _daempfungsFaktor = value;
        }

        public ETypeOfDeformationsTyp? DeformationsCharakteristik
        {
            get => _deformationsCharakteristik;
            set => _deformationsCharakteristik = value;
        }

        public int? EModul
        {
            get => _eModul;
            set => _eModul = value;
        }

        public string FormmasseBezeichnung
        {
            get => _formmasseBezeichnung;
            set => _formmasseBezeichnung = value;
        }

        /// <summary>
        /// This is the only value that is not nullable, so a new instance reads false until it is
        /// set.
        /// </summary>
        public bool PolymerMitReibkraftMinderndenZusaetzen
        {
            get => _polymerMitReibkraftMinderndenZusaetzen;
            set => _polymerMitReibkraftMinderndenZusaetzen = value;
        }

        public double? QuerkontraktionsZahl
        {
            get => _querkontraktionsZahl;
            set => _querkontraktionsZahl = value;
        }

        public double? ReibungsKoeffizientTrockenPolymerStahl
        {
            get => _reibungsKoeffizientTrockenPolymerStahl;
            set => _reibungsKoeffizientTrockenPolymerStahl = value;
        }

        public double? WaermeeindringZahl
        {
            get => _waermeeindringZahl;
            set => _waermeeindringZahl = value;
        }

        public int? WaermeformbestaendigkeitsTemp
        {
            get => _waermeformbestaendigkeitsTemp;
            set => _waermeformbestaendigkeitsTemp = value;
        }

        public double? Waermeleitzahl
        {
            get => _waermeleitzahl;
            set => _waermeleitzahl = value;
        }

        public EKunststoffeWerkstoffGruppe? WstGruppe
        {
            get => _wstGruppe;
            set => _wstGruppe = value;
        }

        public double? ZulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit
        {
            get => _zulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit;
            set => _zulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit = value;
        }

        public int? ZulaessigeWarmlagerungszeit
        {
            get => _zulaessigeWarmlagerungszeit;
            set => _zulaessigeWarmlagerungszeit = value;
        }

        /// <summary>
        /// MemberwiseClone copies every field. All fields are strings, nullable numbers, enums or a
        /// bool, and strings are immutable, so editing the copy can never change the original.
        /// </summary>
        public OwnPolymer ShallowCopy()
        {
            return (OwnPolymer)MemberwiseClone();
        }

        private string _beschreibung;
        private double? _bruchOderStreckgrenzdehnungProzent;
        private double? _daempfungsFaktor;
        private ETypeOfDeformationsTyp? _deformationsCharakteristik;
        private int? _eModul;
        private string _formmasseBezeichnung;
        private bool _polymerMitReibkraftMinderndenZusaetzen;
        private double? _querkontraktionsZahl;
        private double? _reibungsKoeffizientTrockenPolymerStahl;
        private double? _waermeeindringZahl;
        private int? _waermeformbestaendigkeitsTemp;
        private double? _waermeleitzahl;
        private EKunststoffeWerkstoffGruppe? _wstGruppe;
        private double? _zulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit;
        private int? _zulaessigeWarmlagerungszeit;
    }
}
