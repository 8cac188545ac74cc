// Stand-in for Telvibex.Datamodel.Common.Stoffeigenschaft (maker's data model): a material
// property, found by its Key, with its value type, unit and test standard.
namespace Telvibex.Datamodel.Common
{
    public partial class Stoffeigenschaft : ObjBase
    {
        public string Key { get; set; }

        public string Name { get; set; }

        public string NameEn { get; set; }

        public ETypeOfValue TypeOfValue { get; set; }

        public virtual Einheit Einheit { get; set; }

        public virtual Norm Pruefnorm { get; set; }
    }
}
