/*
 * Holds a cast entry as three values, castId, personId and personName, in a settable F# record
 * with an empty constructor for serializers. Values order lexicographically by castId, then
 * personId, then personName using ordinal string comparison, and each tie passes to the next
 * field. Equality and hashing read the same three fields and compare names with ordinal string
 * equality, so equal values hash alike. None of the three structural overloads uses its comparer
 * argument.
 */
namespace Absents;

using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

/// <summary>
/// Settable through CLIMutable. Changing any property of an instance that is a dictionary key or
/// set member breaks lookups, because all three fields feed GetHashCode.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.CLIMutable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class CastDto : global::System.IEquatable<global::Absents.CastDto>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Absents.CastDto>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int castId;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int personId;

    /// <summary>
    /// May be null, as it is after the empty constructor. Comparison, equality and hashing each
    /// accept a null name.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string personName;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int CastId
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.castId;
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            this.castId = value;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int PersonId
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.personId;
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            this.personId = value;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public string PersonName
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.personName;
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            this.personName = value;
        }
    }

    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.CastDto))]
    public CastDto(int castId, int personId, string personName)
    {
        this.castId = castId;
        this.personId = personId;
        this.personName = personName;
    }

    /// <summary>
    /// Leaves castId and personId at 0 and personName null until the setters run.
    /// </summary>
    public CastDto()
    {
    }

    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Absents.CastDto, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Absents.CastDto, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Absents.CastDto>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Lexicographic comparison with a null argument sorting first, so any CastDto is greater than
    /// null.
    /// </summary>
    public int CompareTo(global::Absents.CastDto obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int leftCastId = this.castId;
                int rightCastId = obj.castId;
                // A three-way test rather than subtraction. With leftCastId = int.MinValue and
                // rightCastId = 1, subtraction would wrap to a positive value and reverse the order.
                int castIdComparison = ((leftCastId < rightCastId) ? (-1) : ((leftCastId > rightCastId) ? 1 : 0));
                if (castIdComparison < 0)
                {
                    return castIdComparison;
                }
                if (castIdComparison > 0)
                {
                    return castIdComparison;
                }
                // Consulted only when the castIds tie. For example, (5, 2, "A") against (5, 9,
                // "A") ties on castId, and personId then gives -1.
                int leftPersonId = this.personId;
                int rightPersonId = obj.personId;
                int personIdComparison = ((leftPersonId < rightPersonId) ? (-1) : ((leftPersonId > rightPersonId) ? 1 : 0));
                if (personIdComparison < 0)
                {
                    return personIdComparison;
                }
                if (personIdComparison > 0)
                {
                    return personIdComparison;
                }
                // Ordinal comparison by character code, not by culture. "a" against "B" is
                // positive because 97 is greater than 66. A null name sorts before any string, and
                // two nulls give 0.
                return global::System.String.CompareOrdinal(this.personName, obj.personName);
            }
            return 1;
        }
        if (obj != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// The direct cast throws for a non-CastDto. A null argument yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
        return this.CompareTo((global::Absents.CastDto)obj);
    }

    /// <summary>
    /// Gives the same results as the typed overload. The comparer is ignored and one variable is
    /// reused for both integer tests.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        global::Absents.CastDto other = (global::Absents.CastDto)obj;
        if (this != null)
        {
            if (other != null)
            {
                int comparison = ((this.castId < other.castId) ? (-1) : ((this.castId > other.castId) ? 1 : 0));
                if (comparison < 0)
                {
                    return comparison;
                }
                if (comparison > 0)
                {
                    return comparison;
                }
                comparison = ((this.personId < other.personId) ? (-1) : ((this.personId > other.personId) ? 1 : 0));
                if (comparison < 0)
                {
                    return comparison;
                }
                if (comparison > 0)
                {
                    return comparison;
                }
                return global::System.String.CompareOrdinal(this.personName, other.personName);
            }
            return 1;
        }
        if (other != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Folds personName, then personId, then castId, the reverse of the comparison order. For a
    /// null name the first step yields exactly -1640531527, because the name term and both shifts
    /// of 0 are 0. The next step adds personId plus that value shifted left 6 and right 2. In C#'s
    /// default unchecked context, sums beyond the int range wrap.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        if (this != null)
        {
            int hash = 0;
            hash = -1640531527 + ((this.personName?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.personId + ((hash << 6) + (hash >> 2)));
            return -1640531527 + (this.castId + ((hash << 6) + (hash >> 2)));
        }
        return 0;
    }

    public sealed override int GetHashCode()
    {
        // Goes through the overload above, which ignores the comparer, so both hash paths give the
        // same value.
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Ignores the comparer: the ids are compared with == and the names with ordinal String.Equals,
    /// under which two null names are equal. This matches what GetHashCode reads.
    /// </summary>
    public bool Equals(global::Absents.CastDto obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (this.castId == obj.castId)
                {
                    if (this.personId == obj.personId)
                    {
                        return global::System.String.Equals(this.personName, obj.personName);
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        return !(obj != null);
    }

    /// <summary>
    /// A null or a foreign type yields false rather than throwing.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        global::Absents.CastDto other;
        if ((other = obj as global::Absents.CastDto) != null)
        {
            return this.Equals(other, comp);
        }
        return false;
    }

    /// <summary>
    /// Same test as the comparer overload: the ids first, the name only when both ids match.
    /// </summary>
    public bool Equals(global::Absents.CastDto obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (this.castId == obj.castId)
                {
                    if (this.personId == obj.personId)
                    {
                        return global::System.String.Equals(this.personName, obj.personName);
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        return !(obj != null);
    }

    /// <summary>
    /// Routes through the typed Equals, keeping object equality in step with GetHashCode().
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        global::Absents.CastDto other;
        if ((other = obj as global::Absents.CastDto) != null)
        {
            return this.Equals(other);
        }
        return false;
    }
}
