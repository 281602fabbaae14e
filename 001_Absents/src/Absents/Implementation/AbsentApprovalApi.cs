/*
 * Declares the HTTP endpoints for absence approval, outbox handling, casts and upcoming
 * activities, each as a read-only pair of an ApiEndpoint descriptor and a handler-wrapping
 * function built by the mutationEndpoint, queryEndpoint or queryEndpointWithoutInput helpers. Most
 * handlers get a request record carrying a Tenant, open that tenant's database through GetDb and
 * return query results or a Result. Writes happen only in the command and retry endpoints: the
 * command endpoint checks a grant before submitting, and the retry endpoint saves a reset outbox
 * item before dispatching the outbox.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using Absents;
using Absents.Db;
using FsToolkit.ErrorHandling;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TinyTypeGen.Common.FSharp.CrossMapping;
using Jalbeno.Absences;
using Jalbeno.Absences.Data;
using Jalbeno.Absences.Data.Db;
using Jalbeno.Data;
using Jalbeno.TinyEventStore.Ef;
using TsGen;
using static Absents.ApprovalAlg;
using static Jalbeno.Absences.ApiUtils;
using static Jalbeno.FSharpCrossMapping.CrossMap;
using static Jalbeno.FSharpCrossMapping.MapPrimitives;
using static TsGenUtils.GeneratorUtils;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;

namespace Absents.Implementation;

/// <summary>
/// Endpoints of the absence approval api.
/// </summary>
static partial class AbsentApprovalApi
{

    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> AbsentApprovalCommandEndpoint =
        mutationEndpoint<AbsentApprovalRequest, int>(
            "/api/absent-approval/command",
            async (httpContext, rq) =>
            {
                // Changes are submitted only when IsGranted passes. Both branches report
                // LastOutboxVersion, and on success it is read after SubmitChanges, so it reflects
                // anything that call recorded.
                if (rq.req.IsGranted(rq.ten))
                {
                    await rq.req.SubmitChanges(rq.ten);
                    return (rq.ten.GetDb().LastOutboxVersion, Result.Ok(""));
                }
                return (rq.ten.GetDb().LastOutboxVersion, Result.Error("Access denied!"));
            }
        );

    /// <summary>
    /// Pairs the approval request with the tenant whose database the handler uses.
    /// </summary>
    internal record AbsentApprovalRequest(RequestAbsentApproval req, Tenant ten);

    /// <summary>
    /// Read-only query that returns outbox statistics from the request's database.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> OutboxStatisticsEndpoint =
        queryEndpoint<RequestOutboxStatistic, OutboxQueryResult<IEnumerable<OutboxItem>, IEnumerable<OutboxItem>>>(
             "/api/outbox/statistics",
             (r) => r.db.GetOutboxStatistics()
        );

    /// <summary>
    /// Takes no request body and returns the approval outbox as an F# list of records.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> GetOutboxEndpoint =
        queryEndpointWithoutInput<FSharpList<OutboxRecord<DateTime, SideEffect, int, FSharpOption<Tuple<FSharpResult<string, string>, DateTimeOffset>>>>>(
             "/api/absent-approval/get-outbox",
             async (db) => await GetApprovalOutboxAsync(db)
         );

    /// <summary>
    /// Returns the approval graph that PreviewApprovalWorkflowStepsAsync computes for the request,
    /// without the grant check the command endpoint makes.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> PreviewWorkflowEndpoint =
        mutationEndpoint<RequestAbsentApproval, AbsentApprovalGraph>(
             "/api/absent-approval/preview-workflow",
             (httpContext, req) => PreviewApprovalWorkflowStepsAsync(httpContext, req)
        );

    internal record GetPossibleAndActualCastsRequest(RequestAbsentApproval req, Tenant ten);

    /// <summary>
    /// getCastDates is called twice: once for the returned possible dates and once to load the
    /// tenant's current casts for those dates.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> PossibleAndActualCastsEndpoint =
        mutationEndpoint<GetPossibleAndActualCastsRequest, 
            Tuple<IEnumerable<PossibleCastDate>, List<Jalbeno.Data.Models.Cast>>>(
            "/api/casts/get-possible-and-actual-casts",
            async (httpContext, rq) => new Tuple<IEnumerable<PossibleCastDate>, List<Jalbeno.Data.Models.Cast>>(rq.req.getCastDates(), await rq.ten.GetDb().GetCurrentCastsAsync(rq.req.getCastDates()))
        );

    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> RetryOutboxItemEndpoint =
         mutationEndpoint<IdRequest<int>, string>(
             "/api/absent-approval/retry-outbox-item",
             async (httpContext, request) =>
             {
                 // The lookup and the update run under a tenant resolved from the request's user.
                 return await httpContext.User.WithSomeTenant(async ten =>
                 {
                     var db = ten.GetDb();
                     // Only archived items whose status is not "new item" can be retried, and
                     // their Approval is loaded with them.
                     var item = await db.OutboxItems.Archived().Include(i => i.Approval).FirstOrDefaultAsync(i => i.Id == request.Id && i.Status != "new item");
                     // A missing or ineligible item ends here with an error, and nothing is saved.
                     if (item == null)
                         return Result.Error("Outbox item not found or is not eligible for retry.");

                     // Resets the retry state so the item can run again at once, for example after
                     // RetryCount had reached its limit.
                     item.RetryCount = 0;
                     item.NextAttemptAt = System.DateTime.UtcNow;
                     item.Status = "retrying";
                     // The reset is saved before dispatching so the dispatcher reads the updated
                     // row.
                     await db.SaveChangesAsync();

                     // Dispatch is not awaited, so Ok is returned whatever the dispatch does.
                     db.DispatchOutbox();
                     return Result.Ok("");
                 });
             }
         );

    internal record GetCastsRequest(Jalbeno.Data.UserDto user, Tenant ten);

    /// <summary>
    /// Loads the casts of the user with the given Id from the tenant's database.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> GetMyCastEndpoint =
         mutationEndpoint<GetCastsRequest, List<Jalbeno.Data.Models.Cast>>(
             "/api/casts/get-my-cast",
             async (httpContext, request) => await request.ten.GetDb().FindAllMyCastsAsync(request.user.Id)
         );
                                              
    internal record UpcomingGeneralActivitiesRequest(int groupId, Tenant ten);

    /// <summary>
    /// Returns upcoming general activities for one group, grouped by date.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> GeneralUpcomingActivitiesEndpoint =
         mutationEndpoint<UpcomingGeneralActivitiesRequest, FSharpList<Tuple<System.DateOnly,
           IEnumerable<Jalbeno.Data.Models.Activity>>>>(
             "/api/activities/get-general-upcoming-activities",
             async (httpContext, request) => await request.ten.GetDb().GetUpcomingGeneralActivitiesAsync(request.groupId)
        );

    internal static int Counter;

}
