/*
 * Reports the running service's version to anonymous callers under three alternative routes,
 * combining file version information with the build info value.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Services;

namespace Jalbeno.ApiServer.SystemService
{
    [ApiController]
    [Route("api/version-info")]
    [Route("api/version")]
    [Route("api/diagnostics")]
    [AllowAnonymous]
    public class VersionInfoController : ControllerBase
    {

        public VersionInfoController(Microsoft.Extensions.Logging.ILogger<VersionInfoController> logger)
        { }

        [HttpGet]
        public async Task<ActionResult<VersionInfo>> Get()
        {
            // Version data is read from the entry assembly's file, meaning the host executable
            // rather than this controller's own assembly.
            return new VersionInfo(System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().Location), BuildInfo.Value);
        }
    }
}
