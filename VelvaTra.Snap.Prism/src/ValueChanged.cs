/*
 * Declares Prism pub-sub event types; each generic argument is the payload passed from publisher
 * to subscribers, and the non-generic IsotropieChangedEvent sends no payload.
 */
using VelvaTra.Snap.Domain.DataExchange;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using Prism.Events;

namespace VelvaTra.Snap.Prism
{
    public class ProjectDataUpdated : PubSubEvent<Dex_ProjectDataUpdated> { }

    /// <summary>
    /// The payload is typed as object, so subscribers receive it untyped.
    /// </summary>
    public class ResetDataWeilDemoVersionEvent : PubSubEvent<object> { }

    public class IsotropieChangedEvent : PubSubEvent { }

    public class WstKombinationChangedEvent : PubSubEvent<ETypeOfWerkstoffKombination> { }

    public class WstBezeichnungChangedEvent : PubSubEvent<WerkstoffBase> { }

    public class ResultsUpdateEvent : PubSubEvent<Dex_Project2Results> { }

}
