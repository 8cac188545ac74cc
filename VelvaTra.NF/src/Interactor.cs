/*
 * Adapts the shared app-independent interactor to this program. The constructor hands every
 * argument unchanged to the base. The settings check adds one exact comparison before it defers to
 * the base, and window initialization does nothing. Program builds a single instance before the
 * main window exists and calls Init later, during Initialization.
 */
namespace VelvaTra.NF
{
    #region using

    using System;
    using System.Windows;
    using Telvibex.Common.App.Interaction;
    using Telvibex.Common.App.Interaction.Provider;
    using Telvibex.Common.App.Settings;
    using Telvibex.Common.Wpf.Applications.Provider;

    #endregion

    /// <summary>
    /// InteractorAppIndepend
    /// </summary>
    public class Interactor : InteractorAppIndepend
    {
        #region construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="Interactor"/> class.
        /// </summary>
        /// <param name="softwareName">Name of the software.</param>
        /// <param name="version">The version.</param>
        /// <param name="drowSsap">A secret passed on to the base interactor.</param>
        /// <param name="restFulBaseUrl">An URL to the backend-API.</param>
        /// <param name="serviceConnectionWatchProvider">Provider class for checking the connection to the network services on a time basis.</param>
        /// <param name="demoVersionProvider">Provider class for checking if the demo limits are obeyed.</param>
        /// <param name="updatesProvider">Provider class for downloading updates.</param>
        public Interactor(string softwareName, Version version, string drowSsap, string restFulBaseUrl, ServiceConnectionWatchProvider serviceConnectionWatchProvider, SoftwareVersionProviderBase demoVersionProvider, UpdatesProvider updatesProvider)
            : base(softwareName, version, drowSsap, restFulBaseUrl, serviceConnectionWatchProvider, demoVersionProvider, updatesProvider)
        {
        }

        #endregion

        #region methods

        /// <summary>
        /// all properties settings against appUserSettings
        /// </summary>
        /// <param name="encryptStringOfFile"></param>
        /// <param name="failedInfo"></param>
        /// <returns>false, if the stored app user settings differ from the file;
        /// otherwise the result of the base check.</returns>
        public override bool? CheckAgainstPropertiesSettings(string encryptStringOfFile, out string failedInfo)
        {
            // failedInfo is cleared first so that the early false return still assigns the out
            // parameter; the base call below may overwrite it.
            failedInfo = null;

            // The string != operator compares ordinally, so any difference, even in case or
            // whitespace, rejects the file without asking the base.
            if (UserSettingsProvider.GetValue("AppUserSettings") != encryptStringOfFile)
            {
                return false;
            }

            // Only a file string equal to the stored AppUserSettings value reaches the base check,
            // and that check decides the final true, false or null.
            return base.CheckAgainstPropertiesSettings(encryptStringOfFile, out failedInfo);
        }

        /// <summary>
        /// No per-window setup is needed here, so the call made from Program's Initialization
        /// returns at once.
        /// </summary>
        public override void Init(Window ui)
        {
            return;
        }

        #endregion methods
    } // end of class
} // end of namespace
