/*
 * Stand-in for the maker's menu parts (Telvibex.Common.App.UI.Views): the settings menu
 * (language, server connection, licence, options) and the help menu (updates, web pages). Each
 * entry raises a routed event; the language entries carry the language code as source.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvibex.Common.App.UI.Views
{
    public partial class MMenuSettings : MenuItem
    {
        public static readonly RoutedEvent LanguageSelectedClickEvent = MenuEvents.Register<MMenuSettings>("LanguageSelectedClick");
        public static readonly RoutedEvent ServerConnectionClickEvent = MenuEvents.Register<MMenuSettings>("ServerConnectionClick");
        public static readonly RoutedEvent LizenzResetClickEvent = MenuEvents.Register<MMenuSettings>("LizenzResetClick");
        public static readonly RoutedEvent LizenzAktivierenClickEvent = MenuEvents.Register<MMenuSettings>("LizenzAktivierenClick");
        public static readonly RoutedEvent OptionsClickEvent = MenuEvents.Register<MMenuSettings>("OptionsClick");

        public MMenuSettings()
        {
            Header = "Einstellungen";
            var sprache = new MenuItem { Header = "Sprache" };
            sprache.Items.Add(MenuEvents.Item(this, "Deutsch", LanguageSelectedClickEvent, "de-DE"));
            sprache.Items.Add(MenuEvents.Item(this, "English", LanguageSelectedClickEvent, "en-US"));
            Items.Add(sprache);
            Items.Add(MenuEvents.Item(this, "Serververbindung prüfen", ServerConnectionClickEvent, null));
            Items.Add(MenuEvents.Item(this, "Lizenz aktivieren", LizenzAktivierenClickEvent, null));
            Items.Add(MenuEvents.Item(this, "Lizenz zurücksetzen", LizenzResetClickEvent, null));
            Items.Add(new Separator());
            Items.Add(MenuEvents.Item(this, "Optionen...", OptionsClickEvent, null));
        }

        public event RoutedEventHandler LanguageSelectedClick { add => AddHandler(LanguageSelectedClickEvent, value); remove => RemoveHandler(LanguageSelectedClickEvent, value); }
        public event RoutedEventHandler ServerConnectionClick { add => AddHandler(ServerConnectionClickEvent, value); remove => RemoveHandler(ServerConnectionClickEvent, value); }
        public event RoutedEventHandler LizenzResetClick { add => AddHandler(LizenzResetClickEvent, value); remove => RemoveHandler(LizenzResetClickEvent, value); }
        public event RoutedEventHandler LizenzAktivierenClick { add => AddHandler(LizenzAktivierenClickEvent, value); remove => RemoveHandler(LizenzAktivierenClickEvent, value); }
        public event RoutedEventHandler OptionsClick { add => AddHandler(OptionsClickEvent, value); remove => RemoveHandler(OptionsClickEvent, value); }
    }

    public partial class MMenuHelp : MenuItem
    {
        public static readonly RoutedEvent CheckForUpdateClickEvent = MenuEvents.Register<MMenuHelp>("CheckForUpdateClick");
        public static readonly RoutedEvent StartTheBrowserDocuHomePageClickEvent = MenuEvents.Register<MMenuHelp>("StartTheBrowserDocuHomePageClick");
        public static readonly RoutedEvent StartTheBrowserRootHomePageClickEvent = MenuEvents.Register<MMenuHelp>("StartTheBrowserRootHomePageClick");
        public static readonly RoutedEvent StartTheBrowserRegistrationHomePageClickEvent = MenuEvents.Register<MMenuHelp>("StartTheBrowserRegistrationHomePageClick");

        public MMenuHelp()
        {
            Header = "Hilfe";
            Items.Add(MenuEvents.Item(this, "Dokumentation", StartTheBrowserDocuHomePageClickEvent, null));
            Items.Add(MenuEvents.Item(this, "Homepage", StartTheBrowserRootHomePageClickEvent, null));
            Items.Add(MenuEvents.Item(this, "Registrierung", StartTheBrowserRegistrationHomePageClickEvent, null));
            Items.Add(new Separator());
            Items.Add(MenuEvents.Item(this, "Nach Updates suchen", CheckForUpdateClickEvent, null));
        }

        public event RoutedEventHandler CheckForUpdateClick { add => AddHandler(CheckForUpdateClickEvent, value); remove => RemoveHandler(CheckForUpdateClickEvent, value); }
        public event RoutedEventHandler StartTheBrowserDocuHomePageClick { add => AddHandler(StartTheBrowserDocuHomePageClickEvent, value); remove => RemoveHandler(StartTheBrowserDocuHomePageClickEvent, value); }
        public event RoutedEventHandler StartTheBrowserRootHomePageClick { add => AddHandler(StartTheBrowserRootHomePageClickEvent, value); remove => RemoveHandler(StartTheBrowserRootHomePageClickEvent, value); }
        public event RoutedEventHandler StartTheBrowserRegistrationHomePageClick { add => AddHandler(StartTheBrowserRegistrationHomePageClickEvent, value); remove => RemoveHandler(StartTheBrowserRegistrationHomePageClickEvent, value); }
    }

    internal static partial class MenuEvents
    {
        internal static RoutedEvent Register<TOwner>(string name) =>
            EventManager.RegisterRoutedEvent(name, RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TOwner));

        /// <summary>A menu entry that raises the routed event on the menu, with the given source.</summary>
        internal static MenuItem Item(MenuItem menu, string header, RoutedEvent routedEvent, object source)
        {
            var item = new MenuItem { Header = header };
            item.Click += (s, e) =>
            {
                e.Handled = true;
                menu.RaiseEvent(new RoutedEventArgs(routedEvent, source ?? menu));
            };
            return item;
        }
    }
}
