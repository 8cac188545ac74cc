/*
 * Holds the load-time inputs shared by the calculation modules and the list of load-time profiles
 * to pick from, and derives from the chosen profile which inputs are needed and which picture to
 * show. Each input setter stores its value and, only when SetField returns true, calls
 * CheckAgainstDemoVersion and then TryToCalculate. Both hooks do nothing here and are overridden
 * by derived modules. Changing the selected profile also raises change notifications for all
 * required-input flags and for the picture, since those are computed on read and have no backing
 * fields. The profile list is filled once in the constructor and never changed afterwards.
 */
using static Telvibex.Common.Logics.Deformationskennwerte;
using Telvibex.Common.Wpf;
using Telvibex.MVVM;
using VelvaTra.Language.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace VelvaTra.CalculationModules.Wpf.ViewModels
{
    /// <summary>
    /// Viewmodel base for the Calculation Modules
    /// </summary>
    public abstract class CalcModulesBaseViewModel : BaseViewmodel
    {
        #region private Felder
        /// <summary>
        /// Das zugrunde liegende Feld zur Belastungszeit
        /// </summary>
        private int? _belastungszeit;
        /// <summary>
        /// Das zugrunde liegende Feld zum Lastverhältnis
        /// </summary>
        private double? _lastVerhältnis;
        /// <summary>
        /// Das zugrunde liegende Feld zur Lastwechselfrequenz
        /// </summary>
        private double? _lastWechselFrequenz;
        /// <summary>
        /// Das zugrunde liegende Feld zur Lastwechselzahl
        /// </summary>
        private int? _lastWechselzahl;
        /// <summary>
        /// Das zugrunde liegende Feld zum Zeit-Lastverhältnis
        /// </summary>
        private double? _lastZeitVerhältnis;
        /// <summary>
        /// Das zugrunde liegende Feld zur Lastzykluszeit
        /// </summary>
        private int? _lastZykluszeit;
        /// <summary>
        /// Das zugrunde liegende Feld zum Selected Zeitverlaufsart
        /// </summary>
        private Tuple<string, ETypeOfZeitverlaufsArt> _selectedZeitverlaufsart;
        /// <summary>
        /// Das zugrunde liegende Feld für WärmeformbeständTemperatur
        /// </summary>
        private int? _wärmeformbeständTemperatur;
        /// <summary>
        /// Die Zeitverlaufsarten als Liste der Tuple(string, Enum)
        /// </summary>
        private readonly List<Tuple<string, ETypeOfZeitverlaufsArt>> _zeitverlaufsarten =
            new List<Tuple<string, ETypeOfZeitverlaufsArt>>();
        #endregion

        #region Construction
        /// <summary>
        /// Konstruktor, füllt die Zeitverlaufsarten
        /// </summary>
        public CalcModulesBaseViewModel()
        {
            // Each entry pairs a display text from Resources, read at construction time, with its
            // enum value; the order of these Add calls is the order of Zeitverlaufsarten.
            _zeitverlaufsarten.Add(new Tuple<string, ETypeOfZeitverlaufsArt>(
                Resources.zügig, ETypeOfZeitverlaufsArt.zügig_kurzzeitig));
            _zeitverlaufsarten.Add(new Tuple<string, ETypeOfZeitverlaufsArt>(
                Resources.statisch, ETypeOfZeitverlaufsArt.statisch_ruhend));
            _zeitverlaufsarten.Add(new Tuple<string, ETypeOfZeitverlaufsArt>(
                Resources.intermittierend, ETypeOfZeitverlaufsArt.intermittierend_unterbrochen));
            _zeitverlaufsarten.Add(new Tuple<string, ETypeOfZeitverlaufsArt>(
                Resources.schwingend__schwellend_, ETypeOfZeitverlaufsArt.schwingend__schwellend));
            _zeitverlaufsarten.Add(new Tuple<string, ETypeOfZeitverlaufsArt>(
                Resources.schwingend__wechselnd_, ETypeOfZeitverlaufsArt.schwingend__wechselnd));
        }
        #endregion

        #region public Eigenschaften
        /// <summary>
        /// Belastungszeit
        /// </summary>
        public int? Belastungszeit
        {
            get { return _belastungszeit; }
            set
            {
                // The hooks run only when SetField returns true, so assigning the value already
                // held triggers neither the demo check nor a recalculation; every input setter
                // below follows this same pattern.
                if (SetField(ref _belastungszeit, value))
                {
                    // The demo check comes before the calculation so that a value it corrects is
                    // already in place when TryToCalculate runs.
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }
            }
        }

        /// <summary>
        /// Get-Flag Belastungszeit ist erforderlich?
        /// </summary>
        public bool BelastungszeitErforderlich
        {
            get
            {
                // Every required-input flag is false while no profile is selected; Belastungszeit
                // is needed only for the statisch_ruhend profile.
                return _selectedZeitverlaufsart != null
                    && _selectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.statisch_ruhend;
            }
        }

        /// <summary>
        /// Flag für die Demo-Version
        /// </summary>
        public bool IsDemoversion { get; set; }

        /// <summary>
        /// Lastverhältnis
        /// </summary>
        public double? LastVerhältnis
        {
            get { return _lastVerhältnis; }
            set
            {
                if (SetField(ref _lastVerhältnis, value))
                {
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }
            }
        }

        /// <summary>
        /// Get-Flag Lastverhältnis ist erforderlich?
        /// </summary>
        public bool LastVerhältnisErforderlich
        {
            get
            {
                // Lastverhältnis is needed only for intermittierend_unterbrochen, the same profile
                // that also requires LastZeitVerhältnis and LastZykluszeit.
                return _selectedZeitverlaufsart != null
                    && _selectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.intermittierend_unterbrochen;
            }
        }

        /// <summary>
        /// Frequenz
        /// </summary>
        public double? LastWechselFrequenz
        {
            get { return _lastWechselFrequenz; }
            set
            {
                if (SetField(ref _lastWechselFrequenz, value))
                {
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }
            }
        }

        /// <summary>
        /// Get-Flag Wechselfrequenz ist erforderlich?
        /// </summary>
        public bool LastwechselFrequenzErforderlich
        {
            get 
            {
                // True for both oscillating profiles, schwingend__wechselnd and
                // schwingend__schwellend; the null check in each half stops Item2 being read on a
                // null selection.
                return 
                    (_selectedZeitverlaufsart != null 
                    && _selectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.schwingend__wechselnd)
                    || (_selectedZeitverlaufsart != null
                    && _selectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.schwingend__schwellend)
                    ; 
            }
        }

        /// <summary>
        /// Wechselzahl
        /// </summary>
        public int? LastWechselzahl
        {
            get { return _lastWechselzahl; }
            set
            {
                if (SetField(ref _lastWechselzahl, value))
                {
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }
            }
        }
        /// <summary>
        /// Get-Flag Wechselzahl ist erforderlich?
        /// </summary>
        public bool LastwechselzahlErforderlich
        {
            get 
            {
                // True for every profile except statisch_ruhend, which uses Belastungszeit
                // instead. Example: with zügig_kurzzeitig selected, this is the only
                // required-input flag that is true.
                return (_selectedZeitverlaufsart != null 
                    && _selectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.intermittierend_unterbrochen)
                    || (_selectedZeitverlaufsart != null
                    && _selectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.zügig_kurzzeitig)
                    || (_selectedZeitverlaufsart != null 
                    && _selectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.schwingend__wechselnd)
                    || (_selectedZeitverlaufsart != null
                    && _selectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.schwingend__schwellend);
            }
        }

        /// <summary>
        /// Zeit-Lastverhältnis
        /// </summary>
        public double? LastZeitVerhältnis
        {
            get { return _lastZeitVerhältnis; }
            set
            {
                if (SetField(ref _lastZeitVerhältnis, value))
                {
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }
            }
        }

        /// <summary>
        /// Get-Flag Zeit-Lastverhältnis ist erforderlich?
        /// </summary>
        public bool LastZeitVerhältnisErforderlich
        {
            get 
            {
                return _selectedZeitverlaufsart != null
                    && _selectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.intermittierend_unterbrochen;
            }
        }

        /// <summary>
        /// Lastzykluszeit
        /// </summary>
        public int? LastZykluszeit
        {
            get { return _lastZykluszeit; }
            set
            {
                if (SetField(ref _lastZykluszeit, value))
                {
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }
            }
        }

        /// <summary>
        /// Get-Flag Lastzykluszeit ist erforderlich?
        /// </summary>
        public bool LastZykluszeitErforderlich
        {
            get 
            { 
                return _selectedZeitverlaufsart != null 
                    && _selectedZeitverlaufsart.Item2 == ETypeOfZeitverlaufsArt.intermittierend_unterbrochen; 
            }
        }

        /// <summary>
        /// Ausgewählter Zeitverlaufartstring
        /// </summary>
        public Tuple<string, ETypeOfZeitverlaufsArt> SelectedZeitverlaufsart
        {
            get { return _selectedZeitverlaufsart; }
            set
            {
                // The hooks run only on an actual change, but the notifications below are raised
                // on every assignment, so the flags and picture are refreshed even when the same
                // profile is set again.
                if (SetField(ref _selectedZeitverlaufsart, value))
                {
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }

                // These properties are computed from _selectedZeitverlaufsart on each read, so
                // without these calls a bound view would keep showing the flags and picture of the
                // previous profile.
                OnPropertyChanged(nameof(BelastungszeitErforderlich));
                OnPropertyChanged(nameof(LastZykluszeitErforderlich));
                OnPropertyChanged(nameof(LastwechselzahlErforderlich));
                OnPropertyChanged(nameof(LastVerhältnisErforderlich));
                OnPropertyChanged(nameof(LastZeitVerhältnisErforderlich));
                OnPropertyChanged(nameof(LastwechselFrequenzErforderlich));
                // Raised after the flags; a bound view then reads ZVA_Image again, which calls
                // GetZVAImage for the new profile.
                OnPropertyChanged(nameof(ZVA_Image));
            }
        }

        /// <summary>
        /// Wärmeformbeständigkeitstemperatur
        /// </summary>
        public int? WärmeformbeständTemperatur
        {
            // In a derived module the CheckAgainstDemoVersion call below may assign this property
            // again, so this setter can be re-entered before it finishes.
            get { return _wärmeformbeständTemperatur; }
            set
            {
                if (SetField(ref _wärmeformbeständTemperatur, value))
                {
                    CheckAgainstDemoVersion();
                    TryToCalculate();
                }
            }
        }

        /// <summary>
        /// Get Zeitverlaufsarten
        /// </summary>
        public List<Tuple<string, ETypeOfZeitverlaufsArt>> Zeitverlaufsarten
        {
            // Returns the one list instance filled in the constructor; it is a plain List, so
            // entries added later raise no collection-change notification.
            get { return _zeitverlaufsarten; }
        }

        /// <summary>
        /// Abruf des anzuzeigenden Zeitverlaufsart-Bildes
        /// </summary>
        /// <returns>Zeitverlaufsart-Bild</returns>
        public ImageSource ZVA_Image
        {
            // Computed on every read: the selected profile's enum value, or null when nothing is
            // selected, is passed to GetZVAImage.
            get { return GetZVAImage(SelectedZeitverlaufsart?.Item2); }
        }
        #endregion

        #region protected Methoden
        /// <summary>
        /// Hook called by every input setter after a change; it is empty here, so the base class
        /// applies no demo limits itself, and derived modules override it to check inputs.
        /// </summary>
        protected virtual void CheckAgainstDemoVersion()
        {
        }

        /// <summary>
        /// Hook called right after CheckAgainstDemoVersion on every input change; it is empty here,
        /// so nothing is computed until a derived module overrides it.
        /// </summary>
        protected virtual void TryToCalculate()
        {
        }
        #endregion

        #region private Methoden
        /// <summary>
        /// Holt das Zeitverlaufsart-Bild passend zur Zeitverlaufsart
        /// </summary>
        /// <param name="typeOfZeitverlaufsArt">Type der Zeitverlaufsart</param>
        /// <returns>Zeitverlaufsart-Bild</returns>
        private ImageSource GetZVAImage(ETypeOfZeitverlaufsArt? typeOfZeitverlaufsArt)
        {
            // A null argument, meaning no profile is selected, falls through to the final null, so
            // no picture is returned.
            if (typeOfZeitverlaufsArt.HasValue)
            {
                switch (typeOfZeitverlaufsArt.Value)
                {
                    case ETypeOfZeitverlaufsArt.statisch_ruhend:
                        // Each profile maps to one PNG addressed as a component path inside the
                        // VelvaTra.Wpf.Resources assembly; loading is delegated to
                        // Images.GetBitmapImageFromResources.
                        return Images.GetBitmapImageFromResources("/VelvaTra.Wpf.Resources;component/Resources/ZVA_statisch_ruhend.png");
                    case ETypeOfZeitverlaufsArt.zügig_kurzzeitig:
                        return Images.GetBitmapImageFromResources("/VelvaTra.Wpf.Resources;component/Resources/ZVA_zügig_kurzzeitig.png");
                    case ETypeOfZeitverlaufsArt.intermittierend_unterbrochen:
                        return Images.GetBitmapImageFromResources("/VelvaTra.Wpf.Resources;component/Resources/ZVA_intermitt_unterbrochen.png");
                    case ETypeOfZeitverlaufsArt.schwingend__schwellend:
                        return Images.GetBitmapImageFromResources("/VelvaTra.Wpf.Resources;component/Resources/ZVA_schwingend_Schwellend.png");
                    case ETypeOfZeitverlaufsArt.schwingend__wechselnd:
                        return Images.GetBitmapImageFromResources("/VelvaTra.Wpf.Resources;component/Resources/ZVA_schwingend_wechselnd.png");
                    // An enum value with no case here also yields null rather than an exception,
                    // so a profile added to ETypeOfZeitverlaufsArt but not to this switch just
                    // gets no picture.
                    default:
                        return null;
                }
            }
            return null;
        }
        #endregion
    }
}
