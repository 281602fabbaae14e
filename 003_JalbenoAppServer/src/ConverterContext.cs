/*
 * Exposes the application's IServiceProvider to the converter framework as IConverterContext;
 * lookups use GetRequiredService, so an unregistered service type throws instead of returning
 * null.
 */
using Microsoft.Extensions.DependencyInjection;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.AppServer;

public class ConverterContext : IConverterContext {
    private readonly IServiceProvider m_containerProvider;

    public ConverterContext(IServiceProvider provider) {
        m_containerProvider = provider;
    }

    public object GetService(Type serviceType) {
        return m_containerProvider.GetRequiredService(serviceType);
    }
}
