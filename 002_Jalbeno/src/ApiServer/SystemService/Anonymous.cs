/*
 * Reports basic health at GET api/diagnostics/anonymous without any authentication. It returns
 * only three booleans: whether the database answers, whether the SMTP settings pass validation,
 * and whether a base URL is set. No names or values are returned.
 */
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
using Jalbeno.Shared.Contracts;

namespace Jalbeno.ApiServer.SystemService;

public record AnonymousDiagnostics(bool SmtpConfigured, bool BaseUrlConfigured, bool CanConnectToDb);

[ApiController]
[Route("api/diagnostics")]
[AllowAnonymous]
public class AnonymousDiagnosticsController: ControllerBase
{
  private IMailerService smtpMailerService;
  private AppServerCoreSettingsService appServerCoreSettingsService;
  private JalbenoContext _ctx;

  public AnonymousDiagnosticsController(ILogger<AnonymousDiagnosticsController> logger, IMailerService smtpMailerService, AppServerCoreSettingsService appServerCoreSettingsService, JalbenoContext ctx)
  {
    this.smtpMailerService = smtpMailerService;
    this.appServerCoreSettingsService = appServerCoreSettingsService;
    _ctx = ctx;
  }

  [HttpGet("anonymous")]
  public async Task<ActionResult<AnonymousDiagnostics>> GetAnonymousDiagnostics()
  {
    // EF Core reports an unreachable database as false here rather than throwing, so the endpoint
    // still answers when the database is down.
    var canConnect = await _ctx.Database.CanConnectAsync();

    var smtpValidationResult = smtpMailerService.ValidateSettings();
    var baseUrl = appServerCoreSettingsService.GetBaseUrlOrNull();

    bool smtpOkay = smtpValidationResult.IsValid;
    // The same rule as the admin report: only a null or empty base URL counts as missing.
    bool baseUrlOkay = !string.IsNullOrEmpty(baseUrl);

    return new AnonymousDiagnostics(
      SmtpConfigured: smtpOkay,
      BaseUrlConfigured: baseUrlOkay,
      CanConnectToDb: canConnect
    );
  }
}
