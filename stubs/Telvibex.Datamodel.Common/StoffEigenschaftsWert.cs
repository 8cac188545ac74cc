// Stand-in for Telvibex.Datamodel.Common.StoffEigenschaftsWert (maker's data model): the value
// (range WertVon..WertBis, stored as text) of one material property of a material.
namespace Telvibex.Datamodel.Common
{
    public partial class StoffEigenschaftsWert : ObjBase
    {
        public virtual Stoffeigenschaft Eigenschaft { get; set; }

        public string WertVon { get; set; }

        public string WertBis { get; set; }
    }
}
