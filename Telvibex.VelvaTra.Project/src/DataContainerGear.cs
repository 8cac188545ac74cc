/*
 * Carries the gear-pair inputs of one project as flat properties on a DataContainer subclass:
 * three project identity strings, then operating data for the small and the large wheel. Every
 * value except DrehMomentIstBekannt is nullable, so an input that was never given stays null
 * instead of reading as zero.
 */
using Telvibex.Common.Logics;
using static Telvibex.Common.Logics.BetriebsdatenZahnrad;
using VelvaTra.Gear.Domain;

namespace Telvibex.VelvaTra.Project
{
    public class DataContainerGear : Telvibex.DataContainer.DataContainer
    {
        #region Project

        public string ProjektBearbeiter { get; set; }
        public string ProjektBeschreibung { get; set; }
        public string ProjektName { get; set; }

        #endregion Project

        #region Betriebsdaten Zahnrad

        public ETypeOfGetriebeStufe? TypeOfGetriebestufe { get; set; }

        public double? NormalModul { get; set; }

        public int? RitzelAnzahl { get; set; }

        public int? GrossesRadZaehneZahl { get; set; }

        public double? GrossesRadZahnbreite { get; set; }

        public int? KleinesRadZaehneZahl { get; set; }

        public double? KleinesRadZahnbreite { get; set; }

        public ETypeOfGetriebeAbschirmung? TypeOfAbschirmung { get; set; }

        /// <summary>
        /// Written with global:: because inside Telvibex.VelvaTra.Project the name
        /// VelvaTra would otherwise resolve to Telvibex.VelvaTra, not to the namespace
        /// that holds GearProject.
        /// </summary>
        public global::VelvaTra.Gear.Domain.GearProject.ETypeOfVerzahnung? TypeOfVerzahnung { get; set; }

        public double? SchraegungsWinkel { get; set; }

        public double? OberflaecheGetriebegehaeuse { get; set; }

        public double? DrehzahlKleinesRad { get; set; }

        public double? DrehzahlGrossesRad { get; set; }

        public double? AnwendungsFaktor { get; set; }

        public global::VelvaTra.Gear.Domain.GearProject.ETypeOfArbeitsweiseAntriebAbtrieb? TypeOfArbeitsweiseAntriebAbtrieb { get; set; }

        /// <summary>
        /// Both wheel torques and GetriebeNennLeistung are stored side by side, and nothing in this
        /// class keeps them consistent with each other or with DrehMomentIstBekannt.
        /// </summary>
        public double? DrehmomentKleinesRad { get; set; }

        public double? DrehmomentGrossesRad { get; set; }

        public double? GetriebeNennLeistung { get; set; }

        public ETypeOfSchmierung? TypeOfSchmierung { get; set; }

        public int? UmgebungstemperaturGetriebe { get; set; }

        public ETypeOfGetriebeLaufzeit? TypeOfGetriebeLaufzeit { get; set; }

        public int? RelativeEinschaltdauer { get; set; }

        public int? GetriebeGesamtLaufzeit { get; set; }

        public string WerkstoffKleinesRad { get; set; }

        public string WerkstoffGrossesRad { get; set; }

        public double? ReibwertEnteredValue { get; set; }

        public string WerkstoffDateiRad { get; set; }

        public string WerkstoffDateiRitzel { get; set; }

        /// <summary>
        /// A plain bool, so it reads false whenever it was never set.
        /// </summary>
        public bool DrehMomentIstBekannt { get; set; }

        #endregion Betriebsdaten Zahnrad
    }
}
