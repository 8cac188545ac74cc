/*
 * Wraps one material for display in a list and exposes its designation as a text that follows the
 * material.
 */
using Telvibex.MVVM;

using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;

namespace VelvaTra.Snap.Ui.ItemViewModels
{
    public class WerkstoffItemViewModel : BaseViewmodel
    {
        #region Private Fields

        private WerkstoffBase _werkstoff;

        #endregion Private Fields

        #region Public Properties

        public WerkstoffBase Werkstoff
        {
            get { return _werkstoff; }
            set
            {
                SetField(ref _werkstoff, value);
                // Werkstoffbezeichnung is derived from the material, so it is re-announced after
                // every assignment, including the one the constructor makes.
                OnPropertyChanged(nameof(Werkstoffbezeichnung));
            }
        }

        #endregion Public Properties

        #region Public Constructors

        public WerkstoffItemViewModel(WerkstoffBase werkstoff)
        {
            Werkstoff = werkstoff;
        }

        #endregion Public Constructors

        #region Public Properties

        public string Werkstoffbezeichnung => _werkstoff.Werkstoffbezeichnung;
        #endregion
    }
}
