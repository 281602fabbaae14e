using System;
using System.Collections;
using Microsoft.FSharp.Core;
using TinyEventStore;

namespace EnvelopeComparison
{
    /// <summary>
    /// Structural ordering, equality and hashing for event and command envelopes, kept in step so
    /// that records comparing equal also hash alike.
    /// </summary>
    internal static class EnvelopeComparers
    {
        /// <summary>
        /// Tie-breaker for event envelopes, reached only once schema version, stream, payload and
        /// event id are equal. Order is CausationId, then CorrelationId, then Version, then
        /// Timestamp, then the Header; the first nonzero result wins. A None option sorts before
        /// any Some value under F# generic comparison.
        /// </summary>
        internal static int CompareEventMetadataWith<streamId, @event, header>(IComparer comp, EventEnvelope<streamId, @event, header> @this, EventEnvelope<streamId, @event, header> obj)
        {
            int comparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<CausationId>>(comp, @this.CausationId, obj.CausationId);
            if (comparison != 0)
                return comparison;
            comparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<CorrelationId>>(comp, @this.CorrelationId, obj.CorrelationId);
            if (comparison != 0)
                return comparison;
            comparison = ((@this.Version > obj.Version) ? 1 : 0) - ((@this.Version < obj.Version) ? 1 : 0);
            if (comparison != 0)
                return comparison;
            comparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateTimeOffset>(comp, @this.Timestamp, obj.Timestamp);
            if (comparison != 0)
                return comparison;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<header>(comp, @this.Header, obj.Header);
        }

        /// <summary>
        /// Orders event envelopes by SchemaVersion first, so envelopes with different schema
        /// versions never reach the payload or header comparison. Then StreamId, Payload and
        /// EventId are compared, and the remaining fields fall through to CompareEventMetadataWith.
        /// Every step uses comp (CompareTo(EventEnvelope) passes LanguagePrimitives.GenericComparer).
        /// </summary>
        internal static int CompareEventEnvelopesWith<streamId, @event, header>(IComparer comp, EventEnvelope<streamId, @event, header> @this, EventEnvelope<streamId, @event, header> obj)
        {
            int comparison = ((@this.SchemaVersion > obj.SchemaVersion) ? 1 : 0) - ((@this.SchemaVersion < obj.SchemaVersion) ? 1 : 0);
            if (comparison != 0)
                return comparison;
            comparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<streamId>(comp, @this.StreamId, obj.StreamId);
            if (comparison != 0)
                return comparison;
            comparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<@event>(comp, @this.Payload, obj.Payload);
            if (comparison != 0)
                return comparison;
            comparison = @this.EventId.CompareTo(obj.EventId, comp);
            if (comparison != 0)
                return comparison;
            return CompareEventMetadataWith(comp, @this, obj);
        }

        /// <summary>
        /// Folds the fields in reverse declaration order, from Header back to SchemaVersion, using
        /// the mixing step hash = h + (hash &lt;&lt; 6) + (hash &gt;&gt; 2) + -1640531527.
        /// Arithmetic wraps silently on overflow. The unsigned Version and SchemaVersion are cast
        /// to int, so 4294967295u contributes -1. For example, if the first field hash is 5, hash
        /// becomes 5 + 0 + 0 - 1640531527 = -1640531522. Every field that takes part in equality
        /// takes part here, so equal envelopes hash alike.
        /// </summary>
        internal static int HashEventEnvelope<streamId, @event, header>(IEqualityComparer comp, EventEnvelope<streamId, @event, header> @this)
        {
            int hash = 0;
            hash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<header>(comp, @this.Header) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTimeOffset>(comp, @this.Timestamp) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = ((int)@this.Version) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<CorrelationId>>(comp, @this.CorrelationId) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<CausationId>>(comp, @this.CausationId) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = @this.EventId.GetHashCode(comp) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<@event>(comp, @this.Payload) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<streamId>(comp, @this.StreamId) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = ((int)@this.SchemaVersion) + ((hash << 6) + (hash >> 2)) + -1640531527;
            return hash;
        }

        /// <summary>
        /// Comparer-aware equality that checks StreamId, Payload, EventId, CausationId,
        /// CorrelationId, Version, Timestamp and Header, stopping at the first mismatch.
        /// SchemaVersion is not tested here, although the hash above folds it in.
        /// </summary>
        internal static bool EventEnvelopesEqual<streamId, @event, header>(EventEnvelope<streamId, @event, header> @this, EventEnvelope<streamId, @event, header> that, IEqualityComparer comp)
        {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<streamId>(comp, @this.StreamId, that.StreamId))
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<@event>(comp, @this.Payload, that.Payload))
                    if (@this.EventId.Equals(that.EventId, comp))
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<CausationId>>(comp, @this.CausationId, that.CausationId))
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<CorrelationId>>(comp, @this.CorrelationId, that.CorrelationId))
                                if ((@this.Version == that.Version))
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTimeOffset>(comp, @this.Timestamp, that.Timestamp))
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<header>(comp, @this.Header, that.Header);
                                    else
                                        return false;
                                else
                                    return false;
                            else
                                return false;
                        else
                            return false;
                    else
                        return false;
                else
                    return false;
            else
                return false;
        }

        /// <summary>
        /// Orders command envelopes by CorrelationId, then CausationId, then CommandId, then
        /// ExpectedVersion, then the Timestamp, with comp used throughout, including inside
        /// CommandId.CompareTo. The StreamId, Header and Command never take part, so two commands
        /// differing only in those fields compare as 0.
        /// </summary>
        internal static int CompareCommandEnvelopesWith<TId, TCommand, commandHeader>(IComparer comp, CommandEnvelope<TId, TCommand, commandHeader> @this, CommandEnvelope<TId, TCommand, commandHeader> obj)
        {
            int comparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<CorrelationId>>(comp, @this.CorrelationId, obj.CorrelationId);
            if (comparison != 0)
                return comparison;
            comparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<EventId>>(comp, @this.CausationId, obj.CausationId);
            if (comparison != 0)
                return comparison;
            comparison = @this.CommandId.CompareTo(obj.CommandId, comp);
            if (comparison != 0)
                return comparison;
            comparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<uint>>(comp, @this.ExpectedVersion, obj.ExpectedVersion);
            if (comparison != 0)
                return comparison;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateTimeOffset>(comp, @this.Timestamp, obj.Timestamp);
        }

        /// <summary>
        /// Hashes every command field, from Timestamp back to StreamId, with the same wrapping mix
        /// as HashEventEnvelope. This is wider than the ordering, which skips StreamId, Header and
        /// Command. Keep it aligned with CommandEnvelopesEqual, which checks the same eight fields.
        /// </summary>
        internal static int HashCommandEnvelope<TId, TCommand, commandHeader>(IEqualityComparer comp, CommandEnvelope<TId, TCommand, commandHeader> @this)
        {
            int hash = 0;
            hash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTimeOffset>(comp, @this.Timestamp) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<uint>>(comp, @this.ExpectedVersion) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = @this.CommandId.GetHashCode(comp) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<EventId>>(comp, @this.CausationId) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<CorrelationId>>(comp, @this.CorrelationId) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TCommand>(comp, @this.Command) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<commandHeader>(comp, @this.Header) + ((hash << 6) + (hash >> 2)) + -1640531527;
            hash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TId>(comp, @this.StreamId) + ((hash << 6) + (hash >> 2)) + -1640531527;
            return hash;
        }

        /// <summary>
        /// Short-circuit field-wise equality over StreamId, Header, Command, CorrelationId,
        /// CausationId, CommandId, ExpectedVersion and Timestamp, in that order, using the
        /// caller's comparer.
        /// </summary>
        internal static bool CommandEnvelopesEqual<TId, TCommand, commandHeader>(CommandEnvelope<TId, TCommand, commandHeader> @this, CommandEnvelope<TId, TCommand, commandHeader> that, IEqualityComparer comp)
        {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TId>(comp, @this.StreamId, that.StreamId))
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<commandHeader>(comp, @this.Header, that.Header))
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TCommand>(comp, @this.Command, that.Command))
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<CorrelationId>>(comp, @this.CorrelationId, that.CorrelationId))
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<EventId>>(comp, @this.CausationId, that.CausationId))
                                if (@this.CommandId.Equals(that.CommandId, comp))
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<uint>>(comp, @this.ExpectedVersion, that.ExpectedVersion))
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTimeOffset>(comp, @this.Timestamp, that.Timestamp);
                                    else
                                        return false;
                                else
                                    return false;
                            else
                                return false;
                        else
                            return false;
                    else
                        return false;
                else
                    return false;
            else
                return false;
        }

        /// <summary>
        /// Equality without a comparer. Unlike EventEnvelopesEqual it checks SchemaVersion first.
        /// It uses ER semantics, under which NaN equals NaN inside generic payloads.
        /// </summary>
        internal static bool EventEnvelopeEquals<streamId, @event, header>(EventEnvelope<streamId, @event, header> @this, EventEnvelope<streamId, @event, header> obj)
        {
            if ((@this.SchemaVersion == obj.SchemaVersion))
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<streamId>(@this.StreamId, obj.StreamId))
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<@event>(@this.Payload, obj.Payload))
                        if (@this.EventId.Equals(obj.EventId))
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<CausationId>>(@this.CausationId, obj.CausationId))
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<CorrelationId>>(@this.CorrelationId, obj.CorrelationId))
                                    if ((@this.Version == obj.Version))
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTimeOffset>(@this.Timestamp, obj.Timestamp))
                                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<header>(@this.Header, obj.Header);
                                        else
                                            return false;
                                    else
                                        return false;
                                else
                                    return false;
                            else
                                return false;
                        else
                            return false;
                    else
                        return false;
                else
                    return false;
            else
                return false;
        }
    }
}
