/*
 * Serves the navigation menu over HTTP at api/NavigationTree/tree, open to anonymous callers. It
 * takes the fixed tree from NavigationTreeService, prunes it to the nodes the current user may
 * reach, and returns the pruned tree with the permitted routes. Permission checks go through a
 * PermissionHelper that each controller instance builds from the request accessor, the user's
 * permissions, the database context, the optional license manager and the global AllowPublicAccess
 * setting.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Core.License;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Permissions;
using Jalbeno.Services;
using Microsoft.Extensions.Logging;
using Jalbeno.ApiServer;

namespace Jalbeno.AppServer.Trees.NavigationTree;

[Route("api/[controller]")]
[ApiController]
public class NavigationTreeController : ControllerBase
{
	NavigationTreeService _navigationService;
	ILogger<NavigationTreeController> _logger;
	PermissionHelper _permissionHelper;
	public NavigationTreeController(IHttpContextAccessor accessor, UserPermissions permissions, JalbenoContext ctx, ILoggerFactory loggerFactory, ILicenseManager? licenseManager = null, ISettingsService settings = null!)
	{
		_logger            = loggerFactory.CreateLogger<NavigationTreeController>();
		// Read once per controller construction from the Web section of the global settings and
		// handed to PermissionHelper, which uses it together with the user's permissions.
		var allowPublicAccess = settings.GetGlobalSetting<bool>(new SettingsInfo("Web", "AllowPublicAccess"));
		_logger.LogInformation("AllowPublicAccess {value}", allowPublicAccess);
		_permissionHelper  = new PermissionHelper(accessor, permissions, ctx, licenseManager,allowPublicAccess);
		_navigationService = new NavigationTreeService();
	}

	[HttpGet("tree"), AllowAnonymous]
	public async Task<ActionResult<NavigationInfo>> GetNavigationInfo()
	{
		// The tree is built in a local function so the helper can run it and report through this
		// controller's logger.
		return await this.HandleRequestAsync(BuildNavigationInfo, _logger);
		async Task<NavigationInfo> BuildNavigationInfo()
		{
			List<NavTreeRoute>?                permittedRoutes;
			List<TreeNode<NavTreeRoute>>           tree   = _navigationService.GetNavigationTree();
			// Each node is kept or dropped by its NodeId, checked against the user's permissions;
			// PruneTree also collects the permitted routes and returns them through the out
			// parameter.
			List<TreeNode<NavTreeRoute>>           pruned = TreeUtility.PruneTree(tree, node => _permissionHelper.UserHasRoutePermission(node.NodeProps.NodeId), out permittedRoutes);
			return new NavigationInfo(pruned, permittedRoutes);
		}
	}
}
