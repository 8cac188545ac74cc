/*
 * Hosts the application's main window: it builds the title-and-language view model, places a
 * MainView in its content presenter and collects developer logging values.
 * CreateAndInitTheMainView must run before Init, since Init and the scale handler use the stored
 * view. Every LoggingEvent published on the event aggregator goes to DevelopLoggingHelper, whose
 * list the results window of MainViewViewModel displays.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Input;
using Telvibex.Common.App.Interfaces;
using Telvibex.Common.App.Settings;
using Telvibex.Common.App.UI;
using Telvibex.Common.App.UI.ViewModels;
using Telvibex.Common.App.UI.Views;
using Telvibex.Common.Wpf.Applications.ItemViewModels;
using Telvibex.Common.Wpf.Applications.Provider;
using Telvibex.EventLogging;
using Telvibex.Interfaces;
using VelvaTra.NF.ViewModels;
using LoggingEvent = Telvibex.EventLogging.LoggingEvent;

namespace VelvaTra.NF.Views
{
    public partial class MainWindow : MainWindowBase, IValueLogging
    {
        private MainView _view;

        public MainWindow(string softwareName, Key[] helpKeys) : base(softwareName, helpKeys)
        {
            InitializeComponent();
            UiHelper.MergeWithMainWindowResourceDictionary(System.Windows.Application.Current.Resources);
            // The language comes from the stored user setting, so the title view model starts in
            // the last chosen language.
            _appIndependentViewModel = new MainWindowViewModel(softwareName, UserSettingsProvider.GetValue("Language"));
            RegisterForBaseViewModelActions(_appIndependentViewModel);
            DataContext = _appIndependentViewModel;
            // Subscribing in the constructor collects logging values from the window's creation,
            // before any results window is opened.
            EventAggregator.GetEvent<Telvibex.EventLogging.LoggingEvent>().Subscribe(OnLoggingValue);
        }

        public ObservableCollection<LoggingItemViewModel> ValueLoggingList => DevelopLoggingHelper.Instance.ValueLoggingList;

        public void OnLoggingValue(PayloadLogging payload)
        {
            // Adds a new entry or updates an existing one in the shared list that ValueLoggingList
            // exposes.
            DevelopLoggingHelper.Instance.AddOrUpdateLoggingValue(payload);
        }

        public MainView CreateAndInitTheMainView()
        {
            _view = new MainView();
            RegisterForCommonUiActions(_view);
            ContentPresenter.Content = _view;
            return _view;
        }

        public void Init(bool licenseActivated)
        {
            MainViewViewModel.Instance.Init(_softwareName, licenseActivated);
            // Replaces the view's self binding from its constructor with the singleton view model.
            _view.DataContext = MainViewViewModel.Instance;
            // Sets the status bar to scale 1, the same value the view model starts with.
            StatusBarView.ScaleFactor = 1;
        }

        private void RegisterForCommonUiActions(MainView view)
        {
            // Forwards the view's notice of whether scaling is possible to the status bar.
            view.OnScalingPossible += (possible) =>
                {
                    StatusBarView.ScalingPossible = possible;
                }
                ;
        }

        private void StatusBarView_OnScaleFactorChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // The cast yields null while the view's data context isn't a CommonAppMainViewModel,
            // as before Init runs.
            var viewModel = _view.DataContext as CommonAppMainViewModel;
            SetAndPublish_ScaleFactorChanged(viewModel, e);
        }
    }
}
