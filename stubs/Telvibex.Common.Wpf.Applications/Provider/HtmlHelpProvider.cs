/*
 * Stand-in for the maker's help provider (Telvibex.Common.Wpf.Applications.Provider): opens the
 * program's HTML help file with the system's default viewer; a missing file is named to the user.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace Telvibex.Common.Wpf.Applications.Provider
{
    public partial class HtmlHelpProvider
    {
        public static HtmlHelpProvider Instance { get; } = new HtmlHelpProvider();

        /// <summary>The help file shown when no other file is given.</summary>
        public string HelpFilePath { get; set; }

        /// <summary>
        /// Opens the given help file, or HelpFilePath; returns false when there is none, telling the
        /// user which file is missing.
        /// </summary>
        public bool ShowHelp(string helpFilePath = null)
        {
            var path = helpFilePath ?? HelpFilePath;
            if (string.IsNullOrEmpty(path)) return false;
            if (!File.Exists(path))
            {
                MessageBox.Show("Die Hilfedatei wurde nicht gefunden:\n" + path, "Hilfe", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            return true;
        }
    }
}
