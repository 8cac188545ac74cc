/*
 * Runs start-up in a fixed order. It exits on a second instance, then shows the splash, runs the
 * Prism bootstrapper, keys the toolkit licence and string encryption, and initializes user
 * settings with default folders. It then picks a language and help file, builds the interactor,
 * creates the main window and runs the application. The heavier Initialization waits until the
 * main window has loaded and any update download has been handled, and it runs again when the
 * updates provider reports an application start. Static fields such as loggingService,
 * eventAggregator, interactorAppIndepend and interactorUi are assigned in Main and read by the
 * handlers, so the assignment order matters.
 */
namespace VelvaTra.NF
{
    #region using

    using System;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Threading;
    using Telvibex.Common;
    using Telvibex.Common.App.DataExchange;
    using Telvibex.Common.App.Interaction;
    using Telvibex.Common.App.Interaction.Provider;
    using Telvibex.Common.App.Settings;
    using Telvibex.Common.App.Startup;
    using Telvibex.Common.Cryptography;
    using Telvibex.Common.Wpf;
    using Telvibex.Common.Wpf.Applications;
    using Telvibex.Common.Wpf.Applications.Provider;
    using Telvibex.LoggingService;
    using Telvibex.VelvaTra.Prism;
    using Telvibex.PrismServices;
    using VelvaTra.NF.Provider;
    using Prism.Events;

    #endregion

    /// <summary>
    /// program class
    /// </summary>
    public class Program : ProgramBase
    {
        #region methods

        /// <summary>
        /// Main-entry of .NET
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            App myApp = null;
            string softwareName = "VelvaTra";
            string settingsLanguage;
            // Declared outside the try so that the finally block can close it on every exit path.
            SplashScreen splashScreen = null;

            ServiceConnectionWatchProvider serviceConnectionWatchProvider = null;
            InteractorAppIndepend.EReturn softwareUpdateAvailability;

            try
            {
                if (IfAnotherInstanceIsRunning("Telvibex.GbR.Berlin.Wpf.Application.VelvaTra", softwareName))
                {
                    // A second instance leaves before any splash or setup, and the finally block
                    // sees a null splash.
                    return;
                }

                splashScreen = new SplashScreen("SplashScreen.png");
                // With autoClose set to true, WPF also closes the splash once the application has
                // loaded.
                splashScreen.Show(true);

                Bootstrapper bootstrapper = new Bootstrapper();

                // Run registers the data service and the version providers that the Resolve calls
                // below depend on.
                bootstrapper.Run();

                // Ini Xceed
                string keyWpfToolKit = FnWrapper.GetTfg6778912();

                // The same key is kept for the shared helpers and given to the toolkit's licenser.
                KeysHelper.WpfToolKitKey = keyWpfToolKit;
                Xceed.Wpf.Toolkit.Licenser.LicenseKey = keyWpfToolKit;

                // Ini StringEncryptor
                byte[] bKey = FnWrapper.GetJoijuWfdupw();

                // Keyed before the settings provider is initialized below.
                StringEncryptor.Instance.Init(bKey);

                // Both default folders point at the same path under the user's Documents folder;
                // the settings window can change each one separately.
                string eigeneKunststoffeFilesFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\VelvaTra Files";
                string projectFilesFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\VelvaTra Files";

                UserSettingsProvider.SetMinimumDefaultSettings();
                // Settings live under the common application data folder, shared by all users and
                // keyed by the software name; the three entries supply values for the two storage
                // folders and the logging flag.
                UserSettingsProvider.Init(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), softwareName, true,
                    new UserSetting
                    {
                        Key = "Folder.EigeneKunststoffe",
                        Type = typeof(string),
                        Value = eigeneKunststoffeFilesFolder
                    },
                    new UserSetting
                    {
                        Key = "Folder.ProjectFile",
                        Type = typeof(string),
                        Value = projectFilesFolder
                    },
                    new UserSetting
                    {
                        Key = "Logging.ResetResultsBefore",
                        Type = typeof(bool),
                        Value = "false"
                    });

                // This resolve works only after the bootstrapper has run; later handlers use this
                // shared field.
                loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
                loggingService.InfoFormat(typeof(Program), MethodBase.GetCurrentMethod()?.Name + ": Bootstrapping OK");

                // Kept for RegisterForAppDependMainViewActions, which publishes SettingsChanged
                // through it.
                eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();

                #region Language dependent stuff

                /* set the UserSettings and the singleton instance InteractorAppIndepend
                 * must both be before MainWindow instantiate because of using within the implementations of
                 * IViewWithProductCharacteristics */
                AppStartUp.SelectLanguageIfNecessary(null, UserSettingsProvider.GetValue("Language"), softwareName, true,
                    language =>
                            {
                                UserSettingsProvider.SetValue("Language", language);
                                // Saved at once so that the chosen language holds on the next
                                // start too.
                                UserSettingsProvider.Save();
                            });

                // Read after the language selection so that the help file matches the language
                // just chosen.
                string helpFilePath = BaseApp.GetlocalHelpFilePath(loggingService, softwareName, UserSettingsProvider.GetValue("Language"));

                HtmlHelpProvider.Instance.HelpFilePath = helpFilePath;
                loggingService.InfoFormat(typeof(Program), MethodBase.GetCurrentMethod()?.Name + ": set HelpFilePath OK");

                #endregion Language dependent stuff

                string drowSsap = FnWrapper.GetBlaXy54689z();
                // Initialization subscribes to this provider's OnConnectionHaveToCheck event to
                // run the periodic connection test.
                serviceConnectionWatchProvider = new ServiceConnectionWatchProvider(30);
                UpdatesProvider updatesProvider = new UpdatesProvider(softwareName);
                SoftwareVersionProvider demoVersionProvider;

                // Resolved from the container, so it is the instance the bootstrapper registered.
                demoVersionProvider = PrismServiceManager.Instance.Resolve<SoftwareVersionProvider>();

                // The version comes from the entry assembly and the backend URL from
                // MyConfiguration, where the https key takes precedence.
                interactorAppIndepend = new Interactor(softwareName,
                    Assembly.GetEntryAssembly()?.GetName().Version,
                    drowSsap,
                    MyConfiguration.Instance.GetNewTelvibexServicesBaseUrl(),
                    serviceConnectionWatchProvider,
                    demoVersionProvider,
                    updatesProvider);

                loggingService.InfoFormat(typeof(Program), MethodBase.GetCurrentMethod()?.Name + ": create instance interactorAppIndepend OK");

                // 19.04.2012
                settingsLanguage = UserSettingsProvider.GetValue("Language");

                // creating a window-less wpf application
                myApp = new App();

                myApp.DispatcherUnhandledException += (sender, eventArgs) =>
                {
                    // An unhandled UI exception is logged, then ForceClosing is set before
                    // Shutdown ends the application.
                    AppStartUp.LogTheUnhandledException(loggingService, eventArgs);

                    ForceClosing = true;

                    Shutdown();
                };

                myApp.Exit += (sender, eventArgs) =>
                    {
                        // On exit the interactor is disposed and then asked to transfer its
                        // pending log lines.
                        interactorAppIndepend.Dispose();
                        interactorAppIndepend.TryToTransferTheLogLines();
                    };

                #region Company references

                RegisterForUpdatesProviderActions(updatesProvider, byApplicationStart =>
                {
                    // Only a report made at application start reruns Initialization behind the
                    // splash; other reports are ignored here.
                    if (byApplicationStart)
                    {
                        splashScreen.Show(true);
                        Initialization(myApp, softwareName, settingsLanguage, serviceConnectionWatchProvider);
                    }
                });

                BusyIndicator.Language = settingsLanguage;

                #endregion Company references

                // Checked before the main window exists; the Loaded handler below captures the
                // result.
                softwareUpdateAvailability = interactorAppIndepend.CheckSoftwareUpdateAvailability();

                // startup optimization
                interactorUi = new Views.MainWindow(softwareName, new[] { System.Windows.Input.Key.F1 });

                ((Views.MainWindow)interactorUi).Loaded += (sender, eventArgs) =>
                {
                    // Initialization runs only after the window has loaded, handed to
                    // StartDownloadIfNecessary, which decides when to call it given the update
                    // result.
                    StartDownloadIfNecessary(softwareName, softwareUpdateAvailability, splashScreen,
                        () => Initialization(myApp, softwareName, settingsLanguage, serviceConnectionWatchProvider));
                };

                // myApp is Application.Current, so this line and the next set the same property;
                // it must be set before Run so that the busy indicator finds the window.
                myApp.MainWindow = interactorUi as Views.MainWindow;

                // BusyIndicator etc. needs a points to the MainWindow within this occasion
                Application.Current.MainWindow = interactorUi as Views.MainWindow;

                // The splash fades out over one second while Run starts the message loop.
                splashScreen.Close(TimeSpan.FromSeconds(1));

                // Blocks until the application shuts down.
                myApp.Run(interactorUi as Views.MainWindow);
            }
            catch (Exception exception)
            {
                // A start-up failure is logged only if the logging service was already resolved,
                // and Main then returns normally.
                loggingService?.ErrorFormat(typeof(Program), MethodBase.GetCurrentMethod()?.Name + ": " + exception.Message);
            }
            finally
            {
                // The null check covers the early return, which happens before the splash is
                // created.
                splashScreen?.Close(TimeSpan.FromSeconds(1));
            }
        }

        /// <summary>
        /// Returns 0 on success, -2 when no server address is available and -1 on any exception;
        /// Initialization ignores the code.
        /// </summary>
        private static int InitDataServiceLocalDatabase()
        {
            try
            {
                loggingService?.InfoFormat(typeof(Program), "{0}: entry", MethodBase.GetCurrentMethod()?.Name);

                DataService.DataServiceVelvaTra dataServiceVelvaTra = PrismServiceManager.Instance.Resolve<DataService.DataServiceVelvaTra>();

                string serverAdress = FnWrapper.GetL9opft5789();

                // A null or empty address stops before the data service is initialized, and
                // DataDirectory stays unset.
                if (string.IsNullOrEmpty(serverAdress))
                {
                    loggingService?.ErrorFormat(typeof(Program), "{0}: GetL9opft5789() returned NULL", MethodBase.GetCurrentMethod()?.Name);
                    return -2;
                }

                dataServiceVelvaTra.Init(serverAdress);

                // Assigning this folder to DataDirectory makes connection strings that use the
                // |DataDirectory| placeholder resolve under the common application data folder.
                string databasesDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Telvibex\VelvaTra";

                AppDomain.CurrentDomain.SetData("DataDirectory", databasesDirectory);

                // A new machine has no database yet: create it and load the shipped data file.
                if (!System.IO.File.Exists(System.IO.Path.Combine(databasesDirectory, "VelvaTra.dat")))
                {
                    System.IO.Directory.CreateDirectory(databasesDirectory);
                    dataServiceVelvaTra.CreateDataBaseIfNotExist();
                    dataServiceVelvaTra.LoadDatendatei(System.IO.Path.Combine(AppContext.BaseDirectory, DataService.DataServiceVelvaTra.DatendateiName));
                }

                loggingService?.InfoFormat(typeof(Program), "{0}: exit", MethodBase.GetCurrentMethod()?.Name);

                return 0;
            }
            catch (Exception exception)
            {
                loggingService?.ErrorFormat(typeof(Program), MethodBase.GetCurrentMethod()?.Name + ": " + exception.Message);
                return -1;
            }
        }

        /// <summary>
        /// initialization for complete apllication
        /// </summary>
        /// <param name="myApp"></param>
        /// <param name="softwareName"></param>
        /// <param name="settingsLanguage"></param>
        /// <param name="serviceConnectionWatchProvider"></param>
        private static void Initialization(App myApp, string softwareName, string settingsLanguage, ServiceConnectionWatchProvider serviceConnectionWatchProvider)
        {
            var dispatcher = Application.Current.Dispatcher; // And not: this.Dispatcher
            // Off the UI thread, the same method is invoked synchronously on the UI dispatcher,
            // because it touches windows, and this call returns.
            if (!dispatcher.CheckAccess()) // CheckAccess returns true if you're on the dispatcher thread
            {
                dispatcher.Invoke(new Action<App, string, string, ServiceConnectionWatchProvider>(Initialization), myApp, softwareName, settingsLanguage, serviceConnectionWatchProvider);
                return;
            }

            BusyIndicator busyIndicator = null;
            // Any exception stops the remaining steps and is logged.
            try
            {
                busyIndicator = BusyIndicator.Start();

                InitDataServiceLocalDatabase();

                #region Telvibex references

                RegisterForHelpHotkeyActions(interactorUi as Views.MainWindow);

                RegisterForBaseMainWindowUiActions(interactorUi,
                    language =>
                            {
                                UserSettingsProvider.SetValue("Language", language);
                                UserSettingsProvider.Save();
                            },
                    appUserSettings =>
                            {
                                UserSettingsProvider.SetValue("AppUserSettings", appUserSettings);
                                UserSettingsProvider.Save();
                            });

                #endregion Telvibex references

                // For this program Init does nothing, but the call keeps the order the shared
                // interactor expects.
                interactorAppIndepend.Init(interactorUi as Views.MainWindow);

                #region service connection check

                // Each check reuses any saved proxy settings for the connection test, and the main
                // window then shows whether the connection is available.
                serviceConnectionWatchProvider.OnConnectionHaveToCheck += () =>
                    {
                        ProxySettings savedProxySettingsIfExists = interactorAppIndepend.GetSavedProxySettingsIfExists();
                        interactorAppIndepend.CheckServiceConnection(savedProxySettingsIfExists, out bool connectionIsAvailable);
                        interactorUi.UpdateServiceConnection(connectionIsAvailable);
                    };

                #endregion

                // Start yields the licence provider used below for registration, the licence file
                // check and view initialization.
                interactorAppIndepend.Start(out LicenseProvider licenseProvider);

                #region license

                RegisterForLicenseProviderActions(interactorUi, licenseProvider, softwareName);

                #region gui module inits

                VelvaTra.Gear.Ui.GearGuiManager myGearGuiManager = VelvaTra.Gear.Ui.GearGuiManager.Instance;

                // Takes the first two letters as the language code; for example, a setting of
                // "de-DE" gives "de". A value shorter than two characters throws and ends
                // Initialization.
                myGearGuiManager.CurrentLanguage = settingsLanguage.Substring(0, 2).ToLower();
                myGearGuiManager.Init();

                InitializationOfProducerProductHandling(settingsLanguage);

                #endregion gui module inits

                #endregion license

                // 19.04.2012
                BusyIndicator.Language = settingsLanguage;
                // The callback lets the check open the connection window with proxy settings.
                CheckServiceConnectionAndLicenseFile(licenseProvider, proxySettings => interactorUi.ShowConnectionWindow(proxySettings));

                RegisterForCloseAndClosing(interactorUi as Views.MainWindow);
                // Creates the main view only after the licence provider and the gear module are
                // ready.
                ViewsInitialization(softwareName, settingsLanguage, licenseProvider);

                // 25.04.2012 - split
                myApp.SessionEnding += (sender, eventArgs) =>
                    {
                        // The end of a Windows session disposes the interactor as well.
                        interactorAppIndepend.Dispose();
                    };

                PublishLicenseChecked_AfterHandelsprodukteLoaded();
                
            }
            catch (Exception exception)
            {
                loggingService?.ErrorFormat(typeof(Program), MethodBase.GetCurrentMethod()?.Name + ": " + exception.Message);
            }
            finally
            {
                // The busy indicator closes even when a step threw.
                busyIndicator?.Close();
            }
        }

        /// <summary>
        /// Turns the main view's settings-changed notice into a SettingsChanged event; nothing is
        /// published while eventAggregator is null.
        /// </summary>
        private static void RegisterForAppDependMainViewActions(Views.MainView mainView)
        {
            mainView.OnSettingsChanged += () =>
            {
                eventAggregator?.GetEvent<SettingsChanged>().Publish();
            };
        }

        /// <summary>
        /// Only F1 opens help, matching the single help key the main window was built with.
        /// </summary>
        private static void RegisterForHelpHotkeyActions(Views.MainWindow ui)
        {
            ui.OnHelpKeyPressed += key =>
            {
                if (key == System.Windows.Input.Key.F1)
                {
                    HtmlHelpProvider.Instance.ShowHelp();
                }
            };
        }

        /// <summary>
        /// Creates the main view from the window, wires the shared and the program-specific view
        /// actions, and then initializes the window with the licence file state.
        /// </summary>
        private static void ViewsInitialization(string softwareName, string settingsLanguage, LicenseProvider licenseProvider)
        {
            var mainWindow = interactorUi as Views.MainWindow;
            var mainView = mainWindow?.CreateAndInitTheMainView();

            RegisterForAppIndependMainViewActions(mainView, Application.Current.MainWindow, softwareName, settingsLanguage,
                language =>
                {
                    UserSettingsProvider.SetValue("Language", language);
                    UserSettingsProvider.Save();
                });

            RegisterForAppDependMainViewActions(mainView);

            // Passes true only when the licence file check answers true.
            mainWindow?.Init(licenseProvider.IsLicenseFileExists() == true);
        }

        #endregion methods
    } // end of class
} // end of namespace
