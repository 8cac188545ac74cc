/*
 * Stand-in piece for the maker's GUI manager base (Telvibex.Common.Wpf.Applications): the language
 * of the module, as two-letter code ("de", "en"), set by the program start.
 */
namespace Telvibex.Common.Wpf.Applications
{
    public abstract partial class GuiManagerBase
    {
        private string _currentLanguage;

        public string CurrentLanguage
        {
            get => _currentLanguage;
            set => SetField(ref _currentLanguage, value);
        }
    }
}
