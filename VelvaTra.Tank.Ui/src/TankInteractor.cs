/*
 * Turns a tank project into calculation results and handles the project's life cycle for the UI:
 * creating, loading and saving the project held by a StateProvider, with file access through a
 * StoreProvider. Calculation takes the static path when the project has a static load and the
 * intermittent path otherwise. Both paths read their inputs from the DmiProject passed in, call
 * Behälterberechnungen and Deformationskennwerte for wall pressure, allowable stress, slenderness
 * and minimum wall thickness, publish intermediate values to EventLog and pack a ProjectResults.
 * Missing input or a caught exception yields null instead of partial results.
 */
using System;
using System.Linq;
using System.Reflection;

using Telvibex.Common.Calculations;
using Telvibex.Common.Logics;
using Telvibex.Common.Wpf.Applications.DataExchange;
using Telvibex.EventLogging;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismServices;
using Telvibex.VelvaTra.Project;

using VelvaTra.Tank.Domain;
using VelvaTra.Tank.Ui.Shared;
using VelvaTra.Tank.Ui.Shared.DomainItems;
using VelvaTra.Tank.Ui.Provider;

namespace VelvaTra.Tank.Ui
{
    public class TankInteractor
    {
        #region Member

        private readonly ILoggingService _loggingService;
        private TankDemoVersionProvider _demoVersionProvider;
        /// <summary>
        /// Both providers are created here instead of being resolved from the container, so each
        /// TankInteractor works with its own provider instances.
        /// </summary>
        private StateProvider _stateProvider = new StateProvider();
        private StoreProvider _storeProvider = new StoreProvider();
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TankInteractor" /> class.
        /// </summary>
        public TankInteractor()
        {
            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
            _demoVersionProvider = PrismServiceManager.Instance.Resolve<TankDemoVersionProvider>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Calculation (statisch und intermitierend) 
        /// </summary>
        /// <param name="dmiProject"></param>
        /// <returns></returns>
        public Domain.ProjectResults Calculation(DmiProject dmiProject)
        {
            // Static load takes precedence, so a project with both a static and an intermittent
            // load is calculated as static. A null Project makes both tests false and leads to the
            // null return.
            if (dmiProject.Project?.BelastungStatisch != null)
            {
                return Calculation_StatischeBelastung(dmiProject.Project);
            }
            else if (dmiProject.Project?.BelastungIntermittierend != null)
            {
                // The intermittent path needs the whole DmiProject because the load cycles it
                // iterates, DmiBelastungsZyklen, sit on the wrapper and not on the TankProject.
                return Calculation_IntermittierendeBelastung(dmiProject);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Erzeugt ein neues Projekt mit Randbedingungen.
        /// </summary>
        /// <param name="statischeBelastung"></param>
        /// <param name="isotroperWerkstoff"></param>
        /// <param name="schweißOderKlebekonstruktion"></param>
        /// <returns></returns>
        public DmiProject CreateNewProject(bool statischeBelastung,
            bool isotroperWerkstoff,
            bool schweißOderKlebekonstruktion)
        {
            Domain.TankProject project = new Domain.TankProject(statischeBelastung,
                                            isotroperWerkstoff,
                                            schweißOderKlebekonstruktion);

            // The new project becomes the current one in the state provider, which also sets the
            // DmiProject returned below.
            _stateProvider.SetDmiProjectProperty(project);
            // Passes null to reset the project file path kept by the store provider.
            _storeProvider.ResetProjectFilePath(null);
            return _stateProvider.DmiProject;
        }

        /// <summary>
        /// Dispose TankInteractor
        /// </summary>
        public void Dispose()
        {
            // Releases only the store provider; the state and demo-version providers are left
            // untouched.
            _storeProvider?.Dispose();
        }

        /// <summary>
        /// Fordert den <see cref="DmiProject"/> an.
        /// </summary>
        /// <returns></returns>
        public DmiProject GetDmiProjectReference()
        {
            return _stateProvider.DmiProject;
        }

        /// <summary>
        /// Fordert die Projektinstanz an
        /// </summary>
        /// <returns></returns>
        public Domain.TankProject GetProjectInstance()
        {
            // Returns the domain TankProject itself, while GetDmiProjectReference returns the UI
            // wrapper around it.
            return _stateProvider.GetProjectInstance();
        }

        /// <summary>
        /// Lädt das Projekt
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="dataVersion">Ausgabe der Version des geladenen Projekts</param>
        /// <param name="onInvaildData">Wird ausgeführt, wenn die Deserialisierung fehlgeschlagen ist.</param>
        public DmiProject LoadProject(string filePath, out string dataVersion, Action onInvaildData)
        {
            // Das Projekt laden
            Domain.TankProject project = _storeProvider.LoadProject(filePath,
                                                            onHaveToMigrate: (oldVersion, fileContent, jsonSerializeSettings) =>
                                                                                  {
                                                                                      // For an older data version this callback always
                                                                                      // returns null and does not convert the file
                                                                                      // content.
                                                                                      return default(Domain.TankProject);
                                                                                  },
                                                            out dataVersion);
            // On a null result the current project in the state provider is not replaced, and the
            // caller learns of it only through the optional callback and the null return.
            if (project == null)
            {
                // Fehler beim Deserialisieren
                onInvaildData?.Invoke();
                return null;
            }
            // Only a successfully loaded project becomes the current one; the wrapper set for it
            // is returned.
            return _stateProvider.SetDmiProjectProperty(project);

        }

        /// <summary>
        /// Speichert die geänderten Projektmanagement-Daten
        /// </summary>
        public void SaveUpdatedProjectManagementData(ProjectManagementBaseData pmData)
        {
            // This works on the current project, so CreateNewProject or LoadProject must have set
            // one. Only name, editor and description are copied from pmData before the whole
            // project is written to pmData.FilePath.
            Domain.TankProject project = _stateProvider.GetProjectInstance();

            project.Name = pmData.Name;
            project.Bearbeiter = pmData.Bearbeiter;
            project.Beschreibung = pmData.Beschreibung;

            _storeProvider.SaveProject(project, pmData.FilePath);
        }

        /// <summary>
        /// Legt die App als Demo-Version fest (freigegeben/full-Version oder Demo-Version).
        /// </summary>
        /// <param name="fullVersion"></param>
        public void SetAsDemoVersion(bool? fullVersion)
        {
            // A null or false argument means demo mode: true gives IsDemoVersion false, while
            // false or null gives IsDemoVersion true.
            _demoVersionProvider.IsDemoVersion = !(fullVersion ?? false);
        }

        public void UpdateProjectSchemaImageBytes(byte[] imageBytes)
        {
            Domain.TankProject project = _stateProvider.GetProjectInstance();
            // Only the in-memory project changes here.
            // TankUiHelper.CreateAndSetSchemaImageSourceFromProjectData turns these bytes back
            // into an image.
            project.SchemaImageBytes = imageBytes;
        }

        /// <summary>
        /// Die aktuelle statische Belastung wird entnommen und ggf. zurückgesetzt.
        /// </summary>
        /// <param name="project"></param>
        /// <param name="füllHöhe"></param>
        /// <param name="dichteFlüssigkeit"></param>
        /// <param name="sekantenEModulZug"></param>
        /// <returns></returns>
        static bool StatischeBelastung_GetValues(Domain.TankProject project,
            out int? füllHöhe,
            out double? dichteFlüssigkeit,
            out double? sekantenEModulZug)
        {   
            // The fill height is taken from the first static load data set only; a missing static
            // load or data set leaves it null.
            füllHöhe = project.BelastungStatisch?.GetFirstBelastungsData()?.Füllhöhe;
            dichteFlüssigkeit = project.DichteDerFlüssigkeit;
            // Werkstoff must be set; its secant modulus in tension is carried over as a nullable
            // double.
            sekantenEModulZug = project.Werkstoff.SekantenModulZug.HasValue ?
                                (double?)project.Werkstoff.SekantenModulZug.Value : null;

            // All three out values are assigned even when false is returned. The caller uses them
            // only after a true result, which guarantees every .Value it reads.
            if (!füllHöhe.HasValue || !dichteFlüssigkeit.HasValue || !sekantenEModulZug.HasValue)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// maximal zulässige Zugspannung zur Prüfung (Wanddicken mehrerer Züclen) berechnen
        /// </summary>
        /// <param name="dichteFlüssigkeit"></param>
        /// <param name="füllHöhe"></param>
        /// <param name="zulässigeDehung"></param>
        /// <param name="contextInfo"></param>
        /// <param name="eModulFürBerechnung"></param>
        /// <param name="maximalerWanddruck"></param>
        /// <param name="zulSpannung"></param>
        void CalcAndLog_DruckZulässigeZugSpannung(
            double? dichteFlüssigkeit,
            int? füllHöhe,
            double zulässigeDehung,
            string contextInfo,
            double? eModulFürBerechnung,
            out double? maximalerWanddruck,
            out double zulSpannung)
        {
            // This gives the wall pressure in N/m² from liquid density and fill height. With
            // contextInfo "statische Belastung:" the log label reads "statische Belastung:
            // maximalerWanddruck [N/m²] bzw. [Pa]".
            maximalerWanddruck = Behälterberechnungen.MaxWanddruck_Npm2(dichteFlüssigkeit, füllHöhe);
            EventLog.PublishIt(string.Concat(contextInfo, " maximalerWanddruck [N/m²] bzw. [Pa]"), maximalerWanddruck, GetType().Namespace);
            // eModulFürBerechnung.Value throws when it is null, so callers must pass a modulus;
            // the static path ensures this through StatischeBelastung_GetValues.
            zulSpannung = Deformationskennwerte.CalcZulaessigeSpannung_Zug(zulässigeDehung, eModulFürBerechnung.Value);
            EventLog.PublishIt(string.Concat(contextInfo, " zul. Spannung [N/mm²]"), zulSpannung, GetType().Namespace);
        }

        /// <summary>
        /// Calculates every load cycle and reports the cycle with the largest minimum wall
        /// thickness as the governing one. Returns null when density or diameter is missing, when
        /// any cycle lacks inputs, when there are no cycles, or when an exception is caught.
        /// </summary>
        ProjectResults Calculation_IntermittierendeBelastung(DmiProject dmiProject,
            string contextInfo = "")
        {
            // overall try
            try
            {
                Domain.TankProject project = dmiProject.Project;
                if (project.DichteDerFlüssigkeit == null ||
                    project.Durchmesser == null)
                {
                    return null;
                }

                foreach (var belasungsZyklus in dmiProject.DmiBelastungsZyklen)
                {
                    // A single incomplete cycle aborts the whole calculation, even though earlier
                    // cycles have already received new values from CalcAndSetZyklusMembers.
                    if (!belasungsZyklus.AllCalculationInputsAvailable())
                        return null;
                    belasungsZyklus.CalcAndSetZyklusMembers(project,
                        contextInfo, out string _);
                }

                // Example: with cycles needing 4.2, 5.8 and 5.1 mm, the 5.8 mm cycle governs all
                // results below. OrderByDescending is stable, so on equal values the first cycle
                // in list order wins.
                DmiIntermittBelastungsZyklus maximalDmiBelasungsZyklus =
                    dmiProject.DmiBelastungsZyklen
                    .OrderByDescending(m => m.MindestWanddicke)
                    .FirstOrDefault();

                // This is reached with an empty cycle list, since the loop above then rejects
                // nothing.
                if (maximalDmiBelasungsZyklus == null)
                    return null;

                Domain.BelastungData.IntermittBelastungsZyklus belasungsZyklusMaximalerSpannungsNachweis =
                    maximalDmiBelasungsZyklus.BelastungsZyklus;
                // Slenderness and stress ordinate are recomputed for the user's chosen wall
                // thickness, using the governing cycle's maximum fill height and its Poisson ratio
                // input.
                double? schlankheitsgradOmegaGewählteWanddicke =
                    Behälterberechnungen.CalcSchlankheitsGrad_Atomar(
                        belasungsZyklusMaximalerSpannungsNachweis.MaxFüllhöhe,
                        belasungsZyklusMaximalerSpannungsNachweis.QuerkontraktionsZahlInput,
                        project.Durchmesser,
                        project.GewählteWanddicke
                    );
                double? ordinateDerMaximalenSpannungXmaxGewählteWanddicke =
                    Behälterberechnungen.CalculationOrdinateDerMaximalSpannung(
                        belasungsZyklusMaximalerSpannungsNachweis.MaxFüllhöhe,
                        schlankheitsgradOmegaGewählteWanddicke
                    );
                EventLog.PublishIt(string.Concat(contextInfo, " Schlankheitsgrad der gewählten Wanddicke (Ω)"), schlankheitsgradOmegaGewählteWanddicke, GetType().Namespace);
                EventLog.PublishIt(string.Concat(contextInfo, " Ordinate der Maximal-Spannung (Xmax) der gewählten Wanddicke [mm]"), ordinateDerMaximalenSpannungXmaxGewählteWanddicke, GetType().Namespace);
                // Minimum thickness, stress ordinate, wall pressure and allowable stress are taken
                // directly from the governing cycle. Only the maximum stress is computed here,
                // using the cycle's stress correction factor where the static path uses the weld
                // factor. The pressure is converted from N/m² to N/mm², for example 20 000 N/m²
                // becomes 0.02 N/mm².
                ProjectResults projectResults = 
                    new ProjectResults()
                    {
                        LastCalculation = DateTime.Now,
                        AnwendungsTemperatur = null, // für Intermittierende Belastungen hier nicht ermittelbar
                        OrdinateMaximalerSpannung = maximalDmiBelasungsZyklus.OrdinateDerMaximalSpannung, 
                        OrdinateMaximalerSpannungGewählteWanddicke =
                            ordinateDerMaximalenSpannungXmaxGewählteWanddicke,
                        MindestWanddicke = maximalDmiBelasungsZyklus.MindestWanddicke,
                        MaximalerWanddruck_NproMm2 =
                            PressureUnits.NproM2_To_NproMM2(maximalDmiBelasungsZyklus.MaximalerWanddruck_Npm2),
                        MaximaleSpannung = Behälterberechnungen.Calculation_MaximaleSpannung(contextInfo,
                            maximalDmiBelasungsZyklus.MaximalerWanddruck_Npm2,
                            project.Durchmesser,
                            maximalDmiBelasungsZyklus.SpannungsKorrekturFaktor,
                            project.GewählteWanddicke),
                        ZulässigeSpannung =
                            maximalDmiBelasungsZyklus.ZulässigeSpannung
                    };
                return projectResults;
            }
            catch (Exception exc)
            {
                // The message is prefixed with the calling method's name. The null return makes a
                // failure look to callers the same as missing input.
                _loggingService?.ErrorFormat(GetType(),
                    MethodBase.GetCurrentMethod()?.Name + ": " + exc.Message);

                return null; // bei Fehlern kein Projektergebnis liefern
            }
        }

        /// <summary>
        /// berechnung (nach PolRe)
        /// </summary>
        /// <param name="project"></param>
        ProjectResults Calculation_StatischeBelastung(Domain.TankProject project)
        {
            try
            {
                // This prefix is put in front of every EventLog label of this run, here and in the
                // helpers that receive contextInfo.
                string contextInfo = "statische Belastung:";
                // zur Berechnung werden einige Belastungwerte entnommen
                if (!StatischeBelastung_GetValues(project, out int? füllHöhe,
                    out double? dichteFlüssigkeit,
                    out double? sekantenEModulZug))
                {
                    return null;
                }

                // zulässige Zugspannung      
                if (project.ZulässigeDehnung == null)
                {
                    return null;
                }

                EventLog.PublishIt(string.Concat(contextInfo, " Sekanten-E-Modul [N/mm²]"),
                    sekantenEModulZug.Value, GetType().Namespace);

                // The secant modulus in tension serves as the modulus for the allowable stress.
                // After the checks above, the .Value read inside the helper is non-null.
                CalcAndLog_DruckZulässigeZugSpannung(
                    dichteFlüssigkeit,
                    füllHöhe,
                    project.ZulässigeDehnung.Value,
                    contextInfo,
                    sekantenEModulZug,
                    out double? maximalerWanddruck_Npm2,
                    out double zulZugSpannung);

                if (project.Durchmesser == null)
                {
                    return null;
                }

                // berechnung (13) PolRe
                Behälterberechnungen.BerechnungMindestwanddicke(
                    project.Durchmesser.Value,
                    maximalerWanddruck_Npm2.Value,
                    1,
                    zulZugSpannung,
                    out double? mindestWanddicke_mm);

                // The results are assembled by Stat_CreateAndLog_ProjectResults, which has its own
                // catch, so an error there also ends as a null result.
                return Stat_CreateAndLog_ProjectResults(project, 
                    maximalerWanddruck_Npm2, zulZugSpannung,
                    füllHöhe, mindestWanddicke_mm, contextInfo);
            }
            catch (Exception exc)
            {
                _loggingService?.ErrorFormat(GetType(),
                    MethodBase.GetCurrentMethod()?.Name + ": " + exc.Message);

                return null; // bei Fehlern kein Projektergebnis liefern
            }
        }

        /// <summary>
        /// Derives slenderness and stress ordinate for the minimum wall thickness and refines them
        /// when slenderness is below 70. It then repeats slenderness and ordinate for the chosen
        /// wall thickness, logs everything and builds the ProjectResults.
        /// </summary>
        private ProjectResults Stat_CreateAndLog_ProjectResults(Domain.TankProject project,
            double? maximalerWanddruck_Npm2,
            double zulZugSpannung,
            int? füllHöhe, double? mindestWanddicke,
            string contextInfo = "")
        {
            try
            {
                // The weld factor starts at 1.0 and changes only if the iteration below runs; it
                // later feeds the maximum stress.
                double schweißnahtFaktor = 1.0;
                double? schlankheitsgradOmega = Behälterberechnungen.CalculationSchlankheitsGrad(
                                                project.Durchmesser, project.Werkstoff?.QuerkontraktionsZahl_Statisch,
                                                maximalerWanddruck_Npm2, füllHöhe,
                                                mindestWanddicke,
                                                out double? ordinateDerMaximalenSpannungXmax,
                                                contextInfo
                                                );

                // This is a lifted comparison, so a null slenderness gives false and the iteration
                // is skipped. For example, Ω = 45 iterates, while Ω = 70 or Ω = 120 does not.
                if (schlankheitsgradOmega < 70)
                {
                    // Slenderness, weld factor and ordinate are updated by ref, but
                    // mindestWanddicke is passed by value, so the minimum thickness logged and
                    // returned stays the one the caller computed.
                    Behälterberechnungen.Iteration_Schlankheitsgrad(
                                project.Durchmesser, ref schlankheitsgradOmega,
                                ref schweißnahtFaktor, füllHöhe,
                                maximalerWanddruck_Npm2, project.Werkstoff?.QuerkontraktionsZahl_Statisch,
                                mindestWanddicke,
                                ref ordinateDerMaximalenSpannungXmax,
                                contextInfo);
                }
                EventLog.PublishIt(string.Concat(contextInfo, " Mindestwanddicke [mm]"), mindestWanddicke, GetType().Namespace);
                EventLog.PublishIt(string.Concat(contextInfo, " Ordinate der Maximal-Spannung (Xmax) [mm]"), ordinateDerMaximalenSpannungXmax, GetType().Namespace);


                // This second slenderness and ordinate pair is for the user-chosen wall thickness
                // and does not depend on the minimum-thickness results above.
                double? schlankheitsgradOmegaGewählteWanddicke =
                    Behälterberechnungen.CalcSchlankheitsGrad_Atomar(
                        füllHöhe,
                        project.Werkstoff.QuerkontraktionsZahl_Statisch,
                        project.Durchmesser,
                        project.GewählteWanddicke
                    );
                double? ordinateDerMaximalenSpannungXmaxGewählteWanddicke =
                    Behälterberechnungen.CalculationOrdinateDerMaximalSpannung(
                        füllHöhe,
                        schlankheitsgradOmegaGewählteWanddicke
                    );
                EventLog.PublishIt(string.Concat(contextInfo, " Schlankheitsgrad der gewählten Wanddicke (Ω)"), schlankheitsgradOmegaGewählteWanddicke, GetType().Namespace);
                EventLog.PublishIt(string.Concat(contextInfo, " Ordinate der Maximal-Spannung (Xmax) der gewählten Wanddicke [mm]"), ordinateDerMaximalenSpannungXmaxGewählteWanddicke, GetType().Namespace);

                // AnwendungsTemperatur dereferences BelastungStatisch, which Calculation already
                // required to be non-null for this path. MaximaleSpannung uses the chosen wall
                // thickness and the weld factor, possibly as changed by the iteration.
                ProjectResults projectResults = new ProjectResults()
                {
                    MindestWanddicke = mindestWanddicke,
                    AnwendungsTemperatur = project.BelastungStatisch.GetAnwendungsBzwFlüssigkeitTemperatur(),
                    OrdinateMaximalerSpannung = ordinateDerMaximalenSpannungXmax,
                    OrdinateMaximalerSpannungGewählteWanddicke =
                                                    ordinateDerMaximalenSpannungXmaxGewählteWanddicke,
                    LastCalculation = DateTime.Now,
                    // diese Werte dienen nur zur Anzeige
                    MaximalerWanddruck_NproMm2 = PressureUnits.NproM2_To_NproMM2(maximalerWanddruck_Npm2), // zurückrechnen in N pro mm²
                    MaximaleSpannung = Behälterberechnungen.Calculation_MaximaleSpannung(contextInfo,
                    maximalerWanddruck_Npm2, project.Durchmesser, schweißnahtFaktor, project.GewählteWanddicke),
                    ZulässigeSpannung = zulZugSpannung
                };
                return projectResults;
            }
            catch (Exception exc)
            {
                _loggingService?.ErrorFormat(GetType(),
                    MethodBase.GetCurrentMethod()?.Name + ": " + exc.Message);
                return null; // bei Fehlern kein Projektergebnis liefern
            }
        }

        #endregion
    }
}
