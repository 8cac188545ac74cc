/*
 * Owns the snap-fit module's project and state for the UI: creating, loading (with migration of
 * older files) and saving the project held by a StateProvider, with file access through a
 * StoreProvider, and the calculation of a project's results through SnapCalculation. The dialog
 * inputs (E-modulus, allowed strain, friction) are kept in the StateProvider and stored in a file.
 * A project passed in for calculation (e.g. a clone for the print preview) is only calculated; it
 * never replaces the project held here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Prism.Events;
using Telvibex.Common.Wpf.Applications.DataExchange;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using Telvibex.VelvaTra.Logic.Snap;
using Telvibex.VelvaTra.Project;
using VelvaTra.Shared.Common;
using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Domain.DataExchange;
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Prism;
using VelvaTra.Snap.Ui.Provider;

namespace VelvaTra.Snap.Ui
{
    public class SnapInteractor
    {
        #region Member

        private readonly ILoggingService _loggingService;
        private readonly IEventAggregator _eventAggregator;
        private readonly SnapDemoVersionProvider _demoVersionProvider;
        private readonly StateProvider _stateProvider = new StateProvider();
        private readonly StoreProvider _storeProvider;

        #endregion

        #region Constructor

        public SnapInteractor()
        {
            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
            _eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();
            _demoVersionProvider = PrismServiceManager.Instance.Resolve<SnapDemoVersionProvider>();

            // die Eingaben der Berechnungsfenster werden für alle Benutzer neben den Datenbanken gespeichert
            string filePathCalculations = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Telvibex", "VelvaTra", "SnapCalculationParameters.json");
            _storeProvider = new StoreProvider(filePathCalculations);

            var calculationParameters = _storeProvider.LoadCalculationParameters();
            if (calculationParameters != null)
            {
                _stateProvider.SetCalculationParameters(calculationParameters);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Erzeugt ein leeres Projekt und legt es als aktuelles Projekt fest.
        /// </summary>
        public SnapProject CreateProjectInstance()
        {
            var project = new SnapProject();
            _stateProvider.SetProjectMember(project);
            return project;
        }

        /// <summary>
        /// Legt das (im Assistenten erstellte) Projekt als aktuelles Projekt fest.
        /// </summary>
        public SnapProject CreateNewProject(SnapProject project)
        {
            _stateProvider.SetProjectMember(project);
            // a new project has no file yet
            _storeProvider.ResetProjectFilePath(null);
            return _stateProvider.SnapProject;
        }

        public void Dispose()
        {
            _storeProvider?.Dispose();
        }

        public CalculationParameters GetCalculationParametersInstance()
        {
            return _stateProvider.Calculations;
        }

        /// <summary>
        /// Füge- bzw. Lösewinkel der Wulstraste aus Rastbreite und Schnapphöhe des aktuellen Projekts.
        /// </summary>
        public Result GetFügeBzwLösewinkel(WulstRaste wulstRaste)
        {
            var result = new Result
            {
                Name = Domain.Definitions.RESULT_FügeBzwLösewinkel,
                TypeOfValue = typeof(double),
                Unit = "°"
            };

            double? schnappHöhe = _stateProvider.SnapProject?.FederElement?.SchnappHöhe;
            if (wulstRaste?.Rastbreite == null || schnappHöhe == null)
            {
                result.TypeOfResult = Result.ETypeOfResult.Error;
                return result;
            }

            result.ValueVon = LogicRastElemente.CalcFügeWinkelWulstraste(wulstRaste.Rastbreite, schnappHöhe, out string info);
            result.Info = info;
            result.TypeOfResult = result.ValueVon == null ? Result.ETypeOfResult.Error : Result.ETypeOfResult.Ergebnis;
            return result;
        }

        public SnapProject GetProjectInstance()
        {
            return _stateProvider.SnapProject;
        }

        /// <summary>
        /// Lädt das Projekt; Dateien älterer Datenversionen werden migriert.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="info">Ausgabe der Version des geladenen Projekts</param>
        /// <param name="onInvalidData">Wird ausgeführt, wenn die Deserialisierung fehlgeschlagen ist.</param>
        public SnapProject LoadProject(string filePath, out string info, Action onInvalidData)
        {
            SnapProject project = _storeProvider.LoadProject(filePath,
                (oldVersion, fileContent, jsonSerializerSettings) =>
                    SnapProjectMigration.Migrate(oldVersion, Domain.Definitions.DATACONTAINER_VERSION, fileContent, jsonSerializerSettings)?.Project,
                out info);

            if (project == null)
            {
                // Fehler beim Deserialisieren
                onInvalidData?.Invoke();
                return null;
            }

            project.FederElement?.CheckAndUpdateWerkstoffReferences(false);
            _stateProvider.SetProjectMember(project);
            return project;
        }

        /// <summary>
        /// Teilt den Abonnenten mit, dass der Querschnitt des aktuellen Projekts geändert wurde.
        /// </summary>
        public void PublishTheQuerschnittUpdate()
        {
            _eventAggregator?.GetEvent<ProjectDataUpdated>()?.Publish(new Dex_ProjectDataUpdated
            {
                Sender = this,
                TypeOfChangedData = typeof(QuerschnittBase),
                inputsInvalidInfo = null,
                SnapProject = _stateProvider.SnapProject
            });
        }

        public CalculationParameters SaveCalculationsInputsChanges(ZulässigeDehnungInputs zulässigeDehnungInputs)
        {
            var calculationParameters = _stateProvider.UpdateZulässigeDehnungInputs(zulässigeDehnungInputs);
            _storeProvider.SaveCalculationInputs(calculationParameters);
            return calculationParameters;
        }

        public CalculationParameters SaveCalculationsInputsChanges(EModulInputs eModulInputs)
        {
            var calculationParameters = _stateProvider.UpdateEModulInputs(eModulInputs);
            _storeProvider.SaveCalculationInputs(calculationParameters);
            return calculationParameters;
        }

        public CalculationParameters SaveCalculationsInputsChanges(ReibwertInputs reibwertInputs)
        {
            var calculationParameters = _stateProvider.UpdateReibwertInputs(reibwertInputs);
            _storeProvider.SaveCalculationInputs(calculationParameters);
            return calculationParameters;
        }

        /// <summary>
        /// Speichert das aktuelle Projekt mit den geänderten Projektmanagement-Daten.
        /// </summary>
        public void SaveUpdatedProjectManagementData(ProjectManagementBaseData pmData)
        {
            SnapProject project = _stateProvider.SnapProject;

            project.Name = pmData.Name;
            project.Bearbeiter = pmData.Bearbeiter;
            project.Beschreibung = pmData.Beschreibung;

            _storeProvider.SaveProject(project, pmData.FilePath);
        }

        /// <summary>
        /// Legt die App als Demo-Version fest (freigegeben/full-Version oder Demo-Version).
        /// </summary>
        public void SetAsDemoVersion(bool? fullVersion)
        {
            _demoVersionProvider.IsDemoVersion = !(fullVersion ?? false);
        }

        /// <summary>
        /// Berechnet das übergebene Projekt. Bei ungültigen Eingaben (inputsInvalidInfo) gibt es keine
        /// Ergebnisse. Nur für das aktuelle Projekt wird die Datenänderung veröffentlicht.
        /// </summary>
        public List<Result> SetProject_ExecuteCalculation(SnapProject project, string inputsInvalidInfo = null)
        {
            List<Result> results = string.IsNullOrWhiteSpace(inputsInvalidInfo) ? Calculation(project) : null;

            if (project != null && ReferenceEquals(project, _stateProvider.SnapProject))
            {
                _eventAggregator?.GetEvent<ProjectDataUpdated>()?.Publish(new Dex_ProjectDataUpdated
                {
                    Sender = this,
                    TypeOfChangedData = typeof(SnapProject),
                    inputsInvalidInfo = inputsInvalidInfo,
                    SnapProject = project
                });
            }

            return results;
        }

        public List<Result> SetRastElement_ExecuteCalculation(Domain.Definitions.ETypeOfRastelement typeOfRastElement)
        {
            SnapProject project = _stateProvider.SnapProject;
            project.UpdateRastElement(typeOfRastElement);
            return Calculation(project);
        }

        public List<Result> SetTheQuerschnitt_ExecuteCalculation(QuerschnittBase querschnitt)
        {
            SnapProject project = _stateProvider.SnapProject;
            project.SetTheQuerschnittMemberOfFederElement(querschnitt);
            return Calculation(project);
        }

        /// <summary>
        /// Berechnung des Federelements; fehlende Eingaben oder Fehler liefern keine Ergebnisse.
        /// </summary>
        private List<Result> Calculation(SnapProject project)
        {
            try
            {
                if (project?.FederElement == null)
                {
                    return null;
                }

                var results = new List<Result>();
                return LogicSchnappverbindung.SnapCalculation(project, results) ? results : null;
            }
            catch (Exception exc)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + exc.Message);
                return null;
            }
        }

        #endregion
    }
}
