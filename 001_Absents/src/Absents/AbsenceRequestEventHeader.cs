/*
 * Wraps a single PrincipalId as the header of an event and hands every comparison, equality test
 * and hash to it, so two headers are equal or ordered exactly as their principals are.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>The header stored with every event of a leave request: who caused it.</summary>
[Serializable]
public sealed class AbsenceRequestEventHeader : IEquatable<AbsenceRequestEventHeader>, IStructuralEquatable, IComparable<AbsenceRequestEventHeader>, IComparable, IStructuralComparable
{
    internal readonly PrincipalId principalId;

    public AbsenceRequestEventHeader(PrincipalId principalId) => this.principalId = principalId;

    public PrincipalId PrincipalId => principalId;

    public override string ToString() => "{ principalId = " + principalId + " }";
    /// <summary>
    /// A null header sorts first: any header's CompareTo(null) returns 1.
    /// </summary>
    public int CompareTo(AbsenceRequestEventHeader obj) => obj == null ? 1 : principalId.CompareTo(obj.principalId);
    /// <summary>
    /// The cast throws InvalidCastException for an object of another type, whereas the comparer
    /// overload below returns 1 instead.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((AbsenceRequestEventHeader)obj);
    public int CompareTo(object obj, IComparer comp) => obj is AbsenceRequestEventHeader o ? principalId.CompareTo(o.principalId, comp) : 1;
    public bool Equals(AbsenceRequestEventHeader obj) => obj != null && principalId.Equals(obj.principalId);
    public override bool Equals(object obj) => Equals(obj as AbsenceRequestEventHeader);
    public bool Equals(object obj, IEqualityComparer comp) => obj is AbsenceRequestEventHeader o && principalId.Equals(o.principalId, comp);
    public override int GetHashCode() => principalId.GetHashCode();
    public int GetHashCode(IEqualityComparer comp) => principalId.GetHashCode(comp);
}
