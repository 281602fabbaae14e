/*
 * Assigns each action's API explorer group name: "v2" when every route template on its controller
 * starts with "_api", otherwise "internal".
 */
namespace Jalbeno.AppServer.Startup;

using System.Linq;
using Microsoft.AspNetCore.Mvc.ApplicationModels;

public class SetActionGroupNames : IActionModelConvention
{
    public void Apply(ActionModel action)
    {
        var selectors = action.Controller.Selectors;
        // The count check makes a controller without selectors "internal", since All over an empty
        // list returns true.
        var isVersion2 = selectors.Count > 0 && selectors.All(v => v.AttributeRouteModel?.Template?.StartsWith("_api") == true);
        action.ApiExplorer.GroupName = isVersion2 ? "v2" : "internal";
    }
}
