// Stand-in for Telvibex.Datamodel.Common.Einheit (maker's data model): a unit of measure.
namespace Telvibex.Datamodel.Common
{
    public partial class Einheit : ObjBase
    {
        public string Kuerzel { get; set; }

        public string Bezeichnung { get; set; }
    }
}
