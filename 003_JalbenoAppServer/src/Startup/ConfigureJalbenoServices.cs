using LazyCache;
using Microsoft.EntityFrameworkCore;
using Jalbeno.ApiServer;
using Jalbeno.ApiServer.Activities;
using Jalbeno.ApiServer.Authentication.ApiKey;
using Jalbeno.Api.External;
using Jalbeno.ApiServer.Chat;
using Jalbeno.ApiServer.Contracts;
using Jalbeno.ApiServer.Persons;
using Jalbeno.ApiServer.Persons.ContactData;
using Jalbeno.ApiServer.Persons.PersonAddresses;
using Jalbeno.ApiServer.Persons.PersonContactData;
using Jalbeno.ApiServer.Persons.PersonRelations;
using Jalbeno.ApiServer.Productions;
using Jalbeno.ApiServer.Roles;
using Jalbeno.ApiServer.Roles.RoleJobSteps;
using Jalbeno.ApiServer.ScheduleExport;
using Jalbeno.ApiServer.SchoolHolidays;
using Jalbeno.ApiServer.UserAuthenticationFactors;
using Jalbeno.ApiServer.Users;
using Jalbeno.Core;
using Jalbeno.Core.AppServer;
using Jalbeno.Core.Commands;
using Jalbeno.Core.License;
using Jalbeno.Core.Services.Common.OpenPLZ;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Export;
using Jalbeno.Security;
using Jalbeno.Services;

namespace Jalbeno.AppServer.Startup;

public static class ConfigureJalbenoServices
{
    /// <summary>The services that the controllers, filters and hosted services take in their constructors.</summary>
    public static void AddJalbenoServices(this IServiceCollection services)
    {
        // Settings live in the database; user settings belong to the signed-in user of the request.
        services.AddScoped<ISettingsService>(provider => new SettingService(
            provider.GetRequiredService<JalbenoContext>(),
            provider.GetRequiredService<IAppCache>(),
            provider.GetRequiredService<IHttpContextAccessor>().HttpContext?.GetUserIdFromHttpContext(out _)));
        services.AddScoped<AppServerCoreSettingsService>();
        services.AddScoped<IColorService, Jalbeno.Core.Services.ColorService>();

        // The licence stored in the settings, verified against the embedded public key; whatever does
        // not verify (or is missing) counts as no licence at all.
        services.AddScoped(provider => ReadLicense(provider.GetRequiredService<ISettingsService>(),
            provider.GetRequiredService<ILogger<LicenseData>>()));

        // The licence manager can only be made from a verified licence; without one the callers get
        // none (null) and answer as unlicensed.
        // (007's SecurityService, which only SetLicense asks, does not build yet: none is passed.)
        services.AddScoped<ILicenseManager>(provider => CreateLicenseManager(provider.GetService<ISecurityService>(),
            provider.GetRequiredService<ILogger<LicenseData>>()));

        // The legacy services reach the program's services through these; their message boxes are
        // Windows Forms (PLAN.md, Decision 9), so a legacy service that needs one can't be made here.
        services.AddScoped<IContainerProvider, ContainerProvider>();
        services.AddTransient<IStartupFilter, DependencyHelperStartupFilter>();
        services.AddScoped<IConverterContext, ConverterContext>();
        services.AddScoped<IMessageService>(_ => throw new PlatformNotSupportedException("IMessageService shows Windows Forms message boxes."));

        services.AddScoped<CastRuleManager>();
        services.AddDbContext<DashboardDbContext>((provider, options) =>
            options.UseNpgsql(provider.GetRequiredService<IConfiguration>().GetConnectionString("Default")));

        services.AddScoped<WebAuthenticationManager>();
        services.AddScoped<ApiKeyValidator>();
        services.AddScoped<ApiKeyAuthorizationFilter>();
        services.AddScoped<ClientUpdateApiKeyAuthorizationFilter>();

        services.AddScoped<ActivityService>();
        services.AddScoped<ChatMemberService>();
        services.AddScoped<ContactDataService>();
        services.AddScoped<ContractApplicationService>();
        services.AddScoped<ExternalPersonApiService>();
        services.AddHttpClient<OpenPLZService>();
        services.AddScoped<ChatPostService>();
        services.AddScoped<PersonAddressService>();
        services.AddScoped<PersonContactDataService>();
        services.AddScoped<PersonRelationService>();
        services.AddScoped<PersonService>();
        services.AddScoped<ProductionService>();
        services.AddScoped<RoleJobStepService>();
        services.AddScoped<RoleService>();
        // The activity exports registered as IActivityExport, by name and version.
        services.AddSingleton<IExportManager, ExportManager>();
        services.AddScoped<PlanExportService>();
        services.AddScoped<SchoolHolidayService>();
        services.AddScoped<UserAuthenticatiionFactorService>();
        services.AddScoped<UserService>();
        services.AddSingleton<Jalbeno.ApiServer.PushNotificationService.PushNotificationService>();
    }

    private static ILicenseManager? CreateLicenseManager(ISecurityService? securityService, ILogger logger)
    {
        try
        {
            return new LicenseManager(securityService);
        }
        catch (Exception e)
        {
            logger.LogWarning("No verified licence: {Message}", e.Message);
            return null;
        }
    }

    private static LicenseData ReadLicense(ISettingsService settings, ILogger logger)
    {
        var stored = settings.GetGlobalSetting<string>(new SettingsInfo("Application", "License"), null);
        if (!string.IsNullOrEmpty(stored))
        {
            try
            {
                return LicenseManager.GetLicenseData(stored);
            }
            catch (Exception e)
            {
                logger.LogError(e, "The stored licence is refused");
            }
        }
        return new LicenseData { ProductLicenses = new() };
    }
}
