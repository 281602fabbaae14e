/*
 * Serves the navigation tree to any caller, signed in or not. Each request gets a new
 * NavigationTreeService built from the injected request services and the "AllowPublicAccess"
 * setting. The action then prunes the service's tree and returns it with the route list that
 * PruneTree hands back through its out parameter.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using Jalbeno.ApiServer;
using TS_DataClasses;
using Jalbeno.Data.Permissions;
using Jalbeno.Data;
using TS_Dispo;
using Jalbeno.Core.License;
using Jalbeno.AppServer.Tree;

namespace Jalbeno.AppServer.Navigation;

[Route("api/[controller]")]
[ApiController]
public class NavigationTreeController : ControllerBase
{
    private NavigationTreeService _navigationService;

    private ILogger<NavigationTreeController> _logger;
    public NavigationTreeController(
        IHttpContextAccessor accessor, //we take our HttpContext here  
        UserPermissions permissions,
        JalbenoContext ctx,
        IWebHostEnvironment env,
        ILoggerFactory loggerFactory,
        ILicenseManager licenseManager,
        IConfiguration config
    )
    {
        _logger = loggerFactory.CreateLogger<NavigationTreeController>();
        bool allowPublicAccess = config.GetValue<bool>("AllowPublicAccess");
        _logger.LogInformation("AllowPublicAccess {value}",allowPublicAccess);
        _navigationService = new NavigationTreeService(accessor, permissions, ctx, env, licenseManager, allowPublicAccess);
    }

    [HttpGet("tree")]
    [AllowAnonymous]
    public async Task<ActionResult<NavigationInfo>> GetNavigationInfo()
    {
        // PruneTree fills this through its out parameter. Arguments are evaluated left to right,
        // so it is set before PermittedRoutes reads it.
        List<NavTreeRoute>? nonPrunedValues = null;

        return this.HandleRequest<NavigationInfo>(
            () => new NavigationInfo(
                NavTree: _navigationService.GetNavigationTree().PruneTree(node =>
                {
                    // A node with its own PruneCondition is decided by that value alone: true only
                    // when the condition is false, whatever its children hold.
                    if (node.PruneCondition != null)
                    {
                        return node.PruneCondition is false;
                    }

                    // A node without a condition still yields true if at least one direct child
                    // has PruneCondition false. Grandchildren are not inspected here.
                    if (!node.Children.IsNullOrEmpty() && node.Children.Find(x => x.PruneCondition is false) != null)
                    {
                        return true;
                    }
                    return false;
                }, out nonPrunedValues),
                PermittedRoutes: nonPrunedValues!
                ), _logger);
    }
}
