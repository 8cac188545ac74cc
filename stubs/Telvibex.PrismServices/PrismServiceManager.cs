/*
 * Stand-in for the maker's PrismServiceManager: one process-wide container in which the program
 * registers its services and from which every part resolves them. Like Prism's own application
 * base it comes with the event aggregator registered.
 */
using Prism.Events;
using Prism.Ioc;

namespace Telvibex.PrismServices
{
    public partial class PrismServiceManager
    {
        public static PrismServiceManager Instance { get; } = new PrismServiceManager();

        public ContainerRegistry Container { get; } = new ContainerRegistry();

        private PrismServiceManager()
        {
            Container.RegisterInstance(typeof(IEventAggregator), new EventAggregator());
        }

        public void RegisterInstance<T>(T instance) => Container.RegisterInstance(typeof(T), instance);

        public T Resolve<T>() => (T)Container.Resolve(typeof(T));
    }
}
