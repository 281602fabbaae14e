/*
 * Declares five absence-related HTTP API endpoints, each paired with the F# handler that serves
 * it. Each field is built once, when the class is initialized, by an ApiUtils factory. The factory
 * takes a route string and a handler. It returns a tuple of an ApiEndpoint and a function that
 * takes the next HttpContext step and returns a new one. The factory's two type arguments are the
 * request and response types for that route.
 */
using TsGen;
using System;
using System.Numerics;
using System.Text.Json;
using System.Threading.Tasks;
using System.Text.Json.Nodes;
using Microsoft.FSharp.Core;

namespace Absents.Implementation {
  internal static class Queries {
    /// <summary>
    /// Built with mutationEndpoint, unlike the other four, which use queryEndpoint. Its request
    /// type is GetActivitiesAndCasts and its response type is ActivitiesAndBasicCastsInPeriod.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> ActivitiesAndBasicCastsEndpoint = Jalbeno.Absences.ApiUtils.mutationEndpoint<Absents.Queries.GetActivitiesAndCasts, Absents.Queries.ActivitiesAndBasicCastsInPeriod>("/api/activities-and-basic-casts-in-period", Absents.Queries.activitiesAndCastsHandler);
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> MyRequestsEndpoint = Jalbeno.Absences.ApiUtils.queryEndpoint<Absents.Queries.GetMyRequests, Absents.Queries.PaginatedResult<Absents.Queries.MyRequestListItem>>("/api/absent-approval/my-requests", Absents.Queries.myRequestsHandler);
    /// <summary>
    /// Takes the general UntypedSearchParams rather than a request type of its own, and returns a
    /// PaginatedResult of MyApprovalListItem.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> MyApprovalsEndpoint = Jalbeno.Absences.ApiUtils.queryEndpoint<Absents.GeneralQueries.UntypedSearchParams, Absents.Queries.PaginatedResult<Absents.Queries.MyApprovalListItem>>("/api/absent-approval/my-approvals", Absents.Queries.myApprovalsHandler);
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> MyLeaveRequestEndpoint = Jalbeno.Absences.ApiUtils.queryEndpoint<Absents.Queries.GetApprovalWorkflow, Absents.Queries.AbsentApprovalForReview>("/api/absences/get-my-leave-request", Absents.Queries.myLeaveRequestHandler);
    /// <summary>
    /// Uses the same request and response types as MyLeaveRequestEndpoint; only the route and the
    /// handler differ, so the two must not be confused when routing.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> ApprovalRequestForReviewEndpoint = Jalbeno.Absences.ApiUtils.queryEndpoint<Absents.Queries.GetApprovalWorkflow, Absents.Queries.AbsentApprovalForReview>("/api/absent-approval/get-approval-request-for-review", Absents.Queries.forReviewHandler);
  }
}
