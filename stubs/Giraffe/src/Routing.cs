// Stand-in for Giraffe's Routing module: filters on the request path.
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Core;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Giraffe;

public static class Routing
{
    /// <summary>Passes on when the path equals <paramref name="path"/> (case-sensitive), else skips.</summary>
    public static HttpHandler route(string path) =>
        Core.handler((next, ctx) => string.Equals(ctx.Request.Path.Value, path, StringComparison.Ordinal) ? next.Invoke(ctx) : Core.Skip);

    /// <summary>Passes on when the path begins with <paramref name="subPath"/> (case-sensitive), else skips.</summary>
    public static Task<FSharpOption<HttpContext>> routeStartsWith(string subPath, HttpFunc next, HttpContext ctx) =>
        (ctx.Request.Path.Value ?? "").StartsWith(subPath, StringComparison.Ordinal) ? next.Invoke(ctx) : Core.Skip;
}
