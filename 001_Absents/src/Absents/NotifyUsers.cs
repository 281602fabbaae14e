/*
 * An immutable record holding the user ids to notify. Equality and hashing are structural over
 * that single list, so two instances are equal when they hold the same ids in the same order.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>A notification node of a running request: the users who are told about it.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class NotifyUsers : IEquatable<NotifyUsers>, IStructuralEquatable
{
    public NotifyUsers(FSharpList<UserId> userIds) => this.userIds = userIds;

    [CompilationMapping(SourceConstructFlags.Field, 0)] public FSharpList<UserId> userIds { get; }

    public int GetHashCode(IEqualityComparer comp) => Structural.Hash(new object[] { userIds }, comp);
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// A null argument is never equal; otherwise the list is compared with the default structural
    /// comparison.
    /// </summary>
    public bool Equals(NotifyUsers obj) => obj != null && Structural.Equal(new object[] { userIds }, new object[] { obj.userIds });
    /// <summary>
    /// This overload applies the given comparer to the list elements, which the typed overload does
    /// not.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is NotifyUsers n && Structural.Equal(new object[] { userIds }, new object[] { n.userIds }, comp);
    public override bool Equals(object obj) => Equals(obj as NotifyUsers);
}
