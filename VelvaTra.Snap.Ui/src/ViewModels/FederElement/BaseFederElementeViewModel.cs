#region using

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using VelvaTra.Language.Properties;
using VelvaTra.Shared.Common;
using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Domain.DataExchange;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Domain.Interfaces;
using VelvaTra.Snap.Prism;
using VelvaTra.Snap.Ui.Interfaces;
using VelvaTra.Snap.Ui.Provider;
using VelvaTra.Snap.Validation;

using Prism.Events;

using Telvibex.Common;
using Telvibex.Common.Logics;
using Telvibex.Common.Wpf;
using Telvibex.Common.Wpf.Helper;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismServices;

#endregion using

namespace VelvaTra.Snap.Ui.ViewModels.FederElement
{
    /// <summary>
    /// Base Data-Access-Object for all Elements with Force Storage
    /// </summary>
    public class BaseFederElementeViewModel<TFederElement> : BaseViewmodel, IFederElementViewModel, IDataErrorInfo where TFederElement : FederElementBase
    {
        /// <summary>
        /// Shared dialog inputs, assigned once in the constructor; the E-modulus, friction and
        /// allowed-strain dialogs are seeded from its EModulInputs, ReibwertInputs and
        /// ZulässigeDehnungInputs.
        /// </summary>
        private readonly CalculationParameters _calculationParameters;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISnapMainUi _interactorUi;
        private readonly ILoggingService _loggingService;
        private ICommand _cmdCalculateEModul;
        private ICommand _cmdCalculateReibwert;
        private ICommand _cmdCalculateZulässigeDehnung;
        /// <summary>
        /// The element that all input properties read and write. Most getters use null-conditional
        /// access on it, but the ReibungsKoeffizient, ZulässigeDehnungProzent and material-name
        /// setters dereference it directly, so those setters require a non-null element.
        /// </summary>
        private TFederElement _federElement;
        /// <summary>
        /// Assigned from outside through InputValidationObject; the indexer and
        /// OnProjectDataUpdated both run its InputsValidation.
        /// </summary>
        private BaseFederElementInputValidation _inputValidationObject;
        /// <summary>
        /// Written only by SetInvalidInfoMember, which raises no change notification of its own.
        /// </summary>
        private string _invalidInfo;
        private double? _querkontraktionszahlOrientierung;
        private string _rastElementImageUri;
        private SnapDemoVersionProvider _snapDemoVersionProvider;
        /// <summary>
        /// Holds the latest calculation results. In the shown code it is only cleared and refilled,
        /// never reassigned, so a view bound to Results stays attached to the same instance.
        /// </summary>
        private ObservableCollection<Result> _results = new ObservableCollection<Result>();
        /// <summary>
        /// Rebuilt by UpdateSelectableWerkstoffItemList and holds zero to two materials, with
        /// material 1 always first.
        /// </summary>
        private ObservableCollection<WerkstoffBase> _selectableWerkstoffItems = new ObservableCollection<WerkstoffBase>();

        /// <summary>
        /// Constructor with the Member federElement
        /// </summary>
        /// <param name="federElement"></param>
        /// <param name="calculationParameters"></param>
        public BaseFederElementeViewModel(TFederElement federElement, CalculationParameters calculationParameters)
        {
            // Stored first because UpdateSelectableWerkstoffItemList, called at the end of the
            // constructor, reads FederElement.
            _federElement = federElement;

            // Services come from the global service manager rather than from constructor
            // parameters.
            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
            _eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();
            _snapDemoVersionProvider = PrismServiceManager.Instance.Resolve<SnapDemoVersionProvider>();
            _interactorUi = PrismServiceManager.Instance.Resolve<ISnapMainUi>();

            // The handlers read _results and InputValidationObject, which must be usable by the
            // time these events fire.
            _eventAggregator.GetEvent<ResultsUpdateEvent>()?.Subscribe(OnResultsChanged);
            _eventAggregator.GetEvent<ProjectDataUpdated>().Subscribe(OnProjectDataUpdated);
            _eventAggregator.GetEvent<ResetDataWeilDemoVersionEvent>().Subscribe(OnResetDataWeilDemoVersion);

            _calculationParameters = calculationParameters;

            // Runs last because it needs the element's material combination to fill the list.
            UpdateSelectableWerkstoffItemList();
        }

        /// <summary>
        /// Recomputed on every read. CallPropertyChangedEventsForReadOnlyProperties raises its
        /// change notice so that the view fetches it again.
        /// </summary>
        [ReadOnlyProperty]
        public ImageSource AssignedQuerschnittsImageSource
        {
            get
            {
                // The image follows the project returned by the main UI callback, not
                // _federElement. Any missing link in that chain passes null type values to the
                // helper.
                var project = _interactorUi?.OnGetProjectInstance?.Invoke();
                var path = "/VelvaTra.Snap.Ui;component/resources/";
                var imageName = SnapUiHelper.GetImageResourceFileName(project?.TypeOfFederElement,
                                                                      project?.FederElement?.GetAssignedQuerschnitt()?.TypeOfQuerschnitt);

                // An unknown element/cross-section pairing gives no image instead of a broken
                // resource path.
                if (string.IsNullOrWhiteSpace(imageName))
                {
                    return null;
                }

                // Concatenates the resource folder and the file name, so the helper must return a
                // name relative to resources/.
                return Images.GetBitmapImageFromResources($"{path}{imageName}");
            }
        }

        public CalculationParameters CalculationParameters => _calculationParameters;

        /// <summary>
        /// command to call calcuomation window for eModul
        /// </summary>
        public ICommand CmdCalculateEModul => _cmdCalculateEModul ?? (_cmdCalculateEModul = new RelayCommand(CmdCalculateEModul_Execute));

        /// <summary>
        /// command to call calculation window for ReibungsKoeffizient
        /// </summary>
        public ICommand CmdCalculateReibwert => _cmdCalculateReibwert ?? (_cmdCalculateReibwert = new RelayCommand(CmdCalculateReibwert_Execute));

        /// <summary>
        /// command to call calculation window for ZulaessigeDehnung
        /// </summary>
        public ICommand CmdCalculateZulässigeDehnung => _cmdCalculateZulässigeDehnung ??
                                                        (_cmdCalculateZulässigeDehnung = new RelayCommand(CmdCalculateZulässigeDehnung_Execute));

        /// <summary>
        /// Error-Property member of interface IDataErrorInfo
        /// </summary>
        public virtual string Error { get; }

        /// <summary>
        /// the federElement member
        /// </summary>
        public TFederElement FederElement
        {
            get => _federElement;
            set => _federElement = value;
        }

        /// <summary>
        /// nominal insertion angle depending on rast-element-type
        /// </summary>
        [ReadOnlyProperty]
        public virtual double? FügeWinkel { get; set; }

        /// <summary>
        /// accessor to the input validation member
        /// </summary>
        public BaseFederElementInputValidation InputValidationObject
        {
            get => _inputValidationObject;
            set => _inputValidationObject = value;
        }

        [ReadOnlyProperty]
        public string InvalidInfo => _invalidInfo;

        /// <summary>
        /// True only for a ZylinderGeschlossen element; it is notified again when the material
        /// combination changes.
        /// </summary>
        [ReadOnlyProperty]
        public bool IsGeschlosseneZylinderSnapVerb => FederElement is ZylinderGeschlossen;

        [ReadOnlyProperty]
        public bool KombinationKunststoffMetall
        {
            get
            {
                // A null element gives false rather than throwing.
                var fe = (FederElementBase)_federElement;
                if (fe == null)
                {
                    return false;
                }
                // A missing material combination compares null to the enum value and so gives
                // false.
                return fe.WerkstoffKombination?.GetTypeOfWerkstoffKombination() == ETypeOfWerkstoffKombination.KunststoffMetall;
            }
        }

        /// <summary>
        /// locally accessor to the logging service-member
        /// </summary>
        public ILoggingService LoggingService => _loggingService;

        /// <summary>
        /// LösekraftInfo-Property
        /// </summary>
        [ReadOnlyProperty]
        public string LöseKraftInfo
        {
            get
            {
                // Looks up the "Lösekraft" result by name. SingleOrDefault throws if two results
                // carry that name and gives null if there is none.
                var tempValue = _results?.SingleOrDefault(m => m.Name == "Lösekraft")?.ValueVon as double?;

                // A negative release force marks a joint that cannot be released and is shown as
                // text. A null value compares false here and falls through.
                if (tempValue < 0)
                {
                    return Resources.unlösbare_Verbindung;
                }

                // Keeps at most one decimal in the current culture. For example, 12.34 gives
                // "12.3", 12.0 gives "12", and a missing result gives null.
                return tempValue?.ToString("0.#");
            }
        }

        /// <summary>
        /// nominal breakaway angle depending on rast-element-type
        /// </summary>
        public virtual double? LöseWinkel { get; set; }

        /// <summary>
        /// defines if the LöseWinkel is User changeable or not
        /// defined for use in derived classes
        /// </summary>
        [ReadOnlyProperty]
        public virtual bool LöseWinkelIsReadOnly => false;

        [ReadOnlyProperty]
        public Brush MaximaleRandfaserDehnungResultBrush => DehungResultBrush("MaxRandfaserDehnung %");

        /// <summary>
        /// Invoked with the dialog inputs only after the E-modulus dialog returns a result.
        /// </summary>
        public Action<EModulInputs> OnCalcEModulInputsChanged { get; set; }

        /// <summary>
        /// Invoked after every friction dialog with whatever the dialog returned.
        /// </summary>
        public Action<ReibwertInputs> OnCalcReibwertInputsChanged { get; set; }

        /// <summary>
        /// Invoked only when the allowed-strain dialog returns inputs.
        /// </summary>
        public Action<ZulässigeDehnungInputs> OnCalcZulässigeDehnungInputsChanged { get; set; }

        public Action<string> OnInvalidInfo { get; set; }

        /// <summary>
        /// Not stored in the element. It is recomputed in the SekantenEModul setter and set to null
        /// when the material combination changes.
        /// </summary>
        public double? Querkontraktionszahl_Orientierung
        {
            get => _querkontraktionszahlOrientierung;
            set => SetField(ref _querkontraktionszahlOrientierung, value);
        }

        [ReadOnlyProperty]
        public string RastElementImageUri
        {
            get => _rastElementImageUri;
            set => SetField(ref _rastElementImageUri, value);
        }

        public double? ReibungsKoeffizient
        {
            // The friction dialog callback writes here, so the chosen value lands directly on the
            // element.
            get => _federElement.ReibungsKoeffizient;
            set
            {
                _federElement.ReibungsKoeffizient = value;
                OnPropertyChanged(nameof(ReibungsKoeffizient));
            }
        }

        [ReadOnlyProperty]
        public ObservableCollection<Result> Results => _results;

        /// <summary>
        /// Only elements implementing ISekantenModul carry this value; for others the getter gives
        /// null and the setter stores nothing.
        /// </summary>
        public int? SekantenEModul
        {
            get => (_federElement as ISekantenModul)?.SekantenEModul;
            set
            {
                // The result has three states: true lets the value through, false means the demo
                // limit rejected it and the element was reset, and null means the check itself
                // threw.
                bool? demoCheckPassed = CheckDemoVersionValuesAndResetIt(nameof(SekantenEModul), value);

                // Both false and null discard the typed value. Raising the change makes the bound
                // control re-read the element and show the reset or previous value instead.
                if (demoCheckPassed != true)
                {
                    OnPropertyChanged(nameof(SekantenEModul));
                    return;
                }

                if (_federElement is ISekantenModul s)
                {
                    s.SekantenEModul = value;
                    OnPropertyChanged(nameof(SekantenEModul));
                }

                if (_federElement is IQuerkontraktion)
                {
                    // Reads the stored modulus back through the getter, so an element without
                    // ISekantenModul passes null here.
                    Querkontraktionszahl_Orientierung = Deformationskennwerte.GetQuerkontrationsZahlKunststoffe(SekantenEModul, false);
                }
            }
        }

        [ReadOnlyProperty]
        public ObservableCollection<WerkstoffBase> SelectableWerkstoffItems => _selectableWerkstoffItems;

        /// <summary>
        /// Null in this class. Its change is raised after every results update.
        /// </summary>
        [ReadOnlyProperty]
        public virtual string TypeOfRastelementAsText => null;

        [ReadOnlyProperty]
        public virtual string ÜblicherFügeBzwLösewinkelAsText => null;

        [ReadOnlyProperty]
        public bool UnterschiedlicheKunststoffe
        {
            get
            {
                var fe = (FederElementBase)_federElement;
                if (fe == null)
                {
                    return false;
                }
                return fe.WerkstoffKombination?.GetTypeOfWerkstoffKombination() == ETypeOfWerkstoffKombination.UnterschiedlicheKunststoffe;
            }
        }

        /// <summary>
        /// True for any known combination except the same plastic. A missing combination gives false
        /// because `_` is then null.
        /// </summary>
        [ReadOnlyProperty]
        public bool UnterschiedlicheWerkstoffe
        {
            get
            {
                var fe = (FederElementBase)_federElement;
                var typeOfWerkstoffKombination = fe?.WerkstoffKombination?.GetTypeOfWerkstoffKombination();

                return typeOfWerkstoffKombination != null && typeOfWerkstoffKombination != ETypeOfWerkstoffKombination.GleicheKunststoffe;
            }
        }

        /// <summary>
        /// Edits the name of the first material only when that material is a plastic; otherwise the
        /// setter does nothing.
        /// </summary>
        public string WerkstoffBezeichnung1AsKunststoff
        {
            get => _federElement?.WerkstoffKombination?.Werkstoff1AsKunststoff?.Werkstoffbezeichnung;
            set
            {
                if (_federElement?.WerkstoffKombination?.Werkstoff1AsKunststoff == null)
                {
                    return;
                }
                _federElement.WerkstoffKombination.Werkstoff1AsKunststoff.Werkstoffbezeichnung = value;
                // The reference update runs before the list is rebuilt, so the list reflects the
                // combination after the update.
                _federElement.CheckAndUpdateWerkstoffReferences(false);

                OnPropertyChanged(nameof(WerkstoffBezeichnung1AsKunststoff));
                OnPropertyChanged(nameof(WerkstoffbezeichnungenVorhanden));

                UpdateSelectableWerkstoffItemList();
            }
        }

        public string WerkstoffBezeichnung2
        {
            // Shown only when the combination has a second material; the setter ignores input when
            // it is missing.
            get => _federElement?.WerkstoffKombination?.Werkstoff2?.Werkstoffbezeichnung;
            set
            {
                if (_federElement?.WerkstoffKombination?.Werkstoff2 == null)
                {
                    return;
                }
                _federElement.WerkstoffKombination.Werkstoff2.Werkstoffbezeichnung = value;
                _federElement.CheckAndUpdateWerkstoffReferences(false);
                // Of the change notices, only WerkstoffbezeichnungenVorhanden is raised here.
                OnPropertyChanged(nameof(WerkstoffbezeichnungenVorhanden));

                UpdateSelectableWerkstoffItemList();
            }
        }

        /// <summary>
        /// A null element or a missing name check result gives false.
        /// </summary>
        [ReadOnlyProperty]
        public bool WerkstoffbezeichnungenVorhanden => FederElement?.WerkstoffbezeichnungenSindVorhanden() == true;

        public double? ZulässigeDehnungProzent
        {
            // Holds a percent value. DehungResultBrush compares it with the maximum edge-fibre
            // strain result.
            get => _federElement?.ZulässigeDehnung;
            set
            {
                _federElement.ZulässigeDehnung = value;
                OnPropertyChanged(nameof(ZulässigeDehnungProzent));
            }
        }

        /// <summary>
        /// Lets derived classes publish or subscribe on the same aggregator.
        /// </summary>
        protected IEventAggregator EventAggregator => _eventAggregator;

        /// <summary>
        /// Validation Provider from <see cref="IDataErrorInfo"/>-Interface.
        /// The key is the name of the property which is proofed
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        [ReadOnlyProperty]
        public virtual string this[string propertyName]
        {
            get
            {
                // Runs the full input validation on every lookup, whatever property name is asked.
                // No error text is ever returned through this indexer.
                _inputValidationObject?.InputsValidation();
                return null;
            }
        }

        /// <summary>
        /// Re-reads only the secant modulus, and only for elements that carry one. It is virtual so
        /// that other reset values can be refreshed.
        /// </summary>
        public virtual void OnResetDataWeilDemoVersion(object obj)
        {
            if (_federElement is ISekantenModul)
            {
                OnPropertyChanged(nameof(SekantenEModul));
            }
        }

        /// <summary>
        /// Stores the text without notifying; HandleTheInvalidInfo pairs this with the needed
        /// refreshes.
        /// </summary>
        public void SetInvalidInfoMember(string invalidInfo)
        {
            _invalidInfo = invalidInfo;
        }

        public virtual void SetTypeOfWerkstoffKombination(ETypeOfWerkstoffKombination? typeOfWerkstoffKombination)
        {
            // The notice is raised only when the type really changed, under the method's own name.
            if (HandleTheTypeOfWerkstoffKombinationChange(typeOfWerkstoffKombination))
            {
                OnPropertyChanged(nameof(SetTypeOfWerkstoffKombination));
            }
        }

        public virtual void ShowCalculationWindowAndHandleTheInputs_EModul(FederElementBase federElement)
        {
            // The helper returns false when the dialog yields no inputs. Its callback writes
            // through the SekantenEModul setter, so the demo check and the Poisson update both
            // apply to dialog results.
            if (!SnapUiHelper.TryToShowTheEModulWindow(federElement,
                                                       _calculationParameters.EModulInputs,
                                                       out var eModulInputs,
                                                       value => { SekantenEModul = value; }))
            {
                return;
            }

            OnCalcEModulInputsChanged?.Invoke(eModulInputs);
        }

        public void ShowCalculationWindowAndHandleTheInputs_ZulässigeDehnung()
        {
            // Seeds the dialog from the stored inputs, or null without parameters, in strain
            // rather than compression mode. The callback keeps only the strain and ignores the
            // E-modulus argument.
            var zulässigeDehnungInputs =
                SnapUiHelper.Instance.ShowWindowZulässigeDehnungStauchung(_calculationParameters?.ZulässigeDehnungInputs,
                                                                          Deformationskennwerte.ETypeOfVerformung.Dehnung,
                                                                          (dehnungStauchung, eModul) => { ZulässigeDehnungProzent = dehnungStauchung; });
            // A null result skips the notification.
            if (zulässigeDehnungInputs == null)
            {
                return;
            }

            OnCalcZulässigeDehnungInputsChanged?.Invoke(zulässigeDehnungInputs);
        }

        /// <summary>
        /// Writes both angles through their virtual setters. It then re-raises LöseWinkelIsReadOnly
        /// so the view re-reads whether the release angle is editable.
        /// </summary>
        public void UpdateFügeUndLöseWinkel(double? fügeWinkel, double? löseWinkel)
        {
            FügeWinkel = fügeWinkel;
            LöseWinkel = löseWinkel;

            OnPropertyChanged(nameof(LöseWinkelIsReadOnly));
        }

        /// <summary>
        /// The order matters: new combination data first, then the reference update with true, then
        /// the reset of other inputs, and last the list rebuild from the new materials. No change
        /// notices are raised here; HandleTheTypeOfWerkstoffKombinationChange raises them.
        /// </summary>
        public void UpdateWerkstoffKombination(ETypeOfWerkstoffKombination? typeOfWerkstoffKombination)
        {
            FederElement.CreateNewWerkstoffKombinationData(typeOfWerkstoffKombination);
            FederElement.CheckAndUpdateWerkstoffReferences(true);
            FederElement.ResetOtherInputValues();

            UpdateSelectableWerkstoffItemList();
        }

        /// <summary>
        /// Virtual hook used when inputs become invalid. The base version refreshes only the
        /// cross-section image.
        /// </summary>
        protected virtual void CallPropertyChangedEventsForReadOnlyProperties()
        {
            OnPropertyChanged(nameof(AssignedQuerschnittsImageSource));
        }

        /// <summary>
        /// Prüft die übergebenen Bedingungen auf validität.
        /// IM Falle der ungültigkeit für die DemoVersion wird der Wert verworfen und entsprechende Nachrichten an den Anwender gegeben.
        /// </summary>
        /// <param name="propName">Der zurprüfende Name (Member)</param>
        /// <param name="value">der zu prüfende werte</param>
        /// <returns>null im fehlerfall, SnapDemoVersionProvider.IsDemoVersion: true (true=alles gut (also kein weiteres behandeln von fehlern nötig!); false= error gefunden)</returns>
        protected bool? CheckDemoVersionValuesAndResetIt(string propName, object value)
        {
            try
            {
                // In the full version, or for a null value, everything passes unchecked. A null
                // value would otherwise fail the casts below.
                if (!_snapDemoVersionProvider.IsDemoVersion || value == null)
                {
                    return true;
                }

                // The check that runs depends on the element type and the property name compared
                // via nameof. The value is unboxed as int, so a boxed value of another type throws
                // and ends in the null result.
                if (_federElement is ISekantenModul f && propName == nameof(f.SekantenEModul))
                {
                    if (!_snapDemoVersionProvider.CheckEModulOhneReset((int)value, out var invalidInfoDemo))
                    {
                        MessageBox.Show(invalidInfoDemo, Telvibex.Common.Language.Properties.Resources.DemoVersion,
                                        MessageBoxButton.OK, MessageBoxImage.Warning);
                        // The rejected modulus is replaced directly on the element, bypassing the
                        // setter. No change notice is raised here; the calling setter raises it.
                        f.SekantenEModul = 900;

                        return false;
                    }
                }

                // The same snap-height check follows for BiegeFeder, TorsionBase and
                // ZylinderGeschlossen. Each resets the height through the base-class property, and
                // each unboxes the value as double?.
                if (_federElement is BiegeFeder b && propName == nameof(b.SchnappHöhe))
                {
                    if (!_snapDemoVersionProvider.CheckSchnappHöheOhneReset((double?)value, out var invalidInfoDemo))
                    {
                        MessageBox.Show(invalidInfoDemo, Telvibex.Common.Language.Properties.Resources.DemoVersion,
                                        MessageBoxButton.OK, MessageBoxImage.Warning);
                        ((FederElementBase)b).SchnappHöhe = 1.0;

                        return false;
                    }
                }

                if (_federElement is TorsionBase t && propName == nameof(t.SchnappHöhe))
                {
                    if (!_snapDemoVersionProvider.CheckSchnappHöheOhneReset((double?)value, out var invalidInfoDemo))
                    {
                        MessageBox.Show(invalidInfoDemo, Telvibex.Common.Language.Properties.Resources.DemoVersion,
                                        MessageBoxButton.OK, MessageBoxImage.Warning);
                        ((FederElementBase)t).SchnappHöhe = 1.0;

                        return false;
                    }
                }

                if (_federElement is ZylinderGeschlossen z && propName == nameof(z.SchnappHöhe))
                {
                    if (!_snapDemoVersionProvider.CheckSchnappHöheOhneReset((double?)value, out var invalidInfoDemo))
                    {
                        MessageBox.Show(invalidInfoDemo, Telvibex.Common.Language.Properties.Resources.DemoVersion,
                                        MessageBoxButton.OK, MessageBoxImage.Warning);
                        ((FederElementBase)z).SchnappHöhe = 1.0;

                        return false;
                    }
                }

                // Reached for a demo value that passes every applicable check, or for a property
                // that is not checked at all.
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the method name and swallowed, so control falls
                // through to the null result.
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Virtual, so derived classes can replace what the allowed-strain command does.
        /// </summary>
        protected virtual void CmdCalculateZulässigeDehnung_Execute(object obj)
        {
            ShowCalculationWindowAndHandleTheInputs_ZulässigeDehnung();
        }

        /// <summary>
        /// Non-empty info stores the text, clears the results, refreshes the read-only properties
        /// and returns without raising InvalidInfo. Empty info only raises InvalidInfo.
        /// </summary>
        protected void HandleTheInvalidInfo(string invalidInfo)
        {
            SetInvalidInfoMember(invalidInfo);
            if (!string.IsNullOrWhiteSpace(invalidInfo))
            {
                Results.Clear();
                CallPropertyChangedEventsForReadOnlyProperties();

                return;
            }

            OnPropertyChanged("InvalidInfo");
        }

        /// <summary>
        /// Raises one change notice per name, in the given order.
        /// </summary>
        protected void NotifyPropertiesChanged(params string[] propertyNames)
        {
            foreach (var item in propertyNames)
            {
                OnPropertyChanged(item);
            }
        }

        protected virtual void OnProjectDataUpdated(Dex_ProjectDataUpdated payload)
        {
            // Only latching element type changes are handled. The validator first receives the
            // project's current element and then revalidates, so InputValidationObject must be set
            // by then.
            if (payload.TypeOfChangedData == typeof(ETypeOfRastelement)) // update the FederElement in the InputValidationObject when the TypeOfRastelement has changed
            {
                InputValidationObject.SetRastElementMember(payload.SnapProject.FederElement);
                InputValidationObject.InputsValidation();
            }
        }

        /// <summary>
        /// Replaces the contents in place: clear, then add each result. A null result list leaves
        /// the collection empty.
        /// </summary>
        protected virtual void OnResultsChanged(Dex_Project2Results valueTuple)
        {
            _results.Clear();
            valueTuple.Results?.ForEach(result => { _results.Add(result); });

            // These three derived properties read _results, so they are refreshed after the
            // refill.
            OnPropertyChanged(nameof(LöseKraftInfo));
            OnPropertyChanged(nameof(MaximaleRandfaserDehnungResultBrush));
            OnPropertyChanged(nameof(TypeOfRastelementAsText));
        }

        /// <summary>
        /// Material 1 is added only as a plastic, and material 2 is skipped for the same plastic.
        /// For example, plastic-metal lists both materials, while the same plastic lists at most material 1.
        /// </summary>
        protected void UpdateSelectableWerkstoffItemList()
        {
            _selectableWerkstoffItems.Clear();

            if (FederElement?.WerkstoffKombination?.Werkstoff1AsKunststoff != null)
            {
                _selectableWerkstoffItems.Add(FederElement.WerkstoffKombination.Werkstoff1AsKunststoff);
            }

            var checkType = FederElement?.WerkstoffKombination?.GetTypeOfWerkstoffKombination();
            if (FederElement?.WerkstoffKombination?.Werkstoff2 != null && checkType != ETypeOfWerkstoffKombination.GleicheKunststoffe)
            {
                _selectableWerkstoffItems.Add(FederElement.WerkstoffKombination.Werkstoff2);
            }
        }

        private void CmdCalculateEModul_Execute(object obj)
        {
            // The command parameter is expected to be the element; any other parameter arrives as
            // null.
            ShowCalculationWindowAndHandleTheInputs_EModul(obj as FederElementBase);
        }

        private void CmdCalculateReibwert_Execute(object obj)
        {
            // Shows a message and stops when the combination or the material names are missing.
            if (!InputDataForReibwertberechnungComplete())
            {
                return;
            }

            var typeOfWerkstoffKombination = FederElement?.WerkstoffKombination?.GetTypeOfWerkstoffKombination();

            // The dialog receives the stored inputs, both material names and the combination. Its
            // callback writes the chosen friction through ReibungsKoeffizient.
            var reibwertInputs = SnapUiHelper.Instance.ShowWindowReibwert(_calculationParameters?.ReibwertInputs,
                                                                          WerkstoffBezeichnung1AsKunststoff,
                                                                          WerkstoffBezeichnung2,
                                                                          typeOfWerkstoffKombination,
                                                                          result => { ReibungsKoeffizient = result; });

            OnCalcReibwertInputsChanged?.Invoke(reibwertInputs);
        }

        /// <summary>
        /// Without an allowed strain the brush is black. It is also black when the named result
        /// exists and the allowed strain is at least that result; in every other case, including a
        /// missing result, it is crimson. For example, allowed 2.0 against result 2.5 gives
        /// crimson, and against 1.8 gives black.
        /// </summary>
        private Brush DehungResultBrush(string name)
        {
            if (_federElement?.ZulässigeDehnung == null)
            {
                return Brushes.Black;
            }

            var zulassDehnungTemp = _results?.SingleOrDefault(m => m.Name == name)?.ValueVon as double?;
            if (zulassDehnungTemp != null && _federElement.ZulässigeDehnung >= zulassDehnungTemp)
            {
                return Brushes.Black;
            }

            return Brushes.Crimson;
        }

        private bool HandleTheTypeOfWerkstoffKombinationChange(ETypeOfWerkstoffKombination? value)
        {
            // Nothing happens when the requested type equals the current one, so repeated
            // selections cause no reset.
            if (FederElement?.GetTypeOfWerkstoffKombination() != value)
            {
                UpdateWerkstoffKombination(value);

                // Cleared together with the reset inputs because it was derived from the previous
                // modulus.
                Querkontraktionszahl_Orientierung = null;
                // Notifies in one call every property that depends on the material combination or
                // on the reset inputs.
                NotifyPropertiesChanged(nameof(InvalidInfo), nameof(IsGeschlosseneZylinderSnapVerb), nameof(KombinationKunststoffMetall),
                                        nameof(MaximaleRandfaserDehnungResultBrush), nameof(Querkontraktionszahl_Orientierung), nameof(ReibungsKoeffizient),
                                        nameof(Results), nameof(SekantenEModul), nameof(SelectableWerkstoffItems), nameof(UnterschiedlicheKunststoffe),
                                        nameof(UnterschiedlicheWerkstoffe), nameof(WerkstoffBezeichnung1AsKunststoff), nameof(WerkstoffBezeichnung2),
                                        nameof(WerkstoffbezeichnungenVorhanden), nameof(ZulässigeDehnungProzent));
                return true;
            }

            return false;
        }

        private bool InputDataForReibwertberechnungComplete()
        {
            var typeOfWerkstoffKombination = FederElement?.WerkstoffKombination?.GetTypeOfWerkstoffKombination();
            // Without any combination, the friction dialog cannot be opened.
            if (typeOfWerkstoffKombination == null)
            {
                MessageBox.Show(WindowsHelper.GetAppMainWindow(), Resources.Wählen_Sie_zunächst_die_Werkstoff_Kombination_aus_,
                                Resources.Reibwert_ermitteln, MessageBoxButton.OK);
                return false;
            }

            // Two different plastics need both names, while the same plastic and plastic-metal need
            // only the first name.
            if (typeOfWerkstoffKombination == ETypeOfWerkstoffKombination.UnterschiedlicheKunststoffe)
            {
                if ((string.IsNullOrWhiteSpace(WerkstoffBezeichnung1AsKunststoff) || string.IsNullOrWhiteSpace(WerkstoffBezeichnung2)))
                {
                    MessageBox.Show(WindowsHelper.GetAppMainWindow(), Resources.Legen_Sie_bitte_zunächst_die_Werkstoffbezeichnungen_fest,
                                    Resources.Reibwert_ermitteln, MessageBoxButton.OK);
                    return false;
                }
            }

            if (typeOfWerkstoffKombination == ETypeOfWerkstoffKombination.GleicheKunststoffe ||
                typeOfWerkstoffKombination == ETypeOfWerkstoffKombination.KunststoffMetall)
            {
                if (string.IsNullOrWhiteSpace(WerkstoffBezeichnung1AsKunststoff))
                {
                    MessageBox.Show(WindowsHelper.GetAppMainWindow(), Resources.Legen_Sie_bitte_zunächst_die_Werkstoffbezeichnungen_fest,
                                    Resources.Reibwert_ermitteln, MessageBoxButton.OK);
                    return false;
                }
            }

            // Reached only when the combination is set and the required names are present.
            return true;
        }
    }
}
