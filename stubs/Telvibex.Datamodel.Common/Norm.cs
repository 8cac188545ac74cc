// Stand-in for Telvibex.Datamodel.Common.Norm (maker's data model): a test standard.
namespace Telvibex.Datamodel.Common
{
    public partial class Norm : ObjBase
    {
        public string Kurzbezeichnung { get; set; }

        public string Bezeichnung { get; set; }
    }
}
