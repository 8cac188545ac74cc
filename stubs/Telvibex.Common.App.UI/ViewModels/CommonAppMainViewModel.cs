/*
 * Stand-in for the maker's main view view model base (Telvibex.Common.App.UI.ViewModels): display
 * scale, copyright text and the help commands.
 */
using System;
using System.Windows.Input;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismServices;

namespace Telvibex.Common.App.UI.ViewModels
{
    public abstract partial class CommonAppMainViewModel : BaseViewmodel, IDisposable
    {
        protected readonly ILoggingService _loggingService;
        private string _copyRightText;
        private double _scale = 1;
        private ICommand _cmdLocalHelp;
        private ICommand _cmdLocalHelpHandelsProdukteDb;

        protected CommonAppMainViewModel()
        {
            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
        }

        public string CopyRightText
        {
            get => _copyRightText;
            set => SetField(ref _copyRightText, value);
        }

        /// <summary>Display scale of the main view (1 = 100 %).</summary>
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

        public ICommand CmdLocalHelp => _cmdLocalHelp ??= new RelayCommand(CmdLocalHelp_Execute);

        public ICommand CmdLocalHelpHandelsProdukteDb => _cmdLocalHelpHandelsProdukteDb ??= new RelayCommand(CmdLocalHelpHandelsProdukteDb_Execute);

        /// <summary>Nothing of the main view shows the software name or the licence state.</summary>
        public void Init(string softwareName, bool licenseActivated)
        {
        }

        protected abstract void CmdLocalHelp_Execute(object obj);

        protected abstract void CmdLocalHelpHandelsProdukteDb_Execute(object obj);

        public virtual void Dispose()
        {
        }
    }
}
