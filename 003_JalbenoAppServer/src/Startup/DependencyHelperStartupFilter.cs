using CommonServiceLocator;
using Jalbeno.Framework.C5;

namespace Jalbeno.AppServer.Startup;

/// <summary>
/// Hands the program's services to the legacy code that resolves through <see cref="DependencyHelper"/>
/// (016's print builders) or the common service locator (Jalbeno.Core.InversionOfControl.Dependency, e.g. the
/// ExportTask that the export job runs): the current request's services, in a Hangfire job the job's scope (see
/// <see cref="JobActivator"/>), else the application's. A key names a keyed service.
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

    private IServiceProvider Services => _accessor.HttpContext?.RequestServices ?? s_jobServices.Value ?? _applicationServices!;

    /// <summary>The services of the background job (Hangfire) that runs on this flow, for the legacy code it calls.</summary>
    private static readonly AsyncLocal<IServiceProvider?> s_jobServices = new();

    /// <summary>Hangfire's job activator: each job in a scope of its own, which the legacy code of the job resolves from.</summary>
    public sealed class JobActivator(IServiceScopeFactory factory) : Hangfire.JobActivator
    {
        public override Hangfire.JobActivatorScope BeginScope(Hangfire.JobActivatorContext context) => new Scope(factory.CreateScope());

        private sealed class Scope : Hangfire.JobActivatorScope
        {
            private readonly IServiceScope _scope;
            public Scope(IServiceScope scope) => s_jobServices.Value = (_scope = scope).ServiceProvider;
            public override object Resolve(Type type) => ActivatorUtilities.GetServiceOrCreateInstance(_scope.ServiceProvider, type);
            public override void DisposeScope()
            {
                s_jobServices.Value = null;
                _scope.Dispose();
            }
        }
    }

    private sealed class ServiceProviderLocator(DependencyHelperStartupFilter filter) : ServiceLocatorImplBase
    {
        protected override object DoGetInstance(Type serviceType, string key) => key == null
            ? filter.Services.GetRequiredService(serviceType)
            : filter.Services.GetRequiredKeyedService(serviceType, key);

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => filter.Services.GetServices(serviceType);
    }
}
