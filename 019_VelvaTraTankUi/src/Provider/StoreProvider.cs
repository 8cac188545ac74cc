using Telvibex.DataContainer;
using Telvibex.LoggingService;
using Telvibex.VelvaTra.Project;
using Telvibex.PrismServices;
using Newtonsoft.Json;
using VelvaTra.Tank.Domain;
using System;
using System.IO;
using System.Reflection;
using JsonNet.ContractResolvers;

namespace VelvaTra.Tank.Ui.Provider
{
    /// <summary>
    /// Gemeinsame Schnittstelle um Datensichern und Lesen, Dateiname festlegen anzufordern
    /// </summary>
    public class StoreProvider : IDisposable
    {
        #region Private fields *******************************************************************

        private static JsonSerializerSettings projectJsonSerializerSettings = new JsonSerializerSettings()
        {
            Formatting = Formatting.Indented,
            TypeNameHandling = TypeNameHandling.All,
            ObjectCreationHandling = ObjectCreationHandling.Reuse,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ContractResolver = new PrivateSetterContractResolver()
        };

        private readonly ILoggingService _loggingService;
        private string _filePathCalculations;
        private string _filePathProject;

        #endregion

        #region Construction and Initializiation *************************************************

        public StoreProvider()
        {
            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
        }

        #endregion

        #region IDisposable **********************************************************************

        public void Dispose()
        {
            _filePathProject = null;
        }

        #endregion

        public void ResetProjectFilePath(string filePath)
        {
            _filePathProject = null;
        }

        #region Project handling *****************************************************************

        public TankProject LoadProject(string filePath, Func<string, string, JsonSerializerSettings, TankProject?> onHaveToMigrate, out string? dataVersion)
        {
            dataVersion = null;

            if (string.IsNullOrWhiteSpace(filePath))
                return null;

            if (File.Exists(filePath) == false)
                return null;

            try
            {
                var jsonData = File.ReadAllText(filePath);
                dataVersion = DataContainer.GetDataVersion(jsonData);

                if (string.Compare(dataVersion, "1.0", StringComparison.Ordinal) < 0)
                {
                    return onHaveToMigrate?.Invoke(dataVersion!, jsonData, projectJsonSerializerSettings);
                }

                var dataContainerProject = JsonConvert.DeserializeObject<DataContainerTank>(jsonData, projectJsonSerializerSettings);
                _filePathProject = filePath;
                return dataContainerProject!.Project;
            }
            catch (Exception ex)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + ex.Message);
                return null;
            }
        }


        public void SaveProject(TankProject project, string filePath)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(filePath) == false)
                {
                    _filePathProject = filePath;
                }

                project.Updated = DateTime.Now;
                var dataContainer = new DataContainerTank
                {
                    DataVersion = "1.0",
                    SaveDateTime = DateTime.Now,
                    Project = project,
                    FilePath = _filePathProject
                };

                var jsonData = JsonConvert.SerializeObject(dataContainer, projectJsonSerializerSettings);
                if (string.IsNullOrWhiteSpace(_filePathProject) == false)
                    File.WriteAllText(_filePathProject, jsonData);
            }
            catch (Exception ex)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + ex.Message);
            }
        }
        #endregion
    }
}
