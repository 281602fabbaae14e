/*
 * Holds one event of a stream as an immutable record, built either by the constructor with every
 * field given or by the two factories that stamp a fresh id and the current UTC time. Equality,
 * hashing and ordering are all passed to EnvelopeComparers, with the comparer or equality rule
 * chosen here. The typed, object and comparer overloads all end in those shared helpers.
 */
using System;
using System.Collections;
using EnvelopeComparison;
using Microsoft.FSharp.Core;

namespace TinyEventStore
{
    /// <summary>
    /// One stored event of a stream with its metadata: the event's version within the stream, its id, the command or
    /// event that caused it, the correlation it belongs to, when it happened and the caller's header.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class EventEnvelope<streamId, @event, header> : IEquatable<EventEnvelope<streamId, @event, header>>, IStructuralEquatable,
        IComparable<EventEnvelope<streamId, @event, header>>, IComparable, IStructuralComparable
    {
        /// <summary>Version of the envelope format; 1 for every envelope written by this store.</summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)] public uint SchemaVersion { get; }
        [CompilationMapping(SourceConstructFlags.Field, 1)] public streamId StreamId { get; }
        [CompilationMapping(SourceConstructFlags.Field, 2)] public @event Payload { get; }
        [CompilationMapping(SourceConstructFlags.Field, 3)] public EventId EventId { get; }
        /// <summary>
        /// A null option is F#'s None. Create, and the EF conversion in Storable.toEvent, pass null
        /// here and for CorrelationId, so those envelopes carry no causation or correlation.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 4)] public FSharpOption<CausationId> CausationId { get; }
        [CompilationMapping(SourceConstructFlags.Field, 5)] public FSharpOption<CorrelationId> CorrelationId { get; }
        /// <summary>
        /// This is the event's position in its stream. The EF rows store it as an int, and
        /// Storable.toStream sorts a stream's events by this value.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 6)] public uint Version { get; }
        [CompilationMapping(SourceConstructFlags.Field, 7)] public DateTimeOffset Timestamp { get; }
        [CompilationMapping(SourceConstructFlags.Field, 8)] public header Header { get; }

        /// <summary>
        /// Fields are stored as given, with no null check or validation.
        /// </summary>
        public EventEnvelope(uint schemaVersion, streamId streamId, @event payload, EventId eventId, FSharpOption<CausationId> causationId,
            FSharpOption<CorrelationId> correlationId, uint version, DateTimeOffset timestamp, header header)
        {
            SchemaVersion = schemaVersion;
            StreamId = streamId;
            Payload = payload;
            EventId = eventId;
            CausationId = causationId;
            CorrelationId = correlationId;
            Version = version;
            Timestamp = timestamp;
            Header = header;
        }

        /// <summary>A new event of stream <paramref name="id"/> at <paramref name="version"/>, caused by nothing recorded, stamped now.</summary>
        public static EventEnvelope<streamId, @event, header> Create(streamId id, @event evt, header header, uint version) =>
            new(1u, id, evt, EventId.New(), null, null, version, DateTimeOffset.UtcNow, header);

        /// <summary>A new event caused by the command <paramref name="commandEnvelope"/>, in its stream, stamped now.</summary>
        public static EventEnvelope<streamId, @event, header> createEventMetadata<command, commandHeader>(@event evt, header header,
            CommandEnvelope<streamId, command, commandHeader> commandEnvelope, uint version, FSharpOption<CorrelationId> correlationId) =>
            new(1u, commandEnvelope.StreamId, evt, EventId.New(), FSharpOption<CausationId>.Some(TinyEventStore.CausationId.NewCommandId(commandEnvelope.CommandId)),
                correlationId, version, DateTimeOffset.UtcNow, header);

        /// <summary>
        /// A null argument counts as smaller, so any envelope compares greater than null and
        /// returns 1.
        /// </summary>
        public int CompareTo(EventEnvelope<streamId, @event, header> obj) =>
            obj == null ? 1 : EnvelopeComparers.CompareEventEnvelopesWith(LanguagePrimitives.GenericComparer, this, obj);

        /// <summary>
        /// A null argument passes the cast and reaches the null case above. An object of another
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((EventEnvelope<streamId, @event, header>)obj);

        /// <summary>
        /// This does the same as the typed CompareTo, but ordering follows the caller's comparer
        /// instead of F#'s generic comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) =>
            obj == null ? 1 : EnvelopeComparers.CompareEventEnvelopesWith(comp, this, (EventEnvelope<streamId, @event, header>)obj);

        public int GetHashCode(IEqualityComparer comp) => EnvelopeComparers.HashEventEnvelope(comp, this);

        /// <summary>
        /// The parameterless hash runs through the comparer overload with F#'s generic equality
        /// comparer.
        /// </summary>
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// A null or differently typed argument fails the pattern match, so the result is false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) =>
            obj is EventEnvelope<streamId, @event, header> that && EnvelopeComparers.EventEnvelopesEqual(this, that, comp);

        public bool Equals(EventEnvelope<streamId, @event, header> obj) => obj != null && EnvelopeComparers.EventEnvelopeEquals(this, obj);

        /// <summary>
        /// The as cast turns any other type into null, which the typed Equals answers with false.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as EventEnvelope<streamId, @event, header>);

        /// <summary>
        /// For example, stream 7 at version 3 prints as "7#3: " followed by the payload's own
        /// ToString.
        /// </summary>
        public override string ToString() => $"{StreamId}#{Version}: {Payload}";
    }
}
