/*
 * Holds the outcome of running a command against a stream as an immutable F# record: the state,
 * stream and event list after the command, any side effects it produced, and the state, stream and
 * events from before it. The record is readable through public properties and also through the
 * OperationResult interface, whose explicit members return the same stored fields. Structural
 * equality and hashing compare all seven fields, so two results are equal only when the before and
 * after snapshots and the side effects all match.
 */
namespace TinyEventStore
{
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Diagnostics.CodeAnalysis;
    using FsToolkit.ErrorHandling;

    /// <summary>
    /// Sealed, with seven fields fixed at construction and no public setters, so a result describes
    /// one command's outcome and is not changed afterwards.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CommandResult<id, state, @event, header, sideEffect> : IEquatable<CommandResult<id, state, @event, header, sideEffect>>, IStructuralEquatable, OperationResult<id, state, @event, header>
    {
        /// <summary>
        /// The after-command values, newState, newStream and newEvents, are read by both the public
        /// properties and the OperationResult members below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal state newState;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Stream<id, @event, header> newStream;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<EventEnvelope<id, @event, header>> newEvents;

        /// <summary>
        /// Side effects belong only to command results; none of the OperationResult members
        /// implemented in this class expose them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<sideEffect> sideEffects;

        /// <summary>
        /// The before-command snapshot, kept so callers can compare the old state, stream and
        /// events with the new ones.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal state previousState;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Stream<id, @event, header> previousStream;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<EventEnvelope<id, @event, header>> previousEvents;

        /// <summary>
        /// The CompilationMapping index gives the field's position in record order, from 0 for
        /// NewState to 6 for PreviousEvents; constructor parameters, Equals and the hash all rely
        /// on this order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public state NewState
        {
            [DebuggerNonUserCode]
            get
            {
                return newState;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Stream<id, @event, header> NewStream
        {
            [DebuggerNonUserCode]
            get
            {
                return newStream;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpList<EventEnvelope<id, @event, header>> NewEvents
        {
            [DebuggerNonUserCode]
            get
            {
                return newEvents;
            }
        }

        /// <summary>
        /// Returns the F# list as stored; no copy is made.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpList<sideEffect> SideEffects
        {
            [DebuggerNonUserCode]
            get
            {
                return sideEffects;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public state PreviousState
        {
            [DebuggerNonUserCode]
            get
            {
                return previousState;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public Stream<id, @event, header> PreviousStream
        {
            [DebuggerNonUserCode]
            get
            {
                return previousStream;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpList<EventEnvelope<id, @event, header>> PreviousEvents
        {
            [DebuggerNonUserCode]
            get
            {
                return previousEvents;
            }
        }

        /// <summary>
        /// Copies each argument straight into its field with no checks, so a null list or stream
        /// passed here is stored and later fails in Equals or GetHashCode. DynamicDependency stops
        /// trimming from removing the fields and properties of this type.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CommandResult<, , , , >))]
        public CommandResult(state newState, Stream<id, @event, header> newStream, FSharpList<EventEnvelope<id, @event, header>> newEvents, FSharpList<sideEffect> sideEffects, state previousState, Stream<id, @event, header> previousStream, FSharpList<EventEnvelope<id, @event, header>> previousEvents)
        {
            this.newState = newState;
            this.newStream = newStream;
            this.newEvents = newEvents;
            this.sideEffects = sideEffects;
            this.previousState = previousState;
            this.previousStream = previousStream;
            this.previousEvents = previousEvents;
        }

        /// <summary>
        /// Uses F# structured "%+A" printing, so the text shows field names and recursively formats
        /// the nested streams and event lists.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CommandResult<id, state, @event, header, sideEffect>, string>, Unit, string, string, CommandResult<id, state, @event, header, sideEffect>>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Folds all seven field hashes with the given comparer, so a comparer that treats two
        /// values as equal also gives them the same hash here. Worked start: hash is 0, so the
        /// first step gives seed + hash(previousEvents). The second step then adds (that &lt;&lt;
        /// 6) + (that &gt;&gt; 2) to seed + hash(previousStream).
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            unchecked
            {
                int hash = 0;
                // Hash folds fields in reverse declaration order, previousEvents first and
                // newState last, each step mixing the running value as hash = seed + (fieldHash +
                // (hash << 6) + (hash >> 2)). The seed is the same constant every time, so the
                // result depends on field order. Keep this order in step with Equals, or equal
                // records could hash differently.
                hash = -1640531527 + (previousEvents.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                // Streams and event lists hash themselves with comp; the generic state type goes
                // through the F# generic hash helper because it may be any type.
                hash = -1640531527 + (previousStream.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<state>(comp, previousState) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (sideEffects.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (newEvents.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (newStream.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<state>(comp, newState) + ((hash << 6) + (hash >> 2)));
            }
        }

        /// <summary>
        /// Forwards to the comparer overload with the F# generic equality comparer, so the plain
        /// hash and the comparer-based hash agree when that comparer is used.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Comparer-based equality: a non-CommandResult obj gives false, and otherwise fields are
        /// compared in record order until the first mismatch.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj is CommandResult<id, state, @event, header, sideEffect> other)
                {
                    // State uses the F# generic equality helper with comp, since the state type
                    // parameter has no known Equals overload.
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, newState, other.newState))
                    {
                        // Streams and lists get the same comparer passed down, so custom equality
                        // reaches nested events and headers.
                        if (newStream.Equals(other.newStream, comp))
                        {
                            if (newEvents.Equals(other.newEvents, comp))
                            {
                                if (sideEffects.Equals(other.sideEffects, comp))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, previousState, other.previousState))
                                    {
                                        if (previousStream.Equals(other.previousStream, comp))
                                        {
                                            return previousEvents.Equals(other.previousEvents, comp);
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Explicit interface members return the same stored fields as the public properties, so
        /// code that holds only an OperationResult sees identical values.
        /// </summary>
        FSharpList<EventEnvelope<id, @event, header>> OperationResult<id, state, @event, header>.NewEvents
        {
            get
            {
                return newEvents;
            }
        }

        state OperationResult<id, state, @event, header>.NewState
        {
            get
            {
                return newState;
            }
        }

        Stream<id, @event, header> OperationResult<id, state, @event, header>.NewStream
        {
            get
            {
                return newStream;
            }
        }

        FSharpList<EventEnvelope<id, @event, header>> OperationResult<id, state, @event, header>.PreviousEvents
        {
            get
            {
                return previousEvents;
            }
        }

        state OperationResult<id, state, @event, header>.PreviousState
        {
            get
            {
                return previousState;
            }
        }

        Stream<id, @event, header> OperationResult<id, state, @event, header>.PreviousStream
        {
            get
            {
                return previousStream;
            }
        }

        /// <summary>
        /// Typed equality: a null obj gives false. It short-circuits in the same field order as the
        /// comparer overload.
        /// </summary>
        public bool Equals(CommandResult<id, state, @event, header, sideEffect> obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // The ER helpers use F# equivalence-relation semantics, so a NaN inside state
                    // or events compares equal to itself. The comparer-based overload instead
                    // follows whatever comp does.
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(newState, obj.newState))
                    {
                        // Stream equality here uses its own typed Equals, not a comparer.
                        if (newStream.Equals(obj.newStream))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(newEvents, obj.newEvents))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(sideEffects, obj.sideEffects))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(previousState, obj.previousState))
                                    {
                                        if (previousStream.Equals(obj.previousStream))
                                        {
                                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(previousEvents, obj.previousEvents);
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Any other type, or null, returns false before the typed overload is reached, so mixed
        /// comparisons never throw.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is CommandResult<id, state, @event, header, sideEffect> other)
            {
                return Equals(other);
            }
            return false;
        }
    }
}
