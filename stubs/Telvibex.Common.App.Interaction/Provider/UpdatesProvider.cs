/*
 * Stand-in for the maker's updates provider (Telvibex.Common.App.Interaction.Provider). There is no
 * update server: every check finds no update, so no download starts.
 */
using System;

namespace Telvibex.Common.App.Interaction.Provider
{
    public partial class UpdatesProvider
    {
        public UpdatesProvider(string softwareName)
        {
        }

        public InteractorAppIndepend.EReturn CheckForUpdate(Version currentVersion)
        {
            return InteractorAppIndepend.EReturn.NoUpdateAvailable;
        }

        /// <summary>Downloads and installs an available update; without an update server there is none.</summary>
        public bool StartDownload(Version currentVersion)
        {
            return false;
        }
    }
}
