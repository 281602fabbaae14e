/*
 * Holds a label and a list of users for a notification node. Equality, hashing and ordering are
 * structural over a (label, userIds) tuple. The label decides first, then the user lists are
 * compared in order, so [1; 2] and [2; 1] are different steps.
 */
using System;
using System.Collections;
using Absents;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Jalbeno.Absences.Config;

/// <summary>A notification node of a configuration: its label and the users who are told about the request.</summary>
[Serializable]
public sealed class NotifyUsersStep : IEquatable<NotifyUsersStep>, IStructuralEquatable, IComparable<NotifyUsersStep>, IComparable, IStructuralComparable
{
    /// <summary>
    /// An F# option; None is held as null, and the structural comparers handle it.
    /// </summary>
    internal readonly FSharpOption<string> label;
    internal readonly FSharpList<UserId> userIds;

    public NotifyUsersStep(FSharpOption<string> label, FSharpList<UserId> userIds)
    {
        this.label = label; this.userIds = userIds;
    }

    public FSharpOption<string> Label => label;
    public FSharpList<UserId> UserIds => userIds;

    /// <summary>
    /// Built anew on each call from the two immutable fields.
    /// </summary>
    private Tuple<FSharpOption<string>, FSharpList<UserId>> Key => Tuple.Create(label, userIds);

    /// <summary>
    /// Goes through the object overload, so a null argument falls through and answers 1.
    /// </summary>
    public int CompareTo(NotifyUsersStep obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
    public int CompareTo(object obj) => CompareTo((NotifyUsersStep)obj);
    /// <summary>
    /// Compares the label first. Only when the labels are equal are the user lists compared, item
    /// by item.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => obj is NotifyUsersStep o ? ((IStructuralComparable)Key).CompareTo(o.Key, comp) : 1;
    public bool Equals(NotifyUsersStep obj) => obj != null && ((IStructuralEquatable)Key).Equals(obj.Key, LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(object obj, IEqualityComparer comp) => obj is NotifyUsersStep o && ((IStructuralEquatable)Key).Equals(o.Key, comp);
    public override bool Equals(object obj) => Equals(obj as NotifyUsersStep);
    public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)Key).GetHashCode(comp);
    /// <summary>
    /// Uses the same F# comparer as Equals, so equal steps give equal hashes.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
}
