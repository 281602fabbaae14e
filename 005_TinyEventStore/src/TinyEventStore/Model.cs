/*
 * Defines two F#-style data types for an event store: a mutable record describing one stream (its
 * id, version, creation and modification times and its event envelopes), and a closed two-case
 * union that records whether something was caused by a command or by an event. Both types
 * implement structural equality and hashing over every field through the F# core library's generic
 * equality and hash helpers, and CausationId also implements ordering. Equality, hashing and
 * ordering read the internal backing fields directly rather than the properties. ToString and the
 * debugger display text come from F# "%A" structured formatting.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace TinyEventStore
{
    /// <summary>
    /// Record type for one event stream. The CLIMutable attribute goes with the parameterless
    /// constructor and settable properties below, so serializers and mappers can create an empty
    /// instance and fill it property by property. Two instances are equal when all five fields are
    /// equal under F# generic equality.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CLIMutableAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class Stream<TId, TEvent, THeader> : global::System.IEquatable<global::TinyEventStore.Stream<TId, TEvent, THeader>>, global::System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Leaves every field at its default: Id is default(TId), Version is 0, both timestamps are
        /// default(DateTimeOffset) and Events is null until a caller sets them.
        /// </summary>
        public Stream() {
        }

        /// <summary>
        /// DynamicDependency tells the .NET trimmer to keep the public and non-public fields and
        /// properties of Stream&lt;,,&gt; whenever this constructor is kept. The body assigns each
        /// argument through its property; the events collection is stored by reference, so later
        /// changes the caller makes to that collection show through Events.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::TinyEventStore.Stream<,,>))]
        public Stream(
            TId id,
            uint version, DateTimeOffset created,
            DateTimeOffset modified,
            ICollection<EventEnvelope<TId, TEvent, THeader>> events) {
            this.Id = id;
            this.Version = version;
            this.Created = created;
            this.Modified = modified;
            this.Events = events;
        }

        /// <summary>
        /// Backing fields are internal so that equality and hashing can read them without going
        /// through the properties. They are hidden from the debugger so each value shows only once,
        /// through its property.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal TId streamId;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal uint version;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal DateTimeOffset createdAt;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal DateTimeOffset modifiedAt;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ICollection<EventEnvelope<TId, TEvent, THeader>> eventList;

        /// <summary>
        /// The CompilationMapping index gives each property's position in the F# record, 0 to 4
        /// from Id to Events. F# reflection and printing use that order.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public TId Id {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this.streamId;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            set {
                this.streamId = value;
            }
        }

        /// <summary>
        /// Version is unsigned, so it cannot go below 0. Hashing casts it to int, where values
        /// above int.MaxValue turn negative.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public uint Version {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this.version;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            set {
                this.version = value;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public DateTimeOffset Created {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this.createdAt;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            set {
                this.createdAt = value;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public DateTimeOffset Modified {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this.modifiedAt;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            set {
                this.modifiedAt = value;
            }
        }

        /// <summary>
        /// Any collection implementing ICollection can be assigned here. Equality compares it with
        /// F# generic equality, so whether two streams with separate but identical collections
        /// count as equal depends on how that equality treats the concrete collection type.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        public ICollection<EventEnvelope<TId, TEvent, THeader>> Events {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this.eventList;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            set {
                this.eventList = value;
            }
        }

        /// <summary>
        /// Prints the record with F# "%+A" structured formatting, which lists each field by name.
        /// </summary>
        public override string ToString() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::TinyEventStore.Stream<TId, TEvent, THeader>, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::TinyEventStore.Stream<TId, TEvent, THeader>, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::TinyEventStore.Stream<TId, TEvent, THeader>>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Folds the five field hashes into one int, in reverse order of the fields: Events,
        /// Modified, Created, Version, Id. Each step computes hash = -1640531527 + (fieldHash +
        /// (hash &lt;&lt; 6) + (hash &gt;&gt; 2)), so the result depends on the order of the fields
        /// as well as their values. The comparer is passed down to each generic field hash, so
        /// callers doing structural hashing control how nested values are hashed.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
            if (this != null) {
                int hash = 0;
                // With hash starting at 0, both shift terms are 0, so after this step hash is just
                // -1640531527 plus the hash of the events collection. Arithmetic wraps on overflow
                // in the default unchecked context.
                hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ICollection<EventEnvelope<TId, TEvent, THeader>>>(comp, this.eventList) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTimeOffset>(comp, this.modifiedAt) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTimeOffset>(comp, this.createdAt) + ((hash << 6) + (hash >> 2)));
                // Version is cast to int instead of going through the generic hasher. In an
                // unchecked context a version of 4294967295 becomes -1 here.
                hash = -1640531527 + ((int)this.version + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TId>(comp, this.streamId) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            return 0;
        }

        /// <summary>
        /// The plain overload hashes with the F# GenericEqualityComparer, so the result agrees with
        /// the generic equality used by Equals.
        /// </summary>
        public override int GetHashCode() {
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Comparer-aware equality, used by structural comparisons through IStructuralEquatable. An
        /// object that is not a Stream with the same type arguments gives false. The fields are
        /// checked in order Id, Version, Created, Modified, and the events collection is compared
        /// only when those four match.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
            if (this != null) {
                var stream = obj as TinyEventStore.Stream<TId, TEvent, THeader>;
                // The && chain stops at the first field that differs, so comparing the events,
                // usually the largest field, is left until last.
                if (stream != null && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TId>(comp, this.streamId, stream.streamId) && this.version == stream.version && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTimeOffset>(comp, this.createdAt, stream.createdAt) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTimeOffset>(comp, this.modifiedAt, stream.modifiedAt)) {
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ICollection<EventEnvelope<TId, TEvent, THeader>>>(comp, this.eventList, stream.eventList);
                }
                return false;
            }
            return obj == null;
        }
        /// <summary>
        /// Typed equality for IEquatable. It compares the fields in the same order as the comparer
        /// overload, but uses F# generic equality directly on each field instead of a supplied
        /// comparer.
        /// </summary>
        public bool Equals(TinyEventStore.Stream<TId, TEvent, THeader> obj) {
            if (this != null) {
                if (obj != null && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TId>(this.streamId, obj.streamId) && this.version == obj.version && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTimeOffset>(this.createdAt, obj.createdAt) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTimeOffset>(this.modifiedAt, obj.modifiedAt)) {
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ICollection<EventEnvelope<TId, TEvent, THeader>>>(this.eventList, obj.eventList);
                }
                return false;
            }
            return obj == null;
        }
        /// <summary>
        /// Returns false for null or for any object that is not this exact Stream type, including
        /// one with other type arguments. Otherwise it hands off to the typed Equals.
        /// </summary>
        public override bool Equals(object obj) {
            TinyEventStore.Stream<TId, TEvent, THeader> stream = obj as TinyEventStore.Stream<TId, TEvent, THeader>;
            if (stream != null) {
                return this.Equals(stream);
            }
            return false;
        }
    }

    /// <summary>
    /// Two-case union saying what caused something: a CommandId or an EventId, each wrapping a
    /// value of the same-named type in this namespace. Each case is a nested subclass, and Tag (0
    /// for CommandId, 1 for EventId) drives comparison and the case checks in equality.
    /// RequireQualifiedAccess makes F# code write the cases as CausationId.CommandId and
    /// CausationId.EventId.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public abstract class CausationId : global::System.IEquatable<TinyEventStore.CausationId>, global::System.Collections.IStructuralEquatable, global::System.IComparable<TinyEventStore.CausationId>, global::System.IComparable, global::System.Collections.IStructuralComparable {
        /// <summary>
        /// The internal constructor keeps code outside this assembly from deriving new cases.
        /// Instances are made through NewCommandId and NewEventId.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::TinyEventStore.CausationId))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal CausationId() {
        }

        /// <summary>
        /// Factory for case 0. It wraps the given command id in a new CausationId.CommandId
        /// instance.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        public static global::TinyEventStore.CausationId NewCommandId(global::TinyEventStore.CommandId item) {
            return new global::TinyEventStore.CausationId.CommandId(item);
        }

        /// <summary>
        /// True only when this instance is the CommandId case. It is hidden from the debugger view.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsCommandId {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this is global::TinyEventStore.CausationId.CommandId;
            }
        }

        /// <summary>
        /// Factory for case 1. It wraps the given event id in a new CausationId.EventId instance.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        public static global::TinyEventStore.CausationId NewEventId(global::TinyEventStore.EventId item) {
            return new global::TinyEventStore.CausationId.EventId(item);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsEventId {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this is global::TinyEventStore.CausationId.EventId;
            }
        }

        /// <summary>
        /// Case number: 1 for the EventId case and 0 for anything else. Comparison and typed
        /// equality rely on this to decide whether two values are the same case before casting.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this is global::TinyEventStore.CausationId.EventId ? 1 : 0;
            }
        }

        /// <summary>
        /// The DebuggerDisplay attributes on this type and its cases call this method, so the
        /// debugger shows the value in F# "%+0.8A" formatting instead of the type name.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal object __DebugDisplay() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::TinyEventStore.CausationId, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::TinyEventStore.CausationId, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Prints the union with F# "%+A" formatting, showing the case name and its wrapped id.
        /// </summary>
        public override string ToString() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::TinyEventStore.CausationId, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::TinyEventStore.CausationId, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::TinyEventStore.CausationId>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by case first, then by the wrapped id. Two values of the same case hand off to
        /// the wrapped id's own CompareTo. A non-null value sorts after null, and two nulls compare
        /// equal.
        /// </summary>
        public int CompareTo(global::TinyEventStore.CausationId obj) {
            if (this != null) {
                if (obj != null) {
                    int thisTag = this.Tag;
                    int otherTag = obj.Tag;
                    if (thisTag == otherTag) {
                        // The tags are equal here, so if this value is a CommandId the other one
                        // is too, and the cast on the other value cannot fail.
                        if (this is global::TinyEventStore.CausationId.CommandId) {
                            var commandId = (global::TinyEventStore.CausationId.CommandId)this;
                            var otherCommandId = (global::TinyEventStore.CausationId.CommandId)obj;
                            return commandId.item.CompareTo(otherCommandId.item);
                        }
                        var eventId = (global::TinyEventStore.CausationId.EventId)this;
                        var otherEventId = (global::TinyEventStore.CausationId.EventId)obj;
                        return eventId.item.CompareTo(otherEventId.item);
                    }
                    // Different cases give the difference of the tags: a CommandId (0) compared
                    // with an EventId (1) gives 0 - 1 = -1, so every CommandId sorts before every
                    // EventId, whatever ids they hold.
                    return thisTag - otherTag;
                }
                return 1;
            }
            if (obj != null) {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Non-generic IComparable entry point. It casts the argument, so passing an object that is
        /// not a CausationId throws InvalidCastException; null passes the cast and reaches the null
        /// branch of the typed CompareTo.
        /// </summary>
        public int CompareTo(object obj) {
            return this.CompareTo((TinyEventStore.CausationId)obj);
        }

        /// <summary>
        /// IStructuralComparable version with the same case-then-id order. The comparer goes down
        /// to the wrapped id's CompareTo. The cast comes before the null checks: a null argument
        /// casts to null and gives 1, while an object of another type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp) {
            var other = (TinyEventStore.CausationId)obj;
            if (this != null) {
                if (obj != null) {
                    int thisTag = this.Tag;
                    int otherTag = other.Tag;
                    if (thisTag == otherTag) {
                        if (this is global::TinyEventStore.CausationId.CommandId) {
                            var commandId = (global::TinyEventStore.CausationId.CommandId)this;
                            var otherCommandId = (global::TinyEventStore.CausationId.CommandId)other;
                            return commandId.item.CompareTo(otherCommandId.item, comp);
                        }
                        var eventId = (global::TinyEventStore.CausationId.EventId)this;
                        var otherEventId = (global::TinyEventStore.CausationId.EventId)other;
                        return eventId.item.CompareTo(otherEventId.item, comp);
                    }
                    return thisTag - otherTag;
                }
                return 1;
            }
            if (obj != null) {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Seeds the hash with the case tag, then mixes in the wrapped id's comparer-aware hash.
        /// This keeps a CommandId and an EventId whose ids hash alike from landing on the same
        /// value.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
            if (this != null) {
                var hash = 0;
                if (this is global::TinyEventStore.CausationId.CommandId) {
                    var commandId = (global::TinyEventStore.CausationId.CommandId)this;
                    hash = 0;
                    // CommandId seed 0: both shift terms are 0, so the hash is -1640531527 plus
                    // the id hash.
                    hash = -1640531527 + (commandId.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                }
                else {
                    var eventId = (global::TinyEventStore.CausationId.EventId)this;
                    hash = 1;
                    // EventId seed 1: (1 << 6) + (1 >> 2) = 64 + 0 = 64, so the hash is
                    // -1640531527 plus the id hash plus 64, which differs by 64 from a CommandId
                    // whose wrapped id hashes the same.
                    hash = -1640531527 + (eventId.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                }
                return hash;
            }
            return 0;
        }

        /// <summary>
        /// Sealed so the two case classes cannot override it. It hashes with the F#
        /// GenericEqualityComparer to stay consistent with Equals.
        /// </summary>
        public sealed override int GetHashCode() {
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
            if (this != null) {
                // A null or foreign argument leaves other null. That fails both case tests and
                // returns false.
                var other = obj as TinyEventStore.CausationId;
                if (this is TinyEventStore.CausationId.CommandId && other is TinyEventStore.CausationId.CommandId) {
                    var commandId = (TinyEventStore.CausationId.CommandId)this;
                    var otherCommandId = (TinyEventStore.CausationId.CommandId)other;
                    return commandId.item.Equals(otherCommandId.item, comp);
                }
                if (this is TinyEventStore.CausationId.EventId && other is TinyEventStore.CausationId.EventId) {
                    var eventId = (TinyEventStore.CausationId.EventId)this;
                    var otherEventId = (TinyEventStore.CausationId.EventId)other;
                    return eventId.item.Equals(otherEventId.item, comp);
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Typed equality: false for null or for a different case. For the same case it compares
        /// the wrapped ids with their own Equals.
        /// </summary>
        public bool Equals(TinyEventStore.CausationId obj) {
            if (this != null) {
                if (obj != null) {
                    int thisTag = this.Tag;
                    int otherTag = obj.Tag;
                    if (thisTag == otherTag) {
                        if (this is global::TinyEventStore.CausationId.CommandId) {
                            var commandId = (global::TinyEventStore.CausationId.CommandId)this;
                            var otherCommandId = (global::TinyEventStore.CausationId.CommandId)obj;
                            return commandId.item.Equals(otherCommandId.item);
                        }
                        var eventId = (global::TinyEventStore.CausationId.EventId)this;
                        var otherEventId = (global::TinyEventStore.CausationId.EventId)obj;
                        return eventId.item.Equals(otherEventId.item);
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Sealed alongside GetHashCode so both cases share one definition. Any argument that is
        /// not a CausationId gives false; otherwise it hands off to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj) {
            TinyEventStore.CausationId causationId = obj as TinyEventStore.CausationId;
            if (causationId != null) {
                return this.Equals(causationId);
            }
            return false;
        }

        /// <summary>
        /// Case 0 of the union, holding a command id. The debugger shows it through
        /// CommandIdDebugView and the __DebugDisplay text.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(global::TinyEventStore.CausationId.CommandIdDebugView))]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
        public class CommandId : global::TinyEventStore.CausationId {
            /// <summary>
            /// Readonly, so a case value cannot change after construction. That keeps its hash and
            /// ordering stable while it sits in a dictionary or sorted collection.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::TinyEventStore.CommandId item;

            /// <summary>
            /// Internal, so code outside the assembly builds this case through
            /// CausationId.NewCommandId.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::TinyEventStore.CausationId))]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CommandId(global::TinyEventStore.CommandId item) {
                this.item = item;
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::TinyEventStore.CommandId Item {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                get {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case 1 of the union, holding an event id. It is shown in the debugger through
        /// EventIdDebugView.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(global::TinyEventStore.CausationId.EventIdDebugView))]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
        public class EventId : global::TinyEventStore.CausationId {
            /// <summary>
            /// Readonly for the same reason as the CommandId case: hash and ordering must not
            /// change after construction.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::TinyEventStore.EventId item;

            /// <summary>
            /// Internal, so code outside the assembly builds this case through
            /// CausationId.NewEventId.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::TinyEventStore.CausationId))]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal EventId(global::TinyEventStore.EventId item) {
                this.item = item;
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::TinyEventStore.EventId Item {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                get {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for the CommandId case. It exposes only Item, so the debugger shows the
        /// wrapped id instead of the hidden backing field.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class CommandIdDebugView {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal TinyEventStore.CausationId.CommandId _obj;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::TinyEventStore.CausationId))]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public CommandIdDebugView(TinyEventStore.CausationId.CommandId obj) {
                this._obj = obj;
            }

            /// <summary>
            /// Reads the wrapped id straight from the case's internal field. It has the same field
            /// index as the case's own Item property.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::TinyEventStore.CommandId Item {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                get {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for the EventId case. It works the same way as CommandIdDebugView and
        /// shows the wrapped event id as Item.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class EventIdDebugView {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal TinyEventStore.CausationId.EventId _obj;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::TinyEventStore.CausationId))]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public EventIdDebugView(TinyEventStore.CausationId.EventId obj) {
                this._obj = obj;
            }

            /// <summary>
            /// Reads the wrapped event id straight from the case's internal field, with the same
            /// field index as the case's own Item property.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::TinyEventStore.EventId Item {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                get {
                    return this._obj.item;
                }
            }
        }
    }
}
