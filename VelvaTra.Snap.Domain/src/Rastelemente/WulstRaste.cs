/*
 * Snap element of kind Wulstraste with an extra Rastbreite. Rastbreite writes its field directly,
 * raises no PropertyChanged and is not checked by ValidateGeometrieData.
 */
using VelvaTra.Language.Properties;

namespace VelvaTra.Snap.Domain.Rastelemente
{
    public class WulstRaste : RasteBase
    {
        private double? _rastbreite;

        public double? Rastbreite { get => _rastbreite; set => _rastbreite = value; }
        
        public WulstRaste() 
        {
            this.Designation = Resources.Wulstraste;
            this.TypeOfRastelement = Definitions.ETypeOfRastelement.Wulstraste;
        }
    }
}
