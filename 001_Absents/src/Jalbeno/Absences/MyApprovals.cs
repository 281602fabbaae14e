/*
 * Exposes a single query endpoint. The route and the paging result type are bound here, and
 * Absents.Queries.MyApprovals computes the list.
 */
using System;
using System.Threading.Tasks;
using Absents;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Core;
using TsGen;
using static Absents.Queries;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Jalbeno.Absences;

/// <summary>The leave requests the signed-in user approves or is told about (Absence_LeaveRequestApprover), a page at a time.</summary>

public static partial class MyApprovals
{
    /// <summary>
    /// Binds the route to the typed request and result and wraps the query as an F# function for
    /// queryEndpoint.
    /// </summary>
    public static Tuple<ApiEndpoint, HttpHandler> listMyApprovals { get; } =
        ApiUtils.queryEndpoint<GetMyApprovalsRequest, PaginatedResult<MyApprovalListItem>>("/api/absences/my-approvals",
            FuncConvert.FromFunc<HttpContext, GetMyApprovalsRequest, Task<FSharpResult<PaginatedResult<MyApprovalListItem>, AbsenceError>>>(Absents.Queries.MyApprovals));
}
