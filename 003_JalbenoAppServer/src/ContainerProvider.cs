/*
 * Adapts the framework's IContainerProvider to Microsoft's IServiceProvider. Plain lookups go to
 * GetRequiredService and lookups by name go to GetRequiredKeyedService, both of which throw when
 * nothing is registered. The overloads that take constructor parameters always throw
 * NotSupportedException.
 */
using Microsoft.Extensions.DependencyInjection;
using Jalbeno.Framework.Composite.Ioc;

namespace Jalbeno.AppServer;

public class ContainerProvider : IContainerProvider {
    private readonly IServiceProvider m_containerProvider;

    public ContainerProvider(IServiceProvider provider) {
        m_containerProvider = provider;
    }

    public object Resolve(Type type) {
        return m_containerProvider.GetRequiredService(type);
    }

    public object Resolve(Type type, params (Type, object)[] parameters) {
        throw new NotSupportedException();
    }

    public object Resolve(Type type, string name) {
        return m_containerProvider.GetRequiredKeyedService(type, name);
    }

    public object Resolve(Type type, string name, params (Type, object)[] parameters) {
        throw new NotSupportedException();
    }
}
