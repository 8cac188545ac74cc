/*
 * Stand-in for the maker's program base (Telvibex.Common.App.Startup): the shared start-up steps of
 * the programs: single instance, update handling, the main window's and main view's menu actions
 * (language, connection, licence, updates, web pages), the licence file check and the publication
 * of the licence result. The licence always refuses: LicenseCheckedEvent carries FullVersion false.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using Prism.Events;
using Telvibex.Common.App.DataExchange;
using Telvibex.Common.App.Interaction;
using Telvibex.Common.App.Interaction.Provider;
using Telvibex.Common.App.Interfaces;
using Telvibex.Common.App.Settings;
using Telvibex.Common.App.UI.Views;
using Telvibex.LoggingService;
using Telvibex.PrismEvents;

namespace Telvibex.Common.App.Startup
{
    public partial class ProgramBase
    {
        protected static ILoggingService loggingService;
        protected static IEventAggregator eventAggregator;
        protected static InteractorAppIndepend interactorAppIndepend;
        protected static IInteractorUi interactorUi;

        private static Mutex _instanceMutex;
        private static UpdatesProvider _updatesProvider;
        private static LicenseProvider _licenseProvider;
        private static Action<string> _onAppUserSettingsChanged;

        /// <summary>Set when the application has to end without asking, e.g. after an unhandled exception.</summary>
        protected static bool ForceClosing { get; set; }

        /// <summary>True when another process holds the named instance mutex; the user is told so.</summary>
        protected static bool IfAnotherInstanceIsRunning(string instanceName, string softwareName)
        {
            _instanceMutex = new Mutex(true, instanceName, out bool createdNew);
            if (createdNew)
                return false;
            MessageBox.Show(softwareName + " läuft bereits.", softwareName, MessageBoxButton.OK, MessageBoxImage.Information);
            return true;
        }

        protected static void Shutdown()
        {
            Application.Current?.Shutdown();
        }

        /// <summary>No update is ever installed (there is no update server), so onUpdateInstalled is never called.</summary>
        protected static void RegisterForUpdatesProviderActions(UpdatesProvider updatesProvider, Action<bool> onUpdateInstalled)
        {
            _updatesProvider = updatesProvider;
        }

        /// <summary>
        /// With an update available its download starts, and the updates provider's report runs the
        /// initialization; otherwise the initialization runs at once.
        /// </summary>
        protected static void StartDownloadIfNecessary(string softwareName, InteractorAppIndepend.EReturn softwareUpdateAvailability, SplashScreen splashScreen, Action initialization)
        {
            if (softwareUpdateAvailability == InteractorAppIndepend.EReturn.UpdateAvailable
                && _updatesProvider != null && _updatesProvider.StartDownload(interactorAppIndepend?.Version))
            {
                loggingService?.InfoFormat(typeof(ProgramBase), "{0}: update download started", softwareName);
                return;
            }

            initialization();
        }

        /// <summary>Stores a language chosen in the main window, and the licence's app user settings (emptied by a licence reset), through the given callbacks.</summary>
        protected static void RegisterForBaseMainWindowUiActions(IInteractorUi ui, Action<string> onLanguageSelected, Action<string> onAppUserSettingsChanged)
        {
            _onAppUserSettingsChanged = onAppUserSettingsChanged;
            ui.OnLanguageSelected += onLanguageSelected;
        }

        /// <summary>A refused licence is logged and shown to the user.</summary>
        protected static void RegisterForLicenseProviderActions(IInteractorUi ui, LicenseProvider licenseProvider, string softwareName)
        {
            _licenseProvider = licenseProvider;
            licenseProvider.OnLicenseRefused += failedInfo =>
            {
                loggingService?.WarnFormat(typeof(ProgramBase), "License refused: {0}", failedInfo);
                ShowMessage(ui as Window, failedInfo, softwareName);
            };
        }

        /// <summary>There is no producer product (Handelsprodukte) database in this program; only the language is kept.</summary>
        protected static void InitializationOfProducerProductHandling(string language)
        {
            loggingService?.InfoFormat(typeof(ProgramBase), "InitializationOfProducerProductHandling: no producer products ({0})", language);
        }

        /// <summary>
        /// Shows the connection state; a licence file found is checked by the interactor (the
        /// connection window opens first when the service is unreachable) and refused unless the
        /// check answers true.
        /// </summary>
        protected static void CheckServiceConnectionAndLicenseFile(LicenseProvider licenseProvider, Action<ProxySettings> showConnectionWindow)
        {
            ProxySettings proxySettings = interactorAppIndepend.GetSavedProxySettingsIfExists();
            interactorAppIndepend.CheckServiceConnection(proxySettings, out bool connectionIsAvailable);
            interactorUi?.UpdateServiceConnection(connectionIsAvailable);

            if (licenseProvider.IsLicenseFileExists() != true)
                return;

            if (!connectionIsAvailable)
                showConnectionWindow?.Invoke(proxySettings);

            if (interactorAppIndepend.CheckAgainstPropertiesSettings(licenseProvider.ReadLicenseFile(), out string failedInfo) != true)
                licenseProvider.Refuse(failedInfo);
        }

        /// <summary>Closing the main window ends the application, also when hidden windows remain.</summary>
        protected static void RegisterForCloseAndClosing(Window mainWindow)
        {
            if (mainWindow == null)
                return;
            mainWindow.Closing += (sender, args) => loggingService?.InfoFormat(typeof(ProgramBase), "Main window closing (forced: {0})", ForceClosing);
            mainWindow.Closed += (sender, args) => Shutdown();
        }

        protected static void RegisterForAppIndependMainViewActions(MainViewBase mainView, Window owner, string softwareName, string settingsLanguage, Action<string> onLanguageSelected)
        {
            if (mainView == null)
                return;

            mainView.OnLanguageSelected += language =>
            {
                onLanguageSelected?.Invoke(language);
                ShowMessage(owner, "Die gewählte Sprache gilt ab dem nächsten Start.", softwareName);
            };

            mainView.OnServerConnection += () =>
            {
                ProxySettings proxySettings = interactorAppIndepend.GetSavedProxySettingsIfExists();
                interactorAppIndepend.CheckServiceConnection(proxySettings, out bool connectionIsAvailable);
                interactorUi?.UpdateServiceConnection(connectionIsAvailable);
                interactorUi?.ShowConnectionWindow(proxySettings);
            };

            mainView.OnLizenzReset += () =>
            {
                _licenseProvider?.ResetLicense();
                _onAppUserSettingsChanged?.Invoke(string.Empty);
                ShowMessage(owner, "Die Lizenz wurde zurückgesetzt.", softwareName);
            };

            mainView.OnLizenzAktivieren += () => _licenseProvider?.Activate(null);

            mainView.OnCheckForUpdate += () =>
            {
                if (interactorAppIndepend.CheckSoftwareUpdateAvailability() != InteractorAppIndepend.EReturn.UpdateAvailable
                    || _updatesProvider?.StartDownload(interactorAppIndepend.Version) != true)
                    ShowMessage(owner, "Es ist keine Aktualisierung verfügbar.", softwareName);
            };

            mainView.OnStartTheBrowserDocuHomePage += () => StartTheBrowser("docu");
            mainView.OnStartTheBrowserRootHomePage += () => StartTheBrowser(string.Empty);
            mainView.OnStartTheBrowserRegistrationHomePage += () => StartTheBrowser("registration");
        }

        /// <summary>Publishes the licence result to every module; the licence is refused, so FullVersion is false.</summary>
        protected static void PublishLicenseChecked_AfterHandelsprodukteLoaded()
        {
            eventAggregator?.GetEvent<LicenseCheckedEvent>().Publish(new LicenseCheckedPayload { FullVersion = _licenseProvider?.FullVersion ?? false });
        }

        /// <summary>Opens a page of the service address (this machine) in the browser.</summary>
        private static void StartTheBrowser(string page)
        {
            string url = (interactorAppIndepend.RestFulBaseUrl ?? string.Empty).TrimEnd('/') + "/" + page;
            try
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception exception)
            {
                loggingService?.ErrorFormat(typeof(ProgramBase), "Start of {0} failed: {1}", url, exception.Message);
            }
        }

        private static void ShowMessage(Window owner, string message, string caption)
        {
            if (owner != null)
                MessageBox.Show(owner, message, caption);
            else
                MessageBox.Show(message, caption);
        }
    }
}
