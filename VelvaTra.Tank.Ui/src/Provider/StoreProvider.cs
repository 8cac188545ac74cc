/*
 * Loads and saves a tank project as a JSON data container, remembering the file path of the last
 * successful load or any save. Loading a file whose stored data version sorts before the current
 * one hands the raw JSON to a caller-supplied migration callback instead of deserializing it. Both
 * directions share one static settings object. It embeds full type names and restricts which of
 * them may be resolved when reading.
 */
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
using Newtonsoft.Json.Serialization;

namespace VelvaTra.Tank.Ui.Provider
{
    /// <summary>
    /// Gemeinsame Schnittstelle um Datensichern und Lesen, Dateiname festlegen anzufordern
    /// </summary>
    public class StoreProvider : IDisposable
    {
        #region Private fields *******************************************************************

        /// <summary>
        /// Object references are preserved, existing objects are populated rather than replaced,
        /// and private setters are written through the contract resolver.
        /// </summary>
        private static JsonSerializerSettings projectJsonSerializerSettings = new JsonSerializerSettings()
        {
            Formatting = Formatting.Indented,
            TypeNameHandling = TypeNameHandling.All,
            ObjectCreationHandling = ObjectCreationHandling.Reuse,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ContractResolver = new PrivateSetterContractResolver(),
            SerializationBinder = new ProjectSerializationBinder()
        };

        /// <summary>
        /// Turns away any type named in the JSON that its allow rules do not accept, failing the
        /// whole deserialization.
        /// </summary>
        private sealed class ProjectSerializationBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string? assemblyName, string typeName)
            {
                // The base binder resolves the type first; the allow check runs only on that
                // result.
                var type = base.BindToType(assemblyName, typeName);
                if (!IsAllowed(type))
                    throw new JsonSerializationException("Type not permitted: " + typeName);
                return type;
            }

            /// <summary>
            /// Arrays are judged by their element type, and closed generics need every type
            /// argument allowed. Example: List&lt;TankProject&gt; passes because TankProject's
            /// assembly is allowed and List&lt;&gt; lies in System.Collections.Generic, while
            /// Dictionary&lt;string, Uri&gt; fails on Uri.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType()!);
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                {
                    foreach (var arg in type.GetGenericArguments())
                        if (!IsAllowed(arg))
                            return false;
                    type = type.GetGenericTypeDefinition();
                }
                // Nullable<> is matched here as the open definition left by the generic step
                // above.
                if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                    || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(Nullable<>))
                    return true;
                if (type.Assembly == typeof(DataContainerTank).Assembly || type.Assembly == typeof(TankProject).Assembly
                    || type.Assembly == typeof(StoreProvider).Assembly)
                    return true;
                // A type without a namespace is compared as an empty string and so matches none of
                // these.
                var ns = type.Namespace ?? string.Empty;
                return ns == "System.Collections.Generic" || ns == "System.Collections.ObjectModel"
                    || ns.StartsWith("Telvibex", StringComparison.Ordinal) || ns.StartsWith("VelvaTra", StringComparison.Ordinal);
            }
        }

        private readonly ILoggingService _loggingService;
        private string _filePathCalculations;
        /// <summary>
        /// Set by a successful load or by a save given a non-blank path; Dispose clears it.
        /// </summary>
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
            // Stays null when the path is blank or the file is missing, in which case null is
            // returned.
            dataVersion = null;

            if (string.IsNullOrWhiteSpace(filePath))
                return null;

            if (File.Exists(filePath) == false)
                return null;

            try
            {
                var jsonData = File.ReadAllText(filePath);
                dataVersion = DataContainer.GetDataVersion(jsonData);

                // A null data version sorts before any non-null string under this comparison, so a
                // file without one takes the migration path.
                if (string.Compare(dataVersion, Definitions.DATACONTAINER_VERSION, StringComparison.Ordinal) < 0)
                {
                    // The migration result is returned as is, and the file path is not remembered;
                    // without a callback the result is null.
                    return onHaveToMigrate?.Invoke(dataVersion!, jsonData, projectJsonSerializerSettings);
                }

                var dataContainerProject = JsonConvert.DeserializeObject<DataContainerTank>(jsonData, projectJsonSerializerSettings);
                // The path is kept only after deserialization succeeds.
                _filePathProject = filePath;
                return dataContainerProject!.Project;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the caller sees null, and dataVersion may
                // already be set.
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + ex.Message);
                return null;
            }
        }


        public void SaveProject(TankProject project, string filePath)
        {
            try
            {
                // A blank path keeps the previously remembered one, so the project is saved back
                // to where it came from.
                if (string.IsNullOrWhiteSpace(filePath) == false)
                {
                    _filePathProject = filePath;
                }

                project.Updated = DateTime.Now;
                var dataContainer = new DataContainerTank
                {
                    DataVersion = Definitions.DATACONTAINER_VERSION,
                    SaveDateTime = DateTime.Now,
                    Project = project,
                    FilePath = _filePathProject
                };

                var jsonData = JsonConvert.SerializeObject(dataContainer, projectJsonSerializerSettings);
                // With no remembered path the JSON is built but nothing is written, and no error
                // is raised.
                if (string.IsNullOrWhiteSpace(_filePathProject) == false)
                    File.WriteAllText(_filePathProject, jsonData);
            }
            catch (Exception ex)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + ex.Message);
                // The caller must learn that the project was not saved.
                throw;
            }
        }
        #endregion
    }
}
