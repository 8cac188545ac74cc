/*
 * Snap element of kind Trapezraste that only sets its localized designation and its type.
 */
using VelvaTra.Language.Properties;

namespace VelvaTra.Snap.Domain.Rastelemente
{
    public class TrapezRaste : RasteBase
    {
        public TrapezRaste()
        {
            this.Designation = Resources.Trapezraste;
            this.TypeOfRastelement = Definitions.ETypeOfRastelement.Trapezraste;
        }
    }
}
