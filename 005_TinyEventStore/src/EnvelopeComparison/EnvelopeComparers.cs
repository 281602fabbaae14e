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
        internal static int CompareEventMetadata<streamId, @event, header>(TinyEventStore.EventEnvelope<streamId, @event, header> @this, TinyEventStore.EventEnvelope<streamId, @event, header> obj, Microsoft.FSharp.Core.Unit unitVar) { int i = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CausationId>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.au, obj.au); if (i < 0)
                return i; if (i > 0)
                return i; int num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.av, obj.av); if (num < 0)
                return num; if (num > 0)
                return num; int num1; System.Collections.IComparer GenericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer; uint num2 = @this.aw; uint num3 = obj.aw; num1 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0); if ((num1 < 0))
                return num1; if ((num1 > 0))
                return num1; int num4 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.DateTimeOffset>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.ax, obj.ax); if ((num4 < 0))
                return num4; if ((num4 > 0))
                return num4; GenericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer; header header = @this.ay; header obj_Header = obj.ay; return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<header>(GenericComparer, header, obj_Header); }
        /// <summary>
        /// Orders event envelopes by ap first, so envelopes with different ap values never reach
        /// the payload or header comparison. Then aq, ar and at are compared, and the remaining
        /// fields fall through to CompareEventMetadata. Every step uses
        /// LanguagePrimitives.GenericComparer rather than a caller-supplied comparer.
        /// </summary>
        internal static int CompareEventEnvelopes<streamId, @event, header>(TinyEventStore.EventEnvelope<streamId, @event, header> @this, TinyEventStore.EventEnvelope<streamId, @event, header> obj, Microsoft.FSharp.Core.Unit unitVar) { int num; System.Collections.IComparer GenericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer; uint num1 = @this.ap; uint num2 = obj.ap; num = ((num1 > num2) ? 1 : 0) - ((num1 < num2) ? 1 : 0); if ((num < 0))
                return num; if ((num > 0))
                return num; GenericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer; int num3; streamId streamId = @this.aq; streamId streamId1 = obj.aq; num3 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<streamId>(GenericComparer, streamId, streamId1); if ((num3 < 0))
                return num3; if ((num3 > 0))
                return num3; GenericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer; int num4; @event @event = @this.ar; @event obj_Event = obj.ar; num4 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<@event>(GenericComparer, @event, obj_Event); if ((num4 < 0))
                return num4; if ((num4 > 0))
                return num4; GenericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer; int num5; TinyEventStore.EventId eventId = @this.at; TinyEventStore.EventId obj_Id = obj.at; num5 = eventId.CompareTo((object)obj_Id, GenericComparer); if ((num5 < 0))
                return num5; if ((num5 > 0))
                return num5; return CompareEventMetadata<streamId, @event, header>(@this, obj, null); }
        /// <summary>
        /// Same field order as CompareEventMetadata, but every step uses the caller's comparer.
        /// Keep the two in step, or sorting with and without a custom comparer would disagree.
        /// </summary>
        internal static int CompareEventMetadataWith<streamId, @event, header>(System.Collections.IComparer comp, TinyEventStore.EventEnvelope<streamId, @event, header> @this, TinyEventStore.EventEnvelope<streamId, @event, header> objTemp, Microsoft.FSharp.Core.Unit unitVar) { int i = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CausationId>>(comp, @this.au, objTemp.au); if (i < 0)
                return i; if (i > 0)
                return i; int num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(comp, @this.av, objTemp.av); if (num < 0)
                return num; if (num > 0)
                return num; int num1; uint num2 = @this.aw; uint num3 = objTemp.aw; num1 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0); if ((num1 < 0))
                return num1; if ((num1 > 0))
                return num1; int num4 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.DateTimeOffset>(comp, @this.ax, objTemp.ax); if ((num4 < 0))
                return num4; if ((num4 > 0))
                return num4; header header = @this.ay; header obj_Header = objTemp.ay; return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<header>(comp, header, obj_Header); }
        /// <summary>
        /// Comparer-taking twin of CompareEventEnvelopes, with the same field order. Here comp is
        /// passed through to at.CompareTo and to the metadata tie-breaker.
        /// </summary>
        internal static int CompareEventEnvelopesWith<streamId, @event, header>(System.Collections.IComparer comp, TinyEventStore.EventEnvelope<streamId, @event, header> @this, TinyEventStore.EventEnvelope<streamId, @event, header> objTemp, Microsoft.FSharp.Core.Unit unitVar) { int num; uint num1 = @this.ap; uint num2 = objTemp.ap; num = ((num1 > num2) ? 1 : 0) - ((num1 < num2) ? 1 : 0); if ((num < 0))
                return num; if ((num > 0))
                return num; int num3; streamId streamId = @this.aq; streamId streamId1 = objTemp.aq; num3 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<streamId>(comp, streamId, streamId1); if ((num3 < 0))
                return num3; if ((num3 > 0))
                return num3; int num4; @event @event = @this.ar; @event obj_Event = objTemp.ar; num4 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<@event>(comp, @event, obj_Event); if ((num4 < 0))
                return num4; if ((num4 > 0))
                return num4; int num5; TinyEventStore.EventId eventId = @this.at; TinyEventStore.EventId obj_Id = objTemp.at; num5 = eventId.CompareTo((object)obj_Id, comp); if ((num5 < 0))
                return num5; if ((num5 > 0))
                return num5; return CompareEventMetadataWith<streamId, @event, header>(comp, @this, objTemp, null); }
        /// <summary>
        /// Folds the fields in reverse declaration order, from ay back to ap, using the mixing step
        /// num = h + (num &lt;&lt; 6) + (num &gt;&gt; 2) + -1640531527. Arithmetic wraps silently
        /// on overflow. The unsigned aw and ap are cast to int, so 4294967295u contributes -1. For
        /// example, if the first field hash is 5, num becomes 5 + 0 + 0 - 1640531527 = -1640531522.
        /// Every field that takes part in equality takes part here, so equal envelopes hash alike.
        /// </summary>
        internal static int HashEventEnvelope<streamId, @event, header>(System.Collections.IEqualityComparer comp, TinyEventStore.EventEnvelope<streamId, @event, header> @this, Microsoft.FSharp.Core.Unit unitVar) { int num = 0; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<header>(comp, @this.ay) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTimeOffset>(comp, @this.ax) + ((num << 6) + (num >> 2)) + -1640531527; num = ((int)@this.aw) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(comp, @this.av) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CausationId>>(comp, @this.au) + ((num << 6) + (num >> 2)) + -1640531527; num = @this.at.GetHashCode(comp) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<@event>(comp, @this.ar) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<streamId>(comp, @this.aq) + ((num << 6) + (num >> 2)) + -1640531527; num = ((int)@this.ap) + ((num << 6) + (num >> 2)) + -1640531527; return num; }
        /// <summary>
        /// Comparer-aware equality that checks aq, ar, at, au, av, aw, ax and ay, stopping at the
        /// first mismatch. The sequence field ap is not tested here, although the hash above folds
        /// it in.
        /// </summary>
        internal static bool EventEnvelopesEqual<streamId, @event, header>(TinyEventStore.EventEnvelope<streamId, @event, header> @this, TinyEventStore.EventEnvelope<streamId, @event, header> that, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) { if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<streamId>(comp, @this.aq, that.aq))
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<@event>(comp, @this.ar, that.ar))
                    if (@this.at.Equals((object)that.at, comp))
                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CausationId>>(comp, @this.au, that.au))
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(comp, @this.av, that.av))
                                if ((@this.aw == that.aw))
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.DateTimeOffset>(comp, @this.ax, that.ax))
                                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<header>(comp, @this.ay, that.ay);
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
        internal static int CompareCommandEnvelopes<TId, TCommand, commandHeader>(TinyEventStore.CommandEnvelope<TId, TCommand, commandHeader> @this, TinyEventStore.CommandEnvelope<TId, TCommand, commandHeader> obj, Microsoft.FSharp.Core.Unit unitVar) { int i = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.bc, obj.bc); if (i < 0)
                return i; if (i > 0)
                return i; int num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.EventId>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.bd, obj.bd); if (num < 0)
                return num; if (num > 0)
                return num; int num1; System.Collections.IComparer GenericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer; TinyEventStore.CommandId commandId = @this.be; TinyEventStore.CommandId obj_CommandId = obj.be; num1 = commandId.CompareTo((object)obj_CommandId, GenericComparer); if ((num1 < 0))
                return num1; if ((num1 > 0))
                return num1; int num2 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<uint>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.bf, obj.bf); if ((num2 < 0))
                return num2; if ((num2 > 0))
                return num2; return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.DateTimeOffset>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.bg, obj.bg); }
        /// <summary>
        /// Same order as CompareCommandEnvelopes, with the caller's comparer used throughout,
        /// including inside be.CompareTo.
        /// </summary>
        internal static int CompareCommandEnvelopesWith<TId, TCommand, commandHeader>(System.Collections.IComparer comp, TinyEventStore.CommandEnvelope<TId, TCommand, commandHeader> @this, TinyEventStore.CommandEnvelope<TId, TCommand, commandHeader> objTemp, Microsoft.FSharp.Core.Unit unitVar) { int i = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(comp, @this.bc, objTemp.bc); if (i < 0)
                return i; if (i > 0)
                return i; int num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.EventId>>(comp, @this.bd, objTemp.bd); if (num < 0)
                return num; if (num > 0)
                return num; int num1; TinyEventStore.CommandId commandId = @this.be; TinyEventStore.CommandId obj_CommandId = objTemp.be; num1 = commandId.CompareTo((object)obj_CommandId, comp); if ((num1 < 0))
                return num1; if ((num1 > 0))
                return num1; int num2 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<uint>>(comp, @this.bf, objTemp.bf); if ((num2 < 0))
                return num2; if ((num2 > 0))
                return num2; return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.DateTimeOffset>(comp, @this.bg, objTemp.bg); }
        /// <summary>
        /// Hashes every command field, from bg back to az, with the same wrapping mix as
        /// HashEventEnvelope. This is wider than the ordering, which skips az, ba and bb. Keep it
        /// aligned with CommandEnvelopesEqual, which checks the same eight fields.
        /// </summary>
        internal static int HashCommandEnvelope<TId, TCommand, commandHeader>(System.Collections.IEqualityComparer comp, TinyEventStore.CommandEnvelope<TId, TCommand, commandHeader> @this, Microsoft.FSharp.Core.Unit unitVar) { int num = 0; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTimeOffset>(comp, @this.bg) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<uint>>(comp, @this.bf) + ((num << 6) + (num >> 2)) + -1640531527; num = @this.be.GetHashCode(comp) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.EventId>>(comp, @this.bd) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(comp, @this.bc) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TCommand>(comp, @this.bb) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<commandHeader>(comp, @this.ba) + ((num << 6) + (num >> 2)) + -1640531527; num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TId>(comp, @this.az) + ((num << 6) + (num >> 2)) + -1640531527; return num; }
        /// <summary>
        /// Short-circuit field-wise equality over az, ba, bb, bc, bd, be, bf and bg, in that order,
        /// using the caller's comparer.
        /// </summary>
        internal static bool CommandEnvelopesEqual<TId, TCommand, commandHeader>(TinyEventStore.CommandEnvelope<TId, TCommand, commandHeader> @this, TinyEventStore.CommandEnvelope<TId, TCommand, commandHeader> that, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) { if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TId>(comp, @this.az, that.az))
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<commandHeader>(comp, @this.ba, that.ba))
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TCommand>(comp, @this.bb, that.bb))
                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(comp, @this.bc, that.bc))
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.EventId>>(comp, @this.bd, that.bd))
                                if (@this.be.Equals((object)that.be, comp))
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<uint>>(comp, @this.bf, that.bf))
                                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.DateTimeOffset>(comp, @this.bg, that.bg);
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
        internal static bool EventEnvelopeEquals<streamId, @event, header>(TinyEventStore.EventEnvelope<streamId, @event, header> @this, TinyEventStore.EventEnvelope<streamId, @event, header> obj, Microsoft.FSharp.Core.Unit unitVar) { if ((@this.ap == obj.ap))
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<streamId>(@this.aq, obj.aq))
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<@event>(@this.ar, obj.ar))
                        if (@this.at.Equals(obj.at))
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CausationId>>(@this.au, obj.au))
                                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<TinyEventStore.CorrelationId>>(@this.av, obj.av))
                                    if ((@this.aw == obj.aw))
                                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.DateTimeOffset>(@this.ax, obj.ax))
                                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<header>(@this.ay, obj.ay);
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
