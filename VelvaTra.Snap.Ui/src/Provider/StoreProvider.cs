/*
 * Stores two kinds of data as JSON: the calculation dialog inputs, in a file fixed at
 * construction, and snap projects, wrapped in a DataContainerSnap. Both share one static settings
 * object, whose binder limits which types embedded type names may resolve to. Loading a project
 * reads the data version first and passes files older than "1.1" to a migration delegate supplied
 * by the caller. SaveProject remembers its target path, so a later save with an empty path reuses
 * it until ResetProjectFilePath or Dispose clears it. Load errors are logged and give null;
 * project save errors are logged and rethrown.
 */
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
        /// <summary>
        /// Auto writes a type name only where the runtime type differs from the declared one, Reuse
        /// fills existing object instances instead of replacing them, and Objects keeps shared
        /// references shared through ids.
        /// </summary>
        private static JsonSerializerSettings projectJsonSerializerSettings = new JsonSerializerSettings()
        {
            Formatting = Newtonsoft.Json.Formatting.Indented,
            TypeNameHandling = TypeNameHandling.Auto,
            ObjectCreationHandling = ObjectCreationHandling.Reuse,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ContractResolver = new PrivateSetterContractResolver(),
            SerializationBinder = new ProjectSerializationBinder()
        };

        private class ProjectSerializationBinder : DefaultSerializationBinder
        {
            private static readonly Assembly[] AllowedAssemblies =
            {
                typeof(StoreProvider).Assembly,
                typeof(SnapProject).Assembly,
                typeof(CalculationParameters).Assembly,
                typeof(DataContainerSnap).Assembly
            };

            /// <summary>
            /// Every type name read from the JSON passes through here, and a rejected type throws.
            /// The load methods catch that exception, log it and return null.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = base.BindToType(assemblyName, typeName);
                if (!IsAllowed(type))
                    throw new JsonSerializationException("Type is not allowed in project data: " + typeName);
                return type;
            }

            /// <summary>
            /// Arrays are judged by their element type. Generic types need an allowed definition
            /// (listed assembly, Nullable&lt;&gt; or a standard collection namespace) and every
            /// type argument allowed too, so List&lt;SnapProject&gt; passes but List&lt;Uri&gt;
            /// fails on Uri. Other types pass only when they come from a listed assembly.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
                    return true;
                if (type.IsGenericType)
                {
                    var definition = type.GetGenericTypeDefinition();
                    if (Array.IndexOf(AllowedAssemblies, definition.Assembly) < 0
                        && definition != typeof(Nullable<>)
                        && definition.Namespace != "System.Collections.Generic"
                        && definition.Namespace != "System.Collections.ObjectModel")
                        return false;
                    foreach (var argument in type.GetGenericArguments())
                    {
                        if (!IsAllowed(argument))
                            return false;
                    }
                    return true;
                }
                return Array.IndexOf(AllowedAssemblies, type.Assembly) >= 0;
            }
        }

        private readonly ILoggingService _loggingService;
        private string _filePathCalculations = null;
        private string _filePathProject = null;


        /// <summary>
        /// Creates the calculations file if it is absent, so it exists before the first load or
        /// save.
        /// </summary>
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

        /// <summary>
        /// Clears the remembered project path, so the next SaveProject writes only when it is given
        /// a path.
        /// </summary>
        public void ResetProjectFilePath(string filePath) => _filePathProject = null;

        /// <summary>
        /// With no path configured this does nothing; serialize and write errors are only logged,
        /// not passed on.
        /// </summary>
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

        /// <summary>
        /// Returns null when there is no path, no file, or the read or deserialization fails, so
        /// the caller keeps its current inputs.
        /// </summary>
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
                // The comparison is ordinal, character by character, so "1.0" sorts below "1.1"
                // and goes to migration. A null version also sorts below, and without a delegate
                // the result is null.
                if (String.Compare(dataVersion, "1.1", StringComparison.Ordinal) < 0)
                    return onHaveToMigrate != null ? onHaveToMigrate.Invoke(dataVersion, jsonStr, projectJsonSerializerSettings) : null;

                // Only the contained Project is returned; the container's other fields are
                // dropped.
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
                // An empty path keeps the path remembered from an earlier save.
                if (!String.IsNullOrWhiteSpace(filePath))
                    _filePathProject = filePath;

                // Updated is set on the caller's project even when no file ends up written.
                project.Updated = DateTime.Now;

                DataContainerSnap dataContainerSnap = new DataContainerSnap();
                dataContainerSnap.DataVersion = "1.1";
                dataContainerSnap.SaveDateTime = DateTime.Now;
                dataContainerSnap.Project = project;
                dataContainerSnap.FilePath = _filePathProject;
                var jsonStr = JsonConvert.SerializeObject(dataContainerSnap, projectJsonSerializerSettings);

                // With no path remembered or given, the JSON is built but not written, and no
                // error is raised.
                if (!String.IsNullOrWhiteSpace(_filePathProject)) 
                {
                    File.WriteAllText(_filePathProject, jsonStr);
                }
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
                // The caller must learn that the project was not saved.
                throw;
            }
        }
    }
}
