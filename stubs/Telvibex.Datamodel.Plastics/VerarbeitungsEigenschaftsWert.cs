// Stand-in for Telvibex.Datamodel.Plastics.VerarbeitungsEigenschaftsWert (maker's data model):
// the value range of one processing property of a moulding compound.
namespace Telvibex.Datamodel.Plastics
{
    public partial class VerarbeitungsEigenschaftsWert : Telvibex.Datamodel.Common.ObjBase
    {
        public virtual VerarbeitungsEigenschaft VerarbeitungsEigenschaft { get; set; }

        public string WertVon { get; set; }

        public string WertBis { get; set; }
    }
}
