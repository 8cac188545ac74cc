/*
 * Prism event type whose IntermittBelastungsZyklus payload, given to Publish, reaches every
 * subscriber.
 */
using VelvaTra.Tank.Domain.BelastungData;
using Prism.Events;

namespace VelvaTra.Tank.Prism
{
    public class IntermittZyklusDataChangedEvent : PubSubEvent<IntermittBelastungsZyklus>
    {
    }
}
