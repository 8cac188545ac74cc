/*
 * Stand-in for the maker's help provider (Telvibex.Common.Wpf.Applications.Provider): opens the
 * program's help file (or another given one) with the system's viewer; a missing file is reported.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace Telvibex.Common.Wpf.Applications.Provider
{
    public partial class HtmlHelpProvider
    {
        public static HtmlHelpProvider Instance { get; } = new HtmlHelpProvider();

        public string HelpFilePath { get; set; }

        public bool ShowHelp(string helpFilePath = null)
        {
            string path = helpFilePath ?? HelpFilePath;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                MessageBox.Show("Die Hilfedatei wurde nicht gefunden: " + path, "Hilfe");
                return false;
            }

            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            return true;
        }
    }
}
