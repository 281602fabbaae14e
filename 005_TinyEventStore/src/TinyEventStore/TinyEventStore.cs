/*
 * Defines three independent identifier types, each wrapping one Guid with value equality, ordering
 * and hashing delegated to the F# core generic comparison helpers applied to that Guid. Instances
 * are built through New (a fresh random Guid) or FromRawValue, and both route through the NewX
 * factory to the internal constructor. ToRawValue, Value and Item all read the same stored Guid
 * back. The types share no state, and because every Equals(object) checks the exact type first, an
 * EventId never equals a CorrelationId or CommandId that holds the same Guid.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace TinyEventStore
{
    /// <summary>
    /// Immutable wrapper for an event's Guid; Tag is fixed at 0, so there is a single case and all
    /// behaviour depends on the one stored Guid.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class EventId : IEquatable<EventId>, IStructuralEquatable, IComparable<EventId>, IComparable, IStructuralComparable {
        /// <summary>
        /// Set once in the constructor and never changed, so hash codes and comparisons stay stable
        /// for the instance's lifetime.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Guid item;

        /// <summary>
        /// Internal, so code outside the assembly must go through New, FromRawValue or NewEventId.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(EventId))]
        [DebuggerNonUserCode]
internal EventId(Guid item){
    this.item = item;
}
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
public Guid Item{
    [DebuggerNonUserCode]
    get{
        return item;
    }
}

        /// <summary>
        /// Always 0 because there is only one case to distinguish.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
public int Tag {
    [DebuggerNonUserCode]
    get {
        return 0;
    }
}
        /// <summary>
        /// Used by the DebuggerDisplay attribute above; it formats with "%+0.8A" through the F#
        /// printf machinery, while ToString uses plain "%+A".
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
internal object __DebugDisplay(){
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EventId, string>>(new PrintfFormat<FSharpFunc<EventId, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
}

public override string ToString(){
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EventId, string>>(new PrintfFormat<FSharpFunc<EventId, string>, Unit, string, string, EventId>("%+A")).Invoke(this);
}

/// <summary>
/// A null argument yields 1, so any instance sorts after null; otherwise the result is the Guid
/// comparison under the generic comparer.
/// </summary>
public int CompareTo(EventId obj){
    if (obj != null) {
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(LanguagePrimitives.GenericComparer, item, obj.item);
    }
    return 1;
}

/// <summary>
/// The cast throws InvalidCastException for a non-EventId argument, while null casts cleanly and
/// reaches the null branch, which returns 1.
/// </summary>
public int CompareTo(object obj){
    return CompareTo((EventId)obj);
}

/// <summary>
/// Same as the typed overload, but it uses the supplied comparer, so structural comparisons of
/// containers stay consistent with it.
/// </summary>
public int CompareTo(object obj, IComparer comp){
    var other = (EventId)obj;
    if (other != null) {
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, item, other.item);
    }
    return 1;
}

public int GetHashCode(IEqualityComparer comp){
    int hash = 0;
    // hash starts at 0, so the shift terms add nothing and the result is -1640531527 plus the
    // Guid's hash; a Guid hash of 5 gives -1640531522, and large sums wrap in the default
    // unchecked context.
    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, item) + ((hash << 6) + (hash >> 2)));
    return hash;
}

/// <summary>
/// Uses the F# generic equality comparer so the result matches GetHashCode(IEqualityComparer) for
/// dictionary keys.
/// </summary>
public sealed override int GetHashCode(){
    return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
}

/// <summary>
/// Returns false for null or any other type, so identifiers of different kinds never compare equal.
/// </summary>
public bool Equals(object obj, IEqualityComparer comp){
    if (obj is EventId other) {
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, item, other.item);
    }
    return false;
}

/// <summary>
/// Instance form of ToRawValue, returning the same Guid as Item.
/// </summary>
public Guid Value(){
    return ToRawValue(this);
}

    /// <summary>
    /// Each call draws a new random Guid, so two calls give unequal ids in practice.
    /// </summary>
    public static EventId New(){
    return NewEventId(Guid.NewGuid());
}

    /// <summary>
    /// Requires a non-null id, because the field is read directly.
    /// </summary>
    public static Guid ToRawValue(EventId id){
    return id.item;
}

    /// <summary>
    /// Round-trips with ToRawValue: FromRawValue(ToRawValue(x)) equals x, because equality compares
    /// only the Guid.
    /// </summary>
    public static EventId FromRawValue(Guid rawValue){
    return NewEventId(rawValue);
}
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
public static EventId NewEventId(Guid item){
    return new EventId(item);
}

/// <summary>
/// The typed equality used by Equals(object); a null argument gives false.
/// </summary>
public bool Equals(EventId obj){
    if (obj != null) {
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(item, obj.item);
    }
    return false;
}

public sealed override bool Equals(object obj){
    if (obj is EventId other) {
        return Equals(other);
    }
    return false;
}
}
    /// <summary>
    /// Same Guid-wrapping shape and rules as EventId; the RequireQualifiedAccess attribute requires
    /// F# callers to qualify its case name with the type name.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class CorrelationId : IEquatable<CorrelationId>, IStructuralEquatable, IComparable<CorrelationId>, IComparable, IStructuralComparable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Guid item;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CorrelationId))]
        [DebuggerNonUserCode]
internal CorrelationId(Guid item){
    this.item = item;
}
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
public Guid Item{
    [DebuggerNonUserCode]
    get{
        return item;
    }
}

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
public int Tag {
    [DebuggerNonUserCode]
    get {
        return 0;
    }
}
        [SpecialName]
        [DebuggerNonUserCode]
internal object __DebugDisplay(){
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CorrelationId, string>>(new PrintfFormat<FSharpFunc<CorrelationId, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
}

public override string ToString(){
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CorrelationId, string>>(new PrintfFormat<FSharpFunc<CorrelationId, string>, Unit, string, string, CorrelationId>("%+A")).Invoke(this);
}

/// <summary>
/// As with EventId, null sorts first, so any instance compared with null returns 1.
/// </summary>
public int CompareTo(CorrelationId obj){
    if (obj != null) {
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(LanguagePrimitives.GenericComparer, item, obj.item);
    }
    return 1;
}

public int CompareTo(object obj){
    return CompareTo((CorrelationId)obj);
}

/// <summary>
/// Casting a foreign type throws instead of returning a result.
/// </summary>
public int CompareTo(object obj, IComparer comp){
    var other = (CorrelationId)obj;
    if (other != null) {
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, item, other.item);
    }
    return 1;
}

public int GetHashCode(IEqualityComparer comp){
    int hash = 0;
    // Same derivation as EventId: because hash starts at 0, only the constant plus the Guid hash
    // remains.
    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, item) + ((hash << 6) + (hash >> 2)));
    return hash;
}

public sealed override int GetHashCode(){
    return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
}

public bool Equals(object obj, IEqualityComparer comp){
    if (obj is CorrelationId other) {
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, item, other.item);
    }
    return false;
}

public Guid Value(){
    return ToRawValue(this);
}

    /// <summary>
    /// Generates a random Guid, so it never reuses another type's value unless one is passed to
    /// FromRawValue.
    /// </summary>
    public static CorrelationId New(){
    return NewCorrelationId(Guid.NewGuid());
}

    public static Guid ToRawValue(CorrelationId id){
    return id.item;
}

    /// <summary>
    /// Accepts any Guid, including Guid.Empty, with no validation.
    /// </summary>
    public static CorrelationId FromRawValue(Guid rawValue){
    return NewCorrelationId(rawValue);
}
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
public static CorrelationId NewCorrelationId(Guid item){
    return new CorrelationId(item);
}

public bool Equals(CorrelationId obj){
    if (obj != null) {
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(item, obj.item);
    }
    return false;
}

/// <summary>
/// The exact-type check keeps a CorrelationId unequal to an EventId holding the same Guid.
/// </summary>
public sealed override bool Equals(object obj){
    if (obj is CorrelationId other) {
        return Equals(other);
    }
    return false;
}
}
    /// <summary>
    /// Third identifier type with the same Guid wrapping, equality, ordering and hashing rules as
    /// EventId and CorrelationId.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class CommandId : IEquatable<CommandId>, IStructuralEquatable, IComparable<CommandId>, IComparable, IStructuralComparable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Guid item;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CommandId))]
        [DebuggerNonUserCode]
internal CommandId(Guid item){
    this.item = item;
}
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
public Guid Item{
    [DebuggerNonUserCode]
    get{
        return item;
    }
}

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
public int Tag {
    [DebuggerNonUserCode]
    get {
        return 0;
    }
}
        [SpecialName]
        [DebuggerNonUserCode]
internal object __DebugDisplay(){
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CommandId, string>>(new PrintfFormat<FSharpFunc<CommandId, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
}

public override string ToString(){
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CommandId, string>>(new PrintfFormat<FSharpFunc<CommandId, string>, Unit, string, string, CommandId>("%+A")).Invoke(this);
}

/// <summary>
/// A null argument gives 1; otherwise the result follows the Guid ordering from the generic
/// comparer.
/// </summary>
public int CompareTo(CommandId obj){
    if (obj != null) {
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(LanguagePrimitives.GenericComparer, item, obj.item);
    }
    return 1;
}

public int CompareTo(object obj){
    return CompareTo((CommandId)obj);
}

public int CompareTo(object obj, IComparer comp){
    var other = (CommandId)obj;
    if (other != null) {
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, item, other.item);
    }
    return 1;
}

/// <summary>
/// Equal CommandIds give equal hashes because only the Guid feeds the result.
/// </summary>
public int GetHashCode(IEqualityComparer comp){
    int hash = 0;
    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, item) + ((hash << 6) + (hash >> 2)));
    return hash;
}

public sealed override int GetHashCode(){
    return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
}

public bool Equals(object obj, IEqualityComparer comp){
    if (obj is CommandId other) {
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, item, other.item);
    }
    return false;
}

public Guid Value(){
    return ToRawValue(this);
}

    /// <summary>
    /// Creates a CommandId from a new random Guid via NewCommandId.
    /// </summary>
    public static CommandId New(){
    return NewCommandId(Guid.NewGuid());
}

    public static Guid ToRawValue(CommandId id){
    return id.item;
}

    /// <summary>
    /// No checks are applied, so the caller decides which Guid values are meaningful.
    /// </summary>
    public static CommandId FromRawValue(Guid rawValue){
    return NewCommandId(rawValue);
}
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
public static CommandId NewCommandId(Guid item){
    return new CommandId(item);
}

public bool Equals(CommandId obj){
    if (obj != null) {
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(item, obj.item);
    }
    return false;
}

/// <summary>
/// Delegates to the typed Equals after the type test, so null and other types give false.
/// </summary>
public sealed override bool Equals(object obj){
    if (obj is CommandId other) {
        return Equals(other);
    }
    return false;
}
}
}
