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
        // 007's SecurityService is handed on; only SetLicense asks it (whether the user is a SecurityAdmin).
        services.AddScoped<ISecurityService, SecurityService>();
        services.AddScoped<ILicenseManager>(provider => CreateLicenseManager(provider.GetService<ISecurityService>(),
            provider.GetRequiredService<ILogger<LicenseData>>()));

        // The legacy services reach the program's services through these. Their message boxes are Windows Forms:
        // no implementation of IMessageService can even be loaded on Linux, so a legacy
        // service gets none (null) and fails only where it would show a message.
        services.AddScoped<IContainerProvider, ContainerProvider>();
        services.AddTransient<IStartupFilter, DependencyHelperStartupFilter>();
        services.AddScoped<IConverterContext, ConverterContext>();
        services.AddScoped<IMessageService>(_ => null!);

        services.AddScoped<CastRuleManager>();
        services.AddDbContext<DashboardDbContext>((provider, options) =>
            options.UseNpgsql(provider.GetRequiredService<IConfiguration>().GetConnectionString("Default")));

        services.AddScoped<WebAuthenticationManager>();
        services.AddScoped<ApiKeyValidator>();
        services.AddScoped<ApiKeyAuthorizationFilter>();
        services.AddScoped<ClientUpdateApiKeyAuthorizationFilter>();
        // The external callers of the [Authorize] routes under _api/v1 (api/PersonAttachments' twin) sign in with their
        // API key: the cookie scheme hands such a request to the key's scheme.
        services.AddAuthentication().AddScheme<Microsoft.AspNetCore.Authentication.AuthenticationSchemeOptions, ApiKeyAuthenticationHandler>(ApiKeyAuthenticationHandler.SchemeName, null);
        services.PostConfigure<Microsoft.AspNetCore.Authentication.Cookies.CookieAuthenticationOptions>(Jalbeno.ApiServer.Authentication.AuthenticationDefaults.AuthenticationScheme,
            options => options.ForwardDefaultSelector = context => context.Request.Path.StartsWithSegments("/_api/v1") && context.Request.Headers.ContainsKey("X-API-Key")
                ? ApiKeyAuthenticationHandler.SchemeName : null);

        services.AddScoped<ActivityService>();
        services.AddScoped<ChatMemberService>();
        services.AddScoped<Jalbeno.ApiServer.Updates.Client.ClientUpdateService>();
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
        // Every export version by name+version, the manager again, and RunExportJob as the job "exportjob".
        new ExportModuleCore().RegisterTypes(new ServiceCollectionContainerRegistry(services));
        services.AddSingleton<Jalbeno.Core.Attachments.IProductionAttachmentToolsService, ProductionAttachmentToolsService>();
        // The legacy code's Common.Logging messages go to the server's own log.
        Common.Logging.LogManager.Adapter = new Jalbeno.AppServer.Helper.CommonLoggingAdapter();
        services.AddTransient<Common.Logging.ILog>(_ => Common.Logging.LogManager.GetLogger("Jalbeno"));
        // The legacy layer's user (ts_evt.Security.User, who the exports say made them) is the caller of each request.
        services.AddTransient<IStartupFilter, Jalbeno.DataClasses.Global.LegacyUserStartupFilter>();
        // The file transfer providers (008) by their ids, with which a finished export is uploaded.
        new Jalbeno.Core.FileTransfer.CoreFileTransferModule().RegisterTypes(new ServiceCollectionContainerRegistry(services));
        services.AddScoped<Jalbeno.Core.Services.ITrustedCertificateStorageService, Jalbeno.Core.Services.TrustedCertificateStorageService>();
        services.AddScoped<Jalbeno.Core.Certificates.IInvalidCertificateCallback, Jalbeno.ApiServer.FileTransfer.InvalidCertificateCallback>();
        services.AddScoped<PlanExportService>();
        services.AddScoped<SchoolHolidayService>();
        services.AddScoped<UserAuthenticatiionFactorService>();
        services.AddScoped<UserService>();
        services.AddScoped<Jalbeno.Services.BackgroundJobDefinitions.AutomaticBackgroundJobService>();
        services.AddSingleton<Jalbeno.ApiServer.PushNotificationService.PushNotificationService>();
        // 011's activity and cast services (the only IActivityService and ICastService) and what they take.
        services.AddScoped<Jalbeno.Core.Interfaces.IActivityService, Jalbeno.Dispo.Activities.ActivityService>();
        services.AddScoped<Jalbeno.Core.Interfaces.ICastService, Jalbeno.Dispo.Cast.CastService>();
        services.AddScoped<Jalbeno.Core.History.IHistoryService, Jalbeno.Core.History.HistoryService>();
        services.AddScoped<Jalbeno.DataClasses.Dispo.IActivityDepartmentInformationService, ActivityDepartmentInformationService>();
        services.AddScoped<ProductionDepartmentInformationService>();
        services.AddScoped<Jalbeno.Core.Interfaces.IUserService, Jalbeno.Core.Services.UserService>();
        services.AddScoped<Jalbeno.Core.Services.IValidationService, Jalbeno.Core.Services.ValidationService>();
        services.AddScoped<Jalbeno.Core.Mailing.INotificationService, Jalbeno.Core.Mailing.NotificationService>();
        services.AddScoped<Jalbeno.Framework.Composite.Events.IEventAggregator, Jalbeno.Framework.Composite.Events.EventAggregator>();
        services.AddScoped<Jalbeno.Core.Features.IUserFeatureService, Jalbeno.Core.Features.UserFeatureService>();
        services.AddScoped<Jalbeno.Core.Features.IFeatureService, Jalbeno.Core.Features.FeatureService>();
        services.AddScoped<Jalbeno.Dispo.ActivityRequests.IActivityRequestNotifyingService, Jalbeno.Dispo.ActivityRequests.ActivityRequestNotifyingService>();
        // The schedule data import the background job "ScheduleDataImport" runs (002's ScheduleDataImportJob).
        services.AddScoped<Jalbeno.Dispo.Import.ScheduleDataImportController>();
        services.AddScoped<Jalbeno.Dispo.Import.IScheduleDataImportManager, Jalbeno.Dispo.Import.ScheduleDataImportManager>();
        services.AddScoped<Jalbeno.Dispo.Import.IScheduleDataImportProvider, Jalbeno.Dispo.Import.EvisScheduleDataImportProvider>();
        services.AddScoped<Jalbeno.Dispo.Import.ScheduleDataImporter>();
        // The file formats of 007's imports (DataTableFileDataImporter takes all); new ones each time, as XML and EXCEL keep their file.
        services.AddTransient<Jalbeno.Core.Import.DataProvider.ITableDataFileImportProvider, Jalbeno.Core.Import.DataProvider.CSVTableDataFileImporter>();
        services.AddTransient<Jalbeno.Core.Import.DataProvider.ITableDataFileImportProvider, Jalbeno.Core.Import.DataProvider.EXCELTableDataFileImporter>();
        services.AddTransient<Jalbeno.Core.Import.DataProvider.ITableDataFileImportProvider, Jalbeno.Core.Import.DataProvider.JSONTableDataFileImporter>();
        services.AddTransient<Jalbeno.Core.Import.DataProvider.ITableDataFileImportProvider, Jalbeno.Core.Import.DataProvider.XMLTableDataFileImporter>();
        // The web calendar: its data providers (the personal one in its newer version 2.0, which has the same id as
        // 011's 1.0, and the public activities), their manager and the calendar service.
        services.AddScoped<Jalbeno.ApiServer.Dispo.CastService>();
        services.AddScoped<Jalbeno.Dispo.WebCalendar.IWebCalendarDataProvider, Jalbeno.Dispo.WebCalendar.PersonalAppointmentWebCalenderProvider20>();
        services.AddScoped<Jalbeno.Dispo.WebCalendar.IWebCalendarDataProvider, Jalbeno.Dispo.WebCalendar.PublicActivityWebCalendarDataProvider>();
        services.AddScoped<Jalbeno.Dispo.WebCalendar.WebCalendarDataProviderManager>();
        services.AddScoped<Jalbeno.Dispo.WebCalendar.IWebCalendarDataProviderManager>(provider => provider.GetRequiredService<Jalbeno.Dispo.WebCalendar.WebCalendarDataProviderManager>());
        services.AddScoped<Jalbeno.Dispo.WebCalendar.IWebCalendarService, Jalbeno.Dispo.WebCalendar.WebCalendarService>();
        // The plan export (api/plans): the plans' permissions and the documents' compatibility mode chosen by
        // ts_evt.DocumentCompatibilityModeId, then the generator configurations of the activity based plans with their
        // document builders and what these take (the server's document output with its placeholder template service).
        services.AddTransient<Jalbeno.Core.Documents.IDocumentCompatibilityMode>(_ => new Jalbeno.Core.Documents.IDocumentCompatibilityMode[]
        {
            new Jalbeno.Core.Documents.Office2007To2013CompatibilityMode(), new Jalbeno.Core.Documents.Office97To2003CompatibilityMode(),
            new Jalbeno.Core.Documents.OpenOfficeCompatibilityMode(),
        }.First(mode => mode.Id == Jalbeno.DataClasses.Global.ts_evt.DocumentCompatibilityModeId));
        services.AddScoped<Jalbeno.Core.Interfaces.IPlanPermissionsSettingsService, Jalbeno.Core.Services.PlanPermissionsSettingsService>();
        services.AddSingleton<Jalbeno.Framework.XMLSchemata.XmlSerializerService>();
        services.AddSingleton<Jalbeno.Framework.Converter.Interfaces.IConverterFieldSettingsSerializerService, Jalbeno.Core.FieldConverter.Tools.ConverterFieldSettingsSerializer>();
        services.AddSingleton<Jalbeno.Framework.Converter.Interfaces.IConverterConditionSerializerService, Jalbeno.Core.FieldConverter.Tools.ConverterConditionSerializer>();
        services.AddScoped<Jalbeno.Core.Interfaces.IPlanService, Jalbeno.Core.Services.PlanService>();
        services.AddScoped<Jalbeno.Core.Interfaces.IActivityBasedPlanService, Jalbeno.Core.Plan.ActivityBasedPlanService>();
        services.AddScoped<Jalbeno.Core.PlanGenerator.IActivityBasedPlanGeneratorService, Jalbeno.Core.PlanGenerator.ActivityBasedPlanGeneratorService>();
        services.AddScoped<Jalbeno.Core.Attachments.ITemplateAttachmentToolsService, Jalbeno.ApiServer.TemplateAttachmentToolsServiceDummy>();
        services.AddScoped<Jalbeno.Core.Documents.IDocumentOutputService, Jalbeno.ApiServer.DocumentOutputServiceServer>();
        services.AddScoped<Jalbeno.Dispo.Plan.MasterPlanDocumentBuilder>();
        services.AddScoped<Jalbeno.Dispo.ActivityListDocumentBuilder>();
        services.AddScoped<Jalbeno.Dispo.Plan.ProductionPlan>();
        services.AddScoped<Jalbeno.Dispo.Plan.ActivityPlanGeneratorConfiguration>();
        services.AddScoped<Jalbeno.Dispo.Plan.ActivityListGeneratorConfiguration>();
        services.AddScoped<Jalbeno.Dispo.Plan.ProductionPlanGeneratorConfiguration>();
        // 016's duty roster shifts (the only IWorkShiftDataService), which 002's Exchange calendar job (made by
        // Hangfire) and its WcfAppointmentService read.
        services.AddScoped<Jalbeno.Perso.EinsatzPlan.IWorkShiftDataService, Jalbeno.Perso.EinsatzPlan.WorkShiftDataService>();
        // 016's shift service (the only IShiftService), which the report classes take and the print builders fetch
        // through the legacy service locator (Dependency.Resolve).
        services.AddScoped<Jalbeno.Core.Interfaces.IShiftService, Jalbeno.Perso.Services.ShiftService>();
        // What the legacy code resolves through Dependency.Resolve/ResolveAll or the converter context (in a Hangfire
        // job, from the job's scope: DependencyHelperStartupFilter.JobActivator).
        services.AddScoped<Jalbeno.Core.Interfaces.ITaxService, Jalbeno.Core.TaxService>();
        services.AddScoped<Jalbeno.Contract.IContractService, Jalbeno.Contract.ContractService>();
        services.AddScoped<Jalbeno.Core.IPersStateService, Jalbeno.Core.PersStateService>();
        services.AddScoped<IConverterFactory<Jalbeno.DataClasses.Dispo.ts_DataResourceObject, Jalbeno.Core.FieldConverter.Converter.ResourceObjectConverter>, Jalbeno.Core.FieldConverter.ResourceObjectConverterFactory>();
        services.AddSingleton<Jalbeno.DataClasses.Global.IDataCache>(Jalbeno.DataClasses.Global.ts_evt.DataCache);
        services.AddScoped<Jalbeno.Core.IAppointmentService, Jalbeno.Core.AppointmentService>();
        services.AddScoped<Jalbeno.Core.IDocumentBuilder, Jalbeno.Core.Services.DocumentBuilder>();
        services.AddScoped<Jalbeno.DataClasses.Perso.Report.IFormulaInformationRepository, Jalbeno.Perso.FormulaInformation.FormulaInformationRepository>();
        services.AddScoped<Jalbeno.Core.Interfaces.IRapportManager, Jalbeno.Perso.Rapport.RapportManager>();
        services.AddScoped<Jalbeno.Core.Interfaces.IActivityListGrouping, Jalbeno.Dispo.Activities.ActivityGroupingDate>();
        services.AddScoped<Jalbeno.Core.Interfaces.IActivityListGrouping, Jalbeno.Dispo.Activities.ActivityGroupingDayOfWeek>();
        services.AddScoped<Jalbeno.Core.Interfaces.IActivityListGrouping, Jalbeno.Dispo.Activities.ActivityGroupingMonth>();
        services.AddScoped<Jalbeno.Core.Interfaces.IActivityListGrouping, Jalbeno.Dispo.Activities.ActivityGroupingProduction>();
        services.AddScoped<Jalbeno.Core.Interfaces.IActivityListGrouping, Jalbeno.Dispo.Activities.ActivityGroupingStageGroups>();
        services.AddScoped<Jalbeno.Core.Interfaces.IActivityListGrouping, Jalbeno.Dispo.Activities.ActivityGroupingStages>();
        services.AddScoped<Jalbeno.Core.Interfaces.IActivityListGrouping, Jalbeno.Dispo.Activities.ActivityGroupingSubSubscriptionsName>();
        services.AddScoped<Jalbeno.Core.Interfaces.IActivityListGrouping, Jalbeno.Dispo.Activities.ActivityGroupingSubscriptionsName>();
        services.AddScoped<Jalbeno.Core.Interfaces.IActivityListGrouping, Jalbeno.Dispo.Activities.ActivityGroupingSubscriptionsSort>();
        services.AddScoped<Jalbeno.Core.Interfaces.IActivityListGrouping, Jalbeno.Dispo.Activities.ActivityGroupingWeek>();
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
