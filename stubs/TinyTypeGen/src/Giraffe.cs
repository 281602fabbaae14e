// Stand-in for TinyTypeGen's Giraffe module: builds (endpoint description, Giraffe handler) pairs and routes them.
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Core;
using TsGen;
using G = Giraffe;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace TinyTypeGen;

public static class Giraffe
{
    /// <summary>The JSON settings of the typed endpoints (camelCase, F# types).</summary>
    public static class Json
    {
        public static readonly JsonFSharpConverter jsonFsharpConverter = new();
        public static readonly JsonSerializerOptions options = new(JsonSerializerDefaults.Web);
        public static readonly JsonSerializerOptions serializationOptions = G.Json.Serializer.DefaultOptions;
    }

    public static Tuple<ApiEndpoint, HttpHandler> endpoint<TRequest, TResponse>(string route, HttpVerb verb, HttpHandler handler) =>
        Tuple.Create(new ApiEndpoint(route, verb, typeof(TRequest), typeof(TResponse)), handler);

    private static HttpHandler resultHandler<TRequest, TResponse, TError>(
        Func<HttpContext, Task<TRequest>> bind, FSharpFunc<HttpContext, FSharpFunc<TRequest, Task<FSharpResult<TResponse, TError>>>> handler) =>
        G.Core.handler(async (next, ctx) =>
        {
            var input = await bind(ctx);
            var result = await handler.Invoke(ctx).Invoke(input);
            return await G.HttpContextExtensions.WriteJsonAsync(ctx, result);
        });

    /// <summary>GET endpoint: the TRequest is bound from the query string; the handler's Result is written as JSON.</summary>
    public static Tuple<ApiEndpoint, HttpHandler> queryEndpoint<TRequest, TResponse, TError>(
        string route, FSharpFunc<HttpContext, FSharpFunc<TRequest, Task<FSharpResult<TResponse, TError>>>> handler) =>
        endpoint<TRequest, FSharpResult<TResponse, TError>>(route, HttpVerb.GET,
            resultHandler(ctx => Task.FromResult(G.HttpContextExtensions.BindQueryString<TRequest>(ctx, null)), handler));

    public static Tuple<ApiEndpoint, HttpHandler> queryEndpointWithoutInput<TResponse, TError>(
        string route, FSharpFunc<HttpContext, FSharpFunc<Unit, Task<FSharpResult<TResponse, TError>>>> handler) =>
        endpoint<Unit, FSharpResult<TResponse, TError>>(route, HttpVerb.GET,
            resultHandler(ctx => Task.FromResult<Unit>(null), handler));

    /// <summary>POST endpoint: the TRequest is bound from the JSON body; the handler's Result is written as JSON.</summary>
    public static Tuple<ApiEndpoint, HttpHandler> mutationEndpoint<TRequest, TResponse, TError>(
        string route, FSharpFunc<HttpContext, FSharpFunc<TRequest, Task<FSharpResult<TResponse, TError>>>> handler) =>
        endpoint<TRequest, FSharpResult<TResponse, TError>>(route, HttpVerb.POST,
            resultHandler(ctx => G.HttpContextExtensions.BindJsonAsync<TRequest>(ctx), handler));

    /// <summary>The handler behind the endpoint's method and exact route.</summary>
    public static HttpHandler toGiraffeEndpoint(ApiEndpoint e, HttpHandler handler)
    {
        var verb = e.Method switch
        {
            HttpVerb.POST => G.Core.POST,
            HttpVerb.PUT => G.Core.PUT,
            HttpVerb.DELETE => G.Core.DELETE,
            _ => G.Core.GET,
        };
        return G.Core.compose(verb, G.Core.compose(G.Routing.route(e.Route), handler));
    }
}
