// Stand-in for Telvibex.Datamodel.Plastics.ZusatzStoffAnteil (maker's data model): the share in
// percent of a filler in a moulding compound.
namespace Telvibex.Datamodel.Plastics
{
    public partial class ZusatzStoffAnteil : Telvibex.Datamodel.Common.ObjBase
    {
        public virtual FormmasseZusatzStoff FormmasseZusatzStoff { get; set; }

        public double? Anteil { get; set; }
    }
}
