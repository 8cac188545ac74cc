/*
 * Keeps one shared list of selectable gear materials and the preferred normal module series, and
 * keeps that list in step with a folder of user polymer files. Init() only subscribes to the
 * license event. OnLicenseChecked then resolves the data service, makes sure the folder exists and
 * calls Init(dataService). That call reads the module series, loads the database plastics and
 * metals, and adds one entry per polymer file at the front of the list. When the folder content or
 * the user settings change, the own-polymer entries are removed and rebuilt from the files.
 * SetProjectMembers looks up materials by designation, so it gives useful results only after that
 * list is filled.
 */
using Telvibex.Common;
using Telvibex.Common.App.DataExchange;
using Telvibex.Common.App.Settings;
using Telvibex.Common.Language;
using Telvibex.Common.Wpf.Applications;
using Telvibex.Datamodel.Common;
using Telvibex.Datamodel.Metalle;
using Telvibex.Datamodel.Plastics;
using Telvibex.DataContainer;
using Telvibex.LoggingService;
using Telvibex.VelvaTra.Prism;
using Telvibex.VelvaTra.Project;
using Telvibex.PrismEvents;
using Telvibex.PrismServices;
using Telvibex.Standard.VelvaTra;
using Newtonsoft.Json;
using VelvaTra.DataService;
using VelvaTra.Gear.Domain;
using VelvaTra.Gear.Ui.ItemViewModels;
using VelvaTra.Gear.Ui.PrismEvents;
using VelvaTra.Gear.Ui.Providers;
using VelvaTra.Language.Properties;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using static Telvibex.Datamodel.Common.ObjBase;

namespace VelvaTra.Gear.Ui
{
    /// <summary>
    /// Holds all state in one shared instance and releases the folder watcher on Dispose.
    /// </summary>
    public class GearGuiManager : GuiManagerBase, IDisposable
    {
        /// <summary>
        /// Created on first access through Instance and kept for the process lifetime.
        /// </summary>
        private static GearGuiManager instance = null;
        /// <summary>
        /// Culture used to parse the module numbers read from the system configuration, so a point
        /// is the decimal separator there whatever the user's culture.
        /// </summary>
        private readonly CultureInfo _cultureInfoEn = new CultureInfo("en-GB");

        /// <summary>
        /// Pairs of series label and module value; the same label repeats for every module of its
        /// series.
        /// </summary>
        private readonly List<KeyValuePair<string, double>> _normalModules = new List<KeyValuePair<string, double>>();
        /// <summary>
        /// Mixed list of database plastics, metals and own polymer entries; only own polymer
        /// entries carry a FilePath, and the lookups below use that to tell them apart.
        /// </summary>
        private readonly ObservableCollection<WerkstoffItemViewModel> _werkstoffItems = new ObservableCollection<WerkstoffItemViewModel>();
        private readonly List<WerkstoffWerteFürWärmeleitzahl> _werkstoffWerteFürWärmeleitzahlBerechnungen = new List<WerkstoffWerteFürWärmeleitzahl>();
        private DataServiceVelvaTra _dataService = null;
        private FolderFileObserver _folderFileObserver = null;
        /// <summary>
        /// Folder of the user's polymer files, first read from the user settings at construction
        /// and replaced by OnSettingsChanged.
        /// </summary>
        private string _settingsFolderEigeneKunststoffe;

        private GearGuiManager() : base()
        {
            _eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();
            _eventAggregator.GetEvent<SettingsChanged>().Subscribe(OnSettingsChanged);
            _settingsFolderEigeneKunststoffe = UserSettingsProvider.GetValue<string>("Folder.EigeneKunststoffe", null);
        }

        public static GearGuiManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GearGuiManager();
                }

                return instance;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers see it refilled by Init.
        /// </summary>
        public List<KeyValuePair<string, double>> NormalModules => _normalModules;

        public string SettingsFolderEigeneKunststoffe
        {
            get => _settingsFolderEigeneKunststoffe;
            private set => _settingsFolderEigeneKunststoffe = value;
        }

        public ObservableCollection<WerkstoffItemViewModel> WerkstoffItems => _werkstoffItems;

        /// <summary>
        /// Filled anew on each license check from the data service.
        /// </summary>
        public List<WerkstoffWerteFürWärmeleitzahl> WerkstoffWerteFürWärmeleitzahlBerechnungen => _werkstoffWerteFürWärmeleitzahlBerechnungen;

        /// <summary>
        /// Copies every editable value from a loaded plastic container onto the given polymer,
        /// field by field; a value added to either type needs its own line here or it is silently
        /// not transferred.
        /// </summary>
        public static void SetMembers(ref OwnPolymer ownPolymer, DataContainerPPDPlastic dataContainer)
        {
            ownPolymer.FormmasseBezeichnung = dataContainer.FormmasseBezeichnung;
            ownPolymer.Beschreibung = dataContainer.Beschreibung;
            ownPolymer.WstGruppe = dataContainer.WerkstoffGruppe;
            ownPolymer.PolymerMitReibkraftMinderndenZusaetzen = dataContainer.PolymerMitReibkraftMinderndenZusaetzen;
            ownPolymer.WaermeeindringZahl = dataContainer.WaermeeindringZahl;
            ownPolymer.DeformationsCharakteristik = dataContainer.DeformationsCharakteristik;
            ownPolymer.WaermeformbestaendigkeitsTemp = dataContainer.WaermeformbestaendigkeitsTemp;
            ownPolymer.EModul = dataContainer.EModul;
            ownPolymer.QuerkontraktionsZahl = dataContainer.QuerkontraktionsZahl;
            ownPolymer.DaempfungsFaktor = dataContainer.DaempfungsFaktor;
            ownPolymer.ReibungsKoeffizientTrockenPolymerStahl = dataContainer.ReibungsKoeffizientTrockenPolymerStahl;
            ownPolymer.BruchOderStreckgrenzdehnungProzent = dataContainer.BruchOderStreckgrenzdehnungProzent;
            ownPolymer.ZulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit = dataContainer.ZulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit;
            ownPolymer.ZulaessigeWarmlagerungszeit = dataContainer.ZulaessigeWarmlagerungszeit;
        }

        /// <summary>
        /// Replaces every occurrence of one namespace prefix with another in the raw JSON text
        /// before deserializing, so any string holding that prefix changes too. A null input,
        /// malformed JSON or a type mismatch is caught and logged, and the method then returns
        /// null, so callers must check for null.
        /// </summary>
        public DataContainerGear ConvertAndDeserializeDataFromDataContainer(string dataAsJson)
        {
            try
            {
                dataAsJson = dataAsJson.Replace("Telvibex.Portable.", "Telvibex.Standard.");
                return JsonConvert.DeserializeObject<DataContainerGear>(dataAsJson);
            }
            catch (Exception ex)
            {
                _loggingService.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Counts only file-based entries with this designation; database entries with the same
        /// name are not counted, so a result above zero means another polymer file already uses the
        /// name.
        /// </summary>
        public int CountItemsWithThisDesignation(string bezeichnung)
        {
            return _werkstoffItems.Count(m => m.Bezeichnung == bezeichnung && !string.IsNullOrEmpty(m.FilePath));
        }

        /// <summary>
        /// Turns a user polymer into a database-style plastic so it can sit in the same list. Each
        /// numeric property becomes a material value whose lower and upper bounds are the same
        /// string, and numbers are formatted with the given culture. With de-DE, a friction value
        /// of 0.35 is stored as "0,35". A null polymer gives null.
        /// </summary>
        public FormStoff CreateFormStoffInstance(OwnPolymer ownPolymer, CultureInfo cultureInfo)
        {
            if (ownPolymer == null)
            {
                return null;
            }

            var formStoff = new FormStoff
            {
                State = EnumState.CREATED,
                Polymer = new Polymer
                {
                    Kuerzel = ownPolymer.FormmasseBezeichnung
                }
            };

            var stoffeigenschaftsWert = new StoffEigenschaftsWert
            {
                Eigenschaft = new Stoffeigenschaft { Key = "Reibwert", TypeOfValue = ETypeOfValue.DoubleValue },
                WertVon = Convert.ToString(ownPolymer.ReibungsKoeffizientTrockenPolymerStahl , cultureInfo)
            };
            stoffeigenschaftsWert.WertBis = stoffeigenschaftsWert.WertVon;
            formStoff.StoffeigenschaftsWerte.Add(stoffeigenschaftsWert);

            stoffeigenschaftsWert = new StoffEigenschaftsWert
            {
                Eigenschaft = new Stoffeigenschaft { Key = "Daempfungsfaktor", TypeOfValue = ETypeOfValue.DoubleValue },
                WertVon = Convert.ToString(ownPolymer.DaempfungsFaktor, cultureInfo)
            };
            stoffeigenschaftsWert.WertBis = stoffeigenschaftsWert.WertVon;
            formStoff.StoffeigenschaftsWerte.Add(stoffeigenschaftsWert);

            stoffeigenschaftsWert = new StoffEigenschaftsWert
            {
                Eigenschaft = new Stoffeigenschaft { Key = "QuerKontraktionsZahl", TypeOfValue = ETypeOfValue.DoubleValue },
                WertVon = Convert.ToString(ownPolymer.QuerkontraktionsZahl, cultureInfo)
            };
            stoffeigenschaftsWert.WertBis = stoffeigenschaftsWert.WertVon;
            formStoff.StoffeigenschaftsWerte.Add(stoffeigenschaftsWert);

            stoffeigenschaftsWert = new StoffEigenschaftsWert
            {
                Eigenschaft = new Stoffeigenschaft { Key = "BruchDehnung", TypeOfValue = ETypeOfValue.DoubleValue },
                WertVon = Convert.ToString(ownPolymer.BruchOderStreckgrenzdehnungProzent.Value, cultureInfo)
            };
            stoffeigenschaftsWert.WertBis = stoffeigenschaftsWert.WertVon;
            formStoff.StoffeigenschaftsWerte.Add(stoffeigenschaftsWert);

            stoffeigenschaftsWert = new StoffEigenschaftsWert
            {
                Eigenschaft = new Stoffeigenschaft { Key = "WaermeFormbestTemperatur", TypeOfValue = ETypeOfValue.IntValue },
                WertVon = Convert.ToString(ownPolymer.WaermeformbestaendigkeitsTemp.Value, cultureInfo)
            };
            stoffeigenschaftsWert.WertBis = stoffeigenschaftsWert.WertVon;
            formStoff.StoffeigenschaftsWerte.Add(stoffeigenschaftsWert);

            stoffeigenschaftsWert = new StoffEigenschaftsWert
            {
                Eigenschaft = new Stoffeigenschaft { Key = "WaermeEindringZahl", TypeOfValue = ETypeOfValue.DoubleValue },
                WertVon = Convert.ToString(ownPolymer.WaermeeindringZahl.Value, cultureInfo)
            };
            stoffeigenschaftsWert.WertBis = stoffeigenschaftsWert.WertVon;
            formStoff.StoffeigenschaftsWerte.Add(stoffeigenschaftsWert);

            stoffeigenschaftsWert = new StoffEigenschaftsWert
            {
                Eigenschaft = new Stoffeigenschaft { Key = "E0-Modul", TypeOfValue = ETypeOfValue.IntValue },
                WertVon = Convert.ToString(ownPolymer.EModul, cultureInfo)
            };
            stoffeigenschaftsWert.WertBis = stoffeigenschaftsWert.WertVon;
            formStoff.StoffeigenschaftsWerte.Add(stoffeigenschaftsWert);

            stoffeigenschaftsWert = new StoffEigenschaftsWert
            {
                Eigenschaft = new Stoffeigenschaft { Key = "zul. Alterungs-Temperatur", TypeOfValue = ETypeOfValue.DoubleValue },
                WertVon = Convert.ToString(ownPolymer.ZulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit, cultureInfo)
            };
            stoffeigenschaftsWert.WertBis = stoffeigenschaftsWert.WertVon;
            formStoff.StoffeigenschaftsWerte.Add(stoffeigenschaftsWert);

            stoffeigenschaftsWert = new StoffEigenschaftsWert
            {
                Eigenschaft = new Stoffeigenschaft { Key = "zul. Warmlagerungszeit", TypeOfValue = ETypeOfValue.IntValue },
                WertVon = Convert.ToString(ownPolymer.ZulaessigeWarmlagerungszeit, cultureInfo)
            };
            stoffeigenschaftsWert.WertBis = stoffeigenschaftsWert.WertVon;
            formStoff.StoffeigenschaftsWerte.Add(stoffeigenschaftsWert);

            // Text and flag properties go into the application values instead of the material
            // values.
            var anwendungsWert = new AnwendungsEigenschaftsWert
            {
                Eigenschaft = "Deformations-Charakteristik",
                TypeOfValue = ETypeOfValue.StringValue
            };
            // WertVon and WertBis get the same text; a missing characteristic leaves both null.
            string wertBis = anwendungsWert.WertVon = ownPolymer.DeformationsCharakteristik?.ToString();
            anwendungsWert.WertBis = wertBis;
            formStoff.AnwendungsEigenschaftsWerte.Add(anwendungsWert);

            anwendungsWert = new AnwendungsEigenschaftsWert
            {
                Eigenschaft = "Werkstoff-Zuordnung",
                TypeOfValue = ETypeOfValue.StringValue
            };
            wertBis = anwendungsWert.WertVon = ownPolymer.WstGruppe?.ToString();
            anwendungsWert.WertBis = wertBis;
            formStoff.AnwendungsEigenschaftsWerte.Add(anwendungsWert);

            anwendungsWert = new AnwendungsEigenschaftsWert
            {
                Eigenschaft = "Polymer mit reibkraftmindernden Zusätzen",
                TypeOfValue = ETypeOfValue.BooleanValue
            };
            // The flag is stored as its .NET text form, "True" or "False".
            wertBis = anwendungsWert.WertVon = ownPolymer.PolymerMitReibkraftMinderndenZusaetzen.ToString();
            anwendungsWert.WertBis = wertBis;
            formStoff.AnwendungsEigenschaftsWerte.Add(anwendungsWert);

            return formStoff;
        }

        public OwnPolymerFileItem CreatePolymerFileItem(string filePath, OwnPolymer ownPolymer)
        {
            return new OwnPolymerFileItem { FilePath = filePath, OwnPolymer = ownPolymer };
        }

        /// <summary>
        /// Works on a snapshot from ToList, because removing items from the collection while
        /// enumerating it directly would throw.
        /// </summary>
        public void DeleteAllOwnPolymerWerkstoffItems()
        {
            foreach (var werkstoffItem in _werkstoffItems.Where(m => m.IsOwnFormstoff).ToList())
            {
                var idx = _werkstoffItems.IndexOf(werkstoffItem);
                _werkstoffItems.RemoveAt(idx);
            }
        }

        /// <summary>
        /// Matches the path case-insensitively; when nothing matches, Remove gets null and the list
        /// stays unchanged. SingleOrDefault throws if two entries share the path.
        /// </summary>
        public void DeleteWerkstoffItem(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            var inVm = _werkstoffItems.SingleOrDefault(m => !string.IsNullOrEmpty(m.FilePath) && m.FilePath.ToLower() == filePath.ToLower());
            _werkstoffItems.Remove(inVm);
        }

        /// <summary>
        /// Unsubscribes before disposing so no folder event reaches this manager afterwards; any
        /// exception is logged, not rethrown.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_folderFileObserver != null)
                {
                    _folderFileObserver.OnFolderContentChanged -= OnFolderContentChanged;
                    _folderFileObserver.Dispose();
                }
            }
            catch (Exception ex)
            {
                _loggingService?.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, ex.Message);
            }
        }

        /// <summary>
        /// Looks only at database entries, those without a file path. Gives null when no such
        /// entry has this designation and throws when more than one has it.
        /// </summary>
        public WerkstoffItemViewModel GetItemByDesignation(string bezeichnung)
        {
            if (string.IsNullOrEmpty(bezeichnung))
            {
                return null;
            }
            return _werkstoffItems.SingleOrDefault(m => m.Bezeichnung == bezeichnung && string.IsNullOrEmpty(m.FilePath));
        }

        /// <summary>
        /// Case-insensitive path match; returns null when no entry comes from that file and throws
        /// if several do.
        /// </summary>
        public WerkstoffItemViewModel GetItemByFilePath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            var inVm = _werkstoffItems.SingleOrDefault(m => !string.IsNullOrEmpty(m.FilePath) && m.FilePath.ToLower() == filePath.ToLower());
            return inVm;
        }

        /// <summary>
        /// When several entries share the designation, the one last in list order wins; with
        /// exactly one it is returned, and with none the result is null.
        /// </summary>
        public ObjBase GetWerkstoff(string bezeichnung)
        {
            if (_werkstoffItems.Count(m => m.Bezeichnung == bezeichnung) > 1)
            {
                return _werkstoffItems.Last(m => m.Bezeichnung == bezeichnung).Werkstoff;
            }

            return _werkstoffItems.SingleOrDefault(m => m.Bezeichnung == bezeichnung)?.Werkstoff;
        }

        /// <summary>
        /// Only subscribes; the material lists stay empty until the license event arrives and
        /// OnLicenseChecked calls the overload below.
        /// </summary>
        public void Init()
        {
            EventAggregator.GetEvent<LicenseCheckedEvent>().Subscribe(OnLicenseChecked);
        }

        /// <summary>
        /// Order matters here. The module series and the database materials are loaded first, and
        /// only then are the own polymer files added at the front of that list. The configuration
        /// must contain both module series keys, or CreateNormalModuleList throws.
        /// </summary>
        public void Init(DataServiceVelvaTra dataServiceVelvaTra)
        {
            _dataService = dataServiceVelvaTra;

            Dispose();
            _folderFileObserver = new FolderFileObserver("ppdpf");
            _folderFileObserver.OnFolderContentChanged += OnFolderContentChanged;
            // Starts watching the folder as it is set now; later folder changes made through
            // OnSettingsChanged reload the files but do not call SetFolder again.
            _folderFileObserver.SetFolder(_settingsFolderEigeneKunststoffe);

            var systemConfigurations = _dataService.ReadSystemConfigurations();
            // Keeps only the gear calculation section, where the module series keys are looked up.
            systemConfigurations = systemConfigurations.Where(m => m.Section == "Zahnradberechnung").ToList();
            CreateNormalModuleList(systemConfigurations, _normalModules);
            CreateWerkstoffItemList(_werkstoffItems);
            LoadOwnPolymerFiles(_settingsFolderEigeneKunststoffe);
        }

        /// <summary>
        /// An existing plastic entry is updated in place when it has the same data context and the
        /// same full German short name. It gets the new data and path, and an edited event is
        /// published with that path. Otherwise a new entry is inserted at insertIdx.
        /// </summary>
        public void InsertOrUpdateWerkstoffeItem(int insertIdx, FormStoff formStoff, string filePath)
        {
            var inVm = _werkstoffItems.SingleOrDefault(m => m.Werkstoff is FormStoff && m.DataKontextIdentisch(formStoff) && ((m.Werkstoff as FormStoff)?.KurzzeichenKomplett("de") == formStoff.KurzzeichenKomplett("de")));
            if (inVm != null)
            {
                inVm.Werkstoff = formStoff;
                inVm.FilePath = filePath;
                _eventAggregator.GetEvent<OwnPolymerDataEditedEvent>().Publish(inVm.FilePath);
                return;
            }

            _werkstoffItems.Insert(insertIdx, new WerkstoffItemViewModel(formStoff) { FilePath = filePath });
        }

        /// <summary>
        /// Each readable file becomes an entry in the file manager and a plastic in the list.
        /// Because every entry is inserted at index 0, files A, B and C end up listed as C, B, A
        /// ahead of the database materials. Files that give no polymer are skipped, and a null file
        /// list leaves everything unchanged.
        /// </summary>
        public void LoadOwnPolymerFiles(string folder)
        {
            var filePathes = OwnPolymersFileManager.Instance.LoadAllFiles(folder);
            if (filePathes == null)
            {
                return;
            }

            foreach (var filePath in filePathes)
            {
                var ownPolymer = OwnPolymersFileManager.Instance.CreateInstance(filePath);
                if (ownPolymer != null)
                {
                    var ownPolymerFileItem = CreatePolymerFileItem(filePath, ownPolymer);
                    OwnPolymersFileManager.Instance.AddItem(ownPolymerFileItem);

                    // Numbers are formatted with de-DE, so values in these entries use a decimal
                    // comma.
                    var formStoff = CreateFormStoffInstance(ownPolymerFileItem.OwnPolymer, new CultureInfo("de-DE"));
                    InsertOrUpdateWerkstoffeItem(0, formStoff, ownPolymerFileItem.FilePath);
                }
            }
        }

        /// <summary>
        /// Only plastics have a change history in the data service; metals and null give null.
        /// </summary>
        public List<PropertyChanges> ReadPropertyChangesListOfWerkstoff(ObjBase werkstoff)
        {
            if (werkstoff == null || !(werkstoff is FormStoff))
            {
                return null;
            }

            return _dataService.ReadPropertyChangesListOfFormstoff(werkstoff.Id);
        }

        public List<WerkstoffWerteFürWärmeleitzahl> ReadWerkstoffWerteFürWärmeleitzahlBerechnungen()
        {
            return _dataService.ReadWerkstoffwerteFürWärmeleitfähigkeiten();
        }

        /// <summary>
        /// Copies the saved values onto the project one to one. The two gear materials are found by
        /// designation through GetWerkstoff, so the material list must already be loaded, or they
        /// come back null. The material file paths are copied as they are, separately from the
        /// materials.
        /// </summary>
        public void SetProjectMembers(GearProject project, DataContainerGear dataContainer, Action<string> onOldDataVersion)
        {
            project.Beschreibung = dataContainer.ProjektBeschreibung;
            project.Name = dataContainer.ProjektName;
            project.Bearbeiter = dataContainer.ProjektBearbeiter;
            project.LetzteBearbeitung = dataContainer.SaveDateTime;
            project.TypeOfGetriebeStufe = dataContainer.TypeOfGetriebestufe;
            project.RitzelAnzahl = dataContainer.RitzelAnzahl;
            project.NormalModul = dataContainer.NormalModul;
            project.SchraegungsWinkel = dataContainer.SchraegungsWinkel;
            project.TypeOfVerzahnung = dataContainer.TypeOfVerzahnung;
            project.TypeOfGetriebeAbschirmung = dataContainer.TypeOfAbschirmung;
            project.OberflaecheGetriebegehaeuse = dataContainer.OberflaecheGetriebegehaeuse;

            project.ZahnPaarung.Rad.Zahnbreite = dataContainer.GrossesRadZahnbreite;
            project.ZahnPaarung.Rad.Zaehnezahl = dataContainer.GrossesRadZaehneZahl;
            project.ZahnPaarung.Ritzel.Zahnbreite = dataContainer.KleinesRadZahnbreite;
            project.ZahnPaarung.Ritzel.Zaehnezahl = dataContainer.KleinesRadZaehneZahl;

            project.TypeOfArbeitsweiseAntriebAbtrieb = dataContainer.TypeOfArbeitsweiseAntriebAbtrieb;
            project.AnwendungsFaktor = dataContainer.AnwendungsFaktor;

            project.DrehMomentIstBekannt = dataContainer.DrehMomentIstBekannt;
            project.DrehzahlRad = dataContainer.DrehzahlGrossesRad;
            project.DrehzahlRitzel = dataContainer.DrehzahlKleinesRad;
            project.DrehmomentRitzel = dataContainer.DrehmomentKleinesRad;
            project.DrehmomentRad = dataContainer.DrehmomentGrossesRad;
            project.GetriebeNennLeistung = dataContainer.GetriebeNennLeistung;

            project.TypeOfSchmierung = dataContainer.TypeOfSchmierung;
            project.UmgebungstemperaturGetriebe = dataContainer.UmgebungstemperaturGetriebe;
            project.TypeOfGetriebeLaufzeit = dataContainer.TypeOfGetriebeLaufzeit;
            project.RelativeEinschaltdauer = dataContainer.RelativeEinschaltdauer;
            project.GetriebeGesamtLaufzeit = dataContainer.GetriebeGesamtLaufzeit;

            project.ZahnPaarung.WerkstoffRitzel = GetWerkstoff(dataContainer.WerkstoffKleinesRad);
            project.ZahnPaarung.WerkstoffRad = GetWerkstoff(dataContainer.WerkstoffGrossesRad);

            project.WerkstoffDateiRad = dataContainer.WerkstoffDateiRad;
            project.WerkstoffDateiRitzel = dataContainer.WerkstoffDateiRitzel;

            project.ReibwertEnteredValue = dataContainer.ReibwertEnteredValue;
        }

        /// <summary>
        /// Only stores the path; reloading the files is left to the caller, as OnSettingsChanged
        /// does right after.
        /// </summary>
        public void SetSettingsFolderOwnPolymers(string folder)
        {
            SettingsFolderEigeneKunststoffe = folder;
        }

        /// <summary>
        /// Unlike InsertOrUpdateWerkstoffeItem, this matches on the file path, case-insensitively,
        /// and never inserts: when no entry matches, nothing happens and no event is published.
        /// </summary>
        public void UpdateWerkstoffeItem(FormStoff formStoff, string filePath)
        {
            var inVm = _werkstoffItems.SingleOrDefault(m => m.Werkstoff is FormStoff && m.DataKontextIdentisch(formStoff) && m.FilePath.ToLower() == filePath.ToLower());
            if (inVm == null)
            {
                return;
            }

            inVm.Werkstoff = formStoff;
            inVm.FilePath = filePath;
            _eventAggregator.GetEvent<OwnPolymerDataEditedEvent>().Publish(inVm.FilePath);
        }

        /// <summary>
        /// Splits text of the form "name (short)". "Polyamide 66 (PA66)" gives "Polyamide 66" and
        /// "PA66". The first group is greedy, so "A (B) (C)" gives "A (B)" and "C". Text without
        /// the pattern leaves both outputs empty.
        /// </summary>
        private static void SeparateBezeichnungUndKuerzel(string werkstoff, out string bezeichnung, out string kuerzel)
        {
            var regex = new Regex(@"(.{1,}) \((.{1,})\)");
            var groups = regex.Match(werkstoff).Groups;
            bezeichnung = groups[1].Value;
            kuerzel = groups[2].Value;
        }

        /// <summary>
        /// Failures such as a bad path or missing rights are logged, and the caller goes on with
        /// the folder possibly absent.
        /// </summary>
        private void CreateFolderIfNotExist(string ablageVerzeichnisEigeneKunststoffe)
        {
            try
            {
                if (Directory.Exists(ablageVerzeichnisEigeneKunststoffe))
                {
                    return;
                }

                Directory.CreateDirectory(ablageVerzeichnisEigeneKunststoffe);
            }
            catch (Exception ex)
            {
                _loggingService?.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, ex.Message);
            }
        }

        private void CreateNormalModuleList(List<SystemConfiguration> systemConfigurations, List<KeyValuePair<string, double>> normalModules)
        {
            normalModules.Clear();
            systemConfigurations.Single(m => m.Key == "Normalmodul.Vorzugsreihe 1").Value.Split(';').ToList().ForEach(m => _normalModules.Add(new KeyValuePair<string, double>(Resources.Vorzugsreihe_I, Convert.ToDouble(m, _cultureInfoEn))));
            systemConfigurations.Single(m => m.Key == "Normalmodul.Vorzugsreihe 2").Value.Split(';').ToList().ForEach(m => _normalModules.Add(new KeyValuePair<string, double>(Resources.Vorzugsreihe_II, Convert.ToDouble(m, _cultureInfoEn))));
        }

        /// <summary>
        /// Database plastics come first, sorted by full short name, then metals sorted by
        /// designation; own polymers are added later at the front.
        /// </summary>
        private void CreateWerkstoffItemList(ObservableCollection<WerkstoffItemViewModel> list)
        {
            // Emptied first, so a second license event does not list the materials twice.
            list.Clear();
            OwnPolymersFileManager.Instance.ClearItems();
            _dataService.ReadFormstoffe().OrderBy(m => m.KurzzeichenKomplettProperty).ToList().ForEach(m =>
            {
                var item = new WerkstoffItemViewModel(m);
                list.Add(item);
            });

            _dataService.ReadMetalle().OrderBy(m => m.Bezeichnung).ToList().ForEach(m =>
            {
                var item = new WerkstoffItemViewModel(m);
                list.Add(item);
            });
        }

        /// <summary>
        /// The watcher may raise this off the UI thread, and the material list is an
        /// ObservableCollection that the WPF views bind to. The call is therefore re-run
        /// synchronously on the dispatcher before any change. The passed paths are not used; the
        /// whole folder is reloaded.
        /// </summary>
        private void OnFolderContentChanged(List<string> filePathes)
        {
            var dispatcher = Application.Current.Dispatcher;

            if (!dispatcher.CheckAccess())
            {
                dispatcher.Invoke(DispatcherPriority.Normal, new Action<List<string>>(OnFolderContentChanged), filePathes);
                return;
            }

            // Both the file manager and the view list are cleared before reloading, so removed or
            // renamed files leave no stale entries.
            OwnPolymersFileManager.Instance.ClearItems();
            DeleteAllOwnPolymerWerkstoffItems();
            LoadOwnPolymerFiles(_settingsFolderEigeneKunststoffe);
        }

        /// <summary>
        /// Runs the full start-up once a license result arrives. After storing the payload, it
        /// raises a change notification for DemoVersion, resolves the data service, ensures the
        /// polymer folder exists and loads all lists. Any failure is logged with message, inner
        /// message and stack trace and is not passed on, which may leave the lists partly filled.
        /// </summary>
        private void OnLicenseChecked(LicenseCheckedPayload payload)
        {
            try
            {
                _payloadLicenseChecked = payload;
                OnPropertyChanged("DemoVersion");

                _dataService = PrismServiceManager.Instance.Resolve<DataServiceVelvaTra>();

                string folder = SettingsFolderEigeneKunststoffe;
                instance.CreateFolderIfNotExist(folder);
                Init(_dataService);

                var data = ReadWerkstoffWerteFürWärmeleitzahlBerechnungen();
                // Replaced, so a second license event does not add the values again.
                _werkstoffWerteFürWärmeleitzahlBerechnungen.Clear();
                _werkstoffWerteFürWärmeleitzahlBerechnungen.AddRange(data);
            }
            catch (Exception ex)
            {
                _loggingService?.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, ex.Message);
                _loggingService?.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, ex.InnerException?.Message);
                _loggingService?.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, ex.StackTrace);
            }
        }

        /// <summary>
        /// Takes the folder from the user settings and rebuilds the own polymer entries from it, in
        /// the same clear-then-load order as OnFolderContentChanged.
        /// </summary>
        private void OnSettingsChanged()
        {
            SetSettingsFolderOwnPolymers(UserSettingsProvider.GetValue("Folder.EigeneKunststoffe"));
            OwnPolymersFileManager.Instance.ClearItems();
            DeleteAllOwnPolymerWerkstoffItems();
            LoadOwnPolymerFiles(SettingsFolderEigeneKunststoffe);
        }
    }
}
