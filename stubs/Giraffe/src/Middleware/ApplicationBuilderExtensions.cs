// Stand-in for Giraffe's Middleware module: mounts an HttpHandler into the ASP.NET Core pipeline.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Giraffe.Middleware;

public static class ApplicationBuilderExtensions
{
    /// <summary>Runs the handler for each request; a request it does not handle (None) goes on to the next middleware.</summary>
    public static void UseGiraffe(this IApplicationBuilder builder, HttpHandler handler)
    {
        var func = handler.Invoke(Core.earlyReturn);
        builder.Use(async (HttpContext ctx, RequestDelegate next) =>
        {
            var result = await func.Invoke(ctx);
            if (result == null) await next(ctx);
        });
    }
}
