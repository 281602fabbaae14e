using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Jalbeno.ApiServer.SystemService;

namespace Jalbeno.ApiServer.SystemService;

/// <summary>
/// This mostly matches the ASP.NET naming conventions.  Prod is env=production.  All others are
/// whatever you set.  "Dev" and "Development" are the canonical dev envs.
///
/// This endpoint does not require authentication.
/// </summary>
/// <param name="Name">The environment name from Microsoft.AspNetCore.Hosting (Prod|QA|Dev|Development|etc)</param>
/// <param name="IsProd">Is this a production server?</param>
/// <param name="IsDev">Is this a dev server?</param>
/// <param name="IsQa">Is this a QA server?</param>
public record EnvironmentInfo(string Name, bool IsProd, bool IsDev, bool IsQa, bool ShowDebugControls);

[ApiController, Route("api/environment")]
[AllowAnonymous]
public class EnvironmentController
{
  private IWebHostEnvironment _env;
  private IConfiguration _config;

  public EnvironmentController(IWebHostEnvironment env, IConfiguration config)
  {
    _env = env;
    _config = config;
  }
  
  [HttpGet]
  public EnvironmentInfo Get()
  {
    // If sent, ShowDebugControls is explicit, else we default to true in dev and false elsewhere
    string debugControls = _config.GetValue<string>("ShowDebugControls");
    // A missing key falls back to the development check. Once the key is set, only a
    // case-insensitive "true" turns the controls on, and values such as "1" or "yes" turn them
    // off.
    bool showDebugControls = debugControls == null ? _env.IsDevelopment() : string.Equals(debugControls, "true", System.StringComparison.OrdinalIgnoreCase);

    // IsProduction matches only "Production" and IsDevelopment only "Development", both
    // case-insensitively, so names like "Prod" or "Dev" set neither flag.
    return new EnvironmentInfo(
        _env.EnvironmentName,
        _env.IsProduction(),
        _env.IsDevelopment(),
        _env.IsEnvironment("QA"),
        showDebugControls
    );
  }
}
