/*
 * Hosts the gear project screen as a management tab and an editing tab. Project commands and the
 * ProjectManagementView's routed events both end in ProjectViewModel.Instance, the shared project
 * state, or in ProjectManagementViewGear itself. The load and new-project handlers change the view
 * model first and then show and activate the editing tab. After a load, the management view is
 * refreshed with the loaded project's data. ProjectName is read again whenever the management view
 * reports an update.
 */
using Telvibex.Common.Wpf.Applications.DataExchange;
using Telvibex.Common.Wpf.Applications.Provider;
using Telvibex.Common.Wpf.Applications.Views;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismServices;
using VelvaTra.Gear.Ui.ViewModels;
using VelvaTra.Gear.Ui.Views.PrintPreview;
using System;
using System.Windows;
using System.Windows.Input;
using Telvibex.Common.App.UI.Views;
using Xceed.Wpf.Toolkit;
using Expander = System.Windows.Controls.Expander;

namespace VelvaTra.Gear.Ui.Views
{
    /// <summary>
    /// Interaction logic for MainViewGear.xaml
    /// </summary>
    public partial class MainViewGear
    {
        #region Private Fields  

        /// <summary>
        /// Command backing fields are created on the first read of the matching property and reused
        /// after that.
        /// </summary>
        private ICommand _cmdLoadProject;
        private ICommand _cmdNewProject;
        private ICommand _cmdPrintPreview;
        private ICommand _cmdSaveProject;
        private ICommand _cmdSaveProjectAs;
        /// <summary>
        /// Expand/collapse toggle for the edit view's expanders; it starts false, so the first
        /// click collapses them.
        /// </summary>
        private bool _allHaveToExpanded;

        #endregion Private Fields

        #region Constructors

        public MainViewGear()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                PrismServiceManager.Instance.Resolve<ILoggingService>()?.ErrorFormat(GetType(), "{0}", ex);
            }
        }
        #endregion Constructors

        #region Public Properties

        public ICommand CmdLoadProject
        {
            get
            {
                return _cmdLoadProject ?? (_cmdLoadProject = new RelayCommand(CmdLoadProject_Execute, CmdLoadProject_CanExecute));
            }
        }

        public ICommand CmdNewProject
        {
            get
            {
                return _cmdNewProject ?? (_cmdNewProject = new RelayCommand(CmdNewProject_Execute, CmdNewProject_CanExecute));
            }
        }
        public ICommand CmdPrintPreview
        {
            get
            {
                return _cmdPrintPreview ?? (_cmdPrintPreview = new RelayCommand(CmdPrintPreview_Execute));
            }
        }
        public ICommand CmdSaveProject
        {
            get
            {
                return _cmdSaveProject ?? (_cmdSaveProject = new RelayCommand(CmdSaveProject_Execute, CmdSaveProject_CanExecute));
            }
        }
        public ICommand CmdSaveProjectAs
        {
            get
            {
                return _cmdSaveProjectAs ?? (_cmdSaveProjectAs = new RelayCommand(CmdSaveProjectAs_Execute, CmdSaveProjectAs_CanExecute));
            }
        }
        public string ProjectFilePath { get; set; }

        public string ProjectName
        {
            // Null when the management view or its base data is missing.
            get { return ProjectManagementViewGear?.GetProjectBaseData()?.Name; }
        }

        #endregion Public Properties

        #region Private Methods
        private bool CmdLoadProject_CanExecute(object obj)
        {
            return true;
        }

        private void CmdLoadProject_Execute(object obj)
        {
            ProjectManagementViewGear.LoadProject();
        }

        private bool CmdNewProject_CanExecute(object obj)
        {
            return true;
        }

        private void CmdNewProject_Execute(object obj)
        {
            ProjectManagementViewGear.NewProject();
        }
        private void CmdPrintPreview_Execute(object obj)
        {
            // Builds the preview from the management view's current base data and shows it modally
            // over the main window; unlike the routed print-preview event, this path does not go
            // through ProjectViewModel.
            var printPreviewViewModel = new PrintPreviewViewModel(ProjectManagementViewGear.GetProjectBaseData());
            var printPreviewWindow = new PrintPreviewWindow
            {
                Owner = Application.Current.MainWindow,
                DataContext = printPreviewViewModel
            };
            printPreviewWindow.ShowDialog();
        }

        private bool CmdSaveProject_CanExecute(object obj)
        {
            // Saving is allowed only when the shared project exists and has a non-empty name; Save
            // As below uses the same rule.
            return !String.IsNullOrEmpty(ProjectViewModel.Instance.Project?.Name);
        }

        private void CmdSaveProject_Execute(object obj)
        {
            ProjectManagementViewGear.SaveProject();
        }

        private bool CmdSaveProjectAs_CanExecute(object obj)
        {
            return !String.IsNullOrEmpty(ProjectViewModel.Instance.Project?.Name);
        }

        private void CmdSaveProjectAs_Execute(object obj)
        {
            ProjectManagementViewGear.SaveAsProject();
        }

        private void Expand_OnClick(object sender, RoutedEventArgs e)
        {
            // Switches to the editing tab (index 1) first. The current flag is applied to every
            // Expander child and then inverted: the first click sets IsExpanded false and the flag
            // becomes true, and the second click expands all and the flag returns to false.
            // Children that are not Expanders, such as the results tab control, are skipped.
            MaterialTabControlGearProject.SelectedIndex = 1;

            foreach (var con in ProjectEditView.Childs)
            {
                if (con is Expander)
                {
                    (con as Expander).IsExpanded = _allHaveToExpanded;
                }
            }

            _allHaveToExpanded = !_allHaveToExpanded;
        }

        private void ProjectManagementView_OnLoadProjectClick(object sender, RoutedEventArgs e)
        {
            // The file path travels in OriginalSource; anything that is not a string yields null,
            // which is passed to LoadProjectExecute unchanged.
            var filePath = e?.OriginalSource as string;
            ProjectViewModel.Instance.LoadProjectExecute(filePath);
            // Read after loading so the refresh below shows the loaded project; a null project
            // gives null fields.
            var project = ProjectViewModel.Instance.Project;
            TabControlHelper.ShowAndActivateTabItemAsync(TabItemProjectEditing, TabItemProjectManagement);
            ProjectManagementViewGear.UpdateData(project?.Name, project?.Bearbeiter, project?.Beschreibung, filePath, project?.LetzteBearbeitung, ProjectViewModel.Instance.DataVersion);
        }

        private async void ProjectManagementView_OnNewProjectClick(object sender, RoutedEventArgs e)
        {
            // The editing tab is hidden, and that step is awaited, before NewProjectExecute runs;
            // afterwards the tab is shown and activated again for the new project.
            await TabControlHelper.HideTheProjectEditTabItemAsync((TabItemProjectManagement.Parent as MaterialTabControl), TabItemProjectManagement, TabItemProjectEditing);

            ProjectViewModel.Instance.NewProjectExecute();

            TabControlHelper.ShowAndActivateTabItemAsync(TabItemProjectEditing, TabItemProjectManagement);
        }

        private void ProjectManagementView_OnPrintPreviewProjectClick(object sender, RoutedEventArgs e)
        {
            // Project data arrives in Source; any other type yields null for PrintPreview.
            var projectData = e.Source as ProjectManagementBaseData;
            ProjectViewModel.Instance.PrintPreview(projectData);
        }

        private void ProjectManagementView_OnProjectDataUpdated(object sender, RoutedEventArgs e)
        {
            // Raises change notification so bindings to ProjectName read it again from the
            // management view.
            OnPropertyChanged("ProjectName");
        }

        private void ProjectManagementView_OnSaveAsProjectClick(object sender, RoutedEventArgs e)
        {
            ProjectViewModel.Instance.SaveProjectAsExecute(e);
        }

        private void ProjectManagementView_OnSaveProjectClick(object sender, RoutedEventArgs e)
        {
            // Also reached from the top IconButton in the XAML, which uses this handler for its
            // Click.
            ProjectViewModel.Instance.SaveProjectExecute(e);
        }
        #endregion Private Methods

    }
}
