// Stand-in for Telvibex.Datamodel.Plastics.Polymer (maker's data model): a base polymer with its
// short name (ISO 1043, e.g. "PA66") in German and English and its structure.
namespace Telvibex.Datamodel.Plastics
{
    public partial class Polymer : Telvibex.Datamodel.Common.ObjBase
    {
        public enum EPolymerStruktur
        {
            Amorph = 0,
            Teilkristallin = 1
        }

        public string Kuerzel { get; set; }

        public string KuerzelEn { get; set; }

        public string Bezeichnung { get; set; }

        public EPolymerStruktur PolymerStruktur { get; set; }
    }
}
