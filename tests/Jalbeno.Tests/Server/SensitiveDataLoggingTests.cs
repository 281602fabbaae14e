/*
 * Registers the program's database context in a bare service collection under a chosen environment
 * name, then reads the sensitive-data-logging flag from the resolved JalbenoContext options, so
 * the test can compare Production with Development without starting a host.
 */
using Jalbeno.AppServer.Startup;
using Jalbeno.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.Internal;
using Xunit;

namespace Jalbeno.Tests.Server;

/// <summary>The program's JalbenoContext writes parameter values to its logs in Development only.</summary>
public class SensitiveDataLoggingTests
{
    private static bool SensitiveDataLogging(string environmentName)
    {
        var services = new ServiceCollection();
        // The registration is given only an environment name, set on a HostingEnvironment.
        services.AddSingleton<IHostEnvironment>(new HostingEnvironment { EnvironmentName = environmentName });
        services.AddJalbenoDbContextAndPermissionManager("Host=127.0.0.1;Database=none", new ConfigurationBuilder().Build());
        using var scope = services.BuildServiceProvider().CreateScope();
        // CoreOptionsExtension carries the sensitive-data-logging flag; FindExtension returns null
        // when an extension is absent, hence the null-forgiving operator.
        return scope.ServiceProvider.GetRequiredService<DbContextOptions<JalbenoContext>>()
            .FindExtension<CoreOptionsExtension>()!.IsSensitiveDataLoggingEnabled;
    }

    [Fact]
    public void OnlyDevelopmentLogsParameterValues()
    {
        Assert.False(SensitiveDataLogging(Environments.Production));
        Assert.True(SensitiveDataLogging(Environments.Development));
    }
}
