/*
 * Builds the Absents web API route tables once, in a static constructor, on top of Giraffe. Each
 * route pairs a TsGen.ApiEndpoint with a Giraffe handler, written here in its raw FSharpFunc form.
 * A fixed array of event-log, approval, query and config routes goes through AuthenticateEndpoint
 * to form ApiRoutes. The authenticatedEndpoints list is copied into AuthenticatedRoutes, and
 * allEndpoints is turned into handlers with a final Not found fallback. The runtime runs the
 * static constructor before any field is first read, so readers never see these lists unset.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;
using Route = System.Tuple<TsGen.ApiEndpoint, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>>;

namespace Absents.Implementation;

internal static class Endpoints
{
    /// <summary>
    /// Holds the 39 routes of the array below, each one the result of
    /// AuthenticateEndpoint.Instance, in the array's order.
    /// </summary>
    internal static readonly FSharpList<Route> ApiRoutes;

    /// <summary>
    /// Has the same elements in the same order as authenticatedEndpoints.
    /// </summary>
    internal static readonly FSharpList<Route> AuthenticatedRoutes;

    /// <summary>
    /// Holds one handler per entry of allEndpoints, in that order, followed by exactly one fallback
    /// handler as the last element.
    /// </summary>
    internal static readonly FSharpList<HttpHandler> RouteHandlers;

    internal static int RouteCount;

    static Endpoints()
    {
        // ListModule.OfArray turns the 39-element array into an F# list, and ListModule.Map
        // applies AuthenticateEndpoint.Instance to each route, so ApiRoutes also has 39 entries.
        // Adding a route means adding it to this array.
        ApiRoutes = ListModule.Map<Route, Route>(global::Absents.Endpoints.AuthenticateEndpoint.Instance, ListModule.OfArray(new Route[]
        {
            global::Absents.QueryEventLog.getAllEvents,
            global::Absents.QueryEventLog.getStream,
            global::Absents.AbsentApprovalApi.handleAbsentCommandRequest,
            global::Absents.AbsentApprovalApi.getOutbox,
            global::Absents.AbsentApprovalApi.previewWorkflow,
            global::Absents.AbsentApprovalApi.getMyPossibleAndActualCasts,
            global::Absents.AbsentApprovalApi.getUpcomingActivities,
            global::Absents.Queries.getAbsentApprovalRequestForReview,
            global::Absents.Queries.getMyLeaveRequest,
            global::Absents.Queries.listMyRequests,
            global::Absents.Queries.listMyApprovals,
            global::Jalbeno.Absences.GetAvailableWorkflows.getAvailableWorkflows,
            global::Jalbeno.Absences.GetAvailableWorkflows.getWorkflow,
            global::Absents.Queries.getActivitiesAndBasicCastsInPeriod,
            global::Absents.ConfigApi.create,
            global::Absents.ConfigApi.update,
            global::Absents.ConfigApi.delete,
            global::Absents.ConfigApi.clone,
            global::Absents.ConfigApi.getSingleConfig,
            global::Absents.ConfigApi.listConfigs,
            global::Absents.ConfigApi.setIsActive,
            global::Absents.ConfigApi.validateConfig,
            global::Absents.GeneralQueries.getRoleAndProductionName,
            global::Absents.GeneralQueries.getDepartments,
            global::Absents.GeneralQueries.getUserNameEndpoint,
            global::Absents.GeneralQueries.getShiftTypes,
            global::Absents.GeneralQueries.getAllShiftTypes,
            global::Absents.GeneralQueries.searchUser,
            global::Absents.GeneralQueries.getUser,
            global::Absents.GeneralQueries.getRoleTypes,
            global::Absents.GeneralQueries.getProfile,
            global::Absents.GeneralQueries.getPersonName,
            global::Absents.GeneralQueries.getProductions,
            global::Absents.GeneralQueries.getActivities,
            global::Absents.GeneralQueries.getActivityTypes,
            global::Absents.GeneralQueries.getPerson,
            global::Absents.GeneralQueries.getProduction,
            global::Absents.AbsentApprovalApi.retryOutboxItem,
            global::Absents.AbsentApprovalApi.getOutboxStatistic,
        }));
        // op_Append is F#'s @ operator, and appending the empty list returns a list equal to the
        // left operand.
        AuthenticatedRoutes = Operators.op_Append<Route>(global::Absents.Endpoints.authenticatedEndpoints, FSharpList<Route>.Empty);
        // The fallback chains ApiRouteFilter, NotFoundHandler and text "Not found" with Giraffe's
        // >=> operator. Giraffe stops such a chain at the first handler that returns None, so the
        // "Not found" body is written only when both earlier handlers pass the request on. Cons
        // onto Empty makes a one-item list, and appending it puts the fallback after every
        // endpoint handler.
        RouteHandlers = Operators.op_Append<HttpHandler>(
            ListModule.Map<Route, HttpHandler>(global::Absents.Endpoints.ToGiraffeEndpoint.Instance, global::Absents.Endpoints.allEndpoints),
            FSharpList<HttpHandler>.Cons(
                FSharpFunc<HttpHandler, HttpHandler>.InvokeFast<HttpHandler>(
                    global::Giraffe.Core.op_GreaterEqualsGreater,
                    FSharpFunc<HttpHandler, HttpHandler>.InvokeFast<HttpHandler>(
                        global::Giraffe.Core.op_GreaterEqualsGreater,
                        global::Absents.Endpoints.ApiRouteFilter.Instance,
                        global::Absents.Endpoints.NotFoundHandler.Instance),
                    global::Giraffe.Core.text("Not found")),
                FSharpList<HttpHandler>.Empty));
    }
}
