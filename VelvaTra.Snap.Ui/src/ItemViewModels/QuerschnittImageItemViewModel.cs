/*
 * View model for one selectable cross-section tile. It holds a fixed cross-section type plus
 * label, image path, selection state and the cross-section object itself. Assigning the
 * cross-section updates the validity flag and the parameter summary shown with the tile. SelectIt
 * and UnSelectIt let a list change the selection without going through the setter.
 */
using Telvibex.MVVM;

using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Snap.Ui.EventArgs;

using static VelvaTra.Snap.Domain.Definitions;

namespace VelvaTra.Snap.Ui.ItemViewModels
{
    public class QuerschnittImageItemViewModel : BaseViewmodel
    {
        #region Private Fields

        private readonly ETypeOfQuerschnitt _typeOfQuerschnitt;
        private string _designation;
        private string _imageUri;
        private bool _inputsAreValid;
        private bool _isSelected;
        /// <summary>
        /// Changed only through the Querschnitt property, so validity and parameter text stay in
        /// step with it.
        /// </summary>
        private QuerschnittBase _querschnitt;

        #endregion Private Fields

        #region Public Constructors

        public QuerschnittImageItemViewModel(ETypeOfQuerschnitt typeOfQuerschnitt)
        {
            _typeOfQuerschnitt = typeOfQuerschnitt;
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

        public string ParameterInfos
        {
            get
            {
                // Computed on every read from the cross-section; null while none is assigned.
                return _querschnitt?.GetParameterInfos();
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

        public QuerschnittBase Querschnitt
        {
            get
            {
                return _querschnitt;
            }

            set
            {
                SetField(ref _querschnitt, value);
                // InputsAreValid follows the assigned cross-section; a null cross-section counts
                // as invalid.
                InputsAreValid = _querschnitt?.InputsAreValid() == true;

                // ParameterInfos has no backing field, so its binding is refreshed by hand here.
                OnPropertyChanged(nameof(ParameterInfos));
            }
        }

        /// <summary>
        /// Nullable in type, but always holds the value passed to the constructor.
        /// </summary>
        public ETypeOfQuerschnitt? TypeOfQuerschnitt
        {
            get
            {
                return _typeOfQuerschnitt;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public void UnSelectIt()
        {
            // Writes the field directly and always raises IsSelected, even when the value was
            // already false.
            _isSelected = false;
            OnPropertyChanged(nameof(IsSelected));
        }

        public void SelectIt()
        {
            _isSelected = true;
            OnPropertyChanged(nameof(IsSelected));
        }

        #endregion Public Methages 
    }
}
