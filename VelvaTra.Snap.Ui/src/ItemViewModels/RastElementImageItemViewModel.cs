/*
 * View model for one selectable latch-element tile. The latch type is fixed when the tile is
 * constructed. Label, image path, validity flag and selection state can be set, and raise change
 * notifications through SetField for the bound picker view.
 */
using Telvibex.MVVM;

using Newtonsoft.Json;

using static VelvaTra.Snap.Domain.Definitions;

namespace VelvaTra.Snap.Ui.ItemViewModels
{
    public class RastElementImageItemViewModel : BaseViewmodel
    {
        #region Private Fields

        /// <summary>
        /// Readonly and exposed only through a getter, so a tile never changes its latch type after
        /// construction.
        /// </summary>
        private readonly ETypeOfRastelement _typeOfRastelement;
        private string _designation;
        private string _imageUri;
        private bool _inputsAreValid;
        /// <summary>
        /// Plain state flag; nothing in this class keeps other tiles deselected.
        /// </summary>
        private bool _isSelected;

        #endregion Private Fields

        #region Public Constructors

        public RastElementImageItemViewModel(ETypeOfRastelement typeOfRastelement)
        {
            _typeOfRastelement = typeOfRastelement;
        }

        #endregion Public Constructors

        #region Public Properties

        public string Designation
        {
            get
            {
                return _designation;
            }

            set
            {
                SetField(ref _designation, value);
            }
        }

        public string ImageUri
        {
            get
            {
                return _imageUri;
            }

            set
            {
                SetField(ref _imageUri, value);
            }
        }

        public bool InputsAreValid
        {
            get
            {
                return _inputsAreValid;
            }

            set
            {
                SetField(ref _inputsAreValid, value);
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                SetField(ref _isSelected, value);
            }
        }

        public ETypeOfRastelement TypeOfRastelement
        {
            get
            {
                return _typeOfRastelement;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public RastElementImageItemViewModel Clone()
        {
            // Copies by a JSON round trip with the domain serializer settings, giving a separate
            // object. Newtonsoft rebuilds it through the only constructor, matching its
            // typeOfRastelement parameter to the serialized TypeOfRastelement value.
            return JsonConvert.DeserializeObject<RastElementImageItemViewModel>(JsonConvert.SerializeObject(this, DomainJsonSerializerSettings), DomainJsonSerializerSettings);
        }

        #endregion Public Methages 
    }
}
