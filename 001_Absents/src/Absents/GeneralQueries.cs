/*
 * Exposes master-data lookups as endpoint and handler pairs taken from
 * Implementation.GeneralQueries, and defines the request and response records and the handler
 * functions for them. Most handlers are built by Query: it resolves JalbenoContext from the
 * request's services, runs a read-only EF Core query and turns a null answer into Error "Not
 * found". GetUserHandlers builds its result directly and uses object as its error type. The reason
 * list needs two contexts: the approval configuration comes from AbsentApprovalWorkflowDb and the
 * shift type names from JalbenoContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Absents.App.Handlers;
using Absents.Db;
using Jalbeno.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TsGen;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Absents;

/// <summary>The master data the absence pages show by id or pick from: users, persons, productions, role and shift types, departments.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class GeneralQueries
{
    /// <summary>
    /// Each property has an expression body, so it reads the matching field of
    /// Implementation.GeneralQueries on every access and returns that pair unchanged.
    /// </summary>
    public static Tuple<ApiEndpoint, HttpHandler> searchUser => Implementation.GeneralQueries.SearchUserEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getUser => Implementation.GeneralQueries.GetUserEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getRoleTypes => Implementation.GeneralQueries.RoleTypesEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getShiftTypes => Implementation.GeneralQueries.ShiftTypesEndpoint;
    /// <summary>
    /// Despite its name, this property returns AllReasonsEndpoint.
    /// </summary>
    public static Tuple<ApiEndpoint, HttpHandler> getAllShiftTypes => Implementation.GeneralQueries.AllReasonsEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getRoleAndProductionName => Implementation.GeneralQueries.ProductionAndRoleNameEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getUserNameEndpoint => Implementation.GeneralQueries.GetUsernameEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getDepartments => Implementation.GeneralQueries.DepartmentsEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getProfile => Implementation.GeneralQueries.ProfileEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getAuthStatus => Implementation.GeneralQueries.AuthStatusEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getPersonName => Implementation.GeneralQueries.PersonNameEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getProduction => Implementation.GeneralQueries.GetProductionEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getProductions => Implementation.GeneralQueries.ProductionsEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getActivityTypes => Implementation.GeneralQueries.ActivityTypesEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getPerson => Implementation.GeneralQueries.GetPersonEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getActivities => Implementation.GeneralQueries.ActivitiesEndpoint;

    [CLIMutable] public sealed record UntypedSearchParams(int Page, int PageSize, string Search);
    [CLIMutable] public sealed record UserSearch(string Search);
    /// <summary>
    /// PersonId is None when the user row has no person.
    /// </summary>
    public sealed record SimpleUser(int Id, string UserName, FSharpOption<int> PersonId);
    [CLIMutable] public sealed record GetUser(int Id);
    public sealed record RoleTypeDto(int Id, string Name);
    /// <summary>The reasons of one workflow (an approval configuration).</summary>
    [CLIMutable] public sealed record GetAvailableReasons(int WorkflowId);
    public sealed record ShiftTypeDto(int Id, string Name);
    [CLIMutable] public sealed record GetRoleNameRequest(int ProductionId, int RoleTypeId);
    public sealed record GetRoleAndProductionNameResponse(string RoleName, string ProductionName);
    [CLIMutable] public sealed record GetUserName(int UserId);
    public sealed record DepartmentDto(int Id, string Name);
    public sealed record Profile(int UserId, string UserName, FSharpOption<int> PersonId);
    public sealed record AuthStatus(bool IsAuthenticated, FSharpOption<int> UserId);
    [CLIMutable] public sealed record GetPersonNameRequest(int PersonId);
    [CLIMutable] public sealed record GetProductionRequest(int ProductionId);
    public sealed record ProductionDetailsDto(int Id, string Title, int OwnerGroupId);
    public sealed record ProductionDto(int Id, string Title);
    public sealed record ActivityTypeDto(int Id, string Name);
    [CLIMutable] public sealed record GetPersonRequest(int PersonId);
    public sealed record PersonDetailDto(int Id, string FirstName, string LastName);
    [CLIMutable] public sealed record GetProductionDetails(int ProductionId);

    /// <summary>
    /// Builds a curried F# function from context and request to a task of result. Only a null
    /// answer becomes Error "Not found", so list queries never fail this way: an empty table gives
    /// Ok with an empty list. Single-row lookups use SingleOrDefaultAsync, so a missing row yields
    /// null and therefore Error "Not found", while two matching rows make the query throw instead.
    /// </summary>
    private static FSharpFunc<HttpContext, FSharpFunc<TRequest, Task<FSharpResult<TResponse, string>>>> Query<TRequest, TResponse>(Func<JalbenoContext, HttpContext, TRequest, Task<TResponse>> query) =>
        FuncConvert.FromFunc(async (HttpContext ctx, TRequest request) =>
        {
            var result = await query(ctx.RequestServices.GetRequiredService<JalbenoContext>(), ctx, request);
            return result == null ? FSharpResult<TResponse, string>.NewError("Not found") : FSharpResult<TResponse, string>.NewOk(result);
        });

    internal static class SearchUserHandlers
    {
        /// <summary>
        /// Matches only accounts of UserType.User. A null or empty search matches all of them, and
        /// otherwise it keeps user names that contain the text. Results are sorted by user name and
        /// cut to the first 50; there is no page parameter here.
        /// </summary>
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<UserSearch, Task<FSharpResult<List<SimpleUser>, string>>>> Instance = Query<UserSearch, List<SimpleUser>>((db, ctx, r) =>
            db.Users.AsNoTracking().Where(u => u.UserType == Jalbeno.DataTypes.Enums.UserType.User && (string.IsNullOrEmpty(r.Search) || u.UserName.Contains(r.Search)))
                .OrderBy(u => u.UserName).Take(50).Select(u => new SimpleUser(u.UserId, u.UserName, OptionModule.OfNullable(u.PersonId))).ToListAsync());
    }

    internal static class GetUserHandlers
    {
        /// <summary>
        /// Built without Query, so the error side is typed object. It still yields "Not found" for
        /// an unknown id.
        /// </summary>
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<GetUser, Task<FSharpResult<SimpleUser, object>>>> Instance = FuncConvert.FromFunc(async (HttpContext ctx, GetUser r) =>
        {
            var user = await ctx.RequestServices.GetRequiredService<JalbenoContext>().Users.AsNoTracking().Where(u => u.UserId == r.Id)
                .Select(u => new SimpleUser(u.UserId, u.UserName, OptionModule.OfNullable(u.PersonId))).SingleOrDefaultAsync();
            return user == null ? FSharpResult<SimpleUser, object>.NewError("Not found") : FSharpResult<SimpleUser, object>.NewOk(user);
        });
    }

    internal static class RoleTypesHandlers
    {
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<Unit, Task<FSharpResult<IEnumerable<RoleTypeDto>, string>>>> Instance = Query<Unit, IEnumerable<RoleTypeDto>>(async (db, ctx, _) =>
            await db.RoleTypes.AsNoTracking().OrderBy(x => x.Name).Select(x => new RoleTypeDto(x.RoleTypeId, x.Name)).ToListAsync());
    }

    internal static class ShiftTypesHandlers
    {
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<GetAvailableReasons, Task<FSharpResult<FSharpList<ShiftTypeDto>, string>>>> Instance = Query<GetAvailableReasons, FSharpList<ShiftTypeDto>>(async (db, ctx, r) =>
        {
            // The configuration is looked up by id without an IsActive filter, so an inactive
            // workflow still lists its reasons. An unknown id returns null, which Query reports as
            // "Not found".
            var config = await ctx.RequestServices.GetRequiredService<AbsentApprovalWorkflowDb>().AbsenceConfigs.AsNoTracking().SingleOrDefaultAsync(c => c.Id == r.WorkflowId);
            if (config == null) return null;
            // Reason ids are the wrapped integers of reasonList. An empty list gives Ok with no
            // shift types, and ids that have no ShiftTypes row are dropped silently.
            var ids = config.Data.reasonList.Select(x => x.Item).ToList();
            return ListModule.OfSeq(await db.ShiftTypes.AsNoTracking().Where(x => ids.Contains(x.ShiftTypeId)).OrderBy(x => x.Name).Select(x => new ShiftTypeDto(x.ShiftTypeId, x.Name)).ToListAsync());
        });
    }

    internal static class AllReasonsHandlers
    {
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<Unit, Task<FSharpResult<FSharpList<ShiftTypeDto>, string>>>> Instance = Query<Unit, FSharpList<ShiftTypeDto>>(async (db, ctx, _) =>
            ListModule.OfSeq(await db.ShiftTypes.AsNoTracking().OrderBy(x => x.Name).Select(x => new ShiftTypeDto(x.ShiftTypeId, x.Name)).ToListAsync()));
    }

    internal static class ProductionRoleHandlers
    {
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<GetRoleNameRequest, Task<FSharpResult<GetRoleAndProductionNameResponse, string>>>> Instance = Query<GetRoleNameRequest, GetRoleAndProductionNameResponse>(async (db, ctx, r) =>
        {
            // Both names are read one after the other. If either is missing the whole answer is
            // "Not found": for example, an existing role with an unknown production id gives Error
            // "Not found", not a half-filled response.
            var role = await db.RoleTypes.AsNoTracking().Where(x => x.RoleTypeId == r.RoleTypeId).Select(x => x.Name).SingleOrDefaultAsync();
            var production = await db.Productions.AsNoTracking().Where(x => x.ProductionId == r.ProductionId).Select(x => x.Title).SingleOrDefaultAsync();
            return role == null || production == null ? null : new GetRoleAndProductionNameResponse(role, production);
        });
    }

    internal static class UsernameHandlers
    {
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<GetUserName, Task<FSharpResult<string, string>>>> Instance = Query<GetUserName, string>((db, ctx, r) =>
            db.Users.AsNoTracking().Where(u => u.UserId == r.UserId).Select(u => u.UserName).SingleOrDefaultAsync());
    }

    internal static class DepartmentsHandlers
    {
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<Unit, Task<FSharpResult<IEnumerable<DepartmentDto>, string>>>> Instance = Query<Unit, IEnumerable<DepartmentDto>>(async (db, ctx, _) =>
            await db.Departments.AsNoTracking().OrderBy(x => x.Name).Select(x => new DepartmentDto(x.DepartmentId, x.Name)).ToListAsync());
    }

    internal static class ProfileHandlers
    {
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<Unit, Task<FSharpResult<Profile, string>>>> Instance = Query<Unit, Profile>((db, ctx, _) =>
        {
            // GetCurrentUserId throws NotAuthenticatedException for an anonymous request, so that
            // case is an exception, not "Not found".
            var id = ctx.GetCurrentUserId().Item;
            return db.Users.AsNoTracking().Where(u => u.UserId == id).Select(u => new Profile(u.UserId, u.UserName, OptionModule.OfNullable(u.PersonId))).SingleOrDefaultAsync();
        });
    }

    internal static class AuthStatusHandlers
    {
        /// <summary>
        /// Never "Not found", because the record is always built. The two fields are read
        /// independently: an authenticated identity whose NameIdentifier is not a number gives
        /// IsAuthenticated true with UserId None.
        /// </summary>
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<Unit, Task<FSharpResult<AuthStatus, string>>>> Instance = Query<Unit, AuthStatus>((db, ctx, _) =>
        {
            var id = ctx.TryGetCurrentUserId();
            return Task.FromResult(new AuthStatus(ctx.User?.Identity?.IsAuthenticated == true, id == null ? null : FSharpOption<int>.Some(id.Value.Item)));
        });
    }

    internal static class PersonNameHandlers
    {
        /// <summary>
        /// The full name is first and last name joined by one space. An unknown person id gives
        /// "Not found".
        /// </summary>
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<GetPersonNameRequest, Task<FSharpResult<string, string>>>> Instance = Query<GetPersonNameRequest, string>((db, ctx, r) =>
            db.Persons.AsNoTracking().Where(x => x.PersonId == r.PersonId).Select(x => x.FirstName + " " + x.LastName).SingleOrDefaultAsync());
    }

    internal static class ProductionHandlers
    {
        /// <summary>
        /// OwnerGroupId is sent along with the title.
        /// </summary>
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<GetProductionRequest, Task<FSharpResult<ProductionDetailsDto, string>>>> Instance = Query<GetProductionRequest, ProductionDetailsDto>((db, ctx, r) =>
            db.Productions.AsNoTracking().Where(x => x.ProductionId == r.ProductionId).Select(x => new ProductionDetailsDto(x.ProductionId, x.Title, x.OwnerGroupId)).SingleOrDefaultAsync());
    }

    internal static class ProductionsHandlers
    {
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<Unit, Task<FSharpResult<IEnumerable<ProductionDto>, string>>>> Instance = Query<Unit, IEnumerable<ProductionDto>>(async (db, ctx, _) =>
            await db.Productions.AsNoTracking().OrderBy(x => x.Title).Select(x => new ProductionDto(x.ProductionId, x.Title)).ToListAsync());
    }

    internal static class ActivityTypesHandlers
    {
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<Unit, Task<FSharpResult<IEnumerable<ActivityTypeDto>, string>>>> Instance = Query<Unit, IEnumerable<ActivityTypeDto>>(async (db, ctx, _) =>
            await db.ActivityTypes.AsNoTracking().OrderBy(x => x.Name).Select(x => new ActivityTypeDto(x.ActivityTypeId, x.Name)).ToListAsync());
    }

    internal static class PersonHandlers
    {
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<GetPersonRequest, Task<FSharpResult<PersonDetailDto, string>>>> Instance = Query<GetPersonRequest, PersonDetailDto>((db, ctx, r) =>
            db.Persons.AsNoTracking().Where(x => x.PersonId == r.PersonId).Select(x => new PersonDetailDto(x.PersonId, x.FirstName, x.LastName)).SingleOrDefaultAsync());
    }

    internal static class ActivitiesHandlers
    {
        /// <summary>
        /// An unknown production has no activities, so it gives Ok with an empty list rather than
        /// "Not found". Activities are ordered by date.
        /// </summary>
        internal static readonly FSharpFunc<HttpContext, FSharpFunc<GetProductionDetails, Task<FSharpResult<IEnumerable<ActivityDto>, string>>>> Instance = Query<GetProductionDetails, IEnumerable<ActivityDto>>(async (db, ctx, r) =>
            await db.Activities.AsNoTracking().Where(x => x.ProductionId == r.ProductionId).OrderBy(x => x.Date).Select(x => new ActivityDto(x.ActivityId, x.Date, x.ProductionId)).ToListAsync());
    }
}
