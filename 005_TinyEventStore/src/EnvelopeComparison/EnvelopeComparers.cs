namespace EnvelopeComparison
{
    /// <summary>
    /// Structural ordering, equality and hashing for event and command envelopes, kept in step so
    /// that records comparing equal also hash alike. Fields are named by their two-letter slots and
    /// are referred to that way here.
    /// </summary>
    internal static class EnvelopeComparers
    {
        /// <summary>
        /// Tie-breaker for event envelopes, reached only once sequence, stream, payload and id are
        /// equal. Order is au, then av, then aw, then ax, then the header ay; the first nonzero
        /// result wins. A None option sorts before any Some value under F# generic comparison.
        /// </summary>
        internal static int CompareEventMetadata<streamId, @event, header>(TinyEventStore.EventEnvelope<streamId, @event, header> @this, TinyEventStore.EventEnvelope<streamId, @event, header> obj, Microsoft.FSharp.Core.Unit unitVar) { int i = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CausationId>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.CausationId, obj.CausationId); if (i < 0)
                return i; if (i > 0)
                return i; int num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.CorrelationId, obj.CorrelationId); if (num < 0)
                return num; if (num > 0)
                return num; int num1; System.Collections.IComparer GenericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer; uint num2 = @this.Version; uint num3 = obj.Version; num1 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0); if ((num1 < 0))
                return num1; if ((num1 > 0))
                return num1; int num4 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.DateTimeOffset>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.Timestamp, obj.Timestamp); if ((num4 < 0))
                return num4; if ((num4 > 0))
                return num4; GenericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer; header thisHeader = @this.Header; header obj_Header = obj.Header; return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<header>(GenericComparer, thisHeader, obj_Header); }
        /// <summary>
        /// Orders event envelopes by ap first, so envelopes with different ap values never reach
        /// the payload or header comparison. Then aq, ar and at are compared, and the remaining
        /// fields fall through to CompareEventMetadata. Every step uses
        /// LanguagePrimitives.GenericComparer rather than a caller-supplied comparer.
        /// </summary>
        internal static int CompareEventEnvelopes<streamId, @event, header>(TinyEventStore.EventEnvelope<streamId, @event, header> @this, TinyEventStore.EventEnvelope<streamId, @event, header> obj, Microsoft.FSharp.Core.Unit unitVar) { int num; System.Collections.IComparer GenericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer; uint num1 = @this.SchemaVersion; uint num2 = obj.SchemaVersion; num = ((num1 > num2) ? 1 : 0) - ((num1 < num2) ? 1 : 0); if ((num < 0))
                return num; if ((num > 0))
                return num; GenericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer; int num3; streamId thisStreamId = @this.StreamId; streamId streamId1 = obj.StreamId; num3 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<streamId>(GenericComparer, thisStreamId, streamId1); if ((num3 < 0))
                return num3; if ((num3 > 0))
                return num3; GenericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer; int num4; @event thisEvent = @this.Payload; @event obj_Event = obj.Payload; num4 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<@event>(GenericComparer, thisEvent, obj_Event); if ((num4 < 0))
                return num4; if ((num4 > 0))
                return num4; GenericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer; int num5; TinyEventStore.EventId eventId = @this.EventId; TinyEventStore.EventId obj_Id = obj.EventId; num5 = eventId.CompareTo((object)obj_Id, GenericComparer); if ((num5 < 0))
                return num5; if ((num5 > 0))
                return num5; return CompareEventMetadata<streamId, @event, header>(@this, obj, null); }
        /// <summary>
        /// Same field order as CompareEventMetadata, but every step uses the caller's comparer.
        /// Keep the two in step, or sorting with and without a custom comparer would disagree.
        /// </summary>
        internal static int CompareEventMetadataWith<streamId, @event, header>(System.Collections.IComparer comp, TinyEventStore.EventEnvelope<streamId, @event, header> @this, TinyEventStore.EventEnvelope<streamId, @event, header> objTemp, Microsoft.FSharp.Core.Unit unitVar) { int i = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CausationId>>(comp, @this.CausationId, objTemp.CausationId); if (i < 0)
                return i; if (i > 0)
                return i; int num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(comp, @this.CorrelationId, objTemp.CorrelationId); if (num < 0)
                return num; if (num > 0)
                return num; int num1; uint num2 = @this.Version; uint num3 = objTemp.Version; num1 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0); if ((num1 < 0))
                return num1; if ((num1 > 0))
                return num1; int num4 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.DateTimeOffset>(comp, @this.Timestamp, objTemp.Timestamp); if ((num4 < 0))
                return num4; if ((num4 > 0))
                return num4; header thisHeader = @this.Header; header obj_Header = objTemp.Header; return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<header>(comp, thisHeader, obj_Header); }
        /// <summary>
        /// Comparer-taking twin of CompareEventEnvelopes, with the same field order. Here comp is
        /// passed through to at.CompareTo and to the metadata tie-breaker.
        /// </summary>
        internal static int CompareEventEnvelopesWith<streamId, @event, header>(System.Collections.IComparer comp, TinyEventStore.EventEnvelope<streamId, @event, header> @this, TinyEventStore.EventEnvelope<streamId, @event, header> objTemp, Microsoft.FSharp.Core.Unit unitVar) { int num; uint num1 = @this.SchemaVersion; uint num2 = objTemp.SchemaVersion; num = ((num1 > num2) ? 1 : 0) - ((num1 < num2) ? 1 : 0); if ((num < 0))
                return num; if ((num > 0))
                return num; int num3; streamId thisStreamId = @this.StreamId; streamId streamId1 = objTemp.StreamId; num3 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<streamId>(comp, thisStreamId, streamId1); if ((num3 < 0))
                return num3; if ((num3 > 0))
                return num3; int num4; @event thisEvent = @this.Payload; @event obj_Event = objTemp.Payload; num4 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<@event>(comp, thisEvent, obj_Event); if ((num4 < 0))
                return num4; if ((num4 > 0))
                return num4; int num5; TinyEventStore.EventId eventId = @this.EventId; TinyEventStore.EventId obj_Id = objTemp.EventId; num5 = eventId.CompareTo((object)obj_Id, comp); if ((num5 < 0))
                return num5; if ((num5 > 0))
                return num5; return CompareEventMetadataWith<streamId, @event, header>(comp, @this, objTemp, null); }
        /// <summary>
        /// Folds the fields in reverse declaration order, from ay back to ap, using the mixing step
        /// num = h + (num &lt;&lt; 6) + (num &gt;&gt; 2) + -1640531527. Arithmetic wraps silently
        /// on overflow. The unsigned aw and ap are cast to int, so 4294967295u contributes -1. For
        /// example, if the first field hash is 5, num becomes 5 + 0 + 0 - 1640531527 = -1640531522.
        /// Every field that takes part in equality takes part here, so equal envelopes hash alike.
        /// </summary>
        internal static int HashEventEnvelope<streamId, @event, header>(System.Collections.IEqualityComparer comp, TinyEventStore.EventEnvelope<streamId, @event, header> @this, Microsoft.FSharp.Core.Unit unitVar) { int num = 0; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<header>(comp, @this.Header) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTimeOffset>(comp, @this.Timestamp) + ((num << 6) + (num >> 2)) + -1640531527; num = ((int)@this.Version) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(comp, @this.CorrelationId) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CausationId>>(comp, @this.CausationId) + ((num << 6) + (num >> 2)) + -1640531527; num = @this.EventId.GetHashCode(comp) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<@event>(comp, @this.Payload) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<streamId>(comp, @this.StreamId) + ((num << 6) + (num >> 2)) + -1640531527; num = ((int)@this.SchemaVersion) + ((num << 6) + (num >> 2)) + -1640531527; return num; }
        /// <summary>
        /// Comparer-aware equality that checks aq, ar, at, au, av, aw, ax and ay, stopping at the
        /// first mismatch. The sequence field ap is not tested here, although the hash above folds
        /// it in.
        /// </summary>
        internal static bool EventEnvelopesEqual<streamId, @event, header>(TinyEventStore.EventEnvelope<streamId, @event, header> @this, TinyEventStore.EventEnvelope<streamId, @event, header> that, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) { if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<streamId>(comp, @this.StreamId, that.StreamId))
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<@event>(comp, @this.Payload, that.Payload))
                    if (@this.EventId.Equals((object)that.EventId, comp))
                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CausationId>>(comp, @this.CausationId, that.CausationId))
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(comp, @this.CorrelationId, that.CorrelationId))
                                if ((@this.Version == that.Version))
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.DateTimeOffset>(comp, @this.Timestamp, that.Timestamp))
                                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<header>(comp, @this.Header, that.Header);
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
                return false; }
        /// <summary>
        /// Orders command envelopes by bc, then bd, then be, then bf, then the time bg. The id az,
        /// header ba and payload bb never take part, so two commands differing only in those fields
        /// compare as 0.
        /// </summary>
        internal static int CompareCommandEnvelopes<TId, TCommand, commandHeader>(TinyEventStore.CommandEnvelope<TId, TCommand, commandHeader> @this, TinyEventStore.CommandEnvelope<TId, TCommand, commandHeader> obj, Microsoft.FSharp.Core.Unit unitVar) { int i = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.CorrelationId, obj.CorrelationId); if (i < 0)
                return i; if (i > 0)
                return i; int num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.EventId>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.CausationId, obj.CausationId); if (num < 0)
                return num; if (num > 0)
                return num; int num1; System.Collections.IComparer GenericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer; TinyEventStore.CommandId commandId = @this.CommandId; TinyEventStore.CommandId obj_CommandId = obj.CommandId; num1 = commandId.CompareTo((object)obj_CommandId, GenericComparer); if ((num1 < 0))
                return num1; if ((num1 > 0))
                return num1; int num2 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<uint>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.ExpectedVersion, obj.ExpectedVersion); if ((num2 < 0))
                return num2; if ((num2 > 0))
                return num2; return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.DateTimeOffset>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.Timestamp, obj.Timestamp); }
        /// <summary>
        /// Same order as CompareCommandEnvelopes, with the caller's comparer used throughout,
        /// including inside be.CompareTo.
        /// </summary>
        internal static int CompareCommandEnvelopesWith<TId, TCommand, commandHeader>(System.Collections.IComparer comp, TinyEventStore.CommandEnvelope<TId, TCommand, commandHeader> @this, TinyEventStore.CommandEnvelope<TId, TCommand, commandHeader> objTemp, Microsoft.FSharp.Core.Unit unitVar) { int i = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(comp, @this.CorrelationId, objTemp.CorrelationId); if (i < 0)
                return i; if (i > 0)
                return i; int num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.EventId>>(comp, @this.CausationId, objTemp.CausationId); if (num < 0)
                return num; if (num > 0)
                return num; int num1; TinyEventStore.CommandId commandId = @this.CommandId; TinyEventStore.CommandId obj_CommandId = objTemp.CommandId; num1 = commandId.CompareTo((object)obj_CommandId, comp); if ((num1 < 0))
                return num1; if ((num1 > 0))
                return num1; int num2 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<uint>>(comp, @this.ExpectedVersion, objTemp.ExpectedVersion); if ((num2 < 0))
                return num2; if ((num2 > 0))
                return num2; return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.DateTimeOffset>(comp, @this.Timestamp, objTemp.Timestamp); }
        /// <summary>
        /// Hashes every command field, from bg back to az, with the same wrapping mix as
        /// HashEventEnvelope. This is wider than the ordering, which skips az, ba and bb. Keep it
        /// aligned with CommandEnvelopesEqual, which checks the same eight fields.
        /// </summary>
        internal static int HashCommandEnvelope<TId, TCommand, commandHeader>(System.Collections.IEqualityComparer comp, TinyEventStore.CommandEnvelope<TId, TCommand, commandHeader> @this, Microsoft.FSharp.Core.Unit unitVar) { int num = 0; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTimeOffset>(comp, @this.Timestamp) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<uint>>(comp, @this.ExpectedVersion) + ((num << 6) + (num >> 2)) + -1640531527; num = @this.CommandId.GetHashCode(comp) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.EventId>>(comp, @this.CausationId) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(comp, @this.CorrelationId) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TCommand>(comp, @this.Command) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<commandHeader>(comp, @this.Header) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TId>(comp, @this.StreamId) + ((num << 6) + (num >> 2)) + -1640531527; return num; }
        /// <summary>
        /// Short-circuit field-wise equality over az, ba, bb, bc, bd, be, bf and bg, in that order,
        /// using the caller's comparer.
        /// </summary>
        internal static bool CommandEnvelopesEqual<TId, TCommand, commandHeader>(TinyEventStore.CommandEnvelope<TId, TCommand, commandHeader> @this, TinyEventStore.CommandEnvelope<TId, TCommand, commandHeader> that, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) { if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TId>(comp, @this.StreamId, that.StreamId))
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<commandHeader>(comp, @this.Header, that.Header))
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TCommand>(comp, @this.Command, that.Command))
                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(comp, @this.CorrelationId, that.CorrelationId))
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.EventId>>(comp, @this.CausationId, that.CausationId))
                                if (@this.CommandId.Equals((object)that.CommandId, comp))
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<uint>>(comp, @this.ExpectedVersion, that.ExpectedVersion))
                                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.DateTimeOffset>(comp, @this.Timestamp, that.Timestamp);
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
                return false; }
        /// <summary>
        /// Equality without a comparer. Unlike EventEnvelopesEqual it checks ap first. It uses ER
        /// semantics, under which NaN equals NaN inside generic payloads.
        /// </summary>
        internal static bool EventEnvelopeEquals<streamId, @event, header>(TinyEventStore.EventEnvelope<streamId, @event, header> @this, TinyEventStore.EventEnvelope<streamId, @event, header> obj, Microsoft.FSharp.Core.Unit unitVar) { if ((@this.SchemaVersion == obj.SchemaVersion))
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<streamId>(@this.StreamId, obj.StreamId))
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<@event>(@this.Payload, obj.Payload))
                        if (@this.EventId.Equals(obj.EventId))
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CausationId>>(@this.CausationId, obj.CausationId))
                                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(@this.CorrelationId, obj.CorrelationId))
                                    if ((@this.Version == obj.Version))
                                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.DateTimeOffset>(@this.Timestamp, obj.Timestamp))
                                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<header>(@this.Header, obj.Header);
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
                return false; }
    }
}
