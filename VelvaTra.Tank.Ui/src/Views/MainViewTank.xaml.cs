/*
 * Hosts the tank designer's main view. It routes the project-management panel's new, load, save,
 * save-as, print-preview and data-updated events to a TankInteractor that owns the current
 * project, and builds a fresh TankProjectEditView with a ProjectViewModel for every created or
 * loaded project. Results are recalculated through CalculationAndUpdateProjectResults whenever a
 * view-model property, an intermittent load cycle or the static load-schema image changes. A
 * DependendPropertiesProvider shared through the Prism container has its change events switched
 * off while a project is loaded or its view is rebuilt, and switched on again afterwards. The
 * control also registers itself as ITankMainUi, applies demo-version limits to each project and
 * shows demo notices.
 */
using Telvibex.Common;
using Telvibex.Common.Wpf.Applications;
using Telvibex.Common.Wpf.Applications.Provider;
using Telvibex.Common.Wpf.Applications.DataExchange;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismEvents;
using Telvibex.PrismServices;
using Telvibex.Common.Provider;
using VelvaTra.Tank.Domain;
using VelvaTra.Tank.Domain.BelastungData;
using VelvaTra.Tank.Prism;
using VelvaTra.Tank.Ui.Controls;
using VelvaTra.Tank.Ui.Interfaces;
using VelvaTra.Tank.Ui.PrintPreview;
using VelvaTra.Tank.Ui.Provider;
using VelvaTra.Tank.Ui.Shared;
using VelvaTra.Tank.Ui.Shared.DomainItems;
using VelvaTra.Tank.Ui.ViewModels;
using VelvaTra.Tank.Ui.Views.Intermittierend;
using VelvaTra.Tank.Ui.Views.Statisch;
using VelvaTra.Language.Properties;
using Prism.Events;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reflection;
using Telvibex.VelvaTra.Project;
using System.Windows.Controls.Primitives;
using Xceed.Wpf.Toolkit;
using MessageBox = System.Windows.MessageBox;
using DataFormats = System.Windows.DataFormats;

namespace VelvaTra.Tank.Ui.Views
{
    /// <summary>
    /// Interaction logic for MainViewTank.xaml
    /// </summary>
    public partial class MainViewTank : UserControl, ITankMainUi
    {
        #region Private Fields
            private readonly ILoggingService _loggingService;
            /// <summary>
            /// Owns the current project and performs creation, loading, saving and calculation. It
            /// is created before the constructor's try block and disposed only when the whole
            /// application exits.
            /// </summary>
            private TankInteractor _interactor;

            /// <summary>
            /// Resolved from the container. It reports demo notices through a message box, and
            /// ProjectViewInitializations uses it to reset project values against demo limits.
            /// </summary>
            private readonly TankDemoVersionProvider _tankDemoVersonProvider;
            private ICommand _cmdLoadProject;
            private ICommand _cmdSaveAsProject;
            private ICommand _cmdSaveProject;
            /// <summary>
            /// Created in PrismRegisterUiAndServices and shared through the container. Load and
            /// new-project flows dereference it, so it must exist before either runs.
            /// </summary>
            private DependendPropertiesProvider _dependendPropertiesProvider;
            /// <summary>
            /// Edit view of the current project. ProjectViewInitializations replaces it and places
            /// it into the editing tab.
            /// </summary>
            private TankProjectEditView _projectEditView;
        #endregion

        #region Public Properties

        /// <summary>
        /// Each command is created on first access and then reused, so every binding sees the same
        /// instance.
        /// </summary>
        public ICommand CmdLoadProject =>
                _cmdLoadProject
                    ?? (_cmdLoadProject = new RelayCommand(obj => CmdLoadProject_Execute(obj)));

        /// <summary>
        /// Save and save-as are only enabled once the interactor holds a project whose name is
        /// neither null nor empty.
        /// </summary>
        public ICommand CmdSaveAsProject =>
                _cmdSaveAsProject
                    ?? (_cmdSaveAsProject = new RelayCommand(obj => CmdSaveAsProject_Execute(obj),
                            obj => CmdSaveAsProject_CanExecute(obj)));

        public ICommand CmdSaveProject =>
                _cmdSaveProject
                    ?? (_cmdSaveProject = new RelayCommand(obj => CmdSaveProject_Execute(obj),
                            obj => CmdSaveProject_CanExecute(obj)));

        /// <summary>
        /// Filled in RegisterForMainUiActions so that it returns the interactor's current project.
        /// </summary>
        public Func<TankProject> OnGetProjectInstance { get; set; }

        /// <summary>
        /// Wired in RegisterForMainUiActions to trigger a full recalculation.
        /// </summary>
        public Action OnProjectPropertyChanged { get; set; }

        public string ProjectFilePath { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// The interactor exists even if anything inside the try block throws.
        /// PrismRegisterUiAndServices must run before any load or new-project flow, because those
        /// flows use _dependendPropertiesProvider.
        /// </summary>
        public MainViewTank()
        {
            _interactor = new TankInteractor();
            try
            {
                InitializeComponent();

               _loggingService =  PrismServiceManager.Instance.Resolve<ILoggingService>();

                var eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();
                // A license check switches the interactor's demo handling. A change to an
                // intermittent load cycle triggers a recalculation.
                eventAggregator?.GetEvent<LicenseCheckedEvent>()
                                .Subscribe(OnLicenseChecked);
                eventAggregator?.GetEvent<IntermittZyklusDataChangedEvent>()
                                .Subscribe(OnIntermittZyklusDataChangedEvent);

                RegisterForMainUiActions();
                _tankDemoVersonProvider = PrismServiceManager.Instance.Resolve<TankDemoVersionProvider>();
                _tankDemoVersonProvider.RegisterForOnDemoVersionInfo(info =>
                {
                    MessageBox.Show(info,
                           VelvaTra.Language.Properties.Resources.VelvaTra__DEMO_Version_,
                           MessageBoxButton.OK,
                           MessageBoxImage.Exclamation);
                });

                // Releases the interactor on application shutdown, not when this control unloads.
                System.Windows.Application.Current.Exit += (sender, args) =>
                {
                    _interactor?.Dispose();
                };

                PrismRegisterUiAndServices(this);

                TankUiHelper.Instance.Language = this.Language.IetfLanguageTag;

            }
            catch (Exception exception)
            {
                PrismServiceManager.Instance.Resolve<ILoggingService>()?.ErrorFormat(GetType(), "{0}", exception);
            }
        }

        #endregion

        #region ITankMainUi

        /// <summary>
        /// Clears the shown results first, so the edit view drops stale values. It then calculates
        /// from the interactor's live project reference and publishes the new results. Without an
        /// edit view, only the calculation runs.
        /// </summary>
        public void CalculationAndUpdateProjectResults()
        {
            _projectEditView?.SetAndNotifyChangedResults(null);

            DmiProject dmiProject = _interactor.GetDmiProjectReference();
            ProjectResults res = _interactor.Calculation(dmiProject);

            _projectEditView?.SetAndNotifyChangedResults(res);
        }

        public void PrintPreview(ProjectManagementBaseData baseData, TankProject project)
        {
            try
            {
                if (project == null)
                {
                    return;
                }
                // The preview works on a clone, so calculating and rendering it leaves the edited
                // project untouched. Results are computed for the clone's own ClonedDmiProject.
                PrintPreviewViewModel vm = new PrintPreviewViewModel(project.Clone(), baseData);
                ProjectResults prjRes = _interactor.Calculation(vm.ClonedDmiProject);
                vm.SetProjectResults(prjRes);
                PrintPreviewWindow window = new PrintPreviewWindow(this)
                {
                    Owner = System.Windows.Application.Current.MainWindow,
                    DataContext = vm
                };

                // The preview window is modal. Errors from building or showing the preview are
                // logged, not rethrown.
                window.ShowDialog();
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(this.GetType(), string.Concat(MethodBase.GetCurrentMethod()?.Name, ": ", e.Message));
            }
        }

        /// <summary>
        /// Called by the edit view whenever the static load-schema image is re-rendered. The PNG
        /// bytes are stored in the project through the interactor.
        /// </summary>
        public void UpdateProjectSchemaImageBytes(byte[] imageBytes)
        {
            _interactor.UpdateProjectSchemaImageBytes(imageBytes);
        }

        #endregion

        #region CommandExecutions


        private TankProject OnGetTankProjectInstance() => _interactor.GetProjectInstance();

        private void CmdLoadProject_Execute(object obj)
        {
            ProjectManagementViewTank.LoadProject();
        }

        private bool CmdSaveAsProject_CanExecute(object obj)
        {
            return !string.IsNullOrEmpty(_interactor.GetProjectInstance()?.Name);
        }

        private void CmdSaveAsProject_Execute(object obj)
        {
            ProjectManagementViewTank.SaveAsProject();
        }

        private bool CmdSaveProject_CanExecute(object obj)
        {
            return !string.IsNullOrEmpty(_interactor.GetProjectInstance()?.Name);
        }

        private void CmdSaveProject_Execute(object obj)
        {
            ProjectManagementViewTank.SaveProject();
        }

        #endregion



        #region Private Methods

        /// <summary>
        /// Detaches the old view model, disposes the edit view and empties the editing tab before
        /// hiding it. Because the method is async void, callers continue before the tab is hidden,
        /// and failures reach only the log.
        /// </summary>
        private async void DisposeAndRemoveProjectEditView()
        {
            try
            {
                UnRegisterForProjectViewModelPropertyChanges(_projectEditView?.DataContext as ProjectViewModel);
                _projectEditView?.Dispose();
                _projectEditView = null;
                TabItemProjectEditing.Content = null;

                await TabControlHelper.HideTheProjectEditTabItemAsync(TabItemProjectManagement?.Parent as MaterialTabControl, TabItemProjectManagement, TabItemProjectEditing);
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(this.GetType(), string.Concat(MethodBase.GetCurrentMethod()?.Name, ": ", e.Message));
            }
        }


        /// <summary>
        /// Load a previous saved project
        /// </summary>
        /// <param name="filePath"></param>
        private void LoadTheProject(string filePath)
        {
            try
            {
                string dataVersion = null;

                // Notifications are paused so the values being read in do not fire change
                // handlers. After a failed load they are switched back on below; otherwise
                // ProjectViewInitializations re-enables them.
                _dependendPropertiesProvider.EnablePropertyChangedEvents(false);
                // The callback shows an error box when the interactor rejects the file's content
                // or format. dataVersion receives the version reported for the loaded file.
                DmiProject dmiProject = _interactor?.LoadProject(filePath, out dataVersion, 
                        () => { MessageBox.Show(VelvaTra.Language.Properties.Resources.Die_Datei_enhält_ungültige_Daten_bzw__das_Datei_Format_ist_ungültig_, 
                            VelvaTra.Language.Properties.Resources.Fehler_beim_Laden, 
                            MessageBoxButton.OK, 
                            MessageBoxImage.Error);
                        });

                if (dmiProject == null)
                {
                    _dependendPropertiesProvider.EnablePropertyChangedEvents(true);
                    return;
                }

                // The file path and the project's Updated stamp are passed on so the management
                // panel can display them.
                ProjectViewInitializations(dmiProject, filePath, dmiProject?.Project.Updated, dataVersion);
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(this.GetType(), string.Concat(MethodBase.GetCurrentMethod()?.Name, ": ", e.Message));
            }
        }


        /// <summary>
        /// Hides the editing tab, then creates a project from the wizard's choices of load type,
        /// material and joint construction. It applies author and name, and builds the view with no
        /// file path and the current time as the update stamp.
        /// </summary>
        private async void NewProjectCreationWithViewDataUpdate(
                                bool statischeBelastung,
                                bool isotroperWerkstoff,
                                bool schweißOderKlebekonstruktion, 
                                string bearbeiter, string projectName)
        {
            try
            {
                await TabControlHelper.HideTheProjectEditTabItemAsync(TabItemProjectManagement?.Parent as MaterialTabControl, TabItemProjectManagement, TabItemProjectEditing);

                DmiProject dmiProject = _interactor.CreateNewProject(statischeBelastung, isotroperWerkstoff, schweißOderKlebekonstruktion);
                dmiProject.Project.Bearbeiter = bearbeiter;
                dmiProject.Project.Name = projectName;
                ProjectViewInitializations(dmiProject, null, DateTime.Now, null);
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(this.GetType(), string.Concat(MethodBase.GetCurrentMethod()?.Name, ": ", e.Message));
            }
        }

        private void OnIntermittZyklusDataChangedEvent(IntermittBelastungsZyklus zyklus)
        {
            CalculationAndUpdateProjectResults();
        }

        private void OnLicenseChecked(LicenseCheckedPayload payLoad)
        {
            _interactor.SetAsDemoVersion(payLoad.FullVersion);
        }

        /// <summary>
        /// Registers this control as ITankMainUi, plus a new DependendPropertiesProvider, in the
        /// container, so other components resolve these same instances.
        /// </summary>
        private void PrismRegisterUiAndServices(ITankMainUi ui)
        {
            PrismServiceManager.Instance.RegisterInstance(ui);
            _dependendPropertiesProvider = new DependendPropertiesProvider();
            PrismServiceManager.Instance.RegisterInstance<IDependendPropertiesProvider>(_dependendPropertiesProvider);
        }

        private void ProjectManagementView_OnLoadProjectClick(object sender, RoutedEventArgs e)
        {

            // The management view passes the chosen file path as the event's OriginalSource.
            string filePath = e?.OriginalSource as string;

            LoadTheProject(filePath);
        }

        private void ProjectManagementView_OnNewProjectClick(object sender, RoutedEventArgs e)
        {
            // Asks first because unsaved data is lost. No is the default button, and answering No
            // returns before the wizard opens.
            if (MessageBox.Show(Telvibex.Common.Language.Properties.Resources.Nicht_gespeicherte_Daten_gehen_verloren___,
                Telvibex.Common.Language.Properties.Resources.Neues_Projekt_erstellen,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question,
                MessageBoxResult.No) == MessageBoxResult.No)
            {
                return;
            }

            var window = new NewProjectWizardWindow();
            window.Owner = System.Windows.Application.Current.MainWindow;
            bool? result = window.ShowDialog();
            // Only a confirmed wizard (true) replaces the project. Cancel or close (false or null)
            // keeps the current one.
            if (result.HasValue && result.Value)
            {
                DisposeAndRemoveProjectEditView();
                NewProjectCreationWithViewDataUpdate(
                               window.StatischeBelastung,
                               window.IsotroperKunststoff,
                               window.IsSchweißOderKlebekonstruktion,
                               window.ProjektBearbeiter,
                               window.ProjektBezeichnung);
            }

        }


        private void ProjectManagementView_OnPrintPreviewProjectClick(object sender, RoutedEventArgs e)
        {
            ProjectManagementBaseData baseData;

            var project = _interactor.GetProjectInstance();

            // With no project loaded there is nothing to preview, so an information box is shown
            // instead.
            if (project == null)
            {
                MessageBox.Show(Telvibex.Common.Language.Properties.Resources.aktuell_keine_Vorschau_möglich,
                              Telvibex.Common.Language.Properties.Resources.Vorschau,
                              MessageBoxButton.OK,
                              MessageBoxImage.Information);
                return;
            }

            // Uses the base data carried in the event's Source when present. Otherwise it builds
            // the data from the current project, with the current time and the management view's
            // file path.
            if (e.Source is ProjectManagementBaseData)
            {
                baseData = e.Source as ProjectManagementBaseData;
            }
            else
            {
                baseData = new ProjectManagementBaseData();
                baseData.LetzteBearbeitung = DateTime.Now;
                baseData.Bearbeiter = project.Bearbeiter;
                baseData.Beschreibung =project.Beschreibung;
                baseData.Name = project.Name;
                baseData.FilePath = ProjectManagementViewTank.ProjectFilePath;
            }

            PrintPreview(baseData, project);
        }

        /// <summary>
        /// this is raised when a new name, bearbeiter or beschreibung is entered and a project is in the
        /// designer has to be updated
        /// </summary>
        private void ProjectManagementView_OnProjectDataUpdated(object sender, RoutedEventArgs e)
        {
            var baseData = e.Source as ProjectManagementBaseData;
            // Events that carry no base data are ignored.
            if (baseData == null)
            {
                return;
            }
            var project = _interactor.GetProjectInstance();
            

            // The name is compared before copying, so the tab header is rewritten only when the
            // name actually changed. Author and description are always copied.
            bool nameChanged = project.Name != baseData.Name;

            project.Name = baseData.Name;
            project.Bearbeiter = baseData.Bearbeiter;
            project.Beschreibung = baseData.Beschreibung;

            if (nameChanged)
            {
                UpdateTabItemHeaderText(baseData.Name);
            }
        }

        /// <summary>
        /// Saves through the interactor. A file that can't be written is reported, so the user is
        /// not left believing the project was saved.
        /// </summary>
        private void SaveUpdatedProjectManagementData(ProjectManagementBaseData data)
        {
            try
            {
                _interactor.SaveUpdatedProjectManagementData(data);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Telvibex.Common.Language.Properties.Resources.Hinweis, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ProjectManagementView_OnSaveAsProjectClick(object sender, RoutedEventArgs e)
        {
            // Refreshes the tab header from the event data and hands that data to the interactor.
            // A null payload leaves the header text empty.
            var baseData = e.OriginalSource as ProjectManagementBaseData;
            UpdateTabItemHeaderText(baseData?.Name);

            SaveUpdatedProjectManagementData(baseData);
        }

        private void ProjectManagementView_OnSaveProjectClick(object sender, RoutedEventArgs e)
        {
            ProjectManagementBaseData projectBaseData;

            // Without base data in the event, the data is rebuilt from the current project with
            // the current time. Unlike the preview path, no file path is set.
            if (e.OriginalSource is ProjectManagementBaseData)
            {
                projectBaseData = e.OriginalSource as ProjectManagementBaseData;
            }
            else
            {
                var project = _interactor.GetProjectInstance();
                projectBaseData = new ProjectManagementBaseData();
                projectBaseData.LetzteBearbeitung = DateTime.Now;
                projectBaseData.Bearbeiter = project.Bearbeiter;
                projectBaseData.Beschreibung = project.Beschreibung;
                projectBaseData.Name = project.Name;
            }

            UpdateTabItemHeaderText(projectBaseData?.Name);

            SaveUpdatedProjectManagementData(projectBaseData);
        }

        /// <summary>
        /// Rebuilds the whole editing tab for a project, in a fixed order. Notifications are paused
        /// and the old view model is detached. Intermittent load cycles are synced, and the view
        /// model goes into a fresh view whose presenters match the load type. Demo limits are
        /// applied and results are calculated once. The management panel is then updated, and only
        /// after that are notifications re-enabled.
        /// </summary>
        private void ProjectViewInitializations(DmiProject dmiProject, 
                                                string filePath, 
                                                DateTime? update, 
                                                string dataVersion)
        {
            _dependendPropertiesProvider.EnablePropertyChangedEvents(false);

            UnRegisterForProjectViewModelPropertyChanges(_projectEditView?.DataContext as ProjectViewModel);

            // Syncs the project's intermittent load cycles into the collection before the
            // ProjectViewModel is created from the project.
            dmiProject.SyncProjectBelastungsZyklenToMyCollection_Intermitt();


            _projectEditView?.Dispose();
            _projectEditView = new TankProjectEditView();
            var projectViewModel = new ProjectViewModel(dmiProject);
            // A project counts as static exactly when BelastungStatisch is set; otherwise the
            // intermittent views are used.
            bool statischeBelastung = dmiProject.BelastungStatisch != null;
            // The view model must be stored before CreateContentPresenters runs, because each
            // created sub-view takes it as its DataContext.
            _projectEditView.SetAndPrepareProjectViewModel(projectViewModel, statischeBelastung);

            _projectEditView.CreateContentPresenters(statischeBelastung);

            RegisterForProjectViewModelPropertyChanges(projectViewModel);
            projectViewModel.ResetOrientierungsWerte_NotifyAllDependendProperties();
            projectViewModel.SetExpanderRows(dmiProject.BelastungStatisch != null);

            projectViewModel.Init();

            _projectEditView.DataContext = projectViewModel;

            _projectEditView.SetInteractorUi(this);

            TabItemProjectEditing.Content = _projectEditView;

            // Runs before the first calculation, so the initial results already reflect any demo
            // limits.
            _tankDemoVersonProvider?.CheckAndResetAllProjectValuesAgainstDemoVersion(dmiProject);
            var project = dmiProject.Project;
            TextBlockHearderSubText.Text = project.Name;

            CalculationAndUpdateProjectResults();

            ProjectManagementViewTank.UpdateData(project.Name, project.Bearbeiter, project.Beschreibung, filePath, update, dataVersion);

            // Not awaited, so the tab switch proceeds asynchronously while notifications are
            // re-enabled below.
            TabControlHelper.ShowAndActivateTabItemAsync(TabItemProjectEditing,TabItemProjectManagement);

            _dependendPropertiesProvider.EnablePropertyChangedEvents(true);
        }

        /// <summary>
        /// Called once from the constructor. It attaches a recalculation to
        /// OnProjectPropertyChanged and makes OnGetProjectInstance return the interactor's current
        /// project.
        /// </summary>
        private void RegisterForMainUiActions()
        {
            OnProjectPropertyChanged -= () =>
            {
                return;
            };

            OnProjectPropertyChanged += () =>
            {
                CalculationAndUpdateProjectResults();
            };


            OnGetProjectInstance += () =>
            {
                return _interactor.GetProjectInstance();
            };

        }

        private void RegisterForProjectViewModelPropertyChanges(ProjectViewModel projectViewModel)
        {
            projectViewModel.PropertyChanged -= ProjectViewModel_PropertyChanged;
            projectViewModel.PropertyChanged += ProjectViewModel_PropertyChanged;
        }

        // Every view-model property change triggers a recalculation, except the three
        // result-display properties. The recalculation sets those itself, so reacting to them
        // would start another calculation in an endless loop.
        private void ProjectViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
                if (args.PropertyName != nameof(ProjectViewModel.ProjectResults)
                         && args.PropertyName != nameof(ProjectViewModel.ResultsHeaderTextBrush)
                         && args.PropertyName != nameof(ProjectViewModel.ResultsHeaderText))
                    CalculationAndUpdateProjectResults();
        }

        private void UnRegisterForProjectViewModelPropertyChanges(ProjectViewModel projectViewModel)
        {
            // Nothing is attached before the first project, so a null view model is simply
            // skipped.
            if (projectViewModel == null)
            {
                return;
            }
            projectViewModel.PropertyChanged -= ProjectViewModel_PropertyChanged;

        }

        private void UpdateTabItemHeaderText(string projectName)
        {
            TextBlockHearderSubText.Text = projectName;
        }

        #endregion
    }
}
