/*
 * Stand-in for the maker's project management data (Telvibex.Common.Wpf.Applications.DataExchange):
 * the header data of a project file that the project management view shows and edits.
 */
using System;

namespace Telvibex.Common.Wpf.Applications.DataExchange
{
    public partial class ProjectManagementBaseData
    {
        public string Name { get; set; }

        public string Bearbeiter { get; set; }

        public string Beschreibung { get; set; }

        public string FilePath { get; set; }

        public DateTime LetzteBearbeitung { get; set; }

        public string DataVersion { get; set; }
    }
}
