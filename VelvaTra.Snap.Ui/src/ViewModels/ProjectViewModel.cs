/*
 * Runs the project screen for one SnapProject through a single shared instance. Init takes the
 * main UI callbacks and the project, passes the snap and latch image lists to SnapUiHelper, and
 * builds one cross-section item per image for the current spring element type. Choosing a
 * cross-section item unselects the others and checks the choice against the demo limits. It then
 * forwards either the accepted or the substituted cross-section object through
 * OnUpdateQuerschnitt. Other methods refresh derived bindings, reset cross-section objects, build
 * the hint text and open a print preview on a clone of the project.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using Telvibex.Common.Wpf.Applications.DataExchange;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismServices;
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Ui.Interfaces;
using VelvaTra.Snap.Ui.ItemViewModels;
using VelvaTra.Snap.Ui.Provider;
using VelvaTra.Snap.Ui.UiDomain;
using VelvaTra.Snap.Ui.Views.PrintPreview;

namespace VelvaTra.Snap.Ui.ViewModels
{
    public class ProjectViewModel : BaseViewmodel
    {
        // Properties --------------------------------------
        private readonly SnapDemoVersionProvider _snapDemoVersionProvider;
        private IFederElementViewModel _federElementeViewModel;
        private string _hinweisZuQuerschnittsangaben;

        /// <summary>
        /// Backing field of the lazily created shared instance. The constructor is private, so
        /// Instance is the only way to get one.
        /// </summary>
        private static ProjectViewModel instance;

        private readonly ILoggingService _loggingService;

        private bool _lupeVerwendenQuerschnitte;

        private ISnapMainUi _mainInteractorUi;
        /// <summary>
        /// The project being edited. It is set by Init or SetTheProjectReference, and the derived
        /// properties read it on every access.
        /// </summary>
        private SnapProject _projectReference;

        /// <summary>
        /// One collection for the whole lifetime. Rebuilds clear and refill it instead of replacing
        /// it, so bindings to it stay attached.
        /// </summary>
        private ObservableCollection<QuerschnittImageItemViewModel> _querschnittImageItemsOfContext =
            new ObservableCollection<QuerschnittImageItemViewModel>();

        private ProjectViewModel()
        {
            _snapDemoVersionProvider = PrismServiceManager.Instance.Resolve<SnapDemoVersionProvider>();
            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
        }

        public static ProjectViewModel Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ProjectViewModel();
                }

                return instance;
            }
        }

        public IFederElementViewModel FederElementeViewModel
        {
            get { return _federElementeViewModel; }

            set
            {
                SetField(ref _federElementeViewModel, value);
            }
        }


        public string FederElementTitleText
        {
            // Recomputed from the project's spring element type on each read. Changes are
            // announced by Init and NotifyDependendPropertyChanges.
            get { return SnapProject.GetFederElementTitleText(_projectReference?.TypeOfFederElement); }
        }

        public bool HaveToShowQuerschnitte
        {
            get
            {
                // Cross-sections are hidden for closed ball, closed cylinder and slotted cylinder,
                // latch elements only for closed ball and slotted cylinder. Without a project both
                // are shown.
                return !(_projectReference?.FederElement is KugelGeschlossen) &&
                       !(_projectReference?.FederElement is ZylinderGeschlossen) &&
                       !(_projectReference?.FederElement is ZylinderGeschlitzt);
            }
        }

        public bool HaveToShowRastElement
        {
            get
            {
                return !(_projectReference?.FederElement is KugelGeschlossen) &&
                       !(_projectReference?.FederElement is ZylinderGeschlitzt);
            }
        }

        public string HinweisZuQuerschnittsangaben
        {
            get { return _hinweisZuQuerschnittsangaben; }

            set
            {
                SetField(ref _hinweisZuQuerschnittsangaben, value);
            }
        }

        public bool LupeVerwendenQuerschnitte
        {
            get { return _lupeVerwendenQuerschnitte; }

            set
            {
                SetField(ref _lupeVerwendenQuerschnitte, value);
            }
        }

        public SnapProject Project
        {
            get { return _projectReference; }
        }

        // Querschnitte
        public ObservableCollection<QuerschnittImageItemViewModel> QuerschnittImageItemsOfContext
        {
            get { return _querschnittImageItemsOfContext; }
        }

        // Methods -------------------------------------------
        /// <summary>
        /// Es werden die ImageItem-Objekte für die Snap-Darstellungen erzeugt.
        /// </summary>
        public void CreateQuerschnittsImageItems()
        {
            try
            {
                // The project must already be set, because TypeOfFederElement is read from it
                // without a null check.
                var imageItems = _mainInteractorUi?.OnGetQuerschnittImages?.Invoke(_projectReference.TypeOfFederElement);

                var newItems = CreateQuerschnittImageItems(imageItems);

                // Marks the item of the cross-section already assigned, so a reloaded project
                // shows its choice.
                SelectCurrentAssignedQuerschnitt(newItems);

                // The hint follows the element's snap group and is null for groups other than
                // Torsionsstab and Schreckenkolben.
                HinweisZuQuerschnittsangaben =
                    CreateHinweisZuQuerschnittsangaben(_projectReference?.FederElement?.TypeOfSnapGroup);
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodInfo.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        //------------------------

        public void Init(ISnapMainUi snapMainUi, SnapProject project)
        {
            try
            {
                this._mainInteractorUi = snapMainUi;
                this._projectReference = project;

                SnapUiHelper.CreateSnapImageItems(this._mainInteractorUi?.OnGetSnapImages?.Invoke());
                SnapUiHelper.CreateRastelementImageItems(this._mainInteractorUi?.OnGetRastelementImages?.Invoke());
                var imageItems = snapMainUi?.OnGetQuerschnittImages?.Invoke(_projectReference.TypeOfFederElement);
                var items = CreateQuerschnittImageItems(imageItems);
                SelectCurrentAssignedQuerschnitt(items);

                // Raised explicitly because the title is derived from the new project and has no
                // setter of its own.
                OnPropertyChanged("FederElementTitleText");
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodInfo.GetCurrentMethod()?.Name + ": " + e.Message);
            }

        }
        //-----------------------

        public string InputsValidation()
        {
            // Null when no spring element view model has been set. Otherwise the work is delegated
            // to its validation object.
            return _federElementeViewModel?.InputValidationObject.InputsValidation();
        }

        // Methods --------------------------------
        public void NotifyDependendPropertyChanges()
        {
            // These three getters read the project on each call and have no setters. Callers raise
            // them after the project's spring element changes so their bindings refresh.
            OnPropertyChanged("FederElementTitleText");
            OnPropertyChanged("HaveToShowQuerschnitte");
            OnPropertyChanged("HaveToShowRastElement");
        }
        /// <summary>
        /// Druckvorschau
        /// </summary>
        /// <param name="baseData"></param>
        public void PrintPreview(ProjectManagementBaseData baseData)
        {
            try
            {
                // The preview gets a clone, so it shows a snapshot and cannot alter the edited
                // project. ShowDialog blocks until the window closes.
                var clonedProject = _projectReference.Clone();

                var viewModelInstance = new PrintPreviewViewModel(clonedProject, baseData);
                var printWindow = new PrintPreviewWindow(_mainInteractorUi)
                {
                    Owner = Application.Current.MainWindow,
                    DataContext = viewModelInstance
                };

                printWindow.ShowDialog();
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodInfo.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        public void SetTheProjectReference(SnapProject snapProject)
        {
            // Only swaps the reference and raises no notification, so dependent bindings update
            // after NotifyDependendPropertyChanges.
            _projectReference = snapProject;
        }

        // ---------------------UI-Behandlung für Querschnitte --------------------------- 

        public void CreateQuerschnittObjectsNew()
        {
            // Gives each item a fresh cross-section object of the same type, dropping values
            // entered or restored earlier.
            foreach (var querschnittImageItem in _querschnittImageItemsOfContext)
            {
                querschnittImageItem.Querschnitt = SnapUiHelper.CreateQuerschnittsObject(querschnittImageItem.TypeOfQuerschnitt);
            }
        }

        public delegate void DelegateTypeOfFederElementChanged();

        public void UpdateTheFederElementViewModelMember(IFederElementViewModel federElementeViewModel)
        {
            this.FederElementeViewModel=federElementeViewModel;
        }

        private string CreateHinweisZuQuerschnittsangaben(ETypeOfSnapGroup? typeOfSnapGroup)
        {
            if (typeOfSnapGroup == ETypeOfSnapGroup.TorsionsSchnappVerbindung)
            {
                return Resources.Querschnittsangaben_gelten_für_den_Torsionsstab;
            }

            if (typeOfSnapGroup == ETypeOfSnapGroup.BiegeSchnappVerbindung)
            {
                return Resources.Querschnittsangaben_gelten_für_die_Einspannstelle;
            }

            return null;
        }

        /// <summary>
        /// Es wreden temporär klonierte QuerschnittImageitems erzeugt, die die Querschnittsobjekte kapseln.
        /// Die endgültigen Querschnittsobjekte werden an die Planungsansicht-Instanz erst bei Auswahl eines
        /// Querschnitts literativ weitergeleitet.
        /// </summary>
        /// <param name="imageItems"></param>
        private ObservableCollection<QuerschnittImageItemViewModel> CreateQuerschnittImageItems(
            System.Collections.Generic.List<QuerschnittImageItem> imageItems)
        {
            try
            {
                // Handlers are detached before clearing, so discarded items can no longer trigger
                // selection handling.
                _querschnittImageItemsOfContext.ToList().ForEach(qii =>
                  {
                      qii.PropertyChanged -= QuerschnittItem_OnPropertyChanged;
                  });

                _querschnittImageItemsOfContext.Clear();

                // A null image list throws here. The catch logs it and returns null.
                foreach (var item in imageItems)
                {
                    // Example: an item with ResourceFileName "x.png" gets ImageUri
                    // "/VelvaTra.Snap.Ui;component/resources/x.png", its readable designation
                    // and its own new cross-section object.
                    var im = new QuerschnittImageItemViewModel(item.TypeOfQuerschnitt)
                    {
                        Designation = Definitions.GetTypeOfQuerschnittAsReadableText(item.TypeOfQuerschnitt),
                        ImageUri = $"/VelvaTra.Snap.Ui;component/resources/{item.ResourceFileName}",
                    };

                    im.Querschnitt = SnapUiHelper.CreateQuerschnittsObject(item.TypeOfQuerschnitt);

                    im.PropertyChanged += QuerschnittItem_OnPropertyChanged;
                    _querschnittImageItemsOfContext.Add(im);
                }

                NotifyPropertyChanged(m => this.QuerschnittImageItemsOfContext);

                // Returns the same collection the property exposes, so callers work on the bound
                // items.
                return _querschnittImageItemsOfContext;
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodInfo.GetCurrentMethod()?.Name + ": " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Die Querschnittsobjekte der Planungsansicht werden übergeben und der Query Result Cal erfolgt.
        /// Das Vorgehen ist notwendig da die bedingte Sichtbarkeit von einzelnen Items im Datagrid erfolgt.
        /// Die bedingte Sichtbarkeit von einzelnen Items im Datagrid erfolgt nach den akteullen 
        /// Querschnittswerten des jeweils selektierten Querschnitts, da die QueryResults
        /// des selektierten Querschnitts relevant sind.
        /// </summary>
        /// <param name="currentSelectedItem"></param>
        private void HandleTheSelectedQuerschnitt(QuerschnittImageItemViewModel currentSelectedItem)
        {
            try
            {
                if (currentSelectedItem == null)
                {
                    return;
                }


                // When the demo provider rejects the type, the selection moves to the type it
                // allows. The clicked item is unselected, the allowed item is selected, its
                // cross-section is forwarded and a warning is shown. SingleOrDefault gives null if
                // no item has that type, and then null is forwarded. More than one match throws
                // and is logged.
                if (_snapDemoVersionProvider.CheckQuerschnittOhneReset(_projectReference,
                    currentSelectedItem.TypeOfQuerschnitt, out var message, out var possibleTypeOfQuerschnittForDemo) == false)
                {
                    var querschnittImageViewModel =
                    _querschnittImageItemsOfContext.SingleOrDefault(
                        m => m.TypeOfQuerschnitt == possibleTypeOfQuerschnittForDemo);

                    currentSelectedItem.UnSelectIt();

                    querschnittImageViewModel?.SelectIt();

                    _mainInteractorUi.OnUpdateQuerschnitt?.Invoke(querschnittImageViewModel?.Querschnitt);
                    MessageBox.Show(message, Telvibex.Common.Language.Properties.Resources.DemoVersion, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                    
                }

                // On acceptance the item's own cross-section object is passed to the main UI,
                // whether it is fresh or restored from the project.
                _mainInteractorUi.OnUpdateQuerschnitt?.Invoke(currentSelectedItem.Querschnitt);

            }
            catch (Exception e)
            {
               _loggingService?.ErrorFormat(GetType(), MethodInfo.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        //---------For QuerschnittItems------
        private void QuerschnittItem_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try

            {
                var querschnittImageItemViewModel = sender as QuerschnittImageItemViewModel;

                // Only a change of IsSelected to true acts. The other items are unselected first,
                // so at most one stays selected before the demo check runs. Validation runs last.
                if (querschnittImageItemViewModel?.IsSelected == true && e.PropertyName == "IsSelected")
                {
                    UnSelectOtherItems(querschnittImageItemViewModel);
                    HandleTheSelectedQuerschnitt(querschnittImageItemViewModel);
                    InputsValidation();
                }
            }
            catch (Exception ex)
            {
                _loggingService?.ErrorFormat(GetType(), MethodInfo.GetCurrentMethod()?.Name + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Für eine Wiederanzeige einer Planung wird der Vollständigkeit halber entsprechendes Listenitem wählbar gestellt.
        /// </summary>
        private void SelectCurrentAssignedQuerschnitt(ObservableCollection<QuerschnittImageItemViewModel> items)
        {
            try
            {
                foreach (var item in items)
                {
                    // Querschnitt takes the project's assigned object before IsSelected is set, so
                    // selection handling forwards the restored object and its values, not the
                    // fresh one. InputsAreValid reflects those values.
                    if (_projectReference?.FederElement?.IsAssignedQuerschnitt(item.TypeOfQuerschnitt) ?? false)
                    {
                        item.Querschnitt = _projectReference?.FederElement.GetAssignedQuerschnitt();
                        item.InputsAreValid = item.Querschnitt?.InputsAreValid() ?? false;
                        item.IsSelected = true;
                    }
                }
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(),  MethodInfo.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        private void UnSelectOtherItems(QuerschnittImageItemViewModel currentSelectedItem)
        {
            try
            {
                for (int i = 0; i < _querschnittImageItemsOfContext.Count; i++)
                {
                    // Compared by reference, so only the exact sender stays selected.
                    if (_querschnittImageItemsOfContext[i] != currentSelectedItem)
                        _querschnittImageItemsOfContext[i].UnSelectIt();
                }

                // Raised so bindings on the collection property refresh after the selection flags
                // change.
                OnPropertyChanged($"QuerschnittImageItemsOfContext");
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodInfo.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }
    }
}
