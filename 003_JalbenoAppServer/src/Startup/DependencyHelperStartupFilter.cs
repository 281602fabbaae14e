using Jalbeno.Framework.C5;

namespace Jalbeno.AppServer.Startup;

/// <summary>
/// Hands the program's services to the legacy code that resolves through <see cref="DependencyHelper"/>
/// (016's print builders): the current request's services, outside a request the application's.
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
        next(app);
    };

    public object? GetService(Type serviceType) =>
        (_accessor.HttpContext?.RequestServices ?? _applicationServices!).GetService(serviceType);
}
