/*
 * Publishes the absence API routes as three read-only lists, each taken as is from
 * Implementation.AbsenceEndpoints, and defines the small handler closures used to build and adapt
 * such routes. A route is a pair of an ApiEndpoint description and a Giraffe HttpHandler, which is
 * a function from the next HttpFunc to an HttpFunc. EndpointAuthenticationMapper rewrites a pair
 * so that its handler runs only after an authentication check, and UnauthenticatedHandler is the
 * failure path of that check, raising NotAuthenticatedException. GiraffeEndpointConverter hands a
 * pair to TinyTypeGen to get a Giraffe endpoint. ApiRouteFilter and NotFoundHandler are
 * two-argument handlers: one passes on only requests under "/api/", the other sets a 404 status
 * and continues. Apart from the handler stored by HttpHandlerClosure, none of these types holds
 * fields, so the shared Instance singletons carry no per-request state.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Giraffe;
using Giraffe.EndpointRouting;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Jalbeno.DataTypes.Exceptions;
using TinyTypeGen;
using TsGen;

namespace Jalbeno.Absences;

/// <summary>
/// Static module holding the route lists and their helper closures; nothing here caches or builds
/// the lists itself, each property forwards to Implementation.AbsenceEndpoints on every read.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class AbsenceEndpoints
{
    /// <summary>
    /// Pairs of endpoint description and handler, read from
    /// Implementation.AbsenceEndpoints.EndpointRoutes; the name here and the source member's name
    /// differ, so check the implementation before relying on either meaning.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpList<
        Tuple<
            ApiEndpoint,
            FSharpFunc<
                FSharpFunc<
                    HttpContext,
                    Task<FSharpOption<HttpContext>>
                >,
                FSharpFunc<
                    HttpContext,
                    Task<FSharpOption<HttpContext>>
                >
            >
        >
    > authenticatedEndpoints
    {
        get { return Implementation.AbsenceEndpoints.EndpointRoutes; }
    }

    /// <summary>
    /// Also endpoint/handler pairs, but read from Implementation.AbsenceEndpoints.AuthorizedRoutes
    /// rather than from any list in this file.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpList<
        Tuple<
            ApiEndpoint,
            FSharpFunc<
                FSharpFunc<
                    HttpContext,
                    Task<FSharpOption<HttpContext>>
                >,
                FSharpFunc<
                    HttpContext,
                    Task<FSharpOption<HttpContext>>
                >
            >
        >
    > allEndpoints
    {
        get { return Implementation.AbsenceEndpoints.AuthorizedRoutes; }
    }

    /// <summary>
    /// Bare handlers without their ApiEndpoint descriptions, read from
    /// Implementation.AbsenceEndpoints.CombinedRoutes; this is the shape GiraffeEndpointConverter
    /// produces from a pair.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpList<
        FSharpFunc<
            FSharpFunc<
                HttpContext,
                Task<FSharpOption<HttpContext>>
            >,
            FSharpFunc<
                HttpContext,
                Task<FSharpOption<HttpContext>>
            >
        >
    > giraffeEndpoints
    {
        get { return Implementation.AbsenceEndpoints.CombinedRoutes; }
    }

    /// <summary>
    /// Wraps an existing HttpFunc so it can be passed where a distinct closure object is needed;
    /// invoking it simply forwards the context.
    /// </summary>
    [Serializable]
    internal sealed class HttpHandlerClosure
        : FSharpFunc<
            HttpContext,
            System.Threading.Tasks.Task<FSharpOption<HttpContext>>
        >
    {

        /// <summary>
        /// The wrapped HttpFunc; set once by the constructor and called on every Invoke, so a null
        /// here fails at request time rather than at construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<
            HttpContext,
            System.Threading.Tasks.Task<FSharpOption<HttpContext>>
        > Handler;

        [DebuggerNonUserCode]
        internal HttpHandlerClosure(
            FSharpFunc<
                HttpContext,
                System.Threading.Tasks.Task<FSharpOption<HttpContext>>
            > handler
        )
        {
            this.Handler = handler;
        }

        public override System.Threading.Tasks.Task<FSharpOption<HttpContext>> Invoke(
            HttpContext ctx
        )
        {
            // Returns the wrapped function's task unchanged, so a None result still means "not
            // handled" to Giraffe.
            return Handler.Invoke(ctx);
        }
    }

    /// <summary>
    /// Handler used as the authentication failure path: it throws as soon as it is given the next
    /// function, so it never returns an HttpFunc and the request never reaches the protected
    /// handler.
    /// </summary>
    [Serializable]
    internal sealed class UnauthenticatedHandler
        : FSharpFunc<
            FSharpFunc<
                HttpContext,
                System.Threading.Tasks.Task<FSharpOption<HttpContext>>
            >,
            FSharpFunc<
                HttpContext,
                System.Threading.Tasks.Task<FSharpOption<HttpContext>>
            >
        >
    {

        /// <summary>
        /// Single shared instance; it has no fields, so reusing it for every route is equivalent to
        /// creating new ones.
        /// </summary>
        internal static readonly UnauthenticatedHandler Instance =
            new UnauthenticatedHandler();

        [DebuggerNonUserCode]
        internal UnauthenticatedHandler()
        {
        }

        /// <summary>
        /// The parameter named ctx is actually the next handler in the chain, not an HttpContext;
        /// it is ignored.
        /// </summary>
        public override FSharpFunc<
            HttpContext,
            System.Threading.Tasks.Task<FSharpOption<HttpContext>>
        > Invoke(
            FSharpFunc<
                HttpContext,
                System.Threading.Tasks.Task<FSharpOption<HttpContext>>
            > ctx
        )
        {
            // The exception escapes the Giraffe pipeline, so whatever error handling sits above it
            // decides the response status and body.
            throw new NotAuthenticatedException("", false);
        }
    }

    /// <summary>
    /// Maps one route pair to a pair with the same ApiEndpoint whose handler is guarded by
    /// authentication; intended for use with a list map over route pairs.
    /// </summary>
    [Serializable]
    internal sealed class EndpointAuthenticationMapper
        : FSharpFunc<
            Tuple<
                ApiEndpoint,
                FSharpFunc<
                    FSharpFunc<
                        HttpContext,
                        System.Threading.Tasks.Task<
                            FSharpOption<HttpContext>
                        >
                    >,
                    FSharpFunc<
                        HttpContext,
                        System.Threading.Tasks.Task<
                            FSharpOption<HttpContext>
                        >
                    >
                >
            >,
            Tuple<
                ApiEndpoint,
                FSharpFunc<
                    FSharpFunc<
                        HttpContext,
                        System.Threading.Tasks.Task<
                            FSharpOption<HttpContext>
                        >
                    >,
                    FSharpFunc<
                        HttpContext,
                        System.Threading.Tasks.Task<
                            FSharpOption<HttpContext>
                        >
                    >
                >
            >
        >
    {

        /// <summary>
        /// Stateless shared instance, safe to pass to a list map more than once.
        /// </summary>
        internal static readonly EndpointAuthenticationMapper Instance =
            new EndpointAuthenticationMapper();

        [DebuggerNonUserCode]
        internal EndpointAuthenticationMapper()
        {
        }

        public override Tuple<
            ApiEndpoint,
            FSharpFunc<
                FSharpFunc<
                    HttpContext,
                    System.Threading.Tasks.Task<
                        FSharpOption<HttpContext>
                    >
                >,
                FSharpFunc<
                    HttpContext,
                    System.Threading.Tasks.Task<
                        FSharpOption<HttpContext>
                    >
                >
            >
        > Invoke(
            Tuple<
                ApiEndpoint,
                FSharpFunc<
                    FSharpFunc<
                        HttpContext,
                        System.Threading.Tasks.Task<
                            FSharpOption<HttpContext>
                        >
                    >,
                    FSharpFunc<
                        HttpContext,
                        System.Threading.Tasks.Task<
                            FSharpOption<HttpContext>
                        >
                    >
                >
            > tupledArg
        )
        {
            // The endpoint description is carried over untouched; only the handler changes.
            ApiEndpoint e = tupledArg.Item1;
            FSharpFunc<
                FSharpFunc<
                    HttpContext,
                    System.Threading.Tasks.Task<
                        FSharpOption<HttpContext>
                    >
                >,
                FSharpFunc<
                    HttpContext,
                    System.Threading.Tasks.Task<
                        FSharpOption<HttpContext>
                    >
                >
            > f = tupledArg.Item2;
            // Builds requiresAuthentication(UnauthenticatedHandler) >=> f: when the user is not
            // authenticated the failure handler throws, otherwise Giraffe continues into f;
            // putting the check first is what keeps f from running for anonymous callers.
            return new Tuple<
                ApiEndpoint,
                FSharpFunc<
                    FSharpFunc<
                        HttpContext,
                        System.Threading.Tasks.Task<
                            FSharpOption<HttpContext>
                        >
                    >,
                    FSharpFunc<
                        HttpContext,
                        System.Threading.Tasks.Task<
                            FSharpOption<HttpContext>
                        >
                    >
                >
            >(
                e,
                FSharpFunc<FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>, FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>>.InvokeFast<FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>>(
                    Giraffe.Core.op_GreaterEqualsGreater,
                    Auth.requiresAuthentication(UnauthenticatedHandler.Instance),
                    f
                )
            );
        }
    }

    /// <summary>
    /// Turns one route pair into a plain Giraffe handler by delegating to TinyTypeGen's
    /// toGiraffeEndpoint, which receives both the description and the handler.
    /// </summary>
    [Serializable]
    internal sealed class GiraffeEndpointConverter
        : FSharpFunc<
            Tuple<
                ApiEndpoint,
                FSharpFunc<
                    FSharpFunc<
                        HttpContext,
                        System.Threading.Tasks.Task<
                            FSharpOption<HttpContext>
                        >
                    >,
                    FSharpFunc<
                        HttpContext,
                        System.Threading.Tasks.Task<
                            FSharpOption<HttpContext>
                        >
                    >
                >
            >,
            FSharpFunc<
                FSharpFunc<
                    HttpContext,
                    System.Threading.Tasks.Task<
                        FSharpOption<HttpContext>
                    >
                >,
                FSharpFunc<
                    HttpContext,
                    System.Threading.Tasks.Task<
                        FSharpOption<HttpContext>
                    >
                >
            >
        >
    {

        /// <summary>
        /// Stateless shared instance for mapping over route lists.
        /// </summary>
        internal static readonly GiraffeEndpointConverter Instance =
            new GiraffeEndpointConverter();

        [DebuggerNonUserCode]
        internal GiraffeEndpointConverter()
        {
        }

        public override FSharpFunc<
            FSharpFunc<
                HttpContext,
                System.Threading.Tasks.Task<FSharpOption<HttpContext>>
            >,
            FSharpFunc<
                HttpContext,
                System.Threading.Tasks.Task<FSharpOption<HttpContext>>
            >
        > Invoke(
            Tuple<
                ApiEndpoint,
                FSharpFunc<
                    FSharpFunc<
                        HttpContext,
                        System.Threading.Tasks.Task<
                            FSharpOption<HttpContext>
                        >
                    >,
                    FSharpFunc<
                        HttpContext,
                        System.Threading.Tasks.Task<
                            FSharpOption<HttpContext>
                        >
                    >
                >
            > tupledArg
        )
        {
            ApiEndpoint e = tupledArg.Item1;
            FSharpFunc<
                FSharpFunc<
                    HttpContext,
                    System.Threading.Tasks.Task<
                        FSharpOption<HttpContext>
                    >
                >,
                FSharpFunc<
                    HttpContext,
                    System.Threading.Tasks.Task<
                        FSharpOption<HttpContext>
                    >
                >
            > f = tupledArg.Item2;
            // Whatever routing or metadata the ApiEndpoint carries is applied inside
            // toGiraffeEndpoint; this method only unpacks the tuple.
            return TinyTypeGen.Giraffe.toGiraffeEndpoint(e, f);
        }
    }

    /// <summary>
    /// Two-argument handler (next, ctx) that lets a request through only when its path starts with
    /// "/api/".
    /// </summary>
    [Serializable]
    internal sealed class ApiRouteFilter
        : OptimizedClosures.FSharpFunc<
            FSharpFunc<
                HttpContext,
                System.Threading.Tasks.Task<FSharpOption<HttpContext>>
            >,
            HttpContext,
            System.Threading.Tasks.Task<FSharpOption<HttpContext>>
        >
    {

        /// <summary>
        /// Stateless shared instance; the prefix is fixed in Invoke.
        /// </summary>
        internal static readonly ApiRouteFilter Instance =
            new ApiRouteFilter();

        [DebuggerNonUserCode]
        internal ApiRouteFilter()
        {
        }

        public override System.Threading.Tasks.Task<
            FSharpOption<HttpContext>
        > Invoke(
            FSharpFunc<
                HttpContext,
                System.Threading.Tasks.Task<FSharpOption<HttpContext>>
            > next,
            HttpContext ctx
        )
        {
            // Giraffe's routeStartsWith calls next for a matching path and otherwise skips,
            // returning None so other routes can try; the match is on the prefix "/api/" including
            // the trailing slash, so a bare "/api" does not pass.
            return Routing.routeStartsWith("/api/", next, ctx);
        }
    }

    /// <summary>
    /// Two-argument handler that marks the response as not found but leaves writing any body to the
    /// next handler.
    /// </summary>
    [Serializable]
    internal sealed class NotFoundHandler
        : OptimizedClosures.FSharpFunc<
            FSharpFunc<
                HttpContext,
                System.Threading.Tasks.Task<FSharpOption<HttpContext>>
            >,
            HttpContext,
            System.Threading.Tasks.Task<FSharpOption<HttpContext>>
        >
    {

        internal static readonly NotFoundHandler Instance =
            new NotFoundHandler();

        [DebuggerNonUserCode]
        internal NotFoundHandler()
        {
        }

        public override System.Threading.Tasks.Task<
            FSharpOption<HttpContext>
        > Invoke(
            FSharpFunc<
                HttpContext,
                System.Threading.Tasks.Task<FSharpOption<HttpContext>>
            > next,
            HttpContext ctx
        )
        {
            // Only the status code is set here; if the response has already started, the framework
            // may reject this change.
            ctx.Response.StatusCode = 404;
            // Continuing to next instead of ending the pipeline lets a later handler add content
            // while keeping the 404 status.
            return next.Invoke(ctx);
        }
    }
}
