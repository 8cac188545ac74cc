/*
 * Backs the gear-pair input screen. Every bound input property writes into one shared GearProject,
 * and each change event from that project starts a full recalculation pass. The pass first fills
 * in dependent inputs (speeds, torques, nominal power, load cycles). It then calls the
 * LogicZahnradberechnung steps in a fixed order, filling InterimResults and one
 * WerkstoffWerteProvider per gear side, and finally raises change notifications for all results.
 * Choosing a material rebuilds that side's provider before the next pass, and validation feeds
 * both a message list and five coloured input-group headers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Telvibex.Common;
using Telvibex.Common.App.DataExchange;
using Telvibex.Common.App.Settings;
using Telvibex.Common.Logics;
using Telvibex.Common.Wpf;
using Telvibex.Common.Wpf.Applications;
using Telvibex.Common.Wpf.Applications.DataExchange;
using Telvibex.Common.Wpf.Behaviors;
using Telvibex.Datamodel.Common;
using Telvibex.Datamodel.Metalle;
using Telvibex.Datamodel.Plastics;
using Telvibex.EventLogging;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.VelvaTra.Logic.Gear;
using Telvibex.VelvaTra.Project;
using Telvibex.PrismEvents;
using Telvibex.PrismServices;
using Telvibex.Standard.VelvaTra;
using Newtonsoft.Json;
using VelvaTra.Gear.Domain;
using VelvaTra.Gear.Ui.ItemViewModels;
using VelvaTra.Gear.Ui.PrismEvents;
using VelvaTra.Gear.Ui.Providers;
using VelvaTra.Gear.Ui.ViewModels.OwnPolymers;
using VelvaTra.Gear.Ui.Views;
using VelvaTra.Gear.Ui.Views.PrintPreview;
using Prism.Events;
using Resources = VelvaTra.Language.Properties.Resources;

namespace VelvaTra.Gear.Ui.ViewModels
{
    /// <summary>
    /// Single view model for the gear screen, reached through Instance; it implements
    /// IDataErrorInfo so WPF bindings with error validation query the indexer for each bound
    /// property.
    /// </summary>
    public class ProjectViewModel : BaseViewmodel, IDataErrorInfo
    {
        public enum EDataChangeContext
        {
            Normal,
            LoadData = 10
        }

        /// <summary>
        /// Backing field for the shared object that Instance creates on first access.
        /// </summary>
        private static ProjectViewModel instance;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Header colour for an input group that still has missing or invalid inputs; the five
        /// group brushes return it instead of black.
        /// </summary>
        private readonly Brush _offeneAufgabenBrush = Brushes.MediumVioletRed;
        /// <summary>
        /// Holds one validation message per input group, written by ValidationGetErrorForProperty;
        /// its ErrorChanged event makes the constructor's handler re-raise the five group brushes.
        /// </summary>
        private InputGroupsProvider _inputGroupsProvider = new InputGroupsProvider();
        /// <summary>
        /// Intermediate values of one calculation pass. They are reset before each pass, and the
        /// field is passed by ref into some logic calls, so the logic may replace the object.
        /// </summary>
        private InterimResults _interimResults = new InterimResults();
        private ICommand _cmdShowNormalModulSelection;
        private string _currentProjectFilePath;
        private string _dataVersion;
        private string _info;
        private bool _isItTheFirstView;
        /// <summary>
        /// Calculation engine used by every step of HandleProjectPropertyChangesAndDependencies and
        /// by the pitch diameter properties.
        /// </summary>
        private LogicZahnradberechnung _logicZahnradBerechnung = new LogicZahnradberechnung();
        private ILoggingService _loggingService;
        /// <summary>
        /// The model behind almost every input property; the constructor subscribes to its
        /// PropertyChanged, which is what starts each recalculation pass.
        /// </summary>
        private GearProject _project = new GearProject();
        /// <summary>
        /// Result fields written at the end of a calculation pass and cleared to null by
        /// ResetMembersBeforeCalculation; null means the value could not be computed yet.
        /// </summary>
        private double? _rechnerischeZahnverformung;
        private WerkstoffItemViewModel _selectedWerkstoffRad;
        private WerkstoffItemViewModel _selectedWerkstoffRitzel;
        private double? _sicherheitZahnflankenPressung;
        /// <summary>
        /// Filled from GearProject.Validation. Only Clear and AddRange ever touch it, so the bound
        /// collection instance stays the same for the whole lifetime of the view model.
        /// </summary>
        private OptimizedObservableCollection<string> _validationInfos = new OptimizedObservableCollection<string>();
        /// <summary>
        /// Per-side material values and per-side results. A new provider replaces the old one
        /// whenever that side's material is selected or its data edited, and the calculation steps
        /// receive it by ref, so they may replace it too.
        /// </summary>
        private WerkstoffWerteProvider _werkstoffWerteProviderRad;
        private WerkstoffWerteProvider _werkstoffWerteProviderRitzel;
        private double? _zahnflankenTemperatur;
        private double? _zahnmasseTemperatur;
        private double? _zulässigeZahnverformung;

        /// <summary>
        /// Resolves the logging service and event aggregator from the shared service manager. It
        /// then wires project changes to recalculation, fills the initial validation list, and
        /// subscribes to licence and own-polymer edit events.
        /// </summary>
        public ProjectViewModel()
        {
            try
            {
                _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
                _eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();
                // From here on, every reported change of the project runs
                // _project_OnPropertyChanged, which recalculates unless only project metadata
                // changed.
                _project.PropertyChanged += _project_OnPropertyChanged;
                // Fills the message list right away, so the screen shows the open inputs of the
                // empty project before any edit.
                UpdateValidationInfos(_project.Validation());
                // The licence result decides whether the demo limits in the setters apply; see
                // OnLicenseChecked.
                _eventAggregator.GetEvent<LicenseCheckedEvent>().Subscribe(OnLicenseChecked);
                // Editing an own polymer file rebuilds the provider of every side that uses that
                // file; see OnPolymerDataChanged.
                _eventAggregator.GetEvent<OwnPolymerDataEditedEvent>().Subscribe(OnPolymerDataChanged);
                // A group's error state changes the colour of its header, so all five group
                // brushes are re-raised whenever any group error changes.
                _inputGroupsProvider.ErrorChanged += () =>
                {
                    NotifyPropertyChanged(m => Geometriestufe_Normalmodul_Brush);
                    NotifyPropertyChanged(m => Arbeitsweise_Drehzahl_Leistung_Brush);
                    NotifyPropertyChanged(m => Schmierung_Temperatur_Laufzeit_Brush);
                    NotifyPropertyChanged(m => Verzahnung_Zähnezahl_Zahnbreite_Abschirmung_Brush);
                    NotifyPropertyChanged(m => Werkstoffe_Werkstoffpaarung_Brush);
                };
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Created on first read and reused afterwards; all callers share the same project and
        /// results.
        /// </summary>
        public static ProjectViewModel Instance
        {
            get { return instance ?? (instance = new ProjectViewModel()); }
        }

        /// <summary>
        /// A value typed here lasts only while the operation mode is eigener_Anwendungsfaktor. For
        /// any other mode, Hppc_ArbeitsweiseAntrieb overwrites it with the factor of that mode on
        /// the next mode change or full recalculation.
        /// </summary>
        public double? AnwendungsFaktor
        {
            get
            {
                return _project.AnwendungsFaktor;
            }
            set
            {
                _project.AnwendungsFaktor = value;
                NotifyPropertyChanged(m => AnwendungsFaktor);
            }
        }

        /// <summary>
        /// Needs two conditions to show black: the project reports the group's inputs as complete,
        /// and the indexer has stored no error for the group. Either an incomplete input or a
        /// stored error gives the highlight brush.
        /// </summary>
        public Brush Arbeitsweise_Drehzahl_Leistung_Brush
        {
            get
            {
                if (!Arbeitsweise_Drehzahl_Leistung_InputsOk || _inputGroupsProvider.GetValidationErrorOfGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Arbeitsweise_Drehzahl_Leistung) != null)
                    return _offeneAufgabenBrush;
                return Brushes.Black;
            }
        }


        public bool Arbeitsweise_Drehzahl_Leistung_InputsOk
        {
            get { return _project.Arbeitsweise_Drehzahl_Leistung_InputsOk; }
        }

        /// <summary>
        /// Read from the interim results, which GetBestimmendeLastwechselZahlen fills during a
        /// pass; it is null after a reset until that step succeeds.
        /// </summary>
        public long? BestimmendeLastWechselzahl
        {
            get
            {
                return _interimResults.BestimmendeLastwechselzahl;
            }
        }

        /// <summary>
        /// Turns crimson only when the computed deformation reaches or exceeds the allowed one. For
        /// example, an allowed 0.5 against a computed 0.5 gives crimson, and against 0.4 gives
        /// black. The brush stays black while either value is missing.
        /// </summary>
        public Brush BrushRechnerischeZahnverformung

        {
            get
            {
                if (_zulässigeZahnverformung.HasValue && _rechnerischeZahnverformung.HasValue)
                {
                    if (_zulässigeZahnverformung.Value > _rechnerischeZahnverformung.Value)
                        return Brushes.Black;
                    return Brushes.Crimson;
                }
                return Brushes.Black;
            }
        }

        /// <summary>
        /// Turns crimson only when the flank temperature is strictly above the allowed one. For
        /// example, 120 against an allowed 120 stays black, and 121 turns crimson. It also stays
        /// black while either value is missing.
        /// </summary>
        public Brush BrushZahnflankenTemperatur
        {
            get
            {
                if (_zahnflankenTemperatur.HasValue && _interimResults.ZulaessigeZahnflankenTemperatur.HasValue)
                {
                    if (_zahnflankenTemperatur.Value > _interimResults.ZulaessigeZahnflankenTemperatur.Value)
                        return Brushes.Crimson;
                    return Brushes.Black;
                }
                return Brushes.Black;
            }
        }

        /// <summary>
        /// The own friction value can only be entered in the full version; OnLicenseChecked
        /// re-raises this after changing the demo flag.
        /// </summary>
        public bool CanInputReibwert
        {
            get { return !GearDemoVersionProvider.Instance.IsDemoVersion; }
        }

        /// <summary>
        /// Created once on first read and cached, so the binding always gets the same command
        /// object.
        /// </summary>
        public ICommand CmdShowNormalModulSelection
        {
            get
            {
                return _cmdShowNormalModulSelection ??
                       (_cmdShowNormalModulSelection = new RelayCommand(CmdShowNormalModulSelection_Execute));
            }
        }

        /// <summary>
        /// Default save target of SaveProjectExecute. LoadTheProject sets it, and
        /// ResetDataForNewProject clears it.
        /// </summary>
        public string CurrentProjectFilePath
        {
            get { return _currentProjectFilePath; }
            set
            {
                _currentProjectFilePath = value;
                NotifyPropertyChanged(m => CurrentProjectFilePath);
            }
        }

        /// <summary>
        /// Filled by LoadTheProject with the version stored in the loaded data container; saving
        /// always writes its own fixed version instead.
        /// </summary>
        public string DataVersion
        {
            get { return _dataVersion; }
            set
            {
                _dataVersion = value;
                NotifyPropertyChanged(m => DataVersion);
            }
        }

        /// <summary>
        /// Chooses the direction of the power and torque handlers. When true, torque is the input
        /// and nominal power is derived from it; when false, power is the input and both torques
        /// are derived from it.
        /// </summary>
        public bool DrehmomentIstBekannt
        {
            get
            {
                return _project.DrehMomentIstBekannt;
            }
            set
            {
                _project.DrehMomentIstBekannt = value;
                NotifyPropertyChanged(m => DrehmomentIstBekannt);
            }
        }

        /// <summary>
        /// Writing here changes the project, and the resulting pass runs Hppc_DrehmomentRad, which
        /// derives the Ritzel torque and the nominal power from this value when the torque is
        /// known.
        /// </summary>
        public double? DrehmomentRad
        {
            get
            {
                return _project.DrehmomentRad;
            }
            set
            {
                _project.DrehmomentRad = value;
                NotifyPropertyChanged(m => DrehmomentRad);
            }
        }

        public double? DrehmomentRitzel
        {
            get
            {
                return _project.DrehmomentRitzel;
            }
            set
            {
                _project.DrehmomentRitzel = value;
                NotifyPropertyChanged(m => DrehmomentRitzel);
            }
        }

        /// <summary>
        /// The demo check either accepts the value or shows its message and stores a fixed
        /// replacement speed instead. Exactly one of the two callbacks runs, and the notification
        /// afterwards makes the view show what was really stored.
        /// </summary>
        public double? DrehzahlRad
        {
            get
            {
                return _project.DrehzahlRad;
            }
            set
            {
                // The first callback receives the demo message text and stores the replacement;
                // the second stores the entered value unchanged.
                GearDemoVersionProvider.Instance.DrehzahlEingabe(value,
                    info =>
                    {
                        MessageBox.Show(info, Resources.VelvaTra__DEMO_Version_, MessageBoxButton.OK,
                                        MessageBoxImage.Information);
                        _project.DrehzahlRad = 500;
                    },
                    () =>
                    {
                        _project.DrehzahlRad = value;
                    });

                // Raised in both cases, so that after a demo replacement the text box shows the
                // stored value rather than the rejected one.
                NotifyPropertyChanged(m => DrehzahlRad);
            }
        }

        /// <summary>
        /// Same demo handling as DrehzahlRad, with its own replacement value. A stored change also
        /// reaches Hppc_Drehzahlen, which derives the Rad speed from this one.
        /// </summary>
        public double? DrehzahlRitzel
        {
            get
            {
                return _project.DrehzahlRitzel;
            }
            set
            {
                GearDemoVersionProvider.Instance.DrehzahlEingabe(value,
                    info =>
                    {
                        MessageBox.Show(info, Resources.VelvaTra__DEMO_Version_, MessageBoxButton.OK,
                                        MessageBoxImage.Information);
                        _project.DrehzahlRitzel = 1400;
                    },
                    () =>
                    {
                        _project.DrehzahlRitzel = value;
                    });
                NotifyPropertyChanged(m => DrehzahlRitzel);
            }
        }

        /// <summary>
        /// Shared result slot of the indexer. ValidationGetErrorForProperty clears it and then
        /// refills it for the property being asked about, so it only holds the last checked
        /// property's message.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Only the file name part of the selected material's own-polymer file. It is null when no
        /// material is selected or the material has no file, since Path.GetFileName returns null
        /// for null.
        /// </summary>
        public string FileInfoRad
        {
            get
            {
                return Path.GetFileName(_selectedWerkstoffRad?.FilePath);
            }
        }
        public string FileInfoRitzel
        {

            get
            {
                return Path.GetFileName(_selectedWerkstoffRitzel?.FilePath);
            }
        }

        /// <summary>
        /// Header colour of the stage and module group, using the same two conditions as the other
        /// group brushes.
        /// </summary>
        public Brush Geometriestufe_Normalmodul_Brush
        {
            get
            {
                if (!_project.Geometriestufe_Normalmodul_InputsOk || _inputGroupsProvider.GetValidationErrorOfGroupKontext(InputGroupsProvider.ETypeOfInputGroup.GetriebeStufe_NormalModul) != null)
                    return _offeneAufgabenBrush;
                return Brushes.Black;
            }
        }

        public int? GetriebeGesamtLaufzeit
        {
            get
            {
                return _project.GetriebeGesamtLaufzeit;
            }
            set
            {
                _project.GetriebeGesamtLaufzeit = value;
                NotifyPropertyChanged(m => GetriebeGesamtLaufzeit);
            }
        }

        public double? GetriebeNennLeistung
        {
            get
            {
                return _project.GetriebeNennLeistung;
            }
            set
            {
                _project.GetriebeNennLeistung = value;
                NotifyPropertyChanged(m => GetriebeNennLeistung);
            }
        }

        /// <summary>
        /// Sketch of the selected stage type, loaded from this assembly's embedded resources; null
        /// when no stage is chosen or the value is unknown.
        /// </summary>
        public object ImageGetriebestufe
        {
            get
            {
                if (!_project.TypeOfGetriebeStufe.HasValue)
                    return null;
                switch (_project.TypeOfGetriebeStufe.Value)
                {
                    case BetriebsdatenZahnrad.ETypeOfGetriebeStufe.Innenrad_Stufe:
                        return
                            Images.GetBitmapImageFromResources(
                                "/VelvaTra.Gear.Ui;component/Resources/InnenRadstufeSmall.png");
                    case BetriebsdatenZahnrad.ETypeOfGetriebeStufe.Aussenrad_Stufe:
                        return
                            Images.GetBitmapImageFromResources(
                                "/VelvaTra.Gear.Ui;component/Resources/AussenRadstufeSmall.png");
                    case BetriebsdatenZahnrad.ETypeOfGetriebeStufe.Planetenrad_Stufe:
                        return
                            Images.GetBitmapImageFromResources(
                                "/VelvaTra.Gear.Ui;component/Resources/PlanetenRadstufeSmall.png");
                    default:
                        return null;
                }
            }
        }

        public string Info
        {
            get
            {
                return _info;
            }
            set
            {
                _info = value;
                NotifyPropertyChanged(m => Info);
            }
        }

        /// <summary>
        /// Root strength note for the Rad side. A metal wheel always gets the fixed "not
        /// calculated" text, checked before any values. Otherwise the note stays null until both
        /// the allowed strength and the present root stress exist.
        /// </summary>
        public string InfoSicherheitZahnfussfestigkeitRad
        {
            get
            {
                if (_project.WerkstoffGrossesRad is Metall)
                    return Resources.wird_nicht_berechnet__Metall_Rad_;
                if (_werkstoffWerteProviderRad?.ZulässigeZahnfussFestigkeit == null ||
                    _werkstoffWerteProviderRad?.ZahnfussSpannung == null)
                {
                    return null;
                }
                // Builds the allowed and present stresses into one parenthesised text with the
                // unit N/mm² at the end, using the two format resources.
                return "(" +
                       string.Format(Resources.zul___0_0___,
                                     _werkstoffWerteProviderRad.ZulässigeZahnfussFestigkeit) + " / " +
                       string.Format(Resources.vorh___0_0___,
                                     _werkstoffWerteProviderRad.ZahnfussSpannung) + " [N/mm²])";
            }
        }

        /// <summary>
        /// Same rules as the Rad note, applied to the small-gear material and the Ritzel provider.
        /// </summary>
        public string InfoSicherheitZahnfussfestigkeitRitzel
        {
            get
            {
                if (_project.WerkstoffKleinesRad is Metall)
                    return Resources.wird_nicht_berechnet__Metall_Ritzel_;

                if (_werkstoffWerteProviderRitzel?.ZulässigeZahnfussFestigkeit == null ||
                    _werkstoffWerteProviderRitzel?.ZahnfussSpannung == null)
                {
                    return null;
                }
                return "(" +
                       string.Format(Resources.zul___0_0___,
                                     _werkstoffWerteProviderRitzel.ZulässigeZahnfussFestigkeit) + " / " +
                       string.Format(Resources.vorh___0_0___,
                                     _werkstoffWerteProviderRitzel.ZahnfussSpannung) + " [N/mm²])";
            }
        }

        /// <summary>
        /// Null until both the computed flank temperature and its allowed limit exist; then it
        /// shows only the allowed value with the unit °C.
        /// </summary>
        public string InfoZahnflankenTemperatur
        {
            get
            {
                if (!ZahnflankenTemperatur.HasValue || !InterimResults.ZulaessigeZahnflankenTemperatur.HasValue)
                    return null;
                return "(" +
                       string.Format(Resources.zul___0_0___, InterimResults.ZulaessigeZahnflankenTemperatur) +
                       " [°C])";
            }
        }

        public InterimResults InterimResults
        {
            get { return _interimResults; }
        }

        public bool IsDemoVersion
        {
            get { return GearDemoVersionProvider.Instance.IsDemoVersion; }
        }

        /// <summary>
        /// Three states: null while no toothing type is chosen, true for straight toothing, and
        /// false for helical toothing.
        /// </summary>
        public bool? IsGeradVerzahnung
        {
            get
            {
                return _project?.TypeOfVerzahnung == null ? (bool?)null : _project?.TypeOfVerzahnung == GearProject.ETypeOfVerzahnung.GeradVerzahnung;
            }
        }

        /// <summary>
        /// Always true or false, never null: true for closed and partly closed housings, false for
        /// open ones and when no housing type is chosen.
        /// </summary>
        public bool? IsGeschlossenesGetriebe
        {
            get
            {
                return _project.TypeOfGetriebeAbschirmung != null &&
                       (_project.TypeOfGetriebeAbschirmung == BetriebsdatenZahnrad.ETypeOfGetriebeAbschirmung.geschlossenesGetriebe ||
                        _project.TypeOfGetriebeAbschirmung == BetriebsdatenZahnrad.ETypeOfGetriebeAbschirmung.teilgeschlossenesGetriebe);
            }
        }

        /// <summary>
        /// Set to true by OnLicenseChecked; nothing else in this view model reads it.
        /// </summary>
        public bool IsItTheFirstView
        {
            get { return _isItTheFirstView; }
            set
            {
                _isItTheFirstView = value;
                NotifyPropertyChanged(m => IsItTheFirstView);
            }
        }

        /// <summary>
        /// True only for the interrupted runtime type. When the type is missing or continuous,
        /// Hppc_TypeOfGetriebeLaufzeit also clears the duty cycle.
        /// </summary>
        public bool IsUnterbrocheneGetriebelaufzeit
        {
            get
            {
                return _project.TypeOfGetriebeLaufzeit != null &&
                       _project.TypeOfGetriebeLaufzeit == BetriebsdatenZahnrad.ETypeOfGetriebeLaufzeit.UnterbrocheneGetriebelaufzeit;
            }
        }

        /// <summary>
        /// Can also be set from the selection dialog of CmdShowNormalModulSelection.
        /// ValidationGetErrorForProperty rejects values below 0.05 mm.
        /// </summary>
        public double? NormalModule
        {
            get
            {
                return _project.NormalModul;
            }
            set
            {
                _project.NormalModul = value;
                NotifyPropertyChanged(m => NormalModule);
            }
        }

        public double? OberflaecheGetriebegehaeuse
        {
            get
            {
                return _project.OberflaecheGetriebegehaeuse;
            }
            set
            {
                _project.OberflaecheGetriebegehaeuse = value;
                NotifyPropertyChanged(m => OberflaecheGetriebegehaeuse);
            }
        }

        /// <summary>
        /// Builds a new view model on every read from the selected material's own-polymer file. It
        /// gives null when the material has no file or the file manager cannot create an instance
        /// from it.
        /// </summary>
        public OwnPolymerViewModel OwnPolymerViewModelOfSelectedWerkstoffRad
        {
            get
            {
                if (string.IsNullOrEmpty(_selectedWerkstoffRad?.FilePath))
                {
                    return null;
                }

                var instance = OwnPolymersFileManager.Instance.CreateInstance(_selectedWerkstoffRad?.FilePath);

                if (instance == null)
                {
                    return null;
                }

                return new OwnPolymerViewModel(instance);
            }
        }

        public OwnPolymerViewModel OwnPolymerViewModelOfSelectedWerkstoffRitzel
        {
            get
            {
                if (string.IsNullOrEmpty(_selectedWerkstoffRitzel?.FilePath))
                {
                    return null;
                }

                var instance = OwnPolymersFileManager.Instance.CreateInstance(_selectedWerkstoffRitzel?.FilePath);

                if (instance == null)
                {
                    return null;
                }

                return new OwnPolymerViewModel(instance);
            }
        }

        /// <summary>
        /// Replaces the model object and notifies the view; the constructor's change handler was
        /// attached to the object created with the field.
        /// </summary>
        public GearProject Project
        {
            get { return _project; }
            set
            {
                _project = value;
                NotifyPropertyChanged(m => Project);
            }
        }

        public double? RechnerischeZahnverformung
        {
            get { return _rechnerischeZahnverformung; }
            set
            {
                _rechnerischeZahnverformung = value;
                NotifyPropertyChanged(m => RechnerischeZahnverformung);
            }
        }

        /// <summary>
        /// Computed again on every read from the current lubrication and material pairing; null
        /// when the logic cannot supply a value.
        /// </summary>
        public double? ReibwertDerZahnradKombination
        {
            get { return LogicZahnradberechnung.GetOrCalcReibwert(_project.TypeOfSchmierung, _project.ZahnPaarung); }
        }

        public double? ReibwertEnteredValue
        {
            get
            {
                return _project.ReibwertEnteredValue;
            }
            set
            {
                _project.ReibwertEnteredValue = value;
                NotifyPropertyChanged(m => ReibwertEnteredValue);
            }
        }

        /// <summary>
        /// Rebuilt on every read. With no friction value, the format slot receives a single space.
        /// The formatted text is split into WPF inline runs by FormattedTextBehavior, and a new
        /// collection is returned each time.
        /// </summary>
        public ObservableCollection<Inline> ReibwertTextGewählteWerkstoffKombination
        {
            get
            {
                var text = ReibwertDerZahnradKombination == null
                    ? string.Format(
                        Resources.den_Reibwert__b__0_0______b____der_gewählten_Zahnrad_Werkstoff_Kombination__verwenden,
                        " ")
                    : string.Format(
                        Resources.den_Reibwert__b__0_0______b____der_gewählten_Zahnrad_Werkstoff_Kombination__verwenden,
                        ReibwertDerZahnradKombination.Value);

                return new ObservableCollection<Inline>(FormattedTextBehavior.CreateInlines(text));
            }
        }

        /// <summary>
        /// Duty cycle of interrupted operation. Hppc_TypeOfGetriebeLaufzeit clears it for
        /// continuous runtime, and validation accepts 1 to 99.
        /// </summary>
        public int? RelativeEinschaltdauer
        {
            get
            {
                return _project.RelativeEinschaltdauer;
            }
            set
            {
                _project.RelativeEinschaltdauer = value;
                NotifyPropertyChanged(m => RelativeEinschaltdauer);
            }
        }

        /// <summary>
        /// The demo check also receives the stage type, so the limit depends on the kind of stage.
        /// A rejected value is replaced by a fixed count, and the notification shows the stored
        /// count.
        /// </summary>
        public int? RitzelAnzahl
        {
            get
            {
                return _project.RitzelAnzahl;
            }
            set
            {
                GearDemoVersionProvider.Instance.RitzelAnzahlEingabe(_project.TypeOfGetriebeStufe, value,
                    info =>
                    {
                        MessageBox.Show(info, Resources.VelvaTra__DEMO_Version_, MessageBoxButton.OK,
                                        MessageBoxImage.Information);
                        _project.RitzelAnzahl = 4;
                    },
                    () =>
                    {
                        _project.RitzelAnzahl = value;
                    });

                NotifyPropertyChanged(m => RitzelAnzahl);
            }
        }

        /// <summary>
        /// Header colour of the lubrication, temperature and runtime group, using the same two
        /// conditions as the other group brushes.
        /// </summary>
        public Brush Schmierung_Temperatur_Laufzeit_Brush
        {
            get
            {
                if (!Schmierung_Temperatur_Laufzeit_InputsOk || _inputGroupsProvider.GetValidationErrorOfGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Schmierung_Temperatur_Laufzeit) != null)
                    return _offeneAufgabenBrush;
                return Brushes.Black;
            }
        }
        public bool Schmierung_Temperatur_Laufzeit_InputsOk
        {
            get { return _project.Schmierung_Temperatur_Laufzeit_InputsOk; }
        }

        /// <summary>
        /// The demo check also receives the toothing type. A rejected angle is replaced by a fixed
        /// angle, and validation separately requires 1 to 30 degrees for helical toothing.
        /// </summary>
        public double? SchraegungsWinkel
        {
            get
            {
                return _project.SchraegungsWinkel;
            }
            set
            {
                GearDemoVersionProvider.Instance.SchraegungsWinkelEingabe(_project.TypeOfVerzahnung, value,
                    info =>
                    {
                        MessageBox.Show(info, Resources.VelvaTra__DEMO_Version_, MessageBoxButton.OK,
                                        MessageBoxImage.Information);
                        _project.SchraegungsWinkel = 11;
                    },
                    () =>
                    {
                        _project.SchraegungsWinkel = value;
                    });

                NotifyPropertyChanged(m => SchraegungsWinkel);
            }
        }

        /// <summary>
        /// Selecting a material rebuilds the Rad provider first, so values computed for the
        /// previous material do not carry over. It then stores the material and its file in the
        /// project, refreshes the dependent friction texts, and announces the selection to other
        /// views.
        /// </summary>
        public WerkstoffItemViewModel SelectedWerkstoffRad
        {
            get { return _selectedWerkstoffRad; }
            set
            {
                _selectedWerkstoffRad = value;
                // The provider is passed by ref, so the field itself is replaced; isRitzel false
                // marks it as the Rad side.
                WerkstoffOderWerkstoffdatenWurdenGeaendert(value?.Werkstoff, ref _werkstoffWerteProviderRad, false);
                _project.ZahnPaarung.WerkstoffRad = value?.Werkstoff;
                // An empty path tells SetWerkstoffOderWerkstoffdateiMembers to save the material's
                // designation instead of a file reference.
                _project.WerkstoffDateiRad = _selectedWerkstoffRad?.FilePath;
                NotifyPropertyChanged(m => SelectedWerkstoffRad);
                NotifyPropertyChanged(m => OwnPolymerViewModelOfSelectedWerkstoffRad);
                NotifyPropertyChanged(m => ReibwertDerZahnradKombination);
                NotifyPropertyChanged(m => ReibwertTextGewählteWerkstoffKombination);
                // Other views receive the side and the selected item; null is published when the
                // selection is cleared.
                _eventAggregator.GetEvent<WerkstoffSelectedEvent>()
                                .Publish(new KeyValuePair<ETypeOfKontext, WerkstoffItemViewModel>(
                                    ETypeOfKontext.Rad, _selectedWerkstoffRad));
            }
        }

        /// <summary>
        /// Mirror of SelectedWerkstoffRad for the small gear; isRitzel true marks the provider as
        /// the Ritzel side, and the event carries ETypeOfKontext.Ritzel.
        /// </summary>
        public WerkstoffItemViewModel SelectedWerkstoffRitzel
        {
            get { return _selectedWerkstoffRitzel; }
            set
            {
                _selectedWerkstoffRitzel = value;
                WerkstoffOderWerkstoffdatenWurdenGeaendert(value?.Werkstoff, ref _werkstoffWerteProviderRitzel, true);
                _project.ZahnPaarung.WerkstoffRitzel = value?.Werkstoff;
                _project.WerkstoffDateiRitzel = _selectedWerkstoffRitzel?.FilePath;
                NotifyPropertyChanged(m => SelectedWerkstoffRitzel);
                NotifyPropertyChanged(m => OwnPolymerViewModelOfSelectedWerkstoffRitzel);
                NotifyPropertyChanged(m => ReibwertDerZahnradKombination);
                NotifyPropertyChanged(m => ReibwertTextGewählteWerkstoffKombination);
                _eventAggregator.GetEvent<WerkstoffSelectedEvent>()
                                .Publish(new KeyValuePair<ETypeOfKontext, WerkstoffItemViewModel>(
                                    ETypeOfKontext.Ritzel, _selectedWerkstoffRitzel));
            }
        }

        /// <summary>
        /// Flank pressure safety of the last pass; ResetMembersBeforeCalculation and
        /// ResetDataForNewProject both clear it.
        /// </summary>
        public double? SicherheitZahnflankenPressung
        {
            get { return _sicherheitZahnflankenPressung; }
            set
            {
                _sicherheitZahnflankenPressung = value;
                NotifyPropertyChanged(m => SicherheitZahnflankenPressung);
            }
        }

        /// <summary>
        /// Read from the Rad provider, where CalcSicherheiten_ZahnfussFestigkeit stores it; null
        /// while no provider exists or the pass stopped earlier.
        /// </summary>
        public double? SicherheitZahnfussfestigkeitRad
        {
            get { return _werkstoffWerteProviderRad?.SicherheitZahnfussFestigkeit; }
        }

        public double? SicherheitZahnfussfestigkeitRitzel
        {
            get { return _werkstoffWerteProviderRitzel?.SicherheitZahnfussFestigkeit; }
        }

        /// <summary>
        /// Computed on every read from the Rad tooth count, module, toothing type and the angle
        /// that matches the toothing type; the extra out flag of
        /// GetSchraegungsWinkelDependsOnVerzahnungTyp is not used here.
        /// </summary>
        public double? TeilkreisDurchmesserGrossesRad
        {
            get
            {
                return _logicZahnradBerechnung.CalcTeilkreisDurchmesser(_project.ZahnPaarung.Rad.Zaehnezahl,
                                                                       _project.NormalModul,
                                                                       _project.TypeOfVerzahnung,
                                                                       _project.GetSchraegungsWinkelDependsOnVerzahnungTyp(out bool grdMassWird));
            }
        }

        /// <summary>
        /// Same calculation as the large gear's diameter, using the Ritzel tooth count.
        /// </summary>
        public double? TeilkreisDurchmesserKleinesRad
        {
            get
            {
                return _logicZahnradBerechnung.CalcTeilkreisDurchmesser(_project.ZahnPaarung.Ritzel.Zaehnezahl,
                                                                       _project.NormalModul,
                                                                       _project.TypeOfVerzahnung,
                                                                       _project.GetSchraegungsWinkelDependsOnVerzahnungTyp(out bool grdMassWird));
            }
        }

        /// <summary>
        /// Summary line of the operation mode. For a preset mode, the mode label and the current
        /// application factor go into one format. For an own factor, only the factor is shown.
        /// </summary>
        public string TextArbeitsweiseGetriebe
        {
            get
            {
                if (TypeOfArbeitsweiseAntriebAbtrieb == null)
                    return null;

                string antriebAbtrieb = null;
                if (TypeOfArbeitsweiseAntriebAbtrieb != null)
                {
                    switch (TypeOfArbeitsweiseAntriebAbtrieb)
                    {
                        case GearProject.ETypeOfArbeitsweiseAntriebAbtrieb.Gleichmaessig:
                            antriebAbtrieb = Resources.gleichmäßig;
                            break;
                        case GearProject.ETypeOfArbeitsweiseAntriebAbtrieb.LeichteBisMaessigeStoesse:
                            antriebAbtrieb = Resources.leichte_bis_mäßige_Stöße;
                            break;
                        case GearProject.ETypeOfArbeitsweiseAntriebAbtrieb.MaessigeBisMittlereStoesse:
                            antriebAbtrieb = Resources.mäßige_bis_mittlere_Stöße;
                            break;
                        case GearProject.ETypeOfArbeitsweiseAntriebAbtrieb.StarkeStoesse:
                            antriebAbtrieb = Resources.starke_Stöße;
                            break;
                        case GearProject.ETypeOfArbeitsweiseAntriebAbtrieb.EigenerAnwendungsfaktor:
                            {
                                // An own factor has no mode label, so a separate format with the
                                // factor alone is returned.
                                return string.Format(Resources.eigener_Anwendungsfaktor__0_, AnwendungsFaktor);
                            }
                    }
                }

                // For example, mode gleichmaessig with factor 1.25 fills the label for that mode
                // and 1.25 into the two slots of the format.
                return string.Format(Resources._0___Anwendungsfaktor___1_N2__, antriebAbtrieb, AnwendungsFaktor);
            }
        }

        /// <summary>
        /// Summary line of the housing type: just the label for an open gear, otherwise the label
        /// and the housing surface joined by " / ".
        /// </summary>
        public string TextGetriebeAbschirmung
        {
            get
            {
                if (TypeOfGetriebeAbschirmung == null)
                    return null;

                string abschirmung = null;
                if (TypeOfGetriebeAbschirmung != null)
                {
                    switch (TypeOfGetriebeAbschirmung)
                    {
                        case BetriebsdatenZahnrad.ETypeOfGetriebeAbschirmung.offenesGetriebe:
                            abschirmung = Resources.offenes_Getriebe;
                            break;
                        case BetriebsdatenZahnrad.ETypeOfGetriebeAbschirmung.teilgeschlossenesGetriebe:
                            abschirmung = Resources.teilgeschlossenes_Getriebe;
                            break;
                        case BetriebsdatenZahnrad.ETypeOfGetriebeAbschirmung.geschlossenesGetriebe:
                            abschirmung = Resources.geschlossenes_Getriebe;
                            break;
                    }
                }

                // An open gear has no housing, so the surface part is left out.
                if (TypeOfGetriebeAbschirmung == BetriebsdatenZahnrad.ETypeOfGetriebeAbschirmung.offenesGetriebe)
                    return abschirmung;

                var oberfläche = string.Format(Resources.Oberfläche_des_Getriebsgehäuses__0_N2__m2,
                                               OberflaecheGetriebegehaeuse);

                return abschirmung + " / " + oberfläche;
            }
        }

        /// <summary>
        /// Summary line of the runtime type; interrupted runtime appends the duty cycle through a
        /// second format.
        /// </summary>
        public string TextGetriebelaufzeit
        {
            get
            {
                if (TypeOfGetriebeLaufzeit == null)
                    return null;

                string getriebelaufzeit = null;
                if (TypeOfGetriebeLaufzeit != null)
                {
                    switch (TypeOfGetriebeLaufzeit)
                    {
                        case BetriebsdatenZahnrad.ETypeOfGetriebeLaufzeit.durchgaengige_Getriebelaufzeit:
                            getriebelaufzeit = Resources.durchgängige_Getriebelaufzeit_über_80_min__Dauerbetrieb_;
                            break;
                        case BetriebsdatenZahnrad.ETypeOfGetriebeLaufzeit.UnterbrocheneGetriebelaufzeit:
                            getriebelaufzeit = Resources.unterbrochene_Getriebelaufzeit_bis_80_min__Aussetzbetrieb_;
                            break;
                    }
                }

                // Continuous runtime has no duty cycle, so only the label is returned.
                if (TypeOfGetriebeLaufzeit == BetriebsdatenZahnrad.ETypeOfGetriebeLaufzeit.durchgaengige_Getriebelaufzeit)
                    return getriebelaufzeit;

                return string.Format(Resources._0__mit_relativer_Einschaltdauer_von__1_N0___, getriebelaufzeit,
                                     RelativeEinschaltdauer);
            }
        }

        /// <summary>
        /// Localised label of the stage type; null when none is chosen.
        /// </summary>
        public string TextGetriebestufe
        {
            get
            {
                if (TypeOfGetriebeStufe == null)
                    return null;

                switch (TypeOfGetriebeStufe)
                {
                    case BetriebsdatenZahnrad.ETypeOfGetriebeStufe.Aussenrad_Stufe:
                        return Resources.Außenrad_Stufe;
                    case BetriebsdatenZahnrad.ETypeOfGetriebeStufe.Innenrad_Stufe:
                        return Resources.Innenrad_Stufe;
                    case BetriebsdatenZahnrad.ETypeOfGetriebeStufe.Planetenrad_Stufe:
                        return Resources.Planetenrad_Stufe;
                }
                return null;
            }
        }

        /// <summary>
        /// Null while no pairing value exists. Otherwise it shows the pairing's value alone, or the
        /// pairing's value followed by the own value when one is entered.
        /// </summary>
        public string TextReibwert
        {
            get
            {
                if (ReibwertDerZahnradKombination == null)
                    return null;

                if (!ReibwertEnteredValue.HasValue)
                    return string.Format(Resources.der_Werkstoffkombination__0_N2_, ReibwertDerZahnradKombination);

                return string.Format(Resources.der_Werkstoffkombination__0_N2__bzw_eigener_Wert__1_N2_,
                                     ReibwertDerZahnradKombination, ReibwertEnteredValue);
            }
        }

        /// <summary>
        /// Summary line of the toothing: straight toothing returns just its label; helical toothing
        /// appends the angle text after " / ".
        /// </summary>
        public string TextVerzahnung
        {
            get
            {
                if (TypeOfVerzahnung == null)
                    return null;

                string verzahnung = null;
                if (TypeOfVerzahnung != null)
                {
                    switch (TypeOfVerzahnung)
                    {
                        case GearProject.ETypeOfVerzahnung.GeradVerzahnung:
                            verzahnung = Resources.Geradverzahnung;
                            break;
                        case GearProject.ETypeOfVerzahnung.Schraegverzahnung:
                            verzahnung = Resources.Schrägverzahnung;
                            break;
                    }
                }

                if (TypeOfVerzahnung == GearProject.ETypeOfVerzahnung.GeradVerzahnung)
                    return verzahnung;

                var schraeg = SchraegungsWinkel == null
                                        ? null
                                        : string.Format(Resources.Schrägungswinkel___0_N0_Grd, SchraegungsWinkel.Value);

                return verzahnung + " / " + schraeg;
            }
        }

        /// <summary>
        /// This setter raises no notification of its own; the view refreshes when the project
        /// reports the change and the recalculation pass re-raises all dependent properties.
        /// </summary>
        public GearProject.ETypeOfArbeitsweiseAntriebAbtrieb? TypeOfArbeitsweiseAntriebAbtrieb
        {
            get
            {
                return _project.TypeOfArbeitsweiseAntriebAbtrieb;
            }
            set
            {
                _project.TypeOfArbeitsweiseAntriebAbtrieb = value;
            }
        }

        public BetriebsdatenZahnrad.ETypeOfGetriebeAbschirmung? TypeOfGetriebeAbschirmung
        {
            get
            {
                return _project.TypeOfGetriebeAbschirmung;
            }
            set
            {
                _project.TypeOfGetriebeAbschirmung = value;
            }
        }

        public BetriebsdatenZahnrad.ETypeOfGetriebeLaufzeit? TypeOfGetriebeLaufzeit
        {
            get
            {
                return _project.TypeOfGetriebeLaufzeit;
            }
            set
            {
                _project.TypeOfGetriebeLaufzeit = value;
            }
        }

        public BetriebsdatenZahnrad.ETypeOfGetriebeStufe? TypeOfGetriebeStufe
        {
            get
            {
                return _project.TypeOfGetriebeStufe;
            }
            set
            {
                _project.TypeOfGetriebeStufe = value;
            }
        }

        /// <summary>
        /// The demo check either stores the chosen lubrication or shows its message and stores
        /// grease lubrication instead; the notification then shows what was kept.
        /// </summary>
        public BetriebsdatenZahnrad.ETypeOfSchmierung? TypeOfSchmierung
        {
            get
            {
                return _project.TypeOfSchmierung;
            }
            set
            {
                GearDemoVersionProvider.Instance.SchmierungAuswahl(value,
                    info =>
                    {
                        MessageBox.Show(info, Resources.VelvaTra__DEMO_Version_, MessageBoxButton.OK,
                                        MessageBoxImage.Information);
                        _project.TypeOfSchmierung = BetriebsdatenZahnrad.ETypeOfSchmierung.Einmalfettschmierung;
                    },
                    () =>
                    {
                        _project.TypeOfSchmierung = value;
                    });

                NotifyPropertyChanged(m => TypeOfSchmierung);
            }
        }

        /// <summary>
        /// Localised text from the project for the current lubrication.
        /// </summary>
        public string TypeOfSchmierungAsText
        {
            get { return _project.TypeOfSchmierungAsText(); }
        }

        /// <summary>
        /// Choosing straight toothing or clearing the type also clears the helix angle. It goes
        /// through the public SchraegungsWinkel setter, so the demo check and notification of that
        /// setter run as well.
        /// </summary>
        public GearProject.ETypeOfVerzahnung? TypeOfVerzahnung
        {
            get
            {
                return _project.TypeOfVerzahnung;
            }
            set
            {
                _project.TypeOfVerzahnung = value;
                if (value == null || value == GearProject.ETypeOfVerzahnung.GeradVerzahnung)
                    SchraegungsWinkel = null;
            }
        }

        public int? UmgebungstemperaturGetriebe
        {
            get
            {
                return _project.UmgebungstemperaturGetriebe;
            }
            set
            {
                _project.UmgebungstemperaturGetriebe = value;
            }
        }

        /// <summary>
        /// Derived from whether an own friction value exists. Switching off deletes the value.
        /// Switching on keeps an existing value, otherwise it starts from the pairing's value, or
        /// from 0.0 when the pairing has none. For example, a pairing value of 0.3 preloads 0.3.
        /// </summary>
        public bool UseReibwertEnteredValue
        {
            get { return ReibwertEnteredValue != null; }
            set
            {
                if (value == false)
                {
                    ReibwertEnteredValue = null;
                }
                else
                {
                    if (ReibwertEnteredValue == null)
                    {
                        ReibwertEnteredValue = LogicZahnradberechnung.GetOrCalcReibwert(_project.TypeOfSchmierung,
                                                                                        _project.ZahnPaarung);

                        if (ReibwertEnteredValue == null)
                            ReibwertEnteredValue = 0.0;
                    }
                }

                NotifyPropertyChanged(m => UseReibwertEnteredValue);
            }
        }

        /// <summary>
        /// Bound message list; UpdateValidationInfos refills it after each pass and after loading.
        /// </summary>
        public OptimizedObservableCollection<string> ValidationInfos
        {
            get { return _validationInfos; }
        }

        /// <summary>
        /// Header colour of the toothing, tooth count, face width and housing group, using the same
        /// two conditions as the other group brushes.
        /// </summary>
        public Brush Verzahnung_Zähnezahl_Zahnbreite_Abschirmung_Brush
        {
            get
            {
                if (!Verzahnung_Zähnezahl_Zahnbreite_Abschirmung_InputsOk || _inputGroupsProvider.GetValidationErrorOfGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Verzahnung_ZaehneZahl_Zahnbreite_Abschirmung) != null)
                    return _offeneAufgabenBrush;
                return Brushes.Black;
            }
        }
        public bool Verzahnung_Zähnezahl_Zahnbreite_Abschirmung_InputsOk
        {
            get { return _project.Verzahnung_Zähnezahl_Zahnbreite_Abschirmung_InputsOk; }
        }

        public Brush Werkstoffe_Werkstoffpaarung_Brush
        {
            get
            {
                if (!Werkstoffe_Werkstoffpaarung_InputsOk || _inputGroupsProvider.GetValidationErrorOfGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Werkstoffe_Reibwert) != null)
                    return _offeneAufgabenBrush;
                return Brushes.Black;
            }
        }

        /// <summary>
        /// The project decides completeness of the material group; the brush above adds the
        /// friction value error stored by the indexer.
        /// </summary>
        public bool Werkstoffe_Werkstoffpaarung_InputsOk
        {
            get { return _project.Werkstoffe_Werkstoffpaarung_InputsOk; }
        }

        /// <summary>
        /// Exposes the current Rad provider. Its object changes with every material selection, so
        /// the value read earlier may be outdated.
        /// </summary>
        public WerkstoffWerteProvider WerkstoffWerteProviderRad
        {
            get { return _werkstoffWerteProviderRad; }
        }

        public WerkstoffWerteProvider WerkstoffWerteProviderRitzel
        {
            get { return _werkstoffWerteProviderRitzel; }
        }

        /// <summary>
        /// Tooth count input with the demo check; a rejected count is replaced by a fixed count. A
        /// stored change reaches Hppc_ZaehnezahlRad, which derives the Ritzel speed from the Rad
        /// speed.
        /// </summary>
        public int? ZaehnezahlRad
        {
            get
            {
                return _project.ZaehnezahlRad;
            }
            set
            {
                GearDemoVersionProvider.Instance.ZaehnezahlEingabe(value,
                    info =>
                    {
                        MessageBox.Show(info, Resources.VelvaTra__DEMO_Version_, MessageBoxButton.OK,
                                        MessageBoxImage.Information);
                        _project.ZaehnezahlRad = 70;
                    },
                    () =>
                    {
                        _project.ZaehnezahlRad = value;
                    });

                NotifyPropertyChanged(m => ZaehnezahlRad);
            }
        }

        /// <summary>
        /// Mirror of ZaehnezahlRad with its own replacement count; a stored change reaches
        /// Hppc_ZaehnezahlRitzel, which derives the Rad speed instead.
        /// </summary>
        public int? ZaehnezahlRitzel
        {
            get
            {
                return _project.ZaehnezahlRitzel;
            }
            set
            {
                GearDemoVersionProvider.Instance.ZaehnezahlEingabe(value,
                    info =>
                    {
                        MessageBox.Show(info, Resources.VelvaTra__DEMO_Version_, MessageBoxButton.OK,
                                        MessageBoxImage.Information);
                        _project.ZaehnezahlRitzel = 50;
                    },
                    () =>
                    {
                        _project.ZaehnezahlRitzel = value;
                    });

                NotifyPropertyChanged(m => ZaehnezahlRitzel);
            }
        }

        /// <summary>
        /// Writes straight into the Rad of the pairing, without a notification of its own;
        /// validation requires at least 0.5 mm.
        /// </summary>
        public double? ZahnbreiteGrossesRad
        {
            get { return _project.ZahnPaarung.Rad.Zahnbreite; }
            set { _project.ZahnPaarung.Rad.Zahnbreite = value; }
        }

        /// <summary>
        /// Writes straight into the Ritzel of the pairing; validation requires at least 0.5 mm.
        /// </summary>
        public double? ZahnbreiteKleinesRad
        {
            get { return _project.ZahnPaarung.Ritzel.Zahnbreite; }
            set { _project.ZahnPaarung.Ritzel.Zahnbreite = value; }
        }

        /// <summary>
        /// Set only at the end of a calculation pass and cleared before the next one;
        /// BrushZahnflankenTemperatur and InfoZahnflankenTemperatur compare it with the allowed
        /// temperature.
        /// </summary>
        public double? ZahnflankenTemperatur
        {
            get { return _zahnflankenTemperatur; }
            set
            {
                _zahnflankenTemperatur = value;
                NotifyPropertyChanged(m => ZahnflankenTemperatur);
            }
        }

        public double? ZahnmasseTemperatur
        {
            get { return _zahnmasseTemperatur; }
            set
            {
                _zahnmasseTemperatur = value;
                NotifyPropertyChanged(m => ZahnmasseTemperatur);
            }
        }

        public double? ZulässigeZahnverformung
        {
            get { return _zulässigeZahnverformung; }
            set
            {
                _zulässigeZahnverformung = value;
                NotifyPropertyChanged(m => ZulässigeZahnverformung);
            }
        }

        /// <summary>
        /// Shown only once a flank pressure safety exists. The allowed value is the smaller of the
        /// two sides from GetZulZahnflankenPressung, and the present value comes from the interim
        /// results.
        /// </summary>
        public string ZulUndVorhZahnflankenpressungAsText
        {
            get
            {
                if (_sicherheitZahnflankenPressung == null) return null;
                var zulässigeZF = GetZulZahnflankenPressung();
                return string.Format(Resources._zul___0_0______vorh___1_0_____N_mm2__, zulässigeZF,
                                     InterimResults.ZahnflankenPressung);
            }
        }

        /// <summary>
        /// Module and pinion count as one line: both joined by " / " when a count exists, only the
        /// module text otherwise, and null while no stage is chosen.
        /// </summary>
        public string ZusatzTextGetriebestufe
        {
            get
            {
                if (TypeOfGetriebeStufe == null)
                    return null;

                var normalModul = NormalModule == null ? null : string.Format(Resources.Normalmodul___0_N2__mm, NormalModule.Value);
                var ritzelanzahl = RitzelAnzahl == null ? null : string.Format(Resources.Ritzelanzahl___0_, RitzelAnzahl);

                if (!string.IsNullOrEmpty(ritzelanzahl))
                    return normalModul + " / " + ritzelanzahl;

                return normalModul;
            }
        }

        /// <summary>
        /// Called by WPF for each bound property with error validation; the check also records the
        /// message for that property's input group.
        /// </summary>
        public string this[string propertyName]
        {
            get { return ValidationGetErrorForProperty(propertyName); }
        }

        /// <summary>
        /// Allowed flank pressure of the pair. With both sides present, the smaller limit decides,
        /// for example 40 and 35 give 35. With one side present, its value is used, and with
        /// neither, the result is null.
        /// </summary>
        public double? GetZulZahnflankenPressung()
        {
            if (_werkstoffWerteProviderRitzel?.ZulaessigeFlankenPressung == null &&
                _werkstoffWerteProviderRad?.ZulaessigeFlankenPressung == null)
            {
                return null;
            }

            if (_werkstoffWerteProviderRad?.ZulaessigeFlankenPressung != null &&
                _werkstoffWerteProviderRitzel?.ZulaessigeFlankenPressung != null)
            {
                return Math.Min(_werkstoffWerteProviderRad.ZulaessigeFlankenPressung.Value,
                                _werkstoffWerteProviderRitzel.ZulaessigeFlankenPressung.Value);
            }

            return _werkstoffWerteProviderRad?.ZulaessigeFlankenPressung ??
                   _werkstoffWerteProviderRitzel?.ZulaessigeFlankenPressung;
        }

        /// <summary>
        /// Loads the file and then lets the demo check inspect the loaded project, showing any
        /// message it reports. The project passed on is null when loading failed.
        /// </summary>
        public void LoadProjectExecute(string filePath)
        {
            var project = LoadTheProject(filePath);

            GearDemoVersionProvider.Instance.CheckData(project,
                info =>
                {
                    MessageBox.Show(info, Resources.VelvaTra__DEMO_Version_, MessageBoxButton.OK,
                                    MessageBoxImage.Information);
                });
        }

        /// <summary>
        /// Resets everything first, so a failed load leaves an empty project rather than the
        /// previous one. After the data is copied in, it notifies, looks up both materials, selects
        /// them so their providers are rebuilt, and runs one full pass with no property name so
        /// every dependency handler runs. Returns the project, or null on failure.
        /// </summary>
        public GearProject LoadTheProject(string fileName)
        {
            try
            {
                ResetDataForNewProject();
                NotifyPropertyChanged(m => Project);

                var json = File.ReadAllText(fileName);

                // Copies the file's data into the current Project object and passes the stored
                // data version back through the callback.
                var ret = LoadDataFromDataContainer(json, version => DataVersion = version);

                // Any nonzero code (-1 for an exception, -2 for an unreadable container) ends the
                // load with null; the reset above has already happened.
                if (ret != 0)
                    return null;

                NotifyPropertyChangesViewModelDependencies();
                NotifyPropertyChanged(m => Project);
                CurrentProjectFilePath = fileName;

                NotifyPropertyChanged(m => Geometriestufe_Normalmodul_Brush);
                NotifyPropertyChanged(m => Verzahnung_Zähnezahl_Zahnbreite_Abschirmung_Brush);
                NotifyPropertyChanged(m => Arbeitsweise_Drehzahl_Leistung_Brush);
                NotifyPropertyChanged(m => Schmierung_Temperatur_Laufzeit_Brush);
                NotifyPropertyChanged(m => Werkstoffe_Werkstoffpaarung_Brush);

                // A material is looked up first by its designation in the current language and
                // only then by its own-polymer file path. This matches the saved data, which holds
                // either a designation or a file path for each side.
                var itemWerkstoffRitzel =
                    GearGuiManager.Instance.GetItemByDesignation(
                        _project.GetWerkstoffbezeichnung(true, Language));
                if (itemWerkstoffRitzel == null)
                    itemWerkstoffRitzel =
                        GearGuiManager.Instance.GetItemByFilePath(_project.WerkstoffDateiRitzel);

                // Goes through the property setter so the Ritzel provider is rebuilt for the
                // loaded material before the pass below.
                SelectedWerkstoffRitzel = itemWerkstoffRitzel;

                var itemWerkstoffRad =
                    GearGuiManager.Instance.GetItemByDesignation(
                        _project.GetWerkstoffbezeichnung(false, Language));
                if (itemWerkstoffRad == null)
                    itemWerkstoffRad =
                        GearGuiManager.Instance.GetItemByFilePath(_project.WerkstoffDateiRad);

                SelectedWerkstoffRad = itemWerkstoffRad;
                // A null property name makes every Hppc handler run, so all derived speeds,
                // torques, power and load cycles are recomputed from the loaded values.
                HandleProjectPropertyChangesAndDependencies(() => ResetMembersBeforeCalculation(), null);
                UpdateValidationInfos(_project.Validation());

                return Project;
            }
            catch (Exception e)
            {
                // Errors are logged and turned into a null result instead of being thrown to the
                // caller.
                _loggingService.ErrorFormat(GetType(),
                                            MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Resets all inputs through their setters and then raises every dependent property, so the
        /// screen shows an empty project.
        /// </summary>
        public void NewProjectExecute()
        {
            ResetDataForNewProject();
            NotifyPropertyChanged(m => Project);
            
            NotifyPropertyChangesViewModelDependencies();
        }

        /// <summary>
        /// Shows the print preview as a modal dialog owned by the main window; the call returns
        /// once the window is closed.
        /// </summary>
        public void PrintPreview(ProjectManagementBaseData baseData)
        {
            var previewViewModel = new PrintPreviewViewModel(baseData);
            var win = new PrintPreviewWindow
            {
                Owner = Application.Current.MainWindow,
                DataContext = previewViewModel
            };
            win.ShowDialog();
        }

        /// <summary>
        /// The target path, name, editor and description come from the event's original source. Without
        /// ProjectManagementBaseData, they become null and SaveProjectData builds the JSON
        /// without writing a file. The edit time is set on the model after writing, and listeners
        /// are told with a null payload.
        /// </summary>
        public void SaveProjectAsExecute(RoutedEventArgs e)
        {
            var baseData = e.OriginalSource as ProjectManagementBaseData;
            CurrentProjectFilePath = baseData?.FilePath;
            Project.Name = baseData?.Name;
            Project.Bearbeiter = baseData?.Bearbeiter;
            Project.Beschreibung = baseData?.Beschreibung;
            SaveProjectData(CurrentProjectFilePath);
            Project.LetzteBearbeitung = DateTime.Now;
            _eventAggregator.GetEvent<ProjectSavedEvent>()?.Publish(null);
        }

        /// <summary>
        /// Uses the metadata from the event source when there is one; otherwise it builds it from
        /// the project itself, the current time and the current file path. The metadata is copied
        /// into the project before saving.
        /// </summary>
        public void SaveProjectExecute(RoutedEventArgs e)
        {
            ProjectManagementBaseData baseData;
            if (e.OriginalSource is ProjectManagementBaseData)
            {
                baseData = e.OriginalSource as ProjectManagementBaseData;
            }
            else
            {
                baseData = new ProjectManagementBaseData
                {
                    LetzteBearbeitung = DateTime.Now,
                    Bearbeiter = Project.Bearbeiter,
                    Beschreibung = Project.Beschreibung,
                    Name = Project.Name,
                    FilePath = CurrentProjectFilePath
                };
            }

            // These four metadata names are in the exclusion list of
            // ShallBeExcludedForNewCalculations, so copying them starts no recalculation.
            Project.Name = baseData.Name;
            Project.Bearbeiter = baseData.Bearbeiter;
            Project.Beschreibung = baseData.Beschreibung;
            Project.LetzteBearbeitung = baseData.LetzteBearbeitung;
            SaveProjectData(baseData.FilePath);
            _eventAggregator.GetEvent<ProjectSavedEvent>()?.Publish(null);
        }

        /// <summary>
        /// Reads the stored value changes for the material, builds a fresh provider from them for
        /// the given side, and hands the same change list to the pairing. The ref parameter lets
        /// the caller's field be replaced directly.
        /// </summary>
        public void WerkstoffOderWerkstoffdatenWurdenGeaendert(ObjBase newWerkstoff,
                                                            ref WerkstoffWerteProvider werkstoffWerteProvider, bool isRitzel)
        {
            var propertyChanges = GearGuiManager.Instance.ReadPropertyChangesListOfWerkstoff(newWerkstoff);
            werkstoffWerteProvider = new WerkstoffWerteProvider(propertyChanges, newWerkstoff, isRitzel);
            _project.ZahnPaarung.UpdatePropertyChangesList(propertyChanges, isRitzel);
        }

        /// <summary>
        /// Each reported project change, except the four metadata names, resets the results, runs
        /// the full pass for that property name, and rebuilds the validation messages.
        /// </summary>
        private void _project_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ShallBeExcludedForNewCalculations(e.PropertyName))
                return;

            HandleProjectPropertyChangesAndDependencies(() => ResetMembersBeforeCalculation(), e.PropertyName);
            UpdateValidationInfos(_project.Validation());
        }

        /// <summary>
        /// Needs a mass temperature and a material on both sides; otherwise it returns false and
        /// the pass stops here. Each side's safety is computed from that side's provider and root
        /// stress and stored back into the provider.
        /// </summary>
        private bool CalcSicherheiten_ZahnfussFestigkeit(double? zahnMasseTemperatur)
        {
            if (zahnMasseTemperatur == null ||
                _werkstoffWerteProviderRitzel?.WerkStoff == null ||
                _werkstoffWerteProviderRad?.WerkStoff == null)
            {
                return false;
            }

            var sicherheitZahnfussFestigkeitRitzel =
                _logicZahnradBerechnung.SicherheitZahnfussFestigkeit(
                    _werkstoffWerteProviderRitzel,
                    _werkstoffWerteProviderRitzel.ZahnfussSpannung);
            _werkstoffWerteProviderRitzel.SicherheitZahnfussFestigkeit = sicherheitZahnfussFestigkeitRitzel;

            var sicherheitZahnfussFestigkeitRad =
                _logicZahnradBerechnung.SicherheitZahnfussFestigkeit(_werkstoffWerteProviderRad,
                                                                     _werkstoffWerteProviderRad.ZahnfussSpannung);
            _werkstoffWerteProviderRad.SicherheitZahnfussFestigkeit = sicherheitZahnfussFestigkeitRad;

            return true;
        }

        /// <summary>
        /// The out value is null and the result false when no flank pressure exists. Otherwise the
        /// logic combines the pressure with both allowed values, each of which may be null.
        /// </summary>
        private bool CalcSicherheitZahnflankenPressung(double? zahnflankenPressung, double? zulZahnflankenPressungRad,
                                                       double? zulZahnflankenPressungRitzel,
                                                       out double? sicherheitZahnflankenPressung)
        {
            sicherheitZahnflankenPressung = null;
            if (zahnflankenPressung == null)
                return false;

            sicherheitZahnflankenPressung = _logicZahnradBerechnung.CalcSicherheitZahnflankenPressung(zahnflankenPressung,
                                                                                                       zulZahnflankenPressungRad,
                                                                                                       zulZahnflankenPressungRitzel);
            return true;
        }

        /// <summary>
        /// Returns true regardless of outcome; the two out values carry the allowed and computed
        /// deformation, and BrushRechnerischeZahnverformung compares them.
        /// </summary>
        private bool CalcZahnverformungen(out double? zulässigeZahnverformung, out double? rechnerischeZahnverformung)
        {
            _logicZahnradBerechnung.CalcZahnverformung(_project.ZahnPaarung, _project.AnwendungsFaktor,
                                                      _project.GetriebeNennLeistung, _project.RitzelAnzahl,
                                                      _interimResults.MindestZahnbreite,
                                                      _interimResults.TeilkreisGeschwindigkeit,
                                                      _interimResults.StirnEingriffsWinkel,
                                                      _werkstoffWerteProviderRitzel.RechnerischerEModul,
                                                      _werkstoffWerteProviderRad.RechnerischerEModul, _project.NormalModul,
                                                      out zulässigeZahnverformung, out rechnerischeZahnverformung);
            return true;
        }

        /// <summary>
        /// Opens the module selection modal over the main window. Only confirming with true changes
        /// the module; a confirmed dialog without a selection clears it.
        /// </summary>
        private void CmdShowNormalModulSelection_Execute(object obj)
        {
            var win = new NormalModulWindow();
            win.Owner = Application.Current.MainWindow;
            bool? result = win.ShowDialog();

            if (result == true)
                NormalModule = win.SelectedNormalModulItem?.VorzugsreiheModul.Value;
        }

        /// <summary>
        /// Runs the dependency handlers in a fixed order; each handler acts only when the property
        /// name matches it or is null. With a null name all run, so the tooth count handlers set
        /// the derived speeds before the speed and torque handlers use them.
        /// </summary>
        private void EingabeAbhaengigkeitsAenderungen(string ePropertyName)
        {
            Hppc_ZaehnezahlRitzel(ePropertyName);
            Hppc_ZaehnezahlRad(ePropertyName);
            Hppc_TypVerzahnung(ePropertyName);
            Hppc_TypeOfSchmierung(ePropertyName);
            Hppc_TypeOfGetriebeLaufzeit(ePropertyName);
            Hppc_Drehzahlen(ePropertyName);
            Hppc_DrehmomentRad(ePropertyName);
            Hppc_DrehmomentRitzel(ePropertyName);
            Hppc_GetriebeNennleistung(ePropertyName);
            Hppc_GetriebeGesamtlaufzeit(ePropertyName);
            Hppc_ArbeitsweiseAntrieb(ePropertyName);
        }

        /// <summary>
        /// Re-raises every result property and the interim results at the end of a pass, or when
        /// the pass stops for two metal wheels.
        /// </summary>
        private void ErgebnisNotifyPropertyChanges()
        {
            NotifyPropertyChanged(m => SicherheitZahnfussfestigkeitRad);
            NotifyPropertyChanged(m => SicherheitZahnfussfestigkeitRitzel);
            NotifyPropertyChanged(m => BrushRechnerischeZahnverformung);
            NotifyPropertyChanged(m => BrushZahnflankenTemperatur);
            NotifyPropertyChanged(m => InfoSicherheitZahnfussfestigkeitRad);
            NotifyPropertyChanged(m => InfoSicherheitZahnfussfestigkeitRitzel);
            NotifyPropertyChanged(m => InfoZahnflankenTemperatur);
            NotifyPropertyChanged(m => ZulUndVorhZahnflankenpressungAsText);
            NotifyPropertyChanged(m => SicherheitZahnflankenPressung);
            NotifyPropertyChanged(m => ZulässigeZahnverformung);
            NotifyPropertyChanged(m => RechnerischeZahnverformung);
            NotifyPropertyChanged(m => ZahnmasseTemperatur);
            NotifyPropertyChanged(m => ZahnflankenTemperatur);
            NotifyPropertyChanged(m => InterimResults);
            NotifyPropertyChanged(m => DrehmomentIstBekannt);
        }

        /// <summary>
        /// One full calculation pass. The step results are chained with &amp;&amp;, so the first
        /// step that returns false skips every later step. The results that were reset then stay
        /// null and the view shows them empty. Exceptions are logged and never reach the caller.
        /// </summary>
        private void HandleProjectPropertyChangesAndDependencies(Action onResetMembers, string ePropertyName)
        {
            try
            {
                // Clears the message of the previous pass; a failing step below may set a new one.
                Info = null;
                onResetMembers?.Invoke();

                // Derived inputs must be up to date before any result step reads the project.
                EingabeAbhaengigkeitsAenderungen(ePropertyName);

                NotifyPropertyChangesViewModelDependencies();

                NotifyPropertyChanged(m => Geometriestufe_Normalmodul_Brush);
                NotifyPropertyChanged(m => Verzahnung_Zähnezahl_Zahnbreite_Abschirmung_Brush);
                NotifyPropertyChanged(m => Arbeitsweise_Drehzahl_Leistung_Brush);
                NotifyPropertyChanged(m => Schmierung_Temperatur_Laufzeit_Brush);
                NotifyPropertyChanged(m => Werkstoffe_Werkstoffpaarung_Brush);
                NotifyPropertyChanged(m => ValidationInfos);

                //wenn beide Räder Metall sind, dann nicht weiterrechnen
                if (_project.ZahnPaarung?.BeidesMetalle == true)
                {
                    // The calculation needs at least one plastic wheel; with two metals it only
                    // notifies, logs and stops.
                    Info = Resources.Sie_müssen_mindestens_ein_Rad_der_Zahnradpaarung_als_Kunststoff_Rad_auswählen_;
                    ErgebnisNotifyPropertyChanges();
                    LoggingCurrentInfos(_interimResults, _werkstoffWerteProviderRitzel, _werkstoffWerteProviderRad);
                    return;
                }

                //Betriebsdaten Teil 1
                var result = _logicZahnradBerechnung.GeometrieUndBetriebsdaten(_project, _interimResults);
                long? lastwechselzahlRitzel = null;
                long? lastwechselzahlRad = null;
                // Gives the load cycle counts of both sides for the temperature factors and
                // allowed root strength further down. The interim results are passed by ref, so
                // the field may point to a new object afterwards.
                result = result && _logicZahnradBerechnung.GetBestimmendeLastwechselZahlen(_project,
                                                                                           ref _interimResults,
                                                                                           out lastwechselzahlRitzel,
                                                                                           out lastwechselzahlRad);
                // Raised at once, because the count is read from the interim results, which the
                // step above may have replaced.
                OnPropertyChanged(nameof(BestimmendeLastWechselzahl));
                EventLog.PublishIt("Lastwechselzahl (Ritzel) LogicZahnradberechnung", _project.LastwechselzahlRitzel,
                                   typeof(LogicZahnradberechnung).Namespace);
                EventLog.PublishIt("bestimmende Lastwechselzahl LogicZahnradberechnung",
                                   _interimResults.BestimmendeLastwechselzahl, typeof(LogicZahnradberechnung).Namespace);

                //Betriebsdaten Teil 2
                double? uebDeckungsFaktorZFFestigkeit = null;
                // Computes the root stress of both sides into the providers; the contact factor it
                // returns is kept in the interim results, where LoggingCurrentInfos reads it.
                result = result && _logicZahnradBerechnung.ZahnfussSpannung(_project,
                                                                            _interimResults.TeilkreisGeschwindigkeit,
                                                                            ref _werkstoffWerteProviderRitzel,
                                                                            ref _werkstoffWerteProviderRad,
                                                                            out uebDeckungsFaktorZFFestigkeit);
                _interimResults.UeberdeckungsFaktorZahnfussSpannung = uebDeckungsFaktorZFFestigkeit;
                double? reibungsVerlust = null;
                double? daempfungsVerlust = null;
                double? daempfungsFaktor = null;
                // The friction and damping losses and the damping factor come back through out
                // locals that are not used again in this method.
                result = result && _logicZahnradBerechnung.LeistungsverlusteWaermequellen(_project,
                                                                                          _werkstoffWerteProviderRitzel,
                                                                                          _werkstoffWerteProviderRad,
                                                                                          _interimResults,
                                                                                          out reibungsVerlust,
                                                                                          out daempfungsVerlust,
                                                                                          out daempfungsFaktor);
                result = result && _logicZahnradBerechnung.WaermeUebergangsZahlen(_project,
                                                                                  InterimResults.TeilkreisGeschwindigkeit,
                                                                                  _werkstoffWerteProviderRitzel,
                                                                                  _werkstoffWerteProviderRad);
                result = result && _logicZahnradBerechnung.WaermeUebergangsdaten(_project,
                                                                                 _werkstoffWerteProviderRitzel,
                                                                                 _werkstoffWerteProviderRad);

                //Betriebsdaten Teil 3
                double? zahnmasseTemperatur = null;
                double? zahnflankenTemperatur = null;
                string message = null;
                // Mass temperature must come first: the factors and the calculated moduli below
                // both depend on it.
                result = result && _logicZahnradBerechnung.ZahnmasseTemperaturBerechnung(_project,
                                                                                         _werkstoffWerteProviderRitzel,
                                                                                         _werkstoffWerteProviderRad,
                                                                                         _interimResults,
                                                                                         out zahnmasseTemperatur);
                result = result && _logicZahnradBerechnung.Faktoren(_project, _werkstoffWerteProviderRitzel,
                                                                    _werkstoffWerteProviderRad, zahnmasseTemperatur);

                result = result && _logicZahnradBerechnung.RechnerischeEModule(_werkstoffWerteProviderRitzel,
                                                                               _werkstoffWerteProviderRad,
                                                                               zahnmasseTemperatur, out message);
                // A failure up to the modulus step ends the pass with the step's message; the
                // reset values stay in place and no result notification is raised.
                if (!result)
                {
                    Info = message;
                    return;
                }

                // The flank temperature step gets the mass temperature by ref, so it may also
                // change the mass temperature shown below.
                result = result && _logicZahnradBerechnung.ZahnflankenTemperaturBerechnung(_project,
                                                                                         _werkstoffWerteProviderRitzel,
                                                                                         _werkstoffWerteProviderRad,
                                                                                         _interimResults,
                                                                                         ref zahnmasseTemperatur,
                                                                                         out zahnflankenTemperatur,
                                                                                         out message);

                // A failure here only sets the message and the pass goes on. Both temperatures are
                // still shown, while the && chain skips every later step, leaving the safety and
                // deformation values null.
                if (!result)
                {
                    Info = message;
                }

                // Assigned before the later steps because they read ZahnmasseTemperatur through
                // the property, not the local.
                ZahnmasseTemperatur = zahnmasseTemperatur;
                ZahnflankenTemperatur = zahnflankenTemperatur;

                double? zahnflankenPressung = null;
                result = result && _logicZahnradBerechnung.ZahnflankenPressungBerechnung(_project,
                                                                                         _werkstoffWerteProviderRitzel,
                                                                                         _werkstoffWerteProviderRad,
                                                                                         _interimResults,
                                                                                         out zahnflankenPressung);
                // Run once per side with that side's load cycle count; each call receives its
                // provider by ref and may replace it.
                result = result && _logicZahnradBerechnung.BeiwerteUndTemperaturFaktor(_project,
                                                                                       ZahnmasseTemperatur,
                                                                                       ref _werkstoffWerteProviderRitzel,
                                                                                       zahnflankenTemperatur,
                                                                                       lastwechselzahlRitzel,
                                                                                       _project.TypeOfSchmierung,
                                                                                       _project.UmgebungstemperaturGetriebe);
                result = result && _logicZahnradBerechnung.BeiwerteUndTemperaturFaktor(_project,
                                                                                       ZahnmasseTemperatur,
                                                                                       ref _werkstoffWerteProviderRad,
                                                                                       zahnflankenTemperatur,
                                                                                       lastwechselzahlRad,
                                                                                       _project.TypeOfSchmierung,
                                                                                       _project.UmgebungstemperaturGetriebe);
                // Allowed root strength per side, given or calculated, at the mass temperature and
                // that side's load cycles.
                result = result && _logicZahnradBerechnung.GetOrCalcZulässigeZahnfussFestigkeit(_project,
                                                                                                ZahnmasseTemperatur,
                                                                                                ref _werkstoffWerteProviderRitzel,
                                                                                                lastwechselzahlRitzel);
                result = result && _logicZahnradBerechnung.GetOrCalcZulässigeZahnfussFestigkeit(_project,
                                                                                                ZahnmasseTemperatur,
                                                                                                ref _werkstoffWerteProviderRad,
                                                                                                lastwechselzahlRad);

                // Unlike the two steps above, this one takes the Ritzel load cycle count stored in
                // the project.
                result = result && _logicZahnradBerechnung.ZulässigeFlankenpressungBerechnungen(_werkstoffWerteProviderRitzel,
                                                                                                _werkstoffWerteProviderRad,
                                                                                                _interimResults,
                                                                                                ZahnmasseTemperatur,
                                                                                                zahnflankenTemperatur,
                                                                                                _project.LastwechselzahlRitzel,
                                                                                                _project.TypeOfSchmierung,
                                                                                                _project.ZahnPaarung);
                // Needs the allowed strength and root stress set above; a false result here also
                // skips both following steps.
                result = result && CalcSicherheiten_ZahnfussFestigkeit(ZahnmasseTemperatur);


                //SicherheitZahnflankenPressung
                double? sicherheitZahnflankenPressung = null;
                // The present pressure comes from the interim results that the pressure step
                // filled, and the allowed values come from both providers.
                result = result && CalcSicherheitZahnflankenPressung(_interimResults.ZahnflankenPressung,
                                                                    _werkstoffWerteProviderRad
                                                                        .ZulaessigeFlankenPressung,
                                                                    _werkstoffWerteProviderRitzel
                                                                        .ZulaessigeFlankenPressung, out sicherheitZahnflankenPressung);
                // Assigned even when the chain was already false; the value is then null.
                SicherheitZahnflankenPressung = sicherheitZahnflankenPressung;

                //ZulässigeZahnverformung
                double? zulässigeZahnverformung = null;
                double? rechnerischeZahnverformung = null;
                result = result && CalcZahnverformungen(out zulässigeZahnverformung, out rechnerischeZahnverformung);
                ZulässigeZahnverformung = zulässigeZahnverformung;
                RechnerischeZahnverformung = rechnerischeZahnverformung;

                // One notification round for all results after the pass, whether or not every step
                // succeeded.
                ErgebnisNotifyPropertyChanges();

                // Publishes selected provider values of both sides to the event log, tagged with
                // this class's namespace.
                EventLog.PublishIt("Temperaturbeiwert (Rad) WerkstoffWerteProviderRad",
                                   _werkstoffWerteProviderRad?.TemperaturBeiwert,
                                   typeof(ProjectViewModel).Namespace);
                EventLog.PublishIt("Deformationsbeiwert (Rad) WerkstoffWerteProviderRad",
                                   _werkstoffWerteProviderRad?.DeformationsBeiwert,
                                   typeof(ProjectViewModel).Namespace);
                EventLog.PublishIt("Temperaturfaktor (Rad) WerkstoffWerteProviderRad",
                                   _werkstoffWerteProviderRad?.TemperaturFaktor,
                                   typeof(ProjectViewModel).Namespace);
                EventLog.PublishIt("Wärmeübergangsfläche (Rad) WerkstoffWerteProviderRad",
                                   _werkstoffWerteProviderRad?.WaermeUebergangsFlaeche,
                                   typeof(ProjectViewModel).Namespace);
                EventLog.PublishIt("Wärmeübergangszahl (Rad) WerkstoffWerteProviderRad",
                                   _werkstoffWerteProviderRad?.WaermeUebergangsZahl,
                                   typeof(ProjectViewModel).Namespace);

                EventLog.PublishIt("Temperaturbeiwert (Ritzel) WerkstoffWerteProviderRitzel",
                                   _werkstoffWerteProviderRitzel?.TemperaturBeiwert,
                                   typeof(ProjectViewModel).Namespace);
                EventLog.PublishIt("Deformationsbeiwert (Ritzel) WerkstoffWerteProviderRitzel",
                                   _werkstoffWerteProviderRitzel?.DeformationsBeiwert,
                                   typeof(ProjectViewModel).Namespace);
                EventLog.PublishIt("Temperaturfaktor (Ritzel) WerkstoffWerteProviderRitzel",
                                   _werkstoffWerteProviderRitzel?.TemperaturFaktor,
                                   typeof(ProjectViewModel).Namespace);
                EventLog.PublishIt("Wärmeübergangsfläche (Ritzel) WerkstoffWerteProviderRitzel",
                                   _werkstoffWerteProviderRitzel?.WaermeUebergangsFlaeche,
                                   typeof(ProjectViewModel).Namespace);
                EventLog.PublishIt("Wärmeübergangszahl (Ritzel) WerkstoffWerteProviderRitzel",
                                   _werkstoffWerteProviderRitzel?.WaermeUebergangsZahl,
                                   typeof(ProjectViewModel).Namespace);
                // Writes the full set of intermediate values to the log file after a pass that
                // reached this point.
                LoggingCurrentInfos(_interimResults, _werkstoffWerteProviderRitzel, _werkstoffWerteProviderRad);
            }
            catch (Exception e)
            {
                // Null-conditional because the constructor may have failed before the logging
                // service was resolved.
                _loggingService?.ErrorFormat(GetType(),
                                             MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// For every mode other than an own factor, the factor from the logic replaces the
        /// project's factor; with an own factor, the entered value is left alone.
        /// </summary>
        private void Hppc_ArbeitsweiseAntrieb(string ePropertyName)
        {
            if (ePropertyName == null || ePropertyName == "TypeOfArbeitsweiseAntriebAbtrieb")
            {
                var res = _logicZahnradBerechnung.GetAnwendungsFaktor(_project.TypeOfArbeitsweiseAntriebAbtrieb);

                if (_project.TypeOfArbeitsweiseAntriebAbtrieb !=
                    GearProject.ETypeOfArbeitsweiseAntriebAbtrieb.EigenerAnwendungsfaktor)
                {
                    _project.SetAnwendungsFaktor(res);
                }
            }
        }

        /// <summary>
        /// With known torque, the Rad speed and torque give the nominal power, and the out value is
        /// the Ritzel torque; the Ritzel load cycles are recomputed from the runtime and Ritzel
        /// speed. With unknown torque, both torques are derived from the power and both speeds.
        /// </summary>
        private void Hppc_DrehmomentRad(string ePropertyName)
        {
            if (ePropertyName == null || ePropertyName == "DrehmomentRad")
            {
                if (_project.DrehMomentIstBekannt)
                {
                    //Rad
                    var nennLeistung = BetriebsdatenZahnrad.CalcGetriebeNennLeistung(_project.DrehzahlRad,
                                                                                     _project.DrehmomentRad,
                                                                                     _project.DrehzahlRitzel,
                                                                                     out double? result);
                    _project.SetGetriebeNennLeistung(nennLeistung);

                    _project.SetDrehmomentRitzel(result);
                    var lastwechselzahl = BetriebsdatenZahnrad.CalcLastwechselzahl(_project.GetriebeGesamtLaufzeit,
                                                                                   _project.DrehzahlRitzel);
                    _project.SetLastwechselzahlRitzel(lastwechselzahl);
                }
                else
                {
                    BetriebsdatenZahnrad.CalcDrehmoment(_project.GetriebeNennLeistung,
                                                        _project.DrehzahlRitzel, _project.DrehzahlRad,
                                                        out double? result1, out double? result2);
                    _project.SetDrehmomentRad(result2);
                    _project.SetDrehmomentRitzel(result1);
                }
            }
        }

        /// <summary>
        /// Mirror of Hppc_DrehmomentRad, starting from the Ritzel speed and torque; the out value
        /// becomes the Rad torque.
        /// </summary>
        private void Hppc_DrehmomentRitzel(string ePropertyName)
        {
            if (ePropertyName == null || ePropertyName == "DrehmomentRitzel")
            {
                if (_project.DrehMomentIstBekannt)
                {
                    //Getriebenennleistung
                    var nennLeistung1 = BetriebsdatenZahnrad.CalcGetriebeNennLeistung(_project.DrehzahlRitzel,
                                                                                      _project.DrehmomentRitzel,
                                                                                      _project.DrehzahlRad,
                                                                                      out double? result);
                    _project.SetGetriebeNennLeistung(nennLeistung1);

                    _project.SetDrehmomentRad(result);

                    var lastwechselzahl2 = BetriebsdatenZahnrad.CalcLastwechselzahl(_project.GetriebeGesamtLaufzeit,
                                                                                    _project.DrehzahlRitzel);
                    _project.SetLastwechselzahlRitzel(lastwechselzahl2);
                }
                else
                {
                    BetriebsdatenZahnrad.CalcDrehmoment(_project.GetriebeNennLeistung, _project.DrehzahlRitzel,
                                                        _project.DrehzahlRad, out double? result1, out double? result2);
                    _project.SetDrehmomentRad(result2);
                    _project.SetDrehmomentRitzel(result1);
                }
            }
        }

        /// <summary>
        /// Only an explicit DrehzahlRad change treats the Rad speed as the lead and derives the
        /// Ritzel speed from it. A DrehzahlRitzel change, or a full pass with a null name, derives
        /// the Rad speed from the Ritzel speed.
        /// </summary>
        private void Hppc_Drehzahlen(string ePropertyName)
        {
            if (ePropertyName == null || ePropertyName == "DrehzahlRad" || ePropertyName == "DrehzahlRitzel")
            {
                // Rad speed leads: the Ritzel speed is computed from it and the tooth counts of
                // both wheels of the pairing.
                if (ePropertyName == "DrehzahlRad")
                {
                    //Ritzel
                    var drehzahlBerechnung = _logicZahnradBerechnung.CalcDrehzahl(_project.DrehzahlRad, _project.ZahnPaarung.Rad, _project.ZahnPaarung.Ritzel);
                    _project.SetDrehzahlRitzel(drehzahlBerechnung);

                    // With known torque, the Ritzel torque is recomputed from the Rad torque, the
                    // Rad speed and the new Ritzel speed. The power then follows from the Ritzel
                    // side, and the load cycles follow from the runtime and Ritzel speed.
                    if (_project.DrehMomentIstBekannt)
                    {
                        //Rad
                        var drehmoment = BetriebsdatenZahnrad.CalcDrehmoment(_project.DrehmomentRad, _project.DrehzahlRad, drehzahlBerechnung);
                        _project.SetDrehmomentRitzel(drehmoment);

                        //Getriebenennleistung
                        var nennLeistungBerechnung = BetriebsdatenZahnrad.CalcGetriebeNennLeistung(_project.DrehzahlRitzel, _project.DrehmomentRitzel, _project.DrehzahlRad, out double? result);
                        _project.SetGetriebeNennLeistung(nennLeistungBerechnung);

                        var lastwechselzahl = BetriebsdatenZahnrad.CalcLastwechselzahl(_project.GetriebeGesamtLaufzeit, _project.DrehzahlRitzel);
                        _project.SetLastwechselzahlRitzel(lastwechselzahl);
                    }
                    else
                    {
                        // With unknown torque, the power stays and both torques are derived from
                        // it and the two speeds; the load cycles follow from the new Ritzel speed.
                        BetriebsdatenZahnrad.CalcDrehmoment(_project.GetriebeNennLeistung, _project.DrehzahlRitzel, _project.DrehzahlRad, out double? result1, out double? result2);
                        _project.SetDrehmomentRad(result2);
                        _project.SetDrehmomentRitzel(result1);
                        _project.SetLastwechselzahlRitzel(BetriebsdatenZahnrad.CalcLastwechselzahl(_project.GetriebeGesamtLaufzeit, _project.DrehzahlRitzel));
                    }
                }
                else
                {
                    //Rad
                    var drehzahlBerechnung1 = _logicZahnradBerechnung.CalcDrehzahl(_project.DrehzahlRitzel, _project.ZahnPaarung.Ritzel, _project.ZahnPaarung.Rad);
                    _project.SetDrehzahlRad(drehzahlBerechnung1);

                    // With known torque, a torque derived from the Ritzel torque and both speeds
                    // is stored as the Rad torque. The power then follows from the Rad side, and
                    // the load cycles follow from the runtime and Ritzel speed.
                    if (_project.DrehMomentIstBekannt)
                    {
                        //Ritzel
                        var dreh = BetriebsdatenZahnrad.CalcDrehmoment(_project.DrehmomentRitzel, _project.DrehzahlRitzel, drehzahlBerechnung1);
                        _project.SetDrehmomentRad(dreh);

                        //Getriebenennleistung
                        var nennLeistungBerechnung1 = BetriebsdatenZahnrad.CalcGetriebeNennLeistung(_project.DrehzahlRad, _project.DrehmomentRad, _project.DrehzahlRitzel, out double? result);
                        _project.SetGetriebeNennLeistung(nennLeistungBerechnung1);

                        var lastwechselzahl1 = BetriebsdatenZahnrad.CalcLastwechselzahl(_project.GetriebeGesamtLaufzeit, _project.DrehzahlRitzel);
                        _project.SetLastwechselzahlRitzel(lastwechselzahl1);
                    }
                    else
                    {
                        BetriebsdatenZahnrad.CalcDrehmoment(_project.GetriebeNennLeistung, _project.DrehzahlRitzel, _project.DrehzahlRad, out double? result1, out double? result2);
                        _project.SetDrehmomentRad(result2);
                        _project.SetDrehmomentRitzel(result1);
                        _project.SetLastwechselzahlRitzel(BetriebsdatenZahnrad.CalcLastwechselzahl(_project.GetriebeGesamtLaufzeit, _project.DrehzahlRitzel));
                    }
                }
            }
        }

        /// <summary>
        /// Load cycles depend only on the total runtime and the Ritzel speed, so a runtime change
        /// recomputes just this value.
        /// </summary>
        private void Hppc_GetriebeGesamtlaufzeit(string ePropertyName)
        {
            if (ePropertyName == null || ePropertyName == "GetriebeGesamtLaufzeit")
            {
                var lastwechselzahl2 = BetriebsdatenZahnrad.CalcLastwechselzahl(_project.GetriebeGesamtLaufzeit,
                                                                                _project.DrehzahlRitzel);
                _project.SetLastwechselzahlRitzel(lastwechselzahl2);
            }
        }

        /// <summary>
        /// Power drives the torques only when torque is not the input; with known torque, a typed
        /// power leaves both torques as they are.
        /// </summary>
        private void Hppc_GetriebeNennleistung(string ePropertyName)
        {
            if (ePropertyName == null || ePropertyName == "GetriebeNennLeistung")
            {
                if (!_project.DrehMomentIstBekannt)
                {
                    BetriebsdatenZahnrad.CalcDrehmoment(_project.GetriebeNennLeistung, _project.DrehzahlRitzel,
                                                        _project.DrehzahlRad, out double? result1, out double? result2);
                    _project.SetDrehmomentRad(result2);
                    _project.SetDrehmomentRitzel(result1);
                }
            }
        }

        /// <summary>
        /// A duty cycle only applies to interrupted runtime, so it is cleared when the runtime type
        /// is missing or continuous.
        /// </summary>
        private void Hppc_TypeOfGetriebeLaufzeit(string ePropertyName)
        {
            if (ePropertyName == null || ePropertyName == "TypeOfGetriebeLaufzeit")
            {
                if (_project.TypeOfGetriebeLaufzeit == null ||
                    _project.TypeOfGetriebeLaufzeit == BetriebsdatenZahnrad.ETypeOfGetriebeLaufzeit.durchgaengige_Getriebelaufzeit)
                {
                    _project.SetRelativeEinschaltdauer(default(int?));
                }
            }
        }

        /// <summary>
        /// The pairing's friction value depends on the lubrication, so both friction displays are
        /// refreshed.
        /// </summary>
        private void Hppc_TypeOfSchmierung(string ePropertyName)
        {
            if (ePropertyName == null || ePropertyName == "TypeOfSchmierung")
            {
                NotifyPropertyChanged(m => ReibwertDerZahnradKombination);
                NotifyPropertyChanged(m => ReibwertTextGewählteWerkstoffKombination);
            }
        }

        /// <summary>
        /// Acts only on an explicit toothing change, not on a full pass with a null name. No type
        /// or straight toothing clears the angle, and helical toothing keeps the current angle.
        /// </summary>
        private void Hppc_TypVerzahnung(string ePropertyName)
        {
            if (ePropertyName == null || ePropertyName == "TypeOfVerzahnung")
            {
                if (ePropertyName == "TypeOfVerzahnung")
                {
                    if (_project.TypeOfVerzahnung == null)
                    {
                        _project.SetSchraegungsWinkel(null);
                        return;
                    }

                    _project.SetSchraegungsWinkel(_project.TypeOfVerzahnung == GearProject.ETypeOfVerzahnung.GeradVerzahnung ? null : _project.SchraegungsWinkel);
                }
            }
        }

        /// <summary>
        /// A new Rad tooth count keeps the Rad speed and derives the Ritzel speed from it. Power
        /// and Ritzel torque are then recomputed from the Rad speed and torque, and the load cycles
        /// from the new Ritzel speed.
        /// </summary>
        private void Hppc_ZaehnezahlRad(string ePropertyName)
        {
            if (ePropertyName == null || ePropertyName == "ZaehnezahlRad")
            {
                //Ritzel
                var drehzahlBerechnung = _logicZahnradBerechnung.CalcDrehzahl(_project.DrehzahlRad, _project.ZahnPaarung.Rad, _project.ZahnPaarung.Ritzel);
                _project.SetDrehzahlRitzel(drehzahlBerechnung);
                var nennleistungBerechnung = BetriebsdatenZahnrad.CalcGetriebeNennLeistung(_project.DrehzahlRad, _project.DrehmomentRad, _project.DrehzahlRitzel, out double? result);
                _project.SetGetriebeNennLeistung(nennleistungBerechnung);
                _project.SetDrehmomentRitzel(result);
                _project.SetLastwechselzahlRitzel(BetriebsdatenZahnrad.CalcLastwechselzahl(_project.GetriebeGesamtLaufzeit, _project.DrehzahlRitzel));
            }
        }

        /// <summary>
        /// A new Ritzel tooth count keeps the Ritzel speed and derives the Rad speed from it. Power
        /// and Rad torque follow from the Ritzel side, and the load cycles from the unchanged
        /// Ritzel speed.
        /// </summary>
        private void Hppc_ZaehnezahlRitzel(string ePropertyName)
        {
            if (ePropertyName == null || ePropertyName == "ZaehnezahlRitzel")
            {
                var drehzahlBerechnung = _logicZahnradBerechnung.CalcDrehzahl(_project.DrehzahlRitzel,
                                                                              _project.ZahnPaarung.Ritzel,
                                                                              _project.ZahnPaarung.Rad);
                _project.SetDrehzahlRad(drehzahlBerechnung);

                var nennleistungBerechnung =
                    BetriebsdatenZahnrad.CalcGetriebeNennLeistung(_project.DrehzahlRitzel, _project.DrehmomentRitzel,
                                                                  _project.DrehzahlRad, out double? drehmomentRad);
                _project.SetGetriebeNennLeistung(nennleistungBerechnung);
                _project.SetDrehmomentRad(drehmomentRad);
                _project.SetLastwechselzahlRitzel(BetriebsdatenZahnrad.CalcLastwechselzahl(_project.GetriebeGesamtLaufzeit,
                                                                                  _project.DrehzahlRitzel));
            }
        }

        /// <summary>
        /// Returns 0 on success, -2 when the JSON gives no data container, and -1 when an exception
        /// occurs, which is logged. The data version callback runs only on success.
        /// </summary>
        private int LoadDataFromDataContainer(string dataAsJson, Action<string> onDataVersion)
        {
            try
            {
                var dataContainer = GearGuiManager.Instance.ConvertAndDeserializeDataFromDataContainer(dataAsJson);

                if (dataContainer == null)
                    return -2;

                // Copies the container's values into the current Project object; any notes the
                // manager reports while doing so are shown one by one in message boxes.
                GearGuiManager.Instance.SetProjectMembers(Project, dataContainer, msg =>
                {
                    MessageBox.Show(msg, Telvibex.Common.Language.Properties.Resources.Hinweis, MessageBoxButton.OK, MessageBoxImage.Information);
                });

                onDataVersion?.Invoke(dataContainer.DataVersion);

                return 0;
            }
            catch (Exception e)
            {
                _loggingService.ErrorFormat(GetType(),
                    MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
                return -1;
            }
        }

        /// <summary>
        /// Writes one block of intermediate values per pass, grouped under letters by the first
        /// letter of each name and prefixed with this method's name. The log file can first be
        /// emptied when the user setting Logging.ResetResultsBefore is true.
        /// </summary>
        private void LoggingCurrentInfos(InterimResults interimResults,
                                         WerkstoffWerteProvider wwpRitzel, WerkstoffWerteProvider wwpRad)
        {
            if (_loggingService == null)
                return;

            // Emptying the file first leaves only the latest pass in the log when the user setting
            // asks for it.
            if (UserSettingsProvider.GetValue<bool>("Logging.ResetResultsBefore") == true)
            {
                LoggingService.ResetCurrentFileAppenderLogfile();
            }

            // Separator line with the current time, so several passes in one file can be told
            // apart.
            _loggingService.InfoFormat(GetType(), $"-------------------------------- {DateTime.Now} --------------------------------");

            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: A - {"Achsabstand"} = {interimResults.Achsabstand}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: B - {"Blitzfaktor"} = {interimResults.Blitzfaktor}");

            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: D - {"Daempfungsverluste"} = {interimResults.Daempfungsverluste}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     {"DaempfungsFaktor"} = {interimResults.DaempfungsFaktor}");

            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: E - {"ElastizitaetsFaktorFlankenpressung"} = {interimResults.ElastizitaetsFaktorFlankenpressung}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     rechn. E-Modul-Rad = {wwpRad?.RechnerischerEModul}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     rechn. E-Modul-Ritzel = {wwpRitzel?.RechnerischerEModul}");

            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: F - FormFaktor-Rad = {wwpRad?.FormFaktor}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     FormFaktor-Ritzel = {wwpRitzel?.FormFaktor}");

            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: K - {"KruemmungsRadiusRad"} = {interimResults.KruemmungsRadiusRad}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     {"KruemmungsRadiusRitzel"} = {interimResults.KruemmungsRadiusRitzel}");

            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: L - {"LastwechselZahlRad"} = {interimResults.LastwechselZahlRad}");
            // The Ritzel load cycle count is read from the project, where the dependency handlers
            // store it, not from the interim results.
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     {"LastwechselzahlRitzel"} = {_project.LastwechselzahlRitzel}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     {"BestimmendeLastwechselzahl"} = {interimResults.BestimmendeLastwechselzahl}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     {"LaufzeitFaktor"} = {interimResults.LaufzeitFaktor}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     Linearitätsfaktor-Ritzel = {wwpRitzel?.LinearitaetsFaktor}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     Linearitätsfaktor-Rad = {wwpRad?.LinearitaetsFaktor}");

            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: M - {"MindestZahnbreite"} = {interimResults.MindestZahnbreite}");

            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: Q - {"QuerkontrationszahlRitzel"} = {interimResults.QuerkontrationszahlRitzel}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     {"QuerkontrationszahlRad"} = {interimResults.QuerkontrationszahlRad}");

            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: R - {"Reibungsverluste"} = {interimResults.Reibungsverluste}");

            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: S - {"StirnEingriffsWinkel"} = {interimResults.StirnEingriffsWinkel}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     {"SchraegenFaktorFlankenpressung"} = {interimResults.SchraegenFaktorFlankenpressung}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     {"SprungUeberdeckung"} = {interimResults.SprungUeberdeckung}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     SchädigungsFaktor-Rad = {wwpRad?.SchaedigungsFaktor}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     SchädigungsFaktor-Ritzel = {wwpRitzel?.SchaedigungsFaktor}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: T - {"TeilkreisGeschwindigkeit"} = {interimResults.TeilkreisGeschwindigkeit}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     Teilueberdeckung-Ritzel = {wwpRitzel?.Teilueberdeckung}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     Teilueberdeckung-Rad = {wwpRad?.Teilueberdeckung}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     Temperaturbeiwert-Ritzel = {wwpRitzel?.TemperaturBeiwert}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     Temperaturbeiwert-Rad = {wwpRad?.TemperaturBeiwert}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     Temperaturfaktor-Ritzel = {wwpRitzel?.TemperaturFaktor}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     Temperaturfaktor-Rad = {wwpRad?.TemperaturFaktor}");

            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: U - {"UeberdeckungsFaktorZahnfussSpannung"} = {interimResults.UeberdeckungsFaktorZahnfussSpannung}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     {"UeberDeckungsFaktorZahnflankenTemperatur"} = {interimResults.UeberDeckungsFaktorZahnflankenTemperatur}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     {"UeberdeckungsFaktorZahnflankenPressung"} = {interimResults.UeberdeckungsFaktorZahnflankenPressung}");

            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: W - WärmeUebergangsFlaeche-Ritzel = {wwpRitzel?.WaermeUebergangsFlaeche}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     WärmeUebergangsFlaeche-Rad = {wwpRad?.WaermeUebergangsFlaeche}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     WärmeubergangsZahl-Rad = {wwpRad?.WaermeUebergangsZahl}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     WärmeubergangsZahl-Ritzel = {wwpRitzel?.WaermeUebergangsZahl}");
            _loggingService?.InfoFormat(GetType(),
                                       $"{MethodBase.GetCurrentMethod()?.Name}:     {"WaermeUebergangsWiderstandGehaeuse"} = {interimResults.WaermeUebergangsWiderstandGehaeuse}");
            // The heat penetration values are computed by the pairing when the line is written,
            // not taken from the pass.
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     Wärmeeindringzahl-Ritzel = {_project?.ZahnPaarung?.WaermeEindringzahlRitzel()}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     Wärmeeindringzahl-Rad = {_project?.ZahnPaarung?.WaermeEindringzahlRad()}");

            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}: Z - {"ZaehneZahlVerhaeltnis"} = {interimResults.ZaehneZahlVerhaeltnis}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     ZahnfussSpannung-Ritzel = {wwpRitzel?.ZahnfussSpannung}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     ZahnfussSpannung-Rad = {wwpRad?.ZahnfussSpannung}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     ZähigkeitsFaktor-Rad = {wwpRad?.ZaehigkeitsFaktor}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     ZähigkeitsFaktor-Ritzel = {wwpRitzel?.ZaehigkeitsFaktor}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     {"ZahnflankenPressung"} = {interimResults.ZahnflankenPressung}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     zulässige FlankenPressung-Rad = {wwpRad?.ZulaessigeFlankenPressung}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     zulässige FlankenPressung-Ritzel = {wwpRitzel?.ZulaessigeFlankenPressung}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     zulässige Randfaserdehnung-Rad = {wwpRad?.ZulaessigeRandfaserDehnung}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     zulässige Randfaserdehung-Ritzel = {wwpRitzel?.ZulaessigeRandfaserDehnung}");
            _loggingService?.InfoFormat(GetType(),
                                        $"{MethodBase.GetCurrentMethod()?.Name}:     {"ZulaessigeZahnflankenTemperatur"} = {interimResults.ZulaessigeZahnflankenTemperatur}");
        }

        /// <summary>
        /// Raises every input and derived display property once, used after a reset, a load and
        /// each calculation pass so the whole screen shows the project's current state.
        /// </summary>
        private void NotifyPropertyChangesViewModelDependencies()
        {
            NotifyPropertyChanged(m => AnwendungsFaktor);
            NotifyPropertyChanged(m => BestimmendeLastWechselzahl);
            NotifyPropertyChanged(m => CanInputReibwert);
            NotifyPropertyChanged(m => DrehmomentRad);
            NotifyPropertyChanged(m => DrehmomentRitzel);
            NotifyPropertyChanged(m => DrehzahlRad);
            NotifyPropertyChanged(m => DrehzahlRad);
            NotifyPropertyChanged(m => DrehzahlRitzel);
            NotifyPropertyChanged(m => DrehzahlRitzel);
            NotifyPropertyChanged(m => GetriebeGesamtLaufzeit);
            NotifyPropertyChanged(m => GetriebeNennLeistung);
            NotifyPropertyChanged(m => ImageGetriebestufe);
            NotifyPropertyChanged(m => InfoSicherheitZahnfussfestigkeitRad);
            NotifyPropertyChanged(m => InfoSicherheitZahnfussfestigkeitRitzel);
            NotifyPropertyChanged(m => InfoZahnflankenTemperatur);
            NotifyPropertyChanged(m => IsGeradVerzahnung);
            NotifyPropertyChanged(m => IsGeschlossenesGetriebe);
            NotifyPropertyChanged(m => IsUnterbrocheneGetriebelaufzeit);
            NotifyPropertyChanged(m => NormalModule);
            NotifyPropertyChanged(m => OberflaecheGetriebegehaeuse);
            NotifyPropertyChanged(m => ReibwertDerZahnradKombination);
            NotifyPropertyChanged(m => ReibwertEnteredValue);
            NotifyPropertyChanged(m => ReibwertTextGewählteWerkstoffKombination);
            NotifyPropertyChanged(m => RelativeEinschaltdauer);
            NotifyPropertyChanged(m => RitzelAnzahl);
            NotifyPropertyChanged(m => SchraegungsWinkel);
            NotifyPropertyChanged(m => SicherheitZahnflankenPressung);
            NotifyPropertyChanged(m => SicherheitZahnfussfestigkeitRad);
            NotifyPropertyChanged(m => SicherheitZahnfussfestigkeitRitzel);
            NotifyPropertyChanged(m => TeilkreisDurchmesserGrossesRad);
            NotifyPropertyChanged(m => TeilkreisDurchmesserKleinesRad);
            NotifyPropertyChanged(m => TypeOfArbeitsweiseAntriebAbtrieb);
            NotifyPropertyChanged(m => TypeOfGetriebeAbschirmung);
            NotifyPropertyChanged(m => TypeOfGetriebeLaufzeit);
            NotifyPropertyChanged(m => TypeOfGetriebeStufe);
            NotifyPropertyChanged(m => TypeOfSchmierung);
            NotifyPropertyChanged(m => TypeOfVerzahnung);
            NotifyPropertyChanged(m => UmgebungstemperaturGetriebe);
            NotifyPropertyChanged(m => UseReibwertEnteredValue);
            NotifyPropertyChanged(m => ZaehnezahlRad);
            NotifyPropertyChanged(m => ZaehnezahlRitzel);
            NotifyPropertyChanged(m => ZahnbreiteGrossesRad);
            NotifyPropertyChanged(m => ZahnbreiteKleinesRad);
            NotifyPropertyChanged(m => ZulUndVorhZahnflankenpressungAsText);
        }

        /// <summary>
        /// A missing full-version flag counts as false, so the demo limits apply unless the licence
        /// check clearly reports a full version; the dependent flags are re-raised afterwards.
        /// </summary>
        private void OnLicenseChecked(LicenseCheckedPayload payload)
        {
            GearDemoVersionProvider.Instance.IsDemoVersion = !payload.FullVersion.GetValueOrDefault();
            NotifyPropertyChanged(m => IsDemoVersion);
            NotifyPropertyChanged(m => CanInputReibwert);
            IsItTheFirstView = true;
        }

        /// <summary>
        /// Edits of an own polymer file reach the matching list item. Its designation is refreshed,
        /// and any side using it is assigned the same item again so that setter rebuilds its
        /// provider from the edited data and a new pass can start.
        /// </summary>
        private void OnPolymerDataChanged(string filePath)
        {
            var item = GearGuiManager.Instance.GetItemByFilePath(filePath);

            if (item == null)
                return;

            item.NotifyPropertyChanged(nameof(item.Bezeichnung));

            // Re-assigning the same item is needed because only the setter rebuilds the provider.
            if (SelectedWerkstoffRitzel == item)
                SelectedWerkstoffRitzel = item;

            if (SelectedWerkstoffRad == item)
                SelectedWerkstoffRad = item;
        }

        /// <summary>
        /// Clears the project and then every input through its public setter, so demo checks,
        /// notifications and project change events run for each one. The housing surface is set to
        /// 0.0 rather than null, and both material selections and the file path are cleared.
        /// </summary>
        private void ResetDataForNewProject()
        {
            Project.ResetForNewData();
            TypeOfGetriebeStufe = null;
            NormalModule = null;
            RitzelAnzahl = null;
            ZaehnezahlRitzel = null;
            ZaehnezahlRad = null;
            ZahnbreiteGrossesRad = null;
            ZahnbreiteKleinesRad = null;
            OberflaecheGetriebegehaeuse = 0.0;
            TypeOfGetriebeAbschirmung = null;
            TypeOfVerzahnung = null;
            SchraegungsWinkel = null;
            TypeOfArbeitsweiseAntriebAbtrieb = null;
            DrehzahlRitzel = null;
            DrehzahlRad = null;
            AnwendungsFaktor = null;
            ReibwertEnteredValue = null;
            TypeOfSchmierung = null;
            UmgebungstemperaturGetriebe = null;
            TypeOfGetriebeLaufzeit = null;
            RelativeEinschaltdauer = null;
            GetriebeGesamtLaufzeit = null;
            CurrentProjectFilePath = null;
            SelectedWerkstoffRad = null;
            SelectedWerkstoffRitzel = null;
            SicherheitZahnflankenPressung = null;
        }

        /// <summary>
        /// Clears the results of the previous pass through their setters, which notify the view,
        /// and resets the interim results and both providers before new values are computed.
        /// </summary>
        private void ResetMembersBeforeCalculation()
        {
            SicherheitZahnflankenPressung = null;
            ZulässigeZahnverformung = null;
            ZahnmasseTemperatur = null;
            ZahnflankenTemperatur = null;
            RechnerischeZahnverformung = null;
            _interimResults?.ResetMembers();
            _werkstoffWerteProviderRitzel?.ResetMembers();
            _werkstoffWerteProviderRad?.ResetMembers();
        }

        /// <summary>
        /// Copies all project inputs into a data container with version "1.0" and the current time,
        /// serialises it as indented JSON, and returns the JSON. A file is written, replacing any
        /// existing one, only when a path is given.
        /// </summary>
        private string SaveProjectData(string filePath)
        {
            var container = new DataContainerGear();
            container.DataVersion = "1.0";
            container.ProjektBearbeiter = Project.Bearbeiter;
            container.ProjektBeschreibung = Project.Beschreibung;
            container.ProjektName = Project.Name;
            container.SaveDateTime = DateTime.Now;
            container.TypeOfAbschirmung = _project.TypeOfGetriebeAbschirmung;
            container.TypeOfVerzahnung = _project.TypeOfVerzahnung;
            container.TypeOfGetriebestufe = _project.TypeOfGetriebeStufe;
            container.NormalModul = _project.NormalModul;
            container.RitzelAnzahl = _project.RitzelAnzahl;
            container.SchraegungsWinkel = _project.SchraegungsWinkel;
            container.OberflaecheGetriebegehaeuse = _project.OberflaecheGetriebegehaeuse;
            container.DrehMomentIstBekannt = _project.DrehMomentIstBekannt;
            // In the container the Ritzel is stored as the small wheel and the Rad as the large
            // wheel; the tooth data below follows the same mapping.
            container.DrehzahlKleinesRad = _project.DrehzahlRitzel;
            container.DrehzahlGrossesRad = _project.DrehzahlRad;
            container.AnwendungsFaktor = _project.AnwendungsFaktor;
            container.TypeOfArbeitsweiseAntriebAbtrieb = _project.TypeOfArbeitsweiseAntriebAbtrieb;
            container.DrehmomentKleinesRad = _project.DrehmomentRitzel;
            container.DrehmomentGrossesRad = _project.DrehmomentRad;
            container.GetriebeNennLeistung = _project.GetriebeNennLeistung;
            container.TypeOfSchmierung = _project.TypeOfSchmierung;
            container.UmgebungstemperaturGetriebe = _project.UmgebungstemperaturGetriebe;
            container.TypeOfGetriebeLaufzeit = _project.TypeOfGetriebeLaufzeit;
            container.GetriebeGesamtLaufzeit = _project.GetriebeGesamtLaufzeit;
            container.RelativeEinschaltdauer = _project.RelativeEinschaltdauer;

            SaveZahnrad(container, _project.ZahnPaarung.Rad, grossesRad: true);
            SaveZahnrad(container, _project.ZahnPaarung.Ritzel, grossesRad: false);

            // Each side gets either a material designation or an own-polymer file reference, which
            // LoadTheProject resolves in the same way.
            SetWerkstoffOderWerkstoffdateiMembers(container);

            container.ReibwertEnteredValue = _project.ReibwertEnteredValue;

            var json = JsonConvert.SerializeObject(container, Formatting.Indented);

            if (!string.IsNullOrEmpty(filePath))
                File.WriteAllText(filePath, json);

            return json;
        }

        /// <summary>
        /// Writes tooth count and face width into the large wheel fields when grossesRad is true,
        /// otherwise into the small wheel fields.
        /// </summary>
        private void SaveZahnrad(DataContainerGear container, Zahnrad zahnrad, bool grossesRad)
        {
            if (grossesRad)
            {
                container.GrossesRadZaehneZahl = zahnrad.Zaehnezahl;
                container.GrossesRadZahnbreite = zahnrad.Zahnbreite;
            }
            else
            {
                container.KleinesRadZaehneZahl = zahnrad.Zaehnezahl;
                container.KleinesRadZahnbreite = zahnrad.Zahnbreite;
            }
        }

        /// <summary>
        /// Both fields of a side are cleared first, then exactly one is filled. A side without a
        /// material file gets the designation in the current language; a side with a file gets only
        /// the file path.
        /// </summary>
        private void SetWerkstoffOderWerkstoffdateiMembers(DataContainerGear container)
        {
            container.WerkstoffGrossesRad = null;
            container.WerkstoffDateiRad = null;

            if (string.IsNullOrEmpty(_project.WerkstoffDateiRad))
            {
                container.WerkstoffGrossesRad = _project.GetWerkstoffbezeichnung(false, Language);
            }
            else
            {
                container.WerkstoffDateiRad = _project.WerkstoffDateiRad;
            }

            container.WerkstoffKleinesRad = null;
            container.WerkstoffDateiRitzel = null;

            if (string.IsNullOrEmpty(_project.WerkstoffDateiRitzel))
            {
                container.WerkstoffKleinesRad = _project.GetWerkstoffbezeichnung(true, Language);
            }
            else
            {
                container.WerkstoffDateiRitzel = _project.WerkstoffDateiRitzel;
            }
        }

        /// <summary>
        /// Changes to the four project metadata names start no recalculation. Any other name,
        /// including null, is not excluded, because the list holds no null entry.
        /// </summary>
        private bool ShallBeExcludedForNewCalculations(string ePropertyName)
        {
            var list = new List<string>() {"Bearbeiter", "Beschreibung", "Name", "LetzteBearbeitung"};
            if (list.Contains(ePropertyName))
                return true;

            return false;
        }

        /// <summary>
        /// Replaces the contents instead of the collection, so bindings to ValidationInfos stay
        /// attached.
        /// </summary>
        private void UpdateValidationInfos(List<string> validationInfos)
        {
            _validationInfos.Clear();
            _validationInfos.AddRange(validationInfos);
        }

        /// <summary>
        /// Checks one input property, returns its message or null, and stores the same result as
        /// the error of that property's input group, clearing it when the value is fine. A
        /// comparison with a null value is false, so an empty input gives no message here.
        /// Properties not listed return null and leave the groups untouched.
        /// </summary>
        private string ValidationGetErrorForProperty(string propertyName)
        {
            Error = null;

            switch (propertyName)
            {
                case "RitzelAnzahl":
                    // The count limit only applies to a planetary stage; a count of 1 there gives
                    // the message, and other stages accept any count.
                    if (TypeOfGetriebeStufe != null)
                    {
                        if (TypeOfGetriebeStufe == BetriebsdatenZahnrad.ETypeOfGetriebeStufe.Planetenrad_Stufe)
                        {
                            if (RitzelAnzahl < 2)
                                Error = Resources.Ritzelanzahl_muss_grgl_2_sein;
                        }
                    }
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.GetriebeStufe_NormalModul, Error);
                    break;

                case "NormalModule":
                    // For example, 0.04 gives the message, while 0.05 and an empty field give
                    // none.
                    if (NormalModule < 0.05)
                        Error = Resources.Der_Normalmodul_muss_einen_Wert_grgl_0_05_mm_haben;
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.GetriebeStufe_NormalModul, Error);
                    break;

                case "ZaehnezahlRitzel":
                    // Both checks can match; the second one wins. For example, a Ritzel count of
                    // 10 with a Rad count of 8 reports the comparison with the large wheel, not
                    // the minimum of 13.
                    if (ZaehnezahlRitzel < 13)
                        Error = Resources.Die_Zähnezahl_muss_grgl_13_sein;

                    if (ZaehnezahlRad != null && ZaehnezahlRad < ZaehnezahlRitzel)
                        Error = Resources.Die_Zähnezahl_muss_klgl_der_des_großen_Rades_sein;
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Verzahnung_ZaehneZahl_Zahnbreite_Abschirmung, Error);
                    break;

                case "ZaehnezahlRad":
                    // Same two rules as the Ritzel count, seen from the large wheel: at least 13,
                    // and not fewer teeth than the Ritzel.
                    if (ZaehnezahlRad < 13)
                        Error = Resources.Die_Zähnezahl_muss_grgl_13_sein;

                    if (ZaehnezahlRitzel != null && ZaehnezahlRitzel > ZaehnezahlRad)
                        Error = Resources.Die_Zähnezahl_muss_grgl_der_des_kleinen_Rades_sein;
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Verzahnung_ZaehneZahl_Zahnbreite_Abschirmung, Error);
                    break;

                case "ZahnbreiteGrossesRad":
                    if (ZahnbreiteGrossesRad < 0.5)
                        Error = Resources.Die_Zahnbreite_muss_einen_Wert_grgl_0_5_mm_haben;
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Verzahnung_ZaehneZahl_Zahnbreite_Abschirmung, Error);
                    break;

                case "ZahnbreiteKleinesRad":
                    if (ZahnbreiteKleinesRad < 0.5)
                        Error = Resources.Die_Zahnbreite_muss_einen_Wert_grgl_0_5_mm_haben;
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Verzahnung_ZaehneZahl_Zahnbreite_Abschirmung, Error);
                    break;

                case "SchraegungsWinkel":
                    // Only helical toothing is checked, with both limits included: 1 and 30 are
                    // accepted, 0.5 and 31 give the message.
                    if (TypeOfVerzahnung != null)
                    {
                        if (TypeOfVerzahnung == GearProject.ETypeOfVerzahnung.Schraegverzahnung)
                        {
                            if (SchraegungsWinkel < 1 || SchraegungsWinkel > 30)
                                Error = Resources.Der_Schrägungswinkel_muss_im_Bereich_zwischen_1___30_grd_liegen;
                        }
                    }
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Verzahnung_ZaehneZahl_Zahnbreite_Abschirmung, Error);
                    break;

                case "OberflaecheGetriebegehaeuse":
                    // A closed or partly closed housing needs a surface above zero, so the 0.0 set
                    // by ResetDataForNewProject is reported once such a housing is chosen.
                    if (TypeOfGetriebeAbschirmung != null)
                    {
                        if (TypeOfGetriebeAbschirmung != BetriebsdatenZahnrad.ETypeOfGetriebeAbschirmung.offenesGetriebe)
                        {
                            if (OberflaecheGetriebegehaeuse <= 0.0)
                                Error = Resources.Der_Wert_für_die_Oberfläche_des_Getriebegehäuses_muss___0_m2_sein;
                        }
                    }
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Verzahnung_ZaehneZahl_Zahnbreite_Abschirmung, Error);
                    break;

                case "DrehzahlRad":
                    // Zero and negative speeds give the message; the same rule applies to the
                    // Ritzel speed.
                    if (DrehzahlRad <= 0.0)
                        Error = Resources.Die_Drehzahl_muss_einen_Wert___0_U_Pro_min_haben;
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Arbeitsweise_Drehzahl_Leistung, Error);
                    break;

                case "AnwendungsFaktor":
                    // Only an own factor is checked, from 1 to 3 inclusive; preset modes take the
                    // factor from the logic.
                    if (TypeOfArbeitsweiseAntriebAbtrieb != null)
                    {
                        if (TypeOfArbeitsweiseAntriebAbtrieb ==
                            GearProject.ETypeOfArbeitsweiseAntriebAbtrieb.EigenerAnwendungsfaktor)
                        {
                            if (AnwendungsFaktor < 1 || AnwendungsFaktor > 3)
                                Error = Resources.Der_Anwendungsfaktor_muss_im_Bereich_von_grgl1_____klgl_3_liegen;
                        }
                    }
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Arbeitsweise_Drehzahl_Leistung, Error);
                    break;

                case "DrehzahlRitzel":
                    if (DrehzahlRitzel <= 0.0)
                        Error = Resources.Die_Drehzahl_muss_einen_Wert___0_U_Pro_min_haben;
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Arbeitsweise_Drehzahl_Leistung, Error);
                    break;

                case "DrehmomentRad":
                    if (DrehmomentRad <= 0.0)
                        Error = Resources.Das_Drehmoment_muss_einen_Wert___0_Nm_haben;
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Arbeitsweise_Drehzahl_Leistung, Error);
                    break;

                case "DrehmomentRitzel":
                    if (DrehmomentRitzel <= 0.0)
                        Error = Resources.Das_Drehmoment_muss_einen_Wert___0_Nm_haben;
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Arbeitsweise_Drehzahl_Leistung, Error);
                    break;

                case "GetriebeNennLeistung":
                    if (GetriebeNennLeistung <= 0.0)
                        Error = Resources.Die_Getriebe_Nennleistung_muss_einen_Wert___0_W_haben;
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Arbeitsweise_Drehzahl_Leistung, Error);
                    break;

                case "GetriebeGesamtLaufzeit":
                    // The runtime in hours must be above zero.
                    if (GetriebeGesamtLaufzeit <= 0)
                        Error = Resources.Die_Getriebe_Gesamtlaufzeit_muss_einen_Wert___0_h_haben;
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Schmierung_Temperatur_Laufzeit, Error);
                    break;

                case "RelativeEinschaltdauer":
                    // Accepted from 1 to 99 inclusive; for example, 0 and 100 both give the
                    // message.
                    if (RelativeEinschaltdauer < 1 || RelativeEinschaltdauer > 99)
                        Error = Resources.Die_relative_Einschaltdauer_muss_im_Bereich_von_1____99__liegen;
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Schmierung_Temperatur_Laufzeit, Error);
                    break;

                case "ReibwertEnteredValue":
                    // Accepted above 0 up to and including 1; for example, 0.0 gives the message
                    // and 1.0 does not. The 0.0 preset by UseReibwertEnteredValue is therefore
                    // reported until a real value is entered.
                    if (ReibwertEnteredValue <= 0.0 || ReibwertEnteredValue > 1.0)
                        Error = Resources.Der_Reibwert_muss_im_Bereich_von__0___1_liegen;
                    _inputGroupsProvider.SetValidationErrorGroupKontext(InputGroupsProvider.ETypeOfInputGroup.Werkstoffe_Reibwert, Error);
                    break;
            }

            return Error;
        }
    }
}
