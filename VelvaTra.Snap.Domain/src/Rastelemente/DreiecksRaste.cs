/*
 * Snap element of kind Dreiecksraste that only sets its localized designation and its type; both
 * angles start empty.
 */
using VelvaTra.Language.Properties;

namespace VelvaTra.Snap.Domain.Rastelemente
{
    public class DreiecksRaste : RasteBase
    {
        public DreiecksRaste() 
        {
            this.Designation = Resources.Dreiecksraste;
            this.TypeOfRastelement = Definitions.ETypeOfRastelement.Dreiecksraste;
        }
    }
}
