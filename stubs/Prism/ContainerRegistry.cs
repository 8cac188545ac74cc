/*
 * Stand-in for Prism's container abstraction (Prism.Ioc): a registry of singleton instances and
 * types, resolved by type.
 */
using System;
using System.Collections.Generic;

namespace Prism.Ioc
{
    public partial interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);
        IContainerRegistry RegisterSingleton(Type from, Type to);
        object Resolve(Type type);
    }

    public partial class ContainerRegistry : IContainerRegistry
    {
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();
        private readonly Dictionary<Type, Type> _types = new Dictionary<Type, Type>();

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            lock (_instances) _instances[type] = instance;
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            lock (_instances) _types[from] = to;
            return this;
        }

        public object Resolve(Type type)
        {
            lock (_instances)
            {
                if (_instances.TryGetValue(type, out var instance)) return instance;
                if (_types.TryGetValue(type, out var to))
                {
                    instance = Activator.CreateInstance(to);
                    _instances[type] = instance;
                    return instance;
                }
                return null;
            }
        }
    }
}
