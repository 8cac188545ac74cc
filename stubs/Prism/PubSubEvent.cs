/*
 * Stand-in for Prism's event aggregator (Prism.Events): events are delivered synchronously to
 * every live subscriber, in the order they subscribed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public partial class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType();
                    _events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }

    public partial class SubscriptionToken
    {
    }

    public abstract partial class EventBase
    {
        private readonly List<KeyValuePair<SubscriptionToken, Delegate>> _subscriptions = new List<KeyValuePair<SubscriptionToken, Delegate>>();

        protected SubscriptionToken InternalSubscribe(Delegate action)
        {
            var token = new SubscriptionToken();
            // Keeps each delegate alive and offers no unsubscribe, whereas Prism holds weak
            // references by default.
            lock (_subscriptions) _subscriptions.Add(new KeyValuePair<SubscriptionToken, Delegate>(token, action));
            return token;
        }

        protected IEnumerable<Delegate> Subscribers()
        {
            lock (_subscriptions) return _subscriptions.Select(s => s.Value).ToList();
        }
    }

    public partial class PubSubEvent : EventBase
    {
        /// <summary>
        /// Prism's overloads with thread option, reference flag and filter are absent here.
        /// </summary>
        public SubscriptionToken Subscribe(Action action) => InternalSubscribe(action);

        public void Publish()
        {
            foreach (Action a in Subscribers()) a();
        }
    }

    public partial class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action) => InternalSubscribe(action);

        public void Publish(TPayload payload)
        {
            foreach (Action<TPayload> a in Subscribers()) a(payload);
        }
    }
}
