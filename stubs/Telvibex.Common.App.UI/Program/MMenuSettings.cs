/*
 * Stand-in for the maker's settings menu (Telvibex.Common.App.UI.Views), code-only: entries for
 * language, server connection, licence reset and activation and the options, each raising its
 * click event.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvibex.Common.App.UI.Views
{
    public partial class MMenuSettings : MenuItem
    {
        public MMenuSettings()
        {
            Header = "Einstellungen";
            Add("Sprache...", (s, e) => LanguageSelectedClick?.Invoke(this, e));
            Add("Serververbindung...", (s, e) => ServerConnectionClick?.Invoke(this, e));
            Add("Lizenz aktivieren...", (s, e) => LizenzAktivierenClick?.Invoke(this, e));
            Add("Lizenz zurücksetzen", (s, e) => LizenzResetClick?.Invoke(this, e));
            Add("Optionen...", (s, e) => OptionsClick?.Invoke(this, e));
        }

        public event RoutedEventHandler LanguageSelectedClick;

        public event RoutedEventHandler ServerConnectionClick;

        public event RoutedEventHandler LizenzResetClick;

        public event RoutedEventHandler LizenzAktivierenClick;

        public event RoutedEventHandler OptionsClick;

        private void Add(string header, RoutedEventHandler click)
        {
            var item = new MenuItem { Header = header };
            item.Click += click;
            Items.Add(item);
        }
    }
}
