// Stand-in for Giraffe's service registration: the JSON serializer that handlers and GetService<Json.ISerializer>() use.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Giraffe;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddGiraffe(this IServiceCollection services)
    {
        services.TryAddSingleton<Json.ISerializer>(Json.Serializer.Default);
        return services;
    }
}
