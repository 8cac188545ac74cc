/*
 * Stand-in for the maker's program-independent interactor (Telvibex.Common.App.Interaction): joins
 * the licence, update, version and connection providers for the program start. The licence always
 * refuses (the demo version stays), no update is found, and the Telvibex service is asked at the
 * configured address, where none runs.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Windows;
using Telvibex.Common.App.DataExchange;
using Telvibex.Common.App.Interaction.Provider;
using Telvibex.Common.App.Settings;
using Telvibex.LoggingService;
using Telvibex.PrismServices;

namespace Telvibex.Common.App.Interaction
{
    public partial class InteractorAppIndepend : IDisposable
    {
        private readonly string _drowSsap;
        private readonly ServiceConnectionWatchProvider _serviceConnectionWatchProvider;
        private readonly SoftwareVersionProviderBase _demoVersionProvider;
        private readonly UpdatesProvider _updatesProvider;

        public InteractorAppIndepend(string softwareName, Version version, string drowSsap, string restFulBaseUrl,
            ServiceConnectionWatchProvider serviceConnectionWatchProvider, SoftwareVersionProviderBase demoVersionProvider, UpdatesProvider updatesProvider)
        {
            SoftwareName = softwareName;
            Version = version;
            _drowSsap = drowSsap;
            RestFulBaseUrl = restFulBaseUrl;
            _serviceConnectionWatchProvider = serviceConnectionWatchProvider;
            _demoVersionProvider = demoVersionProvider;
            _updatesProvider = updatesProvider;
        }

        public enum EReturn
        {
            NoUpdateAvailable,
            UpdateAvailable,
            Error
        }

        public string SoftwareName { get; }

        public Version Version { get; }

        public string RestFulBaseUrl { get; }

        private static ILoggingService Log => PrismServiceManager.Instance.Resolve<ILoggingService>();

        public virtual void Init(Window ui)
        {
        }

        /// <summary>Starts the connection watch and the licence check; the licence is refused, so the demo version stays.</summary>
        public void Start(out LicenseProvider licenseProvider)
        {
            licenseProvider = new LicenseProvider(SoftwareName);
            if (_demoVersionProvider != null)
                _demoVersionProvider.IsDemoVersion = licenseProvider.FullVersion != true;
            _serviceConnectionWatchProvider?.Start();
        }

        public EReturn CheckSoftwareUpdateAvailability()
        {
            return _updatesProvider?.CheckForUpdate(Version) ?? EReturn.Error;
        }

        public ProxySettings GetSavedProxySettingsIfExists()
        {
            string address = UserSettingsProvider.GetValue("Proxy.Address");
            if (string.IsNullOrEmpty(address))
                return null;
            return new ProxySettings { Address = address };
        }

        /// <summary>
        /// Asks the service at RestFulBaseUrl (through the saved proxy, if any); it is available when
        /// it answers. No Telvibex service runs at the configured address, so it is reported unavailable.
        /// </summary>
        public void CheckServiceConnection(ProxySettings proxySettings, out bool connectionIsAvailable)
        {
            try
            {
                var handler = new HttpClientHandler();
                if (!string.IsNullOrEmpty(proxySettings?.Address))
                    handler.Proxy = new WebProxy(proxySettings.Address);
                using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(5) })
                    connectionIsAvailable = client.GetAsync(RestFulBaseUrl).GetAwaiter().GetResult() != null;
            }
            catch (Exception)
            {
                connectionIsAvailable = false;
            }
            Log?.InfoFormat(GetType(), "CheckServiceConnection: service {0} {1} (proxy: {2})", RestFulBaseUrl, connectionIsAvailable ? "available" : "unavailable", proxySettings?.Address ?? "none");
        }

        /// <summary>
        /// Checks the licence string of the licence file. Without the licence service no licence can be
        /// verified, so the answer is null (not decided) and the licence stays refused.
        /// </summary>
        public virtual bool? CheckAgainstPropertiesSettings(string encryptStringOfFile, out string failedInfo)
        {
            failedInfo = "Die Lizenz kann ohne Lizenzdienst nicht geprüft werden.";
            return null;
        }

        /// <summary>The log lines stay in the local log file: there is no service to take them.</summary>
        public bool TryToTransferTheLogLines()
        {
            Log?.InfoFormat(GetType(), "TryToTransferTheLogLines: service {0} unavailable, log lines kept locally", RestFulBaseUrl);
            return false;
        }

        public virtual void Dispose()
        {
            _serviceConnectionWatchProvider?.Stop();
        }
    }
}
