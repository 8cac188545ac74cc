/*
 * Stand-in for the maker's application-wide Prism events: the licence result (published once at
 * start; this port has no licence, so FullVersion is always false) and the software-usage event.
 */
using Prism.Events;

namespace Telvibex.PrismEvents
{
    /// <summary>Result of the licence check; FullVersion false means demo mode.</summary>
    public partial class LicenseCheckedPayload
    {
        public bool? FullVersion { get; set; }
    }

    public partial class LicenseCheckedEvent : PubSubEvent<LicenseCheckedPayload>
    {
    }

    public partial class PayloadSoftwareUsing
    {
    }

    public partial class SoftwareUsingEvent : PubSubEvent<PayloadSoftwareUsing>
    {
    }
}

namespace Telvibex.PrismEvents
{
    /// <summary>The user changed the display scale of the main view (1 = 100 %).</summary>
    public partial class ScaleFactorChangedEvent : PubSubEvent<double>
    {
    }
}
