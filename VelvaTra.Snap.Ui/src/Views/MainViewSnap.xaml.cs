/*
 * Hosts the main snap-fit screen: a menu and a project-management tab drive new, load, save and
 * print-preview actions, and a second tab shows the project editor once a project exists. All
 * project state lives in one SnapInteractor; this view forwards user actions to it, has it
 * recalculate, and publishes results and data changes through Prism events. The ISnapMainUi
 * delegate properties stay null until a LicenseCheckedEvent arrives and RegisterForMainUiActions
 * wires them. The view registers itself in the Prism container so other views can reach it as
 * ISnapMainUi. The picture lists for spring, latch and cross-section types are built from the
 * image-path mapping methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telvibex.Common.App.UI.Views;
using Telvibex.Common.Wpf.Applications.DataExchange;
using Telvibex.Common.Wpf.Applications.Provider;
using Telvibex.Common.Wpf.Applications.Views;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismEvents;
using Telvibex.PrismServices;
using VelvaTra.Language.Properties;
using VelvaTra.Shared.Common;
using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Domain.Calculations;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Ui.Interfaces;
using VelvaTra.Snap.Ui.Provider;
using VelvaTra.Snap.Ui.UiDomain;
using VelvaTra.Snap.Ui.ViewModels;
using VelvaTra.Snap.Ui.Views.Wizard;
using Prism.Events;
using Xceed.Wpf.Toolkit;
using CommonResources = Telvibex.Common.Language.Properties.Resources;
using MessageBox = System.Windows.MessageBox;
using SnapProject = VelvaTra.Snap.Domain.SnapProject;

namespace VelvaTra.Snap.Ui.Views
{
    /// <summary>
    /// Interaction logic for MainViewSnap.xaml
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public partial class MainViewSnap : UserControlBase, ISnapMainUi
    {
        /// <summary>
        /// Resolved from the Prism container in the constructor. If it is null, no licence
        /// subscription is made and the UI delegates are never wired.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Checks project values against demo-version limits. See CheckAllDemoVersionValues.
        /// </summary>
        private readonly SnapDemoVersionProvider _snapDemoVersonProvider;
        /// <summary>
        /// Command backing fields, created lazily on first read so bindings always get the same
        /// instance.
        /// </summary>
        private ICommand _cmdLoadProject;
        private ICommand _cmdNewProject;
        private ICommand _cmdSaveAsProject;
        private ICommand _cmdSaveProject;
        private ICommand _cmdSelectAnotherRastelement;
        /// <summary>
        /// Created on the first successful new or load and reused afterwards. Each later project
        /// only replaces its child views.
        /// </summary>
        private ProjectEditView _projectEditView;

        public MainViewSnap()
        {
            // Created before the try block, so the interactor exists even if the rest of the setup
            // throws.
            _interactor = new SnapInteractor();


            try
            {
                this.InitializeComponent();

                this.MainMenu.DataContext = this; //für die commands

                _eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();
                // OnLicenseChecked wires the UI delegates and computes the first results, so
                // nothing is calculated before the licence check has been published.
                _eventAggregator?.GetEvent<LicenseCheckedEvent>()
                    .Subscribe(OnLicenseChecked);

                _snapDemoVersonProvider = PrismServiceManager.Instance.Resolve<SnapDemoVersionProvider>();


                // Disposes the interactor when the application exits; it lives as long as the
                // application.
                Application.Current.Exit += (sender, args) => { _interactor?.Dispose(); };

                //somit kann man das Instanz der MainWindowSnap von anderen Klassen aus ansprechen
                PrismServiceManager.Instance.RegisterInstance((ISnapMainUi)this);

                // Hands the control's IETF language tag (for example "de-DE") to the shared
                // helper.
                SnapUiHelper.Instance.Language = this.Language.IetfLanguageTag;
            }
            catch (Exception e)
            {
                PrismServiceManager.Instance.Resolve<ILoggingService>()?.ErrorFormat(GetType(), "{0}", e);
            }
        }

        #region ISnapMainUi

        /// <summary>
        /// The delegates in this region are assigned in RegisterForMainUiActions and are null until
        /// the licence check has run.
        /// </summary>
        public Func<CalculationParameters> OnGetCalculationsInstance { get; set; }

        public Func<WulstRaste, Result> OnGetFügeBzwLösewinkel { get; set; }

        public Func<SnapProject> OnGetProjectInstance { get; set; }

        public Func<ETypeOfFederElement?, List<QuerschnittImageItem>> OnGetQuerschnittImages { get; set; }

        public Func<List<RastElementImageItem>> OnGetRastelementImages { get; set; }

        public Func<List<FederElementImageItem>> OnGetSnapImages { get; set; }

        /// <summary>
        /// Maps a spring-element type to a picture path relative to the image resources, grouped by
        /// family folder. A type without a picture returns null, which callers treat as "do not
        /// offer". The method always sets inArbeit to false.
        /// </summary>
        public string GetImageResourceFileName(ETypeOfFederElement typeOfSchnappverbindung, out bool inArbeit)
        {
            inArbeit = false;

            try
            {
                switch (typeOfSchnappverbindung)
                {
                    case ETypeOfFederElement.ZweiseitigeTorsionsfeder:
                        return @"Torsionsfeder/ZweiseitigeTorsionsfeder.png";

                    case ETypeOfFederElement.EinseitigeTorsionsfeder:
                        return @"Torsionsfeder/EinseitigeTorsionsfeder.png";

                    case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße:
                        return @"Biegefeder/Biegefeder_GleichbleibendeQuerschnittsmaße.png";

                    case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareHöhenabnahme:
                        return @"Biegefeder/Biegefeder_GleichbleibendeQuerschnittsgestalt_LineareHöhenabnahme.png";

                    case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_90GradAbgewinkelt:
                        return @"Biegefeder/Biegefeder_GleichbleibendeQuerschnittsmaße_90GradAbgewinkelt.png";

                    case ETypeOfFederElement.KugelGeschlossen:
                        return @"KugelSnap/KugelSnap.png";

                    case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme:
                        return @"Biegefeder/Biegefeder_GleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme.png";

                    case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_MitGleichenAbsätzen:
                        return @"Biegefeder/Biegefeder_gleichbleibendeQuerschnittsgestalt_MitGleichenAbsätzen.png";

                    case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_Gekrümmt:
                        return @"Biegefeder/Biegefeder_gleichbleibendeQuerschnittsmaße_Gekrümmt.png";

                    case ETypeOfFederElement.Zylinderschnappverbindung_geschlitzt:
                        return @"ZylinderSnap/Zylinderschnappverbindung_geschlitzt.png";

                    case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmInnenteil:
                        return @"ZylinderSnap/Geschlossen_RastelementAmInnenteil.png";

                    case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmAussenteil:
                        return @"ZylinderSnap/Geschlossen_RastelementAmAußenteil.png";

                    default:
                        return null;
                }
            }
            catch (Exception e)
            {
                // ignored
            }

            return null;
        }

        /// <summary>
        /// Latch-type counterpart of the overload above. A value without a case falls out of the
        /// switch and returns null.
        /// </summary>
        public string GetImageResourceFileName(ETypeOfRastelement typeOfRastelement)
        {
            try
            {
                switch (typeOfRastelement)
                {
                    case ETypeOfRastelement.Trapezraste:
                        return @"Rastelemente/Trapezraste.png";

                    case ETypeOfRastelement.Dreiecksraste:
                        return @"Rastelemente/Dreiecksraste.png";

                    case ETypeOfRastelement.Rasthaken:
                        return @"Rastelemente/Rasthaken.png";

                    case ETypeOfRastelement.Wulstraste:
                        return @"Rastelemente/Wulstraste.png";

                    case ETypeOfRastelement.ZylinderUndKugelraste:
                        return @"Rastelemente/ZylinderUndKugelraste.png";
                }
            }

            // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception e)
            {
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Sole owner of the project, the calculation parameters and the results. Every command and
        /// delegate reads its state from here.
        /// </summary>
        private SnapInteractor _interactor;

        /// <summary>
        /// Set from outside this class. Used here only as the file path in the print-preview
        /// fallback.
        /// </summary>
        public string ProjectFilePath { get; set; }
        /// <summary>
        /// Receives the project and an invalid-inputs text. It triggers a full recalculation;
        /// LoadTheProject passes null for the text.
        /// </summary>
        public Action<SnapProject, string> OnProjectPropertyChanged { get; set; }
        public Action<EModulInputs> OnUpdateEModulZulDehnungInputsChanged { get; set; }
        public Action<QuerschnittBase> OnUpdateQuerschnitt { get; set; }
        public Action<ETypeOfRastelement> OnUpdateRastelement { get; set; }
        public Action<ReibwertInputs> OnUpdateReibwertInputsChanged { get; set; }
        public Action<ZulässigeDehnungInputs> OnUpdateZulässigeDehungInputsChanged { get; set; }

        public ICommand CmdLoadProject
        {
            get { return _cmdLoadProject ?? (_cmdLoadProject = new RelayCommand(CmdLoadProject_Execute)); }
        }

        public ICommand CmdNewProject
        {
            get { return _cmdNewProject ?? (_cmdNewProject = new RelayCommand(CmdNewProject_Execute)); }
        }

        public ICommand CmdSaveAsProject
        {
            get
            {
                // Save and save-as are enabled only while the current project has a non-empty
                // name.
                return _cmdSaveAsProject ?? (_cmdSaveAsProject =
                    new RelayCommand(CmdSaveAsProject_Execute, CmdSaveAsProject_CanExecute));
            }
        }

        public ICommand CmdSaveProject
        {
            get
            {
                return _cmdSaveProject ?? (_cmdSaveProject =
                    new RelayCommand(CmdSaveProject_Execute, CmdSaveProject_CanExecute));
            }
        }

        public ICommand CmdSelectAnotherRastelement
        {
            get
            {
                // Execute does nothing. The actual selection runs in
                // SelectAnotherRastElement_OnClick, also attached to the menu item, so this
                // command only controls whether the item is enabled.
                return _cmdSelectAnotherRastelement ?? (_cmdSelectAnotherRastelement =
                    new RelayCommand(obj => { }, CmdSelectAnotherRastelement_CanExecute));
            }
        }

        /// <summary>
        /// Returns the provider's verdict on the whole project. For each limit it reports, the
        /// callback shows a warning box. If the warning concerns the cross-section, the callback
        /// also removes the cross-section from the spring element before the next check.
        /// </summary>
        private bool CheckAllDemoVersionValues(SnapProject project, ETypeOfQuerschnitt? typeOfQuerschnitt)
        {
            return _snapDemoVersonProvider.CheckAllProjectValuesAgainstDemoVersion(project,
                typeOfQuerschnitt,
                (info, kontextQuerschnitt) =>
                {
                    MessageBox.Show(info, CommonResources.DemoVersion, MessageBoxButton.OK, MessageBoxImage.Warning);

                    if (kontextQuerschnitt)
                    {
                        project.FederElement.UnAssignQuerschnitt();
                    }
                });
        }

        private void CmdLoadProject_Execute(object obj) { ProjectManagementViewSnap.LoadProject(); }

        private void CmdNewProject_Execute(object obj) { ProjectManagementViewSnap.NewProject(); }

        private bool CmdSaveAsProject_CanExecute(object obj)
        {
            // A missing project yields a null name, so the command is disabled rather than
            // throwing.
            return !string.IsNullOrEmpty(_interactor.GetProjectInstance()?.Name);
        }

        private void CmdSaveAsProject_Execute(object obj) { ProjectManagementViewSnap.SaveAsProject(); }

        private bool CmdSaveProject_CanExecute(object obj)
        {
            var project = _interactor.GetProjectInstance();
            return !string.IsNullOrEmpty(project?.Name);
        }

        private void CmdSaveProject_Execute(object obj) { ProjectManagementViewSnap.SaveProject(); }

        private bool CmdSelectAnotherRastelement_CanExecute(object obj)
        {
            // Disabled only when the spring element is exactly KugelGeschlossen; the type is
            // compared with != rather than "is", so derived types stay enabled. With no project or
            // no spring element, the comparison is null != type and the item stays enabled.
            return _interactor.GetProjectInstance()
                ?.FederElement?.GetType() != typeof(KugelGeschlossen);
        }

        /// <summary>
        /// Lazily builds the edit view and initialises it with this view as its ISnapMainUi.
        /// </summary>
        private void CreateProjectEditViewInstanceIfNecessary()
        {
            if (_projectEditView != null)
            {
                return;
            }


            _projectEditView = new ProjectEditView();
            _projectEditView.Init(this);
        }

        /// <summary>
        /// Loads a project file through the interactor. The callback shows an error box when the
        /// file content or format is invalid. A null result stops here, leaving the current tabs
        /// unchanged.
        /// </summary>
        private void LoadTheProject(string filePath)
        {
            string info = null;
            var project = _interactor?.LoadProject(filePath,
                out info,
                () =>
                {
                    MessageBox.Show(VelvaTra.Language.Properties.Resources.Die_Datei_enhält_ungültige_Daten_bzw__das_Datei_Format_ist_ungültig_,
                        VelvaTra.Language.Properties.Resources.Fehler_beim_Laden,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
                });

            if (project == null)
            {
                return;
            }

            // The latch menu only makes sense with an open project, so it is revealed only after a
            // successful load.
            this.MenuItemRastelement.Visibility = Visibility.Visible;

            CreateProjectEditViewInstanceIfNecessary();

            // The child views must be built for the new project before the tab shows it.
            _projectEditView.CreateAndAssignTheProjectViews(project);

            this.TabItemProjectEditing.Content = _projectEditView;

            TabControlHelper.ShowAndActivateTabItemAsync(this.TabItemProjectEditing, this.TabItemProjectManagement);
            this.TextBlockHearderSubText.Text = project.Name;

            // The demo check runs after the views exist, so the reset event published on failure
            // reaches subscribers that are already bound to this project.
            if (!CheckAllDemoVersionValues(project, project.FederElement?.GetAssignedQuerschnitt()?.TypeOfQuerschnitt))
            {
                _eventAggregator.GetEvent<Snap.Prism.ResetDataWeilDemoVersionEvent>()
                    .Publish(this);
            }

            // A null invalid-inputs text triggers a full recalculation and publishes the results.
            // This does nothing if the licence check has not yet wired the delegate.
            OnProjectPropertyChanged?.Invoke(project, null);

            // Refreshes the project-management panel with the stored metadata, the path and the
            // load info text from the interactor.
            ProjectManagementViewSnap.UpdateData(project.Name,
                project.Bearbeiter,
                project.Beschreibung,
                filePath,
                project.Updated,
                info);
        }

        /// <summary>
        /// The edit tab is hidden first, so cancelling the wizard leaves no stale project visible.
        /// After a cancel the latch menu is also collapsed.
        /// </summary>
        private async void NewProject()
        {
            // tabPages ausblenden
            await TabControlHelper.HideTheProjectEditTabItemAsync(TabItemProjectManagement.Parent as MaterialTabControl,
                this.TabItemProjectManagement,
                this.TabItemProjectEditing);

            var nPWW = new NewProjectWizardWindow();
            var nPWVM = new NewProjectWizardViewModel();
            nPWW.DataContext = nPWVM;
            nPWW.Owner = Application.Current.MainWindow; // muss gesetzt werden! da ansonsten der ViewFactory.. nicht funktioniert: es gibt zwar ein Owner ist aber NICHT die MainWindow

            var showDialog = nPWW.ShowDialog();
            if (showDialog == true)
            {
                // The project handed to the interactor is the clone, not the wizard view model's
                // instance.
                var neuProject = nPWVM.SnapProject.Clone();
                neuProject.FederElement.CheckAndUpdateWerkstoffReferences(false);
                _interactor.CreateNewProject(neuProject);
                CreateProjectEditViewInstanceIfNecessary();
                this.TabItemProjectEditing.Content = _projectEditView;
                _projectEditView?.CreateAndAssignTheProjectViews(neuProject);
                TabControlHelper.ShowAndActivateTabItemAsync(this.TabItemProjectEditing,
                    this.TabItemProjectManagement);

                // A new project has no file path yet, and its last-edit date is the current time.
                ProjectManagementViewSnap.UpdateData(neuProject.Name,
                    neuProject.Bearbeiter,
                    neuProject.Beschreibung,
                    null,
                    DateTime.Now,
                    null);
            }

            this.MenuItemRastelement.Visibility = showDialog == true ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Runs on each licence-check event. It stores the licence state, wires the UI delegates,
        /// makes sure a project exists, initialises the shared ProjectViewModel and publishes the
        /// first calculation results.
        /// </summary>
        private void OnLicenseChecked(LicenseCheckedPayload payLoad)
        {
            _interactor.SetAsDemoVersion(payLoad.FullVersion);
            // The delegates are combined with +=, so every call adds another copy of each handler.
            // A Func delegate with several handlers returns the result of the last one.
            RegisterForMainUiActions();

            var project = _interactor.GetProjectInstance();

            if (project == null)
            {
                project = _interactor.CreateProjectInstance();
            }

            ProjectViewModel.Instance.Init(this, project);
            var results = _interactor.SetProject_ExecuteCalculation(project);

            PublishResults(project, results);
        }

        private void ProjectManagementView_OnLoadProjectClick(object sender, RoutedEventArgs e)
        {
            // The project-management view passes the chosen file path as the event's
            // OriginalSource. Any other source gives null.
            var filePath = e?.OriginalSource as string;
            LoadTheProject(filePath);
        }

        private void ProjectManagementView_OnNewProjectClick(object sender, RoutedEventArgs e) { NewProject(); }

        /// <summary>
        /// Print preview uses the event's Source. Without project data it builds the data from the
        /// current project, always stamped with the current time, and uses ProjectFilePath.
        /// </summary>
        private void ProjectManagementView_OnPrintPreviewProjectClick(object sender, RoutedEventArgs e)
        {
            ProjectManagementBaseData pmbd;

            if (e.Source is ProjectManagementBaseData data)
            {
                pmbd = data;
            }
            else
            {
                var project = _interactor.GetProjectInstance();

                pmbd = new ProjectManagementBaseData();
                pmbd.LetzteBearbeitung = DateTime.Now; //Datum wird immer auf AKTUELL gesetzt
                pmbd.Bearbeiter = project.Bearbeiter;
                pmbd.Beschreibung = project.Beschreibung;
                pmbd.Name = project.Name;
                pmbd.FilePath = ProjectFilePath;
            }

            ProjectViewModel.Instance.PrintPreview(pmbd);
        }

        /// <summary>
        /// Copies the name, editor and description edited in the management panel into the live
        /// project and mirrors the name in the edit tab header. Events without data are ignored.
        /// </summary>
        private void ProjectManagementView_OnProjectDataUpdated(object sender, RoutedEventArgs e)
        {
            var pmbd = e.Source as ProjectManagementBaseData;

            if (pmbd == null)
            {
                return;
            }

            var project = _interactor.GetProjectInstance();

            project.Name = pmbd.Name;
            project.Bearbeiter = pmbd.Bearbeiter;
            project.Beschreibung = pmbd.Beschreibung;

            UpdateTabItemHeaderText(pmbd.Name);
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
            // A source that is not ProjectManagementBaseData yields null, which is passed on
            // unchanged to the header and the interactor.
            var pmbd = e.OriginalSource as ProjectManagementBaseData;
            UpdateTabItemHeaderText(pmbd?.Name);
            SaveUpdatedProjectManagementData(pmbd);
        }

        /// <summary>
        /// Also handles the top-bar Speichern button. There the OriginalSource is the button, so
        /// the else branch builds the data from the current project. That data carries no file
        /// path.
        /// </summary>
        private void ProjectManagementView_OnSaveProjectClick(object sender, RoutedEventArgs e)
        {
            ProjectManagementBaseData pmbd;

            if (e.OriginalSource is ProjectManagementBaseData data)
            {
                pmbd = data;
            }
            else
            {
                var project = _interactor.GetProjectInstance();

                pmbd = new ProjectManagementBaseData();
                pmbd.LetzteBearbeitung = DateTime.Now;
                pmbd.Bearbeiter = project.Bearbeiter;
                pmbd.Beschreibung = project.Beschreibung;
                pmbd.Name = project.Name;
            }

            UpdateTabItemHeaderText(pmbd?.Name);
            SaveUpdatedProjectManagementData(pmbd);
        }

        /// <summary>
        /// Wraps the project and its results in one exchange object, so result views always receive
        /// results together with the project they belong to.
        /// </summary>
        private void PublishResults(SnapProject project, List<Result> results)
        {
            _eventAggregator.GetEvent<Snap.Prism.ResultsUpdateEvent>()
                ?.Publish(new Domain.DataExchange.Dex_Project2Results { SnapProject = project, Results = results });
        }

        private void RegisterForMainUiActions()
        {
            // Enumerates every ETypeOfFederElement name and keeps only types that have a picture.
            // For example, ZylinderverbindungGeschlitzt becomes an item with
            // ZylinderSnap/Zylinderschnappverbindung_geschlitzt.png.
            this.OnGetSnapImages += () =>
            {
                var results = new List<FederElementImageItem>();

                foreach (var type in Enum.GetNames(typeof(ETypeOfFederElement)))
                {
                    var typeOFSchnappverbindung = (ETypeOfFederElement)Enum.Parse(typeof(ETypeOfFederElement), type);

                    var resourceFileName = GetImageResourceFileName(typeOFSchnappverbindung, out var inArbeit);

                    if (resourceFileName == null) { continue; }

                    results.Add(new FederElementImageItem(typeOFSchnappverbindung, resourceFileName, inArbeit));
                }

                // OrderBy is stable and false sorts before true, so finished types come first and
                // keep their enum order. Here inArbeit is always false, so the order stays
                // unchanged.
                results = results.OrderBy(m => m.InArbeit).ToList();
                return results;
            };

            OnGetRastelementImages += () =>
            {
                var results = new List<RastElementImageItem>();

                foreach (var type in Enum.GetNames(typeof(ETypeOfRastelement)))
                {
                    var typeOfRastelement = (ETypeOfRastelement)Enum.Parse(typeof(ETypeOfRastelement), type);

                    var resourceFileName = GetImageResourceFileName(typeOfRastelement);

                    if (resourceFileName == null) { continue; }

                    results.Add(new RastElementImageItem(typeOfRastelement, resourceFileName));
                }

                return results;
            };

            // The picture for a cross-section depends on the spring type passed in. Combinations
            // the helper maps to null are left out.
            OnGetQuerschnittImages += (typeOfFederElement) =>
            {
                var results = new List<QuerschnittImageItem>();

                foreach (var type in Enum.GetNames(typeof(ETypeOfQuerschnitt)))
                {
                    var typeOfQuerschnitt = (ETypeOfQuerschnitt)Enum.Parse(typeof(ETypeOfQuerschnitt), type);

                    var resourceFileName = SnapUiHelper.GetImageResourceFileName(typeOfFederElement, typeOfQuerschnitt);

                    if (resourceFileName == null) { continue; }

                    results.Add(new QuerschnittImageItem(typeOfQuerschnitt, resourceFileName));
                }

                return results;
            };


            // Recalculate with the new cross-section, publish the results, then announce the
            // cross-section change. Result listeners therefore see the new numbers before
            // cross-section listeners react.
            OnUpdateQuerschnitt += (querschnitt =>
            {
                var results = _interactor.SetTheQuerschnitt_ExecuteCalculation(querschnitt);
                PublishResults(_interactor.GetProjectInstance(), results);
                _interactor.PublishTheQuerschnittUpdate();
            });

            OnUpdateRastelement += (typeOfRastElement =>
            {
                var results = _interactor.SetRastElement_ExecuteCalculation(typeOfRastElement);

                PublishResults(_interactor.GetProjectInstance(), results);

                var project = _interactor.GetProjectInstance();

                // TypeOfChangedData tells subscribers that only the latch type changed. Sender
                // lets this view recognise its own event.
                _eventAggregator.GetEvent<Snap.Prism.ProjectDataUpdated>()
                    ?.Publish(new Domain.DataExchange.Dex_ProjectDataUpdated
                    {
                        Sender = this,
                        TypeOfChangedData = typeof(ETypeOfRastelement),
                        inputsInvalidInfo = null,
                        SnapProject = project
                    });
            });

            // The three input-change handlers only store the inputs in the interactor. They
            // publish no results.
            OnUpdateZulässigeDehungInputsChanged += (zulässigeDehnungInputs =>
            {
                _interactor.SaveCalculationsInputsChanges(zulässigeDehnungInputs);
            });

            OnUpdateEModulZulDehnungInputsChanged += (eModulZulDehnungInputs =>
            {
                _interactor.SaveCalculationsInputsChanges(eModulZulDehnungInputs);
            });

            OnUpdateReibwertInputsChanged += reibwertInputs =>
            {
                _interactor.SaveCalculationsInputsChanges(reibwertInputs);
            };

            OnProjectPropertyChanged += (project, inputsInvalidInfo) =>
            {
                var results = _interactor.SetProject_ExecuteCalculation(project, inputsInvalidInfo);
                PublishResults(project, results);
            };

            OnGetProjectInstance += () => { return _interactor.GetProjectInstance(); };

            OnGetCalculationsInstance += () => { return _interactor.GetCalculationParametersInstance(); };

            OnGetFügeBzwLösewinkel += wulstraste => { return _interactor.GetFügeBzwLösewinkel(wulstraste); };
        }

        /// <summary>
        /// The helper asks the user for a latch type and reports it through the callback. That
        /// routes it to OnUpdateRastelement, which recalculates and publishes.
        /// </summary>
        private void SelectAnotherRastElement_OnClick(object sender, RoutedEventArgs e)
        {
            var project = _interactor.GetProjectInstance();

            SnapUiHelper.Instance.SelectAnotherRastElement(project,
                (typeOfRastElement) => { OnUpdateRastelement?.Invoke(typeOfRastElement); });
        }

        private void UpdateTabItemHeaderText(string projectName) { this.TextBlockHearderSubText.Text = projectName; }
    }
}
