/*
 * Starts the app server process: a leading --restore-database argument only restores a database
 * backup and exits. Otherwise it reads layered JSON, command-line and environment configuration
 * and builds the web application with its services and middleware. It then either prints the
 * database schema version, renders the TypeScript client API, or runs the server. ConfigureApp
 * feeds the connection string it derives into both configuration and RegisterServices, and the
 * features section decides whether Hangfire storage, the dashboard and the startup job exist. An
 * exception thrown inside Main's try block is written to standard error and yields exit code 1.
 */
using System.Diagnostics;
using System.Reflection;
using Absents;
using Absents.Db;
using Jalbeno.Absences.Configure;
using Giraffe;
using Hangfire;
using LazyCache;
using Microsoft.AspNetCore.Builder;
using Serilog;
using Jalbeno;
using Jalbeno.ApiServer;
using Microsoft.Extensions.Caching.Memory;
using Jalbeno.Services.BackgroundJobDefinitions;
using Jalbeno.AppServer.Db;
using Jalbeno.AppServer.Helper;
using Jalbeno.AppServer.Startup;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;

using Microsoft.Extensions.Configuration;

namespace Jalbeno.AppServer;

public class Program
{
    public static int Main(string[] args)
    {
        // The parts built with Windows Forms ask for that framework's System.Drawing.Common 10.0.0.0; the program runs
        // on its own 6.0.0 (the last with Unix support).
        System.Runtime.Loader.AssemblyLoadContext.Default.Resolving += (_, name) =>
            name.Name == "System.Drawing.Common" ? typeof(System.Drawing.Image).Assembly : null;
        // Checked before any logging or configuration is set up, so a restore never builds the web
        // host; exceptions from it are outside the try block below and are not turned into exit
        // code 1.
        if (ArgsContainRestoreDatabaseCommand(args))
        {
            HandleRestoreDatabaseCommand(args);
            return 0;
        }

        try
        {
            ConfigureLogging.ConfigureBootstrapLogger();
            Log.Logger.Information("Bootstrapping Jalbeno App Server");
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly()!.Location);
            Log.Logger.Information("Version info {VersionInfo}", fileVersionInfo);

            // Falls back to Production when the variable is unset; the name selects the
            // environment-specific JSON files in ReadConfiguration.
            var environmentName = Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT") ?? "Production";

            Log.Logger.Information("Environment {Environment}", environmentName);
            var configBuilder = ReadConfiguration(args, environmentName);

            var app = ConfigureApp(configBuilder, args);

            Log.Logger.Information("Application configured");

            // Both generator switches are searched anywhere in args; if both appear,
            // --print-db-version wins and no types are rendered.
            if (ArgsContainGenerateDbVersionCommand(args))
            {
                GenerateDbVersionSourceFile(app);
            }
            else if (ArgsContainGenerateTypescriptClientApiCommand(args))
            {
                Log.Logger.Information("Generate ts types and exit");
                TypeScriptGenerator.RenderTypescriptClientApi(app, args, forceRender: true);
            }
            else
            {
                // In a normal run types are rendered with forceRender false before the server
                // starts, whereas the --only-write-frontend-types branch forces rendering and
                // exits without running the server.
                TypeScriptGenerator.RenderTypescriptClientApi(app, args, forceRender: false);

                Log.Logger.Information("Start app");

                // Hangfire has a job storage only with both switches on (see ConfigureHangfireService).
                var hangfireFlags = GetFeatureFlags(app.Configuration).Hangfire;
                if (hangfireFlags.Enabled && hangfireFlags.UseSqlServer)
                    BackgroundJob.Enqueue<AutomaticBackgroundJobService>(v => v.UpdateAllHangfireJobs());

                // Blocks until the host shuts down; the registered hosted services run inside it.
                app.Run();
                Log.Logger.Information("app.Run() finished without error");
            }
        }
        catch (Exception exc)
        {
            // Any exception from configuration, building or running ends here; the message is
            // written both to standard error and to the log, and the process exits with 1.
            Console.Error.WriteLine(
                $"Exception: {exc.Message}");
            Log.Logger.Error(exc, "Error while running application");
            return 1;
        }
        finally
        {
            // Runs on every path out of the try, including the return of 1, so buffered log events
            // are written.
            Log.CloseAndFlush();
        }

        Log.Logger.Information("Returning from main()");
        Log.CloseAndFlush();
        return 0;
    }

    private static void HandleRestoreDatabaseCommand(string[] args)
    {
        // An argument after --restore-database is handed to RestoreBak; without one the
        // parameterless overload is used.
        if (args.Length > 1)
        {
            InitialiseDatabase.RestoreBak(args[1]);
        }
        else
        {
            InitialiseDatabase.RestoreBak();
        }
    }

    private static FeatureFlags GetFeatureFlags(IConfiguration cfg)
    {
        // A fresh instance is bound on each call; keys absent from the features section keep the
        // values FeatureFlags starts with, and binding matches keys case-insensitively.
        var featureFlags = new FeatureFlags();
        cfg.Bind("features", featureFlags);
        return featureFlags;
    }

    private static IConfigurationBuilder ReadConfiguration(string[] args, string environmentName)
    {
        //for local development
        var settingsPath = Path.GetFullPath(Path.Combine("..","settings.json"));
        // Paths resolve against the current working directory: settings.json is taken from the
        // parent directory if it exists there, otherwise the grandparent path is used whether or
        // not it exists, since that source is optional.
        var runtimeSettingsPath =
            Path.Exists(settingsPath)
                ? settingsPath
                : Path.GetFullPath(Path.Combine("..","..","settings.json"));
        // The environment name is lowercased here but not in the appsettings file name; for
        // Development this gives ../../appsettings.runtime.development.json and
        // appsettings.Development.json.
        var appRuntimeConfigPath =
            Path.GetFullPath(Path.Combine("..", "..", "appsettings.runtime." + environmentName.ToLower()+".json"));
        var appSettingsEnvironmentPath = "appsettings." + environmentName + ".json";
        
        Log.Logger.Information("Settings path: {Path}. File Exists {Exists}", runtimeSettingsPath, Path.Exists(runtimeSettingsPath));
        Log.Logger.Information("Runtime config path: {RuntimeConfigPath}. File Exists {ConfigExists}", appRuntimeConfigPath, Path.Exists(appRuntimeConfigPath));
        Log.Logger.Information("appsettings.environmentName path: {@AppSettingsEnvironmentPath}. File Exists {@ConfigExists}", appSettingsEnvironmentPath, Path.Exists(appSettingsEnvironmentPath));
        
        // Later sources override earlier ones for the same key, giving the order appsettings.json,
        // environment file, runtime file, settings.json, command line, environment variables; only
        // appsettings.json is required, so building throws when it is missing.
        var configBuilder = new ConfigurationBuilder()
            .AddJsonFile("appsettings.json")
            .AddJsonFile(appSettingsEnvironmentPath, optional: true, reloadOnChange: true)
            .AddJsonFile(appRuntimeConfigPath, optional: true, reloadOnChange: true)
            .AddJsonFile(runtimeSettingsPath,optional:true,reloadOnChange:true) // the template settings
            .AddCommandLine(args)
            .AddEnvironmentVariables();
        return configBuilder;
    }

    private static bool ArgsContainGenerateDbVersionCommand(string[] args)
    {
        return args.Contains("--print-db-version");
    }

    private static void GenerateDbVersionSourceFile(WebApplication app)
    {
        try
        {
            PrintGeneratedDbContextSchemaVersion.Print(app);
        }
        catch (Exception e)
        {
            // The error is logged and swallowed, so Main still returns 0 for this command.
            Log.Logger.Error(e, "Error while retreiving database version");
        }
    }

    private static bool ArgsContainGenerateTypescriptClientApiCommand(string[] args)
    {
        return args.Contains("--only-write-frontend-types");
    }

    private static bool ArgsContainRestoreDatabaseCommand(string[] args)
    {
        // Only the first argument counts here, unlike the other switches, which may appear
        // anywhere in args.
        return args.Length > 0 && args[0] == "--restore-database";
    }

    private static string ClearCache(HttpContext context)
    {
        // The cast requires the registered IMemoryCache to be a MemoryCache, otherwise an
        // InvalidCastException is thrown; the count is read before Clear so the reply states how
        // many entries were removed.
        var cache = (MemoryCache)context.RequestServices.GetRequiredService<IMemoryCache>();
        var countItems = cache.Count;
        cache.Clear();

        // also clear internal caches
        ts_evt.ClearCache();

        return $"Es wurden {countItems} Items aus dem MemoryCache entfernt.";
    }

    private static WebApplication ConfigureApp(IConfigurationBuilder configBuilder, string[] args)
    {
        // The host builder loads its default configuration sources; the configuration built below
        // is added after them, so its keys take precedence.
        var builder = WebApplication.CreateBuilder(args);

        ConnectionInfo? evtConnectionInfo;
        string? checkInfo;
        // When only TypeScript types are written no database connection is configured, so the
        // connection string stays null and Hangfire registration takes its disabled branch.
        if (
            !ArgsContainGenerateTypescriptClientApiCommand(args)
        )
        {
            (evtConnectionInfo, checkInfo) = ConfigureJalbenoSql.ConfigureEvtConnection(configBuilder);
        }
        else
        {
            evtConnectionInfo = null;
            checkInfo = null;
        }

        var builderBuild = evtConnectionInfo is null
            ? null
            : ConfigureJalbenoSql.CreateConnectionStringBuilder(evtConnectionInfo);
        var methodConnectionString = builderBuild?.ConnectionString;
        // The derived connection string is added as ConnectionStrings:Default after environment
        // variables, so it overrides that key from files, command line or environment.
        var configuration =
            methodConnectionString is null
                ? configBuilder.Build()
                : configBuilder.AddInMemoryCollection([
                        new KeyValuePair<string, string>("ConnectionStrings:Default", methodConnectionString)
                    ])
                    .Build();
        builder.Configuration
            .AddConfiguration(configuration);


        // Services receive the same built configuration as the host, so feature flags and the
        // Disable switches come from identical values.
        RegisterServices(builder.Services, methodConnectionString, configuration, builder.Environment);

        ConfigureLogging.ConfigureSerilogLogging(builder.WebHost);

        // A non-empty check message is only logged as an error; startup continues.
        if (!string.IsNullOrEmpty(checkInfo))
            Log.Logger.Error("Datenbank ckeck: {message}", checkInfo);

        var app = builder.Build();

        // Registered first so it wraps every later middleware and endpoint.
        app.UseMiddleware<ExceptionMiddleware>();
        app.UseSwagger();
        app.UseSwaggerUI(o =>
        {
            o.SwaggerEndpoint("/swagger/v2/swagger.json", "v2");
            // The Internal document is listed only in Development.
            if (app.Environment.IsDevelopment()) o.SwaggerEndpoint("/swagger/internal/swagger.json", "Internal");
        });
        app.UseSerilogRequestLogging(options =>
        {
            // Every completed request is logged at Debug regardless of duration or exception, so
            // request logs appear only where the minimum level admits Debug.
            options.GetLevel = (httpContext, elapsed, ex) => Serilog.Events.LogEventLevel.Debug;

            options.EnrichDiagnosticContext = (diagnosticContext, httpContext) =>
            {
                diagnosticContext.Set("ConnectionId", httpContext.Connection.Id);
                diagnosticContext.Set("RequestScheme", httpContext.Request.Scheme);
                diagnosticContext.Set("RequestHost", httpContext.Request.Host.Value);
            };
        });

        // Authentication and authorization sit between routing and the endpoint mappings so they
        // see the selected endpoint's metadata.
        app.UseRouting();
        app.UseAuthentication();
        app.UseAuthorization();
        app.MapControllers();
        app.MapHub<Jalbeno.ApiServer.Chat.ChatHub>("/hubs/chat");
        app.MapGet("/app-name", () => AppDomain.CurrentDomain.FriendlyName);
        app.MapGet("/api/app-name", () => AppDomain.CurrentDomain.FriendlyName);
        app.MapGet("/clearCache", ClearCache);

        app.UseEndpoints(_ => { });

        app.AddAbsenceEndpoints();

        app.UseResponseCaching();

        app.UseStaticFiles();

        //Hangfire
        if (!ArgsContainGenerateTypescriptClientApiCommand(args))
        {
            // Flags are read from the built app's configuration; the dashboard is mapped only when
            // both Hangfire switches are on, matching the flag part of the condition in
            // AddHangfire.
            var featureFlags = GetFeatureFlags(app.Configuration);
            if (featureFlags.Hangfire.Enabled)
                if (featureFlags.Hangfire.UseSqlServer)
                    app.UseHangfireDashboard("/hangfire");
        }

        app.UseSpaStaticFiles();

        // UseSpa comes last because it answers every request no earlier middleware handled; in
        // Development those requests are proxied to the local dev server.
        app.UseSpa(options =>
        {
            if (app.Environment.IsDevelopment()) options.UseProxyToSpaDevelopmentServer("http://localhost:5173/");
        });

        return app;
    }

    public static void RegisterServices(IServiceCollection services, string? connectionString, IConfiguration config,
        IWebHostEnvironment environment)
    {
        services.AddHttpServices();
        services.AddJalbenoServices();
        services.AddLazyCache();
        services.AddSerilog();

        services.AddMailing(environment);
        services.AddJalbenoDbContextAndPermissionManager(connectionString, config);
        // This one bound instance is registered as a singleton below, so consumers see the values
        // bound at startup.
        var featureFlags = GetFeatureFlags(config);
        services.AddHangfire(connectionString, featureFlags);

        services.AddSingleton(featureFlags);

        // GetValue<bool> yields false for a missing key, so the outbox and migration hosted
        // services run unless explicitly disabled.
        if (!config.GetValue<bool>("DisableOutbox"))
        {
            Log.Logger.Information("Enable outbox service");
            services.AddHostedService<OutboxService>();
        }
        else
        {
            Log.Logger.Warning("Starting without outbox service");
        }

        if (!config.GetValue<bool>("DisableAutoMigration"))
        {
            Log.Logger.Information("Enable automatic db migration service");
            services.AddHostedService<MigrateDbService>();
        }
        else
        {
            Log.Logger.Warning("Starting without automatic db migration service");
        }

        services.AddHostedService<Absents.EventHandler>();
        services.AddScoped<FilesAndAttachmentsService>();
    }
}
