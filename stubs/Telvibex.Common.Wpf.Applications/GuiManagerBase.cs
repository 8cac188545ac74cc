/*
 * Stand-in for the maker's GUI manager base: a view model with the event aggregator, the logging
 * service and the last licence result at hand.
 */
using Prism.Events;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.PrismEvents;
using Telvibex.PrismServices;

namespace Telvibex.Common.Wpf.Applications
{
    public abstract partial class GuiManagerBase : BaseViewmodel
    {
        protected IEventAggregator _eventAggregator;
        protected ILoggingService _loggingService;
        protected LicenseCheckedPayload _payloadLicenseChecked;

        protected GuiManagerBase()
        {
            _eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();
            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
        }

        public IEventAggregator EventAggregator => _eventAggregator;

        /// <summary>True until a licence result says full version.</summary>
        public bool DemoVersion => _payloadLicenseChecked?.FullVersion != true;
    }
}
