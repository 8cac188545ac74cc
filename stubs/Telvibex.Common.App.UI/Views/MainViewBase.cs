/*
 * Stand-in for the maker's main view base (Telvibex.Common.App.UI.Views.MainViewBase): the
 * program's main view with the handlers of the shared settings and help menus. Each menu choice
 * is handed on through an event that the program start wires up; the language choice is
 * followed by OnSettingsChanged. Code-only, so the program's XAML main view can use it as root.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prism.Events;
using Telvibex.PrismServices;

namespace Telvibex.Common.App.UI.Views
{
    public partial class MainViewBase : UserControl
    {
        public MainViewBase()
        {
            UiHelper.MergeWithMainWindowResourceDictionary(Resources);
        }

        /// <summary>Whether the current content can be scaled.</summary>
        public Action<bool> OnScalingPossible { get; set; }

        public event Action OnSettingsChanged;
        public event Action<string> OnLanguageSelected;
        public event Action OnServerConnection;
        public event Action OnLizenzReset;
        public event Action OnLizenzAktivieren;
        public event Action OnCheckForUpdate;
        public event Action OnStartTheBrowserDocuHomePage;
        public event Action OnStartTheBrowserRootHomePage;
        public event Action OnStartTheBrowserRegistrationHomePage;

        protected IEventAggregator EventAggregator => PrismServiceManager.Instance.Resolve<IEventAggregator>();

        protected void MMenuSettings_OnLanguageSelectedClick(object sender, RoutedEventArgs e)
        {
            if (!(e.OriginalSource is string language)) return;
            OnLanguageSelected?.Invoke(language);
            OnSettingsChanged?.Invoke();
        }

        protected void MMenuSettings_OnServerConnectionClick(object sender, RoutedEventArgs e) => OnServerConnection?.Invoke();

        protected void MMenuSettings_OnLizenzResetClick(object sender, RoutedEventArgs e) => OnLizenzReset?.Invoke();

        protected void MMenuSettings_OnLizenzAktivierenClick(object sender, RoutedEventArgs e) => OnLizenzAktivieren?.Invoke();

        protected void MMenuHelp_OnCheckForUpdateClick(object sender, RoutedEventArgs e) => OnCheckForUpdate?.Invoke();

        protected void MMenuHelp_StartTheBrowserDocuHomePageClick(object sender, RoutedEventArgs e) => OnStartTheBrowserDocuHomePage?.Invoke();

        protected void MMenuHelp_StartTheBrowserRootHomePageClick(object sender, RoutedEventArgs e) => OnStartTheBrowserRootHomePage?.Invoke();

        protected void MMenuHelp_StartTheBrowserRegistrationHomePageClick(object sender, RoutedEventArgs e) => OnStartTheBrowserRegistrationHomePage?.Invoke();
    }
}
