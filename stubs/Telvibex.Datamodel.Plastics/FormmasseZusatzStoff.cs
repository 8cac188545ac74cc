// Stand-in for Telvibex.Datamodel.Plastics.FormmasseZusatzStoff (maker's data model): a filler or
// reinforcement of a moulding compound (short name per ISO 1043-2, e.g. "GF") with its property
// values.
using System.Collections.Generic;
using Telvibex.Datamodel.Common;

namespace Telvibex.Datamodel.Plastics
{
    public partial class FormmasseZusatzStoff : ObjBase
    {
        public string Kuerzel { get; set; }

        public string Bezeichnung { get; set; }

        public virtual List<StoffEigenschaftsWert> StoffeigenschaftsWerte { get; set; } = new List<StoffEigenschaftsWert>();
    }
}
