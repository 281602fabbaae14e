/*
 * Exposes two read-only HTTP query endpoints over the leave-request event store, both gated on the
 * caller being allowed to visit the workflow settings page. One returns every stored event, and
 * the other loads one stream and replays its events into an approval state. The handler singletons
 * nested here are wired to fixed routes by static fields in Absents.Implementation.QueryEventLog.
 * The public properties only hand back those prebuilt endpoint tuples, and the static constructor
 * makes sure the fields are built before either property is read.
 */
using Absents;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using TinyEventStore;
using TinyEventStore.Ef.Storables;
using TinyTypeGen;
using TsGen;
namespace Absents
{
	
	[CompilationMapping(SourceConstructFlags.Module)]
	public static class QueryEventLog
	{
		/// <summary>
		/// Each tuple pairs an endpoint description with a Giraffe-style handler that takes the
		/// next handler and returns a new one, so callers can register the route and also read its
		/// description.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Value)]
		public static Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> getAllEvents
		{
			
			get
			{
				return Implementation.QueryEventLog.AllEventsEndpoint;
			}
		}

		[CompilationMapping(SourceConstructFlags.Value)]
		public static Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> getStream
		{
			
			get
			{
				return Implementation.QueryEventLog.StreamEndpoint;
			}
		}

		/// <summary>
		/// Each property read first triggers this constructor, so the endpoint fields are always
		/// initialised before their values are returned.
		/// </summary>
		static QueryEventLog()
		{
			// Touching a static field of Implementation.QueryEventLog runs that class's static initialiser,
			// which builds both endpoint tuples before either property is read.
			Implementation.QueryEventLog.initFlag = 0;
			_ = Implementation.QueryEventLog.initFlag;
		}

        /// <summary>
        /// CLIMutable adds the parameterless constructor and the setter, so a binder or
        /// deserializer can fill StreamId from the request input.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        [CLIMutable]
		public sealed class GetStream : IEquatable<GetStream>, System.Collections.IStructuralEquatable, IComparable<GetStream>, IComparable, System.Collections.IStructuralComparable
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal int streamId;

			[CompilationMapping(SourceConstructFlags.Field, 0)]
			public int StreamId
			{
                [DebuggerNonUserCode]
				get
				{
                    return streamId;
				}
                [DebuggerNonUserCode]
				set
				{
                    streamId = value;
				}
			}

			/// <summary>
			/// Keeps GetStream's fields and properties from being trimmed, because they are reached
			/// only by reflection when the input is bound.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GetStream))]
			public GetStream(int streamId)
			{
				this.streamId = streamId;
			}

			/// <summary>
			/// Leaves StreamId at 0 until the setter runs.
			/// </summary>
			public GetStream()
			{}

			public override string ToString()
			{
				// Formats with F#'s structured "%+A" printer, so the output shows the field name
				// as well as its value.
				return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<GetStream, string>>(new PrintfFormat<FSharpFunc<GetStream, string>, Unit, string, string, GetStream>("%+A")).Invoke(this);
			}

			/// <summary>
			/// Orders by StreamId alone and yields -1, 0 or 1; for ids 3 and 7 this gives -(1) + 0
			/// = -1. A null argument sorts before any instance, so the result is 1.
			/// </summary>
			public int CompareTo(GetStream obj)
			{
				if (this != null)
				{
					if (obj != null)
					{
						int otherStreamId = obj.StreamId;
						return -(StreamId < otherStreamId ? 1 : 0) + (StreamId > otherStreamId ? 1 : 0);
					}
					return 1;
				}
				if (obj != null)
				{
					return -1;
				}
				return 0;
			}

			public int CompareTo(object obj)
			{
				// A non-null argument that is not a GetStream makes the cast throw
				// InvalidCastException.
				return CompareTo((GetStream)obj);
			}

			/// <summary>
			/// The comparer argument is not consulted, so the result always matches
			/// CompareTo(GetStream).
			/// </summary>
			public int CompareTo(object obj, System.Collections.IComparer comp)
			{
				GetStream other = (GetStream)obj;
				if (this != null)
				{
					if (other != null)
					{
						int otherStreamId = other.StreamId;
						return -(StreamId < otherStreamId ? 1 : 0) + (StreamId > otherStreamId ? 1 : 0);
					}
					return 1;
				}
				if (other != null)
				{
					return -1;
				}
				return 0;
			}

			public int GetHashCode(System.Collections.IEqualityComparer comp)
			{
				if (this != null)
				{
					int hash = 0;
					// Since hash starts at 0, this reduces to StreamId - 1640531527 and wraps
					// silently on overflow. For example, StreamId 5 hashes to -1640531522. Equal
					// ids always give equal hashes, which keeps this consistent with Equals.
					hash = -1640531527 + (StreamId + ((hash << 6) + (hash >> 2)));
					return hash;
				}
				return 0;
			}

			[CompilerGenerated]
			public sealed override int GetHashCode()
			{
				return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
			}

			/// <summary>
			/// Equality depends only on StreamId, which matches CompareTo returning 0 and the hash
			/// being computed from the same field.
			/// </summary>
			public bool Equals(GetStream obj, System.Collections.IEqualityComparer comp)
			{
				if (this != null)
				{
					if (obj != null)
					{
						return StreamId == obj.StreamId;
					}
					return false;
				}
				return obj == null;
			}

			public bool Equals(object obj, System.Collections.IEqualityComparer comp)
			{
				GetStream getStream = this;
				// A null or a different type fails the as-cast, so the method returns false
				// instead of throwing.
				GetStream getStream2 = obj as GetStream;
				if (getStream2 != null)
				{
					return getStream.Equals(getStream2, comp);
				}
				return false;
			}

			public bool Equals(GetStream obj)
			{
				if (this != null)
				{
					if (obj != null)
					{
						return StreamId == obj.StreamId;
					}
					return false;
				}
				return obj == null;
			}

            [CompilerGenerated]
			public sealed override bool Equals(object obj)
			{
				GetStream getStream = obj as GetStream;
				if (getStream != null)
				{
					return Equals(getStream);
				}
				return false;
			}
		}

		[Serializable]
		internal sealed class EventToEnvelope : FSharpFunc<StorableEvent<int, AbsenceRequestEvent, AbsenceRequestEventHeader>, EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>>
		{
            [DebuggerNonUserCode]
            internal EventToEnvelope()
			{
			}

			/// <summary>
			/// Turns one stored row into the event envelope type that the projections and the API
			/// responses use.
			/// </summary>
			public override EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader> Invoke(StorableEvent<int, AbsenceRequestEvent, AbsenceRequestEventHeader> storableEvent)
			{
				return Storable.toEvent<int, AbsenceRequestEvent, AbsenceRequestEventHeader>(storableEvent);
			}

			internal static readonly EventToEnvelope Instance = new EventToEnvelope();
		}

		[Serializable]
		internal sealed class GetEventsHandler : OptimizedClosures.FSharpFunc<HttpContext, Unit, Task<FSharpResult<IEnumerable<EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>>, string>>>
        {
            [DebuggerNonUserCode]
            internal GetEventsHandler()
			{
			}

			/// <summary>Every stored event of every leave request, in the order they were written; for those who may visit the workflow settings.</summary>
			public override async Task<FSharpResult<IEnumerable<EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>>, string>> Invoke(HttpContext ctx, Unit _)
			{
				// The permission check runs before the database is resolved, so a denied caller
				// never reaches the store and gets only the error message back.
				var allowed = ConfigApi.requireCanVisitSettingsPage(await Implementation.ConfigApi.getPermissions(ctx));
				if (allowed.IsError) return FSharpResult<IEnumerable<EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>>, string>.NewError(allowed.ErrorValue.GetMessage());
				// GetRequiredService throws if the database context is not registered for this
				// request scope.
				var db = Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<Absents.Db.AbsentApprovalWorkflowDb>(ctx.RequestServices);
				return FSharpResult<IEnumerable<EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>>, string>.NewOk(await Jalbeno.Absences.EventStore.store.GetAllEvents(db));
			}

			internal static readonly GetEventsHandler Instance = new GetEventsHandler();
		}

		[Serializable]
		internal sealed class ApplyApprovalFold : OptimizedClosures.FSharpFunc<AbsenceRequestApproval, EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>, AbsenceRequestApproval>
        {
            [DebuggerNonUserCode]
            internal ApplyApprovalFold()
			{
			}

			/// <summary>
			/// One step of the replay: it folds a single event envelope into the approval state
			/// that has been built so far.
			/// </summary>
			public override AbsenceRequestApproval Invoke(AbsenceRequestApproval state, EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader> evt)
			{
				return Projections.apply(state, evt);
			}

			internal static readonly QueryEventLog.ApplyApprovalFold Instance = new QueryEventLog.ApplyApprovalFold();
		}

		[Serializable]
		internal sealed class VersionSelector : FSharpFunc<StorableEvent<int, AbsenceRequestEvent, AbsenceRequestEventHeader>, uint>
        {
            [DebuggerNonUserCode]
            internal VersionSelector()
			{
			}

			public override uint Invoke(StorableEvent<int, AbsenceRequestEvent, AbsenceRequestEventHeader> x)
			{
				// Reads a stored event's Version as an unsigned number.
				return (uint)x.Version;
			}

			internal static readonly QueryEventLog.VersionSelector Instance = new QueryEventLog.VersionSelector();
		}

		[Serializable]
		internal sealed class GetStreamHandler : OptimizedClosures.FSharpFunc<HttpContext, GetStream, Task<FSharpResult<AbsenceRequestApproval, string>>>
        {
            [DebuggerNonUserCode]
            internal GetStreamHandler()
			{
			}

			/// <summary>The state of one leave request, replayed from its events; for those who may visit the workflow settings.</summary>
			public override async Task<FSharpResult<AbsenceRequestApproval, string>> Invoke(HttpContext ctx, GetStream request)
			{
				var allowed = ConfigApi.requireCanVisitSettingsPage(await Implementation.ConfigApi.getPermissions(ctx));
				if (allowed.IsError) return FSharpResult<AbsenceRequestApproval, string>.NewError(allowed.ErrorValue.GetMessage());
				// The database context comes from the request's own service scope, so it is shared
				// with other services in the same request.
				var db = Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<Absents.Db.AbsentApprovalWorkflowDb>(ctx.RequestServices);
				var stream = await Jalbeno.Absences.EventStore.store.LoadStream(db, request.StreamId);
				// An empty stream counts as missing, so an unknown id returns an error instead of
				// the default state. For three events e1, e2 and e3 the result is
				// apply(apply(apply(DefaultApproval, e1), e2), e3).
				return stream.Events.Count == 0
					? FSharpResult<AbsenceRequestApproval, string>.NewError($"Stream {request.StreamId} not found")
					: FSharpResult<AbsenceRequestApproval, string>.NewOk(Microsoft.FSharp.Collections.SeqModule.Fold(ApplyApprovalFold.Instance, Projections.DefaultApproval, stream.Events));
			}

			internal static readonly GetStreamHandler Instance = new GetStreamHandler();
		}
	}
}

namespace Absents.Implementation
{
	internal static class QueryEventLog
	{
		/// <summary>
		/// Bound to a route with no request input, so the handler receives only the context and
		/// unit.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> AllEventsEndpoint = TinyTypeGen.Giraffe.queryEndpointWithoutInput<IEnumerable<EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>>, string>("/api/absents/events", Absents.QueryEventLog.GetEventsHandler.Instance);

		/// <summary>
		/// Here the handler's second argument is the GetStream record, which holds the stream id to
		/// load.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> StreamEndpoint = TinyTypeGen.Giraffe.queryEndpoint<Absents.QueryEventLog.GetStream, AbsenceRequestApproval, string>("/api/absents/stream", Absents.QueryEventLog.GetStreamHandler.Instance);

		/// <summary>
		/// Written and then read by the public class's static constructor, and only to force this
		/// class's static fields to be built; no shown code depends on its value.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static int initFlag;
	}
}
