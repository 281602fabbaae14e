/*
 * An immutable command envelope whose equality, hashing and ordering all go through
 * EnvelopeComparers. The plain overloads pass the F# generic comparer or equality comparer, and
 * the structural ones pass the caller's. Create fills in a new command id, a new correlation id
 * and the current UTC time, and leaves causation and expected version empty. A null envelope sorts
 * as smaller and is never equal.
 */
using System;
using System.Collections;
using EnvelopeComparison;
using Microsoft.FSharp.Core;

namespace TinyEventStore
{
    /// <summary>
    /// A command for one stream with its metadata: the caller's header, the correlation it belongs to, the event that
    /// caused it, its id, the stream version it expects (None: any) and when it was issued.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CommandEnvelope<TId, TCommand, commandHeader> : IEquatable<CommandEnvelope<TId, TCommand, commandHeader>>, IStructuralEquatable,
        IComparable<CommandEnvelope<TId, TCommand, commandHeader>>, IComparable, IStructuralComparable
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)] public TId StreamId { get; }
        [CompilationMapping(SourceConstructFlags.Field, 1)] public commandHeader Header { get; }
        [CompilationMapping(SourceConstructFlags.Field, 2)] public TCommand Command { get; }
        [CompilationMapping(SourceConstructFlags.Field, 3)] public FSharpOption<CorrelationId> CorrelationId { get; }
        [CompilationMapping(SourceConstructFlags.Field, 4)] public FSharpOption<EventId> CausationId { get; }
        [CompilationMapping(SourceConstructFlags.Field, 5)] public CommandId CommandId { get; }
        /// <summary>
        /// makeCommandHandler compares this with the version of the stream's last stored event.
        /// Some 3 passes only when that event has version 3, and Some 0 only on an empty stream;
        /// None skips the check.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 6)] public FSharpOption<uint> ExpectedVersion { get; }
        [CompilationMapping(SourceConstructFlags.Field, 7)] public DateTimeOffset Timestamp { get; }

        public CommandEnvelope(TId streamId, commandHeader header, TCommand command, FSharpOption<CorrelationId> correlationId,
            FSharpOption<EventId> causationId, CommandId commandId, FSharpOption<uint> expectedVersion, DateTimeOffset timestamp)
        {
            StreamId = streamId;
            Header = header;
            Command = command;
            CorrelationId = correlationId;
            CausationId = causationId;
            CommandId = commandId;
            ExpectedVersion = expectedVersion;
            Timestamp = timestamp;
        }

        /// <summary>A new command for stream <paramref name="streamId"/>, with a new id and correlation, stamped now.</summary>
        public static CommandEnvelope<TId, TCommand, commandHeader> Create(TId streamId, TCommand command, commandHeader header) =>
            new(streamId, header, command, FSharpOption<CorrelationId>.Some(TinyEventStore.CorrelationId.New()), null, CommandId.New(), null, DateTimeOffset.UtcNow);

        /// <summary>
        /// A null argument returns 1, so null sorts before any envelope.
        /// </summary>
        public int CompareTo(CommandEnvelope<TId, TCommand, commandHeader> obj) =>
            obj == null ? 1 : EnvelopeComparers.CompareCommandEnvelopesWith(LanguagePrimitives.GenericComparer, this, obj);

        /// <summary>
        /// A non-null object of another type makes the cast throw InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((CommandEnvelope<TId, TCommand, commandHeader>)obj);

        public int CompareTo(object obj, IComparer comp) =>
            obj == null ? 1 : EnvelopeComparers.CompareCommandEnvelopesWith(comp, this, (CommandEnvelope<TId, TCommand, commandHeader>)obj);

        public int GetHashCode(IEqualityComparer comp) => EnvelopeComparers.HashCommandEnvelope(comp, this);

        /// <summary>
        /// Uses the same generic equality comparer as Equals(envelope), so equal envelopes hash
        /// alike.
        /// </summary>
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Any object that is not an envelope with the same type arguments is unequal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) =>
            obj is CommandEnvelope<TId, TCommand, commandHeader> that && EnvelopeComparers.CommandEnvelopesEqual(this, that, comp);

        public bool Equals(CommandEnvelope<TId, TCommand, commandHeader> obj) =>
            obj != null && EnvelopeComparers.CommandEnvelopesEqual(this, obj, LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// The as-cast gives null for other types, which Equals(envelope) reports as unequal.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as CommandEnvelope<TId, TCommand, commandHeader>);

        /// <summary>
        /// Shows only the stream id and the command, for example "42: Rename"; header, ids and time
        /// are left out.
        /// </summary>
        public override string ToString() => $"{StreamId}: {Command}";
    }
}
