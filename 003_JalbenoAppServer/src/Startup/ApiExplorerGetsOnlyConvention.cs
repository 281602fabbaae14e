using Microsoft.AspNetCore.Mvc.ApplicationModels;

namespace Jalbeno.AppServer.Startup;

/// <summary>
/// Exclude all routes (actions) from swagger file, except the once that use the
/// '_api' prefix in their route definition.
/// </summary>
public class ApiExplorerGetsOnlyConvention : IActionModelConvention
{
	public void Apply(ActionModel action)
	{
		var selectors = action.Controller.Selectors;
		// An action goes into the public "v2" group only if its controller has at least one
		// selector and every selector's template starts with "_api". If a controller has no
		// attribute route, or has one route without the prefix, the action goes into "internal".
		bool activateRoute = selectors.Count > 0
		                     && selectors.All(v => v.AttributeRouteModel?.Template?.StartsWith("_api") ?? false);
		action.ApiExplorer.GroupName = activateRoute ? "v2" : "internal";
	}
}
