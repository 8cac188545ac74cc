/*
 * Carries the inputs for load-duration and cycle reduction factors as plain settable properties
 * for data exchange.
 */
namespace VelvaTra.Shared.Common.DataExchange
{
    public class DexReduktionsFaktoren
    {
        public int AnwendungszeitStunden { get; set; }
        public int SummeZyklenzahl { get; set; }
        public double Lastverhältnis { get; set; }
        public int MaximaleLastZeitDesZyklus { get; set; }
        public double MittlererLastkorrekturbeiwert { get; set; }
    }
}
