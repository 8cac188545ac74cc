/*
 * Upgrades the JSON text of a snap-fit project to DataContainerSnap. Migrate parses the text into
 * a dynamic JObject. For the 1.0 to 1.1 step only, it also deserializes the same text with the
 * caller's settings, then patches the material combination from raw fields of the parsed tree. Any
 * other version pair returns null, which callers must handle.
 */
using Telvibex.Common.Language.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static VelvaTra.Snap.Domain.Definitions;

namespace Telvibex.VelvaTra.Project
{
    public class SnapProjectMigration
    {
        public static DataContainerSnap Migrate(string oldVersion, string datacontainerVersion, string fileContent, JsonSerializerSettings jsonSerializerSettings)
        {
            // Parsing happens before the version check, so invalid JSON throws even for
            // unsupported version pairs.
            dynamic jsonObj = JObject.Parse(fileContent);

            if (oldVersion == "1.0" && datacontainerVersion == "1.1")
            {
                return Migration10To11(jsonObj, fileContent, jsonSerializerSettings);
            }

            return null;
        }

        private static DataContainerSnap Migration10To11(dynamic jsonObj, string content, JsonSerializerSettings jsonSerializerSettings)
        {
            // The rest of the project comes from normal deserialization. The old material fields
            // are read from the raw tree below, not from ret.
            DataContainerSnap ret = JsonConvert.DeserializeObject<DataContainerSnap>(content, jsonSerializerSettings);

            ETypeOfWerkstoffKombination? werkstoffKombination = (ETypeOfWerkstoffKombination?)jsonObj["Project"]["FederElement"]["TypeOfWerkstoffKombination"];

            string werkstoff1 = (string)jsonObj["Project"]["FederElement"]["FormmasseBezeichnung1"];
            string werkstoff2 = (string)jsonObj["Project"]["FederElement"]["FormmasseBezeichnung2"];

            // A combination that is null or matches none of the three branches leaves ret exactly
            // as it was deserialized.
            if (werkstoffKombination == ETypeOfWerkstoffKombination.GleicheKunststoffe)
            {
                // Migration for Kunststoff + Kunststoff
                ret.Project.FederElement.WerkstoffKombination.UpdateDataItem1AsKunststoff(werkstoff1);
                // Both sides get the first material, so FormmasseBezeichnung2 is ignored for this
                // combination.
                ret.Project.FederElement.WerkstoffKombination.Werkstoff2 = ret.Project.FederElement.WerkstoffKombination.Werkstoff1AsKunststoff;
            }
            else if (werkstoffKombination == ETypeOfWerkstoffKombination.KunststoffMetall)
            {
                // Migration for Kunststoff + Metall
                ret.Project.FederElement.WerkstoffKombination.UpdateDataItem1AsKunststoff(werkstoff1);

                if (string.IsNullOrWhiteSpace(werkstoff2))
                {
                    // A blank second name is replaced by a localized placeholder in square
                    // brackets, so UpdateDataItem2 never receives an empty name.
                    werkstoff2 = $"[{Resources.Metall}]";
                }

                ret.Project.FederElement.WerkstoffKombination.UpdateDataItem2(werkstoffKombination, werkstoff2);
            }
            else if (werkstoffKombination == ETypeOfWerkstoffKombination.UnterschiedlicheKunststoffe)
            {
                // Migration for two different plastics
                ret.Project.FederElement.WerkstoffKombination.UpdateDataItem1AsKunststoff(werkstoff1);

                if (string.IsNullOrWhiteSpace(werkstoff2))
                {
                    werkstoff2 = $"[{Resources.Kunststoff}]";
                }

                ret.Project.FederElement.WerkstoffKombination.UpdateDataItem2(werkstoffKombination, werkstoff2);
            }

            return ret;
        }
    }
}
