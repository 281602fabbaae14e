using Serilog;

namespace Jalbeno.AppServer.Helper;

public static class ConfigureLogging
{
    /// <summary>Console logger for the start, until the host's configuration is read.</summary>
    public static void ConfigureBootstrapLogger()
    {
        Log.Logger = new LoggerConfiguration()
            .MinimumLevel.Information()
            .Enrich.FromLogContext()
            .WriteTo.Console()
            .CreateBootstrapLogger();
    }

    /// <summary>
    /// Replaces the bootstrap logger by one built from the host's configuration (section "Serilog");
    /// the services' Serilog factory (AddSerilog) writes through Log.Logger.
    /// </summary>
    public static void ConfigureSerilogLogging(IWebHostBuilder webHost)
    {
        webHost.ConfigureServices((context, _) =>
        {
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Information()
                .ReadFrom.Configuration(context.Configuration)
                .Enrich.FromLogContext()
                .WriteTo.Console()
                .CreateLogger();
        });
    }
}
