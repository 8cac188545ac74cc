// Stand-in for Telvibex.Datamodel.Plastics.Fertigungsverfahren (maker's data model): a
// manufacturing process (e.g. injection moulding).
namespace Telvibex.Datamodel.Plastics
{
    public partial class Fertigungsverfahren : Telvibex.Datamodel.Common.ObjBase
    {
        public string Bezeichnung { get; set; }
    }
}
