// Stand-in for Telvibex.Datamodel.Plastics.Polymer (maker's data model): the polymer's description
// in German and English, shown with the gear module's materials.
namespace Telvibex.Datamodel.Plastics
{
    public partial class Polymer
    {
        public string Beschreibung { get; set; }

        public string BeschreibungEn { get; set; }
    }
}
