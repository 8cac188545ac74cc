/*
 * Supplies the main window's title from a localized resource string and the entry assembly's
 * version.
 */
using System.Reflection;
using Telvibex.Common.App.UI.ViewModels;
using VelvaTra.Language.Properties;

namespace VelvaTra.NF.ViewModels
{
    public class MainWindowViewModel : AppIndependentViewModel
    {
        public MainWindowViewModel(string softwareName, string language)
            : base(softwareName, language)
        {
        }

        /// <summary>
        /// Without an entry assembly the version part is empty, so the title ends in "(Version )".
        /// </summary>
        public string AppTitle => string.Format("{0} (Version {1})", Resources.VelvaTra___Tools_für_Entwicklung_und, Assembly.GetEntryAssembly()?.GetName().Version);
    }
}
