// Stand-in for Telvibex.Datamodel.Plastics.AnwendungsEigenschaftsWert (maker's data model): an
// application property of a moulding compound held in memory only (not stored): its name, value
// type, value range as text and a State that tells which gear it belongs to (1 pinion, 2 wheel).
using static Telvibex.Datamodel.Common.ObjBase;

namespace Telvibex.Datamodel.Plastics
{
    public partial class AnwendungsEigenschaftsWert
    {
        public string Eigenschaft { get; set; }

        public ETypeOfValue TypeOfValue { get; set; }

        public int State { get; set; }

        public string WertVon { get; set; }

        public string WertBis { get; set; }
    }
}
