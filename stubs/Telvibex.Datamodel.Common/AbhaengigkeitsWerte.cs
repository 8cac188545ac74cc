// Stand-in for Telvibex.Datamodel.Common.AbhaengigkeitsWerte (maker's data model): one point of a
// dependency table; XWert may hold several ';'-separated coordinates, YWertVon..YWertBis the
// value range (German decimal comma).
namespace Telvibex.Datamodel.Common
{
    public partial class AbhaengigkeitsWerte : ObjBase
    {
        public string XWert { get; set; }

        public string YWertVon { get; set; }

        public string YWertBis { get; set; }
    }
}
