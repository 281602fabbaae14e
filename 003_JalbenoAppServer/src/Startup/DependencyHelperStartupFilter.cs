using CommonServiceLocator;
using Jalbeno.Framework.C5;

namespace Jalbeno.AppServer.Startup;

/// <summary>
/// Hands the program's services to the legacy code that resolves through <see cref="DependencyHelper"/>
/// (016's print builders) or the common service locator (Jalbeno.Core.InversionOfControl.Dependency, e.g. the
/// ExportTask that the export job runs): the current request's services, outside a request (a background job) the
/// application's. A key names a keyed service.
/// </summary>
public class DependencyHelperStartupFilter : IStartupFilter, IServiceProvider
{
    private readonly IHttpContextAccessor _accessor;
    private IServiceProvider? _applicationServices;

    public DependencyHelperStartupFilter(IHttpContextAccessor accessor) => _accessor = accessor;

    public Action<IApplicationBuilder> Configure(Action<IApplicationBuilder> next) => app =>
    {
        _applicationServices = app.ApplicationServices;
        DependencyHelper.ContainerProvider = new ContainerProvider(this);
        var locator = new ServiceProviderLocator(this);
        ServiceLocator.SetLocatorProvider(() => locator);
        next(app);
    };

    public object? GetService(Type serviceType) => Services.GetService(serviceType);

    private IServiceProvider Services => _accessor.HttpContext?.RequestServices ?? _applicationServices!;

    private sealed class ServiceProviderLocator(DependencyHelperStartupFilter filter) : ServiceLocatorImplBase
    {
        protected override object DoGetInstance(Type serviceType, string key) => key == null
            ? filter.Services.GetRequiredService(serviceType)
            : filter.Services.GetRequiredKeyedService(serviceType, key);

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => filter.Services.GetServices(serviceType);
    }
}
