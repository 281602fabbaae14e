/*
 * Carries the navigation tree sent to the client and the routes the user may open.
 */
using System.Collections.Generic;
using Jalbeno.Data;

namespace Jalbeno.AppServer.Trees.NavigationTree;

public record NavigationInfo(List<TreeNode<NavTreeRoute>> NavTree, List<NavTreeRoute> PermittedRoutes);

public class NavTreeRoute
{
    public eNavigationTreeNodeId NodeId { get; set; }
    public string? Route { get; set; }
}
