using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Domain.Calculations;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Reflection;
using Telvibex.Common;
using Telvibex.DataContainer;
using Telvibex.LoggingService;
using Telvibex.VelvaTra.Project;
using Telvibex.PrismServices;
using JsonNet.ContractResolvers;
using Newtonsoft.Json.Serialization;

namespace VelvaTra.Snap.Ui.Provider
{
    public class StoreProvider : IDisposable
    {
        private static JsonSerializerSettings projectJsonSerializerSettings = new JsonSerializerSettings()
        {
            Formatting = Newtonsoft.Json.Formatting.Indented,
            TypeNameHandling = TypeNameHandling.Auto,
            ObjectCreationHandling = ObjectCreationHandling.Reuse,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ContractResolver = new PrivateSetterContractResolver()
        };

        private readonly ILoggingService _loggingService;
        private string _filePathCalculations = null;
        private string _filePathProject = null;


        public StoreProvider(string filePathCalculations)
        {
            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
            _filePathCalculations = filePathCalculations;

            FilesHelper.CreateEmptyFileIfNotExists_ForEveryoneAndBuiltinAdministrators(_loggingService, _filePathCalculations);
        }

        public void Dispose()
        {
            _filePathProject = null;
        }

        public void ResetProjectFilePath(string filePath) => _filePathProject = null;

        public void SaveCalculationInputs(CalculationParameters calculationParameters)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(_filePathCalculations))
                    return;

                var jsonStr = JsonConvert.SerializeObject(calculationParameters, projectJsonSerializerSettings);
                File.WriteAllText(_filePathCalculations, jsonStr);
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        public CalculationParameters LoadCalculationParameters()
        {
            try
            {
                if (String.IsNullOrWhiteSpace(_filePathCalculations))
                    return null;

                if (!File.Exists(_filePathCalculations))
                    return null;

                var jsonStr = File.ReadAllText(_filePathCalculations);
                var projectContainer = JsonConvert.DeserializeObject<CalculationParameters>(jsonStr, projectJsonSerializerSettings);
                return projectContainer;
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
                return null;
            }
        }

        public SnapProject LoadProject(string filePath, Func<string, string, JsonSerializerSettings, SnapProject> onHaveToMigrate, out string dataVersion)
        {
            dataVersion = null;

            if (String.IsNullOrWhiteSpace(filePath))
                return null;

            if (!File.Exists(filePath))
                return null;

            try
            {
                var jsonStr = File.ReadAllText(filePath);

                dataVersion = DataContainer.GetDataVersion(jsonStr);
                if (String.Compare(dataVersion, "1.1", StringComparison.Ordinal) < 0)
                    return onHaveToMigrate != null ? onHaveToMigrate.Invoke(dataVersion, jsonStr, projectJsonSerializerSettings) : null;

                var projectContainer = JsonConvert.DeserializeObject<DataContainerSnap>(jsonStr, projectJsonSerializerSettings);
                return projectContainer.Project;
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
                return null;
            }
        }

        public void SaveProject(SnapProject project, string filePath)
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(filePath))
                    _filePathProject = filePath;

                project.Updated = DateTime.Now;

                DataContainerSnap dataContainerSnap = new DataContainerSnap();
                dataContainerSnap.DataVersion = "1.1";
                dataContainerSnap.SaveDateTime = DateTime.Now;
                dataContainerSnap.Project = project;
                dataContainerSnap.FilePath = _filePathProject;
                var jsonStr = JsonConvert.SerializeObject(dataContainerSnap, projectJsonSerializerSettings);

                if (!String.IsNullOrWhiteSpace(_filePathProject)) 
                {
                    File.WriteAllText(_filePathProject, jsonStr);
                }
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }
    }
}
