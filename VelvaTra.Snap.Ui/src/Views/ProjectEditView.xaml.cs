/*
 * Builds and wires the project editor's input sections for the current snap project and keeps the
 * dependency charts in step with edits. Init must run before CreateAndAssignTheProjectViews,
 * because the calculation parameters and the main UI callbacks it stores are used while the
 * sections are built and by every handler registered afterwards. CreateAndAssignTheProjectViews
 * creates one spring element view model and hands it to the graphic inputs, latch element control
 * and notes and results sections. Edits in any section go back to the main UI through the
 * ISnapMainUi callbacks, and ProjectDataUpdated events come back here to refresh the latch element
 * control or the charts.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Telvibex.Common;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Domain.DataExchange;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Snap.Prism;
using VelvaTra.Snap.Ui.EventArgs;
using VelvaTra.Snap.Ui.Interfaces;
using VelvaTra.Snap.Ui.ViewModels;
using VelvaTra.Snap.Ui.ViewModels.FederElement;
using VelvaTra.Snap.Ui.ViewModels.FederElement.BF;
using VelvaTra.Snap.Ui.ViewModels.FederElement.KugelSnap;
using VelvaTra.Snap.Ui.ViewModels.FederElement.TF;
using VelvaTra.Snap.Ui.ViewModels.FederElement.ZylinderSnap;
using VelvaTra.Snap.Ui.ViewModels.FederElement.ZylinderSnap.Geschlossen;
using VelvaTra.Snap.Ui.Views.FederElement;
using Prism.Events;

namespace VelvaTra.Snap.Ui.Views {
  /// <summary>
  /// Interaction logic for ProjectEditView.xaml
  /// </summary>
  public partial class ProjectEditView : UserControl {
    #region member

    private readonly ILoggingService _loggingService;
    private readonly ProjectViewModel _projectViewModel;

    /// <summary>
    /// Value applied to every expander on the next "+/-" click; it starts false, so the first click
    /// collapses the sections, which all start expanded.
    /// </summary>
    private bool _allHaveToExpanded;

    /// <summary>
    /// Calculation parameters taken from the main UI in Init and passed into the other input data
    /// section.
    /// </summary>
    private CalculationParameters _projectCalculationsReference;
    /// <summary>
    /// The project currently shown; every section and handler reads this same instance.
    /// </summary>
    private SnapProject _projectReference;

    /// <summary>
    /// Main UI callbacks that receive changed inputs, latch element choices and validation results.
    /// </summary>
    private ISnapMainUi _uiForInteraction;

    #endregion member


    public ProjectEditView() {
      InitializeComponent();
      _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();

      IEventAggregator eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();
      // Data updates drive both the latch element refresh and the chart refresh in
      // OnProjectDataUpdated.
      eventAggregator.GetEvent<ProjectDataUpdated>().Subscribe(OnProjectDataUpdated);
      eventAggregator.GetEvent<IsotropieChangedEvent>().Subscribe(OnIsotropieChanged);

      // The shared ProjectViewModel instance is the DataContext, so this view shares its state
      // with all its other users.
      _projectViewModel = ProjectViewModel.Instance;
      DataContext = _projectViewModel;
    }

    private void OnIsotropieChanged() {
      // Hands the charts the result of Clone() on the current project rather than the project
      // reference itself.
      AbhängigkeitsChartsView.IsotropieChanged(_projectReference.Clone());
    }

    /// <summary>
    /// Rebuilds every section for the given project. The spring element view model comes out of
    /// building the other input data section and is then shared by the graphic inputs, latch
    /// element and notes and results sections. Any exception is logged and swallowed, so sections
    /// assigned before the failure keep their new content while later ones keep the old.
    /// </summary>
    public void CreateAndAssignTheProjectViews(SnapProject project) {
      try {
        // The reference is stored first because the registration callback below and later event
        // handlers read it.
        _projectReference = project;

        _projectViewModel.CreateQuerschnittObjectsNew();
        _projectViewModel.SetTheProjectReference(_projectReference);

        // The callback runs on the created view so its view model's events are hooked through
        // DataContextRegistrations; false is passed through unchanged to the helper.
        UserControl contentOfOtherInputData = SnapUiHelper.CreateContentViewOfOtherInputData(
                                                                                             _projectReference
                                                                                              .TypeOfFederElement,
                                                                                             _projectCalculationsReference,
                                                                                             _projectReference
                                                                                              .FederElement,
                                                                                             false,
                                                                                             out IFederElementViewModel
                                                                                              federElementViewModel,
                                                                                             view => DataContextRegistrations(_projectReference.TypeOfFederElement, view));

        _projectViewModel.UpdateTheFederElementViewModelMember(federElementViewModel);

        FederElementBaseGraphicInputsView graphicInputsUserControl =
          SnapUiHelper.CreateContentOfFederElementGraphicInputs(_projectReference
                                                                 ?.TypeOfFederElement
                                                              , _projectReference?.FederElement);
        graphicInputsUserControl.DataContext = federElementViewModel;
        // Clears any invalid info the view model still carries before it is shown again.
        federElementViewModel.SetInvalidInfoMember(null);
        ContentPresenterGraphicInputs.Content = graphicInputsUserControl;


        ContentPresenterRastElementInputs.Content =
          SnapUiHelper.CreateRastElementControl_UpdateFügeUndLöseWinkel(_projectReference?.FederElement,
                                                                        federElementViewModel);

        ContentPresenterSonstigeEingaben.Content = contentOfOtherInputData;


        UserControl contentOfHinweiseUndErgebnisse =
          SnapUiHelper.CreateContentOfHinweiseUndErgebnisse(_projectReference?.TypeOfFederElement, false);
        contentOfHinweiseUndErgebnisse.DataContext = federElementViewModel;
        ContentPresenterHinweiseErgebnisse.Content = contentOfHinweiseUndErgebnisse;

        // Image items and dependent property notifications come after all sections exist, so
        // bindings refresh against the new project.
        _projectViewModel.CreateQuerschnittsImageItems();
        _projectViewModel.NotifyDependendPropertyChanges();

        // The charts get the project last, after the view model has the new reference.
        AbhängigkeitsChartsView.UpdateProjectReference_InitViewModel(_projectReference);
      } catch (Exception e) {
        // The log entry holds the method name and the full exception, including the stack trace.
        _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e);
      }
    }

    /// <summary>
    /// Must be called before CreateAndAssignTheProjectViews; otherwise the other input data section
    /// gets no calculation parameters.
    /// </summary>
    public void Init(ISnapMainUi snapMainUi) {
      _uiForInteraction = snapMainUi;
      _projectCalculationsReference = _uiForInteraction.OnGetCalculationsInstance();
    }

    /// <summary>
    /// Hooks the view model behind a newly created other input data view. Each case casts the
    /// DataContext to the view model class of that spring element type, then registers both the
    /// calculation input events and property change validation. A null type returns without
    /// registering anything, so such a view never reports changes.
    /// </summary>
    private void DataContextRegistrations(ETypeOfFederElement? typeOfFederElement,
                                          UserControl view) {
      if (typeOfFederElement == null) {
        return;
      }

      switch (typeOfFederElement) {
        case ETypeOfFederElement.ZweiseitigeTorsionsfeder:
          TfZweiseitigViewModel dataContextTfZweiseitig = view.DataContext as TfZweiseitigViewModel;
          RegisterOfCalculationInputsChanged(dataContextTfZweiseitig);
          RegisterForOtherDataViewModelPropertyChanges(dataContextTfZweiseitig);
          break;

        case ETypeOfFederElement.EinseitigeTorsionsfeder:
          TfEinseitigViewModel dataContextTfEinseitig = view.DataContext as TfEinseitigViewModel;
          RegisterOfCalculationInputsChanged(dataContextTfEinseitig);
          RegisterForOtherDataViewModelPropertyChanges(dataContextTfEinseitig);
          break;

        case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße:
          BfQuerschnittGleichbleibendViewModel dataContextBfGerade = view.DataContext as BfQuerschnittGleichbleibendViewModel;
          RegisterOfCalculationInputsChanged(dataContextBfGerade);
          RegisterForOtherDataViewModelPropertyChanges(dataContextBfGerade);
          break;

        case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_90GradAbgewinkelt:
          BfAbgewinkeltQuerschnittGleichbleibendViewModel dataContextBfAbgewinkelt = view.DataContext as BfAbgewinkeltQuerschnittGleichbleibendViewModel;
          RegisterOfCalculationInputsChanged(dataContextBfAbgewinkelt);
          RegisterForOtherDataViewModelPropertyChanges(dataContextBfAbgewinkelt);
          break;

        case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_Gekrümmt:
          BfGekrümmtQuerschnittGleichbleibendViewModel dataContextBfGekrümmt = view.DataContext as BfGekrümmtQuerschnittGleichbleibendViewModel;
          RegisterOfCalculationInputsChanged(dataContextBfGekrümmt);
          RegisterForOtherDataViewModelPropertyChanges(dataContextBfGekrümmt);
          break;

        case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareHöhenabnahme:
          BfQuerschnittGleichbleibend_LineareHöhenabnahmeViewModel dataContextLineareHöhenab =
            view.DataContext as BfQuerschnittGleichbleibend_LineareHöhenabnahmeViewModel;
          RegisterOfCalculationInputsChanged(dataContextLineareHöhenab);
          RegisterForOtherDataViewModelPropertyChanges(dataContextLineareHöhenab);
          break;

        case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme:
          BfQuerschnittGleichbleibend_LineareBreitenabnahmeViewModel dataContextLineareBreitenabnahme =
            view.DataContext as BfQuerschnittGleichbleibend_LineareBreitenabnahmeViewModel;
          RegisterOfCalculationInputsChanged(dataContextLineareBreitenabnahme);
          RegisterForOtherDataViewModelPropertyChanges(dataContextLineareBreitenabnahme);
          break;

        case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_MitGleichenAbsätzen:
          BfQuerschnittGleichbleibend_GleicheAbsätzeViewModel dataContextGleicheAbsätze =
            view.DataContext as BfQuerschnittGleichbleibend_GleicheAbsätzeViewModel;
          RegisterOfCalculationInputsChanged(dataContextGleicheAbsätze);
          RegisterForOtherDataViewModelPropertyChanges(dataContextGleicheAbsätze);
          break;

        case ETypeOfFederElement.KugelGeschlossen:
          KugelSnapViewModel dataContextKugelSnap = view.DataContext as KugelSnapViewModel;
            RegisterOfCalculationInputsChanged(dataContextKugelSnap);
          RegisterForOtherDataViewModelPropertyChanges(dataContextKugelSnap);
          break;

        case ETypeOfFederElement.Zylinderschnappverbindung_geschlitzt:
          ZylinderGeschlitztSnapViewModel dataContextZylinderGeschlitztSnap = view.DataContext as ZylinderGeschlitztSnapViewModel;
          RegisterOfCalculationInputsChanged(dataContextZylinderGeschlitztSnap);
          RegisterForOtherDataViewModelPropertyChanges(dataContextZylinderGeschlitztSnap);
          break;

        case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmInnenteil:
          ZylinderGeschlossenAmInnenteilSnapViewModel dataContextZylinderGeschlossenInnenteil =
            view.DataContext as ZylinderGeschlossenAmInnenteilSnapViewModel;
          RegisterOfCalculationInputsChanged(dataContextZylinderGeschlossenInnenteil);
          RegisterForOtherDataViewModelPropertyChanges(dataContextZylinderGeschlossenInnenteil);
          break;

        case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmAussenteil:
          ZylinderGeschlossenAmAußenteilSnapViewModel dataContextZylinderGeschlossenAussenteil =
            view.DataContext as ZylinderGeschlossenAmAußenteilSnapViewModel;
          RegisterOfCalculationInputsChanged(dataContextZylinderGeschlossenAussenteil);
          RegisterForOtherDataViewModelPropertyChanges(dataContextZylinderGeschlossenAussenteil);
          break;
      }
    }

    /// <summary>
    /// Sets every Expander in the grid to the stored value, then flips it, so clicks alternate
    /// between collapse all and expand all. Children that are not expanders are skipped.
    /// </summary>
    private void Expand_OnClick(object sender, RoutedEventArgs e) {
      foreach (object expander in ExpandersGrid.Children) {
        if (expander is Expander) {
          (expander as Expander).IsExpanded = _allHaveToExpanded;
        }
      }

      _allHaveToExpanded = !_allHaveToExpanded;
    }

    /// <summary>
    /// A change of latch element type rebuilds only the latch element control and returns without
    /// touching the charts. Any non-blank invalid info also returns early, so the charts are only
    /// updated with projects whose inputs passed validation.
    /// </summary>
    private void OnProjectDataUpdated(Dex_ProjectDataUpdated payload) {
      if (payload.TypeOfChangedData == typeof(ETypeOfRastelement)) {
        ContentPresenterRastElementInputs.Content =
          SnapUiHelper.CreateRastElementControl_UpdateFügeUndLöseWinkel(_projectReference?.FederElement,
                                                                        _projectViewModel
                                                                         ?.FederElementeViewModel);
        return;
      }

      if (!string.IsNullOrWhiteSpace(payload.inputsInvalidInfo)) {
        return;
      }

      AbhängigkeitsChartsView.UpdateProjectData(payload.SnapProject);
    }

    private void QuerschnitteView_OnQuerschnittInputsAccepted(object sender, System.EventArgs e) {
      // If the event args are not QuerschnittEventArgs, null is passed as the cross section;
      // validation runs afterwards either way.
      _uiForInteraction.OnUpdateQuerschnitt?.Invoke((e as QuerschnittEventArgs)?.Querschnitt);
      _projectViewModel.InputsValidation();
    }

    /// <summary>
    /// After each editable property change, clears the view model's invalid info, revalidates the
    /// whole project and reports the project with the validation text to the main UI.
    /// </summary>
    private void RegisterForOtherDataViewModelPropertyChanges<TFederElement>(BaseFederElementeViewModel<TFederElement> viewModel) where TFederElement : FederElementBase{
      viewModel.PropertyChanged += (sender, args) => {
        // Changes that IsItReadOnlyProperty reports for the sender's type end here without
        // validation or a report to the main UI.
        if (sender.GetType().IsItReadOnlyProperty(args.PropertyName))
          return;

        viewModel.SetInvalidInfoMember(null);
        string invalidInfo = _projectViewModel.InputsValidation();
        _uiForInteraction.OnProjectPropertyChanged?.Invoke(_projectReference, invalidInfo);
      };
    }

    /// <summary>
    /// Each of the three calculation input events forwards its input bundle to the matching main UI
    /// callback and then reruns validation. Only the first handler guards _uiForInteraction against
    /// null.
    /// </summary>
    private void RegisterOfCalculationInputsChanged(IFederElementViewModel viewModel) {
      viewModel.OnCalcZulässigeDehnungInputsChanged += (ZulässigeDehnungInputs zulässigeDehungInputs) => {
        _uiForInteraction?.OnUpdateZulässigeDehungInputsChanged?.Invoke(zulässigeDehungInputs);
        _projectViewModel.InputsValidation();
      };

      viewModel.OnCalcReibwertInputsChanged += (ReibwertInputs reibwert) => {
        _uiForInteraction.OnUpdateReibwertInputsChanged?.Invoke(reibwert);
        _projectViewModel.InputsValidation();
      };

      viewModel.OnCalcEModulInputsChanged += (EModulInputs eModulInputs) => {
        _uiForInteraction.OnUpdateEModulZulDehnungInputsChanged?.Invoke(eModulInputs);
        _projectViewModel.InputsValidation();
      };
    }

    /// <summary>
    /// The helper lets the user choose a latch element for the current project; the chosen type
    /// goes to the main UI, whose later ProjectDataUpdated event rebuilds the latch element
    /// control.
    /// </summary>
    private void SelectedAnotherRastElement_OnClick(object sender, RoutedEventArgs e) {
      SnapUiHelper.Instance.SelectAnotherRastElement(_projectReference, (typeOfNewRastElement) => {
                                                                          _uiForInteraction.OnUpdateRastelement?.Invoke(typeOfNewRastElement);
                                                                        });
    }
  }
}
