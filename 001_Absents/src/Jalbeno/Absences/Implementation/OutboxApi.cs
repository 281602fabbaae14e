/*
 * Backs three settings endpoints over the workflow's outbox table. They show statistics and the
 * full list, and let a stored item be retried. Each handler runs its query through WithDb, which
 * checks the caller's settings permission first. A refused check returns the permission error, and
 * the database is never queried.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Absents.Db;
using Jalbeno.Absences;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using TsGen;
using static Jalbeno.Absences.ApiUtils;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Jalbeno.Absences.Implementation
{
    /// <summary>The endpoints of Jalbeno.Absences.OutboxApi: the mails the absence workflow queued, and how their sending went.</summary>
    internal static class OutboxApi
    {
        /// <summary>
        /// The query delegate runs only after the settings check passes; it gets the workflow
        /// database from the request services.
        /// </summary>
        private static async Task<FSharpResult<T, Absents.AbsenceError>> WithDb<T>(HttpContext ctx, Func<AbsentApprovalWorkflowDb, Task<T>> query)
        {
            // The outbox is the workflow's own administration: only users who may visit its settings see it.
            var visit = Absents.ConfigApi.requireCanVisitSettingsPage(await Absents.Implementation.ConfigApi.getPermissions(ctx));
            if (visit.IsError) return FSharpResult<T, Absents.AbsenceError>.NewError(visit.ErrorValue);
            return FSharpResult<T, Absents.AbsenceError>.NewOk(await query(ctx.RequestServices.GetRequiredService<AbsentApprovalWorkflowDb>()));
        }

        /// <summary>Items not yet sent and items whose last attempt failed, since the given time span ago.</summary>
        internal static Task<FSharpResult<Tuple<List<OutboxItem>, List<OutboxItem>>, Absents.AbsenceError>> GetStatistic(HttpContext ctx, Jalbeno.Absences.OutboxApi.RequestOutboxStatistic request) =>
            WithDb(ctx, async db =>
            {
                // Local time minus the requested span: a two-day span asked at 10:00 starts at
                // 10:00 two days earlier.
                var since = DateTime.Now - request.Since;
                // Filters on the "Lm" column by name through EF.Property, oldest outbox id first.
                var items = await db.OutboxItems.AsNoTracking().Where(x => EF.Property<DateTime>(x, "Lm") >= since).OrderBy(x => x.OutboxId).ToListAsync();
                // Both lists are filtered in memory from the same loaded items.
                return Tuple.Create(items.Where(Jalbeno.Absences.OutboxApi.UnattemptedItemFilter.Invoke).ToList(), items.Where(Jalbeno.Absences.OutboxApi.FailedAttemptFilter.Invoke).ToList());
            });

        internal static readonly Tuple<ApiEndpoint, HttpHandler> getOutboxStatistic =
            queryEndpoint<Jalbeno.Absences.OutboxApi.RequestOutboxStatistic, Tuple<List<OutboxItem>, List<OutboxItem>>>("/api/absences/outbox/statistic", FuncConvert.FromFunc<HttpContext, Jalbeno.Absences.OutboxApi.RequestOutboxStatistic, Task<FSharpResult<Tuple<List<OutboxItem>, List<OutboxItem>>, Absents.AbsenceError>>>(GetStatistic));

        /// <summary>
        /// Returns every item with the newest id first, without paging.
        /// </summary>
        internal static readonly Tuple<ApiEndpoint, HttpHandler> getOutbox =
            queryEndpointWithoutInput<List<OutboxItem>>("/api/absences/outbox/list", FuncConvert.FromFunc<HttpContext, Unit, Task<FSharpResult<List<OutboxItem>, Absents.AbsenceError>>>((ctx, _) =>
                WithDb(ctx, db => db.OutboxItems.AsNoTracking().OrderByDescending(x => x.OutboxId).ToListAsync())));

        /// <summary>Clears the result of an item, so the outbox sends it again.</summary>
        internal static readonly Tuple<ApiEndpoint, HttpHandler> retryOutboxItem =
            mutationEndpoint<int, int>("/api/absences/outbox/retry", FuncConvert.FromFunc<HttpContext, int, Task<FSharpResult<int, Absents.AbsenceError>>>(async (ctx, id) =>
            {
                // FindAsync returns a tracked entity, so clearing Result and saving writes the
                // change. A missing id answers false instead of throwing.
                var found = await WithDb(ctx, async db =>
                {
                    var item = await db.OutboxItems.FindAsync(id);
                    if (item == null) return false;
                    item.Result = null;
                    await db.SaveChangesAsync();
                    return true;
                });
                // A refused permission passes through unchanged, ahead of any not-found check.
                if (found.IsError) return FSharpResult<int, Absents.AbsenceError>.NewError(found.ErrorValue);
                // Success answers the same id; a missing item becomes NotFound naming that id.
                return found.ResultValue ? FSharpResult<int, Absents.AbsenceError>.NewOk(id) : FSharpResult<int, Absents.AbsenceError>.NewError(Absents.AbsenceError.NewNotFound($"Outbox item {id} not found"));
            }));
    }
}
