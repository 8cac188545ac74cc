/*
 * Stand-in for the maker's value logging: EventLog.PublishIt publishes a named calculation value
 * as a LoggingEvent on the event aggregator, where the developer results window collects it.
 */
using System;
using Prism.Events;
using Telvibex.PrismServices;

namespace Telvibex.EventLogging
{
    public partial class PayloadLogging
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public string Source { get; set; }

        public DateTime Time { get; set; }
    }

    public partial class LoggingEvent : PubSubEvent<PayloadLogging>
    {
    }

    public static partial class EventLog
    {
        public static void PublishIt(string name, object value, Type source) => PublishIt(name, value, source?.FullName);

        public static void PublishIt(string name, object value, string source)
        {
            PrismServiceManager.Instance.Resolve<IEventAggregator>()?.GetEvent<LoggingEvent>()
                .Publish(new PayloadLogging { Name = name, Value = value, Source = source, Time = DateTime.Now });
        }
    }
}
