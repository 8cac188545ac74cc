/*
 * Exposes a tank project's input values to a WPF view and writes edits straight back into the
 * wrapped DmiProject. Setters store the value, some first pass the whole project through the
 * demo-version check, then raise PropertyChanged. The constructor routes every such event to the
 * dependent-properties provider, and that provider's hint texts come back into Notes. The static
 * load schedule is edited in a modal dialog whose result replaces the project's schedule and can
 * trigger a full refresh through NotifyAllDependendProperties. Results are pushed in from outside
 * through SetAndNotifyChangedResults, which drives the header text and colour.
 */
#region Using Directives

using Telvibex.Common.Logics;
using Telvibex.Common.Provider;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismServices;

using VelvaTra.Language.Properties;
using VelvaTra.Tank.Domain;
using VelvaTra.Tank.Ui.Shared;
using VelvaTra.Tank.Ui.Shared.DomainItems;
using VelvaTra.Tank.Ui.ViewModels.Statisch;
using VelvaTra.Tank.Ui.Views.Statisch;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using static VelvaTra.Tank.Ui.Shared.DomainItems.DmiProject;

#endregion

namespace VelvaTra.Tank.Ui.ViewModels
{
   /// <summary>
   /// Almost every property reads from or writes to _dmiProject, so the view model keeps no copy of
   /// the project's input values; only the expander rows, notes, orientation value and results live
   /// here.
   /// </summary>
   public class ProjectViewModel : BaseViewmodel
   {
      #region Fields

      private readonly ILoggingService _loggingService;
      private readonly TankDemoVersionProvider _tankDemoVersionProvider;

      private ICommand _cmdEditBelastungsDaten;

      private DmiProject _dmiProject;

      /// <summary>
      /// The defaults 3 and 4 are the same row order that SetExpanderRows picks for a static load,
      /// so the layout matches a static project before SetExpanderRows is first called.
      /// </summary>
      private int _expanderRowTemperaturBelastungsDaten = 3;
      private int _expanderRowWerkstoffDaten = 4;

      private string _notes;

      /// <summary>
      /// Suggested Poisson's ratio shown next to Querkontraktionszahl_Statisch, derived from the
      /// secant modulus by Init and by the SekantenModulZug setter.
      /// </summary>
      private double? _orientierungsWertQuerkontrationszahl;

      /// <summary>
      /// Set only through SetAndNotifyChangedResults; null means results are not available and
      /// switches the header to its missing-input text and colour.
      /// </summary>
      private ProjectResults _projectResults;

      #endregion

      #region Construction

      public ProjectViewModel(DmiProject dmiProject)
      {
         _dmiProject = dmiProject;

         _tankDemoVersionProvider = PrismServiceManager.Instance.Resolve<TankDemoVersionProvider>();
         _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();

         var dependendPropertiesProvider = PrismServiceManager.Instance.Resolve<IDependendPropertiesProvider>();

         dependendPropertiesProvider.OnHinweise -= (notes) => { return; };

         // Hint texts from the provider are joined one per line, so ["A", "B"] becomes "A\nB"; a
         // null list clears Notes to an empty string.
         dependendPropertiesProvider.OnHinweise += (notes) => { Notes = notes == null ? string.Empty : string.Join("\n", notes); };

         PropertyChanged -= (sender, args) => { return; };

         // Every PropertyChanged raised by this view model, including those from
         // NotifyAllDependendProperties, is forwarded by name to the provider, and then the two
         // static suggestion properties on the project are re-raised so their bindings refresh
         // after any input change.
         PropertyChanged += (sender, args) =>
         {
            dependendPropertiesProvider.PropertyChanged(sender, args.PropertyName);

            DmiProjectReference?.OnPropertyChanged("Sekantenmodul_Vorschlag_Statisch");
            DmiProjectReference?.OnPropertyChanged("ZulässigeDehnung_Vorschlag_Statisch");
         };
      }

      #endregion

      #region Properties

      /// <summary>
      /// Computed on each read from the project; it is re-raised explicitly after the load dialog
      /// closes, because editing the schedule can change it without any setter here running.
      /// </summary>
      public int? AnwendungsBetriebszeit => _dmiProject.GetAnwendungszeit();
      public string BezeichnungDerFlüssigkeit
      {
         get => _dmiProject.BezeichnungDerFlüssigkeit;
         set
         {
            _dmiProject.BezeichnungDerFlüssigkeit = value;

            NotifyPropertyChanged(m => BezeichnungDerFlüssigkeit);
         }
      }
      public double? BruchStreckgrenzDehnung
      {
         get => _dmiProject.DmiWerkstoff?.BruchOderStreckgrenzDehnung;
         set
         {
            _dmiProject.DmiWerkstoff.BruchOderStreckgrenzDehnung = value;

            NotifyPropertyChanged(m => BruchStreckgrenzDehnung);
         }
      }
      /// <summary>
      /// The command is created on first access and reused afterwards; it can run only while the
      /// project has a static load, matching CmdEditBelastungsDaten_CanExecute.
      /// </summary>
      public ICommand CmdEditBelastungsDaten => _cmdEditBelastungsDaten ??= new RelayCommand(CmdEditBelastungsDaten_Execute, CmdEditBelastungsDaten_CanExecute);
      public int CountOfBelastungsDatenStatisch => _dmiProject.CountOfBelastungsDatenStatisch;
      public Deformationskennwerte.ETypeOfDeformationsTyp? DeformationsType
      {
         get => _dmiProject?.DmiWerkstoff?.TypeOfDeformationsTyp;
         set
         {
            if (_dmiProject?.DmiWerkstoff != null)
            {
               _dmiProject.DmiWerkstoff.TypeOfDeformationsTyp = value;
            }

            NotifyPropertyChanged(m => DeformationsType);
         }
      }

      public double? DichteDerFlüssigkeit
      {
         get => _dmiProject.DichteDerFlüssigkeit;
         set
         {
            _dmiProject.DichteDerFlüssigkeit = value;

            // The density is written first and the whole project is then handed to the
            // demo-version check, so the check sees the new value before the view is notified.
            _tankDemoVersionProvider.CheckAndResetAllProjectValuesAgainstDemoVersion(_dmiProject);

            NotifyPropertyChanged(m => DichteDerFlüssigkeit);
         }
      }
      public DmiProject DmiProjectReference
      {
         get => _dmiProject;
         private set => SetField(ref _dmiProject, value);
      }
      public double? Durchmesser
      {
         get => _dmiProject.Durchmesser;
         set
         {
            _dmiProject.Durchmesser = value;

            // Same order as for the density: store, run the demo-version check on the whole
            // project, then notify.
            _tankDemoVersionProvider.CheckAndResetAllProjectValuesAgainstDemoVersion(_dmiProject);

            NotifyPropertyChanged(m => Durchmesser);
         }
      }
      public int? E0ModulAchsrichtung
      {
         get => _dmiProject.OrthotroperWerkstoff?.E0ModulAxial;
         set
         {
            _dmiProject.OrthotroperWerkstoff.E0ModulAxial = value;

            NotifyPropertyChanged(m => E0ModulAchsrichtung);
         }
      }

      public int? E0ModulIsotroperWerkstoff
      {
         get => _dmiProject.IsotroperWerkstoff?.E0Modul;
         set
         {
            // The isotropic modulus goes through the project's setter method rather than a direct
            // field write, so any logic the project ties to that value runs with it.
            _dmiProject.SetE0Modul_Isotrop(value);

            NotifyPropertyChanged(m => E0ModulIsotroperWerkstoff);
         }
      }

      public int? E0ModulUmfangsrichtung
      {
         get => _dmiProject.OrthotroperWerkstoff?.E0ModulUmfang;
         set
         {
            _dmiProject.SetE0ModulUmfang_Orthotrop(value);

            NotifyPropertyChanged(m => E0ModulUmfangsrichtung);
         }
      }
      public int ExpanderRowTemperaturBelastungsDaten
      {
         get => _expanderRowTemperaturBelastungsDaten;
         set => SetField(ref _expanderRowTemperaturBelastungsDaten, value);
      }
      public int ExpanderRowWerkstoffDaten
      {
         get => _expanderRowWerkstoffDaten;
         set => SetField(ref _expanderRowWerkstoffDaten, value);
      }
      /// <summary>
      /// Read-only and derived from the project's temperature-time cycles, so it only refreshes in
      /// the view when NotifyAllDependendProperties runs.
      /// </summary>
      public bool FlüssigkeitsTemperaturIstKonstant => ExistsNurEinTemperaturZeitZyklus();
      public int? Füllhöhe_StatischBelastung => _dmiProject.Füllhöhe_StatischBelastung;
      public double? GewählteWanddicke
      {
         get => _dmiProject?.GewählteWanddicke;
         set
         {
            _dmiProject.GewählteWanddicke = value;

            NotifyPropertyChanged(m => GewählteWanddicke);
         }
      }
      public bool IsIsotroperWerkstoff => _dmiProject?.DmiWerkstoff.Werkstoff is IsotroperWerkstoff;
      public bool? IsStatischeBelastung => _dmiProject.BelastungStatisch != null;

      public double? KonstanteFlüssigkeitTemperatur_Statisch => _dmiProject.GetFlüssigkeitsBzwAnwendungsTemperatur_Statisch();

      public string Notes
      {
         get => _notes;
         private set => SetField(ref _notes, value);
      }

      /// <summary>
      /// Called after the load dialog is confirmed, with the dialog's chart image, so the owning
      /// view can replace its picture of the load schedule.
      /// </summary>
      public Action<RenderTargetBitmap> OnImageOfBelastungsDatenHaveToChange { get; set; }

      public double? OrientierungsWertQuerkontrationszahl
      {
         get => _orientierungsWertQuerkontrationszahl;
         set => SetField(ref _orientierungsWertQuerkontrationszahl, value);
      }
      public ProjectResults ProjectResults => _projectResults;
      public double? Querkontraktionszahl_Statisch
      {
         get => _dmiProject?.Querkontraktionszahl_Statisch;
         set
         {
            _dmiProject.Querkontraktionszahl_Statisch = value;

            NotifyPropertyChanged(m => Querkontraktionszahl_Statisch);
         }
      }
      /// <summary>
      /// Header text and brush depend only on whether ProjectResults is null;
      /// SetAndNotifyChangedResults raises both together with ProjectResults.
      /// </summary>
      public string ResultsHeaderText
      {
         get
         {
            return ProjectResults != null ? Resources.Berechnungen___Ergebnisse :
                                           Resources.Es_fehlen_noch_Eingaben_Entscheidungen;
         }
      }
      public Brush ResultsHeaderTextBrush
      {
         get
         {
            return ProjectResults != null ? Brushes.Black : Brushes.Crimson;
         }
      }
      public bool? SchweißKlebeKonstruktion
      {
         get => _dmiProject?.SchweißKlebeKonstruktion;
         set
         {
            _dmiProject.SchweißKlebeKonstruktion = value;

            NotifyPropertyChanged(m => SchweißKlebeKonstruktion);
         }
      }
      public int? SekantenModulZug
      {
         get => _dmiProject?.DmiWerkstoff.Werkstoff.SekantenModulZug;
         set
         {
            _dmiProject.SetSekantenModulZug(value);

            NotifyPropertyChanged(m => SekantenModulZug);

            // A new secant modulus also recalculates the suggested Poisson's ratio from the
            // entered value, the same calculation Init runs with the project's stored modulus.
            OrientierungsWertQuerkontrationszahl = Deformationskennwerte.GetQuerkontrationsZahlKunststoffe(value, true);
         }
      }
      public string TypeOfBelastungAsText => _dmiProject?.TypeOfBelastungAsText;
      public string TypeOfKunststoffAsText => _dmiProject?.TypeOfKunststoffAsText;
      public double? WärmeformbeständigkeitsTemperaturHDTA
      {
         get => _dmiProject.DmiWerkstoff.Werkstoff?.WärmeformbeständigkeitsTemperaturHDTA;
         set
         {
            _dmiProject.DmiWerkstoff.Werkstoff.WärmeformbeständigkeitsTemperaturHDTA = value;

            NotifyPropertyChanged(m => WärmeformbeständigkeitsTemperaturHDTA);
         }
      }
      public string WerkstoffBezeichnung
      {
         get => _dmiProject.DmiWerkstoff.Werkstoff?.Bezeichnung;
         set
         {
            _dmiProject.DmiWerkstoff.Werkstoff.Bezeichnung = value;

            NotifyPropertyChanged(m => WerkstoffBezeichnung);
         }
      }

      public double? ZulässigeDehnung
      {
         get => _dmiProject?.ZulässigeDehnung;
         set
         {
            _dmiProject.ZulässigeDehnung = value;

            NotifyPropertyChanged(m => ZulässigeDehnung);
         }
      }

      #endregion

      #region Methods

      public void AddBelastungsZyklusIntermitt(DmiIntermittBelastungsZyklus neuerZyklus)
      {
         _dmiProject.DmiBelastungsZyklen.Add(neuerZyklus);
      }

      /// <summary>
      /// Sets the initial orientation value from the material already stored in the project; any
      /// link of the null-conditional chain being null passes null to the calculation.
      /// </summary>
      public void Init()
      {
         var sekantenmodul = _dmiProject.Project?.Werkstoff?.SekantenModulZug;

         OrientierungsWertQuerkontrationszahl = Deformationskennwerte.GetQuerkontrationsZahlKunststoffe(sekantenmodul, true);
      }

      public void RemoveBelastungsZyklusIntermitt(DmiIntermittBelastungsZyklus zyklus)
      {
         _dmiProject.DmiBelastungsZyklen.Remove(zyklus);
      }

      /// <summary>
      /// The orientation field is cleared directly without a notification, and the following full
      /// refresh raises OrientierungsWertQuerkontrationszahl along with everything else, so the
      /// view still sees the cleared value.
      /// </summary>
      public void ResetOrientierungsWerte_NotifyAllDependendProperties()
      {
         ResetAllOrientierungsWerte();

         NotifyAllDependendProperties();
      }

      public void SetAndNotifyChangedResults(ProjectResults projectResults)
      {
         _projectResults = projectResults;

         NotifyPropertyChanged(m => ProjectResults);

         NotifyPropertyChanged(m => ResultsHeaderText);
         NotifyPropertyChanged(m => ResultsHeaderTextBrush);
      }

      /// <summary>
      /// null leaves both rows unchanged; true puts the temperature/load expander in row 3 and the
      /// material expander in row 4, and false swaps them to 4 and 3.
      /// </summary>
      public void SetExpanderRows(bool? isStaticBelastung)
      {
         if (isStaticBelastung == null)
         {
            return;
         }

         if (isStaticBelastung == true)
         {
            ExpanderRowTemperaturBelastungsDaten = 3;
            ExpanderRowWerkstoffDaten = 4;
         }
         else
         {
            ExpanderRowTemperaturBelastungsDaten = 4;
            ExpanderRowWerkstoffDaten = 3;
         }
      }

      /// <summary>
      /// The project is touched only when the requested height differs from the first stored static
      /// fill height. If setting the heights does not report true, a first load data entry with
      /// that height is created instead. The fill height is notified in every case, including when
      /// nothing changed.
      /// </summary>
      public void SetStatischeFüllstandshöhe(int? füllstandsHöhe)
      {
         if (füllstandsHöhe != _dmiProject.GetFirstStatischeFüllstandshöhe())
         {
            if (_dmiProject.SetStatischeFüllstandshöhen(füllstandsHöhe) != true)
            {
               _dmiProject.BelastungStatisch.CreateFirstBelastungsDaten(füllstandsHöhe);
            }
         }

         NotifyPropertyChanged(nameof(Füllhöhe_StatischBelastung));
      }

      public void SyncProjectBelastungsZyklenFromMyCollection_Intermitt()
      {
         _dmiProject.SyncProjectBelastungsZyklenFromMyCollection_Intermitt();
      }
      /// <summary>
      /// Re-raises every bindable property that depends on the project, so it is used after larger
      /// changes such as a confirmed load dialog or a reset. Notes, the results header text and
      /// brush, the command and the two type texts are not raised here. A new project-backed
      /// property has to be added to this list to refresh with the rest.
      /// </summary>
      internal void NotifyAllDependendProperties()
      {
         NotifyPropertyChanged(m => AnwendungsBetriebszeit);
         NotifyPropertyChanged(m => BezeichnungDerFlüssigkeit);
         NotifyPropertyChanged(m => BruchStreckgrenzDehnung);
         NotifyPropertyChanged(m => CountOfBelastungsDatenStatisch);
         NotifyPropertyChanged(m => DeformationsType);
         NotifyPropertyChanged(m => DichteDerFlüssigkeit);
         NotifyPropertyChanged(m => DmiProjectReference);
         NotifyPropertyChanged(m => Durchmesser);
         NotifyPropertyChanged(m => E0ModulAchsrichtung);
         NotifyPropertyChanged(m => E0ModulIsotroperWerkstoff);
         NotifyPropertyChanged(m => E0ModulUmfangsrichtung);
         NotifyPropertyChanged(m => ExpanderRowTemperaturBelastungsDaten);
         NotifyPropertyChanged(m => ExpanderRowWerkstoffDaten);
         NotifyPropertyChanged(m => FlüssigkeitsTemperaturIstKonstant);
         NotifyPropertyChanged(m => Füllhöhe_StatischBelastung);
         NotifyPropertyChanged(m => GewählteWanddicke);
         NotifyPropertyChanged(m => IsIsotroperWerkstoff);
         NotifyPropertyChanged(m => IsStatischeBelastung);
         NotifyPropertyChanged(m => KonstanteFlüssigkeitTemperatur_Statisch);
         NotifyPropertyChanged(m => OrientierungsWertQuerkontrationszahl);
         NotifyPropertyChanged(m => ProjectResults);
         NotifyPropertyChanged(m => Querkontraktionszahl_Statisch);
         NotifyPropertyChanged(m => SchweißKlebeKonstruktion);
         NotifyPropertyChanged(m => SekantenModulZug);
         NotifyPropertyChanged(m => WärmeformbeständigkeitsTemperaturHDTA);
         NotifyPropertyChanged(m => WerkstoffBezeichnung);
         NotifyPropertyChanged(m => ZulässigeDehnung);
      }

      private bool CmdEditBelastungsDaten_CanExecute(object obj)
      {
         return _dmiProject.BelastungStatisch != null;
      }

      private void CmdEditBelastungsDaten_Execute(object obj)
      {
         try
         {
            var window = new Stat_BelastungsSchemaWindow();

            // The dialog view model copies the current static load data and snapshots it, so
            // nothing reaches the project unless the dialog returns true.
            var viewmodel = new Stat_BelastungsSchemaViewModel(_dmiProject);

            window.DataContext = viewmodel;
            // The fill height cannot be changed in the dialog when it is opened from here.
            window.CanEditTheFüllhöhe = false;
            window.Owner = Application.Current.MainWindow;

            if (window.ShowDialog() == true)
            {
               // After confirmation the fill height is applied first; then the whole static
               // schedule is cleared and refilled from the dialog's list, so the dialog data
               // replaces the project's schedule rather than merging with it.
               SetStatischeFüllstandshöhe(viewmodel.StatischeFüllstandshöhe);

               _dmiProject.BelastungStatisch.ClearBelastungsDaten();
               _dmiProject.BelastungStatisch.AddRangeBelastungsData(viewmodel.BelastungsDaten);

               OnImageOfBelastungsDatenHaveToChange?.Invoke(viewmodel.ChartImageSource);

               NotifyPropertyChanged(nameof(CountOfBelastungsDatenStatisch));
               NotifyPropertyChanged(nameof(AnwendungsBetriebszeit));

               // Compares the snapshot taken when the dialog opened with the edited list; only
               // when the application temperature changed are all dependent properties re-raised,
               // otherwise just the count and operating time above.
               if (AnwendungsTemperatur_Statisch_HasChanged(viewmodel.OriginalData, viewmodel.BelastungsDaten))
               {
                  NotifyAllDependendProperties();
               }
            }
         }
         catch (Exception ex)
         {
            // Any exception while showing or applying the dialog is logged with this method's name
            // and message and not rethrown, so the view stays open and the project keeps whatever
            // was already applied.
            _loggingService?.ErrorFormat(GetType(), $"{MethodBase.GetCurrentMethod()?.Name}: {ex.Message}");
         }
      }

      private bool ExistsNurEinTemperaturZeitZyklus()
      {
         return _dmiProject.ExistNurEinTemperaturZeitZyklus();
      }

      private void ResetAllOrientierungsWerte()
      {
         // Writes the backing field directly, so no PropertyChanged is raised here; callers notify
         // afterwards.
         _orientierungsWertQuerkontrationszahl = null;
      }

      #endregion
   }
}
