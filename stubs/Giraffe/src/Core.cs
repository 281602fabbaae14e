// Stand-in for Giraffe's Core module (F# web handlers): composition (>=>), choose, text, the HTTP verb filters.
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Giraffe;

public static class Core
{
    internal static readonly Task<FSharpOption<HttpContext>> Skip = Task.FromResult<FSharpOption<HttpContext>>(null);

    /// <summary>Ends the pipeline with the context as handled (no further handler runs).</summary>
    public static HttpFunc earlyReturn { get; } = FuncConvert.FromFunc((HttpContext ctx) => Task.FromResult(FSharpOption<HttpContext>.Some(ctx)));

    public static HttpHandler handler(System.Func<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>> f) =>
        FuncConvert.FromFunc((HttpFunc next) => FuncConvert.FromFunc((HttpContext ctx) => f(next, ctx)));

    /// <summary>h1 >=> h2: h1 runs first and hands on to h2, which hands on to the next handler; a response already started ends the chain.</summary>
    public static HttpHandler compose(HttpHandler h1, HttpHandler h2) => FuncConvert.FromFunc((HttpFunc next) =>
    {
        var func = h1.Invoke(h2.Invoke(next));
        return FuncConvert.FromFunc((HttpContext ctx) => ctx.Response.HasStarted ? next.Invoke(ctx) : func.Invoke(ctx));
    });

    public static FSharpFunc<HttpHandler, FSharpFunc<HttpHandler, HttpHandler>> op_GreaterEqualsGreater { get; } =
        FuncConvert.FromFunc((HttpHandler h1, HttpHandler h2) => compose(h1, h2));

    /// <summary>Tries the handlers in order; the first that returns Some answers, None when none does.</summary>
    public static HttpFunc choose(FSharpList<HttpHandler> handlers, HttpFunc next)
    {
        var funcs = new System.Collections.Generic.List<HttpFunc>();
        foreach (var h in handlers) funcs.Add(h.Invoke(next));
        return FuncConvert.FromFunc(async (HttpContext ctx) =>
        {
            foreach (var f in funcs)
            {
                var result = await f.Invoke(ctx);
                if (result != null) return result;
            }
            return null;
        });
    }

    public static HttpHandler text(string str) => handler((next, ctx) => ctx.WriteTextAsync(str));

    private static HttpHandler verb(string method) =>
        handler((next, ctx) => HttpMethods.Equals(ctx.Request.Method, method) ? next.Invoke(ctx) : Skip);

    public static HttpHandler GET { get; } = verb(HttpMethods.Get);
    public static HttpHandler POST { get; } = verb(HttpMethods.Post);
    public static HttpHandler PUT { get; } = verb(HttpMethods.Put);
    public static HttpHandler PATCH { get; } = verb(HttpMethods.Patch);
    public static HttpHandler DELETE { get; } = verb(HttpMethods.Delete);
}
