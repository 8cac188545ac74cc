/*
 * Stand-in for the maker's updates provider (Telvibex.Common.App.Interaction.Provider). There is no
 * update server: every check finds no update, so no download starts and OnUpdateInstalled (which
 * asks for a new application start) is never raised.
 */
using System;

namespace Telvibex.Common.App.Interaction.Provider
{
    public partial class UpdatesProvider
    {
        public UpdatesProvider(string softwareName)
        {
            SoftwareName = softwareName;
        }

        /// <summary>Raised after an update was installed; true when the application has to start anew.</summary>
        public event Action<bool> OnUpdateInstalled;

        public string SoftwareName { get; }

        public InteractorAppIndepend.EReturn CheckForUpdate(Version currentVersion)
        {
            return InteractorAppIndepend.EReturn.NoUpdateAvailable;
        }

        /// <summary>Downloads and installs an available update; without an update server there is none.</summary>
        public bool StartDownload(Version currentVersion)
        {
            if (CheckForUpdate(currentVersion) != InteractorAppIndepend.EReturn.UpdateAvailable)
                return false;
            OnUpdateInstalled?.Invoke(true);
            return true;
        }
    }
}
