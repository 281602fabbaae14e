/*
 * Builds the service's query endpoints as static pairs of an ApiEndpoint description and a
 * Giraffe-style HttpHandler. Each pair comes from a route path and a handler singleton:
 * queryEndpoint when there is a request type, queryEndpointWithoutInput when there is not. A
 * static constructor also sets camel-case naming on the shared Json options and registers an F#
 * converter. C# runs the static field initializers in textual order before the constructor body,
 * so every endpoint pair is built before that JSON setup is applied.
 */
namespace Absents.Implementation;

using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using static Absents.GeneralQueries;
using TsGen;
using static TinyTypeGen.Giraffe;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<
    Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>,
    Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

/// <summary>
/// All members are static state: first access to any of them runs every field initializer, then the
/// static constructor, once per app domain.
/// </summary>
static class GeneralQueries
{
    /// <summary>
    /// After the constructor this refers to the same object as Json.options, not a copy, so a later
    /// change to either shows in both.
    /// </summary>
    internal static readonly JsonSerializerOptions CamelCaseJsonOptions;
    /// <summary>
    /// Left at defaults and never given the camel-case policy or a converter here; the field is not
    /// readonly, so it can be replaced at runtime.
    /// </summary>
    internal static JsonSerializerOptions JsonOptions = new();
    /// <summary>
    /// A separate instance: the converter registered in the constructor is
    /// Json.jsonFsharpConverter, not this one.
    /// </summary>
    internal static readonly JsonFSharpConverter FSharpJsonConverter;

    static GeneralQueries()
    {
        // Mutates Json.options in place; System.Text.Json throws InvalidOperationException if
        // those options were already used for serialization and are read-only.
        Json.options.PropertyNamingPolicy = JsonNamingPolicy.CamelCase;
        CamelCaseJsonOptions = Json.options;
        FSharpJsonConverter = new JsonFSharpConverter();
        // Options lock after first use; the guard then skips the add instead of throwing, which
        // leaves the converter unregistered.
        if (!Json.serializationOptions.IsReadOnly) Json.serializationOptions.Converters.Add(Json.jsonFsharpConverter);
    }

    internal static readonly Tuple<ApiEndpoint, HttpHandler> SearchUserEndpoint =
        queryEndpoint<UserSearch, List<SimpleUser>, string>("/search-user", SearchUserHandlers.Instance);

    /// <summary>
    /// Unlike every other endpoint here, the third type argument is object rather than string.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, HttpHandler> GetUserEndpoint =
        queryEndpoint<GetUser, SimpleUser, object>("/user/get-user", GetUserHandlers.Instance);

    /// <summary>
    /// This overload takes only the output and third type arguments, so the route has no request
    /// type.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, HttpHandler> RoleTypesEndpoint =
        queryEndpointWithoutInput<IEnumerable<RoleTypeDto>, string>(
            "/api/role-types",
            RoleTypesHandlers.Instance
        );

    /// <summary>
    /// Takes a GetAvailableReasons input, while AllReasonsEndpoint below returns the same
    /// FSharpList&lt;ShiftTypeDto&gt; without any input.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, HttpHandler> ShiftTypesEndpoint =
        queryEndpoint<GetAvailableReasons, Microsoft.FSharp.Collections.FSharpList<ShiftTypeDto>, string>(
            "/api/absent-approval/shift-types",
            ShiftTypesHandlers.Instance
        );

    internal static readonly Tuple<ApiEndpoint, HttpHandler> AllReasonsEndpoint =
        queryEndpointWithoutInput<Microsoft.FSharp.Collections.FSharpList<ShiftTypeDto>, string>(
            "/api/absent-approval/get-all-reasons",
            AllReasonsHandlers.Instance
        );

    internal static readonly Tuple<ApiEndpoint, HttpHandler> ProductionAndRoleNameEndpoint =
        queryEndpoint<GetRoleNameRequest, GetRoleAndProductionNameResponse, string>(
            "/api/productions/get-production-and-role-name-by-type",
            ProductionRoleHandlers.Instance
        );

    internal static readonly Tuple<ApiEndpoint, HttpHandler> GetUsernameEndpoint =
        queryEndpoint<GetUserName, string, string>("/api/get-username", UsernameHandlers.Instance);

    internal static readonly Tuple<ApiEndpoint, HttpHandler> DepartmentsEndpoint =
        queryEndpointWithoutInput<IEnumerable<DepartmentDto>, string>("/api/departments/list", DepartmentsHandlers.Instance);

    internal static readonly Tuple<ApiEndpoint, HttpHandler> ProfileEndpoint =
        queryEndpointWithoutInput<Profile, string>("/api/profile", ProfileHandlers.Instance);

    internal static readonly Tuple<ApiEndpoint, HttpHandler> AuthStatusEndpoint =
        queryEndpointWithoutInput<AuthStatus, string>("/api/auth-status", AuthStatusHandlers.Instance);

    internal static readonly Tuple<ApiEndpoint, HttpHandler> PersonNameEndpoint =
        queryEndpoint<GetPersonNameRequest, string, string>("/api/persons/get-name", PersonNameHandlers.Instance);

    internal static readonly Tuple<ApiEndpoint, HttpHandler> GetProductionEndpoint =
        queryEndpoint<GetProductionRequest, ProductionDetailsDto, string>(
            "/api/get-production",
            ProductionHandlers.Instance
        );

    internal static readonly Tuple<ApiEndpoint, HttpHandler> ProductionsEndpoint =
        queryEndpointWithoutInput<IEnumerable<ProductionDto>, string>("/api/get-productions", ProductionsHandlers.Instance);

    internal static readonly Tuple<ApiEndpoint, HttpHandler> ActivityTypesEndpoint =
        queryEndpointWithoutInput<IEnumerable<ActivityTypeDto>, string>(
            "/api/get-activity-types",
            ActivityTypesHandlers.Instance
        );

    internal static readonly Tuple<ApiEndpoint, HttpHandler> GetPersonEndpoint =
        queryEndpoint<GetPersonRequest, PersonDetailDto, string>("/api/persons/get-person", PersonHandlers.Instance);

    /// <summary>
    /// ActivityDto is written with the Absents namespace, so the type resolves there whatever the
    /// other imports bring in.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, HttpHandler> ActivitiesEndpoint =
        queryEndpoint<GetProductionDetails, IEnumerable<Absents.ActivityDto>, string>(
            "/api/get-activities",
            ActivitiesHandlers.Instance
        );
}
