// Stand-in for TinyTypeGen's AspNetCore module: describes the program's MVC controller actions as API endpoints.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using TsGen;

namespace TinyTypeGen;

public static class AspNetCore
{
    private static Type Unwrap(Type t)
    {
        while (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(Task<>) || t.GetGenericTypeDefinition() == typeof(ValueTask<>)
               || t.GetGenericTypeDefinition() == typeof(ActionResult<>)))
            t = t.GetGenericArguments()[0];
        return t == typeof(Task) || t == typeof(ValueTask) || t == typeof(void) || typeof(IActionResult).IsAssignableFrom(t) || typeof(IResult).IsAssignableFrom(t)
            ? typeof(Unit) : t;
    }

    /// <summary>
    /// One endpoint per routed controller action: its route, first HTTP method, the parameter bound from the body
    /// (or the first query-bound complex one) as request and the action's result type as response.
    /// </summary>
    public static IEnumerable<ApiEndpoint> getEndpoints(IServiceProvider services)
    {
        var provider = services.GetService<IActionDescriptorCollectionProvider>();
        if (provider == null) yield break;
        foreach (var action in provider.ActionDescriptors.Items.OfType<ControllerActionDescriptor>())
        {
            if (action.AttributeRouteInfo?.Template == null) continue;
            var method = action.ActionConstraints?.OfType<HttpMethodActionConstraint>().SelectMany(c => c.HttpMethods).FirstOrDefault() ?? "GET";
            var verb = Enum.TryParse<HttpVerb>(method, true, out var v) ? v : HttpVerb.GET;
            var request = action.Parameters.FirstOrDefault(p => p.BindingInfo?.BindingSource == BindingSource.Body)
                ?? action.Parameters.FirstOrDefault(p => !p.ParameterType.IsPrimitive && p.ParameterType != typeof(string)
                    && p.BindingInfo?.BindingSource != BindingSource.Services && p.BindingInfo?.BindingSource != BindingSource.Path);
            yield return new ApiEndpoint("/" + action.AttributeRouteInfo.Template.TrimStart('/'), verb,
                request?.ParameterType ?? typeof(Unit), Unwrap(action.MethodInfo.ReturnType));
        }
    }
}
