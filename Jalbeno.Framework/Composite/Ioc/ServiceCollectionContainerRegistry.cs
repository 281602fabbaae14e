using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;

namespace Jalbeno.Framework.Composite.Ioc
{
    /// <summary>
    /// Lets a module register its types into the program's service collection: a named registration is added
    /// both as one of the services of its type (so all of them come together as IEnumerable) and keyed by its name.
    /// </summary>
    public class ServiceCollectionContainerRegistry : IContainerRegistry
    {
        private readonly IServiceCollection m_services;

        public ServiceCollectionContainerRegistry(IServiceCollection services)
        {
            m_services = services;
        }

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            m_services.AddSingleton(type, instance);
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            m_services.AddSingleton(from, to);
            return this;
        }

        public IContainerRegistry Register(Type from, Type to)
        {
            m_services.AddTransient(from, to);
            return this;
        }

        public IContainerRegistry Register(Type from, Type to, string name)
        {
            m_services.AddTransient(from, to);
            m_services.AddKeyedTransient(from, name, to);
            return this;
        }

        public bool IsRegistered(Type type) => m_services.Any(d => d.ServiceType == type && !d.IsKeyedService);
    }
}
