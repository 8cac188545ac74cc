/*
 * Holds one material's name and abbreviation in German and English, together with nullable values
 * for density, specific heat capacity and thermal conductivity.
 */
using Telvibex.Datamodel.Common;

namespace Telvibex.Standard.VelvaTra
{
    public class WerkstoffWerteFürWärmeleitzahl : ObjBase
    {
        public string Bezeichnung { get; set; }

        public string Bezeichnung_en { get; set; }

        public double? Dichte { get; set; }

        public string Kuerzel { get; set; }

        public string Kuerzel_en { get; set; }

        public double? SpezifischeWaermeKapazitaet { get; set; }

        public double? Waermeleitfaehigkeit { get; set; }
    }
}
