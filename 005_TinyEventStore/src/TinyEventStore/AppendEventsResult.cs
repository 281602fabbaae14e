/*
 * Holds the outcome of appending events to a stream as an immutable record of six values: the
 * state, stream and event list after the append, and the same three from before it. The
 * constructor fills internal fields once. The public properties and the explicit OperationResult
 * members both read those same fields, so either view of a result gives identical values. Equality
 * and hashing are structural over all six fields. One overload takes an IEqualityComparer for use
 * through IStructuralEquatable, and a typed overload serves IEquatable.
 */
namespace TinyEventStore;

using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

/// <summary>
/// The result of appending events to a stream.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class AppendEventsResult<id, state, @event, header> : OperationResult<id, state, @event, header>, IEquatable<AppendEventsResult<id, state, @event, header>>, IStructuralEquatable
{
    /// <summary>
    /// The six fields are set only by the constructor and are never reassigned in this class. They
    /// are internal so other code in the assembly can read them directly, and the debugger hides
    /// them in favour of the matching properties.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal state newState;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal Stream<id, @event, header> newStream;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpList<EventEnvelope<id, @event, header>> newEvents;

    /// <summary>
    /// The previous-prefixed fields keep the snapshot from before the append, so a caller can
    /// compare both sides of the append from one object.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal state previousState;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal Stream<id, @event, header> previousStream;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpList<EventEnvelope<id, @event, header>> previousEvents;

    /// <summary>
    /// DynamicDependency keeps this type's public and non-public fields and properties from being
    /// removed by trimming, so members reached only through reflection stay available.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::TinyEventStore.AppendEventsResult<,,,>))]
    public AppendEventsResult(state newState, Stream<id, @event, header> newStream, FSharpList<EventEnvelope<id, @event, header>> newEvents, state previousState, Stream<id, @event, header> previousStream, FSharpList<EventEnvelope<id, @event, header>> previousEvents)
    {
        // Values are stored as given, with no null or consistency checks. Equals and GetHashCode
        // call members on the stream and list fields, so those fields are expected to be non-null.
        this.newState = newState;
        this.newStream = newStream;
        this.newEvents = newEvents;
        this.previousState = previousState;
        this.previousStream = previousStream;
        this.previousEvents = previousEvents;  
    }

    /// <summary>
    /// The state of the stream after appending the events.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public state NewState
    {
        // Each getter only returns its stored field, so reading a property twice yields the same
        // value.
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.newState;
        }
    }

    /// <summary>
    /// The stream where the events were appended.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public Stream<id, @event, header> NewStream
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.newStream;
        }
    }

    /// <summary>
    /// The events that were appended.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public FSharpList<EventEnvelope<id, @event, header>> NewEvents
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.newEvents;
        }
    }

    /// <summary>
    /// The state of the stream before appending the events.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public state PreviousState
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.previousState;
        }
    }

    /// <summary>
    /// The stream before appending the events.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public Stream<id, @event, header> PreviousStream
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.previousStream;
        }
    }

    /// <summary>
    /// The events of the stream before appending.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    public FSharpList<EventEnvelope<id, @event, header>> PreviousEvents
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.previousEvents;
        }
    }
    
    public override string ToString()
    {
        // Formats the whole record with F# structured printing ("%+A"), so the text includes every
        // field and recurses into the streams and event lists.
        return PrintFormatToString(new PrintfFormat<FSharpFunc<AppendEventsResult<id, state, @event, header>, string>, Unit, string, string, AppendEventsResult<id, state, @event, header>>("%+A")).Invoke(this);
    }
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            var hash = 0;
            // Fields are mixed in reverse declaration order, each step folding in the running
            // value shifted both ways; with hash = 4, (4 << 6) + (4 >> 2) = 257. Reordering the
            // steps changes every hash, and the per-field hashes must use the same comparer as
            // Equals(object, IEqualityComparer) so that equal results hash alike.
            hash = -1640531527 + (this.previousEvents.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            // Each later line feeds the running hash into the shift mix. As a result, the newState
            // value, which is folded in last, is combined with the hashes of all five fields
            // before it.
            hash = -1640531527 + (this.previousStream.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<state>(comp, this.previousState) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.newEvents.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.newStream.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<state>(comp, this.newState) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// The parameterless hash delegates to the comparer overload with F#'s generic equality
    /// comparer, so fields hash by structure rather than by reference.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Comparer-based equality, reached through IStructuralEquatable. The same comparer is passed
    /// down to every field, so nested values compare under one rule.
    /// </summary>
    public bool Equals(object? obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            // Fields are checked in declaration order, and && stops at the first mismatch. For
            // example, two results with different newState values return false without the streams
            // being compared.
            if (obj is AppendEventsResult<id, state, @event, header> result)
            {
                return (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<state>(comp, this.newState, result.newState)) && (this.newStream.Equals(result.newStream, comp)) && (this.newEvents.Equals(result.newEvents, comp)) && (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<state>(comp, this.previousState, result.previousState)) && (this.previousStream.Equals(result.previousStream, comp)) && (this.previousEvents.Equals(result.previousEvents, comp));
            }
            else
            {
                // An object of another type lands here, and so does null, because the type pattern
                // fails for null.
                return false;
            }
        }
        else
        {
            return obj == null;
        }
    }

    /// <summary>
    /// These explicit interface members return the same fields as the public properties, so code
    /// holding an OperationResult sees the same values as code holding this class.
    /// </summary>
    FSharpList<EventEnvelope<id, @event, header>> OperationResult<id, state, @event, header>.NewEvents => this.newEvents;

    state OperationResult<id, state, @event, header>.NewState => this.newState;

    Stream<id, @event, header> OperationResult<id, state, @event, header>.NewStream => this.newStream;

    FSharpList<EventEnvelope<id, @event, header>> OperationResult<id, state, @event, header>.PreviousEvents => this.previousEvents;

    state OperationResult<id, state, @event, header>.PreviousState => this.previousState;

    Stream<id, @event, header> OperationResult<id, state, @event, header>.PreviousStream => this.previousStream;

    /// <summary>
    /// Typed equality for IEquatable. States and event lists compare with F#'s equivalence-relation
    /// equality, under which a floating-point NaN equals itself. The comparer overload instead
    /// follows whatever comparer it is given.
    /// </summary>
    public bool Equals(AppendEventsResult<id, state, @event, header> obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<state>(this.newState, obj.newState)) && (newStream.Equals(obj.newStream)) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<EventEnvelope<id, @event, header>>>(this.newEvents, obj.newEvents)) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<state>(this.previousState, obj.previousState)) && (this.previousStream.Equals(obj.previousStream)) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<EventEnvelope<id, @event, header>>>(this.previousEvents, obj.previousEvents)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A null argument never equals an existing result.
                return false;
            }
        }
        else
        {
            return obj == null;
        }
    }

    /// <summary>
    /// Object equality forwards to the typed overload, so both paths agree. A null argument or one
    /// of a different type returns false.
    /// </summary>
    public sealed override bool Equals(object? obj)
    {
        if (obj is AppendEventsResult<id, state, @event, header> result)
        {
            return Equals(result);
        }
        else
        {
            return false;
        }
    }
}
