/*
 * Builds, in a static constructor, the route tables that pair each absence API endpoint
 * description with its Giraffe handler. One list runs a fixed array of endpoint tuples through a
 * per-entry mapper. Another holds the entries of the authenticated endpoint list. A third turns
 * every endpoint into a plain handler and ends with a catch-all that answers "Not found". The
 * readonly fields are all set when the class is first used, so callers only ever read finished
 * lists.
 */
namespace Jalbeno.Absences.Implementation
{

    using Giraffe;
    using System;
    using TsGen;
    using Microsoft.FSharp.Core;
    using Microsoft.AspNetCore.Http;
    using Microsoft.FSharp.Collections;
    using System.Threading.Tasks;
    using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

    internal static class AbsenceEndpoints
    {
        /// <summary>
        /// Each handler follows the aliased Giraffe shape. It takes the next step and returns a
        /// step from HttpContext to a Task of an optional context, where None means the request was
        /// not handled.
        /// </summary>
        internal static readonly FSharpList<Tuple<ApiEndpoint, HttpHandler>> EndpointRoutes;

        internal static readonly FSharpList<Tuple<ApiEndpoint, HttpHandler>> AuthorizedRoutes;

        internal static readonly FSharpList<HttpHandler> CombinedRoutes;

        internal static int EndpointCount;

        static AbsenceEndpoints()
        {
            // ListModule.Map keeps length and order, so the 31 tuples in the array yield 31
            // entries in the same order. The mapper builds each entry from one tuple.
            EndpointRoutes =
                ListModule.Map<Tuple<ApiEndpoint, HttpHandler>, Tuple<ApiEndpoint, HttpHandler>>(
                    Jalbeno.Absences.AbsenceEndpoints.EndpointAuthenticationMapper.Instance,
                    ListModule.OfArray(new Tuple<ApiEndpoint, HttpHandler>[]
                    {
                        Absents.QueryEventLog.getAllEvents,
                        Absents.QueryEventLog.getStream,
                        Absents.AbsentApprovalApi.handleAbsentCommandRequest,
                        Absents.AbsentApprovalApi.previewWorkflow,
                        Absents.Queries.getAbsentApprovalRequestForReview,
                        Absents.Queries.getMyLeaveRequest,
                        Absents.Queries.listMyRequests,
                        Jalbeno.Absences.MyApprovals.listMyApprovals,
                        Jalbeno.Absences.GetAvailableWorkflows.getAvailableWorkflows,
                        Jalbeno.Absences.GetAvailableWorkflows.getWorkflow,
                        Absents.Queries.getActivitiesAndBasicCastsInPeriod,
                        Absents.ConfigApi.create,
                        Absents.ConfigApi.update,
                        Absents.ConfigApi.delete,
                        Absents.ConfigApi.clone,
                        Absents.ConfigApi.getSingleConfig,
                        Absents.ConfigApi.listConfigs,
                        Absents.ConfigApi.setIsActive,
                        Absents.ConfigApi.validateConfig,
                        Absents.GeneralQueries.getRoleAndProductionName,
                        Absents.GeneralQueries.getDepartments,
                        Absents.GeneralQueries.getUserNameEndpoint,
                        Absents.GeneralQueries.getShiftTypes,
                        Absents.GeneralQueries.getAllShiftTypes,
                        Absents.GeneralQueries.searchUser,
                        Absents.GeneralQueries.getRoleTypes,
                        Absents.GeneralQueries.getPersonName,
                        Absents.GeneralQueries.getPerson,
                        Jalbeno.Absences.OutboxApi.getOutbox,
                        Jalbeno.Absences.OutboxApi.retryOutboxItem,
                        Jalbeno.Absences.OutboxApi.getOutboxStatistic,
                    }));

            // Appending the empty list leaves the content and order of authenticatedEndpoints
            // unchanged.
            AuthorizedRoutes =
                Operators.op_Append(
                    Jalbeno.Absences.AbsenceEndpoints.authenticatedEndpoints,
                    FSharpList<Tuple<ApiEndpoint, HttpHandler>>.Empty);

            // The converter turns each entry of allEndpoints into a bare handler, and the composed
            // catch-all is placed after them. Anything that tries handlers in list order therefore
            // reaches it only after every endpoint handler. Because >=> runs each stage only when
            // the previous one passes the request on, "Not found" is written only when both the
            // route filter and the not-found handler let the request through.
            CombinedRoutes =
                Operators.op_Append(
                    ListModule.Map<Tuple<ApiEndpoint, HttpHandler>, HttpHandler>(
                        Jalbeno.Absences.AbsenceEndpoints.GiraffeEndpointConverter.Instance,
                        Jalbeno.Absences.AbsenceEndpoints.allEndpoints),
                    FSharpList<HttpHandler>.Cons(
                        FSharpFunc<HttpHandler, HttpHandler>.InvokeFast(
                            Giraffe.Core.op_GreaterEqualsGreater,
                            FSharpFunc<HttpHandler, HttpHandler>.InvokeFast(
                                Giraffe.Core.op_GreaterEqualsGreater,
                                Jalbeno.Absences.AbsenceEndpoints.ApiRouteFilter.Instance,
                                Jalbeno.Absences.AbsenceEndpoints.NotFoundHandler.Instance),
                            Giraffe.Core.text("Not found")),
                        FSharpList<HttpHandler>.Empty));
        }
    }
}
