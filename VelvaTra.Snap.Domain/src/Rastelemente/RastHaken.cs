/*
 * Snap element of kind Rasthaken that starts with LöseWinkel set to 90, so only FügeWinkel must be
 * entered before ValidateGeometrieData passes.
 */
using VelvaTra.Language.Properties;

namespace VelvaTra.Snap.Domain.Rastelemente
{
    /// <summary>
    /// Defines a 'Rasthaken' typed 'RastElement'
    /// </summary>
    public class RastHaken : RasteBase
    {
        public RastHaken() 
        {
            // This goes through the notifying setter, but no handler can be attached while the
            // constructor runs, so nobody sees the event.
            this.LöseWinkel = 90;
            this.Designation = Resources.Rasthaken;
            this.TypeOfRastelement = Definitions.ETypeOfRastelement.Rasthaken;
        }
    }
}
