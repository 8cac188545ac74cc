// Stand-in for Telvibex.Datamodel.Plastics.VerarbeitungsEigenschaft (maker's data model): a
// processing property (e.g. shrinkage) of a manufacturing process, with value type and unit.
using Telvibex.Datamodel.Common;

namespace Telvibex.Datamodel.Plastics
{
    public partial class VerarbeitungsEigenschaft : ObjBase
    {
        public string Bezeichnung { get; set; }

        public ETypeOfValue TypeOfValue { get; set; }

        public virtual Fertigungsverfahren FertigungsVerfahren { get; set; }

        public virtual Einheit Einheit { get; set; }
    }
}
