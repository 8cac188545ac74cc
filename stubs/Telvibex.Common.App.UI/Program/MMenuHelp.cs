/*
 * Stand-in for the maker's help menu (Telvibex.Common.App.UI.Views), code-only: the help commands
 * of the main view model (help, help of the producer products, the developer results window) and
 * entries raising the update check and the web page events.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telvibex.Common.App.UI.Views
{
    public partial class MMenuHelp : MenuItem
    {
        public MMenuHelp()
        {
            Header = "Hilfe";
            AddCommand("Hilfe (F1)", "CmdLocalHelp", null);
            AddCommand("Hilfe Handelsprodukte", "CmdLocalHelpHandelsProdukteDb", null);
            AddClick("Nach Aktualisierung suchen", (s, e) => CheckForUpdateClick?.Invoke(this, e));
            AddClick("Dokumentation im Browser", (s, e) => StartTheBrowserDocuHomePageClick?.Invoke(this, e));
            AddClick("Homepage im Browser", (s, e) => StartTheBrowserRootHomePageClick?.Invoke(this, e));
            AddClick("Registrierung im Browser", (s, e) => StartTheBrowserRegistrationHomePageClick?.Invoke(this, e));
            AddCommand("Ergebnis-Änderungen (Entwickler)", "CmdShowErgebnisAenderungsWindow", "DeveloperExtrasUseable");
        }

        public event RoutedEventHandler CheckForUpdateClick;

        public event RoutedEventHandler StartTheBrowserDocuHomePageClick;

        public event RoutedEventHandler StartTheBrowserRootHomePageClick;

        public event RoutedEventHandler StartTheBrowserRegistrationHomePageClick;

        private void AddClick(string header, RoutedEventHandler click)
        {
            var item = new MenuItem { Header = header };
            item.Click += click;
            Items.Add(item);
        }

        /// <summary>An entry bound to a command of the data context, shown only while the optional flag is true.</summary>
        private void AddCommand(string header, string commandPath, string visibleFlagPath)
        {
            var item = new MenuItem { Header = header };
            item.SetBinding(CommandProperty, new Binding(commandPath));
            if (visibleFlagPath != null)
                item.SetBinding(VisibilityProperty, new Binding(visibleFlagPath) { Converter = new BooleanToVisibilityConverter(), FallbackValue = Visibility.Collapsed });
            Items.Add(item);
        }
    }
}
