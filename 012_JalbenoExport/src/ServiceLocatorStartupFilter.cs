using System;
using System.Collections.Generic;
using CommonServiceLocator;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace Jalbeno.Export
{
    /// <summary>
    /// Lets the legacy code that resolves through the service locator (Jalbeno.Core.InversionOfControl.Dependency, e.g.
    /// the ExportTask that the export job runs) reach the program's services: the current request's, outside a
    /// request (a background job) the application's. A key names a keyed service.
    /// </summary>
    public class ServiceLocatorStartupFilter : IStartupFilter
    {
        private readonly IHttpContextAccessor m_accessor;

        public ServiceLocatorStartupFilter(IHttpContextAccessor accessor)
        {
            m_accessor = accessor;
        }

        public Action<IApplicationBuilder> Configure(Action<IApplicationBuilder> next) => app =>
        {
            var locator = new ServiceProviderLocator(() => m_accessor.HttpContext?.RequestServices ?? app.ApplicationServices);
            ServiceLocator.SetLocatorProvider(() => locator);
            next(app);
        };

        private sealed class ServiceProviderLocator : ServiceLocatorImplBase
        {
            private readonly Func<IServiceProvider> m_services;

            public ServiceProviderLocator(Func<IServiceProvider> services)
            {
                m_services = services;
            }

            protected override object DoGetInstance(Type serviceType, string key)
                => key == null ? m_services().GetRequiredService(serviceType) : m_services().GetRequiredKeyedService(serviceType, key);

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
                => m_services().GetServices(serviceType);
        }
    }
}
