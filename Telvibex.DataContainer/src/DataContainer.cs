/*
 * Gives serialized containers a shared version string and save timestamp, and reads that version
 * from any container's JSON by parsing it untyped, without knowing the concrete type.
 */
using Newtonsoft.Json;
using System;

namespace Telvibex.DataContainer
{
    public abstract class DataContainer
    {
        private String _dataVersion;

        public String DataVersion
        {
            get { return _dataVersion; }
            set { _dataVersion = value; }
        }

        public DateTime SaveDateTime { get; set; } 

        /// <summary>
        /// Extrahiert ohne Kenntnis des konkreten Typs die Datenversion aus einem Container. 
        /// </summary>
        /// <param name="serializedContainer">String, der die serialisierten Inhalte des Containers enthält</param>
        public static String GetDataVersion(String serializedContainer)
        {
            // Parsing without a target type yields a JSON token tree that can be indexed by
            // property name.
            dynamic container = JsonConvert.DeserializeObject(serializedContainer);
            if (container != null)
            {
                // A missing property yields null.
                return container["DataVersion"];
            }
            else { return null; }
        }
    }
}
