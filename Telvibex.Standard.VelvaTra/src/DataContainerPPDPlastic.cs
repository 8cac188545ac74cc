/*
 * Carries polymer material data as auto-properties on the DataContainer base. It matches
 * OwnPolymer field by field, except that the group is called WerkstoffGruppe and there is no
 * Waermeleitzahl.
 */
using static Telvibex.Common.Logics.Deformationskennwerte;
using static Telvibex.Common.Logics.LogicDefinitions;
using Telvibex.DataContainer;

namespace Telvibex.Standard.VelvaTra
{
    public class DataContainerPPDPlastic : DataContainer.DataContainer
    {
        public string FormmasseBezeichnung { get; set; }
        public EKunststoffeWerkstoffGruppe? WerkstoffGruppe { get; set; }
        /// <summary>
        /// This is the only non-nullable member, so it defaults to false while every other value
        /// starts as null.
        /// </summary>
        public bool PolymerMitReibkraftMinderndenZusaetzen { get; set; }
        public double? WaermeeindringZahl { get; set; }
        public ETypeOfDeformationsTyp? DeformationsCharakteristik { get; set; }
        public int? WaermeformbestaendigkeitsTemp { get; set; }
        public int? EModul { get; set; }
        public double? QuerkontraktionsZahl { get; set; }
        public double? DaempfungsFaktor { get; set; }
        public double? ReibungsKoeffizientTrockenPolymerStahl { get; set; }
        public double? BruchOderStreckgrenzdehnungProzent { get; set; }
        public string Beschreibung { get; set; }
        public double? ZulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit { get; set; }
        public int? ZulaessigeWarmlagerungszeit { get; set; }
    }
}
