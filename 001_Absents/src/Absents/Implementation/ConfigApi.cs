/*
 * Serves the HTTP endpoints that create, update, delete, clone, read, list, activate and validate
 * approval configurations, and works out each user's admin rights over them. Every endpoint is
 * built through Handler, so each request first runs Run. Run loads the caller's permissions from
 * their user groups and rejects anyone without settings-page access before the endpoint body runs.
 * Mutating endpoints that target a stored configuration then go through FindModifiable, which
 * checks that the row exists and that the caller may change it. Submitted configurations also pass
 * Validate before anything is saved, and SaveChangesAsync is the last step of each mutation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Absents;
using Absents.App.Handlers;
using Absents.Db;
using Jalbeno.Absences.Config;
using Jalbeno.Data;
using Jalbeno.DataTypes.Enums;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TsGen;
using static Absents.ConfigApi;
using static Jalbeno.Absences.ApiUtils;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Absents.Implementation;

using Permissions = Absents.ConfigApi.Permissions; // inside the namespace, so that it wins over the type Absents.Permissions

/// <summary>The values and endpoints of Absents.ConfigApi: approval configurations are stored, changed and listed by their admins.</summary>
internal static class ConfigApi
{
    /// <summary>
    /// Every ts_Module value that ModuleIsSetPredicate keeps, computed once when the class is
    /// initialized; the later module lists are derived from this array.
    /// </summary>
    internal static readonly ts_Module[] moduleArrayValue = Enum.GetValues<ts_Module>().Where(ModuleIsSetPredicate.Instance.Invoke).ToArray();
    /// <summary>
    /// The same modules as an F# list, for the F# helpers such as ListModule.Filter in
    /// getPermissions.
    /// </summary>
    internal static readonly FSharpList<ts_Module> modulesValue = ListModule.OfArray(moduleArrayValue);
    /// <summary>
    /// The maps apply innermost first: ModuleToNameSelector, then StripVelmetraPrefix, then
    /// CapitalizeFirstLetter, then the "Admin" suffix. This yields one admin group name per module,
    /// in module order.
    /// </summary>
    internal static readonly FSharpList<string> allAdminNamesValue =
        ListModule.Map(FuncConvert.FromFunc((string x) => x + "Admin"), ListModule.Map(CapitalizeFirstLetter.Instance, ListModule.Map(StripVelmetraPrefix.Instance, ListModule.Map(ModuleToNameSelector.Instance, modulesValue))));

    /// <summary>
    /// The rights of the signed-in user on approval configurations, from the admin groups (names ending in "Admin") the user
    /// is a member of: MasterAdmin may change every configuration, a module's admin those of that module.
    /// </summary>
    internal static async Task<Permissions> getPermissions(HttpContext ctx)
    {
        // Item unwraps the option that GetCurrentUserId returns.
        var userId = ctx.GetCurrentUserId().Item;
        var db = ctx.RequestServices.GetRequiredService<JalbenoContext>();
        // A single query loads every group the user belongs to; the admin filtering below runs in
        // memory on that list.
        var groups = await db.UserGroupMembers.Where(m => m.UserId == userId).Select(m => m.UserGroup).ToListAsync();
        // Only groups that UserIsAdminFilter accepts remain, and they are reduced to their names.
        // These names are what MasterAdmin and the per-module checks compare against.
        var adminGroups = ListModule.OfSeq(groups.Where(UserIsAdminFilter.Instance.Invoke).Select(UserNameSelector.Instance.Invoke));
        var isWebAdmin = adminGroups.Contains("MasterAdmin");
        // A module is kept when HasAdminGroupForModule finds a matching name among the user's
        // admin group names.
        var adminModules = ListModule.Filter(new HasAdminGroupForModule(adminGroups), modulesValue);
        // The last argument is true when the user is MasterAdmin or administers at least one
        // module.
        return new Permissions(isWebAdmin, adminGroups, adminModules, isWebAdmin || !adminModules.IsEmpty);
    }

    /// <summary>
    /// Shorthands that keep the endpoint bodies free of the long FSharpResult type arguments.
    /// </summary>
    private static FSharpResult<T, AbsenceError> Ok<T>(T value) => FSharpResult<T, AbsenceError>.NewOk(value);
    private static FSharpResult<T, AbsenceError> Error<T>(AbsenceError error) => FSharpResult<T, AbsenceError>.NewError(error);

    /// <summary>
    /// Turns a four-argument C# handler into the curried F# function that the endpoint helpers
    /// take: first the context, then the request. Every call is routed through Run.
    /// </summary>
    private static FSharpFunc<HttpContext, FSharpFunc<TRequest, Task<FSharpResult<TResponse, AbsenceError>>>> Handler<TRequest, TResponse>(
        Func<HttpContext, Permissions, AbsentApprovalWorkflowDb, TRequest, Task<FSharpResult<TResponse, AbsenceError>>> handle) =>
        FuncConvert.FromFunc((HttpContext ctx, TRequest request) => Run(ctx, request, handle));

    /// <summary>
    /// Permissions are loaded once per request and handed to the handler. As a result, every
    /// endpoint in this class, including get, list and validate, requires settings-page access.
    /// </summary>
    private static async Task<FSharpResult<TResponse, AbsenceError>> Run<TRequest, TResponse>(HttpContext ctx, TRequest request,
        Func<HttpContext, Permissions, AbsentApprovalWorkflowDb, TRequest, Task<FSharpResult<TResponse, AbsenceError>>> handle)
    {
        var permissions = await getPermissions(ctx);
        var visit = requireCanVisitSettingsPage(permissions);
        // The workflow database is resolved only after the access check succeeds. A rejected
        // request therefore never reaches the handler or the database.
        return visit.IsError ? Error<TResponse>(visit.ErrorValue) : await handle(ctx, permissions, ctx.RequestServices.GetRequiredService<AbsentApprovalWorkflowDb>(), request);
    }

    /// <summary>
    /// Wraps the list of problems from validate into a WorkflowConfigurationProblem error. The Ok
    /// case carries null, which is how F# unit appears in C#.
    /// </summary>
    private static FSharpResult<Unit, AbsenceError> Validate(AbsentApprovalConfig config)
    {
        var valid = AbsentApprovalConfigModule.validate(config);
        return valid.IsError ? FSharpResult<Unit, AbsenceError>.NewError(AbsenceError.NewWorkflowConfigurationProblem(valid.ErrorValue)) : FSharpResult<Unit, AbsenceError>.NewOk(null);
    }

    /// <summary>
    /// Existence is checked before permission, so an unknown id gives NotFound rather than a
    /// permission error.
    /// </summary>
    private static async Task<FSharpResult<AbsenceConfigStorageObject, AbsenceError>> FindModifiable(AbsentApprovalWorkflowDb db, Permissions permissions, int id)
    {
        // FindAsync returns a tracked entity, so callers can change its properties and persist
        // them with SaveChangesAsync without attaching it.
        var stored = await db.AbsenceConfigs.FindAsync(id);
        if (stored == null) return Error<AbsenceConfigStorageObject>(AbsenceError.NewNotFound($"Workflow {id} not found"));
        // The check runs against the stored data, so a user cannot touch a configuration that
        // belongs to a module they do not administer.
        var allowed = requireModificationIsAllowed(permissions, stored.Data);
        return allowed.IsError ? Error<AbsenceConfigStorageObject>(allowed.ErrorValue) : Ok(stored);
    }

    /// <summary>
    /// Creating checks permission on the submitted data first, then validates it. The stored row
    /// starts active, and its Modules column is copied from the configuration's moduleList.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, HttpHandler> createEndpoint = mutationEndpoint<CreateApprovalConfigRequest, int>("/api/absent-approval/config/create",
        Handler<CreateApprovalConfigRequest, int>(async (ctx, permissions, db, request) =>
        {
            var allowed = requireModificationIsAllowed(permissions, request.Data);
            if (allowed.IsError) return Error<int>(allowed.ErrorValue);
            var valid = Validate(request.Data);
            if (valid.IsError) return Error<int>(valid.ErrorValue);
            // Only the edges are passed through WithFilteredEdges before storing; the other lists
            // are stored as submitted.
            var stored = new AbsenceConfigStorageObject { Data = WithFilteredEdges(request.Data), IsActive = true, Modules = request.Data.moduleList };
            db.AbsenceConfigs.Add(stored);
            await db.SaveChangesAsync();
            // The Id is read after SaveChangesAsync, once the save has filled in the new row's
            // key.
            return Ok(stored.Id);
        }));

    internal static readonly Tuple<ApiEndpoint, HttpHandler> updateEndpoint = mutationEndpoint<UpdateApprovalConfigRequest, int>("/api/absent-approval/config/update",
        Handler<UpdateApprovalConfigRequest, int>(async (ctx, permissions, db, request) =>
        {
            // Permission is checked twice: on the stored row, so another module's configuration
            // cannot be taken over, and on the new data, so a configuration cannot be moved to an
            // unadministered module.
            var found = await FindModifiable(db, permissions, request.AbsentApprovalConfigId);
            if (found.IsError) return Error<int>(found.ErrorValue);
            var allowed = requireModificationIsAllowed(permissions, request.Data);
            if (allowed.IsError) return Error<int>(allowed.ErrorValue);
            var valid = Validate(request.Data);
            if (valid.IsError) return Error<int>(valid.ErrorValue);
            // Data and Modules are replaced, while IsActive keeps its stored value.
            found.ResultValue.Data = WithFilteredEdges(request.Data);
            found.ResultValue.Modules = request.Data.moduleList;
            await db.SaveChangesAsync();
            return Ok(found.ResultValue.Id);
        }));

    /// <summary>
    /// Returns the requested id once the tracked row is removed and saved.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, HttpHandler> deleteEndpoint = mutationEndpoint<DeleteConfigRequest, int>("/api/absent-approval/config/delete",
        Handler<DeleteConfigRequest, int>(async (ctx, permissions, db, request) =>
        {
            var found = await FindModifiable(db, permissions, request.Id);
            if (found.IsError) return Error<int>(found.ErrorValue);
            db.AbsenceConfigs.Remove(found.ResultValue);
            await db.SaveChangesAsync();
            return Ok(request.Id);
        }));

    internal static readonly Tuple<ApiEndpoint, HttpHandler> cloneEndpoint = mutationEndpoint<CloneConfigRequest, int>("/api/absent-approval/config/clone",
        Handler<CloneConfigRequest, int>(async (ctx, permissions, db, request) =>
        {
            var found = await FindModifiable(db, permissions, request.Id);
            if (found.IsError) return Error<int>(found.ErrorValue);
            // The clone keeps every list of the source, and only the name gets the suffix. The
            // source's stored Modules are copied, not recomputed from its moduleList.
            var c = found.ResultValue.Data;
            // The copy starts inactive, so it serves no request before it is edited and switched on.
            var copy = new AbsenceConfigStorageObject
            {
                Data = new AbsentApprovalConfig(c.configName + " (Kopie)", c.nodeList, c.edgeList, c.reasonList, c.adminList, c.requestFormConfig, c.moduleList),
                IsActive = false, Modules = found.ResultValue.Modules,
            };
            // The copy is not passed through Validate or WithFilteredEdges again; its data comes
            // straight from the stored source.
            db.AbsenceConfigs.Add(copy);
            await db.SaveChangesAsync();
            return Ok(copy.Id);
        }));

    /// <summary>
    /// Reads any configuration by id with no modification check, so settings-page access alone is
    /// enough. AsNoTracking is used because nothing is saved.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, HttpHandler> getSingleConfigEndpoint = queryEndpoint<GetAbsentApprovalConfig, AbsenceConfigStorageObject>("/api/absent-approval/config/get",
        Handler<GetAbsentApprovalConfig, AbsenceConfigStorageObject>(async (ctx, permissions, db, request) =>
        {
            var stored = await db.AbsenceConfigs.AsNoTracking().SingleOrDefaultAsync(c => c.Id == request.AbsentApprovalConfigId);
            return stored == null ? Error<AbsenceConfigStorageObject>(AbsenceError.NewNotFound($"Workflow {request.AbsentApprovalConfigId} not found")) : Ok(stored);
        }));

    /// <summary>
    /// The request type is Unit because this endpoint is registered without input.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, HttpHandler> listConfigsEndpoint = queryEndpointWithoutInput<IEnumerable<ApprovalConfigListDto>>("/api/absent-approval/config/list",
        Handler<Unit, IEnumerable<ApprovalConfigListDto>>(async (ctx, permissions, db, _) =>
        {
            // Loads every configuration, ordered by Id so the list order is stable between calls.
            var stored = await db.AbsenceConfigs.AsNoTracking().OrderBy(c => c.Id).ToListAsync();
            // The list names the modules a configuration serves, as their admins know them.
            return Ok<IEnumerable<ApprovalConfigListDto>>(stored.Select(c => new ApprovalConfigListDto(c.Id, c.Data.configName,
                string.Join(", ", c.Modules.Select(ModuleToNameSelector.Instance.Invoke).Select(StripVelmetraPrefix.Instance.Invoke).Select(CapitalizeFirstLetter.Instance.Invoke)))).ToList());
        }));

    /// <summary>
    /// Changes only the active flag, after the same existence and permission checks as update and
    /// delete.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, HttpHandler> setIsActiveEndpoint = mutationEndpoint<SetIsActiveRequest, int>("/api/absent-approval/config/set-is-active",
        Handler<SetIsActiveRequest, int>(async (ctx, permissions, db, request) =>
        {
            var found = await FindModifiable(db, permissions, request.Id);
            if (found.IsError) return Error<int>(found.ErrorValue);
            found.ResultValue.IsActive = request.IsActive;
            await db.SaveChangesAsync();
            return Ok(request.Id);
        }));

    /// <summary>The problems of a configuration, none when it can be stored.</summary>
    internal static readonly Tuple<ApiEndpoint, HttpHandler> validateConfigEndpoint = mutationEndpoint<AbsentApprovalConfig, FSharpList<string>>("/api/absent-approval/config/validate",
        Handler<AbsentApprovalConfig, FSharpList<string>>((ctx, permissions, db, config) =>
        {
            // This endpoint never fails on an invalid configuration; it returns its problems as
            // the result, or an empty list when there are none. It touches no database.
            var valid = AbsentApprovalConfigModule.validate(config);
            return Task.FromResult(Ok(valid.IsError ? valid.ErrorValue : FSharpList<string>.Empty));
        }));
}
