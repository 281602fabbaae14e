/*
 * Exposes the route tables from Implementation.Endpoints and plugs them into an ASP.NET Core
 * pipeline as Giraffe handlers. Routes travel as pairs of an ApiEndpoint and its HttpHandler, and
 * the nested classes are hand-written F# function objects that wrap, convert or filter those pairs
 * and requests. addAbsentEndpoints installs ChooseGiraffeEndpoints, which tries the handlers in
 * giraffeEndpoints in turn. Wrapping a route for authentication makes a failed check throw
 * NotAuthenticatedException instead of writing a response.
 */
using System;
using System.Threading.Tasks;
using Giraffe;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Jalbeno.DataTypes.Exceptions;
using TsGen;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Absents;

public static class Endpoints
{
    /// <summary>
    /// Each getter reads the list held by Implementation.Endpoints on access and returns it as is,
    /// with no filtering or wrapping here.
    /// </summary>
    public static FSharpList<Tuple<ApiEndpoint, HttpHandler>> authenticatedEndpoints { get => Implementation.Endpoints.ApiRoutes; }
    public static FSharpList<Tuple<ApiEndpoint, HttpHandler>> allEndpoints { get => Implementation.Endpoints.AuthenticatedRoutes; }
    public static FSharpList<HttpHandler> giraffeEndpoints { get => Implementation.Endpoints.RouteHandlers; }

    /// <summary>
    /// Giraffe middleware hands a request on to the next middleware when the root handler yields
    /// None, so unmatched requests are not answered here.
    /// </summary>
    public static void addAbsentEndpoints(
        Microsoft.AspNetCore.Builder.IApplicationBuilder builder) =>
        Giraffe.Middleware.ApplicationBuilderExtensions.UseGiraffe(builder, ChooseGiraffeEndpoints.Instance);

    /// <summary>
    /// Wraps any HttpFunc in a concrete sealed subclass whose Invoke just delegates to the stored
    /// function.
    /// </summary>
    [Serializable]
    internal sealed class ContextHandler : HttpFunc
    {
        public HttpFunc Handler;

        internal ContextHandler(HttpFunc handler)
        {
            Handler = handler;
        }

        public override Task<FSharpOption<HttpContext>> Invoke(HttpContext ctx) =>
            Handler.Invoke(ctx);
    }

    /// <summary>
    /// Failure branch for requiresAuthentication: it ignores next and throws, so an unauthenticated
    /// request ends as a NotAuthenticatedException rather than a challenge response.
    /// </summary>
    [Serializable]
    internal sealed class NotAuthenticatedHandler : HttpHandler
    {
        /// <summary>
        /// Holds no state, so one shared instance is enough.
        /// </summary>
        internal static readonly NotAuthenticatedHandler Instance = new NotAuthenticatedHandler();

        internal NotAuthenticatedHandler()
        {
        }

        public override HttpFunc Invoke(HttpFunc next) =>
            throw new NotAuthenticatedException("", false);
    }

    [Serializable]
    internal sealed class AuthenticateEndpoint : FSharpFunc<Tuple<ApiEndpoint, HttpHandler>, Tuple<ApiEndpoint, HttpHandler>>
    {
        internal static readonly AuthenticateEndpoint Instance = new AuthenticateEndpoint();

        internal AuthenticateEndpoint()
        {
        }

        /// <summary>
        /// Keeps the ApiEndpoint and puts the authentication check in front of the handler with
        /// Giraffe's &gt;=&gt; operator, so the handler runs only when ctx.User.Identity is
        /// authenticated.
        /// </summary>
        public override Tuple<ApiEndpoint, HttpHandler> Invoke(Tuple<ApiEndpoint, HttpHandler> endpoint)
        {
            var apiEndpoint = endpoint.Item1;
            var handler = endpoint.Item2;
            var requiresAuthentication = Giraffe.Auth.requiresAuthentication(NotAuthenticatedHandler.Instance);
            return new Tuple<ApiEndpoint, HttpHandler>(
                apiEndpoint,
                FSharpFunc<HttpHandler, HttpHandler>.InvokeFast(Giraffe.Core.op_GreaterEqualsGreater, requiresAuthentication, handler));
        }
    }

    [Serializable]
    internal sealed class ToGiraffeEndpoint : FSharpFunc<Tuple<ApiEndpoint, HttpHandler>, HttpHandler>
    {
        internal static readonly ToGiraffeEndpoint Instance = new ToGiraffeEndpoint();

        internal ToGiraffeEndpoint()
        {
        }

        /// <summary>
        /// Delegates the conversion of the pair to TinyTypeGen.Giraffe.toGiraffeEndpoint.
        /// </summary>
        public override HttpHandler Invoke(Tuple<ApiEndpoint, HttpHandler> endpoint) =>
            TinyTypeGen.Giraffe.toGiraffeEndpoint(endpoint.Item1, endpoint.Item2);
    }

    [Serializable]
    internal sealed class ApiRouteFilter : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
    {
        internal static readonly ApiRouteFilter Instance = new ApiRouteFilter();

        internal ApiRouteFilter()
        {
        }

        /// <summary>
        /// Passes the request to next only when its path starts with /api/, so a bare /api without
        /// the slash does not match.
        /// </summary>
        public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx) =>
            Giraffe.Routing.routeStartsWith("/api/", next, ctx);
    }

    [Serializable]
    internal sealed class NotFoundHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
    {
        internal static readonly NotFoundHandler Instance = new NotFoundHandler();

        internal NotFoundHandler()
        {
        }

        public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
        {
            // Sets only the status code and writes no body; whatever next does afterwards decides
            // the rest of the response.
            ctx.Response.StatusCode = 404;
            return next.Invoke(ctx);
        }
    }

    [Serializable]
    internal sealed class ChooseGiraffeEndpoints : HttpHandler
    {
        internal static readonly ChooseGiraffeEndpoints Instance = new ChooseGiraffeEndpoints();

        internal ChooseGiraffeEndpoints()
        {
        }

        /// <summary>
        /// choose tries the handlers in list order and the first one returning Some wins; an empty
        /// list matches nothing.
        /// </summary>
        public override HttpFunc Invoke(HttpFunc next) =>
            Giraffe.Core.choose(Endpoints.giraffeEndpoints, next);
    }
}
