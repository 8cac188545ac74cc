/*
 * Stand-in for Prism's container abstraction (Prism.Ioc): a registry of instances, resolved by
 * type.
 */
using System;
using System.Collections.Generic;

namespace Prism.Ioc
{
    public partial interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);
        object Resolve(Type type);
    }

    public partial class ContainerRegistry : IContainerRegistry
    {
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            lock (_instances) _instances[type] = instance;
            return this;
        }

        public object Resolve(Type type)
        {
            // Unregistered types give null here; Prism's containers throw or construct them
            // instead.
            lock (_instances) return _instances.TryGetValue(type, out var instance) ? instance : null;
        }
    }
}
