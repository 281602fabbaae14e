/*
 * Serves an administrator-only diagnostics report at GET api/diagnostics/admin. The caller's
 * permissions are checked first, so a denied request does no database or settings work. The report
 * combines the database version read through the context, the SMTP settings check, the configured
 * base URL, the compiled-in schema version and version details of the entry assembly. It also
 * copies the "ConnectionInfo" configuration section into a plain object.
 */
using System.Diagnostics;
using System.Reflection;
using System.ServiceModel.Security;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Core.AppServer;
using Jalbeno.Core.Interfaces;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.Framework.Validation;
using Jalbeno.Mailing;
using Jalbeno.Shared.Contracts;

namespace Jalbeno.ApiServer.SystemService;

/// <summary>
/// Filled only by configuration binding; keys absent from the section leave these properties null,
/// and UseIntegratedSecurity keeps the raw configured text rather than a parsed bool.
/// </summary>
public class NonSensitiveConnectionInfo
{
  public string ServerName { get; set; }
  public string DatabaseName { get; set; }
  public string UseIntegratedSecurity { get; set; }
  public string UserName { get; set; }
}

public record AdminDiagnostics(
 bool SmtpConfigured,
 string? SmtpName,
 string? BaseUrl,
 bool BaseUrlConfigured,
 GeneratedDbContextSchemaVersion GeneratedDbContextSchemaVersion,
 Nvdata DbVersion,
 NonSensitiveConnectionInfo ConnectionInfo,
 VersionInfo Version);

[ApiController]
[Route("api/diagnostics")]
public class AdminDiagnosticsController: ControllerBase
{
  private JalbenoContext _ctx;
  private UserPermissions _permissions;
  private IMailerService smtpMailerService;
  private AppServerCoreSettingsService appServerCoreSettingsService;
  private readonly IConfiguration _configuration;

  public AdminDiagnosticsController(JalbenoContext ctx, UserPermissions permissions, MailingService mailingService, IMailerService smtpMailerService, AppServerCoreSettingsService appServerCoreSettingsService, IConfiguration configuration, ILogger<AdminDiagnosticsController> logger)
  {
    _ctx = ctx;
    _permissions = permissions;
    this.smtpMailerService = smtpMailerService;
    this.appServerCoreSettingsService = appServerCoreSettingsService;
    _configuration = configuration;
  }

  [HttpGet("admin")]
  public async Task<ActionResult<AdminDiagnostics>> GetAdminDiagnostics()
  {
    // A caller whose permissions lack the "Konfigurieren" rule gets an exception here, before the
    // database is queried.
    if (!_permissions.ContainsRule("Konfigurieren"))
    {
      throw new SecurityAccessDeniedException("You do not have permission to access this resource.");
    }

    var currentDatabaseVersion = await _ctx.GetCurrentDatabaseVersion();

    var smtpValidationResult = smtpMailerService.ValidateSettings();
    var baseUrl = appServerCoreSettingsService.GetBaseUrlOrNull();

    bool smtpOkay = smtpValidationResult.IsValid;
    // Only null or empty counts as unconfigured, so a whitespace-only base URL is reported as
    // configured.
    bool baseUrlOkay = !string.IsNullOrEmpty(baseUrl);

    // Combines the file version of the executable's assembly with the build details from
    // BuildInfo.Value.
    var versionInfo = new VersionInfo(FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location), BuildInfo.Value);

    var nonSensitiveConnectionInfo = new NonSensitiveConnectionInfo();
    
    // Bind copies matching keys onto the existing object; if the section is missing, every
    // property stays null.
    _configuration.GetSection("ConnectionInfo").Bind(nonSensitiveConnectionInfo);

    return new AdminDiagnostics(
      SmtpConfigured: smtpOkay,
      SmtpName: smtpMailerService.Name,
      BaseUrl: baseUrl,
      BaseUrlConfigured: baseUrlOkay,
      GeneratedDbContextSchemaVersion: GeneratedDbContextSchemaVersion.Instance,
      DbVersion: currentDatabaseVersion,
      ConnectionInfo: nonSensitiveConnectionInfo,
      Version: versionInfo
    );
  }
}
