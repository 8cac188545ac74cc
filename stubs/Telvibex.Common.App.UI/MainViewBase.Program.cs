/*
 * Stand-in for the maker's main view base (Telvibex.Common.App.UI.Views), the part the program start
 * uses: the settings and help menus' clicks, handed on as events to which ProgramBase attaches the
 * language selection, connection, licence, update and web page actions.
 */
using System;
using System.Windows;

namespace Telvibex.Common.App.UI.Views
{
    public partial class MainViewBase
    {
        public event Action OnLanguageSelectClicked;

        public event Action OnServerConnectionClicked;

        public event Action OnLizenzResetClicked;

        public event Action OnLizenzAktivierenClicked;

        public event Action OnCheckForUpdateClicked;

        /// <summary>Gets the page to open: "docu", "" (home page) or "registration".</summary>
        public event Action<string> OnStartTheBrowserClicked;

        protected void MMenuSettings_OnLanguageSelectedClick(object sender, RoutedEventArgs e) => OnLanguageSelectClicked?.Invoke();

        protected void MMenuSettings_OnServerConnectionClick(object sender, RoutedEventArgs e) => OnServerConnectionClicked?.Invoke();

        protected void MMenuSettings_OnLizenzResetClick(object sender, RoutedEventArgs e) => OnLizenzResetClicked?.Invoke();

        protected void MMenuSettings_OnLizenzAktivierenClick(object sender, RoutedEventArgs e) => OnLizenzAktivierenClicked?.Invoke();

        protected void MMenuHelp_OnCheckForUpdateClick(object sender, RoutedEventArgs e) => OnCheckForUpdateClicked?.Invoke();

        protected void MMenuHelp_StartTheBrowserDocuHomePageClick(object sender, RoutedEventArgs e) => OnStartTheBrowserClicked?.Invoke("docu");

        protected void MMenuHelp_StartTheBrowserRootHomePageClick(object sender, RoutedEventArgs e) => OnStartTheBrowserClicked?.Invoke(string.Empty);

        protected void MMenuHelp_StartTheBrowserRegistrationHomePageClick(object sender, RoutedEventArgs e) => OnStartTheBrowserClicked?.Invoke("registration");
    }
}
