/*
 * View model for one selectable spring-element tile. The spring-element type and the InArbeit flag
 * are fixed at construction. Label, image path, validity and selection can be set and raise change
 * notifications. Clone produces an independent copy through JSON.
 */
using Telvibex.MVVM;

using Newtonsoft.Json;

using static VelvaTra.Snap.Domain.Definitions;

namespace VelvaTra.Snap.Ui.ItemViewModels
{
    public class FederElementImageItemViewModel : BaseViewmodel
    {
        #region Private Fields

        private readonly ETypeOfFederElement _typeOfFederElement;
        private string _designation;
        private string _imageUri;
        private bool _inputsAreValid;
        /// <summary>
        /// Plain flag; this class does not coordinate selection between tiles.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Backs the read-only InArbeit property and is assigned only in the constructor.
        /// </summary>
        private bool _inArbeit;

        #endregion Private Fields

        #region Public Properties

        public bool InArbeit => _inArbeit;

        #endregion Public Properties

        #region Public Constructors

        public FederElementImageItemViewModel(ETypeOfFederElement typeOfFederElement, bool inArbeit)
        {
            _typeOfFederElement = typeOfFederElement;
            _inArbeit = inArbeit;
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

        /// <summary>
        /// Get-only, so it is serialized for Clone but can be set only through the constructor.
        /// </summary>
        public ETypeOfFederElement TypeOfFederElement
        {
            get
            {
                return _typeOfFederElement;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public FederElementImageItemViewModel Clone()
        {
            // Round trip through the domain serializer settings. Newtonsoft uses the only
            // constructor, matching typeOfFederElement and inArbeit to the serialized
            // TypeOfFederElement and InArbeit values, so both survive the copy.
            return JsonConvert.DeserializeObject<FederElementImageItemViewModel>(JsonConvert.SerializeObject(this, VelvaTra.Snap.Domain.Definitions.DomainJsonSerializerSettings), VelvaTra.Snap.Domain.Definitions.DomainJsonSerializerSettings);
        }

        #endregion Public Methages 
    }
}
