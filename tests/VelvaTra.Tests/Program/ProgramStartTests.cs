/*
 * Checks what the program sets up at start: the bootstrapper's registrations in the shared Prism
 * container, the interactor's comparison of a licence string against the stored one, and the
 * settings view model reading folders and writing the logging flag on accept. Tests that need
 * settings first call InitSettings, which points the settings provider at a new folder filled with
 * only the given entries.
 */
using System;
using System.IO;
using Telvibex.Common.App.DataExchange;
using Telvibex.Common.App.Settings;
using Telvibex.PrismServices;
using VelvaTra.DataService;
using VelvaTra.NF;
using VelvaTra.NF.Provider;
using VelvaTra.NF.ViewModels;
using Xunit;

namespace VelvaTra.Tests.Program
{
    public class ProgramStartTests
    {
        private static void InitSettings(params UserSetting[] settings)
        {
            // A new GUID folder per call keeps each test from reading settings files that another
            // test wrote.
            string folder = Path.Combine(Path.GetTempPath(), "VelvaTra.Tests.Program", Guid.NewGuid().ToString("N"));
            // The minimum defaults are set before Init, so keys that the test does not pass still
            // have a value.
            UserSettingsProvider.SetMinimumDefaultSettings();
            UserSettingsProvider.Init(folder, "VelvaTra", true, settings);
        }

        [Fact]
        public void BootstrapperRegistersTheDataServiceAndTheVersionProviders()
        {
            // Run fills the process-wide PrismServiceManager.Instance, which the asserts then
            // resolve from.
            new Bootstrapper().Run();

            Assert.NotNull(PrismServiceManager.Instance.Resolve<DataServiceVelvaTra>());
            Assert.NotNull(PrismServiceManager.Instance.Resolve<VelvaTra.Snap.Ui.Provider.SnapDemoVersionProvider>());
            Assert.NotNull(PrismServiceManager.Instance.Resolve<VelvaTra.Tank.Ui.Shared.TankDemoVersionProvider>());
        }

        [Theory]
        [InlineData("gespeichert", "anders", false)]
        [InlineData("gespeichert", "gespeichert", null)]
        public void InteractorRefusesALicenceStringThatDiffersFromTheStoredOne(string stored, string ofFile, bool? expected)
        {
            InitSettings(new UserSetting { Key = "AppUserSettings", Type = typeof(string), Value = stored });
            // Only the version provider is a real object here. The other arguments are fixed
            // values or null, and CheckAgainstPropertiesSettings does not need them for this
            // comparison.
            var interactor = new Interactor("VelvaTra", new Version(1, 0), "x", "http://127.0.0.1:5080/", null, new SoftwareVersionProvider(), null);

            // A differing string gives false. An equal one gives null, not true, and the test
            // expects exactly that.
            Assert.Equal(expected, interactor.CheckAgainstPropertiesSettings(ofFile, out _));
        }

        [Fact]
        public void SettingsViewModelLoadsBothFoldersAndStoresTheLoggingFlagOnAccept()
        {
            // The bool setting is stored as the string "false", and the accept below must turn it
            // into true.
            InitSettings(new UserSetting { Key = "Folder.EigeneKunststoffe", Type = typeof(string), Value = "/a" },
                new UserSetting { Key = "Folder.ProjectFile", Type = typeof(string), Value = "/b" },
                new UserSetting { Key = "Logging.ResetResultsBefore", Type = typeof(bool), Value = "false" });
            var window = new FakeWindow();
            var viewModel = new SettingsViewModel(window);

            // The flag is changed before the accept, so the later read of the provider shows that
            // accepting wrote it back.
            viewModel.LoggingResultsResetBefore = true;
            viewModel.CmdAccept.Execute(null);

            Assert.Equal("/a", viewModel.AblageVerzeichnisEigeneKunststoffe);
            Assert.Equal("/b", viewModel.AblageVerzeichnisProjectFiles);
            // Accepting closes the window with dialog result true, which FakeWindow records.
            Assert.True(window.Result);
            Assert.True(UserSettingsProvider.GetValue<bool>("Logging.ResetResultsBefore"));
        }

        /// <summary>
        /// Records the dialog result that the view model hands to Close, so the test can read it
        /// without a real window.
        /// </summary>
        private class FakeWindow : Telvibex.Common.Wpf.Interfaces.IWinHandling
        {
            public bool? Result { get; private set; }

            public void Close(bool? dialogResult) => Result = dialogResult;
        }
    }
}
