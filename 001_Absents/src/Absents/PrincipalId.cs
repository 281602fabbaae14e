/*
 * A two-case union for who acted: a user, held in the nested UserId class, or the single System
 * value. The internal constructor keeps other cases from being defined outside the assembly.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>Who did something: a user, or the system itself (background work with no user).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class PrincipalId : IEquatable<PrincipalId>, IStructuralEquatable, IComparable<PrincipalId>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The constants that Tag returns for each case.
    /// </summary>
    public static class Tags
    {
        public const int UserId = 0;
        public const int System = 1;
    }

    internal PrincipalId()
    {
    }

    public abstract int Tag { get; }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PrincipalId NewUserId(global::Absents.UserId item) => new UserId(item);

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PrincipalId System { get; } = new _System();

    public bool IsUserId => Tag == Tags.UserId;
    public bool IsSystem => Tag == Tags.System;

    [Serializable]
    public sealed class UserId : PrincipalId
    {
        internal readonly global::Absents.UserId item;

        internal UserId(global::Absents.UserId item) => this.item = item;

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public global::Absents.UserId Item => item;

        public override int Tag => Tags.UserId;
    }

    [Serializable]
    internal sealed class _System : PrincipalId
    {
        public override int Tag => Tags.System;
    }

    public override string ToString() => this is UserId u ? "UserId " + u.item.Val : "System";

    /// <summary>
    /// Values are ordered by tag first, so every user sorts before System. Two users are then
    /// ordered by their ids, and two System values compare as 0.
    /// </summary>
    public int CompareTo(PrincipalId obj)
    {
        if (obj == null) return 1;
        if (Tag != obj.Tag) return Tag.CompareTo(obj.Tag);
        return this is UserId u ? u.item.CompareTo(((UserId)obj).item) : 0;
    }

    public int CompareTo(object obj) => CompareTo((PrincipalId)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((PrincipalId)obj);
    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    /// <summary>
    /// A user hashes as its id; System always hashes to -1.
    /// </summary>
    public override int GetHashCode() => this is UserId u ? u.item.GetHashCode() : -1;
    /// <summary>
    /// Equality is defined as CompareTo returning 0, so equality and ordering always agree.
    /// </summary>
    public bool Equals(PrincipalId obj) => obj != null && CompareTo(obj) == 0;
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as PrincipalId);
    public override bool Equals(object obj) => Equals(obj as PrincipalId);
}
