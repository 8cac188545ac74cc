/*
 * Handles the main view's menu clicks: module entries switch the tab control by index, calculation
 * entries open windows held by a calculation-modules interactor, and the options entry runs a
 * settings dialog. The interactor is built once, from the demo-version flag and the data service
 * resolved through the Prism service manager, and all calculation windows go through it. Accepted
 * settings are written to user settings, saved and then announced through a SettingsChanged event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telvibex.Common.App.UI.Views;
using Telvibex.LoggingService;
using Telvibex.VelvaTra.Prism;
using Telvibex.PrismServices;
using VelvaTra.CalculationModules.Wpf;
using VelvaTra.DataService;
using VelvaTra.NF.Provider;
using VelvaTra.NF.ViewModels;
using UserSettingsProvider = Telvibex.Common.App.Settings.UserSettingsProvider;

namespace VelvaTra.NF.Views
{
    public partial class MainView : MainViewBase
    {
        /// <summary>
        /// Created on first use of a calculation menu entry and kept for the view's lifetime, so
        /// each calculation window is built once and reused.
        /// </summary>
        private CalcModulesInteractor _calcModulesInteractor;

        public MainView()
        {
            try
            {
                InitializeComponent();
                // Binds the view to itself; MainWindow.Init later replaces this with the shared
                // MainViewViewModel instance.
                DataContext = this;
            }
            catch (Exception exception)
            {
                PrismServiceManager.Instance.Resolve<ILoggingService>()?.ErrorFormat(GetType(), "{0}", exception);
            }
        }

        private void Behälterberechnung_OnClick(object sender, RoutedEventArgs e)
        {
            MainTabControl.SelectedIndex = 2;
        }

        private void BerechnungEModule_OnClick(object sender, RoutedEventArgs e)
        {
            CreateCalcModulesInteractorIfNecessary();
            _calcModulesInteractor.ShowEModuleWindow();
        }

        private void BerechnungZulässigeDehnung_OnClick(object sender, RoutedEventArgs e)
        {
            CreateCalcModulesInteractorIfNecessary();
            _calcModulesInteractor.ShowZulässigeDehnungWindow();
        }

        private void CreateCalcModulesInteractorIfNecessary()
        {
            var versionProvider = PrismServiceManager.Instance.Resolve<SoftwareVersionProvider>();
            var dataService = PrismServiceManager.Instance.Resolve<DataServiceVelvaTra>();
            // The null check means the demo flag and data service are used only on the first call,
            // so the interactor keeps them for its whole life.
            if (_calcModulesInteractor == null)
            {
                _calcModulesInteractor = new CalcModulesInteractor(versionProvider.IsDemoVersion, dataService);
                // Creating the module windows here, once, means every later Show call works on
                // these same windows, owned by the application's main window.
                _calcModulesInteractor.CreateModuleWindows(Application.Current.MainWindow);
            }
        }

        private void Handelsprodukte_OnClick(object sender, RoutedEventArgs e)
        {
            MainTabControl.SelectedIndex = 3;
        }

        private void MMenuSettings_OnOptionsClick(object sender, RoutedEventArgs e)
        {
            var settingsWindow = new SettingsWindow();
            var settingsViewModel = new SettingsViewModel(settingsWindow);
            settingsWindow.Owner = Application.Current.MainWindow;
            settingsWindow.DataContext = settingsViewModel;
            // ShowDialog returns true when the view model's accept command closes the window with
            // true; cancelling or closing the window any other way leaves the stored folders
            // untouched.
            if (settingsWindow.ShowDialog() == true)
            {
                UserSettingsProvider.SetValue<string>("Folder.EigeneKunststoffe", settingsViewModel.AblageVerzeichnisEigeneKunststoffe);
                UserSettingsProvider.SetValue<string>("Folder.ProjectFile", settingsViewModel.AblageVerzeichnisProjectFiles);
                UserSettingsProvider.Save();
                // Published after Save, so subscribers that read the settings get the new folders;
                // the null-conditional skips publishing when no event is returned.
                EventAggregator.GetEvent<SettingsChanged>()?.Publish();
            }
        }

        private void Schnappverbindungen_OnClick(object sender, RoutedEventArgs e)
        {
            MainTabControl.SelectedIndex = 0;
        }

        private void Zahnradberechnung_OnClick(object sender, RoutedEventArgs e)
        {
            MainTabControl.SelectedIndex = 1;
        }

        private void WaermeeindringzahlBerechnung_OnClick(object sender, RoutedEventArgs e)
        {
            CreateCalcModulesInteractorIfNecessary();
            _calcModulesInteractor.ShowWärmeeindringzahlWindow();
        }
    }
}
