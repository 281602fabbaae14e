/*
 * Groups the request types and HTTP endpoints for absent approval in one static class. Each
 * request class wraps one value, kept in an internal lower-case property behind a public
 * PascalCase accessor, and prints itself with the F# "%+A" format. Each endpoint property returns
 * a pair of an ApiEndpoint and a handler combinator, read afresh from
 * Implementation.AbsentApprovalApi on every access. LogCommandHandled logs a handled command and
 * passes its id through. unsafeUnrawp turns an F# option into its value or throws.
 */
using Absents;
using Absents.Db;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Core;
using Jalbeno.Data.Models;
using FsToolkit.ErrorHandling;
using System;
using System.Security.Claims;
using System.Threading.Tasks;
using TinyEventStore;
using TinyEventStore.Ef;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using TsGen;

namespace Absents;

public static class AbsentApprovalApi
{
    /// <summary>
    /// Can be built without arguments and then filled through the Command setter, as a deserializer
    /// would; until then Command is null.
    /// </summary>
    [CLIMutable]
    public sealed class AbsentApprovalRequest
    {
        /// <summary>
        /// LogCommandHandled reads this internal property directly, and the public Command accessor
        /// reads and writes the same value.
        /// </summary>
        internal AbsentApprovalCommand command { get; set; }
        public AbsentApprovalCommand Command { get => command; set => command = value; }
        /// <summary>
        /// Keeps this type's fields and properties from being trimmed away, so that
        /// reflection-based readers such as the "%+A" printer still find them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties
        ,
        typeof(AbsentApprovalRequest))]
        public AbsentApprovalRequest(AbsentApprovalCommand command)
        {
            this.command = command;
        }
        public AbsentApprovalRequest() { }

        /// <summary>
        /// Builds a new F# printf formatter for "%+A" on each call and applies it to this instance,
        /// so the text shows the object's structure rather than its type name.
        /// </summary>
        public override string ToString() =>
            PrintFormatToString(new PrintfFormat<FSharpFunc<AbsentApprovalRequest, string>, Unit, string, string, AbsentApprovalRequest>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Logs only the command's case name, not its payload, then returns id unchanged. The unnamed
    /// last int is ignored. This fits a step that must hand the id on, e.g. id 42 logs "Handled
    /// command …" and yields 42.
    /// </summary>
    internal static int LogCommandHandled(AbsentApprovalRequest request, ILogger<AbsentApprovalCommand> logger, int id, int _)
    {
        logger.LogInformation("Handled command {Command}", request.command.CaseName());
        return id;
    }

    /// <summary>
    /// Has no parameterless constructor and no setter, so Period is fixed once the request is
    /// built.
    /// </summary>
    public sealed class GetPossibleAndActualCastsRequest
    {
        internal Period period { get; }
        public Period Period => period;
        [System.Diagnostics.CodeAnalysis.DynamicDependency(
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties
        ,
        typeof(GetPossibleAndActualCastsRequest))]
        public GetPossibleAndActualCastsRequest(Period period)
        {
            this.period = period;
        }
        public override string ToString() =>
            PrintFormatToString(new PrintfFormat<FSharpFunc<GetPossibleAndActualCastsRequest, string>, Unit, string, string, GetPossibleAndActualCastsRequest>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Same shape as GetPossibleAndActualCastsRequest. It is kept as its own type so that each
    /// endpoint binds to a distinct request.
    /// </summary>
    public sealed class GetCastsRequest
    {
        internal Period period { get; }
        public Period Period => period;
        [System.Diagnostics.CodeAnalysis.DynamicDependency(
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties
        ,
        typeof(GetCastsRequest))]
        public GetCastsRequest(Period period)
        {
            this.period = period;
        }
        public override string ToString() =>
            PrintFormatToString(new PrintfFormat<FSharpFunc<GetCastsRequest, string>, Unit, string, string, GetCastsRequest>("%+A")).Invoke(this);
    }

    /// <summary>
    /// take is stored as given. Nothing here checks it, so zero or negative counts reach whatever
    /// reads Take.
    /// </summary>
    public sealed class UpcomingGeneralActivitiesRequest
    {
        internal int take { get; }
        public int Take => take;
        [System.Diagnostics.CodeAnalysis.DynamicDependency(
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties
        ,
        typeof(UpcomingGeneralActivitiesRequest))]
        public UpcomingGeneralActivitiesRequest(int take)
        {
            this.take = take;
        }
        public override string ToString() =>
            PrintFormatToString(new PrintfFormat<FSharpFunc<UpcomingGeneralActivitiesRequest, string>, Unit, string, string, UpcomingGeneralActivitiesRequest>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Has a parameterless constructor and a setter like AbsentApprovalRequest. When built without
    /// arguments, Since stays at its default, TimeSpan.Zero.
    /// </summary>
    [CLIMutable]
    public sealed class RequestOutboxStatistic
    {
        /// <summary>
        /// Backing value for Since. The constructor assigns it directly, and the public accessor
        /// reads and writes it.
        /// </summary>
        internal TimeSpan since { get; set; }
        public TimeSpan Since { get => since; set => since = value; }
        [System.Diagnostics.CodeAnalysis.DynamicDependency(
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties
        ,
        typeof(RequestOutboxStatistic))]
        public RequestOutboxStatistic(TimeSpan since)
        {
            this.since = since;
        }
        public RequestOutboxStatistic() { }
        public override string ToString() =>
            PrintFormatToString(new PrintfFormat<FSharpFunc<RequestOutboxStatistic, string>, Unit, string, string, RequestOutboxStatistic>("%+A")).Invoke(this);
    }

    /// <summary>
    /// The tuple's second item takes the next handler (HttpContext to Task of HttpContext option)
    /// and returns a handler of the same type, so endpoints can be chained. The expression body
    /// re-reads the Implementation member on each access.
    /// </summary>
    public static Tuple<
      ApiEndpoint
    , FSharpFunc<
          FSharpFunc<
              HttpContext
            , Task<FSharpOption<HttpContext>>
            >
            , FSharpFunc<
                  HttpContext
                , Task<FSharpOption<HttpContext>>
                >
              >
            > handleAbsentCommandRequest => Implementation.AbsentApprovalApi.AbsentApprovalCommandEndpoint;

    /// <summary>
    /// Forwards to OutboxStatisticsEndpoint with the same tuple shape as
    /// handleAbsentCommandRequest.
    /// </summary>
    public static Tuple<
      ApiEndpoint
    , FSharpFunc<
          FSharpFunc<
              HttpContext
            , Task<FSharpOption<HttpContext>>
            >
            , FSharpFunc<
                  HttpContext
                , Task<FSharpOption<HttpContext>>
                >
              >
            > getOutboxStatistic => Implementation.AbsentApprovalApi.OutboxStatisticsEndpoint;

    /// <summary>
    /// Forwards to GetOutboxEndpoint with the same tuple shape.
    /// </summary>
    public static Tuple<
      ApiEndpoint
    , FSharpFunc<
          FSharpFunc<
              HttpContext
            , Task<FSharpOption<HttpContext>>
            >
            , FSharpFunc<
                  HttpContext
                , Task<FSharpOption<HttpContext>>
                >
              >
            > getOutbox => Implementation.AbsentApprovalApi.GetOutboxEndpoint;

    /// <summary>
    /// Forwards to PreviewWorkflowEndpoint with the same tuple shape.
    /// </summary>
    public static Tuple<
      ApiEndpoint
    , FSharpFunc<
          FSharpFunc<
              HttpContext
            , Task<FSharpOption<HttpContext>>
            >
            , FSharpFunc<
                  HttpContext
                , Task<FSharpOption<HttpContext>>
                >
              >
            > previewWorkflow => Implementation.AbsentApprovalApi.PreviewWorkflowEndpoint;

    /// <summary>
    /// Forwards to PossibleAndActualCastsEndpoint with the same tuple shape.
    /// </summary>
    public static Tuple<
      ApiEndpoint
    , FSharpFunc<
          FSharpFunc<
              HttpContext
            , Task<FSharpOption<HttpContext>>
            >
            , FSharpFunc<
                  HttpContext
                , Task<FSharpOption<HttpContext>>
                >
              >
            > getMyPossibleAndActualCasts => Implementation.AbsentApprovalApi.PossibleAndActualCastsEndpoint;

    /// <summary>
    /// Forwards to RetryOutboxItemEndpoint with the same tuple shape.
    /// </summary>
    public static Tuple<
      ApiEndpoint
    , FSharpFunc<
          FSharpFunc<
              HttpContext
            , Task<FSharpOption<HttpContext>>
            >
            , FSharpFunc<
                  HttpContext
                , Task<FSharpOption<HttpContext>>
                >
              >
            > retryOutboxItem => Implementation.AbsentApprovalApi.RetryOutboxItemEndpoint;

    /// <summary>
    /// Forwards to GetMyCastEndpoint with the same tuple shape.
    /// </summary>
    public static Tuple<
      ApiEndpoint
    , FSharpFunc<
          FSharpFunc<
              HttpContext
            , Task<FSharpOption<HttpContext>>
            >
            , FSharpFunc<
                  HttpContext
                , Task<FSharpOption<HttpContext>>
                >
              >
            > getMyCasts => Implementation.AbsentApprovalApi.GetMyCastEndpoint;

    /// <summary>
    /// Forwards to GeneralUpcomingActivitiesEndpoint with the same tuple shape.
    /// </summary>
    public static Tuple<
      ApiEndpoint
    , FSharpFunc<
          FSharpFunc<
              HttpContext
            , Task<FSharpOption<HttpContext>>
            >
            , FSharpFunc<
                  HttpContext
                , Task<FSharpOption<HttpContext>>
                >
              >
            > getUpcomingActivities => Implementation.AbsentApprovalApi.GeneralUpcomingActivitiesEndpoint;

    /// <summary>
    /// At runtime F# represents None as null, so the null test separates None from Some. Some 5
    /// returns 5, and None throws an Exception carrying msg.
    /// </summary>
    public static a unsafeUnrawp<a>(string msg, FSharpOption<a> o)
    {
        if (o is null) { } else { return o.Value; }
        // Reached only when o is None (null), because the Some branch has already returned.
        throw new Exception(msg);
    }
}
