// Stand-in for Giraffe's Auth module.
using Microsoft.FSharp.Core;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Giraffe;

public static class Auth
{
    /// <summary>Passes on for an authenticated user; otherwise runs <paramref name="authFailedHandler"/> and ends the chain.</summary>
    public static HttpHandler requiresAuthentication(HttpHandler authFailedHandler) =>
        Core.handler((next, ctx) => ctx.User?.Identity?.IsAuthenticated == true
            ? next.Invoke(ctx)
            : authFailedHandler.Invoke(Core.earlyReturn).Invoke(ctx));
}
