/*
 * Stand-in for the maker's main window view model base (Telvibex.Common.App.UI.ViewModels): the
 * selected user interface language.
 */
using Telvibex.MVVM;

namespace Telvibex.Common.App.UI.ViewModels
{
    public partial class AppIndependentViewModel : BaseViewmodel
    {
        private string _selectedLanguage;

        public AppIndependentViewModel(string softwareName, string language)
        {
            _selectedLanguage = language;
        }

        /// <summary>Language code as stored in the user settings ("de-DE", "en-US").</summary>
        public string SelectedLanguage
        {
            get => _selectedLanguage;
            set => SetField(ref _selectedLanguage, value);
        }
    }
}
