/*
 * Registers per-scope data and permission services. A UserPermissionsManager is built with its own
 * JalbenoContext, the app cache and the logger factory. Each scope's UserPermissions is loaded
 * through that manager for the current request's user. Two Npgsql contexts and a repository are
 * also registered.
 */
using Absents;
using Absents.Db;
using LazyCache;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Permissions;

namespace Jalbeno.AppServer.Startup;

public static class ConfigureJalbenoContextAndPermissionManager
{
    /// <summary>
    /// Without an HTTP context, as outside a request, this returns empty permissions. Otherwise it
    /// reads the user id from the request and blocks on the manager's task for the result.
    /// </summary>
    private static UserPermissions GetUserPermissions(IServiceProvider provider)
    {
        var httpContextAccas = provider.GetRequiredService<IHttpContextAccessor>();
        var logger = provider.GetRequiredService<ILogger<UserPermissions>>();
        if (httpContextAccas.HttpContext == null)
        {
            logger.LogDebug("No http context, returning empty permissions");
            return new UserPermissions();
        }

        var userId = httpContextAccas.HttpContext.GetUserIdFromHttpContext(out _);

        var um = provider.GetService<UserPermissionsManager>();
        return um.GetUserPermissions(userId).Result;
    }

    public static void AddJalbenoDbContextAndPermissionManager(this IServiceCollection services,
        string connectionString, IConfiguration configuration)
    {
        // der JalbenoContext und der UserPermissionsManager muessen scoped sein
        services.AddScoped(provider =>
        {
            var cache = provider.GetService<IAppCache>();
            var factory = provider.GetService<ILoggerFactory>();
            // This context is created from the connection string's options, so it is a separate
            // instance from the JalbenoContext registered through AddDbContext below.
            var context = new JalbenoContext(JalbenoContextFactory.GetOptions(connectionString).Options);
            return new UserPermissionsManager(context, cache, factory);
        });
        services.AddScoped(GetUserPermissions);
        var compatabilityLevel = 120;
        services.AddDbContext<AbsentApprovalWorkflowDb>(options =>
            {
                options.UseNpgsql(connectionString,
                    o =>
                    {
                        // The two contexts keep their migrations in different assemblies.
                        o.MigrationsAssembly("Jalbeno.AppServer");
                    });
            }
        );
        services.AddScoped<JalbenoContextRepository>();
        services.AddDbContext<JalbenoContext>((provider, options) =>
            {
                options.UseNpgsql(connectionString,
                    b =>
                    {
                        b.MigrationsAssembly("Db");
                    });
                // Sensitive data logging is enabled only when the host runs in Development.
                options.EnableSensitiveDataLogging(provider.GetRequiredService<IHostEnvironment>().IsDevelopment());
            }
        );
    }
}
