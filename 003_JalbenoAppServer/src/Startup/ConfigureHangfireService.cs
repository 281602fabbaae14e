/*
 * Registers Hangfire only when both Hangfire feature flags are on and the connection string is
 * non-empty; otherwise it just logs a warning. The job activator from
 * DependencyHelperStartupFilter is registered as a singleton. Job storage is PostgreSQL through
 * Npgsql on the same connection string, and AddHangfireServer makes this process execute the
 * queued jobs itself.
 */
using Hangfire;
using Hangfire.PostgreSql;

namespace Jalbeno.AppServer.Startup;

public static class ConfigureHangfireService
{
    public static void AddHangfire(this IServiceCollection services, string connectionString,
        FeatureFlags featureFlags)
    {
        if (featureFlags.Hangfire.Enabled && featureFlags.Hangfire.UseSqlServer &&
            !string.IsNullOrEmpty(connectionString))
        {
            services.AddSingleton<JobActivator, DependencyHelperStartupFilter.JobActivator>();
            services.AddHangfire(config =>
            {
                config
                    .SetDataCompatibilityLevel(CompatibilityLevel.Version_110)
                    .UseSimpleAssemblyNameTypeSerializer()
                    .UseRecommendedSerializerSettings()
                    .UsePostgreSqlStorage(c => c.UseNpgsqlConnection(connectionString));
            });
            services.AddHangfireServer();

            Serilog.Log.Logger.Warning("Hangfire enabled");
        }
        else
        {
            Serilog.Log.Logger.Warning(
                "Hangfire disabled (feature flag is off) or connection string not set");
        }
    }
}
