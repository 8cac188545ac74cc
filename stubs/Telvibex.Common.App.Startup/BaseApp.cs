/*
 * Stand-in for the maker's application base (Telvibex.Common.App.Startup): the WPF application
 * class of the programs, which also locates the local help file of a program and language.
 */
using System;
using System.IO;
using System.Windows;
using Telvibex.LoggingService;

namespace Telvibex.Common.App.Startup
{
    public partial class BaseApp : Application
    {
        /// <summary>
        /// The help file of the program in the given language ("de-DE" gives "de"):
        /// Help\<name>_<language>.chm beside the program; a missing file is logged.
        /// </summary>
        public static string GetlocalHelpFilePath(ILoggingService loggingService, string name, string language)
        {
            string languageCode = string.IsNullOrEmpty(language) || language.Length < 2 ? "de" : language.Substring(0, 2).ToLowerInvariant();
            string helpFilePath = Path.Combine(AppContext.BaseDirectory, "Help", name + "_" + languageCode + ".chm");
            if (!File.Exists(helpFilePath))
                loggingService?.WarnFormat(typeof(BaseApp), "GetlocalHelpFilePath: {0} not found", helpFilePath);
            return helpFilePath;
        }
    }
}
