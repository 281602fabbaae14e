/*
 * Result shapes of the navigation endpoint: the pruned route tree and the flat list of routes that
 * remain permitted.
 */
using Microsoft.IdentityModel.Tokens;
using Jalbeno.AppServer.Tree;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.AppServer.Navigation;

public record NavigationInfo(
    [AllowNull] List<TreeNode<NavTreeRoute>> NavTree,
    [AllowNull] List<NavTreeRoute> PermittedRoutes);

public class NavTreeRoute
{
    public eNavigationTreeNodeId TranslationKey { get; set; }
    public string Route { get; set; }
}
