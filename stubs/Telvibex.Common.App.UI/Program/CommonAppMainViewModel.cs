/*
 * Stand-in for the maker's main view model base (Telvibex.Common.App.UI.ViewModels): software
 * name, licence state, copyright text, the view's scale and the help commands.
 */
using System;
using System.Windows.Input;
using Telvibex.Common.Wpf.Applications.Provider;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismServices;

namespace Telvibex.Common.App.UI.ViewModels
{
    public partial class CommonAppMainViewModel : BaseViewmodel, IDisposable
    {
        protected readonly ILoggingService _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
        private ICommand _cmdLocalHelp;
        private ICommand _cmdLocalHelpHandelsProdukteDb;
        private string _copyRightText;
        private double _scale = 1;
        private bool _licenseActivated;

        public string SoftwareName { get; private set; }

        public bool LicenseActivated
        {
            get => _licenseActivated;
            private set => SetField(ref _licenseActivated, value);
        }

        public string CopyRightText
        {
            get => _copyRightText;
            set => SetField(ref _copyRightText, value);
        }

        /// <summary>Scale factor of the main view (1 = 100 %).</summary>
        public double Scale
        {
            get => _scale;
            set => SetField(ref _scale, value);
        }

#if DEBUG
        public bool IsDebugConfiguration => true;
#else
        public bool IsDebugConfiguration => false;
#endif

        public ICommand CmdLocalHelp => _cmdLocalHelp ?? (_cmdLocalHelp = new RelayCommand(CmdLocalHelp_Execute));

        public ICommand CmdLocalHelpHandelsProdukteDb => _cmdLocalHelpHandelsProdukteDb ?? (_cmdLocalHelpHandelsProdukteDb = new RelayCommand(CmdLocalHelpHandelsProdukteDb_Execute));

        public void Init(string softwareName, bool licenseActivated)
        {
            SoftwareName = softwareName;
            LicenseActivated = licenseActivated;
        }

        public virtual void Dispose()
        {
        }

        protected virtual void CmdLocalHelp_Execute(object obj)
        {
            HtmlHelpProvider.Instance.ShowHelp();
        }

        protected virtual void CmdLocalHelpHandelsProdukteDb_Execute(object obj)
        {
            HtmlHelpProvider.Instance.ShowHelp();
        }
    }
}
