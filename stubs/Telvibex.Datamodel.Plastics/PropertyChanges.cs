// Stand-in for Telvibex.Datamodel.Plastics.PropertyChanges (maker's data model): a table of how a
// property of a moulding compound depends on temperature, load cycles etc.; its points are the
// AbhaengigkeitsWerte.
using System.Collections.Generic;
using Telvibex.Datamodel.Common;

namespace Telvibex.Datamodel.Plastics
{
    public partial class PropertyChanges : ObjBase
    {
        public enum ETypeOfAbhaengigkeit
        {
            Temperatur = 0,
            Ermüdungsfestigkeit = 1,
            FlankenPressung = 2,
            Zahnmassetemp = 3
        }

        public ETypeOfAbhaengigkeit TypeOfAbhaengigkeit { get; set; }

        public ETypeOfValue TypeOfXWert { get; set; }

        public ETypeOfValue TypeOfYWert { get; set; }

        public virtual FormStoff FormStoff { get; set; }

        public virtual Fertigungsverfahren FertigungsVerfahren { get; set; }

        public virtual Stoffeigenschaft Stoffeigenschaft { get; set; }

        public virtual VerarbeitungsEigenschaft VerarbeitungsEigenschaft { get; set; }

        public virtual List<AbhaengigkeitsWerte> AbhaengigkeitsWerte { get; set; } = new List<AbhaengigkeitsWerte>();
    }
}
